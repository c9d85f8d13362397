/*
 * Models a ribbed concrete floor (slab plus ribs) on top of the Solaio base class. It loads
 * concrete and steel parameters into the shared static fields of sezStructCA and works out the
 * absolute abscissa of every span and support. It then widens solid bands next to supports from
 * shear checks and sizes bottom span bars and top support bars from the ultimate-combination
 * moment envelopes. Bars are kept as up to three slots per span (Tratto) and per support
 * (Appoggio); getAfInf and getAfSup add up every slot covering an abscissa, and getSezCA builds
 * the cross section (solid rectangle, band or plain rib) used by the SLU and SLE checks.
 * PredimensionaFasce and PredimensionamentoArmature fix the call order: init, check,
 * DefinisciStrutturaSL, then the sizing steps.
 */
using csiStruct;
using static selbeZa.csiParameter;
using csiProfili;
using csiVerCA;
using csiVerLegno;

using System;
using System.Runtime.ConstrainedExecution;

namespace selbeZa
{
    /// <summary>
    /// Spans and supports come from the base lists tratti and appoggi, indexed from 1 in every loop
    /// here; the current span and support live in the shared fields tratto and appoggio, which
    /// several methods overwrite as they iterate.
    /// </summary>
    public class SolaioLC : Solaio
    {
        /// <summary>
        /// Area in m², i.e. 0.5 cm²: at or below it a span gets a single 8 mm bar over its whole
        /// length, and an end support gets the minimum bar chosen for cAfminFe.
        /// </summary>
        private const double cAfmin = 0.00005;
        /// <summary>
        /// Area in m² passed to GetFerroMin for lightly loaded end supports; tracing that loop, an
        /// 8 mm bar gives π·0.008²/4 ≈ 50.265e-6, which already reaches it, so the diameter
        /// returned is 8.
        /// </summary>
        private const double cAfminFe = 50.264e-6;

        /// <summary>
        /// Parametri Cls
        /// </summary>
        public ParametersList Cls;
        /// <summary>
        /// Prametri Acciaio
        /// </summary>
        public ParametersList Acciaio;

        public string AcciaioTralicci = "Fe510";

        /// <summary>
        /// Materiale FeB(matFeB)
        /// </summary>
        private string matFeB;
        /// <summary>
        /// Materiale Cls(matRck)
        /// </summary>
        private string matRck;

        /// <summary>
        ///Considera i Af compresse per le verifiche
        /// </summary>
        public bool bOpt_AfCompr = false;
        /// <summary>
        ///    "Ordinarie (wklim=0.3;.4)", "Aggressive (wklim=0.2;.3)","Molto Aggressive (wklim=0)")
        /// </summary>
        public int iOpt_AmbFess = 0;
        /// <summary>
        ///SLU_T
        /// </summary>
        public bool bOpt_SLUTaglio = false;
        /// <summary>
        ///    //True=Formazione fasce a norma | False=Fasce fisse(60cm interasse coppella)
        /// </summary>
        public bool bFasce = false;
        public double FasciaMin;

        public double Glater = 800.0;
        public double Lanc = 15.0;
        /// <summary>
        /// csup and cinf are in cm; init turns them into FCsup and FCinf in metres and copies them,
        /// still in cm, to sezStructCA.copriferro2 and copriferro, with interf going to interferro.
        /// </summary>
        public double csup = 3.0;
        public double cinf = 3.0;
        public double interf = 3.0;
        public double FasciaMax = 100.0;

        /// <summary>
        /// alfaCls scales fck in AssignResistenzePerVerifiche; the FRc factors divide the
        /// strengths, the SLE pair for combinazioneSL 0 to 2 and the SLU pair for 3 and 4.
        /// </summary>
        public double alfaCls = .85;
        public double FRcSLU_c = 1.5;
        public double FRcSLU_f = 1.15;
        public double FRcSLE_c = 1.0;
        public double FRcSLE_f = 1.0;

        public double FRlCu_c = .85;
        public double FRlCr_c = .6;
        public double FRlCf_c = .52;
        public double FRlCp_c = .45;
        public double tau_c = 1.6;

        public double FRlCu_f = 1.0;
        public double FRlCr_f = .7;
        public double FRlCf_f = .6;
        public double FRlCp_f = .5;

        /// <summary>
        ///copriferro superiore
        /// </summary>
        private double FCsup = 3.0 / 100.0;
        /// <summary>
        ///copriferro inferiore
        /// </summary>
        private double FCinf = 3.0 / 100.0;
        /// <summary>
        /// Coefficiente di omogeneizzazione per il calcolo delle fasce
        /// </summary>
        private double Fn = 15.0;
        /// <summary>
        /// Allowable steel and concrete stresses used by the Metodo 0 loop of GetAfminCampata and
        /// copied to sezStructCA.sigmaftmax and sigmacmax; init replaces both from the material
        /// lists, with the same fallback values.
        /// </summary>
        private double SigmaF = 2200.0;
        private double wlim;
        private double SigmaC = 85.0;
        /// <summary>
        /// Resistenza Cls caratteristica di riferimento per la soletta
        /// </summary>
        private double fctm_Rck;
        private double fcd_Rck;
        /// <summary>
        /// fck_Rck is set in init and pushed again to sezStructCA.fck before each resistance check,
        /// because that field is static and shared by all sections.
        /// </summary>
        private double fck_Rck;
        private double fctd_Rck;
        /// <summary>
        /// Resistenza cls del travetto
        /// </summary>
        private double fctm;

        /// <summary>
        /// Bar groups as {n1, d1 in mm, n2, d2 in mm, total area in cm²}, in non-decreasing order
        /// of area from 0.785 to 10.618, so GetFerriMin can take the first row that covers a need;
        /// e.g. {1,10,1,12,1.916} is one 10 mm plus one 12 mm bar, 0.785 + 1.131 cm². In every row
        /// with a second bar, d2 is larger than d1.
        /// </summary>
        public static double[,] cfgFe = new double[,]{
        {1, 10, 0, 0, 0.785},
        {1, 12, 0, 0, 1.131},
        {1, 14, 0, 0, 1.539},
        {2, 10, 0, 0, 1.571},
        {1, 10, 1, 12, 1.916},
        {1, 16, 0, 0, 2.011},
        {2, 12, 0, 0, 2.262},
        {1, 10, 1, 14, 2.325},
        {1, 12, 1, 14, 2.670},
        {2, 14, 0, 0, 3.079},
        {1, 20, 0, 0, 3.142},
        {1, 12, 1, 16, 3.142},
        {1, 14, 1, 16, 3.550},
        {1, 22, 0, 0, 3.801},
        {2, 16, 0, 0, 4.021},
        {1, 14, 1, 18, 4.084},
        {1, 16, 1, 18, 4.555},
        {1, 14, 1, 20, 4.681},
        {2, 18, 0, 0, 5.089},
        {1, 16, 1, 20, 5.152},
        {1, 26, 0, 0, 5.309},
        {1, 18, 1, 20, 5.686},
        {2, 20, 0, 0, 6.283},
        {1, 18, 1, 22, 6.346},
        {1, 20, 1, 22, 6.943},
        {1, 18, 1, 24, 7.068},
        {2, 22, 0, 0, 7.602},
        {1, 20, 1, 24, 7.665},
        {1, 18, 1, 26, 7.854},
        {1, 22, 1, 24, 8.325},
        {1, 20, 1, 26, 8.451},
        {2, 24, 0, 0, 9.048},
        {1, 22, 1, 26, 9.110},
        {1, 24, 1, 26, 9.833},
        {2, 26, 0, 0, 10.618}};

        public static string[] _ListofTipoArmatura = new string[] { "poco sensibile", "sensibile" };

        /// <summary>
        /// Passes bLog to the Solaio base; Cls and Acciaio are not set here, and init reads both,
        /// so they must be assigned before any sizing or check.
        /// </summary>
        public SolaioLC(bool bLog) : base(bLog)
        {

        }

        /// <summary>
        /// Ritorna le caratteristiche della fascia di appoggio sx al tratto indicato
        /// </summary>
        /// <param name="t">Numero del tratto</param>
        /// <returns>[estensione fascia, larghezza fascia]</returns>
        public double[] getFasciaAppoggioSx(int t)
        {
            // The support on the left of span t carries its band toward this span on its right
            // side, so that side's array (fasciaDx) is returned as the same array object; index 0
            // means no support and gives [0,0], which getSezCA and getProgVerificheSLU read as no
            // band.
            int a = getAppoggioSxTratto(t);
            if (a == 0)
            {
                return new double[2];
            }
            else
            {
                Appoggio b = (Appoggio)appoggi[a - 1];
                return b.fasciaDx;
            }
        }

        /// <summary>
        /// Ritorna le caratteristiche della fascia di appoggio dx al tratto indicato
        /// </summary>
        /// <param name="t">Numero del tratto</param>
        /// <returns>[estensione fascia, larghezza fascia]</returns>
        public double[] getFasciaAppoggioDx(int t)
        {
            // Mirror of getFasciaAppoggioSx: the support on the right of span t faces this span
            // with its left side, so fasciaSx is returned.
            int a = getAppoggioDxTratto(t);
            if (a == 0)
            {
                return new double[2];
            }
            else
            {
                Appoggio b = (Appoggio)appoggi[a - 1];
                return b.fasciaSx;
            }
        }

