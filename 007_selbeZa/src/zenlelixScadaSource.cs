/*
 * Describes a live data source with a name, a protocol type limited to the MQTT and OPC entries of
 * _ListofTipo, a free description and a connection string, all held in the object's variable
 * store. getCheck requires a name on insert, and the nested converter hands the protocol list to
 * the property grid.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace selbeZa
{
    public class csiScadaSource : csiObject
    {
       public static string[] _ListofTipo = new string[]{"MQTT", "OPC"};
    
        public csiScadaSource(csiComponent component) : base(component, 0) { }
        public csiScadaSource(csiComponent component, int index) : base(component, index) { init(); }
       
        #region inherited
 
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
           }
        
        public override string objectName() { return "ScadaSource"; }
        public override string objectListName() { return "ScadaSources"; }
        public override int csiType() { return 614; }
        public override int getIcon(int mode) { return 463; }

        /// <summary>
        /// Only insert is checked: a blank Nome there returns a failing csiCheck with a message,
        /// and every other case passes.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && this.Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
             return csiCheck.getTrue();
        }
        #endregion
        [Description("Nome della sorgente dati live"), Category("A) Generale")]
        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }
        /// <summary>
        /// getCheckString is given MQTT, the first list entry, as its fallback value.
        /// </summary>
        [Description("Tipo di protocollo"), Category("A) Generale"),TypeConverter(typeof(objStringConverter))]
        public string Tipo { get { return getCheckString("Tipo", _ListofTipo[0]); } set { setVar("Tipo", value); } }
        [Description("Indica il significato della sorgente dati"), Category("A) Generale")]
        public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
        /// <summary>
        /// Stored as entered; this class checks no format.
        /// </summary>
        [Description("Stringa di connessione per il collegamento"), Category("A) Generale")]
        public string Connessione { get { return getVarS("Connessione"); } set { setVar("Connessione", value); } }

          #region TypeConverter
        /// <summary>
        /// Bound only to Tipo. Because GetStandardValuesExclusive returns true, the grid offers
        /// only the listed protocols, and any other property name yields null.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
      
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
               return new StandardValuesCollection(_ListofTipo);

                return null;
            }
         }

        #endregion
   }
}
