using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Windows.Forms.Design;


namespace selbeZa {
    /// <summary>
    /// Each instance wraps one data row of the component; anything not held in the row, apart from
    /// the cached coords array, is shared static state, so one instance's init or setDefault
    /// changes what every other instance's drop-downs show.
    /// </summary>
    public class zenlelixRDBacino : zenlelixObject, IZenlelixPolyline {

        /// <summary>
        /// Cache of the last vertex array this object loaded, saved or built. Editing methods
        /// overwrite it with a fresh loadCoords before changing it, but getters such as
        /// getNumVertex, getProg and getLunghezza only load when it is null, so they see whatever
        /// array was last assigned here.
        /// </summary>
        public point3D[] coords;

        // proprietà
        private const string catGenerale = "A) Generale";
        /// <summary>
        /// Category labels passed to the Category attributes below; the property grid groups
        /// properties under these strings, and the leading letter codes set the order of the
        /// groups, which are sorted alphabetically.
        /// </summary>
        private const string catHorton = "H.1) Infiltrazione Horton";
        private const string catGreenAmpt = "H2) Infiltrazione Green-Ampt";
        private const string catCurveNumber = "H.3) Infiltrazione Curve Number";
        private const string catParametri = "D) Dati"; 
        private const string catRisultati = "R) Risultati";

        // stringlist
        public static String[] _ListofPioggia;
        public static String[] _ListofRecapito;
        public static String[] _ListofStili;


        // costruttore
        public zenlelixRDBacino( zenlelixComponent component ) : base(component) {
        }



        // costruttore
        public zenlelixRDBacino(zenlelixComponent component, int index) : base(component, index) {}



        // costruttore
        public zenlelixRDBacino(zenlelixComponent component, int index, bool bInit ) : base(component, index) {
            // With bInit true the object runs init at once, which refreshes the shared lists
            // before any property getter reads them.
            if (bInit)
                init();
        }



        /// <summary>
        /// Inzializza l'oggetto con i valori di default
        /// </summary>
        public override void setDefault() {

            // setta default del padre
            base.setDefault();

            // aggiorna proprietà
            Nome = component.getNextName(zenlelixType(), "Nome", "");
            // Stile is set to "Bacino" before copyFrom, and copyFrom then overwrites Stile and the
            // other copied fields with the template object of the same type. Nome is not among the
            // copied fields, so the generated name survives.
            setVar("Stile", "Bacino");

            // override
            copyFrom(component.getObject(zenlelixType()));


            // proprietà
            _ListofRecapito = new string[] { "(non assegnato)" };
            // Both lists are reset to the single placeholder entry after the copy. Because they
            // are static, this reset affects every instance until init fills them again.
            _ListofPioggia = new string[] { "(non assegnato)" };
        }



        public override void init() {

            // inizializzo proprietà
            base.init();

            // The style list is rebuilt from the component's objects of numeric type 258, filtered
            // by this object's name. The object's own Stile falls back to "Bacino" when it is
            // empty or still the placeholder.
            _ListofStili = component.fillStringList(_ListofStili, 258, "Nome", "Elemento", this.objectName(), true);
            if (this.Stile.Equals("") || this.Stile.Equals("(non assegnato)"))
                setVar("Stile", "Bacino");

            // These two lists hold the names of objects of two other numeric types, and they feed
            // the Pioggia and Recapito drop-downs through objStringConverter.
            _ListofPioggia = component.fillStringList(_ListofPioggia, 1003, "Nome", true);
            _ListofRecapito = component.fillStringList(_ListofRecapito, 1001, "Nome", true);
        }



        /// <summary>
        /// Info sull'oggetto
        /// </summary>
        /// <returns>nome oggetto</returns>
        public override string objectName() {
            // This fixed identifier is also passed to fillStringList in init when the style list
            // is built.
            return "RDBacino";
        }



        /// <summary>
        /// Info sull'oggetto lista
        /// </summary>
        /// <returns>nome oggetto</returns>
        public override string objectListName() {
            // Plural label used where the objects are shown as a list.
            return "Bacini";
        }



        /// <summary>
        /// Tipologia oggetto
        /// </summary>
        /// <returns>Tipologia oggetto</returns>
        public override int zenlelixType() {
            // This type code is used throughout the class to look up templates, count rows and
            // address commands for this kind of object.
            return (int) zenlelixTypology.RDBacino;
        }



        /// <summary>
        /// Tipologia oggetto proprietario
        /// </summary>
        /// <returns>Tipologia oggetto proprietario</returns>
        public override int zenlelixParent() {
            // The owning object is of type RDRete, the same network that getHideProperties and
            // checkActionCommand query for "RDRete.MetodoCalcolo".
            return (int) zenlelixTypology.RDRete;
        }

        /// <summary>
        /// Verifica la relazione proprietaria
        /// </summary>
        public override string[] zenlelixParentRelation() {
            // Returns the fixed key and value pair that the base class uses for the owner
            // relation.
            return new string[] { "$ID", "1" };
        }


        /// <summary>
        /// Icona
        /// </summary>
        /// <returns>icona associata all'oggetto</returns>
        public override int getIcon(int mode) {
            // The icon index is fixed, and the mode argument is ignored.
            return 1207;
        }


        /// <summary>
        /// Nome
        /// </summary>
        /// <returns>nome</returns>
        public override string getName() {
            // The display name is the Nome value, which is also the key checked by the Nome setter
            // and by getCheck.
            return Nome;
        }

        /// <summary>
        /// Nome Elemento
        /// </summary>
        /// <returns>nome elemento</returns>
        public override string getPropKeyName() {
            // Nome is the property treated as the element key, matching checkPrimaryKey in the
            // Nome setter.
            return "Nome";

        }


        /// <summary>
        /// Coordinate
        /// </summary>
        public override point3D[] loadCoords(int drawmode) {

            // bound
            List<point3D> list = new List<point3D>();

            // dati
            string data = getVarS("Coordinate");

            // analizza la stringa grezza
            if (data != null && !data.Equals("")) {
                // The stored text is a flat list of x;y;z triples written by saveCoords. For
                // example, "1;2;0;3;4;0" splits into 6 parts, the loop reads parts 0-2 at i=1 and
                // parts 3-5 at i=4, and it stops at i=7, which gives the points (1,2,0) and
                // (3,4,0).
                string[] parts = data.Split(';');
                // Text with fewer than three fields produces no points.
                if (parts.Length >= 3) {
                    for (int i = 1, cnt = 1; i <= parts.Length; i += 3, cnt++) {
                        double x = ExtConvert.ToDouble(parts[i - 1]);
                        double y = ExtConvert.ToDouble(parts[i]);
                        double h = ExtConvert.ToDouble(parts[i + 1]);
                        // Each value is rounded to six decimals, so a value such as 1.23456789 is
                        // returned as 1.234568.
                        list.Add(new point3D(Math.Round(x, 6), Math.Round(y, 6), Math.Round(h, 6)));
                    }
                }
            }
            // The result is an empty array, never null, when the row holds no coordinate text.
            return list.ToArray();
        }



        /// <summary>
        /// The drawmode argument does not change the stored key; every mode reads and writes the
        /// same "Coordinate" value.
        /// </summary>
        public override void saveCoords(int drawmode, point3D[] coords) {

            // check
            if (row == null)
                return;

            // distingue
            string data = "";
            // Writes the points in the same triple format that loadCoords reads. The two points
            // (1,2,0) and (3,4,0) become "1;2;0;3;4;0", with a separator only before the second
            // and later triples.
            for (int i = 1; i <= coords.Length; i++) {
                if (i > 1)
                    data += ";";
                data += coords[i - 1].x + ";" + coords[i - 1].y + ";" + coords[i - 1].z;
            }
            // The coords field is only updated after the text has been written; when row is null
            // the method returns early, and both the row and the cache stay unchanged.
            setVar("Coordinate", data);

            // propaga bound
            this.coords = coords;
        }



        /// <summary>
        /// Tooltip dell'oggetto
        /// </summary>
        /// <returns>testo del tooltip</returns>
        public override string getTooltip(zenlelixDrawMode mode) {
            // Gives the qualified name on the first line, an optional description line, then the
            // area and Phi, then the target after an arrow.
            string s = objectGoodName() + "." + Nome;
            if (!Descrizione.Equals(""))
                s += "\n" + Descrizione;
            // The "0.##" format keeps at most two decimals, so an area of 1234.567 shows as
            // 1234.57 and a Phi of 0.5 shows as 0.5.
            s += "\nS=" + Area.ToString("0.##") + " mq Phi=" + Phi.ToString("0.##");
            s += "\n->" + Recapito;
            return s;
        }



