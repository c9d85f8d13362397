/*
 * Part of the CAD view class that links drawing figures to model objects through their labels and
 * turns selections, menu picks and view-mode changes into model commands. A figure's label holds
 * its object type and ID joined by dots, as in "5.12", or a model ID in front when it has three
 * parts. The nested Entity helper reads and writes vdFigure properties for the other methods. Menu
 * handlers route keys through executeObjectCommand with a "Ctrl" context when Control is held.
 * Many methods share view fields such as objSel, csiObjSel, frmProperties, bExecuteCommand and
 * lastCommand, so the order of calls decides what those fields hold.
 */
using selbeZa;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Linq;
using VectorDraw.Geometry;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;
using VectorDraw.Serialize;

namespace lorveTro
{
    //
    // Interface for all views that use csiDraw
    //
    public partial class edsCADView : IEdsCADView, IEdsDrawView, IEdsView, IDisposable
    {
        #region proprieta
        /// <summary>
        /// Four-cornered 3D face held as four point3D corners.
        /// </summary>
        public class face3D
        {
            public point3D p1, p2, p3, p4;
            public face3D()
            {
            }
            public face3D(point3D p1, point3D p2, point3D p3, point3D p4)
            {
                set(p1, p2, p3, p4);
            }
            /// <summary>
            /// Flattens the corners into 12 doubles as x, y, z per corner in the order p1 to p4, so
            /// p3.z lands at index 8.
            /// </summary>
            public double[] get()
            {
                double[] d = new double[12];
                d[0] = p1.x; d[1] = p1.y; d[2] = p1.z;
                d[3] = p2.x; d[4] = p2.y; d[5] = p2.z;
                d[6] = p3.x; d[7] = p3.y; d[8] = p3.z;
                d[9] = p4.x; d[10] = p4.y; d[11] = p4.z;
                return d;
            }
            /// <summary>
            /// Stores the four corners as given, with no check or copy; the constructor with four
            /// points calls this too.
            /// </summary>
            public void set(point3D p1, point3D p2, point3D p3, point3D p4)
            {
                this.p1 = p1; this.p2 = p2; this.p3 = p3; this.p4 = p4;
            }
        }
        /// <summary>
        /// Record of a command that can be repeated: a description, a typeRepeatCommand kind and a
        /// command string. onCreate fills it with the command key as the description and the full
        /// menu tag as the command.
        /// </summary>
        public class csiRepeatCommand
        {
            public string descrizione;
            public edsCADView.typeRepeatCommand tipo;
            public string command;
            public csiRepeatCommand(string descrizione, edsCADView.typeRepeatCommand tipo, string command)
            {
                set(descrizione, tipo, command);
            }
            public void set(string descrizione, edsCADView.typeRepeatCommand tipo, string command)
            {
                this.descrizione = descrizione; this.tipo = tipo; this.command = command;
            }
        }
        #endregion
        #region utility
        /// <summary>
        /// Finds every figure whose label equals "ot_type.ID" in the active document. If any match,
        /// it clears highlight and grips on all figures, highlights the matches and reorders each
        /// in the layout's entity list. With bZoom set, it then zooms to the union of their
        /// bounding boxes. When nothing matches, the method does nothing, so highlights from
        /// earlier calls stay as they were.
        /// </summary>
        public void LocalizeElement(int ot_type, int ID, bool bZoom)
        {
            // SetUnRegisterDocument ties the selection to the document without adding it to the
            // document's named selections.
            vdSelection selection = new vdSelection("localize"); selection.SetUnRegisterDocument(CsiDraw.ActiveDocument);
            vdFilterObject vdfilter = new vdFilterObject();
            vdfilter.Labels.Add(ot_type.ToString() + "." + ID.ToString());
            selection.FilterSelect(vdfilter);

            if (selection.Count > 0)
            {
                vdSelection all = new vdSelection("all");
                all.SetUnRegisterDocument(CsiDraw.ActiveDocument);
                // An empty filter matches every figure, so "all" covers the whole drawing before
                // highlights are cleared.
                all.FilterSelect(new vdFilterObject());

                all.ShowGrips(false);
                foreach (vdFigure fig in all)
                {
                    fig.HighLight = false;
                }
                // Grows to hold every matching figure's bounding box, giving one zoom window for
                // all of them.
                Box bok = new Box();
                foreach (vdFigure fig in selection)
                {
                    fig.HighLight = true;
                    CsiDraw.ActiveDocument.ActiveLayOut.Entities.ChangeOrder(fig, false);
                    bok.AddBox(fig.BoundingBox);
                }
                // Zooms to a window from the box's lower-right to its upper-left corner. If bZoom
                // is false or the box stayed empty, the view is only redrawn so the new highlights
                // show.
                if (!bok.IsEmpty && bZoom)
                {
                    CsiDraw.ActiveDocument.CommandAction.Zoom("w", bok.LowerRight, bok.UpperLeft);
                }
                else
                {
                    CsiDraw.ActiveDocument.Redraw(true);
                }
            }
        }
        /// <summary>
        /// Same label match as LocalizeElement, but it adds highlight without clearing earlier
        /// highlights and without redrawing, so callers must redraw to show the change.
        /// </summary>
        public void HighlightsElement(int ot_type, int ID)
        {
            vdSelection selection = new vdSelection("highlights");
            selection.SetUnRegisterDocument(CsiDraw.ActiveDocument);
            vdFilterObject vdfilter = new vdFilterObject();
            vdfilter.Labels.Add(ot_type.ToString() + "." + ID.ToString());
            selection.FilterSelect(vdfilter);

            if (selection.Count > 0)
            {
                foreach (vdFigure fig in selection)
                {
                    fig.HighLight = true;
                    CsiDraw.ActiveDocument.ActiveLayOut.Entities.ChangeOrder(fig, false);
                }
            }
        }
        /// <summary>
        /// Saves the current drawing under the draw object's view file name for the current mode,
        /// then opens that file in the document editor. Saving first means the editor sees the
        /// current content. Any error ends up in a message box, not an exception.
        /// </summary>
        public void viewDefaultEditor()
        {
            csiObject csiObj = getDrawObject();
            if (Equals(csiObj, null)) return;

            try
            {
                string filename = csiObj.getViewName(getCsiDrawMode());
                saveAs(filename);

                csiActionCommand command = new csiActionCommand(component, this);
                command.ShowDocumentEditor(filename, false);
            }
            catch (Exception ex) { MessageBox.Show("Impossibile visualizzare con editor di default: " + ex.Message, "Errore", MessageBoxButtons.OK, MessageBoxIcon.Hand); }
        }
        /// <summary>
        /// Saves the drawing like viewDefaultEditor, then starts vdfCAD.exe from the bin folder
        /// under component.edsPath with the saved file as its argument.
        /// </summary>
        public void viewExternalEditor()
        {
            csiObject csiObj = getDrawObject();

            if (Equals(csiObj, null)) return;

            try
            {
                string filename = csiObj.getViewName(getCsiDrawMode());
                saveAs(filename);

                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                startInfo.FileName = component.edsPath + "\\bin\\vdfCAD.exe";
                // Quotes are added so that a path with spaces reaches the editor as one argument.
                startInfo.Arguments = "\"" + filename + "\"";
                startInfo.UseShellExecute = true;
                // Runs the editor in the drawing's folder so paths relative to the file resolve
                // there.
                startInfo.WorkingDirectory = Path.GetDirectoryName(filename);
                startInfo.RedirectStandardOutput = false;
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                p.StartInfo = startInfo;
                p.Start();
            }
            catch (Exception ex) { MessageBox.Show("Impossibile visualizzare con editor esterno: " + ex.Message, "Errore", MessageBoxButtons.OK, MessageBoxIcon.Hand); }
        }
        /// <summary>
        /// Takes the first item of the first document selection, stores it in the objSel field and
        /// resolves its dot-split label to a model object. It returns null when there is no item or
        /// the label is empty.
        /// </summary>
        public csiObject getTypeSelObject()
        {
            objSel = CsiDraw.ActiveDocument.Selections[0][0];
            if (Equals(objSel, null)) return (csiObject)null;
            if (Entity.getLabel(objSel).Equals("")) return (csiObject)null;

            return getModelObject(Entity.getLabel(objSel).Split('.'));
        }
        /// <summary>
        /// Resolves a given figure to its model object through its label and caches the result in
        /// csiObjSel, which viewPropertyObject later uses.
        /// </summary>
        public csiObject getCsiObject2(object objSel)
        {
            if (Equals(objSel, null)) return (csiObject)null;
            if (Entity.getLabel(objSel).Equals("")) return (csiObject)null;

            csiObjSel = getModelObject(Entity.getLabel(objSel).Split('.'));
            return csiObjSel;
        }
        /// <summary>
        /// Builds a type/ID link from a figure label. For "5.12" the link is (5, 12). For a
        /// three-part label such as "3.5.12", the first part is looked up as an object of kind 149,
        /// and the link (5, 12) is made only if that object and its component exist. Any other
        /// label shape gives null.
        /// </summary>
        public csiObjectLink getObjectLink(object objSel)
        {
            csiObjectLink link = null;
            if (Equals(objSel, null)) return (csiObjectLink)null;
            if (Entity.getLabel(objSel).Equals("")) return (csiObjectLink)null;

            string[] labels = Entity.getLabel(objSel).Split('.');
            if (labels.Length == 2)
            {
                link = new csiObjectLink(Convert.ToInt32(labels[0]), Convert.ToInt32(labels[1]));
            }                
            else if (labels.Length == 3)
            {
                csiModel mdl = (csiModel)component.getObject(149, Convert.ToInt16(labels[0]));
                if (!object.Equals(mdl, null) && !object.Equals(mdl.getComponent(), null))
                {
                    link = new csiObjectLink(Convert.ToInt32(labels[1]), Convert.ToInt32(labels[2]));
                }
            }
                
            return link;
        }

