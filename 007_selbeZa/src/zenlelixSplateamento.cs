/*
 * Models a flat area at one height, Quota, drawn as a polygon through csiRappresentazioneArea,
 * with the ICsiPolyline vertex operations passed to the same helpers. The surface is recomputed
 * from vertex set 0 on each request. recalc stores the surface in "SupArea" and calls calcola.
 * calcola flattens the vertices to Quota and stores the "volume" that calcVolumeSurface returns
 * against "TerraIn". The "Triangoli" command and the own-type drawing both use type-500 objects
 * whose "Link" equals getLink(). init() must run first, because getRif and setLocation read the
 * territory it loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    public class csiSplateamento : csiAnnotation, ICsiPolyline
    {
        /// <summary>
        /// Stays null until init() runs, which the one-argument constructor and bInit false never
        /// do.
        /// </summary>
        private csiTerritorio territorio;
        public csiSplateamento(csiComponent component) : base(component)
        {

        }
        public csiSplateamento(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public csiSplateamento(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }
        public override void init()
        {
            base.init();
            territorio = (csiTerritorio)component.getObject(csiTerritorio.csiClass, 1);
            // Caches vertex set 0 in coords, while getSuperficie always reloads its own copy.
            coords = loadCoords(0);
        }
        /// <summary>
        /// Copies base values and Quota from an existing object of the same type, then takes the
        /// next free name for that type.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType());


        }
        /// <summary>
        /// An empty name gives an empty string. A name equal to the ID gets an "Area " prefix, so
        /// Nome "12" with ID 12 and surface 150.456 gives "Area 12(150.46)". The "#.##" format
        /// prints nothing for zero, giving "Area 12()".
        /// </summary>
        public override string ToString()
        {
            if (Nome.Equals(""))
                return "";
            if (Nome.Equals(ID.ToString()))
                return "Area " + Nome + "(" + getSuperficie().ToString("#.##") + ")";
            return Nome + "(" + getSuperficie().ToString("#.##") + ")";
        }

        public override string objectName()
        {
            return "Splateamento";
        }

        public override string objectListName()
        {
            return "Splateamenti";
        }

        public override int csiType()
        {
            return 172;
        }

        public override int csiParent()
        {
            return csiTerritorio.csiClass;
        }

        public override string[] csiParentRelation()
        {
            return new string[] { "$ID", "1" };
        }

        /// <summary>
        /// Mode -1 gives "USER", mode 0 gives the area_esterna.dwg block under the blocks path, and
        /// any other mode gives an empty string.
        /// </summary>
        public override string getBlockRef(int mode)
        {
            if (mode == -1)
                return "USER";
            else if (mode == 0)
                return component.getBlocksPath() + "area_esterna.dwg";
            else
                return "";
        }

        public override int getIcon(int mode)
        {
            return csiSystemIcons.line;
        }

        public override string getName()
        {
            return objectName() + " " + Nome;
        }

        public override string getGeometryType(string viewtype)
        {
            return "areale";
        }

        /// <summary>
        /// A name that differs from the ID replaces the "Splateamento &lt;name&gt;" heading.
        /// Surface and volume are rounded to whole numbers.
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string s1 = objectName() + " " + Nome;

            if (!Nome.Equals(ID.ToString()))
                s1 = Nome;

            return s1 + "\r\n" +
                "quota=" + Quota.ToString() + " m.s.l.m\r\n" +
                "Sup=" + getSuperficie().ToString("0") + "\r\n" +
                "Vol=" + Volume.ToString("0");
        }

        /// <summary>
        /// Adds position, rotation and classification fields to the base list, because the shape is
        /// held in the vertices.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> lst = new List<string>(base.getHideProperties());
            lst.AddRange(new string[] { "Piano", "rotZ", "Tipologia", "Costo", "Tags", "TipoElemento", "Disabilitato", "X", "Y", "Z", "X2", "Y2", "XLog", "YLog" });
            return lst.ToArray();
        }

        /// <summary>
        /// The "Crea da entità" query offered here in drawmode 0 is the one setLocation checks
        /// before taking Quota from the picked Z.
        /// </summary>
        public override string[] getNewObjectList(int drawmode)
        {
            if (drawmode == 0)
                return new string[] { "Crea da entità" };

            return null;
        }

        /// <summary>
        /// Uses the layer of the current style when that style exists and names a layer. Otherwise
        /// it uses the object name, always after the component prefix.
        /// </summary>
        public override string getLayerName(csiDrawMode mode)
        {
            csiStile stile = component.getStile(Stile);
            string name = component.getPrefixLayer() + objectName();
            if (stile != null && !stile.Layer.Equals(""))
                name = component.getPrefixLayer() + stile.Layer;
            return name;
        }

        public override csiRifInfo getRif()
        {
            return territorio.getChildRif();
        }

        public override csiRifInfo getRif(double x, double y)
        {
            return territorio.getChildRif(x, y);
        }

        /// <summary>
        /// A base failure is returned first. After that, a zero surface blocks every check mode
        /// except delete, so an empty area can still be removed.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            csiCheck c = base.getCheck(mode);
            if (!c.bResult)
                return c;
            if (mode != checkMode.delete && getSuperficie() == 0)
                return csiCheck.getFalse("La superficie dell'elemento è nulla");
            return csiCheck.getTrue();
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // Throws InvalidCastException if the source is not a csiSplateamento.
            csiSplateamento s1 = (csiSplateamento)csiObj;
            // Quota is the only value copied beyond what the base copies.
            Quota = s1.Quota;
        }
        /// <summary>
        /// Returns Quota at every x, y, because the area is a horizontal plane.
        /// </summary>
        public override double getZ(double x, double y)
        {
            return Quota;
        }

        /// <summary>
        /// Reads the vertices again on each call instead of using the cached coords, so vertex
        /// edits show at once.
        /// </summary>
        private double getSuperficie()
        {
            return csiRappresentazioneArea.getSuperficie(loadCoords(0), 0.01);
        }


        /// <summary>
        /// Refreshes the DTM first when one exists, then recomputes the volume.
        /// </summary>
        public void calcola()
        {
            csiDTM dtm = (csiDTM)component.getObject(csiDTM.csiClass, 1);
            if (dtm != null)
                dtm.onDTM();
            // Resets Volume first, so empty coordinates or a missing "volume" result leave it at 0
            // and never at a stale value.
            setVar("Volume", 0);
            point3D[] coords1 = loadCoords(0);
            if (!object.Equals(coords1, null) && coords1.Length != 0)
            {
                for (int num = 1; num <= coords1.Length; num++)
                {
                    // Gives every vertex the height Quota, so the polygon sent to
                    // calcVolumeSurface lies flat at that level.
                    coords1[num - 1].z = Quota;
                }
                var res = csiActionCommand.calcVolumeSurface(component, this, "TerraIn", coords1);
                if (res != null)
                {
                    string s = "0";
                    if (res.TryGetValue("volume", out s))
                        setVar("Volume", s);
                }
            }
        }

        /// <summary>
        /// SupArea is computed live from the vertices. Any other variable keeps the value passed
        /// in.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("SupArea"))
                return getSuperficie();
            return value;
        }

        public override bool recalc(string name)
        {
            if (!name.Equals("@activate"))
            {
                setVar("SupArea", getSuperficie());
                calcola();
            }
            return true;
        }

        /// <summary>
        /// Only Open commands with mode 0 or 1 get the Nome, Quota, SupArea and Volume columns.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if(ac.cmd==csiActionCommand.commandType.Open&&ac.mode<=1)
            {
                ac.columns = "Nome;Quota;SupArea;Volume";
            }
            return ac;
        }

        /// <summary>
        /// A null base dictionary becomes an empty one. "Triangoli" is numbered Count + 1, so with
        /// three base commands it gets 4.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dictionary = base.getCommands();
            if (object.Equals(dictionary, null))
                dictionary = new Dictionary<string, csiActionCommand>();

            csiActionCommand cacEdit;
            // Makes the base "Disegna" command, if present, appear in the edit and CAD views too.
            if (dictionary.TryGetValue("Disegna", out cacEdit))
            {
                cacEdit.bDataEditView = true; 
                cacEdit.bCADView = true;
            }

            csiActionCommand ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = dictionary.Count + 1;
            ac.bDataEditView = true;
            ac.icon = csiSystemIcons.watershed;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Triangoli";
            dictionary.Add(ac.title, ac);

            return dictionary;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string skey = component.getCommandKey(getCommands(), action);
            // Action 99 is handled before any title match and passes param3 to recalc as the
            // variable name.
            if (action == 99)
            {
                recalc(param3);
                return true;
            }
            else if (skey.Equals("Calcola"))
            {
                calcola();
                return true;
            }
            else if (skey.Equals("Triangoli"))
            {
                // Opens the list of type-500 objects whose Link equals this area's link. Control
                // then falls through to the base ExecuteAction, whose result is returned.
                csiActionCommand ac = new csiActionCommand(component, this);
                ac.cmd = csiActionCommand.commandType.Open;
                ac.filter = "Link='" + getLink() + "'";
                ac.ot_type = 500;
                ac.title = skey;
                component.switchCommand(ac);
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazioneArea.getShape2D(this, mode, rif);
        }

        public override void draw(csiDrawMode mode)
        {
            // When the view's draw object is of this type, only the linked type-500 objects are
            // drawn. If none exist, nothing is drawn at all.
            if (((mode.view).getObjectDraw() as csiObject).csiType() == csiType())
            {
                // disegno i triangoli
                csiObject[] objs = component.getObjects(500, "Link", getLink());
                if (objs != null)
                {
                    foreach (csiObject obj1 in objs)
                        obj1.draw(mode);
                    return;
                }
            }
            else
                csiRappresentazioneArea.draw(this, mode, false);
        }

        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
        {
            return csiRappresentazioneArea.setLocation(this, mode, X, Y, Z, false);
        }

        /// <summary>
        /// A "Crea da entità" request takes Quota from the picked Z. Otherwise Quota is the
        /// territory height in metres at the object's X and Y, rounded to two decimals, so 102.3456
        /// becomes 102.35.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, int index)
        {
            csiObject obj = component.getDrawObject(mode.view);
            csiRifInfo ri = getRif(obj);
            if (req.bQuery && req.query.Equals("Crea da entità"))
                setVar("Quota", Z);
            else
            {
                double d1 = territorio.quotaDefault;
                d1 = Math.Round(territorio.getZ(getX(mode.drawmode), getY(mode.drawmode), uSdM.m), 2);
                setVar("Quota", d1);
            }
            return true;
        }

        public override bool newGraphObject(csiNewObjectRequest req)
        {
            return csiRappresentazioneArea.newGraphObject(this, req);
        }

        /// <summary>
        /// Setting Stile to "Splateamento" makes getLayerName look up the style of that name.
        /// </summary>
        public override void onBeforeGraphCreate(csiNewObjectRequest req)
        {
            setVar("Stile", objectName());
        }


        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("Descrizione")]
        [System.ComponentModel.Category("A) Generale")]
        public string Descrizione
        {
            get
            {
                return getVarS("Descrizione");
            }
            set
            {
                setVar("Descrizione", value);
            }
        }

        /// <summary>
        /// Stored under "Quota". It is read by getZ and calcola and shown in the tooltip.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Quota di splateamento")]
        [System.ComponentModel.Category("B) Posizione")]
        public double Quota
        {
            get
            {
                return getVarD("Quota");
            }
            set
            {
                setVar("Quota", value);
            }
        }

        [SdM(uSdM.mq, uSdM.ftsq)]
        [System.ComponentModel.DisplayName("Superficie area")]
        [System.ComponentModel.Description("Superficie  dell'area. Può essere impostata a piacere, ma se si usa il pulsante a destra si calcola la superficie immessa graficamente")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupArea
        {
            // Read-only here. recalc writes it through setVar, and calc returns the live surface.
            get
            {
                return getVarD("SupArea");
            }
        }

        [SdM(uSdM.mc, uSdM.mc)]
        [System.ComponentModel.DisplayName("Volume di sbancamento")]
        [System.ComponentModel.Description("Volume di calcolo di sbancamento")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Volume
        {
            // Read-only here, written only by calcola through setVar.
            get
            {
                return getVarD("Volume");
            }
        }
        public void setFirstPointVertex(csiDrawMode mode, int index)
        {
            csiRappresentazioneArea.setFirstPointVertex(this, mode, index);
        }
        public point3D getVertex(int index) { return csiRappresentazioneArea.getVertex(this, index); }
        public void removeVertex(int index) { csiRappresentazioneArea.removeVertex(this, index); }
        /// <summary>
        /// Accepts every polyline operation by returning an empty string.
        /// </summary>
        public string checkOperation(csiDrawMode mode, csiPolylineOperation op) { return ""; }
        /// <summary>
        /// Length comes from the multi-line helper and not from the area helper.
        /// </summary>
        public double getLunghezza(bool b3D) { return csiRappresentazioneMultiLinea.getLunghezza(this, b3D); }
    }
}
