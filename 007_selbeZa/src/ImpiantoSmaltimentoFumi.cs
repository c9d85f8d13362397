/*
 * Defines the flue network model that ImpiantoSmaltimentoFumi's network methods compute.
 * Generatore and Comignolo are end nodes, marked done from construction, that hand mass flow,
 * temperature and diameter to the Tratto segments linked to them through Origine, Destinazione and
 * Immissione. Tratto.calcola waits until its inputs are done, then iterates the mean gas
 * temperature. It stores velocity, losses, draft, cooling factor, outlet and wall temperatures and
 * pz for one condition in arrays indexed cc - 1. Condizione carries each case's inputs and
 * verdict, and Ambiente supplies the air pressure and the Pv term.
 */
using System;

namespace selbeZa
{
    /// <summary>
    /// classe utilizzata per il calcolo di canne fumarie di camini singoli e multipli e per i cnali fumi 
    /// </summary>
    public partial class ImpiantoSmaltimentoFumi
    {
        public enum tCalcolo
        {
            camino_singolo_depressione,
            camino_singolo_pressione,
            canne_collettive
        }
        /// <summary>
        /// tipo drives behaviour elsewhere: canale_fumi and canale_aria take part in Immissione and
        /// Derivazione linking and get alfaest 8, condotto types get 23, and only condotto_fumi and
        /// canale_fumi receive a pz.
        /// </summary>
        public enum tElemento
        {
            generatore,
            canale_fumi,
            canale_aria,
            condotto_fumi,
            condotto_aria,
            comignolo
        }
        /// <summary>
        /// Chooses how log prints the section; the geometry methods of Tratto read dimensione1
        /// whichever value is set.
        /// </summary>
        public enum tForma
        {
            circolare,
            rettangolare
        }
        public enum tGeneratore
        {
            caminetto,
            generatore,
            motore_endotermico
        }
        public static string[] _ListofTipoProgetto = { "Camino singolo UNI 13384-1", "Canne collettive UNI 10641" };
        public static string[] _ListofTipoFunzionamentoCamino = { "depressione", "pressione" };
        public static string[] _ListofTipoFunzionamento = { "Tiraggio naturale(pressione negativa)" };
        public static string[] _ListofTipoVerificaUNI13384 = { "A secco(senza condensazione)" };
        public static string[] _ListofTipoGeneratore = { "Caminetto" };
        public static string[] _ListofTipoCombustibile = { "Legna secca(umidità 23.1%)", "Legna umida(umidità 33.3%)" };
        /// <summary>
        /// One operating case: nome selects sh and se through getSh and getSe, Te becomes
        /// ambiente.Te and the comignolo Te, qfoc and Tfumi are copied into the generators, and
        /// verifica receives "OK" or the failing check text.
        /// </summary>
        public class Condizione
        {
            public string nome;
            public string descrizione;
            public double Te;
            public double qfoc;
            public double Tfumi;
            public string verifica;

            public Condizione(string nome, string descrizione, double Te, double qfoc, double Tfumi)
            {
                this.nome = nome;
                this.descrizione = descrizione;
                this.Te = Te;
                this.qfoc = qfoc;
                this.Tfumi = Tfumi;
            }
            public void log()
            {
                Log.add("#CONDIZIONE: " + descrizione);
                Log.add("-Te[°C]: " + Te.ToString());
                Log.add("-Qfoc[kW]: " + qfoc.ToString());
                Log.add("-Tfumi[°C]: " + Tfumi.ToString());
            }
        }
        /// <summary>
        /// Its RARIA and QUOTA are separate from the static fields of the same name, and Te is
        /// overwritten for each condition.
        /// </summary>
        public class Ambiente
        {
            public double RARIA = 288;
            public double QUOTA = 50.0;
            public double Te = 20.0;
            /// <summary>
            /// Subtracted from the draft in the pz of a condotto_fumi when Funzionamento is 0;
            /// these classes never assign it, so it stays 0 unless a caller does.
            /// </summary>
            public double Pv;

