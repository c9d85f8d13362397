/*
 * Models one floor of a building as an object backed by a data row. It holds the floor's elevation
 * quota_pc, its clear height h, its slab thickness hSolaio, an optional outline stored as a
 * semicolon-separated coordinate string, and its building, referenced by name. When the floor has
 * no outline of its own, loadCoords falls back to the cached building's outline, and the drawing
 * paths create a 10 by 10 rectangle when even that yields nothing. draw dispatches on the draw
 * mode to a schema line, plan or 3D shapes, an unrolled elevation, and the child objects whose
 * isInPiano accepts this floor. Commands built by getCommands are matched by key in ExecuteAction,
 * and several of them read or replace the static selection group held by csiImpianto.
 */
using EdsLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.IO;
using System.Text;
using System.Xml;
using csiOTType = selbeZa.csiComponent.csiOTType;

namespace selbeZa
{
    /// <summary>
    /// Floor object whose parent is the Edificio type. Its ICsiPolyline members at the end of the
    /// class hand vertex work to csiRappresentazioneArea and length work to
    /// csiRappresentazioneMultiLinea.
    /// </summary>
    public class csiPiano : csiFacilityPart, ICsiPolyline
    {
        /// <summary>
        /// Category labels for the property grid. The letter prefixes make the alphabetical
        /// category order come out as Generale, Posizione, Geometria, Calcolo, Statistiche.
        /// </summary>
        private const string catGenerale = "A) Generale";
        private const string catPosizione = "B) Posizione";
        private const string catGeometria = "C) Geometria";
        private const string catCalcolo = "K) Calcolo";
        private const string catStatistiche = "S) Statistiche";
        /// <summary>
        /// Cached building. init, getBounds and loadExternalData set it to the first building,
        /// getBasePoint fills it lazily, and loadCoords reads it when the floor has no coordinates
        /// of its own.
        /// </summary>
        csiEdificio edificio = null;
        /// <summary>
        /// Set in draw when the view's draw object is itself a floor, and read by drawContainer to
        /// decide whether to draw references.
        /// </summary>
        bool bDrawAsSame = false;
        /// <summary>
        /// Passes index 0 and skips init, so edificio and the building list stay unset until init
        /// is called.
        /// </summary>
        public csiPiano(csiComponent component)
            : base(component, 0)
        { }
        public csiPiano(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Runs init only when bInit is true. The same flag is passed on to the base constructor.
        /// </summary>
        public csiPiano(csiComponent component, int index, bool bInit)
            : base(component, index, bInit)
        {
            if (bInit) init();
        }
        public override void init()
        {
            // The base initialisation runs first, so component is usable for the lookups below.
            base.init();
            // Caches the building at position 1. Every floor created this way refers to that same
            // first building.
            edificio = (csiEdificio)component.getObject((int)csiComponent.csiOTType.Edificio, 1);
            // _ListofEdifici is static, so each init refreshes the one list of building names
            // shared by every floor's Edificio dropdown.
            _ListofEdifici = component.fillStringList(_ListofEdifici, (int)csiOTType.Edificio, "Nome", true);
        }
        public override void setDefault()
        {
            base.setDefault();
            // Defaults are set before the previous-floor logic because the elevation below is
            // derived from this floor's own h and hSolaio.
            h = 2.7;
            hSolaio = 0.3;
            Nome = component.getNextName(csiType(), "");
            // With no floors yet, the name from getNextName is kept and quota_pc keeps its base
            // default.
            int cnt = component.getDataCount((int)csiComponent.csiOTType.Piano);
            if (cnt > 0)
            {
                // Takes the floor at position cnt, the count of existing floors. When it is named
                // "Piano…" but not exactly "Piano"+cnt, the new floor is named "Piano"+cnt.
                // Example: cnt 2 and the fetched floor is "Piano1", so this floor becomes
                // "Piano2".
                csiPiano piano = (csiPiano)component.getObject((int)csiComponent.csiOTType.Piano, cnt);
                if (piano.Nome.StartsWith("Piano") && !piano.Nome.Equals("Piano" + cnt.ToString()))
                    Nome = "Piano" + cnt.ToString();
                // Stacks the new floor on the fetched one. Example: fetched quota_pc 3.0 with the
                // defaults 2.7 and 0.3 gives 3.0 + 2.7 + 0.3 = 6.0.
                quota_pc = piano.quota_pc + h + hSolaio;
                // Copies the raw outline string, so the new floor starts with the same footprint
                // as the fetched floor.
                setVar("Coordinate", piano.getVarS("Coordinate"));
            }
            // The extension sets the default visibility flags. meteor shows only exterior
            // elements, while firestop and idrosan show both interior and exterior ones.
            if (getExt().Equals("meteor"))
            {
                bInterno = false;
                bEsterno = true;
            }
            if (getExt().Equals("firestop") || getExt().Equals("idrosan"))
            {
                bInterno = true;
                bEsterno = true;
            }
        }
        public override string objectName()
        {
            return "Piano";
        }
        public override string objectListName()
        {
            return "Piani";
        }
        public const int _csiType = (int)csiComponent.csiOTType.Piano;
        public const int _CSI_TYPE = (int)csiComponent.csiOTType.Piano;
        public override int csiType()
        {
            return (int)csiComponent.csiOTType.Piano; // 400
        }
        public override int csiParent()
        {
            return (int)csiComponent.csiOTType.Edificio;
        }
        public override string[] csiParentRelation()
        {
            // Pairs the floor's Edificio field with the building's Nome field, so the
            // floor-to-building link works by name, not by ID.
            return new string[] { "Edificio", "Nome" };
        }
        public override int getIcon(int mode)
        {
            return 129;
        }
        public override string getName()
        {
            return Nome;
        }
        public override string[] getHideProperties()
        {
            // Builds the hidden-property list in layers: base list, common hidden fields, fields
            // hidden for all extensions except some, then removals that show fields for particular
            // extensions. The removals must come after the adds or they would have nothing to
            // remove.
            string ext = getExt();
            var items = new List<string>(base.getHideProperties());
            items.AddRange(new string[] {
                "X", "Y", "Z",
                "Tipologia", "Stile",
                "NumVani","SupVani", "IsolanteTermico",
                "rotZ","bCopertura","bEsterno","bInterno"    });
            // The seismic fields Xg through Ts are shown only under the edimur extension.
            if (!ext.Equals("edimur"))
                items.AddRange(new string[] {
                "Xg" ,"Yg", 
                "Xr", "Yr", 
                "Ws", "Fs", "Ts" });
            // The Edificio field stays visible only for stima and condo, the same extensions whose
            // new-row columns in checkActionCommand include Edificio.
            if (!ext.Equals("stima") && !ext.Equals("condo"))
                items.Add("Edificio");
            if (ext.Equals("meteor"))
            {
                items.Remove("bInterno");
                items.Remove("bEsterno");
                items.Remove("bCopertura");
            }
            // When the extension is one of firestop, idrosan, thermo, gasflux or camini, the
            // interior and exterior flags become visible, but bCopertura stays hidden.
            if (ExtStrings.existsString(ext, "firestop;idrosan;thermo;gasflux;camini"))
            {
                items.Remove("bInterno");
                items.Remove("bEsterno");
            }
            return items.ToArray();
        }
        public override bool includiInTavola()
        {
            return true;
        }
        public override List<string> getViewMode(int drawmode)
        {
            List<string> items = new List<string>();
            // Offers view modes only in 2D. Because "Modello" is always added first, the Count <=
            // 1 test returns null unless edimur added its extra modes, so other extensions get no
            // mode choice.
            if (drawmode == (int)csiDrawMode.csiD2)
            {
                items.Add("Modello");
                if (getExt() == "edimur")
                {
                    // These names are matched in drawChildreen and drawEdiMur. "Geometria setti"
                    // and every name starting with "Verifiche" switch which child types are drawn.
                    items.Add("Geometria setti");
                    items.Add("Verifiche nel piano");
                    items.Add("Verifiche fuori piano");
                    items.Add("Verifiche deformazioni");
                    items.Add("Verifiche locali");
                    items.Add("Verifiche terreno");
                }
                if (items.Count <= 1)
                    return null;
                return items;
            }
            return null;
        }
        public override string getTooltip(csiDrawMode mode)
        {
            return Nome;
        }
        public override string find(object sender, string varname, string value)
        {
            // For IsolanteTermico, opens a list editor restricted to the thermal-insulation
            // material category and returns the chosen Tipologia's Nome, or "" when nothing is
            // chosen. Any other variable returns the incoming value unchanged.
            if (varname.Equals("IsolanteTermico"))
            {
                csiTipologia obj = (csiTipologia)csiActionCommand.SelectByListEditor(component, this,
                    "Seleziona da lista", (int)csiComponent.csiOTType.Tipologia, "Categoria='Materiali.isolanti.termici'", true);
                if (!Object.Equals(obj, null))
                    return obj.Nome;
                return "";
            }
            return value;
        }
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // Copies the floor-specific values after the base copy. quota_pc is not copied here,
            // so whatever copyFrom in the base class does decides the elevation.
            csiPiano el = (csiPiano)csiObj;
            h = el.h;
            hSolaio = el.hSolaio;
            Edificio = el.Edificio;
            // When the copied building reads as the placeholder "(non assegnato)" and at least one
            // building exists, the first building's name is assigned instead.
            if (Edificio.Equals("(non assegnato)"))
                if (component.getDataCount((int)csiComponent.csiOTType.Edificio) > 0)
                {
                    csiObject obj = component.getObject((int)csiComponent.csiOTType.Edificio, 1);
                    if (obj != null) Edificio = obj.getName();
                }
        }
        public override csiCheck getCheck(checkMode mode)
        {
            // In insert mode, finding any floor row with the same Nome returns success at once,
            // before the empty-name test. Otherwise an empty Nome fails with a message, and every
            // other case passes.
            if (mode == checkMode.insert)
                if (component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getTrue();
            if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            return csiCheck.getTrue();
        }
        public override StringBuilder childrenToJson(StringBuilder strJson)
        {
            // Serialises as "Vani" the rooms whose Piano field equals this floor's Nome.
            strJson = component.childrenToJson(strJson, "Vani", (int)csiOTType.Vano, "Piano", Nome);
            return strJson;
        }
        public override string[] getNewObjectList(int drawmode)
        {
            // The only creation option. newGraphObject handles it by matching this exact string.
            return new string[] { "Definisci sagoma" };
        }
        #region Funzioni gestione figli
        public override csiRifInfo getChildRif(csiDrawMode mode)
        {
            // The child reference point is the first outline vertex. In 3D the floor's X, Y and
            // quota_pc are added. In 2D z stays 0.
            if (coords == null)
                coords = loadCoords(mode.drawmode);
            if (coords != null)
            {
                csiRifInfo rif = new csiRifInfo(coords[0].x, coords[0].y, 0, 1, 0);
                if (mode.drawmode == csiDrawMode.csiD3)
                {
                    rif.x += X;
                    rif.y += Y;
                    rif.z += quota_pc;
                }
                return rif;
            }
            // With no outline at all, children are placed at the origin raised to quota_pc.
            return new csiRifInfo(0, 0, quota_pc, 1, 0);
        }
        #endregion Funzioni gestione figli
        public override csiRifInfo getRif(csiObject objView, csiDrawMode mode)
        {
            // Starts from a unit-scale reference at the origin. Only the 3D mode shifts it by X, Y
            // and quota_pc, so plan drawings of the floor sit at their stored coordinates.
            csiRifInfo rif = new csiRifInfo(0, 0, 0, 1, 0);
            // Coordinates are loaded here only when another object type is being viewed. When the
            // view is a floor, draw has already loaded them.
            if (objView.csiType() != csiType() && Object.Equals(coords, null))
                coords = loadCoords(mode.drawmode);
            if (mode.drawmode == csiDrawMode.csiD3)
            {
                rif.x += X;
                rif.y += Y;
                rif.z += quota_pc;
            }
            return rif;
        }
        public override string getViewName(csiDrawMode mode)
        {
            string pString = component.getActiveFileName(3) + component.getActiveFileName(2);
            if (mode.drawmode == csiDrawMode.csiD2)
                return pString + ".Piano." + getName() + ".dwg";
            else if (mode.drawmode == csiDrawMode.csiD3)
                return pString + ".Piano3D." + getName() + ".dwg";
            return pString + "." + objectName() + "." + getName() + ".dwg";
        }
        public override string primaryKey()
        {
            return "";
        }
        public override string getPropKeyName()
        {
            return "ID";
        }
        public override bool newGraphObject(csiNewObjectRequest req)
        {
            // Lets the user pick a polyline and stores its points as the 2D outline only when
            // there are at least 3 of them. true is returned either way to mark the request as
            // handled. Other requests return false.
            if (req.query.Equals("Definisci sagoma"))
            {
                string op="";
                point3D[] pts = ((IEdsCADView)req.view).selectObjectPolyline("Seleziona una polilinea", false, out op);
                if (pts!=null && pts.Length >= 3)
                    saveCoords(0, pts);
                return true;
            }
            return false; 
        }
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
        {
            // Placement of the outline is handed to the shared area representation.
            return csiRappresentazioneArea.setLocation(this, mode, X, Y, Z, false);
        }
        public override point3D getBasePoint()
        {
            //il csiPiano e' la geometria del csiEdificio in cui il csiPiano piano si trova 
            if (edificio == null)
                edificio = getEdificio();
            // Absolute base point. z = building QuotaPC + floor quota_pc + first vertex z, e.g.
            // 100 + 3 + 0 = 103. With no building, the building term is omitted.
            if (edificio != null)
                return new point3D(getX(0), getY(0), edificio.QuotaPC + quota_pc + getZ(0));
            return new point3D(getX(0), getY(0), quota_pc + getZ(0));
        }
        public override point3D[] loadCoords(int drawmode)
        {
            // Coordinates are stored as a flat "x;y;z;x;y;z;..." string. When the string is empty
            // or null the floor inherits the building's outline, or gets null if no building is
            // cached.
            string csv = getVarS("Coordinate");
            if (Object.Equals(csv, null) || csv.Equals(""))
            {
                //i piani ereditano la geometria dall'edificio
                if (Object.Equals(edificio, null))
                    return null;
                return edificio.loadCoords(drawmode);
            }
            string[] items = csv.Split(new char[] { ';' });
            // At least 9 fields, that is three points, are needed for a polygon. Shorter strings
            // give null.
            if (items.Length < 9) return null;
            // Each triple becomes one point. Example: "0;0;0;5;0;0;5;4;0" has 9 items, giving 3
            // points (0,0,0), (5,0,0), (5,4,0). The loop variable i points one past each triple's
            // x. The result is also stored in the coords field.
            coords = new point3D[items.Length / 3];
            for (int i = 1, cnt = 1; i <= items.Length; i += 3, cnt++)
                coords[cnt - 1] = new point3D(Convert.ToDouble(items[i - 1]),
                    Convert.ToDouble(items[i]), Convert.ToDouble(items[i + 1]));
            return coords;
        }
        public override csiRifInfo getChildRif()
        {
            // Uses the 2D outline, and when there is none creates a 10 by 10 rectangle, saves it
            // through csiRappresentazioneArea, then reloads. Children are placed at the first
            // vertex at height quota_pc.
            if (Object.Equals(coords, null))
                coords = loadCoords((int)csiDrawMode.csiD2);
            if (Object.Equals(coords, null))
            {
                csiRappresentazioneArea.createRectangle(this, 10, 10);
                coords = loadCoords((int)csiDrawMode.csiD2);
            }
            return new csiRifInfo(coords[0].x, coords[0].y, quota_pc, 1, 0);
        }
        #region viewOption
        /// <summary>
        /// View options shown in the property grid for a floor view. draw copies them into static
        /// fields of csiVano before the children are drawn.
        /// </summary>
        public class ViewOption
        {
            /// <summary>
            /// Defaults: room fill shown, and an empty unit filter, which the description defines
            /// as showing every unit.
            /// </summary>
            public bool _VisualizzaRiempimentoVani = true;
            public string _VisualizzaUnità = "";
            public ViewOption()
            {

            }

            [TypeConverter(typeof(edsBooleanConverter))]
            [DisplayName("Visualizza riempimento vani")]
            [Description("Visualizza il riempimento dei vani")]
            [Category("B) Planimetria")]
            public bool VisualizzaRiempimentoVani
            {
                get { return _VisualizzaRiempimentoVani; }
                set { _VisualizzaRiempimentoVani = value; }
            }

            [DisplayName("Visualizza unità")]
            [Description("Visualizza solo le unità con il nome indicato\n"+
              "I nomi vanno indicati separati da spazio\n" +
              "Es. A1 A2 B1\n" +
              "Se è vuoto visualizza tutte le unità")]
            [Category("B) Planimetria")]
            public string VisualizzaUnità
            {
                get { return _VisualizzaUnità; }
                set { _VisualizzaUnità = value; }
            }

        }
        #endregion viewOption
        /// <summary>
        /// A new options object with defaults is returned on each call. Settings persist only
        /// through whatever the view does with the instance.
        /// </summary>
        public override object getViewOptionObject(IEdsView view)
        {
            //ritorna delle opzioni di view
            return new ViewOption();
        }
        public override double[] getBounds(csiDrawMode mode)
        {
            // Refreshes the cached building to the first building and reloads the outline, so the
            // bounds follow the building when the floor has no coordinates.
            edificio = (csiEdificio)component.getObject((int)csiComponent.csiOTType.Edificio, 1);
            coords = loadCoords(mode.drawmode);
            if (Object.Equals(coords, null)) return null;
            // Sentinels of ±1e9 are replaced by the first point. Returns {minX, minY, maxX, maxY},
            // e.g. a 5 by 4 rectangle at the origin gives {0, 0, 5, 4}.
            double minX = 1e9, minY = 1e9, maxX = -1e9, maxY = -1e9;
            foreach (point3D pt in coords)
            {
                if (pt.x < minX) minX = pt.x;
                if (pt.x > maxX) maxX = pt.x;
                if (pt.y < minY) minY = pt.y;
                if (pt.y > maxY) maxY = pt.y;
            }
            return new double[] { minX, minY, maxX, maxY };
        }
        public override List<csiObjectEvent> getListener()
        {
            // Subscribes this floor type to renames (changes of the Nome property) of buildings,
            // handled in onEvent.
            List<csiObjectEvent> oEvents = new List<csiObjectEvent>();
            oEvents.Add(new csiObjectEvent(event_type.changeProperty,
                csiType(),
                (int)csiOTType.Edificio, "Nome"));
            return oEvents;
        }
        public override void onEvent(csiObjectEvent objEvent)
        {
            if (objEvent.type == event_type.changeProperty &&
                    objEvent.ot_type_event == (int)csiOTType.Edificio &&
                    objEvent.name.Equals("Nome"))
            {
                // Only when the changed building still exists and its old name equals this floor's
                // Edificio is the link rewritten to the new name, keeping the name-based parent
                // relation intact.
                if (!Object.Equals(component.getObject(objEvent.ot_type_event, objEvent.IDChange), null))
                    if (objEvent.oldValue.Equals(Edificio))
                        Edificio = objEvent.newValue;
            }
        }
        public override int onRemoving()
        {
            // Rooms of this floor are first notified through onRemoving and then removed. Both
            // steps match rooms by Piano = Nome. The count returned is the number of removed
            // rooms.
            int cnt = 0;
            component.onRemoving((int)csiOTType.Vano, "Piano", Nome);
            cnt += component.removeObjects((int)csiOTType.Vano, "Piano", Nome);
            return cnt;
        }
        /// <summary>
        /// Factory that creates, defaults, adjusts and registers a floor. Sentinels mean "keep the
        /// default": an empty Nome, quota_pc -1, and h or hSolaio 0. A floor at exactly -1 or with
        /// zero height therefore cannot be requested through it.
        /// </summary>
        static public csiPiano add(csiComponent component,
            string Nome, point3D[] coords = null,
            double quota_pc = -1, double h = 0, double hSolaio = 0)
        {
            csiPiano obj = (csiPiano)component.getObject((int)csiComponent.csiOTType.Piano);
            // The data row must exist before setDefault, because setDefault writes values through
            // setVar.
            obj.createDataRow();
            obj.setDefault();
            if (!Nome.Equals("")) obj.Nome = Nome;
            if (quota_pc != -1) obj.quota_pc = quota_pc;
            if (h != 0) obj.h = h;
            if (hSolaio != 0) obj.hSolaio = hSolaio;
            // Coordinates are saved only when given, replacing the outline that setDefault copied
            // from the previous floor.
            if (!Object.Equals(coords, null)) obj.saveCoords((int)csiDrawMode.csiD2, coords);
            component.addNewObject(obj);
            return obj;
        }
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }
        public override string getFilterImportData(int mode)
        {
            // Dialog filter in "description|pattern" form, limited to .txt files.
            return "Piani(file in formato piani)|*.txt";
        }
        public override bool loadExternalData(string filename)
        {
            // Only .txt files are read. Reading reports progress through the component's
            // executeProcessLabel, one line number at a time.
            if (!filename.EndsWith(".txt")) return false;
            csiTerritorio t = (csiTerritorio)component.getTerritorio();
            edificio = (csiEdificio)component.getObject((int)csiComponent.csiOTType.Edificio, 1);
            int l = 0;
            component.executeProcess = 0;
            component.executeProcessLabel = "Caricamento dati";
            string line;
            System.IO.StreamReader file = new StreamReader(filename);
            while ((line = file.ReadLine()) != null)
            {
                l++;
                component.executeProcessLabel = "Caricamento dati " + l.ToString();
                // Blank lines and lines starting with "#" are skipped. That covers the header line
                // written by saveExternalData.
                if (!line.Equals("") && !line.StartsWith("#"))
                {
                    string[] items = line.Split(new char[] { ';' });
                    if (items.Length == 4)
                    {
                        string Nome = items[0];
                        double quota_pc = Convert.ToDouble(items[1]);
                        double h=Convert.ToDouble(items[2]);
                        double hSolaio=Convert.ToDouble(items[3]);
                    }
                }
            }
            file.Close();
            return true;
        }

