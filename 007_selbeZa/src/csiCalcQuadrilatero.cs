/*
 * Holds the data of a four-vertex figure: names and East/North coordinates for vertices A to D,
 * angles at A, B and C, side lengths AB, BC, CD and DA, area and perimeter. All of these live in
 * the object's variable store through getVarD, getVarS and setVar. recalc returns true without
 * computing anything, so none of the derived values are filled in here. When the component has a
 * CAD view for this type, getCommands adds a "Disegna" command. ExecuteAction then creates or
 * moves topographic points for A, B and C and redraws them. Input selects one of the two layouts
 * in _ListofInput through objStringConverter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCalcQuadrilatero : csiCalcObject
    {
        #region metodi indispensabili
        public override int csiType()
        {
            return 3317;
        }
        public override int getIcon(int mode)
        {
            return 1155;
        }
        #endregion
        /// <summary>
        /// This constructor does not call init. The index constructor always does, and the
        /// three-argument one does so only when bInit is true.
        /// </summary>
        public csiCalcQuadrilatero(csiComponent component) : base(component, 0) { }
        public csiCalcQuadrilatero(csiComponent component, int index) : base(component, index) { init(); }
        public csiCalcQuadrilatero(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init();}
        #region Metodi obbligatori

        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
            // When a CAD view is associated with this type, init returns here, so the default
            // Input below is applied only when there is no view.
            IEdsCADView vc = component.getAssociateCADView(csiType());
            if (vc != null) return;
            // An empty Input or "0" is replaced with the first layout, "AB,BC,CD,DA,a".
            if (Input.Equals("") || Input.Equals("0"))
                setVar(csiT.Input, _ListofInput[0]);
        }
        public override string objectName()
        {
            return "CalcQuadrilatero";
        }
        /// <summary>
        /// Starts from the base commands, or an empty dictionary if the base returns null. The
        /// drawing command is added only when a CAD view exists for this type.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> c = base.getCommands();
            if (Equals(c, null))
                c = new Dictionary<string, csiActionCommand>();
            if (!Equals(component.getAssociateCADView(csiType()), null))
            {
                // The new command's number follows the existing ones; with 3 base commands it
                // becomes 4. Dictionary.Add requires that csiT.Disegna is not already a key.
                int i = c.Count + 1;
                csiActionCommand cmd;

                cmd = new csiActionCommand(component, this);
                cmd.bSend2obj = true;
                cmd.cmd = i++;
                cmd.icon = 1058;
                cmd.ot_type = csiType();
                cmd.title = csiT.Disegna;
                cmd.bDataEditView = true;
                cmd.bDataListView = true;
                c.Add(cmd.title, cmd);
            }
            return c;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The base class gets the first chance; any action it handles ends here with true.
            if (base.ExecuteAction(sender, action, param1, param2, param3))
                return true;
            // Maps the action number back to a key through the same dictionary getCommands builds,
            // so the Disegna number must match the one assigned there.
            string cmd = component.getCommandKey(getCommands(), action);
            // Aggiorna has an empty body and falls through to return false.
            if (cmd.Equals(csiT.Aggiorna))
            {
                ;
            }
            else if (cmd.Equals(csiT.Disegna))
            {
                // The view is fetched again. Without one nothing is drawn, but the method still
                // returns true.
                IEdsCADView ecv = component.getAssociateCADView(csiType());
                if (!Equals(ecv, null))
                {
                    csiPuntoTopografico A;
                    // Looks up an object of type 523 whose Nome equals NomeA. A match is moved to
                    // (EstA, NordA); otherwise a new point is added at (EstA, NordA, 0) and named.
                    // Repeated runs therefore move the same point while the name stays the same,
                    // and renaming the vertex creates a new point.
                    A = (csiPuntoTopografico)component.getObject(523, "Nome", NomeA);
                    if (Equals(A, null))
                    {
                        A = csiPuntoTopografico.add(component, "", new point3D(EstA, NordA, 0));
                        A.Nome = NomeA;
                    }
                    else
                    {
                        A.X = EstA;
                        A.Y = NordA;
                    }
                    csiPuntoTopografico B;
                    // Vertex B follows the same find-or-create rule, keyed by NomeB.
                    B = (csiPuntoTopografico)component.getObject(523, "Nome", NomeB);
                    if (Equals(B, null))
                    {
                        B = csiPuntoTopografico.add(component, "", new point3D(EstB, NordB, 0));
                        B.Nome = NomeB;
                    }
                    else
                    {
                        B.X = EstB;
                        B.Y = NordB;
                    }

                    csiPuntoTopografico C;
                    // Vertex C follows the same rule. Vertex D is not placed by this command.
                    C = (csiPuntoTopografico)component.getObject(523, "Nome", NomeC);
                    if (Equals(C, null))
                    {
                        C = csiPuntoTopografico.add(component, "", new point3D(EstC, NordC, 0));
                        C.Nome = NomeC;
                    }
                    else
                    {
                        C.X = EstC;
                        C.Y = NordC;
                    }
                    if (!Equals(A, null) && !Equals(B, null) && !Equals(C, null))
                    {
                        // All three points are redrawn using the view's current draw mode.
                        A.redraw(ecv.getCsiDrawMode()); B.redraw(ecv.getCsiDrawMode()); C.redraw(ecv.getCsiDrawMode());
                    }
                }
                return true;
            }
            // Commands not handled above return false.
            return false;
        }
        private const string catLati = "B) Lati";
        private const string catVerticeA = "C) Vertice A";
        private const string catVerticeB = "D) Vertice B";
        private const string catVerticeC = "E) Vertice C";
        private const string catVerticeD = "F) Vertice D";
        private const string catCalcolo = "F) Calcolo";
        private const string errDomain = "Impossibile effettuare il calcolo";
        private const string errData = "Dati non validi";
        private const string errInput = "Input non valido";
        #endregion
        public override bool recalc(string name)
        {
            return true;
        }
        #region gestione modificatore 'catConversione'.
        [DisplayName("Tipo inserimento"), Description("Parametri di input:\nAB,BC,b: due lati + angolo compreso\nAB,a,c: un lato + 2 angoli non adiacenti")]
        [Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
        public string Input
        {
            get { return getVarS(csiT.Input); }
            set
            {
                setVar(csiT.Input, value);
            }
        }

        [DisplayName("Nome"), Description("Nome del vertice A")]
        [Category(catVerticeA)]
        public string NomeA
        {
            get { return getVarS(csiT.NomeA); }
            set { setVar(csiT.NomeA, value); }
        }
        /// <summary>
        /// This property has no setter, so a property grid shows it read-only; its value comes only
        /// from the variable store.
        /// </summary>
        [DisplayName("Est/X"), SdM(uSdM.m, uSdM.m), Description("Coordinata Est/X del vertice A"), Category(catVerticeA), Decimal(4), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double EstA
        {
            get { return getVarD(csiT.EstA); }
        }
        [DisplayName("Nord/Y"), SdM(uSdM.m, uSdM.m), Description("Coordinata Nord/Y del vertice A"), Category(catVerticeA), Decimal(4), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double NordA
        {
            get { return getVarD(csiT.NordA); }
        }
        [DisplayName("Angolo"), SdM(uSdM.grado_c, uSdM.grado_c), Description("Lettura dell'angolo in A"), Category(catVerticeA), Decimal(4), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double AngoloA
        {
            get { return getVarD(csiT.AngoloA); }
        }
        [DisplayName("Nome"), Description("Nome del vertice B")]
        [Category(catVerticeB)]
        public string NomeB
        {
            // Unlike NomeA and NomeC, NomeB has no setter and shows read-only. Disegna still uses
            // it to find or name point B.
            get { return getVarS(csiT.NomeB); }
        }
        [DisplayName("Est/X"), SdM(uSdM.m, uSdM.m), Description("Coordinata Est/X del vertice B"), Category(catVerticeB), Decimal(4), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double EstB
        {
            get { return getVarD(csiT.EstB); }
        }
        [DisplayName("Nord/Y"), SdM(uSdM.m, uSdM.m), Description("Coordinata Nord/Y del vertice B"), Category(catVerticeB), Decimal(4), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double NordB
        {
            get { return getVarD(csiT.NordB); }
        }
        [DisplayName("Angolo"), SdM(uSdM.grado_c, uSdM.grado_c), Description("Lettura dell'angolo in B"), Category(catVerticeB), Decimal(4), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double AngoloB
        {
            get { return getVarD(csiT.AngoloB); }
            set { setVar(csiT.AngoloB, value); }
        }
        [DisplayName("Nome"), Description("Nome del vertice C")]
        [Category(catVerticeC)]
        public string NomeC
        {
            get { return getVarS(csiT.NomeC); }
            set { setVar(csiT.NomeC, value); }
        }
        [DisplayName("Est/X"), SdM(uSdM.m, uSdM.m), Description("Coordinata Est/X del vertice C"), Category(catVerticeC), Decimal(4), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double EstC
        {
            get { return getVarD(csiT.EstC); }
        }
        [DisplayName("Nord/Y"), SdM(uSdM.m, uSdM.m), Description("Coordinata Nord/Y del vertice C"), Category(catVerticeC), Decimal(4), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double NordC
        {
            get { return getVarD(csiT.NordC); }
        }
        [DisplayName("Nome"), Description("Nome del vertice D")]
        [Category(catVerticeD)]
        public string NomeD
        {
            get { return getVarS(csiT.NomeD); }
            set { setVar(csiT.NomeD, value); }
        }
        [DisplayName("Est/X"), SdM(uSdM.m, uSdM.m), Description("Coordinata Est/X del vertice D"), Category(catVerticeD), Decimal(4), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double EstD
        {
            get { return getVarD(csiT.EstD); }
        }
        [DisplayName("Nord/Y"), SdM(uSdM.m, uSdM.m), Description("Coordinata Nord/Y del vertice D"), Category(catVerticeD), Decimal(4), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double NordD
        {
            get { return getVarD(csiT.NordD); }
        }
        /// <summary>
        /// Declared after vertex D in the code, but its Category places it in the group of vertex
        /// C.
        /// </summary>
        [DisplayName("Angolo"), SdM(uSdM.grado_c, uSdM.grado_c), Description("Lettura dell'angolo in C"), Category(catVerticeC), Decimal(4), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double AngoloC
        {
            get { return getVarD(csiT.AngoloC); }
            set { setVar(csiT.AngoloC, value); }
        }
        [DisplayName("AB"), SdM(uSdM.m, uSdM.m), Description("Misura del lato AB"), Category(catLati), Decimal(4), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double AB
        {
            get { return getVarD(csiT.AB); }
            set { setVar(csiT.AB, value); }
        }
        [DisplayName("BC"), SdM(uSdM.m, uSdM.m), Description("Misura del lato BC"), Category(catLati), Decimal(4), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double BC
        {
            get { return getVarD(csiT.BC); }
            set { setVar(csiT.BC, value); }
        }
        [DisplayName("CD"), SdM(uSdM.m, uSdM.m), Description("Misura del lato CD"), Category(catLati), Decimal(4), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double CD
        {
            get { return getVarD(csiT.CD); }
            set { setVar(csiT.CD, value); }
        }
        [DisplayName("DA"), SdM(uSdM.m, uSdM.m), Description("Misura del lato DA"), Category(catLati), Decimal(4), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DA
        {
            get { return getVarD(csiT.DA); }
            set { setVar(csiT.DA, value); }
        }
        /// <summary>
        /// Area and Perimetro are read-only and are not computed by recalc, so they show whatever
        /// the variable store holds.
        /// </summary>
        [DisplayName("Area"), SdM(uSdM.m, uSdM.m), Description("Area"), Category("A) Generale"), Decimal(4), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Area
        {
            get { return getVarD(csiT.Area); }
        }
        [DisplayName("Perimetro"), SdM(uSdM.m, uSdM.m), Description("Perimetro"), Category("A) Generale"), Decimal(4), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Perimetro
        {
            get { return getVarD(csiT.Perimetro); }
        }
        #endregion
        #region liste tipo oggetto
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
                // Offers the layout list only for the Input property.
                if (context.PropertyDescriptor.Name.Equals(csiT.Input))
                    return new StandardValuesCollection(_ListofInput);
                else
                    return null;
            }
        }
        #endregion
        #region Tipo Operazione
        /// <summary>
        /// The first entry is the default that init applies.
        /// </summary>
        public static string[] _ListofInput = new string[]{ 
                    "AB,BC,CD,DA,a",
                    "AB,BC,CD,a,b"};
        #endregion
    }
}
