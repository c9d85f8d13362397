using System;
using System.Collections.Generic;
using tordeNex;
using System.IO;
using Library;
using System.Xml.Linq;
using System.Linq;
using System.Drawing.Printing;
using System.Reflection.Emit;
using static selbeZa.csiParameter;

namespace selbeZa
{
    // ---------------------------------------------------------------
    //  Paratia: analisi di parete di micropali (dimensionamento e verifiche)
    // ---------------------------------------------------------------
    public class Paratia
    {
        /// <summary>
        /// strato di terreno
        /// </summary>
        public class StratoTerreno
        {
            /// ordine dello strato
            public int pos;
            /// coordinata del primo punto dello strato
            public double y;
            /// spessore
            public double s;
            /// peso specifico
            public double gamma;
            /// coesione
            public double c;
            /// angolo di attrito
            public double fi;
            /// angolo di attrito terra-muro
            public double delta;
            /// coeff. di spinta attiva
            public double k;
            /// pressione al top dello strato
            public double pt;
            /// pressione all'intradosso dello strato
            public double ps;
            /// pressione prodotta dalla falda 
            public double pw;
            /// pressione prodotta dalla coesione
            public double pc;
            /// pressione prodotta dai carichi
            public double pq;
            /// spinta prodotta dal terreno sullo strato
            public double Spit;
            /// componente orizzontale della spinta di coesione sullo strato
            public double Oric;
            /// spinta prodotta dai carichi sullo strato
            public double Spiq;
            /// spinta prodotta dalla coesione sullo strato
            public double Spic;
            /// spinta prodotta dalla falda sullo strato
            public double Sw;
            /// altezza dell'eventuale diagramma negativo entro lo strato
            public double yneg;
            /// spinta negativa entro lo strato
            public double spneg;
            /// braccio della spinta negativa rispetto alla testa della parete
            public double lneg;
            /// coeff da usare x il sisma
            public double ks;
            /// <summary>
            /// ks and ksw are filled only by CalcolaSpintaSismaOrd2003: ks for soil above the water
            /// table, ksw when the table lies above the layer bottom. The three Sisma thrusts are
            /// written by the Ord2003 helpers and cleared for uphill layers in ResetCalcolo.
            /// </summary>
            public double ksw;
            public double SpitSisma;
            public double SpiqSisma;
            public double SpicSisma;

            /// <summary>
            /// Defaults describe a dry layer with gamma 1.80 and fi 30 degrees. y, Oric, Sw, ks,
            /// ksw and the seismic thrusts keep the zero C# gives to unassigned fields. k starts at
            /// zero and gets a value only from CalcolaCoeffCoulomb.
            /// </summary>
            public StratoTerreno()
            {
                pos = 0;
                s = 0.0;
                gamma = 1.80;
                c = 0.0;
                fi = 30.00;
                delta = 0.0;
                pt = pw = pc = pq = ps = 0;
                Spit = Spic = Spiq = k = 0;
                yneg = spneg = lneg = 0;
            }
            /// <summary>
            /// Leaves y at zero, so the caller must set the layer top depth. CalcolaNodi,
            /// GetPressioneMonte and GetPressioneValle locate layers by y and expect consecutive
            /// layers to follow each other downward.
            /// </summary>
            public StratoTerreno(double s, double gamma, double c, double fi, double delta)
            {
                pos = 0;
                this.s = s;
                this.gamma = gamma;
                this.c = c;
                this.fi = fi;
                this.delta = delta;
                pt = pw = pc = pq = ps = 0;
                Spit = Spic = Spiq = k = 0;
                yneg = spneg = lneg = 0;
            }
        }
        /// <summary>
        /// tratto: segmento di parete in cui i diagrammi dello spinte lat sono continui
        /// </summary>
        private class Tratto
        {
            /// coordinate dei nodi di iniziali e finali del tratto
            public double ys;
            /// <summary>
            /// ys is the depth of the segment top and yi of its bottom, both measured from the wall
            /// head and taken from two consecutive entries of Nodi.
            /// </summary>
            public double yi;
            /// pressioni monte/valle all'interno del tratto
            public double psm;
            /// <summary>
            /// psm and pim are the uphill pressures at the segment top and bottom, psv and piv the
            /// downhill ones. CalcolaPressioniTratti fills the top values from the pressure just
            /// below a boundary and the bottom values from the one just above. DefinisciStruttura
            /// loads each bar with the uphill minus downhill difference.
            /// </summary>
            public double pim;
            public double psv;
            public double piv;
            public Tratto(double ys, double yi)
            {
                this.ys = ys;
                this.yi = yi;
            }
        }
        /// <summary>
        /// tirante
        /// </summary>
        private class Tirante
        {
            /// quota del tirante rispetto alla testa
            public double z;
            /// inclinazione del tirante
            public double beta;
            /// interdistanza in pianta
            public double i;
            /// tipo
            public int pos;
            /// diametro foro
            public double diatir;
            /// diam ferri nel caso della barra
            public double diaf;
            /// quanti ferri/barre
            public double nferri;
            /// larg. e alt. del cordolo
            public double Bcord;
            /// <summary>
            /// z and beta of the first anchor are read by CalcolaCombinazione. i, diaf, nferri and
            /// diatir are read by VerificheTiranti for every anchor.
            /// </summary>
            public double Hcord;
            public Tirante()
            {
            }
            /// calcolati
            public int ntir;
            /// <summary>
            /// Af, N and sigmaf are written by VerificheTiranti: Af from the bar or tube data
            /// according to FTipoTirante, N as the force per anchor times 1000, and sigmaf as N /
            /// Af.
            /// </summary>
            public double Af;   //ferri+guaina
            public double N;    //sforzo singolo tirante
            public double sigmaf;
            public int stratotir;   //strato al quale è attaccato
            public int nodotir;   //nodo al quale è attaccato
        }
        /// <summary>
        /// terne dei risultati di sollecitazioni e verifiche a varie quote
        /// </summary>
        private class ResZi
        {
            /// <summary>
            /// One sample of wall forces and checks. SollecitazionieVerifiche creates one per step
            /// from the head (z = 0) down to the toe (z = FH) and appends it to ResZ.
            /// </summary>
            public double z;
            public double pm;
            public double pv;
            public double M;    //mom sollec su parete
            public double T;    //tag sollec su parete
            public double N;    //sf.assiale sollec su parete
            public double Af;
            public double xc;   //posiz della svolta dei diagrammi lin
            public double sigmac;
            public double sigmaf;
            public double tau;
            public double sigmastaffe;
            // SLU
            public double Mu;   //momento uls (massimo)
            public double Nu;   //sforzo normale uls
            public double K;    //coeff di sicurezza dell'incrocio M-N
            public double Vcu;   //taglio resistito dal conglomerato
            public double Vsu;   //taglio resistito dalle staffe
            public int VerificaTaglio;  //esito
            public int VerificaFless;  //esito
            public double Afstaffe;     //area delle staffe resistenti
            public double Afc;     //area del ferro compresso, microplo in questo caso
            /// <summary>
            /// Keeps z, M, T and N; the other parameters are not stored. The check fields are
            /// filled by SollecitazionieVerifiche after construction, according to VerificheMetodo
            /// and condizioneSL.
            /// </summary>
            public ResZi(double z, double M, double V, double Mom, double T, double N)
            {
                this.z = z;
                this.M = M;
                this.N = N;
                this.T = T;
            }
            /// <summary>
            /// Formats z with up to two decimals and M, T, N with up to four, each padded to eight
            /// characters, for the log lines of SollecitazionieVerifiche.
            /// </summary>
            public override string ToString()
            {
                return string.Format("z={0,8:0.##} M={1,8:0.####} T={2,8:0.####} N={3,8:0.####}", z, M, T, N);
            }
        }
        /// <summary>
        /// striscia staffa di terreno
        /// </summary>
        public class Striscia
        {
            /// vertici della striscia 
            public double x1, y1, x2, y2;
            /// <summary>
            /// The four vertices are kept as given; nothing in this class orders them or derives A,
            /// W or alpha from them.
            /// </summary>
            public double x3, y3, x4, y4;
            /// area della striscia
            public double A;
            /// peso della striscia;
            public double W;
            public double Wo;
            public double Wp;
            /// incl della base della striscia
            public double alpha;
            /// coesione e  angolo d'attrito alla base
            public double c;
            public double phi;
            /// se la base è il primo strato, il peso specifico 
            public double gamma;
            /// solo se teniamo contro di Num e Den
            public double Num;
            public double Den;
            /// <summary>
            /// Sets only the vertices. Area, weights, base angle, strength values and the Num/Den
            /// sums stay zero until the caller sets them.
            /// </summary>
            public Striscia(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4)
            {
                this.x1 = x1; this.y1 = y1;
                this.x2 = x2; this.y2 = y2;
                this.x3 = x3; this.y3 = y3;
                this.x4 = x4; this.y4 = y4;
            }
            /// <summary>
            /// Copies every field one by one, so slices kept in an envelope are separate objects
            /// from those of the combination that produced them. CheckInviluppo relies on this when
            /// it stores slices.
            /// </summary>
            public Striscia(Striscia s)
            {
                this.x1 = s.x1;
                this.y1 = s.y1;
                this.x2 = s.x2;
                this.y2 = s.y2;
                this.x3 = s.x3;
                this.y3 = s.y3;
                this.x4 = s.x4;
                this.y4 = s.y4;
                this.A = s.A;
                this.W = s.W;
                this.Wo = s.Wo;
                this.Wp = s.Wp;
                this.alpha = s.alpha;
                this.c = s.c;
                this.phi = s.phi;
                this.gamma = s.gamma;
                this.Num = s.Num;
                this.Den = s.Den;
            }
        }
        /// <summary>
        /// combinazione
        /// </summary>
        public class Combinazione
        {
            /// nome
            public string Nome;
            /// verifica (ribaltamento/str/geo etc..)
            public Muro.TipoVerifica verifica;
            /// analisi(statica o sismica)
            public Muro.TipoAnalisi analisi;
            /// condizioni applicate(per filtrare le combinazioni valide)
            public ParametersList condizioni; //condizioni
            public ParametersList opzioniSismiche; //opzioni
            /// caratteristiche meccaniche del rilevato
            public double c;
            public double fi;
            public double delta;
            /// caratteristiche meccaniche del terr di fondazione
            public double cFond;
            public double FadFond;
            public double fiFond;
            public double deltaFond;
            /// carichi d'esercizio
            public double Fo;
            public double Fv;
            public double FMo;
            /// sollecitazioni
            public double Gm;
            public double Xb;
            public double Yb;
            public double Ppt; //peso proprio parte tirante
            public double Txb; //componenti orizzontale e verticale del tiro del tir
            public double Tyb;
            public double Ppq;
            public double ka;   //kstatico usato x la spinta statica
            public double Spa;
            public double Spaoriz;
            public double Spve;
            public double Lstat;
            public double Spiw;
            public double Orw;
            public double Lanw;
            public double ksisma;   //kdinamico usato x la spinta sismica
            public double Delta; // SpintaSismica-(SpitDelta+SpiqDelta+SpicDelta+SWdelta);
            public double Lan1; // coord y del baric del diag sismico
            public double SpintaSismica;
            public double Lsism;
            // azioni d'inerzia
            public double InerziaVM; //azioni d'inerzia sul terreno a monte
            public double InerziaVTer; //azioni d'inerzia sul terreno (acqua+part solide) che grava sulla fondaz. di parete
            public double InerziaHM; //azioni d'inerzia sul terreno a monte
            public double InerziaHTer; //azioni d'inerzia sul terreno (acqua+part solide) che grava sulla fondaz. di parete
            // idrodinamica
            public double Spip, Piph, Pipv, Lap;
            public int indexCMin;   //indice del cerchio più critico
            public double SumNum;   //sumatorie
            public double SumDen;
            public double Kstab;    //kstab=min(eta[])
            public double Param_Kpr_min, Param_Ktgl_min;
            public double FondM_Kpr_min, FondM_Ktgl_min;
            public double FondV_Kpr_min, FondV_Ktgl_min;
            public double CoeffKsisma;
            public double kqq, krr, ktt;    // coeff di sicurezza riscontrati all'ico palificata
            public double Snv;     // Spinta negativa sul cordolo
            public double Taglio;   // componente verticale del TD
            public double Theta, Ecc; //caratteristiche dell'equivalente microperno
            public double QQ1, QQ2; //conglomerati nell'equivalente microperno
            public double AltezzaC; //altezza cordolo
            //
            public List<Muro.Carico> Carichi;
            public Muro.Carico carico;
            public List<Striscia> Strisce;
            public Striscia striscia;
            /// <summary>
            /// Thirty-six entries match the 6 by 6 grid of trial circle centres that
            /// StabilitaGlobale builds. CheckInviluppo copies eta element by element over all 36.
            /// </summary>
            public double[] xc = new double[36];
            public double[] yc = new double[36];
            public double[] eta = new double[36];  //fs della stabGlob riferiti all'osservator n.i
            public double[] PaloN, PaloT;   //N e T sui pali

            /// <summary>
            /// CalcolaCombinazione replaces SpintaA, SpintaP, SpintaTm, SpintaTv, SpintaQm and
            /// SpintaQv with new objects at the end of each run. The other Spinta fields keep the
            /// empty instances created here unless the caller sets them. getParametersCombinazione
            /// reads all of them.
            /// </summary>
            public Muro.Spinta SpintaTm = new Muro.Spinta();      //spinta trapezoidale lato monte
            public Muro.Spinta SpintaTv = new Muro.Spinta();      //spinta trapezoidale lato valle

            public Muro.Spinta SpintaW = new Muro.Spinta();       //spinta acqua
            public Muro.Spinta SpintaS = new Muro.Spinta();       //spinta sismica
            public Muro.Spinta SpintaQm = new Muro.Spinta();      //carichi lato monte
            public Muro.Spinta SpintaQv = new Muro.Spinta();      //carichi lato valle
            public Muro.Spinta SpintaC = new Muro.Spinta();       //spinta di coesione
            public Muro.Spinta SpintaG = new Muro.Spinta();       //tot riepilogo monte

            public Muro.Spinta SpintaA = new Muro.Spinta();       //statica riepilogo complessivo
            public Muro.Spinta SpintaP = new Muro.Spinta();       //passiva riepilogo complessivo
            public Muro.Spinta SpintaN = new Muro.Spinta();       //spinta negativa cordolo

            /// <summary>
            /// Rd and Ed are reported by getParametersCombinazione, which forces both to zero for
            /// global stability combinations.
            /// </summary>
            public double Rd, Ed;   //verifica ppal
            // ------------------------------------
            public Combinazione()
            {
                // Creates the load and slice lists so that CheckInviluppo can read Strisce.Count
                // on a newly made combination.
                Carichi = new List<Muro.Carico>();
                Strisce = new List<Striscia>();
            }
            /// <summary>
            /// Copies only the three pile safety coefficients and Kstab. Nome, the lists Carichi
            /// and Strisce, and all thrusts keep their defaults, so Strisce is null on a copy until
            /// it is assigned.
            /// </summary>
            public Combinazione(Combinazione c)
            {
                this.kqq = c.kqq;
                this.krr = c.krr;
                this.ktt = c.ktt;
                this.Kstab = c.Kstab;
            }
            /// <summary>
            /// CheckInviluppo treats zero as not yet set, so after Reset the next checked
            /// combination sets each coefficient directly.
            /// </summary>
            public void Reset()
            {
                kqq = 0;
                krr = 0;
                ktt = 0;
                Kstab = 0;
            }
            /// <summary>
            /// Groups the five verification kinds that need section forces: the two cracking
            /// checks, the two stress checks and the ultimate structural check. CheckInviluppo
            /// skips the slice envelope for all of them.
            /// </summary>
            public bool IsVerificaStrutturale()
            {
                if (verifica == Muro.TipoVerifica.fess_FREQ ||
                    verifica == Muro.TipoVerifica.fess_QPERM ||
                    verifica == Muro.TipoVerifica.tens_QPERM ||
                    verifica == Muro.TipoVerifica.tens_RARA ||
                    verifica == Muro.TipoVerifica.SLU_str)
                    return true;
                return false;
            }
            public bool IsVerificaFessurazione()
            {
                if (verifica == Muro.TipoVerifica.fess_FREQ ||
                    verifica == Muro.TipoVerifica.fess_QPERM)
                    return true;
                return false;
            }
            public bool IsVerificaTensionale()
            {
                if (verifica == Muro.TipoVerifica.tens_QPERM ||
                    verifica == Muro.TipoVerifica.tens_RARA)
                    return true;
                return false;
            }
            ///controlla se la comb appena calcolata è più rischiosa di quella presente
            ///in tal caso la registra
            public void CheckInviluppo(Combinazione c)
            {
                // Keeps the smallest coefficient seen, with zero standing for not yet set.
                // Example: kqq starts at 0; combinations with 1.8, 1.5 and 2.0 leave it at 1.8,
                // then 1.5, then still 1.5.
                if (kqq == 0 || c.kqq < kqq) kqq = c.kqq;   //coeff k alla palificata: ribaltam
                if (krr == 0 || c.krr < krr) krr = c.krr;   //scorrim
                if (ktt == 0 || c.ktt < ktt) ktt = c.ktt;   //collasso terr

                if (c.IsVerificaStrutturale())
                {//niente
                }
                else if (c.verifica == Muro.TipoVerifica.stabilità_globale)     //stab gl
                {
                    // The first stability combination with slices fills the envelope with copies.
                    // Later ones replace it only when they have the same number of slices and a
                    // lower critical eta. In that case the critical index, all 36 eta values and
                    // the slices are replaced together, so they stay consistent.
                    if (Strisce.Count == 0 && c.Strisce.Count > 0)
                    {
                        foreach (Striscia s in c.Strisce)
                            Strisce.Add(new Striscia(s));
                    }
                    else if (Strisce.Count == c.Strisce.Count && Strisce.Count > 0)
                    {
                        if (Kstab == 0 || c.eta[c.indexCMin] < Kstab)
                        {
                            Kstab = c.eta[c.indexCMin];
                            indexCMin = c.indexCMin;
                            for (int i = 1; i <= 36; i++)
                                eta[i - 1] = c.eta[i - 1];
                            Strisce.Clear();
                            foreach (Striscia s in c.Strisce)
                                Strisce.Add(new Striscia(s));
                        }
                    }
                }
            }
            /// controlla se la comb appena calcolata è più rischiosa di quella presente.
            /// in tal caso la registra (riferito alle verifiche strutturali)
            public void CheckInviluppoRisultati(Combinazione c, List<Muro.MensolaRes> cres, List<Muro.MensolaRes> res)
            {
                // On the first call res is empty and gets a copy of every row. Each copy is tagged
                // with this combination's name in all four governing-combination labels, and the
                // comparison block below then runs at once on the same combination.
                if (res.Count == 0 && cres.Count > 0)
                {
                    foreach (Muro.MensolaRes r in cres)
                    {
                        Muro.MensolaRes r1 = new Muro.MensolaRes(r);
                        r1.combSLUpf = c.Nome;
                        r1.combSLUt = c.Nome;
                        r1.combFess = c.Nome;
                        r1.combTens = c.Nome;
                        res.Add(r1);
                    }
                }
                // Rows are matched by index, so cres and res must describe the same sections in
                // the same order. p and Nmax keep the largest value, and Mmax keeps the signed
                // Mslu with the largest magnitude. For SLU_str the whole ultimate row is replaced
                // when Kpf is lower; for cracking the crack row is replaced when Kfess is lower.
                // Stress combinations change only the shared maxima.
                if (res.Count == cres.Count && res.Count > 0)
                {
                    for (int i = 1; i <= res.Count; i++)
                    {
                        if (cres[i - 1].p > res[i - 1].p) res[i - 1].p = cres[i - 1].p;
                        if (Math.Abs(cres[i - 1].Mslu) > Math.Abs(res[i - 1].Mmax)) res[i - 1].Mmax = cres[i - 1].Mslu;
                        if (cres[i - 1].Nslu > res[i - 1].Nmax) res[i - 1].Nmax = cres[i - 1].Nslu;
                        if (c.verifica == Muro.TipoVerifica.SLU_str)
                        {
                            if (cres[i - 1].Kpf < res[i - 1].Kpf)
                            {
                                res[i - 1].Mslu = cres[i - 1].Mslu;
                                res[i - 1].Nslu = cres[i - 1].Nslu;
                                res[i - 1].Mu = cres[i - 1].Mu;
                                res[i - 1].Nu = cres[i - 1].Nu;
                                res[i - 1].Kpf = cres[i - 1].Kpf;
                                res[i - 1].xcu = cres[i - 1].xcu;
                                res[i - 1].combSLUpf = c.Nome;
                            }
                        }
                        else if (c.IsVerificaTensionale())
                        {

                        }
                        else if (c.IsVerificaFessurazione())
                        {
                            if (cres[i - 1].Kfess < res[i - 1].Kfess)
                            {
                                res[i - 1].M1fess = cres[i - 1].M1fess;
                                res[i - 1].Wk = cres[i - 1].Wk;
                                res[i - 1].wlim = cres[i - 1].wlim;
                                res[i - 1].Kfess = cres[i - 1].Kfess;
                                res[i - 1].combFess = c.Nome;
                            }
                        }
                    }
                }
            }
        }
        /// combinazioni di tipo: statica/sismica+/sismica-
        static public string[] _ListofAnalisi = new string[] { "statica", "sismica+", "sismica-" };
        /// combinazioni di tipo: ribaltamento/stabilità globale/SLU strutturale/fessurazione QPERM/fessurazione FREQ/tensioni QPERM/tensioni RARA
        static public string[] _ListofVerifica =
            new string[] {"ribaltamento", "stabilità globale", "sifonamento", "SLU strutturale",
                          "fessurazione QPERM", "fessurazione FREQ", "tensioni QPERM", "tensioni RARA"};
        /// <summary>
        /// addCombinazione casts ExtStrings.indexOf(name, list) - 1 to the enum. The order of
        /// _ListofVerifica and _ListofAnalisi therefore fixes which Muro.TipoVerifica and
        /// Muro.TipoAnalisi value each name gets. This shorter list repeats the first three
        /// verification names.
        /// </summary>
        static public string[] _ListofVerificaRid = new string[] { "ribaltamento", "stabilità globale", "sifonamento" };
        /// parametri geometrici
        public List<StratoTerreno> StratiMonte;       // lato monte
        /// <summary>
        /// Both lists are ordered from the top down. CalcolaCombinazione reads the last layer of
        /// both, and the first when a slope is set, so each list needs at least one layer.
        /// GetPressioneValle returns zero above FDH whatever the downhill layers say.
        /// </summary>
        public List<StratoTerreno> StratiValle;   // lato valle
        /// <summary>
        /// matCls supplies gamma, sigma_amm_c, tau_c0, tau_c1, fctd and fcd; matFeB supplies
        /// sigma_amm_f and fyd. Every read passes 0 as the default.
        /// </summary>
        public ParametersList matCls;
        public ParametersList matFeB;

