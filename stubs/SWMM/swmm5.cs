// Stand-in for the external SWMM engine, run as `swmm5 <inp> <rpt> <out>` by csiFgnNet.simulate,
// csiRDRete.runSWMM and SWMM.run. It reads the .inp with the program's own reader (SWMM.import) and
// solves each report period as a steady state: each node's lateral inflow (dry-weather flow
// baselines, and the runoff of the subcatchments draining to it: the period's intensity i from the
// rain gage's time series on the impervious share, i less the least Horton infiltration rate on the
// rest) is carried downstream, split evenly among a node's outgoing links, and leaves the network
// at the nodes with none; a conduit's depth is the Manning normal depth of its cross-section (full
// when the flow exceeds its capacity). No dynamic routing, storage, ponding, infiltration curve,
// pump curves or water quality. It writes a text report (.rpt; an "ERROR nnn: text" line when the
// network cannot be solved, and then no .out) and the binary results (.out) in the layout
// SWMM.loadOutput reads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using selbeZa;

namespace swmm5
{
    // The program starts the solver as edsPath + "\\SWMM\\swmm5.exe"; under Mono the backslashes hide the exe's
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
        class Link { public string Name, N1, N2; public int type; public SWMM.Conduit c; public SWMM.XSection x; public double Q, y, v, A, cap, z1, z2; }

        static SWMM m;
        static List<string> nodes = new List<string>();
        static Dictionary<string, double> invert = new Dictionary<string, double>(), lat = new Dictionary<string, double>(), inflow = new Dictionary<string, double>();
        static List<Link> links = new List<Link>();
        static double kq = 1, kn = 1; // flow units to m3/s (SI) or cfs (US), Manning constant (1 SI, 1.486 US)

