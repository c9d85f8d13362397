/*
 * Computes point P through Topo.calcTrilaterazione3 from two known points A and B and the
 * distances AP and BP, and draws A, B and P in the associated CAD view. Vertex names, coordinates
 * and P's fields are inherited. This class adds the two distances and lists the inherited BAP and
 * ABP as properties to hide. init can take A, B and P from the current CAD selection, recalc
 * writes P's coordinates, and Draw creates or moves the matching topographic points by name.
 */
namespace selbeZa
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using edsLibrary.Geometry;
    using edsLibrary.SDR;
    using edsLibrary;

    /// <summary>
    ///  Oggetto di tipo calcolo: trilaterazione
    /// </summary>
    public class csiCalcTrilaterazione : csiCalcIntersezione
    {
        #region Variabili private

        /// <summary>
        /// Category labels for the property grid; the grid sorts categories by text, so the letter
        /// prefixes order these groups.
        /// </summary>
        private const string catVerticeA = "B) Vertice A noto";
        private const string catVerticeB = "C) Vertice B noto";
        private const string catLati = "D) Lati";
        private const string catVerticeP = "E) Vertice P incognito";

        // Messaggi di errore
        private const string errDomain = "Impossibile effettuare il calcolo";
        private const string errData = "Dati non validi";
        private const string errInput = "Input non valido";
        #endregion

        #region init

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="component">Componente principale</param>
         public csiCalcTrilaterazione(csiComponent component)
            : base(component, 0)
        {
        }

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="component">Componente principale</param>
        /// <param name="index">Indice rispetto alla tabella principale</param>
         public csiCalcTrilaterazione(csiComponent component, int index)
            : base(component, index)
        {
             // This constructor always runs init, so the object picks up the current CAD
             // selection; the one-argument constructor does not.
             init();
        }

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="component">Componente principale</param>
        /// <param name="bInit">true se eseguire l'inizializzazione, false altrimenti</param>
         public csiCalcTrilaterazione(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            // When bInit is false the selection is not read.
            if (bInit)
            {
                init();
            }
        }

        /// <summary>
        /// Valori di default
        /// </summary>
         public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();

            // The selection is read only when a CAD view is associated with this type code.
            if (component.getAssociateCADView(csiType()) != null)
            {
                if (component.getCountSelection("c$") > 0)
                {
                    // The first two selected objects fill A and B and the third fills P, in
                    // selection order, each only if it reports type 523; later objects are ignored
                    // and missing slots keep their values.
                    csiObject[] sel = component.getSelectionObjects("c$", 523);

                    if (sel != null)
                    {
                        if (sel.Length > 0)
                        {
                            if (sel[0].csiType() == 523)
                            {
                                NomeA = sel[0].getVarS("Nome");
                                EstA  = sel[0].getVarD("X");
                                NordA = sel[0].getVarD("Y");
                            }
                        }
                        if (sel.Length > 1)
                        {
                            if (sel[1].csiType() == 523)
                            {
                                NomeB = sel[1].getVarS("Nome");
                                EstB  = sel[1].getVarD("X");
                                NordB = sel[1].getVarD("Y");
                            }
                        }
                        if (sel.Length > 2)
                        {
                            if (sel[2].csiType() == 523)
                            {
                                NomeP = sel[2].getVarS("Nome");
                                // P's coordinates go into the store under "EstP" and "NordP", the
                                // same keys recalc writes.
                                setVar("EstP", sel[2].getVarD("X"));
                                setVar("NordP", sel[2].getVarD("Y"));
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Proprietà

        /// <summary>
        /// Ritorna le icone disponibili per questo oggetto
        /// </summary>
        /// <returns>Numero indice dell'icona</returns>
        public override int getIcon(int mode)
        {
            return 1155;
        }

        /// <summary>
        /// Nome classe
        /// </summary>
        public override string objectName()
        {
            return "CalcTrilaterazione";
        }

        /// <summary>
        /// Tipo csi dell'ggetto
        /// </summary>
        public override int csiType()
        {
            return 3297;
        }

        /// <summary>
        /// Returns only BAP and ABP, the angle values recalc here does not read, since it works
        /// from AP and BP.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> lh = new List<string>();
            lh.AddRange(new string[] { "BAP", "ABP"});
            return lh.ToArray(); ;
        }

        #endregion

        #region Azioni

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The base class gets the action first; "Disegna" is handled here only if the base
            // returns false, and any other unhandled key returns false.
            if (base.ExecuteAction(sender, action, param1, param2, param3))
            { 
                // eseguito in base class
                return true;
            }

            string cmdKey = component.getCommandKey(getCommands(), action);

            switch (cmdKey)
            {
                case "Disegna":
                    Draw(component.getAssociateCADView(csiType()));
                    return true;
            }
            return false;
        }

        #endregion

        #region Disegno

        /// <summary>
        /// For A, B and P, an existing point of type 523 with the same name is moved to the stored
        /// coordinates, or a new one is added at them with z = 0 and named. The three are then
        /// redrawn in the view's draw mode. Nothing happens without a view.
        /// </summary>
        public override void Draw(IEdsCADView cadView)
        {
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
                if (puntoA != null && puntoB != null && puntoP != null)
                {
                    puntoA.redraw(cadView.getCsiDrawMode());
                    puntoB.redraw(cadView.getCsiDrawMode());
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
            // "@create" returns true without computing; name must not be null, since Equals is
            // called on it.
            if (name.Equals("@create"))
            {
                return true;
            }

            point2D A = new point2D(EstA, NordA);
            point2D B = new point2D(EstB, NordB);
            // A and B are only read; after the "@create" check recalc returns true and stores
            // whatever point this call returns.
            point2D P = Topo.calcTrilaterazione3(A, B, AP, BP);

            // x is stored as Est and y as Nord, the same order used to build A and B.
            setVar("EstP", P.x);
            setVar("NordP", P.y);

            return true;
        }
        #endregion

        #region Variabili

        /// <summary>
        /// Lato AP
        /// </summary>
        [SdM(uSdM.m, uSdM.m), DisplayName("AP"),
        Description("Misura del lato AP"),
        Category(catLati)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double AP
        {
            // Distance from A to P, read by recalc together with BP.
            get { return getVarD("AP"); }
            set { setVar("AP", value); }
        }

        /// <summary>
        /// Lato BP
        /// </summary>
        [SdM(uSdM.m, uSdM.m), DisplayName("BP"),
        Description("Misura del lato BP"),
        Category(catLati)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double BP
        {
            get { return getVarD("BP"); }
            set { setVar("BP", value); }
        }

        #endregion
    }
}
