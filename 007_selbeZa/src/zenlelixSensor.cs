/*
 * Describes a sensor with a name, an optional owning Device name and a Segnale chosen from the
 * signal names that init gathers into csiRTManager._ListofSignals. That one shared list supplies
 * both the default value and the grid's choices. Sensors built with the index constructor
 * therefore refresh it before Segnale is read.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static selbeZa.csiCodiciOggetto;

namespace selbeZa
{
    public class csiSensor : csiObject
    {
       

        public csiSensor(csiComponent component) : base(component, 0) { }
        public csiSensor(csiComponent component, int index) : base(component, index) { init(); }
       
        #region inherited
 
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
              // Rebuilds the signal name list stored in csiRTManager. Any sensor's init
              // refreshes it for all sensors.
              csiRTManager._ListofSignals =this.component.fillStringList(csiRTManager._ListofSignals, csiType_Signal, "Nome", true);

        }
        
        public override string objectName() { return "Sensor"; }
        public override string objectListName() { return "Sensors"; }
        public override int csiType() { return 376; }
        public override int getIcon(int mode) { return 463; }

        /// <summary>
        /// An empty Nome blocks insertion; other modes are not checked.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && this.Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
             return csiCheck.getTrue();
        }
 

        #endregion
        [Description("Nome del sensore"), Category("A) Generale")]
        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }
        /// <summary>
        /// When names are present, getCheckString gets the first one as its fallback. When the list
        /// is null or empty, the getter returns placeholder text and leaves the stored value alone.
        /// </summary>
        [Description("Segnale del sensore"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
        public string Segnale { get
        {
            if (!object.Equals(csiRTManager._ListofSignals, null) && csiRTManager._ListofSignals.Length > 0)
                return getCheckString("Segnale", csiRTManager._ListofSignals[0]);
            return "(non assegnato)";
            } set { setVar("Segnale", value); } }
        /// <summary>
        /// Plain text that is not matched against existing Device objects.
        /// </summary>
        [Description("Eventuale device a cui appartiene il sensore"), Category("A) Generale")]
        public string Device { get { return getVarS("Device"); } set { setVar("Device", value); } }

        #region TypeConverter
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Hands the grid the shared array, so the choices are whatever the most recent
                // sensor init loaded.
                if (context.PropertyDescriptor.Name.Equals("Segnale"))
                    return new StandardValuesCollection(csiRTManager._ListofSignals);


                return null;
            }
        }

        #endregion

    }
}
