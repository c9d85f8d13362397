using System;
using System.IO;
using selbeZa;
using Xunit;

// csiTaskManager keeps the installation and the open models in static fields: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
    /// <summary>
    /// A fresh installation folder for one test: etc\, modules\ and shared\ copied from 006_EvnoVo, as the build lays them
    /// out beside bin\, with csiTaskManager pointed at it and the program's application class set, as Program.Main does.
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

        public static string Create()
        {
            string dir = Path.Combine(Path.GetTempPath(), "evnovo-" + Guid.NewGuid().ToString("N"));
            foreach (string sub in new[] { "etc", "modules", "shared" })
                Copy(Path.Combine(Root, "006_EvnoVo", sub), Path.Combine(dir, sub));
            Directory.CreateDirectory(Path.Combine(dir, "bin"));
            csiTaskManager.EdsDIR = dir;
            csiTaskManager.EdsSharedDIR = dir;
            csiTaskManager.app = new appEvnoVoIdraulica();
            return dir;
        }

        static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
            foreach (string d in Directory.GetDirectories(from)) Copy(d, Path.Combine(to, Path.GetFileName(d)));
        }
    }
}