            /// <summary>
            /// Uses the static ImpiantoSmaltimentoFumi.ta, not Te, so the result follows the
            /// temperature the last loop stored there; with the defaults and ta = 20 it gives about
            /// 96438 Pa.
            /// </summary>
            public double getPressionARIA()
            {
                return 97000.0 * Math.Exp(-9.81 * QUOTA / (RARIA * (273.0 + ImpiantoSmaltimentoFumi.ta)));
            }
            /// <summary>
            /// Air density at the same pressure and the same static ta, about 1.143 with the
            /// defaults.
            /// </summary>
            public double getROEsterna()
            {
                return getPressionARIA() / (RARIA * (273.0 + ImpiantoSmaltimentoFumi.ta));
            }
            public void log()
            {
                Log.add("#AMBIENTE");
                Log.add("-Te[°C]: " + Te.ToString());
            }
        }
        /// <summary>
        /// Sizes in metres: the set methods of Tratto divide millimetre inputs by 1000, and
        /// iso_spess is added once to dimensione1 for the outer size.
        /// </summary>
        public class Forma
        {
            public tForma forma;
            public double dimensione1 = 0.12;
            public double dimensione2;
            public double iso_spess;
        }
        /// <summary>
        /// The virtual getters return 0 unless overridden, cc is the 1-based condition number, and
        /// bCalcolato tells Tratto.calcola of downstream segments whether this node's outputs can
        /// be read.
        /// </summary>
        public class Elemento
        {
            public string Nome;
            public tElemento tipo;
            public bool bCalcolato;
            public string link;
            public string linkPos;
            public virtual double getDi()
            {
                return 0.0;
            }
            public virtual double getDu()
            {
                return 0.0;
            }
            public virtual double getTi(int cc)
            {
                return 0.0;
            }
            public virtual double getTu(int cc)
            {
                return 0.0;
            }
            public virtual double getQm(int cc)
            {
                return 0.0;
            }
        }
        public class Generatore : Elemento
        {
            public tGeneratore tipoGen;
            public double Tfumi;
            public double qfoc;
            public double co2p;
            public double Pw;
            public double Pb;
            public double Du = 0.120;
            public override double getDu()
            {
                return Du;
            }
            public override double getTu(int cc)
            {
                return Tfumi;
            }
            /// <summary>
            /// Ignores cc and uses the current qfoc, which the calculate methods overwrite per
            /// condition. co2p 8 and qfoc 26.88 give 0.001 * 0.52175 * 26.88 ≈ 0.01402 kg/s, and
            /// co2p 0 gives infinity.
            /// </summary>
            public override double getQm(int cc)
            {
                return (0.001) * (3.75 / co2p + 0.053) * qfoc;
            }

            /// <summary>
            /// D is in millimetres. bCalcolato starts true, so a segment whose Origine is this
            /// generator can compute on the first pass; the calculate methods never clear it,
            /// because they reset only tratti.
            /// </summary>
            public Generatore(string Nome, tGeneratore tipoGen, double qfoc, double co2p, double Tfumi, double Pw, double Pb, double D, string link)
            {
                this.Nome = Nome;
                this.tipo = tElemento.generatore;
                this.tipoGen = tipoGen;
                this.qfoc = qfoc;
                this.co2p = co2p;
                this.Tfumi = Tfumi;
                this.Pw = Pw;
                this.Pb = Pb;
                this.Du = D / 1000.0;
                bCalcolato = true;
                this.link = link;
            }
            /// <summary>
            /// Fills qfoc only when it is exactly 0, from nominal power and percentage efficiency
            /// (25 and 93 give 26.88); later calls return the stored value even if qnom or rend
            /// differ.
            /// </summary>
            public double getQfoc(double qnom, double rend)
            {
                if (qfoc == 0) { qfoc = qnom * 100 / rend; return qfoc; }
                else
                {
                    return qfoc;
                }
            }
            /// <summary>
            /// Prints D back in millimetres and the mass flow for cc 0, which getQm ignores.
            /// </summary>
            public void log()
            {
                Log.add("#GENERATORE: " + Nome);
                Log.add("-Qfoc[kW]: " + qfoc.ToString());
                Log.add("-co2p[%]: " + co2p.ToString());
                Log.add("-Pw[Pa]: " + Pw.ToString());
                Log.add("-Pb[Pa]: " + Pb.ToString());
                Log.add("-D[mm]: " + (Du * 1000.0).ToString());
                Log.add("-M[kg/s]: " + this.getQm(0).ToString());
            }
        }
        /// <summary>
        /// End node marked done from construction. Ti and Tu both return Te, which the calculate
        /// methods set to the condition's external temperature, and getQm returns the same constant
        /// for every cc.
        /// </summary>
        public class Comignolo : Elemento
        {
            public double Te;
            public Comignolo(string Nome, double Te)
            {
                this.Nome = Nome;
                this.tipo = tElemento.comignolo;
                this.Te = Te;
                this.bCalcolato = true;
            }
            public override double getQm(int cc)
            {
                return 0.01522;
            }
            public override double getTi(int cc)
            {
                return Te;
            }
            public override double getTu(int cc)
            {
                return Te;
            }
            public void log()
            {
                Log.add("#COMIGNOLO: " + Nome);
            }
        }
        /// <summary>
        /// Per-condition results live in the MAX_COND arrays at index cc - 1, so a cc below 1 or
        /// above MAX_COND throws IndexOutOfRangeException.
        /// </summary>
        public class Tratto : Elemento
        {
            /// <summary>
            /// Origine supplies inlet flow, temperature and diameter; Destinazione supplies only
            /// getDi. Immissione and Derivazione are filled by checkImmissioniDerivazioni.
            /// </summary>
            public Elemento Origine;
            public Elemento Destinazione;
            public Elemento Immissione;
            public Elemento Derivazione;
            public Forma forma;
            public Forma forma2;

