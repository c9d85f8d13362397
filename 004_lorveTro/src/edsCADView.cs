/*
 * Wraps a VectorDraw control as one CAD view of a component's object and keeps the view's state in
 * public and private fields. After construction, setDraw must hand over the controls and form,
 * because every drawing method works on CsiDraw.ActiveDocument. createNewFile or loadExistentFile
 * choose and open a drawing; createDraw then sets layout limits from the object's bounds, loads
 * optional raster and DEM images on their own layers, and resets the transform fields. The text,
 * color, fill, hatch and layer helpers set the document's active pen, text style and hatch
 * properties, which entities added later pick up. The color-map helpers turn numeric values or
 * indices into colors for thematic display.
 */
using System;
using System.Windows.Forms;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdPrimaries;
using selbeZa;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Serialize;
using System.IO;
using System.Collections.Generic;
using static selbeZa.GIS;

namespace lorveTro
{
    public partial class edsCADView : IEdsCADView, IEdsDrawView, IEdsView, IDisposable
    {
        /// <summary>
        /// Declares the Win32 mouse_event entry point in user32, which synthesizes mouse button
        /// input; the flag constants below are the button codes it takes.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern void mouse_event(long dwFlags, long dx, long dy, long cButtons, long dwExtraInfo);

        private const int MOUSEEVENTF_LEFTDOWN = 0x2;
        private const int MOUSEEVENTF_LEFTUP = 0x4;
        private const int MOUSEEVENTF_RIGHTDOWN = 0x8;
        private const int MOUSEEVENTF_RIGHTUP = 0x10;

        /// <summary>
        /// VectorDraw entity type names, compared against entity type strings; typeRect and
        /// typeRectangle hold the same value.
        /// </summary>
        public const string typeMText = "vdMText";
        public const string typeText = "vdText";
        public const string typeInsert = "vdInsert";
        public const string typeLine = "vdLine";
        public const string typePolyline = "vdPolyline";
        public const string typeMultiline = "vdMultiline";
        public const string typeCircle = "vdCircle";
        public const string typeArc = "vdArc";
        public const string typeEllipse = "vdEllipse";
        public const string typeRect = "vdRect";
        public const string typeDimension = "vdDimension";
        public const string typeImage = "vdImage";
        public const string typePoint = "vdPoint";
        public const string typeRectangle = "vdRect";
        public const string typeLayer = "vdLayer";
        public const string typeLeader = "vdLeader";
        public const string typeInfinityLine = "vdInfinityLine";
        public const string typePolyface = "vdPolyface";
        public const string type3DFace = "vd3DFace";

        /// <summary>
        /// Primary drawing control; every document operation in this class goes through
        /// CsiDraw.ActiveDocument, so it must be set through setDraw before any other call.
        /// </summary>
        public VectorDrawBaseControl CsiDraw;
        public VectorDrawBaseControl CsiDraw2;
        public string FileName;
        /// <summary>
        /// Origin offset and rotation of the view's coordinate transform; createDraw resets them to
        /// zero and GlobalScala to 1 for each new drawing.
        /// </summary>
        private double GlobalOx;
        private double GlobalOy;
        private double GlobalOz;
        private double GlobalAlpha;
        public bool bSfondo;
        public bool bMap;
        public System.Windows.Forms.Form form;
        public csiComponent component;
        /// <summary>
        /// tipo di oggetto visualizzato usualemte a ogetto csiCadInfo
        /// </summary>
        public int ot_type;
        /// <summary>
        /// ID dell'oggetto attivo nella vista
        /// </summary>
        public int objID;
        /// <summary>
        /// indica se è attiva la modalità per visualizzare tutta la gerarchia (es. viabilita stradale: tutte le ivie)
        /// </summary>
        public bool bShowChildreen;
        /// <summary>
        /// indica il tipo di vista pianta/schema/istogramma
        /// </summary>
        public int drawmode;
        /// <summary>
        /// indica la modalità di visualizzazione (righe/dettaglio)
        /// </summary>
        public int viewmode;
        /// <summary>
        /// indica la modalità di qualità video
        /// </summary>
        public int qualitymode;
        /// <summary>
        /// indica il tipo di vista richiesta
        /// </summary>
        public int curLayOut;
        public csiObject lastObject;   // ultimo oggetto acceduto: poi diventa l'ultimo entrato
        public point3D currentPoint;
        public IEdsView view;
        private double[] point1;
        private double[] point2;
        private double[] point3;
        private double[] point4;
        private csiObject csiObj;
        public csiObject csiObjDraw;  // oggetto da visualizzare nel container
        public System.Object csiViewOptionObject;  // definisce eel tipo di visualizzazione del terreno (roccia, vetro)
        public csiObject csiObjSel;
        bool bComplete;
        bool bCmdLoop;
        public bool bShowContainer = true;
        csiObject csiObjToCopy;

        // oggetti gestibili
        public const int obj_NULL = 0;
        /// <summary>
        /// Integer codes for the entity kinds the view can handle, with obj_NULL meaning no object.
        /// </summary>
        public const int obj_Line = 1;
        public const int obj_Polyline = 2;
        public const int obj_Circle = 3;
        public const int obj_Text = 4;
        public const int obj_Arc = 5;
        public const int obj_Insert = 6;
        public const int obj_PolyFace = 7;

