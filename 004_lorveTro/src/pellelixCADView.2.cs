/*
 * Turns user input in the VectorDraw view into csiObject instances. The interactive methods prompt
 * for a point, line, multiline, polyline, rectangle or circle, read the geometry back from the
 * picked values or the temporary CAD entity, and pass the coordinates to csiObj.setLocation. The
 * batch methods walk a user selection or the entities of one layer and create objects from points,
 * vertices or shapes. Created objects are registered through component.addNewObject, stored in
 * lastObject and mostly drawn at once. insertNewObjectsPointsByEntities must fill _selset and the
 * import_* fields before it calls importBySel, which reads them.
 */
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
    #region "edsCadView"

    public partial class edsCADView : IEdsCADView
    {
        #region public functions
        //oggetto puntuale: esegue un prompt e inoltra il disegno
        public void insertNewObjectByPoint(csiObject csiObj, bool bComplete, csiObject.csiNewObjectRequest req)
        {
            // Stores the flag on the view so other view code can read it. It also chooses below
            // between direct placement and placement through the data editor dialog.
            this.bComplete = bComplete;
           
            // The cursor is set to the dialog cursor only while getPoint waits for the user, then
            // put back before any further work.
            setMousePointer((int)(csiMouseCursor.Dialog));
            double[] point = getPoint();
            setMousePointer((int)(csiMouseCursor.Default));
            // Clears the prompt text that getPoint may have left on the view.
            prompt("");

            // cancelLoop(1) runs before both checks, so it runs even when the pick was cancelled.
            // After it, the method continues only if a point exists and bCmdLoop is still set.
            cancelLoop((int)(1));
            if (point == null) return;
            if (!bCmdLoop) return;

            if (!bComplete)
            {
                // Refreshing is switched off while setLocation runs. It is switched back on only
                // in the success branch.
                component.setRefreshViews(false);
                // Picked coordinates are made relative by subtracting the offset from getGlobal.
                // For example, pick (1500, 2300) with offset (1000, 2000, 5) gives (500, 300, -5),
                // because z starts from 0.
                csiRifInfo rifCoord = getGlobal();
                bool bOk = csiObj.setLocation(getCsiDrawMode(), point[0] - rifCoord.x, point[1] - rifCoord.y, 0 - rifCoord.z, ref req, 1);
                if (bOk)
                {
                    // The object is registered with the component before it is drawn. lastObject
                    // then tracks it for later commands.
                    component.addNewObject(csiObj);
                    lastObject = csiObj;
                    component.setRefreshViews(true);
                    // A fresh draw mode is fetched after registration rather than reusing the one
                    // passed to setLocation.
                    selbeZa.csiDrawMode drawMode = getCsiDrawMode();
                    csiObj.draw(drawMode);
                    redraw();
                }
            }
            else
            {
                // With bComplete set, the object goes through the data editor as a new record
                // (objID 0, IsNew true), and csiObj is the default the form starts from.
                frmDataEditor frmEditor = new frmDataEditor();
                frmEditor.config = new frmDataEditor.Config(component, csiObj.csiType());
                frmEditor.objID = 0;
                frmEditor.IsNew = true;
                frmEditor.defaultCsiObject = csiObj;

                // This branch uses a fresh request and the raw picked coordinates, without the
                // getGlobal offset. The caller's req is not touched here.
                csiObject.csiNewObjectRequest reqOut = new csiObject.csiNewObjectRequest();
                csiObj.setLocation(getCsiDrawMode(), point[0], point[1], 0, ref reqOut, 1);


                // The object is added and drawn only when the user confirms the dialog with OK.
                // Any other result leaves it unregistered.
                DialogResult result = frmEditor.ShowDialog();
                if (result == DialogResult.OK)
                {
                    component.addNewObject(csiObj);
                    // The new csiDrawMode is built from this view and its current drawmode, with
                    // both flags true. The same construction is used by the other insert methods.
                    selbeZa.csiDrawMode newDrawMode = new csiDrawMode(this, drawmode, true, true);
                    csiObj.draw(newDrawMode);
                }
            }
        }

        //oggetto lineare: esegue il prompt di un punto iniziale e finale
        public void insertNewObjectByLine(csiObject csiObj, bool bComplete)
        {
            // Keeps csiObj in a view field, so other view code can reach the object being placed
            // while getLine runs.
            this.csiObj = csiObj;
            setFocus();
            setMousePointer((int)(csiMouseCursor.Dialog));
            // activeJobType names the running command while the user picks. It is reset to empty
            // once both points are known.
            activeJobType = "CmdLine";
            // With no currentPoint, the start point is picked by the user. Otherwise currentPoint
            // is used, and it is written into the existing point1 array, so point1 must already
            // hold at least two elements.
            if (currentPoint == null)
            {
                point1 = getPoint();
                // A cancelled first pick restores the cursor and leaves before activeJobType is
                // cleared.
                if (point1 == null)
                {
                    setMousePointer((int)(csiMouseCursor.Default));
                    return;
                }
            } else {
                point1[0] = currentPoint.x;
                point1[1] = currentPoint.y;
            }
            // getLine receives point1 as the anchor and returns the end point. It returns null
            // when the pick yields nothing, and that case is handled below.
            point2 = getLine(point1);
            activeJobType = "";
            setMousePointer((int)(csiMouseCursor.Default));
            // Refreshing is switched off before the null check and setLocation. It is switched
            // back on only after a successful placement.
            component.setRefreshViews(false);
            if (point1 == null || point2 == null) return;
            // Unlike the point path, the line endpoints go to setLocation without the getGlobal
            // offset, and z is fixed at 0 for both ends.
            bool bOk = csiObj.setLocation(getCsiDrawMode(), point1[0], point1[1], 0, point2[0], point2[1], 0);
            if (!bOk) {
                MessageBox.Show("Impossibile inserire l'elemento: posizione errata");
                return;
            }
            component.setRefreshViews(true);
            //pannello controllo
            csiCheck check = csiObj.getCheck(csiObject.checkMode.insert);
            // An object whose getCheck returns null trips the assertion. The next line reads
            // bResult from the check, so a check object is required.
            System.Diagnostics.Trace.Assert(check != null, "l'oggetto " + csiObj.objectName() + " non ha implementato la getCheck()!");
            // The insert check can veto placement even after setLocation succeeded. The user then
            // sees check.status, and the object is never added.
            if (!check.bResult)
            {
                MessageBox.Show("Impossibile inserire l'elemento: " + check.status);
                return;
            }
            //aggiunta songiacenza
            component.addNewObject(csiObj);
            lastObject = csiObj;
            csiObj.draw(new csiDrawMode(this, drawmode, true, true));
            redraw();         
        }
        //oggetto poligonale: esegue il prompt multilinea
        public bool insertNewObjectByMultiline(csiObject csiObj, double width, bool bClose, bool bComplete, csiObject.csiNewObjectRequest req)
        {
            setFocus();
            this.bComplete = bComplete;
            // The fill mode is saved and set to 0 for the duration of the interactive command. It
            // is restored right after, whatever the command result.
            short fillmode = (short)getActiveFillMode();
            setActiveFillMode(0);
            setMousePointer((int)(csiMouseCursor.Dialog));
            // Snapping is configured by the object itself through osnapmode, using the current
            // draw mode.
            setOSSnap(csiObj.osnapmode(getCsiDrawMode()));            
            activeJobType = "CmdMultiLine";
            activeObjType = csiObj.csiType();
            // changeColorByStyle is called with the object before the command starts, so the
            // temporary lines are drawn in the object's style.
            changeColorByStyle(csiObj);
            
            // CmdMultiLine with "USER" lets the user draw the multiline. A true result means an
            // entity was created, which getLast then returns.
            bool result = CsiDraw.ActiveDocument.CommandAction.CmdMultiLine("USER");
            setMousePointer((int)(csiMouseCursor.Default));
            setActiveFillMode(fillmode);
            if (result) {
                object lastObj = getLast();
                // The vertex accessors are 1-based while the arrays are 0-based. With num = 3, i
                // runs 1 to 3 and fills x[0] to x[2], each shifted by the getGlobal offset.
                int num = (int) Entity.getMlineNumVertex(lastObj);
                double[] x = new double[num];
                double[] y = new double[num];
                csiRifInfo rifCoord = getGlobal();
                for (int i = 1; i <= num; i++) {
                    x[i - 1] = (double)Entity.getMLineVertexX(lastObj, (long)(i));
                    y[i - 1] = (double)Entity.getMLineVertexY(lastObj, (long)(i));
                    x[i - 1] -= rifCoord.x;
                    y[i - 1] -= rifCoord.y;
                }
                // z is passed as null, so only planar coordinates reach the object. The caller's
                // req is passed by reference and may be changed by setLocation.
                bool bOk = csiObj.setLocation(getCsiDrawMode(), x, y, null, ref req, 1);
                if (bOk) {
                    component.addNewObject(csiObj);
                    lastObject = csiObj;
                    csiObj.draw(new csiDrawMode(this, drawmode, true, true));
                    // The temporary CAD entity is erased on both outcomes; only the csi object
                    // remains as its drawn replacement.
                    Entity.erase(lastObj);
                    lastObj = null;
                }
                else {
                    // On a failed placement the temporary entity is still erased, and the view is
                    // redrawn to clear it from the screen.
                    Entity.erase(lastObj);
                    lastObj = null;
                    redraw();
                }

                activeJobType = "";
                clearSelection(1);
                addSelection(1, lastObj);
                // true reports only that the CAD command finished with an entity, even when
                // setLocation rejected the geometry.
                return true;
            }
            return false;   //selezione nulla
        }
        //polilinea: esegue il prompt multi-linea e acquisisce tutti i vertici della polilinea
        public bool insertNewObjectByPolyline(csiObject csiObj, bool bClose, bool bComplete, csiObject.csiNewObjectRequest req)
        {
            setFocus();
            this.bComplete = bComplete;
            short fillmode = (short)getActiveFillMode();
            setActiveFillMode(0);
            setMousePointer((int)(csiMouseCursor.Dialog));
            // With bMap set, the object's snap mode is not applied and the current snap setting
            // stays in force.
            if (!bMap) {
                setOSSnap(csiObj.osnapmode(getCsiDrawMode()));                
            }
            activeJobType = "CmdPolyLine";
            activeObjType = csiObj.csiType();
            changeColorByStyle(csiObj);
            
            // Same flow as the multiline method, but CmdPolyLine is used and the polyline vertex
            // accessors read the result, again 1-based.
            bool result = CsiDraw.ActiveDocument.CommandAction.CmdPolyLine("USER");
            setMousePointer((int)(csiMouseCursor.Default));
            setActiveFillMode(fillmode);
            if (result) {
                object lastObj = getLast();
                int num = (int)Entity.getPlineNumVertex(lastObj);
                double[] x = new double[num];
                double[] y = new double[num];
                csiRifInfo rifCoord = getGlobal();
                for (int i = 1; i <= num; i++) {
                    x[i - 1] = Entity.getPLineVertexX(lastObj, (long)(i));
                    y[i - 1] = Entity.getPLineVertexY(lastObj, (long)(i));
                    x[i - 1] -= rifCoord.x;
                    y[i - 1] -= rifCoord.y;
                }
                // Offset-corrected vertices are passed with z as null, exactly as in the multiline
                // method.
                bool bOk = csiObj.setLocation(getCsiDrawMode(), x, y, null, ref req, 1);
                if (bOk) {
                    component.addNewObject(csiObj);
                    lastObject = csiObj;
                    csiObj.draw(new csiDrawMode(this, drawmode, true, true));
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
                // As in the multiline method, true means the command produced an entity, not that
                // an object was added.
                return true;
            }
            return false;   //selezione nulla
        }
        //polilinee: esegue la selezione di una o più polilinee e le memorizza
        public bool insertNewObjectsFromPolylines(int ot_type, bool bClose, bool bComplete, csiObject.csiNewObjectRequest req)
        {
            prompt("Seleziona le polilinee:");
            // getUserSelection returns null when nothing is selected. The method then skips all
            // work but still returns true.
            vdSelection sel = CsiDraw.ActiveDocument.ActionUtility.getUserSelection();
            prompt("");
            if (sel != null)
            {
                selbeZa.csiDrawMode selDrawMode = new csiDrawMode(this, drawmode, true, true);
                for (int i = 1; i <= sel.Count; i++) {
                    vdFigure figure = sel[i - 1];
                    // The first selected figure that is not a polyline stops the whole import with
                    // false. Objects already created for earlier figures stay registered, and the
                    // final Redraw is skipped.
                    if (!Entity.getType(figure).Equals(typePolyline)) {
                        selbeZa.csiActionCommand.ShowMessage(component, this, "L'elemento selezionato non è una polilinea");
                        return false;
                    }
                    // Each polyline gets its own new object of type ot_type, prepared by
                    // createDataRow and then setDefault before its location is set.
                    csiObject csiObj = component.getObject(ot_type);
                    csiObj.createDataRow();
                    csiObj.setDefault();
                    vdPolyline pLine = figure as vdPolyline;
                    double[] x = new double[pLine.VertexList.Count];
                    double[] y = new double[pLine.VertexList.Count];
                    double[] z = new double[pLine.VertexList.Count];
                    // All vertices, z included, are copied as they are, with no getGlobal offset.
                    // This differs from the interactive polyline path.
                    for (int j = 1; j <= pLine.VertexList.Count; j++)
                    {
                        x[j - 1] = pLine.VertexList[j - 1].x;
                        y[j - 1] = pLine.VertexList[j - 1].y;
                        z[j - 1] = pLine.VertexList[j - 1].z;
                    }
                    // i, the 1-based position in the selection, goes to setLocation as its last
                    // argument.
                    bool bOk = csiObj.setLocation(selDrawMode, x, y, z, ref req, i);
                    if (bOk)
                    {
                        component.addNewObject(csiObj);
                        lastObject = csiObj;
                        csiObj.draw(selDrawMode);
                    }
                }
                // A single Redraw(true) after the loop repaints the document once instead of once
                // per figure.
                CsiDraw.ActiveDocument.Redraw(true);
            }
            return true;
        }
        //punti multipli: estrae i punti da una selezione multipla di entità
        public bool insertNewObjectsPointsByEntities(int ot_type, bool bClose, bool bComplete, csiObject.csiNewObjectRequest req)
        {
            prompt("Seleziona le entità:");
            // The selection is kept in the _selset field because importBySel reads it from there
            // instead of taking a parameter.
            _selset = CsiDraw.ActiveDocument.ActionUtility.getUserSelection();
            prompt("");

            if (_selset != null)
            {

                // The user confirms the number of selected elements first. Declining returns false
                // before any import state is set.
                if (!selbeZa.csiActionCommand.ShowQueryYesNo(component, this, "Importare " + _selset.Count.ToString() + " elementi?"))
                {
                    return false;
                }

                // These fields hand the arguments to importBySel, so they must be assigned before
                // the call. They keep their values afterwards.
                import_ot_type = ot_type;
                import_bClose = bClose;
                import_bComplete = bComplete;
                import_req = req;
                this.importBySel();

                // Removing the source figures is optional and runs only after the import. Each
                // figure of _selset is taken out of the active layout's entity list.
                if (selbeZa.csiActionCommand.ShowQueryYesNo(component, this, "Vuoi eliminare gli elementi originari?"))
                {
                    foreach (VectorDraw.Professional.vdPrimaries.vdFigure figure in _selset)
                    {
                        CsiDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(figure);
                    }

                }

            }
            return true;
        }

        //funzione di importazione
        public bool importBySel()
        {
            // The parameters come from fields set by insertNewObjectsPointsByEntities. Calling
            // this method on its own uses whatever _selset and import_* hold.
            int ot_type = import_ot_type;
            csiObject.csiNewObjectRequest req = import_req;


            // Counts created objects only so the closing redraw can be skipped when nothing was
            // imported.
            int n_imported_objs = 0;
            csiDrawMode selDrawMode = new csiDrawMode(this, drawmode, true, true);
            for (int i = 1; i <= _selset.Count; i ++)
            {
                VectorDraw.Professional.vdPrimaries.vdFigure figure = _selset[i - 1];
            
                selbeZa.point3D point = null;

                // getTipoEntita classifies each figure once. Figures that match none of the
                // branches below produce no object.
                string tipo_entita = this.getTipoEntita(figure);
                if (tipo_entita.Equals("insert")) //è un punto quotato?
                { 
                    VectorDraw.Professional.vdFigures.vdInsert insertFigure = figure as vdInsert;
                    // For a block insert, z comes from the first attribute's text when attributes
                    // exist. Otherwise it comes from the first extended property value, converted
                    // from string. x and y come from the insertion point.
                    if (insertFigure.Attributes.Count > 0)
                    {
                        try
                        {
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
                        // Text entities count as elevation labels: the whole text is parsed as z
                        // and placed at the text's insertion point.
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
                        // A 3D face becomes one point at the mean of its vertices. For example,
                        // vertices (0,0,0), (2,0,0), (2,2,4) and (0,2,4) give (1,1,2).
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
                    // A bounding box whose ZMin and ZMax are both exactly 0 marks a flat polyline.
                    // Its vertex heights are then read from the territory object through getZ in
                    // uSdM.m units instead of from the vertices.
                    bool isBbox2D = (pline.BoundingBox.ZMin == 0.0 && pline.BoundingBox.ZMax == 0.0);
                    csiTerritorio csiTer = (csiTerritorio)component.getTerritorio();

                    //acquisizione di tutti i vertici della polilinea
                    try
                    {
                        // Every vertex becomes a separate object, and all of them share the figure
                        // index i. An exception stops the rest of this polyline, but objects
                        // already added remain.
                        foreach (Vertex vert in pline.VertexList)
                        {
                            csiObject csiObj = component.getObject(ot_type);
                            csiObj.createDataRow();
                            csiObj.setDefault();
                            double z = vert.z;
                            if (isBbox2D)  //se la bbox della polilinea appartiene a X-Y, acquisisco la Z dal territorio
                            {
                                z = csiTer.getZ(vert.x, vert.y, selbeZa.uSdM.m);
                            }
                            csiObj.setLocation(selDrawMode, vert.x, vert.y, z, ref req, i);

                            component.addNewObject(csiObj);
                            lastObject = csiObj;
                            csiObj.draw(selDrawMode);
                            n_imported_objs++;
                        }
                    }
                    catch { }
                
                }
                else if (tipo_entita.Equals("line"))
                {
                    // A line yields two objects, one at each end point, each keeping its own z.
                    VectorDraw.Professional.vdFigures.vdLine line = figure as vdLine;
                
                    try
                    {
                        csiObject csiObj = component.getObject(ot_type);
                        csiObj.createDataRow();
                        csiObj.setDefault();
                        csiObj.setLocation(selDrawMode, line.StartPoint.x, line.StartPoint.y, line.StartPoint.z, ref req, i);
                        component.addNewObject(csiObj);
                        lastObject = csiObj;
                        csiObj.draw(selDrawMode);
                        n_imported_objs++;
                        csiObj = component.getObject(ot_type);
                        csiObj.createDataRow();
                        csiObj.setDefault();
                        csiObj.setLocation(selDrawMode, line.EndPoint.x, line.EndPoint.y, line.EndPoint.z, ref req, i);
                        component.addNewObject(csiObj);
                        lastObject = csiObj;
                        csiObj.draw(selDrawMode);
                        n_imported_objs++;
                    }
                    catch { }
                
                }
                

                // point is set only by the insert, point and text branches and the 3D face
                // average. It becomes a single object here.
                if (point != null)
                {

                    csiObject csiObj = component.getObject(ot_type);
                    csiObj.createDataRow();
                    csiObj.setDefault();
                    csiObj.setLocation(selDrawMode, point.x, point.y, point.z, ref req, i);
                    component.addNewObject(csiObj);
                    lastObject = csiObj;
                    csiObj.draw(selDrawMode);
                    n_imported_objs++;
                }

                // Progress is i as a percentage of the selection size, truncated by the int cast.
                // For example, i = 3 of 8 gives 37.5, stored as 37.
                component.executeProcess = ((int)((((double)i) / ((double)_selset.Count)) * 100));
                component.executeProcessLabel = "importazione elemento " + i.ToString();
            }

            if (n_imported_objs > 0)
                CsiDraw.ActiveDocument.Redraw(true);
            

            return true;
        }

        //punti multipli: estrae i punti da un layer
        public bool insertNewObjectsPointsByLayer(int ot_type, bool bClose, bool bComplete, csiObject.csiNewObjectRequest req)
        {

            // Layer names are listed in document order. The first one is offered as the default in
            // the input list.
            List<string> table_layers = new List<string>();
            foreach (vdLayer layer in CsiDraw.ActiveDocument.Layers)
            {
                table_layers.Add(layer.Name);
            }

            if (table_layers.Count == 0) return false;

            string sel_layer = csiActionCommand.getInputList(component, this, "Seleziona layer", table_layers.ToArray(), table_layers[0], 0);

            // An empty string from getInputList counts as no choice and ends the method with
            // false.
            if (sel_layer.Equals("")) return false;


            // The selection is built from code instead of a user pick. SetUnRegisterDocument ties
            // it to the active document, and FilterSelect fills it with the entities whose layer
            // matches the filter.
            vdSelection sel = new vdSelection("entities_bylayer");
            sel.SetUnRegisterDocument(CsiDraw.ActiveDocument);

            VectorDraw.Professional.vdObjects.vdFilterObject FO = new VectorDraw.Professional.vdObjects.vdFilterObject();
            FO.Layers.Add(sel_layer);

            sel.FilterSelect(FO);


            int n_imported_objs = 0;
            if (sel != null)
            {
                csiDrawMode selDrawMode = new csiDrawMode(this, drawmode, true, true);
                for (int i = 1; i <= sel.Count; i++)
                {
                    // At most 5000 entities of the layer are processed. The loop stops at i =
                    // 5001, and later entities are ignored.
                    if (i > 5000)
                        break;

                    VectorDraw.Professional.vdPrimaries.vdFigure figure = sel[i - 1];

                    selbeZa.point3D point = null;

                    if (this.getTipoEntita(figure).Equals("insert")) //è un punto quotato?
                    { 
                        VectorDraw.Professional.vdFigures.vdInsert insertFigure = figure as vdInsert;
                        // In this method an insert is read only through its attributes. Inserts
                        // carrying only extended properties create no object here, and there is no
                        // 3D face branch.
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
                        // Flat polylines take their heights from the territory, as in importBySel.
                        bool isBbox2D = (pline.BoundingBox.ZMin == 0.0 && pline.BoundingBox.ZMax == 0.0);
                        csiTerritorio csiTer = (csiTerritorio)component.getTerritorio();

                        //acquisizione di tutti i vertici della polilinea
                        try
                        {
                            foreach (Vertex vert in pline.VertexList)
                            {
                                csiObject csiObj = component.getObject(ot_type);
                                csiObj.createDataRow();
                                csiObj.setDefault();
                                double z = vert.z;
                                if (isBbox2D)  //se la bbox della polilinea appartiene a X-Y, acquisisco la Z dal territorio
                                {
                                    z = csiTer.getZ(vert.x, vert.y, selbeZa.uSdM.m);
                                }
                                csiObj.setLocation(selDrawMode, vert.x, vert.y, z, ref req, i);

                                component.addNewObject(csiObj);
                                lastObject = csiObj;
                                csiObj.draw(selDrawMode);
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
                            csiObject csiObj = component.getObject(ot_type);
                            csiObj.createDataRow();
                            csiObj.setDefault();
                            csiObj.setLocation(selDrawMode, line.StartPoint.x, line.StartPoint.y, line.StartPoint.z, ref req, i);
                            component.addNewObject(csiObj);
                            lastObject = csiObj;
                            csiObj.draw(selDrawMode);
                            n_imported_objs++;
                            csiObj = component.getObject(ot_type);
                            csiObj.createDataRow();
                            csiObj.setDefault();
                            csiObj.setLocation(selDrawMode, line.EndPoint.x, line.EndPoint.y, line.EndPoint.z, ref req, i);
                            component.addNewObject(csiObj);
                            lastObject = csiObj;                                     
                            csiObj.draw(selDrawMode);
                            n_imported_objs++;
                        }
                        catch { }

                    }

                    if (point != null)
                    {

                        csiObject csiObj = component.getObject(ot_type);
                        csiObj.createDataRow();
                        csiObj.setDefault();
                        csiObj.setLocation(selDrawMode, point.x, point.y, point.z, ref req, i);
                        component.addNewObject(csiObj);
                        lastObject = csiObj;
                        n_imported_objs++;
                    }

                }

                if (n_imported_objs > 0)
                    CsiDraw.ActiveDocument.Redraw(true);

            }
            // true is returned whether or not anything was imported. Only an empty layer list or
            // an empty choice give false.
            return true;    //no error
        }



        //polilinee: fa l'epslosione di una entità
        public bool insertNewObjectsPolylinesByEntities(int ot_type, bool bClose, bool bComplete, csiObject.csiNewObjectRequest req)
        {
            // Unlike the two point methods, this one has a rectangle branch. It also asks no
            // confirmation and never removes the source figures.
            prompt("Seleziona le entità:");
            vdSelection sel = CsiDraw.ActiveDocument.ActionUtility.getUserSelection();
            prompt("");
            int n_imported_objs = 0;
            if (sel != null)
            {
                csiDrawMode selDrawMode = new csiDrawMode(this, drawmode, true, true);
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
                        // Polylines are still split into one object per vertex here. Only
                        // rectangles produce a single multi-vertex object.
                        bool isBbox2D = (pline.BoundingBox.ZMin == 0.0 && pline.BoundingBox.ZMax == 0.0);
                        csiTerritorio csiTer = (csiTerritorio)component.getTerritorio();

                        //acquisizione di tutti i vertici della polilinea
                        try
                        {
                            foreach (Vertex vert in pline.VertexList)
                            {
                                csiObject csiObj = component.getObject(ot_type);
                                csiObj.createDataRow();
                                csiObj.setDefault();
                                double z = vert.z;
                                if (isBbox2D)  //se la bbox della polilinea appartiene a X-Y, acquisisco la Z dal territorio
                                {
                                    z = csiTer.getZ(vert.x, vert.y, selbeZa.uSdM.m);
                                }
                                csiObj.setLocation(selDrawMode, vert.x, vert.y, z, ref req, i);

                                component.addNewObject(csiObj);
                                lastObject = csiObj;
                                csiObj.draw(selDrawMode);
                                n_imported_objs++;
                            }
                        }
                        catch { }

                    }
                    else if (this.getTipoEntita(figure).Equals("rectangle")) 
                    {
                        VectorDraw.Professional.vdFigures.vdRect rect = figure as vdRect;
                        csiTerritorio csiTer = (csiTerritorio)component.getTerritorio();
                        
                        try
                        {
                            // The four corners go counterclockwise from the insertion point. For
                            // example, insertion (10,20), width 5 and height 3 give (10,20),
                            // (15,20), (15,23) and (10,23), with z taken from the two-argument
                            // point3D constructor.
                            csiObject csiObj = component.getObject(ot_type);
                            csiObj.createDataRow();
                            csiObj.setDefault();
                            System.Collections.Generic.List < point3D > pts = new List<point3D>();
                            pts.Add(new point3D(rect.InsertionPoint.x, rect.InsertionPoint.y));
                            pts.Add(new point3D(rect.InsertionPoint.x + rect.Width, rect.InsertionPoint.y));
                            pts.Add(new point3D(rect.InsertionPoint.x + rect.Width, rect.InsertionPoint.y + rect.Height));
                            pts.Add(new point3D(rect.InsertionPoint.x, rect.InsertionPoint.y + rect.Height));
                            // getX3D, getY3D and getZ3D split the corner list into the parallel
                            // arrays that setLocation expects.
                            csiObj.setLocation(selDrawMode, point3D.getX3D(pts.ToArray()), point3D.getY3D(pts.ToArray()), point3D.getZ3D(pts.ToArray()), ref req, i);

                            component.addNewObject(csiObj);
                            lastObject = csiObj;
                            csiObj.draw(selDrawMode);
                            
                        }
                        catch { }


                    }
                    else if (this.getTipoEntita(figure).Equals("line"))
                    {
                        VectorDraw.Professional.vdFigures.vdLine line = figure as vdLine;

                        try
                        {
                            csiObject csiObj = component.getObject(ot_type);
                            csiObj.createDataRow();
                            csiObj.setDefault();
                            csiObj.setLocation(selDrawMode, line.StartPoint.x, line.StartPoint.y, line.StartPoint.z, ref req, i);
                            component.addNewObject(csiObj);
                            lastObject = csiObj;
                            csiObj.draw(selDrawMode);
                            n_imported_objs++;
                            csiObj = component.getObject(ot_type);
                            csiObj.createDataRow();
                            csiObj.setDefault();
                            csiObj.setLocation(selDrawMode, line.EndPoint.x, line.EndPoint.y, line.EndPoint.z, ref req, i);
                            component.addNewObject(csiObj);
                            lastObject = csiObj;                    
                            csiObj.draw(selDrawMode);
                            n_imported_objs++;
                        }
                        catch { }

                    }
                    
                    if (point != null)
                    {

                        csiObject csiObj = component.getObject(ot_type);
                        csiObj.createDataRow();
                        csiObj.setDefault();
                        csiObj.setLocation(selDrawMode, point.x, point.y, point.z, ref req, i);
                        component.addNewObject(csiObj);
                        lastObject = csiObj;
                        csiObj.draw(selDrawMode);
                        n_imported_objs++;
                    }

                }

                if (n_imported_objs > 0)
                    CsiDraw.ActiveDocument.Redraw(true);

            }
            // Returns true in every case, including an empty or cancelled selection.
            return true;    //no error
        }

        // rettangolo: esegue il prompt dell'angolo
        public bool insertNewObjectByRectangle(csiObject csiObj, bool bComplete)
        {
            setFocus();
            this.bComplete = bComplete;
            setMousePointer((int)(csiMouseCursor.Dialog));
            setOSSnap(csiObj.osnapmode(getCsiDrawMode()));
            activeJobType = "CmdRect";
            setActiveFillMode(0);
            bool result = false;
            // With no currentPoint the user picks both corners. Otherwise the first corner is
            // taken from currentPoint and written into the existing point1 array, which must
            // already hold at least two elements.
            if (currentPoint == null)
            {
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
            setMousePointer((int)(csiMouseCursor.Default));
            if (result)
            {
                // The rectangle entity is read back as insertion point, width and height, and its
                // corners are rebuilt in the same counterclockwise order as in the batch rectangle
                // branch. No getGlobal offset is applied.
                object lastObj = getLast();
                double[] x = new double[4];
                double[] y = new double[4];
                x[0] = Entity.getRectInsertion(lastObj)[0];
                y[0] = Entity.getRectInsertion(lastObj)[1];
                x[1] = x[0] + Entity.getRectWidth(lastObj);
                y[1] = y[0];
                x[2] = x[0] + Entity.getRectWidth(lastObj);
                y[2] = y[0] + Entity.getRectHeight(lastObj);
                x[3] = x[0];
                y[3] = y[0] + Entity.getRectHeight(lastObj);
                // A fresh request is used because this method receives none from its caller.
                csiObject.csiNewObjectRequest req = new csiObject.csiNewObjectRequest();
                bool bOk = csiObj.setLocation(getCsiDrawMode(), x, y, null, ref req, 1);
                if (bOk)
                {
                    component.addNewObject(csiObj);
                    lastObject = csiObj;
                    csiObj.draw(new csiDrawMode(this, drawmode, true, true));
                    // The temporary rectangle entity is erased whether or not setLocation accepted
                    // the corners.
                    Entity.erase(lastObj);
                    lastObj = null;
                }
                else
                {
                    Entity.erase(lastObj);
                    lastObj = null;
                    redraw();
                }

                // true means the RECT command produced an entity, not that an object was added.
                return true;
            }
            return false;   //selezione nulla
        }
        // cerchio: esegue il prompt del centro e del raggio
        public bool insertNewObjectByCircle(csiObject csiObj, bool bComplete)
        {
            setFocus();
            this.bComplete = bComplete;
            setMousePointer((int)(csiMouseCursor.Dialog));
            setOSSnap(csiObj.osnapmode(getCsiDrawMode()));
            activeJobType = "CmdCircle";
            setActiveFillMode(0);
            bool result = commandAction("CIRCLE");
            activeJobType = "";
            setMousePointer((int)(csiMouseCursor.Default));
            if (result)
            {
                object lastObj = getLast();
                // Centre and radius are read from the temporary circle entity. calcCoordsCircle
                // takes the diameter, so a radius of 5 is passed as 10.
                double x0 = Entity.getCircleCenterPoint(lastObj)[0];
                double y0 = Entity.getCircleCenterPoint(lastObj)[1];
                double d = Entity.getCircleRadius(lastObj);
                //ottiene gla coordinate equispaziate
                point3D[] point3D = selbeZa.shapes.calcCoordsCircle(x0, y0, d * 2);
                double[] x = new double[point3D.Length];
                double[] y = new double[point3D.Length];
                // The returned points are copied into x and y arrays with the same 1-based loop
                // pattern. Their z values are dropped.
                for (int l = 1; l <= point3D.Length; l++)
                {
                    x[l - 1] = point3D[l-1].x;
                    y[l - 1] = point3D[l-1].y;
                }

                csiObject.csiNewObjectRequest req = new csiObject.csiNewObjectRequest();
                // The result of setLocation is not tested here. The object is added and drawn
                // after any call, and true is returned.
                csiObj.setLocation(getCsiDrawMode(), x, y, null, ref req, 1);
                component.addNewObject(csiObj);
                lastObject = csiObj;
                csiObj.draw(new csiDrawMode(this, drawmode, true, true));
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

    #endregion "edsCADView"
}
