using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using edsLibrary.Extensions;

namespace selbeZa
{
    /// <summary>
    /// Every shape edit (updateLen0, updateVertici, setLen0) rewrites the whole pair string, so the
    /// stored string is the only source of the bar's geometry between draws.
    /// </summary>
    public class csiFerroCA : csiElement
    {
        /// <summary>
        /// Shared by every bar. objStringConverter offers these values as the Tipo dropdown, and
        /// the first entry is the default Tipo returned when nothing valid is stored. Replace the
        /// list through setTipoFerri.
        /// </summary>
        public static string[] _ListofTipo = new string[] {
            "diritto orizzontale"
        };
        /// <summary>
        /// While this stays null or empty, Posizione returns the raw stored value unchecked, and
        /// the converter receives a null list.
        /// </summary>
        public static string[] _ListofPosizioni = null;
        public static string _DefaultLink = "";
        public static string _RadixName = "Pos";
        /// <summary>
        /// Text height, used both as the size of drawn text and as the per-character width when
        /// centring segment labels in drawFerro.
        /// </summary>
        public static double _hCar = 7.5;
        /// <summary>
        /// Multiplied by Diametro/10 whenever the diameter buttons change the bar: a diameter of 16
        /// gives Lanc = 15*16/10 = 24.
        /// </summary>
        public static double _dAnc = 15;      //  lunghezza ancoraggio per diametro ferro di 10mm
        /// <summary>
        /// Static, so one value serves all bars. drawFerro overwrites it on every call, and draw in
        /// mode 2 reuses whichever origin was set last.
        /// </summary>
        public static point3D _orgDistinta = null;
        /// <summary>
        /// Index of the segment getShape3D extrudes, from coords[curPoint] to coords[curPoint+1].
        /// draw sets it before each call, so it must stay below coords.Length-1.
        /// </summary>
        public int curPoint;

