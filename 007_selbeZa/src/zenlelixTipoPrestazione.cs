using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace selbeZa
{
    public class csiTipoPrestazione : csiObject
    { 
        public static string[] _ListofPrestazioneBase = new string[]{
            "Progettazione Pianificazione",
            "Coord. Sicurezza",
            "Direzione Lavori",
            "Struttura Supporto al R.U.P",
            "Progettazione architettonica",
            "Collaudo tec./specialistico funzionale",
            "Progettazione impiantistica imp. tecnici a rete - imp. termoelettrici - centrali",
            "Progettazione speciale infrastrutture acque/gas - fognature urbane",
            "Progettazione speciale ponti",
            "Progettazione impiantistica opere idrauliche e di bonifica",
            "Progettazione speciale opere portuali e di navigazione",
            "Progettazione speciale strade",
            "Progettazione speciale ferrovie",
            "Progettazione speciale gallerie",
            "Progettazione speciale dighe",
            "Progettazione impiantistica macchinari di produz. e macchine isolate",
            "Progettazione impiantistica impianti industriali",
            "Progettazione impianti idrici",
            "Progettazione impianti termici-condizionamento",
            "Progettazione Impianti sollevamento-trasporto",
            "Progettazione impianti meccanici",
            "Progettazione impianti elettrici",
            "Progettazione strutturale semplice",
            "Progettazione strutturale complessa - strutture speciali",
            "Progettazione strutturale restauro",
            "Valutazione Impatto Ambientale",
            "Valutazione Ambientale Strategica (VAS)",
            "Acustica tecnica",
            "Sicurezza e igiene nei luoghi di lavoro",
            "Collaudo tecnico amministrativo",
            "Prevenzione incendi",
            "Servizi di assistenza tecnica" };
        public static string[] _ListofGruppi = new string[]{

            "Pianificazione",
            "Opere puntuali",
            "Opere estese",
            "Infrastrutture",
            "Impianti",
            "Strutture",
            "Ambiente",
            "Acustica",
            "Sicurezza",
            "Altro"};
        public static string[] _ListofOpere = null;

        public static string[] _ListofOpere1 = new string[]{
            "Pianificazione urbanistica",
            "Ingegneria ambientale interventi territoriali"
        };
        public static string[] _ListofOpere2 = new string[]{
            "Edilizia semplice",
            "Edilizia commerciale/residenziale",
            "Edifici produttivi/industriali",
            "Edifici sportivi",
            "Scuole",
            "Ospedali",
            "Musei",
            "Edifici pubblici monumentali",
            "Recupero di edifici vincolati",
            "Complessi tecnologici"
        };
        public static string[] _ListofOpere3 = new string[]{
            "Impianti tecnici a rete - Impianti termoeletrici - centrali",
            " Infrastrutture approvv./trasporto/depurazione acque/gas - fognature urbane"
        };
        public static string[] _ListofOpere4 = new string[]{
            "Ponti",
            "Opere idrauliche e di bonifica",
            "Opere portuali e di navigazione",
            "Strade",
            "Ferrovie",
            "Gallerie",
            "Dighe"
        };
        public static string[] _ListofOpere5 = new string[]{
            "Macchinari di produzione - Macchine isolate",
            "Impianti industriali",
            "Impianti meccanici",
            "Impianti elettrici"
        };
        public static string[] _ListofOpere6 = new string[]{
            "Opere Strutturali"
        };
        public static string[] _ListofOpere7 = new string[]{
            "Impatto ambientale"
        };
        public static string[] _ListofOpere8 = new string[]{
            "Opere di protezione dal rumore - Acustica tecnica"
        };
        public static string[] _ListofOpere9 = new string[]{
            "Sicurezza"
        };
        public static string[] _ListofOpere10 = new string[]{
            "Altro (Collaudo tecnico amministrativo)",
            "Altro (Prevenzione incendi)",
            "Altro (Servizi di assistenza tecnica)"
        };
        public csiTipoPrestazione(csiComponent component) : base(component, 0)
        {
        }
        public csiTipoPrestazione(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiTipoPrestazione(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }
        public override void setDefault()
        {
            base.setDefault();
            Codice = ID.ToString();
        }
        public override void init()
        {
            initOpere();
        }
        public void initOpere()
        {
            if (Gruppo.Equals(_ListofGruppi[0]))
                _ListofOpere = _ListofOpere1;
            else
            if (Gruppo.Equals(_ListofGruppi[1]))
                _ListofOpere = _ListofOpere2;
            else
            if (Gruppo.Equals(_ListofGruppi[2]))
                _ListofOpere = _ListofOpere3;
            else
            if (Gruppo.Equals(_ListofGruppi[3]))
                _ListofOpere = _ListofOpere4;
            else
            if (Gruppo.Equals(_ListofGruppi[4]))
                _ListofOpere = _ListofOpere5;
            else
            if (Gruppo.Equals(_ListofGruppi[5]))
                _ListofOpere = _ListofOpere6;
            else
            if (Gruppo.Equals(_ListofGruppi[6]))
                _ListofOpere = _ListofOpere7;
            else
            if (Gruppo.Equals(_ListofGruppi[7]))
                _ListofOpere = _ListofOpere8;
            else
            if (Gruppo.Equals(_ListofGruppi[8]))
                _ListofOpere = _ListofOpere9;
            else
            if (Gruppo.Equals(_ListofGruppi[9]))
                _ListofOpere = _ListofOpere10;
        }
        public override string objectName()
        {
            return "TipoPrestazione";
        }
        public override int csiType()
        {
            return csiDef.iTipoPrestazione;
        }
        public override int getIcon(int mode)
        {
            return  csiImageManager._vbBOOK;
        }
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }
        //generali
        [Description("Codice"), Category("A) Generale")]
        public string Codice
        {
            get { return getVarS("Codice"); }
            set { setVar("Codice", value); }
        }
        [Description("Prestazione di base")]
        [Category("A) Generale")]//come da recepimento DM.17623 2016 allegato 1 lett A+
#if (!CSI_INGLESE)
        [TypeConverter(typeof(objStringConverter))]
#endif
        public string PrestazioneBase//come da recepimento DM.17623 2016 allegato 1 lett A+
        {
            get { return getCheckString("PrestazioneBase", _ListofPrestazioneBase[0]); }
            set { setVar("PrestazioneBase", value); }
        }
        [Description("Gruppo")]
        [Category("A) Generale")]//come da recepimento DM.17623 2016 allegato 1 lett B)
#if (!CSI_INGLESE)
        [TypeConverter(typeof(objStringConverter))]
#endif
        public string Gruppo//come da recepimento DM.17623 2016 allegato 1 lett B)
        {
            get { return getCheckString("Gruppo", _ListofGruppi[0]); }
            set { setVar("Gruppo", value); }
        }
        [Description("Opera/Tipo Lavoro/Specializzazione")]
        [Category("A) Generale")]//come da recepimento DM.17623 2016 allegato 1 lett B)
#if (!CSI_INGLESE)
        [TypeConverter(typeof(objStringConverter))]
#endif
        public string Opera//come da recepimento DM.17623 2016 allegato 1 lett B)
        {
            get { return getCheckString("Opera", _ListofOpere[0]); }
            set { setVar("Opera", value); }
        }
        //Prestazioni parziali (fattibilità + Progettazione)
        [Description("Fattibilità")]
        [Category("B.1) Prestazioni parziali - Fattibilità")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Fattibilità
        {
            get { return getVarB("Fattibilità"); }
            set { setVar("Fattibilità", value); }
        }
        [Description("Project Management")]
        [Category("B.1) Prestazioni parziali - Fattibilità")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool ProjectManagement
        {
            get { return getVarB("ProjectManagement"); }
            set { setVar("ProjectManagement", value); }
        }
        [Description("Progetto preliminare")]
        [Category("B.2) Prestazioni parziali - Progettazione")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Preliminare
        {
            get { return getVarB("Preliminare"); }
            set { setVar("Preliminare", value); }
        }
        [Description("Progetto definitivo")]
        [Category("B.2) Prestazioni parziali - Progettazione")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Definitivo
        {
            get { return getVarB("Definitivo"); }
            set { setVar("Definitivo", value); }
        }
        [Description("Progetto esecutivo")]
        [Category("B.2) Prestazioni parziali - Progettazione")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Esecutivo
        {
            get { return getVarB("Esecutivo"); }
            set { setVar("Esecutivo", value); }
        }
        [Description("Coordinamento della sicurezza in fase di progettazione")]
        [Category("B.2) Prestazioni parziali - Progettazione")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool SicurProg
        {
            get { return getVarB("SicurProg"); }
            set { setVar("SicurProg", value); }
        }
        [Description("Coordinamento di progetto")]
        [Category("B.2) Prestazioni parziali - Progettazione")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Coordinamento
        {
            get { return getVarB("Coordinamento"); }
            set { setVar("Coordinamento", value); }
        }
        [Description("Verifica progetto")]
        [Category("B.2) Prestazioni parziali - Progettazione")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Verifica
        {
            get { return getVarB("Verifica"); }
            set { setVar("Verifica", value); }
        }
        [Description("Direziaone Lavori")]
        [Category("B.3) Prestazioni parziali - Esecuzione")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool DirezioneLavori
        {
            get { return getVarB("DirezioneLavori"); }
            set { setVar("DirezioneLavori", value); }
        }
        [Description("Coordinamento della sicurezza in fase di esecuzione")]
        [Category("B.3) Prestazioni parziali - Esecuzione")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool SicurEsec
        {
            get { return getVarB("SicurEsec"); }
            set { setVar("SicurEsec", value); }
        }
        [Description("Verifica progetto")]
        [Category("B.4) Collaudo")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Collaudo
        {
            get { return getVarB("Collaudo"); }
            set { setVar("Collaudo", value); }
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            if (action == csiDef.csiActionEdit && param3.Equals("Gruppo"))
            { // aggiorna elenco
                initOpere();
            }
            return true;
        }
        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.ComponentType.Name == "csiTipoPrestazione")
                {
                    if (context.PropertyDescriptor.Name == "Gruppo")
                    {
                        return new TypeConverter.StandardValuesCollection(_ListofGruppi);
                    }
                    if (context.PropertyDescriptor.Name == "Opera")
                    {
                        return new TypeConverter.StandardValuesCollection(_ListofOpere);
                    }
                    if (context.PropertyDescriptor.Name == "PrestazioneBase")
                    {
                        return new TypeConverter.StandardValuesCollection(_ListofPrestazioneBase);
                    }
                }
                return null;
            }
        }


    }
  
}
