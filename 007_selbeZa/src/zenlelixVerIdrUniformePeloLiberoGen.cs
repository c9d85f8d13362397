/*
 * Models a flow check for a free-surface channel whose cross-section is a generic polygon. The
 * polygon is stored in the "Punti" variable as a flat "x;y;z;x;y;z..." string and cached in the
 * coords field. loadCoords and saveCoords convert between the string and the cache, and the Punti
 * property and setLocation go through them. createSez builds a sezGen section from the chosen
 * typology's outline when it has one, and otherwise from Punti. Roughness K is checked against the
 * current formula before it is stored.
 */
using System;
using System.Data;
using System.Drawing.Design;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Summary description for csiVerIdrUniformePeloLiberoGen.
    /// </summary>
    public class csiVerIdrUniformePeloLiberoGen : csiVerIdrUniformePeloLibero, ICsiPolyline
    {    
        public csiVerIdrUniformePeloLiberoGen(csiComponent component) : base(component, 0) { }

        public csiVerIdrUniformePeloLiberoGen(csiComponent component, int index) : base(component, index) { }

        public csiVerIdrUniformePeloLiberoGen(csiComponent component, int index, bool bInit) : base(component, index)
        {}

        public override void setDefault()
        {
            base.setDefault();
            // The default value of h is 0.5, overriding whatever base.setDefault assigned.
            h = 0.5;
        }

        #region csiObject
        public override string objectName() { return "VerIdrUniformePeloLiberoGen"; }

        public override int csiType() { return 3265; }

        public override int getIcon(int mode) { return 1209; }

        /// <summary>
        /// Only the list-editor command is changed. Modes 0 and 1 show the basic columns, mode 2
        /// adds "Q,h", and any other command or mode passes through unchanged.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == csiActionCommand.cmd_SHOW_LISTEDITOR)
            {
                if (ac.mode == 0 || ac.mode == 1) ac.columns = "Nome;Pendenza;Qmax";
                else if (ac.mode == 2) ac.columns = "Nome;Pendenza;Qmax;Q,h";
            }
            return ac;
        }		
        #endregion

        #region ICsiPolyline
        public void removeVertex(int index)
        {
        }

        public point3D getVertex(int index)
        {
            return default(point3D);
        }

        public void insertVertex(csiDrawMode mode, int index, double x, double y) 
        {
        }

        public void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
        {
        }

        public void invertVertex()
        {
        }

        public double getProg(int v, bool b3D)
        {
            return 0;
        }
        #endregion

        #region DRAW & Load/Save
        /// <summary>
        /// Stores each point relative to the reference returned by getRif, with z set to 0. Y must
        /// hold at least as many entries as X. The points replace the whole polygon and are saved
        /// and cached in one step.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
        {
            csiRifInfo rif = getRif();
            coords = new point3D[X.Length];
            for (int i = 1; i <= X.Length; i++) coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, 0);

            saveCoords(mode.drawmode, coords);

            return true;
        }
        public void setFirstPointVertex(csiDrawMode mode, int index)
        {
        }

        /// <summary>
        /// index is 1-based, so index 1 moves coords[0]. The change is saved back to "Punti" before
        /// the associated view, if any, is refreshed.
        /// </summary>
        public void moveVertex(csiDrawMode mode, int index, double dx, double dy)
        {
            coords = loadCoords(mode.drawmode);
            if (coords != null && index <= coords.Length)
            {
                coords[index - 1].x += dx;
                coords[index - 1].y += dy;
                saveCoords(mode.drawmode, coords);
                if (mode.associateView != null) mode.associateView.RefreshView(this);
            }
        }
        public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
        {
            return 0;
        }

        public string checkOperation(csiDrawMode mode, csiPolylineOperation op)
        {
            return "";
        }
        public double getLunghezza(bool b3D)
        {
            return 0;
        }
        /// <summary>
        /// The cached array takes priority, so the "Punti" string is parsed only while the cache is
        /// null. The same cache and string are used for every drawmode.
        /// </summary>
        public override point3D[] loadCoords(int drawmode)
        {
            if (!Equals(coords, null)) return coords;
            string data = getVarS("Punti");
            if (Equals(data, null)) return null;
            if (data.Equals("")) return null;

            string[] arrStr = data.Split(';');
            // Fewer than 9 fields means fewer than three points, and null is returned instead of a
            // polygon.
            if (arrStr.Length < 9) return null;

            coords = new point3D[arrStr.Length / 3];
            // Fields are read in triples. For example, "0;0;0;2;0;0;2;1;0" gives three points,
            // (0,0,0), (2,0,0) and (2,1,0).
            for (int i = 1, j = 1; i <= arrStr.Length; i += 3, j++)
                coords[j - 1] = new point3D(ToDouble(arrStr[i - 1]), ToDouble(arrStr[i]), ToDouble(arrStr[i + 1]));
            return coords;
        }
        public override void saveCoords(int drawmode, point3D[] coords)
        {
            // When there is no backing row nothing is written, and the cache is not updated
            // either.
            if (Equals(row, null)) return;
            string data = "";

            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1) data += ";";
                // Two points (0,0,0) and (2,0,0) give "0;0;0;2;0;0", the format that loadCoords
                // splits on ';'.
                data += coords[i - 1].x.ToString() + ';' + coords[i - 1].y.ToString() + ';' + coords[i - 1].z.ToString();
            }
            setVar("Punti", data);
            // Updating the cache makes the next loadCoords return this array without parsing the
            // string again.
            this.coords = coords;
        }
        #endregion

        #region code gen.
        /// <summary>
        /// Cache of the polygon shared by loadCoords, saveCoords, setLocation and moveVertex. It is
        /// null until one of them fills it.
        /// </summary>
        public point3D[] coords;

        public static DataTable _data;

        /// <summary>
        /// Builds an empty table named "Generica" with X, Y and K columns. DataColumn created with
        /// a name only uses string values.
        /// </summary>
        public static DataTable createData() {
            DataTable t = new DataTable();
            t.TableName = "Generica";
            t.Columns.Clear();
            t.Columns.Add(new DataColumn("X"));
            t.Columns.Add(new DataColumn("Y"));
            t.Columns.Add(new DataColumn("K"));
            return t;
        }
        #endregion

        #region funzionalità tipiche
        public override void createSez()
        {
            // A typology outline, if present, takes priority over the object's own Punti. Both are
            // passed to setCoords with the factor 0.01.
            sez = new sezGen("Sez", DefNet.getTipoFormula(Formula), K);
            csiTipologia t = component.getTipologia(Tipologia);
            if (t != null && t.Forma2D.Punti != null)
                ((sezGen)sez).setCoords(t.Forma2D.Punti, 0.01);
            else
                ((sezGen)sez).setCoords(point3D.getList3D(Punti), 0.01);
        }

        public override void onChangeTipologia() {
            csiTipologia t = component.getTipologia(Tipologia);
            if (!Equals(t, null))
            {
            }
        }
        /// <summary>
        /// Resets K to the default roughness for the current Formula.
        /// </summary>
        public override void onChangeScabrezza()
        {
            setVar("K", DefNet.getDefaultScabrezza(Formula));
        }

        public override bool recalc(string name)
        {
            return base.recalc(name);
        }
        #endregion

        #region Tabella
        [Editor(typeof(edsCoords2DEditor), typeof(UITypeEditor))]
        [Description("Punti"), Category("B) Sezione")]
        public point2D[] Punti
        {
            get
            {
                string pt = getVarS("Punti");
                // An empty or "0" value seeds a 200 by 100 rectangle with its corners in order.
                // The getter then always returns at least this outline.
                if (pt.Equals("") || pt.Equals("0"))
                {
                    point2D[] coords = new point2D[4];
                    coords[0] = new point2D(0, 0);
                    coords[1] = new point2D(200, 0);
                    coords[2] = new point2D(200, 100);
                    coords[3] = new point2D(0, 100);
                    saveCoords(0, point3D.getList3D(coords));
                }
                return point2D.getList2D(loadCoords(0), 1, 1);
            }
            // The setter stores the 2D points as 3D points through saveCoords, which also
            // refreshes the cache.
            set { saveCoords(0, point3D.getList3D(value)); }
        }

        ///str:Scabrezza:K
        [DisplayName("Scabrezza"), Description("Coefficiente di scabrezza"), Category("B) Sezione")]
        public double K
        {
            get { return getVarD("K"); }
            set {
                // checkScabrezza returns an empty string for an acceptable value. Any other text
                // is shown as a message, and K keeps its old value.
                string ret = DefNet.checkScabrezza(Formula, value);
                if (!ret.Equals("")) csiActionCommand.ShowMessage(component, this, ret);
                else setVar("K", value);
            }
        }
        #endregion

        #region Drawing calculations

        ///<summary> draw</summary>
        ///
        public override void draw(csiDrawMode mode)
        { 
            base.draw(mode);
        }
        #endregion
    }

}
