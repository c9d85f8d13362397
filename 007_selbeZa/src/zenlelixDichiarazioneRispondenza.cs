/*
 * Models a declaration-of-conformity record as a property-grid object built on csiObject. Editable
 * fields are read and written through getVarS and setVar under their own names. The company and
 * professional sections are read through from the registry record named in Impresa or Progettista.
 * The nested converter supplies fixed dropdown lists, or table column values, to the grid. Once
 * Codice is set, getCommands adds one command per plant type, and getIDVerifica creates the linked
 * plant record with the same Codice when it is missing. printObject renders a declarant document
 * and one document per present plant, then builds the main document and appends the plant
 * documents to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using selbeZa;
using System.Drawing.Design;
using System.IO;

namespace selbeZa
{
    /// <summary>
    /// The key strings given to getVarS and setVar are what is stored, and they match the property
    /// names. The converter, find and checkActionCommand also refer to fields by these same names,
    /// so renaming a field means changing all of those places together.
    /// </summary>
    public class csiDichiarazioneRispondenza : csiObject
    {
        public static string[] _ListofAnagrafica = null;
        // parametri modificabili dai modelli a disposizione 
        public string _ComuneInstallazione = "";
        /// <summary>
        /// These four fields are the fallbacks returned by the matching ...Installazione getters
        /// when the stored value is empty or "0". They are instance fields, so each object has its
        /// own, and they start as empty strings.
        /// </summary>
        public string _IndirizzoInstallazione = "";
        public string _ProvInstallazione = "";
        public string _CAPInstallazione = "";
        // stringhe definite per la citegorizzazioen della property
        private class objStringConverter : StringConverter
        {
            /// <summary>
            /// Returning true here and from GetStandardValuesExclusive makes the property grid show
            /// a dropdown and accept only values from the returned list.
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The list is chosen by the grid property's name. A name not tested here, or a
                // reference that is not of table type, falls through to the final null, which
                // leaves the grid without a list.
                if (context.PropertyDescriptor.Name == "Proprietario" || context.PropertyDescriptor.Name == "Committente" ||
                    context.PropertyDescriptor.Name == "Impresa" || context.PropertyDescriptor.Name == "Professionista" || context.PropertyDescriptor.Name == "ResponsabileTecnico" || context.PropertyDescriptor.Name == "RappresentanteImpresa")
                {
                    // context.Instance is cast to csiObject, so this converter only works on grids
                    // bound to csiObject instances.
                    csiObject obj = (csiObject)context.Instance;
                    int ref_type = obj.getRefTypeAttribute(context.PropertyDescriptor.Name);
                    string ref_value = obj.getRefValueAttribute(context.PropertyDescriptor.Name);
                    if (ref_type == (int)csiObject.csiRefType.ref_table)
                    {
                        // The reference value must hold a table and a column joined by a dot. For
                        // "T.C" the values of column C in table T are listed; without a dot
                        // refValue has only one element.
                        string[] refValue = ref_value.Split('.');
                        return new StandardValuesCollection(obj.component.getDataColumnsValues(refValue[0], refValue[1]));
                    }
                }
                else
                {
                    if (context.PropertyDescriptor.Name == "Dichiarante")
                    {
                        // The fixed lists are static arrays, so changing one changes the choices
                        // for every instance.
                        return new StandardValuesCollection(_ListofDichiarante);
                    }
                    else
                    {
                        if (context.PropertyDescriptor.Name == "Procedura")
                        {
                            return new StandardValuesCollection(_ListofProcedura);
                        }
                        else
                        {
                            if (context.PropertyDescriptor.Name == "Utilizzo")
                            {
                                return new StandardValuesCollection(_ListofUtilizzo);
                            }
                            else
                            {
                                if (context.PropertyDescriptor.Name == "TipoIscrizioneImpresa")
                                {
                                    return new StandardValuesCollection(_ListofTipoIscrizioneImpresa);
                                }
                            }
                        }
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// Entry order matters here. The getters fall back to entry 0, and printObject compares the
        /// position that ExtStrings.indexOf reports for Dichiarante against 1 to choose the
        /// professional template.
        /// </summary>
        public static string[] _ListofDichiarante = { "Professionista abilitato", "Responsabile tecnico impresa" };
        /// <summary>
        /// The RefKey attribute on Procedura lists the same five values as one semicolon-joined
        /// string, so keep the two in step when changing either.
        /// </summary>
        public static string[] _ListofProcedura = { "nuovo impianto", "trasformazione", "ampliamento", "manutenzione straordinaria", "altro" };
        /// <summary>
        /// Likewise, the RefKey text on Utilizzo repeats these four values.
        /// </summary>
        public static string[] _ListofUtilizzo = { "industriale", "civile", "commercio", "altro uso" };
        /// <summary>
        /// TipoIscrizioneImpresa accepts only these two values, and printObject tests for the
        /// literal "CCIAA". Renaming the first entry therefore changes which declarant template is
        /// chosen.
        /// </summary>
        public static string[] _ListofTipoIscrizioneImpresa = { "CCIAA", "AlboArtigiani" };
        // nomi delle categorie
        private const string catGenerale = "A) Generale";
        /// <summary>
        /// The letter and number prefixes make the grid's alphabetical category sort follow the A,
        /// B, B.1, B.2, C, D order.
        /// </summary>
        private const string catAnagrafica = "B) Anagrafica";
        private const string catImpresa = "B.1) Anagrafica impresa";
        private const string catProgettista = "B.2) Anagrafica professionista";        
        private const string catLuogo = "C) Luogo di installazione";
        private const string catAllegati = "D) Allegati";
        // costruttori
        public csiDichiarazioneRispondenza(csiComponent component)
            : base(component, 0)
        {
        }
        /// <summary>
        /// The single-argument constructor always uses index 0 and skips init; this one always
        /// applies the component defaults.
        /// </summary>
        public csiDichiarazioneRispondenza(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public csiDichiarazioneRispondenza(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            // With bInit false, the defaults from component.setDefault are not applied to the new
            // object.
            if (bInit == true)
            {
                init();
            }
        }
        //--- set Default
        public override void init()
        {
            // Defaulting is handed to the component, which receives this object and sets its
            // initial values.
            component.setDefault(this);
        }
        public override string objectName()
        {
            return "DichiarazioneRispondenza";
        }
        public override int csiType()
        {
            // This type number is used for the duplicate count in getCheck and as the target type
            // of the print command built by getCommands.
            return 229;
        }
        public override int getIcon(int mode)
        {
            // The mode argument is ignored, so the same icon is returned in every mode.
            return 264;
        }
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // On insert, any existing record of this type with the same Codice rejects the new
            // one. The duplicate test runs before the empty test. Inserting an empty Codice while
            // another record already has an empty Codice therefore reports "Codice già utilizzato"
            // instead of "Codice non assegnato".
            if (mode == csiObject.checkMode.insert && component.getDataCount(csiType(), "Codice", Codice) > 0) return csiCheck.getFalse("Codice già utilizzato");
            //
            if (Codice.Equals("")) return csiCheck.getFalse("Codice non assegnato");
            //
            return csiCheck.getTrue();
        }
        public override string find(object sender, string varname, string value)
        {
            // Only these five field names open the registry picker. Any other varname gets back
            // the typed value unchanged.
            if (varname.Equals("Committente") || varname.Equals("Progettista") || varname.Equals("Proprietario") ||
                varname.Equals("ResponsabileTecnico") || varname.Equals("Impresa"))
            {
                // The picker is opened on type 100, the same type the company and professional
                // getters read through. The Nominativo it returns becomes the key those getters
                // later look up.
                csiAnagrafica anagrafica = (csiAnagrafica)csiActionCommand.SelectByListEditor(component, this,
                    "Seleziona da lista anagrafica", 100, "", true);
                if (anagrafica != null)
                {
                    return anagrafica.Nominativo;
                }
                // Cancelling the picker yields an empty string, not the previous value of the
                // field.
                return "";
            }
            return value;
        }
        public override void copyFrom(csiObject csiObj)
        {
            // The cast throws InvalidCastException if csiObj is a different csiObject type. Codice
            // is not copied, so the copy keeps its own code, which getCheck requires to be set and
            // unique on insert. Dichiarante, the installation place, the registration type and the
            // attachments are not copied either.
            csiDichiarazioneRispondenza source = (csiDichiarazioneRispondenza)csiObj;
            Descrizione = source.Descrizione;
            Procedura = source.Procedura;
            Utilizzo = source.Utilizzo;
            Data = source.Data;
            Luogo = source.Luogo;
            Impresa = source.Impresa;
            Committente = source.Committente;
            Proprietario = source.Proprietario;
            Progettista = source.Progettista;
            ResponsabileTecnico = source.ResponsabileTecnico;
        }


        #region Properties

        //-----------------------------------------------------------
        // GENERALE
        //-----------------------------------------------------------
        #region Generale
        [DescriptionAttribute("Codice"), CategoryAttribute(catGenerale)]
        public string Codice { get { return getVarS("Codice"); } set { setVar("Codice", value); } }

        /// <summary>
        /// getCheckString is given entry 0 of the list as its fallback, making "Professionista
        /// abilitato" the default declarant.
        /// </summary>
        [DescriptionAttribute("Dichiarante"), CategoryAttribute(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Dichiarante { get { return getCheckString("Dichiarante", _ListofDichiarante[0]); } set { setVar("Dichiarante", value); } }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [DescriptionAttribute("Descrizione dell'impianto"), CategoryAttribute(catGenerale)]
        public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }

        /// <summary>
        /// As with Dichiarante, the first list entry, "nuovo impianto", is the fallback passed to
        /// getCheckString.
        /// </summary>
        [DescriptionAttribute("Procedura"), CategoryAttribute(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "nuovo impianto;trasformazione;ampliamento;manutenzione straordinaria;altro")]
        public string Procedura { get { return getCheckString("Procedura", _ListofProcedura[0]); } set { setVar("Procedura", value); } }

        [DescriptionAttribute("Utilizzo impianto"), CategoryAttribute(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "industriale;civile;commercio;altro uso")]
        public string Utilizzo { get { return getCheckString("Utilizzo", _ListofUtilizzo[0]); } set { setVar("Utilizzo", value); } }

        /// <summary>
        /// The date is stored and read as a DateTime through getVarDateTime and edited with
        /// csiDateTimeEditor.
        /// </summary>
        [Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
        [DescriptionAttribute("Data"), CategoryAttribute(catGenerale)]
        public DateTime Data { get { return getVarDateTime("Data"); } set { setVar("Data", value); } }


        [DescriptionAttribute("Luogo"), CategoryAttribute(catGenerale)]
        public string Luogo { get { return getVarS("Luogo"); } set { setVar("Luogo", value); } }


        #endregion

        //-----------------------------------------------------------
        // ANAGRAFICA
        //-----------------------------------------------------------
        #region Anagrafica

        [DescriptionAttribute("Impresa"), CategoryAttribute(catAnagrafica)]
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string Impresa { get { return getVarS("Impresa"); } set { setVar("Impresa", value); } }

        /// <summary>
        /// Each of these reference fields stores the Nominativo string that find returns from the
        /// registry picker. The read-through sections below look the record up by that string.
        /// </summary>
        [DescriptionAttribute("Committente"), CategoryAttribute(catAnagrafica)]
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string Committente { get { return getVarS("Committente"); } set { setVar("Committente", value); } }

        [DescriptionAttribute("Proprietario"), CategoryAttribute(catAnagrafica)]
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string Proprietario { get { return getVarS("Proprietario"); } set { setVar("Proprietario", value); } }

        /// <summary>
        /// Progettista is the key that the professional section below reads through, in the same
        /// way Impresa is for the company section.
        /// </summary>
        [DescriptionAttribute("Progettista"), CategoryAttribute(catAnagrafica)]
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string Progettista { get { return getVarS("Progettista"); } set { setVar("Progettista", value); } }

        [DescriptionAttribute("Responsabile tecnico"), CategoryAttribute(catAnagrafica)]
        [DisplayNameAttribute("Responsabile tecnico")]
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string ResponsabileTecnico { get { return getVarS("ResponsabileTecnico"); } set { setVar("ResponsabileTecnico", value); } }


        #endregion
        //-----------------------------------------------------------
        // ANAGRAFICA IMPRESA
        //-----------------------------------------------------------
        #region Impresa
        [DescriptionAttribute("Legale rappresentante dell'impresa"), CategoryAttribute(catImpresa)]
        [DisplayNameAttribute("Legale rappresentante")]
        public string RappresentanteImpresa
        {
            // Each company field is read through from the anagrafica record whose Nominativo
            // equals Impresa, and type 100 is read back as csiAnagrafica. Every read also
            // stores the current value with setVar. When Impresa is empty or the record is not
            // found, "" is returned and the stored value is left untouched.
            get
            {
                // There is no setter, so the grid shows this field as read-only. The copy stored
                // by setVar is refreshed only when this getter runs, and a registry change is not
                // seen until then.
                if (Impresa.Equals("")) return "";
                //
                csiAnagrafica impresa = (csiAnagrafica)component.getObject(100, "Nominativo", Impresa);
                //
                if (object.Equals(impresa, null)) return "";
                //
                setVar("RappresentanteImpresa", impresa.Titolare);
                return impresa.Titolare;
            }
        }

        /// <summary>
        /// Same read-through as RappresentanteImpresa, taking the company's Settore.
        /// </summary>
        [DescriptionAttribute("Settore dell'impresa"), CategoryAttribute(catImpresa)]
        [DisplayNameAttribute("Settore")]
        public string SettoreImpresa
        {
            get
            {
                if (Impresa.Equals("")) return "";
                //
                csiAnagrafica impresa = (csiAnagrafica)component.getObject(100, "Nominativo", Impresa);
                //
                if (object.Equals(impresa, null)) return "";
                //
                setVar("SettoreImpresa", impresa.Settore);
                return impresa.Settore;
            }
        }

        [DescriptionAttribute("Camera di Commercio dell'impresa"), CategoryAttribute(catImpresa)]
        [DisplayNameAttribute("Iscrizione camera di commercio")]
        public string CCIAAImpresa
        {
            get
            {
                // Like the other company fields, except that CCIAA goes through ToString both for
                // setVar and for the returned value, so its text form is what gets stored.
                if (Impresa.Equals("")) return "";
                //
                csiAnagrafica impresa = (csiAnagrafica)component.getObject(100, "Nominativo", Impresa);
                //
                if (object.Equals(impresa, null)) return "";
                //
                setVar("CCIAAImpresa", impresa.CCIAA.ToString());
                return impresa.CCIAA.ToString();
            }
        }

        [DescriptionAttribute("Albo Artigiani dell'impresa"), CategoryAttribute(catImpresa)]
        [DisplayNameAttribute("Albo artigiani")]
        public string AlboArtigianiImpresa
        {
            get
            {
                // AlboArtigiani is likewise converted with ToString before it is stored and
                // returned.
                if (Impresa.Equals("")) return "";
                //
                csiAnagrafica impresa = (csiAnagrafica)component.getObject(100, "Nominativo", Impresa);
                //
                if (object.Equals(impresa, null)) return "";
                //
                setVar("AlboArtigianiImpresa", impresa.AlboArtigiani.ToString());
                return impresa.AlboArtigiani.ToString();
            }
        }

        [DescriptionAttribute("Tipo di iscrizione dell'impresa"), CategoryAttribute(catImpresa)]
        [DisplayNameAttribute("Tipo di iscrizione")]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "CCIAA;AlboArtigiani")]
        public string TipoIscrizioneImpresa
        {
            get
            {
                // Unlike the company fields, this one is stored and edited locally. The getter
                // returns the stored value only when it matches a list entry; anything else,
                // including an empty string, reads as "CCIAA".
                string val = getVarS("TipoIscrizioneImpresa");
                // The loop counts from 1 and indexes with i - 1, so it visits every entry starting
                // from index 0.
                for (int i = 1; i <= _ListofTipoIscrizioneImpresa.Length; i++) if (_ListofTipoIscrizioneImpresa[i - 1] == val) return val;
                return _ListofTipoIscrizioneImpresa[0];
            }
            set
            {
                // A value not in the list is ignored without error, and the previous stored value
                // stays. For example, setting "Albo" leaves an earlier "AlboArtigiani" in place.
                for (int i = 1; i <= _ListofTipoIscrizioneImpresa.Length; i++) if (_ListofTipoIscrizioneImpresa[i - 1] == value) setVar("TipoIscrizioneImpresa", _ListofTipoIscrizioneImpresa[i - 1]);
            }
        }

        [DescriptionAttribute("Indirizzo dell'impresa"), CategoryAttribute(catImpresa)]
        [DisplayNameAttribute("Indirizzo")]
        public string IndirizzoImpresa
        {
            get
            {
                // Same company read-through for the address. These fields have no setter, so they
                // change only when the registry record named in Impresa changes or Impresa itself
                // changes.
                if (Impresa.Equals("")) return "";
                //
                csiAnagrafica impresa = (csiAnagrafica)component.getObject(100, "Nominativo", Impresa);
                //
                if (object.Equals(impresa, null)) return "";
                //
                setVar("IndirizzoImpresa", impresa.Indirizzo);
                return impresa.Indirizzo;
            }
        }

        [DescriptionAttribute("Comune dell'impresa"), CategoryAttribute(catImpresa)]
        [DisplayNameAttribute("Comune")]
        public string ComuneImpresa
        {
            get
            {
                if (Impresa.Equals("")) return "";
                //
                csiAnagrafica impresa = (csiAnagrafica)component.getObject(100, "Nominativo", Impresa);
                //
                if (object.Equals(impresa, null)) return "";
                //
                setVar("ComuneImpresa", impresa.Comune);
                return impresa.Comune;
            }
        }

        [DescriptionAttribute("Provincia dell'impresa"), CategoryAttribute(catImpresa)]
        [DisplayNameAttribute("Provincia")]
        public string ProvImpresa
        {
            get
            {
                // The province comes from the same record. copyFrom copies none of these derived
                // fields, because they follow from Impresa.
                if (Impresa.Equals("")) return "";
                //
                csiAnagrafica impresa = (csiAnagrafica)component.getObject(100, "Nominativo", Impresa);
                //
                if (object.Equals(impresa, null)) return "";
                //
                setVar("ProvImpresa", impresa.Provincia);
                return impresa.Provincia;
            }
        }

        [DescriptionAttribute("CAP dell'impresa"), CategoryAttribute(catImpresa)]
        [DisplayNameAttribute("C.A.P.")]
        public string CAPImpresa
        {
            get
            {
                if (Impresa.Equals("")) return "";
                //
                csiAnagrafica impresa = (csiAnagrafica)component.getObject(100, "Nominativo", Impresa);
                //
                if (object.Equals(impresa, null)) return "";
                //
                setVar("CAPImpresa", impresa.CAP);
                return impresa.CAP;
            }
        }

        [DescriptionAttribute("Telefono dell'impresa"), CategoryAttribute(catImpresa)]
        [DisplayNameAttribute("Recapito telefonico")]
        public string TelImpresa
        {
            get
            {
                if (Impresa.Equals("")) return "";
                //
                csiAnagrafica impresa = (csiAnagrafica)component.getObject(100, "Nominativo", Impresa);
                //
                if (object.Equals(impresa, null)) return "";
                //
                setVar("TelImpresa", impresa.Telefono);
                return impresa.Telefono;
            }
        }

        [DescriptionAttribute("Fax dell'impresa"), CategoryAttribute(catImpresa)]
        [DisplayNameAttribute("Numero di fax")]
        public string FaxImpresa
        {
            get
            {
                if (Impresa.Equals("")) return "";
                //
                csiAnagrafica impresa = (csiAnagrafica)component.getObject(100, "Nominativo", Impresa);
                //
                if (object.Equals(impresa, null)) return "";
                //
                setVar("FaxImpresa", impresa.Fax);
                return impresa.Fax;
            }
        }

        [DescriptionAttribute("Mail dell'impresa"), CategoryAttribute(catImpresa)]
        public string EmailImpresa
        {
            get
            {
                if (Impresa.Equals("")) return "";
                //
                csiAnagrafica impresa = (csiAnagrafica)component.getObject(100, "Nominativo", Impresa);
                //
                if (object.Equals(impresa, null)) return "";
                //
                setVar("EmailImpresa", impresa.Email);
                return impresa.Email;
            }
        }

        [DescriptionAttribute("PIVA dell'impresa"), CategoryAttribute(catImpresa)]
        [DisplayNameAttribute("e-mail")]
        public string PIVAImpresa
        {
            get
            {
                // Same read-through, returning the company's PIVA, or an empty string when Impresa
                // is empty or not found.
                if (Impresa.Equals("")) return "";
                //
                csiAnagrafica impresa = (csiAnagrafica)component.getObject(100, "Nominativo", Impresa);
                //
                if (object.Equals(impresa, null)) return "";
                //
                setVar("PIVAImpresa", impresa.PIVA);
                return impresa.PIVA;
            }
        }

        #endregion
        //-----------------------------------------------------------
        // ANAGRAFICA PROGETTISTA
        //-----------------------------------------------------------
        #region Progettista
        [DescriptionAttribute("Ordine Professionale"), CategoryAttribute(catProgettista)]
        [DisplayNameAttribute("Ordine professionale")]
        public string OrdineProfessionaleProfessionista
        {
            get
            {
                // The professional fields read through from the registry record named in
                // Progettista instead of Impresa. They return an empty string when Progettista is
                // empty or the record is not found.
                if (Progettista.Equals("")) return "";
                //
                csiAnagrafica professionista = (csiAnagrafica)component.getObject(100, "Nominativo", Progettista);
                //
                if (object.Equals(professionista, null)) return "";
                //
                setVar("OrdineProfessionaleProfessionista", professionista.OrdineProfessionale.ToString());
                // OrdineProfessionale is converted with ToString both for storing and for
                // returning.
                return professionista.OrdineProfessionale.ToString();
            }
        }

        [DescriptionAttribute("Settore del professionista"), CategoryAttribute(catProgettista)]
        [DisplayNameAttribute("Settore")]
        public string SettoreProfessionista
        {
            get
            {
                // Same read-through from Progettista, taking the Settore of the professional's
                // record.
                if (Progettista.Equals("")) return "";
                //
                csiAnagrafica professionista = (csiAnagrafica)component.getObject(100, "Nominativo", Progettista);
                //
                if (object.Equals(professionista, null)) return "";
                //
                setVar("SettoreProfessionista", professionista.Settore);
                return professionista.Settore;
            }
        }
        #endregion
        //-----------------------------------------------------------
        // LUOGO DI INSTALLAZIONE
        //-----------------------------------------------------------
        #region LuogoInstallazione
        [DescriptionAttribute("Comune"), CategoryAttribute(catLuogo)]
        [DisplayNameAttribute("Comune")]
        public string ComuneInstallazione { get

            {
                // An empty or "0" stored value counts as unset, and the instance field
                // _ComuneInstallazione is used instead.
                string val = getVarS("ComuneInstallazione");
                if (val.Equals("") || val.Equals("0"))
                {
                    // Unlike the other installation getters, both branches pass the chosen value
                    // through setVarS and return what it gives back. Whatever setVarS does to the
                    // variable therefore happens on every read.
                    return setVarS("ComuneInstallazione", _ComuneInstallazione);
                }
                else
                {
                    return setVarS("ComuneInstallazione", val);
                }
            }

            set { setVar("ComuneInstallazione", value); }
        }
        [DescriptionAttribute("Indirizzo"), CategoryAttribute(catLuogo)]
        [DisplayNameAttribute("Indirizzo")]
        public string IndirizzoInstallazione { get
            {
                // The fallback field is returned without being stored, so the stored value stays
                // empty or "0" until the setter runs.
                string val= getVarS("IndirizzoInstallazione");
                if (val.Equals("") || val.Equals("0"))
                {
                    return _IndirizzoInstallazione;
                }
                return val;
            } 

            set { setVar("IndirizzoInstallazione", value); }
        }
        [DescriptionAttribute("Prov"), CategoryAttribute(catLuogo)]
        [DisplayNameAttribute("Prov")] 
        public string ProvInstallazione { get
            {
                string val = getVarS("ProvInstallazione");
                // Same fallback rule as IndirizzoInstallazione, using _ProvInstallazione.
                if (val.Equals("") || val.Equals("0"))
                {
                    return _ProvInstallazione;
                }
                return val;
            } 

            set { setVar("ProvInstallazione", value); }

        }
        [DescriptionAttribute("CAP"), CategoryAttribute(catLuogo)]
        [DisplayNameAttribute("C.A.P.")]
        public string CAPInstallazione
        {
            get
            {
                string val = getVarS("CAPInstallazione");
                // Same fallback rule again, using _CAPInstallazione.
                if (val.Equals("") || val.Equals("0"))
                {
                    return _CAPInstallazione;
                }
                return val;
            }

            set { setVar("CAPInstallazione", value); }
        }
        [DescriptionAttribute("Scala"), CategoryAttribute(catLuogo)]
        [DisplayNameAttribute("Scala")]
        public string ScalaInstallazione { get { return getVarS("ScalaInstallazione"); } 

            set { setVar("ScalaInstallazione", value); }
        }
        [DescriptionAttribute("Piano"), CategoryAttribute(catLuogo)]
        [DisplayNameAttribute("Piano")]
        public string PianoInstallazione { get { return getVarS("PianoInstallazione"); } 

            set { setVar("PianoInstallazione", value); }
        }
        [DescriptionAttribute("Interno"), CategoryAttribute(catLuogo)]
        [DisplayNameAttribute("Interno")] 
        public string InternoInstallazione { get { return getVarS("InternoInstallazione"); } 

            set { setVar("InternoInstallazione", value); }
        }
        #endregion
        //-----------------------------------------------------------
        // ALLEGATI
        //-----------------------------------------------------------
        #region Allegati
        [CategoryAttribute(catAllegati)]
        [DisplayNameAttribute("Relazione di verifica impianto")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Allegato1 { get {
                // An empty or "0" string is treated as false before getVarB is reached, so getVarB
                // only converts other stored text.
                string val = getVarS("Allegato1");
                if (val.Equals("0") || val.Equals("")) return false;
                return getVarB("Allegato1");
            } 

            set { setVar("Allegato1", value); }
        }

        [CategoryAttribute(catAllegati)]
        [DisplayNameAttribute("Copia del certificato di riconoscimento dei requisiti tecnico-professionali")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Allegato2 { get {
                // Same rule as Allegato1: an empty or "0" string reads as false.
                string val = getVarS("Allegato2");
                if (val.Equals("0") || val.Equals("")) return false;
                return getVarB("Allegato2");
            } 

            set { setVar("Allegato2", value); }
        }

        

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [CategoryAttribute(catAllegati)]
        [DisplayNameAttribute("Altri allegati facoltativi")]
        public string Allegati { get
            {
                string val = getVarS("Allegati");
                // A stored "0" reads as empty text; any other value, including an empty string, is
                // returned unchanged.
                if (val.Equals("0")) return "";
                return val;
            } 

            set { setVar("Allegati", value); }
        }

        #endregion
        #endregion
        #region Actions
        public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
        {
            // The base list may be null. A fresh dictionary is used in that case so the additions
            // below still work.
            Dictionary<string, csiActionCommand> cmd = base.getCommands();
            if (object.Equals(cmd, null)) cmd = new Dictionary<string, csiActionCommand>();
            //
            csiActionCommand ac;
            // If the base supplies an "Aggiorna" command, it is flagged bIsElementoInterno. No
            // such command is added when the base does not supply one.
            if (cmd.TryGetValue("Aggiorna", out ac))
            {
                ac.bIsElementoInterno = true;
            }
            //
            if (!Codice.Equals(""))
            {
                // Impianto Gas
                ac = new csiActionCommand(component, this);
                // Plant commands are built only when Codice is set, because each plant record is
                // linked to this one through the same Codice. getIDVerifica runs for all seven
                // while the list is built, so just asking for the commands can create any missing
                // plant records.
                ac.cmd = 6;
                ac.ot_type = 231;
                // objID is the ID of the plant record with this Codice, or 0 when none could be
                // obtained.
                ac.objID = getIDVerifica(ac.ot_type);
                ac.bCADView = true;
                ac.bDataEditView = true;
                ac.bRefreshView = false;
                ac.title = "Impianto Gas";
                ac.icon = 1125;
                // Dictionary.Add throws ArgumentException on a duplicate key, so none of these
                // titles may match a command already returned by the base.
                cmd.Add(ac.title, ac);
                // Impianto Elettrico
                ac = new csiActionCommand(component, this);
                // Same command shape as the gas entry: command 6, CAD and data-edit views on, no
                // refresh. Only the type, title and icon differ.
                ac.cmd = 6;
                ac.ot_type = 232;
                ac.objID = getIDVerifica(ac.ot_type);
                ac.bCADView = true;
                ac.bDataEditView = true;
                ac.bRefreshView = false;
                ac.title = "Impianto Elettrico";
                ac.icon = 1124;
                cmd.Add(ac.title, ac);
                // Impianto Antenna
                ac = new csiActionCommand(component, this);
                ac.cmd = 6;
                ac.ot_type = 234;
                ac.objID = getIDVerifica(ac.ot_type);
                ac.bCADView = true;
                ac.bDataEditView = true;
                ac.bRefreshView = false;
                ac.title = "Impianto Antenna";
                ac.icon = 1123;
                cmd.Add(ac.title, ac);
                // Impianto Idrico
                ac = new csiActionCommand(component, this);
                ac.cmd = 6;
                ac.ot_type = 230;
                ac.objID = getIDVerifica(ac.ot_type);
                ac.bCADView = true;
                ac.bDataEditView = true;
                ac.bRefreshView = false;
                ac.title = "Impianto Idrico";
                ac.icon = 1126;
                cmd.Add(ac.title, ac);
                // Impianto Antifurto
                ac = new csiActionCommand(component, this);
                ac.cmd = 6;
                ac.ot_type = 235;
                ac.objID = getIDVerifica(ac.ot_type);
                ac.bCADView = true;
                ac.bDataEditView = true;
                ac.bRefreshView = false;
                ac.title = "Impianto Antifurto";
                ac.icon = 1121;
                cmd.Add(ac.title, ac);
                // Impianto Antincendio
                ac = new csiActionCommand(component, this);
                ac.cmd = 6;
                ac.ot_type = 236;
                ac.objID = getIDVerifica(ac.ot_type);
                ac.bCADView = true;
                ac.bDataEditView = true;
                ac.bRefreshView = false;
                ac.title = "Impianto Antincendio";
                ac.icon = 1122;
                cmd.Add(ac.title, ac);
                // Impianto Riscaldamento
                ac = new csiActionCommand(component, this);
                ac.cmd = 6;
                ac.ot_type = 233;
                ac.objID = getIDVerifica(ac.ot_type);
                ac.bCADView = true;
                ac.bDataEditView = true;
                ac.bRefreshView = false;
                ac.title = "Impianto Riscaldamento";
                ac.icon = 1127;
                cmd.Add(ac.title, ac);

                // Stampa come comando singolo
                ac = new csiActionCommand(component, this);
                // The print command targets this record itself, through its own type and ID, and
                // opens in the data list view instead of the CAD view.
                ac.cmd = 27;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.bDataListView = true;
                ac.bRefreshView = false;
                ac.title = "Stampa";
                ac.icon = 1238;
                cmd.Add(ac.title, ac);
            }
            return cmd;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For command 1 in mode 0, the list columns are set to these seven fields, separated
            // by semicolons. Every other command passes through unchanged.
            if (ac.cmd == 1 && ac.mode == 0)
            {
                ac.columns = "Codice;Dichiarante;Descrizione;Procedura;Utilizzo;Data;Luogo";
            }
            return ac;
        }
        private int getIDVerifica(int ot_type)
        {
            // Plant records are found by Codice alone, so two declarations with the same Codice
            // would reach the same plant records. getCheck rejects such a duplicate on insert.
            csiObject obj = component.getObject(ot_type, "Codice", Codice); 
            if (obj == null)
            {
                // When no plant record is found, an object of ot_type obtained with index 0 gets a
                // data row, its defaults and this Codice, and is then added to the component.
                obj = component.getObject(ot_type, 0);
                obj.createDataRow();
                obj.setDefault();
                obj.setVar("Codice", Codice);
                component.addNewObject(obj);
            }
            //
            if (!object.Equals(obj, null)) return obj.ID;
            //
            return 0;
        }
        #endregion
        #region Stampa


        public override string printObject(int mode)
        {
            // Nothing is printed unless the data-edit template file exists; an empty string is
            // returned in that case.
            string templateDicRisp = this.getDataEditTemplate(0);
            if (!System.IO.File.Exists(templateDicRisp)) return "";

            csiPrintDocument p = null;
            // Both the declarant templates and the per-plant templates are looked up in the
            // component's output path.
            string templatePath = component.getOutputPath();
            p = new csiPrintDocument(component,objectName(), index);

            // Position 1 of Dichiarante in _ListofDichiarante selects the professional template.
            // Otherwise the company template depends on TipoIscrizioneImpresa, which reads as
            // "CCIAA" unless "AlboArtigiani" is stored.
            if (ExtStrings.indexOf(Dichiarante, _ListofDichiarante) == 1) templateDicRisp = templatePath + "Dichiarante.Professionista.docx";
            else if (TipoIscrizioneImpresa.Equals("CCIAA")) templateDicRisp = templatePath + "Dichiarante.ImpresaCCIAA.docx";
            else templateDicRisp = templatePath + "Dichiarante.ImpresaArtigiano.docx";

            p.setFormatExt("docx");
            p.open(templateDicRisp);
            // The declarant result is written under a fixed name in the output path, the same name
            // on every print.
            p.setOutputFilename(templatePath + "Dichiarante.docx");
            p.testConditionalBlocks();
            p.convertText();
            p.close();



            // These are the plant types in the order their documents are appended; it differs from
            // the order of the commands in getCommands.
            int[] types = { 231, 232, 230, 233, 234, 235, 236 };

            string ext = "docx";
            // In the first pass, each plant record with this Codice whose Presente is true is
            // rendered from its own template into the temp path, in a file named after its
            // objectName. Records that are missing or have Presente false are skipped.
            for (int i = 1; i <= types.Length; i++)
            {
                csiVerificaImpianto vi = (csiVerificaImpianto)component.getObject(types[i - 1], "Codice", Codice);
                if (!object.Equals(vi, null) && vi.Presente == true)
                {
                    p = new csiPrintDocument(component, vi.objectName(), vi.index);
                    p.setFormatExt(ext);
                    templateDicRisp = templatePath + "object.template." + vi.objectName() + "." + ext;
                    p.open(templateDicRisp);
                    p.setOutputFilename(component.getTempPath() + vi.objectName() + "." + ext);
                    p.convertText();
                    p.close();
                }
            }

            // The main document is built in the format given by getDataEditOutputFormat(mode). The
            // setProcess calls report progress of 30, 60, 70 and 100 between the steps.
            p = new csiPrintDocument(component, objectName(), index);
            p.setFormatExt(getDataEditOutputFormat(mode));
            templateDicRisp = getDataEditTemplate(0);
            p.open(templateDicRisp);
            p.setProcess(30);
            p.testConditionalBlocks();
            p.setProcess(60);
            p.convertText();
            p.setProcess(70);
            p.expandTables(true);
            p.setProcess(100);

            csiPrintDocument.Document document;
            // The second pass rebuilds the same temp file names, so it must use the same ext and
            // objectName as the first pass. The plant documents are appended in the order of
            // types.
            for (int i = 1; i <= types.Length; i++)
            {
                csiVerificaImpianto vi = (csiVerificaImpianto)component.getObject(types[i - 1], "Codice", Codice);
                if (!object.Equals(vi, null) && vi.Presente == true)
                {
                    document = new csiPrintDocument.Document(component.getTempPath() + vi.objectName() + "." + ext);
                    if (!object.Equals(document, null))
                    {
                        p.AppendDocument(document);
                    }
                }
            }

            p.close();

            // The result is whatever the print document reports as its output after close.
            return p.getOutput();
        }
        #endregion


    }
}
