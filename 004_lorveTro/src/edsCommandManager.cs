using System;
using System.Collections.Generic;
using System.Windows.Forms;
using selbeZa;

namespace lorveTro
{
    /// <summary>
    /// Gestore dei comandi CAD (csiActionCommand.isActionCAD): apre la vista CAD, passa i comandi di
    /// disegno e di inserimento alla vista e gestisce le superfici (edsSurface)
    /// </summary>
    public class edsCommandManager
    {
        public static Form mainForm = null;
        public static Dictionary<string, string> results = null;
        public static csiActionCommand lastAction = null;

        public static Dictionary<string, string> handleCommand(csiActionCommand action)
        {
            results = null;
            lastAction = action;
            if (edsSurface.surfaces == null) edsSurface.init();

            switch (action.cmd)
            {
                case csiActionCommand.cmd_SHOW_CADEDITOR: ShowCADEditor(action); break;
                case csiActionCommand.cmd_CREATE_SURFACE:
                    edsSurface.addGroundSurface(action.name, action.points);
                    results = new Dictionary<string, string>();
                    results.Add("OK", edsSurface.existsSurface(action.name) ? "SI" : "NO");
                    break;
                case csiActionCommand.cmd_EXISTS_SURFACE:
                    results = new Dictionary<string, string>();
                    results.Add("Exists", edsSurface.existsSurface(action.name) ? "SI" : "NO");
                    break;
                case csiActionCommand.cmd_GET_SURFACE_Z:
                    {
                        double z = edsSurface.getZSurface(action.name, action.pt3D.x, action.pt3D.y);
                        results = new Dictionary<string, string>();
                        results.Add("z", double.IsNaN(z) ? "IsNaN" : z.ToString());
                        break;
                    }
                case csiActionCommand.cmd_REMOVE_SURFACE: edsSurface.removeSurface(action.name); break;
                case csiActionCommand.cmd_CALC_VOLUME_SURFACE:
                    results = new Dictionary<string, string>();
                    results.Add("volume", edsSurface.calcVolumeSurfaceByPrismiRetti(action.component, action.name, action.points, action.link).ToString());
                    break;
                default:
                    {
                        edsCADView view = getView(action);
                        if (view != null) results = executeOnView(view, action);
                        break;
                    }
            }
            return results;
        }

        /// <summary>
        /// la vista del comando, altrimenti quella attiva, altrimenti la prima vista CAD del modello
        /// </summary>
        public static edsCADView getView(csiActionCommand action)
        {
            if (action.view is edsCADView) return (edsCADView)action.view;
            if (action.target is edsCADView) return (edsCADView)action.target;
            if (action.sender is edsCADView) return (edsCADView)action.sender;
            if (csiTaskManager.activeView is edsCADView) return (edsCADView)csiTaskManager.activeView;
            if (action.component != null) return action.component.getView(1) as edsCADView;
            return null;
        }

        /// <summary>
        /// apre la vista CAD dell'oggetto (ot_type, objID) nel modo di disegno del comando
        /// </summary>
        public static void ShowCADEditor(csiActionCommand action)
        {
            edsCADView view = new edsCADView(action.component);
            view.ot_type = action.ot_type;
            view.objID = action.objID;
            view.drawmode = action.drawmode;
            view.bShowChildreen = true;
            frmCAD frm = new frmCAD();
            frm.edsCAD = view;
            frm.mainForm = mainForm;
            if (mainForm != null && mainForm.IsMdiContainer) frm.MdiParent = mainForm;
            frm.Show();
            csiTaskManager.activeView = view;
        }

        private static Dictionary<string, string> executeOnView(edsCADView view, csiActionCommand action)
        {
            Dictionary<string, string> res = null;
            csiObject obj = action.csiObj;
            switch (action.cmd)
            {
                case csiActionCommand.cmd_CAD_COMMAND: executeCadCommand(view, action); break;
                case csiActionCommand.cmd_EXECUTE_EXTERNAL_CAD: view.viewExternalEditor(); break;
                case csiActionCommand.cmd_INSERT_NEWOBJECT_PUNTUAL: view.insertNewObjectByPoint(obj, false, action.req); break;
                case csiActionCommand.cmd_INSERT_NEWOBJECT_LINEAR: view.insertNewObjectByLine(obj, false); break;
                case csiActionCommand.cmd_INSERT_NEWOBJECT_MULTILINE: view.insertNewObjectByPolyline(obj, false, false, action.req); break;
                case csiActionCommand.cmd_INSERT_NEWOBJECT_MULTILINE_WIDTH: view.insertNewObjectByMultiline(obj, action.width, false, false, action.req); break;
                case csiActionCommand.cmd_INSERT_NEWOBJECT_BLOCK: view.insertNewObjectByBlock(obj, false); break;
                case csiActionCommand.cmd_INSERT_NEWOBJECT_RECTANGLE: view.insertNewObjectByRectangle(obj, false); break;
                case csiActionCommand.cmd_INSERT_NEWOBJECT_CIRCULAR: view.insertNewObjectByCircle(obj, false); break;
                case csiActionCommand.cmd_INSERT_NEWSECTION: view.insertNewSection(obj); break;
                case csiActionCommand.cmd_UPDATE_SECTION: view.updateSection(obj); break;
                case csiActionCommand.cmd_INSERT_NEWOBJECTS_FROM_MULTILINE: view.insertNewObjectsFromPolylines(action.ot_type, false, false, action.req); break;
                case csiActionCommand.cmd_INSERT_NEWPOINTS_FROM_ENTITIES: view.insertNewObjectsPointsByEntities(action.ot_type, false, false, action.req); break;
                case csiActionCommand.cmd_INSERT_NEWPOINTS_FROM_LAYER: view.insertNewObjectsPointsByLayer(action.ot_type, false, false, action.req); break;
                case csiActionCommand.cmd_INSERT_NEWPOLYLINES_FROM_ENTITIES: view.insertNewObjectsPolylinesByEntities(action.ot_type, false, false, action.req); break;
                case csiActionCommand.cmd_GET_LAYERS:
                    {
                        // layer del file indicato (la vista non legge file di disegno: nessun risultato)
                        string[] layers = view.getLayers(action.filename);
                        if (layers == null) break;
                        res = new Dictionary<string, string>();
                        res.Add("Numlayers", layers.Length.ToString());
                        break;
                    }
            }
            return res;
        }

        /// <summary>
        /// comandi di disegno (drawcmd_*) sull'oggetto (ot_type, objID) del comando
        /// </summary>
        private static void executeCadCommand(edsCADView view, csiActionCommand action)
        {
            switch (action.cmd_cad)
            {
                case csiActionCommand.drawcmd_localizeObject: view.LocalizeElement(action.ot_type, action.objID, true); break;
                case csiActionCommand.drawcmd_highlightsObject: view.HighlightsElement(action.ot_type, action.objID); view.redraw(); break;
                case csiActionCommand.drawcmd_redraw_singleobj: view.RefreshView(action.component.getObject(action.ot_type, "ID", action.objID.ToString())); break;
                default: view.RefreshView(); break;
            }
        }
    }
}