        /// <summary>
        /// Runs an interactive SELECT, with bSelectObject raised only for that call. It then
        /// rebuilds the product table from the selected figures. Each selected model object whose
        /// type is in the component's explore list adds one product row, and a link already seen is
        /// skipped. The method returns the number of product rows, and 0 when no explore types are
        /// set.
        /// </summary>
        public int exploreData()
        {
            bSelectObject = true;
            commandAction("SELECT");
            bSelectObject = false;

            int[] dataTypeInExplore = component.getDataTypesExplore();
            if (dataTypeInExplore.Length == 0) return 0;

            List<string> links = new List<string>();
            // Product data is cleared before the loop, so the table holds only this selection's
            // rows.
            component.clearData((int)typeObject.cmp_product);
            int csiSel = getCurrentSelectionIndex();

            if (csiSel > 0)
            {
                // Selection items are indexed from 1 up to the count.
                for (int i = 1; i <= getSelectionCount(csiSel); i++)
                {
                    object objSel = getSelection(csiSel, i);
                    csiObject csiObj2 = getCsiObject2(objSel);
                    if (Equals(csiObj2, null)) continue;
                    // Keeps only objects whose type ExtList.indexOf places above 0 in the explore
                    // list.
                    if (ExtList.indexOf(csiObj2.csiType(), dataTypeInExplore) <= 0) continue;
                    // The links list keeps one product per model object even when several figures
                    // carry the same label.
                    if (links.IndexOf(csiObj2.getLink()) >= 0) continue;

                    // Object 0 of the product type is used as a template: a new data row is
                    // created, defaults are set, fields are copied from the model object, and
                    // addNewObject stores it.
                    csiProduct csiSelPrd = (csiProduct)component.getObject((int)typeObject.cmp_product, 0);
                    csiSelPrd.createDataRow();
                    csiSelPrd.setDefault();
                    csiSelPrd.Nome = csiObj2.objectName() + "." + csiObj2.getVarS("Nome");
                    csiSelPrd.Link = csiObj2.getLink();
                    csiSelPrd.TipoElemento = csiObj2.objectName();
                    csiSelPrd.Tags = csiObj2.getVarS("Tags");
                    csiSelPrd.setVar("Tipologia", csiObj2.getVarS("Tipologia"));
                    component.addNewObject(csiSelPrd);
                    links.Add(csiObj2.getLink());
                }
            }
            return component.getDataCount((int)typeObject.cmp_product);
        }