        public static int Run(string[] args)
        {
            if (args.Length < 3) { Console.WriteLine("swmm5 <input> <report> <output>"); return 1; }
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            List<string> rpt = new List<string> { "  EPA STORM WATER MANAGEMENT MODEL - stand-in (steady flows)", "  " + args[0], "" };
            m = new SWMM();
            m.import(File.ReadAllLines(args[0]));
            string err = build();
            if (err != null)
            {
                rpt.Add(err);
                File.WriteAllLines(args[1], rpt);
                Console.WriteLine(err);
                return 1;
            }
            bool si = m.options.isSI();
            string[] units = { "CFS", "GPM", "MGD", "CMS", "LPS", "MLD" };
            double[] tocms = { 1, 0.002228, 1.547, 1, 0.001, 0.011574 };
            int flows = Math.Max(0, Array.IndexOf(units, (m.options.FLOW_UNITS ?? "CFS").ToUpper()));
            kq = tocms[flows]; kn = si ? 1 : 1.486;
            DateTime start = m.options.REPORT_START_DATE.Date + time(m.options.REPORT_START_TIME);
            DateTime end = m.options.END_DATE.Date + time(m.options.END_TIME);
            int step = (int)time(m.options.REPORT_STEP).TotalSeconds;
            if (step <= 0) step = 3600;
            int nper = Math.Max(1, (int)((end - start).TotalSeconds / step));
            DateTime simStart = m.options.START_DATE.Date + time(m.options.START_TIME);
            int ns = m.subcatchments.Count;
            float[][] sub = new float[nper][], nod = new float[nper][], lnk = new float[nper][], sys = new float[nper][];
            double qmaxOut = 0;
            for (int p = 0; p < nper; p++)
            {
                DateTime t = start.AddSeconds(step * (p + 1));
                double hours = (t - simStart).TotalHours;
                sub[p] = new float[ns * 8];
                foreach (string n in nodes) { lat[n] = 0; inflow[n] = -1; }
                foreach (SWMM.DWF d in m.dwfs) if (lat.ContainsKey(d.Node) && "FLOW".Equals(d.Constituen, StringComparison.OrdinalIgnoreCase)) lat[d.Node] += d.Baseline;
                double rainTot = 0, runTot = 0, dwfTot = lat.Values.Sum();
                for (int i = 0; i < ns; i++)
                {
                    SWMM.Subcatchment s = m.subcatchments[i];
                    SWMM.Infiltration f = m.infiltrations.FirstOrDefault(k => k.Subcat == s.Name);
                    double r = rain(s.Rgage, hours), c = s.Imperv / 100, loss = Math.Min(r, f == null ? 0 : f.MinRate);
                    // impervious runoff c i, pervious (1 - c)(i - f) with f the least infiltration rate;
                    // m3/s from mm/h on hectares (SI) or cfs from in/h on acres (US)
                    double ro = c * r + (1 - c) * (r - loss);
                    double q = (si ? ro * s.Area / 360 : ro * s.Area * 1.008) / kq;
                    if (lat.ContainsKey(s.OutID)) lat[s.OutID] += q;
                    sub[p][i * 8 + 0] = (float)r; sub[p][i * 8 + 3] = (float)(loss * (1 - c)); sub[p][i * 8 + 4] = (float)q;
                    rainTot += r; runTot += q;
                }
                foreach (Link l in links) l.Q = -1;
                foreach (string n in nodes) total(n, new HashSet<string>());
                foreach (Link l in links) solve(l);
                nod[p] = new float[nodes.Count * 6];
                double outflow = 0;
                for (int i = 0; i < nodes.Count; i++)
                {
                    string n = nodes[i];
                    Link l = links.FirstOrDefault(k => k.N1 == n && k.x != null) ?? links.FirstOrDefault(k => k.N2 == n && k.x != null);
                    double y = l == null ? 0 : Math.Max(0, (l.N1 == n ? l.z1 : l.z2) + l.y - invert[n]);
                    nod[p][i * 6 + 0] = (float)y; nod[p][i * 6 + 1] = (float)(invert[n] + y);
                    nod[p][i * 6 + 3] = (float)lat[n]; nod[p][i * 6 + 4] = (float)inflow[n];
                    if (!links.Any(k => k.N1 == n)) outflow += inflow[n];
                }
                lnk[p] = new float[links.Count * 5];
                for (int i = 0; i < links.Count; i++)
                {
                    Link l = links[i];
                    lnk[p][i * 5 + 0] = (float)l.Q; lnk[p][i * 5 + 1] = (float)l.y; lnk[p][i * 5 + 2] = (float)l.v;
                    lnk[p][i * 5 + 3] = (float)(l.A * (l.c == null ? 0 : l.c.Length)); lnk[p][i * 5 + 4] = (float)l.cap;
                }
                sys[p] = new float[14];
                sys[p][1] = (float)(ns == 0 ? 0 : rainTot / ns); sys[p][4] = (float)runTot; sys[p][5] = (float)dwfTot;
                sys[p][9] = (float)lat.Values.Sum(); sys[p][11] = (float)outflow;
                qmaxOut = Math.Max(qmaxOut, outflow);
            }
            rpt.Add("  Flow Units ............... " + units[flows]);
            rpt.Add("  Flow Routing Method ...... STEADY (stand-in)");
            rpt.Add("  Report periods ........... " + nper + " x " + step + " s");
            rpt.Add("");
            rpt.Add("  Link Flow Summary (last period)");
            foreach (Link l in links)
                rpt.Add(string.Format(CultureInfo.InvariantCulture, "  {0,-20} {1,12:0.####} {2,10:0.###} {3,10:0.###} {4,8:0.##}", l.Name, l.Q, l.y, l.v, l.cap));
            rpt.Add("");
            rpt.Add(string.Format(CultureInfo.InvariantCulture, "  Maximum system outflow ... {0:0.####}", qmaxOut));
            File.WriteAllLines(args[1], rpt);
            write(args[2], flows, start, step, nper, sub, nod, lnk, sys);
            Console.WriteLine("swmm5 stand-in: " + nodes.Count + " nodes, " + links.Count + " links, " + nper + " periods");
            return 0;
        }

        static TimeSpan time(string s)
        {
            if (string.IsNullOrEmpty(s)) return TimeSpan.Zero;
            string[] p = s.Split(':');
            double h = 0;
            for (int i = 0; i < p.Length; i++) h += double.Parse(p[i], CultureInfo.InvariantCulture) / Math.Pow(60, i);
            return TimeSpan.FromHours(h);
        }