        /// parametri geometrici e meccanici
        public double Ft;   // torretta
        public int FTipo;   // 0=mensola 1=con tir 2=tirantata a fasi
        public int FSezione;//sezione 0=rett, 1=circolare
        /// <summary>
        /// Used as the wall length in plan. It sets the number of piles in CalcolaCombinazione, the
        /// per-pile share k in GetSollecitazioni and the number of anchors in VerificheTiranti.
        /// </summary>
        public double FLunghezza;//lunghezza di infissione
        /// <summary>
        /// Exposed height. Downhill pressures start below it, and the total height is FH = FDH + t
        /// for the trial embedment t.
        /// </summary>
        public double FDH;    // parte emergente pari a H
        public double Fspessore;  // spessore della sez se FSezione=0
        /// <summary>
        /// For circular piles FDiaPali is the pile diameter and FIntPali the centre spacing. With
        /// 0.3 and 0.6 over a 10 m wall, the count in CalcolaCombinazione gives 17 piles.
        /// </summary>
        public double FDiaPali;        // microperno: diam. tot
        public double FIntPali;        // microperno: d tra i centri
        public double FCordoloB;   // larg. del cordolo armato
        public double FCordoloH;   // alt. del cordolo armato
        public double FPeso;    // peso mat strutturale
        /// <summary>
        /// Divides the passive coefficient of every downhill layer in CalcolaCoeffCoulomb; with FCs
        /// 2, a passive k of 3.0 becomes 1.5.
        /// </summary>
        public double FCs; // coeff di sicurezza delle Pt
        /// <summary>
        /// Percentage increase of the embedment: Ftstar = Ft + Fa·0.01·Ft, so Ft 4 with Fa 20 gives
        /// 4.8.
        /// </summary>
        public double Fa; // deltaH x coeff di sicurezza delle Pt
        /// <summary>
        /// Seismic input when NormaSisma is 0. Any positive value enables CalcolaSpintaSisma, which
        /// takes its inclination from Math.Atan((Fs - 2) / 100).
        /// </summary>
        public double Fs; // %L sisma spintaAtt/DH
        public double FEpsm;    // AngoloParete lato monte
        /// <summary>
        /// Depth of the uphill water table from the head; read only when FlagFalda is 1.
        /// </summary>
        public double FHwm;   // H falda lato Monte
        public double FQm;    // Sovracc sul terr di monte
        public double FEpsv;    // AngoloParete lato valle
        /// <summary>
        /// Measured from the excavation level, since every use adds FDH to it.
        /// </summary>
        public double FHwv;   // H falda lato Valle
        public double FQv;    // Sovracc sul terr di valle
        /// <summary>
        /// With 1, Kh and CoeffKv drive CalcolaSpintaSismaOrd2003, and the seismic pressure grows
        /// linearly with depth. With 0, Fs drives CalcolaSpintaSisma, and the pressure decreases
        /// with depth.
        /// </summary>
        public int NormaSisma;  // 0=spinta sismica da Fs, 1=Ord. 2003 da Kh

        /// risultati parziali
        /// 
        /// strutture ausiliarie di calcolo
        Struct2D struct2D, tprimo;
        /// locali
        StratoTerreno strato, stratomSel, stratovSel;
        Tirante tir, tirSel;
        ResZi resZ;
        Striscia striscia;
        List<Combinazione> Combinazioni;
        Combinazione comb, Inviluppo;
        /// <summary>
        /// Node depths from the head, rebuilt by CalcolaNodi on every pass; the toe FH is always
        /// the last node added before duplicates are removed.
        /// </summary>
        List<double> Nodi = new List<double>();
        /// <summary>
        /// Segments between consecutive nodes, rebuilt by CalcolaTratti and filled by
        /// CalcolaPressioniTratti.
        /// </summary>
        List<Tratto> Tratti = new List<Tratto>();
        /// <summary>
        /// CalcolaCombinazione reads depth and inclination from the first anchor only;
        /// VerificheTiranti checks every anchor with the same pull FZ.
        /// </summary>
        List<Tirante> Tiranti = new List<Tirante>();
        /// <summary>
        /// Samples of the current combination; ResetCalcolo clears the list and
        /// SollecitazionieVerifiche appends 101 entries.
        /// </summary>
        List<ResZi> ResZ = new List<ResZi>();
        /// strisce per stab globale
        List<Striscia> Strisce = new List<Striscia>();
        string Titolo;
        /// <summary>
        /// CalcolaCombinazione sets 1 before the first staged solution and 2 before its repeat. The
        /// value survives between calls and steers the next combination's first choice.
        /// </summary>
        int Fase;    // 1=analisi 2 fase 2
        /// variabili di calcolo della spinta
        public double FH;
        /// <summary>
        /// Ftstar is the embedment increased by Fa percent. It is computed after the beam solution
        /// from the final Ft.
        /// </summary>
        double Ftstar, Fhc, Fpc;
        double FHtir;
        double FBetatir;
        /// <summary>
        /// 1-based index of the uphill layer holding the anchor, or -1 when CercaStratoTirante
        /// finds none. CalcolaNodi compares it with its loop counter to add the anchor depth as a
        /// node.
        /// </summary>
        int FStratoTir; //strato al quale è attaccato il tirante o la fune di ritegno
        /// <summary>
        /// 0-based position of the anchor depth within Nodi. DefinisciStruttura restrains the node
        /// at the top of the segment that starts at that depth.
        /// </summary>
        int FNodoTir; //nodo relativo del tirante
        /// <summary>
        /// Toe reaction of the staged wall. CalcolaZeR sets it, and CalcolaSpinte adds FR·t to the
        /// moment it returns for FTipo 2.
        /// </summary>
        double FR;   // terza forza Key Point 10
        /// parametri di verifica dei materiali e parametri x spinta sismica
        double Fgw;
        /// condiz
        double FFo;
        /// <summary>
        /// FFo, FFv and FM are the horizontal force, vertical force and moment at the head. FFo
        /// enters the active thrust with arm FH, FFv enters the axial force, and all three are
        /// applied as a node load in DefinisciStruttura.
        /// </summary>
        double FYFo;
        double FFv;
        double FYFv;
        double FM;
        double FYM;
        /// risultati
        /// spinta attiva del terreno
        double FSpa;
        /// <summary>
        /// Arm of the active resultant from the toe. It is the force-weighted mean of the soil,
        /// load, cohesion, water, negative, head-force and seismic arms.
        /// </summary>
        double FLda; //lato monte
        double FSpor;// componente orizzontale
        double FSpve;// componente verticale
        /// spinta passiva del terreno
        double FSpp;
        /// <summary>
        /// Arm of the downhill resultant from the toe, weighted the same way over soil, load, water
        /// and cohesion.
        /// </summary>
        double FLdp; //lato valle
        double FSporp;
        double FSpvep;
        /// spinta dell'acqua
        double FSpitm;
        double FOrtm;
        double FVetm;
        double FLantm;
        double FSpitv;
        double FOrtv;
        double FVetv;
        double FLantv;
        /// spinte prodotta dai dalle uniformi
        double FSpiqm;
        double FOrqm;
        double FVeqm;
        double FLaqqm;
        double FLanqm;
        double FSpiqv;
        double FOrqv;
        double FVeqv;
        double FLaqqv;
        double FLanqv;
        /// spinta prod dall'acqua
        double FSpiwm;
        double FOrwm;
        double FLanwm;
        double FSpiwv;
        double FOrwv;
        double FLanwv;
        /// spinta di coesione
        double FSpicm;
        double FOrcm;
        double FVecm;
        double FLancm;
        double FSpicv;
        double FOrcv;
        double FVecv;
        double FLancv;
        /// spinta sismica
        double FSspitm;
        double FLansm;
        /// <summary>
        /// FDeltasm is the seismic increment over the static thrust. CalcolaCombinazione copies it
        /// into FSisma, which the following passes add to the active thrust.
        /// </summary>
        double FDeltasm;
        double FDelta;
        double FSFW;
        double FLan1;
        double FSspit;
        // tirante
        double FZv, FZo, FZ;    //comp verticale e orizzontale e totale
        /// <summary>
        /// Forces at the last section passed to GetSollecitazioni, per metre or per pile. Callers
        /// read them right after the call, and several callers rescale them in place.
        /// </summary>
        double FMom;    //momento
        double FTaglio; //taglio
        double FN;     //sforzo normale
        double FModuloE;    //mod di elast
        int FCoeffN;        //coeff di omomog (7-10-15)
        // verifica materiali
        double sigmacamm;
        double tauco;
        double tauc1;
        double sigmafamm;
        int n;
        string rbk, FeB;
        /// Schermata di impostazioni della sezione e area amata nec
        int FDiam1;
        int FNFerri1;
        int FDiamStaffe1;
        double FpassoStaffe1;
        double FNferrist1;
        int FDiam2;
        int FNFerri2;
        int FDiamStaffe2;
        double FpassoStaffe2;
        double FNferrist2;
        double Fzetasez2;
        int FFiCordS;
        int FNumFerriCordSx;
        int FNumFerriCordSy;
        int FFiStaffeCordS;
        double FpassoStaffeCordS;
        /// area di ferro (ritto)
        double FAf;
        double Fxc;
        double Fsigmaf, Fsigmac, Ftau;
        /// area di ferro (staffe)
        double FAfstaffe;
        double Fsigmastaffe;
        /// poiezione
        /// a monte e lato acqua
        double FPressM;
        double FPressV;
        double FPressM2;
        double FPressV2;
        // coeff di sicurezza al ribaltamento
        double Fkm, Fkv;
        /// <summary>
        /// Pile count, set by CalcolaCombinazione only for circular sections. It is used to share
        /// per-metre forces among piles.
        /// </summary>
        int FNumPali;   //microplo
        /// elevazione
        /// draw
        int Fdrawmode;
        /// <summary>
        /// Set to 0.1 and 10.0 each time DefinisciStruttura builds a beam.
        /// </summary>
        double ksforzi, kspost;
        double hCar;
        /// tirante
        int FNumtir;
        double FAftir;  //area ferri+guaina
        double FNtir;   //sforzo normale
        double Fsigmaftir;  //tens dert x axial load
        double FCopr;   //copriferro dal perimetro della sezione parete; x microper
        /// <summary>
        /// Soil pressure at the water table level, set by CalcolaSpintaTerreno. The pressure
        /// lookups use it as the value at the table depth.
        /// </summary>
        double PressAcquaM, PressAcquaV;
        /// <summary>
        /// SpNegM is the sum of the uphill negative thrusts, LNegParzM the sum of |thrust|·arm, and
        /// LNegM their ratio. CalcolaSpinte zeroes and rebuilds all of them for each trial depth.
        /// </summary>
        double AltezzaCM;   //altezza degli str monte con le Spint negative
        double SpNegM;   //Spinta negativa
        double LNegM;   //y della spinta negativa complessiva
        double LNegParzM;   //somtoria(yneg*y)
        double Cs;     //coeff importante che dice se siamo prima o dopo la rottura
        /// <summary>
        /// 1 enables the water table on both sides. The water branches test for exactly 1, except
        /// the Ord2003 under-water coefficient, which tests for any positive value.
        /// </summary>
        int FlagFalda; //flag che dice se c'è la falda
        /// <summary>
        /// Concrete unit weight, set by initMateriali as the material gamma divided by 1000. It
        /// gives the self weight in GetSollecitazioni.
        /// </summary>
        double Fgammacls; //peso spec cls
        double FSigmacAmm; //sigma amm conglomerato
        double FSigmafAmm; //sigma amm ferro
        double FTauco; //tau zero conglomerato
        double FTauc1;  //tau c1 conglomerato
        int FTipoTirante;
        bool IsCalc; //flag calcolato
        /// <summary>
        /// FSisma is the seismic increment applied during the embedment search, and FLSisma is its
        /// arm from the toe. Both are zeroed at the start of each combination.
        /// </summary>
        double FSisma;
        double FLSisma;
        /// <summary>
        /// 1 only while CalcolaCombinazione computes the seismic increment at t = 0. CalcolaSpinte
        /// runs the seismic routines only when it is 1.
        /// </summary>
        int FlagSisma;
        bool bSpessoreFerri;
        string FRck, FFeB;      //materiali
        /// risultati dopo il calcolo: sigmas e sigmaf massimi
        double sigmacmax;
        double sigmafmax;
        double Afmin;
        double Nmax;
        double Mmax;
        double zmax;
        double NmaxC;
        double MmaxC;
        double zmaxC;
        double Afstaffemin;
        double TaglioMax;   //taglio max
        double zmaxT;       //quota dove c'è TaglioMax
        double zmaxS;       //quota dove c'è TaglioMax
        double fattScalaArm; //scala del grafico delle armature
        double sp;      //spessore del cordolo
        double LDx, LSx;   //larg del cordolo dal centro
        double Y, Y1;    //ordinate indicative per il disegno della elevazione
        double B, H;        //disegno dello schematico
        double z;
        double dx, dy;  //disegno indicazione dimensionale
        double Afmax;   //area massima inseribile
        bool bSezInsuff; //flag che indica se c'è sezioni insufficienti
        bool IsCalcolo;  //flag calcolato solo le verifiche
        double MmaxPressFl, NmaxPressFl; //massimi x la press fluida
        /// stabilita globale
        /// metodo di calcolo della stabilita globale:
        /// - 0: fellennus
        /// - 1: bishop
        int MetodoStab;
        /// <summary>
        /// Sized 101 by init. StabilitaGlobale uses the first 36 entries for the 6 by 6 grid of
        /// circle centres and their safety factors.
        /// </summary>
        double[] xc;    //coord x delle strisce
        double[] yc;    //coord y delle strisce
        double[] eta;    //fs della stabGlob riferiti all'osservator n.i
        double[] xcerchio;  //array centro osservatore n.i
        double[] ycerchio;
        double[] xcurva;
        double[] ycurva;
        int indexCMin;
        /// risultati
        /// coeff di reazione; solo autotens
        double hmx, hmy, hvx, hvy;
        /// stab globale
        double SumNum, SumDen; //sommatorie num e den
        double Kstab;         //coeff di sic minimo
        double x2estr, y2estr, R;    //coord del centro di estrazione del cerchio di rotazione
        double[] yte;           //ordinate
        double[] Area;          //area dei trapezi
        double[] AreaF;          //area dei trapezi
        /// verifiche SLU
        int VerificheMetodo;    //tensioni o coeff di sic
        /// <summary>
        /// Minimum ultimate coefficient. A section passes bending when FK reaches Klim, and the
        /// sizing search stops adding steel once the coefficient exceeds it.
        /// </summary>
        double Klim;     //coeff di sic limite
        /// ----------
        /// sisma
        int Zona;       //solo ord2003
        int Suolo;
        double Ag;
        double FattR;
        double FattS;
        double CoeffTopogr;     //solo ordnt
        double FMu;         //soluzione ultimo
        double FNu;        //idem
        double FK;          //coeff Mu/M Nu/N
        double FVcu;        //taglio che resiste il cls
        double FVsu;        //taglio che resiste le staffe
        int VerificaFless;  //flag verific
        int VerificaTaglio; //flag verific
        /// <summary>
        /// Kh is the horizontal seismic coefficient used when NormaSisma is 1. Kv is recomputed as
        /// CoeffKv·Kh in CalcolaSpintaSismaOrd2003.
        /// </summary>
        double Kh, Kv;  //componenti orizz e vert dell'accelerazione
        int FlagKh;     //esprime se ricavare Kh in modo automatico
        double CoeffKv;   //rapporto Kv/Kh
        //
        public List<string> warnings;
        public List<string> log;
        public List<string> msg;
        public bool bLogActive = true;
        /// <summary>
        /// Holds a single flag, so addLog(msg, flag) accepts only flag 1; any other flag falls
        /// outside the array.
        /// </summary>
        public bool[] logFlags = new bool[] { true, };
        private enum Err { None, Internal };
        /// <summary>
        /// calculate sets it to 0 before the combination loop.
        /// </summary>
        int condizioneSL; //0 SLU; 1 SLE rara; 2 SLE frequente; 3 SLE quasi permanente
        double FAfc;//area ferri compressi  
        /// <summary>
        /// Static thrust over the exposed height and its arm, captured when CalcolaSpinte runs with
        /// t = 0. CalcolaCombinazione zeroes them first, and the Ord2003 seismic arm is LstatDH +
        /// t.
        /// </summary>
        double SpStatDH;
        double LstatDH;
        bool bDisegnoCerchioCritico;

        /// <summary>
        /// Inizializza una paratia senza log
        /// </summary>
        public Paratia()
        {
            // Logging off: addLog and saveLog do nothing.
            init(false);
        }
        /// <summary>
        /// Inizializza una paratia specificando se attivare o meno i log
        /// </summary>
        /// <param name="bLog">parametro per attivare o meno il log</param>
        public Paratia(bool bLog)
        {
            init(bLog);
        }