        bool bDrawing;
        bool bSelectObject;
        public int activeObjType;

        // aggiunto per edsMainPanel
        public bool bExecuteCommand;
        public int insertAlign;
        public bool bRelCoords;

        // oggetto di collegamento delle viste
        public int link_ot_type;
        public int link_index;
        public int link_model;

        // lista oggetti modificati per undoImpianto
        public csiUndoList undoList;

        // ultimo comando eseguito per esegui ancora
        public csiRepeatCommand lastCommand;

        /// <summary>
        /// Drawing settings loaded from the component with the view's ot_type as the lookup key;
        /// createDraw (empty template) and loadExistentFile both refresh it.
        /// </summary>
        public csiCadInfo objCadInfo;

        public point3D selectPoint;

        public bool bFilterColor;
        public csiObject filterColorObj;

        /// <summary>
        /// Text and hatch state: setHatch stores the hatch block, scale and angle for a later
        /// setFill("PATTERN"), and Rotation is kept in degrees and converted to radians when text
        /// is added.
        /// </summary>
        private double PenWidth;
        private double curHatchAngle;
        public double[,] Points;
        private string curHatchBlock;
        private string curTextStyle;
        private double Rotation;

        public int beamAlign;
        public double beamAlignX;
        public double beamAlignY;
        public double beamAlignStep;
        public double beamTick;
        public double[] beamFirstPoint;
        public double[] beamCurPoint;
        public double beamLen;
        public double beamAngle;
        public double beamRotation;
        public bool beamCancel;

        private int nPoints;
        private object objSel;
        private object eBlkIns;
        private object eImgIns;
        private object ePolyline;
        private object eMultiline;
        private object objSelPolyline;
        public object eBlkBeam;

        private static frmEntityProperties frmProperties;

        private string labelFilter = "";
        private string elementFilter = "";
        private string fcFilter = "";

        public string title = "";

        /// <summary>
        /// Scale factor of the view transform; createDraw sets it back to 1.
        /// </summary>
        double GlobalScala = 1;

        /// <summary>
        /// One-shot tooltip: addText and addMText copy it onto the entity they create and then
        /// clear it.
        /// </summary>
        string tooltip = "";
        public string viewmodeName = "";
        public string curLayer = "0";
        /// <summary>
        /// Colour index counter; createDraw sets it to 10 when it starts a new empty document.
        /// </summary>
        private short lastRGBIndex = 1;

        public _3DViewMode cur3DMode = _3DViewMode.wire;

        public bool bStart = true;

        /// <summary>
        /// Settings read by getFilterColor: the named value range, the number of classes it is
        /// split into, and the colour scheme name that picks the gradient or standard palette.
        /// </summary>
        public string activeJobType = "";		// tipo di lavorazione (grafica) per gestione filtri
        public string filterColorParameter = "";
        public string filterColorRange = "";
        public int filterColorClasses = 255;
        public string filterColorRGB = "rosso";

        public double cUnitsConvert = 1;
        public string formatConvert = "cm";

        /* Variabili globali di testo */
        double curHatchScale = 1;
        double MisureFactor = 1;
        double hCar = 1; // altezza carattere
        /// <summary>
        /// Default text height, used when addText or addMText is called with a height of 0 and
        /// updated to the height of each text added.
        /// </summary>
        double curTextHeight = 1;

        /// <summary>
        /// Current text alignment, applied to every text entity added afterwards; set together
        /// through setTextJustify.
        /// </summary>
        public HTextJustifyStyle HTextJustify = HTextJustifyStyle.left;
        VTextJustifyStyle VTextJustify = VTextJustifyStyle.center;
        int MisureDec = 2;
        public string beamBlock = "";

        /* Variabili globali grafiche */
        double[] dimP1 = new double[3];
        double[] dimP2 = new double[3];
        double[] dimP3 = new double[3];
        double[] p1 = new double[3];
        double[] p2 = new double[3];
        double[] old_p2 = new double[3];
        double[] p1_3D = new double[3];
        double[] p = new double[3];
        double curLTScale = 1;


        public Dictionary<string, string> edsCommands;
        public bool bLoaded;

        public Dictionary<int, int> viewmodes;

        /// <summary>
        /// Path of the drawing file in use: createNewFile chooses it, loadExistentFile opens it,
        /// and save writes back to it.
        /// </summary>
        public string filename = "";

        /// <summary>
        /// Write time of the file as recorded by the last save.
        /// </summary>
        public DateTime LastDateFilename;

        public bool bRegen;

        public int surfaceId = 0;

        public vdImage activeRasterDEM;

        #region settori di impianto

        public bool bCmdRegen;
        public bool bCmdZoomExtend;
        VectorDraw.Professional.vdCollections.vdSelection _selset;

        #endregion

        #region settori per import di dati esterni
        /// <summary>
        /// tipo di oggetto da creare
        /// </summary>
        private int import_ot_type;

        /// <summary>
        /// flag per indicare se il poligono è chiuso o meno (W)
        /// </summary>
        private bool import_bClose;
        /// <summary>
        /// flag per indicare se l'acquisizione è completa (W)
        /// </summary>
        private bool import_bComplete;

