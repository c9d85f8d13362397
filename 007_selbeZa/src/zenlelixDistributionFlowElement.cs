using System;
                using System.Windows.Forms;
                using System.ComponentModel;
                using zenlelixInterface;

namespace selbeZa {
    /// <summary>
    /// Flow element drawn as a point, line or area, with a shared counter for automatic schematic
    /// placement.
    /// </summary>
    public class zenlelixDistributionFlowElement : zenlelixDistributionElement {
        public zenlelixDistributionFlowElement(zenlelixComponent component) : base(component, 0) { }

        public zenlelixDistributionFlowElement(zenlelixComponent component, int index) : base(component, index) { }

        public zenlelixDistributionFlowElement(zenlelixComponent component, int index, Boolean bInit) : base(component, index) {
            if (bInit) init();
        }

        /// <summary>
        /// Shared across all instances; draw increments posLogX so unplaced elements line up along
        /// X on the schematic.
        /// </summary>
        public static double posLogX = 0;
        public static double posLogY = 0;

        /// <summary>
        /// Allowed "Tipo" values; the first entry is also the default when the stored value is
        /// missing.
        /// </summary>
        public static String[] _ListofTipo = new String[] {"(non assegnato)"};
        private class objStringConverter : StringConverter {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
                return true;
            }
            /// <summary>
            /// Exclusive list, so the property grid allows only the listed values.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
                return true;	// return false if it can be edited
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
                // Only "Tipo" has a list; other properties return null.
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
        public virtual double getXe() {
            return 0;
        }
        public virtual double getYe() {
            return 0;
        }

		public virtual void updateConnessioni(zenlelixDrawMode mode) { }

        public virtual void createConnessioni(zenlelixDrawMode mode, bool bForce) { }

        /// <summary>
        /// Moves always go through the point representation; on the schematic the floor is then
        /// read again from the new Y.
        /// </summary>
        public override void moveLocation(zenlelixDrawMode mode, double dx, double dy) {	// spostamento	
            zenlelixRappresentazionePunto.moveLocation(this, mode, dx, dy);
            if (mode.drawmode == zenlelixDrawModes.ZENLELIX_DM_SCHEMA) {	// disegno schema
                zenlelixObject drawObject = component.getDrawObject(mode.view);
                if (drawObject.isSubClassOf("selbeZa.zenlelixImpianto")) {
                    // calcolo il piano di posizionamento in base alla Z dell'oggetto
                    zenlelixObject ogPiani = component.getObject(zenlelixConstants.object_OT_PIANO);
                    if (ogPiani != null)    {
                        zenlelixObject piano = ogPiani.selectObject("Z",getY(mode.drawmode));
                        if (piano != null) {
                            Piano = piano.getVarS("Nome");
                        }
                    }
                } else if (drawObject.zenlelixType() == zenlelixConstants.object_OT_PIANO) Piano = drawObject.getVarS("Nome");
            }
		}

        public override Boolean newGraphObject(zenlelixNewObjectRequest req) {
        	String gtype = zenlelixConstants.graph_PIANTA;
            IEdsCADView view = req.view as IEdsCADView;
			// Only the schematic changes the geometry lookup; map and other views use the plan
			// geometry.
			if(view.getDrawMode() == zenlelixDrawModes.ZENLELIX_DM_SCHEMA) gtype = zenlelixConstants.graph_SCHEMA;
        	if (getGeometryType(gtype).Equals(zenlelixConstants.graph_PUNTUALE)) {
            	return zenlelixRappresentazionePunto.newGraphObject(this, req);
            } else if (getGeometryType(gtype).Equals(zenlelixConstants.graph_LINEARE)) {
            	return zenlelixRappresentazioneMultiLinea.newGraphObject(this, req);
            } else if (getGeometryType(gtype).Equals(zenlelixConstants.graph_AREALE)) {
            	return zenlelixRappresentazioneArea.newGraphObject(this, req);
            } else {
                return false;
            }
        }

        public override Boolean setLocation(zenlelixDrawMode mode, double X, double Y, double Z, ref zenlelixNewObjectRequest req, int index) {	// nuovo punto   
            zenlelixObject drawObject = component.getDrawObject(mode.view);
            zenlelixRifInfo rif = getRif(drawObject);

            setX(mode.drawmode, X);
            setY(mode.drawmode, Y);

            // Here the floor is picked from Y on any schematic, whether or not the drawing object
            // is a plant, because the preceding check has an empty body.
            if (mode.drawmode == zenlelixDrawModes.ZENLELIX_DM_SCHEMA) {	// disegno schema
                if (drawObject.isSubClassOf("selbeZa.zenlelixImpianto")) {}

                // calcolo il piano di posizionamento in base alla Z dell'oggetto
                zenlelixObject ogPiani = component.getObject(zenlelixConstants.object_OT_PIANO);
                if (ogPiani != null) {
                    zenlelixObject piano = ogPiani.selectObject("Z", Y);
                    if (piano != null) Piano = piano.getVarS("Nome");
                }

            } else if (mode.drawmode == zenlelixDrawModes.ZENLELIX_DM_PIANTA) {	// disegno pianta	
                if (drawObject.zenlelixType() == zenlelixConstants.object_OT_PIANO) Piano = drawObject.getVarS("Nome");
            }
            return true;
        }

