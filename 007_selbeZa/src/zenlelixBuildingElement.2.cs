/*
 * Gives a building element a Piano, kept as a string variable holding the "Nome" of an OT_PIANO
 * object. Creation, movement and drawing go to the point, line, multiline, area or volume
 * representation that matches the element's geometry type for the current graph type. Creation
 * runs newGraphObject and then one of the setLocation overloads, which store the coordinates and
 * then take Piano from the object being drawn on. draw switches to the element's layer and builds
 * a shape with a reference taken from the Piano. It then draws the elements returned by
 * getElementiInterni with mode.parent set to this element, and restores the previous layer.
 */
using System;
                using System.Collections.Generic;
                using System.Windows.Forms;
                using System.ComponentModel;
                using System.Drawing.Design;
                using Google.Maps.Geometry;
                using Newtonsoft.Json;
                using System.Xml.Linq;
                using csiInterface;

namespace selbeZa {
	public class csiBuildingElement : csiElement {
		public csiBuildingElement(csiComponent component) : base(component, 0) {}
		
		public csiBuildingElement(csiComponent component, int index) : base(component, index) {}
		
		/// <summary>
		/// Only this constructor can run init, and only when bInit is true; the other two leave
		/// initialization to the caller.
		/// </summary>
		public csiBuildingElement(csiComponent component, int index, bool bInit) : base(component, index) {
			if (bInit) init();
		}

        /// <summary>
        /// Holds the "Nome" of an OT_PIANO object, and getObjPiano and isInPiano both match on that
        /// exact string. Renaming a Piano object therefore breaks the match unless this value is
        /// updated too.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))][Description("Piano su cui è posizionato l'elemento")][Category("B) Posizione")]
        public string Piano {
            get { return getVarS("Piano"); }
            set { setVar("Piano",value); }
        }
        public override void init() {
			base.init();
        }

        public override void setDefault() {
            base.setDefault();
        }

        /// <summary>
        /// Returns an empty array here. draw iterates this result after drawing the element itself,
        /// so child objects returned by an override are drawn on the same layer. Each of them must
        /// be a csiElement, or the foreach cast throws.
        /// </summary>
        public virtual csiObject[] getElementiInterni() {
            List<csiObject> elts = new List<csiObject>();
            return elts.ToArray();
        }

        public override string getPiano() {
            return Piano;
        }

        public string getNomePiano() {
            return Piano;
        }

        /// <summary>
        /// For "Piano", opens a list selection of OT_PIANO objects and returns the chosen object's
        /// "Nome", or an empty string when nothing is chosen. Every other variable name is passed
        /// to the base find.
        /// </summary>
        public override string find(object sender, string varname, string value) {
            if (varname.Equals("Piano")) {
                csiObject piano = csiActionCommand.SelectByListEditor(component,this,"Seleziona elemento",csiConstants.object_OT_PIANO,"",true);
                if (!Object.Equals(piano, null)) {
                    return piano.getVarS("Nome");
                }
                return "";
            } else {
                return base.find(sender,varname,value);
            }
        }
        /// <summary>
        /// base.copyFrom runs before the cast. A source that is not a csiBuildingElement throws
        /// InvalidCastException after the base values have already been copied.
        /// </summary>
        public override void copyFrom(csiObject csiObj) {
            base.copyFrom(csiObj);
            csiBuildingElement _obj = (csiBuildingElement)csiObj;
            Piano = _obj.Piano;
        }

        /// <summary>
        /// Ordinal, case-sensitive match of the given object's "Nome" against this element's Piano.
        /// </summary>
        public override bool isInPiano(csiObject piano) {
            return piano.getVarS("Nome").Equals(Piano);
        }
        /// <summary>
        /// Looks the Piano up by its "Nome" in the component. draw treats a null result as no Piano
        /// and then passes a null reference to the shape builders.
        /// </summary>
        public virtual csiObject getObjPiano() {
            return component.getObject(csiConstants.object_OT_PIANO, "Nome", Piano);
        }
        public virtual csiObject getObjVano() {
            return null;
        }
        /// <summary>
        /// Empty hooks that draw calls for the CSI_DM_SEZIONE and CSI_DM_PROFILO modes. In those
        /// modes only the inner elements are drawn unless a subclass overrides these.
        /// </summary>
        public virtual void drawSezione(csiDrawMode mode) {}
        public virtual void drawProfilo(csiDrawMode mode) {}

        /// <summary>
        /// In CSI_DM_SCHEMA the move always goes through the point representation, whatever the
        /// geometry type; every other mode uses the base move.
        /// </summary>
        public override void moveLocation(csiDrawMode mode, double dx, double dy) {
            if (mode.drawmode != csiDrawModes.CSI_DM_SCHEMA) {	// non disegno schema
                base.moveLocation(mode, dx, dy);
            } else {
                csiRappresentazionePunto.moveLocation(this, mode, dx, dy);
            }
        }