        /// <summary>
        /// inizializza l'oggetto
        /// </summary>
        public void init(bool bLog)
        {
            // Replaces every list and array, so calling init on a used object drops its layers,
            // combinations and log. The stability arrays get 101 entries.
            warnings = new List<string>();
            log = new List<string>();
            msg = new List<string>();
            bLogActive = bLog;
            struct2D = new Struct2D(true);
            matCls = new ParametersList("Cls");
            matFeB = new ParametersList("FeB");
            StratiMonte = new List<StratoTerreno>();
            StratiValle = new List<StratoTerreno>();
            Combinazioni = new List<Combinazione>();
            xc = new double[101];
            yc = new double[101];
            eta = new double[101];
            xcerchio = new double[101];
            ycerchio = new double[101];
            xcurva = new double[101];
            ycurva = new double[101];
        }
        /// <summary>
        /// inizializza i materiali
        /// </summary>
        public void initMateriali()
        {
            addLog("InitMateriali()");
            // Every value falls back to 0 when its key is missing.
            Fgammacls = Convert.ToDouble(matCls.get("gamma", 0d)) / 1000.0;
            sigmacamm = Convert.ToDouble(matCls.get("sigma_amm_c", 0d));
            tauco = Convert.ToDouble(matCls.get("tau_c0", 0d));
            tauc1 = Convert.ToDouble(matCls.get("tau_c1", 0d));
            sigmafamm = Convert.ToDouble(matFeB.get("sigma_amm_f", 0d));
        }
        /// <summary>
        /// elimina tutte le combinazioni presenti
        /// </summary>
        public void clearCombinazioni()
        {
            Combinazioni.Clear();
        }
        /// <summary>
        /// restituisce il numero delle combinazioni definite
        /// </summary>
        /// <returns></returns>
        public int getCombinazioneCount()
        { return Combinazioni.Count; }
        //SEZIONE COMBINAZIONI INCARICATE PER OMOGENEIZZARE IL SOFTWARE AL MENSOLA
        public void addCombinazione(string Nome, string verifica, string analisi, ParametersList condizioni, ParametersList opzioniSismiche)
        {
            Combinazione c = new Combinazione();
            c.Nome = Nome;
            c.condizioni = condizioni;
            c.opzioniSismiche = opzioniSismiche;
            // The value returned by ExtStrings.indexOf minus one becomes the enum value, so each
            // name maps by its position in _ListofVerifica or _ListofAnalisi.
            c.verifica = (Muro.TipoVerifica)(ExtStrings.indexOf(verifica, _ListofVerifica) - 1);
            c.analisi = (Muro.TipoAnalisi)(ExtStrings.indexOf(analisi, _ListofAnalisi) - 1);
            Combinazioni.Add(c);
        }
        public ParametersList getParametersCombinazione(string Nome)
        {
            Combinazione cs = null;
            // The name Inviluppo returns the envelope. Any other name returns the first
            // combination whose name matches exactly, case included. An unknown name makes the
            // method return null.
            if (Nome.Equals("Inviluppo")) cs = Inviluppo;
            else
            {
                for (int i = 1; i <= Combinazioni.Count; i++)
                {
                    if (Combinazioni[i - 1].Nome.Equals(Nome))
                    {
                        cs = Combinazioni[i - 1]; break;
                    }
                }
            }
            if (cs == null) return null;
            ParametersList ps = new ParametersList(Nome);
            // Values are copied from the combination fields and its Spinta objects. Several keys
            // differ from the field names: Spa comes from SpintaA.R, and InerziaGmV comes from
            // InerziaVM.
            ps.set("Xb", cs.Xb);
            ps.set("Yb", cs.Yb);
            ps.set("Txb", cs.Txb);
            ps.set("Tyb", cs.Tyb);
            ps.set("ka", cs.ka);
            ps.set("Spa", cs.SpintaA.R);
            ps.set("Spaoriz", cs.SpintaA.H);
            ps.set("Spve", cs.SpintaA.V);
            ps.set("Lstat", cs.SpintaA.y);
            ps.set("Spiw", cs.SpintaW.R);
            ps.set("Orw", cs.SpintaW.H);
            ps.set("Lanw", cs.SpintaW.y);
            ps.set("ksisma", cs.ksisma);
            ps.set("Delta", cs.Delta);
            ps.set("Lan1", cs.Lan1);
            ps.set("SpintaSismica", cs.SpintaS.R);
            ps.set("Lsism", cs.SpintaS.y);
            ps.set("Spip", cs.Spip);
            ps.set("Piph", cs.Piph);
            ps.set("Pipv", cs.Pipv);
            ps.set("Lap", cs.Lap);
            ps.set("Snv", cs.Snv);
            ps.set("Taglio", cs.Taglio);
            ps.set("Theta", cs.Theta);
            ps.set("Ecc", cs.Ecc);
            ps.set("QQ1", cs.QQ1);
            ps.set("QQ2", cs.QQ2);
            ps.set("krr", cs.krr);
            ps.set("ktt", cs.ktt);
            ps.set("kqq", cs.kqq);
            ps.set("kStab", cs.Kstab);
            ps.set("Gm", cs.Gm);
            ps.set("Ppt", cs.Ppt);
            ps.set("Ppq", cs.Ppq);
            ps.set("InerziaGmV", cs.InerziaVM);
            ps.set("InerziaPptV", cs.InerziaVTer);
            ps.set("InerziaGmH", cs.InerziaHM);
            ps.set("InerziaPptH", cs.InerziaHTer);
            ps.set("SpintaTm_H", cs.SpintaTm._H());
            ps.set("SpintaTv_H", cs.SpintaTv._H());
            ps.set("SpintaQm_H", cs.SpintaQm._H());
            ps.set("SpintaQv_H", cs.SpintaQv._H());
            ps.set("SpintaC_H", cs.SpintaC._H());
            ps.set("SpintaA_H", cs.SpintaA._H());
            ps.set("SpintaP_H", cs.SpintaP._H());
            ps.set("SpintaW_H", cs.SpintaW._H());
            ps.set("SpintaS_H", cs.SpintaS._H());
            ps.set("SpintaG_H", cs.SpintaG._H());
            ps.set("SpintaTm_V", cs.SpintaTm._V());
            ps.set("SpintaTv_V", cs.SpintaTv._V());
            ps.set("SpintaQm_V", cs.SpintaQm._V());
            ps.set("SpintaQv_V", cs.SpintaQv._V());
            ps.set("SpintaC_V", cs.SpintaC._V());
            ps.set("SpintaA_V", cs.SpintaA._V());
            ps.set("SpintaP_V", cs.SpintaP._V());
            ps.set("SpintaS_V", cs.SpintaS._V());
            ps.set("SpintaG_V", cs.SpintaG._V());
            ps.set("AltezzaC", cs.AltezzaC);
            ps.set("SpintaN_V", cs.SpintaN._V());
            ps.set("SpintaN_H", cs.SpintaN._H());
            ps.set("Rd", cs.Rd);
            ps.set("Ed", cs.Ed);
            // Stability combinations report Rd and Ed as zero, overwriting the values set just
            // above.
            if (cs.verifica == Muro.TipoVerifica.stabilità_globale)
            {
                ps.set("Rd", 0.0);
                ps.set("Ed", 0.0);
            }
            return ps;
        }

        /// <summary>
        /// allerta di errore
        /// </summary>
        /// <param name="errCode"></param>
        private void SetError(Err errCode)
        {
            // Uses the enum name, such as Internal, as the message.
            SetError(errCode.ToString());
        }

        /// <summary>
        /// allerta di un errore
        /// </summary>
        /// <param name="msg"></param>
        private void SetError(string msg)
        {
            // Throws at once, so every SetError call ends the running calculation and the caller
            // receives the text as the exception message.
            throw new System.Exception(msg);
        }
        /// <summary>
        /// accumula degli errori da generare a run-time
        /// </summary>
        /// <param name="msg"></param>
        private void AddError(string msg)
        {
            // Throws immediately, like SetError, so nothing is collected. CalcolaSpinte uses it
            // when the active thrust is not positive.
            throw new System.Exception(msg);
        }
        /// <summary>
        /// aggiunge stringhe al log di esecuzione
        /// </summary>
        /// <param name="msg"></param>
        private void addLog(string msg)
        {
            if (bLogActive) log.Add(msg);

        }
        /// <summary>
        /// aggiunge stringhe al log di esecuzione
        /// </summary>
        /// <param name="msg"></param>
        private void addLog(string msg, int flag)
        {
            // flag is a 1-based index into logFlags.
            if (bLogActive && logFlags[flag - 1]) log.Add(msg);
        }
        /// <summary>
        /// salva il log su su file
        /// </summary>
        /// <param name="filename">nome file da salvare</param>
        public void saveLog(string filename)
        {
            // File.WriteAllLines creates or overwrites the file with one line per entry; nothing
            // is written while logging is off.
            if (bLogActive) System.IO.File.WriteAllLines(filename, log.ToArray());
        }
        /// <summary>
        /// esegue le analisi e le verifiche
        /// </summary>
        public void calculate()
        {
            // Materials are read once per run, and condizioneSL is set to the ultimate state
            // before the loop. Combinations are computed in list order through the shared comb
            // field. An exception from any of them stops the loop and leaves later combinations
            // uncomputed.
            initMateriali();
            condizioneSL = 0;
            for (int i = 1; i <= Combinazioni.Count; i++)
            {
                comb = Combinazioni[i - 1];
                addLog(string.Format("Combinazione {0}: {1}", i, comb.Nome));
                CalcolaCombinazione(comb);
                SalvaDatiCombinazione(comb);
            }
        }


        /// calcola una combinazione
        private void CalcolaCombinazione(Combinazione comb)
        {
            // Starts with the checks flag cleared, the exposed-height static thrust zeroed and
            // every per-layer result cleared, so values from the previous combination are not
            // reused.
            addLog("CalcolaCombinazione(" + comb.Nome + ")");
            IsCalcolo = false;
            SpStatDH = LstatDH = 0;
            /// azzera
            ResetCalcolo();
            FlagSisma = 0;
            FSisma = FLSisma = 0.0;
            double a, b, Spessore;
            // Section depth used only for the capping-beam width check below.
            if (FSezione == 0) Spessore = Fspessore;
            else Spessore = FDiaPali;

            // The capping beam must be at least as wide as the wall section or pile.
            if (FCordoloB < Spessore)
                throw new Exception("Err_CordoloS");
            // A surface slope larger than the top layer's friction angle makes sin(fi − eps)
            // negative inside the Coulomb root, so it is rejected here, for each side separately.
            if (FEpsm != 0)
            {
                strato = StratiMonte[0];
                if (FEpsm > strato.fi)
                    throw new Exception("Err_CoeffCoulomb");
            }
            if (FEpsv != 0)
            {
                strato = StratiValle[0];
                if (FEpsv > strato.fi)
                    throw new Exception("Err_CoeffCoulomb");
            }
            /// cerca il num di pali
            if (FSezione == 1)
            {
                int i;
                for (i = 1; i <= FLunghezza / FDiaPali; i++)
                {
                    if ((i * FDiaPali + (i - 1) * (FIntPali - FDiaPali)) > FLunghezza) break;
                }
                i--;
                FNumPali = i;
            }
            /// trucco per estendere lo strato infinitamente
            strato = StratiMonte[StratiMonte.Count - 1];
            a = strato.s;
            strato.s = 100;
            strato = StratiValle[StratiValle.Count - 1];
            b = strato.s;
            strato.s = 100;

            if (FTipo != 0)
            {
                // Anchored walls read depth and inclination from the first anchor only. An anchor
                // at or below the excavation depth is rejected.
                tir = Tiranti[0];
                if (tir.z >= FDH)
                    throw new Exception("Err_BadTirante");
                FHtir = tir.z;
                FBetatir = tir.beta;
            }
            /// calcola le spinte sismiche se è il caso
            if ((NormaSisma == 0 && Fs > 0) || (NormaSisma == 1 && Kh > 0))
            {
                // The seismic increment is computed once at t = 0, over the exposed height only,
                // and stored in FSisma. The flag is then cleared, so the embedment search below
                // adds FSisma as a fixed extra force instead of recomputing it.
                FlagSisma = 1; //calcola la spinta rilevante x eseguire il calcolo
                CalcolaSpinte(0);
                FSisma = FDeltasm;
                FlagSisma = 0; //torna a calcolare la spinta senza sisma
            }
            
            /// calcola la soluzione 0
            if (this.FTipo == 0 || this.FTipo == 1)
            {
                // Cantilever and single-anchor walls find t by bisection. The staged wall uses
                // Calcola_t2 in phase 1 and bisection otherwise. Fase still holds its value from
                // the previous combination when this choice is made.
                Calcola_t01();
            }
            else if (this.FTipo == 2)
            {
                if (this.Fase == 1) Calcola_t2();
                else Calcola_t01();
            }

            if (this.FTipo == 1)
            {
                // Anchor forces use the thrusts left by the last CalcolaSpinte call of the
                // embedment search. CercaStratoTirante must run before CalcolaNodi so that the
                // anchor depth becomes a node.
                CercaStratoTirante();
                CalcolaZv();
            }
            else if (this.FTipo == 2)
            {
                // Fase is set to 1 after the choice above, so the repeat block below runs for
                // every staged wall.
                Fase = 1;
                CercaStratoTirante();
                CalcolaZeR();
            }
            // Rebuilds nodes, segments and segment pressures from the current layer fields, then
            // resets and reloads the beam before solving it with load combination 1.
            CalcolaNodi();
            CalcolaTratti();
            CalcolaPressioniTratti();
            struct2D.Reset();
            DefinisciStruttura();
            addLog(" Struttura.Calcola()");
            struct2D.Calcola(1);
            /// eventuale ripetizione del calcolo se richiesta la per fase 2
            if (FTipo == 2 && Fase == 1)
            {
                // Second phase of the staged wall: with Fase 2 the embedment comes from
                // Calcola_t01, and the rebuilt model is solved with tprimo instead of struct2D.
                Fase = 2;
                if (FTipo == 0 || FTipo == 1) Calcola_t01();
                else if (FTipo == 2)
                {
                    if (Fase == 1) Calcola_t2();
                    else Calcola_t01();
                }
                CalcolaNodi();
                CalcolaTratti();
                CalcolaPressioniTratti();
                DefinisciStruttura();
                tprimo.Calcola(1);
            }
            Ftstar = Ft + Fa * 0.01 * Ft;
            /// calcola/valorizza gli elem del tirante
            if (FTipo > 0)
            {
                // Anchor checks use FZ, which only the anchored types set.
                VerificheTiranti();
            }
            /// tolgo il trucco dell'estensione
            strato = StratiMonte[StratiMonte.Count - 1];
            // Restores the saved thickness of the last layer, but stretches it to reach the toe
            // when the original layer ends above FH. Example: a last layer at y 6 with s 2 and FH
            // 9.4 gets s = 3.4; with s 5 it keeps 5.
            if ((strato.y + a) < FH)
                strato.s = FH - strato.y;
            else
                strato.s = a;
            strato = StratiValle[StratiValle.Count - 1];
            if ((strato.y + b) < FH)
                strato.s = FH - strato.y;
            else
                strato.s = b;
            IsCalc = true;
            /// calcola le sollecitazioni e le verifiche
            if (comb.verifica == Muro.TipoVerifica.SLU_str) SollecitazionieVerifiche();
            else if (comb.verifica == Muro.TipoVerifica.stabilità_globale) StabilitaGlobale();
            // Only six Spinta summaries are refreshed here. Their values and arms come from the
            // last CalcolaSpinte call, with arms measured from the toe.
            comb.SpintaA = new Muro.Spinta(FSpa, FSpor, FSpve, FLda);
            comb.SpintaP = new Muro.Spinta(FSpp, FSporp, FSpvep, FLdp);
            comb.SpintaTm = new Muro.Spinta(FSpitm, FOrtm, FVetm, FLantm);
            comb.SpintaTv = new Muro.Spinta(FSpitv, FOrtv, FVetv, FLantv);
            comb.SpintaQm = new Muro.Spinta(FSpiqm, FOrqm, FVeqm, FLaqqm);
            comb.SpintaQv = new Muro.Spinta(FSpiqv, FOrqv, FVeqv, FLaqqv);
            IsCalcolo = true; //indica che oltre al calcolo della spinta, sono calcolate le verif   
        }

        /// <summary>
        /// Salva i dati della combinazione
        /// </summary>
        /// <param name="comb"></param>
        public void SalvaDatiCombinazione(Combinazione comb)
        {
            
        }

        //FINE -> SEZIONE COMBINAZIONI INCARICATE PER OMOGENEIZZARE IL SOFTWARE AL MENSOLAs

        /// <summary>
        ///  azzera pressioni
        /// </summary>
        private void ResetCalcolo()
        {
            // Clears the results of every layer. Uphill layers also lose their seismic
            // coefficients and thrusts, which CalcolaCarichiSismaOrd2003 adds to instead of
            // replacing.
            ResZ.Clear();
            FZv = FZo = FZ = 0;
            for (int i = 1; i <= StratiMonte.Count; i++)
            {
                strato = StratiMonte[i - 1];
                strato.k = strato.pt = strato.ps = 0;
                strato.pw = strato.pc = strato.pq = 0;
                strato.Spit = strato.Oric = strato.Spiq = strato.Spic = strato.Sw = 0;
                strato.yneg = strato.spneg = strato.lneg = 0;
                strato.ks = strato.ksw = 0;
                strato.SpitSisma = strato.SpiqSisma = strato.SpicSisma = 0;
            }
            for (int i = 1; i <= StratiValle.Count; i++)
            {
                strato = StratiValle[i - 1];
                strato.k = strato.pt = strato.ps = 0;
                strato.pw = strato.pc = strato.pq = 0;
                strato.Spit = strato.Oric = strato.Spiq = strato.Spic = strato.Sw = 0;
                strato.yneg = strato.spneg = strato.lneg = 0;
            }
        }


