/*
 * Defines the Device object, whose only value is Nome, kept in the object's variable store through
 * getVarS and setVar and shown under the general category. The index constructor runs init, while
 * the component-only constructor does not call it.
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
    public class csiDevice : csiObject
    {

        public csiDevice(csiComponent component) : base(component, 0) { }
        public csiDevice(csiComponent component, int index) : base(component, index) { init(); }
       
        #region inherited
 
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
           }
        
        public override string objectName() { return "Device"; }
        public override string objectListName() { return "Devices"; }
        public override int csiType() { return 377; }
        public override int getIcon(int mode) { return 463; }

        /// <summary>
        /// On insert an empty Nome is rejected with a message; a non-empty name, or any other mode,
        /// passes.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && this.Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
             return csiCheck.getTrue();
        }
 

        #endregion
        [Description("Nome del device"), Category("A) Generale")]
        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }

    }
}
