/*
 * Gives a distribution element a Piano string, the "Nome" of an OT_PIANO object, and the
 * ICsiElementoImpianto members, which here return neutral values apart from the point. Both
 * setLocation overloads store the coordinates first and then take Piano from the object being
 * drawn on, or in schema mode from the Y coordinate. The array overload always builds an area.
 * getImpiantoPoint lifts the element's point by the Piano's "quota_pc".
 */
using System;
                using System.Windows.Forms;
                using System.ComponentModel;
                using System.Drawing.Design;
                using csiInterface;

namespace selbeZa {
	public class csiDistributionElement : csiElement, ICsiElementoImpianto {
		public csiDistributionElement(csiComponent component) : base(component, 0) {}
		
		public csiDistributionElement(csiComponent component, int index) : base(component, index) { }
		
		public csiDistributionElement(csiComponent component, int index, Boolean bInit) : base(component, index) {
			if (bInit) init();
		}

        /// <summary>
        /// Kept as the plain "Nome" string; getObjPiano and isInPiano match it exactly.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))][Description("Piano su cui è posizionato l'elemento")][Category("B) Posizione")]
        public string Piano {
            get { return getVarS("Piano"); }
            set { setVar("Piano", value); }
        }

        public override void init() {
            base.init();
        }

        public override void setDefault() {
            base.setDefault();
        }

        public override string getPiano() {
            return Piano;
        }

		/// <summary>
		/// For "Piano", the user picks an OT_PIANO object and its "Nome" is returned, or an empty
		/// string if none is picked. All other names fall through to the base.
		/// </summary>
		public override string find(object sender,string varname, string value) {
            switch (varname) {
                case "Piano":
                    csiObject obj = csiActionCommand.SelectByListEditor(component,this,"Seleziona elemento",csiConstants.object_OT_PIANO,"",true);
                    if (!Object.Equals(obj, null)) {
                        return obj.getVarS("Nome");
                    }
                    return "";
				default:
					return base.find(sender,varname,value);
			}
		}
		/// <summary>
		/// The cast follows base.copyFrom, so a source of another type throws InvalidCastException
		/// after the base copy has run.
		/// </summary>
		public override void copyFrom(csiObject csiObj) {
			base.copyFrom(csiObj);
			csiDistributionElement obj = (csiDistributionElement)csiObj;
			Piano = obj.Piano;
		}

        public override Boolean isInPiano(csiObject piano) {
            return piano.getVarS("Nome").Equals(Piano);
        }
        public csiObject getObjPiano() {            
            return component.getObject(csiConstants.object_OT_PIANO, "Nome", Piano);
        }
        public csiObject getObjVano() {
            return null;
        }

        public virtual string getNomePiano() {
            return Piano;
        }

        /// <summary>
        /// Returns 0 for any name, direction and end; a subclass can override it.
        /// </summary>
        public virtual double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end) {
            double val = 0;

            return val;
        }
        /// <summary>
        /// Starts from getPoint for the draw mode and adds the Piano's "quota_pc" to z. A point at
        /// z 0.5 on a Piano with quota_pc 3.0 gives z 3.5. Without a Piano, z stays as getPoint
        /// gave it.
        /// </summary>
        public virtual point3D getImpiantoPoint(int drawmode) {
            point3D pt = getPoint(drawmode);
            csiObject piano = getObjPiano();
            if (piano != null) pt.z += piano.getVarD("quota_pc");
            return pt;
        }

        /// <summary>
        /// Returning null marks this element as an end of the chain in both directions.
        /// </summary>
        public virtual ICsiElementoImpianto getImpiantoNext() {
            return null;
        }
        public virtual ICsiElementoImpianto getImpiantoPrevious() {
            return null;
        }
        /// <summary>
        /// Z is ignored and the result is always true; Piano changes only under the mode rules
        /// below.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, int index) {   // nuovo punto   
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
                        // The schema Y coordinate is what selects the Piano, passed as its "Z"
                        // value.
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
        /// Shifts X and Y in place by the base point of the object linked to the view; for example,
        /// base point (10, 0) turns vertex (12, 4) into (2, 4). It then always builds an area, and
        /// returns false when no object is linked or the area is rejected.
        /// </summary>
        public override Boolean setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index) {
            csiObjectLink link = new csiObjectLink(mode.view.getCsiObject());
            csiObject obj = link.getCsiObject(component);
            if (obj != null) {
                point3D pt = obj.getBasePoint();
                for (int i = 1; i <= X.Length; i++) {
                    X[i - 1] -= pt.x;
                    Y[i - 1] -= pt.y;
                }

                bool bResult = false;
                bResult = csiRappresentazioneArea.setLocation(this, mode, X, Y, Z, false);
                if (bResult) {
                    csiObject drawObject = component.getDrawObject(mode.view);
                    if (mode.drawmode == csiDrawModes.CSI_DM_PIANTA) {
                        if (drawObject.csiType() == csiConstants.object_OT_PIANO) Piano = drawObject.getVarS("Nome");
                    } else if (mode.drawmode == csiDrawModes.CSI_DM_SCHEMA) {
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
    }
}
