/*
 * Models a manhole-style point element that is either placed freely or attached to a linear
 * transport element, and draws it in plan, 3D, longitudinal profile and GIS views. Attachment is
 * held in two string fields: Link names the host element(s), and LinkPos holds either a
 * progressive prefixed with 'p' or a 1-based vertex number, optionally prefixed with 'v'.
 * Placement, dragging and toolbar actions write these fields through setLocation,
 * OnChangeBasePoint, findElements and prevPos/nextPos. Drawing and height calculation read them
 * back to recompute X, Y, rotation and the profile section. Static fields such as territorio and
 * rif are shared by all instances, are reset by initStatic, and carry state from draw into
 * drawProfilo and getSezione.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Collections.Generic;
using edsCADLib = selbeZa;

namespace selbeZa
{
	/// <summary>
	/// Point element linked to transport elements; object type 123, owned by type 113, shaped as
	/// circular or rectangular.
	/// </summary>
	public class csiPozzetto: csiBuildingElement, ICsiElementoImpianto, ICsiPolyline
	{
		/// <summary>
		/// Cached terrain object shared by every instance; filled lazily by init or getQt and
		/// queried for ground elevations. initStatic sets it back to null.
		/// </summary>
		public static csiTerritorio territorio = null;
		/// <summary>
		/// Reference frame shared by every instance; drawProfilo stores it before getSezione reads
		/// it, and draw in 3D mode fills it only while it is still null.
		/// </summary>
		public static csiRifInfo rif = null;

        /// <summary>
        /// Allowed values for Funzione; its first entry is the default, and when it is null the
        /// property reads "(non assegnato)".
        /// </summary>
        public static string[] _ListofFunzione = null;
		/// <summary>
		/// When true, drawProfilo recomputes Altezza with calcAltezzaAutom before drawing the
		/// section.
		/// </summary>
		public static bool bHautom=false;
		/// <summary>
		/// Extra height added to the automatic height in both the internal and external cases of
		/// calcAltezzaAutom.
		/// </summary>
		public static double DHAutom=0;
        public const string catDatiSimul = "S.1) Dati Simulazione";
        public const string catRisultatiSimul = "S.2) Risultati Simulazione";
        public const string catBilancioSimul = "S.3) Bilancio Simulazione";
        /// <summary>
        /// When true, getSezione uses quotaRif + Z for the top of the section instead of terrain
        /// level qt + Z.
        /// </summary>
        public static bool bNotUseQt = false;
        public static double quotaRif = 0;
		
		//new constructor must be added, do not remove any constructor
        public csiPozzetto(csiComponent component): base(component) {}
        public csiPozzetto(csiComponent component, int index): base(component, index) {}
        //accepts init parameter
        public csiPozzetto(csiComponent component,int index,bool bInit): base(component, index){ if(bInit) init();}

        public override void setDefault()
        {
            base.setDefault();
            // Runs after base defaults, so the values copied from the object returned by getObject
            // override them; the name is assigned last so it stays unique.
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
		}

        public override void init() {
            base.init();
			// Only the first instance to initialise loads the terrain, because the field is
			// static; initStatic must clear it before another component is loaded.
			if(territorio==null) territorio = (csiTerritorio)component.getObject(113, 1);
        }
        public override void initStatic() {
            territorio = null;
            rif = null;
        }
        //returns the object name 
        public override string objectName(){ return "Pozzetto";}
        //returns the object list name
        public override string objectListName(){ return "Pozzetti";}
        //returns the cpp type of class
        public override int csiType() { return 123; }
        //returns the owner cpp type of class
        public override int csiParent() { return 113; }
        //for owner cpp type of class, returns the column name of the relation, and its value
        public override string[] csiParentRelation() { 
            return new string[] {"$ID","1"};
        }
        //returns the icon for list mode
        public override int getIcon(int mode) { return 465; }
        //copy from other object
        //this function can copy only objects of the same type
        public override void copyFrom(csiObject csiObj) {
            base.copyFrom(csiObj); 
            // The cast throws for any other type, so callers must pass another csiPozzetto.
            csiPozzetto pz = (csiPozzetto)csiObj;
            Funzione = pz.Funzione;
            Link = pz.Link;
            LinkPos = pz.LinkPos;
        }
        //returns the alloed shapes comma divided
        //if returns empty string shape is free
        public override string getShapes() { return "Circolare;Rettangolare"; }
        //------------------------------------------------
        //return true if elementi has etichetta
        public override bool HasEtichette() { return true; }
        //------------------------------------------------
        public override string[] getHideProperties()
        {
            // Starts from the base list so that anything the base class hides stays hidden.
            List<string> lst = new List<string>(base.getHideProperties());
            lst.AddRange(new string[] { "Coordinate", 
				"CoordinateLog" });
            // For these extensions Piano is hidden; the existing note says the position label
            // takes its place.
            if (ExtStrings.existsString(getExt(), "acq;fgn;prfacq;prffgn")) lst.Add("Piano"); //piano diventa "posizione"
            if (getExt().Equals("firestop")) lst.Add("Posizione");
            // Tipologia is hidden here because, per the existing note, the type comes from
            // Funzione for these extensions.
            if (ExtStrings.existsString(getExt(), "reflux;meteor;firestop;idrosan")) lst.Add("Tipologia"); //Tipologia Pozzetto non esiste, viene dalla funzione
            return lst.ToArray();
        }
        //------------------------------------------------
        //return the CSI object Check
        //mode is a CHECKMODE constant or custom value
        public override csiCheck getCheck(checkMode mode)
        {
            csiCheck obj = base.getCheck(mode);
            // A failing base check is returned as it is; otherwise no extra rule applies and a
            // plain true check is returned.
            if (!obj.bResult) return obj;
            return csiCheck.getTrue();
        }
        //return true if the point is in Piano
        public override bool isInPiano(csiObject piano)
        {
            // Compares by floor name, so two floors with the same Nome both match.
            return piano.getVarS("Nome").Equals(Piano);
        }
        public override bool isGis()
        {
            // Georeferencing needs both the application's GIS flag for this extension and a
            // component that can be georeferenced.
            if (!csiTaskManager.app.getFlagGIS(getExt())) return false;
            return csiGeoreferenziazione.canGeoreference(component);
        }
        public override void updateObjByGIS(point3D toPt)
        {
            csiGeoreferenziazione.updateObjByGIS(component, this, toPt);
        }
        public override void updateObjByCAD(point3D toPt)
        {
            csiGeoreferenziazione.updateObjByCAD(component, this, toPt);
        }
        public override bool useTags() { return true; }
        public override double getRotZ() { return rotZ; }
        public override void setRotZ(double rotZ) { setVar("rotZ", rotZ); }

        public double getDx(csiDrawMode mode)
        {
            // The point has no extra offset, so getShape2D_XZ translates only by rif and X, Y.
            return 0;
        }
        public double getDy(csiDrawMode mode)
        {
            return 0;
        }
        /// <summary>
        /// Builds the four corners of the element's vertical section in profile coordinates, from
        /// fondo (qf) at the bottom to terrain plus Z at the top. It reads the static rif, so
        /// drawProfilo must set rif first.
        /// </summary>
        private point3D[] getSezione(double prog)
        {
            // Default section width in metres, used when there is no tipologia or it has no 2D
            // shape.
            double hy = 0.4;
            csiTipologia tp = getTipologia();
            point3D[] ret = null;
            double altezza, px, py, pz;
            if (tp != null && !Tipologia.Equals(""))
            {
                csiForma2D fr = tp.Forma2D;
                if (fr != null) hy = fr.getAltezza(uSdM_L.m);
            }
            ret = new point3D[4];
            for (int i = 1; i <= 4; i++) ret[i - 1] = new point3D(0, 0, 0);
            // Example: hy 0.4, sc 1, rif.x 0, prog 50 gives altezza 0.4 and corners at x 49.8 and
            // 50.2. Horizontal values use rif.sc and vertical values use rif.sc2.
            altezza = hy * rif.sc;
            px = rif.x + prog * rif.sc;
            // The bottom edge sits at qf, which is terrain + Z - Altezza, so an automatically
            // computed Altezza changes the drawn depth.
            py = rif.y + qf * rif.sc2;
            pz = rif.y + (qt + Z) * rif.sc2;
            if (bNotUseQt) pz = rif.y + (quotaRif + Z) * rif.sc2;
            // The corners go bottom-left, bottom-right, top-right, top-left, which drawProfilo
            // closes into a rectangle.
            ret[0].x = px - (altezza / 2);
            ret[0].y = py;
            ret[1].x = px + (altezza / 2);
            ret[1].y = py;
            ret[2].x = px + (altezza / 2);
            ret[2].y = pz;
            ret[3].x = px - (altezza / 2);
            ret[3].y = pz;
            return ret;
        }
        //return the 2D representation
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            // Returns null when the block file is missing or when a vertex link points beyond the
            // host's vertex count; draw skips a null shape.
            csiShape2D ret = new csiShape2D(this);
            string tooltip = getTooltip(mode);
            double scale = 1;
            string name = "pozzetto.dwg";
            //----
            csiStile _stile = component.getStile(Stile);
            if (_stile != null)
            {
                // The style can replace both the block name and the scale; with no style the
                // defaults are pozzetto.dwg at scale 1.
                name = _stile.getBloccoName(mode, "pozzetto.dwg");
                scale = _stile.getScalaBlocco(mode, 5);
            }
            if (Funzione.Equals("presa")) ret.color = selbeZa.csiColor.acqua;
            string fullpath = component.getBlocksPath() + name;
            // A name with no extension is treated as a folder of variants. For example, "pz" in
            // plan mode while enabled resolves to blocks\pz\pz.xy.dwg.
            if (System.IO.Path.GetExtension(name).Equals(""))
            {
                if (mode.drawmode == 0)
                {
                    if (!Disabilitato) fullpath = component.getBlocksPath() + name + "\\" + name + ".xy.dwg";
                    else fullpath = component.getBlocksPath() + name + "\\" + name + ".xy.inactive.dwg";
                }
                else fullpath = component.getBlocksPath() + name + "\\" + name + ".symbol.dwg";
            }
            if (!System.IO.File.Exists(fullpath)) return null;
            ret.setBlock(fullpath, scale, scale, 0, "");
            //-------------------------
            //I - copy to progressiva
            if (!Link.Equals("") && !Link.Equals("0") && !LinkPos.Equals("") && !LinkPos.Equals("0"))
            {
                csiProduct pr = (csiProduct)csiObjectLink.getCsiObject(component, Link);
                point3D[] coords = pr.loadCoords(mode.drawmode);
                if (LinkPos[0] == 'p')
                {
                    // 'p' form: the number after the prefix is a progressive along the host.
                    // Position and tangent come from it, and rotation is set only when a tangent
                    // exists.
                    double prog = Convert.ToDouble(LinkPos.Substring(1));
                    point3D P = csiRappresentazioneMultiLinea.getPointByProg(pr, prog);
                    retta r = csiRappresentazioneMultiLinea.getTangenteByProg(pr, prog);
                    if (r != null) setRotZ(r.incl);
                    setVar("X", P.x);
                    setVar("Y", P.y);
                    tooltip += "\r\n su progressiva " + prog.ToString("0.##") + " di " + pr.Nome;
                }
                else
                {
                    string LinkPos2 = LinkPos;
                    // Vertex form: an optional 'v' prefix, then a 1-based index. "v3" and "3" both
                    // select coords[2].
                    if (LinkPos2[0] == 'v') LinkPos2 = LinkPos2.Substring(1);
                    int vtx = Convert.ToInt16(LinkPos2);
                    if (vtx > csiRappresentazioneMultiLinea.getNumVertex(pr)) return null;
                    setRotZ(csiRappresentazioneMultiLinea.getRotZVertex(pr, vtx, 0));
                    X = coords[vtx - 1].x;
                    Y = coords[vtx - 1].y;
                    tooltip += "\r\n su vertice " + pr.Nome + "." + LinkPos;
                }
            }
            //--------
            ret.setLink(csiType(), ID);
            ret.setTooltip(tooltip);
            //------ 
            if (getRotZ() != 0) ret.rotate(component.getAlfaTXT(getRotZ()));
            ret.translate(getX(mode.drawmode), getY(mode.drawmode));
            return ret;
        }
        //------------------------------------------------
        //return the 2D representation
        //but the representation is for sezione viewmode
        public csiShape2D getShape2D_XZ(csiDrawMode mode, csiRifInfo rif)
        {
            // Returns null when there is no tipologia, so the profile view has nothing to draw for
            // it.
            csiTipologia tip = getTipologia();
            if (tip == null) return null;
            //primo ritorno la forma della tipologia
            csiShape2D ret = tip.getShape2D(mode, null);
            ret.setTooltip(getTooltip(mode));
            ret.setLink(csiType(), ID);

            if (!Link.Equals("") && !LinkPos.Equals(""))
            {
                ret.setTooltip("Pozzetto " + LinkPos);
                csiProduct pr = (csiProduct)mode.parent;
                point3D[] coords = pr.loadCoords(mode.drawmode);
                // LinkPos is parsed here as a plain 1-based vertex number. The profile X comes
                // from the vertex x scaled by sc, and the profile Y from the vertex z scaled by
                // sc2.
                X = coords[Convert.ToInt16(LinkPos) - 1].x * rif.sc;
                Y = coords[Convert.ToInt16(LinkPos) - 1].z * rif.sc2;
            }
            // With no reference frame the shape is moved only by the zero offsets from getDx and
            // getDy.
            if (rif == null) ret.translate(getDx(mode), getDy(mode));
            else ret.translate(rif.x + this.X + getDx(mode), rif.y + this.Y + getDy(mode));
            return ret;
        }
        //return the 3D object
        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            return selbeZa.csiRappresentazionePunto.getShape3D(this,mode,rif);
        }
        //draw object into csiDrawMode
        public override void draw(csiDrawMode mode)
        {
			//moved to graph	
			if(!Link.Equals("") && !Link.Equals("0") && !LinkPos.Equals("") && !LinkPos.Equals("0") && object.Equals(mode.parent,null)) return;
			// The layer is switched here and restored at the end, so every drawing branch lands on
			// the object's own layer.
			csiObject view = component.getDrawObject(mode.view);
            string layer = this.getLayerName(mode);
            mode.view.addLayer(layer, selbeZa.csiColor.foreground, 0, true);
            string oldlayer = mode.view.changeLayer(layer);
            //draw references
            if (mode.drawmode != 10)
				component.drawReferences(mode, getLink());
            if (mode.drawmode == 0 || mode.drawmode == 4)
            {                
                csiShape2D shape2D = getShape2D(mode, null);
                if (shape2D != null) shape2D.draw(mode.view as edsCADLib.IEdsCADView);
            }
            else if (mode.drawmode == 1)
            {
                // In 3D the static rif is computed only once and then reused for all later 3D
                // draws.
                if (rif == null) rif = getRif(view);
                csiShape3D shape3D = getShape3D(mode, rif);
                if (shape3D != null) shape3D.drawSolid(mode.view as edsCADLib.IEdsCADView);
            }
            else if (mode.drawmode == 2)
            {
                // The profile branch always refreshes the static rif from the view before
                // drawProfilo stores it again.
                rif = view.getChildRif(this);
                this.drawProfilo(mode, rif);
            }
			else if (mode.drawmode == 10)
			{
				mode.view.setTooltip(getTooltip(mode));
                mode.view.setLink(getLink());
                System.Drawing.Bitmap imgBitmap = null;
                //---
    			csiStile _stile = component.getStile(Stile);
                if (_stile != null && !_stile.ImmagineMappa.Equals(""))
                {
                    // If the map image cannot be loaded, the error is discarded and the GIS point
                    // is added without an image.
                    try
                    {
                        System.Drawing.Image _img = System.Drawing.Image.FromFile(component.getMapImagesPath() + _stile.ImmagineMappa);
                        imgBitmap = (System.Drawing.Bitmap)_img;
                    } catch { }
                }
                mode.gisView().addPoint(getX(10), getY(10),imgBitmap);
            }
            //----
            mode.view.changeLayer(oldlayer);			
		}
        //disegna il profilo
        public void drawProfilo(csiDrawMode mode, csiRifInfo rif)
        {
            point3D[] coords = null;
            // Shared with getSezione; this assignment must happen before any call that builds
            // coords.
            csiPozzetto.rif = rif;
            if (bHautom) this.Altezza = calcAltezzaAutom();
            string tooltip = getTooltip(mode);
            csiProduct pr = this.getElemento();
            if (this.isInterno())
            {
                // -1 marks "no progressive". If it is still -1, coords stays null and nothing is
                // drawn.
                double prg = -1;
                if (isOnVertice())
                {
                    int v = getVertice();
                    prg = csiRappresentazioneMultiLinea.getProg(pr, v);
                    tooltip = tooltip + "\r\n su vertice " + v.ToString() + "\r\ndi " + pr.objectName() + "." + pr.Nome;
                }
                else
                {
                    prg = getProg();
                    tooltip = tooltip + "\r\n alla progressiva " + prg.ToString("0.##") + "\r\ndi " + pr.objectName() + "." + pr.Nome;
                }
                if (prg != -1) coords = getSezione(prg);
            }
            else if (isEsterno())
            {
                tooltip = tooltip + "\r\n" + this.Posizione;
                // An element not placed on a host is drawn at progressive 0 of the profile.
                coords = getSezione(0);
            }
            if (coords != null)
            {
                mode.view.setTooltip(tooltip);
                mode.view.setLink(csiType(), ID);
                (mode.view as edsCADLib.IEdsCADView).polyline3DStart(selbeZa.csiColor.grey, "/", coords.Length);
                foreach (point3D pt in coords) (mode.view as edsCADLib.IEdsCADView).polyline3DAdd(pt.x, pt.y, pt.z);
                (mode.view as edsCADLib.IEdsCADView).polyline3DEnd(true);
            }
        }
        //-----------------------------------
        //return the current CSI Rif
        public override csiRifInfo getRif()
        {
			// Both overloads go straight to the static territorio, so init must have run first.
			return territorio.getChildRif();
        }
        //-----------------------------------
        //for position and insertion
        //return the relative CSI Rif of the Xpos and Ypos (using sc)
        public override csiRifInfo getRif(double x, double y)
        {
			return territorio.getChildRif(x, y);
        }
        //------------------------------------------------
        //return the absolute point of object
        public override point3D getAbsPoint()
        {
            // Identity frame used when no terrain has been loaded, so the base point is returned
            // only shifted by Z.
            csiRifInfo rif = new csiRifInfo(0, 0, 0, 1, 0);
            if (territorio != null) rif = getRif(territorio);
            point3D P = getBasePoint();
            P.x += rif.x;
            P.y += rif.y;
            // Z is added on top of the frame's z, so the absolute height is frame z + base point z
            // + Z.
            P.z += rif.z + this.Z;
            return P;
        }
        //return the base point of object
        public override point3D getBasePoint()
        {
            return getPoint(0);
        }
        public override void onBeforeGraphCreate(csiNewObjectRequest req) 
        {            
            if (req.ac.csiObj != null)
            {
                // Sets the new object's style name to its object name, "Pozzetto".
                req.ac.csiObj.setVar("Stile", "" + this.objectName());
            }
        }
        public override bool newGraphObject(csiNewObjectRequest req)
        {
            // Builds command 8 with a fresh default object of this type and hands it to the
            // component. A non-null result from switchCommand is reported as false.
            csiActionCommand cmd = new csiActionCommand();
            cmd.cmd = 8;
            cmd.target = req.view;
            cmd.csiObj = component.getObject(csiType(), 0);
            cmd.csiObj.createDataRow();
            cmd.csiObj.setDefault();
            cmd.ot_type = csiType();
            // The new object is pre-linked to the parent only when the parent is a transport
            // subclass that accepts type 123 as an internal element.
            if(this.checkParentEMTrasporto(req.objParent)) cmd.csiObj.setVar("Link", req.objParent.getLink());
			cmd.component = component;
            // Both sides of this test are the same check; the new object's onBeforeGraphCreate
            // runs on a request whose ac wraps the new object.
            if (cmd.csiObj != null && cmd.csiObj != null)
            {
                req.ac = new csiActionCommand();
                req.ac.csiObj = cmd.csiObj;
                cmd.csiObj.onBeforeGraphCreate(req);
            }
            if (component.switchCommand(req.view, cmd) != null) return false;
            return true;
        }
        //muove l'oggetto da dx,dy relativamente alla posizione attuale
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            selbeZa.csiRappresentazionePunto.moveLocation(this,mode,dx,dy);
        }
        //cambia la localitazione
        //mette input ovunque ubicato
        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, int index)
        {
            csiProduct pr = null;
            csiObject view = component.getDrawObject(mode.view);
            csiRifInfo rif = null;
            // Each draw mode writes a different set of coordinates. After that, the shared tail
            // either resolves LinkPos against Link or rebuilds Link from nearby endpoints.
            if (mode.drawmode == 0)
            {
                rif = getRif(view);
                this.X = X;
                this.Y = Y;
                // Piano is taken from the view only when the view is of type 400.
                if (view.csiType() == 400) this.Piano = view.getName();
                if (isGis()) csiGeoreferenziazione.updateObjByCAD(component, this, new point3D(X, Y, Z));
            }
            else if (mode.drawmode == 10)
            {
                setX(mode.drawmode, X); //so aggancio X a quello geografico
                setY(mode.drawmode, Y);    //so aggancio Y a quello geografico           
                this.Z = Z;
                csiGeoreferenziazione.updateObjByGIS(component, this, new point3D(X, Y, Z));
            }
            else if (mode.drawmode == 4)
            {
                // In mode 4 the vertical input Y picks the floor: the floor object whose Z matches
                // Y supplies Piano.
                this.XLog = X;
                this.YLog = Y;
                csiObject _piani = component.getObject(400);
                if (_piani != null)
                {
                    csiObject piano = _piani.selectObject("Z", Y);
                    if (piano != null) this.Piano = piano.getVarS("Nome");
                }
            }
            else if (mode.drawmode == 2)
            {
				// Only profile views of type 5026 are handled. The profile X is turned into a
				// progressive on the host and snapped to a vertex within the selection tolerance.
				if(view.csiType()==5026)
				{
					if(!Link.Equals("")) pr=(csiProduct)csiObjectLink.getCsiObject(component,Link);
					if(!object.Equals(pr,null))
					{
						csiProfilo pfl=(csiProfilo)view;
						double prg0=pfl.getProgElem(pr)[1];
						double x=pfl.invPrfX(X);
						// Example: host starting at profile progressive 120, click mapped to 135,
						// gives prog 15. A vertex found there becomes LinkPos "n" with no prefix.
						double prog=x-prg0;						
						pr.coords=pr.loadCoords(mode.drawmode);
						int vtx=csiRappresentazioneMultiLinea.getVertexByProg(pr, prog, false, csiEMTrasporto.tolleranzaXYselezione);
						if(vtx>0 && vtx<=pr.coords.Length)
						{
							this.X=pr.coords[vtx-1].x;
							this.Y=pr.coords[vtx-1].y;
							LinkPos=vtx.ToString();
						}
					}
				}
            }
            // Runs only when linked but not yet positioned. An empty answer to the progressive
            // prompt cancels the placement by returning false.
            if (!Link.Equals("") && !Link.Equals("0") && LinkPos.Equals(""))
            {
                selbeZa.csiObject _pr = csiObjectLink.getCsiObject(component, Link);
				pr=(csiProduct)_pr;
                if (!object.Equals(pr,null))
                {
					if(view.csiType()==5026)
					{
						csiProfilo pfl=(csiProfilo)view;
						string prog0=csiActionCommand.getInputNumber(component, this, "progressiva", "", pfl.invPrfX(X).ToString("0.##"), 0);
						if(!prog0.Equals(""))
						{
							double prog=Convert.ToDouble(prog0);
							// The prompt's answer is stored with at most two decimals, for example
							// "p12.5".
							LinkPos="p"+prog.ToString("0.##");
							point3D P=csiRappresentazioneMultiLinea.getPointByProg(pr,prog);
							this.X=P.x;
							this.Y=P.y;
						}
						else return false;
					}
					else
					{
						//Prima di inserire vertice controlla se gli sta troppo vicino
						LinkPos = csiRappresentazioneMultiLinea.getIndexVertex(pr, this.X, this.Y,csiEMTrasporto.tolleranzaXYselezione).ToString();
						if (LinkPos.Equals("0"))
						{
							double prog = csiRappresentazioneMultiLinea.getProgByPoint(pr, mode,this.X, this.Y, true);
							string prog0 = csiActionCommand.getInputNumber(component, this, "progressiva", "", prog.ToString("0.##"), 0);
							if(!prog0.Equals(""))
							{
								prog=Convert.ToDouble(prog0);
								LinkPos = "p"+prog.ToString("0.##");
								point3D P = csiRappresentazioneMultiLinea.getPointByProg(pr, prog);
								this.X = P.x;
								this.Y = P.y;
							}
							else return false;
						}
						else LinkPos = "v" + LinkPos;
					}                    
                }
            }
            else findElements();
            return true;
        }   
        /// <summary>
        /// Steps a linked element backwards. Progressive form: the stored number is divided by 100,
        /// reduced by 10, and multiplied back, so "p2500" becomes "p1500". Vertex form: the number
        /// drops by one.
        /// </summary>
        public void prevPos(csiDrawMode mode)
        {
            if (this.isInterno())
            {
                csiProduct pr = (csiProduct)csiObjectLink.getCsiObject(component, Link);
                if (!object.Equals(pr, null))
                {
                    point3D[] coords = pr.loadCoords(mode.drawmode);
                    string LinkPos = this.LinkPos;
                    if (LinkPos[0] == 'p')
                    {
                        double prog = Convert.ToDouble(LinkPos.Substring(1)) / 100;
                        prog -= 10;
                        // A progressive that would become negative leaves LinkPos unchanged and
                        // skips the redraw.
                        if (prog >= 0) this.LinkPos = "p" + (prog * 100).ToString("0.##");
						else return;
                    }
                    else
                    {
                        if (LinkPos[0] == 'v') LinkPos = LinkPos.Substring(1);
                        int i = Convert.ToInt16(LinkPos);
                        // At vertex 1 nothing changes. The new value is written without the 'v'
                        // prefix.
                        if (i > 1) this.LinkPos = (i - 1).ToString();
                        else return;
                    }
                    //sposto l'elemento sulla nuova posizione
                    if (!object.Equals(mode,null)) 
                    {
                        // The element is removed from the view, then the host is redrawn, which
                        // places it again at the new LinkPos.
                        this.removeFromDraw(mode.view);
                        pr.redraw(mode);
                    }
                }
            }
        }
        /// <summary>
        /// Mirror of prevPos: it steps forward by 10 on the scaled progressive, or by one vertex.
        /// </summary>
        public void nextPos(csiDrawMode mode)
        {
            if (this.isInterno())
            {
			    csiProduct pr = (csiProduct)csiObjectLink.getCsiObject(component, Link);
                if (!object.Equals(pr, null))
                {
                    point3D[] coords = pr.loadCoords(mode.drawmode);
                    string LinkPos = this.LinkPos;
                    if (LinkPos[0] == 'p') // è un progressiva
                    {
                        double prog = Convert.ToDouble(LinkPos.Substring(1)) / 100;
                        prog += 10;
                        // The scaled progressive must not exceed the host length in this draw
                        // mode. For example, "p2500" becomes "p3500" only if the length is at
                        // least 35.
                        if (prog <= pr.getLunghezza(mode.drawmode)) this.LinkPos = "p" + (prog * 100).ToString("0.##");
                        else return;
                    }
                    else
                    {
                        if (LinkPos[0] == 'v') LinkPos = LinkPos.Substring(1);
                        int i = Convert.ToInt16(LinkPos);
                        // The vertex number stops at the last vertex (coords.Length). Here the
                        // host is redrawn without first removing the element.
                        if (i < coords.Length) this.LinkPos = (i + 1).ToString();
                        else return;
                    }
                    //sposto l'elemento sulla nuova posizione
                    if (!object.Equals(mode,null))
                    {                        
                        pr.redraw(mode);
                    }
                }
            }
        }
        //cambia la localitazione
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
        {
            if (this.isInterno())
            {
                if (mode.drawmode == 2)
                {
                    csiObject view = mode.view.getObjectDraw() as csiObject;
                    if (view.csiType() == 5026)
                    {
                        //cambio quello discreto!!
                        csiProfilo pfl = view as csiProfilo;
                        // The drag is reduced to the midpoint of its first two X values, which is
                        // then converted from profile X into a progressive on the host.
                        double X1 = (X[1] + X[0]) / 2;
                        double xx = pfl.invPrfX(X1);
                        csiProduct acq = this.getElemento();
                        if (acq != null)
                        {
                            double[] prg0 = pfl.getProgElem(acq);
                            // prg0[1] is the host's starting progressive in the profile, so xx
                            // becomes local to the host. Values beyond the host length are
                            // ignored.
                            xx -= prg0[1];
                            if (xx <= csiRappresentazioneMultiLinea.getLunghezza(acq))
                            {
                                this.LinkPos = "p" + xx.ToString("0.##");
                                this.setPoint(mode.drawmode, csiRappresentazioneMultiLinea.getPointByProg(acq, xx));
                                pfl.redraw(mode);
                            }
                        }
                    }
                }
            }
            else csiActionCommand.ShowMessage(this.component, this, "Impossibile spostare un pozzetto esterno");
            return true;
        }
        /// <summary>
        /// These ICsiPolyline members have no effect for this element and return empty values such
        /// as null, 0 or "".
        /// </summary>
        public void setFirstPointVertex(csiDrawMode mode, int index)
        {
        }
        public void moveVertex(csiDrawMode mode, int index, double dx, double dy)
        {
        }
        public void removeVertex(int index)
        {
        }
        public point3D getVertex(int index)
        {
            return null;
        }
        //index is 1 based
        public void insertVertex(csiDrawMode mode, int index, double x, double y)
        {
        }
        //index is 1 based
        public void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
        {
        }
        public void invertVertex()
        {
        }
        public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
        {
            return 0;
        }
        //return if the operation is possible or not
        public string checkOperation(csiDrawMode mode, csiPolylineOperation op) { return ""; }
        public double getLunghezza(bool b3D) { return 0; }
        /// <summary>
        /// Impianto point is simply the element's coordinates in the requested draw mode.
        /// </summary>
        public point3D getImpiantoPoint(int drawmode)
        {
            return new point3D(getX(drawmode), getY(drawmode), getZ(drawmode));
        }
        public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            return 0;
        }
        public ICsiElementoImpianto getImpiantoNext()
        {
            return null;
        }
        public ICsiElementoImpianto getImpiantoPrevious()
        {
            return null;
        }
        public string getNomePiano()
        {
            return "";
        }
        /// <summary>
        /// Hook called by the Funzione setter after the value is stored; it is empty here and may
        /// be overridden.
        /// </summary>
        public virtual void OnChangeFunzione()
        {
        }
        /// <summary>
        /// Keeps links in step when the base point moves. A free element drags its connected and
        /// nearby endpoints along, while an element on a host re-snaps its own LinkPos.
        /// </summary>
        public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            //aggiorna anche la progressiva
            if (!this.isInterno())
            {
                //aggiorna punto collegato
                updateElementiCollegati(mode, fromPt, toPt);
                //aggiorna punto vicino
                updateElementiVicini(mode, fromPt, toPt, csiEMTrasporto.tolleranzaXYselezione);
                //ricerco i nuovi elementi se non erano collegati
                if (this.Link.Equals("")) findElements();
            }
            else
            {
                //aggiorna il link                
                csiProduct pr = this.getElemento();
                if (pr == null) return;
                string LinkPos = csiRappresentazioneMultiLinea.getIndexVertex(pr, toPt.x, toPt.y, csiEMTrasporto.tolleranzaXYselezione).ToString();
                if (LinkPos.Equals("0"))
                {
                    double prog = csiRappresentazioneMultiLinea.getProgByPoint(pr, mode,toPt.x, toPt.y, true);
                    // A progressive of 0 or less leaves the previous LinkPos and point unchanged.
                    if (prog > 0)
                    {
                        this.LinkPos = "p" + prog.ToString("0.##");
                        this.setPoint(mode.drawmode, csiRappresentazioneMultiLinea.getPointByProg(pr, prog));
                    }
                }
                else this.LinkPos = "v" + LinkPos;
            }
        }
		//------------------------------------------------
		//called when the object is pasted from clipboard
		//used to correct information
		public override void onPasteClipboard()
		{
			// After a paste, findElements clears Link and rebuilds it from endpoints at the pasted
			// position.
			findElements();
		}
		/// <summary>
		/// Computes the automatic height. It also stores the terrain level in "qt" and adds the
		/// stored "salto" value to the result.
		/// </summary>
		public double calcAltezzaAutom() 
		{
            rif = rif;
            double prog = 0,dZ=0,Z,salto=0,numsalti=0;
			csiProduct ac=null;
			
			if(this.isInterno())
			{
				ac=getElemento();
				// Returns 0 when there is no host, or when a vertex number is outside 1..vertex
				// count.
				if(ac==null) return 0;		
                ac.coords = ac.loadCoords(0);

                int vt = 0;
				//senza questo il calcolo è errato per casi in cui non esiste un vertice piu' vicino ma l'altezza è uguale
				string LinkPos=this.LinkPos;
                if (LinkPos[0] != 'p')
                {
                    if (LinkPos[0] == 'v') LinkPos = LinkPos.Substring(1);
                    vt = Convert.ToInt16(LinkPos);
                    if (vt >= 1 && vt <= ac.coords.Length) { }
                    else return 0;
                    prog = csiRappresentazioneMultiLinea.getProg(ac, vt);
                }
                else
                {
                    (ac as csiEMTrasporto).checkElementiInterni();
                    LinkPos = LinkPos.Substring(1);
                    prog = Convert.ToDouble(LinkPos);
                    vt = csiRappresentazioneMultiLinea.getVertexByProg(ac, prog, false, 1);
                }

                double qtA = territorio.getZ(ac.coords[0].x, ac.coords[0].y, uSdM.m);

                // dqAE is the depth of the host's first vertex below terrain, and dZ is the host's
                // drop down to progressive prog.
                double dqAE = qtA - ac.coords[0].z;
                dZ = (ac as csiEMTrasporto).getDZ(prog, false);

                Z = territorio.getZ(X, Y, uSdM.m);
                double hStrada = 0;
                if (ac.Tipologia != null)
                {
                    csiForma2D fr = ac.getTipologia().Forma2D;
                    if (fr != null) hStrada = fr.getAltezza(uSdM_L.m);
                }
                (ac as csiEMTrasporto).checkElementiInterni();
                if (vt > 0) numsalti = (ac as csiEMTrasporto).getNumSalti(vt);
                else numsalti = (ac as csiEMTrasporto).getNumSalti(prog);
                // Example: terrain Z 100, dqAE 1.5, dZ 2, hStrada 0.3, DHAutom 0.2, no jumps gives
                // 100 - 3.5 + 0.5 = 97.0.
                salto =(Z - (dqAE + dZ)) + hStrada + DHAutom+numsalti;
			}
			else
			{
				// A free element needs at least one linked endpoint. Its value is the highest
				// linked endpoint level plus DHAutom.
				if(this.Link.Equals("")) return 0;
				double zmax = getZmax();
				Z = territorio.getZ(X, Y, uSdM.m);
				salto = zmax + DHAutom;
			}
			// prog is reused here to hold the stored "salto" value, which is added to the computed
			// salto.
			prog = getVarD("salto");
            setVar("qt", Z);
            return salto + prog;
		}
        public csiProduct getElemento()
        {
            //I - calcolo acqua
            if (!Link.Equals("")) return (csiProduct)csiObjectLink.getCsiObject(component, Link);
            return null;
        }
        /// <summary>
        /// Builds the Posizione label. Several links give "confluenza di: " plus a comma-separated
        /// list of names; a positioned link gives the progressive or the vertex; a plain link names
        /// the start or end of the host.
        /// </summary>
        public static string getLabelPosizione(csiPozzetto e)
        {
            string msg = "isolato";
            if (e.Link.Contains(";")) //collegato a tanti oggetti di massimo 2 oggetti
            {
                string[] items = e.Link.Split(';');
                msg = "confluenza di: ";

                for (int i = 1; i <= items.Length; i++)
                {
                    csiObject obj = csiObjectLink.getCsiObject(e.component, items[i - 1]);
                    if (!object.Equals(obj, null))
                    {
                        msg += obj.objectName() + " " + obj.getVarS("Nome");
                        // Names are added only for links that resolve, and a comma follows each
                        // one except the last item.
                        if (i < items.Length) msg += ",";
                    }
                }
            }
            else if (!e.Link.Equals("") && !e.LinkPos.Equals(""))
            {
                csiObject obj = csiObjectLink.getCsiObject(e.component, e.Link);
                if (!object.Equals(obj, null))
                {
                    string LinkPos = e.LinkPos;
                    if (LinkPos[0] == 'p')
                    {
                        double prog = Convert.ToDouble(LinkPos.Substring(1));
                        msg = obj.objectName() + " " + obj.getVarS("Nome") + " alla prog " + prog.ToString("0.##");
                    }
                    else
                    {
                        if (LinkPos[0] == 'v') LinkPos = LinkPos.Substring(1);
                        msg = obj.objectName() + " " + obj.getVarS("Nome") + " su vertice " + LinkPos;
                    }
                }
            }
            else if (!e.Link.Equals(""))
            {
                csiObject obj = csiObjectLink.getCsiObject(e.component, e.Link);
                if (!object.Equals(obj, null))
                {
                    msg = obj.objectName() + " " + obj.getVarS("Nome");
                    string pos = csiObjectLink.getPos(e.component, e.Link);
                    // Any position code other than "I" or "E" leaves just the object name.
                    if (pos.Equals("I")) msg = "Estremo iniziale di " + msg;
                    else if (pos.Equals("E")) msg = "Estremo finale di " + msg;
                }
            }
            // With the Acquedotto.usaNodi setting on, an unlinked element gets an empty label
            // instead of "isolato".
            if (msg == "isolato" && csiParser.resolveB(e.component, "Acquedotto.usaNodi")) msg = "";
            return msg;
        }
        //find the nearest point
        public static csiPozzetto find(csiComponent component, int ot_type, point3D pt, double prec)
        {
            csiObject[] objs = component.getObjects(ot_type);
            if (!object.Equals(objs, null))
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    csiPozzetto e = (csiPozzetto)objs[i - 1];
                    double d = Math.Sqrt(Math.Pow(e.X - pt.x, 2) + Math.Pow(e.Y - pt.y, 2));
                    if (d < prec) return e;
                }
            }
            return null;
        }
        //trova l'acquedotto/fognatura piu' vicino
        //lo metto a livello di oggetto perche' mi serve anche in modifica manuale del vertice o spostando il vertice
        public void findElements()
        {
            this.Link = "";
            int tolleranzaVertex = 1; //1 metro di tolleranza dei 2 vertici visto che uso coordinate globali e l'oggetto è posizionato a mano
            //-----------        
            point3D P = new point3D(X, Y, Z);
            int[] elTrasp = { 115, 124, 295 };
            for (int iEl = 1; iEl <= elTrasp.Length; iEl++)
            {
                csiObject[] elementi = component.getObjects(elTrasp[iEl-1]);
                if (!object.Equals(elementi, null))
                {
                    for (int ie = 1; ie <= elementi.Length; ie++)
                    {
                        csiProduct e = (csiProduct)elementi[ie-1];
                        e.coords = e.loadCoords(0);
                        // Elements with fewer than two vertices are skipped because they have no
                        // distinct start and end.
                        if (e.coords == null || e.coords.Length < 2) continue;
                        //-----------------------------
                        if (e.coords[0].Equal2D(P,tolleranzaVertex))
                        {
                            if (this.Link.Equals("")) this.Link = Link + e.getLink() + ".I";
                            else this.Link = Link + ";" + e.getLink() + ".I";
                        }
                        else if (e.coords[e.coords.Length - 1].Equal2D(P, tolleranzaVertex))
                        {
                            if (this.Link.Equals("")) this.Link = Link + e.getLink() + ".E";
                            else this.Link = Link + ";" + e.getLink() + ".E";
                        }
                        //------------------------------
                    }
                }
            }
        }
        /// <summary>
        /// Terrain level at X, Y in metres, or 0 when no terrain can be found.
        /// </summary>
        public double getQt()
        {
            double qt = 0;
			if(territorio==null) territorio=(csiTerritorio)component.getTerritorio();
			if (territorio != null) qt = territorio.getZ(X, Y, uSdM.m);
            return qt;
        }
        //max altezza 
        private double getZmax()
        {
            string[] z = Link.Split(';');
            double max = -1000000000;
            foreach (string s in z)
            {
                csiEMTrasporto e = (csiEMTrasporto)selbeZa.csiObjectLink.getCsiObject(component, s);
                if (e != null)
                {
                    double hStrada = 0;
                    if (e.Tipologia != null)
                    {
                        csiForma2D fr = e.getTipologia().Forma2D;
                        if (fr != null) hStrada = fr.getAltezza(uSdM_L.m);
                    }
                    e.coords = e.loadCoords(0);
                    string pos = csiObjectLink.getPos(component, s);
                    if (pos.Equals("I"))
                    {
                        if ((e.coords[0].z + hStrada) > max) max = e.coords[0].z + hStrada;
                    }
                    else if (pos.Equals("E"))
                    {
                        //accendi gli elementi interni prima di calcolare il numero di salti
                        e.checkElementiInterni();
                        // Jumps at the end are counted up to the last vertex, after internal
                        // elements are refreshed.
                        double numsalti = e.getNumSalti(csiRappresentazioneMultiLinea.getNumVertex(e));
                        if ((e.coords[e.coords.Length - 1].z + hStrada + numsalti) > max) max = e.coords[e.coords.Length - 1].z + hStrada + numsalti;
                    }
                }
            }
            if (max == -1000000000) max = 0;
            return max;
        }
        public bool checkParentEMTrasporto(csiObject objParent)
        {
            if (object.Equals(objParent, null)) return false;
            // Type.GetType takes the full type name. This accepts only subclasses, not
            // csiEMTrasporto itself.
            if (objParent.GetType().IsSubclassOf(Type.GetType("selbeZa.csiEMTrasporto")))
            {
                csiEMTrasporto em = (csiEMTrasporto)objParent;
                // The parent qualifies only if its list of internal element types includes this
                // type (123).
                if (em.getTipoElementiInterni().Contains(this.csiType())) return true;
            }
            return false;
        }
        //returns true if updated something
        public bool updateElementiVicini(csiDrawMode mode, point3D fromPt, point3D toPt, double prec)
        {
            bool updated = false;
            int[] _ot_type = { 124, 115 };
            for (int ot = 1; ot <= _ot_type.Length; ot++)
            {
                // Objects are fetched by 1-based index up to getDataCount for that type.
                for (int ie = 1; ie <= component.getDataCount(_ot_type[ot - 1]); ie++)
                {
                    bool update = false;
                    csiEMTrasporto e = (csiEMTrasporto)component.getObject(_ot_type[ot - 1], ie,false);
                    e.coords = e.loadCoords(0);
                    if (!object.Equals(e.coords, null))
                    {
                        if (geometry.getDist(e.coords[0], fromPt) < prec)
                        {
                            e.coords[0] = new point3D(toPt);
                            update= true;
                        }
                        else if (geometry.getDist(e.coords[e.coords.Length - 1], fromPt) < prec)
                        {
                            e.coords[e.coords.Length - 1] = new point3D(toPt);
                            update = true;
                        }
                        if (update) e.saveCoords(0, e.coords);
                    }
                    if (update) 
                    {
                        updated = true;
                        e.redraw(mode);
                    }
                }
            }
            return updated;
        }
        /// <summary>
        /// Moves the linked geometry to ptTo. Without LinkPos, each listed endpoint ("I" or "E")
        /// moves; with LinkPos, the host vertex numbered LinkPos moves.
        /// </summary>
        public void updateElementiCollegati(csiDrawMode mode, point3D ptFrom, point3D ptTo)
        {
            if (!Link.Equals(""))
            {
                if (LinkPos.Equals(""))
				{
					string[] items=Link.Split(';');
					for(int i=1;i<=items.Length;i++)
					{
						csiProduct acq=(csiProduct)csiObjectLink.getCsiObject(component,items[i-1]);
						if(!object.Equals(acq,null))
						{
							point3D[] coords=acq.loadCoords(0);
							string pos=csiObjectLink.getPos(component,items[i-1]);		
							if(pos.Equals("I")) coords[0]=new point3D(ptTo);
							else if(pos.Equals("E")) coords[coords.Length-1]=new point3D(ptTo);
							acq.saveCoords(0,coords);
							acq.redraw(mode);
						}
					}
				}
				else
				{
					csiProduct pr=(csiProduct)csiObjectLink.getCsiObject(component,Link);
					if(!object.Equals(pr,null))
					{
						point3D[] coords=pr.loadCoords(mode.drawmode);
						int index=Convert.ToInt16(LinkPos);
						// The vertex moves only for index 1 up to one less than the vertex count,
						// and the coordinates are saved in mode 0.
						if(index>0 && index < coords.Length)
						{
							coords[index-1]=new point3D(ptTo);
							pr.saveCoords(0,coords);
							pr.redraw(mode);
						}
					}
				}
            }
        }
		/// <summary>
		/// Drops links to objects that no longer resolve. For a multi-link, surviving items keep
		/// their order; a single dangling link clears both Link and LinkPos.
		/// </summary>
		public override void updateLink()
		{
			if(Link.Contains(";")) //collegato a tanti oggetti di massimo 2 oggetti
			{
				string newLink="";
				string[] items = Link.Split(';');
                for (int i = 1; i <= items.Length; i++)
                {
					csiObject acq=csiObjectLink.getCsiObject(component,items[i-1]);
					if(!object.Equals(acq,null))
					{
						if(!newLink.Equals("")) newLink+=";";
						newLink+=items[i-1];
					}
				}
				Link = newLink;
			}
			else if(!Link.Equals("") && object.Equals(csiObjectLink.getCsiObject(component,Link),null))
			{
				Link=LinkPos="";
			}
		}
        [SdMAttribute(uSdM.grado_sd, uSdM.grado_sd)]
        [DisplayName("Rotazione"),
        Description("Rotazione Z-Z del punto base"),
        Category("B) Posizione"),
        TypeConverter(typeof(edsLibraryDoubleConverter)),
        Range("[-360;360]"),
        Browsable(false)
       ]
        public double rotZ
        {
            get { return getVarD("rotZ"); }
            set
            {
                // Values outside [-360;360] are not stored, and the range message is shown
                // instead. A valid value redraws the object at once.
                if (checkRange("rotZ", value))
                {
                    setVar("rotZ", value);
                    redraw();
                }
                else showRange("rotZ"); //ERRORE
            }
        }
        //------------------------------------------------
        [Description("Posizione"),
        Category("B) Posizione")]
        public string Posizione { get { return setVarS("Posizione", getLabelPosizione(this)); } }
        //------------------------------------------------
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Altezza"),
        Description("Altezza"),
        Category("C) Geometria"),
        TypeConverter(typeof(edsLibraryDoubleConverter))
        ]
        public double Altezza
        {
            get { return getVarD("Altezza"); }
            set { setVar("Altezza", value); }
        }
        //------------------------------------------------
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Quota terreno"),
        Description("Quota del terreno"),
        Category("B) Posizione"),
        TypeConverter(typeof(edsLibraryDoubleConverter))
        ]
        public double qt
        {
            // Each read queries the terrain again and stores the result in "qt".
            get { return setVarD("qt", getQt()); }
        }
        //------------------------------------------------
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Quota fondo"),
        Description("Quota fondo"),
        Category("B) Posizione"),
        TypeConverter(typeof(edsLibraryDoubleConverter))
        ]
        public double qf
        {
            get
            {
                // Example: terrain 100, Z 0.5, Altezza 2.5 gives fondo 98.0, which is also stored
                // in "qf".
                double z = getQt() + Z - Altezza;
                return setVarD("qf", z);
            }
        }
        //------------------------------------------------
        [Description("Funzione"),
        Category("A) Generale"),
        TypeConverter(typeof(objStringConverter)),
        Refresh(true, false, false)
        ]
        public string Funzione
        {
            // Falls back to the first entry of _ListofFunzione when the stored value is not valid,
            // as decided by getCheckString.
            get { if(!object.Equals(_ListofFunzione,null))return getCheckString("Funzione", _ListofFunzione[0]); else return "(non assegnato)"; }
            set { setVar("Funzione", value); OnChangeFunzione();}
        }
        //------------------------------------------------
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata entrante"),
		Description("Portata entrante"),
        Category("D) Calcolo"),
        TypeConverter(typeof(edsLibraryDoubleConverter))
        ]
        public double Qe
        {
            get
            {
                double val = getVarD("Qe");
                return val;
            }
            set { setVar("Qe", value); }
        }
        //------------------------------------------------
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata incidente"),
        Description("Portata incidente"),
        Category("D) Calcolo"),
        TypeConverter(typeof(edsLibraryDoubleConverter))
        ]
        public double Qinc
        {
            get { return getVarD("Qinc"); }
            set { setVar("Qinc", value); }
        }
        //------------------------------------------------
        //toolbar disabilitati
        public override bool isEnabledCommand(string title, csiDrawMode mode)
        {
            if (title != null)
            {
                // These three commands are turned off in profile draw mode (2).
                if (title.Equals("Crea immissione") && mode.drawmode == 2) return false;
                if (title.Equals("Disegna profilo") && mode.drawmode == 2) return false;
                if (title.Equals("Etichette") && mode.drawmode == 2) return false;
                //nel view mode definizione profili il CSI_CMD è a 0, mentre negli altri viemodes è selbeZa.CMD_NEW
                if (title.Equals("Insert") && mode.viewmodeName.Equals("Definizione profili")) return false;
            }
            return base.isEnabledCommand(title, mode);
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (object.Equals(commands, null)) commands = new Dictionary<string, csiActionCommand>();
            string ext = getExt();
            csiActionCommand actCmd;
            // Only network extensions get the extra commands. For them the inherited "Aggiorna" is
            // flagged as an internal-element command.
            if (ext.Equals("fgn") || ext.Equals("prffgn") || ext.Equals("acq") || ext.Equals("prfacq")||ext.Equals("irrnet"))
            {
                if (commands.TryGetValue("Aggiorna", out actCmd)) actCmd.bIsElementoInterno = true;//nasconde aggiorna perchè non valido per elementi interni
            }
            if (ext.Equals("fgn") || ext.Equals("prffgn") || ext.Equals("acq") || ext.Equals("prfacq")|| ext.Equals("irrnet"))
            {
                actCmd = new csiActionCommand(component,this);			
                actCmd.bSend2obj=true;
                // Command numbers follow the current count, so each added entry gets the next free
                // number; the dictionary is keyed by title, which ExecuteAction matches.
                actCmd.cmd = commands.Count + 1;
                actCmd.bCADView = true;
                actCmd.bDataEditView = true;
                actCmd.icon = 461;
                actCmd.ot_type=csiType();
                actCmd.objID=ID;
                actCmd.title = "Aggiorna collegamenti";
                actCmd.bRefreshView = false;
                commands.Add(actCmd.title, actCmd);
            
                //--------------------------------
                if (!LinkPos.Equals("") && LinkPos.Contains("p"))
                {
                    actCmd = new csiActionCommand(component,this);			
                    actCmd.bSend2obj=true;
                    actCmd.cmd = commands.Count + 1;
                    actCmd.bCADView = true;
                    actCmd.bDataEditView = true;
                    actCmd.icon = 1288;
                    actCmd.ot_type=csiType();
                    actCmd.objID=ID;
                    actCmd.title = "Modifica progressiva";
                    actCmd.bRefreshView = false;
                    commands.Add(actCmd.title, actCmd);                
                }
            }
            return commands;
        }
        //click on toolbar/contextual menu
        //the component execute onTheFlyParam if parameter is required
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
			// The action number is mapped back to its title through the same command list, so
			// dispatch is by title.
			string key=component.getCommandKey(getCommands(),action);
			if(key.Equals("Aggiorna collegamenti"))
			{
				findElements();
				return true;
			}
			else if(key.Equals("Modifica progressiva"))
			{
				if(!LinkPos.Equals("") && LinkPos.StartsWith("p"))
                {
                    string str=LinkPos.Substring(1);
                    double prog=ExtConvert.ToDouble(str);
                    // The prompt proposes the current progressive in the range "[0,1000]". An
                    // empty answer changes nothing.
                    str=csiActionCommand.getInputNumber(component,this,"Nuova progressiva[m]:","[0,1000]",str,250);
                    if(!str.Equals(""))
                    {
                        LinkPos="p"+str;
                        // Any failure while redrawing the host is ignored; the new LinkPos stays
                        // stored.
                        try
						{
							csiObject dummy=csiObjectLink.getCsiObject(component,Link);
							if(dummy!=null) dummy.redraw((edsCADLib.IEdsCADView)sender);
						}
						catch{}
                    }
				}
				return true;
            }
            else if(key.Contains("precedente vertice") || key.Contains("riduci"))
            {
                // The draw mode comes from the CAD view when the sender is one; otherwise a new
                // default csiDrawMode is used.
                if (sender.GetType().Name.Equals("edsCADView")) this.prevPos(((edsCADLib.IEdsCADView)sender).getCsiDrawMode());
                else this.prevPos(new csiDrawMode());
                return true;
            }
            else if(key.Contains("prossimo vertice") || key.Contains("aumenta"))
            {
                if (sender.GetType().Name.Equals("edsCADView")) this.nextPos(((edsCADLib.IEdsCADView)sender).getCsiDrawMode());
                else this.nextPos(new csiDrawMode());
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        //per la scelta delle Funzioni
        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection
              GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Funzione")) return new StandardValuesCollection(csiPozzetto._ListofFunzione);
                return null;
            }
        }
    }
}