        /// <summary>
        /// Aggiungi ferro alla campata selezionata
        /// </summary>
        /// <param name="link">Contesto</param>
        /// <param name="ic">Indice della campata</param>
        /// <param name="qta">Quantità in numero di ferri</param>
        /// <param name="diam">Diametro in mm</param>
        /// <param name="xini">Punto iniziale in cm</param>
        /// <param name="xend">Punto terminale in cm</param>
        public void addFerroCampata(string link, int ic, int qta, int diam, double xini, double xend)
        {
            // The bound check uses ic before the left-cantilever shift; with a left cantilever ic
            // counts only the spans after it, so ic = 1 lands on tratti[1].
            if (tratti.Count < ic)
            {
                return;
            }
            if (bSbalzoSx == true)
            {
                ic++;
            }
            Tratto tr = (Tratto)tratti[ic - 1];
            int i;
            // Picks the first of the three slots whose quantity is 0; with all three taken the
            // method returns without storing anything, so a fourth group is dropped silently.
            for (i = 1; i <= 3; i++)
            {
                if (tr.fe_qta[i - 1] == 0)
                {
                    break;
                }
            }
            if (i > 3)
            {
                return;
            }
            tr.fe_qta[i - 1] = qta;
            tr.fe_d[i - 1] = diam;
            // Ends arrive in cm and are stored in metres, e.g. 350 becomes 3.5.
            tr.fe_xini[i - 1] = xini / 100.0;
            tr.fe_xfin[i - 1] = xend / 100.0;
            tr.fe_link[i - 1] = link;
        }
        public bool addFerriCampata(string link, int ic, string ferri, double xini, double xend)
        {
            //formato input ferri:ad es. 5f14+5f10
            string[] sFs = ferri.Split('+');
            if (object.Equals(sFs, null))
            {
                return false;
            }

            // Each '+'-separated part is read as quantity 'f' diameter; "5f14+5f10" makes two
            // calls, storing 5 × 14 mm and 5 × 10 mm in successive free slots.
            for (int i = 1; i <= sFs.Length; i++)
            {
                string[] sFi = sFs[i - 1].Split('f');

                // A part without exactly one 'f' returns false, but groups parsed before it stay
                // stored; Convert.ToInt16 throws on non-numeric text such as "5fx".
                if ((object.Equals(sFi, null)) || (sFi.Length != 2))
                {
                    return false;
                }
                int ti1 = Convert.ToInt16(sFi[0]);
                int ti2 = Convert.ToInt16(sFi[1]);
                addFerroCampata(link, ic, ti1, ti2, xini, xend);
            }
            return true;
        }


        /// <summary>
        /// Aggiungi ferro all'appoggio selezionato
        /// </summary>
        /// <param name="link">Contesto</param>
        /// <param name="ia">Indice dell'appoggio</param>
        /// <param name="qta">Quantità in numero di ferri</param>
        /// <param name="diam">Diametro in mm</param>
        /// <param name="xini">Punto iniziale in cm</param>
        /// <param name="xend">Punto terminale in cm</param>
        public void addFerroAppoggio(string link, int ia, int qta, int diam, double xini, double xend)
        {
            // Unlike addFerroCampata there is no cantilever shift here: ia indexes appoggi
            // directly.
            if (appoggi.Count < ia)
            {
                return;
            }
            Appoggio app = (Appoggio)appoggi[ia - 1];

            int i;
            for (i = 1; i <= 3; i++)
            {
                if (app.fe_qta[i - 1] == 0)
                {
                    break;
                }
            }
            if (i > 3)
            {
                return;
            }
            app.fe_qta[i - 1] = qta;
            app.fe_d[i - 1] = diam;
            app.fe_xini[i - 1] = xini / 100.0;
            app.fe_xfin[i - 1] = xend / 100.0;
            app.fe_link[i - 1] = link;
        }
        public bool addFerriAppoggio(string link, int ia, string ferri, double xini, double xend)
        {
            //formato input ferri:ad es. 5f14+5f10
            string[] sFs = ferri.Split('+');
            if (object.Equals(sFs, null))
            {
                return false;
            }
            for (int i = 1; i <= sFs.Length; i++)
            {
                // Same parsing and partial-update behaviour as addFerriCampata, handing each group
                // to addFerroAppoggio.
                string[] sFi = sFs[i - 1].Split('f');
                if ((object.Equals(sFi, null)) || (sFi.Length != 2))
                {
                    return false;
                }
                int ti1 = Convert.ToInt16(sFi[0]);
                int ti2 = Convert.ToInt16(sFi[1]);
                addFerroAppoggio(link, ia, ti1, ti2, xini, xend);
            }
            return true;
        }

        /// <summary>
        /// Ritorna le caratteristiche del ferro.
        /// </summary>
        /// <param name="i">Numero della campata</param>
        /// <param name="varname">Nome della variabile</param>
        /// <returns>Valore</returns>
        public double getFerroLuce(int i, string varname)
        {
            // i indexes tratti directly, without the left-cantilever shift of addFerroCampata;
            // only slots 1 and 2 can be read, through the names d1, xini1, xfin1, d2, xini2 and
            // xfin2, and any other name gives 0.
            Tratto tr = (Tratto)tratti[i - 1];

            if (varname.Equals("d1")) return tr.fe_d[0];
            if (varname.Equals("xini1")) return tr.fe_xini[0];
            if (varname.Equals("xfin1")) return tr.fe_xfin[0];
            if (varname.Equals("d2")) return tr.fe_d[1];
            if (varname.Equals("xini2")) return tr.fe_xini[1];
            if (varname.Equals("xfin2")) return tr.fe_xfin[1];
            return 0;
        }

        /// <summary>
        /// Ritorna le caratteristiche del ferro.
        /// </summary>
        /// <param name="i">Numero dell'appoggio</param>
        /// <param name="varname">Nome della variabile</param>
        /// <returns>Valore</returns>
        public double getFerroAppoggio(int i, string varname)
        {
            // Same name lookup as getFerroLuce on the support's slots 1 and 2, with i indexing
            // appoggi directly.
            Appoggio app = (Appoggio)appoggi[i - 1];

            if (varname.Equals("d1")) return app.fe_d[0];
            if (varname.Equals("xini1")) return app.fe_xini[0];
            if (varname.Equals("xfin1")) return app.fe_xfin[0];
            if (varname.Equals("d2")) return app.fe_d[1];
            if (varname.Equals("xini2")) return app.fe_xini[1];
            if (varname.Equals("xfin2")) return app.fe_xfin[1];
            return 0;
        }

        /// <summary>
        /// Assegnazioni delle resistenze di calcolo per le verifiche.
        /// </summary>
        public override void AssignResistenzePerVerifiche()
        {
            // Only Metodo 1 sets the design strengths; with any other method this method leaves
            // Rb_primo, Ra_star and Ea untouched.
            switch (this.Metodo)
            {
                case 1:
                    // combinazioneSL 0 to 2 divide by the SLE factors and 3 to 4 by the SLU ones;
                    // any other value assigns nothing. With the fallback values and case 3:
                    // Rb_primo = 0.85·20.75·10/1.5 ≈ 117.58 and Ra_star = 450·10/1.15 ≈ 3913.04.
                    switch (combinazioneSL)
                    {
                        case 0:
                            sezStructCA.Rb_primo = this.alfaCls * this.Cls.get("fck", 20.75) * 10.0 / this.FRcSLE_c;
                            sezStructCA.Ra_star = this.Acciaio.get("fyk", 450.0) * 10.0 / this.FRcSLE_f;
                            sezStructCA.Ea = this.Acciaio.get("Es", 210000.0) * 10.0;
                            break;
                        case 1:
                            sezStructCA.Rb_primo = this.alfaCls * this.Cls.get("fck", 20.75) * 10.0 / this.FRcSLE_c;
                            sezStructCA.Ra_star = this.Acciaio.get("fyk", 450.0) * 10.0 / this.FRcSLE_f;
                            sezStructCA.Ea = this.Acciaio.get("Es", 210000.0) * 10.0;
                            break;
                        case 2:
                            sezStructCA.Rb_primo = this.alfaCls * this.Cls.get("fck", 20.75) * 10.0 / this.FRcSLE_c;
                            sezStructCA.Ra_star = this.Acciaio.get("fyk", 450.0) * 10.0 / this.FRcSLE_f;
                            sezStructCA.Ea = this.Acciaio.get("Es", 210000.0) * 10.0;
                            break;
                        case 3:
                            sezStructCA.Rb_primo = this.alfaCls * this.Cls.get("fck", 20.75) * 10.0 / this.FRcSLU_c;
                            sezStructCA.Ra_star = this.Acciaio.get("fyk", 450.0) * 10.0 / this.FRcSLU_f;
                            sezStructCA.Ea = this.Acciaio.get("Es", 210000.0) * 10.0;
                            break;
                        case 4:
                            sezStructCA.Rb_primo = this.alfaCls * this.Cls.get("fck", 20.75) * 10.0 / this.FRcSLU_c;
                            sezStructCA.Ra_star = this.Acciaio.get("fyk", 450.0) * 10.0 / this.FRcSLU_f;
                            sezStructCA.Ea = this.Acciaio.get("Es", 210000.0) * 10.0;
                            break;
                    }
                    break;
            }
            // The allowable stresses are copied whatever the method; all these targets are static,
            // so every section built afterwards sees them.
            sezStructCA.sigmacmax = this.SigmaC;
            sezStructCA.sigmaftmax = this.SigmaF;

            this.AddLog("Rb_primo=" + sezStructCA.Rb_primo.ToString());
            this.AddLog("Ra_star=" + sezStructCA.Ra_star.ToString());
            this.AddLog("Ea=" + sezStructCA.Ea.ToString());
        }

