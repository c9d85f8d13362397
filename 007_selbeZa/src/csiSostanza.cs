/*
 * Defines a substance record that holds only a Nome. An XML import creates one substance per
 * Sostanza element under an EdsDataSet root. Every substance passes its check, and import is
 * offered only for mode 0.
 */
namespace selbeZa
{
    using System;
    using System.ComponentModel;
    using System.Xml;

    public class csiSostanza : csiObject
    {
        public csiSostanza(csiComponent component) : base(component, 0)
        {
        }

        public csiSostanza(csiComponent component, int index) : base(component, index)
        {
        }

        public override string objectName()
        {
            return "Sostanza";
        }

        public override string objectListName()
        {
            return "Sostanze";
        }

        public override int csiType()
        {
            return 237;
        }

        public override int getIcon(int mode)
        {
            return (int)csiComponent.Icone.Sostanza;
        }

 
        [Description("Nome")]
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

        
         public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        public override bool canLoadExternalData(int mode)
        {
            if (mode == 0)
                return true;

            return false;
        }

        public override bool loadExternalData(string filename)
        {
            // Only names ending in ".xml" are accepted. A read or parse error becomes a component
            // warning and a false result. A document with another root returns true without
            // loading anything.
            if (!filename.EndsWith(".xml"))
                return false;

            XmlDocument xmlDoc = new XmlDocument();

            try
            {
                xmlDoc.Load(filename);
            }
            catch (Exception ex)
            {
                component.addWarning("Errore nel caricamento sostanze: " + ex.Message);
                return false;
            }

            XmlNodeList nodeList;
            nodeList = xmlDoc.SelectNodes("EdsDataSet");
            if (nodeList.Count == 0) return true;

            component.executeProcess = (int)csiComponent.ActionCommand.doProcessInit;
            component.executeProcessLabel = "Caricamento dati";

            nodeList = xmlDoc.SelectNodes("EdsDataSet/Sostanza");
            foreach (XmlNode node in nodeList)
            {
                string Nome = "";

                // The progress label shows the element's whole inner text.
                component.executeProcessLabel = "Caricamento dati " + node.InnerText;
                foreach (XmlNode child in node.ChildNodes)
                {
                    if (Object.Equals(child.Name, "Nome")) Nome = child.InnerText;
                }
                try
                {
                    // Elements without a Nome are skipped. For the rest, an object for the
                    // Sostanza type is obtained from component.getObject, given a row and
                    // defaults, named and added. An exception for one element is swallowed, so
                    // later elements still load.
                    if (!Nome.Equals( ""  ))
                    {
                        csiSostanza obj = (csiSostanza)component.getObject((int)csiComponent.csiType.Sostanza, 0);
                        if (!Object.Equals(obj, null))
                        {
                            obj.createDataRow();
                            obj.setDefault(); 
                            obj.Nome = Nome;
                            
                            component.addNewObject(obj);
                        }
                    }
                }
                catch { };
            }

            return true;
        }
    }
}
