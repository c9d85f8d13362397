/*
 * Models an irrigation sprinkler as a building element whose values live in named variables read
 * and written through getVar and setVar, with computed hydraulic results (H, Q, qt, Pt) shown
 * beside user-set requirements (Qmin, Pmin, Gittata). Sprinklers are created one at a time through
 * newGraphObject, spaced along a drawn line by onAfterGraphCreate, or generated by MakeByLine; the
 * last two routes place each sprinkler through add. findElements builds the semicolon-separated
 * Link string from pipes and valves whose first or last vertex sits on the sprinkler point, and
 * getLabelPosizione turns that Link back into readable text. getShape2D draws the coverage sector
 * from Gittata and TipoAngolo, and getVerifica checks the computed Q and Pt against the minimums.
 */
using EdsOpenCodeLibrary;
using EdsOpenCodeLibrary.Material;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
	public class csiIrrigatore : csiBuildingElement
    {

        #region Prorietà
        /// <summary>
        /// Choices offered for Tipo by objStringConverter; the first entry is also the value passed
        /// as the default by the Tipo getter.
        /// </summary>
        public static string[] _ListofTipo = {
			"statico",
			"dinamico"
}; 
		/// <summary>
		/// Choices for TipoAngolo; getAngolo turns the numeric entries into sweep degrees, and
		/// "dinamico" falls through to its 360 default. The getter falls back to the first entry,
		/// "90", but setDefault sets "360".
		/// </summary>
		public static string[] _ListofTipoAngolo = {
			"90",
			"180",
			"270",
			"360",
			"dinamico"
}; 
		#endregion

        #region Proprietà

        /// <summary>
        /// descrizione del campo Posizione in italiano
        /// </summary>
        [Description("Posizione")]
        [Category("B) Posizione")]
        public string Posizione
        {
            // The label is rebuilt from Link on every read and stored under "Posizione" before it
            // is returned, so the stored value is always the latest one read.
            get { return setVarS("Posizione", getLabelPosizione(this)); }
        }
        
        /// <summary>
        /// descrizione del campo Tipo in italiano
        /// </summary>
        [Description("Tipo di idrante")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            // The value is stored before onChangeTipo runs, so the handler sees the new value
            // through the getter.
            set { setVar("Tipo", value); onChangeTipo(); }
        }
        
        /// <summary>
        /// descrizione del campo TipoAngolo in italiano
        /// </summary>
        [DisplayName("Angolo")]
        [Description("Tipo di idrante")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoAngolo
        {
            get { return getCheckString("TipoAngolo", _ListofTipoAngolo[0]); }
            // Same order as Tipo: store first, then notify onChangeTipoAngolo.
            set { setVar("TipoAngolo", value); onChangeTipoAngolo(); }
        }
        
        /// <summary>
        /// descrizione del campo qt in italiano
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.m)]
        [Description("Quota del terreno")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double qt
        {
            get { return getVarD("qt"); }
        }

        /// <summary>
        /// descrizione del campo Pt in italiano
        /// </summary>
        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [FilterColor(true)]
        [Description("Pressione sul terreno")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pt
        {
            // Ground pressure is derived on each read as piezometric head minus ground elevation
            // and written back under "Pt". For example, H = 25 m and qt = 10 m give Pt = 15 mH2O.
            get { return setVarD("Pt", H - qt); }
        }
        
        /// <summary>
        /// descrizione del campo Gittata in italiano
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Gittata")]
        [Category("D) Calcolo")]
        public double Gittata
        {
            get { return getVarD("Gittata"); }
            set { setVar("Gittata", value); }
        }
        
        /// <summary>
        /// descrizione del campo H in italiano
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [FilterColor(true)]
        [Description("Altezza piezometrica di carico")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double H
        {
            get { return getVarD("H"); }
        }
        
        /// <summary>
        /// descrizione del campo Q in italiano
        /// </summary>
        [SdMAttribute(uSdM.litri_min, uSdM.litri_min)]
        [FilterColor(true)]
        [Description("Portata di erogazione")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q
        {
            get { return getVarD("Q"); }
        }
        
        /// <summary>
        /// descrizione del campo Qmin in italiano
        /// </summary>
        [SdMAttribute(uSdM.litri_min, uSdM.litri_min)]
        [Description("Portata di erogazione minima richiesta")]
        [Category("D) Calcolo")]
        public double Qmin
        {
            get { return getVarD("Qmin"); }
            set { setVar("Qmin", value); }
        }
        
        /// <summary>
        /// descrizione del campo Pmin in italiano
        /// </summary>
        [Description("Pressione minima richiesta")]
        [Category("D) Calcolo")]
        [SdMAttribute(uSdM.mca, uSdM.mca)]
        public double Pmin
        {
            get { return getVarD("Pmin"); }
            set { setVar("Pmin", value); }
        }
        
        /// <summary>
        /// descrizione del campo K in italiano
        /// </summary>
        [Description("Valore di K")]
        [Category("D) Calcolo")]
        public double K
        {
            // K comes from the "Kidr" parameter of the linked tipologia on every read and is
            // cached under "K". If getTipologia returns null, this read throws.
            get { return setVarD("K", getTipologia().getParameter("Kidr")); }
        }
        
        #endregion

        #region Variabili
        /// <summary>
        /// Set by init from the component's territory object with index 1.
        /// </summary>
        csiTerritorio territorio;
        #endregion

        #region IdrantiOttagonali
        /// <summary>
        /// This constructor skips init, so territorio stays unset and updateLink does not run. The
        /// other two constructors call init, and the third does so only when bInit is true.
        /// </summary>
        public csiIrrigatore(csiComponent component) : base(component)
        {
        }

        public csiIrrigatore(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiIrrigatore(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // getNextName supplies a name for this csiType. The defaults are a 20 m reach, Qmin 3
            // l/min, Pmin 12 mca and a full circle.
            Nome = component.getNextName(csiType(), "");
            Gittata = 20;
            Qmin = 3;
            Pmin = 12;
            // Assigning through the property also fires onChangeTipoAngolo.
            TipoAngolo = "360";
        }

        public override void init()
        {
            base.init();
            territorio = (csiTerritorio)component.getObject(csiTerritorio.classType(), 1);
            updateLink();
        }

        public override string objectName()
        {
            return "Irrigatore";
        }

        public override string objectListName()
        {
            return "Irrigatori";
        }

        public override int csiType()
        {
            // The same type id is used by add, newGraphObject and setLocation to request or remove
            // objects of this kind.
            return csiIrrigatori.classType();
        }

        public override int getIcon(int mode)
        {
            return (int)csiImageList1.img.pozzetto;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            string str = objectName() + " " + Nome;
            if (Disabilitato)
            {
                str = str + "(disabilitato)";
            }
            // "0.##" drops trailing zeros, giving for example "P=15 mH2O Q=3.5 l/min". The
            // disabled marker is appended without a leading space.
            str += "\r\n" + "P=" + Pt.ToString("0.##") + " mH2O " + "Q=" + Q.ToString("0.##") + " l/min";
            return str;
        }

        public override string[] getHideProperties()
        {
            List<string> list = new List<string>(base.getHideProperties());
            // Adds these names to the list of properties the base class already hides.
            list.AddRange(new string[] { "Coordinate", "Piano" });
            return list.ToArray();
        }

        public override bool hasDisableMode()
        {
            return true;
        }

        public override string getNewObjectName()
        {
            return "Crea irrigatore statico";
        }

        public override string[] getNewObjectList(int drawmode)
        {
            // These strings must match the queries tested in newGraphObject. "Crea irrigatore
            // dinamico" has no branch there, so it takes the single-insert path.
            if (drawmode == csiType_DrawMode.SINGLELINE)
            {
                return new string[] { "Crea irrigatore dinamico", "Crea irrigatori da nuova linea", "Crea irrigatori da geometria esistente" };
            }
            else
            {
                return null;
            }
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiIrrigatore irrigatore = (csiIrrigatore)csiObj;
            if (irrigatore != null)
            {
                // Values are written with setVar rather than through the properties, so
                // onChangeTipoAngolo does not fire during a copy.
                setVar("Gittata", irrigatore.Gittata);
                setVar("TipoAngolo", irrigatore.TipoAngolo);
            }
        }

        /// <summary>
        /// Creates one sprinkler at the X and Y of pt; Z is not stored. A fresh object is requested
        /// with index 0 and given a data row before setDefault writes into it, and the default
        /// reach is then replaced by gittata. X and Y are copied as numbers, so callers may move pt
        /// afterwards.
        /// </summary>
        public static csiIrrigatore add(csiComponent component, point3D pt, double gittata)
        {
            csiIrrigatore csinew = (csiIrrigatore)component.getObject(csiIrrigatori.classType(), 0);
            csinew.createDataRow();
            csinew.setDefault();
            csinew.setVar("X", pt.x);
            csinew.setVar("Y", pt.y);
            csinew.Gittata = gittata;
            // The object is registered only after every value has been set.
            component.addNewObject(csinew);
            return csinew;
        }

        /// <summary>
        /// Picks the command from req.query. "Crea irrigatori da nuova linea" starts an edit
        /// command whose line endpoints onAfterGraphCreate later subdivides, "Crea irrigatori da
        /// geometria esistente" starts IDR_LINE_CMD, and any other query inserts a single
        /// sprinkler. When switchCommand returns non-null, the method returns false and
        /// onAfterGraphCreate is not called.
        /// </summary>
        public override bool newGraphObject(csiNewObjectRequest req)
        {
            if (req != null && req.query.Equals("Crea irrigatori da nuova linea"))
            {
                req.ac = new csiActionCommand();
                req.ac.cmd = csiType_Command.EDIT_CMD;
                req.ac.target = req.view;
                req.ac.ot_type = csiType();
                req.ac.component = component;
                req.ac.ot_type = csiType();
                req.ac.req = req;
                // This template object receives the drawn line through setLocation, and its
                // onAfterGraphCreate reads the two endpoints back.
                req.ac.csiObj = component.getObject(csiType(), 0);
                req.ac.csiObj.createDataRow();
                req.ac.csiObj.setDefault();
                if (req.ac != null && req.ac.csiObj != null) req.ac.csiObj.onBeforeGraphCreate(req);
                if (component.switchCommand(req.view, req.ac) != null)
                {
                    return false;
                }
                if (req.ac != null && req.ac.csiObj != null) req.ac.csiObj.onAfterGraphCreate(req);
                return true;
            }
            else if (req != null && req.query.Equals("Crea irrigatori da geometria esistente"))
            {
                // No template object is created here, so ac.csiObj stays unset and ac is not
                // stored on req.
                csiActionCommand ac = new csiActionCommand();
                ac.cmd = csiType_Command.IDR_LINE_CMD;
                ac.target = req.view;
                ac.ot_type = csiType();
                ac.component = component;
                ac.ot_type = csiType();
                ac.req = req;
                if (ac != null && ac.csiObj != null) ac.csiObj.onBeforeGraphCreate(req);
                if (component.switchCommand(req.view, ac) != null)
                {
                    return false;
                }
                if (req.ac != null && req.ac.csiObj != null) req.ac.csiObj.onAfterGraphCreate(req);
                return true;

            }

            req.ac = new csiActionCommand();
            req.ac.cmd = csiType_Command.INSERT_CMD;
            req.ac.target = req.view;
            req.ac.csiObj = component.getObject(csiType(), 0);
            req.ac.csiObj.createDataRow();
            req.ac.csiObj.setDefault();
            req.ac.ot_type = csiType();
            req.ac.req = req;
            req.ac.component = component;
            if (req.ac != null && req.ac.csiObj != null)
            {
                // When the request has a parent, the new sprinkler is linked to it from the start
                // using the parent's link string.
                if (req.objParent != null)
                {
                    req.ac.csiObj.setVar("Link", req.objParent.getLink());
                }
                req.ac.csiObj.onBeforeGraphCreate(req);
            }
            if (component.switchCommand(req.view, req.ac) != null)
            {
                return false;
            }
            if (req.ac != null && req.ac.csiObj != null) req.ac.csiObj.onAfterGraphCreate(req);
            return true;
        }

        /// <summary>
        /// Only X and Y of both ends are stored and the Z values are ignored. The second point
        /// marks the end of the line that onAfterGraphCreate fills with sprinklers.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double X1, double Y1, double Z1, double X2, double Y2, double Z2)
        {
            setX(mode.drawmode, X1);
            setY(mode.drawmode, Y1);
            setX2(mode.drawmode, X2);
            setY2(mode.drawmode, Y2);
            return true;
        }

        /// <summary>
        /// The multi-point overload does not store any coordinates; it removes this object from the
        /// component by ID.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
        {
            component.removeObject(csiType(), ID);
            return true;
        }

        public override void onAfterGraphCreate(csiNewObjectRequest req)
        {
            if (req != null && req.query.Equals("Crea irrigatori da nuova linea"))
            {
                // The spacing prompt defaults to "4", and an empty answer creates nothing.
                string passo = csiActionCommand.getInputNumber(component, this, "Passo", "", "4", 250);
                if (!passo.Equals(""))
                {
                    csiDrawMode mode = (req.view as IEdsCADView).getCsiDrawMode();
                    double xstart1, ystart1, xend1, yend1;
                    xstart1 = getX(mode.drawmode);
                    ystart1 = getY(mode.drawmode);
                    xend1 = getX2(mode.drawmode);
                    yend1 = getY2(mode.drawmode);
                    // Sprinklers are placed every passo metres from the start, but none sits on
                    // the start point itself. Example: a line from (0,0) to (10,0) with passo 4
                    // gives m = 4 and m = 8, then stops because 12 > 10. The leninserted > 0 test
                    // keeps a zero or negative spacing from looping forever.
                    double dist = geometry.calcDist(xstart1, ystart1, xend1, yend1);
                    double angolo = geometry.calcAngle(xstart1, ystart1, xend1, yend1);
                    double leninserted = Convert.ToDouble(passo);
                    double m = leninserted;
                    int i = 0;
                    while (leninserted > 0 && m <= dist)
                    {
                        // angolo is fed straight into Cos and Sin, so it is used as radians here,
                        // whereas MakeByLine converts line.incl from degrees.
                        double x1 = xstart1 + m * Math.Cos(angolo);
                        double y1 = ystart1 + m * Math.Sin(angolo);
                        add(component, new point3D(x1, y1), Gittata);
                        i++;
                        m += leninserted;
                    }
                    // The view is refreshed only when at least one sprinkler was added.
                    if (i > 0) req.view.RefreshView();
                }
            }
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape2D s = base.getShape2D(mode, rif);
            if (s != null)
            {
                s.fillmode = csiShape2DFillMode.SOLIDO;
                s.fillcolor = csiColor.acqua;
                s.fillTrasparency = 50;
                // Draws a half-transparent water-coloured sector of radius Gittata from 0 up to
                // getAngolo degrees, converted to radians. Its label is the link name followed by
                // the reach, for example "...(20m)".
                s.addArc(0, 0, Gittata, 0, getAngolo() * Math.PI / 180, PenStyle.solid, getLinkName() + "(" + Gittata.ToString() + "m)", csiColor.acqua);
            }
            return s;
        }

        #endregion

        #region Comandi Ole
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For cmd 1 in the single-line data view, the column list is fixed to these five
            // fields.
            if (ac.cmd == 1 && ac.mode == csiType_Mode.DATASINGLELINEVIEW)
            {
                ac.columns = "Nome;Tipologia;Lunghezza;Disabilitato;Stile";
            }
            return ac;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // The base class may return null, in which case a new dictionary is started.
            Dictionary<string, csiActionCommand> ac = base.getCommands();
            if (ac == null)
            {
                ac = new Dictionary<string, csiActionCommand>();
            }
            csiTipologia tip = getTipologia();
            if (tip != null)
            {
                // Adds a command (cmd 30) that targets this sprinkler's tipologia by type and ID,
                // keyed by its title.
                csiActionCommand ac1 = new csiActionCommand(component, this);
                ac1.cmd = 30;
                ac1.ot_type = tip.csiType();
                ac1.objID = tip.ID;
                ac1.title = "Parametri apparecchiatura";
                ac1.icon = (int)csiImageList1.img.tipologia;
                ac1.bDataEditView = true;
                ac1.bDataListView = true;
                ac1.bCADView = true;
                ac.Add(ac1.title, ac1);
            }
            return ac;
        }


        #endregion

        #region Funzioni Custom

        /// <summary>
        /// Maps the angle choice to degrees; "dinamico" and any unlisted value give 360.
        /// </summary>
        private double getAngolo()
        {
            switch (TipoAngolo)
            {
                case "90": return 90; 
                case "180": return 180;
                case "270": return 270;
                case "360": return 360;
            }
            return 360;
        }

        /// <summary>
        /// Returns true only when the parent is a subclass of csiEMTrasporto, resolved by name, and
        /// that parent lists this type among its internal element types. IsSubclassOf is false for
        /// csiEMTrasporto itself.
        /// </summary>
        public bool checkParentEMTrasporto(csiObject objParent)
        {
            if (!Equals(objParent, null))
            {
                if (objParent.GetType().IsSubclassOf(Type.GetType("selbeZa.csiEMTrasporto")))
                {
                    if (((csiEMTrasporto)objParent).getTipoElementiInterni().Contains(csiType())) return true;
                }
            }
            return false;
        }

        public void findElements()
        {
            // Link is cleared first, so connections found by an earlier call are discarded.
            Link = "";
            int direzione = 1;
            point3D pt = getPoint();
            // Pipes are scanned first, then valves. The loops count from 1 and index with i - 1
            // and j - 1.
            int[] items = { csiTubazioneBase.classType(), csiValvola.classType() };
            for (int i = 1; i <= items.Length; i++)
            {
                csiObject[] objects = component.getObjects(items[i - 1]);
                if (!Equals(objects, null))
                {
                    for (int j = 1; j <= objects.Length; j++)
                    {
                        csiElement elem = (csiElement)objects[j - 1];
                        // Coordinates are reloaded before comparing, so the match uses the
                        // element's current geometry.
                        elem.coords = elem.loadCoords();
                        //solo prima e ultima coordinata
                        if (elem.coords[0].Equal2D(pt, direzione))
                        {
                            // Each match appends "<link>.I" for a start vertex or "<link>.E" for
                            // an end vertex, separated by ";". For example, a pipe starting here
                            // and a valve ending here give "<pipe link>.I;<valve link>.E". An
                            // element that matches on its first vertex is not also tested on its
                            // last.
                            if (Link.Equals("")) Link += elem.getLink() + ".I";
                            else Link += ";" + elem.getLink() + ".I";
                        }
                        else  if (elem.coords[elem.coords.Length-1].Equal2D(pt, direzione))
                        {
                            if (Link.Equals("")) Link += elem.getLink() + ".E";
                            else Link += ";" + elem.getLink() + ".E";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// restituisce un resoconto di Link in forma leggibile
        /// </summary>
        public static string getLabelPosizione(csiIrrigatore e)
        {
            string output = "isolato";
            if (e.Link.Contains(";"))
            {
                string[] items = e.Link.Split(';');
                output = "confluenza di: ";
                for (int i = 1; i <= items.Length; i++)
                {
                    csiObject obj = csiObjectLink.getCsiObject(e.component, items[i - 1]);
                    if (!Equals(obj, null))
                    {
                        output += obj.objectName() + " " + obj.getVarS("Nome");
                        if (i < items.Length) output += ",";
                    }
                }
            }
            else if (!e.Link.Equals("") && !e.LinkPos.Equals(""))
            {
                csiObject obj = csiObjectLink.getCsiObject(e.component, e.Link);
                if (!Equals(obj, null))
                {
                    output = obj.objectName() + " " + obj.getVarS("Nome") + " su vertice " + e.LinkPos;
                }
            }
            else if (!e.Link.Equals(""))
            {
                csiObject obj = csiObjectLink.getCsiObject(e.component, e.Link);
                if (!Equals(obj, null))
                {
                    output = obj.objectName() + " " + obj.getVarS("Nome");
                    string pos = csiObjectLink.getPos(e.component, e.Link);
                    if (pos.Equals("I")) output = "Estremo iniziale di " + output;
                    else if (pos.Equals("E")) output = "Estremo finale di " + output;
                }
            }
            return output;
        }


        #endregion

        #region Verifica
        public override csiVerifica getVerifica(int mode)
        {
            string output = "";
            // The check starts as passed, and a disabled sprinkler always passes.
            csiVerifica verifica = new csiVerifica("Verifica soddisfatta", true);
            if (!Disabilitato)
            {
                // Both sides are rounded to 2 decimals, so Q = 2.996 becomes 3.00 and passes
                // against Qmin = 3. When both checks fail, the status reads "Q<Qmin P<Pmin"; when
                // only pressure fails, it reads " P<Pmin" with a leading space.
                if (Math.Round(Q, 2) < Math.Round(Qmin, 2)) output += "Q<Qmin";
                if (Math.Round(Pt, 2) < Math.Round(Pmin, 2)) output += " P<Pmin";
                if (!output.Equals(""))
                {
                    verifica.status = output;
                    verifica.bResult = false;
                }
            }
            return verifica;
        }
        #endregion


        /// <summary>
        /// Returns null when passo is 0 or the line is not longer than passo. The count is
        /// Math.Round(dist / passo), which rounds halves to even. Example: dist 10 and passo 4 give
        /// 2.5 → 2 sprinklers, at the start and 4 m along. Unlike onAfterGraphCreate, the first
        /// sprinkler sits on pt1.
        /// </summary>
        public static csiObject[] MakeByLine(csiComponent component, double gittata, double passo, point3D pt1, point3D pt2)
        {
            if (passo == 0) return null;
            double dist = geometry.calcDist(pt1, pt2);
            if (dist > passo)
            {
                List<csiObject> objs = new List<csiObject>();
                retta line = new retta(pt1, pt2, true);
                int ll = (int)Math.Round(dist / passo);
                // A separate point is stepped along the line, so pt1 is left unchanged. Each add
                // copies the current X and Y before the next step.
                point3D pt = new point3D(pt1.x, pt1.y);
                for (int i = 1; i <= ll; i++)
                {
                    objs.Add((csiObject)add(component, pt, gittata));
                    pt.x += passo * Math.Cos(line.incl * Math.PI / 180.0);
                    pt.y += passo * Math.Sin(line.incl * Math.PI / 180.0);
                }
                return objs.ToArray();
            }
            return null;
        }



        #region Eventi

        /// <summary>
        /// Both listed types set the same Stile, and any other value leaves Stile unchanged.
        /// </summary>
        public void onChangeTipo()
        {
            if (Tipo.Equals(_ListofTipo[0]))
            {
                Stile = "Irrigatore";
            }
            else if (Tipo.Equals(_ListofTipo[1]))
            {
                Stile = "Irrigatore";
            }
        }

        public void onChangeTipoAngolo()
        {
            if (Tipo.Equals(_ListofTipoAngolo[0]))
            {
            }
            else if (Tipo.Equals(_ListofTipoAngolo[1]))
            {
            }
        }
        #endregion

        /// <summary>
        /// Makes Tipo and TipoAngolo drop-downs limited to their static lists. The list is chosen
        /// by property name, and other properties get null.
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
                    return new StandardValuesCollection(_ListofTipo);
                }
                if (context.PropertyDescriptor.Name.Equals("TipoAngolo"))
                {
                    return new StandardValuesCollection(_ListofTipoAngolo);
                }
                return null;
            }
        }
    }
}
