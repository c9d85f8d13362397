/*
 * Holds the seismic input data for a component as named variables read through getVarD and
 * getCheckString and written through setVar, and shows them in a property grid grouped by
 * category. csiNTC18Sisma stores accelerations in g and spectrum factors per limit state, and
 * passes soil, topography and acceleration in m/s² to the shared static NTC18.Sisma before each
 * calc call. csiNTC18SismaMuri extends this by running calc once per beta coefficient and storing
 * the rounded Kh and Kv results as read-only properties. csiNTC18SismaEdificio exports only the
 * SLV acceleration. csiNTC18StatiLimite holds the material safety factors and the crack-check
 * choices. Because NTC18.Sisma is shared static state, each calc must follow the setting of every
 * input it reads.
 */
using System;

using System.ComponentModel;


using static selbeZa.csiParameter;

namespace selbeZa
{
    public class csiNTC18Sisma:csiObject
    {
        [Position(-1, 1, -1)]
        [DecimalAttribute(4)]
        [DisplayName("ag(g)"), Description("accelerazione orizzontale massima"), Category("B) SLV (Pvr=10%)"), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double ag_g_SLV
        {
            get { return getVarD("ag_g_SLV"); }
            set { setVar("ag_g_SLV", value); }
        }

        [DecimalAttribute(4)]
        [DisplayName("ag(g)"), Description("accelerazione orizzontale massima"), Category("C) SLD (Pvr=63%)"),
            Position(-1, 1, -1), TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double ag_g_SLD
        {
            get { return getVarD("ag_g_SLD"); }
            set { setVar("ag_g_SLD", value); }
        }

        [DisplayName("Fo"), Description("fattore massimo di amplificazione spettro"), Category("B) SLV (Pvr=10%)")]
        public double Fo_SLV
        {
            get { return getVarD("Fo_SLV"); }
            set { setVar("Fo_SLV", value); }
        }

        [DisplayName("Tc"), Description("Periodo di inizio a velocità costante"), Category("B) SLV (Pvr=10%)")]
        public double Tc_SLV
        {
            get { return getVarD("Tc_SLV"); }
            set { setVar("Tc_SLV", value); }
        }

        [DisplayName("Fo"), Description("fattore massimo di amplificazione spettro"), Category("C) SLD (Pvr=63%)")]
        public double Fo_SLD
        {
            get { return getVarD("Fo_SLD"); }
            set { setVar("Fo_SLD", value); }
        }

        [DisplayName("Tc"), Description("Periodo di inizio a velocità costante"), Category("C) SLD (Pvr=63%)")]
        public double Tc_SLD
        {
            get { return getVarD("Tc_SLD"); }
            set { setVar("Tc_SLD", value); }
        }

        [DisplayName("Vita nominale"), Description("Vita nominale della costruzione"), Category("A) Generale")]
        public double VN
        {
            get { return getVarD("VN"); }
            set { setVar("VN", value); }
        }

        [DisplayName("Coeff.uso"), Description("Coefficiente d'uso della costruzione"), Category("A) Generale")]
        public double Cu
        {
            get { return getVarD("Cu"); }
            set { setVar("Cu", value); }
        }

        [DisplayName("CSP"), Description("Coeff.Incremento/decremento spettro di progetto"), Category("A) Generale")]
        public double CSP
        {
            get { return getVarD("CSP"); }
            set { setVar("CSP", value); }
        }

        [DisplayName("Latitudine"), Description("Latitudine"), Category(catGenerale)]
        public double Lat
        {
            get { return getVarD("Lat"); }
            set { setVar("Lat", value); }
        }

        [DisplayName("Longitudine"), Description("Longitudine"), Category(catGenerale)]
        public double Lng
        {
            get { return getVarD("Lng"); }
            set { setVar("Lng", value); }
        }

        [Description("Altitudine s.l.m."), Category(catGenerale)]
        public double Altitudine
        {
            get { return getVarD("Altitudine"); }
            set { setVar("Altitudine", value); }
        }

        /// <summary>
        /// Nothing shown in these classes reads or assigns this list.
        /// </summary>
        public static string[] _ListofCombinazioni = null;

        [Description("Zona sismica"), Category(catGenerale), DisplayName("Zona sismica"), TypeConverterAttribute(typeof(objStringConverter))]
        public string ZonaS
        {
            // Passes the first zone in _ListofZonaSismica as the default to getCheckString.
            get { return getCheckString("ZonaS", _ListofZonaSismica[0]); }
            set { setVar("ZonaS", value); }
        }
        public string[] ListofZonaSismica()
        {
            return _ListofZonaSismica;
        }
        /// <summary>
        /// Static, so every instance and the converter below share this one list of zone labels.
        /// </summary>
        public static string[] _ListofZonaSismica = new string[] { "1", "2", "2A", "2B", "3", "3A", "3B", "3S", "4" };

        [Description("Categoria suolo"), Category(catGenerale), DisplayName("Categoria suolo"), TypeConverterAttribute(typeof(objStringConverter))]
        public string Suolo
        {
            get { return getCheckString("Suolo", NTC18.Sisma._ListofCatSuolo[0]); }
            set { setVar("Suolo", value); }
        }

        [Description("Topografia"), Category(catGenerale), TypeConverterAttribute(typeof(objStringConverter))]
        public string Topografia
        {
            get { return getCheckString("Topografia", NTC18.Sisma._ListofTopografia[0]); }
            set { setVar("Topografia", value); }
        }

        /// <summary>
        /// Constants can be used in the Category attributes above even though they are declared
        /// later, because attribute arguments only need compile-time constants.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catSLV = "B) SLV (Pvr=10%)";
        public const string catRib = "B.1) Ribaltamento";
        public const string catStab = "B.2) Stabilità";
        public const string catSLD = "C) SLD (Pvr=63%)";

        /// <summary>
        /// Makes the grid show a closed drop-down: Exclusive returning true means only listed
        /// values can be picked. The list is chosen by the name of the property being edited.
        /// </summary>
        public class objStringConverter : StringConverter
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
                // Any property not named here gets null, so no drop-down list.
                if (context.PropertyDescriptor.Name.Equals("Suolo")) return new StandardValuesCollection(NTC18.Sisma._ListofCatSuolo);
                else
                    if (context.PropertyDescriptor.Name.Equals("Topografia")) return new StandardValuesCollection(NTC18.Sisma._ListofTopografia);
                else
                        if (context.PropertyDescriptor.Name.Equals("ZonaS")) return new StandardValuesCollection(_ListofZonaSismica);
                else
                    return null;
            }
        }

