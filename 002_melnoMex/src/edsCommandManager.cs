/*
 * Routes application commands and menu actions to windows, dialogs and external programs.
 * handleCommand is the entry point: it sets the shared results dictionary to null, lets the target
 * class's prototype veto the action, switches on the command code to a Show, Get, Launch or
 * process helper, and returns whatever that helper left in results. Menu clicks arrive as
 * cmdHandle and go to handleMenu, which dispatches on the tag's prefix, mostly to the active view.
 * Window helpers reuse a matching MDI child of mainForm when one exists; otherwise they build a
 * new window parented to the sender's MDI parent or to mainForm.
 */
namespace melnoMex
{
	using System;
	using System.Diagnostics;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.IO;
    using System.Linq;
	using selbeZa;
	using melnoMex.SecondaryForms;

    /// <summary>
    /// handlerd comandi
    /// </summary>
    public partial class edsCommandManager
    {
        /// <summary>
        /// The help, tutor, HTML, image and media windows are created once in the static
        /// constructor. ShowHelp, ShowHtml, ShowTutor, ShowImage and ShowMedia refill and reparent
        /// the same instance on every call instead of building a new one, so only one of each is
        /// ever on screen and its content is replaced each time.
        /// </summary>
        public static frmHelp frmHelp = null;
        public static frmTutor frmTutor = null;
	    public static frmHTMLEditor2 frmHtml = null;
	    public static frmImage frmImage = null;
        public static frmViewMedia frmViewMedia = null;

        /// <summary>
        /// Created lazily by SelectByListEditor the first time an archive choice is needed, then
        /// kept and shown again on later calls, so its state carries over between selections.
        /// </summary>
        public static frmSelectArchivio frmSelect = null;

        /// <summary>
        /// MDI container used as the fallback parent for new windows and searched by the get*Editor
        /// lookups. The static constructor leaves it null, so it must be assigned before any lookup
        /// can find an open editor or any window can be parented to it.
        /// </summary>
        public static Form mainForm = null;
        /// <summary>
        /// Shared output of the current command. handleCommand sets it to null, the helper it calls
        /// fills, clears or replaces it, and handleCommand returns the same reference. Helpers
        /// differ on cancel: some leave it untouched, some clear it, some replace it. After a
        /// cancelled dialog a caller may therefore see null or an empty dictionary, and must read
        /// keys per command.
        /// </summary>
        public static Dictionary<string, string> results = null;
        public static bool bChartOK = false;
        /// <summary>
        /// Set to each incoming action at the start of handleCommand, before the pre-command check
        /// can abort it.
        /// </summary>
        public static csiActionCommand lastAction = null;
        /// <summary>
        /// Plays the tutor's wave files. ShowTutor stops it before loading a new file; HideTutor
        /// and onChangeTutor stop it as well.
        /// </summary>
        public static System.Media.SoundPlayer player = null;
        /// <summary>
        /// Both viewer paths are built from EdsDIR once, when the class is initialised, so a later
        /// change to EdsDIR does not move them.
        /// </summary>
        public static string MapViewerPath = csiTaskManager.EdsDIR + "\\MapViewer\\MapViewer.exe";
        public static string IfcViewerPath = csiTaskManager.EdsDIR + "\\IfcViewer\\IfcViewer.exe";

        /// <summary>
        /// bTutor gates every tutor display. TutorMode is either "Html" or "Audio"; onChangeTutor
        /// maps the menu labels onto these two values.
        /// </summary>
        public static bool bTutor = false;
        public static string TutorMode = "Html";

