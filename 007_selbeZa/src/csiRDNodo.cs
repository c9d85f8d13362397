/*
 * Represents a node of a drainage network whose fields live in the object's data row and are shown
 * as categorized property-grid properties. Which properties are visible depends on Tipo and on
 * whether the component is in simulation. A node is created either through add or interactively:
 * newGraphObject creates the row, applies defaults and runs onBeforeGraphCreate, which sets Tipo
 * and Stile from the request query, then switches the command and runs onAfterGraphCreate, which
 * asks for the elevation. Drawing places a block in the CAD model view or a point in the
 * georeferenced view. updateLink moves the end points of linked objects onto the node, and recalc
 * derives the tank surface and volume. The static lists are shared by every instance; init refills
 * the style list, which the Stile getter and the nested converter both read.
 */
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing;
using System;
using System.IO;
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// Every property reads and writes a data-row column of the same name through getVarS/getVarD
    /// and setVar. Those column names also appear as strings in getHideProperties, in the table
    /// filters and columns, in updateLink and in getChartData, so a rename must be made in all of
    /// them.
    /// </summary>
    public class csiRDNodo : csiObject
    {
        #region Member Variables

        /// <summary>
        /// These texts are the same as the literal strings in the Category attributes on the
        /// properties; the attributes use the literals, not these constants.
        /// </summary>
        private const string catGenerale = "A) Generale";
        private const string catPosizione = "B) Posizione";
        private const string catPozzetto = "C) Pozzetto";
        private const string catScaricatore = "C) Scaricatore";
        private const string catVasca = "D) Vasca";
        private const string catRisultati = "R) Risultati";

        /// <summary>
        /// Starts null and is filled by init from the component. Until then the Stile getter
        /// returns "(non assegnato)" and the converter gets a null list. Because the field is
        /// static, the last fill is shared by all nodes.
        /// </summary>
        private static string[] _ListofStili = null;
        /// <summary>
        /// Each list's first entry is what the Tipo, QScar and FormaVasca getters pass to
        /// getCheckString. getSuperficie compares FormaVasca with _ListofForma[0], so reordering
        /// that list changes which shape counts as rectangular.
        /// </summary>
        private static string[] _ListofTipo = new string[] { "pozzetto", "vasca", "scaricatore", "terminale" };
        private static string[] _ListofQScar = new string[] { "Q nota", "%Q in arrivo", "kQn", "Qp-kQn" };
        private static string[] _ListofForma = new string[] { "Rettangolare", "Circolare" };

        #endregion
        /// <summary>
        /// Does not call init, so the shared style list is not refreshed. add uses this form and
        /// then sets every field itself.
        /// </summary>
        public csiRDNodo(csiComponent component) : base(component)
        {
        }

        /// <summary>
        /// Runs init right after the base constructor, which refreshes the shared style list and
        /// fixes an unset Stile.
        /// </summary>
        public csiRDNodo(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Lets the caller skip init when the row is not ready yet or the list refresh is not
        /// wanted.
        /// </summary>
        public csiRDNodo(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        /// <summary>
        /// Gives a fresh node the next free name for this object type and the style "Nodo". add and
        /// newGraphObject call it right after createDataRow, so the row must exist first.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(csiType(), "Nome", "");
            Stile = "Nodo";
        }

        /// <summary>
        /// Reloads _ListofStili every time a node is initialized, then makes sure Stile holds a
        /// real value.
        /// </summary>
        public override void init()
        {
            base.init();
            _ListofStili = component.fillStringList(_ListofStili, 258, "Nome", "Elemento", objectName(), true);
            // Both an empty style and the placeholder the getter returns when no list is loaded
            // become "Nodo". Using setVar avoids the redraw that the Stile setter would trigger.
            if (Stile.Equals("") || Stile.Equals("(non assegnato)"))
                setVar("Stile", "Nodo");
        }

        public override string objectName()
        {
            return "RDNodo";
        }

        public override string objectListName()
        {
            return "Nodi";
        }

        public override int csiType()
        {
            return (int)ObjectType.OT_RD_NODO;
        }

        public override int getIcon(int mode)
        {
            return (int)MainFormImages.MFI_15;
        }

        public override string getPropKeyName()
        {
            // Nome is the key: getCheck enforces its uniqueness, and find and updateLink look
            // nodes up by it.
            return "Nome";
        }

        public override string getTooltip(csiDrawMode mode)
        {
            // Example: with Nome "N1" and Elevazione 12.345 the tooltip is the object label, ".N1"
            // and " Z=12.35". With 25000 from getDatiArea it adds a second line "Area: 25 ha".
            string tp = objectGoodName() + "." + Nome +
                " Z=" + Elevazione.ToString("0.##");
            double[] dat = getDatiArea();
            // The area line is left out when no OT_RD_BACINO object discharges into this node,
            // because the sum is then 0.
            if (dat[0]!=0)
                tp += "\nArea: " + (dat[0] / 1000).ToString("0.##") + " ha";
            return tp;
        }

        /// <summary>
        /// Starts from the base list and only adds names, so anything the base hides stays hidden.
        /// The lists follow the shapes of the fields the Tipo needs.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> HP = new List<string>(base.getHideProperties());
            // Outside simulation, the initial level, surcharge and pond inputs are hidden, as are
            // all six Res* results. In simulation they stay visible.
            if (!(component as csiRetiDeflusso).IsSimulation())
            {
                HP.AddRange(new string[] { "LivIniziale", "SuppAltezza", "AreaAllagabile" });
                HP.AddRange(new string[] { "ResLivello", "ResCarico", "ResVolume", "ResAfflussoLat", "ResAfflussoTot", "ResOverflow" });
                // "pozzetto" hides every scaricatore and tank field. "vasca" hides the scaricatore
                // fields plus the size fields of the shape not chosen. "scaricatore" hides the
                // tank fields. Any other Tipo adds nothing in this block.
                if (Tipo.Equals("pozzetto"))
                {
                    HP.AddRange(new string[] { "QScar", "Q", "Qs", "Livello", "LivelloMin", "LivelloMax", "FormaVasca", "LungVasca", "LargVasca", "DiamVasca", "SupVasca", "VolVasca" });
                }
                else if (Tipo.Equals("vasca"))
                {
                    HP.AddRange(new string[] { "QScar", "Q", "Qs" });
                    // "Rettangolare" hides DiamVasca; any other FormaVasca hides LungVasca and
                    // LargVasca, which matches the branch taken by getSuperficie.
                    if (FormaVasca == "Rettangolare") HP.AddRange(new string[] { "DiamVasca" });
                    else HP.AddRange(new string[] { "LungVasca", "LargVasca" });
                }
                else if (Tipo.Equals("scaricatore"))
                {
                    HP.AddRange(new string[] { "Livello", "LivelloMin", "LivelloMax", "FormaVasca", "LungVasca", "LargVasca", "DiamVasca", "SupVasca", "VolVasca" });
                }
            }
            else
            {
                // In simulation QScar, Q and Qs are hidden for every Tipo, so the scaricatore
                // inputs never show in this mode. The Tipo blocks below may add the same names
                // again.
                HP.AddRange(new string[] { "QScar", "Q", "Qs" });
                if (Tipo.Equals("pozzetto"))
                {
                    HP.AddRange(new string[] { "QScar", "Q", "Qs", "Livello", "LivelloMin", "LivelloMax", "FormaVasca", "LungVasca", "LargVasca", "DiamVasca", "SupVasca", "VolVasca" });
                }
                else if (Tipo.Equals("vasca"))
                {
                    HP.AddRange(new string[] { "QScar", "Q", "Qs" });
                    if (FormaVasca == "Rettangolare") HP.AddRange(new string[] { "DiamVasca" });
                    else HP.AddRange(new string[] { "LungVasca", "LargVasca" });
                }
                else if (Tipo.Equals("scaricatore"))
                {
                    HP.AddRange(new string[] { "Livello", "LivelloMin", "LivelloMax", "FormaVasca", "LungVasca", "LargVasca", "DiamVasca", "SupVasca", "VolVasca" });
                }
            }
            return HP.ToArray();
        }

        public override string getNewObjectName()
        {
            return "Crea nodo";
        }

        /// <summary>
        /// Offers the "emissario" creation entry only in simulation. onBeforeGraphCreate recognises
        /// these texts by substring when they arrive as the request query.
        /// </summary>
        public override string[] getNewObjectList(int drawmode)
        {
            if ((component as csiRetiDeflusso).IsSimulation())
            {
                return new string[] { "Crea nodo vasca", "Crea nodo scaricatore", "Crea nodo emissario" };
            }
            return new string[] { "Crea nodo vasca", "Crea nodo scaricatore" };
        }

        /* RICERCA CON DISTANZA */
        public static csiRDNodo find(csiComponent component, int ot_type, point3D pt, double prec)
        {
            // Returns the first object of ot_type whose planar distance from pt is strictly below
            // prec; Z is ignored. Example: a node at (10,10) and pt at (13,14) are 5 apart, so the
            // node is found only when prec is greater than 5. Each object is cast to csiRDNodo, so
            // ot_type must name node objects.
            csiObject[] co = component.getObjects(ot_type);
            if (co != null)
            {
                // The loop is 1-based and reads co[i - 1], so it covers indexes 0 to Length-1.
                for (int i = 1; i <= co.Length; i++)
                {
                    csiRDNodo nd = (csiRDNodo)co[i - 1];
                    if (Math.Sqrt(Math.Pow(nd.X - pt.x, 2) + Math.Pow(nd.Y - pt.y, 2)) < prec)
                        return nd;
                }
            }
            return null;
        }
        /* RICERCA CON NOME */
        public static csiRDNodo find(csiComponent component, string Nome)
        {
            // Matches the Nome column among OT_RD_NODO objects and casts whatever getObject
            // returns.
            return (csiRDNodo)component.getObject((int)ObjectType.OT_RD_NODO, "Nome", Nome);
        }

        #region Gestione dello stato
        /// <summary>
        /// Rejects an insert whose name is already counted in the component's data, then rejects an
        /// empty name in any mode. On an insert the duplicate test runs first, so a duplicate empty
        /// name reports "Nome già presente".
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome già presente");
            if (Nome.Equals(""))
                return csiCheck.getFalse("Nome mancante");
            return csiCheck.getTrue();
        }
        #endregion

        /// <summary>
        /// Has no body here, so the Z handling in setLocation stores nothing unless a subclass
        /// overrides setZ together with getZ.
        /// </summary>
        public virtual void setZ(double z)
        {
        }

        /// <summary>
        /// Returns 0, which is the default text of the "Crea con quota" prompt.
        /// </summary>
        public virtual double getZ()
        {
            return 0;
        }

        /// <summary>
        /// True only when the application's GIS flag for this object's extension is on and the
        /// component can be georeferenced. setLocation uses it to decide whether a CAD placement is
        /// copied to the GIS side.
        /// </summary>
        public virtual bool isGis()
        {
            if (csiTaskManager.app.getFlagGIS(this.getExt()) && csiGeoreferenziazione.canGeoreference(component))
                return true;
            return false;
        }

        public static csiRDNodo add(csiComponent component, string Nome,
                double X, double Y, string Description, string Tag,
                double InvertEl, double MaxDepth, double InitialDepth,
                double SurchargeDepth, double PondedArea)
        {
            // The row is created and defaults applied before any field is set, so the values below
            // overwrite the default name and style. If Nome is already taken, the Nome setter
            // shows the key error and the default name stays. The node is registered with
            // addNewObject only after every field is set.
            csiRDNodo nd = new csiRDNodo(component);
            nd.createDataRow();
            nd.setDefault();

            /* Valori obbligatori */
            nd.Nome = Nome;
            nd.Stile = "Nodo";
            nd.X = X;
            nd.Y = Y;
            nd.Descrizione = Description;
            nd.Tag = Tag;
            nd.Elevazione = InvertEl;
            nd.MaxAltezza = MaxDepth;
            nd.LivIniziale = InitialDepth;
            nd.SuppAltezza = SurchargeDepth;
            nd.AreaAllagabile = PondedArea;
            component.addNewObject(nd);
            return nd;
        }

        /// <summary>
        /// Adds up Area over every OT_RD_BACINO whose Scarico column equals this node's name; for
        /// example, two basins of 12000 and 8000 give 20000. The second element is always 0, and
        /// getTooltip reads only the first.
        /// </summary>
        public double[] getDatiArea()
        {
            double area = 0;
            csiObject[] bks = component.getObjects((int)ObjectType.OT_RD_BACINO, "Scarico", Nome);
            if (bks != null && bks.Length > 0)
            {
                foreach (csiObject b in bks)
                    area += (b as csiRDBacino).Area;
            }
            return new double[] { area, 0 };
        }

        /// <summary>
        /// Ignores name and always recomputes both derived values. SupVasca must be written first
        /// because the volume reads it back. Example: "Rettangolare" 4 by 3 gives 12, and with
        /// LivelloMin 0.5 and LivelloMax 2.5 the volume is 12 × 2 = 24.
        /// </summary>
        public override bool recalc(string name)
        {
            /* AUTOCALCOLO VASCA */
            setVar("SupVasca", getSuperficie());
            setVar("VolVasca", SupVasca * (LivelloMax - LivelloMin));
            return true;
        }

        /// <summary>
        /// Any FormaVasca other than the first list entry is treated as circular. Example:
        /// DiamVasca 2 gives π·4/4 ≈ 3.14.
        /// </summary>
        public double getSuperficie()
        {
            if (FormaVasca == _ListofForma[0])
                return LungVasca * LargVasca;
            return (Math.PI * DiamVasca * DiamVasca) / 4.0D;
        }

        /// <summary>
        /// Shifts the stored X and Y by the offsets whatever the draw mode. updateLink is not
        /// called here, so linked objects keep their end points.
        /// </summary>
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            X += dx; Y += dy;
        }
        /// <summary>
        /// Writes the position for the active draw mode and then pushes it to the other
        /// representation: GIS after a CAD placement, CAD after a GIS placement. After that it
        /// settles Z.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, int index)
        {
            csiObject nd = component.getDrawObject(mode.view);
            if (mode.drawmode == (int)csiSettings.csiDrawMode.model)
            {
                setX(mode.drawmode, X); setY(mode.drawmode, Y);
                setZ(0);
                // The GIS copy is updated only when isGis holds; otherwise a model-view move
                // leaves any georeferenced position as it was.
                if (isGis())
                {
                    csiGeoreferenziazione.updateObjByCAD(component, this, new point3D(X, Y, Z));
                }
            }
            if (mode.drawmode == (int)csiSettings.csiDrawMode.georef)
            {
                setX(mode.drawmode, X); setY(mode.drawmode, Y);
                setZ(0);
                // A georeferenced placement always updates the CAD side, with no isGis check.
                csiGeoreferenziazione.updateObjByGIS(component, this, new point3D(X, Y, Z));
            }
            // Z from the pick is kept only when the node is created from an entity or a layer;
            // every other case, including a null request, sets 0.
            setZ((req != null && req.bQuery && (req.query.Equals("Crea da entità") || req.query.Equals("Crea da layer"))) ? Z : 0);
            //Nel caso sia da definizione manuale (non derivata da layer od entità), si richiede la quota
            if (((req != null) && req.bQuery && req.query.Equals("Crea con quota")))
            {
                // Asks for the elevation starting from getZ. An empty answer keeps the current
                // value and skips the redraw.
                string z = csiActionCommand.getInputNumber(component, this, "Quota[m.s.l.m.]", "", ExtConvert.ToString(getZ()), 100);
                if (!z.Equals(""))
                {
                    setZ(ExtConvert.ToDouble(z));
                    redraw(mode);
                }
            }
            return true;
        }
        /// <summary>
        /// Prepares a newg action command targeting the request's view and hands it to
        /// switchCommand, so the interactive placement then drives setLocation.
        /// </summary>
        public override bool newGraphObject(csiNewObjectRequest req)
        {
            req.ac = new csiActionCommand();
            req.ac.cmd = (int)csiSettings.csiActionCommand.newg;
            req.ac.target = req.view;
            // The object configured here is the one the component returns for index 0 of this
            // type, not this instance. The two hooks below run on that object.
            req.ac.csiObj = component.getObject(csiType(), 0);
            req.ac.csiObj.createDataRow();
            req.ac.csiObj.setDefault();
            req.ac.ot_type = csiType();
            req.ac.req = req;
            req.ac.component = component;
            // onBeforeGraphCreate must run before switchCommand so that Tipo and Stile are set
            // before the node is placed and drawn; onAfterGraphCreate runs after it.
            if (req.ac?.csiObj != null) req.ac.csiObj.onBeforeGraphCreate(req);
            component.switchCommand(req.view, req.ac);
            if (req.ac?.csiObj != null) req.ac.csiObj.onAfterGraphCreate(req);
            return true;
        }

        /// <summary>
        /// Moves the ends of linked objects onto this node's current position in the given draw
        /// mode: the first point when Origine names this node, the last point when Recapito does.
        /// </summary>
        public void updateLink(csiDrawMode mode)
        {
            string nome = Nome;
            // Only type code 1002 is scanned; the loop handles any other codes added to this
            // array.
            int[] ots = new int[] { 1002 };
            for (int i = 1; i <= ots.Length; i++)
            {
                // The filter is built by concatenating the name into quotes, so it matches objects
                // that reference this node at either end.
                csiObject[] co = component.getObjectsFS(ots[i - 1], "Origine='" + nome + "' OR Recapito='" + nome + "'", "");
                if (co != null)
                {
                    foreach (csiObject obj in co)
                    {
                        // Because of else if, an object whose Origine and Recapito both name this
                        // node only has its first point moved.
                        if (obj.getVarS("Origine").Equals(nome))
                        {
                            point3D[] pts = obj.loadCoords(mode.drawmode);
                            // Objects with fewer than two points are skipped, so the first and
                            // last points stay distinct.
                            if ((pts != null) && (pts.Length >= 2))
                            {
                                pts[0] = new point3D(getX(mode.drawmode), getY(mode.drawmode));
                                obj.saveCoords(mode.drawmode, pts);
                                obj.redraw();
                            }
                        }
                        else if (obj.getVarS("Recapito").Equals(nome))
                        {
                            point3D[] pts = obj.loadCoords(mode.drawmode);
                            if ((pts != null) && (pts.Length >= 2))
                            {
                                pts[pts.Length - 1] = new point3D(getX(mode.drawmode), getY(mode.drawmode));
                                obj.saveCoords(mode.drawmode, pts);
                                obj.redraw();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Picks Tipo and Stile from keywords in the query text, testing "vasca", then
        /// "scaricatore", then "emissario". Any other query sets Tipo to "pozzetto" and leaves the
        /// default style. A null query changes nothing.
        /// </summary>
        public override void onBeforeGraphCreate(csiNewObjectRequest req)
        {
            if (req.query != null)
            {
                if (req.query.Contains("vasca"))
                {
                    Tipo = "vasca";
                    Stile = "NodoVasca";
                }
                else if (req.query.Contains("scaricatore"))
                {
                    Tipo = "scaricatore";
                    Stile = "NodoScaricatore";
                }
                else if (req.query.Contains("emissario"))
                {
                    Tipo = "emissario";
                    Stile = "NodoEmissario";
                }
                else
                    Tipo = "pozzetto";
            }
        }
        /// <summary>
        /// Prompts for the elevation starting from "0". An empty answer leaves Elevazione as it is;
        /// otherwise the text is converted and the node redrawn.
        /// </summary>
        public override void onAfterGraphCreate(csiNewObjectRequest req)
        {
            string x = "0";
            x = csiActionCommand.getInputNumber(component, this, "Elevazione", "", x, 250);
            if (x != string.Empty)
            {
                Elevazione = Convert.ToDouble(x);
                redraw();
            }
        }

        /* Azioni di default */
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Starts from the base commands and adds properties, refresh, locate, five table views
            // and, in simulation, the chart.
            Dictionary<string, csiActionCommand> ckm = base.getCommands();
            if (ckm == null) ckm = new Dictionary<string, csiActionCommand>();
            /* Comandi per Modello */
            csiActionCommand ac = null;
            // Proprietà
            ac = new csiActionCommand(component, this);
            ac.cmd = (int)csiSettings.csiActionCommand.obj_prop;
            ac.ot_type = csiType(); ac.objID = ID;
            ac.title = "Proprietà"; ac.icon = (int)MainFormImages.MFI_14;
            ac.bCADView = true; ac.bDataListView = true;
            // Commands are keyed by title. Dictionary.Add throws on a title that is already
            // present, so titles must stay unique, including against the base set.
            ckm.Add(ac.title, ac);
            ac = new csiActionCommand(component, this);
            // Runs efg_gd, with obj_prop as its CAD-side command and drawmode 1.
            ac.cmd = (int)csiSettings.csiActionCommand.efg_gd;
            ac.cmd_cad = (int)csiSettings.csiActionCommand.obj_prop;
            ac.ot_type = csiType(); ac.objID = ID;
            ac.title = "Aggiorna"; ac.icon = (int)MainFormImages.MFI_1087;
            ac.bCADView = true; ac.bDataEditView = true;
            ac.drawmode = 1;
            ckm.Add(ac.title, ac);
            ac = new csiActionCommand(component, this);
            ac.cmd = (int)csiSettings.csiActionCommand.efg_gd;
            ac.cmd_cad = (int)csiSettings.csiActionCommand.locate;
            ac.ot_type = csiType(); ac.objID = ID;
            ac.title = "Localizza"; ac.icon = (int)MainFormImages.MFI_320;
            ac.bDataEditView = true; ac.bDataListView = true;
            ckm.Add(ac.title, ac);
            /* Tabelle */
            ac = new csiActionCommand(component, this);
            // The five table commands differ only in mode, title and filter. checkActionCommand
            // chooses columns by that mode (0 to 4), so a new table needs a matching branch there.
            // The filters compare Tipo with the values onBeforeGraphCreate sets.
            ac.cmd = (int)csiSettings.csiActionCommand.table;
            ac.bRO = true;
            ac.ot_type = csiType(); ac.objID = ID; ac.mode = 0;
            ac.title = "Tutti i nodi"; ac.menu_group = "Tabelle"; ac.icon = (int)MainFormImages.MFI_264;
            ac.bDataListView = true; ac.bListAction = true; ac.bNoObjAction = true;
            ac.filter = "";
            ckm.Add(ac.title, ac);
            ac = new csiActionCommand(component, this);
            ac.cmd = (int)csiSettings.csiActionCommand.table;
            ac.bRO = true;
            ac.ot_type = csiType(); ac.objID = ID; ac.mode = 1;
            ac.title = "Nodi pozzetto"; ac.menu_group = "Tabelle"; ac.icon = (int)MainFormImages.MFI_264;
            ac.bDataListView = true; ac.bListAction = true; ac.bNoObjAction = true;
            ac.filter = "Tipo='pozzetto'";
            ckm.Add(ac.title, ac);
            ac = new csiActionCommand(component, this);
            ac.cmd = (int)csiSettings.csiActionCommand.table;
            ac.bRO = true;
            ac.ot_type = csiType(); ac.objID = ID; ac.mode = 2;
            ac.title = "Nodi vasca"; ac.menu_group = "Tabelle"; ac.icon = (int)MainFormImages.MFI_264;
            ac.bDataListView = true; ac.bListAction = true; ac.bNoObjAction = true;
            ac.filter = "Tipo='vasca'";
            ckm.Add(ac.title, ac);
            ac = new csiActionCommand(component, this);
            ac.cmd = (int)csiSettings.csiActionCommand.table;
            ac.bRO = true;
            ac.ot_type = csiType(); ac.objID = ID; ac.mode = 3;
            ac.title = "Nodi scaricatori"; ac.menu_group = "Tabelle"; ac.icon = (int)MainFormImages.MFI_264;
            ac.bDataListView = true; ac.bListAction = true; ac.bNoObjAction = true;
            ac.filter = "Tipo='scaricatore'";
            ckm.Add(ac.title, ac);
            ac = new csiActionCommand(component, this);
            ac.cmd = (int)csiSettings.csiActionCommand.table;
            ac.bRO = true;
            ac.ot_type = csiType(); ac.objID = ID; ac.mode = 4;
            ac.title = "Nodi emissari"; ac.menu_group = "Tabelle"; ac.icon = (int)MainFormImages.MFI_264;
            ac.bDataListView = true; ac.bListAction = true; ac.bNoObjAction = true;
            ac.filter = "Tipo='emissario'";
            ckm.Add(ac.title, ac);
            /* Comandi per Risultati Simulazione */
            if ((component as csiRetiDeflusso).IsSimulation())
            {
                /* Comandi di visualizzazione */
                // Grafico
                ac = new csiActionCommand(component, this);
                // Offered only in simulation, the same condition that keeps the Res* properties
                // visible. getChartList and getChartData supply what it plots.
                ac.cmd = (int)csiSettings.csiActionCommand.graph;
                ac.ot_type = csiType(); ac.objID = ID;
                ac.title = "Grafico"; ac.icon = (int)MainFormImages.MFI_250;
                ac.bDataEditView = true; ac.bCADView = true; ac.bDataListView = true; ac.bGISView = true;
                ckm.Add(ac.title, ac);
            }
            return ckm;
        }

        /// <summary>
        /// Fills in the columns for the table modes that getCommands creates. Other modes, and all
        /// non-table commands, come back unchanged.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)csiSettings.csiActionCommand.table)
            {
                // Mode 1 adds Qe, mode 2 the tank levels and mode 3 the scaricatore fields; modes
                // 0 and 4 share the base columns.
                if (ac.mode == 0) ac.columns = "Nome;X;Y;Tipo;Elevazione";
                else if (ac.mode == 1) ac.columns = "Nome;X;Y;Tipo;Elevazione;Qe";
                else if (ac.mode == 2) ac.columns = "Nome;X;Y;Tipo;Elevazione;Livello;LivelloMin;LivelloMax";
                else if (ac.mode == 3) ac.columns = "Nome;X;Y;Tipo;Elevazione;QScar;Q;Qs";
                else if (ac.mode == 4) ac.columns = "Nome;X;Y;Tipo;Elevazione";
            }
            return ac;
        }

        /// <summary>
        /// The block comes from the style when its plan view is "Blocco"; otherwise it is
        /// "SwmmNode.dwg" at scale 1. Only the model draw mode receives a block; any other mode
        /// gets an empty shape.
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiStile stile = component.getStile(Stile);
            string blkFile = "SwmmNode.dwg";
            double bScale = 1;
            if (stile != null && stile.VistaPianta.Equals("Blocco"))
            {
                blkFile = stile.BloccoPianta;
                bScale = stile.ScalaBloccoPianta;
            }
            csiShape2D sh = new csiShape2D(this);
            // An empty or placeholder block name means nothing is drawn.
            if ((blkFile.Equals("")) || (blkFile.Equals("(non assegnato)"))) return null;
            if (mode.drawmode == (int)csiSettings.csiDrawMode.model)
            {
                string blkPath = component.getBlocksPath() + blkFile;
                // A name without an extension is treated as a folder. For example, "Pozzo"
                // resolves to the blocks path plus "Pozzo\Pozzo.xy.dwg".
                if (Path.GetExtension(blkFile).Equals(""))
                {
                    blkPath = component.getBlocksPath() + blkFile + "\\" + blkFile + ".xy.dwg";
                }
                // A missing block file returns null, so draw silently skips the node.
                if (!File.Exists(blkPath)) return null;

                sh.setBlock(blkPath, bScale, bScale, 0, "");
                sh.setTooltip(getTooltip(mode));
                sh.setLink(csiType(), ID);
                // The block is inserted at the origin and then translated to the stored X and Y.
                sh.translate(X, Y);
            }
            return sh;
        }

        /// <summary>
        /// Draws on the node's own layer and puts the previous layer back at the end, so callers
        /// keep their current layer.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            csiObject nd = component.getDrawObject(mode.view);
            /* Imposta layer di disegno */
            mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string curLayer = mode.view.changeLayer(getLayerName(mode));
            // References are drawn for every mode before the mode-specific part.
            component.drawReferences(mode, getLink());
            if (mode.drawmode == (int)csiSettings.csiDrawMode.model)
            {
                csiRifInfo rif = getRif(nd);
                csiShape2D shp = getShape2D(mode, rif);
                if (shp != null)
                {
                    shp.draw(mode.cadView());
                }
            }
            else if (mode.drawmode == (int)csiSettings.csiDrawMode.georef)
            {
                mode.view.setTooltip(getTooltip(mode));
                mode.view.setLink(getLink());
                Bitmap img = null;
                csiStile stile = component.getStile(Stile);
                if (stile != null && !stile.ImmagineMappa.Equals(""))
                {
                    // Any failure to load the map image is swallowed. The point is then added with
                    // a null image.
                    try
                    {
                        img = Image.FromFile(component.getMapImagesPath() + stile.ImmagineMappa) as Bitmap;
                    }
                    catch
                    {
                    }
                }
                mode.gisView().addPoint(getX(mode.drawmode), getY(mode.drawmode), img);
            }
            mode.view.changeLayer(curLayer);
        }

        /// <summary>
        /// The setter writes only when checkPrimaryKey accepts the value. Otherwise showPrimaryKey
        /// is called and the old name stays.
        /// </summary>
        [Description("Nome")]
        [Category("A) Generale")]
        [Position(1, 1, 1)]
        [Json(true)]
        public string Nome { get { return getVarS("Nome"); } set { if (checkPrimaryKey("Nome", value)) { setVar("Nome", value); } else { showPrimaryKey("Nome"); } } }
        /// <summary>
        /// The getter falls back to the first loaded style, or to "(non assegnato)" before init.
        /// The setter redraws the node, because the style picks the block and the map image.
        /// </summary>
        [Description("Stile")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Stile { get { if (_ListofStili != null) return getCheckString("Stile", _ListofStili[0]); return "(non assegnato)"; } set { setVar("Stile", value); redraw(); } }
        [DisplayName("X")]
        [Description("Coordinata X")]
        [Category("B) Posizione")]
        [SdM(uSdM.m, uSdM.ft)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double X { get { return getVarD("X"); } set { setVar("X", value); } }
        [DisplayName("Y")]
        [Description("Coordinata Y")]
        [Category("B) Posizione")]
        [SdM(uSdM.m, uSdM.ft)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Y { get { return getVarD("Y"); } set { setVar("Y", value); } }
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
        [Description("Tag")]
        [Category("A) Generale")]
        public string Tag { get { return getVarS("Tag"); } set { setVar("Tag", value); } }
        /// <summary>
        /// Choices come from _ListofTipo through objStringConverter, and changing Tipo changes the
        /// hidden property set. onBeforeGraphCreate can also write "emissario".
        /// </summary>
        [Description("Tipo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true)]
        public string Tipo { get { return getCheckString("Tipo", _ListofTipo[0]); } set { setVar("Tipo", value); } }
        [DisplayName("Elevazione")]
        [Description("Elevazione")]
        [Category("B) Posizione")]
        [SdM(uSdM.m, uSdM.ft)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Elevazione { get { return getVarD("Elevazione"); } set { setVar("Elevazione", value); } }
        //POZZETTO
        [DisplayName("Altezza massima")]
        [Description("Altezza massima")]
        [Category("C) Pozzetto")]
        [SdM(uSdM.m, uSdM.ft)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double MaxAltezza { get { return getVarD("MaxAltezza"); } set { setVar("MaxAltezza", value); } }
        [DisplayName("Livello iniziale")]
        [Description("Livello iniziale")]
        [Category("C) Pozzetto")]
        [SdM(uSdM.m, uSdM.ft)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double LivIniziale { get { return getVarD("LivIniziale"); } set { setVar("LivIniziale", value); } }
        [DisplayName("Supplemento di profondità")]
        [Description("Supplemento di profondità")]
        [Category("C) Pozzetto")]
        [SdM(uSdM.m, uSdM.ft)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SuppAltezza { get { return getVarD("SuppAltezza"); } set { setVar("SuppAltezza", value); } }
        [DisplayName("Area allagabile")]
        [Description("Area allagabile")]
        [Category("C) Pozzetto")]
        [SdM(uSdM.m, uSdM.ft)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double AreaAllagabile { get { return getVarD("AreaAllagabile"); } set { setVar("AreaAllagabile", value); } }
        /// <summary>
        /// Appears as a column only in the "Nodi pozzetto" table (mode 1).
        /// </summary>
        [DisplayName("Portata in tempo secco")]
        [Description("Portata nel periodo secco")]
        [Category("C) Pozzetto")]
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        public double Qe { get { return getVarD("Qe"); } set { setVar("Qe", value); } }
        //SCARICATORE
        [DisplayName("Tipo portata")]
        [Description("Tipo di portata scaricata")]
        [Category("C) Scaricatore")]
        [TypeConverter(typeof(objStringConverter))]
        public string QScar { get { return getCheckString("QScar", _ListofQScar[0]); } set { setVar("QScar", value); } }
        /// <summary>
        /// How the value is read depends on QScar. It has no SdM attribute, so no unit pair is
        /// declared for it.
        /// </summary>
        [DisplayName("Quantità da scaricare")]
        [Description("-Qnota->valore in [mc/s]" +
            "\r\n-%Q->valore in % sulla portata di pioggia in arrivo" +
            "\r\n-kQn->numero di volte Qn" +
            "\n-Qp-kQn->numero di volte Qn")]
        [Category("C) Scaricatore")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q { get { return getVarD("Q"); } set { setVar("Q", value); } }
        /// <summary>
        /// Has no setter, so it can only be changed through setVar("Qs", …).
        /// </summary>
        [DisplayName("Quantità scaricata")]
        [Description("")]
        [Category("C) Scaricatore")]
        [SdM(uSdM.mc_sec, uSdM.mc_sec)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qs { get { return getVarD("Qs"); } }
        //VASCA
        [Description("Livello della vasca")]
        [Category("D) Vasca")]
        [SdM(uSdM.m, uSdM.ft)]
        public double Livello { get { return getVarD("Livello"); } set { setVar("Livello", value); } }
        /// <summary>
        /// LivelloMin and LivelloMax give the height that recalc multiplies by SupVasca.
        /// </summary>
        [DisplayName("Livello minimo")]
        [Description("Livello minimo della vasca")]
        [Category("D) Vasca")]
        [SdM(uSdM.m, uSdM.ft)]
        public double LivelloMin { get { return getVarD("LivelloMin"); } set { setVar("LivelloMin", value); } }
        [DisplayName("Livello massimo")]
        [Description("Livello massimo della vasca")]
        [Category("D) Vasca")]
        [SdM(uSdM.m, uSdM.ft)]
        public double LivelloMax { get { return getVarD("LivelloMax"); } set { setVar("LivelloMax", value); } }
        //RISULTATI
        [DisplayName("Livello")]
        [Description("Livello massimo")]
        [Category("R) Risultati")]
        [SdM(uSdM.m, uSdM.ft)]
        public double ResLivello { get { return getVarD("ResLivello"); } set { setVar("ResLivello", value); } }
        /// <summary>
        /// The six Res* columns are what getChartData passes to getSimulChartData. Outside
        /// simulation getHideProperties hides all of them.
        /// </summary>
        [DisplayName("Carico")]
        [Description("Carico massimo")]
        [Category("R) Risultati")]
        [SdM(uSdM.m, uSdM.ft)]
        public double ResCarico { get { return getVarD("ResCarico"); } set { setVar("ResCarico", value); } }
        [DisplayName("Volume")]
        [Description("Volume massimo")]
        [Category("R) Risultati")]
        [SdM(uSdM.mc, uSdM.mc)]
        public double ResVolume { get { return getVarD("ResVolume"); } set { setVar("ResVolume", value); } }
        [DisplayName("Afflusso laterale")]
        [Description("Afflusso laterale")]
        [Category("R) Risultati")]
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        public double ResAfflussoLat { get { return getVarD("ResAfflussoLat"); } set { setVar("ResAfflussoLat", value); } }
        [DisplayName("Afflusso totale")]
        [Description("Afflusso totale")]
        [Category("R) Risultati")]
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        public double ResAfflussoTot { get { return getVarD("ResAfflussoTot"); } set { setVar("ResAfflussoTot", value); } }
        [DisplayName("Overflow")]
        [Description("Overflow")]
        [Category("R) Risultati")]
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        public double ResOverflow { get { return getVarD("ResOverflow"); } set { setVar("ResOverflow", value); } }
        /// <summary>
        /// Only the first list entry counts as rectangular in getSuperficie and getHideProperties;
        /// every other value uses DiamVasca.
        /// </summary>
        [DisplayName("Forma")]
        [Description("Forma della luce")]
        [Category("D) Vasca")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true)]
        public string FormaVasca { get { return getCheckString("FormaVasca", _ListofForma[0]); } set { setVar("FormaVasca", value); } }
        [DisplayName("Lunghezza")]
        [Description("Lunghezza")]
        [Category("D) Vasca")]
        [SdM(uSdM.m, uSdM.ft)]
        public double LungVasca { get { return getVarD("LungVasca"); } set { setVar("LungVasca", value); } }
        [DisplayName("Larghezza")]
        [Description("Larghezza")]
        [Category("D) Vasca")]
        [SdM(uSdM.m, uSdM.ft)]
        public double LargVasca { get { return getVarD("LargVasca"); } set { setVar("LargVasca", value); } }
        [DisplayName("Diametro")]
        [Description("Diametro della luce circolare")]
        [Category("D) Vasca")]
        [SdM(uSdM.m, uSdM.ft)]
        public double DiamVasca { get { return getVarD("DiamVasca"); } set { setVar("DiamVasca", value); } }
        /// <summary>
        /// Read-only here; recalc writes it from getSuperficie.
        /// </summary>
        [DisplayName("Superficie")]
        [Description("Superficie della vasca")]
        [Category("D) Vasca")]
        [SdM(uSdM.mq, uSdM.ftsq)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupVasca { get { return getVarD("SupVasca"); } }
        /// <summary>
        /// Read-only here; recalc writes it as SupVasca times the level range.
        /// </summary>
        [DisplayName("Volume")]
        [Description("Volume della vasca")]
        [Category("D) Vasca")]
        [SdM(uSdM.mc, uSdM.mc)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double VolVasca { get { return getVarD("VolVasca"); } }

        /// <summary>
        /// The entries follow the same order as modes 1 to 6 in getChartData.
        /// </summary>
        public override string[] getChartList()
        {
            return new string[] { "Livello", "Carico", "Volume", "Afflusso laterale", "Afflusso totale", "Overflow" };
        }

        /// <summary>
        /// Maps modes 1 to 6 to the six Res* result columns. Any other mode returns null.
        /// </summary>
        public override csiChartData getChartData(csiChartMode mode)
        {
            csiChartData res = null;
            if (mode.mode == 1)
            {
                res = component.getSimulChartData(mode, this, "ResLivello");
            }
            else if (mode.mode == 2)
            {
                res = component.getSimulChartData(mode, this, "ResCarico");
            }
            else if (mode.mode == 3)
            {
                res = component.getSimulChartData(mode, this, "ResVolume");
            }
            else if (mode.mode == 4)
            {
                res = component.getSimulChartData(mode, this, "ResAfflussoLat");
            }
            else if (mode.mode == 5)
            {
                res = component.getSimulChartData(mode, this, "ResAfflussoTot");
            }
            else if (mode.mode == 6)
            {
                res = component.getSimulChartData(mode, this, "ResOverflow");
            }
            return res;
        }

        /// <summary>
        /// Turns the string properties into closed drop-down lists, so the grid accepts only listed
        /// values.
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
                // Chooses the list by property name. The Stile list is the static one init fills
                // and is null before that; unknown names return null.
                if (context.PropertyDescriptor.Name.Equals("Stile"))
                    return new StandardValuesCollection(_ListofStili);
                else if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofTipo);
                else if (context.PropertyDescriptor.Name.Equals("QScar"))
                    return new StandardValuesCollection(_ListofQScar);
                else if (context.PropertyDescriptor.Name.Equals("FormaVasca"))
                    return new StandardValuesCollection(_ListofForma);
                else return null;
            }

            public objStringConverter()
            {
            }
        }
    }
}