        /// <summary>
        /// Unlike the other two constructors, this one never calls init, so update does not run.
        /// </summary>
        public csiNTC18Sisma(csiComponent component)
            : base(component, 0)
        {
        }

        /// <summary>
        /// Calls init right away, which also runs update.
        /// </summary>
        public csiNTC18Sisma(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// bInit lets a caller build the object without running init and update, for example before
        /// its data is loaded.
        /// </summary>
        public csiNTC18Sisma(csiComponent component, int index, bool bInit)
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
            // update runs after base.init, so it works on values that base.init has already set
            // up.
            base.init();
            update();
        }

        public override string objectName() { return "NTC18Sisma"; }
        public override int csiType() { return 3114; }
        public override int getIcon(int mode) { return 1146; }
        /// <summary>
        /// Reports that the component keeps a single instance of this object.
        /// </summary>
        public override bool isSingle() { return true; }


        public virtual void update()
        {
            // When the component has a site, its coordinates and altitude replace the stored
            // values. When getSito returns null, the stored values are kept.
            csiSito sito = component.getSito();
            if (sito != null)
            {
                setVar("Lat", sito.PosizioneGeo.lat);
                setVar("Lng", sito.PosizioneGeo.lon);
                Altitudine = sito.Altitudine;
            }

            // A stored zero becomes a neutral 1, which covers a freshly created record whose
            // coefficients were never set.
            if (Cu == 0) Cu = 1;
            if (CSP == 0) CSP = 1;

            // Inputs go to the shared static NTC18.Sisma before calc. Then ag is set again for SLD
            // and calc runs a second time, so after this method the static object holds the SLD
            // results.
            NTC18.Sisma.topografia = Topografia;
            NTC18.Sisma.suolo = Suolo;
            // ag is stored in g. Multiplying by 9.81 gives m/s², so 0.25 g becomes 2.4525.
            NTC18.Sisma.ag = ag_g_SLV * 9.81;
            NTC18.Sisma.calc();

            NTC18.Sisma.ag = ag_g_SLD * 9.81;
            NTC18.Sisma.calc();
        }

