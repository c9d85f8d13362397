/*
 * A substance record that holds only a Nome and can be imported from XML. loadExternalData accepts
 * .xml files with an EdsDataSet root, reads the Nome child of each Sostanza element and adds a
 * component object for every non-empty name; other child elements are ignored.
 */
using System;
using System.Xml;

namespace selbeZa
{
    public class zenlelixSostanza : zenlelixObject
    {
        public zenlelixSostanza(zenlelixComponent component) : base(component, 0) { }
        public zenlelixSostanza(zenlelixComponent component, int index) : base(component, index) { }

        public override string objectName() { return "Sostanza"; }
        public override string objectListName() { return "Sostanze"; }
        public override int zenlelixType() { return 237; }
        public override int getIcon(int mode) { return 390; }
        /// <summary>
        /// Returns the true check for every mode.
        /// </summary>
        public override zenlelixCheck getCheck(checkMode mode)
        {

            return zenlelixCheck.getTrue();
        }

        public override bool canLoadExternalData(int mode)
        {
            if (mode == 0) return true;
            return false;
        }

        public override bool loadExternalData(string filename)
        {
            // Other extensions return false, and load errors become a warning and a false result.
            // A file without an EdsDataSet root returns true with nothing added.
            if (!filename.EndsWith(".xml")) return false;

            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(filename);
            }
            catch (Exception e)
            {
                component.addWarning("Errore nel caricamento sostanze: " + e.Message);
                return false;
            }

            XmlNodeList nodes = doc.SelectNodes("EdsDataSet");
            if (nodes.Count == 0) return true;

            component.executeProcess = 0;
            component.executeProcessLabel = "Caricamento dati";

            XmlNodeList allnodes = doc.SelectNodes("EdsDataSet/Sostanza");
            foreach (XmlNode node in allnodes)
            {
                string Nome = "";

                // The progress label shows the concatenated inner text of the node.
                component.executeProcessLabel = "Caricamento dati " + node.InnerText;
                foreach (XmlNode item in node.ChildNodes)
                {
                    if (item.Name.Equals("Nome"))
                        Nome = item.InnerText;
                 }
                try
                {
                    // A type-237 object is requested from the component, given a new row and
                    // defaults, then named and registered. A failure on one entry is swallowed and
                    // the loop moves on to the next.
                    if (!Nome.Equals(""))
                    {
                        zenlelixSostanza p = (zenlelixSostanza)component.getObject(237, 0);
                        if (!(p == null))
                        {
                            p.createDataRow();
                            p.setDefault();
                            p.Nome = Nome;
                            component.addNewObject(p);
                        }
                    }
                }
                catch { }

            }

            return true;
        }

        [System.ComponentModel.Description("Nome")]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }
  }

}
