using System;
using System.Collections.Generic;


namespace selbeZa
{
  /// <summary>
  /// Classe che definisce la legge di pioggia relativa ad una località
  /// </summary>
  public class LegPio
  {
    /// <summary>
    /// Enum values line up, in order, with the entries of _ListofTipoLeggePioggiaPlus, so a list
    /// index can be cast straight to tLegPio.
    /// </summary>
    public enum tLegPio { monomia1=0, monomia2, treParams, vapi }
    /// <summary>
    /// All law parameters are static, so the class holds one law for the whole program and every
    /// setLeggePioggia overload overwrites the shared state.
    /// </summary>
    public static LegPio.tLegPio tLP = tLegPio.monomia1; // tipo di legge di pioggia
    public static double a = 62, n = 0.65; // Parametri
    public static double to = 0; //tempo di passaggio dai coefficienti a,n ai coefficienti a1,n1
    public static double a1 = 0.1, n1 = 0.55; //Coeff per tempi di pioggia superiori a to
    public static double a2 = 0.55, n2 = 0.55; //Coeff per tempi di pioggia compresi tra t1 e to
    public static double t1=0; //tempo di passaggio dai coefficienti a2,n2 ai coefficienti a,n
    public static double b = 0.1, m = 0.4; //Parametri a tre parametri
    /// <summary>
    /// Member order must match _ListofCompartimenti: getTipoVAPI casts a list position minus one to
    /// this enum.
    /// </summary>
    public enum tVAPI { to_mi_ge = 0, bz_ve = 1, bo_an_pi = 2, rm_pe = 3, napoli = 4, bari = 5, basilicata = 6, catanzaro = 7, palermo = 8, cagliari = 9 };
    public static tVAPI tV = tVAPI.napoli; //Vapi selezionato
    public static double Io, dc, C, D, z; //Parametri Vapi: Napoli
    /// <summary>
    /// 1 solo parametro (monomia)
    /// </summary>
    /// <param name="lp">tipo di legge di pioggia</param>
    /// <param name="a">Coefficiente</param>
    /// <param name="n">Esponente</param>
    ///     
    public static void setLeggePioggia(tLegPio lp, double a, double n)
    {
      // Only the type, a and n change. to, t1 and the other coefficients keep their previous
      // values, and getCoeffA and getCoeffN switch segments whenever to is non-zero.
      tLP = lp;
      LegPio.a = a;
      LegPio.n = n;
    }
    /// <summary>
    /// 2 parametri a e n e due burst
    /// </summary>
    /// <param name="lp">tipo di legge di pioggia</param>
    /// <param name="a">Coefficiente 1</param>
    /// <param name="n">Esponente 1</param>
    /// <param name="to"> tempo di passaggio dai coefficienti a,n ai coefficienti a1,n1</param>
    /// <param name="a1">Coefficiente</param>
    /// <param name="n1">Esponente</param>
    public static void setLeggePioggia(tLegPio lp, double a, double n, int to, double a1, double n1)
    {
      tLP = lp;
      LegPio.a = a;
      LegPio.n = n;
      // The switch duration arrives as whole hours and is stored as a double; t1 is left
      // untouched.
      LegPio.to = to;
      LegPio.a1 = a1;
      LegPio.n1 = n1;
    }
    /// <summary>
    /// 3 parametri
    /// </summary>
    /// <param name="lp">tipo di legge di pioggia</param>
    /// <param name="a">Coefficiente</param>
    /// <param name="b">coefficiente binomiale</param>
    /// <param name="m">esponente del denominatore</param>
    public static void setLeggePioggia(tLegPio lp, double a, double b, double m)
    {
      tLP = lp;
      LegPio.a = a;
      LegPio.b = b;
      // getI uses only a, b and m for this law; nothing else is reset.
      LegPio.m = m;
    }
    /// <summary>
    /// VAPI
    /// </summary>
    /// <param name="lp">tipo di legge di pioggia</param>
    /// <param name="v">tipo di VAPI applicato</param>
    /// <param name="parameters">Stringa di parametri</param>
    /// // Io;dc;C;D;z
    public static void setLeggePioggia(tLegPio lp, tVAPI v, string parameters)
    {
      string[] parms;
      // Type and district are stored before the string is checked, so a wrong value count leaves
      // the new type paired with the old parameters.
      tLP = lp;
      tV = v;
      // spezza la stringa
      char[] delimiterChars = { ';' };
      parms = parameters.Split(delimiterChars);
      if (parms == null)
        return;
      // Each district expects an exact number of ';'-separated values and returns silently on any
      // other count.
      switch (v)
      {
        case tVAPI.to_mi_ge: // Torino, Milano, Genova
        case tVAPI.bz_ve: // Bolzano, Venezia
        case tVAPI.rm_pe: // Roma, Pescara
        case tVAPI.bari: // Bari
        case tVAPI.basilicata: // Basilicata
        case tVAPI.catanzaro: // Catanzaro
          if (parms.Length != 2) return;
          // Example: the default "35;0.45" gives a = 0.035 and n = 0.45.
          a = Convert.ToDouble(parms[0])/1000; // Cambia unità di misura
          n = Convert.ToDouble(parms[1]);
          break;
        case tVAPI.bo_an_pi: // Bologna, Ancona, Pisa
          if (parms.Length != 3) return;
          double h1 = Convert.ToDouble(parms[0])/1000; // Cambia unità di misura
          double h24 = Convert.ToDouble(parms[1])/1000; // Cambia unità di misura
          double Kt = Convert.ToDouble(parms[2]);
          a = h1;
          // Solves h24 = Kt · h1 · 24^n for n, and the /1000 scaling cancels in the ratio. With
          // the defaults "40;120;0.89", n = (ln 3 − ln 0.89) / ln 24 ≈ (1.0986 + 0.1165) / 3.1781
          // ≈ 0.382.
          n = (Math.Log(h24) - Math.Log(h1) - Math.Log(Kt))/Math.Log(24);
          break;
        case tVAPI.napoli: // Napoli
          if (parms.Length != 5) return;
          // Napoli has its own formula in getI and leaves a and n alone. With the defaults, Io =
          // 0.077 and the exponent C − D·z = 0.7995 − 0.00008608·50 ≈ 0.7952.
          Io = Convert.ToDouble(parms[0])/1000; // Cambia unità di misura
          dc = Convert.ToDouble(parms[1]);
          C = Convert.ToDouble(parms[2]);
          D = Convert.ToDouble(parms[3]);
          z = Convert.ToDouble(parms[4]);
          break;
        case tVAPI.palermo: // Palermo
          if(parms.Length != 7)
            return;
          // Aggiornamento parametri
          double a1 = Convert.ToDouble(parms[0]) / 1000;
          double n1 = Convert.ToDouble(parms[1]);
          double h1_1 = Convert.ToDouble(parms[2]);
          double a2 = Convert.ToDouble(parms[3]) / 1000;
          double n2 = Convert.ToDouble(parms[4]);
          double h24_2 = Convert.ToDouble(parms[5]) / 1000;
          double n24_2 = Convert.ToDouble(parms[6]);

          // With to = 1 and t1 = 0.5, getCoeffA and getCoeffN use a, n up to 0.5 h, a2, n2 between
          // 0.5 h and 1 h, and a1, n1 beyond 1 h.
          a = h24_2;
          n = n24_2; // esponente caratteristica della struttura delle precipitazioni 
          // alle piccole durate
          to = 1d; // Durata massima generazione a1, n1
          t1 = 0.5d; // durata minima generazione a1, n1 (h1 = 30 mm)
          // The locals a1, n1, a2, n2 hide the static fields, so the fields must be written
          // through LegPio.
          LegPio.a1 = a1; // e' il valore della precipitazione cumulata per durata unaria
          LegPio.n1 = n1; // e' un altro valore di n che si applica per tempi di 
          // pioggia inferiori a to
          LegPio.a2 = a2; // valore della precipitazione cumulata di durata oraria da cui 
          // generare la QMa
          LegPio.n2 = n2; // n2 e' un altro valore di n che si applica per tempi di pioggia 
          // superiori a t1(t1 deve essere scelto pari a 0,5 ore)  
          break;
        case tVAPI.cagliari: // Cagliari
          if (parms.Length != 4) return;
          a = Convert.ToDouble(parms[0]) / 1000; // Cambia unità di misura
          n = Convert.ToDouble(parms[1]);
          LegPio.a1 = Convert.ToDouble(parms[2]) / 1000; // Cambia unità di misura
          LegPio.n1 = Convert.ToDouble(parms[3]);
          // Two segments split at 1 h, a, n up to 1 h and a1, n1 beyond, provided t1 is 0. A
          // non-zero t1 left from an earlier call selects the three-segment branch instead.
          to = 1;
          break;
      }
    }
    /// <summary>
    /// metodo che costruisce l'array relativo ai parametri VAPI per la combo dei compartimenti
    /// </summary>
    /// <param name="compartimento"></param>
    /// <returns></returns>
    public static string getParametriVAPI(string compartimento)
    {
      string ret = "sconosciuti";
      // ifound is treated as a one-based position: ifound − 1 indexes the parallel arrays, and 0
      // or less yields the fallback text.
      int ifound = ExtStrings.indexOf(compartimento, _ListofCompartimenti);
      if(ifound>0)
      {
        ret = _ListofParamsCompartimenti[ifound-1];
      }
      return ret;
    }
    /// <summary>
    /// metodo che costruisce l'array relativo ai parametri VAPI per la combo dei compartimenti
    /// </summary>
    /// <param name="compartimento"></param>
    /// <returns></returns>
    public static string getVAPIDefaultValues(string compartimento)
    {
      string ret = "";
      int ifound = ExtStrings.indexOf(compartimento, _ListofCompartimenti);
      // Empty string when the district is not found.
      if (ifound > 0)
      {
        ret = _ListofValuesCompartimenti[ifound - 1];
      }
      return ret;
    }
    /// <summary>
    /// Ritorna il tipo di VAPI
    /// </summary>
    /// <param name="compartimento"></param>
    /// <returns></returns>
    public static tVAPI getTipoVAPI(string compartimento)
    {
      // The enum cast is not range-checked, so a position outside 1 to 10 yields a value matching
      // none of the named districts.
      return (tVAPI)(ExtStrings.indexOf(compartimento, _ListofCompartimenti)-1);
    }

