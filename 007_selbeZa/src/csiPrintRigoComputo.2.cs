/*
 * Turns one computo entry (csiVoceComputo) into printable rows whose values are stored as text,
 * mostly formatted with the Italian culture. The rows are a header row with number, article,
 * description and unit, one row per measurement, and a closing "Sommano" row with total quantity,
 * price and amount. addRiporto adds a separate carry-forward row holding only a running amount.
 * Every row is added to the component as soon as it is filled. format() blanks zero-valued
 * measurement fields so that they print as empty cells.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiPrintRigoComputo : csiObject
	{ 
        public csiPrintRigoComputo(csiComponent component) : base(component, 0) { }
        public csiPrintRigoComputo(csiComponent component, int index) : base (component, index) { }
        public csiPrintRigoComputo(csiComponent component, int index, bool bInit) : base(component, index) { }

        public override string objectName()
        {
            return "PrintRigoComputo";
        }
        public override string objectListName()
        {
            return "Righi Computo";
        }
        public override int csiType() { return 292; }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            csiCheck chk = csiCheck.getTrue();
            return chk;
        }
        public override int getIcon(int mode)
        {
            return 264;
        }

        /// <summary>
        /// Returns the created rows in print order: header, then the measurements in their stored
        /// order, then the total row.
        /// </summary>
        public static csiObject[] add(csiComponent component, csiVoceComputo voce, int num, int progRighi, double progImporto)
        {
            // Impostare la massima lunghezza della descrizione
            int maxLengthDescrizione = 60;
            System.Collections.Generic.List<csiObject> lstObj = new System.Collections.Generic.List<csiObject>();
            csiPrintRigoComputo rc = null;

            // getMisurazioni may return null or an empty array. In both cases nmis stays 0 and
            // only the header and total rows are made.
            csiObject[] mis = voce.getMisurazioni();

            // The header row carries the order number and the entry's article, description and
            // unit, but no quantities.
            rc = new csiPrintRigoComputo(component);
            rc.createDataRow();
            rc.setDefault();
            rc.Num = num.ToString();
            rc.Articolo = voce.Articolo;
            rc.Descrizione = voce.Descrizione;
            rc.UnMisura = voce.UnMisura;
            component.addNewObject(rc);
            lstObj.Add(rc);

            int nmis = 0;
            if (mis != null) nmis = mis.Length;
            if (nmis != 0)
            {
                for (int n = 1; n <= mis.Length; n++)
                {
                    // Each measurement must be a csiRigoComputo. The as cast gives null for any
                    // other type, and r is used on the next lines without a check.
                    csiRigoComputo r = mis[n - 1] as csiRigoComputo;

                    rc = new csiPrintRigoComputo(component);
                    rc.createDataRow();
                    rc.setDefault();
                    rc.Descrizione = r.Descrizione;
                    // The unit is blanked on measurement rows, so it prints only on the header and
                    // total rows.
                    rc.UnMisura = "";
                    // NPS is converted with ToString(), which uses the current culture rather than
                    // the Italian one used for the other fields.
                    rc.NPS = r.NPS.ToString();
                    rc.Lung = String.Format(System.Globalization.CultureInfo.GetCultureInfo("it"), "{0,#:###}", r.Lung);
                    rc.Larg = String.Format(System.Globalization.CultureInfo.GetCultureInfo("it"), "{0,#:###}", r.Larg);
                    rc.Alt = String.Format(System.Globalization.CultureInfo.GetCultureInfo("it"), "{0,#:###}", r.Alt);
                    rc.Qta = String.Format(System.Globalization.CultureInfo.GetCultureInfo("it"), "{0,#:##}", r.getQta());
                    // format() runs after all fields are set, so any field whose text came out as
                    // a zero form such as "0" or "0,000" prints blank.
                    rc.format();
                    component.addNewObject(rc);
                    lstObj.Add(rc);
                }
            }

            // The total row takes its quantity from voce.calcQta(), not from summing the row
            // texts. It is not passed through format(), so a zero total stays visible.
            rc = new csiPrintRigoComputo(component);
            rc.createDataRow();
            rc.setDefault();
            rc.Descrizione = "Sommano";
            rc.UnMisura = voce.UnMisura;
            rc.NPS = "";
            rc.Lung = "";
            rc.Larg = "";
            rc.Alt = "";
            rc.Qta = String.Format(System.Globalization.CultureInfo.GetCultureInfo("it"), "{0,#:##}", voce.calcQta());
            rc.Prezzo = String.Format(System.Globalization.CultureInfo.GetCultureInfo("it"), "{0,#:##}", voce.Prezzo);
            rc.Importo = String.Format(System.Globalization.CultureInfo.GetCultureInfo("it"), "{0,#:##}", voce.Importo);
            component.addNewObject(rc);
            lstObj.Add(rc);

            return lstObj.ToArray();
        }
        /// <summary>
        /// Builds one carry-forward row for page breaks. Every column is blank except the amount,
        /// which shows the given running total progImporto. The row is added to the component and
        /// returned.
        /// </summary>
        public static csiObject addRiporto(csiComponent component, double progImporto)
        {
            csiPrintRigoComputo rc = new csiPrintRigoComputo(component);
            rc.createDataRow();
            rc.setDefault();
            rc.Descrizione = "A riportare";
            rc.UnMisura = "";
            rc.NPS = "";
            rc.Lung = "";
            rc.Larg = "";
            rc.Alt = "";
            rc.Qta = "";
            rc.Prezzo = "";
            rc.Importo = String.Format(System.Globalization.CultureInfo.GetCultureInfo("it"), "{0,#:##}", progImporto);
            component.addNewObject(rc);
            return rc;
        }
        /// <summary>
        /// Compares the stored text only against the literal forms "0", "0,00" and "0,000", which
        /// use the Italian comma as the decimal mark. For example, NPS "0" becomes "", while "0.00"
        /// or "0,0" would stay as they are.
        /// </summary>
        public void format()
        {
            if (NPS == "0" || NPS == "0,00" || NPS == "0,000") NPS = "";
            if (Lung == "0" || Lung == "0,00" || Lung == "0,000") Lung = "";
            if (Larg == "0" || Larg == "0,00" || Larg == "0,000") Larg = "";
            if (Alt == "0" || Alt == "0,00" || Alt == "0,000") Alt = "";
            if (Qta == "0" || Qta == "0,00" || Qta == "0,000") Qta = "";
        }

        /// <summary>
        /// Every property is a string stored under a variable of the same name, so numeric columns
        /// hold already-formatted text rather than numbers.
        /// </summary>
        [DisplayName("Num.")]
        [Description("Numero d'ordine")]
        [Category("A) Generale")]
        public string Num
        {
            get { return getVarS("Num"); }
            set { setVar("Num", value); }
        }
        [Description("Articolo elenco prezzi")]
        [Category("A) Generale")]
        public string Articolo
        {
            get { return getVarS("Articolo"); }
            set { setVar("Articolo", value); }
        }
        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        [Description("Unità di misura")]
        [Category("A) Generale")]
        public string UnMisura
        {
            get { return getVarS("UnMisura"); }
            set { setVar("UnMisura", value); }
        }
        [Description("Numero di parti simili")]
        [Category("A) Generale")]
        public string NPS
        {
            get { return getVarS("NPS"); }
            set { setVar("NPS", value); }
        }
        [Description("Lunghezza")]
        [Category("A) Generale")]
        public string Lung
        {
            get { return getVarS("Lung"); }
            set { setVar("Lung", value); }
        }
        [Description("Lunghezza")]
        [Category("A) Generale")]
        public string Larg
        {
            get { return getVarS("Larg"); }
            set { setVar("Larg", value); }
        }
        [Description("Altezza/Peso")]
        [Category("A) Generale")]
        public string Alt
        {
            get { return getVarS("Alt"); }
            set { setVar("Alt", value); }
        }
        [DisplayName("Quantità")]
        [Description("Quantità")]
        public string Qta
        {
            get { return getVarS("Qta"); }
            set { setVar("Qta", value); }
        }
        [Description("Prezzo")]
        [Category("A) Generale")]
        public string Prezzo
        {
            get { return getVarS("Prezzo"); }
            set { setVar("Prezzo", value); }
        }
        [Description("Importo")]
        [Category("A) Generale")]
        public string Importo
        {
            get { return getVarS("Importo"); }
            set { setVar("Importo", value); }
        }

    }
}
