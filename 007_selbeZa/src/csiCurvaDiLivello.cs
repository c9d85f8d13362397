using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Drawing.Design;
using Newtonsoft.Json.Linq;

namespace selbeZa
{
    public class csiCurvaDiLivello : csiElement, ICsiPolyline
    {
        /// <summary>
        /// Static, so every contour line shares one cached territorio. initStatic clears it, and
        /// init or getRif(x, y) fill it again.
        /// </summary>
        public static csiTerritorio territorio = null;
        public static csiRifInfo rif = null;
        public static csiObject.csiNewObjectRequest req = null;

        /// <summary>
        /// This overload does not call init, so territorio is not fetched here.
        /// </summary>
        public csiCurvaDiLivello(csiComponent component) : base(component, 0) { }
        public csiCurvaDiLivello(csiComponent component,int index) : base(component,index) { init(); }
        public csiCurvaDiLivello(csiComponent component, int index,bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        #region csiObject override methods.----------------------------------------------

        /// <summary>
        /// Inizializza le proprietà statiche.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            // Copies the properties available on the component's reference object of this type.
            // The name is set afterwards so the copy cannot overwrite it.
            this.copyFrom(component.getObject(csiType())); // copia le proprietà disponibili dall'oggetto di riferimento del component
            setVar("Nome", component.getNextName(csiType(), ""));
        }

        /// <summary>
        /// Inizializza le proprietà statiche e l'eventuale rappresentazione grafica.
        /// </summary>
        public override void init()
        {
            base.init();

            // Fetched only while the static cache is empty, as object 113 at index 1. 113 is also
            // the type csiParent returns.
            if (territorio == null)
                territorio = (csiTerritorio)component.getObject(113, 1);
        }

        /// <summary>
        /// Inizializza le proprietà statiche
        /// </summary>
        public override void initStatic()
        {
            territorio = null;
            rif = null;
        }

        /// <summary>
        /// Nome descrittivo dell'oggetto (punti, rettangoli, pannelli)
        /// </summary>
        /// <returns></returns>
        public override string objectName()
        {
            return "CurvaDiLivello";
        }

        public override string objectListName()
        {
            return "CurveDiLivello";
        }

        public override int csiType()
        {
            return 611;
        }

        public override int csiParent()
        {
            return 113;
        }
        public override string[] csiParentRelation()
        {
            return new string[]{"$ID", "1"};
        }

        /// <summary>
        /// Restituisce la classe di default per la tipologia
        /// </summary>
        /// <param name="tipo">Tipologia</param>
        /// <returns>Classe (C#)</returns>
        public override object getDefaultClass(string tipo)
        {
            if (tipo.Equals("CurvaDiLivello"))
                return  "Curve";
            return base.getDefaultClass(tipo);
        }

        public override int getIcon(int mode)
        {
            return 1282;
        }

        /// <summary>
        /// Testo visualizzato come tooltip quando si fa scorrere il mouse sull'oggetto.
        /// </summary>
        /// <param name="drawmode">Contesto grafico.</param>
        /// <returns></returns>
        public override string getTooltip(csiDrawMode drawmode)
        {
            // Shows the elevation of vertex 0 with at most two decimals: 123.456 gives "Z=123.46"
            // and 120 gives "Z=120".
            return "Z=" + getZ(0).ToString("0.##");
        }

        /// <summary>
        /// Imposta se l'oggetto è di tipo planimetrico/altimetrico/volumetrico
        /// </summary>
        /// <param name="viewtype">Tipo di vista grafica (pianta, spaccati e prospetti)</param>
        /// <returns></returns>
        public override string getGeometryType(string viewtype)
        {
            // Only the plan view treats the curve as linear geometry. Every other view gets an
            // empty type.
            if (viewtype.Equals("pianta"))
                return "lineare";
            return "";
        }

        public override string[] getNewObjectList(int drawmode)
        {
            // setLocation looks for "polilinee" in req.query to reuse one elevation across a
            // batch.
            if (drawmode == 0)
                return new string[] { "Crea da polilinee" };

            return null;
        }

        /// <summary>
        /// Lista delle proprietà da nascondere (vale solo per questo oggetto, non vale per le figlie).
        /// </summary>
        /// <returns></returns>
        public override string[] getHideProperties()
        {
            List<string> addHide = new List<string>(base.getHideProperties());

            addHide.AddRange(new string[] { "rotZ", "Tipologia", "Costo", "TipoElemento", "Disabilitato", "Tags", "X", "Y" });

            return addHide.ToArray();
        }

