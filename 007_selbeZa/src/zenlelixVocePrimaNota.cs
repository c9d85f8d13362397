/*
 * Represents one prima nota entry: date, description, DARE and AVERE account names with their
 * amounts, and an optional Riferimento string naming a sales or purchase invoice. getRiferimento
 * resolves that string by prefix into an invoice object. The read-only IntestatarioRif, ImportoRif
 * and IVARif pull values from that invoice and store them back. Entries are imported from and
 * exported to delimited text. Export writes semicolon-separated lines after a '#' header, which
 * import skips as a comment. Account and document choices come from static lists on
 * csiContabilita.
 */
using System;
using System.ComponentModel;
using System.IO;

namespace selbeZa
{
    public class csiVocePrimaNota : csiObject
    {
        const string catGenerale = "A) Generale";
        const string catRiferimento = "R) Riferimento";

        /// <summary>
        /// Passes index 0 and does not call init.
        /// </summary>
        public csiVocePrimaNota(csiComponent component) : base(component, 0) { }
        public csiVocePrimaNota(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Calls the empty init only when bInit is true.
        /// </summary>
        public csiVocePrimaNota(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void init()
        {
            
        }
        public override string objectName()
        {
            return "VocePrimaNota";
        }

        public override int csiType()
        {
            return csiType_VocePrimaNota;
        }

        public override int getIcon(int mode)
        {
            return iconID_VocePrimaNota;
        }
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }
        public override string find(object sender, string varname, string value)
        {
            // Opens an account selector limited to DARE or DARE/AVERE accounts and returns the
            // chosen Nome. Cancelling returns "" and so clears the field, rather than keeping the
            // old value.
            if (varname.Equals("DARE"))
            {
                csiConto conto = (csiConto)csiActionCommand.SelectByListEditor(component, this, "Seleziona un conto DARE", 128, "Tipo='DARE' OR Tipo='DARE/AVERE'", true);
                if (!Object.Equals(conto, null)) return conto.Nome;
                return "";
            }
            // Mirrors the DARE branch for AVERE or DARE/AVERE accounts.
            if (varname.Equals("AVERE"))
            {
                csiConto conto = (csiConto)csiActionCommand.SelectByListEditor(component, this, "Seleziona un conto AVERE", 128, "Tipo='AVERE' OR Tipo='DARE/AVERE'", true);
                if (!Object.Equals(conto, null)) return conto.Nome;
                return "";
            }
            return value;
        }


        [Description("Data")]
        [Category(catGenerale)]
        [Position(1, -1)]
        public DateTime Data
        {
            get { return getVarDateTime("Data"); }
            set { setVar("Data", value); }
        }
        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione")]
        [Category(catGenerale)]
        [Position(3, -1)]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("DARE")]
        [Category(catGenerale)]
        public string DARE
        {
            get { return getVarS("DARE"); }
            set { setVar("DARE", value); }
        }
        /// <summary>
        /// Supplies the account list for DARE and AVERE and the document list for Riferimento. Any
        /// other property gets null.
        /// </summary>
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
                if (context.PropertyDescriptor.Name.Equals("DARE"))
                {
                    return new TypeConverter.StandardValuesCollection(csiContabilita._ListofConti);
                }
                if (context.PropertyDescriptor.Name.Equals("AVERE"))
                {
                    return new TypeConverter.StandardValuesCollection(csiContabilita._ListofConti);
                }
                if (context.PropertyDescriptor.Name.Equals("Riferimento"))
                {
                    return new TypeConverter.StandardValuesCollection(csiContabilita._ListofDocumenti);
                }
                return null;
            }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("AVERE")]
        [Category(catGenerale)]
        public string AVERE
        {
            get { return getVarS("AVERE"); }
            set { setVar("AVERE", value); }
        }
        [DisplayName("Importo DARE")]
        [Description("Importo DARE")]
        [Category(catGenerale)]
        public double ImportoDARE
        {
            get { return getVarD("ImportoDARE"); }
            set { setVar("ImportoDARE", value); }
        }
        [DisplayName("Importo AVERE")]
        [Description("Importo AVERE")]
        [Category(catGenerale)]
        public double ImportoAVERE
        {
            get { return getVarD("ImportoAVERE"); }
            set { setVar("ImportoAVERE", value); }
        }
        [DisplayName("Documento")]
        [Description("Documento di riferimento")]
        [Category(catRiferimento)]
        [TypeConverter(typeof(objStringConverter))]
        public string Riferimento
        {
            get { return getVarS("Riferimento"); }
            set { setVar("Riferimento", value); }
        }
        public csiObject getRiferimento()
        {
            // An empty string or "(non assegnato)" means no reference.
            if (Riferimento.Equals("") || Riferimento.Equals("(non assegnato)")) return null;
            // "FatturaVendita" has 14 characters, so Substring(15) also skips one separator:
            // "FatturaVendita 12" looks up Numero "12". A reference that is exactly the prefix
            // throws ArgumentOutOfRangeException.
            if (Riferimento.StartsWith("FatturaVendita"))
            {
                return component.getObject(csiType_FatturaVendita, "Numero", Riferimento.Substring(15));
            }
            // "FatturaAcquisto" has 15 characters, so Substring(16) skips the prefix plus one
            // separator.
            if (Riferimento.StartsWith("FatturaAcquisto"))
            {
                return component.getObject(csiType_FatturaAcquisto, "Numero", Riferimento.Substring(16));
            }
            return null;
        }
        public string getVarRiferimento(string varnameVendita, string varnameAcquisto)
        {
            string varname = "";
            csiObject obj = getRiferimento();
            if(!object.Equals(obj, null))
            {
                // Matching is on the exact runtime type name. An unresolved reference, or any
                // other type, leaves the result "".
                if (obj.GetType().FullName.Equals("selbeZa.csiFatturaVendita"))
                {
                    varname = ((csiFatturaVendita)obj).getVarS(varnameVendita);
                }
                if (obj.GetType().FullName.Equals("selbeZa.csiFatturaAcquisto"))
                {
                    varname = ((csiFatturaAcquisto)obj).getVarS(varnameAcquisto);
                }
            }
            return varname;
        }
        [DisplayName("Intestatario")]
        [Description("Intestatario documento")]
        [Category(catRiferimento)]
        public string IntestatarioRif
        {
            // Takes Cliente from a sales invoice or Fornitore from a purchase invoice, and stores
            // it.
            get { return setVarS("IntestatarioRif", getVarRiferimento("Cliente", "Fornitore")); }
        }
        [DisplayName("Importo")]
        [Description("Totale documento")]
        [Category(catRiferimento)]
        public string ImportoRif
        {
            // Netto of a sales invoice or Totale of a purchase invoice, kept as a string.
            get { return setVarS("ImportoRif", getVarRiferimento("Netto", "Totale")); }
        }
        [DisplayName("IVA")]
        [Description("IVA documento")]
        [Category(catRiferimento)]
        public string IVARif
        {
            get { return setVarS("IVARif", getVarRiferimento("ImpIVA", "ImpIVA")); }
        }
        /// <summary>
        /// Creates the row and applies defaults before assigning each field, then registers the
        /// entry with the component.
        /// </summary>
        public static csiVocePrimaNota add(csiComponent component, DateTime data, string Descrizione, string DARE, string AVERE, double ImportoDARE, double ImportoAVERE, string Riferimento)
        {
            csiVocePrimaNota obj = new csiVocePrimaNota(component);
            obj.createDataRow();
            obj.setDefault();
            obj.Data = data;
            obj.Descrizione = Descrizione;
            obj.DARE = DARE;
            obj.AVERE = AVERE;
            obj.ImportoDARE = ImportoDARE;
            obj.ImportoAVERE = ImportoAVERE;
            obj.Riferimento = Riferimento;
            component.addNewObject(obj);
            return obj;

        }
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }
        public override string getFilterImportData(int mode)
        {
            // The text before '|' is the label shown in the file dialog; the patterns after it
            // select .csv, .dat and .txt files.
            return "Prima nota ([Data;Descrizione;DATE;AVERE;Importo[;Riferimento])|*.csv;*.dat;*.txt";
        }
        public override bool loadExternalData(string filename)
        {
            // A missing file returns false and nothing is imported.
            if (!(File.Exists(filename))) return false;
            FileInfo finfo = new FileInfo(filename);
            StreamReader sr = new StreamReader(filename);
            string line = sr.ReadLine();
            int i = 0;
            while (!Object.Equals(line, null))
            {
                // Blank lines and lines starting with '#' are skipped, including the header that
                // saveExternalData writes.
                if (line.Equals("") || line[0] == '#') line = sr.ReadLine();
                else
                {
                    // Every comma or semicolon ends a field.
                    string[] v = line.Split(new char[] { ',', ';' });
                    // Lines with fewer than six fields are skipped silently. A seventh field
                    // becomes Riferimento, and any further fields are ignored.
                    if (v.Length >= 6)
                    {
                        csiVocePrimaNota tmp = (csiVocePrimaNota)component.getObject(csiType_VocePrimaNota);
                        tmp.createDataRow();
                        tmp.setDefault();
                        // Date and amounts are parsed with the current culture. Unparsable text
                        // throws and ends the import at that line, while entries already added
                        // stay.
                        tmp.Data = Convert.ToDateTime(v[0]);
                        tmp.Descrizione = v[1];
                        tmp.DARE = v[2];
                        tmp.AVERE = v[3];
                        tmp.ImportoDARE = Convert.ToDouble(v[4]);
                        tmp.ImportoAVERE = Convert.ToDouble(v[5]);
                        if (v.Length > 6) tmp.Riferimento = v[6];
                        component.addNewObject(tmp);
                        // Shows how many entries have been imported so far.
                        component.executeProcessLabel = (i + 1).ToString();
                        i++;
                    }
                    line = sr.ReadLine();
                }
            }
            sr.Close();
            return true;
        }
        public override bool canSaveExternalData(int mode)
        {
            return true;
        }
        public override string getFilterExportData(int mode)
        {
            return "Prima nota ([Data;Descrizione;DATE;AVERE;Importo[;Riferimento])|*.csv;*.dat;*.txt";
        }
        public override bool saveExternalData(string filename, string filter)
        {
            string sep = ";";
            // Creates or overwrites the file.
            StreamWriter sw = new StreamWriter(filename);
            // header
            sw.WriteLine("#Data;Descrizione;DARE;AVERE;ImportoDARE;ImportoAVERE;Riferimento");
            // If getObjects returns null, only the header is written.
            csiObject[] objs = component.getObjects(csiType_VocePrimaNota);
            if (!object.Equals(objs, null))
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    csiVocePrimaNota tmp = (csiVocePrimaNota)objs[i - 1];
                    // The date and amounts follow the current culture. "0.##" keeps at most two
                    // decimals, so 3.456 is written as 3.46 and 5 as 5. The field order matches
                    // the import order.
                    sw.WriteLine(
                        tmp.Data.ToShortDateString()
                        + sep + tmp.Descrizione + sep + tmp.DARE
                        + sep + tmp.AVERE + sep + tmp.ImportoDARE.ToString("0.##")
                        + sep + tmp.ImportoAVERE.ToString("0.##") + sep + tmp.Riferimento);
                }
            }
            sw.Close();
            return true;
        }
    }
}
