/*
 * Simulates an infiltration trench that receives inflow and drains only by infiltration through
 * its base. recalc with the name "@calc" clears earlier rows, computes VolumeTrincea, and prepares
 * flags and the catchment through initCalc. It then loops over Ts steps, taking inflow from
 * calcQin and infiltration from calcQinf, with infiltration capped at the inflow. While looping it
 * tracks the largest stored volume and saves rows every passo steps through storeResult. Finally
 * it compares that maximum with VolumeTrincea and shows the verdict. Any other name only clears
 * the results through changeData. TipoQe text selects either a constant inflow Qe lasting Te or a
 * rain-law hydrograph.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Data.Common;

namespace selbeZa
{
    #region csiLaminazioneTrinceaInfiltrante
    public class csiLaminazioneTrinceaInfiltrante : csiLaminazione
    {
        public const string catTrincea = "P) Progetto trincea infiltrante";

        public csiLaminazioneTrinceaInfiltrante(csiComponent component)
            : base(component, 0)
        {
        }

        public csiLaminazioneTrinceaInfiltrante(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public csiLaminazioneTrinceaInfiltrante(csiComponent component, int index, bool bInit)
            : base(component, index)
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

        public override string objectName()
        {
            return "LaminazioneTrinceaInfiltrante";
        }

        public override int csiType()
        {
            return 622;
        }

        public override int getIcon(int mode)
        {
            return 1110;
        }

        public override string[] getHideProperties()
        {
            // The base list is copied and returned unchanged, so this class hides exactly the
            // properties its base hides.
            List<string> Props = new List<string>(base.getHideProperties());

            return Props.ToArray();
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            return base.getCommands();
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // imposta valori terreno
            if (component.getCommandKey(getCommands(), action).StartsWith("Assegna valori terreno"))
            {
                K = 1;          //Infiltrazione terreno [mm/h]
                S = 50;         //CN del terreno [-]
                nt = 0.35;      //Indice di porosità del terreno [-]
                psi = 0.3;      //Carico di pressione del terreno [m]
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public void initCalc()
        {
            // These flags are static on csiAfflussoDeflusso, so they affect every row added
            // afterwards until another caller changes them.
            csiAfflussoDeflusso.bPioggia = false;
            csiAfflussoDeflusso.bTirante = false;
            csiAfflussoDeflusso.bVolume = true;
            csiAfflussoDeflusso.bInfiltrazione = true;
            csiAfflussoDeflusso.bUscita = false;

            // Only rain-law inflow builds bacino, and calcQin and storeResult use it in that mode,
            // so initCalc must run before them. If TipoLP contains neither Monomia nor Arpa, no
            // rain law is set.
            if (TipoQe.Contains("Legge"))
            {
                bacino = new Bacini();
                if (TipoLP.Contains("Monomia")) bacino.setLeggePioggia(a, n);
                else if (TipoLP.Contains("Arpa")) bacino.setLeggePioggia(aT, n);
                bacino.setArea(Stot, Phi, Tc / 60);
                bacino.setDurata(Tp / 60, 1.0 / 60);

                csiAfflussoDeflusso.bPioggia = true;
            }
        }

        /// <summary>
        /// Any data change clears the previous maximum volume and verdict, so stale results never
        /// sit next to new inputs.
        /// </summary>
        public override void changeData()
        {
            base.changeData();

            // azzera tutti calcoli
            setVar("Vmax_inv", 0);
            setVar("Verifica", "-");
        }

        /// <summary>
        /// The infiltrating area is the trench base, width times length.
        /// </summary>
        public override double getAreaInf()
        {
            return BTrincea * LTrincea;
        }

        /// <summary>
        /// Calcola portata infiltrata
        /// </summary>
        /// <returns></returns>
        private double calcQinf()
        {
            // The local nr = 1 shadows the porosity property, so the infiltration flow does not
            // depend on porosity.
            double B = BTrincea;
            double L = LTrincea;
            double nr = 1;

            double W = B * L;   // area base trincea
            // K in mm/h is divided by 1000 and 3600 and multiplied by the base area. For example K
            // = 1, B = 2 and L = 10 give 20 / 3,600,000 ≈ 5.56e-6.
            double Qinf = K / 1000.0 / 3600.0 * nr * W;
            return Qinf;
        }

        /// <summary>
        /// Ricalcola
        /// </summary>
        /// <param name="name">@calc per nuovo calcolo</param>
        /// <returns></returns>
        public override bool recalc(string name)
        {
            // needRecalc decides whether anything runs at all. If it passes, results are always
            // reset, and only "@calc" goes on to simulate.
            if (!needRecalc(name)) return true;

            changeData(); // reset dei calcoli

            if (name.Equals("@calc"))
            {
                changeData();

                component.clearData(csiAfflussoDeflusso.objType);

                double Vinv_max = 0;
                double Qin = 0; double Qinf = 0;
                double volIn = 0; double volInf = 0;
                double sumVolIn = 0; double sumVolInf = 0;

                double tmax = Ts;

                // Storage capacity is base area times depth times the filling's porosity nr.
                setVar("VolumeTrincea", BTrincea * LTrincea * zTrincea * nr);   // Volume trincea

                initCalc();

                // Ts sets the number of steps; t runs 1, 2, …, and each step counts as 60 seconds
                // of flow.
                for (int count = 1; count <= tmax; count+=1)
                {
                    double t = count * 1.0;

                    Qin = calcQin(t);

                    Qinf = calcQinf();

                    // Infiltration cannot exceed the current inflow, so a step never removes more
                    // than it brings in.
                    if (Qinf > Qin) Qinf = Qin;

                    // The sum variables are cumulative over the whole run, while volIn and volInf
                    // accumulate only since the last stored row.
                    sumVolIn += Qin * 60.0;         // [m3]
                    sumVolInf += Qinf * 60.0;       // [m3]

                    volIn += Qin * 60.0;            // [m3]
                    volInf += Qinf * 60.0;          // [m3]

                    double Vinv = sumVolIn - sumVolInf;

                    if (Vinv > Vinv_max) Vinv_max = Vinv;

                    // A row is saved every passo steps, holding the volumes gathered since the
                    // previous row; then those partial volumes restart at zero.
                    if ((count % passo) == 0.0)
                    {
                        storeResult(t, 0, Qin, Qinf, 0, volIn, volInf, 0, sumVolIn, sumVolInf, 0);
                        volIn = 0; volInf = 0;
                    }
                }

                setVar("Vmax_inv", Vinv_max);

                // The trench passes when the largest stored volume does not exceed its capacity;
                // equality counts as sufficient.
                if (Vinv_max <= VolumeTrincea)
                {
                    setVar("Verifica", "Trincea sufficiente");
                }
                else
                    setVar("Verifica", "Trincea insufficiente");

                csiActionCommand.ShowMessage(component, this, "Calcolo eseguito =>" + Verifica);
            }
            return true;
        }

        public override double calcQu(double h)
        {
            double Qu = 0;

            // Both paths return zero for any h.
            if (h == 0) return Qu;

            return Qu / 1000.0;
        }

        /// <summary>
        /// portata influente [mc/s]
        /// </summary>
        /// <param name="t">tempo [s]</param>
        /// <returns>portata influente</returns>
        public override double calcQin(double t)
        {
            double Qin = 0;
            // TipoQe is matched by substring. Constant inflow Qe lasts while t is at most Te * 60
            // and is 0 afterwards.
            if (TipoQe.Contains("costante"))
            {
                Qin = Qe;

                if (t > Te * 60.0) Qin = 0;
            }
            else if (TipoQe.Contains("Legge"))
            {
                // Rain-law inflow comes from the hydrograph while t is at most Tp * 60 and is 0
                // afterwards. Any other TipoQe gives 0.
                if (t <= Tp * 60.0) Qin = bacino.idrogrammaQ(t / 60.0);
            }
            return Qin;
        }

        /// <summary>
        /// memorizza i risultati del passo di tempo t
        /// </summary>
        /// <param name="t">tempo</param>
        /// <param name="h">quota (invaso)</param>
        /// <param name="Qin">portata influente</param>
        /// <param name="Qout">portata uscente</param>
        /// <param name="VolIn">volume influente</param>
        /// <param name="SumVolIn">somma volume influente</param>
        /// <param name="VolOut">volume uscente</param>
        /// <param name="SumVolOut">somma volume uscente</param>
        public void storeResult(double t, double h, double Qin, double Qinf, double Qout, double VolIn, double VolInf, double VolOut,
                                double SumVolIn, double SumVolInf, double SumVolOut)
        {
            double area = BTrincea * LTrincea;
            csiAfflussoDeflusso flow = null;
            // The constant mode stores t as given. The rain-law mode stores t * 60 together with
            // the Chicago intensity Im and Im * Phi. When TipoQe matches neither mode, no row is
            // added.
            if (TipoQe.Contains("costante"))
            {
                flow = csiAfflussoDeflusso.add(component, t, h, Qin, Qinf, Qout, VolIn, VolInf, VolOut, SumVolIn, SumVolInf, SumVolOut);
            }
            else if (TipoQe.Contains("Legge"))
            {
                double Im = bacino.ietogrammaChicago(t / 60.0);
                flow = csiAfflussoDeflusso.add(component, t * 60, Im, Im * Phi, h, Qin, Qinf, Qout, VolIn, VolInf, VolOut, SumVolIn, SumVolInf, SumVolOut);
            }
            if (flow != null)
            {
                // Each row also records the total height H and the volume area * H.
                flow.setVar("Htot", H);
                flow.setVar("W", area * H);
            }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Larghezza trincea")]
        [Description("Larghezza della trincea")]
        [Category(catTrincea)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double BTrincea
        {
            get
            {
                return getVarD("BTrincea");
            }

            set
            {
                setVar("BTrincea", value);
            }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza trincea")]
        [Description("Lunghezza della trincea")]
        [Category(catTrincea)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double LTrincea
        {
            get
            {
                return getVarD("LTrincea");
            }

            set
            {
                setVar("LTrincea", value);
            }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Profondità trincea")]
        [Description("Profondità della trincea")]
        [Category(catTrincea)]
        public double zTrincea
        {
            get
            {
                return getVarD("zTrincea");
            }

            set
            {
                setVar("zTrincea", value);
            }
        }

        /// <summary>
        /// Porosity of the trench filling, expected strictly between 0 and 1; it scales only
        /// VolumeTrincea.
        /// </summary>
        [DisplayName("Porosità riempimento")]
        [Description("Indice di porosità del riempimento ]0;1[")]
        [Category(catTrincea)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double nr
        {
            get
            {
                return getVarD("nr");
            }
            set
            {
                setVar("nr", value);
            }
        }

        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume trincea")]
        [Description("Volume massimo della trincea")]
        [Category(catTrincea)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double VolumeTrincea
        {
            get
            {
                return getVarD("VolumeTrincea");
            }
        }
    }
    #endregion
}
