/*
 * Builds the command menu a profile object offers to its views, decides which of those commands
 * are enabled, and carries out the one chosen. getCommands assembles a dictionary keyed by command
 * title. It keeps the base class's list, drops any "Disegna" entry and adds entries by file
 * extension and application flags. ExecuteAction rebuilds that list on every call, asks the
 * component for the key matching the numeric action, lets csiRappresentazioneMultiLinea try it
 * first and otherwise dispatches on the key. The other members create profiles, add, rename and
 * generate cross-sections (type 484) linked to this profile, and apply a grade line to its
 * transport elements. Shared state includes Elementi, Tipo, VisualizzaCartiglio, bConfluenze and
 * the static csiSezioneTracciato.profilo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static selbeZa.csiProfilo;
using DocumentFormat.OpenXml.Packaging;

/******************************
     csiProfilo
*******************************/
namespace selbeZa
{
	public partial class csiProfilo : csiAnnotation, ICsiPolyline, ICsiObject, IGroup
	{
		#region Override ICsi... per CadView
		/// <summary>
		/// Every entry is added with Dictionary.Add keyed by its title, so each title must be
		/// unique in the final list; a second entry with the same title throws ArgumentException.
		/// Commands flagged bSend2obj take cmd = list.Count + 1, so their number depends on how
		/// many entries precede them. Reordering the additions renumbers them. ExecuteAction
		/// matches by key, not by these numbers.
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> list = base.getCommands();
			// A null list from the base class is replaced by an empty one, so the rest of the
			// method can always add to it.
			if (Equals(list, null)) list = new Dictionary<string, csiActionCommand>();
			csiActionCommand c;
            // The value read into c is discarded; only the removal of any base "Disegna" entry
            // matters, and c is reassigned just below.
            if (list.TryGetValue("Disegna", out c))
                list.Remove("Disegna");
            // ext selects the branch further down: "pressnet;defnet", exactly "prf", or anything
            // else.
            string ext = getExt();

			// drawmode 2 is the mode that isEnabledCommand requires for the title-block, junction
			// and "Calcola profilo" commands.
			c = new csiActionCommand(component, this);//Disegna
			c.cmd = 5;
			c.ot_type = csiType();
			c.objID = ID;
			c.title = "Vista Profilo";
			c.icon = 248;
			c.drawmode = 2;
			c.bCADView = true;
			c.bGISView = true;
			c.bRefreshView = true;
            c.bZoomExtend = true;
            c.bDataListView = true;
			list.Add(c.title, c);

			c = new csiActionCommand(component, this);//Modifica elementi
			c.cmd = 91;
			// This command targets the element type as ot_type and carries the profile's own type
			// as ot_type2.
			c.ot_type = getElementType();
			c.ot_type2 = csiType();
            c.title = "Modifica elementi";
            list.Add(c.title, c);
			
			c = new csiActionCommand(component, this);//Lista elementi
			c.cmd = 39;
			c.ot_type = csiType();
			c.objID = ID;
            c.title = "Visualizza elementi";
            list.Add(c.title, c);

			c = new csiActionCommand(component, this);
			c.cmd = 1;
			c.ot_type = 466;
			c.title = "Cartiglio";
			c.icon = 245;
			c.order = "Pos";
			c.bCADView = true;
			c.bRO = true;
			list.Add(c.title, c);

			c = new csiActionCommand(component, this);
			c.bSend2obj = true;
			// Worked example: if the base list came back empty, the four entries above make Count
			// 4, so this command gets cmd 5.
			c.cmd = list.Count + 1;
			c.bCADView = true;
			c.icon = 1287;
			c.ot_type = csiType();
			c.objID = ID;
			c.title = "Attiva/Disattiva cartiglio";
			list.Add(c.title, c);

            component.setCurrentObject(csiType(), index);

