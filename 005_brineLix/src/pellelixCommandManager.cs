/*
 * Routes action commands to import and export handlers by numeric command code. Each handler
 * passes the component to a form and shows it modally, or for KML mode 1 exports directly. For a
 * non-generic object type, the target object's checkActionCommand is consulted first, and a null
 * answer stops the command. results is reset to null on each call, and no handler here assigns it,
 * so null is returned.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using selbeZa;

namespace brineLix
{
    public class edsCommandManager
    {
        public static Form mainForm = null;
        /// <summary>
        /// Static and reset at the start of each handleCommand call.
        /// </summary>
        public static Dictionary<string, string> results = null;
        public static csiActionCommand lastAction = null;

        public static Dictionary<string, string> handleCommand(csiActionCommand action)
        {
            csiObject obj = null;
            results = null;
            // Generic actions skip the object check and go straight to dispatch.
            if (action.ot_type != csiComponent.csiObjectType.generic)
            {
                obj = action.component.getObject(action.ot_type);
                // A found object that returns null from checkActionCommand vetoes the command. A
                // missing object lets it proceed.
                if (obj != null && obj.checkActionCommand(action) == null) { return results; }
            };

            // Codes not listed here do nothing and just return results.
            switch (action.cmd)
            {
                case 148: { ImportXLS(action); break; }
                case 131: { ExportXLS(action); break; }
                case 160: { ExportIfc(action); break; }
                case 157: { ExportFattura(action); break; }
                case 151: { ImportKML(action); break; }
                case 152: { ExportKML(action); break; }
                case 168: { ExportSWMM(action); break; }
            }

            return results;
        }

        public static void ImportXLS(csiActionCommand ac)
        {
            frmImport fl = new frmImport();
            fl.component = ac.component;
            fl.ext = "xls";
            fl.ShowDialog();
        }

        public static void ExportXLS(csiActionCommand ac)
        {
            frmExport fl = new frmExport();
            fl.component = ac.component;
            fl.ext = "xls";
            fl.ShowDialog();
        }

        public static void ExportFattura(csiActionCommand ac)
        {
            frmExportFattura ff = new frmExportFattura();
            ff.component = ac.component;
            // The invoice number is taken from the action name and later used to look up the
            // invoice by "Numero".
            ff.numero = ac.name;
            ff.ShowDialog();
        }

        public static void ImportKML(csiActionCommand ac)
        {
            frmImport fl = new frmImport();
            fl.component = ac.component;
            fl.ext = "kml";
            fl.ShowDialog();
        }

        public static void ExportKML(csiActionCommand ac)
        {
            // Saves the component before the mode is checked, so it saves even when mode matches
            // neither branch.
            ac.component.Save();
            if (ac.mode == 0)
            {
                frmExport fl = new frmExport();
                fl.component = ac.component;
                fl.ext = "kml";
                fl.ShowDialog();
            }
            else if (ac.mode == 1) // apri file KML
            {
                // Writes next to the active file with its extension swapped, for example
                // "rete.dat" becomes "rete.kml". With null options it opens the file in the editor
                // only if Kml.export returns true.
                string fileOut = Path.ChangeExtension(ac.component.getActiveFileName(0), "kml");
                if (Kml.export(ac.component, fileOut, null))
                { csiActionCommand.ShowDocumentEditor(ac.component, ac.sender, fileOut); }
            }
        }
        public static void ExportIfc(csiActionCommand ac)
        {
            // Saves first, but only mode 0 opens the dialog. Any other mode just saves, and the
            // SWMM handler below works the same way.
            ac.component.Save();
            if (ac.mode == 0)
            {
                frmExport fl = new frmExport();
                fl.component = ac.component;
                fl.ext = "ifc";
                fl.ShowDialog();
            }
        }

        public static void ExportSWMM(csiActionCommand ac)
        {
            ac.component.Save();
            if (ac.mode == 0)
            {
                frmExport fl = new frmExport();
                fl.component = ac.component;
                fl.ext = "swmm";
                fl.ShowDialog();
            }
        }
    }
}
