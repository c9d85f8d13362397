using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.IO;

namespace selbeZa
{
    /// <summary>
    /// Bacino Idrografico
    /// </summary>
    public class csiBacinoIdrografico : csiElement
    {
        /// <summary>
        /// Possibili recapiti. Calcolati dinamicamente. Forzabili
        /// </summary>
        public static string[] _ListofRecapiti = null;
        public static bool bUpdateAut = true;
        /// <summary>
        /// Funzione chiamata durante init per la lista dei recapiti.
        /// Invoke(BacinoIdrografico.Nome)
        /// </summary>
        public static getListS getRecapiti;
        private const string catMaxQRete = "P) Stima massime portate rete";
        private const string catSimul = "S) Simulazione";

        private csiTerritorio territorio;

        /// <summary>
        /// Costruttore di default
        /// </summary>
        /// <param name="component"></param>
        public csiBacinoIdrografico(csiComponent component) : base(component, 0)
        { }

        /// <summary>
        /// Costruttore del csiObject
        /// </summary>
        /// <param name="component">componente csiCad</param>
        /// <param name="index"></param>
        public csiBacinoIdrografico(csiComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// Costruttore del csiObject
        /// </summary>
        /// <param name="component"></param>
        /// <param name="index"></param>
        /// <param name="bInit"></param>
        public csiBacinoIdrografico(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        /// <summary>
        /// Reimposta l'oggetto corrente a quello di default
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            // The type's stored default object supplies Phi and Wp; a later step assigns a fresh
            // name with prefix "B".
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "B");
        }

        /// <summary>
        /// inizializzazione
        /// </summary>
        public override void init()
        {
            base.init();
            territorio = (csiTerritorio)component.getObject(113, 1);
            // The list is replaced only when the delegate is set; otherwise it stays as it was,
            // possibly null. It is static, so the last basin initialised sets it for all basins.
            if (getRecapiti != null)
                _ListofRecapiti = getRecapiti(Nome);


        }

        #region csiObject overriding
        /// <summary>
        /// Restituisce il tipo di oggetto
        /// </summary>
        /// <returns>stringa tipo di oggetto</returns>
        public override string objectName()
        {
            return "BacinoIdrografico";
        }
        /// <summary>
        /// Restituisce il nome al plurale del tipo di oggetto
        /// </summary>
        /// <returns>stringa tipo di oggetto</returns>
        public override string objectListName()
        {
            return "BacinoIdrografico";
        }
        /// <summary>
        /// Il tipo del csiObject
        /// </summary>
        /// <returns></returns>
        public override int csiType()
        {
            return 605;
        }
        /// <summary>
        /// Il tipo del parent di questo oggetto
        /// </summary>
        /// <returns></returns>
        public override int csiParent()
        {
            return 113;
        }
        /// <summary>
        /// Il nome del campo
        /// </summary>
        /// <returns></returns>
        public override string[] csiParentRelation()
        {
            return new string[] { "$ID", "1" };
        }
        /// <summary>
        /// Il numero dell'icona nella library
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override int getIcon(int mode)
        {
            return 0x4b7;
        }
        /// <summary>
        /// riferimento locale dell'oggetto
        /// </summary>
        /// <returns></returns>
        public override csiRifInfo getRif()
        {
            return territorio.getChildRif();
        }

        /// <summary>
        /// Riferimento locale dell'oggetto in base ad un punto iniziale
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public override csiRifInfo getRif(double x, double y)
        {
            return territorio.getChildRif(x, y);
        }
        /// <summary>
        /// Restituisce il tipo di geometria da utilizzare per disegnarl
        /// puntuale, areale (default), lineare
        /// </summary>
        /// <param name="viewtype"></param>
        /// <returns></returns>
        public override string getGeometryType(string viewtype)
        {
            if(viewtype.Equals("pianta"))
                return "areale";
            return "";
        }

        /// <summary>
        /// Serve per implementare un pré controllo prima di chiedere il geoprocessing
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        #endregion
        /// <summary>
        /// Aggiunge un oggetto da codice compilato
        /// </summary>
        /// <param name="component"></param>
        /// <param name="Name"></param>
        /// <param name="coords"></param>
        /// <returns></returns>
        public static csiBacinoIdrografico add(csiComponent component, string Name, point3D[] coords)
        {
            csiBacinoIdrografico area = new csiBacinoIdrografico(component);
            area.createDataRow();
            area.setDefault();
            // The requested name is used only if no object of this type already has it. Otherwise
            // the name generated by setDefault is kept.
            if (component.getObject(area.csiType(), "Nome", Name) == null)
                area.Nome = Name;
            area.saveCoords(0, coords);
            component.addNewObject( area);
            return area;
        }

