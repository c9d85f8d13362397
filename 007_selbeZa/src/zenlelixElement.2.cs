/*
 * Handles a generic product element: its command list and Tags action, placement, and drawing per
 * draw mode on its own layer. Placement uses the point, line, multiline or area representation
 * chosen by geometry type. ExecuteAction rebuilds the dictionary from getCommands to turn an
 * action number back into a title. The 3D shape is built only when a Tipologia is set. It uses the
 * stored coordinates made relative to the first vertex, extruded by getAltezzaEstrusione and moved
 * to the reference plus the element's own position.
 */
using System;
                using System.Collections.Generic;
                using System.Linq;
                using System.Windows.Forms;
                using Newtonsoft.Json;
                using System.Xml.Linq;
                using zenlelixInterface;

namespace selbeZa {
	public class zenlelixElement : zenlelixProduct {
		public zenlelixElement(zenlelixComponent component) : base(component, 0) {}
		
		public zenlelixElement(zenlelixComponent component, int index) : base(component, index) {}
		
		public zenlelixElement(zenlelixComponent component, int index, Boolean bInit) : base(component, index) {
			if (bInit) init();
		}

        public override void init() {
			base.init();
        }

        public override void setDefault() {
            base.setDefault();
        }
        /// <summary>
        /// In schema mode, moves go through the point representation; other modes use the base
        /// move.
        /// </summary>
        public override void moveLocation(zenlelixDrawMode mode, double dx, double dy) {	// spostamento	
            if (mode.drawmode != zenlelixDrawModes.ZENLELIX_DM_SCHEMA) {	// non disegno schema
                base.moveLocation(mode, dx, dy);
            } else {
                zenlelixRappresentazionePunto.moveLocation(this,mode, dx,dy);
            }
        }

        /// <summary>
        /// The graph type is graph_SCHEMA in schema mode and graph_PIANTA otherwise. The geometry
        /// type then picks the representation, and any other type returns false.
        /// </summary>
        public override Boolean newGraphObject(zenlelixNewObjectRequest req) {	// disegna l'oggetto con l'apposito mouse cursor
            String gtype = zenlelixConstants.graph_PIANTA;
            IEdsCADView view = req.view as IEdsCADView;
            if (view.getDrawMode() == zenlelixDrawModes.ZENLELIX_DM_SCHEMA) gtype = zenlelixConstants.graph_SCHEMA;
            if (getGeometryType(gtype).Equals(zenlelixConstants.graph_PUNTUALE)) {
                return zenlelixRappresentazionePunto.newGraphObject(this, req);
            } else if (getGeometryType(gtype).Equals(zenlelixConstants.graph_LINEARE)) {
                if (isMultiline()) return zenlelixRappresentazioneMultiLinea.newGraphObject(this, req);
                return zenlelixRappresentazioneLinea.newGraphObject(this, req);
            } else if (getGeometryType(gtype).Equals(zenlelixConstants.graph_AREALE)) {
                return zenlelixRappresentazioneArea.newGraphObject(this, req);
            } else {
                return false;
            }
        }

        /// <summary>
        /// Makes X and Y relative to the base point of the object linked to the view, changing the
        /// caller's arrays. It then passes them to the area or multiline representation by geometry
        /// type.
        /// </summary>
        public override Boolean setLocation(zenlelixDrawMode mode, double[] X, double[] Y, double[] Z, ref zenlelixNewObjectRequest req, int index) {
            zenlelixObjectLink link = new zenlelixObjectLink(mode.view.getZenlelixObject());
            zenlelixObject obj = link.getZenlelixObject(component);
            if (obj != null) {
                point3D pt = obj.getBasePoint();
                for (int i = 1; i <= X.Length; i++) {
                    X[i - 1] -= pt.x;
                    Y[i - 1] -= pt.y;
                }

                Boolean bResult = false;
                if (getGeometryType(zenlelixObject.getGraphType(mode.drawmode)).Equals(zenlelixConstants.graph_AREALE)) {
                    bResult = zenlelixRappresentazioneArea.setLocation(this, mode, X, Y, Z,false);
                } else if (getGeometryType(zenlelixObject.getGraphType(mode.drawmode)).Equals(zenlelixConstants.graph_LINEARE)) {
                    bResult = zenlelixRappresentazioneMultiLinea.setLocation(this, mode, X, Y, Z,false);
                }
            }
            return false;
        }

