using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing.Design;
using System.Windows;
using System.Runtime.CompilerServices;
using System.IO;
using selbeZa;
using System.Dynamic;
using System.Linq;

namespace selbeZa
{
    public class csiRPRete : csiDistributionSystem, ICsiViewObject
    {
        public point3D[] coords = null;

        public static string[] _ListofTipoRete = new string[] { "acquedotto", "irrigazione", "antincendio" };
        public static string[] _ListofTipoAggregazione = new string[] { "verifica progettuale", "sottoreti", "simulazione", "evoluzione" };
        public static string[] _ListofConfig = null;
        public static bool bDisegna3D = false;

        public const string catGenerale = "A) Generale";
        public const string catEnergia = "E) Energia";
        public const string catModello = "M) Modellazione";
        public const string catRiepilogo = "R) Riepilogo";
        public const string catCaratteristicheIdrauliche = "I) Caratteristiche Idrauliche";
        public const string catQualità = "Q) Qualità";
        public const string catTempi = "D) Date e tempi di simulazione";
        public const string catReazioni = "R) Reazioni";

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
                if (context.PropertyDescriptor.Name.Equals("TipoRete")) return new StandardValuesCollection(_ListofTipoRete);
                else if (context.PropertyDescriptor.Name.Equals("UdmQ")) return new StandardValuesCollection(EPANET._ListofUnitsRP);
                else if (context.PropertyDescriptor.Name.Equals("FormulaResistenza")) return new StandardValuesCollection(EPANET._ListofHeadLoss);
                else return null;
            }
        }

        public csiRPRete(csiComponent component)
            : base(component)
        {
        }
        public csiRPRete(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public csiRPRete(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }
        public override void init()
        {
            if (Nome.Equals("")) Nome = component.getNextName(csiType(), "");
            coords = loadCoords(0);
            if (coords == null || coords.Length < 4) setBounds();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public void setBounds()
        {
            coords = new point3D[4];
            coords[0] = new point3D(0, 0);
            coords[1] = new point3D(1000, 0);
            coords[2] = new point3D(1000, 1000);
            coords[3] = new point3D(0, 1000);
            saveCoords(0, coords);
        }

        #region property
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [DisplayName("Titolo"), Description("Titolo"), Category("A) Generale")]
        public string Titolo { get { return getVarS("Titolo"); } set { setVar("Titolo", value); } }

        [DisplayName("Tipo di rete"), Description("Tipo di rete"), Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoRete { get { return getCheckString("TipoRete", _ListofTipoRete[0]); } set { setVar("TipoRete", value); } }

        [DisplayName("Simulazione"), Description("Attiva i comandi relativi alla simulazione della rete"), Category("A) Generale")]
        [TypeConverter(typeof(edsBooleanConverter))]
        [Refresh(true, false, false)]
        public bool Simulazione { get { return getVarB("Simulazione"); } set { setVar("Simulazione", value); } }

        [Browsable(false)]
        public string Access { get { return getVarS("Access"); } set { setVar("Access", value); } }

        [Description("Coordinata relativa X del punto base"), Category("B) Posizione")]
        [Extended(true)]
        public double X
        {
            get
            {
                if (Equals(coords, null)) coords = loadCoords(0);
                if (Equals(coords, null)) return 0;
                if (coords.Length == 0) return 0;
                return coords[0].x;
            }
            set
            {
                if (Equals(coords, null)) coords = loadCoords(0);
                if (coords.Length == 0) return;
                double dx = value - coords[0].x;
                foreach (point3D p in coords) p.x += dx;
                saveCoords(0, coords);
            }
        }

        [Description("Coordinata relativa Y del punto base"), Category("B) Posizione")]
        [Extended(true)]
        public double Y
        {
            get
            {
                if (Equals(coords, null)) coords = loadCoords(0);
                if (Equals(coords, null)) return 0;
                if (coords.Length == 0) return 0;
                return coords[0].y;
            }
            set
            {
                if (Equals(coords, null)) coords = loadCoords(0);
                if (coords.Length == 0) return;
                double dy = value - coords[0].y;
                foreach (point3D p in coords) p.y += dy;
                saveCoords(0, coords);
            }
        }

        [Description("Coordinata relativa Z del punto base"), Category("B) Posizione")]
        [Extended(true)]
        public double Z
        {
            get
            {
                if (Equals(coords, null)) coords = loadCoords(0);
                if (Equals(coords, null)) return 0;
                if (coords.Length == 0) return 0;
                return coords[0].z;
            }
        }

        [Description("Coordinate assolute del punto base"), Category("B) Posizione")]
        [Position(0, -1, 0)]
        [Extended(true)]
        public string PuntoBase
        {
            get
            {
                csiRifInfo rif = getRif(X, Y);
                double x = rif.x + X;
                double y = rif.y + Y;
                double z = rif.z + Z;
                string s = "(" + x.ToString("0.00") + "," + y.ToString("0.00") + "," + z.ToString("0.00") + ")";
                return s;
            }
        }

        [DisplayName("Lunghezze automatiche"), Description("Lunghezze di calcolo automaticamente impostate dalla planimetria"), Category("M) Modellazione")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool LungCalcAutom
        {
            get { return getVarB("LungCalcAutom"); }
            set
            {
                setVar("LungCalcAutom", value);
                csiEMTrasporto.bLengthAutom = value;
            }
        }

        [DisplayName("Nodi"), Description("Nodi"), Category("R) Riepilogo")]
        public int Nodi
        {
            get { return setVarI("Nodi", component.getDataCount(1101, "Tipo", "pozzetti")); }
        }

        [DisplayName("Sorgenti"), Description("Sorgenti"), Category("R) Riepilogo")]
        public int Sorgenti
        {
            get { return setVarI("Sorgenti", component.getDataCount(1104, "Tipo", "sorgente")); }
        }

        [DisplayName("Serbatoi"), Description("Serbatoi"), Category("R) Riepilogo")]
        public int Serbatoi
        {
            get { return setVarI("Serbatoi", component.getDataCount(1105, "Tipo", "serbatoio")); }
        }

        [DisplayName("Serbatoi"), Description("Serbatoi"), Category("R) Riepilogo")]
        public int Erogatori
        {
            get { return setVarI("Erogatori", component.getDataCount(1105, "Tipo", "erogatore")); }
        }

        [DisplayName("Condotte"), Description("Condotte"), Category("R) Riepilogo")]
        public int Condotte
        {
            get { return setVarI("Condotte", component.getDataCount(1106, "Tipo", "condotta")); }
        }

        [DisplayName("Pompe"), Description("Pompe"), Category("R) Riepilogo")]
        public int Pompe
        {
            get { return setVarI("Pompe", component.getDataCount(1106, "Tipo", "pompa")); }
        }

        [ReadOnly(true)]
        [DisplayName("Unità di misura portate"), Description("Unità di misura delle portate"), Category("I) Caratteristiche Idrauliche")]
        [TypeConverter(typeof(objStringConverter))]
        public string UdmQ
        {
            get { return getCheckString("UdmQ", EPANET._ListofUnitsRP[0]); }
            set
            {
                setVar("UdmQ", value);
            }
        }

        [DisplayName("Formula di resistenza"), Description("Formula di resistenza"), Category("I) Caratteristiche Idrauliche")]
        [TypeConverter(typeof(objStringConverter))]
        public string FormulaResistenza
        {
            get { return getCheckString("FormulaResistenza", EPANET._ListofHeadLoss[0]); }
            set
            {
                setVar("FormulaResistenza", value);
            }
        }

        [DisplayName("Esponente erogatori"), Description("Valore dell'esponente nella formula degli erogatori"), Category("I) Caratteristiche Idrauliche")]
        public double nErogatori
        {
            get { return getVarD("nErogatori"); }
            set
            {
                setVar("nErogatori", value);
            }
        }

        [DisplayName("Durata totale"), Description("Durata totale"), Category("D) Date e tempi di simulazione")]
        public string DurataTotale { get { return getVarS("DurataTotale"); } set { setVar("DurataTotale", value); } }


        [DisplayName("Passo di calcolo"), Description("Passo di calcolo per l'analisi idraulica"), Category("D) Date e tempi di simulazione")]
        public string PassoIdr { get { return getVarS("PassoIdr"); } set { setVar("PassoIdr", value); } }
        #endregion

        #region override

        public override bool isSingle()
        {
            return true;
        }

        public override string[] getHideProperties()
        {
            List<string> props = new List<string>();
            props.AddRange(new string[] { "X", "Y", "Z", "PuntoBase", "Elementi", "LargSezione", "NPuntiSezione" });

            if (!Simulazione)
            {
                props.AddRange(new string[] { "DurataTotale", "HydraulicTS" });
            }

            return props.ToArray();
        }
        public override string getViewName(csiDrawMode mode)
        {
            string v = component.getSharedCad(this, mode);
            if (v.Equals(""))
                return component.getActiveFileName(3) + component.getActiveFileName(2) + "." + objectGoodName() + ".dwg";
            else
            {
                if (!Path.GetDirectoryName(v).Equals("")) return v;
                return component.getActiveFileName(3) + component.getActiveFileName(2) + "\\" + v;
            }
        }
        public override bool showWizard() { return true; }
        public override string objectName() { return "RPRete"; }
        public override int csiType() { return 5075; }
        public override int getIcon(int mode) { return 177; }
        public override string getName()
        {
            return Nome;
        }
        public override bool includiInTavola()
        {
            return true;
        }
        public override string getPropKeyName()
        {
            return "Nome";
        }
        public override double[] getBounds(csiDrawMode mode)
        {
            int drawmode = 0;
            if (!Equals(mode, null)) drawmode = mode.drawmode;
            coords = loadCoords(drawmode);
            if (Equals(coords, null))
            {
                setBounds();
                coords = loadCoords(drawmode);
            }
            if (Equals(coords, null)) return null;
            double xmin = 1000000000;
            double ymin = 1000000000;
            double xmax = -1000000000;
            double ymax = -1000000000;
            foreach (point3D p in coords)
            {
                if (p.x < xmin) xmin = p.x;
                if (p.x > xmax) xmax = p.x;
                if (p.y < ymin) ymin = p.y;
                if (p.y > ymax) ymax = p.y;
            }

            double[] coord = new double[4];
            coord[0] = xmin;
            coord[1] = ymin;
            coord[2] = xmax;
            coord[3] = ymax;
            return coord;
        }
        public override List<string> getViewMode(int drawmode)
        {
            return null;
        }

        public override csiRifInfo getRif(csiObject objView)
        {
            if (objView.csiType() == csiParent())
            {
                return new csiRifInfo(0, 0, 0, 1, 0);
            }
            else return base.getRif(objView);
        }
        public override double getZ(double x, double y, uSdM u, bool bFast)
        {
            return 0;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> acts = new Dictionary<string, csiActionCommand>();

            csiActionCommand act = new csiActionCommand(component, this);
            act.cmd = (int)csiCommands.csiEdit;
            act.ot_type = csiType();
            act.objID = ID;
            act.title = "Proprietà";
            act.icon = 14;
            act.bCADView = true;
            act.bDataListView = true;
            acts.Add(act.title, act);

            act = new csiActionCommand(component, this);
            act.cmd = (int)csiCommands.csiDraw;
            act.ot_type = csiType();
            act.objID = ID;
            act.icon = 1058;
            act.bDataEditView = true;
            act.title = "Disegna";
            acts.Add(act.title, act);

            if (csiTaskManager.app.getFlagGIS(component.getModelExt()) && csiGeoreferenziazione.canGeoreference(component))
            {
                act = new csiActionCommand(component, this);
                act.cmd = (int)csiCommands.csiMapGoogle;
                act.ot_type = csiType();
                act.objID = ID;
                act.icon = 457;
                act.bDataEditView = true;
                act.title = "Mappa";
                acts.Add(act.title, act);
            }

            if (bDisegna3D && !csiConfig.getValue("View3D.Disable", false))
            {
                act = new csiActionCommand(component, this);
                act.cmd = (int)csiCommands.csiDraw;
                act.ot_type = csiType();
                act.objID = ID;
                act.drawmode = 1;
                act.title = "Disegna 3D";
                act.icon = 413;
                acts.Add(act.title, act);
            }

            #region egine checks

            act = new csiActionCommand(component, this);
            act.bSend2obj = true;
            act.cmd = acts.Count + 1;
            act.bCADView = true;
            act.bDataEditView = true;
            act.bDataListView = true;

            act.ot_type = csiType();
            act.objID = ID;
            act.title = "Check modello";
            act.icon = 1135;
            act.bRefreshView = false;
            act.bDataTreeView = true;
            acts.Add(act.title, act);

            #endregion

            act = new csiActionCommand(component, this);
            act.cmd = acts.Count + 1;
            act.bSend2obj = true;
            act.ot_type = csiType();
            act.objID = ID;
            act.icon = 1055;
            act.title = "Calcola";
            act.bDataEditView = true;
            act.bCADView = true;
            acts.Add(act.title, act);

            if (IsSimulation())
            {
                act = new csiActionCommand(component, this);
                act.cmd = acts.Count + 1;
                act.bSend2obj = true;
                act.ot_type = csiType();
                act.objID = 1;
                act.icon = 1193;
                act.title = "Importa file INP";
                act.menu_group = "EPANET";
                act.bDataEditView = true;
                act.bListAction = true;
                act.bNoObjAction = true;
                acts.Add(act.title, act);

                act = new csiActionCommand(component, this);
                act.cmd = acts.Count + 1;
                act.bSend2obj = true;
                act.menu_group = "EPANET";
                act.ot_type = csiType();
                act.objID = ID;
                act.title = "Esporta file INP";
                act.bListAction = true;
                act.bNoObjAction = true;
                act.icon = 2;
                act.bDataEditView = true;
                acts.Add(act.title, act);

                act = new csiActionCommand(component, this);
                act.cmd = (int)csiCommands.csiOpenFile;
                act.filename = filenameInp;
                act.menu_group = "EPANET";
                act.title = "Lancia EPANET";
                act.icon = 347;
                act.bDataEditView = true;
                act.bListAction = true;
                act.bNoObjAction = true;
                acts.Add(act.title, act);

                act = new csiActionCommand(component, this);
                act.cmd = (int)csiCommands.csiOpenFile;
                act.filename = filenameInp;
                act.menu_group = "EPANET";
                act.title = "Apri file con EPANET";
                act.icon = 347;
                act.bDataEditView = true;
                act.bListAction = true;
                act.bNoObjAction = true;
                acts.Add(act.title, act);

                act = new csiActionCommand(component, this);
                act.cmd = (int)csiCommands.csiOpenPlayer;
                act.ot_type = csiType();
                act.objID = ID;
                act.title = "Player";
                act.icon = 304;
                act.bDataEditView = true;
                acts.Add(act.title, act);
            }

            return acts;
        }
        public static bool bCalc = true;

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmd = component.getCommandKey(getCommands(), action);
            if (cmd.StartsWith("Check"))
            {
                csiActionCommand act = new csiActionCommand(component, sender);
                act.CalculateProcess("Check", new executeProcess2DelegateI(check), 0);
                return true;
            }
            else if (cmd.StartsWith("Importa"))
            {
                string fname = csiActionCommand.OpenFileDialog(component, this, "Select a INP file", "INP files|*.INP", "");
                if (!fname.Equals(""))
                {
                    importINP(fname);
                }
                return true;
            }
            else if (cmd.Equals("Calcola"))
            {
                csiActionCommand act = new csiActionCommand(component, sender);
                act.CalculateProcess("Calcolo", new executeProcess2DelegateI(run), 0);
                return true;
            }
            else if (cmd.StartsWith("Esporta"))
            {
                string fname = component.getActiveFileName(0);
                fname = Path.ChangeExtension(fname, ".INP");
                if (!exportINP(fname))
                    csiActionCommand.ShowMessage(component, this, "Impossibile salvare: " + fname);
                else
                    csiActionCommand.ShowMessage(component, this, fname + " salvato con successo");
                return true;
            }
            else return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        #endregion override

        #region viewobject

        public virtual string getViewModeLabel(csiDrawMode mode)
        {
            List<string> L = getViewMode(mode.drawmode);
            if (Equals(L, null) || L.Count == 0) return "";
            if (mode.viewmode > 0 && mode.viewmode <= L.Count) return L[mode.viewmode - 1];
            return L[0];
        }

        #endregion

        #region etichetta

        public virtual double getLunghezza()
        {
            return 0;
        }
        #endregion

        public List<csiObjectMsgLink> check(int mode)
        {
            component.addMessage("Check eseguito con successo");
            return null;
        }
        public virtual Grafo getGrafo() { return null; }

        public void moveLocation(IEdsCADView cadview, double dx, double dy)
        {
            X += dx;
            Y += dy;
        }
        public void setLocation(IEdsCADView cadview, double[] X, double[] Y, double[] Z)
        {
            csiRifInfo rif = getRif();
            coords = new point3D[X.Length];
            for (int j = 1; j <= X.Length; j++)
            {
                if (Z != null)
                    coords[j - 1] = new point3D(X[j - 1] - rif.x, Y[j - 1] - rif.y, Z[j - 1] - rif.z);
                else
                    coords[j - 1] = new point3D(X[j - 1] - rif.x, Y[j - 1] - rif.y, 0);
            }
            saveCoords(0, coords);
        }
        public void moveVertex(int index, double dx, double dy)
        {
            coords = loadCoords(0);
            if (Equals(coords, null)) return;
            coords[index - 1].x += dx;
            coords[index - 1].y += dy;
            coords = Polygon.trasform2Standard(coords);
            saveCoords(0, coords);
        }
        public void removeVertex(int index)
        {
            coords = loadCoords(0);
            if (Equals(coords, null)) return;
            coords = Polygon.removeVertex(coords, index);
            coords = Polygon.trasform2Standard(coords);
            saveCoords(0, coords);
        }
        public void insertVertex(int index, double x, double y)
        {
            coords = loadCoords(0);
            if (Equals(coords, null)) return;
            csiRifInfo rif = getRif();
            coords = Polygon.insertVertex(coords, index, x - rif.x, y - rif.y);
            coords = Polygon.trasform2Standard(coords);
            saveCoords(0, coords);
        }

        public double[] getDim()
        {
            double xmin = 1000000000;
            double ymin = 1000000000;
            double zmin = 1000000000;
            double xmax = -1000000000;
            double ymax = -1000000000;
            double zmax = -1000000000;
            foreach (point3D p in coords)
            {
                if (p.x < xmin) xmin = p.x;
                if (p.x > xmax) xmax = p.x;
                if (p.y < ymin) ymin = p.y;
                if (p.y > ymax) ymax = p.y;
                if (p.z < zmin) zmin = p.z;
                if (p.z > zmax) zmax = p.z;
            }
            double[] dim = new double[3];
            dim[0] = xmax - xmin;
            dim[1] = ymax - ymin;
            dim[2] = zmax - zmin;
            return dim;
        }
        public double getZo(double x, double y)
        {
            return getZo();
        }
        public double getZo()
        {
            return 0;
        }
        public double getH(double x, double y)
        {
            return 0;
        }

        #region draw

        public override void draw(csiDrawMode mode)
        {
            csiObject view = component.getDrawObject(mode.view);
            bool bview = (view.csiType() == csiType());
            if (!(mode.drawmode == (int)csiDrawMode.csiPlanoQuotato))
                component.drawReferences(mode, getLink());
            if (mode.bShowContainer)
            {
            }
            if (mode.bShowChildreen)
            {
                csiDrawMode drawmode = new csiDrawMode(mode.view,
                   mode.drawmode,
                    true, true,
                   mode.viewmode,
                   mode.viewmodeName,
                   mode.viewObjectOptions,
                    mode.qualitymode,
                    mode.bOnlyModified);
                drawmode.tags = mode.tags;
                drawmode.EsportaLayer = mode.EsportaLayer;
                List<csiObjectAccess> accessList = component.getAccessObject(csiType());
                if (!Equals(accessList, null))
                {
                    for (int i = 1; i <= accessList.Count; i++)
                    {
                        csiObjectAccess objAccess = accessList[i - 1];
                        objAccess.bDrawShow = true;
                        if (!objAccess.bDrawShow && mode.drawmode == 0) continue;
                        if (!objAccess.bDraw3DShow && mode.drawmode == 1) continue;
                        csiObject t = component.getObject(objAccess.ot_type, 0);
                        if (t != null)
                        {
                            string layer = t.getLayerName(mode);
                            if (mode.view.isOnLayer(layer))
                            {
                                for (int j = 1; j <= component.getDataCount(objAccess.ot_type); j++)
                                {
                                    csiObject obj = component.getObject(objAccess.ot_type, j);
                                    mode.view.changeLayer(layer);
                                    drawmode.bShowChildreen = objAccess.bShowChildreen;
                                    drawmode.bShowContainer = objAccess.bShowContainer;
                                    obj.draw(drawmode);
                                }
                            }
                            if (t.HasEtichette())
                            {
                                string linkview = mode.drawmode.ToString();
                                if (!mode.viewmode.Equals("")) linkview += "." + mode.viewmodeName;
                                csiObject[] etichette = component.getObjects(
                                    csiCommands.csiEtichetta,
                                    "TipoElemento", t.objectName(),
                                    "LinkView", linkview, false);
                                if (!Equals(etichette, null))
                                {
                                    foreach (csiObject etic in etichette) etic.draw(mode);
                                }
                            }
                        }
                    }
                }
                if (getViewModeLabel(mode).Equals("Definizione profili"))
                {
                    for (int i = 1; i <= component.getDataCount((int)csiCommands.csiProfilo); i++)
                    {
                        csiProfilo profilo = (csiProfilo)component.getObject(csiCommands.csiProfilo, i);
                        if (Equals(profilo.Elementi, null) || profilo.Elementi.Length < 1) continue;
                        if (profilo.Nome.StartsWith("_")) continue;
                        mode.view.changeLayer(profilo.getLayerName(mode));
                        csiDrawMode mode2 = new csiDrawMode(mode.view, (int)csiDrawMode.csiSviluppoLineare, true, true, mode.viewmode, mode.viewmodeName);
                        profilo.draw(mode2);
                    }
                }
            }
            csiObject[] coll = component.getObjects(149, "Tipo", "Acquedotto");
            if (!Equals(coll, null))
            {
                foreach (csiObject obj in coll)
                {
                    csiModel p = obj as csiModel;
                    if (p.Disabilitato) continue;
                }
            }
            if (mode.viewmodeName.Equals("Simulazione"))
            {
                csiSimulazione sim = (csiSimulazione)component.getSimulObject();
                if (sim != null) mode.cadView().addText(0, 0, sim.DataCorrente.ToString(), 10);
            }
            mode.view.changeLayer("0");
        }

        #endregion

        public bool IsSimulation()
        {
            return Simulazione;
        }

        #region EPANET

        public void fill(EPANET epanet)
        {
            component.executeProcess = 10;
            component.executeProcessLabel = "Azzeramento dati";
            component.clearData(csiCommands.csiRPNodo);
            component.clearData(csiCommands.csiRPTratto);
            component.clearData(csiCommands.csiPuntoTopografico);
            component.clearData(csiCommands.csiRPPattern);
            component.clearData(csiCommands.csiRPQualita);
            component.clearData(csiCommands.csiRPOpzioni);
            component.clearData(csiCommands.csiRPControllo);
            component.clearData(csiCommands.csiCurveTab);
            component.clearData(csiCommands.csiDXFFile);
            Titolo = epanet.title;

            component.executeProcess = 15;
            component.executeProcessLabel = "Caricamento nodi";
            csiPuntoTopografico.bCheckNear = false;
            foreach (EPANET.Junction junct in epanet.junctions)
            {
                csiRPNodo nodo = csiRPNodo.add(component, junct.ID, epanet.ToSI_L(junct.x), epanet.ToSI_L(junct.y), "", junct.Tag,
                    epanet.ToSI_L(junct.Elevation), epanet.ToLps(junct.BaseDemand), junct.DemandPattern, 0);
                nodo.HasCoords = junct.hasCoord;
                csiPuntoTopografico p = csiPuntoTopografico.add(component, nodo.Nome, new point3D(nodo.X, nodo.Y, (double)nodo.Z + 1));
            }
            component.addMessage(string.Format("Importati {0} nodi", epanet.junctions.Count));
            component.executeProcess = 30;
            component.executeProcessLabel = "Caricamento sorgenti";
            csiPuntoTopografico.bCheckNear = true;
            component.addMessage(string.Format("Importate {0} sorgenti", epanet.reservoirs.Count));
            component.executeProcess = 31;
            component.executeProcessLabel = "Caricamento serbatoi";
            component.addMessage(string.Format("Importati {0} serbatoi", epanet.tanks.Count));

            component.executeProcess = 32;
            component.executeProcessLabel = "Caricamento condotte";
            foreach (EPANET.Pipe pipe in epanet.pipes)
            {
                csiRPTratto tratto = csiRPTratto.add(component, pipe.ID, pipe.Node1, pipe.Node2);
                tratto.Lunghezza = epanet.ToSI_L(pipe.Length);
                tratto.Diametro = epanet.ToSI_Diameter(pipe.Diameter);
                tratto.Ks = pipe.Roughness;
                tratto.Kc = pipe.MinorLoss;
                tratto.StatoIni = pipe.Status;
                csiRPNodo n1 = csiRPNodo.find(component, pipe.Node1);
                csiRPNodo n2 = csiRPNodo.find(component, pipe.Node2);
                if (n1 != null && n2 != null)
                {
                    List<point3D> points = new List<point3D>();
                    points.Add(new point3D(n1.X, n1.Y, 0));
                    foreach (EPANET.linkPoint vertex in epanet.vertices)
                        if (vertex.Name.Equals(pipe.ID))
                            points.Add(new point3D(vertex.x, vertex.y, vertex.z));
                    points.Add(new point3D(n2.X, n2.Y, 0));
                    tratto.saveCoords(0, points.ToArray());
                }
            }

            component.addMessage(string.Format("Importate {0} condotte", epanet.pipes.Count));
            component.executeProcess = 50;
            component.executeProcessLabel = "Caricamento pompe";
            component.addMessage(string.Format("Importate {0} pompe", epanet.pumps.Count));
            component.executeProcess = 55;
            component.executeProcessLabel = "Caricamento valvole";
            component.addMessage(string.Format("Importate {0} valvole", epanet.valves.Count));
            component.executeProcess = 60;
            component.executeProcessLabel = "Caricamento patterns";
            foreach (EPANET.Control control in epanet.controls)
            {
                epanet.ToSI(control);
                csiRPControllo.add(component, "Simple", control.Description);
            }
            component.addMessage(string.Format("Importati {0} patterns", epanet.patterns.Count));
            component.executeProcess = 70;
            component.executeProcessLabel = "Caricamento controlli e regole";
            System.Text.StringBuilder sbRule = new System.Text.StringBuilder("");
            foreach (EPANET.Rule rule in epanet.rules)
            {
                if (rule.Description.Equals("")) continue;
                epanet.ToSI(rule);
                if (rule.Description.Trim().StartsWith("RULE"))
                {
                    if (!sbRule.ToString().Equals("")) csiRPControllo.add(component, "Rule-Based", sbRule.ToString());
                    sbRule.Clear();
                }
                sbRule.AppendLine(rule.Description);
            }
            if (!sbRule.ToString().Equals("")) csiRPControllo.add(component, "Rule-Based", sbRule.ToString());

            component.executeProcess = 80;
            component.executeProcessLabel = "Caricamento curve";
            foreach (EPANET.Curve curve in epanet.curves)
            {
                epanet.ToSI(curve);
            }
            csiCurveTab.fill(component, epanet.curves);
            component.addMessage(string.Format("Importate {0} curve", epanet.curves.Count));

            component.executeProcess = 85;
            component.executeProcessLabel = "Caricamento qualità";
            foreach (EPANET.Quality qual in epanet.quality)
            {
                csiRPQualita qualita = csiRPQualita.add(component, qual.ID, qual.InitialQuality, 0, "", "");
            }
            foreach (EPANET.Source s in epanet.sources)
            {
                csiRPQualita qualita = csiRPQualita.add(component, s.ID, 0, s.Quality, s.Pattern, s.Type);
            }

            foreach (EPANET.Emitter e in epanet.emitters)
            {
                csiRPNodo n = (csiRPNodo)component.getObject(csiCommands.csiRPNodo, "Name", e.ID);
                if (n != null)
                    n.Ke = e.FlowCoefficient;
            }

            foreach (EPANET.Reaction r in epanet.reactions)
            {
            }

            component.executeProcess = 90;
            component.executeProcessLabel = "Caricamento sfondo";
            foreach (EPANET.BackdropEntry backdrop in epanet.backdrop)
            {
                if (backdrop.command.Equals("DIMENSIONS"))
                {
                    double x1 = epanet.ToSI_L(ExtConvert.ToDouble(backdrop.parameters[0]));
                    double y1 = epanet.ToSI_L(ExtConvert.ToDouble(backdrop.parameters[1]));
                    double x2 = epanet.ToSI_L(ExtConvert.ToDouble(backdrop.parameters[2]));
                    double y2 = epanet.ToSI_L(ExtConvert.ToDouble(backdrop.parameters[3]));
                    csiTerritorio tipo = (csiTerritorio)component.getTerritorio();
                    if (tipo != null)
                    {
                        tipo.setDim(x1, y1, x2, y2, 0);
                    }
                }
            }

            component.executeProcess = 100;
            component.executeProcessLabel = "completato";
        }

        public void importINP(string filename)
        {
            string[] fileContent = File.ReadAllLines(filename);
            if (!Equals(fileContent, null))
            {
                EPANET epanet = new EPANET();
                try
                {
                    component.executeProcess = 5;
                    epanet.import(fileContent);
                    component.executeProcess = 10;
                    fill(epanet);
                    component.addMessage("Importazione eseguita con successo");
                }
                catch (Exception e)
                {
                    component.addMessage("Errore nella importazione del file: " + filename + " (" + e.Message + ")");
                }
            }
            else
                component.addMessage("Impossibile importare il file: " + filename);
        }

        public bool exportINP(string filename)
        {
            EPANET epanet = null;
            try
            {
                epanet = makeModelEPANET();
            }
            catch (Exception)
            {
                return false;
            }

            #region Valori

            string[] valori = null;
            try
            {
                valori = epanet.getAsInpFile();
            }
            catch (Exception) { }
            if (valori != null)
                File.WriteAllLines(filename, valori);
            #endregion
            return true;
        }

        public EPANET makeModelEPANET()
        {
            object[] objs = null;

            EPANET epanet = new EPANET();
            epanet.title = Titolo;
            epanet.options.UNITS = "LPS";
            if (!IsSimulation()) epanet.options.DURATION = "0:00";

            #region Nodi

            objs = component.getObjects(csiCommands.csiRPNodo);
            if (objs != null)
            {
                foreach (csiObject obj in objs)
                {
                    csiRPNodo n = (csiRPNodo)obj;
                    if (n.Tipo.Equals("giunzione"))
                    {
                        epanet.addJunction(n.Nome, epanet.FromSI_L(n.Z), n.Qm, n.Pattern, n.getLinkName());
                    }
                    else if (n.Tipo.Equals("sorgente"))
                    {
                        epanet.addReservoir(n.Nome, epanet.FromSI_L(n.Ht), n.Pattern, n.getLinkName());
                    }
                    else if (n.Tipo.Equals("serbatoio"))
                    {
                    }
                    else if (n.Tipo.Equals("erogatore"))
                    {
                        epanet.addJunction(n.Nome, epanet.FromSI_L(n.Z), 0, "", n.getLinkName());
                        epanet.addEmitter(n.Nome, n.Ke);
                    }
                    if (n.HasCoords) epanet.addCoord(n.Nome, epanet.FromSI_L(n.X), epanet.FromSI_L(n.Y));
                }
            }
            #endregion nodi

            #region Condotte

            objs = component.getObjects(csiCommands.csiRPTratto);
            if (objs != null)
            {
                foreach (csiObject obj in objs)
                {
                    csiRPTratto c = (csiRPTratto)obj;
                    if (c.Tipo.Equals("condotta"))
                    {
                        epanet.addPipe(c.Nome, c.Origine, c.Recapito, epanet.FromSI_L(c.Lunghezza), epanet.FromSI_L(c.Diametro), c.Ks, c.Kc,
                            c.StatoIni=="Aperto"?"Open":"Close", c.getLinkName());
                        if (c.Kb > 0) epanet.addReaction("Bulk", c.Nome, c.Kb);
                        if (c.Kw > 0) epanet.addReaction("Wall", c.Nome, c.Kw);
                    }
                    else if (c.Tipo.Equals("pompa"))
                    {
                    }
                    else if (c.Tipo.Equals("valvola"))
                    {
                    }
                }
            }
            #endregion condotte

            #region Controlli

            objs = component.getObjects(csiCommands.csiRPControllo);
            if (objs != null)
            {
                foreach (csiObject obj in objs)
                {
                    csiRPControllo c = (csiRPControllo)obj;
                    if (c.Type.Equals("Simple")) epanet.addControl(c.Description);
                    else epanet.addRule(c.Description);
                }
            }
            #endregion controlli

            #region Qualità

            objs = component.getObjects(csiCommands.csiRPQualita);
            if (objs != null)
            {
                foreach (csiObject obj in objs)
                {
                    csiRPQualita o = (csiRPQualita)obj;
                    if (o.InitialQuality != 0) epanet.addQuality(o.Element, o.InitialQuality);
                    if (!o.SourceType.Equals("")) epanet.addSource(o.Element, o.SourceType, o.SourceQuality, o.TimePattern);
                }
            }

            #endregion qualità

            #region Patterns

            objs = component.getObjects(csiCommands.csiRPPattern);
            if (objs != null)
            {
                foreach (csiObject obj in objs)
                {
                    csiRPPattern p = (csiRPPattern)obj;
                    string[] pp = p.getParametersRow().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    if (pp.Length <= 6)
                    {
                        for (int i = 1; i <= pp.Length; i++)
                            epanet.addPattern(p.Nome, ExtConvert.ToDouble(pp[0]),
                            ExtConvert.ToDouble(pp[1]), ExtConvert.ToDouble(pp[2]),
                            ExtConvert.ToDouble(pp[3]), ExtConvert.ToDouble(pp[4]),
                            ExtConvert.ToDouble(pp[5]));
                    }
                    else
                    {
                        int v = pp.Length / 6, w = pp.Length % 6;
                        for (int i = 1; i <= v; i++)
                        {
                            double[] co = new double[6];
                            if (i < v || (i == v && w == 0))
                            {
                                for (int j = 1; j <= 6; j++) co[j - 1] = ExtConvert.ToDouble(pp[(i - 1) * 6 + j - 1]);
                            }
                            else
                            {
                                for (int j = 1; j <= 6; j++) if (w > j - 1) co[j - 1] = ExtConvert.ToDouble(pp[(i - 1) * 6 + j - 1]);
                            }
                            epanet.addPattern(p.Nome, co[0], co[1], co[2], co[3], co[4], co[5]);
                        }
                    }
                }
            }
            #endregion pattenrs


            #region Curve
            objs = component.getObjects(csiCommands.csiCurveTab);
            if (objs != null)
            {
                foreach (csiObject obj in objs)
                {
                    csiCurveTab tab = (csiCurveTab)obj;
                    CurveTabCollection coll = new CurveTabCollection(tab.getVarS("Curva"), ';');
                    for (int j = 1; j <= coll.Count; j++)
                    {
                        epanet.addCurve(tab.Nome, coll[j - 1].value1, coll[j - 1].value2);
                    }
                }
            }

            #endregion curve

            csiRPRete net = (csiRPRete)component.getObject(csiCommands.csiRPRete, 1);
            double[] dim = net.getBounds(null);
            string[] bg = new string[4];
            return epanet;
        }

        public void retrieveResultsEPANET(EPANET epanet)
        {
            checkSimulationObject();
            csiSimulazione sim = (csiSimulazione)component.getObject(csiCommands.csiSimulazione, 1);
            DateTime dtSim = sim.DataInizio;
            dtSim = dtSim.AddHours(ExtDateTime.getHours(sim.OraInizio));
            dtSim = dtSim.AddMinutes(ExtDateTime.getMinutes(sim.OraInizio));
            DateTime dtWrite = DateTime.Now;
            string fname = Path.ChangeExtension(component.getActiveFileName(0), "simul");

            TextWriter fileOut = File.CreateText(fname);
            if (Equals(fileOut, null)) return;
            fileOut.WriteLine("#Simulazione: " + epanet.title);
            fileOut.WriteLine("#Numero nodes: " + epanet.NnodeResults.ToString());
            fileOut.WriteLine("#Numero links: " + epanet.NlinkResults.ToString());
            fileOut.WriteLine("#Numero di periodi di simulazione: " + epanet.Nperiods.ToString());
            string param;
            string name = "";
            for (int period = 1; period <= epanet.Nperiods; period++)
            {
                fileOut.WriteLine("#Periodo: " + period.ToString());

                int curtime = epanet.RepStart + epanet.RepStep * (period - 1);
                dtWrite = dtSim.AddSeconds(curtime);
                name = dtWrite.ToString("dd/MM/yyyy-HH:mm:ss");
                for (int node = 1; node <= epanet.NnodeResults; node++)
                {
                    string s = epanet.nodeNamesResults[node - 1];
                    param = s;
                    epanet.nodeNames.TryGetValue(s, out param);
                    if (param.Equals("")) continue;
                    double demand = epanet.nodesResultData[period - 1, node - 1, 0];
                    double head = epanet.nodesResultData[period - 1, node - 1, 1];
                    double pressure = epanet.nodesResultData[period - 1, node - 1, 2];
                    double quality = epanet.nodesResultData[period - 1, node - 1, 3];
                    if (param.Contains("Junction"))
                    {
                        fileOut.WriteLine(name + ";" + param + ";ActualDemand=" + demand.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        fileOut.WriteLine(name + ";" + param + ";TotalHead=" + head.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        fileOut.WriteLine(name + ";" + param + ";NetInflow=" + demand.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        fileOut.WriteLine(name + ";" + param + ";ActualElevation=" + head.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    }
                    fileOut.WriteLine(name + ";" + param + ";Pressure=" + pressure.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    fileOut.WriteLine(name + ";" + param + ";Quality=" + quality.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                }
                for (int link = 1; link <= epanet.NlinkResults; link++)
                {
                    string s = epanet.linkNamesResults[link - 1];
                    param = s;
                    epanet.linkNames.TryGetValue(s, out param);
                    if (param.Equals("")) continue;
                    double flow = epanet.linksResultData[period - 1, link - 1, 0];
                    double velocity = epanet.linksResultData[period - 1, link - 1, 1];
                    double headloss = epanet.linksResultData[period - 1, link - 1, 2];
                    double quality = epanet.linksResultData[period - 1, link - 1, 3];
                    double status = epanet.linksResultData[period - 1, link - 1, 4];
                    double setting = epanet.linksResultData[period - 1, link - 1, 5];
                    double reactionRate = epanet.linksResultData[period - 1, link - 1, 6];
                    double frictionFactor = epanet.linksResultData[period - 1, link - 1, 7];
                    if (param.Contains("Pipe"))
                    {
                        fileOut.WriteLine(name + ";" + param + ";Velocity=" + velocity.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        fileOut.WriteLine(name + ";" + param + ";FrictionFactor=" + frictionFactor.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        fileOut.WriteLine(name + ";" + param + ";ReactionRate=" + reactionRate.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    }
                    else if (param.Contains("Valve"))
                    {
                        fileOut.WriteLine(name + ";" + param + ";Velocity=" + velocity.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    }
                    fileOut.WriteLine(name + ";" + param + ";Flow=" + flow.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    fileOut.WriteLine(name + ";" + param + ";Headloss=" + headloss.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    fileOut.WriteLine(name + ";" + param + ";Quality=" + quality.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    fileOut.WriteLine(name + ";" + param + ";Status=" + status.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                }
            }
            fileOut.Close();
            component.clearData(csiCommands.csiSimulRec);
            csiObject obj = component.getObject(csiCommands.csiSimulRec);
            if (obj != null)
                obj.loadExternalData(fname);
        }

        public void retrieveResultsEPANET2(EPANET epanet)
        {
            checkSimulationObject();
            csiSimulazione sim = (csiSimulazione)component.getObject(csiCommands.csiSimulazione, 1);
            DateTime dtSim = sim.DataInizio;
            dtSim = dtSim.AddHours(ExtDateTime.getHours(sim.OraInizio));
            dtSim = dtSim.AddMinutes(ExtDateTime.getMinutes(sim.OraInizio));
            DateTime dtWrite = DateTime.Now;
            string fname = Path.ChangeExtension(component.getActiveFileName(0), "simul2");
            FileStream fileStream = File.Open(fname, FileMode.Create);
            if (Equals(fileStream, null)) return;
            BinaryWriter writer = new BinaryWriter(fileStream);

            HeaderSimulRec hdr = new HeaderSimulRec();
            hdr.init(2);
            SimulRec rec = new SimulRec();
            string param;
            string name = "";
            int MagicNumber = 240364;
            hdr.write(writer, (short)MagicNumber, (short)epanet.Nperiods, (short)epanet.NnodeResults, (short)epanet.NlinkResults);
            for (int period = 1; period <= epanet.Nperiods; period++)
            {
                int curtime = epanet.RepStart + epanet.RepStep * (period - 1);
                dtWrite = dtSim.AddSeconds(curtime);
                name = dtWrite.ToString("dd/MM/yyyy-HH:mm:ss");
                for (int node = 1; node <= epanet.NnodeResults; node++)
                {
                    string s = epanet.nodeNamesResults[node - 1];
                    param = s;
                    epanet.nodeNames.TryGetValue(s, out param);
                    if (param.Equals("")) continue;
                    double demand = epanet.nodesResultData[period - 1, node - 1, 0];
                    double head = epanet.nodesResultData[period - 1, node - 1, 1];
                    double pressure = epanet.nodesResultData[period - 1, node - 1, 2];
                    double quality = epanet.nodesResultData[period - 1, node - 1, 3];
                    rec.write(writer, name, param, "Q", demand.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    rec.write(writer, name, param, "H",head.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    rec.write(writer, name, param, "ActualElevation", head.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    rec.write(writer, name, param, "Pr", pressure.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    rec.write(writer, name, param, "Qh2o", quality.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                }
                for (int link = 1; link <= epanet.NlinkResults; link++)
                {
                    string s = epanet.linkNamesResults[link - 1];
                    param = s;
                    epanet.linkNames.TryGetValue(s, out param);
                    if (param.Equals("")) continue;
                    double flow = epanet.linksResultData[period - 1, link - 1, 0];
                    double velocity = epanet.linksResultData[period - 1, link - 1, 1];
                    double headloss = epanet.linksResultData[period - 1, link - 1, 2];
                    double quality = epanet.linksResultData[period - 1, link - 1, 3];
                    double status = epanet.linksResultData[period - 1, link - 1, 4];
                    double setting = epanet.linksResultData[period - 1, link - 1, 5];
                    double reactionRate = epanet.linksResultData[period - 1, link - 1, 6];
                    double frictionFactor = epanet.linksResultData[period - 1, link - 1, 7];
                    rec.write(writer, name, param, "Q", flow.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    rec.write(writer, name, param, "DH", headloss.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    rec.write(writer, name, param, "Qh2o", quality.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    rec.write(writer, name, param, "Stato", status.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    rec.write(writer, name, param, "V", velocity.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    rec.write(writer, name, param, "Ka", frictionFactor.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    rec.write(writer, name, param, "ReactionRate", reactionRate.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                }
            }
            writer.Close();
            component.clearData((int)csiCommands.csiSimulRec);
            csiObject obj = component.getObject((int)csiCommands.csiSimulRec);
            if (obj != null)
            {
                ((csiSimulRec)obj).loadExternalDataBin(fname, 0);
                component.play_simulate(dtSim, dtSim.AddSeconds(1), true);
            }
            csiObject[] objs = component.getObjectsFS(csiCommands.csiRPNodo, "Tipo='sorgente' OR Tipo='serbatoio'", "");
            if (objs != null)
            {
                foreach (csiObject obj1 in objs)
                {
                    csiRPNodo nod = obj1 as csiRPNodo;
                    component.addMessage(new csiObjectMsgLink(string.Format("{0}({1}) Q: {2} l/s", nod.Tipo, nod.Nome, nod.Q), nod.getLinkName()));
                }
            }
        }

        public void checkSimulationObject()
        {
            csiSimulazione sim = (csiSimulazione)component.getObject(csiCommands.csiSimulazione, 1);
            if (Equals(sim, null))
                csiSimulazione.add(component, "0:00", DurataTotale, PassoIdr);
            else
            {
                sim.DataInizio = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                sim.DataFine = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                sim.OraInizio = "0:00";
                sim.OraFine = DurataTotale;
                sim.Passo = PassoIdr;
            }
        }

        public static string filenameRpt = "";
        public static string filenameOut = "";
        public static string filenameInp = "";
        public List<csiObjectMsgLink> run(int mode)
        {
            component.executeProcess = 0;
            component.executeProcessLabel = "Calcolo in corso...";
            component.clearMessages();
            string filename = component.getActiveFileName(0);
            string epanetExe = component.edsPath + "\\EPANET\\epanet2d.exe";
            filenameInp = Path.ChangeExtension(filename, "inp");
            filenameRpt = Path.ChangeExtension(filename, "rpt");
            filenameOut = Path.ChangeExtension(filename, "out");
            if (mode == 1) component.addCommentMessage("Cancellazione dei dati precedenti");
            if (File.Exists(filenameRpt)) File.Delete(filenameRpt);
            if (File.Exists(filenameOut)) File.Delete(filenameOut);
            if (mode == 1) component.addCommentMessage("Creazione del file dati epanet");
            component.executeProcess = 10;
            if (mode == 1) component.executeProcessLabel = "Creazione file...";
            EPANET epanet = null;
            try
            {
                epanet = makeModelEPANET();
            }
            catch (Exception)
            {
                component.addError("Impossibile generare il modello");
                return component.messages;
            }
            File.WriteAllLines(filenameInp, epanet.getAsInpFile());
            if (mode == 1) component.addCommentMessage("Esecuzione del processo Epanet...");
            Process p = new Process();
            p.StartInfo.FileName = epanetExe;
            p.StartInfo.Arguments = "\"" + filenameInp + "\"" + " " + "\"" + filenameRpt + "\"" + " " + "\"" + filenameOut + "\"";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardOutput = true;
            component.executeProcess = 30;
            if (mode == 1) component.executeProcessLabel = "Esecuzione del processo Epanet...";
            p.Start();
            string output = p.StandardOutput.ReadToEnd();
            if (mode == 1) component.addCommentMessage(output);
            p.WaitForExit();

            component.executeProcess = 80;
            if (mode == 1) component.executeProcessLabel = "Processo eseguito...";
            if (!File.Exists(filenameOut))
            {
                if (mode == 1) component.addCommentMessage("Errore nel recupero dei risultati");
                if (File.Exists(filenameRpt))
                {

                    epanet.loadErrors(filenameRpt);
                    if (epanet.errors.Count > 0)
                    {
                        component.addMessage("Ci sono errori. Impossibile eseguire il calcolo");
                        foreach (EPANET.MsgError err in epanet.errors)
                            if (!err.link.Equals(""))
                                component.addError(new csiObjectMsgLink(
                                    err.bodymessage, err.link));
                            else if (!err.bodymessage.Equals(""))
                                component.addError(string.Format("[{0}]: {1}", err.code, err.bodymessage));
                            else
                                component.addError(string.Format("[{0}]: {1}", err.code, err.message));
                    }
                    component.addMessage(new csiObjectMsgLink(component, "Visualizza il report", filenameRpt));
                }
            }
            else
            {
                try
                {
                    FileStream stream = File.Open(filenameOut, FileMode.Open);
                    int nErr = epanet.loadOutput(stream, false);
                    if (nErr > 0 && nErr != 6)
                    {
                        component.executeProcess = 100;
                        if(mode == 1) component.addError("Errore EPANET: " + nErr.ToString());
                        if (File.Exists(filenameRpt))
                        {
                            epanet.loadErrors(filenameRpt);
                            component.addMessage(new csiObjectMsgLink(component, "Visualizza il report", filenameRpt));
                        }
                        return component.messages;
                    }
                    if (nErr == 6)
                    {
                        if (mode == 1) component.addError("Warning EPANET: " + nErr.ToString());
                    }
                    else
                    {
                        if (mode == 1) component.addCommentMessage("Esecuzione di Epanet con successo");
                    }
                    component.executeProcess = 85;
                    component.executeProcessLabel = "Recupero dei risultati...";
                    if (mode == 1) component.addCommentMessage("Recupero dei risultati");
                    component.executeProcess = 100;
                    retrieveResultsEPANET2(epanet);
                    if (mode == 1)
                        component.addMessage(new csiObjectMsgLink(component, "Visualizza il report",
                            Path.ChangeExtension(component.getActiveFileName(0), "rpt")));
                }
                catch (Exception ex)
                {
                    component.addError("Errore: " + ex.Message);
                }
            }
            component.executeProcess = 100;
            component.executeProcessLabel = "Esecuzione completata";
            return component.messages;
        }
        #endregion
    }
}
