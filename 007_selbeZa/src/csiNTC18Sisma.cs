/*
 * Holds the seismic input for one object of the component: site position, altitude, seismic zone,
 * soil and topography categories, and peak ground accelerations in g for the SLV and SLD limit
 * states. Every value lives in a named variable of the base csiObject and is read and written
 * through getVarD, getCheckString and setVar. update copies position and altitude from the
 * component's site when one exists and sets Cu and CSP to 1 when they are zero. It then loads
 * topography, soil and acceleration into the shared Sisma object and calls calc, first for SLV and
 * then for SLD. init runs update, and ExecuteAction runs it again and refreshes the view when a
 * property that shapes the spectrum changes.
 */
using System;
using csiParameter;
using System.ComponentModel;
using selbeZa;
using NTC18;

namespace selbeZa
{
    public class csiNTC18Sisma : csiObject
    {
        /// <summary>
        /// Category names group the properties in the property grid; the leading letters keep the
        /// groups in this order when categories are sorted alphabetically.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catSLV = "B) SLV (Pvr=10%)";
        public const string catRib = "B.1) Ribaltamento";
        public const string catStab = "B.2) Stabilità";
        public const string catSLD = "C) SLD (Pvr=63%)";

        public static string[] _ListofCombinazioni = null;

        /// <summary>
        /// Fixed choices for ZonaS; the first entry is the fallback that the ZonaS getter passes to
        /// getCheckString.
        /// </summary>
        public static string[] _ListofZonaSismica
                = new string[] { "1", "2", "2A", "2B", "3", "3A", "3B", "3S", "4" };

        /// <summary>
        /// Unlike the other two constructors, this one never calls init, so update does not run and
        /// the site values are not copied.
        /// </summary>
        public csiNTC18Sisma(csiComponent component) : base(component) { }

        public csiNTC18Sisma(csiComponent component, int index) : base(component, index) { init(); }

        public csiNTC18Sisma(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void setDefault()
        {
            base.setDefault();
        }

        /// <summary>
        /// update is virtual, so this call runs the override of a derived class, such as the wall
        /// variant, instead of the spectrum code below.
        /// </summary>
        public override void init()
        {
            base.init();
            update();
        }

        /// <summary>
        /// Makes the grid show a closed drop-down list, because GetStandardValuesExclusive returns
        /// true. The list is chosen by property name; any other name gets null, which means no
        /// list.
        /// </summary>
        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Matching is on the exact property name, so renaming Suolo, Topografia or ZonaS
                // without changing these strings removes its drop-down.
                if (context.PropertyDescriptor.Name.Equals("Suolo"))
                    return new TypeConverter.StandardValuesCollection(Sisma._ListofCatSuolo);
                if (context.PropertyDescriptor.Name.Equals("Topografia"))
                    return new TypeConverter.StandardValuesCollection(Sisma._ListofTopografia);
                if (context.PropertyDescriptor.Name.Equals("ZonaS"))
                    return new TypeConverter.StandardValuesCollection(_ListofZonaSismica);
                return null;
            }
        }

        public override string objectName() { return "NTC18Sisma"; }
        /// <summary>
        /// csiType is the numeric key other code uses to find objects of this kind, for example
        /// component.getObject(csiType()) in csiPilastro.
        /// </summary>
        public override int csiType() { return 3114; }
        public override int getIcon(int mode) { return 1146; }
        public override bool isSingle() { return true; }

        // Ricalcola Spettro
        public virtual void update()
        {
            // The site is read again on every update. When there is none, Lat, Lng and Altitudine
            // keep whatever was stored before.
            csiSito sito = (csiSito)component.getSito();
            if (sito != null)
            {
                setVar("Lat", sito.PosizioneGeo.lat);
                setVar("Lng", sito.PosizioneGeo.lon);
                Altitudine = sito.Altitudine;
            }

            // Zero is treated as unset, so a new object gets Cu = 1.0 and CSP = 1.0. Neither value
            // is passed to Sisma here.
            if (Cu == 0) Cu = 1.0;
            if (CSP == 0) CSP = 1.0;

            // calcolo spettro SLV
            Sisma.topografia = Topografia;
            Sisma.suolo = Suolo;
            // The property is in units of g and Sisma takes m/s^2, for example 0.25 g × 9.81 =
            // 2.4525 m/s^2.
            Sisma.ag = ag_g_SLV * 9.81; // in m/s^2
            Sisma.calc();

            // calcolo spettro SLD
            Sisma.ag = ag_g_SLD * 9.81; // in m/s^2
            Sisma.calc();
        }

        /// <summary>
        /// Exports the accelerations under the group name "Sisma", already converted to m/s^2, so
        /// callers get SI values rather than the g values shown in the grid.
        /// </summary>
        public override ParametersList getParameters()
        {
            ParametersList pl = new ParametersList("Sisma");

            pl.set("ag_SLV", this.ag_g_SLV * 9.81); // in m/s^2

            pl.set("ag_SLD", this.ag_g_SLD * 9.81); // in m/s^2

            return pl;
        }

