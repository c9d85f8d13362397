/*
 * Base for intersection calculations between two known points A and B and a computed point P, all
 * kept in the variable store through the properties at the end. init can prefill A, B and P from
 * the current selection, and getCommands adds a Disegna command when a CAD view is associated with
 * the object's type. ExecuteAction either refreshes A and B from the named model points (Aggiorna)
 * or calls the virtual Draw (Disegna). Draw creates or moves the named points and redraws them,
 * while the subclasses shown here supply csiType, objectName and a recalc that fills EstP and
 * NordP.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCalcIntersezione : csiCalcObject
    {

        /// <summary>
        /// Category names for the property attributes; the letter prefix orders the groups wherever
        /// categories are sorted by name.
        /// </summary>
        private const String catPuntoA = "B) Punto A";

        private const String catPuntoB = "C) Punto B";

        private const String catLetture = "E) Letture";

        private const String catPuntoP = "F) Punto calcolato";

        /// <summary>
        /// Group for drawing options, holding LineeCostruzione.
        /// </summary>
        private const String catDisegno = "K) Disegno";
        public csiCalcIntersezione(csiComponent component) : base(component,0)
        {
            
        }
        /// <summary>
        /// init is virtual, so when a subclass is being built, the subclass's override of init is
        /// the one that runs here.
        /// </summary>
        public csiCalcIntersezione(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        /// <summary>
        /// Prefills inputs from the selection only when a CAD view is associated with this object's
        /// type and the c$ selection is not empty. The first three selected objects become A, B and
        /// P in that order, each only if present, non-null and of type 523. Their Nome, X and Y are
        /// copied into that point's Nome, Est and Nord properties.
        /// </summary>
        public override void init()
        {
            base.init();
            if (component.getAssociateCADView(csiType()) != null && component.getCountSelection("c$") > 0)
            {
                csiObject[] sel = component.getSelectionObjects("c$", 523);
                if (sel != null)
                {
                    if (sel.Length > 0 && sel[0] != null && sel[0].csiType() == 523)
                    {
                        NomeA = (String)sel[0].getVarS("Nome");
                        EstA = sel[0].getVarD("X");
                        NordA = sel[0].getVarD("Y");
                    }
                    if (sel.Length > 1 && sel[1] != null && sel[1].csiType() == 523)
                    {
                        NomeB = (String)sel[1].getVarS("Nome");
                        EstB = sel[1].getVarD("X");
                        NordB = sel[1].getVarD("Y");
                    }
                    if (sel.Length > 2 && sel[2] != null && sel[2].csiType() == 523)
                    {
                        NomeP = (String)sel[2].getVarS("Nome");
                        EstP = sel[2].getVarD("X");
                        NordP = sel[2].getVarD("Y");
                    }
                }
            }
        }

        public override int getIcon(int mode)
        {
            return 1154;
        }

        /// <summary>
        /// Adds the Disegna command only when a CAD view exists for this type, so objects without a
        /// view offer no drawing. Its number follows the base commands, and its title is the key
        /// ExecuteAction compares against.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> map = base.getCommands();

            if (map == null) map = new Dictionary<string, csiActionCommand>();

            csiActionCommand cmd;

            if (component.getAssociateCADView(csiType()) != null)
            {
                cmd = new csiActionCommand(component, this);
                cmd.bSend2obj=true;
                cmd.cmd = map.Count + 1;
                cmd.icon = 1058;
                cmd.ot_type = csiType();
                cmd.title = "Disegna";
                cmd.bDataEditView = true;
                cmd.bDataListView = true;
                map.Add(cmd.title, cmd);
            }
            return map;
        }

        /// <summary>
        /// Aggiorna copies the current X and Y of the model points named NomeA and NomeB back into
        /// the inputs, skipping any name that is not found, and then still falls through to the
        /// base handler. Disegna is handled here and returns true. Keys are matched exactly, unlike
        /// the prefix test in csiCalcClotoide.
        /// </summary>
        public override bool ExecuteAction(Object sender, int action, int param1, int param2, String param3)
        {
            String key = component.getCommandKey(getCommands(), action);
            if (key.Equals("Aggiorna"))
            {
                csiPuntoTopografico A = (csiPuntoTopografico)component.getObject(523, "Nome", NomeA);
                if (A != null)
                {
                    EstA = A.X;
                    NordA = A.Y;
                }
                csiPuntoTopografico B = (csiPuntoTopografico)component.getObject(523, "Nome", NomeB);
                if (B != null)
                {
                    EstB = B.X;
                    NordB = B.Y;
                }
            }
            else if (key.Equals("Disegna"))
            {
                Draw(component.getAssociateCADView(csiType()));
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Virtual so a subclass can draw more points. For each of A, B and P it looks up a type
        /// 523 object by name: a missing one is created at the stored coordinates and given the
        /// name, and an existing one is moved to them, so the model follows the values held here.
        /// Without a CAD view nothing is done.
        /// </summary>
        public virtual void Draw(IEdsCADView cadView)
        {
            if (cadView != null)
            {
                csiPuntoTopografico A = (csiPuntoTopografico)component.getObject(523, "Nome", NomeA);
                if (A == null)
                {
                    A = csiPuntoTopografico.add(component, "", new point3D(EstA, NordA, 0)); 
                    A.Nome = NomeA;
                }
                else
                {
                    A.X = EstA;
                    A.Y = NordA;
                }
                csiPuntoTopografico B = (csiPuntoTopografico)component.getObject(523, "Nome", NomeB);
                if (B == null)
                {
                    B = csiPuntoTopografico.add(component, "", new point3D(EstB, NordB, 0));
                    B.Nome = NomeB;
                }
                else
                {
                    B.X = EstB;
                    B.Y = NordB;
                }
                csiPuntoTopografico P = (csiPuntoTopografico)component.getObject(523, "Nome", NomeP);
                if (P == null)
                {
                    P = csiPuntoTopografico.add(component, "", new point3D(EstP, NordP, 0));
                    P.Nome = NomeP;
                }
                else
                {
                    P.X = EstP;
                    P.Y = NordP;
                }
                // The points are redrawn in the view's current draw mode only after all their
                // coordinates are set.
                if (A != null && B != null && P != null)
                {
                    A.redraw(cadView.getCsiDrawMode());
                    B.redraw(cadView.getCsiDrawMode());
                    P.redraw(cadView.getCsiDrawMode());

                    Boolean line = LineeCostruzione;
                }
            }
        }
        /// <summary>
        /// Stored name of A; Draw and Aggiorna use it to find the matching model point, so changing
        /// it links this calculation to a different point.
        /// </summary>
        [DisplayName("Nome")]
        [Description("Nome del punto A")]
        [Category(catPuntoA)]
        public String NomeA
        {
            get { return getVarS("NomeA"); }
            set { setVar("NomeA", value); }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Est/X")]
        [Description("Coordinata Est/X del punto A")]
        [Category(catPuntoA)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double EstA
        {
            get { return getVarD("EstA"); }
            set { setVar("EstA", value); }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Nord/Y")]
        [Description("Coordinata Nord/Y del punto A")]
        [Category(catPuntoA)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double NordA
        {
            get { return getVarD("NordA"); }
            set { setVar("NordA", value); }
        }
        [DisplayName("Nome")]
        [Description("Nome del punto B")]
        [Category(catPuntoB)]
        public String NomeB
        {
            get { return getVarS("NomeB"); }
            set { setVar("NomeB", value); }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Est/X")]
        [Description("Coordinata Est/X del punto B")]
        [Category(catPuntoB)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double EstB
        {
            get { return getVarD("EstB"); }
            set { setVar("EstB", value); }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Nord/Y")]
        [Description("Coordinata Nord/Y del punto B")]
        [Category(catPuntoB)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double NordB
        {
            get { return getVarD("NordB"); }
            set { setVar("NordB", value); }
        }
        /// <summary>
        /// Angle readings at A and B, which the subclasses' recalc pass to Topo wrapped in tAngle;
        /// csiCalcHansen hides both.
        /// </summary>
        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [DisplayName("Angolo BAP")]
        [Description("Lettura dell'angolo BAP")]
        [Category(catLetture)]
        public Double BAP
        {
            get { return getVarD("BAP"); }
            set { setVar("BAP", value); }
        }
        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [DisplayName("Angolo ABP")]
        [Description("Lettura dell'angolo ABP")]
        [Category(catLetture)]
        public Double ABP
        {
            get { return getVarD("ABP"); }
            set { setVar("ABP", value); }
        }
        [DisplayName("Nome")]
        [Description("Nome da assegnare al punto calcolato")]
        [Category(catPuntoP)]
        public String NomeP
        {
            get { return getVarS("NomeP"); }
            set { setVar("NomeP", value); }
        }
        /// <summary>
        /// Output coordinates written by the subclasses' recalc; init may also prefill them from
        /// the third selected object.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Est/X")]
        [Description("Coordinata Est/X del punto P")]
        [Category(catPuntoP)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double EstP
        {
            get { return getVarD("EstP"); }
            set { setVar("EstP", value); }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Nord/Y")]
        [Description("Coordinata Nord/Y del punto P")]
        [Category(catPuntoP)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double NordP
        {
            get { return getVarD("NordP"); }
            set { setVar("NordP", value); }
        }
        /// <summary>
        /// Boolean option stored through getVarB and setVarB rather than the numeric and string
        /// accessors.
        /// </summary>
        [DisplayName("Linee di costruzione")]
        [Description("Disegna le linee di costruzione")]
        [Category(catDisegno)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public Boolean LineeCostruzione
        {
            get { return getVarB("LineeCostruzione"); }
            set { setVarB("LineeCostruzione", value); }
        }
    }
}
