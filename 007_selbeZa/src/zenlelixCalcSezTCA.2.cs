/*
 * Holds the input data shared by T-section calculations: outer size, flange and web thickness,
 * tensile and compressed reinforcement, and the two covers. Subclasses read these properties when
 * they build their section objects. Values are kept through getVarD and setVar, except that Base
 * and Altezza are stored through setVarRange.
 */
using System;
using System.ComponentModel;
using zenlelixMaps.Geo;
using sdObjDetail;

namespace selbeZa
{
    public class zenlelixCalcSezTCA : zenlelixCalcVerCA
    {
        public zenlelixCalcSezTCA(zenlelixComponent component) : base(component) { }
        public zenlelixCalcSezTCA(zenlelixComponent component, int index) : base(component, index) { }
        public zenlelixCalcSezTCA(zenlelixComponent component, int index, bool bInit) : base(component, index) { }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Applied after the base defaults, giving a 30 by 60 section with 3 of cover on both
            // faces.
            Base = 30;
            Altezza = 60;
            c = 3;
            c2 = 3;
        }

        public override int getIcon(int mode)
        {
            // Returns a fixed icon number whatever the mode.
            return 1147;
        }


        /// <summary>
        /// The Range attribute sets 10 to 200 for both Base and Altezza, and each setter stores its
        /// value through setVarRange under the property name.
        /// </summary>
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [selbeZa.Range("[10;200]")]
        [Description("Base sezione")]
        [Category("D) Geometria")]
        public double Base
        {
            get { return getVarD(); }
            set { setVarRange("Base", value); }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [selbeZa.Range("[10;200]")]
        [Description("Altezza sezione")]
        [Category("D) Geometria")]
        public double Altezza
        {
            get { return getVarD(); }
            set { setVarRange("Altezza", value); }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Spessore ala")]
        [Description("Spessore ala")]
        [Category("D) Geometria")]
        public double s_ala
        {
            // Unlike Base and Altezza, this has no range attribute; a zero here makes the
            // T-section check stop early.
            get { return getVarD(); }
            set { setVar(value); }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Spessore nervatura")]
        [Description("Spessore nervatura")]
        [Category("D) Geometria")]
        public double s_nervatura
        {
            get { return getVarD(); }
            set { setVar(value); }
        }

        [SdMAttribute(uSdM.cmq, uSdM.cmq)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DisplayName("Area di ferro tesa")]
        [Description("Area di ferro tesa")]
        [Category("E) Armature")]
        public zenlelixFerriCA Aft
        {
            // Always returns iAft; the setter ignores assignments, so reinforcement is changed
            // through the returned object.
            get { if (!iAft._ferri.Equals("")) return iAft; else { string s = getVarS("Aft"); if (s.Equals("0")) s = ""; return iAft; } }
            set { return; }
        }

        [SdMAttribute(uSdM.cmq, uSdM.cmq)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DisplayName("Area di ferro compressa")]
        [Description("Area di ferro compressa")]
        [Category("E) Armature")]
        public zenlelixFerriCA Afc
        {
            // Follows the same pattern for the compressed reinforcement, through iAfc.
            get { if (!iAfc._ferri.Equals("")) return iAfc; else { string s = getVarS("Afc"); if (s.Equals("0")) s = ""; return iAfc; } }
            set { return; }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("copriferro in zona tesa")]
        [Description("Copriferro in zona tesa")]
        [Category("D) Geometria")]
        public double c
        {
            // Subclasses pass this as copriferro, and c2 as copriferro2.
            get { return getVarD(); }
            set { setVar(value); }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("copriferro in zona compressa")]
        [Description("Copriferro in zona compressa")]
        [Category("D) Geometria")]
        public double c2
        {
            get { return getVarD(); }
            set { setVar(value); }
        }

    }
}