    /// <summary>
    /// Area dei puppini ai fini della corsa dell'acqua
    /// </summary>
    /// <param name="puppini">Area dei pupppini</param>
    public static double AreaPuppini = 0;
    public static void setPuppini(double Area)
    {
      // A non-zero area lowers a in getCoeffA and raises n in getCoeffN, except for VAPI laws.
      AreaPuppini = Area;
    }
    /// <summary>
    /// Calcola il Fantoli
    /// </summary>
    /// <param name="value">vero se calcolo acqua alta o media</param>
    public static bool bFantoli = false;
    public static void setFantoli(bool value)
    {
      // When set, getCoeffN scales n by 4/3, except for VAPI laws.
      bFantoli = value;
    }
    /// <summary>
    /// elenco delle durate
    /// </summary>
    public static string[] _ListofDurata = { "1h", "3h", "6h", "12h", "24h" };
    /// <summary>
    /// elenco delle durate minori di un'ora
    /// </summary>
    public static string[] _ListofDurata_min = { "15m", "30m", "45m", "60m" };

    /// <summary>
    /// Fits a station's depth–duration curve from yearly maxima: mean and spread per duration, a
    /// growth factor per return period, then a log–log regression giving h = a · t^n.
    /// </summary>
    public class Stazione
    {
      private class DatiAnno
      {
        /// <summary>
        /// h holds the 1, 3, 6, 12 and 24 h maxima in that order, and h_min the 15, 30, 45 and 60
        /// min maxima; the regression time tables assume these orders.
        /// </summary>
        public int anno;
        // massimi per durata per ogni anno
        public double[] h = new double[5];
        public double[] h_min = new double[4];

