using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace selbeZa
{
    //
    // Relazione calcolo
    //
    public class csiCalcoloEdificio : csiObject
    {
        /// <summary>
        /// Category labels for the property grid; the letter prefix sets the order in which the
        /// categories sort.
        /// </summary>
        public const string catGenerale             = "A) Generale";
        public const string catStruttura            = "B) Struttura";
        public const string catModello              = "M) Modello";
        public const string catComportamentoSismico = "P) Comportamento sismico";
        public const string catOpzioniVerifiche     = "Q) Opzioni verifiche";
        public const string catRisultati            = "R) Risultati";
        public const string catSpettro              = "S) Spettro";
        public const string catVerifiche            = "V) Verifiche";

        // lista delle opzioni
        public static string[] _ListofSelezione   = { "Tutti gli elementi", "Esplora dati" };
        /// <summary>
        /// Choice lists shown by objStringConverter; the getter of each option property falls back
        /// to element 0 when its stored value is missing or invalid.
        /// </summary>
        public static string[] _ListofElementiResistentiVerticali = { "Mensole verticali e bielle di piano", "Maschi murari (trascurabile contributo flessionale fasce di piano)", "Maschi murari + fasce di piano deformabili (telai equivalenti)", "Maschi murari + fasce di piano rigide" };
        public static string[] _ListofElementiResistentiOrizzontali = { "Tutti i piani rigidi e connessi ai maschi", "Ultimo piano non rigido e non connesso ai maschi", "Tutti piano non rigidi e non connessi ai maschi" };
        public static string[] _ListofVerifichePF = { "Con variazione sismica dello sforzo normale", "Senza variazione sismica dello sforzo normale" };
        public static string[] _ListofVerificheT = { "1) fvk", "2) fvd" };
        public static string[] _ListofVerificheFP = { "Resistenza a pressoflessione", "Resistenza e stabilità con curve phi" };

        /// <summary>
        /// The owning component cast once to csiEdiMod so ExecuteAction can reach calculateEdimur;
        /// the cast throws if another component type is passed.
        /// </summary>
        csiEdiMod _component;

        /// <summary>
        /// Unlike the other two constructors, this one never calls init.
        /// </summary>
        public csiCalcoloEdificio(csiComponent component) : base(component, 0)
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
            if (bInit)
                init();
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

        public override int csiType()
        {
            return 3326;
        }

        public override bool isSingle()
        {
            return true;
        }

        public override int getIcon(int mode)
        {
            return 1191; //toe.Property.Correzione;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
            csiActionCommand command;

            // The combination and seismic-option commands are offered only for models with the
            // "edimur" extension; "Calcola" below is added for every model.
            if (getExt() == "edimur")
            {
                command = new csiActionCommand(component, this);
                command.cmd = 1;
                command.ot_type = 139;
                command.icon = 361; // csdWorksheet.Combinazioni;
                command.title = "Combinazioni STR";
                command.bDataEditView = true;
                command.bCADView = true;
                command.bDisabledMode = true;
                // Titles are the dictionary keys, so they must stay distinct or Add throws.
                commands.Add(command.title, command);

                command = new csiActionCommand(component, this);
                command.cmd = 1;
                command.ot_type = 665;
                command.icon = 361; // csdWorksheet.Combinazioni;
                command.title = "Combinazioni";
                command.bDataEditView = true;
                command.bCADView = true;
                command.bDisabledMode = true;
                command.columns = "Nome;Disabilitato;Analisi;Verifica;Combinazione";
                commands.Add(command.title, command);

                // cmd 6 on ot_type 3114, objID 1 opens the same seismic options object that
                // getSd_SLV reads.
                command = new csiActionCommand(component, this);
                command.cmd = 6;
                command.ot_type = 3114;
                command.objID = 1;
                command.icon = 1146; // csdWorksheet.spettro;
                command.title = "Opzioni sismiche";
                command.bDataEditView = true;
                commands.Add(command.title, command);
            }

            command = new csiActionCommand(component, this);
            // bSend2obj routes the action back to this object, whose ExecuteAction handles it by
            // title.
            command.bSend2obj = true;
            command.cmd = 1;
            command.ot_type = csiType();
            command.objID = ID;
            command.icon = 1055; // fas_helpview
            command.title = "Calcola";
            command.bDataEditView = true;
            commands.Add(command.title, command);

            return commands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The numeric action is mapped back to a title through a freshly built command
            // dictionary, so the check below depends on the title "Calcola" matching the one in
            // getCommands.
            string menu = component.getCommandKey(getCommands(), action);
            if (menu.Equals("Calcola"))
            {
                csiActionCommand ac = new csiActionCommand(component, sender);
                // Runs calculateEdimur inside the command's calculation process; control does not
                // reach base.ExecuteAction for this action.
                ac.CalculateProcess("Calcola", new executeProcess2DelegateI(_component.calculateEdimur), 0);
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Elastic spectral value at SLV for period T1 with behaviour factor q, divided by 9.81 to
        /// express it as a fraction of g; 0 when the seismic options object (3114, id 1) is absent.
        /// </summary>
        private double getSd_SLV()
        {
            csiNTC18Sisma sisma = (csiNTC18Sisma)component.getObject(3114, 1);
            if (sisma != null)
                return NTC18.Sisma.Se(sisma.ag_g_SLV, sisma.Fo_SLV, sisma.Tc_SLV, sisma.Topografia, sisma.Suolo, q, T1) / 9.81;
            return 0;
        }

        /// <summary>
        /// Computed values for properties edited through edsCalcObjectEditor; any other variable is
        /// returned unchanged.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            // T1 = 0.05·H^0.75 uses the stored H, so H has to be recomputed first for T1 to follow
            // the current height; with H = 10 the result is 0.05 × 5.623 ≈ 0.281.
            if (varname == "T1")
                return 0.05 * Math.Pow(H, 0.75);
            else if (varname == "H")
            {
                csiEdificio edificio = (csiEdificio)component.getMainObject();
                // The main building object's height multiplied by 100 becomes H.
                return edificio.getAltezza() * 100;
            }

            return value;
        }

        public override bool recalc(string name)
        {
            // Np is the count of data rows of type 400 and has no setter, so it changes only here.
            setVar("Np", component.getDataCount(400));
            return true;
        }

        /////////////////
        /// Proprietà ///
        /////////////////
        [DescriptionAttribute("Stato della verifica"), CategoryAttribute(catGenerale)]
        public string Verifica
        {
            get { return getVarS("Verifica"); }
            set { setVar("Verifica", value); }
        }

        [DescriptionAttribute("Numero di piani della struttura"), CategoryAttribute(catStruttura), DisplayName("Numero di piani")]
        public int Np
        {
            get { return getVarI("Np"); }
        }

        [DescriptionAttribute("Altezza della struttura"), CategoryAttribute(catStruttura), DisplayName("Altezza della struttura")]
        [Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor)), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double H
        {
            get { return getVarD("H"); }
            set { setVar("H", value); }
        }

        [DescriptionAttribute("Periodo di vibrazione principale della struttura"), CategoryAttribute(catComportamentoSismico), DisplayName("1° periodo di vibrazione")]
        [Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor)), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.sec, uSdM.sec)]
        public double T1
        {
            get { return getVarD("T1"); }
            set { setVar("T1", value); }
        }

        [DescriptionAttribute("Fattore di comportamento della struttura fuori piano"), CategoryAttribute(catComportamentoSismico), DisplayName("Fattore di comportamento fuori piano")]
        public double qa
        {
            get { return getVarD("qa"); }
            set { setVar("qa", value); }
        }

        [DescriptionAttribute("Fattore di comportamento della struttura nel piano"), CategoryAttribute(catComportamentoSismico), DisplayName("Fattore di comportamento nel piano")]
        public double q
        {
            get { return getVarD("q"); }
            set { setVar("q", value); }
        }

        [DescriptionAttribute("Coefficiente correttivo sismico per le azioni nel piano"), CategoryAttribute(catComportamentoSismico), DisplayName("Coeff.correttivo nel piano")]
        public double lambda
        {
            get { return getVarD("lambda"); }
            set { setVar("lambda", value); }
        }

        [DescriptionAttribute("Carico limite del terreno di fondazione"), CategoryAttribute(catComportamentoSismico), DisplayName("Carico limite terreno")]
        [SdM(uSdM.bar, uSdM.bar)]
        public double qlim
        {
            get { return getVarD("qlim"); }
            set { setVar("qlim", value); }
        }

        [DescriptionAttribute("Elementi resistenti verticali"), CategoryAttribute(catModello), DisplayName("Elementi verticali")]
        [TypeConverter(typeof(objStringConverter))]
        public string ElemRV
        {
            // getCheckString falls back to the first list entry, so an unset model option reads as
            // its first choice.
            get { return getCheckString("ElemRV", _ListofElementiResistentiVerticali[0]); }
            set { setVar("ElemRV", value); }
        }

        [DescriptionAttribute("Elementi resistenti orizzontali"), CategoryAttribute(catModello), DisplayName("Elementi orizzontali")]
        [TypeConverter(typeof(objStringConverter))]
        public string ElemRO
        {
            get { return getCheckString("ElemRO", _ListofElementiResistentiOrizzontali[0]); }
            set { setVar("ElemRO", value); }
        }

        [DescriptionAttribute("Eccentricità accidentale del centro di massa"), CategoryAttribute(catComportamentoSismico), DisplayName("Eccentricità accidentale")]
        public double ecc
        {
            get { return getVarD("ecc"); }
            set { setVar("ecc", value); }
        }

        // verifiche
        [DescriptionAttribute("Verifiche a pressoflessione nel piano"), CategoryAttribute(catOpzioniVerifiche), DisplayName("Pressoflessione nel piano")]
        [TypeConverter(typeof(objStringConverter))]
        public string VerPF
        {
            get { return getCheckString("VerPF", _ListofVerifichePF[0]); }
            set { setVar("VerPF", value); }
        }

        [DescriptionAttribute("Verifiche a taglio nel piano"), CategoryAttribute(catOpzioniVerifiche), DisplayName("Taglio nel piano")]
        [TypeConverter(typeof(objStringConverter))]
        public string VerT
        {
            get { return getCheckString("VerT", _ListofVerificheT[0]); }
            set { setVar("VerT", value); }
        }

        [DescriptionAttribute("Verifiche fuori dal piano"), CategoryAttribute(catOpzioniVerifiche), DisplayName("Fuori dal piano")]
        [TypeConverter(typeof(objStringConverter))]
        public string VerFP
        {
            get { return getCheckString("VerFP", _ListofVerificheFP[0]); }
            set { setVar("VerFP", value); }
        }

        [DescriptionAttribute("PGA e indicatori r.sismici"), CategoryAttribute(catOpzioniVerifiche), DisplayName("PGA")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool PGA
        {
            get { return getVarB("PGA"); }
            set { setVar("PGA", value); }
        }

        [DescriptionAttribute("Beni tutelati"), CategoryAttribute(catOpzioniVerifiche), DisplayName("Beni tutelati")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool BeniT
        {
            get { return getVarB("BeniT"); }
            set { setVar("BeniT", value); }
        }

        [DescriptionAttribute("MNV controllo grafico"), CategoryAttribute(catOpzioniVerifiche), DisplayName("MNV")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool MNV
        {
            get { return getVarB("MNV"); }
            set { setVar("MNV", value); }
        }

        // spettro
        [DescriptionAttribute("Spettro di progetto SLV"), CategoryAttribute(catSpettro), DisplayName("Sd SLV")]
        [Decimal(3), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Sd_SLV
        {
            // Recomputed on every read and passed through setVarD, whose return value the property
            // gives back, so the stored Sd_SLV always matches the latest read.
            get { return setVarD("Sd_SLV", getSd_SLV()); }
        }

        // risultati
        [DescriptionAttribute("Massa totale"), CategoryAttribute(catRisultati), DisplayName("Massa totale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kg, uSdM.kg)]
        public double Wt
        {
            // Result values with getters only; they are written elsewhere through setVar.
            get { return getVarD("Wt"); }
        }

        // verifiche
        [DescriptionAttribute("Valore dell'impegno per verifiche nel piano"), CategoryAttribute(catVerifiche), DisplayName("Impegno nel piano")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Impegno1
        {
            get { return getVarD("Impegno1"); }
        }

        [DescriptionAttribute("Valore dell'impegno per verifiche fuori dal piano"), CategoryAttribute(catVerifiche), DisplayName("Impegno fuori piano")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Impegno2
        {
            get { return getVarD("Impegno2"); }
        }

        [DescriptionAttribute("Valore dell'impegno per verifiche deformazioni e rigidezze"), CategoryAttribute(catVerifiche), DisplayName("Impegno deformazioni")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Impegno3
        {
            get { return getVarD("Impegno3"); }
        }

        [DescriptionAttribute("Valore dell'impegno per verifiche locali"), CategoryAttribute(catVerifiche), DisplayName("Impegno locale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Impegno4
        {
            get { return getVarD("Impegno4"); }
        }

        [DescriptionAttribute("Valore dell'impegno per verifiche fondazioni"), CategoryAttribute(catVerifiche), DisplayName("Impegno fondazione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Impegno5
        {
            get { return getVarD("Impegno5"); }
        }




        public override string printDocument(int index, string title, int mode)
        {
            csiActionCommand ac = new csiActionCommand(component, this);
            string cartella = component.getOutputPath();
            // Template path is output folder + model extension without its first character +
            // "\object.Template.<index>.docx"; with extension ".edimur" and index 1 this gives
            // "edimur\object.Template.1.docx" under the output folder.
            string filein = cartella + component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + ".docx";
            switch (index)
            {
                // Only index 1 (the calculation report) prints anything; other indices do nothing,
                // and the method returns "" in both cases.
                case 1:
                    ac.PrintProcess(title, printRelazioneCalcolo, filein, mode);
                    break;
                default:
                    break;
            }


            return "";
        }

        public string printRelazioneCalcolo(string template, int mode)
        {
            // Usage data is refreshed before the document is opened so that the template's blocks
            // and tables read current values.
            component.UpdateUtilizzoTipologie();
            if (component.cmpTipologie != null)
                component.cmpTipologie.UpdateUtilizzoTipologie();          // se apro un file .edimur devo aggiornare anche i parametri del cmpTipologie

            csiPrintDocument cs = new csiPrintDocument(component, objectName(), 1);
            // Mode 0 uses the configured viewing format (default pdf); any other mode uses the
            // editing format (default docx).
            if (mode == 0)
                cs.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else
                cs.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

            // Final name: active file name parts 3 and 2 followed by ".Relazione di calcolo." and
            // the chosen extension.
            string prn = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione di calcolo." + cs.formatExt;

            cs.open(template);

            cs.setProcess(30);
            // Conditional blocks are resolved first, then value blocks expanded, then tables
            // expanded, then text converted and trimmed; setProcess only reports progress between
            // the steps.
            cs.testConditionalBlocks();

            // sostituisco i valori
            cs.setProcess(50);
            cs.expandBlocks();

            // espando tabelle
            cs.setProcess(60);
            cs.expandTables(true);

            cs.setProcess(80);

            // converto 
            cs.convertText();

            cs.trim();

            cs.setProcess(100);
            cs.close();

            try
            {
                // The generated file is copied over any existing report and the temporary output
                // is deleted; if either step fails, the temporary path is returned instead so the
                // caller still gets a document.
                File.Copy(cs.getOutput(), prn, true);
                File.Delete(cs.getOutput());
                return prn;
            }
            catch
            {
                return cs.getOutput();
            }
        }

        /// <summary>
        /// Drop-down converter keyed on the property name; exclusive standard values limit the grid
        /// to the listed strings.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            // Overrides the GetStandardValuesSupported method of TypeConverter.
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            // Overrides the GetStandardValuesExclusive method of TypeConverter.
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            // Overrides the GetStandardValues method of TypeConverter.
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // questo deve restituire la lista di elementi del comboBox

                if (context.PropertyDescriptor.Name == "ElemRV")
                    return new TypeConverter.StandardValuesCollection(_ListofElementiResistentiVerticali);

                else if (context.PropertyDescriptor.Name == "ElemRO")
                    return new TypeConverter.StandardValuesCollection(_ListofElementiResistentiOrizzontali);

                else if (context.PropertyDescriptor.Name == "VerPF")
                    return new TypeConverter.StandardValuesCollection(_ListofVerifichePF);

                else if (context.PropertyDescriptor.Name == "VerT")
                    return new TypeConverter.StandardValuesCollection(_ListofVerificheT);

                else if (context.PropertyDescriptor.Name == "VerFP")
                    return new TypeConverter.StandardValuesCollection(_ListofVerificheFP);

                // Returns null for any property name not handled above.
                return null;
            }
        }
    }
}