        /// <summary>
        /// Verifica lo stato dell'oggetto prima di confermare il comando prioritario
        /// </summary>
        /// <returns>messaggio di errore. Se stringa vuota non ci sono errori</returns>
        public override zenlelixCheck getCheck(checkMode mode) {

            // In insert mode the name is first checked against existing rows, so a duplicate is
            // reported before an empty name. In every other mode only the empty-name rule applies.
            if (mode == checkMode.insert && component.getDataCount(this.zenlelixType(), "Name", Nome) > 0)
                return zenlelixCheck.getFalse("Name already present");
            else if (Nome.Equals(""))
                return zenlelixCheck.getFalse("Name missing");
            else
                return zenlelixCheck.getTrue();
        }



        /// <summary>
        /// Specifica le proprietà da nascondere nelle finestre modali di elaborazione
        /// </summary>
        /// <returns>Stringa da nascondere</returns>
        public override string[] getHideProperties() {

            // Starts from the base class's hidden names and adds to them, so everything the base
            // class hides stays hidden.
            List<string> list = new List<string>(base.getHideProperties());

            // metodi di trasformazione
            if (!((zenlelixRetiDeflusso)component).IsSimulation()) {

                // nasconde
                list.AddRange(new string[] { "Larghezza", "Pendenza", "PercAreaImp", "KImp", "KPerm", "DImp", "DPerm", "ZDImp", "Pioggia", "Infiltrazione" });

                // parametri infiltrazione
                list.AddRange(new string[] { "InfilIni", "InfilEnd", "KDecay", "DryTime", "InfilMaxVol" });

                // risultati simulazione
                list.AddRange(new string[] { "ResPioggia", "ResDeflusso", "ResInfiltrazione", "ResEvaporazione" });

                // chiave di lettura della rete
                string key = zenlelixParser.resolve(component, "RDRete.MetodoCalcolo");

                // metodo a invaso
                if (key.Contains("Invaso")) {

                    // nasconde
                    list.AddRange(new string[] { "Tr" });
                }
                // metodo cinematico
                else {

                    // nasconde
                    list.AddRange(new string[] { "Wp" });
                }
            }

            // simulazione
            else {

                // coefficiente invaso e cinematico
                list.AddRange(new string[] { "Phi", "Wp", "Tr" });

                // elimino parametri infiltrazione se il metodo non utilizza infiltrazione
                if (!Infiltrazione.Equals(SWMM._ListofInfiltrationRD[0])) {

                    // In simulation mode the Horton parameters are hidden whenever Infiltrazione
                    // is not the first entry of SWMM._ListofInfiltrationRD. This is the rule that
                    // the Refresh attribute on Infiltrazione makes the grid re-evaluate.
                    list.AddRange(new string[] { "InfilIni", "InfilEnd", "KDecay", "DryTime", "InfilMaxVol" });
                }
            }
            // Outside simulation the list hides every simulation input and result, plus Tr for a
            // method name containing "Invaso" or Wp otherwise, so only the parameter of the active
            // method stays visible.
            return list.ToArray();
        }



        /// <summary>
        /// Ritorna il tipo di geomeria
        /// </summary>
        /// <returns>tipo</returns>
        public override string getGeometryType(string viewtype) {

            // The geometry kind is fixed as "areale", whatever view type is passed in.
            return "areale";
        }



        /// <summary>
        /// Esegue la copia di un'oggetto da un'altro
        /// </summary>
        /// <returns>Appendo effettuato</returns>
        public override void copyFrom(zenlelixObject zenlelixObj) {

            // cast
            zenlelixRDBacino zenlelixPol = (zenlelixRDBacino)zenlelixObj;

            // copia tutto
            this.Stile = zenlelixPol.Stile;
            // The cast above throws InvalidCastException when the source is a different object
            // type. Nome, Area, coordinates and result fields are not copied, so copying from a
            // template keeps this object's identity and shape.
            this.Descrizione = zenlelixPol.Descrizione;
            this.Tag = zenlelixPol.Tag;
            this.Pioggia = zenlelixPol.Pioggia;
            this.Recapito = zenlelixPol.Recapito; 
            this.Infiltrazione = zenlelixPol.Infiltrazione;

            // modelli di trasferimento
            this.Phi = zenlelixPol.Phi;
            // Wp and Tr are assigned through their properties, so they go through setVarRange
            // rather than the plain setVar.
            this.Wp = zenlelixPol.Wp; 
            this.Tr = zenlelixPol.Tr;
            this.Larghezza = zenlelixPol.Larghezza;
            this.Pendenza = zenlelixPol.Pendenza;
            this.PercAreaImp = zenlelixPol.PercAreaImp;
            this.KImp = zenlelixPol.KImp;
            this.KPerm = zenlelixPol.KPerm;
            this.DImp = zenlelixPol.DImp;
            this.DPerm = zenlelixPol.DPerm;
            this.ZDImp = zenlelixPol.ZDImp;

            // horton
            this.InfilIni = zenlelixPol.InfilIni;
            // The Horton values are copied even when the chosen infiltration model does not use
            // them; only their visibility depends on the model.
            this.InfilEnd = zenlelixPol.InfilEnd;
            this.KDecay = zenlelixPol.KDecay;
            this.DryTime = zenlelixPol.DryTime;
            this.InfilMaxVol = zenlelixPol.InfilMaxVol;
        }



        /// <summary>
        /// Calcolo del campo selezionato
        /// </summary>
        /// <returns>valore calcolato</returns>
        public override double calc(object sender, string varname, double value) {

            // calcolo superficie
            if (varname.Equals("Area")) {

                // Area is recomputed from the stored outline with 0.01 passed as the second
                // argument, and any other field name gets its value back unchanged.
                return zenlelixRappresentazioneArea.getSuperficie(loadCoords(0), 0.01);
            }
            else
                return value;
        }



        //========================================================
        // add
        //========================================================
        public static zenlelixRDBacino add(zenlelixComponent component, string Nome, string Pioggia, string Recapito, List<point3D> vertices ) {

            // corpo
            zenlelixRDBacino zenlelixRis = new zenlelixRDBacino(component);
            // createDataRow must come first, because setDefault, the property setters and
            // saveCoords all write into the row, and saveCoords does nothing while the row is
            // null.
            zenlelixRis.createDataRow();
            // setDefault copies the type template, and the assignments that follow then override
            // name, style, rain and target with the caller's values.
            zenlelixRis.setDefault();
            zenlelixRis.Nome = Nome;
            zenlelixRis.Stile = "Bacino";
            zenlelixRis.Pioggia = Pioggia;
            zenlelixRis.Recapito = Recapito;
            // The vertices are written to drawmode 0 and cached in coords before the object is
            // registered with the component.
            zenlelixRis.saveCoords(0, vertices.ToArray());

            // aggiunge alla lista
            component.addNewObject(zenlelixRis);

            // ritorna oggetto
            return zenlelixRis;
        }




        /// <summary>
        /// Lista dei comandi autorizzati
        /// </summary>
        /// <returns>true se autorizzato</returns>
        public override Dictionary<string, zenlelixActionCommand> getCommands() {

            // The base list may be null. Titles are dictionary keys and Add throws
            // ArgumentException on a duplicate, so each title added here must differ from every
            // base entry.
            Dictionary<string, zenlelixActionCommand> commands = base.getCommands();
            if (commands == null)
                commands = new Dictionary<string, zenlelixActionCommand>();

            // proprietà
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, this);
            // The properties command is offered in the CAD and data list views.
            cmd.cmd = (int) zenlelixCommand.propertyObjt;
            cmd.ot_type = this.zenlelixType();
            cmd.objID = this.ID;
            cmd.title = "Proprietà";
            cmd.icon = 14;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            commands.Add(cmd.title, cmd);



            // aggiorna
            cmd = new zenlelixActionCommand(component, this);
            // Aggiorna runs a graph command whose CAD action is the properties command, and it
            // uses drawmode 1.
            cmd.cmd = (int) zenlelixCommand.graph;
            cmd.cmd_cad = (int) zenlelixCommand.propertyObjt;
            cmd.ot_type = this.zenlelixType();
            cmd.objID = this.ID;
            cmd.title = "Aggiorna";
            cmd.icon = 1087;
            cmd.bCADView = true;
            cmd.bDataEditView = true;
            cmd.drawmode = 1;
            commands.Add(cmd.title, cmd);



