/*
 * Defines a hydraulic-model component. It registers six object kinds (project, river, reach,
 * station, junction and options) and maps their numeric type codes to constructors in getObject.
 * It exposes the type-1203 project as both the main object and the result of getProject.
 * registerObjects must run before the data set is used: it registers the prototypes, wires each
 * non-null subcomponent to this component, then creates the data set and resets the warnings. On
 * load, the project (1203) and options (1202) types go through checkSingleObj before the modified
 * flag is cleared.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{

    #region progetti modelli idraulici

    // HECRAS
    public class csiHECRAS : csiComponent
    {
        private csiTerritorio territorio = null;
        private csiHECRASProject project = null;
        public csiHECRAS(string path) : base(path, "") { }
        public override void registerObjects() { base.registerObjects(); registerObject(new csiHECRASProject(this)); registerObject(new csiHECRASRiver(this)); registerObject(new csiHECRASReach(this));
            registerObject(new csiHecRasStation(this));
            registerObject(new csiHecRasJunction(this));
            registerObject(new csiHECRASOptions(this)); 
            // The wizard data is dropped whenever objects are re-registered, so any wizard state
            // from an earlier registration does not survive.
            if (!Object.Equals(wizardData, null)) wizardData = null;
            foreach (ISubComponent subc in subComponents)
            {
                if (!Object.Equals(subc, null))
                {
                    subc.setComponent(this);
                    subc.registerObjects();
                }
            }
            // The data set is created only after every prototype, including those of the
            // subcomponents, has been registered.
            createDataSet(); warnings = new List<csiObjectMsgLink>(); }
        public override int getRootImage() { return 177; }
        public override csiObject getObject(int ot_type, int index, bool bInit)
        {
            csiObject o = null;
            switch (ot_type)
            {

                case 1203: o = new csiHECRASProject(this, index); break;
                case 1204: o = new csiHECRASRiver(this, index); break;
                case 1205: o = new csiHECRASReach(this, index); break;
                case 1206: o = new csiHecRasStation(this, index); break;
                case 1201: o = new csiHecRasJunction(this, index); break;
                case 1202: o = new csiHECRASOptions(this, index); break;


                // Codes not listed above fall through to the base component.
                default: o = base.getObject(ot_type, index, bInit); break;
            }
            // Every non-null object, whether built here or by the base fallback, gets its data row
            // before it is returned; a null from the base is passed through unchanged.
            if (!Object.Equals(o, null)) o.createDataRow();

            return o;
        }

        public override string getVersion() { return "1.0.1"; }
        public override string getInfo() { return "HECRAS"; }
        public override int getCodeApp() { return 110; }
        public override string getDriverName() { return "HECRAS"; }
        #region command
        public override void ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            csiActionCommand cmd = new csiActionCommand(this, sender);
            switch (action)
            {

                default: base.ExecuteAction(sender, action, param1, param2, param3); break;
            }
        }
        #endregion
        public override void onLoad(bool bNew)
        {
            base.onLoad(bNew);
            checkSingleObj(1203);
            checkSingleObj(1202);
          

            // Cleared last so that the load, including the two single-object checks, leaves the
            // model unmodified.
            setModified(false);
        }

        public override csiObject getMainObject() { return getObject(1203, 1); }
        public csiHECRASProject getProject() { return (csiHECRASProject)getObject(1203, 1); }

    }
    #endregion
}
