/*
 * Represents a contour line: a polyline whose vertices all share one elevation, stored in Z.
 * Editing, drawing and shape building are passed on to csiRappresentazioneMultiLinea. The static
 * territorio reference is shared by every instance; it is cached on the first init and cleared by
 * initStatic. That territory is asked to rebuild its points whenever a contour is inserted outside
 * loading, removed, or has its Z changed. Contours can be read from and written to
 * semicolon-separated text files, where coordinates are stored ×100 and relative to the
 * territory's first vertex.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace selbeZa
{
    public class csiCurvaDiLivello : csiElement, ICsiPolyline
    {
        /// <summary>
        /// Shared by all contour instances. It is set lazily by init and by getRif(x,y), and reset
        /// to null by initStatic so that the next init looks it up again.
        /// </summary>
        public static csiTerritorio territorio = null;
        public static csiRifInfo rif = null;
        public static csiNewObjectRequest req = null;

        /// <summary>
        /// This constructor skips init, so territorio may still be null until another instance or
        /// getRif(x,y) sets it.
        /// </summary>
        public csiCurvaDiLivello(csiComponent component) : base(component, 0) { }
        public csiCurvaDiLivello(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiCurvaDiLivello(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // The name is set after copyFrom, so the unique name from getNextName is the one that
            // remains.
            copyFrom(component.getObject(csiType()));
            setVar("Nome", component.getNextName(csiType(), ""));
        }
        public override void init()
        {
            base.init();
            // Only the first initialised instance looks up the parent-type object (113, the same
            // value csiParent returns); later instances reuse the static reference.
            if (territorio == null) territorio = (csiTerritorio)component.getObject(113, 1);
        }
        public override void initStatic()
        {
            territorio = null;
            rif = null;
        }


        public override string objectName()
        {
            return "CurvaDiLivello";
        }
        public override string objectListName()
        {
            return "CurveDiLivello";
        }
        public override int csiType()
        {
            return 611;
        }
        public override int csiParent()
        {
            return 113;
        }
        public override string[] csiParentRelation()
        {
            return new string[] { "$ID", "1" };
        }

        public override object getDefaultClass(string tipo)
        {
            if (tipo.Equals("CurvaDiLivello")) return "Curve";
            return base.getDefaultClass(tipo);
        }
        public override int getIcon(int mode)
        {
            return (int)csiIcons.BLUELINE;
        }
        public override string getTooltip(csiDrawMode drawmode)
        {
            // Shows the first vertex elevation with at most two decimals, e.g. 250.456 gives
            // "Z=250.46" and 250 gives "Z=250".
            return "Z=" + getZ(0).ToString("0.##");
        }

        public override string getGeometryType(string viewtype)
        {
            if (viewtype.Equals("pianta")) return "lineare";
            return "";
        }
        public override string[] getNewObjectList(int drawmode)
        {
            if (drawmode == 0) return new string[] { "Crea da polilinee" };
            return null;
        }
        public override string[] getHideProperties()
        {
            List<string> LSTProp = new List<string>(base.getHideProperties());
            // Appends to the base class list rather than replacing it, so properties hidden by the
            // base stay hidden.
            LSTProp.AddRange(new string[] { "rotZ", "Tipologia", "Costo", "TipoElemento", "Disabilitato", "Tags", "X", "Y" });
            return LSTProp.ToArray();
        }
        public override csiRifInfo getRif()
        {
            // Unlike the overload below, this one relies on territorio having been set already by
            // init or getRif(x,y).
            return territorio.getChildRif();
        }
        public override csiRifInfo getRif(double x, double y)
        {
            if (territorio == null) territorio = (csiTerritorio)component.getTerritorio();
            return territorio.getChildRif(x, y);
        }

        public override void onAfterInsert(string mode)
        {
            // The territory rebuild runs only for inserts whose mode is not "loading".
            if (!mode.Equals("loading"))
                if (territorio != null) territorio.createPoints();
        }
        public override void onAfterRemove()
        {
            if (territorio != null) territorio.createPoints();
        }

        #region New Object
        public override bool newGraphObject(csiNewObjectRequest req)
        {
            return csiRappresentazioneMultiLinea.newGraphObject(this, req);
        }


        #endregion

        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
        {
            // Elevation starts at 0 and then comes from one of three sources. For index >= 1 of a
            // request whose query mentions polilinee, it is the "quota" stored by an earlier call,
            // or else the first entry of the Z array. Otherwise the user is prompted, starting
            // from the current first-vertex Z.
            this.Z = 0;
            if (req != null && req.query.Contains("polilinee") && index >= 1)
            {
                string qt = "0";
                // Reuses the elevation typed for an earlier polyline of the same request, so
                // converting many polylines asks only once.
                if (req.vars.TryGetValue("quota",out qt))
                    this.Z = ExtConvert.ToDouble(qt);
                else if (Z != null && Z.Length > 0) this.Z = Z[0];
            }
            else
            {
                string qt = csiActionCommand.getInputNumber(component, this, "Quota[m.s.l.m.]", "", ExtConvert.ToString(getZ(0)), 100);
                // An empty answer leaves Z at 0.
                if (!qt.Equals("")) this.Z = ExtConvert.ToDouble(qt);
                if (req != null)
                {
                    // Vars are cleared so only the fresh quota is carried to later polylines of
                    // the same request; the raw string is stored, even when empty.
                    req.vars.Clear();
                    req.vars.Add("quota", qt);
                }
            }
            // Every vertex gets the same elevation, passed as a one-element Z array.
            return csiRappresentazioneMultiLinea.setLocation(this, mode, X, Y, new double[] { this.Z }, false);
        }
        public void setFirstPointVertex(csiDrawMode mode, int index)
        {
            csiRappresentazioneMultiLinea.setFirstPointVertex(this, mode, index);
        }
        public void moveVertex(csiDrawMode mode, int index, double dx, double dy)
        {
            csiRappresentazioneMultiLinea.moveVertex(this, mode, index, dx, dy);
        }
        public void removeVertex(int index)
        {
            csiRappresentazioneMultiLinea.removeVertex(this, index);
        }
        public point3D getVertex(int index)
        {
            return csiRappresentazioneMultiLinea.getVertex(this, index);
        }
        public void insertVertex(csiDrawMode mode, int index, double x, double y)
        {
            throw new NotImplementedException();
        }
        public void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
        {
            throw new NotImplementedException();
        }
        public void invertVertex()
        {
            throw new NotImplementedException();
        }
        public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
        {
            throw new NotImplementedException();
        }
        public string checkOperation(csiDrawMode mode, csiPolylineOperation op)
        {
            throw new NotImplementedException();
        }
        public double getLunghezza(bool b3D)
        {
            throw new NotImplementedException();
        }

        #region import/export data
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }
        public override string getFilterImportData(int mode)
        {
            return "Curve di livello|*.csv;*.dat;*.txt";
        }
        public override bool loadExternalData(string filename)
        {
            // The territory's first vertex serves as origin; imported points are stored relative
            // to it.
            double ox = territorio.getX(0);
            double oy = territorio.getY(0);

            int r = 0;
            // The first line is read and discarded as a header, matching the "#Coords" line
            // written by saveExternalData.
            StreamReader t = new StreamReader(filename); string line = t.ReadLine();
            line = t.ReadLine();
            while (line != null)
            {
                r++;
                // Blank lines and lines starting with '#' are skipped.
                if (line.Equals("") || line.Trim().Equals("") || line[0] == '#')
                { line = t.ReadLine(); continue; }
                // Expected line format: x1,y1,x2,y2,...;Z. Lines without a second ';' field are
                // skipped.
                string[] l = line.Split(';');
                if (l.Length < 2) { line = t.ReadLine(); continue; }
                // A new contour of this same type (611 equals csiType) is created and defaulted
                // for each data line.
                csiCurvaDiLivello o1 = (csiCurvaDiLivello)component.getObject(611, 0);
                o1.createDataRow();
                o1.setDefault();

                string[] pt = l[0].Split(',');
                // At least two vertices (four numbers) and an even count are required. Any other
                // count stops the whole import, not just this line, and contours already added
                // remain.
                if (pt.Length < 4 || pt.Length%2 != 0) break;
                point3D[] P = new point3D[pt.Length / 2];
                int k = 0;
                // Example: "12.5,3,13,4;250" with origin (100,50) gives vertices (1150,250,250)
                // and (1200,350,250). x and y are multiplied by 100 and shifted, while Z is used
                // as is.
                for (int j = 1; j <= pt.Length; j += 2)
                {
                    P[k] = new point3D(ExtConvert.ToDouble(pt[j - 1]) * 100,
                        ExtConvert.ToDouble(pt[j]) * 100,
                        ExtConvert.ToDouble(l[1]));
                    if (territorio != null)
                    {
                        P[k].x -= ox;
                        P[k].y -= oy;
                    }
                    k++;
                }
                // Vertices go into coordinate set 0, the same set saveExternalData reads back.
                o1.saveCoords(0, P);
                component.addNewObject(o1);

                line = t.ReadLine();
            }

            t.Close();
            return true;
        }

        public override bool canSaveExternalData(int mode)
        {
            return true;
        }
        public override string getFilterExportData(int mode)
        {
            return "Curve di livello|*.csv;*.dat;*.txt";
        }
        public override bool saveExternalData(string filename, string filter)
        {
            double ox = territorio.getX(0);
            double oy = territorio.getY(0);

            string sep = ";";
            // Writes one line per contour in the format loadExternalData reads, after a header
            // line that the loader skips.
            StreamWriter s1 = new StreamWriter(filename);
            s1.WriteLine("#Coords(x,y)[m]," + "Z");
            // Exports every object returned for this type, not only this instance.
            csiObject[] Obj = component.getObjects(611);
            if (Obj != null)
            {
                for (int j = 1; j <= Obj.Length; j++)
                {
                    csiCurvaDiLivello cdl = (csiCurvaDiLivello)Obj[j-1];
                    point3D[] Vs = cdl.loadCoords(0);
                    // Contours with no vertices are left out of the file.
                    if (Vs == null || Vs.Length == 0) continue;
                    for (int i = 1; i <= Vs.Length; i++)
                    {
                        point3D v = new point3D(Vs[i-1].x, Vs[i-1].y, Vs[i-1].z);
                        v.x /= 100;
                        v.y /= 100;
                        // This is the inverse of the import: internal (1150,250) with origin
                        // (100,50) becomes 12.5,3. The origin is added after dividing, so it is
                        // divided by 100 too.
                        if (ox != 0 || oy != 0)
                        {
                            v.x += ox / 100;
                            v.y += oy / 100;
                        }
                        s1.Write(ExtConvert.ToString(v.x) + "," + ExtConvert.ToString(v.y));
                        if (i < Vs.Length) s1.Write(",");
                    }
                    // The written Z is the first vertex elevation from getZ(0), matching the
                    // single elevation given by setLocation.
                    s1.WriteLine(sep + ExtConvert.ToString(cdl.getZ(0)));
                }
            }
            s1.Close();
            return true;
        }

        #endregion

        #region commands
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                // For command 1 in mode 0, the listed columns are limited to Nome and Z.
                if (ac.mode == 0) ac.columns = "Nome;Z";
            }
            return ac;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            var L = base.getCommands();

            // Removes the split and vertex-insert commands from the inherited set.
            L.Remove("Dividi");
            L.Remove("Inserisci vertice con click");
            L.Remove("Inserisci vertice da progressiva");

            return L;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string c = component.getCommandKey(getCommands(), action);
            if (action == 99)
            {
                // Action 99 with parameter "Z" rebuilds the territory points instead of the
                // default handling; any other parameter falls through to the base class.
                if (param3.Equals("Z"))
                {
                    territorio.createPoints();
                    return true;
                }
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        #endregion

        public override csiShape2D getShape2D(csiDrawMode drawmode, csiRifInfo rif)
        {
            return csiRappresentazioneMultiLinea.getShape2D(this, drawmode, rif);
        }
        public override void draw(csiDrawMode mode)
        {
            csiRappresentazioneMultiLinea.draw(this, mode, false);
        }
    }
}