        /// predimensionamento delle armature
        private void PredimensionamentoArmature()
        {
            // Sizing pass. It recomputes every combination and scans forces every 0.1 along the
            // beam. It then raises a trial steel area in steps of 0.1 until the governing check
            // passes, picks bars with GetNumFerri and stirrups by search, and stores the result as
            // arrangement 1.
            sezStructCA sez = null;
            double sigmac, sigmaf, Spessore;
            double Af = .79;
            double AfIniz;      //area di ferro minima di partenza
            int nr;             //n delle staffe
            int df = 0;         //diam dei ferri
            int nfSel;          //n dei ferri scelti
            int nf = 0;         //n dei ferri
            int d;              //altezza utile
            //copriferro
            double Copr = FCopr;
            /// resetta le var max
            bSezInsuff = false;
            TaglioMax = zmaxT = 0;
            sigmacmax = sigmafmax = 0;
            Nmax = Mmax = zmax = 0;
            NmaxC = MmaxC = zmaxC = 0;
            if (FSezione == 0)
                Spessore = Fspessore;
            else
                Spessore = FDiaPali;
            int bestd, dr, nrMax, bestn;
            double dif, minDif;
            /// calcola gli sforzi max
            for (int i = 1; i <= Combinazioni.Count; i++)
            {
                // After this loop the beam and the force fields belong to the last combination, so
                // the scans below work on that solution only.
                comb = Combinazioni[i - 1];
                CalcolaCombinazione(comb);
            }
            /// simmetrica
            if (FSezione == 0)
            {
                // Rectangular strip 100 wide, with the wall thickness converted to the same unit
                // by ×100 and reinforced symmetrically.
                sez = new sezRettCA("?", 100.0, Fspessore * 100.0);
                sez.setAfCompressa(Af);
                sez.setAfTesa(Af);
            }
            sezStructCA.coeff_n = FCoeffN; //coeff di omogeneizzazione
            if (VerificheMetodo == 0)
            {
                /// cerca le sollec max
                for (double z = 0; z <= FH; z += 0.1)
                {
                    // z here is the beam coordinate, measured up from the toe; FH − z turns it
                    // back into a depth for zmaxT and zmaxS.
                    GetSollecitazioni(z);
                    FMom *= 100000.0;     //in daNmm
                    FMom = Math.Abs(FMom);
                    FN *= 1000;
                    /// verifica mista di resistenza
                    double x = sez.GetPFlsRXc(FMom, FN);
                    /// sigma max
                    sigmac = sez.GetPFlsRSigmaC(FMom, FN, x, 0);
                    // Keeps the section with the largest concrete stress and, below, the one with
                    // the largest steel stress, each with its M, N and position. The two area
                    // searches can therefore work on different governing sections.
                    if (Math.Abs(sigmac) > sigmacmax)
                    {
                        sigmacmax = Math.Abs(sigmac);
                        MmaxC = FMom;
                        NmaxC = FN;
                        zmaxC = z;
                    }
                    // Effective depth is the thickness or diameter ×100 minus the cover FCopr.
                    if (FSezione == 0)
                        sigmaf = sez.GetPFlsRSigmaF(FMom, FN, x, Fspessore * 100 - FCopr);
                    else
                        sigmaf = sez.GetPFlsRSigmaF(FMom, FN, x, FDiaPali * 100 - FCopr);
                    if (Math.Abs(sigmaf) > sigmafmax)
                    {
                        sigmafmax = Math.Abs(sigmaf);
                        Mmax = FMom;
                        Nmax = FN;
                        zmax = z;
                    }
                    //taglio max
                    if (Math.Abs(FTaglio) > TaglioMax)
                    {
                        // Largest shear along the wall and its depth. The required stirrup area is
                        // recomputed each time a larger shear is found.
                        TaglioMax = Math.Abs(FTaglio);
                        zmaxT = FH - z;
                        if (FSezione == 0) {
                            Afstaffemin = TaglioMax * 1000 * 100 / (3 * FSigmafAmm * 0.85 * (Fspessore * 100 - FCopr)); }
                        else {
                            Afstaffemin = TaglioMax * 1000 * 100 / (2 * FSigmafAmm * 0.85 * (FDiaPali * 100 - FCopr)); }
                    }
                }
                /// cerca il minimo necessario per la tensione nel ferro
                nf = 100; df = 0;
                // The starting area is 8.04 or 0.15% of the gross section, whichever is larger.
                // Example: thickness 0.8 gives 80·100·0.0015 = 12.0; a 0.6 pile gives 30²·π·0.0015
                // ≈ 4.24, so 8.04 stays.
                AfIniz = 8.04;  //area min ferri
                if (FSezione == 0)
                {
                    if (Fspessore * 100.0 * 100.0 * 0.0015 > AfIniz) AfIniz = Fspessore * 100.0 * 100.0 * 0.0015;
                    Afmax = 120.64;
                }
                else
                {
                    if (Math.Pow(FDiaPali / 2.0 * 100, 2.0) * Math.PI * 0.0015 > AfIniz) AfIniz = Math.Pow(FDiaPali / 2.0 * 100, 2.0) * Math.PI * 0.0015;
                    // Circular piles: Afmax is the area of the 32 mm bars that fit around the
                    // circle of diameter D·100 − 2·Copr at a pitch of 6.4. Example D 0.6, Copr 5:
                    // the perimeter is 157.08, the first count beyond it is i = 25, so 24 bars
                    // give about 193.0.
                    double perim = 2 * Math.PI * (FDiaPali * 100.0 - 2 * Copr) / 2.0;
                    for (int i = 1; i <= 100; i++)
                    {
                        if (2 * i * 3.2 > perim)
                        {
                            Afmax = (i - 1) * 3.2 * 3.2 / 4.0 * Math.PI;
                            break;
                        }
                    }
                }
                // Steps the area by 0.1 until the steel stress at the governing section is within
                // FSigmafAmm. If no step passes, Af ends just above Afmax, and the insufficiency
                // check below fires.
                for (Af = AfIniz; Af <= Afmax; Af += 0.1)
                {
                    if (FSezione == 0)
                    {
                        sez.setAfCompressa(Af);
                        sez.setAfTesa(Af);
                    }
                    /// verifica mista di resistenza
                    double x = sez.GetPFlsRXc(Mmax, Nmax);
                    /// sigma max
                    if (FSezione == 0) sigmaf = sez.GetPFlsRSigmaF(Mmax, Nmax, x, Fspessore * 100 - FCopr);
                    else sigmaf = sez.GetPFlsRSigmaF(Mmax, Nmax, x, FDiaPali * 100 - FCopr);
                    if (Math.Abs(sigmaf) <= FSigmafAmm) break;
                }
                Afmin = Af;
                zmaxS = FH - zmax;
                /// cerca il minimo necessario per la compressione del cls
                for (Af = Afmin; Af <= Afmax; Af += 0.1)
                {
                    // Continues from the steel result, so Afmin can only grow. zmaxS moves to the
                    // concrete-governed section only when the concrete search needed more steel.
                    if (FSezione == 0)
                    {
                        sez.setAfCompressa(Af);
                        sez.setAfTesa(Af);
                    }
                    /// verifica mista di resistenza
                    double x = sez.GetPFlsRXc(MmaxC, NmaxC);
                    /// sigma max
                    sigmac = sez.GetPFlsRSigmaC(MmaxC, NmaxC, x, 0);
                    if (Math.Abs(sigmac) <= FSigmacAmm) break;
                }
                if (Af > Afmin)
                {
                    Afmin = Af;
                    zmaxS = FH - zmaxC;
                }

            }
            /// ------------------------------------------------------
            /// sezioni in cls armato: app solo microplo e parete palate
            else if (VerificheMetodo == 1)
            {   //metodo agli SLU
                //cerca il coeff minimo
                double kMin = 100000;
                /// cerca le sollec max
                for (double z = 0; z <= FH; z += 0.1)
                {
                    // Ultimate method: the section with the lowest coefficient is kept as
                    // governing. A zero component is passed as 0 and its coefficient is read at
                    // index 0; combined M and N read it at ver_coeffmin.
                    GetSollecitazioni(z);
                    FMom *= 100000.0;     //in daNmm
                    FMom = Math.Abs(FMom);
                    FN *= 1000;
                    if (Math.Abs(FMom) > 0.0001 && Math.Abs(FN) > 0.0001)
                    {
                        sez.SLU(FN, 0, FMom);
                        if (sez.Ks[sez.ver_coeffmin] < kMin)
                        {
                            kMin = sez.Ks[sez.ver_coeffmin];
                            Mmax = FMom;
                            Nmax = FN;
                            zmax = z;
                        }
                    }
                    else if (Math.Abs(FMom) > 0.0001 && Math.Abs(FN) < 0.0001)
                    {
                        sez.SLU(0, 0, FMom);
                        if (sez.Ks[0] < kMin)
                        {
                            kMin = sez.Ks[0];
                            Mmax = FMom;
                            Nmax = FN;
                            zmax = z;
                        }
                    }
                    else if (Math.Abs(FMom) < 0.0001 && Math.Abs(FN) > 0.0001)
                    {
                        sez.SLU(FN, 0, 0);
                        if (sez.Ks[0] < kMin)
                        {
                            kMin = sez.Ks[0];
                            Mmax = FMom;
                            Nmax = FN;
                            zmax = z;
                        }
                    }
                    //taglio max
                    if (Math.Abs(FTaglio) > TaglioMax)
                    {
                        TaglioMax = Math.Abs(FTaglio);
                        zmaxT = FH - z;

                        /// controllo sezione a taglio
                        double V1, VRdc, VRsd, bw, alphaC;
                        // Shear for the largest V. The crushing limit 0.30·fcd·bw·d must not be
                        // exceeded, the concrete share is VRdc = 0.6·fctd·bw·d, and the stirrups
                        // carry the larger of V − VRdc and V/2. Example: V 50 (50000) with VRdc
                        // 30000 gives V − VRdc = 20000, below 25000, so VRsd = 25000.
                        double fctd = Convert.ToDouble(matCls.get("fctd", 0d));
                        double Asw;
                        double fcd = Convert.ToDouble(matCls.get("fcd", 0d));
                        if (FSezione == 0)
                        {
                            bw = 100;
                            // d is truncated to a whole number: thickness 0.8 with cover 5.5 gives
                            // 74, not 74.5.
                            d = (int)(Fspessore * 100 - FCopr);
                        }
                        else
                        {
                            bw = FDiaPali * 100;
                            d = (int)(FDiaPali * 100 - FCopr);
                        }
                        alphaC = 1;
                        V1 = 0.30 * fcd * bw * d;
                        if (TaglioMax * 1000 > V1) SetError("Tmax>0.30*fcd*b*d");

                        VRdc = 0.6 * fctd * bw * d * alphaC;
                        if (TaglioMax * 1000 - VRdc > TaglioMax * 1000 / 2d) VRsd = TaglioMax * 1000 - VRdc;
                        else VRsd = TaglioMax * 1000 / 2d;
                        /// fyd
                        Asw = Convert.ToDouble(matFeB.get("fyd", 0d));
                        // Asw holds the steel design strength fyd here. The required stirrup area
                        // solves VRsd = 2·A·fyd·0.9·d/100 for A.
                        Afstaffemin = VRsd * 100 / (2 * Asw * 0.9 * (d));
                    }
                }
                //ricerca il mim af nec
                nf = 100; df = 0;
                AfIniz = 8.04;  //area min ferri
                if (FSezione == 0)
                {
                    if (Fspessore * 100.0 * 100.0 * 0.0015 > AfIniz)
                        AfIniz = Fspessore * 100.0 * 100.0 * 0.0015;
                    Afmax = 120.64;
                }
                else
                {
                    if (Math.Pow(FDiaPali / 2.0 * 100, 2.0) * Math.PI * 0.0015 > AfIniz)
                        AfIniz = Math.Pow(FDiaPali / 2.0 * 100, 2.0) * Math.PI * 0.0015;
                    double perim = 2 * Math.PI * (FDiaPali * 100.0 - 2 * Copr) / 2.0;
                    for (int i = 1; i <= 100; i++)
                    {
                        if (2 * i * 3.2 > perim)
                        {
                            Afmax = (i - 1) * 3.2 * 3.2 / 4.0 * Math.PI;
                            break;
                        }
                    }
                }
                /// cerca l'armatura minima
                for (Af = AfIniz; Af <= Afmax; Af += 0.1)
                {
                    // Raises the area until the ultimate coefficient at the governing section
                    // exceeds Klim. When both M and N are near zero, no branch applies and the
                    // loop runs to its limit.
                    if (FSezione == 0)
                    {
                        sez.setAfCompressa(Af);
                        sez.setAfTesa(Af);
                    }
                    if (Math.Abs(Mmax) > 0.0001 && Math.Abs(Nmax) > 0.0001)
                    {
                        sez.SLU(Nmax, 0, Mmax);
                        if (sez.Ks[sez.ver_coeffmin] > Klim) break;
                    }
                    else if (Math.Abs(Mmax) > 0.0001 && Math.Abs(Nmax) < 0.0001)
                    {
                        sez.SLU(0, 0, Mmax);
                        if (sez.Ks[0] > Klim) break;
                    }
                    else if (Math.Abs(Mmax) < 0.0001 && Math.Abs(Nmax) > 0.0001)
                    {
                        sez.SLU(Nmax, 0, 0);
                        if (sez.Ks[0] > Klim) break;
                    }
                }
                Afmin = Af;
                zmaxS = FH - zmax;
            }
            ///------------------------------------------
            /// la sezione che emerge non passa
            if (Afmin > Afmax)
            {
                // SetError throws, so an insufficient section ends the sizing here.
                SetError("Err_SezInsuff");
                bSezInsuff = true;
                return; //errore
            }
            /// trova il num dei ferri
            if (!GetNumFerri(Af, ref nf, ref df)) SetError("Err_SezInsuff");

            // GetNumFerri receives the last trial area Af and returns the chosen count and
            // diameter through nf and df.
            if (df == 0 || nf == 0) SetError("Err_Internal");
            nfSel = nf;
            /// sceglie diametro e numero delle staffe in funzione dell'area minima
            bestd = 0;
            bestn = 0;
            minDif = 100.0;
            // Stirrups: diameters 8 to 20 mm in steps of 2, with 3 to 20 legs per metre. The pair
            // with the smallest positive excess over Afstaffemin, below 100, wins. Example
            // Afstaffemin 5.0: ten 8 mm legs give 5.03, an excess of 0.03, which beats seven 10 mm
            // (5.50) or five 12 mm (5.65).
            for (dr = 8; dr <= 20; dr += 2)
            {
                for (nrMax = 20, nr = 3; nr <= nrMax; nr++)
                {
                    dif = nr * Math.Pow(dr / 10.0, 2) / 4.0 * Math.PI - Afstaffemin;
                    if (dif > 0 && dif < minDif)
                    {
                        minDif = dif;
                        bestd = dr;
                        bestn = nr;
                    }
                }
            }
            if (bestn == 0) SetError("Sezione insufficiente a Taglio");
            /// Salvataggio dati della sezione
            FDiam1 = df;
            FNFerri1 = nfSel;
            FDiamStaffe1 = bestd;
            FNferrist1 = bestn;
            // Integer division: 10 legs give a pitch of 10, but 3 legs give 33, not 33.3.
            FpassoStaffe1 = 100 / bestn;
            Fzetasez2 = 0;
            FDiam2 = 0;
            FNFerri2 = 0;
            FDiamStaffe2 = 0;
            FNferrist2 = 0;
            FpassoStaffe2 = 0;
        }


        /// rilegge i parametri e costruisce la struttura piana x il calcolo
        private void DefinisciStruttura()
        {
            // Builds the beam from the segments. Node 1 sits at the toe, then there is one node
            // per segment top going up, and each bar carries a trapezoid of net uphill minus
            // downhill pressure. With no segments, the method returns and leaves the model empty.
            addLog(" DefinisciStruttura()");
            int i, n = Tratti.Count;
            Tratto t;
            double Bp, Bt;
            if (n == 0) return;
            /// t-prime
            if (FTipo == 2 && Fase == 2)
            {
                double H = FH - (FDH + Ft); //parte emergente del 1mo pezzo
                tprimo.AddSezione(1.0 * Math.Pow(Fspessore, 3) / 12.0, 0.6);
                tprimo.AddNodo(1, 0, -H, Struct2D.tVincolo.v011);
                // Second phase: coordinates are shifted down by H, the height of the first part,
                // and the head loads go on the node built for the first segment.
                for (i = n; i >= 1; i--)
                {
                    t = Tratti[i - 1];
                    if (i == 1)
                    {
                        tprimo.AddNodo(n - i + 1, 0, 0, Struct2D.tVincolo.v011);
                        if (FFo != 0 || FFv != 0 || FM != 0)
                        {
                            tprimo.AddCaricoNodo(n - i + 1, FFv, FFo, FM, 1);
                        }
                    }
                    else
                        tprimo.AddNodo(n - i + 1, 0, -H - (t.ys - (FDH + Ft)), Struct2D.tVincolo.v000);
                    tprimo.AddAsta(n - i + 1, n - i + 2, 1);
                    Bt = t.pim - t.piv;
                    Bp = t.psm - t.psv;
                    tprimo.AddCaricoAsta(n - i + 1, Bt, Bp, 0, 0, 0, 1);
                }
                tprimo.AddCombinazioneCarico(1, 1, 1, 1, 1, 1, 1, 1, 1, 1);
                ksforzi = 0.1; kspost = 10.0;
            }
            else
            {
                // Section per metre of wall: inertia thickness³/12 and area equal to the
                // thickness.
                struct2D.AddSezione(1.0 * Math.Pow(Fspessore, 3) / 12.0, 1.0 * Fspessore);
                // Node 1 is the toe at coordinate 0. The loop walks the segments from the deepest
                // up, so node n − i + 2 sits at FH − ys, the height of segment i's top above the
                // toe. Example nodes 0, 2, 5, 7 with FH 7: beam nodes at 0, 2, 5 and 7, and bar 1
                // spans the deepest segment 5–7.
                struct2D.AddNodo(1, 0, 0, Struct2D.tVincolo.v011);
                for (i = n; i >= 1; i--)
                {
                    t = Tratti[i - 1];
                    if (i == 1)
                    {
                        // For a cantilever the head node gets restraint v001 and carries the head
                        // loads; anchored walls leave the head as v000.
                        if (FTipo == 0)
                        {
                            struct2D.AddNodo(n - i + 2, 0, FH - t.ys, Struct2D.tVincolo.v001);
                            if (FFo != 0 || FFv != 0 || FM != 0)
                                struct2D.AddCaricoNodo(n - i + 2, FFv, FFo, FM, 1);
                        }
                        else
                            struct2D.AddNodo(n - i + 2, 0, FH - t.ys, Struct2D.tVincolo.v000);
                    }
                    else if (FTipo > 0 && i == FNodoTir + 1)
                    {
                        // The node at the top of the segment that starts at the anchor depth is
                        // placed at FH − FHtir and gets restraint v011.
                        struct2D.AddNodo(n - i + 2, 0, FH - FHtir, Struct2D.tVincolo.v011);
                    }
                    else
                        struct2D.AddNodo(n - i + 2, 0, FH - t.ys, Struct2D.tVincolo.v000);
                    struct2D.AddAsta(n - i + 1, n - i + 2, 1);
                    // Bt, at the lower end of the bar, is the net pressure at the segment bottom;
                    // Bp, at the upper end, is the net pressure at its top.
                    Bt = t.pim - t.piv;
                    Bp = t.psm - t.psv;
                    struct2D.AddCaricoAsta(n - i + 1, Bt, Bp, 0, 0, 0, 1);
                }
                // The vertical anchor component is applied at the toe node.
                if (FTipo > 0) struct2D.AddCaricoNodo(1, 0, FZv, 0, 1);
                struct2D.AddCombinazioneCarico(1, 1, 1, 1, 1, 1, 1, 1, 1, 1);
                ksforzi = 0.1; kspost = 10.0;
            }
        }
        /// costruisce i tratti
        private void CalcolaNodi()
        {
            // Collects the depths where pressures change: layer tops, the end of each negative
            // zone, the anchor depth and the water tables, followed by FH.
            addLog(" CalcolaNodi()");
            bool bF;
            StratoTerreno st = null;
            Nodi.Clear();
            if (FTipo == 2 && Fase == 2)
            {
                Nodi.Add(FDH + Ft);
                for (int i = 1; i <= StratiMonte.Count; i++)
                {
                    st = StratiMonte[i - 1];
                    if (st.y >= FH) break;
                    if (st.y < FDH + Ft && st.y + st.s > FH) break;
                    if (!(st.y < FDH + Ft && st.y + st.s < FH))
                        Nodi.Add(st.y);
                }
                for (int i = 1; i <= StratiValle.Count; i++)
                {
                    st = StratiValle[i - 1];
                    if (st.y >= FH) break;
                    if (st.y < FDH + Ft && st.y + st.s > FH) break;
                    if (!(st.y < FDH + Ft && st.y + st.s < FH))
                        Nodi.Add(st.y);
                }
            }
            else
            {
                for (int i = 1; i <= StratiMonte.Count; i++)
                {
                    st = StratiMonte[i - 1];
                    if (st.y >= FH) break;   // supero l'altezza del paramento
                    Nodi.Add(st.y);
                    if (st.yneg > 0) Nodi.Add(st.y + st.yneg);  //aggiunge il tratto di transizione fra diagr neg e pos
                    if (i == FStratoTir) Nodi.Add(FHtir);  //aggiunge il tirante
                    if (FlagFalda == 1 && FHwm < FH && FHwm > st.y && FHwm <= st.y + st.s) Nodi.Add(FHwm);   //aggiunge il livello di falda
                }
                for (int i = 1; i <= StratiValle.Count; i++)
                {
                    st = StratiValle[i - 1];
                    if (st.y >= FH) break;   // supero l'altezza del paramento
                    Nodi.Add(st.y);
                }
                // The downhill water table is tested against st, the last downhill layer the loop
                // reached.
                if (FlagFalda == 1 && FHwv + FDH < FH && FHwv + FDH > st.y && FHwv + FDH <= st.y + st.s) Nodi.Add(FHwv + FDH);  //aggiunge il livello di falda
            }
            // FH always closes the list.
            Nodi.Add(FH);
            /// cancella i doppioni
            do
            {
                // Removes one of two equal neighbours per pass and repeats until none remain; only
                // adjacent entries are compared.
                bF = false;
                for (int i = 1; i < Nodi.Count; i++)
                {
                    if (Nodi[i - 1] == Nodi[i])
                    {
                        Nodi.RemoveAt(i - 1);
                        bF = true;
                        break;
                    }
                }
            }
            while (bF);
            /// cerca su quale nodo è posizionato il tirante
            for (int i = 1; i <= Nodi.Count; i++)
            {
                // Exact comparison with FHtir: the anchor node is found only when a node equals
                // that depth, and FNodoTir keeps its previous value otherwise.
                if (Nodi[i - 1] == FHtir)
                {
                    FNodoTir = i - 1;
                    break;
                }
            }
            addLog("  nodi creati: " + Nodi.Count.ToString());
            for (int i = 1; i <= Nodi.Count; i++)
            {
                addLog(string.Format("   nodo {0}: z={1:0.##}", i, Nodi[i - 1]));
            }
        }
        /// incrocia i nodi in modo tale da posizionare dei conci fra un nodo e l'altro
        private void CalcolaTratti()
        {
            addLog(" CalcolaTratti()");
            Tratti.Clear();
            /// costruisce i tratti
            for (int i = 0; i < Nodi.Count - 1; i++)
            {
                // Example: nodes 0, 2, 5, 7 give segments 0–2, 2–5 and 5–7.
                Tratti.Add(new Tratto(Nodi[i], Nodi[i + 1]));
            }
            /// elimina i tratti senza pressioni
            for (int i = 0; i < Tratti.Count - 1; i++)
            {
                Tratto t = Tratti[i];
                if (t.ys == t.yi)
                    Tratti.Remove(t);
            }
            addLog("  tratti creati: " + Tratti.Count.ToString());
        }

