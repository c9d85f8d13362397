/*
 * Models one element of a road alignment: a straight, a circular arc or a clothoid. Its values are
 * stored as variables of a data row, and it is attached by link name to a parent element whose
 * type depends on the component class. The geometry fields are the centre, two end points, an
 * angle, the radius, A, the start chainage and the length. getPointByProg uses them to turn a
 * chainage into a plan point, and draw uses them to plot the element in plan (drawmode 0) or as a
 * line in the longitudinal profile (drawmode 2). Elements of the same parent are ordered by Pos,
 * which add assigns and getPrevious and getNext query, while linked objects of type 484 are drawn
 * with the element and cleared when it is removed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Annotation whose behaviour is chosen almost everywhere by the Tipo string, so Tipo must
    /// match one of the three list entries.
    /// </summary>
    public class csiElementoTracciato : csiAnnotation
    {
        /// <summary>
        /// Category names used by the Category attributes of the properties below.
        /// </summary>
        const string catGenerale = "A) Generale";
        const string catGeometria = "G) Geometria";
        const string catProgetto = "P) Progetto";

        public csiElementoTracciato(csiComponent component) : base(component) { }

        public csiElementoTracciato(csiComponent component, int index) : base(component, index) { }

        /// <summary>
        /// Only this overload calls init, and only when bInit is true; the other constructors leave
        /// initialisation to the caller.
        /// </summary>
        public csiElementoTracciato(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "ElementoTracciato";
        }

        public override string objectListName()
        {
            return "ElementiTracciato";
        }

        /// <summary>
        /// Type code used in the Pos queries of getPrevious and getNext, in the links set while
        /// drawing and in the command descriptors.
        /// </summary>
        public override int csiType() { return 198; }

        public override int getIcon(int mode)
        {
            return 0x43a;
        }

        /// <summary>
        /// The check always passes, whatever the mode.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Maps the component's runtime class name to the type code of parent elements: 192 for
        /// csiRoadNet, 127 for csiDefNet, 0 for anything else. The same code filters the selection
        /// list in find and resolves the link in getElemento.
        /// </summary>
        public static int getElementoType(csiComponent component)
        {
            if (component.GetType().Name.Equals("csiRoadNet")) return 192;
            if (component.GetType().Name.Equals("csiDefNet")) return 127;
            return 0;
        }

        /// <summary>
        /// Builds the hover label from the type: length for a straight, radius and length for a
        /// circular curve, and radius, length and A for a clothoid. Matching is case-insensitive
        /// against the list entries by index, and an unmatched type yields an empty string.
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string s = "";
            if (this.Tipo.ToLower().Equals(_ListofElementiTracciato[0].ToLower()))
            {
                s += "Rettifilo L=" + ExtConvert.ToString(this.Lunghezza);
            }
            else if (this.Tipo.ToLower().Equals(_ListofElementiTracciato[1].ToLower()))
            {
                s += "Curva R=" + ExtConvert.ToString(this.Raggio) + " L=" + ExtConvert.ToString(this.Lunghezza);
            }
            else if (this.Tipo.ToLower().Equals(_ListofElementiTracciato[2].ToLower()))
            {
                s += "Clotoide R=" + ExtConvert.ToString(this.Raggio) + " L=" + ExtConvert.ToString(this.Lunghezza) + " A=" + ExtConvert.ToString(this.A);
            }
            return s;
        }



        /// <summary>
        /// When the Elemento property is edited, opens a selection list restricted to parent
        /// elements of this component's type. It returns the chosen element's link name, or an
        /// empty string if nothing is chosen, and for any other property the value passes through
        /// unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Elemento"))
            {
                csiEMTrasporto et = (csiEMTrasporto)csiActionCommand.SelectByListEditor(this.component, this, "Seleziona da lista", getElementoType(this.component), "", true);
                if (et != null)
                    return et.getLinkName();
                else
                    return "";
            }
            return value;
        }

        /// <summary>
        /// Starts from the base list and always adds the generic name and position fields. A
        /// straight also hides curve and clothoid data, a circular curve hides A and the centre,
        /// and a clothoid hides only the common set. These two type comparisons are case-sensitive,
        /// unlike those in the rest of the class.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> l = new List<string>(base.getHideProperties());
            l.AddRange(new string[] { "Nome", "Tipologia", "Piano", "rotZ", "X", "Y", "Z" });
            if (this.Tipo == "rettifilo") l.AddRange(new string[] { "Raggio", "A", "xC", "yC", "InvertX", "InvertY" });
            if (this.Tipo == "curva circolare") l.AddRange(new string[] { "A", "xC", "yC" });
            return l.ToArray();
        }

        public override bool HasEtichette()
        {
            return true;
        }

        /// <summary>
        /// In plan (drawmode 0) the anchor is the midpoint of T1 and T2 for a straight, e.g.
        /// T1=(0,0) and T2=(10,4) give x=5, and the stored centre for a curve or clothoid. Other
        /// draw modes and unknown types fall back to the base position.
        /// </summary>
        public override double getX(int drawmode)
        {
            if (drawmode == 0)
            {
                if (this.Tipo.ToLower().Equals("rettifilo"))
                {
                    return (this.xT1 + this.xT2) / 2;
                }
                else if (this.Tipo.ToLower().Equals("curva circolare"))
                {
                    return this.xC;
                }
                else if (this.Tipo.ToLower().Equals("clotoide"))
                {
                    return this.xC;
                }
            }
            return base.getX(drawmode);
        }

        /// <summary>
        /// Same rule as getX for Y: the midpoint of the end points for a straight, the centre for a
        /// curve or clothoid, and the base value otherwise.
        /// </summary>
        public override double getY(int drawmode)
        {
            if (drawmode == 0)
            {
                if (this.Tipo.ToLower().Equals("rettifilo"))
                {
                    return (this.yT1 + this.yT2) / 2;
                }
                else if (this.Tipo.ToLower().Equals("curva circolare"))
                {
                    return this.yC;
                }
                else if (this.Tipo.ToLower().Equals("clotoide"))
                {
                    return this.yC;
                }
            }
            return base.getY(drawmode);
        }

        /// <summary>
        /// Searches by bisection over [0, Lunghezza] for the chainage whose point matches pto. Each
        /// step evaluates the midpoint and keeps the half chosen by the sign of geometry.getDist
        /// between pto and that point. After more than 1000 steps it returns -100 as a failure
        /// value; otherwise it returns the midpoint of the final interval.
        /// </summary>
        public double getProg(point3D pto)
        {
            int i = 0;
            double prog, proga = 0, progb = this.Lunghezza;
            point3D p = this.getPointByProg(proga, false);
            geometry.getDist(pto, p, false);
            // The loop runs while the interval is wider than its lower bound. While proga is 0 the
            // ratio is infinite, and a Lunghezza of 0 gives 0/0, which is not greater than 1, so 0
            // is returned at once. Example: with Lunghezza=100, if getDist is negative at 50 the
            // interval becomes [50,100], whose width 50 is not above 50, so the result is 75.
            while (Math.Abs(progb - proga) / proga > 1)
            {
                if (i > 1000) return -100;
                prog = (proga + progb) / 2;
                p = this.getPointByProg(prog, false);
                if (geometry.getDist(pto, p, false) >= 0) progb = prog; else proga = prog;
                i++;
            }
            return (proga + progb) / 2;
        }

        /// <summary>
        /// Row 1 gives a label in full words and row -1 an abbreviated one (R, C, CL), while any
        /// other row returns an empty string. Values have two decimals, and unlike the tooltip the
        /// clothoid label omits A.
        /// </summary>
        public string getInfo(int row)
        {
            string s = "";
            if (row == 1)
            {
                if (this.Tipo.ToLower().Equals(_ListofElementiTracciato[0].ToLower()))
                {
                    s += "Rettifilo L=" + ExtConvert.ToString(this.Lunghezza, 2);
                }
                else if (this.Tipo.ToLower().Equals(_ListofElementiTracciato[1].ToLower()))
                {
                    s += "Curva R=" + ExtConvert.ToString(this.Raggio, 2) + " L=" + ExtConvert.ToString(this.Lunghezza, 2);
                }
                else if (this.Tipo.ToLower().Equals(_ListofElementiTracciato[2].ToLower()))
                {
                    s += "Clotoide R=" + ExtConvert.ToString(this.Raggio, 2) + " L=" + ExtConvert.ToString(this.Lunghezza, 2);
                }
            }
            else if (row == -1)
            {
                if (this.Tipo.ToLower().Equals(_ListofElementiTracciato[0].ToLower()))
                {
                    s += "R L=" + ExtConvert.ToString(this.Lunghezza, 2);
                }
                else if (this.Tipo.ToLower().Equals(_ListofElementiTracciato[1].ToLower()))
                {
                    s += "C R=" + ExtConvert.ToString(this.Raggio, 2) + " L=" + ExtConvert.ToString(this.Lunghezza, 2);
                }
                else if (this.Tipo.ToLower().Equals(_ListofElementiTracciato[2].ToLower()))
                {
                    s += "CL R=" + ExtConvert.ToString(this.Raggio, 2) + " L=" + ExtConvert.ToString(this.Lunghezza, 2);
                }
            }
            return s;
        }

        /// <summary>
        /// Resolves the parent by link name among objects of the type given by getElementoType; the
        /// cast expects a csiEMTrasporto.
        /// </summary>
        public csiEMTrasporto getElemento()
        {
            return (csiEMTrasporto)component.getElementoByLinkName(new int[] { csiElementoTracciato.getElementoType(component) }, Elemento);
        }

        /// <summary>
        /// Queries elements of this type with the same Elemento and a lower Pos, sorted by Pos, and
        /// takes the last one, which is the nearest predecessor, or null when there is none. Single
        /// quotes in the link name are doubled so they do not end the quoted literal in the filter.
        /// </summary>
        public csiElementoTracciato getPrevious()
        {
            csiObject[] obj = component.getObjectsFS(csiType(), "Elemento='" + (this.Elemento ?? "").Replace("'", "''") + "' AND Pos<" + this.Pos.ToString(), "Pos");
            if (obj != null && obj.Length > 0)
                return (csiElementoTracciato)obj[obj.Length - 1];
            else
                return null;
        }

        /// <summary>
        /// Uses the same filter with a higher Pos; the first result in Pos order is the immediate
        /// successor, or null.
        /// </summary>
        public csiElementoTracciato getNext()
        {
            csiObject[] obj = component.getObjectsFS(csiType(), "Elemento='" + (this.Elemento ?? "").Replace("'", "''") + "' AND Pos>" + this.Pos.ToString(), "Pos");
            if (obj != null && obj.Length > 0)
                return (csiElementoTracciato)obj[0];
            else
                return null;
        }

        /// <summary>
        /// Converts an absolute chainage into a plan point. The offset l is prog minus ProgIni
        /// rounded to two decimals, and a chainage before the start returns null. Offsets beyond
        /// Lunghezza are not limited, b3D is not read and z is always 0. An unknown type returns
        /// null.
        /// </summary>
        public point3D getPointByProg(double prog, bool b3D)
        {
            double l = prog - Math.Round(this.ProgIni, 2);
            if (l < 0)
            {
                return null;
            }
            csiEMTrasporto et = this.getElemento();
            if (this.Tipo.Equals("rettifilo"))
            {
                // The direction of T1 to T2 in radians; the point lies at distance l along it from
                // T1.
                double teta = geometry.calcAngle(this.xT1, this.yT1, this.xT2, this.yT2);
                return new point3D(this.xT1 + l * Math.Cos(teta), this.yT1 + l * Math.Sin(teta), 0);
            }
            else if (this.Tipo.Equals("curva circolare"))
            {
                // Arc length over radius gives the swept angle, e.g. l=50 on R=100 sweeps 0.5 rad.
                double teta = l / this.Raggio;
                double x1, y1, teta1, teta2;
                cerchio cr1 = new cerchio(this.xC, this.yC, this.Raggio);
                teta1 = cr1.getAngle(new point2D(xT1, yT1));
                teta2 = cr1.getAngle(new point2D(xT2, yT2));
                // Angles above π are moved down by 2π so both ends are compared in a range around
                // 0, e.g. T1 at 5.9 rad and T2 at 0.3 rad become about −0.38 and 0.3, so the walk
                // goes counterclockwise.
                if (teta1 > Math.PI) teta1 = teta1 - 2 * Math.PI;
                if (teta2 > Math.PI) teta2 = teta2 - 2 * Math.PI;

                // When the end angle is larger the point advances counterclockwise from T1,
                // otherwise clockwise; x1 and y1 are relative to the centre.
                if (teta2 > teta1)
                {
                    x1 = this.Raggio * Math.Cos(teta1 + teta);
                    y1 = this.Raggio * Math.Sin(teta1 + teta);
                }
                else
                {
                    x1 = this.Raggio * Math.Cos(teta1 - teta);
                    y1 = this.Raggio * Math.Sin(teta1 - teta);
                }
                point2D pt1 = new point2D(x1, y1);
                // A frame at the centre with no rotation or mirroring turns the centre-relative
                // point into plan coordinates.
                SistemaRiferimento2D srt1 = new SistemaRiferimento2D(this.xC, this.yC, 0, false, false);
                srt1.Local2Global(pt1);
                return new point3D(pt1.x, pt1.y, 0);
            }
            else if (this.Tipo.Equals("clotoide"))
            {
                double S = l;
                Clotoide clt = new Clotoide(this.A, this.Raggio);
                int N = 10;
                clt.calc(N);
                double alfa = clt.getL();
                double tau = clt.getTau();
                double dtau = tau / N;
                // Tangent angle of a clothoid at arc length S, τ = S²/(2A²); e.g. A=100 and S=50
                // give 0.125 rad. calc then yields the local point for that angle, mirrored
                // according to InvertY.
                double tauc = (Math.Pow(S, 2) / (2 * Math.Pow(this.A, 2)));
                clt.calc(tauc, N, this.InvertY);
                point2D p = new point2D(clt.P.x, clt.P.y);

                // alfaC is treated as degrees and moved into 0..360 before building the frame at
                // T1, which also applies the InvertX and InvertY mirroring.
                double a = this.alfaC;
                if (a < 0) a += 360;
                SistemaRiferimento2D srt = new SistemaRiferimento2D(this.xT1, this.yT1, a, this.InvertX, this.InvertY);
                srt.Local2Global(p);

                return new point3D(p.x, p.y, 0);
            }
            return null;
        }

        /// <summary>
        /// Recomputes the stored length from the geometry. For a straight it is the T1–T2 distance,
        /// and for a circular curve R times alfaC converted from degrees, e.g. R=200 and alfaC=30
        /// give about 104.72. A clothoid keeps its stored length.
        /// </summary>
        public void updateLunghezza()
        {
            if (this.Tipo.Equals("rettifilo"))
            {
                this.setVar("Lunghezza", geometry.calcDist(this.xT1, this.yT1, this.xT2, this.yT2));
            }
            else if (this.Tipo.Equals("curva circolare"))
            {
                double alfa = this.alfaC * Math.PI / 180;
                this.setVar("Lunghezza", this.Raggio * alfa);
            }
        }

        /// <summary>
        /// Before removal, clears the type-484 objects whose Link points to this element, the same
        /// objects that draw renders with it.
        /// </summary>
        public override int onRemoving()
        {
            component.clearData(484, "Link", this.getLink());
            return 0;
        }

        /// <summary>
        /// Appends a "Calcolo clotoide" command to the base set, creating the dictionary if the
        /// base returns null. The title is the dictionary key that ExecuteAction looks up, and cmd
        /// is numbered after the existing entries.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (Equals(commands, null)) commands = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = commands.Count + 1;
            ac.bRefreshView = false;
            ac.bDataEditView = true;
            ac.icon = 1055;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Calcolo clotoide";
            commands.Add(ac.title, ac);
            return commands;
        }

        /// <summary>
        /// For the clothoid command, copies A and the radius into calculator object 3296 with ID 1
        /// and switches to that object with command 6. It returns true even if the calculator is
        /// not found, and other actions go to the base class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            if (component.getCommandKey(getCommands(), action).Equals("Calcolo clotoide"))
            {
                csiCalcClotoide cc = (csiCalcClotoide)component.getObject(3296, 1);
                if (cc != null)
                {
                    cc.A = this.A;
                    cc.R = this.Raggio;
                    csiActionCommand acmd = new csiActionCommand(component, this);
                    acmd.cmd = 6;
                    acmd.ot_type = cc.csiType();
                    component.switchCommand(acmd);
                }
                return true;
            }
            else
            {
                return base.ExecuteAction(sender, action, param1, param2, param3);
            }
        }

        /// <summary>
        /// For list command 1 in mode 0, sets the columns shown in the list; other commands are
        /// returned unchanged.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1 && ac.mode == 0)
            {
                ac.columns = "Elemento;Tipo;ProgIni;Lunghezza;Raggio;A;xC;yC;alfaC;xT1;yT1;xT2;yT2";
            }
            return ac;
        }

        /// <summary>
        /// Offers the type entries as a closed drop-down for the Tipo property; for any other
        /// property no standard values are returned.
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
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                {
                    return new StandardValuesCollection(_ListofElementiTracciato);
                }
                return null;
            }
        }

        /// <summary>
        /// Factory in which order matters: the data row must exist before setDefault and setVar
        /// write to it, and Elemento must be set before getPrevious because its query filters on
        /// it. With no beforeOfObj the element goes at the end of its parent's list; otherwise its
        /// placement is left to insertNewObjectBefore.
        /// </summary>
        public static csiElementoTracciato add(csiComponent component, string Elemento, string Tipo, double ProgIni, double Lunghezza, double Raggio, csiObject beforeOfObj)
        {
            csiElementoTracciato et = new csiElementoTracciato(component);
            et.createDataRow();
            et.setDefault();
            et.Elemento = Elemento;
            et.Tipo = Tipo;
            et.setVar("ProgIni", ProgIni);
            et.setVar("Lunghezza", Lunghezza);
            et.Raggio = Raggio;
            if (Equals(beforeOfObj, null))
            {
                // The temporary Pos of 100000 makes getPrevious return the element with the
                // highest Pos below it. The new element then gets that Pos plus 5 (e.g. 15 after
                // 10), or 1 when the parent has no elements yet. Elements already at or above
                // 100000 are not seen.
                et.setVar("Pos", 100000);
                csiElementoTracciato etprec = et.getPrevious();
                if (!Equals(etprec, null))
                {
                    et.setVar("Pos", etprec.Pos + 5);
                }
                else
                {
                    et.setVar("Pos", 1);
                }

                component.addNewObject(et);
            }
            else
            {
                component.insertNewObjectBefore(et, beforeOfObj);
            }
            return et;
        }

        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Elemento principale a cui si riferisce l'elemento tracciato")]
        [Category(catGenerale)]
        public string Elemento
        {
            // Link name of the parent element; getElemento, getPrevious and getNext all depend on
            // it.
            get { return this.getVarS("Elemento"); }
            set { this.setVar("Elemento", value); }
        }

        /// <summary>
        /// Entry order in _ListofElementiTracciato matters: getTooltip, getInfo and this getter's
        /// default use positions 0, 1 and 2, while other methods compare against the literal
        /// strings, so the entries must keep these values.
        /// </summary>
        [DisplayName("Tipo di elemento")]
        [Description("Tipo di elemento del tracciato")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            get
            {
                // Reads the stored type, passing the first list entry, "rettifilo", as the default
                // to getCheckString.
                return this.getCheckString("Tipo", _ListofElementiTracciato[0]);
            }
            set { this.setVar("Tipo", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Progressiva iniziale")]
        [Description("Progressiva iniziale dell'elemento rettifilo o curva")]
        [Category(catProgetto)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ProgIni
        {
            // Start chainage, read-only here; add writes it through setVar.
            get
            {
                return this.getVarD("ProgIni");
            }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza dell'elemento rettifilo o curva")]
        [Category(catProgetto)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lunghezza
        {
            // Read-only here; written by add and updateLunghezza.
            get
            {
                return this.getVarD("Lunghezza");
            }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Raggio di curvatura")]
        [Description("Raggio di curvatura dell'elemento curva")]
        [Category(catProgetto)]
        public double Raggio
        {
            get
            {
                return this.getVarD("Raggio");
            }
            set { this.setVar("Raggio", value); }
        }

        [DisplayName("Parametro A")]
        [Description("Parametro A della clotoide")]
        [Category(catProgetto)]
        public double A
        {
            get
            {
                return this.getVarD("A");
            }
            set { this.setVar("A", value); }
        }

        /// <summary>
        /// Centre of the arc; getX and getY also use it as the plan anchor of a clothoid.
        /// </summary>
        [Category(catProgetto)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double xC
        {
            get { return this.getVarD("xC"); }
        }

        [Category(catProgetto)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double yC
        {
            get { return this.getVarD("yC"); }
        }

        /// <summary>
        /// Angle in degrees: the arc's sweep in updateLunghezza and the rotation of the clothoid
        /// frame.
        /// </summary>
        [Category(catProgetto)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double alfaC
        {
            get { return this.getVarD("alfaC"); }
        }

        /// <summary>
        /// T1 is the start: origin of a straight and of the clothoid frame, and one end of the arc.
        /// </summary>
        [Category(catProgetto)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double xT1
        {
            get { return this.getVarD("xT1"); }
        }

        [Category(catProgetto)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double yT1
        {
            get { return this.getVarD("yT1"); }
        }

        /// <summary>
        /// T2 is the other end of a straight or arc; clothoid geometry does not use it.
        /// </summary>
        [Category(catProgetto)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double xT2
        {
            get { return this.getVarD("xT2"); }
        }

        [Category(catProgetto)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double yT2
        {
            get { return this.getVarD("yT2"); }
        }

        [Category(catProgetto)]
        [Browsable(false)]
        public int Rettifilo
        {
            get { return this.getVarI("Rettifilo"); }
        }

        /// <summary>
        /// Mirrors the clothoid frame on X in getPointByProg; draw builds its frame without
        /// mirroring.
        /// </summary>
        [Category(catProgetto)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool InvertX
        {
            get { return this.getVarB("InvertX"); }
            set { this.setVar("InvertX", value); }
        }

        /// <summary>
        /// Mirrors the frame in getPointByProg and is also passed to the clothoid calculation in
        /// both getPointByProg and draw.
        /// </summary>
        [Category(catProgetto)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool InvertY
        {
            get { return this.getVarB("InvertY"); }
            set { this.setVar("InvertY", value); }
        }

        /// <summary>
        /// Draws on its own layer, restoring the previous layer at the end. Plan mode plots the
        /// element's geometry and then its linked type-484 objects. Profile mode plots a polyline
        /// over chainage.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            csiObject obj = component.getDrawObject(mode.view);
            IEdsCADView cadView = mode.cadView();
            csiEMTrasporto et = this.getElemento();
            // The parent's coordinates are loaded for this draw mode before any geometry is
            // plotted.
            if (et != null) et.loadCoords(mode.drawmode); //Carico le coordinate
            string lyname = getLayerName(mode);
            mode.view.addLayer(lyname, csiColor.foreground, 0, true);
            string lastlayer = mode.view.changeLayer(lyname);
            if (mode.drawmode == 0)
            {
                if (Tipo.ToLower().Equals("rettifilo"))
                {
                    // "Planimetria" views draw a wide blue band along T1–T2 plus a thin dash-dot
                    // green line. Pen width and style are reset afterwards so later drawing is
                    // unaffected, and other views get a single green line.
                    if (mode.viewmodeName.Equals("Planimetria"))
                    {
                        cadView.setPenWidth(20);
                        cadView.setLink(this.csiType(), this.ID);
                        cadView.setTooltip(this.getTooltip(mode));
                        cadView.multiline3DStart(csiColor.blue, "", 2);
                        cadView.multiline3DAdd(this.xT1, this.yT1, 0);
                        cadView.multiline3DAdd(this.xT2, this.yT2, 0);
                        cadView.multiline3DEnd(false);
                        cadView.setPenWidth(0);
                        cadView.setPenStyle(PenStyle.dashdot);
                        cadView.setLink(this.csiType(), this.ID);
                        cadView.setTooltip(this.getTooltip(mode));
                        cadView.polyline3DStart(csiColor.green, "", 2);
                        cadView.polyline3DAdd(this.xT1, this.yT1, 0);
                        cadView.polyline3DAdd(this.xT2, this.yT2, 0);
                        cadView.polyline3DEnd(false);
                        cadView.setPenStyle(PenStyle.solid);
                    }
                    else
                    {
                        cadView.setColor(csiColor.green);
                        cadView.setLink(this.csiType(), this.ID);
                        cadView.setTooltip(this.getTooltip(mode));
                        cadView.addLine(this.xT1, this.yT1, this.xT2, this.yT2);
                        cadView.setColor(csiColor.foreground);
                    }
                }
                else if (Tipo.ToLower().Equals("curva circolare"))
                {
                    double r1 = Raggio;

                    cerchio cr = new cerchio(this.xC, this.yC, r1);
                    double teta1 = cr.getAngle(new point2D(this.xT1, this.yT1));
                    double teta2 = cr.getAngle(new point2D(this.xT2, this.yT2));

                    // Sorting the angles and, when the span exceeds π, replacing the start by the
                    // larger angle minus 2π makes the arc take the short way across angle 0, e.g.
                    // 0.2 and 6.0 become about −0.28 to 0.2.
                    double tetai = Math.Min(teta1, teta2);
                    double tetaf = Math.Max(teta1, teta2);
                    double tetaj = this.alfaC * Math.PI / 180;
                    if (tetaf - tetai > Math.PI)
                    {
                        double temp = tetai;
                        tetai = -(2 * Math.PI - tetaf);
                        tetaf = temp;
                    }
                    // Ten segments, hence eleven points, with the same sampling for every polyline
                    // of the arc.
                    int n = 10;
                    double dteta = (tetaf - tetai) / n;

                    if (mode.viewmodeName.Equals("Planimetria"))
                    {
                        cadView.setPenWidth(20);
                        cadView.setLink(this.csiType(), this.ID);
                        cadView.setTooltip(this.getTooltip(mode));
                        cadView.multiline3DStart(csiColor.blue, "", n + 1);
                        for (int i = 1; i <= n + 1; i++)
                        {
                            double teta = tetai + (i - 1) * dteta;
                            double x = this.xC + r1 * Math.Cos(teta);
                            double y = this.yC + r1 * Math.Sin(teta);
                            cadView.multiline3DAdd(x, y, 0);
                        }
                        cadView.multiline3DEnd(false);
                        cadView.setPenWidth(0);
                        cadView.setPenStyle(PenStyle.dashdot);
                        cadView.setLink(this.csiType(), this.ID);
                        cadView.setTooltip(this.getTooltip(mode));
                        cadView.polyline3DStart(csiColor.green, "", n + 1);
                        for (int i = 1; i <= n + 1; i++)
                        {
                            double teta = tetai + (i - 1) * dteta;
                            double x = this.xC + r1 * Math.Cos(teta);
                            double y = this.yC + r1 * Math.Sin(teta);
                            cadView.polyline3DAdd(x, y, 0);
                        }
                        cadView.polyline3DEnd(false);
                        cadView.setPenStyle(PenStyle.solid);
                    }
                    else
                    {
                        cadView.setColor(csiColor.blue);
                        cadView.setLink(this.csiType(), this.ID);
                        cadView.setTooltip(this.getTooltip(mode));
                        cadView.polyline3DStart(csiColor.blue, "", n + 1);
                        for (int i = 1; i <= n + 1; i++)
                        {
                            double teta = tetai + (i - 1) * dteta;
                            double x = this.xC + r1 * Math.Cos(teta);
                            double y = this.yC + r1 * Math.Sin(teta);
                            cadView.polyline3DAdd(x, y, 0);
                        }
                        cadView.polyline3DEnd(false);
                        cadView.setColor(csiColor.foreground);
                    }
                }
                else if (Tipo.ToLower().Equals("clotoide"))
                {
                    // The clothoid is sampled in ten equal steps of its total tangent angle from
                    // 0, and each step's local point is moved into the frame at T1 rotated by
                    // alfaC.
                    Clotoide klt = new Clotoide(this.A, this.Raggio);

                    int n = 10;
                    klt.calc(n);

                    cadView.setColor(csiColor.red);
                    SistemaRiferimento2D svp = new SistemaRiferimento2D(this.xT1, this.yT1, this.alfaC, false, false);
                    double alfa = klt.getL();
                    double tau = klt.getTau();
                    double dtau = tau / n;
                    point2D A = new point2D(0, 0);
                    point2D P = new point2D(0, 0);
                    svp.Local2Global(A);
                    cadView.setLink(this.csiType(), this.ID);
                    cadView.setTooltip(this.getTooltip(mode));
                    if (mode.viewmodeName.Equals("Planimetria"))
                    {
                        cadView.setPenWidth(20);
                        cadView.multiline3DStart(csiColor.red, "", n + 1);
                        for (int i = 1; i <= n + 1; i++)
                        {
                            double t = (i - 1) * dtau;
                            klt.calc(t, n, this.InvertY);
                            P.set(klt.P);
                            svp.Local2Global(P);
                            cadView.multiline3DAdd(P.x, P.y, 0);
                            A.set(P);
                        }
                        cadView.multiline3DEnd(false);
                        cadView.setPenWidth(0);
                    }
                    else
                    {
                        cadView.polylineStart(csiColor.red, "", n + 1);
                        for (int i = 1; i <= n + 1; i++)
                        {
                            double t = (i - 1) * dtau;
                            klt.calc(t, n, this.InvertY);
                            P.set(klt.P);
                            svp.Local2Global(P);
                            cadView.polylineAdd(P.x, P.y);
                            A.set(P);
                        }
                        cadView.polylineEnd(false);
                    }
                    cadView.setColor(csiColor.foreground);
                }
                // Linked type-484 objects are drawn after the element itself.
                csiObject[] cto = component.getObjects(484, "Link", this.getLink());
                if (cto != null)
                {
                    foreach (csiObject sTrt in cto)
                    {
                        sTrt.draw(mode);
                    }
                }
            }
            else if (mode.drawmode == 2)
            {
                // In the profile, ri supplies the origin and scales for the parent in this view,
                // and each point is plotted at x = ri.x + chainage·ri.sc, y = ri.y + z·ri.sc2.
                csiRifInfo ri = obj.getChildRif(et);
                csiProfilo.ViewOption vo = (csiProfilo.ViewOption)mode.viewObjectOptions;

                double prog, z;
                point3D g = null;
                List<point3D> ipts = new List<point3D>();
                prog = ProgIni;
                csiObject[] sts = component.getObjects(484, "Link", this.getLink());
                if (sts != null && sts.Length > 0)
                {
                    // If the first linked object lies after the start chainage, the section found
                    // at ProgIni is added first so the line begins at the element's start.
                    if (Math.Round((sts[0] as csiSezioneTracciato).Progressiva, 2) > Math.Round(ProgIni, 2))
                    {
                        csiSezioneTracciato st0 = csiSezioneTracciato.find(component, this.getElemento().getLink(), ProgIni);
                        if (st0 != null)
                        {
                            g = getPointByProg(st0.Progressiva, true);
                            getRif(g.x, g.y);
                            z = g.z;
                            ipts.Add(new point3D(ri.x + st0.Progressiva * ri.sc, ri.y + z * ri.sc2));
                        }
                    }
                    for (int i = 1; i <= sts.Length; i++)
                    {
                        csiSezioneTracciato st = (csiSezioneTracciato)sts[i - 1];
                        g = getPointByProg(st.Progressiva, true);
                        getRif(g.x, g.y);
                        z = g.z;
                        ipts.Add(new point3D(ri.x + st.Progressiva * ri.sc, ri.y + z * ri.sc2));
                    }
                }
                else
                {
                    // Without linked objects, five equal steps give six points from ProgIni to
                    // ProgIni+Lunghezza, e.g. a start of 200 and a length of 100 give 200, 220, …,
                    // 300.
                    int np = 5;
                    double dp = Lunghezza / np;
                    for (int i = 1; i <= np; i++)
                    {
                        g = getPointByProg(prog, true);
                        getRif(g.x, g.y);
                        z = g.z;
                        ipts.Add(new point3D(ri.x + prog * ri.sc, ri.y + z * ri.sc2));
                        prog += dp;
                    }
                    g = getPointByProg(prog, true);
                    getRif(g.x, g.y);
                    z = g.z;
                    ipts.Add(new point3D(ri.x + prog * ri.sc, ri.y + z * ri.sc2));
                }

                // The line is drawn only when the view options enable it, using their colour and
                // pen style; both are restored afterwards.
                if (vo.bFondoProgetto)
                {
                    csiColor c = cadView.getColor();
                    cadView.setTooltip(this.getTooltip(mode));
                    cadView.setLink(this.csiType(), this.ID);
                    if (!Equals(vo, null))
                    {
                        cadView.setColor(vo.colFP);
                        cadView.setPenStyle(vo.psFP);
                    }
                    cadView.polyline3DStart(csiColor.foreground, "VUOTO", ipts.Count);
                    foreach (point3D ipt in ipts)
                    {
                        cadView.polyline3DAdd(ipt.x, ipt.y, ipt.z);
                    }
                    cadView.polyline3DEnd(false);
                    cadView.setColor(c);
                    cadView.setPenStyle(PenStyle.solid);
                }

            }
            // Restores the layer that was active before drawing.
            mode.view.changeLayer(lastlayer);
        }

        /// <summary>
        /// Tabella elementi di tracciato
        /// </summary>
        public static string[] _ListofElementiTracciato = new string[] { "rettifilo", "curva circolare", "clotoide" };
    }
}
