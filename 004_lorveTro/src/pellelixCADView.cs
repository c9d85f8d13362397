/*
 * Gives the drawing view its layer, theme, colour-map, ground-surface, regeneration and dimension
 * services, all working on the VectorDraw document reached through CsiDraw.ActiveDocument. Figures
 * are linked to model objects through labels of the form "type.index", and the theme and colour
 * filters select figures by label prefix. The filters run through FilterSelect callbacks that read
 * the fields labelFilter, elementFilter and fcFilter, so those fields must be set before each
 * selection. surfaceId ties addGroundSurface, removeSurface and getZSurface to the same surface
 * entity. regen needs ot_type and objID set; it loads or creates the backing file, creates layers,
 * erases generated entities, redraws the model and applies the saved theme, in that order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using VectorDraw.Geometry;
using VectorDraw.Professional;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.Constants;
using selbeZa;
using melnoMex;
using melnoMexGlobal;
using galsaRix;
using VectorDraw.Generics;
using VectorDraw.Render;
using VectorDraw.Professional.Dialogs;
using VectorDraw.Professional.vdEvents;

namespace lorveTro
{
    public partial class edsCADView : IEdsCADView
    {
        //Funzioni di interresse generale
        public bool isOnLayer(string Name)
        {
            // FindName gives null when no layer has the name, so a missing layer is reported as
            // off instead of failing.
            VectorDraw.Professional.vdPrimaries.vdLayer lay = CsiDraw.ActiveDocument.Layers.FindName(Name);
            if (lay == null) return false;
            return lay.On;
        }

        /// <summary>
        /// Returns the name of the layer that was active before, so the caller can switch back
        /// later; the empty string means nothing changed.
        /// </summary>
        public string changeLayer(string Name)
        {
            VectorDraw.Professional.vdPrimaries.vdLayer lay = CsiDraw.ActiveDocument.Layers.FindName(Name);
            if (!object.Equals(lay, null))
            {
                // A frozen layer is never made active; the empty string is returned just as for a
                // missing layer.
                if (!lay.Frozen)
                {
                    VectorDraw.Professional.vdPrimaries.vdLayer loldlayer = CsiDraw.ActiveDocument.ActiveLayer;
                    CsiDraw.ActiveDocument.ActiveLayer = lay;
                    // For example, with "0" active, changeLayer("X") makes X active and returns
                    // "0".
                    return loldlayer.Name;
                }
            }
            return "";
        }

        public bool existsLayer(string Name)
        {
            VectorDraw.Professional.vdPrimaries.vdLayer lay = CsiDraw.ActiveDocument.Layers.FindName(Name);
            if (lay == null) return false;
            return true;
        }


        public void setLayers()
        {
            // After the library's layer dialog is shown, the redraw makes any changes to layer
            // visibility or colour appear.
            VectorDraw.Professional.Dialogs.LayersDialog.Show(CsiDraw.ActiveDocument);
            redraw();
        }
        
        public string [] getLayers(string filename)
        {
            return null;
        }

        public string[] getLayers()
        {
            // Names come out in the collection's enumeration order; a document with no layers
            // gives an empty array.
            VectorDraw.Professional.vdPrimaries.vdLayers layers = CsiDraw.ActiveDocument.Layers;
            List<string> listlayers = new List<string>();
            foreach (VectorDraw.Professional.vdPrimaries.vdLayer layer in layers)
            {
                listlayers.Add(layer.Name);
            }
            return listlayers.ToArray();
        }
        /// <summary>
        /// Elimina le entità dei layers generati automaticamente: quelli che iniziano con il prefisso del componente. Questi vengono ricreati rigenerando il disegno
        /// </summary>
        public void eraseAutomatedlayers()
        {
            VectorDraw.Professional.vdPrimaries.vdLayer layer;
            // The selection is attached to the active document with SetUnRegisterDocument so
            // FilterSelect can search its entities; it is only used as a scratch query.
            vdSelection selection = new vdSelection("generated");
            selection.SetUnRegisterDocument(CsiDraw.ActiveDocument);
            vdFilterObject filter = new vdFilterObject();

            // The 1-based counter with index i - 1 visits every layer; any layer whose name starts
            // with the component's prefix is added to the filter.
            for (int i = 1; i <= CsiDraw.ActiveDocument.Layers.Count; i++)
            {
                layer = CsiDraw.ActiveDocument.Layers[i - 1];
                if (layer.Name.StartsWith(component.getPrefixLayer()))
                {
                    filter.Layers.AddItem(layer.Name);
                }
            }
            selection.FilterSelect(filter);

            // Only the entities on the matched layers are removed from the active layout; the
            // layers stay in the document. Unlike eraseLayers, nothing is redrawn here; regen
            // redraws through regenModel afterwards.
            foreach (object o in selection)
            {
                CsiDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(o);
            }
        }

        /// <summary>
        /// Elimina le entità dei layers specificati
        /// </summary>
        public void eraseLayers(string[] names)
        {
            vdSelection selection = new vdSelection("filter");
            selection.SetUnRegisterDocument(CsiDraw.ActiveDocument);
            vdFilterObject filter = new vdFilterObject();

            // names must not be null; every name is added to the filter, and a name with no
            // matching layer simply selects nothing more.
            for (int i = 0; i < names.Length; i++)
            {
                filter.Layers.AddItem(names[i]);
            }
            selection.FilterSelect(filter);

            foreach (object o in selection)
            {
                CsiDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(o);
            }

            // The redraw makes the removals visible at once.
            CsiDraw.ActiveDocument.Redraw(true);
        }


        public void createStandardLayers(bool bRecreate)
        {
            // Nothing is done until an object to draw has been set.
            if (csiObjDraw == null) return;

            selbeZa.csiDrawMode mode = getCsiDrawMode();
            // Layers are created only when the draw mode shows children. If the object type has an
            // access list, one layer is made for each allowed child type. Without an access list,
            // one layer is made for the drawn object itself.
            if (mode.bShowChildreen)
            {
                List<csiObjectAccess> accessList = component.getAccessObject(csiObjDraw.csiType());
                if (!object.Equals(accessList, null))
                {
                    for (int i = 1; i <= accessList.Count; i++)
                    {
                        csiObjectAccess access = accessList[i - 1];
                        // The two tests together: in draw mode 0 a child needs bDrawShow, in mode
                        // 1 it needs bDraw3DShow, and in any other mode every child passes. For
                        // example, mode 1 with bDrawShow false still passes the first test because
                        // 1 != 0, and then depends on bDraw3DShow.
                        if (access.bDrawShow || mode.drawmode != 0)
                        {
                            if (access.bDraw3DShow || mode.drawmode != 1)
                            {
                                // A single instance of the child type (index 0) is fetched only to
                                // ask which layer name that type uses in this mode.
                                csiObject child = component.getObject(access.ot_type, 0);
                                if (child != null)
                                {
                                    string layername = child.getLayerName(mode);
                                    // An empty layer name means the type draws on no layer of its
                                    // own, so no layer is added.
                                    if (!layername.Equals(""))
                                    {
                                        // bRecreate makes addLayer run even for a layer that
                                        // already exists; otherwise only missing layers are added.
                                        if (bRecreate || (!existsLayer(layername)))
                                            addLayer(layername, csiColor.foreground, 0, true);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // With no access list, the drawn object's own layer is used, under the same
                    // empty-name and bRecreate rules as the children.
                    string layername = csiObjDraw.getLayerName(mode);
                    if (!layername.Equals(""))
                    {
                        if (bRecreate ||(!existsLayer(layername)))
                            addLayer(layername, csiColor.foreground, 0,true);
                    }
                }

            }
        }


        public void onTags()
        {
            // The tag form opens only when something is selected; makeSelectionObjects must run
            // first so that getSelectionObjects("c$") returns the current selection.
            if (!isSelections()) return;
            makeSelectionObjects();
            frmTags _frmTags = new frmTags()
            {
                objs = component.getSelectionObjects("c$")
            };
            // ShowDialog is modal, so this call returns only after the tag form is closed.
            _frmTags.ShowDialog();
            return;
        }

        public void toogleCommandLine()
        {
            // The cast with as gives null if form is some other type.
            frmCAD _frmCad = form as frmCAD;
            _frmCad.toogleCommandLine();
        }

        public void ToogleMDI()
        {
            // Toggles the view between an MDI child of the task manager's main form and a
            // free-standing window.
            if (form.MdiParent == null)
                form.MdiParent = csiTaskManager.mainForm as Form;
            else
                form.MdiParent = null;

        }

        public void setOSNAP()
        {
            VectorDraw.Professional.Dialogs.OSnapDialog.Show(CsiDraw.ActiveDocument, CsiDraw);
            // OSnapMode is read through the type, so it is static: copying the snap mode back
            // after the dialog makes every csiObject use the settings the user just chose.
            csiObject.OSnapMode = getOSSnapMode();
        }

        public void setTextStyles()
        {
            VectorDraw.Professional.Dialogs.frmTextStyle.Show(CsiDraw.ActiveDocument);
        }

        public void setPointStyles()
        {
            VectorDraw.Professional.Dialogs.frmPointStyleDialog.Show(CsiDraw.ActiveDocument);
        }

        public void setDimStyles()
        {
            VectorDraw.Professional.Dialogs.frmDimStyle.Show(CsiDraw.ActiveDocument);
        }

        public void setMLineStyles()
        {
            VectorDraw.Professional.Dialogs.frmMultilineStyles.Show(CsiDraw.ActiveDocument);
        }


        public void changeTipologie()
        {
            frmCAD _frmCad = form as frmCAD;
            _frmCad.changeTipologie();
        }

        public void onTema()
        {
            // The static cadview is set before the editor opens, so the theme elements edited
            // there can reach this view.
            csiElementoTema.cadview = this;
            // Opens the list editor on data type 261, the same type that loadAndActivateTheme
            // clears and loads and that activateTheme reads.
            csiActionCommand.ShowListEditor(component, this, 261, "Tema", false);
        }

        /// <summary>
        /// restituisce il nome del tema corrente
        /// </summary>
        public string getCurrentTheme()
        {
            // Example: models path "models\", objectName "A" and viewmodeName "B" give
            // "models\themes\A.B.tema". No separator is added after the models path, so that path
            // is expected to end with one.
            return component.getModelsPath() + "themes\\" + csiObjDraw.objectName() + "." + viewmodeName + ".tema";
        }

        /// <summary>
        /// Carica il tema
        /// </summary>
        public void loadAndActivateTheme()
        {
            string file = getCurrentTheme();
            // If there is no theme file, the data already held for type 261 is left as it is and
            // nothing is applied.
            if (File.Exists(file))
            {
                // The old elements are cleared before loading so that a new theme does not stack
                // on the previous one; the theme is applied only if the load succeeds.
                component.clearData(261);
                if (component.LoadExternalData(261, file))
                    activateTheme(true);
            }
        }

        public void activateTheme(bool active)
        {
            // min and max live across all elements and are recomputed only for an active "Mappa
            // colore" element, so other elements never depend on them.
            double min = 0;
            double max = 0;

            csiObject[] objects = component.getObjects(261);
            // With no theme elements, nothing is changed and nothing is redrawn.
            if (objects == null || objects.Length == 0) return;

            vdSelection selection = new vdSelection("theme");
            selection.SetUnRegisterDocument(CsiDraw.ActiveDocument);
            vdFilterObject filter = new vdFilterObject();
            filter.FilterProperty += new vdFilterObject.FilterPropertyEventHandler(_themefilter_FilterProperty);

            foreach (csiObject csiObj in objects)
            {
                csiElementoTema elementotema = csiObj as csiElementoTema;
                int ot_type = elementotema.getTypeElemento();
                // _themefilter_FilterProperty reads these two fields while FilterSelect runs, so
                // they must be set for the current element before the selection below.
                labelFilter = ot_type.ToString();
                elementFilter = elementotema.Filtro;

                //Precalcolo nel caso in cui si sia di mappa colore
                if (elementotema.Operazione.Equals("Mappa colore") && active)
                {
                    // For the "ID" property the colour range runs from 1 to the number of objects
                    // of that type, and each object is coloured by its index.
                    if (elementotema.Proprieta.Equals("ID"))
                    {
                        min = 1;
                        max = component.getDataCount(ot_type);
                    }
                    else
                    {
                        // Entries 3 and 4 of the statistics array are used as the range; if the
                        // array is null or shorter than five entries, min and max keep their
                        // earlier values, which are 0 at first.
                        double[] ddata = component.getStatisticData2(ot_type, elementotema.Proprieta);
                        if (ddata != null && ddata.Length >= 5)
                        {
                            min = ddata[3];
                            max = ddata[4];
                        }
                    }
                }

                //Applicazione del tema
                if (labelFilter.Equals("0")) continue; //no prototypes
                // Elements of type 0 were skipped just above; for the others, the selection is
                // filled from the current label prefix and optional condition.
                selection.FilterSelect(filter);
                foreach (object o in selection)
                {
                    vdFigure fig = o as vdFigure;
                    // The operation is chosen by exact string: "Nascondi" hides figures, or shows
                    // them again when active is false; "Cambia colore" sets one fixed colour;
                    // "Mappa colore" gives a colour for each object.
                    if (elementotema.Operazione.Equals("Nascondi") && active)
                    {
                        fig.visibility = vdFigure.VisibilityEnum.Invisible;
                    }
                    else if (elementotema.Operazione.Equals("Nascondi") && (!active))
                    {
                        fig.visibility = vdFigure.VisibilityEnum.Visible;
                    }
                    else if (elementotema.Operazione.Equals("Cambia colore") && active)
                    {
                        fig.PenColor = CsiColor2VdColor(elementotema.Colore);
                        fig.Update();
                    }
                    else if (elementotema.Operazione.Equals("Mappa colore") && active)
                    {
                        // The figure's label is resolved to its model object; figures whose label
                        // resolves to nothing keep their colour.
                        csiObject obj = csiObjectLink.getCsiObject(component, fig.Label);
                        if (obj != null)
                        {
                            csiColor color = null;
                            if (elementotema.Proprieta.Equals("ID"))
                            {
                                // Convert.ToInt32 rounds the doubles; in this branch min and max
                                // come from 1 and a count, so they are whole numbers already.
                                color = getEpaMappaColoreID(Convert.ToInt32(min), Convert.ToInt32(max), obj.index);
                            }
                            else
                            {
                                // For any other property, the object's numeric value is placed
                                // within the min to max range to pick its colour.
                                double val = obj.getVarD(elementotema.Proprieta);
                                color = getEpaMappaColoreValue(min, max, val);
                            }
                            if (color != null)
                            {
                                fig.PenColor = CsiColor2VdColor(color);
                                fig.Update();
                            }
                        }
                    }
                    else if (elementotema.Operazione.Equals("Cambia colore") || elementotema.Operazione.Equals("Mappa colore"))
                    {
                        // When a theme is switched off, both colour operations put back the plan
                        // line colour (ColoreLineaPianta) from the product's style. Figures that
                        // are not products or have no style keep their current colour. Exceptions
                        // are swallowed so that one figure cannot stop the rest.
                        if (!active)
                        {
                            try
                            {
                                csiProduct prod = csiObjectLink.getCsiObject(component, fig.Label) as csiProduct;
                                if (prod != null)
                                {
                                    csiStile stile = component.getStile(prod.Stile);
                                    if (stile != null)
                                    {
                                        fig.PenColor = CsiColor2VdColor(stile.ColoreLineaPianta);
                                        fig.Update();
                                    }
                                }
                            }
                            catch { }
                        }
                    }
                }

            }

            // A single redraw runs after all elements have been applied.
            CsiDraw.ActiveDocument.Redraw(true);
            return;
        }

        public void startFilterColor()
        {
            // The form receives the component and this view, and Show is modeless, so this method
            // returns at once.
            frmFilterColor _frmFilterColor = new frmFilterColor()
            {
                component = component,
                cadview = this
            };
            _frmFilterColor.Show();
            return;
        }

        public void applyFilterColor(object oform)
        {
            frmFilterColor _frmFilterColor = oform as frmFilterColor;
            // Nothing is coloured until the form has a child object and a parameter.
            if (_frmFilterColor.csiChildObj == null) return;
            if (_frmFilterColor.parameter.Equals("")) return;
            // The trailing dot limits the prefix to a whole type number: type 12 gives "12.",
            // which matches "12.5" but not "120.5".
            fcFilter = _frmFilterColor.csiChildObj.csiType().ToString()+".";
            vdSelection selection = new vdSelection("filterColor");
            selection.SetUnRegisterDocument(CsiDraw.ActiveDocument);

            vdFilterObject filter = new vdFilterObject();
            // _filterColor_FilterProperty reads fcFilter, so it must be set before FilterSelect.
            filter.FilterProperty += new vdFilterObject.FilterPropertyEventHandler(_filterColor_FilterProperty);

            selection.FilterSelect(filter);
            foreach (object o in selection)
            {
                vdFigure fig = o as vdFigure;
                csiObject obj = csiObjectLink.getCsiObject(component, fig.Label);
                if (obj!=null)
                {
                    csiColor color = null;
                    int ot_type = _frmFilterColor.csiChildObj.csiType();
                    string field = _frmFilterColor.parameter;
                    double min = 0;
                    double max = 0;
                    // Same range rules as in activateTheme: "ID" maps the index over 1 to the
                    // object count, and any other field maps its value over statistics entries 3
                    // and 4.
                    if(field.Equals("ID"))
                    {
                        min=1;
                        max = component.getDataCount(ot_type);
                        color = getEpaMappaColoreID (Convert.ToInt32(min), Convert.ToInt32(max), obj.index);
                    }
                    else
                    {
                        double[] ddata = component.getStatisticData2(ot_type, _frmFilterColor.parameter);
                        if (ddata != null && ddata.Length >= 5)
                        {
                            min = ddata[3];
                            max = ddata[4];
                        }
                        double val = obj.getVarD(field);
                        color = getEpaMappaColoreValue (min, max, val);
                    }
                    if (color != null)
                    {
                        VectorDraw.Professional.vdObjects.vdColor vcolor = CsiColor2VdColor(color);
                        fig.PenColor = vcolor;
                        // A polyline with hatch properties also gets its fill colour changed, so
                        // filled areas follow the same colour map.
                        if (fig is VectorDraw.Professional.vdFigures.vdPolyline)
                        {
                            if ((fig as VectorDraw.Professional.vdFigures.vdPolyline).HatchProperties != null)
                            {
                                (fig as VectorDraw.Professional.vdFigures.vdPolyline).HatchProperties.FillColor = vcolor;
                            }
                        }
                        else if (fig is VectorDraw.Professional.vdFigures.vdPolyface)
                        {
                                VectorDraw.Professional.vdFigures.vdPolyface polyface = fig as VectorDraw.Professional.vdFigures.vdPolyface;
                                // Each face takes five entries in FaceList, and the fifth holds
                                // the face colour; the loop writes positions 4, 9, 14 and so on
                                // with the map's colour index.
                                for (int i=5; i<=polyface.FaceList.Count; i+=5 )
                                {
                                polyface.FaceList[i-1] = color.ColorIndex ;
                                }
                        }
                        // Update rebuilds the figure so the new pen, fill and face colours are
                        // used when it is drawn again.
                        fig.Update();
                    }
                }
            }

            redraw();
            return;
        }

        /// <summary>
        /// impostazioni del filtro colore
        /// </summary>
        void _filterColor_FilterProperty(vdFilterObject sender, vdFigure fig, ref bool AddTo)
        {
            // A figure is kept when its label starts with fcFilter. If elementFilter is not empty,
            // it must also pass that condition, evaluated on the figure's product.
            AddTo = fig.Label.StartsWith(fcFilter);
            if(AddTo && !elementFilter.Equals(""))
            {
                csiProduct prod = (csiProduct)csiObjectLink.getCsiObject(component, fig.Label);
                if (prod != null)
                {
                    // The text is expanded with the parser built on the product, and the object is
                    // set again before parse_condition evaluates the expanded expression;
                    // parse_condition decides whether the figure is added.
                    csiParser _csiParser = new csiParser(prod);
                    string ee = _csiParser.parse_text(elementFilter);
                    _csiParser.setObject(prod);
                    AddTo = _csiParser.parse_condition(ee);
                }
            }

        }

        /// <summary>
        /// Impostazioni del filtro del tema
        /// </summary>
        void _themefilter_FilterProperty(vdFilterObject sender, vdFigure fig, ref bool AddTo)
        {
            // Same rule as the colour filter, but with the theme element's type prefix in
            // labelFilter.
            AddTo = fig.Label.StartsWith(labelFilter);

            if (AddTo && !elementFilter.Equals(""))
            {
                csiProduct prod = (csiProduct)csiObjectLink.getCsiObject(component, fig.Label);
                if (prod != null)
                {
                    csiParser _csiParser = new csiParser(prod);
                    string ee = _csiParser.parse_text(elementFilter);
                    _csiParser.setObject(prod);
                    AddTo=_csiParser.parse_condition(ee);
                }
            }

        }


        /// <summary>
        /// Aggiunge la superfice
        /// </summary>
        public int addGroundSurface(double[,] points, int npoints, bool bFillGradient, bool bCdL, double passoCdL, double[,] nopoints, int nonpoints)
        {
            // Builds a terrain surface from the first npoints rows of points (x, y, z), converted
            // with convX, convY and convZ. If nonpoints > 0, the polygon in nopoints is cut out as
            // a hole. The surface is inserted into the active layout, its id is kept in surfaceId
            // and also returned.
            VectorDraw.Professional.vdFigures.vdGroundSurface surface;
            surface = new VectorDraw.Professional.vdFigures.vdGroundSurface();
            surface.SetUnRegisterDocument(this.CsiDraw.ActiveDocument);
            surface.setDocumentDefaults();
            gPoints _gPoints = new gPoints();
            // points needs at least npoints rows with three columns, and nopoints likewise for
            // nonpoints; only those rows are read.
            for (int i = 1; i <= npoints; i++)
            {
                double lx = points[i - 1, 0];
                double ly = points[i - 1, 1];
                double lz = points[i - 1, 2];
                gPoint _gPoint = new gPoint(convX(lx, ly), convY(lx, ly), convZ(lx, ly, lz));
                _gPoints.Add(_gPoint);
            }
            if (nonpoints > 0)
            {
                gPoints _gPoints1 = new gPoints();
                for (int i = 1; i <= nonpoints; i++)
                {
                    double lx = nopoints[i - 1, 0];
                    double ly = nopoints[i - 1, 1];
                    double lz = nopoints[i - 1, 2];
                    gPoint _gPoint = new gPoint(convX(lx, ly), convY(lx, ly), convZ(lx, ly, lz));
                    _gPoints1.Add(_gPoint);

                }
                vdArray<gPoints> list = new vdArray<gPoints>(_gPoints1);
                //Calcolo del triangolo per il poligono che sarà usato come "buco"
                ushort triangulateMode = 8;
                // The outer points are triangulated first to find the points where the hole
                // outline cuts the mesh; those points are added, everything is triangulated again,
                // and the triangles inside the hole are removed.
                gTriangles tri = Delaunay.Triangulate(_gPoints, triangulateMode);
                gPoints slicePoints = tri.GetSliceRegionPoints(list, triangulateMode);
                tri = Delaunay.Triangulate(_gPoints + slicePoints, triangulateMode);
                tri.RemoveInsideTriangles(_gPoints1);

                surface.Points = _gPoints;
                // The surface uses these hand-built triangles instead of its own triangulation,
                // which keeps the hole empty.
                surface.SelectUserTriangles(tri);
            }
            else
            {
                surface.Points = _gPoints;
            }
            surface.DispMode = VectorDraw.Professional.vdFigures.vdGroundSurface.DisplayMode.Both;
            surface.MeshSize = 0.3;
            surface.PenColor.ColorIndex = 250;
            surface.Update();

            if (bFillGradient == true)
            {
                surface.GradientFill = true;
                surface.GradientMinimunColor = CsiColor2VdColor(csiColor.acqua);
                surface.GradientMaximunColor = CsiColor2VdColor(csiColor.blue);
            }

            if ((bCdL == true) && (passoCdL > 0.0d))
            {
                // Contour levels start one unit above the lowest level and step by passoCdL while
                // below the highest. Example: levels 100 to 110 with step 2 give 101, 103, 105,
                // 107, 109. The passoCdL > 0 test keeps the loop from running forever.
                double maxlivello = surface.MaxLevel();
                double minlivello = surface.MinLevel() + 1;
                for (double d = minlivello; d < maxlivello; d += passoCdL)
                {
                    surface.ContourLevels.Add(d);
                }
                // The second Update computes Contours from the levels just added.
                surface.Update();
                if (surface.Contours != null)
                {
                    // k counts contour groups, so each group's curves get colour index 0, 1, 2 and
                    // so on.
                    short k = 0;
                    foreach (object li in surface.Contours)
                    {
                        foreach (vdCurve curve in (vdCurves)li)
                        {
                            curve.SetUnRegisterDocument(this.CsiDraw.ActiveDocument);
                            curve.setDocumentDefaults();
                            curve.PenColor.ColorIndex = k;
                            curve.PenWidth = 0.3;
                            // Clones of the curves are added to the layout, so the contour lines
                            // are separate entities.
                            this.CsiDraw.ActiveDocument.ActiveLayOut.Entities.AddItem((vdPrimary)curve.Clone(this.CsiDraw.ActiveDocument));
                        }
                        k += 1;
                    }
                }
            }

            // The surface is inserted at the start of the entity list, ahead of the entities
            // already there.
            this.CsiDraw.ActiveDocument.ActiveLayOut.Entities.InsertAt(0, surface);
            this.CsiDraw.ActiveDocument.Redraw(true);

            // Only one id is kept, so a later call overwrites it and removeSurface can then reach
            // only the newest surface.
            surfaceId = surface.Id;
            return surface.Id;
        }

        /// <summary>
        /// Rimozione della superfice
        /// </summary>
        public void removeSurface()
        {
            // Zero means no surface is recorded; the id is cleared whether or not the entity was
            // still found.
            if (surfaceId != 0)
            {
                VectorDraw.Professional.vdPrimaries.vdFigure fig = CsiDraw.ActiveDocument.ActiveLayOut.Entities.FindFromId(surfaceId);
                if (fig != null)
                {
                    CsiDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(fig);
                }
                surfaceId = 0;
            }
        }


        /// <summary>
        /// Restituzione della z di un punto sulla superficie in presenza della X che della Y
        /// </summary>
        /// <returns>z</returns>
        public double getZSurface( double x, double y)
        {
            // NaN means there is no surface, no document, or the point lies outside the surface.
            if (surfaceId == 0) return double.NaN;
            if (CsiDraw.ActiveDocument == null) return double.NaN;
            gPoint p = new gPoint(x, y);
            vdGroundSurface surface = (vdGroundSurface)CsiDraw.ActiveDocument.ActiveLayOut.Entities.FindFromId(surfaceId);
            if (surface != null)
            {
                // When the point lies within the triangles, IsInsideInterpolation fills in p.z by
                // interpolation, and that z is returned.
                if (surface.Triangles.IsInsideInterpolation(p))
                    return p.z;
            }
            return double.NaN;
        }


        /// <summary>
        /// Aggiunge una superfice creandone i punti di contorno a partire dai punti di un layer
        /// </summary>
        public bool addGroundSurface(string Name, string layerName)
        {
            int idRet = 0;
            // edsSurface.surfaces maps a name to a surface id in edsSurface.dc.Document, while the
            // 3D faces are selected from CsiDraw.ActiveDocument. A new name creates and registers
            // a surface; a known name has its points replaced. The method returns true in every
            // case.
            if (!edsSurface.surfaces.TryGetValue(Name, out idRet))
            {
                // no surface found
                vdGroundSurface surface = new vdGroundSurface(edsSurface.dc.Document);
                surface.setDocumentDefaults();
                surface.Points = new gPoints();
                vdSelection selection = new vdSelection("dtmset");
                selection.SetUnRegisterDocument(CsiDraw.ActiveDocument);
                vdFilterObject filter = new vdFilterObject();
                filter.Layers.AddItem(layerName);
                selection.FilterSelect(filter);

                foreach (object o in selection)
                {
                    // Only entities whose runtime type name equals type3DFace give points.
                    if (o.GetType().Name.Equals(type3DFace))
                    {
                        vd3DFace d3d = o as vd3DFace;
                        for (int ip = 1; ip <= d3d.VertexList.Count; ip += 1)
                        {
                            // A vertex is skipped when it equals the one before it. ip <= 1
                            // short-circuits, so index ip - 2 is never read for the first vertex.
                            // A triangle stored as A, B, C, C adds A, B and C.
                            if ( (ip<=1) || (d3d.VertexList[ip-1].x != d3d.VertexList[ip-2].x) 
                                || (d3d.VertexList[ip - 1].y != d3d.VertexList[ip - 2].y) 
                                || (d3d.VertexList[ip - 1].z != d3d.VertexList[ip - 2].z))
                            surface.Points.Add(new gPoint(d3d.VertexList[ip - 1].x, d3d.VertexList[ip - 1].y, d3d.VertexList[ip - 1].z));
                        }

                    }

                }
                surface.Update();
                edsSurface.dc.Document.ActiveLayOut.Entities.Add(surface);

                // The name is registered after Add, once the surface has its id.
                edsSurface.surfaces.Add(Name, surface.Id);
            }
            else
            {
                // surface found
                vdGroundSurface surface = (vdGroundSurface)edsSurface.dc.Document.ActiveLayOut.Entities.FindFromId(idRet);
                if (surface != null)
                {
                    // The existing surface keeps its entity and id; only its point list is emptied
                    // and refilled from the layer's faces.
                    surface.Points.RemoveAll();
                    vdSelection selection = new vdSelection("dtmset");
                    selection.SetUnRegisterDocument(this.CsiDraw.ActiveDocument);
                    vdFilterObject filter = new vdFilterObject();
                    filter.Layers.AddItem(layerName);
                    selection.FilterSelect(filter);

                    foreach (object o in selection)
                    {
                        if (o.GetType().Name.Equals(type3DFace))
                        {
                            vd3DFace d3d = o as vd3DFace;
                            for (int ip = 1; ip <= d3d.VertexList.Count; ip += 1)
                            {
                                if ((ip <= 1) || (d3d.VertexList[ip - 1].x != d3d.VertexList[ip - 2].x)
                                    || (d3d.VertexList[ip - 1].y != d3d.VertexList[ip - 2].y)
                                    || (d3d.VertexList[ip - 1].z != d3d.VertexList[ip - 2].z))
                                    surface.Points.Add(new gPoint(d3d.VertexList[ip - 1].x, d3d.VertexList[ip - 1].y, d3d.VertexList[ip - 1].z));
                            }
                        }
                    }
                }
            }
            return true;
        }



        /// <summary>
        /// Restituisce i punti posizionati su un layer
        /// </summary>
        public List<point3D> getPointsOnLayer(string layerName, bool bAvgMode)
        {
            List<point3D> points = new List<point3D>();
            vdSelection selection = new vdSelection("dtmset");
            selection.SetUnRegisterDocument(CsiDraw.ActiveDocument);
            vdFilterObject filter = new vdFilterObject();
            filter.Layers.AddItem(layerName);
            selection.FilterSelect(filter);

            foreach (object o in selection)
            {
                if (o.GetType().Name.Equals(type3DFace))
                {
                    vd3DFace d3d = o as vd3DFace;
                    // In average mode each face gives one point, the mean of its vertices. For
                    // example, (0,0,0), (2,0,0), (2,2,3) and (0,2,3) give (1,1,1.5). A face with
                    // no vertices would give NaN, since 0/0 for doubles is NaN.
                    if (bAvgMode)
                    {
                        //Modalità avg
                        double xavg = 0;
                        double yavg=0;
                        double zavg=0;
                        for (int ip = 1; ip <= d3d.VertexList.Count; ip += 1)
                        {
                            xavg +=d3d.VertexList[ip-1].x;
                            yavg+=d3d.VertexList[ip-1].y;
                            zavg+=d3d.VertexList[ip-1].z;
                        }
                        points.Add(new point3D(xavg/d3d.VertexList.Count, yavg/d3d.VertexList.Count, zavg/d3d.VertexList.Count));
                    }
                    else
                    {
                        // Otherwise every vertex is returned, including repeated ones, unlike
                        // addGroundSurface, which drops a vertex equal to the one before it.
                        for (int ip = 1; ip <= d3d.VertexList.Count; ip += 1)
                        {
                            points.Add(new point3D(d3d.VertexList[ip - 1].x, d3d.VertexList[ip - 1].y, d3d.VertexList[ip - 1].z));
                        }

                    }
                }

            }
            return points;
        }

        /// <summary>
        /// Rigenera l'intero disegno
        /// </summary>
        public void regenAll()
        {
            // RegenAll is run through the document's command action, which regenerates every
            // entity.
            CsiDraw.ActiveDocument.CommandAction.RegenAll();
        }

        /// <summary>
        /// Rigenera il modello
        /// </summary>
        public void regenModel()
        {
            csiDrawMode _csiDraeMode = getCsiDrawMode();
            // The whole model object is drawn again in the current draw mode.
            csiObjDraw.draw(_csiDraeMode);
        }

        /// <summary>
        /// Rigenera totalmente il disegno compresso il caricamento del file associato all'oggetto
        /// </summary>
        public void regen()
        {
            try
            {
                // Both ot_type and objID must be set, or nothing happens. Early returns inside the
                // try also skip the update of the write time and the modified flag at the end.
                if (ot_type == 0 || objID == 0) return;
                clearSelection(false);

                // The object is fetched again by ID on each call, so changes to the component's
                // data are seen.
                csiObjDraw = component.getObject(ot_type, "ID", objID.ToString(), false);
                if (csiObjDraw == null) return;

                string localFilename = csiObjDraw.getViewName(getCsiDrawMode());
                filename = localFilename;
                // The first branch handles a file that has not been loaded yet or that has
                // disappeared. The second handles a loaded file that still exists, checking
                // whether it was changed from outside.
                if ((!bLoaded) || (!File.Exists(filename)))
                {
                    // getBoundingBox(false) runs only when a file was loaded before but is no
                    // longer on disk.
                    if (bLoaded == true)
                        getBoundingBox(false);
                    if (File.Exists(filename))
                    {
                        bLoaded = loadExistentFile();
                        // After an existing file is loaded, the bCmdRegen and bCmdZoomExtend flags
                        // decide whether the model is regenerated and whether the view zooms to
                        // extents.
                        if (bCmdRegen == true)
                        {
                            createStandardLayers(false);
                            eraseAutomatedlayers();
                            regenModel();
                            loadAndActivateTheme();
                        }
                        if (bCmdZoomExtend == true)
                        {
                            zoomExtend();
                        }
                    }
                    else
                    {
                        try
                        {
                            // If createNewFile throws, bLoaded keeps its previous value, the error
                            // is shown and the repeat command is cleared.
                            bLoaded = createNewFile();
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("Impossibile rigenerare il disegno createNewFile(): " + ex.Message, "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            lastCommand.tipo = typeRepeatCommand.nothing;
                            if (!filename.Equals(""))
                                LastDateFilename = System.IO.File.GetLastWriteTime(filename);
                        }
                        if (bLoaded)
                        {
                            // A newly created file always gets its layers recreated and is zoomed
                            // to extents; no theme is loaded in this branch.
                            createStandardLayers(true);
                            eraseAutomatedlayers();
                            regenModel();
                            zoomExtend();
                            // filename is set back to the view name computed above.
                            filename = localFilename;
                        }
                    }
                }
                else
                {
                    // A write time later than the one recorded means the file changed on disk
                    // since this view last handled it; it is reloaded only if the user agrees, and
                    // the model is regenerated either way.
                    if (File.GetLastWriteTime(filename) > LastDateFilename)
                    {
                        bool bReload = csiActionCommand.ShowQueryYesNo(component, this, "Il disegno è stato modificato dall'esterno. Lo ricarico?");
                        if (bReload == true)
                            bLoaded = loadExistentFile();
                    }
                    createStandardLayers(false);
                    eraseAutomatedlayers();
                    regenModel();
                    loadAndActivateTheme();
                }
                // The static link is set so labels can reach this view.
                csiEtichetta.cadView = this;

                
            }
            catch (Exception ex)
            {
                // Any failure while regenerating is reported to the user, and the repeat command
                // is cleared.
                MessageBox.Show("Impossibile rigenerare il disegno: " + ex.Message, "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
                lastCommand.tipo = typeRepeatCommand.nothing;
                if (!filename.Equals(""))
                    LastDateFilename = File.GetLastWriteTime(filename);
            }

            // attenzione potrebbe generare problemi visto che viene modificato il documento anche se non <c'è na modifica al salvataggio
            lastCommand.tipo = typeRepeatCommand.nothing;
            if (!filename.Equals(""))
            {
                // The file's current write time is recorded so the next regen does not treat this
                // view's own changes as external, and the document is marked unmodified.
                LastDateFilename = File.GetLastWriteTime(filename);
                CsiDraw.ActiveDocument.IsModified = false;
            }
        }

        public void redraw()
        {
            CsiDraw.ActiveDocument.Redraw(true);
        }

        public void addDimensionStyle(string style, string textStyle, double texthCar, short textVJ, short textOrient, string format, double dimFreccia)
        {
            // The style is reused if it exists or created otherwise; if it still cannot be
            // obtained, nothing is set.
            VectorDraw.Professional.vdPrimaries.vdDimstyle dimstyle = CsiDraw.ActiveDocument.DimStyles.FindName(style);
            if (object.Equals(dimstyle, null))
            {
                dimstyle = CsiDraw.ActiveDocument.DimStyles.Add(style);
            }
            if (object.Equals(dimstyle, null))
                return;
            // FindName gives null for an unknown text style, and that null is assigned as it is.
            dimstyle.TextStyle = CsiDraw.ActiveDocument.TextStyles.FindName(textStyle);
            dimstyle.TextHeight = texthCar;
            dimstyle.TextVerJust = VdConstDimTextVerJust.VdDimTxtV_Center;
            dimstyle.TextHorRotation = VdConstDimTextHorRot.VdDimTxtH_Fix;
            dimstyle.DimLunit = VectorDraw.Geometry.LUnits.LUnitType.Decimal;
            dimstyle.ArrowSize = dimFreccia;
            // Text is centred vertically with a fixed horizontal rotation, and units are decimal
            // with two places, whatever the caller passes.
            dimstyle.DecimalPrecision = 2;
        }

        public void setDimension(double x1, double y1, double x2, double y2, double x3, double y3)
        {
            double[] p1 = new double[] { 0, 0, 0 };
            double[] p2 = new double[] { 0, 0, 0 };
            double[] p3 = new double[] { 0, 0, 0 };
            p1[0] = convX(x1, y1);
            p1[1] = convY(x1, y1);
            p2[0] = convX(x2, y2);
            p2[1] = convY(x2, y2);
            p3[0] = convX(x3, y3);
            p3[1] = convY(x3, y3);
            // The dimension is created in the active document, but it is added to the layout only
            // when a "STANDARD" dimension style exists.
            VectorDraw.Professional.vdFigures.vdDimension dim = new VectorDraw.Professional.vdFigures.vdDimension(CsiDraw.ActiveDocument);
            if (object.Equals(dim, null))
                return;
            VectorDraw.Professional.vdPrimaries.vdDimstyle dimstyle = CsiDraw.ActiveDocument.DimStyles.FindName("STANDARD");
            if (!object.Equals(dimstyle, null))
            {
                // With cUnitsConvert at 1 the measurements show no decimals, and otherwise two.
                // The scale factor divides by cUnitsConvert: for example, at 1000 a length of 1000
                // drawing units reads as 1.
                if (cUnitsConvert == 1.0) dimstyle.DecimalPrecision = 0;
                else dimstyle.DecimalPrecision = 2;
                dimstyle.DimLunit = VectorDraw.Geometry.LUnits.LUnitType.Decimal;
                dimstyle.LinearScaleFactor = 1.0 / cUnitsConvert;
                dim.TextStyle = CsiDraw.ActiveDocument.TextStyles.FindName("STANDARD");
                // The label uses the same "type.index" form as the other figures, so it links the
                // dimension to link_ot_type and link_index.
                dim.Label =link_ot_type.ToString() + "." + link_index.ToString();
                CsiDraw.ActiveDocument.ActiveLayOut.Entities.Add(dim);
            }
        }

        public void setMisure(double factor, int dec)
        {
            // Only stores the decimal count and factor for measurements; nothing is redrawn here.
            MisureDec = dec;
            MisureFactor = factor;
        }

    }
}
