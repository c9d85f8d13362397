/*
 * Models the uniform free-surface check for a section of any shape, given as a polyline of points
 * with a single roughness K. The points are stored as a semicolon-separated x;y;z string in the
 * Punti variable and cached in the coords field. saveCoords writes both, and loadCoords returns
 * the cache or parses the string. setLocation, moveVertex and the Punti property all go through
 * these two methods. createSez builds a sezGen and gives it the tipologia's shape points when they
 * exist, otherwise the stored Punti.
 */
namespace selbeZa
{
	using System;
	using System.Drawing.Design;

	using System.Data;
	using System.ComponentModel;

    public partial class csiVerIdrUniformePeloLiberoGen : csiVerIdrUniformePeloLibero, ICsiPolyline, ICsiObject
	{
		#region constructors
		public csiVerIdrUniformePeloLiberoGen(csiComponent component) : base(component, 0)
		{
		}
		public csiVerIdrUniformePeloLiberoGen(csiComponent component, int index) : base(component, index)
		{
		}
		public csiVerIdrUniformePeloLiberoGen(csiComponent component, int index, bool bInit) : base(component, index)
		{
		}
        #endregion
        #region external methods
        public override void setDefault()
        {
			base.setDefault();
            h = 0.5;
		}
		public override string objectName()
		{
			return "VerIdrUniformePeloLiberoGen";
		}
		public override int csiType()
		{
			return 3265;
		}
		public override int getIcon(int mode)
		{
			return 1209;
		}

		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
            if (ac.cmd == csiActionCmd.CHECK_RECORD)
            {
				if (ac.mode == 0 || ac.mode == 1)
				{
					ac.columns = "Nome;Pendenza;Qmax";
				}
				else if (ac.mode == 2)
				{
					ac.columns = "Nome;Pendenza;Qmax;Q,h";
				}
			}
			return ac;
		}

