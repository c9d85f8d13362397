/*
 * Models a node of the plane frame: a point with a restraint type, an optional nodal load
 * referenced by name, and read-only displacements u, v and fi. Nodes are matched to positions by
 * the static find, which scans all nodes for one whose X and Y both lie within a tolerance. add
 * reuses that match instead of creating a new node, and the bar's setLocation uses it to name its
 * end nodes. The CSV loader replaces all nodes and nodal loads, creating a separate load object
 * for each row that has forces and linking it through TipoCarico. Under the "edimur" extension,
 * import, export and the visible fields switch to other behaviour.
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
    public class zenlelixNodoStruttura : zenlelixElement
    {
        /// <summary>
        /// Parent structure, fetched in init as object 1 of the structure type. getRif and
        /// getRif(x, y) delegate to it, so init must have run before they are called.
        /// </summary>
        zenlelixStruttura struttura;
        //------------ Categorie
        const string catGenerale = "A) Generale";
        const string catSpostamenti = "S) Spostamenti";

        /// <summary>
        /// Unlike the two-argument form, this constructor does not run init, so struttura stays
        /// unset.
        /// </summary>
        public zenlelixNodoStruttura(zenlelixComponent component) : base(component, 0) { }
         public zenlelixNodoStruttura(zenlelixComponent component, int index) : base(component, index) 
         {
             init();
         }
        /// <summary>
        /// init runs only when bInit is true.
        /// </summary>
        public zenlelixNodoStruttura(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }
        public override void init()
        {
            base.init();
            struttura = (zenlelixStruttura2D)component.getObject((int)DB.Structs.StructuraType, 1);
            // Nodes carry no tipologia; it is cleared here and hidden in getHideProperties.
            Tipologia = "";
        }
        //#################################################   Class

        #region Class definition
        //---------------------------------------------------------------------
        public override void setDefault()
        {   base.setDefault();
            Nome = component.getNextName(zenlelixType(), "");
            // The style starts as "NodoStruttura"; onBeforeGraphCreate may replace it for
            // restrained nodes.
            Stile = "NodoStruttura";
        }
        //---------------------------------------------------------------------
        public override string objectName()
        {   return "NodoStruttura"; }
        //---------------------------------------------------------------------
        public override int zenlelixType()
        {   return (int)DB.Structs.NodiStruttura; }
        //---------------------------------------------------------------------
        public override int getIcon(int mode)
        {   return (int)zenlelixIcons.NodoStruttura; }
        //---------------------------------------------------------------------
        public override int zenlelixParent()
        {   return (int)DB.Structs.StructuraType; }
        //---------------------------------------------------------------------
        public override string[] zenlelixParentRelation()
        {   return new string[] { "$ID", "1" }; }
        //---------------------------------------------------------------------
        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {   return zenlelixCheck.getTrue(); }
        //---------------------------------------------------------------------
        public override string getTooltip(zenlelixDrawMode drawmode)
        {   string txt = "Nodo " + Nome;
            // An exact "Appoggio" gives the support label. Otherwise any restraint containing an
            // uppercase "Y" gives the Y-roller label, and everything else, including "Libero" and
            // "Carrello blocca X", falls back to "Nodo". Example: node N2 with "Carrello blocca Y"
            // shows "Carrello blocca Y N2".
            if (TipoVincolo.Equals("Appoggio"))
                txt = "Appoggio " + Nome;
            else if (TipoVincolo.Contains("Y")) txt = "Carrello blocca Y " + Nome;
            return txt;
        }
        //---------------------------------------------------------------------
        public override zenlelixRifInfo getRif()
        {   return struttura.getChildRif(); }
        //---------------------------------------------------------------------
        public override zenlelixRifInfo getRif(double x, double y)
        {   return struttura.getChildRif(x, y); }
        //---------------------------------------------------------------------
        public override string[] getHideProperties()
        {   List<string> lista = new List<string>(base.getHideProperties());
            lista.AddRange(new string[] { "rotX", "rotY", "Tipo", "Tipologia","Z", "rotZ", "ribalta" });
            // Under the "edimur" extension the restraint field is hidden as well.
            if (getExt().Equals("edimur"))
                lista.Add("TipoVincolo");
            return lista.ToArray();
        }
        //---------------------------------------------------------------------
        public override string find(object sender, string varname, string value)
        {   // Seleziona il campo Tipo Carico
            // The load picker lists nodal loads and returns the chosen name, or an empty string
            // when nothing is picked. Any other field returns the incoming value unchanged, with
            // no base lookup.
            if (varname.StartsWith("TipoCarico"))
            {   zenlelixCaricoNodoStruttura tcarico = (zenlelixCaricoNodoStruttura)zenlelixActionCommand.SelectByListEditor(
                    component, this, "Seleziona carico", (int)zenlelixElement.DB.Structs.CaricoNodoStruttura, "", true);
                if (tcarico != null)
                    return tcarico.Nome;
                return "";
            }
            return value;
        }

        //---------------------------------------------------------------------
        public override string getNewObjectName()
        {   return "Crea nodo"; }
        //---------------------------------------------------------------------
        public override string[] getNewObjectList(int drawmode)
        {   return new string[] { "Crea appoggio", "Crea carrello blocca Y" }; } 
        //---------------------------------------------------------------------
        public override bool isInPiano(zenlelixObject piano)
        {   return true;
        }
        #endregion
        //---------------------------------------(26/02/19)
        public override point3D getBasePoint()
        {   return new point3D(getX(0), getY(0), getZ(0));
        }

        //---------------------------------------(26/02/19)
        public static zenlelixNodoStruttura find(zenlelixComponent component, point3D pt, double prec)
        {   zenlelixObject[] nodi = component.getObjects((int)zenlelixElement.DB.Structs.NodiStruttura);
            // Linear scan that returns the first node, in getObjects order, whose X and Y each
            // differ from pt by at most prec. This is a square window, not a radius, and Z is not
            // compared. Example: pt (1, 1) with prec 0.1 matches a node at (1.05, 0.92) but not
            // one at (1.11, 1). Returns null when no node matches or the list is null.
            if (nodi != null)
            {   foreach (zenlelixObject nodo in nodi)
                {   point3D pt2 = new point3D((nodo as zenlelixElement).getX(0), (nodo as zenlelixElement).getY(0));
                    if (Math.Abs(pt2.x - pt.x) <= prec && Math.Abs(pt2.y - pt.y) <= prec)
                        return (zenlelixNodoStruttura)nodo;
                }
            }
            return null;
        }
        //-------------------------------------------- (26/02/19)
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {   if (ac.cmd == (int)zenlelixActionCommand.AC.SimpleDataGridView && ac.mode == 0)
            {   // Elimina le colonne X2,Y2
                // The plain grid (mode 0) shows name, coordinates, restraint and load.
                ac.columns = "Nome;X;Y;TipoVincolo;Carichi";
            }
            return ac;
        }
        //################################################# Command

        //---------------------------------------G getCommands3
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            // No node-level commands are added; the base set, or an empty dictionary, is returned
            // as is.
            Dictionary<string, zenlelixActionCommand> gruComandi = base.getCommands();
            if (object.Equals(gruComandi, null))
                gruComandi = new Dictionary<string, zenlelixActionCommand>();
            // I comandi sono a livello de componente
            return gruComandi;
        }
        //------------------------------------------------ ExecuteAction3
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {   // I comandi sono a livello de componente
            // The result of the key lookup is discarded, and false is always returned.
            component.getCommandKey(getCommands(), action);
            return false;
        }
        
        //---------------------------------------@add
        public static zenlelixNodoStruttura add(zenlelixComponent component, string Name, point3D pt)
        {
            // Reuses any node within 0.1 of pt, even if its name differs from Name; a new node is
            // created and registered only when none is found. Because the match ignores Z, a point
            // with a different Z still returns the existing node.
            zenlelixNodoStruttura nodo = find(component, pt, 0.1);
            if (nodo != null)
                return nodo;
            nodo = new zenlelixNodoStruttura(component);
            nodo.createDataRow();
            nodo.setDefault();
            // An empty Name keeps the name generated by setDefault.
            if (!Name.Equals(""))
                nodo.Nome = Name;
            nodo.setX(0, pt.x);
            nodo.setY(0, pt.y);
            nodo.setZ(0, pt.z);
            component.addNewObject(nodo);
            return nodo;
        }
        //---------------------------------------
        public override void onBeforeGraphCreate(zenlelixObject.zenlelixNewObjectRequest req)
        {    
            // Acts only when the request carries an object. An empty query, or one containing
            // "appoggio", makes a support; one containing "blocca Y" makes a Y-roller; anything
            // else keeps the plain node style. The two entries of getNewObjectList, "Crea
            // appoggio" and "Crea carrello blocca Y", match these two branches.
            if (req.ac.zenlelixObj != null)
            {   Stile = "NodoStruttura";
                if (req.query.Equals("") || req.query.Contains("appoggio"))
                {   TipoVincolo = "Appoggio";
                    Stile = "Appoggio";
                }
                else
                    if (req.query.Contains("blocca Y"))
                {
                    TipoVincolo = "Carrello blocca Y";
                    Stile = "CarrelloBloccaY";
                }
            }
        }
        //---------------------------------------getShape2D
        public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {   zenlelixShape2D gruppo = base.getShape2D(mode, rif);
            if (gruppo != null)
            {
                // Adds load symbols to the base shape only when the load name resolves. Each
                // nonzero force component gets a 0.5 by 0.5 "forza.dwg" block taken from the
                // component's block path.
                if (!TipoCarico.Equals(""))
                {   double halfWeight = 0.05;
                    double height = 0.5;
                    zenlelixCaricoNodoStruttura tipocarico = (zenlelixCaricoNodoStruttura)(
                        component.getObject((int)zenlelixElement.DB.Structs.CaricoNodoStruttura, "Nome", TipoCarico));
                    if (tipocarico != null)
                    {
                        // Fx is drawn at rotation 0 and Fy at -90. Both labels go at the same
                        // offset (0.05, 0.05) with height 0.05, and the values use default number
                        // formatting.
                        if(tipocarico.Fx!=0)
                        {   gruppo.addAuxiliaryBlock(0, 0,
                            component.getBlocksPath() + "forza.dwg", height, height, 0, "", tipocarico.Fx.ToString() + " kN");
                            gruppo.addText(halfWeight, halfWeight, tipocarico.Fx.ToString() + " kN", halfWeight, 0, "");
                        }
                        if (tipocarico.Fy != 0)
                        {   gruppo.addAuxiliaryBlock(0, 0,
                           component.getBlocksPath() + "forza.dwg", height, height, -90, "", tipocarico.Fy.ToString() + " kN");
                            gruppo.addText(halfWeight, halfWeight, tipocarico.Fy.ToString() + " kN", halfWeight, 0, "");
                        }
                    }
                }
            }
            return gruppo;
        }
        //##################################### Dati

        //---------------------------------------canLoadExternalData
        public override bool canLoadExternalData(int mode)
        {   return (true); }
        //---------------------------------------canSaveExternalData
        public override bool canSaveExternalData(int mode)
        {   return getExt() == "edimur";
        }
        //---------------------------------------getFilterExternalData
        public override string getFilterImportData(int mode)
        //---------------------------------------
        {   if (getExt() == "edimur")
                return ("Fili fissi (Nome;X;Y)|*.txt");
            // Outside "edimur" the import columns are name, X, Y, restraint and load. Under
            // "edimur" only name, X and Y are read, and export is offered only there.
            return ("Nodi (Nome;X;Y;TipoVincolo;TipoCarico)|*.csv;*.dat;*.txt");
        }
        //---------------------------------------getFilterExportData
        public override string getFilterExportData(int mode)
        {   if (getExt() == "edimur")
                return ("Fili fissi (Nome;X;Y)|*.txt");
            return ("");
        }

        //---------------------------------------loadExternalData
        public override bool loadExternalData(string filename)
        {
            // "edimur" uses the base loader; every other extension reads the frame CSV format
            // below.
            if (getExt() == "edimur")
                return base.loadExternalData(filename);
            return loadExternalDataStruttura(filename);
        }
        //---------------------------------------loadExternalData
        public bool loadExternalDataStruttura(string filename)
        {
            if (!File.Exists(filename))
                return false;
            // Import replaces rather than merges: once the file is found to exist, every node and
            // every nodal load is removed before reading starts.
            component.clearData((int)zenlelixElement.DB.Structs.NodiStruttura);
            component.clearData((int)zenlelixElement.DB.Structs.CaricoNodoStruttura);

            System.IO.FileInfo fileInfo = new System.IO.FileInfo(filename);
            long dimensione = fileInfo.Length;
            StreamReader TestoFile = new StreamReader(filename);
            string strLine = TestoFile.ReadLine();
            int index = 0;
            while (!object.Equals(strLine, null))
            {
                // Blank lines and lines starting with # are skipped.
                if (strLine.Equals("") || strLine[0] == '#')    // Commento
                { strLine = TestoFile.ReadLine(); continue; }
                // Colonne separate da , o ;
                string[] colonne = strLine.Split(',', ';');
                string Nome = "";
                double x = 0, y = 0;
                string vincolo = "";
                double fx = 0, fy = 0;
                if (colonne.Length >= 3)
                {
                    Nome = colonne[0];
                    try
                    {
                        x = Convert.ToDouble(colonne[1]);
                        y = Convert.ToDouble(colonne[2]);
                    }
                    catch { }
                }
                if (colonne.Length >= 4)
                {
                    vincolo = colonne[3];
                }
                // Forces are read only when a row has six or more columns, through ExtConvert; a
                // five-column row drops its fifth column.
                if (colonne.Length >= 6)
                {
                    fx = ExtConvert.ToDouble(colonne[4]);
                    fy = ExtConvert.ToDouble(colonne[5]);
                }
                if (colonne.Length >= 3)
                {
                    zenlelixNodoStruttura elem = (zenlelixNodoStruttura)component.getObject((int)zenlelixElement.DB.Structs.NodiStruttura);
                    elem.createDataRow();
                    elem.setDefault();
                    elem.Nome = Nome;
                    elem.X = x;
                    elem.Y = y;
                    // Restraint codes are two characters: "00" free, "11" support, "01" Y-roller,
                    // "10" X-roller. Any other code leaves TipoVincolo unassigned by the loader.
                    if (vincolo.Equals("00"))
                        elem.TipoVincolo = "Libero";
                    else if (vincolo.Equals("11"))
                        elem.TipoVincolo = "Appoggio";
                    else if (vincolo.Equals("01"))
                        elem.TipoVincolo = "Carrello blocca Y";
                    else if (vincolo.Equals("10"))
                        elem.TipoVincolo = "Carrello blocca X";
                    // A nonzero force creates its own load object under the next free load name,
                    // added before the node that refers to it by name. Example: "N3;4;0;01;0;-10"
                    // creates a Y-roller N3 at (4, 0) and a load with Fx 0 and Fy -10, linked
                    // through TipoCarico.
                    if (fx != 0 || fy != 0)
                    {
                        zenlelixCaricoNodoStruttura carico = (zenlelixCaricoNodoStruttura)component.getObject((int)zenlelixElement.DB.Structs.CaricoNodoStruttura);
                        carico.createDataRow();
                        carico.setDefault();
                        carico.Nome = component.getNextName((int)zenlelixElement.DB.Structs.CaricoNodoStruttura, "");
                        carico.Fx = fx;
                        carico.Fy = fy;
                        component.addNewObject(carico);
                        elem.TipoCarico = carico.Nome;
                    }
                    component.addNewObject(elem);
                    // The progress label counts the nodes imported so far.
                    component.executeProcessLabel = (index + 1).ToString();
                    index++;
                }

                strLine = TestoFile.ReadLine();
            }
            TestoFile.Close();

            return true;
        }
        //#################################################   Properties
        #region Property
        //---------------------------------------------------------------------
        [DisplayName("Vincolo")]
        [Description("Tipo di vincolo\n" +
        "La struttura deve essere isostatica ed avere ad esempio: un appoggio ed un carrelloY\n"+
        "I nodi interni alla struttura non devono essere vincolati (liberi)")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoVincolo
        //--------------------------------------------------------------------
        {
            // Reads the stored restraint through getCheckString, passing the first entry of
            // Struct2D._ListofTipiVincolo as the second argument. The same list supplies the
            // drop-down values.
            get { return (getCheckString("TipoVincolo", Struct2D._ListofTipiVincolo[0])); }
            set { setVar("TipoVincolo", value); }
        }
        //---------------------------------------------------------------------
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Carichi")]
        [Description("Tipo di carico nodale")]
        [Category(catGenerale)]
        public string TipoCarico
        //---------------------------------------------------------------------
        {
            get { return (getVarS("TipoCarico")); }
            set
            {
                setVar("TipoCarico", value);
            }
        }
        //---------------------------------------------------------------------
        [DisplayName("u")]
        [Description("Valore dello spostamento lungo x")]
        [Category(catSpostamenti)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(100)]
        public double u
        //---------------------------------------------------------------------
        {
            // u, v and fi are read-only here and only read back from the stored variables.
            get { return (getVarD("u")); }
        }
        //---------------------------------------------------------------------
        [DisplayName("v")]
        [Description("Valore dello spostamento lungo y")]
        [Category(catSpostamenti)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(100)]
        public double v
        //---------------------------------------------------------------------
        {
            get { return (getVarD("v")); }
        }
        //---------------------------------------------------------------------
        [DisplayName("fi")]
        [Description("Valore della rotazione nel piano XY")]
        [Category(catSpostamenti)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(100)]
        public double fi
        //---------------------------------------------------------------------
        {
            get { return (getVarD("fi")); }
        }
        //-------------------objStringConverter
        class objStringConverter : StringConverter
        {
            //--------------------------------------------------------------
            public override bool GetStandardValuesSupported(
            //--------------------------------------------------------------
                ITypeDescriptorContext context)
            {
                return true;
            }
            //--------------------------------------------------------------
            public override bool GetStandardValuesExclusive(
            //--------------------------------------------------------------
                ITypeDescriptorContext context)
            {
                // Exclusive standard values make the property grid offer a fixed drop-down with no
                // free typing.
                return true;
            }
            //---------------------------------------------------------------------
            public override StandardValuesCollection GetStandardValues(
            //---------------------------------------------------------------------
                ITypeDescriptorContext context)
            {
                // Supplies the list only for TipoVincolo; other properties get null.
                if (context.PropertyDescriptor.Name.Equals("TipoVincolo"))
                    return new StandardValuesCollection(Struct2D._ListofTipiVincolo);
                return null;
            }
        }
        #endregion
    }
}
