using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// A gas tank. Tipo is "GPL" or "Metano", and Volume is in litres.
    /// </summary>
    public class zenlelixSerbatoioGas : zenlelixFlowTerminal
    {
        public const string catGeometria = "G) Geometria";

        public zenlelixSerbatoioGas(zenlelixComponent component) : base(component) {
        }
        public zenlelixSerbatoioGas(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }
        public zenlelixSerbatoioGas(zenlelixComponent component, int index, bool bInit) : base(component, index)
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
        
        public override int zenlelixType()
        {
            return (int)zenlelixType_v4.Gas_Serbatoio;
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
        
        /// <summary>
        /// Z is added only in elevation view. getTipologia() is called twice, once for the name and
        /// once for the description.
        /// </summary>
        public override string getTooltip(zenlelixDrawMode mode)
        {
	        string retVal = objectName() + "." + Nome;
	        if ( mode.drawmode == (int)zenlelixDrawMode.viewtype.vt_elevazione )
				retVal += " (Z=" + getZ(mode.drawmode).ToString("0.##") + " m)";
	        retVal += "\r\n" + getTipologia().Nome +" (" + getTipologia().Descrizione + ")";
	        return retVal;
	    }

        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
	        zenlelixSerbatoioGas item = (zenlelixSerbatoioGas)zenlelixObj;
	    }
        
        /// <summary>
        /// On insert, a name already in use is rejected. On verify, a zero Volume is rejected
        /// before the base checks run, and the empty-name test is skipped. Every other mode reaches
        /// only the name test.
        /// </summary>
        public override zenlelixCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert)
            {
                if (component.getDataCount(zenlelixType(), "Nome", Nome) > 0)
                    return zenlelixCheck.getFalse("Nome già utilizzato");
            }
	        if ( mode == checkMode.verify )
	        {
                if (Volume == 0 )
		            return zenlelixCheck.getFalse("Volume nullo");
	            return base.getCheck(mode);
            }
	        if (Nome.Equals(""))
	            return zenlelixCheck.getFalse("Nome non assegnato");
	        return zenlelixCheck.getTrue();
	    }
        
        public override string getNewObjectName()
        {
	        return "Crea serbatoio GPL";
	    }
        public override string[] getNewObjectList(int drawmode)
        {
	        return new string[]{"Crea serbatoio Metano"};
	    }
        /// <summary>
        /// An empty query, or one containing "GPL", gives a GPL tank. A query containing "Metano"
        /// gives a Metano tank. Any other query sets neither Tipo nor Stile. Both menu entries
        /// include one of these case-sensitive words.
        /// </summary>
        public override void onBeforeGraphCreate(zenlelixNewObjectRequest req)
        {
            if (req.ac.zenlelixObj != null)
	        {
	            if ( req.query.Equals("") || req.query.Contains("GPL") )
	            {
	                req.ac.zenlelixObj.setVar("Tipo","GPL");
	                req.ac.zenlelixObj.setVar("Stile","Serbatoio");
                }
	            else if ( req.query.Equals("") || req.query.Contains("Metano") )
	            {
	                req.ac.zenlelixObj.setVar("Tipo","Metano");
	                req.ac.zenlelixObj.setVar("Stile","Serbatoio");
	            }
	        }
	    }

        /// <summary>
        /// For the plant walk, a tank contributes 0 to every property and has no next or previous
        /// element.
        /// </summary>
        public double getImpiantoProperty(string Name, int dir, IZenlelixElementoImpianto end)
        {
            return 0;
        }
        public point3D getImpiantoPoint()
        {
            return getBasePoint();
        }
        public virtual IZenlelixElementoImpianto getImpiantoNext()
        {
            return null;
        }
        public virtual IZenlelixElementoImpianto getImpiantoPrevious()
        {
            return null;
        }
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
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