        /// <summary>
        /// The graph type starts as graph_PIANTA and switches to graph_SCHEMA or graph_MAPPA from
        /// the view's draw mode. The geometry type for that graph type then picks the
        /// representation. A type that is none of PUNTUALE, LINEARE or AREALE returns false, so no
        /// object is started.
        /// </summary>
        public override Boolean newGraphObject(csiNewObjectRequest req) {	// disegna l'oggetto con l'apposito mouse cursor
            String gtype = csiConstants.graph_PIANTA;
            IEdsCADView view = req.view as IEdsCADView;
            if (view.getDrawMode() == csiDrawModes.CSI_DM_SCHEMA) {
                gtype = csiConstants.graph_SCHEMA;
            } else if (view.getDrawMode() == csiDrawModes.CSI_DM_MAPPA) {
                gtype = csiConstants.graph_MAPPA;
            }
            if (getGeometryType(gtype).Equals(csiConstants.graph_PUNTUALE)) {
                return csiRappresentazionePunto.newGraphObject(this, req);
            } else if (getGeometryType(gtype).Equals(csiConstants.graph_LINEARE)) {
                // Linear geometry uses the multiline representation only when isMultiline is true,
                // otherwise the single line.
                if(isMultiline()) return csiRappresentazioneMultiLinea.newGraphObject(this, req);
                return csiRappresentazioneLinea.newGraphObject(this, req);
            } else if (getGeometryType(gtype).Equals(csiConstants.graph_AREALE)) {
                return csiRappresentazioneArea.newGraphObject(this, req);
            } else {
                return false;
            }
        }

        /// <summary>
        /// Takes the whole vertex list of a new object and makes it relative to the base point of
        /// the object linked to the view. It then passes the list to the area or multiline
        /// representation and assigns Piano only on success. It returns false when no object is
        /// linked, when the geometry is neither AREALE nor LINEARE, or when the representation
        /// rejects the points.
        /// </summary>
        public override Boolean setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index) {
            csiObjectLink link = new csiObjectLink(mode.view.getCsiObject());
            csiObject obj = link.getCsiObject(component);
            point3D pt;
            bool bResult;
            if (obj != null) {
                pt = obj.getBasePoint();
                // Shifts X and Y, not Z, in place, so the caller's arrays change. For base point
                // (100, 50), a vertex at (130, 70) becomes (30, 20). Y must be at least as long as
                // X.
                for (int i = 1; i <= X.Length; i++) {
                    X[i - 1] -= pt.x;
                    Y[i - 1] -= pt.y;
                }
                bResult = false;
                if (getGeometryType(csiObject.getGraphType(mode.drawmode)).Equals(csiConstants.graph_AREALE)) {
                    bResult = csiRappresentazioneArea.setLocation(this, mode, X, Y, Z, false);
                } else if (getGeometryType(csiObject.getGraphType(mode.drawmode)).Equals(csiConstants.graph_LINEARE)) {
                    bResult = csiRappresentazioneMultiLinea.setLocation(this, mode, X, Y, Z, false);
                }
                if (bResult) {
                    csiObject drawObject = component.getDrawObject(mode.view);
                    // In plan mode, Piano is taken only when the object being drawn on is itself a
                    // Piano; otherwise it keeps its previous value.
                    if (mode.drawmode == csiDrawModes.CSI_DM_PIANTA) {
                        if (drawObject.csiType() == csiConstants.object_OT_PIANO) Piano = drawObject.getVarS("Nome");
                    } else if (mode.drawmode == csiDrawModes.CSI_DM_SCHEMA) {
                        // In schema mode under a csiImpianto, the first vertex's already shifted Y
                        // is passed as the "Z" value to select the Piano from the OT_PIANO
                        // collection. If no Piano matches, Piano is left unchanged.
                        if (drawObject.isSubClassOf("selbeZa.csiImpianto")) {
                            // calcolo il piano di posizionamento in base alla Z dell'oggetto
                            csiObject ogPiani = component.getObject(csiConstants.object_OT_PIANO);
                            if (ogPiani != null) {
                                csiObject piano = ogPiani.selectObject("Z", Y[0]);
                                if (piano != null) {
                                    Piano = piano.getVarS("Nome");
                                }
                            }
                        } else if (drawObject.csiType() == csiConstants.object_OT_PIANO) Piano = drawObject.getVarS("Nome");
                    }
                    return bResult;
                }
            }
            return false;
        }

