/*
 * Models a vertical gas riser as a flow segment. It supplies its type code, names, link name,
 * tooltip, grid columns and validation, and it reports itself as vertical and as belonging to any
 * floor object it is asked about. The static addToSchema builds a new riser from the component's
 * PozzettoGas objects: one vertex per pit height, plus one above the last pit and one below the
 * first. When its base point moves, connected Gas_Tubazione ends are updated through
 * updateEstremi. updateDiramazioni redraws every branch whose Origine is this riser's link name as
 * a two-point line. Several plant-interface members return fixed zeros, nulls or the base point.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class zenlelixColonnaMontanteGas : zenlelixFlowSegment
    {
        /// <summary>
        /// Unlike the other two constructors, this one never calls init, so _ListofOrigini stays
        /// unfilled until init is called separately.
        /// </summary>
        public zenlelixColonnaMontanteGas(zenlelixComponent component) : base(component){
        }
        public zenlelixColonnaMontanteGas(zenlelixComponent component, int index): base(component, index)
        {
            init();
        }

        /// <summary>
        /// Passing bInit as false skips init, which leaves the origin choice list unfilled.
        /// </summary>
        public zenlelixColonnaMontanteGas(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }
        public override void init()
        {
            base.init();
            // Fills the origin choice list from the Nome field of the Gas_Pozzetto rows.
            _ListofOrigini = component.fillStringList(_ListofOrigini, (int)zenlelixType_v4.Gas_Pozzetto, "Nome", true);
            if (!Object.Equals(_ListofOrigini, null))
            {
	            // Starts at 2 so that every entry except the first gets the "PozzettoGas." prefix;
	            // for example, {"A","P1","P2"} becomes {"A","PozzettoGas.P1","PozzettoGas.P2"}.
	            for (int i = 2; i <= _ListofOrigini.Length; i++)
                    _ListofOrigini[i-1] = "PozzettoGas." + _ListofOrigini[i-1];
            }
        }

        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(zenlelixType(), "");
        }

        public override string objectName()
        {
            return "ColonnaMontanteGas";
        }
        public override string objectListName()
        {
            return "ColonneMontantiGas";
        }

        public override int zenlelixType()
        {
            return (int)zenlelixType_v4.Gas_Montante;
        }
        
        public override int getIcon(int mode)
        {
            return 1024;
        }
        
        public override string getLinkName()
        {
	        // getOrigine and updateDiramazioni compare other objects' Origine strings against this
	        // exact format, so changing the prefix breaks those links.
	        return "MontanteG." + Nome;
        }
        
        public override string getTooltip(zenlelixDrawMode mode)
        {
            return "Montante " + Nome + "\r\n" + Tipologia + "\r\nOrigine: " + Origine + "\r\nL=" + lunghezza_calc.ToString("0.##") + " m" ;
        }

        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
        }
        /// <summary>
        /// In insert mode a name already counted among risers fails; otherwise it falls through to
        /// the empty-name test. In verify mode Origine must be assigned and must resolve to an
        /// existing pit, and the name is not checked. Any other mode only requires a non-empty
        /// Nome.
        /// </summary>
        public override zenlelixCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert)
            {
                if (component.getDataCount(zenlelixType(), "Nome", Nome) > 0)
                    return zenlelixCheck.getFalse("Nome già utilizzato");
            }
            else if (mode == checkMode.verify)
            {
                if (Origine.Equals("(non assegnato)"))
                    return zenlelixCheck.getFalse("Origine non assegnata");
	            // getOrigine yields null when no Gas_Pozzetto object has a link name equal to
	            // Origine.
	            if (getOrigine() == null)
		            return zenlelixCheck.getFalse("Origine '" + Origine + "' inesistente!");
                return zenlelixCheck.getTrue();
	        }
	        if (Nome.Equals(""))
	            return zenlelixCheck.getFalse("Nome non assegnato");
                return zenlelixCheck.getTrue();
        }
        public override bool isInPiano(zenlelixObject piano)
        {
                return true;
            }
        public override bool IsVertical()
        {
                return true;
        }
        
        public override string[] getHideProperties()
        {
	        List<string> props = new List<string>(base.getHideProperties());
	        props.AddRange(new string[]{ "Recapito","Tipo"});
	        return (props.ToArray());
        }
                
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
	        // Only a grid request in mode 0 gets a custom column set; every other command passes
	        // through unchanged.
	        if (ac.cmd == (int)cmdToControler.request_grid && ac.mode == 0)
	            ac.columns = "Nome;Tipologia;Origine";
	        return ac;
	    }

        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
	        // The returned dictionary is never null, so callers can enumerate it directly.
	        Dictionary<string, zenlelixActionCommand> commands = base.getCommands();
	        if (Object.Equals(commands, null))
	            commands = new Dictionary<string, zenlelixActionCommand> ();
	        return commands;
	    }
	    
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            component.getCommandKey(getCommands(), action);
	        return base.ExecuteAction(sender, action, param1, param2, param3);
	    }

        public double getImpiantoProperty(string Name, int dir, IZenlelixElementoImpianto end)
        {
            return 0.0;
        }
        public virtual IZenlelixElementoImpianto getImpiantoNext()
        {
            return null;
        }
        public virtual IZenlelixElementoImpianto getImpiantoPrevious()
        {
            return null;
        }
        public zenlelixImpianto getImpianto()
        {
            // Takes the Impianto_Gas object at index 1; the loops in this file also count object
            // indices from 1.
            return (zenlelixImpianto)component.getObject((int)zenlelixType_v4.Impianto_Gas, 1);
	    }

        public string getNomePiano()
        {
            return "";
	    }       

        public double getImpiantoProperty(string Name)
        {
            return 0;
        }

        public point3D getImpiantoPoint()
        {
            return getBasePoint();
        }
        /// <summary>
        /// Returns null when the component has no PozzettoGas objects; in that case addNewObject is
        /// never reached and the object is not registered.
        /// </summary>
        public static zenlelixColonnaMontanteGas addToSchema(zenlelixComponent component, string Nome)
        {
            zenlelixColonnaMontanteGas zenlelixObj = (zenlelixColonnaMontanteGas)component.getObject((int)zenlelixType_v4.Gas_Montante, 0);
            zenlelixObj.createDataRow();
            zenlelixObj.setDefault();
	        if (!Nome.Equals(""))
		        zenlelixObj.Nome = Nome;
            // The x coordinate of every vertex is cnt*10, where cnt is the current number of
            // Gas_Montante rows; for example, with 2 rows the riser is drawn at x = 20.
            int cnt = component.getDataCount((int)zenlelixType_v4.Gas_Montante);
            zenlelixObject[] pozzetti = component.getObjects((int)zenlelixType_v4.PozzettoGas);
            if (Object.Equals(pozzetti, null) || pozzetti.Length == 0)
                return null;
	        List<point3D> coords = new List<point3D>();
            // Vertex order is: the last pit's quota_pc + 1, then each pit's quota_pc in array
            // order, then the first pit's quota_pc - 1. With cnt 1 and pits at 0 and 3 this gives
            // (10,4), (10,0), (10,3), (10,-1).
            coords.Add(new point3D(cnt*10, pozzetti[pozzetti.Length-1].getVarD("quota_pc") + 1));
            for (int i=1; i<=pozzetti.Length; i++)
            {
	            double quota_pc = pozzetti[i-1].getVarD("quota_pc");
		        coords.Add(new point3D(cnt*10,quota_pc));
		    }
	        coords.Add(new point3D(cnt*10,pozzetti[0].getVarD("quota_pc") - 1));
	        // The vertices are saved under draw mode 4, and the Tipologia is fixed to "AZ50".
	        zenlelixObj.saveCoords(4, coords.ToArray());
	        zenlelixObj.Tipologia = "AZ50";
	        component.addNewObject(zenlelixObj);
    		return zenlelixObj;
	    }

        public zenlelixPozzettoGas getOrigine()
        {
            return (zenlelixPozzettoGas)component.getElementoByLinkName(new int[] { (int)zenlelixType_v4.Gas_Pozzetto }, Origine);            
	    }

        /// <summary>
        /// Returns true if at least one branch was rewritten, which tells the caller that a redraw
        /// occurred.
        /// </summary>
        public bool updateDiramazioni(zenlelixDrawMode mode)
        {
            point3D P0 = null;
	        point3D P1 = null;
            int typeDiramazioni = (int)zenlelixType_v4.Gas_Diramazione;
	        bool b_update = false;
	        
            // Branch indices run from 1 up to and including the count.
            for (int j = 1; j <= component.getDataCount(typeDiramazioni); j++)
            {
    		    bool bChanged = false;
                zenlelixFlowSegment diram = (zenlelixFlowSegment)component.getObject(typeDiramazioni, j, false);
		        // Coordinates are loaded for the current draw mode before the test, because the
		        // rewrite keeps only the last loaded vertex.
		        diram.loadCoords(mode.drawmode);
                if ( diram.Origine.Equals(getLinkName()) && !Equals(diram.coords, null))
                {
    		        zenlelixRifInfo rif = diram.getRif(this);
                    // P0 is this riser's position in the view minus the branch's reference offset
                    // toward this riser. P1 is the branch's current end vertex, so all
                    // intermediate vertices are dropped.
                    P0 = new point3D(getX(mode.drawmode) - rif.x, getY(mode.drawmode) - rif.y);
                    P1 = new point3D(diram.coords[diram.coords.Length-1].x, diram.coords[diram.coords.Length-1].y);
	 	            bChanged = true;
		        }
                if (bChanged)
                {
                    diram.coords = new point3D[2];
	    	        diram.coords[0] = P0;
	    	        diram.coords[1] = P1;
	                diram.saveCoords(mode.drawmode, diram.coords);
	                // The new two-point geometry is saved first, then expanded and redrawn, so the
	                // redraw uses the stored vertices.
	                zenlelixRappresentazioneMultiLinea.expandVertex(diram);
	                diram.redraw(mode);
	                b_update = true;
		        }
	        }
            return b_update;
	    }

        public override void OnChangeBasePoint(zenlelixDrawMode mode, point3D fromPt, point3D toPt)
        {
	        // UpdateDraw is raised only when updateEstremi reports that a connected tube end
	        // actually moved.
	        if (updateEstremi(component, mode, (int)zenlelixType_v4.Gas_Tubazione, this, fromPt, toPt))
		        UpdateDraw = true;
        }

        /// <summary>
        /// Stores the status of a new zenlelixVerificaIdraulica in "Verifica" and returns that
        /// object.
        /// </summary>
        public override zenlelixVerifica getVerifica(int mode)
        {
            zenlelixVerificaIdraulica v = new zenlelixVerificaIdraulica();
            setVar("Verifica", v.status);
            return v;

        }
        public double calcQi(double quota_pc)
        {
            return 0;
        }
        /// <summary>
        /// Leq is stored in the "Leq" variable as entered; this class has no calc override that
        /// derives it.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza equivalente")]
        [Description("Lunghezza equivalente dei pezzi speciali")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Leq { get { return getVarD("Leq"); } set { setVar("Leq", value); } }

        /// <summary>
        /// Qv is the volumetric flow variable, shown in the "D) Calcolo" category.
        /// </summary>
        [SdMAttribute(uSdM.mc_h, uSdM.mc_h)]
        [Description("Portata volumica")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qv { get { return getVarD("Qv"); } set { setVar("Qv", value); } }
    }
}