        /// <summary>
        /// Per automazioni. Inserisce le coordinate (punti CAD) e gestisce le quote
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
            csiRifInfo rif = getRif();
            // Points are stored relative to the local reference. For example, X=1500 with
            // rif.x=1000 is saved as 500. Without Z data every point gets z=0. The base
            // implementation is not called.
            coords = new point3D[X.Length];
            if (Z != null)
            {
                for (int i = 1; i <= X.Length; i++)
                    coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, Z[i - 1] - rif.z);
                saveCoords(mode.drawmode, coords);
            }
            else
            {
                for (int i = 1; i <= X.Length; i++)
                    coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, 0.0);
                saveCoords(mode.drawmode, coords);
            }
            return true;
        }
        /// <summary>
        /// Viene chiesto se bisogna creare un nuovo oggetto grafico
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            base.newGraphObject(req);
            csiActionCommand ac = new csiActionCommand
            {
                cmd = 24,
                target = req.view,
                csiObj = component.getObject(csiType(), 0)
            };
            ac.csiObj.createDataRow();
            ac.csiObj.setDefault();
            // The new default object is named after its own ID.
            ac.csiObj.setVar("Nome", ac.csiObj.getVarI("ID"));
            ac.ot_type = this.csiType();
            ac.component = component;
            // A non-null result means the switched command takes over creation, so no graph object
            // is created here.
            if (component.switchCommand(req.view,ac) != null)
                return false;
            return true;
        }


        /// <summary>
        /// Restituisce lo shape.
        /// </summary>
        /// <param name="mode"></param>
		/// <param name="rif"></param>
        /// <returns></returns>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape2D gr = new csiShape2D(this);
            gr.setTooltip(getTooltip(mode));
            gr.setLink(csiType(), ID);
            gr.color = csiColor.black;
            // disegno il poligono
            point3D[] xylist = new point3D[coords.Length];
            for (int i = 1; i <= xylist.Length; i++)
                xylist[i - 1] = new point3D(coords[i - 1].x, coords[i - 1].y, coords[i - 1].z);
            foreach (point3D pt in xylist.Reverse())
            {

                // Iterating in reverse makes xylist[0] the last point shifted, so every other
                // point is made relative to its original value. Going forward would zero it first
                // and leave the rest unshifted. For example, with points (10,5) and (14,9) the
                // result is (0,0) and (4,4).
                pt.x = pt.x - xylist[0].x;
                pt.y = pt.y - xylist[0].y;
            }
            gr.setPolyline("//", csiColor.black, xylist, true, 0.0, "");
            if (rif != null)
                gr.translate(rif.x + X, rif.y + Y);
            point3D pt1 = csiRappresentazioneArea.getBaricentro(xylist);
            return gr;
        }

        /// <summary>
        /// Equivale all'oggetto grafico
        /// </summary>
        /// <param name="drawmode"></param>
        /// <returns></returns>
        public override string getTooltip(csiDrawMode drawmode)
        {
            // The surface is divided by 10000 and shown with no decimals. For example, 30000
            // displays as 3.
            double gsup = this.getSuperficie() / 10000;
            string s = this.Nome + " (S=" + gsup.ToString("0") + " mq";
            s = s + " Phi=" + Phi.ToString("0.##") + " Wp=" + Wp.ToString("0.##") + ")";
            if (!Recapito.Equals(""))
                s = s + "\r\n->" + Recapito;
            return s;
        }
        /// <summary>
        /// introdotto dalla versione 4.0
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }
        /// <summary>
        /// Filtro caricamento file
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override string getFilterImportData(int mode)
        {
            return "File di testo|*.csv;*.dat;*.txt";
        }
        /// <summary>
        /// Carica nuovi oggetti da file csv
        /// id;coordinate;recapito;phi;Wp
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public override bool loadExternalData(string filename)
        {
            double x0 = this.territorio.getX(0), y0 = this.territorio.getY(0);
            int i = 0;
            StreamReader objReader = new StreamReader(filename);
            // The first line holds field names and is always discarded.
            string sLine = objReader.ReadLine();
            // salta la prima linea con i nomi dei campi
            sLine = objReader.ReadLine();
            while (sLine != null)
            {
                i = i + 1;
                // salta eventualemnte le linee vuote o che iniziano con un #
                if (sLine.Equals("") || sLine.Trim().Equals("") || (sLine[0] == '#'))
                {
                    sLine = objReader.ReadLine();
                    continue;
                }
                string[] items = sLine.Split(';');
                // recupero l'id
                if (items.Length >= 5)
                {
                    // Each valid row creates a new type 530 object from the stored default, not a
                    // copy of this basin. Rows with fewer than five fields are skipped without
                    // notice.
                    csiAreaColante bac = (csiAreaColante)component.getObject(530, 0);
                    bac.createDataRow();
                    bac.setDefault();
                    bac.Nome = items[0];
                    // converte le coordinate in un array di punti. Verifica che il numero
                    // di coordinate sia maggiore di tre punti e multiplo di due.
                    string[] icoords = items[1].Split(',');
                    // A bad coordinate list stops the whole import, not just this row. Objects
                    // added from earlier rows stay. At least two x,y pairs and an even count are
                    // needed, so "1,2,3" ends the loop.
                    if (icoords.Length < 4 || ((icoords.Length % 2) != 0))
                        break;
                    point3D[] xylist = new point3D[icoords.Length / 2];
                    int index = 0;
                    for (int j = 1; j <= icoords.Length; j = j + 2)
                    {
                        xylist[index] = new point3D(Convert.ToDouble(icoords[j - 1]) * 100, Convert.ToDouble(icoords[j]) * 100);
                        // riporta le coordinate al riferimento del territorio
                        if (territorio != null)
                        {
                            xylist[index].x = xylist[index].x - x0;
                            xylist[index].y = xylist[index].y - y0;
                        }
                        index = index + 1;
                    }
                    bac.saveCoords(0, xylist);
                    // "?" means the outlet is chosen as the nearest one, using the new object's
                    // saved coordinates. It therefore has to run after saveCoords.
                    if (!items[2].Equals("?"))
                        bac.Recapito = items[2];
                    else
                        bac.Recapito = bac.getRecapito();
                    bac.Phi = Convert.ToDouble(items[3]);
                    bac.Wp = Convert.ToDouble(items[4]);
                    component.addNewObject(bac);
                }
                sLine = objReader.ReadLine();
            }
            objReader.Close();
            return true;
        }

        #region copy/params/commands
        /// <summary>
        /// Copia i dati da un altro oggetto
        /// </summary>
        /// <param name="csiObj"></param>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiBacinoIdrografico obj = (csiBacinoIdrografico)csiObj;
            Phi = obj.Phi;
            Wp = obj.Wp;

        }
        /// <summary>
        /// Restituisce la lista di comandi abilitati nel browser di CAD 4
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dict = base.getCommands();
            if (dict == null)
                dict = new Dictionary<string, csiActionCommand>();
            if (csiActionCommand.CheckFlag(component, this, "Solutore", false))
            {
                csiActionCommand ac = new csiActionCommand(component, this)
                {
                    cmd = 12,
                    ot_type = csiType(),
                    objID = ID,
                    title = "Grafici",
                    icon = 0xFA,
                    bDataEditView = true,
                    bCADView = true,
                    bDataListView = true
                };
                // Dictionary.Add throws if the base list already contains a command titled
                // "Grafici".
                dict.Add(ac.title, ac);
            }
            return dict;
        }
        #endregion

        #region chart structure
        /// <summary>
        /// Svela la lista dei grafici
        /// </summary>
        /// <returns></returns>
        public override string[] getChartList()
        {
            return new string[] { "Simul.rainfall", "Simul.evap", "Simul.infil", "Simul.runoff" };
        }
        /// <summary>
        /// Restituisce la struttura di accesso ai dati di un grafico
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override csiChartData getChartData(csiChartMode mode)
        {
            csiChartData res = null;
            // Modes 1 to 4 follow the order of getChartList. Any other mode returns null.
            if (mode.mode == 1)
                res = component.getSimulChartData(mode, this, "rainfall");
            else if (mode.mode == 2)
                res = component.getSimulChartData(mode, this, "evap");
            else if (mode.mode == 3)
                res = component.getSimulChartData(mode, this, "infil");
            else if (mode.mode == 4)
                res = component.getSimulChartData(mode, this, "runoff");
            return res;
        }
        #endregion
        /// <summary>
        /// restituisce il recapito più vicino all'oggetto
        /// </summary>
        /// <returns></returns>
        public string getRecapito()
        {
            double lung = -1.0;
            // _ListofRecapiti must be non-null and non-empty here. Its first entry is returned
            // when there are no coordinates or no entry resolves to a type 115 element.
            string sRecapito = _ListofRecapiti[0];

            point3D[] coords = this.loadCoords(0);
            if (coords == null)
                return sRecapito;
            point3D pt = csiRappresentazioneArea.getBaricentro(coords);
            // Entries that do not resolve to a type 115 element, such as "(non assegnato)", are
            // ignored.
            for (int i = 1; i <= _ListofRecapiti.Length; i++)
            {
                csiObject o = component.getElementByLinkName(115, _ListofRecapiti[i - 1]);
                if (o != null && o.csiType() == 115)
                {
                    csiEMTrasporto rt = (csiEMTrasporto)o;
                    // Distance is measured from the basin centroid to the midpoint of the
                    // transport element. The length is scaled by 100 like the imported
                    // coordinates, so a length of 40 gives progressive 2000.
                    point3D pt1 = csiRappresentazioneMultiLinea.getPointByProg(rt, rt.Lunghezza * 100 / 2.0, false);
                    double d = geometry.calcDist(pt, pt1);
                    // -1 marks "no candidate yet". The strict comparison keeps the earlier list
                    // entry when two distances are equal.
                    if ((lung == -1.0) || (d < lung))
                    {
                        lung = d;
                        sRecapito = _ListofRecapiti[i - 1];
                    }
                }
            }
            return sRecapito;
        }

        [Category("A) Generale"), Description("Recapito")]
       [TypeConverter(typeof(objStringConverter)), Position(-1,1,0)]
        public string Recapito
        {
            // A null list falls back to an empty default instead of indexing it.
            get { if (_ListofRecapiti != null) return getCheckString("Recapito", _ListofRecapiti[0]); else return getCheckString("Recapito", ""); }
            set { setVar("Recapito", value); }
        }

        /// <summary>
        /// Function il calcolo come se fosse di proprietà
        /// Le function hanno la "o" maiuscola. Coefficiente di afflusso
        /// </summary>
        [Category(catMaxQRete), Description("Coeff. di afflusso/% di area impermeabile"), FilterColor(true)]
        public double Phi
        {
            get { return getVarD("Phi"); }
            set { setVar("Phi", value); }
        }

        /// <summary>
        /// Function il calcolo come se fosse di proprietà
        /// Le function hanno la "o" maiuscola. 
        /// </summary>
        [Category(catMaxQRete), Description("Volume piccoli invasi [mc/ha]"), FilterColor(true), RangeAttribute("[0;100]"), Position(-1,-1,0)]
		public double Wp
        {
            get { return getVarD("Wp"); }
            // Wp goes through setVarRange, unlike Phi, so the [0;100] range declared on the
            // property applies when it is set.
            set { setVarRange("Wp", value); }
        }

		/// <summary>
		/// Function il calcolo come se fosse di proprietà
		/// Le function hanno la "o" maiuscola
		/// </summary>
		[Category(catSimul), Description("Rainfall")]
		[SdMAttribute(uSdM.mm_h, uSdM.mm_h)]
		public double rainfall
		{
			get { return getVarD("rainfall"); }
		}
		/// <summary>
		/// Function il calcolo come se fosse di proprietà
		/// Le function hanno la "o" maiuscola
		/// </summary>
		[Category(catSimul), Description("Rainfall")]
		public double evap
		{
			get { return getVarD("evap"); }
		}
		/// <summary>
		/// Function il calcolo come se fosse di proprietà
		/// Le function hanno la "o" maiuscola
		/// </summary>
		[Category(catSimul), Description("Infiltrazione")]
		public double infil
		{
			get { return getVarD("infil"); }
		}
		/// <summary>
		/// Function il calcolo come se fosse di proprietà
		/// Le function hanno la "o" maiuscola
		/// </summary>
		[Category(catSimul), Description("Runoff")]
		public double runoff
		{
			get { return getVarD("runoff"); }
		}

        /// <summary>
        /// Disegna il bacino nella vista CAD
        /// </summary>
        /// <param name="mode"></param>
        public override void draw(csiDrawMode mode)
        {
            // Without coordinates the method returns before touching layers. Otherwise the
            // previous layer is always restored after drawing.
            coords = loadCoords(mode.drawmode);
            if (coords == null)
                return;

            csiObject draw_obj = component.getDrawObject(mode.view);
            mode.view.addLayer(objectName(), csiColor.foreground, 0, true);
            string oldLayer = mode.view.changeLayer(objectName());
            // Only draw mode 0 produces a shape; other modes just switch and restore the layer.
            if (mode.drawmode == 0)
            {
                csiRifInfo rif = getRif(draw_obj);
                csiShape2D gr = getShape2D(mode, rif);
                if (gr != null)
                    gr.draw(mode.cadView());

            }

            mode.view.changeLayer(oldLayer);
        }

        /// <summary>
        /// Caso particolare per attivare il grafico
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="action"></param>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <returns></returns>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            if (action == 99)
            {
                // When automatic updating is off, action 99 does nothing but still reports
                // success.
                if (bUpdateAut)
                {
                    csiObject o = csiObjectLink.getCsiObjectByKeyName(component, this.Recapito);
                    if (o != null)
                    {
                        // The outlet object recalculates through "@Ac" with this basin as sender.
                        o.calc(this, "@Ac", 0.0);
                        return true;
                    }
                    else
                    {
                        // An outlet name that no longer resolves is reset, so later calls stop
                        // looking it up.
                        this.Recapito = "(non assegnato)";
                    }
                }
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Convertirore di tipo creato appositamente per gestire la tipologia
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                // Exclusive values restrict the grid to entries of _ListofRecapiti.
                return true;
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Recapito"))
                    return new StandardValuesCollection(_ListofRecapiti);
                return null;
            }
        }
    }

}
