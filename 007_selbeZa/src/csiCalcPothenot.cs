/*
 * Computes the coordinates of point P through Topo.calcPothenot from three known points A, B and C
 * and the two angles BAP and ABP, and draws the four points in the associated CAD view. The C
 * vertex name and coordinates are declared here. The A, B and P values, the two angles and
 * LineeCostruzione are inherited. init can pre-fill A, B, C and P from the current CAD selection.
 * recalc writes the result into EstP and NordP, and Draw (also reached through the "Disegna"
 * action) creates or moves the matching topographic points by name and redraws them. Every value
 * is kept in the object's variable store under a string key, read by getVarS/getVarD and written
 * by setVar.
 */
namespace selbeZa
{
    using System;
    using System.ComponentModel;
    using edsLibrary.Geometry;
    using edsLibrary.SDR;
    using edsLibrary;

    /// <summary>
    ///  Oggetto di tipo calcolo: Pothenot
    /// </summary>
    public class csiCalcPothenot : csiCalcIntersezione
    {
        #region Variabili private

        /// <summary>
        /// Category label that groups the C properties in the property grid; the grid sorts
        /// categories by their text, so the "D)" prefix places this group after the inherited ones.
        /// </summary>
        private const string catPuntoC = "D) Punto C";

        #endregion

        #region init

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="component">Componente principale</param>
        public csiCalcPothenot(csiComponent component)
            : base(component, 0)
        {
        }

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="component">Componente principale</param>
        /// <param name="index">Indice rispetto alla tabella principale</param>
        public csiCalcPothenot(csiComponent component, int index)
            : base(component, index)
        {
            // This constructor always runs init, so the new object picks up the current CAD
            // selection; the one-argument constructor above does not.
            init();
        }

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="component">Componente principale</param>
        /// <param name="bInit">true se eseguire l'inizializzazione, false altrimenti</param>
        public csiCalcPothenot(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            // When bInit is false the object is built without reading the selection or running the
            // base init.
            if (bInit)
            {
                init();
            }
        }