        /// <summary>
        /// contiene il database degli oggetti inseriti in fase di import
        /// </summary>
        csiObject.csiNewObjectRequest import_req;

        #endregion 

        PenStyle curPenStyle;

        /// <summary>
        /// Sets up the undo list, a placeholder "nothing" repeat command and empty command and
        /// view-mode tables; no drawing control exists yet, so setDraw must run before any drawing
        /// method.
        /// </summary>
        public edsCADView(csiComponent component)
        {
            this.component = component;
            this.undoList = new csiUndoList(component, 1);
            this.lastCommand = new csiRepeatCommand("Nessuna", typeRepeatCommand.nothing, "");
            this.edsCommands = new Dictionary<string, string>();
            this.viewmodes = new Dictionary<int, int>();
        }

        /// <summary>
        /// Only suppresses finalization for this instance.
        /// </summary>
        public void Dispose() { GC.SuppressFinalize(this); }

        /// <summary>
        /// Starts a blank drawing: with no template the document is created new, and with no raster
        /// or DEM nothing is loaded.
        /// </summary>
        public void createDraw()
        {
            createDraw("", "", null, "", null);
        }

        public void setDraw(VectorDrawBaseControl draw, VectorDrawBaseControl draw2, System.Windows.Forms.Form frm)
        {
            CsiDraw = draw;
            CsiDraw2 = draw2;
            form = frm;
        }

        /// <summary>
        /// Opens the template file or, when the template is empty, creates a new document with a
        /// Symbol text style, STANDARD as active style and freshly loaded CAD settings. When
        /// csiObjDraw is set, its bounds become the layout limits and the raster and DEM images are
        /// added if their files exist and carry world data. Afterwards the transform fields,
        /// rotation, selection and view-mode table are reset, whichever path was taken.
        /// </summary>
        public void createDraw(string template, string rasterFile, worldData worldData, string demFile, worldData demworldData)
        {
            if (template.Equals(""))
            {
                CsiDraw.ActiveDocument.New();
                CsiDraw.ActiveDocument.TextStyles.Add("Symbol").FontFile = "Symbol";
                CsiDraw.ActiveDocument.ActiveTextStyle = CsiDraw.ActiveDocument.TextStyles.FindName("STANDARD");
                bSfondo = false;
                lastRGBIndex = 10;
                objCadInfo = (csiCadInfo)component.getObject(301, "objType", ot_type.ToString());
            }
            else
            {
                CsiDraw.ActiveDocument.Open(template);
            }
            // Everything in this block needs the object being drawn; without it the drawing keeps
            // the template's limits and gets no images.
            if (csiObjDraw != null)
            {
                double[] bounds = csiObjDraw.getBounds(getCsiDrawMode());
                // Limits are set only for a four-value bounds array, read as two opposite corners:
                // (bounds[0], bounds[1]) and (bounds[2], bounds[3]).
                if (bounds != null && bounds.Length == 4)
                {
                    Box limits = new Box(new gPoint(bounds[0], bounds[1]), new gPoint(bounds[2], bounds[3]));
                    CsiDraw.ActiveDocument.ActiveLayOut.Limits = limits;
                }
                // The raster goes on the drawn object's own layer, and then layer "0" is made
                // current again so later entities do not land on that layer.
                if (!rasterFile.Equals("") && File.Exists(rasterFile) && worldData != null)
                {
                    changeLayer(csiObjDraw.getLayerName(getCsiDrawMode()));
                    addRasterImage(rasterFile, worldData);
                    changeLayer("0");
                }
                // The DEM image gets its own layer, named with the component prefix plus "DEM".
                // addLayer creates it switched off and skips creation if it already exists, so
                // repeat calls reuse it.
                if (!demFile.Equals("") && File.Exists(demFile) && demworldData != null)
                {
                    addLayer(component.getPrefixLayer() + "DEM", csiColor.foreground, 0, false);
                    changeLayer(component.getPrefixLayer() + "DEM");
                    addRasterImage(demFile, demworldData);
                    changeLayer("0");
                }
            }
            CsiDraw.ActiveDocument.EnableToolTips = true;
            GlobalOx = 0;
            GlobalOy = 0;
            GlobalScala = 1;
            GlobalAlpha = 0;
            objSel = null;
            Rotation = 0;
            viewmodes = new Dictionary<int, int>();
        }

        /// <summary>
        /// Chooses the drawing file in this order: the object's own view file if it exists, then
        /// models\default&lt;model ext&gt;.dwg, then models\default.dwg under the module path, and
        /// otherwise the view name anyway. In 3D (drawmode 1) both model names become
        /// default_3D.dwg. The chosen file is opened through createDraw, and ot_type 113 also
        /// passes the territory raster and DEM. Always returns true, even when csiObjDraw is null
        /// and nothing is opened.
        /// </summary>
        private bool createNewFile()
        {
            if (csiObjDraw != null)
            {
                string defaultModel = "default.dwg";
                string defaultModelExt = "default" + component.getModelExt() + ".dwg";
                if (drawmode == 1)
                {
                    defaultModel = "default_3D.dwg";
                    defaultModelExt = "default_3D.dwg";
                }
                string viewName = csiObjDraw.getViewName(getCsiDrawMode());
                if (File.Exists(viewName))
                {
                    filename = viewName;
                }
                else if (File.Exists(component.getModulePath() + "models\\" + defaultModelExt))
                {
                    filename = component.getModulePath() + "models\\" + defaultModelExt;
                }
                else if (File.Exists(component.getModulePath() + "models\\" + defaultModel))
                {
                    filename = component.getModulePath() + "models\\" + defaultModel;
                }
                else
                {
                    filename = csiObjDraw.getViewName(getCsiDrawMode());
                }
                if (ot_type == 113)
                {
                    createDraw(filename, csiTerritorio.raster, csiTerritorio.rasterWorld, csiTerritorio.dem, csiTerritorio.demWorld);
                }
                else
                {
                    createDraw(filename, "", null, "", null);
                }
            }
            return true;
        }

