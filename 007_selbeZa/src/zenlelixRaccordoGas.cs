/*
 * Represents a gas pipe fitting as a flow fitting with its own type code, icon, names and link
 * name "RaccordoGas."+Nome. It hides Tipo and Tipologia, allows rotation in every view, and limits
 * the grid to name and type. On graphic creation it sets the style "RaccordoT" when the query is
 * empty or contains "raccordo a T". getTipoDiramazione returns the Gas_Diramazione type code.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public class csiRaccordoGas : csiFlowFitting
    {
        public csiRaccordoGas(csiComponent component) : base(component){
        }

        public csiRaccordoGas(csiComponent component, int index): base(component, index)
        {
            init();
        }
        
        public csiRaccordoGas(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }
        
        public override void init()
        {
            base.init();
        }
        
        public override void setDefault()
        {
            base.setDefault();
	        // Generated names have no prefix.
	        Nome = component.getNextName(csiType(), "");
        }

        public override string objectName()
        {
            return "RaccordoGas";
        }
        public override string objectListName()
        {
            return "RaccordiGas";
        }

        public override int csiType()
        {
            return (int)csiType_v4.Gas_Raccordo;
        }
        
        public override int getIcon(int mode)
        {
            return 1217;
        }

        public override string getLinkName()
        {
	        // Branch choice lists collect this string through getLinkName, so it must stay in step
	        // with any Origine or Recapito values already saved.
	        return "RaccordoGas." + Nome;
	    }
        
        public override string getNewObjectName()
        {
	        return "Crea raccordo a T";
	    }
        public override string[] getHideProperties()
        {
	        List<string> props = new List<string>(base.getHideProperties());
		    props.AddRange(new string[]{ "Tipo","Tipologia"});
            return (props.ToArray());
        }
        
        public override bool isRotation(string viewtype)
        {
	        // Rotation is allowed whatever view type is passed.
	        return true;
	    }
           
        public override void onBeforeGraphCreate(csiNewObjectRequest req)
        {
            if (req.ac.csiObj != null)
            {
                // The match is case-sensitive; a query such as "Raccordo a T" leaves the style
                // unset.
                if ( req.query.Equals("") || req.query.Contains("raccordo a T"))
                    req.ac.csiObj.setVar("Stile", "RaccordoT");
            }
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
	        if (ac.cmd == (int)cmdToControler.request_grid && ac.mode == 0)
	            ac.columns = "Nome;Tipologia";
	        return ac;
	    }
        
        
        public int getTipoDiramazione()
        {
            return (int)csiType_v4.Gas_Diramazione;
	    }

    }
}
