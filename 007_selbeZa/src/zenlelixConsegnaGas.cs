/*
 * Represents a gas delivery point as a distribution flow element that carries a delivery pressure
 * H in mbar. It supplies names, an icon, a tooltip and grid columns, and it hides rotation,
 * Tipologia and Tipo. On graphic creation it sets the style to "ConsegnaGas" and defaults H to 20
 * when H is zero. The static add creates an instance, applies defaults, sets the name and X, Y, Z,
 * and registers it with the component. init caches the first Territorio object in the public
 * territorio field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiConsegnaGas : csiDistributionFlowElement
    {
	    /// <summary>
	    /// Set by init from the Territorio object at index 1; it stays null for instances built
	    /// with the single-argument constructor.
	    /// </summary>
	    public csiTerritorio territorio;
	    public csiConsegnaGas(csiComponent component) : base(component){
        }
        public csiConsegnaGas(csiComponent component, int index): base(component, index)
        {
        }
        public csiConsegnaGas(csiComponent component, int index, bool bInit) : base(component, index)
        {
            init();
	    }
        public override void setDefault()
        {
            base.setDefault();
	        // Generated names use the prefix "C".
	        Nome = component.getNextName(csiType(), "C");
        }
        public override void init()
        {
	        base.init();
            territorio = (csiTerritorio)component.getObject((int)csiType_v4.Territorio, 1);
        }
        
        public override string objectName()
        {
	        return "ConsegnaGas";
	    }
        public override string objectListName()
        {
	        return "Consegna Gas";
	    }
        
        public override int getIcon(int mode)
        {
            return 1264;
        }
        
        public override int csiType()
        {
	        return (int)csiType_v4.ConsegnaGas;
	    }

	    
        public override string getTooltip(csiDrawMode mode)
        {
            return "Consegna " + Nome + "\r\nH= " + H.ToString("0.##") + " mbar";
	    }
	    
        public override string[] getHideProperties()
        {
	        List<string> props = new List<string>(base.getHideProperties());
	        props.AddRange(new string[]{ "rotX","rotY", "Tipologia","Tipo"});
	        return (props.ToArray());
	    }

        public override string getNewObjectName()
        {
	        return "Crea consegna";
	    }

        /// <summary>
        /// Adds the offsets of a freshly built reference info to the base point, plus getZ(0) on z;
        /// the point returned by getBasePoint is modified in place.
        /// </summary>
        public override point3D getAbsPoint()
        {
            csiRifInfo rif = new csiRifInfo(0, 0, 0, 1.0, 0);
            point3D p =getBasePoint();
            p.x += rif.x;
            p.y += rif.y;
            p.z += rif.z + getZ(0);
	        return p;
        }
        

        /// <summary>
        /// The base point is simply the element's point 0.
        /// </summary>
        public override point3D getBasePoint()
        {
            return getPoint(0);
        }
        
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
	        if (ac.cmd == (int)cmdToControler.request_grid && ac.mode == 0)
	            ac.columns = "Nome;Tipologia;Stile";
	        return ac;
	    }

        public override void onBeforeGraphCreate(csiNewObjectRequest req)
        {
	        if (req.ac.csiObj != null)
	        {
	            req.ac.csiObj.setVar("Stile","ConsegnaGas");
	            // H defaults to 20 only when it is exactly zero, so a pressure set earlier is
	            // kept.
	            if ( H == 0)
		            H = 20;
	        }
	    }
	    
        public static csiConsegnaGas add(csiComponent component, string Nome, double x, double y, double z)
        {
	        // The index-0 constructor runs init. The Nome argument replaces the generated name
	        // only when it is non-empty; passing null would throw on Equals.
	        csiConsegnaGas item = new csiConsegnaGas(component, 0);
            item.createDataRow();
            item.setDefault();
	        if (!Nome.Equals(""))
	            item.Nome = Nome;
            item.setVar("X", x);
            item.setVar("Y", y);
            item.setVar("Z", z);
	        component.addNewObject(item);
	        return item;
	    }
                
        [SdMAttribute(uSdM.mbar, uSdM.mbar)]
        [Description("Pressione di consegna")]
        [Category("D) Calcolo")]
        public double H { get { return getVarD("H"); } set { setVar("H", value); } }

    }
}
