/*
 * Declares the view contracts for a model's windows: IEdsView covers refresh, activation and MDI
 * toggling, IEdsDrawView extends it with layers, links to model objects and pen, colour and text
 * settings, and IEdsCADView and IEdsGISView each extend IEdsDrawView with the primitives of a CAD
 * drawing or a geographic map. IEdsChartView is empty and does not inherit IEdsView. ZoomMode is
 * the argument of the CAD zoom command. The generic namespace is imported for the attribute
 * dictionary of addBlock3d and the point list of getPointsOnLayer.
 */
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// Vista di un modello (CAD, GIS, grafici): aggiornamento e rigenerazione
    /// </summary>
    public interface IEdsView
    {
        /// <summary>
        /// two overloads: one takes no argument, the other a csiObject.
        /// </summary>
        void RefreshView();
        void RefreshView(csiObject obj);
        int getTypeView();
        /// <summary>
        /// IEdsListView declares the same signature, so a class implementing both interfaces
        /// satisfies both with one public getObjType.
        /// </summary>
        int getObjType();
        void ActivateView();
        void ToogleMDI();
    }

    /// <summary>
    /// Vista in cui gli oggetti del modello si disegnano: layer, collegamenti agli oggetti, penna e colore
    /// </summary>
    public interface IEdsDrawView : IEdsView
    {
        void regen();
        void redraw();
        void onAction(string key);
        void onChildAction(string key);
        void onCreate(string tag);
        csiDrawMode getCsiDrawMode();
        string getCsiObject();
        object getObjectDraw();
        /// <summary>
        /// style defaults to 0 and bOn to true; C# takes these defaults from the interface when a
        /// call goes through it, whatever defaults the implementing class declares.
        /// </summary>
        void addLayer(string Name, csiColor color, int style = 0, bool bOn = true);
        string changeLayer(string Name);
        bool isOnLayer(string Name);
        bool isFrozenLayer(string Name);
        void eraseLayers(string[] names);
        /// <summary>
        /// a link is set either as a string or as an object type plus id, while removeLink only has
        /// the type-and-id form.
        /// </summary>
        void setLink(string link);
        void setLink(int ot_type, int objID);
        void removeLink(int ot_type, int objID);
        void setTooltip(string s);
        csiColor setColor(csiColor color);
        csiColor getColor();
        PenStyle setPenStyle(PenStyle ps);
        double getPenWidth();
        void setPenWidth(double width);
        void setTextHeight(double h);
        void setTextJustify(HTextJustifyStyle hmode, VTextJustifyStyle vmode);
        void setHatch(string hatchBlock, double hatchScale, double hatchAngle);
        void setMisure(double factor, int dec);
    }

    /// <summary>
    /// Vista CAD: primitive 2D e 3D, quote, blocchi e riferimento globale
    /// </summary>
    public interface IEdsCADView : IEdsDrawView
    {
        /// <summary>
        /// the global reference comes either as a csiRifInfo or as origin, scale and angle;
        /// getGlobal returns it only as a csiRifInfo.
        /// </summary>
        void setGlobal(csiRifInfo rif);
        void setGlobal(double x, double y, double scale, double angle);
        csiRifInfo getGlobal();
        void setRotation(double angle);
        void setLTScale(double scale);
        string setTextStyle(string style);
        void setFill(csiColor brushColor, string brushHatch, int trasparency);
        void setActiveMLStyle(string style);
        void setLinkModel(int model);
        void setViewMode(int ot_type, int mode);
        void setObjectSel(csiObject obj);
        int getDrawMode();
        string[] getLayers();
        void activateTheme(bool active);
        /// <summary>
        /// IEdsListView also declares a parameterless void onTags, so one public method in a class
        /// implementing both satisfies both.
        /// </summary>
        void onTags();
        double[] getRectangle(string label);
        /// <summary>
        /// out link must be assigned by any implementation before it returns normally, so callers
        /// can always read it after the call.
        /// </summary>
        point3D[] selectObjectPolyline(string title, bool bDelete, out string link);
        void sendToBack();
        void addLine(double x1, double y1, double x2, double y2);
        void addText(double x, double y, string text, double h);
        void addMText(double x, double y, string text, double h);
        void addCircle(double x, double y, double r);
        void addArc(double x, double y, double r, double startAngle, double endAngle);
        void addRectangle(csiColor color, string hatch, double x, double y, double w, double h, double angle);
        void addRectangle3D(double x, double y, double z, double l, double b, double h, double angle);
        void addInfinityLine(double x, double y, double angle);
        void addPolyline(csiColor color, string hatch, point2D[] points, bool bClose);
        void polyline(csiColor color, string hatch, Polygon pl);
        void addLeader(double[] points, string text, double dimFreccia, double dimText);
        void addAttrib(string name, string value);
        /// <summary>
        /// the three overloads add link and bSetOrigin, then an attribute dictionary; each returns
        /// a string.
        /// </summary>
        string addBlock3d(double x, double y, double z, string block, double scaleX, double scaleY, double rotation);
        string addBlock3d(double x, double y, double z, string block, double scaleX, double scaleY, double rotation, string link, bool bSetOrigin);
        string addBlock3d(double x, double y, double z, string block, double scaleX, double scaleY, double rotation, string link, bool bSetOrigin, Dictionary<string, string> attributes);
        bool addBlockClipped(double x, double y, string block, double xscale, double yscale, double angle, point3D[] boundary);
        void addCilindro(double x, double y, double z, double r, double h);
        void add3DPipe(double[,] points, double radius);
        void add3DWall(double[,] points, double width, double height);
        void add3DPolyface(point3D[] points, int[,] faces, string[] trasforms, csiColor color);
        void addSolidoEstruso(double[,] path, double thickness);
        /// <summary>
        /// only the overload with holes and holesCount returns an int; this one returns nothing.
        /// </summary>
        void addGroundSurface(double[,] points, int count, bool bShow, bool bCurveLivello, double passoCurve);
        int addGroundSurface(double[,] points, int count, bool bShow, bool bCurveLivello, double passoCurve, double[,] holes, int holesCount);
        /// <summary>
        /// the plain, 3D and multiline polylines share a Start, Add, End naming; Start takes
        /// colour, hatch and a point count.
        /// </summary>
        void polylineStart(csiColor color, string hatch, int count);
        void polylineAdd(double x, double y);
        void polylineEnd(bool bClose);
        void polyline3DStart(csiColor color, string hatch, int count);
        void polyline3DAdd(double x, double y, double z);
        /// <summary>
        /// the 3D and multiline End forms return a string and have a second overload with a
        /// SplineFlag.
        /// </summary>
        string polyline3DEnd(bool bClose);
        string polyline3DEnd(bool bClose, int SplineFlag);
        void multiline3DStart(csiColor color, string hatch, int count);
        void multiline3DAdd(double x, double y, double z);
        string multiline3DEnd(bool bClose);
        string multiline3DEnd(bool bClose, int SplineFlag);
        /// <summary>
        /// misure is a params array, so callers may list any number of values, or none, in which
        /// case it arrives as an empty array.
        /// </summary>
        void misureH(double x, double y, double offset, params double[] misure);
        void misureV(double x, double y, double offset, params double[] misure);
        void setDimension(double x1, double y1, double x2, double y2, double xText, double yText);
        double[] getBoundingBox(bool bRel);
        double getZSurface(double x, double y);
        List<point3D> getPointsOnLayer(string layer, bool b3D);
        bool checkFilterColor();
        csiColor getFilterColor(double value);
        int getFilterColorObject();
        string getFilterColorParameter();
        csiColor getNotFilterColor();
        void zoom(ZoomMode mode);
        void toogleCommandLine();
        void insertView();
        void save();
        void saveAs();
        void onCadCommand(string cmd);
        void onViewModeCommand(int viewMode, string viewModeName);
        void onTema();
        void onDataExplorer();
        void changeTipologie();
        void changeCADOptions(int mode);
        void setLayers();
        void setPointStyles();
        void setTextStyles();
        void setDimStyles();
        void setMLineStyles();
        void setOSNAP();
        void setBackground();
        void toogleBackground();
        void startFilterColor();
        void getPosition();
        void getDist();
        void viewExternalEditor();
        void viewDefaultEditor();
        void viewObjectOption();
        void viewPropertyObject(bool bCtrl);
        void goFirst();
        void goPrevious();
        void goNext();
        void goLast();
        void pan();
        void print();
        void export();
        csiObjectLink getLastObject();
    }

    /// <summary>
    /// Modi di zoom della vista CAD: finestra, estensione, avvicina, allontana, precedente
    /// </summary>
    public enum ZoomMode
    {
        /// <summary>
        /// values follow declaration order, zoomW 0 to zoomP 4, so inserting or moving a member
        /// changes the number of every later one.
        /// </summary>
        zoomW,
        zoomE,
        zoomIn,
        zoomOut,
        zoomP
    }

    /// <summary>
    /// Vista GIS (mappa): punti, polilinee e poligoni in coordinate geografiche
    /// </summary>
    public interface IEdsGISView : IEdsDrawView
    {
        /// <summary>
        /// latitude comes before longitude; the Bitmap type is written in full because
        /// System.Drawing is not imported.
        /// </summary>
        void addPoint(double lat, double lng, System.Drawing.Bitmap image);
        /// <summary>
        /// takes an int width and no hatch, unlike the CAD addPolyline; the two interfaces are
        /// siblings, so a class implementing both needs both overloads.
        /// </summary>
        void addPolyline(csiColor color, int width, point2D[] points);
        void addPolygon(csiColor color, csiColor brushColor, string brushHatch, point2D[] points);
        void onEraseCurrentSelection();
        void onModifyCurrentSelection();
        void onChangeTypeMap();
        void ZoomToContainer();
        void ToogleContainer();
        void SetToContainer();
        void ExportToGE();
    }

    /// <summary>
    /// Vista dei grafici
    /// </summary>
    public interface IEdsChartView
    {
    }
}
