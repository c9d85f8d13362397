/*
 * Models a wall element whose section geometry is kept as stored variables behind property-grid
 * properties, grouped as paramento, fondazione, gradone, dente, pali, contrafforti and tiranti.
 * The vertex builders turn that geometry into the closed outline Vertici, which feeds plan,
 * section, reinforcement and check views. They read metre-valued properties, solve vertex 5 with a
 * line intersection and a bisection, then scale every point by 100 into drawing units. Each view
 * reaches Vertici through drawSezione or drawPlanimetria, which rebuild it first. getCommands
 * builds the command list, and ExecuteAction rebuilds it to map an action number back to a title,
 * handing most work to the project object from getProgetto. checkCalcolo reads calculation results
 * from zenlelixProgettoMuroSostegno.muri into the shared muro field, and static pick lists filled
 * by init and ViewOption are shared by every instance and the nested converters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class zenlelixMuroSostegno : zenlelixElement
    {
        /// <summary>
        /// Category names for the property grid. The grid sorts categories by their text, so the
        /// letter and number prefixes set the order in which the groups appear.
        /// </summary>
        private const string catGenerale = "A) Generale";
        private const string catTerreno = "B) Caratteristiche terreno";
        private const string catParamento = "C.1) Geometria paramento";
        private const string catFondazione = "C.2) Geometria fondazione";
        private const string catPali = "C.3) Geometria pali";
        private const string catGradone = "C.4) Geometria gradone";
        private const string catMensola = "C.6) Geometria mensola di valle";
        private const string catDente = "C.5) Geometria dente di fondazione";
        private const string catContrafforti = "C.6) Geometria contrafforti";
        private const string catTiranti = "C.7) Geometria tiranti";
        private const string catRisultati = "R) Risultati";
        private const string catVerifiche = "V) Verifiche";

        /// <summary>
        /// Shared by every instance and by objStringConverter. init replaces it with a one-entry
        /// array unless zenlelixTaskManager.test is set. Tipo's getter falls back to element 0, so
        /// after that replacement the default type of every instance is the first entry of the new
        /// array.
        /// </summary>
        public static string[] _ListofTipo = { "c.a.", "a gravità" };
        public static string[] _ListofFormula = { "Gauckler-Strickler", "Manning-Strickler", "Chezy-Bazin", "Chezy-Kutter" };
        /// <summary>
        /// Null until init calls fillStringList; objStringConverter hands this array out for
        /// TerrenoMonte and TerrenoValle, so those lists depend on some instance having run init.
        /// </summary>
        public static string[] _ListofTerreni = null;

        /// <summary>
        /// Holds the last Muro built by getMuro or fetched by checkCalcolo; drawVGlobale reads it
        /// right after calling checkCalcolo, so that order matters and a getMuro call in between
        /// would replace it.
        /// </summary>
        private Muro muro;
        /// <summary>
        /// Cached project object; getGlobalCoords and drawArmature refresh it on each call, while
        /// recalc only fetches it when it is still null.
        /// </summary>
        private zenlelixProgettoMuroSostegno progetto;
        /// <summary>
        /// Set only in init; getRif, getRif(x, y) and getZo dereference it, so an instance built
        /// with the one-argument constructor, which skips init, needs init before those calls.
        /// </summary>
        private zenlelixTerritorio territorio;

        public bool bCalculate;
        /// <summary>
        /// Outline of the section in drawing units, rebuilt by createVerticiMuroAMensola or
        /// createVerticiMuroAGravità: 8 points, or 10 when the gravity variant has Gradone set. The
        /// drawing code indexes vertices 0 to 7 directly.
        /// </summary>
        public point3D[] Vertici;
        public point3D[] VerticiMensola;
        public point3D[] Marciapiede;

        /// <summary>
        /// Text height for labels in the section views; smaller texts use halves and thirds of it.
        /// </summary>
        private double hCar = 20;
        /// <summary>
        /// Horizontal reach, in drawing units, of the ground line drawn left of Vertici[1], and the
        /// base length of load arrows on the paramento (LSx/4 = 75).
        /// </summary>
        private double LSx = 300;
        /// <summary>
        /// Horizontal reach of the ground line, the Falda line and the ground loads drawn to the
        /// right of Vertici[4].
        /// </summary>
        private double LDx = 500;

        /// <summary>
        /// Gives the property grid a closed drop-down: both overrides return true, so only listed
        /// values can be chosen. The list is picked by the name of the property being edited.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(
                          ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection
                  GetStandardValues(ITypeDescriptorContext context)
            {
                // Dispatch on the property name; a name not matched returns null, meaning no list
                // for it.
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                {
                    return new StandardValuesCollection(_ListofTipo);
                }
                else if (context.PropertyDescriptor.Name.Equals("TerrenoMonte"))
                {
                    return new StandardValuesCollection(_ListofTerreni);
                }
                else if (context.PropertyDescriptor.Name.Equals("TerrenoValle"))
                {
                    return new StandardValuesCollection(_ListofTerreni);
                }
                return null;
            }
        }

        /// <summary>
        /// Per-view display settings handed out by getViewOptionObject and read back in draw
        /// through mode.viewObjectOptions. The public bool fields are fields, not properties, so
        /// the grid does not list them; draw and the draw* methods overwrite them to force what
        /// each view shows.
        /// </summary>
        public class ViewOption
        {
            private zenlelixComponent component;
            private zenlelixMuroSostegno muro;

            /// <summary>
            /// Same names, in the same order, as getViewMode returns and as the strings draw
            /// compares Vista with.
            /// </summary>
            public static string[] _ListofViste = { "Sezione", "Armature", "Ver.Locale", "Ver.Strutturale", "Ver.Globale" };
            /// <summary>
            /// Static, so every ViewOption shares it; the constructor refreshes it from the Nome of
            /// objects of type 501.
            /// </summary>
            public static string[] _ListofCombinazioni = null;

            public bool viewFondazione = true;
            public bool viewTerreno = true;
            public bool viewCarichi = true;
            public bool viewMisure = true;

            /// <summary>
            /// Starts in the section view with the diagram toggles and Inviluppo on;
            /// viewRiempimento is not set here and so starts false.
            /// </summary>
            public ViewOption(zenlelixComponent component, zenlelixMuroSostegno muro)
            {
                this.component = component;
                this.muro = muro;
                Vista = "Sezione";
                Inviluppo = true;
                DiagrammaPressioni = true;
                DiagrammaMomenti = true;
                DiagrammaTagli = true;
                _ListofCombinazioni = component.fillStringList(_ListofCombinazioni, 501, "Nome", false);
            }

            /// <summary>
            /// Inside ViewOption the name objStringConverter resolves to the nested converter
            /// declared below, not to the outer one, and that converter returns a list only for
            /// Combinazione.
            /// </summary>
            [Description("Vista della sezione"), Category("W) Visualizzazione")]
            [TypeConverter(typeof(objStringConverter))]
            public string Vista { get; set; }

            /// <summary>
            /// Chooses the fill in drawSezioneMuro: true draws the outline "SOLIDO", false "VUOTO".
            /// </summary>
            [Description("Visualizza il riempimento del muro"), Category("W) Visualizzazione")]
            public bool viewRiempimento { get; set; }

            /// <summary>
            /// The three diagram toggles are read by drawVStrutturale; switching one off blanks its
            /// column name there, so that diagram gets neither a range scan nor a panel.
            /// </summary>
            [Description("Visualizza diagramma pressioni"), Category("W) Visualizzazione")]
            [TypeConverter(typeof(edsBooleanConverter))]
            public bool DiagrammaPressioni { get; set; }

            [Description("Visualizza diagramma momenti"), Category("W) Visualizzazione")]
            [TypeConverter(typeof(edsBooleanConverter))]
            public bool DiagrammaMomenti { get; set; }

            [Description("Visualizza diagramma tagli"), Category("W) Visualizzazione")]
            [TypeConverter(typeof(edsBooleanConverter))]
            public bool DiagrammaTagli { get; set; }

            [Description("Visualizza inviluppo"), Category("W) Visualizzazione")]
            [TypeConverter(typeof(edsBooleanConverter))]
            public bool Inviluppo { get; set; }

            /// <summary>
            /// Drop-down fed by _ListofCombinazioni through the nested converter.
            /// </summary>
            [Description("Combinazione"), Category("D) Calcolo")]
            [TypeConverter(typeof(objStringConverter))]
            public string Combinazione { get; set; }

            /// <summary>
            /// Closed drop-down like the outer converter, but it only answers for Combinazione.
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
                    if (context.PropertyDescriptor.Name.Equals("Combinazione"))
                    {
                        return new StandardValuesCollection(_ListofCombinazioni);
                    }
                    return null;
                }
            }
        }

        /// <summary>
        /// Builds without calling init: territorio stays null and the default coordinates are not
        /// ensured until init runs.
        /// </summary>
        public zenlelixMuroSostegno(zenlelixComponent component) : base(component)
        {
        }

        public zenlelixMuroSostegno(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Lets the caller defer init; with bInit false it behaves like the one-argument
        /// constructor.
        /// </summary>
        public zenlelixMuroSostegno(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }

        public override void init()
        {
            // Outside test mode only the first type stays selectable; since the array is static,
            // this narrows the list for every instance.
            if (!zenlelixTaskManager.test)
            {
                _ListofTipo = new string[] { "c.a." };
            }
            // Fetches the parent object with the same type code that zenlelixParent returns;
            // getRif and getZo depend on it.
            territorio = (zenlelixTerritorio)component.getObject(113, 1);
            // Ensures at least two stored points at index 0. With fewer, the pair (0,0)-(1000,0)
            // is written back so the next loadCoords finds it.
            coords = loadCoords(0);
            if (coords == null || coords.Length < 2)
            {
                coords = new point3D[2];
                coords[0] = new point3D(0, 0);
                coords[1] = new point3D(1000, 0);
                saveCoords(0, coords);
            }
            // Refills the static soil list from objects of type 208 by their Nome and Categoria.
            _ListofTerreni = component.fillStringList(_ListofTerreni, 208, "Nome", "Categoria", "Terreni", true);
        }

        public override void setDefault()
        {
            // Resets coordinates and the geometry in metres. With these values getHTot gives 3.0 +
            // 0.5 = 3.5 and getLargFondazione 1.0 + 0.5 = 1.5. Properties not listed here, such as
            // HFondaz or the angles, keep what the base reset leaves.
            base.setDefault();
            coords = new point3D[2];
            coords[0] = new point3D(0, 0, 0);
            coords[1] = new point3D(1000, 0, 0);
            saveCoords(0, coords);
            HParam = 3.0;
            HiValle = 0.5;
            HeValle = 0.5;
            HiMonte = 0.5;
            HeMonte = 0.5;
            LsParam = 0.3;
            LMonte = 1.0;
            LValle = 0.5;
        }

        public override bool isSingle()
        {
            return true;
        }

        public override string objectName()
        {
            return "MuroSostegno";
        }

        public override int zenlelixType()
        {
            return 458;
        }

        public override int getIcon(int mode)
        {
            return 197;
        }

        public override string getName()
        {
            return Nome;
        }

        /// <summary>
        /// Returns the first stored point, so coords must already be loaded, as init and draw do.
        /// </summary>
        public override point3D getBasePoint()
        {
            return coords[0];
        }

        public override int zenlelixParent()
        {
            return 113;
        }

        public override zenlelixRifInfo getRif()
        {
            return territorio.getChildRif();
        }

        public override zenlelixRifInfo getRif(double x, double y)
        {
            return territorio.getChildRif(x, y);
        }

        public override object getDefaultClass(string tipo)
        {
            return "Muri esterni";
        }

        public override string getTooltip(zenlelixDrawMode drawmode)
        {
            return "Muro " + Nome;
        }

        /// <summary>
        /// Refuses creation while any element of this type already exists.
        /// </summary>
        public override zenlelixCheck getCheck(checkMode mode)
        {
            if (component.getDataCount(zenlelixType()) > 0)
            {
                return zenlelixCheck.getFalse("Impossibile inserire più di un muro in questa versione");
            }
            return zenlelixCheck.getTrue();
        }

        /// <summary>
        /// Only drawmode 2 offers views; draw maps viewmode 1 to 5 onto these names in this order.
        /// </summary>
        public override List<string> getViewMode(int drawmode)
        {
            if (drawmode != 2)
            {
                return null;
            }
            return new List<string>() { "Sezione", "Armature", "Ver.Locale", "Ver.Strutturale", "Ver.Globale" };
        }

        /// <summary>
        /// Builds a fresh ViewOption on every call for view type 1, which also refreshes the shared
        /// combination list; other view types get no options object.
        /// </summary>
        public override object getViewOptionObject(IEdsView view)
        {
            if (view.getTypeView() == 1)
            {
                return new ViewOption(component, this);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns a copy of pt, except for objects of type 119, cast to zenlelixFerroCA. Their x
        /// and y are replaced by a vertex of a freshly built Muro, in cm, moved by the project
        /// cover Copr with signs chosen per Posizione; z is kept. Example: a ParamentoValle vertex
        /// at (50, 20) with Copr 4 gives (54, 24). With no project the cover is 0, and an unknown
        /// Posizione leaves the copy as it was.
        /// </summary>
        public override point3D getGlobalCoords(zenlelixDrawMode mode, zenlelixObject zenlelixObj, point3D pt)
        {
            point3D pt1 = new point3D(pt.x, pt.y, pt.z);
            progetto = getProgetto();
            // getMuro rebuilds the Muro from the current properties and overwrites the shared muro
            // field, replacing whatever checkCalcolo stored there.
            muro = getMuro();
            double copr = 0;
            if (!Equals(progetto, null))
            {
                copr = progetto.Copr;
            }
            if (zenlelixObj.zenlelixType() == 119)
            {
                zenlelixFerroCA f = (zenlelixFerroCA)zenlelixObj;
                if (f.Posizione.Equals("ParamentoValle"))
                {
                    point2D pt2 = muro.getVertice(100, uSdM.cm);
                    pt1.x = pt2.x + copr;
                    pt1.y = pt2.y + copr;
                }
                else if (f.Posizione.Equals("ParamentoMonte"))
                {
                    // On this face x moves by -Copr while y still moves by +Copr.
                    point2D pt2 = muro.getVertice(101, uSdM.cm);
                    pt1.x = pt2.x - copr;
                    pt1.y = pt2.y + copr;
                }
                else if (f.Posizione.Equals("FondazioneSuperiore"))
                {
                    // Here y moves by -Copr, the only branch that lowers the point.
                    point2D pt2 = muro.getVertice(2, uSdM.cm);
                    pt1.x = pt2.x + copr;
                    pt1.y = pt2.y - copr;
                }
                else if (f.Posizione.Equals("FondazioneInferiore"))
                {
                    point2D pt2 = muro.getVertice(1, uSdM.cm);
                    pt1.x = pt2.x + copr;
                    pt1.y = pt2.y + copr;
                }
            }
            return pt1;
        }

        /// <summary>
        /// Adds to the base list the names the grid must hide under the current switches, with each
        /// switch hiding its own dependent group. With Gradone on, InclMParam is hidden instead,
        /// because the gravity builder's Gradone branch does not read that angle. A Tipo containing
        /// "gravità" hides the non-gravity foundation heights and InclFond. Any other Tipo hides
        /// the Gradone group and HFondaz, which only the gravity builder reads.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> invisibleProperties = new List<string>(base.getHideProperties());

            invisibleProperties.AddRange(new[] { "Piano", "X", "Y", "Z", "X2", "Y2", "rotZ", "Tipologia","Stile" });

            // Outside test mode the Contrafforti and Tiranti switches themselves are hidden.
            if (!zenlelixTaskManager.test)
            {
                invisibleProperties.AddRange(new[] { "Contrafforti", "Tiranti" });
            }
            if (!Pali)
            {
                invisibleProperties.AddRange(new[] { "DiamPali", "LungPali", "NumFilePali", "IntXPali", "IntYPali", "SfasamentoPali" });
            }
            if (!DenteFondazione)
            {
                invisibleProperties.AddRange(new[] { "HDente", "BDente" });
            }
            if (!Gradone)
            {
                invisibleProperties.AddRange(new[] { "HGradone", "SGradone" });
            }
            else
            {
                invisibleProperties.AddRange(new[] { "InclMParam" });
            }
            if (!Contrafforti)
            {
                invisibleProperties.AddRange(new[] { "Stc", "Sbc", "Hc", "Ic", "Slc" });
            }
            if (!Tiranti)
            {
                invisibleProperties.AddRange(new[] { "Xt", "Yt", "Alfat", "It", "Tirot" });
            }
            if (Tipo.Contains("gravità"))
            {
                invisibleProperties.AddRange(new[] { "HiValle", "HiMonte", "HeMonte", "InclFond", "HeValle" });
            }
            else
            {
                invisibleProperties.AddRange(new[] { "Gradone", "HGradone", "SGradone", "HFondaz" });
            }
            return invisibleProperties.ToArray();
        }

        /// <summary>
        /// Creates a new element of this type through command 16. The order matters: the data row
        /// must exist before setDefault and setVar write into it, and Nome is then set from the ID
        /// just assigned. Returns false when switchCommand returns an object and true when it
        /// returns null.
        /// </summary>
        public override bool newGraphObject(zenlelixNewObjectRequest req)
        {
            base.newGraphObject(req);
            // crea un oggetto del tipo corrente
            zenlelixActionCommand req5 = new zenlelixActionCommand();
            req5.cmd = 16;
            req5.target = req.view;
            req5.zenlelixObj = component.getObject(zenlelixType(), 0);
            req5.zenlelixObj.createDataRow();
            req5.zenlelixObj.setDefault();
            req5.zenlelixObj.setVar("Nome", req5.zenlelixObj.getVarI("ID"));
            req5.ot_type = zenlelixType();
            req5.component = component;
            if (!Equals(component.switchCommand(req.view, req5), null))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds the 8-point outline for a Tipo without "gravità" from metre properties, then
        /// scales it. From vertex 0 at the origin the path goes up the left edge to 1, across to 2,
        /// up the left face to 3, across the top to 4, down the right face to 5, right to 6 and
        /// down to 7. The base is the line y = -x·tan(InclFond); vertices 2, 6 and 7 are lowered by
        /// tan(InclFond) times a horizontal distance.
        /// </summary>
        public void createVerticiMuroAMensola()
        {
            Vertici = new point3D[8];
            Vertici[0] = new point3D(0, 0, 0);
            Vertici[1] = new point3D(Vertici[0].x, HeValle, 0);
            // Vertex 2 sits HiValle above the inclined base at x = LValle; with InclFond 0 and the
            // defaults it is (0.5, 0.5).
            Vertici[2] = new point3D(LValle, HiValle - LValle * Math.Tan(InclFond * Math.PI / 180), 0);
            // The left face leans by InclVParam, its top lying HParam·tan(InclVParam) right of
            // vertex 2. With that angle 0 and the defaults, vertex 3 is (0.5, 3.5), and vertex 4,
            // LsParam further right, is (0.8, 3.5).
            Vertici[3] = new point3D(LValle + HParam * Math.Tan(InclVParam * Math.PI / 180), HParam + Vertici[2].y, 0);
            Vertici[4] = new point3D(Vertici[3].x + LsParam, Vertici[3].y, 0);
            // Placeholder for vertex 5; its x and y are filled below, still in metres.
            Vertici[5] = new point3D(0, 0, 0);
            double InclParam, InclMonte;
            // calcola distanza tra vertici 5 e 0, per il muro con mensola potrebbe non coincidere
            if (InclMParam != 0)
            {
                // With a back-face angle, x1 is where a vertical through vertex 4 meets the base
                // line and x2 where the inclined face through vertex 4 meets it. Between them lies
                // the point on the face that is HiMonte above the base. Both calls work in metres
                // because the scaling happens only at the end.
                bool bRet1 = IntersecaRette(1, 0, -Vertici[4].x, Math.Tan(InclFond * Math.PI / 180), 1, 0, out double x1, out double y1);
                bool bRet2 = IntersecaRette(1, Math.Tan(InclMParam * Math.PI / 180), -(Vertici[4].x + Vertici[4].y * Math.Tan(InclMParam * Math.PI / 180)), Math.Tan(InclFond * Math.PI / 180), 1, 0, out double x2, out double y2);
                // BisezioneVertice returns the x in [x1, x2] where the vertical distance from face
                // to base equals HiMonte, or 0 when it finds no sign change. Example with vertex 4
                // at (0.8, 3.5), InclFond 0 and InclMParam 30°: x1 = 0.8, x2 ≈ 2.82, root ≈ 0.8 +
                // 3.0·0.577 ≈ 2.53.
                Vertici[5].x = BisezioneVertice(x1, x2); // bisezione per trovare vertice 5, da XV4 trasla a sx di Rn e in verticale interseca parham e terreno
                // Vertical drop from vertex 4 along the face to vertex 5: the horizontal offset
                // divided by tan(InclMParam). In the example (2.53 - 0.8)/0.577 ≈ 3.0, so vertex 5
                // ends at y ≈ 0.5.
                InclParam = (Vertici[5].x - Vertici[4].x) / Math.Tan(InclMParam * Math.PI / 180);
            }
            else
            {
                // Vertical face: vertex 5 lies straight below vertex 4, and the drop is chosen so
                // that it lands HiMonte above the base line at that x. The defaults give a drop of
                // 3.5 - 0.5 = 3.0 and vertex 5 = (0.8, 0.5).
                Vertici[5].x = Vertici[4].x;
                InclParam = Vertici[4].y + Vertici[5].x * Math.Tan(InclFond * Math.PI / 180) - HiMonte;
            }
            Vertici[5].y = Vertici[4].y - InclParam;
            // Sum of the horizontal pieces from vertex 2 to vertex 6 (face lean, top width,
            // back-face offset, LMonte), equal to vertex 6's x minus LValle; the defaults give 0 +
            // 0.3 + 0 + 1.0 = 1.3.
            InclMonte = HParam * Math.Tan(InclVParam * Math.PI / 180) + LsParam + InclParam * Math.Tan(InclMParam * Math.PI / 180) + LMonte;
            // Vertices 6 and 7 form the right edge, HeMonte apart, both lowered by
            // InclMonte·tan(InclFond); the defaults give (1.8, 0.5) and (1.8, 0).
            Vertici[6] = new point3D(Vertici[5].x + LMonte, Vertici[0].y + HeMonte - InclMonte * Math.Tan(InclFond * Math.PI / 180), 0);
            Vertici[7] = new point3D(Vertici[6].x, Vertici[0].y - InclMonte * Math.Tan(InclFond * Math.PI / 180), 0);
            // Converts metres to drawing units in place, so every later reader of Vertici works
            // ×100, e.g. vertex 4 becomes (80, 350). The null test skips slots never assigned.
            foreach (point3D p in Vertici)
            {
                if (p != null)
                {
                    p.x = p.x * 100;
                    p.y = p.y * 100;
                }
            }
        }

        /// <summary>
        /// Gravity variant: the base is horizontal at y 0 and the foundation top flat at HFondaz.
        /// Without Gradone it yields 8 points in the same order as the other builder. With Gradone
        /// it yields 10, adding a step between the top-right corner and the right edge.
        /// </summary>
        public void createVerticiMuroAGravità()
        {
            double HParam_ = 0.0;
            if(!Gradone)
            {
                Vertici = new point3D[8];
				Vertici[0] = new point3D(0, 0, 0);
                Vertici[1] = new point3D(Vertici[0].x, HFondaz, 0);
                Vertici[2] = new point3D(LValle, HFondaz, 0);
                Vertici[3] = new point3D(LValle + HParam * Math.Tan(InclVParam * Math.PI / 180), HParam + Vertici[2].y, 0);
                Vertici[4] = new point3D(Vertici[3].x + LsParam, Vertici[3].y, 0);
                Vertici[5] = new point3D(0, 0, 0);
                // calcola distanza tra vertici 5 e 0, per il muro con mensola potrebbe non coincidere
                if (InclMParam != 0)
                {
                    // Same bracketing as in the other builder but against the line y = 0. The root
                    // search in BisezioneVertice still measures, through CalcolaD, against HiMonte
                    // above the line y = -x·tan(InclFond).
                    bool bRet1 = IntersecaRette(1, 0, -Vertici[4].x, 0, 1, 0, out double x1, out double y1);
                    bool bRet2 = IntersecaRette(1, Math.Tan(InclMParam * Math.PI / 180), -(Vertici[4].x + Vertici[4].y * Math.Tan(InclMParam * Math.PI / 180)), 0, 1, 0, out double x2, out double y2);
                    Vertici[5].x = BisezioneVertice(x1, x2); // bisezione per trovare vertice 5, da XV4 trasla a sx di Rn e in verticale interseca parham e terreno
                    // Drop from vertex 4 along the face to vertex 5, as in the other builder.
                    HParam_ = (Vertici[5].x - Vertici[4].x) / Math.Tan(InclMParam * Math.PI / 180);
                }
                else
                {
                    // Vertical face: vertex 5 lies on the foundation top, straight below vertex 4.
                    Vertici[5].x = Vertici[4].x;
                    HParam_ = Vertici[4].y - HFondaz;
                }
                Vertici[5].y = Vertici[4].y - HParam_;
                // Vertices 6 and 7 close the right edge from HFondaz down to the base. With
                // HFondaz 0.5, LValle 0.5, LsParam 0.3, LMonte 1.0 and no angles they are (1.8,
                // 0.5) and (1.8, 0).
                Vertici[6] = new point3D(Vertici[5].x + LMonte, Vertici[0].y + HFondaz, 0);
                Vertici[7] = new point3D(Vertici[6].x, Vertici[0].y, 0);
            }
            else
            {
                Vertici = new point3D[10];
                Vertici[0] = new point3D(0, 0, 0);
                Vertici[1] = new point3D(Vertici[0].x, HFondaz, 0);
                Vertici[2] = new point3D(LValle, HFondaz, 0);
                Vertici[3] = new point3D(LValle + HParam * Math.Tan(InclVParam * Math.PI / 180), HParam + Vertici[2].y, 0);
                Vertici[4] = new point3D(Vertici[3].x + LsParam, Vertici[3].y, 0);
                // Equals HParam, since vertex 3 is HParam above vertex 2.
                HParam_ = Vertici[3].y - Vertici[2].y;
                // Vertex 5 sits HGradone above the foundation top, at y = HFondaz + HGradone;
                // vertices 6 and 7 step right by SGradone and down to the foundation top. Example
                // with HFondaz 0.5, HGradone 1.0, SGradone 0.3 and vertex 4 at (0.8, 3.5): 5 =
                // (0.8, 1.5), 6 = (1.1, 1.5), 7 = (1.1, 0.5).
                Vertici[5] = new point3D(Vertici[4].x, Vertici[4].y - (HParam_ - HGradone), 0);
                Vertici[6] = new point3D(Vertici[5].x + SGradone, Vertici[5].y);
                Vertici[7] = new point3D(Vertici[6].x, Vertici[6].y - HGradone);
                // Vertex 8 is measured from vertex 4, not from the step, so LMonte counts from the
                // top-right corner's x; the example gives 8 = (1.8, 0.5) and 9 = (1.8, 0).
                // InclMParam is not read in this branch.
                Vertici[8] = new point3D(Vertici[4].x + LMonte, Vertici[0].y + HFondaz, 0);
                Vertici[9] = new point3D(Vertici[8].x, Vertici[0].y, 0); 
            }           
            // Same in-place scaling to drawing units as in the other builder.
            foreach (point3D p in Vertici)
            {
                if (p != null)
                {
                    p.x = p.x * 100;
                    p.y = p.y * 100;
                }
            }
        }

        // TERRITORIO
        public double getZo(double x, double y)
        {
            // Ignores x and y; the level is the territory height at the origin.
            return getZo();
        }

        public double getZo()
        {
            // Territory height at (0, 0) in cm; needs territorio from init.
            return territorio.getZ(0, 0, uSdM.cm);
        }

        public double getH(double x, double y)
        {
            return 0;
        }

        #region GETTERS
        /// <summary>
        /// HParam + HeValle in metres (3.5 with the defaults); the section views use it both for
        /// label placement and as a size factor for load symbols.
        /// </summary>
        public double getHTot()
        {
            return HParam + HeValle;
        }

        /// <summary>
        /// LMonte + LValle in metres (1.5 with the defaults); drawVStrutturale multiplies it by
        /// tan(InclFond) to get the height difference across the base.
        /// </summary>
        public double getLargFondazione()
        {
            return LMonte + LValle;
        }

        /// <summary>
        /// 1-based position of ferro among the objects of type 119 linked to this element with the
        /// same Posizione, matched by ID. Returns 0 when that list is null or ferro is not in it.
        /// </summary>
        public int getNumFerro(zenlelixFerroCA ferro)
        {
            zenlelixObject[] _FERRI = component.getObjects(119, "Link", getLink(), "Posizione", ferro.Posizione);
            if (!Equals(_FERRI, null))
            {
                for (int i = 1; i <= _FERRI.Length; i++)
                {
                    if (((zenlelixFerroCA)_FERRI[i - 1]).ID == ferro.ID)
                    {
                        return i;
                    }
                }
            }
            return 0;
        }

        public zenlelixProgettoMuroSostegno getProgetto()
        {
            // May return null; recalc, getGlobalCoords, checkCalcolo and drawArmature test for
            // that.
            return (zenlelixProgettoMuroSostegno)component.getObject(3077, 1);
        }

        public Muro getMuro()
        {
            // Builds a new Muro on each call and stores it in the shared field. Only the paramento
            // and the non-gravity foundation values are passed, with setTipoMuro(0); HFondaz and
            // the Gradone values take no part.
            muro = new Muro(true);
            muro.init(false);
            muro.setTipoMuro(0);
            muro.setGeometriaParamento(HParam, LsParam, InclVParam, InclMParam);
            muro.setGeometriaFondazione(HeValle, HiValle, LValle, HeMonte, HiMonte, LMonte, InclFond);
            muro.CalcolaGeometria();
            return muro;
        }
        #endregion

        /// <summary>
        /// Adds this element's commands to the base set, keyed by title; Dictionary.Add throws on a
        /// duplicate key, so a title here must not repeat one from base.getCommands. Commands sent
        /// to this object get cmd = commands.Count + 1, so their numbers depend on what precedes
        /// them. With an empty base set, Carichi gets 2, Pali 4, and Calcola 5 with Pali or 4
        /// without.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> commands = base.getCommands();
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = 5;
            cmd.ot_type = zenlelixType();
            cmd.objID = ID;
            cmd.drawmode = 2;
            cmd.icon = 294;
            cmd.bDataEditView = true;
            cmd.title = "Sezione";
            commands.Add(cmd.title, cmd);

            cmd = new zenlelixActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = commands.Count + 1;
            cmd.ot_type = zenlelixType();
            cmd.objID = ID;
            cmd.icon = 147;
            cmd.title = "Carichi";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            cmd.bRO = true;
            cmd.bDataTreeView = false;
            commands.Add(cmd.title, cmd);

            cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = 3077;
            cmd.objID = 1;
            cmd.icon = 35;
            cmd.title = "Progetto";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            commands.Add(cmd.title, cmd);

            // The Pali command appears only with the Pali switch on, which shifts the numbers of
            // Calcola and Armature added after it.
            if (Pali)
            {
                cmd = new zenlelixActionCommand(component, this);
                cmd.bSend2obj = true;
                cmd.cmd = commands.Count + 1;
                cmd.ot_type = zenlelixType();
                cmd.objID = ID;
                cmd.icon = 200;
                cmd.title = "Pali";
                cmd.bDataEditView = true;
                cmd.bCADView = true;
                cmd.bDataTreeView = false;
                commands.Add(cmd.title, cmd);
            }

            cmd = new zenlelixActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = commands.Count + 1;
            cmd.ot_type = zenlelixType();
            cmd.objID = ID;
            cmd.icon = 1055;
            cmd.title = "Calcola";
            cmd.bCADView = true;
            cmd.bDataTreeView = false;
            commands.Add(cmd.title, cmd);

            cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = 1;
            cmd.ot_type = 501;
            cmd.icon = 97;
            cmd.title = "Riepilogo verifiche";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            cmd.bDataTreeView = false;
            commands.Add(cmd.title, cmd);

            // Armature and the three Verifiche commands are offered only for a Tipo that does not
            // contain "gravità".
            if (!Tipo.Contains("gravità"))
            {
                cmd = new zenlelixActionCommand(component, this);
                cmd.bSend2obj = true;
                cmd.cmd = commands.Count + 1;
                cmd.ot_type = zenlelixType();
                cmd.objID = ID;
                cmd.icon = 1077;
                cmd.title = "Armature";
                cmd.bDataEditView = true;
                cmd.bCADView = true;
                cmd.bRO = true;
                cmd.bDataTreeView = false;
                commands.Add(cmd.title, cmd);

                cmd = new zenlelixActionCommand(component, this);
                cmd.cmd = 1;
                cmd.ot_type = 468;
                cmd.icon = 233;
                cmd.title = "Verifiche paramento";
                cmd.bCADView = true;
                cmd.bDataTreeView = false;
                commands.Add(cmd.title, cmd);

                cmd = new zenlelixActionCommand(component, this);
                cmd.cmd = 1;
                cmd.ot_type = 469;
                cmd.icon = 101;
                cmd.title = "Verifiche fondazione monte";
                cmd.bCADView = true;
                cmd.bDataTreeView = false;
                commands.Add(cmd.title, cmd);

                cmd = new zenlelixActionCommand(component, this);
                cmd.cmd = 1;
                cmd.ot_type = 470;
                cmd.icon = 101;
                cmd.title = "Verifiche fondazione valle";
                cmd.bCADView = true;
                cmd.bDataTreeView = false;
                commands.Add(cmd.title, cmd);
            }
            return commands;
        }

        /// <summary>
        /// Rebuilds the command dictionary so the action number maps to a title under the current
        /// switches, then dispatches by title. Action 99 goes to recalc with param3 as the property
        /// name. Returns false in every branch.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            if (action == 99)
            {
                recalc(param3);
            }
            else if (key.Equals("Carichi"))
            {
                getProgetto().VisualizzaCarichi();
            }
            else if (key.Equals("Armature"))
            {
                getProgetto().VisualizzaArmature();
            }
            else if (key.Equals("Pali") && Pali)
            {
                // Opens the list editor for objects of type 539 only while the Pali switch is on.
                zenlelixActionCommand.ShowListEditor(component, sender, 539, "Pali", true);
            }
            else if (key.Equals("Calcola"))
            {
                // Calculation errors are caught and shown as a message instead of leaving this
                // method.
                try
                {
                    getProgetto().calculate();
                }
                catch (Exception ex)
                {
                    zenlelixActionCommand.ShowMessage(component, this, ex.Message);
                }
            }
            return false;
        }

        #region INIZIALIZZAZIONE VARIABILI
        // [catGenerale]
        [Browsable(true)]
        [DisplayName("Tipo")]
        [Description("Tipo")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        [Category(catGenerale)]
        public string Tipo
        {
            get
            {
                // Falls back to the first entry of the static list, which init may have replaced.
                return getCheckString(nameof(Tipo), _ListofTipo[0]);
            }
            set
            {
                setVar(nameof(Tipo), value);
            }
        }

        // [catParamento]
        [RangeAttribute("[0.5;10]")]
        [Browsable(true)]
        [DisplayName("Altezza")]
        [Description("Altezza paramento")]
        [SdM(uSdM.m, uSdM.ft)]
        [Category(catParamento)]
        public double HParam
        {
            // Value in metres; the geometry here is stored with setVarRange, while the pile
            // properties below use plain setVar. The builders scale it by 100.
            get
            {
                return getVarD(nameof(HParam));
            }
            set
            {
                setVarRange(nameof(HParam), value);
            }
        }

        // [catParamento]
        [RangeAttribute("[0.1;1]")]
        [Browsable(true)]
        [DisplayName("Larghezza sommità")]
        [Description("Larghezza sommità paramento")]
        [SdM(uSdM.m, uSdM.ft)]
        [Category(catParamento)]
        public double LsParam
        {
            get
            {
                return getVarD(nameof(LsParam));
            }
            set
            {
                setVarRange(nameof(LsParam), value);
            }
        }

        // [catParamento]
        [RangeAttribute("[0;30]")]
        [Browsable(true)]
        [DisplayName("Inclinazione di monte")]
        [Description("Inclinazione di monte paramento [°]")]
        [Category(catParamento)]
        public double InclMParam
        {
            get
            {
                // Degrees; any value other than 0 sends the builders down the bisection path for
                // vertex 5.
                return getVarD("InclMParam");
            }
            set
            {
                setVarRange("InclMParam", value);
            }
        }

        // [catParamento]
        [RangeAttribute("[0;30]")]
        [Browsable(true)]
        [DisplayName("Inclinazione di valle")]
        [Description("Inclinazione di valle paramento [°]")]
        [Category(catParamento)]
        public double InclVParam
        {
            get
            {
                // Degrees; leans the left face so vertex 3 lies HParam·tan(InclVParam) right of
                // vertex 2, e.g. 3.0·tan 10° ≈ 0.53.
                return getVarD("InclVParam");
            }
            set
            {
                setVarRange("InclVParam", value);
            }
        }

        // [catFondazione]
        [RangeAttribute("[0.1;1]")]
        [Browsable(true)]
        [DisplayName("Altezza esterna di monte")]
        [Description("Altezza esterna di monte")]
        [SdM(uSdM.m, uSdM.ft)]
        [Category(catFondazione)]
        public double HeMonte
        {
            get
            {
                // In the non-gravity outline, the height of vertex 6 above vertex 7 on the right
                // edge.
                return getVarD(nameof(HeMonte));
            }
            set
            {
                setVarRange(nameof(HeMonte), value);
            }
        }

        // [catFondazione]
        [RangeAttribute("[0.1;1]")]
        [Browsable(true)]
        [DisplayName("Altezza interna di monte")]
        [Description("Altezza interna di monte")]
        [SdM(uSdM.m, uSdM.ft)]
        [Category(catFondazione)]
        public double HiMonte
        {
            get
            {
                // Target distance of vertex 5 above the base line; the bisection and the
                // vertical-face branch both solve for it.
                return getVarD(nameof(HiMonte));
            }
            set
            {
                setVarRange(nameof(HiMonte), value);
            }
        }

        // [catFondazione]
        [RangeAttribute("[0;5]")]
        [Browsable(true)]
        [DisplayName("Lunghezza di monte")]
        [Description("Lunghezza di monte")]
        [SdM(uSdM.m, uSdM.ft)]
        [Category(catFondazione)]
        public double LMonte
        {
            get
            {
                // Horizontal distance from vertex 5, or from vertex 4 in the Gradone branch, to
                // the right edge.
                return getVarD(nameof(LMonte));
            }
            set
            {
                setVarRange(nameof(LMonte), value);
            }
        }

        // [catFondazione]
        [RangeAttribute("[0.1;1]")]
        [Browsable(true)]
        [DisplayName("Altezza fondazione")]
        [Description("Altezza fondazione")]
        [SdM(uSdM.m, uSdM.ft)]
        [Category(catFondazione)]
        public double HFondaz
        {
            get
            {
                // Read only by the gravity builder, as the level of the flat foundation top.
                return getVarD(nameof(HFondaz));
            }
            set
            {
                setVarRange(nameof(HFondaz), value);
            }
        }

        // [catFondazione]
        [RangeAttribute("[0.1;1]")]
        [Browsable(true)]
        [DisplayName("Altezza esterna di valle")]
        [Description("Altezza esterna di valle")]
        [SdM(uSdM.m, uSdM.ft)]
        [Category(catFondazione)]
        public double HeValle
        {
            get
            {
                // Height of vertex 1 on the left edge, and the second term of getHTot.
                return getVarD(nameof(HeValle));
            }
            set
            {
                setVarRange(nameof(HeValle), value);
            }
        }

        // [catFondazione]
        [RangeAttribute("[0.1;1]")]
        [Browsable(true)]
        [DisplayName("Altezza interna di valle")]
        [Description("Altezza interna di valle")]
        [SdM(uSdM.m, uSdM.ft)]
        [Category(catFondazione)]
        public double HiValle
        {
            get
            {
                // Height of vertex 2 above the base line at x = LValle.
                return getVarD(nameof(HiValle));
            }
            set
            {
                setVarRange(nameof(HiValle), value);
            }
        }

        // [catFondazione]
        [RangeAttribute("[0;5]")]
        [Browsable(true)]
        [DisplayName("Lunghezza di valle")]
        [Description("Lunghezza di valle")]
        [SdM(uSdM.m, uSdM.ft)]
        [Category(catFondazione)]
        public double LValle
        {
            get
            {
                // x of vertex 2, and the start of the hatched strip in the plan view.
                return getVarD(nameof(LValle));
            }
            set
            {
                setVarRange(nameof(LValle), value);
            }
        }

        // [catFondazione]
        [RangeAttribute("[0;30]")]
        [Browsable(true)]
        [DisplayName("Inclinazione")]
        [Description("Inclinazione del piano di fondazione [°]")]
        [SdM(uSdM.m, uSdM.ft)]
        [Category(catFondazione)]
        public double InclFond
        {
            get
            {
                // Degrees; tilts the base line y = -x·tan(InclFond) that the non-gravity builder
                // and CalcolaD measure from.
                return getVarD(nameof(InclFond));
            }
            set
            {
                setVarRange(nameof(InclFond), value);
            }
        }

        // [catGenerale]
        [Browsable(true)]
        [DisplayName("Dente di fondazione")]
        [Description("Attiva/disattiva dente di fondazione")]
        [Refresh(true, false, false)]
        [TypeConverter(typeof(edsBooleanConverter))]
        [Category(catGenerale)]
        public bool DenteFondazione
        {
            get
            {
                // Switches the outline to the three-point key in drawSezioneMuro and changes the
                // ground block in drawSezione.
                return getVarB(nameof(DenteFondazione));
            }
            set
            {
                setVar(nameof(DenteFondazione), value);
            }
        }

        // [catGenerale]
        [Browsable(true)]
        [DisplayName("Contrafforti")]
        [Description("Attiva/disattiva Contrafforti")]
        [Refresh(true, false, false)]
        [TypeConverter(typeof(edsBooleanConverter))]
        [Category(catGenerale)]
        public bool Contrafforti
        {
            get
            {
                return getVarB(nameof(Contrafforti));
            }
            set
            {
                setVar(nameof(Contrafforti), value);
            }
        }

        // [catGenerale]
        [Browsable(true)]
        [DisplayName("Tiranti")]
        [Description("Attiva/disattiva Tiranti")]
        [Refresh(true, false, false)]
        [TypeConverter(typeof(edsBooleanConverter))]
        [Category(catGenerale)]
        public bool Tiranti
        {
            get
            {
                return getVarB(nameof(Tiranti));
            }
            set
            {
                setVar(nameof(Tiranti), value);
            }
        }

        // [catDente]
        [RangeAttribute("[0.1;1]")]
        [Browsable(true)]
        [DisplayName("Altezza")]
        [Description("Altezza dente di fondazione")]
        [SdM(uSdM.m, uSdM.ft)]
        [Category(catDente)]
        public double HDente
        {
            get
            {
                // Depth of the key below vertex 0's level, ×100 when drawn.
                return getVarD(nameof(HDente));
            }
            set
            {
                setVarRange(nameof(HDente), value);
            }
        }

        // [catDente]
        [RangeAttribute("[0.1;1]")]
        [Browsable(true)]
        [DisplayName("Larghezza")]
        [Description("Larghezza dente di fondazione")]
        [SdM(uSdM.m, uSdM.ft)]
        [Category(catDente)]
        public double BDente
        {
            get
            {
                return getVarD(nameof(BDente));
            }
            set
            {
                setVarRange(nameof(BDente), value);
            }
        }

        // [catGenerale]
        [Browsable(true)]
        [DisplayName("Fondazione su pali")]
        [Description("Fondazione su pali")]
        [Refresh(true, false, false)]
        [TypeConverter(typeof(edsBooleanConverter))]
        [Category(catGenerale)]
        public bool Pali
        {
            // Controls the pile group in the grid, the Pali command and the pile drawing in plan
            // and section.
            get
            {
                return getVarB(nameof(Pali));
            }
            set
            {
                setVar(nameof(Pali), value);
            }
        }

        // [catPali]
        [Browsable(true)]
        [DisplayName("Diametro")]
        [Description("Diametro dei pali")]
        [SdM(uSdM.m, uSdM.ft)]
        [Category(catPali)]
        public double DiamPali
        {
            // Stored with setVar, unlike the geometry above; drawPlanimetria and drawSezioneMuro
            // scale it by 100.
            get
            {
                return getVarD(nameof(DiamPali));
            }
            set
            {
                setVar(nameof(DiamPali), value);
            }
        }

        // [catPali]
        [Browsable(true)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza dei pali")]
        [SdM(uSdM.m, uSdM.ft)]
        [Category(catPali)]
        public double LungPali
        {
            get
            {
                return getVarD(nameof(LungPali));
            }
            set
            {
                setVar(nameof(LungPali), value);
            }
        }

        // [catPali]
        [Browsable(true)]
        [DisplayName("Numero di file")]
        [Description("Numero di file")]
        [SdM(uSdM.m, uSdM.ft)]
        [Category(catPali)]
        public int NumFilePali
        {
            get
            {
                // Rows drawn in plan and section; in plan, rows whose circles would reach the
                // width A are cut off.
                return getVarI(nameof(NumFilePali));
            }
            set
            {
                setVar(nameof(NumFilePali), value);
            }
        }

        // [catPali]
        [Browsable(true)]
        [DisplayName("Interasse lungo X")]
        [Description("Interasse lungo X dei pali")]
        [SdM(uSdM.m, uSdM.ft)]
        [Category(catPali)]
        public double IntXPali
        {
            get
            {
                return getVarD(nameof(IntXPali));
            }
            set
            {
                setVar(nameof(IntXPali), value);
            }
        }

        // [catPali]
        [Browsable(true)]
        [DisplayName("Interasse lungo Y")]
        [Description("Interasse lungo Y dei pali")]
        [SdM(uSdM.m, uSdM.ft)]
        [Category(catPali)]
        public double IntYPali
        {
            get
            {
                return getVarD(nameof(IntYPali));
            }
            set
            {
                setVar(nameof(IntYPali), value);
            }
        }

        // [catPali]
        [Browsable(true)]
        [DisplayName("Sfasamento")]
        [Description("Sfasamento file di pali: 0=pali allineati")]
        [SdM(uSdM.m, uSdM.ft)]
        [Category(catPali)]
        public double SfasamentoPali
        {
            get
            {
                // Any positive value staggers even rows in the plan; the value is also added to
                // each row position.
                return getVarD(nameof(SfasamentoPali));
            }
            set
            {
                setVar(nameof(SfasamentoPali), value);
            }
        }

        // [catTerreno]
        [Browsable(true)]
        [DisplayName("Terreno di monte")]
        [Description("Terreno di monte")]
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Category(catTerreno)]
        public string TerrenoMonte
        {
            get
            {
                // Name of the object of type 175 that Falda and drawSezione look up; find offers a
                // list to pick it.
                return getVarS(nameof(TerrenoMonte));
            }
            set
            {
                setVar(nameof(TerrenoMonte), value);
            }
        }

        /// <summary>
        /// Degrees; the section views raise the ground line and the ground loads by distance·tan of
        /// this angle.
        /// </summary>
        [RangeAttribute("[0;30]")]
        [Browsable(true)]
        [DisplayName("Inclinazione")]
        [Description("Inclinazione del piano di campagna [°]")]
        [Category(catTerreno)]
        public double InclPianoCampagna
        {
            get
            {
                return getVarD(nameof(InclPianoCampagna));
            }
            set
            {
                setVarRange(nameof(InclPianoCampagna), value);
            }
        }

        // [catTerreno]
        [Description("Caratteristiche della falda")]
        [Browsable(true)]
        [Category(catTerreno)]
        public string Falda
        {
            // Read-only computed value. It looks up the object of type 175 named by TerrenoMonte
            // and, when that exists with Falda set, describes its depth Zw in metres; otherwise
            // the text is "Assente". Each read stores the text through setVarS and returns its
            // result. drawSezione compares it with "Assente" to decide whether to draw the line.
            get
            {
                string s = "Assente";
                zenlelixSondaggio sondaggio = (zenlelixSondaggio)component.getObject(175, "Nome", TerrenoMonte);
                if (!Equals(sondaggio, null) && sondaggio.Falda)
                {
                    s = "Falda a profondità " + sondaggio.Zw.ToString() + " metri";
                }
                return setVarS(nameof(Falda), s);
            }
        }

        // [catGenerale]
        [Browsable(true)]
        [DisplayName("Gradone")]
        [Description("Attiva/disattiva gradone")]
        [Refresh(true, false, false)]
        [TypeConverter(typeof(edsBooleanConverter))]
        [Category(catGenerale)]
        public bool Gradone
        {
            get
            {
                // Read only by the gravity builder and by getHideProperties.
                return getVarB(nameof(Gradone));
            }
            set
            {
                setVar(nameof(Gradone), value);
            }
        }

        // [catGradone]
        [RangeAttribute("[0.1;4]")]
        [Browsable(true)]
        [DisplayName("Altezza")]
        [Description("Altezza gradone")]
        [SdM(uSdM.m, uSdM.ft)]
        [Category(catGradone)]
        public double HGradone
        {
            get
            {
                // In the Gradone branch, the height of vertex 5 above the foundation top and the
                // drop from vertex 6 to vertex 7.
                return getVarD(nameof(HGradone));
            }
            set
            {
                setVarRange(nameof(HGradone), value);
            }
        }

        // [catGradone]
        [RangeAttribute("[0.1;1]")]
        [Browsable(true)]
        [DisplayName("Spessore")]
        [Description("Spessore del gradone")]
        [SdM(uSdM.m, uSdM.ft)]
        [Category(catGradone)]
        public double SGradone
        {
            get
            {
                return getVarD(nameof(SGradone));
            }
            set
            {
                setVarRange(nameof(SGradone), value);
            }
        }

        // [catContrafforti]
        [Browsable(true)]
        [DisplayName("Spessore testa")]
        [Description("Spessore testa dei contrafforti")]
        [SdM(uSdM.m, uSdM.ft)]
        [Category(catContrafforti)]
        public double Stc
        {
            get
            {
                // Top width of the contrafforti quadrilateral drawn on vertex 5, ×100.
                return getVarD(nameof(Stc));
            }
            set
            {
                setVarRange(nameof(Stc), value);
            }
        }

        // [catContrafforti]
        [Browsable(true)]
        [DisplayName("Spessore base")]
        [Description("Spessore base dei contrafforti")]
        [SdM(uSdM.m, uSdM.ft)]
        [Category(catContrafforti)]
        public double Sbc
        {
            get
            {
                return getVarD(nameof(Sbc));
            }
            set
            {
                setVarRange(nameof(Sbc), value);
            }
        }

        // [catContrafforti]
        [Browsable(true)]
        [DisplayName("Altezza")]
        [Description("Altezza dei contrafforti")]
        [SdM(uSdM.m, uSdM.ft)]
        [Category(catContrafforti)]
        public double Hc
        {
            get
            {
                return getVarD(nameof(Hc));
            }
            set
            {
                setVarRange(nameof(Hc), value);
            }
        }

        // [catContrafforti]
        [Browsable(true)]
        [DisplayName("Interasse")]
        [Description("Interasse dei contrafforti")]
        [SdM(uSdM.m, uSdM.ft)]
        [Category(catContrafforti)]
        public double Ic
        {
            get
            {
                return getVarD(nameof(Ic));
            }
            set
            {
                setVarRange(nameof(Ic), value);
            }
        }

        // [catContrafforti]
        [Browsable(true)]
        [DisplayName("Spessore longitudinale")]
        [Description("Spessore longitudinale dei contrafforti")]
        [SdM(uSdM.m, uSdM.ft)]
        [Category(catContrafforti)]
        public double Slc
        {
            get
            {
                return getVarD(nameof(Slc));
            }
            set
            {
                setVarRange(nameof(Slc), value);
            }
        }

        // [catTiranti]
        [Browsable(true)]
        [DisplayName("X")]
        [Description("Ascissa della fila di tiranti")]
        [SdM(uSdM.m, uSdM.ft)]
        [Category(catTiranti)]
        public double Xt
        {
            get
            {
                // Start of the tiranti line in metres, ×100 when drawn.
                return getVarD(nameof(Xt));
            }
            set
            {
                setVarRange(nameof(Xt), value);
            }
        }

        // [catTiranti]
        [Browsable(true)]
        [DisplayName("Y")]
        [Description("Ordinata della fila di tiranti")]
        [SdM(uSdM.m, uSdM.ft)]
        [Category(catTiranti)]
        public double Yt
        {
            get
            {
                return getVarD(nameof(Yt));
            }
            set
            {
                setVarRange(nameof(Yt), value);
            }
        }

        // [catTiranti]
        [Browsable(true)]
        [DisplayName("Inclinazione")]
        [Description("Inclinazione della fila di tiranti")]
        [SdM(uSdM.gradoc, uSdM.gradoc)]
        [Category(catTiranti)]
        public double Alfat
        {
            get
            {
                return getVarD(nameof(Alfat));
            }
            set
            {
                setVarRange(nameof(Alfat), value);
            }
        }

        // [catTiranti]
        [Browsable(true)]
        [DisplayName("Interasse")]
        [Description("Interasse della fila di tiranti")]
        [SdM(uSdM.m, uSdM.ft)]
        [Category(catTiranti)]
        public double It
        {
            get
            {
                return getVarD(nameof(It));
            }
            set
            {
                setVarRange(nameof(It), value);
            }
        }

        // [catTiranti]
        [Browsable(true)]
        [DisplayName("Tiro")]
        [Description("Tiro iniziale della fila di tiranti")]
        [SdM(uSdM.kN, uSdM.kN)]
        [Category(catTiranti)]
        public double Tirot
        {
            get
            {
                return getVarD(nameof(Tirot));
            }
            set
            {
                setVarRange(nameof(Tirot), value);
            }
        }
        #endregion

        /// <summary>
        /// Intersects two lines given as a·x + b·y + c = 0 by Cramer's rule, returning false with x
        /// = y = 0 when the determinant is zero (parallel or coincident lines). Example: x - 0.8 =
        /// 0 and y = 0 give det 1, x = 0.8, y = 0.
        /// </summary>
        private bool IntersecaRette(double a1, double b1, double c1, double a2, double b2, double c2, out double x, out double y)
        {
            // Out parameters must be assigned on every path, including the parallel case.
            x = y = 0;
            double det = a1 * b2 - a2 * b1;
            if (det == 0)
            {
                // Le due rette sono parallele
                return false;
            }
            else
            {
                // Equivalent to x = (b1·c2 - b2·c1)/det and y = (a2·c1 - a1·c2)/det, written with
                // negated constants.
                x = (-c1 * b2 - b1 * -c2) / det;
                y = (-c2 * a1 - -c1 * a2) / det;
                return true;
            }
        }

        /// <summary>
        /// Vertical distance, at abscissa x, between the face line through Vertici[4] and the base
        /// line y = -x·tan(InclFond). It reads Vertici[4] unscaled, so it only makes sense while a
        /// builder is still in metres, before the ×100 loop. Returns 0 when the face line is
        /// vertical (InclMParam 0), a case the builders never pass here.
        /// </summary>
        private double CalcolaD(double x)
        {
            double x1, y1, x2, y2;

            double _a1 = 1;
            double _b1 = 0;
            double _c1 = -x;

            double _a2 = 1;
            double _b2 = Math.Tan(InclMParam * Math.PI / 180);
            // Face line x + tan(InclMParam)·y = Vertici[4].x + Vertici[4].y·tan(InclMParam): it
            // passes through vertex 4 and moves right by tan(InclMParam) per unit of descent.
            double _c2 = -(Vertici[4].x + Vertici[4].y * Math.Tan(InclMParam * Math.PI / 180));

            double _a3 = Math.Tan(InclFond * Math.PI / 180);
            double _b3 = 1;
            double _c3 = 0;

            // The vertical line meets the base line in every case (det 1), so only this first
            // intersection can fail.
            if(!IntersecaRette(_a1, _b1, _c1, _a2, _b2, _c2, out x1, out y1))
            {
                return 0;
            }
            if(!IntersecaRette(_a1, _b1, _c1, _a3, _b3, _c3, out x2, out y2))
            {
                return 0;
            }
                
            // Both points share the same x, so this is |y1 - y2|. Example: vertex 4 (0.8, 3.5),
            // InclMParam 30°, InclFond 0 and x 2.0 give y1 ≈ (2.82 - 2.0)/0.577 ≈ 1.42 and a
            // distance of about 1.42.
            return Math.Sqrt(Math.Pow(x1 - x2, 2) + Math.Pow(y1 - y2, 2));
        }

        /// <summary>
        /// Bisection for the x in [x1, x2] where CalcolaD(x) equals HiMonte. It needs a strict sign
        /// change of CalcolaD - HiMonte between the ends and returns 0 when there is none,
        /// including when either end is exactly a root.
        /// </summary>
        private double BisezioneVertice(double x1, double x2)
        {
            const int MAXITER = 200;
            // Stops when the midpoint moves by less than 0.001 percent of itself, or after at most
            // 201 passes.
            const double EXP = 0.001;

            double DH = HiMonte;

            double radice;
            double fInf = CalcolaD(x1) - DH;
            double fSup = CalcolaD(x2) - DH;
            if (fInf * fSup < 0)
            {
                double inf = x1;
                double sup = x2;
                double centro = (inf + sup) / 2.0;//Ascissa media
                for (int iter = 0; iter <= MAXITER; iter++)
                {
                    // Each pass re-evaluates the function at the current lower end and at the
                    // midpoint. A negative product means the root lies between them, so the upper
                    // end moves to the midpoint; a positive one moves the lower end.
                    double fMin = CalcolaD(inf) - DH;
                    fSup = CalcolaD(centro) - DH;
                    double prodoto = fMin * fSup;//Calcolo funzione nei punti

                    // An exact zero at either point ends the search, leaving the interval as it is
                    // for the final midpoint.
                    if (prodoto == 0.0)
                    {
                        break;
                    }
                    else if (prodoto < 0)
                    {
                        sup = centro;
                    }
                    else if (prodoto > 0)
                    {
                        inf = centro;
                    }

                    //Mi ridefinisco la radice e la metto nell'intervallo corretto
                    radice = (inf + sup) / 2.0;

                    // A new midpoint of exactly 0 also stops the loop, so the relative test never
                    // divides by zero.
                    if ((radice == 0) || (Math.Abs((radice - centro) / radice) * 100 < EXP)) break;

                    centro = radice;//aggiorno centro
                }

                // Midpoint of the final interval; in the CalcolaD example it converges to about
                // 2.53, where the face is 0.5 above the base.
                return (inf + sup) / 2.0;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Only changes to these foundation and angle properties make the project rebuild its
        /// reinforcement through updateArmature; HParam and LsParam are not in the list. Returns
        /// false in every case.
        /// </summary>
        public override bool recalc(string name)
        {
            if(name.Equals("InclFond") || name.Equals("LValle") || name.Equals("LMonte") || name.Equals("HiValle") || name.Equals("HeValle") ||
               name.Equals("HiMonte") || name.Equals("HeMonte") || name.Equals("InclVParam") || name.Equals("InclMParam"))
            {
                // Fetches the project only when none is cached; a cached object is reused as it
                // is.
                if (Equals(progetto, null))
                {
                    progetto = getProgetto();
                }
                if (!Equals(progetto, null))
                {
                    progetto.updateArmature();
                }
            }
            return false;
        }

        /// <summary>
        /// Precondition for the check views. It takes the calculated Muro stored under this
        /// element's Nome in zenlelixProgettoMuroSostegno.muri, keeps it in the muro field,
        /// requires the project object, then selects the "Inviluppo" combination. Shows a message
        /// and returns false when either lookup fails.
        /// </summary>
        public bool checkCalcolo(ViewOption options)
        {
            muro = null;
            if (!zenlelixProgettoMuroSostegno.muri.TryGetValue(Nome, out muro))
            {
                zenlelixActionCommand.ShowMessage(component, this, "Calcolo non effettuato");
                return false;
            }
            progetto = (zenlelixProgettoMuroSostegno)component.getObject(3077, 1);
            if (Equals(progetto, null))
            {
                zenlelixActionCommand.ShowMessage(component, this, "Progetto non presente");
                return false;
            }
            zenlelixProgettoMuroSostegno.selectCombinazione(component, Nome, "Inviluppo");
            return true;
        }

        /// <summary>
        /// Lets the base class resolve the value first and returns a changed result as it is.
        /// TerrenoMonte and TerrenoFond pick an object of type 175, and tipoQ one of type 117, from
        /// a list editor, returning its Nome or "" when nothing is chosen. Other names get value
        /// back unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            string res = base.find(sender, varname, value);
            if (!res.Equals(value))
            {
                return res;
            }
            if (varname.Equals("TerrenoMonte") || varname.Equals("TerrenoFond"))
            {
                zenlelixSondaggio sondaggio = (zenlelixSondaggio)zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 175, "", true);
                if (!Equals(sondaggio, null))
                {
                    return sondaggio.Nome;
                }
                return "";
            }
            else if (varname.Equals("tipoQ"))
            {
                zenlelixCondizioneCarico condizione = (zenlelixCondizioneCarico)zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 117, "", true);
                if (!Equals(condizione, null))
                {
                    return condizione.Nome;
                }
                return "";
            }
            return value;
        }

        // --------------------------------- PRINT ---------------------------------

        public override string printDocument(int index, string title, int mode)
        {
            // Template path: output folder, model extension without its first character, then
            // object.Template.<index>.docx. Index 1 prints printRelazioneCalcolo and 2
            // printRelazioneMateriali; other indexes do nothing, and the method returns "" in
            // every case.
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, this);
            string path = component.getOutputPath();
            string defaultCategories = path + component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + ".docx";
            switch (index)
            {
                case 1:
                    cmd.PrintProcess(title, printRelazioneCalcolo, defaultCategories, mode);
                    break;
                case 2:
                    // Runs UpdateUtilizzoTipologie before the materials report is produced.
                    component.UpdateUtilizzoTipologie();
                    cmd.PrintProcess(title, printRelazioneMateriali, defaultCategories, mode);
                    break;
                default:
                    break;
            }
            return "";
        }

        public string printRelazioneCalcolo(string template, int mode)
        {
            zenlelixPrintDocument prt = new zenlelixPrintDocument(component, objectName(), 1);
            // Mode 0 uses the configured view format (default pdf), any other mode the edit format
            // (default docx).
            if (mode == 0)
            {
                prt.setFormatExt(zenlelixConfig.getValue("Document.ViewFormat", "pdf"));
            }
            else
            {
                prt.setFormatExt(zenlelixConfig.getValue("Document.EditFormat", "docx"));
            }
            // Target name joins two parts of the active file name, ".Relazione di calcolo." and
            // the chosen extension.
            string OutputFile = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione di calcolo." + prt.formatExt;
            string strOut;
			// Opens the template with a "muro" subfolder of the output path; on failure the
			// progress goes to 100 with a message and "" is returned.
			if (prt.open(template, component.getOutputPath() + "muro\\"))
            {
                // Processing order: conditional blocks, block expansion, table expansion, text
                // conversion and trim, with progress at 30, 50, 60, 80 and 100 before close.
                prt.setProcess(30);
                prt.testConditionalBlocks();
                prt.setProcess(50);
                prt.expandBlocks();
                prt.setProcess(60);
                prt.expandTables(true);
                prt.setProcess(80);
                prt.convertText();
                prt.trim();
                prt.setProcess(100);
                prt.close();
                try
                {
                    // Moves the result to the target by copy and delete, overwriting an existing
                    // target; if either call throws, the generated file's own path is returned
                    // instead.
                    System.IO.File.Copy(prt.getOutput(), OutputFile, true);
                    System.IO.File.Delete(prt.getOutput());
                    strOut = OutputFile;
                }
                catch
                {
                    strOut = prt.getOutput();
                }
            }
            else
            {
                component.printProcessLabel = "Impossibile creare il documento";
                component.printProcess = 100;
                return "";
			}
            return strOut;
        }

		public string printRelazioneMateriali(string template, int mode)
		{
			zenlelixPrintDocument prt = new zenlelixPrintDocument(component, "ImpiantoScaricoAcqueMeteoriche", 1);
			if (mode == 0)
			{
				prt.setFormatExt(zenlelixConfig.getValue("Document.ViewFormat", "pdf"));
			}
			else
			{
				prt.setFormatExt(zenlelixConfig.getValue("Document.EditFormat", "docx"));
			}
			// Same processing steps as printRelazioneCalcolo, but the result of open is not
			// checked and the generated path is returned without copying.
			prt.open(template);
			prt.setProcess(30);
			prt.testConditionalBlocks();
			prt.setProcess(50);
			prt.expandBlocks();
			prt.setProcess(60);
			prt.expandTables(true);
			prt.setProcess(80);
			prt.convertText();
            prt.trim();
            prt.setProcess(100);
			prt.close();
			return prt.getOutput();
		}
        

        // --------------------------------- DRAW ---------------------------------
        public override void draw(zenlelixDrawMode mode)
        {
            // Coordinates are loaded per drawmode; with none stored nothing is drawn and the layer
            // is left as it was.
            coords = loadCoords(mode.drawmode);
            if (coords == null)
            {
                return;
            }
            component.getDrawObject(mode.view);
            mode.view.addLayer(getLayerName(mode), zenlelixColor.foreground, 0, true);
            // changeLayer returns the previous layer, restored at the end so later objects draw on
            // their own layer.
            string strLayer = mode.view.changeLayer(getLayerName(mode));
            // Drawmode 0 draws the plan, 1 draws nothing, 2 the section views.
            if (mode.drawmode == 0)
            {
                drawPlanimetria(mode);
            }
            else if (mode.drawmode == 1)
            {
            }
            else if (mode.drawmode == 2)
            {
                if (mode.bShowChildreen)
                {
                    // Expects the ViewOption built by getViewOptionObject; an object of another
                    // type makes the cast throw.
                    ViewOption options = (ViewOption)mode.viewObjectOptions;
                    // Viewmodes 1 to 5 select the view in getViewMode order, and viewmode 1 also
                    // turns every display flag back on. Any other viewmode keeps the Vista already
                    // chosen in the options.
                    if (mode.viewmode == 1)
                    {
                        options.Vista = "Sezione";
                        options.viewFondazione = true;
                        options.viewTerreno = true;
                        options.viewCarichi = true;
                        options.viewRiempimento = true;
                        options.viewMisure = true;
                    }
                    else if (mode.viewmode == 2)
                    {
                        options.Vista = "Armature";
                    }
                    else if (mode.viewmode == 3)
                    {
                        options.Vista = "Ver.Locale";
                    }
                    else if (mode.viewmode == 4)
                    {
                        options.Vista = "Ver.Strutturale";
                    }
                    else if (mode.viewmode == 5)
                    {
                        options.Vista = "Ver.Globale";
                    }

                    // Separate tests, but Vista holds a single value, so one view is drawn.
                    if (options.Vista.Equals("Sezione"))
                    {
                        drawSezione(mode, options);
                    }

                    if (options.Vista.Equals("Armature"))
                    {
                        drawArmature(mode, options);
                    }

                    if (options.Vista.Equals("Ver.Locale"))
                    {
                        drawVLocale(mode, options);
                    }

                    if (options.Vista.Equals("Ver.Strutturale"))
                    {
                        drawVStrutturale(mode, options);
                    }

                    if (options.Vista.Equals("Ver.Globale"))
                    {
                        drawVGlobale(mode, options);
                    }


                }
            }
            mode.view.changeLayer(strLayer);
        }

        /// <summary>
        /// Plan view: a rectangle of the element length by the section width A, with the paramento
        /// strip hatched, side labels and dimensions, drawn relative to coords[0]. The piles follow
        /// after the origin is reset to (0, 0).
        /// </summary>
        public void drawPlanimetria(zenlelixDrawMode mode)
        {
			if (!Tipo.Contains("gravità"))
			{
				createVerticiMuroAMensola();
			}
			else
			{
				createVerticiMuroAGravità();
			}

			double txth = 20;
			// Width of the section in drawing units, taken as the x of vertex 7 since vertex 0 is
			// at x 0; with the defaults it is 180.
			double A = Vertici[7].x - Vertici[0].x;
            IEdsCADView cadView = mode.cadView();
            string stemm = "SOLIDO";
            zenlelixColor col = zenlelixColor.foreground;
            double lun = getLunghezza(mode.drawmode);
            cadView.setTooltip(getTooltip(mode));
            cadView.setGlobal(coords[0].x, coords[0].y, 1, 0);
            cadView.setLink(getLink());
            // COORDINATE ESTERNE
            cadView.polylineStart(col, stemm, 4);
            cadView.polylineAdd(0, 0);
            cadView.polylineAdd(lun, 0);
            cadView.polylineAdd(lun, A);
            cadView.polylineAdd(0, A);
            cadView.polylineEnd(true);

            // COORDINATE PARAMENTO
            cadView.setTooltip(getTooltip(mode));
            cadView.setLink(getLink());
            cadView.polylineStart(col, "//", 4);
            // The plan's second axis is the section's horizontal axis, so the strip runs from
            // LValle·100 to (LValle + LsParam)·100, 50 to 80 with the defaults.
            cadView.polylineAdd(0, LValle * 100);
            cadView.polylineAdd(lun, LValle * 100);
            cadView.polylineAdd(lun, (LValle + LsParam) * 100);
            cadView.polylineAdd(0, (LValle + LsParam) * 100);
            cadView.polylineEnd(true);

			cadView.setLink("");
			cadView.addText(lun / 2, A + 50, "MONTE", txth);
            cadView.addText(lun / 2, -50, "VALLE", txth);
            // ANNOTAZIONE
            cadView.setMisure(1, 0);
            cadView.setDimension(0, 0, lun, 0, lun/2, -100); // ------------- lunghezze
			cadView.setDimension(0, 0, 0, A, -50, A / 2); // ------------- larghezze
            cadView.setDimension(0, LValle * 100, 0, (LValle + LsParam) * 100, -30, A / 2);
            // Resets the global offset, so the pile circles below are not shifted by coords[0].
            cadView.setGlobal(0, 0, 1, 0);
            // PALI
            if (Pali)
            {
                // Piles per row: the element length over the spacing IntYPali in drawing units,
                // truncated. Example: length 1000 and IntYPali 2.0 give 5.
                int nPI = (int)(lun / (IntYPali * 100));
                double dX = 0, dY = 0;
                for (int i = 1; i <= NumFilePali; i++)
                {
                    // Row centre: stagger offset plus a radius plus one IntXPali step per earlier
                    // row; rows stop once a circle would reach the width A.
                    dY = SfasamentoPali * 100 + DiamPali * 100 / 2 + IntXPali * 100 * (i - 1);
                    if (dY + DiamPali * 100 / 2 >= A)
                        break;
                    for (int j = 1; j <= nPI; j++)
                    {
                        // With SfasamentoPali positive, even rows start a full spacing in instead
                        // of half. Example with spacing 200 and diameter 0.5: odd rows at 100,
                        // 300, ..., 900; even rows at 200 to 800, since 1000 + 25 reaches the
                        // length and ends the row.
                        if (SfasamentoPali > 0 && i % 2 == 0) 
                            dX = IntYPali * 100 + IntYPali * 100 * (j - 1) ;
                        else 
                            dX = IntYPali * 100 / 2 + IntYPali * 100 * (j - 1);
                        if (dX + DiamPali*100/2 >= getLunghezza(mode.drawmode))
                            break;

                        cadView.addCircle(dX, dY, DiamPali * 100 / 2);
                    }
                }
            }
        }

        /// <summary>
        /// Section view: rebuilds the outline, then draws labels, ground, the outline through
        /// drawSezioneMuro, the foundation ground block, the Falda line and the loads, each gated
        /// by the options.
        /// </summary>
        public void drawSezione(zenlelixDrawMode mode, ViewOption options)
        {
			if (!Tipo.Contains("gravità"))
			{
				createVerticiMuroAMensola();
			}
			else
			{
				createVerticiMuroAGravità();
			}

			IEdsCADView cadView = mode.cadView();
            double TERy;
            // dStepX is how far the base-level ground line runs right of vertex 7, dStepSpess the
            // tick depth passed halved to drawStrato, discSp the depth of the hatched block below
            // vertex 7.
            double dStepX = 200;
            double dStepSpess = 50;
            double discSp = 100;
            zenlelixColor col = zenlelixColor.foreground;

            // ANOTAZIONE MONTE E VALLE
            cadView.setLink("");
            cadView.setTextHeight(hCar);
            cadView.setMisure(100, 0);
            // 0.5·getHTot is added as it is: vertex 3 at 350 and getHTot 3.5 give 351.75. A sloped
            // ground adds LDx/2·tan(angle), e.g. 250·tan 10° ≈ 44.1.
            TERy = Vertici[3].y + 0.5 * getHTot();
            if (InclPianoCampagna != 0)
            {
                TERy = TERy + LDx / 2 * Math.Tan(InclPianoCampagna * Math.PI / 180); // proiezione oirizzontale punto medio sezione
            }
            // Labels sit LSx/2 left and LDx/2 right of x 0, 150 above that height.
            cadView.addText(-LSx / 2, TERy + 150, "VALLE", hCar);
            cadView.addText( LDx / 2, TERy + 150, "MONTE", hCar);

            // TERRENO A MONTE
            if (options.viewTerreno)
            {
                // In viewmodes 2 and 3 the ground is a plain horizontal line; otherwise drawStrato
                // hatches it with 20 ticks, rising by LDx·tan(InclPianoCampagna) over LDx.
                if (mode.viewmode != 2 && mode.viewmode != 3)
                    drawStrato(cadView, Vertici[4].x, Vertici[4].y, Vertici[4].x + LDx, Vertici[4].y + (LDx)*Math.Tan(InclPianoCampagna * Math.PI / 180), 20, dStepSpess/2);
                else
                    cadView.addLine(Vertici[4].x, Vertici[4].y, Vertici[4].x + LDx, Vertici[4].y);
            }

            drawSezioneMuro(mode, options);
            
            // FONDAZIONE
            if (options.viewFondazione)
            {
                // VALLE
                cadView.addLine(Vertici[1].x, Vertici[1].y, Vertici[1].x - LSx, Vertici[1].y);
                // The ground line continues dStepX to the right of vertex 7 at its level.
                cadView.addLine(Vertici[7].x + dStepX, Vertici[7].y, Vertici[7].x, Vertici[7].y);
                // spessore fondazione
                if (!DenteFondazione)
                {
                    // Hatched block under the section: left to LSx beyond vertex 1, down to discSp
                    // below vertex 7, right to dStepX beyond it, then back through vertex 7 to
                    // vertex 0.
                    cadView.polylineStart(col, "//", 7);
                    cadView.polylineAdd(Vertici[1].x, Vertici[1].y);
                    cadView.polylineAdd(Vertici[1].x - LSx, Vertici[1].y);
                    cadView.polylineAdd(Vertici[1].x - LSx, Vertici[7].y - discSp);
                    cadView.polylineAdd(Vertici[7].x + dStepX, Vertici[7].y - discSp);
                    cadView.polylineAdd(Vertici[7].x + dStepX, Vertici[7].y);
                    cadView.polylineAdd(Vertici[7].x, Vertici[7].y);
                    cadView.polylineAdd(Vertici[0].x, Vertici[0].y);
                    cadView.polylineEnd(true);
                }
                else
                {
                    // With the dente, the block returns along vertex 7's level to vertex 0's x
                    // before closing at vertex 0.
                    cadView.polylineStart(col, "//", 10);
                    cadView.polylineAdd(Vertici[1].x, Vertici[1].y);
                    cadView.polylineAdd(Vertici[1].x - LSx, Vertici[1].y);
                    cadView.polylineAdd(Vertici[1].x - LSx, Vertici[7].y - discSp);
                    cadView.polylineAdd(Vertici[7].x + dStepX, Vertici[7].y - discSp);
                    cadView.polylineAdd(Vertici[7].x + dStepX, Vertici[7].y);
                    cadView.polylineAdd(Vertici[0].x, Vertici[7].y);
                    cadView.polylineAdd(Vertici[0].x, Vertici[0].y);
                    cadView.polylineEnd(true);
                }
            }

            // VISUALIZZA FALDA
            if (!Falda.Equals("Assente"))
            {
                // Looked up again because Falda only returns text. The line sits Zw·100 below
                // vertex 3, e.g. 350 - 200 = 150 for Zw 2.0, and spans LDx right of vertex 4.
                zenlelixSondaggio sondaggio = (zenlelixSondaggio)component.getObject(175, "Nome", TerrenoMonte);
                if (!Equals(sondaggio, null))
                {
                    double SFALDA = Vertici[3].y - sondaggio.Zw * 100;
                    cadView.setColor(zenlelixColor.foreground);
                    cadView.setTooltip(Falda);
                    cadView.addLine(Vertici[4].x, SFALDA, Vertici[4].x + LDx, SFALDA);
                    cadView.setColor(zenlelixColor.foreground);
                }
            }

            // CARICHI SU PIANO CAMPAGNA
            if (options.viewCarichi)
            {
                drawSezioneCarichi(mode, options);
            }

        }

        /// <summary>
        /// Draws the outline polygon, then the optional contrafforti, tiranti and piles, then
        /// dimensions. Inputs are Vertici in drawing units plus properties scaled by 100.
        /// </summary>
        public void drawSezioneMuro(zenlelixDrawMode mode, ViewOption options)
        {
            IEdsCADView cadView = mode.cadView();
            string stemm = "SOLIDO";
            // Fill style follows viewRiempimento.
            if (!options.viewRiempimento)
            {
                stemm = "VUOTO";
            }
            zenlelixColor col = zenlelixColor.foreground;
            cadView.setLink("");
            cadView.setLTScale(50);
            cadView.setColor(col);
            cadView.setTextHeight(hCar);

            if (!DenteFondazione)
            {
                cadView.polylineStart(col, stemm, Vertici.Length);
                for (int i = 1; i <= Vertici.Length; i++)
                {
                    cadView.polylineAdd(Vertici[i - 1].x, Vertici[i - 1].y);
                }
                cadView.polylineEnd(true);
            }
            else if(DenteFondazione)
            {
                // With the dente the last vertex is replaced by three points: down at the last
                // vertex's x to HDente·100 below vertex 0, left by BDente·100, then back up to
                // vertex 0's level. For 8 vertices this adds 7 + 3 = 10 points, the Length + 2
                // declared.
                cadView.polylineStart(col, stemm, Vertici.Length + 2);
                for (int i = 1; i <= Vertici.Length - 1; i++)
                {
                    cadView.polylineAdd(Vertici[i - 1].x, Vertici[i - 1].y);
                }
                cadView.polylineAdd(Vertici[Vertici.Length - 1].x, Vertici[0].y - HDente * 100);
                cadView.polylineAdd(Vertici[Vertici.Length - 1].x - BDente * 100, Vertici[0].y - HDente * 100);
                cadView.polylineAdd(Vertici[Vertici.Length - 1].x - BDente * 100, Vertici[0].y);
                cadView.polylineEnd(true);
            }

            // CONTRAFFORTI
            if (Contrafforti)
            {
                // Quadrilateral standing on vertex 5: height Hc, top width Stc, base width Sbc,
                // all ×100.
                cadView.polylineStart(zenlelixColor.blue, "//", 4);
                cadView.polylineAdd(Vertici[5].x, Vertici[5].y);
                cadView.polylineAdd(Vertici[5].x, Vertici[5].y + Hc * 100);
                cadView.polylineAdd(Vertici[5].x + Stc * 100, Vertici[5].y + Hc * 100);
                cadView.polylineAdd(Vertici[5].x + Sbc * 100, Vertici[5].y);
                cadView.polylineEnd(true);
            }

            // TIRANTI
            if (Tiranti)
            {
                double L = 500;
                cadView.setColor(zenlelixColor.red);
                cadView.setPenStyle(PenStyle.dashdot);
                // A line running 500 units right from (Xt, Yt)·100 and dropping by 500·sin(Alfat);
                // Alfat 30° ends it 250 lower.
                cadView.addLine(Xt * 100, Yt * 100, Xt * 100 + L, Yt * 100 - L * Math.Sin(Alfat * Math.PI / 180));
                cadView.setColor(col);
                cadView.setPenStyle(PenStyle.solid);
            }

            // PALI
            if (Pali)
            {
                // Each pile is a vertical rectangle from y 0 down to LungPali·100, with four inner
                // lines at ±0.5 and ±0.8 of the radius; successive rows step right by
                // IntXPali·100.
                for (int i = 1; i <= NumFilePali; i++)
                {
                    double d = DiamPali * 100;
                    double l = LungPali * 100;
                    double offset = SfasamentoPali + d/2 + IntXPali * 100 * (i - 1);
                    cadView.polylineStart(zenlelixColor.foreground, stemm, 4);
                    cadView.polylineAdd(offset - d / 2, 0);
                    cadView.polylineAdd(offset - d / 2, -l);
                    cadView.polylineAdd(offset + d / 2, -l);
                    cadView.polylineAdd(offset + d / 2, 0);
                    cadView.polylineEnd(true);
                    cadView.addLine(offset - d / 2 * 0.8, 0, offset - d / 2 * 0.8, -l);
                    cadView.addLine(offset - d / 2 * 0.5, 0, offset - d / 2 * 0.5, -l);
                    cadView.addLine(offset + d / 2 * 0.5, 0, offset + d / 2 * 0.5, -l);
                    cadView.addLine(offset + d / 2 * 0.8, 0, offset + d / 2 * 0.8, -l);
                }
            }

            // ANNOTAZIONI
            if (options.viewMisure)
            {
				cadView.setLink("");
				cadView.setMisure(1, 0);
				// Chained horizontal dimensions under the base give LValle, vertex 2 to vertex 5,
				// and LMonte, with their total further down. The vertical ones on the left give
				// HeValle, HParam and their sum.
				cadView.misureH(Vertici[0].x, Vertici[0].y, -150, LValle * 100, Vertici[5].x - Vertici[2].x, LMonte * 100);
                cadView.misureH(Vertici[0].x, Vertici[0].y, -200, LValle * 100 + (Vertici[5].x - Vertici[2].x) + LMonte * 100);
                cadView.misureH(Vertici[3].x, Vertici[3].y,  20, LsParam * 100);
                cadView.misureV(Vertici[0].x, Vertici[0].y, -50, HeValle * 100, HParam * 100);
                cadView.misureV(Vertici[0].x, Vertici[0].y, -100, (HeValle + HParam) * 100);
                if (Contrafforti)
                {
                    cadView.misureV(Vertici[1].x, Vertici[1].y, -150, Hc * 100);
                    cadView.misureH(Vertici[3].x + LsParam * 100, Vertici[3].y,  20, Stc * 100);
                    cadView.misureH(Vertici[5].x, Vertici[5].y, -300, Sbc * 100);
                }
            }            
        }

        /// <summary>
        /// Draws symbols for the loads linked to this element: objects of type 136 whose Link is
        /// the type and ID joined by a dot, e.g. "458.3" for ID 3. Zero values are skipped.
        /// Posizione and Forma choose the symbol, and the sign of the value flips arrows or the
        /// side of the moment arc.
        /// </summary>
        public void drawSezioneCarichi(zenlelixDrawMode mode, ViewOption options)
        {
            string s;
            double x, y;
            double hArrow = 10;
            double din;
            double hCar2 = hCar / 2;

            IEdsCADView cadView = mode.cadView();

            zenlelixObject[] arrCarichi = component.getObjects(136, "Link", zenlelixType() + "." + ID);
            if (!Equals(arrCarichi, null) && arrCarichi.Length > 0)
            {
                // A foreach with an explicit element type casts each linked object to
                // zenlelixCarico.
                foreach (zenlelixCarico carico in arrCarichi)
                {
                    if (carico.Valore != 0)
                    {
                        din = carico.Valore;
                        s = din.ToString();
                        zenlelixColor col = zenlelixColor.foreground;
                        if (carico.Posizione.Equals("Paramento") && carico.Forma.Equals("forza orizzontale"))
                        {
                            cadView.setColor(col);
                            x = Vertici[3].x - hArrow;
                            y = Vertici[3].y;
                            // Horizontal force: a shaft LSx/4 (75) long to the left of vertex 3. A
                            // positive value puts the head at the far end pointing left, a
                            // negative one at the near end pointing right.
                            cadView.addLine(Vertici[3].x - hArrow, Vertici[3].y, Vertici[3].x - hArrow - LSx / 4, Vertici[3].y);
                            if (din > 0)
                            {
                                cadView.polylineStart(col, "SOLIDO", 3);
                                cadView.polylineAdd(x - LSx / 4, y);
                                cadView.polylineAdd(x - LSx / 4 + hArrow, y + hArrow);
                                cadView.polylineAdd(x - LSx / 4 + hArrow, y - hArrow);
                                cadView.polylineEnd(true);
                            }
                            else if (din < 0)
                            {
                                cadView.polylineStart(col, "SOLIDO", 3);
                                cadView.polylineAdd(x, y);
                                cadView.polylineAdd(x - hArrow, y + hArrow);
                                cadView.polylineAdd(x - hArrow, y - hArrow);
                                cadView.polylineEnd(true);
                            }
                            s = carico.Valore.ToString() + " kN";
                            // Places the text left of the arrow, shifted by half the text height
                            // per character.
                            cadView.addText(x - hArrow - s.Length * hCar2, y + hCar2, s, hCar2);
                            cadView.setColor(col);
                        }
                        if (carico.Posizione.Equals("Paramento") && carico.Forma.Equals("forza verticale"))
                        {
                            cadView.setColor(col);
                            // Vertical force above the top: positive values put the head at the
                            // bottom pointing down, negative ones at the top pointing up.
                            x = Vertici[3].x + LsParam / 2;
                            y = Vertici[3].y + hArrow;
                            cadView.addLine(x, y, x, y + LSx / 4);
                            if (din > 0)
                            {
                                cadView.polylineStart(col, "SOLIDO", 3);
                                cadView.polylineAdd(x, y);
                                cadView.polylineAdd(x - hArrow, y + hArrow);
                                cadView.polylineAdd(x + hArrow, y + hArrow);
                                cadView.polylineEnd(true);
                            }
                            else if (din < 0)
                            {
                                cadView.polylineStart(col, "SOLIDO", 3);
                                cadView.polylineAdd(x, y + LSx / 4);
                                cadView.polylineAdd(x - hArrow, y + LSx / 4 - hArrow);
                                cadView.polylineAdd(x + hArrow, y + LSx / 4 - hArrow);
                                cadView.polylineEnd(true);
                            }
                            s = carico.Valore.ToString() + " kN";
                            cadView.addText(x - s.Length * hCar2, y, s, hCar2);
                            cadView.setColor(col);
                        }
                        if (carico.Posizione.Equals("Paramento") && carico.Forma.Equals("coppia"))
                        {
                            // Moment: an open three-quarter arc of radius hCar, 30 units left of
                            // the point for positive values and right for negative ones.
                            double d = -30;
                            if (carico.Valore < 0)
                            {
                                d = -d;
                            }
                            cadView.setColor(col);
                            x = Vertici[3].x + LsParam / 2;
                            y = Vertici[3].y + hArrow;
                            cadView.setFill(col, "VUOTO", 255);
                            cadView.addArc(x + d, y, hCar, 0, 3 * Math.PI / 2);
                            s = carico.Valore.ToString() + " kNm";
                            cadView.addText(x + d - s.Length * hCar2, y, s, hCar2);
                        }
                        if (carico.Posizione.Equals("PianoCampagna") && carico.Forma.Equals("forza verticale"))
                        {
                            // Ground point load at carico.X right of vertex 4, raised by the
                            // ground slope. The symbol scales with getHTot: with 3.5 the shaft is
                            // 87.5, the head 14 tall and 14 wide, and the label 105 above.
                            double hg = getHTot();
                            double hf = getHTot();
                            x = Vertici[4].x + carico.X;
                            y = Vertici[4].y;
                            if (InclPianoCampagna != 0)
                            {
                                y = y + carico.X * Math.Tan(InclPianoCampagna * Math.PI / 180);
                            }
                            cadView.addLine(x, y, x, y + hg * 25);
                            cadView.polylineStart(col, "SOLIDO", 3);
                            cadView.polylineAdd(x, y);
                            cadView.polylineAdd(x + hf * 2, y + hg * 4);
                            cadView.polylineAdd(x - hf * 2, y + hg * 4);
                            cadView.polylineEnd(true);
                            s = carico.Valore.ToString() + " kN";
                            cadView.addText(x, y+hg*30, s, hCar2);
                        }
                        if (carico.Posizione.Equals("PianoCampagna") && carico.Forma.Equals("carico uniforme"))
                        {
                            // Only positive uniform loads are drawn.
                            if(carico.Valore>0)
                            {
                                double hg = getHTot();
                                // A band across LDx from 10·getHTot to 25·getHTot above vertex 4
                                // (35 to 87.5 with 3.5), lifted by the full LDx·tan(slope). It has
                                // 49 vertical lines LDx/49 apart (about 10.2 for 500), the last on
                                // the right edge.
                                double stepx = LDx / 49;
                                x = Vertici[4].x;
                                y = Vertici[4].y + hArrow * hg;
                                double y2 = Vertici[4].y + 25 * hg;
                                if (InclPianoCampagna != 0)
                                {
                                    y = y + LDx * Math.Tan(InclPianoCampagna * Math.PI / 180);
                                    y2 = y2 + LDx * Math.Tan(InclPianoCampagna * Math.PI / 180);
                                }
                                cadView.polylineStart(col, "|", 5);
                                cadView.polylineAdd(x, y);
                                cadView.polylineAdd(x + LDx, y);
                                cadView.polylineAdd(x + LDx, y2);
                                cadView.polylineAdd(x, y2);
                                cadView.polylineAdd(x, y);
                                cadView.polylineEnd(true);
                                s = carico.Valore.ToString() + " kN/m";
                                cadView.addText(Vertici[4].x + 0.2 + LDx, 1.01 * y2, s, hCar2);
                                for (int i = 1; i <= 49; i++)
                                {
                                    x = Vertici[4].x + i * stepx;
                                    cadView.addLine(x, y, x, y2);
                                }
                            }                                                        
                        }
                        // Same arrow as the point load, plus a 45° line reaching 40·getHTot to the
                        // right with five more arrows along it every 8·getHTot, which is 28 apart
                        // with getHTot 3.5.
                        if (carico.Posizione.Equals("PianoCampagna") && carico.Forma.Equals("carico lineare"))
                        {
                            double hg = getHTot();
                            x = Vertici[4].x + carico.X;
                            y = Vertici[4].y;
                            if (InclPianoCampagna != 0)
                            {
                                y = y + carico.X * Math.Tan(InclPianoCampagna * Math.PI / 180);
                            }
                            cadView.addLine(x, y, x, y + hg * 25);
                            cadView.polylineStart(col, "SOLIDO", 3);
                            cadView.polylineAdd(x, y);
                            cadView.polylineAdd(x + hg * 2, y + hg * 4);
                            cadView.polylineAdd(x - hg * 2, y + hg * 4);
                            cadView.polylineEnd(true);
                            s = carico.Valore.ToString() + " kNm";
                            cadView.addText(Vertici[4].x + carico.X * 50, y + hg * 30, s, hCar2);

                            // PLAT A 45°
                            cadView.addLine(x, y, x + hg * 40, y + hg * 40 * Math.Tan(1 * Math.PI / 4));
                            for (int i = 1; i <= 5; i++)
                            {
                                x = Vertici[4].x + carico.X +  i * hg * 40 /5;
                                y = Vertici[4].y + i * hg * 40/5 * Math.Tan(1 * Math.PI / 4);
                                if (InclPianoCampagna != 0)
                                {
                                    y = y + carico.X * Math.Tan(InclPianoCampagna * Math.PI / 180);
                                }
                                cadView.addLine(x, y, x, y + 25 * hg);
                                cadView.polylineStart(col, "SOLIDO", 3);
                                cadView.polylineAdd(x, y);
                                cadView.polylineAdd(x + hg * 2, y + hg * 4);
                                cadView.polylineAdd(x - hg * 2, y + hg * 4);
                                cadView.polylineEnd(true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws the line from (x1, y1) to (x2, y2) and step slanted ticks below it. Tick i runs
        /// from the line's point at segment start i-1 to the next segment's x, spess lower.
        /// Example: x 80 to 580 with 20 steps gives ticks 25 apart, the first from (80, 350) to
        /// (105, 325) with spess 25.
        /// </summary>
        public void drawStrato(IEdsCADView cadView, double x1, double y1, double x2, double y2, int step, double spess)
        {
            double deltaX = (x2 - x1) / step;
            double mX = (y2 - y1) / (x2 - x1);
            cadView.addLine(x1, y1, x2, y2);
            for (int i = 1; i <= step; i++)
            {
                cadView.addLine(x1 + (i - 1) * deltaX, y1 + (i - 1) * deltaX * mX, x1 + (i) * deltaX, y1 + (i - 1) * deltaX * mX - spess);
            }
        }

        /// <summary>
        /// Local check view: draws the section, then, after checkCalcolo, one panel per check name
        /// (scorrimento, ribaltamento, portanza) with a bar for each enabled combination spanning
        /// from 1 to its k.
        /// </summary>
        public void drawVLocale(zenlelixDrawMode mode, ViewOption options)
        {
            options.viewFondazione = true;
            options.viewTerreno = true;
            options.viewCarichi = true;
            options.viewRiempimento = true;
            options.viewMisure = false;

            drawSezione(mode, options);

            IEdsCADView cadView = mode.cadView();

            if (!checkCalcolo(options))
            {
                return;
            }

            // Needs at least two combinations of type 501; otherwise only the section remains.
            zenlelixObject[] arrComb = component.getObjects(501);
            if (Equals(arrComb, null) || arrComb.Length < 2)
            {
                return;
            }

            string[] verLoc = new string[] { "scorrimento", "ribaltamento", "portanza" };
            string[] strhw = new string[] { "SCORRIMENTO", "RIBALTAMENTO", "PORTANZA" };
            // minK starts at 0 and maxK at 1, so every axis includes 0, and maxK is later raised
            // to an integer of at least 2.
            double[] minK = new double[3];
            double[] maxK = new double[] { 1, 1, 1 };
            double[] scaK = new double[] { 1, 1, 1 };
            int[] nVer = new int[3];
            double[] h = new double[3];

            double w = 100;
            double x = 0;
            double xmin = Vertici[6].x;
            double ymax = Vertici[1].y;
            zenlelixColor col = zenlelixColor.foreground;

            // raccolgo 
            for (int i = 1; i <= arrComb.Length; i++)
            {
                zenlelixCombinazioneMuroSostegno com = (zenlelixCombinazioneMuroSostegno)arrComb[i - 1];
                if (!com.Disabilitato)
                {
                    for (int v = 1; v <= 3; v++)
                    {
                        // Only enabled combinations whose Verifica matches one of the three names
                        // are counted.
                        if (com.Verifica.Equals(verLoc[v - 1]))
                        {
                            if (com.k > maxK[v - 1]) maxK[v - 1] = com.k; // max k
                            if (com.k < minK[v - 1]) minK[v - 1] = com.k; // min k
                            nVer[v - 1]++; // count
                        }
                    }
                }
            }

            // calcolo scale
            for (int i = 1; i <= 3; i++)
            {
                // Upper end set to the truncated maximum plus 1, then scale = 100/(max - min).
                // Example: k values 1.3 and 2.7 give maxK 3, minK 0 and 33.3 units per unit of k,
                // placing the mark 1 at 33.3.
                maxK[i - 1] = Math.Truncate(maxK[i - 1]) + 1;
                scaK[i - 1] = w / (maxK[i - 1] - minK[i - 1]);
            }

            // altezza barra
            for (int i = 1; i <= 3; i++)
            {
                // Bar height shares HParam·100 among the counted combinations: 4 combinations with
                // HParam 3.0 get 75 each.
                if (nVer[i - 1] != 0)
                    h[i - 1] = HParam * 100 / nVer[i - 1];
            }

            // grafico in cad
            for (int i = 1; i <= 3; i++)
            {
                if (nVer[i - 1] != 0)
                {
                    // Panels start at vertex 6's x and are 120 apart, width 100 plus a gap of 20.
                    x = xmin + (i - 1) * (w + 20);
                    cadView.addRectangle(col, "VUOTO", x, ymax, w, HParam * 100, 0);
                    cadView.addText(x, ymax + HParam * 100, strhw[i - 1] + "(" + nVer[i - 1].ToString() + ")", hCar / 2);
                    cadView.addText(x, ymax - hCar, minK[i - 1].ToString("0.##"), hCar / 3);
                    cadView.addText(x - hCar / 3 + w, ymax - hCar, maxK[i - 1].ToString("0.##"), hCar / 3);
                    cadView.addText(x + scaK[i - 1] * (1 - minK[i - 1]), ymax - hCar, "1", hCar / 3) ;
                    cadView.addLine(x + scaK[i - 1] * (1-minK[i-1]), ymax, x + scaK[i - 1] * (1 - minK[i - 1]), ymax + HParam * 100);
                }
            }

            int[] div = new int[3];
            for (int i = 1; i <= arrComb.Length; i++)
            {
                zenlelixCombinazioneMuroSostegno com = (zenlelixCombinazioneMuroSostegno)arrComb[i - 1];
                if (!com.Disabilitato)
                {
                    for (int v = 1; v <= 3; v++)
                    {
                        if (com.Verifica.Equals(verLoc[v - 1]) && nVer[v - 1] != 0)
                        {
                            x = xmin + (v - 1) * (w + 20);
                            double xx1, xx2;
                            // The bar spans from the smaller to the larger of 1 and k, so a k
                            // below 1 draws to the left of the mark.
                            if (com.k >= 1)
                            {
                                xx1 = scaK[v - 1] * 1;
                                xx2 = scaK[v - 1] * com.k;
                            }
                            else
                            {
                                xx1 = scaK[v - 1] * com.k;
                                xx2 = scaK[v - 1] * 1;
                            }

                            cadView.setTooltip(com.Nome + "(" + com.k.ToString("0.##") + ")");
                            cadView.setLink(com.getLink());
                            // div counts bars already placed in a panel, so each new one sits one
                            // bar height higher.
                            cadView.addRectangle(zenlelixColor.green, "SOLIDO", x + xx1, ymax + div[v - 1] * h[v - 1], xx2 - xx1, h[v - 1], 0);
                            div[v - 1]++;
                        }
                    }
                }
            }
            cadView.addText(500, -20, "INVILUPPO VERIFICHE LOCALI", hCar);
            // With no matching combination every panel is skipped and a note is written instead.
            if (nVer[0] == 0 && nVer[1] == 0 && nVer[2] == 0)
            {
                cadView.addText(500, -50, "non sono presenti verifiche locali", hCar);
            }
        }

        /// <summary>
        /// Structural check view: after the section and checkCalcolo, plots the p, M and T columns
        /// of data rows of type 468 against their z, then a table of four check ratios for each
        /// row.
        /// </summary>
        public void drawVStrutturale(zenlelixDrawMode mode, ViewOption options)
        {
            options.viewFondazione = true;
            options.viewTerreno = true;
            options.viewCarichi = true;
            options.viewRiempimento = true;
            options.viewMisure = false;

            drawSezione(mode, options);

            IEdsCADView cadView = mode.cadView();

            if (!checkCalcolo(options))
            {
                return;
            }

            // Needs at least two rows, because the step between the first two z values sets the
            // segment height.
            zenlelixDataRow[] arr = component.getZenlelixDataRows(468);
            if (Equals(arr, null) || arr.Length < 2)
            {
                cadView.addText(Vertici[5].x + 50, Vertici[5].y + 50, "non sono presenti verifiche strutturali", hCar);
                return;
            }

            string[] _vars = new string[] { "p", "M", "T"};
            string[] hwT = new string[] { "PRESSIONI", "MOMENTI", "TAGLI"};
            double[] minY = new double[] { 1e9, 1e9, 1e9 };
            double[] maxY = new double[] { -1e9, -1e9, -1e9 };
            double[] scaY = new double[] { 1, 1, 1 };
            double w = 100;
            // A disabled diagram gets an empty column name and is skipped in both the range scan
            // and the plot.
            if (!options.DiagrammaPressioni)
            {
                _vars[0] = "";
            }
            if (!options.DiagrammaMomenti)
            {
                _vars[1] = "";
            }
            if (!options.DiagrammaTagli)
            {
                _vars[2] = "";
            }

            // Height difference across the base in metres, getLargFondazione·tan(InclFond); 0 when
            // the base is flat.
            double hVert = getLargFondazione() * Math.Tan(InclFond * Math.PI / 180);

            // salto nella discretizzazione tra un punto e il successivo
            double hShift = arr[1].getD("z") - arr[0].getD("z");

            // coordinate visualizzazione in cad
            double yy1 = 0, yy2 = 0, x1 = 0, x2 = 0;
            double x = 0;
            // Plot reference is the total height in metres; each row's drawing y is (getHTot -
            // hVert - z)·100, so z = 0 maps to 350 with the defaults and a flat base.
            double y = getHTot();

            double xmin = Vertici[6].x;
            double ymax = 0;

            // For each column, min and max over all rows set the scale 100/(max - min); M from -20
            // to 30 gives 2 units per unit of M.
            for (int u = 1; u <= hwT.Length; u++)
            {
                if (!_vars[u - 1].Equals(""))
                {
                    for (int i = 1; i <= arr.Length; i++)
                    {
                        double k = arr[i - 1].getD(_vars[u - 1]);
                        if (k > maxY[u - 1]) maxY[u - 1] = k; // max
                        if (k < minY[u - 1]) minY[u - 1] = k; // min
                    }
                    scaY[u - 1] = w / (maxY[u - 1] - minY[u - 1]);
                }
            }

            zenlelixColor col = zenlelixColor.foreground;
            for (int i = 1; i <= 3; i++)
            {
                if (!_vars[i - 1].Equals(""))
                {
                    // A column that is zero in every row is not drawn and takes no panel slot.
                    if (maxY[i - 1] != 0 || minY[i - 1] != 0)
                    {
                        cadView.setColor(col);
                        // Each segment joins rows k-1 and k, the second point placed one hShift
                        // lower than the first row's z. A horizontal line from the axis to that
                        // point hatches the diagram.
                        for (int k = 1; k < arr.Length; k++)
                        {
                            double yy = arr[k - 1].getD("z");
                            double m1 = arr[k - 1].getD(_vars[i - 1]);
                            double m2 = arr[k].getD(_vars[i - 1]);
                            string html;
                            if (_vars[i-1] == "Mmax")
                                html = arr[k].getS("VerificaFls");
                            else if (_vars[i-1] == "Tmax")
                                html = arr[k].getS("VerificaT");
                            else
                                html = "";                            
                            x1 = xmin + m1 * scaY[i - 1];
                            x2 = xmin + m2 * scaY[i - 1];
                            yy1 = ymax + (y - hVert - yy) * 100;
                            yy2 = ymax + (y - hVert - (yy + hShift)) * 100;
                            cadView.addLine(x1, yy1, x2, yy2);
                            cadView.setTooltip(m2.ToString() + " " + html);
                            cadView.addLine(xmin, yy2, x2, yy2);
                        }
                        cadView.addText(xmin, Vertici[3].y + 0.5, hwT[i - 1], hCar);
                        cadView.addLine(xmin, Vertici[5].y, xmin, (y - hVert) * 100);
                        cadView.setColor(col);
                        // The label under a column shows its maximum divided by 10.
                        cadView.addText(xmin, Vertici[5].y - hCar, (maxY[i - 1] / 10).ToString("0.##"), hCar);
                        // The next diagram starts 150 to the right.
                        xmin = xmin + 150; // shift
                    }
                }
            }
            // diagrammi cad, qui disegna la tabella
            cadView.addText(500, -50, "COMBINAZIONE INVILUPPO", hCar);
            // Table columns: the key of the ratio, the key of the tooltip text, and the header.
            string[] keyfn = new string[] { "Kfls", "Kt", "Ktens", "Kfess" };
            string[] strk = new string[] { "VerificaFls", "VerificaT", "VerificaSigma", "VerificaFess" };
            string[] strhw1 = new string[] { "SLU-PF", "SLU-TAGLIO", "SLE-TENS", "SLE-FESS" };
            // Fixed scale from 0 to 3 for every column, 50 wide, so k = 1 sits at about 16.7.
            double max1 = 3;
            double[] min1 = new double[4];
            double[] mxx1 = new double[] { max1, max1, max1, max1 };
            double[] scaK = new double[] { 1, 1, 1, 1 };
            xmin = Vertici[6].x + 500;
            ymax = Vertici[1].y;
            double sq = 30;
            w = 50;
            for (int i = 1; i <= strhw1.Length; i++)
            {
                scaK[i - 1] = w / (mxx1[i - 1] - min1[i - 1]);
            }
            for (int i = 1; i <= strhw1.Length; i++)
            {
                x = xmin + (i - 1) * (w + sq);
                cadView.addRectangle(col, "VUOTO", x, ymax, w, HParam * 100, 0);
                cadView.addText(x, ymax + HParam * 100, strhw1[i - 1], hCar / 2);
                cadView.addText(x, ymax - hCar, min1[i - 1].ToString("0.##"), hCar / 3);
                cadView.addText(x - hCar / 3 + w, ymax - hCar, mxx1[i - 1].ToString("0.##"), hCar / 3);
                cadView.addText(x + scaK[i - 1] * (1 - min1[i - 1]), ymax - hCar, "1", hCar / 3);
                cadView.addLine(x + scaK[i - 1] * (1 - min1[i - 1]), ymax, x + scaK[i - 1] * (1 - min1[i - 1]), ymax + HParam * 100);
            }
            // Row height HParam/21 in metres, about 0.143 with HParam 3.0, i.e. 14.3 units. Bars
            // are placed downward from the top of the panel, starting with the second data row.
            double w3 = HParam / 21;
            
            for (int i = 2; i <= arr.Length; i++)
            {
                for (int v = 1; v <= strhw1.Length; v++)
                {
                    x = xmin + (v - 1) * (w + sq);
                    double xx1, xx2;
                    double z = arr[i - 1].getD(keyfn[v - 1]);
                    double w1 = z;
                    // A ratio of 0 or above 3 is drawn as 3, the end of the scale, while the
                    // tooltip still shows the stored value.
                    if (w1 == 0 || w1 > max1)
                        w1 = max1;
                    double zz = arr[i - 1].getD("z");
                    string html = arr[i - 1].getS(strk[v - 1]);
                    // As in the local view, the bar spans between 1 and the ratio.
                    if (w1>=1)
                    {
                        xx1 = scaK[v - 1] * 1;
                        xx2 = scaK[v - 1] * w1;
                    }
                    else
                    {
                        xx1 = scaK[v - 1] * w1;
                        xx2 = scaK[v - 1] * 1;
                    }
                    cadView.setTooltip(html + " z=" + zz.ToString("0.##") + " k=" + z.ToString("0.##"));
                    cadView.addRectangle(col, "SOLIDO", x + xx1, ymax + (HParam - (i - 1) * w3)*100, xx2 - xx1, w3 * 100, 0);
                }
            }
        }

        /// <summary>
        /// Global stability view: draws only the outline, then, with the Muro from checkCalcolo,
        /// two construction lines, the points from getStabilitàPoint, a radius line and the slices.
        /// Muro coordinates are in metres and are scaled by 100.
        /// </summary>
        public void drawVGlobale(zenlelixDrawMode mode, ViewOption options)
        {
            IEdsCADView cadView = mode.cadView();

            options.viewFondazione = false;
            options.viewTerreno = false;
            options.viewCarichi = false;
            options.viewRiempimento = true;
            options.viewMisure = false;

            drawSezione(mode, options);

            // checkCalcolo also loads the muro field read below; when it fails the view stops
            // after the outline.
            if (!checkCalcolo(options))
            {
                return;
            }

            cadView.setLink("");

            // With no slices, a note goes at 70% of HParam above vertex 3 and nothing else is
            // drawn.
            int nStr = muro.getStrisceCount();
            double yy = Vertici[3].y + HParam * 100 * 0.7;
            cadView.addText(100, yy + 30, "COMBINAZIONE INVILUPPO", hCar);
            if (nStr == 0)
            {
                cadView.addText(100, yy, "non sono presenti verifiche di stabilità globale", hCar);
                return ;
            }

            // Lines from vertex 4 to (hmx, hmy), and from the left side to (hvx, hvy) with that x
            // pushed out by 10%.
            cadView.addLine(Vertici[4].x, Vertici[4].y, muro.hmx * 100, muro.hmy * 100);
            // When vertex 1 is above vertex 2, the second line starts at vertex 2's x on vertex
            // 1's level, otherwise at vertex 1.
            if (Vertici[1].y > Vertici[2].y)
            {
                cadView.addLine(Vertici[2].x, Vertici[1].y, muro.hvx * 100 + 0.1 * muro.hvx * 100, muro.hvy * 100);
            }
            else
            {
                cadView.addLine(Vertici[1].x, Vertici[1].y, muro.hvx * 100 + 0.1 * muro.hvx * 100, muro.hvy * 100);
            }
            cadView.addText(muro.hmx * 100 / 2, muro.hmy * 100 + 10, "R=" + muro.R.ToString("0.##") + "m Eta=" + muro.getStabilitàEtaMin().ToString("0.##"), hCar);
            // Marks the 36 points from getStabilitàPoint as circles of radius 1.
            for (int i = 1; i <= 36; i++) // disegna cerchio
            { 
                point2D p1 = muro.getStabilitàPoint(i);
                cadView.addCircle(p1.x * 100, p1.y * 100, 1);
            }
            point2D p0 = muro.getStabilitàCenterPoint();
            point2D p2 = muro.getStabilitàExtremityPoint(1);
            cadView.addLine(p0.x * 100, p0.y * 100, p2.x * 100, p2.y * 100);

            // Each slice comes as 8 numbers: two side lines from indexes 0-3 and 4-7, and a bottom
            // line joining points (2, 3) and (6, 7).
            for (int i = 1; i <= nStr; i++)
            {
                double[] str = muro.getStrisciaCoords(i);
                cadView.addLine(str[0] * 100, str[1] * 100, str[2] * 100, str[3] * 100);
                cadView.addLine(str[4] * 100, str[5] * 100, str[6] * 100, str[7] * 100);
                cadView.addLine(str[2] * 100, str[3] * 100, str[6] * 100, str[7] * 100);
            }
        }

        /// <summary>
        /// Reinforcement view: needs the project, draws the bare outline, then each linked
        /// zenlelixFerroCA, its schedule at an offset chosen by Posizione, and the distribution
        /// circles when Drip and PassoRip are both positive.
        /// </summary>
        public void drawArmature(zenlelixDrawMode mode, ViewOption options)
        {
            progetto = (zenlelixProgettoMuroSostegno)component.getObject(3077, 1);
            if (Equals(progetto, null))
            {
                return; 
            }

            IEdsCADView cadView = mode.cadView();
            options.viewFondazione = false;
            options.viewTerreno = false;
            options.viewCarichi = false;
            options.viewRiempimento = false;
            options.viewMisure = false;

            drawSezione(mode, options);

            zenlelixObject[] arrFerri = component.getObjects(119, "Link", getLink());
            if (!Equals(arrFerri, null))
            {
                // Reset before the bars draw, so no value left by an earlier drawing carries over.
                zenlelixFerroCA._orgDistinta = null;
                foreach (zenlelixFerroCA ferro in arrFerri)
                {
                    ferro.draw(mode);
                }
                // One point object is reused for every bar; a Posizione matching none of the four
                // names keeps the origin set for the previous bar.
                point3D orgDistinta = new point3D(0, 0);
                foreach (zenlelixFerroCA ferro in arrFerri)
                {
                    
                    if (ferro.Posizione.Contains("ParamentoValle"))
                    {
                        orgDistinta.set(400, 0);
                    }
                    else if (ferro.Posizione.Contains("ParamentoMonte"))
                    {
                        orgDistinta.set(550, 0);
                    }
                    else if (ferro.Posizione.Contains("FondazioneSuperiore"))
                    {
                        orgDistinta.set(0, -100);
                    }
                    else if (ferro.Posizione.Contains("FondazioneInferiore"))
                    {
                        orgDistinta.set(0, -150);
                    }
                    ferro.drawDistinta(mode, orgDistinta);
                }

                // RIPARTITORI
                if (progetto.Drip > 0 && progetto.PassoRip > 0)
                {
                    foreach (zenlelixFerroCA ferro in arrFerri)
                    {
                        // Offsets of ±1 per position; yy is added to x and xx to y below.
                        double yy = 0, xx = 0;
                        if (ferro.Posizione.Contains("ParamentoValle"))
                        {
                            yy = 1;
                            xx = 1;
                        }
                        else if (ferro.Posizione.Contains("ParamentoMonte"))
                        {
                            yy = -1;
                            xx = 1;
                        }
                        else if (ferro.Posizione.Contains("FondazioneSuperiore"))
                        {
                            yy = 1;
                            xx = -1;
                        }
                        else if (ferro.Posizione.Contains("FondazioneInferiore"))
                        {
                            yy = 1;
                            xx = 1;
                        }

                        // Each entry gives a length ro and an angle teta in degrees; the circles
                        // start from the cover-shifted vertex that getGlobalCoords returns for
                        // this bar.
                        rpoint2D[] RO = ferro.getLen0();
                        point3D pt = getGlobalCoords(mode, ferro, new point3D(0, 0, 0));
                        if (!Equals(pt, null))
                        {
                            if (!Equals(RO, null))
                            {
                                for (int i = 1; i <= RO.Length; i++)
                                {
                                    // The quotient is assigned to an int, so PassoRip is an
                                    // integer type and the division truncates: ro 300 with
                                    // PassoRip 20 gives 16 circles at 0, 20, ..., 300, and ro 310
                                    // also gives 16.
                                    int n = ((int)RO[i-1].ro / progetto.PassoRip) + 1;
                                    double teta = RO[i - 1].teta * Math.PI / 180;
                                    for (int j = 1; j <= n; j++) 
                                    {
                                        // Circle radius is Drip/10, e.g. Drip 12 gives 1.2.
                                        cadView.addCircle( pt.x + yy + (j-1) * progetto.PassoRip * Math.Cos(teta), 
                                                           pt.y + xx + (j-1) * progetto.PassoRip * Math.Sin(teta), progetto.Drip / 10.0);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

    }
}
