/*
 * Stores named survey control points, each holding local plane coordinates (E, N, Z) and
 * geographic ones (Latitudine, Longitudine), and draws each one as a block symbol. Static helpers
 * look up the points named P1 to P4 by their Nome key and either return their coordinates or feed
 * every stored point into a ConversioneWGS84 solver. Points can also be imported from and exported
 * to delimited text files. All values live in the data row behind the object, reached through
 * getVarS, getVarD and setVar, so createDataRow must run before any property is written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using static selbeZa.GIS;

namespace selbeZa
{
    public class csiGeoControlPoint : csiObject
    {
        // Costruttori
        public csiGeoControlPoint(csiComponent component) : base(component, 0) { }
        public csiGeoControlPoint(csiComponent component, Int32 index) : base(component, index) { init(); }
        public csiGeoControlPoint(csiComponent component, Int32 index, Boolean bInit) : base(component, index) { if (bInit) init(); }

        #region "Specifiche per oggetto"
        // Evento richiesto alla creazione dell'oggetto
        public override void setDefault()
        {
            base.setDefault();
        }

        // Attivazione oggetto disponibile per determinati comandi
        public override void init()
        {
            base.init();
        }
        // Gestione Naming
        public override string objectName()
        {
            return "GeoControlPoint";
        }
        public override string objectListName()
        {
            return "GeoControlPoint";
        }
        // Determinazione tipo di oggetto
        public override Int32 csiType() { return 569; }
        // Attributi oggetto grafico
        public override Int32 getIcon(Int32 mode) { return 460; }
        // Check database
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }
        #endregion


        // Attivazioni varie
        public override string getTooltip(csiDrawMode drawmode)
        {
            // Both values are rounded to at most two decimals, e.g. E=1234.567 and N=89 give
            // "1234.57-89".
            return E.ToString("0.##") + "-" + N.ToString("0.##");
        }

        // Operatori
        public override void copyFrom(csiObject csiObj) // Trasferimento dati da oggetto a oggetto del medesimo tipo
        {
            // The cast assumes csiObj is a csiGeoControlPoint; any other type throws
            // InvalidCastException after the base copy has already run.
            base.copyFrom(csiObj);
            csiGeoControlPoint anObj = (csiGeoControlPoint)csiObj;
            Nome   = anObj.Nome;
            E      = anObj.E;
            N      = anObj.N;
            Z      = anObj.Z;
            Latitudine  = anObj.Latitudine;
            Longitudine = anObj.Longitudine;
        }

        // Funzioni per disegno
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            // The symbol name already carries an extension, so the path resolves to the blocks
            // folder plus "puntoCroce.dwg" and the nested-folder form below is not used.
            String aSimb = "puntoCroce.dwg";

            if ((aSimb.Equals("")) || (aSimb.Equals("(non assegnato)"))) return null;

            // Ritorna il blocco come oggetto Shape2D
            Double aScale = 1.0;
            csiShape2D aShape = new csiShape2D(this);
            // Controlla esistenza blocco
            String aFileName = component.getBlocksPath() + aSimb;
            // A name without an extension is treated as a folder holding "<name>.xy.dwg", e.g.
            // "croce" becomes "<blocks>croce\croce.xy.dwg".
            if (Path.GetExtension(aSimb).Equals(""))
                aFileName = component.getBlocksPath() + aSimb +"\\"+ aSimb + ".xy.dwg";

            // With no block file on disk there is no shape, and draw then skips the point.
            if (!File.Exists(aFileName)) return null;
            // The block is placed at unit scale on both axes with zero rotation.
            aShape.setBlock(aFileName, aScale, aScale, 0.0, "");
            aShape.setTooltip(getTooltip(mode));
            // Links the drawn shape back to this record by type 569 and ID, so a picked shape can
            // be resolved to its point.
            aShape.setLink(csiType(), ID);
            return aShape;
        }
        public override void draw(csiDrawMode mode)
        {
            // The layer named after the object is created if needed and made current, and the
            // previous layer name is kept so it can be restored at the end.
            csiObject aRif = component.getDrawObject(mode.view);
            mode.view.addLayer(objectName(), csiColor.foreground, 0, true);
            String aLayer = mode.view.changeLayer(objectName());
            // Only draw mode 0 produces geometry; other modes just switch the layer and switch it
            // back.
            if (mode.drawmode == 0)
            {
                csiRifInfo aRifInfo = getRif(aRif);
                csiShape2D aShape = getShape2D(mode, aRifInfo);
                if (!Object.Equals(aShape, null))
                    // Disegna blocco
                    aShape.draw(mode.cadView());
            }
            mode.view.changeLayer(aLayer);
        }
        public override Boolean newGraphObject(csiObject.csiNewObjectRequest req) // Crea un nuovo oggetto grafico associato all'oggetto
        {
            // Crea il comando per le richieste iniziali
            csiActionCommand aCmd = new csiActionCommand();
            aCmd.cmd   = csiCommandManager.ACTION.CMD_NEW;
            aCmd.target= req.view;
            // A command is prepared on the index-0 instance, which gets a fresh data row and
            // defaults before being handed to the view.
            aCmd.csiObj= component.getObject(csiType(), 0);  // carica oggetto indice = 0
            aCmd.csiObj.createDataRow();               // Alloca memoria e crea oggetto
            aCmd.csiObj.setDefault();                  // Eventuali operazioni iniziali sull'oggetto
            aCmd.ot_type = csiType();
            aCmd.component = component;
            // The result is inverted: a non-null return from switchCommand makes this method
            // report false, and a null return reports true.
            if (!Object.Equals(component.switchCommand(req.view, aCmd), null)) return false;
            return true;
        }
        public override Boolean setLocation(csiDrawMode mode, Double X, Double Y, Double Z, ref csiObject.csiNewObjectRequest req, Int32 index)
        {
            Boolean aRes = base.setLocation(mode, X, Y, Z, ref req, index);
            if (!aRes) return aRes;
            return true;
        }
        #region "New / Singleton"
        /// <summary>
        /// Inserts or updates by name: an existing point with this Nome gets its E, N and Z
        /// overwritten but keeps its latitude and longitude, while a new one starts with both set
        /// to 0.
        /// </summary>
        public static csiGeoControlPoint add(csiComponent component, string Nome, point3D pt)
        {
            csiGeoControlPoint anObj = (csiGeoControlPoint)component.getObject(569, "Nome", Nome);
            if (anObj == null)
            {
                anObj = new csiGeoControlPoint(component);
                anObj.createDataRow();
                anObj.setDefault();
                anObj.Nome = Nome;
                anObj.E = pt.x;
                anObj.N = pt.y;
                anObj.Z = pt.z;
                anObj.Latitudine = 0;
                anObj.Longitudine = 0;
                component.addNewObject(anObj);
            }
            else
            {
                anObj.Nome = Nome;
                anObj.E = pt.x;
                anObj.N = pt.y;
                anObj.Z = pt.z;
            }
            return anObj;
        }
        #endregion

        /// <summary>
        /// getP1 to getP4 each return a fresh point3D built from the E, N and Z of the point with
        /// that exact name, or null if no such point exists.
        /// </summary>
        public static point3D getP1(csiComponent component)
        {
            csiGeoControlPoint anObj = (csiGeoControlPoint)component.getObject(569, "Nome", "P1");
            if (anObj != null) return new point3D(anObj.E, anObj.N, anObj.Z);
            return null;
        }
        public static point3D getP2(csiComponent component)
        {
            csiGeoControlPoint anObj = (csiGeoControlPoint)component.getObject(569, "Nome", "P2");
            if (anObj != null) return new point3D(anObj.E, anObj.N, anObj.Z);
            return null;
        }
        public static point3D getP3(csiComponent component)
        {
            csiGeoControlPoint anObj = (csiGeoControlPoint)component.getObject(569, "Nome", "P3");
            if (anObj != null) return new point3D(anObj.E, anObj.N, anObj.Z);
            return null;
        }
        public static point3D getP4(csiComponent component)
        {
            csiGeoControlPoint anObj = (csiGeoControlPoint)component.getObject(569, "Nome", "P4");
            if (anObj != null) return new point3D(anObj.E, anObj.N, anObj.Z);
            return null;
        }
        /// <summary>
        /// Missing names are skipped, so the array holds 0 to 4 entries in P1 to P4 order. With
        /// bLatLng, x holds latitude and y holds longitude, with Z kept as the third value.
        /// </summary>
        public static point3D[] getBounds(csiComponent component, bool bLatLng)
        {
            List<point3D> aList = new List<point3D>();
            csiGeoControlPoint aObj;
            for (int k = 1; k <= 4; k++)
            {
                aObj = (csiGeoControlPoint)component.getObject(569, "Nome", "P" + k.ToString());
                if (aObj != null)
                {
                    if (!bLatLng) aList.Add(new point3D(aObj.E, aObj.N, aObj.Z));
                    else aList.Add(new point3D(aObj.Latitudine, aObj.Longitudine, aObj.Z));
                }
            }
            return aList.ToArray();
        }

        /// <summary>
        /// At least three stored points are needed before a transformation is attempted; fewer, or
        /// no list, gives null.
        /// </summary>
        public static ConversioneWGS84 getConversione(csiComponent component)
        {
            csiObject[] aList = component.getObjects(569);
            if ((aList == null) || (aList.Length < 3)) return null;

            ConversioneWGS84 aMatrix = new ConversioneWGS84();
            for(int i=1; i<=aList.Length; i++)
            {
                csiGeoControlPoint aObj = (csiGeoControlPoint)aList[i-1];
                // Each control point supplies both coordinate systems, passed as latitude,
                // longitude, N, then E.
                geoPoint3D aPt = new geoPoint3D(aObj.Latitudine, aObj.Longitudine, aObj.N, aObj.E);
                aMatrix.addPoint(aPt);
            }
            // A failed solve is reported as null rather than as a partly filled matrix.
            if (! aMatrix.calc())
            {
                aMatrix = null;
                return null;
            }
            return aMatrix;
        }

        /// <summary>
        /// Only the plane position is returned; Z is forced to 0 regardless of the stored height.
        /// </summary>
        public point3D getPoint()
        {
            return new point3D(E, N, 0);
        }

        #region "Variabili Pubbliche"
        [DescriptionAttribute("Nome")]
        [CategoryAttribute("A) Generale")]
        [PositionAttribute(1, 1, 1)]
        public String Nome
        {
            get { return getVarS("Nome"); }
            // A name already used as a primary key is not stored; showPrimaryKey is called instead
            // and the old value remains.
            set { if (checkPrimaryKey("Nome", value)) setVar("Nome", value); else showPrimaryKey("Nome"); }
        }

        // Coordinate
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DescriptionAttribute("Coordinata E")]
        [CategoryAttribute("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(6)]
        public Double E
        {
            get { return getVarD("E"); }
            set { setVar("E", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DescriptionAttribute("Coordinata N")]
        [CategoryAttribute("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(6)]
        public Double N
        {
            get { return getVarD("N"); }
            set { setVar("N", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DescriptionAttribute("Quota Z")]
        [CategoryAttribute("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Z
        {
            get { return getVarD("Z"); }
            set { setVar("Z", value); }
        }

        [SdMAttribute(uSdM.g, uSdM.g)]
        [DescriptionAttribute("Latitudine")]
        [CategoryAttribute("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(6)]
        public Double Latitudine
        {
            get { return getVarD("Latitudine"); }
            set { setVar("Latitudine", value); }
        }

        [SdMAttribute(uSdM.g, uSdM.g)]
        [DescriptionAttribute("Longitudine")]
        [CategoryAttribute("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(6)]
        public Double Longitudine
        {
            get { return getVarD("Longitudine"); }
            set { setVar("Longitudine", value); }
        }


        #endregion

        // Gestione comandi UI
        // Comandi per import/Export di dati
        public override Boolean canLoadExternalData(Int32 mode)
        {
            return true;
        }
        public override String getFilterImportData(Int32 mode)
        {
            return "Punti (E,N,Lat,Lon)|*.csv;*.dat;*.txt";
        }
        public override Boolean loadExternalData(String filename)
        {
            if (!File.Exists(filename)) return false;

            StreamReader aReader = new StreamReader(filename);
            String aLine = aReader.ReadLine();
            int k = 0;
            // Blank lines and lines starting with '#' are skipped.
            while (!Object.Equals(aLine, null))
            {
                if (aLine.Equals("") || (aLine[0] == '#'))
                {
                    aLine = aReader.ReadLine();
                    continue;
                }
                // Fields may be separated by commas or semicolons, so numbers with a decimal comma
                // would be split into two fields.
                String[] aDati = aLine.Split(new char[] { ',', ';' });
                if (aDati.Length >=3)
                {
                    // Each row reuses the index-0 instance and gives it a new data row before
                    // adding it to the component.
                    csiGeoControlPoint aObj = (csiGeoControlPoint)component.getObject(569, 0);
                    aObj.createDataRow();
                    aObj.setDefault();
                    // A row with exactly three fields still adds a point, but it keeps only its
                    // setDefault values; with four or more fields the first four are read as E, N,
                    // latitude, longitude.
                    if (aDati.Length >= 4)
                    {
                        aObj.E = Convert.ToDouble(aDati[0]);
                        aObj.N = Convert.ToDouble(aDati[1]);
                        aObj.Latitudine = Convert.ToDouble(aDati[2]);
                        aObj.Longitudine = Convert.ToDouble(aDati[3]);
                    }
                    component.addNewObject(aObj);
                    // The progress label shows the count of rows added so far, e.g. "3" after the
                    // third point.
                    component.executeProcessLabel = (k + 1).ToString();
                    k++;
                }
                aLine = aReader.ReadLine();
            }
            aReader.Close();
            return true;
        }
        public override Boolean canSaveExternalData(Int32 mode)
        {
            return true;
        }
        public override String getFilterExportData(Int32 mode)
        {
            return "Punti (E,N,Lat,Lon)|*.csv;*.dat;*.txt";
        }
        public override Boolean saveExternalData(String filename, String filter)
        {
            String aSep = ";";
            StreamWriter aWriter = new StreamWriter(filename);
            aWriter.WriteLine("E,N,Lat,Lon");
            csiObject[] aList = component.getObjects(569);
            if (!Object.Equals(aList, null))
                for (int i = 1; i <= aList.Length; i++)
                {
                    csiGeoControlPoint aObj = (csiGeoControlPoint)aList[i - 1];
                    // Rows are written with ';' and every value rounded to two decimals, e.g. a
                    // latitude of 45.123456 is written as "45.12".
                    aWriter.WriteLine(aObj.E.ToString("0.##") + aSep + aObj.N.ToString("0.##") + aSep + aObj.Latitudine.ToString("0.##") + aSep + aObj.Longitudine.ToString("0.##"));
                }
            aWriter.Close();
            return true;
        }
    }
}
