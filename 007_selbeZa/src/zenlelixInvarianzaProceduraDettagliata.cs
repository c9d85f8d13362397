/*
 * Two detailed simulations of a catchment that drains into a storage with a capped outflow,
 * advanced in one-minute steps. recalc builds a Bacini object from the rain law, area, runoff
 * coefficient and concentration time, then steps it over Tp + Tc minutes. At each step it writes
 * one csiAfflussoDeflusso row into the component, after first clearing the previous rows.
 * getCommands exposes those rows through a single user command. The largest gap between cumulative
 * inflow volume and cumulative outflow volume becomes Vmax_inv. The Lombardia variant runs its
 * base recalc first and may refresh aT from the GEV parameters. It always uses aT as the rain
 * coefficient and takes Stot, Phi and Tc from inv.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;

namespace selbeZa
{
    #region csiInvarianzaProceduraDettagliata
    public class csiInvarianzaProceduraDettagliata : csiProgettoInvarianzaPiogge
    {
        public csiInvarianzaProceduraDettagliata(csiComponent component)
            : base(component, 0)
        {
        }

        public csiInvarianzaProceduraDettagliata(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public csiInvarianzaProceduraDettagliata(csiComponent component, int index, bool bInit)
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
            return "InvarianzaProceduraDettagliata";
        }

        public override int csiType()
        {
            return 625;
        }

        public override int getIcon(int mode)
        {
            return 250;
        }

        /// <summary>
        /// Restitituisce i comandi accettati
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // The dictionary is keyed by title, so each added command needs a distinct title or
            // Add throws. The one command here refers to rows of type csiAfflussoDeflusso.objType.
            Dictionary<string, csiActionCommand> Commands = new Dictionary<string, csiActionCommand>();
            csiActionCommand c = null;

            c = new csiActionCommand(component, this);
            c.cmd = (int)cmdControl.cmdUser;
            c.ot_type = csiAfflussoDeflusso.objType;
            c.title = "Afflussi-Deflussi";
            c.icon = 250;
            c.bDataEditView = true; // gestisce direttamente
            Commands.Add(c.title, c);

            return Commands;
        }

        public override bool recalc(string name)
        {
            calcAree();
            double dt = 1.0;
            // Step count from durations in minutes: Tp = 30 and Tc = 12.5 give Truncate(42.5) + 1
            // = 43 steps, covering t = 0 to 42.
            double Gif_max = Math.Truncate(Tp + Tc) + 1;

            Bacini Bac = new Bacini();
            Bac.setLeggePioggia(a, n);
            // Tc, Tp and dt are in minutes and are divided by 60 before being passed to Bacini,
            // and the time arguments in the loop are divided the same way.
            Bac.setArea(Stot, Phi, Tc / 60.0);
            Bac.setDurata((Tp) / 60.0, (dt) / 60.0);

            // Qu is divided by 1000 for the per-step volumes and multiplied back when stored. As a
            // result, the stored Qu equals calcQu() + Qinfil, matching the other invariance
            // objects.
            double Qu = calcQu() / 1000.0 + Qinfil / 1000.0;
            setVar("Qu", Qu * 1000);


            double Vu_sum_dt = 0;
            double Q2_sum_dt = 0;
            bool bVuoto = false;

            double Vinv_max = 0;

            // Rows from any earlier run are removed first; without this, each recalc would append
            // a fresh hydrograph after the old one.
            component.clearData(csiAfflussoDeflusso.objType);

            for (int count = 1; count <= Gif_max; count++)
            {
                // The first step is t = 0, so the last step is Gif_max - 1 minutes.
                double t = (count - 1) * dt;

                double m = Bac.ietogrammaChicago(t / 60.0);

                double Q2 = Bac.idrogrammaQ(t / 60.0);

                // Outflow Q2x follows the inflow until the inflow first exceeds Qu, and from then
                // on it is capped at Qu.
                double Q2x = Q2;
                if (Q2x > Qu)
                {
                    Q2x = Qu;
                    bVuoto = true;
                }

                // bVuoto latches: after the first overflow, every later step releases exactly Qu,
                // even once the inflow has fallen below it.
                if (bVuoto)
                {
                    Q2x = Qu;
                }

                // Each step counts as dt * 60 = 60 seconds of flow when turning a discharge into a
                // volume.
                Vu_sum_dt = Vu_sum_dt + Q2 * dt * 60.0;
                Q2_sum_dt = Q2_sum_dt + Q2x * dt * 60.0;

                double Vu_sum_dt_old = Vu_sum_dt;
                double Q2_sum_dt_old = Q2_sum_dt;

                // Example with Qu = 0.05 and inflows 0.03, 0.08, 0.04. The stored gap is 0 after
                // the first step and 6.6 - 4.8 = 1.8 after the second. After the third it is 9 -
                // 7.8 = 1.2, because the latch keeps the outflow at 0.05, so Vinv_max ends at 1.8.
                if (Vu_sum_dt_old - Q2_sum_dt_old > Vinv_max) Vinv_max = Vu_sum_dt_old - Q2_sum_dt_old;

                // These flags are static and shared by every csiAfflussoDeflusso row. They are
                // reset before each add so that settings left by another calculation, such as the
                // trench one, which sets bInfiltrazione to true, do not carry over.
                csiAfflussoDeflusso.bInfiltrazione = false;
                csiAfflussoDeflusso.bUscita = false;
                csiAfflussoDeflusso.add(component, t * 60, m, m * Phi, t / 60, Q2, Q2x, Q2 * dt * 60, Q2x * dt * 60, Vu_sum_dt_old, Q2_sum_dt_old);
            }
            setVar("Vmax_inv", Vinv_max);
            // The emptying time to is computed only for a positive Qu; otherwise it is set to 0 so
            // the division never runs.
            if (Qu > 0)
                setVar("to", Vol / (Qu * 3600.0 / 1000.0));
            else
                setVar("to", 0);

            return true;
        }

        /// <summary>
        /// Mean concentration time in minutes. It is added to Tp to size the simulation and is
        /// passed to Bacini in hours.
        /// </summary>
        [SdMAttribute(uSdM.min, uSdM.min)]
        [DisplayName("Tempo di corrivazione medio")]
        [Description("Tempo di corrivazione medio")]
        [Category("A) Bacino")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Tc
        {
            get
            {
                return getVarD("Tc");
            }

            set
            {
                setVar("Tc", value);
            }
        }

        /// <summary>
        /// Largest stored volume found by the last recalc; it has no setter and changes only when
        /// recalc runs.
        /// </summary>
        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume max invasato")]
        [Description("Volume max invasato")]
        [Category("P) Progetto")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vmax_inv
        {
            get
            {
                return getVarD("Vmax_inv");
            }
        }

        /// <summary>
        /// Rain duration in minutes; together with Tc it sets how many steps recalc runs.
        /// </summary>
        [SdMAttribute(uSdM.min, uSdM.min)]
        [DisplayName("Durata di pioggia")]
        [Description("Durata della pioggia")]
        [Category("P) Progetto")]
        public double Tp
        {
            get
            {
                return getVarD("Tp");
            }

            set
            {
                setVar("Tp", value);
            }
        }
    }
    #endregion

    #region csiInvarianzaProceduraDettagliataLombardia
    public class csiInvarianzaProceduraDettagliataLombardia : csiProgettoInvarianzaLombardiaPiogge
    {
        public csiInvarianzaProceduraDettagliataLombardia(csiComponent component)
            : base(component, 0)
        {
        }

        public csiInvarianzaProceduraDettagliataLombardia(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public csiInvarianzaProceduraDettagliataLombardia(csiComponent component, int index, bool bInit)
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
            return "InvarianzaProceduraDettagliataLombardia";
        }

        public override int csiType()
        {
            return 610;
        }

        public override int getIcon(int mode)
        {
            return 250;
        }

        /// <summary>
        /// Restitituisce i comandi accettati
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> Commands = new Dictionary<string, csiActionCommand>();
            csiActionCommand c = null;

            c = new csiActionCommand(component, this);
            c.cmd = (int)cmdControl.cmdUser;
            c.ot_type = csiAfflussoDeflusso.objType;
            c.title = "Afflussi-Deflussi";
            c.icon = 250;
            c.bDataEditView = true; // gestisce direttamente
            Commands.Add(c.title, c);

            return Commands;
        }

        public override bool recalc(string name)
        {
            base.recalc(name);

            // The guard keeps GEV_K and Tr away from zero in the wT formula. When it fails, aT
            // keeps its previous value and is still used as the rain coefficient below.
            if (GEV_K != 0 && Tr != 0)
            {
                double wT = GEV_eps + GEV_alfa / GEV_K * (1 - Math.Pow(Math.Log(Tr / (Tr - 1)), GEV_K));
                setVar("wT", wT);
                setVar("aT", wT * a1);
            }

            double dt = 1.0;
            // The step count uses the concentration time from inv, since this class has no Tc of
            // its own.
            double Gif_max = Math.Truncate(Tp + inv.Tc) + 1;

            Bacini Bac = new Bacini();
            Bac.setLeggePioggia(aT, n);
            Bac.setArea(inv.Stot, inv.Phi, inv.Tc / 60.0);
            Bac.setDurata((Tp) / 60.0, (dt) / 60.0);

            double Qu = calcQu() / 1000.0 + Qinfil / 1000.0;
            setVar("Qu", Qu * 1000);

            double Vu_sum_dt = 0;
            double Q2_sum_dt = 0;
            bool bVuoto = false;

            double Vinv_max = 0;

            component.clearData(csiAfflussoDeflusso.objType);

            for (int count = 1; count <= Gif_max; count++)
            {
                double t = (count - 1) * dt;

                double m = Bac.ietogrammaChicago(t / 60.0);

                double Q2 = Bac.idrogrammaQ(t / 60.0);

                double Q2x = Q2;
                if (Q2x > Qu)
                {
                    Q2x = Qu;
                    bVuoto = true;
                }

                if (bVuoto)
                {
                    Q2x = Qu;
                }

                Vu_sum_dt = Vu_sum_dt + Q2 * dt * 60.0;
                Q2_sum_dt = Q2_sum_dt + Q2x * dt * 60.0;

                double Vu_sum_dt_old = Vu_sum_dt;
                double Q2_sum_dt_old = Q2_sum_dt;

                if (Vu_sum_dt_old - Q2_sum_dt_old > Vinv_max) Vinv_max = Vu_sum_dt_old - Q2_sum_dt_old;

                csiAfflussoDeflusso.bInfiltrazione = false;
                csiAfflussoDeflusso.bUscita = false;
                // Unlike the plain variant, which passes t / 60 in this position, this call passes
                // 0.
                csiAfflussoDeflusso.add(component, t * 60, m, m * inv.Phi, 0, Q2, Q2x, Q2 * dt * 60, Q2x * dt * 60, Vu_sum_dt_old, Q2_sum_dt_old);
            }

            setVar("Vmax_inv", Vinv_max);
            if (Qu > 0)
                setVar("to", Vol / (Qu * 3600.0 / 1000.0));
            else
                setVar("to", 0);
            // A fixed 48 is stored as to_max after every recalc.
            setVar("to_max", 48);
            return true;
        }

        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume max invasato")]
        [Description("Volume max invasato")]
        [Category("P) Progetto")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vmax_inv
        {
            get
            {
                return getVarD("Vmax_inv");
            }
        }

        [SdMAttribute(uSdM.min, uSdM.min)]
        [DisplayName("Durata di pioggia")]
        [Description("Durata della pioggia")]
        [Category("P) Progetto")]
        public double Tp
        {
            get
            {
                return getVarD("Tp");
            }

            set
            {
                setVar("Tp", value);
            }
        }
    }
    #endregion
}
