/*
 * Draws an element as a closed outline made from its stored coordinates, placed under the
 * territorio object, which supplies its reference position. A new element starts a DRAWNEWOBJECT
 * command on the view, using the index-0 object of this type as the template. draw manages the
 * layer, records whether the view's draw object has this same type, and in plan or profile views
 * draws references and the outline. getShape2D reads that recorded flag to pick a filled or empty
 * outline.
 */
using System;
using System.Linq;
using Google.Maps;
using selbeZa;
using static selbeZa.csiObject;

namespace selbeZa
{
    public class csiPiscina : csiElement
    {
        /// <summary>
        /// Set by init. getRif(x, y) reloads it through getTerritorio when it is null; getRif()
        /// does not.
        /// </summary>
        public csiTerritorio territorio;
        /// <summary>
        /// Written by draw and read by getShape2D, so a shape built outside draw uses the value
        /// from the last draw call.
        /// </summary>
        bool bDrawAsSame;

        /// <summary>
        /// This constructor skips init, so territorio stays null until init runs.
        /// </summary>
        public csiPiscina(csiComponent component) : base(component) { }
        public csiPiscina(csiComponent component, int index) : base(component, index) { init(); }
        public csiPiscina(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }

        public override void init()
        {
            base.init();
            territorio = (csiTerritorio)component.getObject(csiTerritorio.csiClass, 1);
        }

        public override string objectName() { return "Piscina"; }
        public override int csiType() { return (int)element.type.piscina; }
        public override int getIcon(int mode) { return 1187; }

        public override int csiParent() { return (int)element.type.territorio; }
        public override string[] csiParentRelation() {
            return new string[] { "$ID", "1" };
        }

        public override csiRifInfo getRif()
        {
            return territorio.getChildRif();
        }
        public override csiRifInfo getRif(double x, double y)
        {
            if (object.Equals(territorio, null))
                territorio = (csiTerritorio)component.getTerritorio();
            return territorio.getChildRif(x, y);
        }

        /// <summary>
        /// The index-0 object of this type gets a data row and defaults before switchCommand. The
        /// method returns true only when switchCommand returns null.
        /// </summary>
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            new csiObjectLink((req.view as IEdsCADView).getCsiObject());

	        csiActionCommand pCmd=new csiActionCommand();
	        pCmd.cmd=ecmd.DRAWNEWOBJECT;
            pCmd.filter="pr";
			pCmd.target=req.view;
			pCmd.csiObj=component.getObject(csiType(),0);
			pCmd.csiObj.createDataRow();
			pCmd.csiObj.setDefault();
            pCmd.ot_type = csiType();
            pCmd.component = component;
	        if(!object.Equals(component.switchCommand(req.view,pCmd),null))
		        return false;
	        return true;
        }

	    /// <summary>
	    /// Coordinates are always read from slot 0, whatever the draw mode. The method returns null
	    /// when there are no coordinates or no tipologia.
	    /// </summary>
	    public override csiShape2D getShape2D(csiDrawMode mode,csiRifInfo rif)
	    {
            coords = loadCoords(0);
            if (object.Equals(coords, null))
                return null;
            if (object.Equals(getTipologia(), null))
                return null;

            csiShape2D pShape = new csiShape2D(this);
            pShape.setTooltip(getTooltip(mode));
            pShape.setLink(csiType(), ID);
            pShape.color = csiColor.black;
	        point3D[] pLine=new point3D[coords.Length];
            for (int j = 1; j <= pLine.Length; j++)
            {
		        pLine[j-1]=new point3D(coords[j-1].x,coords[j-1].y,coords[j-1].z);
	        }
	        // The points are walked in reverse so that pLine[0] is shifted last. Every other point
	        // is first offset by the original first point. For example, (10,5),(14,5),(14,9)
	        // becomes (0,0),(4,0),(4,4). z is left unchanged.
	        foreach(point3D p in pLine.Reverse<point3D>())
            {
		        p.x-=pLine[0].x;
		        p.y-=pLine[0].y;
	        }
	        // A solid fill is used only in high quality when the view's draw object is not of this
	        // type; otherwise the outline is empty.
	        if(mode.qualitymode==enums.qualita.alta && !bDrawAsSame)
            {
		        String pTy="SOLIDO";
                pShape.setPolyline(pTy, csiColor.black, pLine, true, 0.0, "");
	        }
            else
            {
                pShape.setPolyline("VUOTO", csiColor.black, pLine, true, 0.0, "");
	        }
            // The origin-relative outline is moved to the reference point plus this element's X
            // and Y.
            if (!object.Equals(rif, null))
                pShape.translate(rif.x + X, rif.y + Y);
            return pShape;
        }

	    /// <summary>
	    /// A disabled element draws nothing. Otherwise the object-named layer is made current, and
	    /// the previous layer is restored at the end.
	    /// </summary>
	    public override void draw(csiDrawMode mode)
	    {
            if (Disabilitato)
                return;

            bDrawAsSame = component.getDrawObject(mode.view).csiType() == csiType();
	        mode.view.addLayer(objectName(),csiColor.foreground,0,true);
	        string pOldLayer=mode.view.changeLayer(objectName());
            if (mode.viewmode == enums.piano_dim.dim_piano || mode.viewmode == enums.piano_dim.dim_profilo)
            {                
                if (bDrawAsSame)
                {
                    //------- elementi di riferimento (quote e callout) --------//
                    component.drawReferences(mode, getLink());
                }

                if (mode.bShowContainer)
                {
                    if (!mode.bOnlyModified)
                    {
                        drawContainer(mode);
                    }
                    else if (mode.bOnlyModified && UpdateDraw)
                    {
                        mode.view.removeLink(csiType(), ID);
                        drawContainer(mode);
                    }
                }
            }
	        mode.view.changeLayer(pOldLayer);
        }

	    public void drawContainer(csiDrawMode mode)
	    {
            csiObject csiDrawing=component.getDrawObject(mode.view);

            // The outline is drawn only in planimetric drawing mode.
            if (mode.drawmode == enums.disegno.disegno_planimetrico)
            {
                csiShape2D pShape = getShape2D(mode, getRif(csiDrawing));
                if (!object.Equals(pShape,null))
                {
                    pShape.draw(mode.cadView());
                }
            }
        }
    }
}
