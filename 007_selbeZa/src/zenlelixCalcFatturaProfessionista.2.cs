/*
 * Models a professional's invoice: Intestatario and Cliente come from the address book, with a
 * Word template, fee and expense amounts, and percentages for pension fund, VAT and withholding.
 * The detail properties under both parties are read-only. On each read they look up the
 * address-book record by Nominativo and write the field they return back into the variable store.
 * recalc passes the fees, expenses and three percentages to FatturaProfessionista and stores its
 * six results, which the read-only amount properties return. init fills the static template list
 * from the module's modelli_fattura folder, and the Aggiorna command and forced updates both run
 * recalc.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiCalcFatturaProfessionista : csiObject
    {

        #region UIComponent Editor

        /// <summary>
        /// Intestatario and Cliente both draw from csiComponent._ListofAnagrafica, and Modello
        /// draws from the static _ListofModelli. The grid accepts only list entries, and other
        /// properties get null.
        /// </summary>
        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(
                  System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection
                GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name == "Intestatario") return new StandardValuesCollection(csiComponent._ListofAnagrafica);
                else if (context.PropertyDescriptor.Name == "Cliente") return new StandardValuesCollection(csiComponent._ListofAnagrafica);
                else if (context.PropertyDescriptor.Name == "Modello") return new StandardValuesCollection(_ListofModelli);
                else return null;
            }
        }
        #endregion

        /// <summary>
        /// Reused by the Intestatario detail getters and by PIVACliente: each read overwrites it
        /// with a fresh lookup, so it holds only the most recent record.
        /// </summary>
        private csiAnagrafica anagrafica;
        private FatturaProfessionista fattura;

        /// <summary>
        /// Static and filled by init with bare template names, so every instance shows the same
        /// list. It is null until init has run.
        /// </summary>
        public static string[] _ListofModelli;
        public const string catGenerale = "A) Generale";
        public const string catIntestatario = "A.1) Dati intestatario";
        public const string catCliente = "A.2) Dati cliente";
        public const string catFattura = "B) Fattura";
        public const string catAliquote = "Q) Aliquote";
        public const string catImporti = "R) Importi";

        #region VDEdataFile API

        /// <summary>
        /// Stored with ToShortDateString, so the time of day is dropped and the stored text follows
        /// the current culture's short date format.
        /// </summary>
        [Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
        [Description("Data")]
        [Category(catGenerale)]
        public DateTime Data
        {
            get
            {
                return getVarDateTime("Data");
            }
            set
            {
                setVar("Data", value.ToShortDateString());
            }

        }

        [Description("Luogo")]
        [Category(catGenerale)]
        public string Luogo
        {
            get
            {
                return getVarS("Luogo");
            }
            set
            {
                setVar("Luogo", value);
            }
        }

        [Description("Numero")]
        [Category(catGenerale)]
        public string Numero
        {
            get
            {
                return getVarS("Numero");

            }
            set
            {
                setVar("Numero", value);
            }
        }

        [Description("Modello di fattura")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Modello
        {
            get
            {
                // The fallback matches the single placeholder that init puts in _ListofModelli
                // when no template is found, and getDataEditTemplate treats it as no template
                // chosen.
                return getCheckString("Modello", "(non assegnato)");

            }
            set
            {
                setVar("Modello", value);
            }
        }

        /// <summary>
        /// RefKey ties this name to Anagrafica.Nominativo. The editor's search goes through find,
        /// which returns the Nominativo of the chosen record.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Intestatario")]
        [Category(catGenerale)]
        [RefKey(2, "Anagrafica.Nominativo")]
        public string Intestatario
        {
            get
            {
                return getVarS("Intestatario");
            }
            set
            {
                setVar("Intestatario", value);
            }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Cliente")]
        [Category(catGenerale)]
        [RefKey(2, "Anagrafica.Nominativo")]
        public string Cliente
        {
            get
            {
                return getVarS("Cliente");
            }
            set
            {
                setVar("Cliente", value);
            }
        }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Oggetto")]
        [Category(catGenerale)]
        public string Oggetto
        {
            get
            {
                return getVarS("Oggetto");
            }
            set
            {
                setVar("Oggetto", value);
            }
        }
        
        /// <summary>
        /// Every Intestatario detail getter follows this pattern. An empty Intestatario yields an
        /// empty string without a lookup. Otherwise the record is fetched by Nominativo and its
        /// field is both written to the variable store and returned, so merely reading the property
        /// refreshes the stored copy.
        /// </summary>
        [DisplayName("Indirizzo")]
        [Description("Indirizzo")]
        [Category(catIntestatario)]
        public string IndirizzoIntestatario
        {
            get
            {
                if (Intestatario.Equals("")) return "";
                anagrafica = getIntestatario();
                setVar("IndirizzoIntestatario", anagrafica.Indirizzo);
                return anagrafica.Indirizzo;
            }
        }
        
        [DisplayName("Comune")]
        [Description("Comune")]
        [Category(catIntestatario)]
        public string ComuneIntestatario
        {
            get
            {
                if (Intestatario.Equals("")) return "";
                anagrafica = getIntestatario();
                setVar("ComuneIntestatario", anagrafica.Comune);
                return anagrafica.Comune;
            }
        }

        [DisplayName("Provincia")]
        [Description("Provincia")]
        [Category(catIntestatario)]
        public string ProvIntestatario
        {
            get
            {
                if (Intestatario.Equals("")) return "";
                anagrafica = getIntestatario();
                setVar("ProvIntestatario", anagrafica.Provincia);
                return anagrafica.Provincia;
            }
        }

        [DisplayName("CAP")]
        [Description("CAP")]
        [Category(catIntestatario)]
        public string CAPIntestatario
        {
            get
            {
                if (Intestatario.Equals("")) return "";
                anagrafica = getIntestatario();
                setVar("CAPIntestatario", anagrafica.CAP);
                return anagrafica.CAP;
            }
        }

        [DisplayName("P.IVA")]
        [Description("P.IVA")]
        [Category(catIntestatario)]
        public string PIVAIntestatario
        {
            get
            {
                if (Intestatario.Equals("")) return "";
                anagrafica = getIntestatario();
                setVar("PIVAIntestatario", anagrafica.PIVA);
                return anagrafica.PIVA;
            }
        }

        [DisplayName("Codice fiscale")]
        [Description("Codice fiscale")]
        [Category(catIntestatario)]
        public string CF
        {
            get
            {
                if (Intestatario.Equals("")) return "";
                anagrafica = getIntestatario();
                setVar("CF", anagrafica.CF);
                return anagrafica.CF;
            }
        }

        [Description("Email")]
        [Category(catIntestatario)]
        public string Email
        {
            get
            {
                if (Intestatario.Equals("")) return "";
                anagrafica = getIntestatario();
                setVar("Email", anagrafica.Email);
                return anagrafica.Email;
            }
        }

        [Description("Telefono")]
        [Category(catIntestatario)]
        public string Telefono
        {
            get
            {
                if (Intestatario.Equals("")) return "";
                anagrafica = getIntestatario();
                setVar("Telefono", anagrafica.Telefono);
                return anagrafica.Telefono;
            }
        }

        [Description("Fax")]
        [Category(catIntestatario)]
        public string Fax
        {
            get
            {
                if (Intestatario.Equals("")) return "";
                anagrafica = getIntestatario();
                setVar("Fax", anagrafica.Fax);
                return anagrafica.Fax;
            }
        }

        [DisplayName("Indirizzo")]
        [Description("Indirizzo")]
        [Category(catCliente)]
        public string IndirizzoCliente
        {
            // The first four Cliente getters look up object type 100 by Nominativo. They return an
            // empty string both when Cliente is empty and when no record is found, and in those
            // cases the stored value is left untouched.
            get
            {
                if (Cliente.Equals("")) return "";
                csiAnagrafica anag = (csiAnagrafica)component.getObject(100, "Nominativo", Cliente);
                if (object.Equals(anag, null)) return "";

                setVar("IndirizzoCliente", anag.Indirizzo);
                return anag.Indirizzo;
            }
        }

        [DisplayName("Comune")]
        [Description("Comune")]
        [Category(catCliente)]
        public string ComuneCliente
        {
            get
            {
                if (Cliente.Equals("")) return "";
                csiAnagrafica anag = (csiAnagrafica)component.getObject(100, "Nominativo", Cliente);
                if (object.Equals(anag, null)) return "";

                setVar("ComuneCliente", anag.Comune);
                return anag.Comune;
            }
        }

        [DisplayName("Provincia")]
        [Description("Provincia")]
        [Category(catCliente)]
        public string ProvCliente
        {
            get
            {
                if (Cliente.Equals("")) return "";
                csiAnagrafica anag = (csiAnagrafica)component.getObject(100, "Nominativo", Cliente);
                if (object.Equals(anag, null)) return "";

                setVar("ProvCliente", anag.Provincia);
                return anag.Provincia;
            }
        }

        [DisplayName("CAP")]
        [Description("CAP")]
        [Category(catCliente)]
        public string CAPCliente
        {
            get
            {
                if (Cliente.Equals("")) return "";
                csiAnagrafica anag = (csiAnagrafica)component.getObject(100, "Nominativo", Cliente);
                if (object.Equals(anag, null)) return "";

                setVar("CAPCliente", anag.CAP);
                return anag.CAP;
            }
        }

        [DisplayName("P.IVA")]
        [Description("P.IVA")]
        [Category(catCliente)]
        public string PIVACliente
        {
            // Unlike the four getters above, goes through getCliente, keyed by
            // csiTypes.Anagrafica, and stores the record in the shared anagrafica field.
            get
            {
                if (Cliente.Equals("")) return "";
                anagrafica = getCliente();
                setVar("PIVACliente", anagrafica.PIVA);
                return anagrafica.PIVA;
            }
        }

        /// <summary>
        /// Competenze, Spese and the three percentages are the only values recalc reads.
        /// Percentages are entered in percent, as the defaults 2, 21 and 20 in setDefault show.
        /// </summary>
        [Description("Competenze [euro]")]
        [Category(catFattura)]
        public double Competenze
        {
            get
            {
                return getVarD("Competenze");
            }
            set
            {
                setVar("Competenze", value);
            }
        }

        [Description("Rimborsi e spese [euro]")]
        [Category(catFattura)]
        public double Spese
        {
            get
            {
                return getVarD("Spese");
            }
            set
            {
                setVar("Spese", value);
            }
        }

        [DisplayName("Cassa di previdenza")]
        [Description("Cassa di previdenza [%]")]
        [Category(catAliquote)]
        public double PercCassa
        {
            get
            {
                return getVarD("PercCassa");
            }
            set
            {
                setVar("PercCassa", value);
            }
        }

        [DisplayName("IVA")]
        [Description("Aliquota IVA [%]")]
        [Category(catAliquote)]
        public double PercIVA
        {
            get
            {
                return getVarD("PercIVA");
            }
            set
            {
                setVar("PercIVA", value);
            }
        }

        [DisplayName("Ritenuta d'acconto")]
        [Description("Ritenuta d'acconto [%]")]
        [Category(catAliquote)]
        public double PercRitenuta
        {
            get
            {
                return getVarD("PercRitenuta");
            }
            set
            {
                setVar("PercRitenuta", value);
            }
        }

        /// <summary>
        /// This and the five amounts that follow have no setter. Their stored values are written
        /// only by recalc.
        /// </summary>
        [Description("Imponibile [euro]")]
        [Category(catImporti)]
        public double Imponibile
        {
            get
            {
                return getVarD("Imponibile");
                
            }
        }

        [DisplayName("Cassa di previdenza")]
        [Description("Importo cassa di previdenza [euro]")]
        [Category(catImporti)]
        [TypeConverter(typeof(Double2DecConverter))]
        public double ImpCassa
        {
            get
            {
                return getVarD("ImpCassa");
                 
            }
        }

        [DisplayName("IVA")]
        [Description("Importo IVA [euro]")]
        [Category(catImporti)]
        public double ImpIVA
        {
            get
            {
                return getVarD("ImpIVA");

            }
        }

        [DisplayName("Ritenuta d'acconto")]
        [Description("Importo ritenuta d'acconto [euro]")]
        [Category(catImporti)]
        public double ImpRitenuta
        {
            get
            {
                return getVarD("ImpRitenuta");

            }
        }

        [Description("Totale fattura [euro]")]
        [Category(catImporti)]
        public double Totale
        {
            get
            {
                return getVarD("Totale");
            }
        }

        [Description("Netto da pagare [euro]")]
        [Category(catImporti)]
        public double Netto
        {
            get
            {
                return getVarD("Netto");
            }
        }
        #endregion

        /// <summary>
        /// This constructor skips init, so it refreshes neither the address-book names nor the
        /// template list. The other two constructors run init, unless bInit is false.
        /// </summary>
        public csiCalcFatturaProfessionista(csiComponent component) : base(component, 0)
        {
        }
        public csiCalcFatturaProfessionista(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiCalcFatturaProfessionista(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// Example inputs: fees of 1000 and expenses of 100, with 2% pension fund, 21% VAT and 20%
        /// withholding. The derived amounts are not set here; they appear after recalc.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            Competenze = 1000.00;
            Spese = 100.00;
            PercCassa = 2.0;
            PercIVA = 21.0;
            PercRitenuta = 20.0;
        }

        public override void init()
        {
            // Refreshes the address-book names first, so the Intestatario and Cliente drop-downs
            // list current records.
            component.updateAnagrafica("Nominativo", true);

            // A missing folder or any I/O error is swallowed and leaves _ListofModelli unchanged.
            // On a first run it is still null, which the check below handles.
            try
            {
                _ListofModelli = System.IO.Directory.GetFiles(component.getModulePath() +
                    "output\\modelli_fattura\\", "*.docx");
            }
            catch
            {
            }

            // With no file found, the list gets the single placeholder, so the drop-down always
            // has at least one entry.
            if (Equals(_ListofModelli, null) || (_ListofModelli.Length == 0))
            {
                _ListofModelli = new string[1];
                _ListofModelli[0] = "(non assegnato)";
            } else
            {
                // Strips folder and extension in place, so output\modelli_fattura\Base.docx
                // becomes Base. getDataEditTemplate later rebuilds the full path from that name.
                for (int i = 1; i <= _ListofModelli.Length; i++)
                    _ListofModelli[i - 1] = System.IO.Path.GetFileNameWithoutExtension(_ListofModelli[i - 1]);
            }
        }

        public override string objectName()
        {
            return "CalcFatturaProfessionista";
        }

        public override int csiType()
        {
            return (int)csiTypes.csiCalcFatturaProfessionista;
        }

        public override int getIcon(int mode)
        {
            return (int)csiIcons.conversioni_unita_misura;
        }

        public override bool isSingle()
        {
            return true;
        }

        /// <summary>
        /// Rebuilds the path that init listed from, so a Modello of Base gives the module path plus
        /// output\modelli_fattura\Base.docx. The placeholder or an empty name falls back to the
        /// base class's template.
        /// </summary>
        public override string getDataEditTemplate(int mode)
        {
            if (!Modello.Equals("(non assegnato)") && (!Modello.Equals("")))
                return component.getModulePath() + "output\\modelli_fattura\\" + Modello + ".docx";
            else
                return base.getDataEditTemplate(mode);
        }

        /// <summary>
        /// Ignores name and recomputes all six amounts from the current inputs on every call,
        /// replacing the fattura field each time.
        /// </summary>
        public override bool recalc(string name)
        {
            fattura = new FatturaProfessionista(Competenze, Spese, PercCassa, PercIVA, PercRitenuta);

            // The keys written here must match the keys read by the amount getters above, or the
            // grid will show values that are never updated.
            setVar("Imponibile", fattura.imponibileIVA);
            setVar("ImpCassa", fattura.cassa);
            setVar("ImpIVA", fattura.iva);
            setVar("ImpRitenuta", fattura.ritenuta);
            setVar("Netto", fattura.netto);
            setVar("Totale", fattura.totale);
            return true;
        }

        /// <summary>
        /// For Intestatario and Cliente, opens the address-book list selector and returns the
        /// chosen record's Nominativo, or an empty string if nothing is chosen. Any other variable
        /// keeps its incoming value.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Intestatario") || varname.Equals("Cliente"))
            {
                csiAnagrafica anag;
                anag = (csiAnagrafica)csiActionCommand.SelectByListEditor(component.getCmpBase("anagrafica"),
                                                    this,
                                                    "Seleziona da lista anagrafica",
                                                    (int)csiTypes.Anagrafica,
                                                     "",
                                                     true,
                                                    component.getCmpArchivio("anagrafica"),
                                                     false);
                if (!Equals(anag, null)) return anag.Nominativo;
                return "";

            }
            return value;
        }

        /// <summary>
        /// Adds Aggiorna after the base commands, numbering it Count + 1 so its number follows
        /// theirs. The dictionary is keyed by title, and that is how ExecuteAction recognises the
        /// command.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            csiActionCommand cmd = null;

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = cmds.Count + 1;
            cmd.bRefreshView = false;
            cmd.ot_type = csiType();

            cmd.title = "Aggiorna";
            cmd.icon = (int)csiIcons.calcola;
            cmd.bDataEditView = true;
            cmds.Add(cmd.title, cmd);

            return cmds;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // getCommandKey maps the numeric action back to a command title, using the command set
            // from getCommands.
            string cmdName = component.getCommandKey(getCommands(), action);

            // A forced update passes the changed property's name in param3, but recalc ignores the
            // name.
            if (action == (int)csiEdsWin.edsDataEditViewFormAction.acForceUpdate)
            {
                recalc(param3);
                return true;
            }
            // Aggiorna recalculates and then refreshes the open data edit views for this object,
            // so the read-only amounts show the new values.
            if (cmdName.Equals("Aggiorna"))
            {
                recalc("@refresh");
                component.UpdateDataEditViews(this);
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Looks up the address-book record whose Nominativo equals the current Intestatario.
        /// </summary>
        private csiAnagrafica getIntestatario()
        {
            return (csiAnagrafica)component.getObject((int)csiTypes.Anagrafica, "Nominativo", Intestatario);
        }

        private csiAnagrafica getCliente()
        {
            return (csiAnagrafica)component.getObject((int)csiTypes.Anagrafica, "Nominativo", Cliente);
        }
    }
}
