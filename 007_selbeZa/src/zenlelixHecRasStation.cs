/*
 * Models a station line that belongs to a reach as an editable polyline whose vertices are stored
 * in the "Coordinate" variable as one flat semicolon-separated list of x;y;z values. The coords
 * field caches the parsed array: loadCoords fills it from the stored string, and saveCoords writes
 * the string and the cache together. Editing operations each load the vertices, change them, then
 * save them. The X, Y and Z properties read the first vertex and, when set, shift every vertex.
 * Vertices are relative to a reference taken from the parent object resolved in init, and
 * ExecuteAction dispatches the commands built by getCommands.
 */
using Microsoft.Win32.SafeHandles;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Linq;

namespace selbeZa
{
    public class csiHecRasStation : csiObject, ICsiPolyline, ICsiObject
    {
		/// <summary>
		/// Vertex cache. When it is non-null, loadCoords returns it without reading the stored
		/// string, and saveCoords replaces it after writing.
		/// </summary>
		public point3D[] coords;
		public const string catGeneral = "A) General";
		/// <summary>
		/// Parent object resolved in init. getRif and getRif(x, y) read from it, so both depend on
		/// init having run.
		/// </summary>
		public csiTerritorio map;

		public csiHecRasStation(csiComponent component) : base(component)
		{
		}

		public csiHecRasStation(csiComponent component, int index) : base(component, index)
		{
		}

		public csiHecRasStation(csiComponent component, int index, bool bInit) : base(component, index)
		{
		}

		public override void setDefault()
		{
			base.setDefault();
			// The name comes from the component's next-name sequence for this object type and the
			// "Name" property.
			this.Name = base.component.getNextName(this.csiType(), "Name", "");
		}

		public override void init()
		{
			base.init();
			// Takes the object at index 1 of the parent data type as the reference source for all
			// coordinate conversions.
			this.map = (csiTerritorio) base.component.getObject((int) this.csiParent(), 1);
		}

		public override string language()
		{
			return "US-en";
		}

		public override string objectName()
		{
			return "HECRASStation";
		}

		public override int csiType()
		{
			return (int) csiDataType.dt_HECRAS_Station;
		}

		public override int csiParent()
		{
			return (int) csiDataType.dt_territorio;
		}

		public override string[] csiParentRelation()
		{
			return new string[] {
				"$ID",
				"1"
			};
		}

		public override int getIcon(int mode)
		{
			return 1020;
		}

		public override string getName()
		{
			return this.Name;
		}

		public override string getPropKeyName()
		{
			return "Name";
		}

		/// <summary>
		/// The data row is created before anything is written, because saveCoords returns without
		/// storing when no row exists. The section points, converted to 3D, become the stored
		/// geometry before the object is registered with the component.
		/// </summary>
		public static csiHecRasStation add(csiComponent component, string Name, string Reach, point2D[] section, point2D[] points)
        {
            csiHecRasStation e = new csiHecRasStation(component);
            e.createDataRow();
            e.setDefault();
            e.Name = Name;
            e.Reach = Reach;

            e.saveCoords(0, point3D.getList3D(section));
            component.addNewObject(e);

            return e;
        }


		/// <summary>
		/// Produces, for example, "S1 of R1" for Name "S1" and Reach "R1".
		/// </summary>
		public override string getTooltip(csiDrawMode mode)
		{
			string[] strArray = new string[] {
				this.Name,
				" of ",
				this.Reach
			};
			return string.Concat(strArray);
		}

		//LOCALIZZAZIONE
		//==============
        public void setLine(point3D pt1, point3D pt2)
        {
            // Replaces the whole geometry with a two-vertex segment and saves it at draw mode 0.
            this.coords = new point3D[2];
            this.coords[0] = new point3D(pt1);
            this.coords[1] = new point3D(pt2);
            this.saveCoords(0, this.coords);
        }

		//SPOSTA TUTTI I VERTICI
		public virtual void changePuntoBase(point3D pto)
		{
			// Each of the X, Y and Z setters translates every vertex and saves, so one call stores
			// the coordinates three times.
			this.X += pto.x;
			this.Y += pto.y;
			this.Z += pto.z;
		}

		//MOVIMENTO RELATIVO DEL MULTIPOINT
		public override void moveLocation(csiDrawMode mode, double dx, double dy)
		{
			// The X and Y setters each shift all vertices and save. The
			// syncronize(false)/syncronize(true) pair brackets both updates.
			this.syncronize(false);
			this.X += dx;
			this.Y += dy;
			this.syncronize(true);
		}

		//MOVIMENTO RELATIVO DI UN VERTICE
		public virtual void moveVertex(csiDrawMode mode, int index, double dx, double dy)
		{
			// The index is 1-based. The vertex is changed in place in the cached array and then
			// saved for the same draw mode.
			this.coords = this.loadCoords(mode.drawmode);
			if (object.Equals(this.coords, null))
			{
				return;
			}
			this.coords[index - 1].x += dx;
			this.coords[index - 1].y += dy;
			this.saveCoords(mode.drawmode, this.coords);
		}

		//CANCELLAZIONE DI UN VERTICE
		public virtual void removeVertex(int index)
		{
			this.coords = this.loadCoords(0);
			if (object.Equals(this.coords, null))
			{
				return;
			}
			// Removal always works on draw mode 0, and the result is passed through
			// Polygon.trasform2Standard before saving.
			this.coords = Polygon.removeVertex(this.coords, index);
			this.coords = Polygon.trasform2Standard(this.coords);
			this.saveCoords(0, this.coords);
		}

		//INSERIMENTO DI UN VERTICE
		public virtual void insertVertex(csiDrawMode mode, int index, double x, double y)
		{
			this.coords = this.loadCoords(mode.drawmode);
			if (object.Equals(this.coords, null))
			{
				return;
			}
			csiRifInfo rif = this.getRif();
			// x and y arrive in the same frame as the reference. Subtracting rif stores a relative
			// vertex: with rif.x 1000 and x 1250, the stored x is 250.
			this.coords = Polygon.insertVertex(this.coords, index, x - rif.x, y - rif.y);
			this.coords = Polygon.trasform2Standard(this.coords);
			this.saveCoords(mode.drawmode, this.coords);
		}

