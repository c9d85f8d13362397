/*
 * Provides a pressurized water network component and its node object type. csiRetiPressione
 * registers the network object types and builds some of them by type code. It answers whether the
 * network is in simulation mode by asking the single network object at index 1, and it sends INP
 * import to that same object. csiRPNodo keeps every property in its data row through
 * getVar/setVar. Its Tipo value (junction, source, tank or emitter) decides the hidden properties,
 * the tooltip text, the prompts shown on graphic creation and the list-table columns. Moving a
 * node rewrites the end points of the sections that name it as Origine or Recapito, so the drawn
 * links stay attached.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization.Formatters.Binary;
using System.Timers;
using System.Linq;
using Newtonsoft.Json;

namespace selbeZa
{
    /// <summary>
    /// Component for pressurized networks: it registers the RP object types, creates objects on
    /// demand and routes import and export through the single network object.
    /// </summary>
    public class csiRetiPressione : csiComponent
    {
        csiRPRete rete=null;

        public csiRetiPressione(string path) : base(path, "") { }
        /// <summary>
        /// Registers one prototype of each RP type, then lets every sub-component register its own
        /// types, and only after that builds the data set and resets the warning list.
        /// </summary>
        public override void registerObjects()
        {
            base.registerObjects();
            // ricorda: registrare tutto anche in getObject
            registerObject(new csiRPRete(this));
            registerObject(new csiRPNodo(this));
            registerObject(new csiRPTratto(this));
            registerObject(new csiRPPattern(this)); // Distribuzioni di consumo
            registerObject(new csiRPControllo(this));
            registerObject(new csiRPCurva(this));
            registerObject(new csiRPQualita(this));

            if (wizardData != null) wizardData = null;
            // Null entries in subComponents are skipped. Each remaining sub-component gets its
            // back-reference through setComponent before its registerObjects call, so it can reach
            // this component while it registers.
            foreach (ISubComponent ss in subComponents)
            {
                if (ss != null)
                {
                    ss.setComponent(this);
                    ss.registerObjects();
                }
            }
            // --> Per creare i datarow dei componenti
            createDataSet();
            // A fresh empty warning list replaces any previous one each time registration runs.
            warnings = new List<csiObjectMsgLink>();
        }
        public override int getRootImage()
        {
            return 176;
        }
        /// <summary>
        /// Only pattern, curve and quality objects are constructed here with the given index; every
        /// other type code is left to the base class.
        /// </summary>
        public override csiObject getObject(int ot_type, int index, bool bInit)
        {
            csiObject obj = null;
            switch (ot_type)
            {
                case (int)csiOT.RPPattern:
                    obj = new csiRPPattern(this, index); break;
                case (int)csiOT.RPCurve:
                    obj = new csiRPCurva(this, index); break;
                case (int)csiOT.RPQuality:
                    obj = new csiRPQualita(this, index); break;
                default:
                    obj = base.getObject(ot_type, index, bInit);
                    break;
            }
            // The data row is created for every non-null result, including objects built by the
            // base class, so callers always receive an object with a row.
            if (!Object.Equals(obj, null)) obj.createDataRow();
            return obj;
        }


        public override string getVersion()
        {
            return "1.0.1";
        }
        public override string getInfo()
        {
            return "Reti in pressione";
        }
        public override int getCodeApp()
        {
            return (int)csiApp.RetiPressione;
        }
        public override string getDriverName()
        {
            return "RetiPressione";
        }
        public override string getObjectPrefix()
        {
            return "RP";
        }
        public override csiObject getMainObject()
        {
            return getRete();
        }
        /// <summary>
        /// Always asks for index 1 of the network type, so every caller that uses this shares one
        /// network object; onLoad enforces that single object with checkSingleObj.
        /// </summary>
        public csiRPRete getRete()
        {
            // Creo oggetto Rete sempre di tipo 5075
            return (csiRPRete)getObject((int)csiOT.RPNetwork, 1);
        }
        /// <summary>
        /// Tree nodes captioned "Controlli" or "Distribuzioni di consumo" can be added only while
        /// the network is in simulation mode; any other caption is decided by the base class.
        /// </summary>
        public override bool canAddNode(csiDataNode node)
        {
            if(node.caption== "Controlli" || node.caption == "Distribuzioni di consumo") return IsSimulation();
            return base.canAddNode(node);
        }
        /// <summary>
        /// Looks up the network the same way getRete does and returns false when no network object
        /// exists, so callers need no null check.
        /// </summary>
        public bool IsSimulation()
        {
            csiRPRete rete = (csiRPRete)getObject((int)csiOT.RPNetwork, 1);// Creo oggetto Rete sempre di tipo 5075
            if (rete != null) return rete.IsSimulation();
            return false;
        }
        /// <summary>
        /// The modified flag is cleared after checkSingleObj runs, so the document reads as
        /// unmodified after a load even when that check changed data.
        /// </summary>
        public override void onLoad(bool bNew)
        {
            base.onLoad(bNew);
            checkSingleObj((int)csiOT.RPNetwork);
            setModified(false);
        }
        /// <summary>
        /// The mode argument is ignored. Messages are cleared first, so only the messages from this
        /// import remain. Nothing is imported when there is no network object.
        /// </summary>
        public override void importFrom(string filename, int mode)
        {
            clearMessages();

            csiRPRete rete = getRete();
            if (rete != null) rete.importINP(filename);
        }
        /// <summary>
        /// Copies the base export list and adds the "Acquedotto" entry only when
        /// csiTaskManager.test is set.
        /// </summary>
        public override csiMenu[] getExportTask()
        {
            List<csiMenu> menus = new List<csiMenu>(base.getExportTask());
            if (csiTaskManager.test) menus.Add(new csiMenu("Acquedotto", "ExportAcq"));
            return menus.ToArray();
        }
        /// <summary>
        /// Does nothing when the "Acquedotto" domain is not found. The target file is the active
        /// file with its extension replaced, for example "rete.inp" becomes "rete.acq". If that
        /// file exists and the user declines to overwrite it, the method returns before any
        /// component is created.
        /// </summary>
        public void ExportToAcqNet()
        {
            csiDomainInfo dom=csiTaskManager.findDomain("Acquedotto");
            if(dom!=null)
            {
                string filename = Path.ChangeExtension(getActiveFileName(0), "acq");
                // Controllo esistenza file
                if (File.Exists(filename)) { if (!csiActionCommand.ShowQueryYesNo(this, this, "Il file esiste. Lo sovrascrivo?")) return; }
                // Creo componente acquedotto
                csiComponent cmp = csiTaskManager.CreateNewComponent(dom, filename,false);
                // Copio i dati
                if (cmp != null)
                {
                    makeReteAcq(cmp);
                }
            }
        }
        void makeReteAcq(csiComponent cmp)
        {
            csiObject[] pts = getObjects((int)csiOT.RPSection);
        }
    }
    /// <summary>
    /// Network node. Its Tipo value is one of the four names in _ListofTipo, and most of its
    /// behaviour branches on that value.
    /// </summary>
    public class csiRPNodo : csiObject
    {
        /// <summary>
        /// Property-grid category names used by the Category attributes on the properties below.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catPositione = "B) Posizione";
        public const string catGeometria = "C) Geometria";
        public const string catIdrauliche = "D) Caratteristiche idrauliche";
        public const string catRisultati = "R) Risultati";
        public const string catSorgente = "S) Sorgente";// o nodo iniziale
        public const string catSerbatoio = "T) Serbatoio";
        /// <summary>
        /// The order matters: index 0 is the default type used by the Tipo getter and by add, and
        /// indexes 1 to 3 are chosen by onBeforeGraphCreate from the creation query.
        /// </summary>
        public static string[] _ListofTipo = new string[] { "giunzione", "sorgente", "serbatoio", "erogatore"};
        /// <summary>
        /// Shared by every node and refilled by init from the component's style objects; while it
        /// is null, Stile reads as "(non assegnato)".
        /// </summary>
        public static string[] _ListofStili = null;

        /// <summary>
        /// This constructor skips init, which leaves the shared style list untouched; add and
        /// registration use it.
        /// </summary>
        public csiRPNodo(csiComponent component) : base(component) { }
        public csiRPNodo(csiComponent component, int index) : base(component, index) { init(); }
        public csiRPNodo(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }
        /// <summary>
        /// A name is generated only outside loading, so names read from a file are kept. It is
        /// drawn from the node, link and pipe types together, which keeps names distinct across all
        /// three. The style starts as "RPNodo"; onBeforeGraphCreate later sets it to "Nodo" for
        /// graphic creation.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            HasCoords = true;
            if (!csiComponent.bLoading) Nome = component.getNextName(new int[] { (int)csiOT.RPNode, (int)csiOT.RPLink, (int)csiOT.RPPipe }, "Nome", "");
            Stile = objectName();
        }
        /// <summary>
        /// Refills the shared style list before the style is checked. An empty or "(non assegnato)"
        /// style is replaced with "RPNodo".
        /// </summary>
        public override void init()
        {
            base.init();
            _ListofStili = component.fillStringList(_ListofStili, (int)csiOT.RPStyle, "Nome", "Elemento", objectName(), true);
            if (Stile.Equals("") || Stile.Equals("(non assegnato)")) setVar("Stile", objectName());
        }
        public override string objectName()
        {
            return "RPNodo";
        }
        public override string objectListName()
        {
            return "Nodi";
        }
        public override int csiType()
        {
            return (int)csiOT.RPNode;
        }
        public override int getIcon(int mode)
        {
            return (int)csiIcons.RPNode;
        }
        /// <summary>
        /// For a junction the tooltip has several lines, with values formatted to at most two
        /// decimals. For example, Nome "N1", Z 12.345 and Qm 0 give "Nodo.N1", "Quota: 12.35 m" and
        /// the H line. The demand line and its pattern appear only when Qm is non-zero. A source
        /// shows only its Ht, a tank only its name, and an emitter gets an empty string.
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string tips = "";
            if(Tipo== "giunzione") {
                tips = "Nodo."+Nome;
                tips += "\nQuota: " + Z.ToString("0.##")+" m";
                if(Qm!=0) {
                    tips += "\nQ: " + Qm.ToString("0.##") + " l/s";
                    if (!Pattern.Equals("")) tips += " Distrizuzione: " + Pattern;
                }
                tips += "\nH: " + H.ToString("0.##") + " m";

            }else if (Tipo == "sorgente") tips = "Sorgente."+Nome+" (H=" + Ht.ToString("0.##") + " m)";
            else if (Tipo == "serbatoio") tips = "Serbatoio."+Nome;

            return tips;
        }
        public void setZ(double z)
        {
            Z = z;
        }
        public double getZ()
        {
            return Z;
        }      
        /// <summary>
        /// Qh2o, Lat and Lng are always hidden. Each type then hides the fields that do not apply
        /// to it; a source, for example, hides Ke, Qm, Z and Pr because it is described by Ht. The
        /// cast assumes the owning component is a csiRetiPressione; any other component makes "as"
        /// yield null and the call throw.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> hides = new List<string> (base.getHideProperties());
            hides.AddRange(new string[] { "Qh2o", "Lat", "Lng" });

            if (Tipo == "giunzione")
                hides.AddRange(new string[] { "Ke", "Ht" });
            else if (Tipo == "sorgente") 
                hides.AddRange(new string[] { "Ke", "Qm", "Z", "Pr" });
            else if (Tipo == "serbatoio")
                hides.AddRange(new string[] { "Ke", "Ht", "Qm" });
            else if(Tipo == "erogatore")
                hides.AddRange(new string[] { "Ht", "Qm" });

            if (!(component as csiRetiPressione).IsSimulation())
                hides.AddRange(new string[] { "Distribuzione" });

            return hides.ToArray();
        }
        /// <summary>
        /// This default creation label and the three labels in getNewObjectList are the query
        /// strings that onBeforeGraphCreate and onAfterGraphCreate compare against.
        /// </summary>
        public override string getNewObjectName()
        {
            return "Crea nodo giunzione";
        }
        public override string[] getNewObjectList(int drawmode)
        {
            return new string[] { "Crea nodo sorgente", "Crea nodo serbatoio", "Crea nodo erogatore" };

        }
        /// <summary>
        /// Any property name ending in "Distribuzione" opens a picker over pattern objects and
        /// returns the chosen object's Nome. If nothing is picked, the current value is kept.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.EndsWith("Distribuzione"))
            {
                csiObject obj = csiActionCommand.SelectByListEditor(component, this, "Seleziona distribuzione", (int)csiOT.RPPattern, "",true);
                if (obj != null) return obj.getVarS("Nome");
                return value;
            }
            else return base.find(sender, varname, value);
        }
        public override string getName()
        {
            return Nome;
        }
        public override string getPropKeyName()
        {
            return "Nome";
        }
        /// <summary>
        /// The duplicate check runs only on insert and comes first, so an empty name that already
        /// exists reports "Nome già presente". An empty name fails in every mode.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome già presente");
            else if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non presente");
            else return csiCheck.getTrue();
        }
        /// <summary>
        /// Linear scan that returns the first object whose planar distance from pt is strictly
        /// below prec; Z is ignored. For a node at (10,10) and pt (13,14), dst is 5, so prec 5
        /// finds nothing and prec 5.1 returns that node. Every object of ot_type is cast to
        /// csiRPNodo, so the type must hold node objects.
        /// </summary>
        public static csiRPNodo find(csiComponent component, int ot_type, point3D pt, double prec)
        {
            csiObject[] pts = component.getObjects((int)ot_type);
            if (!Object.Equals(pts, null))
            {
                for (int i = 1; i <= pts.Length; i++)
                {
                    csiRPNodo p = (csiRPNodo)pts[i - 1];
                    double dst = Math.Sqrt(Math.Pow(p.X - pt.x, 2) + Math.Pow(p.Y - pt.y, 2));
                    if (dst < prec) return p;
                }
            }
            return null;
        }
        /// <summary>
        /// Looks in node, then link, then pipe objects, and the first match wins. A missing name
        /// returns null. A link or pipe match is cast to csiRPNodo, so that cast throws unless
        /// those objects are csiRPNodo instances.
        /// </summary>
        public static csiRPNodo find(csiComponent component, string Nome)
        {
            csiObject obj = component.getObject((int)csiOT.RPNode, "Nome", Nome);
            if (obj != null) return (csiRPNodo)obj;
            obj = component.getObject((int)csiOT.RPLink, "Nome", Nome);
            if (obj != null) return (csiRPNodo)obj;
            obj = component.getObject((int)csiOT.RPPipe, "Nome", Nome);
            return (csiRPNodo)obj;
        }
        public override string getStyle()
        {
            return Stile;
        }
        /// <summary>
        /// True only when the application has the GIS flag for this file extension and the
        /// component can be georeferenced; setLocation uses it to decide whether a CAD placement
        /// also updates the GIS position.
        /// </summary>
        public virtual bool isGis()
        {
            return csiTaskManager.app.getFlagGIS(getExt()) && csiGeoreferenziazione.canGeoreference(component);
        }

        /// <summary>
        /// Builds a junction without prompts. The data row is created first, then the defaults are
        /// applied, then the given values overwrite them, so the generated name is replaced by
        /// Name. Tipo is always set to the first list entry.
        /// </summary>
        public static csiRPNodo add(csiComponent component, string Name, double X, double Y, string Description, string Tag,double Z,double Qm, string Pattern, double Ke)
        {
            csiRPNodo rp = new csiRPNodo(component);
            rp.createDataRow();
            rp.setDefault();
            rp.Nome = Name;
            rp.X = X;
            rp.Y = Y;
            rp.Tipo = _ListofTipo[0];
            rp.Descrizione = Description;
            rp.Tag = Tag;
            rp.Z = Z;
            rp.Qm = Qm;
            rp.Pattern = Pattern;
            rp.Ke = Ke;
            component.addNewObject(rp);
            return rp;
        }
        /// <summary>
        /// Every graphic creation starts with the "Nodo" style. At most one query string can match,
        /// and a match switches both Tipo and the style to that kind of node.
        /// </summary>
        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            setVar("Stile", "Nodo");
            if (req.query != null && req.query.Equals("Crea nodo sorgente"))
            {
                setVar("Tipo", _ListofTipo[1]);
                setVar("Stile", "Sorgente");
            }
            if (req.query != null && req.query.Equals("Crea nodo serbatoio"))
            {
                setVar("Tipo", _ListofTipo[2]);
                setVar("Stile", "Serbatoio");
            }
            if (req.query != null && req.query.Equals("Crea nodo erogatore"))
            {
                setVar("Tipo", _ListofTipo[3]);
                setVar("Stile", "Erogatore");
            }
        }
        /// <summary>
        /// Each branch prompts with the current value as the default, and an empty answer leaves
        /// the value unchanged. A query of exactly "Crea nodo" asks for demand Qm; the source, tank
        /// and emitter queries ask for elevation Z.
        /// </summary>
        public override void onAfterGraphCreate(csiObject.csiNewObjectRequest req)
        {
            if (req.query != null && req.query.Equals("Crea nodo"))
            {
                string erogazione = ExtConvert.ToString(Qm);
                erogazione = csiActionCommand.getInputNumber(component, this, "Erogazione", "", erogazione, 250);
                if (!erogazione.Equals("")) Qm = ExtConvert.ToDouble(erogazione);
            }
            else if (req.query != null && req.query.Equals("Crea nodo sorgente"))
            {
                string quota = ExtConvert.ToString(Z);
                quota = csiActionCommand.getInputNumber(component, this, "Quota", "", quota, 250);
                if (!quota.Equals("")) Z = ExtConvert.ToDouble(quota);
            }
            else if (req.query != null && req.query.Equals("Crea nodo serbatoio"))
            {
                string quota = ExtConvert.ToString(Z);
                quota = csiActionCommand.getInputNumber(component, this, "Quota", "", quota, 250);
                if (!quota.Equals("")) Z = ExtConvert.ToDouble(quota);
            }
            else if (req.query != null && req.query.Equals("Crea nodo erogatore"))
            {
                string quota = ExtConvert.ToString(Z);
                quota = csiActionCommand.getInputNumber(component, this, "Quota", "", quota, 250);
                if (!quota.Equals("")) Z = ExtConvert.ToDouble(quota);
            }
        }
        /// <summary>
        /// Moves the stored X and Y, then calls updateLink so connected sections follow the node in
        /// the current draw mode.
        /// </summary>
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            X += dx;
            Y += dy;
            updateLink(mode);
        }

        /// <summary>
        /// Prepares an action command around a fresh object of this type at index 0, with its data
        /// row and defaults, and applies onBeforeGraphCreate before the command starts so Tipo and
        /// Stile are set while it is placed. When switchCommand returns a non-null result,
        /// onAfterGraphCreate runs its prompts and the method returns false; a null result returns
        /// true.
        /// </summary>
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            // 1. Creare il comando per la creazione dell'oggetto
            req.ac = new csiActionCommand();
            req.ac.cmd = 8;
            req.ac.target = req.view;
            req.ac.csiObj = component.getObject(csiType(), 0);
            req.ac.csiObj.createDataRow();
            req.ac.csiObj.setDefault();
            req.ac.ot_type = csiType();
            req.ac.req = req;
            req.ac.component = component;

            if (req.ac != null && req.ac.csiObj != null) req.ac.csiObj.onBeforeGraphCreate(req);
            // 2. chiamare il comando
            if (!Object.Equals(component.switchCommand(req.view, req.ac), null)) 
            {
                if (req.ac != null && req.ac.csiObj != null) req.ac.csiObj.onAfterGraphCreate(req);
                return false;
            }
            else return true;
        }
        /// <summary>
        /// In CAD mode the coordinates are set, Z is reset to 0, and the GIS position is updated
        /// when isGis allows it. In GIS mode the coordinates are set and the georeference is always
        /// updated from GIS. Both updates receive the Z parameter, not the stored value.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            csiObject dr = component.getDrawObject(mode.view);
            csiRifInfo rif = null;
            if(mode.drawmode==(int)csiDrawModeType.cad)
            {
                setX(mode.drawmode, X);
                setY(mode.drawmode, Y);
                double val = 0;
                // Solo nel caso di sola quota non deve dipendere dal riferimento (dr.z)
                if (req != null && req.bQuery) val = 0;
                setZ(val);
                if (isGis()) csiGeoreferenziazione.updateObjByCAD(component, this, new point3D(X, Y, Z));

            }
            else if (mode.drawmode == (int)csiDrawModeType.gis)
            {
                setX(mode.drawmode, X);
                setY(mode.drawmode, Y);
                double val = 0;
                setZ(val);
                csiGeoreferenziazione.updateObjByGIS(component, this, new point3D(X, Y, Z));

            }

            // Impostazione quota
            if (req != null && req.bQuery && (req.query.Equals("Crea da entità") || req.query.Equals("Crea da layer"))) setZ(Z);
            else setZ(0);
            // Quota indipendente da CAD
            if (req != null && req.bQuery && req.query.Equals("Crea con quota"))
            {
                string quota = csiActionCommand.getInputNumber(component, this, "Quota[m.s.l.m.]", "", ExtConvert.ToString(getZ()), 100);
                if (!quota.Equals("")) setZ(ExtConvert.ToDouble(quota));
            }
            return true;
        }
        /// <summary>
        /// Keeps the sections attached to this node when it moves or is redrawn.
        /// </summary>
        public void updateLink(csiDrawMode mode)
        {
            string Name=Nome;
            // Single quotes are doubled for the filter expression, so the name "N'1" becomes
            // "N''1" and the quoted filter is not cut short.
            string filterName = Name != null ? Name.Replace("'", "''") : Name;
            int[] tratti = new int[] { (int)csiOT.RPSection };
            for (int i = 1; i <= tratti.Length; i++)
            {
                csiObject[] objs = component.getObjectsFS(tratti[i - 1], "Origine='" + filterName + "' OR Recapito='" + filterName + "'", "");
                if (objs != null)
                {
                    foreach (csiObject obj in objs)
                    {
                        // A section that starts here gets its first point replaced and one that
                        // ends here gets its last point replaced. Because of the else-if, a
                        // section whose Origine and Recapito both equal this name only has its
                        // first point moved. Sections with fewer than two points are left as they
                        // are.
                        if (obj.getVarS("Origine").Equals(Name))
                        {
                            point3D[] pts = obj.loadCoords(mode.drawmode);
                            if (pts != null && pts.Length >= 2)
                            {
                                pts[0] = new point3D(getX(mode.drawmode), getY(mode.drawmode));
                                obj.saveCoords(mode.drawmode, pts);
                                obj.redraw();
                            }
                        }
                        else if (obj.getVarS("Recapito").Equals(Name))
                        {
                            point3D[] pts = obj.loadCoords(mode.drawmode);
                            if (pts != null && pts.Length >= 2)
                            {
                                pts[pts.Length-1] = new point3D(getX(mode.drawmode), getY(mode.drawmode));
                                obj.saveCoords(mode.drawmode, pts);
                                obj.redraw();
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The default block is "EpanetNode.dwg" at scale 1. A style whose plan view is "Blocco"
        /// supplies its own block and scale. An empty or "(non assegnato)" block returns null,
        /// which makes draw skip the node.
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiStile st = component.getStile(Stile);
            string block = "EpanetNode.dwg";
            double scala = 1;
            if (st != null)
            {
                if (st.VistaPianta.Equals("Blocco"))
                    { block = st.BloccoPianta; scala = st.ScalaBloccoPianta; }
            }

            csiShape2D shape = new csiShape2D(this);
            if (block.Equals("") || block.Equals("(non assegnato)")) return null;
            else
            {
                if (mode.drawmode == (int)csiDrawModeType.cad)
                {
                 
                    string fileBlock = component.getBlocksPath() + block;
                    // Verifico file dwg
                    if (Path.GetExtension(block).Equals(""))
                        fileBlock = component.getBlocksPath() + block + "\\" + block + ".xy.dwg";
                    if (!File.Exists(fileBlock)) return null;

                    shape.setBlock(fileBlock, scala, scala, 0, "");
                    shape.setTooltip(getTooltip(mode));
                    shape.setLink(csiType(), ID);
                    shape.translate(X, Y);
                }
                return shape;
            }
        }
        /// <summary>
        /// Switches to the node's layer and restores the previous layer at the end, so later
        /// drawing keeps its own layer.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
                csiObject dr = component.getDrawObject(mode.view);
                mode.view.addLayer(getLayerName(mode), csiColor.foreground, (int)csiStyle.Normal);
                string lname = mode.view.changeLayer(getLayerName(mode));

                
                component.drawReferences(mode, getLink());

                // In quote prospettiche il disegno deve essere diverso
                if (mode.drawmode == (int)csiDrawModeType.cad)
                {
                    csiRifInfo rif = getRif(dr);
                    csiShape2D shape = getShape2D(mode, rif);
                    if (!Object.Equals(shape, null)) shape.draw(mode.cadView());
                }
                else if(mode.drawmode== (int)csiDrawModeType.gis)
                {
                    mode.view.setTooltip(getTooltip(mode));
                    mode.view.setLink(getLink());

                    // In GIS mode the style's map image is loaded as the point symbol. Any load or
                    // cast failure is caught and ignored, and the point is still added with a null
                    // bitmap.
                    Bitmap bmp = null;
                    csiStile st = this.component.getStile(this.Stile);
                    if (st != null && !st.ImmagineMappa.Equals(""))
                    {
                        try
                        {
                            Image img = Image.FromFile(component.getMapImagesPath() + st.ImmagineMappa);
                            bmp = (Bitmap)img;
                        }
                        catch { };
                    }
                    mode.gisView().addPoint(getX(mode.drawmode), getY(mode.drawmode), bmp);
                }

                    mode.view.changeLayer(lname);
        }
        /// <summary>
        /// Commands are keyed by their title. Dictionary.Add throws on a duplicate key, so none of
        /// these titles may already be in the base dictionary. The chart command is added only in
        /// simulation mode.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> colGenerale = base.getCommands();
            if (Object.Equals(colGenerale, null)) colGenerale = new Dictionary<string, csiActionCommand>();

            // Mi ci vuole un pulsante per editare il contenuto dell’oggetto nel data editor
            csiActionCommand ac = new csiActionCommand(component, this);
            ac.cmd = (int)csiCmds.view;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Proprietà";
            ac.icon = (int)csiIcons.Property;
            ac.bCADView = true;
            ac.bDataListView = true;
            ac.bGISView = true;
            colGenerale.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = (int)csiCmds.action;
            ac.cmd_cad = (int)csiCmds.update;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Aggiorna";
            ac.icon = (int)csiIcons.Update;
            ac.bCADView = true;
            ac.bDataEditView = true;
            ac.bGISView = true;
            ac.drawmode = 1;
            colGenerale.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = (int)csiCmds.action;
            ac.cmd_cad = (int)csiCmds.localize;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Localizza";
            ac.icon = (int)csiIcons.Localize;
            ac.bDataEditView = true;
            ac.bDataListView = true;
            colGenerale.Add(ac.title, ac);

            if ((component as csiRetiPressione).IsSimulation())
            {
                // Grafico
                ac = new csiActionCommand(component, this);
                ac.cmd = (int)csiCmds.chart;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.title = "Grafico";
                ac.icon = (int)csiIcons.Chart;
                ac.bDataEditView = true;
                ac.bCADView = true;
                ac.bDataListView = true;
                ac.bGISView = true;
                colGenerale.Add(ac.title, ac);
            }

            // Five table menus follow. Each mode value 0 to 4 is matched by checkActionCommand to
            // its column list, and each filter compares Tipo against a name that must stay equal
            // to the entries of _ListofTipo.
            ac = new csiActionCommand(component, this);
            ac.cmd = (int)csiCmds.menu;
            ac.bRO = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.mode = 0;
            ac.title = "Tutti i nodi";
            ac.menu_group = "Tabelle";
            ac.icon = (int)csiIcons.Table;
            ac.bDataListView = true;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            ac.filter="";
            colGenerale.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = (int)csiCmds.menu;
            ac.bRO = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.mode = 1;
            ac.title = "Nodi giunzione";
            ac.menu_group = "Tabelle";
            ac.icon = (int)csiIcons.Table;
            ac.bDataListView = true;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            ac.filter="Tipo='giunzione'";
            colGenerale.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = (int)csiCmds.menu;
            ac.bRO = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.mode = 2;
            ac.title = "Nodi sorgente";
            ac.menu_group = "Tabelle";
            ac.icon = (int)csiIcons.Table;
            ac.bDataListView = true;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            ac.filter = "Tipo='sorgente'";
            colGenerale.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = (int)csiCmds.menu;
            ac.bRO = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.mode = 3;
            ac.title = "Nodi serbatoio";
            ac.menu_group = "Tabelle";
            ac.icon = (int)csiIcons.Table;
            ac.bDataListView = true;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            ac.filter = "Tipo='serbatoio'";
            colGenerale.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = (int)csiCmds.menu;
            ac.bRO = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.mode = 4;
            ac.title = "Nodi erogatori";
            ac.menu_group = "Tabelle";
            ac.icon = (int)csiIcons.Erogatore;
            ac.bDataListView = true;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            ac.filter = "Tipo='erogatore'";
            colGenerale.Add(ac.title, ac);

            return colGenerale;
        }
        /// <summary>
        /// Sets the table columns of menu commands from the mode chosen in getCommands; a mode
        /// outside 0 to 4 leaves the columns unchanged. Commands that are not menus pass through as
        /// they are.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)csiCmds.menu)
            {
                if (ac.mode == 0) ac.columns = "Nome;X;Y;Tipo;Z";
                else if (ac.mode == 1) ac.columns = "Nome;X;Y;Z;Qm;H;Pr";
                else if (ac.mode == 2) ac.columns = "Nome;X;Y;Ht;H;Pr";
                else if (ac.mode == 3) ac.columns = "Nome;X;Y;Z;H;Pr";
                else if (ac.mode == 4) ac.columns = "Nome;X;Y;Ke;H;Pr";
            }
            return ac;
        }
        public override string[] getChartList()
        {
            return new string[] { "Demand", "Head", "Pressure" };
        }
        /// <summary>
        /// Modes 1, 2 and 3 read the simulation fields ActualDemand, TotalHead and Pressure, in the
        /// same order as getChartList; any other mode returns null.
        /// </summary>
        public override csiChartData getChartData(csiChartMode mode)
        {
            csiChartData chart = null;
            if (mode.mode == 1) chart = component.getSimulChartData(mode, this, "ActualDemand");
            else if (mode.mode == 2) chart = component.getSimulChartData(mode, this, "TotalHead");
            else if (mode.mode == 3) chart = component.getSimulChartData(mode, this, "Pressure");
            return chart;
        }

        /// <summary>
        /// Gives Tipo and Stile a closed drop-down list. Tipo uses the fixed type list and Stile
        /// the shared style list, which may still be null before init; every other property gets no
        /// list.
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
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipo);
                else if (context.PropertyDescriptor.Name.Equals("Stile"))
                {
                    return new TypeConverter.StandardValuesCollection(_ListofStili);
                }
                return null;
            }
        }

        /// <summary>
        /// The value is stored only when checkPrimaryKey accepts it; otherwise showPrimaryKey is
        /// called and the old name stays.
        /// </summary>
        [Description("Nome"), Category(catGenerale)]
        [Position(1, 1, 1)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set
            {
                if (checkPrimaryKey("Nome", value))
                    setVar("Nome", value);
                else showPrimaryKey("Nome");
            }
        }
        [Description("Stile"), Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Stile
        {
            // Reads the placeholder until the shared list is filled. Otherwise the first list
            // entry is passed as the fallback, which requires the list to hold at least one style.
            // The setter redraws so the new symbol shows at once.
            get { if (_ListofStili != null) return getCheckString("Stile", _ListofStili[0]); else return "(non assegnato)"; }
            set { setVar("Stile", value); redraw(); }
        }
        [DisplayName("Coordinate?")]
        [Description("Ha le corrdinate"), Category(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter))]
        [Extended]
        public bool HasCoords
        {
            get { return getVarB("HasCoords"); }
            set { setVar("HasCoords", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("X")]
        [Description("Coordinata X"), Category(catPositione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double X
        {
            get { return getVarD("X"); }
            set { setVar("X", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Y")]
        [Description("Coordinata Y"), Category(catPositione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Y
        {
            get { return getVarD("Y"); }
            set { setVar("Y", value); }
        }

        /// <summary>
        /// Latitude and longitude have no fields of their own: Lat reads and writes the GIS X
        /// coordinate and Lng the GIS Y coordinate. getHideProperties always hides both.
        /// </summary>
        [DisplayName("Latitudine")]
        [Description("Latitudine"), Category(catPositione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lat
        {
            get { return getX((int)csiDrawModeType.gis); }
            set { setX((int)csiDrawModeType.gis, value); }
        }

        [DisplayName("Longitudine")]
        [Description("Longitudine"), Category(catPositione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lng
        {
            get { return getY((int)csiDrawModeType.gis); }
            set { setY((int)csiDrawModeType.gis, value); }
        }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione"), Category(catGenerale)]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        [Description("Tag"), Category(catGenerale)]
        public string Tag
        {
            get { return getVarS("Tag"); }
            set { setVar("Tag", value); }
        }
        /// <summary>
        /// Read-only results; there is no setter, so these values change only through the data row.
        /// </summary>
        [DisplayName("Pressione")]
        [Description("Pressione"), Category(catRisultati)]
        public double Pr
        {
            get { return getVarD("Pr"); }
        }
        [DisplayName("Qualità")]
        [Description("Qualità"), Category(catRisultati)]
        public double Qh2o
        {
            get { return getVarD("Qh2o"); }
        }

        /// <summary>
        /// getHideProperties depends on this value, so changing the type changes which properties
        /// are shown.
        /// </summary>
        [Description("Tipo"), Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true)]
        public string Tipo
        {
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            set { setVar("Tipo", value); }
        }

        /// <summary>
        /// Elevation, which setLocation and the creation prompts overwrite; sources hide it and use
        /// Ht instead.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [FilterColor(true)]
        [DisplayName("Quota")]
        [Description("Quota"), Category(catPositione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Z
        {
            get { return getVarD("Z"); }
            set { setVar("Z", value); }
        }
        [DisplayName("Portata richiesta")]
        [Description("Portata media richiesta"), Category(catIdrauliche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qm
        {
            get { return getVarD("Qm"); }
            set { setVar("Qm", value); }
        }
        [DisplayName("Carico totale")]
        [Description("Carico totale"), Category(catIdrauliche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ht
        {
            get { return getVarD("Ht"); }
            set { setVar("Ht", value); }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Pattern")]
        [Description("Pattern della domanda, del carico totale"), Category(catIdrauliche)]
        public string Pattern
        {
            get { return getVarS("Pattern"); }
            set { setVar("Pattern", value); }
        }
        [DisplayName("Coefficiente erogatore")]
        [Description("Coefficiente di pressione dell'erogatore"), Category(catIdrauliche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ke
        {
            get { return getVarD("Ke"); }
            set { setVar("Ke", value); }
        }
        [DisplayName("Portata")]
        [Description("Portata"), Category(catRisultati)]
        public double Q
        {
            get { return getVarD("Q"); }
        }
        [DisplayName("Quota piezometrica")]
        [Description("Quota piezometrica"), Category(catRisultati)]
        public double H
        {
            get { return getVarD("H"); }
        }
    }
}
