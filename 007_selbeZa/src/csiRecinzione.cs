/*
 * Draws a line element from its stored points. New elements start a DRAWNORMAL command, with the
 * default tipologia filled in when none is set. setLocation stores picked points relative to the
 * reference position, and draw reloads them for the current draw mode. getShape2D moves the points
 * to the first point as origin and lays the "recinzione.dwg" block along them, with the width
 * taken from the tipologia.
 */
using System;
using System.Linq;
using static selbeZa.csiObject;

namespace selbeZa
{
    public class csiRecinzione : csiElement
    {
        public csiRecinzione(csiComponent component) : base(component) { }
        public csiRecinzione(csiComponent component, int index) : base(component, index) { init(); }
        public csiRecinzione(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }

        public override string objectName() { return "Recinzione"; }
        public override int csiType() { return (int)element.type.recinzione; }
        public override int getIcon(int mode) { return 1185; }

        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
	        csiActionCommand pCmd=new csiActionCommand();
	        pCmd.cmd=ecmd.DRAWNORMAL;
			pCmd.target=req.view;
			pCmd.csiObj=component.getObject(csiType(),0);
			pCmd.csiObj.createDataRow();
			pCmd.csiObj.setDefault();

			// Both "(non assegnato)" and "0" count as having no tipologia. If no default tipologia
			// exists, the value is left unchanged.
			if(pCmd.csiObj.getVarS("Tipologia").Equals("(non assegnato)") || pCmd.csiObj.getVarS("Tipologia").Equals("0"))
			{
				csiTipologia pTip=component.getDefaultTipologia(csiType());
				string pOldTip="";
				if(!object.Equals(pTip,null))
				{
					pOldTip=pTip.Nome;
					pCmd.csiObj.setVar("Tipologia",pOldTip);
				}
			}
            pCmd.ot_type = csiType();
            pCmd.component = component;
            if (!object.Equals(component.switchCommand(req.view, pCmd), null))
                return false;
	        return true;
        }

        /// <summary>
        /// Inside this method X, Y and Z are the parameter arrays. Y, and Z when present, need at
        /// least X.Length entries. For example, reference (100,50,0) and point (105,52,3) are
        /// stored as (5,2,3). Without Z, z is set to 0. The points are saved under mode.drawmode,
        /// the same slot draw reads from, and the method always returns true.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
        {
            csiRifInfo pRif = getRif();
            coords = new point3D[X.Length];
            if (!object.Equals(Z,null))
            {
                for (int j = 1; j <= X.Length; j++)
                {
                    coords[j - 1] = new point3D(X[j-1] - pRif.x, Y[j-1] - pRif.y, Z[j-1] - pRif.z);
                }
                saveCoords(mode.drawmode, coords);
            }
            else
            {
                for (int j = 1; j <= X.Length; j++)
                {
                    coords[j - 1] = new point3D(X[j-1] - pRif.x, Y[j-1] - pRif.y, 0);
                }
                saveCoords(mode.drawmode, coords);
            }
            return true;
        }

	    /// <summary>
	    /// Uses the coords field as last loaded by draw; it does not reload it. The method returns
	    /// null without a tipologia.
	    /// </summary>
	    public override csiShape2D getShape2D(csiDrawMode drawmode,csiRifInfo rif)
	    {	
            csiTipologia pType=getTipologia();
            if (object.Equals(pType,null))
            {
                return null;
            }
            // The width is taken from the tipologia's 2D shape in centimetres.
            double width = pType.Forma2D.getLarghezza(uSdM_L.cm);
            string filename = "recinzione.dwg";
            csiShape2D pShape = new csiShape2D(this);
            pShape.setTooltip(getTooltip(drawmode));
            pShape.setLink(csiType(), ID);
            pShape.color = csiColor.black;

            point3D[] pLine = new point3D[coords.Length];
            for (int j = 1; j <= pLine.Length; j++)
            {
                pLine[j - 1] = new point3D(coords[j - 1].x, coords[j - 1].y, coords[j - 1].z);
            }
            // As in csiPiscina, the reverse walk shifts pLine[0] last, so every point becomes
            // relative to the original first point.
            foreach (point3D p in pLine.Reverse<point3D>())
            {
                p.x -= pLine[0].x;
                p.y -= pLine[0].y;
            }

            if (filename.Equals("(non assegnato)"))
            {
                pShape.setPolyline("SOLIDO", csiColor.black, pLine, false, width, "");
            }
            else
            {
                // The block file is looked up under the component's blocks path.
                pShape.setPolyBlock(component.getBlocksPath() + filename, pLine, width, false);
            }
            if (!object.Equals(rif,null))
                pShape.translate (rif.x + X, rif.y + Y);
            return pShape;	
        }

	    /// <summary>
	    /// Returns before touching any layer when no coordinates are stored for the current draw
	    /// mode.
	    /// </summary>
	    public override void draw(csiDrawMode mode)
	    {
            coords = loadCoords(mode.drawmode);
            if (object.Equals(coords, null))
            {
                return;
            }
            csiObject csiDrawing=component.getDrawObject(mode.view);
            mode.view.addLayer(this.objectName(),csiColor.foreground,0,true);
            string pOldLayer=mode.view.changeLayer(this.objectName());
            
            // The shape is drawn only in planimetric mode, and the previous layer is restored
            // afterwards.
            if (mode.drawmode == enums.disegno.disegno_planimetrico)
            {
                csiShape2D pShape = getShape2D(mode, getRif(csiDrawing));
                if (!object.Equals(pShape,null))
                {
                    pShape.draw(mode.cadView());
                }
            }
	        mode.view.changeLayer(pOldLayer);
        }
    }
}
