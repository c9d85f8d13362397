/*
 * Computes open-channel water-surface profiles for one prismatic reach or a chain of sections, and
 * finds where a jump forms. Callers set sez, L, pend, Q, ho, dh and tipocalcolo, then call
 * Calculate(). Init or InitRisalto classifies the bed from normal depth hu and critical depth hc
 * and stores the first record. Next or NextRisalto then repeatedly changes h by dh and advances S
 * by DE / (pend - Jm) until it returns true. These step methods read and overwrite the same
 * running fields (h, E, Ep, J, Jp, S), so they must run in that order. The array overloads instead
 * solve depths by bisection through bisezioneh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using jalteZo.geometry;

namespace selbeZa
{
    /// <summary>
    /// Inputs, running state and results all live on the instance. One object should therefore run
    /// one calculation at a time.
    /// </summary>
    public class PrfCor
    {

        /// <summary>
        /// Shared tolerance for the mild-bed zone tests, the Jm ≈ pend stop test and the
        /// zero-distance test in Stop. Example: ho = hu + 0.0000005 is not counted as above hu.
        /// </summary>
        const double PREC = 0.000001;
        // Dati 
        /// <summary>
        /// Lunghezza profilo [m]
        /// </summary>
        public double L;
        /// <summary>
        /// Pendenza di fondo tratto 
        /// </summary>
        public double pend;
        /// <summary>
        /// Sezione alveo 
        /// </summary>
        public sezIdr sez;
        /// <summary>
        /// Portata massima 
        /// </summary>
        public double qfm;
        /// <summary>
        /// Portata vera 
        /// </summary>
        public double Q;
        /// <summary>
        /// Altezza liquido alla sezione iniziale 
        /// </summary>
        public double ho;
        /// <summary>
        /// Passaggio per moto critico 
        /// </summary>
        public bool bRisalto;
        /// <summary>
        /// Tipo di alveo 
        /// </summary>
        public TipoAlveo alveo;
        /// <summary>
        /// Profilo calcolato verso monte o verso valle 
        /// </summary>
        public TipoProfilo prf;
        /// <summary>
        /// Tipo di zona alveo al valle o al monte 
        /// </summary>
        public TipoZona zona;
        // dati interni 
        /// <summary>
        /// Tirante moto uniforme 
        /// </summary>
        public double hu;
        /// <summary>
        /// Altezza moto critico 
        /// </summary>
        public double hc;
        /// <summary>
        /// Dati del profilo 
        /// </summary>
        DatiProfilo dati; // dati del profilo
        /// <summary>
        /// array per i risultati (moto vario) 
        /// </summary>
        public List<DatiProfilo> results;
        /// <summary>
        /// Array di punti da 2 3d, punto0 e l'ultimo, serve per la valle con punti
        /// </summary>
        public List<point3D> points;
        /// <summary>
        /// Dati dei tratti variabili 
        /// </summary>
        public List<DatiTratto> tratti;
        /// <summary>
        /// Incremento altezza liquido. Se negativo diminuisce se positivo aumenta. 
        /// </summary>
        public double dh = 0.010d;
        /// <summary>
        /// Starts at the start depth and changes by dh on each step. After CalculateValle or the
        /// section-based Calculate, it holds the last solved depth, or -100 if bisection failed.
        /// </summary>
        public double h; // altezza liquido corrente
        public double DE; // sottralto da E a E precedente
        public double Jm; // cadente piezometrico media tra J e J precedente
        /// <summary>
        /// Zero in starting records. In Next and NextRisalto it is DE / (pend - Jm), which can have
        /// either sign, so S may fall as well as rise.
        /// </summary>
        public double DS; // variazione spazio (generalmente L) 
        public double S; // variazione spazio cumulativa
        public int tipocalcolo;
        //0; moto vario
        //1; risalto
        // dati interni calcoli
        double E; // carico energetico corrente
        double Ep; // Carico energetico precedente
        double J; // cadente piezometrica corrente
        double Jp; // cadente piezometrica precedente
        double sigma; // area corrente
        double Qp; // Portata prorpria
        double V; // velocotà corrente
        double DE2;
        double zita;
        double Spinta;
        /// <summary>
        /// Copy of S after each step; it is stored in records as Sp.
        /// </summary>
        double Sp;
        /// <summary>
        /// Depth floor checked after each dh step. No code in this class assigns it, so it stays 0.
        /// </summary>
        double EPS;
        // risalto
        double SpintaUnif;

        /// <summary>
        /// Costruttore profilo
        /// </summary>
        public PrfCor()
        {
            // These lists are created once. Each calculation clears results, while tratti only
            // grows through AddRange.
            results = new List<DatiProfilo>();
            points = new List<point3D>();
            tratti = new List<DatiTratto>();
        }

        /// <summary>
        /// Lunghezza
        /// </summary>
        private double getL()
        {
            // Defaults to the L field. A non-empty points list replaces it with the length
            // measured along those points. Only the start S of a valle profile and the risalto
            // length limit use getL(); the other length checks compare with L directly.
            double _L = L;
            if (points.Count != 0)
            {
                _L = geometry.getLung(points.ToArray(), false);
            }
            return _L;
        }

        /// <summary>
        /// Trova h per bisezione partendo da hp 
        /// </summary>
        /// <param name="sez">Sezione</param>
        /// <param name="DS">Incremento della lunghezza</param>
        /// <param name="pend">Pendenza del tratto</param>
        /// <param name="Q">Portata</param>
        /// <param name="hp">altezza di confronto</param>
        /// <param name="h1">Estremo inferiore</param>
        /// <param name="h2">Estremo superiore</param>
        /// <param name="eps">Esima parte intervallo</param>
        /// <returns>-100 se errore</returns>
        private double bisezioneh(sezIdr sez, double DS, double pend, double Q, double hp, double h1, double h2, double eps)
        {
            // Solves the standard-step energy balance over distance DS between the known depth hp
            // and the unknown h. The residual is f(h) = H(h) - H(hp) - (pend - (J(h) + J(hp)) / 2)
            // * DS. Each halving moves h2 to the midpoint when f >= 0 and h1 otherwise. The bounds
            // are not sorted, so the caller's order decides which end should give f >= 0.
            int i = 0;
            double E1 = sez.getH(h1, Q);
            double E2 = sez.getH(hp, Q);
            double JA = (sez.getJ(h1,Q) + sez.getJ(hp,Q))/2;
            // Width is measured relative to h1. Example: eps = 0.001 and h1 = 1.5 m stops once |h2
            // - h1| <= 0.003 m, and the midpoint of the last interval is returned.
            while (Math.Abs(h2 - h1) / h1 > 2 * eps)
            {
                // More than 1000 halvings return the sentinel -100, which every caller compares
                // against.
                if (i > 1000)
                {
                    return -100.0d;
                }
                double h = (h1 + h2) / 2;
                if ((sez.getH(h, Q) - sez.getH(hp, Q)) - (pend - (sez.getJ(h, Q) + sez.getJ(hp, Q)) / 2) * DS >= 0)
                {
                    h2 = h;
                }
                else
                {
                    h1 = h;
                }
                i++;
            }
            return (h1 + h2) / 2;
        }
        #region "valle"

        /// <summary>
        /// Calacola profilo da valle 
        /// </summary>
        /// <param name="sezioni">Array di sezioni</param>
        public void CalculateValle(sezAlveo[] sezioni)
        {
            // Walks the sections from last to first. The last section gets ho, and each pass
            // solves the depth of sezioni[i-2] from the depth just found. The slope runs from
            // sezioni[i-2] to sezioni[i-1], and the step is sezioni[i-2].getL(0). Last() throws on
            // an empty array; with fewer than three sections, only the last depth is set.
            h = ho;
            // inserisco l'ultimo dato
            sezioni.Last().hi = ho;
            sezAlveo sez2 = null;
            sezAlveo sez1 = null;

            for (int i = sezioni.Length - 1; i > 1; i--)
            {
                sez2 = sezioni[i - 1];
                sez1 = sezioni[i - 2];
                pend = sez1.calcPend(sez2);

                // The search interval runs from the normal depth of sez2 at this slope to the
                // previous depth, with a relative tolerance of 0.001.
                h = bisezioneh(sez1, sez1.getL(0), pend, Q, h, sez2.gethu(Q, pend), h, 0.001);
                    
                // On failure the walk stops, and sections further upstream keep whatever hi they
                // already had.
                if(h == -100)
                {
                    break;
                }

                sez1.hi = h; // salvo 
            }
        }

        #endregion



        #region "monte"

        /// <summary>
        /// Calacola profilo da monte 
        /// </summary>
        public void Calculate(sezAlveo[] sezioni, double Qo, double ho, double So)
        {
            // Marches forward over consecutive pairs: sez is sezioni[i-1], its slope is taken to
            // sezioni[i], and DS = sezioni[i].getL(0). Classification and the start depth use the
            // ho argument, which shadows the field, while discharge always comes from the Q field.
            for (int i = 1; i < sezioni.Length; i++)
            {
                sez = sezioni[i - 1];
                pend = (sez as sezAlveo).calcPend(sezioni[i]);
                DS = sezioni[i].getL(0);

                // The first pair only classifies the flow, clears results and stores the starting
                // record; no depth is solved for it.
                if (i == 1)
                {
                    results.Clear();

                    hu = sez.gethu(Q,pend);// altezza di moto uniforme
                    hc = sez.gethc(Q);// altezza di moto critico
                    // Same classification and zoning as in Init, applied to the first section and
                    // slope.
                    if (hu > hc) // alveo debole pend
                    {
                        alveo = TipoAlveo.debole;
                        if (ho > hc) prf = TipoProfilo.valle; else prf = TipoProfilo.monte;

                    }
                    else //alveo forte pend
                    {

                        alveo = TipoAlveo.forte;
                        if (ho > hc) prf = TipoProfilo.valle; else prf = TipoProfilo.monte;

                    }
                    // individua le zone in funzione del profilo e dell'alveo

                    switch (alveo)
                    {
                        case TipoAlveo.debole:
                            if (ho - hu > PREC) zona = TipoZona.uno;
                            else if (ho - hc > PREC) zona = TipoZona.due;
                            else zona = TipoZona.tre;
                            break;

                        case TipoAlveo.forte:
                            if (ho > hc) zona = TipoZona.uno;
                            else if (ho >= hu) zona = TipoZona.due;
                            else zona = TipoZona.tre;
                            break;
                    }

                    // inizializza variabili

                    DE = Jm = DS = 0;
                    // Same dh sign rule as in Init.
                    if (prf == TipoProfilo.valle)
                    {
                        dh = Math.Abs(dh) * Math.Pow(-1, (double)zona);
                        S = getL();
                    }
                    else if (prf == TipoProfilo.monte)
                    {
                        dh = Math.Abs(dh) * Math.Pow(-1, (double)zona + 1);
                        S = 0;
                    }
                    h = ho;
                    E = Ep = sez.getH(h, Q);
                    Jm = Jp = sez.getJ(h, Q);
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
                    {
                        dati.S = L + S;
                    }
                    else
                    {
                        dati.S = S;
                    }
                    dati.zita = zita;
                    dati.Spinta = Spinta;
                    results.Add(dati);
                }
                else
                {
                    // Later pairs solve the new depth between the previous depth and the hu found
                    // for the first pair. A failure throws instead of returning partial results.
                    h = bisezioneh(sez, DS, pend, Q, h, h, hu, 0.001);
                    if(h == -100.0)
                    {
                        throw new Exception("Impossibile calcolare");
                    }
                    // Stops the march when the mean slope Jm matches the bed slope within PREC.
                    if (Math.Abs(Jm - pend) < PREC)
                        break;
                    S = S + DS;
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
                    {
                        dati.S = L + S;
                    }
                    else
                    {
                        dati.S = S;
                    }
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
        /// Calacola profilo con tratti a pendenza variabile
        /// </summary>
        /// <param name="tratti">array di tratti</param>
        public void Calculate(DatiTratto[] tratti, double Qo, double ho, double So)
        {
            // Appends to the tratti list, so repeated calls accumulate reaches. This overload
            // stores Q and ho in the fields and clears results. Per reach it only fills hu and hc,
            // and adds no records.
            this.tratti.AddRange(tratti);
            this.Q = Qo; this.ho = ho;
            results.Clear();

            foreach (var item in tratti)
            {
                item.hu = item.sez.gethu(Q, item.pend);// altezza di moto uniforme
                item.hc = item.sez.gethc(Q);// altezza di moto critico

            }


        }

        #endregion


        /// <summary>
        /// Mode 0 runs Init and then Next until it returns true. Mode 1 runs InitRisalto and steps
        /// NextRisalto only if the start check left bRisalto true. Any other tipocalcolo value does
        /// nothing.
        /// </summary>
        public void Calculate()
        {
            switch (tipocalcolo)
            {
                case 0: // moto vario
                    Init(ho);
                    do { } while (!Next()); // Loop Until
                    break;
                case 1: //risalto
                    // Set before each run because InitRisalto can only clear it.
                    bRisalto = true;
                    InitRisalto(ho);
                    if (bRisalto)
                        do { } while (!NextRisalto()); // Loop Until
                    break;
            }

        }

        /// <summary>
        /// inizializza variabili
        /// </summary>
        void Init(double ho)
        {
            // Uses the fields sez, Q, pend and L with the start depth passed in, and stores
            // exactly one record.
            results.Clear();

            hu = sez.gethu(Q, pend);// altezza di moto uniforme
            hc = sez.gethc(Q);// altezza di moto critico
            // Example: hu = 1.2 m and hc = 0.8 m give debole; ho = 1.0 m is above hc, so prf =
            // valle.
            if (hu > hc) // alveo debole pend
            {
                alveo = TipoAlveo.debole;
                if (ho > hc) prf = TipoProfilo.valle; else prf = TipoProfilo.monte;

            }
            else //alveo forte pend
            {

                alveo = TipoAlveo.forte;
                if (ho > hc) prf = TipoProfilo.valle; else prf = TipoProfilo.monte;

            }

            // individua le zone in funzione del profilo e dell'alveo

            switch (alveo)
            {
                // On a mild bed, zone uno is above hu, due lies between hc and hu, and tre is at
                // or below hc, all with PREC tolerance. The example above gives due, since 1.0 -
                // 1.2 < 0 and 1.0 - 0.8 > PREC.
                case TipoAlveo.debole:
                    if (ho - hu > PREC) zona = TipoZona.uno;
                    else if (ho - hc > PREC) zona = TipoZona.due;
                    else zona = TipoZona.tre;
                    break;

                // On a steep bed, zone uno is above hc, due runs from hu up to hc, and tre is
                // below hu, compared without tolerance.
                case TipoAlveo.forte:
                    if (ho > hc) zona = TipoZona.uno;
                    else if (ho >= hu) zona = TipoZona.due;
                    else zona = TipoZona.tre;
                    break;
            }

            // inizializza variabili

            DE = Jm = DS = 0;
            if (prf == TipoProfilo.valle)
            {
                // The numeric value of zona sets the step sign. For valle, zones 1 and 3 step down
                // and zone 2 steps up; e.g. dh = 0.010 with zona due gives +0.010. Math.Abs
                // discards any sign left by an earlier run.
                dh = Math.Abs(dh) * Math.Pow(-1, (double)zona);
                S = getL();
            }
            else if (prf == TipoProfilo.monte)
            {
                // For monte the sign is reversed: zones 1 and 3 step up and zone 2 steps down, and
                // distance starts at 0.
                dh = Math.Abs(dh) * Math.Pow(-1, (double)zona + 1);
                S = 0;
            }
            h = ho;
            E = Ep = sez.getH(h, Q);
            Jm = Jp = sez.getJ(h, Q);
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
            {
                dati.S = L + S;
            }
            else
            {
                dati.S = S;
            }
            dati.zita = zita;
            dati.Spinta = Spinta;
            results.Add(dati);

        }
        /// <summary>
        /// Calcolo aggiornamento h
        /// </summary>
        public bool Next()
        {
            // One standard-step increment: shift the depth by dh, re-evaluate H and J, and take
            // the distance as DE / (pend - Jm). Example: DE = 0.002 m, pend = 0.001 and Jm = 0.003
            // give DS = 0.002 / -0.002 = -1 m. Returning true ends the loop in Calculate.
            h = h + dh;
            // Returns false without further work, so the next call adds dh again.
            if (h <= EPS)
                return false;
            // Aggiornamento variabili
            sigma = sez.getSigma(h);
            // Qp is getQu at the current depth and bed slope, while V and the energy terms use the
            // given Q.
            Qp = sez.getQu(h, pend);
            V = Q / sigma;
            E = sez.getH(h, Q);
            J = sez.getJ(h, Q);
            DE = E - Ep;
            Jm = (J + Jp) / 2.0;
            // When Jm equals pend within PREC, the step length would divide by nearly zero, so the
            // profile ends here.
            if (Math.Abs(Jm - pend) < PREC)
                return true;
            DS = DE / (pend - Jm);
            S = S + DS;
            Sp = S;

            // The current energy and slope become the previous ones for the next call's DE and Jm.
            Ep = E;
            Jp = J;

            zita = sez.getZita(h);
            Spinta = sez.getSpinta(Q, h, zita);
            // Length limits use L, not getL(): a valle profile ends when |S| exceeds L, and a
            // monte profile when S exceeds L.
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

            // A step is stored only when Stop() finds no limit. The depth that crosses a threshold
            // is therefore not recorded, apart from the uniform-flow record Stop may add.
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
                if (prf == TipoProfilo.valle)
                {
                    dati.S = L + S;
                }
                else
                {
                    dati.S = S;
                }
                dati.Sp = Sp;
                dati.Ep = Ep;
                dati.Jp = Jp;
                dati.zita = zita;
                dati.Spinta = Spinta;
                results.Add(dati);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Decides whether the current depth ends the profile, first by distance and then by the
        /// threshold for the current direction, bed type and zone. It also appends to results in
        /// one case, so it has a side effect.
        /// </summary>
        public bool Stop()
        {

            if (prf == TipoProfilo.valle)
            {
                // A valle profile starts at getL() and ends when S comes within PREC of zero.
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

            switch (prf)
            {
                // For monte on a mild bed: zones uno and due stop at or below hc, and tre at or
                // above hc. On a steep bed the same tests use hu.
                case TipoProfilo.monte:
                    switch (alveo)
                    {
                        case TipoAlveo.debole:
                            switch (zona)
                            {
                                case TipoZona.uno:
                                    if (h <= hc) 
                                        return true;
                                    else
                                        return false;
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
                            }
                            break;
                        case TipoAlveo.forte:
                            switch (zona)
                            {
                                case TipoZona.uno:
                                    if (h <= hu)
                                        return true;
                                    else
                                        return false;
                                case TipoZona.due:
                                    if (h <= hu)
                                        return true;
                                    else
                                        return false;
                                case TipoZona.tre:
                                    if (h >= hu)
                                    {
                                        // On a steep bed in zone tre, reaching hu appends a
                                        // uniform-flow record placed at position L.
                                        dati =getMotoUniforme();
                                        dati.S = L;
                                        results.Add(dati); 
                                        return true;
                                    }
                                    else
                                        return false;
                            }
                            break;
                    }
                    break;
                // For valle on a mild bed: uno stops below hu, due stops more than PREC above hu,
                // and tre stops below one step |dh|. On a steep bed: uno stops at or below hc, due
                // at or above hc, and tre at or below |dh|.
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
                                case TipoZona.tre:
                                    if (h < Math.Abs(dh))
                                        return true;
                                    else
                                        return false;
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
                            }
                            break;
                    }
                    break;

            }

            // Combinations not matched above never stop here, which leaves the end to the distance
            // and Jm tests in Next.
            return false;
        }

        /// <summary>
        /// inizializza variabili risalto
        /// </summary>
        void InitRisalto(double ho)
        {
            // Prepares the jump search and accepts only a mild bed with a start depth at or below
            // hc; anything else throws. The thrust at normal depth, SpintaUnif, is the fixed
            // reference for every later step. If the start depth already has less thrust, bRisalto
            // is cleared and no stepping follows.
            results.Clear();

            hu = sez.gethu(Q, pend);// altezza di moto uniforme
            hc = sez.gethc(Q);// altezza di moto critico
            if (hu > hc) // alveo debole pend
            {
                alveo = TipoAlveo.debole;
                if (ho > hc) prf = TipoProfilo.valle; else prf = TipoProfilo.monte;

            }
            else //alveo forte pend
            {

                alveo = TipoAlveo.forte;
                if (ho > hc) prf = TipoProfilo.valle; else prf = TipoProfilo.monte;

            }
            if (alveo == TipoAlveo.forte)
                throw new Exception("Alveo a forte pendenza");

            if (ho > hc)
                throw new Exception("Corrente di monte lenta");

            // inizializza variabili

            zita = sez.getZita(hu);
            // SpintaUnif is computed once here and never changes during the search.
            SpintaUnif = sez.getSpinta(Q, hu, zita);
            Spinta = SpintaUnif;

            DE = Jm = DS = 0;
            h = ho;
            S = 0;

            // Unlike Next, a depth at or below EPS throws here instead of stepping again.
            if (h <= EPS)
                throw new Exception("Errore interno");

            // Aggiornamento variabili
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

            if (prf == TipoProfilo.monte && S > getL())
                return;

            // Example: SpintaUnif = 5.0 with a start thrust of 6.2 stores the first record, while
            // 4.1 would clear bRisalto.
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

                return;
            }
            else
                bRisalto = false;
        }
        /// <summary>
        /// Calcolo aggiornamento h risalto
        /// </summary>
        bool NextRisalto()
        {
            // Same energy step as Next, but records store S directly rather than L + S. The search
            // ends unrecorded when Jm matches pend, when S passes getL() on a monte profile, or
            // when the thrust first drops below SpintaUnif.
            h = h + dh;

            if (h <= EPS)
                throw new Exception("Errore interno");

            // Aggiornamento variabili
            sigma = sez.getSigma(h);
            // Velocity here divides Qp, the getQu value at depth h, by sigma.
            Qp = sez.getQu(h, pend);
            V = Qp / sigma;
            E = sez.getH(h, Q);
            J = sez.getJ(h, Q);
            DE = E - Ep;
            Jm = (J + Jp) / 2.0;
            if (Math.Abs(Jm - pend) < PREC)
                return true;
            DS = DE / (pend - Jm);
            S = S + DS;
            Sp = S;

            Ep = E;
            Jp = J;

            zita = sez.getZita(h);
            Spinta = sez.getSpinta(Q, h, zita);

            if (prf == TipoProfilo.monte && S > getL())
                return true;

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
            return true;
        }


        /// <summary>
        /// Builds a record at normal depth hu. Area, Qp, H, J and zita are computed at hu, and Sp
        /// holds the thrust at hu. V, DE, Jm, DS, S and Spinta are copied from the running state of
        /// the last step.
        /// </summary>
        public DatiProfilo getMotoUniforme()
        {
            DatiProfilo dp = new DatiProfilo();
            dp.h = hu;
            dp.sigma = sez.getSigma(hu);
            dp.Qp = sez.getQu(hu, pend);
            dp.V = Qp / sigma;
            dp.E = sez.getH(hu, Q);
            dp.J = sez.getJ(hu, Q);
            dp.DE = E;
            dp.Jm = J;
            dp.DS = DS;
            dp.S = S;
            dp.zita = sez.getZita(hu);
            dp.Sp = sez.getSpinta(Q, hu, dp.zita);
            dp.Ep = dp.E;
            dp.Spinta = Spinta;
            return dp; 
        }

        #region "public enum"


        /// <summary>
        /// Tipo di alveo forte o debole
        /// </summary>
        public enum TipoAlveo
        {
            /// <summary>
            /// Alveo debole
            /// </summary>
            debole = 1
            ,
            /// <summary>
            /// Alveo forte
            /// </summary>
            forte = 2
        }

        /// <summary>
        /// Tipo di profilo monte o valle
        /// </summary>
        public enum TipoProfilo
        {
            /// <summary>
            /// Profilo di monte
            /// </summary>
            monte = 1
            ,
            /// <summary>
            /// Profilo di valle
            /// </summary>
            valle = 2
        }
        /// <summary>
        /// Zona dall'alveo
        /// </summary>
        public enum TipoZona { 
            /// <summary>
            /// Zona 1
            /// </summary>
            uno=1
            ,
            /// <summary>
            /// Zona 2
            /// </summary>
            due=2
            ,
            /// <summary>
            /// Zona 3
            /// </summary>
            tre=3
        }

        #endregion


        /// <summary>
        /// Dati del profilo
        /// </summary>
        public class DatiProfilo
        {
            /// <summary>
            /// One profile point as written by the step methods. Sp, Ep and Jp stay 0 in the
            /// starting record from Init and the first pair of the section march.
            /// </summary>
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
            /// <summary>
            /// In step records Sp is the running distance, but in the record from getMotoUniforme
            /// it holds the thrust at hu.
            /// </summary>
            public double Sp;
            public double Ep;
            public double Jp;
        }
        /// <summary>
        /// Tratto per i profili vari
        /// </summary>
        public class DatiTratto
        {
            /// <summary>
            /// Reach data for the multi-reach overload, which fills hu and hc from sez, pend and
            /// the discharge. No code in this class sets alveo.
            /// </summary>
            public double L;
            public double pend;
            public sezIdr sez;
            public double hu;
            public double hc;
            public TipoAlveo alveo;
        }
    }

}