		//INSERIMENTO DI UN VERTICE RELATIVO
		public virtual void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
		{
			this.coords = this.loadCoords(mode.drawmode);
			if (object.Equals(this.coords, null))
			{
				return;
			}
			// Only indices from 1 to the vertex count are accepted; anything else leaves the
			// geometry unchanged.
			if (index < 1 || index > (int)this.coords.Length)
			{
				return;
			}
			// The new vertex is offset from the existing one: vertex (10,5) with dx 2 and dy -1
			// gives (12,4). Unlike insertVertex, no standardisation runs afterwards.
			double num = (this.coords[index - 1].x) + dx;
			double num1 = (this.coords[index - 1].y) + dy;
			this.coords = Polygon.insertVertex(this.coords, index, num, num1);
			this.saveCoords(mode.drawmode, this.coords);
		}

		//INVERSIONE DEI VERTICI
		public virtual void invertVertex()
		{
			this.coords = this.loadCoords(0);
			// Reverses the vertex order at draw mode 0, so the first vertex becomes the last.
			Array.Reverse(this.coords);
			this.saveCoords(0, this.coords);
		}

		//SETFIRSTPOINTVERTEX
		public virtual void setFirstPointVertex(csiDrawMode mode, int index)
		{
			this.coords = this.loadCoords(mode.drawmode);
			if (object.Equals(this.coords, null))
			{
				return;
			}
			// Rotates the list so the vertex at the 1-based index comes first. With four vertices
			// and index 3, the saved order is 3,4,1,2. The vertex count stays the same.
			List<point3D> point3Ds = new List<point3D>();
			for (int i = index; i <= (int)this.coords.Length; i++)
			{
				point3Ds.Add(new point3D(this.coords[i - 1]));
			}
			for (int j = 1; j < index; j++)
			{
				point3Ds.Add(new point3D(this.coords[j - 1]));
			}
			this.saveCoords(mode.drawmode, point3Ds.ToArray());
		}

		//CHECK DELLE ELABORAZIONI
		public virtual string checkOperation(csiDrawMode mode, csiPolylineOperation op)
		{
			return "";
		}

		//ITERAZIONE CON LA CAD GRAPHICS
		public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
		{
			// The shape is linked to this object's type and ID, and the polyline is built from the
			// vertices loaded for the current draw mode.
			csiShape2D _csiShape2D = new csiShape2D(this);
			_csiShape2D.setLink(this.csiType(), this.ID);
			_csiShape2D.setTooltip(this.getTooltip(mode));
			_csiShape2D.color = csiColor.green;
			_csiShape2D.setPolyline("", csiColor.foreground, this.loadCoords(mode.drawmode), false, 0, "");
			return _csiShape2D;
		}

		public override bool newGraphObject(csiObject.csiNewObjectRequest req)
		{
			csiActionCommand _csiActionCommand = new csiActionCommand();
			_csiActionCommand.cmd = 16;
			_csiActionCommand.target = req.view;
			// Uses the object of this type at index 0 as the template, giving it a fresh row and
			// defaults before handing it to the view command.
			_csiActionCommand.csiObj = base.component.getObject(this.csiType(), 0);
			_csiActionCommand.csiObj.createDataRow();
			_csiActionCommand.csiObj.setDefault();
			_csiActionCommand.ot_type = this.csiType();
			_csiActionCommand.component = base.component;
			// Returns false when switchCommand returns an object, and true when it returns null.
			if (!object.Equals(base.component.switchCommand(req.view, _csiActionCommand), null))
			{
				return false;
			}
			return true;
		}

		public bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z)
		{
			// The reference is built with a zero origin, so the subtraction leaves x and y
			// unchanged. Vertices are built from X and Y only, and Y must be at least as long as
			// X.
			csiRifInfo rifInfo = new csiRifInfo(0, 0, 0, 1, 0);
			this.coords = new point3D[(int)X.Length];
			for (int i = 1; i <= (int)X.Length; i++)
			{
				this.coords[i - 1] = new point3D(X[i - 1] - rifInfo.x, Y[i - 1] - rifInfo.y);
			}
			this.saveCoords(mode.drawmode, this.coords);
			return true;
		}

		/// <summary>
		/// Returns the cache when it is set. When the stored string is missing or empty, it returns
		/// the still-null cache. Fewer than six fields, meaning fewer than two vertices, gives
		/// null.
		/// </summary>
		public override point3D[] loadCoords(int drawmode)
		{
			string[] strArrays;
			if (!object.Equals(this.coords, null))
			{
				return this.coords;
			}
			string varS = this.getVarS("Coordinate");
			if (object.Equals(varS, null))
			{
				return this.coords;
			}
			if (varS.Equals(""))
			{
				return this.coords;
			}
			// The field count must be a multiple of three. "0;0;0;1000;1000;0" has six fields and
			// gives two vertices, (0,0,0) and (1000,1000,0).
			strArrays = varS.Split(new char[] {
				';'
			});
			if ((int)strArrays.Length < 6)
			{
				return null;
			}
			this.coords = new point3D[(int)strArrays.Length / 3];
			int num = 1;
			int num1 = 1;
			while (num <= (int)strArrays.Length)
			{
				// Fields are parsed with the component culture and rounded to six decimals.
				double num2 = Convert.ToDouble(strArrays[num - 1], base.component.csiCulture);
				double num3 = Convert.ToDouble(strArrays[num], base.component.csiCulture);
				double num4 = Convert.ToDouble(strArrays[num + 1], base.component.csiCulture);
				this.coords[num1 - 1] = new point3D(Math.Round(num2, 6), Math.Round(num3, 6), Math.Round(num4, 6));
				num += 3;
				num1++;
			}
			return this.coords;
		}

