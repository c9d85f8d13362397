/*
 * Catalogue document record with code, title, author, publisher, year and location. New records
 * get a generated code with the "D" prefix, picking a Classificazione also sets Titolo, and the
 * list view for command 1 in mode 0 shows the bibliographic columns.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class zenlelixDocumento : zenlelixObject
    {
        public zenlelixDocumento(zenlelixComponent component) : base(component, 0) { }
        public zenlelixDocumento(zenlelixComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public zenlelixDocumento(zenlelixComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }
        /// <summary>
        /// Same order as other record types: base defaults, copy from the component's object for
        /// this type, then a new Codice from getNextName with prefix "D", overwriting any copied
        /// code.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(zenlelixType()));
            Codice = component.getNextName(zenlelixType(), "Codice", "D");
        }
        public override string objectName()
        {
            return "Documento";
        }
        public override string objectListName()
        {
            return "Documento";
        }
        public override int zenlelixType()
        {
            return 312;
        }
        public override int getIcon(int mode)
        {
            return 235;
        }
        public override string getName()
        {
            return Codice;
        }
        public override string getPropKeyName()
        {
            return "Codice";
        }
        /// <summary>
        /// Only insert mode rejects an empty Codice.
        /// </summary>
        public override zenlelixCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && Codice.Equals(""))
                return zenlelixCheck.getFalse("Codice non assegnato");
            else
                return zenlelixCheck.getTrue();
        }
        [Description("Codice")]
        [Category("A) Generale")]
        public string Codice
        {
            get
            {
                return getVarS("Codice");
            }
            set
            {
                setVar("Codice", value);
            }
        }
        [Description("Classificazione")]
        [Category("A) Generale")]
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string Classificazione
        {
            get
            {
                return getVarS("Classificazione");
            }
            set
            {
                setVar("Classificazione", value);
            }
        }
        [Description("Titolo")]
        [Category("A) Generale")]
        public string Titolo
        {
            get
            {
                return getVarS("Titolo");
            }
            set
            {
                setVar("Titolo", value);
            }
        }
        [Description("Autore")]
        [Category("A) Generale")]
        public string Autore
        {
            get
            {
                return getVarS("Autore");
            }
            set
            {
                setVar("Autore", value);
            }
        }
        [Description("Editore")]
        [Category("A) Generale")]
        public string Editore
        {
            get
            {
                return getVarS("Editore");
            }
            set
            {
                setVar("Editore", value);
            }
        }
        [Description("Anno di riferimento")]
        [Category("A) Generale")]
        public int Anno
        {
            // An empty or "0" stored year is replaced by 2000 and saved before the read, so
            // reading can write the record.
            get
            {
                string sAnno = getVarS("Anno");
                if (sAnno.Equals("") || sAnno.Equals("0"))
                    setVar("Anno", 2000);
                return getVarI("Anno");
            }
            set
            {
                setVar("Anno", value);
            }
        }
        [Description("Collocazione")]
        [Category("A) Generale")]
        public string Collocazione
        {
            get
            {
                return getVarS("Collocazione");
            }
            set
            {
                setVar("Collocazione", value);
            }
        }
        /// <summary>
        /// Only "studio" mode narrows the tipo list to the Documenti category; every other mode
        /// shows "_ALL". A named pick overwrites Titolo with the tipo's description and returns the
        /// tipo Nome; otherwise the value is kept.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Classificazione") || varname.Equals("Tipo"))
            {
                string sWhere = "_ALL";
                if (getExt().Equals("studio"))
                    sWhere = "Categoria='Documenti'";
                zenlelixTipo objTipo = (zenlelixTipo)zenlelixActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona da lista", 262, sWhere, true, null, false);
                if (objTipo != null && !objTipo.Nome.Equals(""))
                {
                    Titolo = objTipo.Descrizione;
                    return objTipo.Nome;
                }
                return value;
            }
            return value;
        }
        /// <summary>
        /// Only command 1 in mode 0 gets this column list; all other commands pass through
        /// unchanged.
        /// </summary>
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                {
                    ac.columns = "Codice;Titolo;Autore;Editore;Anno;Collocazione";
                }
            }
            return ac;
        }
        /// <summary>
        /// setDefault runs first, so the generated "D" code is replaced by Nome before the object
        /// is registered.
        /// </summary>
        public static zenlelixDocumento add(zenlelixComponent component, string Nome, string Classificazione)
        {
            zenlelixDocumento zenlelixObj = new zenlelixDocumento(component, 0);
            zenlelixObj.createDataRow();
            zenlelixObj.setDefault();
            zenlelixObj.Codice = Nome;
            zenlelixObj.Classificazione = Classificazione;
            component.addNewObject(zenlelixObj);
            return zenlelixObj;
        }
    }
}