        /// <summary>
        /// Stores X and Y for the draw mode. Unlike the building and distribution elements, it sets
        /// no Piano, and it always returns true.
        /// </summary>
        public override Boolean setLocation(zenlelixDrawMode mode,double X, double Y, double Z, ref zenlelixNewObjectRequest req, int index) {	// nuovo punto   
            zenlelixObject drawObject = component.getDrawObject(mode.view);
            zenlelixRifInfo rif = getRif(drawObject);
            setX(mode.drawmode, X);
            setY(mode.drawmode, Y);
            return true;
        }

        /// <summary>
        /// Changes the command in place: editing the column view with column_ALL narrows the
        /// columns to "Nome". Every other command comes back untouched.
        /// </summary>
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac) {
            switch (ac.cmd) {
                case zenlelixConstants.action_EDIT_COLUMN_VIEW:
                    if (ac.mode == zenlelixConstants.column_ALL) ac.columns = "Nome";
                    break;
            }
            return ac;
        }

        public override Dictionary<string,zenlelixActionCommand> getCommands() {
            // Starts from the base dictionary, or an empty one when the base returns null; type
            // 210 drops its "Tipologia" entry.
            Dictionary<string,zenlelixActionCommand> cmds = base.getCommands();
            if (Object.Equals(cmds, null)) cmds = new Dictionary<string,zenlelixActionCommand>();
            if (zenlelixType() == 210) cmds.Remove("Tipologia");

            zenlelixActionCommand actCmd;
            if (canExploreData()) {
                actCmd = new zenlelixActionCommand(component, this);
                actCmd.cmd = zenlelixConstants.action_EXECUTE_DATA_EXPLORER;
                actCmd.ot_type = zenlelixType();
                actCmd.title = "Esplora dati";
                actCmd.icon = edsDataIconList.DOC_GRID_CHECK;
                actCmd.bDataEditView = true;
                // Entries are keyed by title, so Add throws ArgumentException if the base already
                // has "Esplora dati"; the same holds for "Tags" below.
                cmds.Add(actCmd.title, actCmd);
            }

            if (useTags()) {
                actCmd = new zenlelixActionCommand(component, this);
                // The Tags command number is the count plus one at this point: with three base
                // entries and the data explorer it is 5.
                actCmd.cmd = cmds.Count + 1;
                actCmd.bSend2obj = true;
                actCmd.title = "Tags";
                actCmd.icon = 1333;
                // abilita su gestione dati locale
                actCmd.bDataListView = true;
                actCmd.bCADView = true;
                actCmd.bDataEditView = true;
                cmds.Add(actCmd.title, actCmd);
            }

            return cmds;
        }

        /// <summary>
        /// Rebuilds the command dictionary to map the action number back to a title. Any title
        /// starting with "Tags" opens tags on the data grid editor or the CAD view, chosen by the
        /// sender's runtime type name, and returns true even when neither matches.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
            string cmd = component.getCommandKey(getCommands(), action);
            if (cmd.StartsWith("Tags")) {
                if (sender.GetType().Name == edsClassNames._frmDataGridEditor) (sender as IEdsListView).onTags();
                else if (sender.GetType().Name == edsClassNames._edsCADView) (sender as IEdsCADView).onTags();
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif) {
            String gtype = getGeometryType(zenlelixObject.getGraphType(mode.drawmode));
            if (gtype.Equals(zenlelixConstants.graph_PUNTUALE)) {
                return zenlelixRappresentazionePunto.getShape2D(this, mode, rif);
            } else if (gtype.Equals(zenlelixConstants.graph_LINEARE)) {
                return zenlelixRappresentazioneMultiLinea.getShape2D(this, mode, rif);
            } else if (gtype.Equals(zenlelixConstants.graph_AREALE)) {
                return zenlelixRappresentazioneArea.getShape2D(this, mode, rif);
            }
            return null;
        }