        public DatiAnno()
        {

        }
      }
      private string Nome;
      private double z;
      private double T; // tempo di ritorno
      // massimi per ogni durata
      public double[] h = new double[5];
      public double[] s = new double[5];
      public double[] cv = new double[5];
      private double cvm;
      private double Kp; // coefficiente di crescita
      /// <summary>
      /// Indexed by return period: Kt uses slots 0 to T.Length − 1, and coeff_a slots 1 to
      /// T.Length.
      /// </summary>
      public double[] Kt = new double[11];
      public double[] coeff_a = new double[11];
      public double coeff_n;

      public double[] h_min = new double[4];
      public double[] s_min = new double[4];
      public double[] cv_min = new double[4];
      private double cvm_min;
      private double Kp_min; // coefficiente di crescita
      public double[] Kt_min = new double[11];
      public double[] coeff_a_min = new double[11];
      public double coeff_n_min;

      private List<DatiAnno> Anni; // lista degli anni presenti nelle stazione
      public Stazione(string Nome, double z)
      {
        this.Nome = Nome;
        this.z = z;
        Anni = new List<DatiAnno>();
      }
      /// <summary>
      /// Values are stored as given, with no check for duplicate years or missing durations.
      /// </summary>
      public void addAnno(int anno, double h1, double h3, double h6, double h12, double h24, double h15m, double h30m , double h45m , double h60m)
      {
        DatiAnno da = new DatiAnno();
        da.anno = anno;
        da.h[0] = h1; da.h[1] = h3; da.h[2] = h6; da.h[3] = h12; da.h[4] = h24;
        da.h_min[0] = h15m; da.h_min[1] = h30m; da.h_min[2] = h45m; da.h_min[3] = h60m;
        Anni.Add(da);
      }
      public void Calculate(double[] T)
      {
        int numDurate = 5;
        // Anni must not be empty: with no years every mean is 0/0, which is NaN.
        int numAnni = Anni.Count;
        int numT = T.Length;
        for (int i = 1; i <= numDurate; i++)
        {
          h[i - 1] = 0;
        }
        for (int k = 1; k <= numAnni; k++)
        {
          for (int i = 1; i <= numDurate; i++)
          {
            h[i - 1] = h[i - 1] + (Anni[k - 1].h[i - 1]);
          }
        }
        for (int i = 1; i <= numDurate; i++)
        {
          h[i - 1] = h[i - 1] / numAnni;
        }
        for (int i = 1; i <= numDurate; i++)
        {
          s[i - 1] = 0;
        }
        for (int i = 1; i <= numDurate; i++)
        {
          for (int k = 1; k <= numAnni; k++)
          {
            s[i - 1] = s[i - 1] + Math.Pow(Anni[k - 1].h[i - 1] - h[i - 1], 2);
          }
        }
        for (int i = 1; i <= numDurate; i++)
        {
          // Population standard deviation: divides by the number of years, not by years minus one.
          s[i - 1] = Math.Sqrt(s[i - 1] / numAnni);
        }
        for (int i = 1; i <= numDurate; i++)
        {
          cv[i - 1] = 0;
        }
        for (int i = 1; i <= numDurate; i++)
        {
          // A zero mean gives Infinity or NaN here. The zero check further down throws only after
          // h, s, cv and Kt have been overwritten.
          cv[i - 1] = s[i - 1] / h[i - 1];
        }
        cvm = 0;
        for (int i = 1; i <= numDurate; i++)
        {
          cvm = cvm + cv[i - 1];
        }
        cvm = cvm / numDurate;
        // Example: cvm = 0.3 gives Kp = 0.5385 / 0.865 ≈ 0.623. Near cvm = 1/0.45 ≈ 2.22 the
        // denominator reaches zero.
        Kp = 1.795 * cvm / (1 - 0.45 * cvm);
        for (int i = 1; i <= numT; i++)
        {
          // T = 1 is special-cased because T / (T − 1) would divide by zero; below 1 the
          // logarithm's argument is negative and the result is NaN. Example: T = 10 and Kp = 0.623
          // give (1 + 0.623 · 0.977) / 1.156 ≈ 1.39.
          if (T[i - 1] == 1)
          {
            Kt[i - 1] = 1;
          }
          else
          {
            Kt[i - 1] = (1 - Kp * Math.Log10(Math.Log(T[i - 1] / (T[i - 1] - 1)))) / (1 + 0.251 * Kp);
          }
        }
        for (int i = 1; i <= numDurate; i++)
        {
          if (h[i - 1] == 0)
          {
            throw new Exception("Valore di h[i] nullo");
          }
        }
        for (int i = 1; i <= numT; i++)
        {
          double[] r = RegressioneLineare(h, Kt[i - 1], numDurate);
          // coeff_a is one-based: coeff_a[i] belongs to T[i − 1] and slot 0 stays unused, so T can
          // hold at most 10 periods.
          coeff_a[i] = r[0];
          // Scaling h by Kt only shifts log10 h, so the slope n is the same for every T and
          // overwriting it each pass loses nothing; a grows in proportion to Kt.
          coeff_n = r[1];
        }
      }
      //
      public void Calculate_min(double[] T)
      {
        int numDurate = 4;
        int numAnni = Anni.Count;
        int numT = T.Length;
        for (int i = 1; i <= numDurate; i++)
        {
          h_min[i - 1] = 0;
        }
        for (int k = 1; k <= numAnni; k++)
        {
          for (int i = 1; i <= numDurate; i++)
          {
            h_min[i - 1] = h_min[i - 1] + (Anni[k - 1].h_min[i - 1]);
          }
        }
        for (int i = 1; i <= numDurate; i++)
        {
          h_min[i - 1] = h_min[i - 1] / numAnni;
        }
        for (int i = 1; i <= numDurate; i++)
        {
          s_min[i - 1] = 0;
        }
        for (int i = 1; i <= numDurate; i++)
        {
          for (int k = 1; k <= numAnni; k++)
          {
            s_min[i - 1] = s_min[i - 1] + Math.Pow(Anni[k - 1].h_min[i - 1] - h_min[i - 1], 2);
          }
        }
        for (int i = 1; i <= numDurate; i++)
        {
          s_min[i - 1] = Math.Sqrt(s_min[i - 1] / numAnni);
        }
        for (int i = 1; i <= numDurate; i++)
        {
          cv_min[i - 1] = 0;
        }
        for (int i = 1; i <= numDurate; i++)
        {
          // Unlike Calculate, a zero mean is skipped here, but the check below still throws for
          // it.
          if (h_min[i - 1] != 0) cv_min[i - 1] = s_min[i - 1] / h_min[i - 1];
        }
        cvm_min = 0;
        for (int i = 1; i <= numDurate; i++)
        {
          cvm_min = cvm_min + cv_min[i - 1];
        }
        cvm_min = cvm_min / numDurate;
        Kp_min = 1.795 * cvm_min / (1 - 0.45 * cvm_min);
        for (int i = 1; i <= numT; i++)
        {
          if (T[i - 1] == 1)
          {
            Kt_min[i - 1] = 1;
          }
          else
          {
            Kt_min[i - 1] = (1 - Kp_min * Math.Log10(Math.Log(T[i - 1] / (T[i - 1] - 1)))) / (1 + 0.251 * Kp_min);
          }
        }
        for (int i = 1; i <= numDurate; i++)
        {
          if (h_min[i - 1] == 0)
          {
            throw new Exception("Valore di h_min[i] nullo");
          }
        }
        for (int i = 1; i <= numT; i++)
        {
          double[] r = RegressioneLineare_min(h_min, Kt_min[i - 1], numDurate);
          coeff_a_min[i] = r[0];
          coeff_n_min = r[1];
        }
      }
      /// <summary>
      /// Least-squares line through (log10 t, log10(h · K)) with t in hours, returning a =
      /// 10^intercept and n = slope. Every h · K must be positive and numDurate must not exceed the
      /// five tabulated durations. Example: h = 30 · t^0.3 at those durations with K = 1 returns a
      /// = 30, n = 0.3.
      /// </summary>
      private double[] RegressioneLineare(double[] h, double Kcrescita, int numDurate)
      {
        double[] res = new double[2];

        double[] d = new double[numDurate];
        // unità = [ore]
        double[] t = new double[] { Math.Log10(1), Math.Log10(3), Math.Log10(6), Math.Log10(12), Math.Log10(24) };
        double sd = 0, st = 0, sdt = 0, st2 = 0, sd2 = 0;

        double a, n, r;

        for (int i = 1; i <= numDurate; i++)
        {
          d[i - 1] = Math.Log10(h[i - 1] * Kcrescita);
        }
        for (int i = 1; i <= numDurate; i++)
        {
          sd += d[i - 1];
          st += t[i - 1];
          sdt += t[i - 1] * d[i - 1];
          st2 += t[i - 1] * t[i - 1];
        }
        n = (numDurate * sdt - st * sd) / (numDurate * st2 - Math.Pow(st, 2));
        a = (sd - n * st) / numDurate;
        r = (numDurate * sdt - st * sd) / Math.Sqrt((numDurate * st2 - Math.Pow(st, 2)) * (numDurate * sd2 - Math.Pow(sd, 2)));

        res[0] = Math.Pow(10, a);
        res[1] = n;

        return res;
      }
      /// <summary>
      /// Same fit on the 0.25, 0.5, 0.75 and 1 h durations; numDurate must not exceed four.
      /// </summary>
      private double[] RegressioneLineare_min(double[] h, double Kcrescita, int numDurate)
      {
        double[] res = new double[2];

        double[] d = new double[numDurate];
        // unità = [ore]
        double[] t = new double[] { Math.Log10(0.25), Math.Log10(0.50), Math.Log10(0.75), Math.Log10(1) };
        double sd = 0, st = 0, sdt = 0, st2 = 0, sd2 = 0;

        double a, n, r;

        for (int i = 1; i <= numDurate; i++)
        {
          d[i - 1] = Math.Log10(h[i - 1] * Kcrescita);
        }
        for (int i = 1; i <= numDurate; i++)
        {
          sd += d[i - 1];
          st += t[i - 1];
          sdt += t[i - 1] * d[i - 1];
          st2 += t[i - 1] * t[i - 1];
        }
        n = (numDurate * sdt - st * sd) / (numDurate * st2 - Math.Pow(st, 2));
        a = (sd - n * st) / numDurate;
        r = (numDurate * sdt - st * sd) / Math.Sqrt((numDurate * st2 - Math.Pow(st, 2)) * (numDurate * sd2 - Math.Pow(sd, 2)));

        res[0] = Math.Pow(10, a);
        res[1] = n;

        return res;
      }
    }
    /// <summary>
    /// Index i names tLegPio value i; this shorter list leaves out the three-parameter and VAPI
    /// laws.
    /// </summary>
    public static string[] _ListofTipoLeggePioggia = { "monomia ad un tratto", "monomia a due tratti" };
    public static string[] _ListofTipoLeggePioggiaPlus = { "monomia ad un tratto", "monomia a due tratti", "a tre parametri", "vapi" };
    /// <summary>
    /// elenco dei compartimenti: ha lo stesso numero di elementi di _ListofParamsCompartimenti e di _ListofValuesCompartimenti!!!
    /// </summary>
    public static string[] _ListofCompartimenti = {"Torino, Milano, Genova","Bolzano, Venezia","Bologna, Ancona, Pisa",
                                                   "Roma, Pescara","Napoli","Bari","Basilicata","Catanzaro","Palermo","Cagliari"};
    /// <summary>
    /// elenco dei parametri compartimenti
    /// </summary>
    public static string[] _ListofParamsCompartimenti = { "a;n","a;n","h1;hg;r","a;n","Io;dc;C;D;Z","a;n","a;n",
                                                          "a;n","a1;n1;a2;n2;a3;n3",
                                                          "a1;n1;a2;n2"};
    /// <summary>
    /// elenco dei valori  di default compartimenti: questo array ha lo stesso numero di elementi di _ListofParamsCompartimenti!!!
    /// </summary>
    public static string[] _ListofValuesCompartimenti = { "35;0.45","60;0.61","40;120;0.89","60;0.5","77;0.3661;0.7995;0.00008608;50","25;0.225","25;0.4",
                                                          "0.27;0.207","50;0.35;41.6;0.386;30;0.4",
                                                        "33.07981;0.365304;33.07981;0.33508"};

