/*
 * Describes a named parameter (category, description, unit, type, limits and default), each field
 * kept as a string variable of a component data row. Besides the grid properties, the class can
 * import parameters from XML. loadExternalData expects an EdsDataSet root with Parametro elements
 * whose child elements carry the fields, and it adds one component object per entry that has a
 * Nome. The type defaults to "double", both in setDefault and as the fallback of the Tipo getter.
 */
using System;
using System.IO;
using System.Xml;

namespace selbeZa
{

    public class zenlelixParametro : zenlelixObject
    {
        public zenlelixParametro(zenlelixComponent component) : base(component, 0) { }
        public zenlelixParametro(zenlelixComponent component, int index) : base(component, index) { }

        public override void setDefault()
        {
            base.setDefault();
            Tipo = "double";
        }
        public override string objectName() { return "Parametro"; }
        public override string objectListName() { return "Parametri"; }
        public override int zenlelixType() { return 225; }
        public override int getIcon(int mode) { return 14; }

        /// <summary>
        /// Appends the unit in brackets only when Udm is non-empty, giving for example "Pressione
        /// [bar] " with a trailing space; otherwise it returns just Descrizione.
        /// </summary>
        public override string ToString()
        {
            if (!Udm.Equals(""))
                return Descrizione + " [" + Udm + "] ";
            else
                return Descrizione;
        }

        /// <summary>
        /// Returns the true check for every mode.
        /// </summary>
        public override zenlelixCheck getCheck(checkMode mode)
        {

            return zenlelixCheck.getTrue();
        }

        /// <summary>
        /// Import is offered only in mode 0.
        /// </summary>
        public override bool canLoadExternalData(int mode)
        {
            if (mode == 0) return true;
            return false;
        }
        /// <summary>
        /// Yields "ParametriFile xml|*.xml", with the list name joined directly to the filter text.
        /// </summary>
        public override string getFilterImportData(int mode)
        {
            return objectListName() + "File xml|*.xml";
        }

        /// <summary>
        /// Only names ending in ".xml" (case-sensitive) are handled. A load or parse error becomes
        /// a component warning and a false result.
        /// </summary>
        public override bool loadExternalData(string filename)
        {
            if (!filename.EndsWith(".xml")) return false;

            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(filename);
            }
            catch (Exception e)
            {
                component.addWarning("Errore nel caricamento parametri: " + e.Message);
                return false;
            }

            // A file without an EdsDataSet root counts as a success, with nothing imported.
            XmlNodeList nodes = doc.SelectNodes("EdsDataSet");
            if (nodes.Count == 0) return true;

            component.executeProcess = 0;
            component.executeProcessLabel = "Caricamento dati";

            XmlNodeList allnodes = doc.SelectNodes("EdsDataSet/Parametro");
            foreach (XmlNode node in allnodes)
            {
                string Nome = "";
                string Categoria = "";
                string Descrizione = "";
                string Udm = "";
                string Tipo = "";
                string Limiti = "";
                string Default = "";

                // The progress label shows the concatenated inner text of the node.
                component.executeProcessLabel = "Caricamento dati " + node.InnerText;
                // Child elements are matched by exact name. Unknown ones are ignored, missing ones
                // leave the field empty, and a repeated element keeps its last value.
                foreach (XmlNode item in node.ChildNodes)
                {
                    if (item.Name.Equals("Nome"))
                        Nome = item.InnerText;
                    else if (item.Name.Equals("Categoria"))
                        Categoria = item.InnerText;
                    else if (item.Name.Equals("Descrizione"))
                        Descrizione = item.InnerText;
                    else if (item.Name.Equals("Udm"))
                        Udm = item.InnerText;
                    else if (item.Name.Equals("Tipo"))
                        Tipo = item.InnerText;
                    else if (item.Name.Equals("Limiti"))
                        Limiti = item.InnerText;
                    else if (item.Name.Equals("Default"))
                        Default = item.InnerText;

                }
                // An exception on one entry is swallowed, so the remaining entries still load.
                try
                {
                    // Entries without a Nome are skipped. For the others, a type-225 object is
                    // requested from the component and given a fresh row and defaults; every
                    // imported field then overwrites the defaults, an empty Tipo included.
                    if (!Nome.Equals(""))
                    {
                        zenlelixParametro p = (zenlelixParametro)component.getObject(225, 0);
                        if (!(p == null))
                        {
                            p.createDataRow();
                            p.setDefault();
                            p.Nome = Nome;
                            p.Categoria = Categoria;
                            p.Descrizione = Descrizione;
                            p.Udm = Udm;
                            p.Tipo = Tipo;
                            p.Limiti = Limiti;
                            p.Default = Default;
                            component.addNewObject(p);
                        }
                    }
                }
                catch { }

            }

            return true;
        }

        [System.ComponentModel.Description("Categoria di appartenenza")]
        [System.ComponentModel.Category("Dati")]
        public string Categoria
        {
            get { return getVarS("Categoria"); }
            set { setVar("Categoria", value); }
        }
        [System.ComponentModel.Description("Descrizione")]
        [System.ComponentModel.Category("Dati")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        [System.ComponentModel.Description("Nome")]
        [System.ComponentModel.Category("Dati")]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }
        [System.ComponentModel.Description("Unità di misura")]
        [System.ComponentModel.Category("Dati")]
        public string Udm
        {
            get { return getVarS("Udm"); }
            set { setVar("Udm", value); }
        }

        [System.ComponentModel.Description("Tipo")]
        [System.ComponentModel.Category("Dati")]
        public string Tipo
        {
            // Falls back to "double" through getCheckString.
            get { return getCheckString("Tipo", "double"); }
            set { setVar("Tipo", value); }
        }

        [System.ComponentModel.Description("Limiti")]
        [System.ComponentModel.Category("Dati")]
        public string Limiti
        {
            get { return getVarS("Limiti"); }
            set { setVar("Limiti", value); }
        }
        [System.ComponentModel.Description("Default")]
        [System.ComponentModel.Category("Dati")]
        public string Default
        {
            get { return getVarS("Default"); }
            set { setVar("Default", value); }
        }

    }

}
