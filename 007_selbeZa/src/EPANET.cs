/*
 * Holds an EPANET water-network model in memory, converts it to and from the sectioned text of an
 * .inp file, runs an external solver and reads the binary results back onto the model. import
 * strips comments and turns each bracketed section into a DataTable through IniFile.loadSection.
 * It feeds the rows into the add methods, which also register each element ID in shared name and
 * type dictionaries. calculate launches the solver and collects report errors; loadOutput then
 * parses the binary output into period-indexed arrays, and retrieveResults copies them onto
 * junctions, reservoirs, tanks and pipes through the type codes. Unit helpers rewrite lengths,
 * pump curves, controls and rules when the flow units are not SI.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Globalization;

namespace selbeZa
{
    /// <summary>
    /// The model object. Its collections are public and start empty, so callers may fill them
    /// directly, but only the add methods keep nodeNames, nodeTypes, linkNames and linkTypes in
    /// step with the lists they index.
    /// </summary>
    public class EPANET
    {
        /* Path of EPANET DLL */
        private const string pathDLL = "epanet.dll";


        /** Constants */
        private const int MAX_SYS_RESULTS = 14;       /* # of result fields saved */        
        private const int MAX_SUBCATCH_RESULTS = 9;   /* # of subcatch results   */
        private const int MAX_NODE_RESULTS = 7;       /* # of node results       */
        private const int MAX_LINK_RESULTS = 6;       /* # of link results       */

        /// <summary>
        /// Free text written under [TITLE]; import resets it to "" and appends every TITLE row with
        /// no separator, so a two-line title becomes one string.
        /// </summary>
        public string title;
        /// <summary>
        /// Simulation settings written to the ENERGY, TIMES, REPORT and OPTIONS sections; its UNITS
        /// value also decides, through isSI, whether the SI conversion methods change anything.
        /// </summary>
        public Options options;
        public List<Junction> junctions;
        public List<Reservoir> reservoirs;
        public List<Tank> tanks;
        public List<Pipe> pipes;
        public List<Pump> pumps;
        public List<Valve> valves;
        public List<Label> labels;
        public List<Pattern> patterns;
        public List<Curve> curves;
        public List<Control> controls;
        public List<Rule> rules;
        public List<Demand> demands;
        public List<Quality> quality;
        public List<Source> sources;
        public List<Emitter> emitters;
        public List<Mixing> mixings;
        public List<Reaction> reactions;
        public List<BackdropEntry> backdrop;
        public List<MsgError> errors;
        /// <summary>
        /// One entry per COORDINATES row, in the order added; findJunction(x, y, prec) and
        /// getBoundingBox scan this list rather than the node objects.
        /// </summary>
        public List<linkPoint> coords;
        /// <summary>
        /// Intermediate points of links, keyed by link ID in each point's Name; they are written to
        /// [VERTICES] and widen the bounding box, but no link object refers to them.
        /// </summary>
        public List<linkPoint> vertices;
        /// <summary>
        /// Filled from the Polygons section through addPoligonVertex, with the polygon name kept in
        /// each point's Name.
        /// </summary>
        public List<linkPoint> polygons;
        /// <summary>
        /// Maps every node ID, whether junction, reservoir or tank, to its Tag. Because one
        /// dictionary serves all three kinds, an ID may appear only once across them, and a second
        /// Add with the same ID throws ArgumentException.
        /// </summary>
        public Dictionary<string, string> nodeNames;
        /// <summary>
        /// Maps a node ID to a code of a kind letter and the element's 1-based position in its
        /// list, so the third junction added gets "j.3". retrieveResults parses this code to find
        /// where results go, so the lists must keep their order and must not lose items once codes
        /// are issued.
        /// </summary>
        public Dictionary<string, string> nodeTypes;
        /// <summary>
        /// Maps each link ID to its Tag; pipes, pumps and valves share it, so a link ID must be
        /// unique across all three kinds.
        /// </summary>
        public Dictionary<string, string> linkNames;
        /// <summary>
        /// Link codes built like nodeTypes, with "p.", "m." or "v." plus the 1-based list position;
        /// retrieveResults acts only on the "p." codes.
        /// </summary>
        public Dictionary<string, string> linkTypes;
        /// <summary>
        /// The first two integers of the binary output header, stored by loadOutputOpen.
        /// </summary>
        private int magic;
        private int version;
        /// <summary>
        /// loadOutput copies parsed results onto the model only while this is 0.
        /// </summary>
        public int errorCode;

        /// <summary>
        /// Creates every list and dictionary empty, so the add methods and getAsInpFile never meet
        /// a null collection; title alone stays null until setTitle or import assigns it.
        /// </summary>
        public EPANET()
        {
            options = new Options();
            junctions = new List<Junction>();
            reservoirs = new List<Reservoir>();
            tanks = new List<Tank>();
            pipes = new List<Pipe>();
            pumps = new List<Pump>();
            valves = new List<Valve>();
            labels = new List<Label>();
            patterns = new List<Pattern>();
            curves = new List<Curve>();
            controls = new List<Control>();
            rules = new List<Rule>();
            demands = new List<Demand>();
            emitters = new List<Emitter>();
            quality = new List<Quality>();
            sources = new List<Source>();
            mixings = new List<Mixing>();
            reactions = new List<Reaction>();
            backdrop = new List<BackdropEntry>();
            coords = new List<linkPoint>();
            vertices = new List<linkPoint>();
            polygons = new List<linkPoint>();
            nodeNames = new Dictionary<string, string>();
            nodeTypes = new Dictionary<string, string>();
            linkNames = new Dictionary<string, string>();
            linkTypes = new Dictionary<string, string>();
            errors = new List<MsgError>();
        }

        public void addCommand(string jsoncmd)
        {
        }

        public void setTitle(string title)
        {
            this.title = title;
        }

        /// <summary>
        /// Registers the ID in nodeNames, then nodeTypes, then the list, all inside the try. A
        /// duplicate ID makes the first Add throw, so nothing is stored and the method returns null
        /// instead of throwing. The code uses junctions.Count + 1 read before the Add, which equals
        /// the junction's final 1-based position: with two junctions stored, the new one gets
        /// "j.3".
        /// </summary>
        public Junction addJunction(string ID, double Elevation, double BaseDemand, string DemandPattern, string Tag)
        {
            Junction junction = new Junction(ID, Elevation, BaseDemand, DemandPattern);
            junction.Tag = Tag;
            try
            {
                nodeNames.Add(ID, Tag);
                nodeTypes.Add(ID, "j." + (junctions.Count + 1).ToString());
                junctions.Add(junction);
            }
            catch (Exception)
            {
                return null;
            }
            return junction;
        }

        /// <summary>
        /// Searches junctions, then reservoirs, then tanks, and returns the ID of the first node
        /// whose Tag equals the argument, or "" when none matches. Every node visited before the
        /// match must have a non-null Tag, since Equals is called on it.
        /// </summary>
        public string findIDNodeByTag(string Tag)
        {
            foreach (Junction junction in junctions)
            {
                if (junction.Tag.Equals(Tag))
                    return junction.ID;
            }
            foreach (Reservoir reservoir in reservoirs)
            {
                if (reservoir.Tag.Equals(Tag))
                    return reservoir.ID;
            }
            foreach (Tank tank in tanks)
            {
                if (tank.Tag.Equals(Tag))
                    return tank.ID;
            }
            return "";
        }

        /// <summary>
        /// Linear scan by exact, case-sensitive ID that returns null when the ID is absent;
        /// addCoord and getPoint rely on that null to fall through to reservoirs and then tanks.
        /// </summary>
        public Junction findJunction(string ID)
        {
            foreach (Junction junction in junctions)
            {
                if (junction.ID.Equals(ID))
                    return junction;
            }
            return null;
        }

        /// <summary>
        /// Same scan over pipes; loadErrors uses it to turn a pipe ID found in the report into that
        /// pipe's Tag.
        /// </summary>
        public Pipe findPipe(string ID)
        {
            foreach (Pipe pipe in pipes)
            {
                if (pipe.ID.Equals(ID))
                    return pipe;
            }
            return null;
        }

        public Reservoir findReservoir(string ID)
        {
            foreach (Reservoir reservoir in reservoirs)
            {
                if (reservoir.ID.Equals(ID))
                    return reservoir;
            }
            return null;
        }

        public Tank findTank(string ID)
        {
            foreach (Tank tank in tanks)
            {
                if (tank.ID.Equals(ID))
                    return tank;
            }
            return null;
        }

        /// <summary>
        /// Unlike addJunction there is no try here: a node ID already used by any junction,
        /// reservoir or tank makes nodeNames.Add throw before anything is stored, and import's
        /// catch then stops reading the remaining RESERVOIRS rows.
        /// </summary>
        public Reservoir addReservoir(string ID, double Head, string Pattern, string Tag)
        {
            Reservoir reservoir = new Reservoir(ID, Head, Pattern);
            reservoir.Tag = Tag;
            nodeNames.Add(ID, Tag);
            nodeTypes.Add(ID, "r." + (reservoirs.Count + 1).ToString());
            reservoirs.Add(reservoir);
            return reservoir;
        }

        /// <summary>
        /// Registers the tank like addReservoir, with code "t." plus its 1-based tank position; a
        /// duplicate node ID throws before the tank is stored.
        /// </summary>
        public Tank addTank(string ID, double Elevation, double InitLevel, double MinLevel, double MaxLevel, double Diameter, double MinVol, string VolCurve, string Tag)
        {
            Tank tank = new Tank(ID, Elevation, InitLevel, MinLevel, MaxLevel, Diameter, MinVol, VolCurve);
            tank.Tag = Tag;
            nodeNames.Add(ID, Tag);
            nodeTypes.Add(ID, "t." + (tanks.Count + 1).ToString());
            tanks.Add(tank);
            return tank;
        }

        /// <summary>
        /// Always appends the point to coords, then copies x and y onto the first junction, else
        /// reservoir, else tank with that ID and sets its hasCoord. A coordinate for an unknown ID
        /// stays only in coords. import reads COORDINATES after the node sections, so the node
        /// objects already exist when this runs.
        /// </summary>
        public linkPoint addCoord(string Node, double x, double y)
        {
            linkPoint point = new linkPoint(Node, x, y);
            coords.Add(point);
            Junction junction = findJunction(Node);
            if (junction != null)
            {
                junction.x = x;
                junction.y = y;
                junction.hasCoord = true;
            }
            else
            {
                Reservoir reservoir = findReservoir(Node);
                if (reservoir != null)
                {
                    reservoir.x = x;
                    reservoir.y = y;
                    reservoir.hasCoord = true;
                }
                else
                {
                    Tank tank = findTank(Node);
                    if (tank != null)
                    {
                        tank.x = x;
                        tank.y = y;
                        tank.hasCoord = true;
                    }
                }
            }
            return point;
        }

        /// <summary>
        /// Only stores the point; no link object is updated, and getLinkPolyline does not read
        /// these vertices.
        /// </summary>
        public linkPoint addVertex(string Conduit, double x, double y)
        {
            linkPoint point = new linkPoint(Conduit, x, y);
            vertices.Add(point);
            return point;
        }

        public linkPoint addPoligonVertex(string SubCat, double x, double y)
        {
            linkPoint point = new linkPoint(SubCat, x, y);
            polygons.Add(point);
            return point;
        }

        /// <summary>
        /// Each call stores a single (X, Y) point as its own Curve, so a curve with several points
        /// is several Curve objects sharing one ID, in insertion order.
        /// </summary>
        public Curve addCurve(string ID, double x, double y)
        {
            Curve curve = new Curve(ID, x, y);
            curves.Add(curve);
            return curve;
        }

        /// <summary>
        /// Keeps the whole control line as text; getAsInpFile writes it back verbatim and
        /// ToSI(Control) may rewrite its last number.
        /// </summary>
        public Control addControl(string Description)
        {
            Control control = new Control(Description);
            controls.Add(control);
            return control;
        }

        /// <summary>
        /// Keeps the rule text verbatim; ToSI(Rule) may rewrite the number after BELOW or ABOVE.
        /// </summary>
        public Rule addRule(string Description)
        {
            Rule rule = new Rule(Description);
            rules.Add(rule);
            return rule;
        }

        public Label addLabel(double X, double Y, string text)
        {
            Label label = new Label(X, Y, text);
            labels.Add(label);
            return label;
        }

        /// <summary>
        /// Exactly six multipliers per Pattern object, matching the C1 to C6 columns that import
        /// reads from each pattern row.
        /// </summary>
        public Pattern addPattern(string ID, double C1, double C2, double C3, double C4, double C5, double C6)
        {
            Pattern pattern = new Pattern(ID, C1, C2, C3, C4, C5, C6);
            patterns.Add(pattern);
            return pattern;
        }

        /// <summary>
        /// These demands are kept apart from each junction's own BaseDemand and are not registered
        /// in any dictionary.
        /// </summary>
        public Demand addDemand(string ID, double BaseDemand, string DemandPattern, string Category)
        {
            Demand demand = new Demand(ID, BaseDemand, DemandPattern, Category);
            demands.Add(demand);
            return demand;
        }

        public Quality addQuality(string ID, double InitialQuality)
        {
            Quality item = new Quality(ID, InitialQuality);
            quality.Add(item);
            return item;
        }

        public Source addSource(string ID, string Type, double Quality, string Pattern)
        {
            Source source = new Source(ID, Type, Quality, Pattern);
            sources.Add(source);
            return source;
        }

        public Reaction addReaction(string command, string parameter, double value)
        {
            Reaction reaction = new Reaction(command, parameter, value);
            reactions.Add(reaction);
            return reaction;
        }

        /// <summary>
        /// The parameters array is stored as passed; import always supplies four strings, and
        /// getAsInpFile tolerates null or empty arrays.
        /// </summary>
        public BackdropEntry addBackdropEntry(string command, string[] parameters)
        {
            BackdropEntry entry = new BackdropEntry(command, parameters);
            backdrop.Add(entry);
            return entry;
        }

        public Emitter addEmitter(string ID, double FlowCoefficient)
        {
            Emitter emitter = new Emitter(ID, FlowCoefficient);
            emitters.Add(emitter);
            return emitter;
        }

        public Mixing addMixing(string tank, string model)
        {
            Mixing mixing = new Mixing(tank, model);
            mixings.Add(mixing);
            return mixing;
        }

        /// <summary>
        /// Registers the link ID in linkNames and linkTypes before adding the pipe. A link ID
        /// already used by a pipe, pump or valve therefore throws ArgumentException and the pipe is
        /// not stored. Its "p.n" code is what retrieveResults later uses to find this pipe.
        /// </summary>
        public Pipe addPipe(string ID, string Node1, string Node2, double Length, double Diameter, double Roughness, double MinorLoss, string Status, string Tag)
        {
            Pipe pipe = new Pipe(ID, Node1, Node2, Length, Diameter, Roughness, MinorLoss, Status);
            pipe.Tag = Tag;
            linkNames.Add(ID, Tag);
            linkTypes.Add(ID, "p." + (pipes.Count + 1).ToString());
            pipes.Add(pipe);
            return pipe;
        }

        /// <summary>
        /// A Power or Speed of 0 and an empty Pattern mean absent to getAsInpFile; import creates
        /// every pump this way before filling in the keywords it finds.
        /// </summary>
        public Pump addPump(string ID, string Node1, string Node2, double Power, double Speed, string Pattern, string Tag)
        {
            Pump pump = new Pump(ID, Node1, Node2, Power, Speed, Pattern);
            pump.Tag = Tag;
            linkNames.Add(ID, Tag);
            linkTypes.Add(ID, "m." + (pumps.Count + 1).ToString());
            pumps.Add(pump);
            return pump;
        }

        /// <summary>
        /// In this form Power and Speed stay 0 and Pattern keeps its "" initializer, so only HEAD
        /// is written out for the pump.
        /// </summary>
        public Pump addPump(string ID, string Node1, string Node2, string Head, string Tag)
        {
            Pump pump = new Pump(ID, Node1, Node2, Head);
            pump.Tag = Tag;
            linkNames.Add(ID, Tag);
            linkTypes.Add(ID, "m." + (pumps.Count + 1).ToString());
            pumps.Add(pump);
            return pump;
        }

        /// <summary>
        /// The "v." numbering counts all valves, including those added by addGPValve, so both
        /// methods share one sequence.
        /// </summary>
        public Valve addValve(string ID, string Node1, string Node2, double Diameter, string TYPE, double setting, double minorloss, string Tag)
        {
            Valve valve = new Valve(ID, Node1, Node2, Diameter, TYPE, setting, minorloss);
            valve.Tag = Tag;
            linkNames.Add(ID, Tag);
            linkTypes.Add(ID, "v." + (valves.Count + 1).ToString());
            valves.Add(valve);
            return valve;
        }

        /// <summary>
        /// Fixes TYPE to "GPV" and stores a curve ID instead of a setting and minor loss;
        /// getAsInpFile writes that curve ID in place of those two columns.
        /// </summary>
        public Valve addGPValve(string ID, string Node1, string Node2, double Diameter, string Curve, string Tag)
        {
            Valve valve = new Valve(ID, Node1, Node2, Diameter, "GPV", Curve);
            valve.Tag = Tag;
            linkNames.Add(ID, Tag);
            linkTypes.Add(ID, "v." + (valves.Count + 1).ToString());
            valves.Add(valve);
            return valve;
        }

        /// <summary>
        /// Maps true to "YES" and false to "NO".
        /// </summary>
        private string toBool(bool value)
        {
            if (value)
                return "YES";
            return "NO";
        }

        /// <summary>
        /// Splits on ':' and reads up to three integer fields as hours, minutes and seconds;
        /// missing fields stay 0, so "1:30" gives 1 h 30 min and "24:00" gives one day. Each field
        /// goes through Convert.ToInt16, so text such as "12 am" or a value outside the Int16 range
        /// throws.
        /// </summary>
        public static TimeSpan hhmmss2TimeSpan(string hhmmss)
        {
            int hours = 0;
            int minutes = 0;
            int seconds = 0;
            string[] parts = hhmmss.Split(':');
            if (parts != null)
            {
                if (parts.Length > 0)
                    hours = Convert.ToInt16(parts[0]);
                if (parts.Length > 1)
                    minutes = Convert.ToInt16(parts[1]);
                if (parts.Length > 2)
                    seconds = Convert.ToInt16(parts[2]);
            }
            return new TimeSpan(hours, minutes, seconds);
        }

        /// <summary>
        /// Builds the .inp text as a list of lines, one bracketed section after another, each
        /// closed by a blank line; inside a section, elements appear in list order. Most numbers go
        /// through ExtConvert.ToString, while fields formatted with plain ToString follow the
        /// current culture's number format.
        /// </summary>
        public string[] getAsInpFile()
        {
            List<string> lines = new List<string>();
            lines.Add("[TITLE]");
            lines.Add(title);
            lines.Add("");

            lines.Add("[JUNCTIONS]");
            // Header rows start with ';', so import discards them as comments when the file is
            // read back.
            lines.Add(";ID\tElevation\tBaseDemand\tDemandPattern");
            foreach (Junction junction in junctions)
                lines.Add(junction.ID + "\t" + ExtConvert.ToString(junction.Elevation) + "\t" + ExtConvert.ToString(junction.BaseDemand) + "\t" + junction.DemandPattern);
            lines.Add("");

            lines.Add("[RESERVOIRS]");
            lines.Add(";ID\tHead\tPattern");
            foreach (Reservoir reservoir in reservoirs)
                lines.Add(reservoir.ID + "\t" + ExtConvert.ToString(reservoir.Head) + "\t" + reservoir.Pattern);
            lines.Add("");

            lines.Add("[TANKS]");
            lines.Add(";ID Elevation       InitLevel MinLevel        MaxLevel Diameter        MinVol VolCurve");
            foreach (Tank tank in tanks)
                lines.Add(tank.ID + "\t" + ExtConvert.ToString(tank.Elevation) + "\t" + ExtConvert.ToString(tank.InitLevel) + "\t" + ExtConvert.ToString(tank.MinLevel) + "\t" + ExtConvert.ToString(tank.MaxLevel) + "\t" + ExtConvert.ToString(tank.Diameter) + "\t" + ExtConvert.ToString(tank.MinVol) + "\t" + tank.VolCurve);
            lines.Add("");

            lines.Add("[PIPES]");
            lines.Add(";ID\tNode1\tNode2\tLength\tDiameter\tRoughness\tMinorLoss\tStatus");
            // Pipe rows use the same column order as the PIPES table that import reads.
            foreach (Pipe pipe in pipes)
                lines.Add(pipe.ID + "\t" + pipe.Node1 + "\t" + pipe.Node2 + "\t" + ExtConvert.ToString(pipe.Length) + "\t" + ExtConvert.ToString(pipe.Diameter) + "\t" + ExtConvert.ToString(pipe.Roughness, 6) + "\t" + ExtConvert.ToString(pipe.MinorLoss) + "\t" + pipe.Status);
            lines.Add("");

            lines.Add("[PUMPS]");
            lines.Add(";ID\tNode1\tNode2\tParameters");
            foreach (Pump pump in pumps)
            {
                // Keywords are appended with spaces after the tab-separated node columns, and each
                // appears only when set. A pump with Power 5 and Pattern "P1" becomes "ID\tN1\tN2
                // POWER 5 PATTERN P1". import splits PUMPS rows on both tab and space, so these
                // pairs come back as Cmd and Value columns.
                string line = pump.ID + "\t" + pump.Node1 + "\t" + pump.Node2;
                if (pump.Power > 0)
                    line = line + " POWER " + pump.Power.ToString();
                if (!pump.Head.Equals(""))
                    line = line + " HEAD " + pump.Head;
                if (pump.Speed > 0)
                    line = line + " SPEED " + pump.Speed.ToString();
                if (!pump.Pattern.Equals(""))
                    line = line + " PATTERN " + pump.Pattern;
                lines.Add(line);
            }
            lines.Add("");

            lines.Add("[VALVES]");
            lines.Add(";ID\tNode1\tNode2\tDiameter\tTYPE\tSetting\tMinorLoss");
            foreach (Valve valve in valves)
            {
                // Standard valves carry a numeric setting and minor loss after the type.
                string line = valve.ID + "\t" + valve.Node1 + "\t" + valve.Node2 + "\t" + valve.Diameter.ToString() + "\t" + valve.TYPE + "\t" + valve.setting.ToString() + "\t" + valve.minorloss.ToString();
                // For a general purpose valve the line is rebuilt with the curve ID where the
                // setting would be and no minor loss.
                if (valve.TYPE.Equals("GPV"))
                    line = valve.ID + "\t" + valve.Node1 + "\t" + valve.Node2 + "\t" + valve.Diameter.ToString() + "\t" + valve.TYPE + "\t" + valve.Curve;
                lines.Add(line);
            }
            lines.Add("");

            // Only elements with a non-empty Tag produce a Node or Link line; elements created by
            // import carry "" tags and therefore add nothing here.
            lines.Add("[TAGS]");
            foreach (Junction junction in junctions)
            {
                if (!junction.Tag.Equals(""))
                    lines.Add("Node\t" + junction.ID + "\t" + junction.Tag);
            }
            foreach (Reservoir reservoir in reservoirs)
            {
                if (!reservoir.Tag.Equals(""))
                    lines.Add("Node\t" + reservoir.ID + "\t" + reservoir.Tag);
            }
            foreach (Tank tank in tanks)
            {
                if (!tank.Tag.Equals(""))
                    lines.Add("Node\t" + tank.ID + "\t" + tank.Tag);
            }
            foreach (Pipe pipe in pipes)
            {
                if (!pipe.Tag.Equals(""))
                    lines.Add("Link\t" + pipe.ID + "\t" + pipe.Tag);
            }
            foreach (Valve valve in valves)
            {
                if (!valve.Tag.Equals(""))
                    lines.Add("Link\t" + valve.ID + "\t" + valve.Tag);
            }
            lines.Add("");

            lines.Add("[DEMANDS]");
            lines.Add(";ID\tBase Demand\tPattern\tCategory");
            foreach (Demand demand in demands)
                lines.Add(demand.ID + "\t" + demand.BaseDemand.ToString() + "\t" + demand.DemandPattern + "\t" + demand.Category);
            lines.Add("");

            lines.Add("[PATTERN]");
            foreach (Pattern pattern in patterns)
                lines.Add(pattern.ID + "\t" + ExtConvert.ToString(pattern.C1) + "\t" + ExtConvert.ToString(pattern.C2) + "\t" + ExtConvert.ToString(pattern.C3) + "\t" + ExtConvert.ToString(pattern.C4) + "\t" + ExtConvert.ToString(pattern.C5) + "\t" + ExtConvert.ToString(pattern.C6));
            lines.Add("");

            lines.Add("[CURVE]");
            foreach (Curve curve in curves)
                lines.Add(curve.ID + "\t" + curve.X.ToString() + "\t" + curve.Y.ToString());
            lines.Add("");

            lines.Add("[CONTROLS]");
            foreach (Control control in controls)
                lines.Add(control.Description);
            lines.Add("");

            lines.Add("[RULES]");
            foreach (Rule rule in rules)
                lines.Add(rule.Description);
            lines.Add("");

            // The three energy values come from options and use the same key text that import
            // compares against.
            lines.Add("[ENERGY]");
            lines.Add("Global Efficiency\t" + ExtConvert.ToString(options.GLOBAL_EFFICIENCY));
            lines.Add("Global Price\t" + ExtConvert.ToString(options.GLOBAL_PRICE));
            lines.Add("Demand Charge\t" + ExtConvert.ToString(options.DEMAND_CHARGE));
            lines.Add("");

            lines.Add("[EMITTERS]");
            lines.Add(";ID\tCoeff");
            foreach (Emitter emitter in emitters)
                lines.Add(emitter.ID + "\t" + emitter.FlowCoefficient.ToString());
            lines.Add("");

            lines.Add("[QUALITY]");
            lines.Add(";ID\tQuality");
            foreach (Quality item in quality)
                lines.Add(item.ID + "\t" + item.InitialQuality.ToString());
            lines.Add("");

            lines.Add("[SOURCE]");
            lines.Add(";ID\tType\tQuality\tPattern");
            foreach (Source source in sources)
                lines.Add(source.ID + "\t" + source.Type + "\t" + source.Quality.ToString() + "\t" + source.Pattern);
            lines.Add("");

            lines.Add("[REACTIONS]");
            foreach (Reaction reaction in reactions)
                lines.Add(reaction.command + "\t" + reaction.parameter + "\t" + reaction.value.ToString());
            lines.Add("");

            lines.Add("[MIXING]");
            lines.Add(";IDtank\tModel");
            foreach (Mixing mixing in mixings)
                lines.Add(mixing.tank + "\t" + mixing.model);
            lines.Add("");

            // Time settings are written as stored strings without parsing, so whatever text
            // options holds reaches the file unchanged.
            lines.Add("[TIMES]");
            lines.Add("Duration\t" + options.DURATION);
            lines.Add("Hydraulic Timestep\t" + options.HYDRAULIC_TIMESTEP);
            lines.Add("Quality Timestep\t" + options.QUALITY_TIMESTEP);
            lines.Add("Pattern Timestep\t" + options.PATTERN_TIMESTEP);
            lines.Add("Pattern Start\t" + options.PATTERN_START);
            lines.Add("Report Timestep\t" + options.REPORT_TIMESTEP);
            lines.Add("Report Start\t" + options.REPORT_START);
            lines.Add("Start ClockTime\t" + options.START_CLOCKTIME);
            lines.Add("Statistic\t" + options.STATISTIC);
            lines.Add("");

            lines.Add("[REPORT]");
            lines.Add("Status\t" + options.STATUS);
            lines.Add("");

            lines.Add("[OPTIONS]");
            // Each option name here is the exact, case-sensitive string import matches, so an
            // exported OPTIONS section maps back onto the same Options fields.
            lines.Add("Units\t" + options.UNITS);
            lines.Add("Headloss\t" + options.HEAD_LOSS);
            lines.Add("Specific Gravity\t" + options.SPECIFIC_GRAVITY.ToString());
            lines.Add("Viscosity\t" + options.VISCOSITY.ToString());
            lines.Add("Trials\t" + options.TRIALS.ToString());
            lines.Add("Accuracy\t" + ExtConvert.ToString(options.ACCURACY, 6));
            lines.Add("CHECKFREQ\t" + options.CHECK_FREQ.ToString());
            lines.Add("MAXCHECK\t" + options.MAX_CHECK.ToString());
            lines.Add("DAMPLIMIT\t" + options.DAMP_LIMIT.ToString());
            lines.Add("Unbalanced\t" + options.UNBALANCED);
            lines.Add("Pattern\t" + options.PATTERN);
            lines.Add("Demand Multiplier\t" + ExtConvert.ToString(options.DEMAND_MULTIPLIER));
            lines.Add("Emitter Exponent\t" + ExtConvert.ToString(options.EMITTENT_EXPONENT));
            lines.Add("Quality\t" + options.QUALITY);
            lines.Add("Diffusivity\t" + options.DIFFUSITY.ToString());
            // Tolerance alone is formatted with the invariant culture, so it always uses '.' as
            // its decimal separator whatever the current culture.
            lines.Add("Tolerance\t" + options.TOLERANCE.ToString(CultureInfo.InvariantCulture));
            lines.Add("");

            lines.Add("[COORDINATES]");
            // Coordinates are written in the order addCoord received them, not grouped by node
            // kind.
            foreach (linkPoint point in coords)
                lines.Add(point.Name + "\t" + ExtConvert.ToString(point.x) + "\t" + ExtConvert.ToString(point.y));
            lines.Add("");

            lines.Add("[VERTICES]");
            foreach (linkPoint point in vertices)
                lines.Add(point.Name + "\t" + ExtConvert.ToString(point.x) + "\t" + ExtConvert.ToString(point.y) + "\t");
            lines.Add("");

            lines.Add("[LABELS]");
            lines.Add("");

            lines.Add("[BACKDROP]");
            foreach (BackdropEntry entry in backdrop)
            {
                // Starts from the command, then a tab, then each parameter followed by a tab, with
                // one extra tab between parameters. Command "UNITS" with parameters {"a", "b"}
                // gives "UNITS\ta\t\tb\t". An entry with null or empty parameters yields the
                // command alone.
                string line = entry.command;
                if (entry.parameters != null && entry.parameters.Length != 0)
                {
                    line += "\t";
                    for (int i = 0; i < entry.parameters.Length; i++)
                    {
                        line = line + entry.parameters[i] + "\t";
                        if (i < entry.parameters.Length - 1)
                            line += "\t";
                    }
                }
                lines.Add(line);
            }
            lines.Add("");
            return lines.ToArray();
        }

        /// <summary>
        /// Reads .inp lines into the model, appending to whatever it already holds; only title is
        /// reset. Each section is parsed separately through IniFile.loadSection, and in each one
        /// the first row that throws ends that section, keeping the rows already added. A row
        /// throws on a failed cast or number conversion or on a duplicate ID. Node and link
        /// sections are read before COORDINATES so that addCoord can find the node objects.
        /// </summary>
        public void import(string[] lines)
        {
            // Keeps the raw input, comment lines included, because the curve remarks read later
            // live in comment lines that the cleaning pass below removes.
            List<string> allLines = new List<string>(lines);
            char[] tab = new char[] { '\t' };
            title = "";

            // Drops empty lines and lines beginning with ';' and cuts any trailing ';' comment, so
            // "J1\t10 ;note" becomes "J1\t10 ". A line of only spaces is kept.
            List<string> cleanLines = new List<string>();
            foreach (string rawLine in lines)
            {
                string line = rawLine;
                if (!line.Equals("") && !line.StartsWith(";"))
                {
                    int commentPos = line.IndexOf(';');
                    if (commentPos >= 0)
                        line = line.Substring(0, commentPos);
                    cleanLines.Add(line);
                }
            }
            lines = cleanLines.ToArray();

            // Concatenates every TITLE row into title; a row whose Notes value cannot be cast to
            // string stops adding further title text.
            DataTable tableTitle = IniFile.loadSection(lines, "TITLE", new string[] { "Notes" }, tab);
            if (tableTitle != null)
            {
                foreach (DataRow row in tableTitle.Rows)
                {
                    try
                    {
                        title += (string)row["Notes"];
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }

            DataTable tableOptions = IniFile.loadSection(lines, "OPTIONS", new string[] { "Option", "Value" }, tab);
            if (tableOptions != null)
            {
                foreach (DataRow row in tableOptions.Rows)
                {
                    try
                    {
                        string option = (string)row["Option"];
                        if (option.Equals("Units"))
                            options.UNITS = (string)row["Value"];
                        else if (option.Equals("Headloss"))
                            options.HEAD_LOSS = (string)row["Value"];
                        else if (option.Equals("Specific Gravity"))
                            options.SPECIFIC_GRAVITY = Convert.ToDouble((string)row["Value"]);
                        else if (option.Equals("Viscosity"))
                            options.VISCOSITY = Convert.ToDouble((string)row["Value"]);
                        else if (option.Equals("Trials"))
                            options.TRIALS = Convert.ToInt16((string)row["Value"]);
                        else if (option.Equals("Accuracy"))
                            options.ACCURACY = Convert.ToDouble((string)row["Value"]);
                        else if (option.Equals("CHECKFREQ"))
                            options.CHECK_FREQ = Convert.ToInt16((string)row["Value"]);
                        else if (option.Equals("MAXCHECK"))
                            options.MAX_CHECK = Convert.ToInt16((string)row["Value"]);
                        else if (option.Equals("DAMPLIMIT"))
                            options.DAMP_LIMIT = Convert.ToInt16((string)row["Value"]);
                        else if (option.Equals("Unbalanced"))
                            options.UNBALANCED = (string)row["Value"];
                        else if (option.Equals("Pattern"))
                            options.PATTERN = (string)row["Value"];
                        else if (option.Equals("Demand Multiplier"))
                            options.DEMAND_MULTIPLIER = Convert.ToDouble((string)row["Value"]);
                        else if (option.Equals("Emitter Exponent"))
                            options.EMITTENT_EXPONENT = Convert.ToDouble((string)row["Value"]);
                        else if (option.Equals("Quality"))
                            options.QUALITY = (string)row["Value"];
                        else if (option.Equals("Diffusivity"))
                            options.DIFFUSITY = Convert.ToDouble((string)row["Value"]);
                        else if (option.Equals("Tolerance"))
                            options.TOLERANCE = Convert.ToDouble((string)row["Value"]);
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }

            // Only the three keys that getAsInpFile writes are recognised; any other key is
            // skipped.
            DataTable tableEnergy = IniFile.loadSection(lines, "ENERGY", new string[] { "Key", "Value" }, tab);
            if (tableEnergy != null)
            {
                foreach (DataRow row in tableEnergy.Rows)
                {
                    try
                    {
                        string key = (string)row["Key"];
                        if (key.Equals("Global Efficiency"))
                            options.GLOBAL_EFFICIENCY = Convert.ToDouble((string)row["Value"]);
                        else if (key.Equals("Global Price"))
                            options.GLOBAL_PRICE = Convert.ToDouble((string)row["Value"]);
                        else if (key.Equals("Demand Charge"))
                            options.DEMAND_CHARGE = Convert.ToDouble((string)row["Value"]);
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }

            // Junctions get an empty Tag here. addJunction returns null on a duplicate ID instead
            // of throwing, so a duplicate junction is skipped and the loop goes on, while
            // duplicates in the other node and link sections end their section.
            DataTable tableJunctions = IniFile.loadSection(lines, "JUNCTIONS", new string[] { "ID", "Elevation", "BaseDemand", "DemandPattern" }, tab);
            if (tableJunctions != null)
            {
                foreach (DataRow row in tableJunctions.Rows)
                {
                    try
                    {
                        addJunction((string)row["ID"], ExtConvert.ToDouble((string)row["Elevation"]), ExtConvert.ToDouble((string)row["baseDemand"]), (string)row["DemandPattern"], "");
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }

            DataTable tableReservoirs = IniFile.loadSection(lines, "RESERVOIRS", new string[] { "ID", "Head", "Pattern" }, tab);
            if (tableReservoirs != null)
            {
                foreach (DataRow row in tableReservoirs.Rows)
                {
                    try
                    {
                        addReservoir((string)row["ID"], ExtConvert.ToDouble((string)row["Head"]), (string)row["Pattern"], "");
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }

            DataTable tableTanks = IniFile.loadSection(lines, "TANKS", new string[] { "ID", "Elevation", "InitLevel", "MinLevel", "MaxLevel", "Diameter", "MinVol", "VolCurve" }, tab);
            if (tableTanks != null)
            {
                foreach (DataRow row in tableTanks.Rows)
                {
                    try
                    {
                        addTank((string)row["ID"], ExtConvert.ToDouble((string)row["Elevation"]), ExtConvert.ToDouble((string)row["InitLevel"]), ExtConvert.ToDouble((string)row["MinLevel"]), ExtConvert.ToDouble((string)row["MaxLevel"]), ExtConvert.ToDouble((string)row["Diameter"]), ExtConvert.ToDouble((string)row["MinVol"]), (string)row["VolCurve"], "");
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }

            DataTable tablePipes = IniFile.loadSection(lines, "PIPES", new string[] { "ID", "Node1", "Node2", "Length", "Diameter", "Roughness", "MinorLoss", "Status" }, tab);
            if (tablePipes != null)
            {
                foreach (DataRow row in tablePipes.Rows)
                {
                    try
                    {
                        addPipe((string)row["ID"], (string)row["Node1"], (string)row["Node2"], ExtConvert.ToDouble((string)row["Length"]), ExtConvert.ToDouble((string)row["Diameter"]), ExtConvert.ToDouble((string)row["Roughness"]), ExtConvert.ToDouble((string)row["MinorLoss"]), (string)row["Status"], "");
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }

            // PUMPS rows are split on tabs and spaces into the ID, two nodes and up to four
            // keyword and value pairs. Each pump is created with zero power and speed and empty
            // head and pattern, then each recognised keyword overwrites one field; unrecognised
            // keywords are ignored.
            DataTable tablePumps = IniFile.loadSection(lines, "PUMPS", new string[] { "ID", "Node1", "Node2", "Cmd1", "Value1", "Cmd2", "Value2", "Cmd3", "Value3", "Cmd4", "Value4" }, new char[] { '\t', ' ' });
            if (tablePumps != null)
            {
                foreach (DataRow row in tablePumps.Rows)
                {
                    try
                    {
                        Pump pump = addPump((string)row["ID"], (string)row["Node1"], (string)row["Node2"], 0, 0, "", "");
                        for (int i = 1; i <= 4; i++)
                        {
                            string command = (string)row["Cmd" + i.ToString()];
                            string valueColumn = "Value" + i.ToString();
                            if (command.Equals("POWER"))
                                pump.Power = ExtConvert.ToDouble((string)row[valueColumn]);
                            else if (command.Equals("HEAD"))
                                pump.Head = (string)row[valueColumn];
                            else if (command.Equals("SPEED"))
                                pump.Speed = ExtConvert.ToDouble((string)row[valueColumn]);
                            else if (command.Equals("PATTERN"))
                                pump.Pattern = (string)row[valueColumn];
                        }
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }

            // Every valve row goes through addValve, so its Settings column must parse as a
            // number.
            DataTable tableValves = IniFile.loadSection(lines, "VALVES", new string[] { "ID", "Node1", "Node2", "Diameter", "Type", "Settings", "MinorLoss" }, tab);
            if (tableValves != null)
            {
                foreach (DataRow row in tableValves.Rows)
                {
                    try
                    {
                        addValve((string)row["ID"], (string)row["Node1"], (string)row["Node2"], ExtConvert.ToDouble((string)row["Diameter"]), (string)row["Type"], ExtConvert.ToDouble((string)row["Settings"]), ExtConvert.ToDouble((string)row["MinorLoss"]), "");
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }

            // Read after all node sections, so addCoord can copy each position onto a node object
            // that already exists.
            DataTable tableCoordinates = IniFile.loadSection(lines, "COORDINATES", new string[] { "Node", "X", "Y" }, tab);
            if (tableCoordinates != null)
            {
                foreach (DataRow row in tableCoordinates.Rows)
                {
                    try
                    {
                        addCoord((string)row["Node"], ExtConvert.ToDouble((string)row["X"]), ExtConvert.ToDouble((string)row["Y"]));
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }

            DataTable tableVertices = IniFile.loadSection(lines, "VERTICES", new string[] { "Link", "X", "Y" }, tab);
            if (tableVertices != null)
            {
                foreach (DataRow row in tableVertices.Rows)
                {
                    try
                    {
                        addVertex((string)row["Link"], ExtConvert.ToDouble((string)row["X"]), ExtConvert.ToDouble((string)row["Y"]));
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }

            DataTable tablePolygons = IniFile.loadSection(lines, "Polygons", new string[] { "Sub", "X", "Y" }, tab);
            if (tablePolygons != null)
            {
                foreach (DataRow row in tablePolygons.Rows)
                {
                    try
                    {
                        addPoligonVertex((string)row["Sub"], ExtConvert.ToDouble((string)row["X"]), ExtConvert.ToDouble((string)row["Y"]));
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }

            // curveIndex counts runs of consecutive rows sharing an ID, starting at 1, and picks
            // the matching entry in curveRemarks, which is read from the raw lines. Rows A, A, B
            // with two remarks give both A points remark 1 and the B point remark 2. An ID that
            // reappears after a different one starts a new run.
            DataTable tableCurves = IniFile.loadSection(lines, "CURVES", new string[] { "ID", "X", "Y" }, tab);
            string[] curveRemarks = IniFile.loadRemarksSection(allLines.ToArray(), "CURVES");
            if (tableCurves != null && tableCurves.Rows.Count > 0)
            {
                int curveIndex = 1;
                string currentID = (string)tableCurves.Rows[0]["ID"];
                for (int i = 0; i < tableCurves.Rows.Count; i++)
                {
                    try
                    {
                        DataRow row = tableCurves.Rows[i];
                        Curve curve = addCurve((string)row["ID"], ExtConvert.ToDouble((string)row["X"]), ExtConvert.ToDouble((string)row["Y"]));
                        // The index moves forward before the remark is applied, so the first point
                        // of a new ID already receives that ID's remark.
                        if ((string)row["ID"] != currentID)
                        {
                            curveIndex++;
                            currentID = (string)row["ID"];
                        }
                        if (curve != null && curveRemarks != null && curveRemarks.Length >= curveIndex)
                        {
                            // Drops the remark's first character and splits the rest at ':',
                            // ignoring empty pieces: a remark "xPUMP:Main" sets curveType "PUMP"
                            // and description "Main". With fewer than two pieces both fields stay
                            // null, and an empty remark makes Substring throw, which ends the
                            // CURVES section.
                            string[] remark = curveRemarks[curveIndex - 1].Substring(1).Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                            if (remark != null && remark.Length >= 2)
                            {
                                curve.curveType = remark[0];
                                curve.description = remark[1];
                            }
                        }
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }

            DataTable tableControls = IniFile.loadSection(lines, "CONTROLS", new string[] { "Description" }, tab);
            if (tableControls != null)
            {
                foreach (DataRow row in tableControls.Rows)
                {
                    try
                    {
                        addControl((string)row["Description"]);
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }

            DataTable tableRules = IniFile.loadSection(lines, "RULES", new string[] { "Description" }, tab);
            if (tableRules != null)
            {
                foreach (DataRow row in tableRules.Rows)
                {
                    try
                    {
                        addRule((string)row["Description"]);
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }

            // LABELS rows are split on both tab and space into X, Y and text.
            DataTable tableLabels = IniFile.loadSection(lines, "LABELS", new string[] { "X", "Y", "text" }, new char[] { '\t', ' ' });
            if (tableLabels != null)
            {
                foreach (DataRow row in tableLabels.Rows)
                {
                    try
                    {
                        addLabel(ExtConvert.ToDouble((string)row["X"]), ExtConvert.ToDouble((string)row["Y"]), (string)row["text"]);
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }

            DataTable tablePatterns = IniFile.loadSection(lines, "PATTERNS", new string[] { "ID", "C1", "C2", "C3", "C4", "C5", "C6" }, tab);
            if (tablePatterns != null)
            {
                foreach (DataRow row in tablePatterns.Rows)
                {
                    try
                    {
                        addPattern((string)row["ID"], ExtConvert.ToDouble((string)row["C1"]), ExtConvert.ToDouble((string)row["C2"]), ExtConvert.ToDouble((string)row["C3"]), ExtConvert.ToDouble((string)row["C4"]), ExtConvert.ToDouble((string)row["C5"]), ExtConvert.ToDouble((string)row["C6"]));
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }

            DataTable tableDemands = IniFile.loadSection(lines, "DEMANDS", new string[] { "ID", "BaseDemand", "DemandPattern", "Category" }, tab);
            if (tableDemands != null)
            {
                foreach (DataRow row in tableDemands.Rows)
                {
                    try
                    {
                        addDemand((string)row["ID"], ExtConvert.ToDouble((string)row["BaseDemand"]), (string)row["DemandPattern"], (string)row["Category"]);
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }

            DataTable tableQuality = IniFile.loadSection(lines, "QUALITY", new string[] { "ID", "InitialQuality" }, tab);
            if (tableQuality != null)
            {
                foreach (DataRow row in tableQuality.Rows)
                {
                    try
                    {
                        addQuality((string)row["ID"], ExtConvert.ToDouble((string)row["InitialQuality"]));
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }

            DataTable tableSources = IniFile.loadSection(lines, "SOURCES", new string[] { "ID", "Type", "Quality", "Pattern" }, tab);
            if (tableSources != null)
            {
                foreach (DataRow row in tableSources.Rows)
                {
                    try
                    {
                        addSource((string)row["ID"], (string)row["Type"], ExtConvert.ToDouble((string)row["Quality"]), (string)row["Pattern"]);
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }

            // REACTIONS rows are split on spaces as well as tabs into command, parameter and
            // value.
            DataTable tableReactions = IniFile.loadSection(lines, "REACTIONS", new string[] { "Command", "Parameter", "Value" }, new char[] { ' ', '\t' });
            if (tableReactions != null)
            {
                foreach (DataRow row in tableReactions.Rows)
                {
                    try
                    {
                        addReaction((string)row["Command"], (string)row["Parameter"], ExtConvert.ToDouble((string)row["Value"]));
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }

            DataTable tableMixing = IniFile.loadSection(lines, "MIXING", new string[] { "Tank", "Model" }, tab);
            if (tableMixing != null)
            {
                foreach (DataRow row in tableMixing.Rows)
                {
                    try
                    {
                        addMixing((string)row["Tank"], (string)row["Model"]);
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }

            // Each backdrop row always yields four parameters, P1 to P4.
            DataTable tableBackdrop = IniFile.loadSection(lines, "BACKDROP", new string[] { "Command", "P1", "P2", "P3", "P4" }, tab);
            if (tableBackdrop != null)
            {
                foreach (DataRow row in tableBackdrop.Rows)
                {
                    try
                    {
                        addBackdropEntry((string)row["Command"], new string[] { (string)row["P1"], (string)row["P2"], (string)row["P3"], (string)row["P4"] });
                    }
                    catch (Exception)
                    {
                        // BACKDROP is the last section read, so returning here ends import just as
                        // a break would.
                        return;
                    }
                }
            }
        }

        public void calculate2()
        {
        }

        /// <summary>
        /// Runs the solver executable on an existing .inp file, passing the input, report and
        /// binary output paths as quoted arguments; report and output sit beside the input with
        /// extensions rpt and out, so "net.inp" gives "net.rpt" and "net.out". Any exception is
        /// caught and ignored, including one from starting the program or reading the report, and
        /// errors then keeps whatever loadErrors last stored.
        /// </summary>
        public void calculate(string filenameEPANET, string filenameInp)
        {
            try
            {
                string filenameRpt = Path.ChangeExtension(filenameInp, "rpt");
                string filenameOut = Path.ChangeExtension(filenameInp, "out");
                // Old results are deleted first so a report or output from an earlier run is not
                // read back if the solver writes nothing; File.Delete does nothing when the file
                // is absent.
                File.Delete(filenameRpt);
                File.Delete(filenameOut);
                Process process = new Process();
                process.StartInfo.FileName = filenameEPANET;
                process.StartInfo.Arguments = "\"" + filenameInp + "\" \"" + filenameRpt + "\" \"" + filenameOut + "\"";
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardOutput = true;
                process.Start();
                // Standard output is read to the end before WaitForExit, so the child process
                // cannot block on a full output pipe while this process waits for it to exit.
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // Reads the report just written; if the solver produced none, StreamReader throws
                // and the catch above absorbs it.
                loadErrors(filenameRpt);
            }
            catch (Exception)
            {
            }
        }

        public double[] getLinkResult(int link, double t)
        {
            return null;
        }

        public double[] getNodeResult(int node, double t)
        {
            return null;
        }

        /// <summary>
        /// Returns the Name of the first coords entry whose distance from (x, y) is strictly less
        /// than prec, in list order rather than the nearest, or "" when none qualifies. A point at
        /// (3, 4) queried from (0, 0) is 5 away, so it is found with prec 5.1 but not with prec 5.
        /// The name may belong to any node kind.
        /// </summary>
        public string findJunction(double x, double y, double prec)
        {
            foreach (linkPoint point in coords)
            {
                if (Math.Sqrt(Math.Pow(point.x - x, 2) + Math.Pow(point.y - y, 2)) < prec)
                    return point.Name;
            }
            return "";
        }

        /// <summary>
        /// Reads a 32-bit length prefix, then that many characters.
        /// </summary>
        private string getStringFromBin(BinaryReader reader)
        {
            int length = reader.ReadInt32();
            return getStringFromBin(reader, length);
        }

        /// <summary>
        /// Reads n characters and keeps only those before the first NUL, so padded fixed-width
        /// fields such as 32-character IDs come back without padding. All n characters are still
        /// consumed, which keeps the stream aligned on the next field; with BinaryReader's default
        /// UTF-8 decoding, that is n bytes for ASCII text.
        /// </summary>
        private string getStringFromBin(BinaryReader reader, int n)
        {
            char[] chars = reader.ReadChars(n);
            string result = "";
            if (chars != null)
            {
                foreach (char ch in chars)
                {
                    if (Convert.ToInt16(ch) == 0)
                        break;
                    result += ch.ToString();
                }
            }
            return result;
        }

        private double UCF(int u)
        {
            return 0;
        }

        /// <summary>
        /// Parses an EPANET binary output stream in three passes. It jumps to 12 bytes before the
        /// end for the period count and warning flag, rewinds to read the header, then reads one
        /// block per reporting period. A helper returning false closes the reader and throws. On
        /// success the reader is closed, which also closes sInput, and results are copied onto the
        /// model when requested and errorCode is 0. Returns the warning flag from the file.
        /// </summary>
        public int loadOutput(Stream sInput, bool bRetriveResult)
        {
            BinaryReader reader = new BinaryReader(sInput);
            // The closing 12 bytes hold three integers, of which only the first two are read here.
            sInput.Seek(-12, SeekOrigin.End);
            Nperiods = reader.ReadInt32();
            int warningFlag = reader.ReadInt32();
            sInput.Seek(0, SeekOrigin.Begin);
            if (!loadOutputOpen(reader))
            {
                reader.Close();
                throw new Exception("impossibile leggere i risultati di EPANET");
            }
            // Sized from the header counts, with 4 values per node and 8 per link each period,
            // matching loadOutputStep: 10 periods and 50 nodes give 10 × 50 × 4 = 2000 floats in
            // nodesResultData.
            nodesResultData = new float[Nperiods, NnodeResults, 4];
            linksResultData = new float[Nperiods, NlinkResults, 8];
            for (int period = 0; period < Nperiods; period++)
            {
                // Periods are passed to loadOutputStep counted from 1, which subtracts 1 to index
                // the arrays.
                if (!loadOutputStep(reader, period + 1))
                {
                    reader.Close();
                    throw new Exception("impossibile leggere i risultati di EPANET");
                }
            }
            if (!loadOutputEnd(reader))
            {
                reader.Close();
                throw new Exception("impossibile leggere i risultati di EPANET");
            }
            reader.Close();
            if (errorCode == 0 & bRetriveResult)
                retrieveResults();
            return warningFlag;
        }

        /// <summary>
        /// Reads the header in file order and keeps only the element counts, the report timing
        /// values and the node and link names. Every other field is still read, because the period
        /// blocks read by loadOutputStep start right after the last header value. It always returns
        /// true; a stream shorter than the header makes BinaryReader throw EndOfStreamException
        /// instead.
        /// </summary>
        public bool loadOutputOpen(BinaryReader reader)
        {
            magic = reader.ReadInt32();
            version = reader.ReadInt32();
            NnodeResults = reader.ReadInt32();
            int tankCount = reader.ReadInt32();
            NlinkResults = reader.ReadInt32();
            int pumpCount = reader.ReadInt32();
            // Six more header integers are read only to advance the stream.
            reader.ReadInt32();
            reader.ReadInt32();
            reader.ReadInt32();
            reader.ReadInt32();
            reader.ReadInt32();
            reader.ReadInt32();
            RepStart = reader.ReadInt32();
            RepStep = reader.ReadInt32();
            Durata = reader.ReadInt32();
            // Seven fixed-width text fields of 80, 80, 80, 260, 260, 32 and 32 characters are
            // skipped the same way.
            getStringFromBin(reader, 80);
            getStringFromBin(reader, 80);
            getStringFromBin(reader, 80);
            getStringFromBin(reader, 260);
            getStringFromBin(reader, 260);
            getStringFromBin(reader, 32);
            getStringFromBin(reader, 32);

            // Node names are 32-character fields in node index order; retrieveResults pairs
            // position i here with node position i in every result block.
            nodeNamesResults = new string[NnodeResults];
            for (int i = 0; i < NnodeResults; i++)
                nodeNamesResults[i] = getStringFromBin(reader, 32);

            // Link names, then start nodes, end nodes and type codes, each as a full run over all
            // links rather than one record per link.
            linkNamesResults = new string[NlinkResults];
            int[] linkStartNodes = new int[NlinkResults];
            int[] linkEndNodes = new int[NlinkResults];
            int[] linkTypeCodes = new int[NlinkResults];
            for (int i = 0; i < NlinkResults; i++)
                linkNamesResults[i] = getStringFromBin(reader, 32);
            for (int i = 0; i < NlinkResults; i++)
                linkStartNodes[i] = reader.ReadInt32();
            for (int i = 0; i < NlinkResults; i++)
                linkEndNodes[i] = reader.ReadInt32();
            for (int i = 0; i < NlinkResults; i++)
                linkTypeCodes[i] = reader.ReadInt32();

            // Tank and pump counts from the header size these temporary arrays; their contents are
            // discarded when the method returns.
            int[] tankNodeIndexes = new int[tankCount];
            float[] tankAreas = new float[tankCount];
            for (int i = 0; i < tankCount; i++)
                tankNodeIndexes[i] = reader.ReadInt32();
            for (int i = 0; i < tankCount; i++)
                tankAreas[i] = reader.ReadSingle();

            float[] nodeElevations = new float[NnodeResults];
            for (int i = 0; i < NnodeResults; i++)
                nodeElevations[i] = reader.ReadSingle();

            float[] linkLengths = new float[NlinkResults];
            float[] linkDiameters = new float[NlinkResults];
            for (int i = 0; i < NlinkResults; i++)
                linkLengths[i] = reader.ReadSingle();
            for (int i = 0; i < NlinkResults; i++)
                linkDiameters[i] = reader.ReadSingle();

            // Each pump record is a link index followed by six floats, read together before the
            // next pump.
            int[] pumpLinkIndexes = new int[pumpCount];
            float[,] pumpData = new float[pumpCount, 6];
            for (int i = 0; i < pumpCount; i++)
            {
                pumpLinkIndexes[i] = reader.ReadInt32();
                for (int j = 0; j < 6; j++)
                    pumpData[i, j] = reader.ReadSingle();
            }
            // One trailing float follows the pump records, and the first period block starts
            // directly after it.
            reader.ReadSingle();
            return true;
        }

        /// <summary>
        /// Fills period N, counted from 1, with four node variables and then eight link variables.
        /// The file stores each variable for all nodes or links in index order, so the outer loop
        /// runs over variables and the inner over elements. retrieveResults reads index 0 as node
        /// demand and link flow, 1 as node head and link velocity, and 2 as link headloss.
        /// </summary>
        public bool loadOutputStep(BinaryReader reader, int N)
        {
            for (int variable = 0; variable < 4; variable++)
            {
                for (int node = 0; node < NnodeResults; node++)
                    nodesResultData[N - 1, node, variable] = reader.ReadSingle();
            }
            for (int variable = 0; variable < 8; variable++)
            {
                for (int link = 0; link < NlinkResults; link++)
                    linksResultData[N - 1, link, variable] = reader.ReadSingle();
            }
            return true;
        }

        public bool loadOutputEnd(BinaryReader reader)
        {
            return true;
        }

        /// <summary>
        /// Divides by 1000 only when UNITS is exactly "LPS", so 25 becomes 0.025; every other unit
        /// passes the value through.
        /// </summary>
        private double getConvSimulMC_SEC(double value)
        {
            if (options.UNITS.Equals("LPS"))
                return value / 1000;
            return value;
        }

        /// <summary>
        /// Multiplies by 100 when the flow units are SI, so 0.3 becomes 30.
        /// </summary>
        private double getConvSimulCM(double value)
        {
            double result = value;
            if (options.isSI())
                result *= 100;
            return result;
        }

        private double getConvSimulM(double value)
        {
            return value;
        }

        private double getConvSimulMQ(double value)
        {
            return value;
        }

        private double getConvSimulMC(double value)
        {
            return value;
        }

        private double getConvSimulM_SEC(double value)
        {
            return value;
        }

        /// <summary>
        /// Looks in junctions, then reservoirs, then tanks. Returns (0, 0) for an unknown ID, and
        /// also for a known node that addCoord never positioned, since x and y default to 0; the
        /// node's hasCoord field tells these cases apart.
        /// </summary>
        public point3D getPoint(string ID)
        {
            point3D point = new point3D(0, 0);
            Junction junction = findJunction(ID);
            if (junction != null)
            {
                point.x = junction.x;
                point.y = junction.y;
            }
            else
            {
                Reservoir reservoir = findReservoir(ID);
                if (reservoir != null)
                {
                    point.x = reservoir.x;
                    point.y = reservoir.y;
                }
                else
                {
                    Tank tank = findTank(ID);
                    if (tank != null)
                    {
                        point.x = tank.x;
                        point.y = tank.y;
                    }
                }
            }
            return point;
        }

        /// <summary>
        /// Builds a two-point line from the start node's position to the end node's, without the
        /// link's entries in vertices.
        /// </summary>
        public point3D[] getLinkPolyline(string Node1, string Node2)
        {
            List<point3D> points = new List<point3D>();
            points.Add(getPoint(Node1));
            points.Add(getPoint(Node2));
            return points.ToArray();
        }

        public void execute()
        {
        }

        /// <summary>
        /// One error parsed from the solver report; link and bodymessage start empty and are filled
        /// by loadErrors only for codes 202 and 223.
        /// </summary>
        public class MsgError
        {
            public MsgError(int code, string message)
            {
                this.code = code;
                this.message = message;
                this.link = "";
                this.bodymessage = "";
            }
            public int code;
            public string message;
            public string link;
            public string bodymessage;
        };

        /// <summary>
        /// Field initializers give the defaults used until import or a caller changes them; with
        /// the default UNITS of "CFS", isSI returns false, so the SI conversion methods do convert
        /// values.
        /// </summary>
        public class Options
        {
            public int DAMP_LIMIT;
            public double LIMITING_POTENTIAL;
            public double ROUGHNESS_CORRELATION;
            public double GLOBAL_PRICE;
            public double DEMAND_CHARGE;

            public bool isSI() //definisce se l'unità di misura utilizzata è il sistema Sistema Internazionale
            {
                // The comparison is exact and case-sensitive, so "lps" is not treated as SI.
                if (UNITS.Equals("CMS") || UNITS.Equals("LPS") || UNITS.Equals("MLD"))
                    return true;
                else
                    return false;
            }
            public string UNITS = "CFS";
            public string HEAD_LOSS = "H-W";
            public double SPECIFIC_GRAVITY = 1;
            public double VISCOSITY = 1;
            public int TRIALS = 40;
            public double ACCURACY = 0.001;
            public string UNBALANCED = "continue";
            public string PATTERN = "1";
            public double DEMAND_MULTIPLIER = 1;
            public double EMITTENT_EXPONENT = .5;
            public int CHECK_FREQ = 2;
            public int MAX_CHECK = 10;
            public string QUALITY = "Chlorine mg/L";
            public double DIFFUSITY = 1;
            public double TOLERANCE = .01;
            public string STATUS = "FULL";
            public int ORDER_BULK = 1;
            public int ORDER_TANK = 1;
            public int ORDER_WALL = 1;
            public double GLOBAL_BULK = -.5;
            public double GLOBAL_WALL = -1;
            public double GLOBAL_EFFICIENCY = .75;
            /// <summary>
            /// Time settings are kept as text and written to [TIMES] exactly as stored.
            /// </summary>
            public string DURATION = "24:00";
            public string HYDRAULIC_TIMESTEP = "1:00";
            public string QUALITY_TIMESTEP = "0:05";
            public string PATTERN_TIMESTEP = "2:00";
            public string PATTERN_START = "0:00";
            public string REPORT_TIMESTEP = "1:00";
            public string REPORT_START = "0:00";
            public string START_CLOCKTIME = "12 am";
            public string STATISTIC = "None";
        }

        /* 
         * Nodes
         */
        public class Junction
        {
            /// <summary>
            /// x, y and hasCoord are set later by addCoord; Demand_time and Head_time stay null
            /// until retrieveResults allocates one slot per output period.
            /// </summary>
            public Junction(string ID, double Elevation, double BaseDemand, string DemandPattern)
            {
                this.ID = ID;
                this.Elevation = Elevation;
                this.BaseDemand = BaseDemand;
                this.DemandPattern = DemandPattern;
            }
            public string ID;
            public double Elevation;
            public double BaseDemand;
            public string DemandPattern;
            public string Description;
            public string Tag;
            public double x;
            public double y;
            public bool hasCoord;
            public double[] Demand_time, Head_time;
        }

        public class Reservoir
        {
            /// <summary>
            /// Demand_time is the only result series retrieveResults fills for a reservoir.
            /// </summary>
            public Reservoir(string ID, double Head, string Pattern)
            {
                this.ID = ID;
                this.Head = Head;
                this.Pattern = Pattern;
            }
            public string ID;
            public double Head;
            public string Pattern;
            public double InitialQuality;
            public string SourceQuality;
            public string Description;
            public double x;
            public double y;
            public bool hasCoord;
            public string Tag;
            public double[] Demand_time;
        }

        public class Tank
        {
            /// <summary>
            /// Head_time is the only result series retrieveResults fills for a tank.
            /// </summary>
            public Tank(string ID, double Elevation, double InitLevel, double MinLevel, double MaxLevel, double Diameter, double MinVol, string VolCurve)
            {
                this.ID = ID;
                this.Elevation = Elevation;
                this.InitLevel = InitLevel;
                this.MinLevel = MinLevel;
                this.MaxLevel = MaxLevel;
                this.Diameter = Diameter;
                this.MinVol = MinVol;
                this.VolCurve = VolCurve;
            }
            public string ID;
            public double Elevation;
            public double InitLevel;
            public double MinLevel;
            public double MaxLevel;
            public double Diameter;
            public double MinVol;
            public string VolCurve;
            public double x;
            public double y;
            public bool hasCoord;
            public string Tag;
            public double[] Head_time;
        }

        /* 
         * Links
         */
        public class Pipe
        {
            /// <summary>
            /// Flow_time, Velocity_time and Headloss_time receive one value per period from
            /// retrieveResults, matched through the pipe's "p." code.
            /// </summary>
            public Pipe(string ID, string Node1, string Node2, double Length, double Diameter, double Roughness, double MinorLoss, string Status)
            {
                this.ID = ID;
                this.Node1 = Node1;
                this.Node2 = Node2;
                this.Length = Length;
                this.Diameter = Diameter;
                this.Roughness = Roughness;
                this.MinorLoss = MinorLoss;
                this.Status = Status;
            }
            public string ID;
            public string Node1;
            public string Node2;
            public double Length;
            public double Diameter;
            public double Roughness;
            public double MinorLoss;
            public string Status;
            public double BulkCoeff;
            public double WallCoeff;
            public string Description;
            public string Tag;
            public double[] Flow_time;
            public double[] Velocity_time;
            public double[] Headloss_time;
        }

        /// <summary>
        /// Power, Speed, Head and Pattern also serve as presence flags for getAsInpFile, where 0 or
        /// "" leaves the keyword out; Head and Pattern default to "" so whichever constructor runs
        /// leaves them comparable.
        /// </summary>
        public class Pump
        {
            /**
             * the this.Head is the head curve
             * the this.power is the power in HP or KW
             */
            public Pump(string ID, string Node1, string Node2, string Head)
            {
                this.ID = ID;
                this.Node1 = Node1;
                this.Node2 = Node2;
                this.Head = Head;
            }
            /// <summary>
            /// Leaves Head at its "" initializer, so no HEAD keyword is written for a pump built
            /// this way.
            /// </summary>
            public Pump(string ID, string Node1, string Node2, double Power, double Speed, string Pattern)
            {
                this.ID = ID;
                this.Node1 = Node1;
                this.Node2 = Node2;
                this.Power = Power;
                this.Speed = Speed;
                this.Pattern = Pattern;
            }
            public string ID;
            public string Node1;
            public string Node2;
            public double Power;
            public double Speed;
            public string Tag;
            public string Head="";
            public string Pattern="";
        }

        /// <summary>
        /// Curve defaults to "" and is written only when TYPE is "GPV"; for a valve built with the
        /// curve constructor, setting and minorloss stay 0.
        /// </summary>
        public class Valve
        {
            /**
             * the TYPE of Valve can be:
             *     PRV Pressure Reducing Valve
             *     PSV Pressure Sustaining Valve
             *     PBV Pressure Breaker Valve
             *     FCV Flow Control Valve
             *     TCV Throttle Control Valve
             *     PCV Pump Control Valve
             *     GPV General Purpose Valve
             */
            public Valve(string ID, string Node1, string Node2, double Diameter, string TYPE, double setting, double minorloss)
            {
                this.ID = ID;
                this.Node1 = Node1;
                this.Node2 = Node2;
                this.Diameter = Diameter;
                this.TYPE = TYPE;
                this.setting = setting;
                this.minorloss = minorloss;
            }
            public Valve(string ID, string Node1, string Node2, double Diameter, string TYPE, string Curve)
            {
                this.ID = ID;
                this.Node1 = Node1;
                this.Node2 = Node2;
                this.Diameter = Diameter;
                this.TYPE = TYPE;
                this.Curve = Curve;
            }
            public string ID;
            public string Node1;
            public string Node2;
            public double Diameter;
            public string TYPE;
            public double setting;
            public double minorloss;
            public string Tag;
            public string Curve="";
        }        

        public class Label
        {
            public Label(double X, double Y, string text)
            {
                this.X = X;
                this.Y = Y;
                this.text = text;
            }
            public double X;
            public double Y;
            public string text;
        };

        public class Pattern
        {
            public Pattern(string ID, double C1, double C2, double C3, double C4, double C5, double C6)
            {
                this.ID = ID;
                this.C1 = C1;
                this.C2 = C2;
                this.C3 = C3;
                this.C4 = C4;
                this.C5 = C5;
                this.C6 = C6;
            }
            public string ID = "";
            public double C1;
            public double C2;
            public double C3;
            public double C4;
            public double C5;
            public double C6;

            /// <summary>
            /// Joins C1 to C6 in order with ';', each formatted by ExtConvert.ToString.
            /// </summary>
            public string getParameters()
            {
                return ExtConvert.ToString(C1) + ";" + ExtConvert.ToString(C2) + ";" + ExtConvert.ToString(C3) + ";" + ExtConvert.ToString(C4) + ";" + ExtConvert.ToString(C5) + ";" + ExtConvert.ToString(C6);
            }
        }

        /// <summary>
        /// One point of a named curve; curveType and description come from the remark lines during
        /// import, and ToSI(Curve) converts only when curveType is "PUMP".
        /// </summary>
        public class Curve
        {
            public Curve(string ID, double X, double Y)
            {
                this.ID = ID;
                this.X = X;
                this.Y = Y;
            }
            public string ID;
            public double X;
            public double Y;
            public string curveType;
            public string description;
        }

        public class Control
        {
            public Control(string Description)
            {
                this.Description = Description;
            }
            public string Description;
        }

        public class Rule
        {
            public Rule(string Description)
            {
                this.Description = Description;
            }
            public string Description;
        }

        public class Demand
        {
            public Demand(string ID, double BaseDemand, string DemandPattern, string Category)
            {
                this.ID = ID;
                this.BaseDemand = BaseDemand;
                this.DemandPattern = DemandPattern;
                this.Category = Category;
            }
            public string ID;
            public double BaseDemand;
            public string DemandPattern;
            public string Category;
        }

        public class Emitter
        {
            public Emitter(string ID, double FlowCoefficient)
            {
                this.ID = ID;
                this.FlowCoefficient = FlowCoefficient;
            }
            public string ID;
            public double FlowCoefficient;
        }

        public class Mixing
        {
            public Mixing(string tank, string model)
            {
                this.tank = tank;
                this.model = model;
            }
            public string tank;
            public string model;
        }

        public class Quality
        {
            public Quality(string ID, double InitialQuality)
            {
                this.ID = ID;
                this.InitialQuality = InitialQuality;
            }
            public string ID;
            public double InitialQuality;
        }

        public class Source
        {
            public Source(string ID, string Type, double Quality, string Pattern)
            {
                this.ID = ID;
                this.Type = Type;
                this.Quality = Quality;
                this.Pattern = Pattern;
            }
            public string ID;
            public string Type;
            public double Quality;
            public string Pattern;
        }

        public class Reaction
        {
            public Reaction(string command, string parameter, double value)
            {
                this.command = command;
                this.parameter = parameter;
                this.value = value;
            }
            public string command;
            public string parameter;
            public double value;
        }

        public class BackdropEntry
        {
            public BackdropEntry(string command, string[] parameters)
            {
                this.command = command;
                this.parameters = parameters;
            }
            public string command;
            public string[] parameters;
        }

        /// <summary>
        /// A coordinate pair with a name: the node ID in coords, the link ID in vertices and the
        /// polygon name in polygons.
        /// </summary>
        public class linkPoint : point3D
        {
            public linkPoint(string Name, double x, double y) : base(x, y)
            {
                this.Name = Name;
            }
            public string Name;
        }

        /// <summary>
        /// Rows are indexed by ConversionType; ToSI_L and FromSI_L use only the LENGTH row, as the
        /// ratio of column 1 to column 0 or its inverse.
        /// </summary>
        public static double[,] Ucf = {
                      { 43200.0, 1.09728e+06 },
                      { 12.0, 304.8 },
                      { 1.0368e+06, 2.633472e+07 },
                      { 1.0, 0.3048 },
                      { 2.2956e-05, 9.2903e-06 },
                      { 1.0, 0.02832 },
                      { 1.0, 1.608 },
                      { 1.0, 1.8 },
                      { 2.203e-06, 1e-06 },
                      { 43560.0, 3048.0 }
                };

        /// <summary>
        /// ToLps uses only entries 4 and 1 of this table.
        /// </summary>
        public static double[] Qcf = { 1.0, 448.831, 0.64632, 0.02832, 28.317, 2.4466 };

        /// <summary>
        /// Returns the value unchanged when the flow units are SI; otherwise scales by Ucf[LENGTH,
        /// 1] / Ucf[LENGTH, 0], so 10 becomes 10 × 0.3048 / 1.0 = 3.048.
        /// </summary>
        public double ToSI_L(double value)
        {
            if (options.isSI()) return value;
            return value * Ucf[(int)ConversionType.LENGTH, 1] / Ucf[(int)ConversionType.LENGTH, 0];
        }

        /// <summary>
        /// Multiplies by 25.4 unless the flow units are SI, so 4 becomes 101.6.
        /// </summary>
        public double ToSI_Diameter(double value)
        {
            if (options.isSI()) return value;
            return value * 25.4;
        }

        /// <summary>
        /// Changes only curves whose curveType is exactly "PUMP", and only when the units are not
        /// SI: X goes through ToLps and Y through ToSI_L, each rounded to four decimals. ToLps
        /// converts only from GPM, so with other US flow units X is just rounded.
        /// </summary>
        public void ToSI(Curve curve)
        {
            if (options.isSI()) return;
            if (curve.curveType == "PUMP")
            {
                //flow 1 LPS = 15.850323 GPM
                curve.X = Math.Round(ToLps(curve.X), 4);
                //head 1 ft = 0.3048 m
                curve.Y = Math.Round(ToSI_L(curve.Y), 4);
            }
        }

        public void ToSI(Control control)
        {
            if (control.Description == "") return;
            string[] codes = control.Description.Split(' ');
            if (codes != null && control.Description.ToUpper().Contains("IF NODE") && codes.Length == 8)
            {
                double value = Convert.ToDouble(codes[7]);
                value = ToSI_L(value);
                control.Description = String.Format("{0} {1} {2} {3} {4} {5} {6} {7}", codes[0], codes[1], codes[2], codes[3], codes[4], codes[5], codes[6], value.ToString());
            }
        }

        public void ToSI(Rule rule)
        {
            int idx = rule.Description.IndexOf("BELOW ");
            if (idx != -1)
            {
                double value = Convert.ToDouble(rule.Description.Substring(idx + 6));
                value = Math.Round(ToSI_L(value), 4);
                rule.Description = rule.Description.Substring(0, idx) + "BELOW " + value.ToString();
                return;
            }
            idx = rule.Description.IndexOf("ABOVE ");
            if (idx != -1)
            {
                double value = Convert.ToDouble(rule.Description.Substring(idx + 6));
                value = Math.Round(ToSI_L(value), 4);
                rule.Description = rule.Description.Substring(0, idx) + "ABOVE " + value.ToString();
                return;
            }
        }

        /// <summary>
        /// Inverse of ToSI_L: 3.048 becomes 3.048 × 1.0 / 0.3048 = 10 when the units are not SI.
        /// </summary>
        public double FromSI_L(double value)
        {
            if (options.isSI()) return value;
            return value * Ucf[(int)ConversionType.LENGTH, 0] / Ucf[(int)ConversionType.LENGTH, 1];
        }

        /// <summary>
        /// Converts only when UNITS is exactly "GPM", multiplying by Qcf[4] / Qcf[1]; any other
        /// unit returns the value as given.
        /// </summary>
        public double ToLps(double value)
        {
            if (options.UNITS == "GPM")
                return value * Qcf[4] / Qcf[1];
            return value;
        }

        public void changeUDM(string newUDM)
        {
        }

        /// <summary>
        /// box[0] collects the minimum corner and box[1] the maximum corner over coords and
        /// vertices, leaving polygons out. With no points, box[0] stays (1e9, 1e9) and box[1] stays
        /// (-1e9, -1e9), so the minimum exceeds the maximum.
        /// </summary>
        public point2D[] getBoundingBox()
        {
            point2D[] box = new point2D[2];
            box[0] = new point2D(1e+09, 1e+09);
            box[1] = new point2D(-1e+09, -1e+09);
            foreach (linkPoint point in coords)
            {
                if (point.x < box[0].x) box[0].x = point.x;
                if (point.y < box[0].y) box[0].y = point.y;
                if (point.x > box[1].x) box[1].x = point.x;
                if (point.y > box[1].y) box[1].y = point.y;
            }
            foreach (linkPoint point in vertices)
            {
                if (point.x < box[0].x) box[0].x = point.x;
                if (point.y < box[0].y) box[0].y = point.y;
                if (point.x > box[1].x) box[1].x = point.x;
                if (point.y > box[1].y) box[1].y = point.y;
            }
            return box;
        }

        /// <summary>
        /// Allocates fresh Nperiods-long arrays on every element, then for each period maps each
        /// output name through nodeTypes or linkTypes to a list position, so code "j.3" writes to
        /// junctions[2]. Junctions get demand and head, reservoirs only demand, tanks only head,
        /// and among links only pipes receive values. Every output name must exist in the
        /// dictionaries, and the model's IDs and list order must be those that produced the output
        /// file.
        /// </summary>
        public void retrieveResults()
        {
            string typeCode;
            foreach (Reservoir reservoir in reservoirs)
                reservoir.Demand_time = new double[Nperiods];
            foreach (Junction junction in junctions)
            {
                junction.Demand_time = new double[Nperiods];
                junction.Head_time = new double[Nperiods];
            }
            foreach (Pipe pipe in pipes)
            {
                pipe.Flow_time = new double[Nperiods];
                pipe.Velocity_time = new double[Nperiods];
                pipe.Headloss_time = new double[Nperiods];
            }
            foreach (Tank tank in tanks)
                tank.Head_time = new double[Nperiods];

            for (int period = 0; period < Nperiods; period++)
            {
                for (int node = 0; node < NnodeResults; node++)
                {
                    string nodeName = nodeNamesResults[node];
                    nodeTypes.TryGetValue(nodeName, out typeCode);
                    if (!typeCode.Equals(""))
                    {
                        double demand = nodesResultData[period, node, 0];
                        double head = nodesResultData[period, node, 1];
                        if (typeCode.StartsWith("j."))
                        {
                            // The digits after the two-character prefix are the 1-based position,
                            // parsed with Convert.ToInt16, so positions above 32767 overflow.
                            int index = Convert.ToInt16(typeCode.Substring(2));
                            junctions[index - 1].Demand_time[period] = demand;
                            junctions[index - 1].Head_time[period] = head;
                        }
                        else if (typeCode.StartsWith("r."))
                        {
                            int index = Convert.ToInt16(typeCode.Substring(2));
                            reservoirs[index - 1].Demand_time[period] = demand;
                        }
                        else if (typeCode.StartsWith("t."))
                        {
                            int index = Convert.ToInt16(typeCode.Substring(2));
                            tanks[index - 1].Head_time[period] = head;
                        }
                    }
                }
                for (int link = 0; link < NlinkResults; link++)
                {
                    string linkName = linkNamesResults[link];
                    linkTypes.TryGetValue(linkName, out typeCode);
                    if (!typeCode.Equals(""))
                    {
                        double flow = linksResultData[period, link, 0];
                        double velocity = linksResultData[period, link, 1];
                        double headloss = linksResultData[period, link, 2];
                        if (typeCode.StartsWith("p."))
                        {
                            int index = Convert.ToInt16(typeCode.Substring(2));
                            pipes[index - 1].Flow_time[period] = flow;
                            pipes[index - 1].Velocity_time[period] = velocity;
                            pipes[index - 1].Headloss_time[period] = headloss;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0 for a null or empty array, otherwise the largest value: {3, -1, 7} gives 7.
        /// </summary>
        public double getMax(double[] result)
        {
            if (result == null || result.Length == 0)
                return 0;
            double max = result[0];
            for (int i = 1; i < result.Length; i++)
            {
                if (result[i] > max)
                    max = result[i];
            }
            return max;
        }

        /// <summary>
        /// Returns 0 for a null or empty array, otherwise the smallest value: {3, -1, 7} gives -1.
        /// </summary>
        public double getMin(double[] result)
        {
            if (result == null || result.Length == 0)
                return 0;
            double min = result[0];
            for (int i = 1; i < result.Length; i++)
            {
                if (result[i] < min)
                    min = result[i];
            }
            return min;
        }

        /// <summary>
        /// Clears errors, then keeps report lines that split at ':' into exactly two non-empty
        /// parts and begin with "System Error" or "Input Error". The code is parsed from character
        /// 12 on: "Input Error 202: Pipe 5 ..." gives "202", and "System Error 101" gives " 101",
        /// which Int16 parsing accepts despite the leading space. Lines with a second ':' are
        /// skipped, and a non-numeric code throws out of the method.
        /// </summary>
        public void loadErrors(string filename)
        {
            errors.Clear();
            using (StreamReader reader = new StreamReader(filename))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] parts = line.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts != null && parts.Length == 2)
                    {
                        if (parts[0].Trim().StartsWith("System Error"))
                            errors.Add(new MsgError(Convert.ToInt16(parts[0].Trim().Substring(12)), parts[1].Trim()));
                        else if (parts[0].Trim().StartsWith("Input Error"))
                            errors.Add(new MsgError(Convert.ToInt16(parts[0].Trim().Substring(12)), parts[1].Trim()));
                    }
                }
                // A second pass adds readable text: for code 202 messages starting with "Pipe",
                // the second word is looked up as a pipe ID and that pipe's Tag becomes link; code
                // 223 always gets a fixed message and an empty link.
                foreach (MsgError error in errors)
                {
                    if (error.code == 202 && error.message.StartsWith("Pipe"))
                    {
                        string[] words = error.message.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        if (words != null && words.Length >= 2)
                        {
                            Pipe pipe = findPipe(words[1]);
                            if (pipe != null)
                            {
                                error.link = pipe.Tag;
                                error.bodymessage = "Valore di input non valido nel pipe: " + error.link;
                            }
                        }
                    }
                    if (error.code == 223)
                    {
                        error.link = "";
                        error.bodymessage = "Non ci sono abbastanza nodi nella rete. Per calcolare è necessario almeno un nodo sorgente/serbatoio ed un nodo giunzione";
                    }
                }
            }
        }

        /// <summary>
        /// Flow unit names listed as choices for the UNITS option.
        /// </summary>
        public static string[] _ListofUnits = { "CFS", "GPM", "MGD", "IMGD", "ADF", "LPS", "LPM", "MLD", "CMH", "CMD" };

        public static string[] _ListofUnitsRP = { "LPS", "LPM", "MLD" };
        private enum FlowUnitsType
        {
            CFS = 0,               /* US units - cubic feet/sec    */
            GPM,                   /*            gals/minute       */
            MGD,                   /*            million gals/day  */
            CMS,                   /* SI units - cubic meters/sec  */
            LPS,                   /*            liters/sec        */
            MLD                    /*            million liters/day*/
        };

        private enum LinkType
        {
            CONDUIT = 0,           /* Link is a conduit */
            PUMP,                  /* Link is a pump    */
            ORIFICE,               /* Link is an orifice*/
            WEIR,                  /* Link is a weir    */
            OUTLET                 /* Link is an outlet */
        };

        private enum NodeType
        {
            JUNCTION = 0,          /* Node is a junction node  */
            OUTFALL,               /* Node is an outfall node  */
            STORAGE,               /* Node is a storage node   */
            DIVIDER,
        };

        private enum InputDataType
        {
            INPUT_TYPE_CODE,
            INPUT_AREA,
            INPUT_INVERT,
            INPUT_MAX_DEPTH,
            INPUT_OFFSET,
            INPUT_LENGTH,
        };

        public static string[] _ListofHeadLoss = { "H-W", "D-W", "C-M" };            // head loss types ( Hazan Williams, Darcy Weisbach, Chezy Manning)
        public static string[] _ListofIfUnbalanced = { "Stop", "Continue" };          // if a network will not converge
        public static string[] _ListofStatusReport = { "NO", "YES", "FULL" };          // Hydraulic and water quality status reporting
        public static string[] _ListofParameter = { "None", "Chemical", "Trace", "Age" };   // quality parameters
        public static string[] _ListofMassUnit = { "mg/L", "ug/L" };                 // mass units
        public static string[] _ListofWallReactionOrder = { "Zero", "First" };                 // wall reaction order
        public static string[] _ListofStatistic = { "None", "Average", "Minimum", "Maximum", "Range" };  // Statistical post-processing flags
        public static string[] _ListofControlTypes = { "Simple", "Rule-Based" };                     // control types file formats
        public static string[] _ListofMixingModels = { "Complete Mixing", "Two-Compartment Mixing", "FIFO Plug Flow", "LIFO Plug Flow" }; // tank mixing models
        public static string[] _ListofSourceTypeQuality = { "Concentration", "Mass Booster", "Setpoint Booster", "Flow Paced Booster" };
        public static string[] _ListofReactionType = { "Bulk", "Wall", "Tank" };

        private enum ConcUnitsType   /* Water quality units on input/output */
        {
            MG,                    /* mg/L (or mg/ft3) */
            UG,
            COUNT
        };

        private enum UnitsType
        {
            US = 0,                /* US unit system */
            SI = 1,                /* SI unit system */
        };

        private enum ConversionType
        {
            RAINFALL = 0,          /* Calculate rainfall depth multiplier */
            RAINDEPTH,             /* Calculate rain depth to rainfall depth multiplier */
            EVAPRATE,              /* Calculate evap. rate multiplier */
            LENGTH,                /* Calculate length (or depth) multiplier */
            LANDAREA,              /* Calculate land area multiplier */
            VOLUME,                /* Calculate volume/area/length multiplier */
            WINDSPEED,             /* Calculate wind speed multiplier */
            TEMPERATURE,           /* Calculate temperature multiplier */
            MASS,                   /* Calculate mass multiplier */
            GWFLOW,
            FLOW
        };

        private enum LinkResultType
        {
            LINK_FLOW = 0,
            LINK_DEPTH,
            LINK_VELOCITY,
            LINK_VOLUME,
            LINK_CAPACITY,
            LINK_QUAL
        };

        private enum NodeResultType
        {
            NODE_DEPTH = 0,
            NODE_HEAD,
            NODE_VOLUME,
            NODE_LATFLOW,
            NODE_INFLOW,
            NODE_OVERFLOW,
            NODE_QUAL
        };

        private enum SubcatchResultType
        {
            SUBCATCH_RAINFALL = 0,        /* Rainfall (in/hr or mm/hr)       */
            SUBCATCH_SNOWDEPTH,           /* Snow depth (in or mm)           */
            SUBCATCH_EVAP,                /* Evaporation (in/day or mm/day)  */
            SUBCATCH_INFIL,               /* Losses (in/hr or mm/hr)         */
            SUBCATCH_RUNOFF,              /* Runoff (flow units)             */
            SUBCATCH_GW_FLOW,             /* Groundwater flow (flow units)   */
            SUBCATCH_GW_ELEV,             /* Groundwater elevation (ft or m) */
            SUBCATCH_SOIL_MOIST,          // soil moisture [-]
            SUBCATCH_WASHOFF,
        };

        private enum SysFlowType
        {
            SYS_TEMPERATURE = 0,
            SYS_RAINFALL,
            SYS_SNOWDEPTH,
            SYS_INFIL,
            SYS_RUNOFF,
            SYS_DWFLOW,
            SYS_GWFLOW,
            SYS_IIFLOW,
            SYS_EXFLOW,
            SYS_INFLOW,
            SYS_FLOODING,
            SYS_OUTFLOW,
            SYS_STORAGE,
            SYS_EVAP
        };

        /// <summary>
        /// Period count from the last bytes of the output file; it sizes the result arrays and
        /// every per-element result series.
        /// </summary>
        public int Nperiods;
        /// <summary>
        /// Node and link counts from the output header; they size the result arrays and the name
        /// arrays.
        /// </summary>
        public int NnodeResults;
        public int NlinkResults;
        /// <summary>
        /// Indexed [period, node, variable] with variables 0 to 3; linksResultData uses the same
        /// layout with variables 0 to 7.
        /// </summary>
        public float[,,] nodesResultData;
        public float[,,] linksResultData;
        /// <summary>
        /// Output IDs in file index order; position i matches the second index of the result
        /// arrays.
        /// </summary>
        public string[] nodeNamesResults;
        public string[] nodeTypesResults;
        public string[] linkNamesResults;
        public string[] linkTypesResults;
        /// <summary>
        /// RepStart, RepStep and Durata hold the raw report start, report step and duration
        /// integers from the output header.
        /// </summary>
        public int RepStart;
        public int RepStep;
        public int Durata;
        private int[] k = new int[10];
    }
}
