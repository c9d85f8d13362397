/*
 * Models a shallow foundation placed on the terrain and runs its bearing-capacity check through
 * one shared csiCalcQlim object. Geometry, thickness, tilt, and permanent and variable actions are
 * named variables behind the properties. setDefault seeds a new foundation from the type's
 * template object through copyFrom. calc, verificaQlim and the "Carico limite" command each copy
 * the plan dimensions scaled by 100, the absolute depth and the tilt into the csiCalcQlim object
 * fetched by the same key, so it keeps the data of the last foundation that used it. Menu commands
 * exist only under the geocalc extension and are dispatched by title in ExecuteAction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;
using d2ActionLibrary;
using edsLibraryYaLi;
using csiUtils;

namespace selbeZa
{
    /// <summary>
    /// Shallow foundation resting on the terrain object (type 113). The bearing-capacity check is
    /// delegated to the shared csiCalcQlim object (type 3292, index 1).
    /// </summary>
    public class csiFondazione : csiElement
    {
        #region STATIC members
        /// <summary>
        /// Shared by every foundation. init fills it on first use and initStatic clears it, so all
        /// instances see the same terrain object.
        /// </summary>
        public static csiTerritorio territorio = null;

        #endregion STATIC members
        public const string catGeotecniche = "G) Caratteristiche geotecniche";
        const string catAzioniG = "C.1) Azioni permanenti";
        const string catAzioniQ = "C.2) Azioni accidentali";
        /// <summary>
        /// Step sizes used by the move-up/down and tilt commands: z changes by 10 and Inclinazione
        /// by 1 per click.
        /// </summary>
        public static double _deltaZ = 10;
        public static double _deltaAlfa = 1;
        public static string[] _ListofForme = new string[] { "Rettangolare" };
        public csiRifInfo rif;

        public csiFondazione(csiComponent component) : base(component, 0) { }
        public csiFondazione(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiFondazione(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            // After the base defaults, values are copied from the type's template object, and the
            // next free name for this type is assigned.
            base.setDefault();
            this.copyFrom(this.component.getObject(this.csiType()));
            setVar("Nome", this.component.getNextName(this.csiType(), ""));
        }
        public override void init()
        {
            base.init();
            // The terrain is only fetched while the static is still null; later instances reuse
            // it.
            if (territorio == null) territorio = (csiTerritorio)component.getObject(113, 1);
            // A zero thickness is replaced with 20 each time init runs.
            if (this.Spessore == 0) this.Spessore = 20;
        }
        public override string objectName()
        {
            return "Fondazione";
        }
        public override string objectListName()
        {
            return "Fondazioni";
        }
        public override int csiType()
        {
            return 594;
        }
        public override int csiParent() { return 113; }
        public override string[] csiParentRelation() { return new string[] { "$ID", "1" }; }
        /// <summary>
        /// Resets the shared terrain, so the next init fetches it again from the component.
        /// </summary>
        public override void initStatic()
        {
            territorio = null;
            this.rif = null;
        }
        public override int getIcon(int mode)
        {
            return 540;
        }
        #region OGGETTO
        public override string getTooltip(csiDrawMode mode)
        {
            // Worked example: Nome "F1", Spessore 0.5 and z = -1.2 give "Fondazione.F1 s=0.5m" and
            // then "z=-1.2m" on a second line.
            string res = objectName() + "." + Nome + " s=" + Spessore.ToString("0.##") + "m";
            res += "\nz=" + getZ(mode.drawmode).ToString("0.##") + "m";
            if (Inclinazione != 0) res += "\nAlfa=" + Inclinazione.ToString("0.##") + "°";
            // Optional lines are added only when their values are nonzero, so an unloaded
            // foundation shows just name, thickness and depth.
            if (Ng != 0 || Nq != 0)
                res += "\nN=" + (Ng + Nq).ToString("0.##") + "kN";
            if (Tbg != 0 || Tlq != 0)
                res += "\nN=" + (Tbg + Tlq).ToString("0.##") + "kN";

            // The stored verdict is appended last when it is not empty.
            if (!Verifica.Equals("")) res += "\n" + Verifica;

            return res;
        }
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The source must be a csiFondazione, otherwise the cast throws
            // InvalidCastException.
            csiFondazione f = (csiFondazione)csiObj;
            Forma = f.Forma;
            Lunghezza = f.Lunghezza;
            Larghezza = f.Larghezza;
            Rotazione = f.Rotazione;
            Raggio = f.Raggio;
            Spessore = f.Spessore;
            Inclinazione = f.Inclinazione;
            Ng = f.Ng;
            Tbg = f.Tbg;
            Tlg = f.Tlg;
            Nq = f.Nq;
            Tbq = f.Tbq;
            Tlq = f.Tlq;
        }
        public override string getInputMode()
        {
            return "rcp";
        }
        public override string getShapes()
        {
            return "Circolare;Rettangolare";
        }
        public override string[] getHideProperties()
        {
            // Starts from the base list and always hides the same seven generic fields. It then
            // hides either the rectangular dimensions or the radius, depending on whether Forma
            // contains "circolare".
            List<string> res = new List<string>(base.getHideProperties());
            res.AddRange(new string[] { "Costo", "Disabilitato", "Layer", "TipoElemento", "Tipologia", "Tags", "rotZ" });
            if (Forma.Contains("circolare"))
            {
                res.AddRange(new string[] { "Lunghezza", "Larghezza", "Rotazione" });
            }
            else
            {
                res.AddRange(new string[] { "Raggio" });
            }
            return res.ToArray();
        }
        #endregion

        #region RIFERIMENTO TERRENO
        /// <summary>
        /// Both overloads delegate to the shared terrain object, so they rely on init having set
        /// territorio.
        /// </summary>
        public override csiRifInfo getRif()
        {
            return territorio.getChildRif();
        }

        public override csiRifInfo getRif(double x, double y)
        {
            return territorio.getChildRif(x, y);
        }
        #endregion

        #region EXT
        /// <summary>
        /// Handles only the "Carlim" variable, opening the shared calculation in an editor and
        /// returning its result. Any other variable name, or a missing calculation object, returns
        /// the incoming value unchanged.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("Carlim"))
            {
                csiCalcQlim v = (csiCalcQlim)this.component.getObject(3292, 1);
                if (!object.Equals(v, null))
                {
                    v.Formula = "Terzaghi";
                    // Lengths are multiplied by 100 and rounded to two decimals. For example,
                    // Lunghezza 1.234 gives B = 123.4. Note that Lunghezza feeds B and Larghezza
                    // feeds L.
                    v.B = Math.Round(Lunghezza * 100, 2);
                    v.L = Math.Round(Larghezza * 100, 2);
                    // Depth is the absolute value of the foundation's z, so z = -1.5 gives D =
                    // 1.5.
                    v.D = Math.Abs(getZ(0));
                    v.H = Spessore * 100;
                    v.setInclinazioneFond(this.Inclinazione);
                    // Loads are not passed here. Only geometry and tilt reach the calculation
                    // before the editor opens.
                    csiActionCommand.ShowDataEdit(component, this, v.csiType(), v.ID, true);
                    return v.Carlim;
                }
            }
            return value;
        }
        public override string getGeometryType(string viewtype)
        {
            if (viewtype.Equals("pianta"))
            {
                return "areale";
            }
            return "";
        }


        #region new
        public override string getNewObjectName()
        {
            return "Crea fondazione rettangolare";
        }
        #endregion
        #endregion

        #region VERIFICA
        /// <summary>
        /// Unlike calc, this also passes the permanent and variable axial forces. It recalculates
        /// without opening an editor and stores the result as this foundation's verdict.
        /// </summary>
        public void verificaQlim()
        {
            csiCalcQlim v = (csiCalcQlim)this.component.getObject(3292, 1);
            if (v != null)
            {
                v.Formula = "Terzaghi";
                v.B = Math.Round(this.Lunghezza * 100, 2);
                v.L = Math.Round(this.Larghezza * 100, 2);
                v.D = Math.Abs(this.getZ(0));
                v.H = this.Spessore * 100;
                v.setInclinazioneFond(this.Inclinazione);
                v.Ng = this.Ng;
                v.Nq = this.Nq;
                v.recalc("@calc");
                // The verdict is the calculation's text followed by the ratio of resistance to
                // action. For example, Rd_fond 300 and Ed 200 give " C=1.5".
                setVarS("Verifica", v.Verifica + " C=" + (v.Rd_fond / v.Ed).ToString("0.##"));
            }
        }
        #endregion


        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For the list view (cmd 1, mode 0), this sets the columns shown for foundations.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                {
                    ac.columns = "Nome;Lunghezza;Larghezza;Spessore;Inclinazione;Z;Verifica";
                }
            }
            return ac;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // The base may return null, in which case an empty dictionary is used so the additions
            // below still work.
            Dictionary<string, csiActionCommand> res = base.getCommands();
            if (Object.Equals(res, null))
            {
                res = new Dictionary<string, csiActionCommand>();
            }
            // The six foundation commands are added only when the extension is "geocalc".
            if (getExt() == "geocalc")
            {
                csiActionCommand ac = new csiActionCommand(component, this);
                ac.bSend2obj = true;
                // Each command number is one more than the count already in the dictionary, so
                // numbering continues after the base commands in insertion order. Dictionary.Add
                // throws if a base command already uses the same title.
                ac.cmd = res.Count + 1;
                ac.bRefreshView = false;
                ac.bCADView = true;
                ac.icon = 169;
                ac.ot_type = csiType();
                ac.objID = this.ID;
                ac.title = "Sposta su";
                res.Add(ac.title, ac);
                ac = new csiActionCommand(component, this);
                ac.bSend2obj = true;
                ac.cmd = res.Count + 1;
                ac.bRefreshView = false;
                ac.bCADView = true;
                ac.icon = 170;
                ac.ot_type = csiType();
                ac.objID = this.ID;
                ac.title = "Sposta giù";
                res.Add(ac.title, ac);

                // The two tilt commands do not set ot_type or objID, unlike the two move commands
                // above.
                ac = new csiActionCommand(component, this);
                ac.cmd = res.Count + 1;
                ac.bSend2obj = true;
                ac.icon = 1215;
                ac.bCADView = true;
                ac.title = "Aumenta inclinazione";
                ac.bRefreshView = false;
                res.Add(ac.title, ac);

                ac = new csiActionCommand(component, this);
                ac.cmd = res.Count + 1;
                ac.bSend2obj = true;
                ac.icon = 1079;
                ac.bCADView = true;
                ac.title = "Diminuisci inclinazione";
                ac.bRefreshView = false;
                res.Add(ac.title, ac);

                // Marked as a list action that needs no selected object, because it checks every
                // foundation at once.
                ac = new csiActionCommand(component, this);
                ac.cmd = res.Count + 1;
                ac.bSend2obj = true;
                ac.icon = 1055;
                ac.bListAction = true;
                ac.title = "Verifica";
                ac.bDataListView = true;
                ac.bNoObjAction = true;
                res.Add(ac.title, ac);

                ac = new csiActionCommand(component, this);
                ac.cmd = res.Count + 1;
                ac.bSend2obj = true;
                ac.icon = 1267;
                ac.bDataEditView = true;
                ac.title = "Carico limite";
                ac.bCADView = true;
                res.Add(ac.title, ac);
            }
            return res;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is mapped back to a title by rebuilding the command dictionary, so
            // titles here must match those in getCommands exactly.
            string cmdtitle = this.component.getCommandKey(this.getCommands(), action);
            if (cmdtitle.Equals("Sposta su"))
            {
                coords = loadCoords(0);
                // Every stored vertex is raised by _deltaZ. For example, z = 0 becomes z = 10, and
                // the coordinates are saved before redrawing.
                foreach (point3D coo in coords) coo.z += _deltaZ;
                saveCoords(0, coords);

                // The sender is cast to IEdsCADView to get the draw mode, so these commands expect
                // to be invoked from a CAD view.
                redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            else if (cmdtitle.Equals("Sposta giù"))
            {
                coords = loadCoords(0);
                foreach (point3D coo in coords) coo.z -= _deltaZ;
                saveCoords(0, coords);

                redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            else if (cmdtitle.Equals("Aumenta inclinazione"))
            {
                // The Range attribute is not applied here, so repeated clicks can move
                // Inclinazione outside [0;45].
                this.Inclinazione += _deltaAlfa;
                redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            else if (cmdtitle.Equals("Diminuisci inclinazione"))
            {
                this.Inclinazione -= _deltaAlfa;
                redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            else if (cmdtitle.Equals("Verifica"))
            {
                // Runs verificaQlim on every object of this type, not only on this one, casting
                // each to csiFondazione.
                csiObject[] l = this.component.getObjects(this.csiType());
                if (l != null)
                {
                    foreach (csiObject o in l)
                    {
                        ((csiFondazione)o).verificaQlim();
                    }
                }
                return true;
            }
            else if (cmdtitle.Equals("Carico limite"))
            {
                // Same setup as calc, but it returns true to the caller. When the calculation
                // object is missing, control falls through to the base handler.
                csiCalcQlim v = (csiCalcQlim)this.component.getObject(3292, 1);
                if (!object.Equals(v, null))
                {
                    v.Formula = "Terzaghi";
                    v.B = Math.Round(this.Lunghezza * 100, 2);
                    v.L = Math.Round(this.Larghezza * 100, 2);
                    v.D = Math.Abs(this.getZ(0));
                    v.H = this.Spessore * 100;
                    v.setInclinazioneFond(this.Inclinazione);
                    csiActionCommand.ShowDataEdit(component, this, v.csiType(), v.ID, true);
                    return true;
                }
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            req.ac = new csiActionCommand();
            // The shape is chosen by a substring of the request query. A query with neither word
            // leaves cmd at its default.
            if (req.query.Contains("rettangolare")) req.ac.cmd = 23;
            else if (req.query.Contains("circolare")) req.ac.cmd = 143;
            req.ac.target = req.view;
            // The object at index 0 of this type serves as the template for the new foundation. It
            // gets a data row and defaults before creation starts.
            req.ac.csiObj = this.component.getObject(this.csiType(), 0);
            req.ac.csiObj.createDataRow();
            req.ac.csiObj.setDefault();
            req.ac.ot_type = csiType();
            req.ac.req = req;
            req.ac.component = this.component;
            if (req.ac != null && req.ac.csiObj != null)
            {
                req.ac.csiObj.onBeforeGraphCreate(req);
            }

            // A null result from switchCommand is treated as success, and only then is
            // onAfterGraphCreate called.
            if (Object.Equals(this.component.switchCommand(req.view, req.ac), null))
            {
                req.ac.csiObj.onAfterGraphCreate(req);
                return true;
            }
            return false;
        }
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            // The first clicked point becomes the anchor. X needs at least two entries and Y at
            // least three.
            this.setX(mode.drawmode, X[0]);
            this.setY(mode.drawmode, Y[0]);
            // Absolute differences make the size independent of click direction. For example, X =
            // 5 then 2 gives Lunghezza = 3.
            this.Lunghezza = Math.Abs(X[1] - X[0]);
            this.Larghezza = Math.Abs(Y[2] - Y[0]);
            return true;
        }
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            // The style may be null. In that case the shape keeps the layer colour and no fill.
            csiStile s = this.component.getStile(this.Stile);
            csiShape2D res = new csiShape2D();
            res.setTooltip(this.getTooltip(mode));
            res.setLink(this.csiType(), this.ID);
            res.color = csiColor.byLayer;
            if (Forma.Contains("circolare"))
            {
                // The circle is centred on the foundation's point with Raggio as its radius.
                var circle = res.addCircle(getX(0), getY(0), Raggio, PenStyle.solid, getTooltip(mode), res.color);
                if (s != null)
                {
                    circle.color = s.ColoreLineaPianta;
                    circle.Hatch = s.RiempimentoPianta;
                }
            }
            else
            {
                var rect = res.addRect(getX(0), getY(0), getTooltip(mode), Lunghezza, Larghezza, Rotazione, "");
                if (s != null)
                {
                    rect.color = s.ColoreRiempimentoPianta;
                    // A verdict containing "non" overrides the style fill colour with red. This
                    // applies only to rectangles drawn with a style.
                    if (Verifica.Contains("non"))
                    {
                        rect.color = csiColor.red;
                    }
                    rect.hatchBlock = s.RiempimentoPianta;
                }
            }
            return res;
        }
        #region INPUT OUTPUT
        [Description("Forma della fondazione"), Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Forma
        {
            // An unset or unlisted value falls back to the first listed shape, "Rettangolare".
            get { return getCheckString("Forma", _ListofForme[0]); }
            set { setVar("Forma", value); }
        }
        [SdM(uSdM.m, uSdM.ft), Description("Lunghezza della fondazione"), Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lunghezza
        {
            get { return getVarD("Lunghezza"); }
            set { setVar("Lunghezza", value); }
        }
        [SdM(uSdM.m, uSdM.ft), Description("Larghezza della fondazione"), Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Larghezza
        {
            get { return getVarD("Larghezza"); }
            set { setVar("Larghezza", value); }
        }
        [SdM(uSdM.grado_c, uSdM.grado_c), Range("[-180;180]"), Description("Rotazione"), Category("C) Geometria")]
        public double Rotazione
        {
            get { return getVarD("Rotazione"); }
            set { setVar("Rotazione", value); }
        }
        [SdM(uSdM.m, uSdM.ft), Description("Raggio della fondazione"), Category("C) Geometria")]
        public double Raggio
        {
            get { return getVarD("Raggio"); }
            set { setVar("Raggio", value); }
        }
        [SdM(uSdM.m, uSdM.ft), Description("Spessore della fondazione"), Category("C) Geometria")]
        public double Spessore
        {
            get { return getVarD("Spessore"); }
            set { setVar("Spessore", value); }
        }
        [SdM(uSdM.grado_c, uSdM.grado_c), Range("[0;45]"), Description("Inclinazione della fondazione relativa al lato corto"), Category("C) Geometria")]
        public double Inclinazione
        {
            get { return getVarD("Inclinazione"); }
            set { setVar("Inclinazione", value); }
        }
        [SdM(uSdM.kN, uSdM.kN), DisplayName("Forza assiale"), Description("Forza assiale permanente"), Category(catAzioniG)]
        public double Ng
        {
            get { return getVarD("Ng"); }
            set { setVar("Ng", value); }
        }
        [SdM(uSdM.kN, uSdM.kN), DisplayName("Taglio lungo B"), Description("Taglio lungo B permanente"), Category(catAzioniG)]
        public double Tbg
        {
            get { return getVarD("Tbg"); }
            set { setVar("Tbg", value); }
        }
        [SdM(uSdM.kN, uSdM.kN), DisplayName("Taglio lungo L"), Description("Taglio lungo L permanente"), Category(catAzioniG)]
        public double Tlg
        {
            get { return getVarD("Tlg"); }
            set { setVar("Tlg", value); }
        }
        [SdM(uSdM.kN, uSdM.kN), DisplayName("Forzia assiale"), Description("Forza assiale accidentale"), Category(catAzioniQ)]
        public double Nq
        {
            get { return getVarD("Nq"); }
            set { setVar("Nq", value); }
        }
        [SdM(uSdM.kN, uSdM.kN), DisplayName("Taglio lungo B"), Description("Taglio lungo B accidentale"), Category(catAzioniQ)]
        public double Tbq
        {
            get { return getVarD("Tbq"); }
            set { setVar("Tbq", value); }
        }
        [SdM(uSdM.kN, uSdM.kN), DisplayName("Taglio lungo L"), Description("Taglio lungo L accidentale"), Category(catAzioniQ)]
        public double Tlq
        {
            get { return getVarD("Tlq"); }
            set { setVar("Tlq", value); }
        }
        [DisplayName("Stato della verifica"), Description("Stato della verifica"), Category(catGeotecniche)]
        public string Verifica
        {
            get { return getVarS("Verifica"); }
        }
        #endregion

        /// <summary>
        /// Supplies the exclusive drop-down lists for the grid. FormulaQlim gets the formula list
        /// from Qlim, Forma gets _ListofForme, and any other property gets null.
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
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("FormulaQlim"))
                {
                    return new StandardValuesCollection(Qlim._ListFormule);
                }
                else if (context.PropertyDescriptor.Name.Equals("Forma"))
                {
                    return new StandardValuesCollection(_ListofForme);
                }
                return null;
            }
        }
    }
}