    public LegPio()
    {
    }

    /// <summary>
    /// Ritorna il coefficiente "a" in funzione oraria
    /// </summary>
    /// <param name="t">tempo in ore</param>
    /// <returns></returns>
    public static double getCoeffA(double t)
    {
      double a = LegPio.a;

      // With both thresholds set, a applies up to t1, a2 between t1 and to, and a1 beyond to. With
      // only to set, a applies up to to and a1 beyond. A non-zero t1 with to = 0 changes nothing.
      if (to != 0.0 && t1 != 0.0)
      {
        if (t <= t1)
          a = LegPio.a;
        else if (t > to)
          a = LegPio.a1;
        else
          a = LegPio.a2;
      }
      else if (to != 0.0)
      {
        if (t <= to)
          a = LegPio.a;
        else
          a = LegPio.a1;

      }
      // VAPI coefficients are returned without the area reduction.
      if (tLP == tLegPio.vapi)
      {
        return a;
      }
      if (AreaPuppini == 0)
      {
        return a;
      }
      else
      {
        // Example: AreaPuppini = 500 gives 1 − 0.052 · 5 + 0.002 · 25 = 0.79, so a drops by 21%.
        return a * (1 - 5.2e-2 * (AreaPuppini / 100) + 2.0e-3 * (AreaPuppini / 100) * (AreaPuppini / 100));
      }
    }
    /// <summary>
    /// Ritorna il coefficiente "n" in funzione oraria
    /// </summary>
    /// <param name="t">tempo in ore</param>
    /// <returns></returns>
    public static double getCoeffN(double t)
    {
      double n = LegPio.n;

      if (tLP == tLegPio.monomia2)
      {
        if (t > to)
          n = LegPio.n1;
      }
      // Same segment rules as getCoeffA, with n, n2 and n1 in place of a, a2 and a1.
      if (to != 0.0 && t1 != 0.0)
      {
        if (t <= t1)
          n = LegPio.n;
        else if (t > to)
          n = LegPio.n1;
        else
          n = LegPio.n2;
      }
      else if (to != 0.0)
      {
        if (t <= to)
          n = LegPio.n;
        else
          n = LegPio.n1;

      }

      if (tLP == tLegPio.vapi)
      {
        return n;
      }
      if (AreaPuppini == 0)
      {
        if (bFantoli)
        {
          return n * 4 / 3;
        }
        return n;
      }
      else
      {
        if (bFantoli)
        {
          // Example: n = 0.65 with Fantoli and AreaPuppini = 500 gives 0.8667 + 0.0875 ≈ 0.954.
          return n * 4 / 3 + 1.75e-2 * AreaPuppini / 100;
        }
        else
        {
          return n + 1.75e-2 * AreaPuppini / 100;
        }

      }
    }

