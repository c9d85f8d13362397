/*
 * Holds the single building-calculation object of a model. Its settings and results are
 * property-grid entries read and written through getVar/setVar, and a nested converter limits five
 * of the text settings to fixed option lists. Its command list always offers Calcola, which runs
 * the component's calculateEdimur. When the model extension is edimur, the list also opens the
 * combination tables and the seismic options object (type 3114, id 1). That same object supplies
 * the site parameters for the SLV design spectrum, computed with this object's q and T1. calc
 * derives H from the main building and T1 from H, recalc refreshes the floor count, and printing
 * turns a Word template into the calculation report.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{ 
    public class csiCalcoloEdificio : csiObject
    {
        public static string[] _ListofSelezione = { "Tutti gli elementi", "Esplora dati" };
        /// <summary>
        /// Option lists for the dropdown properties; the first entry of each list is the default
        /// the matching getter passes to getCheckString.
        /// </summary>
        public static string[] _ListofElementiResistentiVerticali = { "Mensole verticali e bielle di piano", "Maschi murari (trascurabile contributo flessionale fasce di piano)", "Maschi murari + fasce di piano deformabili (telai equivalenti)", "Maschi murari + fasce di piano rigide" };
        public static string[] _ListofElementiResistentiOrizzontali = { "Tutti i piani rigidi e connessi ai maschi", "Ultimo piano non rigido e non connesso ai maschi", "Tutti piano non rigidi e non connessi ai maschi" };
        public static string[] _ListofVerifichePF = { "Con variazione sismica dello sforzo normale", "Senza variazione sismica dello sforzo normale" };
        public static string[] _ListofVerificheT = { "1) fvk", "2) fvd" };
        public static string[] _ListofVerificheFP = { "Resistenza a pressoflessione", "Resistenza e stabilità con curve phi" };

        /// <summary>
        /// Makes ElemRV, ElemRO, VerPF, VerT and VerFP closed dropdowns: the grid calls
        /// GetStandardValues with the property being edited, and the list is chosen by that
        /// property's name.
        /// </summary>
        private class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }                   // true means show a combobox
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }            // true will limit to list. false will show the list, but allow free-form entry

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Matching is on the exact property name, so renaming one of the five properties
                // without changing its string here makes this return null for it, as it does for
                // any other name.
                if (context.PropertyDescriptor.Name == "ElemRV") return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofElementiResistentiVerticali);
                if (context.PropertyDescriptor.Name == "ElemRO") return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofElementiResistentiOrizzontali);
                if (context.PropertyDescriptor.Name == "VerPF") return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofVerifichePF);
                if (context.PropertyDescriptor.Name == "VerT") return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofVerificheT);
                if (context.PropertyDescriptor.Name == "VerFP") return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofVerificheFP);
                return null;
            }
        }

        /// <summary>
        /// Each category starts with a letter and a parenthesis, so the grid's alphabetical sorting
        /// of categories puts them in A, B, M, P, Q, R, S, V order.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catStruttura = "B) Struttura";
        public const string catModello = "M) Modello";
        public const string catComportamentoSismico = "P) Comportamento sismico";
        public const string catOpzioniVerifiche = "Q) Opzioni verifiche";
        public const string catRisultati = "R) Risultati";
        public const string catSpettro = "S) Spettro";
        public const string catVerifiche = "V) Verifiche";
        /// <summary>
        /// The inherited component, cast to csiEdiMod so that ExecuteAction can pass its
        /// calculateEdimur to the calculation process; every constructor casts, so a component of
        /// another type throws InvalidCastException.
        /// </summary>
        private csiEdiMod _component;
        /// <summary>
        /// Phantom form: index 0 and no init. The index overload always calls init, and the bInit
        /// overload leaves that choice to the caller.
        /// </summary>
        public csiCalcoloEdificio(csiComponent component) : base(component, 0) // Phantom obj
        {
            _component = (csiEdiMod)component;
        }
        public csiCalcoloEdificio(csiComponent component, int index) : base(component, index)
        {
            _component = (csiEdiMod)component;
            init();
        }
        public csiCalcoloEdificio(csiComponent component, int index, bool bInit) : base(component, index)
        {
            _component = (csiEdiMod)component;
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }
        public override string objectName()
        {
            return "CalcoloEdificio";
        }
        public override int csiType() { return 3326; }
        public override bool isSingle() { return true; }            // Se true non può esserci più di un oggetto
        public override int getIcon(int mode) { return 1191; }
        /// <summary>
        /// Builds a new dictionary keyed by title on every call. ExecuteAction calls it again to
        /// turn an action number back into a title, so titles must stay distinct; Dictionary.Add
        /// throws on a repeated key.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> list = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac;

            // Only models with the edimur extension get the two combination tables (types 139 and
            // 665) and the seismic options editor; Calcola follows in every case.
            if (getExt() == "edimur")
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = 1;
                ac.ot_type = 139;
                ac.icon = 361;
                ac.title = "Combinazioni STR";
                ac.bDataEditView = true;
                ac.bCADView = true;
                ac.bDisabledMode = true;
                list.Add(ac.title, ac);

                ac = new csiActionCommand(component, this);
                ac.cmd = 1;
                ac.ot_type = 665;
                ac.icon = 361;
                ac.title = "Combinazioni";
                ac.bDataEditView = true;
                ac.bCADView = true;
                ac.bDisabledMode = true;
                // Columns shown in the type-665 table, named after the properties of the
                // combination objects.
                ac.columns = "Nome;Disabilitato;Analisi;Verifica;Combinazione";
                list.Add(ac.title, ac);

                // cmd 6 with ot_type 3114 and objID 1 targets the same seismic object that
                // getSd_SLV reads.
                ac = new csiActionCommand(component, this);
                ac.cmd = 6;
                ac.ot_type = 3114;
                ac.objID = 1;
                ac.icon = 1146;
                ac.title = "Opzioni sismiche";
                ac.bDataEditView = true;
                list.Add(ac.title, ac);
            }

            // bSend2obj with this object's own type and ID routes the command back here, where
            // ExecuteAction recognises it by the title Calcola.
            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = 1;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.icon = 1055;
            ac.title = "Calcola";
            ac.bDataEditView = true;
            list.Add(ac.title, ac);

            return list;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            csiActionCommand ac;

            // Only the Calcola key is handled here; every other command, including the edimur
            // table commands, falls through to the base class.
            string sCmd = component.getCommandKey(getCommands(), action);

            if (sCmd.Equals("Calcola"))
            {
                // A new command bound to the sender runs CalculateProcess with calculateEdimur as
                // its work; returning true marks the action as handled.
                ac = new csiActionCommand(component, sender);
                ac.CalculateProcess(sCmd, _component.calculateEdimur, 0);
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        [Description("Stato della verifica")]
        [Category(catGenerale)]
        public string Verifica
        {
            get { return getVarS("Verifica"); }
            set { setVar("Verifica", value); }
        }

        /// <summary>
        /// H and T1 are the two properties that carry edsCalcObjectEditor, and calc returns a
        /// derived value for exactly these two names.
        /// </summary>
        [DisplayName("Altezza della struttura")]
        [Description("Altezza della struttura")]
        [Category(catStruttura)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public double H
        {
            get { return getVarD("H"); }
            set { setVar("H", value); }
        }

        [DisplayName("Numero di piani")]
        [Description("Numero di piani della struttura")]
        [Category(catStruttura)]
        public int Np
        {
            // Read-only in the grid; recalc writes it from the number of type-400 records.
            get { return getVarI("Np"); }
        }

        [SdM(uSdM.sec, uSdM.sec)]
        [DisplayName("1° periodo di vibrazione")]
        [Description("Periodo di vibrazione principale della struttura")]
        [Category(catComportamentoSismico)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public double T1
        {
            get { return getVarD("T1"); }
            set { setVar("T1", value); }
        }

        [DisplayName("Fattore di comportamento fuori piano")]
        [Description("Fattore di comportamento della struttura fuori piano")]
        [Category(catComportamentoSismico)]
        public double qa
        {
            get { return getVarD("qa"); }
            set { setVar("qa", value); }
        }

        [DisplayName("Fattore di comportamento nel piano")]
        [Description("Fattore di comportamento della struttura nel piano")]
        [Category(catComportamentoSismico)]
        public double q
        {
            get { return getVarD("q"); }
            set { setVar("q", value); }
        }

        [DisplayName("Coeff.correttivo nel piano")]
        [Description("Coefficiente correttivo sismico per le azioni nel piano")]
        [Category(catComportamentoSismico)]
        public double lambda
        {
            get { return getVarD("lambda"); }
            set { setVar("lambda", value); }
        }

        [SdM(uSdM.bar, uSdM.bar)]
        [DisplayName("Carico limite terreno")]
        [Description("Carico limite del terreno di fondazione")]
        [Category(catComportamentoSismico)]
        public double qlim
        {
            get { return getVarD("qlim"); }
            set { setVar("qlim", value); }
        }

        [DisplayName("Elementi verticali")]
        [Description("Elementi resistenti verticali")]
        [Category(catModello)]
        [TypeConverter(typeof(objStringConverter))]
        public string ElemRV
        {
            // The first list entry is passed to getCheckString as the default; the other dropdown
            // getters follow the same pattern with their own lists.
            get { return getCheckString("ElemRV",  _ListofElementiResistentiVerticali[0]); }
            set { setVar("ElemRV", value); }
        }

        [DisplayName("Elementi orizzontali")]
        [Description("Elementi resistenti orizzontali")]
        [Category(catModello)]
        [TypeConverter(typeof(objStringConverter))]
        public string ElemRO
        {
            get { return getCheckString("ElemRO",  _ListofElementiResistentiOrizzontali[0]); }
            set { setVar("ElemRO", value); }
        }

        [DisplayName("Eccentricità accidentale")]
        [Description("Eccentricità accidentale del centro di massa")]
        [Category(catComportamentoSismico)]
        public double ecc
        {
            get { return getVarD("ecc"); }
            set { setVar("ecc", value); }
        }

        [DisplayName("Pressoflessione nel piano")]
        [Description("Verifiche a pressoflessione nel piano")]
        [Category(catOpzioniVerifiche)]        
        [TypeConverter(typeof(objStringConverter))]
        public string VerPF
        {
            get { return getCheckString("VerPF", _ListofVerifichePF[0]); }
            set { setVar("VerPF", value); }
        }

        [DisplayName("Taglio nel piano")]
        [Description("Verifiche a taglio nel piano")]
        [Category(catOpzioniVerifiche)]        
        [TypeConverter(typeof(objStringConverter))]
        public string VerT
        {
            get { return getCheckString("VerT", _ListofVerificheT[0]); }
            set { setVar("VerT", value); }
        }

        [DisplayName("Fuori dal piano")]
        [Description("Verifiche fuori dal piano")]
        [Category(catOpzioniVerifiche)]
        [TypeConverter(typeof(objStringConverter))]
        public string VerFP
        {
            get { return getCheckString("VerFP", _ListofVerificheFP[0]); }
            set { setVar("VerFP", value); }
        }

        [DisplayName("PGA")]
        [Description("PGA e indicatori r.sismici")]
        [Category(catOpzioniVerifiche)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool PGA
        {
            get { return getVarB("PGA"); }
            set { setVar("PGA", value); }
        }

        [DisplayName("Beni tutelati")]
        [Description("Beni tutelati")]
        [Category(catOpzioniVerifiche)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool BeniT
        {
            get { return getVarB("BeniT"); }
            set { setVar("BeniT", value); }
        }

        [DisplayName("MNV")]
        [Description("MNV controllo grafico")]
        [Category(catOpzioniVerifiche)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool MNV
        {
            get { return getVarB("MNV"); }
            set { setVar("MNV", value); }
        }

        /// <summary>
        /// Reads ag/g, Fo and Tc for SLV plus the topography and soil categories from the seismic
        /// object. It evaluates NTC18.Sisma.Se with this object's q and T1 and divides by 9.81, the
        /// gravitational acceleration in m/s². q and T1 are read at call time, so editing either
        /// one changes the next result. Without a type-3114 object with id 1 it returns 0.
        /// </summary>
        private double getSd_SLV()
        {
            csiNTC18Sisma s = (csiNTC18Sisma)component.getObject(3114, 1);
            if (s != null) {
                double ag = s.ag_g_SLV;		// Accelerazione massima/ag su sito di riferimento rigido
                double Fo = s.Fo_SLV;			// Fattore di amplificazione dello spettro in accelerazione in superficie
                double Tc = s.Tc_SLV;			// Periodo di inizio del tratto a velocità costante dello spettro (S)
                string T = s.Topografia;			// Categoria/larghezza di amplificazione topografica
                string S = s.Suolo;				// Categoria del sottosuolo
                return NTC18.Sisma.Se(ag, Fo, Tc, T, S, q, T1) / 9.81;
            }
            return 0;
        }

        [DisplayName("Sd SLV")]
        [Description("Spettro di progetto SLV")]
        [Category(catSpettro)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(3)]
        public double Sd_SLV
        {
            // Every read recomputes the spectrum, writes it into the stored Sd_SLV and returns
            // what setVarD gives back, so the stored value follows the current seismic data each
            // time the grid shows it.
            get { return setVarD("Sd_SLV", getSd_SLV()); }
        }


        [SdM(uSdM.kg, uSdM.kg)]
        [DisplayName("Massa totale")]
        [Description("Massa totale")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Wt
        {
            get { return getVarD("Wt");  }
        }

        [DisplayName("Impegno nel piano")]
        [Description("Valore dell'impegno per verifiche nel piano")]
        [Category(catVerifiche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Impegno1
        {
            get { return getVarD("Impegno1"); }
        }

        [DisplayName("Impegno fuori piano")]
        [Description("Valore dell'impegno per verifiche fuori dal piano")]
        [Category(catVerifiche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Impegno2
        {
            get { return getVarD("Impegno2"); }
        }

        [DisplayName("Impegno deformazioni")]
        [Description("Valore dell'impegno per verifiche deformazioni e rigidezze")]
        [Category(catVerifiche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Impegno3
        {
            get { return getVarD("Impegno3"); }
        }

        [DisplayName("Impegno locale")]
        [Description("Valore dell'impegno per verifiche locali")]
        [Category(catVerifiche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Impegno4
        {
            get { return getVarD("Impegno4"); }
        }

        [DisplayName("Impegno fondazione")]
        [Description("Valore dell'impegno per verifiche fondazioni")]
        [Category(catVerifiche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Impegno5
        {
            get { return getVarD("Impegno5"); }
        }

        /// <summary>
        /// T1 = 0.050 · H^0.75 uses the stored H; for example, H = 16 gives 16^0.75 = 8, so T1 =
        /// 0.4. H is the main building's getAltezza() times 100, so H has to be refreshed before T1
        /// reflects a new height. Any other name returns the incoming value unchanged.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname == "T1") return 0.050 * Math.Pow(H, 0.75);
            // getMainObject must return a csiEdificio; any other type makes this cast throw.
            if (varname == "H") return ((csiEdificio)component.getMainObject()).getAltezza() * 100;
            return value;
        }

        /// <summary>
        /// The name is ignored: every call refreshes Np from the count of type-400 records and
        /// returns true.
        /// </summary>
        public override bool recalc(string name)
        {
            setVar("Np", component.getDataCount(400));
            return true;
        }

        /// <summary>
        /// The template path is the output folder, the model extension without its first character,
        /// then object.Template.&lt;index&gt;.docx. For example, extension .edimur and index 1 give
        /// path + edimur\object.Template.1.docx. Only index 1 starts a print, with
        /// printRelazioneCalcolo as the worker, and the method returns an empty string in every
        /// case.
        /// </summary>
        public override string printDocument(int index, string title, int mode)
        {
            csiActionCommand ac = new csiActionCommand(component, this);
            string path = component.getOutputPath();
            string cPath = path + component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + ".docx";
            if (index == 1) ac.PrintProcess(title, printRelazioneCalcolo, cPath, mode);
            return "";
        }
        /// <summary>
        /// Refreshes typology usage on the component, and on cmpTipologie when that is not null,
        /// before the template is processed.
        /// </summary>
        public string printRelazioneCalcolo(string template, int mode)
        {
            component.UpdateUtilizzoTipologie();
            if (component.cmpTipologie != null) component.cmpTipologie.UpdateUtilizzoTipologie();
            csiPrintDocument ctp = new csiPrintDocument(component, this.objectName(), 1);
            // Mode 0 uses the configured view format (pdf when unset); any other mode uses the
            // edit format (docx when unset).
            if (mode == 0) ctp.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else ctp.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            // The report is named from the active file's parts 3 and 2, plus ".Relazione di
            // calcolo." and the chosen extension.
            string output = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione di calcolo." + ctp.formatExt;
            ctp.open(template);
            // The template is processed in a fixed order (conditional blocks, block expansion,
            // table expansion, text conversion, trimming), and setProcess reports 30, 50, 60, 80
            // and finally 100 percent as the steps finish.
            ctp.setProcess(30);
            ctp.testConditionalBlocks();
            ctp.setProcess(50);
            ctp.expandBlocks();
            ctp.setProcess(60);
            ctp.expandTables(true);
            ctp.setProcess(80);
            ctp.convertText();
            ctp.trim();
            ctp.setProcess(100);
            ctp.close();

            try {
                // Copies the generated file to the report name, overwriting any earlier report,
                // then removes the generated file.
                System.IO.File.Copy(ctp.getOutput(), output, true);
                System.IO.File.Delete(ctp.getOutput());
                return output;
            }
            catch
            {
                // Any failure returns the generated file's own path; if only the delete failed,
                // both files exist and the generated path is still returned.
                return ctp.getOutput();
            }
        }
    }
}