        /// <summary>
        /// Restituisce il riferimento locale (nel caso di opera edile viene richiamato il metodo del genitore).
        /// </summary>
        /// <returns></returns>
        public override csiRifInfo getRif()
        {
            // Requires territorio to be set already. Unlike getRif(x, y), this overload does not
            // fetch it.
            return territorio.getChildRif();
        }

        /// <summary>
        /// Per terreno naturale il riferimento locale viene calcolato dalla posizione assoluta
        /// </summary>
        /// <param name="x">Coordinata x nel rif globale</param>
        /// <param name="y">Coordinata y nel rif globale</param>
        /// <returns></returns>
        public override csiRifInfo getRif(double x, double y)
        {
            // Lazy fallback for when init has not run or initStatic has cleared the cache.
            if (territorio == null)
                territorio = (csiTerritorio)component.getTerritorio();

            return territorio.getChildRif(x, y);
        }

        /// <summary>
        /// Azione da eseguire dopo l'inserimento di un oggetto in archivio proprietà
        /// </summary>
        /// <param name="mode">Modo (es. se caricamento archivio è "loading") </param>
        public override void onAfterInsert(string mode)
        {
            // Skipped while an archive is loading. Otherwise the territorio points are rebuilt
            // after each insert, as they are after each removal.
            if (!mode.Equals("loading"))
            {
                if (territorio != null)
                    territorio.createPoints();
            }
        }

        public override void onAfterRemove()
        {
            if (territorio != null)
                territorio.createPoints();
        }
        
        /// <summary>
        /// Processa le operazioni legate al comando 621 (inserimento di un nuovo oggetto con il mouse).
        /// </summary>
        /// <param name="req">Request</param>
        /// <returns>Restituisce true se il comando è valido.</returns>
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            return csiRappresentazioneMultiLinea.newGraphObject(this, req);
        }

        /// <summary>
        /// Imposta le coordinate locali X,Y,Z
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        /// <param name="req"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            // Reset first, so the curve ends at elevation 0 if no value is found below.
            this.Z = 0;
            // When creating from polylines, calls from index 1 onward reuse the "quota" stored by
            // the first call, so the user is asked only once per batch. If "quota" is absent, the
            // first passed Z is used.
            if (req != null && req.query.Contains("polilinee") && index >= 1)
            {
                // richiede immissione parametro quota
                string strq = "0";
                if (req.vars.TryGetValue("quota", out strq))
                    this.Z = ExtConvert.ToDouble(strq);
                else
                if (Z != null && Z.Length > 0)
                    this.Z = Z[0];
            }
            else
            {
                // Quota: in metri
                string quota = csiActionCommand.getInputNumber(component, this, "Quota[m.s.l.m.]", "", ExtConvert.ToString(this.getZ(0)), 100);
                // An empty answer leaves Z at the 0 set above.
                if (!quota.Equals(""))
                    this.Z = ExtConvert.ToDouble(quota);

                if (req != null)
                {
                    // Replaces any earlier vars so the later polylines of the batch read this
                    // answer.
                    req.vars.Clear();
                    req.vars.Add("quota", quota);
                }
            }