        public override bool canSaveExternalData(int mode)
        {
            return true;
        }
        public override string getFilterExportData(int mode)
        {
            return "Piani|*.csv;*.dat;*.txt";
        }
        public override bool saveExternalData(string filename, string filter)
        {
            // Writes a "#" header and then one line per floor. Values use the "0.##" format, so
            // 3.456 is written as "3.46" and 3 as "3".
            string strDelim = ";";
            System.IO.StreamWriter sw = new StreamWriter(filename);
            sw.WriteLine("#Nome;quota_pc;h;hSolaio");
            csiObject[] objs = component.getObjects((int)csiOTType.Piano);
            if (!object.Equals(objs, null))
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    csiPiano p = (csiPiano)objs[i - 1];
                    sw.WriteLine(p.Nome + strDelim
                        + p.quota_pc.ToString("0.##") + strDelim
                        + p.h.ToString("0.##") + strDelim
                        + p.hSolaio.ToString("0.##"));
                }
            }
            sw.Close();
            return true;
        }

        #region importModel
        public bool importVano(string filename, string mode)
        {
            // Reads the file as XML into the room (Vano) table. A parse failure shows the message,
            // closes the reader and returns false. Success returns true.
            DataSet ds = component.getDataSet(csiType());
            DataTable dt = component.getDataTable((int)csiOTType.Vano);
            System.IO.StreamReader sr = new System.IO.StreamReader(filename);
            if (!Object.Equals(sr, null))
            {
                try
                {
                    dt.ReadXml(sr);
                }
                catch (Exception e)
                {
                    csiActionCommand.ShowMessage(component, this, "Impossibile importare il vano: " + e.Message);
                    sr.Close();
                    return false;
                }
            }
            sr.Close();
            return true;
        }
        #endregion  importModel

        static string[] _ListofEdifici;
        /// <summary>
        /// Drop-down converter for the Edificio property. Exclusive standard values restrict the
        /// grid editor to the names in the static _ListofEdifici, and properties with any other
        /// name get no list.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Edificio"))
                    return new StandardValuesCollection(csiPiano._ListofEdifici);
                return null;
            }

        }
        #region get2DShape
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            // Plan and solid shapes come from the shared area and volume representations, with the
            // reference computed by the caller.
            return csiRappresentazioneArea.getShape2D(this, mode, rif);
        }
        #endregion get2DShape
        #region get3DShape
        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazioneVolume.getShape3D(this, mode, rif);
        }
        #endregion
        #region drawFuntions
        public override void draw(csiDrawMode mode)
        {
            // Disabled floors draw nothing. Otherwise the outline is ensured first, falling back
            // to a 10 by 10 rectangle, so the shape and elevation code below always has
            // coordinates.
            if (Disabilitato) return;
            //load coordinate di default
            if (Object.Equals(coords, null))
                coords = loadCoords(mode.drawmode);
            if (Object.Equals(coords, null))
            {
                csiRappresentazioneArea.createRectangle(this, 10, 10);
                coords = loadCoords(mode.drawmode);
            }
            // Draws on the floor's own layer, created if needed. The previous layer is restored at
            // the end so later objects keep their layer.
            mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string prv_layer = mode.view.changeLayer(getLayerName(mode));
            bDrawAsSame = component.getDrawObject(mode.view).csiType() == csiType();
            mode.bShowContainer = false;
            // The schema modes (2D and 4D schema) draw only a horizontal line at the floor's
            // elevation.
            if (mode.drawmode == (int)csiDrawMode.csiD2S ||
                mode.drawmode == (int)csiDrawMode.csiD4S)
            {
                drawSchema(mode);
            }
            else
            {
                // Copies the floor view options into static csiVano fields. They apply to every
                // room drawn afterwards, including those drawn by drawChildreen below.
                if (!Object.Equals(mode.viewObjectOptions, null))
                    if (mode.viewObjectOptions.GetType() == typeof(ViewOption))
                    {
                        ViewOption vo = (ViewOption)mode.viewObjectOptions;
                        if (vo != null)
                        {
                            csiVano.bVisualizzaRiempimentoVani = vo.VisualizzaRiempimentoVani;
                            csiVano.VisualizzaUnità= vo.VisualizzaUnità;
                        }
                    }
                if (mode.bShowContainer)
                    if (!mode.bOnlyModified)
                        drawContainer(mode);
                    else
                        if (mode.bOnlyModified && UpdateDraw)
                    {
                        mode.view.removeLink(csiType(), ID);
                        drawContainer(mode);
                    }
                if (mode.bShowChildreen)
                {
                    // Children are drawn before the component's per-floor hook, and the edimur
                    // markers come last so they lie on top.
                    drawChildreen(mode);
                    component.onPianoDrawChildren(this, mode);
                }
                if (getExt() == "edimur")
                    drawEdiMur(mode);
            }
            mode.view.changeLayer(prv_layer);
        }
        public void drawSchema(csiDrawMode mode)
        {
            // Links the schema line to this floor and labels it with name and elevation in metres,
            // e.g. "Piano1 a quota 3 metri".
            mode.view.setLink(getLink());
            mode.view.setTooltip(Nome + " a quota " + quota_pc.ToString() + " metri");
            mode.cadView().setColor(csiColor.foreground);
            mode.cadView().addInfinityLine(0, quota_pc, 0);
        }
        public void drawContainer(csiDrawMode mode)
        {
            // 2D draws the plan shape, 3D draws the solid, 4D draws the unrolled elevation.
            // References are added only in 2D and 4D, and only when the view is a floor view.
            csiObject drawObj = component.getDrawObject(mode.view);
            if (mode.drawmode == (int)csiDrawMode.csiD2)
            {
                //disegna com segmento da punto a punto
                csiRifInfo rif = getRif(drawObj, mode);
                csiShape2D StdObj = getShape2D(mode, rif);
                if (!Object.Equals(StdObj, null))
                    StdObj.draw(mode.cadView());
                if (bDrawAsSame) 
                    component.drawReferences(mode, getLink());
            }
            else if (mode.drawmode == (int)csiDrawMode.csiD3)
            {
                csiRifInfo rif = getRif(drawObj, mode);
                csiShape3D StdObj = getShape3D(mode, rif);
                if (!Object.Equals(StdObj, null))
                    StdObj.drawSolid(mode.cadView());
            }
            else if (mode.drawmode == (int)csiDrawMode.csiD4)
            {
                drawProspetto(mode);
                if (bDrawAsSame)
                    component.drawReferences(mode, getLink());
            }
        }
        public void drawChildreen(csiDrawMode mode)
        {
            // Each access descriptor for the floor type names a child type and its visibility
            // flags. In 2D a type is drawn only if bDrawShow is set, and in 3D only if bDraw3DShow
            // is set.
            mode.cadView().getBoundingBox(true);
            List<csiObjectAccess> objAccesses = component.getAccessObject(csiType());
            if (!Object.Equals(objAccesses, null))
            {
                for (int i = 1; i <= objAccesses.Count; i++)
                {
                    csiObjectAccess objAccess = objAccesses[i - 1];
                    if (objAccess.bDrawShow || mode.drawmode != (int)csiDrawMode.csiD2)
                        if (objAccess.bDraw3DShow || mode.drawmode != (int)csiDrawMode.csiD3)
                            if (objAccess.bAsChild)
                            {
                                // The edimur view modes swap child sets. Geometric room elements
                                // are shown only in "Geometria setti" or "Verifiche…" modes, and
                                // Setto objects are hidden in exactly those modes.
                                if (objAccess.ot_type == (int)csiComponent.csiOTType.ElementoGeometricoVano &&
                                    (mode.viewmodeName != "Geometria setti"
                                    && !mode.viewmodeName.StartsWith("Verifiche")))
                                {
                                    // non visualizza
                                }
                                else
                                if (objAccess.ot_type == (int)csiComponent.csiOTType.Setto &&
                                    (mode.viewmodeName == "Geometria setti"
                                    || mode.viewmodeName.StartsWith("Verifiche")))
                                {
                                    // non visualizza
                                }
                                else
                                if (!Object.Equals(component.getObject(objAccess.ot_type), null))
                                {
                                    // The shared mode's child and container flags are overwritten
                                    // from the descriptor before its children are drawn, so each
                                    // child type draws with its own settings.
                                    mode.bShowChildreen = objAccess.bShowChildreen;
                                    mode.bShowContainer = objAccess.bShowContainer;
                                    int ot_type_child = objAccess.ot_type;
                                    for (int j = 1; j <= component.getDataCount(ot_type_child); j++)
                                    {
                                        csiObject child = component.getObject(ot_type_child, j, false);
                                        // Each child is cast to csiProduct and drawn only if it
                                        // reports being on this floor.
                                        if (((csiProduct)child).isInPiano(this))
                                            child.draw(mode);
                                    }
                                }
                            }
                }
            }
        }
        public void drawProspetto(csiDrawMode mode)
        {
            IEdsCADView cadView = mode.cadView();
            csiObject drawObj = component.getDrawObject(mode.view);
            double x;
            // Draws only when the view shows a floor. The outline is unrolled along X: each edge
            // becomes a panel from quota_pc up to quota_pc + h + hSolaio, with a line at quota_pc
            // + h marking the slab underside.
            if (drawObj.csiType() == (int)csiComponent.csiOTType.Piano)
            {
                x = 0;
                cadView.setColor(csiColor.foreground);
                coords = loadCoords(mode.drawmode);
                for (int i = 1; i <= coords.Length; i++)
                {
                    double l;
                    // The last edge closes the polygon back to the first vertex. Example: a 5 by 4
                    // rectangle gives edges 5, 4, 5, 4, so panels span x 0–5, 5–9, 9–14 and 14–18.
                    if (i < coords.Length)
                        l = ExtMath.hypot(coords[i].y - coords[i - 1].y, coords[i].x - coords[i - 1].x);
                    else
                        l = ExtMath.hypot(coords[0].y - coords[i - 1].y, coords[0].x - coords[i - 1].x);
                    cadView.setTooltip("Parete " + i.ToString());
                    cadView.polylineStart(csiColor.foreground, "VUOTO", 4);
                    cadView.polylineAdd(x, quota_pc);
                    cadView.polylineAdd(x+l, quota_pc);
                    cadView.polylineAdd(x+l, quota_pc + h + hSolaio);
                    cadView.polylineAdd(x, quota_pc + h + hSolaio);
                    cadView.polylineEnd(true);
                    cadView.setTooltip("Intradosso solaio");
                    cadView.addLine(x, quota_pc + h, x + l, quota_pc + h);
                    x += l;
                }
            }
        }
        void drawEdiMur(csiDrawMode mode)
        {
            // Only in "Geometria setti" mode: a green circle at the mass centroid (Xg, Yg) and a
            // red one at the stiffness centroid (Xr, Yr), each with a tooltip. The colour is reset
            // to foreground afterwards.
            if (mode.viewmodeName == "Geometria setti")
            {
                IEdsCADView cadView = mode.cadView();
                cadView.setColor(csiColor.green);
                cadView.setTooltip(string.Format("Xg={0:0.##} Yg={1:0.##}", Xg,Yg));
                cadView.addCircle(Xg, Yg,0.01);
                cadView.setColor(csiColor.red);
                cadView.setTooltip(string.Format("Xr={0:0.##} Yr={1:0.##}", Xr, Yr));
                cadView.addCircle(Xr, Yr, 0.01);
                cadView.setColor(csiColor.foreground);
            }
        }
        //verifica se il disegno deve essere abilitato
        public override bool isEnabledCommand(string title, csiDrawMode mode)
        {
            // "Disegna" is disabled while the view already shows a floor. The schema and
            // generation commands listed below are disabled when the view shows any other type.
            // With no draw object everything stays enabled.
            csiObject obj = component.getDrawObject(mode.view);
            if (!Object.Equals(obj, null) &&
                obj.csiType() == (int)csiOTType.Piano &&
                title.Equals("Disegna"))
                return false;
            if (!Object.Equals(obj, null) &&
                obj.csiType() != (int)csiOTType.Piano)
                if (title.Equals("Posiziona elementi da schema") ||
                    title.Equals("Aggiorna diramazioni") ||
                    title.Equals("Seleziona elementi") ||
                    title.Equals("Genera massetti") ||
                    title.Equals("Genera tetto a 2 falde") ||
                    title.Equals("Genera tetto a 4 falde")
                    )
                    return false;
            return true;
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For New in undo mode, sets the columns shown for a new floor row. stima and condo
            // add Edificio and the visibility flags, edimur adds the seismic results, and the rest
            // get the flags only.
            if (ac.cmd == (int)csiCommand.New && ac.mode == (int)csiAction.undo)
            {
                if (ExtStrings.existsString(getExt(), "stima;condo"))
                    ac.columns = "Edificio;Nome;quota_pc;h;bCopertura;bEsterno;bInterno";
                else
                    if (ExtStrings.existsString(getExt(), "edimur"))
                    ac.columns = "Nome;quota_pc;h;Xg;Yg;Xr;Yr;Ws;Fs;Ts";
                else
                    ac.columns = "Nome;quota_pc;h;bCopertura;bEsterno;bInterno";
            }
            return ac;
        }
        public override bool isEnabledChild(string child, csiDrawMode mode)
        {
            // For the listed fire-fighting and water-supply child types, enabling depends on the
            // child class existing by name and accepting the object currently drawn in the view.
            // Any other child is enabled.
            if (child.Equals("CondottaAntincendio") ||
                child.Equals("DiramazioneAntincendio") ||
                child.Equals("PozzettoAcquedotto") ||
                child.Equals("RaccordoAntincendio") ||
                child.Equals("IdranteAntincendioEsterno") ||
                child.Equals("IdranteAntincendioInterno") ||
                child.Equals("VascaAccumulo") ||
                child.Equals("Condotta")
                )
            {
                csiObject file = component.getCsiObjectByName(child);
                csiObject obj = (csiObject)mode.view.getObjectDraw();
                return !Object.Equals(file, null) && !Object.Equals(obj, null) && file.isEnabledInView(obj);
            }
            return true;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            //Lista di actioni associati all'oggetto
            Dictionary<string, csiActionCommand> Actions = new Dictionary<string, csiActionCommand>();
            // The dictionary is keyed by title, and ExecuteAction maps an action number back to a
            // title through a fresh call to this method. Numbering and keys must therefore come
            // out the same on every call.
            csiActionCommand action = new csiActionCommand(component, this);
            action.cmd = (int)csiAction.show;
            action.ot_type = csiType();
            action.objID = ID;
            action.title = "Proprietà";
            action.icon = 14;
            action.bCADView = true;
            action.bDataListView = true;
            Actions.Add(action.title, action);
            action = new csiActionCommand(component, this);
            action.cmd = (int)csiAction.draw;
            action.ot_type = csiType();
            action.objID = ID;
            action.title = "Disegna";
            action.icon = 1058;
            action.bDataEditView = true;
            action.bDataListView = true;
            action.bCADView = true;
            Actions.Add(action.title, action);
            // In "Schema" mode of the listed plant extensions, plan drawing of a floor is not
            // offered.
            if (ExtStrings.existsString(getExt(), "meteor;reflux;idrosan;thermo;camini;gasflux")
                && component.getMainObject().getVarS("Modalita").Equals("Schema"))
            {
                Actions.Remove("Disegna");
            }
            if (ExtStrings.existsString(getExt(), "edi;condo;stime;edimur"))
            {
                action = new csiActionCommand(component, this);
                action.cmd = (int)csiAction.draw;
                action.ot_type = csiType();
                action.objID = ID;
                action.drawmode = (int)csiDrawMode.csiD3;
                action.title = "Disegna 3D";
                action.bDataListView = true;
                action.icon = 413;
                Actions.Add(action.title, action);
            }
            action = new csiActionCommand(component, this);
            action.cmd = (int)csiAction.duplicate;
            action.ot_type = csiType();
            action.objID = ID;
            action.title = "Duplica elementi";
            Actions.Add(action.title, action);
            // meteor commands take cmd = Count + 1 at the time of adding. With Proprietà, Disegna
            // and Duplica present they get 4, 5 and 6; in Schema mode, with Disegna removed, they
            // get 3, 4 and 5.
            if (getExt().Equals("meteor"))
            {
                action = new csiActionCommand(component, this);
                action.cmd = Actions.Count+1;
                action.bSend2obj = true;
                action.ot_type = csiType();
                action.objID = ID;
                action.title = "Genera massetti";
                action.icon = 1298;
                action.bCADView = true;
                Actions.Add(action.title, action);

                action = new csiActionCommand(component, this);
                action.cmd = Actions.Count + 1;
                action.bSend2obj = true;
                action.ot_type = csiType();
                action.objID = ID;
                action.title = "Genera tetto a 2 falde";
                action.icon = 1299;
                action.bCADView = true;
                Actions.Add(action.title, action);

                action = new csiActionCommand(component, this);
                action.cmd = Actions.Count + 1;
                action.bSend2obj = true;
                action.ot_type = csiType();
                action.objID = ID;
                action.title = "Genera tetto a 4 falde";
                action.icon = 1300;
                action.bCADView = true;
                Actions.Add(action.title, action);
            }
            return Actions;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is turned back into a command title. Each branch below returns
            // true once it has handled its title, and unmatched titles go to the base class.
            string cmdKey = component.getCommandKey(getCommands(), action);
            if (cmdKey.Equals("Posiziona elementi da schema"))
            {
                IEdsCADView _View = (IEdsCADView)sender;
                csiDrawMode mode = null;
                if (!Object.Equals(_View, null))
                    mode = _View.getCsiDrawMode();
                else
                {
                    csiActionCommand.ShowMessage(component, this, "Impossibile eseguire il comando");
                    return true;
                }
                // Placement works on the static selection group filled by "Seleziona elementi". An
                // empty group only shows a message.
                if (csiImpianto.gruppoSelezione.Count == 0)
                {
                    csiActionCommand.ShowMessage(component, this,
                        "Non ci sono elementi selezionati. Posizionarsi sulla vista dello schema ed utilizzare il comando <seleziona elementi>");
                    return true;
                }
                if (csiImpianto.gruppoSelezione.Count == 1)
                {
                    point3D pt = csiActionCommand.getPoint(
                        component, _View, "SELEZIONA UN PUNTO PER POSIZIONARE L'ELEMENTO");
                    if (!Object.Equals(pt, null))
                    {
                        csiProduct prod = (csiProduct)csiImpianto.gruppoSelezione[0].getCsiObject(component);
                        if (!Object.Equals(prod, null))
                        {
                            // A point element takes the picked X and Y directly. An area element
                            // without a usable outline (null or under 3 vertices) gets a square of
                            // side √area, e.g. area 16 gives a 4 by 4 square, moved along X by the
                            // picked point's x.
                            if (prod.getGeometryType("pianta").Equals("puntuale"))
                            {
                                prod.setX((int)mode.drawmode, pt.x);
                                prod.setY((int)mode.drawmode, pt.y);
                                prod.redraw(mode);
                            }
                            else
                            if (prod.getGeometryType("pianta").Equals("areale"))
                            {
                                prod.coords = prod.loadCoords((int)mode.drawmode);
                                if (prod.coords == null || prod.coords.Length < 3)
                                {
                                    double supArea = prod.getSuperficie();
                                    if (supArea > 0)
                                    {
                                        csiRappresentazioneArea.createRectangle(prod, Math.Sqrt(supArea), Math.Sqrt(supArea));
                                        prod.coords = prod.loadCoords((int)mode.drawmode);
                                        if (prod.coords != null && prod.coords.Length == 4)
                                        {
                                            foreach (var p in prod.coords)
                                                p.x += pt.x;
                                        }
                                        prod.redraw(mode);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (csiImpianto.gruppoSelezione.Count > 1)
                    {
                        // Several elements are spread along X across the picked rectangle, all at
                        // the first corner's y. Example: x from 0 to 10 with 4 elements gives step
                        // 2.5 and positions 0, 2.5, 5, 7.5.
                        point3D[] rect = csiActionCommand.getRectangle(
                            component, _View, "SELEZIONA UN RIQUADRO PER POSIZIONARE GLI ELEMENTI");
                        if (!Object.Equals(rect, null) && rect.Length == 2)
                        {
                            point3D p1 = rect[0];
                            point3D p2 = rect[1];
                            csiImpianto imp = (csiImpianto)component.getMainObject();
                            if (!Object.Equals(imp, null))
                            {
                                if (csiImpianto.gruppoSelezione.Count > 0)
                                {
                                    double prevX = p1.x;
                                    double prevY = p1.y;
                                    double stepX = (p2.x - p1.x) / csiImpianto.gruppoSelezione.Count;
                                    foreach (var link in csiImpianto.gruppoSelezione)
                                    {
                                        csiProduct prod = (csiProduct)link.getCsiObject(component);
                                        if (!Object.Equals(prod, null))
                                        {
                                            if (prod.getGeometryType("pianta").Equals("puntuale"))
                                            {
                                                prod.setX((int)mode.drawmode, prevX);
                                                prod.setY((int)mode.drawmode, prevY);
                                                prevX += stepX;
                                                prod.redraw(mode);
                                            }
                                            // Area elements advance the X position only when a
                                            // square is actually created for them. Elements that
                                            // already have an outline keep it and do not consume a
                                            // slot.
                                            if (prod.getGeometryType("pianta").Equals("areale"))
                                            {
                                                prod.coords = prod.loadCoords((int)mode.drawmode);
                                                if (prod.coords == null || prod.coords.Length < 3)
                                                {
                                                    double supArea = prod.getSuperficie();
                                                    if (supArea > 0)
                                                    {
                                                        csiRappresentazioneArea.createRectangle(prod, Math.Sqrt(supArea), Math.Sqrt(supArea));
                                                        prod.coords = prod.loadCoords((int)mode.drawmode);
                                                        if (prod.coords != null && prod.coords.Length == 4)
                                                        {
                                                            foreach (var p in prod.coords)
                                                                p.x += prevX;
                                                        }
                                                        prevX += stepX;
                                                        prod.redraw(mode);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return true;
            }
            if (cmdKey.Equals("Genera massetti"))
            {
                IEdsCADView _View = (IEdsCADView)sender;
                // A rectangle comes back as four values. The corners are built in the order
                // (d0,d1), (d2,d1), (d2,d3), (d0,d3).
                double[] d = _View.getRectangle("Selezionare un rettangolo");
                if (d != null && d.Length == 4)
                {
                    // Asks for the number of screeds along X and Y, range 1 to 5 with default 2.
                    // An empty answer to either cancels the generation.
                    string sX = csiActionCommand.getInputNumber(component, this, "Massetti lungo X", "[1;5]", "2", 300);
                    string sY = csiActionCommand.getInputNumber(component, this, "Massetti lungo Y", "[1;5]", "2", 300);
                    if (!sX.Equals("") && !sY.Equals(""))
                    {
                        List<point3D> pts = new List<point3D>();
                        pts.Add(new point3D(d[0], d[1]));
                        pts.Add(new point3D(d[2], d[1]));
                        pts.Add(new point3D(d[2], d[3]));
                        pts.Add(new point3D(d[0], d[3]));
                        csiProgettoCopertura.generaMassetti(component, this, pts.ToArray(), Convert.ToInt16(sX), Convert.ToInt16(sY));
                        csiDrawMode mode = _View.getCsiDrawMode();
                        redraw(mode);
                    }
                }
                return true;
            }
            if (cmdKey.Equals("Genera tetto a 2 falde") ||
                cmdKey.Equals("Genera tetto a 4 falde"))
            {
                IEdsCADView _View = (IEdsCADView)sender;
                double[] d = _View.getRectangle("Selezionare un rettangolo");
                if (d != null && d.Length == 4 )
                {
                    List<point3D> pts = new List<point3D>();
                    pts.Add(new point3D(d[0], d[1]));
                    pts.Add(new point3D(d[2], d[1]));
                    pts.Add(new point3D(d[2], d[3]));
                    pts.Add(new point3D(d[0], d[3]));
                    // Both roof types use the same rectangle corners and the same fixed trailing
                    // arguments. Only the generator called differs, and the floor is redrawn
                    // afterwards.
                    if (cmdKey.Equals("Genera tetto a 2 falde"))
                        csiProgettoCopertura.generaTetto2Falde(component, this, pts.ToArray(), 2, 1, 0);
                    else
                        csiProgettoCopertura.generaTetto4Falde(component, this, pts.ToArray(), 2, 1, 0);
                    csiDrawMode mode = _View.getCsiDrawMode();
                    redraw(mode);
                }
                return true;
            }

            if (cmdKey.Equals("Aggiorna diramazioni"))
            {
                //Aggiorna diramazioni
                int ot_type = 0;
                // The pipe type depends on the extension: idrosan, reflux or thermo. Any other
                // extension leaves ot_type 0 and the command does nothing.
                if (getExt().Equals("idrosan"))
                    ot_type = (int)csiComponent.csiOTType.Condotta_idrosan;
                if (getExt().Equals("reflux"))
                    ot_type = (int)csiComponent.csiOTType.CondottaElettrica_reflux;
                if (getExt().Equals("thermo"))
                    ot_type = (int)csiComponent.csiOTType.CondottaCalore_thermo;
                if (ot_type > 0)
                {
                    csiDrawMode mode = ((IEdsCADView)sender).getCsiDrawMode();
                    csiObject[] objs = component.getObjects(ot_type, "Piano", Nome);
                    if (!Object.Equals(objs, null) && objs.Length > 0)
                    {
                        foreach (csiObject obj in objs)
                        {
                            csiFlowSegment flow = (csiFlowSegment)obj;
                            ICsiElementoImpianto orig = flow.getOrigine();
                            ICsiElementoImpianto dest = flow.getRecapito();
                            if (!Object.Equals(orig, null) && !Object.Equals(dest, null))
                            {
                                // A segment of this floor whose origin or destination is in the
                                // selection group is rewritten as a straight two-point line
                                // between their plant points. Every segment of the floor is
                                // redrawn, changed or not.
                                if (csiImpianto.InGruppoSelezione(component, orig.getLink()) ||
                                    csiImpianto.InGruppoSelezione(component, dest.getLink()))
                                {
                                    List<point3D> coords = new List<point3D>();
                                    coords.Add(orig.getImpiantoPoint((int)mode.drawmode));
                                    coords.Add(dest.getImpiantoPoint((int)mode.drawmode));
                                    flow.saveCoords((int)mode.drawmode, coords.ToArray());
                                }
                            }
                            flow.redraw(mode);
                        }
                    }
                }
                return true;
            }
            if (cmdKey.Equals("Seleziona elementi"))
            {
                // param3 holds ";"-separated object links that replace the selection group. A null
                // or empty param3 leaves the current group untouched.
                if (param3 != null && param3.Length > 0)
                {
                    csiImpianto.gruppoSelezione.Clear();
                    string[] items = param3.Split(new char[] { ';' });
                    foreach (string item in items)
                        csiImpianto.gruppoSelezione.Add(new csiObjectLink(item));
                }
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        public void updateDiramazioni(csiDrawMode mode, int ot_type)
        {
            // Every object of the given type is cast to csiDistributionFlowElement and asked to
            // rebuild its connections.
            csiObject[] objs = component.getObjects((int)ot_type);
            if (objs != null)
                foreach (csiDistributionFlowElement item in objs)
                    item.createConnessioni(mode, true);
        }
        #endregion getActionList
        public override csiObject selectObject(string var, double value)
        {
            // For "Z", returns the first floor whose range quota_pc to quota_pc + h contains the
            // value, ends included. Example: floors at 0 and 3, both with h 2.7; the value 2.85
            // matches neither, so the last floor is returned.
            csiObject[] objs = component.getObjects((int)csiOTType.Piano);
            if (objs != null)
                if (objs.Length > 0)
                {
                    csiPiano Piano = null;
                    foreach (csiObject obj in objs)
                    {
                        Piano = (csiPiano)obj;
                        if (var.Equals("Z"))
                            if (Piano.quota_pc <= value && value <= Piano.quota_pc + Piano.h)
                                return Piano;
                    }
                    // After the loop Piano holds the last floor scanned, so any unmatched value or
                    // other variable name returns the array's last floor. null comes back only
                    // when there are no floors.
                    if (Piano == null)
                        Piano = (csiPiano)objs[objs.Length - 1];
                    return Piano;
                }
            return null;
        }
        public override csiObject selectLastObject()
        {
            // Returns the last element of the floors that getObjectsFS returns for the quota_pc
            // field, or null when there are none.
            csiObject[] objs = component.getObjectsFS((int)csiOTType.Piano, "", "quota_pc");
            if (objs != null && objs.Length > 0)
            {
                return objs[objs.Length - 1];
            }
            return null;
        }
        public override double selectValueObjectByName(string criteria, string name)
        {
            if (criteria.Equals("rifZCopertura"))
            {
                csiPiano copPiano = (csiPiano)selectLastObject();
                csiPiano Piano = (csiPiano)component.getObject((int)csiComponent.csiOTType.Piano, "Nome", name);
                if (!Object.Equals(copPiano, null) && !Object.Equals(Piano, null))
                {
                    // dz = top of the reference floor minus top of the named floor, so the result
                    // equals the named floor's quota_pc + h. Example: 8.7 − (8.7 − 5.7) = 5.7. If
                    // either floor is missing the result is 0.
                    double dz = (copPiano.quota_pc + copPiano.h) - (Piano.quota_pc + Piano.h);
                    return copPiano.quota_pc + copPiano.h - dz;
                }
                return 0;
            }
            return base.selectValueObjectByName(criteria, name);
        }

        public csiEdificio getEdificio()
        {
            // The cached building is returned if set. Otherwise the first building is looked up on
            // each call without being stored.
            if (!Object.Equals(edificio, null)) return edificio;
            return (csiEdificio)component.getObject((int)csiComponent.csiOTType.Edificio, 1);
        }
        public csiHoleObject addApertura(csiDrawMode mode, double X, double Y)
        {
            //ingombro opele
            double width = 20;
            // Opening size and position are fixed values passed straight to the component.
            double height = 0;
            double posX = 120;
            double posY = 220;
            return component.addHoleObject(this, width, height, posX, posY);
        }
        #region copyParts
        public override int copyElements(csiObject dest, int ot_type)
        {
            int ret = 0;
            // Copies this floor's children of one type onto dest, which must also be a floor, and
            // returns how many were created. A different destination type copies nothing.
            if (dest.csiType() != csiType()) return ret;
            if (ot_type == (int)csiComponent.csiOTType.Vano)
            {
                //crea i nuovi vani
                csiObject[] objs = component.getObjects((int)csiComponent.csiOTType.Vano, "Piano", Nome);
                // Rooms are matched by Piano = Nome and recreated with their own children. The
                // copies are assigned to the destination floor's name.
                if (Object.Equals(objs, null)) return ret;
                for (int i = 1; i <= objs.Length; i++)
                {
                    csiVano obj = new csiVano(component);
                    obj.createDataRow();
                    obj.setDefault();
                    obj.copyFrom(objs[i-1]);
                    obj.copyChildrenFrom(objs[i - 1]);
                    obj.Piano = dest.getVarS("Nome");
                    component.addNewObject(obj);
                    ret++;
                }
            }
            else if (ot_type == (int)csiComponent.csiOTType.Muro)
            {
                // Walls and slab fields are copied the same way as rooms, but without their
                // children.
                csiObject[] objs = component.getObjects((int)csiComponent.csiOTType.Muro, "Piano", Nome);
                if (Object.Equals(objs, null)) return ret;
                for (int i = 1; i <= objs.Length; i++)
                {
                    csiMuro obj = new csiMuro(component);
                    obj.createDataRow();
                    obj.setDefault();
                    obj.copyFrom(objs[i - 1]);
                    obj.Piano = dest.getVarS("Nome");
                    component.addNewObject(obj);
                    ret++;
                }
            }
            else if (ot_type == (int)csiComponent.csiOTType.Solaio)
            {
                csiObject[] objs = component.getObjects((int)csiComponent.csiOTType.Solaio, "Piano", Nome);
                if (Object.Equals(objs, null)) return ret;
                for (int i = 1; i <= objs.Length; i++)
                {
                    csiCampoSolaio obj = new csiCampoSolaio(component);
                    obj.createDataRow();
                    obj.setDefault();
                    obj.copyFrom(objs[i - 1]);
                    obj.Piano = dest.getVarS("Nome");
                    component.addNewObject(obj);
                    ret++;
                }
            }
            else if (ot_type == (int)csiComponent.csiOTType.ContornoAssiVano_edil)
                return ret;
            else
            {
                // Other types are first tried by a Piano field. The catch treats a lookup that
                // throws as "not found", and a non-null result, even an empty one, ends the copy
                // there.
                csiObject[] objs = null;
                //elementi a posizione Fissa (Piano, Impianti, ...)
                try
                {
                    objs = component.getObjects(ot_type, "Piano", Nome);
                }
                catch { }
                if (!Object.Equals(objs, null))
                {
                    for (int i = 1; i <= objs.Length; i++)
                    {
                        csiObject obj = component.getObject(ot_type);
                        obj.createDataRow();
                        obj.setDefault();
                        obj.copyFrom(objs[i - 1]);
                        obj.setVar("Piano", dest.getVarS("Nome"));
                        component.addNewObject(obj);
                        ret++;
                    }
                    return ret;
                }
                //elementi a posizione Fissa (Piano, Impianti, ...)
                try
                {
                    // Types without a Piano field are then tried by a position pair, TipoPos
                    // "Piano" plus NomePos, and the copies get the destination name in NomePos.
                    objs = component.getObjects(ot_type, "TipoPos", "Piano", "NomePos", Nome, false);
                }
                catch { return ret; }
                if (Object.Equals(objs, null)) return ret;
                for (int i = 1; i <= objs.Length; i++)
                {
                    csiObject obj = component.getObject(ot_type);
                    obj.createDataRow();
                    obj.setDefault();
                    obj.copyFrom(objs[i - 1]);
                    obj.setVar("TipoPos", "Piano");
                    obj.setVar("NomePos", dest.getVarS("Nome"));
                    component.addNewObject(obj);
                    ret++;
                }
            }
            return ret;
        }
        /// <summary>
        /// Only the 2D outline is copied to the destination floor, loaded through loadCoords, so an
        /// inherited building outline is copied as well.
        /// </summary>
        public override bool copyContainer(csiObject dest)
        {
            ((csiPiano)dest).saveCoords((int)csiDrawMode.csiD2, loadCoords((int)csiDrawMode.csiD2));
            return true;
        }
        #endregion
        #region pianiFuntions
        //restituisce la la posizone X,Y per il nuovo vano
        //non corrisponde con i punti libero !!!
        public point3D getFreePosition(double B, double H)
        {
            return new point3D();
        }
        #endregion

        #region exportModel
        public override void exportHTMLDataList(StreamWriter sw, string format)
        {
            // A format containing "hd" writes the header row. Any other format writes one data row
            // tagged with the floor's name.
            if (format.Contains("hd"))
            {
                sw.WriteLine("<tr>");
                sw.WriteLine(" <th>Nome</td>");
                sw.WriteLine(" <th>quota_pc</td>");
                sw.WriteLine(" <th>h</td>");
                sw.WriteLine("</tr>");
            }
            else
            {
                sw.WriteLine("<tr Nome='" + Nome + "'>");
                sw.WriteLine(" <td>" + Nome + "</td>");
                sw.WriteLine(" <td>" + quota_pc.ToString() + "</td>");
                sw.WriteLine(" <td>" + h.ToString() + "</td>");
                sw.WriteLine("</tr>");
            }
        }
        public override void exportHTMLDataEdit(StreamWriter sw, string format)
        {
            sw.WriteLine("<tr><td>Nome</td><td>" + Nome + "</td>");
            sw.WriteLine("<tr><td>quota_pc [cm]</td><td>" + quota_pc.ToString() + "</td>");
            sw.WriteLine("<tr><td>h [cm]</td><td>" + h.ToString() + "</td>");
        }
        public override void exportModel(XmlWriter writer, string format)
        {
            // One "Piano" element holding Nome, h and quota_pc, written with the default ToString
            // formatting.
            writer.WriteStartElement(objectName());
            writer.WriteElementString("Nome", Nome);
            writer.WriteElementString("h", h.ToString());
            writer.WriteElementString("quota_pc", quota_pc.ToString());
            writer.WriteEndElement();
        }
        #endregion
        public void convertiInMuri(IEdsCADView view)
        {
        }

        #region exposedVar
        [Description("Edificio")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Edificio
        {
            // The stored building name is checked against the static list of building names
            // through getCheckString.
            get { return getCheckString("Edificio", _ListofEdifici); }
            set { setVar("Edificio", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Isolante termico")]
        [Description("Isolante termico")]
        [Category(catGenerale)]
        public string IsolanteTermico
        {
            get { return getVarS("IsolanteTermico"); }
            set { setVar("IsolanteTermico", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Quota dal p.c.")]
        [Description("Quota dal piano campagna")]
        [Category(catPosizione)]
        [Range("[-1000;2500]")]
        public double quota_pc
        {
            get { return getVarD("quota_pc"); }
            // The setter stores only values in the declared range −1000 to 2500. Out-of-range
            // values show the range and leave the stored value unchanged.
            set { if (checkRange("quota_pc", value)) setVar("quota_pc", value); else showRange("quota_pc"); }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Altezza interpiano")]
        [Description("Altezza interna netta del piano")]
        [Category(catGeometria)]
        [Range("[0;5]")]
        public double h
        {
            get { return getVarD("h"); }
            // Same range rule for h, which accepts 0 to 5. setDefault's 2.7 lies inside it.
            set { if (checkRange("h", value)) setVar("h", value); else showRange("h"); }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Spessore solaio")]
        [Description("Spessore totale del solaio (struttura+finitura)")]
        [Category(catGeometria)]
        [Range("[0;1]")]
        public double hSolaio
        {
            get { return getVarD("hSolaio"); }
            set
            {
                // Slab thickness accepts 0 to 1. Out-of-range input shows the range and leaves the
                // stored value unchanged.
                if (checkRange("hSolaio", value))
                    setVar("hSolaio", value);
                else showRange("hSolaio");
            }
        }
        [DisplayName("Numero di vani")]
        [Description("Numero di vani")]
        [Category(catStatistiche)]
        public int NumVani
        {
            get
            {
                // Counts the rooms on this floor at each read and writes the count back into the
                // row, so the stored NumVani is current only after a read.
                int value = component.getDataCount((int)csiComponent.csiOTType.Vano, "Piano", Nome);
                setVar("NumVani", value);
                return value;
            }
        }
        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Superficie totale vani")]
        [Description("Superficie vani")]
        [Category(catStatistiche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupVani
        {
            get
            {
                // Takes element 1 of the statistics for SupVano over this floor's rooms and caches
                // it in the row, the same way NumVani does.
                double value = component.getStatisticData2((int)csiComponent.csiOTType.Vano, "SupVano", "Piano", Nome)[1];
                setVar("SupVani", value);
                return value;
            }
        }
        /// <summary>
        /// The three flags are plain row values. setDefault sets them per extension, and
        /// getHideProperties decides where they are visible.
        /// </summary>
        [DisplayName("Copertura")]
        [Description("Indica se il piano visualizza elementi di copertura")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool bCopertura
        {
            get { return getVarB("bCopertura"); }
            set { setVar("bCopertura", value); }
        }
        [DisplayName("Esterno")]
        [Description("Indica se il piano visualizza elementi esterni")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool bEsterno
        {
            get { return getVarB("bEsterno"); }
            set { setVar("bEsterno", value); }
        }
        [DisplayName("Interno")]
        [Description("Indica se il piano visualizza elementi interni")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool bInterno
        {
            get { return getVarB("bInterno"); }
            set { setVar("bInterno", value); }
        }
        /// <summary>
        /// The seismic results are read-only here. They come from the row and are drawn by
        /// drawEdiMur.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("X baricentro masse")]
        [Description("coordinata X del baricentro delle masse")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Xg
        {
            get { return getVarD("Xg"); }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Y baricentro masse")]
        [Description("coordinata Y del baricentro delle masse")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Yg
        {
            get { return getVarD("Yg"); }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("X baricentro rigidezze")]
        [Description("coordinata X del baricentro delle rigidezze")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Xr
        {
            get { return getVarD("Xr"); }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Y baricentro rigidezze")]
        [Description("coordinata Y del baricentro delle rigidezze")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Yr
        {
            get { return getVarD("Yr"); }
        }
        [SdMAttribute(uSdM.kg, uSdM.kg)]
        [DisplayName("Massa sismica")]
        [Description("Massa sismica di piano")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ws
        {
            get { return getVarD("Ws"); }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Forza sismica")]
        [Description("Forza sismica di piano")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Fs
        {
            get { return getVarD("Fs"); }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Tagliante sismico")]
        [Description("Tagliante sismica di piano")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ts
        {
            get { return getVarD("Ts"); }
        }
        #endregion exposedVar
        #region csiPolylineShape

        public void setFirstPointVertex(csiDrawMode mode, int index)
        {
            // The polyline interface methods work on this floor's stored outline through the
            // shared area helper. checkOperation returns "" for every operation.
            csiRappresentazioneArea.setFirstPointVertex(this, mode, index);
        }
        public point3D getVertex(int index) { return csiRappresentazioneArea.getVertex(this, index); }
        public void removeVertex(int index) { csiRappresentazioneArea.removeVertex(this, index); }
        public string checkOperation(csiDrawMode mode, csiPolylineOperation op) { return ""; }
        public double getLunghezza(bool b3D) { return csiRappresentazioneMultiLinea.getLunghezza(this, b3D); }

        #endregion csiPolylineShape

    }
}