        public override csiParameter.ParametersList getParameters()
        {
            // Exports only the two accelerations, in m/s², under the list name "Sisma".
            var p = new ParametersList("Sisma");
            p.set("ag_SLV", ag_g_SLV * 9.81);
            p.set("ag_SLD", ag_g_SLD * 9.81);

            return p;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Action 99 carries the name of a changed property in param3. When it is an
            // acceleration, spectrum factor, soil or topography field, the values are recomputed
            // and the sending view, which must be an IEdsView, is refreshed. The method always
            // returns false.
            if (action == 99)
                if (param3.StartsWith("ag_g") || param3.StartsWith("ag") || param3.StartsWith("Fo") || (param3.Equals("Suolo")) || param3.Equals("Topografia"))
                {
                    update();
                    ((IEdsView)sender).RefreshView();
                }
            return false;
        }
    }


    /// <summary>
    /// Retaining-wall variant that turns the spectrum into seismic coefficients Kh and Kv for the
    /// SLV, overturning, stability and SLD cases. Every one of them is recomputed in update.
    /// </summary>
    public class csiNTC18SismaMuri : csiNTC18Sisma
    {
        public static string[] _ListofBetaSLV = new string[] { "0.38", "1" };
        public static string[] _ListofBetaSLD = new string[] { "0.47", "1" };

