/*
 * Computes and stores the SLU checks for one member of a structure. The static add method reads
 * the member's section parameters, length, distributed load and axial force, together with the
 * structure's fyk, Es and gammaM. From these it computes resistances for axial force, compression
 * buckling, and combined bending with shear. Each value and an SI/NO outcome are stored as object
 * variables, and the finished object is registered with the component. The read-only properties
 * expose those variables in three check categories, and checkActionCommand picks the matching
 * column set for list views by mode.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Verifica SLU di un'asta della struttura
    /// </summary>
    public class csiVerificaAstaStruttura : csiObject
    {
        private const string catGenerale = "A) Generale";
        private const string catSLU_SforzoNormale = "B) Verifica SLU sforzo normale";
        private const string catSLU_Instabilità = "C) Verifica SLU instabilità a compressione";
        private const string catSLU_LocalePTF = "D) Verifica SLU locale a presso/tensoflessione";

        #region Costruttori

        /// <summary>
        /// Uses index 0 and skips init; add builds instances this way and then creates the data row
        /// itself.
        /// </summary>
        public csiVerificaAstaStruttura(csiComponent component) : base(component, 0)
        {

        }

        public csiVerificaAstaStruttura(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Runs init only when bInit is true.
        /// </summary>
        public csiVerificaAstaStruttura(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }

        #endregion

        #region Standard
        override public void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "VerificaAstaStruttura";
        }

        public override int csiType()
        {
            return 3248;
        }

        public override int getIcon(int mode)
        {
            return 147;
        }
        #endregion

        #region Metodi

        /// <summary>
        /// Crea e aggiunge la verifica dell'asta indicata
        /// </summary>
        public static csiVerificaAstaStruttura add(csiComponent component, csiStruttura struttura, csiAstaStruttura asta)
        {
            csiVerificaAstaStruttura verifica = new csiVerificaAstaStruttura(component);
            csiTipologia tipologia = asta.getTipologia();
            // The row is created and given defaults before any value is set, so every setVar below
            // overwrites the defaults. Values that are read back through properties, such as q, L
            // and Ned, must be set before the lines that use them.
            verifica.createDataRow();
            verifica.setDefault();
            verifica.setVar("Asta", asta.Nome);
            verifica.setVar("Tipologia", tipologia.Nome);
            verifica.setVar("L", asta.getLunghezza(0));
            // Qy is scaled by the cosine of RotZ, which is converted from degrees to radians. For
            // example, Qy 4 at 60 degrees gives q 2.
            verifica.setVar("q", asta.getQy() * Math.Cos(asta.getRotZ() * Math.PI / 180));
            // Ned stores N1 with its sign reversed. The checks below compare absolute values, so
            // the sign affects only what is displayed.
            verifica.setVar("Ned", -asta.N1);
            // M is q·L²/8 and T is q·L/2, using the stored q and L. For example, q 2 and L 4 give
            // M 4 and T 4.
            verifica.setVar("M", verifica.q * Math.Pow(verifica.L, 2) / 8);
            verifica.setVar("T", verifica.q * verifica.L / 2);

            double gammaM = struttura.getGammaM();
            double fyk = struttura.getfyk();
            double Es = struttura.getEs();
            double alfa = tipologia.getParameter("alfa");
            // A missing or zero alfa parameter falls back to 0.21.
            if (alfa == 0)
                alfa = 0.21;
            double riy = tipologia.getParameter("riy");
            // Section parameters are scaled up before use: Iy by 10000, A and Avz by 100, Wely and
            // Wply by 1000. The results are divided back down (Nrd and Vrd by 1000, Mrd by 1e6) to
            // match the kN and kNm units declared on the properties.
            double Iy = tipologia.getParameter("Iy") * 10000;
            double A = tipologia.getParameter("A") * 100;
            double Wely = tipologia.getParameter("Wely") * 1000;
            double Wply = tipologia.getParameter("Wply") * 1000;
            double Avz = tipologia.getParameter("Avz") * 100;
            double tf = tipologia.getParameter("tf");
            tipologia.Forma2D.getLarghezza(uSdM_L.mm);
            // lunghezza is taken from the 2D shape in mm and is used only in the IPE/HE term a
            // below.
            double lunghezza = tipologia.Forma2D.getLunghezza(uSdM_L.mm);

            // Sforzo normale
            double Nrd = A * fyk / gammaM;
            // Example: an A parameter of 10 becomes 1000; with fyk 275 and gammaM 1.05, Nrd is
            // 1000·275/1.05 ≈ 261905, stored as about 261.9.
            Nrd /= 1000;
            verifica.setVar("Nrd", Nrd);
            // A check passes with SI when the absolute acting value does not exceed the absolute
            // resistance, so tension and compression are treated alike.
            if (Math.Abs(verifica.Ned) <= Math.Abs(verifica.Nrd))
                verifica.setVar("VerificaSN", "SI");
            else
                verifica.setVar("VerificaSN", "NO");

            // Instabilità a compressione
            verifica.setVar("alfa", alfa);
            // The effective length is 0.7 times L, so L 4 gives L0 2.8. lamdas is computed from
            // L0, Es, fyk, Iy and A, and feeds fi and then chi. The stored lambda is computed
            // separately from L0 and riy.
            double L0 = 0.7 * verifica.L;
            double lamdas = verStruct.getLamdas(L0, Es, fyk, Iy, A);
            double fi = verStruct.getFi(alfa, lamdas);
            double chi = verStruct.getChi(fi, lamdas);
            verifica.setVar("lambda", verStruct.getLamda(L0, riy));
            verifica.setVar("fi", fi);
            verifica.setVar("chi", chi);
            // The buckling resistance is chi times the already converted Nrd, so it is in the same
            // unit as Ned.
            verifica.setVar("Nbrd", chi * Nrd);
            if (Math.Abs(verifica.Ned) <= Math.Abs(verifica.Nbrd))
                verifica.setVar("VerificaNc", "SI");
            else
                verifica.setVar("VerificaNc", "NO");

            // Presso/tensoflessione
            double Mrd = 0;
            double Vrd;
            // Classes up to 2 use the plastic modulus reduced by the axial ratio n. Higher classes
            // use the elastic modulus with no axial reduction.
            if (asta.Classe <= 2)
            {
                // n is the share of the axial resistance in use. For example, Ned 130.95 against
                // Nrd 261.9 gives n 0.5, which halves Mplrd before any shape term.
                double n = Math.Abs(verifica.Ned / Nrd);
                double Mplrd = Wply * fyk / gammaM;
                // For IPE and any shape type starting with HE, a = (A − 2·lunghezza·tf)/A and the
                // reduced moment is divided by (1 − 0.5a). For example, a 0.4 multiplies the (1 −
                // n) result by 1/0.8 = 1.25.
                if (tipologia.Forma2D.Tipo.Equals("IPE") || tipologia.Forma2D.Tipo.StartsWith("HE"))
                {
                    double a = (A - 2 * lunghezza * tf) / A;
                    Mrd = Mplrd * (1 - n) / (1 - 0.5 * a);
                }
                else
                {
                    Mrd = Mplrd * (1 - n);
                }
            }
            else
            {
                Mrd = Wely * fyk / gammaM;
            }
            Mrd /= 1e6;
            verifica.setVar("Mrd", Mrd);
            // The shear resistance Avz·fyk/(gammaM·√3) is computed the same way for every class.
            Vrd = Avz * fyk / gammaM / Math.Sqrt(3);
            Vrd /= 1000;
            verifica.setVar("Vrd", Vrd);
            // This check passes only when both the moment and the shear are within their
            // resistances.
            if (Math.Abs(verifica.M) <= Math.Abs(verifica.Mrd) && Math.Abs(verifica.T) <= Math.Abs(verifica.Vrd))
                verifica.setVar("VerificaPTF", "SI");
            else
                verifica.setVar("VerificaPTF", "NO");

            // The object is added to the component only after every value has been set, and the
            // same instance is returned.
            component.addNewObject(verifica);
            return verifica;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For command 1, modes 1 to 3 select the columns of the axial, buckling and
            // bending/shear sections. Any other command or mode leaves columns unchanged.
            if (ac.cmd == 1)
            {
                if (ac.mode == 1)
                    ac.columns = "Asta;Tipologia;L;Ned;Nrd;VerificaSN";
                else if (ac.mode == 2)
                    ac.columns = "Asta;Tipologia;L;lambda;alfa;fi;chi;Ned;Nbrd;VerificaNc";
                else if (ac.mode == 3)
                    ac.columns = "Asta;Tipologia;L;q;Ned;M;T;Mrd;Vrd;VerificaPTF";
            }
            return ac;
        }
        #endregion

        #region Proprietà

        [Description("Nome asta")]
        [Category(catGenerale)]
        public string Asta
        {
            get { return getVarS("Asta"); }
        }

        [Description("Tipologia")]
        [Category(catGenerale)]
        public string Tipologia
        {
            get { return getVarS("Tipologia"); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza dell'asta")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double L
        {
            get { return getVarD("L"); }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Ned")]
        [Description("Sforzo normale di calcolo: positivo di compressione/negativo di trazione")]
        [Category(catSLU_SforzoNormale)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ned
        {
            get { return getVarD("Ned"); }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Nrd")]
        [Description("Sforzo normale resistente")]
        [Category(catSLU_SforzoNormale)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Nrd
        {
            get { return getVarD("Nrd"); }
        }

        [DisplayName("Verifica")]
        [Description("Verifica a sforzo normale")]
        [Category(catSLU_SforzoNormale)]
        public string VerificaSN
        {
            get { return getVarS("VerificaSN"); }
        }

        [DisplayName("lambda")]
        [Description("Snellezza")]
        [Category(catSLU_Instabilità)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double lambda
        {
            get { return getVarD("lambda"); }
        }

        [DisplayName("alfa")]
        [Description("Coeff. alfa")]
        [Category(catSLU_Instabilità)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double alfa
        {
            get { return getVarD("alfa"); }
        }

        [DisplayName("fi")]
        [Description("Coeff. fi")]
        [Category(catSLU_Instabilità)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double fi
        {
            get { return getVarD("fi"); }
        }

        [DisplayName("chi")]
        [Description("Coeff. chi")]
        [Category(catSLU_Instabilità)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double chi
        {
            get { return getVarD("chi"); }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Nbrd")]
        [Description("Sforzo normale resistente per asta compressa")]
        [Category(catSLU_Instabilità)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Nbrd
        {
            get { return getVarD("Nbrd"); }
        }

        [DisplayName("Verifica")]
        [Description("Verifica instabilità")]
        [Category(catSLU_Instabilità)]
        public string VerificaNc
        {
            get { return getVarS("VerificaNc"); }
        }

        [SdMAttribute(uSdM.kN_m, uSdM.kN_m)]
        [DisplayName("q")]
        [Description("Carico distribuito agente direttamente sull'asta")]
        [Category(catSLU_LocalePTF)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double q
        {
            get { return getVarD("q"); }
        }

        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [DisplayName("M")]
        [Description("Momento agente nell'asta")]
        [Category(catSLU_LocalePTF)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double M
        {
            get { return getVarD("M"); }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("T")]
        [Description("Sforzo di taglio agente nell'asta")]
        [Category(catSLU_LocalePTF)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double T
        {
            get { return getVarD("T"); }
        }

        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Mrd")]
        [Description("Momento resistente dell'asta")]
        [Category(catSLU_LocalePTF)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Mrd
        {
            get { return getVarD("Mrd"); }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Vrd")]
        [Description("Taglio resistente dell'asta")]
        [Category(catSLU_LocalePTF)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vrd
        {
            get { return getVarD("Vrd"); }
        }

        [DisplayName("Verifica")]
        [Description("Verifica instabilità")]
        [Category(catSLU_LocalePTF)]
        public string VerificaPTF
        {
            get { return getVarS("VerificaPTF"); }
        }

        #endregion
    }
}