        /// <summary>
        /// Runs once, before the class is first used; the field initialisers above, including the
        /// viewer paths, have already run when this body starts.
        /// </summary>
        static edsCommandManager()
        {
            frmHelp = new frmHelp();
            frmTutor = new frmTutor();
            frmHtml = new frmHTMLEditor2();
            frmImage = new frmImage();
            frmViewMedia = new frmViewMedia();
            mainForm = null;
            player = new System.Media.SoundPlayer();
        }
        /// <summary>
        /// Parses key=value lines into a fresh results dictionary. Only lines that split into
        /// exactly two parts on '=' are kept: "X=10\nY=20" gives X→10 and Y→20, while "a=b=c" or a
        /// line without '=' is skipped. Only '\n' separates lines, so with CRLF output each value
        /// keeps its trailing '\r'. Empty input still yields an empty, non-null dictionary, because
        /// Split returns one empty string. A key seen twice makes Dictionary.Add throw.
        /// </summary>
        private static void getResultsByMapString(string map)
        {
            string[] a = map.Split('\n');
            if (a != null && a.Length > 0)
            {
                results = new System.Collections.Generic.Dictionary<string, string>();
                foreach (string r in a)
                {
                    string[] b = r.Split('=');
                    if (b != null && b.Length == 2)
                        results.Add(b[0], b[1]);
                }
            }
        }
        /// <summary>
        /// Runs the map viewer as a child process and passes the request through the SERVICE, CRS
        /// and FORMAT environment variables. It then blocks until the viewer exits and parses what
        /// the viewer printed into results through getResultsByMapString. The caller is blocked for
        /// the whole run.
        /// </summary>
        public static void getMapViewerService(string service, string crs)
        {
            ProcessStartInfo procStartInfo = new System.Diagnostics.ProcessStartInfo(MapViewerPath);
            procStartInfo.WorkingDirectory = Path.GetDirectoryName(MapViewerPath);
            // UseShellExecute has to be false for RedirectStandardOutput to work and for the
            // environment variables added below to reach the child.
            procStartInfo.UseShellExecute = false;
            procStartInfo.RedirectStandardOutput = true;
            // EnvironmentVariables starts as a copy of this process's environment, and Add throws
            // if a variable of the same name is already there.
            procStartInfo.EnvironmentVariables.Add("SERVICE", service);
            procStartInfo.EnvironmentVariables.Add("CRS", crs);
            procStartInfo.EnvironmentVariables.Add("FORMAT", "MAP");
            procStartInfo.Verb = "runas";
            var process = new Process();
            process.StartInfo = procStartInfo;
            // When Start returns false nothing is read, and results keeps its previous value.
            bool bRet = process.Start();
            if (bRet)
            {
                /// read the exit output
                string map = process.StandardOutput.ReadToEnd();
                // The output is read to its end before WaitForExit. In the reverse order, a child
                // that fills the output pipe would wait for a reader that never comes, and both
                // processes would hang.
                process.WaitForExit();
                getResultsByMapString(map);
            }
        }
        /// <summary>
        /// Same run-and-read sequence as getMapViewerService, but with no environment variables.
        /// The IFC viewer is started in its own folder, and whatever it prints as key=value lines
        /// replaces results.
        /// </summary>
        public static void getIfcViewerService()
        {
            ProcessStartInfo procStartInfo = new ProcessStartInfo(IfcViewerPath);
            procStartInfo.WorkingDirectory = Path.GetDirectoryName(IfcViewerPath);
            procStartInfo.UseShellExecute = false;
            procStartInfo.RedirectStandardOutput = true;
            procStartInfo.Verb = "runas";
            var process = new Process();
            process.StartInfo = procStartInfo;
            bool bRet = process.Start();
            if (bRet)
            {
                /// read the exit output
                string map = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                getResultsByMapString(map);
            }
        }
        /// <summary>
        /// Definizione di un editor di dati
        /// </summary>
        /// <param name="component">Component che gestisce il documento</param>
        /// <param name="ot_type">Tipo di classe di dati da gestire</param>
        /// <returns>Ritorna l'editor di dati se si trova </returns>
        public static frmDataEditor getDataEditor(csiComponent component, int ot_type)
        {
            // Returns the open data editor for this component and class only when its mode is 0.
            // Editors opened with modes 1, 2 or 3 by the selection and default-object helpers
            // never match, so those always get a new window. The type test compares the exact
            // class name, so a subclass of frmDataEditor is not found. Without mainForm the answer
            // is null.
            if (mainForm != null)
            {
                foreach (Form fChild in mainForm.MdiChildren)
                {
                    if (fChild.GetType().Name == "frmDataEditor")
                    {
                        frmDataEditor f = (frmDataEditor)fChild;
                        // Object.Equals first compares references and then calls the component's
                        // Equals, so two null components also count as a match.
                        if (Object.Equals(component, f.config.component) && f.config.ot_type == ot_type && f.mode == 0)
                            return f;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Definizione di un editor di dati
        /// </summary>
        /// <param name="component">Component che gestisce il documento</param>
        /// <param name="ot_type">Tipo di classe di dati da gestire</param>
        /// <param name="filter">Filtro utilizzato</param>
        /// <returns>Ritorna l'editor di dati se si trova </returns>
       
        public static frmDataGridEditor getListEditor(csiComponent component, int ot_type, string filter, bool bRO)
        {
            if (mainForm != null)
            {
                foreach (Form fChild in mainForm.MdiChildren)
                {
                    if (fChild.GetType().Name == "frmDataGridEditor")
                    {
                        frmDataGridEditor f = (frmDataGridEditor)fChild;
                        // All four values must match: component, class, base filter text and
                        // read-only flag. A different filter string, even one selecting the same
                        // rows, opens a second list window, and so does the same list opened
                        // read-only.
                        if (Object.Equals(component, f.component) && f.ot_type == ot_type && f.baseFilter.Equals(filter) && f.bRO == bRO)
                            return f;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Definizione di un editor della struttura di dati (alberi)
        /// </summary>
        /// <param name="filename">Filename del documento su cui operare</param>
        /// <returns>Ritorna l'editor di dati se si trova </returns>
        public static frmTreeViewEditor getTreeViewEditor(string filename)
        {
            if (mainForm != null)
            {
                foreach (Form fChild in mainForm.MdiChildren)
                {
                    if (fChild.GetType().Name == "frmTreeViewEditor")
                    {
                        frmTreeViewEditor f = (frmTreeViewEditor)fChild;
                        // Tree editors are matched on the document's active file name rather than
                        // on the component, so any component on the same file finds the same tree
                        // window. An editor whose component is null is skipped.
                        if (f.component != null && f.component.getActiveFileName().Equals(filename))
                            return f;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Definizione di un editor della struttura di messaggi
        /// </summary>
        /// <param name="component">Component che gestisce il documento</param>
        /// <param name="ot_type">Tipo di classe di dati da gestire</param>
        /// <returns>Ritorna l'editor di dati se si trova </returns>
        public static frmTreeViewObject getTreeViewObject(csiComponent component, int ot_type)
        {
            // Requires mainForm to be set. The match is on component and class only; there is no
            // mode or filter test.
            foreach (Form fChild in mainForm.MdiChildren)
            {
                if (fChild.GetType().Name == "frmTreeViewObject")
                {
                    frmTreeViewObject f = (frmTreeViewObject)fChild;
                    if (Object.Equals(component, f.component) && f.ot_type == ot_type)
                        return f;
                }
            }
            return null;
        }

        /// <summary>
        /// Verifica della registrazione di un tipo di data
        /// </summary>
        /// <param name="component">componente a cui appartien genericamente l'oggetto</param>
        /// <param name="ot_type">tipo dell'oggetto da verificare</param>
        /// <returns>true se l'oggetto risulta registrato</returns>
        private static bool checkRegisterObject(csiComponent component, int ot_type)
        {
            // A null answer from getObject makes the method report the class number in a message
            // box and return false, and every caller then abandons the command.
            csiObject obj = component.getObject(ot_type);

            if (!Equals(obj, null))
                return true;

            MessageBox.Show("Classe <" + ot_type + "> non correttamente registrata!");
            return false;
        }
        /// <summary>
        /// Opens the property editor for one object of ac.ot_type, reusing an open mode-0 editor on
        /// the same component and class if there is one. A new editor is modal for a new object
        /// (bForceNew), modal when bModal is set, and otherwise an MDI child. ac.objID may be
        /// rewritten here, so a caller that reads it afterwards sees the normalised ID. Nothing
        /// opens when the class is not registered.
        /// </summary>
        public static void ShowDataEditor(csiActionCommand ac)
        {
            if (!checkRegisterObject(ac.component, ac.ot_type))
                return;

            // An editor already open for this component and class is reused: only its objID
            // changes, and it is reloaded and focused. The other action fields (filter, read-only,
            // parent, view) keep the values the window was first opened with.
            frmDataEditor f = getDataEditor(ac.component, ac.ot_type);
            if (f != null)
            {
                f.objID = ac.objID;

                // The reused window reloads through SelectObject, which receives bForceNew
                // negated.
                f.SelectObject(!ac.bForceNew);
                f.Focus();
            }
            else
            {
                f = new frmDataEditor();
                if (!ac.bForceNew)
                {
                    csiObject obj1 = ac.component.getObject(ac.ot_type);
                    if (obj1 != null)
                    {
                        // Multi-instance classes show the requested ID and the class count in the
                        // caption. For example, with a file name "prog" from getActiveFileName(2),
                        // an object name "Item", objID 3 and 10 stored objects, the caption is
                        // "prog.Item (3/10)". The ID shown is ac.objID as it arrives, before the
                        // normalisation below.
                        if (!obj1.isSingle())
                            f.Text = ac.component.getActiveFileName(2) + "." + obj1.objectName() + " (" + ac.objID + "/" + ac.component.getDataCount(ac.ot_type) + ")";
                        else
                        {
                            try
                            {
                                // Single-instance classes first run action 0 on the prototype,
                                // with the sender and title. Any exception is discarded, so the
                                // editor still opens.
                                obj1.ExecuteAction(ac.sender, 0, 0, 0, ac.title);
                            }
                            catch
                            {
                            }
                            // Single-instance captions carry no ID or count, only file and object
                            // name.
                            f.Text = ac.component.getActiveFileName(2) + "." + obj1.objectName();
                        }
                    }
                    else
                    {
                        // Reached only when the class prototype is missing; no editor is shown and
                        // ac is left unchanged.
                        f = null;
                        return;
                    }
                }
                else
                {
                    // For a new object the editor works on a clone of the class prototype, so the
                    // prototype is not edited. The clone gets a fresh data row, its defaults and
                    // init, in that order, before the editor sees it, and it inherits the action's
                    // link when one is given.
                    f.Text = "Inserimento <" + ac.component.getObject(ac.ot_type).objectName() + ">";
                    csiObject obj1 = ac.component.getObject(ac.ot_type).clone();
                    obj1.createDataRow(true);
                    obj1.setDefault();
                    obj1.init();
                    if (!ac.link.Equals(""))
                        obj1.Link = ac.link;
                    f.defaultCsiObject = obj1;
                }

                // Config ties the editor to component and class; getDataEditor later matches
                // against exactly these two fields.
                f.config = new frmDataEditor.Config(ac.component, ac.ot_type);

                // A negative objID is turned positive; zero is replaced by the ID of the first
                // instance, or throws when the class has none (a new object needs none).
                if (ac.objID < 0)
                    ac.objID = Math.Abs(ac.objID);
                else if (ac.objID == 0 && !ac.bForceNew)
                {
                    csiObject obj2 = ac.component.getObject(ac.ot_type, 1);
                    if (obj2 == null)
                        throw new Exception("E' stata richiesta una istanza della classe " + ac.ot_type + ", ma non trovata!");

                    ac.objID = obj2.ID;
                }
                // From here the editor is filled from the action, with objID already normalised.
                f.objID = ac.objID;
                f.parentType = ac.parentType;
                f.parentID = ac.parentID;
                f.Link = ac.link;
                f.actionDraw = ac.actionDraw;
                f.IsNew = ac.bForceNew;
                f.ReadOnly = ac.bRO;
                f.filter = ac.filter;
                f.view = ac.view;

                // New objects are edited modally, and only an OK result inserts one.
                // onBeforeInsert, addNewObject and onAfterInsert run in that order, so the two
                // hooks bracket the insertion; cancel simply discards the clone.
                if (ac.bForceNew)
                {
                    f.ShowDialog();
                    if (f.DialogResult == DialogResult.OK)
                    {
                        f.defaultCsiObject.onBeforeInsert("dataedit");
                        ac.component.addNewObject(f.defaultCsiObject);
                        f.defaultCsiObject.onAfterInsert("dataedit");
                    }
                }
                else
                {
                    // When the sender's runtime type string equals "Form", the window joins the
                    // sender's MDI parent; in every other case it is parented to mainForm.
                    if (ac.sender.GetType().ToString() == "Form")
                        f.MdiParent = ((Form)ac.sender).MdiParent;
                    else
                        f.MdiParent = mainForm;

                    try
                    {
                        // A non-modal editor then notifies its class through onDataEditShow,
                        // called on the instance fetched with index 0. When the tutor is on, the
                        // page "edit." plus the object name is shown first.
                        if (!ac.bModal)
                        {
                            f.Show();
                            csiObject obj0 = ac.component.getObject(ac.ot_type, 0);
                            if (obj0 != null)
                            {
                                if (bTutor)
                                    ShowTutor(ac.sender, "edit." + obj0.objectName(), false);
                                obj0.onDataEditShow();
                            }
                        }
                        else
                        {
                            // Windows Forms cannot show an MDI child as a modal dialog, so the
                            // parent assigned above is cleared before ShowDialog.
                            f.MdiParent = null;
                            f.ShowDialog();
                        }
                    }
                    catch (Exception)
                    {
                        // Any exception while showing the editor or running onDataEditShow becomes
                        // a message naming the class, instead of propagating to handleCommand.
                        MessageBox.Show("Impossibile visualizzare le proprietà di: " + ac.component.getObject(ac.ot_type).objectName());
                    }
                }
            }
        }
        public static void getPropertySetting(csiActionCommand ac)
        {
        }
        /// <summary>
        /// Convenience overload: it writes the new-object and read-only flags into the action
        /// itself, so the caller's action keeps them after the call.
        /// </summary>
        public static void ShowDataEditor(csiActionCommand ac, bool IsNew, bool ReadOnly)
        {
            ac.bForceNew = IsNew;
            ac.bRO = ReadOnly;
            ShowDataEditor(ac);
        }

        /// <summary>
        /// Opens a non-modal mode-1 editor over the selection named by title rather than over one
        /// object. Config uses class 0 and index 1. Because getDataEditor only matches mode 0, each
        /// call opens a new window.
        /// </summary>
        public static void ShowDataEditorViewSelection(object sender, csiComponent component, string title)
        {
            frmDataEditor f;

            f = new frmDataEditor();
            f.config = new frmDataEditor.Config(component, 0);
            f.mode = 1;
            f.selection = title;
            f.index = 1;
            f.actionDraw = 0;
            f.IsNew = false;
            f.ReadOnly = false;
            f.filter = "";

            if (sender.GetType().ToString() == "Form")
                f.MdiParent = ((Form)sender).MdiParent;
            else
                f.MdiParent = mainForm;

            f.Show();
        }
        /// <summary>
        /// Modal mode-2 editor that changes the objects of the selection named by title. It follows
        /// the same setup as the view variant, but runs under the hiding flags and with view
        /// refresh suspended.
        /// </summary>
        public static void ShowDataEditorModifySelection(object sender, csiComponent component, string title)
        {
            frmDataEditor f;

            f = new frmDataEditor();
            f.config = new frmDataEditor.Config(component, 0);
            f.mode = 2;
            f.selection = title;
            f.index = 1;
            f.actionDraw = 0;
            f.IsNew = false;
            f.ReadOnly = false;
            f.filter = "";

            // The three hiding flags are static on csiObject and so apply to every object while
            // they are set. They are raised just before the modal dialog and lowered right after
            // it returns.
            csiObject.bHideReadOnly = true;
            csiObject.bHideSettingsCategory = true;
            csiObject.bHideAutomaticWriteMode = true;
            // Views are not refreshed while the dialog is open; refresh is switched on again
            // before the flags are cleared.
            component.setRefreshViews(false);

            f.ShowDialog();

            component.setRefreshViews(true);
            csiObject.bHideReadOnly = false;
            csiObject.bHideSettingsCategory = false;
            csiObject.bHideAutomaticWriteMode = false;
        }
        /// <summary>
        /// Edits the default values of a class in a modal mode-3 editor. The object edited is the
        /// class prototype returned by getObject, prepared with a data row, defaults and init. The
        /// component adopts it through setDefaultObject only when the dialog ends with OK.
        /// </summary>
        public static void ShowDataEditorDefaultObject(object sender, csiComponent component, int ot_type)
        {
            frmDataEditor f;

            f = new frmDataEditor();
            f.config = new frmDataEditor.Config(component, ot_type);

            f.Text = "Imposta valori di default " + component.getObject(ot_type).objectName();
            csiObject obj = component.getObject(ot_type);
            // createDataRow receives false here, unlike the true used for a new object in
            // ShowDataEditor. A failing setDefault is ignored, so init still runs.
            obj.createDataRow(false);
            try
            {
                obj.setDefault();
            }
            catch
            {
            }
            obj.init();
            f.defaultCsiObject = obj;

            f.IsNew = false;
            f.mode = 3;

            csiObject.bHideReadOnly = true;
            csiObject.bHideSettingsCategory = true;
            csiObject.bHideAutomaticWriteMode = true;
            component.setRefreshViews(false);

            // The active view is saved before the dialog and, if there was one, made active again
            // afterwards, undoing any change of active view that happened while the dialog was
            // open.
            IEdsView oldView = csiTaskManager.activeView;
            f.ShowDialog();

            component.setRefreshViews(true);
            // View refresh is restored before the result is checked, so setDefaultObject runs with
            // refresh enabled.
            if (f.DialogResult == DialogResult.OK)
            {
                component.setDefaultObject(obj);
            }
            csiObject.bHideReadOnly = false;
            csiObject.bHideSettingsCategory = false;
            csiObject.bHideAutomaticWriteMode = false;
            if (oldView != null)
            {
                csiTaskManager.activeView = oldView;
                csiTaskManager.activeView.ActivateView();
            }
        }
        /// <summary>
        /// Reuses the tree window for this component and class, refreshing and focusing it. A new
        /// window gets ac.title as its caption and follows the usual MDI parent rule.
        /// </summary>
        public static void ShowTreeViewObject(csiActionCommand ac)
        {
            frmTreeViewObject f = getTreeViewObject(ac.component, ac.ot_type);
            if (!Equals(f, null))
            {
                f.RefreshView();
                f.Focus();
            }
            else
            {
                f = new frmTreeViewObject();
                f.component = ac.component;
                f.Text = ac.title;
                f.ot_type = ac.ot_type;
                if (ac.sender.GetType().ToString() == "Form")
                    f.MdiParent = ((Form)ac.sender).MdiParent;
                else
                    f.MdiParent = mainForm;

                f.Show();
            }
        }
        /// <summary>
        /// Reuses the tree editor already open on the component's file, refreshing and focusing it.
        /// A new editor is registered as one of the component's views and captioned with ac.title.
        /// </summary>
        public static void ShowTreeView(csiActionCommand ac)
        {
            frmTreeViewEditor f = getTreeViewEditor(ac.component.getActiveFileName());
            if (!Equals(f, null))
            {
                f.RefreshView();
                f.Focus();
            }
            else
            {
                f = new frmTreeViewEditor();
                f.component = ac.component;
                // The window is added to the component's views before it is shown.
                ac.component.addRefView(f);
                try
                {
                    // The sender itself becomes the MDI parent. When the sender is not a Form, or
                    // cannot be a parent, the exception is swallowed and the editor opens as a
                    // top-level window.
                    f.MdiParent = (Form)ac.sender;
                }
                catch
                {
                }
                f.Text = ac.title;
                f.Show();
            }
        }
        /// <summary>
        /// Opens or reuses a grid list for ac.ot_type. The lookup key is component, class, filter
        /// and read-only flag, so the same class opened with two filters gives two windows.
        /// </summary>
        public static void ShowListEditor(csiActionCommand ac)
        {
            frmDataGridEditor f = getListEditor(ac.component, ac.ot_type, ac.filter, ac.bRO);
            if (!Equals(f, null))
            {
                // A reused list only takes the new columns, order and mode; filter and read-only
                // already match, because they were part of the lookup.
                f.baseColumns = ac.columns;
                f.baseOrder = ac.order;
                f.mode = ac.mode;
                f.RefreshView();
                f.Focus();
            }
            else
            {
                f = new frmDataGridEditor();
                f.component = ac.component;
                f.title = ac.title;
                f.ot_type = ac.ot_type;
                f.baseFilter = ac.filter;
                f.baseOrder = ac.order;
                f.baseColumns = ac.columns;
                f.bDisabledMode = ac.bDisabledMode;
                f.bHideParentCombo = ac.bHideParentCombo;
                f.mode = ac.mode;

                // This branch checks sender for null first; a null sender falls back to mainForm
                // as parent.
                if (ac.sender != null && ac.sender.GetType().ToString().Equals("Form"))
                    f.MdiParent = ((Form)ac.sender).MdiParent;
                else
                    f.MdiParent = mainForm;

                f.bRO = ac.bRO;
                f.Show();
                // With the tutor on, the page "list." plus the object name of the class instance
                // at index 0 is shown after the list opens.
                if (bTutor)
                {
                    csiObject obj = ac.component.getObject(ac.ot_type, 0);
                    if (obj != null)
                        ShowTutor(ac.sender, "list." + obj.objectName(), false);
                }
            }
        }
        /// <summary>
        /// Parses ac.text into a colour, lets the user change it, and always replaces results with
        /// a single "stringa" entry. That entry holds the chosen colour on OK and the parsed
        /// starting colour on cancel, turned back into text by csiColor.ToString in both cases.
        /// </summary>
        public static void ShowColorDialog(csiActionCommand ac)
        {
            csiColor color = new csiColor(ac.text);
            frmVectorDrawColorDialog fDlg = new frmVectorDrawColorDialog();
            fDlg.color = color;
            if (fDlg.ShowDialog() == DialogResult.OK)
                color = fDlg.color;
            results = new Dictionary<string, string>();
            results.Add("stringa", color.ToString());
        }
        /// <summary>
        /// Only OK leaves a result, "stringa" set to "OK". On cancel results is not touched, which
        /// inside handleCommand means it stays null.
        /// </summary>
        public static void ShowExpressionEditor(csiActionCommand ac)
        {
            frmExpressionEditor fDlg = new frmExpressionEditor();
            if (fDlg.ShowDialog() == DialogResult.OK)
            {
                results = new Dictionary<string, string>();
                results.Add("stringa", "OK");
            }
        }
        /// <summary>
        /// Opens the data sheet modally on the object returned by getObject(ot_type, objID) and
        /// reports the form's bExit flag. handleCommand turns that flag into "DataSheet" = "1" or
        /// "0".
        /// </summary>
        public static bool ShowDataSheet(csiActionCommand ac)
        {
            frmDataSheet f;
            f = new frmDataSheet();
            f.Text = ac.title;
            f.options = ac.list;
            f.dataTable = ac.dataTable;
            f.csiObj = ac.component.getObject(ac.ot_type, ac.objID);
            f.ShowDialog();
            return f.bExit;
        }
        /// <summary>
        /// Lets the user pick an object from a modal list, optionally from an archive component
        /// instead of the document's own. Results always end with an "Archivio" entry, except when
        /// an open list is simply focused.
        /// </summary>
        public static void SelectByListEditor(object sender, csiComponent component, string title, int ot_type, string filter, int actionDraw
            , bool bRO, csiComponent cmpArchivio, bool bForceNew)
        {
            // Starts from an empty, non-null results, so the "Archivio" entries below can always
            // be added.
            checkResult();
            csiComponent component1 = component;
            // The archive choice is offered only when an archive component is given and is not the
            // document's own component.
            if (cmpArchivio != null && !cmpArchivio.Equals(component))
            {
                if (frmSelect == null)
                    frmSelect = new frmSelectArchivio();

                frmSelect.Text = title + " da:";
                // Cancelling the archive choice reports "Archivio" = "-1" and opens no list.
                if (frmSelect.ShowDialog() != DialogResult.OK)
                {
                    if (results != null)
                        results.Add("Archivio", "-1");
                    return;
                }

                // bCondiviso on the dialog switches the list to the archive; otherwise the
                // document's own component stays.
                if (frmSelect.bCondiviso && !Equals(cmpArchivio, null))
                    component1 = cmpArchivio;
            }

            frmDataGridEditor f = null;

            // Unless a new list is forced, an already open list with the same component, class,
            // filter and read-only flag is just focused, and results stays empty.
            if (!bForceNew)
            {
                f = getListEditor(component1, ot_type, filter, bRO);
                if (!Equals(f, null))
                {
                    f.Focus();
                    return;
                }
            }

            f = new frmDataGridEditor();
            f.component = component1;
            f.title = title;
            f.ot_type = ot_type;
            f.baseFilter = filter;
            // bSelectMode together with ShowDialog makes this a modal picking list.
            // setCurrentObject(ot_type, 0) runs first, before the user chooses.
            f.bSelectMode = true;
            f.bRO = bRO;
            f.component.setCurrentObject(ot_type, 0);
            f.ShowDialog();
            // results is emptied again after the list closes, so it ends up holding only
            // "Archivio": "0" when the list used the caller's component and "1" when it used the
            // archive.
            checkResult();
            if (Object.Equals(component1, component))
                results.Add("Archivio", "0");
            else
                results.Add("Archivio", "1");
        }
        /// <summary>
        /// Opens a file or folder with its shell association, for example a PDF in the default
        /// viewer or a folder in the file browser. An empty path or one that names neither a file
        /// nor a folder is ignored without a message. With bWait the caller blocks until the
        /// started process exits.
        /// </summary>
        public static void ShowDocumentEditor(csiComponent component, string filename, bool bWait)
        {
            if (!filename.Equals("") && (File.Exists(filename) || Directory.Exists(filename)))
            {
                Process proc = new Process();
                proc.StartInfo.FileName = filename;
                proc.StartInfo.Arguments = "";
                proc.StartInfo.UseShellExecute = true;
                proc.StartInfo.RedirectStandardOutput = false;
                proc.Start();
                if (bWait)
                    proc.WaitForExit();
            }
        }
        /// <summary>
        /// The editor is always an MDI child of mainForm, whatever the caller.
        /// </summary>
        public static void ShowSezIdrEditor(csiComponent component)
        {
            frmSezIdrEditor f;
            f = new frmSezIdrEditor();
            f.MdiParent = mainForm;
            f.Show();
        }
        /// <summary>
        /// editor nomativa
        /// </summary>
        public static void ShowInternalTextEditor(csiComponent component, string filename)
        {
            // A missing file is ignored without a message. The window is shown before LoadFile
            // fills it.
            if (System.IO.File.Exists(filename))
            {
                frmTextEditor f;
                f = new frmTextEditor();
                f.MdiParent = mainForm;
                f.Show();
                f.LoadFile(filename);
            }
        }
        /// <summary>
        /// Picks a wizard form by class number and shows it modally on one object, usually found
        /// through its "ID" field. Classes 408, 406 and 588 first create a new object when objID is
        /// 0 and then open the wizard on the new ID, which is also written back into ac.objID. A
        /// class number not listed opens nothing.
        /// </summary>
        public static void ShowWizard(csiActionCommand ac)
        {

            /// wizard configurazioni
            if (ac.ot_type == 113)
            {
                frmWizardTerrain f = new frmWizardTerrain();
                f.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
                f.ShowDialog();
            }
            else if (ac.ot_type == 408)
            {
                // With objID 0 a new object is added under the next free name of class 408, and
                // its ID is used for the wizard. If add returns null, objID stays 0 and the lookup
                // runs with "0".
                if (ac.objID == 0)
                {
                    csiObject obj = csiEdificio.add(ac.component, ac.component.getNextName(408, ""));
                    if (obj != null)
                    {
                        ac.objID = obj.ID;
                    }

                    frmWizardEdiMod f1 = new frmWizardEdiMod();
                    f1.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
                    f1.ShowDialog();
                }
                else
                {
                    frmWizardEdiMod f1 = new frmWizardEdiMod();
                    f1.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
                    f1.ShowDialog();
                }
            }
            else if (ac.ot_type == 806)
            {
                frmWizardImp f = new frmWizardImp();
                f.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
                f.ShowDialog();

            }
            else if (ac.ot_type == 5020) //connessione rete acquedotto
            {
                frmWizardAcqNet f1 = new frmWizardAcqNet();
                f1.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
                f1.ShowDialog();

            }
            else if (ac.ot_type == 5000)
            {
                frmWizardFgnNet f1 = new frmWizardFgnNet();
                f1.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
                f1.ShowDialog();
            }
            else if (ac.ot_type == 5017)
            {
                frmWizardDefNet f1 = new frmWizardDefNet();
                f1.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
                f1.ShowDialog();
            }
            else if (ac.ot_type == 406)
            {
                // For a new object of class 406, the name of the current 408 object is looked up.
                // The first class-400 object whose "Edificio" equals that name supplies "Nome",
                // which is passed to the new object; when none matches, an empty name is passed.
                if (ac.objID == 0)
                {
                    string edifName = "";
                    string uiName = ac.component.getCurrentObjectName(408);
                    csiObject[] objs = ac.component.getObjects(400, "Edificio", uiName);
                    if (objs != null && objs.Length > 0)
                        edifName = objs[0].getVarS("Nome");

                    // The new name is the next free one that starts with the current 408 name
                    // followed by '_'. After creation, "Edificio" on the new object is set to that
                    // current 408 name.
                    csiObject obj = csiUnitaImmobiliare.add(ac.component, ac.component.getNextName(ac.ot_type, uiName + "_"), "", uiName, "1",edifName, "");
                    if (obj != null)
                    {
                        ac.objID = obj.ID;
                        obj.setVar("Edificio", uiName);
                    }
                }

                frmWizardUI f1 = new frmWizardUI();
                f1.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
                f1.ShowDialog();
            }
            else if (ac.ot_type == 588)
            {
                // With objID 0 a new object is added first and its ID is used; if add returns
                // null, objID stays 0.
                if (ac.objID == 0)
                {
                    csiObject obj = csiSezioneStradale.add(ac.component);
                    if (obj != null)
                    {
                        ac.objID = obj.ID;
                    }
                }

                frmWizardSezioneStradale f1 = new frmWizardSezioneStradale();
                f1.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
                f1.ShowDialog();
            }
            else if (ac.ot_type == 804)
            {
                // Classes 806, 804, 820, 5037, 814, 801, 811, 822 and 805 all open the same
                // frmWizardImp form on the object with that ID. Only the 805 branch checks the
                // lookup and skips the dialog when no object is found.
                frmWizardImp f = new frmWizardImp();
                f.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
                f.ShowDialog();
            }
            else if (ac.ot_type == 820)
            {
                frmWizardImp f = new frmWizardImp();
                f.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
                f.ShowDialog();
            }
			else if (ac.ot_type == 5037) {
                frmWizardImp f = new frmWizardImp();
                f.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
                f.ShowDialog();
            }
			else if (ac.ot_type == 814) {
                frmWizardImp f = new frmWizardImp();
                f.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
                f.ShowDialog();
            }
			else if (ac.ot_type == 801) {
                frmWizardImp f = new frmWizardImp();
                f.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
                f.ShowDialog();
            }
			else if (ac.ot_type == 811) {
                frmWizardImp f = new frmWizardImp();
                f.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
                f.ShowDialog();
            }
			else if (ac.ot_type == 822) {
                frmWizardImp f = new frmWizardImp();
                f.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
                f.ShowDialog();
            }
			else if (ac.ot_type == 805) {
                frmWizardImp f = new frmWizardImp();
                f.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());
                if (f.csiObj != null)
                    f.ShowDialog();
            }
			else if (ac.ot_type == commandType.createSolaio || ac.ot_type==commandType.createSolaioLegno ||
                ac.ot_type==commandType.createSolaioAcciaio)
            {
                /// un wizard che accoglie un solaio e un'altro una sezione
                frmWizardSezioneSolaio f = new frmWizardSezioneSolaio();
                // An object carried by the action takes priority. Otherwise it is looked up by ID,
                // but only when both class and ID are non-zero. The dialog opens only when one of
                // the two gives an object.
                if (ac.csiObj != null)
                    f.csiObj = ac.csiObj;
                else if (ac.ot_type != 0 && ac.objID != 0)
                    f.csiObj = ac.component.getObject(ac.ot_type, "ID", ac.objID.ToString());

                if (f.csiObj != null)
                    f.ShowDialog();
            }
        }
            /// <summary>
            /// Opens the template picker modally on the action's component.
            /// </summary>
            public static void ShowSelectTemplate(csiActionCommand ac)
        {
            frmSelectTemplate f;

            f = new frmSelectTemplate();
            f.component = ac.component;
            f.ShowDialog();
        }
        /// <summary>
        /// Starts a program or opens a file by shell, with cmdline as arguments and the file's
        /// folder as working directory. With bWait the caller blocks until it exits. A failing
        /// start is swallowed.
        /// </summary>
        public static void ShellCommand(csiComponent component, string filename, string cmdline, bool bWait)
        {
            Process proc = new Process();
            proc.StartInfo.FileName = filename;
            proc.StartInfo.Arguments = cmdline;
            proc.StartInfo.UseShellExecute = true;
            proc.StartInfo.WorkingDirectory = Path.GetDirectoryName(filename);
            try
            {
                proc.Start();
                if (bWait)
                    proc.WaitForExit();
            }
            catch
            {
            }

            // results is cleared or created and then always gets "ReturnCode" = "1", whether or
            // not the start succeeded.
            if (results != null)
                results.Clear();
            else
                results = new Dictionary<string, string>();

            results.Add("ReturnCode", "1");
        }
        /// <summary>
        /// Starts the configured IFC program when its resolved path exists. service selects a
        /// number: "explore" 0, "maketype" 1, "import" 2, and any other text 0. The argument then
        /// joins that number and the application code, so "import" with code 7 gives "/csiIfc:2:7".
        /// </summary>
        public static void LaunchIfcService(csiComponent component, string service)
        {
            string exeIfc = getRelativePath(csiConfig.getValue("csiIfc.exe", ""));
            if (!exeIfc.Equals("") && File.Exists(exeIfc))
            {
                int code = csiTaskManager.app.getCode();
                int cmd = 0;
                if (service.Equals("explore"))
                    cmd = 0;
                else if (service.Equals("maketype"))
                    cmd = 1;
                else if (service.Equals("import"))
                    cmd = 2;

                Process proc = new Process();
                proc.StartInfo.FileName = exeIfc;
                proc.StartInfo.Arguments = "/csiIfc:" + cmd + ":" + code;
                proc.StartInfo.UseShellExecute = true;
                proc.StartInfo.WorkingDirectory = Path.GetDirectoryName(exeIfc);
                proc.Start();
            }
        }
        /// <summary>
        /// Resolves the configured CAD program through getRelativePath and, when the file exists,
        /// starts it by shell from its own folder with no arguments.
        /// </summary>
        public static void LaunchCADService(csiComponent component, string service)
        {
            string exeCad = getRelativePath(csiConfig.getValue("csiCAD.exe", ""));
            if (!exeCad.Equals("") && File.Exists(exeCad))
            {
                int code = csiTaskManager.app.getCode();
                int cmd = 0;
                if (service.Equals("explore"))
                    cmd = 0;
                else if (service.Equals("maketype"))
                    cmd = 1;
                else if (service.Equals("import"))
                    cmd = 2;

                Process proc = new Process();
                proc.StartInfo.FileName = exeCad;
                proc.StartInfo.UseShellExecute = true;
                proc.StartInfo.WorkingDirectory = Path.GetDirectoryName(exeCad);
                proc.Start();
            }
        }
        /// <summary>
        /// Starts the configured map program with service as its single quoted argument, so a
        /// service of C:\d\m.x is passed as "C:\d\m.x". The Office and Bridge launchers below
        /// follow the same pattern with empty arguments.
        /// </summary>
        public static void LaunchMAPService(csiComponent component, string service)
        {
            string exeMap = getRelativePath(csiConfig.getValue("csiMap.exe", ""));
            if (!exeMap.Equals("") && File.Exists(exeMap))
            {
                int code = csiTaskManager.app.getCode();
                int cmd = 0;

                Process proc = new Process();
                proc.StartInfo.FileName = exeMap;
                proc.StartInfo.Arguments = "\"" + service + "\"";
                proc.StartInfo.UseShellExecute = true;
                proc.StartInfo.WorkingDirectory = Path.GetDirectoryName(exeMap);
                proc.Start();
            }
        }
        public static void LaunchOfficeService(csiComponent component, string service)
        {
            string exeOffice = getRelativePath(csiConfig.getValue("csiOffice.exe", ""));
            if (!exeOffice.Equals("") && File.Exists(exeOffice))
            {
                int code = csiTaskManager.app.getCode();
                int cmd = 0;

                Process proc = new Process();
                proc.StartInfo.FileName = exeOffice;
                proc.StartInfo.Arguments = "";
                proc.StartInfo.UseShellExecute = true;
                proc.StartInfo.WorkingDirectory = Path.GetDirectoryName(exeOffice);
                proc.Start();
            }
        }
        /// <summary>
        /// Maps a configured program path to a full one. A bare file name goes under EdsDIR\bin, so
        /// "tool.exe" becomes EdsDIR + "\bin\tool.exe". A path whose folder starts with "..\" loses
        /// its first two characters and is appended to EdsDIR + "\", so "..\x\tool.exe" gives
        /// EdsDIR, then "\" and "\x\tool.exe". Every other path is returned unchanged.
        /// </summary>
        public static string getRelativePath(string path)
        {
            if (Path.GetDirectoryName(path) == "")
                return csiTaskManager.EdsDIR + @"\bin\" + path;
            else if (Path.GetDirectoryName(path).StartsWith("..\\"))
                return csiTaskManager.EdsDIR + @"\" + path.Substring(2);

            return path;
        }

        public static void LaunchBridgeService(csiComponent component, string service)
        {
            string cmdBridge = getRelativePath(csiConfig.getValue("csiBridge.exe", ""));
            if (!cmdBridge.Equals("") && File.Exists(cmdBridge))
            {
                int code = csiTaskManager.app.getCode();
                int cmd = 0;

                Process proc = new Process();
                proc.StartInfo.FileName = cmdBridge;
                proc.StartInfo.Arguments = "";
                proc.StartInfo.UseShellExecute = true;
                proc.StartInfo.WorkingDirectory = Path.GetDirectoryName(cmdBridge);
                proc.Start();
            }
        }
        // apertura component per editor di file (vedi json)
        public static void ShowModelEditor(csiActionCommand ac)
        {
            // Opens the document at ac.filename when no loaded component has it. When one has,
            // every tree-editor view of that component is activated instead, and no second copy is
            // opened.
            csiComponent curComponent = csiTaskManager.findActiveDomain(ac.filename);
            if (curComponent == null)
            {
                csiTaskManager.OpenCsiComponent(csiTaskManager.mainForm, ac.filename, false, false);
            }
            else
            {
                foreach (IEdsView view in curComponent.views)
                {
                    if (view.GetType().Name.Equals("frmTreeViewEditor"))
                        view.ActivateView();
                }
            }
        }
        /// <summary>
        /// Non-modal groups window: the element class comes from ot_type, the group class from
        /// ot_type2, and the filter and caption are taken from the action.
        /// </summary>
        public static void ShowGroupsManager(csiActionCommand ac)
        {
            frmGroupsManager f = new frmGroupsManager();

            f.component = ac.component;
            f.element_ot_type = ac.ot_type;
            f.group_ot_type = ac.ot_type2;
            f.filter = ac.filter;
            f.Text = ac.title;

            if (ac.sender.GetType().ToString() == "Form")
                f.MdiParent = ((Form)ac.sender).MdiParent;
            else
                f.MdiParent = mainForm;

            f.Show();
        }
        /// <summary>
        /// Returns the component already loaded for filename, or builds one whose type is read from
        /// the file. The new component gets handleCommand as its command handler, an edsApp
        /// sub-component and its registered objects, then the four shared archives, and finally
        /// loads the file. An unknown file type, or a domain the task manager cannot create, gives
        /// null.
        /// </summary>
        public static csiComponent createComponent(string filename, bool bAddTaskList, string tArchivio)
        {
            csiComponent domain = csiTaskManager.getDomainByFilename(filename);
            if (!Object.Equals(domain, null))
                return domain;

            int ot_domain_type = csiComponent.getTypeCsiFile(filename);
            // A negative type means the file's kind is not recognised.
            if (ot_domain_type < 0)
                return null;

            domain = csiTaskManager.createDomainByFile(ot_domain_type, bAddTaskList, tArchivio);
            if (domain != null)
            {
                // The command handler and the app sub-component are attached before
                // registerObjects runs.
                domain.handleCommand = new csiComponent.handleCommandFunction(handleCommand);
                domain.subComponents.Add(new edsApp(domain));
                domain.registerObjects();
            }
            else
                return null;

            // The four archives are attached before Load is called.
            domain.cmpTipiBase = csiTaskManager.openArchivio("tipibase");
            domain.cmpComuni = csiTaskManager.openArchivio("comuni");
            domain.cmpAnagrafica = csiTaskManager.openArchivio("anagrafica");
            domain.cmpTipologie = csiTaskManager.openArchivio("tipologie");
            domain.Load(filename);

            return domain;
        }
        /// <summary>
        /// Asks where to save a new document, copies the module's default model there, opens it
        /// and, when the "Wizard.Visible" setting is true, starts its workflow. Cancel or an empty
        /// name returns null. The template comes from the models folder of the domain's first
        /// application and has the dialog's default extension.
        /// </summary>
        public static csiComponent createNewComponent(csiDomainInfo domainInfo, bool bSistemaIntegrato)
        {
            csiComponent component = null;

            SaveFileDialog f = new SaveFileDialog();
            f.FileName = "";
            f.Filter = "Documento " + domainInfo.name + "|*." + domainInfo.extension;
            f.DefaultExt = domainInfo.extension;
            if (f.ShowDialog() != DialogResult.Cancel)
            {
                if (f.FileName != "")
                {
                    string template = "";
                    if (csiTaskManager.isMonoApplication())
                        template = csiTaskManager.EdsDIR + "\\modules\\" + domainInfo.applications[0].code + "\\models\\default." + f.DefaultExt;
                    else
                        template = csiTaskManager.EdsDIR + "\\modules\\" + domainInfo.applications[0].code + "\\models\\default." + f.DefaultExt;

                    // The target is overwritten without asking beyond the save dialog's own
                    // prompt. A missing template makes File.Copy throw out of this method.
                    System.IO.File.Copy(template, f.FileName, true);

                    // copia anche il file di default
                    if (System.IO.File.Exists(f.FileName + ".default"))
                        System.IO.File.Delete(f.FileName + ".default");

                    // Any old ".default" file beside the target is deleted first, so the new
                    // document has one only when the template has one.
                    if (System.IO.File.Exists(template + ".default"))
                        System.IO.File.Copy(template + ".default", f.FileName + ".default", true);

                    // Opened without a parent form; the result can still be null if opening fails.
                    component = csiTaskManager.OpenCsiComponent(null, f.FileName, true, false);
                    if (component != null && csiConfig.getValue("Wizard.Visible", true))
                    {
                        /// solo per primary
                        component.startWorkflow();
                    }
                }
            }
            return component;
        }
        /// <summary>
        /// Shows the new-model dialog and resolves the chosen model name to its domain information.
        /// An unknown name or a cancel returns null; otherwise createNewComponent asks for the file
        /// name.
        /// </summary>
        public static csiComponent createNewModel(bool bSistemaIntegrato)
        {
            csiComponent created = null;
            frmNewModel f = new frmNewModel();
            frmNewModel.DomainsInfo = csiTaskManager.DomainsInfo;
            frmNewModel.app = csiTaskManager.app;
            if (f.ShowDialog() == DialogResult.OK)
            {
                csiDomainInfo domainInfo = csiTaskManager.findDomain(f.modelName);
                if (domainInfo != null)
                    created = createNewComponent(domainInfo, bSistemaIntegrato);
            }
            return created;
        }
        public static void ShowHelp(object sender, csiComponent component, string helpResource)
        {
            ShowHelp(sender, component, helpResource, "Aiuto");
        }
        /// <summary>
        /// Pages ending in ".htm", ".html" or anything else starting with ".htm" are shown in the
        /// shared HTML window, which is then brought to front. Any other resource is opened by
        /// shell through ShowDocumentEditor, without waiting.
        /// </summary>
        public static void ShowHelp(object sender, csiComponent component, string helpResource, string title)
        {
            if (Path.GetExtension(helpResource).StartsWith(".htm"))
            {
                if (sender.GetType().ToString() == "Form")
                    frmHtml.MdiParent = ((Form)sender).MdiParent;
                else
                    frmHtml.MdiParent = mainForm;

                // An empty title becomes "Aiuto", so the shared window never has a blank caption.
                if (title.Equals(""))
                    title = "Aiuto";
                frmHtml.Text = title;
                frmHtml.component = component;
                frmHtml.htmlResource = helpResource;
                frmHtml.Html();
                frmHtml.Show();
                frmHtml.BringToFront();
            }
            else
                ShowDocumentEditor(component, helpResource, false);
        }
        /// <summary>
        /// Hides whatever the current mode shows: the tutor window in "Html" mode, the sound in
        /// "Audio" mode.
        /// </summary>
        public static void HideTutor(object sender)
        {
            if (TutorMode.Equals("Html"))
            {
                if (frmTutor != null)
                    frmTutor.Hide();
            }
            else if (TutorMode.Equals("Audio"))
            {
                if (player != null)
                    player.Stop();
            }
        }
        /// <summary>
        /// Shows the tutor page or plays the tutor sound named by tutorString, and does nothing
        /// while the tutor is off. Resources live under EdsDIR\tutor, with ".html" or ".wav"
        /// appended: "open" becomes EdsDIR\tutor\open.html in text mode. A missing file is skipped
        /// silently.
        /// </summary>
        public static void ShowTutor(object sender, string tutorString, bool bModal)
        {
            if (!bTutor)
                return;

            if (TutorMode.Equals("Html"))
            {
                string helpResource = csiTaskManager.EdsDIR + "\\tutor\\" + tutorString + ".html";
                if (File.Exists(helpResource))
                    if (Path.GetExtension(helpResource).StartsWith(".htm"))
                    {
                        frmTutor.Text = "Tutor";
                        frmTutor.helpResource = helpResource;
                        frmTutor.htmlHelp();
                        // Modal tutor pages first drop their MDI parent, because Windows Forms
                        // cannot show an MDI child modally. Non-modal ones follow the usual parent
                        // rule and are brought to front.
                        if (bModal)
                        {
                            frmTutor.MdiParent = null;
                            frmTutor.ShowDialog();
                        }
                        else
                        {
                            if (sender.GetType().ToString() == "Form")
                                frmTutor.MdiParent = ((Form)sender).MdiParent;
                            else
                                frmTutor.MdiParent = mainForm;

                            frmTutor.Show();
                            frmTutor.BringToFront();
                        }
                    }
            }
            else if (TutorMode.Equals("Audio"))
            {
                // The player is stopped before the new file is set, so a sound that is still
                // playing is cut off.
                string tutorAudioResource = csiTaskManager.EdsDIR + "\\tutor\\" + tutorString + ".wav";
                if (player != null && System.IO.File.Exists(tutorAudioResource))
                {
                    player.Stop();
                    player.SoundLocation = tutorAudioResource;
                    player.Play();
                }
            }
        }
        /// <summary>
        /// Like ShowHelp, but ".pdf" files also go to the shared HTML window. The caption is left
        /// as it was and the window is not brought to front. Other resources open by shell.
        /// </summary>
        public static void ShowHtml(object sender, csiComponent component, string htmlResource)
        {
            if (Path.GetExtension(htmlResource).StartsWith(".htm") || Path.GetExtension(htmlResource).Equals(".pdf"))
            {
                if (sender.GetType().ToString() == "Form")
                    frmHtml.MdiParent = ((Form)sender).MdiParent;
                else
                    frmHtml.MdiParent = mainForm;

                frmHtml.component = component;
                frmHtml.htmlResource = htmlResource;
                frmHtml.Html();
                frmHtml.Show();
            }
            else
                ShowDocumentEditor(component, htmlResource, false);
        }
        /// <summary>
        /// The page path is the component's help path, the object name, '.', the key and ".html":
        /// object "Item" with key "calc" gives &lt;help path&gt;Item.calc.html. Nothing happens
        /// when that file is missing. ShowHtmlCommand below builds the same path.
        /// </summary>
        public static void ShowHelpCommand(object sender, csiComponent component, csiObject obj, string key)
        {
            string helpResource = component.getHelpPath() + obj.objectName() + "." + key + ".html";
            if (System.IO.File.Exists(helpResource))
                ShowHelp(sender, component, helpResource);
        }
        public static void ShowHtmlCommand(object sender, csiComponent component, csiObject obj, string key)
        {
            string htmlResource = component.getHelpPath() + obj.objectName() + "." + key + ".html";
            if (System.IO.File.Exists(htmlResource))
                ShowHtml(sender, component, htmlResource);
        }
        /// <summary>
        /// The about box receives the app and its version information and is shown modally.
        /// </summary>
        public static void ShowAbout(object sender, csiComponent component)
        {
            frmAbout f = new frmAbout();
            f.app = csiTaskManager.app;
            f.versionInfo = csiTaskManager.getVersionInfo();

            f.ShowDialog();
        }
        public static void ShowLicense(object sender, csiComponent component, csiVersionInfo vinfo)
        {
        }
        /// <summary>
        /// Opens a chart window for the object with this ID. Nothing opens unless the object's
        /// chart check succeeds; a failed or missing check is reported with its status text.
        /// </summary>
        public static void ShowChartEditor(object sender, csiComponent component, int ot_type, int objID, string title)
        {
            csiObject obj = component.getObject(ot_type, "ID", objID.ToString());
            if (Equals(obj, null))
                return;

            csiCheck aCheck;
            aCheck = obj.getCheck(csiObject.checkMode.chart);
            if (aCheck == null || !aCheck.bResult)
            {
                csiActionCommand.ShowMessage(component, sender, "Impossibile visualizzare il grafico: " + (aCheck != null ? aCheck.status : ""));
                return;
            }

            frmChart fC = null;

            fC = new frmChart();
            fC.component = component;
            string name = obj.getName();
            // The caption includes the object's name in angle brackets when it has one. File
            // "prog", object "Item", name "A1" and title "Q" give "prog.Item <A1>.Q"; without a
            // name the result is "prog.Item.Q".
            if (!name.Equals(""))
                fC.title = component.getActiveFileName(2) + ("." + obj.objectName() + " <" + obj.getName() + ">." + title);
            else
                fC.title = component.getActiveFileName(2) + ("." + obj.objectName() + "." + title);

            fC.ot_type = ot_type;
            fC.objID = objID;

            // The chart list comes from the object itself, after the check has passed.
            fC.chartList = obj.getChartList();

            if (sender.GetType().ToString() == "Form")
                fC.MdiParent = ((Form)sender).MdiParent;
            else
                fC.MdiParent = mainForm;

            // If showing the window throws, it is closed and the error is not reported.
            try
            {
                fC.Show();
            }
            catch
            {
                fC.Close();
            }
        }
        /// <summary>
        /// imposta a vuoto il risultato
        /// </summary>
        public static void checkResult()
        {
            // Guarantees a non-null, empty results, keeping the same dictionary instance when one
            // exists.
            if (Equals(results, null))
                results = new System.Collections.Generic.Dictionary<string, string>();
            else
                results.Clear();
        }

        /// <summary>
        /// results is replaced by whatever the flow dialog's execute returns for the given file and
        /// title.
        /// </summary>
        public static void ShowForm(csiComponent component, string filename, string title)
        {
            edsFlowDialog dlg = new edsFlowDialog();

            dlg.component = component;
            results = dlg.execute(filename, title);
        }
        /// <summary>
        /// Mode 0 stores the full version under "version" and mode 1 the compact form. Any other
        /// mode leaves results empty.
        /// </summary>
        public static void GetAppVersion(csiComponent component, int mode)
        {
            checkResult();
            if (mode == 0)
                results.Add("version", csiTaskManager.app.getVersion());
            else if (mode == 1)
                results.Add("version", csiApp.getCompactVersion(csiTaskManager.app.getVersion()));
        }
        /// <summary>
        /// results is cleared and receives version, driver name, layer prefix and application code
        /// as text. "app_info_code" is added after them from app.code.
        /// </summary>
        public static void GetAppInfo(csiComponent component)
        {
            checkResult();
            results.Add("version", csiTaskManager.app.getVersion());
            results.Add("driver_name", csiTaskManager.app.getDriverName());
            results.Add("layer_prefix", csiTaskManager.app.getLayerPrefix());
            results.Add("app_code", csiTaskManager.app.getCode().ToString());

            if(csiTaskManager.app!=null)
                results.Add("app_info_code", csiTaskManager.app.code);
        }
        /// <summary>
        /// Puts the help address from the task manager under "url".
        /// </summary>
        public static void GetAppUrl(csiComponent component)
        {
            checkResult();
            results.Add("url", csiTaskManager.getAppUrlHelp());
        }
        /// <summary>
        /// Richiede una stringa di input da input dialog
        /// </summary>
        /// <param name="component">componente che esegue il comando </param>
        /// <param name="title">titolo della finestra di input</param>
        /// <param name="text">testo di default</param>
        public static bool GetInputString(csiComponent component, string title, string text)
        {
            // Asks for one line of text, returned under "stringa". The return value tests results,
            // not the dialog outcome: inside handleCommand results starts null, so true there
            // means OK was pressed. Called elsewhere, a result left over from an earlier command
            // also counts.
            edsFlowDialog dlg = new edsFlowDialog();
            dlg.component = component;
            dlg.Text = title;
            dlg.addTextBox("stringa", text);
            if (dlg.ShowDialog() == DialogResult.OK)
                results = dlg.controls;

            return !Equals(results, null);
        }
        /// <summary>
        /// Same as the overload above, taking component, caption and starting text from the action.
        /// The dialog width is set only when ac.width is positive, rounded by Convert.ToInt32.
        /// </summary>
        public static bool GetInputString(csiActionCommand ac)
        {
            edsFlowDialog dlg = new edsFlowDialog();
            dlg.component = ac.component;
            dlg.Text = ac.title;
            if (ac.width > 0)
                dlg.setWidth(Convert.ToInt32(ac.width));
            dlg.addTextBox("stringa", ac.text);
            if (dlg.ShowDialog() == DialogResult.OK)
                results = dlg.controls;

            return !Equals(results, null);
        }
        /// <summary>
        /// Starts the dialog from ac.pt, with x shown as latitude and y as longitude. On OK results
        /// is replaced with "Lat" and "Lon" as typed. The boolean follows the same rule as
        /// GetInputString.
        /// </summary>
        public static bool GetInputLatLon(csiActionCommand ac)
        {
            frmLatLonDialog dlg = new frmLatLonDialog();
            dlg.component = ac.component;
            dlg.Lat = ac.pt.x.ToString();
            dlg.Lon = ac.pt.y.ToString();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                results = new Dictionary<string, string>();
                results.Add("Lat", dlg.Lat);
                results.Add("Lon", dlg.Lon);
            }
            return !Equals(results, null);
        }
        /// <summary>
        /// Ottiene un valore dalla finestra di get List della vdF
        /// </summary>
        /// <param name="component">Componente che chiede la </param>
        /// <param name="title">Titolo della finestra di input</param>
        /// <param name="list">Lista contenente i valori</param>
        /// <param name="current">Elemento iniziale selezionato</param>
        /// <param name="width">larghezza in pixel degli oggetti</param>
        public static void GetInputList(csiComponent component, string title, string[] list, string current, int width)
        {
            // A null or empty list returns at once and leaves results untouched.
            if (list == null || list.Length == 0)
                return;

            edsFlowDialog dlg = new edsFlowDialog();
            dlg.component = component;
            dlg.Text = title;
            if (width > 0)
                dlg.setWidth(width);
            // The starting entry is found through ExtStrings.indexOf with current; the choice
            // comes back under "stringa".
            dlg.addComboBox("stringa", list, ExtStrings.indexOf(current, list));
            if (dlg.ShowDialog() == DialogResult.OK)
                results = dlg.controls;
            else
            {
                // Cancel leaves an empty, non-null results.
                if (results != null)
                    results.Clear();
                else
                    results = new Dictionary<string, string>();
            }
        }
        /// <summary>
        /// Ottiene un valore dalla finestra di get Index della vdF
        /// </summary>
        /// <param name="component">Componente che chiede la </param>
        /// <param name="title">Titolo della finestra di input</param>
        /// <param name="text">testo di default</param>
        /// <param name="width">larghezza in pixel degli oggetti</param>
        public static void GetInputNumber(csiComponent component, string title, string range, string text, int width)
        {
            // Asks for a number as text under "numero"; on cancel results is not touched. The text
            // is not converted here.
            edsFlowDialog dlg = new edsFlowDialog();
            dlg.component = component;
            dlg.Text = title;
            if (width > 0)
                dlg.setWidth(width);
            dlg.addTextBox("numero", text);
            if (dlg.ShowDialog() == DialogResult.OK)
                results = dlg.controls;
        }
        /// <summary>
        /// Ottiene un valore intero 
        /// </summary>
        /// <param name="title">Titolo della finestra di input</param>
        /// <param name="text">testo di default</param>
        /// <param name="width">larghezza in pixel degli oggetti</param>
        public static int GetIntNumber(string title, string range, string text, int width)
        {
            // Returns the typed number as an int, or 0 on cancel, so a typed 0 cannot be told from
            // a cancel. Text that is not an integer makes Convert.ToInt32 throw.
            edsFlowDialog dlg = new edsFlowDialog();
            dlg.Text = title;
            if (width > 0)
                dlg.setWidth(width);
            dlg.addTextBox("numero", text);
            if (dlg.ShowDialog() == DialogResult.OK)
                return Convert.ToInt32(dlg.controls["numero"]);
            return 0;
        }
        /// <summary>
        /// Starts the dialog from csiRifInfo.rif0. On OK results holds the chosen reference point
        /// as "X" and "Y", written with ToString in the current culture.
        /// </summary>
        public static void GetRifInfo(csiComponent component, string title)
        {
            frmGetRifInfo dlg = new frmGetRifInfo();

            dlg.rif = csiRifInfo.rif0;
            dlg.Text = title;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                results = new Dictionary<string, string>();
                results.Add("X", dlg.rif.x.ToString());
                results.Add("Y", dlg.rif.y.ToString());
            }
        }
        /// <summary>
        /// Works only when the action carries an object. That object is passed through the
        /// ICsiSezIdr interface; on OK results holds the shape text returned by getSezIdrForma
        /// under "Forma".
        /// </summary>
        public static void SezIdrEditor(csiActionCommand action)
        {
            if (action.csiObj != null)
            {
                frmSezIdrEditor f = new frmSezIdrEditor();
                f.sezIdrObj = action.csiObj as ICsiSezIdr;
                if (f.ShowDialog() == DialogResult.OK)
                {
                    results = new Dictionary<string, string>();
                    results.Add("Forma", f.sezIdrObj.getSezIdrForma());
                }
            }
        }
        /// <summary>
        /// Edits action.text in a text window with OK and Cancel; only OK puts the edited text
        /// under "stringa".
        /// </summary>
        public static void TextEditor(csiActionCommand action)
        {
            frmTextEditor dlg = new frmTextEditor();
            dlg.bOKCancel = true;
            dlg.Text = "Modifica " + action.title;
            dlg.SetText(action.text);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                results = new Dictionary<string, string>();
                results.Add("stringa", dlg.GetText());
            }
        }
        /// <summary>
        /// Richiede un input data da input dialog
        /// </summary>
        /// <param name="component">componente che esegue il comando </param>
        /// <param name="title">titolo della finestra di input</param>
        public static bool GetInputDate(csiComponent component, string title)
        {
            // Asks for a date under "data". The boolean follows the same rule as GetInputString;
            // the action overload below behaves the same.
            edsFlowDialog dlg = new edsFlowDialog();
            dlg.component = component;
            dlg.Text = title;
            dlg.addDate("data");
            if (dlg.ShowDialog() == DialogResult.OK)
                results = dlg.controls;

            return !Equals(results, null);
        }
        public static bool GetInputDate(csiActionCommand ac)
        {
            edsFlowDialog dlg = new edsFlowDialog();
            dlg.component = ac.component;
            dlg.Text = ac.title;
            dlg.addDate("data");
            if (dlg.ShowDialog() == DialogResult.OK)
                results = dlg.controls;
            return !Equals(results, null);
        }
        /// <summary>
        /// Asks for two dates, returned under "da" and "a" on OK; on cancel results is not touched.
        /// </summary>
        public static void GetInputDateRange(csiComponent component, string title)
        {
            edsFlowDialog dlg = new edsFlowDialog();
            dlg.component = component;
            dlg.Text = title;
            dlg.addDate("da");
            dlg.addDate("a");
            if (dlg.ShowDialog() == DialogResult.OK)
                results = dlg.controls;
        }
        /// <summary>
        /// The form edits the action's parameters. When it reports bOK, every pair it holds is
        /// copied into a fresh results.
        /// </summary>
        public static void DlgMakeSections(csiComponent component, csiActionCommand ac)
        {
            melnoMex.SecondaryForms.frmMakeSections f = new melnoMex.SecondaryForms.frmMakeSections();

            f.parameters = ac.parameters;
            f.ShowDialog();

            if (f.bOK)
            {
                results = new Dictionary<string, string>();
                foreach (KeyValuePair<string, string> r in f.parameters)
                    results.Add(r.Key, r.Value);
            }
        }
        /// <summary>
        /// Mostra una finestra per la selezione dell'oggetto da modificare
        /// </summary>
        public static void ShowWarnings(object sender, csiComponent component, string title, csiObjectMsgLink[] warnings)
        {
            // Non-modal link list. It is parented to mainForm unless a non-null sender passes the
            // "Form" type test, in which case it joins the sender's MDI parent. ShowLinkList below
            // is identical apart from its parameter name.
            frmLinkList f = new frmLinkList();

            f.Text = title;
            f.list = warnings;
            f.component = component;
            f.MdiParent = mainForm;
            if (!Object.Equals(sender, null))
                if (sender.GetType().ToString() == "Form")
                    f.MdiParent = ((Form)sender).MdiParent;

            f.Show();
        }
        public static void ShowLinkList(object sender, csiComponent component, string title, csiObjectMsgLink[] list)
        {
            frmLinkList f = new frmLinkList();

            f.Text = title;
            f.list = list;
            f.component = component;
            f.MdiParent = mainForm;
            if (!Object.Equals(sender, null))
                if (sender.GetType().ToString() == "Form")
                    f.MdiParent = ((Form)sender).MdiParent;

            f.Show();
        }
        /// <summary>
        /// editor delle coordinate a terra
        /// </summary>
        public static void ShowCoordsEditor(object sender, csiComponent component, int ot_type, int objID, double scala_distanze, double scala_quote, string dimUnit)
        {
            // Opens the 3D ground-coordinate editor with scale factors for distances and heights
            // and their unit labels.
            frmCoordsEditor f = new frmCoordsEditor();

            f.ot_type = ot_type;
            f.objID = objID;
            f.b3D = true;
            f.scala_distanze = scala_distanze;
            f.scala_quote = scala_quote;

            // dimUnit holds the distance unit and the height unit separated by '|': "m|cm" gives
            // "m" and "cm". Without '|', "m" serves for both. Split always returns at least one
            // element.
            string[] s = dimUnit.Split(new char[] { '|' });
            if (s.Length > 0)
                f.dim_distanze = s[0];
            if (s.Length > 1)
                f.dim_quote = s[1];
            else
                f.dim_quote = s[0];

            f.component = component;
            if (sender.GetType().ToString() == "Form")
                f.MdiParent = ((Form)sender).MdiParent;
            else
                f.MdiParent = mainForm;

            f.Show();
        }
        /// <summary>
        /// The unit settings are static on the editor class and are set before it is created. After
        /// the modal dialog, the edited coordinates are written back into ac.points for the caller
        /// to read.
        /// </summary>
        public static void ShowLocalCoordsEditor(csiActionCommand ac)
        {
            frmLocalCoordsEditor f = new frmLocalCoordsEditor();
            frmLocalCoordsEditor.uIn = ac.udml;
            frmLocalCoordsEditor.uEdit = ac.udml2;
            f.coordinate = ac.points;
            f.bCoord2D = ac.bCoords2D;
            f.ShowDialog();
            ac.points = f.coordinate;
        }
        /// <summary>
        /// editor delle forme
        /// </summary>
        public static void ShowShapeEditor(object sender, csiComponent component, int ot_type, int objID, IEdsView view)
        {
        }
        /// <summary>
        /// Asks the object with this ID to produce a printout file and opens that file by shell. A
        /// missing object, or a file name that is null, empty or not on disk, ends the call
        /// silently.
        /// </summary>
        public static void PrintObject(object sender, csiComponent component, int ot_type, int objID, int mode)
        {
            csiObject csiObj = component.getObject(ot_type, "ID", objID.ToString());
            if (Equals(csiObj, null))
                return;

            string filename = csiObj.printObject(mode);
            if (Equals(filename, null))
                return;

            if (Equals(filename, ""))
                return;

            if (!File.Exists(filename))
                return;

            csiActionCommand.ShellCommand(component, sender, filename, "", false);
        }
        /// <summary>
        /// Same as PrintObject, but the class prototype builds a list printout for the filter and
        /// mode.
        /// </summary>
        public static void PrintObjectList(object sender, csiComponent component, int ot_type, string filter, int mode)
        {
            csiObject csiObj = component.getObject(ot_type);
            if (Equals(csiObj, null))
                return;

            string filename = csiObj.printList(filter, mode);
            if (Equals(filename, null))
                return;

            if (Equals(filename, ""))
                return;

            if (!File.Exists(filename))
                return;

            csiActionCommand.ShellCommand(component, sender, filename, "", false);
        }
        /// <summary>
        /// Non-modal parameters editor for one object; the application code comes from the
        /// mono-application setting. title is not applied to the window.
        /// </summary>
        public static void ShowParametersEditor(object sender, csiComponent component, string title, int ot_type, int objID)
        {
            frmParametersEditor2 f;

            f = new frmParametersEditor2();
            f.component = component;
            f.ot_type = ot_type;
            f.objID = objID;
            f.appCode = csiTaskManager.getMonoApplicationCode();

            if (sender.GetType().ToString() == "Form")
                f.MdiParent = ((Form)sender).MdiParent;
            else
                f.MdiParent = mainForm;

            f.Show();
        }
        /// <summary>
        /// Non-modal sub-type editor for one object of the given class.
        /// </summary>
        public static void ShowSubTipologieEditor(object sender, csiComponent component, string title, int ot_type, int objID)
        {
            frmSubTipologie f = new frmSubTipologie();

            f.component = component;
            f.ot_type = ot_type;
            f.objID = objID;

            if (sender.GetType().ToString() == "Form")
                f.MdiParent = ((Form)sender).MdiParent;
            else
                f.MdiParent = mainForm;

            f.Show();
        }
        /// <summary>
        /// Follows the object's "Tipologia" text to its type record, possibly held in another
        /// component, and opens that record in the data editor through a new action bound to the
        /// record's component. If the object or the record is not found, nothing opens.
        /// </summary>
        public static void EditTipologia(object sender, csiComponent component, int ot_type, int objID)
        {
            csiObject csiObj = component.getObject(ot_type, "ID", objID.ToString());
            if (!Object.Equals(csiObj, null))
            {
                csiTipologia archObj = component.getTipologia(csiObj.getVarS("Tipologia"), true);
                if (archObj != null)
                {
                    csiActionCommand ac = new csiActionCommand(archObj.component, sender);
                    ac.ot_type = csiComponent.csiType.TIPOLOGIA;
                    ac.objID = archObj.ID;
                    ShowDataEditor(ac);
                }
            }
        }
        /// <summary>
        /// Runs ac.ep when processType is "". With "SI" it switches to mode 5, using epSI with
        /// paramS and paramI. Any other value leaves mode 0 with no delegate assigned. The
        /// component's executeProcess counter is zeroed before the window opens.
        /// </summary>
        public static void ExecuteProcess(csiActionCommand ac)
        {
            frmExecuteProcess f;
            f = new frmExecuteProcess();
            f.Text = ac.title;
            f.component = ac.component;

            f.mode = 0;

            if (ac.processType.Equals(""))
                f.ep = ac.ep;
            else if (ac.processType.Equals("SI"))
            {
                f.mode = 5;
                f.epSI = ac.epSI;
                f.paramS = ac.paramS;
                f.paramI = ac.paramI;
            }
            f.MdiParent = mainForm;
            if (!Object.Equals(ac.sender, null))
                if (ac.sender.GetType().ToString() == "Form")
                    f.MdiParent = ((Form)ac.sender).MdiParent;

            ac.component.executeProcess = 0;
            f.Show();
        }
        /// <summary>
        /// The process window knows which delegate to run from mode, which is paired with one
        /// delegate field: 0 with ep, 1 with epI, 2 with epS, 3 with epIS, 4 with epSS, 5 with epSI
        /// and 10 with lp. Every overload zeroes the component's executeProcess before Show.
        /// </summary>
        public static void ExecuteProcess(object sender, csiComponent component, string title, executeProcessDelegate ep)
        {
            frmExecuteProcess f;
            f = new frmExecuteProcess();
            f.Text = title;
            f.component = component;

            f.mode = 0;
            f.ep = ep;

            f.MdiParent = mainForm;
            if (!Object.Equals(sender, null))
                if (sender.GetType().ToString() == "Form")
                    f.MdiParent = ((Form)sender).MdiParent;

            component.executeProcess = 0;
            f.Show();
        }
        public static void ExecuteProcessI(object sender, csiComponent component, string title, executeProcessDelegateI ep, int paramI)
        {
            frmExecuteProcess f;
            f = new frmExecuteProcess();
            f.Text = title;
            f.component = component;

            f.mode = 1;
            f.epI = ep;
            f.paramI = paramI;

            f.MdiParent = mainForm;
            if (!Object.Equals(sender, null))
                if (sender.GetType().ToString() == "Form")
                    f.MdiParent = ((Form)sender).MdiParent;

            component.executeProcess = 0;
            f.Show();
        }
        /// <summary>
        /// Mode 10 runs the load delegate on the document passed in paramO.
        /// </summary>
        public static void LoadProcess(object sender, csiComponent component, string title, loadProcessDelegate lp, object doc)
        {
            frmExecuteProcess f;
            f = new frmExecuteProcess();
            f.Text = title;
            f.component = component;

            f.mode = 10;
            f.lp = lp;
            f.paramO = doc;

            f.MdiParent = mainForm;
            if (!Object.Equals(sender, null))
                if (sender.GetType().ToString() == "Form")
                    f.MdiParent = ((Form)sender).MdiParent;

            component.executeProcess = 0;
            f.Show();
        }
        /// <summary>
        /// frmCalculate has one delegate field per signature, fCalc, fCalcOI, fCalcS and fCalcR,
        /// and each overload fills only its own. Each overload also zeroes executeProcess and shows
        /// the window as an MDI child.
        /// </summary>
        public static void CalculateProcess(object sender, csiComponent component, string title, executeProcess2DelegateI fCalc, int paramI)
        {
            frmCalculate f;
            f = new frmCalculate();
            f.Title = title;
            f.component = component;

            f.fCalc = fCalc;
            f.parameterI = paramI;

            f.MdiParent = mainForm;
            if (sender!=null)
                if (sender.GetType().ToString() == "Form")
                    f.MdiParent = ((Form)sender).MdiParent;

            component.executeProcess = 0;
            f.Show();
        }
        public static void CalculateProcess(object sender, csiComponent component, string title, executeProcess2DelegateOI fCalc, csiObject csiObj,int paramI)
        {
            frmCalculate f;
            f = new frmCalculate();
            f.Title = title;
            f.component = component;

            f.fCalcOI = fCalc;
            f.parameterI = paramI;
            f.csiObj = csiObj;

            f.MdiParent = mainForm;
            if (sender != null)
                if (sender.GetType().ToString() == "Form")
                    f.MdiParent = ((Form)sender).MdiParent;

            component.executeProcess = 0;
            f.Show();
        }
        public static void CalculateProcess(object sender, csiComponent component, string title, executeProcess2DelegateS fCalc, string paramS)
        {
            frmCalculate f;
            f = new frmCalculate();
            f.Title = title;
            f.component = component;

            f.fCalcS = fCalc;
            f.parameters = paramS;

            f.MdiParent = mainForm;
            if (sender != null)
                if (sender.GetType().ToString() == "Form")
                    f.MdiParent = ((Form)sender).MdiParent;

            component.executeProcess = 0;
            f.Show();
        }
        public static void CalculateProcess(object sender, csiComponent component, string title, executeProcess2DelegateRefresh fCalc, string objLink, IEdsCADView cadView)
        {
            frmCalculate f;
            f = new frmCalculate();
            f.Title = title;
            f.component = component;

            f.fCalcR = fCalc;
            f.objLink = objLink;
            f.cadView= cadView;

            f.MdiParent = mainForm;
            if (sender != null)
                if (sender.GetType().ToString() == "Form")
                    f.MdiParent = ((Form)sender).MdiParent;

            component.executeProcess = 0;
            f.Show();
        }
        /// <summary>
        /// The simulation player and graph windows open non-modally with the component and caption;
        /// neither resets any counter.
        /// </summary>
        public static void SimulPlayer(object sender, csiComponent component, string title)
        {
            frmSimulPlayer f;
            f = new frmSimulPlayer();
            f.Text = title;
            f.component = component;

            f.MdiParent = mainForm;
            if (!Object.Equals(sender, null))
                if (sender.GetType().ToString() == "Form")
                    f.MdiParent = ((Form)sender).MdiParent;

            f.Show();
        }
        public static void SimulGraph(object sender, csiComponent component, string title)
        {
            frmSimulGraph f;
            f = new frmSimulGraph();
            f.Text = title;
            f.component = component;

            f.MdiParent = mainForm;
            if (!Object.Equals(sender, null))
                if (sender.GetType().ToString() == "Form")
                    f.MdiParent = ((Form)sender).MdiParent;

            f.Show();
        }
        /// <summary>
        /// Mode 2 also hands the window the sender.
        /// </summary>
        public static void ExecuteProcessS(object sender, csiComponent component, string title, executeProcessDelegateS ep, string paramS)
        {
            frmExecuteProcess f;
            f = new frmExecuteProcess();
            f.Text = title;
            f.component = component;

            f.mode = 2;
            f.epS = ep;
            f.paramS = paramS;
            f.sender = sender;

            f.MdiParent = mainForm;
            if (!Object.Equals(sender, null))
                if (sender.GetType().ToString() == "Form")
                    f.MdiParent = ((Form)sender).MdiParent;

            component.executeProcess = 0;
            f.Show();
        }
        public static void ExecuteProcessSS(object sender, csiComponent component, string title, executeProcessDelegateSS ep, string paramSS)
        {
            frmExecuteProcess f;
            f = new frmExecuteProcess();
            f.Text = title;
            f.component = component;

            f.mode = 4;
            f.epSS = ep;
            f.paramSS = paramSS;
            f.MdiParent = mainForm;
            
            if (!Object.Equals(sender, null))
                if (sender.GetType().ToString() == "Form")
                    f.MdiParent = ((Form)sender).MdiParent;

            component.executeProcess = 0;
            f.Show();
        }
        public static void ExecuteProcessIS(object sender, csiComponent component, string title, executeProcessDelegateIS ep, int paramI,string paramS)
        {
            frmExecuteProcess f;
            f = new frmExecuteProcess();
            f.Text = title;
            f.component = component;

            f.mode = 3;
            f.epIS = ep;
            f.paramI = paramI;
            f.paramS = paramS;

            f.MdiParent = mainForm;
            if (!Object.Equals(sender, null))
                if (sender.GetType().ToString() == "Form")
                    f.MdiParent = ((Form)sender).MdiParent;

            component.executeProcess = 0;
            f.Show();
        }
        /// <summary>
        /// Non-modal print window for the template file, print delegate and mode; it zeroes the
        /// component's printProcess counter, not executeProcess.
        /// </summary>
        public static void PrintProcess(object sender, csiComponent component, string title, string filename, csiPrintDocument.printDocDelegate pd, int mode)
        {
            frmPrintProcess f;

            f = new frmPrintProcess();
            f.Text = title;
            f.component = component;
            f.template = filename;
            f.pd = pd;
            f.mode = mode;

            f.MdiParent = mainForm;
            if (!Object.Equals(sender, null))
                if (sender.GetType().ToString() == "Form")
                    f.MdiParent = ((Form)sender).MdiParent;

            component.printProcess = 0;
            f.Show();
        }
        /// <summary>
        /// Same as ShowDataEditorViewSelection, reading the selection name from its own parameter;
        /// handleCommand uses it with the "l1" selection built from a group.
        /// </summary>
        public static void ShowDataEditorViewSection(object sender, csiComponent component, string selection)
        {
            frmDataEditor f;

            f = new frmDataEditor();
            f.config = new frmDataEditor.Config(component, 0);
            f.mode = 1;
            f.selection = selection;
            f.index = 1;
            f.actionDraw = 0;
            f.IsNew = false;
            f.ReadOnly = false;
            f.filter = "";

            if (sender.GetType().ToString() == "Form")
                f.MdiParent = ((Form)sender).MdiParent;
            else
                f.MdiParent = mainForm;

            f.Show();
        }
        /// <summary>
        /// Reparents and refreshes the single image window created in the static constructor, so a
        /// second call replaces the image shown.
        /// </summary>
        public static void ShowImage(object sender, csiComponent component, string urlResource)
        {
            if (sender.GetType().ToString() == "Form")
                frmImage.MdiParent = ((Form)sender).MdiParent;
            else
                frmImage.MdiParent = mainForm;

            frmImage.urlResource = urlResource;
            frmImage.showImage();
            frmImage.Show();
        }

        /// <summary>
        /// Same as ShowImage, for the shared media window.
        /// </summary>
        public static void ShowMedia(object sender, csiComponent component, string urlResource)
        {
            if (sender.GetType().ToString() == "Form")
                frmViewMedia.MdiParent = ((Form)sender).MdiParent;
            else
                frmViewMedia.MdiParent = mainForm;

            frmViewMedia.urlResource = urlResource;
            frmViewMedia.showImage();
            frmViewMedia.Show();
        }
        /// <summary>
        /// Modal window for copying the children of one object of the given class.
        /// </summary>
        public static void CopyChildreen(object sender, csiComponent component, int ot_type, int objID)
        {
            frmCopyChildreen f;
            f = new frmCopyChildreen();
            f.component = component;
            f.ot_type = ot_type;
            f.objID = objID;
            f.ShowDialog();
        }
        /// <summary>
        /// Asks the class prototype to create a new graphic object in the CAD view, with sender as
        /// its master. If the view then reports a last object, sender runs action on it, receiving
        /// that object's class and ID. Any failure is reported as a message.
        /// </summary>
        public static void NewGraphObject(IEdsCADView cadview, csiComponent component, int ot_type, csiObject sender, int action)
        {
            try
            {
                csiObject master = sender;
                component.getObject(ot_type).newGraphObject(new csiObject.csiNewObjectRequest(cadview, master));

                if (!Equals(cadview.getLastObject(), null))
                {
                    csiObjectLink link = cadview.getLastObject();
                    sender.ExecuteAction(cadview, action, link.ot_type, link.objID, "");
                }
            }
            catch (Exception e)
            {
                csiActionCommand.ShowMessage(component, sender, "Impossibile completare il comando grafico: " + e.Message);
            }
        }
        /// <summary>
        /// Creates the graphic object through the alias's parent class. When that succeeds and the
        /// view reports a last object, the alias record is updated with that object's ID. An
        /// unknown alias returns silently, and any exception is swallowed.
        /// </summary>
        public static void NewGraphObjectAlias(IEdsCADView cadview, csiComponent component, int ot_type_alias, csiObject sender, int action)
        {
            try
            {
                csiObject master = sender;
                csiObjectAlias alias = component.getAlias(ot_type_alias);
                if (Equals(alias, null))
                    return;
                csiObject obj = component.getObject(alias.ot_type_parent);

                if (obj.newGraphObject(new csiObject.csiNewObjectRequest(cadview, master)))
                {
                    if (!Equals(cadview.getLastObject(), null))
                    {
                        csiObjectLink lastObj = cadview.getLastObject();
                        component.updateAliasObject(ot_type_alias, cadview, lastObj.objID);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Asks for a name, then for a number of floors, parsing the number text with
        /// Convert.ToInt16. Any exception, such as one from text that is not a number, is
        /// swallowed, and the range text is passed to GetInputNumber as given.
        /// </summary>
        public static void NewEdiMod(IEdsCADView cadview, csiComponent component, string filter)
        {
            try
            {
                int nPiani = 1;
                string edilizia = "A";
                string textNPiani = "";

                // GetInputString replaces results only on OK; TryGetValue then reads whatever
                // results holds at that point.
                GetInputString(component, "Nome:", "");
                results.TryGetValue("stringa", out edilizia);
                GetInputNumber(component, "Numero di piani:", "[1;5]", "1", 0);
                if (results.TryGetValue("numero", out textNPiani))
                    nPiani = Convert.ToInt16(textNPiani);
            }
            catch (Exception)
            {
            }
        }
        public static void NewBuildMod(IEdsCADView cadview, csiComponent component, string filter)
        {

        }
        /// <summary>
        /// Asks for a name through GetInputString and reads "stringa" into a local; NewFgnNet below
        /// does the same, and exceptions are swallowed.
        /// </summary>
        public static void NewAcqNet(IEdsCADView cadview, csiComponent component, string filter)
        {
            try
            {
                string edilizia = "A";

                GetInputString(component, "Nome:", "");
                results.TryGetValue("stringa", out edilizia);
            }
            catch (Exception)
            {
            }
        }
        public static void NewFgnNet(IEdsCADView cadview, csiComponent component, string filter)
        {
            try
            {
                string edilizia = "A";

                GetInputString(component, "Nome:", "");
                results.TryGetValue("stringa", out edilizia);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// invia per e-mail un documento
        /// </summary>
        public static void ShowSendMail(object sender, csiComponent component, string selection)
        {
            // Modal mail window over the selection named by selection; handleCommand passes
            // "selected".
            frmSendMail f;
            f = new frmSendMail();
            f.component = component;
            f.selection = selection;
            f.ShowDialog();
        }
        /// <summary>
        /// imposta le opzioni dell'oggetto
        /// </summary>
        public static void ShowObjectOptions(object sender, csiComponent component, int ot_type, int objID)
        {
            // Non-modal options window for the object with this ID; the lookup may give null,
            // which is still handed to the form.
            frmViewObjectOptions f = new frmViewObjectOptions();
            f.csiObj = component.getObject(ot_type, "ID", objID.ToString());

            if (sender.GetType().ToString() == "Form")
                f.MdiParent = ((Form)sender).MdiParent;
            else
                f.MdiParent = mainForm;

            f.Show();
        }
        /// <summary>
        /// seleziona un tipo di una lista
        /// </summary>
        public static string SelectType(csiActionCommand ac)
        {
            // Returns the class the user chose or, on cancel, the first entry of ac.list.
            frmSelectType frm = new frmSelectType();
            frm.ot_types = ac.list;
            frm.Text = ac.title;
            if (frm.ShowDialog() == DialogResult.OK)
                return frm.ot_type;
            else
                return ac.list[0];
        }
        /// <summary>
        /// Non-modal web window with a caption and address, following the usual MDI parent rule.
        /// </summary>
        public static void ShowWebPage(object sender, csiComponent component, string title, string url)
        {
            frmWeb f;

            f = new frmWeb();
            if (sender.GetType().ToString() == "Form")
                f.MdiParent = ((Form)sender).MdiParent;
            else
                f.MdiParent = mainForm;

            f.Text = title;
            f.url = url;
            f.Show();
        }

        /// <summary>
        /// Always an MDI child of the task manager's main form, whatever the sender.
        /// </summary>
        public static void ShowDataExplorer(object sender, csiComponent component, string title)
        {
			frmDataExplorer f;
			f = new frmDataExplorer();
			f.component = component; 
			f.MdiParent = (Form)csiTaskManager.mainForm;
			f.Show();
        }

        /// <summary>
        /// Replaces results with a single "ErrorCode" entry holding the number as text.
        /// </summary>
        public static void setError(int errorCode)
        {
            results = new Dictionary<string, string>();
            results.Add("ErrorCode", errorCode.ToString());
        }
        /// <summary>
        /// Lets the user move items from the object's swap selections into ac.list. On OK each
        /// chosen item's ToString becomes a key with an empty value, so results lists the choices
        /// in order. Two items with the same text would make Add throw.
        /// </summary>
        public static void ShowIncludeObjectsEditor(csiActionCommand ac)
        {
            IObjectEditor obj = ac.csiObj;

            frmIncludeObjectsEditor dlg = new frmIncludeObjectsEditor();

            // Both the source items and the caption come from the object's getSwap().
            dlg.objectsFrom = obj.getSwap().selections;
            dlg.objectsTo = ac.list;

            dlg.Text = "Includi " + obj.getSwap().title;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string[] sList = new string[dlg.objectsTo.Length];
                for (int i = 1; i <= dlg.objectsTo.Length; i++)
                {
                    sList[i-1] = dlg.objectsTo[i-1].ToString() ;
                }

                results = new Dictionary<string, string>();

                foreach (string s in sList)
                    results.Add(s, "");
            }
        }
        /// <summary>
        /// Lets the user replace the object ac.csiObj by another of its class, as seen from the
        /// parent object's property named by ac.text. On OK results tells the caller which
        /// component and which object were chosen.
        /// </summary>
        public static void ShowSelectObjectsEditor(csiActionCommand ac)
        {
            frmSelectObjectEditor dlg = new frmSelectObjectEditor();
            dlg.selObj = ac.csiObj;
            dlg.selObjParent = ac.csiObjParent;
            string propertyName = ac.text;

            dlg.Text = "Cambia " + dlg.selObj.objectName() + " in " + dlg.selObjParent.objectName();
            // Classes are asked for first with false and, only if that gives null, again with
            // true.
            dlg.classObjects = dlg.selObj.getClassObjects(dlg.selObj, false);
            if (dlg.classObjects == null)
            {
                dlg.classObjects = dlg.selObj.getClassObjects(dlg.selObj, true);
            }
            dlg.selClassObj = dlg.selObjParent.getCurrentClass(propertyName);   // restituisce la classe corrente dell'oggetto 
                                                                                // caller del predicate selezionato in precedenza
            if (dlg.selClassObj != null && dlg.selClassObj.Equals("") && ac.csiObj.csiType() == csiComponent.csiType.TIPOLOGIA) // se non ci sono ancora tipologie selezionate
            {
                /// se non ho selezioni precedentemente archiviate, seleziono la tipologia di default
                dlg.selClassObj = ac.csiObj.getDefaultClass("Tipologia");
            }
            // When the current class is null, the parent's default class for the property is used.
            // The object list is then filtered by that class's text, or left unfiltered when there
            // is still no class.
            if (Object.Equals(dlg.selClassObj, null))
                dlg.selClassObj = dlg.selObjParent.getDefaultClass(propertyName);
            if (!Object.Equals(dlg.selClassObj, null))
                dlg.objects = dlg.selObj.getObjects(dlg.selObj, dlg.selClassObj.ToString(), false);
            else
                dlg.objects = dlg.selObj.getObjects(dlg.selObj, null, false);
            // The archive mode for the property comes from the parent object.
            dlg.mode = dlg.selObjParent.getArchivioMode(propertyName);

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                csiObject retObj = (csiObject)dlg.retObj;

                results = new Dictionary<string, string>();
                if (retObj != null)
                {
                    // Scans the parent component's components list for the chosen object's
                    // component and stops at its 1-based position. With components [A, B, C] and
                    // the object in B, the loop breaks at 2 and "2" is stored. When none matches,
                    // the loop ends at Count + 1, here "4". results is created on OK even when no
                    // object comes back.
                    int csiInd = 0;
                    for (csiInd = 1; csiInd <= ac.csiObjParent.component.components.Count; csiInd++)
                    {
                        if ((object)ac.csiObjParent.component.components[csiInd-1] == (object)retObj.component) 
                        {
                            break;
                        }
                    }

                    results.Add("csiComponent",csiInd.ToString());  // indice del componente csi nell'elenco dei components cui il component corrente appartiene
                    results.Add("csiObject", retObj.getLink());
                }
            }
        }
        public static void cmdBridge(csiActionCommand ac, string bridgeOp, bool bModeInput, bool bWait)
        {
            // richiama il bridge eventualmente presente che permette di scambiare i dati xls
            string csiBridge = csiConfig.getValue("csiBridge.exe", "");
            if (!csiBridge.Equals(""))
            {
                // Only a bare program name is placed under EdsDIR\bin; unlike getRelativePath, a
                // "..\" path is used as written.
                if (Path.GetDirectoryName(csiBridge).Equals(""))
                    csiBridge = csiTaskManager.EdsDIR + "\\bin\\" + csiBridge;

                if (File.Exists(csiBridge))
                {
                    string filename = ac.component.getActiveFileName();
                    Process pbridge = new Process();
                    pbridge.StartInfo.FileName = csiBridge;
                    pbridge.StartInfo.Arguments = "\"/" + bridgeOp + "\"";
                    if (bModeInput)
                        pbridge.StartInfo.Arguments += " \"/i:" + filename + "\"";
                    else
                        pbridge.StartInfo.Arguments += " \"/o:" + filename + "\"";

                    pbridge.StartInfo.UseShellExecute = true;
                    pbridge.StartInfo.WorkingDirectory = Path.GetDirectoryName(csiBridge);
                    // With bWait the exit is awaited only when Start reports success.
                    if (bWait)
                    {
                        bool bResult = pbridge.Start();
                        if (bResult)
                            pbridge.WaitForExit();
                    }
                    else
                        pbridge.Start();
                }
            }

        }
        /// <summary>
        /// Builds the manual path under EdsDIR\modules: by the mono-application code when there is
        /// one, otherwise by the first domain's driver. It returns "" when neither applies, and
        /// does not check that the file exists.
        /// </summary>
        public static string getManualOnLine()
        {
            string path = "";
            if (csiTaskManager.isMonoApplication())
            {
                path = csiTaskManager.EdsDIR + "\\modules\\" + csiTaskManager.getMonoApplicationCode() + "\\help\\manuale.pdf";
            }
            else if(csiTaskManager.DomainsInfo.Count > 0)
            {
                path = csiTaskManager.EdsDIR + "\\modules\\" + csiTaskManager.DomainsInfo[0].driver + "\\help\\manuale.pdf";
            }
            return path;
        }
        /// <summary>
        /// $INSTALLDIR in the configured help address is replaced by EdsDIR before ShowHelp opens
        /// it. An empty address shows a message instead. showTutorial below does the same with the
        /// tutorial address.
        /// </summary>
        public static void showHelp()
        {
            string help = csiTaskManager.getAppUrlHelp();
            if (!help.Equals(""))
            {
                help = help.Replace("$INSTALLDIR", csiTaskManager.EdsDIR);
                ShowHelp(csiTaskManager.mainForm, null, help);
            }
            else
                MessageBox.Show("Impossibile mostrare l'help");
        }
        public static void showTutorial()
        {
            string help = csiTaskManager.getAppUrlTutorial();
            if (!help.Equals(""))
            {
                help = help.Replace("$INSTALLDIR", csiTaskManager.EdsDIR);
                ShowHelp(csiTaskManager.mainForm, null, help);
            }
            else
                MessageBox.Show("Impossibile mostrare il tutorial");
        }
        /// <summary>
        /// Closes the active document and removes it from the task manager's list. A modified
        /// document is first offered for saving: Yes saves, No closes without saving, and Cancel
        /// aborts the whole close.
        /// </summary>
        public static void chiudiModulo()
        {
            if (csiTaskManager.activeDomain != null)
            {
                if (csiTaskManager.activeDomain.isModified())
                {
                    DialogResult res = MessageBox.Show("Il progetto è stato modificato. Salvare le modifiche?", "Attenzione",
                                    MessageBoxButtons.YesNoCancel);
                    if (res == DialogResult.Yes)
                        csiTaskManager.activeDomain.Save();
                    else if (res == DialogResult.Cancel)
                        return;
                }
                csiTaskManager.activeDomain.Close();
                csiTaskManager.Domains.Remove(csiTaskManager.activeDomain);
            }
        }
        /// <summary>
        /// When the software is active (not hibernated), the user must confirm. When it is already
        /// hibernated, removeActivation runs without a question.
        /// </summary>
        public static void removeActivationQuery()
        {
            if (!csiTaskManager.bHybernate)
                if (MessageBox.Show("Il software è attivato. Si vuole disattivarlo?", "Accesso", MessageBoxButtons.YesNo) == DialogResult.No)
                    return;
            removeActivation();
        }
        /// <summary>
        /// rimozione dall'attivazione libera del modulo
        /// </summary>
        public static void removeActivation()
        {
            // Deactivation is attempted through the protection library under EdsDIR\bin with the
            // application code.
            string license = csiTaskManager.EdsDIR + "\\bin\\MatrixLib.dll";
            /// rimuove l'attivazione
            if (SoftKey.deactivateLocal(license, (short)csiTaskManager.app.getCode())) 
            {
                // fatto
            }
           
            // Whatever the deactivation call returns, the app is then marked hibernated, its
            // configuration flags are set to 0, and the main form's menu is told
            // "activation.remove".
            csiTaskManager.bHybernate = true;
            csiTaskManager.app.config = 0;

            /// aggiorna il menu attivazione
            ((mainForm as ICsiMenu)).updateMenu("activation.remove", null, null);
        }
		/// <summary>
		/// Runs the activation flow the dialog returns: "std", "free", "sub" or "remove". Any other
		/// value runs none. calcNumDomini is called afterwards in every case.
		/// </summary>
		public static void selectActivation()
		{
			frmSelectActivation f=new frmSelectActivation();
			f.ShowDialog();
			switch(f.select)
			{
				case "std":
					standardActivation();
					break;	
				case "free":
					freeActivation();
					break;
				case "sub":
					subscribeActivation();
					break;
				case "remove":
					removeActivationQuery();
					break;
			}
            csiTaskManager.calcNumDomini();
        }
		/// <summary>
		/// Confirms when already active, removes the current activation, then shows the licence
		/// dialog for the plain application code. After the dialog, the hibernation state is read
		/// back from the local activation unless demo is set, in which case the app stays active.
		/// The menu is told "activation.standard".
		/// </summary>
		public static void standardActivation()
		{
			if (!csiTaskManager.bHybernate)
				if (MessageBox.Show("Il software è già attivato. Si vuole riattivarlo o disattivarlo?", "Accesso", MessageBoxButtons.YesNo) == DialogResult.No)
					return;

			removeActivation();

			// The licence form takes its settings through static fields, which must be set before
			// the form is created.
			frmLicense6.EdsDIR = csiTaskManager.EdsDIR;
			frmLicense6.app = csiTaskManager.app;
			frmLicense6.versionInfo = csiTaskManager.getVersionInfo();
			frmLicense6.debug = csiTaskManager.debug;

			frmLicense6 f=new frmLicense6();
			f.appCode = csiTaskManager.getLicenseAppCode("");
			f.appVersion = csiTaskManager.getLicenseVersion();

			DialogResult res = f.ShowDialog();

			if(!csiTaskManager.demo)
				csiTaskManager.bHybernate = csiTaskManager.checkLocalActivation();
			else
				csiTaskManager.bHybernate = false;
			
			((mainForm as ICsiMenu)).updateMenu("activation.standard", null,null);
		}
		/// <summary>
		/// Same sequence as standardActivation with the licence code for "free" and menu key
		/// "activation.free"; subscribeActivation below uses "sub" and "activation.subscribe".
		/// </summary>
		public static void freeActivation()
		{
			if (!csiTaskManager.bHybernate)
				if (MessageBox.Show("Il software è già attivato. Si vuole riattivarlo o disattivarlo?", "Accesso", MessageBoxButtons.YesNo) == DialogResult.No)
					return;

			removeActivation();

			frmLicense6.EdsDIR = csiTaskManager.EdsDIR;
			frmLicense6.app = csiTaskManager.app;
			frmLicense6.versionInfo = csiTaskManager.getVersionInfo();
			frmLicense6.debug = csiTaskManager.debug;

			frmLicense6 f=new frmLicense6();
			f.appCode = csiTaskManager.getLicenseAppCode("free");
			f.appVersion = csiTaskManager.getLicenseVersion();

			DialogResult res = f.ShowDialog();

			if(!csiTaskManager.demo)
			{
                csiTaskManager.bHybernate = csiTaskManager.checkLocalActivation();
            }
            else
				csiTaskManager.bHybernate = false;
			
			((mainForm as ICsiMenu)).updateMenu("activation.free", null,null);
		}
		public static void subscribeActivation()
		{
			if (!csiTaskManager.bHybernate)
				if (MessageBox.Show("Il software è già attivato. Si vuole riattivarlo o disattivarlo?", "Accesso", MessageBoxButtons.YesNo) == DialogResult.No)
					return;

			removeActivation();

			frmLicense6.EdsDIR = csiTaskManager.EdsDIR;
			frmLicense6.app = csiTaskManager.app;
			frmLicense6.versionInfo = csiTaskManager.getVersionInfo();
			frmLicense6.debug = csiTaskManager.debug;

			frmLicense6 f=new frmLicense6();
			f.appCode = csiTaskManager.getLicenseAppCode("sub");
			f.appVersion = csiTaskManager.getLicenseVersion();

			DialogResult res = f.ShowDialog();

			if(!csiTaskManager.demo)
			{
                csiTaskManager.bHybernate = csiTaskManager.checkLocalActivation();
			}
			else
				csiTaskManager.bHybernate = false;
			
			((mainForm as ICsiMenu)).updateMenu("activation.subscribe", null,null);
		}
		/// <summary>
		/// Like the other activation flows with the "demo" code, but without removing the current
		/// activation first.
		/// </summary>
		public static void demoActivation()
		{
			if (!csiTaskManager.bHybernate)
				if (MessageBox.Show("Il software è già attivato. Si vuole riattivarlo o disattivarlo?", "Accesso", MessageBoxButtons.YesNo) == DialogResult.No)
					return;

			frmLicense6.EdsDIR = csiTaskManager.EdsDIR;
			frmLicense6.app = csiTaskManager.app;
			frmLicense6.versionInfo = csiTaskManager.getVersionInfo();
			frmLicense6.debug = csiTaskManager.debug;

			frmLicense6 f=new frmLicense6();
			f.appCode = csiTaskManager.getLicenseAppCode("demo");
			f.appVersion = csiTaskManager.getLicenseVersion();

			DialogResult res = f.ShowDialog();

			if(!csiTaskManager.demo)
			{
                csiTaskManager.bHybernate = csiTaskManager.checkLocalActivation();
			}
			else
				csiTaskManager.bHybernate = false;
			
			((mainForm as ICsiMenu)).updateMenu("activation.demo", null,null);
		}
        /// <summary>
        /// Writes the app's status text as value "key" under one of two LocalMachine subkeys,
        /// chosen by isSS. Writing there usually needs administrator rights, and any failure is
        /// swallowed.
        /// </summary>
        public static void updateRegister()
        {
            try
            {
                Microsoft.Win32.RegistryKey currentUserKey;
                if (csiTaskManager.isSS())
                    currentUserKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\SS2024");
                else
                    currentUserKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\EI2024");

                currentUserKey.SetValue("key", csiTaskManager.app.getStatus());
                currentUserKey.Close();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Decides whether the app runs active or hibernated. It runs only when a product key is
        /// configured and version information exists; otherwise nothing changes, not even the menu.
        /// The registry status is written first.
        /// </summary>
        public static void checkAuthenticate()
        {
            csiVersionInfo vi = csiTaskManager.getVersionInfo();
            updateRegister();
            //autentica l'utente con email,chiave al freeze, email al freeze, nome dell'armadio su cui tali valori sono depositati
            //eventualmente la chiave di autenticazione per l'utente
            //la prima prova viene fatta autenticando utente con chiave del prodotto (inibisce il codice dell'applicazione)
            string userMail = csiConfig.getValue("Protection.Email", "");
            // Dashes are removed from the key, so "AB-CD" is checked as "ABCD".
            string userProdkey = csiConfig.getValue("Protection.ProductKey", "").Replace("-","");
            if(!userProdkey.Equals("") && vi != null)
            {
                SoftKey.AuthenticateObject ao = null;
                string bDesc = csiTaskManager.EdsDIR + "\\bin\\MatrixLib.dll";
                ao = SoftKey.checkSWKey(bDesc, vi.appCode, vi.getCompactVersion(), userProdkey);

                // A usable answer with flags "-1" means hibernated. Any other flags value is
                // parsed as a 64-bit number into the app's configuration.
                if (ao != null && !ao.bError)
                {
                    if (!ao.flags.Equals("-1"))
                    {
                        if (csiTaskManager.app != null)
                        {
                            csiTaskManager.app.config = Convert.ToInt64(ao.flags);
                            if(ao.bScadenza)
                                csiTaskManager.app.scadenza = ao.scadenza.Value;
                        }
                        // The app is active unless an expiry is set and is not after the current
                        // time; an expiry exactly now already counts as expired.
                        csiTaskManager.bHybernate = false;
                        if (ao.bScadenza && ao.scadenza <= csiTaskManager.GetCurrentTime())
                            csiTaskManager.bHybernate = true;

                        // When the key carries an expiry and subscription is off, the expiry is
                        // also checked with the server, using the library path and email.
                        if (ao.bScadenza && !csiTaskManager.subscription)
                        {
                            csiTaskManager.CheckScadenzaByServer(bDesc, userMail);
                        }
                    }
                    else
                        csiTaskManager.bHybernate = true;

                    
                }
                else
                {
                    // A missing or failed local check hibernates the app. With both an email and a
                    // key, a server check is then tried with the installation and activation
                    // codes, and only a demo answer reactivates the app, with its flags and demo
                    // set. Exceptions from this attempt are swallowed.
                    csiTaskManager.bHybernate = true;
                    //prova authenticate demo
                    if (!userMail.Equals("") && !userProdkey.Equals(""))
                    {
                        short[] ic = SoftKey.getInstallationCode(bDesc);
                        try
                        {
                            SoftKey.LicenseConfig lc = SoftKey.getLicenseConfig();
                            SoftKey.AuthenticateObject au = SoftKey.authenticateLicense6(lc.server,
                                userMail, SoftKey.checkProductWith(userProdkey),
                                vi.appCode.ToString(), vi.getCompactVersion(),
                                SoftKey.CodeToString(ic),
                                SoftKey.CodeToString(SoftKey.getActivationCode(bDesc, ic)));

                            if (au != null && !au.bError)
                            {
                                if (au.isDemo())
                                {
                                    csiTaskManager.bHybernate = false;
                                    csiTaskManager.app.config = au.getFlag();
                                    csiTaskManager.demo = true;
                                }

                            }
                        }
                        catch
                        {

                        }
                    }
                    
                    
                    
                }
                //Verifica se il modulo ha un prezzo reale
                if(csiTaskManager.app.isTest())
                {
                    // A test app always ends up active with its test flags, overriding every
                    // outcome above.
                    csiTaskManager.bHybernate = false;
                    csiTaskManager.app.config = csiTaskManager.app.getTestFlags();
                }

                // Only an active app updates the user record with the email; the menu is refreshed
                // in both cases.
                if(!csiTaskManager.bHybernate)
                    csiTaskManager.UpdateUserWithEmail(userMail);
				((mainForm as ICsiMenu)).updateMenu("checkautenticate", null,null);
            }
        }
        /// <summary>
        /// Looks up two service entries and stores their API keys in the map settings. When
        /// getInfoService returns null, a fixed text is stored instead, so each setting is assigned
        /// either way.
        /// </summary>
        public static void checkServices()
        {
            selbeZa.core.services.ServiceResponse sr0=selbeZa.core.services.getInfoService("google.elevation");
            if (sr0 != null)
                selbeZa.maps.GoogleApiKeyMapElevation = sr0.apiKey;
            else
                selbeZa.maps.GoogleApiKeyMapElevation = "YOUR_GOOGLE_ELEVATION_API_KEY";

            sr0 = selbeZa.core.services.getInfoService("google.maps");
            if (sr0 != null)
                selbeZa.maps.GoogleApiKeyMapGeoCoding = sr0.apiKey;
            else
                selbeZa.maps.GoogleApiKeyMapGeoCoding = "YOUR_GOOGLE_MAPS_API_KEY";
        }
        /// <summary>
        /// Adds an access rule for the account to the directory's ACL and writes the whole ACL
        /// back. Errors from the file system are not caught.
        /// </summary>
        public static void AddDirectorySecurity(string FileName, String Account, System.Security.AccessControl.FileSystemRights Rights, System.Security.AccessControl.AccessControlType ControlType)
        {
            DirectoryInfo dInfo = new DirectoryInfo(FileName);
            var dSecurity = dInfo.GetAccessControl();
            dSecurity.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(Account, Rights, ControlType));
            dInfo.SetAccessControl(dSecurity);
        }
        /// <summary>
        /// Starts the program set in "Epanet.Exe", resolved through getRelativePath, by shell with
        /// the argument and from its own folder. An empty setting does nothing; StartSWMM below
        /// does the same with "SWMM.Exe".
        /// </summary>
        public static void StartEpanet(string argument)
        {
            Process proc = new Process();
            string epanet = csiConfig.getValue("Epanet.Exe", "");
            if (epanet != null && !epanet.Equals(""))
            {
                proc.StartInfo.FileName = getRelativePath(epanet);
                proc.StartInfo.Arguments = argument;
                proc.StartInfo.UseShellExecute = true;
                proc.StartInfo.WorkingDirectory = Path.GetDirectoryName(proc.StartInfo.FileName);
                proc.Start();
            }
        }
        public static void StartSWMM(string argument)
        {
            Process proc = new Process();
            string swmm = csiConfig.getValue("SWMM.Exe", "");
            if (swmm != null && !swmm.Equals(""))
            {
                proc.StartInfo.FileName = getRelativePath(swmm);
                proc.StartInfo.Arguments = argument;
                proc.StartInfo.UseShellExecute = true;
                proc.StartInfo.WorkingDirectory = Path.GetDirectoryName(proc.StartInfo.FileName);
                proc.Start();
            }
        }
        /// <summary>
        /// Apertura di un documento dal menu
        /// </summary>
        public static csiComponent openModel()
        {
            // Builds an open dialog for every registered model type. When a file is chosen, it
            // opens the file, adds it to the recent list and hooks handleCommand into the new
            // component. It returns the component, or null on cancel, on failure or when no model
            // types exist.
            string szFilter = "";
            string szExt = "";
            string dExt = "";
            string filename;

            if (csiTaskManager.modelName.Count == 0)
                return null;

            // Two registered types, names "A" and "B" with extensions "a" and "b", give the pairs
            // "File A|*.a|File B|*.b", the combined pattern "*.a;*.b" and default extension "a".
            // The first type's extension becomes the default.
            for (int i = 1; i <= csiTaskManager.modelName.Count; i++)
            {
                if (csiTaskManager.modelName[i - 1] == null)
                    continue;

                if (i > 1)
                    szFilter += "|";

                szFilter += "File " + csiTaskManager.modelName[i - 1];
                szFilter += "|*." + csiTaskManager.extension[i - 1];

                if (dExt.Equals(""))
                    dExt = csiTaskManager.extension[i-1];

                szExt += "*." + csiTaskManager.extension[i - 1];
                if(i<csiTaskManager.modelName.Count)
                    szExt += ";";
            }

            // The final filter puts "all models" with the combined pattern first, then one pair
            // per type, then all files, so the dialog opens on the combined entry.
            szFilter = "Tutti i modelli|" + szExt + "|" + szFilter + "|Tutti i file| *.*";

            OpenFileDialog f = new OpenFileDialog();
            f.Title = "Apri modello";
            f.FileName = "";
            f.DefaultExt = dExt;
            f.Filter = szFilter;
            if ((f.ShowDialog() != DialogResult.Cancel))
            {
                if (f.FileName != "")
                {
                    if (bTutor)
                        ShowTutor(mainForm, "open", false);

                    csiComponent component = null;
                    ((Form)csiTaskManager.mainForm).Cursor = Cursors.WaitCursor;
                    // Any exception while opening is swallowed and treated as a failed load; the
                    // wait cursor is reset in both cases.
                    try
                    {
                        component = csiTaskManager.OpenCsiComponent(mainForm, f.FileName, false, false);
                    }
                    catch
                    {
                    }

                    ((Form)csiTaskManager.mainForm).Cursor = Cursors.Default;

                    if (component != null)
                    {
                        MRUManager.mruManager.Add(f.FileName);
                        // The component's commands come back to handleCommand after opening.
                        component.handleCommand = new csiComponent.handleCommandFunction(handleCommand);
                        return component;
                    }
                    else
                    {
                        MessageBox.Show("Impossibile caricare il file. Modello errato o non supportato!");
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Chiude ed esce dall'applicazione memorizzando le impostazioni in uscita
        /// </summary>
        public static void onClosing(object sender, FormClosingEventArgs e)
        {
            // Runs while the main window closes. If any tree editor refuses through checkModified,
            // the close is cancelled before resources or settings are saved. Otherwise resources
            // are saved, the configuration is closed (an error is shown but does not stop the
            // close), and the recent-files manager is told last.
            if ((csiTaskManager.mainForm as Form).MdiChildren != null)
            {
                foreach (Form frm in (csiTaskManager.mainForm as Form).MdiChildren)
                    if (frm.GetType().Name == "frmTreeViewEditor")
                    {
                        if (!((frmTreeViewEditor)frm).checkModified())
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
            }
            if (csiTaskManager.cmpResources != null)
                csiTaskManager.cmpResources.Save();
            try
            {
                csiConfig.close();
            }
            catch (Exception err)
            {
                System.Windows.Forms.MessageBox.Show(err.Message, "Errore configurazione");
            }
            if (MRUManager.mruManager != null)
                MRUManager.mruManager.OnOwnerClosing(sender, e);
        }
        /// <summary>
        /// cambia la modalità del tutor
        /// </summary>
        /// <param name="mode"></param>
        public static void onChangeTutor(string mode)
        {
            // Maps the menu labels to tutor state: "Disattivato" turns it off, stopping sound and
            // hiding the window; "Testo" selects "Html" and stops any sound; "Audio" selects audio
            // and hides the window. Any other label changes nothing. Whenever the tutor is on
            // afterwards, the "start" page or sound is played.
            if (mode.Equals("Disattivato"))
            {
                bTutor = false;
                if (player != null)
                    player.Stop();
                frmTutor.Hide();
            }
            else if (mode.Equals("Testo"))
            {
                bTutor = true;
                TutorMode = "Html";
                if (player != null)
                    player.Stop();
            }
            else if (mode.Equals("Audio"))
            {
                bTutor = true;
                TutorMode = "Audio";
                frmTutor.Hide();
            }

            if (bTutor)
                ShowTutor(mainForm, "start", false);
        }
        /// <summary>
        /// Abilita le ocupo
        /// </summary>
        public static void enableMenuItem(string tag, csiMenu m, bool bValue)
        {
            // Only the csiMenu passed in is compared with the tag; its sub-items are not visited.
            // The linked control is updated only when it is a ToolStripMenuItem or a
            // ToolStripButton; any other link keeps its state, though bEnabled still changes.
            if (m.tag == tag)
            {
                m.bEnabled = bValue;
                if (m.link != null)
                {
                    if (m.link.GetType().Name.Equals("ToolStripMenuItem"))
                        ((ToolStripMenuItem)m.link).Enabled = bValue;
                    else if (m.link.GetType().Name.Equals("ToolStripButton"))
                        ((ToolStripButton)m.link).Enabled = bValue;
                }
            }
        }
        /// <summary>
        /// Applies the tag to the top-level items of the five main menus and bars; an item carrying
        /// the same tag in several of them is updated in each.
        /// </summary>
        public static void enableMenuItem(string tag, bool bValue)
        {
            foreach (csiMenu m in csiTaskManager.menu.mnuMain.items)
                enableMenuItem(tag, m, bValue);

            foreach (csiMenu m in csiTaskManager.menu.mnuMainView.items)
                enableMenuItem(tag, m, bValue);

            foreach (csiMenu m in csiTaskManager.menu.mnuMainService.items)
                enableMenuItem(tag, m, bValue);
            foreach (csiMenu m in csiTaskManager.menu.mnuMainHelp.items)
                enableMenuItem(tag, m, bValue);
            foreach (csiMenu m in csiTaskManager.menu.mainBarra.items)
                enableMenuItem(tag, m, bValue);
        }
        public static void enableMenuItems(string[] tags, bool bValue)
        {
            foreach (string tag in tags)
                enableMenuItem(tag, bValue);
        }
        /// <summary>
        /// Shows the component's message list modally; the dialog result is not passed on.
        /// </summary>
        public static void showMessageList(csiActionCommand ac)
        {
            frmMessageList f = new frmMessageList();
            f.component = ac.component;
            DialogResult res = f.ShowDialog();
        }
        /// <summary>
        /// Gestore dell'attività di un menu
        /// </summary>
        /// <param name="ac"></param>
        public static void handleMenu(csiActionCommand ac)
        {
            // Dispatches a menu or toolbar click by its tag. The active view is refreshed from the
            // active MDI child first; then the tag is tested in a fixed order: a '|' anywhere,
            // each prefix, then exact names in the switch. Most branches cast activeView with 'as'
            // to the form or interface they need, so they expect that kind of view to be active;
            // handleCommand's cmdHandle case turns any exception raised here into a message.
            string tag = "";
            csiComponent cmp0;
            string filename;

            // Only MDI children implementing IContainerEdsView update activeView; with any other
            // child active, the previous view stays.
            if (mainForm.ActiveMdiChild is IContainerEdsView)
                csiTaskManager.activeView = (mainForm.ActiveMdiChild as IContainerEdsView).getEdsView();

            // With no menu the tag stays "", which matches no prefix and no case.
            if (ac.menu != null)
                tag = ac.menu.tag;

            // Tool tags are recognised by a '|' anywhere in them and are passed whole to
            // executeTool before any prefix test.
            if (tag.Contains("|"))
                csiTaskManager.executeTool(csiTaskManager.mainForm, tag);
            else if (tag.StartsWith("Filter."))
            {
                // The list info record for the grid's class is found through its "objType" field.
                // When found, the grid's state is pulled into it, its filtro is replaced according
                // to the tag, and the record is pushed back before the grid refreshes.
                int ot_type = (csiTaskManager.activeView as frmDataGridEditor).ot_type;
                (csiTaskManager.activeView as frmDataGridEditor).objDataListInfo = (csiDataListInfo)ac.component.getObject((int)csi_ot_types.csi_ot_dlistinfo, "objType", ot_type.ToString());
                if ((csiTaskManager.activeView as frmDataGridEditor).objDataListInfo != null)
                {
                    //  setta il predicate default selezionato .. non dovrebbe avere più senso visto che poi sovrascrivo 
                    (csiTaskManager.activeView as frmDataGridEditor).setSelectionFilters();
                    (csiTaskManager.activeView as frmDataGridEditor).getData((csiObject)(csiTaskManager.activeView as frmDataGridEditor).objDataListInfo);
                    // Order matters: "Filter.GE" and "Filter.LE" are tested before "Filter.G" and
                    // "Filter.L", because StartsWith("Filter.G") also accepts "Filter.GE". An
                    // unknown Filter tag keeps the current filtro but still reloads the grid.
                    if (tag.StartsWith("Filter.Disable"))
                        (csiTaskManager.activeView as frmDataGridEditor).objDataListInfo.filtro = "";
                    else if (tag.StartsWith("Filter.E"))  // = stringa
                        (csiTaskManager.activeView as frmDataGridEditor).objDataListInfo.filtro = (csiTaskManager.activeView as frmDataGridEditor).popupFilterE;
                    else if (tag.StartsWith("Filter.GE"))  // >=
                        (csiTaskManager.activeView as frmDataGridEditor).objDataListInfo.filtro = (csiTaskManager.activeView as frmDataGridEditor).popupFilterUE;
                    else if (tag.StartsWith("Filter.LE"))  // <=
                        (csiTaskManager.activeView as frmDataGridEditor).objDataListInfo.filtro = (csiTaskManager.activeView as frmDataGridEditor).popupFilterLE;
                    else if (tag.StartsWith("Filter.L"))  // <
                        (csiTaskManager.activeView as frmDataGridEditor).objDataListInfo.filtro = (csiTaskManager.activeView as frmDataGridEditor).popupFilterL;
                    else if (tag.StartsWith("Filter.G"))   // >
                        (csiTaskManager.activeView as frmDataGridEditor).objDataListInfo.filtro = (csiTaskManager.activeView as frmDataGridEditor).popupFilterU;

                    (csiTaskManager.activeView as frmDataGridEditor).setData((csiTaskManager.activeView as frmDataGridEditor).objDataListInfo);
                    (csiTaskManager.activeView as frmDataGridEditor).RefreshView();
                }

            }
            else if (tag.StartsWith("ListAction."))
            {
                // Substring(11) drops "ListAction.", so "ListAction.Copy" runs "Copy". The grid's
                // selection is refreshed first, so the command acts on the rows currently chosen.
                string cmd = tag.Substring(11);
                (csiTaskManager.activeView as frmDataGridEditor).updateSelection();
                (csiTaskManager.activeView as frmDataGridEditor).execCommand(cmd);
            }
            else if (tag.StartsWith("EditAction."))
            {
                // Runs only when a data editor is the active view; otherwise the tag is ignored.
                string cmd = tag.Substring(11);
                if (csiTaskManager.activeView is frmDataEditor)
                    (csiTaskManager.activeView as frmDataEditor).execCommand(cmd);
            }
            else if (tag.StartsWith("DefaultTreeAction."))
            {
                // The command is the text after the 18-character "DefaultTreeAction." prefix,
                // matched against the captions of the default actions on the selected tree node.
                string _cmd = tag.Substring(18);
                csiDataNode node = (csiDataNode)((csiTaskManager.activeView as frmTreeViewEditor).csiTreeView.SelectedNode.Tag);
                if (node.defaultActions.Count > 0)
                {
                    csiActionDataNode acdef = node.defaultActions.Find(a => a.caption == _cmd);
                    // A default action without its own command goes to the component's
                    // ExecuteAction, with param3 followed by ".Documento". One that carries a
                    // command is switched directly.
                    if (acdef.ac == null)
                        ac.component.ExecuteAction( csiTaskManager.activeView, acdef.action, acdef.param1, acdef.param2, acdef.param3 + ".Documento");
                    else
                        ac.component.switchCommand(acdef.ac);
                }
            }
            else if (tag.StartsWith("Navigator."))
            {
                // The record-navigation tags act on the active data editor and do nothing when it
                // shows no object. onExit is then called on the object reference read before the
                // move.
                string action = tag.Substring(10);
                ac.csiObj = (csiTaskManager.activeView as frmDataEditor).csiObj;
                if (ac.csiObj != null)
                {
                    if (action == "First")
                        (csiTaskManager.activeView as frmDataEditor).goFirst();
                    else if (action == "Previous")
                        (csiTaskManager.activeView as frmDataEditor).goPrevious();
                    else if (action == "Next")
                        (csiTaskManager.activeView as frmDataEditor).goNext();
                    else if (action == "Last")
                        (csiTaskManager.activeView as frmDataEditor).goLast();

                    ac.csiObj.onExit();
                }
            }
            else if (tag.StartsWith("CadAction."))
            {
                // The CadAction, MapAction, CadCreate and MapCreate branches each strip a
                // 10-character prefix and pass the rest to the active CAD or GIS view.
                string action = tag.Substring(10);
                if (action != null && csiTaskManager.activeView != null)
                    (csiTaskManager.activeView as IEdsCADView).onAction(action);
            }
            else if (tag.StartsWith("MapAction."))
            {
                string action = tag.Substring(10);
                if (action != null && csiTaskManager.activeView != null)
                    (csiTaskManager.activeView as IEdsGISView).onAction(action);
            }
            else if (tag.StartsWith("Cad3D."))
            {
                // Substring(6) drops "Cad3D."; the rest is sent to the CAD view as a command name.
                string cmd = tag.Substring(6);
                if (csiTaskManager.activeView != null)
                    (csiTaskManager.activeView as IEdsCADView).onCadCommand(cmd);
            }
            else if (tag.StartsWith("CadCreate."))
            {
                string action = tag.Substring(10);
                if (action != null && csiTaskManager.activeView != null)
                    (csiTaskManager.activeView as IEdsCADView).onCreate(action);
            }
            else if (tag.StartsWith("MapCreate."))
            {
                string action = tag.Substring(10);
                if (action != null && csiTaskManager.activeView != null)
                    (csiTaskManager.activeView as IEdsGISView).onCreate(action);
            }
            else if (tag.StartsWith("CadSottovista."))
            {
                // The rest must split on '.' into exactly two parts. "CadSottovista.3.Top" calls
                // onViewModeCommand(3, "Top"), while a name with its own dot gives three parts and
                // is ignored. A non-numeric first part makes Convert.ToInt16 throw.
                string[] s = tag.Substring(14).Split(new char[] { '.' });

                if (csiTaskManager.activeView != null && s != null && s.Length == 2)
                    (csiTaskManager.activeView as IEdsCADView).onViewModeCommand(Convert.ToInt16(s[0]), s[1]);
            }
            else if (tag.StartsWith("CadViewList."))
            {
                // "CadViewList.12.Name" opens a list of class 12 with "Name" as the second
                // argument; the MapViewList branch below parses the same way.
                string[] s = tag.Substring(12).Split(new char[] { '.' });

                if (s != null && s.Length == 2)
                    csiActionCommand.ShowListEditor(ac.component, ac.sender, Convert.ToInt16(s[0]), s[1], false);
            }
            else if (tag.StartsWith("MapViewList."))
            {
                string[] s = tag.Substring(12).Split(new char[] { '.' });

                if (s != null && s.Length == 2)
                    csiActionCommand.ShowListEditor(ac.component, ac.sender, Convert.ToInt16(s[0]), s[1], false);
            }
            else if (tag.StartsWith("CadChangeDefault."))
            {
                // The number after the 17-character prefix becomes the class of a new action that
                // opens the default-object editor. "CadChangeDefault.25" targets class 25.
                csiActionCommand nac = new csiActionCommand(ac.component, ac.sender);
                nac.cmd = (int)csiTypeCommand.cmdOpenSelectionDefault;
                nac.ot_type = Convert.ToInt16(tag.Substring(17));
                ac.component.switchCommand(nac);
            }
            else if (tag.StartsWith("CadSelectionAction."))
            {
                // The 19-character prefix is stripped. On a CAD view any name becomes a child
                // action; the map branch below first maps "Remove" and "Edit" to erasing and
                // modifying the current selection.
                string action = tag.Substring(19);
                if (action != null && csiTaskManager.activeView != null)
                    (csiTaskManager.activeView as IEdsCADView).onChildAction(action);
            }
            else if (tag.StartsWith("MapSelectionAction."))
            {
                string action = tag.Substring(19);
                if (action != null && csiTaskManager.activeView != null)
                {
                    if (action == "Remove")
                        (csiTaskManager.activeView as IEdsGISView).onEraseCurrentSelection();
                    else if (action == "Edit")
                        (csiTaskManager.activeView as IEdsGISView).onModifyCurrentSelection();
                    else
                        (csiTaskManager.activeView as IEdsGISView).onChildAction(action);
                }
            }
            else if (tag.StartsWith("ListFilter."))
            {
                // The list view's main filter changes to the text after "ListFilter.", and the
                // main form's menu is told through "list.changefilter" with the same text and the
                // view.
                string action = tag.Substring(11);
                if (action != null && csiTaskManager.activeView != null)
                {
                    (csiTaskManager.activeView as IEdsListView).onChangeMainFilter(action);
                    ((csiTaskManager.mainForm as ICsiMenu)).updateMenu("list.changefilter", (object)action, (object)(csiTaskManager.activeView as IEdsListView));
                }
            }
            else if (tag.StartsWith("TreeAction."))
            {
                // Runs a command stored on the selected tree node, found by the text after
                // "TreeAction.".
                string cmd = tag.Substring(11);
                csiDataNode node = (csiDataNode)((csiTaskManager.activeView as frmTreeViewEditor).csiTreeView.SelectedNode.Tag);

                Dictionary<string, csiActionCommand> actions = node.commands;
                // TryGetValue writes into the ac parameter itself, so from here ac is the node's
                // stored command rather than the menu action that arrived. With no match, ac
                // becomes null and nothing runs.
                if (actions.TryGetValue(cmd, out ac))
                {
                    csiObject csiObjDefault=null;
                    // A command tied to a class targets that class's instance fetched with index
                    // 1; without one the command is dropped, and its ID becomes the action's
                    // objID.
                    if (ac.ot_type != 0)
                    {
                        csiObjDefault = ac.component.getObject(ac.ot_type, 1);
                        if (csiObjDefault == null)
                            return;

                        ac.objID = csiObjDefault.ID;
                    }

                    if (ac.bSend2obj)
                    {
                        /// comando eseguito su oggetto
                        if (csiObjDefault != null)
                        {
                            // The object's own command table is searched under the same name,
                            // replacing ac once more.
                            actions = csiObjDefault.getCommands();
                            actions.TryGetValue(cmd, out ac);
                            /// eseguo i check di base
                            csiCheck cRead = csiObjDefault.CheckAction(ac.cmd);
                            // CheckAction has three outcomes. Allowed runs the action between
                            // clearMessages and checkMessages, so its messages are collected under
                            // a "[file] tag" heading. A query asks yes or no with the status text
                            // and runs without that message bracket. Anything else shows the
                            // status as an error.
                            if (cRead.bResult)
                            {
                                ac.component.clearMessages();
                                csiObjDefault.ExecuteAction(csiTaskManager.activeView, ac.cmd, ac.param1, ac.param2, ac.param3);
                                ac.component.checkMessages("[" + ac.component.getActiveFileName(2) + "] " + tag);
                            }
                            else if (cRead.bQuery)
                            {
                                if (System.Windows.Forms.MessageBox.Show(cRead.status, tag, System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                                {
                                    csiObjDefault.ExecuteAction(csiTaskManager.activeView, ac.cmd, ac.param1, ac.param2, ac.param3);
                                }
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show("Impossibile eseguire il comando: " + cRead.status);
                            }
                        }
                    }
                    else
                    {
                        /// comando eseguito a livello di componente
                        if (ac.cmd < 1000)
                        {
                            // Component-level codes below 1000 go through switchCommand; codes
                            // from 1000 upwards go to ExecuteAction with zero parameters.
                            ac.component.switchCommand(ac);
                        }
                        else
                            ac.component.ExecuteAction(csiTaskManager.activeView, ac.cmd, 0, 0, "");
                    }
                }
            }
            else
            {
                switch (tag)
                {
                    // The Install.Dir cases open a folder by shell through
                    // csiActionCommand.ShellCommand.
                    case "Install.DirBlocks":
                        csiActionCommand.ShellCommand(ac.component, ac.sender, ac.component.getBlocksPath(), "", false);
                        break;
                    case "Install.DirTipologie":
                        csiActionCommand.ShellCommand(ac.component, ac.sender, ac.component.getTipologiesPath(), "", false);
                        break;
                    case "Install.DirMapImages":
                        csiActionCommand.ShellCommand(ac.component, ac.sender, ac.component.getMapImagesPath(), "", false);
                        break;
                    case "Install.DirExamples":
                        csiActionCommand.ShellCommand(ac.component, ac.sender, csiTaskManager.EdsDIR + "\\examples", "", false);
                        break;
                    case "Install.DirPrintTemplates":
                        csiActionCommand.ShellCommand(ac.component, ac.sender, ac.component.getOutputPath(), "", false);
                        break;
                    // These casts expect the component to be of the matching network or building
                    // type; 'as' gives null for any other.
                    case "ExportEpanet":
                        ((ac.component) as csiAcqNet).ExportToEpanet();
                        break;
                    case "ExportPressNet":
                        ((ac.component) as csiAcqNet).ExportToPressNet();
                        break;
                    case "ExportSWMM":
						csiActionCommand.exportSwmm(ac.component, ac.sender);
                        break;
                    case "ExportDefNet":
                        ((ac.component) as csiFgnNet).ExportToDefNet();
                        break;
                    case "ExportSQL":
                        // The script is written next to the document, with ".sql" appended to its
                        // full name. A failure shows the error and skips the success message.
                        string filenameSQL = ac.component.getActiveFileName() + ".sql";
                        try
                        {
                            ac.component.ExportSQL(File.CreateText(filenameSQL), true, true);
                        }
                        catch (Exception e)
                        {
                            System.Windows.Forms.MessageBox.Show("Impossibile eseguire l'esportazione: " + e.Message);
                            break;
                        }
                        System.Windows.Forms.MessageBox.Show("Esportazione eseguita con successo in: "+filenameSQL);
                        break;
                    // Path.ChangeExtension swaps the document's extension, so "C:\p\b.xyz" becomes
                    // "C:\p\b.mur", and the import case reads the same name.
                    case "ExportMUR":
                        (ac.component as csiEdiMod).ExportEdiMur(Path.ChangeExtension(ac.component.getActiveFileName(), "mur"));
                        break;
                    case "ImportMUR":
                        (ac.component as csiEdiMod).ImportEdiMur(Path.ChangeExtension(ac.component.getActiveFileName(), "mur"));
                        break;
                    // The static settings of frmNewModel are set before the form is built. A
                    // created component is added to the recent list by its file name.
                    case "NewModel":
                        frmNewModel.app = csiTaskManager.app;
                        frmNewModel.DomainsInfo = csiTaskManager.DomainsInfo;
                        frmNewModel f = new frmNewModel();
                        if (f.ShowDialog() == DialogResult.OK)
                        {
                            csiComponent cmp = csiTaskManager.NewCsiComponent(f.modelName);
                            if (cmp != null)
                                MRUManager.mruManager.Add(cmp.getActiveFileName());
                        }
                        break;
                    // openModel adds the file to the recent list and hooks the command handler
                    // itself; cmp0 just receives the component.
                    case "OpenModel":
                        cmp0 = openModel();
                        break;
                    case "Exit":
                        (csiTaskManager.mainForm as Form).Close();
                        break;
                    // Same lookup as showHelp: "$INSTALLDIR\help\index.html" becomes EdsDIR +
                    // "\help\index.html" before ShowHelp runs.
                    case "Help":
                        string help = csiTaskManager.getAppUrlHelp();
                        if (!help.Equals(""))
                        {
                            help = help.Replace("$INSTALLDIR", csiTaskManager.EdsDIR);
                            ShowHelp(csiTaskManager.mainForm, null, help);
                        }
                        else
                            MessageBox.Show("Impossibile mostrare l'help");
                        break;
                    // Opens the product address with the shell's default handler when one is set.
                    case "Site":
                        if (csiTaskManager.product.url != null && !csiTaskManager.product.url.Equals(""))
                            System.Diagnostics.Process.Start(csiTaskManager.product.url);
                        break;
                    // This about box also receives the current user, and the menu is told
                    // "info.close" after it closes.
                    case "Info":
                        frmAbout fAbout = new frmAbout();
                        fAbout.app = csiTaskManager.app;
                        fAbout.user = csiTaskManager.user;
                        fAbout.versionInfo = csiTaskManager.getVersionInfo();
                        fAbout.ShowDialog();
                        
                        (csiTaskManager.mainForm as ICsiMenu).updateMenu("info.close", null, null);
                        break;
                    case "Configure":
                        frmConfig config = new frmConfig();
                        config.ShowDialog();
                        break;
                    // The menu is refreshed with "options.close" only after OK.
                    case "Options":
                        frmOptions2 options = new frmOptions2();
                        if (options.ShowDialog() == DialogResult.OK)
                            (csiTaskManager.mainForm as ICsiMenu).updateMenu("options.close", null, null);
                        break;
                    // The shared open-file helper returns "" on cancel, which skips the viewer.
                    case "OpenImage":
                        filename = csiActionCommand.OpenFileDialog(csiTaskManager.last, csiTaskManager.mainForm, "Seleziona l'immagine", "File immagini|*.jpg;*.bmp;*.png", "");
                        if (filename != "")
                            ShowImage(csiTaskManager.mainForm, csiTaskManager.last, filename);
                        break;
                    case "OpenText":
                        filename = csiActionCommand.OpenFileDialog(csiTaskManager.last, csiTaskManager.mainForm, "Seleziona il file", "File di testo|*.txt;*.csv;*.dat;*.cmd|Tutti i files|*.*", "");
                        if (filename != "")
                            ShowImage(csiTaskManager.mainForm, csiTaskManager.last, filename);
                        break;
                    case "Publish":
                        frmPublish f1 = new frmPublish();
                        f1.ShowDialog();
                        break;
                    // Each archive case opens the named archive through openArchivio and shows it
                    // in a tree window with its own caption; a null archive shows nothing.
                    case "ArchivioComuni":
                        cmp0 = csiTaskManager.openArchivio("comuni");
                        if (cmp0 != null)
                            csiActionCommand.ShowTreeView(cmp0, csiTaskManager.mainForm, "Archivio Comuni");
                        break;
                    case "ArchivioTipi":
                        cmp0 = csiTaskManager.openArchivio("tipibase");
                        if (cmp0 != null)
                            csiActionCommand.ShowTreeView(cmp0, csiTaskManager.mainForm, "Archivio Tipi");
                        break;
                    case "ArchivioTipologie":
                        cmp0 = csiTaskManager.openArchivio("tipologie");
                        if (cmp0 != null)
                            csiActionCommand.ShowTreeView(cmp0, csiTaskManager.mainForm, "Archivio Tipologie");
                        break;
                    case "ArchivioAnagrafica":
                        cmp0 = csiTaskManager.openArchivio("anagrafica");
                        if (cmp0 != null)
                            csiActionCommand.ShowTreeView(cmp0, csiTaskManager.mainForm, "Archivio Anagrafica");
                        break;
                    case "ArchivioPrezzi":
                        cmp0 = csiTaskManager.openArchivio("prezzi");
                        if (cmp0 != null)
                            csiActionCommand.ShowTreeView(cmp0, csiTaskManager.mainForm, "Archivio Prezzi/Materiali");
                        break;

                    // The activation cases call the same methods as selectActivation, but without
                    // its calcNumDomini call afterwards.
                    case "SelectActivation":
                        selectActivation();
                        break;
                    case "Activate":
                        standardActivation();
                        break;
                    case "ActivateFree":
                        freeActivation();
                        break;
                    case "ActivateSub":
                        subscribeActivation();
                        break;
                    case "RemoveActivation":
                        removeActivation();
                        break;
                    case "MainHelp":
                        showHelp();
                        break;
                    // Cascade and horizontal tiling rearrange mainForm's MDI children.
                    case "Overlapped":
                        mainForm.LayoutMdi(MdiLayout.Cascade);
                        break;
                    case "Tiled":
                        mainForm.LayoutMdi(MdiLayout.TileHorizontal);
                        break;
                    // ac.menu.url names the component to open.
                    case "Component.open":
                        csiActionCommand.openComponent(ac.component, csiTaskManager.mainForm, ac.menu.url);
                        break;
                    case "IfcTool":
                        LaunchIfcService(csiTaskManager.cmpResources, "");  // lancia il modulo Ifc senza loggarsi
                        break;
                    // The GIS tool receives the active document's file name as its argument when a
                    // domain is active, and an empty argument otherwise.
                    case "GISTool":
                        if (csiTaskManager.activeDomain != null)
                            LaunchMAPService(csiTaskManager.cmpResources, csiTaskManager.activeDomain.getActiveFileName());
                        else
                            LaunchMAPService(csiTaskManager.cmpResources, "");
                        break;
                    case "CADTool":
                        LaunchCADService(csiTaskManager.cmpResources, "");
                        break;
                    case "EPANETTool":
                        StartEpanet("");
                        break;
                    case "SWMMTool":
                        StartSWMM("");
                        break;
                    case "Save":
                        ac.component.Save();
                        break;
                    // The save dialog starts on the current file name, with the filter "File|*"
                    // followed by getActiveFileName(4). The component saves under the new name
                    // only after OK with a non-empty name.
                    case "SaveAs":
                        string docName = "Documento";
                        string ext = ac.component.getActiveFileName(4);
                        if (docName.Equals("Libreria"))
                            docName = "Documento";
                        string filter = "File|*" + ext;

                        SaveFileDialog f2 = new SaveFileDialog();
                        f2.FileName = ac.component.getActiveFileName();
                        f2.DefaultExt = ext;
                        f2.Filter = filter;
                        if (f2.ShowDialog() == DialogResult.OK)
                            if (f2.FileName != "")
                                ac.component.Save(f2.FileName);
                        break;
                    case "OpenDefault":
                        csiActionCommand.openComponentDefault(ac.component, mainForm);
                        break;
                    case "SaveAsDefault":
                        csiActionCommand.saveComponentAsDefault(ac.component, mainForm);
                        break;
                    case "RefreshTree":
                        if (csiTaskManager.activeView != null)
                            csiTaskManager.activeView.RefreshView();
                        break;
                    case "List.New":
                        if (csiTaskManager.activeView is IEdsListView)
                            (csiTaskManager.activeView as IEdsListView).newElement();
                        break;
                    case "List.Remove":
                        if (csiTaskManager.activeView != null)
                            (csiTaskManager.activeView as IEdsListView).removeElement();
                        break;
                    // Reuses the incoming action, switched to the default-object editor for the
                    // active grid's class.
                    case "List.ChangeDefault":
                        ac.cmd = (int)csiTypeCommand.cmdOpenSelectionDefault;
                        ac.ot_type = (csiTaskManager.activeView as frmDataGridEditor).ot_type;
                        ac.switchCommand();
                        break;
                    // The incoming action becomes a cmdPrintList request for the grid's class and
                    // object and is sent back through switchCommand.
                    case "List.PrintPdf":
                        if (csiTaskManager.activeView != null)
                        {
                            IEdsListView iE = csiTaskManager.activeView as frmDataGridEditor;
                            if (iE != null)
                            {
                                ac.ot_type = iE.getObjType();
                                ac.csiObj = (csiTaskManager.activeView as frmDataGridEditor).csiObj;
                                ac.cmd = (int)csiTypeCommand.cmdPrintList;
                                ac.filter = iE.getFilter(0);   // filtri base e non di selezione
                                ac.order = iE.getOrder(0);
                                ac.switchCommand();
                            }
                        }
                        break;
                    // The document print uses mode 1 and, unlike the PDF case, puts no filter or
                    // order on the action.
                    case "List.PrintDoc":
                        if (csiTaskManager.activeView != null)
                        {
                            IEdsListView iE = csiTaskManager.activeView as frmDataGridEditor;
                            if (iE != null)
                            {
                                ac.mode = 1;
                                ac.ot_type = (csiTaskManager.activeView as frmDataGridEditor).ot_type;
                                ac.csiObj = (csiTaskManager.activeView as frmDataGridEditor).csiObj;
                                ac.cmd = (int)csiTypeCommand.cmdPrintList;
                                ac.switchCommand();
                            }
                        }
                        break;
                    case "List.Help":
                        ac.csiObj = (csiTaskManager.activeView as frmDataGridEditor).csiObj;
                        ac.component.showListHelp(ac.csiObj);
                        break;
                    case "Cad.Tema":
                        if (csiTaskManager.activeView != null)
                            (csiTaskManager.activeView as IEdsCADView).onTema();
                        break;
                    case "Cad.Stili":
                        if (csiTaskManager.activeView != null)
                            (csiTaskManager.activeView as IEdsCADView).changeTipologie();
                        break;
                    case "Cad.Layers":
                        if (csiTaskManager.activeView != null)
                            (csiTaskManager.activeView as IEdsCADView).setLayers();
                        break;
                    case "Cad.PointStyles":
                        if (csiTaskManager.activeView != null)
                            (csiTaskManager.activeView as IEdsCADView).setPointStyles();
                        break;
                    case "Cad.TextStyles":
                        if (csiTaskManager.activeView != null)
                            (csiTaskManager.activeView as IEdsCADView).setTextStyles();
                        break;
                    case "Cad.DimStyles":
                        if (csiTaskManager.activeView != null)
                            (csiTaskManager.activeView as IEdsCADView).setDimStyles();
                        break;
                    case "Cad.MultilineStyles":
                        if (csiTaskManager.activeView != null)
                            (csiTaskManager.activeView as IEdsCADView).setMLineStyles();
                        break;
                    case "Cad.FiltroColore":
                        if (csiTaskManager.activeView != null)
                            (csiTaskManager.activeView as IEdsCADView).startFilterColor();
                        break;
                    case "Cad.OSNAP":
                        if (csiTaskManager.activeView != null)
                            (csiTaskManager.activeView as IEdsCADView).setOSNAP();
                        break;
                    case "Cad.Position":
                        if (csiTaskManager.activeView != null)
                            (csiTaskManager.activeView as IEdsCADView).getPosition();
                        break;
                    case "Cad.Dist":
                        if (csiTaskManager.activeView != null)
                            (csiTaskManager.activeView as IEdsCADView).getDist();
                        break;
                    case "Cad.VdfCAD":
                        if (csiTaskManager.activeView != null)
                            (csiTaskManager.activeView as IEdsCADView).viewExternalEditor();
                        break;
                    case "Cad.Default":
                        if (csiTaskManager.activeView != null)
                            (csiTaskManager.activeView as IEdsCADView).viewDefaultEditor();
                        break;
                    case "Cad.First":
                        if (csiTaskManager.activeView != null)
                            (csiTaskManager.activeView as IEdsCADView).goFirst();
                        break;
                    case "Cad.Previous":
                        if (csiTaskManager.activeView != null)
                            (csiTaskManager.activeView as IEdsCADView).goPrevious();
                        break;
                    case "Cad.Next":
                        if (csiTaskManager.activeView != null)
                            (csiTaskManager.activeView as IEdsCADView).goNext();
                        break;
                    case "Cad.Last":
                        if (csiTaskManager.activeView != null)
                            (csiTaskManager.activeView as IEdsCADView).goLast();
                        break;

                    case "Cad.ToogleBackground":
                        if (csiTaskManager.activeView != null)
                            (csiTaskManager.activeView as IEdsCADView).toogleBackground();
                        break;

                    // All these tags share one path: Substring(4) strips "Cad.", so "Cad.Polyline"
                    // sends "Polyline" to the CAD view's command handler.
                    case "Cad.Area":
                    case "Cad.Line":
                    case "Cad.Arc":
                    case "Cad.Circle":
                    case "Cad.Polyline":
                    case "Cad.Ellipse":
                    case "Cad.Rect":
                    case "Cad.MPolyline":
                    case "Cad.Insert":
                    case "Cad.XRef":
                    case "Cad.Copy":
                    case "Cad.Move":
                    case "Cad.Mirror":
                    case "Cad.Array":
                    case "Cad.Divide":
                    case "Cad.Scale":
                    case "Cad.Explode":
                    case "Cad.Extend":
                    case "Cad.Break":
                    case "Cad.Image":
                    case "Cad.Text":
                    case "Cad.MText":
                    case "Cad.DimRotatedHor":
                    case "Cad.DimRotatedVert":
                    case "Cad.Undo":
                    case "Cad.Redo":
                    case "Cad.BringToFront":
                    case "Cad.SendToBack":
                    case "Cad.XLine":
                        if (csiTaskManager.activeView != null)
                        {
                            string cmd = tag.Substring(4);
                            (csiTaskManager.activeView as IEdsCADView).onCadCommand(cmd);
                        }
                        break;
                    // Erase also tells the menu to clear its selection state once the command has
                    // run.
                    case "Cad.Erase":
                        if (csiTaskManager.activeView != null)
                        {
                            string cmd = tag.Substring(4);
                            (csiTaskManager.activeView as IEdsCADView).onCadCommand(cmd);
                            (csiTaskManager.mainForm as ICsiMenu).updateMenu("cad.selection.clear", ac.component, csiTaskManager.activeView as IEdsCADView);
                        }
                        break;
                    // The Edit cases read the object from the active data editor.
                    case "Edit.Help":
                        if (csiTaskManager.activeView != null)
                        {
                            ac.csiObj = (csiTaskManager.activeView as frmDataEditor).csiObj;
                            csiTaskManager.showEditHelp(ac.csiObj);
                        }
                        break;
                    case "Edit.PrintPdf":
                        if (csiTaskManager.activeView != null)
                        {
                            ac.csiObj = (csiTaskManager.activeView as frmDataEditor).csiObj;
                            csiTaskManager.editPrint(ac.csiObj, 0);
                        }
                        break;
                    case "Edit.PrintDoc":
                        if (csiTaskManager.activeView != null)
                        {
                            ac.csiObj = (csiTaskManager.activeView as frmDataEditor).csiObj;
                            csiTaskManager.editPrint(ac.csiObj, 1);
                        }
                        break;
                    // Flips the extended-properties switch on the edit info record of the object's
                    // class, then reloads the editor so the change shows at once.
                    case "Edit.ToogleProps":
                        if (csiTaskManager.activeView != null)
                        {
                            ac.csiObj = (csiTaskManager.activeView as frmDataEditor).csiObj;
                            csiDataEditInfo obj = (csiDataEditInfo)ac.csiObj.component.getObject((int)csi_ot_types.csi_ot_deditinfo, "objType", ac.csiObj.csiType().ToString());
                            if (obj != null)
                            {
                                obj.ProprietàEstese = !obj.ProprietàEstese;
                                (csiTaskManager.activeView as frmDataEditor).SelectObject(true);
                            }
                        }
                        break;
                    // From here the CAD and Map cases test the interface with 'is', so a view of
                    // another kind ignores the tag.
                    case "Cad.ViewProperty":
                        if (csiTaskManager.activeView is IEdsCADView)
                            (csiTaskManager.activeView as IEdsCADView).viewObjectOption();
                        break;
                    case "Cad.SelectionProperty":
                        if (csiTaskManager.activeView is IEdsCADView)
                            (csiTaskManager.activeView as IEdsCADView).viewPropertyObject(false);
                        break;
                    case "Cad.DataExplorer":
                        if (csiTaskManager.activeView is IEdsCADView)
                            (csiTaskManager.activeView as IEdsCADView).onDataExplorer();
                        break;
                    case "Cad.SetBackground":
                        if (csiTaskManager.activeView is IEdsCADView)
                            (csiTaskManager.activeView as IEdsCADView).setBackground();
                        break;
                    case "Cad.SetupView":
                        if (csiTaskManager.activeView is IEdsCADView)
                            (csiTaskManager.activeView as IEdsCADView).changeCADOptions(0);
                        break;
                    case "Cad.Regen":
                        if (csiTaskManager.activeView is IEdsCADView)
                            (csiTaskManager.activeView as IEdsCADView).regen();
                        break;
                    // The five zoom tags differ only in the ZoomMode value passed.
                    case "Cad.ZoomW":
                        if (csiTaskManager.activeView is IEdsCADView)
                            (csiTaskManager.activeView as IEdsCADView).zoom(ZoomMode.zoomW);
                        break;
                    case "Cad.ZoomE":
                        if (csiTaskManager.activeView is IEdsCADView)
                            (csiTaskManager.activeView as IEdsCADView).zoom(ZoomMode.zoomE);
                        break;
                    case "Cad.ZoomIn":
                        if (csiTaskManager.activeView is IEdsCADView)
                            (csiTaskManager.activeView as IEdsCADView).zoom(ZoomMode.zoomIn);
                        break;
                    case "Cad.ZoomOut":
                        if (csiTaskManager.activeView is IEdsCADView)
                            (csiTaskManager.activeView as IEdsCADView).zoom(ZoomMode.zoomOut);
                        break;
                    case "Cad.ZoomP":
                        if (csiTaskManager.activeView is IEdsCADView)
                            (csiTaskManager.activeView as IEdsCADView).zoom(ZoomMode.zoomP);
                        break;
                    case "Cad.Pan":
                        if (csiTaskManager.activeView is IEdsCADView)
                            (csiTaskManager.activeView as IEdsCADView).pan();
                        break;
                    case "Cad.Print":
                        if (csiTaskManager.activeView is IEdsCADView)
                            (csiTaskManager.activeView as IEdsCADView).print();
                        break;
                    case "Cad.Export":
                        if (csiTaskManager.activeView is IEdsCADView)
                            (csiTaskManager.activeView as IEdsCADView).export();
                        break;
                    case "Map.ZoomC":
                        if (csiTaskManager.activeView is IEdsGISView)
                            (csiTaskManager.activeView as IEdsGISView).ZoomToContainer();
                        break;
                    case "Map.Regen":
                        if (csiTaskManager.activeView is IEdsGISView)
                            (csiTaskManager.activeView as IEdsGISView).regen();
                        break;
                    case "Map.ToogleC":
                        if (csiTaskManager.activeView is IEdsGISView)
                            (csiTaskManager.activeView as IEdsGISView).ToogleContainer();
                        break;
                    case "Map.ExportToGE":
                        if (csiTaskManager.activeView is IEdsGISView)
                            (csiTaskManager.activeView as IEdsGISView).ExportToGE();
                        break;
                    case "Map.SetToContainer":
                        if (csiTaskManager.activeView is IEdsGISView)
                            (csiTaskManager.activeView as IEdsGISView).SetToContainer();
                        break;
                    case "Map.ToogleTypeMap":
                        if (csiTaskManager.activeView is IEdsGISView)
                            (csiTaskManager.activeView as IEdsGISView).onChangeTypeMap();
                        break;

                    // The page path is the component's help path followed by ac.menu.url.
                    case "linkHelp":
                        ShowHtml(csiTaskManager.mainForm, ac.component, ac.component.getHelpPath() + ac.menu.url);
                        break;
                    case "OpenArchive":
                        break;
                    case "OpenFile":
                        break;
                    // The recent-files window opens only when the list has entries.
                    case "OpenRecently":
                        if (MRUManager.mruManager.mruList.Count > 0)
                        {
                            frmOpenRecently f3 = new frmOpenRecently();
                            f3.component = ac.component;
                            f3.ShowDialog();
                        }
                        break;
                    case "ToogleMDI":
                        if (csiTaskManager.activeView != null)
                            csiTaskManager.activeView.ToogleMDI();
                        break;
                    case "Cad.ToogleCmdLine":
                        if (csiTaskManager.activeView != null)
                            (csiTaskManager.activeView as IEdsCADView).toogleCommandLine();
                        break;
                    case "Cad.InsertView":
                        if (csiTaskManager.activeView != null)
                            (csiTaskManager.activeView as IEdsCADView).insertView();
                        break;
                    case "Cad.Save":
                        if (csiTaskManager.activeView != null)
                            (csiTaskManager.activeView as IEdsCADView).save();
                        break;
                    case "Cad.SaveAs":
                        if (csiTaskManager.activeView != null)
                            (csiTaskManager.activeView as IEdsCADView).saveAs();
                        break;
                    // Import and export take the class and object from the active grid before
                    // calling importData or exportData.
                    case "List.Import":
                        if (csiTaskManager.activeView is frmDataGridEditor)
                        {
                            ac.ot_type = (csiTaskManager.activeView as frmDataGridEditor).ot_type;
                            ac.csiObj = (csiTaskManager.activeView as frmDataGridEditor).csiObj;
                            importData(ac);
                        }
                        break;
                    case "List.Export":
                        if (csiTaskManager.activeView is frmDataGridEditor)
                        {
                            ac.ot_type = (csiTaskManager.activeView as frmDataGridEditor).ot_type;
                            ac.csiObj = (csiTaskManager.activeView as frmDataGridEditor).csiObj;
                            exportData(ac);
                        }
                        break;
                    // The grid's current settings are first written into its list info record with
                    // getData, and then that record itself is opened for editing.
                    case "List.Options":
                        if (csiTaskManager.activeView is frmDataGridEditor)
                        {
                            ac.ot_type = (csiTaskManager.activeView as frmDataGridEditor).ot_type;
                            ac.csiObj = (csiTaskManager.activeView as frmDataGridEditor).csiObj;
                            if (ac.csiObj != null)
                            {
                                csiDataListInfo objDataInfo = (csiDataListInfo)ac.component.getObject((int)csi_ot_types.csi_ot_dlistinfo, "objType", ac.csiObj.csiType().ToString());
                                if (objDataInfo != null)
                                {
                                    (csiTaskManager.activeView as frmDataGridEditor).getData(objDataInfo);
                                    ac.EditObject((int)csi_ot_types.csi_ot_dlistinfo, objDataInfo.ID, "", false);
                                }
                            }
                        }
                        break;
                    case "List.Search":
                        if (csiTaskManager.activeView is frmDataGridEditor)
                            (csiTaskManager.activeView as frmDataGridEditor).search();
                        break;
                    case "List.Up":
                        if (csiTaskManager.activeView is frmDataGridEditor)
                            (csiTaskManager.activeView as frmDataGridEditor).logicUp();
                        break;
                    case "List.Down":
                        if (csiTaskManager.activeView != null)
                            (csiTaskManager.activeView as frmDataGridEditor).logicDown();
                        break;
                    // Excel and IFC export run on the action's component with mode 0 and the task
                    // manager's main form.
                    case "ExportXls":
                        csiActionCommand.exportExcel(ac.component, csiTaskManager.mainForm, 0);
                        break;
					case "ExportIfc":
						csiActionCommand.exportIfc(ac.component, csiTaskManager.mainForm, 0);
						break;
				}
            }
        }
        /// <summary>
        /// Processa un comando di menu
        /// <remarks>viene richiamata da formMain. Dispaccia il comando al
        /// componente richiesto</remarks>
        /// </summary>
        /// <param name="action">Comando da eseguire</param>
        public static Dictionary<string, string> handleCommand(csiActionCommand action)
        {
            // Returns results, which each case leaves null, replaces or fills. Keys depend on the
            // command: "Query", "Flag", "filename", "coeff", "DataSheet", "Tipo", "stringa" and
            // others.
            string ext;

            csiObject obj = null;
            // Reset first, so every command starts without an answer; a command whose helper
            // writes nothing, or whose dialog is cancelled, returns null.
            results = null;
            lastAction = action;
            ///
            /// gestione di un pre-comando
            ///
            if (action.ot_type != 0)
            {
                // When the action names a class, its prototype may veto it: checkActionCommand
                // returning null ends the command at once with results still null. Otherwise the
                // original action goes on to the switch, and obj keeps the prototype for later
                // cases.
                obj = action.component.getObject(action.ot_type);
                if (!Object.Equals(obj, null))
                {
                    csiActionCommand retAction = obj.checkActionCommand(action);
                    if (Object.Equals(retAction, null))
                        return results;
                }
            }
            ///
            /// lettura comandi
            ///
            switch (action.cmd)
            {
                // Runs action 99 on the object found by ID; nothing happens when none is found.
                case (int)csiTypeCommand.cmdInitComponent:
                    obj = action.component.getObject(action.ot_type, "ID", action.objID.ToString());
                    if (!Object.Equals(obj, null))
                        obj.ExecuteAction(action.sender, 99, 0, 0, "");
                    break;
                // Opened or created components come back through action.component.newComponent,
                // not through results.
                case (int)csiTypeCommand.cmdOpenModel:
                    action.component.newComponent = csiTaskManager.OpenCsiComponent(action.sender, action.filename, true, true);
                    break;
                case (int)csiTypeCommand.cmdNewModelAppGestionali:
                    action.component.newComponent = createNewModel(false);
                    break;
                case (int)csiTypeCommand.cmdNewModelSIDA:
                    action.component.newComponent = createNewModel(true);
                    break;
                case (int)csiTypeCommand.cmdNewArchivio:
                    action.component.newComponent = createComponent(csiTaskManager.getArchivioPath(action.title), true, action.title);
                    break;
                case (int)csiTypeCommand.cmdOpenFromFile:
                    action.component.newComponent = csiTaskManager.OpenCsiComponent(mainForm, action.filename, false, false);
                    break;
                case (int)csiTypeCommand.cmdOpenFromDefault:
                    // The default model is the module path, "models\default" and the model
                    // extension; a ".abc" extension gives ...\models\default.abc. cmdSaveAsDefault
                    // writes to the same path.
                    string filename = action.component.getModulePath() + @"models\default" + action.component.getModelExt();
                    if (File.Exists(filename))
                        action.component.newComponent = csiTaskManager.OpenCsiComponent(mainForm, filename, false, false);
                    break;
                // Overwrites the module's default model with the active document, and its
                // ".default" file when the document has one. Any copy failure is swallowed, so the
                // caller gets no sign of it.
                case (int)csiTypeCommand.cmdSaveAsDefault:
                    try
                    {
                        string filenameName = action.component.getActiveFileName();
                        string dfilename = action.component.getModulePath() + @"models\default" + action.component.getModelExt();
                        File.Copy(filenameName, dfilename, true);

                        filenameName += ".default";
                        dfilename += ".default";

                        if (File.Exists(filenameName))
                            File.Copy(filenameName, dfilename, true);
                    }
                    catch
                    {
                    }
                    break;
                // Class 0 means the user is asked: the typed object name is mapped to a class by
                // getCsiTypeByName. An empty or cancelled answer leaves 0, and no list opens
                // unless the class is positive.
                case (int)csiTypeCommand.cmdOpenSectionList:
                    if (action.ot_type == 0)
                    {
                        string otnm = csiActionCommand.getInputString(action.component, action.sender, "Nome oggetto", "");
                        if (!Equals(otnm, null) && !otnm.Equals(""))
                            action.ot_type = action.component.getCsiTypeByName(otnm);
                    }
                    if (action.ot_type > 0)
                        ShowListEditor(action);
                    break;
                case (int)csiTypeCommand.cmdReadTreeSectionList:
                    ShowTreeView(action);
                    break;
                // The form's bExit flag becomes "DataSheet" = "1" or "0".
                case (int)csiTypeCommand.cmdReadTable:
                    if (ShowDataSheet(action))
                    {
                        results = new Dictionary<string, string>();
                        results.Add("DataSheet", "1");
                    }
                    else
                    {
                        results = new Dictionary<string, string>();
                        results.Add("DataSheet", "0");
                    }
                    break;
                case (int)csiTypeCommand.cmdOpenSectionInTree:
                    if (action.ot_type > 0)
                        ShowTreeViewObject(action);
                    break;
                // sender must be the csiObject whose linked objects are listed, and the filter
                // becomes LINK='<its link>': a link of L7 gives LINK='L7'.
                case (int)csiTypeCommand.cmdOpenSectionLink:
                    if (action.ot_type > 0)
                    {
                        obj = (csiObject)action.sender;
                        action.filter = "LINK='" + obj.getLink() + "'";
                        ShowListEditor(action);
                    }
                    break;
                // Lists objects whose property named in action.text equals the sender's link name,
                // so text "Parent" with link name "N1" gives Parent='N1'. The sender also becomes
                // the component's current object.
                case (int)csiTypeCommand.cmdOpenSectionProperty:
                    if (action.ot_type > 0 && !action.text.Equals(""))
                    {
                        obj = (csiObject)action.sender;
                        action.filter = action.text + "='" + obj.getLinkName() + "'";
                        if (action.component != null)
                            action.component.setCurrentObject(obj);
                        ShowListEditor(action);
                    }
                    break;
                // Lists only objects flagged as selected, through the fixed filter selected=True.
                case (int)csiTypeCommand.cmdOpenSectionSelections:
                    if (action.ot_type > 0)
                    {
                        obj = (csiObject)action.sender;
                        action.filter = "selected=True";
                        ShowListEditor(action);
                    }
                    break;
                // Picking lists run only for a positive class; results then carries "Archivio" as
                // set by SelectByListEditor.
                case (int)csiTypeCommand.cmdGetSectionList:
                    if (action.ot_type > 0)
                        SelectByListEditor(action.sender, action.component, action.title,
                            action.ot_type, action.filter, action.actionDraw, action.bRO,
                            action.cmpArchivio, action.bForceNew);
                    break;
                case (int)csiTypeCommand.cmdOpenSelection:
                    ShowDataEditor(action);
                    break;
                case (int)csiTypeCommand.cmdOpenSlowSelection:
                    if (action.ot_type > 0)
                    {
                        // For this class, objID picks the entry: positive by "ID", negative by
                        // getObject with its absolute value, and zero by getObject with 1. The
                        // object carrying the same name is then opened instead, with its class and
                        // ID written into the action.
                        if (action.ot_type == (int)csi_ot_types.csi_ot_regsandbox)
                        {
                            csiObject obj1 = null;
                            if (action.objID > 0)
                                obj1 = action.component.getObject(action.ot_type, "ID", action.objID.ToString());
                            else if (action.objID < 0)
                                obj1 = action.component.getObject(action.ot_type, Math.Abs(action.objID));
                            else
                                obj1 = action.component.getObject(action.ot_type, 1);

                            if (obj1 != null)
                            {
                                csiObject obj2 = csiObjectLink.getCsiObjectByName(action.component, obj1.getName());
                                if (obj2 != null)
                                {
                                    action.ot_type = obj2.csiType();
                                    action.objID = obj2.ID;
                                }
                            }
                        }
                        // Opens through the overload that clears bForceNew and bRO on the action.
                        ShowDataEditor(action, false, false);
                    }
                    break;
                // The editor is opened for the sender's link, so sender must be a csiObject.
                case (int)csiTypeCommand.cmdOpenSelectionByLink:
                    string lnk = ((csiObject)action.sender).getLink();
                    action.link = lnk;
                    ShowDataEditor(action);
                    break;
                case (int)csiTypeCommand.cmdView:
                    ShowDataEditor(action);
                    break;
                case (int)csiTypeCommand.cmdNew:
                    // obj still holds the prototype fetched in the pre-command check, so the class
                    // decides whether its own creation path replaces the editor.
                    if (!Object.Equals(obj, null) && obj.isAlternativeNew())
                        obj.onAlternativeNewObject();
                    else
                    {
                        action.bForceNew = true;
                        ShowDataEditor(action);
                    }
                    break;
                // Same choice as cmdNew, but through the overload that sets bForceNew and clears
                // bRO.
                case (int)csiTypeCommand.cmdNewNoEdit:
                    if (!Object.Equals(obj, null) && obj.isAlternativeNew())
                        obj.onAlternativeNewObject();
                    else
                        ShowDataEditor(action, true, false);
                    break;
                case (int)csiTypeCommand.cmdOpenSelectionDefault:
                    ShowDataEditorDefaultObject(action.sender, action.component, action.ot_type);
                    break;
                case (int)csiTypeCommand.cmdOpenDocument:
                    ShowDocumentEditor(action.component, action.filename, action.bWait);
                    break;
                case (int)csiTypeCommand.cmdOpenInternalTextDocument:
                    ShowInternalTextEditor(action.component, action.filename);
                    break;
                case (int)csiTypeCommand.cmdOpenSezIdrEditor:
                    ShowSezIdrEditor(action.component);
                    break;
                case (int)csiTypeCommand.cmdOpenWizard:
                    ShowWizard(action);
                    break;
                case (int)csiTypeCommand.cmdOpenDocumentTemplate:
                    ShowSelectTemplate(action);
                    break;
                // param3 holds the command line; results ends with "ReturnCode" = "1".
                case (int)csiTypeCommand.cmdOpenShellProgram:
                    ShellCommand(action.component, action.filename, action.param3, action.bWait);
                    break;
                case (int)csiTypeCommand.cmdLaunchIfcQueryService:
                    LaunchIfcService(action.component, action.title);
                    break;
                case (int)csiTypeCommand.cmdLaunchIfcQueryClient:
                    break;
                // bTutor is tested here and again inside ShowTutor.
                case (int)csiTypeCommand.cmdTutorShow:
                    if (bTutor)
                        ShowTutor(action.sender, action.filename, action.bModal);
                    break;
                case (int)csiTypeCommand.cmdTutorHide:
                    HideTutor(action.sender);
                    break;
                case (int)csiTypeCommand.cmdOpenHtml:
                    ShowHtml(action.sender, action.component, action.filename);
                    break;
                case (int)csiTypeCommand.cmdHelpCommand:
                    ShowHtml(action.sender, action.component, action.filename);
                    break;
                case (int)csiTypeCommand.cmdHelpAbout:
                    ShowAbout(action.sender, action.component);
                    break;
                case (int)csiTypeCommand.cmdHelpLicense:
                    ShowHelpCommand(action.sender, action.component, action.csiObj, action.text);
                    break;
                case (int)csiTypeCommand.cmdOpenScadenza:
                    break;
                case (int)csiTypeCommand.cmdViewChart:
                    ShowChartEditor(action.sender, action.component, action.ot_type, action.objID, action.title);
                    break;
                case (int)csiTypeCommand.cmdMakeFormHelp:
                    ShowForm(action.component, action.filename, action.title);
                    break;
                case (int)csiTypeCommand.cmdOpenTextEditor:
                    TextEditor(action);
                    break;
                case (int)csiTypeCommand.cmdOpenSezIdrEditorLink:
                    SezIdrEditor(action);
                    break;
                // When the dialog gives a result and a property name is set, the typed text is
                // written into that property of the object with this ID. A setVar failure is
                // ignored, and the text stays in results under "stringa".
                case (int)csiTypeCommand.cmdPutString:
                    if (GetInputString(action))
                    {
                        if (!action.propertyName.Equals(""))
                        {
                            csiObject o1 = action.component.getObject(action.ot_type, "ID", action.objID.ToString());
                            if (!Object.Equals(o1, null) && !Object.Equals(results, null))
                            {
                                string tt = "";
                                if (results.TryGetValue("stringa", out tt))
                                {
                                    try
                                    {
                                        o1.setVar(action.propertyName, tt);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                    }
                    break;
                // action.width is converted to int; an empty list leaves results null here.
                case (int)csiTypeCommand.cmdPutList:
                    GetInputList(action.component, action.title, action.list, action.text,
                        Convert.ToInt32(action.width));
                    break;
                case (int)csiTypeCommand.cmdPutLatLon:
                    GetInputLatLon(action);
                    break;
                case (int)csiTypeCommand.cmdPutNumero:
                    GetInputNumber(action.component, action.title, action.range, action.text,
                        Convert.ToInt32(action.width));
                    break;
                // Same write-back as cmdPutString, reading the value under "data".
                case (int)csiTypeCommand.cmdPutData:
                    if (GetInputDate(action))
                    {
                        if (!action.propertyName.Equals(""))
                        {
                            csiObject o1 = action.component.getObject(action.ot_type, "ID", action.objID.ToString());
                            if (!Object.Equals(o1, null) && !Object.Equals(results, null))
                            {
                                string tt = "";
                                if (results.TryGetValue("data", out tt))
                                {
                                    try
                                    {
                                        o1.setVar(action.propertyName, tt);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                    }
                    break;
                case (int)csiTypeCommand.cmdPutDate:
                    GetInputDateRange(action.component, action.title);
                    break;
                // Uses the fixed caption "Traslazione"; results holds "X" and "Y" on OK.
                case (int)csiTypeCommand.cmdPutRifPoint:
                    GetRifInfo(action.component, "Traslazione");
                    break;
                case (int)csiTypeCommand.cmdOpenSelectionBySelection:
                    ShowDataEditorViewSelection(action.sender, action.component, action.title);
                    break;
                case (int)csiTypeCommand.cmdOpenSelectionBySelectionModify:
                    ShowDataEditorModifySelection(action.sender, action.component, action.title);
                    break;
                case (int)csiTypeCommand.cmdOpenMsgInPecked:
                    ShowWarnings(action.sender, action.component,
                        action.title, action.msglist);
                    break;
                case (int)csiTypeCommand.cmdOpenLinkList:
                    ShowLinkList(action.sender, action.component, action.title, action.msglist);
                    break;
                case (int)csiTypeCommand.cmdClipboardClear:
                    edsClipboard.clearClipboard();
                    break;
                case (int)csiTypeCommand.cmdClipboardCopy:
                    edsClipboard.copyObjectToClipboard(action.component, action.ot_type, action.objID);
                    break;
                case (int)csiTypeCommand.cmdClipboardPaste:
                    edsClipboard.pasteObjectFromClipboard(action.component, action.ot_type);
                    break;
                case (int)csiTypeCommand.cmdClipboardPasteMemid:
                    edsClipboard.pasteFormatFromClipboard(action.component, action.ot_type, action.objID);
                    break;
                case (int)csiTypeCommand.cmdMessageError:
                    MessageBox.Show(action.title, "Errore");
                    break;
                case (int)csiTypeCommand.cmdOpenCoordEditor:
                    ShowCoordsEditor(action.sender, action.component, action.ot_type, action.objID
                        , action.scala, action.scala2, action.text);
                    break;
                case (int)csiTypeCommand.cmdOpenEditorShape:
                    if (action.ot_type > 0 && action.objID > 0)
                        ShowShapeEditor(action.sender, action.component, action.ot_type, action.objID, action.view);
                    break;
                case (int)csiTypeCommand.cmdPrint:
                    PrintObject(action.sender, action.component, action.ot_type, action.objID, action.mode);
                    break;
                case (int)csiTypeCommand.cmdPrintList:
                    PrintObjectList(action.sender, action.component, action.ot_type, action.filter, action.mode);
                    break;
                // An empty action.name falls back to the fixed caption "Informazioni"; the query
                // cases below do the same.
                case (int)csiTypeCommand.cmdMessageInfo:
                    if (action.name.Equals(""))
                        MessageBox.Show(action.title, "Informazioni");
                    else
                        MessageBox.Show(action.title, action.name);
                    break;
                // Shows the limit message with the product information in a modal window.
                case (int)csiTypeCommand.cmdMessageWarning:
                    frmMessageLimit fm = new frmMessageLimit();
                    fm.product = csiTaskManager.product;
                    fm.msg = action.title;
                    fm.ShowDialog();
                    break;
                // results is created before asking, so this command always returns "Query": "1"
                // for Yes and "0" for No.
                case (int)csiTypeCommand.cmdMessageQuery:
                    results = new Dictionary<string, string>();
                    DialogResult r = DialogResult.Yes;
                    if (action.name.Equals(""))
                        r = MessageBox.Show(action.title, "Informazioni",
                            MessageBoxButtons.YesNo);
                    else
                        r = MessageBox.Show(action.title, action.name,
                            MessageBoxButtons.YesNo);

                    if (results != null && r == DialogResult.Yes)
                        results.Add("Query", "1");
                    else if (results != null && r == DialogResult.No)
                        results.Add("Query", "0");
                    break;
                // Three answers map to "yes", "no" and "cancel"; closing the box counts as Cancel.
                case (int)csiTypeCommand.cmdMessageQueryCancel:
                    results = new Dictionary<string, string>();
                    DialogResult rr = DialogResult.Yes;
                    if (action.name.Equals(""))
                        rr = MessageBox.Show(action.title, "Informazioni",
                            MessageBoxButtons.YesNoCancel);
                    else
                        rr = MessageBox.Show(action.title, action.name,
                            MessageBoxButtons.YesNoCancel);

                    if (results != null && rr == DialogResult.Yes)
                        results.Add("Query", "yes");
                    else if (results != null && rr == DialogResult.No)
                        results.Add("Query", "no");
                    else if (results != null && rr == DialogResult.Cancel)
                        results.Add("Query", "cancel");
                    break;
                case (int)csiTypeCommand.cmdOpenEditorParameters:
                    if (action.ot_type > 0 && action.objID > 0)
                        ShowParametersEditor(action.sender, action.component, action.title, action.ot_type, action.objID);
                    break;
                case (int)csiTypeCommand.cmdOpenEditorSubTipologie:
                    ShowSubTipologieEditor(action.sender, action.component, action.title, action.ot_type, action.objID);
                    break;
                case (int)csiTypeCommand.cmdEditTipologia:
                    EditTipologia(action.sender, action.component, action.ot_type, action.objID);
                    break;
                case (int)csiTypeCommand.cmdProcessCommand:
                    ExecuteProcess(action);
                    break;
                case (int)csiTypeCommand.cmdProcessLoad:
                    LoadProcess(action.sender, action.component, action.title, action.lp, action.doc);
                    break;
                case (int)csiTypeCommand.cmdProcessCommandI:
                    ExecuteProcessI(action.sender, action.component, action.title, action.epI, action.param1);
                    break;
                // ep2I wins over ep2S. ep2OI is checked separately, so when it is set together
                // with one of the others, two calculation windows open.
                case (int)csiTypeCommand.cmdProcessCommandI2:
                    if (!Object.Equals(action.ep2I, null))
                        CalculateProcess(action.sender, action.component, action.title, action.ep2I, action.param1);
                    else if (!Object.Equals(action.ep2S, null))
                        CalculateProcess(action.sender, action.component, action.title, action.ep2S, action.param3);
                    if (!Object.Equals(action.ep2OI, null))
                        CalculateProcess(action.sender, action.component, action.title, action.ep2OI, action.csiObj, action.param1);
                    break;
                // Runs the refresh delegate for the action's link and CAD view.
                case (int)csiTypeCommand.cmdCalcRefresh:
                    CalculateProcess(action.sender, action.component, action.title, action.epRefresh, action.link, action.cadView);
                    break;
                case (int)csiTypeCommand.cmdProcessSimulPlayer:
                    SimulPlayer(action.sender, action.component, action.title);
                    break;
                case (int)csiTypeCommand.cmdProcessSimulGraph:
                    SimulGraph(action.sender, action.component, action.title);
                    break;
                case (int)csiTypeCommand.cmdProcessCommandS:
                    ExecuteProcessS(action.sender, action.component, action.title, action.epS, action.param3);
                    break;
                case (int)csiTypeCommand.cmdProcessCommandSS:
                    ExecuteProcessSS(action.sender, action.component, action.title, action.epSS, action.param3);
                    break;
                case (int)csiTypeCommand.cmdProcessCommandIS:
                    ExecuteProcessIS(action.sender, action.component, action.title, action.epIS, action.param1, action.param3);
                    break;
                // Lets queued window messages, such as paints, be processed, and returns with
                // results null.
                case (int)csiTypeCommand.cmdWaitMsg:
                    Application.DoEvents();
                    break;
                case (int)csiTypeCommand.cmdProcessPrint:
                    PrintProcess(action.sender, action.component, action.title, action.filename, action.pd, action.printmode);
                    break;
                case (int)csiTypeCommand.cmdSelectOtTypeID:
                    action.component.SelectObjectInViews(action.ot_type, action.objID);
                    break;
                // sender must be a group. Each element's link is collected into the selection
                // "l1", which is then shown in a mode-1 editor.
                case (int)csiTypeCommand.cmdSelectOtTypeSelectedList:
                    IGroup grp = (IGroup)action.sender;
                    List<string> lkList = new List<string>();
                    csiObjectInSelection[] objInSelList = grp.getElements();
                    // A group without elements ends the command with null.
                    if (objInSelList == null) return null;
                    for (int i = 1; i <= objInSelList.Length; i++)
                        lkList.Add(objInSelList[i - 1].getLink());
                    action.component.addSelection("l1", lkList);
                    ShowDataEditorViewSection(grp, action.component, "l1");
                    break;
                case (int)csiTypeCommand.cmdOpenImage:
                    ShowImage(action.sender, action.component, action.filename);
                    break;
				case (int)csiTypeCommand.cmdOpenMedia: {
					ShowMedia(action.sender, action.component, action.url);
					break;
				}
				case (int)csiTypeCommand.cmdCopyChildreen:
                    CopyChildreen(action.sender, action.component, action.ot_type, action.objID);
                    break;
                case (int)csiTypeCommand.cmdGraphObject:
                    NewGraphObject(action.view as IEdsCADView, action.component, action.ot_type, (csiObject)action.sender, action.action);
                    break;
                case (int)csiTypeCommand.cmdGraphObjectAlias:
                    NewGraphObjectAlias(action.view as IEdsCADView, action.component, action.ot_type, (csiObject)action.sender, action.action);
                    break;
                case (int)csiTypeCommand.cmdNewEdiMod:
                    NewEdiMod(action.view as IEdsCADView, action.component, action.filter);
                    break;
                case (int)csiTypeCommand.cmdNewBuildMod:
                    NewBuildMod(action.view as IEdsCADView, action.component, action.filter);
                    break;
                case (int)csiTypeCommand.cmdNewAcqNet:
                    NewAcqNet(action.view as IEdsCADView, action.component, action.filter);
                    break;
                case (int)csiTypeCommand.cmdNewFgnNet:
                    NewFgnNet(action.view as IEdsCADView, action.component, action.filter);
                    break;
                case (int)csiTypeCommand.cmdOpenEditorSendMail:
                    ShowSendMail(action.sender, action.component, "selected");
                    break;
                case (int)csiTypeCommand.cmdOpenEditorObjectOptions:
                    ShowObjectOptions(action.sender, action.component, action.ot_type, action.objID);
                    break;
                // results holds "Tipo": the chosen class, or the first entry of the list on
                // cancel.
                case (int)csiTypeCommand.cmdSelectOtType:
                    results = new Dictionary<string, string>();
                    results.Add("Tipo", SelectType(action));
                    break;
                case (int)csiTypeCommand.cmdViewModelComponent:
                    ShowModelEditor(action);
                    break;
                case (int)csiTypeCommand.cmdOpenWebPage:
                    ShowWebPage(action.sender, action.component, action.title, action.filename);
                    break;
                // A positive index queries the flag by number. Text starting with '$' queries one
                // of the named flags for the model's extension, and an unknown '$' name stays
                // false. Any other text is looked up as a flag name. Without an app the answer is
                // false. "Flag" is always "1" or "0".
                case (int)csiTypeCommand.cmdQueryFlag:
                    bool bFlag = false;
                    results = new Dictionary<string, string>();

                    if (!Object.Equals(csiTaskManager.app, null))
                    {
                        if (action.index > 0)
                            bFlag = csiTaskManager.app.getFlag(action.index);
                        else if (action.text[0] == '$')
                        {
                            if (action.text.Equals("$AdvancedImportCAD"))
                                bFlag = csiTaskManager.app.getFlagAdvancedImportCAD(action.component.getModelExt());
                            else if (action.text.Equals("$AdvancedExportCAD"))
                                bFlag = csiTaskManager.app.getFlagAdvancedExportCAD(action.component.getModelExt());
                            else if (action.text.Equals("$ExportAdvancedComputo"))
                                bFlag = csiTaskManager.app.getFlagAdvancedComputo(action.component.getModelExt());
                            else if (action.text.Equals("$ImportGIS"))
                                bFlag = csiTaskManager.app.getFlagImportGIS(action.component.getModelExt());
                            else if (action.text.Equals("$ExportGIS"))
                                bFlag = csiTaskManager.app.getFlagExportGIS(action.component.getModelExt());
                            else if (action.text.Equals("$ImportExcel"))
                                bFlag = csiTaskManager.app.getFlagImportExcel(action.component.getModelExt());
                            else if (action.text.Equals("$ExportExcel"))
                                bFlag = csiTaskManager.app.getFlagExportExcel(action.component.getModelExt());
                            else if (action.text.Equals("$DTM"))
                                bFlag = csiTaskManager.app.getFlagDTM(action.component.getModelExt());
                        }
                        else
                            bFlag = csiTaskManager.app.getFlag(action.text);
                    }
                    if (bFlag)
                        results.Add("Flag", "1");
                    else
                        results.Add("Flag", "0");
                    break;
                case (int)csiTypeCommand.cmdOpenDataExplorer:
                    ShowDataExplorer(action.sender, action.component, action.title);
                    break;
                case (int)csiTypeCommand.cmdGetOpenFileDialog:
                    System.Windows.Forms.OpenFileDialog opFile = new System.Windows.Forms.OpenFileDialog();
                    opFile.Title = action.title;
                    opFile.Filter = action.filter;
                    // With Multiselect the files come back as "filename1", "filename2" and so on
                    // in dialog order; a single selection comes back as "filename". Cancel leaves
                    // results null.
                    opFile.Multiselect = action.bMultipleAction;
                    opFile.InitialDirectory = action.url;

                    if (opFile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        results = new System.Collections.Generic.Dictionary<string, string>();
                        if (!action.bMultipleAction)
                            results.Add("filename", opFile.FileName);
                        else
                        {
                            if (opFile.FileNames != null && opFile.FileNames.Length > 0)
                            {
                                for (int i = 1; i <= opFile.FileNames.Length; i++)
                                    results.Add("filename" + i.ToString(), opFile.FileNames[i-1]);
                            }
                            else
                                results.Add("filename", opFile.FileName);
                        }
                    }
                    break;
                // Only OK gives "filename"; cancel leaves results null.
                case (int)csiTypeCommand.cmdGetSaveFileDialog:
                    System.Windows.Forms.SaveFileDialog opSFile = new System.Windows.Forms.SaveFileDialog();
                    opSFile.Title = action.title;
                    opSFile.Filter = action.filter;
                    if (opSFile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        results = new System.Collections.Generic.Dictionary<string, string>();
                        results.Add("filename", opSFile.FileName);
                    }
                    break;
                case (int)csiTypeCommand.cmdGetTimePattern:
                    results = new Dictionary<string, string>();
                    frmTimePattern frmT= new frmTimePattern();

                    // The pattern comes as "[a;b;c]": brackets are stripped and values split on
                    // ';', e.g. "[1;0.5]" fills coeff[0]=1, coeff[1]=0.5; a new pattern's empty
                    // text fills none. More values than coeff holds would overflow the array.
                    string coeff = action.param3.Replace("[","");
                    coeff = coeff.Replace("]","");
                    string[] coeffList = coeff.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    if(coeffList!=null)
                    {
                        for (int i = 1; i <= coeffList.Length; i++)
                            frmT.coeff[i - 1] = Convert.ToDouble(coeffList[i - 1]);
                    }

                    // On OK every coefficient is written with "0.##", so 1, 0.5 and 0.333 give
                    // "[1;0.5;0.33]". Parsing and formatting both use the current culture.
                    if (frmT != null)
                        if(frmT.ShowDialog() == DialogResult.OK)
                    {
                        coeff = "";
                        for (int i = 1; i <= frmT.coeff.Length; i++)
                        {
                            coeff+= frmT.coeff[i - 1].ToString("0.##");
                            if (i != frmT.coeff.Length)
                                coeff += ";";
                        }
                        coeff = "[" + coeff + "]";
                        if(results==null)
                            results = new Dictionary<string, string>();

                        if (results != null)
                            results.Add("coeff", coeff);
                    }
                    else
                    {
                        // On cancel the text stored is the one with brackets already stripped, so
                        // "[1;0.5]" comes back as "1;0.5".
                        if (results == null)
                            results = new Dictionary<string, string>();

                        if (results != null)
                            results.Add("coeff", coeff);
                    }
                    break;
                case (int)csiTypeCommand.CmdGetManualSelect:
                    results = new Dictionary<string, string>();
                    frmTimeSeries frmS = new frmTimeSeries();

                    // The series comes and goes as "[time;value;time;value...]"; Annulla gives it back unchanged.
                    frmS.serie = action.param3.Replace("[", "").Replace("]", "").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    if (frmS.ShowDialog() == DialogResult.OK)
                        results.Add("coeff", "[" + string.Join(";", frmS.serie) + "]");
                    else
                        results.Add("coeff", action.param3);
                    break;

                // Sets one default property value of a class through csiActionCommand, using the
                // name and value carried by the action.
                case (int)csiTypeCommand.cmdSetDefaultProperty:
                    csiActionCommand.SetDefaultObjectProperty(action.component, action.sender, action.ot_type,
                        action.propertyName, action.propertyValue);
                    break;
                case (int)csiTypeCommand.cmdGetAppVersion:
                    GetAppVersion(action.component, action.mode);
                    break;
                    case (int)csiTypeCommand.cmdGetAppInfo:
                    GetAppInfo(action.component);
                    break;
                case (int)csiTypeCommand.cmdGetAppUrl:
                    GetAppUrl(action.component);
                    break;
                // Makes the action's component the active domain; nothing is shown.
                case (int)csiTypeCommand.cmdSetActiveDomain:
                    csiTaskManager.activeDomain = action.component;
                    break;
                case (int)csiTypeCommand.cmdGroupsManager:
                    ShowGroupsManager(action);
                    break;
                // Sets only the editor unit shared by all local-coordinate editors; no window
                // opens.
                case (int)csiTypeCommand.cmdSetDefaultUDML:
                    frmLocalCoordsEditor.uEdit = action.udml;
                    break;
                case (int)csiTypeCommand.cmdAutoSaveModel:
                    break;
                case (int)csiTypeCommand.cmdSelectColor:
                    ShowColorDialog(action);
                    break;
                case (int)csiTypeCommand.cmdSelectExpression:
                    ShowExpressionEditor(action);
                    break;
                case (int)csiTypeCommand.cmdOpenLocalCoordEditor:
                    ShowLocalCoordsEditor(action);
                    break;
                case (int)csiTypeCommand.cmdShowIncludeObjectsEditor:
                    ShowIncludeObjectsEditor(action);
                    break;
                case (int)csiTypeCommand.cmdShowSelectObjectsEditor:
                    ShowSelectObjectsEditor(action);
                    break;
                // Both options work on the CAD view held in csiCadInfo.cadView, not on activeView;
                // options 1 and 2 pick the dialog.
                case (int)csiTypeCommand.cmdOpenCAD_ChildSpaceView:
                    if (csiCadInfo.cadView != null)
                        csiCadInfo.cadView.changeCADOptions(1);
                    break;
                case (int)csiTypeCommand.cmdOpenCAD_ViewOptionsDlg:
                    if (csiCadInfo.cadView != null)
                        csiCadInfo.cadView.changeCADOptions(2);
                    break;
                case (int)csiTypeCommand.cmdBridge2Xls:
                    // Substring(1) drops the first character of the model extension, so ".abc"
                    // gives the operation "abc2xls". The bridge is started without waiting.
                    ext = action.component.getModelExt().Substring(1);
                    cmdBridge(action, ext + "2xls", true, false);
                    break;
                case (int)csiTypeCommand.cmdBridge2Ifc:
                    ext = action.component.getModelExt().Substring(1);
                    cmdBridge(action, ext + "2ifc", true, false);
                    break;
                // The import runs the bridge in output mode and waits for it, then reloads the
                // component under a wait cursor so the imported data appears.
                case (int)csiTypeCommand.cmdXls2Doc:
                    System.Windows.Forms.MessageBox.Show("Impostare il file excel, selezionare i fogli e premere sul pulsante importa");
                    ext = action.component.getModelExt().Substring(1);
                    cmdBridge(action, "xls2" + ext, false, true);
                    ((System.Windows.Forms.Form)(csiTaskManager.mainForm)).Cursor = System.Windows.Forms.Cursors.WaitCursor;
                    action.component.Reload();
                    ((System.Windows.Forms.Form)(csiTaskManager.mainForm)).Cursor = System.Windows.Forms.Cursors.Default;
                    System.Windows.Forms.MessageBox.Show("Importazione eseguita");
                    break;
                // Any exception from the menu dispatcher, including a cast that gave null, becomes
                // a message instead of leaving handleCommand.
                case (int)csiTypeCommand.cmdHandle:
                    try
                    {
                        handleMenu(action);
                    }
                    catch(Exception e)
                    {
                        csiActionCommand.ShowMessage(action.component, action.sender, "Impossibile eseguire il comando: "+e.Message);
                    }
                    break;
                case (int)csiTypeCommand.cmdUpdateRegister:
                    updateRegister();
                    break;
                case (int)csiTypeCommand.cmdCheckAuthenticate:
                    checkAuthenticate();
                    break;
                case (int)csiTypeCommand.cmdMakeSections:
                    DlgMakeSections(action.component, action);
                break;
                // appRequest starts the program behind StartEpanet with action.filename as its
                // argument.
                case (int)csiTypeCommand.appRequest:
                    StartEpanet(action.filename);
                    break;
                case (int)csiTypeCommand.cmdSWMM:
                    StartSWMM(action.filename);
                    break;
                case (int)csiTypeCommand.cmdViewMessages:
                    showMessageList(action);
                    break;
                default:
                    break;
            }
            // The same results reference that the helpers filled is returned; a later command
            // overwrites it.
            return results;
        }
    }
}
