using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using selbeZa;
using Xunit;

// csiTaskManager keeps the installation and the open models in static fields: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
    /// <summary>
    /// A fresh installation folder for one test: etc\, modules\, shared\ and examples\ copied from 006_EvnoVo, as the build lays them
    /// out beside bin\, with csiTaskManager pointed at it and the program's application class set (EvnoVo Idraulica unless
    /// another is given), as Program.Main does.
    /// </summary>
    static class TestInstall
    {
        public static string Root
        {
            get
            {
                DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (d != null && !File.Exists(Path.Combine(d.FullName, "EvnoVo.sln"))) d = d.Parent;
                return d.FullName;
            }
        }

        public static string Create(csiApp app = null)
        {
            string dir = Path.Combine(Path.GetTempPath(), "evnovo-" + Guid.NewGuid().ToString("N"));
            foreach (string sub in new[] { "etc", "modules", "shared", "examples" })
                Copy(Path.Combine(Root, "006_EvnoVo", sub), Path.Combine(dir, sub));
            Directory.CreateDirectory(Path.Combine(dir, "bin"));
            csiTaskManager.EdsDIR = dir;
            csiTaskManager.EdsSharedDIR = dir;
            csiTaskManager.app = app ?? new appEvnoVoIdraulica();
            return dir;
        }

        /// <summary>
        /// The main window on a fresh installation, started as Program.Main starts it: the command managers, then frmMain
        /// shown (no licence: hibernated).
        /// </summary>
        public static EvnoVo.frmMain StartMain(csiApp app = null)
        {
            Create(app);
            csiTaskManager.handleCommand = new csiComponent.handleCommandFunction(melnoMex.edsCommandManager.handleCommand);
            csiTaskManager.handleCommandCAD = new csiComponent.handleCommandFunction(lorveTro.edsCommandManager.handleCommand);
            csiTaskManager.handleCommandGIS = new csiComponent.handleCommandFunction(braleLix.edsCommandManager.handleCommand);
            csiTaskManager.handleCommandBridge = new csiComponent.handleCommandFunction(brineLix.edsCommandManager.handleCommand);
            EvnoVo.frmMain f = new EvnoVo.frmMain();
            f.Show();
            Application.DoEvents();
            return f;
        }

        // closes the main window with its models left unsaved and takes the command managers off, as before StartMain;
        // the Application.Exit that the closing posts is taken here, not by the next test's dialog
        public static void Stop(EvnoVo.frmMain main)
        {
            foreach (csiComponent d in csiTaskManager.Domains) d.setModified(false);
            main.Close();
            csiTaskManager.handleCommand = null;
            csiTaskManager.handleCommandCAD = null;
            csiTaskManager.handleCommandGIS = null;
            csiTaskManager.handleCommandBridge = null;
            Application.DoEvents();
        }

        /// <summary>
        /// Runs send while a timer hands each modal dialog that shows meanwhile to onDialog, once, as a user answering it (a
        /// failure there closes the dialog and is thrown once send is done); the types of the dialogs shown.
        /// </summary>
        public static List<Type> Drive(Action send, Action<Form> onDialog)
        {
            var seen = new List<Form>();
            Exception error = null;
            Timer t = new Timer();
            t.Interval = 100;
            t.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                    if (f.Modal && f.Visible && !seen.Contains(f)) { seen.Add(f); Form d = f; f.BeginInvoke((Action)(() => { try { onDialog(d); } catch (Exception x) { error = error ?? x; d.Close(); } })); }
            };
            t.Start();
            try { send(); } finally { t.Stop(); }
            if (error != null) throw error;
            return seen.Select(f => f.GetType()).ToList();
        }

        // the button of the main window's ribbon tab with that text
        public static RibbonButton Button(EvnoVo.frmMain main, string tab, string text)
        {
            return main.Controls.OfType<Ribbon>().Single().Tabs.First(t => t.Text == tab).Panels.SelectMany(p => p.Items).OfType<RibbonButton>().First(b => b.Text == text);
        }

        // what a mouse click on the button raises
        public static void Click(RibbonButton b)
        {
            typeof(RibbonButton).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(b, null);
            Application.DoEvents();
        }

        // the property grid's row of the property, at every depth
        public static GridItem Row(Control f, string name)
        {
            GridItem root = All(f).OfType<PropertyGrid>().Single().SelectedGridItem;
            while (root.Parent != null) root = root.Parent;
            Func<GridItem, IEnumerable<GridItem>> all = null;
            all = i => new[] { i }.Concat(i.GridItems.Cast<GridItem>().SelectMany(all));
            return all(root).First(i => i.PropertyDescriptor != null && i.PropertyDescriptor.Name == name);
        }

        // the controls of c, at every depth
        public static IEnumerable<Control> All(Control c)
        {
            foreach (Control x in c.Controls) { yield return x; foreach (Control y in All(x)) yield return y; }
        }

        static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
            foreach (string d in Directory.GetDirectories(from)) Copy(d, Path.Combine(to, Path.GetFileName(d)));
        }
    }
}
