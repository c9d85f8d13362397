/*
 * Models a trickling-filter tank whose inputs and results are stored as named variables through
 * setVar and the getVar helpers. recalc refreshes the flows and BOD5 load from the plant, then
 * sizes the tanks and writes two pass/fail checks. The shape held in Forma drives three things
 * together: which size fields getHideProperties hides, which edit template getDataEditTemplate
 * returns, and whether recalc takes the surface from Diametro or from Lunghezza times Larghezza.
 * objStringConverter limits Forma in a property grid to the two entries of _ListofForma. The
 * read-only properties only change when recalc writes them.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;

namespace selbeZa
{
    public class csiDepFiltroPercolatore : csiElementoDep
    {
        #region Lists

        /// <summary>
        /// Allowed shapes. Index 0, the circular shape, is the entry that getHideProperties and the
        /// Forma getter test against, so the order of the entries matters.
        /// </summary>
        public static string[] _ListofForma = new string[] { "circolare", "rettangolare" };

        /// <summary>
        /// Property-grid converter that shows a fixed drop-down. Returning true from both Supported
        /// and Exclusive keeps the user from typing a value that is not in the list.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override System.Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override System.Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only the property named Forma gets the shape list. Any other property using this
                // converter gets no standard values.
                if (context.PropertyDescriptor.Name.Equals("Forma")) return new StandardValuesCollection(_ListofForma);
                else return null;
            }
        }

        #endregion

        #region costructors

        public csiDepFiltroPercolatore(csiComponent component) : base(component) { }
        public csiDepFiltroPercolatore(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiDepFiltroPercolatore(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        #endregion

        #region metodi di base

        /// <summary>
        /// Applies the base defaults first, then copies from the component's object registered
        /// under this element's type code.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            this.copyFrom(component.getObject(this.csiType()));
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "DepFiltroPercolatore";
        }

        public override Int32 csiType()
        {
            return (int)csiObjType.obtDepTrickingFilter;
        }

        #endregion

        #region Metodi da ridefinire

        public override int getIcon(int mode)
        {
            return (int)csiSymbol.scsdepUp;
        }
        
        public override string[] getHideProperties()
        {
            // Starts from the base class's hidden list and adds the size fields that do not fit
            // the current shape.
            List<string> l = new List<string>(base.getHideProperties());

            // A circular tank hides Lunghezza and Larghezza. Any other Forma value, rectangular
            // included, hides Diametro instead.
            if (this.Forma.Equals(_ListofForma[0]))
            {
                l.AddRange(new string[] { "Lunghezza","Larghezza"});
            }
            else
            {
                l.AddRange(new string[] { "Diametro"});
            }
            return l.ToArray();
        }

        public override string getDataEditTemplate(int mode)
        {
            // The component's template name gets suffix _1 for a circular tank and _2 for any
            // other shape, so each shape opens its own template variant.
            string s=this.component.getDataEditTemplateFilename(this, mode);
            if (Forma == "circolare")
            {
                s = ExtPath.AppendTo(s, "_1");
            }
            else
            {
                s = ExtPath.AppendTo(s, "_2");
            }
            return s;
        }

        public override bool recalc(string name)
        {
            // Limits are re-read on each call because @calc takes the allowed Cis range from them.
            limiti = getLimiti();

            this.setVar("Qmedia", impianto.Qn);
            this.setVar("Qmax", impianto.Qdep);
            // QBOD5 is overwritten with 70 percent of the plant's BOD5 load on every call, so a
            // value typed into the property does not survive the next recalc. For example, a plant
            // value of 1000 gives 700.
            QBOD5=impianto.QBOD5*0.7;
            
            // Uses the same 0.4 threshold as the Cis range choice below, so TipoCarico and the
            // checked range always agree. A value of exactly 0.4 counts as low load.
            if (Fcv <= 0.4)
            {
                this.setVar("TipoCarico", "basso carico");
            }
            else
            {
                this.setVar("TipoCarico", "alto carico");
            }
            if (name.Equals("Nome"))
            {
                return true;
            }
            else if (name.Equals("@default"))
            {
                // calcolo default
                Fcv = 0.4;
                // These are set before the formulas below, which divide by Fcv, nVasche and
                // Altezza.
                nVasche = 2;
                Altezza = 3.0;

                double dVmin = QBOD5 / Fcv;
                this.setVar("Vmin", dVmin);
                if (nVasche > 0) this.setVar("Vmin1", dVmin / nVasche);

                double dVel = dVmin / nVasche / Altezza;
                Forma = "circolare";

                // Example with a plant QBOD5 of 1000: QBOD5 becomes 700 and Vmin is 700/0.4 =
                // 1750, or 875 per tank. Dividing 875 by the height of 3 gives 291.67, whose
                // square root 17.08 rounds to 17.1. Adding 0.1 gives a diameter of 17.2 m.
                Diametro = Math.Round(Math.Sqrt(dVel), 1) + 0.1;

                this.setVar("Superficie", Math.PI * Math.Pow(Diametro, 2) / 4.0);
                this.setVar("Volume", Superficie * Altezza);
                this.setVar("Cis", this.Qmax / (nVasche * this.Superficie));
                

                // Recursing into @calc re-runs the top of recalc, so TipoCarico is derived again
                // from the new Fcv of 0.4 before the sizing and checks repeat with the defaults.
                return recalc("@calc");

            }
            else if (name.Equals("@calc"))
            {
                // Vmin is the total volume needed at load Fcv. Vmin1 is written only when nVasche
                // is positive; otherwise its previous value stays.
                double dVmin = QBOD5 / Fcv;
                this.setVar("Vmin", dVmin);
                if (nVasche > 0) this.setVar("Vmin1", dVmin / nVasche);

                // For a circular tank the surface is pi times Diametro squared over 4, otherwise
                // Lunghezza times Larghezza. With Diametro 17.2 that is about 232.4 m2.
                if (Forma.Equals("circolare"))
                    this.setVar("Superficie", Math.PI * Math.Pow(Diametro, 2) / 4.0);
                else
                    this.setVar("Superficie", Lunghezza * Larghezza);

                // Volume is for one tank, which is why Verifica1 compares it with Vmin1 and not
                // Vmin. For example, 232.4 x 3 = 697.1 against 875 does not pass.
                this.setVar("Volume", Superficie * Altezza);

                // Cis spreads Qmax over the combined surface of all the tanks in parallel.
                this.setVar("Cis", Qmax / (nVasche * Superficie));

                // Uses the low-load range by default and the high-load range when Fcv is above
                // 0.4.
                string sRangeCis = limiti.rangeCisIbc;
                if (Fcv > 0.4) sRangeCis = limiti.rangeCisIac;

                // checkVerifica receives the outcome and both messages, so the stored Verifica1
                // text states the compared values whether or not the check passes.
                this.checkVerifica("Verifica1",
                    (Volume >= Vmin1),
                    String.Format("Verificato Volume({0})>={1}", ExtConvert.ToString(Volume), ExtConvert.ToString(Vmin1)),
                    String.Format("Non verificato Volume({0})<{1}", ExtConvert.ToString(Volume), ExtConvert.ToString(Vmin1))
                );

                // csiRange.inRange tests Cis against the range string taken from the limits.
                this.checkVerifica("Verifica2",
                    csiRange.inRange(sRangeCis, Cis),
                    String.Format("Verificato Cis({0}) in {1}", ExtConvert.ToString(Cis), sRangeCis),
                    String.Format("Non verificato Cis({0}) non in {1}", ExtConvert.ToString(Cis), sRangeCis)
                );
                

                return true;
            }
            
            return recalc("@calc");
        }

        #endregion

        #region Proprietà

        [SdMAttribute(uSdM.mc_h, uSdM.mc_h)]
        [DisplayName(@"Portata media")]
        [Description(@"Portata media pari a Qn")]
        [Category(@"C) Ingressi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmedia
        {
            get
            {
                // Read-only; recalc copies it from the plant's Qn.
                return this.getVarD("Qmedia");
            }
        }

        [Range("[1;10]")]
        [DisplayName(@"Portata massima")]
        [Description(@"Portata massima all'impianto")]
        [Category(@"C) Ingressi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmax
        {
            get
            {
                // Read-only; recalc copies it from the plant's Qdep, and Cis divides it by the
                // total surface.
                return this.getVarD("Qmax");
            }
        }

        [DisplayName(@"Portata BOD5")]
        [Description(@"Portata BDO5 dalla sedimentazione primaria Kg BOD5/d")]
        [Category(@"C) Ingressi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double QBOD5
        {
            get
            {
                return getVarD("QBOD5");
            }
            set
            {
                // A value set here is replaced on the next recalc by 70 percent of the plant's
                // QBOD5.
                this.setVar("QBOD5", value);
            }
        }

        [DisplayName(@"Fattore di carico volumetrico")]
        [Description(@"Fattore di carico volumetrico kg BOD5/mc x d")]
        [Category(@"A) Generale")]
        public double Fcv
        {
            get
            {
                // User input. It divides QBOD5 to give Vmin and, compared with 0.4, selects the
                // load type and the Cis range.
                return this.getVarD("Fcv");
            }
            set
            {
                this.setVar("Fcv", value);
            }
        }

        [DisplayName(@"Tipo di carico")]
        [Description(@"Tipo di carico")]
        [Category(@"A) Generale")]
        public string TipoCarico
        {
            //basso carico,alto carico
            get
            {
                return this.getVarS("TipoCarico");
            }
        }

        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayName(@"Volume minimo")]
        [Description(@"Volume minimo")]
        [Category(@"F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vmin
        {
            get
            {
                return this.getVarD("Vmin");
            }
        }

        [Description(@"Forma")]
        [Category(@"F) Vasca")]
        [TypeConverter(typeof(objStringConverter))]
        public string Forma
        {
            get
            {
                // Reads Forma through getCheckString, passing circolare, the first list entry, as
                // the second argument.
                return this.getCheckString("Forma", _ListofForma[0]);
            }
            set
            {
                this.setVar("Forma", value);
            }
        }

        [DisplayName(@"Numero di vasche")]
        [Description(@"Numero vasche in parallelo")]
        [Category(@"F) Vasca")]
        public int nVasche
        {
            get
            {
                // Number of parallel tanks. It divides Vmin into Vmin1 and multiplies Superficie
                // in the Cis formula.
                return this.getVarI("nVasche");
            }
            set
            {
                this.setVar("nVasche", value);
            }
        }

        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayName(@"Volume minimo vasca")]
        [Description(@"Volume minimo della singola vasca")]
        [Category(@"F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vmin1
        {
            get
            {
                return this.getVarD("Vmin1");
            }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName(@"Diametro vasca")]
        [Description(@"Lunghezza vasca")]
        [Category(@"F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Diametro
        {
            get
            {
                // Used for the surface only when Forma is circular; otherwise getHideProperties
                // hides it.
                return this.getVarD("Diametro");
            }
            set
            {
                this.setVar("Diametro", value);
            }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName(@"Lunghezza vasca")]
        [Description(@"Lunghezza vasca")]
        [Category(@"F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lunghezza
        {
            get
            {
                // Used together with Larghezza for the surface only when the shape is not
                // circular.
                return this.getVarD("Lunghezza");
            }
            set
            {
                this.setVar("Lunghezza", value);
            }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName(@"Larghezza vasca")]
        [Description(@"Larghezza vasca")]
        [Category(@"F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Larghezza
        {
            get
            {
                return this.getVarD("Larghezza");
            }
            set
            {
                this.setVar("Larghezza", value);
            }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName(@"Altezza vasca")]
        [Description(@"Altezza vasca")]
        [Category(@"F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Altezza
        {
            get
            {
                // Multiplies the per-tank surface to give Volume.
                return this.getVarD("Altezza");
            }
            set
            {
                this.setVar("Altezza", value);
            }
        }

        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [DisplayName(@"Superficie")]
        [Description(@"Superficie effettiva di progetto")]
        [Category(@"F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Superficie
        {
            get
            {
                // Surface of a single tank, written by recalc according to the shape.
                return this.getVarD("Superficie");
            }
        }

        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayName(@"Volume vasca")]
        [Description(@"Volume della vasca")]
        [Category(@"F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Volume
        {
            get
            {
                return this.getVarD("Volume");
            }
        }

        [DisplayName(@"Carico idrico superficiale")]
        [Description(@"Carico idrico superficiale mc/mq x h")]
        [Category(@"F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Cis
        {
            get
            {
                return this.getVarD("Cis");
            }
        }

        [DisplayName(@"Volume vasca")]
        [Description(@"Volume vasca")]
        [Category(@"V) Verifiche")]
        public string Verifica1
        {
            get
            {
                // Result text written by checkVerifica during @calc.
                return this.getVarS("Verifica1");
            }
        }

        [DisplayName(@"Carico idraulico superficiale")]
        [Description(@"Carico idraulico superficiale")]
        [Category(@"V) Verifiche")]
        public string Verifica2
        {
            get
            {
                // Result text of the Cis range check, written during @calc.
                return this.getVarS("Verifica2");
            }


        }


        #endregion
    }
}
