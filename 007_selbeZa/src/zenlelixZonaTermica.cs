/*
 * Models a thermal zone whose read-only indicators are recomputed on each read and written back
 * with setVarD or setVarS. The chain starts from element statistics and gives HT through calcHT.
 * From there QT = 0.22 × GG × HT and Q = QT / eta, while Epi_mq and Epi_mc divide Q by Apav or by
 * Vlordo. Epi_limite and Classe come from Dlg311 using GG and SV. getCommands exposes a single
 * "Calcola" command, which ExecuteAction dispatches to calcola.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    // Oggetto zenlelixZonaTermica
    public class zenlelixZonaTermica : zenlelixObject
    {
        #region "Costanti"
        /// <summary>
        /// The numbered prefixes order the property grid categories from Generale to Verifica.
        /// </summary>
        const string catGenerale = "1) Generale";
        const string catInvolucro = "2) Involucro";
        const string catImpianto = "3) Impianto";
        const string catPrestazioni = "4) Prestazioni";
        const string catVerifica = "5) Verifica";
        #endregion

        #region "Costruttori"
        public zenlelixZonaTermica(zenlelixComponent component) : base(component, 0) { }

        /// <summary>
        /// Unlike the single-argument constructor, this one always calls init. The three-argument
        /// constructor calls it only when bInit is true.
        /// </summary>
        public zenlelixZonaTermica(zenlelixComponent component, int index) : base(component, index) { init(); }

        public zenlelixZonaTermica(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }

        #endregion

        #region "Proprietà"
        #region "1) Generale"
        [Description("Descrizione")]
        [Category(catGenerale)]
        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        [DisplayName("Gradi Giorno")]
        [Description("Gradi giorno")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double GG
        {
            get { return getVarD("GG"); }
            set { setVar("GG", value);}
        }

        #endregion

        #region "2) Involucro"
        [DisplayName("Superficie calpestabile")]
        [Description("Superficie netta calpestabile")]
        [Category(catInvolucro)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Apav
        {
            get { return getVarD("Apav"); }
            set { setVar("Apav", value); }
        }
        [DisplayName("Volume lordo")]
        [Description("Volume lordo")]
        [Category(catInvolucro)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vlordo
        {
            get { return getVarD("Vlordo"); }
            set { setVar("Vlordo", value); }
        }
        [DisplayName("S/V")]
        [Description("Rapporto superficie/volume")]
        [Category(catInvolucro)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SV
        {
            get
            {
                // Divides Apav by Vlordo, e.g. 100 / 300 = 0.333. A zero or negative Vlordo stores
                // 0 instead of dividing.
                if (Vlordo > 0)
                    return setVarD("SV", Apav / Vlordo);
                else
                    return setVarD("SV", 0);
            }
        }

        [Description("Coefficiente globale di trasmissione termica [W/K]")]
        [Category(catInvolucro)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double HT
        {
            get
            {
                // Each read of HT queries the component statistics again through calcHT.
                return setVarD("HT", calcHT());
            }
        }

        [Description("Fabbisogno di energia termica [kWh]")]
        [Category(catInvolucro)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double QT
        {
            get
            {
                // Example: GG 2000 and HT 150 give 0.22 × 2000 × 150 = 66000.
                return setVarD("QT", calcQT());
            }
        }

        #endregion

        #region "3) Impianto"
        [DisplayName("Rendimento globale")]
        [Description("Rendimento globale")]
        [Category(catImpianto)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double eta
        {
            get { return getVarD("eta"); }
            set
            {
                setVar("eta", value);
            }
        }

        #endregion

        #region "4) Prestazioni"
        [DisplayName("Fabbisogno primario invernale")]
        [Description("Fabbisogno di energia primaria per la climatizzazione invernale [kWh/anno]")]
        [Category(catPrestazioni)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q
        {
            get
            {
                // Reads QT, so this also recomputes HT and QT. Eta 0.8 with QT 66000 gives 82500,
                // and eta 0 stores 0 instead of dividing by zero.
                if (eta != 0)
                    return setVarD("Q", QT / eta);
                else
                    return setVarD("Q", 0);
            }
        }

        [DisplayName("Indice di prestazione energetica invernale")]
        [Description("Indice di prestazione energetica per la climatizzazione invernale [kWh/mq/anno]")]
        [Category(catPrestazioni)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Epi_mq
        {
            get
            {
                // Example: Q 82500 over Apav 100 gives 825, and Apav 0 stores 0.
                if (Apav != 0)
                    return setVarD("Epi_mq", Q / Apav);
                else
                    return setVarD("Epi_mq", 0);
            }
        }

        [DisplayName("Indice di prestazione energetica invernale")]
        [Description("Indice di prestazione energetica per la climatizzazione invernale [kWh/mc/anno]")]
        [Category(catPrestazioni)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Epi_mc
        {
            get
            {
                // Works like Epi_mq but divides by Vlordo, e.g. 82500 / 300 = 275.
                if (Vlordo != 0)
                    return setVarD("Epi_mc", Q / Vlordo);
                else
                    return setVarD("Epi_mc", 0);
            }
        }

        #endregion

        #region "5) Verifica"
        [DisplayName("Indice di prestazione energetica invernale limite")]
        [Description("Indice di prestazione energetica limite per la climatizzazione invernale [kWh/mc/anno]")]
        [Category(catVerifica)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Epi_limite
        {
            get
            {
                // Depends on GG and SV, so reading it also stores a fresh SV.
                return setVarD("Epi_limite", calcEpiLimite());
            }
        }

        [Description("Classe energetica")]
        [Category(catVerifica)]
        public string Classe
        {
            // getClasse reads Epi_limite, so each read of Classe also recomputes and stores
            // Epi_limite and SV.
            get { return setVarS("Classe", getClasse()); }
        }
        #endregion

        #endregion

        public override void init()
        {
            base.init();
        }

        // Identificativo dell'oggetto, utilizzato nella gestione degli eventi (es.OnSave,...)
        public override string objectName()
        {
            return "ZonaTermica";
        }

        public override int zenlelixType()
        {
            // 508 identifies this zone type to the component; the elements it reads through
            // statistics use 509.
            return 508;
        }

        public override int getIcon(int mode)
        {
            return 1065;
        }

        // ridefinire questa funzione per indicare che l'oggetto utilizza la ridefinizione della funzione getCheck()
        public override zenlelixCheck getCheck(checkMode mode)
        {
            // Accepts the zone in every check mode.
            return zenlelixCheck.getTrue();
        }

        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            // A new dictionary is built on each call, so the single command always gets cmd 1
            // (Count 0 plus 1).
            Dictionary<string, zenlelixActionCommand> commands = new Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand ac = new zenlelixActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = commands.Count + 1;
            ac.icon = 1055;
            ac.bDataEditView = true;
            ac.title = "Calcola";
            // The title is also the dictionary key that ExecuteAction switches on, so it must stay
            // equal to the "Calcola" case label.
            commands.Add(ac.title, ac);
            return commands;
        }

        public double calcS()
        {
            // 509 is the type of zenlelixElementoDisperdente. Element 1 of the returned array is
            // used, and null gives 0.
            double[] d = component.getStatisticData2(509, "Superficie");
            if (!Object.Equals(d, null))
            {
                return d[1];
            }
            return 0;
        }

        public double calcHT()
        {
            // Performs the same lookup as calcS but over the SxU values stored by each element. A
            // null result gives an HT of 0.
            double[] d = component.getStatisticData2(509, "SxU");
            if (!Object.Equals(d, null))
            {
                return d[1];
            }
            return 0;
        }

        public double calcQT()
        {
            return 0.22 * GG * calcHT();
        }

        public double calcEpiLimite()
        {
            return Dlg311.getEpi_limiteResid(GG, SV);
        }

        public string getClasse()
        {
            return Dlg311.getClasse(Epi_limite);
        }

        public void calcola()
        {
            // Passes a fixed location string together with Vlordo and Apav, then sets Superficie
            // and Volume from the same two values.
            ZonaTermica z = new ZonaTermica("Napoli", Vlordo, Apav);
            z.Superficie = Apav;
            z.Volume = Vlordo;
            // The log path is the component's temp path plus the active file name with a ".log"
            // suffix, and save runs before calculate.
            z.save(component.getTempPath() + component.getActiveFileName(2) + ".log");
            z.calculate();
        }

        #region "ActionCommand"
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // getCommandKey maps the action number back to a command title using a freshly built
            // command set. An unrecognised key falls to the default case and returns false.
            string k = component.getCommandKey(getCommands(), action);
            switch (k)
            {
                case "Calcola":
                    calcola();
                    return true;

                default:
                    return false;
            }
        }
        #endregion


    }
}
