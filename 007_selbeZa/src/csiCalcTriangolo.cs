/*
 * Solves a plane triangle ABC from one of five combinations of the sides AB, BC, AC and the angles
 * at A, B and C. It then derives area, perimeter and vertex coordinates, and can draw the vertices
 * in the associated CAD view. The Input string picks the combination: recalc dispatches on it to
 * one calc method that fills in the missing sides and angles, and then computes the derived values
 * from whatever is stored. Angles are converted to radians with π/200, so 200 is a half turn and
 * 100 a right angle. init can pre-fill vertices and sides from the CAD selection, and
 * ExecuteAction refreshes vertex coordinates from existing points or draws them.
 */
namespace selbeZa
{
    using System;
    using System.Collections.Generic;
    using System.Drawing.Design;
    using System.ComponentModel;
    using edsLibrary.UI;
    using edsLibrary.SDR;
    using edsLibrary.Geometry;
    using edsLibrary;

    /// <summary>
    ///  Oggetto di tipo calcolo: triangolo
    /// </summary>
    public class csiCalcTriangolo : csiCalcObject
    {
        #region variabili private
        /// <summary>
        /// Posibilità di input
        /// </summary>
        public static string[] _ListofInput = { "AB,BC,AC",   // Tre lati
											    "AB,BC,b",    // Due lati + angolo compreso
											    "AB,BC,a",    // Due lati + angolo adiacente al secondo lato
											    "AB,a,b",     // Un lato + due angoli adiacenti
											    "AB,a,c"      // Un lato + due angoli non adiacenti
									          };

        // Categorie
        private const string catVerticeA = "B) Vertice A";
        /// <summary>
        /// Category labels for the property grid; the grid sorts categories by text, so the letter
        /// prefixes order the groups from "A) Generale" onward.
        /// </summary>
        private const string catVerticeB = "C) Vertice B";
        private const string catVerticeC = "D) Vertice C";
        private const string catLati     = "E) Lati";
        private const string catCalcolo  = "F) Calcolo";
        
        // Errori
        private const string errDomain = "Impossibile effettuare il calcolo";
        private const string errData = "Dati non validi";
        private const string errInput = "Input non valido";
        #endregion

        #region classe per l'input