        public bool loadExistentFile()
        {
            // If the open fails the user sees a message, but the CAD settings are still loaded and
            // applied, and the failure is returned.
            bool bOpened = CsiDraw.ActiveDocument.Open(filename);
            if (!bOpened)
            {
                csiActionCommand.ShowMessage(component, this, "Impossibile caricare il file: " + filename + ". Verificare l'installazione o contattare l'assistenza");
            }
            objCadInfo = (csiCadInfo)component.getObject(301, "objType", ot_type.ToString());
            if (objCadInfo != null)
            {
                setData(objCadInfo);
            }
            // Marks the document as unmodified, so opening the file and applying settings does not
            // count as an unsaved change.
            CsiDraw.ActiveDocument.IsModified = false;
            return bOpened;
        }

        /// <summary>
        /// Asks the user for a target name and saves through the overload below; a cancelled dialog
        /// leaves FileName empty, so nothing is written.
        /// </summary>
        public void saveAs()
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.DefaultExt = ".dwg";
            dialog.Filter = "Autocad dwg|*.dwg|Dxf|*.dxf|Pdf|*.pdf|jpg|*.jpg";
            dialog.ShowDialog();
            if (dialog.FileName != "")
            {
                string name = dialog.FileName;
                saveAs(name);
            }
        }

        /// <summary>
        /// Saves through VectorDraw in the format it takes from the name; filename and
        /// LastDateFilename are left as they were.
        /// </summary>
        public void saveAs(string FileName)
        {
            CsiDraw.ActiveDocument.SaveAs(FileName);
        }

        /// <summary>
        /// Does nothing until a file name has been chosen; after writing it records the file's new
        /// write time in LastDateFilename.
        /// </summary>
        public void save()
        {
            if (!filename.Equals(""))
            {
                CsiDraw.ActiveDocument.SaveAs(filename);
                LastDateFilename = File.GetLastWriteTime(filename);
            }
        }

        public void OnSaveAsProject()
        {
        }

        /// <summary>
        /// Sets the active style's height and the default height used when addText or addMText get
        /// a height of 0.
        /// </summary>
        public void setTextHeight(double h)
        {
            CsiDraw.ActiveDocument.ActiveTextStyle.Height = curTextHeight = h;
        }

        public double getTextHeight()
        {
            return CsiDraw.ActiveDocument.ActiveTextStyle.Height;
        }

        /// <summary>
        /// Returns the previous style name so the caller can restore it; an unknown name leaves the
        /// active style unchanged.
        /// </summary>
        public string setTextStyle(string style)
        {
            string oldStyle = CsiDraw.ActiveDocument.ActiveTextStyle.Name;
            vdTextstyle textStyle = CsiDraw.ActiveDocument.TextStyles.FindName(style);
            if (textStyle != null)
            {
                CsiDraw.ActiveDocument.ActiveTextStyle = textStyle;
            }
            return oldStyle;
        }

        /// <summary>
        /// Finds the style or creates it. Font and height are overwritten even when the style
        /// already exists, and if neither find nor add returns a style the call does nothing.
        /// </summary>
        public void addTextStyle(string style, string font, double hCar)
        {
            vdTextstyle textStyle = CsiDraw.ActiveDocument.TextStyles.FindName(style);
            if (textStyle == null)
            {
                textStyle = CsiDraw.ActiveDocument.TextStyles.Add(style);
            }
            if (textStyle == null)
            {
                return;
            }
            textStyle.FontFile = font;
            textStyle.Height = hCar;
        }

