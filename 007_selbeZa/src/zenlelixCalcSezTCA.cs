/*
 * Holds the input data shared by T-section calculations: section dimensions, flange and web
 * thicknesses, covers, and the tension and compression bar sets. Each value lives in the variable
 * store under its property name, read with getVarD or getVarS and written with setVar or
 * setVarRange. The attributes group the properties in the property grid by category and set their
 * units and display names. setDefault seeds a 30 by 60 section with covers of 3.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using selbeZaCA.TypeEditor;
using selbeZa;
using csiCommand.utility;
using selbeZaCA.UITypeEditor;

namespace selbeZa
{
    public class csiCalcSezTCA : csiCalcVerCA
    {
        public csiCalcSezTCA(csiComponent component) : base(component, 0)
        {
        }
        public csiCalcSezTCA(csiComponent component, int index) : base(component, index)
        {
        }
        public csiCalcSezTCA(csiComponent component, int index, bool bInit) : base(component, index)
        {
        }

        /// <summary>
        /// Inizializzazione 
        /// </summary>
        public override void init()
        {
            base.init();
        }
        /// <summary>
        /// Imposta i valori di default della sezione. 
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            Base = 30.0;
            Altezza = 60.0;
            c = 3.0;
            c2 = 3.0;
        }

		public override int getIcon(int mode)
		{
			// The same icon code is returned for every mode.
			return 1147;
		}

		#region Proprietà
		/// <summary>
		/// Category names start with a letter so that the alphabetically sorted grid shows the D,
		/// E, F and G groups in that order.
		/// </summary>
		[System.ComponentModel.Category("D) Geometria")]
        [System.ComponentModel.Description("Base sezione")]
        [SdM(uSdM.cm, uSdM.inch)]
        [RangeAttribute("[10;200]")]
        public double Base
        {
            get { return getVarD("Base"); }
            // setVarRange works together with the RangeAttribute of 10 to 200; s_ala and
            // s_nervatura use plain setVar.
            set { setVarRange("Base", value); }
        }

        [System.ComponentModel.Category("D) Geometria")]
        [System.ComponentModel.Description("Altezza sezione")]
        [SdM(uSdM.cm, uSdM.inch)]
        [RangeAttribute("[10;200]")]
        public double Altezza
        {
            get { return getVarD("Altezza"); }
            set { setVarRange("Altezza", value); }
        }
        [System.ComponentModel.DisplayName("Spessore ala")]
        [System.ComponentModel.Description("Spessore ala")]
        [System.ComponentModel.Category("D) Geometria")]
        [SdM(uSdM.cm, uSdM.inch)]
        public double s_ala
        {
            get { return getVarD("s_ala"); }
            set { setVar("s_ala", value); }
        }
        [System.ComponentModel.DisplayName("Spessore nervatura")]
        [System.ComponentModel.Description("Spessore nervatura")]
        [System.ComponentModel.Category("D) Geometria")]
        [SdM(uSdM.cm, uSdM.inch)]
        public double s_nervatura
        {
            get { return getVarD("s_nervatura"); }
            set { setVar("s_nervatura", value); }
        }

        [System.ComponentModel.DisplayName("Area di ferro tesa")]
        [System.ComponentModel.Description("Area di ferro tesa")]
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [System.ComponentModel.Category("E) Armature")]
        [SdM(uSdM.cmq, uSdM.cmq)]
        public selbeZa.csiFerriCA Aft
        {
            // Returns iAft in every branch; iAft and its _ferri must not be null, since
            // _ferri.Equals is called first.
            get { if (!iAft._ferri.Equals("")) return iAft; else { string s = getVarS("Aft"); if (s.Equals("0")) return iAft; } return iAft; }
            // The setter ignores assignments; with ExpandableObjectConverter the grid edits the
            // bar set through its own sub-properties.
            set { }
        }

        [System.ComponentModel.DisplayName("Area di ferro compressa")]
        [System.ComponentModel.Description("Area di ferro compressa")]
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [System.ComponentModel.Category("E) Armature")]
        [SdM(uSdM.cmq, uSdM.cmq)]
        public selbeZa.csiFerriCA Afc
        {
            // Same pattern as Aft, returning iAfc in every branch.
            get { if (!iAfc._ferri.Equals("")) return iAfc; else { string s = getVarS("Afc"); if (s.Equals("0")) return iAfc; } return iAfc; }
            set { }
        }
        [System.ComponentModel.DisplayName("copriferro in zona tesa")]
        [System.ComponentModel.Description("Copriferro in zona tesa")]
        [System.ComponentModel.Category("D) Geometria")]
        [SdM(uSdM.cm, uSdM.inch)]
        public double c
        {
            // c is the cover on the tension side and c2 the cover on the compression side; the
            // calculations pass them to sezStructCA as copriferro and copriferro2.
            get { return getVarD("c"); }
            set { setVar("c", value); }
        }
        [System.ComponentModel.DisplayName("copriferro in zona compressa")]
        [System.ComponentModel.Description("Copriferro in zona compressa")]
        [System.ComponentModel.Category("D) Geometria")]
        [SdM(uSdM.cm, uSdM.inch)]
        public double c2
        {
            get { return getVarD("c2"); }
            set { setVar("c2", value); }
        }

		#endregion
	}
}
