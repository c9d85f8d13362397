using System;
using System.ComponentModel;
using System.Windows.Forms;


namespace selbeZa
{
    public class csiRegistrazioneLavoroCantiere : csiObject
    {
        /// <summary>
        /// Unlike the other two constructors, this one never calls init.
        /// </summary>
        public csiRegistrazioneLavoroCantiere(csiComponent component) : base(component, 0)
        {
        }

        public csiRegistrazioneLavoroCantiere(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// With bInit false the object is built without running init, while the index-only
        /// constructor always runs it.
        /// </summary>
        public csiRegistrazioneLavoroCantiere(csiComponent component, int index,  bool bInit) : base(component, index)
        {
	        if(bInit) {init(); }
        }

        // init
        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName(){ return "RegistrazioneLavoroCantiere";}
        public override int csiType(){ return 399;}
        public override int getIcon(int mode) { return 478; }

        /// <summary>
        /// Only inserts are checked, so in any other mode the record passes even with an empty
        /// Descrizione.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert)
            {
                if (this.Descrizione.Equals(""))
                {
                    return(csiCheck.getFalse("Descrizione del lavoro non assegnata"));
                }
            }
            return (csiCheck.getTrue());
        }

        /// <summary>
        /// Returns the code to store in the field named by varname. A cancelled picker yields an
        /// empty string, which clears the field, and any other varname gets value back unchanged.
        /// </summary>
        public override string find(Object sender, string varname, string value)
        {
            if (varname.Equals("Fornitore") == true)
            {
                csiFornitore f = (csiFornitore)csiActionCommand.SelectByListEditor(this.component, this, "Seleziona da lista", 398, "", true);
                if (!object.Equals(f, null))
                {
                    return(f.Codice);
                }
                return ("");
            }
            else if (varname.Equals("Lavorazione") == true)
                {
                    // The picker filter defaults to Link='CANTIERE' and switches to
                    // Link='PROGETTO' as soon as getDataCount reports at least one type-310 object
                    // whose Link is PROGETTO.
                    string where = "Link='CANTIERE'";
                    if (component.getDataCount(310, "Link", "PROGETTO")>0)
                    {
                        where = "Link='PROGETTO'";
                    }
                    csiLavorazione f = (csiLavorazione)csiActionCommand.SelectByListEditor(this.component, this, "Seleziona da lista", 310, where, true);
                    if (!object.Equals(f, null))
                    {
                        return (f.Codice);
                    }
                    return ("");
                }
            return (value);
        }

        // RegistrazioneLavoroCantiere
        //----------------------------------
        [Editor(typeof(csiDateTimeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Data"), Category("A) Generale")]public DateTime Data
        {
            get { return (getVarDateTime("Data")); }
            set { setVar("Data", value); }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Fornitore"), Category("A) Generale")]public string Fornitore
        {
            get { return (getVarS("Fornitore")); }
            set { setVar("Fornitore", value); }
        }
        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione"), Category("A) Generale")]public string Descrizione
        {
            get { return (getVarS("Descrizione")); }
            set { setVar("Descrizione", value); }
        }
        [ Description("Costo del lavoro"), Category("A) Generale")]public double Costo
        {
            get { return (getVarD("Costo")); }
            set { setVar("Costo", value); }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Lavorazione"), Category("A) Generale")]public string Lavorazione
        {
            get { return (getVarS("Lavorazione")); }
            set { setVar("Lavorazione", value); }
        }

        /// <summary>
        /// Builds the object with index 0 through the constructor that runs init. The data row is
        /// created before setDefault and the setters write into it, and only then is the object
        /// registered with component.addNewObject. Fornitore and Lavorazione keep whatever
        /// setDefault gives them.
        /// </summary>
        public static csiRegistrazioneLavoroCantiere add(csiComponent component, DateTime data, string descrizione, double costo)
        {
            csiRegistrazioneLavoroCantiere p = new csiRegistrazioneLavoroCantiere(component, 0);
            p.createDataRow();
            p.setDefault();
            p.Data = data;
            p.Descrizione = descrizione;
            p.Costo = costo;
            component.addNewObject(p);
            return p;
        }
    }
}
