/*
 * Presents building-wide statistics as one property-grid object backed by a csiEdiMod component.
 * update asks the component for wall and opening figures, restricted to the explored-data subset
 * when Selezione says so, and stores them as named variables. The count properties instead query
 * the component each time they are read and store the count through setVarI. The Aggiorna command
 * comes back through ExecuteAction to rerun update, and the nested converter turns Selezione into
 * a closed drop-down of the entries in _ListofSelezione.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiAnalisiEdificio : csiObject
    {
        public const string catGenerale = "A) Generale";
        /// <summary>
        /// Typed view of the owning component. Each constructor casts it, so passing a component
        /// that is not a csiEdiMod throws InvalidCastException at construction.
        /// </summary>
        private csiEdiMod _component;
        /// <summary>
        /// Entry 0 is the default for Selezione and entry 1 makes update work on the explored-data
        /// subset. The same static array feeds the drop-down converter, so changing it changes
        /// both.
        /// </summary>
        public static string[] _ListofSelezione = { "Tutti gli elementi", "Esplora dati" };

        /// <summary>
        /// Uses index 0 and never calls init, so no statistics are computed until update runs.
        /// </summary>
        public csiAnalisiEdificio(csiComponent component) : base(component, 0)
        {
            this._component = (csiEdiMod)component;
        }

        public csiAnalisiEdificio(csiComponent component, int index) : base(component, index)
        {
            this._component = (csiEdiMod)component;
            this.init();
        }

        /// <summary>
        /// With bInit false the object is built without calling init, so update does not run
        /// either.
        /// </summary>
        public csiAnalisiEdificio(csiComponent component, int index, bool bInit) : base(component, index)
        {
            this._component = (csiEdiMod)component;
            if (bInit)
                this.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        /// <summary>
        /// update runs after base.init so the base object is set up before the statistic variables
        /// are written.
        /// </summary>
        public override void init()
        {
            base.init();
            this.update();
        }

        public override string objectName() { return "AnalisiEdificio"; }
        public override int csiType() { return 3202; }
        public override bool isSingle() { return true; }
        public override int getIcon(int mode) { return 1191; }

        /// <summary>
        /// Expects a four-element array: opening count, then wall length, area and volume. The
        /// three measures are rounded to 2 decimals, e.g. 12.3456 becomes 12.35, while the int cast
        /// truncates the count, e.g. 3.9 becomes 3.
        /// </summary>
        public void update()
        {
            // The flag is true only when Selezione equals the second list entry exactly, so any
            // other stored text is treated as the whole building.
            double[] statisticheEdificio = this._component.calcStatisticheEdificio(this.Selezione.Equals(_ListofSelezione[1]));
            this.setVarI("NumAperture", (int)statisticheEdificio[0]);
            this.setVar("LenMurature", Math.Round(statisticheEdificio[1], 2));
            this.setVar("SupMurature", Math.Round(statisticheEdificio[2], 2));
            this.setVar("VolMurature", Math.Round(statisticheEdificio[3], 2));
        }

        /// <summary>
        /// Builds a new dictionary on each call, keyed by title, so ExecuteAction can map an action
        /// number back to a title.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dictionary = new Dictionary<string, csiActionCommand>();
            csiActionCommand csiactionCommand1 = new csiActionCommand(this.component, this);
            // Count is 0 at this point, so the refresh command gets number 1.
            csiactionCommand1.cmd = dictionary.Count + 1;
            // Only this command sets bSend2obj, which routes it to this object's ExecuteAction.
            csiactionCommand1.bSend2obj = true;
            csiactionCommand1.ot_type = this.csiType();
            csiactionCommand1.title = "Aggiorna";
            csiactionCommand1.icon = 1087;
            csiactionCommand1.bDataEditView = true;
            dictionary.Add(csiactionCommand1.title, csiactionCommand1);
            csiActionCommand csiactionCommand2 = new csiActionCommand(this.component, this);
            // The explorer command takes the fixed number 62 and does not set bSend2obj.
            csiactionCommand2.cmd = 62;
            csiactionCommand2.ot_type = this.csiType();
            csiactionCommand2.title = "Esplora dati";
            csiactionCommand2.icon = 320;
            csiactionCommand2.bDataEditView = true;
            dictionary.Add(csiactionCommand2.title, csiactionCommand2);
            return dictionary;
        }

        [Category("A) Generale")]
        [Description("Seleziona tutto l'edificio o una parte di esso")]
        [TypeConverter(typeof(objStringConverter))]
        public string Selezione
        {
            // Passes the first list entry as the fallback value for the stored selection.
            get { return this.getCheckString("Selezione", _ListofSelezione[0]); }
            set { this.setVar("Selezione", (object)value); }
        }

        [Category("S) Statistiche")]
        [DisplayName("Numero di piani")]
        [Description("Numero di piani")]
        public int NumPiani { get { return this.setVarI("NumPiani", this.component.getDataCount(400)); } }

        [Category("S) Statistiche")]
        [DisplayName("Numero di unità")]
        [Description("Numero di unità immobiliari")]
        public double NumUnita { get { return (double)this.setVarI("NumPiani", this.component.getDataCount(406)); } }

        [Category("S) Statistiche")]
        [DisplayName("Numero di vani")]
        [Description("Numero di vani")]
        public int NumVani { get { return this.setVarI("NumPiani", this.component.getDataCount(407)); } }

        [Category("S) Statistiche")]
        [DisplayName("Numero di caloriferi")]
        [Description("Numero di caloriferi")]
        public double NumCaloriferi { get { return (double)this.setVarI("NumCaloriferi", this.component.getDataCount(535)); } }

        [Category("S) Statistiche")]
        [DisplayName("Numero di pannelli radianti")]
        [Description("Numero di pannelli radianti")]
        public double NumPannelliRadianti { get { return (double)this.setVarI("NumPannelliRadianti", this.component.getDataCount(552)); } }

        [Category("S) Statistiche")]
        [Description("Numero di aperture")]
        [Json(true)]
        [DisplayName("Aperture")]
        public int NumAperture { get { return this.getVarI("NumAperture"); } }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Category("S) Statistiche")]
        [Description("Lunghezza dei muri")]
        [Json(true)]
        [DisplayName("Lunghezza muri")]
        public double lenMurature { get { return this.getVarD("lenMurature"); } }

        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [Category("S) Statistiche")]
        [Description("Superficie dei muri")]
        [Json(true)]
        [DisplayName("Superficie muri")]
        public double supMurature { get { return this.getVarD("supMurature"); } }

        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [Category("S) Statistiche")]
        [Description("Volume dei muri")]
        [Json(true)]
        [DisplayName("Volume muri")]
        public double volMurature { get { return this.getVarD("volMurature"); } }

        /// <summary>
        /// The base handler runs first and wins when it reports the action as handled. Otherwise
        /// the action number is matched to a command title, and Aggiorna reruns update; this path
        /// returns false even after updating.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            if (base.ExecuteAction(sender, action, param1, param2, param3))
                return true;
            else
            {
                // Rebuilds the command dictionary so the key lookup uses the same titles and
                // numbers as getCommands.
                string commandKey = component.getCommandKey(getCommands(), action);
                if (commandKey.Equals("Aggiorna"))
                {
                    this.update();
                }

                return false;
            }
        }

        /// <summary>
        /// Leaves every edited value unchanged.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            return value;
        }

        /// <summary>
        /// Restricts Selezione to a fixed, exclusive list of choices in the property grid.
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

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Supplies the list only for the Selezione property; any other property gets null
                // and so no value list.
                if (context.PropertyDescriptor.Name == "Selezione")
                    return new TypeConverter.StandardValuesCollection(csiAnalisiEdificio._ListofSelezione);
                else
                    return (TypeConverter.StandardValuesCollection)null;
            }

            public objStringConverter()
            {
            }
        }
    }
}