        /// <summary>
        /// Copies names and coordinates of selected points into the vertices, after the base
        /// initialisation.
        /// </summary>
        public override void init()
        {
            // Runs first, so the values copied from the selection below are written after whatever
            // the base sets.
            base.init();

            // The selection is read only when a CAD view is associated with this object's type
            // code; otherwise the stored values stay as they are.
            if (component.getAssociateCADView(csiType()) != null)
            {
                if (component.getCountSelection("c$") > 0)
                {
                    // Objects are taken in selection order: the first fills A, the second B, the
                    // third C and the fourth P, and any further ones are ignored. A slot whose
                    // object does not report type 523, or that lies beyond the selection length,
                    // keeps its earlier values.
                    csiObject[] sel = component.getSelectionObjects("c$", 523);

                    if (sel != null)
                    {
                        if (sel.Length > 0)
                        {
                            if (sel[0].csiType() == 523)
                            {
                                NomeA = sel[0].getVarS("Nome");
                                EstA = sel[0].getVarD("X");
                                NordA = sel[0].getVarD("Y");
                            }
                        }
                        if (sel.Length > 1)
                        {
                            if (sel[1].csiType() == 523)
                            {
                                NomeB = sel[1].getVarS("Nome");
                                EstB = sel[1].getVarD("X");
                                NordB = sel[1].getVarD("Y");
                            }
                        }
                        if (sel.Length > 2)
                        {
                            if (sel[2].csiType() == 523)
                            {
                                NomeC = sel[2].getVarS("Nome");
                                EstC = sel[2].getVarD("X");
                                NordC = sel[2].getVarD("Y");
                            }
                        }
                        if (sel.Length > 3)
                        {
                            if (sel[3].csiType() == 523)
                            {
                                NomeP = sel[3].getVarS("Nome");
                                EstP = sel[3].getVarD("X");
                                NordP = sel[3].getVarD("Y");
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Proprietà

        /// <summary>
        /// Nome classe
        /// </summary>
        public override string objectName()
        {
            return "CalcPothenot";
        }

        /// <summary>
        /// Tipo csi dell'ggetto
        /// </summary>
        public override int csiType()
        {
            return 3302;
        }

        public override int getIcon(int mode)
        {
            return 1160;
        }
        #endregion

        #region Azioni

        /// <summary>
        /// "Disegna" is matched before the base class sees the action, so that command always runs
        /// Draw here; any other key is passed to the base.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Maps the numeric action back to a command title through the dictionary built by
            // getCommands.
            string cmdKey = component.getCommandKey(getCommands(), action);

            switch (cmdKey)
            {
                case "Disegna":
                    Draw(component.getAssociateCADView(csiType()));
                    return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        #endregion

        #region Disegno

        /// <summary>
        /// For each of A, B, C and P, looks up a point of type 523 by name. If none exists, a new
        /// one is added at the stored Est/Nord with z = 0 and given the name; otherwise the found
        /// point is moved to the stored coordinates. Lookups are by name, so renaming a vertex
        /// makes Draw work on a different point.
        /// </summary>
        public override void Draw(IEdsCADView cadView)
        {
            // With no view nothing is created, moved or redrawn.
            if (cadView != null)
            {
                csiPuntoTopografico puntoA = (csiPuntoTopografico)component.getObject(523,
                                    "Nome", NomeA);
                if (puntoA == null)
                {
                    puntoA = csiPuntoTopografico.add(component, "", new point3D(EstA, NordA, 0));
                    puntoA.Nome = NomeA;
                }
                else
                {
                    puntoA.X = EstA;
                    puntoA.Y = NordA;
                }

                csiPuntoTopografico puntoB = (csiPuntoTopografico)component.getObject(523,
                                    "Nome", NomeB);
                if (puntoB == null)
                {
                    puntoB = csiPuntoTopografico.add(component, "", new point3D(EstB, NordB, 0));
                    puntoB.Nome = NomeB;
                }
                else
                {
                    puntoB.X = EstB;
                    puntoB.Y = NordB;
                }

                csiPuntoTopografico puntoC = (csiPuntoTopografico)component.getObject(523,
                                    "Nome", NomeC);
                if (puntoC == null)
                {
                    puntoC = csiPuntoTopografico.add(component, "", new point3D(EstC, NordC, 0));
                    puntoC.Nome = NomeC;
                }
                else
                {
                    puntoC.X = EstC;
                    puntoC.Y = NordC;
                }

                csiPuntoTopografico puntoP = (csiPuntoTopografico)component.getObject(523,
                                    "Nome", NomeP);
                if (puntoP == null)
                {
                    puntoP = csiPuntoTopografico.add(component, "", new point3D(EstP, NordP, 0));
                    puntoP.Nome = NomeP;
                }
                else
                {
                    puntoP.X = EstP;
                    puntoP.Y = NordP;
                }
                // Redraws all four points with the view's current draw mode, only after every
                // coordinate has been updated.
                if (puntoA != null && puntoB != null && puntoC != null && puntoP != null)
                {
                    puntoA.redraw(cadView.getCsiDrawMode());
                    puntoB.redraw(cadView.getCsiDrawMode());
                    puntoC.redraw(cadView.getCsiDrawMode());
                    puntoP.redraw(cadView.getCsiDrawMode());

                    // Linee di costruzione
                    _ = LineeCostruzione;
                    
                }
            }

        }
        #endregion

        #region Calcolo
        /// <summary>
        /// Ricalcolo
        /// </summary>
        public override bool recalc(string name)
        {
            // The "@create" call returns success without computing and leaves P untouched; name
            // must not be null, since Equals is called on it.
            if (name.Equals("@create"))
            {
                return true;
            }

            tPoint A = new tPoint(EstA, NordA);
            tPoint B = new tPoint(EstB, NordB);
            tPoint C = new tPoint(EstC, NordC);
            // Only A, B and C are read as points; BAP and ABP are wrapped in tAngle before the
            // call.
            tPoint P = Topo.calcPothenot(A, B, C, new tAngle(BAP), new tAngle(ABP));

            // On a null result false is returned and EstP and NordP keep their previous values.
            if (object.Equals(P, null)) return false;

            // Only P is written; A, B and C are inputs that recalc never changes.
            EstP = P.E();
            NordP = P.N();

            return true;
        }
        #endregion

        #region Variabili

        /// <summary>
        /// Nome del vertice C
        /// </summary>
        [DisplayName("Nome"), 
        Description("Nome del punto C"), 
        Category(catPuntoC)]
        public string NomeC
        {
            // Stored under the key "NomeC"; Draw uses this name to find or create the C point.
            get { return getVarS("NomeC"); }
            set { setVar("NomeC", value); }
        }

        /// <summary>
        /// X (est) vertice C
        /// </summary>
        [SdM(uSdM.m, uSdM.m),
        DisplayName("Est/X"),
        Description("Coordinata Est/X del punto C"), 
        Category(catPuntoC)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double EstC
        {
            // Est maps to X and Nord to Y, matching how init reads X and Y from the selected point
            // and how Draw builds point3D(Est, Nord, 0).
            get { return getVarD("EstC"); }
            set { setVar("EstC", value); }
        }

        /// <summary>
        /// Y (nord) vertice C
        /// </summary>
        [SdM(uSdM.m, uSdM.m),
        DisplayName("Nord/Y"),
        Description("Coordinata Nord/Y del punto C"), 
        Category(catPuntoC)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double NordC
        {
            get { return getVarD("NordC"); }
            set { setVar("NordC", value); }
        }
        #endregion
    }

}
