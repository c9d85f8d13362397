/*
 * Defines the floor object of type 400, a child of building type 408, which stores its level above
 * ground (quota_pc), net height h, slab thickness hSolaio and an outline in the "Coordinate"
 * variable as x;y;z triples. A new floor takes its level and outline from the last existing floor,
 * and an empty outline falls back to the building's, so loadCoords feeds the reference-point,
 * bounds, drawing and copy methods. Drawing switches to the floor's layer, shows plan, 3D,
 * elevation or schema output, then draws related objects that pass the view filters and whose
 * isInPiano accepts this floor. Commands built in getCommands are dispatched by title in
 * ExecuteAction, several of them working on the static selection group held by zenlelixImpianto.
 * Renaming a building updates the floors that name it, removing a floor removes its rooms, and
 * copyElements copies rooms, walls, slab fields and other objects matched by the floor name.
 */
using System; 
using System.Collections.Generic;
using System.Text;
using System.IO;
using zenlelixFoundation;
using System.ComponentModel;
using System.Drawing.Design;
using System.Data;
using System.Xml;

namespace selbeZa
{
    public partial class zenlelixPiano : zenlelixFacilityPart, IZenlelixPolyline
    {
        /// <summary>
        /// Property-grid category labels; the letter prefixes give the order A, B, C, K, S when a
        /// property grid sorts categories alphabetically.
        /// </summary>
        private const string catGenerale = "A) Generale";
        private const string catPosizione = "B) Posizione";
        private const string catGeometria = "C) Geometria";
        private const string catCalcolo = "K) Calcolo";
        private const string catStatistiche = "S) Statistiche";

        /// <summary>
        /// Building names offered for the Edificio property. The field is static, so every floor
        /// instance shares it; init refills it and objStringConverter reads it.
        /// </summary>
        static string[] _ListofEdifici = null;
        /// <summary>
        /// Cached building, set from the first type 408 record by init, getBounds and
        /// loadExternalData, and lazily by getBasePoint. loadCoords reads it for the fallback
        /// outline.
        /// </summary>
        zenlelixEdificio edificio = null;
        /// <summary>
        /// Set by draw when the object shown in the view is itself a floor; drawContainer then also
        /// draws the references for this floor's link.
        /// </summary>
        bool bDrawAsSame = false;        
        
        /// <summary>
        /// Does not call init, so edificio and the shared building list stay as they were until
        /// another constructor or caller runs init.
        /// </summary>
        public zenlelixPiano(zenlelixComponent component)
            : base(component, 0)
        {
        }
        /// <summary>
        /// Runs init unconditionally, caching the building and refreshing the building name list.
        /// </summary>
        public zenlelixPiano(zenlelixComponent component, int index)
            : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Passes bInit to the base constructor and calls this class's init only when it is true.
        /// </summary>
        public zenlelixPiano(zenlelixComponent component, int index, bool bInit)
            : base(component, index, bInit)
        {
            if (bInit) init();
        }

        /// <summary>
        /// Caches the first building (index 1 of type 408) and refills the shared name list from
        /// the "Nome" column of the buildings.
        /// </summary>
        public override void init()
        {
            base.init();
            this.edificio = (zenlelixEdificio)component.getObject(408, 1);
            //La stringa con la lista degli edifici deve contenere anche il nome dello stesso. Altrimenti in presenza di un solo edificio il nome dello stesso viene annullato
            _ListofEdifici = component.fillStringList(_ListofEdifici, 408, "Nome", true);
        }

        /// <summary>
        /// Sets the defaults of 2.7 for the height and 0.3 for the slab thickness, takes the next
        /// free name, and then inherits from the last existing floor before applying defaults tied
        /// to the extension.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            h = 2.7;
            hSolaio = 0.3;
            Nome = component.getNextName(zenlelixType(), "");
            #region Ereditarieta dei parametri dal piano precedente
            // The count doubles as the 1-based index of the last stored floor, which getObject
            // then reads.
            int nr = component.getDataCount(this.zenlelixType());
            if (nr > 0)
            {
                zenlelixPiano r = (zenlelixPiano)component.getObject(this.zenlelixType(), nr);
                // Renames a floor that follows the "Piano" pattern. With two floors and the last
                // one named "Piano1", nr is 2 and the new floor becomes "Piano2". If the last
                // floor is already "Piano2", the name from getNextName stays.
                if (r.Nome.StartsWith("Piano") && !r.Nome.Equals("Piano" + nr.ToString()))
                    this.Nome = "Piano" + nr.ToString();
                // Stacks the new floor on the previous one using this floor's own defaults. If the
                // previous floor is at 0, the new level is 0 + 2.7 + 0.3 = 3.0.
                this.quota_pc = r.quota_pc + this.h + this.hSolaio;
                // Copies the raw outline string so the new floor starts with the same plan shape
                // as the floor below.
                this.setVar("Coordinate", r.getVarS("Coordinate"));
            }
            #endregion
            #region Meteor imposta di default visualizzazione esterno e Idrosan interno+esterno
            // Both flags are set explicitly for these extensions. Any other extension keeps
            // whatever the base setDefault left.
            if (getExt().Equals("meteor")) { bInterno = false; bEsterno = true; }
            if (getExt().Equals("firestop") || getExt().Equals("idrosan")) { bInterno = true; bEsterno = true; }
            #endregion
        }
        public override string objectName()
        {
            return "Piano";
        }
        public override string objectListName()
        {
            return "Piani"; 
        }
        /// <summary>
        /// Type number used throughout as this object's key: record lookups, event filters, command
        /// ot_type and same-type view checks all compare against 400.
        /// </summary>
        public override int zenlelixType()
        {
            return 400;
        }
        public override int zenlelixParent()
        {
            return 408; //Edificio
        }

        /// <summary>
        /// Pairs this floor's "Edificio" field with the parent's "Nome" field, the same link that
        /// onEvent keeps in sync when a building is renamed.
        /// </summary>
        public override string[] zenlelixParentRelation()
        {
            return new string[] { "Edificio", "Nome" };
        }

        public override int getIcon(int mode)
        {            
            return 129;
        }
        public override string getName()
        {
            return this.Nome;
        }
        /// <summary>
        /// Starts from the base list, hides the common fields, and then removes some names again
        /// for certain extensions. Removals only work because they run after the AddRange that put
        /// the names in.
        /// </summary>
        public override string[] getHideProperties()
        {
            string ext = getExt();
            List<string> hp = new List<string>(base.getHideProperties());
            hp.AddRange(new string[] { "X", "Y", "Z", "Tipologia", "Stile", "NumVani", "SupVani", "IsolanteTermico", "rotZ", "bCopertura", "bEsterno", "bInterno" });
            // The seismic and centroid fields (Xg to Ts) are visible only for the edimur
            // extension, matching its list columns in checkActionCommand.
            if (!ext.Equals("edimur")) hp.AddRange(new string[] { "Xg", "Yg", "Xr", "Yr", "Ws", "Fs", "Ts" });
            // The building selector stays visible only for stima and condo, the same extensions
            // that get an Edificio column in checkActionCommand.
            if (!ext.Equals("stima") && !ext.Equals("condo")) hp.Add("Edificio");
            // For meteor the three display flags become editable again, which matches the defaults
            // setDefault gives that extension.
            if (ext.Equals("meteor"))  { hp.Remove("bInterno");  hp.Remove("bEsterno");  hp.Remove("bCopertura");  }
            // These extensions get the interior and exterior flags back but keep bCopertura
            // hidden.
            if (ExtStrings.existsString(ext, "firestop;idrosan;thermo;gasflux;camini")) { hp.Remove("bInterno"); hp.Remove("bEsterno"); }
            return hp.ToArray();
        }
        
#region Visualizzazioni dell'oggetto
        public override bool includiInTavola()
        {
            return true;
        }
        /// <summary>
        /// Only plan drawing (drawmode 0) offers view modes. The list is returned only when it
        /// holds more than the standard "Modello" entry, so callers get null except under edimur.
        /// </summary>
        public override List<string> getViewMode(int drawmode)
        {
            if (drawmode == 0) //planimetrico
            {             
                List<string> lst = new List<string>();
                lst.Add("Modello"); //visualizzazione standard
                //visualizzazioni tipiche di ediwin
                if (getExt()=="edimur")
                {
                    lst.Add("Geometria setti");
                    lst.Add("Verifiche nel piano");
                    lst.Add("Verifiche fuori piano");
                    lst.Add("Verifiche deformazioni");
                    lst.Add("Verifiche locali");
                    lst.Add("Verifiche terreno");
                }
                // A single "Modello" entry is not returned; execution falls through to return
                // null.
                if (lst.Count > 1) 
                    return lst;                
            }
            return null;
        }

#endregion
  
        public override string getTooltip(zenlelixDrawMode mode)
        {
            string result = this.Nome;
            return result;
        }

