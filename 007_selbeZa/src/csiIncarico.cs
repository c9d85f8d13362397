/*
 * Defines the csiIncarico record, a csiObject whose properties are stored in the base class's
 * named variables. Each getter and setter passes its own property name as the key to getVarS,
 * getVarD, getVarB, getVarDateTime, getCheckString or setVar. Attributes set each property's
 * category, description, editor and converter. Properties that use objStringConverter get a closed
 * drop-down from the nested converter, which picks a static _Listof array, or
 * csiComponent._ListofAnagrafica, by the property's name. The indexed constructor runs init and
 * the component-only constructor does not.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;

namespace selbeZa
{
    public class csiIncarico : csiObject
    {
        /// <summary>
        /// Unlike the indexed constructor, this one leaves init to the caller.
        /// </summary>
        public csiIncarico(csiComponent component) : base(component) { }
        public csiIncarico(csiComponent component, int index) : base(component, index)
        {
            // init is virtual, so in a derived class such as csiIncaricoParziale its override runs
            // here, before the derived constructor body.
            init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
            // After the base setup, asks the component to update its anagrafica data for
            // Nominativo; Committente and Impresa reference Anagrafica.Nominativo and list
            // csiComponent._ListofAnagrafica.
            component.updateAnagrafica("Nominativo", false);
        }
        public override string objectName()
        {
            return "Incarico";
        }
        public override int csiType()
        {
            // Type code for this record; csiPrestazione.init passes the same value 339 to
            // fillStringList when it builds its incarico list.
            return 339;
        }
        public override int getIcon(int mode)
        {
            // The mode argument is ignored, so the same icon number comes back in every mode.
            return 264;
        }
        public override csiCheck getCheck(checkMode mode)
        {
            // The check result is the same true value whatever mode is asked.
            return csiCheck.getTrue();
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // A new empty dictionary on each call, so no commands are offered and callers never
            // share one instance.
            return new Dictionary<string, csiActionCommand>();
        }

        /// <summary>
        /// The converter limits choices to csiComponent._ListofAnagrafica, and RefKey ties the
        /// stored text to Anagrafica.Nominativo.
        /// </summary>
        [Description("Committente"), Category("A) Generale"), RefKey(2, "Anagrafica.Nominativo"), TypeConverter(typeof(objStringConverter))]
        public string Committente
        {
            get { return getVarS("Committente"); }
            set { setVar("Committente", value); }
        }

        [Description("Numero"), Category("A) Generale")]
        public string Num
        {
            get { return getVarS("Num"); }
            set { setVar("Num", value); }
        }

        [Description("Protocollo"), Category("A) Generale")]
        public string Prot
        {
            get { return getVarS("Prot"); }
            set { setVar("Prot", value); }
        }

        [Description("Pubblico"), Category("A) Generale"), TypeConverter(typeof(edsBooleanConverter))]
        public bool Pubblico
        {
            get
            {
                string sVal = getVarS("Pubblico");
                // A stored "0" or empty string gives false without calling getVarB; any other text
                // is left for getVarB to interpret.
                if (sVal.Equals("0") || sVal.Equals(""))
                {
                    return false;
                }
                else
                {
                    return getVarB("Pubblico");
                }
            }
            set { setVar("Pubblico", value); }
        }

        [Description("Luogo"), Category("A) Generale")]
        public string Luogo
        {
            get { return getVarS("Luogo"); }
            set { setVar("Luogo", value); }
        }

        [Description("Oggetto"), Category("A) Generale")]
        public string Oggetto
        {
            get { return getVarS("Oggetto"); }
            set { setVar("Oggetto", value); }
        }

        [Description("Parte d'Opera"), Category("O) Opera")]
        public string ParteOpera
        {
            get { return getVarS("ParteOpera"); }
            set { setVar("ParteOpera", value); }
        }

        [Description("Classificazione"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
        public string Classificazione
        {
            // getCheckString gets the first entry, "Progetto Integrale", as its second argument.
            // ModalitàConf, ProvvedimentoConf, Stato, TipoOpera and StatoOpera follow the same
            // pattern with their own lists.
            get { return getCheckString("Classificazione", _ListofClassificazione[0]); }
            set { setVar("Classificazione", value); }
        }

        [Description("Numero del conferimento"), Category("C) Conferimento")]
        public string NumConf
        {
            get { return getVarS("NumConf"); }
            set { setVar("NumConf", value); }
        }

        /// <summary>
        /// Edited with csiDateTimeEditor and read back through getVarDateTime.
        /// </summary>
        [Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor)), Description("Data del conferimento"), Category("C) Conferimento")]
        public DateTime DataConf
        {
            get { return getVarDateTime("DataConf"); }
            set { setVar("DataConf", value); }
        }

        [Description("Modalità del conferimento"), Category("C) Conferimento"), TypeConverter(typeof(objStringConverter))]
        public string ModalitàConf
        {
            get { return getCheckString("ModalitàConf", _ListofModalitàConf[0]); }
            set { setVar("ModalitàConf", value); }
        }

        [Description("Provvedimento del conferimento"), Category("C) Conferimento"), TypeConverter(typeof(objStringConverter))]
        public string ProvvedimentoConf
        {
            get { return getCheckString("ProvvedimentoConf", _ListofProvvedimentoConf[0]); }
            set { setVar("ProvvedimentoConf", value); }
        }

        /// <summary>
        /// The amounts in category I) are plain doubles read through getVarD.
        /// </summary>
        [Description("Importo lordo dei lavori della sola progettazione"), Category("I) Importi")]
        public double ImpProgetto
        {
            get { return getVarD("ImpProgetto"); }
            set { setVar("ImpProgetto", value); }
        }

        [Description("Importo lordo dell’intervento (lavori + somme a disposizione)"), Category("I) Importi")]
        public double ImpIntervento
        {
            get { return getVarD("ImpIntervento"); }
            set { setVar("ImpIntervento", value); }
        }

        [Description("Importo dell'onorario"), Category("I) Importi")]
        public double Onorario
        {
            get { return getVarD("Onorario"); }
            set { setVar("Onorario", value); }
        }

        /// <summary>
        /// Pairs edsTextEditor with edsMultilineStringConverter for multi-line text, as Note does.
        /// </summary>
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter)), Description("Approvazioni e certificazioni"), Category("A) Generale")]
        public string Approvazioni
        {
            get { return getVarS("Approvazioni"); }
            set { setVar("Approvazioni", value); }
        }

        /// <summary>
        /// Works like Committente: RefKey to Anagrafica.Nominativo and the same anagrafica
        /// drop-down.
        /// </summary>
        [Description("Impresa appaltatrice"), Category("A) Generale"), RefKey(2, "Anagrafica.Nominativo"), TypeConverter(typeof(objStringConverter))]
        public string Impresa
        {
            get { return getVarS("Impresa"); }
            set { setVar("Impresa", value); }
        }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter)), Description("Note"), Category("A) Generale")]
        public string Note
        {
            get { return getVarS("Note"); }
            set { setVar("Note", value); }
        }

        [Description("Stato dell'incarico"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
        public string Stato
        {
            get { return getCheckString("Stato", _ListofStato[0]); }
            set { setVar("Stato", value); }
        }

        [Description("Tipologia dell'opera"), Category("O) Opera"), TypeConverter(typeof(objStringConverter))]
        public string TipoOpera
        {
            get { return getCheckString("TipoOpera", _ListofTipoOpera[0]); }
            set { setVar("TipoOpera", value); }
        }

        [Description("Stato dell'opera"), Category("O) Opera"), TypeConverter(typeof(objStringConverter))]
        public string StatoOpera
        {
            get { return getCheckString("StatoOpera", _ListofStatoOpera[0]); }
            set { setVar("StatoOpera", value); }
        }

        /// <summary>
        /// The lists are static and shared by every instance. Index 0 of each is the getter's
        /// second argument to getCheckString, so reordering an array changes that argument.
        /// </summary>
        public static string[] _ListofClassificazione = new string[] { "Progetto Integrale", "Progetto di Appalto Integrato", "Progetto Normale" };
        public static string[] _ListofModalitàConf = new string[] { "Incarico fiduciale", "Gara pubblica", "Concorso di idee", "Appalto concorso", "Appalto Integrato", "Project Financing", "Affidamento diretto", "Accordo Quadro", "Dialogo competitivo", "Concessione", "Altro" };
        public static string[] _ListofProvvedimentoConf = new string[] { "Lettera di incarico", "Delibera", "Decreto sindacale", "Contratto", "Convenzione", "Disciplinare", "Conferimento", "Determina dirigenziale", "Altro" };
        public static string[] _ListofTipoOpera = new string[] { "manutenzione ordinaria", "manutenzione straordinaria", "restauro/risanamento conservativo", "ristrutturazione edilizia", "nuova costruz. /ampliamento", "ristrutturazione urbanistica", "completamento", "demolizione", "recupero amb.-tutela territorio", "altro" };
        public static string[] _ListofStato = new string[] { "in corso", "sospeso", "ultimato" };
        public static string[] _ListofStatoOpera = new string[] { "in corso di realizzazione", "in corso - lavori sospesi", "realizzata - lavori ultimati", "NON realizzata", "NON ancora iniziata" };
        /// <summary>
        /// Supported and exclusive both return true, so a property using this converter offers a
        /// closed list, and only listed values can be picked.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Matches by type and property names as strings, so renaming the class or a
                // property without changing these literals drops its list. For example, Stato on
                // csiIncarico yields the three _ListofStato entries.
                if (context.PropertyDescriptor.ComponentType.Name == "csiIncarico")
                {
                    if (context.PropertyDescriptor.Name == "Committente")
                    {
                        return new StandardValuesCollection(csiComponent._ListofAnagrafica);
                    }
                    if (context.PropertyDescriptor.Name == "Stato")
                    {
                        return new StandardValuesCollection(_ListofStato);
                    }
                    if (context.PropertyDescriptor.Name == "Classificazione")
                    {
                        return new StandardValuesCollection(_ListofClassificazione);
                    }
                    if (context.PropertyDescriptor.Name == "ModalitàConf")
                    {
                        return new StandardValuesCollection(_ListofModalitàConf);
                    }
                    if (context.PropertyDescriptor.Name == "ProvvedimentoConf")
                    {
                        return new StandardValuesCollection(_ListofProvvedimentoConf);
                    }
                    if (context.PropertyDescriptor.Name == "TipoOpera")
                    {
                        return new StandardValuesCollection(_ListofTipoOpera);
                    }
                    if (context.PropertyDescriptor.Name == "StatoOpera")
                    {
                        return new StandardValuesCollection(_ListofStatoOpera);
                    }
                    if (context.PropertyDescriptor.Name == "Impresa")
                    {
                        return new StandardValuesCollection(csiComponent._ListofAnagrafica);
                    }
                }
                // Any other type or property name gets null instead of a collection.
                return null;
            }
        }
    }
}
