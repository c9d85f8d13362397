using System;
using System.Collections.Generic;
using System.Windows.Forms;

using selbeZa;
using melnoMex;

using VectorDraw.Geometry;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;

namespace lorveTro
{
    #region "pellelixCadView"

    public partial class pellelixCADView : IPellelixCADView
    {
        #region public functions
        //oggetto puntuale: esegue un prompt e inoltra il disegno
        public void insertNewObjectByPoint(zenlelixObject zenlelixObj, bool bComplete, zenlelixObject.zenlelixNewObjectRequest req)
        {
            this.bComplete = bComplete;
           
            setMousePointer((int)(zenlelixMouseCursor.Dialog));
            double[] point = getPoint();
            setMousePointer((int)(zenlelixMouseCursor.Default));
            prompt("");

            // The command loop is cancelled before the null and bCmdLoop checks, so it ends even
            // when no point was picked.
            cancelLoop((int)(1));
            if (point == null) return;
            if (!bCmdLoop) return;

            if (!bComplete)
            {
                // Scene refresh stays off while the location is set and the object is added, and
                // is switched back on only when setLocation succeeds; on failure it is left off.
                component.setRefreshViews(false);
                zenlelixRifInfo rifCoord = getGlobal();
                // Coordinates are stored relative to the global reference: the picked point minus
                // its origin. Example: a pick at (1000, 2000) with origin (900, 1500, 10) gives
                // (100, 500, -10).
                bool bOk = zenlelixObj.setLocation(getZenlelixDrawMode(), point[0] - rifCoord.x, point[1] - rifCoord.y, 0 - rifCoord.z, ref req);
                if (bOk)
                {
                    component.addNewObject(zenlelixObj);
                    lastObject = zenlelixObj;
                    component.setRefreshViews(true);
                    selbeZa.zenlelixDrawMode drawMode = getZenlelixDrawMode();
                    zenlelixObj.draw(drawMode);
                    redraw();
                }
            }
            else
            {
                frmDataEditor frmEditor = new frmDataEditor();
                frmEditor.config = new frmDataEditor.Config(component, zenlelixObj.zenlelixType());
                frmEditor.objID = 0;
                frmEditor.IsNew = true;
                frmEditor.defaultZenlelixObject = zenlelixObj;

                // A fresh request receives the location output, so the caller's req is left
                // untouched on this path.
                zenlelixObject.zenlelixNewObjectRequest reqOut = new zenlelixObject.zenlelixNewObjectRequest();
                // In the complete branch the location is set in absolute coordinates, without
                // subtracting the global reference, so the editor opens on the raw picked point.
                zenlelixObj.setLocation(getZenlelixDrawMode(), point[0], point[1], 0, ref reqOut);


                // The object is added and drawn only when the editor closes with OK; any other
                // result discards it.
                DialogResult result = frmEditor.ShowDialog();
                if (result == DialogResult.OK)
                {
                    component.addNewObject(zenlelixObj);
                    selbeZa.zenlelixDrawMode newDrawMode = new zenlelixDrawMode(this, drawmode, true, true);
                    zenlelixObj.draw(newDrawMode);
                }
            }
        }

