/*
 * Holds the parameters for the static check of pipes as one record of type 5004, since isSingle
 * returns true. They are split into three grid categories: rigid ultimate limit state, rigid
 * allowable stress under the French standard, and flexible. Only Ps, vz and vd read through
 * getCheckDouble with 440, 1 and 1. All the other values read through getVarD. The class does not
 * override init, so no defaults are written on creation.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;


namespace selbeZa
{
    public class csiProgettoVerificaStaticaTubo : csiObject
    {
        /// <summary>
        /// The grid sorts category names alphabetically, so the letter and number prefixes set the
        /// order of the groups.
        /// </summary>
        public const String catGenerale = "A) Generale";
        public const String catRigidaSLU = "C.1) Verifica Rigida - SLU";
        public const String catRigidaTA = "C.2) Verifica Rigida - TA (Normativa francese)";
        public const String catFlessibile = "C.3) Verifica Flessibile";
        public csiProgettoVerificaStaticaTubo(csiComponent component)
            : base(component, 0)
        { }

        public csiProgettoVerificaStaticaTubo(csiComponent component, int index)
            : base(component, index)
        { }

        public csiProgettoVerificaStaticaTubo(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override string objectName()
        { return "ProgettoVerificaStaticaTubo"; }


        public override int csiType()
        { return 5004; }

        public override bool isSingle()
        { return true; }


        public override int getIcon(int mode)
        {
            return 1037;
        }

        #region gestione DataTable

        /// <summary>
        /// The SdM attribute tags this value with kN/m² units.
        /// </summary>
        [SdM(uSdM.kN_mq, uSdM.kN_mq)]
        [DisplayName("Classe di resistenza")]
        [Description("Classe di resistenza")]
        [Category(catRigidaSLU)]
        public double ClasseRes { get { return getVarD("ClasseRes"); } set { setVar("ClasseRes", value); } }

        [DisplayName("Coeff. di sicurezza a rottura")]
        [Description("Coefficiente di sicurezza a rottura")]
        [Category(catRigidaSLU)]
        public double CoeffSicR { get { return getVarD("CoeffSicR"); } set { setVar("CoeffSicR", value); } }


        /// <summary>
        /// Reads through getCheckDouble with 440, and its unit is tagged as MPa.
        /// </summary>
        [SdM(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Pressione di scoppio")]
        [Description("Pressione idraulica interna di scoppio in assenza di carico esterno")]
        [Category(catRigidaSLU)]
        public double Ps {get { return getCheckDouble("Ps", 440); } set { setVar("Ps", value); }
        }
        
        /// <summary>
        /// The safety factors for bursting and crushing both go through getCheckDouble with 1.
        /// </summary>
        [DisplayName("Coeff. di sicurezza allo scoppio")]
        [Description("Coefficiente di sicurezza allo scoppio")]
        [Category(catRigidaSLU)]
        public double vz { get { return getCheckDouble("vz", 1); } set { setVar("vz", value); } }

        [DisplayName("Coeff. di sicurezza allo schiacciamento")]
        [Description("Coefficiente di sicurezza allo schiacciamento")]
        [Category(catRigidaSLU)]
        public double vd { get { return getCheckDouble("vd", 1); } set { setVar("vd", value); } }


        [DisplayName("Coeff. momento")]
        [Description("Coefficiente momento Kalfa")]
        [Category(catRigidaTA)]
        public double Kalfa { get { return getVarD("Kalfa"); } set { setVar("Kalfa", value); } }

        /// <summary>
        /// This and SigmaLimF share the display name "Sigma limite" but are stored under separate
        /// keys and shown in different categories.
        /// </summary>
        [SdM(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Sigma limite")]
        [Description("Sigma limite")]
        [Category(catRigidaTA)]
        public double SigmaLimR { get { return getVarD("SigmaLimR"); } set { setVar("SigmaLimR", value); } }


        /// <summary>
        /// The value is in per mille, as its description says.
        /// </summary>
        [DisplayName("Deformazione limite")]
        [Description("Deformazione limite [per mille]")]
        [Category(catRigidaTA)]
        public double DefLimR { get { return getVarD("DefLimR"); } set { setVar("DefLimR", value); } }


        [DisplayName("Coeff. di sicurezza a flessione")]
        [Description("Coefficiente di sicurezza a flessione")]
        [Category(catRigidaTA)]
        public double CoeffSicFlessR { get { return getVarD("CoeffSicFlessR"); } set { setVar("CoeffSicFlessR", value); } }

        /// <summary>
        /// The value is a percentage of the pipe diameter, as its description says.
        /// </summary>
        [DisplayName("Inflessione massima")]
        [Description("Inflessione massima [% diametro]")]
        [Category(catFlessibile)]
        public double InflessioneMax { get { return getVarD("InflessioneMax"); } set { setVar("InflessioneMax", value); } }


        [SdM(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Sigma limite")]
        [Description("Sigma limite")]
        [Category(catFlessibile)]
        public double SigmaLimF { get { return getVarD("SigmaLimF"); } set { setVar("SigmaLimF", value); } }


        [DisplayName("Deformazione limite")]
        [Description("Deformazione limite [per mille]\n\rAWWA")]
        [Category(catFlessibile)]
        public double DefLimF { get { return getVarD("DefLimF"); } set { setVar("DefLimF", value); } }


        [DisplayName("Corff. di sicurezza a flessione")]
        [Description("Coefficiente di sicurezza a flessione\n\rAWWA")]
        [Category(catFlessibile)]
        public double CoeffSicFlessF { get { return getVarD("CoeffSicFlessF"); } set { setVar("CoeffSicFlessF", value); } }
        #endregion
    }
}
