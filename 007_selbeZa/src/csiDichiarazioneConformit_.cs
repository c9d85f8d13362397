/*
 * Holds one conformity-declaration record as a property-grid object whose values live in the base
 * class's named variables, read through getVarS/getVarB/getVarDateTime and written through setVar.
 * Properties are grouped into categories A–D for the editor. getCheck checks the code before
 * saving, find lets the user pick a registry entry (csiAnagrafica) for the five name fields, and
 * printObject fills a document template. The company and designer detail properties are read-only:
 * each read looks up the registry record by the stored name and writes the looked-up value back
 * into the object's own variables. Three pick-list properties are held to static string arrays by
 * their getters and setters, and are offered as closed dropdowns by the nested converter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;

namespace selbeZa
{
    public  class csiDichiarazioneConformità : csiObject
    {
        
        
        
        /// <summary>
        /// The letter-and-number prefixes keep the categories in A, B, B.1, B.2, C, D order
        /// whenever categories are sorted by name.
        /// </summary>
        private const string catGenerale = "A) Generale";
        private const string catAnagrafica = "B) Anagrafica";
        private const string catImpresa = "B.1) Anagrafica impresa";
        private const string catProgettista = "B.2) Anagrafica progettista";
        private const string catLuogo = "C) Luogo di installazione";
        private const string catAllegati = "D) Allegati";

        /// <summary>
        /// Scratch slot for the last registry record fetched by find or by any detail getter below.
        /// Every lookup overwrites it, so no code should expect it to still hold a given record
        /// after another property has been read.
        /// </summary>
        csiAnagrafica anagrafica;

        /// <summary>
        /// Unlike the other constructors, this one fixes the index at 0 and never calls init, so
        /// component defaults are not applied.
        /// </summary>
        public csiDichiarazioneConformità(csiComponent component) : base(component, 0)
        {


        }

        /// <summary>
        /// Applies the component defaults straight away through init.
        /// </summary>
        public csiDichiarazioneConformità(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// With bInit false the object keeps whatever the base constructor set up, and no defaults
        /// are applied.
        /// </summary>
        public csiDichiarazioneConformità(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        /// <summary>
        /// Hands the object to the owning component, which assigns the default variable values.
        /// What those defaults are is decided there.
        /// </summary>
        public override void init()
        {
            component.setDefault(this);
        }

        public override string objectName()
        {
            return "DichiarazioneConformità";
        }

        /// <summary>
        /// This number is also the type key that getCheck passes to getDataCount, so changing it
        /// changes which stored records the duplicate-code check counts.
        /// </summary>
        public override int csiType()
        {
            return 223;
        }

        /// <summary>
        /// The same icon index is returned for every mode.
        /// </summary>
        public override int getIcon(int mode)
        {
            return 264;
        }
        
        /// <summary>
        /// On insert, rejects the record when any stored record of this type already uses the same
        /// Codice. In every mode it then rejects an empty Codice. Because the duplicate test runs
        /// first, inserting with Codice "" while another record already has "" reports "Codice già
        /// utilizzato", not "Codice non assegnato".
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if(mode== checkMode.insert)
                if (component.getDataCount(csiType(), "Codice", Codice) > 0)
                    return csiCheck.getFalse("Codice già utilizzato");
            if (Codice.Equals(""))
                return csiCheck.getFalse("Codice non assegnato");
            return csiCheck.getTrue();
        }
        /// <summary>
        /// For Committente, Progettista, Proprietario, ResponsabileTecnico and Impresa, opens a
        /// selection list over the registry and returns the chosen entry's Nominativo. If nothing
        /// is chosen it returns an empty string, not the incoming value. Any other field name gets
        /// its value back unchanged. The Impresa… and OrdineProfessionaleProgettista getters later
        /// find the record again by this same Nominativo.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals(nameof(Committente)) || varname.Equals(nameof(Progettista)) || varname.Equals(nameof(Proprietario)) || varname.Equals(nameof(ResponsabileTecnico)) || varname.Equals(nameof(Impresa)))
            {
                anagrafica = (csiAnagrafica)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista anagrafica", 100, "", true);
                if (anagrafica != null)
                {
                    return anagrafica.Nominativo;
                }
                return "";
            }
            return value;
        }
        /// <summary>
        /// The cast throws InvalidCastException if another csiObject subtype is passed. Only the
        /// general and registry-name fields are copied. Codice, the installation-site fields,
        /// TipoIscrizioneImpresa and the attachments keep the target's own values. Procedura and
        /// Utilizzo go through their setters, so a source value outside the lists is not copied.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            csiDichiarazioneConformità obj = (csiDichiarazioneConformità)csiObj;

            Normativa = obj.Normativa;
            Descrizione = obj.Descrizione;
            Procedura = obj.Procedura;
            Utilizzo = obj.Utilizzo;
            Data = obj.Data;
            Luogo = obj.Luogo;

            Impresa = obj.Impresa;

            Committente = obj.Committente;
            Proprietario = obj.Proprietario;
            Progettista = obj.Progettista;
            ResponsabileTecnico = obj.ResponsabileTecnico;

        }

        /// <summary>
        /// Adds no commands of its own. It only makes sure callers get an empty dictionary rather
        /// than null when the base returns none.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dCommands;
            dCommands = base.getCommands();
            if (dCommands == null)
                dCommands = new Dictionary<string, csiActionCommand>();

            return dCommands;
        }
        /// <summary>
        /// Only a command with cmd 1 and mode 0 is changed. Its columns become the
        /// semicolon-separated variable names
        /// "Codice;Normativa;Descrizione;Procedura;Utilizzo;Data;Luogo". Every other command is
        /// returned as it came in.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1 && ac.mode == 0)
            {
                ac.columns = "Codice;"+nameof(Normativa)+";"+nameof(Descrizione)+";"+nameof(Procedura)+";"+nameof(Utilizzo)+";"+nameof(Data)+";"+nameof(Luogo);
            }
            return ac;
        }
        
        /// <summary>
        /// Returns an empty string when the template file is missing. Otherwise it opens a print
        /// document named after objectName and this index, then tests conditional blocks, converts
        /// text and expands tables, in that order. It closes the document and returns its output.
        /// The mode argument only picks the output format.
        /// </summary>
        public override string printObject(int mode)
        {
            
            // Template 0 is used whatever mode is passed.
            string sTemplate = getDataEditTemplate(0);
            if (!File.Exists(sTemplate))
                return "";
            csiPrintDocument docOut = new csiPrintDocument(component, objectName(), index);
            docOut.setFormatExt(getDataEditOutputFormat(mode));
            docOut.open(sTemplate);

            docOut.setProcess(30);
            docOut.testConditionalBlocks();

            docOut.setProcess(60);
            docOut.convertText();
            docOut.setProcess(50);
            docOut.expandTables(true);

            docOut.setProcess(80);

            docOut.setProcess(100);
            docOut.close();
            return docOut.getOutput();

        }

       
        #region Generale
        /// <summary>
        /// Record code: getCheck requires it to be non-empty, and unique among records of this type
        /// on insert.
        /// </summary>
        [Description(nameof(Codice))]
        [Category(catGenerale)]
        public string Codice { get => getVarS(nameof(Codice)); set => setVar(nameof(Codice), value); }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description(nameof(Normativa))]
        [Category(catGenerale)]
        public string Normativa
        {
            get
            {
                // A stored "0" is shown as blank; any other stored text is returned as is.
                string sRet = getVarS(nameof(Normativa));
                if (sRet.Equals("0"))
                    sRet = "";
                return sRet;
            }
            set => setVar(nameof(Normativa), value);
        }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione dell'impianto")]
        [Category(catGenerale)]
        public string Descrizione { get => getVarS(nameof(Descrizione)); set => setVar(nameof(Descrizione), value); }


        /// <summary>
        /// Allowed Procedura values. The first entry doubles as the value reported when the stored
        /// one is not in the list. The RefKey string below is a separate copy of the same values,
        /// so editing one does not update the other.
        /// </summary>
        public static string[] _ListofProcedura = {"nuovo impianto", "trasformazione", "ampliamento", "manutenzione straordinaria","altro"};
        [Description(nameof(Procedura))]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "nuovo impianto;trasformazione;ampliamento;manutenzione straordinaria;altro")]
        public string Procedura
        {
            // Case-sensitive exact match against the list. A stored value of "" or "Ampliamento"
            // does not match, so the getter reports "nuovo impianto" without changing what is
            // stored.
            get
            {
                string sProc = getVarS(nameof(Procedura));
                for (int i = 1; i <= _ListofProcedura.Length; i++)
                    if (_ListofProcedura[i - 1] == sProc)
                        return sProc;
                return _ListofProcedura[0];
            }
            // Writes only when the value matches a list entry exactly. Any other value, including
            // null, is ignored silently and leaves the stored value as it was.
            set
            {
                for (int i = 1; i <= _ListofProcedura.Length; i++)
                    if (_ListofProcedura[i - 1] == value)
                        setVar(nameof(Procedura), _ListofProcedura[i - 1]);
            }
        }


        /// <summary>
        /// Because the values are both supported and exclusive, a property grid shows these
        /// properties as a closed dropdown. The list is chosen by the property's name, and null is
        /// returned for any property not handled here.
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
                if (context.PropertyDescriptor.Name == nameof(Procedura))
                    return new StandardValuesCollection(_ListofProcedura); 
                if (context.PropertyDescriptor.Name == nameof(Utilizzo))
                    return new StandardValuesCollection(_ListofUtilizzo);
                if (context.PropertyDescriptor.Name == nameof(TipoIscrizioneImpresa))
                    return new StandardValuesCollection(_ListofTipoIscrizioneImpresa);
                return null;
            }
        }


        /// <summary>
        /// Same list-bound pattern as Procedura, backed by _ListofUtilizzo; an unmatched stored
        /// value reads as "industriale".
        /// </summary>
        [Description("Utilizzo impianto")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "industriale;civile;commercio;altro uso")]
        public string Utilizzo
        {
            // The static array is declared after this property, but static initializers run before
            // the getter can be called, so the array is already filled.
            get
            {
                string sProc = getVarS(nameof(Utilizzo));
                for (int i = 1; i <= _ListofUtilizzo.Length; i++)
                    if (_ListofUtilizzo[i - 1] == sProc)
                        return sProc;
                return _ListofUtilizzo[0];
            }
            set
            {
                for (int i = 1; i <= _ListofUtilizzo.Length; i++)
                    if (_ListofUtilizzo[i - 1] == value)
                        setVar(nameof(Utilizzo), _ListofUtilizzo[i - 1]);
            }
        }
        /// <summary>
        /// Allowed Utilizzo values. Order matters because entry 0 is the fallback.
        /// </summary>
        public static string[] _ListofUtilizzo = { "industriale", "civile", "commercio", "altro uso" };

        /// <summary>
        /// Stored and read as a DateTime through the base's date accessor, and edited with the date
        /// picker editor.
        /// </summary>
        [Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
        [Description(nameof(Data))]
        [Category(catGenerale)]
        public DateTime Data { get => getVarDateTime(nameof(Data)); set => setVar(nameof(Data), value); }

        [Description(nameof(Luogo))]
        [Category(catGenerale)]
        public string Luogo { get => getVarS(nameof(Luogo)); set => setVar(nameof(Luogo), value); }

        #endregion

        #region Anagrafica
        /// <summary>
        /// Company name as picked in find. Every Impresa… detail property below uses this text as
        /// the lookup key into the registry.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description(nameof(Impresa))]
        [Category(catAnagrafica)]
        public string Impresa { get => getVarS(nameof(Impresa)); set => setVar(nameof(Impresa), value); }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description(nameof(Committente))]
        [Category(catAnagrafica)]
        public string Committente { get => getVarS(nameof(Committente)); set => setVar(nameof(Committente), value); }
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description(nameof(Proprietario))]
        [Category(catAnagrafica)]
        public string Proprietario { get => getVarS(nameof(Proprietario)); set => setVar(nameof(Proprietario), value); }
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description(nameof(Progettista))]
        [Category(catAnagrafica)]
        public string Progettista { get => getVarS(nameof(Progettista)); set => setVar(nameof(Progettista), value); }
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Responsabile tecnico")]
        [Description("Responsabile tecnico")]
        [Category(catAnagrafica)]
        public string ResponsabileTecnico { get => getVarS(nameof(ResponsabileTecnico)); set => setVar(nameof(ResponsabileTecnico), value); }

        #endregion

        #region Anagrafica Impresa
        /// <summary>
        /// Read-only. Each read finds the registry record whose Nominativo equals Impresa, stores
        /// its Titolare in this property's own variable and returns it. With an empty Impresa or no
        /// matching record it returns "" and leaves the stored variable as it was. So the stored
        /// copy only follows the registry after this getter has run.
        /// </summary>
        [DisplayName("Legale rappresentante")]
        [Description("Legale rappresentante dell'impresa")]
        [Category(catImpresa)]
        public string RappresentanteImpresa
        {
            get
            {
                if (Impresa.Equals(""))
                    return "";
                anagrafica = csiAnagrafica.getAnagraficaByNominativo(component, Impresa);
                if (object.Equals(anagrafica, null))
                    return "";
                setVar(nameof(RappresentanteImpresa), anagrafica.Titolare);
                return anagrafica.Titolare;
            }
        }

        /// <summary>
        /// Same lookup-and-store pattern as RappresentanteImpresa, taking the record's Settore.
        /// </summary>
        [DisplayName("Settore")]
        [Description("Settore dell'impresa")]
        [Category(catImpresa)]
        public string SettoreImpresa
        {
            get
            {
                if (Impresa.Equals(""))
                    return "";
                anagrafica = csiAnagrafica.getAnagraficaByNominativo(component, Impresa);
                if (object.Equals(anagrafica, null))
                    return "";
                setVar(nameof(SettoreImpresa), anagrafica.Settore);
                return anagrafica.Settore;
            }
        }

        /// <summary>
        /// Same pattern. CCIAA is turned into text with ToString before it is stored and returned.
        /// </summary>
        [DisplayName("Iscrizione camera di commercio")]
        [Description("Camera di Commercio dell'impresa")]
        [Category(catImpresa)]
        public string CCIAAImpresa
        {
            get
            {
                if (Impresa.Equals(""))
                    return "";
                anagrafica = csiAnagrafica.getAnagraficaByNominativo(component, Impresa);
                if (object.Equals(anagrafica, null))
                    return "";
                setVar(nameof(CCIAAImpresa), anagrafica.CCIAA.ToString());
                return anagrafica.CCIAA.ToString();
            }
        }

        /// <summary>
        /// Same pattern. AlboArtigiani is turned into text with ToString.
        /// </summary>
        [DisplayName("Albo artigiani")]
        [Description("Albo Artigiani dell'impresa")]
        [Category(catImpresa)]
        public string AlboArtigianiImpresa
        {
            get
            {
                if (Impresa.Equals(""))
                    return "";
                anagrafica = csiAnagrafica.getAnagraficaByNominativo(component, Impresa);
                if (object.Equals(anagrafica, null))
                    return "";
                setVar(nameof(AlboArtigianiImpresa), anagrafica.AlboArtigiani.ToString());
                return anagrafica.AlboArtigiani.ToString();
            }
        }

        /// <summary>
        /// Allowed registration types. "CCIAA" is the fallback. This choice is stored on the
        /// declaration itself and is not read from the registry.
        /// </summary>
        public static string[] _ListofTipoIscrizioneImpresa = { "CCIAA", "AlboArtigiani" };

        [DisplayName("Tipo di iscrizione")]
        [Description("Tipo di iscrizione dell'impresa")]
        [Category(catImpresa)]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "CCIAA;AlboArtigiani")]
        public string TipoIscrizioneImpresa
        {
            // Same match-or-fallback getter and ignore-unknown setter as Procedura.
            get
            {
                string sTipo = getVarS(nameof(TipoIscrizioneImpresa));
                for (int i = 1; i <= _ListofTipoIscrizioneImpresa.Length; i++)
                    if (_ListofTipoIscrizioneImpresa[i - 1] == sTipo)
                        return sTipo;
                return _ListofTipoIscrizioneImpresa[0];
            }
            set
            {
                for (int i = 1; i <= _ListofTipoIscrizioneImpresa.Length; i++)
                    if (_ListofTipoIscrizioneImpresa[i - 1] == value)
                        setVar(nameof(TipoIscrizioneImpresa), _ListofTipoIscrizioneImpresa[i - 1]);
            }
        }


        /// <summary>
        /// Same lookup-and-store pattern, taking the registry address.
        /// </summary>
        [DisplayName("Indirizzo")]
        [Description("Indirizzo dell'impresa")]
        [Category(catImpresa)]
        public string IndirizzoImpresa
        {
            get
            {
                if (Impresa.Equals(""))
                    return "";
                anagrafica = csiAnagrafica.getAnagraficaByNominativo(component, Impresa);
                if (object.Equals(anagrafica, null))
                    return "";
                setVar(nameof(IndirizzoImpresa), anagrafica.Indirizzo);
                return anagrafica.Indirizzo;
            }
        }

        /// <summary>
        /// Same pattern, taking Comune.
        /// </summary>
        [DisplayName("Comune")]
        [Description("Comune dell'impresa")]
        [Category(catImpresa)]
        public string ComuneImpresa
        {
            get
            {
                if (Impresa.Equals(""))
                    return "";
                anagrafica = csiAnagrafica.getAnagraficaByNominativo(component, Impresa);
                if (object.Equals(anagrafica, null))
                    return "";
                setVar(nameof(ComuneImpresa), anagrafica.Comune);
                return anagrafica.Comune;
            }
        }

        /// <summary>
        /// Same pattern, taking Provincia.
        /// </summary>
        [DisplayName("Provincia")]
        [Description("Provincia dell'impresa")]
        [Category(catImpresa)]
        public string ProvImpresa
        {
            get
            {
                if (Impresa.Equals(""))
                    return "";
                anagrafica = csiAnagrafica.getAnagraficaByNominativo(component, Impresa);
                if (object.Equals(anagrafica, null))
                    return "";
                setVar(nameof(ProvImpresa), anagrafica.Provincia);
                return anagrafica.Provincia;
            }
        }

        /// <summary>
        /// Same pattern, taking CAP.
        /// </summary>
        [DisplayName("C.A.P.")]
        [Description("CAP dell'impresa")]
        [Category(catImpresa)]
        public string CAPImpresa
        {
            get
            {
                if (Impresa.Equals(""))
                    return "";
                anagrafica = csiAnagrafica.getAnagraficaByNominativo(component, Impresa);
                if (object.Equals(anagrafica, null))
                    return "";
                setVar(nameof(CAPImpresa), anagrafica.CAP);
                return anagrafica.CAP;
            }
        }

        /// <summary>
        /// Same pattern, taking Telefono.
        /// </summary>
        [DisplayName("Recapito telefonico")]
        [Description("Telefono dell'impresa")]
        [Category(catImpresa)]
        public string TelImpresa
        {
            get
            {
                if (Impresa.Equals(""))
                    return "";
                anagrafica = csiAnagrafica.getAnagraficaByNominativo(component, Impresa);
                if (object.Equals(anagrafica, null))
                    return "";
                setVar(nameof(TelImpresa), anagrafica.Telefono);
                return anagrafica.Telefono;
            }
        }

        /// <summary>
        /// Same pattern, taking Fax.
        /// </summary>
        [DisplayName("Numero di fax")]
        [Description("Fax dell'impresa")]
        [Category(catImpresa)]
        public string FaxImpresa
        {
            get
            {
                if (Impresa.Equals(""))
                    return "";
                anagrafica = csiAnagrafica.getAnagraficaByNominativo(component, Impresa);
                if (object.Equals(anagrafica, null))
                    return "";
                setVar(nameof(FaxImpresa), anagrafica.Fax);
                return anagrafica.Fax;
            }
        }

        /// <summary>
        /// Same pattern, taking Email.
        /// </summary>
        [DisplayName("e-mail")]
        [Description("Mail dell'impresa")]
        [Category(catImpresa)]
        public string EmailImpresa
        {
            get
            {
                if (Impresa.Equals(""))
                    return "";
                anagrafica = csiAnagrafica.getAnagraficaByNominativo(component, Impresa);
                if (object.Equals(anagrafica, null))
                    return "";
                setVar(nameof(EmailImpresa), anagrafica.Email);
                return anagrafica.Email;
            }
        }

        /// <summary>
        /// Same pattern, taking PIVA.
        /// </summary>
        [DisplayName("Partita IVA")]
        [Description("PIVA dell'impresa")]
        [Category(catImpresa)]
        public string PIVAImpresa
        {
            get
            {
                if (Impresa.Equals(""))
                    return "";
                anagrafica = csiAnagrafica.getAnagraficaByNominativo(component, Impresa);
                if (object.Equals(anagrafica, null))
                    return "";
                setVar(nameof(PIVAImpresa), anagrafica.PIVA);
                return anagrafica.PIVA;
            }
        }
        #endregion

        #region Anagrafica Progettista
        /// <summary>
        /// Like the Impresa details, but keyed on Progettista. It stores and returns
        /// OrdineProfessionale as text, and returns "" when Progettista is empty or not found.
        /// </summary>
        [DisplayName("Ordine professionale")]
        [Description("Ordine Professionale del Progettista")]
        [Category(catProgettista)]
        public string OrdineProfessionaleProgettista
        {
            get
            {
                if (Progettista.Equals(""))
                    return "";
                anagrafica = csiAnagrafica.getAnagraficaByNominativo(component, Progettista);
                if (object.Equals(anagrafica, null))
                    return "";
                setVar(nameof(OrdineProfessionaleProgettista), anagrafica.OrdineProfessionale.ToString());
                return anagrafica.OrdineProfessionale.ToString();
            }
        }
        #endregion

        #region Luogo di installazione
        /// <summary>
        /// Fallback used when the stored Comune is empty or "0". It is a plain public field, not a
        /// stored variable.
        /// </summary>
        public string _ComuneInstallazione = "";
        [DisplayName("Comune")]
        [Description("Comune")]
        [Category(catLuogo)]
        public string ComuneInstallazione
        {
            // Unlike the other location getters, this one writes on every read. It passes either
            // the fallback field or the stored text to setVarS and returns whatever setVarS
            // returns. For example, a stored "0" with _ComuneInstallazione set replaces the stored
            // value with that field's text.
            get
            {
                string sRet = getVarS(nameof(ComuneInstallazione));
                if (sRet.Equals("") || sRet.Equals("0"))
                    return setVarS(nameof(ComuneInstallazione), _ComuneInstallazione);
                return setVarS(nameof(ComuneInstallazione), sRet);
            }
            set => setVar(nameof(ComuneInstallazione), value);
        }

        public string _IndirizzoInstallazione = "";
        [DisplayName("Indirizzo")]
        [Description("Indirizzo")]
        [Category(catLuogo)]
        public string IndirizzoInstallazione
        {
            // Returns _IndirizzoInstallazione when the stored value is empty or "0". Nothing is
            // written back.
            get
            {
                string sRet = getVarS(nameof(IndirizzoInstallazione));
                if (sRet.Equals("") || sRet.Equals("0"))
                    return _IndirizzoInstallazione;
                return sRet;

            }
            set => setVar(nameof(IndirizzoInstallazione), value);
        }

        public string _ProvInstallazione = "";
        [DisplayName("Provincia")]
        [Description("Provincia")]
        [Category(catLuogo)]
        public string ProvInstallazione
        {
            // Same read-only fallback as IndirizzoInstallazione, using _ProvInstallazione.
            get
            {
                string sRet = getVarS(nameof(ProvInstallazione));
                if (sRet.Equals("") || sRet.Equals("0"))
                    return _ProvInstallazione;
                return sRet;
            }
            set => setVar(nameof(ProvInstallazione), value);
        }

        public string _CAPInstallazione = "";
        [DisplayName("C.A.P.")]
        [Description("CAP")]
        [Category(catLuogo)]
        public string CAPInstallazione
        {
            // Same read-only fallback, using _CAPInstallazione.
            get
            {
                string sRet = getVarS(nameof(CAPInstallazione));
                if (sRet.Equals("") || sRet.Equals("0"))
                    return _CAPInstallazione;
                return sRet;
            }
            set => setVar(nameof(CAPInstallazione), value);
        }

        /// <summary>
        /// Plain stored text with no fallback or filtering.
        /// </summary>
        [DisplayName("Scala edificio")]
        [Description("Scala")]
        [Category(catLuogo)]
        public string ScalaInstallazione { get => getVarS(nameof(ScalaInstallazione)); set => setVar(nameof(ScalaInstallazione), value); }

        [DisplayName("Piano dell'edificio")]
        [Description("Piano")]
        [Category(catLuogo)]
        public string PianoInstallazione { get => getVarS(nameof(PianoInstallazione)); set => setVar(nameof(PianoInstallazione), value); }

        [DisplayName("Interno")]
        [Description("Interno")]
        [Category(catLuogo)]
        public string InternoInstallazione { get => getVarS(nameof(InternoInstallazione)); set => setVar(nameof(InternoInstallazione), value); }

        #endregion

        #region Allegati
        /// <summary>
        /// The five attachment flags are stored booleans. edsBooleanConverter only controls how
        /// they appear and are entered in the grid.
        /// </summary>
        [DisplayName("Primo allegato")]
        [Description("Progetto: obbligatorio nei casi previsti dall’Art. 5 c. 2 del DM 37/08")]
        [Category(catAllegati)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Allegato1 { get => getVarB(nameof(Allegato1)); set => setVar(nameof(Allegato1), value); }

        [DisplayName("Secondo allegato")]
        [Description("Relazione dei materiali: obbligatoria nei casi previsti dall’Art. 5 c. 4 del DM 37/08")]
        [Category(catAllegati)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Allegato2 { get => getVarB(nameof(Allegato2)); set => setVar(nameof(Allegato2), value); }

        [DisplayName("Terzo allegato")]
        [Description("Schema dell’impianto: obbligatorio nei casi previsti dall’Art. 5 c. 4 del DM 37/08")]
        [Category(catAllegati)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Allegato3 { get => getVarB(nameof(Allegato3)); set => setVar(nameof(Allegato3), value); }

        [DisplayName("Quarto allegato")]
        [Description("Precedenti dichiarazioni di conformità")]
        [Category(catAllegati)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Allegato4 { get => getVarB(nameof(Allegato4)); set => setVar(nameof(Allegato4), value); }

        [DisplayName("Quinto allegato")]
        [Description("Requisiti tecnico-professionali: sempre obbligatori ai sensi dell’Artt. 3 e 4 del DM 37/08")]
        [Category(catAllegati)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Allegato5 { get => getVarB(nameof(Allegato5)); set => setVar(nameof(Allegato5), value); }

        /// <summary>
        /// Free text for further attachments, edited as multi-line text.
        /// </summary>
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [DisplayName("Altri allegati")]
        [Description("Altri allegati facoltativi, quali ad esempio: eventuali certificati dei risultati delle verifiche eseguite sull’impianto prima della messa in esercizio o trattamenti per pulizia, disinfezione, ecc.")]
        [Category(catAllegati)]
        public string Allegati 
        { 
            get
            {
                string sRet = getVarS(nameof(Allegati));
                // As with Normativa, a stored "0" reads as blank. The setter stores the value
                // unchanged, so "0" can still be saved.
                if (sRet.Equals("0"))
                    return "";
                return sRet;
            }
            set 
            {               
                setVar(nameof(Allegati), value); 
            } 
        }

        #endregion

    }
}