		/// <summary>
		/// Converts the drawn points into coordinates relative to the object's reference point,
		/// sets Z to 0 and saves them through saveCoords.
		/// </summary>
		public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index)
		{
            csiRifInfo rif = getRif();
            coords = new point3D[X.Length];
            for (int i= 1; i<= X.Length; i++)
            {
                coords[i - 1] = new point3D(X[i - 1]-rif.x, Y[i - 1]-rif.y, 0);
            }
            saveCoords(mode.drawmode, coords);
            return true;
		}
		public void setFirstPointVertex(csiDrawMode mode, int index)
		{
			return;
		}
		/// <summary>
		/// index is 1-based, so index 1 moves coords[0]. The vertex is shifted by dx and dy and
		/// saved, and the associated view is refreshed if there is one.
		/// </summary>
		public void moveVertex(csiDrawMode mode, int index, double dx, double dy)
		{
            coords = loadCoords(mode.drawmode);
            if (!Equals(coords, null) && index <= coords.Length)
            {
                coords[index - 1].x = coords[index - 1].x + dx;
                coords[index - 1].y = coords[index - 1].y + dy;
                saveCoords(mode.drawmode, coords);
                if (!Equals(mode.associateView, null))
                {
                    mode.associateView.RefreshView(this);
                }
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
        /// The cached coords are returned whenever they are set, for any drawmode. Otherwise the
        /// Punti string is split on semicolons into triples, and fewer than nine values (fewer than
        /// three points) gives null. For example, "0;0;0;200;0;0;200;100;0" gives three points.
        /// </summary>
        public override point3D[] loadCoords(int drawmode)
        {
            if (!Equals(coords, null)) return coords;
            string _coords = getVarS("Punti");
            if (Equals(_coords, null)) return null;
            if (_coords.Equals("")) return null;
            string[] temp = _coords.Split(new char[] { ';' });
            if (temp.Length < 9) return null;
            coords = new point3D[temp.Length / 3];
            int j = 1;
            for (int i = 1; i <= temp.Length; i = i + 3)
            {
                coords[j - 1] = new point3D(ToDouble(temp[i - 1]), ToDouble(temp[i]), ToDouble(temp[i + 1]));
                j = j + 1;
            }
            return coords;
        }
        /// <summary>
        /// Without a data row nothing is written and the cache keeps its previous value. Each point
        /// is written as x;y;z and the points are joined with semicolons, which is the layout
        /// loadCoords parses.
        /// </summary>
        public override void saveCoords(int drawmode, point3D[] coords)
        {
            if (Equals(row, null)) return;
            string _coords = "";
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1) _coords = _coords + ";";
                _coords = _coords + coords[i - 1].x.ToString() + ";" + coords[i - 1].y.ToString() + ";" + coords[i - 1].z.ToString();
            }
            setVar("Punti", _coords);
            this.coords = coords;
        }
		/// <summary>
		/// Builds an empty table named Generica with X, Y and K columns.
		/// </summary>
		public static DataTable createData()
		{
			DataTable dt = new DataTable("Generica");
			dt.Columns.Clear();
			dt.Columns.Add(new DataColumn("X"));
			dt.Columns.Add(new DataColumn("Y"));
			dt.Columns.Add(new DataColumn("K"));
			return dt;
		}
		/// <summary>
		/// The tipologia's Forma2D points take priority over the object's own Punti, and setCoords
		/// is given 0.01 in both cases.
		/// </summary>
		public override void createSez()
		{
			sez = new sezGen("Sez", DefNet.getTipoFormula(Formula), K);
			csiTipologia tip = component.getTipologia(Tipologia, true);
			if (tip!= null && tip.Forma2D != null && tip.Forma2D.Punti!= null) ((sezGen)sez).setCoords(tip.Forma2D.Punti, 0.01);
			else ((sezGen)sez).setCoords(point3D.getList3D(Punti), 0.01);
		}
		public override void onChangeTipologia()
		{
			csiTipologia tip = component.getTipologia(Tipologia, true);
            if(!Equals(tip, null))
            {
            }
		}
		/// <summary>
		/// Resets K to the default roughness for the selected Formula. setVar is used, so the K
		/// setter's check does not run.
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
		#region properties
		[Editor(typeof(edsCoords2DEditor), typeof(UITypeEditor)), 
		Description("Punti"), Category("B) Sezione")]
		public point2D[] Punti
		{
			// An empty or "0" Punti value is replaced by a default 200 by 100 rectangle with
			// corners (0,0), (200,0), (200,100) and (0,100). The rectangle is saved, so later
			// reads find it.
			get
			{
				string sc = getVarS("Punti");
				if (sc.Equals("") || sc.Equals("0"))
				{
					point2D[] pts = new point2D[4];
					pts[0] = new point2D(0, 0);
					pts[1] = new point2D(200, 0);
					pts[2] = new point2D(200, 100);
					pts[3] = new point2D(0, 100);
					saveCoords(0, point3D.getList3D(pts));
				}
				return point2D.getList2D(loadCoords(0), 1, 1);
			}
			set
			{
				saveCoords(0, point3D.getList3D(value));
			}
		}
		[DisplayName("Scabrezza"), Description("Coefficiente di scabrezza"), Category("B) Sezione")]
		public double K
		{
			get { return getVarD("K"); }
			set {
                // A rejected value is reported and the stored K stays unchanged.
                string sErr = DefNet.checkScabrezza(Formula, value);
                if (!sErr.Equals(""))
                {
                    csiActionCommand.ShowMessage(component, this, sErr);
                    return;
                }
                setVar("K", value);
			}
		}
		#endregion
		#region drawing methods
        public override void draw(csiDrawMode mode)
		{
			base.draw(mode);
        }
		#endregion
		public static DataTable _data;
		/// <summary>
		/// Holds the parsed points for loadCoords, saveCoords and moveVertex; once it is set,
		/// loadCoords no longer reads Punti.
		/// </summary>
		public point3D[] coords;
	}
}
