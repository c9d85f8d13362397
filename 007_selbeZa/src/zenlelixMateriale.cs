/*
 * Handles material records whose properties are named variables on the base object. Descrizione
 * fills itself from the "Materiali" or "Sostanze" typology named by Classificazione, and calc
 * supplies Costo from the price list. find lets the user choose the classification from price-list
 * items in "studio" models or from substance typologies in "pos" models. Stock (Giacenza) comes
 * from movement records, through a statistic query in most models and through
 * csiRilevazioniCantiere in "cantiere" models. getCommands builds title-keyed commands, and
 * ExecuteAction maps an action number back to a title to run movements, a stock refresh or the
 * risks document.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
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
	public class csiMateriale : csiObject
	{
		//------------------------------------------------------------------------------------------
		static public string _radixName = "M";
        [Description("Codice interno"), Category("A) Generale"), Position(-1, 0, 0)]
        public string Codice { get { return getVarS("Codice"); } set { setVar("Codice", value); } }
        [Description("Classificazione"), Category("A) Generale"), Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		public string Classificazione { get { return getVarS("Classificazione"); } set { setVar("Classificazione", value); } }
        /// <summary>
        /// When the stored text is empty, the getter looks up the typology under "Materiali" and
        /// then under "Sostanze" by Classificazione. It stores that description, or an empty string
        /// if no typology is found, and returns what setVarS gives back, so reading the property
        /// can write to the record.
        /// </summary>
        [Description("Descrizione"), Category("A) Generale")]
		public string Descrizione{ get { string s = getVarS("Descrizione"); if (!s.Equals("")) return s; csiTipo t = component.getTipo("Materiali", Classificazione); if (t == null) t = component.getTipo("Sostanze", Classificazione);if (t != null) return setVarS("Descrizione", t.Descrizione); return setVarS("Descrizione", ""); } set { setVar("Descrizione", value); } }
        [Description("Unità di misura"), Category("A) Generale")]
        public string Udm { get { return getVarS("Udm"); } set { setVar("Udm", value); } }
        [Description("Costo per unità di misura"), Category("A) Generale"), Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        public double Costo { get { return getVarD("Costo"); } set { setVar("Costo", value); } }
        /// <summary>
        /// There is no setter; calcolaGiacenze writes this value through setVar("Giacenza", ...).
        /// </summary>
        [Description("Giacenza"), Category("A) Generale"), Position(99, -1, 0)]
        public double Giacenza { get { return getVarD("Giacenza"); } }
		//------------------------------------------------------------------------------------------
        static public string _CategoriaLike = "Materiali%";
        /// <summary>
        /// Static switch shared by all materials; when false, getCommands leaves out
        /// "Movimentazioni" and "Aggiorna giacenze" even in impresa and cantiere models.
        /// </summary>
        static public bool bMovimentazioni = true;
		/// <summary>
		/// Skips init; add uses it together with createDataRow and setDefault.
		/// </summary>
		public csiMateriale(csiComponent component) : base(component, 0) { }//costruttore con DataRow non definita
        public csiMateriale(csiComponent component, int index) : base(component, index) { init(); }//costruttore per uno specifico DataRow
        public csiMateriale(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }//costruttore per uno specifico DataRow
		//------------------------------------------------------------------------------------------
		public override void setDefault()
		{
			base.setDefault();
			
			// Copies every property from the component's object of this type, then replaces the
			// copied Codice with the next free name built on the "M" radix.
			copyFrom(component.getObject(csiType()));// copia tutte le proprieta'

            Codice = component.getNextName(csiType(),"Codice", _radixName);
		}
		//------------------------------------------------------------------------------------------
		public override void init() {base.init();}
		//------------------------------------------------------------------------------------------
        public override string objectName() { return "Materiale"; }
        //------------------------------------------------------------------------------------------
		public override string objectListName() { return "Materiali"; }
		//------------------------------------------------------------------------------------------
		public override int csiType() {return (int)enum_OT_TYPE.OTMateriale;} //tipo di csiObject
		//------------------------------------------------------------------------------------------
		public override int getIcon(int mode) {return (int)enum_OT_ICONS.Materiali;}
        //------------------------------------------------------------------------------------------
        public override string getName() { return Codice; }
        //------------------------------------------------------------------------------------------
        public override string getPropKeyName() { return "Codice"; }
        //------------------------------------------------------------------------------------------
		public override csiCheck getCheck(checkMode mode)
		{
            // Only insert mode rejects an empty Codice; every other mode passes.
            if (mode == checkMode.insert && Codice.Equals("")) return csiCheck.getFalse("Codice non assegnato");
			return csiCheck.getTrue();
		}
		//------------------------------------------------------------------------------------------
        public override double calc(object sender, string varname, double value)
        {
            // For Costo with a non-empty Classificazione, the price-list item whose Articolo
            // equals it (object type 101) gives the price. Otherwise, or when no item is found,
            // the proposed value is returned unchanged.
            if (varname.Equals("Costo"))
            {
                if (!Classificazione.Equals(""))
                {
                    csiVoceElencoPrezzi v = (csiVoceElencoPrezzi)component.cmpPrezzi.getObject(101, "Articolo", Classificazione);
                    if (v != null) return v.Prezzo;
                }
            }

            return value;
        }
		//------------------------------------------------------------------------------------------
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Classificazione"))
            {
				// "studio" offers price-list items of category 'Materiali di consumo'; choosing
				// one also sets Descrizione and Udm and returns its Articolo as the new
				// Classificazione. "pos" offers Sostanze typologies and returns the Nome. A
				// cancelled choice or another model extension returns the incoming value, so the
				// property keeps it.
				string sModelExt = getExt();
				string sWhere = "";
                if (sModelExt == "studio") {
                    sWhere = "Categoria='Materiali di consumo'";
                    if (component.cmpPrezzi != null) {
                        csiVoceElencoPrezzi v = (csiVoceElencoPrezzi)csiActionCommand.SelectByListEditor(component.cmpPrezzi, this, "Seleziona da lista", (int)enum_OT_TYPE.OTVocePrezzi, sWhere, true, component.cmpPrezzi, false);
                        if (v != null) {
                            Descrizione = v.Descrizione;
                            Udm = v.UnMisura;
                            return v.Articolo;
                        }
                    }
                } else if (sModelExt == "pos") {
					sWhere = "Categoria='Sostanze'";
					csiTipo v = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona da lista", (int)enum_OT_TYPE.OTTipo, sWhere, true, null, false);
					if (v != null && !v.Nome.Equals("")) {
						Descrizione = v.Descrizione;
						return v.Nome;
					}
				}
			}
            return value;
        }
        //------------------------------------------------------------------------------------------
		public override bool canLoadExternalData(int mode) { return true; }
		//------------------------------------------------------------------------------------------
		public override bool canSaveExternalData(int mode) {return true;}
		//------------------------------------------------------------------------------------------
        public override string getTooltip(csiDrawMode drawmode) { return Descrizione; }
        //------------------------------------------------------------------------------------------
        public override string[] getHideProperties()
        {
            // Outside "pos" only Classificazione is hidden. In "pos", Codice, Udm, Costo and
            // Giacenza are hidden, leaving the Descrizione and Classificazione pair that
            // checkActionCommand lists for that model.
            List<string> hide = new List<string>(base.getHideProperties());
			if (getExt() != "pos")
				hide.Add("Classificazione");
			else
				hide.AddRange(new [] {"Codice", "Udm", "Costo", "Giacenza"});

            return hide.ToArray();
        }
        //------------------------------------------------------------------------------------------
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
			
            // The argument must be a csiMateriale, otherwise the cast throws. Giacenza is not
            // copied.
            csiMateriale csiDef = (csiMateriale)csiObj;
            
            Codice = csiDef.Codice;
            Classificazione = csiDef.Classificazione;
            // Reading the source's Descrizione can trigger its typology lookup, so the source
            // record may gain a stored description during the copy.
            Descrizione = csiDef.Descrizione;
            Udm = csiDef.Udm;
            Costo = csiDef.Costo;
        }
		//------------------------------------------------------------------------------------------
		public double getInventario(string Ubicazione)
		{
			// Adds up Quantita over the movement records whose Risorsa is this material's
			// association name, narrowed to one Ubicazione when a non-empty one is given. For
			// example, movements of 10 and -3 give 7, and a null result gives 0.
			csiObject[] objs = null;
			string sAssociationName = getAssociationName();
			if (!Ubicazione.Equals(""))
				objs = component.getObjects((int)enum_OT_TYPE.OTMovimentazioneRisorsa, "Risorsa", sAssociationName, "Ubicazione", Ubicazione, false);
			else
				objs = component.getObjects((int)enum_OT_TYPE.OTMovimentazioneRisorsa, "Risorsa", sAssociationName);
			
			if (Object.Equals(objs, null)) return 0.0;

			double r = 0;
			foreach(csiObject csiObj in objs)
				r +=csiObj.getVarD("Quantita");

			return r;
		}
		//------------------------------------------------------------------------------------------
		public static void calcolaGiacenze(csiComponent component)
        {
            // Outside cantiere models, each material's link name goes into a filter on Risorsa and
            // on Data up to now, and element 1 of the statistic result becomes Giacenza. Single
            // quotes are doubled so a name such as a'b stays inside the literal as a''b.
            if (!component.getModelExt().Contains("cantiere"))
            {
                csiObject[] objs = component.getObjects((int)enum_OT_TYPE.OTMateriale);
                if (objs != null && objs.Length > 0)
                {
                    foreach (csiObject csiObj in objs)
                    {
                        string sAssocLink = csiObj.getLinkName();
                        if (sAssocLink == null) sAssocLink = "";
                        double[] res = component.getStatisticData2((int)enum_OT_TYPE.OTMovimentazioneRisorsa, "Quantita", "Risorsa='" + sAssocLink.Replace("'", "''") + "' AND Data<='" + DateTime.Now.ToString() + "'");
                        if (res != null) csiObj.setVar("Giacenza", res[1]);
                    }
                }
            }
            else
            {
                bool bRefresh = true;
                // Cantiere models use the date range from csiCantiere.getDates, with element 0 as
                // start and element 1 as end. Any exception ends the loop silently, so later
                // materials keep their previous Giacenza.
                DateTime[] drange = csiCantiere.getDates(component);
                csiObject[] mats = component.getObjects((int)enum_OT_TYPE.OTMateriale);
                if (mats != null)
                {
                    try
                    {
                        foreach (csiObject mat in mats)
                        {
                            double qta = csiRilevazioniCantiere.calcolaGiacenza(component, drange[0], drange[1], bRefresh, mat.getVarS("Codice"));
                            mat.setVar("Giacenza", qta);
                        }
                    }
                    catch { }
                }
            }
        }
        //------------------------------------------------------------------------------------------
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			// Each cmd number is the count before insertion plus one. In a cantiere model this
			// gives Movimentazioni 1, Aggiorna giacenze 2 and Visualizza Rischi 3; in a pos model
			// Visualizza Rischi gets 1. ExecuteAction matches on these titles, so a title change
			// must be made in both places.
			Dictionary<string, csiActionCommand> dictCmd = new Dictionary<string, csiActionCommand>();
			csiActionCommand ac;

			string xt = getExt();
			if (bMovimentazioni && (xt.Equals("impresa") || xt.Equals("cantiere"))) {
				ac = new csiActionCommand(component, this);
				ac.bSend2obj = true;
				ac.cmd = dictCmd.Count + 1; ; ac.bDataEditView = true; ac.bDataListView = true; ac.icon = (int)enum_OT_ICONS.Materiali; ac.bNoObjAction = true;
				ac.ot_type = csiType(); ac.objID = ID;
				ac.title = "Movimentazioni"; dictCmd.Add(ac.title, ac);

				ac = new csiActionCommand(component, this);
				ac.bSend2obj = true;
				ac.cmd = dictCmd.Count + 1; ; ac.bDataEditView = true; ac.bDataListView = true; ac.icon = (int)enum_OT_ICONS.Refresh; ac.bNoObjAction = true;
				ac.ot_type = csiType(); ac.objID = ID;
				ac.title = "Aggiorna giacenze"; dictCmd.Add(ac.title, ac);

			}

			if (xt.Equals("pos") || (xt.Equals("cantiere"))) {
				ac = new csiActionCommand(component, this);
				ac.bSend2obj = true;
				ac.cmd = dictCmd.Count + 1; ; ac.bCADView = true; ac.bDataEditView = true; ac.bDataListView = true; ac.icon = (int)enum_OT_ICONS.Word;
				ac.ot_type = csiType(); ac.objID = ID;
				ac.title = "Visualizza Rischi"; ac.bRefreshView = true; dictCmd.Add(ac.title, ac);
			}

			return dictCmd;
		}
		//------------------------------------------------------------------------------------------
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// The action number is turned back into a title through the same dictionary, and the
			// checks below match on the title's beginning or content.
			string sCmdKey = component.getCommandKey(getCommands(), action);
			if (sCmdKey.StartsWith("Movimentazioni")) {
				// Setting the shared _Risorsa first makes csiMovimentazioneRisorsa.find offer
				// materials for Risorsa and suppliers for Origine in the editor opened next.
				csiMovimentazioneRisorsa._Risorsa = "Materiale";
				csiActionCommand.ShowListEditor(component, this, (int)enum_OT_TYPE.OTMovimentazioneRisorsa, "Movimentazioni", true);
				return true;
			}
			if (sCmdKey.StartsWith("Aggiorna giacenze")) {
				try{
					// Errors during the recount are swallowed, and the action still reports true.
					calcolaGiacenze(component);
				} catch {}
				return true;
			}
			if (sCmdKey.Contains("Rischi")) {
				// Uses the same Materiali-then-Sostanze lookup as Descrizione; the document is the
				// typology Nome plus ".docx" under the safety path.
				csiTipo t = component.getTipo("Materiali", Classificazione);
				if (t == null) t = component.getTipo("Sostanze", Classificazione);
				if (t != null) {
					string sFile = component.getSicurezzaPath("") + t.Nome + ".docx";
					if (!sFile.Equals("") && File.Exists(sFile)) {
						// printTemplate gives back the path of the file to show, and it is shown
						// only if that file exists.
						sFile = t.printTemplate(sFile, 0);
						if (File.Exists(sFile)) {
							csiActionCommand ac = new csiActionCommand(component, this);
							ac.ShowDocumentEditor(sFile, false);
						}
					} else {
						csiActionCommand.ShowMessage(component, this, "Impossibile visualizzare il documento rischi");
					}
				} else {
					csiActionCommand.ShowMessage(component, this, "Classificazione non corretta. Impossibile visualizzare i rischi");
				}
				return true;
			}
			// Any action not matched above goes to the base class.
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		//------------------------------------------------------------------------------------------
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			// Only command 1 in mode 0 gets a column list, chosen by model extension: stock
			// columns for studio, cantiere and impresa, two columns for pos, and no Giacenza
			// otherwise.
			if (ac.cmd == 1 && ac.mode == 0) {
				string sModelExt = getExt();
				if (sModelExt.Equals("studio") || sModelExt.Equals("cantiere") || sModelExt.Equals("impresa"))
					ac.columns = "Codice;Descrizione;Categoria;Udm;Costo;Giacenza";
				else if (sModelExt.Equals("pos"))
					ac.columns = "Descrizione;Classificazione";
				else
					ac.columns = "Codice;Descrizione;Categoria;Udm;Costo";
			}
			return ac;
		}
		//------------------------------------------------------------------------------------------
		public static csiMateriale add(csiComponent component, string Nome, string Articolo)
		{
			// createDataRow runs before setDefault and the setters that write variables. The given
			// Nome then replaces the Codice generated by setDefault, and the object is added last.
			csiMateriale csiObj = new csiMateriale(component, 0);
            csiObj.createDataRow();
            csiObj.setDefault();
			csiObj.Codice = Nome;
			csiObj.Classificazione = Articolo;
			component.addNewObject(csiObj);
			
			return csiObj;
		}
		//------------------------------------------------------------------------------------------
		public override void onBeforePrint(){}
		//------------------------------------------------------------------------------------------
	}
}
