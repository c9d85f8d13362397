/*
 * Represents a gas-using appliance as a flow terminal with a nominal power Qn in kW and a
 * read-only residual pressure Pr. Its Tipo is "Fornello" or "Utenza generica", set from the
 * creation query together with a matching style. getImpiantoProperty reports Qn directly, or
 * converts it to a volumetric flow for "Qv". getCheck requires a non-zero Qn in verify mode.
 * Moving the base point does nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiUtenzaGas : csiFlowTerminal
    {
        public static string _current = "";
        private const string catACS = "C) ACS";
        private const string catElettrico = "E) Alimentazione";
        private const string catGAS = "G) Gas";
        private const string catCalcoloRiscaldamento = "R) Calcolo riscaldamento";

        public csiUtenzaGas(csiComponent component) : base(component) {
        }
        public csiUtenzaGas(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiUtenzaGas(csiComponent component, int index, bool bInit) : base(component, index)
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
            // These two strings are the Tipo values written by onBeforeGraphCreate.
            _ListofTipo = new string[] { "Fornello", "Utenza generica" };
        }
        
        public override string objectName()
        {
            return "UtenzaGas";
	    }
        public override string objectListName()
        {
            return "UtenzeGas";
	    }
        
        public override int csiType()
        {
            return (int)csiType_v4.Gas_UtenzaGas;
	    }
        
        public override string getLinkName()
        {
	        return "UtenzaGas." + Nome;
	    }

        public override int getIcon(int mode)
        {
            return 1296;
        }

        public override string[] getHideProperties()
        {
	        List<string> props = new List<string> ( base.getHideProperties());
            props.AddRange(new string[]{ "rotX","rotY","Tipologia" });
            return (props.ToArray());
        }
        
        public override string getTooltip(csiDrawMode mode)
        {
	        // Tipo appears in brackets after the name, and Z is added only in the elevation view.
	        string retVal = objectName() + "." + Nome + " (" + Tipo + ")";
	        if ( mode.drawmode == (int)csiDrawMode.viewtype.vt_elevazione )
				retVal += " (Z=" + getZ(mode.drawmode).ToString("0.##") + " m)";
	        retVal += "\r\nQn=" + Qn.ToString("0.##") + " kW";
	        return retVal;
	    }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
	        csiUtenzaGas item = (csiUtenzaGas)csiObj;
	    }
        
        /// <summary>
        /// In insert mode a duplicate name fails, then the name must be non-empty. In verify mode a
        /// zero Qn fails, otherwise the base check decides. Other modes only test for an empty
        /// name.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert)
            {
                if (component.getDataCount(csiType(), "Nome", Nome) > 0)
                    return csiCheck.getFalse("Nome già utilizzato");
            }
	        if ( mode == checkMode.verify )
	        {
                if (Qn == 0 )
		            return csiCheck.getFalse("Potenza nominale nulla");
	            return base.getCheck(mode);
            }
	        if (Nome.Equals(""))
	            return csiCheck.getFalse("Nome non assegnato");
	        return csiCheck.getTrue();
	    }
        
        public override string getNewObjectName()
        {
	        return "Crea fornello";
	    }
        public override string[] getNewObjectList(int drawmode)
        {
	        return new string[]{"Crea utenza generica"};
	    }

        /// <summary>
        /// The dir and end arguments are not used; any name other than "Qn" or "Qv" returns 0.
        /// </summary>
        public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            double retVal = 0;
            if (Name.Equals("Qn"))
            {
                retVal = Qn;
	        }
	        else if (Name.Equals("Qv"))
	        {
		        double hi = 38162;
	            // Qn is multiplied by 3600 and divided by hi; for example, Qn = 10 gives 36000 /
	            // 38162 ≈ 0.943.
	            retVal = Qn * 3600.0 / hi;
	        }
            return retVal;
	    }       
        public point3D getImpiantoPoint()
        {
	        return getBasePoint();
	    }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
	        if (ac.cmd == (int)cmdToControler.request_grid && ac.mode == 0)
	            ac.columns = "Nome;Qn";
	        return ac;
	    }

        public override void onBeforeGraphCreate(csiNewObjectRequest req)
        {
            if (req.ac.csiObj != null)
	        {
	            // An empty query or one containing lowercase "fornello" gives a cooker with style
	            // "Fuochi4". Otherwise "utenza generica" selects the generic type, and any other
	            // query sets nothing.
	            if ( req.query.Equals("") || req.query.Contains("fornello") )
	            {
	                req.ac.csiObj.setVar("Tipo","Fornello");
	                req.ac.csiObj.setVar("Stile","Fuochi4");
                }
	            else if ( req.query.Equals("") || req.query.Contains("utenza generica") )
	            {
	                req.ac.csiObj.setVar("Tipo","Utenza generica");
	                req.ac.csiObj.setVar("Stile", "UtenzaGenerica");
	            }
	        }
	    }
        
        /// <summary>
        /// Overridden with an empty body, so moving this element does not update the ends of
        /// connected pipes.
        /// </summary>
        public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {

        }
        
        [SdMAttribute(uSdM.mbar, uSdM.mbar)]
        [DisplayName("Pressione residua")]
        [Description("Pressione residua")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pr { get { return (double) getVarD("Pr"); } }

        [SdMAttribute(uSdM.kW, uSdM.kW)]
        [DisplayName("Potenza termica")]
        [Description("Potenza termica nominale")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qn { get { return (double) getVarD("Qn"); } set { setVar("Qn", value); } }
    }
}