        //oggetto lineare: esegue il prompt di un punto iniziale e finale
        public void insertNewObjectByLine(zenlelixObject zenlelixObj, bool bComplete)
        {
            this.zenlelixObj = zenlelixObj;
            setFocus();
            setMousePointer((int)(zenlelixMouseCursor.Dialog));
            activeJobType = "CmdLine";
            if (currentPoint == null)
            {
                point1 = getPoint();
                // Only a missing first pick returns early here; when getLine is cancelled the
                // check below returns with scene refresh still switched off.
                if (point1 == null)
                {
                    setMousePointer((int)(zenlelixMouseCursor.Default));
                    return;
                }
            } else {
                // currentPoint takes the place of the first click. point1 is written in place, so
                // it must already hold an array of at least two elements here.
                point1[0] = currentPoint.x;
                point1[1] = currentPoint.y;
            }
            point2 = getLine(point1);
            activeJobType = "";
            setMousePointer((int)(zenlelixMouseCursor.Default));
            component.setRefreshViews(false);
            // A cancelled second pick returns after refresh has been switched off and leaves it
            // off.
            if (point1 == null || point2 == null) return;
            bool bOk = zenlelixObj.setLocation(getZenlelixDrawMode(), point1[0], point1[1], 0, point2[0], point2[1], 0);
            if (!bOk) {
                MessageBox.Show("Impossibile inserire l'elemento: posizione errata");
                return;
            }
            component.setRefreshViews(true);
            //pannello controllo
            zenlelixCheck check = zenlelixObj.getCheck(zenlelixObject.checkMode.onCreate);
            // getCheck must return a result; a null result fails the assert, and the following
            // dereference would then throw.
            System.Diagnostics.Trace.Assert(check != null, "l'oggetto " + zenlelixObj.objectName() + " non ha implementato la getCheck()!");
            if (!check.bResult)
            {
                MessageBox.Show("Impossibile inserire l'elemento: " + check.status);
                return;
            }
            //aggiunta songiacenza
            component.addNewObject(zenlelixObj);
            lastObject = zenlelixObj;
            zenlelixObj.draw(new zenlelixDrawMode(this, drawmode, true, true));
            redraw();         
        }
        //oggetto poligonale: esegue il prompt multilinea
        public bool insertNewObjectByMultiline(zenlelixObject zenlelixObj, double width, bool bClose, bool bComplete, zenlelixObject.zenlelixNewObjectRequest req)
        {
            setFocus();
            this.bComplete = bComplete;
            // The user's fill mode is saved and zeroed while the temporary multiline is drawn,
            // then restored whatever the command returns.
            short fillmode = (short)getActiveFillMode();
            setActiveFillMode(0);
            setMousePointer((int)(zenlelixMouseCursor.Dialog));
            setOSSnap(zenlelixObj.osnapmode(getZenlelixDrawMode()));            
            activeJobType = "CmdMultiLine";
            activeObjType = zenlelixObj.zenlelixType();
            changeColorByStyle(zenlelixObj);
            
            bool result = ZenlelixDraw.ActiveDocument.CommandAction.CmdMultiLine("USER");
            setMousePointer((int)(zenlelixMouseCursor.Default));
            setActiveFillMode(fillmode);
            if (result) {
                object lastObj = getLast();
                // Vertex accessors are 1-based, so vertex i goes into array slot i-1.
                int num = (int) Entity.getMlineNumVertex(lastObj);
                double[] x = new double[num];
                double[] y = new double[num];
                zenlelixRifInfo rifCoord = getGlobal();
                for (int i = 1; i <= num; i++) {
                    x[i - 1] = (double)Entity.getMLineVertexX(lastObj, (long)(i));
                    y[i - 1] = (double)Entity.getMLineVertexY(lastObj, (long)(i));
                    // Vertices are moved into the global reference frame, as on the point path.
                    x[i - 1] -= rifCoord.x;
                    y[i - 1] -= rifCoord.y;
                }
                bool bOk = zenlelixObj.setLocation(getZenlelixDrawMode(), x, y, null, ref req);
                if (bOk) {
                    component.addNewObject(zenlelixObj);
                    lastObject = zenlelixObj;
                    zenlelixObj.draw(new zenlelixDrawMode(this, drawmode, true, true));
                    // The temporary CAD entity is erased on both outcomes; only the zenlelix object
                    // remains as its drawn replacement.
                    Entity.erase(lastObj);
                    lastObj = null;
                }
                else {
                    Entity.erase(lastObj);
                    lastObj = null;
                    redraw();
                }

                activeJobType = "";
                clearSelection(1);
                // lastObj has already been set to null on both branches, so a null is added to
                // selection 1 after it is cleared.
                addSelection(1, lastObj);
                // The method returns true whenever the user finished the command, even when
                // setLocation rejected the shape.
                return true;
            }
            return false;   //selezione nulla
        }
        //polilinea: esegue il prompt multi-linea e acquisisce tutti i vertici della polilinea
        public bool insertNewObjectByPolyline(zenlelixObject zenlelixObj, bool bClose, bool bComplete, zenlelixObject.zenlelixNewObjectRequest req)
        {
            setFocus();
            this.bComplete = bComplete;
            short fillmode = (short)getActiveFillMode();
            setActiveFillMode(0);
            setMousePointer((int)(zenlelixMouseCursor.Dialog));
            // Object snap is set from the object only outside map mode; in map mode the current
            // snap setting stays in effect.
            if (!bMap) {
                setOSSnap(zenlelixObj.osnapmode(getZenlelixDrawMode()));                
            }
            activeJobType = "CmdPolyLine";
            activeObjType = zenlelixObj.zenlelixType();
            changeColorByStyle(zenlelixObj);
            
            bool result = ZenlelixDraw.ActiveDocument.CommandAction.CmdPolyLine("USER");
            setMousePointer((int)(zenlelixMouseCursor.Default));
            setActiveFillMode(fillmode);
            if (result) {
                object lastObj = getLast();
                int num = (int)Entity.getPlineNumVertex(lastObj);
                double[] x = new double[num];
                double[] y = new double[num];
                zenlelixRifInfo rifCoord = getGlobal();
                for (int i = 1; i <= num; i++) {
                    x[i - 1] = Entity.getPLineVertexX(lastObj, (long)(i));
                    y[i - 1] = Entity.getPLineVertexY(lastObj, (long)(i));
                    x[i - 1] -= rifCoord.x;
                    y[i - 1] -= rifCoord.y;
                }
                bool bOk = zenlelixObj.setLocation(getZenlelixDrawMode(), x, y, null, ref req);
                if (bOk) {
                    component.addNewObject(zenlelixObj);
                    lastObject = zenlelixObj;
                    zenlelixObj.draw(new zenlelixDrawMode(this, drawmode, true, true));
                    Entity.erase(lastObj);
                    lastObj = null;
                }
                else {
                    Entity.erase(lastObj);
                    lastObj = null;
                    redraw();
                }
                
                activeJobType = "";
                clearSelection(1);
                addSelection(1, lastObj);
                return true;
            }
            return false;   //selezione nulla
        }
        //polilinee: esegue la selezione di una o più polilinee e le memorizza
        public bool insertNewObjectsFromPolylines(int ot_type, bool bClose, bool bComplete, zenlelixObject.zenlelixNewObjectRequest req)
        {
            prompt("Seleziona le polilinee:");
            vdSelection sel = ZenlelixDraw.ActiveDocument.ActionUtility.getUserSelection();
            prompt("");
            if (sel != null)
            {
                selbeZa.zenlelixDrawMode selDrawMode = new zenlelixDrawMode(this, drawmode, true, true);
                for (int i = 1; i <= sel.Count; i++) {
                    vdFigure figure = sel[i - 1];
                    // The first non-polyline stops the loop with false. Objects created for
                    // earlier items stay added, and the final redraw is skipped.
                    if (!Entity.getType(figure).Equals(typePolyline)) {
                        selbeZa.zenlelixActionCommand.ShowMessage(component, this, "L'elemento selezionato non è una polilinea");
                        return false;
                    }
                    zenlelixObject zenlelixObj = component.getObject(ot_type);
                    zenlelixObj.createDataRow();
                    zenlelixObj.setDefault();
                    vdPolyline pLine = figure as vdPolyline;
                    double[] x = new double[pLine.VertexList.Count];
                    double[] y = new double[pLine.VertexList.Count];
                    double[] z = new double[pLine.VertexList.Count];
                    for (int j = 1; j <= pLine.VertexList.Count; j++)
                    {
                        x[j - 1] = pLine.VertexList[j - 1].x;
                        y[j - 1] = pLine.VertexList[j - 1].y;
                        z[j - 1] = pLine.VertexList[j - 1].z;
                    }
                    // The 1-based selection index is passed with the location, tying each object
                    // to its source item.
                    bool bOk = zenlelixObj.setLocation(selDrawMode, x, y, z, ref req, i);
                    // A rejected polyline is skipped silently and the loop goes on.
                    if (bOk)
                    {
                        component.addNewObject(zenlelixObj);
                        lastObject = zenlelixObj;
                        zenlelixObj.draw(selDrawMode);
                    }
                }
                ZenlelixDraw.ActiveDocument.Redraw(true);
            }
            // True is returned even when the selection was cancelled and nothing was imported.
            return true;
        }
        //punti multipli: estrae i punti da una selezione multipla di entità
        public bool insertNewObjectsPointsByEntities(int ot_type, bool bClose, bool bComplete, zenlelixObject.zenlelixNewObjectRequest req)
        {
            prompt("Seleziona le entità:");
            // The selection is kept in _selset because importBySel reads it there instead of
            // taking it as a parameter.
            _selset = ZenlelixDraw.ActiveDocument.ActionUtility.getUserSelection();
            prompt("");

            if (_selset != null)
            {

                if (!selbeZa.zenlelixActionCommand.ShowQueryYesNo(component, this, "Importare " + _selset.Count.ToString() + " elementi?"))
                {
                    return false;
                }

                // Parameters are handed to importBySel through fields, so they must be set before
                // it runs.
                import_ot_type = ot_type;
                import_bClose = bClose;
                import_bComplete = bComplete;
                import_req = req;
                this.importBySel();

                if (selbeZa.zenlelixActionCommand.ShowQueryYesNo(component, this, "Vuoi eliminare gli elementi originari?"))
                {
                    // Removal covers every selected item, including items that produced no object.
                    foreach (VectorDraw.Professional.vdPrimaries.vdFigure figure in _selset)
                    {
                        ZenlelixDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(figure);
                    }

                }

            }
            return true;
        }