        /// <summary>
        /// Controlli normativi.
        /// </summary>
        public override void ControlliNormativi()
        {
            this.AddLog("CONTROLLI NORMATIVI");
            for (int i = 1; i <= tratti.Count; i++)
            {
                // Only warnings are added, never errors, and each span is checked on its own; the
                // shared tratto field is left pointing at the last span.
                this.tratto = (Tratto)tratti[i - 1];
                // Depth must reach L/25 with a 0.1 mm tolerance: L = 5 m needs H ≥ 0.20 m.
                if (tratto.H - tratto.L / 25.0 < -0.0001)
                {
                    this.AddWarning(tratto.link + ": Hsolaio minore Spessore minimo(L/25)");
                }
                if (tratti[i - 1].H < 0.12)
                {
                    AddWarning(tratto.link + ": Hsolaio minore Spessore minimo(12 cm)");
                }
                if (tratto.Hs < 0.04)
                {
                    AddWarning(tratto.link + ": Spessore soletta inferiore al minimo(4 cm)");
                }
                // The L/10 limit on half the rib spacing skips a first span that is a left
                // cantilever and a last span that is a right cantilever; e.g. It = 0.50 gives
                // 0.25, which warns when L < 2.5 m.
                if (((i == 1 && bSbalzoSx == false) || ((i == tratti.Count && bSbalzoDx == false) || (i > 1 && i < tratti.Count))) && ((tratto.It / 2.0) > (tratto.L / 10.0)))
                {
                    AddWarning(tratto.link + ": Lunghezza della soletta collaborante maggiore max (L/10)");
                }
                // Half the spacing may not exceed 5 rib widths: Lt = 0.10 allows It up to 1.0 m.
                if ((tratto.It / 2.0) > (tratto.Lt * 5.0))
                {
                    this.AddWarning(tratto.link + ": Lunghezza della soletta collaborante maggiore max (5*s)");
                }
                // Rib width at least an eighth of the spacing: It = 0.50 needs Lt ≥ 0.0625.
                if (tratto.Lt < (0.125 * tratto.It))
                {
                    this.AddWarning(tratto.link + ": Spessore della nervatura minore min(1/8 interasse");
                }
                if (tratto.Lt < 0.08)
                {
                    AddWarning(tratto.link + ": Spessore della nervatura minore min(8 cm)");
                }
                // Spacing at most 15 slab thicknesses: Hs = 0.04 allows It up to 0.60 m.
                if (tratto.It > (tratto.Hs * 15.0))
                {
                    this.AddWarning(tratto.link + ": Interasse nervature maggiore max(15*soletta)");
                }
                // The block width is taken as the spacing minus the rib width.
                if ((tratto.It - tratto.Lt) > 0.52)
                {
                    this.AddWarning(tratto.link + ": Larghezza laterizio maggiore max(52 cm)");
                }
                if (tratto.L > 5.0)
                {
                    this.AddWarning(tratto.link + ": Luce max senza travetto rompitratto: 5 m");
                }
            }
        }


        /// <summary>
        /// Calcola il valore limite di fessurazione.
        /// </summary>
        /// <param name="condSL">Condizione di servizio</param>
        /// <returns>wklim</returns>
        public double WlimFessurazione(int condSL)
        {
            // Lookup by environment (iOpt_AmbFess 0 to 2), condSL (1 or 0) and iOpt_ArmFess (0 or
            // 1); e.g. environment 1, condSL 0, ArmFess 0 returns 0.0. Any value outside those
            // ranges falls through to -1.0, which is not a valid crack width.
            if (this.iOpt_AmbFess == 0)
            {
                if (condSL == 1)
                {
                    if (this.iOpt_ArmFess == 0)
                    {
                        return 0.3;
                    }
                    if (this.iOpt_ArmFess == 1)
                    {
                        return 0.4;
                    }
                }
                else if (condSL == 0)
                {
                    if (this.iOpt_ArmFess == 0)
                    {
                        return 0.2;
                    }
                    if (this.iOpt_ArmFess == 1)
                    {
                        return 0.3;
                    }
                }
            }
            else if (iOpt_AmbFess == 1)
            {
                if (condSL == 1)
                {
                    if (this.iOpt_ArmFess == 0)
                    {
                        return 0.2;
                    }
                    if (this.iOpt_ArmFess == 1)
                    {
                        return 0.3;
                    }
                }
                else if (condSL == 0)
                {
                    if (this.iOpt_ArmFess == 0)
                    {
                        return 0.0;
                    }
                    if (this.iOpt_ArmFess == 1)
                    {
                        return 0.2;
                    }
                }
            }
            else if (iOpt_AmbFess == 2)
            {
                if (condSL == 1)
                {
                    if (this.iOpt_ArmFess == 0)
                    {
                        return 0.0;
                    }
                    if (this.iOpt_ArmFess == 1)
                    {
                        return 0.2;
                    }
                }
                else if ((condSL == 0) && (this.iOpt_ArmFess == 0))
                {
                    return 0.0;
                }
                if ((condSL == 0) && (this.iOpt_ArmFess == 1))
                {
                    return 0.2;
                }
            }
            return -1.0;
        }

        /// <summary>
        /// Cancella tutte le armature all'interno del solaio.
        /// </summary>
        public void CancellaArmature()
        {
            int i = 1;
            while (i <= this.tratti.Count)
            {
                Tratto tratto = (Tratto)this.tratti[i - 1];
                // Each slot is reset through setferro with quantity 0, which addFerroCampata and
                // addFerroAppoggio treat as free, so the next group added lands in slot 1.
                for (int j = 1; j <= 3; j++)
                {
                    tratto.setferro(j, 0, 0, 0.0, 0.0);
                }
                i++;
            }
            i = 1;
            while (i <= this.appoggi.Count)
            {
                Appoggio appoggio = (Appoggio)this.appoggi[i - 1];
                for (int j = 1; j <= 3; j++)
                {
                    appoggio.setferro(j, 0, 0, 0.0, 0.0);
                }
                i++;
            }
        }

        /// <summary>
        /// Annulla la spandenza delle fasce d'alleggerimento.
        /// </summary>
        public void CancellaFasce()
        {
            // Zeroing extension and width on both sides makes getSezCA and getProgVerificheSLU
            // treat every span end as having no band.
            for (int i = 1; i <= appoggi.Count; i++)
            {
                Appoggio appoggio = (Appoggio)appoggi[i - 1];
                appoggio.fasciaSx[0] = (appoggio.fasciaSx[1] = 0.0);
                appoggio.fasciaDx[0] = (appoggio.fasciaDx[1] = 0.0);
            }
        }

        /// <summary>
        /// Calcola l'area minima di armatura nelle campate per il solo momento positivo.
        /// </summary>
        /// <param name="M">
        /// Momento positivo di riferimento.
        /// </param>
        /// <returns>Area minima dell'armatura.</returns>
        private double GetAfminCampata(double M)
        {
            double xn;
            double inerzia;
            double mAcciaio = 0.0;
            double af = 0.0;
            double afc = 0.0;
            double mu = 0.0;
            double mCls = 0.0;
            // Works on one rib module of width It of the span held in the shared tratto field, so
            // callers set tratto first; the useful depth is H minus the bottom cover, e.g. 0.24 -
            // 0.03 = 0.21 m.
            double It = this.tratto.It;
            double altezzaUtile = this.tratto.H - this.FCinf;
            this.AddLog("->GetAfminCampata(" + M.ToString("0.####") + ")");
            if (Metodo == 0)
            {
                int iter = 0;
                // Allowable-stress search: af grows by 1e-6 m² (0.01 cm²) until both the
                // steel-limited and the concrete-limited moments reach |M|; afc stays 0
                // throughout.
                while (Math.Abs(mAcciaio) < Math.Abs(M) || Math.Abs(mCls) < Math.Abs(M))
                {
                    af += 0.000001;
                    // xn is the centroid of the flange area It·Hs together with the steel areas
                    // multiplied by the coefficient Fn, measured from the top.
                    xn = ((It * tratto.Hs * tratto.Hs / 2.0) + (Fn * ((af * altezzaUtile) + (afc * FCsup)))) / ((It * tratto.Hs) + (Fn * (af + afc)));
                    // Second moment about xn: the It-wide block above xn, minus the parts beside
                    // the rib below Hs (width It - Lt), plus the homogenised steel terms.
                    inerzia = (It * Math.Pow(xn, 3.0) / 3.0) - ((It - tratto.Lt) * Math.Pow(xn - tratto.Hs, 3.0) / 3.0) + (Fn * af * Math.Pow(altezzaUtile - xn, 2.0)) + (Fn * afc * Math.Pow(xn - FCsup, 2.0));
                    // Moment at which the steel reaches SigmaF (stress = Fn·M·(d - xn)/I), and
                    // below it the moment at which the top fibre reaches SigmaC.
                    mAcciaio = inerzia * SigmaF / (Fn * (altezzaUtile - xn));
                    mCls = SigmaC * inerzia / xn;
                    iter++;
                    // Past 100000 steps, i.e. 0.1 m² of steel, SetError is called to report the
                    // section as insufficient.
                    if (iter > 100000)
                    {
                        base.SetError("Sezione insufficiente. Modificare la geometria");
                    }
                }
            }
            else
            {
                // Limit-state branch: a T section in cm (flange It, depth H, slab Hs, web Lt)
                // starts at 0.5 cm² and gains 0.1 cm² until its ultimate moment covers |M|; M is
                // scaled by 100·1000 for the solver and Mu scaled back the same way, and the cm²
                // result is returned in m².
                sezTCA sez = new sezTCA("T1", It * 100.0, tratto.H * 100.0, tratto.Hs * 100.0, tratto.Lt * 100.0);
                sez.Aft = 0.5;
                sez.Afc = 0.0;
                // Covers are static on sezStructCA and in cm, so they are set here from the metre
                // values, as every check method in this class does before using a section.
                sezStructCA.copriferro = FCinf * 100.0;
                sezStructCA.copriferro2 = FCsup * 100.0;
                sez.SLU(0.0, 0.0, Math.Abs(M * 100.0 * 1000.0));
                mu = sez.Mu[0] / 100.0 / 1000.0;
                while (Math.Abs(mu) < Math.Abs(M))
                {
                    sez.Aft += 0.1;
                    sez.SLU(0.0, 0.0, Math.Abs(M * 100.0 * 1000.0));
                    mu = sez.Mu[0] / 100.0 / 1000.0;
                }
                af = sez.Aft / 10000.0;
            }
            this.AddLog("<-GetAfminCampata()=" + ((af * 10000.0)).ToString("0.##") + " cmq/m di solaio");
            return af;
        }
        /// <summary>
        /// Calcola l'area minima di armatura negli appoggi per il solo momento negativo.
        /// </summary>
        /// <param name="M">
        /// Momento negativo di riferimento.
        /// </param>
        /// <returns>Area minima dell'armatura.</returns>
        private double GetAfminAppoggio(double M)
        {
            double result = 0.0;
            double mu = 0.0;
            double It = this.tratto.It;
            this.AddLog("->GetAfminAppoggio(" + M.ToString("0.####") + ")");
            // Metodo 0 has no hogging branch: it calls SetError with the internal error and
            // returns 0.
            if (this.Metodo == 0)
            {
                base.SetError(Solaio.Err.Internal);
            }
            else
            {
                // Over a support the section is a solid rectangle It wide and H deep; Aft starts
                // at 0.5 cm² and grows by 0.1 cm² until Mu reaches |M|, with SLU given a fixed
                // moment argument of 10.0.
                sezRettCA sezRettCA = new sezRettCA("R", It * 100.0, this.tratto.H * 100.0);
                sezRettCA.Aft = 0.5;
                sezRettCA.Afc = 0.0;
                sezStructCA.copriferro = this.FCinf * 100.0;
                sezStructCA.copriferro2 = this.FCsup * 100.0;
                sezRettCA.SLU(0.0, 0.0, 10.0);
                mu = sezRettCA.Mu[0] / 100.0 / 1000.0;
                while (Math.Abs(mu) < Math.Abs(M))
                {
                    sezRettCA.Aft += 0.1;
                    sezRettCA.SLU(0.0, 0.0, 10.0);
                    mu = sezRettCA.Mu[0] / 100.0 / 1000.0;
                }
                result = sezRettCA.Aft / 10000.0;
            }
            this.AddLog("<-GetAfminAppoggio()=" + ((result * 10000.0)).ToString("0.##") + " cmq/m di solaio");
            return result;
        }

