/*
 * Stores the material inputs of a reinforced-concrete section check by name in the object's
 * variable store through getVarD and setVar, and works out the design strengths from them on every
 * read. The derived values hold no state of their own, so a change to fck or fyk shows at once in
 * fcd, fyd and fctm.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Base dei calcolatori di verifica delle sezioni in cemento armato (csiCalcRettCA,
    /// csiCalcSezTCA): materiali comuni e armature tesa e compressa. Le resistenze di calcolo
    /// seguono NTC08 4.1.2.1: fcd = 0.85·fck/1.5, fyd = fyk/1.15, fctm = 0.30·fck^(2/3).
    /// </summary>
    public class csiCalcVerCA : csiCalcObject
    {
        /// <summary>
        /// armature tesa e compressa, create dalle sottoclassi in init
        /// </summary>
        protected csiFerriCA iAft;
        protected csiFerriCA iAfc;

        /// <summary>
        /// Same as calling the two-argument constructor with index 0.
        /// </summary>
        public csiCalcVerCA(csiComponent component) : base(component, 0) { }
        public csiCalcVerCA(csiComponent component, int index) : base(component, index) { }

        public override void setDefault()
        {
            // The base defaults run first, then the three materials are written, so these values
            // replace any the base sets under the same names.
            base.setDefault();
            fck = 25;
            fyk = 450;
            Es = 210000;
        }

        [SdM(uSdM.MPa, uSdM.MPa)]
        [Description("Resistenza caratteristica cilindrica del calcestruzzo")]
        [Category("C) Materiali")]
        public double fck
        {
            get { return getVarD("fck"); }
            set { setVar("fck", value); }
        }

        [SdM(uSdM.MPa, uSdM.MPa)]
        [Description("Tensione caratteristica di snervamento dell'acciaio")]
        [Category("C) Materiali")]
        public double fyk
        {
            get { return getVarD("fyk"); }
            set { setVar("fyk", value); }
        }

        [SdM(uSdM.MPa, uSdM.MPa)]
        [Description("Modulo elastico dell'acciaio")]
        [Category("C) Materiali")]
        public double Es
        {
            get { return getVarD("Es"); }
            set { setVar("Es", value); }
        }

        [SdM(uSdM.MPa, uSdM.MPa)]
        [Description("Resistenza di calcolo a compressione del calcestruzzo (0.85·fck/1.5)")]
        [Category("C) Materiali")]
        public double fcd
        {
            // With the default fck of 25 MPa: 0.85·25/1.5 ≈ 14.17 MPa.
            get { return 0.85 * fck / 1.5; }
        }

        [SdM(uSdM.MPa, uSdM.MPa)]
        [Description("Resistenza di calcolo dell'acciaio (fyk/1.15)")]
        [Category("C) Materiali")]
        public double fyd
        {
            // With the default fyk of 450 MPa: 450/1.15 ≈ 391.3 MPa.
            get { return fyk / 1.15; }
        }

        [SdM(uSdM.MPa, uSdM.MPa)]
        [Description("Resistenza media a trazione del calcestruzzo (0.30·fck^(2/3))")]
        [Category("C) Materiali")]
        public double fctm
        {
            // With fck 25: 25^(2/3) ≈ 8.55, times 0.30 ≈ 2.57 MPa. A negative fck gives NaN from
            // Math.Pow.
            get { return 0.30 * Math.Pow(fck, 2.0 / 3.0); }
        }
    }
}
