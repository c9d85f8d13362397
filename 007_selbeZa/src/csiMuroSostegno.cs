/*
 * Models one retaining wall as an element whose geometry, soil and option values live under fixed
 * variable keys in metres and degrees; the Tipo value and the on/off switches decide which
 * properties are hidden and which commands exist. draw picks a plan or a section path, and each
 * section view first rebuilds the shared Vertici array in centimetres, which all later drawing
 * steps read. Verification views call checkCalcolo, which swaps the muro field for the calculated
 * wall held by csiProgettoMuroSostegno, while getMuro swaps in a new geometry-only Muro.
 * Calculation, load display and reinforcement display go to the project object; reports come from
 * template runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// La classe stabilisce l'interfaccia grafica e gestionale di un muro di sostegno
    /// </summary>
    public class csiMuroSostegno : csiElement
    {

        #region Categorie

        /// <summary>
        /// Category names used by the Category attributes on the properties below; the letter and
        /// number prefix is part of the displayed text.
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

        #endregion

        /// <summary>
        /// Rebuilt from scratch by createVerticiMuroAMensola (8 points) or
        /// createVerticiMuroAGravità (8 points, or 10 with Gradone) before each plan or section
        /// drawing; the drawing methods read fixed indices from it, so it holds values only after
        /// one of those builders has run.
        /// </summary>
        public point3D[] Vertici;    /*definizione muro classico a mensola [m] SdM.cm*/
        public point3D[] VerticiMensola;

        public point3D[] Marciapiede;

        /// <summary>
        /// Holds either a geometry-only Muro built by getMuro or, after checkCalcolo, the
        /// calculated wall taken from csiProgettoMuroSostegno.muri; drawVGlobale reads the
        /// calculated one, so checkCalcolo must run first.
        /// </summary>
        private Muro muro = null;
        /// <summary>
        /// Project object cached by getGlobalCoords, recalc, checkCalcolo and drawArmature; all of
        /// them reload it before use except recalc, which loads it only while it is still null.
        /// </summary>
        private csiProgettoMuroSostegno progetto = null;
        /// <summary>
        /// Parent terrain, looked up in init; getRif and getZo dereference it, so they need init to
        /// have run, which the single-argument constructor skips.
        /// </summary>
        private csiTerritorio territorio = null;

        public bool bCalculate = false;
        /// <summary>
        /// Text height in drawing units used by drawSezioneCarichi, drawVLocale, drawVStrutturale
        /// and drawVGlobale; drawPlanimetria and drawSezione declare their own local hCar with the
        /// same value.
        /// </summary>
        private double hCar = 20;
        /// <summary>
        /// Horizontal extents in centimetres of the valley-side ground (LSx) and the uphill ground
        /// (LDx) around the section; drawSezioneMuro and drawSezioneCarichi read these fields,
        /// while drawSezione uses locals with the same values.
        /// </summary>
        private double LSx = 300;
        private double LDx = 500;

        // class initializer
        public csiMuroSostegno(csiComponent component)
            : base(component)
        {
        }
        /// <summary>
        /// Builds and immediately initialises the wall; the constructor taking only the component
        /// skips init, leaving territorio null and the coordinates unloaded.
        /// </summary>
        public csiMuroSostegno(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Same as the two-argument form, but init runs only when bInit is true, so a caller can
        /// create the object without reading or writing stored coordinates.
        /// </summary>
        public csiMuroSostegno(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }
        /// <summary>
        /// Inizializzazione
        /// <summary>
        public override void init()
        {
            // Inizializzazione liste
            if (!csiTaskManager.test) _ListofTipo = new string[] { "c.a." };

            // The Territorio object fetched with key 1 becomes the parent used by getRif and
            // getZo.
            territorio = (csiTerritorio)component.getObject((int)csiTypes.Territorio, 1);

            // coordinate
            // Dati posizioni da file, se non trovati li inizializza
            coords = loadCoords(0);
            // Stored coordinates for draw mode 0 are kept only when at least two points exist;
            // otherwise a default base line from (0,0) to (1000,0) is saved so later loads find
            // it.
            if (coords == null || coords.Length < 2)
            {
                // in questo caso i nodi non ci sono
                // definisco le coordinate di default
                coords = new point3D[2];
                coords[0] = new point3D(0, 0);
                coords[1] = new point3D(1000, 0);
                saveCoords(0, coords);
            }

            //se non ci sono terreni nella lista inserisco uno di default
            _ListofTerreni = component.fillStringList(_ListofTerreni, (int)csiTypes.Terreno, "Nome", "Categoria", "Terreni",true);
        }
        /// <summary>
        /// Inserisce valori di default
        /// </summary>
        public override void setDefault()
        {
            // Base defaults are applied first, so the wall values written below win over any key
            // the base also sets.
            base.setDefault();

            // Unlike init, which keeps existing points, coordinates are reset and saved here
            // unconditionally.
            coords = new point3D[2];
            coords[0] = new point3D(0, 0, 0);
            coords[1] = new point3D(1000, 0, 0);
            saveCoords(0, coords);

            // Default section in metres; with all inclinations at 0, createVerticiMuroAMensola
            // turns these into the centimetre vertices (0,0), (0,50), (50,50), (50,350), (80,350),
            // (80,50), (180,50), (180,0).
            HParam = 3.0;

            HiValle = 0.5;
            HeValle = 0.5;

            HiMonte = 0.5;
            HeMonte = 0.5;

            LsParam = 0.3;
            LMonte = 1.0;
            LValle = 0.5;

            
        }


        /// <summary>
        /// verifica esistenza di un solo oggetto nel progetto
        /// </summary>
        public override bool isSingle()
        {
            // Returning true marks the wall as one per project; getCheck enforces the same limit
            // when a wall is inserted.
            return true;
        }

        #region Metodi astratti di csiObject

        public override string objectName()
        {
            return "MuroSostegno";
        }

        public override int csiType()
        {
            return (int)csiTypes.MuroSostegno;
        }

        public override int getIcon(int mode)
        {
            return 197;
        }

        public override string getName()
        {
            return Nome;
        }
        public override point3D getBasePoint()
        {
            // The first stored coordinate is the insertion point; init and setDefault both leave
            // at least two points, so index 0 exists once either has run.
            return coords[0];
        }

        public override int csiParent()
        {
            return (int)csiTypes.Territorio;
        }

        public override csiRifInfo getRif()
        {
            // Reference frames come from the parent territory, so both overloads need territorio
            // to have been set by init.
            return territorio.getChildRif();
        }
        public override csiRifInfo getRif(double x, double y)
        {
            return territorio.getChildRif(x, y);
        }

        public override object getDefaultClass(string tipo)
        {
            return "Muri esterni";
        }

        /// <summary>
        /// rappresentazione in forma stringa dell'oggetto in base alla modalita
        /// </summary>
        /// <param name="drawmode">modalita</param>
        /// <returns>rappresentazione in stringa</returns>
        public override string getTooltip(csiDrawMode drawmode)
        {
            return "Muro " + Nome;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            // Insertion is refused as soon as one wall of this type already exists; the check mode
            // does not change the outcome.
            if (component.getDataCount(csiType()) > 0) return csiCheck.getFalse("Impossibile inserire pi\xf9 di un muro in questa versione");
            else return csiCheck.getTrue();
        }
        /// <summary>
        /// Ritorna la lista delle viste disponibili
        /// </summary>
        /// <returns>Lista delle viste</returns>
        public override List<string> getViewMode(int drawmode)
        {
            // Only the CAD section view offers sub-views; the order of these names matches the
            // viewmode values 1 to 5 tested in draw.
            if (drawmode != (int)csiDrawModes.CADView) return null;
            List<string> list = new List<string>();
            list.Add("Sezione");
            list.Add("Armature");
            list.Add("Ver.Locale");
            list.Add("Ver.Strutturale");
            list.Add("Ver.Globale");
            return list;
        }
        /// <summary>
        /// Ritorna l'oggetto che rappresenta le opzioni da mostrare nel menu di finestra
        /// </summary>
        /// <returns>Oggetto</returns>
        public override object getViewOptionObject(IEdsView view)
        {
            // View type 1 gets a new ViewOption on each call, whose constructor also refills the
            // shared combination list; other view types get null.
            if (view.getTypeView() == 1)
                return new ViewOption(component, this);
            else
                return null;
        }
        /// <summary>
        /// Converte le coordinate dell'oggetto passato in coordinate globali
        /// </summary>            
        public override point3D getGlobalCoords(csiDrawMode mode, csiObject csiObj, point3D pt)
        {
            // A copy is returned so the caller's point is left unchanged; for the four known bar
            // positions its x and y are replaced outright by a shifted wall vertex, and only z
            // survives.
            point3D ptg = new point3D(pt.x, pt.y, pt.z);
                        
            // getMuro builds a new Muro from the current values on every call, so the vertices
            // read below follow the present geometry.
            progetto = getProgetto();
            muro = getMuro();

            // Concrete cover from the project; with no project it stays 0 and the bar points sit
            // exactly on the wall vertices.
            double Copr = 0;
            if (!object.ReferenceEquals(progetto, null)) Copr = progetto.Copr;

            // Only reinforcement bar objects are repositioned; any other object type gets its
            // point back with the same coordinates.
            if (csiObj.csiType() == (int)csiTypes.GeomFerroCA)
            {
                csiFerroCA FerroCA = (csiFerroCA)csiObj;

                // Each position takes one Muro vertex in centimetres and shifts it by the cover,
                // with signs that depend on the position; here both x and y grow, so a vertex at
                // (50,50) with Copr 4 gives (54,54).
                if (FerroCA.Posizione.Equals("ParamentoValle"))
                {
                    point2D vertice = muro.getVertice(100, uSdM.cm);
                    ptg.x = vertice.x + Copr;
                    ptg.y = vertice.y + Copr;
                }
                else if (FerroCA.Posizione.Equals("ParamentoMonte"))
                {
                    // Uphill face: the vertex moves left by the cover and up by it.
                    point2D vertice = muro.getVertice(101, uSdM.cm);
                    ptg.x = vertice.x - Copr;
                    ptg.y = vertice.y + Copr;
                }
                else if (FerroCA.Posizione.Equals("FondazioneSuperiore"))
                {
                    // Top of the foundation: the vertex moves right by the cover and down by it.
                    point2D vertice = muro.getVertice(2, uSdM.cm);
                    ptg.x = vertice.x + Copr;
                    ptg.y = vertice.y - Copr;
                }
                else if (FerroCA.Posizione.Equals("FondazioneInferiore"))
                {
                    // Bottom of the foundation: the vertex moves right and up by the cover, the
                    // same signs as the valley face but from a different vertex.
                    point2D vertice = muro.getVertice(1, uSdM.cm);
                    ptg.x = vertice.x + Copr;
                    ptg.y = vertice.y + Copr;
                }

               
            }

            return ptg;
           
        }
        /// <summary>
        /// ritorna la lista delle proprieta da nascondere
        /// </summary>
        public override string[] getHideProperties()
        {
            // Starts from the base class list and adds the position and style fields, which this
            // element does not edit through the grid.
            List<string> list = new List<string>(base.getHideProperties());
            list.AddRange(new string[] { "Piano", "X", "Y", "Z", "X2", "Y2",
            "rotZ","Tipologia","Stile"});

            // Outside test mode the buttress and tie switches themselves are hidden; their detail
            // fields are still hidden below whenever the switch is off.
            if (!csiTaskManager.test) list.AddRange(new string[] { "Contrafforti", "Tiranti" });


            // Each feature's detail fields appear only while its switch is on, so toggling a
            // switch changes the list returned here.
            if (!Pali) list.AddRange(new string[] { "DiamPali", "LungPali", "NumFilePali", "IntXPali", "IntYPali", "SfasamentoPali" });
            if (!DenteFondazione) list.AddRange(new string[] { "HDente", "BDente" });
            // With the step active the uphill face inclination is hidden, since the stepped layout
            // in createVerticiMuroAGravità does not read InclMParam.
            if (!Gradone) list.AddRange(new string[] { "HGradone", "SGradone" });
            else list.Add("InclMParam");
            if (!Contrafforti) list.AddRange(new string[] { "Stc", "Sbc", "Hc", "Ic", "Slc" });
            if (!Tiranti) list.AddRange(new string[] { "Xt", "Yt", "Alfat", "It", "Tirot" });

            // A gravity wall (Tipo containing "gravità") uses one slab thickness and hides the
            // inner and outer heights and the base slope; the other type hides HFondaz and the
            // step fields.
            if (Tipo.Contains("gravità"))
                list.AddRange(new string[] { "HiValle", "HiMonte", "HeMonte", "InclFond", "HeValle" });
            else
                list.AddRange(new string[] { "Gradone", "HGradone", "SGradone", "HFondaz" });

            return list.ToArray();
        }

        /// <summary>
        /// crea un nuovo disegno in mode CAD
        /// </summary>
        public override bool newGraphObject(csiNewObjectRequest req)
        {
            // The wall is created through a create command: a data row is added, filled with
            // defaults, and its Nome set to its ID before the command goes to the view.
            base.newGraphObject(req);

            csiActionCommand cmdAdd = new csiActionCommand();
            cmdAdd.cmd = 16; // Crea
            cmdAdd.target = req.view;
            // The object fetched with index 0 is the one that receives the new data row and the
            // defaults.
            cmdAdd.csiObj = component.getObject(csiType(), 0);
            cmdAdd.csiObj.createDataRow();
            cmdAdd.csiObj.setDefault();
            // Nome starts as the numeric ID, so a wall with ID 3 is named 3.
            cmdAdd.csiObj.setVar("Nome", cmdAdd.csiObj.getVarI("ID"));
            cmdAdd.ot_type = csiType();
            cmdAdd.component = component;
            // A non-null result from switchCommand makes this return false; a null result leads to
            // true.
            if (component.switchCommand(req.view, cmdAdd) != null)
                return false;
            return true;
           
        }

        /// <summary>
        /// Serve per creare i vertici del muro a mensola di monte
        /// </summary>
        public void createVerticiMuroAMensola()
        {
            // Vertices are computed in metres and degrees and scaled to centimetres at the end,
            // walking from the valley toe up the valley face, across the crown, down the uphill
            // side and out to the heel bottom.
            Vertici = new point3D[8];

            // V0 is the valley toe at the origin and V1 the top of the toe, HeValle above it.
            Vertici[0] = new point3D(0, 0, 0);
            Vertici[1] = new point3D(Vertici[0].x, HeValle, 0);
            // V2 is where the valley face meets the foundation: LValle along x and HiValle above
            // the base line y = -x·tan(InclFond); with InclFond 0 it is simply (LValle, HiValle).
            Vertici[2] = new point3D(LValle, HiValle - LValle * Math.Tan(InclFond *
            Math.PI / 180), 0);
            // V3 tops the valley face, HParam above V2 and shifted uphill by
            // HParam·tan(InclVParam); HParam 3 with InclVParam 5° shifts it by about 0.26 m.
            Vertici[3] = new point3D(LValle + HParam * Math.Tan(InclVParam * Math.PI / 180),
            HParam + Vertici[2].y, 0);
            // V4 is the other end of the crown, LsParam further along x at the same height.
            Vertici[4] = new point3D(Vertici[3].x + LsParam, Vertici[3].y, 0);
            // V5 starts as a placeholder; its x and y are filled in below once the heel height is
            // known.
            Vertici[5] = new point3D(0, 0, 0);

            double HsMonte, HbMonte;

            // With a sloped uphill face, V5 lies on that face where the vertical depth down to the
            // base line equals HiMonte; the search bracket spans the face between V4 and the base
            // line.
            if (InclMParam != 0)
            {
                bool ret = false;
                double x4y4;
                double x4y3;
                // Crossing the vertical x = V4.x with the base line y = -x·tan(InclFond) gives the
                // left end of the bracket, whose x is simply V4.x.
                ret = IntersecaRette(1, 0, -Vertici[4].x,
                Math.Tan(InclFond * Math.PI / 180), 1, 0,
                out x4y4, out x4y3);

                double x5y4;
                double x5y3;
                // This line passes through V4 with the face slope, x = V4.x + (V4.y −
                // y)·tan(InclMParam); crossing it with the base line gives x = (V4.x + V4.y·tan
                // m)/(1 − tan f·tan m), the right end of the bracket.
                ret = IntersecaRette(1, Math.Tan(InclMParam * Math.PI / 180),
                -(Vertici[4].x + Vertici[4].y * Math.Tan(InclMParam * Math.PI / 180)),
                Math.Tan(InclFond * Math.PI / 180), 1, 0,
                out x5y4, out x5y3);

                // Bisection on CalcolaD between the two ends; when HiMonte is not bracketed the
                // search returns 0, which sets V5.x to 0.
                Vertici[5].x = BisezioneVertice(x4y4, x5y4);

                // Vertical drop from V4 to V5 along the face: the horizontal run divided by
                // tan(InclMParam).
                HbMonte = (Vertici[5].x - Vertici[4].x) / Math.Tan(InclMParam *
                Math.PI / 180);
            }
            else
            {
                // Vertical uphill face: V5 sits straight below V4, and HbMonte is the drop from V4
                // to a point HiMonte above the base line, V4.y + x·tan(InclFond) − HiMonte; the
                // defaults give 3.5 + 0 − 0.5 = 3.0 m.
                Vertici[5].x = Vertici[4].x;
                HbMonte = Vertici[4].y + Vertici[5].x * Math.Tan(InclFond * Math.PI / 180)
                - HiMonte;
            }

            // V5 ends HbMonte below V4, which is HiMonte above the base line at its x; the
            // defaults give 3.5 − 3.0 = 0.5.
            Vertici[5].y = Vertici[4].y - HbMonte;
            // HsMonte sums the face lean, the crown width, the lean of the uphill face over
            // HbMonte and LMonte; the defaults give 0 + 0.3 + 0 + 1.0 = 1.3 m.
            HsMonte = HParam * Math.Tan(InclVParam * Math.PI / 180) + LsParam +
            HbMonte * Math.Tan(InclMParam * Math.PI / 180) + LMonte;

            // V6 tops the heel end, LMonte past V5, at HeMonte lowered by HsMonte·tan(InclFond);
            // the defaults give (1.8, 0.5).
            Vertici[6] = new
              point3D(Vertici[5].x + LMonte, Vertici[0].y + HeMonte - HsMonte *
              Math.Tan(InclFond * Math.PI / 180), 0);
            // V7 is the heel bottom directly below V6; the defaults give (1.8, 0), so the base is
            // 180 cm wide after scaling.
            Vertici[7] = new
            point3D(Vertici[6].x, Vertici[0].y - HsMonte * Math.Tan(InclFond *
            Math.PI / 180), 0);

            // portiamo da metri a cm
            foreach (point3D p in Vertici)
                if (p != null)
                {
                    // Scaling to centimetres happens in place on the new points; the null test
                    // skips any unset entry.
                    p.x *= 100.0;
                    p.y *= 100.0;
                }
        }

        /// <summary>
        /// Serve per creare i vertici del muro a gravità di monte
        /// </summary>
        public void createVerticiMuroAGravità()
        {
            // Gravity wall without step: the same outline as the cantilever builder, but the
            // foundation is a level slab of thickness HFondaz and the level line is y = 0.
            if (!Gradone)
            {
                Vertici = new point3D[8];

                Vertici[0] = new point3D(0, 0, 0);
                // V1 and V2 both sit at HFondaz, so the slab top is level from the toe to the
                // valley face.
                Vertici[1] = new point3D(Vertici[0].x, HFondaz, 0);
                Vertici[2] = new point3D(LValle, HFondaz, 0);
                Vertici[3] = new point3D(LValle + HParam * Math.Tan(InclVParam * Math.PI / 180),
                HParam + Vertici[2].y, 0);
                Vertici[4] = new point3D(Vertici[3].x + LsParam, Vertici[3].y, 0);
                Vertici[5] = new point3D(0, 0, 0);

                double HsMonte, HbMonte;

                if (InclMParam != 0)
                {
                    bool ret = false;
                    double x4y4;
                    double x4y3;
                    // Crossing x = V4.x with the level line y = 0 gives the left end of the
                    // bracket, V4.x.
                    ret = IntersecaRette(1, 0, -Vertici[4].x,
                    0, 1, 0,
                    out x4y4, out x4y3);

                    double x5y4;
                    double x5y3;
                    // Crossing the uphill face with y = 0 gives x = V4.x + V4.y·tan(InclMParam),
                    // the right end of the bracket.
                    ret = IntersecaRette(1, Math.Tan(InclMParam * Math.PI / 180),
                    -(Vertici[4].x + Vertici[4].y * Math.Tan(InclMParam * Math.PI / 180)),
                    0, 1, 0,
                    out x5y4, out x5y3);

                    Vertici[5].x = BisezioneVertice(x4y4, x5y4);

                    HbMonte = (Vertici[5].x - Vertici[4].x) / Math.Tan(InclMParam *
                    Math.PI / 180);
                }
                else
                {
                    Vertici[5].x = Vertici[4].x;
                    // Vertical uphill face: V5 lands on the slab top, so HbMonte is the face
                    // height from V4 down to HFondaz.
                    HbMonte = Vertici[4].y - HFondaz;
                }

                Vertici[5].y = Vertici[4].y - HbMonte;
                HsMonte = HParam * Math.Tan(InclVParam * Math.PI / 180) + LsParam +
                HbMonte * Math.Tan(InclMParam * Math.PI / 180) + LMonte;

                // V6 and V7 close the heel, LMonte past V5, on the slab top and on the ground
                // line.
                Vertici[6] = new
                  point3D(Vertici[5].x + LMonte, Vertici[0].y + HFondaz, 0);
                Vertici[7] = new point3D(Vertici[6].x, Vertici[0].y, 0);
            }

            else
            {
                // Stepped variant: ten vertices, with a step HGradone high and SGradone wide set
                // out on the uphill side below the crown.
                Vertici = new point3D[10];

                Vertici[0] = new point3D(0, 0, 0); 
                Vertici[1] = new point3D(Vertici[0].x, HFondaz, 0); 
                Vertici[2] = new point3D(LValle, HFondaz, 0); 
                Vertici[3] = new point3D(LValle + HParam * Math.Tan(InclVParam *
                Math.PI / 180), HParam + Vertici[2].y, 0);
                Vertici[4] = new point3D(Vertici[3].x + LsParam, Vertici[3].y, 0);
                // AltTot equals HParam, the face height between V2 and V3.
                double AltTot = Vertici[3].y - Vertici[2].y;
                // V5 drops below V4 by HParam − HGradone, so it sits HGradone above the slab top;
                // with HParam 3, HGradone 1 and HFondaz 0.5, V4.y is 3.5 and V5.y is 1.5.
                Vertici[5] =
                new point3D(Vertici[4].x,
                Vertici[4].y - (AltTot - HGradone), 0);
                // V6 steps out SGradone uphill and V7 drops HGradone back down to the slab top,
                // 1.5 − 1 = 0.5 in the same example.
                Vertici[6] = new point3D(Vertici[5].x + SGradone, Vertici[5].y);
                Vertici[7] = new point3D(Vertici[6].x, Vertici[6].y - HGradone);
                // V8 and V9 close the foundation at V4.x + LMonte, on the slab top and on the
                // ground line.
                Vertici[8] = new point3D(Vertici[4].x + LMonte, Vertici[0].y + HFondaz, 0);
                Vertici[9] = new point3D(Vertici[8].x, Vertici[0].y, 0);
            }

            // portiamo da metri a cm
            foreach (point3D p in Vertici)
                if (p != null)
                {
                    p.x *= 100.0;
                    p.y *= 100.0;
                }
        }
        /// <summary>
        /// Restituisce la quota del terreno in corrispondenza del punto passato come parametro
        /// </summary>
        /// <param name="x">Ascissa in coordinate globali</param>
        /// <param name="y">Ordinata in coordinate globali</param>
        /// <returns>Quota</returns>
        public double getZo(double x, double y)
        {
            return getZo();
        }
        /// <summary>
        /// Calcola la quota del profilo nel punto corrispondente all'inizio del muro
        /// </summary>
        /// <returns>Quota</returns>
        public double getZo()
        {
            // The ground elevation is read from the parent territory at the local origin (0,0) in
            // centimetres, so territorio must have been set by init.
            return territorio.getZ(0, 0, uSdM.cm, false);
        }
        /// <summary>
        /// Restituisce l'altezza dell'oggeto dal terreno in corrispondenza al punto passato come parametro
        /// </summary>
        /// <param name="x">Ascissa globale</param>
        /// <param name="y">Ordinata globale</param>
        /// <returns>Altezza in cm</returns>
        public double getH(double x, double y)
        {
            return 0;
        }
        /// <summary>
        /// Total height in metres, face height plus outer toe height; the defaults give 3.0 + 0.5 =
        /// 3.5, and the drawing code multiplies it by scale factors to place labels and load
        /// arrows.
        /// </summary>
        public double getHTot()
        {
            return HParam + HeValle;
        }
        /// <summary>
        /// Sum of heel and toe lengths in metres; the defaults give 1.0 + 0.5 = 1.5.
        /// </summary>
        public double getLargFondazione()
        {
            return LMonte + LValle ;
        }

        /// <summary>
        /// 1-based position of the given bar among the bars linked to this wall at the same
        /// Posizione, matched by ID; it is 0 when the list is null or the bar is not in it, and the
        /// third matching bar returns 3.
        /// </summary>
        public int getNumFerro(csiFerroCA ferro)
        {
            csiObject[] objList = component.getObjects((int)csiTypes.GeomFerroCA,
            "Link", getLink(), "Posizione", ferro.Posizione, false);
            if (!object.ReferenceEquals(objList, null))
                for (int i = 1; i <= objList.Length; i++)
                {
                    csiFerroCA f = (csiFerroCA)objList[i - 1];
                    if (f.ID == ferro.ID)
                        return i;
                }
            return 0;
        }


        public csiProgettoMuroSostegno getProgetto()
        {
            // The project object fetched with key 1; it is null when none exists, which callers
            // test before use.
            return (csiProgettoMuroSostegno)component.getObject((int)csiTypes.ProgettoMuroSostegno, 1);
        }
        /// <summary>
        /// Builds a new Muro on every call and overwrites the muro field: the wall type is fixed to
        /// 0, face and foundation values go in as metres and degrees, and CalcolaGeometria runs
        /// before the object is returned, so callers get computed vertices.
        /// </summary>
        public Muro getMuro()
        {
            muro = new Muro(true);
            muro.init(false);
            muro.setTipoMuro(0);
            muro.setGeometriaParamento(HParam, LsParam, InclVParam, InclMParam);
            muro.setGeometriaFondazione(HeValle, HiValle, LValle, HeMonte,
            HiMonte, LMonte, InclFond);
            
            muro.CalcolaGeometria();
            return muro;
        }
        /// <summary>
        /// Restituisce la lista dei comandi
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Starts from the base commands and adds this wall's entries keyed by title;
            // Dictionary.Add throws on a duplicate key, so every title must stay unique.
            Dictionary<string, csiActionCommand> commands = base.getCommands();

            // Vista geometrica
            csiActionCommand cmd = new csiActionCommand(component, this);
            // Section command that opens this object's CAD view.
            cmd.cmd = 5;
            cmd.ot_type = this.csiType();
            cmd.objID = ID;
            cmd.drawmode = (int)csiDrawModes.CADView;
            cmd.icon = 294;
            cmd.bDataEditView = true;
            cmd.title = "Sezione";
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            // Object-sent commands are numbered by the dictionary size at insertion, so each
            // number depends on the entries before it, including the optional Pali one;
            // ExecuteAction rebuilds this dictionary to turn an action number back into a title.
            cmd.cmd = commands.Count + 1;
            cmd.ot_type = this.csiType();
            cmd.objID = ID;
            cmd.icon = 147; //Carichi.loadN.ico            
            cmd.title = "Carichi";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            cmd.bRO = true;
            cmd.bDataTreeView = false;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 6;
            // Targets the project object with key 1 rather than this wall.
            cmd.ot_type = (int)csiTypes.ProgettoMuroSostegno;
            cmd.objID = 1;
            cmd.icon = 35; //Progetto.ico
            cmd.title = "Progetto";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            commands.Add(cmd.title, cmd);

            // The Pali entry exists only while Pali is on; turning it on shifts the numbers of
            // Calcola and of every later object-sent command by one.
            if (Pali)
            {
                cmd = new csiActionCommand(component, this);
                cmd.bSend2obj = true;
                cmd.cmd = commands.Count + 1;
                cmd.ot_type = this.csiType();
                cmd.objID = ID;
                cmd.icon = 200; // geomPalo.ico            
                cmd.title = "Pali";
                cmd.bDataEditView = true;
                cmd.bCADView = true;
                cmd.bDataTreeView = false;
                commands.Add(cmd.title, cmd);
            }

            // Calcola is routed to getProgetto().calculate() by ExecuteAction.
            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = commands.Count + 1;
            cmd.ot_type = this.csiType();
            cmd.objID = ID;
            cmd.icon = 1055; //Calcola.ico            
            cmd.title = "Calcola";
            cmd.bCADView = true;
            cmd.bDataTreeView = false;
            commands.Add(cmd.title, cmd);


            cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            // The summary entry lists the CombinazioneMuroSostegno objects.
            cmd.ot_type = (int)csiTypes.CombinazioneMuroSostegno;
            cmd.icon = 97;
            cmd.title = "Riepilogo verifiche";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            cmd.bDataTreeView = false;
            commands.Add(cmd.title, cmd);

            // Reinforcement and structural check entries are added only for the type whose name
            // lacks "gravità".
            if (!Tipo.Contains("gravità"))
            {
                cmd = new csiActionCommand(component, this);
                cmd.bSend2obj = true;
                cmd.cmd = commands.Count + 1;
                cmd.ot_type = this.csiType();
                cmd.objID = ID;
                cmd.icon = 1077; //ElencoFerri.ico            
                cmd.title = "Armature";
                cmd.bDataEditView = true;
                cmd.bCADView = true;
                cmd.bRO = true;
                cmd.bDataTreeView = false;
                commands.Add(cmd.title, cmd);


                cmd = new csiActionCommand(component, this);
                cmd.cmd = 1;
                cmd.ot_type = (int)csiTypes.VerificaParamento;
                cmd.icon = 233;
                cmd.title = "Verifiche paramento";
                cmd.bCADView = true;
                cmd.bDataTreeView = false;
                commands.Add(cmd.title, cmd);

                cmd = new csiActionCommand(component, this);
                cmd.cmd = 1;
                cmd.ot_type = (int)csiTypes.VerificaFondazioneMonte;
                cmd.icon = 101;
                cmd.title = "Verifiche fondazione monte";
                cmd.bCADView = true;
                cmd.bDataTreeView = false;
                commands.Add(cmd.title, cmd);

                cmd = new csiActionCommand(component, this);
                cmd.cmd = 1;
                cmd.ot_type = (int)csiTypes.VerificaFondazioneValle;
                cmd.icon = 101;
                cmd.title = "Verifiche fondazione valle";
                cmd.bCADView = true;
                cmd.bDataTreeView = false;
                commands.Add(cmd.title, cmd);
            }

            return commands;
        }
        /// <summary>
        /// Esegue un comando associato al muro
        /// </summary>
        /// <param name="sender">Oggetto chiamante</param>
        /// <param name="action">Azione da eseguire</param>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action's title is looked up in a freshly built command list, so the numbering
            // matches the one shown in the menu.
            string cmd = component.getCommandKey(getCommands(), action);

            // Recalc is tested on the raw action number before any title comparison, and param3
            // carries the changed property name to recalc.
            if (action == (int)csiMenuView.Recalc)
            {
                recalc(param3);
            }

            else if (cmd.Equals("Carichi"))
            {
                getProgetto().VisualizzaCarichi();
            }

            else if (cmd.Equals("Armature"))
            {
                getProgetto().VisualizzaArmature();
            }

            else if (cmd.Equals("Pali") && Pali)
            {
                // The title alone is not enough: the Pali switch must still be on when the action
                // arrives.
                csiActionCommand.ShowListEditor(
                component, sender, (int)csiTypes.Palo, "Pali", true);
            }

            else if (cmd.Equals("Calcola")) // Calcolo
            {
                // Calculation errors appear as a message with the exception text instead of
                // propagating to the caller.
                try
                {   
                    getProgetto().calculate();
                }
                catch (Exception er)
                {
                    csiActionCommand.ShowMessage(component, this, er.Message);
                }
            }

            
            // Every path returns false, whichever action ran.
            return false;
        }


        /// <summary>
        /// Proprieta tipo
        /// </summary>
        [Description("Tipo")]
        [DisplayName("Tipo")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Tipo
        {
            get
            {
                // The default handed over is the first entry of the shared type list; outside test
                // mode init narrows that list to the "c.a." entry only.
                return getCheckString("Tipo", _ListofTipo[0]);
            }
            set
            {
                setVar("Tipo", value);
            }
        }
        /// <summary>
        /// Proprieta Hp
        /// </summary>
        [Description("Altezza paramento")]
        [DisplayName("Altezza")]
        [Category(catParamento)]
        [Range("[0.5;10]")]
        [SdM(uSdM.m, uSdM.ft)]
        public double HParam
        {
            get
            {

                // Face height in metres within the grid range 0.5 to 10; it sets V3 in both vertex
                // builders and the column height of the verification views.
                return getVarD("HParam");
            }
            set
            {
                setVarRange("HParam", value);
            }
        }
        /// <summary>
        /// Proprieta LsParam
        /// </summary>
        [Description("Larghezza sommit\xe0 paramento")]
        [DisplayName("Larghezza sommit\xe0")]
        [Category(catParamento)]
        [Range("[0.1;1]")]
        [SdM(uSdM.m, uSdM.ft)]
        public double LsParam
        {
            get
            {
                return getVarD("LsParam");
            }
            set
            {
                setVarRange("LsParam", value);
            }
        }
        /// <summary>
        /// Proprieta inclinazione di monte
        /// </summary>
        [Description("Inclinazione di monte paramento [\xb0]")]
        [DisplayName("Inclinazione di monte")]
        [Category(catParamento)]
        [Range("[0;30]")]
        public double InclMParam
        {
            get
            {
                // Uphill face slope in degrees; 0 selects the vertical-face branch in the vertex
                // builders, any other value the bisection search.
                return getVarD("InclMParam");
            }
            set
            {
                setVarRange("InclMParam", value);
            }
        }
        /// <summary>
        /// Proprieta inclinazione di valle
        /// </summary>
        [Description("Inclinazione di valle paramento [\xb0]")]
        [DisplayName("Inclinazione di valle")]
        [Category(catParamento)]
        [Range("[0;30]")]
        public double InclVParam
        {
            get
            {
                return getVarD("InclVParam");
            }
            set
            {
                setVarRange("InclVParam", value);
            }
        }
        /// <summary>
        /// Proprieta altezza esterna di monte
        /// </summary>
        [Description("Altezza esterna di monte")]
        [DisplayName("Altezza esterna di monte")]
        [Category(catFondazione)]
        [Range("[0.1;1]")]
        [SdM(uSdM.m, uSdM.ft)]
        public double HeMonte
        {
            get
            {
                return getVarD("HeMonte");
            }
            set
            {
                setVarRange("HeMonte", value);
            }
        }
        /// <summary>
        /// Proprieta altezza interna di monte
        /// </summary>
        [Description("Altezza interna di monte")]
        [DisplayName("Altezza interna di monte")]
        [Category(catFondazione)]
        [Range("[0.1;1]")]
        [SdM(uSdM.m, uSdM.ft)]
        public double HiMonte
        {
            get
            {
                return getVarD("HiMonte");
            }
            set
            {
                setVarRange("HiMonte", value);
            }
        }
        /// <summary>
        /// Proprieta lunghezza di monte
        /// </summary>
        [Description("Lunghezza di monte")]
        [DisplayName("Lunghezza di monte")]
        [Category(catFondazione)]
        [Range("[0;5]")]
        [SdM(uSdM.m, uSdM.ft)]
        public double LMonte
        {
            get
            {
                return getVarD("LMonte");
            }
            set
            {
                setVarRange("LMonte", value);
            }
        }
        /// <summary>
        /// Proprieta altezza
        /// </summary>
        [Description("Altezza fondazione")]
        [DisplayName("Altezza fondazione")]
        [Category(catFondazione)]
        [Range("[0.1;1]")]
        [SdM(uSdM.m, uSdM.ft)]
        public double HFondaz
        {
            get
            {
                // Slab thickness read only by the gravity builder; the cantilever type hides it.
                return getVarD("HFondaz");
            }
            set
            {
                setVarRange("HFondaz", value);
            }
        }
        /// <summary>
        /// Proprieta altezza esterna di valle
        /// </summary>
        [Description("Altezza esterna di valle")]
        [DisplayName("Altezza esterna di valle")]
        [Category(catFondazione)]
        [Range("[0.1;1]")]
        [SdM(uSdM.m, uSdM.ft)]
        public double HeValle
        {
            get
            {
                return getVarD("HeValle");
            }
            set
            {
                setVarRange("HeValle", value);
            }
        }
        /// <summary>
        /// Proprieta altezza interna di valle
        /// </summary>
        [Description("Altezza interna di valle")]
        [DisplayName("Altezza interna di valle")]
        [Category(catFondazione)]
        [Range("[0.1;1]")]
        [SdM(uSdM.m, uSdM.ft)] 
        public double HiValle
        {
            get
            {
                return getVarD("HiValle");
            }
            set
            {
                setVarRange("HiValle", value);
            }
        }
        /// <summary>
        /// Proprieta lunghezza di valle
        /// </summary>
        [Description("Lunghezza di valle")]
        [DisplayName("Lunghezza di valle")]
        [Category(catFondazione)]
        [Range("[0;5]")]
        [SdM(uSdM.m, uSdM.ft)] 
        public double LValle
        {
            get
            {
                return getVarD("LValle");
            }
            set
            {
                setVarRange("LValle", value);
            }
        }
        /// <summary>
        /// Proprieta inclinazione
        /// </summary>
        [Description("Inclinazione del piano di fondazione [\xb0]")]
        [DisplayName("Inclinazione")]
        [Category(catFondazione)]
        [Range("[0;30]")]
        [SdM(uSdM.m, uSdM.ft)] 
        public double InclFond
        {
            get
            {
                // Base slope in degrees; the cantilever builder and CalcolaD use it as the line y
                // = -x·tan(InclFond) through the valley toe.
                return getVarD("InclFond");
            }
            set
            {
                setVarRange("InclFond", value);
            }
        }

        /// <summary>
        /// Proprieta Dente di fondazione
        /// </summary>
        [Description("Attiva/disattiva dente di fondazione")]
        [DisplayName("Dente di fondazione")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter))]
        [Refresh(true, false, false)]
        public bool DenteFondazione
        {
            get
            {
                // With the key on, drawSezioneMuro adds a notch below the heel end to the outline
                // and drawSezione changes the ground block outline.
                return getVarB("DenteFondazione");
            }
            set
            {
                setVar("DenteFondazione", value);
            }
        }
        /// <summary>
        /// Proprieta Contrafforti
        /// </summary>
        [Description("Attiva/disattiva Contrafforti")]
        [DisplayName("Contrafforti")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter))]
        [Refresh(true, false, false)]
        public bool Contrafforti
        {
            get
            {
                return getVarB("Contrafforti");
            }
            set
            {
                setVar("Contrafforti", value);
            }
        }
        /// <summary>
        /// Proprieta Tiranti
        /// </summary>
        [Description("Attiva/disattiva Tiranti")]
        [DisplayName("Tiranti")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter))]
        [Refresh(true, false, false)]
        public bool Tiranti
        {
            get
            {
                return getVarB("Tiranti");
            }
            set
            {
                setVar("Tiranti", value);
            }
        }

        /// <summary>
        /// Proprieta Altezza dente di fondazione
        /// </summary>
        [Description("Altezza dente di fondazione")]
        [DisplayName("Altezza")]
        [Category(catDente)]
        [Range("[0.1;1]")]
        [SdM(uSdM.m, uSdM.ft)]
        public double HDente
        {
            get
            {
                return getVarD("HDente");
            }
            set
            {
                setVarRange("HDente", value);
            }
        }
        /// <summary>
        /// Proprieta Larghezza dente di fondazione
        /// </summary>
        [Description("Larghezza dente di fondazione")]
        [DisplayName("Larghezza")]
        [Category(catDente)]
        [Range("[0.1;1]")]
        [SdM(uSdM.m, uSdM.ft)]
        public double BDente
        {
            get
            {
                return getVarD("BDente");
            }
            set
            {
                setVarRange("BDente", value);
            }
        }

        /// <summary>
        /// Proprieta fondazione su pali
        /// </summary>
        [Description("Fondazione su pali")]
        [DisplayName("Fondazione su pali")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter))]
        [Refresh(true, false, false)]
        public bool Pali
        {
            get
            {
                // Pile switch: it governs the Pali command, the pile detail properties and pile
                // drawing in plan and section.
                return getVarB("Pali");
            }
            set
            {
                setVar("Pali", value);
            }
        }

        /// <summary>
        /// Proprieta diametro dei pali
        /// </summary>
        [Description("Diametro dei pali")]
        [DisplayName("Diametro")]
        [Category(catPali)]
        [SdM(uSdM.m, uSdM.ft)]
        public double DiamPali
        {
            get
            {
                return getVarD("DiamPali");
            }
            set
            {
                setVar("DiamPali", value);
            }
        }
        /// <summary>
        /// Proprieta L dei pali
        /// </summary>
        [Description("Lunghezza dei pali")]
        [DisplayName("Lunghezza")]
        [Category(catPali)]
        [SdM(uSdM.m, uSdM.ft)]
        public double LungPali
        {
            get
            {
                return getVarD("LungPali");
            }
            set
            {
                setVar("LungPali", value);
            }
        }
        /// <summary>
        /// Proprieta Numero di file dei pali
        /// </summary>
        [Description("Numero di file")]
        [DisplayName("Numero di file")]
        [Category(catPali)]
        [SdM(uSdM.m, uSdM.ft)]
        public int NumFilePali
        {
            get
            {
                // Number of pile rows; drawPlanimetria stops early when a row would reach the base
                // width.
                return getVarI("NumFilePali");
            }
            set
            {
                setVar("NumFilePali", value);
            }
        }
        /// <summary>
        /// Proprieta interasse lungo X dei pali
        /// </summary>
        [Description("Interasse lungo X dei pali")]
        [DisplayName("Interasse lungo X")]
        [Category(catPali)]
        [SdM(uSdM.m, uSdM.ft)]
        public double IntXPali
        {
            get
            {
                return getVarD("IntXPali");
            }
            set
            {
                setVar("IntXPali", value);
            }
        }
        /// <summary>
        /// Proprieta interasse lungo Y dei pali
        /// </summary>
        [Description("Interasse lungo Y dei pali")]
        [DisplayName("Interasse lungo Y")]
        [Category(catPali)]
        [SdM(uSdM.m, uSdM.ft)]
        public double IntYPali
        {
            get
            {
                return getVarD("IntYPali");
            }
            set
            {
                setVar("IntYPali", value);
            }
        }
        /// <summary>
        /// Proprieta sfasamento delle file di pali
        /// </summary>
        [Description("Sfasamento file di pali: 0=pali allineati")]
        [DisplayName("Sfasamento")]
        [Category(catPali)]
        [SdM(uSdM.m, uSdM.ft)]
        public double SfasamentoPali
        {
            get
            {
                // Row offset in metres; any positive value also shifts even-numbered rows by half
                // a spacing in plan.
                return getVarD("SfasamentoPali");
            }
            set
            {
                setVar("SfasamentoPali", value);
            }
        }


        /// <summary>
        /// Proprieta terreno di monte
        /// </summary>
        [Description("Terreno di monte")]
        [DisplayName("Terreno di monte")]
        [Category(catTerreno)]
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string TerrenoMonte
        {
            get
            {
                // Name of a Sondaggio object; Falda and drawSezione look that object up by this
                // name, and find offers a pick list for it.
                return getVarS("TerrenoMonte");
            }
            set
            {
                setVar("TerrenoMonte", value);
            }
        }

        /// <summary>
        /// Proprieta inclinazione del piano di campagna
        /// </summary>
        [Description("Inclinazione del piano di campagna [\xb0]")]
        [DisplayName("Inclinazione")]
        [Category(catTerreno)]
        [Range("[0;30]")]
        public double InclPianoCampagna
        {
            get
            {
                // Ground slope in degrees behind the wall; section and load drawing raise points
                // by distance·tan of it.
                return getVarD("InclPianoCampagna");
            }
            set
            {
                setVarRange("InclPianoCampagna", value);
            }
        }
        /// <summary>
        /// Proprieta falda
        /// </summary>
        [Description("Caratteristiche della falda")]
        [Category(catTerreno)]
        public string Falda
        {
            get
            {
                // Built on each read: "Assente" unless a Sondaggio named after TerrenoMonte exists
                // and has groundwater, in which case its depth Zw is quoted; drawSezione compares
                // the result with "Assente".
                string Value = "Assente";
                csiSondaggio Sondaggio =
                (csiSondaggio)component.getObject((int)csiTypes.Sondaggio,
                "Nome", TerrenoMonte);

                if (!object.ReferenceEquals(Sondaggio, null))
                    if (Sondaggio.Falda)
                        Value = "Falda a profondit\xe0 " + Sondaggio.Zw.ToString() + " metri";

                // The built text goes through setVarS on every read, and whatever that call
                // returns is the property value.
                return setVarS("Falda", Value);
            }
        }
        /// <summary>
        /// Proprieta Gradone
        /// </summary>
        [Description("Attiva/disattiva gradone")]
        [DisplayName("Gradone")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter))]
        [Refresh(true, false, false)]
        public bool Gradone
        {
            get
            {
                // Step switch for the gravity type; when on, createVerticiMuroAGravità builds the
                // ten-vertex layout.
                return getVarB("Gradone");
            }
            set
            {
                setVar("Gradone", value);
            }
        }
        /// <summary>
        /// Proprieta Altezza gradone
        /// </summary>
        [Description("Altezza gradone")]
        [DisplayName("Altezza")]
        [Category(catGradone)]
        [Range("[0.1;4]")]
        [SdM(uSdM.m, uSdM.ft)]
        public double HGradone
        {
            get
            {
                // Step height in metres, range 0.1 to 4; V5 sits this far above the slab top.
                return getVarD("HGradone");
            }
            set
            {
                setVarRange("HGradone", value);             }
        }
        /// <summary>
        /// Proprieta Spessore gradone interno
        /// </summary>
        [Description("Spessore del gradone")]
        [DisplayName("Spessore")]
        [Category(catGradone)]
        [Range("[0.1;1]")]
        [SdM(uSdM.m, uSdM.ft)]
        public double SGradone
        {
            get
            {
                return getVarD("SGradone");
            }
            set
            {
                setVarRange("SGradone", value);
            }
        }
        /// <summary>
        /// Proprieta spessore testa dei contrafforti
        /// </summary>
        [Description("Spessore testa dei contrafforti")]
        [DisplayName("Spessore testa")]
        [Category(catContrafforti)]
        [SdM(uSdM.m, uSdM.ft)]
        public double Stc
        {
            get
            {
                // Buttress top thickness in metres; drawSezioneMuro multiplies it by 100 and draws
                // it from V5.
                return getVarD("Stc");
            }
            set
            {
                setVarRange("Stc", value);
            }
        }
        /// <summary>
        /// Proprieta spessore base dei contrafforti
        /// </summary>
        [Description("Spessore base dei contrafforti")]
        [DisplayName("Spessore base")]
        [Category(catContrafforti)]
        [SdM(uSdM.m, uSdM.ft)]
        public double Sbc
        {
            get
            {
                return getVarD("Sbc");
            }
            set
            {
                setVarRange("Sbc", value);
            }
        }
        /// <summary>
        /// Proprieta altezza dei contrafforti
        /// </summary>
        [Description("Altezza dei contrafforti")]
        [DisplayName("Altezza")]
        [Category(catContrafforti)]
        [SdM(uSdM.m, uSdM.ft)]
        public double Hc
        {
            get
            {
                return getVarD("Hc");
            }
            set
            {
                setVarRange("Hc", value);
            }
        }
        /// <summary>
        /// Proprieta interasse dei contrafforti
        /// </summary>
        [Description("Interasse dei contrafforti")]
        [DisplayName("Interasse")]
        [Category(catContrafforti)]
        [SdM(uSdM.m, uSdM.ft)]
        public double Ic
        {
            get
            {
                return getVarD("Ic");
            }
            set
            {
                setVarRange("Ic", value);
            }
        }
        /// <summary>
        /// Proprieta spessore longitudinale dei contrafforti
        /// </summary>
        [Description("Spessore longitudinale dei contrafforti")]
        [DisplayName("Spessore longitudinale")]
        [Category(catContrafforti)]
        [SdM(uSdM.m, uSdM.ft)]
        public double Slc
        {
            get
            {
                return getVarD("Slc");
            }
            set
            {
                setVarRange("Slc", value);
            }
        }
        /// <summary>
        /// Proprieta ascissa della fila di tiranti
        /// </summary>
        [Description("Ascissa della fila di tiranti")]
        [DisplayName("X")]
        [Category(catTiranti)]
        [SdM(uSdM.m, uSdM.ft)]
        public double Xt
        {
            get
            {
                // Tie anchor coordinates in metres, drawn at (Xt·100, Yt·100) in the section.
                return getVarD("Xt");
            }
            set
            {
                setVarRange("Xt", value);
            }
        }

        /// <summary>
        /// Proprieta ordinata della fila di tiranti
        /// </summary>
        [Description("Ordinata della fila di tiranti")]
        [DisplayName("Y")]
        [Category(catTiranti)]
        [SdM(uSdM.m, uSdM.ft)]
        public double Yt
        {
            get
            {
                return getVarD("Yt");
            }
            set
            {
                setVarRange("Yt", value);
            }
        }
        /// <summary>
        /// Proprieta inclinazione della fila di tiranti
        /// </summary>
        [Description("Inclinazione della fila di tiranti")]
        [DisplayName("Inclinazione")]
        [Category(catTiranti)]
        [SdM(uSdM.gradoc, uSdM.gradoc)]
        public double Alfat
        {
            get
            {
                // Tie inclination in degrees; the drawn tie falls 500·sin(Alfat) over a 500 cm
                // run.
                return getVarD("Alfat");
            }
            set
            {
                setVarRange("Alfat", value);
            }
        }
        /// <summary>
        /// Proprieta interasse della fila di tiranti
        /// </summary>
        [Description("Interasse della fila di tiranti")]
        [DisplayName("Interasse")]
        [Category(catTiranti)]
        [SdM(uSdM.m, uSdM.ft)]
        public double It
        {
            get
            {
                return getVarD("It");
            }
            set
            {
                setVarRange("It", value);
            }
        }
        /// <summary>
        /// Proprieta tiro iniziale della fila di tiranti
        /// </summary>
        [Description("Tiro iniziale della fila di tiranti")]
        [DisplayName("Tiro")]
        [Category(catTiranti)]
        [SdM(uSdM.kN, uSdM.kN)]
        public double Tirot
        {
            get
            {
                return getVarD("Tirot");
            }
            set
            {
                setVarRange("Tirot", value);
            }
        }

        /// <summary>
        /// Definizione dell'oggetto stringa personalizzato
        /// </summary>       
        class objStringConverter : StringConverter
        {
            /// <summary>
            /// Both overrides return true, giving the Tipo and soil properties a closed drop-down
            /// from which only list entries can be chosen.
            /// </summary>
            public override bool
            GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool
            GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override TypeConverter.StandardValuesCollection
            GetStandardValues(ITypeDescriptorContext context)
            {
                // Lists are chosen by property name; TerrenoValle shares the soil list with
                // TerrenoMonte, and any other name gets null.
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipo);
                else if (context.PropertyDescriptor.Name.Equals("TerrenoMonte"))
                    return new TypeConverter.StandardValuesCollection(_ListofTerreni);
                else if (context.PropertyDescriptor.Name.Equals("TerrenoValle"))
                    return new TypeConverter.StandardValuesCollection(_ListofTerreni);
                else
                    return null;
            }
        }
        /// <summary>
        /// Static, so all wall instances and the converter share it; init replaces it with a
        /// one-entry list outside test mode.
        /// </summary>
        public static string[] _ListofTipo = new string[] { "c.a.", "a gravità" };
        public static string[] _ListofFormula = new string[] { 
        "Gauckler-Strickler", "Manning-Strickler", "Chezy-Bazin", "Chezy-Kutter" };
        /// <summary>
        /// Filled by init through component.fillStringList; it stays null until the first init.
        /// </summary>
        public static string[] _ListofTerreni = null;

        #endregion
        #region funzioni di calcolo
        /// <summary>
        /// Solves a1·x + b1·y + c1 = 0 and a2·x + b2·y + c2 = 0 by Cramer's rule.
        /// </summary>
        private bool IntersecaRette(double a1, double b1, double c1, double a2, double b2, double c2, out double x, out double y)
        {
            // Outputs are zeroed first, so parallel lines leave (0,0).
            x = y = 0;

            double det = a1 * b2 - a2 * b1;
            // A zero determinant means parallel or coincident lines; false is returned with (0,0).
            if (det == 0) return false;
            // With x − 2 = 0 and y − 3 = 0 the determinant is 1, x = (2·1 − 0)/1 = 2 and y = (3·1
            // − 0)/1 = 3.
            x = (-c1 * b2 - b1 * -c2) / det;
            y = (-c2 * a1 - -c1 * a2) / det;

            return true;
        }
        /// <summary>
        /// Vertical depth at abscissa x from the sloped uphill face down to the base line y =
        /// −x·tan(InclFond); it reads Vertici[4] in metres, so it holds only while a vertex builder
        /// runs, before the scaling to centimetres.
        /// </summary>
        private double CalcolaD(double x)
        {
            double xx1, yy1, xx2, yy2, d;

            double a1 = 1;
            double b1 = 0;
            double c1 = -x;

            double a2 = 1;
            // Face line through V4 with the uphill slope, in the same form as in the vertex
            // builders.
            double b2 = Math.Tan(InclMParam * Math.PI / 180);
            double c2 = -(Vertici[4].x + Vertici[4].y * Math.Tan(InclMParam * Math.PI / 180));

            // Base line y = −x·tan(InclFond), written as tan·x + y = 0.
            double a3 = Math.Tan(InclFond * Math.PI / 180);
            double b3 = 1;
            double c3 = 0;

            // The vertical line and the face are parallel when InclMParam is 0, and the result is
            // then 0; the builders call this only with a non-zero slope.
            if (!IntersecaRette(a1, b1, c1, a2, b2, c2, out xx1, out yy1))
                return 0;

            if (!IntersecaRette(a1, b1, c1, a3, b3, c3, out xx2, out yy2))
                return 0;
            
            // Both points share the abscissa x, so the distance reduces to |yy1 − yy2|; a face
            // point at y 3.0 and a base point at y −0.1 give 3.1.
            d = Math.Sqrt(Math.Pow(xx1 - xx2, 2) + Math.Pow(yy1 - yy2, 2));

            return d;
        }

        /// <summary>
        /// Bisection for the x where CalcolaD(x) equals HiMonte between x1 and x2; it returns 0
        /// when the two ends do not lie on opposite sides of the target.
        /// </summary>
        private double BisezioneVertice(double x1, double x2)
        {
            double f1;
            double f2;
            double x;
            double e;
            double errperc;
            double fx;
            double fx1;
            double prodf;

            // At most 201 passes (i from 0 to 200); the loop stops earlier once the midpoint moves
            // by less than 0.001 percent of its value.
            int iteramax = 200;
            double toll = 0.001;
            double d = HiMonte;

            // f1 and f2 are signed misfits at the bracket ends; opposite signs mean the depth
            // crosses HiMonte between them.
            f1 = CalcolaD(x1) - d;
            f2 = CalcolaD(x2) - d;
            if (f1 * f2 < 0)
            {
                double x1b = x1;
                double x2b = x2;
                double x0 = (x1b + x2b) / 2;

                // Each pass halves the bracket [x1b, x2b], keeping the half where the sign change
                // lies.
                for (int i = 0; i <= iteramax; i++)
                {
                    f1 = CalcolaD(x1b) - d;
                    fx = CalcolaD(x0) - d;
                    prodf = f1 * fx;
                    // An exact hit leaves the bracket as it is and ends the search.
                    if (prodf == 0)
                    {
                        break;
                    }
                    else if (prodf < 0)
                        x2b = x0;
                    else if (prodf > 0)
                        x1b = x0;
                    // fx1 holds the new midpoint abscissa; a midpoint of exactly 0 ends the loop
                    // so the division below never divides by it.
                    fx1 = (x1b + x2b) / 2;
                    if (fx1 == 0)
                    {
                        break;
                    }
                    // Relative move of the midpoint in percent; going from 1.2000 to 1.20001 is
                    // about 0.0008 %, under the 0.001 tolerance.
                    errperc = Math.Abs((fx1 - x0) / fx1) * 100;
                    if (errperc < toll)
                    {
                        break;
                    }

                    x0 = fx1;
                }

                // The result is the centre of the last bracket.
                return (x1b + x2b) / 2;
            }
            else
                return 0;
        }
        #endregion

        /// <summary>
        /// Only changes of foundation values or face inclinations make the project refresh its
        /// reinforcement; HParam, LsParam and all other names are ignored, and the result is always
        /// false.
        /// </summary>
        public override bool recalc(string name)
        {
            if (name.Equals("InclFond") || name.Equals("LValle") || name.Equals("LMonte") ||
            name.Equals("HiValle") || name.Equals("HeValle") || name.Equals("HiMonte") ||
            name.Equals("HeMonte") || name.Equals("InclVParam") ||
            name.Equals("InclMParam"))
            {
                // The project is loaded lazily and kept in the field; if none exists nothing
                // happens.
                if (object.ReferenceEquals(progetto, null))
                    progetto = getProgetto();
                if (!object.ReferenceEquals(progetto, null))
                    progetto.updateArmature();
            }
            return false;
        }

        #region classe ViewOption

        /// <summary>
        /// Per-view display settings for the section views; draw reads it from
        /// mode.viewObjectOptions, and the view methods overwrite its view flags before drawing.
        /// </summary>
        public class ViewOption
        {
            // Opzioni vista
            public bool viewFondazione = true;
            /// <summary>
            /// Plain flags read by drawSezione and drawSezioneMuro; draw and each verification or
            /// reinforcement view set them again before drawing.
            /// </summary>
            public bool viewTerreno = true;
            public bool viewCarichi = true;            
            public bool viewMisure = true;

            private csiComponent component = null;
            private csiMuroSostegno muro = null;

            public ViewOption(csiComponent component,
                    csiMuroSostegno muro)
            {
                this.component = component;
                this.muro = muro;

                // Starts on the section view with every diagram on; viewRiempimento stays false
                // until the Sezione viewmode sets it.
                Vista = "Sezione";

                Inviluppo = true;
                DiagrammaPressioni = true;
                DiagrammaMomenti = true;
                DiagrammaTagli = true;
                // Refills the static combination list, shared by all options objects, each time
                // one is created.
                _ListofCombinazioni = component.fillStringList(
                _ListofCombinazioni, (int)csiTypes.CombinazioneMuroSostegno, "Nome", false);
            }

            /// <summary>
            /// Name of the sub-view; draw sets it from viewmode 1 to 5 and then compares it with
            /// the five view names to pick the drawing method.
            /// </summary>
            [Description("Vista della sezione")]
            [Category("W) Visualizzazione")]
            [TypeConverter(typeof(objStringConverter))]
            public string Vista
            {
                get;
                set;
            }
            public static string[] _ListofViste =
            new string[] { "Sezione", "Armature", "Ver.Locale",
            "Ver.Strutturale", "Ver.Globale" };

            [Description("Visualizza diagramma pressioni")]
            [Category("W) Visualizzazione")]
            [TypeConverter(typeof(edsBooleanConverter))]
            public bool DiagrammaPressioni
            {
                get;
                set;
            }

            [Description("Visualizza diagramma momenti")]
            [Category("W) Visualizzazione")]
            [TypeConverter(typeof(edsBooleanConverter))]
            public bool DiagrammaMomenti
            {
                get;
                set;
            }

            [Description("Visualizza diagramma tagli")]
            [Category("W) Visualizzazione")]
            [TypeConverter(typeof(edsBooleanConverter))]
            public bool DiagrammaTagli
            {
                get;
                set;
            }

            [Description("Visualizza inviluppo")]
            [Category("W) Visualizzazione")]
            [TypeConverter(typeof(edsBooleanConverter))]            
            public bool Inviluppo
            {
                get;
                set;
            }
            [Description("Combinazione")]
            [Category("D) Calcolo")]
            [TypeConverter(typeof(objStringConverter))]
            public string Combinazione
            {
                get;
                set;
            }
            public static string[] _ListofCombinazioni = null;

            /// <summary>
            /// Chooses whether drawSezioneMuro draws the outline filled (SOLIDO) or empty (VUOTO).
            /// </summary>
            [Description("Visualizza il riempimento del muro")]
            [Category("W) Visualizzazione")]            
            public bool viewRiempimento
            {
                get;
                set;
            }

            /// <summary>
            /// Definizione dell'oggetto stringa personalizzato
            /// </summary>       
            class objStringConverter : StringConverter
            {
                public override bool
                GetStandardValuesSupported(ITypeDescriptorContext context)
                {
                    return true;
                }

                public override bool
                GetStandardValuesExclusive(ITypeDescriptorContext context)
                {
                    return true;
                }

                public override TypeConverter.StandardValuesCollection
                GetStandardValues(ITypeDescriptorContext context)
                {
                    // Only Combinazione gets a list here; any other property using this converter
                    // gets null.
                    if (context.PropertyDescriptor.Name.Equals("Combinazione"))
                        return new TypeConverter.StandardValuesCollection(_ListofCombinazioni);
                    else
                        return null;
                }
            }
        }

        #endregion

        #region Metodi base di oggetto

        /// <summary>
        /// Succeeds only when a calculated wall named Nome exists in csiProgettoMuroSostegno.muri
        /// and a project object exists; each failure shows a message and returns false, while
        /// success leaves the calculated wall in muro and selects the envelope combination.
        /// </summary>
        public bool checkCalcolo(ViewOption options)
        {
            // Cleared first; TryGetValue also sets the out value to null on a miss, so a failed
            // check never leaves an older wall in the field.
            muro = null;
            if(!csiProgettoMuroSostegno.muri.TryGetValue(Nome, out muro))
            {
                csiActionCommand.ShowMessage(component, this, "Calcolo non effettuato");
                return false;
            }

            progetto = (csiProgettoMuroSostegno)component.getObject(
            (int)csiTypes.ProgettoMuroSostegno, 1);
            if (object.ReferenceEquals(progetto, null))
            {
                csiActionCommand.ShowMessage(component, this, "Progetto non presente");
                return false;
            }

            // combinazione di agente sul muro
            csiProgettoMuroSostegno.selectCombinazione(component, Nome, "Inviluppo");

            return true;
        }
        #endregion

        #region comandi

        /// <summary>
        /// The base search runs first; any answer that differs from the incoming value came from
        /// the base and is returned as it is.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            string result = base.find(sender, varname, value);
            if (!result.Equals(value)) return result;

            else if (varname.Equals("TerrenoMonte") ||
              varname.Equals("TerrenoFond"))
            {
                // Soil fields are picked from the Sondaggio list; cancelling yields an empty
                // string rather than the old value.
                csiSondaggio sondaggio =
                (csiSondaggio)csiActionCommand.SelectByListEditor(component, this,
                "Seleziona da lista", (int)csiTypes.Sondaggio, "", true);
                if (!object.ReferenceEquals(sondaggio, null))
                    return sondaggio.Nome;
                return "";
            }

            else if (varname.Equals("tipoQ"))
            {
                // tipoQ picks a CondizioneCarico by name in the same way.
                csiCondizioneCarico nome =
                (csiCondizioneCarico)csiActionCommand.SelectByListEditor(component, this,
                "Seleziona da lista", (int)csiTypes.CondizioneCarico, "", true);
                if (!object.ReferenceEquals(nome, null))
                    return nome.Nome;
                return "";
            }            
            // Names not handled here keep their value.
            return value;
        }

        #endregion

        #region comandi di stampa


        /// <summary>
        /// The template path is the output folder, then the model extension without its first
        /// character, then object.Template.&lt;index&gt;.docx, so index 2 ends in
        /// object.Template.2.docx; only indices 1 and 2 print anything, and the method always
        /// returns an empty string.
        /// </summary>
        public override string printDocument(int index, string title, int mode)
        {
            csiActionCommand cmd = new csiActionCommand(component, this);

            string path = component.getOutputPath();
            string templatePath = (path + component.getModelExt().Substring(1) + "\\" +
                                "object.Template." + index.ToString() + ".docx");

            switch (index)
            {
                case 1:
                    cmd.PrintProcess(title, new csiPrintDocument.printDocDelegate(printRelazioneCalcolo),
                                     templatePath, mode);
                    break;
                case 2:
                    // Type usage is refreshed before the materials report, so its tables follow
                    // the current model.
                    component.UpdateUtilizzoTipologie();
                    cmd.PrintProcess(title, new csiPrintDocument.printDocDelegate(printRelazioneMateriali),
                                     templatePath, mode);
                    break;
            }
            return "";
        }
        /// <summary>
        /// Mode 0 selects the view format (default pdf), any other mode the edit format (default
        /// docx); the report name joins two parts of the active file name with ".Relazione di
        /// calcolo." and the chosen extension.
        /// </summary>
        public string printRelazioneCalcolo(string template, int mode)
        {
            // Creo il tipografo
            csiPrintDocument pd = new csiPrintDocument(component, objectName(), 1);

            // Definisce il tipo di documento in uscita
            if (mode == 0)
                pd.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else
                pd.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

            // Creo il nome del file                        
            string prtName = component.getActiveFileName(3) +
                             component.getActiveFileName(2) + ".Relazione di calcolo." +
                             pd.formatExt;

            // The template opens into the muro subfolder of the output path; on success
            // conditional blocks, block expansion, table expansion and text conversion run in that
            // order while progress goes from 30 to 100.
            if (pd.open(template, component.getOutputPath() + "muro\\"))
            {
                pd.setProcess(30);
                pd.testConditionalBlocks();

                pd.setProcess(50);
                pd.expandBlocks();

                pd.setProcess(60);
                pd.expandTables(true);

                pd.setProcess(80);
                pd.convertText();
                pd.trim();
                pd.setProcess(100);

                pd.close();
                try
                {
                    // Copy with overwrite followed by delete acts as a move that replaces any
                    // earlier report of the same name; if either step throws, the temporary output
                    // path is returned instead.
                    System.IO.File.Copy(pd.getOutput(), prtName, true);
                    System.IO.File.Delete(pd.getOutput());
                    return prtName;
                }
                catch
                {
                    return pd.getOutput();
                }
            }
            else
            {
                // Progress is forced to 100 so the progress display ends even on failure, and the
                // empty name tells the caller nothing was produced.
                component.printProcessLabel = "Impossibile creare il documento";
                component.printProcess = 100;
                return "";
            }
        }
        /// <summary>
        /// Materials report: the same step order as the calculation report, but the output path
        /// from csiPrintDocument is returned directly with no rename.
        /// </summary>
        public string printRelazioneMateriali(string template, int mode)
        {
            // Creo il tipografo
            csiPrintDocument pd = new csiPrintDocument(component, "ImpiantoScaricoAcqueMeteoriche", 1);

            // Definisce il tipo di documento in uscita
            if (mode == 0)
                pd.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else
                pd.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

            // Apre il template
            pd.open(template);

            pd.setProcess(30);
            pd.testConditionalBlocks();

            pd.setProcess(50);
            pd.expandBlocks();

            pd.setProcess(60);
            pd.expandTables(true);

            pd.setProcess(80);
            pd.convertText();
            pd.trim();
            pd.setProcess(100);

            // Chiude il template e libera la memoria
            pd.close();

            // Riporta il nome del file di uscita
            return pd.getOutput();
        }
        #endregion

        #region funzioni di disegno


        /// <summary>
        /// Procedura per disegnare il muro
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            // Coordinates are reloaded for the current draw mode; with none stored nothing is
            // drawn.
            coords = loadCoords(mode.drawmode);

            if (coords == null) return;

            csiObject drawObject = component.getDrawObject(mode.view);
            // Drawing goes to this object's own layer, and the previous layer is restored at the
            // end so later objects draw on it.
            mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            String oldLayer = mode.view.changeLayer(getLayerName(mode));

            // Disegna in pianta
            if (mode.drawmode == (int)csiDrawModes.CADPlanarView)
            {
                drawPlanimetria(mode);
            }
            // In sezione
            else if (mode.drawmode == (int)csiDrawModes.CADView)
            { // Mostra vista specifica
                // Section views draw only when children are shown; otherwise this mode draws
                // nothing besides the layer.
                if (mode.bShowChildreen)
                {
                    ViewOption options = (ViewOption)mode.viewObjectOptions;

                    // viewmode 1 to 5 forces Vista, and Sezione also turns every display flag on;
                    // other viewmode values keep the Vista chosen in the options.
                    if (mode.viewmode == 1) // Sezione
                    {
                        options.Vista = "Sezione";                        
                        options.viewFondazione = true;
                        options.viewTerreno = true;
                        options.viewCarichi = true;
                        options.viewRiempimento = true;                        
                        options.viewMisure = true;
                    }
                    else if (mode.viewmode == 2) options.Vista = "Armature";
                    else if (mode.viewmode == 3) options.Vista = "Ver.Locale";
                    else if (mode.viewmode == 4) options.Vista = "Ver.Strutturale";
                    else if (mode.viewmode == 5) options.Vista = "Ver.Globale";

                    // These are separate tests, but Vista holds one name, so at most one view
                    // draws.
                    if (options.Vista.Equals("Sezione")) drawSezione(mode, options);
                    if (options.Vista.Equals("Armature")) drawArmature(mode, options);
                    if (options.Vista.Equals("Ver.Locale")) drawVLocale(mode, options);
                    if (options.Vista.Equals("Ver.Strutturale")) drawVStrutturale(mode, options);
                    if (options.Vista.Equals("Ver.Globale")) drawVGlobale(mode, options);
                }
            }

            mode.view.changeLayer(oldLayer);

        }
        /// <summary>
        /// Plan view: a rectangle ML long (wall length from getLunghezza) by L deep (base width in
        /// cm), a hatched strip for the crown, VALLE and MONTE labels, dimensions and, when Pali is
        /// on, the pile layout.
        /// </summary>
        public void drawPlanimetria(csiDrawMode mode)
        {
            if(!Tipo.Contains("gravità"))
                createVerticiMuroAMensola();
            else
                createVerticiMuroAGravità();

            double hCar = 20;

            // Base width from the first and eighth vertex; the defaults give 180 − 0 = 180 cm.
            double L = Vertici[7].x - Vertici[0].x;

            // area grafica
            IEdsCADView cadView = mode.cadView();
            String linetype = "SOLIDO";
            csiColor color = csiColor.foreground;
            double ML = getLunghezza(mode.drawmode);

            cadView.setTooltip(getTooltip(mode));
            // The outline is placed relative to the first stored coordinate; setGlobal is reset to
            // the origin before the piles are drawn.
            cadView.setGlobal(coords[0].x, coords[0].y, 1, 0);
            cadView.setLink(getLink());

            cadView.polylineStart(color, linetype, 4);
            cadView.polylineAdd(0, 0);
            cadView.polylineAdd(ML,0);
            cadView.polylineAdd(ML,L);
            cadView.polylineAdd(0,L);
            
            cadView.polylineEnd(true);

            cadView.setTooltip(getTooltip(mode));
            cadView.setLink(getLink());

            // Crown strip from LValle to LValle + LsParam in cm, 50 to 80 with the defaults.
            cadView.polylineStart(color, "//", 4);
            cadView.polylineAdd(0, LValle * 100);
            cadView.polylineAdd(ML, LValle * 100);
            cadView.polylineAdd(ML, (LValle + LsParam) * 100);
            cadView.polylineAdd(0, (LValle + LsParam) * 100);
            cadView.polylineEnd(true);
            cadView.setLink("");

            cadView.addText((ML) / 2, L + 50, "MONTE", hCar);
            
            cadView.addText((ML) / 2, (-50), "VALLE", hCar);

            cadView.setMisure(1, (int)(csiViewOption.Quote));
            cadView.setDimension(0, 0, ML, 0,(ML) / 2,(-100));
            cadView.setDimension(0, 0, 0, L, -50, L / 2);
            cadView.setDimension(0,LValle * 100,0,(LValle + LsParam) * 100,-30,L/2);
            

            cadView.setGlobal(0, 0, 1, 0);
            
            if (Pali)
            {
                // Piles per row are the wall length divided by the spacing, truncated; ML 1000 cm
                // with IntYPali 2 m gives 5.
                int numPaliTraspasso = (int)(ML / (IntYPali * 100));
                double A1 = 0;
                double A2 = 0;
                for (int i = 1; i <= NumFilePali; i++)
                {
                    // Row i sits at offset + radius + (i−1)·IntXPali, all in cm, and rows stop
                    // once a pile would reach L; offset 0, diameter 0.6 m, IntXPali 1.0 m and L
                    // 180 give rows at 30 and 130, and the third at 230 ends the loop.
                    A2 = SfasamentoPali * 100 + DiamPali * 100 / 2 + IntXPali * 100 * (i - 1);
                    if (A2 + DiamPali * 100 / 2 >= L)
                        break;
                    for (int j = 1; j <= numPaliTraspasso; j++)
                    {
                        // Even rows with a positive offset start one full spacing in instead of
                        // half; with a 200 cm spacing odd rows sit at 100, 300, … and even rows at
                        // 200, 400, …
                        if (SfasamentoPali > 0 && i % 2 == 0)
                            A1 = IntYPali * 100 + IntYPali * 100 * (j - 1);
                        else
                            A1 = IntYPali * 100 / 2 + IntYPali * 100 * (j - 1);
                        // A pile whose edge reaches the wall length ends the row; with ML 1000 and
                        // a 60 cm diameter, the staggered pile at 1000 is dropped.
                        if (A1 + DiamPali * 100 / 2 >= getLunghezza(mode.drawmode))
                            break;
                        cadView.addCircle(A1,A2,DiamPali * 100/2);
                    }
                }
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="options"></param>
        public void drawSezione(csiDrawMode mode, ViewOption options)
        {
            // Section view: rebuilds the vertices, writes VALLE and MONTE above the wall, then
            // draws the uphill ground, the wall, the ground block under the foundation, a
            // groundwater line and the loads as the options allow.
            if(!Tipo.Contains("gravità"))
                createVerticiMuroAMensola();
            else
                createVerticiMuroAGravità();

            IEdsCADView cadView = mode.cadView();
            double Y;
            // Local extents in cm: 300 of valley ground, 500 of uphill ground, a ground block 100
            // deep and 200 of ground past the heel.
            double LSx = 300;
            double LDx = 500;
            double hCar = 20;
            double HBlocco = 100;
            double dimenAss = 200;

            csiColor color = csiColor.foreground;

            // Link CAD
            cadView.setLink("");

            cadView.setTextHeight(hCar);
            cadView.setMisure(100, (int)csiViewOption.Quote);

            // Label height above the crown, raised by half the uphill extent times the ground
            // slope when the ground is inclined.
            Y = Vertici[3].y + 0.5 * getHTot();
            if (InclPianoCampagna != 0)
                Y += LDx / 2 * Math.Tan(InclPianoCampagna * Math.PI / 180);             

            cadView.addText(-LSx / 2, Y + 150, "VALLE", hCar);
            
            cadView.addText(LDx / 2, Y + 150, "MONTE", hCar);


            if (options.viewTerreno)
            {
                // Modes 2 and 3 (Armature and Ver.Locale in draw's mapping) get a plain level
                // line; the others get a hatched sloped surface over LDx.
                if (mode.viewmode != 2 && mode.viewmode != 3)
                    drawStrato(cadView,Vertici[4].x,Vertici[4].y,Vertici[4].x + LDx,
                    Vertici[4].y + LDx * Math.Tan(InclPianoCampagna * Math.PI / 180), 
                    20, HBlocco/4);
                else
                    cadView.addLine(Vertici[4].x, Vertici[4].y, Vertici[4].x + LDx, Vertici[4].y);
            }

            drawSezioneMuro(mode,options);

            if (options.viewFondazione)
            {
                // Ground lines continue the toe top to the left and the heel bottom to the right.
                cadView.addLine(Vertici[1].x, Vertici[1].y, Vertici[1].x - LSx, Vertici[1].y);
                cadView.addLine(Vertici[7].x + dimenAss, Vertici[7].y, Vertici[7].x, Vertici[7].y);
                
                
                // Without a key the ground block closes along the foundation bottom from V7 to V0;
                // with a key its last edge runs at the heel-bottom level to x of V0 before rising
                // to V0.
                if (!DenteFondazione)
                {
                    cadView.polylineStart(color, "//", 7);
                    cadView.polylineAdd(Vertici[1].x, Vertici[1].y);
                    cadView.polylineAdd(Vertici[1].x - LSx, Vertici[1].y);
                    cadView.polylineAdd(Vertici[1].x - LSx, Vertici[7].y - HBlocco);
                    cadView.polylineAdd(Vertici[7].x + dimenAss, Vertici[7].y - HBlocco);
                    cadView.polylineAdd(Vertici[7].x + dimenAss, Vertici[7].y);
                    cadView.polylineAdd(Vertici[7].x, Vertici[7].y);
                    cadView.polylineAdd(Vertici[0].x, Vertici[0].y);
                    cadView.polylineEnd(true);

                }
                else
                { //se si vuole dente di fondazione messo prima
                    cadView.polylineStart(color, "//", 10);
                    cadView.polylineAdd(Vertici[1].x, Vertici[1].y);
                    cadView.polylineAdd(Vertici[1].x - LSx, Vertici[1].y);
                    cadView.polylineAdd(Vertici[1].x - LSx, Vertici[7].y - HBlocco);                    
                    cadView.polylineAdd(Vertici[7].x + dimenAss, Vertici[7].y - HBlocco);
                    cadView.polylineAdd(Vertici[7].x + dimenAss, Vertici[7].y);
                    cadView.polylineAdd(Vertici[0].x, Vertici[7].y);
                    cadView.polylineAdd(Vertici[0].x, Vertici[0].y);
                    
                    
                    cadView.polylineEnd(true);
                }
            }

            // The groundwater line is drawn only when Falda reports one; the Sondaggio is looked
            // up again to read its depth.
            if (!Falda.Equals("Assente"))
            {
                csiSondaggio Sondaggio =
                (csiSondaggio)component.getObject((int)csiTypes.Sondaggio,
                "Nome", TerrenoMonte);
                if (!object.ReferenceEquals(Sondaggio, null))
                {
                    // The water level is Zw metres below the crown, so a crown at 350 cm with Zw 2
                    // gives 150 cm, drawn level across the uphill ground.
                    Y = Vertici[3].y - Sondaggio.Zw * 100;
                    cadView.setColor(color);
                    cadView.setTooltip(Falda);
                    cadView.addLine(Vertici[4].x, Y, Vertici[4].x + LDx, Y); //sempre orizz
                    cadView.setColor(color);
                }
            }


            if (options.viewCarichi)
                drawSezioneCarichi(mode,options);
        }

        /// <summary>
        /// Draws the wall outline from Vertici plus the optional key, buttress, tie, piles and
        /// dimension chains; Vertici must already be built, as drawSezione does before calling.
        /// </summary>
        public void drawSezioneMuro(csiDrawMode mode, ViewOption options)
        {

            IEdsCADView cadView = mode.cadView();
            // The fill follows viewRiempimento: SOLIDO when on, VUOTO when off.
            String linetype = "SOLIDO"; if (!options.viewRiempimento) linetype = "VUOTO";
            csiColor color = csiColor.foreground;
            cadView.setLink("");
            cadView.setLTScale(50);
            cadView.setColor(color);
            cadView.setTextHeight(20); //mi serve per geomMuro

            double Y = Vertici[3].y + 0.5 * getHTot();
            if (InclPianoCampagna != 0)
                Y += LDx / 2 * Math.Tan(InclPianoCampagna * Math.PI / 180);
            
            // The plain outline visits every vertex in order and closes back to V0.
            if (!DenteFondazione)
            {
                //disegno il profilo del muro
                cadView.polylineStart(color, linetype, Vertici.Length);
                for (int i = 1; i <= Vertici.Length; i++)
                    cadView.polylineAdd(Vertici[i - 1].x, Vertici[i - 1].y);
                cadView.polylineEnd(true);
            } else if (DenteFondazione)
            {
                // With a key the last vertex is replaced by three points forming a notch below the
                // heel end: down HDente, back BDente, up to V0's level; HDente 0.5 and BDente 0.3
                // on the default section give (180,−50), (150,−50), (150,0), so one point goes and
                // three come, hence Length + 2.
                cadView.polylineStart(color, linetype, Vertici.Length + 2);
                for (int i = 1; i <= Vertici.Length - 1; i++)
                    cadView.polylineAdd(Vertici[i - 1].x, Vertici[i - 1].y);
                cadView.polylineAdd(Vertici[Vertici.Length - 1].x, Vertici[0].y - HDente * 100);
                cadView.polylineAdd(Vertici[Vertici.Length - 1].x - BDente * 100, Vertici[0].y - HDente * 100);
                cadView.polylineAdd(Vertici[Vertici.Length - 1].x - BDente * 100, Vertici[0].y);                
                cadView.polylineEnd(true);
            }

            // The buttress starts at V5, rises Hc and narrows from base width Sbc to top width
            // Stc, all converted from metres to cm.
            if (Contrafforti)
            {
                //disegno contrafforti
                cadView.polylineStart(csiColor.blue, "//", 4);
                cadView.polylineAdd(Vertici[5].x, Vertici[5].y);
                cadView.polylineAdd(Vertici[5].x, Vertici[5].y + Hc * 100);
                cadView.polylineAdd(Vertici[5].x + Stc * 100, Vertici[5].y + Hc * 100);
                cadView.polylineAdd(Vertici[5].x + Sbc * 100, Vertici[5].y);
                cadView.polylineEnd(true);
            }

            //disegno tiranti
            if (Tiranti)
            {
                // The tie is a 500 cm dash-dot line; colour and pen style are reset afterwards so
                // later lines stay solid.
                double Png = 500;
                cadView.setColor(csiColor.red);
                cadView.setPenStyle(PenStyle.dashdot);
                cadView.addLine(Xt * 100, Yt * 100, Xt * 100 + Png, Yt * 100 - Png * Math.Sin(Alfat * Math.PI / 180));
                cadView.setColor(color);
                cadView.setPenStyle(PenStyle.solid);
            }

            //disegno pali di fondazione
            if (Pali)
            {
                for (int i = 1; i <= NumFilePali; i++)
                {
                    double Dp = DiamPali * 100;
                    double Lp = LungPali * 100;
                    // Each pile is a rectangle Dp wide and Lp deep below y = 0, centred at Xs,
                    // which steps by IntXPali·100 per row.
                    double Xs = SfasamentoPali + Dp / 2 + IntXPali * 100 * (i - 1);

                    cadView.polylineStart(csiColor.foreground, linetype, 4);
                    cadView.polylineAdd(Xs - Dp / 2, 0);
                    cadView.polylineAdd(Xs - Dp / 2, -Lp);
                    cadView.polylineAdd(Xs + Dp / 2, -Lp);
                    cadView.polylineAdd(Xs + Dp / 2, 0);
                    cadView.polylineEnd(true);

                    // Four vertical lines at 80 % and 50 % of the radius on each side hatch the
                    // pile.
                    cadView.addLine(Xs - Dp / 2 * 0.8, 0, Xs - Dp / 2 * 0.8, -Lp);
                    cadView.addLine(Xs - Dp / 2 * 0.5, 0, Xs - Dp / 2 * 0.5, -Lp);
                    cadView.addLine(Xs + Dp / 2 * 0.5, 0, Xs + Dp / 2 * 0.5, -Lp);
                    cadView.addLine(Xs + Dp / 2 * 0.8, 0, Xs + Dp / 2 * 0.8, -Lp);
                }
            }
            if (options.viewMisure)
            {
                // Gestisce la risposta del CAD alle azioni del mouse
                cadView.setLink("");
                cadView.setMisure(1, (int)(csiViewOption.Quote));

                // Lower chain: toe length, span from V2 to V5 and heel length, with their total on
                // the line below; the defaults give 50, 30, 100 and 180.
                cadView.misureH(Vertici[0].x, Vertici[0].y, -150,
                new double[] { LValle * 100, Vertici[5].x - Vertici[2].x, LMonte * 100 });
                cadView.misureH(Vertici[0].x, Vertici[0].y, -200,
                new double[] { LValle * 100 + (Vertici[5].x - Vertici[2].x) + LMonte * 100 });
                cadView.misureH(Vertici[3].x, Vertici[3].y, 20,
                new double[] { LsParam * 100 });

                // Vertical chains on the valley side: toe height and face height, then their
                // total; the defaults give 50, 300 and 350.
                cadView.misureV(Vertici[0].x, Vertici[0].y,-50,
                new double[] {HeValle * 100, HParam * 100});
                cadView.misureV(Vertici[0].x, Vertici[0].y,-100,
                new double[] {(HeValle + HParam) * 100});

                if (Contrafforti)
                {
                    cadView.misureV(Vertici[1].x, Vertici[1].y, -150,
                    new double[] { Hc * 100 });
                    cadView.misureH(Vertici[3].x + LsParam * 100, Vertici[3].y, 20,
                    new double[] { Stc * 100 }); 
                    cadView.misureH(Vertici[5].x, Vertici[5].y, -300,
                    new double[] { Sbc * 100 });
                }
            }

        }
        /// <summary>
        /// Draws each non-zero load linked to this wall through the link text
        /// "&lt;type&gt;.&lt;ID&gt;", choosing the symbol by Posizione and Forma; any other
        /// combination draws nothing.
        /// </summary>
        public void drawSezioneCarichi(csiDrawMode mode, ViewOption options)
        {
            String titolo;
            double X, Y;
            double area;
            // Label height is half the field hCar, and label x offsets use text length times it to
            // put the text left of the symbol.
            double ord = hCar / 2;

            // area grafica
            IEdsCADView cadView = mode.cadView();

            csiObject[] objList = component.getObjects((int)csiTypes.Carico,
             "Link", csiType().ToString() + "." + ID.ToString());

            if (!object.ReferenceEquals(objList, null) &&
            objList.Length > 0)
            {
                // riporta le coordinate dei nodi a video
                foreach (csiObject obj in objList)
                {
                    csiCarico Carico = (csiCarico)obj;

                    // Zero loads are skipped before any drawing.
                    if (Carico.Valore == 0)
                        continue;

                    area = Carico.Valore;
                    titolo = area.ToString();
                    csiColor C_Plan = csiColor.foreground;

                    // Horizontal load on the face: a 75 cm line (LSx/4) ending 10 cm left of the
                    // valley crown corner; a positive value puts the arrowhead at the far left
                    // end, a negative one at the wall end.
                    if (Carico.Posizione.Equals("Paramento")
                    && Carico.Forma.Equals("forza orizzontale"))
                    { //visual
                        cadView.setColor(C_Plan);
                        double Xp = Vertici[3].x - 10;
                        double Yp = Vertici[3].y;

                        cadView.addLine(Vertici[3].x - 10, Vertici[3].y, Vertici[3].x - 10 - LSx / 4,
                                      Vertici[3].y);

                        if (area > 0)
                        {
                            cadView.polylineStart(C_Plan, "SOLIDO", 3);
                            cadView.polylineAdd(Xp - LSx / 4, Yp);
                            cadView.polylineAdd(Xp - LSx / 4 + 10, Yp + 10);
                            cadView.polylineAdd(Xp - LSx / 4 + 10, Yp - 10);
                            cadView.polylineEnd(true);
                        }
                        else if (area < 0)
                        {
                            cadView.polylineStart(C_Plan, "SOLIDO", 3);
                            cadView.polylineAdd(Xp, Yp);
                            cadView.polylineAdd(Xp - 10, Yp + 10);
                            cadView.polylineAdd(Xp - 10, Yp - 10);
                            cadView.polylineEnd(true);
                        }

                        titolo = area.ToString() + " kN";
                        cadView.addText(Xp - 10 - titolo.Length * ord, Yp + ord, titolo, ord);
                        cadView.setColor(C_Plan);
                    }

                    //forza verticale
                    else if (Carico.Posizione.Equals("Paramento")
                    && Carico.Forma.Equals("forza verticale"))
                    {
                        cadView.setColor(C_Plan);
                        double Xp = Vertici[3].x + LsParam / 2;
                        double Yp = Vertici[3].y + 10;

                        cadView.addLine(Xp, Yp, Xp, Yp + LSx / 4);

                        if (area > 0)
                        {
                            cadView.polylineStart(C_Plan, "SOLIDO", 3);
                            cadView.polylineAdd(Xp, Yp);
                            cadView.polylineAdd(Xp - 10, Yp + 10);
                            cadView.polylineAdd(Xp + 10, Yp + 10);
                            cadView.polylineEnd(true);
                        }
                        else if (area < 0)
                        {
                            cadView.polylineStart(C_Plan, "SOLIDO", 3);
                            cadView.polylineAdd(Xp, Yp + LSx / 4);
                            cadView.polylineAdd(Xp - 10, Yp + LSx / 4 - 10);
                            cadView.polylineAdd(Xp + 10, Yp + LSx / 4 - 10);
                            cadView.polylineEnd(true);
                        }
                        titolo = area.ToString() + " kN";
                        cadView.addText(Xp - titolo.Length * ord, Yp, titolo, ord);
                        cadView.setColor(C_Plan);
                    }


                    else if (Carico.Posizione.Equals("Paramento")
                    && Carico.Forma.Equals("coppia"))
                    { //visual
                        // A moment draws a three-quarter arc 30 cm left of the crown point for
                        // positive values and 30 cm right of it for negative ones.
                        double delta = -30;

                        if (Carico.Valore < 0)
                            delta = -delta;
                        cadView.setColor(C_Plan);

                        double Xp = Vertici[3].x + LsParam / 2;
                        double Yp = Vertici[3].y + 10;

                        cadView.setFill(C_Plan, "VUOTO", 255);
                        cadView.addArc(Xp + delta, Yp, hCar, 0, 3 * Math.PI / 2);
                        titolo = area.ToString() + " kNm";
                        cadView.addText(Xp + delta - titolo.Length * ord, Yp, titolo, ord);
                    }


                    else if (Carico.Posizione.Equals("PianoCampagna")
                    && Carico.Forma.Equals("forza verticale"))
                    {
                        double Xp, Yp;
                        // Arrow sizes scale with getHTot in metres: stem 25·Htot and head
                        // half-width 2·Htot, so the defaults (3.5) give an 87.5 cm stem and a 7 cm
                        // half-width.
                        double Lc = getHTot();

                        Xp = Vertici[4].x + Carico.X;
                        Yp = Vertici[4].y;
                        if (InclPianoCampagna != 0)
                            Yp += Carico.X * Math.Tan(InclPianoCampagna * Math.PI / 180);

                        cadView.addLine(Xp, Yp, Xp, Yp + Lc * 25); //visual                       

                        cadView.polylineStart(C_Plan, "SOLIDO", 3);
                        cadView.polylineAdd(Xp, Yp);
                        cadView.polylineAdd(Xp + Lc * 2, Yp + Lc * 4);
                        cadView.polylineAdd(Xp - Lc * 2, Yp + Lc * 4);
                        cadView.polylineEnd(true);

                        titolo = area.ToString() + " kN";
                        cadView.addText(Xp, Yp + Lc * 30, titolo, ord);

                    }


                    else if (Carico.Posizione.Equals("PianoCampagna") &&
                    Carico.Forma.Equals("carico uniforme"))
                    { //solo lato valle
                        // Uniform surcharges draw only for positive values.
                        if (area <= 0)
                            continue;

                        double //altrimenti mi spunta punto troppo a sx
                        Xp = Vertici[4].x;
                        double //grazie a talvolta poco precisi arctan
                        Yp = Vertici[4].y + 10 * getHTot();
                        //altezza carico uniforme
                        Y = Vertici[4].y + 25 * getHTot();

                        // Both band edges rise by LDx·tan(slope), the ground rise at the far end
                        // of the uphill side; a 10° slope adds 500·0.176 ≈ 88 cm.
                        if (InclPianoCampagna != 0)
                        {
                            Yp += LDx * Math.Tan(InclPianoCampagna * Math.PI / 180);
                            Y += LDx * Math.Tan(InclPianoCampagna * Math.PI / 180);
                        }
                        cadView.polylineStart(C_Plan, "|", 5);
                        cadView.polylineAdd(Xp, Yp);
                        cadView.polylineAdd(Xp + LDx, Yp);
                        cadView.polylineAdd(Xp + LDx, Y);
                        cadView.polylineAdd(Xp, Y);
                        cadView.polylineAdd(Xp, Yp);
                        cadView.polylineEnd(true);
                        titolo = area.ToString() + " kN/m";
                        cadView.addText(Vertici[4].x + 0.2 + LDx, 1.01 * Y,
                                        titolo, ord);
                        // 49 hatch lines spaced LDx/49 apart; with LDx 500 the spacing is about
                        // 10.2 cm and the last line falls on the right edge.
                        double deltax = LDx / 49;
                        for (int i = 1; i <= 49; i++)
                        {
                            Xp = Vertici[4].x + i * deltax;
                            cadView.addLine(Xp, Yp, Xp, Y);
                        }
                    }


                    else if (Carico.Posizione.Equals("PianoCampagna") &&
                    Carico.Forma.Equals("carico lineare"))
                    { //solo lato valle
                        double Xp, Yp;
                        double Lc = getHTot();

                        Xp = Vertici[4].x + Carico.X;
                        Yp = Vertici[4].y;
                        if (InclPianoCampagna != 0)
                            Yp += Carico.X * Math.Tan(InclPianoCampagna * Math.PI / 180);

                        cadView.addLine(Xp, Yp, Xp, Yp + Lc * 25);
                        cadView.polylineStart(C_Plan, "SOLIDO", 3);
                        cadView.polylineAdd(Xp, Yp);
                        cadView.polylineAdd(Xp + Lc * 2, Yp + Lc * 4);
                        cadView.polylineAdd(Xp - Lc * 2, Yp + Lc * 4);
                        cadView.polylineEnd(true);
                        titolo = area.ToString() + " kNm";
                        cadView.addText(Vertici[4].x + Carico.X * 50, Yp + Lc * 30, titolo, ord);
                        cadView.addLine(Xp, Yp, Xp + Lc * 40, Yp + Lc * 40 * Math.Tan(Math.PI * 45 / 180));
                        for (int i = 1; i <= 5; i++)
                        {
                            Xp = Vertici[4].x + Carico.X + i * Lc * 40 / 5;
                            Yp = Vertici[4].y + i * Lc * 40 / 5 * Math.Tan(Math.PI * 45 / 180);
                            if (InclPianoCampagna != 0)
                                Yp += Carico.X * Math.Tan(InclPianoCampagna * Math.PI / 180);
                            cadView.addLine(Xp, Yp, Xp, Yp + 25 * Lc);
                            cadView.polylineStart(C_Plan, "SOLIDO", 3);
                            cadView.polylineAdd(Xp, Yp);
                            cadView.polylineAdd(Xp + Lc * 2, Yp + Lc * 4);
                            cadView.polylineAdd(Xp - Lc * 2, Yp + Lc * 4);
                            cadView.polylineEnd(true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws a ground surface from (x1,y1) to (x2,y2) with step short slanted ticks below it;
        /// x2 must differ from x1, since the slope divides by their difference.
        /// </summary>
        public void drawStrato(IEdsCADView cadView, double x1,double y1,double x2,double y2,int step,double spess)
        {
            double deltax = (x2 - x1) / step;
            double pendenza = (y2 - y1) / (x2 - x1);
            
            cadView.addLine(x1, y1, x2, y2);
            // Each tick starts on the surface at the start of its slot and ends one slot to the
            // right and spess lower; with the section's 500 cm, 20 steps and 25, ticks are 25 cm
            // wide and 25 cm deep.
            for (int i = 1; i <= step; i++)
                cadView.addLine(x1 + (i - 1) * deltax, y1 + (i - 1) * deltax * pendenza,
                x1 + i * deltax, y1 + (i - 1) * deltax * pendenza - spess);
            
        }
        /// <summary>
        /// Local checks view: a bar chart of safety factors k for sliding, overturning and bearing,
        /// one column each beside the heel; it needs a calculated wall and at least two
        /// combinations, and each enabled combination matching a column adds one bar between k and
        /// 1.
        /// </summary>
        public void drawVLocale(csiDrawMode mode, ViewOption options)
        {
            IEdsCADView cadView = mode.cadView();

            // The section part is forced to show ground, foundation, loads and fill but no
            // dimensions, whatever the options held.
            options.viewFondazione = true;
            options.viewTerreno = true;
            options.viewCarichi = true;
            options.viewRiempimento = true;            
            options.viewMisure = false;

            drawSezione(mode,options);

            // The section is drawn first, so a failed check still leaves the wall on screen.
            if (!checkCalcolo(options))
                return;

            csiObject[] objList = component.getObjects((int)csiTypes.CombinazioneMuroSostegno);
            if (object.ReferenceEquals(objList, null) || objList.Length < 2)
                return;
            //colonne   

            string[] ColonneVerifiche = new string[] {
            "scorrimento","ribaltamento","portanza"};

            string[] Colonne = new string[] {
                        "SCORRIMENTO","RIBALTAMENTO", "PORTANZA"};

            // Per column, s_min starts at 0 and amp at 1, so each scale covers at least 0 to 1; n
            // counts the bars.
            double[] s_min = new double[] { 0, 0, 0 };
            double[] scala = new double[] { 1, 1, 1 };
            double[] amp = new double[] { 1, 1, 1 };
            int[] n = new int[3];
            double[] delta = new double[3];
            // Column height in cm is HParam·100, and L is the column width in cm.
            double H = HParam;
            double L = 100;

            // X della prima colonna. Le altre verranno spostate
            // di volta in volta
            double Xp = Vertici[6].x;
            double Yp = Vertici[1].y;

            csiColor C_Plan = csiColor.foreground;

            // Calcola min e max di tutta la struttura
            for (int i = 1; i <= objList.Length; i++)
            {
                csiCombinazioneMuroSostegno cmb = (csiCombinazioneMuroSostegno)objList[i - 1];

                if (cmb.Disabilitato)
                    continue;

                for (int j = 1; j <= 3; j++)
                    if (cmb.Verifica.Equals(ColonneVerifiche[j - 1]))
                    {
                        if (cmb.k > amp[j - 1])
                            amp[j - 1] = cmb.k;
                        if (cmb.k < s_min[j - 1])
                            s_min[j - 1] = cmb.k;
                        n[j - 1]++;
                    }
            }

            for (int j = 1; j <= 3; j++)
            {
                // Fissa le coordinate X dei limiti. Lo zero resta a 
                // zero come scala
                amp[j - 1] = Math.Truncate(amp[j - 1]) + 1;
                // The upper limit becomes the next integer above the largest k (2.4 gives 3, 3.0
                // gives 4), and the scale maps [s_min, amp] onto the 100 cm width, 100/3 ≈ 33.3 cm
                // per unit for 0 to 3.
                scala[j - 1] = L / (amp[j - 1] - s_min[j - 1]);
            }

            // Each bar gets an even share of the column height, so 300 cm and 4 combinations give
            // 75 cm.
            for (int j = 1; j <= 3; j++)
                if (n[j - 1] != 0)
                    delta[j - 1] = H*100 / n[j - 1];


            for (int j = 1; j <= 3; j++)
            {
                if (n[j - 1] == 0)
                    continue;
                // Columns start at V6.x and step 120 cm (width plus a 20 cm gap); an empty column
                // is skipped but keeps its slot.
                Xp = Vertici[6].x+ (j-1)*(L + 20);
                cadView.addRectangle(C_Plan, "VUOTO", Xp, Yp, L, H * 100, 0);
                cadView.addText(Xp, Yp + H * 100, Colonne[j - 1] + "(" + n[j - 1].ToString() + ")", hCar / 2);
                cadView.addText(Xp, Yp - hCar, s_min[j - 1].ToString("0.##"), hCar / 3);
                cadView.addText(Xp - hCar / 3 + L, Yp - hCar, amp[j - 1].ToString("0.##"), hCar / 3);
                // The marker at k = 1 sits scala·(1 − s_min) from the column start.
                cadView.addText(Xp + scala[j - 1] * (1 - s_min[j - 1]), Yp - hCar, "1", hCar / 3);
                cadView.addLine(Xp + scala[j - 1] * (1 - s_min[j - 1]), Yp, Xp + scala[j - 1] * (1 - s_min[j - 1]), Yp + H * 100);
            }

            int[] nl = new int[3];

            for (int i = 1; i <= objList.Length; i++)
            {
                csiCombinazioneMuroSostegno cmb = (csiCombinazioneMuroSostegno)objList[i - 1];

                if (cmb.Disabilitato)
                    continue;

                for (int j = 1; j <= 3; j++)
                    if (cmb.Verifica.Equals(ColonneVerifiche[j - 1]))
                    {
                        if (n[j - 1] == 0)
                            break;

                        Xp = Vertici[6].x + (j - 1) * (L + 20);
                        double s, sr;
                        // The bar always spans from 1 to k: k 2.4 on a 33.3 scale runs from 33.3
                        // to 80, k 0.8 from 26.7 to 33.3.
                        if (cmb.k >= 1)
                        {
                            s = scala[j - 1] * 1;
                            sr = scala[j - 1] * cmb.k;
                        }
                        else
                        {
                            s = scala[j - 1] * cmb.k;
                            sr = scala[j - 1] * 1;
                        }

                        cadView.setTooltip(cmb.Nome + "(" + cmb.k.ToString("0.##") + ")");
                        cadView.setLink(cmb.getLink());
                        // Bars stack upward in list order, nl counting how many each column
                        // already holds.
                        cadView.addRectangle(csiColor.green, "SOLIDO", Xp + s,
                                           Yp + nl[j - 1] * delta[j - 1],
                                           (sr - s), delta[j - 1], 0);

                        nl[j - 1]++;
                    }
            }

            cadView.addText(500, -20 , "INVILUPPO VERIFICHE LOCALI", hCar);
            // A note is added when no enabled combination matched any column.
            if (n[0] == 0 && n[1] == 0 && n[2] == 0)
                cadView.addText(500, -50, "non sono presenti verifiche locali", hCar);
        }
        /// <summary>
        /// Structural checks view: draws pressure, moment and shear diagrams of the face against
        /// depth, then four limit-state columns of safety factors, from VerificaParamento rows,
        /// which must number at least two.
        /// </summary>
        public void drawVStrutturale(csiDrawMode mode, ViewOption options)
        {
            IEdsCADView cadView = mode.cadView();

            options.viewFondazione = true;
            options.viewTerreno = true;
            options.viewCarichi = true;
            options.viewRiempimento = true;            
            options.viewMisure = false;

            drawSezione(mode, options);

            // Verifiche sezioni in CA                        
            if (!checkCalcolo(options))
                return;

            // Rows are read in stored order, and rows 0 and 1 also give the depth step used for
            // every segment.
            csiDataRow[] verificheFls = component.getCsiDataRows((int)csiTypes.VerificaParamento);
            if (object.ReferenceEquals(verificheFls, null) ||
            verificheFls.Length < 2)
            {
                cadView.addText(Vertici[5].x + 50, Vertici[5].y + 50,
                            "non sono presenti verifiche strutturali", hCar);
                return;
            }


            string[] ColonneVerifiche = new string[] {
                      "p", "M", "T"};

            string[] Colonne = new string[] {
                        "PRESSIONI","MOMENTI", "TAGLI"};

            // Extremes start at ±1e9, so the first value replaces them.
            double[] s_min = new double[] { 1e9, 1e9, 1e9 };
            double[] s_max = new double[] { -1e9, -1e9, -1e9 };
            double[] amp = new double[] { 1, 1, 1 };
            double H = 100;
            double L = 100;

            // A diagram turned off in the options blanks its key, and the loops below skip blank
            // keys.
            if (!options.DiagrammaPressioni)
                ColonneVerifiche[0] = "";
            if (!options.DiagrammaMomenti)
                ColonneVerifiche[1] = "";
            if (!options.DiagrammaTagli)
                ColonneVerifiche[2] = "";    


            // Calcola min e max di tutta la struttura
            for (int j = 1; j <= Colonne.Length; j++)
            {
                if (ColonneVerifiche[j - 1].Equals(""))
                    continue;
                                
                for (int i = 1; i <= verificheFls.Length; i++)
                {

                    double v = verificheFls[i - 1].getD(ColonneVerifiche[j - 1]);
                    if (v > s_max[j - 1])
                        s_max[j - 1] = v;
                    if (v < s_min[j - 1])
                        s_min[j - 1] = v;
                }

                // The scale in cm per unit maps the value range onto 100 cm; moments from −20 to
                // 80 give 1 cm per unit.
                amp[j - 1] = H / (s_max[j - 1] - s_min[j - 1]);
            }


            // definizione spessori strutturali 
            double Hmx = getLargFondazione() * Math.Tan(InclFond * Math.PI / 180);
            // Hmx is the rise of the base line over the foundation, (LMonte +
            // LValle)·tan(InclFond) in metres; Dz is the depth step between the first two rows,
            // applied to every segment.
            double Dz = verificheFls[1].getD("z") - verificheFls[0].getD("z");
            double Y1 = 0;
            double Y2 = 0;            
            double Xpmin = 0;
            double Xpmax = 0;
            
            double Hg = getHTot();

            // X della prima colonna. Le altre verranno spostate
            // di volta in volta
            double Xp = Vertici[6].x;
            double Yp=0;            
            csiColor C_Plan = csiColor.foreground;

            // Definzione andamento
            for (int j = 1; j <= Colonne.Length; j++)
            {
                if (ColonneVerifiche[j - 1].Equals(""))
                    continue;

                // A diagram whose extremes are both 0 is skipped.
                if (s_max[j - 1] == 0 && s_min[j - 1] == 0)
                    continue;
                
                cadView.setColor(C_Plan);
                for (int i = 2; i <= verificheFls.Length; i++)
                {

                    double Z1 = verificheFls[i - 2].getD("z");
                    double V1 = verificheFls[i - 2].getD(ColonneVerifiche[j - 1]);
                    double V2 = verificheFls[i - 1].getD(ColonneVerifiche[j - 1]);

                    string tt;
                    if (ColonneVerifiche[j - 1] == "Mmax")
                        tt = verificheFls[i - 1].getS("VerificaFls");
                    else if(ColonneVerifiche[j - 1] == "Tmax")
                        tt = verificheFls[i - 1].getS("VerificaT");
                    else
                        tt = "";

                    // Each segment runs from the previous row's value to this row's value,
                    // measured from the column axis Xp.
                    Xpmin = Xp + V1 * amp[j - 1];
                    Xpmax = Xp + V2 * amp[j - 1];

                    // z is measured down from the top and placed at (Hg − Hmx − z)·100 cm; Hg 3.5,
                    // Hmx 0 and z 1 give 250 cm.
                    Y1 = Yp + (Hg - Hmx - Z1) * 100;
                    Y2 = Yp + (Hg - Hmx - (Z1 + Dz)) * 100;

                    cadView.addLine(Xpmin, Y1, Xpmax, Y2);
                    cadView.setTooltip(V2.ToString() + " " + tt);
                    // A horizontal line from the axis to the value fills the diagram at each row.
                    cadView.addLine(Xp, Y2, Xpmax, Y2);
                }

                cadView.addText(Xp, Vertici[3].y + 0.5, Colonne[j - 1], hCar);
                // Each column gets its title, a vertical axis and a value label, and the next
                // column starts 150 cm further right.
                cadView.addLine(Xp, Vertici[5].y, Xp, (Hg - Hmx) * 100);                
                cadView.setColor(C_Plan);
                cadView.addText(Xp, Vertici[5].y - hCar, (s_max[j - 1] / 10).ToString("0.##"), hCar);
                Xp = Xp + 150;
            }


            cadView.addText(500, -50 , "COMBINAZIONE INVILUPPO", hCar);

            // Parallel arrays: for each of the four limit states, the safety-factor key, the
            // verdict text key and the column label.
            string[] LCR = new string[] {
              "Kfls", "Kt", "Ktens","Kfess"};
            string[] LCRV = new string[] {
            "VerificaFls", "VerificaT", "VerificaSigma", "VerificaFess"};
            string[] LSM = new string[] { "SLU-PF", "SLU-TAGLIO", 
            "SLE-TENS", "SLE-FESS" };

            // Factors use a fixed 0 to 3 scale over a 50 cm width, so ampV is 50/3 ≈ 16.7 cm per
            // unit and the 1 marker sits 16.7 cm in.
            double SmaxV = 3;
            double[] sminV = new double[4];
            double[] smaxV = new double[] { SmaxV, SmaxV, SmaxV, SmaxV };
            double[] ampV = new double[] { 1, 1, 1, 1 };

            // X della prima colonna. Le altre verranno spostate
            // di volta in volta
            Xp = Vertici[6].x + 500;
            Yp = Vertici[1].y;
            H = 50;
            L = 30;

            // Fissa le scale delle verifiche
            for (int j = 1; j <= LSM.Length; j++)
                ampV[j - 1] = H / (smaxV[j - 1] - sminV[j - 1]);

            // Disegna le scale delle verifiche
            for (int j = 1; j <= LSM.Length; j++)
            {
                // Columns start 500 cm right of V6 and step 80 cm, width plus a 30 cm gap.
                Xp = Vertici[6].x + 500 + (j - 1) * (H + L);
                cadView.addRectangle(C_Plan, "VUOTO", Xp, Yp, H, HParam * 100, 0);
                cadView.addText(Xp, Yp + HParam * 100, LSM[j - 1], hCar / 2);                
                cadView.addText(Xp, Yp - hCar, sminV[j - 1].ToString("0.##"), hCar / 3);
                cadView.addText(Xp - hCar / 3 + H, Yp - hCar, smaxV[j - 1].ToString("0.##"), hCar / 3);
                cadView.addText(Xp + ampV[j - 1] * (1 - sminV[j - 1]), Yp - hCar, "1", hCar / 3);
                cadView.addLine(Xp + ampV[j - 1] * (1 - sminV[j - 1]), Yp, Xp + ampV[j - 1] * (1 - sminV[j - 1]), Yp + HParam * 100);
            }
            
            // Band height D is HParam/21 metres; HParam 3 gives about 14.3 cm after scaling, and
            // row i sits at (HParam − (i−1)·D)·100.
            double D = HParam / 21;
            // Disegna le verifiche
            for (int i = 2; i <= verificheFls.Length; i++)
            {
                for (int j = 1; j <= LSM.Length; j++)
                {
                    Xp = Vertici[6].x +  500 + (j - 1) * (H + L);

                    double s, sr;
                    double v = verificheFls[i - 1].getD(LCR[j - 1]);
                    // A factor of 0 or above 3 is drawn at 3, so its bar reaches the end of the
                    // scale, while the tooltip keeps the real factor.
                    double lim = v;
                    if(lim == 0 || lim > SmaxV)
                        lim = SmaxV;

                    double z = verificheFls[i - 1].getD("z");
                    string vv = verificheFls[i - 1].getS(LCRV[j - 1]);

                    // The bar spans between 1 and the clipped factor, as in the local checks view.
                    if (lim >= 1)
                    {
                        s = ampV[j - 1] * 1;
                        sr = ampV[j - 1] * lim;
                    }
                    else
                    {
                        s = ampV[j - 1] * lim;
                        sr = ampV[j - 1] * 1;
                    }
                    cadView.setTooltip(vv + " z=" + z.ToString("0.##") + " k=" + v.ToString("0.##"));
                    cadView.addRectangle(C_Plan, "SOLIDO", Xp + s, Yp + 
                    (HParam - (i - 1) * D) * 100, sr - s, D*100, 0);
                }
            }
        }
        /// <summary>
        /// Global stability view: draws the wall alone, then, for a calculated wall, the slip
        /// circle, its radius and lowest factor, the sampled circle points, a radius line and the
        /// outline of every slice.
        /// </summary>
        public void drawVGlobale(csiDrawMode mode, ViewOption options)
        {
            // Impostazione porzione grafico
            IEdsCADView cadView = mode.cadView();
            // Ground, foundation and loads are off here, so only the wall and the slip geometry
            // appear.
            options.viewFondazione = false;
            options.viewTerreno = false;
            options.viewCarichi = false;
            options.viewRiempimento = true;            
            options.viewMisure = false;
            drawSezione(mode,options);

            // checkCalcolo puts the calculated wall into muro, and everything below reads slices
            // and circle data from it.
            if (!checkCalcolo(options))
                return;

            // Link CAD
            cadView.setLink("");

            // A slice count of 0 means there is no global stability result, and only a note is
            // written.
            int nConci = muro.getStrisceCount();
            double Y = Vertici[3].y + 0.7 * HParam * 100;
            cadView.addText(100, Y + 30 , "COMBINAZIONE INVILUPPO", hCar);
            
            if (nConci == 0)
                cadView.addText(100, Y, "non sono presenti verifiche di stabilità globale", hCar);
            else
            {
                // Muro coordinates are in metres and multiplied by 100; this line joins V4 to the
                // uphill point (hmx, hmy).
                cadView.addLine(Vertici[4].x, Vertici[4].y, muro.hmx * 100, muro.hmy * 100);
                // The valley line starts at whichever of V1 and V2 is higher, and its end x is
                // stretched by 10 %.
                if (Vertici[1].y > Vertici[2].y) 
                    cadView.addLine(Vertici[2].x, Vertici[1].y, muro.hvx * 100 + 0.1 * muro.hvx * 100, muro.hvy * 100);
                else 
                    cadView.addLine(Vertici[1].x, Vertici[1].y, muro.hvx * 100 + 0.1 * muro.hvx * 100, muro.hvy * 100);
                
                // The label sits at half the uphill point's x, 10 cm above it, and shows the
                // radius and the lowest stability factor.
                cadView.addText(muro.hmx * 100 / 2, muro.hmy * 100 + 10,
                    "R=" + muro.R.ToString("0.##") + "m" +
                    " Eta=" + muro.getStabilitàEtaMin().ToString("0.##"), hCar);                     
                
                // Punti definizione cerchio
                for(int i=1;i<=36;i++)
                {

                    // 36 sample points of the slip circle are marked with small circles.
                    point2D p = muro.getStabilitàPoint(i);
                    cadView.addCircle(p.x * 100, p.y * 100, 1);
                }
                
                // Centro cerchio e primo punto
                point2D p1 = muro.getStabilitàCenterPoint();
                // Radius line from the centre to extremity point 1.
                point2D p2 = muro.getStabilitàExtremityPoint(1);
                cadView.addLine(p1.x * 100, p1.y * 100, p2.x * 100, p2.y * 100);
                

                for (int i = 1; i <= nConci; i++)
                {
                    // Each slice gives eight numbers: its top edge in 0 to 3 and its bottom edge
                    // in 4 to 7; the vertical joins points (2,3) and (6,7).
                    double[] pp = muro.getStrisciaCoords(i);

                    // Alto
                    cadView.addLine(pp[0] * 100, pp[1] * 100,
                                    pp[2] * 100, pp[3] * 100);
                    // Basso
                    cadView.addLine(pp[4] * 100, pp[5] * 100,
                                    pp[6] * 100, pp[7] * 100);

                    // Verticale
                    cadView.addLine(pp[2] * 100, pp[3] * 100,
                                    pp[6] * 100, pp[7] * 100);
                }
            }
        }
        /// <summary>
        /// Reinforcement view: needs a project, then draws the wall outline empty, every bar linked
        /// to this wall, the bar schedule placed by position and, when spacing and diameter are
        /// set, the distributed bars as rows of circles.
        /// </summary>
        public void drawArmature(csiDrawMode mode, ViewOption options)
        {
            //esco se non c'è progetto
            progetto = (csiProgettoMuroSostegno)component.getObject(
            (int)csiTypes.ProgettoMuroSostegno, 1);
            if (object.ReferenceEquals(progetto, null))
                return;

            IEdsCADView cadView = mode.cadView();
            // All section extras are off, and viewRiempimento false draws the outline empty.
            options.viewFondazione = false;
            options.viewTerreno = false;
            options.viewCarichi = false;
            options.viewRiempimento = false;            
            options.viewMisure = false;
            drawSezione(mode,options);

            // Lista ferri di armatura del paramento
            csiObject[] objList = component.getObjects(
            (int)csiTypes.GeomFerroCA, "Link", getLink());
            if (!object.ReferenceEquals(objList, null))
            {
                // Shared schedule state on csiFerroCA is reset before any bar draws.
                csiFerroCA._orgDistinta = null;

                foreach (csiObject obj in objList)
                {
                    csiFerroCA ferroCA = (csiFerroCA)obj;
                    ferroCA.draw(mode);
                }

                // Distinta dei ferri
                point3D pt = new point3D(0, 0);

                foreach (csiObject obj in objList)
                {
                    csiFerroCA ferroCA = (csiFerroCA)obj;

                    // Schedule positions in cm follow the bar's position; any other position
                    // reuses the value pt last held, starting from the origin.
                    if (ferroCA.Posizione.Contains("ParamentoValle"))
                        pt.set(400, 0);
                    else if (ferroCA.Posizione.Contains("ParamentoMonte"))
                        pt.set(550, 0);
                    else if (ferroCA.Posizione.Contains("FondazioneSuperiore"))
                        pt.set(0, -100);
                    else if (ferroCA.Posizione.Contains("FondazioneInferiore"))
                        pt.set(0, -150);
                    ferroCA.drawDistinta(mode, pt);
                }


                // Copriferri
                if (progetto.Drip > 0 && progetto.PassoRip > 0)
                {
                    // Distributed bars draw only when both Drip and PassoRip are positive, which
                    // also keeps the division by PassoRip below away from zero.
                    foreach (csiObject obj in objList)
                    {
                        csiFerroCA ferroCA = (csiFerroCA)obj;

                        double Dx = 0;
                        double Dy = 0;

                        // Unit offsets move the circles 1 cm off the main bar, with signs matching
                        // the cover shifts in getGlobalCoords.
                        if (ferroCA.Posizione.Contains("ParamentoValle"))
                        {
                            Dx = 1; Dy = 1;
                        }
                        else if (ferroCA.Posizione.Contains("ParamentoMonte"))
                        {
                            Dx = -1; Dy = 1;
                        }
                        else if (ferroCA.Posizione.Contains("FondazioneSuperiore"))
                        {
                            Dx = 1; Dy = -1;
                        }
                        else if (ferroCA.Posizione.Contains("FondazioneInferiore"))
                        {
                            Dx = 1; Dy = 1;
                        }

                        // Inserisce la carpenteria del ferro sulla sezione
                        // calcolando le coordinate globali
                        rpoint2D[] isole = ferroCA.getLen0();
                        // The start point is the shifted Muro vertex for the bar's position; for
                        // other positions it stays at the origin.
                        point3D ptg = getGlobalCoords(mode, ferroCA, new point3D(0, 0, 0));

                        if (!object.ReferenceEquals(ptg, null)
                        && !object.ReferenceEquals(isole, null))
                            for (int j = 1; j <= isole.Length; j++)
                            {
                                // Circles per segment: length ro divided by the spacing,
                                // truncated, plus one; ro 100 with PassoRip 20 gives 6 circles at
                                // 0, 20, …, 100.
                                int ncirc = (int)(isole[j - 1].ro / progetto.PassoRip + 1);
                                double angolo = isole[j - 1].teta * Math.PI / 180;

                                for (int i = 1; i <= ncirc; i++)
                                {
                                    // Circles follow the segment angle teta, in degrees, from the
                                    // start point with radius Drip/10, so Drip 12 gives 1.2.
                                    cadView.addCircle(ptg.x + Dx +
                                    (i - 1) * progetto.PassoRip * Math.Cos(angolo),
                                    ptg.y + Dy +
                                    (i - 1) * progetto.PassoRip * Math.Sin(angolo),
                                     progetto.Drip / 10.0);
                                }
                            }
                    }
                }

            }
        }

        #endregion
    }
}
