/*
 * Defines a drawable area object, type code 538, that belongs under parent type 113. Its Recapito
 * choices are built from link names of type-143 objects, its ProfiloConsumo choices from a
 * component list, and its Utenza from the territory's population inside the polygon. Geometry and
 * georeferencing go to the same helpers that other area objects use. The two static lists are
 * refilled by init and read by the nested converter. Action 99 tells the receiving element to
 * recalculate "@Utenze", and the "Aggiorna utenze" command recomputes Utenza for every object of
 * this type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class zenlelixAreaConsumo : zenlelixAnnotation, IZenlelixPolyline
    {
        /// <summary>
        /// Shared by all instances and overwritten whenever any instance runs init.
        /// </summary>
        public static string[] _ListofRecapiti = null;
        public static string[] _ListofProfiloConsumi = null;
        /// <summary>
        /// Closed dropdown for Recapito and ProfiloConsumo, where only listed values are accepted.
        /// Every other property gets null.
        /// </summary>
        private class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context) { return true; }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context) { return true; }

            public override TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Recapito"))
                    return new TypeConverter.StandardValuesCollection(_ListofRecapiti);

                else if (context.PropertyDescriptor.Name.Equals("ProfiloConsumo"))
                    return new TypeConverter.StandardValuesCollection(_ListofProfiloConsumi);

                else return null;
            }
        }

        /// <summary>
        /// Set in init and refreshed by the "Aggiorna utenze" command. getRif, getRif(x,y) and calc
        /// use it without a null check, so they need init to have run with a territory present.
        /// </summary>
        private zenlelixTerritorio territorio = null;
        public static bool bUpdateAut = true;

        /// <summary>
        /// Does not call init, so territorio stays null until init or "Aggiorna utenze" assigns it.
        /// </summary>
        public zenlelixAreaConsumo(zenlelixComponent component)
            : base(component, 0)
        {
        }

        /// <summary>
        /// Unlike the matching constructor of the runoff area, this one always runs init.
        /// </summary>
        public zenlelixAreaConsumo(zenlelixComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public zenlelixAreaConsumo(zenlelixComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }


        /// <summary>
        /// Base defaults first, then the template copy, then a generated "A" name and the
        /// "AreaConsumo" style, so the last two override anything the copy wrote.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            // Ingusso nuovi valori preventivi
            copyFrom(component.getObject(zenlelixType()));
            Nome = component.getNextName(zenlelixType(), "A");
            Stile = "AreaConsumo";
        }

        /// <summary>
        /// Caches the territory and rebuilds both shared lists on every call, replacing what any
        /// other instance stored.
        /// </summary>
        public override void init()
        {
            base.init();
            territorio = (zenlelixTerritorio)component.getTerritorio();

            _ListofRecapiti = getRecapitiAreeConsumo(Nome);
            _ListofProfiloConsumi = component.fillStringList(_ListofProfiloConsumi, 5074, "Nome");
        }

        public override string objectName()
        {
            return "AreaConsumo";
        }
        public override string objectListName()
        {
            return "AreaConsumo";
        }
        public override int zenlelixType()
        {
            return 538;
        }
        public override int zenlelixParent()
        {
            return 113;
        }
        public override string[] zenlelixParentRelation()
        {
            return new string[2] { "$ID", "1" };
        }

        public override int getIcon(int mode)
        {
            return 1206;
        }

        public override zenlelixRifInfo getRif()
        {
            return territorio.getChildRif();
        }
        public override zenlelixRifInfo getRif(double x, double y)
        {
            return territorio.getChildRif(x, y);
        }

        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {
            return zenlelixCheck.getTrue();
        }

        public override string getGeometryType(string viewtype)
        {
            if (viewtype.Equals("pianta") ||
                viewtype.Equals("mappa")) return "areale";
            return "";
        }
        public override bool HasEtichette()
        {
            return true;
        }

        public override string[] getNewObjectList(int drawmode)
        {
            if (drawmode == (int)zenlelixDrawMode.zenlelixDisegnoGIS)
                return new string[1] { "Crea da polilinee" };
            return null;
        }
        /// <summary>
        /// Only fixed fields are added to the base hidden list. Nothing here depends on the
        /// extension or the simulation environment.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> hide = new List<string>(base.getHideProperties());
            hide.AddRange(new string[] { "Tipologia", "Costo", "Tags", "TipoElemento", "Disabilitato", "X", "Y", "Z", "Piano", "rotZ" });
            return hide.ToArray();
        }
        /// <summary>
        /// For S=499.7 and Utenza=12 the first line reads "A3 (S=500 mq Utenza=12)". A second
        /// "-&gt;" line is added when Recapito is non-empty.
        /// </summary>
        public override string getTooltip(zenlelixDrawMode drawmode)
        {
            double S = getSuperficie();
            string strTip = Nome + " (S=" + S.ToString("0") + " mq Utenza=" + Utenza.ToString();
            strTip = strTip + ")";
            if (!Recapito.Equals("")) strTip = strTip + "\r\n->" + Recapito;
            return strTip;
        }
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            zenlelixAreaConsumo ac = (zenlelixAreaConsumo)zenlelixObj;
        }
        /// <summary>
        /// Any variable name containing "Utenza" is answered with the territory's population inside
        /// the first ring. Unlike the runoff area, there is no null check on territorio.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Contains("Utenza"))
            {
                double Utenza = 0;
                Utenza = territorio.getNumAbitanti(loadCoords(0));
                return Utenza;
            }
            else return value;
        }
        public override bool isGis()
        {
            return zenlelixTaskManager.app.getFlagGIS(getExt()) &&
                zenlelixGeoreferenziazione.canGeoreference(component);
        }

        public override void updateObjByGIS()
        {
            zenlelixGeoreferenziazione.updateObjByGIS(component, this, coords);
        }

        public override void updateObjByCAD()
        {
            zenlelixGeoreferenziazione.updateObjByCAD(component, this, coords);
        }

        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

        public override string getFilterImportData(int mode)
        {
            return "File di testo|*.csv;*.dat;*.txt";
        }

        /// <summary>
        /// The territory origin is read once before the loop, and 0 is used when there is no
        /// territory. The header line is skipped. Each data line is name;coords;receiver or
        /// ?;Utenza or ?. Lines with fewer than four fields are ignored. Convert.ToInt16 throws
        /// OverflowException for values outside -32768..32767.
        /// </summary>
        public override bool loadExternalData(string filename)
        {
            double x0 = territorio != null ? territorio.getX(0) : 0;
            double y0 = territorio != null ? territorio.getY(0) : 0;
            System.IO.StreamReader sr = new System.IO.StreamReader(filename);
            string str = sr.ReadLine();
            str = sr.ReadLine();
            while (!Equals(str, null))
            {
                if (str.Equals("") || str.Trim().Equals("") || str[0] == '#')
                {
                    str = sr.ReadLine();
                    continue;
                }

                string[] st = str.Split(';');
                if (st.Length >= 4)
                {
                    //lettura rete
                    zenlelixAreaConsumo ac = (zenlelixAreaConsumo)component.getObject(538, 0);
                    // Takes an instance from getObject(538, 0), then gives it a new row and
                    // defaults before the file's values are applied.
                    ac.createDataRow();
                    ac.setDefault();
                    ac.Nome = st[0];

                    string[] coordinate = st[1].Split(',');
                    // A malformed coordinate list stops the loop, so the lines after it are not
                    // imported, but the method still returns true.
                    if (coordinate.Length < 4 || coordinate.Length % 2 != 0) break;
                    point3D[] coords = new point3D[coordinate.Length / 2];

                    int j = 0;
                    for (int ind = 1; ind <= coordinate.Length; ind += 2)
                    {
                        // Same scaling as the runoff import: values are multiplied by 100, then
                        // shifted by the origin read before the loop.
                        coords[j] = new point3D(Convert.ToDouble(coordinate[ind - 1]) * 100, Convert.ToDouble(coordinate[ind]) * 100);
                        if (territorio != null)
                        {
                            coords[j].x -= x0;
                            coords[j].y -= y0;
                        }
                        j++;
                    }
                    ac.saveCoords(0, coords);

                    if (!st[2].Equals("?")) ac.Recapito = st[2];
                    else
                    {
                        ac.Recapito = ac.getRecapito();
                    }
                    // "?" does not assign Utenza here. It runs action 99 on the new object, which
                    // asks its Recapito object to calc "@Utenze".
                    if (!st[3].Equals("?")) ac.Utenza = Convert.ToInt16(st[3]);
                    else ac.ExecuteAction(this, 99, 0, 0, "");
                    component.addNewObject(ac);
                }
                str = sr.ReadLine();
            }
            sr.Close();
            // Fine
            return true;
        }

        public override bool setLocation(zenlelixDrawMode mode, double[] X, double[] Y, double[] Z, ref zenlelixObject.zenlelixNewObjectRequest req, int index)
        {
            return zenlelixRappresentazioneArea.setLocation(this, mode, X, Y, Z, false);
        }
        public override bool newGraphObject(zenlelixObject.zenlelixNewObjectRequest req)
        {
            return zenlelixRappresentazioneArea.newGraphObject(this, req);
        }
        public override double getSuperficie()
        {
            return zenlelixRappresentazioneArea.getSuperficie(loadCoords(0), 0.01);
        }

        /// <summary>
        /// "(non assegnato)" always comes first, followed by the link name of every type-143
        /// object. The list is therefore never empty, and its first entry is the default for both
        /// Recapito and getRecapito.
        /// </summary>
        public string[] getRecapitiAreeConsumo(string Nome)
        {
            List<string> arrDropDow = new List<string>();
            arrDropDow.Add("(non assegnato)");
            zenlelixObject[] Objects = component.getObjects(143);

            if (!Equals(Objects, null))
            {
                foreach (zenlelixObject a in Objects)
                    arrDropDow.Add(a.getLinkName());
            }
            return arrDropDow.ToArray();
        }

        /// <summary>
        /// Same nearest-midpoint search as the runoff area, but the names come from type-143
        /// objects and are looked up as type 115. Names that do not resolve to a type-115 element
        /// are skipped. If none match, the result stays "(non assegnato)".
        /// </summary>
        public string getRecapito()
        {
            double dist = -1;
            string sRecapitoID = _ListofRecapiti[0];
            point3D[] coords = loadCoords(0);
            if (coords == null)
                return sRecapitoID;
            point3D p1 = zenlelixRappresentazioneArea.getBaricentro(coords);
            for (int i = 1; i <= _ListofRecapiti.Length; i++)
            {
                zenlelixObject Obj = component.getElementByLinkName(115, _ListofRecapiti[i - 1]);
                if (!Equals(Obj, null))
                {
                    if (Obj.zenlelixType() == 115)
                    {
                        zenlelixEMTrasporto trasp = (zenlelixEMTrasporto)Obj;
                        point3D p2 = zenlelixRappresentazioneMultiLinea.getPointByProg(trasp, trasp.Lunghezza * 100 / 2, false);
                        double d = geometry.calcDist(p1, p2);
                        if (dist == -1 || d < dist)
                        {
                            dist = d;
                            sRecapitoID = _ListofRecapiti[i - 1];
                        }
                    }
                }
            }
            return sRecapitoID;
        }

        public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            return zenlelixRappresentazioneArea.getShape2D(this, mode, rif);
        }

        public override void draw(zenlelixDrawMode mode)
        {
            zenlelixRappresentazioneArea.draw(this, mode, false);
        }

        #region Properties

        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [Description("Superficie")]
        [Category("C) Geometria")]
        [Position(0, 1)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Superficie
        {
            // Recomputed from the geometry and stored on every read. There is no setter, so the
            // stored value cannot be entered by hand.
            get
            {
                return setVarD("Superficie", zenlelixRappresentazioneArea.getSuperficie(loadCoords(0), 0.01));
            }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Perimetro")]
        [Category("C) Geometria")]
        [Position(0, 1)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Perimetro
        {
            get
            {
                return setVarD("Perimetro", zenlelixRappresentazioneArea.getPerimetro(loadCoords(0)));
            }
        }

        [Description("Recapito")]
        [Category("A) Generale")]
        [Position(-1, 1)]
        [TypeConverter(typeof(objStringConverter))]
        public string Recapito
        {
            get
            {
                // Falls back to the first shared entry, which is "(non assegnato)" after init.
                // Before any init it falls back to "".
                if (_ListofRecapiti != null)
                    return getCheckString("Recapito", _ListofRecapiti[0]);
                return getCheckString("Recapito", "");
            }
            set
            {
                setVar("Recapito", value);
            }
        }

        [Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [FilterColor(true)]
        [Description("Utenza: abitanti,addetti,allievi")]
        [Category("A) Generale")]
        public int Utenza
        {
            get
            {
                return getVarI("Utenza");
            }
            set
            {
                setVar("Utenza", value);
            }
        }

        [Description("ProfiloConsumo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string ProfiloConsumo
        {
            get
            {
                // Falls back to the first profile name in the shared list, or "" when init has not
                // filled it.
                if (_ListofProfiloConsumi != null)
                    return getCheckString("ProfiloConsumo", _ListofProfiloConsumi[0]);
                return getCheckString("ProfiloConsumo", "");
            }
            set
            {
                setVar("ProfiloConsumo", value);
            }
        }
        #endregion

        /// <summary>
        /// Appends "Aggiorna utenze" to the base commands, numbered one past the current count and
        /// keyed by its title. Dictionary.Add throws ArgumentException if a command with that title
        /// is already present.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> lst = base.getCommands();
            if (lst == null) lst = new Dictionary<string, zenlelixActionCommand>();

            zenlelixActionCommand ui = new zenlelixActionCommand(component, this);
            ui.cmd = lst.Count + 1;
            ui.bSend2obj = true;
            ui.icon = 1332;
            ui.bDataListView = true;
            ui.title = "Aggiorna utenze";
            ui.bCADView = true;
            ui.bListAction = true;
            ui.bNoObjAction = true;
            lst.Add(ui.title, ui);
            return lst;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            if (action == 99)
            {
                if (bUpdateAut)
                {
                    zenlelixObject zenlelixObj = zenlelixObjectLink.getZenlelixObjectByKeyName(component, Recapito);
                    if (zenlelixObj != null)
                        zenlelixObj.calc(this, "@Utenze");
                }
                return true;
            }

            string ActKey = component.getCommandKey(getCommands(), action);
            if (ActKey.Equals("Aggiorna utenze"))
            {
                territorio = (zenlelixTerritorio)component.getTerritorio();
                
                if (territorio != null)
                {
                    zenlelixObject[] lst = component.getObjects(538);
                    if (lst != null)
                    {
                        foreach (zenlelixObject csob in lst)
                            csob.setVarD("Utenza", territorio.getNumAbitanti(csob.loadCoords(0)));
                    }
                }
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        public void setFirstPointVertex(zenlelixDrawMode mode, int index)
        {
            zenlelixRappresentazioneArea.setFirstPointVertex(this, mode, index);
        }
        /// <summary>
        /// Passes vertex moves by dx, dy straight to the area representation.
        /// </summary>
        public void moveVertex(zenlelixDrawMode mode, int index, double dx, double dy)
        {
            zenlelixRappresentazioneArea.moveVertex(this, mode, index, dx, dy);
        }
    }
}