        /// calcola la profondita di infissione per la mensola palificata
        private bool Calcola_t01()
        {
            // Bisection on t in [ts, 50] for a zero of the moment that CalcolaSpinte returns. A
            // sign change between the two ends is required; otherwise the wall cannot be balanced
            // and an error is thrown. In phase 2 of a staged wall the search starts at 0.1.
            int n = 100;
            int i;
            double a, b = 0, c, csi;
            double ts = 0, te = 50;
            if (FTipo == 2 && Fase == 2) ts = 0.1;
            /// calcola tr
            addLog(" Calcola_t01()");
            a = CalcolaSpinte(ts);
            c = CalcolaSpinte(te);
            if (a * c < 0)
            {
                double A;
                b = (ts + te) / 2.0;
                for (i = 0; i <= n; i++)
                {
                    // Each step recomputes both ends, so the fields hold the state of the last
                    // CalcolaSpinte(b) call. The end whose sign matches ts is the one moved to b.
                    a = CalcolaSpinte(ts);
                    c = CalcolaSpinte(b);
                    csi = a * c;
                    if (csi == 0)
                    {
                        break;
                    }
                    else
                    {
                        if (csi < 0) te = b;
                        else if (csi > 0) ts = b;
                    }
                    A = (ts + te) / 2.0;
                    // Stops when the midpoint moves by less than 1e-7 in relative terms, or after
                    // 101 steps; b is the depth reported.
                    if (A == 0 || Math.Abs((A - b) / A) * 100.0 < 0.00001)
                    {
                        break;
                    }
                    b = A;
                }
                addLog("  tr=" + b.ToString("0.####"));
                return true;
            }
            else
            {
                // On failure the embedment and FH fall back to the exposed height before the error
                // is thrown.
                Ft = Ftstar = 0;
                FH = FDH;
                IsCalc = false;
                SetError("Err_ImpossibileCalc");
                return false;
            }
        }
        /// calcola la profondita di infissione in fase 2
        private bool Calcola_t2()
        {
            addLog(" Calcola_t2()");
            // Interpolation table: b holds values of the mean coefficient Dc, and a the matching
            // Kr.
            double[] a = { 0.0000, 0.0500, 0.1000, 0.14545, 0.2000, 0.26363 };
            double[] b = { 0.2182, 0.3000, 0.3546, 0.4000, 0.4546, 0.5000 };
            double Dk = 0;
            double Dc;
            double Kr = 0;
            double Af;

            CalcolaCoeffCoulomb();

            // Dk is the thickness-weighted sum of the active coefficients over 1.5·FDH, so Dc = Dk
            // / (1.5·FDH) is their mean. Example: one layer with k 0.333 over the whole depth
            // gives Dc 0.333.
            for (int i = 1; i <= StratiMonte.Count; i++)
            {
                strato = StratiMonte[i - 1];
                if (strato.y + strato.s <= 1.5 * FDH)
                {
                    Dk += strato.k * strato.s;
                }
                else
                {
                    Dk += strato.k * (1.5 * FDH - strato.y);
                }
            }
            Dc = Dk / (1.5 * FDH);
            for (int i = 1; i <= 5; i++)
            {
                if (Dc >= b[i - 1] && Dc <= b[i])
                {
                    // Linear interpolation within the bracket. Dc 0.33 lies between 0.30 and
                    // 0.3546 and gives Kr = 0.05 + 0.03·0.05/0.0546 ≈ 0.0775. A Dc outside
                    // 0.2182–0.5000 finds no bracket and leaves Kr at 0.
                    Kr = a[i - 1] + (Dc - b[i - 1]) * (a[i] - a[i - 1]) / (b[i] - b[i - 1]);
                    break;
                }
            }
            Af = Kr * FDH;
            Af = 0.43;
            Ft = Af;
            CalcolaSpinte(Af);
            return true;
        }
        /// calcola sollecitazioni e verifiche lungo la parete
        private void SollecitazionieVerifiche()
        {
            addLog(" SollecitazionieVerifiche()");
            //passo di calcolo delle sollecitazioni e i controlli
            double DelZ = FH / 100;
            // 101 samples spaced FH/100 from the head (depth 0) to the toe. GetVerifiche turns
            // each depth into a beam coordinate with FH − z.
            for (int i = 0; i <= 100; i++)
            {
                GetPressioni(i * DelZ);  //pressioni attuali
                GetVerifiche(i * DelZ);
                resZ = new ResZi(i * DelZ, FPressM, FPressV, FMom, FTaglio, FN);

                ResZ.Add(resZ);
                addLog("  " + resZ.ToString());
                /// memorizza la soluzione
                resZ.Af = FAf;
                // The steel areas are copied for every method. The rest depends on the method:
                // stresses for allowable-stress checks, ultimate values for ultimate checks, and
                // stresses again for service states.
                resZ.Afc = FAfc;
                resZ.Afstaffe = FAfstaffe;
                if (VerificheMetodo == 0)     //agli SLE e tensioni
                {
                    resZ.xc = Fxc;
                    resZ.sigmac = Fsigmac;
                    resZ.sigmaf = Fsigmaf;
                    resZ.tau = Ftau;
                    resZ.sigmastaffe = Fsigmastaffe;
                }
                else if (VerificheMetodo == 1 && condizioneSL == 0)   //agli SLU
                {
                    resZ.Mu = FMu;
                    resZ.Nu = FNu;
                    resZ.K = FK;
                    resZ.VerificaFless = VerificaFless;
                    resZ.Vcu = FVcu;
                    resZ.Vsu = FVsu;
                    resZ.VerificaTaglio = VerificaTaglio;
                }
                else if (VerificheMetodo == 1 && condizioneSL > 0)   //tensioni ad SLE
                {
                    resZ.xc = Fxc;
                    resZ.sigmac = Fsigmac;
                    resZ.sigmaf = Fsigmaf;
                }
            }
        }


        /// azzera le pressioni
        private void AzzeraPressioni()
        {
            // Clears only the five pressure values; coefficients and thrusts are recomputed by the
            // routines that follow in CalcolaSpinte.
            for (int i = 1; i <= StratiMonte.Count; i++)
            {
                Paratia.StratoTerreno ss = StratiMonte[i - 1];
                ss.pt = ss.pc = ss.pq = ss.pw = ss.ps = 0;
            }
            for (int i = 1; i <= StratiValle.Count; i++)
            {
                Paratia.StratoTerreno ss = StratiValle[i - 1];
                ss.pt = ss.pc = ss.pq = ss.pw = ss.ps = 0;
            }
        }
        /// calcola le pressioni al top e all'intradosso dei tratti 
        /// delimitati dai nodi
        private void CalcolaPressioniTratti()
        {
            addLog(" CalcolaPressioniTratti()");
            double up = 0, di = 0, up2 = 0, di2 = 0;
            Tratto t;
            for (int i = 1; i <= Tratti.Count; i++)
            {
                t = Tratti[i - 1];
                // At the segment top the value below the boundary (second output) is used, and at
                // the bottom the value above it (first output), so each segment takes the
                // pressures of its own layer. Negative values are set to zero before the beam is
                // loaded.
                GetPressioneMonte(t.ys, out up, out up2);
                if (up < 0.0) up = 0;
                if (up2 < 0.0) up2 = 0;
                t.psm = up2;
                GetPressioneMonte(t.yi, out di, out di2);
                if (di < 0.0) di = 0;
                if (di2 < 0.0) di2 = 0;
                t.pim = di;
                // Downhill pressures apply only to segments that start at or below the excavation
                // depth.
                if (t.ys >= FDH)
                {
                    GetPressioneValle(t.ys, out up, out up2);
                    t.psv = up2;
                    GetPressioneValle(t.yi, out di, out di2);
                    t.piv = di;
                }
                else
                    t.piv = t.psv = 0.0;
                addLog(string.Format(
                    "  tratto {0}: ys({1,6:0.####})={3,6:0.####} yi({2,6:0.####})={4,6:0.####} ",
                    i, t.ys, t.yi, up, di));
            }
        }
        /// calcola la spinta prod dai carichi
        private int CalcolaCarichi()
        {
            addLog("   CalcolaCarichi()");
            StratoTerreno st;
            // The wall face is vertical (90 degrees), so Sp = sin 90°/sin(90° + eps) = 1/cos eps;
            // a 20 degree slope gives 1.064.
            double angolo_poro = Math.PI / 2.0;
            double Spiq, yi, hp, Sp;
            double delta, Lstat;
            if (FQm != 0)
            {
                // Each layer down to FH gets a uniform pressure q·Sp·k. Its thrust is that
                // pressure times the thickness yi, with arm FH − hp + yi/2 from the toe, hp being
                // the depth reached so far.
                FSpiqm = FOrqm = FVeqm = FLaqqm = 0;
                double angolo_att = FEpsm * Math.PI / 180.0;
                hp = 0;
                for (int i = 0; i < StratiMonte.Count; i++)
                {
                    st = StratiMonte[i];
                    if (st.y >= FH) break;
                    if (st.y + st.s >= FH) yi = FH - st.y;
                    else yi = st.s;
                    hp += yi;
                    delta = st.delta * Math.PI / 180.0;
                    Sp = Math.Sin(angolo_poro) / Math.Sin(angolo_poro + angolo_att);
                    // Staged phase 2 skips layers above FDH + Ft and trims the layer that crosses
                    // it; hp is updated before this trimming.
                    if (FTipo == 2 && Fase == 2)
                    {
                        if (st.y < FDH + Ft && st.y + yi > FDH + Ft)
                            yi = st.y + yi - (FDH + Ft);
                        else if (st.y + st.s < FDH + Ft) continue;
                    }
                    Spiq = FQm * Sp * yi * st.k;
                    st.Spiq = Spiq;
                    FSpiqm += Spiq;
                    // The horizontal component is the thrust times cos delta, and the vertical one
                    // the thrust times sin delta.
                    FOrqm += Spiq * Math.Sin(angolo_poro - delta); //componente o.
                    FVeqm += Spiq * Math.Cos(angolo_poro - delta); //componente v.
                    Lstat = FH - hp + yi / 2;
                    FLaqqm += Spiq * Lstat;
                    // Example q 10, eps 0, k 0.333: pq = 3.33, and a 3 m layer adds about 10.0 of
                    // thrust.
                    st.pq = FQm * (Sp) * st.k;
                }
                if (FSpiqm != 0)
                    FLanqm = FLaqqm / FSpiqm; //ok
            }
            //SPINTA DEI CARICHI SUL TERRENO DI VALLE
            if (FQv != 0)
            {
                // Downhill loads follow the same rule. Their depth hp starts from the first
                // downhill layer, so FH − FDH − hp + yi/2 is the layer centre above the toe. Only
                // uphill layers store their load thrust in Spiq.
                FSpiqv = FOrqv = FVeqv = FLaqqv = 0;
                double angolo_att = FEpsv * Math.PI / 180.0;
                hp = 0;
                for (int i = 0; i < StratiValle.Count; i++)
                {
                    st = StratiValle[i];
                    if (st.y >= FH) break;
                    if (st.y + st.s >= FH) yi = FH - st.y;
                    else yi = st.s;
                    hp += yi;
                    delta = st.delta * Math.PI / 180.0;
                    Sp = Math.Sin(angolo_poro) / Math.Sin(angolo_poro + angolo_att);
                    if (FTipo == 2 && Fase == 2)
                    {
                        if (st.y < FDH + Ft && st.y + yi > FDH + Ft)
                            yi = st.y + yi - (FDH + Ft);
                        else if (st.y + st.s < FDH + Ft) continue;
                    }
                    Spiq = FQv * Sp * yi * st.k;
                    FSpiqv += Spiq;
                    FOrqv += Spiq * Math.Sin(angolo_poro - delta); //componente o.
                    FVeqv += Spiq * Math.Cos(angolo_poro - delta); //componente v.
                    Lstat = FH - FDH - hp + yi / 2;
                    FLaqqv += Spiq * Lstat;
                    st.pq = FQv * Sp * st.k;
                }
                if (FSpiqv != 0)
                    FLanqv = FLaqqv / FSpiqv;
            }
            return 1;
        }
        /// calcola la spinta attiva
        private int CalcolaSpintaTerreno()
        {
            // Active thrust of each uphill layer, then of each downhill layer. The soil above a
            // layer is replaced by an equivalent height hwg of this layer's soil that gives the
            // same vertical stress. Each layer's pressure is therefore a trapezoid from γ·k·hwg at
            // the top (ps) to γ·k·(yi + hwg) at the bottom (pt). Below the water table, γ − 1
            // replaces γ.
            addLog("   CalcolaSpintaTerreno()");
            int ns;
            double alfa, yi, hp, hp1, dp, dpp;
            double Spit, Spit2, Oris, Veri, beta, Lant;
            double hwg, Spw, Orw, Onw, Lanw, Laqw;
            StratoTerreno st = null, stp = null;
            Lanw = 0; FSpitm = Orw = FOrtm = FVetm = 0;
            hwg = beta = 0; dpp = 0; hp = 0; hp1 = 0; dp = 0;
            for (ns = 0; ns < StratiMonte.Count; ns++){
                st = StratiMonte[ns];
                if (ns > 0) stp = StratiMonte[ns - 1];
                if (st.y >= FH) break;
                if (st.y + st.s >= FH) yi = FH - st.y;
                else yi = st.s;
                alfa = st.delta * Math.PI / 180.0;

                // hwg = previous γ·(previous hwg + previous thickness)/current γ. Example: 3 m at
                // γ 1.8 above a layer at γ 2.0 gives hwg = 1.8·3/2.0 = 2.7.
                if (ns != 0)
                {
                    if (FlagFalda == 1)
                    {
                        if (FHwm > stp.y && FHwm < stp.y + dp)
                        {
                            // When the table lies inside the previous layer or at its bottom,
                            // buoyant weights enter the conversion.
                            hwg = (dpp - 1) / (st.gamma - 1) * (hp1 + (stp.y + dp - FHwm));
                        }
                        else if (Math.Abs(FHwm - (stp.y + dp)) < 0.001)
                        {
                            hwg = (dpp) / (st.gamma - 1) * (hp1 + dp);
                        }
                        else
                        {
                            hwg = dpp / st.gamma * (hp1 + dp);
                        }
                    }
                    else hwg = dpp / st.gamma * (hp1 + dp);
                }
                else hwg = 0;

                if (FlagFalda == 1 && FHwm > st.y && FHwm < st.y + yi)
                {
                    hp += FHwm - st.y;
                    // Spw is the triangular part ½·γ·h²·k and Onw the rectangular part γ·k·hwg·h
                    // of the trapezoid over the dry height h above the table; Spit is their sum.
                    Spw = 0.5 * st.gamma * Math.Pow(FHwm - st.y, 2) * st.k;
                    Onw = 0.5 * st.gamma * Math.Pow(FHwm - st.y, 2) * st.k * 2 * hwg / (FHwm - st.y);
                    if (FHwm - st.y > 0)
                        Spit = 0.5 * st.gamma * Math.Pow(FHwm - st.y, 2) * st.k * (1.0 + 2 * hwg / (FHwm - st.y));
                    else
                        Spit = 0;
                    st.ps = st.gamma * st.k * hwg;
                    // Pressure at the water table. GetPressioneMonte reuses it as the value at
                    // that depth.
                    PressAcquaM = st.gamma * (FHwm - st.y) * st.k * (1.0 + hwg / (FHwm - st.y));
                    //braccio
                    if (FHwm - st.y != 0 && ns != 0)
                        Lant = (Onw * (FHwm - st.y) / 2.0 + Spw * (FHwm - st.y) / 3.0) / Spit;
                    else if (FHwm - st.y > 0 && ns == 0) Lant = (FHwm - st.y) / 3d;
                    else Lant = 0;
                    // The arm from the toe is the distance from the part bottom (FH − hp) plus
                    // Lant. Lant is the trapezoid centroid above that bottom, with the rectangle
                    // at h/2 and the triangle at h/3.
                    Laqw = FH - hp + Lant;
                    FSpitm += Spit; FLantm += Spit * Laqw;
                    //parametri x la spinta dell'acqua
                    Oris = Spit * Math.Sin(0.5 * Math.PI - alfa); //componente o.
                    Veri = Spit * Math.Cos(0.5 * Math.PI - alfa); //componente v.
                    FOrtm += Oris; FVetm += Veri;
                    //==== parte sotto falda
                    hp1 = hwg;
                    // Below the table the equivalent height is converted to buoyant soil: γ/(γ −
                    // 1)·(dry height + previous hwg). Example: γ 2.0 with 1 m dry and hp1 0 gives
                    // 2.0.
                    hwg = st.gamma / (st.gamma - 1) * (FHwm - st.y + hp1);
                    hp += st.y + yi - FHwm;
                    Spw = 0.5 * (st.gamma - 1) * Math.Pow(yi - (FHwm - st.y), 2) * st.k;
                    Onw = 0.5 * (st.gamma - 1) * Math.Pow(yi - (FHwm - st.y), 2) * st.k * 2 * hwg / (yi - (FHwm - st.y));
                    if (yi - (FHwm - st.y) == 0)
                        Spit2 = 0;
                    else
                        Spit2 = 0.5 * (st.gamma - 1) * Math.Pow(yi - (FHwm - st.y), 2) * st.k * (1.0 + 2 * hwg / (yi - (FHwm - st.y)));
                    // The layer thrust is the dry part plus the submerged part; pt is the bottom
                    // pressure of the submerged part.
                    st.Spit = Spit + Spit2;
                    if (yi - (FHwm - st.y) == 0) st.pt = 0;
                    else st.pt = (st.gamma - 1) * (yi - (FHwm - st.y)) * st.k * (1.0 + hwg / (yi - (FHwm - st.y)));
                    //braccio
                    if ((yi - (FHwm - st.y)) > 0)
                    {
                        Lant = (Onw * (yi - (FHwm - st.y)) / 2.0 + Spw * (yi - (FHwm - st.y)) / 3.0) / Spit2;
                    }
                    else Lant = 0;
                    Laqw = FH - hp + Lant;
                    FSpitm += Spit2; FLantm += Spit2 * Laqw;
                    //parametri x la spinta dell'acqua
                    Oris = Spit2 * Math.Sin(0.5 * Math.PI - alfa); //componente o.
                    Veri = Spit2 * Math.Cos(0.5 * Math.PI - alfa); //componente v.
                    FOrtm += Oris; FVetm += Veri;
                    hp1 = hwg;
                }
                else if (FlagFalda == 1 && st.y >= FHwm)
                {
                    hp += yi;
                    // Layer fully under water: the same trapezoid with γ − 1.
                    Spw = 0.5 * (st.gamma - 1.0) * Math.Pow(yi, 2) * st.k;
                    Onw = 0.5 * (st.gamma - 1.0) * Math.Pow(yi, 2) * st.k * 2.0 * hwg / yi;
                    if (yi > 0) Spit = 0.5 * (st.gamma - 1.0) * Math.Pow(yi, 2) * st.k * (1 + 2 * hwg / yi);
                    else Spit = 0;
                    if (yi > 0) st.pt = (st.gamma - 1.0) * yi * st.k * (1.0 + hwg / yi);
                    else st.pt = 0;
                    st.ps = (st.gamma - 1.0) * (st.k) * hwg;
                    //braccio
                    if (yi > 0 && ns != 0)
                        Lant = (Onw * yi / 2.0 + Spw * yi / 3.0) / Spit;
                    else if (yi > 0 && ns == 0) Lant = yi / 3d;
                    else Lant = 0;
                    Laqw = FH - hp + Lant;
                    st.Spit = Spit; FSpitm += Spit; FLantm += Spit * Laqw;
                    //parametri x la spinta dell'acqua
                    Oris = Spit * Math.Sin(0.5 * Math.PI - alfa); //componente o.
                    Veri = Spit * Math.Cos(0.5 * Math.PI - alfa); //componente v.
                    FOrtm += Oris; FVetm += Veri;
                    hp1 = hwg;
                }
                else{
                    hp += yi;
                    // Dry layer. The first layer has hwg 0, so its diagram is a triangle with arm
                    // yi/3.
                    Spw = 0.5 * st.gamma * Math.Pow(yi, 2) * st.k;
                    Onw = 0.5 * st.gamma * Math.Pow(yi, 2) * st.k * 2 * hwg / yi;
                    if (yi > 0) Spit = 0.5 * st.gamma * Math.Pow(yi, 2) * st.k * (1.0 + 2 * hwg / yi);
                    else Spit = 0;
                    if (yi > 0) st.pt = st.gamma * yi * st.k * (1.0 + hwg / (yi));
                    else st.pt = 0;
                    st.ps = (st.gamma) * (st.k) * hwg;
                    st.Spit = Spit;
                    //braccio
                    if (yi > 0 && ns != 0)
                        Lant = (Onw * yi / 2.0 + Spw * yi / 3.0) / Spit;
                    else if (yi > 0 && ns == 0) Lant = yi / 3d;
                    else Lant = 0;
                    Laqw = FH - hp + Lant;
                    FSpitm += Spit; FLantm += Spit * Laqw;
                    //parametri x la spinta dell'acqua
                    Oris = Spit * Math.Sin(0.5 * Math.PI - alfa); //componente o.
                    Veri = Spit * Math.Cos(0.5 * Math.PI - alfa); //componente v.
                    FOrtm += Oris; FVetm += Veri;
                    hp1 = hwg;
                }
                // Carries the equivalent height, thickness and unit weight of this layer over to
                // the next one.
                hp1 = hwg; dp = yi; dpp = st.gamma; beta = st.k;
            }
            // Turns the sum of thrust·arm into the resultant arm, or 0 when there is no thrust.
            if (FSpitm > 0) FLantm = FLantm / FSpitm;
            else FLantm = 0;
            // -----------------------------------
            /// TERRENO LATO A VALLE
            // -----------------------------------
            FSpitv = Veri = Spit = FVetv = FLantv = 0;    //somme parziali
            // Downhill side, same scheme. The water table sits at FHwv + FDH, and arms are
            // measured from the toe as FH minus the part bottom plus Lant.
            hwg = 0; dpp = 0; hp = 0; hp1 = 0; dp = 0;
            for (ns = 0; ns < StratiValle.Count; ns++)
            {
                st = StratiValle[ns];
                if (ns > 0) stp = StratiValle[ns - 1];
                if (st.y >= FH) break;
                if (st.s >= FH - st.y) yi = FH - st.y;
                else yi = st.s;
                alfa = st.delta * Math.PI / 180.0;

                if (ns != 0)
                {
                    if (FlagFalda == 1)
                    {
                        if (FHwv + FDH > stp.y && FHwv + FDH < stp.y + dp)
                        {
                            hwg = dpp / st.gamma * (hp1 + (st.y + dp - (FHwv + FDH)));
                        }
                        else if (Math.Abs(FHwv + FDH - (stp.y + dp)) < 0.001)
                        {
                            hwg = (dpp) / (st.gamma - 1) * (hp1 + dp);
                        }
                        else
                        {
                            hwg = dpp / st.gamma * (hp1 + dp);
                        }
                    }
                    else hwg = dpp / st.gamma * (hp1 + dp);
                }
                else hwg = 0;

                if (FlagFalda == 1 && FDH + FHwv > st.y && FHwv < st.y - FDH + yi)
                {
                    Spw = 0.5 * st.gamma * Math.Pow(FHwv + FDH - st.y, 2) * st.k;
                    Onw = 0.5 * st.gamma * Math.Pow(FHwv + FDH - st.y, 2) * st.k * 2 * hwg / (FHwv + FDH - st.y);
                    if (FHwv + FDH - st.y > 0)
                        Spit = 0.5 * st.gamma * Math.Pow(FDH + FHwv - st.y, 2) * st.k * (1.0 + 2 * hwg / (FDH + FHwv - st.y));
                    else
                        Spit = 0;
                    st.ps = st.gamma * st.k * hwg;
                    PressAcquaV = st.gamma * (FHwv + FDH - st.y) * st.k * (1.0 + hwg / (FHwv + FDH - st.y));
                    //braccio
                    if (FHwv + FDH - st.y != 0 && ns != 0)
                        Lant = (Onw * (FHwv + FDH - st.y) / 2.0 + Spw * (FHwv + FDH - st.y) / 3.0) / Spit;
                    else if (FHwv + FDH - st.y > 0 && ns == 0) Lant = (FHwv + FDH - st.y) / 3d;
                    else Lant = 0;
                    Laqw = FH - (FHwv + FDH) + Lant;
                    FSpitv += Spit; FLantv += Spit * Laqw;
                    //parametri x la spinta dell'acqua
                    Oris = Spit * Math.Sin(0.5 * Math.PI - alfa); //componente o.
                    Veri = Spit * Math.Cos(0.5 * Math.PI - alfa); //componente v.
                    FOrtv += Oris; FVetv += Veri;
                    hp1 = hwg;
                    //=======================================
                    hwg = st.gamma / (st.gamma - 1) * (FHwv + FDH - st.y + hp1);
                    Spw = 0.5 * (st.gamma - 1) * Math.Pow((st.y + yi) - (FHwv + FDH), 2) * st.k;
                    Onw = 0.5 * (st.gamma - 1) * Math.Pow((st.y + yi) - (FHwv + FDH), 2) * st.k * 2 * hwg / ((st.y + yi) - (FHwv + FDH));
                    if (st.y + yi - (FHwv + FDH) == 0)
                        Spit2 = 0;
                    else
                        Spit2 = 0.5 * (st.gamma - 1.0) * Math.Pow((st.y + yi) - (FHwv + FDH), 2) * st.k * (1.0 + 2 * hwg / (st.y + yi - (FHwv + FDH)));
                    st.Spit = Spit + Spit2;
                    if (st.y + yi - (FHwv + FDH) == 0) st.pt = 0;
                    else st.pt = (st.gamma - 1.0) * (st.y + yi - (FHwv + FDH)) * st.k * (1.0 + hwg / (st.y + yi - (FHwv + FDH)));
                    //braccio
                    if ((st.y + yi - (FHwv + FDH)) > 0)
                    {
                        Lant = (Onw * (st.y + yi - (FHwv + FDH)) / 2.0 + Spw * (st.y + yi - (FHwv + FDH)) / 3.0) / Spit2;
                    }
                    else Lant = 0;
                    Laqw = FH - (st.y + yi) + Lant;
                    FSpitv += Spit2; FLantv += Spit2 * Laqw;
                    //parametri x la spinta dell'acqua
                    Oris = Spit2 * Math.Sin(0.5 * Math.PI - alfa); //componente o.
                    Veri = Spit2 * Math.Cos(0.5 * Math.PI - alfa); //componente v.
                    FOrtv += Oris; FVetv += Veri;
                    hp1 = hwg;
                }
                else if (FlagFalda == 1 && st.y >= FHwv + FDH)
                {
                    Spw = 0.5 * (st.gamma - 1.0) * Math.Pow(yi, 2) * st.k;
                    Onw = 0.5 * (st.gamma - 1.0) * Math.Pow(yi, 2) * st.k * 2.0 * hwg / yi;
                    if (yi > 0) Spit = 0.5 * (st.gamma - 1.0) * Math.Pow(yi, 2) * st.k * (1 + 2 * hwg / yi);
                    else Spit = 0;
                    if (yi > 0) st.pt = (st.gamma - 1.0) * yi * st.k * (1.0 + hwg / yi);
                    else st.pt = 0;
                    st.ps = (st.gamma - 1.0) * (st.k) * hwg;
                    //braccio
                    if (yi > 0 && ns != 0)
                        Lant = (Onw * yi / 2.0 + Spw * yi / 3.0) / Spit;
                    else if (yi > 0 && ns == 0) Lant = yi / 3d;
                    else Lant = 0;
                    Laqw = FH - (st.y + yi) + Lant;
                    st.Spit = Spit; FSpitv += Spit; FLantv += Spit * Laqw;
                    //parametri x la spinta dell'acqua
                    Oris = Spit * Math.Sin(0.5 * Math.PI - alfa); //componente o.
                    Veri = Spit * Math.Cos(0.5 * Math.PI - alfa); //componente v.
                    FOrtv += Oris; FVetv += Veri;
                    hp1 = hwg;
                }
                else
                {
                    Spw = 0.5 * st.gamma * Math.Pow(yi, 2) * st.k;
                    Onw = 0.5 * st.gamma * Math.Pow(yi, 2) * st.k * 2 * hwg / yi;
                    if (yi > 0) Spit = 0.5 * st.gamma * Math.Pow(yi, 2) * st.k * (1.0 + 2 * hwg / yi);
                    else Spit = 0;
                    if (yi > 0) st.pt = st.gamma * yi * st.k * (1.0 + hwg / (yi));
                    else st.pt = 0;
                    st.ps = (st.gamma) * (st.k) * hwg;
                    st.Spit = Spit;
                    //braccio
                    if (yi > 0 && ns != 0)
                        Lant = (Onw * yi / 2.0 + Spw * yi / 3.0) / Spit;
                    else if (yi > 0 && ns == 0) Lant = yi / 3d;
                    else Lant = 0;
                    Laqw = FH - (st.y + yi) + Lant;
                    FSpitv += Spit; FLantv += Spit * Laqw;
                    //parametri x la spinta dell'acqua
                    Oris = Spit * Math.Sin(0.5 * Math.PI - alfa); //componente o.
                    Veri = Spit * Math.Cos(0.5 * Math.PI - alfa); //componente v.
                    FOrtv += Oris; FVetv += Veri;
                    hp1 = hwg;
                }
                hp1 = hwg; dp = yi; dpp = st.gamma; beta = st.k;
            }
            if (FSpitv > 0) FLantv = FLantv / FSpitv;
            else FLantv = 0;
            return 1;
        }
        /// coefficienti di spinta attiva (monte) e passiva (valle) secondo Coulomb
        private int CalcolaCoeffCoulomb()
        {
            addLog("   CalcolaCoeffCoulomb()");
            // Pg2 is the wall inclination, fixed at 90 degrees for a vertical face.
            double Pg2 = Math.PI / 2.0 + 0.0;
            double fi, delta, eps;
            double S, S2, s2x;
            /// lato monte
            for (int i = 0; i < StratiMonte.Count; i++)
            {
                StratoTerreno st = StratiMonte[i];
                // Active Coulomb coefficient with wall friction delta and slope eps. Example fi
                // 30, delta 0, eps 0: sin²120° = 0.75, the root term is 0.5, so k = 0.75/1.5² =
                // 0.333.
                fi = st.fi * Math.PI / 180.0;
                delta = st.delta * Math.PI / 180.0;
                eps = FEpsm * Math.PI / 180.0;
                S2 = Math.Pow((Math.Sin(Pg2 + fi)), 2);
                s2x = Math.Pow((Math.Sin(Pg2)), 2) * Math.Sin(Pg2 - delta);
                S = Math.Pow((1.0 + Math.Sqrt(Math.Sin(fi + delta) * Math.Sin(fi - eps) / (Math.Sin(Pg2 - delta) * Math.Sin(Pg2 + eps)))), 2);
                st.k = S2 / (s2x * S);
            }
            /// lato valle
            for (int i = 0; i < StratiValle.Count; i++)
            {
                StratoTerreno st = StratiValle[i];
                fi = st.fi * Math.PI / 180.0;
                delta = st.delta * Math.PI / 180.0;
                eps = FEpsv * Math.PI / 180.0;
                // Passive Coulomb coefficient, with the sign of the root term reversed. The same
                // example gives 0.75/0.5² = 3.0, which is then divided by FCs.
                S2 = Math.Pow((Math.Sin(Pg2 - fi)), 2);
                s2x = Math.Pow((Math.Sin(Pg2)), 2) * Math.Sin(Pg2 + delta);
                S = Math.Pow((1.0 - Math.Sqrt(Math.Sin(fi + delta) * Math.Sin(fi + eps) / (Math.Sin(Pg2 + delta) * Math.Sin(Pg2 + eps)))), 2);
                st.k = S2 / (s2x * S) / FCs;    //fcs sul terreno a valle
            }
            return 1;
        }
        /// calcola le spinte
        private double CalcolaSpinte(double t)
        {
            // Evaluates every pressure and thrust for embedment t and returns the moment whose
            // zero the bisection seeks. It sets FH (and Ft, except in staged phase 2) and zeroes
            // all sums. It then runs in a fixed order: coefficients, soil, loads, water, cohesion,
            // seismic, negative zones; each step reads the layer fields written by the steps
            // before it.
            addLog("  CalcolaSpinte(t=" + t.ToString("0.####") + ")");
            StratoTerreno st;
            double hwg, yi, dpp;
            double bord;
            /// altezza della parete
            if (FTipo == 2 && Fase == 2) FH = FDH + Ft + t;
            else
            {
                FH = FDH + t;
                Ft = t;
            }
            //--- azzera
            FSpa = FSpitm = FSpiqm = FSpiwm = FSpicm = 0;
            FSpor = FOrtm = FOrqm = FOrwm = FOrcm = FDeltasm = 0;
            FSpve = FVetm = FVeqm = FVecm = 0;
            FSpp = FSpitv = FSpiqv = FSpiwv = FSpicv = 0;
            FSporp = FOrtv = FOrqv = FOrwv = FOrcv = 0;
            FSpvep = FVetv = FVeqv = FVecv = 0;
            FLda = FLdp = FLantm = FLantv = FLanqm = FLanqv = FLanwm = FLanwv = FLancm = FLancv = FLansm = 0;
            AltezzaCM = SpNegM = LNegM = LNegParzM = 0;
            //--azzera le pressioni
            AzzeraPressioni();
            /// coeff di spinta
            CalcolaCoeffCoulomb();
            /// Spinta
            CalcolaSpintaTerreno();
            /// SpintaS dovuta ai sovracc
            CalcolaCarichi();
            /// Spinta acqua se necessario
            if (FlagFalda == 1)
            {
                // Water thrust only when a table lies above the toe on either side.
                if (FHwm < FH || FHwv + FDH < FH) CalcolaSpintaIdrostatica();
            }
            /// Spinta cohesione se necessario
            CalcolaCoesione();
            /// Spintas
            if (NormaSisma == 0)
            {
                if (Fs > 0 && FlagSisma == 1) CalcolaSpintaSisma();
            }
            else if (NormaSisma == 1)
            {
                if (Kh > 0 && FlagSisma == 1) CalcolaSpintaSismaOrd2003();
            }
            /// diagrammi negativi lato monte
            for (int i = 1; i <= StratiMonte.Count; i++)
            {
                // Negative zones: the layer is cut where the uphill pressure changes sign. A
                // positive result becomes a thickness below the layer top and is integrated by
                // CalcolaSpNegM; −1 marks a layer whose pressure is negative at both ends.
                st = StratiMonte[i - 1];
                if (st.y > FDH + t) break;  //supero l'alt della paratia
                if (FDH + t < st.y + st.s)
                    yi = FDH + t - st.y; //vari casi per calcolare yi
                else yi = st.s; //la spinta del terreno
                //presenza di diagrammi negativi
                st.yneg = st.spneg = 0;
                st.yneg = CalcolaDiagrammaNegM(t, st.y, st.y + yi);
                if (st.yneg > 0)
                {
                    st.yneg -= st.y;
                    CalcolaSpNegM(t, st.y, st.yneg, out st.spneg, out st.lneg);
                    SpNegM += st.spneg;
                    LNegParzM += Math.Abs(st.spneg) * st.lneg;
                }
                else if (st.yneg < 0)
                {
                    // Layer negative throughout: its thrust is a trapezoid between the smaller and
                    // larger end magnitudes, both taken as negative. Its arm from the toe is FDH +
                    // t minus the centroid depth.
                    GetPressioneMonte(st.y, out bord, out hwg);
                    double pt = hwg;
                    GetPressioneMonte(st.y + yi, out bord, out hwg);
                    dpp = bord;
                    bord = -Math.Min(Math.Abs(pt), Math.Abs(dpp));
                    hwg = -Math.Max(Math.Abs(pt), Math.Abs(dpp));
                    st.spneg = (bord + hwg) * yi / 2;
                    st.lneg = FDH + t - (st.y + ((bord * yi * yi / 2.0 + (hwg - bord) * yi / 2.0 * yi / 3.0) / st.spneg));
                    SpNegM += st.spneg;
                    LNegParzM += Math.Abs(st.spneg) * st.lneg;
                }
            }
            if (SpNegM != 0) LNegM = LNegParzM / Math.Abs(SpNegM);
            else LNegM = 0;
            // Active resultant: soil, loads, cohesion (negative) and water, minus the negative
            // zones, plus the head force and the fixed seismic increment.
            FSpa = FSpitm + FSpiqm + FSpicm + FSpiwm - SpNegM + FFo + FSisma;
            if (t == 0)
            {
                // Only the t = 0 pass stores the exposed-height thrust and arm that the Ord2003
                // seismic arm uses later.
                SpStatDH = FSpitm + FSpiqm + FSpicm - SpNegM * LNegM;
                LstatDH = (FSpitm * FLantm + FSpiqm * FLanqm + FSpicm * FLancm - SpNegM * LNegM) / SpStatDH;
            }
            if (NormaSisma == 0 && Fs > 0)
                FLSisma = 2d / 3d * FDH + t;
            else if (NormaSisma == 1 && Kh > 0)
                FLSisma = LstatDH + t;
            else FLSisma = 0;
            // Each part's moment about the toe, divided by the resultant; a resultant that is not
            // positive throws.
            if (FSpa > 0) FLda = (FSpitm * FLantm + FSpiqm * FLanqm + FSpicm * FLancm + FSpiwm * FLanwm - SpNegM * LNegM + FFo * FH + FSisma * FLSisma) / FSpa;
            else AddError("Err_SpaNull");
            FSpor = FOrtm + FOrqm + FOrwm + FOrcm + FSisma + FFo;
            FSpve = FVetm + FVeqm + FVecm + FFv;
            FSpp = FSpitv + FSpiqv + FSpiwv + FSpicv;
            if (FSpp != 0)
                FLdp = (FSpitv * FLantv + FSpiqv * FLanqv + FSpiwv * FLanwv + FSpicv * FLancv) / FSpp;
            else FLdp = 0;
            FSporp = FOrtv + FOrqv + FOrwv + FOrcv;
            FSpvep = FVetv + FVeqv + FVecv;
            /// momento risultante delle spinte
            double MTirante;
            switch (FTipo)
            {
                case 0: 
                    // Cantilever: moment about the toe, uphill minus downhill plus the head
                    // moment. The embedment is the depth where they balance.
                    MTirante = FSpor * FLda + FM - FSporp * FLdp;
                    return MTirante;   //momento rispetto al piede
                case 1: 
                    // Single anchor: arms become distances from the anchor, since FDH + t − FHtir
                    // is the anchor height above the toe.
                    MTirante = FSpor * (FDH + t - FHtir - FLda) + FM - FSporp * (FDH + t - FHtir - FLdp);
                    return MTirante;   //momento di rotazione rispetto al tirante
                case 2: 
                    // Staged wall: moment about the toe, including the toe reaction FR times t.
                    MTirante = FSpor * FLda - FSporp * FLdp + FR * t;
                    return  MTirante;
                default: 
                    return 0;
            }
        }