        /// <summary>
        /// This nested converter hides the base one by name. The Beta properties in this class use
        /// it, while the inherited properties keep the base converter, because typeof in those
        /// attributes was resolved in csiNTC18Sisma.
        /// </summary>
        public class objStringConverter : StringConverter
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
                if (context.PropertyDescriptor.Name.Equals("Beta_SLV")) return new StandardValuesCollection(_ListofBetaSLV);
                else
                    if (context.PropertyDescriptor.Name.Equals("Beta_SLD")) return new StandardValuesCollection(_ListofBetaSLD);
                else
                    return null;
            }
        }

        public csiNTC18SismaMuri(csiComponent component)
            : base(component, 0)
        {
        }

        public csiNTC18SismaMuri(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public csiNTC18SismaMuri(csiComponent component, int index, bool bInit)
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
            // base.init runs csiNTC18Sisma.init, which already calls update. By virtual dispatch
            // that reaches this class's override, so the coefficients are computed once there and
            // again here.
            base.init();
            update();
        }

        public override string objectName() { return "NTC18SismaMuri"; }
        /// <summary>
        /// Type code distinct from the base class, so walls and generic seismic data are stored as
        /// different object types.
        /// </summary>
        public override int csiType() { return 3253; }

        [Position(-1, 3, -1)]
        [DisplayName("Beta"), Description("Coefficiente Beta"), Category(catSLV), TypeConverterAttribute(typeof(objStringConverter))]
        public string Beta_SLV
        {
            get { return getCheckString("Beta_SLV", _ListofBetaSLV[0]); }
            // Setting beta recomputes every Kh and Kv at once, so the read-only values below stay
            // in step with it.
            set { setVar("Beta_SLV", value); update(); }
        }

        /// <summary>
        /// Kh and Kv have no setter. They change only through update, rounded to 4 decimals.
        /// </summary>
        [DisplayName("Kh"), Description("Valore di Kh"), Category(catSLV)]
        public double Kh_SLV
        {
            get { return getVarD("Kh_SLV"); }
        }

        [DisplayName("Kv"), Description("Valore di Kv"), Category(catSLV)]
        public double Kv_SLV
        {
            get { return getVarD("Kv_SLV"); }
        }

        [DisplayName("Beta"), Description("Coefficiente Beta"), Category(catRib)]
        public double Beta_Rib
        {
            get { return getVarD("Beta_Rib"); }
        }

        [DisplayName("Kh"), Description("Valore di Kh"), Category(catRib)]
        public double Kh_Rib
        {
            get { return getVarD("Kh_Rib"); }
        }

        [DisplayName("Kv"), Description("Valore di Kv"), Category(catRib)]
        public double Kv_Rib
        {
            get { return getVarD("Kv_Rib"); }
        }

        [DisplayName("Beta"), Description("Coefficiente Beta"), Category(catStab)]
        public double Beta_Stab
        {
            get { return getVarD("Beta_Stab"); }            
        }

        [DisplayName("Kh"), Description("Valore di Kh"), Category(catStab)]
        public double Kh_Stab
        {
            get { return getVarD("Kh_Stab"); }
        }

        [DisplayName("Kv"), Description("Valore di Kv"), Category(catStab)]
        public double Kv_Stab
        {
            get { return getVarD("Kv_Stab"); }
        }

        [Position(-1, 3, -1)]
        [DisplayName("Beta"), Description("Coefficiente Beta"), Category(catSLD), TypeConverterAttribute(typeof(objStringConverter))]
        public string Beta_SLD
        {
            get { return getCheckString("Beta_SLD", _ListofBetaSLD[0]); }
            set { setVar("Beta_SLD", value); update(); }
        }

        [DisplayName("Kh"), Description("Valore di Kh"), Category(catSLD)]
        public double Kh_SLD
        {
            get { return getVarD("Kh_SLD"); }
        }

        [DisplayName("Kv"), Description("Valore di Kv"), Category(catSLD)]
        public double Kv_SLD
        {
            get { return getVarD("Kv_SLD"); }
        }
        /// <summary>
        /// Picks beta for the stability check from ag in g and soil class. For example, 0.15 with
        /// soil "A" gives 0.27, and 0.3 on any other soil gives 0.28. Up to 0.1 it gives 0.20, and
        /// above 0.4 no branch matches, so it stays 0.
        /// </summary>
        public double getBetaStab(double agg)
        {
            double betaStab = 0;
            // The ranges do not overlap, so at most one of the three branches assigns betaStab.
            if (agg > 0.2 && agg <= 0.4)
            {
                if (Suolo.Equals("A")) betaStab = 0.30;
                else betaStab = 0.28;
            }
            if (agg > 0.1 && agg <= 0.2)
            {
                if (Suolo.Equals("A")) betaStab = 0.27;
                else betaStab = 0.24;
            }
            if (agg <= 0.1)
                betaStab = 0.20;

            return betaStab;
        }

        public override void update()
        {
            // This override does not call base.update, so it skips the site copy and the Cu and
            // CSP defaults of the base class.
            NTC18.Sisma.topografia = Topografia;
            NTC18.Sisma.suolo = Suolo;
            // Overturning beta is 1.5 times the SLV beta unless that beta is 1. For example, 0.38
            // becomes 0.57, while 1 stays 1.
            double betaRib = System.Convert.ToDouble(Beta_SLV);
            if (betaRib == 1)
                setVar("Beta_Rib", Math.Round(betaRib, 4));
            else
                setVar("Beta_Rib", Math.Round(1.5 * betaRib, 4));

            // Beta_Stab must be stored here, before the Beta_Stab property is read further down to
            // feed calc.
            setVar("Beta_Stab", Math.Round(getBetaStab(ag_g_SLV), 4));

            // Each block sets ag and beta, runs calc, and then reads Kh and Kv from the shared
            // static object. Reading them before the matching calc would give the previous case's
            // values.
            NTC18.Sisma.ag = ag_g_SLV * 9.81;
            NTC18.Sisma.beta = System.Convert.ToDouble(Beta_SLV);
            NTC18.Sisma.calc();
            setVar("Kh_SLV", Math.Round(NTC18.Sisma.Kh, 4));
            setVar("Kv_SLV", Math.Round(NTC18.Sisma.Kv, 4));
            
            // ag is still the SLV value here, so the stability and overturning cases use the SLV
            // acceleration with their own betas.
            NTC18.Sisma.beta = Beta_Stab;
            NTC18.Sisma.calc();
            setVar("Kh_Stab", Math.Round(NTC18.Sisma.Kh, 4));
            setVar("Kv_Stab", Math.Round(NTC18.Sisma.Kv, 4));
            
            NTC18.Sisma.beta = Beta_Rib;
            NTC18.Sisma.calc();
            setVar("Kh_Rib", Math.Round(NTC18.Sisma.Kh, 4));
            setVar("Kv_Rib", Math.Round(NTC18.Sisma.Kv, 4));

            // Only the SLD case switches ag to the SLD acceleration.
            NTC18.Sisma.ag = ag_g_SLD * 9.81;
            NTC18.Sisma.beta = System.Convert.ToDouble(Beta_SLD);
            NTC18.Sisma.calc();
            setVar("Kh_SLD", Math.Round(NTC18.Sisma.Kh, 4));
            setVar("Kv_SLD", Math.Round(NTC18.Sisma.Kv, 4));
        }

        /// <summary>
        /// Exports the accelerations in m/s² together with the stored, rounded coefficients. These
        /// are not recomputed here, so they are the values from the last update.
        /// </summary>
        public override ParametersList getParameters()
        {
            var p = new ParametersList("Sisma");
            p.set("ag_SLV", ag_g_SLV * 9.81);
            p.set("Kh_SLV", Kh_SLV);
            p.set("Kv_SLV", Kv_SLV);
            p.set("Kh_Rib", Kh_Rib);
            p.set("Kv_Rib", Kv_Rib);
            p.set("Kh_Stab", Kh_Stab);
            p.set("Kv_Stab", Kv_Stab);
            p.set("ag_SLD", ag_g_SLD * 9.81);
            p.set("Kh_SLD", Kh_SLD);
            p.set("Kv_SLD", Kv_SLD);

            return p;
        }
    }

    /// <summary>
    /// Building variant. It adds no properties and does not override update, so init runs the base
    /// update and getParameters exports only the SLV acceleration.
    /// </summary>
    public class csiNTC18SismaEdificio : csiNTC18Sisma
    {
        /// <summary>
        /// Returns null for every property, so it offers no drop-down values.
        /// </summary>
        public class objStringConverter : StringConverter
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

        public csiNTC18SismaEdificio(csiComponent component)
            : base(component, 0)
        {
        }

        public csiNTC18SismaEdificio(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public csiNTC18SismaEdificio(csiComponent component, int index, bool bInit)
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

        public override string objectName() { return "NTC18SismaEdificio"; }
        public override int csiType() { return 3332; }

        /// <summary>
        /// Same table as csiNTC18SismaMuri.getBetaStab: 0.20 up to 0.1 g, 0.27 or 0.24 up to 0.2 g,
        /// and 0.30 or 0.28 up to 0.4 g, with the higher value for soil "A". It stays 0 above 0.4
        /// g.
        /// </summary>
        public double getBetaStab(double agg)
        {
            double betaStab = 0;
            if (agg > 0.2 && agg <= 0.4)
            {
                if (Suolo.Equals("A")) betaStab = 0.30;
                else betaStab = 0.28;
            }
            if (agg > 0.1 && agg <= 0.2)
            {
                if (Suolo.Equals("A")) betaStab = 0.27;
                else betaStab = 0.24;
            }
            if (agg <= 0.1)
                betaStab = 0.20;

            return betaStab;
        }

        public override ParametersList getParameters()
        {
            var p = new ParametersList("Sisma");
            p.set("ag_SLV", ag_g_SLV * 9.81);

            return p;
        }

    }


    /// <summary>
    /// Limit-state settings: the material safety factors for ULS and the options used in the crack
    /// check.
    /// </summary>
    public class csiNTC18StatiLimite : csiObject
    {
        public class objStringConverter : StringConverter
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
                // Both lists come from static arrays on NTC18. Any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("SLF_ambiente")) return new StandardValuesCollection(NTC18._ListofTipoAmbiente);
                else
                    if (context.PropertyDescriptor.Name.Equals("SLF_armatura")) return new StandardValuesCollection(NTC18._ListofTipoArmatura);
                else
                    return null;
            }
        }

        private const string catResistenza = "F1) Fattori di resistenza di calcolo Gamma";
        private const string catFessurazione = "F2) Verifica a Fessurazione";

        public csiNTC18StatiLimite(csiComponent component)
            : base(component, 0)
        {
        }

        public csiNTC18StatiLimite(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public csiNTC18StatiLimite(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // 1.5 for concrete and 1.15 for steel are the defaults written on every setDefault,
            // after the base defaults.
            SLU_fcd = 1.5;
            SLU_fsd = 1.15;
        }

        public override string objectName() { return "NTC18StatiLimite"; }
        public override int csiType() { return 3152; }
        /// <summary>
        /// Reports that the component keeps a single instance of this object.
        /// </summary>
        public override bool isSingle() { return true; }

        [Description("Verifica armatura longitudinale per SLU di taglio"), Category("A) Generale"), TypeConverterAttribute(typeof(edsBooleanConverter))]
        public bool SLU_VerArmTaglio
        {
            // A stored "0" or empty string is taken as false before getVarB is called, so a value
            // that was never set reads as false.
            get { string a = this.getVarS("SLU_VerArmTaglio"); if (a.Equals("0") || a.Equals("")) return false; return getVarB("SLU_VerArmTaglio"); }
            set { setVar("SLU_VerArmTaglio", value); }
        }

        [DisplayName("SLU per cls"), Description("SLU per cls"), Category(catResistenza)]
        public double SLU_fcd
        {
            get { return getVarD("SLU_fcd"); }
            set { setVar("SLU_fcd", value); }
        }

        [DisplayName("SLU per acciaio"), Description("SLU per acciaio"), Category(catResistenza)]
        public double SLU_fsd
        {
            get { return getVarD("SLU_fsd"); }
            set { setVar("SLU_fsd", value); }
        }

        [Description("Condizioni ambiente per SL fessurazione"), Category(catFessurazione), TypeConverterAttribute(typeof(objStringConverter))]
        public string SLF_ambiente
        {
            // Passes the first entry of the NTC18 list as the default to getCheckString. The same
            // holds for SLF_armatura.
            get { return getCheckString("SLF_ambiente", NTC18._ListofTipoAmbiente[0]); }
            set { setVar("SLF_ambiente", value); }
        }

        [Description("Tipo di armatura per SL fessurazione"), Category(catFessurazione), TypeConverterAttribute(typeof(objStringConverter))]
        public string SLF_armatura
        {
            get { return getCheckString("SLF_armatura", NTC18._ListofTipoArmatura[0]); }
            set { setVar("SLF_armatura", value); }
        }
    }
}
