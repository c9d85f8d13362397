/*
 * Defines a parameter record whose name, category, description, unit, type, limits and default are
 * all string variables of the base object. Parameters can also be imported from an XML file with
 * an EdsDataSet root, creating one object per Parametro element through the owning component.
 * setDefault and the Tipo getter both use "double" as the type when none is set.
 */
namespace selbeZa
{
    using System;
    using System.ComponentModel;
    using System.Xml;
    using ComponentModel = System.ComponentModel;

    public class csiParametro : csiObject
    {
        public csiParametro(csiComponent component) : base(component, 0)
        {
        }

        public csiParametro(csiComponent component, int index) : base(component, index)
        {
        }

       public override void setDefault()
        {
            base.setDefault();
            this.Tipo = "double";
        }

        public override string objectName()
        {
            return "Parametro";
        }

        public override string objectListName()
        {
            return "Parametri";
        }

        public override int csiType()
        {
            return 225;
        }

        public override int getIcon(int mode)
        {
            return (int)csiComponent.Icone.Parametro;
        }

        /// <summary>
        /// Appends the unit in brackets when one is set. For example, Descrizione "Pressione" with
        /// Udm "bar" gives "Pressione [bar] " with a trailing space. An empty Udm returns only the
        /// description.
        /// </summary>
        public override string ToString()
        {
            if (!this.Udm.Equals( ""))
                return this.Descrizione + " [" + this.Udm + "] ";
            return this.Descrizione;
        }

        /// <summary>
        /// Every parameter passes the check, whatever the mode.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {

            return csiCheck.getTrue();
        }

        /// <summary>
        /// Import is offered only for mode 0.
        /// </summary>
        public override bool canLoadExternalData(int mode)
        {
            if (mode == 0)
                return true;

            return false;
        }

        /// <summary>
        /// The list name is joined directly to "File xml|*.xml", giving "ParametriFile xml|*.xml".
        /// </summary>
        public override string getFilterImportData(int mode)
        {
            return this.objectListName() + "File xml|*.xml";
        }

        public override bool loadExternalData(string filename)
        {
            // Only names ending in ".xml" (case-sensitive) are accepted; anything else returns
            // false without touching the component.
            if (!filename.EndsWith(".xml"))
                return false;

            XmlDocument xmlDoc = new XmlDocument();

            // A file that cannot be read or parsed is reported as a component warning, and the
            // import returns false.
            try
            {
                xmlDoc.Load(filename);
            }
            catch (Exception ex)
            {
                component.addWarning("Errore nel caricamento parametri: " + ex.Message);
                return false;
            }

            XmlNodeList nodeList;
            nodeList = xmlDoc.SelectNodes("EdsDataSet");
            // A document whose root is not EdsDataSet counts as a successful import with nothing
            // loaded.
            if (nodeList.Count == 0) return true;

            // Tells the component a process is starting and sets its progress label, which is
            // updated for each element below.
            component.executeProcess = (int)csiComponent.ActionCommand.doProcessInit;
            component.executeProcessLabel = "Caricamento dati";

            nodeList = xmlDoc.SelectNodes("EdsDataSet/Parametro");
            foreach (XmlNode node in nodeList)
            {
                string Nome = "";
                string Categoria = "";
                string Descrizione = "";
                string Udm = "";
                string Tipo = "";
                string Limiti = "";
                string Default = "";

                // InnerText joins the text of all child elements, so the label shows every field
                // value run together.
                component.executeProcessLabel = "Caricamento dati " + node.InnerText;
                // Recognised child names fill the matching locals. Unknown children are ignored,
                // and missing ones leave the local empty.
                foreach (XmlNode child in node.ChildNodes)
                {
                    if (Object.Equals(child.Name, "Nome")) Nome = child.InnerText;
                    else if (Object.Equals(child.Name, "Categoria")) Categoria = child.InnerText;
                    else if (Object.Equals(child.Name, "Descrizione")) Descrizione = child.InnerText;
                    else if (Object.Equals(child.Name, "Udm")) Udm = child.InnerText;
                    else if (Object.Equals(child.Name, "Tipo")) Tipo = child.InnerText;
                    else if (Object.Equals(child.Name, "Limiti")) Limiti = child.InnerText;
                    else if (Object.Equals(child.Name, "Default")) Default = child.InnerText;
                  }
                try
                {
                    // Elements without a Nome are skipped. An exception while creating or filling
                    // one parameter is swallowed, so the remaining elements still load.
                    if (!Nome.Equals( ""  ))
                    {
                        csiParametro prm = (csiParametro)component.getObject((int)csiComponent.csiType.Parametro, 0);
                        if (!Object.Equals(prm, null))
                        {
                            // setDefault runs before the assignments, so the file's Tipo, even an
                            // empty one, replaces the "double" default.
                            prm.createDataRow();
                            prm.setDefault();
                            prm.Nome = Nome;
                            prm.Categoria = Categoria;
                            prm.Descrizione = Descrizione;
                            prm.Udm = Udm;
                            prm.Tipo = Tipo;
                            prm.Limiti = Limiti;
                            prm.Default = Default;
                            component.addNewObject(prm);
                        }
                    }
                }
                catch { };
            }

            return true;
        }

        [Description("Categoria di appartenenza"), ComponentModel.Category("Dati")]
        public string Categoria
        {
            get
            {
                return this.getVarS("Categoria");
            }
            set
            {
                this.setVar("Categoria", value);
            }
        }

        [Description("Descrizione"), ComponentModel.Category("Dati")]
        public string Descrizione
        {
            get
            {
                return this.getVarS("Descrizione");
            }
            set
            {
                this.setVar("Descrizione", value);
            }
        }

        [Description("Nome"), ComponentModel.Category("Dati")]
        public string Nome
        {
            get
            {
                return this.getVarS("Nome");
            }
            set
            {
                this.setVar("Nome", value);
            }
        }

        [Description("Unità di misura"), ComponentModel.Category("Dati")]
        public string Udm
        {
            get
            {
                return this.getVarS("Udm");
            }
            set
            {
                this.setVar("Udm", value);
            }
        }

        /// <summary>
        /// Read with "double" as the getCheckString fallback, matching setDefault.
        /// </summary>
        [Description("Tipo"), ComponentModel.Category("Dati")]
        public string Tipo
        {
            get
            {
                string sVal = this.getCheckString("Tipo", "double");
                return sVal;
            }
            set
            {
                this.setVar("Tipo", value);
            }
        }

        [Description("Limiti"), ComponentModel.Category("Dati")]
        public string Limiti
        {
            get
            {
                return this.getVarS("Limiti");
            }
            set
            {
                this.setVar("Limiti", value);
            }
        }

        [Description("Default"), ComponentModel.Category("Dati")]
        public string Default
        {
            get
            {
                return this.getVarS("Default");
            }
            set
            {
                this.setVar("Default", value);
            }
        }
    }
}