        /// <summary>
        /// Only IsolanteTermico has a lookup. It opens a list editor on type 208 filtered by
        /// category and returns the chosen record's name, or an empty string when nothing is
        /// chosen. Every other variable returns the incoming value unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("IsolanteTermico"))
            {
                zenlelixTipologia recordobj = (zenlelixTipologia)zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 208, "Categoria='Materiali.isolanti.termici'", true);
                if (recordobj != null) return recordobj.Nome;
                return "";
            }
            return value;
        }
        /// <summary>
        /// Besides the base copy, takes the height, slab thickness and building name from the
        /// source floor, which must be a zenlelixPiano because of the cast.
        /// </summary>
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);

            zenlelixPiano obj = (zenlelixPiano)zenlelixObj;
            this.h = obj.h;
            this.hSolaio = obj.hSolaio;
            this.Edificio = obj.Edificio;
            // When the source had no building assigned and at least one building exists, the copy
            // is attached to the first building by name.
            if (this.Edificio.Equals("(non assegnato)") && component.getDataCount(408) > 0)
            {
                zenlelixObject o = component.getObject(408, 1);
                if (o != null) this.Edificio = o.getName();
            }
        }
        /// <summary>
        /// On insert, an existing floor with the same name makes the check pass at once. Otherwise
        /// an empty name is the only failure reported.
        /// </summary>
        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {
            if (mode == zenlelixObject.checkMode.insert && component.getDataCount(this.zenlelixType(), "Nome", this.Nome) > 0)
            {
                return zenlelixCheck.getTrue();
            }
            if (this.Nome.Equals("")) return zenlelixCheck.getFalse("Nome non assegnato");

            return zenlelixCheck.getTrue();
        }
        
        /// <summary>
        /// Serializes the rooms (type 407) whose "Piano" field equals this floor's name under the
        /// key "Vani".
        /// </summary>
        public override StringBuilder childrenToJson(StringBuilder strJson)
        {
            strJson = component.childrenToJson(strJson, "Vani", 407, "Piano", this.Nome);
            return strJson;
        }

        /// <summary>
        /// The only creation entry; its text is the query that newGraphObject matches.
        /// </summary>
        public override string[] getNewObjectList(int drawmode)
        {
            return new string[] { "Definisci sagoma" };
        }

        #region Riferimenti grafici
        /// <summary>
        /// Uses the first outline vertex as the origin for child objects, loading the outline on
        /// first use.
        /// </summary>
        public override zenlelixRifInfo getChildRif(zenlelixDrawMode mode)
        {
            if (this.coords == null) coords = this.loadCoords(mode.drawmode);
            if (this.coords != null)
            {
                zenlelixRifInfo result = new zenlelixRifInfo(this.coords[0].x , this.coords[0].y, 0, 1.0, 0);

                #region Piano in disegno 3D
                // In 3D the floor's X/Y offset and its level are added. Plan drawing keeps the
                // bare vertex with z at 0.
                if (mode.drawmode == 1)
                {
                    result.x += X;
                    result.y += Y;
                    result.z += this.quota_pc;
                }
                #endregion

                return result;
            }
            // Without any outline, the children are placed at the origin at the floor's level.
            return new zenlelixRifInfo(0, 0, this.quota_pc, 1.0, 0);
        }

        /// <summary>
        /// Returns an offset rather than a vertex: zero in plan, and (X, Y, quota_pc) in 3D, so a
        /// whole-building 3D view lifts each floor to its level.
        /// </summary>
        public override zenlelixRifInfo getRif(zenlelixObject objView, zenlelixDrawMode mode)
        {
            zenlelixRifInfo result = new zenlelixRifInfo(0, 0 , 0 , 1.0, 0);

            // The outline is loaded only when a different object type is being viewed. For a
            // floor's own view the coordinates are left as they are.
            if (objView.zenlelixType() != this.zenlelixType())
            {
                if (coords == null) coords = this.loadCoords(mode.drawmode);
            }
            #region Vista 3D dell'intero edificio
            if (mode.drawmode == 1)
            {
                //devo portare al piano campagna il piano
                result.x += X;
                result.y += Y;
                result.z += this.quota_pc;
            }
            #endregion

            return result;
        }
        /// <summary>
        /// Builds the drawing file name from parts 3 and 2 of the active file name plus the view
        /// kind. A floor named "Piano1" gives "&lt;3&gt;&lt;2&gt;.Piano.Piano1.dwg" in plan and
        /// "&lt;3&gt;&lt;2&gt;.Piano3D.Piano1.dwg" in 3D; other modes use objectName, which here is
        /// also "Piano".
        /// </summary>
        public override string getViewName(zenlelixDrawMode mode)
        {
            string strNome = this.component.getActiveFileName(3) + this.component.getActiveFileName(2);
            if (mode.drawmode == 0)  return  (strNome + ".Piano." + getName() + ".dwg");
            else
                if (mode.drawmode == 1)  return  (strNome + ".Piano3D." + getName() + ".dwg");
                else                
                    return (strNome + "." + this.objectName() + "." + getName() + ".dwg");
        }
        public override string primaryKey()
        {
            return "";
        }
        public override string getPropKeyName()
        {
            return "ID";
        }
        #endregion

        /// <summary>
        /// Handles the "Definisci sagoma" request by asking the CAD view for a polyline and storing
        /// it as the plan outline.
        /// </summary>
        public override bool newGraphObject(zenlelixNewObjectRequest req)
        {
            if (req.query.Equals("Definisci sagoma"))
            {
                string param1 = "";
                IEdsCADView V = req.view as IEdsCADView;                
                point3D[] points = V.selectObjectPolyline("Seleziona una polilinea", false, out param1);
                if (points != null)
                {
                    // At least three points are needed to form an area; shorter or cancelled
                    // selections leave the existing outline untouched.
                    if (points.Length >= 3)
                    {
                        this.saveCoords(0, points);
                    }
                }
                // Returns true for this query whether or not an outline was saved, and false for
                // any other query.
                return true;
            }
            return false;
        }
        #region impostazione della posizione
        /// <summary>
        /// Positioning is delegated to the shared area representation, with false as its last
        /// argument.
        /// </summary>
        public override bool setLocation(zenlelixDrawMode mode, double[] X, double[] Y, double[] Z, ref zenlelixObject.zenlelixNewObjectRequest req, int index)
        {
            return zenlelixRappresentazioneArea.setLocation(this, mode, X, Y, Z, false);
        }
        #endregion
        #region Punto di riferimento per aprire il dettaglio del padre e calcolo degli offset dei figli
        /// <summary>
        /// The base point is the first vertex. Its z is the building's own QuotaPC plus the floor
        /// level plus the vertex z; without a building only the floor level and vertex z are used.
        /// </summary>
        public override point3D getBasePoint()
        {
            if (this.edificio == null) edificio = getEdificio();
            point3D b;
            if (edificio != null)
                b = new point3D(getX(0), getY(0), edificio.QuotaPC+ this.quota_pc+getZ(0));
            else  b = new point3D(getX(0), getY(0), this.quota_pc + getZ(0));
            return b;
        }
        #endregion

        /// <summary>
        /// Reads the outline from the "Coordinate" variable as semicolon-separated x;y;z triples
        /// and also stores the result in the coords field.
        /// </summary>
        public override point3D[] loadCoords(int drawmode)
        {
            string strcoords = getVarS("Coordinate");
            // An empty outline falls back to the building's outline, or null when no building is
            // cached.
            if (strcoords == null || strcoords.Equals(""))
            {
                if (edificio == null)
                    return null;
                else
                    return edificio.loadCoords(drawmode);
            }
            string[] values = strcoords.Split(';');
            // Fewer than 9 values means fewer than three points, which is too few for an area, so
            // null is returned. "0;0;0;5;0;0;5;4;0" gives the three points (0,0,0), (5,0,0) and
            // (5,4,0).
            if (values.Length < 9) return null;
            coords = new point3D[values.Length / 3];
            for (int i = 1, j = 1; i <= values.Length; i = i + 3, j = j + 1)
            {
                coords[j - 1] = new point3D(Convert.ToDouble(values[i - 1]), Convert.ToDouble(values[i]), Convert.ToDouble(values[i + 1]));
            }
            return coords;
        }
        /// <summary>
        /// Plan-only variant of the child reference, which makes sure an outline exists before
        /// reading its first vertex.
        /// </summary>
        public override zenlelixRifInfo getChildRif()
        {
            if (coords == null) coords = this.loadCoords(0);
            // With no floor outline and no building outline, a 10 by 10 rectangle is created and
            // read back, so coords[0] exists when the reference is built.
            if (coords == null)
            {
                zenlelixRappresentazioneArea.createRectangle(this, 10, 10);
                coords = loadCoords(0);
            }
            
            // The reference is the first vertex at the floor's level.
            return new zenlelixRifInfo(coords[0].x, coords[0].y, this.quota_pc, 1.0, 0);
        }

