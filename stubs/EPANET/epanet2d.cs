// Stand-in for the external EPANET solver, run as `epanet2d <inp> <rpt> <out>` by csiRPRete.run,
// csiAcqNet.simulate and csiIrrNet.simulate. It reads the .inp with the program's own reader
// (EPANET.import) and solves each report period with the program's own network solver (AcqNet):
// reservoirs and tanks (at their initial level) are fixed-head nodes, junctions draw their base
// demand times the demand pattern's multiplier for the period, pipes carry the headloss formula of
// [OPTIONS] (H-W, D-W, C-M), pumps their head curve, valves are open pipes of their diameter. No
// tank filling, controls, rules, emitters or water quality. It writes a text report (.rpt; an
// "Input Error nnn: text" or "System Error nnn: text" line when the network cannot be solved, and
// then no .out) and the binary results (.out) in the layout EPANET.loadOutput reads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using selbeZa;

namespace epanet2d
{
    // The program starts the solver as edsPath + "\\EPANET\\epanet2d.exe"; under Mono the backslashes hide the exe's
    // folder from the assembly loader, so selbeZa is looked up beside the exe before Program uses it.
    static class Start
    {
        static int Main(string[] args)
        {
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                string f = Path.Combine(Path.GetDirectoryName(typeof(Start).Assembly.Location.Replace('\\', '/')), new System.Reflection.AssemblyName(e.Name).Name + ".dll");
                return File.Exists(f) ? System.Reflection.Assembly.LoadFrom(f) : null;
            };
            return run(args);
        }

