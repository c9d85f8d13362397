/*
 * Models a wall that belongs to a floor, found as the parent-type (400) row whose Nome equals
 * Piano. The wall is placed either by raw coordinates or, under the "edimur" extension, by two
 * structure nodes (type 3234) whose names are kept in Nodo1 and Nodo2. It draws itself in plan,
 * schema, section and 3D. It also splits itself around its openings (type 639) into masonry panels
 * (3084) and opening panels (566), sums their stiffnesses and builds a combined shear–displacement
 * curve. makeSetti must run before calc, getVdPoints and getChartData, because those read only the
 * panel rows that makeSetti creates. The static _ListofNodo is filled by init and read by the node
 * properties and the converter.
 */
using selbeZa;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace selbeZa
{
    public class csiMuro : csiBuildingElement
    {
        /// <summary>
        /// Category names for the property attributes below. The leading letter makes an
        /// alphabetical category sort follow A, B, C, K, M, Q, R.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catPosizione = "B) Posizione";
        public const string catGeometria = "C) Geometria";
        public const string catMateriale = "M) Materiale";
        public const string catCarichi = "Q) Carichi";
        public const string catRigidezza = "K) Rigidezza";
        public const string catResistenza = "R) Resistenza";
        /// <summary>
        /// Shared by every wall instance. It stays null until init runs under the "edimur"
        /// extension, and each later init under that extension refills it from the Nome column of
        /// the 3234 rows. Nodo1, Nodo2 and objStringConverter all read it.
        /// </summary>
        public static string[] _ListofNodo;

        /// <summary>
        /// Calls no init, so the floor check and the node list load are skipped for objects built
        /// this way.
        /// </summary>
        public csiMuro(csiComponent component) : base(component) { }
        public csiMuro(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Lets a caller build the object without init, for example when many rows are created in a
        /// loop and the shared lists need to be filled only once.
        /// </summary>
        public csiMuro(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }
        /// <summary>
        /// Base defaults come first, then every value is copied from the object the component
        /// returns for type 401. Nome is assigned last, so the name from getNextName is the one
        /// that remains after copyFrom has run.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType());
        }
        /// <summary>
        /// csiEdificio.checkPiani runs before anything reads Piano. The node name list is loaded
        /// only for the "edimur" extension, so under other extensions Nodo1 and Nodo2 return their
        /// stored values unchecked.
        /// </summary>
        public override void init()
        {
            base.init();
            csiEdificio.checkPiani(component);
            if (getExt().Equals("edimur"))
            {
                _ListofNodo = component.fillStringList(_ListofNodo, 3234, "Nome", false);
            }
        }
        public override string objectName()
        {
            return "Muro";
        }
        public override string objectListName()
        {
            return "Muri";
        }
        public override int csiType()
        {
            return 401;
        }
        public override int csiParent()
        {
            return 400;
        }
        public override string[] csiParentRelation()
        {
            return new string[2]
            {
                "Piano",
                "Nome"
            };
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
        /// dL starts at 30 and is replaced by the Forma2D length in cm of the default tipologia for
        /// this type, when one exists. The returned array is {1, dL, 0}.
        /// </summary>
        public override double[] getBlockInsert(int drawmode)
        {
            double dL = 30;
            csiTipologia csiTip = component.getDefaultTipologia(csiType());
            if (!object.Equals(csiTip, null))
            {
                dL = csiTip.Forma2D.getLunghezza(uSdM_L.cm);
            }
            return new double[] { 1, dL, 0.0 };
        }
        public override string getInfo()
        {
            // Example: Nome "M1", Spessore 30 and a length of 4.5 give "M1 (s=30 L=4.5)". Because
            // "#.##" has no required digit, a zero length prints as an empty string, giving "L=)".
            return Nome + " (s=" + Spessore.ToString() + " L=" + getLunghezza().ToString("#.##") + ")";
        }
        /// <summary>
        /// Both "pianta" and "3D" give "lineare". Any other view type, or a different spelling,
        /// gives an empty string.
        /// </summary>
        public override string getGeometryType(string viewtype)
        {
            if (viewtype.Equals("pianta"))
            {
                return "lineare";
            }
            else if (viewtype.Equals("3D"))
            {
                return "lineare";
            }
            return "";
        }
        public override bool isMultiline()
        {
            return false;
        }
        /// <summary>
        /// Spessore is held in cm and divided by 100 here. A 30 cm wall gives a plan width of 0.30.
        /// Every view other than "pianta" gets 0.
        /// </summary>
        public override double getGeometryWidth(string viewtype)
        {
            if (viewtype.Equals("pianta"))
            {
                return Spessore / 100.0;
            }
            return 0.0;
        }
        /// <summary>
        /// The cast requires csiObj to be a csiMuro, otherwise it throws InvalidCastException.
        /// Piano is copied first so that the test below checks the copied floor. H, H2 and hf are
        /// copied only when that floor is neither "(non assegnato)" nor empty. Otherwise they keep
        /// their current values.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiMuro csiMur = (csiMuro)csiObj;
            this.Piano = csiMur.Piano;
            this.Nodo1 = csiMur.Nodo1;
            this.Nodo2 = csiMur.Nodo2;
            this.Q = csiMur.Q;
            if (!this.Piano.Equals("(non assegnato)") && !this.Piano.Equals(""))
            {
                this.H = csiMur.H;
                this.H2 = csiMur.H2;
                this.hf = csiMur.hf;
            }
        }
        public override string getTooltip(csiDrawMode mode)
        {
            // The tooltip has four lines: object name and Nome, Tipo, tipologia name with its
            // description, then the length in the given draw mode to two decimals and the Forma3D
            // width in cm.
            csiTipologia t = getTipologia();
            string S = objectName() + "." + Nome;
            S = S + "\n" + Tipo;
            S = S + "\n" + t.Nome + "(" + t.Descrizione + ")";
            S = S + "\nL=" + getLunghezza(mode.drawmode).ToString("0.##") + " m B=" + t.Forma3D.getLarghezza(uSdM_L.cm).ToString() + " cm";
            return S;
        }
        public override csiRifInfo getRif()
        {
            // When the floor object exists, the wall uses the floor's child reference frame, so
            // wall coordinates are relative to it. Otherwise a fixed csiRifInfo (0, 0, 0, 1, 0) is
            // returned.
            csiPiano csiPpp = (csiPiano)getObjPiano();
            if (csiPpp != null)
            {
                return csiPpp.getChildRif();
            }
            return new csiRifInfo(0.0, 0.0, 0.0, 1.0, 0.0);
        }
        public override void setPrintObjectOption(int mode, csiPrintDocument print)
        {
            // Printing of this wall is limited to its openings, matched by Posizione against the
            // link name, and to its own masonry and opening panels, matched by Muro against Nome.
            print.addFilter(639, "Posizione='" + getLinkName() + "'");
            print.addFilter(3084, "Muro='" + Nome + "'");
            print.addFilter(566, "Muro='" + Nome + "'");
        }
        public override csiCheck getCheck(checkMode mode)
        {
            // The duplicate-name test applies only in insert mode. The empty-name test applies in
            // every mode. When a duplicate is found, its message is returned before the empty-name
            // test is reached.
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
            {
                return csiCheck.getFalse("Nome già utilizzato");
            }
            else if (Nome.Equals(""))
            {
                return csiCheck.getFalse("Nome non assegnato");
            }
            return csiCheck.getTrue();
        }
        public override string[] getHideProperties()
        {
            // Position fields X, Y, Z and rotZ are always hidden. The node fields are hidden as
            // well under the "apevani" extension.
            System.Collections.Generic.List<string> ls = new List<string>(base.getHideProperties());
            ls.AddRange(new string[] { "X", "Y", "Z", "rotZ" });
            if (getExt().Equals("apevani"))
            {
                ls.AddRange(new string[] { "Nodo1", "Nodo2" });
            }
            return ls.ToArray();
        }
        public override double getAltezzaEstrusione()
        {
            // The extrusion uses the floor height from getH, not the wall's own H or H2 values.
            return this.getH();
        }
        public override bool view3D()
        {
            return false;
        }
        public override int onRemoving()
        {
            // Only openings whose Posizione equals this wall's link name are removed. The return
            // value is the count that removeObjects reports.
            int iRis = 0;
            iRis += component.removeObjects(639, "Posizione", getLinkName());
            return iRis;
        }
        public virtual double getSpessore(uSdM_L u)
        {
            // The unit argument is ignored, and the thickness is returned in cm as held by
            // Spessore.
            return Spessore;
        }
        public double getH()
        {
            // The floor row is looked up by name. A missing or unassigned floor gives a height of
            // 0.
            csiObject csiPiano = component.getObject(400, "Nome", Piano);
            double dH = 0.0;
            if (csiPiano != null)
            {
                dH = csiPiano.getVarD("h");
            }
            return dH;
        }
        /// <summary>
        /// Adds up the "h" values of the floor rows that come before the one named Piano, in row
        /// index order 1..count. Example: floors P1 h=3 and P2 h=3.2 give P3 an elevation of 6.2. A
        /// floor name that is not found returns 0, the same result as for the first floor.
        /// </summary>
        public double getQuota()
        {
            double result = 0.0;
            int iMax = component.getDataCount(400);
            csiObject ss;
            for (int i = 1; i <= iMax; i++)
            {
                ss = component.getObject(400, i);
                if (ss.getVar("Nome").Equals(Piano))
                {
                    return result;
                }
                else
                {
                    result += ss.getVarD("h");
                }
            }
            return 0.0;
        }
        public double getRotZRif(double xo, double yo, double prec)
        {
            double result = 0.0;
            if (result < 0)
            {
                result = result + 360.0;
            }
            return result;
        }
        public csiObject[] getAperture()
        {
            // makeSetti walks this array in order and treats consecutive entries as neighbouring
            // openings along the wall.
            return component.getObjectsFS(639, "Posizione='" + getLinkName() + "'", "X");
        }
        public int getNumSettiMurari()
        {
            return component.getDataCount(3084, "Muro", Nome);
        }
        public int getNumSettiApertura()
        {
            return component.getDataCount(566, "Muro", Nome);
        }
        /// <summary>
        /// Computes the wall stiffness as the sum of its panel stiffnesses and writes K, plus Du
        /// and, for opening panels, Me and F, onto each panel row. Example: masonry panels with K
        /// 1200 and 800 and an opening panel without profiles give a wall K of 2000. Vu and Du for
        /// the wall are then taken from the last point of getVdPoints. The panels must already
        /// exist from makeSetti, since only those rows are read.
        /// </summary>
        public void calc(double cm, double fc, double rf, double mu)
        {
            double ks = 0.0;
            // mu is written to the static csiSetto.mu before any panel is processed. That value is
            // shared by all panels until the next call.
            csiSetto.mu = mu;
            csiObject[] ls = component.getObjects(3084, "Muro", Nome);
            if (ls != null && ls.Length > 0)
            {
                foreach (csiSettoMurario csiSet in ls)
                {
                    //calcolo rigidezza
                    double ksm = csiSet.calcKm(cm, fc, rf);
                    //calcolo spostamento ultimo
                    csiSet.setVar("K", ksm);
                    // The ultimate displacement is the panel's elastic displacement scaled by mu.
                    // Example: De 2 mm with mu 3 gives Du 6 mm.
                    csiSet.setVar("Du", csiSet.De * mu);
                    component.addCommentMessage("Ks=" + ksm.ToString("0.##"));
                    ks += ksm;
                }
            }
            //gestione aperture
            ls = component.getObjects(566, "Muro", Nome);
            if (ls != null && ls.Length > 0)
            {
                foreach (csiSettoApertura ap in ls)
                {
                    // The linked opening is reloaded before numProfilati is read, so the test uses
                    // the current opening data.
                    ap.ape = ap.getApertura();
                    // Only an opening with profiles contributes stiffness. Without profiles, K, Me
                    // and F are written as 0 so that no stale values stay on the panel row.
                    if (ap.ape.numProfilati > 0)
                    {
                        ap.checkMateriali();
                        double ka = ap.calcKa();
                        double mfu = ap.calcMe();
                        double Vfu = ap.calcVt();
                        ap.setVar("K", ka);
                        ap.setVar("Me", mfu);
                        ap.setVar("F", Vfu);
                        component.addCommentMessage("Ka=" + ka.ToString("0.##"));
                        ks += ka;
                    }
                    else
                    {
                        ap.setVar("K", 0);
                        ap.setVar("Me", 0);
                        ap.setVar("F", 0);
                    }
                }
            }
            this.setVar("K", ks);
            //visualizzazione valore rigidezza
            component.addCommentMessage("Kt=" + ks.ToString("0.##"));
            // The last point of the curve is at x = du and carries the summed shear at that
            // displacement. That point defines the wall's ultimate shear and displacement. The
            // list is empty when the wall has no masonry panels.
            List<point2D> ls1 = getVdPoints();
            if (ls1.Count > 0)
            {
                setVar("Vu", ls1[ls1.Count - 1].y);
                setVar("Du", ls1[ls1.Count - 1].x);
            }
            else
            {
                setVar("Vu", 0);
                setVar("Du", 0);
            }
        }
        /// <summary>
        /// Builds the wall's shear–displacement curve. de is the smallest De and du the smallest Du
        /// among the masonry panels and the opening panels that have profiles. The x values are 0,
        /// de, every panel De strictly between de and du (added in panel order), and du. Each y is
        /// then the sum of getV(x) over all panels. Example: panels (De 1, Du 5) and (De 2, Du 4)
        /// give x = 0, 1, 2, 4.
        /// </summary>
        public List<point2D> getVdPoints()
        {
            csiSettoMurario ss = null;
            csiSettoApertura sa = null;
            List<point2D> result = new List<point2D>();
            csiObject[] sv = component.getObjects(3084, "Muro", Nome);
            csiObject[] sa1 = component.getObjects(566, "Muro", Nome);
            if (sv != null && sv.Length > 0)
            {
                // The first masonry panel seeds de and du, so a wall with only opening panels
                // returns an empty list.
                ss = (csiSettoMurario)sv[0];
                double vu = ss.Vu;
                double du = ss.Du;
                double de = ss.De;
                for (int i = 2; i <= sv.Length; i++)
                {
                    ss = (csiSettoMurario)sv[i - 1];
                    if (ss.De < de) de = ss.De;
                    if (ss.Du < du)
                    {
                        du = ss.Du;
                        double doub = ss.getVu();
                    }
                }
                //gestione aperture
                if (sa1 != null && sa1.Length > 0)
                {
                    for (int i = 1; i <= sa1.Length; i++)
                    {
                        sa = (csiSettoApertura)sa1[i - 1];
                        // The opening is reloaded here because numProfilati decides whether this
                        // panel takes part in the de/du minimum.
                        sa.ape = sa.getApertura();
                        if (sa.ape.numProfilati > 0)
                        {
                            if (sa.De < de) de = sa.De;
                            if (sa.Du < du)
                            {
                                du = sa.Du;
                                double doub = sa.getVu();
                            }
                        }
                    }
                }
                // The points start with y = 0 and are summed in place below. Changing p.y inside
                // foreach compiles only because point2D is a reference type.
                result.Add(new point2D(0.0, 0.0));
                result.Add(new point2D(de, 0.0));
                for (int i = 1; i <= sv.Length; i++)
                {
                    ss = (csiSettoMurario)sv[i - 1];
                    if (ss.De > de && ss.De < du)
                    {
                        result.Add(new point2D(ss.De, 0.0));
                    }
                }
                if (sa1 != null && sa1.Length > 0)
                {
                    for (int i = 1; i <= sa1.Length; i++)
                    {
                        sa = (csiSettoApertura)sa1[i - 1];
                        // This pass does not check numProfilati, so an opening panel without
                        // profiles still adds its De as a point when that De lies between de and
                        // du.
                        if (sa.De > de && sa.De < du)
                        {
                            result.Add(new point2D(sa.De, 0.0));
                        }
                    }
                }
                result.Add(new point2D(du, 0.0));
                // Each masonry panel, then each opening panel, adds its shear at every x, so y is
                // the total over all panels.
                for (int i = 1; i <= sv.Length; i++)
                {
                    ss = (csiSettoMurario)sv[i - 1];
                    foreach (point2D p in result)
                    {
                        p.y = p.y + ss.getV(p.x);
                    }
                }
                if (sa1 != null && sa1.Length > 0)
                {
                    for (int i = 1; i <= sa1.Length; i++)
                    {
                        sa = (csiSettoApertura)sa1[i - 1];
                        foreach (point2D p in result)
                        {
                            p.y = p.y + sa.getV(p.x);
                        }
                    }
                }
            }
            return result;
        }
        public override csiObject[] getElementiInterni()
        {
            // Internal elements are the 639 rows whose Link column equals getLink(). getAperture
            // instead matches Posizione against getLinkName().
            return component.getObjects(639, "Link", getLink());
        }
        /// <summary>
        /// Under "edimur", each end point is matched to a structure node within 0.100 of it, the
        /// node names are stored, and the saved coordinates are the node points rather than the
        /// clicked ones. Otherwise the line representation handles the placement, and only the X
        /// and Y of each end are saved, with Z dropped. Both branches return true.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double X1, double Y1, double Z1, double X2, double Y2, double Z2)
        {
            if (getExt().Equals("edimur"))
            {
                csiNodoStruttura ns1 = csiNodoStruttura.find(component, new point3D(X1, Y1), 0.100);
                if (ns1 != null)
                {
                    Nodo1 = ns1.getVarS("Nome");
                }
                csiNodoStruttura ns2 = csiNodoStruttura.find(component, new point3D(X2, Y2), 0.100);
                if (ns2 != null)
                {
                    Nodo2 = ns2.getVarS("Nome");
                }
                point3D[] lsValues = new point3D[2];
                lsValues[0] = ns1.getPoint(mode.drawmode);
                lsValues[1] = ns2.getPoint(mode.drawmode);
                saveCoords(mode.drawmode, lsValues);
            }
            else
            {
                csiRappresentazioneLinea.setLocation(this, mode, X1, Y1, Z1, X2, Y2, Z2);
                point3D[] lsValues = new point3D[2];
                lsValues[0] = new point3D(X1, Y1);
                lsValues[1] = new point3D(X2, Y2);
                saveCoords(mode.drawmode, lsValues);
            }
            return true;
        }
        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            // Each level of the request is null-checked before the new object's Stile is set to
            // "Muro".
            if (req != null && req.ac != null && req.ac.csiObj != null)
            {
                req.ac.csiObj.setVar("Stile", "Muro");
            }
        }
        public override void onAfterGraphCreate(csiObject.csiNewObjectRequest req)
        {
            // The view must be an IEdsCADView whose drawn object is a csiPiano. The floor height
            // becomes both H and H2 of the newly created wall in req.ac.csiObj, while Piano is
            // written on the instance that handles the event.
            if (req.ac.csiObj != null)
            {
                csiMuro csiMur = req.ac.csiObj as csiMuro;
                csiPiano p = (csiPiano)((IEdsCADView)req.view).getObjectDraw();
                if (p != null)
                {
                    csiMur.H = p.h;
                    csiMur.H2 = p.h;
                    this.Piano = p.Nome;
                }
            }
        }
        /// <summary>
        /// Splits the wall at pt. The end points are moved into the floor's reference frame by
        /// subtracting rif, so pt must be given in that frame. The split is refused, returning
        /// false, when pt lies within prec of either end. pt is not checked to lie on the segment.
        /// Example: wall (0,0)-(6,0), pt (2,0), prec 0.1: a new wall (2,0)-(6,0) is added and this
        /// wall becomes (0,0)-(2,0).
        /// </summary>
        public bool dividi(point3D pt, double prec)
        {
            csiRifInfo rif = this.getRif();
            point3D start = new point3D(getX(), getY());
            point3D end = new point3D(getX2(), getY2());
            start.x -= rif.x;
            start.y -= rif.y;
            end.x -= rif.x;
            end.y -= rif.y;
            double dist1 = geometry.calcDist(pt, start);
            double dist2 = geometry.calcDist(pt, end);
            if (dist1 < prec || dist2 < prec)
            {
                return false;
            }
            // Same creation sequence as add: take the component's type-401 object, give it a new
            // data row, apply defaults, then override the tipologia, name and floor.
            csiMuro mImp = (csiMuro)component.getObject(401);
            mImp.createDataRow();
            mImp.setDefault();
            mImp.setVar("Tipologia", getVarS("Tipologia"));
            mImp.Nome = this.component.getNextName(401);
            mImp.Piano = this.Piano;
            mImp.setVar("X", pt.x);
            mImp.setVar("Y", pt.y);
            mImp.setVar("X2", getX2());
            mImp.setVar("Y2", getY2());
            // The new wall is added before this wall is shortened, so getX2 and getY2 above still
            // read the original end point.
            component.addNewObject(mImp);
            this.setVar("X2", pt.x);
            this.setVar("Y2", pt.y);
            return true;
        }
        /// <summary>
        /// Offsets the wall axis perpendicular to its direction, by half of the Forma2D length in
        /// cm, according to the first letter of AllineamentoAsse. The letters match the RefKey
        /// list: 'c' centro, 'd' destra, 's' sinistra. Example: rotZ 0 and a length of 30 give mz
        /// 15. With 'd' the result is s=0 and d=15, so the Y values shift by +15; with 's' they
        /// shift by -15. Results go to Xc, Yc, X2c and Y2c. The original X and Y are left
        /// unchanged.
        /// </summary>
        public void calcAllineamentoAsse()
        {
            this._tipologia = getTipologia();
            // Without a tipologia no offset can be computed, so the stored axis values are left as
            // they are.
            if (object.Equals(_tipologia, null)) return;
            double s = 0.0;
            double d = 0.0;
            double rd = this.getRotZ() * Math.PI / 180.0;
            double mz = _tipologia.Forma2D.getLunghezza(uSdM_L.cm) / 2.0;
            // Any other first letter leaves both offsets at 0, the same as 'c'.
            if (this.AllineamentoAsse[0] == 'c')
            {
                s = 0.0;
                d = 0.0;
            }
            else if (this.AllineamentoAsse[0] == 'd')
            {
                s = mz * Math.Sin(rd);
                d = mz * Math.Cos(rd);
            }
            else if (this.AllineamentoAsse[0] == 's')
            {
                s = -mz * Math.Sin(rd);
                d = -mz * Math.Cos(rd);
            }
            double xx = this.getX();
            double yy = this.getY();
            double xx2 = this.getX2();
            double yy2 = this.getY2();
            xx = this.getX() + s;
            yy = this.getY() + d;
            xx2 = this.getX2() + s;
            yy2 = this.getY2() + d;
            this.setVar("Xc", xx);
            this.setVar("Yc", yy);
            this.setVar("X2c", xx2);
            this.setVar("Y2c", yy2);
        }
        /// <summary>
        /// Rebuilds this wall's panels. Existing panel rows of both types are deleted first, so the
        /// method can be called again without creating duplicates. Masonry panels fill the gaps
        /// before, between and after the openings, with height H - hf. Each opening with profiles
        /// gets an opening panel. When getAperture returns null, one full-length panel of height H
        /// is made instead. A non-null empty array makes no panels at all.
        /// </summary>
        public void makeSetti(double cm, double fc, double rf)
        {
            component.clearData(566, "Muro", Nome);
            component.clearData(3084, "Muro", Nome);
            double L1;
            csiObject[] ss = this.getAperture();
            if (ss != null)
            {
                for (int i = 1; i <= ss.Length; i++)
                {
                    csiAperturaMuro csiAp = (csiAperturaMuro)ss[i - 1];
                    csiAperturaMuro csiAp2 = null;
                    csiAperturaMuro csiAp1 = null;
                    double LL = 0;
                    // Example: a 6 m wall with openings at X 1.0 (length 1.2) and X 3.5 (length
                    // 0.9). The first panel is [0, 1.0] with LL = 1.0 + 0.6 = 1.6. The middle
                    // panel has L1 = 3.5 - 2.2 = 1.3 and LL = 1.3 + 0.6 + 0.45 = 2.35, starting at
                    // 2.2. The last panel has L1 = 6 - 4.4 = 1.6 and LL = 2.05.
                    if (i == 1)
                    {
                        if (i != ss.Length)
                        {
                            csiAp2 = (csiAperturaMuro)ss[i];
                        }
                        L1 = csiAp.getX(0);
                        // The gap before the first opening becomes a panel only when it is at
                        // least 0.100. Later gaps need only to be greater than 0. csiAp1 is always
                        // null at this point, so LL adds only half of the first opening's length.
                        if (L1 >= 0.100)
                        {
                            LL = L1;
                            if (csiAp1 != null) LL += csiAp1.getLunghezza() / 2.0;
                            if (csiAp != null) LL += csiAp.getLunghezza() / 2.0;
                            csiSettoMurario ssm1 = csiSettoMurario.add(component, this, 0, L1, this.H - this.hf, LL);
                            ssm1.checkMateriali(cm, fc, rf);
                            ssm1.checkCarichi();
                            component.addMessage("Generato setto murario: L=" + L1.ToString("0.##"));
                        }
                    }
                    else if (i != ss.Length)
                    {
                        if (i > 1)
                        {
                            csiAp1 = (csiAperturaMuro)ss[i - 2];
                        }
                        csiAp2 = (csiAperturaMuro)ss[i];
                    }
                    else
                    {
                        csiAp1 = (csiAperturaMuro)ss[i - 1];
                        csiAp2 = null;
                    }
                    // An opening panel needs both a profile name and at least one profile.
                    // Openings without them leave only the surrounding masonry panels.
                    if (csiAp.Profilato.Equals("") == false && csiAp.numProfilati > 0)
                    {
                        L1 = csiAp.getLunghezza();
                        csiSettoApertura ssa = csiSettoApertura.add(component, this, csiAp.getX(0), L1, this.H - this.hf, csiAp);
                        component.addMessage("Generato setto apertura: L=" + L1.ToString("0.##"));
                    }
                    // The gap after an opening runs to the next opening's start, or to the wall's
                    // end after the last opening. A negative or zero gap, as with overlapping
                    // openings, makes no panel.
                    if (i != ss.Length)
                    {
                        L1 = csiAp2.getX(0) - (csiAp.getX(0) + csiAp.getLunghezza());
                    }
                    else
                    {
                        L1 = this.getLunghezza() - (csiAp.getX(0) + csiAp.getLunghezza());
                    }
                    if (L1 > 0)
                    {
                        // LL is the gap length plus half the length of each neighbouring opening.
                        LL = L1;
                        if (csiAp != null) LL += csiAp.getLunghezza() / 2.0;
                        if (csiAp2 != null) LL += csiAp2.getLunghezza() / 2.0;
                        csiSettoMurario ssm2 = csiSettoMurario.add(component, this, csiAp.getX(0) + csiAp.getLunghezza(), L1, this.H - this.hf, LL);
                        ssm2.checkMateriali(cm, fc, rf);
                        ssm2.checkCarichi();
                        component.addMessage("Generato setto murario: L=" + L1.ToString("0.##"));
                    }
                }
            }
            else
            {
                L1 = this.getLunghezza();
                if (L1 > 0)
                {
                    // Without openings there is no floor band, so the panel uses the full H. The
                    // full length is also written to "Lp".
                    csiSettoMurario ssm1 = csiSettoMurario.add(component, this, 0, L1, this.H, this.getLunghezza());
                    ssm1.checkMateriali(cm, fc, rf);
                    ssm1.checkCarichi();
                    ssm1.setVar("Lp", L1);
                    component.addMessage("Generato setto murario: L=" + L1.ToString("0.##"));
                }
            }
        }

        /// <summary>
        /// Only one chart is offered, and getChartData builds it.
        /// </summary>
        public override string[] getChartList()
        {
            return new string[] { "V-d" };
        }
        /// <summary>
        /// The wall curve comes first, then one series per masonry panel named "mV-d_" plus the
        /// panel's Nome, then one per opening panel named "aV-d_" plus its Nome. Coordinates are
        /// rounded to two decimals, with axes labelled mm and kN.
        /// </summary>
        public override csiChartData getChartData(csiChartMode mode)
        {
            csiChartData cd = new csiChartData();
            csiSeriesDataChart s = null;
            cd.Title = "Grafico V-d";
            List<point2D> ls = getVdPoints();
            s = new csiSeriesDataChart("V-d", "delta[mm]", "V[kN]", csiChartType.Line);
            foreach (point2D p in ls)
            {
                s.addPoint(Math.Round(p.x, 2), Math.Round(p.y, 2));
            }
            cd.addSeries(s);
            csiObject[] ls1 = component.getObjects(3084, "Muro", Nome);
            if (ls1 != null && ls1.Length > 0)
            {
                foreach (csiSettoMurario es in ls1)
                {
                    ls = es.getVdPoints();
                    s = new csiSeriesDataChart("mV-d_" + es.Nome, "delta[mm]", "V[kN]", csiChartType.Line);
                    foreach (point2D p in ls)
                    {
                        s.addPoint(Math.Round(p.x, 2), Math.Round(p.y, 2));
                    }
                    cd.addSeries(s);
                }
            }
            ls1 = component.getObjects(566, "Muro", Nome);
            if (ls1 != null && ls1.Length > 0)
            {
                foreach (csiSettoApertura es in ls1)
                {
                    ls = es.getVdPoints();
                    s = new csiSeriesDataChart("aV-d_" + es.Nome, "delta[mm]", "V[kN]", csiChartType.Line);
                    foreach (point2D p in ls)
                    {
                        s.addPoint(Math.Round(p.x, 2), Math.Round(p.y, 2));
                    }
                    cd.addSeries(s);
                }
            }
            return cd;
        }
        /// <summary>
        /// Creates a wall from two points saved under draw mode 0, on the given floor, with the
        /// next free name. Returns null when addNewObject reports failure.
        /// </summary>
        public static csiMuro add(csiComponent component, string Piano, point3D start, point3D end, bool bInterseca)
        {
            csiMuro result = (csiMuro)component.getObject(401);
            result.createDataRow();
            result.setDefault();
            result.Nome = component.getNextName(401);
            result.Piano = Piano;
            result.saveCoords(0, new point3D[] { start, end });

            if (component.addNewObject(result))
            {
                return result;
            }
            return null;

        }
        /// <summary>
        /// Stores only the node names and saves no coordinates. Under "edimur", getShape2D later
        /// derives the coordinates from these nodes.
        /// </summary>
        public static csiMuro add(csiComponent component, string Piano, string nodo1, string nodo2)
        {
            csiMuro result = (csiMuro)component.getObject(401);
            result.createDataRow();
            result.setDefault();
            result.Nome = component.getNextName(401);
            result.Piano = Piano;
            result.Nodo1 = nodo1;
            result.Nodo2 = nodo2;
            if (component.addNewObject(result))
            {
                return result;
            }
            return null;
        }
        public override void removeFromDraw(IEdsDrawView cadview)
        {
            // Besides the wall's own graphics, CAD links are removed for every object type
            // registered as accessible from this type, for rows whose Muro equals Nome. The links
            // of the 639 elements linked to this wall are removed as well.
            base.removeFromDraw(cadview);
            List<int> ls = new List<int>();
            List<csiObjectAccess> objnames = component.getAccessObject(csiType());
            if (!object.Equals(objnames, null))
            {
                for (int j = 1; j <= objnames.Count; j++)
                {
                    ls.Add(objnames[j - 1].ot_type);
                }
            }
            int[] ids = ls.ToArray();
            for (int i = 1; i <= ids.Length; i++)
            {
                csiDataRow[] rows = component.getCsiDataRowsFS(ids[i - 1], "Muro='" + this.Nome + "'", "");
                if (!object.Equals(rows, null))
                {
                    foreach (csiDataRow row in rows)
                    {
                        cadview.removeLink(ids[i - 1], row.getI("ID"));
                    }
                }
            }
            foreach (csiProduct p in component.getLinkElements(639, this.getLink()))
            {
                cadview.removeLink(p.csiType(), p.ID);
            }
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For the list command in mode 0, only these columns are shown.
            if (ac.cmd == 1 && ac.mode == 0)
            {
                ac.columns = "Nome;Tipologia;Lunghezza;Piano;Stile;Q;Qc";
            }
            return ac;
        }
        /// <summary>
        /// Starts from the base commands, enables "Disegna 3D" in both the CAD and list views, and
        /// removes "Disegna". The section, window, door and openings commands are added under
        /// "apevani" or "edimur". The panel lists and resistance chart are added only under
        /// "apevani". Each action number is set to the dictionary count + 1 before insertion.
        /// Example: with 4 entries, "Crea finestra" gets 5 and "Crea porta" gets 6.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> lsJson = base.getCommands();
            csiActionCommand ac = null;
            if (lsJson.TryGetValue("Disegna 3D", out ac))
            {
                ac.bCADView = true;
                ac.bDataListView = true;
            }
            lsJson.Remove("Disegna");
            string S = this.getExt();
            if (S.Equals("apevani") || S.Equals("edimur"))
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = 5;
                ac.ot_type = this.csiType();
                ac.objID = this.ID;
                ac.title = "Disegna sezione";
                ac.icon = 1232;
                ac.drawmode = 3;
                ac.bDataListView = true;
                ac.bCADView = true;
                lsJson.Add(ac.title, ac);
                ac = new csiActionCommand(component, this);
                ac.cmd = 17;
                ac.cmd_cad = 5;
                ac.icon = 1198;
                ac.ot_type = this.csiType();
                ac.objID = this.ID;
                ac.title = "Crea finestra";
                ac.bCADView = true;
                ac.action = lsJson.Count + 1;
                lsJson.Add(ac.title, ac);
                ac = new csiActionCommand(component, this);
                ac.cmd = 17;
                ac.cmd_cad = 5;
                ac.icon = 125;
                ac.title = "Crea porta";
                ac.ot_type = this.csiType();
                ac.objID = this.ID;
                ac.action = lsJson.Count + 1;
                ac.bCADView = true;
                lsJson.Add(ac.title, ac);
                ac = new csiActionCommand(component, this);
                ac.cmd = 54;
                ac.ot_type = 639;
                ac.title = "Aperture";
                ac.bCADView = true;
                ac.icon = 1199;
                ac.bDataListView = true;
                lsJson.Add(ac.title, ac);
            }
            if (S.Equals("apevani"))
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = 1;
                ac.ot_type = 3084;
                ac.filter = "Muro='" + this.Nome + "'";
                ac.title = "Setti murari";
                ac.icon = 128;
                ac.bDataListView = true;
                ac.bCADView = true;
                lsJson.Add(ac.title, ac);
                ac = new csiActionCommand(component, this);
                ac.cmd = 1;
                ac.ot_type = 566;
                ac.filter = "Muro='" + this.Nome + "'";
                ac.title = "Setti apertura";
                ac.icon = 1199;
                ac.bDataListView = true;
                ac.bCADView = true;
                lsJson.Add(ac.title, ac);
                ac = new csiActionCommand(component, this);
                ac.cmd = 12;
                ac.ot_type = this.csiType();
                ac.objID = this.ID;
                ac.title = "Grafico resistenza";
                ac.icon = 250;
                ac.bDataEditView = true;
                ac.bCADView = true;
                ac.bDataListView = true;
                ac.bCADView = true;
                lsJson.Add(ac.title, ac);
            }
            return lsJson;
        }
        public override bool ExecuteAction(
  object sender,
  int action,
  int param1,
  int param2,
  string param3)
        {
            // Action 99 is acknowledged without any lookup.
            if (action == 99) return true;
            string cmdKey = component.getCommandKey(getCommands(), action);
            if (cmdKey.Equals("Crea finestra") || cmdKey.Equals("Crea porta"))
            {
                string[] Sp = param3.Split(new char[] { ';' });
                if (Sp != null && Sp.Length == 2)
                {
                    double d1 = 0.0;
                    IEdsCADView view = (IEdsCADView)sender;
                    if (view != null)
                    {
                        csiDrawMode drawmode = view.getCsiDrawMode();
                        if (drawmode != null)
                        {
                            double d2 = Convert.ToDouble(Sp[0]);
                            double d3 = Convert.ToDouble(Sp[1]);
                            // In plan view (draw mode 0), the point is converted to a distance
                            // along the wall. In other modes the first number is taken as that
                            // distance directly.
                            if (drawmode.drawmode == 0)
                            {
                                d1 = csiRappresentazioneMultiLinea.getProgByPoint(this, view.getCsiDrawMode(), d2, d3, true);
                            }
                            else
                            {
                                d1 = d2;
                            }
                            // A distance outside 0 to the length rounded to two decimals is
                            // discarded, yet the method still returns true, so the base handler
                            // does not run.
                            if (d1 < 0 || d1 > Math.Round(getLunghezza(), 2))
                            {
                                d1 = -1;
                            }
                            if (d1 >= 0)
                            {
                                string S = "";
                                csiTipologia t = component.getDefaultTipologia(423);
                                if (t != null)
                                {
                                    S = t.Nome;
                                    // Half of the default type-423 tipologia length in m is added.
                                    // Example: a distance of 2.0 with a length of 1.2 m gives 2.6.
                                    // Finestra gets 1.0 and Porta gets 0.0 as the fourth argument
                                    // of csiAperturaMuro.add.
                                    d1 = d1 + t.Forma2D.getLunghezza(uSdM_L.m) / 2.0;
                                }
                                if (cmdKey.Equals("Crea finestra"))
                                {
                                    csiAperturaMuro.add(component, this, "Finestra", d1, 1.0, S);
                                }
                                else
                                {
                                    csiAperturaMuro.add(component, this, "Porta", d1, 0.0, S);
                                }
                                redraw(view.getCsiDrawMode());
                            }
                        }
                    }
                    return true;
                }
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        /// <summary>
        /// Style settings apply only when the style's Elemento is "Muro". Plan mode (0) uses the
        /// plan colour and arrow; modes 3 and 4 use the schema ones. With the plan view "Traccia",
        /// the wall is drawn as a multiline whose width ends up as getGeometryWidth. Otherwise it
        /// is drawn as a polyline.
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiColor color = csiColor.byLayer;
            double arrow_size = 0;
            bool arrow = false;
            bool bTrac = false;
            double dRadius = 0.1;
            csiShape2D result = new csiShape2D(this);
            result.setTooltip(this.getTooltip(mode));
            result.setLink(csiType(), ID);
            csiStile s = component.getStile(Stile, this.objectName());
            csiTipologia csiTip = null;
            if (!this.Tipologia.Equals("") && !this.Tipologia.Equals(""))
            {
                csiTip = component.getTipologia(this.Tipologia, false);
            }
            if (s != null && s.Elemento.Equals(this.objectName()))
            {
                if (mode.drawmode == 0)
                {
                    color = s.ColoreLineaPianta;
                    arrow = s.FrecciaPianta;
                    arrow_size = s.ScalaFrecciaPianta;
                    if (s.VistaPianta.Equals("Traccia"))
                    {
                        bTrac = true;
                        result.Ly = 0.20;
                        if (csiTip != null && csiTip.Forma3D != null)
                        {
                            dRadius = csiTip.Forma3D.getLarghezza(uSdM_L.m);
                        }
                        dRadius = getGeometryWidth(csiObject.getGraphType(mode.drawmode));
                    }
                }
                else if (mode.drawmode == 3)
                {
                    color = s.ColoreLineaSchema;
                    arrow = s.FrecciaSchema;
                    arrow_size = s.ScalaFrecciaSchema;
                }
                else if (mode.drawmode == 4)
                {
                    color = s.ColoreLineaSchema;
                    arrow = s.FrecciaSchema;
                    arrow_size = s.ScalaFrecciaSchema;
                }
            }
            result.color = color;
            point3D[] coords = loadCoords(mode.drawmode);
            // Under "edimur" in plan view, the coordinates come from the two named nodes and are
            // saved back. A node that is not found keeps the stored coordinates.
            if (mode.drawmode == 0 && getExt().Equals("edimur") &&
                Nodo1.Equals("") == false && Nodo2.Equals("") == false)
            {
                csiNodoStruttura ns1 = (csiNodoStruttura)component.getObject(3234, "Nome", Nodo1);
                csiNodoStruttura ns2 = (csiNodoStruttura)component.getObject(3234, "Nome", Nodo2);
                if (ns1 != null && ns2 != null)
                {
                    coords = new point3D[] { ns1.getPoint(mode.drawmode), ns2.getPoint(mode.drawmode) };
                    saveCoords(mode.drawmode, coords);
                }
            }
            // In draw mode 3 each point is unfolded onto a vertical plane. x becomes the
            // horizontal distance from the origin and y takes z. Example: (3, 4, 2) becomes (5,
            // 2).
            if (mode.drawmode == 3)
            {
                foreach (point3D p in coords)
                {
                    p.x = Math.Sqrt(p.x * p.x + p.y * p.y);
                    p.y = p.z;
                }
            }
            // The copy keeps coords absolute for the translation below, while cdo is made relative
            // to its first point.
            point3D[] cdo = new point3D[coords.Length];
            for (int i = 1; i <= cdo.Length; i++)
            {
                cdo[i - 1] = new point3D(coords[i - 1].x, coords[i - 1].y, coords[i - 1].z);
            }
            // Reverse order makes cdo[0] the last point shifted. Shifting it first would zero it,
            // and the other points would then be shifted by zero.
            foreach (point3D p in cdo.Reverse())
            {
                p.x -= cdo[0].x;
                p.y -= cdo[0].y;
            }
            if (bTrac == false)
            {
                result.setPolyline("VUOTO", csiColor.black, cdo, false, 0.0, "");
            }
            else
            {
                result.setMultiline("Standard", cdo, false, dRadius, "");
            }
            // The shape is built at the origin and then moved to the first point, plus the floor
            // reference offset when one is given.
            if (!object.Equals(rif, null))
            {
                result.translate(rif.x + coords[0].x, rif.y + coords[0].y);
            }
            else
            {
                result.translate(coords[0].x, coords[0].y);
            }
            if (arrow == true && arrow_size > 0)
            {
                // The arrow block's position and angle are read from entries 1 to 3 of the array
                // returned by calcGeometry.
                double[] arr = csiRappresentazioneMultiLinea.calcGeometry(cdo);
                csiShape2D ss = result.addAuxiliaryBlock(arr[1], arr[2], "VDDIM_DEFAULT", arrow_size, arrow_size, arr[3], getLayerName(mode));
                if (ss != null) ss.color = color;
            }
            return result;
        }

        /// <summary>
        /// Returns null without a tipologia, and an empty shape when there are no coordinates. The
        /// base of the wall is raised by the floor's "quota_pc". The wall is extruded with
        /// thickness Spessore/100 and with the floor height from getH, not from H or H2. Loading
        /// writes the inherited coords member.
        /// </summary>
        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            if (getTipologia() == null) return null;
            csiShape3D result = new csiShape3D();
            coords = loadCoords(mode.drawmode);
            if (coords == null) return result;
            if (coords.Length == 0) return result;
            double H = 0;
            csiObject csiPiano = getObjPiano();
            if (csiPiano != null)
            {
                H = csiPiano.getVarD("quota_pc");
            }
            point3D[] cf = new point3D[coords.Length];
            for (int i = 1; i <= cf.Length; i++)
            {
                cf[i - 1] = new point3D(coords[i - 1].x, coords[i - 1].y, H + coords[i - 1].z);
            }
            result.color = csiColor.foreground;
            csiStile s = component.getStile(Stile);
            if (s != null && s.Colore3D != null)
            {
                result.color = s.Colore3D;
            }
            result.makeWallXY(cf, Spessore / 100.0, getH(), getLayerName(mode));
            if (!object.Equals(rif, null))
            {
                result.translate(rif.x + getX(mode.drawmode), rif.y + getY(mode.drawmode), rif.z + getZ(mode.drawmode));
            }
            result.setTooltip(getTooltip(mode));
            result.setLink(csiType(), ID);
            return result;
        }
        /// <summary>
        /// Draws the wall's elevation as a quadrilateral with corners (0,0), (L,0), (L,H2) and
        /// (0,H), so a sloped top appears when H and H2 differ. The right height is dimensioned
        /// only in that case. A dashed line at H - hf marks the floor band. Each opening is drawn
        /// as a rectangle at its X and Z, using the Forma3D width and height in m, and the pen
        /// width is restored after each one.
        /// </summary>
        public override void drawSezione(csiDrawMode mode)
        {
            csiColor color = csiColor.foreground;
            IEdsCADView view = mode.cadView();
            double L = getLunghezza();
            view.setMisure(1.0, 2);
            view.setTextHeight(0.100);
            view.setTooltip(getTooltip(mode));
            view.setLink(getLink());
            view.setColor(color);
            view.addLine(0.0, 0.0, L, 0.0);
            view.addLine(L, 0.0, L, H2);
            view.addLine(L, H2, 0.0, H);
            view.addLine(0.0, H, 0.0, 0.0);
            view.misureH(0.0, 0.0, -0.5, new double[] { L });
            view.misureV(0.0, 0.0, -0.5, new double[] { H });
            if (H2 != H)
            {
                view.misureV(L, 0.0, 0.5, new double[] { H2 });
            }
            view.setPenStyle(PenStyle.dash);
            view.setTooltip("Fascia di piano: " + hf.ToString("0.##") + " m");
            view.addLine(0, H - hf, L, H - hf);
            view.setPenStyle(PenStyle.solid);
            csiObject[] ls = getAperture();
            if (ls != null && ls.Length > 0)
            {
                for (int i = 1; i <= ls.Length; i++)
                {
                    csiAperturaMuro csiAp = (csiAperturaMuro)ls[i - 1];
                    csiColor color1 = csiColor.foreground;
                    view.setTooltip(csiAp.getTooltip(mode));
                    view.setLink(csiAp.getLink());
                    view.setColor(csiColor.foreground);
                    double pw = view.getPenWidth();
                    view.addRectangle(color1, "VUOTO", csiAp.getX(), csiAp.getZ(0), csiAp.getTipologia().Forma3D.getLarghezza(uSdM_L.m), csiAp.getTipologia().Forma3D.getAltezza(uSdM_L.m), 0.0);
                    view.setPenWidth(pw);
                }
            }
        }
        #region extra

        [Description("Nodo iniziale")]
        [Category(csiMuro.catPosizione)]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Nodo1
        {
            // When the node list is loaded and the stored name is not in it, reading this property
            // writes the list's first node into the row and returns it. So a plain read can change
            // the data.
            get
            {
                string S = getVarS("Nodo1");
                if (object.Equals(_ListofNodo, null))
                {
                    return S;
                }
                if (!ExtStrings.existsString(S, _ListofNodo))
                {
                    setVar("Nodo1", _ListofNodo[0]);
                    return _ListofNodo[0];
                }
                return S;
            }
            set
            {
                setVar("Nodo1", value);
            }
        }
        [Description("Nodo finale")]
        [Category(csiMuro.catPosizione)]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Nodo2
        {
            // Uses the same fallback as Nodo1: an unknown name is replaced in the row by the first
            // entry of _ListofNodo.
            get
            {
                string S = getVarS("Nodo2");
                if (object.Equals(_ListofNodo, null))
                {
                    return S;
                }
                if (!ExtStrings.existsString(S, _ListofNodo))
                {
                    setVar("Nodo2", _ListofNodo[0]);
                    return _ListofNodo[0];
                }
                return S;
            }
            set
            {
                setVar("Nodo2", value);
            }
        }
        [Description("Allineamento asse")]
        [Category(catPosizione)]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "centro;destra/inferiore;sinistra/superiore")]
        public string AllineamentoAsse
        {
            // Falls back to the first entry of the alignment list through getCheckString. Only the
            // first character is used, by calcAllineamentoAsse.
            get
            {
                string S = getCheckString("AllineamentoAsse", lists._ListofTipoAllineamentoLinea[0]);
                return S;
            }
            set
            {
                // UpdateDraw is set so that a change in alignment triggers a redraw.
                setVar("AllineamentoAsse", value);
                UpdateDraw = true;
            }
        }
        [Description("Tipo")]
        [Category(csiMuro.catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            get
            {
                string S = getCheckString("Tipo", Edifici._ListofTipoMuro[0]);
                return S;
            }
            set
            {
                setVar("Tipo", value);
            }
        }
        [Description("Lunghezza")]
        [Category(csiMuro.catGeometria)]
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double L
        {
            // There is no setter. Each read recomputes the length, writes it to the row's "L"
            // column and returns the value given back by setVarD.
            get
            {
                double lv = getLunghezza(); ;
                return setVarD("L", lv);
            }
        }
        [Description("Spessore")]
        [Category(csiMuro.catGeometria)]
        [SdM(uSdM.cm, uSdM.inch)]
        public double Spessore
        {
            // The thickness is the Forma3D width of the tipologia in cm, or 0 without a tipologia.
            // It is written to the row on each read.
            get
            {
                double lv = 0;
                csiTipologia csiTip = getTipologia();
                if (!object.Equals(csiTip, null))
                {
                    lv = csiTip.Forma3D.getLarghezza(uSdM_L.cm);
                }
                return setVarD("Spessore", lv);
            }
        }
        [Description("Superficie")]
        [Category(csiMuro.catGeometria)]
        [SdM(uSdM.mq, uSdM.ftsq)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Superficie
        {
            // The length divided by 100 is stored as "Superficie". Example: 450 gives 4.5.
            get
            {
                double lv = getLunghezza() / 100.0;
                return setVarD("Superficie", lv);
            }
        }
        [Description("Volume")]
        [Category(csiMuro.catGeometria)]
        [SdM(uSdM.mc, uSdM.mc)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Volume
        {
            // Superficie times the Forma2D height in m, or 0 without a tipologia. Reading
            // Superficie here also rewrites that column.
            get
            {
                double lv = 0;
                csiTipologia csiTip = getTipologia();
                if (!object.Equals(csiTip, null))
                {
                    lv = this.Superficie * csiTip.Forma2D.getAltezza(uSdM_L.m);
                }
                return setVarD("Volume", lv);
            }
        }
        [Description("Altezza del muro nel punto iniziale")]
        [DisplayName("Altezza iniziale")]
        [Category(csiMuro.catGeometria)]
        [SdM(uSdM.m, uSdM.ft)]
        public double H
        {
            // A stored 0 triggers a write of the floor height, but this read still returns 0.
            // Example: with a floor height of 3.2, the first read gives 0 and the next gives 3.2.
            get
            {
                double l = getVarD("H");
                if (l == 0) setVar("H", getH());
                return l;
            }
            set
            {
                setVar("H", value);
            }
        }
        [Description("Altezza del muro nel punto finale")]
        [DisplayName("Altezza finale")]
        [Category(csiMuro.catGeometria)]
        [SdM(uSdM.m, uSdM.ft)]
        public double H2
        {
            // Uses the same lazy fill as H: a zero H2 is replaced by the floor height, which
            // becomes visible on the next read.
            get
            {
                double l = getVarD("H2");
                if (l == 0) setVar("H2", getH());
                return l;
            }
            set
            {
                setVar("H2", value);
            }
        }
        [Description("Altezza della fascia di piano")]
        [DisplayName("Altezza fascia di piano")]
        [Category(csiMuro.catGeometria)]
        [SdM(uSdM.m, uSdM.ft)]
        public double hf
        {
            get
            {
                return getVarD("hf");
            }
            set
            {
                setVar("hf", value);
            }
        }
        [Description("Rigidezza")]
        [Category(csiMuro.catResistenza)]
        [SdM(uSdM.kN_m, uSdM.kN_m)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double K
        {
            // Read-only here. The value is written by calc as the sum of the panel stiffnesses.
            get
            {
                return getVarD("K");
            }
        }
        [Description("Taglio ultimo")]
        [Category(csiMuro.catResistenza)]
        [SdM(uSdM.kN, uSdM.kN)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vu
        {
            // Written by calc from the y value of the last point of getVdPoints, or 0 when the
            // curve is empty.
            get
            {
                return getVarD("Vu");
            }
        }
        [Description("Spostamento ultimo")]
        [Category(csiMuro.catResistenza)]
        [SdM(uSdM.mm, uSdM.mm)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Du
        {
            // Written by calc from the x value of the last point of getVdPoints, which is the
            // smallest panel Du.
            get
            {
                return getVarD("Du");
            }
        }
        [Description("Carico uniformemente distribuito sul muro")]
        [Category(csiMuro.catCarichi)]
        [SdM(uSdM.kN_m, uSdM.kN_m)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q
        {
            // Copied by copyFrom, and listed among the list view columns set in
            // checkActionCommand.
            get
            {
                return getVarD("Q");
            }
            set
            {
                setVar("Q", value);
            }
        }
        [Description("Carico concentrato sul muro")]
        [Category(csiMuro.catCarichi)]
        [SdM(uSdM.kN_m, uSdM.kN_m)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qc
        {
            get
            {
                return getVarD("Qc");
            }
            set
            {
                setVar("Qc", value);
            }
        }
        [Description("E")]
        [Category(csiMuro.catMateriale)]
        [SdM(uSdM.MPa, uSdM.MPa)]
        public double E
        {
            // E, G, fm and tau0 are all read from the tipologia parameter of the same name, or 0
            // without a tipologia. Each read also writes the value to the row.
            get
            {
                csiTipologia csiTip = getTipologia();
                if (csiTip != null)
                {
                    return setVarD("E", csiTip.getParameter("E"));
                }
                return setVarD("E", 0);
            }
        }
        [Description("G")]
        [Category(csiMuro.catMateriale)]
        [SdM(uSdM.MPa, uSdM.MPa)]
        public double G
        {
            get
            {
                csiTipologia csiTip = getTipologia();
                if (csiTip != null)
                {
                    return setVarD("G", csiTip.getParameter("G"));
                }
                return setVarD("G", 0);
            }
        }
        [Description("fm")]
        [Category(csiMuro.catMateriale)]
        [SdM(uSdM.MPa, uSdM.MPa)]
        public double fm
        {
            get
            {
                csiTipologia csiTip = getTipologia();
                if (csiTip != null)
                {
                    return setVarD("fm", csiTip.getParameter("fm"));
                }
                return setVarD("fm", 0);
            }
        }
        [Description("tau0")]
        [Category(csiMuro.catMateriale)]
        [SdM(uSdM.MPa, uSdM.MPa)]
        public double tau0
        {
            get
            {
                csiTipologia csiTip = getTipologia();
                if (csiTip != null)
                {
                    return setVarD("tau0", csiTip.getParameter("tau0"));
                }
                return setVarD("tau0", 0);
            }
        }
        /// <summary>
        /// Gives the property grid a closed drop-down for string properties, with
        /// GetStandardValuesExclusive returning true. The list is chosen by property name, and
        /// Nodo1 and Nodo2 share _ListofNodo. Any other property gets null.
        /// </summary>
        class objStringConverter : StringConverter
        {
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Piano"))
                {
                    return new StandardValuesCollection(csiEdificio._ListofPiani);
                }
                else if (context.PropertyDescriptor.Name.Equals("Tipo"))
                {
                    return new StandardValuesCollection(Edifici._ListofTipoMuro);
                }
                else if (context.PropertyDescriptor.Name.Equals("AllineamentoAsse"))
                {
                    return new StandardValuesCollection(lists._ListofTipoAllineamentoLinea);
                }
                else if (context.PropertyDescriptor.Name.Equals("Nodo1"))
                {
                    return new StandardValuesCollection(_ListofNodo);
                }
                else if (context.PropertyDescriptor.Name.Equals("Nodo2"))
                {
                    return new StandardValuesCollection(_ListofNodo);
                }
                return null;
            }
        }
        #endregion extra
    }
}