#region Ediwin passa le informazioni di visualizzazione al call-back
        /// <summary>
        /// Each call hands the view a fresh options object with its defaults: room fill on and an
        /// empty unit filter.
        /// </summary>
        public override object getViewOptionObject(IEdsView view)
        {
            ViewOption vo = new ViewOption();
            return vo;
        }
        /// <summary>
        /// Plan display options that draw copies into static fields of zenlelixVano before the
        /// children are drawn.
        /// </summary>
        public class ViewOption
        {
            /// <summary>
            /// Space-separated unit names; per its description, an empty value shows all units.
            /// </summary>
            public string _VisualizzaUnità = "";
            public bool _VisualizzaRiempimentoVani = true;
            
            public ViewOption()
            {
            }
            #region Proprietà

            [TypeConverter(typeof(edsBooleanConverter))]
            [DisplayName("Visualizza riempimento vani")]
            [Description("Visualizza il riempimento dei vani")]
            [Category("B) Planimetria")]
            public bool VisualizzaRiempimentoVani
            {
                get { return this._VisualizzaRiempimentoVani; }
                set { this._VisualizzaRiempimentoVani = value; }
            }
            [DisplayName("Visualizza unità")]
            [Description("Visualizza solo le unità con il nome indicato\nI nomi vanno indicati separati da spazio\nEs. A1 A2 B1\nSe è vuoto visualizza tutte le unità")]
            [Category("B) Planimetria")]
            public string VisualizzaUnità
            {
                get { return this._VisualizzaUnità; }
                set { this._VisualizzaUnità = value; }
            }
            #endregion

        }
#endregion

        /// <summary>
        /// Returns the plan extent as [xmin, ymin, xmax, ymax], or null when neither the floor nor
        /// the building has an outline.
        /// </summary>
        public override double[] getBounds(zenlelixDrawMode mode)
        {
            // Refreshes the cached building first so that the fallback outline in loadCoords comes
            // from the current first building.
            this.edificio = (zenlelixEdificio)component.getObject(408, 1);
            this.coords = loadCoords(mode.drawmode);
            if (this.coords == null) return null;
            // Sentinels of ±1e9 make the first point set every bound. A square from (0,0) to (4,3)
            // returns [0, 0, 4, 3].
            double xmin = 1000000000, ymin = 1000000000,
                    xmax = -1000000000, ymax = -1000000000;
            foreach (point3D p in coords)
            {
                if (p.x < xmin) xmin = p.x;
                if (p.x > xmax) xmax = p.x;
                if (p.y < ymin) ymin = p.y;
                if (p.y > ymax) ymax = p.y;
            }
            double[] result = new double[4];
            result[0] = xmin; result[1] = ymin; result[2] = xmax; result[3] = ymax;

            return result;
        }

   #region Eventi
        /// <summary>
        /// Subscribes this floor type to "Nome" property changes on buildings (type 408), which are
        /// delivered to onEvent.
        /// </summary>
        public override List<zenlelixObjectEvent> getListener()
        {
            List<zenlelixObjectEvent> l = new List<zenlelixObjectEvent>();
            l.Add(new zenlelixObjectEvent(event_type.changeProperty, this.zenlelixType(), 408, "Nome"));
            return l;
        }
        /// <summary>
        /// Keeps the floor's building reference, stored by name, valid after a building is renamed.
        /// </summary>
        public override void onEvent(zenlelixObjectEvent objEvent)
        {
            if (objEvent.type == event_type.changeProperty)
            {
                if (objEvent.ot_type_event == 408 && objEvent.name.Equals("Nome"))
                {
                    zenlelixObject objectEvent = component.getObject(objEvent.ot_type_event, objEvent.IDChange);
                    // Only floors that pointed at the old name follow the rename. If building "A"
                    // becomes "B", floors with Edificio "A" switch to "B" and the others are left
                    // alone.
                    if (objectEvent != null && objEvent.oldValue.Equals(this.Edificio))
                        this.Edificio = objEvent.newValue;
                }

            }
        }
#endregion
#region Modalita cancellazione
        /// <summary>
        /// Rooms are linked to floors by name, so they are notified first and then removed by the
        /// same "Piano" = Nome match. The returned count is the number of rooms removed.
        /// </summary>
        public override int onRemoving()
        {
            int count = 0;
            //cancella vani
            this.component.onRemoving(407, "Piano", this.Nome);
            count += this.component.removeObjects(407, "Piano", this.Nome);
            return count;
        }
#endregion

#region Funzioni Statiche	

        /// <summary>
        /// Creates and registers a floor. It starts from the object at index 0 of type 400, creates
        /// its data row and applies setDefault, so unspecified values come from the defaults and
        /// the last floor.
        /// </summary>
        public static zenlelixPiano add(zenlelixComponent component, string Nome, point3D[] coords, double quota_pc, double h, double hSolaio)
        {
            zenlelixPiano item = (zenlelixPiano)component.getObject(400, 0);
            item.createDataRow();
            item.setDefault();
            // Sentinels: an empty name, quota_pc of -1, h or hSolaio of 0 and null coords each
            // keep the value setDefault produced. add(c, "", null, -1, 0, 0) therefore gives a
            // floor 3.0 above the one below it, inheriting that floor's outline.
            if (!Nome.Equals("")) item.Nome = Nome;
            if (quota_pc != -1) item.quota_pc = quota_pc;
            if (h != 0) item.h = h;
            if (hSolaio != 0) item.hSolaio = hSolaio;
            if (coords != null)
                item.saveCoords(0, coords);
            component.addNewObject(item);
            return item;
        }
#endregion

#region Caricamento dei dati
        /// <summary>
        /// esclusione alcune funzioni di import/export
        /// </summary>
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }
        /// <summary>
        /// File dialog filter offered for import: text files only.
        /// </summary>
        public override string getFilterImportData(int mode)
        {
            return "Piani(file in formato piani)|*.txt";
        }
        /// <summary>
        /// Reads a semicolon-separated text file line by line, updating the component's progress
        /// label with the running line number.
        /// </summary>
        public override bool loadExternalData(string filename)
        {
            // Any file not ending in ".txt" is rejected with false before the file is opened.
            if (!filename.EndsWith(".txt")) return false;
            zenlelixTerritorio terr = (zenlelixTerritorio)component.getTerritorio();
            this.edificio = (zenlelixEdificio)component.getObject(408, 1);
            int i = 0;

            component.executeProcess = 0;
            component.executeProcessLabel = "Caricamento dati";
            StreamReader stream = new StreamReader(filename);
            string strLine;
            while ((strLine = stream.ReadLine()) != null)
            {
                i++;
                component.executeProcessLabel = "Caricamento dati " + i.ToString();
                // Empty lines and lines starting with "#" are skipped, so the header written by
                // saveExternalData is ignored.
                if (strLine.Equals("") || strLine.StartsWith("#")) continue;
                string[] strV = strLine.Split(';');
                string strNome;
                double quota_pc = 0;
                double h = 0, hSolaio = 0;
                if (strV.Length == 4)
                {
                    strNome = strV[0];
                    quota_pc = Convert.ToDouble(strV[1]);
                    h = Convert.ToDouble(strV[2]);
                    hSolaio = Convert.ToDouble(strV[3]);
                }
            }
            stream.Close();
            return true;
        }
#endregion
#region Salvataggio dei dati
        /// <summary>
        /// esclusione alcune funzioni di import/export
        /// </summary>
        public override bool canSaveExternalData(int mode)
        {
            return true;
        }
        public override string getFilterExportData(int mode)
        {
            return "Piani|*.csv;*.dat;*.txt";
        }
        /// <summary>
        /// Writes a "#"-prefixed header and then one line per floor in the order the component
        /// returns them. The filter argument is not consulted, so every extension gets the same
        /// format.
        /// </summary>
        public override bool saveExternalData(string filename, string filter)
        {
            string a = ";";
            StreamWriter sw = new StreamWriter(filename);
            sw.WriteLine("#Nome;"+"quota_pc;"+"h;"+"hSolaio");

            zenlelixObject[] ch = component.getObjects(this.zenlelixType());
            if (ch != null)
                for (int i = 1; i <= ch.Length; i++)
                {
                    zenlelixPiano ob = (zenlelixPiano)ch[i - 1];
                    // Numbers use "0.##", at most two decimals with trailing zeros dropped: 2.7
                    // becomes "2.7", 3.0 becomes "3" and 2.754 becomes "2.75". The decimal
                    // separator follows the current culture.
                    sw.WriteLine(ob.Nome + a + ob.quota_pc.ToString("0.##") + a + ob.h.ToString("0.##") + a + ob.hSolaio.ToString("0.##"));        
                }

            sw.Close();
            return true;
        }