        //funzione di importazione
        public bool importBySel()
        {
            int ot_type = import_ot_type;
            zenlelixObject.zenlelixNewObjectRequest req = import_req;


            int n_imported_objs = 0;
            zenlelixDrawMode selDrawMode = new zenlelixDrawMode(this, drawmode, true, true);
            for (int i = 1; i <= _selset.Count; i ++)
            {
                VectorDraw.Professional.vdPrimaries.vdFigure figure = _selset[i - 1];
            
                selbeZa.point3D point = null;

                string tipo_entita = this.getTipoEntita(figure);
                if (tipo_entita.Equals("insert")) //è un punto quotato?
                { 
                    VectorDraw.Professional.vdFigures.vdInsert insertFigure = figure as vdInsert;
                    if (insertFigure.Attributes.Count > 0)
                    {
                        try
                        {
                            // The first attribute's text is read as the elevation; if it does not
                            // parse, the exception is swallowed and the block yields no point.
                            double z = selbeZa.ExtConvert.ToDouble(insertFigure.Attributes[0].TextString);
                            point = new point3D(insertFigure.InsertionPoint.x, insertFigure.InsertionPoint.y, z);
                        }
                        catch { }
                    }
                    else if (insertFigure.XProperties.Count > 0)
                    {
                        try
                        {
                            double z = selbeZa.ExtConvert.ToDouble((string)insertFigure.XProperties[0].PropValue);
                            point = new point3D(insertFigure.InsertionPoint.x, insertFigure.InsertionPoint.y, z);
                        }
                        catch { }
                    }

                }
                else if (tipo_entita.Equals("point")) //è un punto?
                { 
                    VectorDraw.Professional.vdFigures.vdPoint punto_CAD = figure as vdPoint;
                    point = new point3D(punto_CAD.InsertionPoint.x, punto_CAD.InsertionPoint.y, punto_CAD.InsertionPoint.z);
                }
                else if (tipo_entita.Equals("text")) //testo tipo 100.05
                {
                    VectorDraw.Professional.vdFigures.vdText t = figure as vdText;
                    try
                    {
                        double z = selbeZa.ExtConvert.ToDouble(t.TextString);
                        point = new point3D(t.InsertionPoint.x, t.InsertionPoint.y, z);
                    }
                    catch { }
                }
                else if (tipo_entita.Equals("3Dface"))
                {
                    VectorDraw.Professional.vdFigures.vd3DFace f3d = figure as vd3DFace;
                    try
                    {
                        // The face yields one point at the vertex average. Example: vertices at z
                        // 10, 12, 14 and 16 give z 13. An empty vertex list gives NaN coordinates,
                        // which no exception catches.
                        double averageX = 0;
                        double averageY = 0;
                        double averageZ = 0;

                        for (int j = 1; j <= f3d.VertexList.Count; j++)
                        {
                            averageX += f3d.VertexList[j - 1].x;
                            averageY += f3d.VertexList[j - 1].y;
                            averageZ += f3d.VertexList[j - 1].z;
                        }

                        point = new point3D(averageX / f3d.VertexList.Count, averageY / f3d.VertexList.Count, averageZ / f3d.VertexList.Count);
                    }
                    catch { }
                }
                else if (tipo_entita.Equals("polyline"))
                {
                    VectorDraw.Professional.vdFigures.vdPolyline pline = figure as vdPolyline;
                    // A bounding box flat at exactly z = 0 counts as 2D, and every vertex then
                    // takes its z from the terrain instead.
                    bool isBbox2D = (pline.BoundingBox.ZMin == 0.0 && pline.BoundingBox.ZMax == 0.0);
                    zenlelixTerritorio zenlelixTer = (zenlelixTerritorio)component.getTerritorio();

                    //acquisizione di tutti i vertici della polilinea
                    try
                    {
                        // Each vertex becomes its own object. An exception stops the remaining
                        // vertices, but those already added stay.
                        foreach (Vertex vert in pline.VertexList)
                        {
                            zenlelixObject zenlelixObj = component.getObject(ot_type);
                            zenlelixObj.createDataRow();
                            zenlelixObj.setDefault();
                            double z = vert.z;
                            if (isBbox2D)  //se la bbox della polilinea appartiene a X-Y, acquisisco la Z dal territorio
                            {
                                z = zenlelixTer.getZ(vert.x, vert.y, selbeZa.uSdM.terreno);
                            }
                            // The setLocation result is ignored on this path, so the object is
                            // added even when placement was refused.
                            zenlelixObj.setLocation(selDrawMode, vert.x, vert.y, z, ref req, i);

                            component.addNewObject(zenlelixObj);
                            lastObject = zenlelixObj;
                            zenlelixObj.draw(selDrawMode);
                            n_imported_objs++;
                        }
                    }
                    catch { }
                
                }
                else if (tipo_entita.Equals("line"))
                {
                    VectorDraw.Professional.vdFigures.vdLine line = figure as vdLine;
                
                    try
                    {
                        zenlelixObject zenlelixObj = component.getObject(ot_type);
                        zenlelixObj.createDataRow();
                        zenlelixObj.setDefault();
                        // A line yields two objects, one at each end. If the second one fails, the
                        // first stays.
                        zenlelixObj.setLocation(selDrawMode, line.StartPoint.x, line.StartPoint.y, line.StartPoint.z, ref req, i);
                        component.addNewObject(zenlelixObj);
                        lastObject = zenlelixObj;
                        zenlelixObj.draw(selDrawMode);
                        n_imported_objs++;
                        zenlelixObj = component.getObject(ot_type);
                        zenlelixObj.createDataRow();
                        zenlelixObj.setDefault();
                        zenlelixObj.setLocation(selDrawMode, line.EndPoint.x, line.EndPoint.y, line.EndPoint.z, ref req, i);
                        component.addNewObject(zenlelixObj);
                        lastObject = zenlelixObj;
                        zenlelixObj.draw(selDrawMode);
                        n_imported_objs++;
                    }
                    catch { }
                
                }
                

                // The point branches only fill point; the shared object creation happens here for
                // each of them.
                if (point != null)
                {

                    zenlelixObject zenlelixObj = component.getObject(ot_type);
                    zenlelixObj.createDataRow();
                    zenlelixObj.setDefault();
                    zenlelixObj.setLocation(selDrawMode, point.x, point.y, point.z, ref req, i);
                    component.addNewObject(zenlelixObj);
                    lastObject = zenlelixObj;
                    zenlelixObj.draw(selDrawMode);
                    n_imported_objs++;
                }

                // Progress is the share of items handled so far. Example: item 3 of 12 gives 25.
                component.executeProcess = ((int)((((double)i) / ((double)_selset.Count)) * 100));
                component.executeProcessLabel = "importazione elemento " + i.ToString();
            }

            if (n_imported_objs > 0)
                ZenlelixDraw.ActiveDocument.Redraw(true);
            

            return true;
        }

