/*
 * Models a rectangular or circular detention basin that is filled by a constant inflow or by a
 * rainfall hydrograph and emptied through one of six outlet types, and checks whether its design
 * volume is large enough. Inputs are kept as named variables through getVarD and setVar, and most
 * setters call changeData, which clears the previous result. recalc("@calc") runs the simulation.
 * initCalc sets the shared output flags and the Bacini hydrograph. Each step then calls calcQin,
 * calcQu and getCaricoEfflusso, and storeResult writes a row every passo steps. getHideProperties
 * and objStringConverter control what the PropertyGrid shows for the chosen outlet and shape.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using selbeZa;

namespace selbeZa
{
    public class csiLaminazioneInvaso : csiLaminazione
    {
        // Define categories for the PropertyGrid
        public const string catInvaso = "P) Invaso";
        public const string catScarico = "Q) Scarico";

        #region Properties
        /// <summary>
        /// Order matters because getCaricoEfflusso and calcQu pick the formula by index: 0 to 2 are
        /// weirs, 3 is the circular orifice, 4 is the sluice gate and 5 is constant flow. Entry 0
        /// is also the default for Svuotamento, so reordering or renaming entries changes both the
        /// results and the substring tests in getHideProperties.
        /// </summary>
        public static string[] _ListofTipoSvuotamento = new String[] {
            "stramazzo di tipo Thompson",
            "stramazzo di tipo Bazin",
            "stramazzo larga soglia",
            "luce a battente circolare",
            "luce a battente sotto paratoia",
            "portata costante"
        };

        /// <summary>
        /// Entry 0 is the default shape. getAreaInvaso and getHideProperties recognise these
        /// entries by substring.
        /// </summary>
        public static string[] _ListofFormaInvaso = new String[] {
            "rettangolare",
            "circolare"
        };

        /// <summary>
        /// Makes FormaInvaso and Svuotamento closed drop-down lists. Both flags return true, so the
        /// grid offers only the standard values, and the list is chosen by property name. Any other
        /// property gets null.
        /// </summary>
        private class objStringConverter : StringConverter
        {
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
                if (context.PropertyDescriptor.Name.Equals("FormaInvaso"))
                {
                    return new StandardValuesCollection(_ListofFormaInvaso);
                }

                if (context.PropertyDescriptor.Name.Equals("Svuotamento"))
                {
                    return new StandardValuesCollection(_ListofTipoSvuotamento);
                }
                return null;
            }
        }

        [DisplayName("Volume di progetto")]
        [Description("Volume di progetto")]
        [Category(catInvaso)]
        [SdM(uSdM.mc, uSdM.mc)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double VolMax
        {
            // Recomputed on every read as plan area times maximum height, and passed through
            // setVarD under "VolMax". For example, a 10 × 5 rectangle with HmaxInvaso 2 gives 100,
            // which recalc compares with the simulated peak volume.
            get { return setVarD("VolMax", (getAreaInvaso() * HmaxInvaso)); }
        }

        [DisplayName("Forma dell'invaso")]
        [Description("Forma dell'invaso")]
        [Category(catInvaso)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true)]
        public String FormaInvaso
        {
            // Uses the first shape as the default. Unlike most setters here, this setter does not
            // call changeData.
            get { return getCheckString("FormaInvaso", _ListofFormaInvaso[0]); }
            set { setVar("FormaInvaso", value); }
        }

        [DisplayName("Lunghezza")]
        [Description("Lunghezza dell'invaso rettangolare")]
        [Category(catInvaso)]
        public Double LungInvaso
        {
            get { return getVarD("LungInvaso"); }
            set
            {
                setVar("LungInvaso", value);
                // Calling changeData here means a stored Vmax_inv and Verifica cannot outlive the
                // geometry they were computed from.
                changeData();
            }
        }

        [DisplayName("Larghezza")]
        [Description("Larghezza dell'invaso rettangolare")]
        [Category(catInvaso)]
        public Double LargInvaso
        {
            get { return getVarD("LargInvaso"); }
            set
            {
                setVar("LargInvaso", value);
                changeData();
            }
        }

        [DisplayName("Diametro")]
        [Description("Diametro dell'invaso")]
        [Category(catInvaso)]
        public Double Dinvaso
        {
            get { return getVarD("Dinvaso"); }
            set
            {
                setVar("Dinvaso", value);
                changeData();
            }
        }

        [DisplayName("Altezza iniziale")]
        [Description("Altezza iniziale dell'invaso")]
        [Category(catInvaso)]
        public Double HiniInvaso
        {
            get { return getVarD("HiniInvaso"); }
            set
            {
                setVar("HiniInvaso", value);
                changeData();
            }
        }

        [DisplayName("Altezza massima")]
        [Description("Altezza massima dell'invaso")]
        [Category(catInvaso)]
        public Double HmaxInvaso
        {
            get { return getVarD("HmaxInvaso"); }
            set
            {
                setVar("HmaxInvaso", value);
                changeData();
            }
        }

        [DisplayName("Tipologia di svuotamento")]
        [Description("Tipologia di svuotamento")]
        [Category(catScarico)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true)]
        public String Svuotamento
        {
            // Defaults to the Thompson weir, entry 0. Changing it also changes which outlet inputs
            // getHideProperties hides.
            get { return getCheckString("Svuotamento", _ListofTipoSvuotamento[0]); }
            set {
                setVar("Svuotamento", value);
                changeData();
            }
        }

        [DisplayName("Coefficiente di efflusso")]
        [Description("Coefficiente di efflusso")]
        [Category(catScarico)]
        public Double mu
        {
            // Used by the Thompson, broad-crested weir, circular orifice and sluice gate formulas
            // in calcQu.
            get { return getVarD("mu"); }
            set
            {
                setVar("mu", value);
                changeData();
            }
        }

        [DisplayName("Coefficiente di efflusso")]
        [Description("Coefficiente di efflusso")]
        [Category(catScarico)]
        public Double mu_bazin
        {
            // Read only by the Bazin weir formula.
            get { return getVarD("mu_bazin"); }
            set
            {
                setVar("mu_bazin", value);
                changeData();
            }
        }

        [DisplayName("Inclinazione sponde")]
        [Description("Angolo di inclinazione sponde")]
        [Category(catScarico)]
        [SdM(uSdM.grado_c, uSdM.grado_c)]
        public Double Alfa
        {
            // Enters only the Thompson weir formula.
            get { return getVarD("Alfa"); }
            set
            {
                setVar("Alfa", value);
                changeData();
            }
        }

        [DisplayName("Apertura paratoia")]
        [Description("Apertura paratoia rispetto al fondo")]
        [Category(catScarico)]
        [SdM(uSdM.m, uSdM.m)]
        public Double ap
        {
            // Combined with L in the sluice gate formula.
            get { return getVarD("ap"); }
            set
            {
                setVar("ap", value);
                changeData();
            }
        }

        [DisplayName("Larghezza soglia")]
        [Description("Larghezza della soglia")]
        [Category(catScarico)]
        [SdM(uSdM.m, uSdM.m)]
        public Double b
        {
            get { return getVarD("b"); }
            set
            {
                setVar("b", value);
                changeData();
            }
        }

        [DisplayName("Lunghezza della soglia")]
        [Description("Lunghezza della soglia")]
        [Category(catScarico)]
        [SdM(uSdM.m, uSdM.m)]
        public Double L
        {
            // Used by both the Bazin weir and the sluice gate formulas.
            get { return getVarD("L"); }
            set
            {
                setVar("L", value);
                changeData();
            }
        }

        [DisplayName("Area bocca di uscita")]
        [Description("Area della bocca di uscita")]
        [Category(catScarico)]
        [SdM(uSdM.mq, uSdM.mq)]
        public Double Area
        {
            get { return getVarD("Area"); }
            set
            {
                setVar("Area", value);
                changeData();
            }
        }

        [DisplayName("Posizione luce")]
        [Description("Quota z baricentro luce a battente\nZfondo invaso=0")]
        [Category(catScarico)]
        [SdM(uSdM.m, uSdM.m)]
        public Double zLuce
        {
            // The circular orifice head is measured above this height, with the basin floor at 0.
            get { return getVarD("zLuce"); }
            set
            {
                setVar("zLuce", value);
                changeData();
            }
        }

        [DisplayName("Altezza soglia")]
        [Description("Altezza soglia z stramazzo dal fondo invaso\nZfondo invaso=0")]
        [Category(catScarico)]
        [SdM(uSdM.m, uSdM.m)]
        public Double zSoglia
        {
            // The head of all three weir types is measured above this height, with the basin floor
            // at 0.
            get { return getVarD("zSoglia"); }
            set
            {
                setVar("zSoglia", value);
                changeData();
            }
        }

        [DisplayName("Q.massima scaricabile")]
        [Description("Portata massima scaricabile")]
        [Category(catScarico)]
        [SdM(uSdM.litri_sec_ha, uSdM.litri_sec_ha)]
        public Double Qmax
        {
            // Used only by the constant-flow outlet. Its setter does not call changeData.
            get { return getVarD("Qmax"); }
            set { setVar("Qmax", value); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// This overload does not call init. add uses the (component, int) overload, which does.
        /// </summary>
        public csiLaminazioneInvaso(csiComponent component) : base(component, 0)
        {
        }

        public csiLaminazioneInvaso(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiLaminazioneInvaso(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        #endregion

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "LaminazioneInvaso";
        }

        public override int csiType()
        {
            return (int)komponent_type.LAMINAZIONE_INVASO;
        }

        public override int getIcon(int mode)
        {
            return 1166;
        }

        // Questa funzione serve per filtrare le proprietà visualizzate dal PropertyGrid. (Override della funzione in csiObject)
        public override string[] getHideProperties()
        {
            // Starts from the base list and always adds four inputs this basin does not use. Each
            // outlet branch then hides the inputs its formula ignores. Duplicate names in the list
            // are harmless.
            List<string> list = new List<string>(base.getHideProperties());
            list.AddRange(new string[] { "psi", "S", "nt", "K" });
            // These substring tests are enough because "costante", "Thompson", "Bazin" and "larga
            // soglia" each occur in just one outlet entry. The two orifice types need exact
            // matches.
            if (Svuotamento.Contains("costante"))
            {
                // Constant flow hides every coefficient and geometry input but leaves Qmax
                // visible, because calcQu uses only Qmax.
                list.AddRange(new string[] { "mu_bazin", "mu", "Alfa", "H", "b", "Area", "ap", "L", "zLuce", "b", "zSoglia", "zLuce" });
            }
            if (Svuotamento.Contains("Thompson"))
            {
                list.AddRange(new string[] { "mu_bazin", "H", "b", "Area", "ap", "L", "zLuce", "Qmax" });
            }
            if (Svuotamento.Contains("Bazin"))
            {
                list.AddRange(new string[] { "mu", "Alfa", "Area", "ap", "b", "zLuce", "Qmax" });
            }
            if (Svuotamento.Contains("larga soglia"))
            {
                list.AddRange(new string[] { "mu_bazin", "L", "Area", "ap", "zLuce", "Alfa", "Qmax" });
            }
            if (Svuotamento.Equals("luce a battente circolare"))
            {
                list.AddRange(new string[] { "mu_bazin", "Alfa", "L", "zSoglia", "b", "Qmax", "ap" });
            }
            if (Svuotamento.Equals("luce a battente sotto paratoia"))
            {
                list.AddRange(new string[] { "mu_bazin", "Alfa", "zSoglia", "b", "zLuce", "Area", "Qmax" });
            }
            // A rectangle hides the diameter, and a circle hides length and width.
            if (FormaInvaso.Contains("rettangolare"))
            {
                list.AddRange(new string[] { "Dinvaso" });
            }
            else if (FormaInvaso.Contains("circolare"))
            {
                list.AddRange(new string[] { "LungInvaso", "LargInvaso" });
            }
            // For the fgn and def extensions the basin geometry is hidden too. VolMax and the
            // simulation still read these values.
            if (getExt().Equals("fgn") || (getExt().Equals("def")))
            {
                list.AddRange(new string[] { "FormaInvaso", "LungInvaso", "LargInvaso", "Dinvaso", "HmaxInvaso" });
            }
            return list.ToArray();
        }


        public static csiLaminazioneInvaso add(csiComponent component, string Nome)
        {
            // The index-0 overload runs init. The data row is created before the defaults and the
            // name are written, and the object is registered last. An empty Nome keeps the default
            // name.
            csiLaminazioneInvaso obj = new csiLaminazioneInvaso(component, 0);
            obj.createDataRow();
            obj.setDefault();
            if (!Nome.Equals("")) obj.Nome = Nome;
            component.addNewObject(obj);
            return obj;
        }

        public void fill(csiLeggePioggia lp)
        {
            // Copies the two monomial rain-law parameters from an existing rain-law object.
            a = lp.a;
            n = lp.n;
        }

        /// <summary>
        /// These flags are static on csiAfflussoDeflusso, so they are shared by every
        /// component. Each run sets all five again before storing rows.
        /// </summary>
        public void initCalc()
        {
            csiAfflussoDeflusso.bPioggia = false;
            csiAfflussoDeflusso.bTirante = true;
            csiAfflussoDeflusso.bVolume = true;
            csiAfflussoDeflusso.bInfiltrazione = false;
            csiAfflussoDeflusso.bUscita = true;

            // Only the rainfall-law inflow needs bacino. calcQin and storeResult call it, so
            // initCalc must run before them. Monomia uses a and Arpa uses aT, both with n. If
            // neither matches, no rain law is set on the new Bacini.
            if (TipoQe.Contains("Legge"))
            {
                bacino = new Bacini();
                if (TipoLP.Contains("Monomia"))
                {
                    bacino.setLeggePioggia(a, n);
                }
                else
                if (TipoLP.Contains("Arpa"))
                {
                    bacino.setLeggePioggia(aT, n);
                }
                // Tc and Tp are divided by 60, and the hydrograph step is 1/60.
                bacino.setArea(Stot, Phi, Tc / 60);
                bacino.setDurata(Tp / 60, 1.0 / 60.0);
                csiAfflussoDeflusso.bPioggia = true;
            }
        }

        public override void changeData()
        {
            base.changeData();
            // Resets the result, so a Verifica of "-" with Vmax_inv 0 means no valid run since the
            // last edit.
            setVar("Vmax_inv", 0);
            setVar("Verifica", "-");
        }

        public double getCaricoEfflusso(double H)
        {
            // Converts a water level measured from the basin floor into the head that drives the
            // outlet. Weirs use the height above zSoglia, the circular orifice the height above
            // zLuce, and the sluice gate the full level. Constant flow or an unknown type gets 0.
            // For example, zSoglia 0.5 with H 0.8 gives 0.3, and H 0.4 gives 0.
            if (Svuotamento.Equals(_ListofTipoSvuotamento[0]) ||
                Svuotamento.Equals(_ListofTipoSvuotamento[1]) ||
                Svuotamento.Equals(_ListofTipoSvuotamento[2]))
            {
                if (H <= zSoglia)
                {
                    return 0;
                }
                else
                {
                    return (H - zSoglia);
                }
            } else
            if (Svuotamento.Equals(_ListofTipoSvuotamento[3]))
            {
                if (H <= zLuce)
                {
                    return 0;
                }
                else
                {
                    return (H - zLuce);
                }
            } else
            if (Svuotamento.Equals(_ListofTipoSvuotamento[4]))
            {
                return H;
            }
            return 0;
        }

        public double getAreaInvaso()
        {
            // ToLower makes the shape match case-insensitive.
            if (FormaInvaso.ToLower().Contains("rettangolare"))
            {
                return LungInvaso * LargInvaso;
            } else
            if (FormaInvaso.ToLower().Contains("circolare"))
            {
                // For example, D = 2 gives π ≈ 3.14.
                return Math.PI * Math.Pow(Dinvaso, 2) / 4.0;
            }
            // An unrecognised shape gives 0, which makes recalc return false and makes VolMax 0.
            return 0;
        }

        public override bool needRecalc(string name)
        {
            return base.needRecalc(name);
        }

        public override bool recalc(string name)
        {
            if (!needRecalc(name)) return true;
            // Results are cleared before the run, so a run that stops on zero area leaves no stale
            // verdict.
            changeData();
            if (name.Equals("@calc"))
            {
                // Removes the rows of any earlier run before new ones are stored.
                component.clearData(csiDataType.AFFLUSSO_DEFLUSSO);

                H = HiniInvaso; //recupero altezza iniziale invaso
                // carico starts at 0, so the first step's outflow is computed at zero head.
                double q, qin, qu = 0, carico = 0, Hmax = HmaxInvaso, VolIn = 0, VolOut = 0, SumVolIn = 0, SumVolOut = 0, Vmax = 0;
                double ts = Ts;
                double A = getAreaInvaso();
                // Stops before initCalc and before any row is stored.
                if (A == 0) return false;

                initCalc();
                for (int t = 1; t <= ts; t++)
                {
                    // The step index, as a double, is the time passed to calcQin and storeResult.
                    q = t;
                    qin = calcQin(q);
                    // Outflow uses the head from the previous step. The calcQu result is divided
                    // by 1000 before it becomes a volume.
                    qu = calcQu(carico)/1000.0;

                    // SumVolIn is this step's inflow volume (rate × 60) and VolIn is the running
                    // total. Both step sums are reset to 0 at the end of the step.
                    SumVolIn += qin * 60;
                    VolIn += SumVolIn;

                    SumVolOut += qu * 60;
                    // Outflow cannot exceed the stored volume VolIn − VolOut, which already
                    // includes this step's inflow. With nothing stored, outflow is zero. If the
                    // planned outflow is larger than what is stored, it is cut to that amount and
                    // qu is recomputed. For example, 3 stored against a planned 5 gives SumVolOut
                    // 3 and qu 0.05.
                    if (VolIn - VolOut <= 0){
                        SumVolOut = 0;
                        qu = 0;
                    }
                    else
                    if (VolIn - VolOut <= SumVolOut)
                    {
                        SumVolOut = VolIn - VolOut;
                        qu = SumVolOut / 60;
                    }
                    VolOut += SumVolOut;

                    // For example, VolIn 12, VolOut 2 and A 100 give H 0.1. Negative levels are
                    // clamped to 0 on the next line.
                    H = (VolIn - VolOut) / A;

                    if (H < 0) H = 0;
                    if (carico > Hmax) H = Hmax;
                    // This head drives the outflow of the next step.
                    carico = getCaricoEfflusso(H);

                    if (t % passo == 0)
                    {
                        storeResult(q, carico, qin, qu, SumVolIn, SumVolOut, VolIn, VolOut);
                    }
                    SumVolIn = 0;
                    SumVolOut = 0;
                    // Vmax keeps the peak stored volume over the whole run, not just at the stored
                    // steps.
                    if (A * H > Vmax) Vmax = A * H;
                }
                setVar("Vmax_inv", Vmax);
                // The verdict compares the peak with the design volume VolMax (area × HmaxInvaso).
                if (Vmax_inv <= VolMax)
                {
                    setVar("Verifica", "Volume sufficiente");
                } else {
                    setVar("Verifica", "Volume insufficiente");
                }
                csiActionCommand.ShowMessage(component, this, "Calcolo eseguito. Vmax: " + ExtConvert.ToString(Vmax_inv) + "=>" + Verifica);
            }

            return true;
        }

        public override double calcQu(double h)
        {
            double Q = 0;
            // Zero head means no flow, except for constant outflow, which ignores h.
            if ((h == 0) && !Svuotamento.Equals(_ListofTipoSvuotamento[5])) return Q;

            if (Svuotamento.Contains(_ListofTipoSvuotamento[0]))
            {
                Q = Foronomia.calcQStramazzoThompson(mu, Alfa, h);
            } else
            if (Svuotamento.Contains(_ListofTipoSvuotamento[1]))
            {
                Q = Foronomia.calcQStramazzoBazin(mu_bazin, L, h);
            } else
            if (Svuotamento.Contains(_ListofTipoSvuotamento[2]))
            {
                Q = Foronomia.calcQStramazzoLargaSoglia(mu, b, h);
            } else
            if (Svuotamento.Contains(_ListofTipoSvuotamento[3]))
            {
                Q = Foronomia.calcQBattenteLuce(mu, Area, h);
            } else
            if (Svuotamento.Equals(_ListofTipoSvuotamento[4]))
            {
                Q = Foronomia.calcQBattenteParatoia(mu, ap, L, h);
            } else
            if (Svuotamento.Contains(_ListofTipoSvuotamento[5]))
            {
                // For example, Stot 20000, Phi 0.5 and Qmax 10 give 2 × 0.5 × 10 = 10, which
                // recalc scales to 0.01.
                Q = (Stot/10000.0) * Phi * Qmax;
            }
            return Q;
        }

        public override double calcQin(double t)
        {
            double q = 0;
            // Constant inflow is Qe until t exceeds Te*60. Rainfall inflow comes from the
            // hydrograph at t/60 while t is at most Tp*60, and is 0 afterwards. Any other TipoQe
            // gives 0.
            if (TipoQe.Contains("costante"))
            {
                q = Qe;
                if (t > Te * 60) q = 0;
            }
            else
            if (TipoQe.Contains("Legge"))
            {
                if (t <= Tp * 60)
                {
                    q = bacino.idrogrammaQ(t / 60);
                }
            }
            return q;
        }

        //Memorizza il risultato di una iterazione di simulazione
        public void storeResult(double t, double h, double Qin, double Qout, double VolIn, double VolOut, double SumVolIn, double SumVolOut)
        {
            // W is the plan area, so the "W" value stored below is the volume at the level H held
            // at that moment.
            double W = getAreaInvaso();
            csiAfflussoDeflusso ad = null;
            if (TipoQe.Contains("costante"))
            {
                ad = csiAfflussoDeflusso.add(component, t, h, Qin, Qout, VolIn, VolOut, SumVolIn, SumVolOut);
            }
            else
            if (TipoQe.Contains("Legge"))
            {
                // Rainfall rows also record the Chicago hyetogram value pg and pg*Phi, and their
                // time is t*60.
                double pg = bacino.ietogrammaChicago(t / 60);
                ad = csiAfflussoDeflusso.add(component, t*60, pg, pg*Phi, h, Qin, Qout, VolIn, VolOut, SumVolIn, SumVolOut);
            }
            // ad stays null when TipoQe matches neither type, so no row is written.
            if (ad != null)
            {
                ad.setVar("Htot", H);
                ad.setVar("W", W * H);
            }
        }
    }
}
