/*
 * Holds one line of a measurement booklet as a row of named fields, read and written through
 * getVar/setVar on the owning component's data row. The Tipo string, whose leading digit picks the
 * record kind, decides which properties the grid is given, how Rigo rebuilds the pipe-separated
 * text line and which static addRigo factory fills the row. loadExternalData reads a
 * pipe-delimited file line by line and sends each line, by its first field and field count, to
 * those factories. Each factory creates the data row, applies defaults, sets Tipo and its fields,
 * then registers the row with the component. Drawing and the Elabora command work on other object
 * types fetched from the component by type code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;

namespace selbeZa
{
    /// <summary>
    /// Rigo libretto delle misure
    /// </summary>
    public class csiRigoLibrettoMisure : csiObject
    {
        /// <summary>
        /// Category labels for the property grid; the letter prefix makes the grid's alphabetical
        /// category sort follow that prefix order.
        /// </summary>
        private const string catGenerale = "A) Generale";
        private const string catDati = "D) Dati";
        private const string catRigo0 = "DS) Dati statistici";
        private const string catStazione = "S) Stazione celerimetrica";
        private const string catOsservazione = "O) Osservazione";
        private const string catPunto = "P) Punto";
        private const string catCoordinate = "C) Coordinate";
        private const string catQuote = "Q) Quote";
        private const string catLinee = "R) Linee";
        private const string catNota = "N) Nota";
        private const string catPrecisioni = "PR) Precisioni";

        private csiTerritorio territorio = null;

        /// <summary>
        /// Uses index 0 and skips init, so _ListofStazioni is not refreshed; every addRigo factory
        /// builds its row through this constructor.
        /// </summary>
        public csiRigoLibrettoMisure(csiComponent component) : base(component, 0) 
        {
        }
        /// <summary>
        /// Builds the object for the given index and runs init, which refreshes the shared station
        /// list.
        /// </summary>
        public csiRigoLibrettoMisure(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Same as the two-argument constructor, but init runs only when bInit is true.
        /// </summary>
        public csiRigoLibrettoMisure(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if(bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        /// <summary>
        /// After base initialisation, refills the static station list with the Punto values of this
        /// type's rows whose Tipo starts with "1-", meaning station lines. Because the list is
        /// static, the last init call sets it for every instance and for the converter's dropdown.
        /// </summary>
        public override void init()
        {
            base.init();

            _ListofStazioni = component.fillStringList(_ListofStazioni, csiType(), "Punto", "Tipo LIKE '1-%'", true);
        }
        /// <summary>
        /// The dropdown for this property comes from _ListofTipo through objStringConverter, so its
        /// values always begin with a code digit followed by a dash.
        /// </summary>
        [Description("Tipo"), Category(catGenerale), TypeConverter(typeof(objStringConverter))]
        public string Tipo 
        { 
            get { return getVarS("Tipo"); } 
            set { setVar("Tipo", value); } 
        }
        /// <summary>
        /// Kept as a DateTime; the type 0 text line writes it as ddMMyyyy, the same format addRigo0
        /// parses.
        /// </summary>
        [Editor(typeof(csiDateTimeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Data"), Category(catDati)]
        public DateTime Data 
        { 
            get { return getVarDateTime("Data"); } 
            set { setVar("Data", value); } 
        }
        [Description("Numero di protocollo"), Category(catDati)]
        public string Protocollo
        {
            get { return getVarS("Protocollo"); }
            set { setVar("Protocollo", value); }
        }
        /// <summary>
        /// Edited through a find editor, which calls find below; that lets the value be picked from
        /// the registry list instead of typed.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Tecnico Redattore"), Category(catDati)]
        public string Tecnico
        {
            get { return getVarS("Tecnico"); }
            set { setVar("Tecnico", value); }
        }
        [Description("Punto"), Category(catDati)]
        public string Punto 
        { 
            get { return getVarS("Punto"); } 
            set { setVar("Punto", value); } 
        }
        [Description("Coordinata Nord"), Category(catDati)]
        public double Nord 
        { 
            get { return getVarD("Nord"); } 
            set { setVar("Nord", value); } 
        }
        [Description("Attendibilità"), Category(catDati)]
        public int Attendibilità 
        { 
            get { return getVarI("Attendibilità"); } 
            set { setVar("Attendibilità", value); } 
        }
        [Description("Altezza della stazione"), Category(catDati)]
        public double Altezza 
        { 
            get { return getVarD("Altezza"); } 
            set { setVar("Altezza", value); } 
        }
        [Description("Stazione"), Category(catDati)]
        public string Stazione 
        { 
            get { return getVarS("Stazione"); } 
            set { setVar("Stazione", value); } 
        }
        [Description("Direzione azimutale"), Category(catDati)]
        public double Azimut 
        { 
            get { return getVarD("Azimut"); } 
            set { setVar("Azimut", value); } 
        }
        [Description("Direzione zenitale"), Category(catDati)]
        public double Zenit 
        { 
            get { return getVarD("Zenit"); } 
            set { setVar("Zenit", value); } 
        }
        [Description("Distanza orizzontale"), Category(catDati)]
        public double DistanzaH 
        { 
            get { return getVarD("DistanzaH"); } 
            set { setVar("DistanzaH", value); } 
        }
        [Description("Distanza inclinata"), Category(catDati)]
        public double Distanza 
        { 
            get { return getVarD("Distanza"); } 
            set { setVar("Distanza", value); } 
        }
        [Description("Altezza di mira"), Category(catDati)]
        public double Hmira 
        { 
            get { return getVarD("Hmira"); } 
            set { setVar("Hmira", value); } 
        }
        [Description("Nota"), Category(catDati)]
        public string Nota 
        { 
            get { return getVarS("Nota"); } 
            set { setVar("Nota", value); } 
        }
        [Description("Versione"), Category(catDati)]
        public string Versione
        {
            get { return getVarS("Versione"); }
            set { setVar("Versione", value); }
        }
        [DisplayName("Tipo aggiornamento"), Description("Tipo di aggiornamento"), Category(catDati)]
        public string TipoAggiornamento
        {
            get { return getVarS("TipoAggiornamento"); }
            set { setVar("TipoAggiornamento", value); }
        }
        [Description("Comune"), Category(catDati)]
        public string Comune
        {
            get { return getVarS("Comune"); }
            set { setVar("Comune", value); }
        }
        [Description("Foglio"), Category(catDati)]
        public string Foglio
        {
            get { return getVarS("Foglio"); }
            set { setVar("Foglio", value); }
        }
        [Description("Mappali"), Category(catDati)]
        public string Mappali
        {
            get { return getVarS("Mappali"); }
            set { setVar("Mappali", value); }
        }
        [Description("Qualifica"), Category(catDati)]
        public string Qualifica
        {
            get { return getVarS("Qualifica"); }
            set { setVar("Qualifica", value); }
        }
        [Description("Provincia"), Category(catDati)]
        public string Provincia
        {
            get { return getVarS("Provincia"); }
            set { setVar("Provincia", value); }
        }
        /// <summary>
        /// The SdM attribute pairs carry the units given to the property; the value is stored
        /// unchanged with setVar.
        /// </summary>
        [SdM(uSdM.mm, uSdM.mm), DisplayName("Precisione lineare"), Description("Precisione lineare"), Category(catDati)]
        public double PrecisioneL
        {
            get { return getVarD("PrecisioneL"); }
            set { setVar("PrecisioneL", value); }
        }
        [SdM(uSdM.grado_c, uSdM.grado_c), DisplayName("Precisione angolare"), Description("Precisione angolare"), Category(catDati)]
        public double PrecisioneA
        {
            get { return getVarD("PrecisioneA"); }
            set { setVar("PrecisioneA", value); }
        }
        [SdM(uSdM.m, uSdM.m), DisplayName("Est"), Description("Est"), Category(catDati)]
        public double Est
        {
            get { return getVarD("Est"); }
            set { setVar("Est", value); }
        }
        [SdM(uSdM.m, uSdM.m), DisplayName("Quota media"), Description("Quota sul livello medio del mare"), Category(catDati)]
        public double Quota
        {
            get { return getVarD("Quota"); }
            set { setVar("Quota", value); }
        }
        [Description("Definizione del contorno")]
        public string Contorno
        {
            get { return getVarS("Contorno"); }
            set { setVar("Contorno", value); }
        }
        [DisplayName("Tipo linea"), Description("Tipo della linea"), Category(catLinee), TypeConverter(typeof(objStringConverter))]
        public string TipoLinea
        {
            get { return getVarS("TipoLinea"); }
            set { setVar("TipoLinea", value); }
        }
        [DisplayName("Colore linea"), Description("Colore della linea"), Category(catLinee), TypeConverter(typeof(objStringConverter))]
        public string ColoreLinea
        {
            get { return getVarS("ColoreLinea"); }
            set { setVar("ColoreLinea", value); }
        }
        /// <summary>
        /// Read-only text form of the line, rebuilt from the current fields on every read.
        /// </summary>
        [Description("Rigo libretto")]
        public string Rigo
        {
            get
            {
                // Stays empty when Tipo begins with a digit not handled below, for example 3 to 5
                // or an empty Tipo.
                string s = "";

                // The leading digit of Tipo picks the layout. Example: Tipo "1-Stazione
                // celerimetrica", Stazione "100", Altezza 1.5, Nota "A" gives "1|100|1.5|A". The
                // doubles use ToString with no culture argument, so the decimal separator follows
                // the current culture.
                if(Tipo.StartsWith("0"))
                    s = "0|" + Data.ToString("ddMMyyyy") + "|" + Protocollo + "|" + Comune + "|" + Foglio + "|" + Mappali;
                else if(Tipo.StartsWith("1"))
                    s = "1|" + Stazione + "|" + Altezza.ToString() + "|" + Nota;
                else if(Tipo.StartsWith("2"))
                    s = "2|" + Punto + "|" + Azimut.ToString() + "|" + Zenit.ToString() + "|" + DistanzaH.ToString() + "|" + Quota.ToString() + "|" + Nota;
                else if (Tipo.StartsWith("6"))
                    s = "6|" + Nota;
                else if (Tipo.StartsWith("7"))
                    s = "7|";
                else if (Tipo.StartsWith("8"))
                    s = "8|";
                else if (Tipo.StartsWith("9"))
                    s = "9|" + Quota.ToString() + "|" + PrecisioneL.ToString() + "|" + PrecisioneA.ToString() + "|" + Est.ToString();

                // The rebuilt text is also stored in the Rigo field, and the getter returns
                // whatever setVarS returns.
                return setVarS("Rigo", s);
            }
        }
        /// <summary>
        /// Returning false means a change to any field triggers no recalculation of other fields.
        /// </summary>
        public override bool recalc(string name)
        {
            return false;
        }
        public override string objectName()
        {
            return "RigoLibrettoMisure";
        }
        /// <summary>
        /// The same code is passed to clearData in loadExternalData and to fillStringList in init,
        /// so both work on rows of this type.
        /// </summary>
        public override int csiType()
        {
            return 642;
        }
        public override int getIcon(int mode)
        {
            return 1158;
        }
        /// <summary>
        /// Every row passes the check in every mode.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }
        /// <summary>
        /// Called by the find editor. For Tecnico it opens a selection list and returns the chosen
        /// entry's Nominativo, or "" when nothing is chosen. Any other field gets its current value
        /// back unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Tecnico"))
            {
                csiAnagrafica anagrafica = (csiAnagrafica)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista anagrafica", 100, "", true);
                if (!Object.Equals(anagrafica, null))
                    return anagrafica.Nominativo;
                return "";
            }
            return value;
        }
        /// <summary>
        /// Restituisce le proprietà da nascondere
        /// </summary>
        /// <returns>proprietà da nascondere</returns>
        public override string[] getHideProperties()
        {
            // Starts with Tipo and Rigo, which are listed for every kind of line, then adds the
            // fields of the kind picked by the leading digit.
            List<string> orow = new List<string>();
            orow.AddRange(new[] { "Tipo", "Rigo"});

            // The blocks are independent ifs, but a Tipo starts with only one digit, so at most
            // one block adds names. Type 7 adds none of its own.
            if (Tipo.StartsWith("0"))
                orow.AddRange(new[] { "Data", "Protocollo", "Tecnico", "Comune", "Foglio", "Mappali" });
            if(Tipo.StartsWith("1"))
                orow.AddRange(new[] { "Stazione", "Altezza", "Nota"});
            if(Tipo.StartsWith("2"))
                orow.AddRange(new[] { "Punto", "Azimut", "Zenit", "DistanzaH", "Distanza", "Hmira", "Nota" });
            if (Tipo.StartsWith("6"))
                orow.AddRange(new[] { "Nota" });
            if (Tipo.StartsWith("8"))
                orow.AddRange(new[] { "Punto", "Nord", "Est", "Nota" });
            if (Tipo.StartsWith("9"))
                orow.AddRange(new[] { "PrecisioneL", "PrecisioneA", "Est", "Quota", "Nota" });

            // The names collected here, together with the full property list, go to
            // ExtStrings.addAllNotIncluded, and its result is the array handed back to the grid.
            return ExtStrings.addAllNotIncluded(getAllProperties(), orow.ToArray());
        }
        /// <summary>
        /// Lista di tipo
        /// </summary>
        public static string[] _ListofTipo = new string[]{ "0-Dati statistici", "1-Stazione celerimetrica", "2-Punto celerimetrico", "3-", "4-", "5-", "6-Nota", "7-Descrizione contorni", "8-Punto fiduciale", "9-Quote,Precisioni,Est Media"};
        /// <summary>
        /// Elenco di stazioni
        /// </summary>
        public static string[] _ListofStazioni = null;

        /// <summary>
        /// Supplies fixed dropdown lists to the property grid. Exclusive standard values mean only
        /// listed entries can be chosen, not free text.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override System.Boolean GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override System.Boolean GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Tipo gets the ten code labels and Stazione gets the shared station list filled
                // by init. TipoLinea and ColoreLinea also use this converter but fall through to
                // null.
                if (context.PropertyDescriptor.Name.Equals("Tipo")) return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiRigoLibrettoMisure._ListofTipo);
                else if (context.PropertyDescriptor.Name.Equals("Stazione")) return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiRigoLibrettoMisure._ListofStazioni);
                
                return null;
            }
        }
        /// <summary>
        /// Builds a type 0 statistics line. The date string must match ddMMyyyy exactly, for
        /// example "05032021", or ParseExact throws before the row is registered.
        /// </summary>
        public static csiRigoLibrettoMisure addRigo0(csiComponent component, string data, string prot, string comune, string foglio, string mappali, string nominativo, string qualifica, string provincia)
        {
            csiRigoLibrettoMisure rigo = new csiRigoLibrettoMisure(component);

            // The data row has to exist before setDefault and the property setters, since every
            // setter writes into it.
            rigo.createDataRow();
            rigo.setDefault();
            // Index 0 of _ListofTipo is the label starting with "0", so Rigo and getHideProperties
            // treat the row as statistics.
            rigo.Tipo = _ListofTipo[0];
            rigo.Data = DateTime.ParseExact(data, "ddMMyyyy", System.Globalization.CultureInfo.InvariantCulture);
            rigo.Protocollo = prot;
            rigo.Comune = comune;
            rigo.Foglio = foglio;
            rigo.Mappali = mappali;
            rigo.Tecnico = nominativo;
            rigo.Qualifica = qualifica;
            rigo.Provincia = provincia;

            // Only here does the row join the component, after all fields are set.
            component.addNewObject(rigo);

            return rigo;
        }

        /// <summary>
        /// Builds a type 1 station line from the station name, instrument height and note.
        /// </summary>
        public static csiRigoLibrettoMisure addRigo1(csiComponent component, string stazione, double altezza, string nota)
        {
            csiRigoLibrettoMisure rigo = new csiRigoLibrettoMisure(component);

            rigo.createDataRow();
            rigo.setDefault();
            rigo.Tipo = _ListofTipo[1];
            rigo.Stazione = stazione;
            rigo.Altezza = altezza;
            rigo.Nota = nota;

            component.addNewObject(rigo);

            return rigo;
        }
        /// <summary>
        /// Short form of a point line: it stores the inclined distance in Distanza and leaves
        /// Zenit, DistanzaH and Quota at their defaults. Rigo's type 2 layout does not print
        /// Distanza.
        /// </summary>
        public static csiRigoLibrettoMisure addRigo2(csiComponent component, string punto, double azimut, double dist, string nota)
        {
            csiRigoLibrettoMisure rigo = new csiRigoLibrettoMisure(component);

            rigo.createDataRow();
            rigo.setDefault();
            rigo.Tipo = _ListofTipo[2];
            rigo.Punto = punto;
            rigo.Azimut = azimut;
            rigo.Distanza= dist;
            rigo.Nota = nota;

            component.addNewObject(rigo);

            return rigo;
        }
        /// <summary>
        /// Full form of a point line, with azimuth, zenith, horizontal distance and elevation,
        /// which are the fields Rigo prints for type 2.
        /// </summary>
        public static csiRigoLibrettoMisure addRigo2(csiComponent component, string punto, double azimut, double zenit, double distH, double quota, string nota)
        {
            csiRigoLibrettoMisure rigo = new csiRigoLibrettoMisure(component);

            rigo.createDataRow();
            rigo.setDefault();
            rigo.Tipo = _ListofTipo[2];
            rigo.Punto = punto;
            rigo.Azimut = azimut;
            rigo.Zenit = zenit;
            rigo.DistanzaH = distH;
            rigo.Quota = quota;
            rigo.Nota = nota;

            component.addNewObject(rigo);

            return rigo;
        }
        /// <summary>
        /// Builds a type 6 note line holding only the note text.
        /// </summary>
        public static csiRigoLibrettoMisure addRigo6(csiComponent component, string Nota)
        {
            csiRigoLibrettoMisure rigo = new csiRigoLibrettoMisure(component);

            rigo.createDataRow();
            rigo.setDefault();
            rigo.Tipo = _ListofTipo[6];
            rigo.Nota = Nota;

            component.addNewObject(rigo);

            return rigo;
        }
        /// <summary>
        /// Creates an empty type 7 line; loadExternalData fills Contorno, ColoreLinea and TipoLinea
        /// after this returns.
        /// </summary>
        public static csiRigoLibrettoMisure addRigo7(csiComponent component)
        {
            csiRigoLibrettoMisure rigo = new csiRigoLibrettoMisure(component);

            rigo.createDataRow();
            rigo.setDefault();
            rigo.Tipo = _ListofTipo[7];

            component.addNewObject(rigo);

            return rigo;
        }
        /// <summary>
        /// Fiducial point given by elevation and reliability, without plane coordinates.
        /// </summary>
        public static csiRigoLibrettoMisure addRigo8(csiComponent component, string punto, double quota, int attendibilità, string nota)
        {
            csiRigoLibrettoMisure rigo = new csiRigoLibrettoMisure(component);

            rigo.createDataRow();
            rigo.setDefault();
            rigo.Tipo = _ListofTipo[8];
            rigo.Punto = punto;
            rigo.Quota = quota;
            rigo.Attendibilità = attendibilità;
            rigo.Nota = nota;

            component.addNewObject(rigo);

            return rigo;
        }
        /// <summary>
        /// Fiducial point with north and east coordinates plus a reliability value.
        /// </summary>
        public static csiRigoLibrettoMisure addRigo8(csiComponent component, string punto, double nord, double est, int attendibilità, string nota)
        {
            csiRigoLibrettoMisure rigo = new csiRigoLibrettoMisure(component);

            rigo.createDataRow();
            rigo.setDefault();
            rigo.Tipo = _ListofTipo[8];
            rigo.Punto = punto;
            rigo.Nord = nord;
            rigo.Est = est;
            rigo.Attendibilità = attendibilità;
            rigo.Nota = nota;

            component.addNewObject(rigo);

            return rigo;
        }
        /// <summary>
        /// Fiducial point with coordinates but no reliability, which keeps its default.
        /// </summary>
        public static csiRigoLibrettoMisure addRigo8(csiComponent component, string punto, double nord, double est, string nota)
        {
            csiRigoLibrettoMisure rigo = new csiRigoLibrettoMisure(component);

            rigo.createDataRow();
            rigo.setDefault();
            rigo.Tipo = _ListofTipo[8];
            rigo.Punto = punto;
            rigo.Nord = nord;
            rigo.Est = est;
            rigo.Nota = nota;

            component.addNewObject(rigo);

            return rigo;
        }
        /// <summary>
        /// Builds a type 9 line. Versione and TipoAggiornamento are stored but not printed by
        /// Rigo's type 9 layout.
        /// </summary>
        public static csiRigoLibrettoMisure addRigo9(csiComponent component, double quota, double precL, double precA, double est, string versione, string tipoaggiornamento, string nota)
        {
            csiRigoLibrettoMisure rigo = new csiRigoLibrettoMisure(component);

            rigo.createDataRow();
            rigo.setDefault();
            rigo.Tipo = _ListofTipo[9];
            rigo.Quota = quota;
            rigo.PrecisioneL = precL;
            rigo.PrecisioneA = precA;
            rigo.Est = est;
            rigo.Versione = versione;
            rigo.TipoAggiornamento = tipoaggiornamento;
            rigo.Nota = nota;

            component.addNewObject(rigo);

            return rigo;
        }
        /// <summary>
        /// Replaces every row of this type with the lines of the given file. Returns false when the
        /// file is missing or when a line matches no pattern. Rows added before a failing line
        /// stay, because clearing happens first.
        /// </summary>
        public override bool loadExternalData(string filename)
        {
            if (!System.IO.File.Exists(filename)) return false;
            // Existing rows are removed before any line is read, so a missing file is the only
            // failure that leaves old rows in place.
            component.clearData(642);

            System.IO.StreamReader sr = new System.IO.StreamReader(filename);

            string line = sr.ReadLine();
            while (line != null)
            {
                csiObject newObj = null;
                // Fields are split on '|', so field 0 is the line code and the rest keep their
                // order from the file.
                string[] word = line.Split('|');
                if (word == null || word.Length == 0) { sr.Close(); return false; }

                // Statistics line: date, protocol, municipality, sheet, parcels, name,
                // qualification and province in fields 1 to 8.
                if (word[0] == "0" && word.Length >= 9)     // DS - Dati statistici
                {
                    newObj = addRigo0(component, word[1], word[2], word[3], word[4], word[5], word[6], word[7], word[8]);
                }
                else if (word[0] == "1" && word.Length >= 4)     // S - stazione
                {
                    newObj = addRigo1(component, word[1], Convert.ToDouble(word[2]), word[3]);
                }
                else if (word[0] == "2")     // P - punto
                {
                    // Seven or more fields give the full point with zenith, horizontal distance
                    // and elevation. Five or six fields give the short form with one distance.
                    // Fewer leave newObj null and end the load.
                    if (word.Length >= 7)
                        newObj = addRigo2(component, word[1], Convert.ToDouble(word[2]), Convert.ToDouble(word[3]), Convert.ToDouble(word[4]), Convert.ToDouble(word[5]), word[6]);
                    else if (word.Length >= 5)
                        newObj = addRigo2(component, word[1], Convert.ToDouble(word[2]), Convert.ToDouble(word[3]), word[4]);
                }
                else if (word[0] == "6" && word.Length >= 2)     // N - nota
                {
                    newObj = addRigo6(component, word[1]); 
                }
                else if (word[0] == "7" && word.Length >= 4)     // 7 - Descrizione Contorni
                {
                    newObj = addRigo7(component);
                    int n = Convert.ToInt16(word[1]);
                    string s = "";
                    // Items are joined with ';' and no separator follows the last one.
                    for(int i = 1; i <= n; i++)
                    {
                        s += word[1 + i];
                        if (i < n) s += ";";
                    }
                    string tipolinea = word[1 + n +1];
                    string coloreLinea = "Nero";
                    string tLinea = "Continua";
                    // Only a two-character code changes the defaults. The first letter maps N, R
                    // and V to colour names and keeps any other letter as is. The second letter
                    // maps C to Continua and otherwise keeps the letter.
                    if (tipolinea.Length == 2)
                    {
                        if (tipolinea[0] == 'N') coloreLinea = "Nero";
                        else if (tipolinea[0] == 'R') coloreLinea = "Rosso";
                        else if (tipolinea[0] == 'V') coloreLinea = "Verde";
                        else coloreLinea = tipolinea[0].ToString();

                        if (tipolinea[1] == 'C') tLinea = "Continua";
                        else tLinea = tipolinea[1].ToString();
                    }
                    (newObj as csiRigoLibrettoMisure).Contorno = s;
                    (newObj as csiRigoLibrettoMisure).ColoreLinea = coloreLinea;
                    (newObj as csiRigoLibrettoMisure).TipoLinea = tLinea;
                }
                else if (word[0] == "8")     // 8 - Punto fiduciale
                {
                    // The field count picks the variant. More than six fields give north, east,
                    // reliability and note. Exactly six give north, east and note. Five or fewer
                    // read elevation, reliability and note from fields 2 to 4.
                    if (word.Length > 6)
                        newObj = addRigo8(component, word[1], Convert.ToDouble(word[2]), Convert.ToDouble(word[3]), Convert.ToInt16(word[4]), word[5]);
                    else if (word.Length > 5)
                        newObj = addRigo8(component, word[1], Convert.ToDouble(word[2]), Convert.ToDouble(word[3]), word[4]);
                    else
                        newObj = addRigo8(component, word[1], Convert.ToDouble(word[2]), Convert.ToInt16(word[3]), word[4]);
                }
                else if (word[0] == "9" && word.Length >= 8)     // 9 - Quote,Precisioni,Est Media
                {
                    // Needs at least eight fields: elevation, linear and angular precision, east,
                    // version, update kind and note.
                    newObj = addRigo9(component, Convert.ToDouble(word[1]), Convert.ToDouble(word[2]), Convert.ToDouble(word[3]), Convert.ToDouble(word[4]), word[5], word[6], word[7]);
                }


                // A null here means the code is unknown or has too few fields for its kind, and
                // the load stops with false.
                if (newObj == null) { sr.Close(); return false; }

                line = sr.ReadLine();
            }

            sr.Close();

            return true;
        }
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }
        /// <summary>
        /// File dialog filter: the label before '|' and the *.dat pattern after it.
        /// </summary>
        public override string getFilterImportData(int mode)
        {
            return "Libretto pregeo|*.dat";
        }
        /// <summary>
        /// For command 1 in mode 0, sets the command's columns to the Rigo text only; other
        /// commands pass through unchanged.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                {
                    ac.columns = "Rigo";
                }
            }

            return ac;
        }
        /// <summary>
        /// Commands are keyed by title, and ExecuteAction finds the chosen one again by that key.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> acmds = new Dictionary<string, csiActionCommand>();

            csiActionCommand act = new csiActionCommand(component, this);
            act.cmd = 6;
            act.ot_type = csiType();
            act.objID = ID;
            act.title = "Proprietà";
            act.icon = 14;
            act.bCADView = true;
            act.bDataListView = true;
            acmds.Add(act.title, act);

            // Disegna is added only when the View2D.Disable setting is false, which is also the
            // default used here.
            if (!csiConfig.getValue("View2D.Disable", false))
            {
                act = new csiActionCommand(component, this);
                act.cmd = 5;
                act.bNoObjAction = true;
                act.bListAction = true;
                act.ot_type = csiType();
                act.objID = ID;
                act.title = "Disegna";
                act.icon = 1058;
                acmds.Add(act.title, act);
            }

            act = new csiActionCommand(component, this);
            act.bSend2obj = true;
            // The number follows the commands already added: 3 when Disegna is present, 2 when it
            // is disabled.
            act.cmd = acmds.Count + 1;
            act.icon = 1055;
            act.bNoObjAction = true;
            act.bListAction = true;
            act.ot_type = csiType();
            act.objID = ID;
            act.title = "Elabora";
            act.bDataEditView = true;
            act.bDataListView = true;
            acmds.Add(act.title, act);

            return acmds;
        }
        /// <summary>
        /// Rebuilds the command set to turn the action number back into a title. Only Elabora is
        /// handled here, with true; every other action returns false.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);

            if (key.Equals("Elabora"))
            {
                elabora();

                return true;
            }

            return false;
        }
        /// <summary>
        /// Runs a new Libretto's elabora. No data from this row is passed to it.
        /// </summary>
        public void elabora()
        {
            Libretto libretto = new Libretto();

            libretto.elabora();

        }
        /// <summary>
        /// Draws into this object's layer and restores the previous layer afterwards. Stations and
        /// alignments are drawn only in ICONA mode.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            csiObject d = component.getDrawObject(mode.view);

            mode.view.addLayer(getLayerName(mode), csiColor.foreground, (int)csiLib.CamiciaType.DA_SPOSTARE, true);
            // changeLayer returns the layer that was active, kept so it can be restored after
            // drawing.
            string oldlay = mode.view.changeLayer(getLayerName(mode));

            if (mode.drawmode == csiLib.DrawType.ICONA)
            {
                drawStazioni(mode);
                drawAllineamenti(mode);
            }
            mode.view.changeLayer(oldlay);
        }
        /// <summary>
        /// Draws every object of type 512 as a station, then the type 517 observations whose
        /// Stazione field equals that station's Punto. The loops count from 1, so the array index
        /// is the loop variable minus one.
        /// </summary>
        public void drawStazioni(csiDrawMode mode)
        {
            csiObject[] stazioni = component.getObjects(512);
            if (!Object.Equals(stazioni, null))
            {
                for (int i = 1; i <= stazioni.Length; i++)
                {
                    csiLMStazioneCelerimetrica stazione = (csiLMStazioneCelerimetrica)stazioni[i-1];
                    stazione.draw(mode);

                    csiObject[] osservazioni = component.getObjects(517, "Stazione", stazione.Punto);
                    if (!Object.Equals(osservazioni, null))
                    {
                        for (int j = 1; j <= osservazioni.Length; j++)
                        {
                            csiLMOsservazioneCelerimetrica osservazione = (csiLMOsservazioneCelerimetrica)osservazioni[j - 1];
                            osservazione.draw(mode);
                        }
                    }

                }
            }
        }
        /// <summary>
        /// Draws every type 525 alignment, then the type 526 objects whose Allineamento field
        /// equals that alignment's Nome, using the same one-based loop pattern.
        /// </summary>
        public void drawAllineamenti(csiDrawMode mode)
        {
            csiObject[] allineamenti = component.getObjects(525);
            if (!Object.Equals(allineamenti, null))
            {
                for (int i = 1; i <= allineamenti.Length; i++)
                {
                    csiLMAllineamento allineamento = (csiLMAllineamento)allineamenti[i - 1];
                    allineamento.draw(mode);

                    csiObject[] squadri = component.getObjects(526, "Allineamento", allineamento.Nome);
                    if (!Object.Equals(squadri, null))
                    {
                        for (int j = 1; j <= squadri.Length; j++)
                        {
                            csiLMSquadro squadro = (csiLMSquadro)squadri[j - 1];
                            squadro.draw(mode);
                        }
                    }

                }
            }
        }
    }
}
