/*
 * Represents one article of a condominium regulation, with section, chapter, title, text and an
 * integer number, all kept in the base variable store. loadExternalData imports an XML file shaped
 * as RegolamentoCondominiale/Sezione/Capitolo/Articolo. It first clears the existing articles of
 * this type. For each Articolo it then takes the component's object of this type, creates a row,
 * applies defaults, fills the fields and passes it to component.addNewObject. getVarsLevel,
 * getIconsLevel and getVarPos describe a three-level grouping by Sezione, Capitolo and Titolo,
 * ordered by Art.
 */
using System;
using System.ComponentModel;
using System.Xml;

namespace selbeZa
{
    public class zenlelixArticoloRegolamentoCondominio : zenlelixPd
    {
        /// <summary>
        /// Always passes index 0 to the base.
        /// </summary>
        public zenlelixArticoloRegolamentoCondominio(zenlelixComponent component) : base(component, 0) { }
        public zenlelixArticoloRegolamentoCondominio(zenlelixComponent component, int index) : base(component, index) { }
        /// <summary>
        /// bInit is ignored, and none of the constructors call init.
        /// </summary>
        public zenlelixArticoloRegolamentoCondominio(zenlelixComponent component, int index, bool bInit) : base(component, index) { }
        public override void setDefault()
        {
            base.setDefault();
            // All three are cleared first. copyFrom below then overwrites Sezione and Capitolo, so
            // only Titolo is sure to stay empty.
            Sezione = "";
            Capitolo = "";
            Titolo = "";
            // Inherits Sezione and Capitolo from the object component.getObject returns for this
            // type.
            copyFrom(component.getObject(zenlelixType()));
            // Convert.ToInt32 throws if the name returned is not an integer string.
            Art = Convert.ToInt32(component.getNextName(zenlelixType(), "Art", ""));
        }
        public override string objectName()
        {
            return "ArticoloRegolamentoCondominio";
        }

        public override string objectListName()
        {
            return "Articoli";
        }

        public override int zenlelixType()
        {
            return zenlelixType_ArticoloRegolamentoCondominio;
        }

        public override int getIcon(int mode)
        {
            return iconID_ArticoloRegolamentoCondominio;
        }
        public override zenlelixCheck getCheck(checkMode mode)
        {
            return zenlelixCheck.getTrue();
        }
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            // The cast throws InvalidCastException when the argument is a different object type.
            zenlelixArticoloRegolamentoCondominio obj = (zenlelixArticoloRegolamentoCondominio)zenlelixObj;
            Sezione= obj.Sezione;
            Capitolo = obj.Capitolo;
        }
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }
        public override string getFilterImportData(int mode)
        {
            return "XML|*.xml";
        }
        public override bool loadExternalData(string filename)
        {
            // The check is case-sensitive, so a name ending in ".XML" returns false without any
            // warning.
            if (!filename.EndsWith(".xml")) return false;
            XmlDocument xdoc = new XmlDocument();
            try
            {
                // A load failure is reported as a component warning and returns false before any
                // existing data is cleared.
                xdoc.Load(filename);
            }
            catch (Exception exc)
            {
                component.addWarning("Errore nel caricamento regolamento: " + exc.Message);
                return false;
            }
            // Existing articles are removed before the root is checked. A readable XML file
            // without a RegolamentoCondominiale root therefore leaves the list empty and still
            // returns true.
            component.clearData(zenlelixType_ArticoloRegolamentoCondominio);
            if (xdoc.SelectNodes("RegolamentoCondominiale").Count == 0) return true;
            component.executeProcess = 0;
            component.executeProcessLabel = "Caricamento dati";
            foreach (XmlNode nodoSezione in xdoc.SelectNodes("RegolamentoCondominiale/Sezione"))
            {
                // These are reset per section only. Articolo restarts at 1 for each section and
                // keeps counting across its chapters. An Articolo without a Titolo attribute, or a
                // Capitolo without Nome, inherits the previous value within the same section.
                string Nome_Sezione = "";
                string Nome_Capitolo = "";
                string Titolo_Articolo = "";
                string Descrizione_Articolo = "";
                int Articolo = 0;
                // InnerText of a section includes the text of all its nested articles, so the
                // label can be long.
                component.executeProcessLabel = "Caricamento dati " + nodoSezione.InnerText;
                foreach (XmlAttribute attr in nodoSezione.Attributes)
                {
                    if (attr.Name.Equals("Nome"))
                    {
                        Nome_Sezione = attr.Value;
                    }
                }
                foreach (XmlNode nodoCapitolo in nodoSezione.ChildNodes)
                {
                    if (nodoCapitolo.Name.Equals("Capitolo"))
                    {
                        foreach (XmlAttribute attr in nodoCapitolo.Attributes)
                        {
                            if (attr.Name.Equals("Nome"))
                            {
                                Nome_Capitolo = attr.Value;
                            }
                        }
                        foreach (XmlNode nodoArticolo in nodoCapitolo.ChildNodes)
                        {
                            if (nodoArticolo.Name.Equals("Articolo"))
                            {
                                foreach (XmlAttribute attr in nodoArticolo.Attributes)
                                {
                                    if (attr.Name.Equals("Titolo"))
                                    {
                                        Titolo_Articolo = attr.Value;
                                    }
                                }
                                Descrizione_Articolo = nodoArticolo.InnerText;
                                // Each article goes through the object getObject returns for this
                                // type. createDataRow is called before setDefault and the setters,
                                // which all write through the variable store.
                                zenlelixArticoloRegolamentoCondominio art = (zenlelixArticoloRegolamentoCondominio)component.getObject(zenlelixType_ArticoloRegolamentoCondominio);
                                art.createDataRow();
                                // setDefault also runs copyFrom and getNextName. Its Sezione,
                                // Capitolo, Titolo and Art are overwritten right after.
                                art.setDefault();
                                art.Sezione = Nome_Sezione;
                                art.Capitolo = Nome_Capitolo;
                                art.Titolo = Titolo_Articolo;
                                art.Descrizione = Descrizione_Articolo;
                                // Uses pre-increment, so a section holding two articles in one
                                // chapter and one in the next numbers them 1, 2, 3.
                                art.Art = ++Articolo;
                                component.addNewObject(art);
                            }
                        }
                    }
                }
            }
            return true;
        }
        public override string[] getVarsLevel()
        {
            // Outer to inner grouping order. Its entries pair one-to-one with the icons in
            // getIconsLevel.
            return new string[] { "Sezione", "Capitolo", "Titolo" };
        }
        public override string getVarPos()
        {
            return "Art";
        }
        public override int[] getIconsLevel()
        {
            return new int[] { iconID_RegolamentoCondominio, iconID_CapitoloRegolamentoCondominio, iconID_ArticoloRegolamentoCondominio };
        }
        [Description("Sezione")]
        [Category("A) Generale")]
        public string Sezione
        {
            get { return getVarS("Sezione"); }
            set { setVar("Sezione", value); }
        }
        [Description("Capitolo")]
        [Category("A) Generale")]
        public string Capitolo
        {
            get { return getVarS("Capitolo"); }
            set { setVar("Capitolo", value); }
        }
        [Description("Articolo")]
        [Category("A) Generale")]
        public int Art
        {
            get { return getVarI("Art"); }
            set { setVar("Art", value); }
        }
        [Description("Titolo dell'articolo")]
        [Category("A) Generale")]
        public string Titolo
        {
            get { return getVarS("Titolo"); }
            set { setVar("Titolo", value); }
        }
        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
    }
}