        /// <summary>
        /// Shows properties for the current selection. One labeled figure with a two-part label
        /// runs the "Proprietà" command on csiObjSel, or, with Ctrl held and a model-type label,
        /// opens the referenced model. One unlabeled figure opens the entity property form.
        /// </summary>
        public void viewPropertyObject(bool bCtrl)
        {
            if (CsiDraw.ActiveDocument.Selections[0].Count == 0) return;
            if (CsiDraw.ActiveDocument.Selections[0].Count == 1)
            {
                objSel = CsiDraw.ActiveDocument.Selections[0][0];
                if (!Entity.getLabel(objSel).Equals(""))
                {
                    string[] labels = Entity.getLabel(objSel).Split('.');
                    if (labels.Length == 2)
                    {
                        if (bCtrl && Convert.ToInt16(labels[0]) == (int)typeObject.cmp_model)
                        {
                            ((csiReference)csiObjectLink.getCsiObject(component, Entity.getLabel(objSel))).open();
                        }
                        else
                        {
                            executeObjectCommand(csiObjSel, "Proprietà", "");
                        }
                    }
                }
                else
                {
                    // Any earlier property form is closed so that only one stays open. ShowDialog
                    // then blocks until the user closes the new one.
                    if (frmProperties != null) frmProperties.Close();

                    frmProperties = new frmEntityProperties();
                    frmProperties.SelectedObject = objSel;
                    frmProperties.ShowDialog();
                }
            }
            else if (CsiDraw.ActiveDocument.Selections[0].Count > 1)
            {
                // With several items, two-part labels go to list and unlabeled figures go to
                // group_selection. Labels with another number of parts go to neither.
                List<string> list = new List<string>();
                vdSelection group_selection = new vdSelection("selected");

                for (int i = 1; i <= CsiDraw.ActiveDocument.Selections[0].Count; i++)
                {
                    objSel = CsiDraw.ActiveDocument.Selections[0][i - 1];
                    string label = Entity.getLabel(objSel);
                    if (!label.Equals(""))
                    {
                        if (label.Split('.').Length == 2) list.Add(label);
                    }
                    else
                    {
                        group_selection.Add((vdFigure)objSel);
                    }
                }
                // Only an all-labeled selection sends the distinct labels as selection "c1" to the
                // Select action, and only an all-unlabeled one opens the property form on the
                // group. A mixed selection does nothing.
                if (list.Count > 0 && group_selection.Count == 0)
                {
                    List<string> list2 = new List<string>();
                    list2.AddRange(list.Distinct());
                    component.addSelection("c1", list2);

                    component.ExecuteAction(this, (int)typeObject.cmp_action, (int)typeCommand.Select, 0, "c1");
                }
                else if (list.Count == 0 && group_selection.Count > 0)
                {
                    if (frmProperties != null) frmProperties.Close();

                    frmProperties = new frmEntityProperties();
                    frmProperties.SelectedObject = group_selection;
                    frmProperties.ShowDialog();
                }
            }
        }
        /// <summary>
        /// Opens the entity property form on the raw CAD selection without resolving labels to
        /// model objects. One item is edited directly, and several items are passed as a new
        /// vdSelection named "selected".
        /// </summary>
        public void viewPropertyEntityObject(bool bCtrl)
        {
            if (CsiDraw.ActiveDocument.Selections[0].Count == 0) return;
            if (CsiDraw.ActiveDocument.Selections[0].Count == 1)
            {
                objSel = CsiDraw.ActiveDocument.Selections[0][0];

                if (frmProperties != null) frmProperties.Close();

                frmProperties = new frmEntityProperties();
                frmProperties.SelectedObject = objSel;
                frmProperties.ShowDialog();
            }
            else if (CsiDraw.ActiveDocument.Selections[0].Count > 1)
            {
                vdSelection group_selection = new vdSelection("selected");

                if (frmProperties != null) frmProperties.Close();

                frmProperties = new frmEntityProperties();
                frmProperties.SelectedObject = group_selection;
                frmProperties.ShowDialog();
            }
        }
        /// <summary>
        /// Maps the figure's VectorDraw type name to a short kind word. "vdRect" is compared as a
        /// literal, and any type not listed returns "sconosciuta".
        /// </summary>
        public string getTipoEntita(object ent)
        {
            string type = Entity.getType(ent);

            if (type.Equals(typeInsert)) return "insert";
            else if (type.Equals(typeLine)) return "line";
            else if (type.Equals(typeCircle)) return "circle";
            else if (type.Equals(typeText)) return "text";
            else if (type.Equals(typePolyline)) return "polyline";
            else if (type.Equals(typeImage)) return "image";
            else if (type.Equals(typePoint)) return "point";
            else if (type.Equals("vdRect")) return "rectangle";
            else if (type.Equals(type3DFace)) return "3Dface";
            return "sconosciuta";
        }

