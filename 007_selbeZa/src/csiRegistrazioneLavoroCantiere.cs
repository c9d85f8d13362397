/*
 * Defines a cost entry that stores its date, supplier code, description, cost and job code by name
 * through the getVar and setVar helpers of csiObject. Entries come either from the constructors or
 * from the static add, which creates a row, applies defaults, fills the values and registers the
 * object with the component. find fills the two code fields from list pickers, and getCheck stops
 * an insert whose description is empty.
 */
using System;
using VecturaPaths;

namespace selbeZa
{
    public class csiRegistrazioneLavoroCantiere:csiObject
    {
        /// <summary>
        /// Builds the object at index 0 without calling init, unlike the two constructors below.
        /// </summary>
        public csiRegistrazioneLavoroCantiere(csiComponent component):base(component,0)
        {
        }

        /// <summary>
        /// Runs init after the base constructor every time.
        /// </summary>
        public csiRegistrazioneLavoroCantiere(csiComponent component,int index):base(component,index)
        {
            init();
        }

        /// <summary>
        /// Runs init only when bInit is true; with false the object is left as the base constructor
        /// built it.
        /// </summary>
        public csiRegistrazioneLavoroCantiere(csiComponent component, int index, bool bInit) : base(component,index)
        {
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
            return "RegistrazioneLavoroCantiere";
        }

        public override int csiType()
        {
            return 399;
        }

        public override int getIcon(int mode)
        {
            return 478;
        }

        /// <summary>
        /// Validation applies only in insert mode, where an empty Descrizione fails with a message;
        /// every other mode passes, even with an empty description.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && this.Descrizione.Equals(""))
                return csiCheck.getFalse("Descrizione del lavoro non assegnata");
            else
                return csiCheck.getTrue();
        }

        /// <summary>
        /// For Fornitore and Lavorazione a list picker opens and the chosen object's Codice is
        /// returned; when nothing is picked the result is an empty string, so cancelling yields a
        /// blank code rather than the current one. Any other field name gets value back unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Fornitore"))
            {
                csiFornitore Obj = (csiFornitore)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 398, "", true);
                if (!object.Equals(Obj, null))
                {
                    return Obj.Codice;
                }
                else
                    return "";
            }
            else
            if (varname.Equals("Lavorazione"))
            {
                // The job picker is filtered on Link: CANTIERE by default, switching to PROGETTO
                // as soon as at least one record of type 310 has Link equal to PROGETTO, so only
                // one of the two sets is ever offered.
                string filter = "Link='CANTIERE'";
                if(this.component.getDataCount(310,"Link","PROGETTO")>0)
                    filter = "Link='PROGETTO'";
                csiLavorazione Obj = (csiLavorazione)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 310, filter, true);
                if (!object.Equals(Obj, null))
                    return Obj.Codice;
                else
                    return "";

            }
            else
                return value;
        }


        /// <summary>
        /// Creates the row first, then applies defaults, then writes date, description and cost,
        /// and only afterwards hands the object to addNewObject; Fornitore and Lavorazione keep
        /// whatever setDefault leaves in them.
        /// </summary>
        public static csiRegistrazioneLavoroCantiere add(csiComponent component,DateTime data,string descrizione,double costo)
        {

            csiRegistrazioneLavoroCantiere s = new csiRegistrazioneLavoroCantiere(component, 0);
            s.createDataRow();
            s.setDefault();
            s.Data = data;
            s.Descrizione = descrizione;
            s.Costo = costo;
            component.addNewObject(s);
            return s;
        }
#region PROPERTIES
        [System.ComponentModel.Editor(typeof(csiDateTimeEditor),
            typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Data")]
        [System.ComponentModel.Category("A) Generale")]
        public DateTime Data
        {
            get { return getVarDateTime("Data"); }
            set { setVar("Data", value); }
        }

        [System.ComponentModel.Editor(typeof(edsFindObjectEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Fornitore")]
        [System.ComponentModel.Category("A) Generale")]
        public string Fornitore
        {
            get { return getVarS("Fornitore"); }
            set { setVar("Fornitore", value); }
        }

        [System.ComponentModel.Editor(typeof(edsTextEditor),
            typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(
            typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("Descrizione")]
        [System.ComponentModel.Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [System.ComponentModel.Description("Costo del lavoro")]
        [System.ComponentModel.Category("A) Generale")]
        public double Costo
        {
            get { return getVarD("Costo"); }
            set { setVar("Costo", value); }
        }

        [System.ComponentModel.Editor(typeof(edsFindObjectEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Lavorazione")]
        [System.ComponentModel.Category("A) Generale")]
        public string Lavorazione
        {
            get { return getVarS("Lavorazione"); }
            set { setVar("Lavorazione", value); }
        }
#endregion
    }
}