		public override void saveCoords(int drawmode, point3D[] coords)
		{
			// Without a data row, neither the string nor the cache is updated.
			if (object.Equals(this.row, null))
			{
				return;
			}
			string str = "";
			for (int i = 1; i <= (int)coords.Length; i++)
			{
				if (i > 1)
				{
					str = string.Concat(str, ";");
				}
				// Separators go between components and between vertices, so the string stays one
				// flat x;y;z;x;y;z list that loadCoords splits back into triples.
				str = string.Concat(new string[] {
					str,
					coords[i - 1].x.ToString(),
					";",
					coords[i - 1].y.ToString(),
					";",
					coords[i - 1].z.ToString()
				});
			}
			this.setVar("Coordinate", str);
			// The cache keeps the array that was passed in.
			this.coords = coords;
		}

		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			// The source must be a csiHECRASReach; any other type fails this cast.
			csiHECRASReach _csiHECRASReach = (csiHECRASReach)csiObj;
			// The source's X, Y and Z are written as variables directly, not through this object's
			// property setters.
			this.setVar("X", _csiHECRASReach.X);
			this.setVar("Y", _csiHECRASReach.Y);
			this.setVar("Z", _csiHECRASReach.Z);
			this.coords = _csiHECRASReach.loadCoords(0);
			if (!object.Equals(this.coords, null))
			{
				this.saveCoords(0, this.coords);
				return;
			}
			// Reached only when the source has no vertices. A default diagonal segment is written
			// instead.
			this.syncronize(false);
			this.setVar("Coordinate", "0;0;0;1000;1000;0");
			// The cache is still null here, so loadCoords parses the fallback string just written
			// rather than returning a cached array.
			this.coords = this.loadCoords(0);
			this.syncronize(true);
		}

		public override string getLabelCoordsExtra(csiDrawMode mode, double x, double y)
		{
			// The cursor is made relative by subtracting the draw object's reference. A vertex
			// found within 5 units on both axes is returned as its 1-based index text; otherwise
			// the result is empty.
			csiObject drawObject = base.component.getDrawObject(mode.view);
			csiRifInfo rif = this.getRif(drawObject);
			int indexVertex = this.getIndexVertex(this.coords, x - rif.x, y - rif.y, 5);
			if (indexVertex > 0)
			{
				return indexVertex.ToString();
			}
			return "";
		}

		public override csiRifInfo getRif()
		{
			// Reads the reference from the parent resolved in init.
			return this.map.getChildRif();
		}

		public override csiRifInfo getRif(double x, double y)
		{
			return this.map.getChildRif(x, y);
		}

		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			// The check passes for every mode.
			return csiCheck.getTrue();
		}

		/// <summary>
		/// Commands are keyed by title, and Dictionary.Add throws on a duplicate key, so the base
		/// list must not already hold any of these titles.
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> commands = base.getCommands();
			if (object.Equals(commands, null))
			{
				commands = new Dictionary<string, csiActionCommand>();
			}
			csiActionCommand _csiActionCommand = new csiActionCommand(base.component, this);
			_csiActionCommand.cmd = 6;
			_csiActionCommand.ot_type = this.csiType();
			_csiActionCommand.objID = this.ID;
			_csiActionCommand.title = "Properties";
			_csiActionCommand.icon = 14;
			_csiActionCommand.bCADView = true;
			_csiActionCommand.bDataListView = true;
			commands.Add(_csiActionCommand.title, _csiActionCommand);
			_csiActionCommand = new csiActionCommand(base.component, this);
			_csiActionCommand.cmd = 17;
			_csiActionCommand.cmd_cad = 6;
			_csiActionCommand.ot_type = this.csiType();
			_csiActionCommand.objID = this.ID;
			_csiActionCommand.title = "Update";
			_csiActionCommand.icon = 1087;
			_csiActionCommand.bCADView = true;
			_csiActionCommand.bDataEditView = true;
			_csiActionCommand.drawmode = 1;
			commands.Add(_csiActionCommand.title, _csiActionCommand);
			_csiActionCommand = new csiActionCommand(base.component, this);
			_csiActionCommand.cmd = 17;
			_csiActionCommand.cmd_cad = 15;
			_csiActionCommand.ot_type = this.csiType();
			_csiActionCommand.objID = this.ID;
			_csiActionCommand.title = "Localize";
			_csiActionCommand.icon = 10;
			_csiActionCommand.bDataEditView = true;
			_csiActionCommand.bDataListView = true;
			commands.Add(_csiActionCommand.title, _csiActionCommand);
			// The View2D.Disable setting, which defaults to false, hides the five polyline-editing
			// commands below.
			if (!csiConfig.getValue("View2D.Disable", false))
			{
				_csiActionCommand = new csiActionCommand(base.component, this);
				_csiActionCommand.cmd = 17;
				_csiActionCommand.cmd_cad = 7;
				_csiActionCommand.action = -1;
				_csiActionCommand.bMultipleAction = false;
				_csiActionCommand.ot_type = this.csiType();
				_csiActionCommand.objID = this.ID;
				_csiActionCommand.title = "Modify shape from polyline";
				commands.Add(_csiActionCommand.title, _csiActionCommand);

				_csiActionCommand = new csiActionCommand(base.component, this);
				// ExecuteAction handles action -2 with expandVertex and action -3 with
				// invertVertex.
				_csiActionCommand.bSend2obj = true;
				_csiActionCommand.cmd = -2;
				_csiActionCommand.ot_type = this.csiType();
				_csiActionCommand.objID = this.ID;
				_csiActionCommand.title = "Grow verticies";
				_csiActionCommand.bRefreshView = false;
				commands.Add(_csiActionCommand.title, _csiActionCommand);
				_csiActionCommand = new csiActionCommand(base.component, this);
				_csiActionCommand.bSend2obj = true;
				_csiActionCommand.cmd = -3;
				_csiActionCommand.bRefreshView = false;
				_csiActionCommand.ot_type = this.csiType();
				_csiActionCommand.objID = this.ID;
				_csiActionCommand.title = "Invert Direction";
				_csiActionCommand.bRefreshView = false;
				commands.Add(_csiActionCommand.title, _csiActionCommand);
				_csiActionCommand = new csiActionCommand(base.component, this);
				_csiActionCommand.cmd = 17;
				_csiActionCommand.cmd_cad = 5;
				// The action number is the count of commands at this point plus one. If the base
				// list is empty, six commands precede this one, so Divide gets 7. ExecuteAction
				// recognises Divide by title, not by this number.
				_csiActionCommand.action = commands.Count + 1;
				_csiActionCommand.ot_type = this.csiType();
				_csiActionCommand.objID = this.ID;
				_csiActionCommand.title = "Divide";
				commands.Add(_csiActionCommand.title, _csiActionCommand);
			}

            _csiActionCommand = new csiActionCommand(base.component, this);
			_csiActionCommand.cmd = 26;
			_csiActionCommand.ot_type = this.csiType();
			_csiActionCommand.objID = this.ID;
			_csiActionCommand.icon = 264;
			_csiActionCommand.title = "Modify shape from table";
			_csiActionCommand.scala = 100;
			_csiActionCommand.scala2 = 1;
			_csiActionCommand.text = "metri";
            _csiActionCommand.bMultipleAction = false;
            commands.Add(_csiActionCommand.title, _csiActionCommand);

            return commands;

		}

		public virtual double getLunghezza()
		{
			return this.getLunghezza(true);
		}

		/// <summary>
		/// Adds up segment lengths from the first vertex to the last. For (0,0,0),(3,4,0),(3,4,12)
		/// the 3D length is 5+12=17 and the 2D length is 5+0=5. With no vertices, or only one, the
		/// result is 0.
		/// </summary>
		public virtual double getLunghezza(bool b3D)
		{
			double lunghezza = 0;
			if (object.Equals(this.coords, null))
			{
				this.coords = this.loadCoords(0);
			}
			if (object.Equals(this.coords, null))
			{
				return lunghezza;
			}
			for (int i = 1; i < (int)this.coords.Length; i++)
			{
				if (b3D)
				{
					lunghezza += Math.Sqrt(Math.Pow(this.coords[i].y - this.coords[i - 1].y, 2) + Math.Pow(this.coords[i].x - this.coords[i - 1].x, 2) + Math.Pow(this.coords[i].z - this.coords[i - 1].z, 2));
				}
				else
				{
					lunghezza += Math.Sqrt(Math.Pow(this.coords[i].y - this.coords[i - 1].y, 2) + Math.Pow(this.coords[i].x - this.coords[i - 1].x, 2));
				}
			}
			return lunghezza;
		}

		public double[] calcGeometry(point3D[] points)
		{
			// Null input gives null. Otherwise x and y go into parallel arrays for
			// geometry.calcGeometriaPolilinea.
			if (object.Equals(points, null))
			{
				return null;
			}
			double[] numArray = new double[(int)points.Length];
			double[] numArray1 = new double[(int)points.Length];
			for (int i = 1; i <= (int)points.Length; i++)
			{
				numArray[i - 1] = points[i - 1].x;
				numArray1[i - 1] = points[i - 1].y;
			}
			return geometry.calcGeometriaPolilinea(numArray, numArray1);
		}

		//GET NEAREST VERTEX
		//==================
		public int getIndexVertex(point3D[] coords, double x, double y, double eps)
		{
			// The coords argument is replaced by freshly loaded vertices. Matching uses a square
			// of half-side eps, so with eps 5, vertex (100,100) matches point (104,96). The first
			// match wins, the index is 1-based, and 0 means no match.
			coords = this.loadCoords(0);
			if (object.Equals(coords, null) || (int)coords.Length == 0)
			{
				return 0;
			}
			for (int i = 1; i <= (int)coords.Length; i++)
			{
				double num = Math.Abs(coords[i - 1].x - x);
				double num1 = Math.Abs(coords[i - 1].y - y);
				if (num <= eps && num1 <= eps)
				{
					return i;
				}
			}
			return 0;
		}

		public int getNearestVertex(point3D[] coords, double x, double y)
		{
			// The argument is replaced by loaded vertices. The strict less-than keeps the earlier
			// vertex on ties. The result is 1-based, and 0 comes back only when there are no
			// vertices.
			coords = this.loadCoords(0);
			if (object.Equals(coords, null) || (int)coords.Length == 0)
			{
				return 0;
			}
			point3D _point3D = new point3D(x, y, 0);
			int num = 1;
			double dist = geometry.getDist(_point3D, coords[0], true);
			for (int i = 2; i <= (int)coords.Length; i++)
			{
				double num1 = geometry.getDist(_point3D, coords[i - 1], true);
				if (num1 < dist)
				{
					dist = num1;
					num = i;
				}
			}
			return num;
		}

		public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
		{
			// bLocal means x and y are already relative. Otherwise the draw object's reference is
			// subtracted first.
			if (bLocal)
			{
				return this.getNearestVertex(coords, x, y);
			}
			csiObject drawObject = base.component.getDrawObject(mode.view);
			csiRifInfo rif = this.getRif(drawObject);
			return this.getNearestVertex(coords, x - rif.x, y - rif.y);
		}

		//RESTITUISCE LA PROGRESSIVA DATA UNA COORDINATA
		public double getProgByPoint(csiDrawMode mode, double x, double y, bool bLocal)
		{
			double prog = 0;
			// Starts from the 2D progressive of the nearest vertex, then adds the distance from
			// the point to that vertex multiplied by the cosine of a segment direction angle.
			int v = this.getNearestVertex(mode, this.loadCoords(mode.drawmode), x, y, bLocal);
			if (v == 0)
			{
				return prog;
			}
			double dist = geometry.getDist(x, y, this.coords[v - 1].x, this.coords[v - 1].y);
			double angle = 0;
			// At the first vertex, the direction goes toward the next vertex. At the last vertex,
			// it goes toward the previous one. At interior vertices, it goes toward whichever
			// neighbour is closer to the point.
			if (v == 1)
			{
				angle = geometry.calcAngle(this.coords[v - 1].x, this.coords[v - 1].y, this.coords[v].x, this.coords[v].y);
				prog = this.getProg(v, false) + dist * Math.Cos(angle);
			}
			else if (v == this.getNumVertex())
			{
				angle = geometry.calcAngle(this.coords[v - 1].x, this.coords[v - 1].y, this.coords[v - 2].x, this.coords[v - 2].y);
				prog = this.getProg(v, false) + dist * Math.Cos(angle);
			}
			else
			{
				double dist1 = geometry.getDist(x, y, this.coords[v - 2].x, this.coords[v - 2].y);
				if (geometry.getDist(x, y, this.coords[v].x, this.coords[v].y) < dist1)
				{
					angle = geometry.calcAngle(this.coords[v - 1].x, this.coords[v - 1].y, this.coords[v].x, this.coords[v].y);
				}
				else
				{
					angle = geometry.calcAngle(this.coords[v - 1].x, this.coords[v - 1].y, this.coords[v - 2].x, this.coords[v - 2].y);
				}
				prog = this.getProg(v, false) + dist * Math.Cos(angle);
			}
			return prog;
		}

		//FRAZZIONA NEL PUNTO PRECEDENTE I VERTICI INTERI DALL'INDICE PASSATO
		public void splitByVertex(csiDrawMode mode, int i)
		{
			// The clone takes vertices i to the end, and this object keeps vertices 1 to i, so
			// vertex i appears in both. With five vertices and i=3, the clone gets 3,4,5 and this
			// object keeps 1,2,3.
			csiElement csiElement = (csiElement)this.clone();
			if (!object.Equals(csiElement, null))
			{
				csiElement.setDefault();
				csiElement.copyFrom(this);
				csiElement.coords = this.loadCoords(mode.drawmode);
				List<point3D> point3Ds = new List<point3D>();
				for (int j = i; j <= (int)csiElement.coords.Length; j++)
				{
					point3Ds.Add(new point3D(csiElement.coords[j - 1]));
				}
				csiElement.saveCoords(mode.drawmode, point3Ds.ToArray());
				base.component.addNewObject(csiElement);
				point3Ds.Clear();
				for (int k = 1; k <= i; k++)
				{
					point3Ds.Add(new point3D(this.coords[k - 1]));
				}
				this.saveCoords(mode.drawmode, point3Ds.ToArray());
			}
		}

		public bool isStartVertex(double x, double y)
		{
			// Tolerance applied separately to x and y, so each axis may differ by up to 0.01.
			double num = 0.01;
			this.coords = this.loadCoords(0);
			if (object.Equals(this.coords, null) || (int)this.coords.Length == 0)
			{
				return false;
			}
			if (Math.Abs(this.coords[0].x - x) > num || Math.Abs(this.coords[0].y - y) > num)
			{
				return false;
			}
			return true;
		}

		public bool isEndVertex(double x, double y)
		{
			// Same per-axis 0.01 tolerance, applied to the last vertex.
			double num = 0.01;
			this.coords = this.loadCoords(0);
			if (object.Equals(this.coords, null) || (int)this.coords.Length == 0)
			{
				return false;
			}
			if (Math.Abs(this.coords[(int)this.coords.Length - 1].x - x) > num || Math.Abs(this.coords[(int)this.coords.Length - 1].y - y) > num)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Angles are in degrees. The incoming angle covers segment i-1 to i and is computed only
		/// when a following vertex also exists. The outgoing angle covers segment i to i+1.
		/// </summary>
		public double getRotZVertex(int i, int pos)
		{
			double num = 0;
			double num1 = 0;
			if (object.Equals(this.coords, null))
			{
				this.coords = this.loadCoords(0);
			}
			if (i > 1 && (int)this.coords.Length >= i + 1)
			{
				num = Math.Atan2(this.coords[i - 1].y - this.coords[i - 2].y, this.coords[i - 1].x - this.coords[i - 2].x) * 180 / 3.1415926535897931;
			}
			if (i < (int)this.coords.Length)
			{
				num1 = Math.Atan2(this.coords[i].y - this.coords[i - 1].y, this.coords[i].x - this.coords[i - 1].x) * 180 / 3.1415926535897931;
			}
			// For (0,0),(1,0),(1,1) with i=2, incoming is 0 and outgoing is 90. pos 0 then gives
			// 90 because incoming is zero, pos 3 gives 90-0=90, and any pos other than 0 to 3
			// gives 0.
			if (pos == 0)
			{
				if (num != 0)
				{
					return num;
				}
				if (num1 != 0)
				{
					return num1;
				}
				return 0;
			}
			else if (pos == 1)
			{
				return num;
			}
			else if (pos == 2)
			{
				return num1;
			}
			else if (pos != 3)
			{
				return 0;
			}
			return num1 - num;
		}

		public point3D getFirstVertex()
		{
			if (object.Equals(this.coords, null))
			{
				this.coords = this.loadCoords(0);
			}
			if (object.Equals(this.coords, null))
			{
				return null;
			}
			return this.coords[0];
		}

		public point3D getLastVertex()
		{
			if (object.Equals(this.coords, null))
			{
				this.coords = this.loadCoords(0);
			}
			if (object.Equals(this.coords, null))
			{
				return null;
			}
			return this.coords[(int)this.coords.Length - 1];
		}

		public point3D getVertex(int i)
		{
			if (object.Equals(this.coords, null))
			{
				this.coords = this.loadCoords(0);
			}
			if (object.Equals(this.coords, null))
			{
				return null;
			}
			// The index is 1-based.
			return this.coords[i - 1];
		}

		public int getNumVertex()
		{
			if (object.Equals(this.coords, null))
			{
				this.coords = this.loadCoords(0);
			}
			if (object.Equals(this.coords, null))
			{
				return 0;
			}
			return (int)this.coords.Length;
		}

		//EXPAND VERTEX
		public virtual void onExpandVertex(int numVertexBefore)
		{
		}

		//AGGIUNGE IN UNA POLILINEA UN VERTEX TRA OGNI COPPIA ESISTENTE
		public void expandVertex()
		{
			// Adds a midpoint after every vertex except the last, so n vertices become 2n-1.
			// (0,0,0),(2,4,6) gains (1,2,3).
			List<point3D> point3Ds = new List<point3D>();
			this.coords = this.loadCoords(0);
			int num = (int)this.coords.Length;
			for (int i = 1; i <= (int)this.coords.Length; i++)
			{
				if (i < (int)this.coords.Length)
				{
					point3D _point3D = this.coords[i - 1];
					point3D _point3D1 = this.coords[i];
					point3D _point3D2 = new point3D((_point3D.x + _point3D1.x) / 2, (_point3D.y + _point3D1.y) / 2, (_point3D.z + _point3D1.z) / 2);
					point3Ds.Add(_point3D);
					point3Ds.Add(_point3D2);
				}
				else
				{
					point3Ds.Add(this.coords[i - 1]);
				}
			}
			this.saveCoords(0, point3Ds.ToArray());
			// The old count is passed only after saving, so an override sees the expanded geometry
			// together with the original vertex count.
			this.onExpandVertex(num);
		}

		//RESTITUISCE LA PROGRESSIVA RELATIVA AL VERTICE indicato
		public double getProg(int v, bool b3D)
		{
			// Cumulative length from the first vertex up to 1-based vertex v. For
			// (0,0),(3,4),(6,8), v=1 gives 0, v=2 gives 5 and v=3 gives 10. A v outside 1 to n
			// never breaks the loop and gives the full length.
			double prog = 0;
			if (object.Equals(this.coords, null))
			{
				this.coords = this.loadCoords(0);
			}
			for (int i = 1; i <= (int)this.coords.Length; i++)
			{
				if (i > 1)
				{
					prog = prog + geometry.getDist(this.coords[i - 1], this.coords[i - 2], b3D);
				}
				if (i == v)
				{
					break;
				}
			}
			return prog;
		}

		//RESTITUISCE L'INDICE DEL VERTICE IN FUNZIONE DELLA PROGRESSIVA
		public int getVertexByProg(double prog, bool b3D)
		{
			// Reads the cache without loading it, so the vertices must already be loaded. Returns
			// the 1-based vertex whose progressive is within geometry.PREC of prog, or 0.
			double prog1 = 0;
			for (int i = 1; i <= (int)this.coords.Length; i++)
			{
				if (i > 1)
				{
					prog1 = prog1 + geometry.getDist(this.coords[i - 1], this.coords[i - 2], b3D);
				}
				if (Math.Abs(prog - prog1) < geometry.PREC)
				{
					return i;
				}
			}
			return 0;
		}

		//RESTITUISCE UN VERTICE IN FUNZIONE DELLA PROGRESSIVA
		public point3D getPointByProg(double prog, bool b3D)
		{
			// Finds the first vertex whose progressive exceeds prog and interpolates from the
			// previous vertex. For (0,0),(3,4),(6,8) and prog 7: at i=3 the progressive is 10, the
			// remainder is 7-5=2, and the result is (4.2,5.6). When prog is not below the total
			// length, the first vertex is returned with z 0.
			double prog1 = 0;
			for (int i = 1; i <= (int)this.coords.Length; i++)
			{
				if (i > 1)
				{
					prog1 = prog1 + geometry.getDist(this.coords[i - 1], this.coords[i - 2], b3D);
				}
				if (prog1 - prog > 0)
				{
					double prog2 = prog - this.getProg(i - 1, b3D);
					point3D _point3D = new point3D(0, 0);
					double num = Math.Atan2(this.coords[i - 1].y - this.coords[i - 2].y, this.coords[i - 1].x - this.coords[i - 2].x);
					_point3D.x = this.coords[i - 2].x + prog2 * Math.Cos(num);
					_point3D.y = this.coords[i - 2].y + prog2 * Math.Sin(num);
					return _point3D;
				}
			}
			return new point3D(this.coords[0].x, this.coords[0].y, 0);
		}

		//RESTITUISCE IL TIPO DEGLI OGGETTI CONVERGENTI AD UN NODO: es. I.nome
		public static string[] getConvergentElements(csiObject[] elements, point3D pt, double prec, string excludeName)
		{
			// Every element must cast to csiElement. A start match adds "I.name" and an end match
			// adds "E.name". The start is tested first, so an element touching pt at both ends is
			// listed once, as "I.".
			List<string> strs = new List<string>();
			if (!object.Equals(elements, null))
			{
				for (int i = 1; i <= (int)elements.Length; i++)
				{
					csiElement coords = (csiElement)elements[i - 1];
					if (!coords.Nome.Equals(excludeName))
					{
						coords.coords = coords.loadCoords(0);
						if (coords.coords[0].Equal2D(pt, prec))
						{
							strs.Add(string.Concat("I.", coords.getName()));
						}
						else if (coords.coords[(int)coords.coords.Length - 1].Equal2D(pt, prec))
						{
							strs.Add(string.Concat("E.", coords.getName()));
						}
					}
				}
			}
			return strs.ToArray();
		}

		//OGGETTO CHE NUMERA IL VERTICE
		public virtual int getTypeVertex()
		{
			return (int)csiDataType.dt_progrStilesVertici;
		}

		//FA IN MODO CHE OGNI VERTICE DELLA POLILINEA DIVENTI UN OGGETTO PROGRSTILEVERTICI
		public virtual void makeVertex()
		{
			double num;
			double num1;
			// Creates one vertex object per vertex, linked through getLink with its 1-based
			// position and named Name.i. Its X is (rif.x + x)/100, so rif.x 500 and x 250 give
			// 7.5.
			csiRifInfo _csiRifInfo = this.getRif();
			this.coords = this.loadCoords(0);
			for (int i = 1; i <= (int)this.coords.Length; i++)
			{
				csiVertice _csiVertice = new csiVertice(base.component);
				_csiVertice.createDataRow();
				_csiVertice.setDefault();
				_csiVertice.Tipologia = base.component.getDefaultTipologia(_csiVertice.csiType()).Nome;
				_csiVertice.Link = this.getLink();
				_csiVertice.LinkPos = i.ToString();
				_csiVertice.Nome = string.Concat(this.Name, ".", i.ToString());
				num = _csiRifInfo.x;
				num1 = this.coords[i - 1].x;
				_csiVertice.X = (num + num1) / 100;
				num = _csiRifInfo.y;
				num1 = this.coords[i - 1].y;
				_csiVertice.Y = (num + num1) / 100;
				base.component.addNewObject(_csiVertice);
			}
		}

		//OGGETTO CHE MOSTRA I VERTICI
		public virtual void showVertex()
		{
			csiActionCommand _csiActionCommand = new csiActionCommand(base.component, this);
			_csiActionCommand.cmd = 1;
			_csiActionCommand.ot_type = this.getTypeVertex();
			_csiActionCommand.title = string.Concat(new string[] {
				"Vertici di ",
				this.objectName(),
				".",
				this.Name
			});
			base.component.switchCommand(_csiActionCommand);
		}

		//DISEGNO DEI VERTICI
		public virtual void drawVertex(csiDrawMode mode, bool bOnlyInternal)
		{
			// Draws objects by index over all component data of the vertex type. Fewer than two
			// draws nothing. bOnlyInternal skips the first and last, so with five objects it draws
			// 2 to 4.
			int dataCount = base.component.getDataCount(this.getTypeVertex());
			if (dataCount <= 1)
			{
				return;
			}
			int num = 1;
			int num1 = dataCount;
			if (bOnlyInternal)
			{
				num = 2;
				num1 = dataCount - 1;
			}
			for (int i = num; i <= num1; i++)
			{
				((csiVertice)base.component.getObject(this.getTypeVertex(), i)).draw(mode);
			}
		}

		//PROPRIETA' RECUPERATE PER IL MOVIMENTO DEL OGGETTO CON IL TOOL MOVE
		public override point3D getBasePoint()
		{
			return new point3D(this.X, this.Y, this.Z);
		}

		public virtual void OnChangeBasePoint()
		{
			this.UpdateDraw=true;
		}

		public double[] getBounds()
		{
			// Returns [minX, minY, maxX, maxY], seeded with ±1e10, so an empty vertex array
			// returns the seeds unchanged.
			double[] item = new double[] {
				10000000000,
				10000000000,
				-10000000000,
				-10000000000
			};
			this.coords = this.loadCoords(0);
			point3D[] numArray = this.coords;
			for (int i = 0; i < (int)numArray.Length; i++)
			{
				point3D _point3D = numArray[i];
				if (_point3D.x < item[0])
				{
					item[0] = _point3D.x;
				}
				if (_point3D.x > item[2])
				{
					item[2] = _point3D.x;
				}
				if (_point3D.y < item[1])
				{
					item[1] = _point3D.y;
				}
				if (_point3D.y > item[3])
				{
					item[3] = _point3D.y;
				}
			}
			return item;
		}

		public virtual void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
		{
			this.UpdateDraw=true;
		}

		[System.ComponentModel.Description("Name")]
		[System.ComponentModel.Category("A) General")]
		[Position(1, 1, 1)]
		[Json(true)]
		public string Name
		{
			get
			{
				return this.getVarS("Name");
			}
			set
			{
				this.setVar("Name", value);
			}
		}

		[System.ComponentModel.Description("Reach")]
		[System.ComponentModel.Category("A) General")]
		public string Reach
		{
			get
			{
				return this.getVarS("Reach");
			}
			set
			{
				this.setVar("Reach", value);
			}
		}

		[SdMAttribute(uSdM.m, uSdM.ft)]
		[System.ComponentModel.DisplayName("Length")]
		[System.ComponentModel.Description("Length of the pipe")]
		[System.ComponentModel.Category("A) General")]
		public double Length
		{
			get
			{
				return this.getVarD("Length");
			}
			set
			{
				this.setVar("Length", value);
			}
		}

		[SdMAttribute(uSdM.cm, uSdM.inch)]
		[DecimalAttribute(2)]
		[System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
		[System.ComponentModel.Description("Coordinata relativa X del punto base")]
		[System.ComponentModel.Category("B) Posizione")]
		[Position(0, -1, 0)]
		[Extended(true)]

		public double X
		{
			// Reads x of the first vertex, or 0 when there are no vertices.
			get
			{
				if (object.Equals(this.coords, null))
				{
					this.coords = this.loadCoords(0);
				}
				if (object.Equals(this.coords, null))
				{
					return 0;
				}
				if ((int)this.coords.Length == 0)
				{
					return 0;
				}
				return this.coords[0].x;
			}
			set
			{
				double num;
				if (object.Equals(this.coords, null))
				{
					this.coords = this.loadCoords(0);
				}
				if (object.Equals(this.coords, null))
				{
					return;
				}
				if ((int)this.coords.Length == 0)
				{
					return;
				}
				// The difference from the first vertex's x is added to every vertex, so setting X
				// from 10 to 25 moves all x values by 15. Points are changed in place in the
				// cache, then saved.
				num = value - this.coords[0].x;
				point3D[] _point3DArray = this.coords;
				for (int i = 0; i < (int)_point3DArray.Length; i++)
				{
					point3D point = _point3DArray[i];
					point.x = point.x + num;
				}
				this.saveCoords(0, this.coords);
				this.OnChangeBasePoint();
			}
		}

		[SdMAttribute(uSdM.cm, uSdM.inch)]
		[DecimalAttribute(2)]
		[System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
		[System.ComponentModel.Description("Coordinata relativa Y del punto base")]
		[System.ComponentModel.Category("B) Posizione")]
		[Position(0, -1, 0)]
		[Extended(true)]

		public double Y
		{
			get
			{
				if (object.Equals(this.coords, null))
				{
					this.coords = this.loadCoords(0);
				}
				if (object.Equals(this.coords, null))
				{
					return 0;
				}
				if ((int)this.coords.Length == 0)
				{
					return 0;
				}
				// Reads y of the first vertex, or 0 when there are no vertices.
				return this.coords[0].y;
			}
			set
			{
				double num;
				if (object.Equals(this.coords, null))
				{
					this.coords = this.loadCoords(0);
				}
				if (object.Equals(this.coords, null))
				{
					return;
				}
				if ((int)this.coords.Length == 0)
				{
					return;
				}
				// Same translation as X, applied to every y value.
				num = value - this.coords[0].y;
				point3D[] _point3DArray = this.coords;
				for (int i = 0; i < (int)_point3DArray.Length; i++)
				{
					point3D point = _point3DArray[i];
					point.y = point.y + num;
				}
				this.saveCoords(0, this.coords);
				this.OnChangeBasePoint();
			}
		}

		[System.ComponentModel.Description("Coordinata relativa Z del punto base")]
		[System.ComponentModel.Category("B) Posizione")]
		[Position(0, -1, 0)]
		[Extended(true)]

		public double Z
		{
			get
			{
				if (object.Equals(this.coords, null))
				{
					this.coords = this.loadCoords(0);
				}
				if (object.Equals(this.coords, null))
				{
					return 0;
				}
				if ((int)this.coords.Length == 0)
				{
					return 0;
				}
				return this.coords[0].z;
			}
			set
			{
				double num;
				if (object.Equals(this.coords, null))
				{
					this.coords = this.loadCoords(0);
				}
				if (object.Equals(this.coords, null))
				{
					return;
				}
				if ((int)this.coords.Length == 0)
				{
					return;
				}
				// Same translation as X, applied to every z value.
				num = value - this.coords[0].z;
				point3D[] _point3DArray = this.coords;
				for (int i = 0; i < (int)_point3DArray.Length; i++)
				{
					point3D point = _point3DArray[i];
					point.z = point.z + num;
				}
				this.saveCoords(0, this.coords);
				this.OnChangeBasePoint();
			}
		}

		[SdMAttribute(uSdM.cm, uSdM.inch)]
		[System.ComponentModel.Description("Coordinate assolute del punto base")]
		[System.ComponentModel.Category("B) Posizione")]
		[Position(0, -1, 0)]
		[Extended(true)]
		[System.ComponentModel.Browsable(false)]
		public string PuntoBase
		{
			get
			{
				csiRifInfo rif = this.getRif();
				// The general reference plus the relative base point locates the point. The
				// reference found at that location is then added to X, Y and Z, and each value is
				// formatted with two decimals.
				csiRifInfo rifInfo = this.getRif(rif.x + this.X, rif.y + this.Y);
				double num = rifInfo.x + this.X;
				double num1 = rifInfo.y + this.Y;
				double z = rifInfo.z + this.Z;
				string[] str = new string[] {
					"(",
					num.ToString("0.00"),
					",",
					num1.ToString("0.00"),
					",",
					z.ToString("0.00"),
					")"
				};
				return string.Concat(str);
			}
		}

		[SdMAttribute(uSdM.cm, uSdM.inch)]
		[System.ComponentModel.Description("Coordinate")]
		[System.ComponentModel.Category("C) Geometria")]
		[Position(0, 1, 0)]
		[Extended(true)]
		[Json(true)]

		public point3D[] Coordinate
		{
			get
			{
				// Exposes the draw-mode-0 vertices, using the same cache and parse rules as
				// loadCoords.
				return this.loadCoords(0);
			}
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// The action number is mapped to its title through a freshly built command list, so
			// Divide is matched by name.
			if (this.component.getCommandKey(this.getCommands(), action).Equals("Divide"))
			{
				if (this.getNumVertex() < 3)
				{
					csiActionCommand.ShowMessage(this.component, this, "Impossibile dividere elemento con meno di tre vertici");
					return true;
				}
				// param3 must be "x;y" in relative coordinates, parsed with the current culture.
				// Once a non-empty param3 reaches this point, true is returned even when it is
				// malformed. An empty param3 falls through to the base handler.
				if (!param3.Equals(""))
				{
					string[] strArrays = param3.Split(new char[] {
						';'
					});
					if ((int)strArrays.Length == 2)
					{
						int nearestVertex = this.getNearestVertex(this.coords, Convert.ToDouble(strArrays[0]), Convert.ToDouble(strArrays[1]));
						if (nearestVertex >= 1)
						{
							// Splits at the vertex nearest the given point, using the sender
							// view's draw mode.
							this.splitByVertex(((IEdsCADView)sender).getCsiDrawMode(), nearestVertex);
							return true;
						}
					}
					return true;
				}
			}
			else
			{
				if (action == 99)
				{
					// Action 99 is refused without consulting the base handler.
					return false;
				}
				if (action == -1)
				{
					// Stores param3 as the raw coordinate string, which loadCoords expects as
					// x;y;z triples.
					this.setVar("Coordinate", param3);
					return true;
				}
				if (action == -2)
				{
					this.expandVertex();
					csiActionCommand.Redraw(this.component, sender, this.csiType(), this.ID, false);
					return true;
				}
				if (action == -3)
				{
					this.invertVertex();
					csiActionCommand.Redraw(this.component, sender, this.csiType(), this.ID, false);
					return true;
				}
				if (action == -4)
				{
					// Clears every object of the vertex type before rebuilding vertex objects for
					// this polyline and opening their list.
					this.component.clearData(this.getTypeVertex());
					this.makeVertex();
					this.showVertex();
					return true;
				}
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		public override void draw(csiDrawMode mode)
		{
			csiObject drawObject = base.component.getDrawObject(mode.view);
			// The layer is added and made current. changeLayer returns the previous layer, which
			// is restored after drawing. The 2D shape is drawn only in draw mode 0.
			mode.view.addLayer(this.getLayerName(mode), csiColor.foreground, 0, true);
			string str = mode.view.changeLayer(this.getLayerName(mode));
			base.component.drawReferences(mode, this.getLink());
			if (mode.drawmode == 0)
			{
				csiRifInfo rif = this.getRif(drawObject);
				csiShape2D _csiShape2D = this.getShape2D(mode, rif);
				if (!object.Equals(_csiShape2D, null))
				{
					_csiShape2D.draw(mode.cadView());
				}
			}
			mode.view.changeLayer(str);
		}
	}
}
