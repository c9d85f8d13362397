/*
 * Sizes a flue system in two ways. The calcola path runs init, then calcolicanaledifumo, then
 * calcolicamino on the scalar fields of one connector and one chimney. Each loop iterates the mean
 * gas temperature while calcolo_pressione fills fr, pt and pst, and the connector's outlet
 * temperature TUSCCF becomes the chimney's inlet. The network path (calculateCaminoSingolo,
 * calculateCanneCollettive) loads each Condizione into the generators, comignoli and ambiente,
 * then calls Tratto.calcola on every segment until all report done. The static fields ta, sh and
 * se are shared by every instance and rewritten inside the loops, so the static formulas read
 * whatever the last step left there.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// classe utilizzata per il calcolo di canne fumarie di camini singoli e multipli e per i cnali fumi 
    /// </summary>
    public partial class ImpiantoSmaltimentoFumi
    {
        /// <summary>
        /// Operating mode passed to getSh and getSe and read by calculateCaminoSingolo and
        /// Tratto.calcola: 0 selects the dew-point and pz checks and the first set of pz formulas,
        /// and any other value selects the second set.
        /// </summary>
        public static int Funzionamento = 0;
        /// <summary>
        /// Static air constant used by init through PARIA and calc_roest and directly by pstatica;
        /// Ambiente has its own RARIA and QUOTA fields, so changing one pair does not change the
        /// other.
        /// </summary>
        public static double RARIA = 288;
        public static double QUOTA = 50.0;

        /// <summary>
        /// Length of every per-condition array in Tratto, so at most four conditions can be
        /// computed; the condition index cc runs from 1 to MAX_COND.
        /// </summary>
        public const int MAX_COND = 4;

        public ImpiantoSmaltimentoFumi.Ambiente ambiente;

        /// <summary>
        /// Filled through the add methods. calculateCaminoSingolo compares tratti[0] with
        /// tratti[1], and both calculate methods pass generatori[0] to Tratto.calcola as the gas
        /// source.
        /// </summary>
        public List<Condizione> condizioni;
        public List<Generatore> generatori;
        public List<Tratto> tratti;
        public List<Comignolo> comignoli;

        /// <summary>
        /// External temperatures of chimney and connector: the loops copy them into the static ta
        /// before each pressure calculation and use them as convergence start and cooling sink.
        /// </summary>
        public double test_cam = 20.0;

        public double test_cf = 20.0;
        public double qnom = 25.0;
        public double rend = 93;

        public double co2p = 8.0;
        public double PL;
        /// <summary>
        /// Generator outlet temperature: both the first guess and the fixed inlet temperature of
        /// the connector loop.
        /// </summary>
        public double TGENER = 100.0;
        public double roest;
        public double qfoc;
        public double pgener = 3.0;
        public double dgener = 0.12;
        public double h = 8.0;
        public double diamc = 0.110;
        public double spess_cam = 0.0250;
        public double kconcC = 1.5;
        public double rug_cam = 0.001;
        public double lungh = 8.0;
        public double M;
        public double alfaest_cam = 23.0;
        public double tusc;
        public double diamcf = 0.120;
        public double spess_cf = 0.0250;
        public double rug_cf = 0.001;
        public double lunghcf = 1.0;
        public double hf = 0.500;
        public double kappa_fin = 0;
        public double kconcV = 1.5;
        public double alfaest = 8;
        public double alfaest_cf = 8.0;
        public double lamdaisol = 0.0;

        public double pst;
        public double pt;
        public double pb;
        public double alfaint;
        public double TUSCCF;
        public double prv;
        /// <summary>
        /// Reset for each condition by getSh and getSe: sh scales the wall and outer resistances in
        /// the transmittance formulas, and se scales the summed pressure losses.
        /// </summary>
        public static double sh = 1;
        public static double se = 1;

        private double res;
        private double fr;
        private double tmediav;
        private double cpfumi;
        private double tmediac;
        /// <summary>
        /// Ambient temperature read by the formulas that take no ta argument (calcFrCondotto,
        /// calcolo_pressione, Tratto.calcolaK, Ambiente.getPressionARIA); the loops overwrite it
        /// with test_cf, test_cam or Tratto.Test.
        /// </summary>
        public static double ta = 20;
        private double prc;
        private double phc;
        private double phv;
        public double pz;
        public double pze;
        public double pgv;
        public double tiob;

        /// <summary>
        /// Grows linearly with the CO2 share: co2p = 8 gives 287 * 1.000256 ≈ 287.07.
        /// </summary>
        public static double rfumi(double co2p)
        {
            /* costante specifica fumi */
            return 287.0 * (1 + (0.0032 * co2p / 100.0));
        }

        /// <summary>
        /// Ideal-gas density with temp in °C shifted by 273; PL = 96000, temp = 120 and co2p = 8
        /// give 96000 / (287.07 * 393) ≈ 0.851.
        /// </summary>
        public static double ROFUMI(double PL, double temp, double co2p)
        {
            /* PL Pa 
             * temp C
             * co2p % */
            return PL / (rfumi(co2p) * (273.0 + temp));
        }

        /// <summary>
        /// Mass flow divided by density times area. Everything is double, so an area of 0 yields
        /// infinity or NaN instead of an exception.
        /// </summary>
        public static double calcVel(double PL, double M, double area, double temp, double co2p)
        {
            /* m/s */
            var rof = ROFUMI(PL, temp, co2p);
            return M / (rof * area);
        }

        /// <summary>
        /// A quadratic in temp, scaled by 1e-6, divided by the density from ROFUMI, so the result
        /// falls as PL rises.
        /// </summary>
        public static double viscosita(double PL, double temp, double co2p)
        {
            return ((15.0 + 0.047 * temp - 0.000020 * temp * temp) / 1000000.0) / ROFUMI(PL, temp, co2p);
        }

        /// <summary>
        /// Falls exponentially with Z. With RARIA = 288, Z = 50 and ta = 20 the exponent is -490.5
        /// / 84384 ≈ -0.00581, which gives about 96438 Pa.
        /// </summary>
        public static double PARIA(double RARIA, double Z, double ta)
        {
            return 97000.0 * Math.Exp(-9.81 * Z / (RARIA * (273.0 + ta)));
        }

        /// <summary>
        /// Quadratic in t, used as wall conductivity wherever no other coefficients are given.
        /// </summary>
        public static double roccia(double t)
        {
            /* lambda */
            return 0.03687 + 0.0003945 * t - 0.0000000722 * t * t;
        }

        /// <summary>
        /// Derives the viscosity itself; the overload below takes it ready-made, so both agree when
        /// VISCO comes from viscosita.
        /// </summary>
        public static double REYNOLDS(double PL, double VEL, double Lc, double temp, double co2p)
        {
            var visc = viscosita(PL, temp, co2p);
            return VEL * Lc / visc;
        }

        public static double REYNOLDS(double VEL, double VISCO, double Lc)
        {
            return VEL * Lc / VISCO;
        }

        /// <summary>
        /// Decays exponentially from tent toward tes: fr = 1, tent = 100 and tes = 20 give 20 + 80
        /// * 0.368 ≈ 49.4.
        /// </summary>
        public static double tuscita(double fr, double tent, double tes)
        {
            return tes + (tent - tes) * Math.Exp(-fr);
        }

        /// <summary>
        /// Average of the tuscita curve over the length: fr = 1, tent = 100 and tes = 20 give 20 +
        /// (1 - 0.368) * 80 ≈ 70.6. fr = 0 divides zero by zero and returns NaN.
        /// </summary>
        public static double tmediafumi(double fr, double tent, double tes)
        {
            double a = (tent - tes);
            var x = 1 - Math.Exp(-fr);
            x = x * a / fr;
            return tes + x;
        }

        public static double gap(double x, double t)
        {
            /* serie di plastico */
            return 0.1165 - 0.000488 * t + 0.00000065 * t * t + x * (4.360 - 0.0351 * t + 0.000082 * t * t) - x * x * (58.00 - 0.460 * t + 0.00110 * t * t);
        }

        /// <summary>
        /// y = 0 makes 1.0 / y infinite, so the result is infinite or NaN.
        /// </summary>
        public static double psi23(double x, double y, double a)
        {
            var a1 = -0.920 * Math.Pow(1 - x, 2);

            var a2 = -x * x * (1.200 * (y * a - 1.0) + 0.800 * Math.Pow(1 - y, 2) - (1.0 - 1.0 / y) * y * a);

            var a3 = (2.0 - 1.0 / y) * x * (1 - x);
            return a1 + a2 + a3;
        }

        /// <summary>
        /// Only name "A" with mode 0 gets 1.5; every other name or mode gets 1.0. A null name
        /// throws, because Equals is called on it.
        /// </summary>
        public static double getSe(string nomecond, int funzionamento)
        {
            if (nomecond.Equals("A") && funzionamento == 0) return 1.5;
            else if (nomecond.Equals("B")) return 1.0;
            else if (nomecond.Equals("C")) return 1.0;
            else if (nomecond.Equals("D")) return 1.0;
            else return 1.0;
        }

        /// <summary>
        /// Only name "A" with mode 0 gets 0.5; every other case gets 1.0. A null name throws as in
        /// getSe.
        /// </summary>
        public static double getSh(string nomecond, int funzionamento)
        {
            if (nomecond.Equals("A") && funzionamento == 0) return 0.5;
            else if (nomecond.Equals("B")) return 1.0;
            else if (nomecond.Equals("C")) return 1.0;
            else if (nomecond.Equals("D")) return 1.0;
            else return 1.0;
        }
        /* fine metodi ambientali */
        public static double calcPrCondotto(double PL, double kd, double rug, double diam, double temp, double co2p, double h, double spess, double lungh, double M, double alfaest, double dgener)
        {
            // Friction factor from rug/diam and Reynolds times lungh/diam, plus kd, both applied
            // to the dynamic pressure 0.5 * density * vel², with the sum scaled by se. For
            // example, friction 0.04, lungh 8, diam 0.1 and 2 Pa of dynamic pressure with kd 1.5
            // give 6.4 + 3 = 9.4 Pa.
            double k = rug / diam;
            double csp = rfumi(co2p);
            double are = 0.7853981633974483 * diam * diam;
            double area = 0.7853981633974483 * dgener * dgener;
            var svis = viscosita(PL, temp, co2p);
            var vel = calcVel(PL, M, are, temp, co2p);
            var velg = calcVel(PL, M, area, temp, co2p);
            var rey = REYNOLDS(vel, svis, diam);
            var fr = fattr(k, rey);
            var pbar = 0.5 * ROFUMI(PL, temp, co2p) * vel * vel;
            var pst = 0;
            var pd = fr * lungh * pbar / diam;
            var pc = kd * pbar;

            return se * (pd + pc + pst);
        }

        /// <summary>
        /// Cooling factor: the overall transmittance from inner film, wall conduction at the mean
        /// of temp and static ta, and outer film (the last two scaled by sh), times 3.14 * diam *
        /// lungh, divided by M times specific heat.
        /// </summary>
        public static double calcFrCondotto(double PL, double rug, double diam, double temp, double co2p, double h, double spess, double lungh, double M, double alfaest)
        {
            var temp_1 = diam;

            var term1 = ALFAI(PL, diam, temp, rug, co2p, h, M);

            var term1_2 = 1.0 / term1;

            var term2 = diam / (alfaest * (diam + 2.0 * spess));
            var temp_media = (temp + ta) / 2;
            var lam1 = roccia(temp_media);

            var term3 = diam * Math.Log((temp_1 + 2.0 * spess) / temp_1) / (2.0 * lam1);

            var kd = 1.0 / (term1_2 + sh * (term3 + term2));
            var csp = calspec(temp_media, co2p);
            return kd * 3.14 * temp_1 * lungh / (M * csp);
        }

        /// <summary>
        /// Creates empty lists and a default Ambiente; the scalar fields keep their initializers
        /// until init or a caller changes them.
        /// </summary>
        public ImpiantoSmaltimentoFumi()
        {
            ambiente = new Ambiente();
            condizioni = new List<Condizione>();
            generatori = new List<Generatore>();
            tratti = new List<Tratto>();
            comignoli = new List<Comignolo>();
        }

        /// <summary>
        /// Conditions are processed in list order, and position j (1-based) becomes the cc index
        /// into the Tratto arrays, so only the first four fit.
        /// </summary>
        public Condizione addCondizione(string nome, string descrizione, double Te, double qfoc, double Tfumi)
        {
            ImpiantoSmaltimentoFumi.Condizione c = new Condizione(nome, descrizione, Te, qfoc, Tfumi);
            condizioni.Add(c);
            return c;
        }

        /// <summary>
        /// Appends and returns the same object; duplicates are not checked.
        /// </summary>
        public  Generatore addGeneratore(Generatore gen)
        {
            generatori.Add(gen);
            return gen;
        }

        public  Comignolo addComignolo(Comignolo com)
        {
            comignoli.Add(com);
            return com;
        }

        public  Tratto addTratto(Tratto t)
        {
            tratti.Add(t);
            return t;
        }

        /// <summary>
        /// Scans from the end, so the most recently added segment of that type wins; returns null
        /// when none match or the list is empty.
        /// </summary>
        public  Tratto getLastTratto(tElemento tipo)
        {
            if (tratti.Count > 0)
            {
                for (int i = tratti.Count; 1 <= i; i--)
                {
                    if (tratti[i-1].tipo == tipo)
                    {
                        return tratti[i-1];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first segment in list order whose type and name both match, using ordinal
        /// string equality; returns null when none do.
        /// </summary>
        public  Tratto findTratto(tElemento tipo, string nome)
        {
            if (tratti.Count > 0)
            {
                for (int i = 1; i <= tratti.Count; i++)
                {
                    if (tratti[i-1].tipo == tipo && tratti[i-1].Nome == nome)
                    {
                        return tratti[i-1];
                    }
                }
            }
            return null;
        }

        public static double psi13(double x, double y, double a)
        {
            /* serie sul plastico delle pressioni */
            var a1 = -0.03 * Math.Pow(1.0 - x, 2);
            var a2 = -x * x * (1 + 1.62 * (y * a - 1.0) + 0.38 * Math.Pow(1 - y, 2));
            var a3 = (2 - 1 / y) * x * (1.0 - x);
            return a1 + a2 + a3;
        }

        /// <summary>
        /// Linear in temp; it divides the Prandtl product and multiplies the Nusselt number in
        /// ALFAI.
        /// </summary>
        public static double lamda(double temp)
        {
            return 0.0223 + 0.000065 * temp;
        }

        public static double prandtl(double PL, double temp, double co2p)
        {
            return viscosita(PL, temp, co2p) * calspec(temp, co2p) / lamda(temp);
        }

        /// <summary>
        /// With PL = 96438, RARIA = 288 and ta = 20: 96438 / 84384 ≈ 1.143.
        /// </summary>
        public static double calc_roest(double PL, double RARIA, double ta)
        {
            return PL / (RARIA * (273 + ta));
        }

        /// <summary>
        /// A temperature quadratic plus a CO2-weighted one, divided by 1 + 0.0142 * co2p; at temp 0
        /// and co2p 0 the result is 1011.
        /// </summary>
        public static double calspec(double temp, double co2p)
        {
            /* J/KgK */
            var csp1 = 1011 + 0.05 * temp + 0.0003 * temp * temp;
            var csp2 = (23 + 0.015 * temp - 0.000007 * temp * temp) * co2p;
            var csp3 = 1 + 0.0142 * co2p;
            var csp = (csp1 + csp2) / csp3;
            return csp;
        }

        /// <summary>
        /// rend is a percentage: 25 and 93 give 25 * 100 / 93 ≈ 26.88, and rend = 0 gives infinity.
        /// </summary>
        public static double calc_qfoc(double qnom, double rend)
        {
            return qnom * 100.0 / (rend);
        }

        /// <summary>
        /// Proportional to firing power: co2p 8, qnom 25 and rend 93 give 0.001 * (0.46875 + 0.053)
        /// * 26.88 ≈ 0.01402. Generatore.getQm repeats the formula on a qfoc that is already known.
        /// </summary>
        public double portatamassica_fumi(double co2p, double qnom, double rend)
        {
            double qfoc = qnom * 100.0 / (rend);
            return (0.001) * (3.75 / co2p + 0.053) * qfoc;
        }

        /// <summary>
        /// Any positive roughness uses the power-law form: rugrel 0.01 and rey 10000 give d = 200 +
        /// 100 = 300 and 0.0055 * (1 + 6.69) ≈ 0.0423. Zero roughness switches between two fits at
        /// rey 100000, and a negative rugrel matches neither branch and returns 0.
        /// </summary>
        public static double fattr(double rugrel, double rey)
        {
            double v = 0.0;
            if (rugrel > 0)
            {
                var d = 20000.0 * rugrel + 1000000.0 / rey;
                v = 0.0055 * (1.0 + Math.Pow(d, 0.3333));
            }
            if (rugrel == 0)
            {
                if (rey <= 100000) v = 0.316 / Math.Pow(rey, 0.250);
                if (rey > 100000) v = 0.0032 + 0.221 / Math.Pow(rey, 0.237);
            }
            return v;
        }

        /// <summary>
        /// Built from Reynolds and Prandtl, raised by the ratio of the rough to the smooth friction
        /// factor to the power 0.67 and by (diam/h)^0.67; h = 0 makes that last term infinite.
        /// </summary>
        public static double nusselt(double PL, double diam, double temp, double rug, double co2p, double h, double M)
        {
            var visc = viscosita(PL, temp, co2p);
            double secn = 0.7853981633974483 * diam * diam;

            var vel = calcVel(PL, M, secn, temp, co2p);

            var rey = vel * diam / visc;
            var rel = rug / diam;
            var Pr = prandtl(PL, temp, co2p);
            var fr = fattr(rel, rey);
            var f0 = fattr(0, rey);
            var u = Math.Pow(fr / f0, 0.67);
            var v = Math.Pow(Pr, 0.40);

            return u * 0.0214 * (Math.Pow(rey, 0.8) - 100.0) * v * (1 + Math.Pow(diam / h, 0.67));
        }

        /// <summary>
        /// Conductivity times Nusselt over diameter; shared by calcolo_pressione, calcolicamino,
        /// calcFrCondotto and Tratto.
        /// </summary>
        public static double ALFAI(double PL, double diam, double temp, double rug, double co2p, double h, double M)
        {
            var nu = nusselt(PL, diam, temp, rug, co2p, h, M);
            return lamda(temp) * nu / diam;
        }

        /// <summary>
        /// Reads the alfaint and alfaest fields; while alfaint is still 0, term1 is infinite and
        /// the result is 0.
        /// </summary>
        public double trasmittanza(double res, double diam, double spess)
        {
            var term1 = 1 / alfaint;
            var term2 = diam / (alfaest * (diam + 2.0 * spess));
            var a = 1.0 / (term1 + sh * (res + term2));
            return a;
        }

        /// <summary>
        /// Weight difference between an h-metre column of air at ta and of gas at tf, positive when
        /// the gas is lighter. PL 96000, ta 20, tf 120, co2p 8 and h 8 give 9.81 * 8 * (1.1377 -
        /// 0.8509) ≈ 22.5 Pa.
        /// </summary>
        public static double pstatica(double PL, double ta, double tf, double h, double co2p)
        {
            var a1 = PL / (rfumi(co2p) * (273.0 + tf));
            var b2 = PL / (RARIA * (273.0 + ta));
            return 9.81 * h * (b2 - a1);
        }

        /// <summary>
        /// Worked through for co2p 8: a ≈ 13.41, b ≈ 13005, ln b ≈ 9.473, so 4078 / 14.172 - 236.67
        /// ≈ 51.1.
        /// </summary>
        public static double trugiada(double co2p)
        {
            var a = 100.0 / (1.0 + 57.0 / co2p) + 1.10;
            var b = 97000.0 * a / 100.0;
            return 4078.0 / (23.6448 - Math.Log(b)) - 236.670;
        }

        /// <summary>
        /// Must run before the connector and chimney loops, because they read PL and M; lamdaisol
        /// is reset here and overwritten later by calcolo_pressione and calcolicamino.
        /// </summary>
        public void init()
        {
            PL = PARIA(RARIA, QUOTA, ta);
            roest = calc_roest(PL, RARIA, ta);
            lamdaisol = 0;
            qfoc = calc_qfoc(qnom, rend);
            M = portatamassica_fumi(co2p, qnom, rend);
        }

        /// <summary>
        /// Returns nothing; each call rewrites fields: lamdaisol at the mean of temp and static ta,
        /// fr as the cooling factor, pst as draft over h, and pt as se times the friction and kd
        /// losses. It reads the alfaest, M and dgener fields, so the loops set alfaest before
        /// calling it.
        /// </summary>
        public void calcolo_pressione(double PL, double kd, double rug, double diam, double temp, double co2p, double h, double res, double spess, double lungh)
        {
            var rel = rug / diam;
            var rf = rfumi(co2p);
            var lam = lamda(temp);
            var Pr = prandtl(PL, temp, co2p);
            var svis = viscosita(PL, temp, co2p);
            var cps = calspec(temp, co2p);
            var rof = ROFUMI(PL, temp, co2p);
            var vcomb = M / rof;
            var are = Math.PI * 0.25 * diam * diam;
            var area = Math.PI * 0.25 * dgener * dgener;
            var vel = calcVel(PL, M, are, temp, co2p);
            var velg = calcVel(PL, M, area, temp, co2p);
            Pr = prandtl(PL, temp, co2p);
            var nu = nusselt(PL, diam, temp, rug, co2p, h, M);
            var rey = REYNOLDS(vel, svis, diam);
            var ff = fattr(rel, rey);
            var f0 = fattr(0, rey);
            var alfai = ALFAI(PL, diam, temp, rug, co2p, h, M);
            var term1 = 1 / alfai;
            var term2 = diam / (alfaest * (diam + 2.0 * spess));
            var temp_media = (temp + ta) / 2;
            lamdaisol = roccia(temp_media);

            var term3 = diam * Math.Log((diamc + 2.0 * spess) / diamc) / (2.0 * lamdaisol);
            var kc = 1.0 / (term1 + sh * (term3 + term2));
            var csp = calspec(temp_media, co2p);
            fr = kc * 3.14 * diamc * lungh / (M * csp);
            var dia = diamc;
            var dia2 = diamc;
            // pd here is the dynamic pressure; dpr is the friction loss and dprs the kd loss built
            // on it.
            var pd = vel * vel * 0.5 * ROFUMI(PL, temp, co2p);
            var pc = 0;

            var dpr = ff * lungh * pd / diam;
            var dprs = kd * pd;
            pst = pstatica(PL, ta, temp, h, co2p);
            pt = se * (dpr + dprs + pc);
        }

        /// <summary>
        /// Fixed-point loop on the connector's mean temperature: each pass evaluates losses at t,
        /// then recomputes the mean from the fixed inlet TGENER with the new fr, and stops when two
        /// successive estimates are within 0.5 °C. If TGENER already lies within 0.5 of test_cf,
        /// the body never runs and tusc keeps its previous value.
        /// </summary>
        public void calcolicanaledifumo()
        {
            var t = TGENER;
            var nextt = TGENER;
            double vel1 = 0;
            var test = test_cf;
            double velin1 = 0;
            double velm1 = 0;
            double velm = 0;
            double are = Math.PI * 0.25 * diamcf * diamcf;
            double areg = Math.PI * 0.25 * dgener * dgener;
            while (Math.Abs(t - test) > 0.5)
            {
                ta = test_cf;
                alfaest = alfaest_cf;
                calcolo_pressione(PL, kconcV, rug_cf, diamcf, t, co2p, hf, res, spess_cf, lunghcf);
                vel1 = calcVel(PL, M, are, t, co2p);
                velin1 = calcVel(PL, M, areg, t, co2p);
                // velm stays 0, so velm1 is half of velin1.
                velm1 = (velm + velin1) / 2.0;
                // pgv comes from the squared ratio of generator-outlet to connector velocity; se
                // applies only when velin1 < vel1, and equal velocities leave pgv unchanged inside
                // the loop.
                if (velin1 > vel1)
                {
                    pgv = (1 - Math.Pow(velin1 / vel1, 2)) * 0.5 * velm1 * ROFUMI(PL, t, co2p);
                }
                if (velin1 < vel1)
                {
                    pgv = se * (1 - Math.Pow(velin1 / vel1, 2)) * 0.5 * velm1 * ROFUMI(PL, t, co2p);
                }

                prv = pt + pgv;
                phv = pst;
                // Combines the generator pressure pgener, the draft phv, the losses prv and the pb
                // field.
                pze = pgener - phv + prv + pb;
                tusc = tuscita(fr, TGENER, test_cf);
                nextt = tmediafumi(fr, TGENER, test_cf);
                test = t;
                t = nextt;
            }
            vel1 = calcVel(PL, M, are, t, co2p);
            velin1 = calcVel(PL, M, areg, t, co2p);
            velm1 = (velm + velin1) / 2.0;
            if (velin1 >= vel1)
            {
                pgv = (1 - Math.Pow(velin1 / vel1, 2)) * 0.5 * velm1 * ROFUMI(PL, t, co2p);
            }
            if (velin1 < vel1)
            {
                pgv = se * (1 - Math.Pow(velin1 / vel1, 2)) * 0.5 * velm1 * ROFUMI(PL, t, co2p);
            }
            vel1 = calcVel(PL, M, are, t, co2p);
            velin1 = calcVel(PL, M, are, t, co2p);
            tmediav = nextt;
            // Hands the connector's outlet temperature to calcolicamino as its fixed inlet.
            TUSCCF = tusc;
        }

        /// <summary>
        /// Same loop on the chimney geometry with TUSCCF as inlet; pz ends as draft minus losses
        /// from the last pass. Afterwards the inner-wall outlet temperature tiob is tusc minus
        /// kappa_fin times the gas-to-outside difference over alfaint, with kappa_fin built without
        /// sh.
        /// </summary>
        public void calcolicamino()
        {
            var t = TUSCCF;
            var  nextt = TUSCCF;
            double vel1 = 0;
            var test = test_cam;
            double velin1 = 0;
            double velm1 = 0;
            double velm = 0;
            double are = Math.PI * 0.25 * diamc * diamc;
            double areg = Math.PI * 0.25 * diamcf * diamcf;
            while (Math.Abs(t - test) > 0.5)
            {
                ta = test_cam;
                alfaest = alfaest_cam;
                calcolo_pressione(PL, kconcC, rug_cam, diamc, t, co2p, h, res, spess_cam, lungh);
                vel1 = calcVel(PL, M, are, t, co2p);
                velin1 = calcVel(PL, M, areg, t, co2p);
                velm1 = (velm + velin1) / 2.0;

                if (velin1 >= vel1)
                {
                    pgv = (1 - Math.Pow(velin1 / vel1, 2)) * 0.5 * velm1 * ROFUMI(PL, t, co2p);
                }
                if (velin1 < vel1)
                {
                    pgv = se * (1 - Math.Pow(velin1 / vel1, 2)) * 0.5 * velm1 * ROFUMI(PL, t, co2p);
                }

                prc = pt + pgv;
                phc = pst;
                tusc = tuscita(fr, TUSCCF, test_cam);
                nextt = tmediafumi(fr, TUSCCF, test_cam);
                pz = phc - prc;
                test = t;
                t = nextt;
            }
            tusc = tuscita(fr, TUSCCF, test_cam);
            tmediac = nextt;
            alfaint = ALFAI(PL, diamc, tusc, rug_cam, co2p, h, M);
            var term1 = 1 / alfaint;
            var term2 = diamc / (alfaest * (diamc + 2.0 * spess_cam));
            var temp_media = (tusc + test_cam) / 2;
            lamdaisol = roccia(temp_media);

            var term3 = diamc * Math.Log((diamc + 2.0 * spess_cam) / diamc) / (2.0 * lamdaisol);
            kappa_fin = 1.0 / (term1 + term3 + term2);
            tiob = tusc - kappa_fin * (tusc - test_cam) / alfaint;
        }

        /// <summary>
        /// Order matters: init sets PL and M, the connector loop produces TUSCCF, and the chimney
        /// loop consumes it.
        /// </summary>
        public void calcola()
        {
            init();
            calcolicanaledifumo();
            calcolicamino();
        }

        /// <summary>
        /// calcolo canne fumarie a camino singolo
        /// </summary>
        /// <param name="bInPressione">in pressione o in depressione</param>
        public bool calculateCaminoSingolo(Boolean bInPressione)
        {
            // Returns false before any calculation if a segment has neither forma nor forma2;
            // otherwise returns true with each condition's verifica filled. It reads tratti[0],
            // tratti[1], generatori[0] and comignoli[0] without count checks, so fewer entries
            // throw.
            Log.add("calculateCaminoSingolo(" + bInPressione.ToString() + ")");
            Log.add("STRUTTURA ------------------------------------------");

            for (int i = 1; i <= generatori.Count; i++)
            {
                generatori[i-1].log();
            }

            for (int i = 1; i <= tratti.Count; i++)
            {
                tratti[i-1].log();
                if (tratti[i-1].check() == false)
                {
                    Log.add("problema nei dati di input!");
                    return false;
                }
            }
            Log.add("------------------------------------------");
            // tratti[0] supplies Tiob and the pz under test; tratti[1] supplies the pz it must
            // exceed.
            Tratto ttratto = tratti[0];
            Tratto cratto = tratti[1];
            for (int j = 1; j <= condizioni.Count; j++)
            {
                condizioni[j-1].log();

                condizioni[j-1].verifica = "";
                // sh and se are static, so each condition changes them for every instance before
                // the segments are recomputed.
                ImpiantoSmaltimentoFumi.sh = getSh(condizioni[j-1].nome, Funzionamento);
                ImpiantoSmaltimentoFumi.se = getSe(condizioni[j-1].nome, Funzionamento);

                ambiente.Te = condizioni[j-1].Te;
                ImpiantoSmaltimentoFumi.Generatore tgen = generatori[0];
                tgen.qfoc = condizioni[j-1].qfoc;
                tgen.Tfumi = condizioni[j-1].Tfumi;
                comignoli[0].Te = ambiente.Te;

                // Only segments are cleared. Tratto.calcola marks a segment with a null Origine
                // done on its first visit, and generators and comignoli stay done from their
                // constructors.
                foreach (var tr in tratti)
                {
                    tr.bCalcolato = false;
                }
                bool bfine = true;
                // Repeats full passes until every segment's calcola returns true in the same pass;
                // a segment waits while its Origine or a needed Immissione is unfinished, so list
                // order only changes how many passes are needed.
                do
                {
                    Log.add("------------------------------------------");
                    bfine = true;
                    for (int jt = 1; jt <= tratti.Count; jt++)
                    {
                        if (tratti[jt-1].calcola(j, ambiente, tgen) == false)
                        {
                            bfine = false;
                        }
                    }
                } while (bfine == false);
                // Checks run only in mode 0, so in other modes verifica stays empty. When both
                // checks fail, the pz message replaces the dew-point one.
                if (ImpiantoSmaltimentoFumi.Funzionamento == 0)
                {
                    if (ttratto.Tiob[j - 1] <= ImpiantoSmaltimentoFumi.trugiada(tgen.co2p))
                    {
                        condizioni[j-1].verifica = "Tiob(" + ttratto.Tiob[j - 1].ToString("0.##") + ")<=Trugiada(" + ImpiantoSmaltimentoFumi.trugiada(tgen.co2p).ToString("0.##") + ")";
                    }
                    if (ttratto.pz[j - 1] <= cratto.pz[j - 1])
                    {
                        condizioni[j-1].verifica = "pz(" + ttratto.pz[j - 1].ToString("0.##") + ")<=pze(" + cratto.pz[j - 1].ToString("0.##") + ")";
                    }
                    if (condizioni[j-1].verifica.Equals(""))
                    {
                        condizioni[j-1].verifica = "OK";
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Links segments pairwise by reference: a canale_fumi whose Destinazione is segment i
        /// becomes i's Immissione; otherwise a canale_aria whose Origine is segment i becomes its
        /// Derivazione. The last test compares i's own Origine or Destinazione with i itself. Later
        /// matches in j overwrite earlier ones, and a segment with a null Origine never gets an
        /// Immissione.
        /// </summary>
        public void checkImmissioniDerivazioni()
        {
            for (int i = 1; i <= tratti.Count; i++)
            {
                for (int j = 1; j <= tratti.Count; j++)
                {
                    if (tratti[j-1].tipo == tElemento.canale_fumi
                        && tratti[j-1].Destinazione != null
                        && tratti[i-1].Origine != null
                        && tratti[j-1].Destinazione.Equals(tratti[i-1])
                        && !tratti[i-1].Origine.Equals(tratti[j-1].Destinazione)
                        )
                    {
                        tratti[i-1].Immissione = tratti[j-1];
                    }
                    else if (tratti[j-1].tipo == tElemento.canale_aria
                        && tratti[j-1].Origine != null
                        && tratti[i-1].Destinazione != null
                        && tratti[j-1].Origine.Equals(tratti[i-1])
                        && !tratti[i-1].Destinazione.Equals(tratti[j-1].Origine)
                        )
                    {
                        tratti[i-1].Derivazione = tratti[j-1];
                    }
                }
            }
        }
        /// <summary>
        /// Links Immissione and Derivazione first, then runs the same per-condition passes as
        /// calculateCaminoSingolo. Every generator and comignolo receives the condition's values,
        /// no forma check is made and no verifica is written. generatori[0] is passed as the gas
        /// source, so its co2p is used for all segments.
        /// </summary>
        public void calculateCanneCollettive()
        {
            checkImmissioniDerivazioni();

            Log.add("calculateCanneCollettive()");
            Log.add("STRUTTURA ------------------------------------------");

            for (int i = 1; i <= generatori.Count; i++)
            {
                generatori[i-1].log();
            }

            for (int i = 1; i <= tratti.Count; i++)
            {
                tratti[i-1].log();
            }

            Log.add("------------------------------------------");

            for (int j = 1; j <= condizioni.Count; j++)
            {
                condizioni[j-1].log();

                condizioni[j-1].verifica = "";
                ImpiantoSmaltimentoFumi.sh = getSh(condizioni[j-1].nome, Funzionamento);
                ImpiantoSmaltimentoFumi.se = getSe(condizioni[j-1].nome, Funzionamento);

                ambiente.Te = condizioni[j-1].Te;

                //modalita in aggancio
                for (int i = 1; i <= generatori.Count; i++)
                {
                    generatori[i-1].qfoc = condizioni[j-1].qfoc;
                    generatori[i-1].Tfumi = condizioni[j-1].Tfumi;
                }

                for (int i = 1; i <= comignoli.Count; i++)
                {
                    comignoli[i-1].Te = ambiente.Te;
                }
                //modalita in aggancio Fine
                foreach (var tr in tratti)
                {
                    tr.bCalcolato = false;
                }
                bool bfine = true;
                do
                {
                    Log.add("------------------------------------------");
                    bfine = true;
                    for (int i = 1; i <= tratti.Count; i++)
                    {
                        if (tratti[i-1].calcola(j, ambiente, generatori[0]) == false)
                        {
                            bfine = false;
                        }
                    }
                } while (bfine == false);
            }
        }
    }
}
