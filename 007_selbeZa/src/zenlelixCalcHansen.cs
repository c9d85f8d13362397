/*
 * Solves a Hansen problem: known points A and B, inherited from csiCalcIntersezione, plus four
 * angle readings taken at stations P and Q give the coordinates of both P and Q. init fills A, B,
 * P and Q from up to four selected objects of type 523 when a CAD view is associated with this
 * type. recalc passes the coordinates and readings to Topo.calcHansen and stores the two returned
 * points. Draw creates or moves four named points in the model and redraws them, and the inherited
 * BAP and ABP readings are hidden because alfa1, alfa2, beta1 and beta2 replace them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace selbeZa
{
    public class csiCalcHansen : csiCalcIntersezione
    {

        /// <summary>
        /// Category names for the property attributes; catLetture and catPuntoQ group this class's
        /// own properties.
        /// </summary>
        private const String catPuntoA = "B) Punto A";

        private const String catPuntoB = "C) Punto B";

        private const String catLetture = "E) Letture";

        private const String catPuntoP = "F) Punto P";

        private const String catPuntoQ = "G) Punto Q";

        //*******************************************************/
        public csiCalcHansen(csiComponent component) : base(component,0)
        {
            
        }
        public csiCalcHansen(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiCalcHansen(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }
        /// <summary>
        /// Runs the base init first, which may already fill A, B and P from the selection, then
        /// reads A, B and P again from the same selection and takes the fourth selected object as
        /// Q. The selection is read only when a CAD view is associated with this type and at least
        /// one object is selected under c$.
        /// </summary>
        public override void init()
        {
            base.init();
            if (component.getAssociateCADView(csiType()) != null && component.getCountSelection("c$") > 0)
            {
                csiObject[] sel = component.getSelectionObjects("c$", 523);
                if (sel != null)
                {
                    // Each point is filled only when the selection is long enough and that object
                    // is of type 523; a shorter selection leaves the later points unchanged.
                    if (sel.Length>0 && sel[0].csiType() == 523)
                    {
                        NomeA = (String)sel[0].getVarS("Nome");
                        EstA = sel[0].getVarD("X");
                        NordA = sel[0].getVarD("Y");
                    }
                    if (sel.Length > 1 && sel[1].csiType() == 523)
                    {
                        NomeB = (String)sel[1].getVarS("Nome");
                        EstB = sel[1].getVarD("X");
                        NordB = sel[1].getVarD("Y");
                    }
                    if (sel.Length > 2 && sel[2].csiType() == 523)
                    {
                        NomeP = (String)sel[2].getVarS("Nome");
                        EstP = sel[2].getVarD("X");
                        NordP = sel[2].getVarD("Y");
                    }
                    if (sel.Length > 3 && sel[3].csiType() == 523)
                    {
                        NomeQ = (String)sel[3].getVarS("Nome");
                        EstQ = sel[3].getVarD("X");
                        NordQ = sel[3].getVarD("Y");
                    }
                }
            }
        }
        public override String objectName()
        {
            return "CalcHansen";
        }
        public override int csiType()
        {
            return 3301;
        }
        public override int getIcon(int mode)
        {
            return 1161;
        }

        /// <summary>
        /// Builds A and B from their stored coordinates, wraps the four readings in tAngle and asks
        /// Topo.calcHansen for the two unknown points. A null result, or fewer than two points,
        /// returns false and leaves P and Q unchanged; otherwise element 0 becomes P and element 1
        /// becomes Q.
        /// </summary>
        public override bool recalc(String name)
        {
            if (name.Equals("@create")) return true;

            tPoint A = new tPoint(EstA, NordA);
            tPoint B = new tPoint(EstB, NordB);
            tPoint[] P = Topo.calcHansen(A, B, new tAngle(alfa1), new tAngle(alfa2), new tAngle(beta1), new tAngle(beta2));

            if (P == null || P.Length < 2) return false;

            EstP = P[0].E();
            NordP = P[0].N();
            EstQ = P[1].E();
            NordQ = P[1].N();
            return true;
        }

        /// <summary>
        /// Returns only BAP and ABP, without adding the base class list, so exactly those two
        /// inherited readings are hidden for this calculation.
        /// </summary>
        public override String[] getHideProperties()
        {
            List<String> list = new List<string>();
            list.AddRange(new String[] { "BAP", "ABP" });
            return list.ToArray();
        }

        /// <summary>
        /// The base handler runs first; because Draw is virtual, a Disegna handled there already
        /// reaches the four-point override below. The local check covers a Disegna key the base did
        /// not take, and any other unhandled key returns false.
        /// </summary>
        public override bool ExecuteAction(Object sender, int action, int param1, int param2, String param3)
        {
            if (base.ExecuteAction(sender, action, param1, param2, param3))
                return true;

            String key = component.getCommandKey(getCommands(), action);
            if (key.Equals("Disegna"))
            {
                Draw(component.getAssociateCADView(csiType()));
                return true;
            }
            return false;

        }
        /// <summary>
        /// Same find-or-create pattern as the base Draw, extended to Q. Each point is looked up by
        /// name among objects of type 523, created at the stored coordinates when missing, and
        /// otherwise moved to them. Nothing happens without a CAD view, and redraw uses the view's
        /// draw mode.
        /// </summary>
        public override void Draw(IEdsCADView cadView)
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
                csiPuntoTopografico Q = (csiPuntoTopografico)component.getObject(523, "Nome", NomeQ);
                if (Q == null)
                {
                    Q = csiPuntoTopografico.add(component, "", new point3D(EstQ, NordQ, 0));
                    Q.Nome = NomeQ;
                }
                else
                {
                    Q.X = EstQ;
                    Q.Y = NordQ;
                }
                if (A != null && B != null && P != null && Q != null)
                {
                    A.redraw(cadView.getCsiDrawMode());
                    B.redraw(cadView.getCsiDrawMode());
                    P.redraw(cadView.getCsiDrawMode());
                    Q.redraw(cadView.getCsiDrawMode());

                    Boolean line = LineeCostruzione;
                }
            }
        }

        /// <summary>
        /// Readings at station P, from A and from B with respect to Q, and at station Q, with
        /// respect to P toward A and B; recalc wraps each one in tAngle.
        /// </summary>
        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [DisplayName("alfa1")]
        [Description("Stazione in P e lettura dell'angolo alfa1: APQ")]
        [Category(catLetture)]
        public Double alfa1 {
            get { return getVarD("alfa1"); }
            set { setVar("alfa1", value); }
        }
        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [DisplayName("alfa2")]
        [Description("Stazione in P e lettura dell'angolo alfa2: BPQ")]
        [Category(catLetture)]
        public Double alfa2 {
            get { return getVarD("alfa2"); }
            set { setVar("alfa2", value); }
        }
        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [DisplayName("beta1")]
        [Description("Stazione in Q e lettura dell'angolo beta1: PQA")]
        [Category(catLetture)]
        public Double beta1 {
            get { return getVarD("beta1"); }
            set { setVar("beta1", value); }
        }
        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [DisplayName("beta2")]
        [Description("Stazione in Q e lettura dell'angolo beta2: PQB")]
        [Category(catLetture)]
        public Double beta2 {
            get { return getVarD("beta2"); }
            set { setVar("beta2", value); }
        }
        /// <summary>
        /// Q's name and coordinates are stored like the inherited A, B and P properties; recalc
        /// overwrites EstQ and NordQ.
        /// </summary>
        [DisplayName("Nome")]
        [Description("Nome del punto Q")]
        [Category(catPuntoQ)]
        public String NomeQ
        {
            get { return getVarS("NomeQ"); }
            set { setVar("NomeQ", value); }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Est/X")]
        [Description("Coordinata Est/X del punto Q")]
        [Category(catPuntoQ)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double EstQ
        {
            get { return getVarD("EstQ"); }
            set { setVar("EstQ", value); }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Nord/Y")]
        [Description("Coordinata Nord/Y del punto Q")]
        [Category(catPuntoQ)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double NordQ
        {
            get { return getVarD("NordQ"); }
            set { setVar("NordQ", value); }
        }
    }
}
