/*
 * Simulates the water balance of a lowered permeable area one step at a time over Ts steps. Inflow
 * is a constant flow or a rainfall-law hydrograph built in initCalc, infiltration uses the base
 * class Green–Ampt rate over AreaPerm, and outflow grows with depth up to Qu. recalc derives the
 * depth H from the net stored volume and, every passo steps, hands a row to storeResult, which
 * adds a type 612 record through csiAfflussoDeflusso. Hmax and Vmax_inv are saved at the end, and
 * changeData clears them when an input changes.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;


namespace selbeZa
{
    public class csiLaminazioneAreaVerdePermeabile : csiLaminazione
    {
        public const string catAreaPermeabile = "P) Progetto area verde permeabile";

        public csiLaminazioneAreaVerdePermeabile(csiComponent component) : base(component, 0) { }
        public csiLaminazioneAreaVerdePermeabile(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiLaminazioneAreaVerdePermeabile(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }
        public override String objectName()
        {
            return "LaminazioneAreaVerdePermeabile";
        }
        public override int getIcon(int mode)
        {
            return 1074;
        }
        /// <summary>
        /// Soil preset K=1, S=50, nt=0.35, psi=0.30, applied without recalculating; other actions,
        /// including the volume command, go to the base.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            if (component.getCommandKey(getCommands(), action).StartsWith("Assegna valori terreno"))
            {
                K = 1;
                S = 50;
                nt = 0.35d;
                psi = 0.30d;
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        public override string[] getHideProperties()
        {

            List<string> ret = new List<string>(base.getHideProperties());
            ret.AddRange(new string[] { "falda", "Verifica" });

            return ret.ToArray();
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> k = base.getCommands();
            return k;
        }

        public override int csiType()
        {
            return 621;
        }
        public override double getAreaInf()
        {
            return AreaPerm;
        }

        /// <summary>
        /// Clears earlier rows and sets csiAfflussoDeflusso's static flags, which all objects
        /// share; bPioggia turns true only for a rainfall law. Bacini takes hours, so Tc/60 and
        /// Tp/60 convert minutes and 1/60 is a one-minute step; Monomia uses a, Arpa uses aT.
        /// </summary>
        public void initCalc()
        {
            component.clearData(612);
            csiAfflussoDeflusso.bPioggia = false;
            csiAfflussoDeflusso.bTirante = true;
            csiAfflussoDeflusso.bVolume = false;
            csiAfflussoDeflusso.bInfiltrazione = true;
            csiAfflussoDeflusso.bUscita = true;

            if (TipoQe.Contains("Legge"))
            {
                bacino = new Bacini();
                if (TipoLP.Contains(csiLaminazione._ListofTipoLP[0]))
                {
                    bacino.setLeggePioggia(a, n);
                }
                else if (TipoLP.Contains("Arpa"))
                {
                    bacino.setLeggePioggia(aT, n);
                }
                bacino.setArea(Stot, Phi, Tc / 60);
                bacino.setDurata(Tp / 60, 1d / 60d);
                csiAfflussoDeflusso.bPioggia = true;
            }
        }
        /// <summary>
        /// After the base update, it resets Hmax, Vmax_inv and Verifica so the grid no longer shows
        /// results of earlier inputs.
        /// </summary>
        public override void changeData()
        {
            base.changeData();

            setVar("Hmax", 0);
            setVar("Vmax_inv", 0);
            setVar("Verifica", "-");
        }

        public double getCaricoEfflusso(double H)
        {
            return 0;
        }
        /// <summary>
        /// With Te=30 a constant inflow Qe lasts while t ≤ 1800 and is 0 afterwards; a rainfall
        /// inflow is 0 once t exceeds Tp·60, and any other TipoQe gives 0.
        /// </summary>
        public override double calcQin(double t)
        {
            double Qin = 0;

            if (TipoQe.Contains("costante"))
            {
                Qin = Qe;
                if (t > Te * 60)
                {
                    Qin = 0;
                }
            }
            else if (TipoQe.Contains("Legge"))
            {
                if (t <= Tp * 60)
                {
                    Qin = bacino.idrogrammaQ(t / 60);
                }
            }
            return Qin;
        }
        /// <summary>
        /// Qu is in l/s; dividing by 1000 gives m³/s, e.g. 5 l/s becomes 0.005.
        /// </summary>
        public override double calcQu(double h)
        {
            return Qu / 1000;
        }
        public override bool recalc(string name)
        {
            if (!needRecalc(name))
                return true;

            changeData();
            if (name.Equals("@calc"))
            {
                component.clearData(612);

                H = 0;
                double Hmax = 0;
                double Vmax_inv = 0;
                double Qin;
                double Qinf;
                double Qout;
                double VolIn = 0;
                double VolInf = 0;
                double VolOut = 0;
                double SumVolIn = 0;
                double SumVolInf = 0;
                double SumVolOut = 0;
                double durata = Ts;


                // Returning false here keeps ExecuteAction from opening the result list.
                if (AreaPerm == 0)
                {
                    return false;
                }
                initCalc();
                for (int t = 1; t <= durata; t++)
                {
                    double Tsec = t;

                    Qin = calcQin(Tsec);
                    // calcft works in mm and hours: the step goes to hours, H and psi from m to
                    // mm, and the mm/h rate becomes m³/s over the area, e.g. 36 mm/h on 100 m²
                    // gives 36/1000/3600·100 = 0.001.
                    Qinf = calcft(t / 60d, K, H * 1000, psi * 1000) / 1000 / 3600 * getAreaInf();
                    //calcola il max
                    double Q_out = AreaPerm * H / 60;
                    // Outflow follows the stored depth (AreaPerm·H/60) but never exceeds Qu in
                    // m³/s.
                    if (Q_out < Qu / 1000) Qout = Q_out; else Qout = Qu / 1000;
                    // On a dry surface infiltration cannot exceed what arrives, both as flow here
                    // and as window volume below.
                    if (H == 0 && Qinf > Qin)
                    {
                        Qinf = Qin;
                    }

                    VolIn += Qin * 60;
                    VolInf += Qinf * 60;

                    if (H == 0 && VolInf > VolIn)
                    {
                        VolInf = VolIn;
                    }

                    VolOut += Qout * 60;

                    SumVolIn += VolIn;
                    SumVolInf += VolInf;
                    SumVolOut += VolOut;

                    if (SumVolIn - SumVolInf - SumVolOut > Vmax_inv)
                    {
                        Vmax_inv = SumVolIn - SumVolInf - SumVolOut;
                    }


                    // Depth is the net volume over the area, floored at 0 so losses never give a
                    // negative level.
                    H = (SumVolIn - SumVolInf - SumVolOut) / AreaPerm;
                    if (H < 0) H = 0;

                    // With Ts=120 and passo=60, rows are written at steps 60 and 120 and the
                    // window volumes then restart from 0.
                    if (Tsec % passo == 0)
                    {
                        storeResult(Tsec, 0, Qin, Qinf, Qout, VolIn, VolInf, VolOut, SumVolIn, SumVolInf, SumVolOut);
                        VolIn = 0;
                        VolInf = 0;
                        VolOut = 0;
                    }
                    if (H > Hmax)
                        Hmax = H;
                    if (AreaPerm * H > Vmax_inv)
                        Vmax_inv = AreaPerm * H;
                }

                setVar("Hmax", Hmax);
                setVar("Vmax_inv", Vmax_inv);
                csiActionCommand.ShowMessage(component, this, "Calcolo eseguito. Hmax: " + ExtConvert.ToString(Hmax) + "m Vmax: " + ExtConvert.ToString(Vmax_inv) + "mc");
            }
            return true;
        }
        /// <summary>
        /// The rainfall variant stores t·60 and the hyetograph height hp and hp·Phi. Htot and W use
        /// the field H, not the h argument that recalc passes as 0. If TipoQe matches neither
        /// branch, no row is added.
        /// </summary>
        public void storeResult(double t, double h, double Qin, double Qinf, double Qout, double VolIn, double VolInf, double VolOut, double SumVolIn, double SumVolInf, double SumVolOut)
        {
            double W = AreaPerm;
            csiAfflussoDeflusso dx = null;
            if (TipoQe.Contains("costante"))
            {
                dx = csiAfflussoDeflusso.add(component, t, h, Qin, Qinf, Qout, VolIn, VolInf, VolOut, SumVolIn, SumVolInf, SumVolOut);
            }
            else if (TipoQe.Contains("Legge"))
            {
                double hp = bacino.ietogrammaChicago(t / 60);
                dx = csiAfflussoDeflusso.add(component, t * 60, hp, hp * Phi, h, Qin, Qinf, Qout, VolIn, VolInf, VolOut, SumVolIn, SumVolInf, SumVolOut);
            }
            if (dx != null)
            {
                dx.setVar("Htot", H);
                dx.setVar("W", W * H);
            }
        }

        // Progetto area permeabile
        [SdM(uSdM.mq), TypeConverter(typeof(edsLibraryDoubleConverter)), DisplayName("Superficie area permeabile"), Description("Estensione dell'area permeabile ribassata"), Category(catAreaPermeabile)]
        public double AreaPerm
        {
            // A value of 0 makes recalc stop before any calculation.
            get { return getVarD("AreaPerm"); }
            set { setVar("AreaPerm", value); }
        }
        [SdM(uSdM.m), DisplayName("Altezza max"), Description("Altezza massima raggiunta dal battente idraulico nell'area ribassata"), Category(catVerifica)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Hmax
        {
            get { return getVarD("Hmax"); }
        }
        [SdM(uSdM.litri_sec), DisplayName("Portata uscente"), Description("Portata uscente costante"), Category(catAreaPermeabile)]
        public double Qu
        {
            get { return getVarD("Qu"); }
            set { setVar("Qu", value); }
        }
    }
}