        // the intensity of the gage's series at the given hour from the start: each value holds for the gage's interval
        static double rain(string gage, double hours)
        {
            SWMM.RainGage g = m.raingages.FirstOrDefault(r => r.name == gage);
            if (g == null || m.options.IGNORE_RAINFALL) return 0;
            double v = 0, dt = time(g.Intvl).TotalHours;
            foreach (SWMM.TimeSerie ts in m.timeseries)
                if (ts.Name == g.Tseries && time(ts.Time).TotalHours <= hours + 1e-9 && hours < time(ts.Time).TotalHours + dt - 1e-9) v = ts.Value;
            return v * (g.SCF == 0 ? 1 : g.SCF);
        }

        static string build()
        {
            foreach (SWMM.Junction j in m.junctions) { nodes.Add(j.Name); invert[j.Name] = j.Elev; }
            foreach (SWMM.Outfall o in m.outfalls) { nodes.Add(o.Name); invert[o.Name] = o.Elev; }
            foreach (SWMM.Divider d in m.dividers) { nodes.Add(d.Name); invert[d.Name] = d.Elev; }
            foreach (SWMM.Storage s in m.storages) { nodes.Add(s.Name); invert[s.Name] = s.Elev; }
            bool elev = (m.options.LINK_OFFSETS ?? "").ToUpper().StartsWith("ELEV");
            foreach (SWMM.Conduit c in m.conduits)
            {
                Link l = new Link { Name = c.Name, N1 = c.Node1, N2 = c.Node2, type = 0, c = c, x = m.xsections.FirstOrDefault(x => x.link == c.Name) };
                if (!invert.ContainsKey(c.Node1) || !invert.ContainsKey(c.Node2)) return "  ERROR 203: Link " + c.Name + " refers to an undefined node.";
                if (l.x == null) return "  ERROR 217: Link " + c.Name + " has no cross section.";
                if (c.N <= 0 || c.Length <= 0) return "  ERROR 211: Link " + c.Name + " has an invalid length or roughness.";
                l.z1 = elev ? c.Z1 : invert[c.Node1] + c.Z1;
                l.z2 = elev ? c.Z2 : invert[c.Node2] + c.Z2;
                links.Add(l);
            }
            foreach (SWMM.Pump p in m.pumps) links.Add(new Link { Name = p.Name, N1 = p.Node1, N2 = p.Node2, type = 1 });
            foreach (SWMM.Orifice o in m.orifices) links.Add(new Link { Name = o.Name, N1 = o.Node1, N2 = o.Node2, type = 2 });
            foreach (SWMM.Weir w in m.weirs) links.Add(new Link { Name = w.Name, N1 = w.Node1, N2 = w.Node2, type = 3 });
            foreach (SWMM.Outlet o in m.outlets) links.Add(new Link { Name = o.Name, N1 = o.Node1, N2 = o.Node2, type = 4 });
            return null;
        }

        // total inflow of a node: its lateral inflow plus the flow of the links that end there
        static double total(string n, HashSet<string> path)
        {
            if (inflow[n] >= 0) return inflow[n];
            if (!path.Add(n)) return 0; // a loop adds nothing more
            double q = lat[n];
            foreach (Link l in links.Where(k => k.N2 == n)) q += flow(l, path);
            path.Remove(n);
            return inflow[n] = q;
        }

        static double flow(Link l, HashSet<string> path)
        {
            if (l.Q >= 0) return l.Q;
            if (!invert.ContainsKey(l.N1)) return 0;
            double q = total(l.N1, path) / links.Count(k => k.N1 == l.N1);
            return l.Q = q;
        }

        // flow area and wetted perimeter of the section at depth y
        static void geom(SWMM.XSection x, double y, out double A, out double P)
        {
            double h = x.geom1, b = x.geom2;
            switch ((x.shape ?? "").ToUpper())
            {
                case "RECT_CLOSED": A = b * y; P = b + 2 * y + (y >= h ? b : 0); break;
                case "RECT_OPEN": A = b * y; P = b + 2 * y; break;
                case "TRAPEZOIDAL": A = (b + (x.geom3 + x.geom4) / 2 * y) * y; P = b + y * (Math.Sqrt(1 + x.geom3 * x.geom3) + Math.Sqrt(1 + x.geom4 * x.geom4)); break;
                default: // CIRCULAR, and other shapes as a circle of their height
                    double th = 2 * Math.Acos(1 - 2 * Math.Min(y, h) / h);
                    A = h * h / 8 * (th - Math.Sin(th)); P = h * th / 2; break;
            }
        }

