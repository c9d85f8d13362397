/*
 * Models a masonry pier as an object that stores its inputs in named variables and derives its
 * stiffness, shear strength and ultimate moment from them. The static add method creates a pier
 * for a wall, and checkCarichi and checkMateriali then store loads and material values that later
 * reads build on. Many getters recompute a value from the others and write it back with setVarD,
 * so reading Vu pulls Vt, Vpf, Mu, sigma, N and A in turn. The remaining overrides supply
 * tooltips, table columns, list commands, a plan line colored by the Impegno results, and a loads
 * drawing for drawmode 11.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiSettoMurario:csiSetto
    {
        /// <summary>
        /// Category titles for the five groups of result properties; the Impegno, Ned, Ved and Med
        /// properties name them in their Category attributes, so editing a title moves those
        /// properties to another group.
        /// </summary>
        public const string catVerifichePiano = "V.1) Verifiche a pressoflessione e taglio nel piano";
        public const string catVerificheFuoriPiano = "V.2) Verifiche a pressoflessione fuori dal piano";
        public const string catVerificheDeformazioni = "V.3) Verifiche deformazioni e rigidezze";
        public const string catVerificheLocali = "V.4) Verifiche locali";
        public const string catVerificheFondazioni = "V.5) Verifiche fondazioni";

        /// <summary>
        /// Uses index 0 and, unlike the other two constructors, never calls init.
        /// </summary>
        public csiSettoMurario(csiComponent component)
            : base(component, 0)
        {
        }

        public csiSettoMurario(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// bInit lets the caller skip init, as the single-argument constructor always does.
        /// </summary>
        public csiSettoMurario(csiComponent component, int index, Boolean bInit)
            : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        /// <summary>
        /// Returns the same name that getTooltip puts before the pier's Nome and that getShape2D
        /// compares with a style's Elemento.
        /// </summary>
        public override string objectName()
        {
            return "SettoMurario";
        }

        public override string objectListName()
        {
            return "SettiMurari";
        }

        /// <summary>
        /// The same type code that add passes to getObject and getNextName, and that each list
        /// command stores as ot_type.
        /// </summary>
        public override int csiType()
        {
            return 3084;
        }

        public override int getIcon(int mode)
        {
            return 128;
        }

        /// <summary>
        /// Only an exact match on viewmodeName adds lines; any other mode gives just
        /// "SettoMurario.&lt;Nome&gt;". Each of the five check modes shows its own Ned, Med, Ved
        /// and Impegno set, numbered 1 to 5.
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string s = objectName() + "." + this.Nome;

            if (mode.viewmodeName == "Geometria setti")
            {
                // The "0.##" format keeps at most two decimals, so an L of 2.345 shows as 2.35 and
                // 2.0 shows as 2.
                s = s + "\r\n" + string.Format("L={0:0.##} A={1:0.##}", L, A);
                s = s + "\r\n" + string.Format("Kx={0:0.##} Ky={1:0.##}", Kx, Ky);
                s = s + "\r\n" + string.Format("Peso={0:0.##} Q={1:0.##}", GG, Q);
            }
            else if (mode.viewmodeName == "Verifiche nel piano")
            {
                s = s + "\r\n" + string.Format("Ned={0:0.##} Med={1:0.##} Ved={2:0.##}", Ned1, Med1, Ved1);
                s = s + "\r\n" + string.Format("Impegno={0:0.##}", Impegno1);
            }
            else if (mode.viewmodeName == "Verifiche fuori piano")
            {
                s = s + "\r\n" + string.Format("Ned={0:0.##} Med={1:0.##} Ved={2:0.##}", Ned2, Med2, Ved2);
                s = s + "\r\n" + string.Format("Impegno={0:0.##}", Impegno2);
            }
            else if (mode.viewmodeName == "Verifiche deformazioni")
            {
                s = s + "\r\n" + string.Format("Ned={0:0.##} Med={1:0.##} Ved={2:0.##}", Ned3, Med3, Ved3);
                s = s + "\r\n" + string.Format("Impegno={0:0.##}", Impegno3);
            }
            else if (mode.viewmodeName == "Verifiche locali")
            {
                s = s + "\r\n" + string.Format("Ned={0:0.##} Med={1:0.##} Ved={2:0.##}", Ned4, Med4, Ved4);
                s = s + "\r\n" + string.Format("Impegno={0:0.##}", Impegno4);
            }
            else if (mode.viewmodeName == "Verifiche terreno")
            {
                s = s + "\r\n" + string.Format("Ned={0:0.##} Med={1:0.##} Ved={2:0.##}", Ned5, Med5, Ved5);
                s = s + "\r\n" + string.Format("Impegno={0:0.##}", Impegno5);
            }
            return s;
        }

        /// <summary>
        /// Starts from the base list and adds names, so hiding in the base is kept.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<String> h = new List<string>(base.getHideProperties());
            // Equals is case-sensitive, so only the exact lowercase "apevani" keeps P visible.
            if (getExt().Equals("apevani") == false)
            {
                h.AddRange(new string[] { "P" });
            }
            // Outside "edimur" this hides all five Impegno values but only Ned1, Med1 and Ved1;
            // the Ned, Med and Ved values of groups 2 to 5 stay visible.
            if (getExt().Equals("edimur") == false)
            {
                h.AddRange(new string[] {"Impegno1", "Impegno2", "Impegno3",
                    "Impegno4", "Impegno5", "Ned1",
                    "Med1", "Ved1"});
            }
            return h.ToArray();
        }

        /// <summary>
        /// Adds five read-only table commands, with cmd 1 and modes 1 to 5, that checkActionCommand
        /// later fills with columns. Each is keyed by its title, and Dictionary.Add throws if the
        /// base already holds a command with one of those titles.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = base.getCommands();

            // The base may return null, so a new dictionary is made to hold the added commands.
            if (cmds == null)
            {
                cmds = new Dictionary<string, csiActionCommand>();
            }

            csiActionCommand c = new csiActionCommand(component, this);
            c.cmd = 1;
            c.bRO = true;
            c.ot_type = csiType();
            c.objID = ID;
            // The mode chosen here selects the column list in checkActionCommand; mode 1 is the
            // only table with resistances and actions.
            c.mode = 1;
            c.title = "Verifiche nel piano";
            c.menu_group = "Tabelle";
            c.icon = 1104;
            c.bDataListView = true;
            c.bListAction = true;
            c.bNoObjAction = true;
            cmds.Add(c.title, c);

            c = new csiActionCommand(component, this);
            c.cmd = 1;
            c.bRO = true;
            c.ot_type = csiType();
            c.objID = ID;
            c.mode = 2;
            c.title = "Verifiche fuori dal piano";
            c.menu_group = "Tabelle";
            c.icon = 1105;
            c.bDataListView = true;
            c.bListAction = true;
            c.bNoObjAction = true;
            cmds.Add(c.title, c);

            c = new csiActionCommand(component, this);
            c.cmd = 1;
            c.bRO = true;
            c.ot_type = csiType();
            c.objID = ID;
            c.mode = 3;
            c.title = "Verifiche deformazioni";
            c.menu_group = "Tabelle";
            c.icon = 1105;
            c.bDataListView = true;
            c.bListAction = true;
            c.bNoObjAction = true;
            cmds.Add(c.title, c);

            c = new csiActionCommand(component, this);
            c.cmd = 1;
            c.bRO = true;
            c.ot_type = csiType();
            c.objID = ID;
            c.mode = 4;
            c.title = "Verifiche locali";
            c.menu_group = "Tabelle";
            c.icon = 1105;
            c.bDataListView = true;
            c.bListAction = true;
            c.bNoObjAction = true;
            cmds.Add(c.title, c);

            c = new csiActionCommand(component, this);
            c.cmd = 1;
            c.bRO = true;
            c.ot_type = csiType();
            c.objID = ID;
            c.mode = 5;
            c.title = "Verifiche fondazione";
            c.menu_group = "Tabelle";
            c.icon = 1105;
            c.bDataListView = true;
            c.bListAction = true;
            c.bNoObjAction = true;
            cmds.Add(c.title, c);

            // This CAD command sets drawmode 11, the value that draw tests for to draw weights and
            // loads; it is added only for the "edimur" ext.
            if (getExt() == "edimur")
            {
                c = new csiActionCommand(component, this);
                c.cmd = 5;
                c.ot_type = csiType();
                c.objID = ID;
                c.title = "Disegna pesi e carichi";
                c.drawmode = 11;
                c.icon = 1058;
                c.bCADView = true;
                cmds.Add(c.title, c);
            }
            return cmds;
        }

        /// <summary>
        /// Changes only cmd 1 commands, setting their semicolon-separated column list from ac.mode,
        /// and returns the same object. Modes other than 0 to 5, and every other cmd, pass through
        /// unchanged.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                {
                    // Mode 0 is the general table; outside "edimur" it lists the full geometry,
                    // load and resistance chain, from L and H through sigma, Vt, Vpf and Vu to E
                    // and G.
                    if (getExt() == "edimur")
                    {
                        ac.columns = "Nome;Piano;Muro;L;A;Q;P;GG";
                    }
                    else
                    {
                        ac.columns = "Nome;Muro;L;H;K;De;Du;t;Lp;A;Q;P;GG;N;tod;fd;sigma;Vt;Vpf;Vu;Mu;E;G";
                    }
                }
                else if (ac.mode == 1)
                {
                    ac.columns = "Nome;Piano;Muro;Ned1;Ved1;Med1;Mu1;Vu1;Impegno1";
                }
                else if (ac.mode == 2)
                {
                    ac.columns = "Nome;Piano;Muro;Impegno2";
                }
                else if (ac.mode == 3)
                {
                    ac.columns = "Nome;Piano;Muro;Impegno3";
                }
                else if (ac.mode == 4)
                {
                    ac.columns = "Nome;Piano;Muro;Impegno4";
                }
                else if (ac.mode == 5)
                {
                    ac.columns = "Nome;Piano;Muro;Impegno5";
                }
            }
            return ac;
        }

        /// <summary>
        /// Creates, fills and registers a new pier. createDataRow runs before setDefault and the
        /// setVar calls so they have a row to write to. The name is made from the wall's name and
        /// "-", or "-" alone without a wall. Only L, H and Lp are stored here; loads and material
        /// values come later from checkCarichi and checkMateriali.
        /// </summary>
        public static csiSettoMurario add(csiComponent component, csiMuro muro, double x, double L, double H, double Lp)
        {
            // The object registered for 3084 must be a csiSettoMurario. The 'as' cast yields
            // null otherwise, and the next line then throws.
            csiSettoMurario s = component.getObject(3084, 0) as csiSettoMurario;
            s.createDataRow();
            s.setDefault();
            s.Nome = component.getNextName(3084, (muro != null ? muro.Nome : "") + "-");
            // Without a wall, Muro and Piano stay at their defaults, and t then reads 0 because
            // getMuro finds nothing.
            if (muro != null)
            {
                s.Muro = muro.Nome;
                s.Piano = muro.getPiano();
            }
            s.setVar("L", L);
            s.setVar("H", H);
            s.setVar("Lp", Lp);
            // addNewObject runs after all values are set, so the pier enters the component already
            // complete.
            component.addNewObject(s);
            return s;
        }

        /// <summary>
        /// Reads tau0, fm, E and G from the pier's own tipologia, multiplies each by cm and divides
        /// by fc; E and G are also multiplied by rf. For example, cm=1, fc=1.5 and tau0=0.06 store
        /// tod=0.04. With no tipologia nothing is written, and earlier values stay.
        /// </summary>
        public void checkMateriali(double cm, double fc, double rf)
        {
            csiTipologia TP = this.getTipologia();
            if (TP != null)
            {
                double tod = cm * TP.getParameter("tau0") / fc;
                double fd = cm * TP.getParameter("fm") / fc;

                double E = cm * TP.getParameter("E") / fc * rf;
                double G = cm * TP.getParameter("G") / fc * rf;
                // These stored values are what the tod, fd, E and G getters return and what
                // calcVt, calcMu and calcKm read.
                setVarD("tod", tod);
                setVarD("fd", fd);
                setVarD("G", G);
                setVarD("E", E);
            }
        }

        /// <summary>
        /// Stores the pier's loads from its wall. Q is the wall's Q times the length Lp, and P is
        /// ps from the wall's tipologia times the wall's hf, t and Lp. GG is half the pier's own
        /// weight: L=2, H=3, t=0.3 and ps=18 give 2*3*0.3*18/2 = 16.2. With no wall, or no
        /// tipologia on the wall, nothing is written.
        /// </summary>
        public void checkCarichi()
        {
            csiMuro muro = getMuro();
            if (muro != null)
            {
                double t = this.t;
                csiTipologia TP = muro.getTipologia();
                if (TP != null)
                {
                    double ps = TP.getParameter("ps");
                    double Q = muro.Q * this.Lp;

                    double P = ps * muro.hf * t * this.Lp;
                    double GG = this.L * this.H * t * ps / 2;
                    setVar("Q", Q);
                    setVar("P", P);
                    setVar("GG", GG);
                }
            }
        }

        /// <summary>
        /// Runs checkMateriali first, so each stiffness call also refreshes tod, fd, E and G. A
        /// zero H, G, E or L returns 0 before any division.
        /// </summary>
        public override double calcKm(double cm, double fc, double rf)
        {
            double k = 0;
            checkMateriali(cm, fc, rf);
            if (this.H == 0 || this.G == 0 || this.E == 0 || this.L == 0)
            {
                return k;
            }

            // E and G are divided by 10 and the metre lengths are multiplied by 100, so the
            // formula works in centimetre-based units.
            double Ehi = E / 10;
            double Gw = G / 10;

            // A is an area in m², so multiplying by 10000 gives cm²; this local hides the A
            // property for the rest of the method.
            double A = this.A * 10000;

            // Dividing through gives k = 1/(H³/(E·A·L²) + 1.2·H/(G·A)), which is a bending term
            // plus a shear term with factor 1.2, all scaled by 100. Since A = L·t, the bending
            // term equals H³/(12·E·I) with I = t·L³/12.
            k = ((Gw * A * Ehi * Math.Pow(L * 100, 2)) / (Math.Pow(H * 100, 3) * Gw + 1.2 * (H * 100) * Ehi * Math.Pow(L * 100, 2))) * 100;
            return k;
        }

        /// <summary>
        /// Shear strength in kN: L·t·(1.5·tod·1000)/f·√(1 + sigma/(1.5·tod·1000)). Here tod in MPa
        /// becomes kN/m² to match sigma.
        /// </summary>
        public override double calcVt()
        {
            // f is the slenderness H/L limited to the range 1 to 1.5: H=1 and L=2 give 0.5, raised
            // to 1; H=6 and L=2 give 3, lowered to 1.5.
            double f = H / this.L;
            if (f < 1)
            {
                f = 1;
            }
            else if (f > 1.5)
            {
                f = 1.5;
            }
            // Worked example: L=2, t=0.3, tod=0.05, sigma=150 and H=3 give tod2=75 and f=1.5, so
            // Vt = 0.6·75/1.5·√3 ≈ 51.96.
            double tod2 = 1.5 * (tod * 1000);
            return this.L * this.t * tod2 / f * Math.Sqrt(1 + sigma / tod2);
        }

        /// <summary>
        /// Shear on the curve that getVdPoints draws: it rises linearly from 0 to Vu at De, holds
        /// Vu up to Du, and is 0 beyond Du. For example, Vu=50 and De=0.002 give 25 at delta=0.001.
        /// </summary>
        public override double getV(double delta)
        {
            if (delta > this.Du)
            {
                return 0;
            }
            else if (delta >= this.De && delta <= this.Du)
            {
                return this.Vu;
            }
            else
            {
                return this.Vu / this.De * delta;
            }
        }

        /// <summary>
        /// Both stresses are turned into N/m² (fd from MPa, sigma from kN/m²), and the final /1000
        /// turns N·m into kN·m. With sigma=150, fd=2, L=2 and t=0.3: 150000·4·0.3/2 = 90000, times
        /// (1 − 150000/1700000) ≈ 0.912, gives about 82.06.
        /// </summary>
        public override double calcMu()
        {
            double fd2 = fd * 1000000;
            double sigma2 = sigma * 1000;
            // sigma2 above 0.85·fd2 makes the bracket, and therefore Mu, negative; a sigma of 0
            // gives Mu = 0.
            return sigma2 * Math.Pow(L, 2) * t / 2 * (1 - sigma2 / (.85 * fd2)) / 1000;
        }

        /// <summary>
        /// The three points of the bilinear curve in getV: elastic up to (De, Vu), then a plateau
        /// to (Du, Vu). The drop to zero after Du is not drawn.
        /// </summary>
        public override List<point2D> getVdPoints()
        {
            return new List<point2D>{new point2D(0,0),
                new point2D(De, Vu),
                new point2D(Du, Vu)};
        }

        public override double getVu()
        {
            return Vu;
        }

        //Attributes
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza del setto")]
        [Category("B) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double L
        {
            get
            {
                return getVarD("L");
            }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Altezza")]
        [Description("Altezza del setto")]
        [Category("B) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double H
        {
            get
            {
                return getVarD("H");
            }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Spessore")]
        [Description("Spessore del setto")]
        [Category("B) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double t
        {
            get
            {
                // Thickness comes from the wall's Spessore divided by 100, or 0 without a wall;
                // the getter also writes it back, so each read refreshes the stored "t".
                if (this.getMuro() != null)
                {
                    return setVarD("t", this.getMuro().Spessore / 100);
                }
                return setVarD("t", 0);
            }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza di pertinenza")]
        [Description("Lunghezza di pertinenza del muro")]
        [Category("B) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lp
        {
            get
            {
                return getVarD("Lp");
            }
        }

        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [DisplayName("Area in pianta")]
        [Description("Area in pianta del setto")]
        [Category("B) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double A
        {
            get
            {
                // Recomputed and stored on each read, so A follows any change to L or to the
                // wall's thickness.
                return setVarD("A", L * t);
            }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Carico muro")]
        [Description("Carico totale sul muro")]
        [Category("C) Carichi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q
        {
            get
            {
                return getVarD("Q");
            }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Carico solai")]
        [Description("Carico dovuto ai solai")]
        [Category("C) Carichi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qs
        {
            get
            {
                return getVarD("Qs");
            }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Carico balconi")]
        [Description("Carico dovuto ai balconi")]
        [Category("C) Carichi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qb
        {
            get
            {
                return getVarD("Qb");
            }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Peso proprio fascia")]
        [Description("Peso proprio della fascia di piano")]
        [Category("C) Carichi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double P
        {
            get
            {
                return getVarD("P");
            }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Peso proprio maschio")]
        [Description("Peso proprio del maschio murario: 1/2")]
        [Category("C) Carichi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double GG
        {
            get
            {
                return (getVarD("GG"));
            }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Sforzo normale")]
        [Description("Sforzo normale")]
        [Category("C) Carichi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double N
        {
            get
            {
                // N is the sum of the stored loads Q, P and GG, so it stays 0 until checkCarichi
                // has run.
                return setVarD("N", (Q + P + GG));
            }
        }

        [SdMAttribute(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Resistenza a taglio")]
        [Description("Resistenza media a taglio della muratura")]
        [Category("R) Resistenza")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double tod
        {
            get
            {
                return getVarD("tod");
            }
        }

        [SdMAttribute(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Resistenza a compressione")]
        [Description("Resistenza media a compressione della muratura")]
        [Category("R) Resistenza")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double fd
        {
            get
            {
                return getVarD("fd");
            }
        }

        [SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
        [DisplayName("Tensione normale")]
        [Description("Tensione normale al setto")]
        [Category("R) Resistenza")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double sigma
        {
            get
            {
                // When A is 0, for example when there is no wall, sigma stays 0 instead of
                // dividing by zero.
                double f = 0f;
                if (this.A > 0)
                {
                    f = this.N / this.A;
                }
                return setVarD("sigma", f);
            }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Azione tagliante")]
        [Description("Azione tagliante")]
        [Category("R) Resistenza")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vt
        {
            get
            {
                // Each read reruns calcVt, so Vt reflects the current tod, sigma and geometry.
                return setVarD("Vt", calcVt());
            }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Azione tagliante pressoflessione")]
        [Description("Azione tagliante che produce rottura per pressoflessione")]
        [Category("R) Resistenza")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vpf
        {
            get
            {
                // Shear that causes the bending failure, taken as 2·Mu/H; in the worked example
                // 2·82.06/3 ≈ 54.7.
                return setVarD("Vpf", 2 * this.Mu / H);
            }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Taglio ultimo")]
        [Description("Taglio ultimo")]
        [Category("R) Resistenza")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vu
        {
            get
            {
                // The smaller of the two mechanisms governs: with Vt ≈ 51.96 and Vpf ≈ 54.7, Vu is
                // 51.96. Reading Vu therefore also refreshes the stored Vt, Vpf and Mu.
                return setVarD("Vu", Math.Min(Vt, Vpf));
            }
        }

        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Momento ultimo")]
        [Description("Momento ultimo")]
        [Category("R) Resistenza")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Mu
        {
            get
            {
                return setVarD("Mu", calcMu());
            }
        }

        [SdMAttribute(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Kx")]
        [Description("Kx")]
        [Category("K) Rigidezza")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Kx
        {
            get
            {
                // Returns the stored value as is; nothing in this class writes Kx or Ky.
                return getVarD("Kx");
            }
        }

        [SdMAttribute(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Ky")]
        [Description("Ky")]
        [Category("K) Rigidezza")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ky
        {
            get
            {
                return getVarD("Ky");
            }
        }

        [SdMAttribute(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Modulo E")]
        [Description("Modulo di elasticità normale")]
        [Category("K) Rigidezza")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double E
        {
            get
            {
                // The value written by checkMateriali, so it stays 0 before the first calcKm or
                // checkMateriali call.
                return getVarD("E");
            }
        }

        [SdMAttribute(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Modulo G")]
        [Description("Modulo di elasticità tangenziale")]
        [Category("K) Rigidezza")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double G
        {
            get
            {
                return getVarD("G");
            }
        }

        [DisplayName("L'/L")]
        [Description("Zona compressa")]
        [Category(catVerifichePiano)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double B
        {
            get
            {
                return getVarD("B");
            }
        }

        [DisplayName("Ned")]
        [Description("Valore dello sforzo normale")]
        [Category(catVerifichePiano)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ned1
        {
            get
            {
                return getVarD("Ned1");
            }
        }

        [DisplayName("Ved")]
        [Description("Valore del taglio")]
        [Category(catVerifichePiano)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ved1
        {
            get
            {
                return getVarD("Ved1");
            }
        }

        [DisplayName("Med")]
        [Description("Valore del momento")]
        [Category(catVerifichePiano)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Med1
        {
            get
            {
                return getVarD("Med1");
            }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Taglio ultimo")]
        [Description("Taglio ultimo")]
        [Category("R) Resistenza")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vu1
        {
            get
            {
                return getVarD("Vu1");
            }
        }

        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Momento ultimo")]
        [Description("Momento ultimo")]
        [Category("R) Resistenza")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Mu1
        {
            get
            {
                return getVarD("Mu1");
            }
        }

        [DisplayName("Impegno")]
        [Description("Valore dell'impegno")]
        [Category(catVerifichePiano)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Impegno1
        {
            get
            {
                return getVarD("Impegno1");
            }
        }

        [DisplayName("Ned")]
        [Description("Valore dello sforzo normale")]
        [Category(catVerificheFuoriPiano)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ned2
        {
            get
            {
                return getVarD("Ned2");
            }
        }

        [DisplayName("Ved")]
        [Description("Valore del taglio")]
        [Category(catVerificheFuoriPiano)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ved2
        {
            get
            {
                return getVarD("Ved2");
            }
        }

        [DisplayName("Med")]
        [Description("Valore del momento")]
        [Category(catVerificheFuoriPiano)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Med2
        {
            get
            {
                return getVarD("Med2");
            }
        }

        [DisplayName("Impegno")]
        [Description("Valore dell'impegno")]
        [Category(catVerificheFuoriPiano)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Impegno2
        {
            get
            {
                return getVarD("Impegno2");
            }
        }

        [DisplayName("Ned")]
        [Description("Valore dello sforzo normale")]
        [Category(catVerificheDeformazioni)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ned3
        {
            get
            {
                return getVarD("Ned3");
            }
        }

        [DisplayName("Ved")]
        [Description("Valore del taglio")]
        [Category(catVerificheDeformazioni)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ved3
        {
            get
            {
                return getVarD("Ved3");
            }
        }

        [DisplayName("Med")]
        [Description("Valore del momento")]
        [Category(catVerificheDeformazioni)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Med3
        {
            get
            {
                return getVarD("Med3");
            }
        }

        [DisplayName("Impegno")]
        [Description("Valore dell'impegno")]
        [Category(catVerificheDeformazioni)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Impegno3
        {
            get
            {
                return getVarD("Impegno3");
            }
        }

        [DisplayName("Ned")]
        [Description("Valore dello sforzo normale")]
        [Category(catVerificheLocali)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ned4
        {
            get
            {
                return getVarD("Ned4");
            }
        }

        [DisplayName("Ved")]
        [Description("Valore del taglio")]
        [Category(catVerificheLocali)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ved4
        {
            get
            {
                return getVarD("Ved4");
            }
        }

        [DisplayName("Med")]
        [Description("Valore del momento")]
        [Category(catVerificheLocali)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Med4
        {
            get
            {
                return getVarD("Med4");
            }
        }

        [DisplayName("Impegno")]
        [Description("Valore dell'impegno")]
        [Category(catVerificheLocali)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Impegno4
        {
            get
            {
                return getVarD("Impegno4");
            }
        }

        [DisplayName("Ned")]
        [Description("Valore dello sforzo normale")]
        [Category(catVerificheFondazioni)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ned5
        {
            get
            {
                return getVarD("Ned5");
            }
        }

        [DisplayName("Ved")]
        [Description("Valore del taglio")]
        [Category(catVerificheFondazioni)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ved5
        {
            get
            {
                return getVarD("Ved5");
            }
        }

        [DisplayName("Med")]
        [Description("Valore del momento")]
        [Category(catVerificheFondazioni)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Med5
        {
            get
            {
                return getVarD("Med5");
            }
        }

        [DisplayName("Impegno")]
        [Description("Valore dell'impegno")]
        [Category(catVerificheFondazioni)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Impegno5
        {
            get
            {
                return getVarD("Impegno5");
            }
        }

        /// <summary>
        /// Draws the pier in plan as one segment of length L through its centre X, Y, rotated by
        /// alfa degrees and with line width t. In the check view modes the segment's line style
        /// comes from that check's Impegno.
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            double t = this.t;

            // Green unless a style for this object supplies another color.
            csiColor color = csiColor.green;

            csiShape2D s2 = new csiShape2D(this);
            s2.setTooltip(getTooltip(mode));
            s2.setLink(csiType(), this.ID);

            csiStile st = component.getStile(Stile, objectName());

            if (Tipologia.Equals("") != true && Tipologia.Equals("") != true)
            {
                component.getTipologia(this.Tipologia, false);
            }

            if (st != null)
            {
                // The style's plan line color is used only in drawmode 0 and only when the style's
                // Elemento names this object type.
                if (st.Elemento.Equals(this.objectName()) && mode.drawmode == 0)
                {
                    color = st.ColoreLineaPianta;
                }
            }

            s2.color = color;
            double X1 = 0, Y1 = 0, X2 = 0, Y2 = 0;
            // The local end points (−L/2, 0) and (L/2, 0) are turned into plan coordinates; alfa
            // is converted from degrees to radians first.
            EdiMur.TrasformaCoordinate(this.X, this.Y, this.alfa * Math.PI / 180, -this.L / 2, 0, ref X1, ref Y1);
            EdiMur.TrasformaCoordinate(this.X, this.Y, this.alfa * Math.PI / 180, this.L / 2, 0, ref X2, ref Y2);

            point3D[] pts = new point3D[] { new point3D(X1, Y1), new point3D(X2, Y2) };

            Boolean bParete = false;
            double val = 0;
            String stileLinea = "Standard";
            // Unlike getTooltip, these tests use Contains, so any view name that holds the phrase
            // selects the group; the first match in this order wins.
            if (mode.viewmodeName.Contains("nel piano"))
            {
                val = Impegno1;
                bParete = true;
            }
            else if (mode.viewmodeName.Contains("fuori piano"))
            {
                val = Impegno2;
                bParete = true;
            }
            else if (mode.viewmodeName.Contains("deformazioni"))
            {
                val = Impegno3;
                bParete = true;
            }
            else if (mode.viewmodeName.Contains("locali"))
            {
                val = Impegno4;
                bParete = true;
            }
            else if (mode.viewmodeName.Contains("terreno"))
            {
                val = Impegno5;
                bParete = true;
            }
            // Bands of 0.2: Impegno 0.15 gives ColorGreen, 0.5 gives ColorOrange, 1.0 gives
            // ColorCiano, and anything above 1 gives ColorBlack. Modes that are not check modes
            // keep "Standard".
            if (bParete)
            {
                if (val <= 0.2)
                {
                    stileLinea = "ColorGreen";
                }
                else if (val <= 0.4)
                {
                    stileLinea = "ColorYellow";
                }
                else if (val <= 0.6)
                {
                    stileLinea = "ColorOrange";
                }
                else if (val <= 0.8)
                {
                    stileLinea = "ColorFucsia";
                }
                else if (val <= 1)
                {
                    stileLinea = "ColorCiano";
                }
                else
                {
                    stileLinea = "ColorBlack";
                }
            }

            s2.setMultiline(stileLinea, pts, false, t, "");

            return s2;
        }

        public override void draw(csiDrawMode mode)
        {
            // Drawmode 11 is the "Disegna pesi e carichi" command added for "edimur"; every other
            // mode goes to the base drawing.
            if (mode.drawmode == 11)
            {
                IEdsCADView cdView = mode.cadView();
                component.getDrawObject(mode.view);

                // The pier's own layer is made current, and the old name is kept so it can be
                // restored at the end.
                mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
                string oldLayer = mode.view.changeLayer(getLayerName(mode));

                cdView.setLink(getLink());

                cdView.setTooltip(getTooltip(mode));
                // An L by H rectangle at the origin shows the pier's elevation.
                cdView.addRectangle(csiColor.foreground, "VUOTO", 0, 0, L, H, 0);

                cdView.setLink(getLink());

                cdView.setTooltip(getTooltip(mode));
                // A second rectangle, of width t and placed at 1.5·L, shows the cross-section
                // beside the elevation.
                cdView.addRectangle(csiColor.foreground, "VUOTO", L * 1.5, 0, t, H, 0);

                // The GG label sits at mid-height of the section, with an arrow from there
                // pointing 0.5 down.
                cdView.addText(L * 1.5 + t / 2, H / 2, string.Format("GG={0:0.##}", GG), 0.1);
                cdView.addLine(L * 1.5 + t / 2, H / 2, L * 1.5 + t / 2, H / 2 - 0.5);
                cdView.addBlock3d(L * 1.5 + t / 2, H / 2 - 0.5, 0, "VDDIM_DEFAULT", 0.1, 0.1, -Math.PI / 2, "", false);

                // Q is drawn as an arrow coming down from 0.5 above the top edge, at mid-length,
                // with its label just under the top edge.
                cdView.addText(L / 2, H - 0.1, string.Format("Q={0:0.##}", Q), 0.1);
                cdView.addLine(L / 2, H + 0.5, L / 2, H);
                cdView.addBlock3d(L / 2, H, 0, "VDDIM_DEFAULT", 0.1, 0.1, -Math.PI / 2, "", false);

                // Restoring the previous layer keeps the drawings that follow off the pier's
                // layer.
                mode.view.changeLayer(oldLayer);
            }
            else
            {
                base.draw(mode);
            }
        }
        /// <summary>
        /// Marks a property as editable only by choosing from a fixed list of standard values,
        /// which GetStandardValues supplies.
        /// </summary>
        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return null;
            }
        }
    }
}