        /// calcola la spinta idrostatica
        private int CalcolaSpintaIdrostatica()
        {
            addLog("   CalcolaSpintaIdrostatica()");
            double yi;
            StratoTerreno st;
            /// lato monte
            for (int i = 0; i < StratiMonte.Count; i++)
            {
                st = StratiMonte[i];
                if (st.y >= FH) break;
                if (st.y + st.s >= FH) yi = FH - st.y;
                else yi = st.s;
                // pw is the water pressure at the bottom of each wetted layer, Fgw times the depth
                // below the table. The pressure lookups interpolate it linearly.
                if (FHwm < st.y + yi) st.pw = Fgw * (st.y + yi - FHwm);
            }
            if (FHwm <= FH)
            {
                // Resultant ½·Fgw·h² with h = FH − FHwm, arm h/3 from the toe, all horizontal.
                // Example: h 4 and Fgw 1 give 8 at 1.33.
                FSpiwm = 0.5 * Fgw * Math.Pow(FH - FHwm, 2);
                FLanwm = (FH - FHwm) / 3.0;
                FOrwm = FSpiwm;
            }
            /// lato valle
            for (int i = 0; i < StratiValle.Count; i++)
            {
                st = StratiValle[i];
                if (st.y >= FH) break;
                if (st.y + st.s >= FH) yi = FH - st.y;
                else yi = st.s;
                if (FHwv + FDH < st.y + yi) st.pw = Fgw * (st.y + yi - (FHwv + FDH));
            }
            if (FHwv + FDH <= FH)
            {
                // Downhill: h = FH − FDH − FHwv.
                FSpiwv = 0.5 * Fgw * Math.Pow(FH - FDH - FHwv, 2);
                FLanwv = (FH - FDH - FHwv) / 3.0;
                FOrwv = FSpiwv;
            }
            return 1;
        }

        /// calcola le componenti del tiro del tirante (paratia con tirante)
        private void CalcolaZv()
        {
            // The anchor takes the whole net horizontal thrust, and the pull follows from its
            // inclination. Example: net 100 at beta 15 degrees gives FZ = 103.5 and FZv = 26.8.
            double beta = FBetatir * Math.PI / 180.0;
            FZv = (FSpor - FSporp) / Math.Cos(beta) * Math.Sin(beta);
            FZo = FSpor - FSporp;
            FZ = (FSpor - FSporp) / Math.Cos(beta);
        }

        /// calcola il tiro del tirante e la reazione al piede (paratia a fasi)
        private void CalcolaZeR()
        {
            double beta = FBetatir * Math.PI / 180.0;
            // Moments about the toe: FZo·(FH − FHtir) balances the net moment, and FR takes the
            // rest, so FZo + FR equals FSpor − FSporp.
            FZo = (FSpor * FLda - FSporp * FLdp) / (FH - FHtir);
            FZ = FZo / Math.Cos(beta);
            FZv = FZ * Math.Sin(beta);
            FR = (FSpor * (FH - FHtir - FLda) - FSporp * (FH - FHtir - FLdp)) / (FH - FHtir);
        }

        /// cerca lo strato al quale è attaccato il tirante
        private int CercaStratoTirante()
        {
            // Returns a 1-based layer index: 1 when there is only one layer, and −1 when no pair
            // of consecutive layers matches.
            FStratoTir = -1;
            if (StratiMonte.Count == 1)
            {
                FStratoTir = 1;
                return FStratoTir;
            }
            for (int i = 1; i < StratiMonte.Count; i++)
            {
                StratoTerreno st = StratiMonte[i - 1];
                StratoTerreno stn = StratiMonte[i];
                if (FHtir > st.y && FHtir <= stn.y + st.s)
                {
                    FStratoTir = i;
                    return FStratoTir;
                }
            }
            return FStratoTir;
        }

        /// calcola sforzi e tensioni nei tiranti
        private void VerificheTiranti()
        {
            addLog(" VerificaTiranti()");
            for (int i = 1; i <= Tiranti.Count; i++)
            {
                tir = Tiranti[i - 1];
                // Number of anchors along the wall length, truncated: L 20 with spacing 2.5 gives
                // 8.
                tir.ntir = (int)(FLunghezza / tir.i);
                // Force per anchor: the per-metre pull times the wall length, shared among the
                // anchors, ×1000. Example FZ 50: 50·20/8·1000 = 125000.
                tir.N = FZ * FLunghezza / tir.ntir * 1000;
                // Steel area by type. Type 0 multiplies diaf by the count directly. Type 1 uses
                // circles of diameter diaf/10. Any other value gives a tube of outer radius
                // diaf/20 and wall thickness nferri/10.
                if (FTipoTirante == 0)
                    tir.Af = tir.diaf * tir.nferri;
                else if (FTipoTirante == 1)
                    tir.Af = Math.PI * Math.Pow(tir.diaf / 10.0, 2) / 4.0 * tir.nferri;
                else
                {
                    // A tube whose outer size diaf/10 exceeds diatir − 6 is rejected.
                    if (tir.diaf / 10.0 > tir.diatir - 6) SetError("Err_TiranteTub");
                    double rEst = tir.diaf / 10.0 / 2.0;
                    double rInt = tir.diaf / 10.0 / 2.0 - tir.nferri / 10.0;
                    tir.Af = Math.PI * (Math.Pow(rEst, 2) - Math.Pow(rInt, 2));
                }
                tir.sigmaf = tir.N / tir.Af;
            }
        }