        /// <summary>
        /// Maps the point through convX/convY into drawing coordinates and builds a single-line
        /// text with the current justification, rotation and height, where a height of 0 means the
        /// last height used. The pending tooltip and link are attached and then cleared, so they
        /// belong only to this entity.
        /// </summary>
        public void addText(double x1, double y1, string text, double h)
        {
            double[] pt = new double[2];
            pt[0] = convX(x1, y1);
            pt[1] = convY(x1, y1);
            if (h == 0)
            {
                h = curTextHeight;
            }
            vdText vdtext = new vdText(CsiDraw.ActiveDocument);
            vdtext.InsertionPoint = new gPoint(pt[0], pt[1]);
            vdtext.AlignmentPoint = new gPoint(pt[0], pt[1]);
            vdtext.TextString = text;
            vdtext.Height = h;
            vdtext.ToolTip = tooltip;
            tooltip = "";
            vdtext.Label = getLink();
            setLink("");
            // Maps the view's alignment enum to VectorDraw's; none is treated as left.
            switch (HTextJustify)
            {
                case HTextJustifyStyle.none:
                case HTextJustifyStyle.left:
                    vdtext.HorJustify = VdConstHorJust.VdTextHorLeft;
                    break;
                case HTextJustifyStyle.center:
                    vdtext.HorJustify = VdConstHorJust.VdTextHorCenter;
                    break;
                case HTextJustifyStyle.right:
                    vdtext.HorJustify = VdConstHorJust.VdTextHorRight;
                    break;
            }
            // Vertical alignment is set as numeric VdConstVerJust values, and none is handled like
            // center.
            switch (VTextJustify)
            {
                case VTextJustifyStyle.none:
                case VTextJustifyStyle.center:
                    vdtext.VerJustify = (VdConstVerJust)24;
                    break;
                case VTextJustifyStyle.bottom:
                    vdtext.VerJustify = (VdConstVerJust)8;
                    break;
                case VTextJustifyStyle.top:
                    vdtext.VerJustify = (VdConstVerJust)0;
                    break;
            }
            // Rotation is stored in degrees and the entity expects radians: for example, 90
            // becomes π/2 ≈ 1.5708.
            if (Rotation != 0)
            {
                vdtext.Rotation = Rotation * Math.PI / 180;
            }
            curTextHeight = h;
            CsiDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(vdtext);
        }

        /// <summary>
        /// Multi-line version of addText with the same transform, height default, justification and
        /// rotation rules. The tooltip is cleared after use, but the link from getLink is attached
        /// without being reset here.
        /// </summary>
        public void addMText(double x1, double y1, string text, double h)
        {
            double[] pt = new double[2];
            pt[0] = convX(x1, y1);
            pt[1] = convY(x1, y1);
            if (h == 0)
            {
                h = curTextHeight;
            }
            vdMText mtext = new vdMText(CsiDraw.ActiveDocument);
            mtext.InsertionPoint = new gPoint(pt[0], pt[1]);
            mtext.TextString = text;
            mtext.Height = h;
            mtext.ToolTip = tooltip;
            tooltip = "";
            mtext.Label = getLink();
            switch (HTextJustify)
            {
                case HTextJustifyStyle.none:
                case HTextJustifyStyle.left:
                    mtext.HorJustify = VdConstHorJust.VdTextHorLeft;
                    break;
                case HTextJustifyStyle.center:
                    mtext.HorJustify = VdConstHorJust.VdTextHorCenter;
                    break;
                case HTextJustifyStyle.right:
                    mtext.HorJustify = VdConstHorJust.VdTextHorRight;
                    break;
            }
            switch (VTextJustify)
            {
                case VTextJustifyStyle.none:
                case VTextJustifyStyle.center:
                    mtext.VerJustify = (VdConstVerJust)24;
                    break;
                case VTextJustifyStyle.bottom:
                    mtext.VerJustify = (VdConstVerJust)8;
                    break;
                case VTextJustifyStyle.top:
                    mtext.VerJustify = (VdConstVerJust)0;
                    break;
            }
            if (Rotation != 0)
            {
                mtext.Rotation = Rotation * Math.PI / 180;
            }
            curTextHeight = h;
            CsiDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(mtext);
        }

        public void setTextJustify(HTextJustifyStyle hmode, VTextJustifyStyle vmode)
        {
            HTextJustify = hmode;
            VTextJustify = vmode;
        }

        /// <summary>
        /// Chooses in priority order: ByLayer, then ByBlock, then foreground, then explicit RGB.
        /// Alpha blending is copied in every case.
        /// </summary>
        public vdColor CsiColor2VdColor(csiColor color)
        {
            vdColor vdcolor = new vdColor();
            if (color.ByLayer)
            {
                vdcolor.ByLayer = true;
            }
            else if (color.ByBlock)
            {
                vdcolor.ByBlock = true;
            }
            else if (color.Foreground)
            {
                vdcolor.IsForGround = true;
            }
            else
            {
                vdcolor.FromRGB(color.Red, color.Green, color.Blue);
            }
            vdcolor.AlphaBlending = color.Alpha;
            return vdcolor;
        }

        /// <summary>
        /// Reverse mapping: only ByLayer and ByBlock get their own branches; any other colour,
        /// foreground included, is read back as its RGB values, and alpha is not carried over.
        /// </summary>
        public csiColor VdColor2CsiColor(vdColor color)
        {
            csiColor csicolor = new csiColor();
            if (color.ByLayer)
            {
                csicolor = csiColor.byLayer;
            }
            else if (color.ByBlock)
            {
                csicolor = csiColor.byBlock;
            }
            else
            {
                csicolor = new csiColor(color.Red, color.Green, color.Blue);
            }
            return csicolor;
        }

        /// <summary>
        /// Sets the active pen colour and returns the previous one as a csiColor. For by-layer only
        /// the ByLayer flag is set on the current pen colour, which is not replaced.
        /// </summary>
        public csiColor setColor(csiColor color)
        {
            vdColor oldColor = CsiDraw.ActiveDocument.ActivePenColor;
            if (color.isByLayer())
            {
                CsiDraw.ActiveDocument.ActivePenColor.ByLayer = true;
            }
            else
            {
                CsiDraw.ActiveDocument.ActivePenColor = CsiColor2VdColor(color);
            }
            return VdColor2CsiColor(oldColor);
        }

