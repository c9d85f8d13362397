/*
 * Adds the rainfall-law inputs of an invariance project on top of csiProgettoInvarianza, each
 * property reading or writing a named variable of the object's row. The chosen law TipoLP decides
 * which of these the property grid shows. getHideProperties extends the base list, hiding the GEV
 * and return-period fields unless the law name contains "Lombardia", and hiding the plain
 * coefficient a when it does. The nested converter limits TipoLP to the entries of _ListofTipoLP.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace selbeZa
{
    public class csiProgettoInvarianzaPiogge : csiProgettoInvarianza 
    {
        /// <summary>
        /// The single-argument constructor does not call init, the index constructor always does,
        /// and the three-argument one does so only when bInit is true.
        /// </summary>
        public csiProgettoInvarianzaPiogge(csiComponent component) : base(component, 0) { }
        public csiProgettoInvarianzaPiogge(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiProgettoInvarianzaPiogge(csiComponent component, int index, bool bInit) : base(component, index)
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
        /// Example: with the only listed law, "Generica", the fields a1, GEV_alfa, GEV_K, GEV_eps,
        /// Tr, wT and aT are hidden and a stays visible; a law name containing "Lombardia" hides
        /// only a, besides whatever the base class hides.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> coll = new List<string>();
            coll.AddRange(base.getHideProperties());
            if (!TipoLP.Contains("Lombardia"))
            {
                coll.Add("a1");
                coll.Add("GEV_alfa");
                coll.Add("GEV_K");
                coll.Add("GEV_eps");
                coll.Add("Tr");
                coll.Add("wT");
                coll.Add("aT");
            }
            else coll.Add("a");
            return coll.ToArray();
        }

        //------------------ Parametri elementi della legge di pioggia

        public static string[] _ListofTipoLP = new string[] { "Generica" };
        /// <summary>
        /// Makes TipoLP a closed drop-down: standard values are supported and exclusive, so only
        /// entries of _ListofTipoLP can be picked.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                //true means show a combobox
                //false makes it an editable textbox with a dropdown
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Any other property using this converter gets null, meaning no list of standard
                // values.
                if (context.PropertyDescriptor.Name.Equals("TipoLP"))
                    return new StandardValuesCollection(_ListofTipoLP);
                else
                    return null;
            }
        }

        /// <summary>
        /// The hidden set returned by getHideProperties depends on this value, so changing the law
        /// changes which rainfall fields the grid shows.
        /// </summary>
        [DisplayName("Legge di pioggia")]
        [Description("Legge di pioggia adottata")]
        [Category("B) Legge di pioggia")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true)]
        public string TipoLP
        {
            // The first entry of _ListofTipoLP is passed to getCheckString as the default value.
            get { return (getCheckString("TipoLP", _ListofTipoLP[0])); }
            set { setVar("TipoLP", value); }
        }

        [SdM(uSdM.mm_h, uTypeOf.mm_h)]
        [DisplayName("Coefficiente pluviometrico orario")]
        [Description("Coefficiente pluviometrico orario a1")]
        [Category("B) Legge di pioggia")]
        public double a1
        {
            // Shown only for a Lombardia law, together with the GEV coefficients, Tr, wT and aT.
            get { return (getVarD("a1")); }
            set { setVar("a1", value); }
        }

        [DisplayName("GEV alfa")]
        [Description("Coefficiente GEV alfa")]
        [Category("B) Legge di pioggia")]
        public double GEV_alfa
        {
            get { return (getVarD("GEV_alfa")); }
            set { setVar("GEV_alfa", value); }
        }

        [DisplayName("GEV K")]
        [Description("Coefficiente GEV K")]
        [Category("B) Legge di pioggia")]
        public double GEV_K
        {
            get { return (getVarD("GEV_K")); }
            set { setVar("GEV_K", value); }
        }

        [DisplayName("GEV eps")]
        [Description("Coefficiente GEV eps")]
        [Category("B) Legge di pioggia")]
        public double GEV_eps
        {
            get { return (getVarD("GEV_eps")); }
            set { setVar("GEV_eps", value); }
        }

        [SdM(uSdM.anno, uTypeOf.anno)]
        [DisplayName("Tempo di ritorno adottato")]
        [Description("Tempo di ritorno adottato")]
        [Category("B) Legge di pioggia")]
        public double Tr
        {
            get { return (getVarD("Tr")); }
            set { setVar("Tr", value); }
        }

        [DisplayName("Coefficiente di crescita")]
        [Description("Coefficiente di crescita con Tr")]
        [Category("B) Legge di pioggia")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double wT
        {
            // Has only a getter, so the growth coefficient cannot be set through this property; aT
            // below is read-only in the same way.
            get { return (getVarD("wT")); }
        }

        [DisplayName("Coefficiente di scala n")]
        [Description("Coefficiente di scala n")]
        [Category("B) Legge di pioggia")]
        public double n
        {
            get { return (getVarD("n")); }
            set { setVar("n", value); }
        }

        [SdM(uSdM.mm_h, uTypeOf.mm_h)]
        [DisplayName("Coefficiente pluviometrico a")]
        [Description("Coefficiente pluviometrico a")]
        [Category("B) Legge di pioggia")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double aT
        {
            get { return (getVarD("aT")); }
        }

        [SdM(uSdM.mm_h, uTypeOf.mm_h)]
        [DisplayName("Coefficiente pluviometrico a")]
        [Description("Coefficiente pluviometrico a")]
        [Category("B) Legge di pioggia")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double a
        {
            // Visible only when the law name does not contain "Lombardia", as the counterpart of
            // the read-only aT.
            get { return (getVarD("a")); }
            set { setVar("a", value); }
        }
    }
}
