using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// curva tabellare di una rete (curve delle pompe di SWMM e curve di EPANET): Nome, Tipo e i punti
    /// conservati nella variabile Curva come "x1;y1;x2;y2;..."
    /// </summary>
    public class csiCurveTab : csiObject
    {
        public csiCurveTab(csiComponent component) : base(component, 0)
        {
        }

        public csiCurveTab(csiComponent component, int index) : base(component, index)
        {
        }

        public override string objectName()
        {
            return "CurvaTabella";
        }

        public override string objectListName()
        {
            return "Curve";
        }

        public override int csiType()
        {
            return csiComponent.csiType.CURVATABELLA;
        }

        /// <summary>
        /// crea una curva con i punti dati
        /// </summary>
        public static csiCurveTab add(csiComponent component, string Nome, string Tipo, point2D[] points)
        {
            csiCurveTab c = new csiCurveTab(component, 0);
            c.createDataRow();
            c.setDefault();
            if (!Nome.Equals("")) c.Nome = Nome;
            c.Tipo = Tipo;
            CurveTabCollection col = new CurveTabCollection();
            foreach (point2D p in points)
                col.Add(new CurveTab(p.x, p.y));
            c.Curva = col;
            component.addNewObject(c);
            return c;
        }

        /// <summary>
        /// crea una curva per ogni ID delle curve lette da EPANET (punti consecutivi con lo stesso ID)
        /// </summary>
        public static void fill(csiComponent component, List<EPANET.Curve> curves)
        {
            List<point2D> points = new List<point2D>();
            string prevID = "";
            string prevTipo = "";
            foreach (EPANET.Curve c in curves)
            {
                if (!c.ID.Equals(prevID) && points.Count > 0)
                {
                    add(component, prevID, prevTipo, points.ToArray());
                    points.Clear();
                }
                points.Add(new point2D() { x = c.X, y = c.Y });
                prevID = c.ID;
                prevTipo = c.curveType ?? "";
            }
            if (points.Count > 0) add(component, prevID, prevTipo, points.ToArray());
        }

        [DisplayName("Nome"), Description("Nome"), Category("A) Generale")]
        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }

        [DisplayName("Tipo"), Description("Tipo della curva"), Category("A) Generale")]
        public string Tipo { get { return getVarS("Tipo"); } set { setVar("Tipo", value); } }

        [DisplayName("Curva"), Description("Punti della curva"), Category("A) Generale")]
        public CurveTabCollection Curva
        {
            get { return new CurveTabCollection(getVarS("Curva"), ';'); }
            set { setVar("Curva", value == null ? "" : value.ToString(';')); }
        }
    }
}