        //punti multipli: estrae i punti da un layer
        public bool insertNewObjectsPointsByLayer(int ot_type, bool bClose, bool bComplete, zenlelixObject.zenlelixNewObjectRequest req)
        {

            List<string> table_layers = new List<string>();
            foreach (vdLayer layer in ZenlelixDraw.ActiveDocument.Layers)
            {
                table_layers.Add(layer.Name);
            }

            if (table_layers.Count == 0) return false;

            // The first layer is offered as the default. An empty answer cancels.
            string sel_layer = zenlelixActionCommand.getInputList(component, this, "Seleziona layer", table_layers.ToArray(), table_layers[0]);

            if (sel_layer.Equals("")) return false;


            vdSelection sel = new vdSelection("entities_bylayer");
            // The selection is not registered in the document, so it serves only as a temporary
            // filter result.
            sel.SetUnRegisterDocument(ZenlelixDraw.ActiveDocument);

            VectorDraw.Professional.vdObjects.vdFilterObject FO = new VectorDraw.Professional.vdObjects.vdFilterObject();
            FO.Layers.Add(sel_layer);

            sel.FilterSelect(FO);


            int n_imported_objs = 0;
            if (sel != null)
            {
                zenlelixDrawMode selDrawMode = new zenlelixDrawMode(this, drawmode, true, true);
                for (int i = 1; i <= sel.Count; i++)
                {
                    // Only the first 5000 items on the layer are processed; any beyond that are
                    // ignored without notice.
                    if (i > 5000)
                        break;

                    VectorDraw.Professional.vdPrimaries.vdFigure figure = sel[i - 1];

                    selbeZa.point3D point = null;

                    // Blocks are read here only through attributes; unlike importBySel,
                    // XProperties, 3D faces and rectangles are not handled.
                    if (this.getTipoEntita(figure).Equals("insert")) //è un punto quotato?
                    { 
                        VectorDraw.Professional.vdFigures.vdInsert insertFigure = figure as vdInsert;
                        if (insertFigure.Attributes.Count > 0)
                        {
                            try
                            {
                                double z = selbeZa.ExtConvert.ToDouble(insertFigure.Attributes[0].TextString);
                                point = new point3D(insertFigure.InsertionPoint.x, insertFigure.InsertionPoint.y, z);
                            }
                            catch { }
                        }
                    }
                    else if (this.getTipoEntita(figure).Equals("point")) //è un punto?
                    {
                        VectorDraw.Professional.vdFigures.vdPoint punto_CAD = figure as vdPoint;
                        point = new point3D(punto_CAD.InsertionPoint.x, punto_CAD.InsertionPoint.y, punto_CAD.InsertionPoint.z);
                    }
                    else if (this.getTipoEntita(figure).Equals("text")) //testo tipo 100.05
                    {
                        VectorDraw.Professional.vdFigures.vdText t = figure as vdText;
                        try
                        {
                            double z = selbeZa.ExtConvert.ToDouble(t.TextString);
                            point = new point3D(t.InsertionPoint.x, t.InsertionPoint.y, z);
                        }
                        catch { }
                    }
                    else if (this.getTipoEntita(figure).Equals("polyline"))
                    {
                        VectorDraw.Professional.vdFigures.vdPolyline pline = figure as vdPolyline;
                        bool isBbox2D = (pline.BoundingBox.ZMin == 0.0 && pline.BoundingBox.ZMax == 0.0);
                        zenlelixTerritorio zenlelixTer = (zenlelixTerritorio)component.getTerritorio();

                        //acquisizione di tutti i vertici della polilinea
                        try
                        {
                            foreach (Vertex vert in pline.VertexList)
                            {
                                zenlelixObject zenlelixObj = component.getObject(ot_type);
                                zenlelixObj.createDataRow();
                                zenlelixObj.setDefault();
                                double z = vert.z;
                                if (isBbox2D)  //se la bbox della polilinea appartiene a X-Y, acquisisco la Z dal territorio
                                {
                                    z = zenlelixTer.getZ(vert.x, vert.y, selbeZa.uSdM.terreno);
                                }
                                zenlelixObj.setLocation(selDrawMode, vert.x, vert.y, z, ref req, i);

                                component.addNewObject(zenlelixObj);
                                lastObject = zenlelixObj;
                                zenlelixObj.draw(selDrawMode);
                                n_imported_objs++;
                            }
                        }
                        catch { }

                    }
                    else if (this.getTipoEntita(figure).Equals("line"))
                    {
                        VectorDraw.Professional.vdFigures.vdLine line = figure as vdLine;

                        try
                        {
                            zenlelixObject zenlelixObj = component.getObject(ot_type);
                            zenlelixObj.createDataRow();
                            zenlelixObj.setDefault();
                            zenlelixObj.setLocation(selDrawMode, line.StartPoint.x, line.StartPoint.y, line.StartPoint.z, ref req, i);
                            component.addNewObject(zenlelixObj);
                            lastObject = zenlelixObj;
                            zenlelixObj.draw(selDrawMode);
                            n_imported_objs++;
                            zenlelixObj = component.getObject(ot_type);
                            zenlelixObj.createDataRow();
                            zenlelixObj.setDefault();
                            zenlelixObj.setLocation(selDrawMode, line.EndPoint.x, line.EndPoint.y, line.EndPoint.z, ref req, i);
                            component.addNewObject(zenlelixObj);
                            lastObject = zenlelixObj;                                     
                            zenlelixObj.draw(selDrawMode);
                            n_imported_objs++;
                        }
                        catch { }

                    }

                    if (point != null)
                    {

                        // This path adds the point object without drawing it; it appears only
                        // through the final document redraw.
                        zenlelixObject zenlelixObj = component.getObject(ot_type);
                        zenlelixObj.createDataRow();
                        zenlelixObj.setDefault();
                        zenlelixObj.setLocation(selDrawMode, point.x, point.y, point.z, ref req, i);
                        component.addNewObject(zenlelixObj);
                        lastObject = zenlelixObj;
                        n_imported_objs++;
                    }

                }

                if (n_imported_objs > 0)
                    ZenlelixDraw.ActiveDocument.Redraw(true);

            }
            return true;    //no error
        }



