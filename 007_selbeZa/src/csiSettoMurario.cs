/*
 * Models one masonry wall pier whose values live in named variables, read with getVarD and written
 * with setVar or setVarD. Stored inputs (L, H, Lp, loads, materials, verification results) are
 * read directly. Derived ones (t, A, N, sigma, Vt, Vpf, Vu, Mu) are recomputed on every read and
 * written back. checkMateriali fills tod, fd, E and G and checkCarichi fills Q, P and GG, so both
 * must run before the capacity chain sigma → Vt and Mu → Vpf → Vu gives meaningful numbers. The
 * rest builds tooltips, table commands and columns, a coloured plan shape and a CAD elevation for
 * draw mode 11.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace selbeZa
{
    public class csiSettoMurario : csiSetto
    {
        /// <summary>
        /// String converter that reports its standard values as supported and exclusive, but
        /// GetStandardValues returns null, so it supplies no list of values.
        /// </summary>
        private class objStringConverter : StringConverter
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
        /// <summary>
        /// Unlike the two constructors below, this one never calls init.
        /// </summary>
        public csiSettoMurario(csiComponent component)
            : base(component)
        {
        }
        public csiSettoMurario(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Runs init only when bInit is true, so callers can build the object and initialise it
        /// later.
        /// </summary>
        public csiSettoMurario(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }
        /// <summary>
        /// These category strings group the five sets of verification properties (Ned, Ved, Med,
        /// Impegno with suffixes 1 to 5) in the property grid.
        /// </summary>
        public const string catVerifichePiano = "V.1) Verifiche a pressoflessione e taglio nel piano";
        public const string catVerificheFuoriPiano = "V.2) Verifiche a pressoflessione fuori dal piano";
        public const string catVerificheDeformazioni = "V.3) Verifiche deformazioni e rigidezze";
        public const string catVerificheLocali = "V.4) Verifiche locali";
        public const string catVerificheFondazioni = "V.5) Verifiche fondazioni";
        #region Property
        #region Geometria
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza del setto")]
        [Category("B) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double L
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
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double H
        {
            get
            {
                return getVarD("H");
            }
        }
        /// <summary>
        /// Wall thickness is the parent wall's Spessore divided by 100 (Spessore 30 gives t = 0.3),
        /// or 0 when there is no wall. Each read writes the value back to "t", so the stored value
        /// follows the wall.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Spessore")]
        [Description("Spessore del setto")]
        [Category("B) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double t
        {
            get
            {
                csiMuro muro = getMuro();
                if (muro != null) return setVarD("t", getMuro().Spessore / 100);
                return setVarD("t", 0);
            }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza di pertinenza")]
        [Description("Lunghezza di pertinenza del muro")]
        [Category("B) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double Lp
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
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double A
        {
            // Recomputed from L and the live t on each read: L = 2 and t = 0.3 give A = 0.6. It is
            // 0 whenever the pier has no wall.
            get
            {
                return setVarD("A", L * t);
            }
        }
        #endregion
        #region Carichi
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Carico muro")]
        [Description("Carico totale sul muro")]
        [Category("C) Carichi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double Q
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
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double Qs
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
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double Qb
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
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double P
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
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double GG
        {
            get
            {
                return getVarD("GG");
            }
        }
        /// <summary>
        /// The axial load sums the three loads that checkCarichi stores. For example, Q = 80, P =
        /// 20 and GG = 20 give N = 120.
        /// </summary>
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Sforzo normale")]
        [Description("Sforzo normale")]
        [Category("C) Carichi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double N
        {
            get
            {
                return setVarD("N", Q + P + GG);
            }
        }
        #endregion
        #region Resistenza
        [SdMAttribute(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Resistenza a taglio")]
        [Description("Resistenza media a taglio della muratura")]
        [Category("R) Resistenza")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double tod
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
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double fd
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
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double sigma
        {
            // A is checked first so that a pier with zero area gets sigma = 0 instead of a
            // division by zero. N = 120 and A = 0.6 give sigma = 200.
            get
            {
                double sg = 0;
                if (A > 0) sg = N / A;
                return setVarD("sigma", sg);
            }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Azione tagliante")]
        [Description("Azione tagliante")]
        [Category("R) Resistenza")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double Vt
        {
            get
            {
                return setVarD("Vt", calcVt());
            }
        }
        /// <summary>
        /// The shear that produces the flexural moment Mu at both ends over height H: Mu = 60 and H
        /// = 3 give Vpf = 40. H = 0 makes the double division non-finite.
        /// </summary>
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Azione tagliante pressoflessione")]
        [Description("Azione tagliante che produce rottura per pressoflessione")]
        [Category("R) Resistenza")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double Vpf
        {
            get
            {
                return setVarD("Vpf", 2 * Mu / H);
            }
        }
        /// <summary>
        /// The governing capacity is the smaller of the shear and flexural mechanisms. Vt = 50 and
        /// Vpf = 40 give Vu = 40. Reading Vu re-evaluates sigma, Vt, Mu and Vpf each time.
        /// </summary>
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Taglio ultimo")]
        [Description("Taglio ultimo")]
        [Category("R) Resistenza")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double Vu
        {
            get
            {
                return setVarD("Vu", Math.Min(Vt, Vpf));
            }
        }
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Momento ultimo")]
        [Description("Momento ultimo")]
        [Category("R) Resistenza")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double Mu
        {
            get
            {
                return setVarD("Mu", calcMu());
            }
        }
        #endregion
        #region Rigidezza
        [SdMAttribute(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Kx")]
        [Description("Kx")]
        [Category("K) Rigidezza")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double Kx
        {
            get
            {
                return getVarD("Kx");
            }
        }
        [SdMAttribute(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Ky")]
        [Description("Ky")]
        [Category("K) Rigidezza")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double Ky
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
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double E
        {
            get
            {
                return getVarD("E");
            }
        }
        [SdMAttribute(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Modulo G")]
        [Description("Modulo di elasticità tangenziale")]
        [Category("K) Rigidezza")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double G
        {
            get
            {
                return getVarD("G");
            }
        }
        #endregion
        #region Verifiche
        [DisplayName("L'/L")]
        [Description("Zona compressa")]
        [Category(catVerifichePiano)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double B
        {
            get
            {
                return getVarD("B");
            }
        }
        /// <summary>
        /// The Ned, Ved, Med and Impegno properties 1 to 5 only return stored results. Suffixes 1
        /// to 5 match the five verification categories, the table modes 1 to 5 in getCommands, and
        /// the tooltip and colour branches.
        /// </summary>
        [DisplayName("Ned")]
        [Description("Valore dello sforzo normale")]
        [Category(catVerifichePiano)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double Ned1
        {
            get
            {
                return getVarD("Ned1");
            }
        }
        [DisplayName("Ved")]
        [Description("Valore del taglio")]
        [Category(catVerifichePiano)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double Ved1
        {
            get
            {
                return getVarD("Ved1");
            }
        }
        [DisplayName("Med")]
        [Description("Valore del momento")]
        [Category(catVerifichePiano)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double Med1
        {
            get
            {
                return getVarD("Med1");
            }
        }
        /// <summary>
        /// Vu1 and Mu1 are stored values, separate from the computed Vu and Mu. They appear only in
        /// the mode 1 table columns.
        /// </summary>
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Taglio ultimo")]
        [Description("Taglio ultimo")]
        [Category("R) Resistenza")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double Vu1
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
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double Mu1
        {
            get
            {
                return getVarD("Mu1");
            }
        }
        /// <summary>
        /// Impegno1 to Impegno5 drive the colour bands in getShape2D: a value of 0.2 or less is
        /// green, and above 1 is black.
        /// </summary>
        [DisplayName("Impegno")]
        [Description("Valore dell'impegno")]
        [Category(catVerifichePiano)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double Impegno1
        {
            get
            {
                return getVarD("Impegno1");
            }
        }
        [DisplayName("Ned")]
        [Description("Valore dello sforzo normale")]
        [Category(catVerificheFuoriPiano)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double Ned2
        {
            get
            {
                return getVarD("Ned2");
            }
        }
        [DisplayName("Ved")]
        [Description("Valore del taglio")]
        [Category(catVerificheFuoriPiano)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double Ved2
        {
            get
            {
                return getVarD("Ved2");
            }
        }
        [DisplayName("Med")]
        [Description("Valore del momento")]
        [Category(catVerificheFuoriPiano)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double Med2
        {
            get
            {
                return getVarD("Med2");
            }
        }
        [DisplayName("Impegno")]
        [Description("Valore dell'impegno")]
        [Category(catVerificheFuoriPiano)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double Impegno2
        {
            get
            {
                return getVarD("Impegno2");
            }
        }

        [DisplayName("Ned")]
        [Description("Valore dello sforzo normale")]
        [Category(catVerificheDeformazioni)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double Ned3
        {
            get
            {
                return getVarD("Ned3");
            }
        }
        [DisplayName("Ved")]
        [Description("Valore del taglio")]
        [Category(catVerificheDeformazioni)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double Ved3
        {
            get
            {
                return getVarD("Ved3");
            }
        }
        [DisplayName("Med")]
        [Description("Valore del momento")]
        [Category(catVerificheDeformazioni)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double Med3
        {
            get
            {
                return getVarD("Med3");
            }
        }
        [DisplayName("Impegno")]
        [Description("Valore dell'impegno")]
        [Category(catVerificheDeformazioni)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double Impegno3
        {
            get
            {
                return getVarD("Impegno3");
            }
        }

        [DisplayName("Ned")]
        [Description("Valore dello sforzo normale")]
        [Category(catVerificheLocali)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double Ned4
        {
            get
            {
                return getVarD("Ned4");
            }
        }
        [DisplayName("Ved")]
        [Description("Valore del taglio")]
        [Category(catVerificheLocali)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double Ved4
        {
            get
            {
                return getVarD("Ved4");
            }
        }
        [DisplayName("Med")]
        [Description("Valore del momento")]
        [Category(catVerificheLocali)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double Med4
        {
            get
            {
                return getVarD("Med4");
            }
        }
        [DisplayName("Impegno")]
        [Description("Valore dell'impegno")]
        [Category(catVerificheLocali)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double Impegno4
        {
            get
            {
                return getVarD("Impegno4");
            }
        }

        [DisplayName("Ned")]
        [Description("Valore dello sforzo normale")]
        [Category(catVerificheFondazioni)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double Ned5
        {
            get
            {
                return getVarD("Ned5");
            }
        }
        [DisplayName("Ved")]
        [Description("Valore del taglio")]
        [Category(catVerificheFondazioni)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double Ved5
        {
            get
            {
                return getVarD("Ved5");
            }
        }
        [DisplayName("Med")]
        [Description("Valore del momento")]
        [Category(catVerificheFondazioni)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double Med5
        {
            get
            {
                return getVarD("Med5");
            }
        }
        [DisplayName("Impegno")]
        [Description("Valore dell'impegno")]
        [Category(catVerificheFondazioni)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))] public double Impegno5
        {
            get
            {
                return getVarD("Impegno5");
            }
        }
        #endregion
        #endregion
        #region Funzioni Base
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }
        public override string objectName()
        {
            return "SettoMurario";
        }
        public override string objectListName()
        {
            return "SettiMurari";
        }
        /// <summary>
        /// The same type code is passed to getObject and getNextName in add, so the factory and
        /// this override must stay equal.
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
        /// The first line is always objectName plus the pier's Nome. Extra lines are added only
        /// when viewmodeName matches one of these strings exactly. Any other view gets the single
        /// line. "Verifiche terreno" shows the suffix 5 values.
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string strtip = objectName() + "." + Nome;
            if (mode.viewmodeName == "Geometria setti")
            {
                strtip += "\r\n" + String.Format("L={0:0.##} A={1:0.##}", L, A);
                strtip += "\r\n" + String.Format("Kx={0:0.##} Ky={1:0.##}", Kx, Ky);
                strtip += "\r\n" + String.Format("Peso={0:0.##} Q={1:0.##}", GG, Q);
            }
            else if (mode.viewmodeName == "Verifiche nel piano")
            {
                strtip += "\r\n" + String.Format("Ned={0:0.##} Med={1:0.##} Ved={2:0.##}", Ned1, Med1, Ved1);
                strtip += "\r\n" + String.Format("Impegno={0:0.##}", Impegno1);
            }
            else if (mode.viewmodeName == "Verifiche fuori piano")
            {
                strtip += "\r\n" + String.Format("Ned={0:0.##} Med={1:0.##} Ved={2:0.##}", Ned2, Med2, Ved2);
                strtip += "\r\n" + String.Format("Impegno={0:0.##}", Impegno2);
            }
            else if (mode.viewmodeName == "Verifiche deformazioni")
            {
                strtip += "\r\n" + String.Format("Ned={0:0.##} Med={1:0.##} Ved={2:0.##}", Ned3, Med3, Ved3);
                strtip += "\r\n" + String.Format("Impegno={0:0.##}", Impegno3);
            }
            else if (mode.viewmodeName == "Verifiche locali")
            {
                strtip += "\r\n" + String.Format("Ned={0:0.##} Med={1:0.##} Ved={2:0.##}", Ned4, Med4, Ved4);
                strtip += "\r\n" + String.Format("Impegno={0:0.##}", Impegno4);
            }
            else if (mode.viewmodeName == "Verifiche terreno")
            {
                strtip += "\r\n" + String.Format("Ned={0:0.##} Med={1:0.##} Ved={2:0.##}", Ned5, Med5, Ved5);
                strtip += "\r\n" + String.Format("Impegno={0:0.##}", Impegno5);
            }
            return strtip;
        }

        /// <summary>
        /// Starts from a copy of the base list. P is hidden unless getExt() is "apevani". The
        /// Impegno values and the plane results Ned1, Med1 and Ved1 are hidden unless getExt() is
        /// "edimur". The remaining suffixed results are never hidden here.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> res = new List<string>(base.getHideProperties());
            if (!getExt().Equals("apevani")) res.AddRange(("P").Split(';'));
            if (!getExt().Equals("edimur")) res.AddRange(("Impegno1;Impegno2;Impegno3;Impegno4;Impegno5;Ned1;Med1;Ved1").Split(';'));
            return res.ToArray();
        }
        /// <summary>
        /// Adds five read-only table commands, keyed by title, whose mode values 1 to 5 select the
        /// column sets in checkActionCommand. Dictionary.Add throws if the base dictionary already
        /// holds one of these titles.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> ciCommand = base.getCommands();
            if (ciCommand == null) ciCommand = new Dictionary<string, csiActionCommand>();
            var ac = new csiActionCommand(component, this);
            ac.cmd = 1;
            ac.bRO = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.mode = 1;
            ac.title = "Verifiche nel piano";
            ac.menu_group = "Tabelle";
            ac.icon = 1104;
            ac.bDataListView = true;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            ciCommand.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = 1;
            ac.bRO = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.mode = 2;
            ac.title = "Verifiche fuori dal piano";
            ac.menu_group = "Tabelle";
            ac.icon = 1105;
            ac.bDataListView = true;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            ciCommand.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = 1;
            ac.bRO = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.mode = 3;
            ac.title = "Verifiche deformazioni";
            ac.menu_group = "Tabelle";
            ac.icon = 1105;
            ac.bDataListView = true;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            ciCommand.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = 1;
            ac.bRO = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.mode = 4;
            ac.title = "Verifiche locali";
            ac.menu_group = "Tabelle";
            ac.icon = 1105;
            ac.bDataListView = true;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            ciCommand.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = 1;
            ac.bRO = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.mode = 5;
            ac.title = "Verifiche fondazione";
            ac.menu_group = "Tabelle";
            ac.icon = 1105;
            ac.bDataListView = true;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            ciCommand.Add(ac.title, ac);

            // Only the "edimur" variant gets the CAD command. Its drawmode 11 is the only mode
            // that draw handles itself instead of passing it to the base class.
            if (getExt() == "edimur")
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = 5;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.title = "Disegna pesi e carichi";
                ac.drawmode = 11;
                ac.icon = 1058;
                ac.bCADView = true;
                ciCommand.Add(ac.title, ac);
            }
            return ciCommand;
        }
        /// <summary>
        /// Only commands with cmd 1 are changed. Mode 0 gets a short or full column list depending
        /// on getExt(). Modes 1 to 5 list the results for the matching verification. Other modes
        /// and commands are returned untouched.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                {
                    if (getExt() == "edimur")
                        ac.columns = "Nome;Piano;Muro;L;A;Q;P;GG";
                    else
                        ac.columns = "Nome;Muro;L;H;K;De;Du;t;Lp;A;Q;P;GG;N;tod;fd;sigma;Vt;Vpf;Vu;Mu;E;G";
                }
                else if (ac.mode == 1) ac.columns = "Nome;Piano;Muro;Ned1;Ved1;Med1;Mu1;Vu1;Impegno1";
                else if (ac.mode == 2) ac.columns = "Nome;Piano;Muro;Impegno2";
                else if (ac.mode == 3) ac.columns = "Nome;Piano;Muro;Impegno3";
                else if (ac.mode == 4) ac.columns = "Nome;Piano;Muro;Impegno4";
                else if (ac.mode == 5) ac.columns = "Nome;Piano;Muro;Impegno5";
            }
            return ac;
        }
        #endregion
        #region Static
        /// <summary>
        /// Builds the pier through the component's factory with type 3084. The sequence is
        /// createDataRow, then setDefault, then the name, wall link and setVar calls, and only then
        /// addNewObject. The name is taken from getNextName with the wall's Nome plus "-" as
        /// prefix. Piano is copied from the wall. The x argument is not stored.
        /// </summary>
        public static csiSettoMurario add(csiComponent component, csiMuro muro, double x, double L, double H, double Lp)
        {
            csiSettoMurario setto = (csiSettoMurario)component.getObject(3084, 0);
            setto.createDataRow();
            setto.setDefault();
            setto.Nome = component.getNextName(3084, muro.Nome + "-");
            if (muro != null)
            {
                setto.Muro = muro.Nome;
                setto.Piano = muro.getPiano();
            }
            setto.setVar("L", L);
            setto.setVar("H", H);
            setto.setVar("Lp", Lp);
            component.addNewObject(setto);
            return setto;
        }
        #endregion
        #region Funzioni
        /// <summary>
        /// Scales each typology parameter by cm/fc, and E and G also by rf. For example, cm = 1, fc
        /// = 1.35 and tau0 = 0.05 give tod ≈ 0.037. With no typology, nothing is written and the
        /// previous values stay. The locals tod and fd hide the properties of the same name.
        /// </summary>
        public void checkMateriali(double cm, double fc, double rf)
        {
            csiTipologia tipologia = getTipologia();
            if (tipologia != null)
            {
                double tod = (cm / fc * tipologia.getParameter("tau0"));
                double fd = (cm / fc * tipologia.getParameter("fm"));
                double ed = (cm / fc * tipologia.getParameter("E") * rf);
                double gd = (cm / fc * tipologia.getParameter("G") * rf);
                setVarD("tod", tod);
                setVarD("fd", fd);
                setVarD("G", gd);
                setVarD("E", ed);
            }
        }
        /// <summary>
        /// Loads come from the parent wall's typology weight ps. Q is the wall load times Lp. P is
        /// ps·hf·t·Lp. GG is half the pier weight: L = 2, H = 3, t = 0.3 and ps = 18 give GG =
        /// 16.2. Without a wall or its typology, nothing changes.
        /// </summary>
        public void checkCarichi()
        {
            csiMuro muro = getMuro();
            if (muro != null)
            {
                double s = t;
                csiTipologia tipologia = muro.getTipologia();
                if (tipologia != null)
                {
                    double ps = tipologia.getParameter("ps");
                    double Q = muro.Q * Lp;
                    double P = ps * muro.hf * s * Lp;
                    double GG = L * H * s * ps / 2;
                    setVar("Q", Q);
                    setVar("P", P);
                    setVar("GG", GG);
                }
            }
        }

        /// <summary>
        /// checkMateriali runs first so that E and G below are current. A zero height, length, E or
        /// G returns 0 instead of dividing by zero.
        /// </summary>
        public override double calcKm(double cm, double fc, double rf)
        {
            double Kt = 0;
            checkMateriali(cm, fc, rf);
            if (H == 0 || G == 0 || E == 0 || L==0) return Kt;

            // E and G are divided by 10, A is multiplied by 1e4, and L and H by 1e2 inside the
            // formula. The result is multiplied by 1e2 at the end.
            double EE = E / 10;
            double GG = G / 10;
            double AA = A * 1e4;

            // Rearranged, this is 1 / (H³/(E·A·L²) + 1.2·H/(G·A)), a flexural term plus a shear
            // term in series. With A = L·t, the first term equals H³/(12·E·I) for I = t·L³/12.
            Kt = GG * AA * EE * Math.Pow(L*1e2, 2) / (Math.Pow(H*1e2, 3) * GG + 1.2 * (H*1e2) * EE * Math.Pow(L*1e2, 2)) * 1e2;
            return Kt;
        }
        public override double calcVt()
        {
	        // Formula di progetto Turnsek-Cacovic AB
	        double Kt = 0;
	        // The slenderness H/L is clamped to the range 1.0 to 1.5. H = 3 and L = 2 give 1.5,
	        // while a squat pier with H/L = 0.8 is raised to 1.0.
	        double p = H/L;

	        if (p<1.0) p = 1.0; 
	        else if (p>1.5) p = 1.5;
	        // For example, tod = 0.04 gives P = 60. Then sigma = 200, L = 2, t = 0.3 and p = 1.5
	        // give Vt = 0.6·60/1.5·√(1 + 200/60) ≈ 24·2.082 ≈ 49.96.
	        double P = 1.5 * (tod*1000);

	        Kt = L * t * P / p * Math.Sqrt(1.0 + (sigma / P));
	        return Kt;
        }
        /// <summary>
        /// Piecewise shear for a displacement delta. Up to De it grows linearly: Vu = 40, De =
        /// 0.002 and delta = 0.001 give 20. Between De and Du it stays at Vu. Beyond Du it drops to
        /// 0. De and Du come from the base class.
        /// </summary>
        public override double getV(double delta)
        {
            if (delta > Du) return 0;
            if (delta >= De && delta <= Du) return this.Vu;
            else
            {
                double m = Vu / De;
                return m * delta;
            }
        }
        /// <summary>
        /// Computes (sigma·1000)·L²·t/2·(1 − sigma·1000/(0.85·fd·1e6)), then divides by 1000. For
        /// example, sigma = 200, L = 2, t = 0.3 and fd = 2 give 2e5·0.6·0.8824/1000 ≈ 105.9. Once
        /// sigma·1000 exceeds 0.85·fm, the bracket and therefore Mu turn negative, and so do Vpf
        /// and possibly Vu.
        /// </summary>
        public override double calcMu()
        {
            double Mu = 0;
	        double fm = fd * 1e6;
	        double SGMm = sigma *1000;
	        Mu = SGMm * Math.Pow(L, 2) * t / 2.0 * (1.0 - SGMm / (0.85 * fm));
	        // Resistenza flessionale Mu (meccanismo combinato) muratura (kN*m)
	        Mu /= 1000;
	        return Mu;
        }
        /// <summary>
        /// Returns the corner points of the curve in getV: origin, (De, Vu) and (Du, Vu). The drop
        /// to zero past Du is not included.
        /// </summary>
        public override List<point2D> getVdPoints()
        {
            List<point2D> pts = new List<point2D>();
            pts.Add(new point2D(0, 0));
            pts.Add(new point2D(De, Vu));
            pts.Add(new point2D(Du, Vu));
            return pts;
        }
        public override double getVu()
        {
            return Vu;
        }
        #endregion
        #region Draw 
        /// <summary>
        /// Draws the pier in plan as a segment of length L with thickness t. The tooltip and link
        /// come from this object. The default line colour is green, and it is replaced by the
        /// style's plan colour only in drawmode 0 when the style belongs to this object type.
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            double tsp = t;
            csiColor colorLineaPianta = csiColor.green;
            csiShape2D shape = new csiShape2D(this);
            shape.setTooltip(getTooltip(mode));
            shape.setLink(csiType(), this.ID);
            csiStile stile = component.getStile(this.Stile, objectName());
            csiTipologia tipologia = null;
            if (!this.Tipologia.Equals("") && !this.Tipologia.Equals("<nessuna>")) tipologia = component.getTipologia(this.Tipologia, false);
            if (stile != null && stile.Elemento.Equals(objectName()))
            {
                if (mode.drawmode == 0)
                {
                    colorLineaPianta = stile.ColoreLineaPianta;
                }
            }
            shape.color = colorLineaPianta;
            double xi = 0, yi = 0;
            double xf = 0, yf = 0;
            // The ends lie at −L/2 and +L/2 along the local axis. The axis is rotated by alfa,
            // converted from degrees to radians, about the pier's centre (X, Y).
            EdiMur.TrasformaCoordinate(this.X,this.Y, this.alfa * Math.PI / 180.0, -this.L/2, 0, ref xi, ref yi);
            EdiMur.TrasformaCoordinate(this.X, this.Y, this.alfa * Math.PI / 180, this.L / 2, 0, ref xf, ref yf);
            point3D[] ptss = { new point3D(xi, yi), new point3D(xf, yf) };
            bool bIsVerify = false;
            double impegno = 0;
            string strcolor = "Standard";
            // Views are matched with Contains rather than the exact names used in getTooltip. The
            // first match wins, so the order of these tests decides which Impegno is used.
            if (mode.viewmodeName.Contains("nel piano"))
            {
                impegno = Impegno1;
                bIsVerify = true;
            }
            else if (mode.viewmodeName.Contains("fuori piano"))
            {
                impegno = Impegno2;
                bIsVerify = true;
            }
            else if (mode.viewmodeName.Contains("deformazioni"))
            {
                impegno = Impegno3;
                bIsVerify = true;
            }
            else if (mode.viewmodeName.Contains("locali"))
            {
                impegno = Impegno4;
                bIsVerify = true;
            }
            else if (mode.viewmodeName.Contains("terreno"))
            {
                impegno = Impegno5;
                bIsVerify = true;
            }

            // The bands are inclusive on their upper bound: 0.2 is green, 0.5 is orange and
            // exactly 1 is cyan. Values above 1 are black. Outside verification views, the
            // "Standard" style is kept.
            if (bIsVerify)
            {
                if (impegno <= 0.2) strcolor = "ColorGreen";
                else if (impegno <= 0.4) strcolor = "ColorYellow";
                else if (impegno <= 0.6) strcolor = "ColorOrange";
                else if (impegno <= 0.8) strcolor = "ColorFucsia";
                else if (impegno <= 1) strcolor = "ColorCiano";
                else strcolor = "ColorBlack";
            }
            shape.setMultiline(strcolor, ptss, false, tsp);
            return shape;
        }
        /// <summary>
        /// Every drawmode except 11 goes to the base implementation. Mode 11 draws the load sketch
        /// built here.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            if (mode.drawmode != 11)
            {
                base.draw(mode);
                return;
            }
            IEdsCADView cadView = mode.cadView();
            csiObject oRec = component.getDrawObject(mode.view);
            // The layer is created and switched to before drawing. changeLayer returns the
            // previous layer, which the last line restores so later drawing is not left on this
            // layer.
            mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string strLayer = mode.view.changeLayer(getLayerName(mode));
            cadView.setLink(getLink());
            cadView.setTooltip(getTooltip(mode));
            // The elevation is an L by H rectangle at the origin. The side view, t wide and H
            // high, is placed at x = 1.5·L so the two do not overlap. The link and tooltip are set
            // before each rectangle so that both rectangles carry them.
            cadView.addRectangle(csiColor.foreground, "VUOTO", 0, 0, L, H, 0);
            cadView.setLink(getLink());
            cadView.setTooltip(getTooltip(mode));
            cadView.addRectangle(csiColor.foreground, "VUOTO", 1.5 * L, 0, t, H, 0);
            // The GG label sits at mid-height of the side view, with a line and arrow block
            // pointing 0.5 downward. The Q label and its arrow are drawn at the top centre of the
            // elevation.
            cadView.addText(1.5 * L + t / 2, H / 2, string.Format("GG={0:0.##}", GG), 0.1);
            cadView.addLine(1.5 * L + t / 2, H / 2, 1.5 * L + t / 2, H / 2 - 0.5);
            cadView.addBlock3d(1.5 * L + t / 2, H / 2 - 0.5, 0, "VDDIM_DEFAULT", 0.1, 0.1, -Math.PI / 2, "", false);
            cadView.addText(L / 2, H-0.1, string.Format("Q={0:0.##}", Q), 0.1);
            cadView.addLine(L / 2, H + 0.5, L / 2, H);
            cadView.addBlock3d(L / 2, H, 0, "VDDIM_DEFAULT", 0.1, 0.1, -Math.PI / 2, "", false);
            mode.view.changeLayer(strLayer);
        }
        #endregion
    }
}
