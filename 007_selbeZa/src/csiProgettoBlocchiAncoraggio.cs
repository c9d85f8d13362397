/*
 * Holds the design parameters for anchor blocks as one record of type 5061, since isSingle returns
 * true. These are the safety factors for sliding and overturning, the bearing coefficient and the
 * allowable concrete stress. init puts 1.3, 1.5 and 3 into the three factors when they read 0 and
 * keeps any nonzero value. getCommands adds two data-edit commands to the base set, for object
 * types 911 and 140.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using selbeZa;

namespace selbeZa
{
    public class csiProgettoBlocchiAncoraggio : csiObject
    {
        public const String catGenerale = "A) Generale";

        public csiProgettoBlocchiAncoraggio(csiComponent component)
            : base(component, 0)
        { }

        public csiProgettoBlocchiAncoraggio(csiComponent component, int index)
            : base(component, index)
        { }

        /// <summary>
        /// Runs init, and so fills in the default factors, only when bInit is true.
        /// </summary>
        public csiProgettoBlocchiAncoraggio(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            // A value of 0 counts as unset. For example, a stored FSs of 0 becomes 1.3 while a
            // stored 2 stays, so a factor of exactly 0 cannot survive init.
            base.init();
            if (FSs == 0) FSs = 1.3;
            if (FSr == 0) FSr = 1.5;
            if (etaQlim == 0) etaQlim = 3;
        }

        public override string objectName()
        { return "ProgettoBlocchiAncoraggio"; }


        public override int csiType()
        { return 5061; }

        public override bool isSingle()
        { return true; }

        public override int getIcon(int mode)
        {
            return 1037;
        }

        #region Normative

        /// <summary>
        /// A null from the base is replaced by an empty dictionary. Entries are keyed by title, so
        /// Dictionary.Add throws if the base already holds either title.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> iface = base.getCommands();
            if (object.Equals(iface, null))
            {
                iface = new Dictionary<string, csiActionCommand>();
            }
            // v558.6c: Parametri progettazione blocchi ancoraggio
            csiActionCommand cmdc = new csiActionCommand(component, this);
            cmdc.cmd = 6;
            cmdc.ot_type = 911;
            cmdc.objID = 1;
            cmdc.title = "Calcestruzzo";
            cmdc.icon = 35;
            cmdc.bDataEditView = true;
            iface.Add(cmdc.title, cmdc);
            // v559.10c: Combinazioni di carico
            cmdc = new csiActionCommand(component, this);
            cmdc.cmd = 6;
            cmdc.ot_type = 140;
            cmdc.objID = 1;
            cmdc.title = "Combinazione di carico";
            cmdc.icon = 35;
            cmdc.bDataEditView = true;
            iface.Add(cmdc.title, cmdc);

            return iface;
        }
        #endregion

    #region proprietà DataTable

    [DisplayName("Fattore sicurezza scorrimento")]
        [Description("Fattore di sicurezza allo scorrimento")]
        [Category(catGenerale)]
        public double FSs { get { return getVarD("FSs"); } set { setVar("FSs", value); } }

        [DisplayName("Fattore sicurezza ribaltamento")]
        [Description("Fattore di sicurezza al ribaltamento")]
        [Category(catGenerale)]
        public double FSr { get { return getVarD("FSr"); } set { setVar("FSr", value); } }

        [DisplayName("Coeff. sicurezza portanza")]
        [Description("Coefficiente di sicurezza alla portanza")]
        [Category(catGenerale)]
        public double etaQlim { get { return getVarD("etaQlim"); } set { setVar("etaQlim", value); } }



        /// <summary>
        /// Gets no default in init and is shown in N/mm² as given by the SdM attribute.
        /// </summary>
        [SdM(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Sigma amm cls")]
        [Description("Sigma ammissibile del calcestruzzo")]
        [Category(catGenerale)]
        public double sigmac_amm { get { return getVarD("sigmac_amm"); } set { setVar("sigmac_amm", value); } }

        #endregion
    }
}
