/*
 * Builds the command menu for a profile object, decides which commands are enabled, and carries
 * them out. getCommands returns a dictionary keyed by command title, and its contents depend on
 * the extension from getExt, on application flags and on the task manager mode. Many entries get a
 * number equal to the dictionary's count at the moment they are added, so numbering depends on
 * insertion order. ExecuteAction rebuilds that dictionary on every call to turn an action number
 * back into a key, then dispatches on the key. The remaining methods create, rename and delete
 * section objects along the chained elements, apply a grade line to those elements, and map a
 * progressive to a plan point.
 */
using selbeZa;
using System;
using System.Collections.Generic;
using System.Linq;
namespace selbeZa
{
    //--------------------------------------------------------------------------------------------------------
    public partial class zenlelixProfilo : zenlelixAnnotation, IZenlelixPolyline
    {
        /// <summary>
        /// The base class's dictionary (or a new one if the base returns null) is extended in a
        /// fixed order: entries common to every extension first, then the branch for the extension,
        /// then whatever zenlelixRappresentazioneMultiLinea adds at the end. No entries are added
        /// beyond the common ones when the extension matches pressnet or defnet.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> rc = base.getCommands();
            if (Object.Equals(rc, null))
                rc = new Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand x;
            if (rc.TryGetValue("Disegna", out x))
                rc.Remove("Disegna");
            string ext = getExt();
            x = new zenlelixActionCommand(component, this);
            x.cmd = 5; x.ot_type = zenlelixType(); x.objID = ID;
            x.title = "Vista Profilo";
            x.icon = 248;
            x.drawmode = 2;
            x.bCADView = true;
            x.bGISView = true;
            // Titles are the dictionary keys. Dictionary.Add throws ArgumentException on a key
            // that is already present, so every title must be unique across the base entries, this
            // method and the entries appended by zenlelixRappresentazioneMultiLinea.
            x.bRefreshView = true; x.bZoomExtend = true; x.bDataListView = true; rc.Add(x.title, x);

            x = new zenlelixActionCommand(component, this);
            x.cmd = 91; x.ot_type = getElementType(); x.ot_type2 = zenlelixType();
            x.title = "Modifica elementi";
            rc.Add(x.title, x);
            x = new zenlelixActionCommand(component, this);
            x.cmd = 39; x.ot_type = zenlelixType(); x.objID = ID;
            x.title = "Visualizza elementi";
            rc.Add(x.title, x);


            x = new zenlelixActionCommand(component, this);
            x.cmd = 1; x.ot_type = (int)zenlelixObjectTypes.t_CARTIGLIO;
            x.title = "Cartiglio";
            x.icon = 245;
            x.order = "Pos";
            x.bCADView = true;
            x.bRO = true;
            rc.Add(x.title, x);

            x = new zenlelixActionCommand(component, this);
            x.bSend2obj = true;
            // The number comes from the count before the Add. For example, if the base returned an
            // empty dictionary, the four entries above make the count 4, so this entry gets cmd 5.
            // Adding or removing any earlier entry shifts this number and every later number
            // derived the same way.
            x.cmd = rc.Count + 1; x.bCADView = true;
            x.icon = 1287;
            x.ot_type = zenlelixType(); x.objID = ID;
            x.title = "Attiva/Disattiva cartiglio";
            rc.Add(x.title, x);

