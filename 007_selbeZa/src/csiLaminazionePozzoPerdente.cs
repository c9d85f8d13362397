/*
 * Checks whether a field of soakaway wells can absorb an inflow. recalc("@calc") first stores the
 * total well volume, then calls initCalc to set the shared csiAfflussoDeflusso flags and, for a
 * rain-law inflow, bacino. It then steps through Ts steps: calcQin gives the inflow, calcQinf
 * gives the infiltration of all wells capped at that inflow, and volumes are accumulated and
 * stored every passo steps. The accumulated VolMax is finally compared with VolumePozzi to set
 * Verifica.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Security;
using System.Windows.Forms;

namespace selbeZa
{
    public class csiLaminazionePozzoPerdente : csiLaminazione
    {
        public const string catPozzo = "P) Progetto pozzo perdente";


        //costruttori
        public csiLaminazionePozzoPerdente(csiComponent component) : base(component, 0) { }    
        
        public csiLaminazionePozzoPerdente(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiLaminazionePozzoPerdente(csiComponent component, int index, bool bInit) : base(component, index)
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
        public override string objectName() { return "LaminazionePozzoPerdente"; }
        public override int csiType() { return (int)componentType.LaminazionePozzoPerdente; }
        public override int getIcon(int mode) { return wsiConst.img_pozzo_perdente; }

        public override string[] getHideProperties()
        {
            List<string> hidden = new List<string>(base.getHideProperties());
            hidden.AddRange(new string[] { "S", "nt" , "psi" });
            return hidden.ToArray();
        }

        //Menu contestuale 
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> coms = base.getCommands();

            return coms;
        }

        /// <summary>
        /// A command key starting with "Assegna valori terreno" sets K to 1 and is handled here;
        /// every other key goes to the base class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string com = component.getCommandKey(getCommands(), action);

            if (com.StartsWith("Assegna valori terreno"))
            {
                K = 1;
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public void initCalc()
        {
            csiAfflussoDeflusso.bPioggia = false;
            // Unlike the tank, no level or outlet values are flagged and infiltration is; these
            // are static, shared flags.
            csiAfflussoDeflusso.bTirante = false; 
            csiAfflussoDeflusso.bVolume = true;
            csiAfflussoDeflusso.bInfiltrazione = true;
            csiAfflussoDeflusso.bUscita = false;

            if (TipoQe.Contains("Legge"))
            {
                bacino = new Bacini();
                if (TipoLP.Contains("Monomia")) bacino.setLeggePioggia(a, n);
                else if (TipoLP.Contains("Arpa")) bacino.setLeggePioggia(aT, n);

                bacino.setArea(Stot, Phi, Tc / 60.0);
                bacino.setDurata(Tp / 60.0, 1 / 60.0);
                csiAfflussoDeflusso.bPioggia = true;
            }
        }

        public override void changeData()
        {
            base.changeData();
            setVar("Verifica", "-");
        }

        //calcoli
        private double calcQinf()
        {
            double Qinf = 0;

            double R = DiamPozzo / 2;
            double h = zPozzo;
            double z = falda;
            double A = Math.PI * Math.Pow(R + h / 2, 2) - Math.PI * R * R;

            // K is divided by 1000 and 3600 and scaled by (z+h)/(z+h/2); for example, z = 3 and h
            // = 2 give 5/4 = 1.25. With falda and zPozzo both 0, the ratio is 0/0, which is NaN.
            Qinf = K / 1000 / 3600 * ((z + h) / (z + h / 2)) * A;
            return NumPozzi * Qinf;
        }

        public override bool recalc(string name)
        {
            if (needRecalc(name) == false) return true;
            changeData();

            if (name.Equals("@calc"))
            {
                //calcolo portata entrante
                double VolIn = 0;
                double VolInT = 0;

                double VolOutT = 0;

                double Qin = 0;
                double Qinf = 0;

                double VolMax = 0;
                double VolInfT = 0;

                // Total volume is NumPozzi × πD²/4 × zPozzo; for example, 2 wells with D = 2 and
                // zPozzo = 3 give ≈ 18.85. It is written before the loop and read after it.
                setVar("VolumePozzi", NumPozzi * (Math.PI * DiamPozzo * DiamPozzo / 4) * zPozzo);
                //pozzo perdente
                double t = 1;
                double tmax = Ts; 
                initCalc();

                component.clearData(wsiConst.CAT_AFFLUSSO);

                for (int k = 1; k <= tmax; k++)
                {
                    t = k;
                    Qin = calcQin(t);
                    Qinf = calcQinf();
                    // Infiltration is capped at the inflow, so the running infiltrated volume
                    // never overtakes the running inflow.
                    if (Qinf > Qin) Qinf = Qin;

                    VolInT += Qin * wsiConst._1MINUTO;
                    VolInfT += Qinf * wsiConst._1MINUTO;

                    VolIn += Qin * wsiConst._1MINUTO;
                    VolOutT += Qinf * wsiConst._1MINUTO;

                    // This adds the current difference at every step, so VolMax is a sum of those
                    // differences, not their peak; for example, differences of 2, 3 and 3 give 8.
                    VolMax += VolIn - VolOutT;

                    //store ogni passo risultati
                    if (t % passo == 0)
                    {
                        storeResult(t, 0, Qin, Qinf, 0, VolInT, VolInfT, 0, VolIn, VolOutT, 0);
                        VolInT = 0;
                        VolInfT = 0;
                    }
                }
                setVar("Vmax_inv", VolMax);
                if (VolMax <= VolumePozzi) setVar("Verifica", "Campo pozzi sufficiente");
                else setVar("Verifica", "Campo pozzi insufficiente");

                csiActionCommand.ShowMessage(component, this, "Calcolo eseguito =>" + Verifica);
            }
            return true;
         }


        /// <summary>
        /// The cutoff compares t with Te itself, not Te·60 as the tank does; for example, Te = 30
        /// gives zero inflow from t = 31.
        /// </summary>
        public override double calcQin(double t)
        {
            double Q = 0;

            if (TipoQe.Contains("costante"))
            {
                Q = Qe;
                if (t > Te) Q = 0;
            }
            else if (TipoQe.Contains("Legge") && t <= Tp * 60)
            {
                Q = bacino.idrogrammaQ(t / 60);
            }
            return Q;
        }

        /// <summary>
        /// Head and outlet values arrive as 0 from recalc; the choice between a constant-inflow
        /// record and a rain-law record follows the tank's storeResult.
        /// </summary>
        public void storeResult(double t, double h, double Qin, double Qinf, double Qout, double VolIn,  double VolInf, double VolOut, double SumVolIn, double SumVolInf, double SumVolOut)
        {
            csiAfflussoDeflusso newR = null;
            if (TipoQe.Contains("costante")) newR = csiAfflussoDeflusso.add(component, t, h, Qin, Qinf, Qout, VolIn, VolInf, VolOut, SumVolIn, SumVolInf, SumVolOut);
            else if (TipoQe.Contains("Legge"))
            {
                double i = bacino.ietogrammaChicago(t / 60);
                newR = csiAfflussoDeflusso.add(component, t * 60 , i, i * Phi, h, Qin, Qinf, Qout, VolIn, VolInf, VolOut, SumVolIn, SumVolInf, SumVolOut);
            }
            if (newR != null)
            {

            }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Diametro Pozzo"), Description("Diametro pozzo")]
        [Category(catPozzo)]
        public double DiamPozzo
        {
            get { return getVarD("DiamPozzo"); }
            set { setVar("DiamPozzo", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Profondità pozzo"), Description("Profondità parte drenante del pozzo")]
        [Category(catPozzo)]
        public double zPozzo
        {
            get { return getVarD("zPozzo"); }
            set { setVar("zPozzo", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Profondità falda"), Description("Profondità falda dal fondo del pozzo")]
        [Category("G) Caratteristiche del terreno"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double falda
        {
            get { return getVarD("falda"); }
            set { setVar("falda", value); }
        }

        [DisplayName("Numero pozzi"), Description("Numero di pozzi")]
        [Category(catPozzo)]
        public int NumPozzi
        {
            get { return getVarI("NumPozzi"); }
            set { setVar("NumPozzi", value); }
        }

        /// <summary>
        /// Read-only; it holds the value written by the last recalc.
        /// </summary>
        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume pozzi"), Description("Volume massimo dei pozzi")]
        [Category(catPozzo), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double VolumePozzi
        {
            get { return getVarD("VolumePozzi"); }
        }

    }
}