            // localizza
            cmd = new zenlelixActionCommand(component, this);
            // Localizza runs a graph command whose CAD action zooms to this object, and it appears
            // in the edit and list views.
            cmd.cmd = (int)zenlelixCommand.graph;
            cmd.cmd_cad = (int)zenlelixCommand.zoomObj;
            cmd.ot_type = this.zenlelixType();
            cmd.objID = this.ID;
            cmd.title = "Localizza";
            cmd.icon = 320;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            commands.Add(cmd.title, cmd);


            // The chart command is only added in simulation mode, when the result fields read by
            // getChartData are meaningful.
            if (((zenlelixRetiDeflusso)component).IsSimulation()) {

                // grafico
                cmd = new zenlelixActionCommand(component, this);
                cmd.cmd = (int)zenlelixCommand.graphic;
                cmd.ot_type = this.zenlelixType();
                cmd.objID = this.ID;
                cmd.title = "Grafico";
                cmd.icon = 250;
                cmd.bDataEditView = true;
                cmd.bCADView = true;
                cmd.bDataListView = true;
                cmd.bGISView = true;
                commands.Add(cmd.title, cmd);
            }
            return commands;
        }



        /// <summary>
        /// Esegue un comando 
        /// </summary>
        /// <param name="sender">oggetto chiamante</param>
        /// <param name="action">comando</param>
        /// <param name="param1">parametro di tipo intero</param>
        /// <param name="param2">parametro di tipo intero</param>
        /// <param name="param3">parametro di tipo carattere</param>
        /// <returns>true se tutto ok</returns>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {

            // check
            string title = component.getCommandKey(getCommands(), action);

