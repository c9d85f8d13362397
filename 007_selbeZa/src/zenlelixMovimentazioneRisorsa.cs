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
	/// <summary>
	/// One stock movement of a resource. Its Quantita values are what getInventario and
	/// calcolaGiacenze add up.
	/// </summary>
	public class zenlelixMovimentazioneRisorsa : zenlelixObject
	{
		//------------------------------------------------------------------------------------------
		static public bool bUbicazione = false;
		/// <summary>
		/// Static state set by the caller before opening an editor, for example by zenlelixMateriale
		/// for "Materiale". It is shared by every instance.
		/// </summary>
		static public string _Risorsa = "";
		static public string _Ubicazione = "";
		[Description("Data"), Category("A) Generale"), Position(1, -1)]
		public DateTime Data { get { return getVarDateTime("Data"); } set { setVar("Data", value); } }
		[Description("Risorsa da movimentare"), Category("A) Generale"), Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		public string Risorsa { get { return getVarS("Risorsa"); } set { setVar("Risorsa", value); } }
		[Description("Quantità"), Category("A) Generale"), DisplayName("Quantità")]
		public double Quantita { get { return getVarD("Quantita"); } set { setVar("Quantita", value); } }
		[Description("Ubicazione"), Category("A) Generale")]
		public string Ubicazione { get { return getVarS("Ubicazione"); } }
		[Description("Origine"), Category("A) Generale"), Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		public string Origine { get { return getVarS("Origine"); } set { setVar("Origine", value); } }
		[Description("Destinazione"), Category("A) Generale"), Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		public string Destinazione { get { return getVarS("Destinazione"); } set { setVar("Destinazione", value); } }
        [Description("Nota"), Category("A) Generale"), Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        public string Nota { get { return getVarS("Nota"); } set { setVar("Nota", value); } }
		//------------------------------------------------------------------------------------------
		public zenlelixMovimentazioneRisorsa(zenlelixComponent component) : base(component, 0) { }//costruttore con DataRow non definita
		public zenlelixMovimentazioneRisorsa(zenlelixComponent component, int index) : base(component, index) { init(); }//costruttore per uno specifico DataRow
		public zenlelixMovimentazioneRisorsa(zenlelixComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }//costruttore per uno specifico DataRow
		//------------------------------------------------------------------------------------------
		public override void setDefault()
		{
			base.setDefault();
			
			copyFrom(component.getObject(zenlelixType()));// copia tutte le proprieta'
		}
		//------------------------------------------------------------------------------------------
		public override void init()
		{
			base.init();
			// Only an empty location is filled, so stored records keep their own Ubicazione.
			if (getVarS("Ubicazione").Equals(""))
				setVar("Ubicazione", _Ubicazione);
		}
		//------------------------------------------------------------------------------------------
        public override string objectName() { return "MovimentazioneRisorsa"; }
        //------------------------------------------------------------------------------------------
		public override string objectListName() { return "MovimentazioneRisorse"; }
		//------------------------------------------------------------------------------------------
		public override int zenlelixType() {return (int)enum_OT_TYPE.OTMovimentazioneRisorsa;} //tipo di zenlelixObject
		//------------------------------------------------------------------------------------------
		public override int getIcon(int mode) {return (int)enum_OT_ICONS.MovimentazioneRisorsa;}
		//------------------------------------------------------------------------------------------
		public override zenlelixCheck getCheck(checkMode mode)
		{
			return zenlelixCheck.getTrue();
		}
		//------------------------------------------------------------------------------------------
		public override string[] getHideProperties()
		{
			List<string> hide = new List<string>();
			if (!bUbicazione) hide.Add("Ubicazione");
			// "impresa" shows Origine only. Every other extension hides both Origine and
			// Destinazione.
			if (!getExt().Equals("impresa"))
				hide.AddRange(new[] { "Origine", "Destinazione" });
			else
				hide.Add("Destinazione");
			return hide.ToArray();
		}
		public override string find(object sender, string varname, string value)
		{
			if (varname.Equals("Risorsa")) {
				// A selection is offered only when _Risorsa is "Materiale". Otherwise, and on a
				// cancelled pick, the field becomes an empty string instead of keeping its value.
				if (_Risorsa.Equals("Materiale")) {
					zenlelixMateriale zenlelixObj = (zenlelixMateriale)zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona da lista", (int)enum_OT_TYPE.OTMateriale, "", true, component, true);
					// The link name is stored because it is the key the stock calculations filter
					// on.
					if (zenlelixObj != null && !zenlelixObj.Codice.Equals("")) return zenlelixObj.getLinkName();
				}
				return "";

			} else if (varname.Equals("Origine")) {
				if (_Risorsa.Equals("Materiale")) {
					zenlelixFornitore zenlelixObj = (zenlelixFornitore)zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona da lista", (int)enum_OT_TYPE.OTFornitore, "", true, component, true);
					if (zenlelixObj != null) return zenlelixObj.getLinkName();
				}
				return "";

			}
			return value;
		}
		//------------------------------------------------------------------------------------------
		public static zenlelixMovimentazioneRisorsa add(zenlelixComponent component, DateTime data, string risorsa, double qta, string ubicazione) {
			zenlelixMovimentazioneRisorsa zenlelixObj = new zenlelixMovimentazioneRisorsa(component, 0);
            zenlelixObj.createDataRow();
            zenlelixObj.setDefault();
			zenlelixObj.Data = data;
			zenlelixObj.Quantita = qta;
			// Written through setVar because Ubicazione has no setter.
			zenlelixObj.setVar("Risorsa", risorsa);
			zenlelixObj.setVar("Ubicazione", ubicazione);
			component.addNewObject(zenlelixObj);
			
			return zenlelixObj;
		}
		//------------------------------------------------------------------------------------------
		public static zenlelixMovimentazioneRisorsa update(zenlelixComponent component, DateTime data, string risorsa, double qta, string ubicazione) {
			// Every movement record of this type is removed, not only those of risorsa. Afterwards
			// the single new movement is the only one left.
			component.clearData((int)enum_OT_TYPE.OTMovimentazioneRisorsa);
			zenlelixMovimentazioneRisorsa zenlelixObj = new zenlelixMovimentazioneRisorsa(component, 0);
            zenlelixObj.createDataRow();
            zenlelixObj.setDefault();
			zenlelixObj.Data = data;
			zenlelixObj.Quantita = qta;
			zenlelixObj.setVar("Risorsa", risorsa);
			zenlelixObj.setVar("Ubicazione", ubicazione);
			component.addNewObject(zenlelixObj);
			
			return zenlelixObj;
		}
		//------------------------------------------------------------------------------------------
		public override Dictionary<string, zenlelixActionCommand> getCommands()
		{
			Dictionary<string, zenlelixActionCommand> dictCmd = base.getCommands();
			if (Object.Equals(dictCmd, null)) dictCmd = new Dictionary<string, zenlelixActionCommand>();
			zenlelixActionCommand ac;
			
			ac = new zenlelixActionCommand(component, this);
			// cmd is fixed at 12 rather than taken from the dictionary count.
			ac.cmd = 12; ac.ot_type = zenlelixType(); ac.objID = ID; ac.title = "Grafici"; ac.icon = (int)enum_OT_ICONS.Graph; ac.bDataListView = true; ac.bNoObjAction = true; ac.bListAction = true;
			dictCmd.Add(ac.title, ac);


			return dictCmd;
		}
		//------------------------------------------------------------------------------------------
		public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
		{
			if (ac.cmd == 1 && ac.mode == 0) {
				ac.columns = "Data;Risorsa;Quantita;Ubicaione;Nota";
			}
			return ac;
		}
		//------------------------------------------------------------------------------------------
		public override string[] getChartList()
		{
			return new string[]{"Movimentazione", "Giacenza" };
		}
		public override zenlelixChartData getChartData(zenlelixChartMode mode)
		{
			zenlelixChartData zenlelixChart = new zenlelixChartData();
			// Mode 1 builds the movement chart and mode 2 the stock chart. Any other mode returns
			// a chart with no series.
			if (mode.mode == 1) {
				zenlelixChart.Title = "Movimentazione risorsa";
				zenlelixSeriesDataChart series = new zenlelixSeriesDataChart("1","t", "Materiale.M1", zenlelixChartType.Column);
				series.addPoint(0, 10);series.addPoint(5, 20);series.addPoint(10, 5);
				zenlelixChart.addSeries(series);
				
			} else if (mode.mode == 2) {
				zenlelixChart.Title = "Giacenza risorsa";
				zenlelixSeriesDataChart series = new zenlelixSeriesDataChart("1","t", "Materiale.M1", zenlelixChartType.Column);
				series.addPoint(0, 10);series.addPoint(5, 30);series.addPoint(10, 35);
				zenlelixChart.addSeries(series);
				
			}
			return zenlelixChart;
		}
		//------------------------------------------------------------------------------------------
	}
}
