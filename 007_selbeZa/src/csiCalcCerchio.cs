/*
 * Finds the circle through three plane points A, B and C and keeps those vertices in step with
 * topographic point objects of type 523. When a CAD view is associated with this type, init can
 * prefill the vertices from the "c$" selection. The Aggiorna command copies coordinates in from
 * points found by name. Disegna writes them back out, creating missing points, then redraws.
 * recalc hands the three East/North pairs to Topo.calcCerchio3p and stores centre and radius only
 * when a centre comes back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCalcCerchio : csiCalcObject
    {
        /// <summary>
        /// Claims exclusive standard values but returns null for every property, so it supplies no
        /// drop-down list.
        /// </summary>
        private class objStringConverter : StringConverter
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
                return null;

            }
        }

        /// <summary>
        /// Each entry names a combination of three known quantities as one comma-separated string.
        /// </summary>
        public static string[] _ListofInput = new string[] {
                    "AB,BC,AC"
                    , "AB,BC,b"
                    , "AB,BC,a"
                    , "AB,a,b"
                    , "AB,a,c"
        };
        /// <summary>
        /// Category labels; their letter prefixes order the groups in the property grid.
        /// </summary>
        private const string catPuntoA = "B) Punto A";
        private const string catPuntoB = "C) Punto B";
        private const string catPuntoC = "D) Punto C";
        private const string catCerchio = "E) Cerchio";
        private const string catCalcolo = "F) Calcolo";
        private const string errDomain = "Impossibile effettuare il calcolo";
        private const string errData = "Dati non validi";
        private const string errInput = "Input non valido";
        /// <summary>
        /// Unlike the two overloads below, this constructor never calls init, so no selection
        /// prefill happens.
        /// </summary>
        public csiCalcCerchio(csiComponent component) : base(component, 0) { }

        public csiCalcCerchio(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiCalcCerchio(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
            // Prefill needs both an associated CAD view for this type and a non-empty c$
            // selection; without either, the vertices keep their stored values.
            if (!Equals(component.getAssociateCADView(csiType()), null))
            {
                //SE c$ CONTIENE PUNTI, PRENDE I PRIMI 3 OGGETTI
                if (component.getCountSelection("c$") > 0)
                {
                    // Objects are requested with type 523, and each slot is type-checked again
                    // before copying; the point's X goes to Est and its Y to Nord.
                    csiObject[] ptphook = component.getSelectionObjects("c$", 523);
                    if (!Equals(ptphook, null))
                    {
                        // Slots are filled independently: two selected points set A and B and
                        // leave C untouched, and a slot holding a non-523 object is skipped
                        // without moving later objects into it.
                        if (ptphook.Length > 0)
                        {
                            if (ptphook[0].csiType() == 523)
                            {
                                setVar("NomeA", ptphook[0].getVarS("Nome"));
                                setVar("EstA", ptphook[0].getVarD("X"));
                                setVar("NordA", ptphook[0].getVarD("Y"));
                            }
                        }
                        if (ptphook.Length > 1)
                        {
                            if (ptphook[1].csiType() == 523)
                            {
                                setVar("NomeB", ptphook[1].getVarS("Nome"));
                                setVar("EstB", ptphook[1].getVarD("X"));
                                setVar("NordB", ptphook[1].getVarD("Y"));
                            }
                        }
                        if (ptphook.Length > 2)
                        {
                            if (ptphook[2].csiType() == 523)
                            {
                                setVar("NomeC", ptphook[2].getVarS("Nome"));
                                setVar("EstC", ptphook[2].getVarD("X"));
                                setVar("NordC", ptphook[2].getVarD("Y"));
                            }
                        }
                    }
                }
            }
        }

        public override string objectName()
        {
            return "CalcCerchio";
        }

        public override int csiType()
        {
            return 3316;
        }

        public override int getIcon(int mode)
        {
            return 1239;
        }

        /// <summary>
        /// Disegna is added only when a CAD view is associated with this type, numbered one past
        /// the current count (three base commands give 4); a null base result starts from an empty
        /// dictionary.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> ret = base.getCommands();
            if (Equals(ret, null))
                ret = new Dictionary<string, csiActionCommand>();

            if (!Equals(component.getAssociateCADView(csiType()), null))
            {
                csiActionCommand ac = (csiActionCommand)new csiActionCommand(component, this);
                ac.bSend2obj = true;
                ac.cmd = ret.Count + 1;
                ac.icon = 1058;
                ac.ot_type = csiType();
                ac.title = "Disegna";
                ac.bDataEditView = true;
                ac.bDataListView = true;
                // The dictionary is keyed by title, so Add throws ArgumentException if the base
                // already holds a Disegna entry.
                ret.Add(ac.title, ac);
            }
            return ret;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The numeric action is mapped back to its command title, so the branches below
            // compare titles, not numbers.
            string command = component.getCommandKey(getCommands(), action);
            // Each vertex is updated from the point found by its stored name; a name with no match
            // leaves that vertex unchanged. This branch does not return, so the action also
            // reaches base.ExecuteAction.
            if (command.Equals("Aggiorna"))
            {
                csiPuntoTopografico ptpA = (csiPuntoTopografico)component.getObject(523, "Nome", NomeA);
                if (!Equals(ptpA, null))
                {
                    EstA = ptpA.X;
                    NordA = ptpA.Y;
                }
                csiPuntoTopografico ptpB = (csiPuntoTopografico)component.getObject(523, "Nome", NomeB);
                if (!Equals(ptpB, null))
                {
                    EstB = ptpB.X;
                    NordB = ptpB.Y;
                }
                csiPuntoTopografico ptpC = (csiPuntoTopografico)component.getObject(523, "Nome", NomeC);
                if (!Equals(ptpC, null))
                {
                    EstC = ptpC.X;
                    NordC = ptpC.Y;
                }
            }
            else if (command.Equals("Disegna"))
            {
                IEdsCADView viewer = component.getAssociateCADView(csiType());
                // With no associated view nothing is created or drawn, yet the method still
                // returns true.
                if (!Equals(viewer, null))
                {
                    csiPuntoTopografico ptpA = (csiPuntoTopografico)component.getObject(523, "Nome", NomeA);
                    // A missing point is created at the vertex coordinates with Z 0 and then given
                    // the vertex name, so the next lookup by name finds it; an existing point is
                    // moved instead.
                    if (Equals(ptpA, null))
                    {
                        ptpA = csiPuntoTopografico.add(component, "", new point3D(EstA, NordA, 0));
                        ptpA.Nome = NomeA;
                    }
                    else
                    {
                        ptpA.X = EstA;
                        ptpA.Y = NordA;
                    }
                    csiPuntoTopografico ptpB = (csiPuntoTopografico)component.getObject(523, "Nome", NomeB);
                    if (Equals(ptpB, null))
                    {
                        ptpB = csiPuntoTopografico.add(component, "", new point3D(EstB, NordB, 0));
                        ptpB.Nome = NomeB;
                    }
                    else
                    {
                        ptpB.X = EstB;
                        ptpB.Y = NordB;
                    }
                    csiPuntoTopografico ptpC = (csiPuntoTopografico)component.getObject(523, "Nome", NomeC);
                    if (Equals(ptpC, null))
                    {
                        ptpC = csiPuntoTopografico.add(component, "", new point3D(EstC, NordC, 0));
                        ptpC.Nome = NomeC;
                    }
                    else
                    {
                        ptpC.X = EstC;
                        ptpC.Y = NordC;
                    }
                    // Redraw happens only when all three points exist, each in the view's current
                    // draw mode.
                    if (!Equals(ptpA, null) && !Equals(ptpB, null) && !Equals(ptpC, null))
                    {
                        ptpA.redraw(viewer.getCsiDrawMode());
                        ptpB.redraw(viewer.getCsiDrawMode());
                        ptpC.redraw(viewer.getCsiDrawMode());
                    }
                }
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override bool recalc(string name)
        {
            // Vertices are read fresh from the stored variables, so values set by init, Aggiorna
            // or the grid are what gets used.
            point2D A = new point2D(EstA, NordA);
            point2D B = new point2D(EstB, NordB);
            point2D C = new point2D(EstC, NordC);
            double r = 0;
            // r is only meaningful when a centre is returned.
            point2D ptc = Topo.calcCerchio3p(A, B, C, out r);
            // On a null centre the previous centre and radius stay stored; the method returns true
            // either way.
            if (!Equals(ptc, null))
            {

                setVar("EstCentro", ptc.x);
                setVar("NordCentro", ptc.y);
                setVar("RaggioCentro", r);
            }
            return true;
        }



        /// <summary>
        /// Links vertex A to a type-523 point; Aggiorna and Disegna look the point up by this name.
        /// </summary>
        [DisplayName("Nome")]
        [Description("Nome del vertice A")]
        [Category(catPuntoA)]
        public string NomeA
        {
            get { return getVarS("NomeA"); }
            set { setVar("NomeA", value); }
        }

        /// <summary>
        /// Written by init from a selected point's X and by Aggiorna from the named point's X.
        /// </summary>
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Est/X")]
        [Description("Coordinata Est/X del vertice A")]
        [Category(catPuntoA)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double EstA
        {
            get { return getVarD("EstA"); }
            set { setVar("EstA", value); }
        }

        /// <summary>
        /// Written by init from a selected point's Y and by Aggiorna from the named point's Y.
        /// </summary>
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Nord/Y")]
        [Description("Coordinata Nord/Y del vertice A")]
        [Category(catPuntoA)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double NordA
        {
            get { return getVarD("NordA"); }
            set { setVar("NordA", value); }
        }

        [DisplayName("Nome")]
        [Description("Nome del vertice B")]
        [Category(catPuntoB)]
        public string NomeB
        {
            get { return getVarS("NomeB"); }
            set { setVar("NomeB", value); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Est/X")]
        [Description("Coordinata Est/X del vertice B")]
        [Category(catPuntoB)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]

        public double EstB
        {
            get { return getVarD("EstB"); }
            set { setVar("EstB", value); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Nord/Y")]
        [Description("Coordinata Nord/Y del vertice B")]
        [Category(catPuntoB)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]

        public double NordB
        {
            get { return getVarD("NordB"); }
            set { setVar("NordB", value); }
        }

        [DisplayName("Nome")]
        [Description("Nome del vertice C")]
        [Category(catPuntoC)]
        public string NomeC
        {
            get { return getVarS("NomeC"); }
            set { setVar("NomeC", value); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Est/X")]
        [Description("Coordinata Est/X del vertice C")]
        [Category(catPuntoC)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]

        public double EstC
        {
            get { return getVarD("EstC"); }
            set
            {
                setVar("EstC", value);
            }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Nord/Y")]
        [Description("Coordinata Nord/Y del vertice C")]
        [Category(catPuntoC)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]

        public double NordC
        {
            get { return getVarD("NordC"); }
            set
            {
                setVar("NordC", value);
            }
        }

        /// <summary>
        /// Read-only; written only by recalc from the centre Topo.calcCerchio3p returns.
        /// </summary>
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Est/X")]
        [Description("Coordinata Est/X del centro")]
        [Category(catCerchio)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double EstCentro
        {
            get { return getVarD("EstCentro"); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Nord/Y")]
        [Description("Coordinata Nord/Y del centro")]
        [Category(catCerchio)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double NordCentro
        {
            get { return getVarD("NordCentro"); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Raggio")]
        [Description("Raggio del cerchio")]
        [Category(catCerchio)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double RaggioCentro
        {
            // Radius taken from the out parameter of Topo.calcCerchio3p and stored together with
            // the centre.
            get { return getVarD("RaggioCentro"); }
        }
    }
}
