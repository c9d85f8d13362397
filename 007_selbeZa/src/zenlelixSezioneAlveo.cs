/*
 * Represents a river-bed cross section built on zenlelixSezioneTracciato. Its ground profile is
 * kept as a semicolon-separated x;y list in the CoordsSezione variable. loadCoordsSezione and
 * saveCoordsSezione convert that string to and from point2D arrays, and loadData, saveData,
 * getProfiloTerreno and the interpolation methods all go through them. The Interpola command
 * replaces the profile with one interpolated from the neighbouring sections on the same Link,
 * ordered by Progressiva. The static add overloads create, default and register new sections from
 * either a terrain model or a point list, and Xo and Qp offset the reference handed to child
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;

namespace selbeZa
{
    public class zenlelixSezioneAlveo : zenlelixSezioneTracciato
    {
        public const string catIdrauliche = "I) Caratteristiche idrauliche";
        public const string catBriglia = "S) Briglia";
        public zenlelixSezioneAlveo(zenlelixComponent component) : base(component) { }

        public zenlelixSezioneAlveo(zenlelixComponent component, int index) : base(component, index) { init(); }
        public zenlelixSezioneAlveo(zenlelixComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void setDefault()
        {
            base.setDefault();

            // Defaults applied after the base class ones: scale 200, Fondamentale 0 and width 20.
            // The first add overload replaces the width with its own Larghezza.
            Scala = 200;
            Fondamentale = 0.00;
            Larghezza = 20.00;
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName() { return "SezioneAlveo"; }

        public override string objectListName() { return "SezioniAlveo"; }

        public override int zenlelixType() { return (int)zenlelixPELLELIXType.SezioneTrasversale; }

        public override int getIcon(int mode) { return (int)zenlelixIcons.SezioneAlveo; }

        /// <summary>
        /// Hides base properties that this section type does not use; the Xo and Qp weir fields are
        /// hidden too unless getExt returns "briglie".
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> hideProper = new List<string>(base.getHideProperties());

            hideProper.AddRange(new string[] { "Scavo", "Riporto", "LocalProg", "Profilo",
                "Rif1_scostamento", "Rif1_quota", "Rif1_stile",
                "Rif2_scostamento", "Rif2_quota", "Rif2_stile",
                "Rif3_scostamento", "Rif3_quota", "Rif3_stile",
                "HideCartiglio", "HideTerreno", "PosLivelloSuperiore" });

            if (getExt() != "briglie")
                hideProper.AddRange(new string[] { "Xo", "Qp" });

            return hideProper.ToArray();
        }

        #region

        [DisplayName("Vertice1"), Description("Vertice di sinistra del canale principale"), Category(catIdrauliche)]
        public string mainV1 { get { return getVarS("mainV1"); } set { setVar("mainV1", value); } }

        [DisplayName("Vertice2"), Description("Vertice di destra del canale principale"), Category(catIdrauliche)]
        public string mainV2 { get { return getVarS("mainV2"); } set { setVar("mainV2", value); } }

        #region briglia

        /// <summary>
        /// Grid-editable view of the stored profile: each get parses the string anew, and each set
        /// rewrites it through saveCoordsSezione.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft), DisplayName("Dati sezione"), Description("Dati della sezione"), Category("C) Geometria"), Position(0, 1, 0)]
        public point2D[] CoordsSezione { get { return loadCoordsSezione(); } set { saveCoordsSezione(value); } }

        [DisplayName("Xo"), Description("Disassamento di progetto"), Category(catBriglia)]
        public double Xo { get { return getVarD("Xo"); } set { setVar("Xo", value); } }

        [DisplayName("Quota di progetto"), Description("Quota di progetto"), Category(catBriglia)]
        public double Qp { get { return getVarD("Qp"); } set { setVar("Qp", value); } }

        #endregion

        #endregion

        /// <summary>
        /// Shifts the base reference by the weir offsets, x by Xo and y by Qp; a base point (5,
        /// 100) with Xo = 2 and Qp = 1.5 becomes (7, 101.5).
        /// </summary>
        public override zenlelixRifInfo getChildRif()
        {
            zenlelixRifInfo ri = base.getChildRif();
            ri.x += Xo;
            ri.y += Qp;
            return ri;
        }

        /// <summary>
        /// For SezioneTipo, opens a list of SezioneTipoBriglie objects and returns the chosen Nome,
        /// or an empty string when nothing is picked; any other variable keeps the value passed in.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("SezioneTipo"))
            {
                zenlelixSezioneBriglia sel = (zenlelixSezioneBriglia)zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona da lista", (int)zenlelixPELLELIXType.SezioneTipoBriglie, "", true);
                if (sel != null)
                {
                    return sel.Nome;
                }
                return "";
            }

            return value;
        }

        /// <summary>
        /// Appends one row per profile point, with x in column 0 and y in column 1 as formatted by
        /// ExtConvert. Rows already in dt are left in place, and an empty profile adds no rows.
        /// </summary>
        public override void loadData(DataTable dt)
        {
            List<point2D> lsCoords = new List<point2D>();
            point2D[] pts = loadCoordsSezione();

            if (pts != null)
                for (int i = 0; i < pts.Length; i++)
                    lsCoords.Add(new point2D(pts[i].x, pts[i].y));

            String[] ss = new string[2];

            for (int i = 0; i < lsCoords.Count; i++)
            {
                ss[0] = ExtConvert.ToString(lsCoords[i].x);
                ss[1] = ExtConvert.ToString(lsCoords[i].y);
                dt.Rows.Add(ss);
            }
        }

        /// <summary>
        /// Rebuilds the whole profile from the table in row order, casting both cells of each row
        /// to string and parsing them with ExtConvert. An empty table saves an empty string, which
        /// loadCoordsSezione later reads as no profile.
        /// </summary>
        public override void saveData(DataTable dt)
        {
            List<point2D> lsCoords = new List<point2D>();

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                String sx = (string)dt.Rows[i][0];   //Coordinata X
                String sy = (string)dt.Rows[i][1];   //Coordinata Y
                Double x = ExtConvert.ToDouble(sx);
                Double y = ExtConvert.ToDouble(sy);
                point2D c = new point2D(x, y);
                lsCoords.Add(c);
            }

            saveCoordsSezione(lsCoords.ToArray());
        }

        /// <summary>
        /// Copies the profile into pTerreno, dividing x by 100 when ux is cm and y by 100 when uz
        /// is cm; with ux = cm, the point (250, 12) becomes (2.5, 12). With no stored profile it
        /// returns null and leaves pTerreno as it was.
        /// </summary>
        public override point2D[] getProfiloTerreno(uSdM_L ux, uSdM_L uz)
        {
            Double cx = 1, cy = 1;
            if (ux == uSdM_L.cm) cx = 100;
            if (uz == uSdM_L.cm) cy = 100;   

            point2D[] ps = loadCoordsSezione();
            if (ps == null || ps.Length == 0) return null;
            pTerreno = new point2D[ps.Length];
            for (int i = 0; i < ps.Length; i++)
                pTerreno[i] = new point2D(ps[i].x / cx, ps[i].y / cy);

            return pTerreno;
        }

        /// <summary>
        /// Creates a section at progressive prog from a terrain model sampled Larghezza / 2 to each
        /// side using N, and stores the 3D points at slot 0. It then derives the 2D profile as
        /// (distance along the section, elevation z) for each point. If the model yields null, the
        /// object is not registered and null is returned.
        /// </summary>
        public static zenlelixSezioneAlveo add(zenlelixComponent component, String Nome, String Link, double prog,
            Double Larghezza, int N, String SezioneTipo, String LinkET)
        {
            zenlelixSezioneAlveo newObj = new zenlelixSezioneAlveo(component);
            newObj.createDataRow();
            newObj.setDefault();
            // A Nome without a dot becomes the prefix for the next free name, so "S" gives a name
            // starting with "S."; a Nome that already contains a dot is not assigned, so the name
            // left by setDefault stays.
            if (!Nome.Contains("."))
                newObj.Nome = component.getNextName((int)zenlelixPELLELIXType.SezioneTrasversale, Nome + ".");
            
            newObj.Link = Link;
            newObj.LinkPos = "";
            newObj.LinkET = LinkET;
            newObj.Larghezza = Larghezza;

            //assegnazione progressiva fuori Link per lettura diversa per 3.58.x 
            newObj.Progressiva = prog;

            newObj.SezioneTipo = SezioneTipo;
            newObj.coords = newObj.getModelloTerreno(prog, N, Larghezza / 2);
            if (newObj.coords != null)
            {
                newObj.saveCoords(0, newObj.coords);

                point2D[] cssez = new point2D[newObj.coords.Length];
                // getProg takes a 1-based point index, so i runs from 1 and fills slot i - 1.
                for (int i = 1; i <= newObj.coords.Length; i++)
                {
                    Double pr = zenlelixRappresentazioneMultiLinea.getProg(newObj, i, false);
                    cssez[i - 1] = new point2D(pr, newObj.coords[i-1].z);
                }
                
                newObj.saveCoordsSezione(cssez);
                component.addNewObject(newObj);
                return newObj;
            }
            else
                return null;
        }

        /// <summary>
        /// Creates a section directly from 2D points, with zero width and progressive, LinkET equal
        /// to Link and no SezioneTipo. A null array or fewer than two points returns null before
        /// addNewObject, so nothing is registered. Only the 3D coordinates at slot 0 are saved, and
        /// CoordsSezione stays unset here.
        /// </summary>
        public static zenlelixSezioneAlveo add(zenlelixComponent component, string Nome, string Link, point2D[] points)
        {
            zenlelixSezioneAlveo newObj = new zenlelixSezioneAlveo(component);
            newObj.createDataRow();
            newObj.setDefault();
            newObj.Nome = component.getNextName((int)zenlelixPELLELIXType.SezioneTrasversale, Nome + ".");
            newObj.Link = Link;
            newObj.LinkPos = "";
            newObj.LinkET = Link;
            newObj.Larghezza = 0;
            newObj.Progressiva = 0;
            newObj.SezioneTipo = "";
            if (points == null || points.Length < 2) return null;
            newObj.coords = point3D.getList3D(points);
            newObj.saveCoords(0, newObj.coords);

            component.addNewObject(newObj);
            return newObj;
        }

        /// <summary>
        /// In data dialog mode, the find commands list the Nome, Progressiva and Elemento columns;
        /// other commands pass through unchanged.
        /// </summary>
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            if (ac.cmd == (int)ActionCommandTypes.CommandFind || ac.cmd == (int)ActionCommandTypes.CommandFindCursor)
            {
                if (ac.mode == (int)DialogMode.Data)
                {
                    ac.columns = "Nome;Progressiva;Elemento";
                }
            }
            return ac;
        }

        /// <summary>
        /// Appends Interpola after the base commands with code collection.Count + 1, so its code
        /// depends on how many entries the base class returns; a null base list is replaced by an
        /// empty one.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> collection = base.getCommands();
            if (object.Equals(collection, null))
                collection = new Dictionary<string, zenlelixActionCommand>();

            zenlelixActionCommand ac = null;

            ac = new zenlelixActionCommand(component, this);
            ac.cmd = collection.Count + 1;
            ac.bSend2obj = true;
            ac.ot_type = zenlelixType();
            ac.objID = ID;
            ac.title = "Interpola";
            ac.icon = (int)zenlelixIcons.Wizard;
            ac.bDataEditView = true;
            ac.bCADView = true;
            ac.bDataListView = true;
            collection.Add(ac.title, ac);

            return collection;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            String key = component.getCommandKey(getCommands(), action);

            // Interpola redraws only when the interpolation succeeded and the sender's runtime
            // type name is exactly pellelixCADView; it returns true either way.
            if (key.Equals("Interpola"))
            {
                if (interpola())
                    if (sender.GetType().Name.Equals("pellelixCADView"))
                        redraw((sender as IPellelixCADView).getZenlelixDrawMode());
                return true;   //tutto OK
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Parses the stored profile. An unset, empty or "0" value, or fewer than two tokens, gives
        /// null. Tokens are read in pairs, with i stepping by 2 over the tokens and j counting
        /// points, so "0;10;5;9.5" gives (0, 10) and (5, 9.5).
        /// </summary>
        public point2D[] loadCoordsSezione()
        {
            point2D[] pts = null;
            String sv = getVarS("CoordsSezione");
            if (sv == null || sv.Equals("") || sv.Equals("0")) return null;
            String[] ss = sv.Split(';');
            if (ss.Length < 2) return null;
            // Stored as "x;y;x;y;..." in component.zenlelixCulture. Values are rounded to 6
            // decimals on load, while saveCoordsSezione writes 8.
            pts = new point2D[ss.Length / 2];

            for (int i = 1, j = 1; i <= ss.Length; i += 2, j++)
            {
                Double x = Convert.ToDouble(ss[i - 1], component.zenlelixCulture);
                Double y = Convert.ToDouble(ss[i], component.zenlelixCulture);
                pts[j - 1] = new point2D(Math.Round(x, 6), Math.Round(y, 6));
            }

            return pts;
        }

        /// <summary>
        /// Writes the profile as x;y pairs joined by semicolons, so two points (0, 10) and (5, 9.5)
        /// become four tokens. Nothing is written while the object has no data row, and an empty
        /// array stores an empty string.
        /// </summary>
        public void saveCoordsSezione(point2D[] coords)
        {
            if (row == null) return;
            String s = "";
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1)
                    s += ";";
                s += ExtConvert.ToString(coords[i - 1].x, 8) + ";" + ExtConvert.ToString(coords[i - 1].y, 8);
            }
            setVar("CoordsSezione", s);
        }

        // interpola punto appartenente a sez1 
        public point2D[] makeSezioneInterpolata(Double prog1, point2D[] points1, Double prog2, point2D[] points2, Double prog)
        {
            //interpolazione sezione con prog compresa tra prog1 e prog2
            Double Lint = prog2 - prog1;
            // Lint is the distance between the two known sections and l is the distance from the
            // first one; if either is not positive, the result is null. Points are paired by
            // index, so points2 needs at least as many points as points1. Each result point keeps
            // the x of points1 and takes y1 + (y2 - y1) / Lint × l; with prog1 100, prog2 200,
            // prog 150, y1 10 and y2 12, the result is 11. A prog beyond prog2 is not rejected,
            // and the line is extended past it.
            Double l = prog - prog1;
            if (Lint <= 0 || l <= 0) return null;

            List<point2D> ps = new List<point2D>();

            for (int i = 1; i <= points1.Length; i++)
            {
                Double x1, x2, x, y1, y2, dy;
                x1 = points1[i - 1].x;
                y1 = points1[i - 1].y;
                x2 = points2[i - 1].x;
                y2 = points2[i - 1].y;
                dy = (y2 - y1) / Lint;
                x = x1 + ((x2 - x1) / Lint) * l;
                Double ys = y1 + dy * l;
                ps.Add(new point2D(x1, ys));
            }

            return ps.ToArray();
        }

        public bool interpola(zenlelixSezioneAlveo sez1, zenlelixSezioneAlveo sez2)
        {
            // Uses both neighbours' stored profiles and this section's Progressiva; the profile is
            // replaced only when a non-empty result comes back.
            point2D[] pi = makeSezioneInterpolata(sez1.Progressiva, sez1.CoordsSezione, sez2.Progressiva, sez2.CoordsSezione, Progressiva);
            if (pi != null && pi.Length > 0)
            {
                saveCoordsSezione(pi);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets all cross sections on the same Link ordered by Progressiva. With at least three, it
        /// looks for this section by Nome among the interior ones and interpolates between the
        /// section before and the section after. For sections A.1, A.2 and A.3 at 0, 50 and 100,
        /// A.2 is rebuilt from A.1 and A.3. The first or last section, or a list of fewer than
        /// three, returns false.
        /// </summary>
        public bool interpola()
        {
            zenlelixObject[] ox = (component.getObjectsFS((int)zenlelixPELLELIXType.SezioneTrasversale, "Link='" + Link + "'", "Progressiva"));
            if (ox != null && ox.Length >= 3)
                for (int i = 1; i <= ox.Length; i++)
                    if (i > 1 && i < ox.Length)
                        if (ox[i - 1].getVarS("Nome") == Nome)
                            return interpola(ox[i - 2] as zenlelixSezioneAlveo, ox[i] as zenlelixSezioneAlveo);
            return false;
        }

        /// <summary>
        /// Returns the first cross section whose LocalProg matches prog to two decimals and whose
        /// non-empty Link equals linkElemento, or null if none does; for example, prog 125.004
        /// matches a LocalProg of 125.0.
        /// </summary>
        public static zenlelixSezioneAlveo find(zenlelixComponent component, String linkElemento, Double prog)
        {

            foreach (zenlelixObject obj in component.getObjects((int)zenlelixPELLELIXType.SezioneTrasversale))
                if (Math.Round(obj.getVarD("LocalProg"), 2) == Math.Round(prog, 2))
                    if (!obj.Link.Equals(""))
                    {
                        zenlelixObjectLink.getZenlelixObject(component, linkElemento);
                        zenlelixObjectLink.getZenlelixObject(component, obj.Link);
                        if (linkElemento.Equals(obj.Link))
                            return (zenlelixSezioneAlveo)obj;
                    }
            return null;
        }
    }
}