        public csiColor getColor()
        {
            return VdColor2CsiColor(CsiDraw.ActiveDocument.ActivePenColor);
        }

        /// <summary>
        /// Builds a colour from a palette index rather than from RGB.
        /// </summary>
        private vdColor Int2VdColor(int col)
        {
            return new vdColor() { ColorIndex = (short)col };
        }

        /// <summary>
        /// Blends each channel linearly from cmin to cmax over [valueMin, valueMax]. For example,
        /// with red 0 to 200 over 0 to 100, a value of 25 gives 0 + 200/100·25 = 50. A zero range
        /// returns grey. Values far outside the range can push a channel beyond 0–255, where
        /// Convert.ToByte throws.
        /// </summary>
        public csiColor getMappaColoreValue(csiColor cmin, csiColor cmax, double valueMin, double valueMax, double value)
        {
            csiColor color = csiColor.grey;
            if (valueMax - valueMin != 0)
            {
                int dRed = cmax.Red - cmin.Red;
                int dGreen = cmax.Green - cmin.Green;
                int dBlue = cmax.Blue - cmin.Blue;
                double range = valueMax - valueMin;
                color.Red = Convert.ToByte(cmin.Red + dRed / range * (value - valueMin));
                color.Green = Convert.ToByte(cmin.Green + dGreen / range * (value - valueMin));
                color.Blue = Convert.ToByte(cmin.Blue + dBlue / range * (value - valueMin));
            }
            return color;
        }

        /// <summary>
        /// Looks up the palette row at the index offset from iMin, wrapping by 255 once in each
        /// direction: index 300 with iMin 0 gives row 45, and -10 gives row 245. cmin, cmax and
        /// iMax are not used.
        /// </summary>
        public csiColor getMappaColoreID(csiColor cmin, csiColor cmax, int iMin, int iMax, int index)
        {
            int i = index - iMin;
            if (i > 255)
            {
                i -= 255;
            }
            else if (i < 0)
            {
                i += 255;
            }
            return new csiColor(csiColor.palette[i, 0], csiColor.palette[i, 1], csiColor.palette[i, 2]);
        }

        /// <summary>
        /// Five equal bands over the range: up to 20% blue, 40% aqua, 60% green, 80% yellow, and
        /// red above that. For example, min 0, max 50 and value 25 give delta 25, which exceeds 20
        /// but not 30, so green.
        /// </summary>
        public csiColor getEpaMappaColoreValue(double valueMin, double valueMax, double value)
        {
            double range = valueMax - valueMin;
            double delta = value - valueMin;
            if (delta <= range * 0.2)
            {
                return csiColor.blue;
            }
            if (delta <= range * 0.4)
            {
                return csiColor.acqua;
            }
            if (delta <= range * 0.6)
            {
                return csiColor.green;
            }
            if (delta <= range * 0.8)
            {
                return csiColor.yellow;
            }
            return csiColor.red;
        }

        /// <summary>
        /// Integer version of the five-band map: with iMin 0 and iMax 10, index 3 is above 2 but
        /// within 4, so aqua.
        /// </summary>
        public csiColor getEpaMappaColoreID(int iMin, int iMax, int index)
        {
            int range = iMax - iMin;
            int delta = index - iMin;
            if (delta <= range * 0.2)
            {
                return csiColor.blue;
            }
            if (delta <= range * 0.4)
            {
                return csiColor.acqua;
            }
            if (delta <= range * 0.6)
            {
                return csiColor.green;
            }
            if (delta <= range * 0.8)
            {
                return csiColor.yellow;
            }
            return csiColor.red;
        }

        public bool checkFilterColor()
        {
            return bFilterColor;
        }

        /// <summary>
        /// Needs filterColorObj to be set; it returns that object's type code.
        /// </summary>
        public int getFilterColorObject()
        {
            return filterColorObj.csiType();
        }

        public string getFilterColorParameter()
        {
            return filterColorParameter;
        }

        public csiColor getNotFilterColor()
        {
            return new csiColor(192, 192, 192);
        }