        /// <summary>
        /// Calcola il ferro minimo per l'area necessaria di armatura.
        /// </summary>
        /// <param name="Afmin">
        /// Area di riferimento.
        /// </param>
        /// <returns>Diametro del ferro.</returns>
        private double GetFerroMin(double Afmin)
        {
            double result = 26.0;
            // Scans even diameters from 8 to 26 mm and returns the first whose single-bar area,
            // with the diameter in metres, reaches Afmin; e.g. Afmin = 1.5e-4 m²: 12 mm gives
            // 1.131e-4, 14 mm gives 1.539e-4, so 14. If none suffices the initial 26 is returned.
            for (double diam = 8.0; diam <= 26.0; diam += 2.0)
            {
                if (3.141592653589793 * Math.Pow(diam / 1000.0, 2.0) / 4.0 >= Afmin)
                {
                    result = diam;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Calcola il gruppo minimo di ferri per l'area necessaria di armatura.
        /// </summary>
        /// <param name="Afmin"></param>
        /// <param name="n1"></param>
        /// <param name="d1"></param>
        /// <param name="n2"></param>
        /// <param name="d2"></param>
        /// <returns></returns>
        private bool GetFerriMin(double Afmin, ref int n1, ref double d1, ref int n2, ref double d2)
        {
            bool result = false;
            // Converted to cm² to match the last column of cfgFe.
            double afCmq = Afmin * 10000.0;
            this.AddLog("->GetFerriMin(" + afCmq.ToString("0.##") + ")");
            // Needs up to the smallest row take that row directly; the loop below would pick the
            // same one.
            if (afCmq <= cfgFe[0, 4])
            {
                n1 = (int)cfgFe[0, 0];
                d1 = (int)cfgFe[0, 1];
                n2 = (int)cfgFe[0, 2];
                d2 = (int)cfgFe[0, 3];
                result = true;
            }
            else
            {
                // First row whose area covers the need, relying on the ascending order of the
                // table; e.g. 2.5 cm² passes 2.325 and takes {1,12,1,14} at 2.670 cm².
                for (int i = 1; i <= cfgFe.GetLength(0); i++)
                {
                    if (cfgFe[i - 1, 4] >= afCmq)
                    {
                        n1 = (int)cfgFe[i - 1, 0];
                        d1 = (int)cfgFe[i - 1, 1];
                        n2 = (int)cfgFe[i - 1, 2];
                        d2 = (int)cfgFe[i - 1, 3];
                        result = true;
                        break;
                    }
                }
            }
            // Above 10.618 cm² no row fits: the largest group, 2 × 26 mm, is handed back anyway,
            // the shortfall is only logged, and the method returns false.
            if (!result)
            {
                n1 = (int)cfgFe[cfgFe.GetLength(0) - 1, 0];
                d1 = (int)cfgFe[cfgFe.GetLength(0) - 1, 1];
                n2 = (int)cfgFe[cfgFe.GetLength(0) - 1, 2];
                d2 = (int)cfgFe[cfgFe.GetLength(0) - 1, 3];
                this.AddLog("Richiesta di armatura eccessiva");
            }
            if (n2 > 0)
            {
                this.AddLog(string.Concat(new string[]
                {
                    "<-GetFerriMin()=",
                    n1.ToString(),
                    "f",
                    d1.ToString(),
                    "+",
                    n2.ToString(),
                    "f",
                    d2.ToString()
                }));
            }
            else
            {
                this.AddLog(string.Concat(new string[]
                {
                    "<-GetFerriMin()=",
                    n1.ToString(),
                    "f",
                    d1.ToString()
                }));
            }
            return result;
        }

        /// <summary>
        /// Modifica la fascia di appoggio (lato Dx se L positivo, lato Sx se L negativo).
        /// </summary>
        /// <param name="app">
        /// Appoggio interessata.
        /// </param>
        /// <param name="L">
        /// Estensione fascia.
        /// </param>
        /// <param name="b">
        /// Larghezza di spandenza.
        /// </param>
        public void setFasciaAppoggio(int app, double L, double b)
        {
            // Indices outside 1..Count are ignored. L = 0 writes the right side with zero
            // extension, which getSezCA treats as no band; a negative L stores |L| on the left
            // side.
            if (app >= 1 && app <= appoggi.Count)
            {
                if (L >= 0.0)
                {
                    ((Appoggio)appoggi[app - 1]).fasciaDx[0] = L;
                    ((Appoggio)appoggi[app - 1]).fasciaDx[1] = b;
                }
                else if (L < 0.0)
                {
                    ((Appoggio)appoggi[app - 1]).fasciaSx[0] = Math.Abs(L);
                    ((Appoggio)appoggi[app - 1]).fasciaSx[1] = b;
                }
            }
        }




        public override void init()
        {
            AddLog("->init()");
            warnings.Clear();
            // Clears warnings and the calculated flag so results from an earlier run are dropped
            // before new inputs are applied.
            bIsCalc = false;
            // Covers go from cm to metres, e.g. 3 becomes 0.03.
            FCsup = csup / 100.0;
            FCinf = cinf / 100.0;
            double xcampata = 0.0;
            double xappoggio = 0.0;
            AddLog("Assegna materiale cls");

            // Each parameter falls back to the given value when the list lacks it; Cls and Acciaio
            // must already be assigned.
            matRck = Cls.Nome;
            Gcls = Cls.get("gamma", 2.5);
            SigmaC = Cls.get("sigma_amm_c", 85.0);
            Tauco = Cls.get("tau_c0", 10.0);
            Tauc1 = Cls.get("tau_c1", 5.33);
            Fn = Cls.get("c_n", 15.0);
            fck_Rck = Cls.get("fck", 24.9);
            fctm = Cls.get("fctm", 2.26);

            AddLog("Assegna materiale acciaio");
            matFeB = Acciaio.Nome;
            SigmaF = Acciaio.get("sigma_amm_f", 2200.0);

            //-Imposta parametri per il modulo verifiche
            AddLog("Imposta parametri per il modulo verifiche");
            // These static fields are shared by every section object, so the latest init sets them
            // for all; copriferro and copriferro2 are in cm here, matching what the check methods
            // set from FCinf and FCsup.
            sezStructCA.Cls = Cls;
            sezStructCA.Acciaio = Acciaio;
            sezStructCA.copriferro = cinf;
            sezStructCA.copriferro2 = csup;
            sezStructCA.interferro = interf;
            sezStructCA.fctm = fctm;
            sezStructCA.fck = fck_Rck;
            sezStructCA.fcd = Cls.get("fcd", 0.0);
            sezStructCA.fyk = Acciaio.get("fyk", 0.0);
            sezStructCA.fyd = Acciaio.get("fyd", 0.0);
            // xo is each span's absolute start: spans of 1.5, 4 and 5 m give 0, 1.5 and 5.5.
            for (int i = 1; i <= tratti.Count; i++)
            {
                ((Tratto)tratti[i - 1]).xo = xcampata;
                xcampata = xcampata + ((Tratto)tratti[i - 1]).L;
            }
            // A left cantilever has no support at its start, so the first support sits at the end
            // of span 1.
            if (bSbalzoSx == true)
            {
                xappoggio = xappoggio + ((Tratto)tratti[0]).L;
            }
            // Each support's xo is the previous one plus the span after it, indexing tratti[j]
            // instead of tratti[j-1] to step past the cantilever; with a 1.5 m cantilever and
            // spans of 4 and 5 the supports fall at 1.5, 5.5 and 10.5. The last support stops the
            // loop before it reads past the spans.
            for (int j = 1; j <= appoggi.Count; j++)
            {
                ((Appoggio)appoggi[j - 1]).xo = xappoggio;
                if (j == appoggi.Count)
                {
                    break;
                }
                if (bSbalzoSx == true)
                {
                    xappoggio = xappoggio + ((Tratto)tratti[j]).L;
                }
                else
                {
                    xappoggio = xappoggio + ((Tratto)tratti[j - 1]).L;
                }
            }
            AddLog("<-init()");
        }

        public override void check()
        {
            base.check();
        }

        public override void Verifica()
        {
            base.Verifica();
        }

        /// <summary>
        /// Predimensiona le fasce piene ad alleggerimento delle fasce interne.
        /// </summary>
        public void PredimensionaFasce()
        {
            this.AddLog("->PredimensionaFasce()");
            this.init();
            this.check();
            // Bands are cleared before DefinisciStrutturaSL and the shear scan so every section
            // starts as a plain rib; combinazioneSL 3 selects the SLU strength factors in
            // AssignResistenzePerVerifiche. This method does not call CalcolaCondizione itself.
            this.CancellaFasce();
            this.combinazioneSL = 3;
            this.DefinisciStrutturaSL();
            this.CalcolaFasciaPiena();
            this.AddLog("<-PredimensionaFasce()");
        }

        /// <summary>
        /// Calcola le armature a partire dai risultati delle mappe.
        /// </summary>
        public void PredimensionamentoArmature()
        {
            this.AddLog("->PredimensionamentoArmature()");
            // Bars are cleared first so the sizing fills empty slots; every load condition from 1
            // to getMaxCondizione is then computed, and spans are sized before supports.
            this.CancellaArmature();
            this.init();
            this.check();
            this.combinazioneSL = 3;
            this.DefinisciStrutturaSL();
            for (int i = 1; i <= this.getMaxCondizione(); i++)
            {
                this.CalcolaCondizione(i);
            }
            this.DimensionaArmatureCampate();
            this.DimensionaArmatureAppoggi();
            this.AddLog("<-PredimensionamentoArmature()");
        }

        /// <summary>
        /// Alleggerimento appoggi con fasce piene
        /// </summary>
        public void CalcolaFasciaPiena()
        {
            double x = 0.0;
            double bMin = 0.0;
            verStructCA ver = null;
            sezStructCA sezMezzeria = null;
            this.AddLog("->CalcolaFasce()");
            for (int i = 1; i <= this.appoggi.Count; i++)
            {
                this.appoggio = (Appoggio)this.appoggi[i - 1];
                int trattoSxApp = this.getTrattoSxApp(i);
                int trattoDxApp = this.getTrattoDxApp(i);
                this.AddLog("APPOGGIO: " + i.ToString()
                    + " tSx,tDx:" + trattoSxApp.ToString()
                    + "," + trattoDxApp.ToString());
                // Left span of the support: the scan starts 1 cm short of the support face (L -
                // B/2 - 0.01) and moves toward midspan in 0.1 m steps, and the first point where
                // shear T ≤ Vrd ends it; e.g. B = 0.30 and L = 4.0 start at 3.84 and may run down
                // to just above 2.0.
                if (trattoSxApp > 0)
                {
                    // The minimum width of the midspan section is the reference: a band is stored
                    // only when some point along the scan needed more.
                    sezMezzeria = getSezCA(trattoSxApp, tratti[trattoSxApp - 1].L / 2.0);
                    bMin = sezMezzeria.GetBmin();
                    x = tratti[trattoSxApp - 1].L - appoggi[i - 1].B / 2.0 - 0.01;
                    while (x > tratti[trattoSxApp - 1].L / 2.0)
                    {
                        ver = getVerificaSLU(trattoSxApp, x);
                        if (ver.getT(uSdM.kNm) <= ver.getVrd(uSdM.kNm))
                        {
                            break;
                        }
                        // The verification's section is widened 2 units at a time until its
                        // resistance covers T; the largest width met becomes the band width.
                        while (ver.getT(uSdM.kNm) > ver.getVrd(uSdM.kNm))
                        {
                            ((sezStructCA)ver.sez).SetBmin(((sezStructCA)ver.sez).GetBmin() + 2.0);
                        }
                        if (((sezStructCA)ver.sez).GetBmin() > bMin)
                        {
                            bMin = ((sezStructCA)ver.sez).GetBmin();
                        }
                        x -= 0.1;
                    }
                    if (x < tratti[trattoSxApp - 1].L - appoggi[i - 1].B / 2.0 && bMin > sezMezzeria.GetBmin())
                    {
                        // The negative extension stores the band on the support's left side; its
                        // length L - x reaches from the stop point to the span end, matching the x
                        // ≥ L - extension test in getSezCA.
                        setFasciaAppoggio(i, -(tratti[trattoSxApp - 1].L - x), bMin);
                    }
                }
                if (trattoDxApp > 0)
                {
                    sezMezzeria = getSezCA(trattoDxApp, tratti[trattoDxApp - 1].L / 2.0);
                    bMin = sezMezzeria.GetBmin();
                    // The right span mirrors the scan from B/2 + 0.01 upward; the band extension
                    // is x itself, stored on the support's right side.
                    x = appoggi[i - 1].B / 2.0 + 0.01;
                    while (x < tratti[trattoDxApp - 1].L / 2.0)
                    {
                        ver = getVerificaSLU(trattoDxApp, x);
                        if (ver.getT(uSdM.kNm) <= ver.getVrd(uSdM.kNm))
                        {
                            break;
                        }
                        while (ver.getT(uSdM.kNm) > ver.getVrd(uSdM.kNm))
                        {
                            ((sezStructCA)ver.sez).SetBmin(((sezStructCA)ver.sez).GetBmin() + 2.0);
                        }
                        if (((sezStructCA)ver.sez).GetBmin() > bMin)
                        {
                            bMin = ((sezStructCA)ver.sez).GetBmin();
                        }
                        x += 0.1;
                    }
                    if (x > appoggi[i - 1].B / 2.0 && bMin > sezMezzeria.GetBmin())
                    {
                        setFasciaAppoggio(i, x, bMin);
                    }
                }
            }
            this.AddLog("<-CalcolaFasce()");
        }

        /// <summary>
        /// Imposta i ferri per le campate del solaio.
        /// </summary>
        public void DimensionaArmatureCampate()
        {
            int n1 = 0;
            int n2 = 0;
            double d1 = 0.0;
            double d2 = 0.0;
            this.AddLog("->DimensionaArmatureCampate()");
            for (int i = 1; i <= this.tratti.Count; i++)
            {
                // Cantilever spans at either end are skipped, so their bottom bars are not sized
                // here.
                if ((i != 1 || !this.bSbalzoSx) && (i != this.tratti.Count || !this.bSbalzoDx))
                {
                    this.tratto = (Tratto)this.tratti[i - 1];
                    this.AddLog("tratto: " + i.ToString());
                    // Mmax is the ultimate-envelope bottom moment at getZmaxTratto's abscissa,
                    // divided by fOutMomenti into the same units as the Mu values computed below.
                    double zmaxTratto = this.getZmaxTratto(i);
                    double invInfM = this.getInvInfM(i, zmaxTratto, selbeZa.tCombinazione.ultima) / fOutMomenti;
                    this.AddLog("zmax: " + zmaxTratto.ToString("0.##") + " Mmax: " + invInfM.ToString("0.##"));
                    double afminCampata = this.GetAfminCampata(invInfM);
                    this.AddLog("Afmin: " + (afminCampata * 10000.0).ToString("0.##") + " cmq");
                    double afNecessaria = afminCampata;
                    sezStructCA sez;
                    // Up to 0.5 cm² a single 8 mm bar over the whole span is stored.
                    if (afNecessaria <= cAfmin)
                    {
                        this.tratto.setferro(1, 1, 8, 0.0, this.tratto.L);
                    }
                    else
                    {
                        this.GetFerriMin(afNecessaria, ref n1, ref d1, ref n2, ref d2);
                        this.AddLog("ferri necessari: " + n1.ToString() + "d" + d1.ToString()
                            + "+" + n2.ToString() + "d" + d2.ToString());
                        double af;
                        double af2;
                        // af is one bar of d1; af2 is the second bar: d2 for a mixed group, a
                        // second d1 for 2 × d1, or 0 for a single bar.
                        if (n2 == 0)
                        {
                            af = ferroCA.getAf(1, d1 / 1000.0);
                            if (n1 == 1)
                            {
                                af2 = 0.0;
                            }
                            else
                            {
                                af2 = af;
                            }
                        }
                        else
                        {
                            af = ferroCA.getAf(1, d1 / 1000.0);
                            af2 = ferroCA.getAf(1, d2 / 1000.0);
                        }
                        this.AddLog("Aree necessarie: " + ((af * 10000.0)).ToString("0.##") + "+"
                            + ((af2 * 10000.0)).ToString("0.##") + " cmq");
                        double mr2 = 0.0;
                        double mr1 = 0.0;
                        double mrTot = 0.0;
                        // Ultimate moments of both bars together, of bar 1 alone and of bar 2
                        // alone, all at the zmax section; only mr1 and mr2 drive the cut-off
                        // points.
                        sez = this.getSezCA(i, zmaxTratto);
                        this.AddLog("Sezione a zmax: " + sez.ToString());
                        sez.Aft = (af + af2) * 10000.0;
                        sez.SLU(0.0, 0.0, 1.0);
                        mrTot = sez.Mu[0] / 100.0 / 1000.0;
                        this.AddLog("Area Af1+Af2: " + sez.Aft.ToString("0.##")
                            + " cmq -> Mr:" + (mrTot * fOutMomenti).ToString("0.##") + " kNm");
                        sez.Aft = af * 10000.0;
                        sez.SLU(0.0, 0.0, 1.0);
                        mr1 = sez.Mu[0] / 100.0 / 1000.0;
                        this.AddLog("Area Af1: " + sez.Aft.ToString("0.##")
                            + " cmq -> Mr1:" + (mr1 * fOutMomenti).ToString("0.##") + " kNm");
                        sez.Aft = af2 * 10000.0;
                        if (sez.Aft > 0.0)
                        {
                            sez.SLU(0.0, 0.0, 1.0);
                            mr2 = sez.Mu[0] / 100.0 / 1000.0;
                            this.AddLog("Area Af2: " + sez.Aft.ToString("0.##")
                                + " cmq -> Mr2:" + (mr2 * fOutMomenti).ToString("0.##") + " kNm");
                        }
                        double zMr2sx = 0.0;
                        double zMr1sx = 0.0;
                        double zMr2dx = 0.0;
                        double zMr1dx = 0.0;
                        // Each scan walks from zmax toward one end in 0.1 m steps and records the
                        // first point where the envelope moment has dropped to a single bar's
                        // resistance, so between zMr1sx and zMr1dx bar 1 alone does not suffice,
                        // and likewise for bar 2. A scan that finds no such point leaves 0.0.
                        for (double z = zmaxTratto; z > 0.0; z -= 0.1)
                        {
                            if (this.getInvInfM(i, z, selbeZa.tCombinazione.ultima)
                                / fOutMomenti <= mr1)
                            {
                                zMr1sx = z;
                                break;
                            }
                        }
                        for (double z = zmaxTratto; z > 0.0; z -= 0.1)
                        {
                            if (this.getInvInfM(i, z, selbeZa.tCombinazione.ultima)
                                / fOutMomenti <= mr2)
                            {
                                zMr2sx = z;
                                break;
                            }
                        }
                        for (double z = zmaxTratto; z < this.tratti[i - 1].L; z += 0.1)
                        {
                            if (this.getInvInfM(i, z, selbeZa.tCombinazione.ultima)
                                / fOutMomenti <= mr1)
                            {
                                zMr1dx = z;
                                break;
                            }
                        }
                        for (double z = zmaxTratto; z < this.tratti[i - 1].L; z += 0.1)
                        {
                            if (this.getInvInfM(i, z, selbeZa.tCombinazione.ultima)
                                / fOutMomenti <= mr2)
                            {
                                zMr2dx = z;
                                break;
                            }
                        }
                        this.AddLog("[zMr1sx,zMr2sx,zMr1dx,zMr2dx]: " + zMr1sx.ToString("0.##")
                            + "," + zMr2sx.ToString("0.##")
                            + "," + zMr1dx.ToString("0.##")
                            + "," + zMr2dx.ToString("0.##"));
                        // A single bar runs from 0 to L; for 2 × d1 one bar runs from 0 to L and
                        // the other over the bar-2 interval.
                        if (n2 == 0)
                        {
                            if (n1 == 1)
                            {
                                this.tratto.setferro(1, n1, (int)d1, 0.0, this.tratto.L);
                                this.AddLog("un solo ferro per tutta L: 1f" + d1.ToString()
                                    + " [0," + this.tratto.L.ToString("0.##") + "]");
                            }
                            else if (n1 == 2)
                            {
                                this.tratto.setferro(2, 1, (int)d1, zMr2sx, zMr2dx);
                                this.AddLog("2°ferro: 1f" + d2.ToString() + " [" + zMr2sx.ToString("0.##")
                                    + "," + ((this.tratto.L - zMr2dx)).ToString("0.##") + "]");
                                this.tratto.setferro(1, 1, (int)d1, 0.0, this.tratto.L);
                                this.AddLog("1°ferro per tutta L: 1f" + d1.ToString() + " [0,"
                                    + this.tratto.L.ToString("0.##") + "]");
                            }
                        }
                        else if (Math.Abs(zMr1sx - zMr1dx) > Math.Abs(zMr2sx - zMr2dx))
                        {
                            if (d2 > d1)
                            {
                                this.tratto.setferro(2, 1, (int)d1, zMr2sx, zMr2dx);
                                this.AddLog("2°ferro: 1f" + d2.ToString() + " [" + zMr2sx.ToString("0.##")
                                    + "," + (this.tratto.L - zMr2dx).ToString("0.##") + "]");
                                this.tratto.setferro(1, 1, (int)d2, 0.0, this.tratto.L);
                                this.AddLog("1°ferro per tutta L: 1f" + d1.ToString() + " [0,"
                                    + this.tratto.L.ToString("0.##") + "]");
                            }
                            else
                            {
                                this.tratto.setferro(2, 1, (int)d2, zMr2sx, zMr2dx);
                                this.AddLog("2°ferro: 1f" + d2.ToString() + " [" + zMr2sx.ToString("0.##")
                                    + "," + (this.tratto.L - zMr2dx).ToString("0.##") + "]");
                                this.tratto.setferro(1, 1, (int)d1, 0.0, this.tratto.L);
                                this.AddLog("1°ferro per tutta L: 1f" + d1.ToString()
                                    + " [0," + this.tratto.L.ToString("0.##") + "]");
                            }
                        }
                        else if (d2 > d1)
                        {
                            this.tratto.setferro(2, 1, (int)d1, zMr1sx, zMr1dx);
                            this.AddLog("2°ferro: 1f" + d1.ToString() + " [" + zMr1sx.ToString("0.##")
                                + "," + (this.tratto.L - zMr1dx).ToString("0.##") + "]");
                            this.tratto.setferro(1, 1, (int)d2, 0.0, this.tratto.L);
                            this.AddLog("1°ferro per tutta L: 1f" + d2.ToString()
                                + " [0," + this.tratto.L.ToString("0.##") + "]");
                        }
                        else
                        {
                            this.tratto.setferro(2, 1, (int)d2, zMr1sx, zMr1dx);
                            this.AddLog("2°ferro: 1f" + d1.ToString() + " [" + zMr1sx.ToString("0.##")
                                + "," + (this.tratto.L - zMr1dx).ToString("0.##") + "]");
                            this.tratto.setferro(1, 1, (int)d1, 0.0, this.tratto.L);
                            this.AddLog("1°ferro per tutta L: 1f" + d2.ToString()
                                + " [0," + this.tratto.L.ToString("0.##") + "]");
                        }
                    }
                }
            }
            this.AddLog("<-DimensionaArmatureCampate()");
        }

        /// <summary>
        /// Imposta i ferri negli appoggi.
        /// </summary>
        public void DimensionaArmatureAppoggi()
        {
            this.AddLog("->DimensionaArmatureAppoggi()");
            for (int i = 1; i <= this.appoggi.Count; i++)
            {
                this.appoggio = (Appoggio)this.appoggi[i - 1];
                // xo stays 0, so every abscissa below is relative to the support axis: negative
                // into the left span, positive into the right one.
                double xo = 0.0;
                int trattoSxApp = this.getTrattoSxApp(i);
                int trattoDxApp = this.getTrattoDxApp(i);
                this.AddLog("APPOGGIO: " + i.ToString() + " xo="
                    + xo.ToString("0.##") + " tSx,tDx:" + trattoSxApp.ToString()
                    + "," + trattoDxApp.ToString());
                double xini;
                // Walks left from the support in 1 cm steps until the upper envelope moment is no
                // longer negative, marking the end of the hogging zone, going at most half the
                // left span, or the whole span for a left cantilever on support 1.
                if (trattoSxApp > 0)
                {
                    double limite = -this.tratti[trattoSxApp - 1].L / 2.0;
                    if (i == 1 && this.bSbalzoSx)
                    {
                        limite = -this.tratti[trattoSxApp - 1].L;
                    }
                    xini = 0.0;
                    while (xini >= limite)
                    {
                        if (getInvSupMtrasl(trattoSxApp, tratti[trattoSxApp - 1].L + xini,
                            selbeZa.tCombinazione.ultima) >= 0.0)
                        {
                            break;
                        }
                        xini -= 0.01;
                    }
                }
                else
                {
                    xini = xo;
                }
                double xfin;
                if (trattoDxApp > 0)
                {
                    // Same 1 cm search into the right span, up to its midpoint.
                    xfin = 0.0;
                    while (xfin <= tratti[trattoDxApp - 1].L / 2.0)
                    {
                        if (getInvSupMtrasl(trattoDxApp, xfin,
                            selbeZa.tCombinazione.ultima) >= 0.0)
                        {
                            break;
                        }
                        xfin += 0.01;
                    }
                }
                else
                {
                    xfin = xo;
                }
                this.AddLog("tratto [x1,x4]= " + xini.ToString("0.##")
                    + "," + xfin.ToString("0.##"));
                // Trapezoid-rule area of the hogging moment over [xini, xfin], using 0.1 m strips
                // advanced by passo; the value is only logged.
                double areaM = 0.0;
                if (trattoSxApp > 0)
                {
                    double z = xini;
                    while (z < xo)
                    {
                        areaM += (getInvSupMtrasl(trattoSxApp, tratti[trattoSxApp - 1].L + z,
                            selbeZa.tCombinazione.ultima) / fOutMomenti
                            + getInvSupMtrasl(trattoSxApp, (tratti[trattoSxApp - 1].L + z) + 0.1,
                                selbeZa.tCombinazione.ultima) / fOutMomenti) * 0.1 / 2.0;
                        z += passo;
                    }
                }
                if (trattoDxApp > 0)
                {
                    double z = xo;
                    while (z < xfin)
                    {
                        areaM += (getInvSupMtrasl(trattoDxApp, z,
                            selbeZa.tCombinazione.ultima) / fOutMomenti
                            + getInvSupMtrasl(trattoDxApp, z + 0.1,
                                selbeZa.tCombinazione.ultima) / fOutMomenti) * 0.1 / 2.0;
                        z += passo;
                    }
                }
                this.AddLog("AreaM= " + (areaM * fOutMomenti).ToString("0.##"));
                double mo;
                // Mo is the upper moment at the support axis, taken from the end of the left span
                // or, without one, from the start of the right span.
                if (trattoSxApp > 0)
                {
                    mo = getInvSupMtrasl(trattoSxApp, tratti[trattoSxApp - 1].L,
                        selbeZa.tCombinazione.ultima) / fOutMomenti;
                }
                else
                {
                    mo = getInvSupMtrasl(trattoDxApp, 0.0,
                        selbeZa.tCombinazione.ultima) / fOutMomenti;
                }
                this.AddLog("Mo= " + ((mo) * fOutMomenti).ToString("0.##"));
                sezStructCA sez;
                // Design section at the support; with no span on either side an exception is
                // thrown.
                if (trattoSxApp > 0)
                {
                    sez = this.getSezCA(trattoSxApp, tratti[trattoSxApp - 1].L);
                }
                else
                {
                    if (trattoDxApp <= 0)
                    {
                        throw new Exception("Errore interno: dimensiona armature appoggi(sezione non trovata)");
                    }
                    sez = this.getSezCA(trattoDxApp, 0.0);
                }
                // Required top area for |Mo| from getFlsAfmin, with the moment scaled by 100·1000
                // and 50 as second argument, converted from cm² to m².
                double flsAfmin = sez.getFlsAfmin(Math.Abs(mo * 1000.0 * 100.0), 50.0) / 10000.0;
                double ferroMin;
                double afDx;
                // First support with no left span: a light demand gets the 8 mm minimum bar over
                // the first quarter of the right span, e.g. 0 to 1.0 for L = 4; otherwise one bar
                // sized for Mo covers the hogging zone [xini, xfin].
                if (trattoSxApp == 0)
                {
                    if (flsAfmin <= cAfmin)
                    {
                        ferroMin = this.GetFerroMin(cAfminFe);
                        xini = 0.0;
                        xfin = this.tratti[trattoDxApp - 1].L / 4.0;
                        this.appoggio.setferro(1, 1, (int)ferroMin, xini - xo, xfin - xo);
                    }
                    else
                    {
                        ferroMin = this.GetFerroMin(flsAfmin);
                        this.appoggio.setferro(1, 1, (int)ferroMin, xini - xo, xfin - xo);
                    }
                }
                else if (trattoDxApp == 0)
                {
                    if (flsAfmin <= cAfmin)
                    {
                        ferroMin = this.GetFerroMin(cAfminFe);
                        xini = xo - this.tratto.L / 4.0;
                        xfin = xo;
                        this.appoggio.setferro(1, 1, (int)ferroMin, xini - xo, xfin - xo);
                    }
                    else
                    {
                        ferroMin = this.GetFerroMin(flsAfmin);
                        this.appoggio.setferro(1, 1, (int)ferroMin, xini - xo, xfin - xo);
                    }
                }
                else
                {
                    // Interior support: the hogging moment is split between a long bar for 60% of
                    // Mo and a short bar for 40%; Mo = 20 gives 12 and 8.
                    double mBase = mo * 0.6;
                    double mPunta = mo * 0.4;
                    // xfin2 and xini2 are where |M| falls to 60% of Mo on each side, found in 0.1
                    // m steps and bounded by xini and xfin; the short bar covers the peak between
                    // them.
                    double xfin2 = 0.0;
                    while (xfin2 >= xini)
                    {
                        if (Math.Abs(getInvSupMtrasl(trattoSxApp, tratti[trattoSxApp - 1].L + xfin2,
                            selbeZa.tCombinazione.ultima)) <= Math.Abs(mBase))
                        {
                            break;
                        }
                        xfin2 -= 0.1;
                    }
                    double xini2 = 0.0;
                    while (xini2 < xfin)
                    {
                        if (Math.Abs(getInvSupMtrasl(trattoDxApp, xini2,
                            selbeZa.tCombinazione.ultima)) <= Math.Abs(mBase))
                        {
                            break;
                        }
                        xini2 += 0.1;
                    }
                    this.AddLog("x1,x2,xo,x3,x4: " + xini.ToString("0.##")
                        + "," + xfin2.ToString("0.##")
                        + "," + xo.ToString("0.##")
                        + "," + xini2.ToString("0.##")
                        + "," + xfin.ToString("0.##"));
                    this.AddLog("Mo,Mbase(60%Mo),Mpunta(40%Mo)" + ((mo).ToString("0.##"))
                        + "," + mBase.ToString("0.##") + "," + mPunta.ToString("0.##"));
                    if (trattoSxApp == 0)
                    {
                        flsAfmin = sez.getFlsAfmin(Math.Abs(mBase * 1000.0 * 100.0), 50.0) / 10000.0;
                    }
                    else
                    {
                        // The long bar is sized for Mbase at whichever of the two end sections
                        // needs more steel.
                        double afSx = this.getSezCA(trattoSxApp, tratti[trattoSxApp - 1].L - xini)
                            .getFlsAfmin(Math.Abs(mBase * 1000.0 * 100.0), 50.0) / 10000.0;
                        afDx = this.getSezCA(trattoDxApp, xfin)
                            .getFlsAfmin(Math.Abs(mBase * 1000.0 * 100.0), 50.0) / 10000.0;
                        flsAfmin = Math.Max(afSx, afDx);
                    }
                    ferroMin = GetFerroMin(flsAfmin);
                    if (trattoSxApp == 0)
                    {
                        xini = 0.0;
                    }
                    // On the last support, when a right cantilever follows, the long bar is
                    // extended over the whole cantilever.
                    if (i == this.appoggi.Count && bSbalzoDx == true)
                    {
                        xfin = tratti[trattoDxApp - 1].L;
                    }
                    appoggio.setferro(1, 1, (int)ferroMin, xini - xo, xfin - xo);
                    this.AddLog("ferro + lungo che copre Mbase: 1f" + ferroMin.ToString()
                        + " [" + (xini - xo).ToString("0.##") + "," + (xfin - xo).ToString("0.##") + "]");
                    if (i == this.appoggi.Count && bSbalzoDx == true)
                    {
                        this.AddLog("ferro prolungato perchè appartiene allo sbalzo di destra");
                    }
                    if (trattoSxApp == 0)
                    {
                        flsAfmin = sez.getFlsAfmin(Math.Abs(mPunta * 1000.0 * 100.0), 50.0) / 10000.0;
                    }
                    else
                    {
                        double afSx = getSezCA(trattoSxApp, tratti[trattoSxApp - 1].L - xfin2)
                            .getFlsAfmin(Math.Abs(mPunta * 1000.0 * 100.0), 50.0) / 10000.0;
                        afDx = this.getSezCA(trattoDxApp, xfin)
                            .getFlsAfmin(Math.Abs(mPunta * 1000.0 * 100.0), 50.0) / 10000.0;
                        flsAfmin = Math.Max(afSx, afDx);
                    }
                    ferroMin = GetFerroMin(flsAfmin);
                    // The short bar spans [xfin2, xini2] and is sized for Mpunta at the larger
                    // need of the two end sections.
                    appoggio.setferro(2, 1, (int)ferroMin, xfin2 - xo, xini2 - xo);
                    this.AddLog("ferro + corto che copre Mpunta: 1f" + ferroMin.ToString() + " ["
                        + (xfin2 - xo).ToString("0.##") + "," + (xini2 - xo).ToString("0.##") + "]");
                }
            }
            this.AddLog("<-DimensionaArmatureAppoggi()");
        }
        public sezStructCA getSezCA(int t, double x)
        {
            sezStructCA result = null;
            double larghezzaAppoggioSx = getLarghezzaAppoggioSx(t);
            double larghezzaAppoggioDx = getLarghezzaAppoggioDx(t);
            double[] fasciaSx = getFasciaAppoggioSx(t);
            double[] fasciaDx = getFasciaAppoggioDx(t);
            // Within half a support width of the left end, rounded to cm, the section is a solid
            // rectangle It wide and H deep, e.g. 50 × 24 for It = 0.50 and H = 0.24; this test
            // comes before the band tests, so the support zone takes precedence.
            if (x < Math.Round(larghezzaAppoggioSx / 2.0, 2))
            {
                result = new sezRettCA("R", tratti[t - 1].It * 100.0, tratti[t - 1].H * 100.0);
            }
            else if (0.0 != fasciaSx[0] && x < Math.Round(fasciaSx[0], 2))
            {
                result = new sezTravettoCA("S", tratti[t - 1].It * 100.0, tratti[t - 1].H * 100.0, tratti[t - 1].Hs * 100.0, fasciaSx[1] * 100.0);
            }
            else if (0.0 != fasciaDx[0] && x >= Math.Round(tratti[t - 1].L - Math.Round(fasciaDx[0], 2)))
            {
                result = new sezTravettoCA("S", tratti[t - 1].It * 100.0, tratti[t - 1].H * 100.0, tratti[t - 1].Hs * 100.0, fasciaDx[1] * 100.0);
            }
            else if (x > Math.Round(tratti[t - 1].L - larghezzaAppoggioDx / 2.0, 2))
            {
                result = new sezRettCA("R", tratti[t - 1].It * 100.0, tratti[t - 1].H * 100.0);
            }
            else
            {
                // Everywhere else the plain rib with web Lt is used.
                result = new sezTravettoCA("S", tratti[t - 1].It * 100.0, tratti[t - 1].H * 100.0, tratti[t - 1].Hs * 100.0, tratti[t - 1].Lt * 100.0);
            }
            // At hogging positions the top bars are taken as tensile; bars on the compressed side
            // count only when bOpt_AfCompr is set.
            if (isSezSup(t, x))
            {
                result.Aft = getAfSup(t, x);
                if (bOpt_AfCompr == true)
                {
                    result.Afc = getAfInf(t, x);
                }
                else
                {
                    result.Afc = 0.0;
                }
            }
            else
            {
                result.Aft = getAfInf(t, x);
                if (bOpt_AfCompr == true)
                {
                    result.Afc = getAfSup(t, x);
                }
                else
                {
                    result.Afc = 0.0;
                }
            }
            return result;
        }
        public double getAfInf(int t, double x)
        {
            double af = 0.0;
            // Bars of every span are scanned, not only those of span t, because a bar's range can
            // pass over a support; the test uses the absolute abscissa xo + x, e.g. 2.0 m into a
            // span starting at 4.0 tests 6.0.
            double xAss = tratti[t - 1].xo + x;
            for (int i = 1; i <= tratti.Count; i++)
            {
                for (int j = 1; j <= 3; j++)
                {
                    Tratto tratto = (Tratto)tratti[i - 1];
                    if (tratto.isFe(j) && tratto.getFeXini(j) <= xAss && tratto.getFeXfin(j) >= xAss)
                    {
                        af += tratto.getAf(j);
                    }
                }
            }
            // The summed area is scaled by fOutAree before it is returned.
            return af * fOutAree;
        }
        public double getAfSup(int t, double x)
        {
            double af = 0.0;
            // Same absolute-abscissa sum as getAfInf, over the bars of every support.
            double xAss = tratti[t - 1].xo + x;
            for (int i = 1; i <= appoggi.Count; i++)
            {
                for (int j = 1; j <= 3; j++)
                {
                    Appoggio appoggio = (Appoggio)appoggi[i - 1];
                    if (appoggio.isFe(j) && appoggio.getFeXini(j) <= xAss && appoggio.getFeXfin(j) >= xAss)
                    {
                        af += appoggio.getAf(j);
                    }
                }
            }
            return af * fOutAree;
        }
        public double getDmFerroInf(int t, double x)
        {
            double sommaQD2 = 0.0;
            double sommaQD = 0.0;
            double xAss = tratti[t - 1].xo + x;
            for (int i = 1; i <= tratti.Count; i++)
            {
                for (int j = 1; j <= 3; j++)
                {
                    Tratto tratto = (Tratto)tratti[i - 1];
                    if (tratto.isFe(j) && tratto.getFeXini(j) <= xAss && tratto.getFeXfin(j) >= xAss)
                    {
                        sommaQD2 += tratto.fe_qta[j - 1] * Math.Pow(tratto.fe_d[j - 1], 2.0);
                        sommaQD += tratto.fe_qta[j - 1] * tratto.fe_d[j - 1];
                    }
                }
            }
            // Quantity-weighted mean diameter Σq·d² / Σq·d: 2 × 12 mm plus 1 × 16 mm gives 544/40
            // = 13.6 mm. With no bar at x both sums are 0 and the double division yields NaN.
            return sommaQD2 / sommaQD;
        }
        public double getDmFerroSup(int t, double x)
        {
            double sommaQD2 = 0.0;
            double sommaQD = 0.0;
            double xAss = tratti[t - 1].xo + x;
            for (int i = 1; i <= appoggi.Count; i++)
            {
                for (int j = 1; j <= 3; j++)
                {
                    Appoggio appoggio = (Appoggio)appoggi[i - 1];
                    if (appoggio.isFe(j) && appoggio.getFeXini(j) <= xAss && appoggio.getFeXfin(j) >= xAss)
                    {
                        sommaQD2 += appoggio.fe_qta[j - 1] * Math.Pow(appoggio.fe_d[j - 1], 2.0);
                        sommaQD += appoggio.fe_qta[j - 1] * appoggio.fe_d[j - 1];
                    }
                }
            }
            // Same weighted mean as getDmFerroInf over the support bars, with the same NaN result
            // when none covers x.
            return sommaQD2 / sommaQD;
        }
        public override double getMrInf(int t, double x)
        {
            sezStructCA sez = this.getSezCA(t, x);
            // Aft is set to the bottom bars even at hogging positions, where getSezCA had put the
            // top bars; Afc keeps getSezCA's value unless bOpt_AfCompr is set.
            sez.Aft = this.getAfInf(t, x);
            if (bOpt_AfCompr == true)
            {
                sez.Afc = getAfSup(t, x);
            }
            // Static cover and fck are set again just before the check, since every section shares
            // them.
            sezStructCA.copriferro = FCinf * 100.0;
            sezStructCA.copriferro2 = FCsup * 100.0;
            sezStructCA.fck = fck_Rck;
            // The moment argument 1.0 only feeds the verification object; the limit moment in tm
            // is scaled by fOutMomenti.
            return verStructCA.createVerSLU(sez, uSdM.tm, 1.0, 0.0).getMlim(uSdM.tm) * fOutMomenti;
        }
        public override double getMrSup(int t, double x)
        {
            sezStructCA sez = this.getSezCA(t, x);
            sez.Aft = this.getAfSup(t, x);
            if (bOpt_AfCompr == true)
            {
                sez.Afc = getAfInf(t, x);
            }
            sezStructCA.copriferro = FCinf * 100.0;
            sezStructCA.copriferro2 = FCsup * 100.0;
            sezStructCA.fck = fck_Rck;
            return verStructCA.createVerSLU(sez, uSdM.tm, 1.0, 0.0).getMlim(uSdM.tm) * fOutMomenti;
        }
        public double getTrSup(int t, double x)
        {
            sezStructCA sez = this.getSezCA(t, x);
            sez.Aft = this.getAfSup(t, x);
            if (bOpt_AfCompr == true)
            {
                sez.Afc = getAfInf(t, x);
            }
            sezStructCA.copriferro = FCinf * 100.0;
            sezStructCA.copriferro2 = FCsup * 100.0;
            sezStructCA.fck = fck_Rck;
            // Shear resistance of the section with zero actions, in tm units, scaled by fOutForze.
            return verStructCA.createVerSLU(sez, uSdM.tm, 0.0, 0.0).getVrd(uSdM.tm) * fOutForze;
        }
        public double getTrInf(int t, double x)
        {
            sezStructCA sez = this.getSezCA(t, x);
            sez.Aft = this.getAfInf(t, x);
            if (bOpt_AfCompr == true)
            {
                sez.Afc = this.getAfSup(t, x);
            }
            sezStructCA.copriferro = FCinf * 100.0;
            sezStructCA.copriferro2 = FCsup * 100.0;
            sezStructCA.fck = fck_Rck;
            // Same as getTrSup but with the bottom bars in tension.
            return verStructCA.createVerSLU(sez, uSdM.tm, 0.0, 0.0).getVrd(uSdM.tm) * fOutForze;
        }
        public override double[] getProgVerificheSLU(int t)
        {
            // Check abscissae: span ends, half-support faces, band ends where bands exist, and
            // zmax, giving 5 to 7 points; e.g. L = 4 with 0.30 supports and no bands gives [0,
            // 0.15, zmax, 3.85, 4.0].
            double mezzoAppSx = Math.Round(getLarghezzaAppoggioSx(t) / 2.0, 2);
            double mezzoAppDx = Math.Round(getLarghezzaAppoggioDx(t) / 2.0, 2);
            double[] fasciaAppoggioSx = getFasciaAppoggioSx(t);
            double[] fasciaAppoggioDx = getFasciaAppoggioDx(t);
            double l = tratti[t - 1].L;
            double zmaxTratto = getZmaxTratto(t);
            if (fasciaAppoggioSx[0] != 0.0 && fasciaAppoggioDx[0] != 0.0)
            {
                return new double[]
                {
                    0.0,
                    mezzoAppSx,
                    fasciaAppoggioSx[0],
                    zmaxTratto,
                    l - fasciaAppoggioDx[0],
                    l - mezzoAppDx,
                    l
                };
            }
            if (fasciaAppoggioSx[0] != 0.0 && fasciaAppoggioDx[0] == 0.0)
            {
                return new double[]
                {
                    0.0,
                    mezzoAppSx,
                    fasciaAppoggioSx[0],
                    zmaxTratto,
                    l - mezzoAppDx,
                    l
                };
            }
            if (fasciaAppoggioSx[0] == 0.0 && fasciaAppoggioDx[0] != 0.0)
            {
                return new double[]
                {
                    0.0,
                    mezzoAppSx,
                    zmaxTratto,
                    l - fasciaAppoggioDx[0],
                    l - mezzoAppDx,
                    l
                };
            }
            return new double[]
            {
                0.0,
                mezzoAppSx,
                zmaxTratto,
                l - mezzoAppDx,
                l
            };
        }

        public override double[] getProgVerificheSLE(int t)
        {
            double l = tratti[t - 1].L;
            double zmaxTratto = getZmaxTratto(t);
            // Only the outer ends of the whole floor are pulled in by 0.05 m; a single 4 m span
            // gives [0.05, zmax, 3.95].
            double delta = .05;
            if (t == 1 && t == tratti.Count)
            {
                return new double[]
                {
                    delta,
                    zmaxTratto,
                    l-delta
                };
            }
            if (t == 1)
            {
                return new double[]
                {
                    delta,
                    zmaxTratto,
                    l
                };
            }
            if (t == tratti.Count)
            {
                return new double[]
                {
                    0.0,
                    zmaxTratto,
                    l-delta
                };
            }
            return new double[]
            {
                0.0,
                zmaxTratto,
                l
            };
        }

        public verStructCA getVerificaSLU(int t, double x)
        {
            double M;
            // The moment comes from the upper or lower translated ultimate envelope depending on
            // isSezSup; the shear is the larger absolute value of the two envelopes.
            if (isSezSup(t, x))
            {
                M = getInvSupMtrasl(t, x, selbeZa.tCombinazione.ultima);
            }
            else
            {
                M = getInvInfMtrasl(t, x, selbeZa.tCombinazione.ultima);
            }
            sezStructCA sez = getSezCA(t, x);
            sezStructCA.copriferro = FCinf * 100.0;
            sezStructCA.copriferro2 = FCsup * 100.0;
            sezStructCA.fck = fck_Rck;
            double t2 = Math.Max(Math.Abs(getInvSupT(t, x, selbeZa.tCombinazione.ultima))
                , Math.Abs(getInvInfT(t, x, selbeZa.tCombinazione.ultima)));
            // Built in kNm, unlike the tm units used by the resistance getters above.
            return verStructCA.createVerSLU(sez, uSdM.kNm, M, t2);
        }

        public verStructCA[] getVerificaSLE(int t, double x)
        {
            double mQperm;
            double mFreq;
            double mRara;
            // Absolute moments for the quasi-permanent, frequent and rare combinations, returned
            // in that order, each with zero shear.
            if (isSezSup(t, x))
            {
                mQperm = Math.Abs(getInvSupM(t, x, selbeZa.tCombinazione.qpermanente));
                mFreq = Math.Abs(getInvSupM(t, x, selbeZa.tCombinazione.frequente));
                mRara = Math.Abs(getInvSupM(t, x, selbeZa.tCombinazione.rara));
            }
            else
            {
                mQperm = Math.Abs(getInvInfM(t, x, selbeZa.tCombinazione.qpermanente));
                mFreq = Math.Abs(getInvInfM(t, x, selbeZa.tCombinazione.frequente));
                mRara = Math.Abs(getInvInfM(t, x, selbeZa.tCombinazione.rara));
            }
            sezStructCA sez = getSezCA(t, x);
            sezStructCA.copriferro = FCinf * 100.0;
            sezStructCA.copriferro2 = FCsup * 100.0;
            sezStructCA.fck = fck_Rck;
            return new verStructCA[]
            {
                verStructCA.createVerSLE(sez, uSdM.kNm, mQperm, 0.0),
                verStructCA.createVerSLE(sez, uSdM.kNm, mFreq, 0.0),
                verStructCA.createVerSLE(sez, uSdM.kNm, mRara, 0.0)
            };
        }

        public void updateArmature(string link, int qta, int diam, double xini, double xend)
        {
            //per ora non si usa
        }
        private void VerificaAutoportanza()
        {
        }
    }

}
