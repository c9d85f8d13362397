/*
 * Keeps road design parameters as named variables of the inherited calc object and derives limits
 * from the chosen Tipo and Ambito. The nested converter shows both as drop-downs. The Ambito list
 * comes from a static field that recalc swaps whenever Tipo changes. recalc then looks up minimum
 * radius, speed range and maximum grade in Strade for that pair. It sets the design speed to the
 * midpoint of the range and computes Amin from Raggio, Vmax and Imax.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace selbeZa
{
	public class csiCalcParametriStradali : csiCalcObject
	{
        const string catStrada = "B) Strada";
        const string catClotoide = "C) Clotoide";
        /// <summary>
        /// Only this constructor skips init; the indexed one always runs it, and the third runs it
        /// only when bInit is true.
        /// </summary>
        public csiCalcParametriStradali(csiComponent component) : base(component, 0) { }
        public csiCalcParametriStradali(csiComponent component, int index) : base(component, index) { init(); }
        public csiCalcParametriStradali(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        #region override
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }
        public override int getIcon(int mode){ return 1082; }
        public override string objectName() { return "CalcParametriStradali"; }
        public override int csiType() { return 3295; }


        [DisplayName("Ambito territoriale")]
        [Description("Ambito territoriale")]
        [Category(catStrada)]
        [TypeConverter(typeof(objStringConverter))]
        [Position(-1, 1, -1)]
        public string Ambito
        {
            get { return getVarS("Ambito"); }
            set { setVar("Ambito", value); }
        }
        /// <summary>
        /// Static, so one list is shared by every instance and recalc on any instance replaces it.
        /// It starts as the list recalc picks for the first entry of _ListofTipoStrada.
        /// </summary>
        public static string[] _ListofAmbito = selbeZa.Strade._ListofAmbitoStradaA;

        [DisplayName("Tipo di strada")]
        [Description("Tipo di strada di progetto")]
        [Category(catStrada)]
        [TypeConverter(typeof(objStringConverter))]
        [Position(-1, 2, -1)]
        public string Tipo
        {
            get { return getVarS("Tipo"); }
            set { setVar("Tipo", value); }
        }

        [DisplayName("Velocità minima")]
        [Description("Velocità minima di progetto")]
        [Category(catStrada)]
        [SdM(uSdM.km_h, uSdM.km_h)]
        public double Vmin
        {
            get { return getVarD("Vmin"); }
        }

        [DisplayName("Velocità massima")]
        [Description("Velocità massima di progetto")]
        [Category(catStrada)]
        [SdM(uSdM.km_h, uSdM.km_h)]
        public double Vmax
        {
            get { return getVarD("Vmax"); }
        }

        [DisplayName("Pendenza massima")]
        [Description("Pendenza massima ammissibile da normativa in %")]
        [Category(catStrada)]
        public double Imax
        {
            get { return getVarD("Imax"); }
        }

        [DisplayName("Velocità di progetto")]
        [Description("Velocità massima di progetto")]
        [Category(catStrada)]
        [SdM(uSdM.km_h, uSdM.km_h)]
        public double Vp
        {
            // recalc overwrites this with the midpoint of Vmin and Vmax on every run, so a value
            // set here lasts only until the next recalc.
            get { return getVarD("Vp"); }
            set { setVar("Vp", value); }
        }

        class objStringConverter : StringConverter
        {
            //true means show a combobox
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            //true will limit to list. false will show the list, but allow free-form entry
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Tipo always gets the fixed Strade list. Ambito gets whatever _ListofAmbito holds
                // right now, so its choices follow the last Tipo change. Any other property gets
                // null.
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(selbeZa.Strade._ListofTipoStrada);
                else if (context.PropertyDescriptor.Name.Equals("Ambito"))
                    return new StandardValuesCollection(csiCalcParametriStradali._ListofAmbito);
                return null;
            }
        }

        [DisplayName("Raggio minimo")]
        [Description("Raggio minimo della clotoide")]
        [Category(catClotoide)]
        [SdM(uSdM.m, uSdM.m)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Rmin
        {
            get { return getVarD("Rmin"); }
        }

        [DisplayName("Raggio della clotoide")]
        [Description("Raggio della clotoide")]
        [Category(catClotoide)]
        [SdM(uSdM.m, uSdM.m)]
        public double Raggio
        {
            get { return getVarD("Raggio"); }
            set { setVar("Raggio", value); }
        }

        [DisplayName("Parametro minimo A")]
        [Description("Valore minimo del parametro A della clotoide")]
        [Category(catClotoide)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Amin
        {
            get { return getVarD("Amin"); }
        }


        /// <summary>
        /// Only a Tipo change swaps the Ambito list and resets Ambito; every call, whatever the
        /// name, refreshes the derived limits.
        /// </summary>
        public override bool recalc(string name)
        {
            if (name.Equals("Tipo"))
            {
                // Tipo is matched by position in _ListofTipoStrada, with positions 0 to 5
                // selecting lists A to F. A Tipo matching none keeps the previous list.
                if (Tipo.Equals(selbeZa.Strade._ListofTipoStrada[0]))
                    _ListofAmbito = selbeZa.Strade._ListofAmbitoStradaA;
                else if (Tipo.Equals(selbeZa.Strade._ListofTipoStrada[1]))
                    _ListofAmbito = selbeZa.Strade._ListofAmbitoStradaB;
                else if (Tipo.Equals(selbeZa.Strade._ListofTipoStrada[2]))
                    _ListofAmbito = selbeZa.Strade._ListofAmbitoStradaC;
                else if (Tipo.Equals(selbeZa.Strade._ListofTipoStrada[3]))
                    _ListofAmbito = selbeZa.Strade._ListofAmbitoStradaD;
                else if (Tipo.Equals(selbeZa.Strade._ListofTipoStrada[4]))
                    _ListofAmbito = selbeZa.Strade._ListofAmbitoStradaE;
                else if (Tipo.Equals(selbeZa.Strade._ListofTipoStrada[5]))
                    _ListofAmbito = selbeZa.Strade._ListofAmbitoStradaF;
                // Resetting Ambito to the first entry of the new list keeps it valid for the new
                // Tipo, since the lookups below take both together.
                Ambito = _ListofAmbito[0];
            }
            // These lookups must come first, because the lines below read Vmin, Vmax and Imax back
            // through their getters.
            setVar("Rmin", Strade.getRmin(Tipo, Ambito));
            setVar("Vmin", Strade.getVmin(Tipo, Ambito));
            setVar("Vmax", Strade.getVmax(Tipo, Ambito));
            setVar("Imax", Strade.getImax(Tipo, Ambito));
            // Example: Vmin 40 and Vmax 60 km/h give Vp 50 km/h.
            Vp = (Vmin + Vmax) / 2;
            // Amin uses Vmax rather than Vp, with the stored Raggio and the Imax just refreshed.
            setVar("Amin", Strade.getAminClotodide1(Raggio, Vmax, 10, Imax, 3, 3));// velocità massima
            setVar("Amin", Strade.getAminClotodide1(Raggio, Vmax, 10, Imax, 3, 3));// velocità massima
           
            return true;
        }

        #endregion
    }
}