        static double manning(Link l, double y, double S)
        {
            double A, P;
            geom(l.x, y, out A, out P);
            return P <= 0 ? 0 : kn / l.c.N * A * Math.Pow(A / P, 2.0 / 3) * Math.Sqrt(S);
        }

        // normal depth (bisection on the Manning flow), velocity and filling of a conduit
        static void solve(Link l)
        {
            if (l.x == null) return;
            double h = l.x.geom1, S = Math.Max((l.z1 - l.z2) / l.c.Length, m.options.MIN_SLOPE > 0 ? m.options.MIN_SLOPE / 100 : 0.001);
            double Q = Math.Abs(l.Q) * kq;
            double y = h;
            if (Q <= 0) y = 0;
            else if (Q < manning(l, h, S))
            {
                double lo = 0, hi = h;
                for (int i = 0; i < 60; i++) { y = (lo + hi) / 2; if (manning(l, y, S) < Q) lo = y; else hi = y; }
            }
            double A, P;
            geom(l.x, y, out A, out P);
            l.y = y; l.A = A; l.v = A > 0 ? Q / A : 0; l.cap = h > 0 ? y / h : 0;
        }

        static void ids(BinaryWriter w, IEnumerable<string> names)
        {
            foreach (string s in names) { w.Write(s.Length); w.Write(s.ToCharArray()); }
        }

        static void write(string file, int flows, DateTime start, int step, int nper, float[][] sub, float[][] nod, float[][] lnk, float[][] sys)
        {
            const int magic = 516114522;
            using (BinaryWriter w = new BinaryWriter(File.Create(file), Encoding.UTF8))
            {
                int ns = m.subcatchments.Count;
                w.Write(magic); w.Write(51000); w.Write(flows); w.Write(ns); w.Write(nodes.Count); w.Write(links.Count); w.Write(0);
                int idPos = (int)w.BaseStream.Position;
                ids(w, m.subcatchments.Select(s => s.Name)); ids(w, nodes); ids(w, links.Select(l => l.Name));
                int propPos = (int)w.BaseStream.Position;
                if (ns > 0) { w.Write(1); w.Write(1); foreach (SWMM.Subcatchment s in m.subcatchments) w.Write((float)s.Area); }
                if (nodes.Count > 0)
                {
                    w.Write(3); w.Write(0); w.Write(2); w.Write(3);
                    foreach (string n in nodes)
                    {
                        SWMM.Junction j = m.junctions.FirstOrDefault(k => k.Name == n);
                        w.Write(j != null ? 0 : m.outfalls.Any(k => k.Name == n) ? 1 : m.storages.Any(k => k.Name == n) ? 2 : 3);
                        w.Write((float)invert[n]); w.Write((float)(j != null ? j.Ymax : 0));
                    }
                }
                w.Write(5); w.Write(0); w.Write(4); w.Write(4); w.Write(3); w.Write(5);
                foreach (Link l in links)
                {
                    w.Write(l.type); w.Write((float)l.z1); w.Write((float)l.z2);
                    w.Write((float)(l.x != null ? l.x.geom1 : 0)); w.Write((float)(l.c != null ? l.c.Length : 0));
                }
                w.Write(8); for (int i = 0; i < 8; i++) w.Write(i);
                w.Write(6); for (int i = 0; i < 6; i++) w.Write(i);
                w.Write(5); for (int i = 0; i < 5; i++) w.Write(i);
                w.Write(14); for (int i = 0; i < 14; i++) w.Write(i);
                w.Write(start.ToOADate()); w.Write(step);
                int resPos = (int)w.BaseStream.Position;
                for (int p = 0; p < nper; p++)
                {
                    w.Write(start.AddSeconds(step * (p + 1)).ToOADate());
                    foreach (float[] a in new[] { sub[p], nod[p], lnk[p], sys[p] }) foreach (float f in a) w.Write(f);
                }
                w.Write(idPos); w.Write(propPos); w.Write(resPos); w.Write(nper); w.Write(0); w.Write(magic);
            }
        }
    }
}
