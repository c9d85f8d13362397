/*
 * Adds to distribution elements a Tipo chosen from a fixed drop-down list, empty connection hooks,
 * and drawing chosen per draw mode. That drawing is a 2D symbol, a 3D point shape lifted by the
 * Piano's "quota_pc", or a schema view. In schema mode, draw gives an unplaced point element a
 * position from the shared posLogX counter. It also asks a linear element with fewer than two
 * coordinates to create its connections first. Moving and placing in schema mode set Piano from
 * the element's Y coordinate.
 */
using System;
                using System.Windows.Forms;
                using System.ComponentModel;
                using csiInterface;

namespace selbeZa {
    public class csiDistributionFlowElement : csiDistributionElement {
        public csiDistributionFlowElement(csiComponent component) : base(component, 0) { }

        public csiDistributionFlowElement(csiComponent component, int index) : base(component, index) { }

        public csiDistributionFlowElement(csiComponent component, int index, Boolean bInit) : base(component, index) {
            if (bInit) init();
        }

        /// <summary>
        /// Static, so every instance in the process shares it. draw bumps posLogX once for each
        /// point element it finds at (0, 0) in the schema.
        /// </summary>
        public static double posLogX = 0;
        public static double posLogY = 0;

        /// <summary>
        /// Static choice list for Tipo; its first entry is the fallback passed to getCheckString.
        /// </summary>
        public static String[] _ListofTipo = new String[] {"(non assegnato)"};
        /// <summary>
        /// Makes the property grid show _ListofTipo as a drop-down for the Tipo property only. Any
        /// other property gets null and so no list.
        /// </summary>
        private class objStringConverter : StringConverter {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
                return true;
            }
            /// <summary>
            /// True means values outside the list cannot be typed in.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
                return true;	// return false if it can be edited
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
                if (context.PropertyDescriptor.Name.Equals("Tipo")){
					return new TypeConverter.StandardValuesCollection(_ListofTipo);
				}
				return null;
			}
		}

        [Description("Tipo")][Category("A) Generale")]
        [TypeConverterAttribute(typeof(objStringConverter))]
        public String Tipo {
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            set { setVar("Tipo",value); }
        }

        public override void init() {
            base.init();
        }

        public override void setDefault() {
            base.setDefault();
        }
        /// <summary>
        /// Both return 0 here; a subclass can override them.
        /// </summary>
        public virtual double getXe() {
            return 0;
        }
        public virtual double getYe() {
            return 0;
        }

		/// <summary>
		/// Empty hooks. draw calls createConnessioni with bForce false when a schema line has fewer
		/// than two coordinates.
		/// </summary>
		public virtual void updateConnessioni(csiDrawMode mode) { }

        public virtual void createConnessioni(csiDrawMode mode, bool bForce) { }

        /// <summary>
        /// The point representation moves the element in every mode. Only in schema mode is Piano
        /// then recomputed, either from the new Y as the "Z" value or from the Piano being drawn
        /// on.
        /// </summary>
        public override void moveLocation(csiDrawMode mode, double dx, double dy) {	// spostamento	
            csiRappresentazionePunto.moveLocation(this, mode, dx, dy);
            if (mode.drawmode == csiDrawModes.CSI_DM_SCHEMA) {	// disegno schema
                csiObject drawObject = component.getDrawObject(mode.view);
                if (drawObject.isSubClassOf("selbeZa.csiImpianto")) {
                    // calcolo il piano di posizionamento in base alla Z dell'oggetto
                    csiObject ogPiani = component.getObject(csiConstants.object_OT_PIANO);
                    if (ogPiani != null)    {
                        csiObject piano = ogPiani.selectObject("Z",getY(mode.drawmode));
                        if (piano != null) {
                            Piano = piano.getVarS("Nome");
                        }
                    }
                } else if (drawObject.csiType() == csiConstants.object_OT_PIANO) Piano = drawObject.getVarS("Nome");
            }
		}

        /// <summary>
        /// Only CSI_DM_SCHEMA changes the graph type, and linear geometry always uses the multiline
        /// representation.
        /// </summary>
        public override Boolean newGraphObject(csiNewObjectRequest req) {
        	String gtype = csiConstants.graph_PIANTA;
            IEdsCADView view = req.view as IEdsCADView;
			if(view.getDrawMode() == csiDrawModes.CSI_DM_SCHEMA) gtype = csiConstants.graph_SCHEMA;
        	if (getGeometryType(gtype).Equals(csiConstants.graph_PUNTUALE)) {
            	return csiRappresentazionePunto.newGraphObject(this, req);
            } else if (getGeometryType(gtype).Equals(csiConstants.graph_LINEARE)) {
            	return csiRappresentazioneMultiLinea.newGraphObject(this, req);
            } else if (getGeometryType(gtype).Equals(csiConstants.graph_AREALE)) {
            	return csiRappresentazioneArea.newGraphObject(this, req);
            } else {
                return false;
            }
        }

        public override Boolean setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, int index) {	// nuovo punto   
            csiObject drawObject = component.getDrawObject(mode.view);
            csiRifInfo rif = getRif(drawObject);

            setX(mode.drawmode, X);
            setY(mode.drawmode, Y);

            // In schema mode the Piano lookup by Y runs whatever the type of the object drawn on.
            // If no Piano matches, Piano is left as it was.
            if (mode.drawmode == csiDrawModes.CSI_DM_SCHEMA) {	// disegno schema
                if (drawObject.isSubClassOf("selbeZa.csiImpianto")) {}

                // calcolo il piano di posizionamento in base alla Z dell'oggetto
                csiObject ogPiani = component.getObject(csiConstants.object_OT_PIANO);
                if (ogPiani != null) {
                    csiObject piano = ogPiani.selectObject("Z", Y);
                    if (piano != null) Piano = piano.getVarS("Nome");
                }

            } else if (mode.drawmode == csiDrawModes.CSI_DM_PIANTA) {	// disegno pianta	
                if (drawObject.csiType() == csiConstants.object_OT_PIANO) Piano = drawObject.getVarS("Nome");
            }
            return true;
        }

        /// <summary>
        /// Always uses the point representation, whatever the geometry type.
        /// </summary>
        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif) {
            return csiRappresentazionePunto.getShape3D(this, mode, rif);
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif) {
            String gtype = getGeometryType(csiObject.getGraphType(mode.drawmode));
            if (gtype.Equals(csiConstants.graph_PUNTUALE)) {
                return csiRappresentazionePunto.getShape2D(this,mode, rif);
            } else if (gtype.Equals(csiConstants.graph_LINEARE)) {
                return csiRappresentazioneMultiLinea.getShape2D(this, mode, rif);
            } else if (gtype.Equals(csiConstants.graph_AREALE)) {
                return csiRappresentazioneArea.getShape2D(this, mode, rif);
            }
            return null;
        }

        public override void draw(csiDrawMode mode) {
        	csiObject drawObject = component.getDrawObject(mode.view);
            string layer = getLayerName(mode);
			mode.view.addLayer(layer,csiColor.foreground,0,true);
        	string oldlayer = mode.view.changeLayer(layer);
            if (mode.drawmode == csiDrawModes.CSI_DM_PIANTA) {	// disegno pianta			
                // disegnare il simbolo dell'elemento
            	csiRifInfo rif = getRif(drawObject);
            	csiShape2D s2d = getShape2D(mode, rif);
                if(s2d != null) s2d.draw(mode.cadView());
            } else if (mode.drawmode == csiDrawModes.CSI_DM_ASSONOMETRIA) {	// disegno assonometria
                csiRifInfo rif = getRif(drawObject);
                csiObject piano = getObjPiano();
                // Raises the reference z by the Piano's "quota_pc": rif.z 0 with quota_pc 3
                // becomes 3.
                if (piano != null) rif.z += piano.getVarD("quota_pc");
                csiShape3D s3d = getShape3D(mode,rif);
                if(s3d != null) s3d.drawSolid(mode.cadView());
            } else if (mode.drawmode == csiDrawModes.CSI_DM_SEZIONE) {	// disegno sezioni
            	csiRifInfo rif = getRif(drawObject);
            	csiShape2D s2d = getShape2D(mode, rif);
                if(s2d != null) s2d.draw(mode.cadView());
            } else if (mode.drawmode == csiDrawModes.CSI_DM_SCHEMA) {	// disegno schema	
                if (this.getGeometryType(csiConstants.graph_SCHEMA).Equals(csiConstants.graph_PUNTUALE)) {	// punto
                    // A point element still at (0, 0) counts as unplaced and gets X from the
                    // pre-incremented counter, so the first gets 1 and the next 2. Y is set to
                    // quota_pc + 1 when a Piano is named and found, for example 7 for quota_pc 6.
                    if (getX(mode.drawmode) == 0 && getY(mode.drawmode) == 0) {
						setX(mode.drawmode, posLogX += 1);
						if (!this.Piano.Equals("")) {
                            csiObject piano = this.getObjPiano();
                            if (piano != null) setY(mode.drawmode, piano.getVarD("quota_pc") + 1);
                        }
                    }
                } else if (this.getGeometryType(csiConstants.graph_SCHEMA).Equals(csiConstants.graph_LINEARE)) {	// linea
                    // Reloads coords into the shared field; a null or one-point line triggers
                    // createConnessioni before drawing.
                    coords = this.loadCoords(mode.drawmode);
                    if (coords == null || coords.Length < 2) {
                        this.createConnessioni(mode, false);
                    }
                }

                csiRifInfo rif = getRif(drawObject);
            	csiShape2D s2d = getShape2D(mode, rif);
            	if(s2d != null) s2d.draw(mode.cadView());
            }
            mode.view.changeLayer(oldlayer);
        }
    }
}