            // azioni
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }



        /// <summary>
        /// Check del comando
        /// </summary>
        /// <param name="comand"></param>
        /// <returns>comando aggiornato</returns>
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac) {

            // Only list-view commands are altered; every other command is returned untouched.
            if (ac.cmd == (int) zenlelixCommand.listview) {

                // colonne
                if (!((zenlelixRetiDeflusso)component).IsSimulation()) {

                    // chiave di lettura della rete
                    string key = zenlelixParser.resolve(component, "RDRete.MetodoCalcolo");

                    // metodo a invaso
                    if (key.Contains("Invaso")) {

                        // The columns follow the same rule as getHideProperties: methods
                        // containing "Invaso" show Wp, other methods show Tr.
                        ac.columns = "Nome;Recapito;Area;Phi;Wp";
                    }
                    else {

                        // Non-invaso methods show Tr instead of Wp.
                        ac.columns = "Nome;Recapito;Area;Phi;Tr";
                    }
                }
                else
                    ac.columns = "Nome;Recapito;Area;Larghezza;Pendenza;PercAreaImp";

            }
            // In simulation mode the columns switch to the runoff inputs Larghezza, Pendenza and
            // PercAreaImp.
            return ac;
        }



        /// <summary>
        /// Crea link
        /// </summary>
        public void setLine(point3D pt1, point3D pt2) {

            // riporta a 2 punti
            coords = new point3D[2];
            // The two points are new objects built from the arguments, and any earlier outline is
            // replaced by this two-point one.
            coords[0] = new point3D(pt1);
            coords[1] = new point3D(pt2);

            // ricarica le proprietà
            saveCoords(0, coords);

        }


        /// <summary>
        /// Sposta vertice
        /// </summary>
        /// <param name="index">indice 1 based</param>
        public virtual void moveVertex(zenlelixDrawMode mode, int index, double dx, double dy) {

            // elemento da modificare
            coords = loadCoords(mode.drawmode);
            // index is 1-based; 0 or a value above the vertex count throws
            // IndexOutOfRangeException on the lines below.
            if (coords == null)
                return;

            // sposta
            coords[index - 1].x += dx;
            // Only x and y move, and z keeps its stored value.
            coords[index - 1].y += dy;

            // salva
            saveCoords(mode.drawmode, coords);
        }



        /// <summary>
        /// Elimina vertice
        /// </summary>
        /// <param name="index">indice 1 based</param>
        public virtual void removeVertex(int index) {

            // elemento da modificare
            coords = loadCoords(0);
            // loadCoords returns an empty array rather than null, so this early return does not
            // stop an empty outline.
            if (coords == null)
                return;

            // modifica
            coords = Polygon.removeVertex(coords, index);

            // mantiene primo e ultimo punto coincidenti
            coords = Polygon.trasform2Standard(coords);

            // salva
            saveCoords(0, coords);
        }



        /// <summary>
        /// Inserimento vertice
        /// </summary>
        /// <param name="index">indice 0 based</param>
        public virtual void insertVertex(zenlelixDrawMode mode, int index, double x, double y) {

            // elemento da modificare
            coords = loadCoords(mode.drawmode);
            // The x and y arguments are absolute, and subtracting the getRif offset turns them
            // into the relative values stored in the outline.
            if (coords == null)
                return;

            // posizione rif
            zenlelixRifInfo rif = getRif();

            // inserisce
            coords = Polygon.insertVertex(coords, index, x - rif.x, y - rif.y);

            // mantiene primo e ultimo punto coincidenti
            coords = Polygon.trasform2Standard(coords);

            // salva
            saveCoords(mode.drawmode, coords);
        }



        /// <summary>
        /// Inserimento vertice
        /// </summary>
        /// <param name="index">indice 0 based</param>
        public virtual void insertVertexRelative(zenlelixDrawMode mode, int index, double dx, double dy) {

            // elemento da modificare
            coords = loadCoords(mode.drawmode);
            // Indices outside 1..count are ignored here, unlike moveVertex.
            if (coords == null)
                return;

            // indice errato
            if (index < 1 || index > coords.Length)
                return;

            // inserisce
            double x = coords[index - 1].x + dx;
            double y = coords[index - 1].y + dy;
            // The new point is offset from vertex index, with index read as 1-based. For example,
            // with vertex 2 at (10,5), index 2, dx 1 and dy 0 give the point (11,5), inserted at
            // position 2. Unlike insertVertex, this method does not call trasform2Standard
            // afterwards.
            coords = Polygon.insertVertex(coords, index, x, y);

            // salva
            saveCoords(mode.drawmode, coords);
        }



        /// <summary>
        /// Inverte il senso della poliplinea
        /// </summary>
        public virtual void invertVertex() {

            // elemento da modificare
            coords = loadCoords(0);

            // inverte
            Array.Reverse(coords);

            // salva
            saveCoords(0, coords);
        }



        /// <summary>
        /// Imposta il vertice iniziale
        /// </summary>
        public virtual void setFirstPointVertex(zenlelixDrawMode mode, int index) {

            // elemento da modificare
            coords = loadCoords(mode.drawmode);
            // index is 1-based, and the outline is rotated without changing its direction.
            if (coords == null)
                return;

            // riordina
            List<point3D> nodes = new List<point3D>();
            // With 4 vertices and index 3, the first loop adds vertices 3 and 4 and the second
            // adds 1 and 2, so the new order is 3,4,1,2. Every point is a new copy.
            for (int i = index; i <= coords.Length; i++)
                nodes.Add(new point3D(coords[i - 1]));
            for (int i = 1; i < index; i++)
                nodes.Add(new point3D(coords[i - 1]));

            // salva
            saveCoords(mode.drawmode, nodes.ToArray());
        }



        /// <summary>
        /// Verifica di eseguibilità di un'operazione
        /// </summary>
        public virtual string checkOperation(zenlelixDrawMode mode, zenlelixPolylineOperation op) {

            // No operation is refused, because the returned message is always empty.
            string err = "";
    
            return err;
        }



        /// <summary>
        /// Aggiornamento della posizione da task
        /// </summary>
        public bool setLocation(zenlelixDrawMode mode, double[] X, double[] Y, double[] Z) {

            // coefficiente di scala
            double coeffGIS = 1.0;

            // rif
            zenlelixRifInfo rif = new zenlelixRifInfo(0.0, 0.0, 0.0, 1.0, 0.0);

            // punti relativi alla base point
            coords = new point3D[X.Length];
            // rif is built with zero offsets, so the subtraction leaves X and Y as passed. Z is
            // ignored, and each point is built from x and y only.
            for (int i = 1; i <= X.Length; i++)
                coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y);

            // salva
            saveCoords(mode.drawmode, coords);


            //===================
            // GIS
            //===================
            if (mode.drawmode == 0) {

                // georeferenziazione
                if (isGis())
                    zenlelixGeoreferenziazione.updateObjByCAD(component, this, coords);
            }
            // CAD
            else if (mode.drawmode == 10) {

                // georeferenziazione
                zenlelixGeoreferenziazione.updateObjByGIS(component, this, coords);
            }
            // Always reports success. In drawmode 0 the other view is only updated when isGis
            // holds, while drawmode 10 always calls updateObjByGIS.
            return true;
        }



        /// <summary>
        /// Only drawmodes 0 and 10 change anything, and the method returns true in every mode.
        /// </summary>
        public override bool setLocation(zenlelixDrawMode mode, double[] X, double[] Y, double[] Z, ref zenlelixNewObjectRequest req, int index) {

            // rif
            zenlelixRifInfo rif = getRif();

            // CAD o GIS
            if (mode.drawmode == 0 || mode.drawmode == 10) {

                // store
                point3D[] pts = loadCoords(mode.drawmode);

                // punti relativi alla base point
                coords = new point3D[X.Length];
                // The points are stored as passed, with z forced to 0.
                for (int i = 1; i <= X.Length; i++)
                    coords[i - 1] = new point3D(X[i - 1], Y[i - 1], 0.0);

                // salva
                saveCoords(mode.drawmode, coords);


                //===================
                // GIS
                //===================
                if (mode.drawmode == 0) {

                    // georeferenziazione
                    if (isGis())
                        zenlelixGeoreferenziazione.updateObjByCAD(component, this, coords);
                }
                // CAD
                else if (mode.drawmode == 10) {

                    // georeferenziazione
                    zenlelixGeoreferenziazione.updateObjByGIS(component, this, coords);
                }

                // aggiorna superficie
                setVar("Area", zenlelixRappresentazioneArea.getSuperficie(loadCoords(0), 0.01));

                // pioggia
                if (component.getDataCount((int)zenlelixTypology.RDPioggia) > 0) {
                    // When any rain objects exist, the one at index 1 becomes the default rain,
                    // replacing the previous Pioggia.
                    zenlelixRDPioggia day = (zenlelixRDPioggia)component.getObject((int)zenlelixTypology.RDPioggia, 1);
                    // A null lookup leaves Pioggia unchanged.
                    if (day != null)
                        Pioggia = day.Nome;
                }

                // aggiorna baricentro
                point3D bar = zenlelixRappresentazioneArea.getBaricentro(loadCoords(0));
                // The target is set to the name of a node found near the centroid of the new
                // outline, with 10.0 passed to find. When no node is returned, Recapito keeps its
                // value.
                if (bar != null) {
                    zenlelixRDNodo nodo = zenlelixRDNodo.find(component, (int)zenlelixTypology.RDNodo, bar, 10.0);
                    if (nodo != null)
                        Recapito = nodo.Nome;
                }
            }
            // Area, Pioggia and Recapito are all refreshed from the new outline before this point.
            return true;
        }



        /// <summary>
        /// Creazione geometria grafica dal task
        /// </summary>
        public override bool newGraphObject(zenlelixNewObjectRequest req) {

            // azione
            zenlelixActionCommand cmd = new zenlelixActionCommand();
            // The creation command carries the type's template object, at index 0, after giving it
            // a fresh row and defaults, so each new drawing starts from template values.
            cmd.cmd = (int)zenlelixCommand.graphNew;
            cmd.target = req.view;
            cmd.zenlelixObj = component.getObject(this.zenlelixType(), 0);
            cmd.zenlelixObj.createDataRow();
            cmd.zenlelixObj.setDefault();
            cmd.ot_type = this.zenlelixType();
            cmd.component = component;

            // setta in modalità creazione 
            if (component.switchCommand(req.view, cmd) != null) {
                // A non-null result from switchCommand makes the method return false and a null
                // result makes it return true. onAfterGraphCreate runs in both cases.
                onAfterGraphCreate(req);
                return false;
            }
            else {
                onAfterGraphCreate(req);
                return true;
            }
        }



        /// <summary>
        /// Empty hook called by newGraphObject after each creation attempt.
        /// </summary>
        public override void onAfterGraphCreate(zenlelixNewObjectRequest req) {
        }



        /// <summary>
        /// Ritorna lo shape2D per la parte di rappresentazioniCAD specifica 
        /// </summary>
        public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif) {

            // rappresentazione
            return zenlelixRappresentazioneArea.getShape2D(this, mode, rif);
        }



        /// <summary>
        /// Disegna la rappresentazione dell'oggetto nella vista
        /// </summary>
        public override void draw(zenlelixDrawMode mode) {

            // store
            zenlelixObject storeObj = component.getDrawObject(mode.view);

            // laye
            mode.view.addLayer(getLayerName(mode), zenlelixColor.foreground, 0, true);
            // changeLayer returns the layer that was active before, and the last line of the
            // method restores it so that later drawing is not left on this object's layer.
            string storeLayer = mode.view.changeLayer(getLayerName(mode));

            // disegna le referenze
            component.drawReferences(mode, getLink());

            // GIS
            if (mode.drawmode == 0) {

                // location
                zenlelixRifInfo orig = getRif(storeObj);

                // orientazione
                zenlelixShape2D shape2D = getShape2D(mode, orig);
                if (shape2D != null)
                    shape2D.draw(mode.cadView());
            }
            // The shape is only drawn in drawmode 0, offset by the rif of the view's draw object.
            // Other modes draw only the references.
            mode.view.changeLayer(storeLayer);
        }



        public override string[] getChartList() {
            // The order of these names matches the mode numbers 1 to 4 in getChartData.
            return new string[] { "Pioggia", "Deflusso", "Infiltrazione", "Evaporazione" };
        }



        public override zenlelixChartData getChartData(zenlelixChartMode mode) {

            // Modes 1 to 4 map to the four result fields, and any other mode returns null.
            zenlelixChartData rif = null;

            // pioggia
            if (mode.mode == 1)
                rif = component.getSimulChartData(mode, this, "ResPioggia");

            // deflusso
            else if (mode.mode == 2)
                rif = component.getSimulChartData(mode, this, "ResDeflusso");

            // infiltrazione
            else if (mode.mode == 3)
                rif = component.getSimulChartData(mode, this, "ResInfiltrazione");

            // evaporazione
            else if (mode.mode == 4)
                rif = component.getSimulChartData(mode, this, "ResEvaporazione");

            return rif;
        }



        /// <summary>
        /// Stesse proprietà di un'infrastruttura GIS 
        /// </summary>
        public virtual bool isGis() {

            // verifica progettazione su GIS e presenza georef impostata
            return zenlelixTaskManager.app.getFlagGIS(getExt()) && zenlelixGeoreferenziazione.canGeoreference(component);
        }



        /// <summary>
        /// Calcolo della lunghezza (default 3D)
        /// </summary>
        public virtual double getLunghezza() {
            // Passes true, so the length includes z differences.
            return getLunghezza(true);
        }



        /// <summary>
        /// Calcolo della lunghezza
        /// </summary>
        public virtual double getLunghezza(bool b3D) {

            // inizializza
            double prog = 0.0;
            // The outline is loaded only when no array is cached yet.
            if (coords == null)
                coords = loadCoords(0);

            // check
            if (coords == null)
                return prog;

            // setta progressive a tutti i nodi
            for (int i = 1; i < coords.Length; i++) {

                // effettua somme
                if (b3D)
                    prog += Math.Sqrt(Math.Pow(coords[i].y - coords[i - 1].y, 2) + Math.Pow(coords[i].x - coords[i - 1].x, 2) + Math.Pow(coords[i].z - coords[i - 1].z, 2));
                else
                    prog += Math.Sqrt(Math.Pow(coords[i].y - coords[i - 1].y, 2) + Math.Pow(coords[i].x - coords[i - 1].x, 2));
            }
            // Sums the segment lengths. For (0,0,0), (3,4,0) and (3,4,12) the 3D result is 5 + 12
            // = 17 and the 2D result is 5 + 0 = 5. A single vertex or an empty outline gives 0.
            return prog;
        }



        /// <summary>
        /// Calcola della geometria immagazzinata per una polilinea
        /// </summary>
        /// <returns>array di geometria base 0</returns>
        public double[] calcGeometry(point3D[] points) {

            // check
            if (points == null)
                return null;

            // estrae coordinate
            double[] x = new double[points.Length];
            // Only x and y are passed on, so z plays no part in the result, and a null input
            // returns null.
            double[] y = new double[points.Length];
            for (int i = 1; i <= points.Length; i++) {
                x[i - 1] = points[i - 1].x;
                y[i - 1] = points[i - 1].y;
            }

            // svolge
            return geometry.calcGeometriaPolilinea(x, y);
        }



        /// <summary>
        /// Ritorna il vertice se si trova nella zona del punto di tolleranza eps, altrimenti zero 1 based
        /// </summary>
        public int getIndexVertex(point3D[] coords, double x, double y, double eps) {

            // check
            if (coords == null || coords.Length == 0)
                return 0;

            // verifica
            for (int i = 1; i <= coords.Length; i++) {

                // scosta
                double dx = Math.Abs(coords[i - 1].x - x);
                // The test uses a square tolerance box, not a circle, and the first vertex inside
                // it wins. With eps 0.5, vertex 2 at (10,10) and the query (10.4,9.7), both
                // offsets are within 0.5, so the result is 2.
                double dy = Math.Abs(coords[i - 1].y - y);
                if (dx <= eps && dy <= eps)
                    return i;
            }

            // 0 means that no vertex is within eps, or that the array is empty.
            return 0;
        }



        /// <summary>
        /// Ritorna il vertice più vicino al punto richiesto
        /// </summary>
        public int getNearestVertex(point3D[] coords, double x, double y) {

            // check
            if (coords == null || coords.Length == 0)
                return 0;

            // distanza
            point3D pt = new point3D(x, y, 0.0);

            // cerca il punto più vicino
            int pos = 1;
            // The search starts at vertex 1, and only a strictly smaller distance replaces it, so
            // ties keep the lower index.
            double min = selbeZa.geometry.getDist(pt, coords[0], true);
            for (int i = 2; i <= coords.Length; i++) {
                double dist = geometry.getDist(pt, coords[i - 1], true);
                if (dist < min) {
                    min = dist;
                    pos = i;
                }
            }
            // The result is 1-based; 0 is only returned for a null or empty array.
            return pos;
        }



        /// <summary>
        /// Ritorna il vertice più vicino al punto richiesto.
        /// Gestisce i movimenti in CAD tenendo conto del rif.
        /// </summary>
        public int getNearestVertex(zenlelixDrawMode mode, point3D[] coords, double x, double y, bool bLocal) {

            // punto nell'ambito della polilinea
            if (bLocal)
                return getNearestVertex(coords, x, y);

            // distanza
            else {

                // rif
                zenlelixObject storeObj = component.getDrawObject(mode.view);
                // When bLocal is false, the query point is absolute and is shifted by the rif of
                // the view's draw object into the outline's relative coordinates.
                zenlelixRifInfo rif = this.getRif(storeObj);

                return getNearestVertex(coords, x - rif.x, y - rif.y);
            }
        }



        /// <summary>
        /// Ritorna la progressiva del punto di distanza minima
        /// </summary>
        public double getProgByPoint(zenlelixDrawMode mode, double x, double y, bool bLocal) {

            // check
            double prog = 0.0;
            // The outline is searched for the nearest vertex, and the result comes from that
            // vertex's progressive distance plus a projected offset.
            int pos = getNearestVertex(mode, loadCoords(mode.drawmode), x, y, bLocal);
            // A zero index means there are no vertices, and the result is 0.
            if (pos == 0)
                return prog;

            // punto sul segmento nel quale cade il punto
            double dis = selbeZa.geometry.getDist(x, y, this.coords[pos - 1].x, this.coords[pos - 1].y);
            double ang = 0.0;

            // punto sul primo segmento
            if (pos == 1) {

                // At the first vertex the offset is projected with the direction of segment 1 to
                // 2, using dis times the cosine of that angle.
                ang = geometry.calcAngle(coords[pos - 1].x, coords[pos - 1].y, coords[pos].x, coords[pos].y);
                prog = getProg(pos, false) + dis * Math.Cos(ang);
            }

            // punto sull'ultimo segmento
            else if (pos == getNumVertex()) {

                // At the last vertex the angle is taken toward the previous vertex.
                ang = geometry.calcAngle(coords[pos - 1].x, coords[pos - 1].y, coords[pos - 2].x, coords[pos - 2].y);
                prog = getProg(pos, false) + dis * Math.Cos(ang);
            }

            // punto compreso tra segmenti
            else {

                // For an inner vertex, the distances to both neighbours decide which adjacent
                // segment gives the angle: the nearer neighbour's segment is used.
                double dist1 = geometry.getDist(x, y, coords[pos - 2].x, coords[pos - 2].y);
                double dist2 = geometry.getDist(x, y, coords[pos].x, coords[pos].y);

                // verifica se il punto è sul primo o secondo segmento
                if (dist2 < dist1)
                    ang = geometry.calcAngle(coords[pos - 1].x, coords[pos - 1].y, coords[pos].x, coords[pos].y);
                else
                    ang = geometry.calcAngle(coords[pos - 1].x, coords[pos - 1].y, coords[pos - 2].x, coords[pos - 2].y);
                prog = getProg(pos, false) + dis * Math.Cos(ang);
            }

            // The result is getProg at the nearest vertex plus the projected offset, both in 2D.
            return prog;
        }



        /// <summary>
        /// Esegue lo split alla progressiva specificata
        /// </summary>
        public void splitByVertex(zenlelixDrawMode mode, int i) {

            // clona
            zenlelixElement elem = (zenlelixElement)this.clone();
            // The clone first gets template defaults and then this object's values, so it shares
            // everything copyFrom copies but keeps the defaulted name.
            if (elem != null) {

                // modifica
                elem.setDefault();
                elem.copyFrom(this);

                // prima parte
                elem.coords = loadCoords(mode.drawmode);
                List<point3D> lst = new List<point3D>();
                // The new object receives vertices i to the end, as copies. With 5 vertices and i
                // = 3 it gets vertices 3, 4 and 5.
                for (int j = i; j <= elem.coords.Length; j++)
                    lst.Add(new point3D(elem.coords[j - 1]));

                // salva
                elem.saveCoords(mode.drawmode, lst.ToArray());

                // crea nuovo oggetto
                component.addNewObject(elem);


                //==========================
                // seconda parte
                //==========================

                // ricarica sorgente
                lst.Clear();
                // This object keeps vertices 1 to i, so vertex i is shared by both parts: with i =
                // 3 it keeps 1, 2 and 3.
                for (int j = 1; j <= i; j++)
                    lst.Add(new point3D(coords[j - 1]));

                // salva
                saveCoords(mode.drawmode, lst.ToArray());
            }
        }



        /// <summary>
        /// Verifica se punto di inizio
        /// </summary>
        public bool isStartVertex(double x, double y) {

            // prec
            double EPS = 0.01;

            // vertici
            coords = this.loadCoords(0);
            // The check reloads the outline and always replaces the cached array.
            if (coords == null || coords.Length == 0)
                return false;


            // primo punto
            if (Math.Abs(coords[0].x - x) > EPS || Math.Abs(coords[0].y - y) > EPS)
                return false;

            // The first vertex matches when both x and y lie within 0.01 of the point.
            return true;
        }



        /// <summary>
        /// Verifica se punto di fine
        /// </summary>
        public bool isEndVertex(double x, double y) {

            // prec
            double EPS = 0.01;

            // vertici
            coords = this.loadCoords(0);
            // Same test as isStartVertex, applied to the last vertex.
            if (coords == null || coords.Length == 0)
                return false;

            // ultimo punto
            if (Math.Abs(coords[coords.Length - 1].x - x) > EPS || Math.Abs(coords[coords.Length - 1].y - y) > EPS)
                return false;

            // Both axes must lie within 0.01 of the last vertex.
            return true;
        }



        /// <summary>
        /// Ritorna la rotazione specificata
        /// </summary>
        /// <param name="pos">0=uno dei due riferimenti, 1=a destra,2=a sinistra,3=angolo intercluso</param>
        /// <returns></returns>
        public double getRotZVertex(int i, int pos) {

            // angoli
            double rotz1 = 0, rotz2 = 0;
            // Angles are in degrees, measured by Atan2 from the x axis. rotz1 is the direction
            // from vertex i-1 to i and rotz2 the direction from i to i+1. Each stays 0 when its
            // condition is not met.
            if (coords == null)
                coords = loadCoords(0);

            // angolo verso destra
            if (i > 1 && coords.Length >= i + 1)
                rotz1 = Math.Atan2(coords[i - 1].y - coords[i - 2].y, coords[i - 1].x - coords[i - 2].x) * 180 / Math.PI;

            // angolo verso sinistra
            if (i < coords.Length)
                rotz2 = Math.Atan2(coords[i].y - coords[i - 1].y, coords[i].x - coords[i - 1].x) * 180 / Math.PI;

            // caso 0 = uno dei 2 angoli purchè non zero
            if (pos == 0) {

                // primo
                if (rotz1 != 0)
                    return rotz1;

                // secondo
                if (rotz2 != 0)
                    return rotz2;

                // For (0,0), (1,0), (1,1) and i = 2, rotz1 is 0 and rotz2 is 90, so pos 0 skips
                // the zero and returns 90, and pos 3 returns 90 - 0 = 90.
                return 0.0;
            }

            // destra
            else if (pos == 1)
                return rotz1;

            // sinistra
            else if (pos == 2)
                return rotz2;

            // angolo intercluso
            else if (pos == 3)
                return rotz2 - rotz1;
            // Any pos other than 0 to 3 returns 0.
            return 0.0;
        }



        /// <summary>
        /// Ritorna il vertice di inizio
        /// <returns>punto del vertice</returns>
        /// </summary>
        public point3D getFirstVertex() {

            // vertici
            if (coords == null)
                coords = this.loadCoords(0);
            // An empty outline is not null, so the index below needs at least one vertex and
            // throws IndexOutOfRangeException when there is none.
            if (coords == null)
                return null;
            // This returns the cached point object itself, not a copy of it.
            return coords[0];
        }



        /// <summary>
        /// Ritorna il vertice di fine
        /// <returns>punto del vertice</returns>
        /// </summary>
        public point3D getLastVertex() {

            // vertici
            if (coords == null)
                coords = this.loadCoords(0);
            if (coords == null)
                return null;
            // Needs at least one vertex, for the same reason as getFirstVertex.
            return coords[coords.Length - 1];
        }



        /// <summary>
        /// Ritorna il vertice richiesto
        /// <returns>punto del vertice</returns>
        /// </summary>
        public point3D getVertex(int i) {

            // vertici
            if (coords == null)
                coords = this.loadCoords(0);
            if (coords == null)
                return null;
            // i is 1-based, and values outside 1..count throw IndexOutOfRangeException.
            return coords[i - 1];
        }



        /// <summary>
        /// Ritorna il numero di vertici
        /// <returns>numero di vertici</returns>
        /// </summary>
        public int getNumVertex() {

            // vertici
            if (coords == null)
                coords = this.loadCoords(0);
            if (coords == null)
                return 0;
            // The count comes from the cached array when one exists.
            return coords.Length;
        }



        /// <summary>
        /// Evento sull'espansione dei vertici
        /// </summary>
        /// <param name="numVertexBefore">numero dei vertici prima dell'espansione</param>
        public virtual void onExpandVertex(int numVertexBefore) {

        }



        /// <summary>
        /// Inserisce dei nodi nel cento di ogni segmento
        /// </summary>
        public void expandVertex() {

            // elenco di punti
            List<point3D> list = new List<point3D>();

            // estrae vertici
            coords = this.loadCoords(0);
            // The count before expansion is kept for the onExpandVertex call after the save.
            int numVertexBefore = coords.Length;

            //  primo vertice
            for (int i = 1; i <= coords.Length; i++) {

                // non è l'ultimo
                if (i < coords.Length) {

                    // prendo i punti
                    point3D pt1 = coords[i - 1];
                    // A midpoint is inserted after every vertex except the last, so n vertices
                    // become 2n - 1. For (0,0) and (4,2) the result is (0,0), (2,1), (4,2).
                    point3D pt2 = coords[i];

                    // calcolo punto intemedio
                    point3D pt3 = new point3D((pt1.x + pt2.x) / 2.0, (pt1.y + pt2.y) / 2.0, (pt1.z + pt2.z) / 2.0);

                    // aggiunge punti in sequenza
                    list.Add(pt1);
                    // z is averaged as well, so each midpoint lies on the 3D segment.
                    list.Add(pt3);
                }
                // ultimo
                else
                    list.Add(coords[i - 1]);
            }

            // salva
            saveCoords(0, list.ToArray());

            // evento
            onExpandVertex(numVertexBefore);
        }



        /// <summary>
        /// Ritorna la progressiva di un determinato vertice 1 based
        /// </summary>
        /// <param name="v">indice 1 based</param>
        /// <returns>progressiva</returns>
        public double getProg(int v, bool b3D) {

            // bound
            double prog = 0.0;

            // The cached array is used when present. Distances are added up to vertex v, so v <= 1
            // gives 0 and any v above the count gives the full length. For (0,0), (3,4), (6,8), v
            // = 2 gives 5 and v = 3 gives 10.
            if (coords == null)
                coords = loadCoords(0);

            // setta progressive a tutti i nodi
            for (int i = 1; i <= coords.Length; i++) {

                // calcola progressiva
                if (i > 1)
                    prog += geometry.getDist(coords[i - 1], coords[i - 2], b3D);

                // fine
                if (i == v)
                    break;
            }
            // The result is 2D or 3D depending on b3D.
            return prog;
        }



        /// <summary>
        /// Ritrova il vertice in base alla progressiva
        /// </summary>
        /// <param name="prog">progressiva</param>
        /// <returns>indice del vertice 1 based</returns>
        public int getVertexByProg(double prog, bool b3D) {

            // distanza
            double dist = 0.0;

            // loop sui vertici
            for (int i = 1; i <= coords.Length; i++) {

                // aggiorna distanza
                if (i > 1)
                    dist += geometry.getDist(coords[i - 1], coords[i - 2], b3D);

                // progressiva
                if (Math.Abs(prog - dist) < geometry.PREC)
                    return i;
            }

            // The result is 0 when no vertex's cumulative distance lies within geometry.PREC of
            // prog. This method reads the coords field without loading it first.
            return 0;
        }



        /// <summary>
        /// Ritrova il punto in base alla progressiva
        /// </summary>
        /// <param name="prog">progressiva</param>
        /// <returns>punto</returns>
        public point3D getPointByProg(double prog, bool b3D) {

            // distanza
            double dist = 0.0;

            // loop sui vertici
            for (int i = 1; i <= coords.Length; i++) {

                // aggiorna distanza
                if (i > 1)
                    dist += geometry.getDist(coords[i - 1], coords[i - 2], b3D);

                // progressiva
                if (dist - prog > 0.0) {

                    // distanza rimanente
                    double diff = prog - getProg(i - 1, b3D);

                    // trova il punto
                    point3D pt = new point3D(0.0, 0.0);
                    // The point is placed on the first segment whose end lies beyond prog,
                    // measured from that segment's start. For (0,0), (10,0) and prog 4: at i = 2,
                    // dist 10 > 4, diff = 4 - 0 = 4 and the angle is 0, which gives (4,0).
                    double ang = Math.Atan2(coords[i - 1].y - coords[i - 2].y, coords[i - 1].x - coords[i - 2].x);
                    pt.x = coords[i - 2].x + diff * Math.Cos(ang);
                    pt.y = coords[i - 2].y + diff * Math.Sin(ang);
                    // Only x and y are set here; the direction comes from the 2D angle even when
                    // b3D is true.
                    return pt;
                }
            }
            // When no cumulative distance exceeds prog, which includes a prog at or beyond the
            // full length, the first vertex is returned with z set to 0.
            return new point3D(coords[0].x, coords[0].y, 0.0);
        }



        /// <summary>
        /// Controlla se l'estremo negativo del tronco è univocamente genericato da un'elemento
        /// </summary>
        public static string[] getConvergentElements(zenlelixObject[] elements, point3D pt, double prec, string excludeName) {

            // elementi trovati
            List<string> lst = new List<string>();

            // verifica
            if (elements != null) {

                // cicla per trovare corrispondenze di origine o fine
                int j = 1;
                // Every element is cast to zenlelixElement, which throws InvalidCastException for
                // any other type. The element named excludeName is skipped.
                while (j <= elements.Length) {

                    // cast
                    zenlelixElement elem = (zenlelixElement)elements[j - 1];

                    // salta se si tratta dello stesso oggetto
                    if (elem.Nome.Equals(excludeName)) {
                        j++;
                        continue;
                    }

                    // verifica se origine
                    elem.coords = elem.loadCoords(0);
                    // Each element's cached coords is replaced as a side effect. A start match
                    // gives "I." plus the name, and only otherwise an end match gives "E." plus
                    // the name, so an element touching pt at both ends is listed once, as "I.".
                    if (elem.coords[0].Equal2D(pt, prec))
                        lst.Add("I." + elem.getName());

                    // verifica se fine
                    else if (elem.coords[elem.coords.Length - 1].Equal2D(pt, prec))
                        lst.Add("E." + elem.getName());
                    j++;
                }
            }
            // A null input array gives an empty result.
            return lst.ToArray();
        }



        /// <summary>
        /// Ritorna il tipo nel campo figlio
        /// </summary>
        /// <returns></returns>
        public virtual int getTypeVertex() {
            // This type code is what showVertex and drawVertex use to find vertex objects.
            return (int) zenlelixTypology.RDVertice;
        }



        /// <summary>
        /// Crea vertici
        /// </summary>
        public virtual void makeVertex() {

            // rif
            zenlelixRifInfo rif = getRif();

            // vertici
            coords = loadCoords(0);
            // One vertex object is created for each stored point and registered with the
            // component.
            for (int i = 1; i <= coords.Length; i++) {

                //---------------------
                // crea il vertice
                //---------------------
                zenlelixVertice vertice = new zenlelixVertice(component);
                // The row must exist before setDefault, as in add.
                vertice.createDataRow();
                vertice.setDefault();

                // tipologia
                vertice.Tipologia = component.getDefaultTipologia(vertice.zenlelixType()).Nome;

                // collega oggetto
                vertice.Link = getLink();
                // Each vertex records its 1-based position and is named after this object with
                // that position appended, for example "B1.3" for the third point of "B1".
                vertice.LinkPos = i.ToString();
                vertice.Nome = Nome + "." + i.ToString();
                // The absolute position is rif plus the relative point, divided by 100: with rif.x
                // 1000 and a point x of 250, X becomes 12.5.
                vertice.X = (rif.x + coords[i - 1].x) / 100.0;
                vertice.Y = (rif.y + coords[i - 1].y) / 100.0;

                // aggiungo oggetto
                component.addNewObject(vertice);
            }
        }



        /// <summary>
        /// Visualizza tutti i vertici
        /// </summary>
        public virtual void showVertex() {

            // comando
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, this);
            // Opens a list view of vertex-type objects titled with this object's qualified name.
            cmd.cmd = (int)zenlelixCommand.listview;
            cmd.ot_type = this.getTypeVertex();
            // The title includes the qualified name, for example "Vertici di <type>.<Nome>".
            cmd.title = "Vertici di " + this.objectGoodName() + "." + this.Nome;

            // cambia
            component.switchCommand(cmd);
        }



        /// <summary>
        /// Disegna i vertici del tipo richiesto e all'interno di astro e fine
        /// </summary>
        public virtual void drawVertex(zenlelixDrawMode mode, bool bOnlyInternal) {

            // tipo figlio
            int num = component.getDataCount(this.getTypeVertex());
            // Nothing is drawn when one or no vertex objects are counted.
            if (num <= 1)
                return;
            int from = 1;
            int to = num;

            // bOnlyInternal
            if (bOnlyInternal) {
                // With num = 5 and bOnlyInternal set, only indices 2 to 4 are drawn, skipping the
                // first and the last.
                from = 2;
                to = num - 1;
            }
            for (int i = from; i <= to; i++) {

                // disegna
                ((zenlelixVertice)component.getObject(this.getTypeVertex(), i)).draw(mode);
            }
        }



        /// <summary>
        /// Trasformazioni del cambio di base point
        /// </summary>
        public virtual void OnChangeBasePoint() {

            // aggiorna
            UpdateDraw = true;
        }



        /// <summary>
        /// Ritorna i confini
        /// </summary>
        public double[] getBounds() {

            // bound
            double[] bounds = new double[] { 1e10, 1e10, -1e10, -1e10 };

            // vertici
            coords = this.loadCoords(0);
            // The bounds are filled in the order min x, min y, max x, max y.
            foreach (point3D pt in coords) {

                // minimi
                if (pt.x < bounds[0])
                    bounds[0] = pt.x;
                if (pt.x > bounds[2])
                    bounds[2] = pt.x;
                if (pt.y < bounds[1])
                    bounds[1] = pt.y;
                if (pt.y > bounds[3])
                    bounds[3] = pt.y;
            }
            // An empty outline leaves the sentinel values 1e10 and -1e10, so each minimum is
            // larger than its maximum.
            return bounds;
        }



        /// <summary>
        /// Trasformazioni del cambio di base point
        /// </summary>
        public virtual void OnChangeBasePoint(zenlelixDrawMode mode, point3D fromPt, point3D toPt) {

            // aggiorna
            UpdateDraw = true;
        }



        #region PROPERTIES

        /// <summary>
        /// Nome is both the display name and the key used by getCheck and getPropKeyName.
        /// </summary>
        [Description("Nome")]
        [Category(catGenerale)]
        [Position(1, 1, 1)]
        [Json(true)]
        public string Nome {
            get {
                return getVarS("Nome");
            }
            set {
                // A value that fails checkPrimaryKey is not stored; showPrimaryKey is called
                // instead, and the old name remains.
                if (checkPrimaryKey("Nome", value))
                    setVar("Nome", value);
                else
                    showPrimaryKey("Nome");
            }
        }



        /// <summary>
        /// The allowed values come from _ListofStili through objStringConverter.
        /// </summary>
        [Description("Stile")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Stile {
            get {
                // The first list entry is passed to getCheckString as the fallback; with no list
                // the placeholder text is returned.
                if (_ListofStili != null)
                    return getCheckString("Stile", _ListofStili[0]);
                return "(non assegnato)";
            }
            set {
                // Changing the style redraws the object at once.
                setVar("Stile", value);
                redraw();
            }
        }



        /// <summary>
        /// Edited through a multi-line text editor; the tooltip adds it on its own line when it is
        /// not empty.
        /// </summary>
        [Description("Descrizione")]
        [Category(catGenerale)]
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        public string Descrizione {
            get {
                return getVarS("Descrizione");
            }
            set {
                setVar("Descrizione", value);
            }
        }


        /// <summary>
        /// Free text tag, copied by copyFrom.
        /// </summary>
        [Description("Tag")]
        [Category(catGenerale)]
        public string Tag {
            get {
                return getVarS("Tag");
            }
            set {
                setVar("Tag", value);
            }
        }



        /// <summary>
        /// The choices come from _ListofPioggia, and setLocation may overwrite this value with the
        /// first rain object's name.
        /// </summary>
        [DisplayName("Pioggia")]
        [Description("Pioggia")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Pioggia {
            get {
                if (_ListofPioggia != null)
                    return getCheckString("Pioggia", _ListofPioggia[0]);
                return "(non assegnato)";
            }
            set {
                setVar("Pioggia", value);
            }
        }



        /// <summary>
        /// setLocation may replace this value with the name of a node near the centroid.
        /// </summary>
        [DisplayName("Recapito")]
        [Description("Recapito")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Recapito {
            get {
                if (_ListofRecapito != null)
                    return getCheckString("Recapito", _ListofRecapito[0]);
                return "(non assegnato)";
            }
            set {
                setVar("Recapito", value);
            }
        }



        /// <summary>
        /// The fallback is the first infiltration entry, and getHideProperties shows the Horton
        /// fields in simulation only for that entry. The Refresh attribute lets the grid update
        /// when this value changes.
        /// </summary>
        [DisplayName("Infiltrazione")]
        [Description("Modello di infiltrazione")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Infiltrazione {
            get {
                return getCheckString("Infiltrazione", SWMM._ListofInfiltrationRD[0]);
            }
            set {
                setVar("Infiltrazione", value);
            }
        }



        /// <summary>
        /// The calc-object editor pairs with calc, which recomputes Area from the outline.
        /// </summary>
        [SdM(uSdM.mq, uSdM.ftsq)]
        [Description("Area")]
        [Category("D) Dati")]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Area {
            get {
                return getVarD("Area");
            }
            set {
                setVar("Area", value);
            }
        }



        /// <summary>
        /// Phi is hidden in simulation mode and shown in the tooltip.
        /// </summary>
        [DisplayName("Coefficiente di afflusso")]
        [Description("Coefficiente di afflusso")]
        [Category("D) Dati")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Phi {
            get {
                return getVarD("Phi");
            }
            set {
                setVar("Phi", value);
            }
        }



        /// <summary>
        /// Values go through setVarRange with the range [0;100]. This field is shown only for
        /// methods whose name contains "Invaso", and never in simulation mode.
        /// </summary>
        [Range("[0;100]")]
        [DisplayName("Volume piccoli invasi")]
        [Description("Volume piccoli invasi [mc/ha]\r\nParametro utilizzato con i metodi di invaso/Iannelli")]
        [Category("D) Dati")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double Wp {
            get {
                return getVarD("Wp");
            }
            set {
                setVarRange("Wp", value);
            }
        }



        /// <summary>
        /// Integer minutes in the range [0;60], shown only outside simulation for methods without
        /// "Invaso".
        /// </summary>
        [Range("[0;60]")]
        [DisplayName("Tempo di ruscellamento")]
        [Description("Tempo di ruscellamento [min]\r\nParametro utilizzato con i metodi cinematici/corrivazione")]
        [Category("D) Dati")]
        [Position(-1, -1, 0)]
        public int Tr {
            get {
                return getVarI("Tr");
            }
            set {
                setVarRange("Tr", value);
            }
        }



        /// <summary>
        /// Larghezza and the following runoff inputs are shown only in simulation mode.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Larghezza")]
        [Category("D) Dati")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Larghezza {
            get {
                return getVarD("Larghezza");
            }
            set {
                setVar("Larghezza", value);
            }
        }



        /// <summary>
        /// Slope is a percentage, shown only in simulation mode.
        /// </summary>
        [DisplayName("Pendenza %")]
        [Description("Pendenza media del bacino in %")]
        [Category("D) Dati")]
        public double Pendenza {
            get {
                return getVarD("Pendenza");
            }
            set {
                setVar("Pendenza", value);
            }
        }



        /// <summary>
        /// Impervious share as a percentage, listed among the simulation columns of
        /// checkActionCommand.
        /// </summary>
        [DisplayName("% Area impermeabile")]
        [Description("Percentuale di area impermeabile %")]
        [Category("D) Dati")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double PercAreaImp {
            get {
                return getVarD("PercAreaImp");
            }
            set {
                setVar("PercAreaImp", value);
            }
        }



        /// <summary>
        /// Hidden outside simulation, as is KPerm.
        /// </summary>
        [DisplayName("Scabrezza area impermeabile")]
        [Description("Coeff. di scabrezza (Manning) per le aree impermeabili")]
        [Category("D) Dati")]
        public double KImp {
            get {
                return getVarD("KImp");
            }
            set {
                setVar("KImp", value);
            }
        }



        /// <summary>
        /// Roughness for the pervious part.
        /// </summary>
        [DisplayName("Scabrezza area permeabile")]
        [Description("Coeff. di scabrezza (Manning) per le aree permeabili")]
        [Category("D) Dati")]
        public double KPerm {
            get {
                return getVarD("KPerm");
            }
            set {
                setVar("KPerm", value);
            }
        }



        /// <summary>
        /// Depth unit is mm, or inch in the alternative unit system.
        /// </summary>
        [SdM(uSdM.mm, uSdM.inch)]
        [DisplayName("Profondità depressione impermeabile")]
        [Description("Profondità della depressione nelle aree impermeabili")]
        [Category("D) Dati")]
        public double DImp {
            get {
                return getVarD("DImp");
            }
            set {
                setVar("DImp", value);
            }
        }



        /// <summary>
        /// Pervious depression depth, with the same units as DImp.
        /// </summary>
        [SdM(uSdM.mm, uSdM.inch)]
        [DisplayName("Profondità depressione permeabile")]
        [Description("Profondità della depressione nelle aree permeabili")]
        [Category("D) Dati")]
        public double DPerm {
            get {
                return getVarD("DPerm");
            }
            set {
                setVar("DPerm", value);
            }
        }



        /// <summary>
        /// A percentage of the impervious area.
        /// </summary>
        [DisplayName("% area impermeabile senza depressioni")]
        [Description("% dell'area impermeabile senza depressioni")]
        [Category("D) Dati")]
        public double ZDImp {
            get {
                return getVarD("ZDImp");
            }
            set {
                setVar("ZDImp", value);
            }
        }

    



        /// <summary>
        /// InfilIni and the Horton fields that follow are hidden in simulation mode unless the
        /// first infiltration model is selected.
        /// </summary>
        [DisplayName("Infiltrazione iniziale")]
        [Description("Infiltrazione iniziale")]
        [Category(catHorton)]
        public double InfilIni {
            get {
                return getVarD("InfilIni");
            }
            set {
                setVar("InfilIni", value);
            }
        }



        /// <summary>
        /// Saturated infiltration rate in the Horton group.
        /// </summary>
        [DisplayName("Infiltrazione finale")]
        [Description("Infiltrazione finale alla saturazione")]
        [Category(catHorton)]
        public double InfilEnd {
            get {
                return getVarD("InfilEnd");
            }
            set {
                setVar("InfilEnd", value);
            }
        }



        /// <summary>
        /// Decay constant in the Horton group.
        /// </summary>
        [DisplayName("Decadimento")]
        [Description("Costante di decadimento")]
        [Category(catHorton)]
        public double KDecay {
            get {
                return getVarD("KDecay");
            }
            set {
                setVar("KDecay", value);
            }
        }



        /// <summary>
        /// A value in days, in the Horton group.
        /// </summary>
        [DisplayName("Giorni di tempo asciutto")]
        [Description("Giorni di tempo asciutto")]
        [Category(catHorton)]
        public double DryTime {
            get {
                return getVarD("DryTime");
            }
            set {
                setVar("DryTime", value);
            }
        }



        /// <summary>
        /// Maximum volume in the Horton group.
        /// </summary>
        [DisplayName("Volume massimo")]
        [Description("Volume massimo di infiltrazione")]
        [Category(catHorton)]
        public double InfilMaxVol {
            get {
                return getVarD("InfilMaxVol");
            }
            set {
                setVar("InfilMaxVol", value);
            }
        }



        /// <summary>
        /// Read-only; each read parses the stored text again and leaves the coords field untouched.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Coordinate")]
        [Category("C) Geometria")]
        [Position(0, 1, 0)]
        [Extended(true)]
        [Json(true)]
        public point3D[] Coordinate {
            get {
                return loadCoords(0);
            }
        }



        /// <summary>
        /// The result fields are read by getChartData through getSimulChartData and are hidden
        /// outside simulation.
        /// </summary>
        [SdM(uSdM.mm, uSdM.inch)]
        [DisplayName("Pioggia")]
        [Description("Pioggia caduta")]
        [Category(catRisultati)]
        public double ResPioggia {
            get {
                return getVarD("ResPioggia");
            }
            set {
                setVar("ResPioggia", value);
            }
        }



        /// <summary>
        /// Chart mode 2 reads this field.
        /// </summary>
        [SdM(uSdM.mm, uSdM.inch)]
        [DisplayName("Deflusso")]
        [Description("Deflusso")]
        [Category(catRisultati)]
        public double ResDeflusso {
            get {
                return getVarD("ResDeflusso");
            }
            set {
                setVar("ResDeflusso", value);
            }
        }



        /// <summary>
        /// Chart mode 3 reads this field.
        /// </summary>
        [SdM(uSdM.mm, uSdM.inch)]
        [DisplayName("Infiltrazione")]
        [Description("Infiltrazione")]
        [Category(catRisultati)]
        public double ResInfiltrazione {
            get {
                return getVarD("ResInfiltrazione");
            }
            set {
                setVar("ResInfiltrazione", value);
            }
        }



        /// <summary>
        /// Chart mode 4 reads this field.
        /// </summary>
        [SdM(uSdM.mm, uSdM.inch)]
        [DisplayName("Evaporazione")]
        [Description("Evaporazione")]
        [Category(catRisultati)]
        public double ResEvaporazione {
            get {
                return getVarD("ResEvaporazione");
            }
            set {
                setVar("ResEvaporazione", value);
            }
        }
        #endregion



        /// <summary>
        /// Turns a string property into a closed drop-down: both flags return true, so the grid
        /// offers only the listed values.
        /// </summary>
        class objStringConverter : StringConverter {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {

                // The list is chosen by the property's name, and a property with no matching list
                // gets null.
                if (context.PropertyDescriptor.Name.Equals("Pioggia"))
                    return new StandardValuesCollection(zenlelixRDBacino._ListofPioggia);

                else if (context.PropertyDescriptor.Name.Equals("Recapito"))
                    return new StandardValuesCollection(zenlelixRDBacino._ListofRecapito);

                else if (context.PropertyDescriptor.Name.Equals("Stile"))
                    return new StandardValuesCollection(zenlelixRDBacino._ListofStili);

                else if (context.PropertyDescriptor.Name.Equals("Infiltrazione"))
                    return new StandardValuesCollection(SWMM._ListofInfiltrationRD);
                else
                    return null;
            }
        }
    }
}