# endregion

        /// <summary>
        /// Loads XML from the given file into the room table (type 407) through DataTable.ReadXml.
        /// </summary>
        public bool importVano(string filename, string mode)
        {

            DataSet ds = this.component.getDataSet(this.zenlelixType());
            DataTable dt = this.component.getDataTable(407);

            StreamReader read = new StreamReader(filename);
            if (read != null)
            {
                try
                {
                    // ReadXml can throw on malformed XML or a schema mismatch. The message is
                    // shown, the reader closed and false returned, so rows already read may remain
                    // in the table.
                    dt.ReadXml(read);
                }
                catch (Exception ex)
                {
                    zenlelixActionCommand.ShowMessage(this.component, this, "Impossibile importare il vano: " + ex.Message );
                    read.Close();
                    return false;
                }


            }
            read.Close();

            return true;
        }

        #region Disegno

        /// <summary>
        /// Plan shape comes from the shared area representation at the given reference.
        /// </summary>
        public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            return zenlelixRappresentazioneArea.getShape2D(this, mode, rif);
        }
        /// <summary>
        /// The 3D solid comes from the shared volume representation.
        /// </summary>
        public override zenlelixShape3D getShape3D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            return zenlelixRappresentazioneVolume.getShape3D(this, mode, rif);
        }
        /// <summary>
        /// Draws the floor in the view's current mode. The sequence is: skip disabled floors, make
        /// sure an outline exists, switch layer, handle schema modes, pass view options to rooms,
        /// draw the container and children, add the edimur markers and restore the layer.
        /// </summary>
        public override void draw(zenlelixDrawMode mode)
        {
            if (this.Disabilitato) return;

            //forza il load delle coordinate
            if (coords == null) coords = this.loadCoords(mode.drawmode);
            // A floor without any outline gets a 10 by 10 default rectangle, so the later drawing
            // code has vertices to work with.
            if (coords == null) //crea rettangolo di default
            {
                zenlelixRappresentazioneArea.createRectangle(this, 10, 10);
                coords = loadCoords(mode.drawmode);
            }

            #region cambia il layer
            // The layer is created (if needed) before switching to it. changeLayer returns the
            // previous layer, which every exit path restores.
            mode.view.addLayer(getLayerName(mode), zenlelixColor.foreground, 0, true);
            string layer = mode.view.changeLayer(getLayerName(mode));
            #endregion

            //se devo disegnare il rettangolo del padre e il padre è dello stesso tipo allora devo aggiungere i riferimenti
            //solo se arriva una relazione di tipo child
            bDrawAsSame = (this.component.getDrawObject(mode.view).zenlelixType() == this.zenlelixType());

            // Because this flag is cleared here, the drawContainer branch below runs only if
            // something sets the flag again in between.
            mode.bShowContainer = false; //non visualizza mai il contenitore (solo la geometria che lo rappresenta)
            // Schema modes draw just a horizontal line at the floor level and return early, after
            // restoring the layer.
            if (mode.drawmode == 3 || mode.drawmode == 4) //modalita schema
            {
                this.drawSchema(mode);
                mode.view.changeLayer(layer);
                return;
            }

            // The view options are copied into static fields on zenlelixVano. They therefore apply
            // to every room drawn afterwards, not only to this floor's rooms.
            if (mode.viewObjectOptions != null && mode.viewObjectOptions.GetType() == typeof(ViewOption))
            {
                ViewOption voView = (ViewOption)mode.viewObjectOptions;
                if (voView != null)
                {
                    zenlelixVano.bVisualizzaRiempimentoVani = voView.VisualizzaRiempimentoVani;
                    zenlelixVano.VisualizzaUnità = voView.VisualizzaUnità;
                }
            }

            // With bOnlyModified, only a floor flagged UpdateDraw is redrawn, and its old graphic
            // link is removed first so that it is not drawn twice.
            if (mode.bShowContainer)
            {
                if (!mode.bOnlyModified) drawContainer(mode);
                else { if (mode.bOnlyModified && this.UpdateDraw) {
                    mode.view.removeLink(this.zenlelixType(), this.ID);
                        drawContainer(mode); 
                    } }
            }
            #region Disegna i figli
            // Children are drawn first by this class and then by the component's own hook for
            // floors.
            if (mode.bShowChildreen)
            {
                drawChildreen(mode);
                component.onPianoDrawChildren(this, mode);
            }
            #endregion

            // edimur adds the centroid markers, which appear only in the "Geometria setti" view
            // mode.
            if (this.getExt() == "edimur") drawEdiMur(mode);

            #region Ripristina il layer precedente
            mode.view.changeLayer(layer);
            #endregion
        }
        /// <summary>
        /// Schema view: the floor appears as an infinite horizontal line at y = quota_pc, with a
        /// tooltip giving its name and level in metres.
        /// </summary>
        public void drawSchema(zenlelixDrawMode mode)
        {
            mode.view.setLink(this.getLink());
            mode.view.setTooltip( Nome +" a quota "+quota_pc.ToString()+" metri");
            mode.cadView().setColor(zenlelixColor.foreground );
            mode.cadView().addInfinityLine(0, this.quota_pc, 0);
        }
        /// <summary>
        /// Chooses the container geometry by draw mode: the plan area in mode 0, a solid in mode 1
        /// and the elevation strip in mode 2. Modes 0 and 2 add references when the view itself
        /// shows a floor.
        /// </summary>
        public void drawContainer(zenlelixDrawMode mode)
        {
            zenlelixObject objView = this.component.getDrawObject(mode.view);
            if (mode.drawmode == 0) //planimetria
            {
                zenlelixRifInfo rif1 = this.getRif(objView, mode);
                zenlelixShape2D s2 = this.getShape2D(mode, rif1);
                if (s2 != null)
                    s2.draw(mode.cadView());
                //il rettangolo me lo disegna se sono dello stesso tipo
                //Difetto: dal padre non riesco ad aprire il dettaglio del figlio
                if (bDrawAsSame) this.component.drawReferences(mode, this.getLink());
            }
            else
                if (mode.drawmode == 1) //3D rilievo
                {
                    // getRif supplies the X/Y/level offset in 3D, so the solid is placed at the
                    // floor's height.
                    zenlelixRifInfo rif1 = this.getRif(objView, mode);
                    zenlelixShape3D s2 = this.getShape3D(mode, rif1);
                    if (s2 != null)
                        s2.drawSolid(mode.cadView());
                }
            if (mode.drawmode == 2)  //prospetto
            {
                this.drawProspetto(mode);
                if (bDrawAsSame)
                    this.component.drawReferences(mode, this.getLink());
            }
        }
        /// <summary>
        /// Walks the access relations of the floor type and draws the objects of each related type
        /// that lie on this floor.
        /// </summary>
        public void drawChildreen(zenlelixDrawMode mode)
        {
            double[] bounds = mode.cadView().getBoundingBox(true);

            // Each relation record holds visibility flags for plan and 3D, whether it is a child
            // relation, and how its objects show their own container and children.
            List<zenlelixObjectAccess> rel = this.component.getAccessObject(this.zenlelixType());
            if (rel != null)
                for (int i = 1; i <= rel.Count; i++)
                {
                    zenlelixObjectAccess r = rel[i - 1];
                    // A relation hidden in plan is skipped only in plan mode, and one hidden in 3D
                    // only in 3D mode. Other modes ignore both flags.
                    if (!r.bDrawShow && mode.drawmode == 0) continue; //non deve mai visualizzare planimetricamente
                    if (!r.bDraw3DShow && mode.drawmode == 1) continue; //non deve mai visualizzare 3D
                    if (!r.bAsChild) continue;
                    // Per the inline notes, type 3084 appears only in "Geometria setti" and
                    // "Verifiche..." modes, while walls (401) are left out of exactly those modes,
                    // so the two are never shown together.
                    if (r.ot_type == 3084 && (!mode.viewmodeName.Equals("Geometria setti") && !mode.viewmodeName.StartsWith("Verifiche"))) continue; //visualizzazione dei camini presente solo nel modello o nelle geometrie
                    if (r.ot_type == 401 && (mode.viewmodeName.Equals("Geometria setti") || mode.viewmodeName.StartsWith("Verifiche"))) continue; //visualizzazione dei Muri presente solo nel modello o nelle geometrie
                    zenlelixObject o = this.component.getObject(r.ot_type);
                    // getObject(type) with no index checks that the type exists; a null result
                    // skips the relation.
                    if (o == null) continue;
                    // These assignments change the shared mode object, so the last processed
                    // relation's settings remain in mode after this method returns to draw.
                    mode.bShowChildreen = r.bShowChildreen;
                    mode.bShowContainer = r.bShowContainer;
                    // Objects are fetched 1-based up to the type's count, and each is drawn only
                    // if it reports membership in this floor.
                    for (int j = 1; j <= component.getDataCount(r.ot_type); j++)
                    {
                        zenlelixObject o1 = component.getObject(r.ot_type, j, false);
                        // Every object of the type is tested for membership in this floor. The
                        // cast assumes that all related types are zenlelixProduct.
                        if ((o1 as zenlelixProduct).isInPiano(this)) o1.draw(mode);

                    }
                }

        }
        /// <summary>
        /// Elevation drawing. For a floor view, the perimeter is unrolled along x, with one
        /// rectangle per outline edge from the floor level to the top of the slab.
        /// </summary>
        public void drawProspetto(zenlelixDrawMode mode)
        {
            IEdsCADView view = mode.cadView();
            zenlelixObject objView = this.component.getDrawObject(mode.view);
            if (objView.zenlelixType() == 400) //Vista del Prospetto del piano
            {
                double x = 0;
                view.setColor(zenlelixColor.foreground);
                
                #region Disegna segmenti piano
                coords = loadCoords(mode.drawmode); //devo sempre ricaricare le coor... se no immette punti a raffica nella polilinea
                // Edge j runs from vertex j-1 to vertex j, and the last edge closes back to vertex
                // 0. A 4 by 3 rectangle gives widths 4, 3, 4, 3, so the strips start at x = 0, 4,
                // 7 and 11 and end at 14.
                for (int j = 1; j <= coords.Length; j++)
                {
                    //piano
                    double deltaxi;
                    if (j < coords.Length)
                        deltaxi = ExtMath.hypot(coords[j].y - coords[j - 1].y, coords[j].x - coords[j - 1].x);
                    else
                        deltaxi = ExtMath.hypot(coords[0].y - coords[j - 1].y, coords[0].x - coords[j - 1].x);
                    view.setTooltip("Parete " + j.ToString());
                    // Each wall strip is a closed four-point polyline from quota_pc up to quota_pc
                    // + h + hSolaio. With a level of 3, a height of 2.7 and a slab of 0.3, it
                    // spans y = 3 to 6.
                    view.polylineStart(zenlelixColor.foreground, "VUOTO",4);
                    view.polylineAdd(x, this.quota_pc);
                    view.polylineAdd(x + deltaxi, this.quota_pc);
                    view.polylineAdd(x + deltaxi, this.quota_pc + this.h+ this.hSolaio);
                    view.polylineAdd(x, this.quota_pc + this.h+this.hSolaio);
                    view.polylineEnd(true);
                    view.setTooltip("Intradosso solaio");
                    // The line at quota_pc + h marks the underside of the slab. In the example
                    // above it sits at y = 5.7, splitting the strip into room height and slab.
                    view.addLine(x, this.quota_pc + this.h, x + deltaxi, this.quota_pc + h);
                    x += deltaxi;
                }
                #endregion


            }
            // A building view reaches this branch but draws nothing here.
            if (objView.zenlelixType() == 408)  //Vista del Prospetto dell'edificio
            {

            }
        }

        /// <summary>
        /// Marks the centroids only in the "Geometria setti" view mode: a green circle at (Xg, Yg)
        /// and a red one at (Xr, Yr), each with radius 0.01 and a tooltip showing the coordinates
        /// to two decimals.
        /// </summary>
        private void drawEdiMur(zenlelixDrawMode mode)
        {
            if (mode.viewmodeName == "Geometria setti")
            {
                IEdsCADView view = mode.cadView();
                view.setColor(zenlelixColor.green);
                view.setTooltip( string.Format("Xg={0:0.##} Yg={1:0.##}", this.Xg, this.Yg));
                view.addCircle(Xg, this.Yg, 0.01);
                view.setColor(zenlelixColor.red);
                view.setTooltip( string.Format("Xr={0:0.##} Yr={1:0.##}", this.Xr, this.Yr));
                view.addCircle(Xr, this.Yr, 0.01);
                // Restores the foreground colour so that later drawing is not tinted red.
                view.setColor(zenlelixColor.foreground);
            }
        }
        #endregion

        #region Menu contestuali
        /// <summary>
        /// Enables commands by view context. "Disegna" is off when a floor is already displayed,
        /// and the placement and generation commands are off when the view shows anything but a
        /// floor. With no drawn object, everything is enabled.
        /// </summary>
        public override bool isEnabledCommand(string title, zenlelixDrawMode mode)
        {
            zenlelixObject objView = this.component.getDrawObject(mode.view);
            if (objView != null && objView.zenlelixType() == 400 && title.Equals("Disegna"))
                return false;
            else
                if (objView != null && objView.zenlelixType() != 400 && (title.Equals("Posiziona elementi da schema") ||
                                    title.Equals("Aggiorna diramazioni") || title.Equals("Seleziona elementi") ||
                                    title.Equals("Genera massetti") || title.Equals("Genera tetto a 2 falde")
                                    || title.Equals("Genera tetto a 4 falde")))
                    return false;
            return true;
        }
        /// <summary>
        /// For the list command (cmd 1, mode 0), chooses the visible columns by extension,
        /// consistent with the properties that getHideProperties leaves visible.
        /// </summary>
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                {
                    if (ExtStrings.existsString(getExt(), "stima;condo")) 
                        ac.columns = "Edificio;Nome;quota_pc;h;bCopertura;bEsterno;bInterno";
                    else if (ExtStrings.existsString(getExt(),"edimur"))
                        ac.columns = "Nome;quota_pc;h;Xg;Yg;Xr;Yr;Ws;Fs;Ts";
                    else
                        ac.columns = "Nome;quota_pc;h;bCopertura;bEsterno;bInterno";
                }
            }
            return ac;
        }
        /// <summary>
        /// The named plant elements are enabled only if the child's type object accepts the object
        /// drawn in the view. If either object cannot be found, the child is disabled. Any other
        /// child is enabled.
        /// </summary>
        public override bool isEnabledChild(string child, zenlelixDrawMode mode)
        {
            //sono nell'elenco degli elementi in primo livello
            if (child.Equals("CondottaAntincendio") || child.Equals("DiramazioneAntincendio") || child.Equals("PozzettoAcquedotto") 
                || child.Equals("RaccordoAntincendio")
                || child.Equals("IdranteAntincendioEsterno") || child.Equals("IdranteAntincendioInterno") || child.Equals("VascaAccumulo")
                    || child.Equals("Condotta")
                    )
            {
                zenlelixObject o1 = this.component.getZenlelixObjectByName(child);
                zenlelixObject o2 = (zenlelixObject)mode.view.getObjectDraw();
                if (o1 != null && o2 != null)
                    return o1.isEnabledInView(o2);
                else
                    return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Builds the floor's commands keyed by title, so removing or testing an entry is done by
        /// its title text.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> result = new Dictionary<string, zenlelixActionCommand>();

            zenlelixActionCommand cc = new zenlelixActionCommand(this.component, this);
            cc.cmd = 6;
            cc.ot_type = this.zenlelixType();
            cc.objID = this.ID;
            cc.title = "Proprietà";
            cc.icon = 14;
            cc.bCADView = true;
            cc.bDataListView = true;
            result.Add(cc.title, cc);
            
            cc = new zenlelixActionCommand(this.component, this);
            cc.cmd = 5;
            cc.ot_type = this.zenlelixType();
            cc.objID = this.ID;
            cc.title = "Disegna";
            cc.icon = 1058;
            cc.bDataEditView = true;
            cc.bDataListView = true;
            cc.bCADView = true;
            result.Add(cc.title, cc);

            // In "Schema" mode these extensions lose the plain "Disegna" command. Removal by key
            // happens before the optional entries are added.
            if (ExtStrings.existsString(getExt(), "meteor;reflux;idrosan;thermo;camini;gasflux")&& component.getMainObject().getVarS("Modalita").Equals("Schema"))
                result.Remove("Disegna");

            // The 3D draw command uses cmd 5 with drawmode 1, so it is the same action as
            // "Disegna" but in the 3D mode.
            if (ExtStrings.existsString(getExt(), "edi;condo;stime;edimur"))
            {
                cc = new zenlelixActionCommand(this.component, this);
                cc.cmd = 5;
                cc.ot_type = this.zenlelixType();
                cc.objID = this.ID;
                cc.drawmode = 1;
                cc.title = "Disegna 3D";
                cc.bDataListView = true;
                cc.icon = 413;
                result.Add(cc.title, cc);
            }

            // Duplication (cmd 42) is offered for every extension.
            cc = new zenlelixActionCommand(this.component, this);
            cc.cmd = 42;
            cc.ot_type = this.zenlelixType();
            cc.objID = this.ID;
            cc.title = "Duplica elementi";
            result.Add(cc.title, cc);

            #region Vano Automatico
            // The roof and screed generators are only offered for meteor and are flagged
            // bSend2obj.
            if (getExt().Equals("meteor"))
            {
                cc = new zenlelixActionCommand(this.component, this);
                // Command numbers follow the dictionary size at that point. With Proprietà,
                // Disegna and Duplica elementi present, the three generators get 4, 5 and 6; if
                // Disegna was removed, they get 3, 4 and 5.
                cc.cmd = result.Count + 1;
                cc.bSend2obj = true;            
                cc.ot_type = this.zenlelixType();
                cc.objID = this.ID;
                cc.title = "Genera massetti";
                cc.icon = 1298;
                cc.bCADView = true;
                result.Add(cc.title, cc);

                cc = new zenlelixActionCommand(this.component, this);
                cc.cmd = result.Count + 1;
                cc.bSend2obj = true;
                cc.ot_type = this.zenlelixType();
                cc.objID = this.ID;
                cc.title = "Genera tetto a 2 falde";
                cc.icon = 1299;
                cc.bCADView = true;
                result.Add(cc.title, cc);

                cc = new zenlelixActionCommand(this.component, this);
                cc.cmd = result.Count + 1;
                cc.bSend2obj = true;
                cc.ot_type = this.zenlelixType();
                cc.objID = this.ID;
                cc.title = "Genera tetto a 4 falde";
                cc.icon = 1300;
                cc.bCADView = true;
                result.Add(cc.title, cc);
            }
                
            #endregion

            return result;
        }
        
    #region Esegue comando dal csdview
        /// <summary>
        /// Turns the action number into a command title through getCommands and handles the
        /// floor-specific titles here. Any other title goes to the base class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string strcmd = this.component.getCommandKey(this.getCommands(), action);

            // Places items from the shared selection group at points picked in this CAD view: one
            // item at a picked point, several spread across a picked rectangle.
            if (strcmd.Equals("Posiziona elementi da schema"))
            {
                IEdsCADView view = (IEdsCADView)sender;
                zenlelixDrawMode m = null;
                // The sender must be a CAD view, because its draw mode supplies the coordinate set
                // that the setters and loadCoords use.
                if (view != null) m = view.getZenlelixDrawMode(); else {
                    zenlelixActionCommand.ShowMessage(this.component, this, "Impossibile eseguire il comando");
                    return true;
                }
                
                if (zenlelixImpianto.gruppoSelezione.Count == 0)
                {
                    zenlelixActionCommand.ShowMessage(this.component, this, "Non ci sono elementi selezionati. Posizionarsi sulla vista dello schema ed utilizzare il comando <seleziona elementi>");
                }
                else //elementi selezionati in schema
                    if (zenlelixImpianto.gruppoSelezione.Count == 1)
                    {
                        //selezione del punto
                        point3D p = zenlelixActionCommand.getPoint(this.component, view, "SELEZIONA UN PUNTO PER POSIZIONARE L'ELEMENTO");
                        if (p != null)
                        {
                            // The single selected link is resolved to its product. A null product
                            // leaves everything unchanged.
                            zenlelixProduct product = (zenlelixProduct)zenlelixImpianto.gruppoSelezione[0].getZenlelixObject(this.component);
                            //posizione alla quale deve andare in pianta
                            if (product != null)
                            {
                                // A point-type product takes the picked x and y directly. An
                                // area-type product is touched only when it has no usable outline
                                // yet.
                                if (product.getGeometryType("pianta").Equals("puntuale"))
                                {
                                    product.setX(m.drawmode, p.x);
                                    product.setY(m.drawmode, p.y);
                                    product.redraw(m);
                                }
                                else
                                    if (product.getGeometryType("pianta").Equals("areale"))
                                {
                                    product.coords = product.loadCoords(m.drawmode);
                                    if (product.coords == null || product.coords.Length < 3)
                                    {
                                        //disegna un rettangolo 
                                        double sup = product.getSuperficie();
                                        if (sup > 0)
                                        {
                                            // A square with the product's area is generated: an
                                            // area of 16 gives a 4 by 4 square, whose vertices are
                                            // then shifted by the picked x. A zero or negative
                                            // area leaves the product alone.
                                            zenlelixRappresentazioneArea.createRectangle(product, Math.Sqrt(sup), Math.Sqrt(sup));
                                            product.coords = product.loadCoords(m.drawmode);
                                            if (product.coords != null && product.coords.Length == 4)
                                            {
                                                foreach (point3D item in product.coords)
                                                    item.x += p.x;
                                            }
                                            product.redraw(m);
                                        }
                                    }

                                }
                            }
                        }
                    }
                else
                        if (zenlelixImpianto.gruppoSelezione.Count > 1)
                        {
                            //selezione il box
                            point3D[] rect = zenlelixActionCommand.getRectangle(this.component, view, "SELEZIONA UN RIQUADRO PER POSIZIONARE GLI ELEMENTI");
                            // getRectangle must return exactly two corner points; anything else,
                            // including a cancelled pick, does nothing.
                            if (rect != null && rect.Length == 2)
                            {
                                point3D p0 = rect[0];
                                point3D p1 = rect[1];
                                zenlelixImpianto imp = (zenlelixImpianto)this.component.getMainObject();
                                if (imp != null && zenlelixImpianto.gruppoSelezione.Count > 0)
                                {
                                    double xincr = p0.x;
                                    double yincr = p0.y; //mi serve per calcolare l'incremento
                                    // Items are spaced evenly along x from the first corner at the
                                    // first corner's y. A rectangle from x = 0 to x = 10 with four
                                    // items gives step 2.5 and positions 0, 2.5, 5 and 7.5.
                                    double step = (p1.x - p0.x) / zenlelixImpianto.gruppoSelezione.Count;
                                    foreach (zenlelixObjectLink link in zenlelixImpianto.gruppoSelezione)
                                    {
                                        zenlelixProduct product = (zenlelixProduct)link.getZenlelixObject(this.component);
                                        if (product != null)
                                        {
                                            if (product.getGeometryType("pianta").Equals("puntuale"))
                                            {
                                                product.setX(m.drawmode, xincr);
                                                product.setY(m.drawmode, yincr);

                                                xincr += step;

                                                product.redraw(m);
                                            }
                                            // An area-type item advances the position only when a
                                            // square was actually generated for it. Items that
                                            // already have an outline keep their place and take no
                                            // step.
                                            if (product.getGeometryType("pianta").Equals("areale"))
                                            {
                                                product.coords = product.loadCoords(m.drawmode);
                                                if (product.coords == null || product.coords.Length < 3)
                                                {
                                                    //disegna un rettangolo 
                                                    double sup = product.getSuperficie();
                                                    if (sup > 0)
                                                    {
                                                        zenlelixRappresentazioneArea.createRectangle(product, Math.Sqrt(sup), Math.Sqrt(sup));
                                                        product.coords = product.loadCoords(m.drawmode);
                                                        if (product.coords != null && product.coords.Length == 4)
                                                        {
                                                            foreach (point3D item in product.coords)
                                                                item.x += xincr;
                                                        }
                                                        xincr += step;
                                                        product.redraw(m);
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


            else if (strcmd.Equals("Genera massetti"))
            {
                IEdsCADView view = (IEdsCADView)sender;
                // The rectangle arrives as four numbers [x0, y0, x1, y1], from which the four
                // corners are built in order (x0,y0), (x1,y0), (x1,y1), (x0,y1).
                double[] rect = view.getRectangle("Selezionare un rettangolo");
                if (rect != null && rect.Length == 4)
                {
                    // Counts of screeds along X and Y, each in the range 1 to 5 with a default of
                    // 2. Generation proceeds only when both answers are non-empty, and
                    // Convert.ToInt16 turns them into integers.
                    string stress = zenlelixActionCommand.getInputNumber(this.component, this,
                                    "Massetti lungo X", "[1;5]", "2", 300);
                    string stree = zenlelixActionCommand.getInputNumber(this.component, this,
                                    "Massetti lungo Y", "[1;5]", "2", 300);
                    if (!stress.Equals("") && !stree.Equals(""))
                    {
                        List<point3D> betre = new List<point3D>();
                        betre.Add(new point3D(rect[0], rect[1]));
                        betre.Add(new point3D(rect[2], rect[1]));
                        betre.Add(new point3D(rect[2], rect[3]));
                        betre.Add(new point3D(rect[0], rect[3]));

                        zenlelixProgettoCopertura.generaMassetti(component, this, betre.ToArray(), Convert.ToInt16(stress), Convert.ToInt16(stree) );

                        zenlelixDrawMode m = view.getZenlelixDrawMode();
                        // The floor is redrawn in the view's current mode so that the generated
                        // elements appear.
                        this.redraw(m);
                    }
                }

                return true;
            }

            else if (strcmd.Equals("Genera tetto a 2 falde") || strcmd.Equals("Genera tetto a 4 falde"))
            {
                IEdsCADView view = (IEdsCADView)sender;

                double[] rect = view.getRectangle("Selezionare un rettangolo");
                if (rect != null && rect.Length == 4)
                {                                               
                    List<point3D> betre = new List<point3D>(); 
                    betre.Add(new point3D(rect[0], rect[1]));
                    betre.Add(new point3D(rect[2], rect[1]));
                    betre.Add(new point3D(rect[2], rect[3]));
                    betre.Add(new point3D(rect[0], rect[3]));
                    // Both roof types use the same corner order and the fixed arguments 2, 1 and
                    // 0; only the generator differs.
                    if (strcmd.Equals("Genera tetto a 2 falde"))
                        zenlelixProgettoCopertura.generaTetto2Falde(component, this, betre.ToArray(), 2, 1, 0);
                    else
                        zenlelixProgettoCopertura.generaTetto4Falde(component, this, betre.ToArray(), 2, 1, 0);
                    zenlelixDrawMode m = view.getZenlelixDrawMode();
                    this.redraw(m);
                }

                return true;
            }

            else if (strcmd.Equals("Aggiorna diramazioni"))
            {
                // The segment type depends on the extension: idrosan uses 479, reflux 420 and
                // thermo 549. Any other extension leaves ot_type at 0, so the command does nothing
                // and returns true.
                int ot_type=0;
                if (this.getExt().Equals("idrosan")) ot_type = 479;
                if (this.getExt().Equals("reflux")) ot_type = 420;
                if (this.getExt().Equals("thermo")) ot_type = 549;
                if (ot_type > 0)
                {
                    IEdsCADView view = (IEdsCADView)sender;
                    zenlelixDrawMode m = view.getZenlelixDrawMode();
                    zenlelixObject[] objs = (component.getObjects(ot_type, "Piano", Nome));
                    if (objs != null && objs.Length > 0)
                    {
                        foreach (zenlelixObject o in objs)
                        {
                            // Each object of that type on this floor is treated as a flow segment
                            // with an origin and a destination element.
                            zenlelixFlowSegment f = o as zenlelixFlowSegment;
                            IZenlelixElementoImpianto or = f.getOrigine();
                            IZenlelixElementoImpianto re = f.getRecapito();
                            // A segment is reshaped only when both ends exist and at least one end
                            // is in the selection group; its outline is then replaced by the two
                            // ends' connection points. Every segment is redrawn either way.
                            if (or != null && re != null && (zenlelixImpianto.InGruppoSelezione(component, or.getLink()) || zenlelixImpianto.InGruppoSelezione(component, re.getLink())))
                            {
                                //aggiorna i punti del segmento in base agli elementi di impianto
                                //i due punti estremi vengono agiornati dall punto di impianto degli elementi
                                List<point3D> l = new List<point3D>();
                                l.Add(or.getImpiantoPoint(m.drawmode));
                                l.Add(re.getImpiantoPoint(m.drawmode));
                                f.saveCoords(m.drawmode, l.ToArray());
                            }
                            f.redraw(m);
                        }
                    }
                }
                return true;
            }

            else if (strcmd.Equals("Seleziona elementi"))
            {
                // param3 holds semicolon-separated link strings. A non-empty value replaces the
                // whole selection group, and an empty or null value keeps the current one.
                if (param3 != null && param3.Length > 0)
                {
                    zenlelixImpianto.gruppoSelezione.Clear();
                    string[] vs = param3.Split(';');
                    foreach (string s in vs)
                        zenlelixImpianto.gruppoSelezione.Add(new zenlelixObjectLink(s));
                }
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);        
        }
    #endregion
        #region Relazioni di collegamento
        /// <summary>
        /// Rebuilds the connections of every object of the given type, which are cast to
        /// zenlelixDistributionFlowElement, passing true to createConnessioni.
        /// </summary>
        public void updateDiramazioni(zenlelixDrawMode mode, int ot_type)
        {
            //aggiorna punti dei rami partendo dagli elementi di impianto
            zenlelixObject[] objs = component.getObjects(ot_type);
            if (objs != null)
                foreach(zenlelixObject obj in objs)
                
                    ((zenlelixDistributionFlowElement)obj).createConnessioni(mode, true);
        }
        /// <summary>
        /// With var "Z", returns the first floor whose band from quota_pc to quota_pc + h contains
        /// the value. Otherwise, or when no band matches, returns the last floor in the list.
        /// Floors at 0 and 3, each 2.7 high: 1.5 selects the first, and 2.85 falls in the slab gap
        /// and yields the last.
        /// </summary>
        public override zenlelixObject selectObject(string var, double value)
    {
            zenlelixObject[] objs = this.component.getObjects(this.zenlelixType());
            if (objs != null && objs.Length > 0)
            {
                zenlelixPiano last = null;
                foreach (zenlelixObject o in objs)
                {
                    last = o as zenlelixPiano;
                    if (var.Equals("Z") && last.quota_pc <= value && value <= last.quota_pc + last.h)
                        return last;
                }
                // last is null only if the final element is not a floor, in which case the same
                // cast is tried again on that element.
                if (last == null)
                    last = objs[objs.Length - 1] as zenlelixPiano;
                return last;
                
            }
            else
                return null;
        }
        /// <summary>
        /// Returns the last entry of the floor list that getObjectsFS gives for "quota_pc", or null
        /// when there is none.
        /// </summary>
        public override zenlelixObject selectLastObject()
        {
            var objs = this.component.getObjectsFS(this.zenlelixType(), "", "quota_pc");
            if (objs != null && objs.Length > 0) return objs[objs.Length-1];
            return null;
        }
        /// <summary>
        /// For "rifZCopertura", returns the top (level plus height) of the floor named name. The
        /// offset between the last floor's top and the named floor's top cancels out: if the last
        /// floor's top is 9 and the named floor's top is 6, the offset is 3 and the result 6. It
        /// returns 0 if either floor is missing.
        /// </summary>
        public override double selectValueObjectByName(string criteria, string name)
        {
            if (criteria.Equals("rifZCopertura"))
            {
                zenlelixPiano p1 = (zenlelixPiano)this.selectLastObject();
                zenlelixPiano p2 = (zenlelixPiano)this.component.getObject(this.zenlelixType(), "Nome", name);
                if (p1 != null && p2 != null)
                {
                    double offset = (p1.quota_pc+p1.h) - (p2.quota_pc + p2.h);
                    return (p1.quota_pc + p1.h) - offset;
                }
                else
                    return 0;
            }
            return base.selectValueObjectByName(criteria, name);
        }

        #endregion

        #region Create/Get riferimenti logici
        /// <summary>
        /// Prefers the cached building and otherwise reads the first building without caching it.
        /// </summary>
        public zenlelixEdificio getEdificio()
        {
            if (this.edificio != null) return edificio;
            else return (zenlelixEdificio)component.getObject(408, 1);
        }

        /// <summary>
        /// Creates the opening through the component with fixed dimensions, documented by the
        /// inline notes, for this floor.
        /// </summary>
        public zenlelixHoleObject addApertura(zenlelixDrawMode mode, double X, double Y)
        {
            double L1 = 20; //larghezza
            double G = 0; //dist da spicco sup a intradosso falda
            double H = 120; //altezza
            double P = 220; //pos

            return this.component.addHoleObject(this, L1, G, H, P);
        }
        #endregion

        /// <summary>
        /// Copies the objects of one type from this floor onto dest, which must be another floor,
        /// and returns how many were added. Each copy gets a new data row, defaults and the
        /// source's values before being renamed to the destination floor.
        /// </summary>
        public override int copyElements(zenlelixObject dest, int ot_type)
        {
            int countObject = 0;
            //devo copiare solo se di destinazione é ancora un piano
            if (!dest.zenlelixType().Equals(this.zenlelixType())) return countObject;
            // Rooms also copy their children, so their contents travel with them. Walls and slab
            // fields copy only their own values.
            if (ot_type == 407) //vani
            {
                zenlelixObject[] objs = component.getObjects(407, "Piano", this.Nome);
                if (objs == null) return countObject;
                for (int i = 1; i <= objs.Length; i++)
                {
                    zenlelixVano obj = new zenlelixVano(component);
                    obj.createDataRow();
                    obj.setDefault();
                    obj.copyFrom(objs[i - 1]);
                    obj.copyChildrenFrom(objs[i - 1]);
                    obj.Piano = dest.getVarS("Nome");
                    component.addNewObject(obj);
                    countObject++;
                }
            }
            else
            {
                if (ot_type == 401) //muri
                {
                    zenlelixObject[] objs = component.getObjects(ot_type, "Piano", this.Nome);
                    if (objs == null) return countObject;
                    for (int i = 1; i <= objs.Length; i++)
                    {
                        zenlelixMuro obj = new zenlelixMuro(component);
                        obj.createDataRow();
                        obj.setDefault();
                        obj.copyFrom(objs[i - 1]);
                        obj.Piano = dest.getVarS("Nome");
                        component.addNewObject(obj);
                        countObject++;
                    }
                }
                else
                {
                    if (ot_type == 404) //Solaio
                    {
                        zenlelixObject[] objs = component.getObjects(ot_type, "Piano", this.Nome);
                        if (objs == null) return countObject;
                        for (int i = 1; i <= objs.Length; i++)
                        {
                            zenlelixCampoSolaio obj = new zenlelixCampoSolaio(component);
                            obj.createDataRow();
                            obj.setDefault();
                            obj.copyFrom(objs[i - 1]);
                            obj.Piano = dest.getVarS("Nome");
                            component.addNewObject(obj);
                            countObject++;
                        }                  
                    }
                    else
                    {
                        // Type 3234 is skipped with 0 copies, per the inline note about its
                        // different position field.
                        if (ot_type == 3234) return countObject; //mi da eccezione perchè il tipo di pos per questo oggetto é diverso
                        // Other types are first matched by a "Piano" field. If that query throws
                        // or finds nothing, the search is repeated on "TipoPos" = "Piano" with
                        // "NomePos", and the copies are tagged the same way.
                        zenlelixObject[] objs = null;
                        try { objs = component.getObjects(ot_type, "Piano", this.Nome); } catch { } //cerca solo in assoluto
                        if (objs != null)
                        {
                            for (int i = 1; i <= objs.Length; i++)
                            {
                                zenlelixObject obj = component.getObject(ot_type, 0);
                                obj.createDataRow();
                                obj.setDefault();
                                obj.copyFrom(objs[i - 1]);
                                obj.setVar("Piano", dest.getVarS("Nome"));
                                component.addNewObject(obj);
                                countObject++;
                            }
                            return countObject;
                        }
                        else
                        //cerca in generale
                        try { objs = component.getObjects(ot_type, "TipoPos", "Piano", "NomePos", this.Nome, false); } catch { return countObject; }
                        if (objs == null) return countObject;
                        for (int i = 1; i <= objs.Length; i++)
                        {
                            zenlelixObject obj = component.getObject(ot_type, 0);
                            obj.createDataRow();
                            obj.setDefault();
                            obj.copyFrom(objs[i - 1]);
                            obj.setVar("TipoPos", "Piano");
                            obj.setVar("NomePos", dest.getVarS("Nome"));
                            component.addNewObject(obj);
                            countObject++;
                        }
                    }
                }
            }

            return countObject;
        }
        /// <summary>
        /// Gives the destination floor this floor's plan outline. Because loadCoords falls back to
        /// the building, a floor with no outline of its own passes the building's outline on.
        /// </summary>
        public override bool copyContainer(zenlelixObject dest)
        {
            //di default duplica le coordinate del parente
            zenlelixPiano c = (zenlelixPiano)dest;
            c.saveCoords(0, this.loadCoords(0));
            return true;
        }

        public point3D getFreePosition(double B, double H)
        {
            point3D p = new point3D();
            return p;
        }

        #region Informazioni HTML
        /// <summary>
        /// A format containing "hd" writes the header row; any other format writes one data row
        /// with the name, level and height, with the name also stored as the row's Nome attribute.
        /// </summary>
        public override void exportHTMLDataList(StreamWriter sw, string format)
        {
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
        /// <summary>
        /// Writes three label/value rows for the edit view: name, level and height.
        /// </summary>
        public override void exportHTMLDataEdit(StreamWriter sw, string format)
        {
                sw.WriteLine("<tr><td>Nome</td><td>"+ this.Nome+"</td>");
                sw.WriteLine("<tr><td>quota_pc [cm]</td><td>"+ quota_pc.ToString()+"</td>");
                sw.WriteLine("<tr><td>h [cm]</td><td>" + h.ToString() + "</td>");
        }
        #endregion

        /// <summary>
        /// Emits a "Piano" element (from objectName) with Nome, h and quota_pc children. The
        /// numbers use the current culture's format.
        /// </summary>
        public override void exportModel(XmlWriter writer, string format)
        {
            writer.WriteStartElement(this.objectName());

            writer.WriteElementString("Nome", this.Nome);
            writer.WriteElementString("h", this.h.ToString());
            writer.WriteElementString("quota_pc", this.quota_pc.ToString());

            writer.WriteEndElement();
        }

        public void convertiInMuri(IEdsCADView view)
        {
        }

        #region Proprietà
        /// <summary>
        /// The building is referenced by name. The getter checks the stored value against the
        /// shared building list through getCheckString.
        /// </summary>
        [DescriptionAttribute("Edificio")]
        [CategoryAttribute(catGenerale)]
        [TypeConverterAttribute(typeof(objStringConverter))]
        public string Edificio
        {
            get
            {
                return getCheckString("Edificio", _ListofEdifici);
            }
            set
            {
                this.setVar("Edificio", value);
            }
        }

        /// <summary>
        /// Shows the shared building list as a fixed drop-down: only those values are accepted, and
        /// other properties get no list.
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
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Edificio"))
                    return new TypeConverter.StandardValuesCollection(_ListofEdifici);
                else
                    return null;
            }
        }

        /// <summary>
        /// Edited through edsFindObjectEditor, which per find above offers thermal insulation
        /// records by name.
        /// </summary>
        [EditorAttribute(typeof (edsFindObjectEditor), typeof (UITypeEditor))]
        [DisplayName("Isolante termico")]
        [Description("Isolante termico")]
        [Category(catGenerale)]
        public string IsolanteTermico
        {
            get
            {
                return (getVarS("IsolanteTermico"));
            }
            set
            {
                this.setVar("IsolanteTermico", value);
            }
        }

        /// <summary>
        /// Level in metres, with feet as the alternative unit. The setter stores only values inside
        /// the declared range of -1000 to 2500 and otherwise shows the range and keeps the old
        /// value.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Quota dal p.c.")]
        [Description("Quota dal piano campagna")]
        [CategoryAttribute(catPosizione)]
        [RangeAttribute("[-1000;2500]")]
        public double quota_pc
        {
            get
            {
                return (getVarD("quota_pc"));
            }
            set
            {
                if (this.checkRange("quota_pc", value))
                    this.setVar("quota_pc", value); else showRange("quota_pc");
            }
        }

        /// <summary>
        /// Net height in metres, accepted only from 0 to 5. Out-of-range values are rejected with
        /// showRange, so add() and setDefault must pass values in this range.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Altezza interpiano")]
        [Description("Altezza interna netta del piano")]
        [CategoryAttribute(catGeometria)]
        [RangeAttribute("[0;5]")]
        public double h
        {
            get
            {
                return (getVarD("h"));
            }
            set
            {
                if (this.checkRange("h", value))
                    this.setVar("h", value);
                else showRange("h");
            }
        }
        /// <summary>
        /// Slab thickness in metres, accepted from 0 to 1. Together with h, it gives the step that
        /// setDefault adds between floors and the elevation strip height.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Spessore solaio")]
        [Description("Spessore totale del solaio (struttura+finitura)")]
        [CategoryAttribute(catGeometria)]
        [RangeAttribute("[0;1]")]
        public double hSolaio
        {
            get
            {
                return (getVarD("hSolaio"));
            }
            set
            {
                if (this.checkRange("hSolaio", value))
                    this.setVar("hSolaio", value); else showRange("hSolaio");
            }
        }

        /// <summary>
        /// Read-only count of rooms whose "Piano" equals this floor's name. Each read also stores
        /// the count in the "NumVani" variable.
        /// </summary>
        [DisplayName("Numero di vani")]
        [Description("Numero di vani")]
        [CategoryAttribute(catStatistiche)]
        public int NumVani
        {
            get
            {
                int result = component.getDataCount(407, "Piano", Nome);
                this.setVar("NumVani", result);
                return result;
            }
        }
        /// <summary>
        /// Takes element 1 of the statistics array for the rooms' "SupVano" filtered by this
        /// floor's name, and stores it in "SupVani" on every read.
        /// </summary>
        [SdM(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Superficie totale vani")]
        [Description("Superficie vani")]
        [CategoryAttribute(catStatistiche)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double SupVani
        {
            get
            {
                double result = component.getStatisticData2(407, "SupVano", "Piano", Nome)[1];
                this.setVar("SupVani", result);
                return result;
            }
        }

        /// <summary>
        /// Display flags stored as booleans. getHideProperties decides per extension whether they
        /// can be edited, and setDefault presets them for meteor, firestop and idrosan.
        /// </summary>
        [DisplayName("Copertura")]
        [Description("Indica se il piano visualizza elementi di copertura")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool bCopertura
        {
            get
            {
                return (getVarB("bCopertura"));
            }
            set
            {
                this.setVar("bCopertura", value);
            }
        }
        
        [DisplayName("Esterno")]
        [Description("Indica se il piano visualizza elementi esterni")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool bEsterno
        {
            get
            {
                return (getVarB("bEsterno"));
            }
            set
            {
                this.setVar("bEsterno", value);
            }
        }

        [DisplayName("Interno")]
        [Description("Indica se il piano visualizza elementi interni")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool bInterno
        {
            get
            {
                return (getVarB("bInterno"));
            }
            set
            {
                this.setVar("bInterno", value);
            }
        }
        /// <summary>
        /// The calculation values Xg, Yg, Xr, Yr, Ws, Fs and Ts are read-only here and simply
        /// return what is stored in the record. drawEdiMur uses the four coordinates as marker
        /// positions.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("X baricentro masse")]
        [Description("coordinata X del baricentro delle masse")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Xg
        {
            get
            {
                return getVarD("Xg");
            }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Y baricentro masse")]
        [Description("coordinata Y del baricentro delle masse")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Yg
        {
            get
            {
                return getVarD("Yg");
            }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("X baricentro rigidezze")]
        [Description("coordinata X del baricentro delle rigidezze")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Xr
        {
            get
            {
                return getVarD("Xr");
            }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Y baricentro rigidezze")]
        [Description("coordinata Y del baricentro delle rigidezze")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Yr
        {
            get
            {
                return getVarD("Yr");
            }
        }
        [SdMAttribute(uSdM.kg, uSdM.kg)]
        [DisplayName("Massa sismica")]
        [Description("Massa sismica di piano")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ws
        {
            get
            {
                return getVarD("Ws");
            }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Forza sismica")]
        [Description("Forza sismica di piano")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Fs
        {
            get
            {
                return getVarD("Fs");
            }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Tagliante sismico")]
        [Description("Tagliante sismica di piano")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ts
        {
            get
            {
                return getVarD("Ts");
            }
        }
        #endregion

        #region IZenlelixPolyline Members

        /// <summary>
        /// Delegates to the shared area representation to make the given vertex the first point of
        /// this floor's outline.
        /// </summary>
        public void setFirstPointVertex(zenlelixDrawMode mode, int index)
        {
            zenlelixRappresentazioneArea.setFirstPointVertex(this, mode, index);
        }

        #endregion
    }
}