        // a method of its own, so that Program (whose fields are selbeZa types) is laid out after the handler is set
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static int run(string[] args) { return Program.Run(args); }
    }

    class Program
    {
        static EPANET ep;
        static List<string> nodes = new List<string>(), links = new List<string>();
        static Dictionary<string, double> elev = new Dictionary<string, double>();

        public static int Run(string[] args)
        {
            if (args.Length < 3) { Console.WriteLine("epanet2d <input> <report> <output>"); return 1; }
            System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            string[] lines = File.ReadAllLines(args[0]);
            ep = new EPANET();
            ep.import(lines);
            Dictionary<string, string> times = section(lines, "TIMES");
            double dur = hours(times, "Duration", 0), rstep = hours(times, "Report Timestep", 1), rstart = hours(times, "Report Start", 0);
            double pstep = hours(times, "Pattern Timestep", 1), pstart = hours(times, "Pattern Start", 0);
            if (rstep <= 0) rstep = 1;
            int nper = dur <= 0 ? 1 : (int)Math.Floor((dur - rstart) / rstep + 1e-9) + 1;

            string[] units = { "CFS", "GPM", "MGD", "IMGD", "AFD", "LPS", "LPM", "MLD", "CMH", "CMD", "CMS" };
            double[] lps = { 28.3168, 0.063090, 43.8126, 52.6168, 14.2764, 1, 1 / 60.0, 11.5741, 1 / 3.6, 1 / 86.4, 1000 };
            // An unknown or missing UNITS option picks index 0, CFS, whereas EPANET defaults to
            // GPM.
            int fu = Math.Max(0, Array.IndexOf(units, (ep.options.UNITS ?? "").ToUpper()));
            bool si = fu >= 5;
            double kL = si ? 1 : 0.3048, kD = si ? 1 : 25.4, kQ = lps[fu]; // to m, mm, l/s
            string hl = (ep.options.HEAD_LOSS ?? "H-W").ToUpper();

            foreach (EPANET.Junction j in ep.junctions) { nodes.Add(j.ID); elev[j.ID] = j.Elevation; }
            foreach (EPANET.Reservoir r in ep.reservoirs) { nodes.Add(r.ID); elev[r.ID] = r.Head; }
            foreach (EPANET.Tank t in ep.tanks) { nodes.Add(t.ID); elev[t.ID] = t.Elevation; }
            foreach (EPANET.Pipe p in ep.pipes) links.Add(p.ID);
            foreach (EPANET.Pump p in ep.pumps) links.Add(p.ID);
            foreach (EPANET.Valve v in ep.valves) links.Add(v.ID);

            List<string> rpt = new List<string> { "  EPANET - stand-in (AcqNet solver)", "  Input file: " + args[0], "" };
            float[][] nres = new float[nper][], lres = new float[nper][];
            int[] from = new int[links.Count], to = new int[links.Count], type = new int[links.Count];
            for (int p = 0; p < nper; p++)
            {
                double t = rstart + p * rstep;
                AcqNet n = new AcqNet(false);
                n.Formula = hl.StartsWith("D") ? 0 : hl.StartsWith("C") ? 1 : 2;
                Dictionary<string, int> num = new Dictionary<string, int>();
                for (int i = 0; i < nodes.Count; i++)
                {
                    string id = nodes[i];
                    EPANET.Junction j = ep.junctions.FirstOrDefault(k => k.ID == id);
                    EPANET.Tank tk = ep.tanks.FirstOrDefault(k => k.ID == id);
                    if (j != null)
                        num[id] = n.addNodoQ(10 * i, 0, 0, j.BaseDemand * mult(j.DemandPattern, t, pstep, pstart) * ep.options.DEMAND_MULTIPLIER * kQ, 0.01, id);
                    else
                        num[id] = n.addNodoH(10 * i, 0, 0, (tk != null ? tk.Elevation + tk.InitLevel : elev[id]) * kL, 0.01, id);
                }
                string err = null;
                for (int i = 0; i < links.Count && err == null; i++)
                {
                    EPANET.Pipe pp = ep.pipes.FirstOrDefault(k => k.ID == links[i]);
                    EPANET.Pump pu = ep.pumps.FirstOrDefault(k => k.ID == links[i]);
                    EPANET.Valve va = ep.valves.FirstOrDefault(k => k.ID == links[i]);
                    string n1 = pp != null ? pp.Node1 : pu != null ? pu.Node1 : va.Node1, n2 = pp != null ? pp.Node2 : pu != null ? pu.Node2 : va.Node2;
                    if (!num.ContainsKey(n1) || !num.ContainsKey(n2)) { err = "Input Error 203: undefined node in link " + links[i]; break; }
                    from[i] = nodes.IndexOf(n1) + 1; to[i] = nodes.IndexOf(n2) + 1;
                    // No pipe status from the input is consulted, so a pipe marked CLOSED or CV
                    // still carries flow both ways here, unlike EPANET.
                    if (pp != null)
                    {
                        type[i] = 1;
                        if (pp.Length <= 0 || pp.Diameter <= 0 || pp.Roughness <= 0) { err = "Input Error 211: illegal link property in pipe " + pp.ID; break; }
                        // roughness as AcqNet takes it: Hazen-Williams converted as csiAcqNet does, Darcy in m, Manning as 1/n
                        double rug = n.Formula == 2 ? 10.675 * Math.Pow(pp.Roughness, -1.852) : n.Formula == 0 ? pp.Roughness * (si ? 1 : 0.3048) / 1000 : 1 / pp.Roughness;
                        int tr = n.addTratto(num[n1], num[n2], pp.Length * kL, pp.Diameter * kD / 1000, 0, rug, 0, pp.ID);
                        n.Tratti[tr - 1].coeff_a = 1.852; // Hazen-Williams exponents, as csiAcqNet sets them
                        n.Tratti[tr - 1].coeff_b = -4.871;
                    }
                    else if (pu != null)
                    {
                        type[i] = 2;
                        List<point2D> c = ep.curves.Where(k => k.ID == pu.Head).Select(k => new point2D(k.X * kQ, k.Y * kL)).ToList();
                        // A pump is accepted only with a head curve; EPANET also takes a POWER
                        // pump, which gets error 226 here.
                        if (c.Count == 0) { err = "Input Error 226: no head curve supplied for pump " + pu.ID; break; }
                        int tr = n.addTratto(num[n1], num[n2], 1, 1, 0, 0, 0, pu.ID);
                        n.setPompa(tr, 0, c.ToArray());
                    }
                    else
                    {
                        type[i] = 3;
                        int tr = n.addTratto(num[n1], num[n2], 1, va.Diameter * kD / 1000, 0, n.Formula == 2 ? 10.675 * Math.Pow(130, -1.852) : n.Formula == 0 ? 0.0001 : 100, 0, va.ID);
                        n.Tratti[tr - 1].coeff_a = 1.852;
                        n.Tratti[tr - 1].coeff_b = -4.871;
                    }
                }
                if (err == null)
                {
                    try { n.Calculate(); }
                    catch (Exception e) { err = "System Error 110: cannot solve network hydraulic equations (" + e.Message.Replace(':', ' ') + ")"; }
                }
                if (err != null)
                {
                    rpt.Add("  " + err);
                    File.WriteAllLines(args[1], rpt);
                    Console.WriteLine(err);
                    return 1;
                }
                // node results: demand, head, pressure, quality; link results: flow, velocity, headloss per 1000, quality, status, setting, reaction, friction
                nres[p] = new float[4 * nodes.Count];
                lres[p] = new float[8 * links.Count];
                for (int i = 0; i < nodes.Count; i++)
                {
                    AcqNet.TNodo nd = n.findNodo(num[nodes[i]]);
                    double q = nd.tipo == 2 ? nd.Q : 0;
                    if (nd.tipo == 1) // fixed head: what flows in less what flows out
                        foreach (AcqNet.TTratto tr in n.Tratti) q += (tr.num2 == nd.num ? 1 : tr.num1 == nd.num ? -1 : 0) * tr.Q * 1000;
                    nres[p][i] = (float)(q / kQ);
                    nres[p][nodes.Count + i] = (float)(nd.H / kL);
                    nres[p][2 * nodes.Count + i] = (float)((nd.H / kL - elev[nodes[i]]) * (si ? 1 : 0.4333));
                }
                for (int i = 0; i < links.Count; i++)
                {
                    AcqNet.TTratto tr = n.findTrattoByLinkName(links[i]);
                    int L = links.Count;
                    lres[p][i] = (float)(n.getTrattoQ(tr.num) / kQ);
                    lres[p][L + i] = (float)(n.getTrattoV(tr.num) / kL);
                    lres[p][2 * L + i] = (float)(type[i] == 1 ? Math.Abs(tr.dY) / tr.L * 1000 : Math.Abs(tr.dY) / kL);
                    // Status is always written as open, and quality, reaction rate and friction
                    // factor stay zero, whereas EPANET writes the computed values.
                    lres[p][4 * L + i] = 3; // open
                    lres[p][5 * L + i] = (float)(type[i] == 1 ? ep.pipes.First(k => k.ID == links[i]).Roughness : 1);
                }
            }
            rpt.Add("  Node Results (last period):");
            for (int i = 0; i < nodes.Count; i++)
                rpt.Add(string.Format(CultureInfo.InvariantCulture, "  {0,-16} {1,10:0.00} {2,10:0.00} {3,10:0.00}", nodes[i], nres[nper - 1][i], nres[nper - 1][nodes.Count + i], nres[nper - 1][2 * nodes.Count + i]));
            rpt.Add("  Link Results (last period):");
            for (int i = 0; i < links.Count; i++)
                rpt.Add(string.Format(CultureInfo.InvariantCulture, "  {0,-16} {1,10:0.00} {2,10:0.00} {3,10:0.00}", links[i], lres[nper - 1][i], lres[nper - 1][links.Count + i], lres[nper - 1][2 * links.Count + i]));
            File.WriteAllLines(args[1], rpt);
            write(args[2], args[0], args[1], fu, nper, (int)(rstart * 3600), (int)(rstep * 3600), (int)(dur * 3600), from, to, type, nres, lres);
            Console.WriteLine("epanet2d stand-in: " + nodes.Count + " nodes, " + links.Count + " links, " + nper + " periods");
            return 0;
        }

        static Dictionary<string, string> section(string[] lines, string name)
        {
            Dictionary<string, string> d = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            bool inside = false;
            foreach (string l in lines)
            {
                string s = l.Split(';')[0].Trim();
                if (s.StartsWith("[")) { inside = s.Equals("[" + name + "]", StringComparison.OrdinalIgnoreCase); continue; }
                // Only the text after the last tab is taken as the value, so a key and value
                // separated by spaces are not read; EPANET accepts spaces as well.
                int i = s.LastIndexOfAny(new[] { '\t' });
                if (inside && i > 0) d[s.Substring(0, i).Trim()] = s.Substring(i + 1).Trim();
            }
            return d;
        }

        static double hours(Dictionary<string, string> d, string key, double def)
        {
            string v;
            if (!d.TryGetValue(key, out v)) return def;
            // Only the number before the first space counts and any unit word is ignored, so "30
            // MIN" becomes 30 hours here, while EPANET honours units such as SEC, MIN and DAYS.
            string[] p = v.Split(' ')[0].Split(':');
            double h = 0;
            for (int i = 0; i < p.Length; i++) h += double.Parse(p[i], CultureInfo.InvariantCulture) / Math.Pow(60, i);
            return h;
        }

        // the pattern's multiplier at hour t (1 without a pattern)
        static double mult(string id, double t, double pstep, double pstart)
        {
            if (string.IsNullOrEmpty(id)) id = ep.options.PATTERN;
            List<double> f = new List<double>();
            foreach (EPANET.Pattern p in ep.patterns.Where(k => k.ID == id)) f.AddRange(new[] { p.C1, p.C2, p.C3, p.C4, p.C5, p.C6 });
            if (f.Count == 0 || pstep <= 0) return 1;
            return f[(int)Math.Floor((t + pstart) / pstep) % f.Count];
        }

        static void text(BinaryWriter w, string s, int n)
        {
            char[] c = new char[n];
            for (int i = 0; i < n && i < (s ?? "").Length; i++) c[i] = s[i];
            w.Write(Encoding.ASCII.GetBytes(c));
        }

        static void write(string file, string inp, string rpt, int fu, int nper, int rstart, int rstep, int dur, int[] from, int[] to, int[] type, float[][] nres, float[][] lres)
        {
            const int magic = 516114521;
            using (BinaryWriter w = new BinaryWriter(File.Create(file)))
            {
                int nt = ep.reservoirs.Count + ep.tanks.Count;
                foreach (int v in new[] { magic, 20012, nodes.Count, nt, links.Count, ep.pumps.Count, ep.valves.Count, 0, nper, fu, fu >= 5 ? 2 : 0, 0, rstart, rstep, dur }) w.Write(v);
                text(w, ep.title, 80); text(w, "", 80); text(w, "", 80); text(w, inp, 260); text(w, rpt, 260); text(w, "", 32); text(w, "", 32);
                foreach (string s in nodes) text(w, s, 32);
                foreach (string s in links) text(w, s, 32);
                foreach (int[] a in new[] { from, to, type }) foreach (int v in a) w.Write(v);
                for (int i = 0; i < nt; i++) w.Write(nodes.Count - nt + i + 1);
                for (int i = 0; i < nt; i++) w.Write(i < ep.reservoirs.Count ? 0f : (float)Math.Pow(ep.tanks[i - ep.reservoirs.Count].Diameter, 2) * (float)Math.PI / 4);
                foreach (string s in nodes) w.Write((float)elev[s]);
                foreach (string s in links) w.Write(ep.pipes.Where(k => k.ID == s).Select(k => (float)k.Length).FirstOrDefault());
                foreach (string s in links) w.Write(ep.pipes.Where(k => k.ID == s).Select(k => (float)k.Diameter).FirstOrDefault());
                // Pump energy figures are written as zeros, and so is the peak demand charge that
                // follows, unlike EPANET, which reports each pump's use and cost.
                for (int i = 0; i < ep.pumps.Count; i++) { w.Write(links.IndexOf(ep.pumps[i].ID) + 1); for (int k = 0; k < 6; k++) w.Write(0f); }
                w.Write(0f);
                for (int p = 0; p < nper; p++) { foreach (float f in nres[p]) w.Write(f); foreach (float f in lres[p]) w.Write(f); }
                // The warning flag is always 0, whereas EPANET sets it when the run produced
                // warnings.
                w.Write(nper); w.Write(0); w.Write(magic);
            }
        }
    }
}
