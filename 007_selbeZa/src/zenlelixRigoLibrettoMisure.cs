using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Design;
using System.Linq;
using System.Globalization;

namespace selbeZa
{
    // Disegno Elaborato rigo libretto
    //----------------------------------------------------------------
    public class zenlelixRigoLibrettoMisure: zenlelixObject
    //----------------------------------------------------------------
    {
        /// <summary>
        /// The addRigo factories set Tipo by indexing this array at 0, 1, 2, 6, 7, 8 and 9, and
        /// objStringConverter offers it as the fixed choices for Tipo. Only the leading digit
        /// matters elsewhere, because getHideProperties and Rigo test Tipo with StartsWith. Entries
        /// 3 to 5 hold just a digit and a dash.
        /// </summary>
        public static string[] _ListofTipo = { "0-Dati statistici", "1-Stazione celerimetrica", 
                                                "2-Punto celerimetrico",  
                                                "3-",  
                                                "4-",  
                                                "5-", "6-Nota", "7-Descrizione contorni", "8-Punto fiduciale",
                                                "9-Quote,Precisioni,Est Media" };
        /// <summary>
        /// Static, so every instance shares it; it stays null until some instance runs init, and
        /// each later init call replaces it.
        /// </summary>
        public static string [] _ListofStazioni = null;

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
        private zenlelixTerritorio territorio;
        //-----------------------
        private class objStringConverter : StringConverter
        //-----------------------
        {
            /// <summary>
            /// Returning true here and from GetStandardValuesExclusive makes the property grid show
            /// a drop-down limited to the values from GetStandardValues.
            /// </summary>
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
                // The list is chosen by property name. Tipo gets _ListofTipo and Stazione gets the
                // shared station list. Any other property using this converter, such as TipoLinea
                // and ColoreLinea, gets null.
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofTipo);
                if (context.PropertyDescriptor.Name.Equals("Stazione"))
                    return new StandardValuesCollection(_ListofStazioni);
                return null;
            }
        }
        //------------------------------------------------------------------
        public zenlelixRigoLibrettoMisure(zenlelixComponent component) : base(component, 0)
        //------------------------------------------------------------------
        {
        }
        //------------------------------------------------------------------
        public zenlelixRigoLibrettoMisure(zenlelixComponent component, int index) : base(component, index)
        //------------------------------------------------------------------
        {
            // Unlike the one-argument constructor, this one runs init, which also rebuilds the
            // shared station list.
            init();
        }
        //------------------------------------------------------------------
        public zenlelixRigoLibrettoMisure(zenlelixComponent component, int index, bool bInit) : base(component, index)
        //------------------------------------------------------------------
        {
            // When bInit is false, init and the station-list refresh are skipped, as with the
            // one-argument constructor.
            if (bInit)
                init();
        }
        //------------------------------------------------------------------
        public override void setDefault()
        //------------------------------------------------------------------
        {
            base.setDefault();
        }
        //------------------------------------------------------------------
        public override void init()
        //------------------------------------------------------------------
        {
            base.init();
            // Rebuilds the shared station choices from the Punto column of type-642 rows whose
            // Tipo matches the pattern '1-%', meaning rows whose kind text starts with "1-". Those
            // are the rows addRigo1 creates.
            _ListofStazioni = component.fillStringList(_ListofStazioni, this.zenlelixType(), "Punto", "Tipo LIKE '1-%'", true);
        }
        //------------------------------------------------------------------
        public override string objectName()
        //------------------------------------------------------------------
        {
            return "RigoLibrettoMisure";
        }
        //------------------------------------------------------------------
        public override int zenlelixType()
        //------------------------------------------------------------------
        {
            // The same type code is passed to clearData in loadExternalData and to fillStringList
            // in init, so those calls must change with it.
            return 642;
        }
        //------------------------------------------------------------------
        public override int getIcon(int mode)
        //------------------------------------------------------------------
        {
            return 1158;
        }

        //------------------------------------------------------------------
        public override zenlelixCheck getCheck(checkMode mode)
        //------------------------------------------------------------------
        {
            // Every row passes the check whatever the mode, because no field validation happens
            // here.
            return zenlelixCheck.getTrue();
        }

        //------------------------------------------------------------------
        public override string find(object sender, String varname, String value)
        //------------------------------------------------------------------
        {
            
            // Only the Tecnico variable gets a lookup. A list selection opens, and the chosen
            // record's Nominativo is returned, or an empty string if nothing was picked. Every
            // other variable name returns the incoming value unchanged.
            if (varname.Equals("Tecnico"))
            {
                zenlelixAnagrafica ana = (zenlelixAnagrafica)zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona da lista anagrafica", 100, "", true);
                if (!object.Equals(ana, null))
                    return ana.Nominativo;
                else
                    return "";
            }
            return value;
        }

        //------------------------------------------------------------------
        public override String[] getHideProperties()
        //------------------------------------------------------------------
        {
            // Tipo and Rigo go into the list for every row. The next branches add names tied to
            // the row kind, chosen by the first character of Tipo. Kind 7 and the digits 3 to 5
            // add nothing further.
            List<String> hide = new List<string>();
            hide.AddRange(new string[] { "Tipo", "Rigo" });
            if (Tipo.StartsWith("0"))
                hide.AddRange(new string[] { "Data", "Protocollo", "Tecnico", "Comune", "Foglio", "Mappali" });
            if (Tipo.StartsWith("1"))
                hide.AddRange(new string[] { "Stazione", "Altezza", "Nota" });
            if (Tipo.StartsWith("2"))
                hide.AddRange(new string[] { "Punto", "Azimut", "Zenit", "DistanzaH", "Distanza", "Hmira", "Nota" });
            if (Tipo.StartsWith("6"))
                hide.AddRange(new string[] { "Nota" });
            if (Tipo.StartsWith("8"))
                hide.AddRange(new string[] { "Punto", "Nord", "Est", "Nota" });
            if (Tipo.StartsWith("9"))
                hide.AddRange(new string[] { "PrecisioneL", "PrecisioneA", "Est", "Quota", "Nota" });
            // The returned names come from ExtStrings.addAllNotIncluded applied to all property
            // names and this list, so that call decides how the list is finally used.
            return ExtStrings.addAllNotIncluded(getAllProperties(), hide.ToArray());
        }

        //------------------------------------------------------------------
        public override bool recalc(string name)
        //------------------------------------------------------------------
        {
            // No property depends on another, so a change never triggers a recalculation.
            return false;
        }

        //------------------------------------------------------------------
        // carica dati esterni da un file
        public override bool canLoadExternalData(int mode) { return true; }
        /// <summary>
        /// Standard file-dialog filter of the form description|pattern, limiting the choice to .dat
        /// files.
        /// </summary>
        public override string getFilterImportData(int mode) { return "Libretto pregeo|*.dat"; }

        /// <summary>
        /// The date argument must be exactly eight digits in the order day, month, four-digit year.
        /// It is parsed with the invariant culture, and any other shape makes ParseExact throw
        /// FormatException before the row is registered.
        /// </summary>
        public static zenlelixRigoLibrettoMisure addRigo0(zenlelixComponent component,
            String data, String prot, String comune, String foglio, String mappali, String nominativo, string qualifica, string provincia)
        { // 0
            // Every factory uses the one-argument constructor, which skips init, so importing rows
            // does not rebuild the shared station list. Each factory repeats the same sequence:
            // construct, createDataRow, setDefault, set Tipo and fields, then addNewObject. New
            // kinds should keep that order.
            zenlelixRigoLibrettoMisure rigo = new zenlelixRigoLibrettoMisure(component);
            rigo.createDataRow();
            rigo.setDefault();
            rigo.Tipo = _ListofTipo[0];
            rigo.Data = DateTime.ParseExact(data, "ddMMyyyy", CultureInfo.InvariantCulture);
            rigo.Protocollo = prot;
            rigo.Comune = comune;
            rigo.Foglio = foglio;
            rigo.Mappali = mappali;
            rigo.Tecnico = nominativo;
            rigo.Qualifica = qualifica;
            rigo.Provincia = provincia;
            // The registered row is returned so that loadExternalData can treat a non-null result
            // as a successfully parsed line.
            component.addNewObject(rigo);
            return rigo;
        }

        /// <summary>
        /// Station row: the station name goes to Stazione, with its height and a note.
        /// </summary>
        public static zenlelixRigoLibrettoMisure addRigo1(zenlelixComponent component,
            String stazione, double altezza, String nota)
        { // 1
            zenlelixRigoLibrettoMisure rigo = new zenlelixRigoLibrettoMisure(component);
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
        /// Short form of kind 2. The distance goes into Distanza, while Zenit, DistanzaH and Quota
        /// keep the values left by setDefault.
        /// </summary>
        public static zenlelixRigoLibrettoMisure addRigo2(zenlelixComponent component,
            String punto, double azimut, double dist, String nota)
        { // 2|3
            zenlelixRigoLibrettoMisure rigo = new zenlelixRigoLibrettoMisure(component);
            rigo.createDataRow();
            rigo.setDefault();
            rigo.Tipo = _ListofTipo[2];
            rigo.Punto = punto;
            rigo.Azimut = azimut;
            rigo.Distanza = dist;
            rigo.Nota = nota;
            component.addNewObject(rigo);
            return rigo;
        }

        /// <summary>
        /// Long form of kind 2. It fills Zenit, DistanzaH and Quota instead of Distanza.
        /// </summary>
        public static zenlelixRigoLibrettoMisure addRigo2(zenlelixComponent component,
            String punto, double azimut, double zenit, double distH, double quota, String nota)
        { // 2|3
            zenlelixRigoLibrettoMisure rigo = new zenlelixRigoLibrettoMisure(component);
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
        /// Note row, carrying only Tipo and Nota.
        /// </summary>
        public static zenlelixRigoLibrettoMisure addRigo6(zenlelixComponent component, String Nota)
        { // 6
            zenlelixRigoLibrettoMisure rigo = new zenlelixRigoLibrettoMisure(component);
            rigo.createDataRow();
            rigo.setDefault();
            rigo.Tipo = _ListofTipo[6];
            rigo.Nota = Nota;
            component.addNewObject(rigo);
            return rigo;
        }

        /// <summary>
        /// Only Tipo is set here. loadExternalData fills Contorno, ColoreLinea and TipoLinea on the
        /// returned row.
        /// </summary>
        public static zenlelixRigoLibrettoMisure addRigo7(zenlelixComponent component)
        { // 7
            zenlelixRigoLibrettoMisure rigo = new zenlelixRigoLibrettoMisure(component);
            rigo.createDataRow();
            rigo.setDefault();
            rigo.Tipo = _ListofTipo[7];
            component.addNewObject(rigo);
            return rigo;
        }

        /// <summary>
        /// Kind-8 overload with a quota and an integer Attendibilità; Nord and Est keep their
        /// defaults.
        /// </summary>
        public static zenlelixRigoLibrettoMisure addRigo8(zenlelixComponent component,
            String punto, double quota, int attendibilità, String nota)
        { // 8
            zenlelixRigoLibrettoMisure rigo = new zenlelixRigoLibrettoMisure(component);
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
        /// Kind-8 overload with coordinates and Attendibilità.
        /// </summary>
        public static zenlelixRigoLibrettoMisure addRigo8(zenlelixComponent component,
            String punto, double nord, double est, int attendibilità, String nota)
        { // 8
            zenlelixRigoLibrettoMisure rigo = new zenlelixRigoLibrettoMisure(component);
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
        /// Kind-8 overload with coordinates but no Attendibilità. The call with two doubles and a
        /// string resolves here, not to the quota overload, whose third value is an int.
        /// </summary>
        public static zenlelixRigoLibrettoMisure addRigo8(zenlelixComponent component,
            String punto, double nord, double est, String nota)
        { // 8
            zenlelixRigoLibrettoMisure rigo = new zenlelixRigoLibrettoMisure(component);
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
        /// Kind-9 row: quota, linear and angular precision, Est, version and update type.
        /// </summary>
        public static zenlelixRigoLibrettoMisure addRigo9(zenlelixComponent component,
            double quota, double precL, double precA, double est, String versione, String tipoaggiornamento, String nota)
        { // 9
            zenlelixRigoLibrettoMisure rigo = new zenlelixRigoLibrettoMisure(component);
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

        //------------------------------------------------------------------
        public override bool loadExternalData(String filename)
        //------------------------------------------------------------------
        {
            // A missing file returns false before anything is cleared, so the existing rows
            // survive.
            if (!File.Exists(filename))
                return false;
            // Every type-642 object is removed before the first line is read. From here on, a
            // failed load leaves only the rows added before the failing line.
            component.clearData(642);
            StreamReader sr = new StreamReader(filename);
            String lineData = sr.ReadLine();
            while (lineData != null)
            {
                zenlelixObject rigo = null;
                // Each line is split on '|' with the kind digit in field 0. For example,
                // "1|S1|2|x" gives four fields and becomes a station row with Altezza 2. Numbers
                // are parsed by Convert with the current culture's format, and a malformed number
                // throws instead of returning false.
                String[] s_Data = lineData.Split(new char[] { '|' });
                if (s_Data == null || s_Data.Length == 0)
                {
                    sr.Close();
                    return false;
                }
                // Kind 0 needs at least nine fields. Fields 1 to 8 map in order to date, protocol,
                // comune, foglio, mappali, technician, qualifica and provincia; extra fields are
                // ignored.
                if (s_Data[0].Equals("0") && s_Data.Length >= 9)
                {
                    rigo = addRigo0(component, s_Data[1], s_Data[2], s_Data[3], s_Data[4], s_Data[5], s_Data[6],
                        s_Data[7], s_Data[8]);
                }
                else if (s_Data[0].Equals("1") && s_Data.Length >= 4)
                    rigo = addRigo1(component, s_Data[1], Convert.ToDouble(s_Data[2]),
                        s_Data[3]);
                else if (s_Data[0].Equals("2"))
                {
                    // The field count chooses the kind-2 overload. Seven or more fields use the
                    // long form, with fields 2 to 6 as azimut, zenit, horizontal distance, quota
                    // and note. Five or six fields use the short form, with fields 2 to 4 as
                    // azimut, distance and note. Fewer fields leave rigo null.
                    if (s_Data.Length >= 7)
                        rigo = addRigo2(component, s_Data[1], Convert.ToDouble(s_Data[2]),
                            Convert.ToDouble(s_Data[3]), Convert.ToDouble(s_Data[4]), Convert.ToDouble(s_Data[5]),
                            s_Data[6]);
                    else if (s_Data.Length >= 5)
                        rigo = addRigo2(component, s_Data[1], Convert.ToDouble(s_Data[2]),
                            Convert.ToDouble(s_Data[3]), s_Data[4]);

                }
                else if (s_Data[0].Equals("6") && s_Data.Length >= 2)
                {
                    // Kind 6 takes field 1 as the note; any further fields are ignored.
                    rigo = addRigo6(component, s_Data[1]);
                }
                else if (s_Data[0].Equals("7") && s_Data.Length >= 4)
                {
                    // Field 1 holds a count N and fields 2 to N+1 hold the contour names, joined
                    // with ';'. Field N+2 is a two-letter line code. For example, "7|3|A|B|C|NC"
                    // gives N=3, Contorno "A;B;C", colour Nero and type Continua.
                    rigo = addRigo7(component);
                    // Convert.ToInt16 throws if the count is not numeric or falls outside the
                    // Int16 range.
                    int num = Convert.ToInt16(s_Data[1]);
                    String contorno = "";
                    for (int j = 1; j <= num; j++)
                    {
                        contorno += s_Data[1 + j];
                        if (j < num)
                            contorno += ";";
                    }
                    // The line code sits right after the N names, at index N+2.
                    String linetype = s_Data[1 + num + 1];
                    String colorline = "Nero";
                    String typeline = "Continua";
                    // The code is read only when it has exactly two characters; otherwise colour
                    // and type stay Nero and Continua. In the first character, N, R and V map to
                    // colour names and any other character is stored as itself. In the second, C
                    // maps to Continua and anything else is stored as itself, so "RX" gives Rosso
                    // and "X".
                    if (linetype.Length == 2)
                    {
                        if (linetype[0] == 'N')
                            colorline = "Nero";
                        else if (linetype[0] == 'R')
                            colorline = "Rosso";
                        else if (linetype[0] == 'V')
                            colorline = "Verde";
                        else
                            colorline = linetype[0].ToString();
                        if (linetype[1] == 'C')
                            typeline = "Continua";
                        else
                            typeline = linetype[1].ToString();
                    }
                    (rigo as zenlelixRigoLibrettoMisure).Contorno = contorno;
                    (rigo as zenlelixRigoLibrettoMisure).ColoreLinea = colorline;
                    (rigo as zenlelixRigoLibrettoMisure).TipoLinea = typeline;
                }
                else if (s_Data[0].Equals("8"))
                {
                    // Kind 8 is chosen by field count. More than six fields read fields 2 to 5 as
                    // nord, est, attendibilità and note. Exactly six fields read fields 2 to 4 as
                    // nord, est and note. Otherwise fields 2 to 4 are read as quota, attendibilità
                    // and note.
                    if (s_Data.Length > 6) //versione lunga con nord e est
                        rigo = addRigo8(component, s_Data[1], Convert.ToDouble(s_Data[2]),
                            Convert.ToDouble(s_Data[3]), Convert.ToInt16(s_Data[4]), s_Data[5]);
                    else if (s_Data.Length > 5)
                            rigo = addRigo8(component, s_Data[1], Convert.ToDouble(s_Data[2]),
                             Convert.ToDouble(s_Data[3]), s_Data[4]);
                    else
                      rigo = addRigo8(component, s_Data[1], Convert.ToDouble(s_Data[2]),
                            (int)Convert.ToInt16(s_Data[3]), s_Data[4]);

                }
                else if (s_Data[0].Equals("9") && s_Data.Length >= 8)
                {
                    // Kind 9 needs at least eight fields: fields 1 to 4 are numeric (quota, precL,
                    // precA, est), and fields 5 to 7 are version, update type and note.
                    rigo = addRigo9(component, Convert.ToDouble(s_Data[1]), Convert.ToDouble(s_Data[2]),
                                Convert.ToDouble(s_Data[3]), Convert.ToDouble(s_Data[4]), s_Data[5], s_Data[6], s_Data[7]);
                }
                // A line that produced no row stops the load and returns false. That covers an
                // unknown kind digit, the digits 3 to 5, or too few fields for kinds 0, 1, 2, 6, 7
                // and 9. Rows added earlier remain.
                if (rigo == null)
                {
                    sr.Close();
                    return false;
                }
                lineData = sr.ReadLine();
            }
            sr.Close();
            // True only when every line of the file produced a row.
            return true;
        }
        //------------------------------------------------------------------
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        //------------------------------------------------------------------
        {
            // Only command 1 in mode 0 is changed, with its columns set to the single name Rigo;
            // every other command passes through unchanged.
            if (ac.cmd == 1 && ac.mode == 0)
                ac.columns = "Rigo";
            return ac;
        }

        //------------------------------------------------------------------
        public override Dictionary<String, zenlelixActionCommand> getCommands()
        //------------------------------------------------------------------
        {
            // Commands are keyed by title, and ExecuteAction recognises Elabora by that key.
            Dictionary<String, zenlelixActionCommand> cmds = new Dictionary<String, zenlelixActionCommand>();
            zenlelixActionCommand ac = new zenlelixActionCommand(component, this);
            ac.cmd = 6; // proprieta
            ac.ot_type = zenlelixType();
            ac.objID = ID;
            ac.title = "Proprietà";
            ac.icon = 14;
            ac.bCADView = true;
            ac.bDataListView = true;
            cmds.Add(ac.title, ac);
            // The Disegna command is left out only when the configuration value View2D.Disable is
            // true; it defaults to false.
            if (!zenlelixConfig.getValue("View2D.Disable", false))
            {
                ac = new zenlelixActionCommand(component, this);
                ac.cmd = 5; // disegna
                ac.bNoObjAction = true;
                ac.bListAction = true;
                ac.ot_type = zenlelixType();
                ac.objID = ID;
                ac.title = "Disegna";
                ac.icon = 1058;
                cmds.Add(ac.title, ac);
            }
            ac = new zenlelixActionCommand(component, this);
            ac.bSend2obj = true;
            // Elabora's number depends on how many commands precede it. It is 3 when Disegna is
            // present (Proprietà, Disegna, Elabora) and 2 when the 2D view is disabled.
            ac.cmd = cmds.Count + 1; // elabora
            ac.icon = 1055;
            ac.bNoObjAction = true;
            ac.bListAction = true;
            ac.ot_type = zenlelixType();
            ac.objID = ID;
            ac.title = "Elabora";
            ac.bDataEditView = true;
            ac.bDataListView = true;
            cmds.Add(ac.title, ac);
            return cmds;
        }

        //------------------------------------------------------------------
        public override bool ExecuteAction(Object sender, int action, int param1, int param2, String param3)
        //------------------------------------------------------------------
        {
            // The command set is rebuilt and component.getCommandKey turns the action number back
            // into a title. Only Elabora is handled, returning true; any other action returns
            // false so the caller can handle it.
            if (component.getCommandKey(getCommands(), action).Equals("Elabora"))
            {
                this.elabora();
                return true;
            }

            return false;
        }

        //------------------------------------------------------------------
        public  void  elabora()
        //------------------------------------------------------------------
        {
            // A fresh Libretto is created for each run and given nothing from this row, so the
            // result does not depend on which row received the command.
            Libretto Elabora = new Libretto();
            Elabora.elabora();
       }

        /// proprietà degli oggetti zenlelixRigoLibrettoMisure
         
        #region adZENLELIXGisLib Properties

        #region Input Property

        [DescriptionAttribute("Tipo")]
        [CategoryAttribute(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            // Every property below stores its value under a variable whose name matches the
            // property name. getHideProperties and objStringConverter refer to properties by those
            // same names, so a rename must change all of them together.
            get { return getVarS("Tipo"); }
            set { setVar("Tipo", value); }
        }
        /// <summary>
        /// Edited in the property grid through zenlelixDateTimeEditor.
        /// </summary>
        [Editor(typeof(zenlelixDateTimeEditor), typeof(UITypeEditor))]
        [DescriptionAttribute("Data")]
        [CategoryAttribute(catDati)]
        public DateTime Data
        {
            get { return getVarDateTime("Data"); }
            set { setVar("Data", value); }
        }
        [DescriptionAttribute("Numero di protocollo")]
        [CategoryAttribute(catDati)]
        public string Protocollo
        {
            get { return getVarS("Protocollo"); }
            set { setVar("Protocollo", value); }
        }
        /// <summary>
        /// The find editor calls find with this name, which opens the list of records and writes
        /// the chosen Nominativo back.
        /// </summary>
        [DescriptionAttribute("Tecnico Redattore")]
        [CategoryAttribute(catDati)]
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string Tecnico
        {
            get { return getVarS("Tecnico"); }
            set { setVar("Tecnico", value); }
        }
        [DescriptionAttribute("Punto")]
        [CategoryAttribute(catDati)]
        public string Punto
        {
            get { return getVarS("Punto"); }
            set { setVar("Punto", value); }
        }
        [DescriptionAttribute("Coordinata Nord")]
        [CategoryAttribute(catDati)]
        public double Nord
        {
            get { return getVarD("Nord"); }
            set { setVar("Nord", value); }
        }
        [DescriptionAttribute("Attendibilità")]
        [CategoryAttribute(catDati)]
        public int Attendibilità
        {
            get { return getVarI("Attendibilità"); }
            set { setVar("Attendibilità", value); }
        }
        [DescriptionAttribute("Altezza della stazione")]
        [CategoryAttribute(catDati)]
        public double Altezza
        {
            get { return getVarD("Altezza"); }
            set { setVar("Altezza", value); }
        }
        [DescriptionAttribute("Stazione")]
        [CategoryAttribute(catDati)]
        public string Stazione
        {
            get { return getVarS("Stazione"); }
            set { setVar("Stazione", value); }
        }
        [DescriptionAttribute("Direzione azimutale")]
        [CategoryAttribute(catDati)]
        public double Azimut
        {
            get { return getVarD("Azimut"); }
            set { setVar("Azimut", value); }
        }
        [DescriptionAttribute("Direzione zenitale")]
        [CategoryAttribute(catDati)]
        public double Zenit
        {
            get { return getVarD("Zenit"); }
            set { setVar("Zenit", value); }
        }
        [DescriptionAttribute("Distanza orizzontale")]
        [CategoryAttribute(catDati)]
        public double DistanzaH
        {
            get { return getVarD("DistanzaH"); }
            set { setVar("DistanzaH", value); }
        }
        [DescriptionAttribute("Distanza inclinata")]
        [CategoryAttribute(catDati)]
        public double Distanza
        {
            get { return getVarD("Distanza"); }
            set { setVar("Distanza", value); }
        }
        [DescriptionAttribute("Altezza di mira")]
        [CategoryAttribute(catDati)]
        public double Hmira
        {
            get { return getVarD("Hmira"); }
            set { setVar("Hmira", value); }
        }
        [DescriptionAttribute("Nota")]
        [CategoryAttribute(catDati)]
        public string Nota
        {
            get { return getVarS("Nota"); }
            set { setVar("Nota", value); }
        }
        [DescriptionAttribute("Versione")]
        [CategoryAttribute(catDati)]
        public string Versione
        {
            get { return getVarS("Versione"); }
            set { setVar("Versione", value); }
        }
        [DescriptionAttribute("Tipo di aggiornamento")]
        [DisplayName("Tipo aggiornamento")]
        [CategoryAttribute(catDati)]
        public string TipoAggiornamento
        {
            get { return getVarS("TipoAggiornamento"); }
            set { setVar("TipoAggiornamento", value); }
        }
        [DescriptionAttribute("Comune")]
        [CategoryAttribute(catDati)]
        public string Comune
        {
            get { return getVarS("Comune"); }
            set { setVar("Comune", value); }
        }
        [DescriptionAttribute("Foglio")]
        [CategoryAttribute(catDati)]
        public string Foglio
        {
            get { return getVarS("Foglio"); }
            set { setVar("Foglio", value); }
        }
        [DescriptionAttribute("Mappali")]
        [CategoryAttribute(catDati)]
        public string Mappali
        {
            get { return getVarS("Mappali"); }
            set { setVar("Mappali", value); }
        }
        [DescriptionAttribute("Qualifica")]
        [CategoryAttribute(catDati)]
        public string Qualifica
        {
            get { return getVarS("Qualifica"); }
            set { setVar("Qualifica", value); }
        }
        [DescriptionAttribute("Provincia")]
        [CategoryAttribute(catDati)]
        public string Provincia
        {
            get { return getVarS("Provincia"); }
            set { setVar("Provincia", value); }
        }

        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [DescriptionAttribute("Precisione lineare")]
        [DisplayName("Precisione lineare")]
        [CategoryAttribute(catDati)]
        public double PrecisioneL
        {
            get { return getVarD("PrecisioneL"); }
            set { setVar("PrecisioneL", value); }
        }

        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [DescriptionAttribute("Precisione angolare")]
        [DisplayName("Precisione angolare")]
        [CategoryAttribute(catDati)]
        public double PrecisioneA
        {
            get { return getVarD("PrecisioneA"); }
            set { setVar("PrecisioneA", value); }
        }

        [SdMAttribute(uSdM.m , uSdM.m )]
        [DescriptionAttribute("Est")]
        [DisplayName("Est")]
        [CategoryAttribute(catDati)]
        public double Est
        {
            get { return getVarD("Est"); }
            set { setVar("Est", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DescriptionAttribute("Quota sul livello medio del mare")]
        [DisplayName("Quota media")]
        [CategoryAttribute(catDati)]
        public double Quota
        {
            get { return getVarD("Quota"); }
            set { setVar("Quota", value); }
        }
        /// <summary>
        /// Holds the contour names joined by ';', as built from a kind-7 line. It has no category
        /// attribute.
        /// </summary>
        [DescriptionAttribute("Definizione del contorno")]
        public string Contorno
        {
            get { return getVarS("Contorno"); }
            set { setVar("Contorno", value); }
        }
        /// <summary>
        /// Filled from the second character of a kind-7 line code. Its converter returns no values
        /// for this name, so the drop-down list is empty.
        /// </summary>
        [DescriptionAttribute("Tipo della linea")]
        [DisplayName("Tipo linea")]
        [CategoryAttribute(catLinee)]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoLinea
        {
            get { return getVarS("TipoLinea"); }
            set { setVar("TipoLinea", value); }
        }
        /// <summary>
        /// Filled from the first character of a kind-7 line code, as Nero, Rosso, Verde or the raw
        /// character.
        /// </summary>
        [DescriptionAttribute("Colore della linea")]
        [DisplayName("Colore linea")]
        [CategoryAttribute(catLinee)]
        [TypeConverter(typeof(objStringConverter))]
        public string ColoreLinea
        {
            get { return getVarS("ColoreLinea"); }
            set { setVar("ColoreLinea", value); }
        }
        /// <summary>
        /// Read-only text rebuilt from the other fields on every read, with fields joined by '|'
        /// and numbers formatted by ToString in the current culture. For example, Stazione "S1",
        /// Altezza 1.5 and Nota "x" give "1|S1|1.5|x" when '.' is the decimal separator. Kind 0
        /// emits only date, protocol, comune, foglio and mappali. Kinds 7 and 8 emit only the digit
        /// and a '|', and any other kind gives an empty string.
        /// </summary>
        [DescriptionAttribute("Rigo libretto")]
        public string Rigo
        {
            get
            {
                string val = "";

                if (Tipo.StartsWith("0"))
                    val = "0|" + Data.ToString("ddMMyyyy") + "|" + Protocollo + "|" + Comune + "|" + Foglio + "|" + Mappali;
                else if (Tipo.StartsWith("1"))
                    val = "1|" + Stazione + "|" + Altezza.ToString() + "|" + Nota;
                else if (Tipo.StartsWith("2"))
                    val = "2|" + Punto + "|" + Azimut.ToString() + "|" + Zenit.ToString() + "|" + DistanzaH.ToString() + "|" + Quota.ToString() + "|" + Nota;
                else if (Tipo.StartsWith("6"))
                    val = "6|" + Nota;
                else if (Tipo.StartsWith("7"))
                    val = "7|";
                else if (Tipo.StartsWith("8"))
                    val = "8|";
                else if (Tipo.StartsWith("9"))
                    val = "9|" + Quota.ToString() + "|" + PrecisioneL.ToString() + "|" + PrecisioneA.ToString() + "|" + Est.ToString();

                // The text is stored under the variable Rigo, and whatever setVarS returns becomes
                // the property's value.
                return setVarS("Rigo", val);
            }
        }
        #endregion

        #endregion

        #region Metodi OpenGL

        /// <summary>
        /// Draw OpenGL
        /// </summary>
        /// <param name="mode"></param>
        public override void draw(zenlelixDrawMode mode)
        {
            component.getDrawObject(mode.view);
            // This object's layer is created in the foreground colour and made current. The
            // previous layer name is kept so it can be restored afterwards, which keeps later
            // drawing off this layer.
            mode.view.addLayer(getLayerName(mode), zenlelixColor.foreground, 0, true);
            string curLayer = mode.view.changeLayer(getLayerName(mode));
            // Only draw mode 0 renders anything; in other modes the layer is still added and
            // switched but nothing is drawn.
            if (mode.drawmode == 0) // normale
            {
                drawStazioni(mode);
                drawAllineamenti(mode);
            }
            mode.view.changeLayer(curLayer);
        }

        public void drawStazioni(zenlelixDrawMode mode)
        {
            // Each type-512 object is cast to zenlelixLMStazioneCelerimetrica and drawn. Then the
            // type-517 observations whose Stazione equals that station's Punto are drawn, so
            // observations with no matching station are never drawn. A null result from getObjects
            // skips that level.
            zenlelixObject[] stazioni = component.getObjects(512);
            if (!object.Equals(stazioni, null))
            {
                // The loop counter runs from 1 to Length and indexes with i - 1, so every element
                // is visited once.
                for (int i = 1; i <= stazioni.Length; i++)
                {
                    zenlelixLMStazioneCelerimetrica stazione = (zenlelixLMStazioneCelerimetrica)stazioni[i - 1];
                    stazione.draw(mode);
                    zenlelixObject[] osservazioni = component.getObjects(517, "Stazione", stazione.Punto);
                    if (!object.Equals(osservazioni, null))
                    {
                        for (int j = 1; j <= osservazioni.Length; j++)
                        {
                            ((zenlelixLMOsservazioneCelerimetrica)osservazioni[j - 1]).draw(mode);
                        }
                    }
                }
            }
        }
        public void drawAllineamenti(zenlelixDrawMode mode)
        {
            // Alignments of type 525 are drawn, each followed by the type-526 squares whose
            // Allineamento equals the alignment's Nome. A null result from getObjects skips that
            // level.
            zenlelixObject[] allineamenti = component.getObjects(525);
            if (!object.Equals(allineamenti, null))
            {
                for (int i = 1; i <= allineamenti.Length; i++)
                {
                    zenlelixLMAllineamento allineamento = (zenlelixLMAllineamento)allineamenti[i - 1];
                    allineamento.draw(mode);
                    // Squares are matched to their alignment by name, so squares whose
                    // Allineamento matches no alignment's Nome are not drawn.
                    zenlelixObject[] squadri = component.getObjects(526, "Allineamento", allineamento.Nome);
                    if (!object.Equals(squadri, null))
                    {
                        for (int j = 1; j <= squadri.Length; j++)
                        {
                            ((zenlelixLMSquadro)squadri[j - 1]).draw(mode);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
