/*
 * Estimates a subject property's value by the market comparison approach from a list of properties
 * (the subject plus comparables) and a list of characteristics. Properties and characteristics are
 * added first and the subject is named; calcMCA then finds the subject by name and sets the shared
 * price per square metre pmSup. It then fills each characteristic's per-property arrays through
 * calcData, calcSupMCA or calcUserMCA, which rely on pmSup, those arrays and a non-null subject.
 * Finally it sums the adjustments into adjusted prices and averages them, and also computes a
 * single-parameter estimate from the comparables' average price per commercial surface.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace selbeZa
{
    public class StiImm
    {

        /// <summary>
        /// Holds the subject and the comparables together; the find and get methods use 1-based
        /// positions into this list, with 0 meaning not found.
        /// </summary>
        public List<Immobile> immobili;
        public List<Caratteristica> caratteristiche;
        public DateTime data;
        /// <summary>
        /// Subject holds the subject's name and subject the matching object; setSubject keeps both
        /// in step, and calcMCA looks up subject again from this name.
        /// </summary>
        public String Subject;

        public Immobile subject;

        public double errPercMCA;
        public double errPercMonoP;
        public double pmSupMonoP;
        public double pmSup;
        /// <summary>
        /// prezzoMin and prezzoMax start at extreme values, so the first comparable's adjusted
        /// price always replaces both.
        /// </summary>
        public double prezzoMin = 1e+09;
        public double prezzoMax = -1e+09;

        public StiImm()
        {
            immobili = new List<Immobile>();
            caratteristiche = new List<Caratteristica>();
        }

        /// <summary>
        /// Returns the 1-based position of the first property whose name matches exactly
        /// (case-sensitive), or 0 when none does, so with duplicate names the earlier one wins.
        /// </summary>
        public int findImmobile(String nome)
        {
            for (int i = 1; i <= immobili.Count; i++)
            {
                Immobile ct = (Immobile)immobili[i - 1];
                if (ct.nome.Equals(nome))
                    return i;
            }
            return 0;
        }
        public int findCaratteristica(String nome)
        {
            for (int i = 1; i <= caratteristiche.Count; i++)
            {
                Caratteristica z = (Caratteristica)caratteristiche[i - 1];
                if (z.nome.Equals(nome))
                    return i;
            }
            return 0;
        }
        public int getNumImmobili()
        {
            return immobili.Count;
        }

        public int getNumComparables()
        {
            // Counts every property except one, assuming the subject is in the list exactly once.
            return immobili.Count - 1;
        }

        public Immobile getImmobile(String nome)
        {
            for (int i = 1; i <= immobili.Count; i++)
            {
                Immobile ct = immobili[i - 1];
                if (ct.nome.Equals(nome))
                    return ct;
            }
            return null;
        }

        public Caratteristica getCaratteristica(String nome)
        {
            for (int i = 1; i <= caratteristiche.Count; i++)
            {
                Caratteristica z = caratteristiche[i - 1];
                if (z.nome.Equals(nome))
                    return z;
            }
            return null;
        }

        public Immobile getImmobile(int i)
        {
            return immobili[i - 1];
        }

        /// <summary>
        /// Maps a 1-based comparable index to a property, skipping the subject's slot. With the
        /// subject at position 2 of 4: i=1 gives immobili[0], i=2 gives immobili[2], i=3 gives
        /// immobili[3]. Returns null if the subject name is not in the list.
        /// </summary>
        public Immobile getComparable(int i)
        {
            int x = findImmobile(Subject);
            if (x == 0) return null;
            if (i < x) return immobili[i - 1];
            return immobili[i];
        }

        /// <summary>
        /// Same mapping as getComparable, but returns the absolute 1-based position; with the
        /// subject at 2, i=2 gives 3. Returns 0 if the subject is absent.
        /// </summary>
        public int getAbsIndexComparable(int i)
        {
            int x = findImmobile(Subject);
            if (x == 0) return 0;
            if (i < x) return i;
            return i + 1;
        }
        /// <summary>
        /// Returns the first characteristic of the given type, or null.
        /// </summary>
        public Caratteristica getCaratteristica(TipoCaratteristica tipo)
        {
            for (int i = 1; i <= caratteristiche.Count; i++)
            {
                Caratteristica z = (Caratteristica)caratteristiche[i - 1];
                if (z.tipo == tipo)
                    return z;
            }
            return null;
        }

        /// <summary>
        /// Does not check for an existing name; name lookups then find only the first.
        /// </summary>
        public Immobile addImmobile(String name)
        {
            Immobile im = new Immobile(name);
            immobili.Add(im);
            return im;
        }

        public Immobile getSubject()
        {
            return subject;
        }
        /// <summary>
        /// If no property has this name, subject becomes null and calcMCA later stops without
        /// results.
        /// </summary>
        public void setSubject(String Name)
        {
            Subject = Name;
            subject = getImmobile(Subject);
        }
        public Caratteristica addCaratteristicaData(String name, String formula)
        {
            Caratteristica z = new Caratteristica(name, TipoCaratteristica.Data);
            z.formula = formula;
            caratteristiche.Add(z);
            return z;
        }

        public Caratteristica addCaratteristicaSup(String name, TipoSuperficie tipoSup, String formula)
        {
            Caratteristica z = new Caratteristica(name, TipoCaratteristica.Sup);
            z.tipoSup = tipoSup;
            z.formula = formula;
            caratteristiche.Add(z);
            return z;
        }
        public Caratteristica addCaratteristicaUser(String name, String user, String formula)
        {
            Caratteristica z = new Caratteristica(name, TipoCaratteristica.User);
            z.user = user;
            z.formula = formula;
            caratteristiche.Add(z);
            return z;
        }


        public int getNumCaratteristiche()
        {
            return caratteristiche.Count;
        }
        public void calc()
        {
        }

        /// <summary>
        /// The month count between the subject's date and each sale date comes from
        /// ExtDateTime.calcMesi and is truncated to int. Every property, the subject included, gets
        /// its date in dati. Only comparables get a text and an adjustment of months times the
        /// formula, evaluated with that comparable's price; the subject's pmi keeps its initial 0.
        /// </summary>
        public void calcData(Caratteristica k)
        {
            for (int i = 1; i <= immobili.Count; i++)
            {
                Immobile im = immobili[i - 1];
                int gg = (int)ExtDateTime.calcMesi(subject.data, im.data);
                k.dati[i - 1] = im.data.ToShortDateString();
                if (!immobili[i - 1].nome.Equals(Subject))
                {
                    k.calc[i - 1] = ((int)gg).ToString() + " mesi * " + k.formula;
                    k.pmi[i - 1] = gg * k.calcFormula(im);
                }
            }

        }
        /// <summary>
        /// For each comparable the adjustment is minus (comparable surface minus subject surface)
        /// times pmSup, times the comparable's weight for the principal, secondary, ornamental and
        /// service surfaces. Example: commercial 80 vs subject 100 at pmSup 2000 gives +40000. An
        /// ornamental difference of +10 with weight 0.30 gives -6000.
        /// </summary>
        public void calcSupMCA(Caratteristica k)
        {
            for (int i = 1; i <= immobili.Count; i++)
            {
                switch (k.tipoSup)
                {
                    case TipoSuperficie.Commerciale:
                        k.dati[i - 1] = (immobili[i - 1].supComm).ToString("0.##");
                        if (!immobili[i - 1].nome.Equals(Subject))
                        {
                            k.calc[i - 1] = "-(" + immobili[i - 1].supComm.ToString("0.##") + "-" + subject.supComm.ToString("0.##") + ") * " + pmSup.ToString("0");
                            k.pmi[i - 1] = -(immobili[i - 1].supComm - subject.supComm) * pmSup;
                        }
                        break;
                    case TipoSuperficie.Principale:
                        k.dati[i - 1] = (immobili[i - 1].supPrinc).ToString("0.##");
                        if (!immobili[i - 1].nome.Equals(Subject))
                        {
                            k.calc[i - 1] = "-(" + immobili[i - 1].supPrinc.ToString("0.##") + "-" + subject.supPrinc.ToString("0.##") + ") * " + pmSup.ToString("0");
                            k.pmi[i - 1] = -(immobili[i - 1].supPrinc - subject.supPrinc) * pmSup * immobili[i - 1].alfaPrinc;
                        }
                        break;
                    case TipoSuperficie.Secondaria:
                        k.dati[i - 1] = (immobili[i - 1].supSec).ToString("0.##");
                        if (!immobili[i - 1].nome.Equals(Subject))
                        {
                            k.calc[i - 1] = "-(" + immobili[i - 1].supSec.ToString("0.##") + "-" + subject.supSec.ToString("0.##") + ") * " + pmSup.ToString("0");
                            k.pmi[i - 1] = -(immobili[i - 1].supSec - subject.supSec) * pmSup * immobili[i - 1].alfaSec;
                        }
                        break;
                    case TipoSuperficie.Ornamento:
                        k.dati[i - 1] = (immobili[i - 1].supOrn).ToString("0.##");
                        if (!immobili[i - 1].nome.Equals(Subject))
                        {
                            k.calc[i - 1] = "-(" + immobili[i - 1].supOrn.ToString("0.##") + "-" + subject.supOrn.ToString("0.##") + ") * " + pmSup.ToString("0") + " * " + immobili[i - 1].alfaOrn.ToString("0");
                            k.pmi[i - 1] = -(immobili[i - 1].supOrn - subject.supOrn) * pmSup * immobili[i - 1].alfaOrn;
                        }
                        break;
                    case TipoSuperficie.Servizio:
                        k.dati[i - 1] = (immobili[i - 1].supServ).ToString("0.##");
                        if (!immobili[i - 1].nome.Equals(Subject))
                        {
                            k.calc[i - 1] = "-(" + immobili[i - 1].supServ.ToString("0.##") + "-" + subject.supServ.ToString("0.##") + ") * " + pmSup.ToString("0") + " * " + immobili[i - 1].alfaServ.ToString("0");
                            k.pmi[i - 1] = -(immobili[i - 1].supServ - subject.supServ) * pmSup * immobili[i - 1].alfaServ;
                        }
                        break;
                }
            }
        }

        public void calcUserMCA(Caratteristica k)
        {
            for (int i = 1; i <= immobili.Count; i++)
            {
                double xs = 0;
                double x = 0;
                // TryGetValue leaves the value at 0 when the key is missing, so an absent user
                // value counts as 0 for both subject and comparable.
                subject._klist.TryGetValue(k.user, out xs);
                immobili[i - 1]._klist.TryGetValue(k.user, out x);
                k.dati[i - 1] = ((double)x).ToString();
                if (!immobili[i - 1].nome.Equals(Subject))
                {
                    k.calc[i - 1] = "-(" + x.ToString() + "-" + xs.ToString() + ") * " + k.formula;
                    // Comparables with a higher value than the subject are adjusted downwards by
                    // the difference times the formula evaluated with their own price.
                    k.pmi[i - 1] = -(x - xs) * k.calcFormula(immobili[i - 1]);
                }
            }

        }

        public static string[] _ListofMCATipoCar = { "Contratto.Data", "UI.Superficie.Commerciale", "UI.Superficie.Principale", "UI.Superficie.Secondaria", "UI.Superficie.Ornamento", "UI.Superficie.Servizio", "UI.PosizionePiano", "UI.Servizi", "UI.Impianti", "UI.Manutenzione", "UI.RiscaldamentoAutonomo", "UI.ClasseEnergetica", "UI.Stato", "UI.Finiture", "UI.Destinazione", "UI.Estensione", "UI.Luminosità", "UI.Prospetto", "UI.Orientamento", "UI.AltezzaInterna", "Territorio.Servizi", "Territorio.Verde", "Territorio.Parcheggi", "Territorio.Ambiente", "Edificio.Dotazioni", "Edificio.Tipologia", "Edificio.Stato", "Edificio.Ascensore" };

        /// <summary>
        /// Must run after properties, characteristics and the subject name are set; it rebuilds
        /// every characteristic's arrays on each call.
        /// </summary>
        public void calcMCA()
        {
            subject = getImmobile(Subject);
            if (subject == null)
                return;
            // pmSup becomes the lowest price per commercial surface among comparables. Example:
            // 200000/100 = 2000 and 150000/60 = 2500 give pmSup 2000, which calcSupMCA then uses.
            pmSup = 1e+09;
            //calcolo prezzo minimo per superficie commerciale
            for (int i = 1; i <= immobili.Count; i++)
            {
                Immobile im = immobili[i - 1];
                if (!im.nome.Equals(Subject))
                {
                    double pm = im.prezzo / im.getSupComm();
                    if (pm < pmSup)
                        pmSup = pm;
                }
            }
            for (int i = 1; i <= caratteristiche.Count; i++)
            {
                Caratteristica k = caratteristiche[i - 1];
                // Arrays are sized to all properties and indexed by list position, so the
                // subject's slot stays empty in calc and 0 in pmi.
                k.dati = new String[immobili.Count];
                k.calc = new String[immobili.Count];
                k.pmi = new double[immobili.Count];
                switch (k.tipo)
                {
                    case TipoCaratteristica.Data:
                        calcData(k);
                        break;
                    case TipoCaratteristica.Sup:
                        calcSupMCA(k);
                        break;
                    case TipoCaratteristica.User:
                        calcUserMCA(k);
                        break;
                }
            }

            for (int i = 1; i <= immobili.Count; i++)
            {
                if (!immobili[i - 1].nome.Equals(Subject))
                {
                    // Adjusted price is the sale price plus the adjustments of every
                    // characteristic for that comparable.
                    immobili[i - 1].prezzoMCA = immobili[i - 1].prezzo;
                    for (int j = 1; j <= caratteristiche.Count; j++)
                        immobili[i - 1].prezzoMCA += caratteristiche[j - 1].pmi[i - 1];
                }
            }
            subject.prezzoMCA = 0;
            for (int i = 1; i <= immobili.Count; i++)
            {
                if (!immobili[i - 1].nome.Equals(Subject))
                {
                    subject.prezzoMCA += immobili[i - 1].prezzoMCA;
                    if (immobili[i - 1].prezzoMCA < prezzoMin)
                        prezzoMin = immobili[i - 1].prezzoMCA;
                    if (immobili[i - 1].prezzoMCA > prezzoMax)
                        prezzoMax = immobili[i - 1].prezzoMCA;
                }
            }
            // The subject estimate is the plain mean of the comparables' adjusted prices, dividing
            // by all properties minus one for the subject.
            subject.prezzoMCA /= immobili.Count - 1;
            // Spread of adjusted prices relative to the highest; for example min 190000 and max
            // 200000 give 5.
            errPercMCA = (prezzoMax - prezzoMin) / prezzoMax * 100;

            //calcolo prezzo medio
            double sumP = 0;
            double sumSup = 0;
            for (int i = 1; i <= immobili.Count; i++)
            {
                if (!immobili[i - 1].nome.Equals(Subject))
                {
                    sumP += immobili[i - 1].prezzo;
                    sumSup += immobili[i - 1].getSupComm();
                }
            }
            // Total price over total commercial surface of the comparables; 350000 over 160 gives
            // 2187.5 per square metre.
            pmSupMonoP = sumP / sumSup;
            subject.prezzoMonoP = subject.getSupComm() * pmSupMonoP;
            // Relative gap between the single-parameter and the comparison estimates, as a
            // percentage of the single-parameter one.
            errPercMonoP = (subject.prezzoMonoP - subject.prezzoMCA) / subject.prezzoMonoP * 100;
        }


        public void calcMetodoStima()
        {

        }

        public void calcMCA_Stima() { }

        /// <summary>
        /// One price-adjustment factor. The tipo value selects how calcMCA fills dati (shown
        /// values), calc (readable formula text) and pmi (money adjustment), each indexed like
        /// immobili.
        /// </summary>
        public class Caratteristica
        {
            public String nome;
            public TipoCaratteristica tipo;
            public TipoSuperficie tipoSup;
            public String user = "";
            public double costo = 0;
            public int T;
            public String formula = "";

            public String[] dati;
            public String[] calc;
            public double[] pmi;

            public Caratteristica(String nome, TipoCaratteristica tipo)
            {
                this.nome = nome;
                this.tipo = tipo;
            }
            public double calcFormula(Immobile imm)
            {
                double r = 0;
                String rs = formula;
                rs = formula.Replace("PREZZO", imm.prezzo.ToString("0"));
                if (!rs.Contains("*"))
                    r = Convert.ToDouble(rs);
                else
                {
                    if (formula.Contains("*")) //formula A * 0.33
                    {
                        string[] sl = rs.Split(new char[] { '*' });
                        if (sl != null && sl.Length == 2)
                            r = Convert.ToDouble(sl[0]) * Convert.ToDouble(sl[1]);
                    }
                }
                return r;
            }
        }

        /// <summary>
        /// A property with its surfaces, sale data and computed prices; _klist holds named user
        /// values read by calcUserMCA.
        /// </summary>
        public class Immobile
        {
            public String nome;
            public double supComm;
            public double supPrinc;
            public double supSec;
            public double supOrn;
            public double supServ;
            public int livPiano;
            public double servizi;
            public double impianti;
            public double età_servizi;
            public double età_impianti;
            public double manutenz;

            public DateTime data;
            public double prezzo;
            public double prezzoMCA;
            public double prezzoMonoP;

            public Dictionary<string, double> _klist;

            /// <summary>
            /// Default weights for the commercial surface: principal and secondary count fully,
            /// ornamental at 0.30, service at 0.5.
            /// </summary>
            public double alfaPrinc = 1;
            public double alfaSec = 1;
            public double alfaOrn = 0.30;
            public double alfaServ = 0.5;
            public Immobile(String nome)
            {
                this.nome = nome;
                _klist = new Dictionary<string, double>();
            }
            /// <summary>
            /// When the month count from ExtDateTime.calcMesi is positive, the price grows by
            /// months times the annual rate over 12 times the price. Example: 100000 at rate 0.03
            /// over 6 months gives 101500. Otherwise the price is returned unchanged.
            /// </summary>
            public double getPrezzoUpdate(DateTime data_stima, double TasseAnnue)
            {
                int mesi = (int)ExtDateTime.calcMesi(data_stima, data);
                if (mesi > 0)
                    return prezzo + mesi * TasseAnnue / 12.0 * prezzo;
                return prezzo;
            }
            /// <summary>
            /// An explicit supComm above 0 takes priority. Otherwise the surfaces are weighted: 80
            /// principal plus 10 ornamental with default weights gives 83.
            /// </summary>
            public double getSupComm()
            {
                if (supComm > 0)
                    return supComm;
                return supPrinc * alfaPrinc + supSec * alfaSec + supOrn * alfaOrn + supServ * alfaServ;
            }

            public void setParam(string nome, string value)
            {
            }
        }
        public enum TipoCaratteristica { Data, Sup, User }
        public enum TipoSuperficie { Commerciale, Principale, Secondaria, Ornamento, Servizio }
    }
}