        //polilinee: fa l'epslosione di una entità
        public bool insertNewObjectsPolylinesByEntities(int ot_type, bool bClose, bool bComplete, zenlelixObject.zenlelixNewObjectRequest req)
        {
            prompt("Seleziona le entità:");
            vdSelection sel = ZenlelixDraw.ActiveDocument.ActionUtility.getUserSelection();
            prompt("");
            int n_imported_objs = 0;
            if (sel != null)
            {
                zenlelixDrawMode selDrawMode = new zenlelixDrawMode(this, drawmode, true, true);
                for (int i = 1; i <= sel.Count; i++)
                {
                    VectorDraw.Professional.vdPrimaries.vdFigure figure = sel[i - 1];

                    selbeZa.point3D point = null;

                    if (this.getTipoEntita(figure).Equals("insert")) //è un punto quotato?
                    { 
                        VectorDraw.Professional.vdFigures.vdInsert insertFigure = figure as vdInsert;
                        if (insertFigure.Attributes.Count > 0)
                        {
                            try
                            {
                                double z = selbeZa.ExtConvert.ToDouble(insertFigure.Attributes[0].TextString);
                                point = new point3D(insertFigure.InsertionPoint.x, insertFigure.InsertionPoint.y, z);
                            }
                            catch { }
                        }
                    }
                    else if (this.getTipoEntita(figure).Equals("point")) //è un punto?
                    {
                        VectorDraw.Professional.vdFigures.vdPoint punto_CAD = figure as vdPoint;
                        point = new point3D(punto_CAD.InsertionPoint.x, punto_CAD.InsertionPoint.y, punto_CAD.InsertionPoint.z);
                    }
                    else if (this.getTipoEntita(figure).Equals("text")) //testo tipo 100.05
                    {
                        VectorDraw.Professional.vdFigures.vdText t = figure as vdText;
                        try
                        {
                            double z = selbeZa.ExtConvert.ToDouble(t.TextString);
                            point = new point3D(t.InsertionPoint.x, t.InsertionPoint.y, z);
                        }
                        catch { }
                    }
                    else if (this.getTipoEntita(figure).Equals("polyline"))
                    {
                        VectorDraw.Professional.vdFigures.vdPolyline pline = figure as vdPolyline;
                        bool isBbox2D = (pline.BoundingBox.ZMin == 0.0 && pline.BoundingBox.ZMax == 0.0);
                        zenlelixTerritorio zenlelixTer = (zenlelixTerritorio)component.getTerritorio();

                        //acquisizione di tutti i vertici della polilinea
                        try
                        {
                            foreach (Vertex vert in pline.VertexList)
                            {
                                zenlelixObject zenlelixObj = component.getObject(ot_type);
                                zenlelixObj.createDataRow();
                                zenlelixObj.setDefault();
                                double z = vert.z;
                                if (isBbox2D)  //se la bbox della polilinea appartiene a X-Y, acquisisco la Z dal territorio
                                {
                                    z = zenlelixTer.getZ(vert.x, vert.y, selbeZa.uSdM.terreno);
                                }
                                zenlelixObj.setLocation(selDrawMode, vert.x, vert.y, z, ref req, i);

                                component.addNewObject(zenlelixObj);
                                lastObject = zenlelixObj;
                                zenlelixObj.draw(selDrawMode);
                                n_imported_objs++;
                            }
                        }
                        catch { }

                    }
                    else if (this.getTipoEntita(figure).Equals("rectangle")) 
                    {
                        VectorDraw.Professional.vdFigures.vdRect rect = figure as vdRect;
                        zenlelixTerritorio zenlelixTer = (zenlelixTerritorio)component.getTerritorio();
                        
                        try
                        {
                            zenlelixObject zenlelixObj = component.getObject(ot_type);
                            zenlelixObj.createDataRow();
                            zenlelixObj.setDefault();
                            System.Collections.Generic.List < point3D > pts = new List<point3D>();
                            // The corners go counterclockwise from the insertion point. The
                            // two-argument point3D leaves z to its own default, and the terrain
                            // lookup fetched above is not used.
                            pts.Add(new point3D(rect.InsertionPoint.x, rect.InsertionPoint.y));
                            pts.Add(new point3D(rect.InsertionPoint.x + rect.Width, rect.InsertionPoint.y));
                            pts.Add(new point3D(rect.InsertionPoint.x + rect.Width, rect.InsertionPoint.y + rect.Height));
                            pts.Add(new point3D(rect.InsertionPoint.x, rect.InsertionPoint.y + rect.Height));
                            zenlelixObj.setLocation(selDrawMode, point3D.getX3D(pts.ToArray()), point3D.getY3D(pts.ToArray()), point3D.getZ3D(pts.ToArray()), ref req, i);

                            // A rectangle does not increase n_imported_objs, so a selection of
                            // rectangles alone never triggers the redraw.
                            component.addNewObject(zenlelixObj);
                            lastObject = zenlelixObj;
                            zenlelixObj.draw(selDrawMode);
                            
                        }
                        catch { }


                    }
                    else if (this.getTipoEntita(figure).Equals("line"))
                    {
                        VectorDraw.Professional.vdFigures.vdLine line = figure as vdLine;

                        try
                        {
                            zenlelixObject zenlelixObj = component.getObject(ot_type);
                            zenlelixObj.createDataRow();
                            zenlelixObj.setDefault();
                            zenlelixObj.setLocation(selDrawMode, line.StartPoint.x, line.StartPoint.y, line.StartPoint.z, ref req, i);
                            component.addNewObject(zenlelixObj);
                            lastObject = zenlelixObj;
                            zenlelixObj.draw(selDrawMode);
                            n_imported_objs++;
                            zenlelixObj = component.getObject(ot_type);
                            zenlelixObj.createDataRow();
                            zenlelixObj.setDefault();
                            zenlelixObj.setLocation(selDrawMode, line.EndPoint.x, line.EndPoint.y, line.EndPoint.z, ref req, i);
                            component.addNewObject(zenlelixObj);
                            lastObject = zenlelixObj;                    
                            zenlelixObj.draw(selDrawMode);
                            n_imported_objs++;
                        }
                        catch { }

                    }
                    
                    if (point != null)
                    {

                        zenlelixObject zenlelixObj = component.getObject(ot_type);
                        zenlelixObj.createDataRow();
                        zenlelixObj.setDefault();
                        zenlelixObj.setLocation(selDrawMode, point.x, point.y, point.z, ref req, i);
                        component.addNewObject(zenlelixObj);
                        lastObject = zenlelixObj;
                        zenlelixObj.draw(selDrawMode);
                        n_imported_objs++;
                    }

                }

                if (n_imported_objs > 0)
                    ZenlelixDraw.ActiveDocument.Redraw(true);

            }
            return true;    //no error
        }