            /// <summary>
            /// Convergence start and cooling sink for Tu and Tmedia in calcola, and the value
            /// copied into the static ta; pst and Tiob use ambiente.Te instead.
            /// </summary>
            public double Test = 20.0;
            public double rugosità = 0.001;
            public double lunghezza = 1.0;
            public double h = 0.5;
            public double pb;
            public double kconcV = 1.5;
            public double alfaint;
            public double alfaest = 8.0;
            public double[] Vel = new double[MAX_COND];
            public double[] Reynolds = new double[MAX_COND];
            public double[] M = new double[MAX_COND];
            public double[] fr = new double[MAX_COND];
            public double[] Ti = new double[MAX_COND];
            public double[] Tmedia = new double[MAX_COND];
            public double[] Tu = new double[MAX_COND];
            public double[] Tiob = new double[MAX_COND];
            public double[] pd = new double[MAX_COND];
            public double[] pc = new double[MAX_COND];
            public double[] pt = new double[MAX_COND];
            public double[] pgv = new double[MAX_COND];
            public double[] prc = new double[MAX_COND];
            public double[] pst = new double[MAX_COND];
            /// <summary>
            /// Optional coefficients of a quadratic in t for the wall conductivity; when set it
            /// needs at least three entries, and when null getLambda falls back to roccia.
            /// </summary>
            public double[] lambda;
            public double[] pz = new double[MAX_COND];
            /// <summary>
            /// Last flow stored for the condition, 0 before calcola has run for it.
            /// </summary>
            public override double getQm(int cc)
            {
                return M[cc - 1];
            }
            public override double getTi(int cc)
            {
                return Ti[cc - 1];
            }
            public override double getTu(int cc)
            {
                return Tu[cc - 1];
            }
            /// <summary>
            /// getDi and getDu both read forma.dimensione1, so forma must be set before any
            /// neighbour asks for them.
            /// </summary>
            public override double getDi()
            {
                return forma.dimensione1;
            }
            public override double getDu()
            {
                return forma.dimensione1;
            }

            /// <summary>
            /// L and h are in metres, unlike the millimetre inputs of the shape methods; alfaest
            /// becomes 8 for canali and 23 for condotti, and other types keep the initializer 8.
            /// </summary>
            public Tratto(string Nome, tElemento tipo, Elemento origine, Elemento destinazione, double L, double h, string link, string linkPos)
            {
                this.Nome = Nome;
                this.tipo = tipo;
                this.Origine = origine;
                this.Destinazione = destinazione;
                this.lunghezza = L;
                this.h = h;

                this.link = link;
                this.linkPos = linkPos;

                if (tipo == tElemento.canale_fumi || tipo == tElemento.canale_aria)
                { alfaest = 8.0; }
                else if (tipo == tElemento.condotto_fumi || tipo == tElemento.condotto_aria)
                { alfaest = 23.0; }
            }

