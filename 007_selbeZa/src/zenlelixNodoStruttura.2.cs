/*
 * Models a node of the 2D structure: a point with a restraint type (TipoVincolo), an optional
 * nodal load referenced by name, and read-only displacement results u, v and fi. Bars locate nodes
 * through the static find, which matches X and Y within a tolerance, and add reuses a matching
 * node before creating a new one. Both read coordinates in draw mode 0. init caches the parent
 * structure that getRif delegates to, so init must run before getRif. The structural import clears
 * all nodes and nodal loads, then rebuilds them from a text file, creating a load object only for
 * nodes with a non-zero force.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    public class csiNodoStruttura:csiElement
    {
        private const string catGenerale = "A) Generale";
        private const string catSpostamenti = "S) Spostamenti";
        /// <summary>
        /// Holds the parent structure cached by init. Both getRif overloads delegate to it.
        /// </summary>
        private csiStruttura struttura = null;

        public csiNodoStruttura(csiComponent component):base(component,0)
        {
        }

        /// <summary>
        /// Unlike the single-argument overload, this constructor always calls init.
        /// </summary>
        public csiNodoStruttura(csiComponent component, int index):base(component,index)
        {
            init();
        }

        public csiNodoStruttura(csiComponent component, int index,bool bInit):base(component,index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
            // Takes the structure object at index 1 of the structure type.
            struttura = (csiStruttura2D)component.getObject((int)csiTypes.cosiStruttura,1);

            // Clears Tipologia, which nodes do not use. getHideProperties also hides the property.
            Tipologia = "";
        }

        public override void setDefault()
        {
            base.setDefault();

            Nome = component.getNextName(csiType(),"");

            // The default style is NodoStruttura. onBeforeGraphCreate may replace it according to
            // the restraint.
            Stile = "NodoStruttura";

        }


        public override string objectName()
        {
            return "NodoStruttura";
        }


       public override int csiType()
        {
            return (int)csiTypes.cosiNodoStruttura;
        }


        public override int getIcon(int mode)
        {
            return (int)csiIcons.NodoStruttura;
        }

        public override int csiParent()
        {
            return (int)csiTypes.cosiStruttura;
        }

        public override string[] csiParentRelation()
        {
            return new string[] { "$ID", "1" };
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        public override string getTooltip(csiDrawMode drawmode)
        {
            string strTip ="Nodo "+ Nome;
            // "Appoggio" must match exactly, and any other value containing an uppercase Y is
            // shown as a Y roller. Every other value, such as "Libero" or "Carrello blocca X",
            // falls back to the "Nodo" label.
            if(TipoVincolo.Equals("Appoggio")) strTip = "Appoggio " + Nome;
            else if(TipoVincolo.Contains("Y")) strTip = "Carrello blocca Y " + Nome;
            return strTip;
        }

        public override csiRifInfo getRif()
        {
            return struttura.getChildRif();
        }
        public override csiRifInfo getRif(double x,double y)
        {
            return struttura.getChildRif(x,y);
        }

        public override string[] getHideProperties()
        {
            List<string> l_props = new List<string>(base.getHideProperties());
            l_props.AddRange(new string[] { "rotX","rotY","Tipo","Tipologia","Z","rotZ","ribalta" });
            // The restraint type is also hidden for the edimur extension, whose import format
            // carries only name and coordinates.
            if (this.getExt().Equals("edimur")) l_props.Add("TipoVincolo");
            return l_props.ToArray();
        }

        public override string find(object sender, string varname, string value)
        {
            // Only names starting with "TipoCarico" open a picker, which lists nodal loads. Every
            // other name returns the current value unchanged rather than going to the base.
            if (varname.StartsWith("TipoCarico"))
            {
                csiCaricoNodoStruttura ogg = (csiCaricoNodoStruttura)csiActionCommand.SelectByListEditor(component, this, "Seleziona carico", (int)csiTypes.cosiCaricoNodoStruttura, "", true);
                if (ogg != null)
                {
                    return ogg.Nome;
                }
                return "";
            }
            else
                return value;
        }

        /// <summary>
        /// Restituisce il nome dell'oggetto da creare. chiamata alla creazione di un oggetto nel componente
        /// </summary>
        public override string getNewObjectName()
        {
            return "Crea nodo";
        }

        /// <summary>
        /// Restituisce le varie modalità di creazione dell'elemento a seconda del drawmode. Se restituisce null non viene
        /// data la possibilità di scegli le modalità di creazione
        /// </summary>
        public override string[] getNewObjectList(int drawmode)
        {
            // These menu texts come back as the request query, which onBeforeGraphCreate matches
            // to choose the restraint.
            return new string[] { "Crea appoggio", "Crea carrello blocca Y" };
        }

        /// <summary>
        /// Verifica se l'oggetto si trova nel piano
        /// </summary>
        /// <param name="piano">oggetto coispondete al piano (csiFloor)</param>
        public override bool isInPiano(csiObject piano)
        {
            // Every node counts as lying on any floor.
            return true;
        }

        public override point3D getBasePoint()
        {
            return new point3D(getX(0), getY(0),getZ(0));
        }

        /// <summary>
        /// Scans all nodes in order and returns the first whose X and Y each differ from pt by at
        /// most prec, so the match region is a square and Z is ignored. For example, with prec 0.1
        /// a node at (1.05, 1.92) matches pt (1, 2). Returns null when nothing matches or the
        /// component returns no array.
        /// </summary>
        public static csiNodoStruttura find(csiComponent component, point3D pt, double prec)
        {
            csiObject[] nodi = component.getObjects((int)csiTypes.cosiNodoStruttura);
            if (nodi != null)
            {
                foreach (csiObject nodo in nodi)
                {
                    point3D pt_nodo = new point3D(((csiElement)nodo).getX(0),((csiElement)nodo).getY(0));
                    if (Math.Abs(pt_nodo.x - pt.x) <= prec && Math.Abs(pt_nodo.y - pt.y) <= prec) 
                        return (csiNodoStruttura)nodo;
                }
            }
            return null;
        }


        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                // Only the list command (cmd 1) in mode 0 gets the node column list.
                if (ac.mode == 0)
                    ac.columns = "Nome;X;Y;TipoVincolo;Carichi";
            }
            return ac;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> l_cmds = base.getCommands();
            if (object.Equals(l_cmds, null)) l_cmds = new Dictionary<string, csiActionCommand>();

            return l_cmds;
        }

        /// <summary>
        /// Returns false for every action.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string strKey = component.getCommandKey(this.getCommands(), action);
            return false;

        }

        /// <summary>
        /// When a node already lies within 0.1 of pt on both X and Y, that node is returned and
        /// Name is ignored. Otherwise a new node is created that keeps its generated name when Name
        /// is empty, takes X, Y and Z in draw mode 0, and is added to the component.
        /// </summary>
        public static csiNodoStruttura add(csiComponent component, string Name, point3D pt)
        {
            csiNodoStruttura nodo;

            nodo = find(component, pt, 0.1);
            if(nodo!=null) return nodo;

            nodo = new csiNodoStruttura(component);
            nodo.createDataRow();
            nodo.setDefault();
            if (!Name.Equals("")) nodo.Nome = Name;
                 nodo.setX(0, pt.x);
                 nodo.setY(0, pt.y);
                 nodo.setZ(0, pt.z);
                 component.addNewObject(nodo);
                 return nodo;
           
        }

        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {

            // Runs only when the request's command carries an object. An empty query, or one
            // containing "appoggio", makes a pin support. A query containing "blocca Y" makes a Y
            // roller. Both matches are case-sensitive. Any other query keeps style NodoStruttura
            // and leaves the restraint unchanged.
            if(req.ac.csiObj!=null)
            {
                Stile = "NodoStruttura";
                if (req.query.Equals("") || req.query.Contains("appoggio") )
            {
                TipoVincolo = "Appoggio";
                    Stile = "Appoggio";
                }
                else if(req.query.Contains("blocca Y"))
                {
                    TipoVincolo = "Carrello blocca Y";
                    Stile = "CarrelloBloccaY";
                }
            }
            
        }


        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            // Adds load graphics on top of the base shape. Each non-zero force component gets a
            // forza.dwg block from the component's blocks folder, sized 0.5 and rotated 0 for Fx
            // or -90 for Fy, plus a label at (0.05, 0.05). Values are printed with plain ToString,
            // without the two-decimal format used for bar loads.
            csiShape2D shape = base.getShape2D(mode, rif);
            if (shape != null && !TipoCarico.Equals(""))
            {
                double altezzaValori = 0.05;
                double lunghezzaForza = 0.5;

                csiCaricoNodoStruttura tipoCarico = (csiCaricoNodoStruttura)this.component.getObject((int)csiTypes.cosiCaricoNodoStruttura, "Nome", TipoCarico);
                if (tipoCarico != null)
                {
                    if (tipoCarico.Fx != 0)
                    {
                        shape.addAuxiliaryBlock(0, 0, component.getBlocksPath() + "forza.dwg", lunghezzaForza, lunghezzaForza, 0, "",tipoCarico.Fx.ToString()+" kN");
                        shape.addText(altezzaValori, altezzaValori, tipoCarico.Fx.ToString() + " kN", altezzaValori, 0, "");
                    }
                    if (tipoCarico.Fy != 0)
                    {
                        shape.addAuxiliaryBlock(0, 0, component.getBlocksPath() + "forza.dwg", lunghezzaForza, lunghezzaForza, -90, "", tipoCarico.Fy.ToString() + " kN");
                        shape.addText(altezzaValori, altezzaValori, tipoCarico.Fy.ToString() + " kN", altezzaValori, 0, "");
                    }

                }
            }



            return shape;
        }
        
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }


        public override bool canSaveExternalData(int mode)
        {
            // Export is offered only for the edimur extension.
            return this.getExt() == "edimur";
        }

        public override string getFilterImportData(int mode)
        {
            if (this.getExt() == "edimur")
                return "Fili fissi (Nome;X;Y)|*.txt";
            else
                return "Nodi (Nome;X;Y;TipoVincolo;TipoCarico)|*.csv;*.dat;*.txt";
        }

        public override string getFilterExportData(int mode)
        {
            if (this.getExt() == "edimur")
                return "Fili fissi (Nome;X;Y)|*.txt";
            else
                return "";
        }
        public override bool loadExternalData(string filename)
        {
            // Non-edimur projects use the structural format below, while edimur goes through the
            // base import.
            if(this.getExt()!="edimur") return loadExternalDataStruttura(filename);
            else return base.loadExternalData(filename);

        }
        /// <summary>
        /// Replaces every node and nodal load with the file's contents. Both are cleared first,
        /// even if the file then yields no valid line. Lines are skipped and split as in the bar
        /// import, with fields name, X, Y, an optional restraint code, and Fx and Fy, which are
        /// read only when both are present. For example, "N3;2.5;0;11;0;-10" makes node N3 at (2.5,
        /// 0) as an Appoggio, with a new load of Fy -10.
        /// </summary>
        public bool loadExternalDataStruttura(string filename)
        {
            if (System.IO.File.Exists(filename))
            {
                component.clearData((int)csiTypes.cosiNodoStruttura);
                component.clearData((int)csiTypes.cosiCaricoNodoStruttura);
                System.IO.FileInfo info = new System.IO.FileInfo(filename);
                long prog = info.Length;
                System.IO.StreamReader read = new System.IO.StreamReader(filename);

                string linea = read.ReadLine();
                int index = 0;
                while (!object.Equals(linea,null))
                {
                    if (linea.Equals("") || linea[0] == '#') //linea vuota o di commento
                    {
                        linea = read.ReadLine();
                        continue;
                    }

                    string[] val = linea.Split(new char[]{',', ';'});
                    string Name="";
                    double X = 0;
                    double Y = 0;
                    string TipoVincolo="";
                    double Fx = 0;
                    double Fy = 0;
                    if (!(val.Length < 3))
                    {
                        Name = val[0];
                        try
                        {
                            X = Convert.ToDouble(val[1]);
                            Y = Convert.ToDouble(val[2]);
                        }
                        catch
                        { }
                    }
                    if (!(val.Length < 4)) TipoVincolo = val[3];
                    if (!(val.Length < 6))
                    {
                        Fx = ExtConvert.ToDouble(val[4]);
                        Fy = ExtConvert.ToDouble(val[5]);
                    }

                    if (!(val.Length < 3))
                    {
                        csiNodoStruttura nodo = (csiNodoStruttura)component.getObject((int)csiTypes.cosiNodoStruttura, 0);
                        nodo.createDataRow();
                        nodo.setDefault();
                        nodo.Nome = Name;
                        nodo.X = X;
                        nodo.Y = Y;
                        // Two-character codes map to restraint names: 00 Libero, 11 Appoggio, 01
                        // Carrello blocca Y, 10 Carrello blocca X. Any other code, or no code,
                        // leaves the default restraint.
                        if(TipoVincolo.Equals("00")) nodo.TipoVincolo="Libero";
                        else if(TipoVincolo.Equals("11")) nodo.TipoVincolo="Appoggio";                        
                        else if(TipoVincolo.Equals("01")) nodo.TipoVincolo="Carrello blocca Y";
                        else if (TipoVincolo.Equals("10")) nodo.TipoVincolo = "Carrello blocca X";
                        
                        // A load object is created only when at least one force is non-zero. It
                        // gets a generated name and is added before the node that refers to it by
                        // that name.
                        if(Fx!=0 || Fy!=0)
                        {
                            csiCaricoNodoStruttura carico = (csiCaricoNodoStruttura)component.getObject((int)csiTypes.cosiCaricoNodoStruttura, 0);
                            carico.createDataRow();
                            carico.setDefault();
                            carico.Nome=component.getNextName((int)csiTypes.cosiCaricoNodoStruttura,"");
                            carico.Fx = Fx;
                            carico.Fy = Fy;
                            component.addNewObject(carico);
                            nodo.TipoCarico = carico.Nome;
                        }
                        component.addNewObject(nodo);
                        // The progress label shows how many nodes have been created so far,
                        // starting at 1.
                        component.executeProcessLabel = (index + 1).ToString();
                        index++;
                    }
                    linea = read.ReadLine();
                }
                read.Close();
                return true;
            }
            return false;
        }

        [System.ComponentModel.DisplayName("Vincolo")]
        [System.ComponentModel.Description("Tipo di vincolo\nLa struttura deve essere isostatica ed avere ad esempio: un appoggio ed un carrelloY\nI nodi interni alla struttura non devono essere vincolati (liberi)")]
        [System.ComponentModel.Category(csiNodoStruttura.catGenerale)]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string TipoVincolo
        {
            // The stored value is read through getCheckString, with the first entry of
            // Struct2D._ListofTipiVincolo as the fallback.
            get { return getCheckString("TipoVincolo", Struct2D._ListofTipiVincolo[0]); }
            set { setVar("TipoVincolo", value); }
        }

        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor)), System.ComponentModel.DisplayName("Carichi")]
        [System.ComponentModel.Description("Tipo di carico nodale")]
        [System.ComponentModel.Category(csiNodoStruttura.catGenerale)]
        public string TipoCarico
        {
            get { return getVarS("TipoCarico"); }
            set { setVar("TipoCarico", value); }
        }

        [System.ComponentModel.DisplayName("u")]
        [System.ComponentModel.Description("Valore dello spostamento lungo x")]
        [System.ComponentModel.Category(csiNodoStruttura.catSpostamenti)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(csiDecimalAttributes.decCentesimi)]
        public double u
        {
            // The displacement results are read-only and have no setter here.
            get { return getVarD("u"); }
        }
        [System.ComponentModel.DisplayName("v")]
        [System.ComponentModel.Description("Valore dello spostamento lungo y")]
        [System.ComponentModel.Category(csiNodoStruttura.catSpostamenti)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(csiDecimalAttributes.decCentesimi)]
        public double v
        {
            get { return getVarD("v"); }
        }
        [System.ComponentModel.DisplayName("fi")]
        [System.ComponentModel.Description("Valore della rotazione nel piano XY")]
        [System.ComponentModel.Category(csiNodoStruttura.catSpostamenti)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(csiDecimalAttributes.decCentesimi)]
        public double fi
        {
            get { return getVarD("fi"); }
        }

        /// <summary>
        /// Turns the restraint property into a fixed drop-down whose values are exclusive and come
        /// from Struct2D._ListofTipiVincolo. Any other property gets null standard values.
        /// </summary>
        class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("TipoVincolo"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(Struct2D._ListofTipiVincolo);
                else
                    return null;
            }
        }
    }
}