            // For "pressnet" or "defnet" as tested by existsString, no branch-specific commands
            // are added. The multi-line commands at the end are still appended.
            if (ExtStrings.existsString(ext, "pressnet;defnet"))
            {
            }
            else if (ext.Equals("prf")) //Se è un profilo di progetto...
			{
                
                // Design-profile ("prf") branch: data lists for stakes, grade lines and segments,
                // plus "Calcola profilo".
                c = new csiActionCommand(component, this);
                c.cmd = 1;
                c.ot_type = 467;
                c.title = "Picchetti";
                c.icon = 460;
                c.bDataListView = true;
                c.bDataEditView = true;
                c.bCADView = true;
                c.bRO = true;
                list.Add(c.title, c);

                c = new csiActionCommand(component, this);
                c.cmd = 1;
                c.ot_type = 660;
                c.title = "Livellette";
                c.icon = 1020;
                c.bDataListView = true;
                c.bDataEditView = true;
                c.bCADView = true;
                c.bRO = true;
                list.Add(c.title, c);

                c = new csiActionCommand(component, this);
                c.cmd = 1;
                c.ot_type = 483;
                c.title = "Tratti";
                c.icon = 1020;
                c.bDataListView = true;
                c.bDataEditView = true;
                c.bCADView = true;
                c.bRO = true;
                list.Add(c.title, c);

                c = new csiActionCommand(component, this);
				c.bSend2obj = true;
				// The cmd here differs from the "Calcola profilo" in the other branch because the
				// list length differs. Only the title identifies the command.
				c.cmd = list.Count + 1;
				c.bCADView = true;
				c.bDataEditView = true;
				c.bDataListView = true;
				c.icon = 1055;
				c.ot_type = csiType();
				c.objID = ID;
				c.title = "Calcola profilo";
				list.Add(c.title, c);
			}
			else
			{
            // A second draw command with drawmode 0 and a distinct title, so it does not clash
            // with "Vista Profilo" in the dictionary.
            c = new csiActionCommand(component, this);//Disegna
			c.cmd = 5;
			c.ot_type = csiType();
			c.objID = ID;
			c.drawmode = 0;
			c.title = "Tracciato planimetrico";
			c.icon = 1289;
			c.bCADView = true;
            c.bDataEditView = true;
            c.bDataListView = true;
            list.Add(c.title, c);


			// ExecuteAction expects this command's param3 to carry "x;y" of the picked point. It
			// reads only the x, as a progressive.
			c = new csiActionCommand(component, this);
			c.cmd = 17;
			c.cmd_cad = 5;
			c.action = list.Count + 1;
			c.bRefreshView = false;
            c.bCADView = true;
			c.icon = 287;
			c.drawmode = 3;
			c.ot_type = csiType();
			c.objID = ID;
			c.title = "Disegna sezione";
			c.bMultipleAction = false;
			c.menu_group = "Sezioni";
            list.Add(c.title, c);
			c = new csiActionCommand(component, this);
			c.bSend2obj = true;
			c.cmd = list.Count + 1;
			c.bCADView = true;
			c.bDataEditView = true;
			c.bDataListView = true;
			c.icon = 1055;
			c.ot_type = csiType();
			c.objID = ID;
			c.title = "Calcola profilo";
			list.Add(c.title, c);

			c = new csiActionCommand(component, this);
			c.bSend2obj = true;
			c.cmd = list.Count + 1;
			c.icon = 1055;
			c.ot_type = csiType();
			c.objID = ID;
			c.title = "Calcola statistiche";
			list.Add(c.title, c);

			c = new csiActionCommand(component, this);
			c.cmd = 1;
			c.ot_type = 467;
			c.title = "Picchetti";
			c.icon = 460;
			c.bDataListView = true;
			c.bDataEditView = true;
            c.bCADView = true;
            c.bRO = true;
			list.Add(c.title, c);

            c = new csiActionCommand(component, this);
            c.cmd = 1;
            c.ot_type = 483;
            c.title = "Tratti";
            c.icon = 1020;
            c.bDataListView = true;
            c.bDataEditView = true;
            c.bCADView = true;
            c.bRO = true;
            list.Add(c.title, c);

            c = new csiActionCommand(component, this);
			c.bSend2obj = true;
			c.cmd = list.Count + 1;
			// Handled in ExecuteAction by clearing every type 483 and 467 record, with no filter
			// on this profile.
			c.title = "Reset calcolo";
			list.Add(c.title, c);

			c = new csiActionCommand(component, this);
			// objID 0 with bNoObjAction and bListAction marks a list-level action not bound to
			// this object.
			c.cmd = 6;
			c.ot_type = 3184;
			c.objID = 0;
			c.icon = 1056;
			c.title = "Crea Profilo semplificato";
			c.bDataTreeView = false;
			c.bDataListView = true;
			c.bListAction = true;
            c.bNoObjAction = true;
			list.Add(c.title, c);

			// && binds tighter than ||, so this reads (isEI and both flags) or ext contains
			// "prffgn" or ext contains "prfacq".
			if (csiTaskManager.isEI() && getApp().getFlag("Progettazione") && getApp().getFlag("Profili longitudinali") || getExt().Contains("prffgn") || getExt().Contains("prfacq"))
			{
				c = new csiActionCommand(component, this);
				c.cmd = 17;
				c.cmd_cad = 1;
				c.action = list.Count + 1;
				c.bRefreshView = false;
                c.bCADView = true;
				c.icon = 248;
				c.menu_group = "Livelletta";
				c.ot_type = csiType();
				c.objID = ID;
				c.title = "Imposta livelletta";
				list.Add(c.title, c);

				c = new csiActionCommand(component, this);
				c.bSend2obj = true;
				c.cmd = list.Count + 1;
				c.bRefreshView = false;
                c.bCADView = true;
                c.icon = 1193;
				c.menu_group = "Livelletta";
				c.ot_type = csiType();
				c.objID = ID;
				c.title = "Importa livelletta";
				list.Add(c.title, c);

				c = new csiActionCommand(component, this);
				c.bSend2obj = true;
				c.cmd = list.Count + 1;
				c.bRefreshView = false;
                c.bCADView = true;
                c.icon = 1078;
				c.menu_group = "Livelletta";
				c.ot_type = csiType();
				c.objID = ID;
				c.title = "Imposta quota";
				list.Add(c.title, c);

				c = new csiActionCommand(component, this);
				c.bSend2obj = true;
				c.cmd = list.Count + 1;
				c.bRefreshView = false;
                c.bCADView = true;
                c.icon = 1288;
				c.menu_group = "Livelletta";
				c.ot_type = csiType();
				c.objID = ID;
				c.title = "Imposta progressiva";
				list.Add(c.title, c);

				// An ext of exactly "fgn" contains neither "prffgn" nor "prfacq", so reaching this
				// block with it already needed the flag path above.
				if (csiTaskManager.isEI() && getExt().Equals("fgn") && getApp().getFlag("FGN.7"))
				{
					c = new csiActionCommand(component, this);
					c.bSend2obj = true;
					c.cmd = list.Count + 1;
					c.bCADView = true;
					c.bDataEditView = true;
					c.bDataTreeView = false;
					c.icon = 1056;
					c.ot_type = csiType();
					c.objID = ID;
					c.title = "Visualizza confluenze";
					list.Add(c.title, c);
				}

				// ExecuteAction expects param3 for this command to be exactly two non-empty
				// ';'-separated numbers, the picked point.
				c = new csiActionCommand(component, this);
				c.cmd = 17;
				c.cmd_cad = 4;
				c.action = list.Count + 1;
				c.bRefreshView = false;
				c.bCADView = true;
				c.icon = 287;
				c.bGISView = true;
				c.ot_type = csiType();
				c.objID = ID;
				c.title = "Aggiungi sezione";
				c.bMultipleAction = false;
				c.menu_group = "Sezioni";
				list.Add(c.title, c);

                c = new csiActionCommand(component, this);
                c.cmd = list.Count + 1;
                c.bSend2obj = true;
                c.ot_type = csiType();
                c.objID = ID;
                c.icon = 446;
                c.title = "Genera sezioni";
                c.menu_group = "Sezioni";
                c.bCADView = true;
                c.bGISView = true;
                list.Add(c.title, c);

                c = new csiActionCommand(component, this);
				c.cmd = list.Count + 1;
				c.bSend2obj = true;
                c.bRefreshView = false;
                c.bCADView = true;
                c.icon = 287;
                c.bGISView = true;
				c.ot_type = csiType();
				c.objID = ID;
				c.title = "Rinomina sezioni";
				c.bMultipleAction = false;
				c.menu_group = "Sezioni";
				list.Add(c.title, c);

				c = new csiActionCommand(component, this);
				c.cmd = list.Count + 1;
				c.bSend2obj = true;
				c.ot_type = csiType();
				c.objID = ID;
				c.icon = 13;
				c.title = "Elimina sezioni";
				c.menu_group = "Sezioni";
				c.bCADView = true;
				c.bGISView = true;
				list.Add(c.title, c);
				
			}

			// Reads as (isEI and "Progettazione") or (isSS and ext contains "road").
			if (csiTaskManager.isEI() && getApp().getFlag("Progettazione")
               || csiTaskManager.isSS() && getExt().Contains("road"))//Visualizza bottone anche gestioni SS estrad
            {
                c = new csiActionCommand(component, this);
				c.cmd = list.Count + 1;
				c.bSend2obj = true;
				c.ot_type = csiType();
				c.objID = ID;
				c.icon = 342;
				c.title = "Crea tavola";
				c.bCADView = true;
				c.bDataTreeView = false;
				list.Add(c.title, c);
			}
			}