        /// <summary>
        /// Splits the filter range into filterColorClasses classes and maps the value's class to a
        /// colour. For example, with min 0, max 60, 6 classes and "colori standard": step 10, value
        /// 25 gives class trunc(2.5)+1 = 3, colorStep 6/6 = 1, colorValue 3, so green.
        /// filterColorClasses must not be zero, because the integer division by it below would
        /// throw.
        /// </summary>
        public csiColor getFilterColor(double value)
        {
            if (filterColorRange == null)
            {
                return getNotFilterColor();
            }
            double min = csiRange.getMin(filterColorRange);
            double step = (csiRange.getMax(filterColorRange) - min) / filterColorClasses;
            if (step == 0)
            {
                return getNotFilterColor();
            }
            // Size of the colour scale: 245 for the three gradients, 6 for the standard set and
            // for any other scheme name.
            int maxColor = 6;
            if (filterColorRGB.Equals("gradazione rosso"))
            {
                maxColor = 245;
            }
            else if (filterColorRGB.Equals("gradazione verde"))
            {
                maxColor = 245;
            }
            else if (filterColorRGB.Equals("gradazione blu"))
            {
                maxColor = 245;
            }
            else if (filterColorRGB.Equals("colori standard"))
            {
                maxColor = 6;
            }
            short classIndex = Convert.ToInt16(Math.Truncate((value - min) / step) + 1);
            int colorStep = maxColor / filterColorClasses;
            int colorValue = classIndex * colorStep;
            // Keeps colorValue between 0 and the class count before it is used as a channel or
            // palette position.
            if (colorValue < 0)
            {
                colorValue = 0;
            }
            if (colorValue > filterColorClasses)
            {
                colorValue = filterColorClasses;
            }
            if (filterColorRGB.Equals("gradazione rosso"))
            {
                return new csiColor(Convert.ToByte(colorValue), 0, 0);
            }
            if (filterColorRGB.Equals("gradazione verde"))
            {
                return new csiColor(0, Convert.ToByte(colorValue), 0);
            }
            if (filterColorRGB.Equals("gradazione blu"))
            {
                return new csiColor(0, 0, Convert.ToByte(colorValue));
            }
            // Standard scheme: positions 1 to 6 map to fixed colours, and anything else, including
            // 0, falls back to the neutral grey.
            if (filterColorRGB.Equals("colori standard"))
            {
                if (colorValue == 1)
                {
                    return new csiColor(255, 255, 0);
                }
                if (colorValue == 2)
                {
                    return new csiColor(0, 255, 255);
                }
                if (colorValue == 3)
                {
                    return new csiColor(0, 255, 0);
                }
                if (colorValue == 4)
                {
                    return new csiColor(255, 0, 255);
                }
                if (colorValue == 5)
                {
                    return new csiColor(0, 0, 255);
                }
                if (colorValue == 6)
                {
                    return new csiColor(255, 0, 0);
                }
                return getNotFilterColor();
            }
            return getNotFilterColor();
        }