    /// <summary>
    /// Calcola l'intensità di pioggia
    /// </summary>
    /// <param name="t"></param>
    /// <returns></returns>
    public static double getI(double t)
    {
      // Power laws give depth h = a · t^n, so intensity is h / t = a · t^(n − 1). t must be
      // positive, since t = 0 gives Infinity for n < 1. Example: a = 62, n = 0.65, t = 2 give 62 ·
      // 2^−0.35 ≈ 48.6. The three-parameter law skips area and Fantoli corrections; a = 62, b =
      // 0.1, m = 0.4, t = 1 give 62 / 1.1^0.4 ≈ 59.7.
      if (tLP == tLegPio.monomia1 || tLP == tLegPio.monomia2)
        return getCoeffA(t) * Math.Pow(t, (getCoeffN(t) - 1.0));
      else if (tLP == tLegPio.treParams)
        return a / Math.Pow((b + t), m);
      else if (tLP == tLegPio.vapi)
      {
        switch (tV)
        {
          case tVAPI.to_mi_ge: // Torino, Milano, Genova
          case tVAPI.bz_ve: // Bolzano, Venezia
          case tVAPI.bo_an_pi: // Bologna, Ancona, Pisa
          case tVAPI.rm_pe: // Roma, Pescara
          case tVAPI.bari: // Bari
          case tVAPI.basilicata: // Basilicata
          case tVAPI.catanzaro: // Catanzaro
          case tVAPI.palermo: // Palermo
          case tVAPI.cagliari: // Cagliari
            return getCoeffA(t) * Math.Pow(t, (getCoeffN(t) - 1.0));
          case tVAPI.napoli: // Napoli
            // At t = 0 this returns Io itself, and the intensity falls as t grows past dc.
            return (Io / (Math.Pow((1 + (t / dc)), (C - D * z)))); //[mm/h]
        }
      }
      // Reached only for an unrecognised law type or district.
      return 0;
    }
  }
}
