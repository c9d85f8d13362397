/*
 * Computes a steady water-surface profile for flow Q along a channel section by the step method:
 * the depth h is moved by dh, and each change in sez.getH is turned into a distance DS = DE/(pend
 * - Jm). For a chain of sezAlveo sections, each next depth is instead solved by bisezioneh. Init
 * or InitRisalto classify the reach from hu and hc, set the starting state at ho and add the first
 * DatiProfilo to results. Next or NextRisalto then advance one step at a time, reading the
 * previous-step values Ep and Jp kept in fields. Calculate() drives this loop according to
 * tipocalcolo, so sez, Q, pend, L and ho must be set before calling it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    /// <summary>
    /// Inputs, marching state and results all live in fields, so one instance holds one calculation
    /// at a time and each new Init or Calculate call overwrites the previous state.
    /// </summary>
    public class PrfCor
    {
                
        /// <summary>
        /// Tolerance for deciding that the mean slope Jm equals pend, where DS would divide by
        /// nearly zero. It is also used in several depth comparisons in the zone and stop tests.
        /// </summary>
        private const double PREC = 0.000001;
        /// <summary>
        /// Init picks debole when hu &gt; hc and forte otherwise, including hu == hc.
        /// </summary>
        public enum TipoAlveo { debole = 1, forte = 2 };
        public enum TipoProfilo { monte = 1, valle = 2 }; //monte=dall'idrometro all'acs
        /// <summary>
        /// Band of ho relative to hu and hc, chosen in Init; it also fixes the sign of dh.
        /// </summary>
        public enum TipoZona { uno = 1, due = 2, tre = 3 };
        /// <summary>
        /// One computed section appended to results; the first record written by Init leaves Sp, Ep
        /// and Jp at 0.
        /// </summary>
        public class DatiProfilo
        {
            public double h;
            public double sigma;
            public double Qp;
            public double V;
            public double E;
            public double J;
            public double DE;
            public double Jm;
            public double DS;
            public double S;
            public double zita;
            public double Spinta;
            public double Sp;
            public double Ep;
            public double Jp;
        }        

        //Input
        public double dh = 0.01;
        /// <summary>
        /// 0 runs the Init/Next profile and 1 runs the InitRisalto/NextRisalto march; any other
        /// value makes Calculate() do nothing.
        /// </summary>
        public int tipocalcolo = 0;
        /// <summary>
        /// Reach length compared with S in Next and Stop; getL replaces it with the polyline length
        /// of points, but only where getL is called.
        /// </summary>
        public double L;        
        public double pend;
        public sezIdr sez;
        public double qfm; //portata di fondo mossa (kg/s)  
        public double Q;
        public double ho;
        public bool bRisalto;
        public TipoAlveo alveo;
        public TipoProfilo prf;
        public TipoZona zona;
        public double hu;//calcolata in init
        public double hc;//calcolata in init (profondità di moto critico)
        //dati provenienti in uscita dalla libreria  
        private DatiProfilo dati;
        public List<DatiProfilo> results;
        /// <summary>
        /// When non-empty, getL measures the reach along these points through geometry.getLung
        /// instead of using L.
        /// </summary>
        public List<point3D> points;
        /// <summary>
        /// Per-reach input for Calculate(DatiTratto[]), which fills in hu and hc.
        /// </summary>
        public class DatiTratto
        {
            public double L;
            public double pend;
            public sezIdr sez;
            public double hu;
            public double hc;
            public TipoAlveo alveo;
        }
        /// <summary>
        /// Grows across calls, because Calculate(DatiTratto[]) appends to it without clearing.
        /// </summary>
        public List<DatiTratto> tratti;

        //Calcolo        
        public double h;
        public double DE;
        public double Jm;
        public double DS;
        public double S;
        /// <summary>
        /// E and J hold values at the current depth, Ep and Jp those of the previous step; each
        /// step forms DE and Jm from these pairs and then shifts the current values into Ep and Jp.
        /// </summary>
        private double E;
        private double Ep;
        private double J;
        private double Jp;
        private double sigma;
        private double Qp;
        private double V;
      
        //Risalto
        private double DE2;//Dislivello hyd (m)
        private double zita;
        private double Spinta;
        private double Sp;
        /// <summary>
        /// Lower bound on h, checked after each dh step.
        /// </summary>
        private double EPS;
        /// <summary>
        /// Spinta at the uniform depth hu; each point of the risalto march is compared against it.
        /// </summary>
        private double SpintaUnif;

        /// <summary>
        /// All three lists start empty, and the Calculate methods rely on them existing.
        /// </summary>
        public PrfCor()
        {
            results = new List<DatiProfilo>();
            points = new List<point3D>();
            tratti = new List<DatiTratto>();
        }

        private double getL()
        {
            double Lung = L;
            if (points.Count > 0)
            {
                return geometry.getLung(points.ToArray(), false);
            }
            return Lung;
        }        

        /// <summary>
        /// Finds by bisection the depth h at a section DS away from one at depth hp, zeroing
        /// getH(h) - getH(hp) - (pend - mean of getJ(h) and getJ(hp)) * DS. The update keeps h2 at
        /// the end where this residual is &gt;= 0 and h1 where it is negative. It returns the
        /// midpoint once the relative width is small enough, or -100 after more than 1000 halvings,
        /// and callers test for -100 as failure.
        /// </summary>
        private double bisezioneh(sezIdr sez, double DS, double pend, double Q, double hp, double h1, double h2, double eps)
        {
            int i = 0;
            double h;
            double fp = 0;
            fp = sez.getH(h1, Q) - sez.getH(hp, Q) - (pend - (sez.getJ(h1, Q) + sez.getJ(hp, Q)) / 2) * DS;

            // The width is relative to h1: with eps = 0.001 and h1 = 0.5, halving stops once h2 -
            // h1 <= 0.001.
            while (Math.Abs(h2 - h1) / h1 > (2 * eps))
            {
                if (i > 1000)
                    return -100;
                h = (h1 + h2) / 2;
                fp = sez.getH(h, Q) - sez.getH(hp, Q) - (pend - (sez.getJ(h, Q) + sez.getJ(hp, Q)) / 2) * DS;
                if (fp >= 0)
                    h2 = h;
                else
                    h1 = h;

                i++;
            }

            return (h1 + h2) / 2;
        }

        /// <summary>
        /// Walks the array from its last element toward the first, seeding the last hi with ho and
        /// storing each solved depth in hi. For the pair a = sezioni[i-1], b = sezioni[i-2], the
        /// slope comes from b.calcPend(a) and the step from b.getL(0). The bracket runs from a's
        /// uniform depth to the previous h. A -100 result ends the walk quietly, leaving the
        /// remaining hi values as they were. The array needs at least one element, and with fewer
        /// than three only the last hi is set.
        /// </summary>
        public void CalculateValle(sezAlveo[] sezioni)
        {
            h = ho;
            sezioni[sezioni.Length - 1].hi = ho;
            sezAlveo a = null;
            sezAlveo b = null;
            for (int i = sezioni.Length - 1; i > 1; i--)
            {
                a = sezioni[i - 1];
                b = sezioni[i - 2];
                pend = b.calcPend(a);
                h = bisezioneh(b, b.getL(0), pend, Q, h, a.gethu(Q, pend), h, 0.001);
                if (h == -100)
                    return;
                b.hi = h;
            }

        }

        /// <summary>
        /// Section-by-section variant: each iteration takes sezioni[i-1] as sez, its slope to
        /// sezioni[i] and the distance sezioni[i].getL(0). The first pair classifies the reach and
        /// records the start exactly as Init does, with the parameter ho. Later pairs solve the
        /// next depth with bisezioneh and append a record. The flow used throughout is the field Q.
        /// </summary>
        public void Calculate(sezAlveo[] sezioni, double Qo, double ho, double So)
        {            
            for (int i = 1; i < sezioni.Length; i++)
            {
                sez = (sezAlveo)sezioni[i - 1];
                pend = ((sezAlveo)sez).calcPend(sezioni[i]);
                DS = sezioni[i].getL(0);
                if(i==1)
                {

                    results.Clear();
                    hu = sez.gethu(Q, pend);
                    hc = sez.gethc(Q);

                    if (hu > hc)
                    {
                        alveo = TipoAlveo.debole;
                        if (ho > hc)
                            prf = TipoProfilo.valle;
                        else
                            prf = TipoProfilo.monte;
                    }
                    else
                    {
                        alveo = TipoAlveo.forte;
                        if (ho > hc)
                            prf = TipoProfilo.valle;
                        else
                            prf = TipoProfilo.monte;
                    }

                    switch (alveo)
                    {
                        case TipoAlveo.debole:
                            if (ho - hu > PREC)
                                zona = TipoZona.uno;
                            else if (ho - hc > PREC)
                                zona = TipoZona.due;
                            else
                                zona = TipoZona.tre;
                            break;
                        case TipoAlveo.forte:
                            if (ho > hc)
                                zona = TipoZona.uno;
                            else if (ho >= hu)
                                zona = TipoZona.due;
                            else
                                zona = TipoZona.tre;
                            break;
                        default:
                            break;
                    }

                    // Zeroed so that the first record shows no step, no mean slope and no energy
                    // difference.
                    DS = Jm = DE = 0;

                    if (prf == TipoProfilo.valle)
                    {
                        dh = Math.Abs(dh) * Math.Pow(-1,(int)zona);
                        S = getL();
                    }
                    else if (prf == TipoProfilo.monte)
                    {
                        dh = Math.Abs(dh) * Math.Pow(-1,(int)zona+1);
                        S = 0;
                    }



                    h = ho;
                    Ep = E = sez.getH(h, Q);
                    Jp = Jm = sez.getJ(h, Q);
                    E = Ep;
                    J = Jp;
                    sigma = sez.getSigma(h);
                    Qp = Q;
                    V = Qp / sigma;

                    zita = sez.getZita(h);
                    Spinta = sez.getSpinta(Q, h, zita);

                    dati = new DatiProfilo();
                    dati.h = h;
                    dati.sigma = sigma;
                    dati.Qp = Qp;
                    dati.V = V;
                    dati.E = E;
                    dati.J = J;
                    dati.DE = DE;
                    dati.Jm = Jm;
                    dati.DS = DS;
                    if (prf == TipoProfilo.valle)
                        dati.S = L + S;
                    else
                        dati.S = S;
                    dati.zita = zita;
                    dati.Spinta = Spinta;
                    results.Add(dati);
                }
                else
                {                    
                    // The bracket runs from the previous h to hu; here a -100 failure becomes an
                    // exception rather than the quiet return of CalculateValle.
                    h = bisezioneh(sez, DS, pend, Q, h, h, hu, 0.001);
                    if (h == -100)
                        throw new System.Exception("Impossibile calcolare");
                    // The walk ends without a record once Jm matches pend within PREC.
                    if (Math.Abs(Jm - pend) < PREC)
                        return;

                    S += DS;
                    Sp = S;
                    Ep = E;
                    Jp = J;
                    zita = sez.getZita(h);
                    Spinta = sez.getSpinta(Q, h, zita);

                    dati = new DatiProfilo();
                    dati.h = h;
                    dati.sigma = sigma;
                    dati.Qp = Qp;
                    dati.V = V;
                    dati.E = E;
                    dati.J = J;
                    dati.DE = DE;
                    dati.Jm = Jm;
                    dati.DS = DS;
                    if (prf == TipoProfilo.valle)
                        dati.S = L + S;
                    else
                        dati.S = S;
                    dati.Sp = Sp;
                    dati.Ep = Ep;
                    dati.Jp = Jp;
                    dati.zita = zita;
                    dati.Spinta = Spinta;
                    results.Add(dati);
                }
            }
        }

        /// <summary>
        /// Stores the reaches, sets Q and ho, clears results and computes each reach's hu and hc
        /// from its own section and slope; no profile is marched here.
        /// </summary>
        public void Calculate(DatiTratto[] tratti, double Qo, double ho, double So)
        {
            this.tratti.AddRange(tratti);
            Q = Qo;
            this.ho = ho;
            
            results.Clear();
            foreach (DatiTratto dati in tratti)
            {                
                dati.hu = dati.sez.gethu(Q, dati.pend);
                dati.hc = dati.sez.gethc(Q);
            }
        }

        /// <summary>
        /// Next and NextRisalto return false to ask for another step and true to stop, so each
        /// empty while body is the march itself.
        /// </summary>
        public void Calculate()
        {
            if (tipocalcolo == 0)
            {
                Init(ho);

                while (!Next())
                {

                }
            }
            else if (tipocalcolo == 1)
            {                
                
                // InitRisalto clears bRisalto when the starting point already has less Spinta than
                // SpintaUnif, and then no stepping happens.
                bRisalto = true;
                InitRisalto(ho);
                if (bRisalto)
                {
                    while (!NextRisalto())
                    {
                    }

                }

           
            }
        }
        /// <summary>
        /// Classifies the reach and records the starting point; prf is valle when ho &gt; hc and
        /// monte otherwise, for both kinds of alveo.
        /// </summary>
        private void Init(double ho)
        {

            results.Clear();
            hu = sez.gethu(Q, pend);
            hc = sez.gethc(Q);

            if (hu > hc)
            {
                alveo = TipoAlveo.debole;
                if (ho > hc)
                    prf = TipoProfilo.valle;
                else
                    prf = TipoProfilo.monte;
            }
            else
            {
                alveo = TipoAlveo.forte;
                if (ho > hc)
                    prf = TipoProfilo.valle;
                else
                    prf = TipoProfilo.monte;
            }

            // On debole, zona uno means ho exceeds hu by more than PREC, due means it exceeds hc
            // by more than PREC, and tre covers the rest. On forte the bands are above hc, from hu
            // to hc inclusive, and below hu. Example: hu = 1.2, hc = 0.8, ho = 1.0 gives debole,
            // valle, zona due.
            switch (alveo)
            {
                case TipoAlveo.debole:
                    if (ho - hu > PREC)
                        zona = TipoZona.uno;
                    else if (ho - hc > PREC)
                        zona = TipoZona.due;
                    else
                        zona = TipoZona.tre;
                    break;
                case TipoAlveo.forte:
                    if (ho > hc)
                        zona = TipoZona.uno;
                    else if (ho >= hu)
                        zona = TipoZona.due;
                    else
                        zona = TipoZona.tre;
                    break;
                default:
                    break;
            }

            DS = Jm = DE = 0;

            // The magnitude of dh is kept and its sign becomes (-1)^zona for valle or
            // (-1)^(zona+1) for monte. With dh = 0.01, valle steps -0.01 in zona uno, +0.01 in due
            // and -0.01 in tre, while monte steps the opposite way. Valle starts S at the reach
            // length and monte at 0.
            if (prf == TipoProfilo.valle)
            {
                dh = Math.Abs(dh) * Math.Pow(-1, (int)zona);
                S = getL();
            }
            else if (prf == TipoProfilo.monte)
            {
                dh = Math.Abs(dh) * Math.Pow(-1, (int)zona + 1);
                S = 0;
            }
            // The start seeds both current and previous values, so the first Next step measures DE
            // and Jm from ho.
            h = ho;
            Ep = E = sez.getH(h, Q);
            Jp = Jm = sez.getJ(h, Q);
            E = Ep;
            J = Jp;
            sigma = sez.getSigma(h);
            Qp = Q;
            V = Qp / sigma; 

            zita = sez.getZita(h);
            Spinta = sez.getSpinta(Q, h, zita);

            dati = new DatiProfilo();
            dati.h = h;
            dati.sigma = sigma;
            dati.Qp = Qp;
            dati.V = V;
            dati.E = E;
            dati.J = J;
            dati.DE = DE;
            dati.Jm = Jm;
            dati.DS = DS;
            // Valle records store L + S as their position, while monte records store S.
            if (prf == TipoProfilo.valle)
                dati.S = L + S;
            else
                dati.S = S;
            dati.zita = zita;
            dati.Spinta = Spinta;
            results.Add(dati);
        }
        /// <summary>
        /// One step of the step method: move h by dh, evaluate the section at the new depth, and
        /// turn the energy change into a distance. It returns true to end the march.
        /// </summary>
        public bool Next()
        {
            h += dh;
            // A depth at or below EPS is not evaluated and adds no record.
            if (h <= EPS)            
                return false;            

            sigma = sez.getSigma(h);
            // Qp is the discharge getQu gives for h at slope pend and is stored for output; the
            // velocity uses the actual Q.
            Qp = sez.getQu(h, pend);
            V = Q / sigma;
            E = sez.getH(h, Q);
            J = sez.getJ(h, Q);
            DE = E - Ep;
            Jm = (J + Jp) / 2;           

            
            

            // Jm equal to pend within PREC means uniform flow, where pend - Jm would be nearly
            // zero, so the march ends here.
            if (Math.Abs(Jm - pend) < PREC)
            {
                return true;
            }
            else
            {

                // Example: E = 1.20, Ep = 1.25, pend = 0.002, Jm = 0.003 gives DE = -0.05 and DS =
                // -0.05 / -0.001 = 50. DS can be negative, which is why valle tests |S|.
                DS = DE / (pend - Jm);
                S += DS;
                Sp = S;
                Ep = E;
                Jp = J;
                zita = sez.getZita(h);
                Spinta = sez.getSpinta(Q, h, zita);

                // Leaving the reach ends the march before the point is recorded.
                if (prf == TipoProfilo.valle)
                {
                    if (Math.Abs(S) > L)
                    {
                        return true;
                    }
                }
                else if (prf == TipoProfilo.monte)
                {
                    if (S > L)
                    {
                        return true;
                    }
                }

                // A point is recorded only while Stop says the profile is still inside its zone
                // and reach.
                if (!Stop())
                {
                    dati = new DatiProfilo();
                    dati.h = h;
                    dati.sigma = sigma;
                    dati.Qp = Qp;
                    dati.V = V;
                    dati.E = E;
                    dati.J = J;
                    dati.DE = DE;
                    dati.Jm = Jm;
                    dati.DS = DS;  
                    if(prf==TipoProfilo.valle)
                        dati.S = L+S;
                    else
                        dati.S = S;
                    dati.Sp = Sp;
                    dati.Ep = Ep;
                    dati.Jp = Jp;
                    dati.zita = zita;
                    dati.Spinta = Spinta;
                    results.Add(dati);
                    
                    return false;
                }
                else
                    return true;
            }            
        }
        /// <summary>
        /// Ends the march on position limits, or when h crosses the depth that bounds its zone.
        /// Valle ends when S, started at getL(), returns to 0 within PREC; monte ends when S passes
        /// L.
        /// </summary>
        public bool Stop()
        {
            if (prf == TipoProfilo.valle)
            {
                if (Math.Abs(S) < PREC)
                {
                    return true;
                }
            }
            else if (prf == TipoProfilo.monte)
            {
                if (S > L)
                {
                    return true;
                }
               
            }

            // Example: valle, debole, zona uno steps h downward and stops once h < hu; zona due
            // steps upward and stops once h exceeds hu by more than PREC.
            switch (prf)
            {
                case TipoProfilo.valle:
                    switch (alveo)
                    {
                        case TipoAlveo.debole:
                            switch (zona)
                            {
                                case TipoZona.uno:
                                    if (h < hu)
                                        return true;
                                    else
                                        return false;
                                case TipoZona.due:
                                    if (h - hu > PREC)
                                        return true;
                                    else
                                        return false;
                                // With the negative dh of zona tre, a depth below |dh| would reach
                                // zero or below on the next step.
                                case TipoZona.tre:
                                    if (h < Math.Abs(dh))
                                        return true;
                                    else
                                        return false;
                                default:
                                    break;
                            }
                            break;
                        case TipoAlveo.forte:
                            switch (zona)
                            {
                                case TipoZona.uno:
                                    if (h <= hc)
                                        return true;
                                    else
                                        return false;
                                case TipoZona.due:
                                    if (h >= hc)
                                        return true;
                                    else
                                        return false;
                                case TipoZona.tre:
                                    if (h <= Math.Abs(dh))
                                        return true;
                                    else
                                        return false;
                                default:
                                    break;
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                case TipoProfilo.monte:
                    switch (alveo)
                    {
                        case TipoAlveo.debole:
                            switch (zona)
                            {
                                case TipoZona.uno:
                                case TipoZona.due:
                                    if (h <= hc)
                                        return true;
                                    else
                                        return false;
                                case TipoZona.tre:
                                    if (h >= hc)
                                        return true;
                                    else
                                        return false;
                                default:
                                    break;
                            }
                            break;
                        case TipoAlveo.forte:
                            switch (zona)
                            {
                                case TipoZona.uno:
                                case TipoZona.due:
                                    if (h <= hu)
                                        return true;
                                    else
                                        return false;
                                // Only this case adds a closing record: the uniform-depth point
                                // from getMotoUniforme, placed at S = L.
                                case TipoZona.tre:
                                    if (h >= hu)
                                    {
                                        dati = getMotoUniforme();
                                        dati.S = L;
                                        results.Add(dati);

                                        return true;
                                    }
                                    else
                                        return false;
                                default:
                                    break;
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }

            // Combinations not matched above keep the march going.
            return false;
        }

        /// <summary>
        /// Prepares the risalto march with the same classification as Init, but only debole reaches
        /// with ho &lt;= hc are accepted and the others throw. zona and the sign of dh are not set
        /// here, so stepping uses dh as it currently stands, and S starts at 0.
        /// </summary>
        private void InitRisalto(double ho)
        {
            results.Clear();
            hu = sez.gethu(Q, pend);
            hc = sez.gethc(Q);

            if (hu > hc)
            {
                alveo = TipoAlveo.debole;
                if (ho > hc)
                    prf = TipoProfilo.valle;
                else
                    prf = TipoProfilo.monte;
            }
            else
            {
                alveo = TipoAlveo.forte;
                if (ho > hc)
                    prf = TipoProfilo.valle;
                else
                    prf = TipoProfilo.monte;
            }

            if (alveo == TipoAlveo.forte)
                throw new System.Exception("Alveo a forte pendenza");

            // After this check prf is always monte.
            if (ho > hc)
                throw new System.Exception("Corrente di monte lenta");

            zita = sez.getZita(hu);
            SpintaUnif = sez.getSpinta(Q, hu, zita);
            Spinta = SpintaUnif;


            DS = Jm = DE = 0;
            
            h = ho;
            S = 0;

            if (h <= EPS)
                throw new System.Exception("Errore interno");

            sigma = sez.getSigma(h);
            Qp = sez.getQu(h, pend);
            V = Qp / sigma;
            E = sez.getH(h, Q);
            J = sez.getJ(h, Q);            
            Sp = S;
            Ep = E;
            Jp = J;
            zita = sez.getZita(h);
            Spinta = sez.getSpinta(Q, h, zita);


            if (prf == TipoProfilo.monte)
            {
              if (S >getL())
                  return;
            }

            // The starting point is recorded only if its Spinta is at least SpintaUnif; otherwise
            // bRisalto is cleared and Calculate skips the march.
            if (SpintaUnif <= Spinta)
            {
                dati = new DatiProfilo();
                dati.h = h;
                dati.sigma = sigma;
                dati.Qp = Qp;
                dati.V = V;
                dati.E = E;
                dati.J = J;
                dati.DE = DE;
                dati.Jm = Jm;
                dati.DS = DS;
                dati.S = S;
                dati.Sp = Sp;
                dati.Ep = Ep;
                dati.zita = zita;
                dati.Spinta = Spinta;
                results.Add(dati);                
            }
            else
                bRisalto = false;
        }

        /// <summary>
        /// Same step-method update as Next, with three differences: it throws when h reaches EPS,
        /// it limits S by getL() rather than L, and it continues only while Spinta stays at or
        /// above SpintaUnif. The last record is therefore the final point whose Spinta is not below
        /// the uniform-flow value.
        /// </summary>
        private bool NextRisalto()
        {

            h += dh;
            if (h <= EPS)
                throw new System.Exception("Errore interno");

            sigma = sez.getSigma(h);
            Qp = sez.getQu(h, pend);
            V = Qp / sigma;
            E = sez.getH(h, Q);
            J = sez.getJ(h, Q);
            DE = E - Ep;
            Jm = (J + Jp) / 2;
            if (Math.Abs(Jm - pend) < PREC)
                return true;
            else
            {

                DS = DE / (pend - Jm);
                S += DS;
                Sp = S;
                Ep = E;
                Jp = J;
                zita = sez.getZita(h);
                Spinta = sez.getSpinta(Q, h, zita);

                if (prf == TipoProfilo.monte)
                {
                    if (S > getL())
                        return true;
                }

                if (SpintaUnif <= Spinta)
                {
                    dati = new DatiProfilo();
                    dati.h = h;
                    dati.sigma = sigma;
                    dati.Qp = Qp;
                    dati.V = V;
                    dati.E = E;
                    dati.J = J;
                    dati.DE = DE;
                    dati.Jm = Jm;
                    dati.DS = DS;
                    dati.S = S;
                    dati.Sp = Sp;
                    dati.Ep = Ep;
                    dati.Jp = Jp;
                    dati.zita = zita;
                    dati.Spinta = Spinta;
                    results.Add(dati);
                    return false;                    
                }
                else
                    return true;
            }
        }

        
        /// <summary>
        /// Builds a record for the uniform depth hu. sigma, Qp, E, J and zita are evaluated at hu,
        /// and Sp holds getSpinta at hu. V, DE, Jm, DS, S and Spinta are copied from the current
        /// marching fields. Stop overwrites S with L after calling it.
        /// </summary>
        public DatiProfilo getMotoUniforme()
        {
            DatiProfilo datiMoto = new DatiProfilo();
            datiMoto.h = hu;
            datiMoto.sigma = sez.getSigma(hu);
            datiMoto.Qp = sez.getQu(hu, pend);
            datiMoto.V = Qp / sigma;
            datiMoto.E = sez.getH(hu, Q);
            datiMoto.J = sez.getJ(hu, Q);
            datiMoto.DE = E;
            datiMoto.Jm = J;
            datiMoto.DS = DS;
            datiMoto.S = S;
            datiMoto.zita = sez.getZita(hu);
            datiMoto.Sp = sez.getSpinta(Q, hu, datiMoto.zita);
            datiMoto.Ep = datiMoto.E;
            datiMoto.Spinta = Spinta;
            return datiMoto;
        }
    }
}