        /// <summary>
        /// Turns the Tipo and Posizione text properties into closed dropdowns. Exclusive standard
        /// values mean a property grid accepts only list entries, not free text.
        /// </summary>
        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// The list is chosen by the name of the property being edited. Any other property gets
            /// null, meaning no standard values.
            /// </summary>
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if(context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipo);
                if(context.PropertyDescriptor.Name.Equals("Posizione"))
                    return new TypeConverter.StandardValuesCollection(_ListofPosizioni);
                return null;
            }
        }

        public csiFerroCA(csiComponent component)
            : base(component, 0)
        {
        }
        public csiFerroCA(csiComponent component, int index) : base(component, index) { }
        public csiFerroCA(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }
        /// <summary>
        /// Called from the three-argument constructor only when bInit is true. The other
        /// constructors leave initialisation to the caller.
        /// </summary>
        public override void init()
        {
            base.init();
        }
        /// <summary>
        /// Order matters. The base defaults are applied first, then the component's template object
        /// for this type is copied over them. Zero quantity and diameter are then replaced by 1 and
        /// 16, a fresh name with the "Pos" radix is taken, and Link is reset to _DefaultLink. An
        /// empty name from getNextName keeps the copied one.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            this.copyFrom(this.component.getObject(this.csiType()));
            if(this.Qta==0) this.Qta = 1;
            if (this.Diametro == 0) this.Diametro = 16;
            string name = this.component.getNextName(this.csiType(), _RadixName);
            if(!name.Equals("")) this.Nome = name;
            this.Link = _DefaultLink;
        }
        public override string objectName()
        {
            return "FerroCA";
        }
        public override string objectListName()
        {
            return "Ferri";
        }
        public override int csiType()
        {
            return 119; // cs_i2_FerroCA;
        }
        public override int getIcon(int mode)
        {
            return 1042;
        }
        /// <summary>
        /// Casts its argument to csiFerroCA, so passing any other csiObject type throws
        /// InvalidCastException. Len0, Lanc and the anchorage strings are not among the fields
        /// copied here.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiFerroCA k = (csiFerroCA)csiObj;
            this.Tipo = k.Tipo;
            this.Link = k.Link;
            this.Posizione = k.Posizione;
            this.Diametro = k.Diametro;
            this.Qta = k.Qta;
        }
        /// <summary>
        /// Keeps only the part after the first '.', so a name "A.Pos3" with Qta 2 and Diametro 16
        /// gives "Ferro Pos3(2f16)" followed by a second line with the length to two decimals in
        /// cm.
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string nome = Nome;
            int ind = nome.IndexOf('.');
            if (ind >= 0) nome = nome.Substring(ind + 1);
            return "Ferro " + nome + "(" + Qta.ToString() + "f" + Diametro.ToString() + ")"
            + "\r\nL=" + getLunghezza(mode.drawmode).ToString("0.##") + " cm";
        }
        /// <summary>
        /// Hides the placement coordinates and offsets from the property grid, because draw derives
        /// the position from the owner object named by Link.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> hidden = new List<string>(base.getHideProperties());
            hidden.AddRange(new string[] {
                "X", "Y", "Z", "Xo", "Yo"
                , "rotZ"
            });
            return hidden.ToArray();

        }
        /// <summary>
        /// Replaces the shared list for all bars at once. Passing null or an empty array makes
        /// Posizione stop validating.
        /// </summary>
        public static void setPosizioni(string[] _list)
        {
            _ListofPosizioni = _list;
        }
        public static void setTipoFerri(string[] _list)
        {
            _ListofTipo = _list;
        }
        /// <summary>
        /// The bar gets its data row before setDefault runs, because setDefault writes variables.
        /// It is added to the component only after every field is filled. Only an empty Nome
        /// produces a name from radixName. Otherwise the name setDefault built with _RadixName
        /// stays. sagoma is stored directly as the Len0 pair string.
        /// </summary>
        public static csiFerroCA add(csiComponent component, string link, string Nome, string Posizione, string Tipo, int Qta, int diametro, string sagoma, string radixName)
        {
            csiFerroCA newFerro = new csiFerroCA(component);
            newFerro.createDataRow();
            newFerro.setDefault();
            newFerro.Link = link;
            if (Nome.Equals(""))
            {
                newFerro.Nome = component.getNextName(newFerro.csiType(), radixName);
            }
            newFerro.Posizione = Posizione;
            newFerro.Tipo = Tipo;
            newFerro.Qta = Qta;
            newFerro.Diametro = diametro;
            newFerro.Len0 = sagoma;
            component.addNewObject(newFerro);
            return newFerro;
        }

        // Definizioni per COMMANDS e ACTIONS
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For commands 1 and 54 in mode 0, sets the columns a list view shows for bars.
            if (ac.cmd == 1 || ac.cmd == 54)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;Tipo;Posizione;Diametro;Qta";
            }
            return ac;
        }
        /// <summary>
        /// Eight commands are appended after whatever the base returns. Each gets cmd = current
        /// count + 1, so numbers continue after the base ones. The titles double as dictionary
        /// keys, so a title already present would make Add throw. ExecuteAction finds these
        /// commands again by substring of the title, so a title change must be matched there.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dict = base.getCommands();
            if (Equals(dict, null)) dict = new Dictionary<string, csiActionCommand>();
            csiActionCommand newAction;

            // Aumenta/diminuisci diametro al click
            newAction = new csiActionCommand(this.component, this);
            newAction.bSend2obj = true;
            newAction.cmd = dict.Count + 1;
            newAction.bRefreshView = false; newAction.bCADView = true; newAction.bDataEditView = true; newAction.bDataListView = true;
            newAction.icon = 1073; newAction.ot_type = this.csiType(); newAction.objID = this.ID;
            newAction.title = "Aumenta diametro";
            dict.Add(newAction.title, newAction);

            newAction = new csiActionCommand(this.component, this);
            newAction.bSend2obj = true;
            newAction.cmd = dict.Count + 1;
            newAction.bRefreshView = false; newAction.bCADView = true; newAction.bDataEditView = true; newAction.bDataListView = true;
            newAction.icon = 1072; newAction.ot_type = this.csiType(); newAction.objID = this.ID;
            newAction.title = "Diminuisci diametro";
            dict.Add(newAction.title, newAction);

            newAction = new csiActionCommand(this.component, this);
            newAction.bSend2obj = true;
            newAction.cmd = dict.Count + 1;
            newAction.bRefreshView = false; newAction.bCADView = true;
            newAction.icon = 169; newAction.ot_type = this.csiType(); newAction.objID = this.ID;
            newAction.title = "Sposta su";
            dict.Add(newAction.title, newAction);

            newAction = new csiActionCommand(this.component, this);
            newAction.bSend2obj = true;
            newAction.cmd = dict.Count + 1;
            newAction.bRefreshView = false; newAction.bCADView = true;
            newAction.icon = 170; newAction.ot_type = this.csiType(); newAction.objID = this.ID;
            newAction.title = "Sposta giù";
            dict.Add(newAction.title, newAction);

            newAction = new csiActionCommand(this.component, this);
            newAction.bSend2obj = true;
            newAction.cmd = dict.Count + 1;
            newAction.bRefreshView = false; newAction.bCADView = true;
            newAction.icon = 138; newAction.ot_type = this.csiType(); newAction.objID = this.ID;
            newAction.title = "Sposta a destra";
            dict.Add(newAction.title, newAction);

            newAction = new csiActionCommand(this.component, this);
            newAction.bSend2obj = true;
            newAction.cmd = dict.Count + 1;
            newAction.bRefreshView = false; newAction.bCADView = true;
            newAction.icon = 137; newAction.ot_type = this.csiType(); newAction.objID = this.ID;
            newAction.title = "Sposta a sinistra";
            dict.Add(newAction.title, newAction);

            newAction = new csiActionCommand(this.component, this);
            newAction.bSend2obj = true;
            newAction.cmd = dict.Count + 1;
            newAction.bRefreshView = false; newAction.bCADView = true;
            newAction.icon = 1092; newAction.ot_type = this.csiType(); newAction.objID = this.ID;
            newAction.title = "Aumenta lunghezza";
            dict.Add(newAction.title, newAction);

            newAction = new csiActionCommand(this.component, this);
            newAction.bSend2obj = true;
            newAction.cmd = dict.Count + 1;
            newAction.bRefreshView = false; newAction.bCADView = true;
            newAction.icon = 1093; newAction.ot_type = this.csiType(); newAction.objID = this.ID;
            newAction.title = "Diminuisci lunghezza";
            dict.Add(newAction.title, newAction);
            return dict;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The base handles its own actions first. The number is then turned back into a title
            // by looking it up in a freshly built command dictionary, so numbering depends on
            // getCommands building the same dictionary each time.
            if (base.ExecuteAction(sender, action, param1, param2, param3)) return true;
            string actionCmdKey = component.getCommandKey(getCommands(), action);
            // Matching uses Contains and the first hit wins, so the order of these tests matters.
            // A new title must not contain a substring tested earlier, such as "su".
            if (actionCmdKey.Contains("Aumenta diametro"))
            {
                // Steps of 2 mm, allowed only from 32 or less, so 32 becomes 34, the largest
                // reachable value. The anchorage length follows the new diameter: 18 gives Lanc =
                // 27.
                if (Diametro <= 32)
                {
                    Diametro += 2;
                    Lanc = _dAnc * Diametro / 10;
                }
                // Sent whether or not the diameter changed, so the owner named by Link is notified
                // of the update.
                csiObjectLink.sendUpdateCmd(this, this.component, this.Link);
                // Redraw only when the request came from a view whose runtime type name is exactly
                // "edsCADView". Other senders get the change without a redraw.
                if (sender.GetType().Name.Equals("edsCADView"))
                    this.redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            if (actionCmdKey.Contains("Diminuisci diametro"))
            {
                // Allowed only from 10 or more, so 10 becomes 8, the smallest reachable value, and
                // Lanc follows (8 gives 12).
                if (Diametro >= 10)
                {
                    Diametro -= 2;
                    Lanc = _dAnc * Diametro / 10;
                }
                if (sender.GetType().Name.Equals("edsCADView"))
                    this.redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            if (actionCmdKey.Contains("su"))
            {
                // Moves the bar 10 units through its offset from the owner's origin, which draw
                // and drawDistinta add before building coordinates.
                this.Yo += 10;
                if (sender.GetType().Name.Equals("edsCADView"))
                    this.redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            if (actionCmdKey.Contains("giù"))
            {
                this.Yo -= 10;
                if (sender.GetType().Name.Equals("edsCADView"))
                    this.redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            if (actionCmdKey.Contains("destra"))
            {
                this.Xo += 10;
                if (sender.GetType().Name.Equals("edsCADView"))
                    this.redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            if (actionCmdKey.Contains("sinistra"))
            {
                this.Xo -= 10;
                if (sender.GetType().Name.Equals("edsCADView"))
                    this.redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            if (actionCmdKey.Contains("Aumenta lunghezza"))
            {
                // Adds 10 to the first Len0 segment, or for a shortening to the first one that
                // stays positive. See updateLen0.
                this.updateLen0(10);
                if (sender.GetType().Name.Equals("edsCADView"))
                    this.redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            if (actionCmdKey.Contains("Diminuisci lunghezza"))
            {
                this.updateLen0(-10);
                if (sender.GetType().Name.Equals("edsCADView"))
                    this.redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }


            // Command 1 opens the owner for editing. Link must look like "type.id", and both parts
            // are converted with Convert.ToInt16. Any other shape is ignored, yet the action still
            // counts as handled.
            if (action == 1)
            {
                // Trovo l'elemento proprietario
                string[] arr = this.Link.Split('.');
                if (arr.Length == 2)
                {
                    csiActionCommand ac = new csiActionCommand(this.component, this);
                    ac.EditObject(Convert.ToInt16(arr[0]), Convert.ToInt16(arr[1]), "", false);
                }
                return true;
            }
            return false;
        }
        //  Solo per elementi lineari
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            // Points are stored relative to this object's reference point. Without Z every z is 0,
            // and each index of X must also exist in Y and Z.
            csiRifInfo r = this.getRif();
            this.coords = new point3D[X.Length];
            if (Equals(Z, null))
            {
                for (int n = 1; n <= X.Length; n++)
                {
                    this.coords[n - 1] = new point3D(X[n - 1] - r.x, Y[n - 1] - r.y, 0);
                }
            }
            else
            {
                for (int n = 1; n <= X.Length; n++)
                {
                    this.coords[n - 1] = new point3D(X[n - 1] - r.x, Y[n - 1] - r.y, Z[n - 1] - r.z);
                }
            }
            this.saveCoords(mode.drawmode, this.coords);
            return true;
        }
        /// <summary>
        /// The two-point form always stores a flat segment with z = 0, whatever Z1 and Z2 are.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double X1, double Y1, double Z1, double X2, double Y2, double Z2)
        {
            csiRifInfo r = this.getRif();
            this.coords = new point3D[2];
            this.coords[0] = new point3D(X1 - r.x, Y1 - r.y, 0);
            this.coords[1] = new point3D(X2 - r.x, Y2 - r.y, 0);
            this.saveCoords(mode.drawmode, this.coords);
            return true;
        }
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            // Nothing is drawn without a tipologia, because its 2D section supplies the width used
            // for the block.
            csiTipologia t = this.getTipologia();
            if (Equals(t, null)) return null;
            string block = "ferroCA.dwg";
            csiShape2D shape = new csiShape2D();
            shape.setTooltip(this.getTooltip(mode));
            shape.setLink(this.csiType(), this.ID);
            shape.color = csiColor.black;
            // Works on copies so the shift below leaves this.coords untouched. Because point3D
            // fields are changed through the foreach variable, point3D is a class and a real copy
            // is needed.
            point3D[] c = new point3D[this.coords.Length];
            for (int n = 1; n <= c.Length; n++)
            {
                c[n - 1] = new point3D(this.coords[n - 1].x, this.coords[n - 1].y, this.coords[n - 1].z);
            }
            // Every point is shifted so the first lands at the origin. Walking in reverse leaves
            // c[0] until last; forward, c[0] would be zeroed first and the rest would not move.
            // For example (10,5),(30,5) becomes (0,0),(20,0).
            foreach (point3D p in c.Reverse())
            {
                p.x -= c[0].x;
                p.y -= c[0].y;

            }
            if (block.Equals("(non assegnato)"))
            {
                shape.setPolyline("SOLIDO", csiColor.black, c, false, t.Forma2D.getDiametro(uSdM_L.cm), "");
            }
            else
            {

                shape.setPolyBlock(this.component.getBlocksPath() + block, c, t.Forma2D.getDiametro(uSdM_L.cm), false);
            }
            // The shape is built around its own first point and placed afterwards at the reference
            // plus the element's X and Y. With a null rif it stays at the origin.
            if (!Equals(rif, null)) shape.translate(rif.x + this.X, rif.y + this.Y);
            return shape;
        }
        public override csiShape3D getShape3D(csiDrawMode drawmode, csiRifInfo rif)
        {
            double sloppe = 0;
            if (Equals(getTipologia(), null)) return null;
            // Cloned so that setting the extrusion length to this segment does not change the
            // shared tipologia.
            csiTipologia t = (csiTipologia)this.getTipologia().clone();
            // Plan angle of the current segment in degrees. For (0,0) to (0,100) the angle is 90
            // and the length 100, so the solid is extruded 100 long and turned 90+90 = 180 about
            // Z. sloppe is 0 here, so angZ is 0 and the X rotation is a plain 90.
            double angXY = Math.Atan2(coords[curPoint + 1].y - coords[curPoint].y, coords[curPoint + 1].x - coords[curPoint].x) * 180 / Math.PI;
            double angZ = Math.Atan(sloppe / 100) * 180 / Math.PI;     //  rotazione lungo l'asse Z
            double length = Math.Sqrt(Math.Pow((coords[curPoint + 1].y - coords[curPoint].y), 2) + Math.Pow((coords[curPoint + 1].x - coords[curPoint].x), 2));
            t.Lunghezza_estrusione = length;
            csiShape3D shape = t.getShape3D(drawmode, null);
            shape.setTooltip(this.getTooltip(drawmode));
            shape.setLink(this.csiType(), this.ID);
            shape.rotateX(90 + angZ);
            shape.rotateZ(90 + angXY);
            return shape;
        }
        /// <summary>
        /// Esegue il disegno del testo ruotandolo presentandolo in orizzontale
        /// </summary>
        public void drawText(csiDrawMode mode, double x, double y, string text, double angle)
        {
            // The rotation is set only for this text and put back to 0 afterwards, so later
            // drawing on the same view is not left rotated.
            if (angle != 0) mode.cadView().setRotation(angle);
            mode.cadView().addText(x, y, text, _hCar);
            if (angle != 0) mode.cadView().setRotation(0);
        }
        /// <summary>
        /// Rende l'elemento con coordinate assolute generando FerroCA_F
        /// </summary>
        /// <param name="pto">Punto di partenza</param>
        public void makeCoordsFerro(point3D pto)
        {
            // Builds the polyline left anchorage, main run, right anchorage. Each anchorage uses
            // at most Lanc in total. Each pair is clipped to what remains, and the walk stops when
            // nothing is left. With Lanc 24 and Ancoraggio1 "15;90;30;180", the points go up 15,
            // then 9 to the left (the second pair clipped from 30), and the walk ends.
            rpoint2D[] self = this.getLen0();
            rpoint2D[] leftAnc = this.getAncoraggio1();
            rpoint2D[] rightAnc = this.getAncoraggio2();
            List<point3D> list = new List<point3D>();
            list.Add(new point3D(pto.x, pto.y, 0));
            if (this.Lanc > 0)
            {
                double L = Lanc;
                for (int n = 1; n <= leftAnc.Length; n++)
                {
                    double ro = L;
                    if (leftAnc[n - 1].ro < ro) ro = leftAnc[n - 1].ro;
                    if (ro > 0) list.Add(new point3D(list[list.Count - 1].x + ro * Math.Cos(leftAnc[n - 1].teta * Math.PI / 180), list[list.Count - 1].y + ro * Math.Sin(leftAnc[n - 1].teta * Math.PI / 180), 0));
                    L -= ro;
                    if (L <= 0) break;
                }
            }
            // The left anchorage was walked outward from pto, so reversing puts its free end first
            // and pto last. The main run then continues from pto.
            list.Reverse();
            // Each Len0 pair is a length plus an angle in degrees, taken from the end of the
            // previous segment. "100;0;50;90" runs 100 along x, then 50 up.
            for (int n = 1; n <= self.Length; n++)
            {
                list.Add(new point3D(list[list.Count - 1].x + self[n - 1].ro * Math.Cos(self[n - 1].teta * Math.PI / 180)
                                    , list[list.Count - 1].y + self[n - 1].ro * Math.Sin(self[n - 1].teta * Math.PI / 180), 0));
            }
            // The right anchorage starts at the end of the main run and uses its own full Lanc
            // budget.
            if (this.Lanc > 0)
            {
                double L = Lanc;
                for (int n = 1; n <= rightAnc.Length; n++)
                {
                    double ro = L;
                    if (rightAnc[n - 1].ro < ro) ro = rightAnc[n - 1].ro;
                    if (ro > 0) list.Add(new point3D(list[list.Count - 1].x + ro * Math.Cos(rightAnc[n - 1].teta * Math.PI / 180), list[list.Count - 1].y + ro * Math.Sin(rightAnc[n - 1].teta * Math.PI / 180), 0));
                    L -= ro;
                    if (L <= 0) break;
                }
            }
            // Stored under draw mode 0.
            this.saveCoords(0, list.ToArray());
        }
        public void drawFerro(csiDrawMode mode, point3D orgDistinta)
        {
            // Overwrites the shared static origin, so draw in mode 2 on any bar later uses this
            // value.
            _orgDistinta = orgDistinta;
            double x0 = 0, y0 = 0;
            if (!Equals(orgDistinta, null))
            {
                x0 = orgDistinta.x;
                y0 = orgDistinta.y;
            }
            // The line itself is always drawn, offset by the origin. Labels are added only when an
            // origin is given.
            mode.cadView().polylineStart(csiColor.black, "VUOTO", this.coords.Length);
            foreach (point3D p in this.coords)
                mode.cadView().polylineAdd(x0 + p.x, y0 + p.y);
            mode.cadView().polylineEnd(false);
            if (!Equals(orgDistinta, null))
            {
                int jref = 0; double dref = 0;
                for (int n = 1; n < this.coords.Length; n++)
                {
                    // traccio i testi
                    double d = geometry.getDist(this.coords[n - 1], this.coords[n], true);
                    // Strict '>' keeps the first of equally long segments as the one that carries
                    // the bar summary.
                    if (d > dref) { jref = n; dref = d; }
                    double ang = geometry.calcAngle(this.coords[n - 1].x, this.coords[n - 1].y, this.coords[n].x, this.coords[n].y) * 180 / Math.PI;
                    string label = d.ToString("#");
                    int lenStr = label.Length;
                    // Moves the label back along the segment by half its character count times the
                    // text height. The count is halved with integer division, so a 3-character
                    // label "125" moves back 1*7.5*cos(angle).
                    double x1 = (this.coords[n].x + this.coords[n - 1].x) / 2 - lenStr / 2 * _hCar * Math.Cos(ang * Math.PI / 180);
                    double y1 = (this.coords[n].y + this.coords[n - 1].y) / 2;
                    // The absolute value keeps text from turning upside down, so a segment at -90
                    // degrees gets its label at +90.
                    ang = Math.Abs(ang);
                    // Segments of 3 or less get no length label.
                    if (d > 3) this.drawText(mode, x0 + x1, y0 + y1, label, ang);
                }
                // Writes quantity, diameter and rounded total length, as in "2f16(350)", 20 units
                // off the midpoint of the longest segment along its direction. The previous text
                // style is restored afterwards.
                if (jref > 0) // scrivo ferro utile e lunghezza
                {
                    double ang = geometry.calcAngle(this.coords[jref - 1].x, this.coords[jref - 1].y, this.coords[jref].x, this.coords[jref].y); //in radianti
                    double angDEG = ang * 180 / Math.PI;
                    double x1 = (this.coords[jref].x + this.coords[jref - 1].x) / 2;
                    double y1 = (this.coords[jref].y + this.coords[jref - 1].y) / 2;
                    string actSymbol = mode.cadView().setTextStyle("Symbol");
                    mode.cadView().setRotation(angDEG);
                    mode.cadView().addText(x0 + x1 + 20 * Math.Cos(ang), y0 + y1 + 20 * Math.Sin(ang), this.Qta.ToString() + "f" + this.Diametro.ToString() + "(" + this.getLunghezza(mode.drawmode).ToString("0") + ")", _hCar);
                    mode.cadView().setRotation(0);
                    mode.cadView().setTextStyle(actSymbol);
                }
            }
        }
        public override void draw(csiDrawMode mode)
        {
            // A disabled bar draws nothing in any mode.
            if (this.Disabilitato) return;
            csiObject rifobj = this.component.getDrawObject(mode.view);
            // Coordinates are loaded from storage only when none are held in memory, so values set
            // through setLocation are reused.
            if (Equals(this.coords, null)) this.coords = this.loadCoords(mode.drawmode);
            if (mode.drawmode == 0)
            {
                csiShape2D shape = this.getShape2D(mode, this.getRif(rifobj));
                if (!Equals(shape, null))
                {
                    shape.draw(mode.cadView());
                }
            }
            else if (mode.drawmode == 1)
            {
                // One solid per segment. curPoint must be set before each getShape3D call, because
                // that method reads it instead of taking a parameter.
                for (int n = 1; n < this.coords.Length; n++)
                {
                    this.curPoint = n - 1;
                    csiShape3D shape = this.getShape3D(mode, this.getRif(rifobj));
                    if (!Equals(shape, null)) { shape.drawSolid(mode.cadView()); }
                }
            }
            else if (mode.drawmode == 2)
            {
                IEdsDrawView shape = (IEdsDrawView)mode.cadView();
                // Mode 2 places the bar from its owner: the owner named by Link gives the origin,
                // and Xo and Yo are added. Only the two straight Tipo values draw, and they share
                // one path. Any other Tipo draws nothing.
                csiObject o = csiObjectLink.getCsiObject(this.component, this.Link);
                shape.setTooltip(this.getTooltip(mode));
                shape.setLink(this.csiType(), this.ID);
                point3D Origine = o.getGlobalCoords(mode, this, new point3D(0, 0, 0));
                if (Equals(Origine, null)) return;//questa istruzione bypassa un andamento anomalo di mode.cadView().getOrigine for each_array
                Origine.x += this.Xo;
                Origine.y += this.Yo;
                if (this.Tipo.Equals("diritto orizzontale"))
                {
                    this.makeCoordsFerro(Origine);
                    this.drawFerro(mode, _orgDistinta);
                }
                else if (this.Tipo.Equals("diritto verticale"))
                {
                    this.makeCoordsFerro(Origine);
                    this.drawFerro(mode, _orgDistinta);
                }
            }
        }
        /// <summary>
        /// Same as mode 2 of draw, but the given origin is used both when asking the owner for
        /// coordinates and when drawing. drawFerro also stores it as the shared static origin.
        /// </summary>
        public void drawDistinta(csiDrawMode mode, point3D orgDistinta)
        {
            if (this.Disabilitato) return;
            csiObject rifobj = this.component.getDrawObject(mode.view);
            if (Equals(this.coords, null)) this.coords = this.loadCoords(mode.drawmode);
            IEdsDrawView shape = (IEdsDrawView)mode.cadView();
            csiObject o = csiObjectLink.getCsiObject(this.component, this.Link);
            shape.setTooltip(this.getTooltip(mode));
            shape.setLink(this.csiType(), this.ID);
            point3D Origine = o.getGlobalCoords(mode, this, orgDistinta);
            if (Equals(Origine, null)) return;//questa istruzione bypassa un andamento anomalo di mode.cadView().getOrigine for each_array
            Origine.x += this.Xo;
            Origine.y += this.Yo;
            if (this.Tipo.Equals("diritto orizzontale"))
            {
                this.makeCoordsFerro(Origine);
                this.drawFerro(mode, orgDistinta);
            }
            else if (this.Tipo.Equals("diritto verticale"))
            {
                this.makeCoordsFerro(Origine);
                this.drawFerro(mode, orgDistinta);
            }
        }
        public double getArea()
        {
            // Diametro is in mm and is divided by 10 to give cm, so the result is in cm². For
            // example Qta 2 and diameter 16 give 2*pi*1.6²/4 ≈ 4.02.
            return Qta * Math.PI * Math.Pow(Diametro / 10d, 2) / 4;
        }
        public int getNumLen()
        {
            // Counts whole pairs. A trailing odd token is ignored, so "100;0;50" counts as 1.
            string[] li = this.Len0.Split(';');
            if (Equals(li, null) || li.Length == 0) return 0;
            return li.Length / 2;
        }
        public rpoint2D[] getLen0()
        {
            string[] li = this.Len0.Split(';');
            if (Equals(li, null) || li.Length == 0) return new rpoint2D[] { new rpoint2D(0, 0) };
            // A single token is read as a straight length at 0 degrees, so "300" gives one
            // 300-long segment along x.
            if (li.Length == 1) return new rpoint2D[] { new rpoint2D(Convert.ToDouble(li[0]), 0) };
            rpoint2D[] coords = new rpoint2D[li.Length / 2];
            for (int n = 1; n <= coords.Length; n++)
            {
                coords[n - 1] = new rpoint2D(0, 0);
                coords[n - 1].ro = Convert.ToDouble(li[(2 * n) - 2]);
                coords[n - 1].teta = Convert.ToDouble(li[(2 * n) - 1]);
            }
            return coords;
        }
        /// <summary>
        /// Lengths and angles are written with format "0", so fractions are rounded away: 12.6 is
        /// stored as "13". A null list stores an empty string.
        /// </summary>
        public void setLen0(rpoint2D[] _list)
        {
            string line = "";
            if (!Equals(_list, null))
                for (int n = 1; n <= _list.Length; n++)
                {
                    line += _list[n - 1].ro.ToString("0") + ";" + _list[n - 1].teta.ToString("0");
                    if (n < _list.Length) line += ";";
                }
            this.Len0 = line;
        }
        public int getNumAncoraggio1()
        {
            string[] li = this.Ancoraggio1.Split(';');
            if (Equals(li, null) || li.Length == 0) return 0;
            return li.Length / 2;
        }
        /// <summary>
        /// Unlike getLen0, a single token yields no segments here. Only complete pairs become
        /// anchorage segments.
        /// </summary>
        public rpoint2D[] getAncoraggio1()
        {
            string[] li = this.Ancoraggio1.Split(';');
            if (Equals(li, null) || li.Length == 0) return new rpoint2D[] { new rpoint2D(0, 0) };
            rpoint2D[] coords = new rpoint2D[li.Length / 2];
            for (int n = 1; n <= coords.Length; n++)
            {
                coords[n - 1] = new rpoint2D(0, 0);
                coords[n - 1].ro = Convert.ToDouble(li[(2 * n) - 2]);
                coords[n - 1].teta = Convert.ToDouble(li[(2 * n) - 1]);
            }
            return coords;
        }
        public int getNumAncoraggio2()
        {
            string[] li = this.Ancoraggio2.Split(';');
            if (Equals(li, null) || li.Length == 0) return 0;
            return li.Length / 2;
        }
        public rpoint2D[] getAncoraggio2()
        {
            string[] li = this.Ancoraggio2.Split(';');
            if (Equals(li, null) || li.Length == 0) return new rpoint2D[] { new rpoint2D(0, 0) };
            rpoint2D[] coords = new rpoint2D[li.Length / 2];
            for (int n = 1; n <= coords.Length; n++)
            {
                coords[n - 1] = new rpoint2D(0, 0);
                coords[n - 1].ro = Convert.ToDouble(li[(2 * n) - 2]);
                coords[n - 1].teta = Convert.ToDouble(li[(2 * n) - 1]);
            }
            return coords;
        }
        /// <summary>
        /// Extends the last pair of a pair string. The same angle lengthens it, so "100;0" with
        /// (50,0) gives "150;0". A different angle adds a segment, so (30,90) gives "100;0;30;90".
        /// Fewer than two tokens leave nothing to extend, and the input comes back unchanged.
        /// </summary>
        public string updateVertici(string ListaVertici, double ro, double teta)
        {
            rpoint2D[] list = null;
            //     ***  PREPARO LA SEQUENZA DEI VERTICI  ***
            string newLine = ListaVertici;
            string[] li = newLine.Split(';');
            if (Equals(li, null) || li.Length == 0) return ro.ToString("0") + ";" + teta.ToString("0");
            rpoint2D[] self = new rpoint2D[li.Length / 2];
            for (int n = 1; n <= self.Length; n++)
            {
                self[n - 1] = new rpoint2D(0, 0);
                self[n - 1].ro = Convert.ToDouble(li[(2 * n) - 2]);
                self[n - 1].teta = Convert.ToDouble(li[(2 * n) - 1]);
                if (n == self.Length) // estremo destro
                {
                    if (self[n - 1].teta == teta) // se è la stessa direzione allungo appendo qui
                    {
                        self[n - 1].ro += ro;
                        list = new rpoint2D[self.Length];
                        for (int i = 1; i <= self.Length; i++)
                        {
                            list[i - 1] = self[i - 1];
                        }
                    }
                    else // se è una direzione diversa aggiungo un tratto di linea all'estremo destro
                    {
                        list = new rpoint2D[self.Length + 1];
                        for (int i = 1; i <= self.Length; i++)
                        {
                            list[i - 1] = self[i - 1];
                        }
                        list[self.Length] = new rpoint2D(ro, teta);
                    }
                }
            }
            // The string is rebuilt only when a pair was processed, and it then goes through "0"
            // rounding like setLen0.
            if (!Equals(list, null))
            {
                newLine = "";
                for (int n = 1; n <= list.Length; n++)
                {
                    newLine += list[n - 1].ro.ToString("0") + ";" + list[n - 1].teta.ToString("0");
                    if (n < list.Length) newLine += ";";
                }
            }
            return newLine;
        }
        /// <summary>
        /// Only one segment changes: the first whose new length stays positive. With -10,
        /// "100;0;50;90" becomes "90;0;50;90", while "5;0;50;90" becomes "5;0;40;90". If none
        /// qualifies, the string is still rewritten, and a single-token "300" comes back as
        /// "300;0".
        /// </summary>
        public void updateLen0(double value)
        {
            rpoint2D[] list = this.getLen0();
            if(!Equals(list, null))
                for(int n=1; n<=list.Length; n++)
                {
                    if (list[n - 1].ro + value > 0)
                    {
                        list[n - 1].ro += value;
                        break;
                    }
                }
            this.setLen0(list);
        }
        // ********** PROPERTIES **********
        [Description("Tipo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            get
            {
                // getCheckString is given the first list entry as its fallback, so an empty
                // _ListofTipo makes this getter throw.
                return getCheckString("Tipo", _ListofTipo[0]);
            }
            set
            {
                setVar("Tipo", value);
            }
        }
        [Description("Elemento proprietario")]
        [Category("B) Posizione")]
        [Browsable(false)]
        public string Link
        {
            get
            {
                return this.getVarS("Link");
            }
            set
            {
                this.setVar("Link", value);
            }
        }
        [Description("Posizione")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(objStringConverter))]
        public string Posizione
        {
            get
            {
                // Validation against the list happens only when one is set. Otherwise any stored
                // text is returned.
                if (!Equals(_ListofPosizioni, null) && _ListofPosizioni.Length > 0)
                    return getCheckString("Posizione", _ListofPosizioni[0]);
                return getVarS("Posizione");
            }
            set
            {
                setVar("Posizione", value);
            }
        }
        [Description("Scostamento lungo x")]
        [Category("B) Posizione")]
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        public double Xo
        {
            get { return this.getVarD("Xo"); }
            set { this.setVar("Xo", value); }
        }
        [Description("Scostamento lungo y")]
        [Category("B) Posizione")]
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        public double Yo
        {
            get { return this.getVarD("Yo"); }
            set { this.setVar("Yo", value); }
        }
        [Description("Diametro")]
        [Category("A) Generale")]
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        public int Diametro
        {
            get
            {
                return this.getVarI("Diametro");
            }
            set
            {
                this.setVar("Diametro", value);
            }
        }
        [Description("Lunghezza totale")]
        [Category("A) Generale")]
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        public double Lunghezza
        {
            get
            {
                // Read-only. Each read recomputes the length for draw mode 0 and passes it through
                // setVarD, so the stored variable follows the current shape.
                return this.setVarD("Lunghezza", this.getLunghezza(0));
            }
        }
        /// <summary>
        /// Definizione del ferro utile
        /// </summary>
        [DisplayName("Ferro utile")]
        [Description("Sagoma del tratto principale nel formato:\r\nLISTA di di[cm];ai[gradi]")]
        [Category("A) Generale")]
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        public string Len0
        {
            // Pairs of length in cm and angle in degrees, read by getLen0 and rewritten by
            // setLen0, updateLen0 and add.
            get { return this.getVarS("Len0"); }
            set { this.setVar("Len0", value); }
        }
        /// <summary>
        /// Lunghezza del tratto di ancoraggio (per i FerroCA_F)
        /// </summary>
        [DisplayName("Lunghezza di ancoraggio")]
        [Description("Lunghezza dei tratti di ancoraggio")]
        [Category("A) Generale")]
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        public double Lanc
        {
            // Caps the total length of each anchorage in makeCoordsFerro. Zero or less draws no
            // anchorages, and the diameter buttons overwrite it with 15*Diametro/10.
            get { return this.getVarD("Lanc"); }
            set { this.setVar("Lanc", value); }
        }
        /// <summary>
        /// Sagoma dell'ancoraggio di sinistra
        /// </summary>
        [Description("Profilo del cassero per definire l'ancoraggio al 1° estremo")]
        [Category("A) Generale")]
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        public string Ancoraggio1
        {
            // Walked outward from the start of the main run, then reversed so the free end leads
            // the polyline.
            get { return this.getVarS("Ancoraggio1"); }
            set { this.setVar("Ancoraggio1", value); }
        }
        /// <summary>
        /// Sagoma dell'ancoraggio di destra
        /// </summary>
        [Description("Profilo del cassero per definire l'ancoraggio al 1° estremo")]
        [Category("A) Generale")]
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        public string Ancoraggio2
        {
            // Walked outward from the end of the main run.
            get { return this.getVarS("Ancoraggio2"); }
            set { this.setVar("Ancoraggio2", value); }
        }
        [Description("Quantità: numero o passo")]
        [Category("A) Generale")]
        public int Qta
        {
            get
            {
                return this.getVarI("Qta");
            }
            set
            {
                this.setVar("Qta", value);
            }
        }
        [Description("Area dei ferri")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.cmq, uSdM.cmq)]
        public double Area
        {
            get
            {
                // Recomputed from getArea on every read and passed through setVarD, like
                // Lunghezza, so it tracks Qta and Diametro.
                return this.setVarD("Area", this.getArea());
            }
        }
    }
}