        // rettangolo: esegue il prompt dell'angolo
        public bool insertNewObjectByRectangle(zenlelixObject zenlelixObj, bool bComplete)
        {
            setFocus();
            this.bComplete = bComplete;
            setMousePointer((int)(zenlelixMouseCursor.Dialog));
            setOSSnap(zenlelixObj.osnapmode(getZenlelixDrawMode()));
            activeJobType = "CmdRect";
            setActiveFillMode(0);
            bool result = false;
            if (currentPoint == null)
            {
                // With no current point, RECT asks for both corners; otherwise currentPoint is
                // used as the first corner and point1 is overwritten in place.
                result = commandAction("RECT");
            }
            else
            {
                point1[0] = currentPoint.x;
                point1[1] = currentPoint.y;
                result = commandAction("RECT",
                    point1);
            }
            activeJobType = "";
            setMousePointer((int)(zenlelixMouseCursor.Default));
            if (result)
            {
                object lastObj = getLast();
                double[] x = new double[4];
                double[] y = new double[4];
                x[0] = Entity.getRectInsertion(lastObj)[0];
                y[0] = Entity.getRectInsertion(lastObj)[1];
                // The four corners run counterclockwise from the insertion point. Example:
                // insertion at (0, 0) with width 4 and height 2 gives (0,0), (4,0), (4,2), (0,2).
                x[1] = x[0] + Entity.getRectWidth(lastObj);
                y[1] = y[0];
                x[2] = x[0] + Entity.getRectWidth(lastObj);
                y[2] = y[0] + Entity.getRectHeight(lastObj);
                x[3] = x[0];
                y[3] = y[0] + Entity.getRectHeight(lastObj);
                zenlelixObject.zenlelixNewObjectRequest req = new zenlelixObject.zenlelixNewObjectRequest();
                // The rectangle is stored in raw drawing coordinates, without subtracting the
                // global reference.
                bool bOk = zenlelixObj.setLocation(getZenlelixDrawMode(), x, y, null, ref req);
                if (bOk)
                {
                    component.addNewObject(zenlelixObj);
                    lastObject = zenlelixObj;
                    zenlelixObj.draw(new zenlelixDrawMode(this, drawmode, true, true));
                    Entity.erase(lastObj);
                    lastObj = null;
                }
                else
                {
                    Entity.erase(lastObj);
                    lastObj = null;
                    redraw();
                }

                // True means only that the command finished; it says nothing about whether the
                // object was accepted.
                return true;
            }
            return false;   //selezione nulla
        }
        // cerchio: esegue il prompt del centro e del raggio
        public bool insertNewObjectByCircle(zenlelixObject zenlelixObj, bool bComplete)
        {
            setFocus();
            this.bComplete = bComplete;
            setMousePointer((int)(zenlelixMouseCursor.Dialog));
            setOSSnap(zenlelixObj.osnapmode(getZenlelixDrawMode()));
            activeJobType = "CmdCircle";
            setActiveFillMode(0);
            bool result = commandAction("CIRCLE");
            activeJobType = "";
            setMousePointer((int)(zenlelixMouseCursor.Default));
            if (result)
            {
                object lastObj = getLast();
                double x0 = Entity.getCircleCenterPoint(lastObj)[0];
                double y0 = Entity.getCircleCenterPoint(lastObj)[1];
                double d = Entity.getCircleRadius(lastObj);
                //ottiene gla coordinate equispaziate
                point3D[] point3D = selbeZa.shapes.calcCoordsCircle(x0, y0, d * 2);
                double[] x = new double[point3D.Length];
                double[] y = new double[point3D.Length];
                for (int l = 1; l <= point3D.Length; l++)
                {
                    x[l - 1] = point3D[l-1].x;
                    y[l - 1] = point3D[l-1].y;
                }

                zenlelixObject.zenlelixNewObjectRequest req = new zenlelixObject.zenlelixNewObjectRequest();
                // The setLocation result is ignored, and the temporary circle entity is never
                // erased on this path.
                zenlelixObj.setLocation(getZenlelixDrawMode(), x, y, null, ref req);
                component.addNewObject(zenlelixObj);
                lastObject = zenlelixObj;
                zenlelixObj.draw(new zenlelixDrawMode(this, drawmode, true, true));
                return true;
            }
            return false;   //selezione nulla
        }
        //imposta lo sfondo
        public void insertImage(string title, bool bSfondo)
	    {
	    }

        

        #endregion public functions
    }

    #endregion "pellelixCADView"
}