        /// <summary>
        /// Collects the model objects crossed by a section line. The line's 2D endpoints define a
        /// crossing window ("C") in a temporary selection. Figures with two-part labels whose type
        /// is in the section's filter are kept, each with its distance from the section point.
        /// Repeated type/ID pairs are skipped, the temporary selection is removed, and the list is
        /// sorted.
        /// </summary>
        public csiObjectInSelection[] getElementsBySection(csiSection section, object objLine)
        {
            double[] bok = new double[6];
            point1 = new double[2]; point2 = new double[2];

            point1[0] = Entity.getLineStartPoint(objLine)[0];
            point1[1] = Entity.getLineStartPoint(objLine)[1];
            point2[0] = Entity.getLineEndPoint(objLine)[0];
            point2[1] = Entity.getLineEndPoint(objLine)[1];
            // Stops a horizontal or vertical line from giving a zero-height or zero-width window.
            // For example, (0,0)-(20,0) becomes (0,0)-(20,10).
            if (point2[1] == point1[1])
                point2[1] += 10;
            if (point2[0] == point1[0])
                point2[0] += 10;

            object nsel = addSelection("Sezione");
            selectSelection(nsel, "C", point1, point2);
            List<int> list = section.getFilter();
            List<csiObjectInSelection> list2 = new List<csiObjectInSelection>();

            for (int i = 1; i <= getSelectionCount(nsel); i++)
            {
                object objSel = getSelection(nsel, i);
                string[] label = Entity.getLabel(objSel).Split('.');

                if (label.Length == 2)
                {
                    int ot = Convert.ToInt16(label[0]);
                    if (list.Contains(ot))
                    {
                        bool bInsert = true; 
                        int id = Convert.ToInt16(label[1]);
                        double dis = 0;

                        // getBoundingBox returns its values in the order Left, Bottom, Top, Right.
                        bok = Entity.getBoundingBox(objSel);

                        double midX = (bok[2] + bok[0]) / 2;
                        double midY = (bok[3] + bok[1]) / 2;

                        // Euclidean distance in XY from the point built from the box entries to
                        // the section's X, Y. A point at (3, 4) with the section at (0, 0) gives
                        // 5.
                        dis = Math.Sqrt(Math.Pow(midX - section.X, 2) + Math.Pow(midY - section.Y, 2));

                        csiObjectInSelection item = new csiObjectInSelection(component.getObject(ot).objectName(), ot, id, dis);
                        // Linear search that keeps the first occurrence of each type/ID pair,
                        // since one object can own several figures inside the window.
                        foreach (csiObjectInSelection item2 in list2)
                        {
                            if (item2.ot_type == item.ot_type && item2.objID == item.objID)
                            {
                                bInsert = false;
                                break;
                            }
                        }


                        if (bInsert) list2.Add(item);
                    }
                }
            }

            removeSelection(nsel);
            list2.Sort();
            //order by distance
            return list2.ToArray();
        }
        /// <summary>
        /// Pushes the current beam state onto the beam block insert and redraws: beamLen as X
        /// scale, beamRotation as rotation and beamCurPoint as insertion point. With no beam
        /// insert, nothing happens.
        /// </summary>
        public void checkBeam()
        {
            if (!Equals(eBlkBeam, null))
            {
                Entity.setInsertXScale(eBlkBeam, beamLen);
                Entity.setInsertRotation(eBlkBeam, beamRotation);
                Entity.setInsertInsertion(eBlkBeam, beamCurPoint);
                redraw();
            }
        }
        public string getBeamStr()
        {
            // beamAngle is converted from radians to degrees, while the insert rotation is
            // appended as stored. With beamLen 2.5 and beamAngle π/4, the text starts " (2.5)
            // 45°". A zero length prints empty brackets because "#.##" writes nothing for 0.
            return " (" + beamLen.ToString("#.##") + ") " + (beamAngle * 180 / Math.PI).ToString("0.##") + "°" + Entity.getInsertRotation(eBlkBeam).ToString("0.##");
        }