            /// <summary>
            /// Returns "()" for a null end, otherwise the runtime type name followed by Nome in
            /// parentheses.
            /// </summary>
            public string getNomeOrigine()
            {
                if (this.Origine == null) return "()";
                else
                    return this.Origine.GetType().Name + "(" + this.Origine.Nome + ")";
            }
            public string getNomeDestinazione()
            {
                if (this.Destinazione == null) return "()";
                else
                    return this.Destinazione.GetType().Name + "(" + this.Destinazione.Nome + ")";
            }

            /// <summary>
            /// Appends linkPos in brackets unless it is empty; linkPos must not be null, since
            /// Equals is called on it.
            /// </summary>
            public string getVar(string name)
            {
                if (linkPos.Equals("")) return name;
                else
                    return name + "[" + linkPos + "]";
            }
            /// <summary>
            /// Replaces any earlier forma; millimetre inputs 120 and 25 become 0.12 and 0.025.
            /// </summary>
            public void setFormaCircolare(double diametro, double iso_spess)
            {
                forma = new Forma();
                forma.forma = tForma.circolare;
                forma.dimensione1 = diametro / 1000.0;
                forma.iso_spess = iso_spess / 1000.0;
            }
            public void setFormaRettangolare(double B, double H, double iso_spess)
            {
                forma = new Forma();
                forma.forma = tForma.rettangolare;
                forma.dimensione1 = B / 1000.0;
                forma.dimensione2 = H / 1000.0;
                forma.iso_spess = iso_spess / 1000.0;
            }
            /// <summary>
            /// forma2 is read only by check and log; the calculations use forma.
            /// </summary>
            public void setFormaInternaCircolare(double diametro)
            {
                forma2 = new Forma();
                forma2.forma = tForma.circolare;
                forma2.dimensione1 = diametro / 1000.0;
            }
            public void setFormaInternaRettangolare(double B, double H)
            {
                forma2 = new Forma();
                forma2.forma = tForma.rettangolare;
                forma2.dimensione1 = B / 1000.0;
                forma2.dimensione2 = H / 1000.0;
            }
            /// <summary>
            /// Circle area from dimensione1: a 0.12 m diameter gives about 0.01131 m².
            /// </summary>
            public double getArea()
            {
                return Math.PI * 0.25 * forma.dimensione1 * forma.dimensione1;
            }
            /// <summary>
            /// Upstream section: the Origine segment's area when Origine is a Tratto, otherwise
            /// this segment's own. In the second case the two velocities in calcola are equal and
            /// pgv is left unchanged.
            /// </summary>
            public double getAreaIn()
            {
                if (Origine != null && Origine is Tratto)
                {
                    return (Origine as Tratto).getArea();
                }
                else
                    return this.getArea();
            }
            /// <summary>
            /// 0.001 over 0.12 gives about 0.0083.
            /// </summary>
            public double getRugRel()
            {
                return rugosità / forma.dimensione1;
            }
            public double getLci()
            {
                return forma.dimensione1;
            }
            /// <summary>
            /// Adds iso_spess once: 0.12 and 0.025 give 0.145.
            /// </summary>
            public double getLce()
            {
                return forma.dimensione1 + forma.iso_spess;
            }

