/*
 * Works out how much water a detention check must hold. Its inputs are stored through
 * getVar/setVar under the property names, and getHideProperties with a closed dropdown converter
 * decides which of them the grid shows for the chosen inflow type, rainfall law and file
 * extension. Input setters call changeData, which points the static csiAfflussoDeflusso.parent at
 * this object, and needRecalc reads that pointer to decide whether activation may skip
 * recomputing. The "Calcolo volumi" command runs recalc("@calc") and then opens the list of type
 * 612 results. calcQin, calcQu and getAreaInf return 0 here; the ponding-time and Green–Ampt
 * infiltration helpers combine them with the soil properties.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections.Generic;


namespace selbeZa
{
    public class csiLaminazione : csiObject
    {
        /// <summary>
        /// The letter prefix sets the order of the grid groups; catIetogramma and catIdrogramma
        /// share the same prefix.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catPortataCostante = "B) Portata costante";
        public const string catAreaIntervento = "C) Area di intervento";
        public const string catLeggePioggia = "D) Legge di pioggia";
        public const string catIetogramma = "E) Ietogramma di pioggia";
        public const string catIdrogramma = "E) Idrogramma";
        public const string catTerreno = "G) Caratteristiche del terreno";
        public const string catVerifica = "V) Verifica";

        /// <summary>
        /// Returned by datiIdrogramma, whose setter is empty, so the grid can edit this collection
        /// but never replace it.
        /// </summary>
        private CurveTabCollection _idrogramma;
        /// <summary>
        /// Rainfall and basin model, built in the subclass's initCalc for rainfall-law inflow;
        /// calcWp and the rainfall branches need it set first.
        /// </summary>
        protected Bacini bacino;
        protected double H;

        /// <summary>
        /// Index 0 is the default of the TipoQe and TipoLP getters, and later code matches
        /// substrings of these entries ("costante", "Legge", "Monomia", "Arpa"), so rewording an
        /// entry changes what is hidden and computed.
        /// </summary>
        public static string[] _ListofTipoQe = new string[] { "Legge di pioggia", "Portata costante" };
        public static string[] _ListofTipoLP = new string[] { "Monomia", "Arpa Lombardia" };

        /// <summary>
        /// Standard values are both supported and exclusive, so TipoLP and TipoQe can only be
        /// picked from the list, never typed freely.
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

            /// <summary>
            /// Chooses the list by the name of the property being edited; any other property gets
            /// null, meaning no standard values.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("TipoLP"))
                    return new StandardValuesCollection(_ListofTipoLP);

                if (context.PropertyDescriptor.Name.Equals("TipoQe"))
                    return new StandardValuesCollection(_ListofTipoQe);

                return null;
            }
        }

        /// <summary>
        /// Unlike the other constructors this one never calls init, so the defaults for a, n and
        /// passo are not applied.
        /// </summary>
        public csiLaminazione(csiComponent component) : base(component, 0) { }
        public csiLaminazione(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiLaminazione(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        /// <summary>
        /// Only values still at zero are filled (a=65, n=0.5, passo=60), so a loaded object keeps
        /// its inputs, while a zero the user entered is replaced again.
        /// </summary>
        public override void init()
        {
            base.init();
            if (a == 0)
                a = 65;
            if (n == 0)
                n = 0.5d;

            if (passo == 0)
            {
                passo = 60;
            }
        }
        public override String objectName()
        {
            return "Laminazione";
        }
        public override int csiType()
        {
            return 619;
        }
        public override int getIcon(int mode)
        {
            return 1166;
        }
        public override bool isSingle()
        {
            return true;
        }
        /// <summary>
        /// Rules are applied in sequence and may add the same name twice. Example: TipoQe "Portata
        /// costante" with TipoLP "Monomia" hides Te-free items such as datiIdrogramma, the whole
        /// rainfall and basin block, datiIetogramma, and then a1 to aT a second time.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> ret = new List<string>();
            if (!TipoQe.Contains("costante"))
            {
                ret.AddRange(new string[] { "Te", "Qe" });
            }
            if (!TipoQe.Contains("Idrogramma"))
            {
                ret.AddRange(new string[] { "datiIdrogramma" });
            }
            if (!TipoQe.Contains("Legge"))
            {
                ret.AddRange(new string[] { "TipoLP", "a1", "GEV_alfa", "GEV_K", "GEV_eps", "Tr", "wT", "aT", "a", "n", "Tp" });
                ret.AddRange(new string[] { "Stot", "Phi", "Tc" });
            }
            if (!TipoQe.Contains("Ietogramma"))
            {
                ret.AddRange(new string[] { "datiIetogramma" });
            }
            // Within the rainfall law, only the chosen law's coefficients remain: Monomia keeps a
            // and n, Arpa keeps the GEV and return-period values.
            if (TipoLP.Contains("Monomia"))
            {
                ret.AddRange(new string[] { "a1", "GEV_alfa", "GEV_K", "GEV_eps", "Tr", "wT", "aT" });
            }
            if (TipoLP.Contains("Arpa"))
            {
                ret.AddRange(new string[] { "a", "n" });
            }
            // getExt adds a set by document extension: "lamina" hides Nome, while "fgn" and "def"
            // hide the inflow and basin inputs.
            if (getExt().Equals("lamina"))
            {
                ret.Add("Nome");
            }
            if (getExt().Equals("fgn") || getExt().Equals("def"))
            {
                ret.AddRange(new string[] { "TipoQe", "Qe", "TipoLP", "a", "n", "Stot", "Phi", "Tc" });
            }
            return ret.ToArray();
        }
        public virtual double calcQin(double t)
        {
            return 0;
        }
        public virtual double calcQu(double h)
        {
            return 0;
        }
        /// <summary>
        /// Steps time in hours by 0.1 up to Ts/60 (Ts in minutes). Each step adds inflow volume to
        /// W and W over a thousand times getAreaInf to Tc, then evaluates the ponding-time
        /// expression with the mean rate Tc/t. It returns the first value whose magnitude is at
        /// most t, or 0 if none fits. getAreaInf must be non-zero, otherwise the double divisions
        /// yield infinity or NaN instead of throwing.
        /// </summary>
        public double calcTp(double K, double psi, double n, double theta0)
        {
            double Qe, W, A_inf, Tp, Tc;


            W = 0;
            Tc = 0;
            // With Ts=120 the bound is 2, so at most 20 steps of 0.1 h are evaluated; calcQin
            // below receives seconds.
            for (double t = 0.1; t <= Ts / 60; t += 0.1)
            {
                Qe = calcQin(t * 3600);
                W += Qe * t * 3600;

                A_inf = getAreaInf() * 1000;
                Tc += W / A_inf;

                Tp = (Tc / t);
                // Tp is reused: first as the mean rate, then as K·psi·(n−theta0)/(rate·(rate−K));
                // a rate of 0 or equal to K makes the denominator zero.
                Tp = K * psi * (n - theta0) / (Tp * (Tp - K));
                if (Math.Abs(Tp) <= t)
                {
                    return Tp;
                }
            }
            return 0;

        }
        /// <summary>
        /// Chicago hyetograph value for t in seconds, converted to hours; for any TipoQe without
        /// "Legge" it returns 0 and bacino is not touched.
        /// </summary>
        public double calcWp(double t)
        {
            double w = 0;
            if (TipoQe.Contains("Legge"))
            {
                w = bacino.ietogrammaChicago(t / 3600);
            }
            return w;
        }
        /// <summary>
        /// Closed form for a given rate w: K=1, psi=300, n=0.35, theta0=0.175, w=2 gives
        /// 52.5/(2·1)=26.25.
        /// </summary>
        public double calcTp(double w, double K, double psi, double n, double theta0)
        {
            return K * psi * (n - theta0) / (w * (w - K));
        }
        /// <summary>
        /// Initial water content as saturation percent times porosity: S=50, nt=0.35 gives 0.175.
        /// </summary>
        public double getTheta()
        {
            return (S / 100) * nt;
        }
        /// <summary>
        /// Solves the Green–Ampt equation F = K·t + psi0·ln(1 + F/psi0) by fixed-point iteration
        /// from F=0, with psi0 = (nt − theta0)·(H + psi). It stops once two iterates differ by less
        /// than 0.0001, or after 101 passes, and returns the last iterate either way. The parameter
        /// H hides the field of the same name. With K=1, t=1, psi0=52.5 the iterates are 1, then 1
        /// + 52.5·ln(1 + 1/52.5) ≈ 1.99.
        /// </summary>
        public double calcFt(double t, double K, double H, double psi)
        {
            double theta0 = getTheta();
            double F0 = 0;
            double F1 = 0;
            double psi0 = (nt - theta0) * (H + psi);
            int iter = 0;

            do
            {
                F1 = K * t + psi0 * Math.Log(1 + F0 / psi0);
                if (Math.Abs(F1 - F0) < 0.0001)
                    break;
                F0 = F1;
                iter++;
            }
            while (iter <= 100);

            return F1;
        }
        /// <summary>
        /// Infiltration rate K·(F + psi0)/F from the cumulative depth; F must be positive, since
        /// K·t equal to 0 yields infinity or NaN.
        /// </summary>
        public double calcft(double t, double K, double H, double psi)
        {
            double F = calcFt(t, K, H, psi);
            double theta0 = getTheta();
            return K * (F + (nt - theta0) * (H + psi)) / F;
        }

        public virtual double getAreaInf()
        {
            return 0;
        }
        /// <summary>
        /// On insert, a name already held by an object of the same type is rejected before the
        /// empty-name test; every other mode passes.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
            {
                return csiCheck.getFalse("Nome già utilizzato");
            }
            if (mode == checkMode.insert && Nome.Equals(""))
            {
                return csiCheck.getFalse("Nome non assegnato");
            }
            return csiCheck.getTrue();
        }
        /// <summary>
        /// Holds one command, numbered 1 and keyed by its title, which ExecuteAction uses to find
        /// it; ot_type 612 matches the type counted in needRecalc and listed after a run.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> k = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd = null;
            cmd = new csiActionCommand(component, this);
            cmd.cmd = k.Count + 1;
            cmd.bSend2obj = true;
            cmd.ot_type = 612;
            cmd.title = "Calcolo volumi";
            cmd.icon = 250;
            cmd.bDataEditView = true;
            k.Add(cmd.title, cmd);
            return k;
        }

        public virtual bool needRecalc(string name)
        {
            if (name.Equals("@activate"))
            {
                if (csiAfflussoDeflusso.parent.Equals(getLink()) && component.getDataCount(612) > 0)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// csiAfflussoDeflusso.parent is static, so this marks which object the shared 612 results
        /// belong to.
        /// </summary>
        public virtual void changeData()
        {
            csiAfflussoDeflusso.parent = getLink();
        }
        /// <summary>
        /// Returns true for the volume command even when recalc fails, so the base handler is not
        /// tried; the result list opens only after a successful run.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            if (component.getCommandKey(getCommands(), action).Equals("Calcolo volumi"))
            {
                if (recalc("@calc"))
                {
                    csiActionCommand.ShowListEditor(component, this, 612, "Afflussi-Deflussi", false);
                }
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        [Description("Nome della verifica"), Category(catGenerale), Position (1, 1)]
        public String Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }
        [DisplayName("Portata entrante"), Description("Tipo di portata entrante"), Category(catGenerale), TypeConverter(typeof(objStringConverter))]
        [Refresh()]
        public String TipoQe
        {
            get { return getCheckString("TipoQe", _ListofTipoQe[0]); }
            set
            {
                setVar("TipoQe", value);
                changeData();
            }
        }
        [SdM(uSdM.min), DisplayName("Durata di simulazione"), Description("Durata di simulazione"), Category(catGenerale)]
        public double Ts
        {
            get { return getVarD("Ts"); }
            set
            {
                setVar("Ts", value);
                changeData();
            }
        }
        [SdM(uSdM.min, 1), Range("[1;60]"), DisplayName("Passo di restituzione"), Description("Passo di restituzione"), Category(catGenerale)]
        public int passo
        {
            get { return getVarI("passo"); }
            set
            {
                // A value outside 1–60 minutes is not stored; showRange reports the limits and the
                // previous value stays.
                if (checkRange("passo", value))
                {
                    setVar("passo", value);
                    changeData();
                }
                else
                    showRange("passo");
            }
        }
        // PORTATA costante
        [SdM(uSdM.mc_sec, -3), DisplayName("Q.entrante"), Description("Portata entrante"), Category(catPortataCostante)]
        public double Qe
        {
            get { return getVarD("Qe"); }
            set
            {
                setVar("Qe", value);
                changeData();
            }
        }
        [SdM(uSdM.min), DisplayName("Durata di erogazione"), Description("Durata di erogazione"), Category(catPortataCostante)]
        public double Te
        {
            get { return getVarD("Te"); }
            set
            {
                setVar("Te", value);
                changeData();
            }
        }

        // Legge di pioggia
        [DisplayName("Legge di pioggia"), Description("Legge di pioggia adottata"), Category(catLeggePioggia), TypeConverter(typeof(objStringConverter))]
        [Refresh()]
        public String TipoLP
        {
            get { return getCheckString("TipoLP", _ListofTipoLP[0]); }
            set
            {
                setVar("TipoLP", value);
                changeData();
            }
        }
        [SdM(uSdM.mm_h, -3), DisplayName("Coefficiente pluviometrico orario"), Description("Coefficiente pluviometrico orario a1"), Category(catLeggePioggia)]
        public double a1
        {
            get { return getVarD("a1"); }
            set
            {
                setVar("a1", value);
                changeData();
            }
        }
        [DisplayName("GEV alfa"), Description("Coefficiente GEV alfa"), Category(catLeggePioggia)]
        public double GEV_alfa
        {
            get { return getVarD("GEV_alfa"); }
            set
            {
                setVar("GEV_alfa", value);
                changeData();
            }
        }
        [DisplayName("GEV K"), Description("Coefficiente GEV K"), Category(catLeggePioggia)]
        public double GEV_K
        {
            get { return getVarD("GEV_K"); }
            set
            {
                setVar("GEV_K", value);
                changeData();
            }
        }
        [DisplayName("GEV eps"), Description("Coefficiente GEV eps"), Category(catLeggePioggia)]
        public double GEV_eps
        {
            get { return getVarD("GEV_eps"); }
            set
            {
                setVar("GEV_eps", value);
                changeData();
            }
        }
        [SdM(uSdM.anno, 1), DisplayName("Tempo di ritorno adottato"), Description("Tempo di ritorno adottato"), Category(catLeggePioggia)]
        public double Tr
        {
            get { return getVarD("Tr"); }
            set
            {
                setVar("Tr", value);
                changeData();
            }
        }
        [TypeConverter(typeof(edsLibraryDoubleConverter)), DisplayName("Coefficiente di crescita"), Description("Coefficiente di crescita con Tr"), Category(catLeggePioggia)]
        public double wT
        {
            get { return getVarD("wT"); }
        }
        [DisplayName("Coefficiente di scala n"), Description("Coefficiente di scala n"), Category(catLeggePioggia)]
        public double n
        {
            get { return getVarD("n"); }
            set
            {
                setVar("n", value);
                changeData();
            }
        }
        [TypeConverter(typeof(edsLibraryDoubleConverter)), SdM(uSdM.mm_h, -3), DisplayName("Coefficiente pluviometrico a"), Description("Coefficiente pluviometrico a"), Category(catLeggePioggia)]
        public double aT
        {
            get { return getVarD("aT"); }
        }
        [TypeConverter(typeof(edsLibraryDoubleConverter)), SdM(uSdM.mm_h, -3), DisplayName("Coefficiente pluviometrico a"), Description("Coefficiente pluviometrico a"), Category(catLeggePioggia)]
        public double a
        {
            get { return getVarD("a"); }
            set
            {
                setVar("a", value);
                changeData();
            }
        }
        [SdM(uSdM.mq), DisplayName("Superficie totale"), Description("Superficie totale del bacino"), Category(catAreaIntervento)]
        public double Stot
        {
            // Stot, Phi, Tc and the soil values below have setters without changeData, so editing
            // them leaves parent and stored results as they are.
            get { return getVarD("Stot"); }
            set { setVar("Stot", value); }
        }
        [TypeConverter(typeof(edsLibraryDoubleConverter)), DisplayName("Coefficiente di afflusso medio"), Description("Coefficiente di afflusso medio del bacino"), Category(catAreaIntervento)]
        public double Phi
        {
            get { return getVarD("Phi"); }
            set { setVar("Phi", value); }
        }
        [SdM(uSdM.min), DisplayName("Tempo di corrivazione medio"), Description("Tempo di corrivazione medio del bacino"), Category(catAreaIntervento)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Tc
        {
            get { return getVarD("Tc"); }
            set { setVar("Tc", value); }
        }
        [SdM(uSdM.min), DisplayName("Durata di pioggia"), Description("Durata della pioggia"), Category(catGenerale)]
        public double Tp
        {
            get { return getVarD("Tp"); }
            set
            {
                setVar("Tp", value);
                changeData();
            }
        }
        [DisplayName("Ietogramma"), Description("Dati ietogramma: intensità in mm/h"), Category(catIetogramma), Refresh()]
        public string datiIetogramma
        {
            get { return getVarS("datiIetogramma"); }
            set
            {
                setVar("datiIetogramma", value);
                changeData();
            }
        }
        [Editor(typeof(CurveTabCollectionEditor), typeof(UITypeEditor)), DisplayName("Dati"), Description("Dati idrogramma: portata in l/s"), Category(catIdrogramma)]
        public CurveTabCollection datiIdrogramma
        {
            get
            {
                return _idrogramma;
            }
            set
            {
            }
        }
        [Description("Verifica volume"), Category(catVerifica)]
        public string Verifica
        {
            get { return getVarS("Verifica"); }
        }
        [TypeConverter(typeof(edsLibraryDoubleConverter)), SdM(uSdM.mm_h, -3), Decimal(6), DisplayName("Permeabilità verticale"), Description("Valore della permeabilità verticale in funzione del tipo di terreno"), Category(catTerreno)]
        public double K
        {
            get { return getVarD("K"); }
            set { setVar("K", value); }
        }
        [DisplayName("Saturazione"), Description("Grado di saturazione [%]"), Category(catTerreno), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double S
        {
            get { return getVarD("S"); }
            set { setVar("S", value); }
        }
        [DisplayName("Porosità terreno"), Description("Indice di porosità del terreno ]0;1["), Category(catTerreno), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double nt
        {
            // With nt equal to theta0, psi0 in calcFt is 0 and its first division is 0/0, giving
            // NaN.
            get { return getVarD("nt"); }
            set { setVar("nt", value); }
        }
        [TypeConverter(typeof(edsLibraryDoubleConverter)), SdM(uSdM.m, -3), DisplayName("Carico di suzione"), Description("Valore del carico di suzione"), Category(catTerreno)]

        public double psi
        {
            // Entered in metres; the subclass passes psi·1000 because the infiltration routines
            // work in millimetres.
            get { return getVarD("psi"); }
            set { setVar("psi", value); }
        }
        [TypeConverter(typeof(edsLibraryDoubleConverter)), SdM(uSdM.mc), DisplayName("Volume max invasato"), Description("Volume max invasato"), Category(catVerifica)]
        public double Vmax_inv
        {
            get { return getVarD("Vmax_inv"); }
        }
    }
}