        /// <summary>
        /// Always 3D as a point, whatever the geometry type.
        /// </summary>
        public override zenlelixShape3D getShape3D(zenlelixDrawMode mode, zenlelixRifInfo rif) {
            return zenlelixRappresentazionePunto.getShape3D(this, mode, rif);
        }

        public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif) {
            String gtype = getGeometryType(zenlelixObject.getGraphType(mode.drawmode));
            if (gtype.Equals(zenlelixConstants.graph_PUNTUALE)) {
                return zenlelixRappresentazionePunto.getShape2D(this,mode, rif);
            } else if (gtype.Equals(zenlelixConstants.graph_LINEARE)) {
                return zenlelixRappresentazioneMultiLinea.getShape2D(this, mode, rif);
            } else if (gtype.Equals(zenlelixConstants.graph_AREALE)) {
                return zenlelixRappresentazioneArea.getShape2D(this, mode, rif);
            }
            return null;
        }

        public override void draw(zenlelixDrawMode mode) {
        	zenlelixObject drawObject = component.getDrawObject(mode.view);
            string layer = getLayerName(mode);
			mode.view.addLayer(layer,zenlelixColor.foreground,0,true);
        	string oldlayer = mode.view.changeLayer(layer);
            if (mode.drawmode == zenlelixDrawModes.ZENLELIX_DM_PIANTA) {	// disegno pianta			
                // disegnare il simbolo dell'elemento
            	zenlelixRifInfo rif = getRif(drawObject);
            	zenlelixShape2D s2d = getShape2D(mode, rif);
                if(s2d != null) s2d.draw(mode.cadView());
            } else if (mode.drawmode == zenlelixDrawModes.ZENLELIX_DM_ASSONOMETRIA) {	// disegno assonometria
                zenlelixRifInfo rif = getRif(drawObject);
                zenlelixObject piano = getObjPiano();
                // In 3D the reference is lifted by the floor's "quota_pc" so elements sit at floor
                // height.
                if (piano != null) rif.z += piano.getVarD("quota_pc");
                zenlelixShape3D s3d = getShape3D(mode,rif);
                if(s3d != null) s3d.drawSolid(mode.cadView());
            } else if (mode.drawmode == zenlelixDrawModes.ZENLELIX_DM_SEZIONE) {	// disegno sezioni
            	zenlelixRifInfo rif = getRif(drawObject);
            	zenlelixShape2D s2d = getShape2D(mode, rif);
                if(s2d != null) s2d.draw(mode.cadView());
            } else if (mode.drawmode == zenlelixDrawModes.ZENLELIX_DM_SCHEMA) {	// disegno schema	
                if (this.getGeometryType(zenlelixConstants.graph_SCHEMA).Equals(zenlelixConstants.graph_PUNTUALE)) {	// punto
                    // An unplaced point at (0,0) gets the next X from the shared counter and a Y
                    // one unit above its floor's "quota_pc". Example: "quota_pc" of 3 gives Y = 4.
                    // With no floor, Y stays 0.
                    if (getX(mode.drawmode) == 0 && getY(mode.drawmode) == 0) {
						setX(mode.drawmode, posLogX += 1);
						if (!this.Piano.Equals("")) {
                            zenlelixObject piano = this.getObjPiano();
                            if (piano != null) setY(mode.drawmode, piano.getVarD("quota_pc") + 1);
                        }
                    }
                } else if (this.getGeometryType(zenlelixConstants.graph_SCHEMA).Equals(zenlelixConstants.graph_LINEARE)) {	// linea
                    coords = this.loadCoords(mode.drawmode);
                    // A line with fewer than two points has its connections built instead of being
                    // drawn from stored coordinates.
                    if (coords == null || coords.Length < 2) {
                        this.createConnessioni(mode, false);
                    }
                }

                zenlelixRifInfo rif = getRif(drawObject);
            	zenlelixShape2D s2d = getShape2D(mode, rif);
            	if(s2d != null) s2d.draw(mode.cadView());
            }
            mode.view.changeLayer(oldlayer);
        }
    }
}
