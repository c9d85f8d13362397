/*
 * Builds a straight chain of up to five sewer collector segments from the origin (X, Y) along the
 * angle Direzione. All settings are stored as named variables through the csiObject getVar and
 * setVar accessors. The "Genera" command reaches ExecuteAction, which calls generaSchema.
 * generaSchema skips any group whose name is empty or whose length is not positive; for each
 * remaining group it gets a start point from getPunto and has makeTratto create the collector.
 * getPunto recomputes every start from the current lengths, so changing one length moves every
 * later segment.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// Generator for a straight run of up to five pipe segments starting at (X, Y) and laid along
    /// Direzione. Each "Genera" adds new csiCollettoreScarico objects to the component and
    /// keeps nothing that links back to them.
    /// </summary>
    public class csiGeneraFognatura : csiObject
    {



        /// <summary>
        /// Standard values for Posizione, offered by objStringConverter; entry 0 is also the
        /// getter's fallback. generaSchema compares Posizione with these exact literals, so
        /// renaming an entry here without changing generaSchema would make it create nothing.
        /// </summary>
        public static string[] _ListofPosizione = new string[] {     "Monte",
                                                                     "Valle"};

        /// <summary>
        /// Origin of the chain; getPunto starts from X and Y, and copyFrom copies only these two
        /// values.
        /// </summary>
        [Description("Coordinata X del punto di generazione")]
        [Category("A) Generale")]
        public double X
        {
            get { return getVarD("X"); }
            set { setVar("X", value); }
        }

        [Description("Coordinata Y del punto di generazione")]
        [Category("A) Generale")]
        public double Y
        {
            get { return getVarD("Y"); }
            set { setVar("Y", value); }
        }


        /// <summary>
        /// Hidden from the property grid; after generation ExecuteAction passes this value to
        /// component.getView.
        /// </summary>
        [Browsable(false)]
        public int Vista
        {
            get { return getVarI("Vista"); }
            set { setVar("Vista", value); }
        }



        /// <summary>
        /// Picks both the order in which generaSchema creates the segments and their vertex order.
        /// Any value other than the two listed ones makes generaSchema create nothing.
        /// </summary>
        [Description("Posizione del punto di generazione")]
        [Category("A) Generale")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Posizione
        {
            get { return getCheckString("Posizione", _ListofPosizione[0]); }
            set { setVar("Posizione", value); }
        }

        /// <summary>
        /// Direzione della trattatura in gradi
        /// </summary>
        [Description("Direzione dei tratti da generare")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Direzione
        {
            // One angle is shared by all five segments and is converted to radians with PI/180 at
            // each use, both in getPunto and in makeTratto.
            get { return getVarD("Direzione"); }
            set { setVar("Direzione", value); }
        }


        [DisplayName("Nome")]
        [Description("Nome del primo tratto")]
        [Category("Tratto1")]
        public string Nome1
        {
            get { return getVarS("Nome1"); }
            set { setVar("Nome1", value); }
        }
        /// <summary>
        /// Only the lengths are stored through setVarRange; the other fields use plain setVar. A
        /// length of zero or less makes generaSchema skip the segment and getPunto skip its offset.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.inch)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza")]
        [Category("Tratto1")]
        public double Lunghezza1
        {
            get { return getVarD("Lunghezza1"); }
            set { setVarRange("Lunghezza1", value); }
        }
        /// <summary>
        /// Copied to the created collector's pendenza by makeTratto; reset sets it to 1.
        /// </summary>
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DisplayName("Pendenza")]
        [Description("Pendenza[%]")]
        [Category("Tratto1")]
        public double Pendenza1
        {
            get { return getVarD("Pendenza1"); }
            set { setVar("Pendenza1", value); }
        }
        /// <summary>
        /// Filled through find, which opens a list of pipe types; makeTratto writes the chosen name
        /// to the collector's "Tipologia" variable.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Tipologia")]
        [Description("Tipologia di collettore")]
        [Category("Tratto1")]
        public string Collettore1

        {
            get { return getVarS("Collettore1"); }
            set { setVar("Collettore1", value); }
        }

        [DisplayName("Utenze")]
        [Description("Numero di utenze per tratto")]
        [Category("Tratto1")]
        public double Utenze1
        {
            get { return getVarD("Utenze1"); }
            set { setVar("Utenze1", value); }
        }
        /// <summary>
        /// reset sets the areas of all five groups to 0.
        /// </summary>
        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [DisplayName("Area colante")]
        [Description("Area colante")]
        [Category("Tratto1")]
        public double Ac1
        {
            get { return getVarD("Ac1"); }
            set { setVar("Ac1", value); }
        }

        /// <summary>
        /// reset sets this to 0.7 for all five groups.
        /// </summary>
        [DisplayName("Coefficiente di afflusso")]
        [Description("Coefficiente di afflusso medio")]
        [Category("Tratto1")]
        public double Phi1
        {
            get { return getVarD("Phi1"); }
            set { setVar("Phi1", value); }
        }
        /// <summary>
        /// Groups 2 to 5 repeat the layout of group 1 under their own variable names. getPunto,
        /// generaSchema and reset name each group's properties explicitly, so a sixth group would
        /// have to be added by hand in all three.
        /// </summary>
        [DisplayName("Nome")]
        [Description("Nome del secondo tratto")]
        [Category("Tratto2")]
        public string Nome2
        {
            get { return getVarS("Nome2"); }
            set { setVar("Nome2", value); }
        }
        [SdMAttribute(uSdM.m, uSdM.inch)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza")]
        [Category("Tratto2")]
        public double Lunghezza2
        {
            get { return getVarD("Lunghezza2"); }
            set { setVarRange("Lunghezza2", value); }
        }
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DisplayName("Pendenza")]
        [Description("Pendenza[%]")]
        [Category("Tratto2")]
        public double Pendenza2
        {
            get { return getVarD("Pendenza2"); }
            set { setVar("Pendenza2", value); }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Tipologia")]
        [Description("Tipologia di collettore")]
        [Category("Tratto2")]
        public string Collettore2

        {
            get { return getVarS("Collettore2"); }
            set { setVar("Collettore2", value); }
        }

        [DisplayName("Utenze")]
        [Description("Numero di utenze per tratto")]
        [Category("Tratto2")]
        public double Utenze2
        {
            get { return getVarD("Utenze2"); }
            set { setVar("Utenze2", value); }
        }

        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [DisplayName("Area colante")]
        [Description("Area colante")]
        [Category("Tratto2")]
        public double Ac2
        {
            get { return getVarD("Ac2"); }
            set { setVar("Ac2", value); }
        }

        [DisplayName("Coefficiente di afflusso")]
        [Description("Coefficiente di afflusso medio")]
        [Category("Tratto2")]
        public double Phi2
        {
            get { return getVarD("Phi2"); }
            set { setVar("Phi2", value); }
        }
        [DisplayName("Nome")]
        [Description("Nome del terzo tratto")]
        [Category("Tratto3")]
        public string Nome3
        {
            get { return getVarS("Nome3"); }
            set { setVar("Nome3", value); }
        }
        [SdMAttribute(uSdM.m, uSdM.inch)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza")]
        [Category("Tratto3")]
        public double Lunghezza3
        {
            get { return getVarD("Lunghezza3"); }
            set { setVarRange("Lunghezza3", value); }
        }
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DisplayName("Pendenza")]
        [Description("Pendenza[%]")]
        [Category("Tratto3")]
        public double Pendenza3
        {
            get { return getVarD("Pendenza3"); }
            set { setVar("Pendenza3", value); }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Tipologia")]
        [Description("Tipologia di collettore")]
        [Category("Tratto3")]
        public string Collettore3

        {
            get { return getVarS("Collettore3"); }
            set { setVar("Collettore3", value); }
        }

        [DisplayName("Utenze")]
        [Description("Numero di utenze per tratto")]
        [Category("Tratto3")]
        public double Utenze3
        {
            get { return getVarD("Utenze3"); }
            set { setVar("Utenze3", value); }
        }

        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [DisplayName("Area colante")]
        [Description("Area colante")]
        [Category("Tratto3")]
        public double Ac3
        {
            get { return getVarD("Ac3"); }
            set { setVar("Ac3", value); }
        }

        [DisplayName("Coefficiente di afflusso")]
        [Description("Coefficiente di afflusso medio")]
        [Category("Tratto3")]
        public double Phi3
        {
            get { return getVarD("Phi3"); }
            set { setVar("Phi3", value); }
        }
        [DisplayName("Nome")]
        [Description("Nome del quarto tratto")]
        [Category("Tratto4")]
        public string Nome4
        {
            get { return getVarS("Nome4"); }
            set { setVar("Nome4", value); }
        }
        [SdMAttribute(uSdM.m, uSdM.inch)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza")]
        [Category("Tratto4")]
        public double Lunghezza4
        {
            get { return getVarD("Lunghezza4"); }
            set { setVarRange("Lunghezza4", value); }
        }
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DisplayName("Pendenza")]
        [Description("Pendenza[%]")]
        [Category("Tratto4")]
        public double Pendenza4
        {
            get { return getVarD("Pendenza4"); }
            set { setVar("Pendenza4", value); }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Tipologia")]
        [Description("Tipologia di collettore")]
        [Category("Tratto4")]
        public string Collettore4
        {
            get { return getVarS("Collettore4"); }
            set { setVar("Collettore4", value); }
        }
        [DisplayName("Utenze")]
        [Description("Numero di utenze per tratto")]
        [Category("Tratto4")]
        public double Utenze4
        {
            get { return getVarD("Utenze4"); }
            set { setVar("Utenze4", value); }
        }

        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [DisplayName("Area colante")]
        [Description("Area colante")]
        [Category("Tratto4")]
        public double Ac4
        {
            get { return getVarD("Ac4"); }
            set { setVar("Ac4", value); }
        }

        [DisplayName("Coefficiente di afflusso")]
        [Description("Coefficiente di afflusso medio")]
        [Category("Tratto4")]
        public double Phi4
        {
            get { return getVarD("Phi4"); }
            set { setVar("Phi4", value); }
        }
        [DisplayName("Nome")]
        [Description("Nome del quinto tratto")]
        [Category("Tratto5")]
        public string Nome5
        {
            get { return getVarS("Nome5"); }
            set { setVar("Nome5", value); }
        }
        [SdMAttribute(uSdM.m, uSdM.inch)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza")]
        [Category("Tratto5")]
        public double Lunghezza5
        {
            get { return getVarD("Lunghezza5"); }
            set { setVarRange("Lunghezza5", value); }
        }
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DisplayName("Pendenza")]
        [Description("Pendenza[%]")]
        [Category("Tratto5")]
        public double Pendenza5
        {
            get { return getVarD("Pendenza5"); }
            set { setVar("Pendenza5", value); }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Tipologia")]
        [Description("Tipologia di collettore")]
        [Category("Tratto5")]
        public string Collettore5

        {
            get { return getVarS("Collettore5"); }
            set { setVar("Collettore5", value); }
        }


        [DisplayName("Utenze")]
        [Description("Numero di utenze per tratto")]
        [Category("Tratto5")]
        public double Utenze5
        {
            get { return getVarD("Utenze5"); }
            set { setVar("Utenze5", value); }
        }
        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [DisplayName("Area colante")]
        [Description("Area colante")]
        [Category("Tratto5")]
        public double Ac5
        {
            get { return getVarD("Ac5"); }
            set { setVar("Ac5", value); }
        }

        [DisplayName("Coefficiente di afflusso")]
        [Description("Coefficiente di afflusso medio")]
        [Category("Tratto5")]
        public double Phi5
        {
            get { return getVarD("Phi5"); }
            set { setVar("Phi5", value); }
        }

        private const string catTratto1 = "Tratto1";
        private const string catTratto2 = "Tratto2";
        private const string catTratto3 = "Tratto3";
        private const string catTratto4 = "Tratto4";
        private const string catTratto5 = "Tratto5";


        /// <summary>
        /// Both Supported and Exclusive return true, so the property grid shows Posizione as a
        /// closed drop-down that accepts only the listed values.
        /// </summary>
        private class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {

                return true;

            }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {

                // Only Posizione gets a list; any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("Posizione"))
                {
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofPosizione);
                }
                else
                {
                    return null;
                }


            }
        }

        /// <summary>
        /// This overload passes index 0 and does not call init(), unlike the indexed one.
        /// </summary>
        public csiGeneraFognatura(csiComponent component) : base(component,0)
        { }

        public csiGeneraFognatura(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void init()
        {
            base.init();

        }

        /// <summary>
        /// Imposta il default
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            // After the base defaults, takes values from the component's object of this same type;
            // this class's copyFrom brings over only X and Y.
            copyFrom(component.getObject(csiType()));
        }

        public override string objectName()
        { 
            return "GeneraFognatura";
        }

        public override int csiType()
        { 
            return (int)edsType.GENFOG;
        }

        public override bool isSingle()
        { 
            return true;
        }

        public override void copyFrom(csiObject csiObj)
        {
            // The base class copies first, then this override adds X and Y; no segment fields are
            // copied.
            base.copyFrom(csiObj);
            // The source must be a csiGeneraFognatura, or the cast throws
            // InvalidCastException.
            csiGeneraFognatura csiObjE = (csiGeneraFognatura)csiObj;
            X=csiObjE.X;
            Y=csiObjE.Y;

        }

        /// <summary>
        /// For any variable whose name starts with "Collettore", opens a list of types whose
        /// category begins with "Materiali.Tubazioni". It returns the chosen name, or "" when
        /// nothing is chosen, which clears the field. Any other variable keeps its current value.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.StartsWith("Collettore"))
            {
                csiTipologia t = (csiTipologia)csiActionCommand.SelectByListEditor(
                                                    component.getCmpBase("Tipologie"),
                                                    this, "Seleziona da lista",
                                                    208, "Categoria LIKE 'Materiali.Tubazioni%'",
                                                    true, component.getCmpArchivio("Tipologie"), false);
                if (!Equals(t, null))
                {
                    return t.Nome;
                }
                else
                {
                    return "";
                }
 
            }
            else
            {
                return value;
            }
        }


 

        /// <summary>
        /// The two commands are keyed by title; their cmd values come from cmdFogna and must match
        /// the cases in ExecuteAction. Both are sent to this object by its ID.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {

            Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
            csiActionCommand command = new csiActionCommand(component, this);
            command.bSend2obj = true;
            command.cmd = (int)cmdFogna.GENFOG;
            command.bDataEditView = true;
            command.ot_type = csiType();
            command.objID = ID;
            command.icon = (int)TypeSymb.GENERA;
            command.title = "Genera";

            commands.Add(command.title, command);

            command = new csiActionCommand(component, this);
            command.bSend2obj = true;
            command.cmd = (int)cmdFogna.RESETGENFOG;
            command.bDataEditView = true;
            command.ot_type = csiType();
            command.objID = ID;
            command.icon = (int)TypeSymb.RESET;
            command.title = "Reset";

            commands.Add(command.title, command);

            return commands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // An action outside the two handled cmdFogna values returns false.
            cmdFogna actionType=(cmdFogna)action;
            switch (actionType)
            {

                case cmdFogna.GENFOG:
                    generaSchema();
                    // Runs after the segments have been added.
                    component.getView(Vista);

                    return true;

                case cmdFogna.RESETGENFOG:
                    reset();
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns the start of segment i: the origin plus the lengths of segments 1 to i-1 along
        /// Direzione. For example, with X=100, Y=50, Direzione=0, L1=10, L2=0 and L3=5,
        /// getPunto(1)=(100,50), getPunto(3)=(110,50) because L2 adds nothing, and
        /// getPunto(4)=(115,50). Any i outside 1 to 5 returns the end of the fifth segment.
        /// </summary>
        public point3D getPunto(int i)
        {
          
            point3D pto = new point3D(X, Y);
            if (i == 1)
            {
                return pto;
            }

            // Non-positive lengths are not added, so a negative length never moves later points
            // backward.
            if (Lunghezza1 >0)
            {
                pto.x += Lunghezza1 * Math.Cos(Direzione * Math.PI / 180);
                pto.y += Lunghezza1 * Math.Sin(Direzione * Math.PI / 180);
            }
            if (i == 2)
            {
                return pto;
            }

            if (Lunghezza2 >0)
            {
                pto.x += Lunghezza2 * Math.Cos(Direzione * Math.PI / 180);
                pto.y += Lunghezza2 * Math.Sin(Direzione * Math.PI / 180);
            }
            if (i == 3)
            {
                return pto;
            }
            if (Lunghezza3 >0)
            {
                pto.x += Lunghezza3 * Math.Cos(Direzione * Math.PI / 180);
                pto.y += Lunghezza3 * Math.Sin(Direzione * Math.PI / 180);
            }
            if (i == 4)
            {
                return pto;
            }
            if (Lunghezza4 >0)
            {
                pto.x += Lunghezza4 * Math.Cos(Direzione * Math.PI / 180);
                pto.y += Lunghezza4 * Math.Sin(Direzione * Math.PI / 180);
            }
            if (i == 5)
            {
                return pto;
            }
            if (Lunghezza5 >0)
            {
                pto.x += Lunghezza5 * Math.Cos(Direzione * Math.PI / 180);
                pto.y += Lunghezza5 * Math.Sin(Direzione * Math.PI / 180);
            }
            return pto;
        }
        /// <summary>
        /// Creates the data row, then applies defaults, and only then sets the type, coordinates,
        /// name and slope, so the explicit values come after the defaults. The object is added to
        /// the component last, once it is complete.
        /// </summary>
        public void makeTratto(point3D pto, double angle, string Nome, double lunghezza, string tipo, double pend, double Utenze, double Ac, double Phi, bool bInverse)
        {
            csiCollettoreScarico obj = new csiCollettoreScarico(component);
            obj.createDataRow();
            obj.setDefault();


            obj.setVar("Tipologia", tipo);


            // The segment always has two vertices at z = 0, so csiGeneraPozzetti finds no
            // inner vertex on it.
            point3D[] pts = new point3D[2];

            // When bInverse is false, the line runs from pto to the far end along angle; when
            // true, the vertices are swapped. For example, pto=(110,50), angle 0 and length 5 give
            // [(115,50),(110,50)] when inverted.
            if (!bInverse)
            {
                pts[0] = new point3D(pto.x, pto.y, 0);
                pts[1] = new point3D(pto.x + lunghezza * Math.Cos(angle * Math.PI / 180), pto.y + lunghezza * Math.Sin(angle * Math.PI / 180), 0);
            }
            else
            {
                pts[0] = new point3D(pto.x + lunghezza * Math.Cos(angle * Math.PI / 180), pto.y + lunghezza * Math.Sin(angle * Math.PI / 180), 0);
                pts[1] = new point3D(pto.x, pto.y, 0);
            }
            obj.saveCoords(0, pts);
            obj.Nome = Nome;
            obj.pendenza = pend;


            component.addNewObject(obj);



        }

        /// <summary>
        /// With "Monte", segments are created in order 1 to 5 and each runs forward along
        /// Direzione. With "Valle", they are created in order 5 to 1 and each runs back toward the
        /// origin. Both cases use the same getPunto positions; only the creation order and the
        /// vertex order differ.
        /// </summary>
        public void generaSchema()
        {
            if (Posizione.Equals("Monte"))
            {
                if (!Nome1.Equals("") && Lunghezza1 > 0)
                {
                    makeTratto(getPunto(1), Direzione, Nome1, Lunghezza1, Collettore1, Pendenza1, Utenze1, Ac1, Phi1, false);
                }

                if (!Nome2.Equals("") && Lunghezza2 > 0)
                {
                    makeTratto(getPunto(2), Direzione, Nome2, Lunghezza2, Collettore2, Pendenza2, Utenze2, Ac2, Phi2, false);
                }

                if (!Nome3.Equals("") && Lunghezza3 > 0)
                {
                    makeTratto(getPunto(3), Direzione, Nome3, Lunghezza3, Collettore3, Pendenza3, Utenze3, Ac3, Phi3, false);
                }

                if (!Nome4.Equals("") && Lunghezza4 > 0)
                {
                    makeTratto(getPunto(4), Direzione, Nome4, Lunghezza4, Collettore4, Pendenza4, Utenze4, Ac4, Phi4, false);
                }

                if (!Nome5.Equals("") && Lunghezza5 > 0)
                {
                    makeTratto(getPunto(5), Direzione, Nome5, Lunghezza5, Collettore5, Pendenza5, Utenze5, Ac5, Phi5, false);
                }
            }
            else if (Posizione.Equals("Valle"))
            {
                if (!Nome5.Equals("") && Lunghezza5 > 0)
                {
                    makeTratto(getPunto(5), Direzione, Nome5, Lunghezza5, Collettore5, Pendenza5, Utenze5, Ac5, Phi5, true);
                }

                if (!Nome4.Equals("") && Lunghezza4 > 0)
                {
                    makeTratto(getPunto(4), Direzione, Nome4, Lunghezza4, Collettore4, Pendenza4, Utenze4, Ac4, Phi4, true);
                }

                if (!Nome3.Equals("") && Lunghezza3 > 0)
                {
                    makeTratto(getPunto(3), Direzione, Nome3, Lunghezza3, Collettore3, Pendenza3, Utenze3, Ac3, Phi3, true);
                }

                if (!Nome2.Equals("") && Lunghezza2 > 0)
                {
                    makeTratto(getPunto(2), Direzione, Nome2, Lunghezza2, Collettore2, Pendenza2, Utenze2, Ac2, Phi2, true);
                }

                if (!Nome1.Equals("") && Lunghezza1 >0)
                {
                    makeTratto(getPunto(1), Direzione, Nome1, Lunghezza1, Collettore1, Pendenza1, Utenze1, Ac1,Phi1, true);
                }
            }

        }


        /// <summary>
        /// The default type is read from the component's default FOGNATURA object before any field
        /// is changed. X, Y, Direzione and Posizione are kept.
        /// </summary>
        public void reset()
        {

            String Tipologia =component.getDefaultObject((int)edsType.FOGNATURA).getVarS("Tipologia");

            // All lengths become 0, so generaSchema creates nothing until lengths are entered
            // again.
            Lunghezza1 = Lunghezza2 = Lunghezza3 = Lunghezza4 = Lunghezza5 = 0;

            Collettore1 = Collettore2 = Collettore3 = Collettore4 = Collettore5 = Tipologia;

            Phi1 = Phi2 = Phi3 = Phi4 = Phi5 = 0.7;
            Utenze1 = Utenze2 = Utenze3 = Utenze4 = Utenze5 = 0;
            Ac1 = Ac2 = Ac3 = Ac4 = Ac5 = 0;

            Nome1 = Nome2 = Nome3 = Nome4 = Nome5 = "";
            Pendenza1 = Pendenza2 = Pendenza3 = Pendenza4 = Pendenza5 = 1;

        }
     }
}
