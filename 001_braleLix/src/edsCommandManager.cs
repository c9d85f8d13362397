using System.Collections.Generic;
using System.Windows.Forms;
using selbeZa;

namespace braleLix
{
    /// <summary>
    /// Gestore dei comandi GIS (csiActionCommand.isActionGIS): apre la mappa del modello, vi fa
    /// scegliere un punto o un riquadro, passa l'inserimento di un punto o di una polilinea e la localizzazione alla vista mappa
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
            switch (action.cmd)
            {
                case csiActionCommand.cmd_SHOW_GISEDITOR: ShowGISEditor(action); break;
                case csiActionCommand.cmd_GETMAP_POINT:
                    {
                        frmMAP frm = getMapDialog(action, 1);
                        if (frm.point != null)
                        {
                            results = new Dictionary<string, string>();
                            results.Add("Lat", frm.point[0].ToString());
                            results.Add("Long", frm.point[1].ToString());
                        }
                        break;
                    }
                case csiActionCommand.cmd_GETMAP_BBOX:
                    {
                        frmMAP frm = getMapDialog(action, 2);
                        if (frm.bbox != null)
                        {
                            results = new Dictionary<string, string>();
                            results.Add("Lat1", frm.bbox[0].ToString());
                            results.Add("Long1", frm.bbox[1].ToString());
                            results.Add("Lat2", frm.bbox[2].ToString());
                            results.Add("Long2", frm.bbox[3].ToString());
                        }
                        break;
                    }
                case csiActionCommand.cmd_GIS_COMMAND:
                    {
                        // comandi di disegno sulla mappa: localizza l'oggetto (ot_type, objID)
                        edsGISView view = getView(action);
                        if (view != null && action.cmd_cad == csiActionCommand.drawcmd_localizeObject) view.LocalizeElement(action.ot_type, action.objID, action.mode == 1);
                        break;
                    }
                case csiActionCommand.cmd_INSERT_NEWOBJECT_PUNTUAL:
                    {
                        edsGISView view = getView(action);
                        if (view != null) view.insertNewObjectByPoint(action.csiObj, false, action.req);
                        break;
                    }
                case csiActionCommand.cmd_INSERT_NEWOBJECT_MULTILINE:
                    {
                        edsGISView view = getView(action);
                        if (view != null) view.insertNewObjectByPolyline(action.csiObj, false, false, action.req);
                        break;
                    }
            }
            return results;
        }

        /// <summary>
        /// la vista del comando, altrimenti quella attiva, altrimenti la prima vista mappa del modello
        /// </summary>
        public static edsGISView getView(csiActionCommand action)
        {
            if (action.view is edsGISView) return (edsGISView)action.view;
            if (action.sender is edsGISView) return (edsGISView)action.sender;
            if (csiTaskManager.activeView is edsGISView) return (edsGISView)csiTaskManager.activeView;
            if (action.component != null) return action.component.getView(4) as edsGISView;
            return null;
        }

        /// <summary>
        /// apre la mappa dell'oggetto (ot_type, objID)
        /// </summary>
        public static void ShowGISEditor(csiActionCommand action)
        {
            // la mappa disegna il territorio del modello: come il modello stradale, uno e un solo territorio
            action.component.checkSingleObj(csiComponent.csiType.TERRITORIO);
            // e la sua georeferenziazione (una sola), che "Imposta territorio" porta su EPSG:3857
            action.component.checkSingleObj(257);
            edsGISView view = new edsGISView(action.component);
            view.ot_type = action.ot_type;
            view.csiObjDraw = action.component.getObject(action.ot_type, "ID", action.objID.ToString());
            view.OnViewLoad();
            frmMAP frm = new frmMAP();
            frm.edsGIS = view;
            frm.mode = 0;
            if (mainForm != null && mainForm.IsMdiContainer) frm.MdiParent = mainForm;
            frm.Show();
            csiTaskManager.activeView = view;
        }

        // mappa modale per la scelta di un punto (mode 1) o di un riquadro (mode 2) attorno a action.pt
        private static frmMAP getMapDialog(csiActionCommand action, int mode)
        {
            frmMAP frm = new frmMAP();
            frm.edsGIS = new edsGISView(action.component);
            frm.mode = mode;
            frm.center = action.pt;
            frm.ShowDialog();
            return frm;
        }
    }
}
