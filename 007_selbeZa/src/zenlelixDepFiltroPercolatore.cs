/*
 * Sizes a tank from the plant's flows and BOD5 load. recalc computes the minimum total and
 * per-tank volume, the surface, the volume and the surface hydraulic load, then writes two check
 * messages. All values live in the element's variable store through setVar and getVar*, and the
 * properties below read and set those same keys, so recalc and the property grid share one state.
 * Forma decides which dimension properties are hidden, which edit template is loaded and how
 * Superficie is computed. "@default" seeds design values and then reruns recalc as "@calc".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class zenlelixDepFiltroPercolatore : zenlelixElementoDep
    {
        public zenlelixDepFiltroPercolatore(zenlelixComponent component) : base(component) { }

        /// <summary>
        /// Unlike the single-argument constructor, this one runs init at once.
        /// </summary>
        public zenlelixDepFiltroPercolatore(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }


        public zenlelixDepFiltroPercolatore(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(zenlelixType()));
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "DepFiltroPercolatore";
        }

        public override int zenlelixType()
        {
            return (int)zenlelixDepTypes.DepFiltroPercolatore;
        }

        public override int getIcon(int mode)
        {
            return (int)zenlelixListImages.DepFiltroPercolatore;
        }

        #region ----- dataview -----

        /// <summary>
        /// Starts from the base list and hides the dimensions that do not apply to the shape. For
        /// "circolare" (entry 0 of _ListofForma) these are length and width; for any other shape it
        /// is the diameter.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> vv = new List<string>(base.getHideProperties());

            if (Forma.Equals(_ListofForma[0]))
                vv.AddRange(new[] { "Lunghezza", "Larghezza" });
            else
                vv.AddRange(new[] { "Diametro" });

            return vv.ToArray();
        }

        /// <summary>
        /// Picks a shape-specific edit template by passing the component's template file name to
        /// ExtPath.AppendTo with "_1" for "circolare" or "_2" for any other shape.
        /// </summary>
        public override string getDataEditTemplate(int mode)
        {
            string templateFile = component.getDataEditTemplateFilename(this, mode);
            if (Forma == "circolare")
                templateFile = ExtPath.AppendTo(templateFile, "_1");
            else
                templateFile = ExtPath.AppendTo(templateFile, "_2");

            return templateFile;
        }

        #endregion


        public override bool recalc(string name)
        {
            // Qmedia and Qmax are copied from the plant's Qn and Qdep. QBOD5 is taken as 0.7 of
            // the plant's value, so 100 kg/d gives 70.
            limiti = getLimiti();

            //portata 
            setVar("Qmedia", impianto.Qn);
            setVar("Qmax", impianto.Qdep);

            //BOD5 del refluo giunto all'impianto di depurazione, in condizioni di normale esercizio
            QBOD5 = impianto.QBOD5 * 0.7;

            //carico
            if (Fcv <= 0.4) setVar("TipoCarico", "basso carico");
            else setVar("TipoCarico", "alto carico");

            // TipoCarico above comes from the Fcv stored at call time: 0.4 or less gives "basso
            // carico", anything higher gives "alto carico".
            if (name.Equals("Nome"))
            {
                return true;
            }
            else if (name.Equals("@default"))
            {
                // Design defaults are a load factor of 0.4 (the "basso carico" side of the
                // threshold), two tanks and a height of 3 m.
                Fcv = 0.4;  //Fattore di carico volumetrico kg BOD5/mc x d
                nVasche = 2;
                Altezza = 3;  

                double vmin = QBOD5 / Fcv;
                setVar("Vmin", vmin);
                if (nVasche > 0) setVar("Vmin1", vmin / nVasche);

                // Example: with QBOD5 at 70, vmin = 70 / 0.4 = 175 and Vmin1 = 87.5. Then sup =
                // 87.5 / 3 ≈ 29.17, whose square root 5.40 rounds to 5.4.
                double sup = (vmin / nVasche) / Altezza;
                Forma = "circolare";
                // Diametro is the square root of the per-tank area, rounded to one decimal, plus
                // 0.1; in the example that is 5.5. Superficie is the circle area of that diameter,
                // π·5.5²/4 ≈ 23.76.
                Diametro = Math.Round(Math.Sqrt(sup), 1) + 0.1;
                setVar("Superficie", Math.PI * Math.Pow(Diametro, 2) / 4);

                setVar("Volume", Superficie * Altezza);

                // Cis spreads the maximum flow over the surface of all tanks. With Qmax 20 and the
                // figures above it is 20 / (2 · 23.76) ≈ 0.42.
                setVar("Cis", Qmax / (nVasche * Superficie));

                // Hands over to "@calc", which recomputes these values from the stored properties
                // and writes the checks.
                return recalc("@calc");
            }
            else if (name.Equals("@calc") == true)
            {
                // Recomputes from the stored Fcv, nVasche, Altezza and dimensions, so edits to any
                // of them take effect here. Vmin1 is rewritten only when nVasche is positive.
                double vmin = QBOD5 / Fcv;
                setVar("Vmin", vmin);
                if (nVasche > 0) setVar("Vmin1", vmin / nVasche);

                double sup = (vmin / nVasche) / Altezza;
                // The area follows the shape: π·D²/4 for "circolare", Lunghezza × Larghezza
                // otherwise, so 6 × 4 gives 24 mq.
                if (Forma.Equals("circolare"))
                    setVar("Superficie", Math.PI * Math.Pow(Diametro, 2) / 4);
                else
                    setVar("Superficie", Lunghezza * Larghezza);

                setVar("Volume", Superficie * Altezza);

                //Carico idrico superficiale
                setVar("Cis", Qmax / (nVasche * Superficie));

                // The allowed Cis range comes from limiti and depends on the load factor:
                // rangeCisIbc up to Fcv 0.4 and rangeCisIac above it, the same threshold that sets
                // TipoCarico.
                string rangeCis = limiti.rangeCisIbc;
                if (Fcv > 0.4) rangeCis = limiti.rangeCisIac;
                // Verifica1 passes when one tank's Volume reaches Vmin1, and Verifica2 when Cis
                // lies in the selected range string as judged by zenlelixRange.inRange. Both
                // messages embed the numbers formatted by ExtConvert.
                checkVerifica("Verifica1", Volume >= Vmin1,
                  string.Format("Verificato Volume({0})>={1}", ExtConvert.ToString(Volume), ExtConvert.ToString(Vmin1)),
                  string.Format("Non verificato Volume({0})<{1}", ExtConvert.ToString(Volume), ExtConvert.ToString(Vmin1)));
                checkVerifica("Verifica2", zenlelixRange.inRange(rangeCis, Cis),
                  string.Format("Verificato Cis({0}) in {1}", ExtConvert.ToString(Cis), rangeCis),
                  string.Format("Non verificato Cis({0}) non in {1}", ExtConvert.ToString(Cis), rangeCis));
                return true;
            }

            return recalc("@calc");
        }

        #region ---- proprietà ----

        /// <summary>
        /// Read-only; only recalc sets it, from the plant's Qn.
        /// </summary>
        [SdM(uSdM.mc_h, uSdM.mc_h)]
        [DisplayName("Portata media")]
        [Description("Portata media pari a Qn")]
        [Category("C) Ingressi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmedia
        {
            get { return getVarD("Qmedia"); }
        }

        /// <summary>
        /// Read-only; recalc refreshes it from the plant's Qdep on every call.
        /// </summary>
        [Range("[1;10]")]
        [DisplayName("Portata massima")]
        [Description("Portata massima all'impianto")]
        [Category("C) Ingressi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmax
        {
            get { return getVarD("Qmax"); }
        }

        /// <summary>
        /// It has a setter, but recalc overwrites it on every call with 0.7 of the plant value.
        /// </summary>
        [DisplayName("Portata BOD5")]
        [Description("Portata BDO5 dalla sedimentazione primaria Kg BOD5/d")]
        [Category("C) Ingressi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double QBOD5
        {
            get { return getVarD("QBOD5"); }
            set { setVar("QBOD5", value); }
        }

        /// <summary>
        /// The value 0.4 is the boundary between the two load types and between the two Cis ranges.
        /// </summary>
        [DisplayName("Fattore di carico volumetrico")]
        [Description("Fattore di carico volumetrico kg BOD5/mc x d")]
        [Category("A) Generale")]
        public double Fcv
        {
            get { return getVarD("Fcv"); }
            set { setVar("Fcv", value); }
        }

        [DisplayName("Tipo di carico")]
        [Description("Tipo di carico")]
        [Category("A) Generale")]
        public string TipoCarico
        {
            get { return getVarS("TipoCarico"); }
        }

        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume minimo")]
        [Description("Volume minimo")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vmin
        {
            get { return getVarD("Vmin"); }
        }

        /// <summary>
        /// Stored as a plain string. The nested converter limits the grid choices to _ListofForma,
        /// and getCheckString receives the first entry as its second argument.
        /// </summary>
        [Description("Forma")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(objStringConverter))]
        public string Forma
        {
            get { return getCheckString("Forma", _ListofForma[0]); }
            set { setVar("Forma", value); }
        }

        /// <summary>
        /// Divides vmin into Vmin1 and multiplies the surface in the Cis denominator.
        /// </summary>
        [DisplayName("Numero di vasche")]
        [Description("Numero vasche in parallelo")]
        [Category("F) Vasca")]
        public int nVasche
        {
            get { return getVarI("nVasche"); }
            set { setVar("nVasche", value); }
        }

        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume minimo vasca")]
        [Description("Volume minimo della singola vasca")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vmin1
        {
            get { return getVarD("Vmin1"); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Diametro vasca")]
        [Description("Lunghezza vasca")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Diametro
        {
            get { return getVarD("Diametro"); }
            set { setVar("Diametro", value); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza vasca")]
        [Description("Lunghezza vasca")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lunghezza
        {
            get { return getVarD("Lunghezza"); }
            set { setVar("Lunghezza", value); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Larghezza vasca")]
        [Description("Larghezza vasca")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Larghezza
        {
            get { return getVarD("Larghezza"); }
            set { setVar("Larghezza", value); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Altezza vasca")]
        [Description("Altezza vasca")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Altezza
        {
            get { return getVarD("Altezza"); }
            set { setVar("Altezza", value); }
        }

        [SdM(uSdM.mq, uSdM.mq)]
        [DisplayName("Superficie")]
        [Description("Superficie effettiva di progetto")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Superficie
        {
            get { return getVarD("Superficie"); }
        }

        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume vasca")]
        [Description("Volume della vasca")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Volume
        {
            get { return getVarD("Volume"); }
        }

        /// <summary>
        /// Qmax is in mc/h and Superficie in mq, which gives the mc/mq x h of the description.
        /// </summary>
        [DisplayName("Carico idrico superficiale")]
        [Description("Carico idrico superficiale mc/mq x h")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Cis
        {
            get { return getVarD("Cis"); }
        }


        [DisplayName("Volume vasca")]
        [Description("Volume vasca")]
        [Category("V) Verifiche")]
        public string Verifica1
        {
            get { return getVarS("Verifica1"); }
        }

        [DisplayName("Carico idraulico superficiale")]
        [Description("Carico idraulico superficiale")]
        [Category("V) Verifiche")]
        public string Verifica2
        {
            get { return getVarS("Verifica2"); }
        }

        /// <summary>
        /// Order matters: getHideProperties treats entry 0 as the circular shape, and Forma passes
        /// it to getCheckString.
        /// </summary>
        public static string[] _ListofForma = new[] { "circolare", "rettangolare" };
        /// <summary>
        /// Exclusive standard values make the property grid offer Forma only as a drop-down of
        /// _ListofForma. For any other property GetStandardValues returns null.
        /// </summary>
        class objStringConverter : StringConverter
        {
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context) { return (true); }
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context) { return (true); }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Forma")) return new StandardValuesCollection(_ListofForma);

                return null;
            }
        }

        #endregion
    }

}