            // This call has a side effect: every request for the command list also sets this
            // object as the component's current object.
            component.setCurrentObject(zenlelixType(), index);
            // existsString is given a semicolon-separated list. When it matches, the empty branch
            // adds no extension-specific commands. In that case only the common entries and those
            // from zenlelixRappresentazioneMultiLinea are returned.
            if (ExtStrings.existsString(ext, "pressnet;defnet"))
            {
                //no profilo
            }
            else if (ext.Equals("prf"))
            {
                x = new zenlelixActionCommand(component, this);
                x.cmd = 1; x.ot_type = (int)zenlelixObjectTypes.t_PICCHETTI;
                x.title = "Picchetti";
                x.icon = 460;
                x.bDataListView = true;
                x.bDataEditView = true;
                x.bCADView = true;
                x.bRO = true;
                rc.Add(x.title, x);
                
                x = new zenlelixActionCommand(component, this);
                x.cmd = 1; x.ot_type = (int)zenlelixObjectTypes.t_LIVELLETTE_PRF;
                x.title = "Livellette";
                x.icon = 1020;
                x.bDataListView = true;
                x.bDataEditView = true;
                x.bCADView = true;
                x.bRO = true;
                rc.Add(x.title, x);

                x = new zenlelixActionCommand(component, this);
                x.cmd = 1; x.ot_type = (int)zenlelixObjectTypes.t_Tratti;
                x.title = "Tratti";
                x.icon = 1020;
                x.bDataListView = true;
                x.bDataEditView = true;
                x.bCADView = true;
                x.bRO = true;
                rc.Add(x.title, x);

                x = new zenlelixActionCommand(component, this);
                x.bSend2obj = true;
                x.cmd = rc.Count + 1; x.bCADView = true;
                x.bDataEditView = true; x.bDataListView = true;
                // The title Calcola profilo is also added in the other branch. The two branches
                // exclude each other, so the key is never added twice.
                x.icon = 1055; x.title = "Calcola profilo";
                x.ot_type = zenlelixType(); x.objID = ID;
                rc.Add(x.title, x);

            }
            else // !ext.Equals("prf")
            {
                x = new zenlelixActionCommand(component, this);
                x.cmd = 5; x.ot_type = zenlelixType(); x.objID = ID;
                x.drawmode = 0;
                x.title = "Tracciato planimetrico";
                x.icon = 1289;
                x.bCADView = true;
                x.bDataEditView = true;
                x.bDataListView = true;
                rc.Add(x.title, x);

                x = new zenlelixActionCommand(component, this);
                // Unlike the send-to-object entries, this one keeps a fixed cmd and cmd_cad and
                // places the count-derived number in action instead.
                x.cmd = 17; x.cmd_cad = 5;
                x.action = rc.Count + 1;
                x.bRefreshView = false;
                x.bCADView = true;
                x.icon = 287; x.drawmode = 3;
                x.ot_type = zenlelixType(); x.objID = ID;
                x.title = "Disegna sezione";
                x.bMultipleAction = false;
                x.menu_group = "Sezioni";
                rc.Add(x.title, x);

                x = new zenlelixActionCommand(component, this);
                x.bSend2obj = true;
                x.cmd = rc.Count + 1; x.bCADView = true;
                x.bDataEditView = true; x.bDataListView = true;
                x.icon = 1055;
                x.ot_type = zenlelixType(); x.objID = ID;
                x.title = "Calcola profilo";
                rc.Add(x.title, x);

                x = new zenlelixActionCommand(component, this);
                x.bSend2obj = true;
                x.cmd = rc.Count + 1;
                x.icon = 1055; x.title = "Calcola statistiche";
                x.ot_type = zenlelixType(); x.objID = ID;
                rc.Add(x.title, x);

                x = new zenlelixActionCommand(component, this);
                x.cmd = 1; x.ot_type = (int)zenlelixObjectTypes.t_PICCHETTI;
                x.title = "Picchetti";
                x.icon = 460;
                x.bDataListView = true;
                x.bDataEditView = true;
                x.bCADView = true;
                x.bRO = true;
                rc.Add(x.title, x);
                
                x = new zenlelixActionCommand(component, this);
                x.cmd = 1; x.ot_type = (int)zenlelixObjectTypes.t_Tratti;
                x.title = "Tratti";
                x.icon = 1020;
                x.bDataListView = true;
                x.bDataEditView = true;
                x.bCADView = true;
                x.bRO = true;
                rc.Add(x.title, x);
                x = new zenlelixActionCommand(component, this);
                x.bSend2obj = true;
                // This entry sets no ot_type, objID or view flags, only the count-derived number
                // and the title.
                x.cmd = rc.Count + 1; x.title = "Reset calcolo";
                rc.Add(x.title, x);

                x = new zenlelixActionCommand(component, this);
                // objID is 0, and bNoObjAction together with bListAction is set, so this entry is
                // not tied to this particular instance.
                x.cmd = 6; x.ot_type = (int)zenlelixObjectTypes.t_ProfiloSemplificato;
                x.objID = 0; x.icon = 1056;
                x.title = "Crea Profilo semplificato";
                x.bDataTreeView = false;
                x.bDataListView = true; x.bListAction = true; x.bNoObjAction = true; rc.Add(x.title, x);

                // && binds tighter than ||, so the condition reads as (isEI and both flags set) or
                // (the extension contains prffgn or prfacq). The extension test alone is enough to
                // add the grade-line and section commands.
                if ((zenlelixTaskManager.isEI()) && getApp().getFlag("Progettazione") && getApp().getFlag("Profili longitudinali") || (getExt().Contains("prffgn") || getExt().Contains("prfacq")))
                {

                    x = new zenlelixActionCommand(component, this);
                    x.cmd = 17; x.cmd_cad = 1;
                    x.action = rc.Count + 1;
                    x.bRefreshView = false;
                    x.bCADView = true;
                    x.icon = 248;
                    x.menu_group = "Livelletta";
                    x.ot_type = zenlelixType(); x.objID = ID;
                    x.title = "Imposta livelletta";
                    rc.Add(x.title, x);


                    x = new zenlelixActionCommand(component, this);
                    x.bSend2obj = true;
                    x.cmd = rc.Count + 1;
                    x.bRefreshView = false;
                    x.bCADView = true;
                    x.icon = 1193;
                    x.menu_group = "Livelletta";
                    x.ot_type = zenlelixType(); x.objID = ID;
                    x.title = "Importa livelletta";
                    rc.Add(x.title, x);

                    x = new zenlelixActionCommand(component, this);
                    x.bSend2obj = true;
                    x.cmd = rc.Count + 1;
                    x.bRefreshView = false;
                    x.bCADView = true;
                    x.icon = 1078;
                    x.menu_group = "Livelletta";
                    x.ot_type = zenlelixType(); x.objID = ID;
                    x.title = "Imposta quota";
                    rc.Add(x.title, x);

                    x = new zenlelixActionCommand(component, this);
                    x.bSend2obj = true;
                    x.cmd = rc.Count + 1;
                    x.bRefreshView = false;
                    x.bCADView = true;
                    x.icon = 1288;
                    x.menu_group = "Livelletta";
                    x.ot_type = zenlelixType(); x.objID = ID;
                    x.title = "Imposta progressiva";
                    rc.Add(x.title, x);

                    // This extra entry needs all three conditions at once: isEI, an extension
                    // exactly equal to fgn, and the FGN.7 flag. It sits inside the previous block,
                    // so that block's condition must also hold.
                    if ((zenlelixTaskManager.isEI()) && getExt().Equals("fgn") && getApp().getFlag("FGN.7"))
                    {
                        x = new zenlelixActionCommand(component, this);
                        x.bSend2obj = true;
                        x.cmd = rc.Count + 1;
                        x.bCADView = true;
                        x.bDataEditView = true; x.bDataTreeView = false;
                        x.icon = 1056; x.ot_type = zenlelixType(); x.objID = ID;
                        x.title = "Visualizza confluenze";
                        rc.Add(x.title, x);
                    }

                    x = new zenlelixActionCommand(component, this);
                    x.cmd = 17; x.cmd_cad = 4;
                    x.action = rc.Count + 1;
                    x.bRefreshView = false;
                    x.bCADView = true;
                    x.icon = 287; x.bGISView = true;
                    x.ot_type = zenlelixType(); x.objID = ID;
                    x.title = "Aggiungi sezione";
                    x.bMultipleAction = false;
                    x.menu_group = "Sezioni";
                    rc.Add(x.title, x);

                    x = new zenlelixActionCommand(component, this);
                    x.cmd = rc.Count + 1;
                    x.bSend2obj = true;
                    x.ot_type = zenlelixType(); x.objID = ID;
                    x.icon = 446; x.title = "Genera sezioni";
                    x.menu_group = "Sezioni";
                    x.bCADView = true;
                    x.bGISView = true;
                    rc.Add(x.title, x);

                    x = new zenlelixActionCommand(component, this);
                    x.cmd = rc.Count + 1;
                    x.bSend2obj = true;
                    x.bRefreshView = false;
                    x.bCADView = true;
                    x.icon = 287; x.bGISView = true;
                    x.ot_type = zenlelixType(); x.objID = ID;
                    x.title = "Rinomina sezioni";
                    x.bMultipleAction = false;
                    x.menu_group = "Sezioni";
                    rc.Add(x.title, x);

                    x = new zenlelixActionCommand(component, this);
                    x.cmd = rc.Count + 1;
                    x.bSend2obj = true;
                    x.ot_type = zenlelixType(); x.objID = ID;
                    x.icon = 13; x.title = "Elimina sezioni";
                    x.menu_group = "Sezioni";
                    x.bCADView = true;
                    x.bGISView = true;
                    rc.Add(x.title, x);
                }

                // As above, && groups first: (isEI and Progettazione) or (isSS and the extension
                // contains road).
                if ((zenlelixTaskManager.isEI()) && getApp().getFlag("Progettazione") || (zenlelixTaskManager.isSS() && getExt().Contains("road")))
                {
                    x = new zenlelixActionCommand(component, this);
                    x.cmd = rc.Count + 1;
                    x.bSend2obj = true;
                    x.ot_type = zenlelixType(); x.objID = ID;
                    x.icon = 342; x.title = "Crea tavola";
                    x.bCADView = true;
                    x.bDataTreeView = false;
                    rc.Add(x.title, x);
                }
            }
            // zenlelixRappresentazioneMultiLinea adds its own entries into the same dictionary
            // last. Their count-based numbers therefore follow every entry above.
            zenlelixRappresentazioneMultiLinea.getCommands(this, rc);
            return rc;
        }