        /// <summary>
        /// Type converter attached to Input, so the property grid offers the five _ListofInput
        /// strings as a drop-down list and accepts no other value.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            // This override indicates that the property offers a list of standard values
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            // This override indicates that the user can't type in their own value.
            // The value must be one from the list.
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            // This method returns the valid values of the Input property as string array.
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The list is returned only for a property named "Input"; for any other property
                // the converter returns null.
                if (context.PropertyDescriptor.Name.Equals("Input"))
                {
                    return new StandardValuesCollection(_ListofInput);
                }
                else return null;
            }
        }

        #endregion
        #region init
        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="component">Componente principale</param>
        public csiCalcTriangolo(csiComponent component)
            : base(component, 0)
        {
        }

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="component">Componente principale</param>
        /// <param name="index">Indice rispetto alla tabella principale</param>
        public csiCalcTriangolo(csiComponent component, int index)
            : base(component, index)
        {
            // This constructor always runs init, so the object picks up the current CAD selection;
            // the one-argument constructor does not.
            init();
        }

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="component">Componente principale</param>
        /// <param name="bInit">true se eseguire l'inizializzazione, false altrimenti</param>
        public csiCalcTriangolo(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            // When bInit is false, neither the selection nor the default Input is applied.
            if (bInit)
            {
                init();
            }
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        /// <summary>
        /// Fills vertices, sides and Input from the CAD selection, or only a default Input when no
        /// CAD view is associated.
        /// </summary>
        public override void init()
        {
            base.init();


            // The selection is read only when a CAD view is associated with this type code;
            // otherwise the else branch below only fills in a missing Input.
            if (component.getAssociateCADView(csiType()) != null)
            {
                if (component.getCountSelection("c$") > 0)
                {
                    // The first three selected objects become A, B and C in selection order, each
                    // only if it reports type 523. Later objects are ignored, and a slot without a
                    // matching object keeps its earlier name and coordinates.
                    csiObject[] sel = component.getSelectionObjects("c$", 523);

                    if (sel != null)
                    {
                        if (sel.Length > 0)
                        {
                            if (sel[0].csiType() == 523)
                            {
                                setVar("NomeA",  sel[0].getVarS("Nome"));
                                setVar("EstA",   sel[0].getVarD("X"));
                                setVar("NordA",  sel[0].getVarD("Y"));
                            }
                        }
                        if (sel.Length > 1)
                        {
                            if (sel[1].csiType() == 523)
                            {
                                setVar("NomeB",  sel[1].getVarS("Nome"));
                                setVar("EstB",  sel[1].getVarD("X"));
                                setVar("NordB",  sel[1].getVarD("Y"));
                            }
                        }
                        if (sel.Length > 2)
                        {
                            if (sel[2].csiType() == 523)
                            {
                                setVar("NomeC",  sel[2].getVarS("Nome"));
                                setVar("EstC",  sel[2].getVarD("X"));
                                setVar("NordC",  sel[2].getVarD("Y"));
                            }
                        }
                    }

                    // Taking vertices from a selection resets the mode to three sides, because the
                    // three distances set below are exactly the inputs calc3L needs.
                    setVar("Input", _ListofInput[0]);

                    // Sides are measured between the coordinates stored after the copy, so with
                    // fewer than three selected points a missing vertex contributes whatever
                    // coordinates it already had.
                    setVar("AB", geometry.calcDist(EstA, NordA, EstB, NordB));
                    setVar("BC", geometry.calcDist(EstB, NordB, EstC, NordC));
                    setVar("AC", geometry.calcDist(EstA, NordA, EstC, NordC));
                }
            }
            else
                if (Input.Equals("") || Input.Equals("0"))
                {
                    // Without a CAD view, an empty or "0" Input is replaced by the three-sides
                    // mode. With a CAD view but an empty selection, Input is left as it is.
                    setVar("Input", _ListofInput[0]);
                }
        }

        #endregion

        #region Proprietà

        /// <summary>
        /// Input di dati
        /// </summary>
        [DisplayName("Tipo inserimento"),
        Description("Parametri di input:\nAB,BC,b: due lati + angolo compreso\nAB,a,c: un lato + 2 angoli non adiacenti"), 
        Category("A) Generale"),
         TypeConverter(typeof(objStringConverter))]
        public string Input
        {
            // recalc compares this value with Equals against the _ListofInput entries, so it must
            // match one exactly; any other string makes recalc show a prompt and compute nothing.
            get { return getVarS("Input"); }
            set { setVar("Input", value); }
        }

        /// <summary>
        /// Nome classe
        /// </summary>
        public override string objectName()
        {
            return "CalcTriangolo";
        }

        /// <summary>
        /// Tipo csi dell'ggetto
        /// </summary>
        public override int csiType()
        {
            return 3300;
        }

        /// <summary>
        /// Ritorna le icone disponibili per questo oggetto
        /// </summary>
        /// <returns>Numero indice dell'icona</returns>
        public override int getIcon(int mode)
        {
            return 1155;
        }

        /// <summary>
        /// Lista dei comandi
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Starts from the base commands, or from an empty dictionary if the base returns null,
            // and appends "Disegna" only when a CAD view is associated.
            Dictionary<string, csiActionCommand> vCommands = base.getCommands();

            if (vCommands == null)
            {
                vCommands = new Dictionary<string, csiActionCommand>();
            }

            if (component.getAssociateCADView(csiType()) != null)
            {
                csiActionCommand cmd = new csiActionCommand(component, this);
                cmd.bSend2obj = true;
                // One past the current count, so the new command is numbered after the base ones;
                // ExecuteAction maps an action back to this title through getCommandKey.
                cmd.cmd = vCommands.Count + 1;
                cmd.icon = 1058;
                cmd.ot_type = csiType();
                cmd.title = "Disegna";
                cmd.bDataEditView = true;
                cmd.bDataListView = true;

                // Keyed by title, so Add throws ArgumentException if the dictionary already holds
                // a "Disegna" entry.
                vCommands.Add(cmd.title, cmd);
            }

            return vCommands;
        }

        /// <summary>
        /// Azioni sui comandi di questo oggetto
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The base class gets the action first; only when it returns false is the key resolved
            // here. getCommands rebuilds the dictionary on every call.
            if (base.ExecuteAction(sender, action, param1, param2, param3))
            {
                // eseguito in base class
                return true;
            }

            string cmdKey = component.getCommandKey(getCommands(), action);

            switch (cmdKey)
            {
                // "Aggiorna" copies the current coordinates of existing points named NomeA, NomeB
                // and NomeC back into the vertices; a name with no matching point leaves that
                // vertex unchanged. Nothing is recalculated, and after the break the method
                // returns false.
                case "Aggiorna":
                    csiPuntoTopografico cpTopo = (csiPuntoTopografico)component.getObject(523,
                                    "Nome", NomeA);
                    if (cpTopo != null)
                    {
                        EstA   = cpTopo.X;
                        NordA  = cpTopo.Y;
                    }
                    cpTopo = (csiPuntoTopografico)component.getObject(523,
                                    "Nome", NomeB);
                    if (cpTopo != null)
                    {
                        EstB   = cpTopo.X;
                        NordB  = cpTopo.Y;
                    }
                    cpTopo = (csiPuntoTopografico)component.getObject(523,
                                    "Nome", NomeC);
                    if (cpTopo != null)
                    {
                        EstC   = cpTopo.X;
                        NordC  = cpTopo.Y;
                    }
                    break;
                // "Disegna" creates, or moves, a point of type 523 for each vertex by name at the
                // stored coordinates, then redraws the three. It returns true even when no CAD
                // view is associated, in which case nothing is drawn.
                case "Disegna":
                        IEdsCADView cadView = component.getAssociateCADView(csiType());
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

                             if (puntoA != null && puntoB != null && puntoC != null)
                             {
                                 puntoA.redraw(cadView.getCsiDrawMode());
                                 puntoB.redraw(cadView.getCsiDrawMode());
                                 puntoC.redraw(cadView.getCsiDrawMode());
                        }
                    }
                    return true;
            }

            return false;
        }
        #endregion

        #region Calcolo
        /// <summary>
        /// Ricalcolo
        /// </summary>
        public override bool recalc(string name)
        {
            // "@create" returns success without computing; name must not be null. Otherwise one
            // calc method fills the missing values, then area is written as ½·AB·BC·sin B, the two
            // sides meeting at B, and perimeter as AB + BC + AC. Example: AB = 3, BC = 4, B = 100
            // give area 6 and, with AC = 5, perimeter 12.
            if (name.Equals("@create"))
            {
                return true;
            }

            // Each branch compares Input with a list entry by index, so the order of _ListofInput
            // must match the order of these branches.
            if (Input.Equals(_ListofInput[0]))  // Tre lati
            {
                 calc3L();
            }
            else if (Input.Equals(_ListofInput[1]))  // Due lati + angolo compreso
            {
                calc2L_Acompreso();
            }
            else if (Input.Equals(_ListofInput[2]))  // Due lati + angolo adiacente al secondo lato
            {
                calc2L_Aadiacente();
            }
            else if (Input.Equals(_ListofInput[3])) // Un lato + due angoli adiacenti
            {
                calc1L_Aadiacenti();
            }
            else if (Input.Equals(_ListofInput[4])) // Un lato + due angoli non adiacenti
            {
                calc1L_Anonadiacenti();
            }
            else
            {
                // An unknown mode shows a prompt and returns true before any derived value or
                // coordinate is written.
                csiActionCommand.ShowMessage(component, this, "Selezionare il tipo di input");
                return true;
            }

            // Calcolo Area
            setVar("Area",  0.5 * AB * BC * Math.Sin(AngoloB * Math.PI / 200));

            // Calcolo perimetro
            setVar("Perimetro", AC + AB + BC);

            // Calcolo EstB, NordB,Estc e Nordc
            EstB = EstA + AB * Math.Sin(AngoloA * Math.PI / 200);
            // The calc methods return nothing, so these lines run after every valid mode using
            // whatever sides and angles are stored, including values left from before when a
            // method stopped early. B is placed AB from A along direction AngoloA, measured from
            // north towards east. Example: A(0,0), AB = 3, AngoloA ≈ 59.0334 (sine 0.8, cosine
            // 0.6) give EstB = 2.4, NordB = 1.8.
            NordB = NordA + AB * Math.Cos(AngoloA * Math.PI / 200);
            // C is put AC due east of A, on A's north, so only A's coordinates are inputs here and
            // B and C are overwritten. Example: A(0,0), AC = 5 give C(5, 0).
            EstC = EstA + AC;
            NordC = NordA;

            return true;
        }

        /// <summary>
        /// Uses the law of cosines for each angle from the three sides, converting radians to the
        /// 200-per-half-turn unit. Example: AB = 3, BC = 4, AC = 5 give cos A = 18/30 = 0.6, A ≈
        /// 59.0334; cos B = 0, B = 100; cos C = 0.8, C ≈ 40.9666. The three add up to 200.
        /// </summary>
        public void calc3L()
        {
            // Any side zero or negative ends the method silently, with no message and no angle
            // changed.
            if (AC <= 0 || AB <= 0 || BC <= 0) 
                return;
            try
            {
                // AngoloA
                double val = (AC * AC + AB * AB - BC * BC) / (2 * AC * AB);
                // A cosine outside [-1, 1] means the sides cannot close; for example AB = 1, BC =
                // 2, AC = 5 give 22/10 = 2.2. The check stops before Math.Acos would return NaN,
                // and angles written earlier in this method stay.
                if (val < -1 || val > 1)
                {
                    csiActionCommand.ShowMessage(component, this, errDomain);
                    return;
                }
                AngoloA = Math.Acos(val) * 200 / Math.PI;
                // AngoloB
                val = (BC * BC + AB * AB - AC * AC) / (2 * BC * AB);
                if (val < -1 || val > 1)
                {
                    csiActionCommand.ShowMessage(component, this, errDomain);
                    return;
                }
                AngoloB = Math.Acos(val) * 200 / Math.PI;
                // AngoloC
                val = (BC * BC + AC * AC - AB * AB) / (2 * BC * AC);
                if (val < -1 || val > 1)
                {
                    csiActionCommand.ShowMessage(component, this, errDomain);
                    return;
                }
                AngoloC = Math.Acos(val) * 200 / Math.PI;
            }
            catch
            {
                // Any exception raised by the steps above is reported with the same message
                // instead of propagating.
                csiActionCommand.ShowMessage(component, this, errDomain);
                return;
            }
        }

        /// <summary>
        /// Needs AB, BC and AngoloB, the angle between them. AC comes from the law of cosines, then
        /// A and C from the cosine formula as in calc3L. Example: AB = 3, BC = 4, B = 100 give AC =
        /// 5, A ≈ 59.0334, C ≈ 40.9666.
        /// </summary>
        public void calc2L_Acompreso()
        {
            // A zero or negative input ends the method silently.
            if (AB <= 0 || BC <= 0 || AngoloB <= 0) 
                return;
            try
            {
                AC = Math.Sqrt(BC * BC + AB * AB - 2 * BC * AB *
                                                         Math.Cos(AngoloB * Math.PI / 200));
                // AngoloA
                double val = (AC * AC + AB * AB - BC * BC) / (2 * AC * AB);
                // AC is already written when this check runs, so it keeps its new value even if an
                // angle fails.
                if (val < -1 || val > 1)
                {
                    csiActionCommand.ShowMessage(component, this, errDomain);
                    return;
                }
                AngoloA = Math.Acos(val) * 200 / Math.PI;
                // AngoloC
                val = (BC * BC + AC * AC - AB * AB) / (2 * BC * AC);
                if (val < -1 || val > 1)
                {
                    csiActionCommand.ShowMessage(component, this, errDomain);
                    return;
                }
                AngoloC = Math.Acos(val) * 200 / Math.PI;
            }
            catch
            {
                csiActionCommand.ShowMessage(component, this, errDomain);
                return;
            }
        }

        /// <summary>
        /// Needs AB, BC and AngoloA. The law of sines gives sin C = AB·sin A / BC, then B = 200 − A
        /// − C, and AC follows by the law of cosines. Math.Asin returns at most a quarter turn, so
        /// C is never above 100. Example: AB = 3, BC = 4, A ≈ 59.0334 (sine 0.8) give sin C = 0.6,
        /// C ≈ 40.9666, B = 100, AC = 5.
        /// </summary>
        public void calc2L_Aadiacente()
        {
            if (AB <= 0 || BC <= 0 || AngoloA <= 0) 
                return;
            try
            {
                // AngoloC
                double val = AB / BC * Math.Sin(AngoloA * Math.PI / 200);
                // A sine above 1 stops the method with a message; for example AB = 3, BC = 1 with
                // sin A = 0.8 gives 2.4.
                if (val < -1 || val > 1)
                {
                    csiActionCommand.ShowMessage(component, this, errDomain);
                    return;
                }
                AngoloC = Math.Asin(val) * 200 / Math.PI;
                AngoloB = 200 - AngoloA - AngoloC;
                // The three angles must add up to 200; a non-positive B stops the method before AC
                // is computed, with C already written.
                if (AngoloB <= 0)
                {
                    csiActionCommand.ShowMessage(component, this, errDomain);
                    return;
                }
                // Lato AC
                AC = Math.Sqrt(BC * BC + AB * AB - 2 * BC * AB *
                                                         Math.Cos(AngoloB * Math.PI / 200));
            }
            catch
            {
                csiActionCommand.ShowMessage(component, this, errDomain);
                return;
            }
        }
        /// <summary>
        /// Needs AB and the angles at its two ends, A and B. C = 200 − A − B, BC comes from BC /
        /// sin A = AB / sin C, and AC from the law of cosines with B. Example: AB = 3, A ≈ 59.0334,
        /// B = 100 give C ≈ 40.9666, BC = 3·0.8/0.6 = 4, AC = 5.
        /// </summary>
        public void calc1L_Aadiacenti()
        {
            if (AB <= 0 || AngoloA <= 0 || AngoloB <= 0) 
                return;
            try
            {
                AngoloC = 200 - AngoloA - AngoloB;
                // A non-positive C means A + B reaches 200; the message is shown and BC and AC are
                // not written.
                if (AngoloC <= 0)
                {
                    csiActionCommand.ShowMessage(component, this, errDomain);
                    return;
                }
                BC = AB * Math.Sin(AngoloA * Math.PI / 200) / Math.Sin(AngoloC * Math.PI / 200);
                AC = Math.Sqrt(BC * BC + AB * AB - 2 * BC * AB *
                                                         Math.Cos(AngoloB * Math.PI / 200));
            }
            catch
            {
                csiActionCommand.ShowMessage(component, this, errDomain);
                return;
            }
        }
        /// <summary>
        /// Needs AB, A and C. BC comes from the law of sines, then B = 200 − A − C, then AC from
        /// the law of cosines. Example: AB = 3, A ≈ 59.0334, C ≈ 40.9666 give BC = 4, B = 100, AC =
        /// 5.
        /// </summary>
        public void calc1L_Anonadiacenti()
        {
            if (AB <= 0 || AngoloA <= 0 || AngoloC <= 0) 
                return;
            try
            {
                // BC is written before B is checked, so a failed check below still leaves the new
                // BC.
                BC = AB * Math.Sin(AngoloA * Math.PI / 200) / Math.Sin(AngoloC * Math.PI / 200);
                AngoloB = 200 - AngoloA - AngoloC;
                if (AngoloB <= 0)
                {
                    csiActionCommand.ShowMessage(component, this, errDomain);
                    return;
                }
                AC = Math.Sqrt(BC * BC + AB * AB - 2 * BC * AB *
                                                         Math.Cos(AngoloB * Math.PI / 200));
            }
            catch
            {
                // Unlike the other calc methods, a failure here is thrown to the caller as an
                // Exception carrying errDomain, not shown as a message.
                throw new Exception(errDomain);
            }
        }
        #endregion

        #region Variabili

        /// <summary>
        /// Nome del vertice A
        /// </summary>
        [DisplayName("Nome"), 
        Description("Nome del vertice A"), 
        Category(catVerticeA)]
        public string NomeA
        {
            // "Aggiorna" and "Disegna" look points up by this name, so it links vertex A to a
            // topographic point.
            get { return getVarS("NomeA"); }
            set { setVar("NomeA", value); }
        }

        /// <summary>
        /// X (est) vertice A
        /// </summary>
        [SdM(uSdM.m, uSdM.m),
        DisplayName("Est/X"),
        Description("Coordinata Est/X del vertice A"), 
        Category(catVerticeA)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double EstA
        {
            // Est is X and Nord is Y: init copies X and Y from the selected point into these, and
            // drawing builds point3D(Est, Nord, 0). recalc builds B and C from A's coordinates.
            get { return getVarD("EstA"); }
            set { setVar("EstA", value); }
        }

        /// <summary>
        /// Y (nord) vertice A
        /// </summary>
        [SdM(uSdM.m, uSdM.m),
        DisplayName("Nord/Y"), 
        Description("Coordinata Nord/Y del vertice A"), 
        Category(catVerticeA)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double NordA
        {
            get { return getVarD("NordA"); }
            set { setVar("NordA", value); }
        }

        /// <summary>
        /// Angolo A
        /// </summary>
        [SdM(uSdM.grado_c, uSdM.grado_c),
        DisplayName("Angolo"),
        Description("Lettura dell'angolo in A"),
        Category(catVerticeA)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double AngoloA
        {
            // Stored in the grado_c unit; the calc code multiplies by π/200 to get radians. It is
            // an input in the modes whose list entry contains "a" and is computed in the other
            // two.
            get { return getVarD("AngoloA"); }
            set { setVar("AngoloA", value); }
        }

        /// <summary>
        /// Nome del vertice B
        /// </summary>
        [DisplayName("Nome"),
        Description("Nome del vertice B"),
        Category(catVerticeB)]
        public string NomeB
        {
            get { return getVarS("NomeB"); }
            set { setVar("NomeB", value); }
        }

        /// <summary>
        /// X (est) vertice B
        /// </summary>
        [SdM(uSdM.m, uSdM.m),
        DisplayName("Est/X"),
        Description("Coordinata Est/X del vertice B"),
        Category(catVerticeB)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double EstB
        {
            // Overwritten by every recalc with a valid mode, so an edit here lasts only until the
            // next recalculation.
            get { return getVarD("EstB"); }
            set { setVar("EstB", value); }
        }

        /// <summary>
        /// Y (nord) vertice B
        /// </summary>
        [SdM(uSdM.m, uSdM.m),
        DisplayName("Nord/Y"),
        Description("Coordinata Nord/Y del vertice B"),
        Category(catVerticeB)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double NordB
        {
            get { return getVarD("NordB"); }
            set { setVar("NordB", value); }
        }

        /// <summary>
        /// Angolo B
        /// </summary>
        [SdM(uSdM.grado_c, uSdM.grado_c),
        DisplayName("Angolo"),
        Description("Lettura dell'angolo in B"),
        Category(catVerticeB)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double AngoloB
        {
            // An input in the modes whose list entry contains "b", computed otherwise; recalc
            // always reads it for the area.
            get { return getVarD("AngoloB"); }
            set { setVar("AngoloB", value); }
        }

        /// <summary>
        /// Nome del vertice C
        /// </summary>
        [DisplayName("Nome"),
        Description("Nome del vertice C"),
        Category(catVerticeC)]
        public string NomeC
        {
            get { return getVarS("NomeC"); }
            set { setVar("NomeC", value); }
        }

        /// <summary>
        /// X (est) vertice C
        /// </summary>
        [SdM(uSdM.m, uSdM.m),
        DisplayName("Est/X"),
        Description("Coordinata Est/X del vertice C"), 
        Category(catVerticeC)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double EstC
        {
            // Overwritten by every recalc with a valid mode, which puts C due east of A.
            get { return getVarD("EstC"); }
            set { setVar("EstC", value); }
        }

        /// <summary>
        /// Y (nord) vertice C
        /// </summary>
        [SdM(uSdM.m, uSdM.m),
        DisplayName("Nord/Y"), 
        Description("Coordinata Nord/Y del vertice C"), 
        Category(catVerticeC)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double NordC
        {
            get { return getVarD("NordC"); }
            set { setVar("NordC", value); }
        }

        /// <summary>
        /// Angolo C
        /// </summary>
        [SdM(uSdM.grado_c, uSdM.grado_c),
        DisplayName("Angolo"),
        Description("Lettura dell'angolo in C"),
        Category(catVerticeC)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double AngoloC
        {
            // An input only in the "AB,a,c" mode; the other modes compute it.
            get { return getVarD("AngoloC"); }
            set { setVar("AngoloC", value); }
        }

        /// <summary>
        /// Lato AB
        /// </summary>
        [SdM(uSdM.m, uSdM.m), 
        DisplayName("AB"), 
        Description("Misura del lato AB"),
        Category(catLati)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double AB
        {
            // AB is an input in every mode, and each calc method returns silently when it is zero
            // or negative.
            get { return getVarD("AB"); }
            set
            {
                setVar("AB", value);
            }
        }

        /// <summary>
        /// Lato BC
        /// </summary>
        [SdM(uSdM.m, uSdM.m), 
        DisplayName("BC"), 
        Description("Misura del lato BC"),
        Category(catLati)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double BC
        {
            // An input in the modes starting "AB,BC", computed by the law of sines in the other
            // two.
            get { return getVarD("BC"); }
            set { setVar("BC", value); }
        }

        /// <summary>
        /// Lato AC
        /// </summary>
        [SdM(uSdM.m, uSdM.m), 
        DisplayName("AC"), 
        Description("Misura del lato AC"),
        Category(catLati)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double AC
        {
            // An input only in the three-sides mode; every other mode computes it by the law of
            // cosines.
            get { return getVarD("AC"); }
            set { setVar("AC", value); }
        }

        /// <summary>
        /// Read-only here; only recalc writes it through setVar("Area"), so it shows the result of
        /// the last recalculation.
        /// </summary>
        [SdM(uSdM.m, uSdM.m),
        DisplayName("Area"),
        Description("Area"),
        Category("A) Generale")]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Area
        {
            get { return getVarD("Area"); }
        }

        /// <summary>
        /// Read-only; recalc writes the sum of the three stored sides.
        /// </summary>
        [SdM(uSdM.m, uSdM.m),
        DisplayName("Perimetro"),
        Description("Perimetro"),
        Category("A) Generale")]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Perimetro
        {
            get { return getVarD("Perimetro"); }
        }
        #endregion
    }

}
