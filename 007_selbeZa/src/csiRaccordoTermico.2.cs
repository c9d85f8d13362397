/*
 * Models a fitting in the radiant-panel circuit that sums hydraulic and thermal quantities over
 * the panel pipes attached to it. getTipoDiramazione fixes the branch type to panel piping, and
 * the sign of dir picks the pipes leaving the fitting (Origine) or those arriving at it
 * (Recapito). getImpiantoNext and getImpiantoPrevious walk the circuit through the return and
 * supply pipes.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public class csiRaccordoTermico : csiFlowFitting
    {
        /// <summary>
        /// Static fallback temperature shared by all fittings, written into any branch whose T is
        /// still 0 before its flow is summed.
        /// </summary>
        public static double _temperatura = 0;

        public csiRaccordoTermico(csiComponent component) : base(component) { }
        public csiRaccordoTermico(csiComponent component, int index) : base(component, index) { init(); }
        public csiRaccordoTermico(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }
        public override void init() { base.init(); }

        public override void setDefault() { base.setDefault();}

        public override string objectName() { return "RaccordoTermico"; }
        public override string objectListName() { return "RaccordiTermico"; }
        public override int csiType() { return (int)csiNType.n_FittingRaccordo; }
        public override int getIcon(int mode) { return (int)csiNIcon.i_FittingRaccordo; }

        public override string[] getHideProperties()
        {
            List<string> v = new List<string>(base.getHideProperties());
            // Tipo and Tipologia are always hidden.
            v.Add("Tipo"); v.Add("Tipologia");
            return v.ToArray();
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;Tipologia;Stile";
            }
            return ac;
        }

        public int getTipoDiramazione()
        {
            return (int)csiNType.n_PannelloRadiantePiping;
        }

        public override double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            csiObject[] vS = null;
            double velocity = 0;
            double perdite = 0f;
            double GRistemata = 0f;
            double tot = 0f;
            if (Name.Equals("G"))
            {
                
                // A dir of 0 or more selects branches starting here, and a negative dir selects
                // branches ending here. Each branch is cast to ICsiElementoImpianto, which throws
                // if an object is not one.
                if (dir >= 0)
                    vS = this.component.getObjects(getTipoDiramazione(), "Origine", getLinkName());
                else
                    vS = this.component.getObjects(getTipoDiramazione(), "Recapito", getLinkName());
                if (!Object.Equals(vS, null))
                {
                    foreach (csiObject vO in vS)
                    {
                        // Only a G request fills a missing temperature, and it changes the branch
                        // object itself, so later reads of T on that branch see _temperatura.
                        if (vO.getVarD("T") == 0) vO.setVarD("T", _temperatura);
                        GRistemata += ((ICsiElementoImpianto)vO).getImpiantoProperty(Name, dir, end);
                    }
                }
                return GRistemata;
            }
            else if (Name.Equals("Q"))
            {
                
                // Q and Hct are plain sums over the same branch selection, and no branches give 0.
                if (dir >= 0)
                    vS = this.component.getObjects(getTipoDiramazione(), "Origine", getLinkName());
                else
                    vS = this.component.getObjects(getTipoDiramazione(), "Recapito", getLinkName());
                if (!Object.Equals(vS, null))
                {
                    foreach (csiObject vO in vS)
                        tot += ((ICsiElementoImpianto)vO).getImpiantoProperty(Name, dir, end);
                }
                return tot;
            }
            else if (Name.Equals("Hct"))
            {
                
                if (dir >= 0)
                    vS = this.component.getObjects(getTipoDiramazione(), "Origine", getLinkName());
                else
                    vS = this.component.getObjects(getTipoDiramazione(), "Recapito", getLinkName());
                if (!Object.Equals(vS, null))
                {
                    foreach (csiObject vO in vS)
                        tot += ((ICsiElementoImpianto)vO).getImpiantoProperty(Name, dir, end);
                }
                return tot;
            }
            else
            {
                // Any other property name returns 0.
                if (velocity > 0)
                    component.addLog(getLinkName() + ": " + velocity.ToString("0.##"), (int)csiSeverity.sim_sev_debug);
                return velocity;
            }
        }

        public override ICsiElementoImpianto getImpiantoNext()
        {
            // The next element is the panel pipe starting here whose Tipo is "ritorno".
            return (ICsiElementoImpianto)this.component.getObject(getTipoDiramazione(), "Origine", this.getLinkName(), "Tipo", "ritorno");
        }

        public override ICsiElementoImpianto getImpiantoPrevious()
        {
            // The previous element is the panel pipe ending here whose Tipo is "mandata".
            return (ICsiElementoImpianto)this.component.getObject(getTipoDiramazione(), "Recapito", this.getLinkName(), "Tipo", "mandata");
        }
    }
}
