/*
 * Represents a fitting in the thermal plant network. It joins branch objects of the type returned
 * by getTipoDiramazione, matched on their Origine or Recapito fields against this fitting's link
 * name. getImpiantoProperty sums a quantity over the connected branches. getImpiantoNext and
 * getImpiantoPrevious pick the return branch leaving the fitting and the supply branch arriving at
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    public class csiRaccordoTermico:csiFlowFitting
    {
        /// <summary>
        /// Static and shared by all fittings. During a "G" query it is written into each connected
        /// branch whose T is still 0.
        /// </summary>
        public static Double _temperatura = 0;
        public csiRaccordoTermico(csiComponent component)
            :base(component)
        {
        }
        public csiRaccordoTermico(csiComponent component, int index)
            :base(component,index)
        {
            init();
        }
        public csiRaccordoTermico(csiComponent component, int index,bool bInit)
            :base(component,index)
        {
            if(bInit)
            {
                init();
            }
        }

        public override void init()
        {
            base.init();
        }
        
        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return ("RaccordoTermico");
        }
        public override string objectListName()
        {
            return ("RaccordiTermico");
        }

        public override int csiType()
        {
            return (551);
        }
        public override int getIcon(int mode)
        {
            return (1217);
        }
        // * proprietà
        public override string[] getHideProperties()
        {
            // Tipo and Tipologia are hidden for fittings.
            List<string> ls = new List<string>(base.getHideProperties());
            ls.Add("Tipo");
            ls.Add("Tipologia");
            return ls.ToArray<string>();
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd==1 && ac.mode==0) {
                ac.columns = "Nome;Tipologia;Stile";
            }
            return ac;
        }
        public int getTipoDiramazione()
        {
            return (549);
        }
        public override double getImpiantoProperty(string Name,int dir,ICsiElementoImpianto end)
        {
            csiObject[] dirs = null;
            double res = 0;
            double G = 0;
            double T = 0;
            double Q = 0;
            double Hct = 0;
            if (Name.Equals("G") )
            {
                // A dir of 0 or above sums the branches leaving the fitting (Origine), a negative
                // dir those arriving (Recapito). Two leaving branches reporting 100 and 150 give
                // 250.
                if (dir >= 0) dirs = component.getObjects(this.getTipoDiramazione(), "Origine", this.getLinkName());
                else dirs = component.getObjects(this.getTipoDiramazione(), "Recapito", this.getLinkName());
                if (!Object.Equals(dirs, null))
                {
                    foreach (csiObject d in dirs)
                    {
                        T = d.getVarD("T");
                        // Only a zero temperature is replaced, so branches with their own T keep
                        // it.
                        if (T==0) d.setVarD("T", _temperatura);
                        G += ((ICsiElementoImpianto)d).getImpiantoProperty(Name, dir, end);
                    }
                }
                return G;
            }
            if (Name.Equals("Q"))
            {
                if (dir >= 0) dirs = component.getObjects(this.getTipoDiramazione(), "Origine", this.getLinkName());
                else dirs = component.getObjects(this.getTipoDiramazione(), "Recapito", this.getLinkName());
                if (!Object.Equals(dirs, null))
                {
                    foreach (csiObject d in dirs)
                    {
                        Q += ((ICsiElementoImpianto)d).getImpiantoProperty(Name, dir, end);
                    }
                }
                return Q;

            }
            // Hct sums over the branches whose Origine is this fitting, for either dir.
            if (Name.Equals("Hct"))
            {
                if (dir >= 0) dirs = component.getObjects(this.getTipoDiramazione(), "Origine", this.getLinkName());
                else dirs = component.getObjects(this.getTipoDiramazione(), "Origine", this.getLinkName());
                if (!Object.Equals(dirs, null))
                {
                    foreach (csiObject d in dirs)
                    {
                        Hct += ((ICsiElementoImpianto)d).getImpiantoProperty(Name, dir, end);
                    }
                }
                return Hct;
            }
            // Any other name returns 0.
            return res;
        }


        public override ICsiElementoImpianto getImpiantoNext()
        {
            // Next is the branch leaving here with Tipo "ritorno"; previous is the branch arriving
            // here with Tipo "mandata".
            return (ICsiElementoImpianto)component.getObject(this.getTipoDiramazione(), "Origine", this.getLinkName(),"Tipo","ritorno");
        }
        public override ICsiElementoImpianto getImpiantoPrevious()
        {
            return (ICsiElementoImpianto)component.getObject(this.getTipoDiramazione(), "Recapito", this.getLinkName(),"Tipo","mandata");
        }
    }
}