        /// <summary>
        /// Applies only to types derived from csiProduct. When the product has a style, the
        /// product's layer becomes current, and it stays current after return. The element kind is
        /// read from the "pianta" view, or from "schema" when drawmode is 3: linear elements get
        /// the line colour and areal ones the border colour, and any other kind keeps the current
        /// colour.
        /// </summary>
        public void changeColorByStyle(csiObject csiObj)
        {
            if (csiObj.GetType().IsSubclassOf(typeof(csiProduct)))
            {
                csiProduct product = csiObj as csiProduct;
                csiStile stile = component.getStile(product.Stile);
                if (stile != null)
                {
                    changeLayer(product.getLayerName(getCsiDrawMode()));
                    string tipoElemento = stile.getTipoElemento("pianta");
                    if (drawmode == 3)
                    {
                        tipoElemento = stile.getTipoElemento("schema");
                    }
                    if (tipoElemento.Equals("lineare"))
                    {
                        setColor(stile.ColoreLineaPianta);
                        return;
                    }
                    if (tipoElemento.Equals("areale"))
                    {
                        setColor(stile.ColoreBordoPianta);
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the linetype by its standard name; it returns null for styles not listed or
        /// names missing from the document.
        /// </summary>
        private static vdLineType PenStyle2LineType(vdDocument doc, PenStyle style)
        {
            vdLineType lineType = null;
            switch (style)
            {
                case PenStyle.solid:
                    lineType = doc.LineTypes.FindName("SOLID");
                    break;
                case PenStyle.dot:
                    lineType = doc.LineTypes.FindName("DOT");
                    break;
                case PenStyle.dashDot:
                    lineType = doc.LineTypes.FindName("DASHDOT");
                    break;
                case PenStyle.dash:
                    lineType = doc.LineTypes.FindName("DASHED");
                    break;
                case PenStyle.invisible:
                    lineType = doc.LineTypes.FindName("INVISIBLE");
                    break;
            }
            return lineType;
        }

        private void disableFillMode()
        {
            CsiDraw.ActiveDocument.ActiveHatchProperties.FillMode = VdConstFill.VdFillModeNone;
        }

        private void setActiveFillMode(int mode)
        {
            CsiDraw.ActiveDocument.ActiveHatchProperties.FillMode = (VdConstFill)mode;
        }

        private int getActiveFillMode()
        {
            return Convert.ToInt32(CsiDraw.ActiveDocument.ActiveHatchProperties.FillMode);
        }

        private int getActiveFillColor()
        {
            return CsiDraw.ActiveDocument.ActiveHatchProperties.FillColor.ToInt32();
        }

        /// <summary>
        /// Always sets the fill colour, then picks the fill mode from the hatch key; an
        /// unrecognized key leaves the previous mode. "PATTERN" uses the block, scale and angle
        /// stored by setHatch, so setHatch must be called first.
        /// </summary>
        public void setFill(csiColor brushColor, string brushHatch, int trasparency)
        {
            CsiDraw.ActiveDocument.ActiveHatchProperties.FillColor = CsiColor2VdColor(brushColor);
            if (brushHatch.Equals("VUOTO") || brushHatch.Equals("") || brushHatch.Equals(" "))
            {
                CsiDraw.ActiveDocument.ActiveHatchProperties.FillMode = VdConstFill.VdFillModeNone;
            }
            else if (brushHatch.Equals("SOLIDO"))
            {
                CsiDraw.ActiveDocument.ActiveHatchProperties.FillMode = VdConstFill.VdFillModeSolid;
            }
            else if (brushHatch.Equals("//"))
            {
                CsiDraw.ActiveDocument.ActiveHatchProperties.FillMode = VdConstFill.VdFillModeHatchFDiagonal;
            }
            else if (brushHatch.Equals("#"))
            {
                CsiDraw.ActiveDocument.ActiveHatchProperties.FillMode = VdConstFill.VdFillModeHatchCross;
            }
            else if (brushHatch.Equals("X"))
            {
                CsiDraw.ActiveDocument.ActiveHatchProperties.FillMode = VdConstFill.VdFillModeHatchDiagCross;
            }
            else if (brushHatch.Equals("\\"))
            {
                CsiDraw.ActiveDocument.ActiveHatchProperties.FillMode = VdConstFill.VdFillModeHatchFDiagonal;
            }
            else if (brushHatch.Equals("-"))
            {
                CsiDraw.ActiveDocument.ActiveHatchProperties.FillMode = VdConstFill.VdFillModeHatchHorizontal;
            }
            else if (brushHatch.Equals("|"))
            {
                CsiDraw.ActiveDocument.ActiveHatchProperties.FillMode = VdConstFill.VdFillModeHatchVertical;
            }
            else if (brushHatch.Equals("IMAGE"))
            {
                CsiDraw.ActiveDocument.ActiveHatchProperties.FillMode = VdConstFill.VdFillModeImage;
            }
            else if (brushHatch.Equals("PARALLEL"))
            {
                CsiDraw.ActiveDocument.ActiveHatchProperties.FillMode = VdConstFill.VdFillModeHatchHorizontal;
            }
            else if (brushHatch.Equals("GRID"))
            {
                // GRID, BLOCK and PATTERN are set as numeric VdConstFill values.
                CsiDraw.ActiveDocument.ActiveHatchProperties.FillMode = (VdConstFill)10;
            }
            else if (brushHatch.Equals("BLOCK"))
            {
                CsiDraw.ActiveDocument.ActiveHatchProperties.FillMode = (VdConstFill)11;
            }
            else if (brushHatch.Equals("PATTERN"))
            {
                CsiDraw.ActiveDocument.ActiveHatchProperties.FillMode = (VdConstFill)12;
                CsiDraw.ActiveDocument.ActiveHatchProperties.HatchScale = curHatchScale;
                CsiDraw.ActiveDocument.ActiveHatchProperties.HatchAngle = curHatchAngle;
                CsiDraw.ActiveDocument.ActiveHatchProperties.HatchPattern = CsiDraw.ActiveDocument.HatchPatterns.FindName(curHatchBlock);
                CsiDraw.ActiveDocument.ActiveHatchProperties.Solid2dTransparency = 255;
            }
            // Runs for every key, so the final transparency is always the trasparency argument; it
            // is cast to a byte and should be in 0–255.
            CsiDraw.ActiveDocument.ActiveHatchProperties.Solid2dTransparency = (byte)trasparency;
        }

        /// <summary>
        /// Only stores the values; they take effect on the next setFill("PATTERN").
        /// </summary>
        public void setHatch(string hatchBlock, double hatchScale, double hatchAngle)
        {
            curHatchBlock = hatchBlock;
            curHatchScale = hatchScale;
            curHatchAngle = hatchAngle;
        }

        /// <summary>
        /// Maps the two known material keys to hatch pattern names; any other key gives an empty
        /// string.
        /// </summary>
        public string getHatchString(string key)
        {
            if (key == "CLS")
            {
                return "AR-CONC";
            }
            if (key == "PAV")
            {
                return "AR-HBONE";
            }
            return "";
        }

        public string getActiveMLStyle()
        {
            return CsiDraw.ActiveDocument.ActiveMultiLineStyle.Name;
        }

        /// <summary>
        /// Sets the active multiline style from a name lookup.
        /// </summary>
        public void setActiveMLStyle(string name)
        {
            CsiDraw.ActiveDocument.ActiveMultiLineStyle = CsiDraw.ActiveDocument.MultilineStyles.FindName(name);
        }

        /// <summary>
        /// Adds a layer with its pen colour and visibility; if the name already exists, nothing
        /// changes, not even colour or visibility.
        /// </summary>
        public void addLayer(string Name, csiColor color, int style, bool bOn)
        {
            if (CsiDraw.ActiveDocument.Layers.FindName(Name) != null)
            {
                return;
            }
            vdLayer layer = CsiDraw.ActiveDocument.Layers.Add(Name);
            layer.PenColor = CsiColor2VdColor(color);
            layer.On = bOn;
        }

        /// <summary>
        /// Turns an existing layer on or off; returns false if there is no such layer.
        /// </summary>
        public bool onLayer(string Name, bool bOn)
        {
            vdLayer layer = CsiDraw.ActiveDocument.Layers.FindName(Name);
            if (layer != null)
            {
                layer.On = bOn;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Treats a missing layer as not frozen.
        /// </summary>
        public bool isFrozenLayer(string Name)
        {
            vdLayer layer = CsiDraw.ActiveDocument.Layers.FindName(Name);
            return layer != null && layer.Frozen;
        }
    }
}
