/*
 * Defines a road cross-section object whose geometry is the set of linked element objects (type
 * 600) that share its link. It copies them, lists them, measures their width and draws them.
 * drawSezione draws each element scaled through a csiRifInfo reference and collects an outline,
 * which is sorted and merged before it is returned. calcSagoma builds a separate outline from
 * elements read in "pos" order, and drawSezione can overlay it in blue. Slope elements
 * ("scarpata") are extended until they meet a ground polyline, so they are skipped when no ground
 * is given. saveExternalData and loadExternalData move both tables at once through one XML file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using Peltano;

namespace selbeZa
{
    public class csiSezioneStradale : csiObject, ISezioneEMTrasporto
    {

        /// <summary>
        /// Unlike the other constructors, this one never calls init, so add relies on createDataRow
        /// and setDefault to prepare the row.
        /// </summary>
        public csiSezioneStradale(csiComponent component) : base(component)
        {
        }

        public csiSezioneStradale(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// bInit lets a caller build the object over an existing index without running init.
        /// </summary>
        public csiSezioneStradale(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }
        #region  interfaccia csiObject
        public override string objectName()
        {
            return "SezioneStradale";
        }

        public override string objectListName()
        {
            return "SezioniStradali";
        }
        
        public override int csiType()
        {
            return 588;
        }

        public override int getIcon(int mode)
        {
            return 1329;
        }

        /// <summary>
        /// Always reports a passing check, whatever the mode.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Sets the link and the position link together; LinkPos is stored as a row variable, so
        /// the value lives in the data row.
        /// </summary>
        public void setLink(string Link, string LinkPos) {
            this.Link = Link;
            this.LinkPos = LinkPos;
        }
        /// <summary>
        /// Copia csiObj in this
        /// </summary>
        /// <param name="csiObj"></param>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            csiSezioneStradale obj = (csiSezioneStradale)csiObj;
            csiComponent comp = csiObj.component; 

            // getNextName receives the source name plus "_" as a prefix, so a copy of a section in
            // the same component gets a derived name rather than a duplicate.
            if (component == comp)
                Nome = component.getNextName(csiType(), obj.Nome + "_");
            else
                Nome = obj.Nome;

            // copio gli elementi
            csiObject[] objs = comp.getObjects(600, "Link", obj.getLink());
            if (objs != null && objs.Length > 0)
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    csiElementoSezioneStradale elem = (csiElementoSezioneStradale)objs[i - 1];

                    csiElementoSezioneStradale newElem = csiElementoSezioneStradale.add(component, this.getLink(), elem.Tipo,
                        elem.X, elem.Y, elem.Lunghezza, elem.Altezza, elem.Pendenza, elem.Geometria);
                    // add takes no direction argument, so Direzione is copied separately after the
                    // element is created.
                    newElem.setVar("Direzione", elem.Direzione);

                }
            }
        }
        public override bool canSaveExternalData(int mode)
        {
            return true;
        }
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }
        
        /// <summary>
        /// Both filters use the file dialog form "description|pattern", so export and import are
        /// limited to *.sagome files.
        /// </summary>
        public override string getFilterExportData(int mode)
        {
            return "File sagome|*.sagome";
        }
        public override string getFilterImportData(int mode)
        {
            return "File sagome|*.sagome";
        }
        /// <summary>
        /// Returning true makes onAlternativeNewObject the creation path, which opens the wizard
        /// for this object's type.
        /// </summary>
        public override bool isAlternativeNew()
        {
            return true;
        }
        public override void onAlternativeNewObject()
        {
            csiActionCommand.ShowWizard(component, this, this.csiType(), 0);
        }
        #endregion

        /// <summary>
        /// Property grid category labels; the letter prefixes keep the groups in a fixed order when
        /// categories are sorted alphabetically.
        /// </summary>
        const string catSedeStradale = "A) Sede stradale";
        const string catCarreggiata = "B) Carreggiata";
        const string catBanchinaSx = "C.1) Banchina Sx";
        const string catBanchinaDx = "C.2) Banchina Dx";
        const string catCassonetto = "D) Cassonetto";

        /// <summary>
        /// Creates the data row, applies defaults, assigns the next free name for this type and
        /// registers the object with the component, in that order. The name is set after setDefault
        /// so that defaults cannot overwrite it.
        /// </summary>
        public static csiSezioneStradale add(csiComponent component)
        {
            csiSezioneStradale newRow = new csiSezioneStradale(component);
            newRow.createDataRow();
            newRow.setDefault();
            newRow.Nome = component.getNextName(newRow.csiType());
            component.addNewObject(newRow);
            return newRow;
        }

        /// <summary>
        /// Hidden from the property grid; it is written only through setLink or direct assignment.
        /// </summary>
        [Browsable(false)]
        public String LinkPos
        {
            get => getVarS("LinkPos");
            set => setVar("LinkPos", value);
        }
        [Category(catSedeStradale)]
        [Description("Nome della sezione")]
        public String Nome
        {
            get
            {
                return getVarS("Nome");
            }
            set
            {
                setVar("Nome", value);
            }
        }

        #region sdm properties
        [Category(catSedeStradale)]
        [DisplayName("Larghezza")]
        [Description("Larghezza")]
        [SdMAttribute(uSdM.m, uSdM.m)]
        public double Larghezza
        {
            // Width is recomputed from the elements on every read and passed to setVarD under
            // "Larghezza"; the getter returns whatever that call returns. There is no setter, so
            // the value can only change by editing elements.
            get
            {
                return setVarD("Larghezza", getLarghezza());
            }
        }
        #endregion

        #region csiObject:getCommands altri comandi
        /// <summary>
        /// Restituisce i comandi della CSIbox forniti da questo oggetto
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dic = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd = null;

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = dic.Count + 1;
            cmd.title = "Elementi";
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            cmd.bCADView = true;
            cmd.icon = 390;
            dic.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 5;
            cmd.ot_type = this.csiType();
            cmd.objID = this.ID;
            cmd.title = "Disegna";
            cmd.icon = 1058;
            cmd.bDataListView = true;
            dic.Add(cmd.title, cmd);

            return dic;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // getCommands is rebuilt here so that the action number maps back to a title. Only
            // "Elementi" is handled locally, and the base class still runs for every action.
            if (component.getCommandKey(getCommands(), action).Equals("Elementi"))
            {
                // Stores this section's link in a static field of the element class, so the value
                // is shared by all element objects until the next section sets it.
                csiElementoSezioneStradale.link_sezione = getLink();
                csiActionCommand com = new csiActionCommand(component, this);
                com.cmd = 54;
                com.ot_type = 600;
                // Single quotes in the link are doubled to fit the filter string: a link a'b
                // becomes Link='a''b'. A null link makes the null-conditional yield null, which
                // concatenates as empty and gives Link=''.
                com.filter = "Link='" + getLink()?.Replace("'", "''") + "'";
                com.title = "Elementi";
                com.bDataEditView = true;
                com.bDataListView = true;
                com.icon = 390;
                // The list opens sorted by Pos, the same order calcSagoma reads elements in.
                com.order = "Pos";
                component.switchCommand(com);
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion
        #region salvataggio sagome

        /// <summary>
        /// Writes the section table (588) and the element table (600) one after the other inside a
        /// SagomeDataSet root. The dataset fetched for 588 is renamed before each WriteXml, because
        /// DataTable.WriteXml uses the dataset name as each fragment's root element. The original
        /// name is restored at the end. Nothing is written when either table is missing, yet the
        /// method returns true in every case.
        /// </summary>
        public override bool saveExternalData(string filename, string filter)
        {
            DataSet prjds = component.getDataSet(588);
            DataTable sagome = component.getDataTable(588);
            DataTable elementi = component.getDataTable(600);
            if (sagome != null && elementi != null)
            {
                String curDsName = prjds.DataSetName;
                StreamWriter sw = new StreamWriter(filename);
                sw.WriteLine("<SagomeDataSet>");
                prjds.DataSetName = "SezioneStradaleDataSet";
                sagome.WriteXml(sw);
                sw.WriteLine("");
                prjds.DataSetName = "ElementoSezioneStradaleDataSet";
                elementi.WriteXml(sw);
                sw.WriteLine("");
                sw.WriteLine("</SagomeDataSet>");
                sw.Close();
                prjds.DataSetName = curDsName;
            }
            return(true);
        }
        /// <summary>
        /// Clears both tables first, so loading replaces every section and element rather than
        /// merging. The whole file is then read into the dataset fetched for 588. DTDs are ignored
        /// and the resolver is null, so no external resources are fetched while parsing. Returns
        /// true even when a table is missing and nothing is loaded.
        /// </summary>
        public override bool loadExternalData(string filename)
        {
            DataSet prjds = component.getDataSet(588);
            DataTable sagome = component.getDataTable(588);
            DataTable elementi = component.getDataTable(600);
            if(sagome != null && elementi != null)
            {
                sagome.Clear();
                elementi.Clear();
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.DtdProcessing = DtdProcessing.Ignore;
                settings.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create(filename, settings))
                    prjds.ReadXml(reader);
            }
            return(true);
        }
        #endregion
        #region metodi di disegno

        private void updateElements()
        {
        }

        /// <summary>
        /// restituisce i punti esterni della sezione in coordinate LOCALI
        /// </summary>
        /// <param name="Qp"></param>
        /// <param name="terreno"></param>
        /// <returns></returns>
        public point2D[] calcSagoma(double Qp, point2D[] terreno)
        {
            List<point2D> sagoma = new List<point2D>();
            csiStrada strada = (csiStrada)csiObjectLink.getCsiObject(component, Link);
            if (strada == null)
                return null;
            // ricavo gli elementi
            csiObject[] objs = component.getObjectsFS(600, "Link='" + getLink()?.Replace("'", "''") + "'", "pos");
            if (objs != null && objs.Length > 0)
            {
                foreach (csiObject obj in objs)
                {
                    csiElementoSezioneStradale elem = (csiElementoSezioneStradale)obj;

                    // Y is relative to the axis elevation Qp, while X is already a local offset
                    // from the axis.
                    point2D p0 = new point2D(elem.X, Qp + elem.Y);

                    if (elem.Tipo.Equals("corsia") ||  
                        elem.Tipo.Equals("banchina") || 
                        elem.Tipo.Equals("marciapiede") )
                    {
                        if(elem.X >= 0)
                        { 
                            sagoma.Add(p0);
                            sagoma.Add(new point2D(p0.x + elem.Lunghezza, p0.y));
                        }
                        else
                        {
                            // Inserting the far end at index 0 and then p0 at index 0 leaves p0
                            // first, so the pair keeps increasing x.
                            sagoma.Insert(0, new point2D(p0.x + elem.Lunghezza, p0.y));
                            sagoma.Insert(0, p0);
                        }
                    }
                    else if (elem.Tipo.Equals("scarpata") && terreno != null)
                    {
                        point2D p1 = p0;
                        point2D pInt = null;
                        retta r = new retta();
                        double pendenza = -elem.Pendenza;
                        // The comparison height is the first ground point, or the last one when
                        // Direzione is "destra". This tells whether the slope starts above or
                        // below the ground at that end.
                        double limitY = terreno[0].y;
                        if (elem.Direzione.Equals("destra"))
                            limitY = terreno[terreno.Length - 1].y;

                        // Above the ground the slope line descends with angle -Pendenza; below it
                        // the line rises with +Pendenza. For X < 0 the angle is mirrored through
                        // 180 so that the line heads away from the axis to the left.
                        if (p1.y > limitY)
                        {
                            if (elem.X < 0)
                                pendenza = 180 + elem.Pendenza;
                            r.rettaIncl(p1.x, p1.y, pendenza);
                            point2D[] res = geometry.intersecaPoly(terreno, r);
                            // Only the first intersection returned by intersecaPoly is used;
                            // without one the slope adds no points.
                            if (res.Length > 0)
                                pInt = new point2D(res[0]);
                        }
                        else
                        {
                            pendenza = elem.Pendenza;
                            if (elem.X < 0)
                                pendenza = 180 - elem.Pendenza;
                            r.rettaIncl(p1.x, p1.y, pendenza);
                            point2D[] res = geometry.intersecaPoly(terreno, r);
                            if (res.Length > 0)
                                pInt = new point2D(res[0]);
                        }

                        if (pInt != null)
                        {
                            // Stores the computed slope segment on the element itself, so calling
                            // this method changes the element's geometry.
                            elem.setGeomLine(p1.x, p1.y, pInt.x, pInt.y);
                            if (elem.X < 0)
                            {
                                // On the left side the ground point goes first and the edge point
                                // second, keeping the outline ordered from left to right.
                                sagoma.Insert(0, pInt);
                                sagoma.Insert(1, p1);
                            }
                            else
                            {
                                sagoma.Add(p1);
                                sagoma.Add(pInt);
                            }
                        }
                    }
                }
            }
            // unifica i punti doppi adiacenti
            sagoma = new List<point2D>(point2D.removeDuplicate(sagoma.ToArray()));

            return sagoma.ToArray();
        }

        /// <summary>
        /// Restituisce la larghezza della sagoma
        /// </summary>
        /// <returns></returns>
        public double getLarghezza()
        {
            double min = 1000.0, max = -1000.0;
            csiObject[] objs = component.getObjects(600, "Link", getLink());
            if (objs != null)
                for (int i = 1; i <= objs.Length; i++)
                {
                    csiElementoSezioneStradale elem = (csiElementoSezioneStradale)objs[i - 1];

                    if (elem.Direzione == "destra")
                    {
                        if (elem.X + elem.Lunghezza < min) min = elem.X + elem.Lunghezza;
                        if (elem.X + elem.Lunghezza > max) max = elem.X + elem.Lunghezza;
                    }
                    else 
                    {
                        if (elem.X < min) min = elem.X;
                        if (elem.X > max) max = elem.X;
                    }
                }
            return (max - min);
        }

        /// <summary>
        /// restituisce i punti esterni della sezione in coordinate LOCALI
        /// </summary>
        /// <param name="Prog"></param>
        /// <param name="Qp"></param>
        /// <param name="terreno"></param>
        /// <returns></returns>
        public point2D[] drawSezione(csiDrawMode mode, double Prog, csiRifInfo rif, double Qp, point2D[] terreno, bool bSagoma)
        {
            List<point2D> sagoma = new List<point2D>();
            IEdsCADView view = mode.cadView();
            csiStrada strada = (csiStrada)csiObjectLink.getCsiObject(component, Link);
            csiObject[] objs;

            if (terreno != null)
                for (int i = 1; i <= terreno.Length; i++)
                {
                    terreno[i-1].x = terreno[i-1].x;
                }

            this.updateElements();

            // Marks the axis at elevation Qp with a small circle. Its tooltip and link come from
            // the altimetric element at progressive Prog when one exists, or otherwise from the
            // road.
            if (strada != null)
            {
                csiElementoTracciatoAltimetrico elem = csiElementoTracciatoAltimetrico.getElemento(component, strada.getLinkName(), Prog);
                if (elem != null)
                {
                    view.setTooltip(elem.getTooltip(mode));
                    view.setLink(elem.getLink());
                    view.addCircle(rif.x, rif.y + Qp * rif.sc2, 0.01);
                }
                else
                {
                    view.setTooltip(strada.getTooltip(mode));
                    view.setLink(strada.getLink());
                    view.addCircle(rif.x, rif.y + Qp * rif.sc2, 0.01);
                }
            }
            // ricavo gli elementi
            objs = component.getObjects(600, "Link", getLink());
            if (objs != null && objs.Length > 0)
            {
                foreach (csiObject obj in objs)
                {
                    csiElementoSezioneStradale elem = (csiElementoSezioneStradale)obj;
                    
                    point2D p0 = new point2D(elem.X, Qp + elem.Y);
                    point2D w0 = new point2D(rif.x + elem.X * rif.sc, rif.y + (Qp + elem.Y) * rif.sc2);
                    // Pendenza is treated as a ratio here, and Atan turns it into a radian angle
                    // for the rectangle.
                    double angle = Math.Atan(elem.Pendenza);
                    view.setTooltip(elem.getTooltip(mode));
                    view.setLink(elem.getLink());
                    // Lanes are hatched in red; shoulders, sidewalks and dividers are plain
                    // rectangles in their own colours. Each of these adds its two top-edge points
                    // to the outline.
                    if (elem.Tipo.Equals("corsia"))
                    {
                        view.setColor(csiColor.red);
                        view.addRectangle(view.getColor(), "//", w0.x, w0.y, elem.Lunghezza * rif.sc, elem.Altezza * rif.sc, angle);
                        sagoma.Add(p0);
                        sagoma.Add(new point2D(p0.x + elem.Lunghezza, p0.y));
                    }
                    else if (elem.Tipo.Equals("marciapiede") ||
                        elem.Tipo.Equals("banchina") || 
                        elem.Tipo.Equals("spartitraffico"))
                    {
                        if (elem.Tipo.Equals("banchina")) view.setColor(csiColor.green);
                        else if (elem.Tipo.Equals("marciapiede")) view.setColor(csiColor.fucsia);
                        else if (elem.Tipo.Equals("spartitraffico")) view.setColor(csiColor.foreground);
                        view.addRectangle(view.getColor(), "", w0.x, w0.y, elem.Lunghezza * rif.sc, elem.Altezza * rif.sc, angle);
                        sagoma.Add(p0);
                        sagoma.Add(new point2D(p0.x + elem.Lunghezza, p0.y));
                    }
                    else if (elem.Tipo.Equals("cunetta"))
                    {
                        // The gutter spans Li + Lc + Le. Ribaltata changes which inner vertices
                        // carry the Hi drop, mirroring the profile. The shape is closed by
                        // polylineEnd(true).
                        double width = elem.Li + elem.Lc + elem.Le;
                        view.setColor(csiColor.yellow);
                        view.polylineStart(view.getColor(), "//", 6);
                        view.polylineAdd(w0.x, w0.y);
                        view.polylineAdd(w0.x + width, w0.y);
                        view.polylineAdd(w0.x + width, w0.y + elem.He);
                        if (!elem.Ribaltata)
                        {
                            view.polylineAdd(w0.x + width - elem.Le, w0.y + elem.He);
                            view.polylineAdd(w0.x + width - elem.Le - elem.Lc, w0.y + elem.He - elem.Hi);
                        }
                        else
                        {
                            view.polylineAdd(w0.x + width - elem.Le, w0.y + elem.He - elem.Hi);
                            view.polylineAdd(w0.x + width - elem.Le - elem.Lc, w0.y + elem.Profondità + elem.Hi);
                        }
                        view.polylineAdd(w0.x, w0.y + elem.Profondità + elem.Hi);
                        view.polylineEnd(true);
                        sagoma.Add(p0);
                        sagoma.Add(new point2D(p0.x + width, p0.y));
                    }
                    else if (elem.Tipo.Equals("cordolo"))
                    {
                        // The curb is a closed five-point shape whose height is Profondità + He +
                        // Hi. Ribaltata moves the Hi step from the inner side to the outer side.
                        double width = elem.Li + elem.Le;
                        double height = elem.Profondità + elem.He + elem.Hi;
                        view.setColor(csiColor.yellow);
                        view.polylineStart(view.getColor(), "\\", 5);
                        view.polylineAdd(w0.x, w0.y);
                        view.polylineAdd(w0.x + width, w0.y);
                        if (!elem.Ribaltata)
                        {
                            view.polylineAdd(w0.x + width, w0.y + height);
                            view.polylineAdd(w0.x + width - elem.Le, w0.y + height);
                            view.polylineAdd(w0.x, w0.y + height - elem.Hi);
                        }
                        else
                        {
                            view.polylineAdd(w0.x + width, w0.y + height - elem.Hi);
                            view.polylineAdd(w0.x + width - elem.Le, w0.y + height);
                            view.polylineAdd(w0.x, w0.y + height);
                        }
                        view.polylineEnd(true);
                        sagoma.Add(p0);
                        sagoma.Add(new point2D(p0.x + width, p0.y));
                    }
                    else if (elem.Tipo.Equals("muro"))
                    {
                    }
                    else if (elem.Tipo.Equals("canaletta"))
                    {
                        double width = elem.Li + elem.Lc + elem.Le;
                        double height = elem.Profondità;

                        view.setColor(csiColor.yellow);
                        // The channel outline is built point by point, mostly with relative moves
                        // from w0 and one absolute point; its outline contribution is the Li + Lc
                        // + Le span.
                        Polygon pl = new Polygon();
                        pl.add(w0.x, w0.y);
                        pl.addRel(elem.Lc, 0);
                        pl.addRel(elem.Le, elem.He);
                        pl.addRel(-height, 0);

                        pl.addRel(2, -height, elem.Profondità);

                        pl.addRel(-(elem.Lc - 2 * height), 0);

                        pl.add(w0.x - elem.Lc + height, w0.y + elem.Hi);
                        pl.addRel(-height, 0);

                        view.polyline(view.getColor(), "\\", pl);
                        sagoma.Add(p0);
                        sagoma.Add(new point2D(p0.x + width, p0.y));
                    }
                    else if(elem.Tipo.Equals("scarpata") && terreno != null)
                    {
                        point2D p1 = new point2D(elem.X, Qp + elem.Y);
                        point2D pInt = null;
                        retta r = new retta();
                        double pendenza = -elem.Pendenza;
                        double limitY = terreno[0].y;
                        // Unlike calcSagoma, the ground end used for comparison is chosen by the
                        // sign of X, not by Direzione.
                        if (elem.X >= 0)
                            limitY = terreno[terreno.Length - 1].y;

                        if (p1.y > limitY)
                        {
                            if (elem.X < 0)
                                pendenza = 180 + elem.Pendenza;
                            r.rettaIncl(p1.x, p1.y, pendenza);
                            point2D[] res = geometry.intersecaPoly(terreno, r);
                            if (res.Length > 0)
                                pInt = new point2D(res[0]);
                        }
                        else
                        {
                            pendenza = elem.Pendenza;
                            if (elem.X < 0)
                                pendenza = 180 - elem.Pendenza;
                            r.rettaIncl(p1.x, p1.y, pendenza);
                            point2D[] res = geometry.intersecaPoly(terreno, r);
                            if (res.Length > 0)
                                pInt = new point2D(res[0]);
                        }

                        if (pInt != null)
                        {
                            // The slope is drawn as one scaled segment. For X < 0 the ground point
                            // is added before the edge point, although the later sort reorders
                            // them anyway.
                            view.addLine(rif.x + p1.x * rif.sc, rif.y + p1.y * rif.sc2, rif.x + pInt.x * rif.sc, rif.y + pInt.y * rif.sc2);
                            if (elem.X < 0)
                            {
                                sagoma.Add(pInt);
                                sagoma.Add(p1);
                            }
                            else
                            {
                                sagoma.Add(p1);
                                sagoma.Add(pInt);
                            }
                        }
                    }
                    // The colour is reset after each element so that the next element starts from
                    // the foreground colour.
                    view.setColor(csiColor.foreground);
                }
            }
            sagoma.Sort(point2D.xcompare);
            if(bSagoma)
            {
                point2D[] sg = calcSagoma(Qp, terreno);
                if (sg != null && sg.Length > 0)
                {
                    view.setColor(csiColor.blue);
                    // Consecutive outline points are joined; an outline with a single point draws
                    // nothing.
                    for (int i = 2; i <= sg.Length; i++)
                        view.addLine(rif.x + sg[i - 2].x * rif.sc, rif.y + sg[i - 2].y * rif.sc2, rif.x + sg[i - 1].x * rif.sc, rif.y + sg[i - 1].y * rif.sc2);
                    view.setColor(csiColor.foreground);
                }
            }
            return point2D.removeDuplicate(sagoma.ToArray());
        }
        /// <summary>
        /// Adds this object's layer and switches to it while drawing, then restores the previous
        /// layer. Drawing only happens when drawmode is 0. In that case the section is drawn
        /// through drawSezione at the origin with null ground, so slope elements are skipped and no
        /// calcSagoma overlay is drawn.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            IEdsCADView view = mode.cadView();
            IEdsDrawObject drview = component.getDrawObject(mode.view);
            mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string oldLayer = mode.view.changeLayer(getLayerName(mode));
            if(mode.drawmode == 0)
            {
                point2D[] terreno = new point2D[2];
                terreno[0] = new point2D(-3000, 0);
                terreno[1] = new point2D(3000, 0);
                this.drawSezione(mode, 0, new csiRifInfo(0, 0, 0.0, 1.0, 0.0), 0.0, null, false);
            }
            mode.view.changeLayer(oldLayer);
        }
        #endregion
    }
}
