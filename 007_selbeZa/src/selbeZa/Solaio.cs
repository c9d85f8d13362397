using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace selbeZa
{
    /// <summary>
    /// Trave continua del solaio: luci (tratti) in sequenza su appoggi, con sbalzi facoltativi alle
    /// estremità. Risolve con l'equazione dei tre momenti i momenti sugli appoggi per ogni
    /// combinazione (quasi permanente, frequente, rara, ultima, ultima sismica) e per ogni
    /// condizione di carico: la condizione 1 carica tutte le luci con G e Q, la condizione k+1 la
    /// sola luce k con il carico variabile. Gli inviluppi sommano alla condizione 1 i contributi
    /// sfavorevoli delle singole luci.
    /// Unità interne: metri, tonnellate (t/m i carichi, t·m i momenti); gli ingressi e le uscite
    /// si convertono con setInputSdM e setOutputSdM (1 t = 10 kN, come in verStructCA).
    /// </summary>
    public class Solaio
    {
        public enum Err { Internal }

        /// <summary>
        /// Coefficienti delle azioni per combinazione (righe come _ListofCombinazioniSL:
        /// quasi permanente, frequente, rara, ultima, ultima sismica) e colonne
        /// [G1 fav, G1 sfav, G2 fav, G2 sfav, Q fav, Q sfav]; le luci usano i valori sfavorevoli.
        /// </summary>
        public static double[,] _cmb = new double[,] {
            { 1.0, 1.0, 1.0, 1.0, 0.0, 1.0 },
            { 1.0, 1.0, 1.0, 1.0, 0.0, 1.0 },
            { 1.0, 1.0, 1.0, 1.0, 0.0, 1.0 },
            { 1.0, 1.3, 0.0, 1.5, 0.0, 1.5 },
            { 1.0, 1.0, 1.0, 1.0, 0.0, 1.0 } };
        /// <summary>
        /// Coefficienti psi0, psi1, psi2 per categoria di carico variabile (NTC08 tab. 2.5.I):
        /// righe 0-7 categorie A-H (tQk del tratto), 8 vento, 9 neve.
        /// </summary>
        public static double[,] _psi = new double[,] {
            { 0.7, 0.5, 0.3 },
            { 0.7, 0.5, 0.3 },
            { 0.7, 0.7, 0.6 },
            { 0.7, 0.7, 0.6 },
            { 1.0, 0.9, 0.8 },
            { 0.7, 0.7, 0.6 },
            { 0.7, 0.5, 0.3 },
            { 0.0, 0.0, 0.0 },
            { 0.6, 0.2, 0.0 },
            { 0.5, 0.2, 0.0 } };
        public static string[] _ListofCombinazioniSL = NTC08._ListofCombinazioniSL;
        public static string[] _ListofCombinazioniTA = NTC08._ListofCombinazioniTA;
        public static string[] _ListofTipoAmbiente = NTC08._ListofTipoAmbiente;

        public List<Tratto> tratti = new List<Tratto>();
        public List<Appoggio> appoggi = new List<Appoggio>();
        /// <summary>
        /// tratto e appoggio correnti dei cicli delle sottoclassi
        /// </summary>
        public Tratto tratto;
        public Appoggio appoggio;
        public bool bSbalzoSx = false;
        public bool bSbalzoDx = false;
        /// <summary>
        /// metodo di verifica: 0 tensioni ammissibili, 1 stati limite
        /// </summary>
        public int Metodo = 1;
        /// <summary>
        /// combinazione in calcolo, indice di _ListofCombinazioniSL (0-2 esercizio, 3-4 ultime)
        /// </summary>
        public int combinazioneSL = 3;
        public int iOpt_ArmFess = 0;
        /// <summary>
        /// tipo di solaio: 0 latero-cemento, 1 travetti o lastre
        /// </summary>
        public int TipoSolaio = 0;
        /// <summary>
        /// momento di semi-incastro sugli appoggi di estremità senza sbalzo: -q·L²/FSemiInc
        /// </summary>
        public bool bOpt_Semincastro = false;
        public double FSemiInc = 24.0;
        public bool bIsCalc = false;
        public double Gcls = 2.5;
        public double Tauco = 6.0;
        public double Tauc1 = 18.0;
        /// <summary>
        /// passo in metri delle scansioni lungo le luci
        /// </summary>
        public double passo = 0.1;
        public List<string> warnings = new List<string>();

        public double fOutLunghezze = 1.0;
        public double fOutAree = 10000.0;
        public double fOutCarichi = 10.0;
        public double fOutForze = 10.0;
        public double fOutMomenti = 10.0;
        private double fInLunghezze = 1.0;
        private double fInCarichi = 0.1;
        private double fInForze = 0.1;

        private bool bLog;
        private StringBuilder log = new StringBuilder();
        private string error = "";
        private int combinazione = 4;
        private int condizione = 1;
        private double[] qG = new double[0];
        private double[] qQ = new double[0];

        public Solaio(bool bLog)
        {
            this.bLog = bLog;
        }

        #region log ed errori
        public void AddLog(string s)
        {
            if (bLog) log.AppendLine(s);
        }
        public void AddWarning(string s)
        {
            warnings.Add(s);
            log.AppendLine("WARNING: " + s);
        }
        public void SaveLog(string filename)
        {
            File.WriteAllText(filename, log.ToString());
        }
        /// <summary>
        /// registra l'errore e interrompe il calcolo con un'eccezione
        /// </summary>
        public void SetError(string s)
        {
            error = s;
            log.AppendLine("ERRORE: " + s);
            throw new Exception(s);
        }
        public void SetError(Err e)
        {
            SetError(e == Err.Internal ? "Errore interno" : e.ToString());
        }
        public string getError()
        {
            return error;
        }
        #endregion

        #region unità di misura
        public void setInputSdM(uSdM uL, uSdM uQ, uSdM uF)
        {
            fInLunghezze = 1.0 / fattoreLunghezza(uL);
            fInCarichi = 1.0 / fattoreForza(uQ);
            fInForze = 1.0 / fattoreForza(uF);
        }
        public void setOutputSdM(uSdM uL, uSdM uA, uSdM uQ, uSdM uF, uSdM uM)
        {
            fOutLunghezze = fattoreLunghezza(uL);
            double fl = fattoreLunghezza(uA == uSdM.cmq ? uSdM.cm : (uA == uSdM.mmq ? uSdM.mm : uSdM.m));
            fOutAree = fl * fl;
            fOutCarichi = fattoreForza(uQ);
            fOutForze = fattoreForza(uF);
            fOutMomenti = fattoreForza(uM);
        }
        /// <summary>
        /// metri nell'unità indicata
        /// </summary>
        private static double fattoreLunghezza(uSdM u)
        {
            if (u == uSdM.cm) return 100.0;
            if (u == uSdM.mm) return 1000.0;
            return 1.0;
        }
        /// <summary>
        /// tonnellate (t, t/m, t·m) nell'unità di forza indicata (1 t = 10 kN = 1000 daN = 1000 kg)
        /// </summary>
        private static double fattoreForza(uSdM u)
        {
            if (u == uSdM.kN || u == uSdM.kNm || u == uSdM.kN_mq || u == uSdM.kN_m) return 10.0;
            if (u == uSdM.daN_mq || u == uSdM.kg || u == uSdM.kg_m || u == uSdM.kg_mq) return 1000.0;
            return 1.0;
        }
        #endregion

        #region geometria
        /// <summary>
        /// Aggiunge una luce in fondo; lunghezze e carichi nelle unità di setInputSdM. E è il modulo
        /// elastico in N/mm² (0: quello del materiale di default).
        /// </summary>
        public Tratto addLuce(string link, double L, double G1, double G2, double Qk, int tQk, double Qneve, double Qvento, double E, double H, double Hs, double Lt, double It)
        {
            Tratto t = new Tratto(link, L * fInLunghezze, G1 * fInCarichi, G2 * fInCarichi, Qk * fInCarichi, tQk, Qneve * fInCarichi, Qvento * fInCarichi, E,
                H * fInLunghezze, Hs * fInLunghezze, Lt * fInLunghezze, It * fInLunghezze);
            tratti.Add(t);
            return t;
        }
        /// <summary>
        /// Aggiunge un appoggio di larghezza B in fondo.
        /// </summary>
        public Appoggio addAppoggio(string link, double B)
        {
            Appoggio a = new Appoggio(link, B * fInLunghezze);
            appoggi.Add(a);
            return a;
        }
        public void setSbalzoSx(bool b) { bSbalzoSx = b; }
        public void setSbalzoDx(bool b) { bSbalzoDx = b; }

        /// <summary>
        /// Posizioni progressive di luci e appoggi e larghezze degli appoggi ai lati delle luci.
        /// </summary>
        public void updateLuci()
        {
            double x = 0;
            for (int i = 1; i <= tratti.Count; i++)
            {
                tratti[i - 1].xo = x;
                x += tratti[i - 1].L;
                tratti[i - 1].Lsx = getLarghezzaAppoggioSx(i);
                tratti[i - 1].Ldx = getLarghezzaAppoggioDx(i);
            }
            for (int j = 1; j <= appoggi.Count; j++)
            {
                int t = getTrattoDxApp(j);
                if (t > 0) appoggi[j - 1].xo = tratti[t - 1].xo;
                else
                {
                    t = getTrattoSxApp(j);
                    appoggi[j - 1].xo = t > 0 ? tratti[t - 1].xo + tratti[t - 1].L : 0.0;
                }
            }
        }

        public int getNumLuci() { return tratti.Count; }
        public int getNumAppoggi() { return appoggi.Count; }
        public string getLinkLuce(int i) { return tratti[i - 1].link; }
        public string getLinkAppoggio(int i) { return appoggi[i - 1].link; }
        public double getLuceTratto(int i) { return tratti[i - 1].L * fOutLunghezze; }
        public double getHTratto(int i) { return tratti[i - 1].H * fOutLunghezze; }
        public double getHsTratto(int i) { return tratti[i - 1].Hs * fOutLunghezze; }
        public double getLtTratto(int i) { return tratti[i - 1].Lt * fOutLunghezze; }
        public double getItTratto(int i) { return tratti[i - 1].It * fOutLunghezze; }
        public double getXoLuce(int i) { return tratti[i - 1].xo * fOutLunghezze; }
        public double getXAppoggio(int i) { return appoggi[i - 1].xo * fOutLunghezze; }
        public double getLtot()
        {
            double l = 0;
            foreach (Tratto t in tratti) l += t.L;
            return l * fOutLunghezze;
        }

        /// <summary>
        /// appoggio (da 1) a sinistra della luce t, 0 per lo sbalzo sinistro
        /// </summary>
        public int getAppoggioSxTratto(int t)
        {
            int a = bSbalzoSx ? t - 1 : t;
            return (a >= 1 && a <= appoggi.Count) ? a : 0;
        }
        /// <summary>
        /// appoggio (da 1) a destra della luce t, 0 per lo sbalzo destro
        /// </summary>
        public int getAppoggioDxTratto(int t)
        {
            int a = bSbalzoSx ? t : t + 1;
            return (a >= 1 && a <= appoggi.Count) ? a : 0;
        }
        /// <summary>
        /// luce (da 1) a sinistra dell'appoggio a, 0 se non c'è
        /// </summary>
        public int getTrattoSxApp(int a)
        {
            int t = bSbalzoSx ? a : a - 1;
            return (t >= 1 && t <= tratti.Count) ? t : 0;
        }
        public int getTrattoDxApp(int a)
        {
            int t = bSbalzoSx ? a + 1 : a;
            return (t >= 1 && t <= tratti.Count) ? t : 0;
        }
        /// <summary>
        /// larghezza in metri dell'appoggio a sinistra della luce t (0 senza appoggio)
        /// </summary>
        public double getLarghezzaAppoggioSx(int t)
        {
            int a = getAppoggioSxTratto(t);
            return a == 0 ? 0.0 : appoggi[a - 1].B;
        }
        public double getLarghezzaAppoggioDx(int t)
        {
            int a = getAppoggioDxTratto(t);
            return a == 0 ? 0.0 : appoggi[a - 1].B;
        }
        #endregion

        #region calcolo
        public virtual void init()
        {
            updateLuci();
        }

        /// <summary>
        /// Controlla che le luci poggino sugli appoggi: una luce in più degli appoggi meno uno per
        /// ogni sbalzo, almeno due appoggi.
        /// </summary>
        public virtual void check()
        {
            AddLog("->check()");
            if (tratti.Count == 0) SetError("Nessuna luce definita");
            if (tratti.Count > Tratto.maxTratti) SetError("Numero di luci maggiore di " + Tratto.maxTratti.ToString());
            int n = tratti.Count - (bSbalzoSx ? 1 : 0) - (bSbalzoDx ? 1 : 0);
            if (n < 1) SetError("Nessuna luce tra due appoggi");
            if (appoggi.Count != n + 1) SetError("Numero di appoggi (" + appoggi.Count.ToString() + ") non congruente con le luci (" + n.ToString() + ")");
            foreach (Tratto t in tratti)
                if (t.L <= 0) SetError(t.link + ": luce nulla");
            AddLog("<-check()");
        }

        public virtual void ControlliNormativi()
        {
        }

        public virtual void AssignResistenzePerVerifiche()
        {
        }

        /// <summary>
        /// Calcolo completo: per ogni combinazione e condizione di carico i momenti e i tagli delle
        /// luci, poi le resistenze per le verifiche della combinazione ultima.
        /// </summary>
        public virtual void Verifica()
        {
            AddLog("->Verifica()");
            init();
            check();
            ControlliNormativi();
            for (int c = 0; c < getMaxCombinazione(); c++)
            {
                combinazioneSL = c;
                DefinisciStrutturaSL();
                for (int k = 1; k <= getMaxCondizione(); k++)
                    CalcolaCondizione(k);
            }
            combinazioneSL = 3;
            AssignResistenzePerVerifiche();
            for (int i = 1; i <= tratti.Count; i++)
                tratti[i - 1].zmax = getZmaxTratto(i);
            bIsCalc = true;
            AddLog("<-Verifica()");
        }

        /// <summary>
        /// Carichi delle luci per la combinazione combinazioneSL: permanenti con i coefficienti
        /// sfavorevoli, variabili con quelli sfavorevoli e i psi della combinazione (il variabile
        /// del tratto principale, neve e vento accompagnatori).
        /// </summary>
        public void DefinisciStrutturaSL()
        {
            int c = combinazioneSL;
            qG = new double[tratti.Count];
            qQ = new double[tratti.Count];
            for (int i = 1; i <= tratti.Count; i++)
            {
                Tratto t = tratti[i - 1];
                int cat = Math.Max(0, Math.Min(7, t.tQk));
                double psiQ;
                int pAcc;
                if (c == 3 || c == 2) { psiQ = 1.0; pAcc = 0; }
                else if (c == 1) { psiQ = _psi[cat, 1]; pAcc = 2; }
                else { psiQ = _psi[cat, 2]; pAcc = 2; }
                qG[i - 1] = _cmb[c, 1] * t.G1 + _cmb[c, 3] * t.G2;
                qQ[i - 1] = _cmb[c, 5] * (psiQ * t.Qk + _psi[9, pAcc] * t.Qneve + _psi[8, pAcc] * t.Qvento);
            }
            AddLog("Combinazione " + _ListofCombinazioniSL[c]);
        }

        /// <summary>
        /// Condizione 1: tutte le luci con G e Q; condizione k > 1: solo la luce k - 1 con Q.
        /// I risultati vanno nelle tabelle dei tratti alla riga k - 1, colonna combinazioneSL.
        /// </summary>
        public void CalcolaCondizione(int k)
        {
            int n = tratti.Count;
            int c = combinazioneSL;
            double[] q = new double[n];
            for (int i = 1; i <= n; i++)
            {
                if (k == 1) q[i - 1] = qG[i - 1] + qQ[i - 1];
                else q[i - 1] = (i == k - 1) ? qQ[i - 1] : 0.0;
            }
            double[] Ma = getMomentiAppoggi(q);
            for (int i = 1; i <= n; i++)
            {
                Tratto t = tratti[i - 1];
                double L = t.L;
                int aSx = getAppoggioSxTratto(i);
                int aDx = getAppoggioDxTratto(i);
                double m1 = aSx == 0 ? 0.0 : Ma[aSx - 1];
                double m2 = aDx == 0 ? 0.0 : Ma[aDx - 1];
                t.Q[k - 1, c] = q[i - 1];
                t.M1[k - 1, c] = m1;
                t.M2[k - 1, c] = m2;
                t.T1[k - 1, c] = momento.T(m1, m2, q[i - 1], L, 0.0);
                t.T2[k - 1, c] = momento.T(m1, m2, q[i - 1], L, L);
                t.M12[k - 1, c] = momento.M(m1, m2, q[i - 1], L, momento.zmax(m1, m2, q[i - 1], L));
            }
            for (int i = 1; i <= n; i++)
            {
                double f = 0;
                for (int j = 0; j <= 20; j++)
                    f = Math.Max(f, Math.Abs(freccia(i, tratti[i - 1].L * j / 20.0, k, c)));
                tratti[i - 1].fmax[k - 1, c] = f;
            }
        }

        /// <summary>
        /// Momenti sugli appoggi (negativi se tendono le fibre superiori): sbalzi isostatici,
        /// appoggi interni dall'equazione dei tre momenti risolta con l'algoritmo di Thomas.
        /// </summary>
        private double[] getMomentiAppoggi(double[] q)
        {
            int m = appoggi.Count;
            int n = tratti.Count;
            double[] M = new double[m];
            if (m == 0) return M;
            if (bSbalzoSx) M[0] = -q[0] * tratti[0].L * tratti[0].L / 2.0;
            if (bSbalzoDx) M[m - 1] = -q[n - 1] * tratti[n - 1].L * tratti[n - 1].L / 2.0;
            int ni = m - 2;
            if (ni <= 0) return M;
            double[] a = new double[ni], b = new double[ni], cc = new double[ni], d = new double[ni];
            for (int j = 2; j <= m - 1; j++)
            {
                int ta = getTrattoSxApp(j);
                int tb = getTrattoDxApp(j);
                double fa = tratti[ta - 1].L / getEJ(ta);
                double fb = tratti[tb - 1].L / getEJ(tb);
                int r = j - 2;
                a[r] = fa;
                b[r] = 2.0 * (fa + fb);
                cc[r] = fb;
                d[r] = -(q[ta - 1] * Math.Pow(tratti[ta - 1].L, 3) / (4.0 * getEJ(ta)) + q[tb - 1] * Math.Pow(tratti[tb - 1].L, 3) / (4.0 * getEJ(tb)));
            }
            d[0] -= a[0] * M[0];
            d[ni - 1] -= cc[ni - 1] * M[m - 1];
            for (int r = 1; r < ni; r++)
            {
                double w = a[r] / b[r - 1];
                b[r] -= w * cc[r - 1];
                d[r] -= w * d[r - 1];
            }
            double[] x = new double[ni];
            x[ni - 1] = d[ni - 1] / b[ni - 1];
            for (int r = ni - 2; r >= 0; r--)
                x[r] = (d[r] - cc[r] * x[r + 1]) / b[r];
            for (int r = 0; r < ni; r++) M[r + 1] = x[r];
            return M;
        }

        /// <summary>
        /// Rigidezza flessionale della luce in t·m²: profilato (Iy in cm⁴, acciaio 210000 N/mm²),
        /// altrimenti sezione a T (ala It x Hs, anima Lt x H) o rettangolare, con il modulo del
        /// tratto o 30000 N/mm².
        /// </summary>
        private double getEJ(int i)
        {
            Tratto t = tratti[i - 1];
            double E = t.E > 0 ? t.E : (t.profilato != null ? 210000.0 : 30000.0);
            double J;
            if (t.profilato != null && t.profilato.getIy() > 0)
                J = t.profilato.getIy() * 1e-8;
            else
            {
                double bw = t.Lt > 0 ? t.Lt : t.It;
                if (bw <= 0) bw = 1.0;
                double h = t.H > 0 ? t.H : 1.0;
                if (t.It > bw && t.Hs > 0 && t.Hs < h)
                {
                    double af = t.It * t.Hs, aw = bw * (h - t.Hs);
                    double yf = t.Hs / 2.0, yw = t.Hs + (h - t.Hs) / 2.0;
                    double yg = (af * yf + aw * yw) / (af + aw);
                    J = t.It * Math.Pow(t.Hs, 3) / 12.0 + af * Math.Pow(yg - yf, 2)
                        + bw * Math.Pow(h - t.Hs, 3) / 12.0 + aw * Math.Pow(yw - yg, 2);
                }
                else
                    J = bw * Math.Pow(h, 3) / 12.0;
            }
            return E * 100.0 * J;
        }

        /// <summary>
        /// Freccia (positiva verso il basso, m) nella luce t all'ascissa x: trave appoggiata con i
        /// momenti di estremità; gli sbalzi aggiungono la rotazione dell'appoggio.
        /// </summary>
        private double freccia(int t, double x, int k, int c)
        {
            Tratto tr = tratti[t - 1];
            double L = tr.L, q = tr.Q[k - 1, c], EJ = getEJ(t);
            double m1 = tr.M1[k - 1, c], m2 = tr.M2[k - 1, c];
            bool sbSx = bSbalzoSx && t == 1;
            bool sbDx = bSbalzoDx && t == tratti.Count;
            if (!sbSx && !sbDx)
                return q * x * (Math.Pow(L, 3) - 2 * L * x * x + Math.Pow(x, 3)) / (24.0 * EJ)
                    + x * (L - x) / (6.0 * EJ * L) * (m1 * (2 * L - x) + m2 * (L + x));
            // sbalzo: a è la distanza dall'appoggio; rotazione dell'appoggio dalla luce adiacente
            double a = sbSx ? L - x : x;
            int ta = sbSx ? t + 1 : t - 1;
            double rot = 0;
            if (ta >= 1 && ta <= tratti.Count)
            {
                Tratto tb = tratti[ta - 1];
                double Lb = tb.L, qb = tb.Q[k - 1, c], EJb = getEJ(ta), n1 = tb.M1[k - 1, c], n2 = tb.M2[k - 1, c];
                // pendenza della linea elastica della luce adiacente all'estremo sull'appoggio
                if (sbSx) rot = qb * Math.Pow(Lb, 3) / (24.0 * EJb) + (2 * n1 + n2) * Lb / (6.0 * EJb);
                else rot = -(qb * Math.Pow(Lb, 3) / (24.0 * EJb) + (n1 + 2 * n2) * Lb / (6.0 * EJb));
            }
            double own = q * a * a * (6 * L * L - 4 * L * a + a * a) / (24.0 * EJ);
            return own - (sbSx ? rot : -rot) * a;
        }

        /// <summary>
        /// formule della luce con momenti di estremità m1, m2 e carico uniforme q
        /// </summary>
        private static class momento
        {
            public static double M(double m1, double m2, double q, double L, double x)
            {
                return m1 * (1 - x / L) + m2 * x / L + q * x * (L - x) / 2.0;
            }
            public static double T(double m1, double m2, double q, double L, double x)
            {
                return (m2 - m1) / L + q * (L / 2.0 - x);
            }
            public static double zmax(double m1, double m2, double q, double L)
            {
                if (q == 0) return m1 >= m2 ? 0.0 : L;
                return Math.Max(0.0, Math.Min(L, L / 2.0 + (m2 - m1) / (q * L)));
            }
        }
        #endregion

        #region combinazioni e condizioni
        public int getMaxCombinazione() { return _ListofCombinazioniSL.Length; }
        public int getMaxCondizione() { return tratti.Count + 1; }
        public void setCombinazione(int c) { combinazione = c; }
        public void setCondizione(int k) { condizione = k; }
        public int getCombinazione() { return combinazione; }
        public int getCondizione() { return condizione; }

        /// <summary>
        /// coefficienti delle azioni di calcolo allo SLU (permanenti strutturali, non strutturali,
        /// variabili)
        /// </summary>
        public void setCoefficientiAzioniSLU(double gG1, double gG2, double gQ)
        {
            _cmb[3, 1] = gG1;
            _cmb[3, 3] = gG2;
            _cmb[3, 5] = gQ;
        }

        private static int indice(tCombinazione c)
        {
            switch (c)
            {
                case tCombinazione.qpermanente: return 0;
                case tCombinazione.frequente: return 1;
                case tCombinazione.rara: return 2;
                default: return 3;
            }
        }
        private int cc() { return Math.Max(0, Math.Min(getMaxCombinazione(), combinazione) - 1); }
        private int kk() { return Math.Max(0, Math.Min(getMaxCondizione(), condizione) - 1); }
        #endregion

        #region risultati della combinazione e condizione correnti
        public double getQ(int t) { return tratti[t - 1].Q[kk(), cc()] * fOutCarichi; }
        public double getM1(int t) { return tratti[t - 1].M1[kk(), cc()] * fOutMomenti; }
        public double getM2(int t) { return tratti[t - 1].M2[kk(), cc()] * fOutMomenti; }
        public double getM12(int t) { return tratti[t - 1].M12[kk(), cc()] * fOutMomenti; }
        public double getT1(int t) { return tratti[t - 1].T1[kk(), cc()] * fOutForze; }
        public double getT2(int t) { return tratti[t - 1].T2[kk(), cc()] * fOutForze; }
        /// <summary>
        /// freccia massima della luce, in metri
        /// </summary>
        public double getFMax(int t) { return tratti[t - 1].fmax[kk(), cc()]; }
        /// <summary>
        /// freccia in metri all'ascissa x della luce t con tutte le luci caricate
        /// </summary>
        public double getFreccia(int t, double x, tCombinazione comb)
        {
            return freccia(t, x, 1, indice(comb));
        }
        #endregion

        #region inviluppi
        /// <summary>
        /// momento (t·m) della condizione k nella combinazione c
        /// </summary>
        private double Mk(int t, double x, int k, int c)
        {
            Tratto tr = tratti[t - 1];
            return momento.M(tr.M1[k - 1, c], tr.M2[k - 1, c], tr.Q[k - 1, c], tr.L, x);
        }
        private double Tk(int t, double x, int k, int c)
        {
            Tratto tr = tratti[t - 1];
            return momento.T(tr.M1[k - 1, c], tr.M2[k - 1, c], tr.Q[k - 1, c], tr.L, x);
        }
        /// <summary>
        /// inviluppo: condizione 1 meno i contributi delle luci di segno opposto a quello cercato
        /// </summary>
        private double inviluppoM(int t, double x, int c, bool bMax)
        {
            double v = Mk(t, x, 1, c);
            for (int k = 2; k <= getMaxCondizione(); k++)
            {
                double m = Mk(t, x, k, c);
                if (bMax && m < 0) v -= m;
                if (!bMax && m > 0) v -= m;
            }
            return bMax ? v : semincastro(t, x, c, v);
        }
        /// <summary>
        /// Con il semi-incastro le luci di estremità senza sbalzo hanno anche il diagramma della
        /// condizione 1 con momento -q·L²/FSemiInc sull'appoggio esterno.
        /// </summary>
        private double semincastro(int t, double x, int c, double v)
        {
            if (!bOpt_Semincastro || FSemiInc <= 0) return v;
            Tratto tr = tratti[t - 1];
            double q = tr.Q[0, c], L = tr.L, mse = -q * L * L / FSemiInc;
            if (t == 1 && !bSbalzoSx)
                v = Math.Min(v, momento.M(mse, tr.M2[0, c], q, L, x));
            if (t == tratti.Count && !bSbalzoDx)
                v = Math.Min(v, momento.M(tr.M1[0, c], mse, q, L, x));
            return v;
        }
        private double inviluppoT(int t, double x, int c, bool bMax)
        {
            double v = Tk(t, x, 1, c);
            for (int k = 2; k <= getMaxCondizione(); k++)
            {
                double m = Tk(t, x, k, c);
                if (bMax && m < 0) v -= m;
                if (!bMax && m > 0) v -= m;
            }
            return v;
        }
        /// <summary>
        /// inviluppo traslato della distanza 0.9·H (NTC08 4.1.2.1.3.1): il valore più sfavorevole
        /// entro ±0.9·H lungo la luce
        /// </summary>
        private double inviluppoMtrasl(int t, double x, int c, bool bMax)
        {
            double L = tratti[t - 1].L;
            double a1 = 0.9 * tratti[t - 1].H;
            double v = inviluppoM(t, x, c, bMax);
            for (int j = -10; j <= 10; j++)
            {
                double xx = x + a1 * j / 10.0;
                if (xx < 0 || xx > L) continue;
                double m = inviluppoM(t, xx, c, bMax);
                v = bMax ? Math.Max(v, m) : Math.Min(v, m);
            }
            return v;
        }

        /// <summary>
        /// inviluppo dei momenti che tendono le fibre inferiori (massimi)
        /// </summary>
        public double getInvInfM(int t, double x, tCombinazione comb)
        {
            return inviluppoM(t, x, indice(comb), true) * fOutMomenti;
        }
        /// <summary>
        /// inviluppo dei momenti che tendono le fibre superiori (minimi)
        /// </summary>
        public double getInvSupM(int t, double x, tCombinazione comb)
        {
            return inviluppoM(t, x, indice(comb), false) * fOutMomenti;
        }
        public double getInvInfMtrasl(int t, double x, tCombinazione comb)
        {
            return inviluppoMtrasl(t, x, indice(comb), true) * fOutMomenti;
        }
        public double getInvSupMtrasl(int t, double x, tCombinazione comb)
        {
            return inviluppoMtrasl(t, x, indice(comb), false) * fOutMomenti;
        }
        /// <summary>
        /// inviluppo dei tagli: massimi
        /// </summary>
        public double getInvSupT(int t, double x, tCombinazione comb)
        {
            return inviluppoT(t, x, indice(comb), true) * fOutForze;
        }
        /// <summary>
        /// inviluppo dei tagli: minimi
        /// </summary>
        public double getInvInfT(int t, double x, tCombinazione comb)
        {
            return inviluppoT(t, x, indice(comb), false) * fOutForze;
        }

        /// <summary>
        /// la sezione ha le fibre superiori tese: il momento negativo dell'inviluppo ultimo supera
        /// quello positivo
        /// </summary>
        public bool isSezSup(int t, double x)
        {
            return -inviluppoM(t, x, 3, false) > inviluppoM(t, x, 3, true);
        }

        /// <summary>
        /// ascissa del massimo momento positivo dell'inviluppo ultimo nella luce t (passo 1 cm)
        /// </summary>
        public double getZmaxTratto(int t)
        {
            double L = tratti[t - 1].L;
            int n = Math.Max(1, (int)Math.Round(L / 0.01));
            double zm = L / 2.0, mm = double.MinValue;
            for (int j = 0; j <= n; j++)
            {
                double x = L * j / n;
                double m = inviluppoM(t, x, 3, true);
                if (m > mm + 1e-9) { mm = m; zm = x; }
            }
            return Math.Round(zm, 2);
        }

        /// <summary>
        /// massimo momento positivo dell'inviluppo ultimo nella luce t
        /// </summary>
        public double getMaxInvInfM(int t)
        {
            return getInvInfM(t, getZmaxTratto(t), tCombinazione.ultima);
        }
        /// <summary>
        /// momento negativo dell'inviluppo ultimo all'ascissa x della luce t
        /// </summary>
        public double getMaxInvSupM(int t, double x)
        {
            return getInvSupM(t, x, tCombinazione.ultima);
        }
        private double maxAbs(Func<int, double, double> f)
        {
            double v = 0;
            for (int t = 1; t <= tratti.Count; t++)
                for (int j = 0; j <= 100; j++)
                    v = Math.Max(v, Math.Abs(f(t, tratti[t - 1].L * j / 100.0)));
            return v;
        }
        /// <summary>
        /// massimi in valore assoluto degli inviluppi ultimi su tutto il solaio
        /// </summary>
        public double getMaxInvSupM() { return maxAbs((t, x) => getInvSupM(t, x, tCombinazione.ultima)); }
        public double getMaxInvInfM() { return maxAbs((t, x) => getInvInfM(t, x, tCombinazione.ultima)); }
        public double getMaxInvSupT() { return maxAbs((t, x) => getInvSupT(t, x, tCombinazione.ultima)); }
        public double getMaxInvInfT() { return maxAbs((t, x) => getInvInfT(t, x, tCombinazione.ultima)); }
        #endregion

        /// <summary>
        /// momenti resistenti delle armature superiori e inferiori; le sottoclassi con armature li
        /// calcolano
        /// </summary>
        public virtual double getMrSup(int t, double x) { return 0.0; }
        public virtual double getMrInf(int t, double x) { return 0.0; }

        #region ascisse delle verifiche
        public virtual double[] getProgVerificheSLU(int t)
        {
            return new double[] { 0.0, getZmaxTratto(t), tratti[t - 1].L };
        }
        public virtual double[] getProgVerificheSLE(int t)
        {
            return new double[] { getZmaxTratto(t) };
        }
        public virtual double[] getProgVerificheFUOCO(int t)
        {
            return new double[] { 0.0, getZmaxTratto(t), tratti[t - 1].L };
        }
        #endregion
    }
}