        /// calcola la prod dalla coesione
        private int CalcolaCoesione()
        {
            addLog("   CalcolaCoesione()");
            double beta = Math.PI / 2.0;
            double Spic = 0, yi;
            double delta, sqrtk, Ori, Lanc, Ver;
            double Orx = 0, Vrx = 0, Yi = 0;
            StratoTerreno stm;
            /// lato monte
            Spic = 0; Lanc = 0; FOrcm = 0; FVecm = 0;
            // Uphill cohesion lowers the active pressure by 2·c·√k, constant through the layer;
            // downhill cohesion raises the passive one by the same term. Example c 1, k 0.333:
            // −1.155 per unit depth, and −3.46 over 3 m.
            yi = 0;
            for (int i = 0; i < StratiMonte.Count; i++)
            {
                stm = StratiMonte[i];
                if (stm.y >= FH) break;
                if (stm.y + stm.s >= FH) Ver = FH - stm.y;
                else Ver = stm.s;
                yi += Ver;
                if (stm.c != 0)
                {
                    delta = stm.delta * Math.PI / 180.0;
                    sqrtk = Math.Sqrt(stm.k);
                    if (FTipo == 2 && Fase == 2)
                    {
                        if (stm.y < FDH + Ft && stm.y + Ver > FDH + Ft)
                            Ver = stm.y + Ver - (FDH + Ft);
                        else if (stm.y + stm.s < FDH + Ft) continue;
                    }
                    Yi = -2 * stm.c * Ver * sqrtk;
                    stm.Spic = Yi;
                    // The arm from the toe is FH minus the depth reached plus half the part. In
                    // staged phase 2 the depth is advanced before the part is trimmed.
                    Ori = FH - yi + Ver / 2;
                    Spic += Yi;
                    Lanc += Yi * Ori;
                    Orx = Yi * Math.Sin(beta - delta);
                    Vrx = Yi * Math.Cos(beta - delta);
                    FOrcm += Orx; stm.Oric = Orx;
                    FVecm += Vrx;
                    stm.pc = -2 * stm.c * Math.Sqrt(stm.k);
                }
            }
            FSpicm = Spic;
            if (FSpicm != 0) FLancm = Lanc / FSpicm;
            /// lato valle
            Spic = 0; Lanc = 0; Orx = 0; Vrx = 0; yi = 0;
            for (int i = 0; i < StratiValle.Count; i++)
            {
                stm = StratiValle[i];
                if (stm.y >= FH) break;
                if (stm.y + stm.s >= FH) Ver = FH - stm.y;
                else Ver = stm.s;
                yi += Ver;
                if (stm.c != 0)
                {
                    delta = stm.delta * Math.PI / 180.0;
                    sqrtk = Math.Sqrt(stm.k);
                    if (FTipo == 2 && Fase == 2)
                    {
                        if (stm.y < FDH + Ft && stm.y + Ver > FDH + Ft)
                            Ver = stm.y + Ver - (FDH + Ft);
                        else if (stm.y + stm.s < FDH + Ft) continue;
                    }
                    Yi = 2 * stm.c * Ver * sqrtk;
                    Ori = FH - FDH - yi + Ver / 2;
                    Spic += Yi;
                    Lanc += Yi * Ori;
                    Orx = Yi * Math.Sin(beta - delta);
                    Vrx = Yi * Math.Cos(beta - delta);
                    FOrcv += Orx; stm.Oric = Orx;
                    FVecv += Vrx;
                    // Only uphill layers store their cohesion thrust in Spic; both sides store pc
                    // and Oric.
                    stm.pc = 2 * stm.c * Math.Sqrt(stm.k);
                }
            }
            FSpicv = Spic;
            if (FSpicv != 0) FLancv = Lanc / FSpicv;
            return 1;
        }

        
        /// calcolo la stab globale
        private void StabilitaGlobale()
        {
            addLog(" StabilitaGlobale()");
            double kMin, d = 0;
            double x0, y0;
            // The grid of trial centres starts at the toe abscissa 0 and at the head level FH.
            double oss = 0.0;  //workaround colonna
            x0 = 0.0 + oss;    //al piede della parete
            y0 = FH;    //alla quota della testa della parete
            // Step between centres. Centre 6·(i − 1) + (j − 1) lies at x = −(i − 1)·0.77 and y =
            // FH + (j − 1)·0.77. For i 2 and j 3 that is index 8, at (−0.77, FH + 1.54).
            double t = 0.77;   //distanza di un minimo di una diagonale
            for (int i = 1; i <= 6; i++)
            {
                for (int j = 1; j <= 6; j++)
                {
                    xc[6 * (i - 1) + j - 1] = x0 - (i - 1) * t;
                    yc[6 * (i - 1) + j - 1] = y0 + (j - 1) * t;
                }
            }
            /// calcola tutti i cerchi per trovare quello più basso
            for (int i = 1; i <= 36; i++)
            {
                // Each circle starts from cleared slices and curve points, so after the loop the
                // slice list belongs to the last circle.
                ResetCerchio();
                CalcolaCerchio(i - 1);
            }
            /// trova il minimo
            kMin = 1000;
            // Smallest safety factor among the 36. If every value is 1000 or more, indexCMin keeps
            // its previous value.
            for (int i = 1; i <= 36; i++)
            {
                if (eta[i - 1] < kMin)
                {
                    kMin = eta[i - 1];
                    indexCMin = i - 1;
                }
            }
            addLog("  etaMin=" + kMin.ToString("0.##"));
            // Recomputes the critical circle so that Strisce ends up holding its slices.
            ResetCerchio();
            CalcolaCerchio(indexCMin);
        }
        /// azzera l'algoritmo di riempimento delle strisce
        private void ResetCerchio()
        {
            int i;
            int nb = 100;
            Strisce.Clear();
            // Clears the 101 circle points and the first 50 curve points.
            for (i = 1; i <= nb + 1; i++)
            {
                xcerchio[i - 1] = ycerchio[i - 1] = 0;
            }
            for (i = 1; i <= 50; i++)
            {
                xcurva[i - 1] = ycurva[i - 1] = 0;
            }
        }
        /// azzera i dati della stris
        private void ResetCarStriscia()
        {
            // Clears the first six entries of the three slice-part arrays.
            int i, nr;
            nr = 6;
            for (i = 1; i <= nr; i++)
            {
                yte[i - 1] = Area[i - 1] = AreaF[i - 1] = 0;
            }
        }
        private void CalcolaCerchio(int index)
        { }


        /// calcola la spintas sismica dopo aver assegnato l'accelerazione gi a cluto sismico Fs
        private int CalcolaSpintaSisma()
        {
            addLog("   CalcolaSpintaSisma()");
            double beta, alfa, csi;
            double fi, delta, S, S2, s2x;
            double Spit = 0, sqord;
            int nrg;
            double yer = 0; FDelta = 0; FDeltasm = 0; FLansm = 0;
            // alfa comes from Fs. beta adds it to the uphill slope, and csi is the wall angle
            // rotated by alfa.
            alfa = Math.Atan((Fs - 2) / 100.0);
            beta = FEpsm * Math.PI / 180.0 + alfa;
            for (nrg = 0; nrg < StratiMonte.Count; nrg++)
            {
                strato = StratiMonte[nrg];
                sqord = 0;
                csi = Math.PI / 2.0 - alfa;
                fi = strato.fi * Math.PI / 180.0;
                // The rotated slope must not exceed the friction angle, or the root term would be
                // negative.
                if (beta > fi) SetError("Err_CoeffCoulombSisma");
                delta = strato.delta * Math.PI / 180.0;
                S2 = Math.Pow((Math.Sin(csi + fi)), 2);
                s2x = Math.Pow((Math.Sin(csi)), 2) * Math.Sin(csi - delta);
                S = Math.Sqrt(Math.Sin(fi + delta) * Math.Sin(fi - beta) / Math.Sin(csi - delta) / Math.Sin(csi + beta));
                // Seismic Coulomb coefficient with the rotated angles. sqord with a zero base
                // angle reduces to cos alfa.
                double k = S2 / s2x / Math.Pow((1.0 + S), 2);
                sqord = Math.Pow(Math.Cos(sqord + alfa), 2) / Math.Pow(Math.Cos(sqord), 2) / Math.Cos(alfa);
                // Rescales the layer's static thrust (soil + cohesion + load) from k to the
                // seismic coefficient and keeps the increment. This runs in the first
                // CalcolaSpinte call after ResetCalcolo, so layers below the exposed height still
                // hold zero thrusts and add nothing.
                Spit = (strato.Spit + strato.Spic + strato.Spiq) / strato.k * k * sqord;
                FDelta += Spit - (strato.Spit + strato.Spic + strato.Spiq);
            }
            // The increment acts at two thirds of FH from the toe; in the t = 0 call that is two
            // thirds of the exposed height.
            FLan1 = 2.0 * FH / 3.0;
            FSspit = Spit;
            // FSFW joins the increment with arm yer, which is 0 here.
            FDeltasm = FDelta + FSFW;
            if (FDeltasm != 0)
                FLansm = (FDelta * FLan1 + FSFW * yer) / FDeltasm;
            else FLansm = 0;
            return 1;
        }
        private int CalcolaCarichiSismaOrd2003()
        {
            int n;
            StratoTerreno str;
            double Spiq = 0, ks;
            double beta, csi, yi;
            csi = Math.PI / 2.0;
            if (FQm != 0)
            {
                double eps = FEpsm * Math.PI / 180.0;
                for (n = 0; n < StratiMonte.Count; n++)
                {
                    str = StratiMonte[n];
                    if (str.y >= FH) break;
                    if (str.y + str.s >= FH) yi = FH - str.y;
                    else yi = str.s;
                    // Same load factor 1/cos eps as the static case, now with the seismic
                    // coefficient ks; the result is added to SpiqSisma.
                    beta = Math.Sin(csi) / Math.Sin(csi + eps);
                    if (FTipo == 2 && Fase == 2)
                    {
                        if (str.y < FDH + Ft && str.y + yi > FDH + Ft)
                            yi = str.y + yi - (FDH + Ft);
                        else if (str.y + str.s < FDH + Ft) continue;
                    }
                    ks = str.ks;
                    Spiq = FQm * beta * yi * ks;
                    str.SpiqSisma = str.SpiqSisma + Spiq;
                }
            }
            return 1;
        }
        private int CalcolaSpintaTerrSismaOrd2003()
        {
            // Seismic counterpart of the uphill soil thrust. It uses the same equivalent-height
            // scheme, with ks for the dry part and ksw in the submerged part, and overwrites
            // SpitSisma of each layer it reaches.
            int ns;
            StratoTerreno st = null, stp = null;
            double hwg, yi;
            double SpitSisma;
            double hp1, dp, dpp;
            hp1 = dp = dpp = 0;
            for (ns = 0; ns < StratiMonte.Count; ns++)
            {
                st = StratiMonte[ns];
                if (ns > 0) stp = StratiMonte[ns - 1];
                if (st.y >= FH) break;
                if (st.y + st.s >= FH) yi = FH - st.y;
                else yi = st.s;
                if (ns != 0)
                {
                    if (FlagFalda == 1)
                    {
                        if (FHwm > stp.y && FHwm < stp.y + dp)
                        {
                            hwg = (dpp - 1) / (st.gamma - 1) * (hp1 + (stp.y + dp - FHwm));
                        }
                        else if (Math.Abs(FHwm - (stp.y + dp)) < 0.001)
                        {
                            hwg = (dpp) / (st.gamma - 1) * (hp1 + dp);
                        }
                        else
                        {
                            hwg = dpp / st.gamma * (hp1 + dp);
                        }
                    }
                    else hwg = dpp / st.gamma * (hp1 + dp);
                }
                else hwg = 0;
                //===
                if (FlagFalda == 1 && FHwm > st.y && FHwm < st.y + yi)
                {
                    if (FHwm - st.y > 0)
                        SpitSisma = 0.5 * st.gamma * Math.Pow(FHwm - st.y, 2) * st.ks * (1.0 + 2 * hwg / (FHwm - st.y));
                    else
                        SpitSisma = 0;
                    //parte sotto falda
                    hp1 = hwg;
                    hwg = st.gamma / (st.gamma - 1) * (FHwm - st.y + hp1);
                    if (yi - (FHwm - st.y) == 0)
                        SpitSisma = SpitSisma + 0;
                    else
                        SpitSisma = SpitSisma + 0.5 * (st.gamma - 1) * Math.Pow(yi - (FHwm - st.y), 2) * (st.ksw + st.ks * 2 * hwg / (yi - (FHwm - st.y)));

                    st.SpitSisma = SpitSisma;
                    hp1 = hwg;
                }
                else if (FlagFalda == 1 && st.y >= FHwm)
                {
                    if (yi > 0) SpitSisma = 0.5 * (st.gamma - 1.0) * Math.Pow(yi, 2) * st.ksw * (1.0 + 2 * hwg / yi);
                    else SpitSisma = 0;
                    st.SpitSisma = SpitSisma;
                    hp1 = hwg;
                }
                else
                {
                    if (yi > 0) SpitSisma = 0.5 * st.gamma * Math.Pow(yi, 2) * st.ks * (1.0 + 2 * hwg / yi);
                    else SpitSisma = 0;
                    st.SpitSisma = SpitSisma;
                    hp1 = hwg;
                }
                hp1 = hwg; dp = yi;
                dpp = st.gamma;
            }
            return 1;
        }
        private int CalcolaCoesioneSismaOrd2003()
        {
            // Seismic cohesion term −2·c·√ks·thickness per layer. The running sum Spicx stays 0,
            // so each layer keeps only its own term.
            int ns;
            double sqrtk, Sin, Spicx;
            double Yi = 0;
            StratoTerreno stm;
            /// lato monte
            Spicx = 0;
            for (ns = 0; ns < StratiMonte.Count; ns++)
            {
                stm = StratiMonte[ns];
                if (stm.y >= FH) break;
                if (stm.y + stm.s >= FH) Sin = FH - stm.y;
                else Sin = stm.s;
                if (stm.c != 0)
                {
                    sqrtk = Math.Sqrt(stm.ks);
                    if (FTipo == 2 && Fase == 2)
                    {
                        if (stm.y < FDH + Ft && stm.y + Sin > FDH + Ft)
                            Sin = stm.y + Sin - (FDH + Ft);
                        else if (stm.y + stm.s < FDH + Ft) continue;
                    }
                    Yi = -2 * stm.c * Sin * sqrtk;
                    stm.SpicSisma = Spicx + Yi;
                }
            }
            return 1;
        }
        /// calcola la spinta sismica anche nel caso di falda
        private int CalcolaSpintaSismaOrd2003()
        {
            addLog("   CalcolaSpintaSismaOrd2003()");
            double beta, alfa, csi;
            double fi, delta, eps, S, S2;
            double Spit = 0;
            int nrg;
            double SpitO = 0;
            FDelta = 0; FDeltasm = 0; FLansm = 0; csi = Math.PI / 2.0;

            /// accelerazioni verticali
            Kv = CoeffKv * Kh;
            // Example Kh 0.1 with CoeffKv 0.5: Kv is 0.05 and the angle is atan(0.1/1.05) ≈ 5.44
            // degrees, which is added to the slope in beta.
            double angoloT = Math.Atan(Kh / (1 + Kv));
            eps = FEpsm * Math.PI / 180.0;
            beta = eps + angoloT;
            double delw;
            for (nrg = 0; nrg < StratiMonte.Count; nrg++)
            {
                strato = StratiMonte[nrg];
                if (strato.y >= FH) break;
                if (strato.y + strato.s >= FH) delw = FH - strato.y;
                else delw = strato.s;
                Spit = 0;
                alfa = Math.PI / 2.0 - angoloT;
                fi = strato.fi * Math.PI / 180.0;
                if (beta > fi) SetError("Err_CoeffCoulombSisma");
                delta = strato.delta * Math.PI / 180.0;

                double sinAngComp = Math.Pow((Math.Sin(alfa + fi)), 2);
                S2 = Math.Cos(angoloT) * Math.Pow((Math.Sin(csi)), 2) * Math.Sin(alfa - delta);
                S = Math.Sqrt(Math.Sin(fi + delta) * Math.Sin(fi - beta) / Math.Sin(alfa - delta) / Math.Sin(csi + eps));
                // Seismic active coefficient, with the wall angle reduced by the seismic angle and
                // multiplied by (1 + Kv); it is stored in ks.
                double k = sinAngComp / S2 / Math.Pow((1.0 + S), 2) * (1 + Kv);  //coefficiente di spinta attiva in condizioni sismiche
                strato.ks = k;
                if (FlagFalda > 0 && FHwm < strato.y + delw)
                {
                    // Under water the angle uses γ/(γ − 1): γ 2.0 gives atan(2·0.1/1.05) ≈ 10.8
                    // degrees, and the resulting coefficient goes to ksw.
                    double thetal = Math.Atan(strato.gamma / (strato.gamma - 1) * Kh / (1 + Kv));
                    double alfal = csi - thetal;
                    double betal = eps + thetal;
                    sinAngComp = Math.Pow((Math.Sin(alfal + fi)), 2);
                    S2 = Math.Cos(thetal) * Math.Pow((Math.Sin(csi)), 2) * Math.Sin(alfal - delta);
                    S = Math.Sqrt(Math.Sin(fi + delta) * Math.Sin(fi - betal) / Math.Sin(alfal - delta) / Math.Sin(csi + eps));
                    double kw = sinAngComp / S2 / Math.Pow((1.0 + S), 2) * (1 + Kv);  //coefficiente di spinta sotto falda
                    strato.ksw = kw;
                }
                // All three seismic helpers run over every layer on each pass of this loop, using
                // the coefficients set so far.
                CalcolaSpintaTerrSismaOrd2003();
                CalcolaCarichiSismaOrd2003();
                CalcolaCoesioneSismaOrd2003();
                SpitO += strato.SpitSisma + strato.SpicSisma + strato.SpiqSisma;
                FDelta += SpitO - (strato.Spit + strato.Spic + strato.Spiq);
            }
            // FSspit holds the summed seismic thrust, and FDeltasm the increment that
            // CalcolaCombinazione copies into FSisma.
            FSspit = SpitO;
            FDeltasm = FDelta;
            return 1;
        }

                
        /// Per ogni quota le pressioni sono riferite al centro della parete
        private void GetPressioni(double z)
        {
            // Clips the uphill and downhill values at zero, so FPressM and FPressV are never
            // negative.
            double p = 0, p2 = 0;
            FPressM = FPressV = FPressM2 = FPressV2 = 0;
            GetPressioneMonte(z, out p, out p2);
            if (p < 0.0)
                FPressM = 00;
            else
                FPressM = p;
            if (p2 < 0.0)
                FPressM2 = 00;
            else
                FPressM2 = p2;
            GetPressioneValle(z, out p, out p2);
            if (p < 0.0)
                FPressV = 00;
            else
                FPressV = p;
            if (p2 < 0.0)
                FPressV2 = 00;
            else
                FPressV2 = p2;
        }
        /// dato l'ordinata y sulla parete calcola la pressione del lato monte;
        /// p è la pressione riferita al centro e dovuta al terreno+corpo verticale;
        /// p2 è la pressione prodotta dalla parete
        private void GetPressioneMonte(double y, out double p, out double p2)
        {
            int i;
            double hp, dp = 0, dpp = 0, hwg, sqord;
            StratoTerreno st = null, stp = null;
            // asisma is twice the mean seismic pressure over the exposed height, the peak of a
            // triangle whose area is FSisma.
            double asisma = FSisma / FDH * 2;
            double tmp;
            p = p2 = hwg = 0;
            // Finds the layer that holds y; a depth below every layer leaves st on the last one.
            for (i = 1; i <= StratiMonte.Count; i++)
            {
                st = StratiMonte[i - 1];
                if (y >= st.y && y < st.y + st.s) break;
            }
            if (i > 1) stp = StratiMonte[i - 2];
            // hp is the layer thickness, cut at the toe.
            if (st.y + st.s >= FH) hp = FH - st.y;
            else hp = st.s;
            tmp = y - st.y;
            sqord = 0;
            if (FlagFalda == 1 && FHwm < FH && FHwm > st.y && FHwm < st.y + hp)
            {
                // Water table inside this layer. Above it, the pressure grows linearly from the
                // previous layer's bottom value to PressAcquaM. Below it, the pressure grows from
                // PressAcquaM to pt, and the water pressure pw is added pro rata.
                if (y >= st.y && y <= FHwm)
                {
                    dpp = PressAcquaM;
                    if (i == 1)
                        dp = 0;
                    else
                        dp = stp.pt;
                    if (FHwm - st.y == 0)
                        sqord = 0;
                    else
                        sqord = dp + (dpp - dp) / (FHwm - st.y) * tmp;
                    p = (sqord + st.pc + st.pq) * Math.Cos(st.delta * Math.PI / 180.0);
                }
                else
                {
                    tmp = y - FHwm;
                    dp = PressAcquaM;
                    dpp = st.pt;
                    if (st.y + hp - FHwm < 0.0001)
                    {
                        sqord = dpp;
                        hwg = st.pw;
                    }
                    else
                    {
                        sqord = dp + (dpp - dp) / (st.y + hp - FHwm) * tmp;
                        hwg = st.pw / (st.y + hp - FHwm) * tmp;
                    }
                    p = hwg + (sqord + st.pc + st.pq) * Math.Cos(st.delta * Math.PI / 180.0);
                }
            }
            else
            {
                // No table in the layer: the pressure is linear between ps at the top and pt at
                // the bottom. Example ps 1.8, pt 4.2, hp 4, one unit into the layer: 2.4. Water
                // below the table adds (y − FHwm) with unit weight 1, and the soil, cohesion and
                // load terms are multiplied by cos delta.
                if (i == 1)
                {
                    dp = 0;
                    dpp = st.pt;
                }
                else if (i > 1)
                {
                    dp = st.ps;
                    dpp = st.pt;
                }
                if (hp != 0)
                    sqord = dp + (dpp - dp) / hp * tmp;
                else
                    sqord = 0;

                if (FlagFalda == 1 && y > FHwm) hwg = (y - FHwm) * 1.0;
                else hwg = 0;
                p = hwg + (sqord + st.pc + st.pq) * Math.Cos(st.delta * Math.PI / 180.0);
            }
            /// aggiunta la spinta del sisma
            if (NormaSisma == 0 && Fs > 0 && y <= FDH)
                p += asisma / FDH * (FDH - y);
            // Seismic pressure over the exposed height. NormaSisma 0 gives a triangle from asisma
            // at the head to zero at FDH; NormaSisma 1 gives one from zero at the head to asisma
            // at FDH. Both integrate to FSisma.
            if (NormaSisma == 1 && Kh > 0 && y <= FDH)
                p += asisma / FDH * (y);
            // At a layer top (within 0.001), p2 keeps the value of the layer below and p takes the
            // previous layer's bottom value, giving the two sides of the jump.
            if (Math.Abs(y - st.y) < 0.001)
            {
                p2 = p;
                if (i > 1)
                {
                    p = hwg + (stp.pt + stp.pc + stp.pq) * Math.Cos(stp.delta * Math.PI / 180.0);
                }
            }
            else p2 = p;
        }

