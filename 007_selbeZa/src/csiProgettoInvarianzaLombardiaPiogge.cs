/*
 * Adds the rainfall-law inputs to the Lombardy project object: a law type, the coefficients a1,
 * GEV_alfa, GEV_K, GEV_eps, Tr, n and a, and the read-only wT and aT, all kept as named variables
 * through getVarD and setVar. The chosen law type drives getHideProperties, which returns the
 * names to hide in the grid. The nested converter limits that choice to the entries of
 * _ListofTipoLP. No value is checked or recalculated here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiProgettoInvarianzaLombardiaPiogge : csiProgettoInvarianzaLombardia
    {
        /// <summary>
        /// Single permitted law type. Its text contains "Lombardia", which getHideProperties tests,
        /// and TipoLP passes this first entry to getCheckString as its default.
        /// </summary>
        public static string[] _ListofTipoLP = { "Arpa Lombardia" };

        /// <summary>
        /// Unlike the other two constructors, this one never calls init.
        /// </summary>
        public csiProgettoInvarianzaLombardiaPiogge(csiComponent component) : base(component, 0)
        {

        }
        public csiProgettoInvarianzaLombardiaPiogge(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// bInit lets the caller decide whether init runs after base construction.
        /// </summary>
        public csiProgettoInvarianzaLombardiaPiogge(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                this.init();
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
        /// Keeps the base class names first and then adds either the Lombardy-law parameters or the
        /// plain coefficient a, never both. With the only listed value, "Arpa Lombardia", the
        /// negated test is false, so a is hidden while a1, the GEV coefficients, Tr, wT and aT stay
        /// visible.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> strings = new List<string>();
            strings.AddRange(base.getHideProperties());

            if (!TipoLP.Contains("Lombardia"))
            {
                strings.Add("a1");
                strings.Add("GEV_alfa");
                strings.Add("GEV_K");
                strings.Add("GEV_eps");
                strings.Add("Tr");
                strings.Add("wT");
                strings.Add("aT");
            }
            else
            {
                strings.Add("a");
            }
            return strings.ToArray();
        }

        /// <summary>
        /// Marking the standard values as supported and exclusive makes a property grid offer a
        /// fixed drop-down instead of free text. Only a property named TipoLP gets a list; any
        /// other gets null.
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
                if (context.PropertyDescriptor.Name.Equals("TipoLP"))
                {
                    return new StandardValuesCollection(csiProgettoInvarianzaLombardiaPiogge._ListofTipoLP);
                }

                return null;
            }
        }

        /// <summary>
        /// Changing this value switches which branch getHideProperties takes, and so which
        /// coefficients are listed.
        /// </summary>
        [DisplayName("Legge di pioggia"), Description("Legge di pioggia adottata"), Category("B) Legge di pioggia"), TypeConverter(typeof(csiProgettoInvarianzaLombardiaPiogge.objStringConverter)), Refresh(true, false, false)]
        public string TipoLP
        {
            get
            {
                return getCheckString("TipoLP", _ListofTipoLP[0]);
            }
            set
            {
                setVar("TipoLP", value);
            }
        }

        [SdM(uSdM.mm_h, uSdM.mm_h), DisplayName("Coefficiente pluviometrico orario"), Description("Coefficiente pluviometrico orario a1"), Category("B) Legge di pioggia")]
        public double a1
        {
            get
            {
                return getVarD("a1");
            }
            set
            {
                setVar("a1", value);
            }
        }
        [DisplayName("GEV alfa"), Description("Coefficiente GEV alfa"), Category("B) Legge di pioggia")]
        public double GEV_alfa
        {
            get
            {
                return getVarD("GEV_alfa");
            }
            set
            {
                setVar("GEV_alfa", value);
            }
        }
        [DisplayName("GEV K"), Description("Coefficiente GEV K"), Category("B) Legge di pioggia")]
        public double GEV_K
        {
            get
            {
                return getVarD("GEV_K");
            }
            set
            {
                setVar("GEV_K", value);
            }
        }
        [DisplayName("GEV eps"), Description("Coefficiente GEV eps"), Category("B) Legge di pioggia")]
        public double GEV_eps
        {
            get
            {
                return getVarD("GEV_eps");
            }
            set
            {
                setVar("GEV_eps", value);
            }
        }
        [SdM(uSdM.anno, uSdM.anno), DisplayName("Tempo di ritorno adottato"), Description("Tempo di ritorno adottato"), Category("B) Legge di pioggia")]
        public double Tr
        {
            get
            {
                return getVarD("Tr");
            }
            set
            {
                setVar("Tr", value);
            }
        }
        /// <summary>
        /// wT has no setter, and nothing in this class writes it.
        /// </summary>
        [DisplayName("Coefficiente di crescita"), Description("Coefficiente di crescita con Tr"), Category("B) Legge di pioggia"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double wT
        {
            get
            {
                return getVarD("wT");
            }
        }
        [DisplayName("Coefficiente di scala n"), Description("Coefficiente di scala n"), Category("B) Legge di pioggia")]
        public double n
        {
            get
            {
                return getVarD("n");
            }
            set
            {
                setVar("n", value);
            }
        }
        /// <summary>
        /// aT and a share one display name. getHideProperties always adds one of the two to its
        /// list, so the grid shows a single "Coefficiente pluviometrico a" entry for whichever law
        /// is chosen.
        /// </summary>
        [SdM(uSdM.mm_h, uSdM.mm_h), DisplayName("Coefficiente pluviometrico a"), Description("Coefficiente pluviometrico a"), Category("B) Legge di pioggia"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double aT
        {
            get
            {
                return getVarD("aT");
            }
        }
        [SdM(uSdM.mm_h, uSdM.mm_h), DisplayName("Coefficiente pluviometrico a"), Description("Coefficiente pluviometrico a"), Category("B) Legge di pioggia"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double a
        {
            get
            {
                return getVarD("a");
            }
            set
            {
                setVar("a", value);
            }
        }
    }
}