        /// <summary>
        /// For list commands (cmd 1) in mode 0, this sets the columns shown to a fixed
        /// semicolon-separated list. Every other command is returned unchanged.
        /// </summary>
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            if (ac.cmd == 1 && ac.mode == 0)
            {
                ac.columns = "Nome;Descrizione;Lunghezza;Vscavo;Vriporto";
            };
            return ac;
        }

        /// <summary>
        /// Checks are made by exact title, except the Calcola test. A null title, or any title not
        /// listed, is enabled. Cartiglio, its toggle, Visualizza confluenze and Calcola profilo
        /// need drawmode 2, which is the drawmode set on the Vista Profilo entry. Disegna sezione
        /// is disabled only when drawmode is 0 and the view mode name is not Modello.
        /// </summary>
        public override bool isEnabledCommand(string title, zenlelixDrawMode mode)
        {
            if (!Object.Equals(title, null))
            {
                if (title.Equals("Attiva/Disattiva cartiglio") && mode.drawmode != 2)
                    return false;
                if (title.Equals("Visualizza confluenze") && mode.drawmode != 2)
                    return false;
                if (title.Equals("Calcola profilo") && mode.drawmode != 2)
                    return false;
                if (title.Equals("Cartiglio") && mode.drawmode != 2)
                    return false;
                if (title.Equals("Disegna sezione") && mode.drawmode == 0 && !mode.viewmodeName.Equals("Modello"))
                    return false;
                // StartsWith covers both Calcola profilo and Calcola statistiche. When Tipo is 0
                // these are disabled, together with Picchetti and Tratti.
                if (title.StartsWith("Calcola") && Tipo == 0)
                    return false;
                if (title.Equals("Picchetti") && Tipo == 0)
                    return false;
                if (title.Equals("Tratti") && Tipo == 0)
                    return false;
            };
            return true;
        }

        /// <summary>
        /// The action number is turned back into a key by comparing it against a freshly built
        /// command list. The list must therefore be built in the same order as when the menu was
        /// shown, or the number maps to another key. zenlelixRappresentazioneMultiLinea gets first
        /// refusal. Keys not handled by any branch, and the three Imposta branches after they
        /// finish, fall through to the base class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string thisFucn = component.getCommandKey(getCommands(), action);
            if (zenlelixRappresentazioneMultiLinea.ExecuteAction(this, thisFucn, sender, param1, param2, param3))
                return true;

            // Unlike the title keys below, cmd1 and cmd2 are compared as literal key strings.
            if (thisFucn.Equals("cmd1"))
            {
                // When isPrimaPianta is true, a message is shown and nothing is generated. The
                // same guard appears under Calcola profilo.
                if (isPrimaPianta())
                {
                    zenlelixActionCommand.ShowMessage(component, this, "Profilo del terreno");
                    return true;
                }
                //genera tabella picchetti
                component.clearData(Convert.ToInt16(zenlelixObjectTypes.t_PICCHETTI), "Profilo", Nome);
                // The existing picchetti rows for this profile's Nome are cleared first, so
                // generaPicchetti writes onto an empty table.
                generaPicchetti();
                return true;
            }
            else if (thisFucn.Equals("cmd2"))
            {
                //genera tabella tratti
                generaTratti();
                // Volumes are calculated only after the tratti have been generated in the same
                // call.
                calcolaVolumi();
                return true;
            }
            else if (thisFucn.Equals("Imposta progressiva"))
            {
                IEdsCADView view = null;
                // The view is taken only when the runtime class name is exactly edsCADView. With
                // any other sender, nothing is drawn.
                if (sender.GetType().Name.Equals("edsCADView"))
                    view = (IEdsCADView)sender;
                if (!Object.Equals(view, null))
                {
                    // The value offered in the prompt is half of FLPrf. If the user clears the
                    // prompt, the Replace call does not change emptiness, so an empty answer draws
                    // nothing.
                    string initVal = Convert.ToString(FLPrf / 2);
                    initVal = zenlelixActionCommand.getInputNumber(this.component, sender, "Prograssiva", "", initVal);
                    if (initVal.Replace(".", ",") != "")
                    {
                        double prog = PrfX(Convert.ToDouble(initVal));
                        // The entered progressive goes through PrfX into a drawing X, and an
                        // infinite line at angle 90 is drawn through that X. This branch does not
                        // return, so the method goes on to return the base class's result.
                        view.addInfinityLine(prog, 0, 90);
                        view.redraw();
                    }
                }
            }
            else if (thisFucn.Equals("Imposta quota"))
            {
                IEdsCADView view = null;
                if (sender.GetType().Name.Equals("edsCADView"))
                    view = (IEdsCADView)sender;
                if (!Object.Equals(view, null))
                {
                    string initVal = Convert.ToString(Fondamentale);
                    initVal = zenlelixActionCommand.getInputNumber(this.component, sender, "Quota", "", initVal);
                    if (initVal != "")
                    {
                        double quota = PrfY(Convert.ToDouble(initVal));
                        // The entered elevation, prefilled from Fondamentale, goes through PrfY,
                        // and an infinite line at angle 0 is drawn at that Y. Like Imposta
                        // progressiva, this branch falls through to base.ExecuteAction.
                        view.addInfinityLine(0, quota, 0);
                        view.redraw();
                    }
                }
            }
            else if (thisFucn.Equals("Imposta livelletta"))
            {
                // param3 holds values in groups of three. The first two values of each group are
                // used as drawing X and Y, and the third is read past. At least six values, which
                // is two points, are needed before anything happens.
                string[] tokens = param3.Split(';');
                if (!Object.Equals(tokens, null) && tokens.Length >= 6)
                {
                    double progIni = 0;
                    double progEnd = 0;
                    List<point3D> pts = new List<point3D>();
                    // With six tokens, the first pass reads tokens 0 and 1, the second pass reads
                    // tokens 3 and 4, and the loop then stops at i = 7. This yields two points.
                    for (int i = 1; i <= tokens.Length; i = i + 3)
                    {
                        point3D pt = new point3D();
                        pt.x = invPrfX(Convert.ToDouble(tokens[i - 1]));
                        pt.y = invPrfY(Convert.ToDouble(tokens[i]));
                        // Negative progressives are clamped to 0. Because progIni also starts at
                        // 0, it stays 0, while progEnd becomes the largest progressive read.
                        if (pt.x<0)
                            pt.x = 0;
                        if (pt.x < progIni)
                            progIni = pt.x;
                        if (pt.x > progEnd)
                            progEnd = pt.x;
                        pts.Add(pt);
                    }
                    // Nothing is changed on the elements unless the user confirms.
                    if (pts.Count> 0 && zenlelixActionCommand.ShowQueryYesNo(this.component, sender, "Impostare la livelletta su tutti gli elementi del profilo?"))
                    {
                        setLivelletta(pts.ToArray(),progIni,progEnd);
                    }
                }
            }
            else if (thisFucn.Equals("Importa livelletta"))
            {
                string fn = "";
                // The dialog's file name comes back empty when nothing is chosen, and that ends
                // this branch.
                fn = zenlelixActionCommand.OpenFileDialog(this.component, sender, "Seleziona file", "File di testo|*.txt", fn);
                if (!fn.Equals(""))
                {
                    point3D[] points = point3D.load(fn);
                    if (!Object.Equals(points, null) && points.Length > 0)
                    {
                        // The range is taken from the loaded values before any drawing conversion
                        // below.
                        double progIni = point3D.min(points).x;
                        double progEnd = point3D.max(points).x;
                        if (zenlelixActionCommand.ShowQueryYesNo(this.component, sender, "Disegno livelletta?"))
                        {
                            IEdsCADView view = null;
                            if (sender.GetType().Name.Equals("edsCADView"))
                                view = (IEdsCADView)sender;
                            if (!Object.Equals(view, null))
                            {
                                // The conversion overwrites the loaded array in place with drawing
                                // coordinates. That same array is later passed to setLivelletta
                                // when the user confirms both questions.
                                for (int i = 1; i <= points.Length; i++)
                                {
                                    points[i - 1].x = PrfX(points[i - 1].x);
                                    points[i - 1].y = PrfY(points[i - 1].y);
                                }
                                view.setColor(zenlelixColor.yellow);
                                view.addPolyline(zenlelixColor.yellow, "VUOTO", point2D.getList2D(points), false);
                                view.setColor(zenlelixColor.foreground);
                            }
                        }
                        if (zenlelixActionCommand.ShowQueryYesNo(this.component, sender, "Impostare la livelletta su tutti gli elementi del profilo?"))
                        {
                            setLivelletta(points.ToArray(), progIni, progEnd);
                        }
                    }
                }
                return true;
            }

            else if (thisFucn.Equals("Reset calcolo"))
            {
                //reset tratti
                component.clearData((int)zenlelixObjectTypes.t_Tratti);
                // Both the tratti table and the picchetti table are cleared, with no filter on
                // this profile.
                component.clearData((int)zenlelixObjectTypes.t_PICCHETTI);
                return true;
            }
            else if (thisFucn.Equals("Crea tavola"))
            {
                makeTavola(false, false, true);
                return true;
            }
            else if (thisFucn.Equals("Genera sezioni"))
            {
                IEdsCADView view = null;
                if (sender.GetType().Name.Equals("edsCADView"))
                    view = (IEdsCADView)sender;
                zenlelixActionCommand AC = new zenlelixActionCommand(component, sender);
                // makeSezioni runs inside CalculateProcess and receives this profile's link and
                // the view. The view is null if the sender is not an edsCADView.
                AC.CalculateProcess("Generazione sezioni", new executeProcess2DelegateRefresh(this.makeSezioni), getLink(), view);
                return true;
            }
            else if (thisFucn.Equals("Aggiungi sezione"))
            {
                // param3 is expected as X;Y. Empty parts are dropped, and exactly two values are
                // required.
                if (param3 != "")
                {
                    string[] tokens = param3.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    if (tokens != null && tokens.Length == 2)
                    {
                        addSezioneTracciato(sender as IEdsCADView, new point2D(Convert.ToDouble(tokens[0]), Convert.ToDouble(tokens[1])));
                    }
                }
                return true;
            }
            else if (thisFucn.Equals("Rinomina sezioni"))
            {
                string _prefix = ""; string _postfix = "";
                _prefix = zenlelixActionCommand.getInputString(this.component, sender, "Prefisso", _prefix);
                _postfix = zenlelixActionCommand.getInputString(this.component, sender, "Postfisso", _postfix);

                // The view is passed on only when the sender is an edsCADView, so
                // renameSezioniTracciato receives null otherwise and skips the regen.
                if (sender.GetType().Name.Equals("edsCADView"))
                    renameSezioniTracciato(sender as IEdsCADView, _prefix, _postfix);
                else
                    renameSezioniTracciato(null, _prefix, _postfix);

                return true;
            }
            else if (thisFucn.Equals("Elimina sezioni"))
            {
                IEdsCADView view = null;
                if (sender.GetType().Name.Equals("edsCADView"))
                    view = (IEdsCADView)sender;
                // Every section whose LinkProfilo equals this profile's link is removed, not only
                // the ones generated by makeSezioni.
                component.removeObjects(Convert.ToInt16(zenlelixObjectTypes.t_SEZIONE_TRACCIATO), "LinkProfilo", getLink());
                if (!Object.Equals(view, null))
                    view.regen();
                return true;
            }
            else if (thisFucn.Contains("confluenze"))
            {
                // Contains matches the Visualizza confluenze title. The flag is toggled and this
                // object is redrawn.
                bConfluenze = !bConfluenze;
                redraw(sender as IEdsCADView);
                return true;
            }
            else if (thisFucn.Equals("Attiva/Disattiva cartiglio"))
            {
                // The flag is flipped before the refresh, so the refreshed view shows the new
                // state.
                VisualizzaCartiglio = !VisualizzaCartiglio;
                (sender as IEdsCADView).RefreshView();
                return true;
            }
            else if (thisFucn.Equals("Calcola profilo"))
            {
                if (isPrimaPianta())
                {
                    zenlelixActionCommand.ShowMessage(component, this, "Profilo del terreno");
                    return true;
                }
                zenlelixActionCommand AC = new zenlelixActionCommand(component, sender);
                // calculate2 runs inside CalculateProcess, with the profile's Nome in the process
                // title and 0 as its argument.
                AC.CalculateProcess("Calcola profilo [" + Nome + "]", new executeProcess2DelegateI(calculate2), 0);
                return true;
            }
            else if (thisFucn.Equals("Calcola statistiche"))
            {
                zenlelixActionCommand AC = new zenlelixActionCommand(component, sender);
                AC.CalculateProcess("Calcola statistiche [" + Nome + "]", new executeProcess2DelegateI(calculateStat), 0);
                return true;
            }
            else if (thisFucn.Equals("Disegna sezione") && !param3.Equals(""))
            {
                // param3 is expected as X;Y. Only X is used, converted with invPrfX into the
                // progressive looked up along the chain.
                string[] tokens = param3.Split(';');
                if (tokens.Length == 2)
                {
                    double prog = invPrfX(Convert.ToDouble(tokens[0]));
                    double elemLoclaProg = 0F;
                    // getElemByProg returns the element that covers the progressive and outputs
                    // the progressive local to that element. The result is cast to
                    // zenlelixProduct.
                    zenlelixProduct elem = (zenlelixProduct)getElemByProg(prog, out elemLoclaProg);
                    if (!Object.Equals(elem, null))
                    {
                        zenlelixEMTrasporto emt = elem as zenlelixEMTrasporto;
                        zenlelixElementoTracciato etAlveo = null;
                        if (!Object.Equals(emt, null))
                            etAlveo = emt.getElementoTracciatoByProg(prog);
                        // When the transport element has a route element at this progressive, the
                        // section is looked up by that route element's link. Otherwise it is
                        // looked up by the transport element's own link. Both lookups also match
                        // the local progressive as its ToString text and LinkET.
                        if (!Object.Equals(etAlveo, null)) //alveo
                        {
                            zenlelixSezioneTracciato sTracciato = (zenlelixSezioneTracciato)component.getObject(484, "Link", etAlveo.getLink(), "Progressiva", elemLoclaProg.ToString(), "LinkET", emt.getLink());
                            if (!System.Object.Equals(sTracciato, null))
                            {
                                // profilo is a static field of zenlelixSezioneTracciato, so this
                                // assignment is shared by all sections. It is set just before
                                // switching to the section view.
                                zenlelixSezioneTracciato.profilo = this;
                                zenlelixActionCommand ac = new zenlelixActionCommand(component, this);
                                ac.cmd = 5; ac.ot_type = sTracciato.zenlelixType(); ac.objID = sTracciato.getID();
                                ac.title = "Sezione trasversale"; ac.drawmode = 3;
                                component.switchCommand(ac);
                            }
                            return true;
                        }
                        else
                        {
                            zenlelixSezioneTracciato sTracciato = (zenlelixSezioneTracciato)component.getObject(484, "Link", emt.getLink(), "Progressiva", elemLoclaProg.ToString(), "LinkET", emt.getLink());
                            if (!System.Object.Equals(sTracciato, null))
                            {
                                zenlelixSezioneTracciato.profilo = this;
                                zenlelixActionCommand ac = new zenlelixActionCommand(component, this);
                                ac.cmd = 5; ac.ot_type = sTracciato.zenlelixType(); ac.objID = sTracciato.getID();
                                ac.title = "Sezione trasversale"; ac.drawmode = 3;
                                component.switchCommand(ac);
                            }
                            return true;
                        }
                    }
                }
                // true is returned even when no element or section was found.
                return true;
            }
            // Keys not matched above, and Disegna sezione with an empty param3, are handled by the
            // base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        /// <summary>
        /// This overload ignores its argument and reports success.
        /// </summary>
        public override bool ExecuteAction(object zenlelixViewOptionObject)
        {
            return true;
        }

        /// <summary>
        /// Creates and registers a profile. The data row is created and defaults are set before
        /// Tipo, Descrizione and the element links are assigned. An empty description becomes
        /// Profilo followed by the Nome present at that point. Returns null if the component
        /// refuses the new object.
        /// </summary>
        public static zenlelixProfilo add(zenlelixComponent component, int tipo, string descrizione, string links)
        {
            zenlelixProfilo Bl = new zenlelixProfilo(component);
            Bl.createDataRow();
            Bl.setDefault();
            Bl.Tipo = tipo;
            if (!descrizione.Equals(""))
                Bl.Descrizione = descrizione;
            else
                Bl.Descrizione = "Profilo " + Bl.Nome;
            Bl.setElements(links);
            if (component.addNewObject(Bl))
                return Bl;
            return null;
        }

        /// <summary>
        /// restituisce true se ha creato qualcosa
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public override bool newGraphObject(zenlelixObject.zenlelixNewObjectRequest req)
        {
            // Tipo is reset to 0 on every call, whichever path follows.
            Tipo = 0;
            if (!Object.Equals(req, null) && req.query.Equals("Crea da polilinee"))
            {
                // The command carries the request itself, so the switched-to command can finish
                // the creation from the polylines.
                zenlelixActionCommand ac = new zenlelixActionCommand();
                ac.cmd = 120;
                ac.target = req.view;
                ac.ot_type = this.zenlelixType();
                ac.component = this.component;
                ac.ot_type = zenlelixType();
                ac.req = req;
                // A non-null result from switchCommand makes this return false, and a null result
                // makes it return true.
                if (!Object.Equals(this.component.switchCommand(req.view, ac), null))
                {
                    return false;
                }
                return true;
            }
            return zenlelixRappresentazioneMultiLinea.newGraphObject(this, req);
        }
        /// <summary>
        /// restituisce true se il processo e' finito ed e' ok!
        /// idx = index - ignorato
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        public override bool setLocation(zenlelixDrawMode mode, double[] X, double[] Y, double[] Z, ref zenlelixObject.zenlelixNewObjectRequest req,int index)
        {
            // The geometry is set by zenlelixRappresentazioneMultiLinea. Element and route links
            // are refreshed only when that succeeds and Tipo is 0.
            bool rc = zenlelixRappresentazioneMultiLinea.setLocation(this, mode, X, Y, Z);
            if (rc && Tipo == 0)
            {
                // The profile's own link is passed as its element list.
                setElements(getLink());
                //leggo se ho tracciati da pinzare
                zenlelixObject[] Tracciati = component.getObjects(172);
                if (!Object.Equals(Tracciati, null))
                {
                    string strTracciati = "";
                    // Links are joined with semicolons and no separator after the last object. For
                    // objects with links a, b and c the result is a;b;c. An empty result leaves
                    // the route links unchanged.
                    foreach (zenlelixObject t in Tracciati)
                    {
                        strTracciati += t.getLink();
                        if (!t.Equals(Tracciati.Last()))
                            strTracciati += ";";
                    }
                    if (!strTracciati.Equals(""))
                    {
                        setElementsT(strTracciati);
                    }
                }
            }
            return rc;
        }

        /// <summary>
        /// Projects the picked point onto every chained element. For each element where the rounded
        /// local progressive lies between 0 and the element's rounded length, it prompts for the
        /// progressive, the width and the points per side, then adds one section. Any prompt
        /// answered empty ends the whole method, including the remaining elements. view must be
        /// non-null, since its draw mode is read first.
        /// </summary>
        public void addSezioneTracciato(IEdsCADView view, point2D pt)
        {
            zenlelixDrawMode mode = view.getZenlelixDrawMode();
            zenlelixObjectInSelection[] elems = getElements();
            if (!Object.Equals(elems, null))
            {
                foreach (zenlelixObjectInSelection o in elems)
                {
                    // Every element must be a zenlelixEMTrasporto, or the cast throws.
                    zenlelixEMTrasporto emt = (zenlelixEMTrasporto)o.getZenlelixObject(component);
                    if (!Object.Equals(emt, null))
                    {
                        // Rounded to two decimals. For example, a projection at 12.345 is offered
                        // as the default 12.35.
                        double prog = Math.Round(zenlelixRappresentazioneMultiLinea.getProgByPoint(emt, mode, pt.x, pt.y, true), 2);
                        if (prog >= 0 && prog <= Math.Round(emt.Lunghezza, 2))
                        {
                            string sW = "20";
                            string sPoints = "2";
                            string sProg = prog.ToString();
                            double prF = 0;
                            zenlelixSezioneTracciato s = null;
                            // The allowed range shown is ]0; profile Lunghezza], taken from the
                            // profile and not from the element. The entered value is stored as the
                            // element-local progressive.
                            sProg = zenlelixActionCommand.getInputNumber(this.component, this, "Progressiva[m]", "]0;" + ExtConvert.ToString(this.Lunghezza) + "]", sProg);
                            if (sProg.Equals(""))
                                return;
                            sW = zenlelixActionCommand.getInputNumber(this.component, this, "larghezza sezione[m]", "", sW);
                            if (sW.Equals(""))
                                return;
                            sPoints = zenlelixActionCommand.getInputNumber(this.component, this, "Numero di punti per lato", "", sPoints);
                            if (sPoints.Equals(""))
                                return;
                            double W = ExtConvert.ToDouble(sW);
                            // Convert.ToInt16 throws on text that is not a whole number, or on
                            // values outside the Int16 range.
                            int numPoints = Convert.ToInt16(sPoints);
                            prF = ExtConvert.ToDouble(sProg);
                            if (!sProg.Equals(""))
                            {
                                // A negative start progressive for the element means no section is
                                // added for it.
                                double progEmtIni = getProgIni(emt);
                                if (progEmtIni >= 0)
                                {
                                    s = zenlelixSezioneTracciato.add(component, "", emt.getLink(), prF, W, numPoints, emt.getSezioneTipo(), emt.getLink());
                                    if (!Object.Equals(s, null))
                                    {
                                        s.setVarS("LinkProfilo", getLink());
                                        // The global progressive is the element's start on the
                                        // profile plus the entered local value. For example, a
                                        // start of 150 and a local value of 20 give 170.
                                        s.Progressiva = progEmtIni + prF;
                                        s.LocalProg = prF;
                                    }
                                    else
                                    {
                                        zenlelixActionCommand.ShowMessage(component, this, "Impossibile inserire la sezione");
                                    }
                                }
                            }
                            if (!Object.Equals(s, null))
                                s.draw(mode);
                        }
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Renames every section linked to this profile in two passes. The first pass gives each
        /// section a temporary name _Nome.i. Then getNextNameF is asked for a starting number, and
        /// the sections are numbered from it in the order returned.
        /// </summary>
        public void renameSezioniTracciato(IEdsCADView view, string _prefix, string _postfix)
        {
            zenlelixObject[] sezioni = component.getObjectsFS(Convert.ToInt16(zenlelixObjectTypes.t_SEZIONE_TRACCIATO), "LinkProfilo='" + getLink() + "'", "Progressiva");
            if (!Object.Equals(sezioni, null) && sezioni.Length > 0)
            {
                for (int i = 1; i <= sezioni.Length; i++)
                    sezioni[i - 1].setVar("Nome", "_" + Nome + "." + i);
                // This is queried only after the first pass has replaced every old name.
                int newName = Convert.ToInt16(component.getNextNameF(Convert.ToInt16(zenlelixObjectTypes.t_SEZIONE_TRACCIATO), "", "LinkProfilo", getLink()));
                for (int i = 1; i <= sezioni.Length; i++)
                {
                    // The post-increment uses the current value and then advances it. With prefix
                    // S, an empty postfix and a start of 1, three sections become S1, S2 and S3.
                    string cmd = _prefix + newName++.ToString() + _postfix;
                    sezioni[i - 1].setVar("Nome", cmd);
                }
                if (!Object.Equals(view, null))
                    view.regen();
            }
        }

        /// <summary>
        /// Regenerates all sections of this profile. After the dialog, the existing sections linked
        /// to the profile are cleared. One section is then placed at every vertex of every element,
        /// followed by sections at a fixed step over the chosen range and a closing section at the
        /// range end. Returns the component's messages, which also serve as the result when the
        /// dialog is cancelled.
        /// </summary>
        public List<zenlelixObjectMsgLink> makeSezioni(string objLink, IEdsCADView cadView)
        {
            string sW = "20";
            string sPoints = "2";
            zenlelixProduct elem = null;
            zenlelixSezioneTracciato s = null;
            string tipo = "";
            component.getObjects(198, "Elemento", getLinkName());
            component.clearMessages();
            double localProg = 0F;
            double globalProg = 0F;
            string sFromProg = "0";
            string sTOProg = "0";
            string sStep = "30";
            // The dialog's default end progressive is the profile length from getLunghezza(0).
            double totalProgProf = (this as zenlelixProduct).getLunghezza(0);
            if (totalProgProf == 0)
                totalProgProf = (this as zenlelixProduct).getLunghezza(0);
            sTOProg = ExtConvert.ToString(totalProgProf);
            Dictionary<string, string> rc = zenlelixActionCommand.DlgMakeSections(this.component, this, sFromProg, sTOProg, sStep, sW, sPoints);
            // A null dialog result means cancel. Nothing has been cleared at this point.
            if (rc == null)
                return component.messages;
            sFromProg = rc["fromProg"]; sTOProg = rc["toProg"]; sStep = rc["step"]; sW = rc["width"]; sPoints = rc["points"];
            double sector_fromProg = ExtConvert.ToDouble(sFromProg);
            double sector_toProg = ExtConvert.ToDouble(sTOProg);
            double sector_step = ExtConvert.ToDouble(sStep);
            double W = ExtConvert.ToDouble(sW);
            int numPoints = Convert.ToInt16(sPoints);
            this.component.addMessage("Generazione sezioni da prog[m]: " + sector_fromProg);
            this.component.addMessage("Generazione sezioni a prog[m]: " + sector_toProg);
            this.component.addMessage("Passo[m]: " + sector_step);
            this.component.addMessage("Lunghezza della sezione[m]: " + W);
            this.component.addMessage("Numero di punti: " + numPoints);
            zenlelixObjectInSelection[] emts = getElements();
            // Only sections whose LinkProfilo is this profile are cleared, and they are cleared
            // before any are added.
            component.clearData(Convert.ToInt16(zenlelixObjectTypes.t_SEZIONE_TRACCIATO), "LinkProfilo", getLink());
            int name = 1;
            if (!Object.Equals(emts, null))
            {
                globalProg = 0;
                foreach (zenlelixObjectInSelection p in emts)
                {
                    elem = (zenlelixProduct)p.getZenlelixObject(component);
                    if (!Object.Equals(elem, null))
                    {
                        tipo = "";
                        if (elem.GetType().IsSubclassOf(typeof(zenlelixEMTrasporto)))
                            tipo = (elem as zenlelixEMTrasporto).getSezioneTipo();

                        int num = zenlelixRappresentazioneMultiLinea.getNumVertex(elem);
                        // Vertices are numbered from 1 in calls to getNumVertex and getProg. The
                        // section name counter runs across all elements.
                        for (int i = 1; i <= num; i++)
                        {
                            localProg = zenlelixRappresentazioneMultiLinea.getProg(elem, i);
                            // The rounded global progressive is matched as text, so a vertex that
                            // lands on an existing section's progressive is skipped. This covers,
                            // for example, the end of one element and the start of the next.
                            if (component.getObject(484, "LinkProfilo", getLink(), "Progressiva", Math.Round(globalProg + localProg, 2).ToString()) == null)
                            {
                                s = zenlelixSezioneTracciato.add(component, name.ToString(), elem.getLink(), Math.Round(localProg, 2), W, numPoints, tipo, elem.getLink());
                                if (!Object.Equals(s, null))
                                {
                                    s.setVarS("LinkProfilo", getLink());
                                    s.Progressiva = Math.Round(globalProg + localProg, 2);
                                    s.LocalProg = Math.Round(localProg, 2);
                                    zenlelixProfilo p1 = s.Profilo;
                                    name++;
                                }
                                else
                                {
                                    component.addMessage("Impossibile inserire la sezione alla progressva: " + Math.Round(globalProg + localProg, 2));
                                }
                            }
                        }
                    }
                    // globalProg becomes the start of the next element by adding this element's
                    // length.
                    globalProg = globalProg + elem.getLunghezza(0);
                }
            }
            if (sector_step > 0)
            {
                if (!Object.Equals(emts, null))
                {
                    // The count of stepped sections is converted with Convert.ToInt16, which
                    // rounds to the nearest integer and sends halves to even. From 0 to 100 with
                    // step 30, 3.33 gives 3, placing sections at 0, 30 and 60. With step 40, 2.5
                    // gives 2, placing sections at 0 and 40.
                    int c = Convert.ToInt16((sector_toProg - sector_fromProg) / sector_step);
                    for (int i = 1; i <= c; i++)
                    {
                        // Sections start at the range start, so the i-th one sits at fromProg plus
                        // (i-1) steps. The loop stops at the first progressive not covered by any
                        // element.
                        globalProg = sector_fromProg + (i - 1) * sector_step;
                        elem = (zenlelixProduct)getElemByProg(globalProg, out localProg);
                        if (Object.Equals(elem, null))
                            break;
                        if (elem.zenlelixType() == 254) //alveo
                        {
                            // Sections in this loop use width 20 and 2 points, not the dialog's W
                            // and numPoints. tipo still holds the value left by the last element
                            // processed above.
                            s = zenlelixSezioneAlveo.add(component, name.ToString(), elem.getLink(), globalProg, 20, 2, tipo, elem.getLink());
                            name++;
                        }
                        else
                        {
                            s = zenlelixSezioneTracciato.add(component, name.ToString(), elem.getLink(), Math.Round(localProg, 2), 20, 2, tipo, elem.getLink());
                            s.setVarS("LinkProfilo", getLink());
                            s.Progressiva = globalProg;
                            s.LocalProg = Math.Round(localProg, 2);
                            zenlelixProfilo p1 = s.Profilo;
                            name++;
                        }
                        if (!Object.Equals(s, null))
                            s.redraw();
                    }
                    // After the loop, globalProg is the last stepped progressive. If it is below
                    // the range end, a closing section is added at toProg with the dialog's width
                    // and points. For example, 0 to 90 with step 30 places sections at 0, 30 and
                    // 60, then closes at 90.
                    if (globalProg < sector_toProg)
                    {
                        elem = (zenlelixProduct)getElemByProg(sector_toProg, out localProg);
                        if (!Object.Equals(elem, null))
                        {
                            // The closing section is skipped when the element already has one at
                            // the same rounded local progressive.
                            if (zenlelixSezioneTracciato.find(component, elem.getLink(), Math.Round(localProg, 2)) == null)
                            {
                                s = zenlelixSezioneTracciato.add(component, name.ToString(), elem.getLink(), Math.Round(localProg, 2), W, numPoints, tipo, elem.getLink());
                                if (!Object.Equals(s, null))
                                {
                                    s.Progressiva = sector_toProg;
                                    s.LocalProg = Math.Round(localProg, 2);
                                    s.setVarS("LinkProfilo", getLink());
                                    s.redraw();
                                }
                            }
                        }
                    }
                }
            }
            // Altimetry is updated once, after all sections exist.
            zenlelixSezioneTracciato.updateAltimetria(component);
            component.getDataCount(Convert.ToInt16(zenlelixObjectTypes.t_SEZIONE_TRACCIATO), "LinkET", getLink());
            // The reported count is taken from the data rows linked to this profile, so it
            // includes sections from every phase above.
            int C2 = component.getDataCount(Convert.ToInt16(zenlelixObjectTypes.t_SEZIONE_TRACCIATO), "LinkProfilo", getLink());
            this.component.addMessage("Generate " + C2.ToString() + " sezioni");
            if (!Object.Equals(cadView, null))
                cadView.setObjectSel(this);
            return component.messages;
        }
        #region func progs point

        /// <summary>
        /// The position is taken along the straight line from the first to the last stored vertex.
        /// Intermediate vertices are ignored, and the result always has z = 0. Fewer than two
        /// vertices gives null. b3D is not read.
        /// </summary>
        public point3D getPointByProg(double prog, bool b3D)
        {
                point3D[] points = loadCoords(0);
                if (!Object.Equals(points, null) && points.Length >=2)
                {
                    int l = points.Length;
                    // The angle is fed to Math.Cos and Math.Sin, which take radians.
                    double ang = geometry.calcAngle(points[0].x, points[0].y,points[l-1].x, points[l-1].y);
                    return new point3D(points[0].x + prog * Math.Cos(ang), points[0].y + prog * Math.Sin(ang), 0);
                }
                return null;
        }

        #endregion

		public void fillDataPic(ref dataPic pic,double prog)
		{
			// The territory is fetched from the component on first use and kept in the field for
			// later calls.
			if (Object.Equals(territorio, null))
				territorio = (zenlelixTerritorio)component.getTerritorio();
			pic.ptXY = getPointByProg(prog, false);
			if (!Object.Equals(pic.ptXY, null))
			{
				// The terrain elevation at the plan point is rounded to two decimals and written
				// both to Qt and to the point's z. When no point is found, Qt is left as it was.
				pic.Qt = Math.Round(territorio.getZ(pic.ptXY.x, pic.ptXY.y, uSdM.m,false), 2);
				pic.ptXY.z = pic.Qt;
			}
			// The link is set even when no plan point was found.
			pic.link = new zenlelixObjectLink(getLink());
		}

        /// <summary>
        /// Walks the elements in order, keeping a running progressive. It applies the grade line
        /// only to elements that lie entirely within progIni and progEnd. Elements that only partly
        /// overlap the range are left unchanged.
        /// </summary>
        public void setLivelletta(point3D[] points,double progIni, double progEnd)
        {
            double prog = 0;
            if (!Object.Equals(Elementi, null) && Elementi.Length > 0)
            {
                foreach (zenlelixObjectInSelection o in Elementi)
                {
                    // Every element must be a zenlelixEMTrasporto, or the cast throws. A null one
                    // adds no length to the running chainage.
                    zenlelixEMTrasporto emt = (zenlelixEMTrasporto)o.getZenlelixObject(component);
                    if (!Object.Equals(emt, null))
                    {
                        //set_livelletta emt
                        double emtLen = emt.getLunghezza(false);
                        // For example, with element lengths 50, 40 and 60 and a range of 0 to 100,
                        // the spans 0–50 and 50–90 get the grade line. The span 90–150 extends
                        // past 100 and is skipped.
                        if (prog >= progIni && (prog + emtLen) <= progEnd)
                        {
                            emt.setLivelletta(prog, points);
                        }
                        // The progressive advances whether or not the element was updated, so
                        // later elements keep their true position.
                        prog = prog + emtLen;
                    }
                }
            }
        }

    }
}