            // A single Z is passed, so every vertex gets the curve's one elevation.
            return csiRappresentazioneMultiLinea.setLocation(this, mode, X, Y, new double[] { this.Z }, false);
        }

        /// <summary>
        /// Imposta la posizione del primo vertice sul punto del mouse (ctrl+drag)
        /// </summary>
        public void setFirstPointVertex(csiDrawMode mode, int index)
        {
            csiRappresentazioneMultiLinea.setFirstPointVertex(this, mode, index);
        }

        /// <summary>
        /// Move vertex dell'oggetto alle coordinate x,y
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="index">Indice del vertex nel sistema locale del modo.</param>
        /// <param name="dx">Spostamento in x in m del punto.</param>
        /// <param name="dy">Spostamento in y in m del punto.</param>
        public void moveVertex(csiDrawMode mode, int index, double dx, double dy)
        {
            csiRappresentazioneMultiLinea.moveVertex(this, mode, index, dx, dy);
        }

        /// <summary>
        /// Rimuove il vertex alle coordinate. 
        /// </summary>
        /// <param name="index">Indice del vertex nel sistema locale del modo.</param>
        public void removeVertex(int index)
        {
            csiRappresentazioneMultiLinea.removeVertex(this, index);
        }

        /// <summary>
        /// Restituisce le coordinate x,y del verte indice index (usata per muovere poly in posizione precisa col box di testo)
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public point3D getVertex(int index)
        {
            return csiRappresentazioneMultiLinea.getVertex(this, index);
        }

        /// <summary>
        /// Inserisce un vertice alla posizione x,y, nello spazio curvilineo
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="index"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void insertVertex(csiDrawMode mode, int index, double x, double y)
        {
            // These polyline edits throw for contour lines. getCommands also drops the split and
            // insert-vertex commands.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Inserisce un vertice alla posizione relativa dx,dy, nello spazio curvilineo
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="index"></param>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        public void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Inverte la direzione del vertex inserendo un counter nel nome
        /// </summary>
        public void invertVertex()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Restituisce l'indice del vertice più vicino a x,y
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="coords"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="bLocal"></param>
        /// <returns></returns>
        public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Controlla se l'operazione è possibile (es. no poli chiusi).
        /// </summary>
        /// <param name="op">Operazione da eseguire</param>
        /// <returns>Stringa errore da mostrare</returns>
        public string checkOperation(csiDrawMode mode, csiPolylineOperation op)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Calcola la lunghezza della polilinea
        /// </summary>
        /// <param name="b3D"></param>
        /// <returns></returns>
        public double getLunghezza(bool b3D)
        {
            throw new NotSupportedException();
        }
        #endregion

        #region Operazioni

        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

        public override string getFilterImportData(int mode)
        {
            return "Curve di livello|*.csv;*.dat;*.txt";
        }

        /// <summary>
        /// Aggiunge curve da file di testo csv:
        /// X,Y,X,Y[...];Z
        /// [...]
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public override bool loadExternalData(string filename)
        {
            // territorio->globale
            double x0 = territorio.getX(0);
            // The territorio origin converts between global and territorio-local coordinates. It
            // is in stored units, which are file metres times 100.
            double y0 = territorio.getY(0);

            int iCdl = 0;
            System.IO.StreamReader streamReader = (new System.IO.StreamReader(filename));
            // The first line is always discarded as a header, whatever it contains. Data starts on
            // the second line.
            string str = streamReader.ReadLine();
            //scarto l'intestazione
            str = streamReader.ReadLine();

            // Runs to end of file. Blank, whitespace-only and '#' lines are skipped. A data line
            // is "x1,y1,x2,y2[,...];Z" with coordinates in metres.
            while (!Object.Equals(str, null))
            {
                iCdl++;
                // salta eventuali righe vuote
                if (str.Equals("") || str.Trim().Equals("") || str[0] == '#')
                {
                    str = streamReader.ReadLine();
                    continue;
                }

                // dividi i campi
                string[] fields = str.Split(';');
                // Lines without a ';' part are ignored.
                if (fields.Length >= 2)
                {
                    csiCurvaDiLivello cdl_new = (csiCurvaDiLivello)component.getObject(611, 0);
                    cdl_new.createDataRow();
                    cdl_new.setDefault();

                    // Needs at least two x,y pairs and an even count. Any other line stops the
                    // import, and the curves already added stay.
                    string[] pCdl = fields[0].Split(',');
                    // Need to have even number at least 2 points
                    if (pCdl.Length < 4 || (pCdl.Length % 2) != 0)
                        break;

                    // One point per pair. "12.5,3,14,4;250" gives (1250,300,250) and
                    // (1400,400,250) before the origin is subtracted. Z is not scaled.
                    point3D[] localpts = new point3D[pCdl.Length / 2];

                    int index = 0;
                    // i walks the odd positions, so pCdl[i-1] is x and pCdl[i] is y of pair number
                    // index.
                    for (int i = 1; i <= pCdl.Length; i += 2, index++)
                    {
                        localpts[index] = new point3D((ExtConvert.ToDouble(pCdl[i - 1]) * 100), (ExtConvert.ToDouble(pCdl[i]) * 100), ExtConvert.ToDouble(fields[1]));

                        // territorio->globale
                        if (territorio != null)
                        {
                            // Global to local: subtract the territorio origin.
                            localpts[index].x -= x0;
                            localpts[index].y -= y0;
                        }
                    }

                    // Slot 0 holds the vertices, and saveExternalData reads the same slot.
                    cdl_new.saveCoords(0, localpts);

                    component.addNewObject(cdl_new);
                }

                str = streamReader.ReadLine();
            }
            streamReader.Close();

            return true;
        }

        public override bool canSaveExternalData(int mode)
        {
            return true;
        }

        public override string getFilterExportData(int mode)
        {
            return "Curve di livello|*.csv;*.dat;*.txt";
        }

        public override bool saveExternalData(string filename, string filter)
        {
            // territorio->globale
            double x0 = territorio.getX(0);
            // Same origin as in loadExternalData. It is divided by 100 below and added back in
            // metres.
            double y0 = territorio.getY(0);

            string sep = ";";

            System.IO.StreamWriter stream = new System.IO.StreamWriter(filename);

            // loadExternalData discards the first line regardless, and it would also skip a '#'
            // line.
            stream.WriteLine("#Coords(x,y)[m],Z");

            csiObject[] curve = component.getObjects(611);
            if (!Object.Equals(curve, null))
                for (int iCdl = 1; iCdl <= curve.Length; iCdl++)
                {
                    csiCurvaDiLivello cdl = (csiCurvaDiLivello)curve[iCdl - 1];
                    point3D[] tpts = cdl.loadCoords(0);

                    // Curves without vertices produce no line at all.
                    if (tpts != null && tpts.Length > 0)
                    {
                        for (int i = 1; i <= tpts.Length; i++)
                        {
                            // conversione in pc coordinate in m
                            point3D pt = new point3D(tpts[i - 1].x, tpts[i - 1].y, tpts[i - 1].z);
                            // Inverse of the import: local units are divided by 100 and origin/100
                            // is added. Local (5000, -200) with origin (100000, 50000) gives
                            // (1050, 498).
                            pt.x /= 100.0;
                            pt.y /= 100.0;

                            // globale->territorio
                            if (x0 != 0 || y0 != 0)
                            {
                                // Skipped for a zero origin, where adding would change nothing.
                                pt.x += (x0 / 100.0);
                                pt.y += (y0 / 100.0);
                            }

                            stream.Write(ExtConvert.ToString(pt.x) + "," + ExtConvert.ToString(pt.y));
                            // Commas go only between values, with none after the last pair.
                            if (i < tpts.Length)
                                stream.Write(",");
                        }

                        // The value after ';' is the curve's getZ(0), not the per-vertex z.
                        stream.WriteLine(sep + ExtConvert.ToString(cdl.getZ(0)));
                    }
                }

            stream.Close();

            return true;
        }

        /// <summary>
        /// Permette di modificare il comando prima della sua esecuzione.
        /// </summary>
        /// <param name="ac">Comando</param>
        /// <returns></returns>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For command 1 in mode 0, the columns are set to Nome and Z only.
            if (ac.cmd == 1 && ac.mode == 0)
                ac.columns = "Nome;Z";

            return ac;
        }

        /// <summary>
        /// Comandi specifici dell'oggetto.
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            // Inherited commands removed here; insertVertex and insertVertexRelative throw in this
            // class.
            commands.Remove("Dividi");
            commands.Remove("Inserisci vertice con click");
            commands.Remove("Inserisci vertice da progressiva");
            return commands;
        }

        /// <summary>
        /// Esegue eventuali comandi specifici.
        /// </summary>
        /// <param name="sender">Origine comando</param>
        /// <param name="action">Chiave del comando</param>
        /// <param name="param1">Parametro 1</param>
        /// <param name="param2">Parametro 2</param>
        /// <param name="param3">Parametro 3</param>
        /// <returns>Ritorna true se il comando è stato eseguito.</returns>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {   
            string key = component.getCommandKey(getCommands(), action);

            // Action 99 on param3 "Z" is handled here by rebuilding the territorio points and is
            // not passed to the base class.
            if (action == 99 && param3.Equals("Z"))
            {
                territorio.createPoints();
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override csiShape2D getShape2D(csiDrawMode drawmode, csiRifInfo rif)
        {
            return csiRappresentazioneMultiLinea.getShape2D(this, drawmode, rif);
        }

        public override void draw(csiDrawMode mode)
        {
            csiRappresentazioneMultiLinea.draw(this, mode, false);
        }
        #endregion
    }
}
