/*
 * Models one bar of a plane frame whose two ends are named nodes, and provides its tooltip,
 * property layout, commands, plan drawing and a CSV import. The ends are held only as node names
 * in Nodo1 and Nodo2. getNodo1 and getNodo2 resolve those names by looking up a node whose "Nome"
 * matches, and getShape2D and onUpdateXY then copy the resolved node coordinates into X, Y, X2 and
 * Y2. getLunghezza, and through it lunghezza_calc and the tooltip length, reads those stored
 * coordinates, so it reflects the node positions as of the last such copy. The internal forces M1
 * to N2 are only read here, and N1 sets both the tooltip wording and the bar colour in the
 * "Sollecitazioni N" view.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.CodeDom;
using System.Drawing.Design;
using System.Xml.Serialization;
using System.ComponentModel;
namespace selbeZa
{
    public class zenlelixAstaStruttura : zenlelixElement
    {
        public static string[] _ListofVincoli;
        //------------ Categorie
        const string catGenerale = "A) Generale";
        const string catGeometria = "G) Geometria";
        const string catSollecitazioni = "S) Sollecitazioni";
        const string catVerifiche = "V) verifiche";

        /// <summary>
        /// The one- and two-argument constructors do not call init, so the Classe default set there
        /// is not applied.
        /// </summary>
        public zenlelixAstaStruttura(zenlelixComponent component) : base(component, 0) { }
        public zenlelixAstaStruttura(zenlelixComponent component, int index) : base(component, index) { }
        /// <summary>
        /// Only this overload runs init, and only when bInit is true.
        /// </summary>
        public zenlelixAstaStruttura(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }
        /// <summary>
        /// After the base initialisation, a Classe of 0 counts as unset and becomes 1; any other
        /// value is kept.
        /// </summary>
        public override void init()
        {
            base.init();
            if (Classe == 0)
                Classe = 1;
        }
        //#################################################   Class S

        #region Class definition
        //---------------------------------------------------------------------
        public override void setDefault()
        {   base.setDefault();

            // Takes the next free name for this object type, so each new bar starts with its own
            // Nome until an import or the user overwrites it.
            Nome = component.getNextName(zenlelixType(), "");
        }
        //---------------------------------------------------------------------
        public override string objectName()
        {   return "AstaStruttura"; }
        //---------------------------------------------------------------------
        public override int zenlelixType()
        {   return 3235; }
        //---------------------------------------------------------------------
        public override int getIcon(int mode)
        {   return (int)zenlelixIcons.AstaStruttura; }
        //---------------------------------------------------------------------
        public override int zenlelixParent()
        {   return (int)DB.Structs.StructuraType; }
        //---------------------------------------------------------------------
        public override string[] zenlelixParentRelation()
        {   return new string[] { "$ID", "1" }; }
        //---------------------------------------------------------------------
        public override string getTooltip(zenlelixDrawMode mode)
        {
            // Builds a multi-line tooltip: the bar name, the tipologia name or a placeholder, the
            // length, the distributed load when it is nonzero, and the matching end-1 force in the
            // three "Sollecitazioni" views. Example: bar "A3" with tipologia "IPE200", length 4.5
            // and Qy 12, in view "Sollecitazioni N" with N1 = -35.2, gives "Asta.A3", "IPE200",
            // "L=4.5 m", "Qy=12 kN/m", "N=35.2 kN puntone" on separate lines.
            zenlelixCaricoAstaStruttura tipocarico = getTipoCarico();
            zenlelixTipologia tipologia = getTipologia();
            string msg = "Asta." + Nome;
            // A tipologia with an empty name is treated the same as a missing one.
            if (tipologia != null && !tipologia.Nome.Equals(""))
                msg += "\n" + tipologia.Nome;
            else
                msg += "\nTipologia non assegnata";
            // Uses the coordinates of the current draw mode and prints at most two decimals, so
            // 4.5 shows as "4.5", not "4.50".
            msg += "\nL=" + getLunghezza(mode.drawmode).ToString("0.##") + " m";
            if (tipocarico != null && tipocarico.Qy != 0)
                msg += "\nQy=" + tipocarico.Qy.ToString("0.##") + " kN/m";
            if (mode.viewmodeName.Equals("Sollecitazioni N"))
            {   msg += "\nN=" + Math.Abs(N1).ToString("0.##") + " kN";
                // The magnitude is printed through Math.Abs, and the sign is shown as a word
                // instead: positive N1 reads tirante, negative puntone, and exactly zero scarico.
                if (N1 > 0) 
                    msg += " tirante";
                else if (N1 < 0) 
                    msg += " puntone";
                else 
                    msg += " scarico"; 
            }
            else if (mode.viewmodeName.Equals("Sollecitazioni M"))
                msg += "\nM=" + M1.ToString("0.##") + " kNm";
           else  if (mode.viewmodeName.Equals("Sollecitazioni T"))
                msg += "\nT=" + T1.ToString("0.##") + " kN";
            return msg;
        }

        //---------------------------------------------------------------------
        public override string[] getHideProperties()
        {   List<string> lista = new List<string>(base.getHideProperties());
            // The bar's position and orientation come from its nodes, so the free coordinate,
            // rotation and Tipo fields are hidden on top of what the base hides.
            lista.AddRange(new string[] { "rotX", "rotY", "Tipo", "X", "Y", "Z", "rotZ", "ribalta" });
            return lista.ToArray();
        }
        //---------------------------------------------------------------------
        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {   return zenlelixCheck.getTrue(); }
        //---------------------------------------------------------------------
        public override string find(
        //---------------------------------------------------------------------
            object sender,
            string varname,
            string value)
        {   // Seleziona il campo Nodo1 e aggiorna X e Y
            // Any field whose name starts with "Nodo", so both Nodo1 and Nodo2, opens the node
            // picker. It returns the chosen node's name, or an empty string when nothing is
            // picked, and that string becomes the field value.
            if (varname.StartsWith("Nodo"))
            {   zenlelixObject obj = zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona nodo", (int)zenlelixElement.DB.Structs.NodiStruttura, "", true);
                if (!object.Equals(obj, null))
                    return ((zenlelixNodoStruttura)obj).Nome;
                else return "";
            }
            // Seleziona il campo Tipo Carico
            else if (varname.StartsWith("TipoCarico"))
            {
                // Same pattern for the load: the picker lists bar loads, and only the load's name
                // is stored, to be resolved later by getTipoCarico.
                zenlelixObject objCarico = zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona carico", (int)zenlelixElement.DB.Structs.CaricoAstaStruttura, "", true);
                if (!object.Equals(objCarico, null))
                    return ((zenlelixCaricoAstaStruttura)objCarico).Nome;
                else return "";
            }
            // Every other field falls back to the base lookup.
            return base.find(sender, varname, value);
        }
        //---------------------------------------------------------------------
        public override string getGeometryType(string viewtype)
        //---------------------------------------------------------------------
        {
            // Only the "pianta" view treats the bar as a line; every other view gets an empty
            // geometry type.
            if (viewtype.Equals("pianta"))
                return "lineare";
            return "";
        }
        //---------------------------------------------------------------------
        public override bool isMultiline()
        {   return (false); } 
        #endregion
        //---------------------------------------------------------------------
        public override double getLunghezza(
        //---------------------------------------------------------------------
         int drawmode)
        {
            // Only X and Y of each end enter the distance; Z is left out.
            double l = 0;
            point3D pt1 = new point3D((double)getX(drawmode), (double)getY(drawmode));
            point3D pt2 = new point3D((double)getX2(drawmode), (double)getY2(drawmode));
            if (pt1 != null && pt2 != null)
                l = geometry.getDist(pt1, pt2, true);
            return l;
        }
        //################################################# Command

        //---------------------------------------checkActionCommand
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            // In the plain grid (mode 0) a bar is listed by name, node names, tipologia, computed
            // length and load instead of raw coordinates. Any other command passes through
            // unchanged.
            if (ac.cmd == (int)zenlelixActionCommand.AC.SimpleDataGridView && ac.mode == 0)
            {   // Elimina le colonne X,Y,X2,Y2
                ac.columns = "Nome;Nodo1;Nodo2;Tipologia;lunghezza_calc;Carichi";
            }
            return ac;
        }
        //---------------------------------------G getCommands3
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            // Adds to the dictionary returned by the base. Entries are keyed by title and
            // Dictionary.Add throws when a key already exists, so these titles must differ from
            // any title the base supplies.
            Dictionary<string, zenlelixActionCommand> gruComandi = base.getCommands();
            if (object.Equals(gruComandi, null))
                gruComandi = new Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand ac;

            // The tipologia edit command is offered only when a tipologia resolves. It edits that
            // object by ID, through the tipologia's own component.
            zenlelixTipologia tipologia = getTipologia();
            if (!object.Equals(tipologia, null))
            {   ac = new zenlelixActionCommand(tipologia.component, this);
                ac.cmd = (int)zenlelixActionCommand.AC.ModificaOggetto;
                ac.ot_type = (int)zenlelixElement.DB.Structs.TipologieAsteStruttura;
                ac.objID = tipologia.ID;
                ac.icon = (int)zenlelixIcons.EdModificaTipologia;
                ac.bDataEditView = true;
                ac.title = "Parametri tipologia";
                ac.bMultipleAction = false;
                gruComandi.Add(ac.title, ac);
            }
            // Computo
            ac = new zenlelixActionCommand(component, this);
            // The three check views share the calculation table and differ only in mode (1, 2, 3),
            // icon, title and row filter.
            ac.cmd = (int)zenlelixActionCommand.AC.SimpleDataGridView;
            ac.ot_type = (int)zenlelixElement.DB.Structs.CalcoliAstaStruttura;
            ac.mode = 1;
            ac.icon = (int)zenlelixIcons.zenlelixComputo1;
            ac.bDataListView = true;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            ac.title = "Verifica N";
            gruComandi.Add(ac.title, ac);
            // Computo
            ac = new zenlelixActionCommand(component, this);
            ac.cmd = (int)zenlelixActionCommand.AC.SimpleDataGridView;
            ac.ot_type = (int)zenlelixElement.DB.Structs.CalcoliAstaStruttura;
            ac.mode = 2;
            ac.icon = (int)zenlelixIcons.zenlelixComputo2;
            ac.bDataListView = true;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            // This view lists only rows matching Ned<0, while mode 1 lists its rows with no
            // filter.
            ac.filter = "Ned<0";
            ac.title = "Verifica instabilità";
            gruComandi.Add(ac.title, ac);
            // Computo
            ac = new zenlelixActionCommand(component, this);
            ac.cmd = (int)zenlelixActionCommand.AC.SimpleDataGridView;
            ac.ot_type = (int)zenlelixElement.DB.Structs.CalcoliAstaStruttura;
            ac.mode = 3;
            ac.icon = (int)zenlelixIcons.zenlelixComputo3;
            ac.bDataListView = true;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            // This view lists only rows where q is nonzero.
            ac.filter = "q<>0";
            ac.title = "Verifica NT";
            gruComandi.Add(ac.title, ac);
            return gruComandi;
        }
        //################################################# Struttura
        //---------------------------------------getRotZ
        /// <summary>
        /// Calcola la rotazione dell'asta.
        /// </summary>
        public override double getRotZ()
        {
            // Angle of the line from node 1 to node 2. The result of calcAngle is multiplied by
            // 180/π, which turns radians into degrees; if either node does not resolve, the
            // rotation is 0.
            zenlelixNodoStruttura nodo1 = (zenlelixNodoStruttura)(getNodo1());
            zenlelixNodoStruttura nodo2 = (zenlelixNodoStruttura)(getNodo2());
            if (nodo1 != null && nodo2 != null)
            {   return geometry.calcAngle(nodo1.X, nodo1.Y, nodo2.X, nodo2.Y)*180/Math.PI;
               
            }
            return 0;
        }
        //---------------------------------------getNodo1
        public zenlelixNodoStruttura getNodo1()
        {
            // Nodes are found by name, not by ID, so renaming a node without updating Nodo1
            // unlinks the bar from it.
            return (zenlelixNodoStruttura)component.getObject((int)zenlelixElement.DB.Structs.NodiStruttura, "Nome", Nodo1);
        }
        //---------------------------------------getNodo2
        public zenlelixNodoStruttura getNodo2()
        {   return (zenlelixNodoStruttura)component.getObject((int)zenlelixElement.DB.Structs.NodiStruttura, "Nome", Nodo2);     }
        //---------------------------------------getQy
        public double getQy()
        {   zenlelixCaricoAstaStruttura tipocarico = getTipoCarico();
            // A bar whose load does not resolve reports 0.
            if (tipocarico != null)
                return tipocarico.Qy;
            else return 0;
        }
        //---------------------------------------getTipoCarico
        public zenlelixCaricoAstaStruttura getTipoCarico()
        {
            // An empty TipoCarico returns null without any lookup; getTooltip, getQy and
            // getShape2D treat that as no load.
            if (TipoCarico.Equals(""))
                return null;
            else
                return (zenlelixCaricoAstaStruttura)component.getObject((int)zenlelixElement.DB.Structs.CaricoAstaStruttura, "Nome", TipoCarico);
        }
        //---------------------------------------getAreaCmq
        public double getAreaCmq()
        {
            // Area in cm², computed as the length times the width of the tipologia's section, both
            // asked for in centimetres. A tipologia must be assigned.
            return getTipologia().Forma2D.getLunghezza(uSdM_L.cm) * getTipologia().Forma2D.getLarghezza(uSdM_L.cm);
        }

        //---------------------------------------setLocation
        /// <summary>
        /// Questo metodo viene chiamato dopo aver modificato lato CAD
        /// la posizione dell'asta.
        /// </summary>
        public override bool setLocation(zenlelixDrawMode mode, double X1, double Y1, double Z1, double X2, double Y2, double Z2)
        {   base.setLocation(mode, X1, Y1, Z1, X2, Y2, Z2);
            {   // Trova il Nodo nelle coordinate assegnate e ne assegna il nome
                // Snaps each moved end to a node whose X and Y both lie within 0.1 of it. An end
                // with no node nearby keeps its previous node name, and Z takes no part in the
                // search.
                zenlelixNodoStruttura nodo = zenlelixNodoStruttura.find(component, new point3D(X1, Y1), 0.1);
                if (nodo != null)
                    Nodo1 = (string)(nodo.getVarS("Nome"));
                nodo = zenlelixNodoStruttura.find(component, new point3D(X2, Y2), 0.1);
                if (nodo != null)
                    Nodo2 = (string)(nodo.getVarS("Nome"));
            }
            return true;
        }
        //---------------------------------------onBeforeGraphCreate
        public override void onBeforeGraphCreate(zenlelixObject.zenlelixNewObjectRequest req)
        {   ((IEdsCADView)(req.view)).setColor(zenlelixColor.foreground);
            // Bars created from the CAD side start with the "AstaStruttura" style and the IPE100
            // tipologia.
            setVar("Stile", "AstaStruttura");
            Tipologia = "IPE100";
        }
        //---------------------------------------getShape2D
        public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {   zenlelixShape2D gruppo = new zenlelixShape2D();
            gruppo.setTooltip(getTooltip(mode));
            gruppo.setLink(zenlelixType(), ID);
            zenlelixColor colore = zenlelixColor.foreground;
            // The line colour is the foreground colour unless the style exists, in which case the
            // style's plan line colour replaces it.
            zenlelixStile stile = component.getStile(Stile);
            if (stile != null)
            {   colore = stile.ColoreLineaPianta; }
            // In the normal-force view the force colour overrides the style: red when N1 > 0, blue
            // when N1 < 0 and grey when it is exactly 0, matching the tooltip's tirante, puntone
            // and scarico.
            gruppo.color = colore;
            // Colora l'asta a seconda dello sforzo normale
            if (mode.viewmodeName.Equals("Sollecitazioni N"))
            {   if (N1 > 0)
                    gruppo.color = zenlelixColor.red;
                else if (N1 < 0)
                    gruppo.color = zenlelixColor.blue;
                else gruppo.color = zenlelixColor.grey;
            }
            _curLayer = getSubLayer("");
            zenlelixNodoStruttura nodo1 = getNodo1();
            zenlelixNodoStruttura nodo2 = getNodo2();
            // If either node name fails to resolve, the shape carries only the tooltip and the
            // link.
            if (nodo1 != null && nodo2 != null)
            {
                point3D[] ptarray = new point3D[2];
                // Also writes the node coordinates back into X, Y, X2 and Y2. This is how
                // getLunghezza and the tooltip see the current geometry after a node moves.
                ptarray[0] = new point3D(nodo1.X,nodo1.Y);
                ptarray[1] = new point3D(nodo2.X, nodo2.Y);
                // Assegna i valori all'asta
                X = nodo1.X;
                Y = nodo1.Y;
                setX2(mode.drawmode,nodo2.X);
                setY2(mode.drawmode,nodo2.Y);           
                gruppo.setPolyline("", zenlelixColor.byLayer, ptarray, false, 0, _curLayer);
                if (!TipoCarico.Equals(""))
                {   double textWeight = 0.05;
                    double height = 0.1;
                    // Places the load symbol at half the bar's extent in X and Y, with each half
                    // negated when the bar runs toward smaller X or Y. Example: X=0, X2=4 and
                    // Y=Y2=0 give width 4, heigth 0, dleft 2 and dbottom 0.
                    double width = Math.Abs(getX2(mode.drawmode) - X);
                    double heigth = Math.Abs(getY2(mode.drawmode) - Y);
                    double dleft = width / 2;
                    double dbottom = heigth / 2;
                    if (X > getX2(mode.drawmode)) dleft = -width / 2;
                    if (Y > getY2(mode.drawmode)) dbottom = -heigth / 2;
                    zenlelixCaricoAstaStruttura tipocarico = (zenlelixCaricoAstaStruttura)(
                    component.getObject((int)zenlelixElement.DB.Structs.CaricoAstaStruttura, "Nome", TipoCarico));
                    if (tipocarico != null && tipocarico.Qy!=0)
                    {   // Quota del testo
                        // The label sits a quarter of the symbol height above dbottom, which is
                        // 0.025 for a height of 0.1.
                        gruppo.addText(dleft, dbottom + height / (2*2), tipocarico.Qy.ToString("0.##") + " kN/m", textWeight, 0, _curLayer);
                        // Draws a rectangle of width × 0.1, starting at x offset 0 and at dbottom.
                        gruppo.addRect(0, dbottom, tipocarico.Qy.ToString("0.##") + " kN/m", width, height, 0, _curLayer);
                        // Four vertical ticks split the rectangle into five equal parts, at 20,
                        // 40, 60 and 80 percent of the width; for width 4 they fall at 0.8, 1.6,
                        // 2.4 and 3.2.
                        for (int i = 1; i <= 4; i++)
                            gruppo.addLine(width * i * 0.20, dbottom, width * i * 0.20, dbottom + height, PenStyle.solid, "", _curLayer);
                    }
                }
            }
            return gruppo;
        }
        //---------------------------------------Draw
        /// <summary>
        /// Metodo chiamato al momento di creare il disegno
        /// </summary>
        public override void draw(zenlelixDrawMode mode)
        {
            // A disabled bar draws nothing, not even its layers.
            if (Disabilitato)
                return;
            // Stores the tipologia in _tipologia before the shapes are built.
            _tipologia = getTipologia();
            component.makeLayers(mode.view, this);
            // In an only-modified pass, unchanged bars are skipped. Changed bars first have the
            // view's links for this type and ID removed, and are then drawn again.
            if (mode.bOnlyModified && !UpdateDraw) return;
            else if (mode.bOnlyModified && UpdateDraw)
                mode.view.removeLink(zenlelixType(), ID);
            zenlelixObject drawObject = component.getDrawObject(mode.view);
            // Draw mode 0 builds the 2D shape and mode 1 the 3D solid; any other mode draws
            // nothing.
            if (mode.drawmode == 0)
            {   zenlelixRifInfo rif = getRif(drawObject);
                zenlelixShape2D gruppo = getShape2D(mode, rif);
                if (!object.Equals(gruppo, null))
                    gruppo.draw(mode.cadView());
                return;
            }
            else if (mode.drawmode == 1)
            {   zenlelixShape3D gruppo = getShape3D(mode, getRif(drawObject));
                if (!object.Equals(gruppo, null))
                    gruppo.drawSolid(mode.cadView());
            }
        }
        //##################################### Dati

        //---------------------------------------canLoadExternalData
        public override bool canLoadExternalData(int mode)
        {   return (true); }
        //---------------------------------------getFilterExternalData
        public override string getFilterImportData(int mode)
        //---------------------------------------
        {   return ("Aste (Nome;Nodo1;Nodo2;Tipologia)|*.csv;*.dat;*.txt"); }

        //---------------------------------------loadExternalData
        public override bool loadExternalData(string filename)
        {
            // A missing file returns false before anything is read. Otherwise the method returns
            // true, even when no row was usable.
            if (!File.Exists(filename))
                return false;
            System.IO.FileInfo fileInfo = new System.IO.FileInfo(filename);
            long dimensione = fileInfo.Length;
            StreamReader TestoFile = new StreamReader(filename);
            string strLine = TestoFile.ReadLine();
            int index = 0;
            while (!object.Equals(strLine, null))
            {
                // Blank lines and lines starting with # are skipped.
                if (strLine.Equals("") || strLine[0] == '#')    // Commento
                {   strLine = TestoFile.ReadLine(); continue; }
                // Colonne separate da , o ;
                string[] colonne = strLine.Split(',', ';');
                string Nome, Nodo1, Nodo2, tipologia;
                Nome = Nodo1 = Nodo2 = tipologia = "";
                // Columns are split on comma or semicolon and used as written, so surrounding
                // spaces stay part of the names. A row needs at least three columns (name, start
                // node, end node), and shorter rows are ignored. A fourth column sets the
                // tipologia. Example: "A1;N1;N2;IPE200" makes bar A1 from N1 to N2 with tipologia
                // IPE200, while "A2,N2,N3" keeps the default tipologia.
                if (colonne.Length >= 3)
                {   Nome = colonne[0];
                    Nodo1 = colonne[1];
                    Nodo2 = colonne[2];
                }
                if (colonne.Length >= 4)
                {
                    tipologia = colonne[3];
                }
                if (colonne.Length >= 3)
                {
                    // Each row asks the component for an object of this type and gives it a data
                    // row and defaults before the file values overwrite its name and nodes.
                    // Existing bars are not cleared first.
                    zenlelixAstaStruttura elem = (zenlelixAstaStruttura)component.getObject((int)zenlelixElement.DB.Structs.AstaStruttura);
                    elem.createDataRow();
                    elem.setDefault();
                    elem.Nome = Nome;
                    elem.Nodo1 = Nodo1;
                    elem.Nodo2 = Nodo2;
                    if (!tipologia.Equals(""))
                        elem.setVar("Tipologia", tipologia);
                    component.addNewObject(elem);
                    // The progress label shows how many bars have been imported so far, starting
                    // at "1".
                    component.executeProcessLabel = (index + 1).ToString();
                    index++;
                }
                strLine = TestoFile.ReadLine();
            }
            TestoFile.Close();
            return true;
        }
        //---------------------------------------onUpdateXY
        /// <summary>
        /// Aggiorna il valore di X e Y in base alla posizione del relativo nodo
        /// </summary>
        /// <param name="nodo"></param>
        public void onUpdateXY(int nodo)
        {
            zenlelixNodoStruttura obj = null;
            // 1 copies node 1 into X and Y, and 2 copies node 2 into X2 and Y2. Any other value,
            // or a node that does not resolve, leaves the coordinates unchanged.
            if (nodo == 1)
            {   obj = getNodo1();
                if (obj != null)
                {   setVar("X", obj.X);
                    setVar("Y", obj.Y);
                }
            }
            else if(nodo == 2)
            {
                obj = getNodo2();
                if (obj != null)
                {   setVar("X2", obj.X);
                    setVar("Y2", obj.Y);
                }
            }
        }

        //#################################################   Properties
        #region Property
        //---------------------------------------------------------------------
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Nodo iniziale")]
        [Category("B) Posizione")]
        [Position(-1, -1, 0)]
        public string Nodo1
        //---------------------------------------------------------------------
        {
            // Stores the node name, which getNodo1 resolves.
            get { return (getVarS("Nodo1")); }
            set { setVar("Nodo1", value); }
        }
        //---------------------------------------------------------------------
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Nodo finale")]
        [Category("B) Posizione")]
        [Position(-1, -1, 0)]
        public string Nodo2
        //---------------------------------------------------------------------
        {
            get { return (getVarS("Nodo2")); }
            set { setVar("Nodo2", value); }
        }
        //---------------------------------------------------------------------
        [Description("Classe del profilato")]
        [Category(catGenerale)]
        public int Classe
        //---------------------------------------------------------------------
        {
            // A value of 0 is read by init as unset and replaced with 1.
            get { return (getVarI("Classe")); }
            set { setVar("Classe", value); }
        }
        //---------------------------------------------------------------------
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Carichi")]
        [Description("Tipo di carico nodale")]
        [Category(catGenerale)]
        public string TipoCarico
        //---------------------------------------------------------------------
        {
            // Name of a bar load, where empty means no load; getTipoCarico resolves it.
            get { return (getVarS("TipoCarico")); }
            set
            {   
                setVar("TipoCarico", value); }
        }

        //---------------------------------------------------------------------
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Category(catGeometria)]
        public double lunghezza_calc
        //---------------------------------------------------------------------
        { get { return setVarD("lunghezza_calc", getLunghezza(0)); } }

        //---------------------------------------------------------------------
        [DisplayName("M1")]
        [Description("Momento alla prima estremità dell'asta")]
        [Category(catSollecitazioni)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(100)]
        [Browsable(false)]
        public double M1
        //---------------------------------------------------------------------
        {
            // M1 to N2 are read-only and hidden from the property browser. Only M1, T1 and N1 are
            // read in this class, by getTooltip and getShape2D.
            get { return (getVarD("M1")); }
        }
        //---------------------------------------------------------------------
        [DisplayName("T1")]
        [Description("Taglio alla prima estremità dell'asta")]
        [Category(catSollecitazioni)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(100)]
        [Browsable(false)]
        public double T1
        //---------------------------------------------------------------------
        {
            get { return (getVarD("T1")); }
        }
        //---------------------------------------------------------------------
        [DisplayName("N1")]
        [Description("Sforzo normale alla prima estremità dell'asta")]
        [Category(catSollecitazioni)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(100)]
        [Browsable(false)]
        public double N1
        //---------------------------------------------------------------------
        {
            // The sign matters: positive is shown as tirante and drawn red, negative as puntone
            // and drawn blue.
            get { return (getVarD("N1")); }
        }
        //---------------------------------------------------------------------
        [DisplayName("M2")]
        [Description("Momento alla seconda estremità dell'asta")]
        [Category(catSollecitazioni)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(100)]
        [Browsable(false)]
        public double M2
        //---------------------------------------------------------------------
        {
            get { return (getVarD("M2")); }
        }
        //---------------------------------------------------------------------
        [DisplayName("T2")]
        [Description("Taglio alla seconda estremità dell'asta")]
        [Category(catSollecitazioni)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(100)]
        [Browsable(false)]
        public double T2
        //---------------------------------------------------------------------
        {
            get { return (getVarD("T2")); }
        }
        //---------------------------------------------------------------------
        [DisplayName("N2")]
        [Description("Sforzo normale alla seconda estremità dell'asta")]
        [Category(catSollecitazioni)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(100)]
        [Browsable(false)]
        public double N2
        //---------------------------------------------------------------------
        {
            get { return (getVarD("N2")); }
        }
        #endregion
    }
}