        /// <summary>
        /// Editable in the grid, but update overwrites it with the site latitude whenever a site
        /// exists.
        /// </summary>
        [DisplayName("Latitudine"), Description("Latitudine")]
        [Category(catGenerale)]
        public double Lat
        {
            get { return getVarD("Lat"); }
            set { setVar("Lat", value); }
        }

        [DisplayName("Longitudine"), Description("Longitudine")]
        [Category(catGenerale)]
        public double Lng
        {
            get { return getVarD("Lng"); }
            set { setVar("Lng", value); }
        }

        [Description("Altitudine s.l.m.")]
        [Category(catGenerale)]
        public double Altitudine
        {
            get { return getVarD("Altitudine"); }
            set { setVar("Altitudine", value); }
        }

        [DisplayName("Zona sismica"), Description("Zona sismica")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string ZonaS
        {
            // getCheckString is given the first zone as its fallback.
            get { return this.getCheckString
                        ("ZonaS", _ListofZonaSismica[0]); }
            set { setVar("ZonaS", value); }
        }

        [DisplayName("Categoria suolo"), Description("Categoria suolo")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Suolo
        {
            get
            {
                return getCheckString
                        ("Suolo", Sisma._ListofCatSuolo[0]);
            }
            set { setVar("Suolo", value); }
        }

        [Description("Topografia")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Topografia
        {
            get
            {
                return getCheckString
                        ("Topografia", Sisma._ListofTopografia[0]);
            }
            set { setVar("Topografia", value); }
        }

        /// <summary>
        /// Entered in g; it is multiplied by 9.81 only when it is passed to Sisma or exported.
        /// </summary>
        [Decimal(4), Position(-1, 1, -1)]
        [DisplayName("ag(g)"), Description("accelerazione orizzontale massima")]
        [Category(catSLV)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ag_g_SLV
        {
            get { return this.getVarD("ag_g_SLV"); }
            set { this.setVar("ag_g_SLV", value); }
        }

        [Decimal(4), Position(-1, 1, -1)]
        [DisplayName("ag(g)"), Description("accelerazione orizzontale massima")]
        [Category(catSLD)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ag_g_SLD
        {
            get { return this.getVarD("ag_g_SLD"); }
            set { this.setVar("ag_g_SLD", value); }
        }

        [DisplayName("Fo"), Description("fattore massimo di amplificazione spettro")]
        [Category(catSLV)]
        public double Fo_SLV
        {
            get { return this.getVarD("Fo_SLV"); }
            set { this.setVar("Fo_SLV", value); }
        }

        [DisplayName("Tc"), Description("Periodo di inizio a velocità costante")]
        [Category(catSLV)]
        public double Tc_SLV
        {
            get { return this.getVarD("Tc_SLV"); }
            set { this.setVar("Tc_SLV", value); }
        }

        [DisplayName("Fo"), Description("fattore massimo di amplificazione spettro")]
        [Category(catSLD)]
        public double Fo_SLD
        {
            get { return this.getVarD("Fo_SLD"); }
            set { this.setVar("Fo_SLD", value); }
        }

        [DisplayName("Tc"), Description("Periodo di inizio a velocità costante")]
        [Category(catSLD)]
        public double Tc_SLD
        {
            get { return this.getVarD("Tc_SLD"); }
            set { this.setVar("Tc_SLD", value); }
        }

        [DisplayName("Vita nominale"), Description("Vita nominale della costruzione")]
        [Category(catGenerale)]
        public double VN
        {
            get { return this.getVarD("VN"); }
            set { this.setVar("VN", value); }
        }

        [DisplayName("Coeff.uso"), Description("Coefficiente d'uso della costruzione")]
        [Category(catGenerale)]
        public double Cu
        {
            get { return this.getVarD("Cu"); }
            set { this.setVar("Cu", value); }
        }

        [DisplayName("CSP"), Description("Coeff.Incremento/decremento spettro di progetto")]
        [Category(catGenerale)]
        public double CSP
        {
            get { return this.getVarD("CSP"); }
            set { this.setVar("CSP", value); }
        }

        /// <summary>
        /// Action 99 carries the changed property name in param3, so param3 must not be null for
        /// that action. The prefix "ag" also matches ag_g_SLV and ag_g_SLD. sender must implement
        /// IEdsView, or the cast throws InvalidCastException.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            if (action == 99)
            {
                if (param3.StartsWith("ag_g") || param3.StartsWith("ag") || param3.StartsWith("Fo") ||
                    param3.Equals("Suolo") || param3.Equals("Topografia"))
                {
                    update();
                    ((IEdsView)sender).RefreshView();
                }
            }

            // Returns false whether or not the action was handled.
            return false;
        }
    }
}
