/*
 * Checks whether a field of NumPozzi identical soakaway wells can hold the volume that does not
 * infiltrate. recalc("@calc") computes VolumePozzi from the well geometry and calls initCalc for
 * the shared flags and the rainfall hydrograph. It then compares, step by step, the inflow from
 * calcQin with the infiltration from calcQinf, accumulates the retained volume and writes a row
 * through storeResult every passo steps. The final retained volume goes to Vmax_inv and is
 * compared with VolumePozzi to set Verifica. The well setters do not call changeData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using selbeZa;

namespace selbeZa
{
    public class zenlelixLaminazionePozzoPerdente : zenlelixLaminazione
    {
        // Define categories for the PropertyGrid
        public const string catPozzo = "P) Progetto pozzo perdente";

        #region Properties
        [DisplayName("Diametro Pozzo")]
        [Description("Diametro pozzo")]
        [Category(catPozzo)]
        [SdM(uSdM.m, uSdM.m)]
        public Double DiamPozzo
        {
            get { return getVarD("DiamPozzo"); }
            set
            {
                setVar("DiamPozzo", value);
            }
        }

        [DisplayName("Profondità pozzo")]
        [Description("Profondità parte drenante del pozzo")]
        [Category(catPozzo)]
        [SdM(uSdM.m, uSdM.m)]
        public Double zPozzo
        {
            get { return getVarD("zPozzo"); }
            set
            {
                setVar("zPozzo", value);
            }
        }

        [DisplayName("Profondità falda")]
        [Description("Profondità falda dal fondo del pozzo")]
        [Category("G) Caratteristiche del terreno")]
        [SdM(uSdM.m, uSdM.m)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double falda
        {
            // Enters calcQinf as h, the depth of the water table below the bottom of the well.
            get { return getVarD("falda"); }
            set
            {
                setVar("falda", value);
            }
        }

        [DisplayName("Numero pozzi")]
        [Description("Numero di pozzi")]
        [Category(catPozzo)]
        public Int32 NumPozzi
        {
            get { return getVarI("NumPozzi"); }
            set
            {
                setVar("NumPozzi", value);
            }
        }

        [DisplayName("Volume pozzi")]
        [Description("Volume massimo dei pozzi")]
        [Category(catPozzo)]
        [SdM(uSdM.mc, uSdM.mc)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double VolumePozzi
        {
            // Has no setter. recalc writes it before the loop.
            get { return getVarD("VolumePozzi"); }
        }

        #endregion

        #region Constructor

        public zenlelixLaminazionePozzoPerdente(zenlelixComponent component) : base(component, 0)
        {
        }

        public zenlelixLaminazionePozzoPerdente(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        public zenlelixLaminazionePozzoPerdente(zenlelixComponent component, int index, bool bInit) : base(component, index)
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
            return "LaminazionePozzoPerdente";
        }

        public override int zenlelixType()
        {
            return (int)komponent_type.LAMINAZIONE_POZZO_PERDENTE;
        }

        public override int getIcon(int mode)
        {
            return 1075;
        }

        // Questa funzione serve per filtrare le proprietà visualizzate dal PropertyGrid. (Override della funzione in zenlelixObject)
        public override string[] getHideProperties()
        {
            List<string> list = new List<string>(base.getHideProperties());
            // Also hides three inputs this model does not use.
            list.AddRange(new string[] { "S", "nt", "psi" });
            return list.ToArray();
        }

        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            return base.getCommands();
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // An action whose command text starts with "Assegna valori terreno" only sets K to 1
            // and reports the action as done. Every other action goes to the base.
            if (component.getCommandKey(getCommands(), action).StartsWith("Assegna valori terreno"))
            {
                K = 1d;
                return true; //azione ESEGUITA
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public void initCalc()
        {
            // Only the volume and infiltration outputs are enabled. The flags are static, so each
            // run sets them again.
            zenlelixAfflussoDeflusso.bPioggia = false;
            zenlelixAfflussoDeflusso.bTirante = false;
            zenlelixAfflussoDeflusso.bVolume = true;
            zenlelixAfflussoDeflusso.bInfiltrazione = true;
            zenlelixAfflussoDeflusso.bUscita = false;

            // bacino is built only for the rainfall-law inflow, and both calcQin and storeResult
            // depend on it.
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
                bacino.setArea(Stot, Phi, Tc / 60);
                bacino.setDurata(Tp / 60, 1.0 / 60.0);
                zenlelixAfflussoDeflusso.bPioggia = true;
            }
        }

        public override void changeData()
        {
            base.changeData();
            // Only Verifica is reset here. Vmax_inv keeps its value until the next run.
            setVar("Verifica", "-");
        }

        private double calcQinf()
        {
            double Qinf = 0;

            double R = DiamPozzo / 2;
            double H = zPozzo;
            double h = falda;

            // S is the area of a ring of width H/2 around the well. For example, D 2 and zPozzo 2
            // give R 1 and S = π(2² − 1) ≈ 9.42.
            double S = Math.PI * Math.Pow(R + H / 2, 2) - Math.PI * R * R;
            // K is divided by 1000 and by 3600, then scaled by the ratio (h+H)/(h+H/2). With falda
            // 2 and zPozzo 2 the ratio is 4/3. If falda and zPozzo are both 0, the ratio is 0/0
            // and the result is NaN.
            Qinf = (K / 1000 / 3600.0) * ((h + H) / (h + H / 2)) * S;

            // The result does not depend on time, so every step gets the same infiltration. For
            // example, K 3600 in the case above gives about 0.0126 per well, or 0.0251 for two
            // wells.
            return NumPozzi * Qinf;
        }

        public override bool recalc(string name)
        {
            if (!needRecalc(name)) return true;
            changeData();
            if (name.Equals("@calc"))
            {
                double Qin = 0, qs = 0, Qinf=0, VolInf=0, VolTot=0;
                double SumVolIn = 0, SumVolInf = 0, SumVolOut = 0;

                // For example, D 2, zPozzo 2 and two wells give 2 × π × 2 ≈ 12.57.
                setVar("VolumePozzi", NumPozzi * (Math.PI * DiamPozzo * DiamPozzo / 4.0) * zPozzo);
                double ts = Ts;

                initCalc();
                component.clearData(zenlelixDataType.AFFLUSSO_DEFLUSSO);

                for (int t = 1; t <= ts; t++)
                {
                    qs = t;
                    Qin = calcQin(qs);
                    Qinf = calcQinf();
                    // Infiltration cannot exceed the current inflow.
                    if (Qinf > Qin) Qinf = Qin;

                    // SumVolOut and VolInf are totals for the output interval and are reset after
                    // each stored row. SumVolIn and SumVolInf are never reset during the run.
                    SumVolOut += Qin * 60;
                    VolInf += Qinf * 60;
                    SumVolIn += Qin * 60;
                    SumVolInf += Qinf * 60;

                    // The difference between the two running totals is added to VolTot at every
                    // step.
                    VolTot += (SumVolIn - SumVolInf);

                    if (t % passo == 0)
                    {
                        // The interval inflow volume goes in the VolIn slot and the interval
                        // infiltration in VolInf. The running totals go in SumVolIn and SumVolInf,
                        // and levels and outflows are 0.
                        storeResult(t, 0, Qin, Qinf, 0, SumVolOut, VolInf, 0, SumVolIn, SumVolInf, 0);
                        SumVolOut = 0; VolInf = 0;
                    }
                }
                setVar("Vmax_inv", VolTot);
                // The verdict compares the accumulated retained volume with the total well volume.
                if (VolTot <= VolumePozzi)
                {
                    setVar("Verifica", "Campo pozzi sufficiente");
                } else {
                    setVar("Verifica", "Campo pozzi insufficiente");
                }
                zenlelixActionCommand.ShowMessage(component, this, "Calcolo eseguito =>" + Verifica);
            }
            return true;
        }

        public override double calcQin(double t)
        {
            double q = 0;
            if (TipoQe.Contains("costante"))
            {
                q = Qe;
                // Constant inflow stops once t exceeds Te.
                if (t > Te) q = 0;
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
        public void storeResult(double t, double h, double Qin, double Qinf, double Qout, double VolIn, double VolInf, double VolOut, double SumVolIn, double SumVolInf, double SumVolOut)
        {
            zenlelixAfflussoDeflusso ad = null;
            if (TipoQe.Contains("costante"))
            {
                ad = zenlelixAfflussoDeflusso.add(component, t, h, Qin, Qinf, Qout, VolIn, VolInf, VolOut, SumVolIn, SumVolInf, SumVolOut);
            }
            else
            if (TipoQe.Contains("Legge"))
            {
                // Rainfall rows also record the Chicago hyetogram value and its product with Phi,
                // and their time is t*60.
                double pg = bacino.ietogrammaChicago(t / 60);
                ad = zenlelixAfflussoDeflusso.add(component, t*60, pg, pg * Phi, h, Qin, Qinf, Qout, VolIn, VolInf, VolOut, SumVolIn, SumVolInf, SumVolOut);
            }
        }
    }
}