        /// <summary>
        /// Stores X and Y for the current draw mode and ignores Z. It applies the same Piano rules
        /// as the array overload, using Y itself as the "Z" value, and always returns true.
        /// </summary>
        public override Boolean setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, int index) {	// nuovo punto   
            csiObject drawObject = component.getDrawObject(mode.view);
            csiRifInfo rif = getRif(drawObject);
            setX(mode.drawmode, X);
            setY(mode.drawmode, Y);
            if (mode.drawmode == csiDrawModes.CSI_DM_PIANTA) {	// disegno pianta	
                if (drawObject.csiType() == csiConstants.object_OT_PIANO) Piano = drawObject.getVarS("Nome");
            } else if (mode.drawmode == csiDrawModes.CSI_DM_SCHEMA) {	// disegno schema
                if (drawObject.isSubClassOf("selbeZa.csiImpianto")) {
                    // calcolo il piano di posizionamento in base alla Z dell'oggetto
                    csiObject ogPiani = component.getObject(csiConstants.object_OT_PIANO);
                    if (ogPiani != null) {
                        csiObject piano = ogPiani.selectObject("Z", Y);
                        if (piano != null) {
                            Piano = piano.getVarS("Nome");
                        }
                    }
                } else if (drawObject.csiType() == csiConstants.object_OT_PIANO) Piano = drawObject.getVarS("Nome");
            }

            return true;
        }

        /// <summary>
        /// Unlike newGraphObject, linear geometry always maps to the multiline representation here.
        /// An unknown geometry type yields null, which draw skips.
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif) {
            String gtype = getGeometryType(csiObject.getGraphType(mode.drawmode));
            if (gtype.Equals(csiConstants.graph_PUNTUALE)) {
                return csiRappresentazionePunto.getShape2D(this, mode, rif);
            } else if (gtype.Equals(csiConstants.graph_LINEARE)) {
                return csiRappresentazioneMultiLinea.getShape2D(this, mode, rif);
            } else if (gtype.Equals(csiConstants.graph_AREALE)) {
                return csiRappresentazioneArea.getShape2D(this, mode, rif);
            }
            return null;
        }

        /// <summary>
        /// AREALE geometry is drawn in 3D through the volume representation, not as the flat area
        /// used in 2D.
        /// </summary>
        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif) {
            String gtype = getGeometryType(csiObject.getGraphType(mode.drawmode));
            if (gtype.Equals(csiConstants.graph_PUNTUALE)) {
                return csiRappresentazionePunto.getShape3D(this, mode, rif);
            } else if (gtype.Equals(csiConstants.graph_LINEARE)) {
                return csiRappresentazioneMultiLinea.getShape3D(this, mode, rif);
            } else if (gtype.Equals(csiConstants.graph_AREALE)) {
                return csiRappresentazioneVolume.getShape3D(this, mode, rif);
            }
            return null;
        }

        public override void draw(csiDrawMode mode) {
        	csiObject drawObject = component.getDrawObject(mode.view);
			// The layer is added before changeLayer switches to it. The returned previous layer is
			// kept so the last line can restore it.
			mode.view.addLayer(getLayerName(mode),csiColor.foreground,0,true);
        	string oldlayer = mode.view.changeLayer(getLayerName(mode));
            csiRifInfo rif = null;
            if (mode.drawmode == csiDrawModes.CSI_DM_PIANTA) {	// disegno pianta
            	// Coordinates are reloaded from storage on every plan or axonometric draw; when
            	// none load, draw returns at once.
            	coords = loadCoords(mode.drawmode);
                if(coords == null) return;
                csiObject piano = getObjPiano();
                // The reference comes from the Piano's last object, with its z replaced by the
                // Piano's "RifZCopertura" value selected by this element's Piano name. Without a
                // Piano, rif stays null.
                if (piano != null) {
                    csiObject lastobj = piano.selectLastObject();
                    rif = getRif(lastobj);
                    rif.z = piano.selectValueObjectByName("RifZCopertura", Piano);
                }
            	csiShape2D s2d = getShape2D(mode, rif);
                if(s2d != null) s2d.draw(mode.cadView());
            } else if (mode.drawmode == csiDrawModes.CSI_DM_ASSONOMETRIA) {	// disegno assonometria
            	coords = loadCoords(mode.drawmode);
                if(coords == null) return;
                csiObject piano = getObjPiano();
                if (piano != null) {
                    csiObject lastobj = piano.selectLastObject();
                    rif = getRif(lastobj);
                    rif.z = piano.selectValueObjectByName("RifZCopertura", Piano);
                }
                csiShape3D s3d = getShape3D(mode, rif);
                if(s3d != null) s3d.drawSolid(mode.cadView());
            } else if (mode.drawmode == csiDrawModes.CSI_DM_PROFILO) {	// disegno profili
                this.drawProfilo(mode);
                
            } else if (mode.drawmode == csiDrawModes.CSI_DM_SEZIONE) {	// disegno sezioni
                this.drawSezione(mode);
                
            } else if (mode.drawmode == csiDrawModes.CSI_DM_SCHEMA) {	// disegno schema
                // Schema drawing uses getRif with no argument instead of a reference taken from a
                // Piano.
                rif = getRif();
                csiShape2D s2d = getShape2D(mode, rif);
                if (!Object.Equals(s2d, null)) s2d.draw(mode.cadView());
        	}
			
			// disegna elementi interni
			mode.parent = this;
            // mode.parent points at this element while the inner elements draw and is not reset
            // afterwards. Each inner element draws only if its canDraw accepts the mode.
            csiObject[] objs = getElementiInterni();
            if (objs != null) {
                foreach (csiElement obj in objs) {
                    if (obj.canDraw(mode)) {
                    	obj.draw(mode);
                    }
                }
            }

			mode.view.changeLayer(oldlayer);
		}
	}
}