        /// <summary>
        /// Returns null without a Tipologia, and an empty shape rather than null when there are no
        /// coordinates.
        /// </summary>
        public override zenlelixShape3D getShape3D(zenlelixDrawMode mode, zenlelixRifInfo rif) {
            zenlelixTipologia tip = getTipologia();
            if (Object.Equals(tip, null)) return null;
            zenlelixShape3D shape = new zenlelixShape3D();
            coords = loadCoords(mode.drawmode);
            if (coords == null || coords.Length == 0) return shape;
            double base_z = 0;
            point3D[] pts = new point3D[coords.Length];
            // base_z is 0, so each point keeps its stored z.
            for (int i = 1; i <= pts.Length; i++) pts[i - 1] = new point3D(coords[i - 1].x, coords[i - 1].y, base_z + coords[i - 1].z);

            // Subtracts the first vertex from all vertices, walking backwards so pts[0] is changed
            // last and the others subtract its original value. For example, (10,5), (14,5), (14,8)
            // become (0,0), (4,0), (4,3). The in-place change works because point3D is a class.
            foreach (point3D pt in pts.Reverse()) {
                pt.x -= pts[0].x; pt.y -= pts[0].y;
            }
            // Extrudes the relative outline by getAltezzaEstrusione.
            shape.makePolylineXY(pts, getAltezzaEstrusione(),true,true,true);
            // Without a reference, the shape stays relative to its first vertex. With one, it
            // moves to rif plus the element's own coordinates for the draw mode.
            if (!Object.Equals(rif, null)) shape.translate(rif.x + getX(mode.drawmode), rif.y + getY(mode.drawmode), rif.z + getZ(mode.drawmode));
            shape.setTooltip(getTooltip(mode));
            shape.setLink(zenlelixType(), ID);

            return shape;
        }

        public override void draw(zenlelixDrawMode mode) {
            zenlelixObject drawObject = component.getDrawObject(mode.view);
			mode.view.addLayer(getLayerName(mode),zenlelixColor.foreground,0,true);
        	string oldlayer = mode.view.changeLayer(getLayerName(mode));
        	zenlelixRifInfo rif = null;
            if (mode.drawmode == zenlelixDrawModes.ZENLELIX_DM_PIANTA) {	// disegno pianta			
                // disegnare il simbolo dell'elemento
                if(coords == null) coords = loadCoords(mode.drawmode);
                // coords is loaded just above only while the field is still null, so an earlier
                // load is reused; if none load, draw returns.
                if(coords == null) return;
            	// Plan drawing passes a null reference.
            	zenlelixShape2D s2d = getShape2D(mode, rif);
                if(s2d != null) s2d.draw(mode.cadView());
            } else if (mode.drawmode == zenlelixDrawModes.ZENLELIX_DM_ASSONOMETRIA) {	// disegno assonometria
                if(coords == null) coords = loadCoords(mode.drawmode);
                if(coords == null) return;
                // Axonometric drawing takes its reference from the object being drawn on.
                rif = getRif(drawObject);
                zenlelixShape3D s3d = getShape3D(mode,rif);
                if(s3d != null) s3d.drawSolid(mode.cadView());
            } else if (mode.drawmode == zenlelixDrawModes.ZENLELIX_DM_SCHEMA) {	// disegno schema	
                // Schema drawing uses getRif with no argument.
                rif = getRif();
            	zenlelixShape2D s2d = getShape2D(mode, rif);
            	if(s2d != null) s2d.draw(mode.cadView());
            }
        	mode.view.changeLayer(oldlayer);
        }

    }
}
