/*
 * Models a straight bar of a 2D structure as a child element of the structure object. Its two ends
 * are stored as the names of two node objects (Nodo1, Nodo2), and its load, section type and
 * internal forces live in named variables read through getVar and written through setVar. Geometry
 * flows from the nodes: getShape2D, setLocation and onUpdateXY copy node coordinates onto the
 * bar's own X/Y and X2/Y2, which getLunghezza and the tooltip then read. draw builds the plan
 * shape through getShape2D, whose colour and tooltip depend on the active view mode name. The
 * class also supplies list columns, the check commands offered for bars, and a text import that
 * adds one bar per valid line.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    public class csiAstaStruttura:csiElement
    {
        public static string[] _ListofVincoli = null;

        /// <summary>
        /// Passes index 0 to the base and does not call init. Only the three-argument overload with
        /// bInit true runs init.
        /// </summary>
        public csiAstaStruttura(csiComponent component):base(component,0)
        {

        }

        public csiAstaStruttura(csiComponent component, int index):base(component,index)
        {
        }

        public csiAstaStruttura(csiComponent component, int index,bool bInit):base(component,index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
            // A Classe of 0 becomes 1, so a freshly initialised bar never keeps class 0. Any other
            // value, including a negative one, is left unchanged.
            if( Classe==0) Classe=1;
        }

        public override void setDefault()
        {
            base.setDefault();

            // The name comes from the component's next free name for this object type, with an
            // empty string as the second argument.
            Nome = component.getNextName(csiType(),"");

        }


        public override string objectName()
        {
            return "AstaStruttura";
        }


       public override int csiType()
        {
            return (int)csiTypes.cosiAstaStruttura;
        }


        public override int getIcon(int mode)
        {
            return (int)csiIcons.csiAstaStruttura;
        }

        public override int csiParent()
        {
            return (int)csiTypes.cosiStruttura;
        }

        public override string[] csiParentRelation()
        {
            return new string[] { "$ID", "1" };
        }

        /// <summary>
        /// Builds a multi-line tooltip from the bar name, the section type name (or a notice that
        /// none is assigned), the length to two decimals, the distributed load when it is non-zero,
        /// and one internal force chosen by the view mode name. For example, N1 = -12.5 in the
        /// "Sollecitazioni N" view adds "N=12.5 kN puntone". The magnitude is printed, and the sign
        /// picks tirante (positive), puntone (negative) or scarico (zero).
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            csiCaricoAstaStruttura tipoCarico = getTipoCarico();
            csiTipologia tip = getTipologia();
            string strTip = "Asta." + Nome;
            // A section type whose Nome is empty is reported as unassigned, the same as when no
            // section type is found.
            if(tip!=null && !tip.Nome.Equals("")) strTip += "\n" + tip.Nome;
            else strTip+= "\nTipologia non assegnata";
            strTip += "\nL=" + getLunghezza(mode.drawmode).ToString("0.##")+ " m";
            if (tipoCarico != null && tipoCarico.Qy!=0) strTip += "\nQy=" + tipoCarico.Qy.ToString("0.##") + " kN/m";

            if (mode.viewmodeName.Equals("Sollecitazioni N"))
            {
                strTip += "\nN=" + Math.Abs(N1).ToString("0.##") + " kN";
                if (N1 > 0) strTip += " tirante";
                else if (N1 < 0) strTip += " puntone";
                else strTip += " scarico";
            }
            else
            {
                if (mode.viewmodeName.Equals("Sollecitazioni M"))
                {
                    // The moment and shear views show only the first-end values M1 and T1, printed
                    // with their sign.
                    strTip += "\nM=" +M1.ToString("0.##") + " kNm";
                }
                else if (mode.viewmodeName.Equals("Sollecitazioni T"))
                {
                    strTip += "\nT=" + T1.ToString("0.##") + " kN";
                }
            }
            return strTip;

        }

        /// <summary>
        /// Restituisce le proprietà che devono essere nascoste.
        /// </summary>
        public override string[] getHideProperties()
        {
            // Copies the base list so the added names extend it rather than replace it. X and Y
            // are hidden because getShape2D overwrites them from the nodes.
            List<string> l_props = new List<string>(base.getHideProperties());
            l_props.AddRange(new string[] { "rotX","rotY","Tipo","X","Y","Z","rotZ","ribalta" });
            return l_props.ToArray();
        }


        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // Every bar passes the check, whatever the mode.
            return csiCheck.getTrue();
        }


        /// <summary>
        /// Handles the lookup button of reference properties. Names starting with "Nodo" (so both
        /// Nodo1 and Nodo2) open a picker of structure nodes, and names starting with "TipoCarico"
        /// open a picker of bar loads. The picked object's Nome is returned, or an empty string
        /// when nothing is picked. Any other name goes to the base.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.StartsWith("Nodo"))
            {
                csiNodoStruttura ogg = (csiNodoStruttura)csiActionCommand.SelectByListEditor(component, this, "Seleziona nodo", (int)csiTypes.cosiNodoStruttura, "", true);
                if (!object.Equals(ogg, null))
                {
                    return ogg.Nome;
                }
                return "";
            }
            else if (varname.StartsWith("TipoCarico"))
            {
                csiCaricoAstaStruttura ogg = (csiCaricoAstaStruttura)csiActionCommand.SelectByListEditor(component, this, "Seleziona carico", (int)csiTypes.cosiCaricoAstaStruttura, "", true);
                if (!object.Equals(ogg, null))
                {
                    return ogg.Nome;
                }
                return "";
            }
            else
                return base.find(sender, varname, value);
        }

        public override string getGeometryType(string viewtype)
        {
            // Only the "pianta" view treats the bar as linear geometry. Every other view type gets
            // an empty string.
            if (viewtype.Equals("pianta")) return "lineare";
            return "";
        }

        /// <summary>
        /// Indica se l'elemento può essere su più linee o solo ad un punto
        /// </summary>
        /// <returns>false elemento ad un punto, true su più linee</returns>
        public override bool isMultiline()
        {
            return false;
        }

        /// <summary>
        /// Restituisce la lunghezza in metri
        /// </summary>
        public override double getLunghezza(int drawmode)
        {
            // The length is the plane distance between the stored first point (X, Y) and the
            // second point (X2, Y2) for the given draw mode, and Z is ignored. For example, (0,0)
            // and (3,4) give 5. The stored points are refreshed from the nodes by getShape2D,
            // setLocation and onUpdateXY, so the result follows the nodes only after one of those
            // has run.
            double lun =0;
            point3D p0_old = new point3D(this.getX(drawmode), this.getY(drawmode));
            point3D p1_old =new point3D( this.getX2(drawmode), this.getY2(drawmode));
            if (!object.Equals(p0_old, null) && !object.Equals(p1_old, null)) lun = geometry.getDist(p0_old, p1_old, true);
            return lun;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only the list command (cmd 1) in mode 0 gets the bar column list. Every other
            // command passes through unchanged.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;Nodo1;Nodo2;Tipologia;lunghezza_calc;Carichi";
            }
            return ac;
        }

        /// <summary>
        /// Extends the base dictionary with an edit entry for the bar's section type, added only
        /// when that type resolves, plus three list commands on bar checks in modes 1, 2 and 3.
        /// Titles are the keys, so Dictionary.Add throws if the base already holds one of these
        /// titles.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> l_cmds = base.getCommands();
            if (object.Equals(l_cmds, null)) l_cmds = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac_ui;

            csiTipologia tipologia = this.getTipologia();
            if (!object.Equals(tipologia, null))
            {
                // Built on the section type's own component and ID, so the data editor opens that
                // object rather than the bar.
                ac_ui = new csiActionCommand(tipologia.component, this);
                ac_ui.cmd = 30;
                ac_ui.ot_type = (int)csiTypes.cosiTipologia;
                ac_ui.objID = tipologia.ID;
                ac_ui.icon = (int)csiIcons.csiTipologia;
                ac_ui.bDataEditView = true;
                ac_ui.title = "Parametri tipologia";
                ac_ui.bMultipleAction = false;
                l_cmds.Add(ac_ui.title, ac_ui);
            }


            ac_ui = new csiActionCommand(component, this);
            ac_ui.cmd = 1;
            ac_ui.ot_type = (int)csiTypes.cosiVerificaAsta;
            ac_ui.mode = 1;
            ac_ui.icon = (int)csiIcons.csiVerificaAstaN;
            ac_ui.bDataListView = true;
            ac_ui.bListAction = true;
            ac_ui.bNoObjAction = true;
            ac_ui.title = "Verifica N";
            l_cmds.Add(ac_ui.title, ac_ui);

            ac_ui = new csiActionCommand(component, this);
            ac_ui.cmd = 1;
            ac_ui.ot_type = (int)csiTypes.cosiVerificaAsta;
            ac_ui.mode = 2;
            ac_ui.icon = (int)csiIcons.csiVerificaAstaInstabilita;
            ac_ui.bDataListView = true;
            ac_ui.bListAction = true;
            ac_ui.bNoObjAction = true;
            // The buckling check lists only rows whose Ned is below zero.
            ac_ui.filter = "Ned<0";
            ac_ui.title = "Verifica instabilità";
            l_cmds.Add(ac_ui.title, ac_ui);

            ac_ui = new csiActionCommand(component, this);
            ac_ui.cmd = 1;
            ac_ui.ot_type = (int)csiTypes.cosiVerificaAsta;
            ac_ui.mode = 3;
            ac_ui.icon = (int)csiIcons.csiVerificaAstaNT;
            ac_ui.bDataListView = true;
            ac_ui.bListAction = true;
            ac_ui.bNoObjAction = true;
            // The NT check lists only rows whose q is non-zero.
            ac_ui.filter = "q<>0";
            ac_ui.title = "Verifica NT";
            l_cmds.Add(ac_ui.title, ac_ui);

            return l_cmds;
        }

        public override double getRotZ()
        {

            // Returns the angle in degrees of the line from node 1 to node 2 in the XY plane,
            // converted from the radians returned by geometry.calcAngle. A result of PI/2 gives
            // 90. Returns 0 when either node name does not resolve.
            csiNodoStruttura nodo1 = getNodo1();
            csiNodoStruttura nodo2 = getNodo2();

            if (nodo1 != null && nodo2 != null)
            {
                double AngXY = geometry.calcAngle(nodo1.X, nodo1.Y, nodo2.X, nodo2.Y);
                return AngXY * 180 / Math.PI;
            }
            else

                return 0;

        }
        public csiNodoStruttura getNodo1()
        {
            // The node is looked up by matching its Nome against the stored Nodo1 string. The bar
            // holds only the name, so a node that no longer carries that name is not found and
            // null comes back.
            return (csiNodoStruttura) component.getObject((int)csiTypes.cosiNodoStruttura, "Nome", Nodo1);
        }

        public csiNodoStruttura getNodo2()
        {
            return (csiNodoStruttura) component.getObject((int)csiTypes.cosiNodoStruttura, "Nome", Nodo2);
        }

        /// <summary>
        /// Restituisce il carico applicato all'asta con direzione da nodo 1 a nodo 2
        /// </summary>
        /// <returns>valore>0 concorde, valore<0 discorde orientamento nodi</returns>
        public double getQy()
        {
            // Returns 0 both when no load name is set and when the named load is not found.
            csiCaricoAstaStruttura carico = getTipoCarico();
            if(carico!=null) return carico.Qy;
            return 0;
        }

        public csiCaricoAstaStruttura getTipoCarico()
        {
            // An empty TipoCarico means the bar has no load, and the component lookup is skipped.
            if (TipoCarico.Equals("")) return null;
            return (csiCaricoAstaStruttura)component.getObject((int)csiTypes.cosiCaricoAstaStruttura, "Nome", TipoCarico);
        }

        public double getAreaCmq()
        {
            double area = 0;
            // Area in cm² is the section shape's length times its width, both taken in cm. For
            // example, 10 × 5.5 gives 55.
            area = this.getTipologia().Forma2D.getLunghezza(uSdM_L.cm) * getTipologia().Forma2D.getLarghezza(uSdM_L.cm);
            return area;
        }

        public override bool setLocation(csiDrawMode mode, double X1, double Y1, double Z1, double X2, double Y2, double Z2)
        {
            // After the base stores the end points, each end is matched to a structure node lying
            // within 0.1 of it on both X and Y. An end with no such node keeps its previous node
            // name. The method returns true in every case.
            base.setLocation(mode, X1, Y1, Z1, X2, Y2, Z2);
            csiObject nodo1 = csiNodoStruttura.find(component, new point3D(X1, Y1), 0.1);
            if(nodo1!=null) this.Nodo1 = nodo1.getVarS("Nome");

            csiObject nodo2 = csiNodoStruttura.find(component, new point3D(X2, Y2), 0.1);
            if (nodo2 != null) this.Nodo2 = nodo2.getVarS("Nome");
            return true;
        }


        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            // Defaults for a bar created graphically: the view colour is set to foreground, the
            // style to AstaStruttura and the section type to IPE100.
            IEdsCADView view = req.view as IEdsCADView;
            view.setColor(csiColor.foreground);

            this.setVar("Stile", "AstaStruttura");
            this.Tipologia = "IPE100";

        }


        /// <summary>
        /// Crea lo shape2D dell'elemento da passare al grafico
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            // The tooltip and the link back to this object are set before any geometry. The colour
            // is the style's plan line colour when the style exists, otherwise foreground. In the
            // "Sollecitazioni N" view the sign of N1 overrides it: red for positive, blue for
            // negative, grey for zero. When either node is missing, the shape carries only
            // tooltip, link and colour.
            csiShape2D shape = new csiShape2D();

            shape.setTooltip(getTooltip(mode));
            shape.setLink(csiType(), this.ID);

            csiColor color = csiColor.foreground;
            csiStile stile = component.getStile(Stile);
            if (stile != null)
            {
                color = stile.ColoreLineaPianta;
            }

            shape.color = color;

            if (mode.viewmodeName.Equals("Sollecitazioni N"))
            {
                if (this.N1 > 0) shape.color = csiColor.red;
                else if (this.N1 < 0) shape.color = csiColor.blue;
                else shape.color = csiColor.grey;
            }


            // The sub-layer with the empty name is stored in _curLayer, and the polyline, load
            // text, rectangle and lines below are all placed on it.
            _curLayer = getSubLayer("");

            csiNodoStruttura nodo1 = this.getNodo1();
            csiNodoStruttura nodo2 = this.getNodo2();

            //Se nodo1 e nodo2 inizializzati
            if (nodo1 != null && nodo2 != null)
            {
                point3D[] pt_lista = new point3D[2];
                pt_lista[0] = new point3D(nodo1.X, nodo1.Y);
                pt_lista[1] = new point3D(nodo2.X, nodo2.Y);
                // Writes the node coordinates back into the bar before the load sizes below read X
                // and X2. Without this step the load graphics would use stale end points.
                X = nodo1.X;
                Y = nodo1.Y;
                setX2(mode.drawmode, nodo2.X);
                setY2(mode.drawmode, nodo2.Y);





                shape.setPolyline("", csiColor.byLayer, pt_lista, false, 0, _curLayer);




                if (!this.TipoCarico.Equals(""))
                {
                    // The load graphics use fixed sizes: 0.05 for the text height and 0.1 for the
                    // block height.
                    double altezzaValori = 0.05;
                    double altezzaBlocco = 0.1;
                    // lun and lun2 are the absolute X and Y extents, and the label centre is half
                    // of each, negated when the bar runs towards smaller X or Y. For example, X=0,
                    // X2=4, Y=2, Y2=0 give lun 4, lun2 2 and a centre of (2, -1).
                    double lun = Math.Abs(this.getX2(mode.drawmode) - X);
                    double lun2 = Math.Abs(this.getY2(mode.drawmode) - Y);
                    double centroTestoX = lun / 2;
                    double centroTestoY = lun2 / 2;

                    if (X > this.getX2(mode.drawmode)) centroTestoX = -lun / 2;
                    if (Y > this.getY2(mode.drawmode)) centroTestoY = -lun2 / 2;
                    // The load is looked up again by name. A name that resolves to nothing, or a
                    // Qy of zero, draws no load.
                    csiCaricoAstaStruttura tipoCarico = (csiCaricoAstaStruttura)this.component.getObject((int)csiTypes.cosiCaricoAstaStruttura, "Nome", TipoCarico);
                    if (tipoCarico != null)
                    {
                        if (tipoCarico.Qy != 0)
                        {
                            shape.addText(centroTestoX, centroTestoY + altezzaBlocco / 4, tipoCarico.Qy.ToString("0.##") + " kN/m", altezzaValori, 0, _curLayer);
                            // The rectangle starts at X 0, spans lun along X and is 0.1 high. Four
                            // vertical lines at 20, 40, 60 and 80 percent of lun split it into
                            // five parts, so with lun 4 they fall at X 0.8, 1.6, 2.4 and 3.2.
                            shape.addRect(0, centroTestoY, tipoCarico.Qy.ToString("0.##") + " kN/m", lun, altezzaBlocco, 0, _curLayer);
                            for (int i = 1; i <= 4; i++) shape.addLine(lun * i * 0.2, centroTestoY, lun * i * 0.2, centroTestoY + altezzaBlocco, PenStyle.solid, "", _curLayer);
                        }
                    }
                }
            }
            return shape;
        }


        public override void draw(csiDrawMode mode)
        {
            // A disabled bar returns before anything else, including layer creation. The section
            // type is cached into _tipologia and layers are made before the modified-only test, so
            // both happen even when the bar is then skipped.
            if (this.Disabilitato) return;
            _tipologia = getTipologia();
            component.makeLayers(mode.view, this);
            if (mode.bOnlyModified && !this.UpdateDraw) return;
            // In modified-only mode, an unchanged bar is skipped. A changed bar first has its
            // previous graphics removed by type and ID, so the redraw replaces them instead of
            // adding a second copy.
            if (mode.bOnlyModified && this.UpdateDraw) mode.view.removeLink(this.csiType(), this.ID);

            csiObject obj_draw = component.getDrawObject(mode.view);

            // Only the 2D and 3D shape modes draw anything. Any other drawmode leaves the view
            // untouched.
            if (mode.drawmode == (int)drawingMode.drawShape2D)
            {
                csiRifInfo rif = this.getRif(obj_draw);
                csiShape2D shape = this.getShape2D(mode, rif);
                if(!object.Equals(shape,null)) shape.draw(mode.cadView());
            }
            else if (mode.drawmode == (int)drawingMode.drawShape3D)
            {
                csiShape3D shape3d = this.getShape3D(mode, this.getRif(obj_draw));
                if(!object.Equals(shape3d,null))  shape3d.drawSolid(mode.cadView());
            }
        }


        public override bool canLoadExternalData(int mode)
        {
            return true;
        }
        public override string getFilterImportData(int mode)
        {
            return "Aste (Nome;Nodo1;Nodo2;Tipologia)|*.csv;*.dat;*.txt";
        }
        /// <summary>
        /// Reads the file line by line, skipping empty lines and lines starting with '#'. Fields
        /// are split on commas or semicolons, in the order name, node 1, node 2 and an optional
        /// section type, and they are not trimmed. Lines with fewer than three fields are ignored.
        /// Existing bars are kept, and each valid line adds one. For example, "A1;N1;N2;IPE200"
        /// creates bar A1 from node N1 to node N2 with section IPE200. Returns false only when the
        /// file does not exist.
        /// </summary>
        public override bool loadExternalData(string filename)
        {
            if (System.IO.File.Exists(filename))
            {
                System.IO.FileInfo info = new System.IO.FileInfo(filename);
                long prog = info.Length;
                System.IO.StreamReader read = new System.IO.StreamReader(filename);

                string linea = read.ReadLine();
                int index = 0;
                while (!object.Equals(linea, null))
                {
                    if (linea.Equals("") || linea[0] == '#') //linea vuota o di commento
                    {
                        linea = read.ReadLine();
                        continue;
                    }

                    string[] val = linea.Split(new char[] { ',', ';' });
                    string Name = "";
                    string nodo1 = "";
                    string nodo2 = "";
                    string tipologia = "";
                    if (!(val.Length < 3))
                    {
                        Name = val[0];
                        nodo1 = val[1];
                        nodo2 = val[2];
                    }
                    if (!(val.Length < 4)) tipologia = val[3];

                    if (!(val.Length < 3))
                    {
                        // The instance is obtained from the component for the bar type at index 0,
                        // then given a new data row and defaults. The generated default name is
                        // then replaced by the name from the file.
                        csiAstaStruttura asta = (csiAstaStruttura)component.getObject((int)csiTypes.cosiAstaStruttura, 0);
                        asta.createDataRow();
                        asta.setDefault();
                        asta.Nome = Name;
                        asta.Nodo1 = nodo1;
                        asta.Nodo2 = nodo2;
                        // The section type is set only when the fourth field is present and
                        // non-empty. Otherwise the default section type stays.
                        if (!tipologia.Equals("")) asta.setVar("Tipologia", tipologia);
                        component.addNewObject(asta);
                        // The progress label shows how many bars have been created so far,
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

        /// <summary>
        /// Copies one node's coordinates onto the matching end. A value of 1 updates X/Y from node
        /// 1, and 2 updates X2/Y2 from node 2. Any other value, or a node name that does not
        /// resolve, changes nothing.
        /// </summary>
        public void onUpdateXY(int nodo)
        {
            csiNodoStruttura rif = null;
            if (nodo == 1)
            {
                rif = this.getNodo1();
                if (rif != null)
                {
                    setVar("X", rif.X);
                    setVar("Y", rif.Y);
                }
            }
            else if (nodo == 2)
            {
                rif = this.getNodo2();
                if (rif != null)
                {
                    setVar("X2", rif.X);
                    setVar("Y2", rif.Y);
                }
            }
        }

        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Nodo iniziale")]
        [System.ComponentModel.Category("B) Posizione")]
        [Position(-1, -1, 0)]
        public string Nodo1
        {
            // Stores the node's Nome as a string, not a reference. getNodo1 resolves it on each
            // call.
            get { return getVarS("Nodo1"); }
            set{setVar("Nodo1",value);}
        }

        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Nodo finale")]
        [System.ComponentModel.Category("B) Posizione")]
        [Position(-1, -1, 0)]
        public string Nodo2
        {
            get { return getVarS("Nodo2"); }
            set { setVar("Nodo2", value); }
        }

        [System.ComponentModel.Description("Classe del profilato")]
        [System.ComponentModel.Category(csiAstaStruttura.catGenerale)]
        public int Classe
        {
            get { return getVarI("Classe"); }
            set { setVar("Classe", value); }
        }

        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor)), System.ComponentModel.DisplayName("Carichi")]
        [System.ComponentModel.Description("Tipo di carico nodale")]
        [System.ComponentModel.Category(csiAstaStruttura.catGenerale)]
        public string TipoCarico
        {
            // Holds the Nome of a bar load object. An empty string means the bar has no load.
            get { return getVarS("TipoCarico"); }
            set { setVar("TipoCarico", value); }
        }

        [SdM(uSdM.m, uSdM.ft), System.ComponentModel.DisplayName("Lunghezza"), System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Category(csiAstaStruttura.catGeometria)]
        public double lunghezza_calc
        {
            // The getter computes the length in draw mode 0, stores it in the lunghezza_calc
            // variable through setVarD and returns what setVarD returns. Reading the property
            // therefore also updates the stored value.
            get { return setVarD("lunghezza_calc", getLunghezza(0)); }
        }

        [System.ComponentModel.DisplayName("M1")]
        [System.ComponentModel.Description("Momento alla prima estremità dell'asta")]
        [System.ComponentModel.Category(csiAstaStruttura.catSollecitazioni)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(csiDecimalAttributes.decCentesimi)]
        [System.ComponentModel.Browsable(false)]
        public double M1
        {
            // The internal force values M1 to N2 are read-only here, and Browsable(false) hides
            // them from the property grid.
            get { return getVarD("M1"); }
        }
        [System.ComponentModel.DisplayName("T1")]
        [System.ComponentModel.Description("Taglio alla prima estremità dell'asta")]
        [System.ComponentModel.Category(csiAstaStruttura.catSollecitazioni)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(csiDecimalAttributes.decCentesimi)]
        [System.ComponentModel.Browsable(false)]
        public double T1
        {
            get { return getVarD("T1"); }
        }
        [System.ComponentModel.DisplayName("N1")]
        [System.ComponentModel.Description("Sforzo normale alla prima estremità dell'asta")]
        [System.ComponentModel.Category(csiAstaStruttura.catSollecitazioni)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(csiDecimalAttributes.decCentesimi)]
        [System.ComponentModel.Browsable(false)]
        public double N1
        {
            get { return getVarD("N1"); }
        }

        [System.ComponentModel.DisplayName("M2")]
        [System.ComponentModel.Description("Momento alla seconda estremità dell'asta")]
        [System.ComponentModel.Category(csiAstaStruttura.catSollecitazioni)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(csiDecimalAttributes.decCentesimi)]
        [System.ComponentModel.Browsable(false)]
        public double M2
        {
            get { return getVarD("M2"); }
        }

        [System.ComponentModel.DisplayName("T2")]
        [System.ComponentModel.Description("Taglio alla seconda estremità dell'asta")]
        [System.ComponentModel.Category(csiAstaStruttura.catSollecitazioni)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(csiDecimalAttributes.decCentesimi)]
        [System.ComponentModel.Browsable(false)]
        public double T2
        {
            get { return getVarD("T2"); }
        }

        [System.ComponentModel.DisplayName("N2")]
        [System.ComponentModel.Description("Sforzo normale alla seconda estremità dell'asta")]
        [System.ComponentModel.Category(csiAstaStruttura.catSollecitazioni)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(csiDecimalAttributes.decCentesimi)]
        [System.ComponentModel.Browsable(false)]
        public double N2
        {
            get { return getVarD("N2"); }
        }

        /// <summary>
        /// These category names group the properties in the grid, and their letter prefixes fix the
        /// order of the groups.
        /// </summary>
        private const string catGenerale = "A) Generale";
        private const string catGeometria = "G) Geometria";
        private const string catSollecitazioni = "S) Sollecitazioni";
        private const string catVerifiche = "V) verifiche";


    }
}
