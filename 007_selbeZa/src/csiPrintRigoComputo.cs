/*
 * Produces flat print rows for a computo item. add() turns one csiVoceComputo into a heading row,
 * one row per measurement and a closing "Sommano" total row. addRiporto() emits a single
 * carry-forward row holding a running amount. Every row is created with createDataRow and
 * setDefault, filled with Italian-culture text, and added to the component at once. add() also
 * collects its rows into the returned array. Because values are stored as strings, numbers are
 * formatted here, and format() blanks zero-valued measurement fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace selbeZa
{
    public class csiPrintRigoComputo : csiObject
    {
        #region Constructor

        /// <summary>
        /// None of the three constructors calls init(). The builders in this class call
        /// createDataRow and setDefault instead.
        /// </summary>
        public csiPrintRigoComputo(csiComponent component)
            : base(component, 0)
        {

        }

        public csiPrintRigoComputo(csiComponent component, int index)
            : base(component, index)
        {
        }

        public csiPrintRigoComputo(csiComponent component, int index, bool bInit)
           : base(component, index)
        {
        }

        #endregion

        #region Propriety
        /// <summary>
        /// Numero d'ordine
        /// </summary>
        [DisplayName("Num.")]
        [Description("Numero d'ordine")]
        [Category("A) Generale")]
        public string Num
        {
            // Every property is text in the csiObject variable store. Numbers arrive already
            // formatted, for example "1.234,50".
            get { return getVarS("Num"); }
            set { setVar("Num", value); }
        }

        /// <summary>
        /// Articolo elenco prezzi
        /// </summary>
        [Description("Articolo elenco prezzi")]
        [Category("A) Generale")]
        public string Articolo
        {
            get { return getVarS("Articolo"); }
            set { setVar("Articolo", value); }
        }

        /// <summary>
        /// descrizione
        /// </summary>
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

        #endregion

        #region Overriden methods
        public override string objectName()
        {
            return ("PrintRigoComputo");
        }

        public override string objectListName()
        {
            return ("Righi Computo");
        }

        public override int csiType()
        {
            return 292;
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return (csiCheck.getTrue());
        }

        public override int getIcon(int mode)
        {
            return 264;
        }
        #endregion

        #region Metodi Statici
        /// <summary>
        /// Rows are added in the order heading, measurements in array order, then total. The
        /// returned array keeps that order, so an item with three measurements yields five entries.
        /// </summary>
        public static csiObject[] add(csiComponent component, csiVoceComputo voce, int num,int progRighi,double progImporto)
        {
            List<csiObject> coll = new List<csiObject>();
            csiPrintRigoComputo newObj = null;
            // A null or empty measurement array still yields the heading and total rows.
            csiObject[] ar_McLight = voce.getMisurazioni();
            newObj = new csiPrintRigoComputo(component);
            newObj.createDataRow();
            newObj.setDefault();
            // The heading row carries only number, article, description and unit. Its measurement
            // fields stay at their defaults.
            newObj.Num = num.ToString();
            newObj.Articolo = voce.Articolo;
            newObj.Descrizione = voce.Descrizione;
            newObj.UnMisura = voce.UnMisura;

            component.addNewObject(newObj);
            coll.Add(newObj);
            int l = 0;
            if (ar_McLight != null)
            {
                l = ar_McLight.Length;
            }
            if (l != 0)
            {
                for (int j = 1; j <= ar_McLight.Length; j++)
                {
                    // Each element is read as a csiRigoComputo, and its getQta() supplies the row
                    // quantity.
                    csiRigoComputo objMc = ar_McLight[j - 1] as csiRigoComputo;
                    newObj = new csiPrintRigoComputo(component);
                    newObj.createDataRow();
                    newObj.setDefault();
                    newObj.Descrizione = objMc.Descrizione;
                    newObj.UnMisura = "";
                    newObj.NPS = objMc.NPS.ToString();
                    // Italian culture groups thousands with '.' and uses ',' for decimals. A
                    // length of 1234.5 becomes "1.234,500", and 0 becomes "0,000", which format()
                    // then blanks.
                    newObj.Lung = String.Format(CultureInfo.GetCultureInfo("it"), "{0:#,0.000}", objMc.Lung);
                    newObj.Larg = String.Format(CultureInfo.GetCultureInfo("it"), "{0:#,0.000}", objMc.Larg);
                    newObj.Alt = String.Format(CultureInfo.GetCultureInfo("it"), "{0:#,0.000}", objMc.Alt);
                    // Quantity uses two decimals, so 12.3 becomes "12,30".
                    newObj.Qta = String.Format(CultureInfo.GetCultureInfo("it"), "{0:#,0.00}", objMc.getQta());
                    // format() runs only on measurement rows, so a zero quantity on the Sommano
                    // row still prints "0,00".
                    newObj.format();
                    component.addNewObject(newObj);
                    coll.Add(newObj);
                }
            }
            newObj = new csiPrintRigoComputo(component);
            newObj.createDataRow();
            newObj.setDefault();
            // The total row takes its quantity from voce.calcQta() and its price and amount from
            // the voce itself, not from the rows built above.
            newObj.Descrizione = "Sommano";
            newObj.UnMisura = voce.UnMisura;
            newObj.NPS = "";
            newObj.Lung = "";
            newObj.Larg = "";
            newObj.Alt = "";
            newObj.Qta = String.Format(CultureInfo.GetCultureInfo("it"), "{0:#,0.00}", voce.calcQta());
            newObj.Prezzo = String.Format(CultureInfo.GetCultureInfo("it"), "{0:#,0.00}", voce.Prezzo);
            newObj.Importo = String.Format(CultureInfo.GetCultureInfo("it"), "{0:#,0.00}", voce.Importo);
            component.addNewObject(newObj);
            coll.Add(newObj);
            return coll.ToArray();
        }



        /// <summary>
        /// Builds one "A riportare" row whose only value is progImporto, so 1500 prints as
        /// "1.500,00". All other fields are blank. The row is added to the component and also
        /// returned to the caller.
        /// </summary>
        public static csiObject addRiporto(csiComponent component, double progImporto)
        {
            csiPrintRigoComputo newObj = new csiPrintRigoComputo(component);
            newObj.createDataRow();
            newObj.setDefault();
            newObj.Descrizione = "A riportare";
            newObj.UnMisura = "";
            newObj.NPS = "";
            newObj.Lung = "";
            newObj.Larg = "";
            newObj.Alt = "";
            newObj.Qta = "" ;
            newObj.Prezzo = "" ;
            newObj.Importo = String.Format(CultureInfo.GetCultureInfo("it"), "{0:#,0.00}", progImporto);
            component.addNewObject(newObj);
            return newObj;
        }
        /// <summary>
        /// A field is blanked only on an exact match with "0", "0,00" or "0,000", so this expects
        /// the Italian formatting used by add(). A value such as "0.00" stays as it is.
        /// </summary>
        public void format()
        {

            if (this.NPS == "0" || this.NPS == "0,00" || this.NPS == "0,000")
            {
                this.NPS = "";
            }
            if (this.Lung == "0" || this.Lung == "0,00" || this.Lung == "0,000")
            {
                this.Lung = "";
            }
            if (this.Larg == "0" || this.Larg == "0,00" || this.Larg == "0,000")
            {
                this.Larg = "";
            }
            if (this.Alt == "0" || this.Alt == "0,00" || this.Alt == "0,000")
            {
                this.Alt = "";
            }
            if (this.Qta == "0" || this.Qta == "0,00" || this.Qta == "0,000")
            {
                this.Qta = "";
            }
        }
        #endregion
    }
}
