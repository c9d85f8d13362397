/*
 * Stores resource movement records: a date, a resource link, a quantity, a location, an origin, a
 * destination and a note. Two static fields set by callers shape new instances: init copies
 * _Ubicazione into an empty Ubicazione, and find reads _Risorsa to decide which list to offer. add
 * appends a record, while update first clears the movement data. The two charts are built from
 * constant points, not from stored records.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;
using WP = DocumentFormat.OpenXml.Wordprocessing;
using A = DocumentFormat.OpenXml.Drawing;
using C = DocumentFormat.OpenXml.Drawing.Charts;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using Pic = DocumentFormat.OpenXml.Drawing.Pictures;
using selbeZa;

namespace selbeZa
{
	public class csiMovimentazioneRisorsa : csiObject
	{
		//------------------------------------------------------------------------------------------
		static public bool bUbicazione = false;
		/// <summary>
		/// Static state set by the caller before opening an editor, for example by csiMateriale
		/// for "Materiale". It is shared by every instance.
		/// </summary>
		static public string _Risorsa = "";
		/// <summary>
		/// Default location that init writes into any record whose Ubicazione is empty.
		/// </summary>
		static public string _Ubicazione = "";
		[Description("Data"), Category("A) Generale"), Position(1, -1)]
		public DateTime Data { get { return getVarDateTime("Data"); } set { setVar("Data", value); } }
		[Description("Risorsa da movimentare"), Category("A) Generale"), Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		public string Risorsa { get { return getVarS("Risorsa"); } set { setVar("Risorsa", value); } }
		[Description("Quantità"), Category("A) Generale"), DisplayName("Quantità")]
		public double Quantita { get { return getVarD("Quantita"); } set { setVar("Quantita", value); } }
		/// <summary>
		/// Read-only here; the value is written through setVar in init, add and update.
		/// </summary>
		[Description("Ubicazione"), Category("A) Generale")]
		public string Ubicazione { get { return getVarS("Ubicazione"); } }
		[Description("Origine"), Category("A) Generale"), Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		public string Origine { get { return getVarS("Origine"); } set { setVar("Origine", value); } }
		[Description("Destinazione"), Category("A) Generale"), Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		public string Destinazione { get { return getVarS("Destinazione"); } set { setVar("Destinazione", value); } }
        [Description("Nota"), Category("A) Generale"), Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        public string Nota { get { return getVarS("Nota"); } set { setVar("Nota", value); } }
		//------------------------------------------------------------------------------------------
		public csiMovimentazioneRisorsa(csiComponent component) : base(component, 0) { }//costruttore con DataRow non definita
		/// <summary>
		/// Runs init, so a record loaded with an empty Ubicazione takes the current _Ubicazione.
		/// </summary>
		public csiMovimentazioneRisorsa(csiComponent component, int index) : base(component, index) { init(); }//costruttore per uno specifico DataRow
		public csiMovimentazioneRisorsa(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }//costruttore per uno specifico DataRow
		//------------------------------------------------------------------------------------------
		public override void setDefault()
		{
			base.setDefault();
			
			copyFrom(component.getObject(csiType()));// copia tutte le proprieta'
		}
		//------------------------------------------------------------------------------------------
		public override void init()
		{
			base.init();
			if (getVarS("Ubicazione").Equals(""))
				setVar("Ubicazione", _Ubicazione);
		}
		//------------------------------------------------------------------------------------------
        public override string objectName() { return "MovimentazioneRisorsa"; }
        //------------------------------------------------------------------------------------------
		public override string objectListName() { return "MovimentazioneRisorse"; }
		//------------------------------------------------------------------------------------------
		public override int csiType() {return (int)enum_OT_TYPE.OTMovimentazioneRisorsa;} //tipo di csiObject
		//------------------------------------------------------------------------------------------
		public override int getIcon(int mode) {return (int)enum_OT_ICONS.MovimentazioneRisorsa;}
		//------------------------------------------------------------------------------------------
		public override csiCheck getCheck(checkMode mode)
		{
			return csiCheck.getTrue();
		}
		//------------------------------------------------------------------------------------------
		public override string[] getHideProperties()
		{
			// Starts from an empty list rather than the base list. With bUbicazione false in an
			// impresa model, the result is Ubicazione and Destinazione; other models hide Origine
			// and Destinazione as well.
			List<string> hide = new List<string>();
			if (!bUbicazione) hide.Add("Ubicazione");
			if (!getExt().Equals("impresa"))
				hide.AddRange(new[] { "Origine", "Destinazione" });
			else
				hide.Add("Destinazione");
			return hide.ToArray();
		}
		public override string find(object sender, string varname, string value)
		{
			// Returns the chosen material's link name only if its Codice is not empty. Otherwise,
			// or when _Risorsa is not "Materiale", it returns "", which clears the field instead
			// of keeping the old value.
			if (varname.Equals("Risorsa")) {
				if (_Risorsa.Equals("Materiale")) {
					csiMateriale csiObj = (csiMateriale)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", (int)enum_OT_TYPE.OTMateriale, "", true, component, true);
					if (csiObj != null && !csiObj.Codice.Equals("")) return csiObj.getLinkName();
				}
				return "";

			} else if (varname.Equals("Origine")) {
				if (_Risorsa.Equals("Materiale")) {
					// Origine is picked from suppliers under the same _Risorsa rule and stores the
					// supplier's link name.
					csiFornitore csiObj = (csiFornitore)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", (int)enum_OT_TYPE.OTFornitore, "", true, component, true);
					if (csiObj != null) return csiObj.getLinkName();
				}
				return "";

			}
			return value;
		}
		//------------------------------------------------------------------------------------------
		public static csiMovimentazioneRisorsa add(csiComponent component, DateTime data, string risorsa, double qta, string ubicazione) {
			// Same order as csiMateriale.add: the row is created, defaults are copied, then the
			// date, quantity, resource and location are set before the object is added.
			csiMovimentazioneRisorsa csiObj = new csiMovimentazioneRisorsa(component, 0);
            csiObj.createDataRow();
            csiObj.setDefault();
			csiObj.Data = data;
			csiObj.Quantita = qta;
			csiObj.setVar("Risorsa", risorsa);
			csiObj.setVar("Ubicazione", ubicazione);
			component.addNewObject(csiObj);
			
			return csiObj;
		}
		//------------------------------------------------------------------------------------------
		public static csiMovimentazioneRisorsa update(csiComponent component, DateTime data, string risorsa, double qta, string ubicazione) {
			// The only difference from add is the clearData call on the movement type before the
			// new record is created.
			component.clearData((int)enum_OT_TYPE.OTMovimentazioneRisorsa);
			csiMovimentazioneRisorsa csiObj = new csiMovimentazioneRisorsa(component, 0);
            csiObj.createDataRow();
            csiObj.setDefault();
			csiObj.Data = data;
			csiObj.Quantita = qta;
			csiObj.setVar("Risorsa", risorsa);
			csiObj.setVar("Ubicazione", ubicazione);
			component.addNewObject(csiObj);
			
			return csiObj;
		}
		//------------------------------------------------------------------------------------------
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			// Extends the base command dictionary with a "Grafici" list action on the fixed number
			// 12.
			Dictionary<string, csiActionCommand> dictCmd = base.getCommands();
			if (Object.Equals(dictCmd, null)) dictCmd = new Dictionary<string, csiActionCommand>();
			csiActionCommand ac;
			
			ac = new csiActionCommand(component, this);
			ac.cmd = 12; ac.ot_type = csiType(); ac.objID = ID; ac.title = "Grafici"; ac.icon = (int)enum_OT_ICONS.Graph; ac.bDataListView = true; ac.bNoObjAction = true; ac.bListAction = true;
			dictCmd.Add(ac.title, ac);


			return dictCmd;
		}
		//------------------------------------------------------------------------------------------
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			if (ac.cmd == 1 && ac.mode == 0) {
				ac.columns = "Data;Risorsa;Quantita;Ubicaione;Nota";
			}
			return ac;
		}
		//------------------------------------------------------------------------------------------
		public override string[] getChartList()
		{
			// getChartData answers mode 1 with the movement chart and mode 2 with the stock chart.
			return new string[]{"Movimentazione", "Giacenza" };
		}
		public override csiChartData getChartData(csiChartMode mode)
		{
			// Both series use three constant points on the series "Materiale.M1"; any other mode
			// returns a chart with no title and no series.
			csiChartData csiChart = new csiChartData();
			if (mode.mode == 1) {
				csiChart.Title = "Movimentazione risorsa";
				csiSeriesDataChart series = new csiSeriesDataChart("1","t", "Materiale.M1", csiChartType.Column);
				series.addPoint(0, 10);series.addPoint(5, 20);series.addPoint(10, 5);
				csiChart.addSeries(series);
				
			} else if (mode.mode == 2) {
				csiChart.Title = "Giacenza risorsa";
				csiSeriesDataChart series = new csiSeriesDataChart("1","t", "Materiale.M1", csiChartType.Column);
				series.addPoint(0, 10);series.addPoint(5, 30);series.addPoint(10, 35);
				csiChart.addSeries(series);
				
			}
			return csiChart;
		}
		//------------------------------------------------------------------------------------------
	}
}
