/*
 * Represents one stock movement: a dated quantity of a resource at an optional location, with
 * origin and destination references. Materials read these records back, summing Quantita by
 * Risorsa in csiMateriale.getInventario and through statistics in calcolaGiacenze. Two static
 * fields act as context set by callers. _Risorsa, set to 'Materiale' by csiMateriale before it
 * opens the movement list, enables the pickers in find; _Ubicazione supplies the location init
 * gives new records. add appends a movement, while update first clears the movement data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiMovimentazioneRisorsa : csiObject
    {
        /// DOCS_BEGIN csiMovimentazioneRisorsa
        public csiMovimentazioneRisorsa(csiComponent component) : base(component, 0)
        {
        }
        /// <summary>
        /// Runs init, which gives an empty Ubicazione the shared default; the single-argument
        /// constructor skips this.
        /// </summary>
        public csiMovimentazioneRisorsa(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiMovimentazioneRisorsa(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();

            copyFrom(component.getObject(csiType()));
        }
        /// <summary>
        /// Ubicazione has no setter, so the location is written with setVar, and only an empty one
        /// is replaced.
        /// </summary>
        public override void init()
        {
            base.init();

            if (Ubicazione.Equals("")) setVar("Ubicazione", _Ubicazione);
        }
        /// DOCS_END csiMovimentazioneRisorsa
        /// DOCS_BEGIN csiMovimentazioneRisorsa Obbligatorie
        public override string objectName()
        {
            return "MovimentazioneRisorsa";
        }
        public override string objectListName()
        {
            return "MovimentazioneRisorse";
        }
        public override int csiType()
        {
            return (int)csiAstraDb.enumDataModel.DM_MOVIMENTAZIONE_RISORSA;
        }
        public override int getIcon(int mode)
        {
            return 1148;
        }
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }
        /// DOCS_END csiMovimentazioneRisorsa Obbligatorie
        /// DOCS_BEGIN csiMovimentazioneRisorsa Opzionali
        public override string[] getHideProperties()
        {
            // Starts from an empty list rather than the base list. Ubicazione is shown only while
            // the static bUbicazione is true. Outside 'impresa' both Origine and Destinazione are
            // hidden; in 'impresa' only Destinazione is.
            List<string> list = new List<string>();

            if (!bUbicazione) list.Add("Ubicazione");
            if (!getExt().Equals("impresa"))
                list.AddRange(new string[] { "Origine", "Destinazione" });
            else
                list.Add("Destinazione");//Senza sopprimere la Destinazione la finestra 'Movimentazioni' mostra di default Destinazione = Magazzino. Cosa 
			//senza senso, in quanto si tratta di una movimentazione e non di un riferimento ad un magazzino

            return list.ToArray();
        }
        /// <summary>
        /// Risorsa and Origine are filled only while _Risorsa is 'Materiale', from the material
        /// list and the supplier list, as the chosen object's link name. A cancelled choice, a
        /// material with an empty Codice, or any other _Risorsa returns an empty string, which
        /// clears the field instead of keeping value.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Risorsa"))
            {
                if (_Risorsa.Equals("Materiale"))
                {
                    csiMateriale M = (csiMateriale)csiActionCommand.SelectByListEditor(component, this,
                        "Seleziona da lista", (int)csiAstraDb.enumDataModel.DM_MATERIALE, "", true, component, true);
                    if (M != null && !M.Codice.Equals(""))
                        return M.getLinkName();
                }
                return "";
            }
            if (varname.Equals("Origine"))
            {
                if (_Risorsa.Equals("Materiale"))
                {
                    csiFornitore f = (csiFornitore)csiActionCommand.SelectByListEditor(component, this,
                        "Seleziona da lista", (int)csiAstraDb.enumDataModel.DM_FORNITORE, "", true, component, true);
                    if (f != null)
   		                    return f.getLinkName();
                }
                return ""; 
            }
                
            return value;
        }
        /// <summary>
        /// The ubicazione argument overwrites the default init copied from _Ubicazione. Risorsa
        /// should be a material link name, so the getLinkName-based filter in
        /// csiMateriale.calcolaGiacenze can match it.
        /// </summary>
        public static csiMovimentazioneRisorsa add(csiComponent component, DateTime data, string risorsa, double qta, string ubicazione)
        {
            csiMovimentazioneRisorsa risorsaAdd = new csiMovimentazioneRisorsa(component, 0);
            risorsaAdd.createDataRow();
            risorsaAdd.setDefault();
            risorsaAdd.Data = data;
            risorsaAdd.Quantita = qta;
            risorsaAdd.setVar("Risorsa", risorsa);
            risorsaAdd.setVar("Ubicazione", ubicazione);
            component.addNewObject(risorsaAdd);

            return risorsaAdd;
        }
        /// <summary>
        /// Same steps as add, except that clearData is first called for the whole movement type,
        /// not only for this risorsa.
        /// </summary>
        public static csiMovimentazioneRisorsa update(csiComponent component, DateTime data, string risorsa, double qta, string ubicazione)
        {
            component.clearData((int)csiAstraDb.enumDataModel.DM_MOVIMENTAZIONE_RISORSA);
            csiMovimentazioneRisorsa risorsaAdd = new csiMovimentazioneRisorsa(component, 0);
            risorsaAdd.createDataRow();
            risorsaAdd.setDefault();
            risorsaAdd.Data = data;
            risorsaAdd.Quantita = qta;
            risorsaAdd.setVar("Risorsa", risorsa);
            risorsaAdd.setVar("Ubicazione", ubicazione);
            component.addNewObject(risorsaAdd);

            return risorsaAdd;
        }
        /// DOCS_END csiMovimentazioneRisorsa Opzionali
        /// DOCS_BEGIN csiMovimentazioneRisorsa Commad e action
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Adds a Grafici entry that opens the chart view from the list, on top of the base
            // commands, which may be null. Keys are titles, so the base list must not already hold
            // 'Grafici', because Dictionary.Add throws on a duplicate key.
            Dictionary<string, csiActionCommand> list = base.getCommands();
            if (list == null) list = new Dictionary<string, csiActionCommand>();

            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)csiAstraDb.csiEditCommand.CMD_SHOWGRAPH;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Grafici";
            cmd.icon = (int)csiAstraDb.enumIcon.IEDS_ICON_DIRETTRICE;
            cmd.bDataListView = true;
            cmd.bNoObjAction = true;
            cmd.bListAction = true;
            list.Add(cmd.title, cmd);

            return list;
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only list view mode 0 gets these default columns; other commands pass through
            // unchanged.
            if (ac.cmd == (int)csiAstraDb.csiEditCommand.CMD_SHOWLISTVIEW)
            {
                if (ac.mode == 0)
                {   
                    ac.columns = "Data;Risorsa;Quantita;Ubicaione;Nota";
                }
            }
            return ac;
        }
        /// <summary>
        /// The two names pair in order with getChartData modes 1 and 2.
        /// </summary>
        public override string[] getChartList()
        {
            return new string[] { "Movimentazione", "Giacenza" };
        }
        
        /// <summary>
        /// Mode 1 builds the movement chart and mode 2 the stock chart, each as one column series
        /// with three points. Any other mode returns chart data with no title or series.
        /// </summary>
        public override csiChartData getChartData(csiChartMode mode)
        {
            csiChartData cd = new csiChartData();
            if (mode.mode == 1)
            {
                cd.Title = "Movimentazione risorsa";
                csiSeriesDataChart sd = new csiSeriesDataChart("1", "t", "Materiale.M1", csiChartType.Column);
                sd.addPoint(0, 10);
                sd.addPoint(5, 20);
                sd.addPoint(10, 5);
                cd.addSeries(sd);
            }
            else if (mode.mode == 2)
            {
                cd.Title = "Giacenza risorsa";
                csiSeriesDataChart sd = new csiSeriesDataChart("1", "t", "Materiale.M1", csiChartType.Column);
                sd.addPoint(0, 10);
                sd.addPoint(5, 30);
                sd.addPoint(10, 35);
                cd.addSeries(sd);
            }
            return cd;
        }
        /// DOCS_END csiMovimentazioneRisorsa Commad e action
        /// DOCS_BEGIN csiMovimentazioneRisorsa Proprietà
        [Description("Data")]
        [Category("A) Generale"), Position(1, -1)]
        public DateTime Data
        {
            get { return getVarDateTime("Data"); }
            set { setVar("Data", value); }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Risorsa da movimentare")]
        [Category("A) Generale")]
        public string Risorsa
        {
            get { return getVarS("Risorsa"); }
            set { setVar("Risorsa", value); }
        }
        [DisplayName("Quantità")]
        [Description("Quantità")]
        [Category("A) Generale")]
        public double Quantita
        {
            get { return getVarD("Quantita"); }
            set { setVar("Quantita", value); }
        }
        [Description("Ubicazione")]
        [Category("A) Generale")]
        public string Ubicazione
        {
            // No setter is exposed; values come from init, add and update through setVar.
            get { return getVarS("Ubicazione"); }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Origine")]
        [Category("A) Generale")]
        public string Origine
        {
            get { return getVarS("Origine"); }
            set { setVar("Origine", value); }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Destinazione")]
        [Category("A) Generale")]
        public string Destinazione
        {
            get { return getVarS("Destinazione"); }
            set { setVar("Destinazione", value); }
        }
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [Description("Nota")]
        [Category("A) Generale")]
        public string Nota
        {
            get { return getVarS("Nota"); }
            set { setVar("Nota", value); }
        }

        /// <summary>
        /// Static switches shared by every movement: bUbicazione shows the location field, _Risorsa
        /// selects whether find opens pickers, and _Ubicazione is the location init gives new
        /// records.
        /// </summary>
        public static bool bUbicazione = false;
        public static string _Risorsa = "";
        public static string _Ubicazione="";

        /// DOCS_END csiMovimentazioneRisorsa Proprietà
        /// DOCS_BEGIN csiMovimentazioneRisorsa Aggiuntive
        /// DOCS_END csiMovimentazioneRisorsa Aggiuntive
    }
}
