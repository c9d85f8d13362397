/*
 * Models an irrigation intake as a building element placed under the territory, with a piezometric
 * head H and a delivery flow Q. init looks up the territory object and caches it, and both getRif
 * overloads delegate to it for reference information, so they need init to have run. The intake
 * hides its Coordinate and Piano properties, uses a fixed icon and never rotates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiPresaIrrigua : csiBuildingElement
    {
        /// <summary>
        /// Stays null until init sets it; getRif reads it.
        /// </summary>
        csiTerritorio territorio=null;

        /// <summary>
        /// Does not call init, so territorio stays null with this overload.
        /// </summary>
        public csiPresaIrrigua(csiComponent component)
            : base(component)
        {
        }
        public csiPresaIrrigua(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Passing false skips init and leaves territorio unset.
        /// </summary>
        public csiPresaIrrigua(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }
        //-------------------------------------------------------------
        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(csiType(), "");
        }
        public override void init()
        {
            base.init();

            // Fetches territory object 1, matching the "1" in csiParentRelation, and casts it to
            // csiTerritorio.
            territorio = (csiTerritorio)component.getObject(enumTipoEntita.TERRITORIO, 1);

            // Runs after territorio is cached.
            updateLink();
        }
        /* Ritorna il nome dell'entità  senza il namespace */

        public override String objectName()
        {
            return "PresaIrrigua";
        }

        /* Ritorna il nome della lista dell'oggetto senza il namespace */
        public override String objectListName()
        {
            return "PreseIrrigue";
        }
        //-------------------------------------------------
        public override int csiType()
        {
            return enumTipoEntita.INF_PRESA_IRRIGAZIONE;
        }
        public override int csiParent()
        {
            return enumTipoEntita.TERRITORIO;
        }
        public override String[] csiParentRelation()
        {
            return new String[] { "$ID", "1" };
        }
        //-------------------------------------------------
        public override int getIcon(int mode)
        {
            return 465;
        }
        //-------------------------------------------------
        public override string getTooltip(csiDrawMode mode)
        {
            string str = "Presa " + Nome;
            return str;
        }
        //-------------------------------------------------
        public override string[] getHideProperties()
        {
            List<string> l = new List<string>(base.getHideProperties());
            l.AddRange(new string[] { "Coordinate", "Piano" });
            return l.ToArray();
        }

        //-------------------------------------------------
        public override double getRotZ()
        {
            return 0.0;
        }
        //-------------------------------------------------
        public override csiRifInfo getRif()
        {
            // Reference info comes from the territory rather than from the intake itself.
            return territorio.getChildRif();
        }
        //-------------------------------------------------
        public override csiRifInfo getRif(double x, double y)
        {
            // The point is passed straight to the territory, which resolves the reference info at
            // x, y.
            return territorio.getChildRif(x, y);
        }
        //-------------------------------------------------
        public override string getNewObjectName()
        {
            return "Crea presa";
        }
        //-------------------------------------------------
        public override void onBeforeGraphCreate(csiNewObjectRequest req)
        {
            if (req.ac.csiObj != null && (object)req.query != null)
            {
            }
        }
        //-------------------------------------------------
        public override Dictionary<string, csiActionCommand> getCommands()
        {

            Dictionary<string, csiActionCommand> dict = base.getCommands();
            // A null result from the base class is replaced with an empty dictionary, so callers
            // always receive one.
            if (object.Equals(dict,null))
                dict = new Dictionary<string, csiActionCommand>();

            return dict;
        }
        // -----------------------------
        [SdM(uSdM.m, uSdM.ft)]
        [FilterColor(true)]
        [Description("Altezza piezometrica di carico")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double H
        {
            set { setVar("H", value); }
            get { return getVarD("H"); }
        }

        /// <summary>
        /// Both unit entries are litri_min, so Q shows in litres per minute whatever the unit
        /// system.
        /// </summary>
        [SdM(uSdM.litri_min, uSdM.litri_min)]
        [FilterColor(true)]
        [Description("Portata di erogazione")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q
        {
            set { setVar("Q", value); }
            get { return getVarD("Q"); }
        }
    }
}
