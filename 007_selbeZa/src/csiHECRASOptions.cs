/*
 * Defines a single-instance options object of type 1202 for the HEC-RAS model, which shows icon 35
 * and offers no commands. Its setDefault and init only defer to csiObject, so all of its state is
 * kept by the base class.
 */
using csiDataLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiHECRASOptions : csiObject
    {


        private const string catGeneral = "A) General";
        private const string catRainfallRunoff = "A.1) Rainfall/Runoff";
        private const string catRoutingModel = "A.2) Routing model";
        private const string catInfiltrationModel = "A.3) Infiltration model";
        private const string catMiscellaneous = "A.4) Miscellaneous";
        private const string catDates = "B) Dates";
        private const string catTimes = "C) Time Steps";

        private const string catDynamic = "K) Dynamic Wave";
        private const string catFile = "L) Interface files";
        private const string catReporting = "R) Reporting";

        /// <summary>
        /// The one-argument constructor skips init; the indexed form always runs it, and the
        /// three-argument form runs it only when bInit is true.
        /// </summary>
        public csiHECRASOptions(csiComponent component) : base(component)
        {

        }
        public csiHECRASOptions(csiComponent component, int index) : base(component, index) { init(); }
        public csiHECRASOptions(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();

        }
        public override void init()
        {
            base.init();
        }
        /// <summary>
        /// Returns a new empty dictionary, so the object contributes no menu commands and any
        /// command lookup against it finds no key.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dict = new Dictionary<string, csiActionCommand>();

            return dict;
        }
        public override string objectName()
        {
            return "HECRASOptions";
        }
        public override int csiType()
        {
            return 1202;
        }

        public override int getIcon(int mode)
        {
            return 35;
        }
        public override Boolean isSingle()
        {
            return true;
        }
        /// <summary>
        /// Every action ends here with false, and nothing is passed on to the base class.
        /// </summary>
        public override Boolean ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string readkey = component.getCommandKey(getCommands(), action);

            return false;
        }

        /// <summary>
        /// Declares its value list as supported and exclusive, yet GetStandardValues returns null,
        /// so it supplies no entries.
        /// </summary>
        private class objStringConverter : StringConverter

        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return null;
            }
        }
    }
}
