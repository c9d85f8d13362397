/*
 * Models a wall ("Muro") as a data object whose values live in the base class's variable store
 * (getVar/setVar), tied to a parent record of type 400 through Piano, and drawn in plan, section
 * and 3D. For analysis, makeSetti splits the wall along its openings (type 639 records) into pier
 * records of types 3084 and 566. calc then sums the piers' stiffness into K, and getVdPoints adds
 * their V-d curves into the wall's curve, whose last point gives Vu and Du. makeSetti therefore
 * has to run before calc or the chart, which only read the records it creates. Which commands
 * appear depends on getExt(): "apevani" and "edimur", and in "edimur" the ends are tied to type
 * 3234 node records named by Nodo1 and Nodo2.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms.Design;

namespace selbeZa
{
    /// <summary>
    /// Wall object of type 401, child of type 400. Most of its values are not fields but named
    /// variables reached through getVar/setVar, so the properties below mostly wrap those keys.
    /// </summary>
    public class zenlelixMuro : zenlelixBuildingElement
    {
        /// <summary>
        /// Property-grid group names used by the Category attributes below. The letter prefix sets
        /// the order of the groups when they are sorted by name.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catPosizione = "B) Posizione";
        public const string catGeometria = "C) Geometria";
        public const string catMateriale = "M) Materiale";
        public const string catCarichi = "Q) Carichi";
        public const string catRigidezza = "K) Rigidezza";
        public const string catResistenza = "R) Resistenza";

        /// <summary>
        /// Static, so one list is shared by every wall. It is filled by init only when getExt() is
        /// "edimur" and supplies the choices for Nodo1 and Nodo2. While it is null the Nodo getters
        /// return the stored value unchanged.
        /// </summary>
        public static string[] _ListofNodo;

        /// <summary>
        /// Builds the object at index 0 without calling init, unlike the constructor below.
        /// </summary>
        public zenlelixMuro(zenlelixComponent component)
            : base(component, 0)
        {
        }

        /// <summary>
        /// Builds the object at the given index and runs init, which also refreshes the shared node
        /// list.
        /// </summary>
        public zenlelixMuro(zenlelixComponent component, int index)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Lets the caller skip init, for example when many objects are built and the lists need
        /// filling only once.
        /// </summary>
        public zenlelixMuro(zenlelixComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// Doubles single quotes so a name can sit between quotes in a filter string such as
        /// "Muro='...'". For example a'b becomes a''b. A null input is returned as null.
        /// </summary>
        private static string quoteFilter(string s)
        {
            return s == null ? s : s.Replace("'", "''");
        }

        /// <summary>
        /// Starts from base defaults, then copies the values of the object the component returns
        /// for this type, then assigns a fresh name. copyFrom casts its argument, so that object
        /// must be a zenlelixMuro.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();

            //default
            copyFrom(component.getObject(zenlelixType()));
            // Set last so that no name taken over by copyFrom survives. getNextName gives the next
            // free name for type 401.
            Nome = component.getNextName(zenlelixType(), "");
        }

        /// <summary>
        /// Runs the base init, has the building check its Piano records, and in "edimur" reloads
        /// the node names from the "Nome" column of type 3234, which Nodo1, Nodo2 and the converter
        /// read.
        /// </summary>
        public override void init()
        {
            base.init();
            zenlelixEdificio.checkPiani(component);

            if (getExt().Equals("edimur"))
                _ListofNodo = component.fillStringList(_ListofNodo, 3234, "Nome", false);
        }

        public override string objectName()
        {
            return "Muro";
        }

        public override string objectListName()
        {
            return "Muri";
        }

        /// <summary>
        /// The type code 401 is also written out literally in dividi and both add methods, so those
        /// calls must change with it.
        /// </summary>
        public override int zenlelixType()
        {
            return 401;
        }

        /// <summary>
        /// Type 400 is also the code getH, getQuota and getRif use to look up this wall's Piano
        /// record.
        /// </summary>
        public override int zenlelixParent()
        {
            return 400;
        }
        /// <summary>
        /// Pairs this object's Piano with the parent's Nome, the same match getH uses.
        /// </summary>
        public override string[] zenlelixParentRelation()
        {
            return new string[] { "Piano", "Nome" };
        }
        public override string getBlockRef(int drawmode)
        {
            return component.getBlocksPath() + "muro.dwg";
        }

        public override int getIcon(int mode)
        {
            return 128;
        }


        /// <summary>
        /// Uses a default of 30 when no default tipologia exists. Otherwise it uses the tipologia's
        /// 2D length in cm, so a 120 cm type gives {1, 120, 0}.
        /// </summary>
        public override double[] getBlockInsert(int drawmode)
        {
            double l = 30;
            zenlelixTipologia t = component.getDefaultTipologia(zenlelixType());
            if (!object.Equals(t, null))
                l = t.Forma2D.getLunghezza(uSdM_L.cm);
            return new double[] { 1, l, 0 };
        }

        public override string getInfo()
        {
            // The "#.##" format drops trailing zeros, so a length of 4.50 shows as "4.5", and a
            // length of 0 shows as an empty string.
            return Nome + " (s=" + Spessore.ToString() + " L=" + getLunghezza(0).ToString("#.##") + ")";
        }

        /// <summary>
        /// Plan and 3D views both treat the wall as a line. Any other view type gets "", which is
        /// no geometry.
        /// </summary>
        public override string getGeometryType(string viewtype)
        {
            if (viewtype.Equals("pianta")) return "lineare";
            else if (viewtype.Equals("3D")) return "lineare";
            else return "";
        }
        public override bool isMultiline()
        {
            return false;
        }
        /// <summary>
        /// Spessore is in cm, so dividing by 100 gives metres: 30 cm gives a plan width of 0.3.
        /// Views other than plan get 0.
        /// </summary>
        public override double getGeometryWidth(string viewtype)
        {
            if (viewtype.Equals("pianta")) return Spessore / 100;
            else return 0;
        }

        /// <summary>
        /// The cast throws if the source is not a wall. The three heights are copied only when the
        /// Piano just taken from the source is neither "(non assegnato)" nor empty, so copying from
        /// an unassigned wall keeps this wall's own heights.
        /// </summary>
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            zenlelixMuro o = (zenlelixMuro)zenlelixObj;
            Piano = o.Piano;
            Nodo1 = o.Nodo1;
            Nodo2 = o.Nodo2;
            Q = o.Q;
            if (!Piano.Equals("(non assegnato)") && !Piano.Equals(""))
            {
                H = o.H;
                H2 = o.H2;
                hf = o.hf;
            }
        }
        /// <summary>
        /// Builds a four-line text: "Muro.&lt;Nome&gt;", the Tipo, the tipologia name with its
        /// description, and the length in m with the 3D width in cm. For example "L=4.5 m B=30 cm".
        /// </summary>
        public override string getTooltip(zenlelixDrawMode mode)
        {
            zenlelixTipologia t = getTipologia();
            string s = objectName() + "." + Nome;
            s += "\n" + Tipo;
            s += "\n" + t.Nome + "(" + t.Descrizione + ")";
            s += "\nL=" + getLunghezza(mode.drawmode).ToString("0.##") + " m B=" + t.Forma3D.getLarghezza(uSdM_L.cm).ToString() + " cm";
            return s;
        }
        /// <summary>
        /// Takes the placement reference that the wall's Piano gives its children. With no Piano it
        /// falls back to a fixed reference.
        /// </summary>
        public override zenlelixRifInfo getRif()
        {
            zenlelixPiano p = (zenlelixPiano)getObjPiano();
            if (p != null)
                return p.getChildRif();
            else
                return new zenlelixRifInfo(0, 0, 0, 1, 0);
        }

        /// <summary>
        /// Limits printing of the three related record types to this wall: openings matched by link
        /// name, and the two pier types matched by wall name. Names are quoted through quoteFilter.
        /// </summary>
        public override void setPrintObjectOption(int mode, zenlelixPrintDocument print)
        {
            //List dell'elemento
            print.addFilter(639, "Posizione='" + quoteFilter(getLinkName()) + "'");

            //Setti murario
            print.addFilter(3084, "Muro='" + quoteFilter(Nome) + "'");

            //Apertura
            print.addFilter(566, "Muro='" + quoteFilter(Nome) + "'");
        }

        /// <summary>
        /// The duplicate-name test runs only on insert and comes first. The empty-name test applies
        /// in every mode. A name that passes both gives a true check.
        /// </summary>
        public override zenlelixCheck getCheck(checkMode mode)
        {
            if (mode == zenlelixObject.checkMode.insert && component.getDataCount(zenlelixType(), "Nome", Nome) > 0)
                return zenlelixCheck.getFalse("Nome già utilizzato");
            else if (Nome.Equals("")) return zenlelixCheck.getFalse("Nome non assegnato");
            return zenlelixCheck.getTrue();
        }

        /// <summary>
        /// X, Y, Z and rotZ are always hidden because the wall is placed by its two endpoints. In
        /// "apevani" the node properties are hidden as well.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> l = new List<string>(base.getHideProperties());
            l.AddRange(new string[] { "X", "Y", "Z", "rotZ" });
            if (getExt().Equals("apevani"))
                l.AddRange(new string[] { "Nodo1", "Nodo2" });
            return l.ToArray();
        }

        public override double getAltezzaEstrusione()
        {
            return getH();
        }

        public override bool view3D()
        {
            return false;
        }

        /// <summary>
        /// Deletes the openings whose Posizione equals this wall's link name before the wall goes,
        /// and returns the count reported by removeObjects.
        /// </summary>
        public override int onRemoving()
        {
            int cnt = 0;
            cnt += component.removeObjects(639, "Posizione", getLinkName());
            return cnt;
        }

        /// <summary>
        /// Virtual, and here the unit argument is ignored: the value is always Spessore, in cm.
        /// </summary>
        public virtual double getSpessore(uSdM_L u)
        {
            return Spessore;
        }

        /// <summary>
        /// Reads "h" from the type 400 record whose Nome equals Piano. The result is 0 when no such
        /// record exists, and H and H2 use it as their fallback.
        /// </summary>
        public double getH()
        {
            zenlelixObject o = component.getObject(400, "Nome", Piano);
            double h = 0;
            if (o != null)
            {
                h = o.getVarD("h");
            }
            return h;
        }

        /// <summary>
        /// Adds up "h" of the type 400 records, in index order from 1, that come before the one
        /// named Piano. With heights 3.0, 3.2 and 2.8 and Piano naming the third, the result is
        /// 6.2. The first record gives 0, and so does a Piano that is not found.
        /// </summary>
        public double getQuota()
        {
            double q = 0;
            int n = component.getDataCount(400);
            for (int i = 1; i <= n; i++)
            {
                zenlelixObject o = component.getObject(400, i);
                if (o.getVar("Nome").Equals(Piano))
                    return q;

                q += o.getVarD("h");
            }
            return 0;
        }

        public double getRotZRif(double xo, double yo, double prec)
        {
            double a = 0;
            if (a < 0) a += 360;
            return a;
        }

        /// <summary>
        /// Finds the openings placed on this wall by link name. The third argument names "X", and
        /// makeSetti treats the result as ordered along the wall.
        /// </summary>
        public zenlelixObject[] getAperture()
        {
            return component.getObjectsFS(639, "Posizione='" + quoteFilter(getLinkName()) + "'", "X");
        }
        /// <summary>
        /// Counts the pier records made by makeSetti whose Muro column holds this wall's name.
        /// </summary>
        public int getNumSettiMurari()
        {
            return component.getDataCount(3084, "Muro", Nome);
        }
        /// <summary>
        /// Same count for opening piers (type 566).
        /// </summary>
        public int getNumSettiApertura()
        {
            return component.getDataCount(566, "Muro", Nome);
        }

        /// <summary>
        /// Computes every pier of this wall and stores the results. cm, fc and rf go to each wall
        /// pier, and mu scales elastic displacement into ultimate displacement. K is the plain sum
        /// of the pier stiffnesses, since the piers act side by side. The piers must already exist
        /// from makeSetti, or K stays 0.
        /// </summary>
        public void calc(double cm, double fc, double rf, double mu)
        {
            double K = 0;
            // The ductility is stored in the static field before any pier is computed. Every
            // zenlelixSetto computed after this point, in this wall or another, sees this value.
            zenlelixSetto.mu = mu;
            // Selects the wall piers by wall name, so renaming the wall after makeSetti leaves its
            // piers unmatched.
            zenlelixObject[] objs = component.getObjects(3084, "Muro", Nome);
            if (objs != null && objs.Length != 0)
            {
                foreach (zenlelixSettoMurario m in objs)
                {
                    // Stiffness in kN/m. It is written to the pier and added to the wall total.
                    double Km = m.calcKm(cm, fc, rf);
                    m.setVar("K", Km); //kN/m
                    // Ultimate displacement equals elastic displacement times ductility. De = 2
                    // and mu = 3 give Du = 6.
                    m.setVar("Du", m.De * mu);
                    component.addCommentMessage("Ks=" + Km.ToString("0.##"));
                    K += Km;
                }
            }
            objs = component.getObjects(566, "Muro", Nome);
            if (objs != null && objs.Length != 0)
            {
                foreach (zenlelixSettoApertura a in objs)
                {
                    // The opening is fetched again here because numProfilati decides whether this
                    // pier counts at all.
                    a.ape = a.getApertura();
                    // Only openings with profiles resist load. The others get K, Me and F reset to
                    // 0, so no figures from an earlier run stay on them.
                    if (a.ape.numProfilati > 0)
                    {
                        a.checkMateriali();
                        double Ka = a.calcKa();
                        double Me = a.calcMe();
                        double Vt = a.calcVt();
                        a.setVar("K", Ka);
                        a.setVar("Me", Me);
                        a.setVar("F", Vt);
                        component.addCommentMessage("Ka=" + Ka.ToString("0.##"));
                        K += Ka;
                    }
                    else
                    {
                        a.setVar("K", 0);
                        a.setVar("Me", 0);
                        a.setVar("F", 0);
                    }
                }
            }
            // Total stiffness, for example 12000 from piers plus 3000 from one opening pier gives
            // 15000.
            setVar("K", K);
            component.addCommentMessage("Kt=" + K.ToString("0.##"));
            // The wall's ultimate point is the last curve point, placed at the smallest ultimate
            // displacement among the piers. Its x becomes Du and its y becomes Vu. With no wall
            // piers the curve is empty and both are set to 0.
            List<point2D> vd = getVdPoints();
            if (vd.Count > 0)
            {
                setVar("Vu", vd[vd.Count - 1].y);
                setVar("Du", vd[vd.Count - 1].x);
            }
            else
            {
                setVar("Vu", 0);
                setVar("Du", 0);
            }

        }
        /// <summary>
        /// Builds the wall's V-d curve from its piers. It finds dm, the smallest elastic
        /// displacement, and du, the smallest ultimate displacement, then places x values at 0, dm,
        /// each pier De lying strictly between dm and du, and du. At each x the curve height is the
        /// sum of every pier's getV(x). Opening piers count in dm and du only when their opening
        /// has profiles. Without any wall pier the list comes back empty.
        /// </summary>
        public List<point2D> getVdPoints()
        {
            zenlelixSettoMurario sm = null;
            zenlelixSettoApertura sa = null;
            List<point2D> pts = new List<point2D>();
            zenlelixObject[] objsm = component.getObjects(3084, "Muro", Nome);
            zenlelixObject[] objsa = component.getObjects(566, "Muro", Nome);
            if (objsm != null && objsm.Length != 0)
            {
                sm = (zenlelixSettoMurario)objsm[0];
                double vu = sm.Vu;
                double du = sm.Du;
                double dm = sm.De;
                // Starts from the second pier because the first one seeded dm, du and vu above.
                for (int si = 2; si <= objsm.Length; si++)
                {
                    sm = (zenlelixSettoMurario)objsm[si - 1];
                    if (sm.De < dm)
                        dm = sm.De;
                    if (sm.Du < du) { du = sm.Du; vu = sm.getVu(); }
                }
                // Opening piers can lower dm or du only when their opening carries profiles, the
                // same test calc uses.
                if (objsa != null && objsa.Length != 0)
                {
                    for (int si = 1; si <= objsa.Length; si++)
                    {
                        sa = (zenlelixSettoApertura)objsa[si - 1];
                        // The pier's ape must be set before numProfilati is read.
                        sa.ape = sa.getApertura();
                        if (sa.ape.numProfilati > 0)
                        {
                            if (sa.De < dm)
                                dm = sa.De;
                            if (sa.Du < du) { du = sa.Du; vu = sa.getVu(); }
                        }
                    }
                }

                // All points start at y = 0. The heights are added pier by pier in the two loops
                // further down.
                pts.Add(new point2D(0, 0));
                pts.Add(new point2D(dm, 0));
                // Example: pier A with De=1 and Du=4, pier B with De=2 and Du=6, gives dm=1 and
                // du=4, so the x values are 0, 1, 2 and 4. Equal De values give repeated points.
                for (int si = 1; si <= objsm.Length; si++)
                {
                    sm = (zenlelixSettoMurario)objsm[si - 1];
                    if (sm.De > dm && sm.De < du)
                        pts.Add(new point2D(sm.De, 0));
                }
                if (objsa != null && objsa.Length != 0)
                {
                    for (int si = 1; si <= objsa.Length; si++)
                    {
                        sa = (zenlelixSettoApertura)objsa[si - 1];
                        if (sa.De > dm && sa.De < du)
                            pts.Add(new point2D(sa.De, 0));
                    }
                }
                // The curve ends at du: the wall is taken to fail when its first pier fails.
                pts.Add(new point2D(du, 0));

                // Each point's y becomes the sum of every pier's shear at that displacement, for
                // example VA(2) + VB(2) at x = 2.
                for (int si = 1; si <= objsm.Length; si++)
                {
                    sm = (zenlelixSettoMurario)objsm[si - 1];
                    foreach (point2D pt in pts)
                    {
                        pt.y += sm.getV(pt.x);
                    }
                }
                if (objsa != null && objsa.Length != 0)
                {
                    for (int si = 1; si <= objsa.Length; si++)
                    {
                        sa = (zenlelixSettoApertura)objsa[si - 1];
                        foreach (point2D pt in pts)
                        {
                            pt.y += sa.getV(pt.x);
                        }
                    }
                }
            }

            return pts;
        }
        /// <summary>
        /// Returns the openings (type 639) whose Link column equals this wall's link.
        /// </summary>
        public override zenlelixObject[] getElementiInterni()
        {
            return component.getObjects(639, "Link", this.getLink());
        }

        /// <summary>
        /// In "edimur" each picked end is matched to a node within 0.1 of it in X and Y, and the
        /// node's point is stored, so the wall snaps to nodes. Otherwise the line representation
        /// handles placement and the picked points are stored with Z dropped. The method always
        /// reports success.
        /// </summary>
        public override bool setLocation(zenlelixDrawMode mode,
            double X1, double Y1, double Z1,
            double X2, double Y2, double Z2)
        {
            if (getExt().Equals("edimur"))
            {
                zenlelixNodoStruttura n = zenlelixNodoStruttura.find(component, new point3D(X1, Y1), 0.1);
                if (n != null)
                    Nodo1 = n.getVarS("Nome");
                zenlelixNodoStruttura n2 = zenlelixNodoStruttura.find(component, new point3D(X2, Y2), 0.1);
                if (n2 != null)
                    Nodo2 = n2.getVarS("Nome");

                point3D[] p = new point3D[2];
                p[0] = n.getPoint(mode.drawmode);
                p[1] = n2.getPoint(mode.drawmode);
                saveCoords(mode.drawmode, p);
            }
            else
            {
                zenlelixRappresentazioneLinea.setLocation(this, mode, X1, Y1, Z1, X2, Y2, Z2);
                point3D[] p = new point3D[2];
                p[0] = new point3D(X1, Y1);
                p[1] = new point3D(X2, Y2);
                saveCoords(mode.drawmode, p);
            }
            return true;
        }

        /// <summary>
        /// Gives every newly drawn wall the "Muro" style before it is created. That is the style
        /// getShape2D later looks up.
        /// </summary>
        public override void onBeforeGraphCreate(zenlelixObject.zenlelixNewObjectRequest req)
        {
            if (req != null && req.ac != null && req.ac.zenlelixObj != null)
            {
                req.ac.zenlelixObj.setVar("Stile", "Muro");
            }
        }
        /// <summary>
        /// After drawing, copies the h of the Piano shown in the view into both end heights of the
        /// new wall.
        /// </summary>
        public override void onAfterGraphCreate(zenlelixObject.zenlelixNewObjectRequest req)
        {
            if (req.ac.zenlelixObj != null)
            {
                zenlelixMuro m = req.ac.zenlelixObj as zenlelixMuro;
                zenlelixPiano p = (zenlelixPiano)(req.view as IEdsCADView).getObjectDraw();
                if (p != null)
                {
                    m.H = p.h;
                    m.H2 = p.h;
                    Piano = p.Nome;
                }
            }
        }
        /// <summary>
        /// Divide il muro in base alla posizione indicata
        /// </summary>
        /// <param name="pt">Posizione (sono considerati solo i valori x,y)</param>
        /// <returns></returns>
        public bool dividi(point3D pt, double prec)
        {
            // dividi splits the wall in two at pt. If pt lies within prec of either end it returns
            // false and creates nothing, so no piece of near-zero length is made.
            zenlelixRifInfo rif = getRif();
            point3D p1 = null;
            point3D p2 = null;
            p1.x -= rif.x;
            p1.y -= rif.y;
            p2.x -= rif.x;
            p2.y -= rif.y;
            double r1 = geometry.calcDist(pt, p1);
            double r2 = geometry.calcDist(pt, p2);
            if (r1 < prec || r2 < prec)
                return false;
            else
            {
                // The new wall runs from pt to this wall's current end. Its X2/Y2 are read before
                // this wall's end is moved to pt below. A 6 m wall from (0,0) split at (2,0)
                // becomes (0,0)-(2,0) plus a new (2,0)-(6,0).
                zenlelixMuro m = (zenlelixMuro)component.getObject(401, 0);
                m.createDataRow();
                m.setDefault();
                m.setVar("Tipologia", getVarS("Tipologia"));
                m.Nome = component.getNextName(401, "");
                m.Piano = this.Piano;
                m.setVar("X", pt.x);
                m.setVar("Y", pt.y);
                m.setVar("X2", getX2(0));
                m.setVar("Y2", getY2(0));
                component.addNewObject(m);

                setVar("X2", pt.x);
                setVar("Y2", pt.y);
                return true;
            }
        }
        /// <summary>
        /// Moves the wall axis by half the tipologia's 2D length, at right angles according to
        /// rotZ, and stores the moved ends as Xc, Yc, X2c and Y2c. Only the first letter of
        /// AllineamentoAsse counts: 'c' means no move, 'd' adds the offset and 's' subtracts it.
        /// Any other letter also means no move. With rotZ = 0 and b = 15, 'd' gives dx = 0 and dy =
        /// +15.
        /// </summary>
        public void calcAllineamentoAsse()
        {
            _tipologia = getTipologia();
            if (object.Equals(_tipologia, null)) return;

            double dx = 0;
            double dy = 0;
            double br = (getRotZ() * Math.PI / 180);
            double b = _tipologia.Forma2D.getLunghezza(uSdM_L.cm) / 2;
            if (AllineamentoAsse[0] == 'c')
            {
                dx = 0;
                dy = 0;
            }
            else if (AllineamentoAsse[0] == 'd')
            {
                dx = +b * Math.Sin(br);
                dy = +b * Math.Cos(br);
            }
            else if (AllineamentoAsse[0] == 's')
            {
                dx = -b * Math.Sin(br);
                dy = -b * Math.Cos(br);
            }

            double x0 = getX(0);
            double y0 = getY(0);
            double x20 = getX2(0);
            double y20 = getY2(0);
            double xc = getX(0) + dx;
            double yc = getY(0) + dy;
            double x2c = getX2(0) + dx;
            double y2c = getY2(0) + dy;

            setVar("Xc", xc);
            setVar("Yc", yc);
            setVar("X2c", x2c);
            setVar("Y2c", y2c);
        }

        /// <summary>
        /// Rebuilds this wall's piers from its openings. Piers of both types are deleted first, so
        /// running it again does not duplicate them. Wall piers fill the gaps before, between and
        /// after the openings. Each opening with profiles becomes an opening pier. Pier height is H
        /// - hf, so the band below the top is left out.
        /// </summary>
        public void makeSetti(double cm, double fc, double rf)
        {
            double lg;
            zenlelixSettoMurario s = null;
            component.clearData(566, "Muro", Nome);
            component.clearData(3084, "Muro", Nome);
            // The openings are walked in order of X. Each gap is the distance from one opening's
            // end to the next opening's start, so the order matters.
            zenlelixObject[] objs = getAperture();
            if (objs != null)
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    zenlelixAperturaMuro w = (zenlelixAperturaMuro)objs[i - 1];
                    zenlelixAperturaMuro w0 = null;
                    zenlelixAperturaMuro w1 = null;
                    // Before the first opening there is one pier from the wall start to that
                    // opening's X, made only when it is at least 0.1 long. With no earlier
                    // opening, lp adds half of the first opening's length.
                    if (i == 1)
                    {
                        if (i != objs.Length)
                            w1 = (zenlelixAperturaMuro)objs[i];
                        //Setto primo
                        lg = w.getX(0);
                        if (lg >= 0.1)
                        {
                            // lp is the pier length plus half the length of each neighbouring
                            // opening. A 1 m pier ahead of a 1 m opening gives lp = 1.5.
                            double lp = lg;
                            if (w0 != null)
                                lp += w0.getLunghezza() / 2;
                            if (w != null)
                                lp += w.getLunghezza() / 2;
                            s = zenlelixSettoMurario.add(component, this, 0, lg, H - hf, lp);
                            s.checkMateriali(cm, fc, rf);
                            s.checkCarichi();
                            component.addMessage("Generato setto murario: L=" + lg.ToString("0.##"));
                        }
                    }
                    else if (i != objs.Length)
                    {
                        // For a middle opening, w1 is the next opening and defines where the
                        // following gap ends.
                        if (i > 1)
                            w0 = (zenlelixAperturaMuro)objs[i - 2];
                        w1 = (zenlelixAperturaMuro)objs[i];
                    }
                    else
                    {
                        // For the last opening there is no next one. The gap after it runs to the
                        // wall end, and only this opening's half-length is added to lp.
                        w0 = (zenlelixAperturaMuro)objs[i - 1];
                        w1 = null;
                    }
                    // The opening becomes a pier only when it names a profile and has at least
                    // one. Other openings just leave a gap.
                    if (!w.Profilato.Equals("") && w.numProfilati > 0)
                    {
                        lg = w.getLunghezza();
                        zenlelixSettoApertura a = zenlelixSettoApertura.add(
                            component, this, w.getX(0), lg, H - hf, w);
                        component.addMessage("Generato setto apertura: L=" + lg.ToString("0.##"));
                    }
                    // Example for a 6 m wall with openings at X=1 (1 m long) and X=4 (1.2 m long):
                    // the gap after the first is 4 - 2 = 2 with lp = 2 + 0.5 + 0.6 = 3.1. The gap
                    // after the last is 6 - 5.2 = 0.8 with lp = 0.8 + 0.6 = 1.4.
                    if (i != objs.Length)
                        lg = w1.getX(0) - (w.getX(0) + w.getLunghezza());
                    else
                        lg = getLunghezza(0) - (w.getX(0) + w.getLunghezza());

                    // Gaps of zero or less, where openings touch or overlap, make no pier.
                    if (lg > 0)
                    {
                        double lp = lg;
                        if (w != null)
                            lp += w.getLunghezza() / 2;
                        if (w1 != null)
                            lp += w1.getLunghezza() / 2;
                        s = zenlelixSettoMurario.add
                            (component, this, w.getX(0) + w.getLunghezza(), lg, H - hf, lp);
                        s.checkMateriali(cm, fc, rf);
                        s.checkCarichi();
                        component.addMessage("Generato setto murario: L=" + lg.ToString("0.##"));
                    }
                }
            }
            else
            {
                // With no opening list the whole wall becomes a single pier at full height H,
                // since there is nothing to subtract hf from. Lp is set to its length.
                lg = getLunghezza(0);
                if (lg > 0)
                {
                    s = zenlelixSettoMurario.add(component, this, 0, lg, H,
                        getLunghezza(0));
                    s.checkMateriali(cm, fc, rf);
                    s.checkCarichi();
                    s.setVar("Lp", lg);
                    component.addMessage("Generato setto murario: L=" + lg.ToString("0.##"));
                }
            }
        }

        /// <summary>
        /// Only one chart is offered. getChartData builds it whatever the mode.
        /// </summary>
        public override string[] getChartList()
        {
            return new string[] { "V-d" };
        }
        /// <summary>
        /// Draws the wall curve from getVdPoints, then one series per wall pier ("mV-d_" plus its
        /// name) and one per opening pier ("aV-d_" plus its name), so each pier can be compared
        /// with the total. Values are rounded to two decimals for display only.
        /// </summary>
        public override zenlelixChartData getChartData(zenlelixChartMode mode)
        {

            zenlelixChartData cd = new zenlelixChartData();
            zenlelixSeriesDataChart serie = null;
            cd.Title = "Grafico V-d";

            List<point2D> pts = getVdPoints();
            serie = new zenlelixSeriesDataChart("V-d", "delta[mm]", "V[kN]", zenlelixChartType.Line);
            foreach (point2D pt in pts)
                serie.addPoint(Math.Round(pt.x, 2), Math.Round(pt.y, 2));
            cd.addSeries(serie);

            zenlelixObject[] objs = component.getObjects(3084, "Muro", Nome);
            if (objs != null && objs.Length != 0)
            {
                foreach (zenlelixSettoMurario sm in objs)
                {
                    pts = sm.getVdPoints();
                    serie = new zenlelixSeriesDataChart("mV-d_" + sm.Nome, "delta[mm]", "V[kN]", zenlelixChartType.Line);
                    foreach (point2D pt in pts)
                        serie.addPoint(Math.Round(pt.x, 2), Math.Round(pt.y, 2));
                    cd.addSeries(serie);

                }
            }
            objs = component.getObjects(566, "Muro", Nome);
            if (objs != null && objs.Length != 0)
            {
                foreach (zenlelixSettoApertura sa in objs)
                {
                    pts = sa.getVdPoints();
                    serie = new zenlelixSeriesDataChart("aV-d_" + sa.Nome, "delta[mm]", "V[kN]", zenlelixChartType.Line);
                    foreach (point2D pt in pts)
                        serie.addPoint(Math.Round(pt.x, 2), Math.Round(pt.y, 2));
                    cd.addSeries(serie);

                }
            }

            return cd;
        }

        /// <summary>
        /// Creates a wall from the type 401 template: a new data row, defaults, the next free name,
        /// the given Piano and the two endpoints stored for draw mode 0. It returns null when the
        /// component refuses the object.
        /// </summary>
        public static zenlelixMuro add(zenlelixComponent component, string Piano, point3D start, point3D end, bool bInterseca)
        {
            zenlelixMuro m = (zenlelixMuro)component.getObject(401, 0);
            m.createDataRow();
            m.setDefault();
            m.Nome = component.getNextName(401, "");
            m.Piano = Piano;
            m.saveCoords(0, new point3D[] { start, end });
            if (component.addNewObject(m))
                return m;
            else return null;
        }
        /// <summary>
        /// Aggiunge un nuovo muro
        /// </summary>
        /// <param name="component">Componente</param>
        /// <param name="Piano">Piano di appartenenza</param>
        /// <param name="nodo1">Nodo di appartenenza iniziale</param>
        /// <param name="nodo2">Nodo di appartenenza finale</param>
        /// <returns></returns>
        public static zenlelixMuro add(zenlelixComponent component, string Piano, string nodo1, string nodo2)
        {
            // Same sequence, but the ends are given by node names instead of coordinates.
            zenlelixMuro m = (zenlelixMuro)component.getObject(401, 0);
            m.createDataRow();
            m.setDefault();
            m.Nome = component.getNextName(401, "");
            m.Piano = Piano;
            m.Nodo1 = nodo1;
            m.Nodo2 = nodo2;
            if (component.addNewObject(m))
                return m;
            else return null;
        }

        /// <summary>
        /// After the base removal, drops CAD links of every record type the component lists for
        /// wall access whose Muro column names this wall, then the links of the wall's openings, so
        /// no drawn link points to a removed wall.
        /// </summary>
        public override void removeFromDraw(IEdsDrawView cadview)
        {
            base.removeFromDraw(cadview);

            //rimuove i link  dei setti e aperture
            List<int> l1 = new List<int>();
            List<zenlelixObjectAccess> a = component.getAccessObject(zenlelixType());
            if (!Object.Equals(a, null))
            {
                // Collects the type codes to scan. A null access list leaves the list empty and
                // the loop below does nothing.
                for (int i = 1; i <= a.Count; i++) l1.Add(a[i - 1].ot_type);
            }
            int[] l = l1.ToArray();
            for (int i = 1; i <= l.Length; i++)
            {
                zenlelixDataRow[] dr = component.getZenlelixDataRowsFS(l[i - 1], "Muro='" + quoteFilter(Nome) + "'", "");
                if (!Object.Equals(dr, null))
                {
                    foreach (zenlelixDataRow d in dr)
                        cadview.removeLink(l[i - 1], d.getI("ID"));
                }
            }
            //rimuove i link degli elementi interni
            List<zenlelixProduct> el = component.getLinkElements(639, this.getLink());
            foreach (zenlelixProduct p in el)
                cadview.removeLink(p.zenlelixType(), p.ID);

        }
        /// <summary>
        /// Sets the default columns of the wall list, but only when no data view is chosen, so a
        /// caller's explicit view keeps its own columns.
        /// </summary>
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            if (ac.cmd == ACTION_COMMAND.OBJECT_LIST)
            {
                if (ac.mode == DATA_VIEW.NONE)
                    ac.columns = "Nome;Tipologia;Lunghezza;Piano;Stile;Q;Qc";
            }
            return ac;
        }
        /// <summary>
        /// Starts from the base commands, lets "Disegna 3D" also run from the CAD and list views,
        /// and removes "Disegna". The extension then decides what is added: both "apevani" and
        /// "edimur" get section drawing, window and door creation and the opening list, while only
        /// "apevani" gets the two pier lists and the resistance chart.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> l = base.getCommands();
            zenlelixActionCommand ac = null;
            if (l.TryGetValue("Disegna 3D", out ac))
            {
                ac.bCADView = true;
                ac.bDataListView = true;
            }

            l.Remove("Disegna");
            string s = getExt();
            if (s.Equals("apevani") || s.Equals("edimur"))
            {
                #region disegna sezione
                ac = new zenlelixActionCommand(component, this);
                ac.cmd = ACTION_COMMAND.EXECUTE_INTERNAL;
                ac.ot_type = zenlelixType();
                ac.objID = ID;
                ac.title = "Disegna sezione";
                ac.icon = 1232;
                ac.drawmode = GRAPH.SECTION;
                ac.bDataListView = true;
                ac.bCADView = true;
                l.Add(ac.title, ac);
                #endregion
                #region crea finestra
                ac = new zenlelixActionCommand(component, this);
                ac.cmd = ACTION_COMMAND.EXECUTE_CAD;
                ac.cmd_cad = CADVIEW_ACTION.PICK_POINT;
                ac.icon = 1198;
                ac.ot_type = zenlelixType();
                ac.objID = ID;
                ac.title = "Crea finestra";
                ac.bCADView = true;
                // action is set to the position the command takes once added. ExecuteAction
                // rebuilds this dictionary and maps the number back to a title, so the order of
                // additions must stay the same between calls.
                ac.action = l.Count + 1;
                l.Add(ac.title, ac);
                #endregion
                #region crea porta
                ac = new zenlelixActionCommand(component, this);
                ac.cmd = ACTION_COMMAND.EXECUTE_CAD;
                ac.cmd_cad = CADVIEW_ACTION.PICK_POINT;
                ac.icon = 125;
                ac.title = "Crea porta";
                ac.ot_type = zenlelixType();
                ac.objID = ID;
                ac.action = l.Count + 1; ;
                ac.bCADView = true;
                l.Add(ac.title, ac);
                #endregion
                #region aperture
                ac = new zenlelixActionCommand(component, this);
                ac.cmd = ACTION_COMMAND.OBJECT_DATA;
                ac.ot_type = 639;
                ac.title = "Aperture";
                ac.bCADView = true;
                ac.icon = 1199;
                ac.bDataListView = true;
                l.Add(ac.title, ac);
                #endregion
            }
            if (s.Equals("apevani"))
            {
                #region setti murari
                // Lists only this wall's piers, using the same quoted name filter as the other
                // pier queries.
                ac = new zenlelixActionCommand(component, this);
                ac.cmd = ACTION_COMMAND.OBJECT_LIST;
                ac.ot_type = 3084;
                ac.filter = "Muro='" + quoteFilter(Nome) + "'";
                ac.title = "Setti murari";
                ac.icon = 128;
                ac.bDataListView = true;
                ac.bCADView = true;
                l.Add(ac.title, ac);
                #endregion
                #region setti apertura
                ac = new zenlelixActionCommand(component, this);
                ac.cmd = ACTION_COMMAND.OBJECT_LIST;
                ac.ot_type = 566;
                ac.filter = "Muro='" + quoteFilter(Nome) + "'";
                ac.title = "Setti apertura";
                ac.icon = 1199;
                ac.bDataListView = true;
                ac.bCADView = true;
                l.Add(ac.title, ac);
                #endregion

                #region Grafico di resistenza
                ac = new zenlelixActionCommand(component, this);
                ac.cmd = ACTION_COMMAND.OBJECT_CHART;
                ac.ot_type = zenlelixType();
                ac.objID = ID;
                ac.title = "Grafico resistenza";
                ac.icon = 250;
                ac.bDataEditView = true;
                ac.bCADView = true;
                ac.bDataListView = true;
                ac.bCADView = true;
                l.Add(ac.title, ac);
                #endregion
            }
            return l;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Info requests are reported as handled without doing anything.
            if (action == TREEVIEW_ACTION.CMNITEMINFO)
            {
                return true;
            }
            // Turns the action number back into the command title through a fresh getCommands(),
            // matching the numbering set there.
            string s = component.getCommandKey(getCommands(), action);
            if (s.Equals("Crea finestra") || s.Equals("Crea porta"))
            {
                string[] p = param3.Split(';');
                if (p != null && p.Length == 2)
                {
                    double px = 0;
                    IEdsCADView c = (IEdsCADView)sender;
                    if (c != null)
                    {
                        zenlelixDrawMode m = c.getZenlelixDrawMode();
                        if (m != null)
                        {
                            double x = Convert.ToDouble(p[0]);
                            double y = Convert.ToDouble(p[1]);
                            // In plan the point is turned into a distance along the wall. In other
                            // views x is already that distance.
                            if (m.drawmode == GRAPH.PLAN)
                                px = zenlelixRappresentazioneMultiLinea.getProgByPoint(this, c.getZenlelixDrawMode(),
                                    x, y, true);
                            else
                                px = x;
                            // Distances outside 0 to the wall length, rounded to 2 decimals,
                            // become -1, so the pick is ignored. For a 4.567 m wall a pick at 4.57
                            // is still accepted.
                            if (px < 0 || px > Math.Round(getLunghezza(0), 2))
                                px = -1;
                            if (px >= 0)
                            {
                                string td = "";
                                zenlelixTipologia t = component.getDefaultTipologia(423);
                                if (t != null)
                                {
                                    td = t.Nome;
                                    // The position is shifted by half the default type 423
                                    // tipologia length, in metres: a pick at 2.0 with a 1.2 m type
                                    // gives 2.6. With no default tipologia, td stays empty and
                                    // there is no shift.
                                    px += t.Forma2D.getLunghezza(uSdM_L.m) / 2;
                                }
                                if (s.Equals("Crea finestra"))
                                    zenlelixAperturaMuro.add(component, this, "Finestra", px, 1, td);
                                else
                                    zenlelixAperturaMuro.add(component, this, "Porta", px, 0, td);
                                redraw(c.getZenlelixDrawMode());
                            }
                        }
                    }
                    // Returns true once param3 has two parts, even if the point was rejected and
                    // nothing was created.
                    return true;
                }
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }


        public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            zenlelixColor c = zenlelixColor.byLayer;
            double a = 0;
            bool f = false;
            bool simple = false;
            double L = 0.1;
            zenlelixShape2D sh = new zenlelixShape2D(this);
            sh.setTooltip(getTooltip(mode));
            sh.setLink(zenlelixType(), ID);

            // The style's colour, arrow and plan view apply only if the style is defined for the
            // "Muro" element. Otherwise colour follows the layer and no arrow is drawn.
            zenlelixStile stile = component.getStile(Stile, objectName());

            zenlelixTipologia t = null;
            if (!Tipologia.Equals("") && !Tipologia.Equals(zenlelixComponent._NO_TIPOLOGIA))
                t = component.getTipologia(Tipologia, false);
            if (stile != null && stile.Elemento.Equals(objectName()))
            {
                if (mode.drawmode == GRAPH.PLAN)
                {
                    c = stile.ColoreLineaPianta;
                    f = stile.FrecciaPianta;
                    a = stile.ScalaFrecciaPianta;
                    // A "Traccia" plan view draws the wall as a band of width L instead of a plain
                    // polyline.
                    if (stile.VistaPianta.Equals("Traccia"))
                    {
                        simple = true;
                        sh.Ly = 0.2;
                        if (t != null && t.Forma3D != null)
                            L = t.Forma3D.getLarghezza(uSdM_L.m);
                        L = getGeometryWidth(zenlelixObject.getGraphType(mode.drawmode));
                    }
                }
                else if (mode.drawmode == GRAPH.SECTION)
                {
                    c = stile.ColoreLineaSchema;
                    f = stile.FrecciaSchema;
                    a = stile.ScalaFrecciaSchema;
                }
                else if (mode.drawmode == GRAPH.SCHEME)
                {
                    c = stile.ColoreLineaSchema;
                    f = stile.FrecciaSchema;
                    a = stile.ScalaFrecciaSchema;
                }
            }
            sh.color = c;
            point3D[] p = loadCoords(mode.drawmode);
            // In "edimur" plan view the ends are refreshed from the two nodes and saved, so a
            // moved node moves the wall the next time it is drawn. If either node is missing, the
            // stored coordinates are used.
            if (mode.drawmode == GRAPH.PLAN &&
                getExt().Equals("edimur"))
            {
                if (!Nodo1.Equals("") && !Nodo2.Equals(""))
                {
                    zenlelixNodoStruttura n1 = (zenlelixNodoStruttura)component.getObject(3234, "Nome", Nodo1);
                    zenlelixNodoStruttura n2 = (zenlelixNodoStruttura)component.getObject(3234, "Nome", Nodo2);
                    if (n1 != null && n2 != null)
                    {
                        p = new point3D[2];
                        point3D p1 = n1.getPoint(mode.drawmode);
                        p[0] = p1;
                        point3D p2 = n2.getPoint(mode.drawmode);
                        p[1] = p2;
                        saveCoords(mode.drawmode, p);
                    }
                }
            }
            // In section the horizontal coordinate becomes the distance from the origin in plan,
            // and the vertical becomes z. A point (3,4,2) maps to x = 5, y = 2.
            if (mode.drawmode == GRAPH.SECTION)
            {
                //Vista sezione
                foreach (point3D pt in p)
                {
                    pt.x = Math.Sqrt(pt.x * pt.x + pt.y * pt.y);
                    pt.y = pt.z;
                }
            }

            // Copies the points so the shape works on coordinates relative to the first point
            // without altering p, which the translation below still needs.
            point3D[] pr = new point3D[p.Length];
            for (int i = 1; i <= pr.Length; i++)
                pr[i - 1] = new point3D(p[i - 1].x, p[i - 1].y, p[i - 1].z);
            // Walked in reverse so pr[0] is shifted last. Shifting it first would make it (0,0),
            // and every later subtraction would do nothing. For (2,3),(5,7) the result is
            // (0,0),(3,4).
            foreach (point3D pt in pr.Reverse())
            {
                pt.x -= pr[0].x;
                pt.y -= pr[0].y;
            }


            //definisco la shape
            if (!simple)
                sh.setPolyline("VUOTO", zenlelixColor.black, pr, false, 0, "");
            else
            {
                // Drawn as a band of width L, centred or aligned by the multiline logic, with the
                // "Standard" style.
                sh.setMultiline("Standard", pr, false, L, "");
            }

            //Traslo lo shape
            if (rif != null) sh.translate(rif.x + p[0].x, rif.y + p[0].y);
            else sh.translate(p[0].x, p[0].y);

            //inserisco la freccia del senso di inserimento
            if (f && a > 0)
            {
                // The arrow is placed and turned from the geometry of the relative points, at the
                // scale a from the style. A scale of 0 disables it.
                double[] g = zenlelixRappresentazioneMultiLinea.calcGeometry(pr);
                zenlelixShape2D shf = sh.addAuxiliaryBlock(g[1], g[2], "VDDIM_DEFAULT", a, a, g[3], getLayerName(mode));
                if (shf != null)
                    shf.color = c;
            }


            return sh;
        }



        /// <summary>
        /// Returns null when no tipologia exists, and an empty shape when there are no stored
        /// coordinates. Otherwise it extrudes the wall from its plan line, thickness Spessore
        /// converted to metres, height getH() from the Piano.
        /// </summary>
        public override zenlelixShape3D getShape3D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            zenlelixTipologia t = getTipologia();
            if (object.Equals(t, null)) return null;

            zenlelixShape3D sh = new zenlelixShape3D();
            coords = loadCoords(mode.drawmode);
            if (object.Equals(coords, null) || coords.Length == 0)
                return sh;

            // Raises the wall by the Piano's "quota_pc", so walls stack at their Piano's level.
            // With no Piano the value is 0.
            double qp = 0;
            zenlelixObject o = getObjPiano();
            if (o != null)
                qp = o.getVarD("quota_pc");
            point3D[] p = new point3D[coords.Length];
            for (int i = 1; i <= p.Length; i++)
                p[i - 1] = new point3D(coords[i - 1].x, coords[i - 1].y, qp + coords[i - 1].z);
            sh.color = zenlelixColor.foreground;
            zenlelixStile s = component.getStile(Stile);
            if (s != null)
            {
                if (s.Colore3D != null) sh.color = s.Colore3D;
            }
            // Height comes from the Piano's h, not from H or H2, so a sloped top drawn in section
            // is flat in 3D.
            sh.makeWallXY(p, Spessore / 100, getH(), getLayerName(mode));

            //traslo lo shape
            if (rif != null) sh.translate(rif.x + getX(mode.drawmode), rif.y + getY(mode.drawmode), rif.z + getZ(mode.drawmode));
            sh.setTooltip(getTooltip(mode));
            sh.setLink(zenlelixType(), ID);
            return sh;
        }

        public override void drawSezione(zenlelixDrawMode mode)
        {
            zenlelixColor c = zenlelixColor.foreground;
            IEdsCADView cv = mode.cadView();
            double l = getLunghezza(0);
            cv.setMisure(1, 2);
            cv.setTextHeight(0.1);
            cv.setTooltip(getTooltip(mode));
            cv.setLink(getLink());
            cv.setColor(c);
            // Outline of the wall elevation: bottom of length L, end height H2, sloping top back
            // to start height H.
            cv.addLine(0, 0, l, 0);
            cv.addLine(l, 0, l, H2);
            cv.addLine(l, H2, 0, H);
            cv.addLine(0, H, 0, 0);

            cv.misureH(0, 0, -0.5, l);
            cv.misureV(0, 0, -0.5, H);
            // The end height is dimensioned only when it differs from H, so a level wall shows one
            // vertical dimension.
            if (H2 != H)
                cv.misureV(l, 0, 0.5, H2);

            cv.setPenStyle(PenStyle.dash);
            cv.setTooltip("Fascia di piano: " + hf.ToString("0.##") + " m");
            // The dashed line marks the band of height hf below H, the same band makeSetti takes
            // off pier heights.
            cv.addLine(0, H - hf, l, H - hf);
            cv.setPenStyle(PenStyle.solid);
            zenlelixObject[] objs = getAperture();
            if (objs != null && objs.Length != 0)
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    zenlelixAperturaMuro ap = (zenlelixAperturaMuro)objs[i - 1];
                    zenlelixColor cl = zenlelixColor.foreground;
                    cv.setTooltip(ap.getTooltip(mode));
                    cv.setLink(ap.getLink());
                    cv.setColor(zenlelixColor.foreground);
                    // Pen width is saved and restored around each opening rectangle, drawn at the
                    // opening's X and Z with its tipologia's 3D width and height in metres.
                    double pw = cv.getPenWidth();
                    cv.addRectangle(cl, "VUOTO", ap.getX(0), ap.getZ(0), ap.getTipologia().Forma3D.getLarghezza(uSdM_L.m), ap.getTipologia().Forma3D.getAltezza(uSdM_L.m), 0);
                    cv.setPenWidth(pw);
                }
            }
        }

        /// <summary>
        /// Offers a fixed, closed drop-down for the properties that use it, picked by property
        /// name. Any other property gets null, which means no list.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Piano"))
                    return new StandardValuesCollection(zenlelixEdificio._ListofPiani);
                else if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(Edifici._ListofTipoMuro);
                else if (context.PropertyDescriptor.Name.Equals("AllineamentoAsse"))
                    return new StandardValuesCollection(lists._ListofTipoAllineamentoLinea);
                else if (context.PropertyDescriptor.Name.Equals("Nodo1"))
                    return new StandardValuesCollection(zenlelixMuro._ListofNodo);
                else if (context.PropertyDescriptor.Name.Equals("Nodo2"))
                    return new StandardValuesCollection(zenlelixMuro._ListofNodo);
                return null;
            }
        }
        #region Proprieta

        [Description("Nodo iniziale")]
        [Category(catPosizione)]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Nodo1
        {
            // Reading has a side effect. Once the node list is loaded, a stored name that is not
            // in it is replaced by the first list entry and saved. So the first read after nodes
            // change can reassign the wall's start node.
            get
            {

                String cn = getVarS("Nodo1");

                if (Object.Equals(_ListofNodo, null)) return cn;
                else if (!ExtStrings.existsString(cn, _ListofNodo))
                {
                    setVar("Nodo1", _ListofNodo[0]);
                    return _ListofNodo[0];
                }
                else return cn;

            }
            // Stored as given. The getter checks it against the list on the next read.
            set { setVar("Nodo1", value); }
        }

        [Description("Nodo finale")]
        [Category(catPosizione)]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Nodo2
        {
            get
            {
                // Same rule as Nodo1: an unknown name is replaced by the first list entry and
                // saved.
                String cn = getVarS("Nodo2");

                if (Object.Equals(_ListofNodo, null)) return cn;
                else if (!ExtStrings.existsString(cn, _ListofNodo))
                {
                    setVar("Nodo2", _ListofNodo[0]);
                    return _ListofNodo[0];
                }
                else return cn;
            }
            set { setVar("Nodo2", value); }
        }

        [Description("Allineamento asse")]
        [Category(catPosizione)]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "centro;destra/inferiore;sinistra/superiore")]
        public String AllineamentoAsse
        {
            // Falls back to the first allowed entry. The first letters of the RefKey values, c, d
            // and s, are the ones calcAllineamentoAsse tests.
            get
            {
                return getCheckString("AllineamentoAsse",
                    lists._ListofTipoAllineamentoLinea[0]);
            }
            set
            {
                // UpdateDraw is set so that a change of alignment triggers a redraw.
                setVar("AllineamentoAsse", value);
                UpdateDraw = true;
            }

        }

        [Description("Tipo")]
        [Category(zenlelixMuro.catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public String Tipo
        {
            get
            {
                // Falls back to the first entry of the shared wall type list.
                return getCheckString("Tipo", Edifici._ListofTipoMuro[0]);
            }
            set { setVar("Tipo", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza")]
        [Category(zenlelixMuro.catGeometria)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double L
        {
            // Computed from the geometry on every read and stored under "L", so the stored column
            // follows the current ends.
            get { return setVarD("L", getLunghezza(0)); }
        }
        [SdM(uSdM.cm, uSdM.inch)]
        [Description("Spessore")]
        [Category(zenlelixMuro.catGeometria)]
        public Double Spessore
        {
            get
            {
                // Thickness is the tipologia's 3D width in cm, stored on read. Without a tipologia
                // it is 0, which also makes the plan width and 3D thickness 0.
                double b = 0;
                zenlelixTipologia t = getTipologia();
                if (!object.Equals(t, null)) b = t.Forma3D.getLarghezza(uSdM_L.cm);
                return setVarD("Spessore", b);
            }
        }
        [SdM(uSdM.mq, uSdM.ftsq)]
        [Description("Superficie")]
        [Category(zenlelixMuro.catGeometria)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Superficie
        {
            get { return setVarD("Superficie", getLunghezza(0) / 100); }
        }
        [SdM(uSdM.mc, uSdM.mc)]
        [Description("Volume")]
        [Category(zenlelixMuro.catGeometria)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Volume
        {
            get
            {
                // Volume is Superficie times the tipologia's 2D height in metres, or 0 without a
                // tipologia.
                double b = 0;
                zenlelixTipologia t = getTipologia();
                if (!object.Equals(t, null))
                    b = Superficie * t.Forma2D.getAltezza(uSdM_L.m);
                return setVarD("Volume", b);
            }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Altezza iniziale")]
        [Description("Altezza del muro nel punto iniziale")]
        [Category(zenlelixMuro.catGeometria)]
        public Double H
        {
            get
            {
                // A stored 0 means unset, and the Piano's h is written in its place. An explicit
                // height of 0 therefore cannot be kept.
                double h = getVarD("H");
                if (h == 0) setVar("H", getH());
                return h;
            }
            set { setVar("H", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Altezza finale")]
        [Description("Altezza del muro nel punto finale")]
        [Category(zenlelixMuro.catGeometria)]
        public Double H2
        {
            get
            {
                // Same fallback as H, for the end of the wall.
                double h = getVarD("H2");
                if (h == 0) setVar("H2", getH());
                return h;
            }
            set { setVar("H2", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Altezza fascia di piano")]
        [Description("Altezza della fascia di piano")]
        [Category(zenlelixMuro.catGeometria)]
        public Double hf
        {
            // Band height subtracted from H by makeSetti, and drawn dashed in section.
            get { return getVarD("hf"); }
            set { setVar("hf", value); }
        }
        [SdM(uSdM.kN_m, uSdM.kN_m)]
        [Description("Rigidezza")]
        [Category(zenlelixMuro.catResistenza)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double K
        {
            // Read-only. It holds the total stiffness written by calc and stays 0 until calc runs.
            get { return getVarD("K"); }
        }
        [SdM(uSdM.kN, uSdM.kN)]
        [Description("Taglio ultimo")]
        [Category(zenlelixMuro.catResistenza)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Vu
        {
            // Written by calc from the last point of the V-d curve.
            get { return getVarD("Vu"); }
        }
        [SdM(uSdM.mm, uSdM.mm)]
        [Description("Spostamento ultimo")]
        [Category(zenlelixMuro.catResistenza)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Du
        {
            // Written by calc as the x of the last V-d point, the smallest ultimate displacement
            // among the piers.
            get { return getVarD("Du"); }
        }

        [SdM(uSdM.kN_m, uSdM.kN_m)]
        [Description("Carico uniformemente distribuito sul muro")]
        [Category(zenlelixMuro.catCarichi)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Q
        {
            // Copied by copyFrom, unlike Qc.
            get { return getVarD("Q"); }
            set { setVar("Q", value); }
        }

        [SdM(uSdM.kN_m, uSdM.kN_m)]
        [Description("Carico concentrato sul muro")]
        [Category(zenlelixMuro.catCarichi)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Qc
        {
            get { return getVarD("Qc"); }
            set { setVar("Qc", value); }
        }

        [SdM(uSdM.MPa, uSdM.MPa)]
        [Description("E")]
        [Category(zenlelixMuro.catMateriale)]
        public Double E
        {
            // Each material property reads its parameter from the tipologia and stores it under
            // the same key on every read, falling back to 0 without a tipologia. G, fm and tau0
            // follow the same pattern.
            get
            {
                zenlelixTipologia t = getTipologia();
                if (t != null)
                    return setVarD("E", t.getParameter("E"));
                else
                    return setVarD("E", 0);
            }
        }
        [SdM(uSdM.MPa, uSdM.MPa)]
        [Description("G")]
        [Category(zenlelixMuro.catMateriale)]
        public Double G
        {
            get
            {
                zenlelixTipologia t = getTipologia();
                if (t != null)
                    return setVarD("G", t.getParameter("G"));
                else
                    return setVarD("G", 0);
            }
        }
        [SdM(uSdM.MPa, uSdM.MPa)]
        [Description("fm")]
        [Category(zenlelixMuro.catMateriale)]
        public Double fm
        {
            get
            {
                zenlelixTipologia t = getTipologia();
                if (t != null)
                    return setVarD("fm", t.getParameter("fm"));
                else
                    return setVarD("fm", 0);
            }
        }
        [SdM(uSdM.MPa, uSdM.MPa)]
        [Description("tau0")]
        [Category(zenlelixMuro.catMateriale)]
        public Double tau0
        {
            get
            {
                zenlelixTipologia t = getTipologia();
                if (t != null)
                    return setVarD("tau0", t.getParameter("tau0"));
                else
                    return setVarD("tau0", 0);
            }
        }
        #endregion
    }
}
