/*
 * Represents a gas tank as a flow terminal with a volume in litres and a Tipo of "GPL" or
 * "Metano". It offers GPL creation by default and Metano as an alternative; onBeforeGraphCreate
 * sets Tipo and the style "Serbatoio" from the creation query. getCheck requires a non-zero Volume
 * in verify mode. The plant-interface members return a fixed zero, nulls or the base point.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiSerbatoioGas : csiFlowTerminal
    {
        public const string catGeometria = "G) Geometria";

        public csiSerbatoioGas(csiComponent component) : base(component) {
        }
        public csiSerbatoioGas(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiSerbatoioGas(csiComponent component, int index, bool bInit) : base(component, index)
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
            // These two strings are also the Tipo values written by onBeforeGraphCreate.
            _ListofTipo = new string[] { "GPL", "Metano" };
        }
        
        public override string objectName()
        {
            return "SerbatoioGas";
	    }
        public override string objectListName()
        {
            return "SerbatoiGas";
	    }
        
        public override int csiType()
        {
            return (int)csiType_v4.Gas_Serbatoio;
	    }
        
        public override string getLinkName()
        {
	        return "SerbatoioGas." + Nome;
	    }

        public override int getIcon(int mode)
        {
            return 1263;
        }

        public override string[] getHideProperties()
        {
	        List<string> props = new List<string>( base.getHideProperties());
		    props.AddRange(new string[]{ "rotX","rotY","Tipologia" });
            return (props.ToArray());
        }
        
        public override string getTooltip(csiDrawMode mode)
        {
	        string retVal = objectName() + "." + Nome;
	        // The Z suffix is added only in the elevation view.
	        if ( mode.drawmode == (int)csiDrawMode.viewtype.vt_elevazione )
				retVal += " (Z=" + getZ(mode.drawmode).ToString("0.##") + " m)";
	        // Assumes getTipologia returns an object; Nome and Descrizione are read from two
	        // separate calls.
	        retVal += "\r\n" + getTipologia().Nome +" (" + getTipologia().Descrizione + ")";
	        return retVal;
	    }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
	        csiSerbatoioGas item = (csiSerbatoioGas)csiObj;
	    }
        
        /// <summary>
        /// In insert mode a duplicate name fails; a unique name falls through to the empty-name
        /// test. In verify mode a zero Volume fails, otherwise the base check decides. Any other
        /// mode only requires a non-empty Nome.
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
                if (Volume == 0 )
		            return csiCheck.getFalse("Volume nullo");
	            return base.getCheck(mode);
            }
	        if (Nome.Equals(""))
	            return csiCheck.getFalse("Nome non assegnato");
	        return csiCheck.getTrue();
	    }
        
        public override string getNewObjectName()
        {
	        return "Crea serbatoio GPL";
	    }
        public override string[] getNewObjectList(int drawmode)
        {
	        return new string[]{"Crea serbatoio Metano"};
	    }
        public override void onBeforeGraphCreate(csiNewObjectRequest req)
        {
            if (req.ac.csiObj != null)
	        {
	            // An empty query or one containing "GPL" gives GPL; if a query contains both
	            // words, GPL wins. A query with neither word leaves Tipo and Stile unset. The
	            // match is case-sensitive.
	            if ( req.query.Equals("") || req.query.Contains("GPL") )
	            {
	                req.ac.csiObj.setVar("Tipo","GPL");
	                req.ac.csiObj.setVar("Stile","Serbatoio");
                }
	            else if ( req.query.Equals("") || req.query.Contains("Metano") )
	            {
	                req.ac.csiObj.setVar("Tipo","Metano");
	                req.ac.csiObj.setVar("Stile","Serbatoio");
	            }
	        }
	    }

        /// <summary>
        /// Returns 0 for every property name, direction and end.
        /// </summary>
        public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            return 0;
        }
        public point3D getImpiantoPoint()
        {
            return getBasePoint();
        }
        public virtual ICsiElementoImpianto getImpiantoNext()
        {
            return null;
        }
        public virtual ICsiElementoImpianto getImpiantoPrevious()
        {
            return null;
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
	        // In mode 0 the grid shows only name and volume.
	        if (ac.cmd == (int)cmdToControler.request_grid && ac.mode == 0)
	            ac.columns = "Nome;Volume";
	        return ac;
	    }

        [SdMAttribute(uSdM.litri, uSdM.litri)]
        [Description("Volume del serbatoio")]
        [Category(catGeometria)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Volume { get { return getVarD("Volume"); } set { setVar("Volume", value); } }
    }
}
