/*
 * Simulates a detention tank filled by an inflow and emptied through one chosen outlet, then
 * checks whether its design volume holds the peak stored volume. recalc("@calc") drives the run.
 * initCalc sets the shared csiAfflussoDeflusso flags and, for a rain-law inflow, builds bacino.
 * Each step, calcQin gives the inflow, calcQu gives the outflow from the previous step's head, a
 * volume balance over getAreaInvaso gives the new level, and getCaricoEfflusso turns that level
 * into head over the outlet. storeResult writes a record every passo steps; inputs go through
 * getVarD/setVar, and most setters call changeData, which clears the last result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Security;

namespace selbeZa
{
    public class csiLaminazioneInvaso : csiLaminazione
    {
        public const string catInvaso = "P) Invaso";
        public const string catScarico = "Q) Scarico";

        // Tipologia di svuotamento 
        public static string[] _ListofTipoSvuotamento = { "stramazzo di tipo Thompson", "stramazzo di tipo Bazin", "stramazzo larga soglia", "luce a battente circolare", "luce a battente sotto paratoia", "portata costante" };
        /// <summary>
        /// The first entry is the default that the FormaInvaso getter falls back to.
        /// </summary>
        public static string[] _ListofFormaInvaso= { "rettangolare", "circolare" };

        //costruttori
        public csiLaminazioneInvaso(csiComponent component) : base(component, 0) { }

        public csiLaminazioneInvaso(csiComponent component, int index) : base(component, index) 
        {
            init();
        }

        public csiLaminazioneInvaso(csiComponent component, int index, bool bInit) : base(component, index) 
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        //info
        public override string objectName() { return "LaminazioneInvaso"; }
        public override int csiType() { return (int)componentType.LaminazioneInvaso; }
        public override int getIcon(int mode) { return wsiConst.img_vasca; }

        /// <summary>
        /// Starts from the base list and always adds four names, then adds the inputs that the
        /// chosen outlet and tank shape do not use.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> hidden = new List<string>(base.getHideProperties());
            hidden.AddRange(new string[] { "psi", "S", "nt", "K" });

            // The first four tests use Contains on keywords and the two orifice tests use Equals;
            // each keyword occurs in only one listed option, so exactly one block runs for any
            // listed outlet.
            if (Svuotamento.Contains("costante")) hidden.AddRange(new string[] { "mu_bazin", "mu", "Alfa", "H", "b", "Area", "ap", "L", "zLuce","b", "zSoglia", "zLuce" });
            if (Svuotamento.Contains("Thompson")) hidden.AddRange(new string[] { "mu_bazin", "H", "b", "Area", "ap", "L", "zLuce","Qmax" });
            if (Svuotamento.Contains("Bazin")) hidden.AddRange(new string[] { "mu", "Alfa", "Area", "ap", "b", "zLuce","Qmax" });
            if (Svuotamento.Contains("larga soglia")) hidden.AddRange(new string[] { "mu_bazin", "L", "Area", "ap", "zLuce", "Alfa","Qmax" });
            if (Svuotamento.Equals("luce a battente circolare")) hidden.AddRange(new string[] { "mu_bazin", "Alfa", "L", "zSoglia", "b" , "Qmax", "ap" });
            if (Svuotamento.Equals("luce a battente sotto paratoia")) hidden.AddRange(new string[] { "mu_bazin", "Alfa", "zSoglia", "b", "zLuce" , "Area" , "Qmax" });

            // A rectangular tank hides the diameter, and a circular one hides length and width.
            if (FormaInvaso.Contains("rettangolare")) hidden.AddRange(new string[] { "Dinvaso" });
            else if (FormaInvaso.Contains("circolare")) hidden.AddRange(new string[] { "LungInvaso", "LargInvaso" });

            // For the "fgn" and "def" extensions all tank-geometry inputs are hidden as well,
            // whatever the shape.
            if (getExt().Equals("fgn") || getExt().Equals("def")) hidden.AddRange(new string[] {  "FormaInvaso", "LungInvaso", "LargInvaso" ,"Dinvaso" , "HmaxInvaso" });

            return hidden.ToArray();
        }

        //static functions
        public static csiLaminazioneInvaso add(csiComponent component, string Nome)
        {
            var newComponent = new csiLaminazioneInvaso(component, 0);
            newComponent.createDataRow();
            newComponent.setDefault();
            if (Nome.Equals("")==false) newComponent.Nome = Nome;

            component.addNewObject(newComponent);

            return newComponent;
        }

        /// <summary>
        /// Only a and n are copied; initCalc uses a with the "Monomia" law, but aT with the "Arpa"
        /// law.
        /// </summary>
        public void fill(csiLeggePioggia lp)
        {
            a = lp.a;
            n = lp.n;
        }

        /// <summary>
        /// The flags are static on csiAfflussoDeflusso, so they are shared by every user of that
        /// class rather than held per tank; this must run before the loop because calcQin and
        /// storeResult call bacino for a rain-law inflow.
        /// </summary>
        public void initCalc()
        {
            csiAfflussoDeflusso.bPioggia = false;
            csiAfflussoDeflusso.bTirante = true;
            csiAfflussoDeflusso.bVolume = true;
            csiAfflussoDeflusso.bInfiltrazione = false;
            csiAfflussoDeflusso.bUscita = true;

            // bacino is rebuilt only for a rain-law inflow; with constant inflow nothing reads it.
            if (TipoQe.Contains("Legge"))
            {
                bacino = new Bacini();
                if (TipoLP.Contains("Monomia")) bacino.setLeggePioggia(a, n);
                else if (TipoLP.Contains("Arpa")) bacino.setLeggePioggia(aT, n);

                // Times are divided by 60.0 before reaching bacino; for example, Tp = 90 gives a
                // duration of 1.5 with a step of 1/60.
                bacino.setArea(Stot, Phi, Tc / 60.0);
                bacino.setDurata(Tp / 60.0, 1 / 60.0);

                csiAfflussoDeflusso.bPioggia = true;
            }
        }

        /// <summary>
        /// Resets both outputs so a result computed with old inputs is not shown after any setter
        /// that calls this.
        /// </summary>
        public override void changeData()
        { 
            base.changeData();
            setVar("Vmax_inv", 0);
            setVar("Verifica", "-");
        }

        /// <summary>
        /// Converts the water level H, measured from the tank floor, into head over the outlet; for
        /// example, a weir with zSoglia = 0.5 and H = 1.2 gives 0.7, and any H at or below the sill
        /// gives 0.
        /// </summary>
        public double getCaricoEfflusso(double H)
        {
            if (Svuotamento.Equals(_ListofTipoSvuotamento[0]) || Svuotamento.Equals(_ListofTipoSvuotamento[1]) || Svuotamento.Equals(_ListofTipoSvuotamento[2]))
            {
                if (H <= zSoglia) return 0;
                else return H-zSoglia;
            }
            else if (Svuotamento.Equals(_ListofTipoSvuotamento[3]))
            {
                if (H <= zLuce) return 0;
                else return H - zLuce;
            }
            else if (Svuotamento.Equals(_ListofTipoSvuotamento[4]))
            {
                // Under a sluice gate the whole level counts as head; constant discharge and any
                // other value fall through to 0, and calcQu ignores the head for constant
                // discharge anyway.
                return H;
            }
            return 0;
        }

        /// <summary>
        /// The comparison is case-insensitive; for example, a circular tank with Dinvaso = 2 gives
        /// π ≈ 3.14, and an unmatched shape gives 0, which makes recalc return false.
        /// </summary>
        public double getAreaInvaso()
        {
            if (FormaInvaso.ToLower().Contains("rettangolare")) return LungInvaso * LargInvaso;
            else if (FormaInvaso.ToLower().Contains("circolare"))
            {
                return Math.PI * Math.Pow(Dinvaso, 2) / 4;

            }
            return 0;
        }

        public override bool needRecalc(string name)
        {
            return base.needRecalc(name);
        }

        public override bool recalc(string name)
        {
            if (needRecalc(name) == false) return true;
            changeData();

            if (name.Equals("@calc"))
            {
                // Earlier inflow/outflow records are removed before new ones are written.
                component.clearData(wsiConst.CAT_AFFLUSSO);

                H = HiniInvaso;
                double h = 0; //carico effluente
                double hmax = HmaxInvaso; //tirante massimo nel serbatoio
                double Qin = 0;
                double Qout = 0;
                double VolIn = 0;
                double VolInT = 0;
                double VolOut = 0;
                double VolOutT = 0;
                double VolMaxCalc = 0;

                double tmax = Ts;
                double A = getAreaInvaso();
                // A zero area stops here with false, after the old records and results have
                // already been cleared and before any new ones are written.
                if (A == 0) return false;
                initCalc();

                // Each iteration is one step with t = k, and flows become volumes by multiplying
                // by wsiConst._1MINUTO.
                for (int k = 1; k <= tmax; k++)
                {
                    //calcolo portata entrante
                    double t = k;
                    Qin = calcQin(t);
                    // The outflow uses the head h left by the previous step, so on the first step
                    // only constant discharge gives a nonzero value; the result is divided by 1000
                    // before it is turned into volume.
                    Qout = calcQu(h) / 1000;

                    // VolInT and VolOut hold this step's inflow and outflow volumes; VolIn and
                    // VolOutT are running totals.
                    VolInT += Qin * wsiConst._1MINUTO;
                    VolIn += VolInT;

                    VolOut += Qout * wsiConst._1MINUTO;

                    // Outflow is limited to the volume stored before this step; for example, 5
                    // stored against 8 proposed gives VolOut = 5 and Qout = 5 / _1MINUTO, and 0
                    // stored gives no outflow.
                    if (VolIn-VolOutT<=0)
                    {
                        VolOut = 0;
                        Qout = 0;
                    }
                    else if (VolIn - VolOutT<= VolOut)
                    {
                        VolOut = VolIn - VolOutT;
                        Qout = VolOut / wsiConst._1MINUTO;
                    }
                    VolOutT += VolOut;

                    // The level is stored volume over plan area, floored at 0; for example, 12
                    // stored over A = 4 gives 3.
                    H = (VolIn - VolOutT) / A;
                    if (H < 0) H = 0;

                    // The cap tests the head h left by the previous step; when that head exceeds
                    // HmaxInvaso, H is set to HmaxInvaso before the new head is derived.
                    if (h > hmax) H = hmax;
                    h = getCaricoEfflusso(H);

                    //store record
                    if (t % passo == 0)
                    {
                        storeResult(t, h, Qin, Qout, VolInT, VolOut, VolIn, VolOutT);
                    }

                    // Clearing these each step keeps them as single-step volumes for the next
                    // iteration.
                    VolInT = 0;
                    VolOut = 0;

                    // Tracks the peak stored volume A·H seen in any step.
                    if (A*H > VolMaxCalc) VolMaxCalc = A*H; 
                }

                setVar("Vmax_inv", VolMaxCalc);
                // VolMax is area times HmaxInvaso, and equality counts as sufficient.
                if (Vmax_inv <= VolMax) setVar("Verifica", "Volume sufficiente");
                else setVar("Verifica", "Volume insufficiente");

                csiActionCommand.ShowMessage(component, this, "Calcolo eseguito. Vmax: " + ExtConvert.ToString(Vmax_inv) + "=>" + Verifica);
            }
            return true;
        }

        //calcoli
        public override double calcQu(double h) //non si usa la variabile di stato
        {
            double Q = 0;

            if (h == 0 && !Svuotamento.Equals(_ListofTipoSvuotamento[5])) return Q;

            if (Svuotamento.Contains(_ListofTipoSvuotamento[0])) Q = Foronomia.calcQStramazzoThompson(mu, Alfa, h);
            else if (Svuotamento.Contains(_ListofTipoSvuotamento[1])) Q = Foronomia.calcQStramazzoBazin(mu_bazin, L, h);
            else if (Svuotamento.Contains(_ListofTipoSvuotamento[2])) Q = Foronomia.calcQStramazzoLargaSoglia(mu, b, h);
            else if (Svuotamento.Contains(_ListofTipoSvuotamento[3])) Q = Foronomia.calcQBattenteLuce(mu, Area, h);
            else if (Svuotamento.Equals(_ListofTipoSvuotamento[4])) Q = Foronomia.calcQBattenteParatoia(mu, ap, L, h);
            else if (Svuotamento.Contains(_ListofTipoSvuotamento[5])) Q = Stot / 10000 * Phi * Qmax;

            return Q;
        }


        /// <summary>
        /// Constant inflow lasts while t ≤ Te·60; for example, Te = 2 gives Qe up to t = 120 and 0
        /// from t = 121. The rain-law hydrograph is read at t/60 only while t ≤ Tp·60, and any
        /// other TipoQe gives 0.
        /// </summary>
        public override double calcQin(double t)
        {
            double Q = 0;

            if (TipoQe.Contains("costante"))
            {
                Q = Qe;
                if (t > Te * 60) Q = 0;
            }
            else if (TipoQe.Contains("Legge") && t <= Tp * 60)
            {
                Q = bacino.idrogrammaQ(t / 60);
            }
            return Q;
        }

        /// <summary>
        /// Constant inflow stores the step t with no rain values; a rain-law inflow stores t·60
        /// with the Chicago intensity i and i·Phi. Any other TipoQe writes no record, and Htot and
        /// W use the field H, so this must be called after the level is updated.
        /// </summary>
        public void storeResult(double t, double h, double Qin, double Qout, double VolIn, double VolOut, double SumVolIn, double SumVolOut)
        {
            double A = getAreaInvaso();
            csiAfflussoDeflusso newR=null;
            if (TipoQe.Contains("costante")) newR = csiAfflussoDeflusso.add(component, t, h, Qin, Qout, VolIn, VolOut, SumVolIn, SumVolOut);
            else if (TipoQe.Contains("Legge"))
            {
                double i = bacino.ietogrammaChicago(t / 60);
                newR = csiAfflussoDeflusso.add(component, t * 60 , i, i * Phi, h, Qin, Qout, VolIn, VolOut, SumVolIn, SumVolOut);
            }
            if (newR != null)
            {
                newR.setVar("Htot", H);
                newR.setVar("W", A * H);

            }
        }


        //proprietà comuni a tutti i svuotamenti
        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume di progetto"), Description("Volume di progetto")]
        [Category(catInvaso), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double VolMax
        {
            // There is no setter; each read recomputes area times HmaxInvaso and passes it through
            // setVarD.
            get { return setVarD("VolMax",getAreaInvaso()*HmaxInvaso); }
        }

        //---------------------------------------------
        //caratteristiche invaso
        //---------------------------------------------
        [DisplayName("Forma dell'invaso")]
        [Description("Forma dell'invaso")]
        [Category(catInvaso), TypeConverter(typeof(objStringConverter)), Refresh(true, false, false)]
        public string FormaInvaso
        {
            // Unlike the geometry setters, this setter does not call changeData, so changing only
            // the shape leaves the last Vmax_inv and Verifica in place.
            get { return getCheckString("FormaInvaso", _ListofFormaInvaso[0]); }
            set { setVar("FormaInvaso", value); }
        }

        [DisplayName("Lunghezza")]
        [Description("Lunghezza dell'invaso rettangolare")]
        [Category(catInvaso)]
        public double LungInvaso
        {
            get { return getVarD("LungInvaso"); }
            set { setVar("LungInvaso", value); changeData(); }
        }

        [DisplayName("Larghezza")]
        [Description("Larghezza dell'invaso rettangolare")]
        [Category(catInvaso)]
        public double LargInvaso
        {
            get { return getVarD("LargInvaso"); }
            set { setVar("LargInvaso", value); changeData(); }
        }

        [DisplayName("Diametro")]
        [Description("Diametro dell'invaso")]
        [Category(catInvaso)]
        public double Dinvaso
        {
            get { return getVarD("Dinvaso"); }
            set { setVar("Dinvaso", value); changeData(); }
        }

        [DisplayName("Altezza iniziale")]
        [Description("Altezza iniziale dell'invaso")]
        [Category(catInvaso)]
        public double HiniInvaso
        {
            get { return getVarD("HiniInvaso"); }
            set { setVar("HiniInvaso", value); changeData(); }
        }

        [DisplayName("Altezza massima")]
        [Description("Altezza massima dell'invaso")]
        [Category(catInvaso)]
        public double HmaxInvaso
        {
            get { return getVarD("HmaxInvaso"); }
            set { setVar("HmaxInvaso", value); changeData(); }
        }

        //proprietà scarico (deflusso)
        [DisplayName("Tipologia di svuotamento"), Description("Tipologia di svuotamento")]
        [Category(catScarico), TypeConverter(typeof(objStringConverter)), Refresh(true, false, false)]
        public string Svuotamento
        {
            // Defaults to the Thompson weir; this value selects the hidden properties, the head
            // rule and the discharge formula.
            get { return getCheckString("Svuotamento", _ListofTipoSvuotamento[0]); }
            set { setVar("Svuotamento", value); changeData(); }
        }

        [DisplayName("Coefficiente di efflusso"), Description("Coefficiente di efflusso")]
        [Category(catScarico)]
        public double mu
        {
            get { return getVarD("mu"); }
            set { setVar("mu", value); changeData(); }
        }

        /// <summary>
        /// Used only by the Bazin weir; mu serves every other outlet except constant discharge.
        /// </summary>
        [DisplayName("Coefficiente di efflusso"), Description("Coefficiente di efflusso")]
        [Category(catScarico)]
        public double mu_bazin
        {
            get { return getVarD("mu_bazin"); }
            set { setVar("mu_bazin", value); changeData(); }
        }

        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [DisplayName("Inclinazione sponde"), Description("Angolo di inclinazione sponde")]
        [Category(catScarico)]
        public double Alfa
        {
            get { return getVarD("Alfa"); }
            set { setVar("Alfa", value); changeData(); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Apertura paratoia"), Description("Apertura paratoia rispetto al fondo")]
        [Category(catScarico)]
        public double ap
        {
            get { return getVarD("ap"); }
            set { setVar("ap", value); changeData(); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Larghezza soglia"), Description("Larghezza della soglia")]
        [Category(catScarico)]
        public double b
        {
            get { return getVarD("b"); }
            set { setVar("b", value); changeData(); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza della soglia"), Description("Lunghezza della soglia")]
        [Category(catScarico)]
        public double L
        {
            get { return getVarD("L"); }
            set { setVar("L", value); changeData(); }
        }

        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [DisplayName("Area bocca di uscita"), Description("Area della bocca di uscita")]
        [Category(catScarico)]
        public double Area
        {
            get { return getVarD("Area"); }
            set { setVar("Area", value);changeData(); }
        }

        /// <summary>
        /// Head for the circular orifice is counted above this height.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Posizione luce"), Description("Quota z baricentro luce a battente\nZfondo invaso=0")]
        [Category(catScarico)]
        public double zLuce
        {
            get { return getVarD("zLuce"); }
            set { setVar("zLuce", value); changeData(); }
        }

        /// <summary>
        /// Head for all three weir types is counted above this height.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Altezza soglia"), Description("Altezza soglia z stramazzo dal fondo invaso\nZfondo invaso=0")]
        [Category(catScarico)]
        public double zSoglia
        {
            get { return getVarD("zSoglia"); }
            set { setVar("zSoglia", value); changeData(); }
        }

        /// <summary>
        /// Used only by constant discharge, scaled by Stot/10000 and Phi; like FormaInvaso, its
        /// setter does not call changeData.
        /// </summary>
        [SdMAttribute(uSdM.litri_sec_ha, uSdM.litri_sec_ha)]
        [DisplayName("Q.massima scaricabile"), Description("Portata massima scaricabile")]
        [Category(catScarico)]
        public double Qmax
        {
            get { return getVarD("Qmax"); }
            set { setVar("Qmax", value); }
        }

        //--------------------------------------------------
        //classe di supporto
        //--------------------------------------------------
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
                if (context.PropertyDescriptor.Name.Equals("FormaInvaso")) return new StandardValuesCollection(_ListofFormaInvaso);
                else if (context.PropertyDescriptor.Name.Equals("Svuotamento")) return new StandardValuesCollection(_ListofTipoSvuotamento);
                else return null;
            }
        }
    }
}