        /// dato l'ordinata y sulla parete calcola la pressione (valle)
        private void GetPressioneValle(double y, out double p, out double p2)
        {
            int i;
            double hp, dp = 0, dpp = 0, hwg, sqord;
            StratoTerreno st = null, stp = null;
            p = p2 = hwg = 0;
            // Zero above the excavation level.
            if (y < FDH) return;
            for (i = 1; i <= StratiValle.Count; i++)
            {
                st = StratiValle[i - 1];
                if (y >= st.y && y < st.y + st.s) break;
            }
            if (i > 1) stp = StratiValle[i - 2];
            if (st.y + st.s >= FH) hp = FH - st.y;
            else hp = st.s;
            // Same scheme as the uphill lookup, with the table at FHwv + FDH and no seismic term.
            // At a boundary, the previous-layer value leaves out water.
            if (FlagFalda == 1 && FHwv + FDH < FH && FHwv + FDH > st.y && FHwv + FDH < st.y + hp)
            {
                if (y <= FHwv + FDH)
                {
                    dpp = PressAcquaV;
                    if (i == 1) dp = 0;
                    else dp = st.ps;
                    if (FHwv + FDH - st.y == 0)
                        sqord = 0;
                    else
                        sqord = dp + (dpp - dp) / (FHwv + FDH - st.y) * (y - st.y);
                    p = (sqord + st.pc + st.pq) * Math.Cos(st.delta * Math.PI / 180.0);
                }
                else
                {
                    dp = PressAcquaV;
                    dpp = st.pt;
                    if (st.y + hp - (FHwv + FDH) < 0.0001)
                    {
                        sqord = dpp;
                        hwg = st.pw;
                    }
                    else
                    {
                        sqord = dp + (dpp - dp) / (st.y + hp - (FHwv + FDH)) * (y - (FHwv + FDH));
                        hwg = st.pw / (st.y + hp - (FHwv + FDH)) * ((y - (FHwv + FDH)));
                    }
                    p = hwg + (sqord + st.pc + st.pq) * Math.Cos(st.delta * Math.PI / 180.0);
                }
            }
            else
            {
                if (i == 1)
                {
                    dp = 0;
                    dpp = st.pt;
                }
                else if (i > 1)
                {
                    dp = st.ps;
                    dpp = st.pt;
                }
                if (hp != 0)
                    sqord = dp + (dpp - dp) / hp * (y - st.y);
                else
                    sqord = 0;
                if (FlagFalda == 1 && y > FHwv + FDH) hwg = (y - (FHwv + FDH)) * 1.0;
                else hwg = 0;
                p = hwg + (sqord + st.pc + st.pq) * Math.Cos(st.delta * Math.PI / 180.0);
            }
            if (Math.Abs(y - st.y) < 0.001)
            {
                p2 = p;
                if (i > 1)
                {
                    p = (stp.pt + stp.pc + stp.pq) * Math.Cos(stp.delta * Math.PI / 180.0);
                }
            }
            else p2 = p;
        }
        /// verifiche agli SLE e SLU
        private void GetVerifiche(double z)
        {
            double Afc, Afs;
            sezStructCA sez;
            /// sistemo l'area
            if (Fzetasez2 == 0)
            {
                // Bar area is n·π·(d/10)²/4, so fifteen 20 mm bars give about 47.1. Arrangement 2
                // applies below Fzetasez2.
                Afc = FNFerri1 * Math.Pow(FDiam1 / 10.0, 2) / 4.0 * Math.PI;
            }
            else if (Fzetasez2 != 0 && z <= Fzetasez2)
            {
                Afc = FNFerri1 * Math.Pow(FDiam1 / 10.0, 2) / 4.0 * Math.PI;
            }

            else
            {
                Afc = FNFerri2 * Math.Pow(FDiam2 / 10.0, 2) / 4.0 * Math.PI;
            }
            /// sistemo l'area per il microplo
            if (FSezione == 0)
            {
                // Rectangular strips get equal tension and compression steel. Circular piles are
                // checked as a square of side D·100 with tension steel only, and FAfc is 0 for
                // them.
                sez = new sezRettCA("?", 100.0, Fspessore * 100.0);
                sez.setAfTesa(Afc);
                sez.setAfCompressa(Afc);
            }
            else
            {
                sez = new sezRettCA("?", FDiaPali * 100, FDiaPali * 100);
                sez.setAfTesa(Afc);

            }
            sezStructCA.coeff_n = FCoeffN; //coeff di omog.
            /// ricalcolo le sollecitazioni
            GetSollecitazioni(FH - z);  //ok
            // Forces at the beam coordinate for depth z, scaled by 100000 for M and 1000 for N and
            // T; the moment sign is dropped.
            double M = Math.Abs(FMom * 100000.0); //conv in dan-mm
            double N = FN * 1000;
            double T = FTaglio * 1000;
            /// area ferri tesi
            FAf = Afc;
            if (FSezione == 0)
            {
                FAfc = Afc;
            }
            else
            {
                FAfc = 0;
            }
            if (Fzetasez2 == 0 || (Fzetasez2 != 0 && z <= Fzetasez2))
            {
                // Stirrup legs per metre from the pitch, truncated: pitch 20 gives 5, and five 8
                // mm legs give about 2.51.
                FNferrist1 = (int)(100.0 / FpassoStaffe1);
                Afs = FNferrist1 * Math.Pow((double)FDiamStaffe1 / 10.0, 2.0d) / 4.0 * Math.PI;
            }
            else
            {
                FNferrist2 = (int)(100.0 / FpassoStaffe2);
                Afs = FNferrist2 * Math.Pow((double)FDiamStaffe2 / 10.0, 2.0d) / 4.0 * Math.PI;
            }
            FAfstaffe = Afs;
            if (VerificheMetodo == 0)
            {
                Fsigmac = 0;
                Fsigmaf = 0;
                // Stress checks by case: nothing when both M and N are nearly zero, axial formulas
                // for N alone with the neutral axis set to 10000, pure bending formulas for M
                // alone, and combined formulas otherwise.
                if (Math.Abs(M) < 0.00001 && Math.Abs(N) < 0.00001) return;
                else if (Math.Abs(M) < 0.00001 && Math.Abs(N) > 0.00001)
                {
                    double x0 = 10000;
                    Fxc = x0;
                    Fsigmac = sez.GetNSigmaC(N);
                    Fsigmaf = sez.GetNSigmaF(N);
                }
                else if (Math.Abs(M) > 0.00001 && Math.Abs(N) < 0.00001)
                {
                    double x0 = sez.GetFlsRXc();
                    Fxc = x0;

                    Fsigmac = sez.GetFlsRSigmaC(M);
                    if (FSezione == 0)
                        Fsigmaf = sez.GetFlsRSigmaFt(M);
                    else
                        Fsigmaf = sez.GetFlsRSigmaFc(M);
                }
                else
                {
                    double x = sez.GetPFlsRXc(M, N);
                    Fxc = x;
                    Fsigmac = sez.GetPFlsRSigmaC(M, N, x, 0); //ok
                    if (Afc > 0)
                    {
                        if (FSezione == 0) Fsigmaf = sez.GetPFlsRSigmaF(M, N, x, Fspessore * 100 - FCopr);
                        else Fsigmaf = sez.GetPFlsRSigmaF(M, N, x, FDiaPali * 100 - FCopr);
                    }
                    else Fsigmaf = 0;
                }
                /// calcola per il taglio
                if (FSezione == 0) Ftau = T / (0.85 * 100.0 * (Fspessore * 100.0 - FCopr));
                else Ftau = T / ((Math.Pow(0.85 * (FDiaPali * 100 - FCopr) / 2, 2)) * Math.PI);
                if (FSezione == 0) Fsigmastaffe = T * 100.0 / (3 * Afs * 0.9 * (Fspessore * 100.0 - FCopr));
                else Fsigmastaffe = T * 100.0 / (2 * Afs * 0.9 * (FDiaPali * 100.0 - FCopr));
            }
            ///verifiche SLU
            else if (VerificheMetodo == 1 && condizioneSL == 0)
            {
                if (Math.Abs(M) < 0.00001 && Math.Abs(N) < 0.00001)
                {
                    return;
                }
                else
                {
                    // SetError throws when the tension steel area is zero.
                    if (Afc == 0) SetError("Attenzione: Af=0");
                    if (Math.Abs(M) > 0.00001 && Math.Abs(N) < 0.00001)
                    {
                        sez.SLU(0, 0, M);
                        FMu = sez.Mu[0];
                        FNu = sez.Nu[0];
                        FK = sez.Ks[0];
                    }
                    else if (Math.Abs(M) < 0.00001 && Math.Abs(N) > 0.00001)
                    {
                        sez.SLU(N, 0, 0);
                        FMu = sez.Mu[0];
                        FNu = sez.Nu[0];
                        FK = sez.Ks[0];
                    }
                    else
                    {
                        sez.SLU(N, 0, M);
                        FMu = sez.Mu[sez.ver_coeffmin];
                        FNu = sez.Nu[sez.ver_coeffmin];
                        FK = sez.Ks[sez.ver_coeffmin];
                    }
                    // Bending passes when FK reaches Klim.
                    if (FK < Klim) VerificaFless = 0;
                    else VerificaFless = 1;
                    double fctdk = Convert.ToDouble(matCls.get("fctd", 0d));
                    double bw;
                    double d;
                    double fcdk = Convert.ToDouble(matCls.get("fcd", 0d));
                    if (FSezione == 0)
                    {
                        bw = 100.0;
                        d = Fspessore * 100 - FCopr;
                    }
                    else
                    {
                        bw = FDiaPali * 100d;
                        d = FDiaPali * 100 - FCopr;
                    }
                    double alphaC = 1;
                    // Shear: beyond 0.30·fcd·bw·d an error is thrown. Otherwise the section passes
                    // when |T| is within the concrete share 0.6·fctd·bw·d plus the stirrup share
                    // Afs·fyd·0.9·d/100.
                    double V1 = 0.30 * fcdk * bw * d;   //svolta dello sfbiellamento cls
                    if (T > V1) SetError("Tmax>0.30*fcd*b*d");
                    FVcu = 0.6 * fctdk * bw * d * alphaC;

                    double Asw = Convert.ToDouble(matFeB.get("fyd", 0d));
                    FVsu = Afs * Asw * 0.9 * (d) / 100; //tiro staffe all'interno del microplo
                    if (Math.Abs(T) > FVcu + FVsu) VerificaTaglio = 0;
                    else VerificaTaglio = 1;
                }
            }
            ///verifiche tensionali agli SLE
            if (VerificheMetodo == 1 && condizioneSL > 0)
            {
                // Service-state stresses under the ultimate method, with the same cases as the
                // allowable-stress branch but without shear.
                Fsigmac = 0;
                Fsigmaf = 0;
                if (Math.Abs(M) < 0.00001 && Math.Abs(N) < 0.00001)
                {
                    return;
                }
                else if (Math.Abs(M) < 0.00001 && Math.Abs(N) > 0.00001)
                {
                    double x0 = 10000;
                    Fxc = x0;
                    Fsigmac = sez.GetNSigmaC(N);
                    Fsigmaf = sez.GetNSigmaF(N);
                    return;
                }
                else if (Math.Abs(M) > 0.00001 && Math.Abs(N) < 0.00001)
                {
                    double x0 = sez.GetFlsRXc();
                    Fxc = x0;
                    Fsigmac = sez.GetFlsRSigmaC(M);
                    if (FSezione == 0) Fsigmaf = sez.GetFlsRSigmaFt(M);
                    else Fsigmaf = sez.GetFlsRSigmaFc(M);
                    return;
                }
                else
                {
                    double x = sez.GetPFlsRXc(M, N);
                    Fxc = x;
                    Fsigmac = sez.GetPFlsRSigmaC(M, N, x, 0); //ok
                    if (Afc > 0)
                    {
                        if (FSezione == 0) Fsigmaf = sez.GetPFlsRSigmaF(M, N, x, Fspessore * 100 - FCopr);
                        else Fsigmaf = sez.GetPFlsRSigmaF(M, N, x, FDiaPali * 100 - FCopr);
                    }
                    else Fsigmaf = 0;
                }
            }
        }
        /// calcola le sollecitazzioni in z a partire dai valori calcolati di F
        private void GetSollecitazioni(double z)
        {
            double A, k = 1;
            FMom = FTaglio = FN = 0;
            if (FSezione == 1)      //nel caso del microplo la sezione viene calcolata per metro di parete
                k = FLunghezza / FNumPali;
            // A is the pile area, or the strip area per metre. k turns per-metre forces into
            // per-pile ones; for example, L 10 with 17 piles gives k ≈ 0.588.
            if (FSezione == 1)
                A = Math.Pow(FDiaPali / 2, 2) * Math.PI;
            else
                A = 1.0 * Fspessore;        //sezione per metro di parete
            // Axial force at z, measured up from the toe: self weight of the part above plus the
            // head load, plus the vertical anchor component once the section is below the anchor.
            // Example FH 10, FHtir 2: z 9 is 1 below the head and above the anchor, so FZv is left
            // out.
            if (FH - z < FHtir)
                FN = A * (FH - z) * Fgammacls + FFv; //peso proprio
            else
                FN = A * (FH - z) * Fgammacls + FZv + FFv; //peso proprio
            // Finds the bar that spans z and reads moment and shear at the local distance z − y1;
            // at a shared end the later bar wins.
            for (int i = 1; i <= struct2D.GetNumAste(); i++)
            {
                struct2D.GetGeometriaAsta(i);
                if (z >= struct2D.y1 && z <= struct2D.y2)
                {
                    FMom = struct2D.GetMomentoAsta(i, z - struct2D.y1) * k;           //kNm
                    FTaglio = struct2D.GetTaglioAsta(i, z - struct2D.y1) * k;         //kN
                }
            }
        }
        //METODO CHE SERVE AD EVIDENZIARE UN DIAGRAMMA NEGATIVO, SE PRESENTE
        private double CalcolaDiagrammaNegM(double t, double ys, double yi)
        {
            // Looks for a sign change of the uphill pressure between ys and yi, using the value
            // just below ys and just above yi. It bisects on the sign of p(ys)·p(mid) and returns
            // the crossing depth. It returns −1 when both ends are negative and 0 when there is no
            // sign change.
            int n = 100;
            int i;
            double up = 0, di = 0, up2 = 0, di2 = 0;
            double ysC = ys, yiC = yi;
            GetPressioneMonte(ysC, out up, out up2);
            GetPressioneMonte(yiC, out di, out di2);
            if (up2 * di < 0)
            {
                double csi, eta;
                double by = (ysC + yiC) / 2.0;
                for (i = 0; i <= n; i++)
                {
                    GetPressioneMonte(ysC, out up, out up2);
                    GetPressioneMonte(by, out di, out di2);
                    csi = up2 * di;
                    if (csi == 0)
                    {
                        break;
                    }
                    else
                    {
                        if (csi < 0) yiC = by;
                        else if (csi > 0) ysC = by;
                    }
                    // Stops when the midpoint moves by less than 1e-7 in relative terms, or after
                    // 101 steps.
                    eta = (ysC + yiC) / 2.0;
                    if (eta == 0 || Math.Abs((eta - by) / eta) * 100.0 < 0.00001)
                    {
                        break;
                    }
                    by = eta;
                }
                return (ysC + yiC) / 2.0;
            }
            else if (up2 < 0 && di < 0) return -1; //error
            return 0;
        }
        /// calcola la spinta neg e il braccio tramite Simpson
        private void CalcolaSpNegM(double t, double ho, double yneg, out double mspneg, out double mlneg)
        {
            // Simpson's rule with ten intervals of yneg/10. Samples run from ho + 0.9·yneg up to
            // ho with weights 4, 2, …, 4, and weight 1 at ho, where the value just below the
            // boundary is used. The sample at ho + yneg is left out because the pressure there is
            // zero. mspneg = Σ·(yneg/10)/3 = Σ·yneg/30, and csp/D is the pressure-weighted mean of
            // the fractions i/10.
            int n = 10;
            int i;
            double up2 = 0;
            double up = 0;
            double D = 0;
            double k;
            double ksp = 0, csp = 0;
            for (i = 1; i <= n; i++)
            {
                GetPressioneMonte(ho + (1.0 - i / 10.0) * yneg, out up, out up2);
                if (i == 10) k = 1.0;
                else if (i % 2 == 0) k = 2.0;
                else k = 4.0;
                if (i == 10)
                {
                    ksp += k * up2; csp += i / 10.0 * up2; D += up2;
                }
                else
                {
                    ksp += k * up; csp += i / 10.0 * up; D += up;
                }
            }
            mspneg = ksp * yneg / 30.0;
            mlneg = FDH + t - ho + (yneg * (1.0 - csp / D));
        }
        /// trova il numero e il diam dei ferri
        private bool GetNumFerri(double Afmin, ref int nfSel, ref int dSel)
        {       //A min del componente
            // Tries diameters 16 to 32 mm in steps of 2 and bar counts up to a spacing limit. It
            // picks the smallest diameter with a count whose area lies between Afmin and Afmin +
            // 1. Every candidate bar has at least 2.01 of area, so at most one count per diameter
            // fits that window.
            double d, n, A;
            /// prova tutti i diametri
            dSel = 32;
            // Defaults: 32 mm with 15 bars for a strip, or int(π·D·100/6.4) bars around a pile.
            if (FSezione == 0)
                nfSel = 15;
            else
                nfSel = (int)((2 * Math.PI * FDiaPali * 100) / 2 / 6.4);
            for (d = 16; d <= 32; d += 2)
            {
                double D;
                // Count limit: int(50/(d/10)) for a strip, so 25 bars of 20 mm; π·D·100/(2·d/10)
                // for a pile.
                if (FSezione == 0)
                    D = (int)(50 / (d / 10.0));    //è il perimetro della sez/passo
                else
                    D = 2 * Math.PI * FDiaPali * 100 / 2 / (2 * d / 10.0);
                for (n = 1; n <= D; n++)
                {
                    A = n * Math.Pow(d / 10.0, 2) / 4.0 * Math.PI;
                    // Example Afmin 12.0: six 16 mm bars give 12.06, inside 12.0–13.0, so 16 mm
                    // and 6 bars are chosen, and larger diameters cannot replace them.
                    if (A >= Afmin && A <= Afmin + 1 && d < dSel)
                    {
                        dSel = (int)d;
                        nfSel = (int)n;
                    }
                }
            }
            // Fails only when the chosen or default layout still gives less than Afmin.
            if (nfSel * Math.Pow(dSel / 10.0, 2) / 4.0 * Math.PI < Afmin) return false;
            return true;
        }
    }
}