        /// <summary>
        /// Sets activeRasterDEM to the first image on the component's prefixed "DEM" layer, or to
        /// null when there is none.
        /// </summary>
        public void setRasterDem()
        {
            vdSelection vdSel = new vdSelection("dem");
            vdSel.SetUnRegisterDocument(CsiDraw.ActiveDocument);
            vdFilterObject vdFilter = new vdFilterObject();
            vdFilter.Types.Add(typeImage);
            vdFilter.Layers.AddItem(component.getPrefixLayer() + "DEM");
            vdSel.FilterSelect(vdFilter);

            if (vdSel.Count > 0)
            {
                activeRasterDEM = vdSel[0] as vdImage;
            }
            else activeRasterDEM = null;
        }
        /// <summary>
        /// Returns defaultZ unchanged. The x and y arguments and activeRasterDEM are not read here.
        /// </summary>
        public double getZByRasterDem(double x, double y, double defaultZ)
        {
            double Z = defaultZ;
            return Z;
        }
        /// <summary>
        /// Reads how DTM 1 sources its points from the text at the start of SorgentePunti: 1 for
        /// "Da triangoli", 2 for "Usa triangoli", and 0 for anything else or when the DTM is
        /// missing.
        /// </summary>
        public int getSorgentePunti()
        {
            csiDTM csiDTM = (csiDTM)component.getObject((int)typeObject.cmp_dtm, 1);
            if (!Equals(csiDTM, null))
            {
                if (csiDTM.SorgentePunti.StartsWith("Da triangoli")) return 1;
                else if (csiDTM.SorgentePunti.StartsWith("Usa triangoli")) return 2;
            }
            return 0;
        }
        #endregion
        #region gestione della vista
        //
        // gestione do una richiesta di esecuzione di un comando attivato nel form
        //
        public void onAction(string key)
        {
            // context becomes "Ctrl" only when the Control modifier is held as the action starts.
            // A null key does nothing, and focus and messages are left untouched.
            string context = "";
            if (!Equals(key, null))
            {
                setFocus();
                if ((Control.ModifierKeys & Keys.Control) == Keys.Control) context = "Ctrl";
                // Messages are cleared before the command and checked after it, so only messages
                // raised by this key are reported.
                component.clearMessages();
                executeObjectCommand(getDrawObject(), key, context);
                component.checkMessages(key);
            }
        }
        //
        // gestione di un command dropdown menu
        //
        public void onCreate(string tag)
        {
            // bExecuteCommand is a reentrancy guard. While a command runs, any further menu pick
            // is ignored.
            if (bExecuteCommand) return;

            // The tag must split into exactly four non-empty ";"-separated parts, and the fourth
            // is the command key. Any other shape is ignored.
            string[] args = tag.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (!Equals(args, null) && args.Length == 4)
            {
                string keyCommand = args[3];

                // Equality rather than a bit test means Shift must be the only modifier to enter
                // repeat mode.
                if (Control.ModifierKeys == Keys.Shift)
                {
                    bExecuteCommand = true;
                    csiActionCommand.ShowMessage(component, this, "Inserimento multiplo di elementi. Premere ESC per interrompere");
                    while (bExecuteCommand) executeCommand(keyCommand + " ESC per terminare", tag);
                }
                else
                {
                    // In single mode the guard is lowered right after the command, and only this
                    // path records the command in lastCommand for repetition.
                    bExecuteCommand = true;
                    executeCommand(keyCommand, tag);
                    bExecuteCommand = false;
                    lastCommand.set(keyCommand, typeRepeatCommand.add, tag);
                }
            }
        }
        //
        // gestione delle richieste di esecuzione di menu contestuali
        //
        public void onChildAction(string key)
        {
            // Runs a context-menu key on each selected model object, wrapping each run with the
            // tutor for "view.action.<object>.<key>" and message checks. One selected item is
            // resolved through getTypeSelObject. Several items are resolved from their link
            // strings.
            string context = "";
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control) context = "Ctrl";