            public static double roccia(double t)
            {
                /* lambda */
                return 0.03687 + 0.0003945 * t - 0.0000000722 * t * t;
            }
            /// <summary>
            /// Quadratic from the lambda coefficients when present, otherwise the roccia fit.
            /// </summary>
            public double getLambda(double t)
            {
                if (lambda != null)
                {
                    return lambda[0] + lambda[1] * t + lambda[2] * t * t;
                }
                else
                {
                    return roccia(t);
                }
            }
            /// <summary>
            /// Inner resistance 1/ALFAI plus sh times the wall and outer resistances, with wall
            /// conductivity at the mean of temp and the static ta. With 0.05, 0.2 and 0.1, sh = 1
            /// gives 1/0.35 ≈ 2.86 and sh = 0.5 gives 1/0.2 = 5.
            /// </summary>
            public double calcolaK(double PL, double temp, double co2p, double M)
            {
                double Lci = getLci();
                double Lce = getLce();

                /* termini della formula */
                double term1 = ALFAI(PL, Lci, temp, rugosità, co2p, h, M);
                var term1_2 = 1.0 / term1;
                var term2 = Lci / (alfaest * Lce);

                var term3 = Lci * Math.Log(Lce / Lci) / (2 * getLambda((temp + ta) / 2));

                var Kc = 1.0 / (term1_2 + sh * (term3 + term2));

                return Kc;
            }
            /* fattore di raffreddamento */
            public double calcolaFattoreRaffreddamento(double PL, double temp, double co2p, double M)
            {
                // Exponent for tuscita and tmediafumi: K times π * Lci * lunghezza, divided by
                // flow times specific heat at the mean of temp and ta, so a larger flow cools
                // less.
                double Kc = calcolaK(PL, temp, co2p, M);
                var csp = calspec((temp + ta) / 2.0, co2p);
                return Kc * Math.PI * getLci() * lunghezza / (M * csp);
            }
            /// <summary>
            /// Reads M[cc - 1], so calcola stores the flow before calling it. It also records
            /// Reynolds, pd (friction) and pc (kconcV losses) for the condition and returns their
            /// sum times se.
            /// </summary>
            public double calcolaPerditaDiCarico(int cc, double PL, double temp, double co2p)
            {
                double vis = viscosita(PL, temp, co2p);
                double ro = ImpiantoSmaltimentoFumi.ROFUMI(PL, temp, co2p);
                double Vel = calcVel(PL, M[cc - 1], getArea(), temp, co2p);
                var VelIn = calcVel(PL, M[cc - 1], getAreaIn(), temp, co2p);
                Reynolds[cc - 1] = REYNOLDS(Vel, vis, getLci());
                var fr = fattr(getRugRel(), Reynolds[cc - 1]);
                var pbar = 0.5 * ro * Math.Pow(Vel, 2);
                var pst = 0;
                pd[cc - 1] = fr * lunghezza * pbar / forma.dimensione1;
                pc[cc - 1] = kconcV * pbar;

                return se * (pd[cc - 1] + pc[cc - 1] + pst);
            }
            /// <summary>
            /// True when either shape is set; calculateCaminoSingolo stops at the first segment
            /// that returns false.
            /// </summary>
            public bool check()
            {
                if (forma != null || forma2 != null) return true;
                else return false;
            }
            /// <summary>
            /// A false return makes the caller run another pass. A segment already done returns at
            /// once, and one with a null Origine is marked done without computing anything.
            /// </summary>
            public bool calcola(int cc, Ambiente ambiente, Generatore gen)
            {
                if (bCalcolato) { 
                    Log.add("#CALCOLA TRATTO: " + Nome + " SKIP GIA' CALCOLATO");
                    return bCalcolato; }
                else
                {
                    // The Origine is a finished segment of the same type that has no Origine of
                    // its own: proceed only once Immissione is done, and take flow and temperature
                    // from Immissione below.
                    if (Origine != null && Origine.bCalcolato && Origine.tipo == this.tipo && (Origine as Tratto).Origine == null)
                    {
                        if (Immissione != null && Immissione.bCalcolato)
                        {
                            /* succede che c'è un ramo 'all'indietro' dove il tratto viene immesso all'indietro da un tratto
                             * in questo caso il dato di origine è disponibile ma aspettiamo l'immissione
                             */
                        }
                        else
                        {
                            Log.add("#CALCOLA TRATTO: " + Nome + " SKIP ORIGINE(TRATTO MORTO) E IMMISSIONE NON CALCOLATA");
                            return bCalcolato;
                        }
                    }
                    else if (Origine != null && !Origine.bCalcolato)
                    {
                        bCalcolato = false;
                        Log.add("#CALCOLA TRATTO: " + Nome + " SKIP ORIGINE NON CALCOLATA");
                        return bCalcolato;
                    }
                    else if (Origine == null)
                    {
                        bCalcolato = true;
                        Log.add("#CALCOLA TRATTO: " + Nome + " SKIP ORIGINE NULL =>> GIA' CALCOLATO");
                        return bCalcolato;
                    }
                }
                // Defaults: this segment's own earlier M, ambiente.Te as inlet temperature and
                // both diameters from forma; the branches below override them from the upstream
                // node.
                double Qm = getQm(cc);
                double Ti_orig = ambiente.Te;
                double Di = forma.dimensione1;
                double Du = forma.dimensione1;

                // Same case as the waiting branch above, recognised here by the runtime type name
                // "Tratto".
                if (Origine != null && Origine.bCalcolato && Origine.GetType().Name.Equals("Tratto") && ((Origine as Tratto).Origine == null) && Immissione != null)
                {
                    /* trova la m del tratto immesso e la Ti*/
                    Qm = Immissione.getQm(cc);
                    Ti_orig = Immissione.getTu(cc);
                    Di = Immissione.getDu();
                }
                else if (Origine != null && Origine.bCalcolato)
                {
                    Qm = Origine.getQm(cc);
                    Ti_orig = Origine.getTu(cc);
                    Di = Origine.getDu();
                    // With an Immissione the inlet temperature is the plain average of both
                    // streams: 120 and 80 give 100.
                    if (Immissione != null) Ti_orig = (Ti_orig + Immissione.getTu(cc)) / 2.0;
                }

                if (Destinazione != null) Du = Destinazione.getDi();

                // Origine is non-null here, because the null case has already returned, so the log
                // lines can read Origine.Nome.
                if (Destinazione != null)
                {
                    Log.add("#CALCOLA TRATTO: " + Nome + " " + tipo.ToString() + "  da: " + Origine.Nome + "(" + Origine.tipo.ToString() + ") a: " + Destinazione.Nome + "(" + Destinazione.tipo.ToString() + ")");
                }
                else
                {
                    Log.add("#CALCOLA TRATTO: " + Nome + " " + tipo.ToString() + "  da: " + Origine.Nome + "(" + Origine.tipo.ToString() + ") a: Chiusura");
                }
                if (Origine != null)
                {
                    Log.add("Origine: " + Origine.Nome + " con T=" + Origine.getTu(cc).ToString());
                }
                if (Immissione != null)
                {
                    Log.add("Immissione: " + Immissione.Nome + " con T=" + Immissione.getTu(cc).ToString());
                }
                if (Derivazione != null)
                {
                    Log.add("Derivazione: " + Derivazione.Nome + " alla Tu=" + Derivazione.getTu(cc).ToString());
                }
                Log.add("Ti=" + Ti_orig.ToString("0.##") + " Di=" + Di.ToString() + " Du=" + Du.ToString());

                // Tmedia starts at the inlet temperature, so it has a value even if the loop body
                // does not run.
                Ti[cc - 1] = Ti_orig;
                double Terr = Ti[cc - 1];
                Tmedia[cc - 1] = Ti[cc - 1];
                Vel[cc - 1] = 0.0;
                var test = Test;//Te esterna
                double Vel_esterna = 0.0;
                double Vel_interna = 0.0;
                double Vel_media = 0.0;

                double PL = ambiente.getPressionARIA();
                // Gas density is fixed at the inlet temperature for the whole loop and used only
                // in pgv.
                var rofx = ImpiantoSmaltimentoFumi.ROFUMI(PL, Terr, gen.co2p);

                M[cc - 1] = Qm;

                // Starts from Terr at the inlet and test at Test; each pass evaluates losses and
                // cooling at Terr and sets Terr to the new mean, stopping once two successive
                // values differ by at most 0.5 °C. An inlet within 0.5 of Test skips the body,
                // leaving pt, pgv, prc, pst, fr and Tu with earlier values.
                while (Math.Abs(Terr - test) > 0.5)
                {
                    // Static ta takes this segment's Test, so calcolaK and
                    // calcolaFattoreRaffreddamento work against this segment's external
                    // temperature.
                    ta = Test;

                    pt[cc - 1] = calcolaPerditaDiCarico(cc, PL, Terr, gen.co2p);
                    Vel[cc - 1] = calcVel(PL, M[cc - 1], getArea(), Terr, gen.co2p);
                    Vel_esterna = calcVel(PL, M[cc - 1], getAreaIn(), Terr, gen.co2p);
                    // Vel_interna stays 0, so Vel_media is half of Vel_esterna.
                    Vel_media = (Vel_interna + Vel_esterna) / 2.0;
                    // Uses the squared ratio of upstream to segment velocity: a ratio of 2 gives 1
                    // - 4 = -3. se applies only when the upstream velocity is lower, and equal
                    // velocities leave pgv unchanged.
                    if (Vel_esterna > Vel[cc - 1])
                    {
                        pgv[cc - 1] = (1 - Math.Pow(Vel_esterna / Vel[cc - 1], 2)) * 0.5 * Vel_media * rofx;
                    }
                    if (Vel_esterna < Vel[cc - 1])
                    {
                        pgv[cc - 1] = se * (1 - Math.Pow(Vel_esterna / Vel[cc - 1], 2)) * 0.5 * Vel_media * rofx;
                    }

                    prc[cc - 1] = pt[cc - 1] + pgv[cc - 1];
                    pst[cc - 1] = pstatica(PL, ambiente.Te, Terr, h, gen.co2p);
                    fr[cc - 1] = calcolaFattoreRaffreddamento(PL, Terr, gen.co2p, M[cc - 1]);
                    // Tu and Tmedia always start from the fixed inlet Ti_orig; only fr changes
                    // between passes.
                    Tu[cc - 1] = tuscita(fr[cc - 1], Ti_orig, Test);
                    Tmedia[cc - 1] = tmediafumi(fr[cc - 1], Ti_orig, Test);

                    test = Terr;
                    Terr = Tmedia[cc - 1];
                }
                Vel[cc - 1] = calcVel(PL, M[cc - 1], getArea(), Terr, gen.co2p);
                Vel_esterna = calcVel(PL, M[cc - 1], getAreaIn(), Terr, gen.co2p);
                Vel_media = (Vel_interna + Vel_esterna) / 2.0;
             
                Vel[cc - 1] = calcVel(PL, M[cc - 1], getArea(), Terr, gen.co2p);
                Vel_esterna = calcVel(PL, M[cc - 1], getArea(), Terr, gen.co2p);

                // Inner-wall temperature at the outlet: Tu minus Kusc times the gas-to-ambient
                // difference over the inner coefficient. Conductivity comes from roccia even when
                // lambda is set, and ambiente.Te rather than Test is the outside temperature.
                var ALFAIUSC = ALFAI(PL, forma.dimensione1, Tu[cc - 1], rugosità, gen.co2p, h, M[cc - 1]);
                var RIUSC = 1 / ALFAIUSC;
                var RESUSC = getLci() / (alfaest * getLce());
                var TRUSC = (Tu[cc - 1] + ambiente.Te) / 2;
              
                double LAMBDAUSC = roccia(TRUSC);

                double RLUSC = getLci() * Math.Log(getLce() / getLci()) / (2 * LAMBDAUSC);
                double Kusc = 1 / (RIUSC + sh * (RLUSC + RESUSC));
                Tiob[cc - 1] = Tu[cc - 1] - Kusc * (Tu[cc - 1] - ambiente.Te) / ALFAIUSC;

                // In mode 0 a condotto_fumi gets draft minus losses minus Pv, and a canale_fumi
                // gets draft minus losses plus the generator's Pw and Pb. Otherwise the signs flip
                // and condotto_fumi adds PL; other types keep their earlier pz.
                if (ImpiantoSmaltimentoFumi.Funzionamento == 0)
                {
                    if (tipo == tElemento.condotto_fumi)
                    {
                        pz[cc - 1] = pst[cc - 1] - prc[cc - 1] - ambiente.Pv;
                    }
                    else if (tipo == tElemento.canale_fumi)
                    {
                        pz[cc - 1] = pst[cc - 1] - prc[cc - 1] + gen.Pw + gen.Pb;
                    }
                }
                else
                {
                    if (tipo == tElemento.condotto_fumi)
                    {
                        pz[cc - 1] = prc[cc - 1] - pst[cc - 1] + PL;
                    }
                    else if (tipo == tElemento.canale_fumi)
                    {
                        pz[cc - 1] = gen.Pw - gen.Pb - prc[cc - 1] + pst[cc - 1];
                    }
                }
                Log.add("Tu=" + Tu[cc - 1].ToString("0.##") + "\n");

                // Once marked done, segments that use this one as Origine can compute later in the
                // same pass or in the next one.
                this.bCalcolato = true;

                return bCalcolato;
            }
            /// <summary>
            /// Structure dump: prints forma and forma2 when present and warns when both are
            /// missing, the same case that check rejects.
            /// </summary>
            public void log()
            {
                Log.add("#TRATTO: " + Nome + " " + tipo.ToString() + " [" + link + "]");
                if (Origine != null)
                {
                    Log.add("-Origine: " + Origine.Nome + "(" + Origine.tipo.ToString() + ")");
                }
                else
                {
                    Log.add("-Origine = Chiusura");
                }
                if (Destinazione != null)
                {
                    Log.add("-Destinazione: " + Destinazione.Nome + "(" + Destinazione.tipo.ToString() + ")");
                }
                else
                {
                    Log.add("-Destinazione = Chiusura");
                }
                if (Immissione != null)
                {
                    Log.add("-Immissione: " + Immissione.Nome);
                }
                if (Derivazione != null)
                {
                    Log.add("-Derivazione: " + Derivazione.Nome);
                }
                if (forma2 != null)
                {
                    Log.add("Coassiale: esterno");
                }
                if (forma != null)
                {
                    if (forma.forma == tForma.circolare)
                    {
                        Log.add("-Circolare D[m]: " + forma.dimensione1.ToString());
                    }
                    else if (forma.forma == tForma.rettangolare)
                    {
                        Log.add("-Rettangolare B[m]: " + forma.dimensione1.ToString() + " H[m]: " + forma.dimensione2.ToString());
                    }
                    Log.add("-spessore isolamento parete[m]: " + forma.iso_spess.ToString());
                }
                if (forma2 != null)
                {
                    Log.add("Interno");
                    if (forma2.forma == tForma.circolare)
                    {
                        Log.add("-Circolare D[m]: " + forma2.dimensione1.ToString());
                    }
                    else if (forma2.forma == tForma.rettangolare)
                    {
                        Log.add("-Rettangolare B[m]: " + forma2.dimensione1.ToString() + " H[m]: " + forma2.dimensione2.ToString());
                    }
                }
                if (forma == null && forma2 == null)
                {
                    Log.add(">> Non è specificata la forma del tratto!");
                }
                Log.add("-pressione di alimentazione aria[Pa]: " + pb.ToString());
                Log.add("-rugosità[m]: " + rugosità.ToString());
                Log.add("-lunghezza[m]: " + lunghezza.ToString());
                Log.add("-dislivello[m]: " + h.ToString());
                Log.add("-accidentalità[adim]: " + kconcV.ToString());
                Log.add("-sezione[mq]: ");
                Log.add("-alfa esterno[w/mqK]: " + alfaest.ToString());
            }
            /// <summary>
            /// Results for one condition; cc must lie between 1 and MAX_COND.
            /// </summary>
            public void log(int cc)
            {
                Log.add("#TRATTO: " + Nome + " " + tipo.ToString() + " [" + link + "]");
                Log.add("Condizione: " + cc.ToString());
                Log.add("-Velocità[m/s]: " + Vel[cc - 1].ToString("0.##"));
                Log.add("-Numero di Reynolds[adim]: " + Reynolds[cc - 1].ToString("0"));
                Log.add("-Fattore di raffreddamento[adim]: " + fr[cc - 1].ToString("0.###"));
                Log.add("-Tuscita[°C]: " + Tu[cc - 1].ToString("0.##"));
                Log.add("-Tmedia[°C]: " + Tmedia[cc - 1].ToString("0.##"));
                Log.add("-Perdite distribuite[Pa]: " + pd[cc - 1].ToString("0.##"));
                Log.add("-Perdite concentrate[Pa]: " + pc[cc - 1].ToString("0.##"));
                Log.add("-Perdite totali[Pa]: " + pt[cc - 1].ToString("0.##"));
                Log.add("-Pressione statica[Pa]: " + pst[cc - 1].ToString("0.##"));
                Log.add("-Pze[Pa]: " + pz[cc - 1].ToString("0.##"));
            }
        }
    }
}
