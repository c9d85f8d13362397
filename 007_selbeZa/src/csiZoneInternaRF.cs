/*
 * Holds the input data for one internal zone of a structure and computes its loss factors and risk
 * components for four risk categories. Selections made in the property grid are stored as label
 * strings, and each calculation turns a label back into a coefficient with ExtStrings.lookup
 * against a parallel value array. Shared inputs such as Nd, Pb and the totals come from the
 * StrutturaRF object with index 1 of the same component. Per-plant components sum over the
 * ImpiantoInternoRF objects whose serveZona accepts this zone's Num. forcesUpdate copies computed
 * values into stored variables that the hidden read-only properties return, so those stay stale
 * until it runs.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

using csiUtilities;
using csiExtensions;

namespace selbeZa
{
	/// <summary>
	/// Zona interna.
	/// </summary>
	public class csiZonaInternaRF : csiObject
	{
		/// <summary>
		/// Category headings shared by the Category attributes below; the letter prefixes set the
		/// order of the groups in the property grid.
		/// </summary>
		public const string catZona = "A) Zona";
		public const string catRischio1 = "R1) Rischio perdita di vite umane";
		public const string catRischio2 = "R2) Rischio perdita di servizio pubblico";
		public const string catRischio3 = "R3) Rischio perdita di patrimonio culturale";
		public const string catRischio4 = "R4) Rischio perdita economica";
    public const string catMisure = "S) Misure di prevenzione";
    public const string catRisultati = "T) Risultati";

    /// <summary>
    /// Floor-type labels offered by objStringConverter for rt; _Rt holds one coefficient per label,
    /// four each.
    /// </summary>
    private static String[] _ListofTipoPavimento = 
      new String[] { 
                    "Terreno vegetale,cemento", "Marmo,ceramica", "Ghiaia,moquette,tappeti", "Asfalto,linoleum,legno" 
      };

    /// <summary>
    /// Labels for R1Lf and R1Lo selections. Five labels here match the five values from
    /// getR1LfValues, and the three in _ListofRD3 match the three from getR1LoValues.
    /// </summary>
    public static String[] _ListofRD2 =
        new String[]{  "Rischio di esplosione", 
                       "Ospedali,hotel,scuole,edifici civili", 
                       "Pubblico spettacolo,chiese,musei", "Industriale,commerciale", "Altro"  
                    };

    public static String[] _ListofRD3 = 
        new String[]{   "Rischio di esplosione", 
                       "Blocchi operatori e reparti di animazione", 
                       "Altre parti di ospedali"  
                    };

    /// <summary>
    /// Four labels paired with the four entries of _Rp in getRp and the R1, R2, R3 and R4
    /// calculations.
    /// </summary>
    public static String[] _ListofRidMP =
        new String[]{   "Rischio di esplosione","Nessuna misura di protezione", 
                        "Estintori, impianti ad intervento manuale,impianti di segnalazione manuale,idranti,compartimenti,vie di fuga", 
                        "Impianti di intervento o di segnalazione automatici" 
                    };
    
    /// <summary>
    /// Seven labels paired with the seven entries of _Rf; the last entry of _Rf is zero, so
    /// choosing the last label zeroes every product that uses rf.
    /// </summary>
    public static String[] _ListofRidRI = 
        new String[]{ 
                        "Esplosione Zone 0,20 ed esplosivi solidi", 
                        "Esplosione Zone 1,21",
                        "Esplosione Zone 2,22",
              "Incendio - Alto",  
              "Incendio - Ordinario",  
              "Incendio - Basso",  
              "Nessun rischio di esplosione o incendio"
            };

    /// <summary>
    /// Five labels paired with the five entries of _Hz, used only as the hz factor of calcR1LBV.
    /// </summary>
    public static String[] _ListofRisPart =
        new String[]{   "Nessun rischio particolare", 
                        "Basso livello di panico", 
                        "Medio livello di panico", 
                        "Difficoltà di evacuazione", 
                        "Alto livello di panico"  
                    };
    
    /// <summary>
    /// Two labels used for R2Lf and R2Lo, matched with _R2Lf and _R2Lo (two entries each) in
    /// calcR2LBV and calcR2LCMWZ.
    /// </summary>
    public static String[] _ListofRisDanni =
        new String[]{   "Gas,acqua,energia", 
                        "TV,TLC"  
                    };
    
    /// <summary>
    /// Four labels for R4Lf paired with _R4Lf; _ListofRisDanni3 pairs its four labels with _R4Lo
    /// the same way.
    /// </summary>
    public static String[] _ListofRisDanni2 =
        new String[]{   "Rischio di esplosione", 
                        "Ospedali,industriale,musei,edifici ad uso agricolo", 
                        "Hotel,scuole,uffici,chiese,pubblico spettacolo,commerciale", 
                        "Altro"  
                    };

    public static String[] _ListofRisDanni3 =
        new String[]{   "Rischio di esplosione", 
                        "Ospedali,industriale,uffici,hotel,commerciale", 
                        "Musei,edifici ad uso agricolo,scuole,chiese,pubblico spettacolo", 
                        "Altro"  
                    };
    
    /// <summary>
    /// Scratch reference overwritten by every getter that reads the structure; nothing relies on
    /// its value between calls.
    /// </summary>
    private csiStrutturaRF _str;

    /// <summary>
    /// Coefficient tables, each the same length as the label list it is looked up against; a
    /// reorder of either side must be mirrored in the other.
    /// </summary>
    private double[] _Rt = { 1e-2, 1e-3, 1e-4, 1e-5 };
    private double[] _Rp = { 1.0, 1.0, 0.5, 0.2 };
    private double[] _Rf = { 1.0, 0.1, 1e-3, 0.1, 0.01, 1e-3, 0.0 };
    private double[] _Hz = { 1.0, 2.0, 5.0, 5.0, 10.0 };
    private double[] _R2Lo = { 1.0e-2, 1.0e-3 };
    private double[] _R2Lf = { .1, .01 };
    private double[] _R4Lf = { 1.0, .5, .2, .1 };
    private double[] _R4Lo = { 1.0e-1, 1.0e-2, 1.0e-3, 1.0e-4 };
    
    /// <summary>
    /// Constructors only forward to csiObject; only the three-argument form with bInit true calls
    /// init.
    /// </summary>
    public csiZonaInternaRF(csiComponent component)
      : base(component)   
    {
		}
    public csiZonaInternaRF(csiComponent component, int index)
      : base(component, index)   
    {
		}

    /// <summary>
    /// bInit lets callers skip init when the object's data will be set by other means.
    /// </summary>
    public csiZonaInternaRF(csiComponent component, int index, bool bInit)
      : base(component, index)
    {
      if (bInit) init();
    }

    /// <summary>
    /// Initializes a new instance with default parameters.
    /// </summary>
    public override void init()
    {
      base.init();
    }

    public override void setDefault()
    {
      base.setDefault();

      // Copies the values of the object returned by component.getObject for this type, then sets
      // Num from getNextName on the "Num" variable. The order matters because the copy would
      // otherwise overwrite the new number.
      copyFrom(component.getObject(csiType()));
      this.Num = Convert.ToInt32(component.getNextName(csiType(), "Num", ""));
    }

    public override string objectName()
    {
      return "ZonaInternaRF";
    }

    public override int csiType()
    {
      return (int)csiCommand.ZonaInternaRF;
    }

    public override csiCheck getCheck(csiObject.checkMode mode)
    {
      return csiCheck.getTrue();
    }

    public override int getIcon(int mode)
    {
      return 0x428;
    }

    #region Static functions
    
    /// <summary>
    /// Adds a new zona to the component.
    /// </summary>
    /// <param name="component">the component containing the data.</param>
    /// <param name="parameters">special rfe parameters.</param>
    public static void add(csiComponent component, string[] parameters)
    {
      // Builds a zone from a 25-entry parameter array: the data row is created before setDefault
      // and the setters that write into it. Indices 0–6 are booleans, 7–8 and 15 integers, 18–22
      // doubles, and the rest are positions into the label lists, stored as the label text.
      csiZonaInternaRF zona = new csiZonaInternaRF(component);
      zona.createDataRow();
      zona.setDefault();
      try
      {
        // Overrides the number from setDefault with one more than the current count of zones, so
        // with three zones already present the new one gets 4.
        zona.Num = component.getDataCount((int)csiCommand.ZonaInternaRF) + 1;
        zona.RFE = Convert.ToBoolean(parameters[0]);
        zona.ROL = Convert.ToBoolean(parameters[1]);
        zona.RAL = Convert.ToBoolean(parameters[2]);
        zona.PTA0 = Convert.ToBoolean(parameters[3]);
        zona.PTA1 = Convert.ToBoolean(parameters[4]);
        zona.PTA2 = Convert.ToBoolean(parameters[5]);
        zona.PTA3 = Convert.ToBoolean(parameters[6]);
        zona.R1nz = Convert.ToInt32(parameters[7]);
        zona.R1tz = Convert.ToInt32(parameters[8]);
        // An index outside the list raises IndexOutOfRangeException here, which the catch below
        // turns into the generic format error.
        zona.R1Lf = _ListofRD2[Convert.ToInt16(parameters[9])];
        zona.R1Lo = _ListofRD3[Convert.ToInt16(parameters[10])];
        zona.rt = _ListofTipoPavimento[Convert.ToInt16(parameters[11])];
        zona.rp = _ListofRidMP[Convert.ToInt16(parameters[12])];
        zona.rf = _ListofRidRI[Convert.ToInt16(parameters[13])];
        zona.hz = _ListofRisPart[Convert.ToInt16(parameters[14])];
        zona.R2nz = Convert.ToInt32(parameters[15]);
        zona.R2Lf = _ListofRisDanni[Convert.ToInt16(parameters[16])];
        zona.R2Lo = _ListofRisDanni[Convert.ToInt16(parameters[17])];
        zona.R3cz = Convert.ToDouble(parameters[18]);
        zona.R4Ca = Convert.ToDouble(parameters[19]);
        zona.R4Cb = Convert.ToDouble(parameters[20]);
        zona.R4Cc = Convert.ToDouble(parameters[21]);
        zona.R4Cs = Convert.ToDouble(parameters[22]);
        zona.R4Lf = _ListofRisDanni2[Convert.ToInt16(parameters[23])];
        zona.R4Lo = _ListofRisDanni3[Convert.ToInt16(parameters[24])];
      }
      catch
      {
        // Any parse failure, short array or bad index ends here; the zone is then never passed to
        // addNewObject, though its data row was already created.
        throw (new Exception("formato zona interna errata"));
      }
      // Reached only when all 25 parameters converted successfully.
      component.addNewObject(zona);
    }
    #endregion

    #region Calcoli
    public csiStrutturaRF getStruttura()
    {
      // Always asks for StrutturaRF number 1 and casts it; the getters below treat a null result
      // as "no structure" and return 0.
      return (csiStrutturaRF)component.getObject((int)csiCommand.StrutturaRF, 1);
    }

    private double[] getR1LfValues()
    {
      // When the structure's VersIta flag is set, every returned value is one tenth of the default
      // one (1e-1 becomes 1e-2, 5e-2 becomes 5e-3). A new array is built on each call, so callers
      // may keep it.
      double[] _R1Lf = { 1.0e-1, 1.0e-1, 5.0e-2, 2.0e-2, 1.0e-2 };
      if (getStruttura().VersIta)
        _R1Lf = new double[] { 1.0e-2, 1.0e-2, 5.0e-3, 2.0e-3, 1.0e-3 };
      return _R1Lf;
    }
    private double[] getR1LoValues()
    {
      // Same rule as getR1LfValues: with VersIta set each of the three values drops by a factor of
      // ten.
      double[] _R1Lo = { 1.0e-1, 1.0e-2, 1.0e-3 };
      if (getStruttura().VersIta)
        _R1Lo = new double[] { 1.0e-2, 1.0e-3, 1.0e-4 };
      return _R1Lo;
    }
    
    // R1
    public double getR1Lf() { return ExtStrings.lookup(this.R1Lf, _ListofRD2, getR1LfValues()); }
    /// <summary>
    /// Looks up R1Lo's label in _ListofRD3 against the three values chosen by VersIta.
    /// </summary>
    public double getR1Lo() { return ExtStrings.lookup(this.R1Lo, _ListofRD3, getR1LoValues()); }
    // R2
    public double getR2Lf() { return ExtStrings.lookup(this.R2Lf, _ListofRD2, getR1LfValues()); }
    /// <summary>
    /// The R2 getters reuse the R1 label lists and value tables rather than _ListofRisDanni with
    /// _R2Lf or _R2Lo, which calcR2LBV and calcR2LCMWZ use.
    /// </summary>
    public double getR2Lo() { return ExtStrings.lookup(this.R2Lo, _ListofRD3, getR1LoValues()); }
    // R3
    public double getR3Lf() { return ExtStrings.lookup(this.R3Lf, _ListofRD2, getR1LfValues()); }
    // R4
    public double getR4Lf() { return ExtStrings.lookup(this.R4Lf, _ListofRisDanni2, _R4Lf); }
    /// <summary>
    /// Feeds cR4Lo through forcesUpdate; calcR4LCMWZ does its own lookup instead of reading that
    /// cached value.
    /// </summary>
    public double getR4Lo() { return ExtStrings.lookup(this.R4Lo, _ListofRisDanni3, _R4Lo); }
    // [numero di persone e delle ore di presenza]
    public int getR1nt()
    {
      // Each structure getter follows this pattern: returns 0 when there is no structure,
      // otherwise the named total or value from it.
      if ((_str = getStruttura()) == null)
        return 0;
      return _str.R1nt;
    }
    // R1
    public int getR1lfe()
    {
      if ((_str = getStruttura()) == null)
        return 0;
      return _str.R1Lfe;
    }
    public int getR1te()
    {
      if ((_str = getStruttura()) == null)
        return 0;
      return _str.R1te;
    }
    // R2
    public int getR2nt()
    {
      if ((_str = getStruttura()) == null)
        return 0;
      return _str.R2nt;
    }
    // R3
    public int getR3ct()
    {
      if ((_str = getStruttura()) == null)
        return 0;
      return _str.R3ct;
    }
    // R4
    public int getR4ct()
    {
      if ((_str = getStruttura()) == null)
        return 0;
      return _str.R4ct;
    }
    public int getR4ce()
    {
      if ((_str = getStruttura()) == null)
        return 0;
      return _str.R4ce;
    }
    public int getR4lfe()
    {
      if ((_str = getStruttura()) == null)
        return 0;
      return _str.R4Lfe;
    }

    /// <summary>
    /// These four lookups back the cached crt, crp, crf and chz values, refreshed by the rt, rp, rf
    /// and hz setters and by forcesUpdate.
    /// </summary>
    public double getRt() { return ExtStrings.lookup(this.rt, _ListofTipoPavimento, _Rt); }
    public double getRp() { return ExtStrings.lookup(this.rp, _ListofRidMP, _Rp); }
    public double getRf() { return ExtStrings.lookup(this.rf, _ListofRidRI, _Rf); }
    public double gethz() { return ExtStrings.lookup(this.hz, _ListofRisPart, _Hz); }

    public double calcPTA0()
    {
      // Each selected measure scales the touch and step probability: 0.1 for PTA0, 0.01 for PTA1
      // and PTA2, and 0 for PTA3; an unselected measure gives 1.
      return (PTA0 ? 0.1 : 1.0);
    }
    public double calcPTA1() 
    {
      return (PTA1 ? 0.01 : 1.0);
    }
    public double calcPTA2() 
    {
      return (PTA2 ? 0.01 : 1.0);
    }
    public double calcPTA3()
    {
      return (PTA3 ? 0.0f : 1.0f);
    }
    
    public double calcPTA()
    {
      // Product of the four factors. With PTA0 and PTA1 set, 0.1 × 0.01 × 1 × 1 = 0.001; with PTA3
      // set the result is 0 whatever the others are.
      return calcPTA0() * calcPTA1() * calcPTA2() * calcPTA3();
    }
    // - valori strutture
    public double getNd() { return getStruttura().Nd; }
    /// <summary>
    /// getNd and getNm dereference the structure without the null check used by the int getters
    /// above.
    /// </summary>
    public double getNm() { return getStruttura().Nm; }
    /// <summary>
    /// Pa is the measure product times the structure's Pb; for PTA 0.001 and Pb 0.2 it is 0.0002.
    /// </summary>
    public double calcPA() { return calcPTA() * getPb(); }
    public double getPb()
    {
      if ((_str = getStruttura()) == null)
        return 0;
      return _str.getPB();
    }

    /// <summary>
    /// Share of the structure's people in this zone, as a double division: 10 people out of 40
    /// gives 0.25. A zero total does not throw but yields an infinite or NaN ratio.
    /// </summary>
    public double percPersone() { return R1nz / (double)getR1nt(); }
    /// <summary>
    /// Share of the 8760 hours of a year that people are present: 2190 h gives 0.25.
    /// </summary>
    public double percPresenza() { return R1tz / 8760.0; }
    public double utentiServiti() { return R2nz; }
    public double utentiTotali() { return getR2nt(); }
    public double valorePatrimonioCulturale() { return R3cz; }
    public double valoreAnimali() { return R4Ca; }
    public double valoreEdificio() { return R4Cb; }
    public double valoreContenuto() { return R4Cc; }
    public double valoreImpianti() { return R4Cs; }
    public double valoreStruttura() { return getR3ct(); }
    public double valoreStrutturaImpianti() { return getR4ct(); }

    // R1
    public double calcR1LAU()
    {
      // Touch and step loss: rt coefficient × R1LT × people share × time share. With rt 1e-3, R1LT
      // 0.01 and both shares 0.25 the result is 6.25e-7.
      return (ExtStrings.lookup(rt, _ListofTipoPavimento, _Rt) *
        R1LT * percPersone() * percPresenza());
    }
    public double calcR1LBV()
    {
      // Physical-damage loss for R1 multiplies four looked-up factors by the people and time
      // shares. Example: rp 0.5, rf 0.1, hz 2, Lf 0.05, shares 0.25 and 0.25 give
      // 0.5×0.1×2×0.05×0.0625 = 3.125e-4.
      double rp = ExtStrings.lookup(this.rp, _ListofRidMP, _Rp);
      double rf = ExtStrings.lookup(this.rf, _ListofRidRI, _Rf);
      double hz = ExtStrings.lookup(this.hz, _ListofRisPart, _Hz);
      double R1Lf = ExtStrings.lookup(this.R1Lf, _ListofRD2, getR1LfValues());
      double rapporto = percPersone() * percPresenza();
      return (rp * rf * hz * R1Lf * rapporto);
    }
    public double calcR1LBVE()
    {
      // External loss counts only when RFE is set; it multiplies the structure's R1Lfe by its R1te
      // over 8760 hours, so 2 with 876 h gives 0.2.
      if (!RFE)
        return 0.0;
      return getR1lfe() * (getR1te() / 8760.0);
    }
    public double calcR1LBVT()
    {
      return (calcR1LBV() + calcR1LBVE());
    }
    public double calcR1LCMWZ()
    {
      // Failure loss counts only when ROL is set; its value from _ListofRD3 is scaled by the same
      // people and time shares as calcR1LBV.
      if (!ROL)
        return 0.0;
      double R1Lo = ExtStrings.lookup(this.R1Lo, _ListofRD3, getR1LoValues());
      double rapporto = percPersone() * percPresenza();
      return (R1Lo * rapporto);
    }
    // R2
    public double calcR2LBV()
    {
      double servito = utentiServiti();
      double totale = utentiTotali();
      // Zero served users or a zero total short-circuits to 0, which also avoids dividing by zero.
      // Otherwise the ratio is R2nz over the structure's R2nt: 50 of 200 gives 0.25.
      if (servito == 0 || totale == 0)
        return 0;
      return (ExtStrings.lookup(rp, _ListofRidMP, _Rp) * 
        ExtStrings.lookup(rf, _ListofRidRI, _Rf) *
        ExtStrings.lookup(this.R2Lf, _ListofRisDanni, _R2Lf) * servito / totale);
    }
    public double calcR2LCMWZ()
    {
      double servito = utentiServiti();
      double totale = utentiTotali();
      if (servito == 0 || totale == 0)
        return 0;
      // Failure loss for R2 is the _R2Lo value of R2Lo times the served ratio, with the same zero
      // guard.
      return (ExtStrings.lookup(R2Lo, _ListofRisDanni, _R2Lo) * servito / totale);
    }
    // R3
    public double calcR3LBV()
    {
      // The cultural-heritage ratio is R3cz over the structure's R3ct, guarded against zero on
      // either side. cR3Lf is read from the stored value set by forcesUpdate, so it is current
      // only after that call.
      double czn = valorePatrimonioCulturale();
      double ct = valoreStruttura();
      if (czn == 0 || ct == 0)
        return 0;
      return (ExtStrings.lookup(rp, _ListofRidMP, _Rp) * 
        ExtStrings.lookup(rf, _ListofRidRI, _Rf) * cR3Lf * czn / ct);
    }
    // R4
    public double calcR4LAU()
    {
      // Animal loss needs RAL set and non-zero animal and structure values; it scales rt × R4LT by
      // R4Ca over R4ct.
      if (!RAL)
        return 0.0;
      double c = valoreAnimali();
      double ct = valoreStrutturaImpianti();
      if (c == 0 || ct == 0)
        return 0;
      return (ExtStrings.lookup(rt, _ListofTipoPavimento, _Rt) * 
        R4LT * c / ct);
    }
    public double calcR4LBV()
    {
      double ct = valoreStrutturaImpianti();
      if (ct == 0)
        return 0;
      // Product of three looked-up factors and the zone's value share: (R4Ca+R4Cb+R4Cc+R4Cs)/R4ct.
      // With values 0, 100, 50 and 50 over 400 the share is 0.5; with factors 0.5, 0.01 and 0.2
      // the loss is 5e-4.
      return (ExtStrings.lookup(rp, _ListofRidMP, _Rp) *
        ExtStrings.lookup(rf, _ListofRidRI, _Rf) *
        ExtStrings.lookup(R4Lf, _ListofRisDanni2, _R4Lf) * ((valoreAnimali() + valoreEdificio() + valoreContenuto() + valoreImpianti()) / ct));
    }
    public double calcR4LBVE()
    {
      double ct = valoreStrutturaImpianti();
      if (ct == 0)
        return 0;
      // External R4 loss is the structure's R4Lfe times R4ce over R4ct; R4ce is an int but the
      // division is floating because ct is a double.
      return (getR4lfe() * (getR4ce() / ct));
    }
    public double calcR4LBVT()
    {
      return (calcR4LBV() + calcR4LBVE());
    }
    public double calcR4LCMWZ()
    {
      double ct = valoreStrutturaImpianti();
      if (ct == 0)
        return 0;
      // Failure loss for R4 scales the _R4Lo value only by the plant value R4Cs over R4ct.
      return (ExtStrings.lookup(R4Lo, _ListofRisDanni3, _R4Lo) * (R4Cs / ct));
    }
    #endregion

    #region Rischi
    public double calcRa(int R)
    {
      double nd = getNd();
      double pa = calcPA();
      // R1 and R4 use Nd × Pa × touch loss; R2, R3 and any other R return 0.
      if(R == 1) return nd * pa * calcR1LAU();
      if(R == 2) return 0.0;
      if(R == 3) return 0.0;
      if(R == 4) return nd * pa * calcR4LAU();
      return 0.0;
    }
    public double calcRb(int R)
    {
      double nd = getNd();
      double pb = getPb();
      // Each of R1–R4 uses Nd × Pb times its physical-damage loss, with R1 using calcR1LBV without
      // the external part while R4 uses the total calcR4LBVT.
      if(R == 1) return nd * pb * calcR1LBV();
      if(R == 2) return nd * pb * calcR2LBV();
      if(R == 3) return nd * pb * calcR3LBV();
      if(R == 4) return nd * pb * calcR4LBVT();
      return 0.0;
    }
    public double calcRc(int R)
    {
      double rc = 0;
      double nd = getNd();

      // Walks every internal plant and adds a term only for plants whose serveZona accepts this
      // zone's Num. The typed foreach casts each element, and a null list leaves the result 0. Two
      // plants with Pc 0.1, Nd 0.5 and loss 1e-4 add to 1e-5.
      csiObject[] iinternos = component.getObjects((int)csiCommand.ImpiantoInternoRF);
      if (iinternos != null)
      {
        foreach (csiImpiantoInternoRF ii in iinternos)
        {
          // R3 and any unknown R add nothing here, so calcRc(3) is always 0.
          if (ii.serveZona(Num))
          {
            double pc = ii.calcPC();
            if (R == 1) rc += nd * pc * calcR1LCMWZ();
            else if (R == 2) rc += nd * pc * calcR2LCMWZ();
            else if (R == 4) rc += nd * pc * calcR4LCMWZ();
          }
        }
      }
      return rc;
    }

    public double calcRm(int R)
    {
      double rm = 0;
      double nd = getNd();

      csiObject[] iinternos = component.getObjects((int)csiCommand.ImpiantoInternoRF);
      if (iinternos != null)
      {
        foreach (csiImpiantoInternoRF ii in iinternos)
        {
          if (ii.serveZona(Num))
          {
            // Same summation as calcRc but with each plant's PM in place of PC; the variable name
            // pc is reused.
            double pc = ii.calcPM();
            if (R == 1) rm += nd * pc * calcR1LCMWZ();
            else if (R == 2) rm += nd * pc * calcR2LCMWZ();
            else if (R == 4) rm += nd * pc * calcR4LCMWZ();
          }
        }
      }
      return rm;
    }

    public double calcRu(int R)
    {
      double ru = 0;

      csiObject[] iinternos = component.getObjects((int)csiCommand.ImpiantoInternoRF);
      if (iinternos != null)
      {
        foreach (csiImpiantoInternoRF ii in iinternos)
        {
          if (ii.serveZona(Num))
          {
            double pu = ii.calcPU();
            // The plant's line is found by matching its Linea number, as a string, with the line's
            // Num. Plants with no matching line add nothing, and the line's NL + NDJ replaces Nd
            // as the frequency.
            csiLineaRF linea = (csiLineaRF)component.getObject((int)csiCommand.LineaRF, "Num", ii.Linea.ToString());
            if (linea != null)
            {
              double NL = linea.NL;
              double NDJ = linea.NDJ;
              // Only R1 and R4 have a touch loss term; R2 and R3 leave ru at 0.
              if (R == 1) ru += (NL + NDJ) * pu * calcR1LAU();
              else if (R == 4) ru += (NL + NDJ) * pu * calcR4LAU();
            }
          }
        }
      }
      return ru;
    }

    public double calcRv(int R)
    {
      double rv = 0;

      csiObject[] iinternos = component.getObjects((int)csiCommand.ImpiantoInternoRF);
      if (iinternos != null)
      {
        foreach (csiImpiantoInternoRF ii in iinternos)
        {
          if (ii.serveZona(Num))
          {
            double pv = ii.calcPV();
            csiLineaRF linea = (csiLineaRF)component.getObject((int)csiCommand.LineaRF, "Num", ii.Linea.ToString());
            if (linea != null)
            {
              double NL = linea.NL;
              double NDJ = linea.NDJ;
              // R1 uses calcR1LBVT here, which adds the external loss, unlike calcRb where only
              // calcR1LBV is used.
              if (R == 1) rv += (NL + NDJ) * pv * calcR1LBVT();
              else if (R == 2) rv += (NL + NDJ) * pv * calcR2LBV();
              else if (R == 3) rv += (NL + NDJ) * pv * calcR3LBV();
              else if (R == 4) rv += (NL + NDJ) * pv * calcR4LBVT();
            }
          }
        }
      }
      return rv;
    }

    public double calcRw(int R)
    {
      double rw = 0;

      csiObject[] iinternos = component.getObjects((int)csiCommand.ImpiantoInternoRF);
      if (iinternos != null)
      {
        foreach (csiImpiantoInternoRF ii in iinternos)
        {
          if (ii.serveZona(Num))
          {
            double pw = ii.calcPW();
            csiLineaRF linea = (csiLineaRF)component.getObject((int)csiCommand.LineaRF, "Num", ii.Linea.ToString());
            if (linea != null)
            {
              double NL = linea.NL;
              double NDJ = linea.NDJ;
              // calcRw and calcRz share calcRu's line lookup and frequency but use each plant's PW
              // or PZ with the failure losses, so R3 contributes nothing.
              if (R == 1) rw += (NL + NDJ) * pw * calcR1LCMWZ();
              else if (R == 2) rw += (NL + NDJ) * pw * calcR2LCMWZ();
              else if (R == 4) rw += (NL + NDJ) * pw * calcR4LCMWZ();
            }
          }
        }
      }
      return rw;
    }

    public double calcRz(int R)
    {
      double rz = 0;

      csiObject[] iinternos = component.getObjects((int)csiCommand.ImpiantoInternoRF);
      if (iinternos != null)
      {
        foreach (csiImpiantoInternoRF ii in iinternos)
        {
          if (ii.serveZona(Num))
          {
            double pz = ii.calcPZ();
            csiLineaRF linea = (csiLineaRF)component.getObject((int)csiCommand.LineaRF, "Num", ii.Linea.ToString());
            if (linea != null)
            {
              double NL = linea.NL;
              double NDJ = linea.NDJ;
              // Each plant's PZ scales the (NL + NDJ) frequency times the zone's failure loss for
              // R1, R2 or R4.
              if (R == 1) rz += (NL + NDJ) * pz * calcR1LCMWZ();
              else if (R == 2) rz += (NL + NDJ) * pz * calcR2LCMWZ();
              else if (R == 4) rz += (NL + NDJ) * pz * calcR4LCMWZ();
            }
          }
        }
      }
      return rz;
    }
    #endregion

    public override void forcesUpdate()
    {
      // Stores each computed value under the variable that its hidden property reads. Those
      // properties, and calcR3LBV through cR3Lf, return old values until this has run. The R2 and
      // R3 losses are not stored here.
      setVar("cR1Lf", getR1Lf());
      setVar("cR1Lo", getR1Lo());
      setVar("cR2Lf", getR2Lf());
      setVar("cR2Lo", getR2Lo());
      setVar("cR3Lf", getR3Lf());
      setVar("cR4Lf", getR4Lf());
      setVar("cR4Lo", getR4Lo());
      setVar("crt", getRt());
      setVar("crp", getRp());
      setVar("crf", getRf());
      setVar("chz", gethz());
      setVar("PTA", calcPTA());
      setVar("Pa", calcPA());
      setVar("R1Lau", calcR1LAU());
      setVar("R1Lbv", calcR1LBV());
      setVar("R1Lbve", calcR1LBVE());
      setVar("R1Lbvt", calcR1LBVT());
      setVar("R1Lcmwz", calcR1LCMWZ());
      setVar("R4Lau", calcR4LAU());
      setVar("R4Lbv", calcR4LBV());
      setVar("R4Lbve", calcR4LBVE());
      setVar("R4Lbvt", calcR4LBVT());
      setVar("R4Lcmwz", calcR4LCMWZ());
    }

    #region Properties
    [DisplayName("Numero")]
    [Description("Numero di zona")]
    [Category(catZona)]
    public int Num
    {
      // The stored-variable accessors getVarI, getVarS, getVarB and getVarD back every editable
      // property; changing a key name orphans data saved under the old name.
      get { return getVarI("Num"); }
      set { setVar("Num", value); }
    }
    
    [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(edsMultilineStringConverter))]
    [Description("Descrizione")]
    [Category(catZona)]
    public string Descrizione
    {
      get { return getVarS("Descrizione"); }
      set { setVar("Descrizione", value); }
    }

    [TypeConverter(typeof(edsBooleanConverter))]
    [DisplayName("Presenza di cartelli")]
    [Description("Presenza di cartelli monitori")]
    [Category(catMisure)]
    public bool PTA0
    {
      get { return getVarB("PTA0"); }
      set { setVar("PTA0", value); }
    }

    [TypeConverter(typeof(edsBooleanConverter))]
    [DisplayName("Isolamento elettrico")]
    [Description("Isolamento elettrico delle parti pericolose")]
    [Category(catMisure)]
    public bool PTA1
    {
      get { return getVarB("PTA1"); }
      set { setVar("PTA1", value); }
    }

    [TypeConverter(typeof(edsBooleanConverter))]
    [DisplayName("Equipotenzializzazione")]
    [Description("Equipotenzializzazione del suolo")]
    [Category(catMisure)]
    public bool PTA2
    {
      get { return getVarB("PTA2"); }
      set { setVar("PTA2", value); }
    }

    [TypeConverter(typeof(edsBooleanConverter))]
    [DisplayName("Barriere e/o calate")]
    [Description("Barriere e/o calate: ferri d'armatura")]
    [Category(catMisure)]
    public bool PTA3
    {
      get { return getVarB("PTA3"); }
      set { setVar("PTA3", value); }
    }

    [Browsable(false)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    [Category(catMisure)]
    public double PTA
    {
      // Read-only: the value shown is the one written by forcesUpdate, not a fresh calcPTA.
      get { return getVarD("PTA"); }
    }

    [TypeConverter(typeof(edsBooleanConverter))]
    [DisplayName("Rischio esterno")]
    [Description("Rischio per le strutture circostanti o l'ambiente")]
    [Category(catRischio1)]
    public bool RFE
    {
      get { return getVarB("RFE"); }
      set { setVar("RFE", value); }
    }

    [TypeConverter(typeof(edsBooleanConverter))]
    [DisplayName("Rischio di guasto")]
    [Description("Rischio di guasto degli impianti interni")]
    [Category(catRischio1)]
    public bool ROL
    {
      get { return getVarB("ROL"); }
      set { setVar("ROL", value); }
    }

    [DisplayName("Numero persone")]
    [Description("Numero di persone nella zona")]
    [Category(catRischio1)]
    public int R1nz
    {
      get { return getVarI("R1nz"); }
      set { setVar("R1nz", value); }
    }

    [DisplayName("Tempo di presenza")]
    [Description("Tempo di presenza di persone nella zona [h/anno]")]
    [Category(catRischio1)]
    public int R1tz
    {
      get { return getVarI("R1tz"); }
      set { setVar("R1tz", value); }
    }

    [DisplayName("Danno per contatto o passo")]
    [Description("D1 dovuto a tensione di contatto o passo")]
    [Category(catRischio1)]
    public double R1LT
    {
      // The getter returns setVarD's result with 0.01 rather than reading back a value; R4LT
      // follows the same pattern.
      get { return setVarD("R1LT", .01); }
    }

    [DisplayName("Danni fisici")]
    [Description("D2 dovuto a danni fisici")]
    [Category(catRischio1)]
    [TypeConverter(typeof(objStringConverter))]
    public string R1Lf
    {
      // Reads the stored label through getCheckString, passing the first entry of the matching
      // list as the default.
      get { return getCheckString("R1Lf", _ListofRD2[0]); }
      set { setVar("R1Lf", value); }
    }

    [Browsable(false)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    [Category(catRischio1)]
    public double cR1Lf
    {
      get { return getVarD("cR1Lf"); }
    }

    [DisplayName("Guasti")]
    [Description("D3 dovuto al guasto degli impianti interni")]
    [Category(catRischio1)]
    [TypeConverter(typeof(objStringConverter))]
    public string R1Lo
    {
      get { return getCheckString("R1Lo", _ListofRD3[0]); }
      set { setVar("R1Lo", value); }
    }

    [Browsable(false)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    [Category(catRischio1)]
    public double cR1Lo
    {
      get { return getVarD("cR1Lo"); }
    }

    /* 
     * Coefficienti di riduzione
     */

    [DisplayName("Riduzione per suolo")]
    [Description("Coefficiente di riduzione relativo al tipo di suolo/pavimento")]
    [Category(catRischio1)]
    [TypeConverter(typeof(objStringConverter))]
    public string rt
    {
      get { return getCheckString("rt", _ListofTipoPavimento[0]); }
      set
      {
        // These selectors also refresh their cached coefficient at once, so crt, crp, crf and chz
        // are current without forcesUpdate; the R-loss selectors are not refreshed this way.
        setVar("rt", value);
        setVar("crt", getRt());
      }
    }

    [Browsable(false)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    [Category(catRischio1)]
    public double crt
    {
      get { return getVarD("crt"); }
    }

    [DisplayName("Riduzione per protezione")]
    [Description("Coefficiente di riduzione relativo alle misure di protezione prese per ridurre il rischio incendio")]
    [Category(catRischio1)]
    [TypeConverter(typeof(objStringConverter))]
    public string rp
    {
      get { return getCheckString("rp", _ListofRidMP[0]); }
      set
      {
        setVar("rp", value);
        setVar("crp", getRp());
      }
    }

    [Browsable(false)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    [Category(catRischio1)]
    public double crp
    {
      get { return getVarD("crp"); }
    }

    [DisplayName("Riduzione esplosione")]
    [Description("Coefficiente di riduzione relativo al rischio incendio ed esplosione della struttura")]
    [Category(catRischio1)]
    [TypeConverter(typeof(objStringConverter))]
    public string rf
    {
      get { return getCheckString("rf", _ListofRidRI[0]); }
      set
      {
        setVar("rf", value);
        setVar("crf", getRf());
      }
    }

    [Browsable(false)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    [Category(catRischio1)]
    public double crf
    {
      get { return getVarD("crf"); }
    }

    [DisplayName("Incremento rischio")]
    [Description("Coefficiente di incremento in presenza di rischi particolari")]
    [Category(catRischio1)]
    [TypeConverter(typeof(objStringConverter))]
    public string hz
    {
      get { return getCheckString("hz", _ListofRisPart[0]); }
      set
      {
        setVar("hz", value);
        setVar("chz", gethz());
      }
    }

    [Browsable(false)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    [Category(catRischio1)]
    public double chz
    {
      get { return getVarD("chz"); }
    }

    [DisplayName("Utenti serviti")]
    [Description("Numero di utenti serviti nella zona")]
    [Category(catRischio2)]
    public int R2nz
    {
      get { return getVarI("R2nz"); }
      set { setVar("R2nz", value); }
    }

    [DisplayName("Danni fisici")]
    [Description("R2Lf: D2 dovuto a danni fisici")]
    [Category(catRischio2)]
    [TypeConverter(typeof(objStringConverter))]
    public string R2Lf
    {
      get { return getCheckString("R2Lf", _ListofRisDanni[0]); }
      set { setVar("R2Lf", value); }
    }

    [Browsable(false)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    [Category(catRischio2)]
    public double cR2Lf
    {
      get { return getVarD("cR2Lf"); }
    }

    [DisplayName("Guasti")]
    [Description("R2Lo: D3 dovuto al guasto degli impianti interni")]
    [Category(catRischio2)]
    [TypeConverter(typeof(objStringConverter))]
    public string R2Lo
    {
      get { return getCheckString("R2Lo", _ListofRisDanni[0]); }
      set { setVar("R2Lo", value); }
    }

    [Browsable(false)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    [Category(catRischio2)]
    public double cR2Lo
    {
      get { return getVarD("cR2Lo"); }
    }

    [DisplayName("Valore patrimonio culturale")]
    [Description("Valore del patrimonio culturale nella zona")]
    [Category(catRischio3)]
    public double R3cz
    {
      get { return getVarD("R3cz"); }
      set { setVar("R3cz", value); }
    }

    [DisplayName("Danni fisici")]
    [Description("R2Lf: D2 dovuto a danni fisici")]
    [Category(catRischio3)]
    [TypeConverter(typeof(objStringConverter))]
    public string R3Lf
    {
      get { return getCheckString("R3Lf", _ListofRisDanni[0]); }
      set { setVar("R3Lf", value); }
    }

    [Browsable(false)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    [Category(catRischio3)]
    public double cR3Lf
    {
      get { return getVarD("cR3Lf"); }
    }

    [TypeConverter(typeof(edsBooleanConverter))]
    [DisplayName("Rischio animali")]
    [Description("Rischio di perdita animali")]
    [Category(catRischio4)]
    public bool RAL
    {
      get { return getVarB("RAL"); }
      set { setVar("RAL", value); }
    }

    [DisplayName("Valore animali")]
    [Description("Valore degli animali nella zona")]
    [Category(catRischio4)]
    public double R4Ca
    {
      get { return getVarD("R4Ca"); }
      set { setVar("R4Ca", value); }
    }

    [DisplayName("Valore edificio")]
    [Description("Valore dell'edificio relativo nella zona")]
    [Category(catRischio4)]
    public double R4Cb
    {
      get { return getVarD("R4Cb"); }
      set { setVar("R4Cb", value); }
    }

    [DisplayName("Valore contenuto")]
    [Description("Valore del contenuto della zona")]
    [Category(catRischio4)]
    public double R4Cc
    {
      get { return getVarD("R4Cc"); }
      set { setVar("R4Cc", value); }
    }

    [DisplayName("Valore impianti")]
    [Description("Valore degli impianti interni e delle attività svolte")]
    [Category(catRischio4)]
    public double R4Cs
    {
      get { return getVarD("R4Cs"); }
      set { setVar("R4Cs", value); }
    }

    [DisplayName("Danno per contatto o passo")]
    [Description("D1 dovuto a tensione di contatto o passo")]
    [Category(catRischio4)]
    public double R4LT
    {
      get { return setVarD("R4LT", .01); }
    }

    [DisplayName("Danni fisici")]
    [Description("R4Lf: D2 dovuto a danni fisici")]
    [Category(catRischio4)]
    [TypeConverter(typeof(objStringConverter))]
    public string R4Lf
    {
      get { return getCheckString("R4Lf", _ListofRisDanni2[0]); }
      set { setVar("R4Lf", value); }
    }

    [Browsable(false)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    [Category(catRischio4)]
    public double cR4Lf
    {
      get { return getVarD("cR4Lf"); }
    }

    [DisplayName("Guasti")]
    [Description("R4Lo: D3 dovuto al guasto degli impianti interni")]
    [Category(catRischio4)]
    [TypeConverter(typeof(objStringConverter))]
    public string R4Lo
    {
      get { return getCheckString("R4Lo", _ListofRisDanni3[0]); }
      set { setVar("R4Lo", value); }
    }

    [Browsable(false)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    [Category(catRischio4)]
    public double cR4Lo
    {
      get { return getVarD("cR4Lo"); }
    }
    #endregion

    #region dependent Properties
    [Browsable(false)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Pa
    {
      // The properties in this region are hidden and read-only, each returning the value stored
      // under its own name by forcesUpdate.
      get { return getVarD("Pa"); }
    }

    [Browsable(false)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double R1Lau
    {
      get { return getVarD("R1Lau"); }
    }

    [Browsable(false)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double R1Lbv
    {
      get { return getVarD("R1Lbv"); }
    }

    [Browsable(false)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double R1Lbve
    {
      get { return getVarD("R1Lbve"); }
    }

    [Browsable(false)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double R1Lbvt
    {
      get { return getVarD("R1Lbvt"); }
    }

    [Browsable(false)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double R1Lcmwz
    {
      get { return getVarD("R1Lcmwz"); }
    }

    [Browsable(false)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double R4Lau
    {
      get { return getVarD("R4Lau"); }
    }

    [Browsable(false)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double R4Lbv
    {
      get { return getVarD("R4Lbv"); }
    }

    [Browsable(false)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double R4Lbve
    {
      get { return getVarD("R4Lbve"); }
    }

    [Browsable(false)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double R4Lbvt
    {
      get { return getVarD("R4Lbvt"); }
    }

    [Browsable(false)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double R4Lcmwz
    {
      get { return getVarD("R4Lcmwz"); }
    }
    #endregion

    class objStringConverter : StringConverter
    {
      /// <summary>
      /// With supported and exclusive both true, the grid shows a drop-down and accepts only the
      /// listed labels.
      /// </summary>
      public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
      {
        return true;
      }

      public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
      {
        return true;
      }

      public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
      {
        // The list is chosen by the name of the property being edited, so a renamed property loses
        // its drop-down unless this test is renamed as well.
        if (context.PropertyDescriptor.Name.Equals("rt"))
          return new StandardValuesCollection(_ListofTipoPavimento);
        if (context.PropertyDescriptor.Name.Equals("rp"))
          return new StandardValuesCollection(_ListofRidMP);
        if (context.PropertyDescriptor.Name.Equals("rf"))
          return new StandardValuesCollection(_ListofRidRI);
        if (context.PropertyDescriptor.Name.Equals("hz"))
          return new StandardValuesCollection(_ListofRisPart);
        if (context.PropertyDescriptor.Name.Equals("R1Lf"))
          return new StandardValuesCollection(_ListofRD2);
        if (context.PropertyDescriptor.Name.Equals("R1Lo"))
          return new StandardValuesCollection(_ListofRD3);
        if (context.PropertyDescriptor.Name.Equals("R2Lf"))
          return new StandardValuesCollection(_ListofRisDanni);
        if (context.PropertyDescriptor.Name.Equals("R2Lo"))
          return new StandardValuesCollection(_ListofRisDanni);
        if (context.PropertyDescriptor.Name.Equals("R4Lf"))
          return new StandardValuesCollection(_ListofRisDanni2);
        if (context.PropertyDescriptor.Name.Equals("R4Lo"))
          return new StandardValuesCollection(_ListofRisDanni3);
        // Any other property name gets null.
        return null;
      }
    }
	}
}