            string[] sel_list = getSelectionList(true);
            if (sel_list == null || sel_list.Length == 0) return; //nessun elemento selezionato


            if (sel_list.Length == 1)
            {
                csiObject csiObj = getTypeSelObject();
                if (!Equals(csiObj, null))
                {
                    component.clearMessages();
                    if (!Equals(key, null))
                    {
                        csiActionCommand.ShowTutor(csiObj.component, this, "view.action." + csiObj.objectName() + "." + key, false);
                        executeObjectCommand(csiObj, key, context);
                        component.checkMessages(key);
                        csiActionCommand.HideTutor(csiObj.component, form);
                    }
                }
            }
            else if (sel_list.Length > 1)
            {
                // The list is walked with a 1-based counter, so item j is sel_list[j - 1].
                for (int j = 1; j <= sel_list.Length; j++)
                {
                    csiObject csiObj = csiObjectLink.getCsiObject(component, sel_list[j - 1]);
                    if (!Equals(csiObj, null))
                    {
                        component.clearMessages();
                        if (!Equals(key, null))
                        {
                            csiActionCommand.ShowTutor(csiObj.component, this, "view.action." + csiObj.objectName() + "." + key, false);
                            executeObjectCommand(csiObj, key, context);
                            component.checkMessages(key);
                            csiActionCommand.HideTutor(csiObj.component, form);
                        }
                    }
                }
            }
        }
        //
        // gestione cambio modalità di visualizzazione
        //
        public void onViewModeCommand(int viewMode, string viewModeName)
        {
            // viewmode is always updated, but the view is rebuilt only when the mode name changes.
            int value = viewMode;
            string str = viewModeName;
            viewmode = value;
            bool bNotify = !viewmodeName.Equals(str);
            viewmodeName = str;
            if (bNotify)
            {
                // The rebuild order clears the selection and automated layers, regenerates the
                // model, reloads the theme, then updates command enabling and the CAD menu.
                // makeActionCommands(false) skips its own notice because the main form is told
                // about the view-mode change once at the end.
                clearSelection(false);
                eraseAutomatedlayers();
                regenModel();
                loadAndActivateTheme();
                enableActionCommands();
                enableInsertChildreen();
                makeActionCommands(false);

                //lancia command interfaccia principale aggiorna menu comandi CAD
                ((ICsiMenu)csiTaskManager.mainForm).updateMenu("cad.changeViewMode", this.csiObjDraw, this);
            }
        }
        /// <summary>
        /// Rebuilds the CAD command menu from the draw object's commands that are flagged for the
        /// CAD view and enabled in the current mode. Commands without a group are added directly,
        /// and grouped ones go into one submenu per group name. Submenus are appended after all
        /// ungrouped items, so the order depends on the dictionary order. With bNotify set, the
        /// main form is told to refresh the menu.
        /// </summary>
        private void makeActionCommands(bool bNotify)
        {
            csiObject csiObj = getDrawObject();
            if (Equals(csiObj, null)) return;
            csiDrawMode mode = getCsiDrawMode();

            Dictionary<string, csiActionCommand> csiCommands = csiObj.getCommands();
            if (!Equals(csiCommands, null))
            {
                //modifica il menu CAD in base alle commands
                csiTaskManager.menu.mnuCadCmd.items.Clear();
                // The menu is cleared before this check, so a command set that is empty but not
                // null leaves the CAD menu empty.
                if (csiCommands.Count > 0)
                {
                    List<csiMenu> subMenus = new List<csiMenu>();
                    foreach (csiActionCommand item in csiCommands.Values)
                    {
                        if (item.bCADView == false || !csiObj.isEnabledCommand(item.title, mode)) continue;
                        if (item.menu_group.Equals(""))
                        {
                            //NORMAL>???.bmp, LARGE>???l.bmp
                            Bitmap bmpn = csiComponent.getImage("_" + item.icon.ToString());
                            // Looks for a large icon named after the normal one plus "l", and
                            // falls back to the normal icon when none exists.
                            Bitmap bmpl = csiComponent.getImage("_" + item.icon.ToString() + "l");
                            if (Equals(bmpl, null)) bmpl = bmpn;
                            // The tag is "CadAction." plus the title. enableActionCommands strips
                            // this 10-character prefix to get the command name back.
                            csiTaskManager.menu.mnuCadCmd.items.Add(new csiMenu(item.title, "CadAction." + item.title, bmpn, bmpl));
                        }
                        else
                        {
                            //check already exist
                            csiMenu subMenu = subMenus.Find(delegate(csiMenu g) { return g.text == item.menu_group; });
                            if (!Equals(subMenu, null))
                            {
                                //add sub item
                                Bitmap bmpn = csiComponent.getImage("_" + item.icon.ToString());
                                Bitmap bmpl = csiComponent.getImage("_" + item.icon.ToString() + "l");
                                if (Equals(bmpl, null)) bmpl = bmpn;
                                subMenu.items.Add(new csiMenu(item.title, "CadAction." + item.title, bmpn, bmpl));
                            }
                            else
                            {
                                //add sub menu
                                Bitmap bmpn = csiComponent.getImage("_" + item.icon.ToString());
                                Bitmap bmpl = csiComponent.getImage("_" + item.icon.ToString() + "l");
                                if (Equals(bmpl, null)) bmpl = bmpn;
                                // A new group submenu takes the icon of the first command found in
                                // that group and the tag "0".
                                subMenu = new csiMenu(item.menu_group, "0", bmpn, bmpl);
                                subMenu.items.Add(new csiMenu(item.title, "CadAction." + item.title, bmpn, bmpl));
                                subMenus.Add(subMenu);
                            }
                        }
                    }
                    foreach (csiMenu item in subMenus) csiTaskManager.menu.mnuCadCmd.items.Add(item);
                }
            }
            //
            // Lancia command interfaccia principale aggiorna enable menu comandi CAD
            //
            if (bNotify) (csiTaskManager.mainForm as ICsiMenu).updateMenu("cad.commands",this.component, this);
        }
        //
        // gestione abilitazioni per le dropdown menu e menu contestuale dei comandi visualizzati dalla mainform
        // relativi al cad
        //
        public void enableActionCommands()
        {
            //CAD menu
            foreach (csiMenu item in csiTaskManager.menu.mnuCadCmd.items)
            {
                // Substring(10) drops "CadAction.", so "CadAction.Move" checks the command "Move".
                string command = item.tag.Substring(10);
                item.bEnabled = isEnabledActionCommand(command);
            }
        }
        //
        // abilitane inserimento figli algi elementi in base alla vista
        //
        public void enableInsertChildreen()
        {
            
        }
        //
        // mostra la definizione della viewOptions nella selezione corrente
        //
        public void viewObjectOption()
        {
            // Opens the view-options form modelessly on the current draw object and this view, but
            // only when csiViewOptionObject is set.
            object o = csiViewOptionObject;
            if (!Equals(o, null))
            {
                melnoMex.frmViewObjectOptions frV = new melnoMex.frmViewObjectOptions();
                frV.csiObj = csiObjDraw;
                frV.viewObjectOptions = o;
                frV.view = this;
                frV.MdiParent = frV.MdiParent;
                frV.Show();
            }
        }
        public void onDataExplorer()
        {
             // The product list editor opens only when exploreData found at least one row.
             if (exploreData() > 0)
             {
                 csiActionCommand command = new csiActionCommand(component, this);
                 command.ShowListEditor("Esplora dati",(int)typeObject.cmp_product, true);
             }
        }
        #endregion
        #region gestione disegno
        /// <summary>
        /// Flips bSfondo through activateBackground and redraws so the change shows at once.
        /// </summary>
        public void toogleBackground()
        {
            activateBackground(!bSfondo);
            redraw();
        }
        /// <summary>
        /// Lets the user pick a background template. A local template that exists replaces the
        /// stored background reference and the view file. Otherwise the choice is stored as a
        /// shared CAD setting. In both cases the file is reloaded, then standard layers, automated
        /// layers, model, theme and zoom are rebuilt in that order. Cancelling the dialog changes
        /// nothing.
        /// </summary>
        public void setBackground()
        {
            frmBackground frm = new frmBackground();
            //pass csi object
            frm.csiObj = csiObjDraw;
            frm.mode = getCsiDrawMode();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                //if is sys store new template file
                if (frm.bLocal && File.Exists(frm.filenameTemplate))
                {
                    //cancella l'attuale
                    csiDocReference.deleteSfondo(component, frm.csiObj.getLinkName(), frm.mode.getViewContext());
                    try
                    {
                        // The old file is deleted before the copy. The filename field is updated
                        // only when the copy succeeds, and any failure shows a single generic
                        // message.
                        string filename = frm.csiObj.getViewName(frm.mode);
                        File.Delete(filename);
                        File.Copy(frm.filenameTemplate, filename, true);
                        this.filename = filename;
                    }
                    catch { MessageBox.Show("Impossibile completare l'operazione"); }
                }
                else
                //else create a standard and activate
                    component.setSharedCad(frm.csiObj, frm.mode, frm.filenameTemplate);

                //loadFile
                bLoaded = loadExistentFile();
                createStandardLayers(false);
                eraseAutomatedlayers();
                regenModel();
                loadAndActivateTheme();
                zoomExtend();
            }
        }
        #region gestione figure standard e insert
        private partial class Entity
        {
            /// <summary>
            /// Wraps a figure for the instance getType. The static helpers cast an object argument
            /// with "as", so an object of the wrong kind becomes null and the member access throws
            /// NullReferenceException.
            /// </summary>
            vdFigure figure;

            public Entity(object o)
            {
                this.figure = (vdFigure)o;
            }
            public string getType()
            {
                return this.figure._TypeName;
            }
            public static int getID(object o)
            {
                return (o as BaseObject).Id;
            }
            public static string getHandle(object o)
            {
                return (o as vdObject).Handle.Value.ToString();
            }
            public static string getType(object o)
            {
                return (o as vdFigure)._TypeName;
            }
            public static string getLabel(object o)
            {
                // Anything that is not a vdFigure subclass yields an empty label, which callers
                // treat as "no linked model object". A null argument throws at GetType.
                if (!o.GetType().IsSubclassOf(typeof(vdFigure))) return "";
                return (o as vdFigure).Label;
            }
            public static string getLayerName(object o)
            {
                return (o as vdFigure).Layer.Name;
            }
            public static int getPenColor(object o)
            {
                return (o as vdFigure).PenColor.ToInt32();
            }
            public static void setPenColor(object o, vdColor color)
            {
                (o as vdFigure).PenColor = color;
            }
            public static void setHighLight(object o, int value)
            {
                (o as vdFigure).HighLight = Convert.ToBoolean(value);
            }
            public static void setLabel(object o, string label)
            {
                (o as vdFigure).Label = label;
            }
            public static void setTooltip(object o, string tooltip)
            {
                (o as vdFigure).ToolTip = tooltip;
            }
            /// <summary>
            /// Converts the PenStyle value to a document line type. The figure's line type and
            /// scale change only when that conversion returns a line type.
            /// </summary>
            public static void setPenStyle(object o, int style, double scale)
            {
                vdLineType lt = edsCADView.PenStyle2LineType((o as vdFigure).Document, (PenStyle)style);
                if (!Equals(lt, null))
                {
                    (o as vdFigure).LineType = lt;
                    (o as vdFigure).LineTypeScale = scale;
                }
            }
            public static void setPenWidth(object o, double width)
            {
                (o as vdFigure).PenWidth = width;
            }
            public static void invalidate(object o)
            {
                (o as vdFigure).Invalidate();
            }
            /// <summary>
            /// Removes the figure from the active layout's entity list of its own document.
            /// </summary>
            public static void erase(object o)
            {
                (o as vdFigure).Document.ActiveLayOut.Entities.RemoveItem(o);
            }
            public static double[] getBoundingBox(object o)
            {
                Box box = (o as vdFigure).BoundingBox;
                // Values are returned as Left, Bottom, Top, Right, and callers such as
                // getElementsBySection index them in that order.
                return new double[] { box.Left, box.Bottom, box.Top, box.Right };
            }
            public static double[] getBlockBoundingBox(object o)
            {
                // Same order as getBoundingBox, but computed for a block definition.
                Box box = (o as vdBlock).BoundingBox();
                return new double[] { box.Left, box.Bottom, box.Top, box.Right };
            }
            public static double[] getPointInsertion(object o)
            {
                vdPoint p = o as vdPoint;
                return new double[] { p.InsertionPoint.x, p.InsertionPoint.y, p.InsertionPoint.z };
            }
            public static double[] getLineStartPoint(object o)
            {
                vdLine l = o as vdLine;
                return new double[] { l.StartPoint.x, l.StartPoint.y, l.StartPoint.z };
            }
            public static double[] getLineEndPoint(object o)
            {
                vdLine l = o as vdLine;
                return new double[] { l.EndPoint.x, l.EndPoint.y, l.EndPoint.z };
            }
            public static double[] getCircleCenterPoint(object o)
            {
                gPoint p = (o as vdCircle).Center;
                return new double[] { p.x, p.y, p.z };
            }
            public static double getCircleRadius(object o)
            {
                return (o as vdCircle).Radius;
            }
            public static double[] getArcCenterPoint(object o)
            {
                gPoint p = (o as vdArc).Center;
                return new double[] { p.x, p.y, p.z };
            }
            public static double getArcRadius(object o)
            {
                return (o as vdArc).Radius;
            }
            public static double getArcStartAngle(object o)
            {
                return (o as vdArc).StartAngle;
            }
            public static double getArcEndAngle(object o)
            {
                return (o as vdArc).EndAngle;
            }
            public static double[] getEllipseCenterPoint(object o)
            {
                gPoint p = (o as vdEllipse).Center;
                return new double[] { p.x, p.y, p.z };
            }
            public static double getEllipseAxis1(object o)
            {
                return (o as vdEllipse).MajorLength;
            }
            public static double getEllipseAxis2(object o)
            {
                return (o as vdEllipse).MinorLength;
            }
        }
        /// <summary>
        /// Asks for an output file with DWG, DXF, PDF and JPG filters and passes the chosen name to
        /// saveAs. A cancelled dialog leaves FileName empty, so nothing is saved.
        /// </summary>
        public void export()
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();

            saveFileDialog1.DefaultExt = ".dwg";
            saveFileDialog1.Filter = "Autocad dwg|*.dwg|Dxf|*.dxf|Pdf|*.pdf|jpg|*.jpg";

            saveFileDialog1.ShowDialog(); //open kind of dialog box for saving
            if (saveFileDialog1.FileName != "")
            {
                string outFilename = saveFileDialog1.FileName;
                saveAs(outFilename);
            }
        }
        #endregion
        #endregion
    }
}