			// Appended in every branch, including pressnet/defnet, after all profile-specific
			// commands.
			csiRappresentazioneMultiLinea.getCommands(this, list);

			return list;
        }
        /// <summary>	2. Adegua il contenuto di ciascun comando, prima dell'invio al cliente	</summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only commands with cmd 1 opened in mode 0 get the fixed column list. Every other
            // command is returned unchanged.
            if (ac.cmd == 1)
                if (ac.mode == 0)
                    ac.columns = "Nome;Descrizione;Lunghezza;Vscavo;Vriporto";
            return ac;
        }
        /// <summary>
        /// A null title is always enabled. The title-block, junction and "Calcola profilo" commands
        /// need drawmode 2. "Disegna sezione" is off in drawmode 0 unless the view mode is named
        /// "Modello". When Tipo is 0, every title starting with "Calcola" (profile and statistics),
        /// "Picchetti" and "Tratti" is disabled.
        /// </summary>
        public override bool isEnabledCommand(string title, csiDrawMode mode)
		{
			if (title != null)
			{
				if (title.Equals("Attiva/Disattiva cartiglio") && !(mode.drawmode == 2)) return false;
				if (title.Equals("Visualizza confluenze") && !(mode.drawmode == 2)) return false;
				if (title.Equals("Calcola profilo") && !(mode.drawmode == 2)) return false;
				if (title.Equals("Cartiglio") && !(mode.drawmode == 2)) return false;

				if (title.Equals("Disegna sezione") && mode.drawmode == 0 && !mode.viewmodeName.Equals("Modello")) return false;

				if (title.StartsWith("Calcola") && Tipo == 0) return false;
				if (title.Equals("Picchetti") && Tipo == 0) return false;
				if (title.Equals("Tratti") && Tipo == 0) return false;
			}
			return true;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// getCommands runs again here, so its call to component.setCurrentObject repeats on
			// every action.
			String key = component.getCommandKey(getCommands(), action);

			// The multi-line representation gets first claim on the key; if it handles it, nothing
			// below runs.
			if (csiRappresentazioneMultiLinea.ExecuteAction(this, key, sender, param1, param2, param3))
				return true;

			else if (key.Equals("cmd1"))
			{
				// When the first element is of type 903 (see isPrimaPianta), only a message is
				// shown and no stakes are generated.
				if (isPrimaPianta())
				{
					csiActionCommand.ShowMessage(component, this, "Profilo del terreno");
					return true;
				}

				//generazione picchetta profilo
				component.clearData(467, "Profilo", Nome);
				generaPicchetti();
				return true;
			}
			else if (key.Equals("cmd2"))
			{
				//generazione elementi profilo
				generaTratti();
				calcolaVolumi();
				return true;
			}
			else if (key.Equals("Imposta progressiva"))
			{
				// The view is used only when the sender's runtime type name is "edsCADView". The
				// branches "Imposta progressiva", "Imposta quota" and "Imposta livelletta" have no
				// return, so control then reaches base.ExecuteAction at the end.
				IEdsCADView view = null;
				if (sender.GetType().Name.Equals("edsCADView"))
					view = (IEdsCADView)sender;
                if (view != null)
				{
                    // The prompt defaults to half of FLPrf. PrfX maps the entered progressive to a
                    // drawing x, where a line at 90 degrees is placed.
                    string ParValue = Convert.ToString(FLPrf/2.0);
					ParValue = csiActionCommand.getInputNumber(component, sender, "Prograssiva", "", ParValue, 250);
					// An empty string from the input dialog is treated as cancel.
					if (ParValue != "")
					{
                        double prog0 = PrfX(Convert.ToDouble(ParValue));
                        view.addInfinityLine(prog0, 0, 90);
                        view.redraw();
					}
				}
			}
			else if (key.Equals("Imposta quota"))
			{
				IEdsCADView view = null;
				if (sender.GetType().Name.Equals("edsCADView"))
					view = (IEdsCADView)sender;
                if (view != null)
				{
					// Defaults to Fondamentale. PrfY maps the entered elevation to a drawing y for
					// a horizontal line.
					string ParValue = Convert.ToString(Fondamentale);
					ParValue = csiActionCommand.getInputNumber(component, sender, "Quota", "", ParValue, 250);
					if (ParValue != "")
					{
                        double Y0 = PrfY(Convert.ToDouble(ParValue));
                        view.addInfinityLine(0, Y0, 0);
                        view.redraw();
					}
				}
			}
            else if (key.Equals("Imposta livelletta"))
			{
                // param3 is read in groups of three: x, y, then an unused value. With 6 entries, i
                // takes 1 and 4, reading (ss[0], ss[1]) and (ss[3], ss[4]). Fewer than 6 entries,
                // meaning fewer than two points, does nothing.
                string[] ss = param3.Split(';');
                if (ss != null && ss.Length >= 6)
				{
                    //ripristino i punti della livelletta
                    double xMin = 0, xMax = 0;
                    List<point3D> pts = new List<point3D>();
					for (int i = 1; i <= ss.Length; i = i + 3)
					{
						var p = new point3D();
						p.x = invPrfX(Convert.ToDouble(ss[i - 1]));
						p.y = invPrfY(Convert.ToDouble(ss[i]));
                        // Negative progressives are clamped to 0. Because xMin starts at 0 and
                        // sees x only after clamping, it always ends at 0; xMax is the largest x.
                        if (p.x < 0) p.x = 0;
                        if (p.x < xMin) xMin = p.x;
                        if (p.x > xMax) xMax = p.x;
                        pts.Add(p);
					}
					if (pts.Count > 0)
					{
                        // The grade line is applied only after the user confirms.
                        if (csiActionCommand.ShowQueryYesNo(component, sender, "Impostare la livelletta su tutti gli elementi del profilo?"))
                            setLivelletta(pts.ToArray(), xMin, xMax);
                    }
				}
			}
			else if (key.Equals("Importa livelletta"))
			{
				string fileName = "";
				fileName = csiActionCommand.OpenFileDialog(component, sender, "Seleziona file", "File di testo|*.txt", fileName);
				if (fileName != "")
				{
					// xMin and xMax are taken from the loaded points as read, before any drawing
					// conversion below.
					point3D[] pts = point3D.load(fileName);
					if (pts != null && pts.Length > 0)
					{
						double xMin = point3D.min(pts).x;
						double xMax = point3D.max(pts).x;

                        if (csiActionCommand.ShowQueryYesNo(component, sender, "Disegno livelletta?"))
                        {
                            //disegno livelletta
                            IEdsCADView view = null;
                            if (sender.GetType().Name.Equals("edsCADView"))
                                view = (IEdsCADView)sender;
                            if (view != null)
                            {
                                // Converts each loaded point in place to drawing coordinates with
                                // PrfX and PrfY before drawing the polyline.
                                for (int i = 1; i <= pts.Length; i++)
                                {
                                    pts[i - 1].x = PrfX(pts[i - 1].x);
                                    pts[i - 1].y = PrfY(pts[i - 1].y);
                                }
                                // The colour is switched to yellow for the polyline and restored
                                // to the foreground colour afterwards.
                                view.setColor(csiColor.yellow);
                                view.addPolyline(csiColor.yellow, "VUOTO", point2D.getList2D(pts, 1, 1), false);
                                view.setColor(csiColor.foreground);
                            }
                        }

						if (csiActionCommand.ShowQueryYesNo(component, sender, "Impostare la livelletta su tutti gli elementi del profilo?"))
							setLivelletta(pts.ToArray(), xMin, xMax);
					}
				}
				return true;
			}
			else if (key.Equals("Reset calcolo"))
			{
				//aggiorna strutttura dati per alignment
				component.clearData(483);
				component.clearData(467);
				return true;
			}
			else if (key.Equals("Crea tavola"))
			{
				// Builds the drawing sheet; the three flags are passed as fixed values.
				makeTavola(false, false, true);
				return true;
			}
			else if (key.Equals("Genera sezioni"))
			{
				// iView stays null for senders other than edsCADView. makeSezioni then skips
				// selecting the profile at the end.
				IEdsCADView iView = null;
				if (sender.GetType().Name.Equals("edsCADView"))
					iView = (IEdsCADView)sender;

				csiActionCommand a = new csiActionCommand(component, sender);
				// makeSezioni runs inside CalculateProcess with this profile's link and the view
				// as arguments.
				a.CalculateProcess("Generazione sezioni", new executeProcess2DelegateRefresh(makeSezioni), getLink(), iView);
				return true;
			}
			else if (key.Equals("Aggiungi sezione"))
			{
				if (!param3.Equals(""))
				{
					string[] ss = param3.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
					if (ss != null && ss.Length == 2)
						addSezioneTracciato((IEdsCADView)sender, new point2D(Convert.ToDouble(ss[0]), Convert.ToDouble(ss[1])));
				}
				return true;
			}
			else if (key.Equals("Rinomina sezioni"))
			{
				string prefix = "", postfix = "";
				// Prefix and postfix are asked in turn, both defaulting to empty.
				prefix = csiActionCommand.getInputString(component, sender, "Prefisso", prefix, 250);
				postfix = csiActionCommand.getInputString(component, sender, "Postfisso", postfix, 250);
				if (sender.GetType().Name.Equals("edsCADView"))
					renameSezioniTracciato((IEdsCADView)sender, prefix, postfix);
				else
					renameSezioniTracciato(null, prefix, postfix);
				return true;
			}
			else if (key.Equals("Elimina sezioni"))
			{
				IEdsCADView view = null;
				if (sender.GetType().Name.Equals("edsCADView"))
					view = (IEdsCADView)sender;
				// Removes every type 484 section whose LinkProfilo is this profile's link, then
				// regenerates the view if there is one.
				component.removeObjects(484, "LinkProfilo", getLink());
				if (view != null)
					view.regen();
				return true;
			}
			else if (key.Contains("confluenze"))
			{
				// Toggles the junction display and redraws the sending view.
				bConfluenze = !bConfluenze;
				redraw((IEdsCADView)sender);
				return true;
			}
			else if (key.Equals("Attiva/Disattiva cartiglio"))
			{
				// Toggles title-block visibility and refreshes the sending view.
				VisualizzaCartiglio = !VisualizzaCartiglio;

				var iv = sender as IEdsCADView;
				iv.RefreshView();

				return true;
			}
			else if (key.Equals("Calcola profilo"))
			{
				// Terrain profiles, whose first element is type 903, are not recalculated.
				if (isPrimaPianta())//Non eseguo operazioni sul profilo del terreno
				{
					csiActionCommand.ShowMessage(component, this, "Profilo del terreno");
					return true;
				}

				var c = new csiActionCommand(component, sender);
				// calculate2 runs as a background calculation titled with the profile name.
				c.CalculateProcess("Calcola profilo [" + Nome + "]", new executeProcess2DelegateI(calculate2), 0);
				return true;
			}
			else if (key.Equals("Calcola statistiche"))
			{
				var c = new csiActionCommand(component, sender);
				c.CalculateProcess("Calcola statistiche [" + Nome + "]", new executeProcess2DelegateI(calculateStat), 0);
				return true;
			}
			else if (key.Equals("Disegna sezione"))
			{
				// param3 is "x;y" from the picked point. x is converted back to a progressive, and
				// getElemByProg returns the element there plus the local progressive inside it.
				if (!param3.Equals(""))
				{
					string[] ss = param3.Split(';');
					if (ss.Length == 2)
					{
						double prog0 = invPrfX(Convert.ToDouble(ss[0]));
						double localprog = 0;
						csiProduct elT = (csiProduct)getElemByProg(prog0, out localprog);
						if (elT != null)
						{
							csiEMTrasporto elTrasporto = elT as csiEMTrasporto;
							csiElementoTracciato elTT = null;
							if (elTrasporto != null)
								elTT = elTrasporto.getElementoTracciatoByProg(prog0);
							if (elTT != null)
							{
                                // The section is looked up by string equality of "Progressiva"
                                // with localprog.ToString(), so it must match the stored text
                                // exactly. The route element's link is tried first.
                                csiSezioneTracciato sez = (csiSezioneTracciato)component.getObject(484, "Link", elTT.getLink(), "Progressiva", localprog.ToString(), "LinkET", elTrasporto.getLink(), false);
								if (sez != null)
								{
									// The static profilo is set before switching, so the section
									// view that opens can reach this profile.
									csiSezioneTracciato.profilo = this;
									csiActionCommand c = new csiActionCommand(component, this);
									c.cmd = 5;
									c.ot_type = sez.csiType();
									c.objID = sez.getID();
									c.title = "Sezione trasversale";
									c.drawmode = 3;
									component.switchCommand(c);
								}
								return true;
							}
							// Without a route element, the section is looked up by the transport
							// element's own link instead.
							csiSezioneTracciato sez2 = (csiSezioneTracciato)component.getObject(484, "Link", elTrasporto.getLink(), "Progressiva", localprog.ToString(), "LinkET", elTrasporto.getLink(), false);
							if (sez2 != null)
							{
								csiSezioneTracciato.profilo = this;
								csiActionCommand c = new csiActionCommand(component, this);
								c.cmd = 5;
								c.ot_type = sez2.csiType();
								c.objID = sez2.getID();
								c.title = "Sezione trasversale";
								c.drawmode = 3;
								component.switchCommand(c);
							}
							return true;

						}
					}
					return true;
				}
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		/// <summary>
		/// This overload ignores its argument and always reports success.
		/// </summary>
		public override bool ExecuteAction(object csiViewOptionObject)
		{
            return true;
        }
		#endregion
		#region UpdateMethod
		/// <summary>
		/// Creates the data row and applies defaults before setting Tipo. An empty description
		/// becomes "Profilo " followed by Nome. Returns null when the component refuses the new
		/// object.
		/// </summary>
		public static csiProfilo add(csiComponent component, int tipo, string descrizione, string links)
		{
			csiProfilo p = new csiProfilo(component);
			p.createDataRow();
			p.setDefault();
			p.Tipo = tipo;
			if (!descrizione.Equals(""))
				p.Descrizione = descrizione;
			else
				p.Descrizione = "Profilo " + p.Nome;
			p.setElements(links);

			bool b = component.addNewObject(p);
			if (b)
				return p;
			else
				return null;
		}

		/// <summary>
		/// Tipo is reset to 0 before any request is handled.
		/// </summary>
		public override bool newGraphObject(csiNewObjectRequest req)
		{
			Tipo = 0;

			if (!Equals(req, null))
			{
				// For "Crea da polilinee", command 120 is sent to the request's view. The method
				// returns false when switchCommand returns a non-null result and true when it
				// returns null.
				if (req.query.Equals("Crea da polilinee"))
				{
					csiActionCommand cac = new csiActionCommand();
					cac.cmd = 120;
					cac.target = req.view;
					cac.ot_type = csiType();
					cac.component = component;
					cac.ot_type = csiType();
					cac.req = req;

					if (!Equals(component.switchCommand(req.view, cac), null))
						return false;
					return true;
				}
			}

			// Every other request, including a null one, is delegated to the multi-line
			// representation.
			return csiRappresentazioneMultiLinea.newGraphObject(this, req);
		}

		public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
		{
			// Profile-specific setup runs only when the multi-line placement succeeds.
			bool b = csiRappresentazioneMultiLinea.setLocation(this, mode, X, Y, Z,false);
			if (b)
			{
				if (Tipo == 0)
				{
					setElements(getLink());

					// For Tipo 0, the links of all type 172 objects are joined with ';' and stored
					// with setElementsT; e.g. objects A, B, C give "A;B;C".
					csiObject[] objs = component.getObjects(172);
					if (objs != null)
					{
						string links = "";

						foreach (csiObject obj in objs)
						{
							links += obj.getLink();
							if (!obj.Equals(objs.Last()))
                                links += ";";
						}
						if (!links.Equals(""))
							setElementsT(links);
					}
				}
			}
			return b;
		}
		#endregion

        /// <summary>
        /// Each element is treated as a transport element and the picked point is projected to a
        /// progressive rounded to 2 decimals. Only elements whose range [0, rounded length]
        /// contains it prompt the user. If several elements qualify, the dialogs repeat for each
        /// one.
        /// </summary>
        public void addSezioneTracciato(IEdsCADView view, point2D pt)
		{
			csiDrawMode mode = view.getCsiDrawMode();

			csiObjectInSelection[] os = getElements();
			if (os != null)
			{
				foreach (csiObjectInSelection o in os)
				{
					csiEMTrasporto trasp = (csiEMTrasporto)o.getCsiObject(component);
					if (trasp == null)
					{
						continue;
					}

					double prog = Math.Round(csiRappresentazioneMultiLinea.getProgByPoint(trasp, mode, pt.x, pt.y, true), 2);

					if (prog >= 0 && prog <= Math.Round(trasp.Lunghezza, 2))
					{
						string lS = "20";
						string pS = "2";
						string pointer = prog.ToString();
						double progLocale = 0;
						csiSezioneTracciato sezT = null;

						#region Dialogo inserimento parametri sezione
						// Default answers are the projected progressive, width 20 and 2 points per
						// side. Cancelling any prompt leaves the whole method, not just this
						// element.
						pointer = csiActionCommand.getInputNumber(component, this, "Progressiva[m]", "]0;" + ExtConvert.ToString(Lunghezza) + "]", pointer, 250);
						if (pointer == "")
							return;

						lS = csiActionCommand.getInputNumber(component, this, "larghezza sezione[m]", "", lS, 250);
						if (lS == "")
							return;

						pS = csiActionCommand.getInputNumber(component, this, "Numero di punti per lato", "", pS, 250);
						if (pS == "")
							return;
						#endregion



						#region Calcolo parametri sezione
						double larghezza = ExtConvert.ToDouble(lS);
						int npunti = Convert.ToInt16(pS);

						progLocale = ExtConvert.ToDouble(pointer);//Modifica prog da input

						if (!pointer.Equals(""))
						{
							// The section is created only when getProgIni returns a value >= 0.
							double progIni = getProgIni(trasp);
							if (progIni >= 0)
							{
								sezT = csiSezioneTracciato.add(component, "", trasp.getLink(), progLocale, larghezza, npunti, trasp.getSezioneTipo(), trasp.getLink());

								if (sezT != null)
								{
									sezT.setVarS("LinkProfilo", getLink());
									// The global progressive is the element's start plus the local
									// one; e.g. start 120 and local 15.5 give Progressiva 135.5.
									sezT.Progressiva = progIni + progLocale;
									sezT.LocalProg = progLocale;
								}
								else
									csiActionCommand.ShowMessage(component, this, "Impossibile inserire la sezione");
							}
						}
						#endregion

						if (sezT != null)
							sezT.draw(mode);
					}
				}
			}
		}
		/// <summary>
		/// Sections linked to this profile are read ordered by Progressiva. Each first gets a
		/// temporary name "_&lt;profile name&gt;.&lt;i&gt;", and only then is getNextNameF queried
		/// for the starting number.
		/// </summary>
		public void renameSezioniTracciato(IEdsCADView view, string _prefix, string _postfix )
		{
			csiObject[] objs = component.getObjectsFS(484, "LinkProfilo='" + getLink() + "'", "Progressiva");
			if (objs != null && objs.Length > 0)
			{
				for (int i = 1; i <= objs.Length; i++)
					objs[i - 1].setVar("Nome", "_" + Nome + "." + i);

				// Example: prefix "S", empty postfix, start 1 and three sections give S1, S2, S3
				// in progressive order. Inside the next loop, Nome is a local hiding the profile's
				// Nome property.
				int start = Convert.ToInt16(component.getNextNameF(484, "", "LinkProfilo", getLink()));
				for (int i = 1; i <= objs.Length; i++)
				{
					string Nome = _prefix + (start++) + _postfix;
					objs[i - 1].setVar("Nome", Nome);
				}
				if (view != null) view.regen();
			}
		}
		/// <summary>
		/// Opens a dialog defaulting to progressives 0 to the profile length, step 30, width 20 and
		/// 2 points. If the dialog returns null, the method returns the freshly cleared message
		/// list and creates nothing.
		/// </summary>
		public List<csiObjectMsgLink> makeSezioni(string objLink,IEdsCADView cadView)
		{
			string larghezza = "20";
			string nPunti = "2";
			csiProduct el = null;
			csiSezioneTracciato sez = null;
			string elTipo = "";

			csiObject[] objs = component.getObjects(198, "Elemento", getLinkName());

			component.clearMessages();

			double prog = 0;
			double prog2 = 0;
			string progIni = "0";
			string progEnd = "0";
			string step = "30";
			double progTracciato = ((csiProduct)this).getLunghezza(0);
			if (progTracciato == 0)
				progTracciato = ((csiProduct)this).getLunghezza(0);
			progEnd = ExtConvert.ToString(progTracciato);

            var dc = csiActionCommand.DlgMakeSections(component, this, progIni, progEnd, step, larghezza, nPunti);
            if (dc == null) return component.messages;
            
            progIni = dc["fromProg"];
            progEnd = dc["toProg"];
            step = dc["step"];
            larghezza = dc["width"];
			nPunti = dc["points"];
			//Conversione in numero dei valori modificati dall'utente
            double _progIni = ExtConvert.ToDouble(progIni);
			double _progEnd = ExtConvert.ToDouble(progEnd);
			double _step = ExtConvert.ToDouble(step);
			double _larghezza = ExtConvert.ToDouble(larghezza);
			int _nPunti = Convert.ToInt16(nPunti);

			component.addMessage("Generazione sezioni da prog[m]: " + _progIni.ToString());
			component.addMessage("Generazione sezioni a prog[m]: " + _progEnd.ToString());
			component.addMessage("Passo[m]: " + _step.ToString());
			component.addMessage("Lunghezza della sezione[m]: " + _larghezza.ToString());
			component.addMessage("Numero di punti: " + _nPunti.ToString());

			csiObjectInSelection[] oss = getElements();

            // Every existing section linked to this profile is cleared before generation, so each
            // run rebuilds the whole set.
            component.clearData(484, "LinkProfilo", getLink());
            int n = 1;
			if (oss != null)
			{
				//trasverali longitudinali
				prog = 0;
				// First pass: a section at every vertex of every element, at cumulative length
				// plus the vertex progressive. A position that already has a section is skipped. n
				// numbers the section names across both passes.
				foreach (csiObjectInSelection os in oss)
				{
					el = (csiProduct)os.getCsiObject(component);
					if (el != null)
					{
						if (el.GetType().IsSubclassOf(typeof(csiEMTrasporto)))
							elTipo = ((csiEMTrasporto)el).getSezioneTipo();
						else
							elTipo = "";

						//sezioni puntuali su assi longitudinali
						int nVertex = csiRappresentazioneMultiLinea.getNumVertex(el);
						for (int i = 1; i <= nVertex; i++)
						{
							prog2 = csiRappresentazioneMultiLinea.getProg(el, i, false);
							//prog vertici elemento
							if (component.getObject(484, "LinkProfilo", getLink(), "Progressiva", Math.Round(prog + prog2, 2).ToString(), false) == null)
							{
								sez = csiSezioneTracciato.add(component, n.ToString(), el.getLink(), Math.Round(prog2, 2), _larghezza, _nPunti, elTipo, el.getLink());

								if (sez != null)
								{
									sez.setVarS("LinkProfilo", getLink());
									sez.Progressiva = Math.Round(prog + prog2, 2);
									sez.LocalProg = Math.Round(prog2, 2);
									String test1 = sez.Profilo;
									n++;
								}
								else
									component.addMessage("Impossibile inserire la sezione alla progressva: " + Math.Round(prog + prog2, 2).ToString());
							}
						}
					}
					// The running progressive advances only over elements that resolved to an
					// object.
					if (el != null)
						prog = prog + el.getLunghezza(0);
				}
			}

			//sezioni longitudinali a passo step
			if (_step > 0 && oss != null)
			{
                // The count of step sections is (end - start) / step through Convert.ToInt16,
                // which rounds to the nearest integer. For 0 to 100 with step 30, 3.33 gives 3
                // sections at 0, 30 and 60.
                for (int i = Convert.ToInt16((_progEnd - _progIni) / _step), s = 1; s <= i; s++)
				{
					prog = _progIni + (s - 1) * _step;
					el = (csiProduct)getElemByProg(prog, out prog2);
					if (el == null)
					{
						// Stops at the first progressive that maps to no element.
						break;
					}

					// Elements of type 254 get a channel section at the absolute progressive
					// instead of a route section.
					if (el.csiType() == 254)
					{
						sez = csiSezioneAlveo.add(component, n.ToString(), el.getLink(), prog, 20.0, 2, elTipo, el.getLink());
						n++;
					}
					else
					{
						sez = csiSezioneTracciato.add(component, n.ToString(), el.getLink(), Math.Round(prog2, 2), 20.0, 2, elTipo, el.getLink());
						sez.setVarS("LinkProfilo", getLink());
						sez.Progressiva = prog;
						sez.LocalProg = Math.Round(prog2, 2);
						String test1 = sez.Profilo;
						n++;
					}
					if (sez != null)
						sez.redraw();
				}
				// Since the last step progressive (60 in the example) is below the end (100), one
				// more section is placed at the end progressive. This happens only if none exists
				// there for that element and local progressive.
				if (prog < _progEnd)
				{
					el = (csiProduct)getElemByProg(_progEnd, out prog2);
					if (el != null && csiSezioneTracciato.find(component, el.getLink(), Math.Round(prog2, 2)) == null) //no sezioni MT alle progressive frazionarie
					{
						sez = csiSezioneTracciato.add(component, n.ToString(), el.getLink(), Math.Round(prog2, 2), _larghezza, _nPunti, elTipo, el.getLink());
						if (sez != null)
						{
							sez.Progressiva = _progEnd;
							sez.LocalProg = Math.Round(prog2, 2);
							sez.setVarS("LinkProfilo", getLink());
							sez.redraw();
						}
					}
				}
			}

			// Elevations are refreshed for all type 484 sections after generation.
			csiSezioneTracciato.updateAltimetria(component, 484);

			int num = component.getDataCount(484, "LinkET", getLink());
			component.addMessage("Generate " + component.getDataCount(484, "LinkProfilo", getLink()).ToString() + " sezioni");

			// Selecting the profile in the view happens only when a view was passed in.
			if (cadView != null)
				cadView.setObjectSel(this);
			return component.messages;
		}

		/// <summary>
		/// Uses only the straight chord from the first to the last loaded coordinate and ignores
		/// b3D and any intermediate vertices. Returns null with fewer than two points. If calcAngle
		/// gives that chord's direction, prog 10 from (0,0) towards (30,40) yields (6,8,0).
		/// </summary>
		public point3D getPointByProg(double prog, bool b3D)
		{
			point3D[] pts = loadCoords(0);
			if (pts != null && pts.Length >= 2)
			{
				int n = pts.Length;
				double alfa = geometry.calcAngle(pts[0].x, pts[0].y, pts[n - 1].x, pts[n - 1].y);
				return new point3D(pts[0].x + prog * Math.Cos(alfa), pts[0].y + prog * Math.Sin(alfa), 0);
			}
			return null;
		}

		#region Cartiglio

		public void fillDataPic(ref dataPic pic, double prog)
		{
			// The terrain is fetched from the component on first use and kept afterwards.
			if (territorio == null)
				territorio = (csiTerritorio)component.getTerritorio();
			pic.ptXY = getPointByProg(prog, false);
			if (pic.ptXY != null)
				pic.Qt = Math.Round(territorio.getZ(pic.ptXY.x, pic.ptXY.y, uSdM.m, false), 2);
			if (pic.ptXY != null)
				pic.ptXY.z = pic.Qt;
			pic.link = new csiObjectLink(getLink());
		}
		#endregion


		/// <summary>
		/// Elements resolving to null are skipped and do not advance prog. Example: lengths 50, 40,
		/// 30 with range 0 to 95 apply the grade line to the first two (0–50, 50–90) but not the
		/// third (90–120).
		/// </summary>
		public void setLivelletta(point3D[] points, double progIni, double progEnd)
		{
			double prog = 0;
			if (Elementi != null && Elementi.Length > 0)
			{
				foreach (csiObjectInSelection os in Elementi)
				{
					csiEMTrasporto em = (csiEMTrasporto)os.getCsiObject(component);
					if (em != null)
					{
						double len = em.getLunghezza(false);
						if (prog >= progIni && prog + len <= progEnd)
							em.setLivelletta(prog, points);
						prog += len;
					}
				}
			}
		}
		/// <summary>
		/// True only when the first element resolves to an object of type 903; an empty or
		/// unresolved list gives false.
		/// </summary>
		public bool isPrimaPianta()
		{
			if (Elementi != null && Elementi.Length > 0)
			{
				csiObject o = Elementi[0].getCsiObject(component);
				if (o != null)
				{
					if(o.csiType()==903)
						return true;
				}
			}
			return false;
		}
	}
}
