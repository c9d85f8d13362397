/*
 * Keeps two kinds of building-site records as named variables read and written through the base
 * getVar and setVar calls. csiRegistrazioniCantiere is a property-grid form: Tipo picks one of
 * four kinds, getHideProperties hides the groups of the other kinds, find fills item codes from
 * selection lists, and calc pulls unit costs from the linked worker, equipment or material. Its
 * Registra command walks the period from DataIni to DataEnd and creates one daily record per
 * weekday through the add methods of the matching registration class. csiRilevazioneCantiere is a
 * daily summary row of costs and payments per category, created through its static add, which also
 * works out the totals. Its four detail commands open table views of these rows, and
 * checkActionCommand picks the columns shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    /*
     * 
     * 
     *        COMMON
     * 
     * 
     */
    public class csiRegistrazioniCantiere : csiObject
    {
        #region Common

        /// <summary>
        /// Category captions group the properties in the property grid, which orders categories
        /// alphabetically, so the letter and number prefixes keep Registrazione first and then the
        /// four kinds A.1 to A.4.
        /// </summary>
        public const string catRegistrazione = "A) Registrazione";
        public const string catAddetti = "A.1) Addetti";
        public const string catAttrezzature = "A.2) Attrezzature";
        public const string catMateriali = "A.3) Materiali";
        public const string catEventi = "A.4) Eventi";

        /// <summary>
        /// These are the values Tipo can take, offered as a drop-down by objStringConverter. The
        /// first entry, Addetti, is the fallback passed to getCheckString. The strings must match
        /// the literals compared in getHideProperties and ExecuteAction exactly: any other Tipo
        /// value hides all four kind groups and makes Registra create nothing.
        /// </summary>
        public static string[] _ListofTipo = new string[] { "Addetti", "Attrezzature", "Materiali", "Eventi" };

        /// <summary>
        /// Creatore da component
        /// </summary>
        /// <param name="component"></param>
        public csiRegistrazioniCantiere(csiComponent component) : base(component, 0) { }

        /// <summary>
        /// Creatore da component, indice
        /// </summary>
        /// <param name="component"></param>
        /// <param name="index"></param>
        public csiRegistrazioniCantiere(csiComponent component, int index) : base(component, index) { init(); }

        /// <summary>
        /// Creatore da component, indice, opzione di inizializzazione
        /// </summary>
        /// <param name="component"></param>
        /// <param name="index"></param>
        /// <param name="bInit"></param>
        public csiRegistrazioniCantiere(csiComponent component, int index, bool bInit) : base(component, index)
        {
            // The one-argument constructor never calls init and the two-argument one always does;
            // this one leaves the choice to the caller.
            if (bInit) init();
        }

        /// <summary>
        /// Definizione valori di default per modifica variabili (se necessario)
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
        }
        /// <summary>
        /// Inizializzazione del valore delle variabili 
        /// </summary>
        public override void init()
        {
            // chiamata della funzione init built-in
            base.init();
        }
        #endregion

        #region csiObject

        #region Generalita

        /// <summary>
        /// Definizione del nome dell'oggetto
        /// </summary>
        /// <returns>Ritorna il nome dell'oggetto</returns>
        public override string objectName()
        {
            return "RegistrazioniCantiere";
        }
        /// <summary>
        /// Definizione del codice CSI Monitoring
        /// </summary>
        /// <returns></returns>
        public override int csiType()
        {
            // The base framework uses this type code for the object kind, and getCommands copies
            // it into each command's ot_type.
            return 360;
        }
        /// <summary>
        /// Definizione del codice dell'icona associata all'oggetto
        /// </summary>
        /// <param name="mode">Informazioni addizionali</param>
        /// <returns>Codice dell'icona associata all'oggetto</returns>
        public override int getIcon(int mode)
        {
            return 478;
        }

        /// <summary>
        /// Definisce se l'oggetto può essere presetnte solo in un elemento
        /// </summary>
        /// <returns></returns>
        public override bool isSingle()
        {
            return true;
        }

        /// <summary>
        /// Ricerca degli elementi collegati all'oggetto
        /// </summary>
        /// <param name="sender">Oggetto chiamante</param>
        /// <param name="varname"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override string find(object sender, string varname, string value)
        {
            // Each branch opens a selection list for one item kind and returns the Codice of the
            // picked item. If nothing is picked it returns an empty string rather than the current
            // value. Any varname other than these four gets value back unchanged.
            if (varname.Equals("Addetto"))
            {
                // selezione diretta da lista
                csiAddetto o = (csiAddetto)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 363, "", true);
                if (!object.Equals(o, null))
                    return o.Codice;
                return "";
            }
            if (varname.Equals("Attrezzatura"))
            {
                // selezione diretta da lista
                csiAttrezzatura o = (csiAttrezzatura)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 318, "", true);
                if (!object.Equals(o, null))
                    return o.Codice;
                return "";
            }
            if (varname.Equals("Materiale"))
            {
                // selezione diretta da lista
                csiMateriale o = (csiMateriale)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 227, "", true);
                if (!object.Equals(o, null))
                    return o.Codice;
                return "";
            }
            // The activity code picked here ends up in Lavorazione, which ExecuteAction copies
            // onto every record it creates.
            if (varname.Equals("Lavorazione"))
            {
                // selezione diretta da lista
                csiActivity o = (csiActivity)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 310, "", true);
                if (!object.Equals(o, null))
                    return o.Codice;
                return "";
            }

            return value;
        }
        /// <summary>
        /// Calcolo di un valore variabile relativa all'oggetto
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="varname"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override double calc(object sender, string varname, double value)
        {
            // Fills the cost fields that carry edsCalcObjectEditor from the linked item: cOrd from
            // the worker's CostoOrd, and CostoAtt and CostoMat from the item's Costo. When no item
            // is linked (its code is empty or "0") or the lookup returns null, the incoming value
            // comes back unchanged.
            if (varname.Equals("cOrd"))
            {
                // costo dell'addetto
                csiAddetto a = getAddetto();
                if (!object.Equals(a, null))
                    return a.CostoOrd;
                return value;
            }
            if (varname.Equals("CostoAtt"))
            {
                // costo dell'attezzatura
                csiAttrezzatura obj = getAttrezzatura();
                if (!object.Equals(obj, null))
                    return obj.Costo;
                return value;
            }
            if (varname.Equals("CostoMat"))
            {
                // costo del materiale
                csiMateriale obj = getMateriale();
                if (!object.Equals(obj, null))
                    return obj.Costo;

                return value;
            }

            return value;
        }
        /// <summary>
        /// Dichiara nome tag delle proprietà da nascondere dalla vista delle proprietà
        /// </summary>
        /// <returns></returns>
        public override string[] getHideProperties()
        {
            // Collects the names of every group that does not match Tipo. For example, with Tipo
            // "Materiali" it returns eight names: Addetto, hOrd, cOrd, Attrezzatura, UdmAtt,
            // QtaAtt, CostoAtt and Evento. The four material fields stay visible. Tipo, the dates
            // and Lavorazione are never hidden.
            List<string> L = new List<string>();

            if (!this.Tipo.Equals("Addetti"))
                L.AddRange(new string[] { "Addetto", "hOrd", "cOrd" });
            if (!this.Tipo.Equals("Attrezzature"))
                L.AddRange(new string[] { "Attrezzatura", "UdmAtt", "QtaAtt", "CostoAtt" });
            if (!this.Tipo.Equals("Materiali"))
                L.AddRange(new string[] { "Materiale", "UdmMat", "QtaMat", "CostoMat" });
            if (!this.Tipo.Equals("Eventi"))
                L.AddRange(new string[] { "Evento" });

            return L.ToArray();
        }
        #endregion
        #region Comandi
        /// <summary>
        /// Predispone il comando proprietario
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Starts from the base command set, or from an empty dictionary when the base returns
            // null, and appends Registra to it.
            Dictionary<string, csiActionCommand> C = base.getCommands();
            if (object.Equals(C, null))
                C = new Dictionary<string, csiActionCommand>();

            csiActionCommand a;

            a = new csiActionCommand(component, this);
            a.bSend2obj = true;
            // The command number follows the base commands: with three base commands, Registra
            // gets 4. Titles are the dictionary keys, so a base command already titled Registra
            // would make Add throw ArgumentException.
            a.cmd = C.Count + 1;
            a.icon = 85;
            a.ot_type = this.csiType();
            a.title = "Registra";
            a.bDataEditView = true;
            C.Add(a.title, a);


            return C;
        }
        /// <summary>
        /// Esecuzione del comando
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="action"></param>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <returns></returns>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Base commands get the first chance. Only when the base reports the action as
            // unhandled is the title matched here.
            if (base.ExecuteAction(sender, action, param1, param2, param3))
                return true;

            // The action number is turned back into its command title. Matching is by substring,
            // so any title containing Registra runs this branch.
            string cmdName = component.getCommandKey(getCommands(), action);
            if (cmdName.Contains("Registra"))
            {
                // registra
                if (this.Tipo.Equals("Addetti"))
                {
                    // Walks one day at a time from DataIni to DataEnd inclusive, skips Saturdays
                    // and Sundays, and adds one worker record per remaining day with hOrd hours at
                    // cOrd. For example, Friday to the following Tuesday gives three records:
                    // Friday, Monday and Tuesday. The comparison includes the time of day, so
                    // DataIni Monday 09:00 with DataEnd Wednesday 00:00 covers only Monday and
                    // Tuesday. An end date before the start date creates no records.
                    for (DateTime dt = this.DataIni; dt <= this.DataEnd; dt = dt.AddDays(1))
                        if (dt.DayOfWeek != DayOfWeek.Saturday && dt.DayOfWeek != DayOfWeek.Sunday)
                        {
                            // The new record comes only from csiRegistrazioneAddettoCantiere.add.
                            // A null result is skipped rather than changed.
                            csiRegistrazioneAddettoCantiere o = csiRegistrazioneAddettoCantiere.add(component, dt, Addetto, hOrd, cOrd, 0, 0, 0);
                            if (!object.Equals(o, null))
                            {
                                // Lavorazione is copied only when it is set, so an empty value
                                // leaves the new record as add made it.
                                if (!Lavorazione.Equals(""))
                                    o.Lavorazione = Lavorazione;
                            }
                        }

                }
                else
                {
                    if (this.Tipo.Equals("Attrezzature"))
                    {
                        for (DateTime dt = this.DataIni; dt <= this.DataEnd; dt = dt.AddDays(1))
                            if (dt.DayOfWeek != DayOfWeek.Saturday && dt.DayOfWeek != DayOfWeek.Sunday)
                            {
                                // Uses the same weekday walk for equipment. Each day gets the full
                                // QtaAtt and CostoAtt as entered, not a share of them: five
                                // weekdays with QtaAtt 2 give five records of 2 each.
                                csiRegistrazioneAttrezzaturaCantiere o = csiRegistrazioneAttrezzaturaCantiere.add(component, dt, Attrezzatura, QtaAtt, CostoAtt);
                                if (!object.Equals(o, null))
                                {
                                    if (!Lavorazione.Equals(""))
                                        o.Lavorazione = Lavorazione;
                                }
                            }

                    }
                    else
                    {
                        if (this.Tipo.Equals("Materiali"))
                        {
                            for (DateTime dt = this.DataIni; dt <= this.DataEnd; dt = dt.AddDays(1))
                                if (dt.DayOfWeek != DayOfWeek.Saturday && dt.DayOfWeek != DayOfWeek.Sunday)
                                {
                                    // Uses the same weekday walk for materials. Every day's record
                                    // repeats QtaMat and CostoMat unchanged.
                                    csiRegistrazioneMaterialeCantiere o = csiRegistrazioneMaterialeCantiere.add(component, dt, Materiale, QtaMat, CostoMat);
                                    if (!object.Equals(o, null))
                                    {
                                        if (!Lavorazione.Equals(""))
                                            o.Lavorazione = Lavorazione;
                                    }
                                }

                        }
                        else
                        {
                            if (this.Tipo.Equals("Eventi"))
                            {
                                for (DateTime dt = this.DataIni; dt <= this.DataEnd; dt = dt.AddDays(1))
                                    if (dt.DayOfWeek != DayOfWeek.Saturday && dt.DayOfWeek != DayOfWeek.Sunday)
                                    {
                                        // evento
                                    }
                            }
                        }
                    }

                }
                // Returns true for any Registra action, even when Tipo matches no kind or the
                // period is empty and nothing was created.
                return true;
            }
            // false tells the caller that the action was neither a base command nor Registra.
            return false;
        }
        #endregion
        #endregion

        #region methods

        /// <summary>
        /// Ritorna l'oggetto addetto collegata
        /// </summary>
        /// <returns></returns>
        public csiAddetto getAddetto()
        {
            // An empty code and "0" both mean no worker is linked, and null is returned without a
            // lookup. Otherwise the worker is searched under list type 363 by its Nominativo
            // field, using the stored Addetto value.
            if (Addetto.Equals("") || Addetto.Equals("0"))
                return null;
            return (csiAddetto)component.getObject(363, "Nominativo", Addetto);

        }
        /// <summary>
        /// Ritorna l'oggetto attrezzatura collegata
        /// </summary>
        /// <returns></returns>
        public csiAttrezzatura getAttrezzatura()
        {
            if (Attrezzatura.Equals("") || Attrezzatura.Equals("0"))
                return null;
            // Equipment is looked up by Codice under 318, the same list type that find shows for
            // Attrezzatura.
            return (csiAttrezzatura)component.getObject(318, "Codice", Attrezzatura);

        }
        /// <summary>
        /// Ritorna l'oggetto materiale collegata
        /// </summary>
        /// <returns></returns>
        public csiMateriale getMateriale()
        {
            if (Materiale.Equals("") || Materiale.Equals("0"))
                return null;
            // Materials are looked up by Codice under 227, matching the list find shows for
            // Materiale. Empty or "0" gives null, as for the other two lookups.
            return (csiMateriale)component.getObject(227, "Codice", Materiale);

        }

        /// <summary>
        /// Turns a string property into a fixed drop-down in the property grid. Because standard
        /// values are supported and exclusive, only listed entries can be chosen.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            /// <summary>
            /// Definisce il valore per abilitare la lista fonte
            /// </summary>
            /// <param name="context"></param>
            /// <returns></returns>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Definisce il valore per escludere valori non ammessi
            /// </summary>
            /// <param name="context"></param>
            /// <returns></returns>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Costruisce elenco valori
            /// </summary>
            /// <param name="context"></param>
            /// <returns></returns>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only a property named Tipo gets a list. For any other property this returns
                // null.
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofTipo);
                return null;
            }
        }
        #endregion

        #region properties

        /// <summary>
        /// Informazione relativa alla tipologia della registrazione
        /// </summary>
        [DisplayName("Tipo di registrazione"), Description("Tipo"), Category(catRegistrazione), TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Tipo
        {
            // The getter hands the first kind, Addetti, to getCheckString as the fallback. The
            // setter stores whatever string it is given.
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            set { setVar("Tipo", value); }
        }

        /// <summary>
        /// Informazione relativa all'inizio del periodo della registrazione
        /// </summary>
        [Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor)), DisplayName("Inizio periodo"), Description("Data"), Category(catRegistrazione)]
        public DateTime DataIni
        {
            // DataIni and DataEnd bound the inclusive weekday walk in ExecuteAction. Nothing here
            // makes DataIni come before DataEnd.
            get { return getVarDateTime("DataIni"); }
            set { setVar("DataIni", value); }
        }
        /// <summary>
        /// Informazione relativa alla fine del periodo di registrazione
        /// </summary>
        [Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor)), DisplayName("Fine periodo"), Description("Data"), Category(catRegistrazione)]
        public DateTime DataEnd
        {
            get { return getVarDateTime("DataEnd"); }
            set { setVar("DataEnd", value); }
        }

        /// <summary>
        /// Informazione relativa alla lavorazione
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)), Description("Lavorazione"), Category(catRegistrazione)]
        public string Lavorazione
        {
            // An optional activity code filled through find. When it is not empty, it is stamped
            // on every record Registra creates.
            get { return getVarS("Lavorazione"); }
            set { setVar("Lavorazione", value); }
        }
        /// <summary>
        /// Informazione relativa all'addetto
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)), Description("Addetto"), Category(catAddetti)]
        public string Addetto
        {
            // The worker key as stored. getAddetto treats empty and "0" as no worker.
            get { return getVarS("Addetto"); }
            set { setVar("Addetto", value); }
        }
        /// <summary>
        /// Informazioni relative al tempo lavorato
        /// </summary>
        [DisplayName("Ore al giorno"), Description("Numero di ore ordinarie per ogni giorno lavorativo del periodo"), Category(catAddetti)]
        public double hOrd
        {
            // Hours per weekday, passed unchanged to every daily worker record.
            get { return getVarD("hOrd"); }
            set { setVar("hOrd", value); }
        }

        /// <summary>
        /// Informazioni relative al tempo lavorato
        /// </summary>
        [DisplayName("costo ore"), Description("Costo unitario ore ordinarie"), Category(catAddetti), Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        public double cOrd
        {
            // The hourly cost passed to each daily worker record. calc can refresh it from the
            // linked worker's CostoOrd.
            get { return getVarD("cOrd"); }
            set { setVar("cOrd", value); }
        }

        /// <summary>
        /// Informazione relativa all'attrezzatura
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)), Description("Attrezzatura"), Category(catAttrezzature)]
        public string Attrezzatura
        {
            get
            {
                string S = getVarS("Attrezzatura");
                return S;
            }
            set { string S = getVarS("Attrezzatura"); setVar("Attrezzatura", value); }
        }
        /// <summary>
        /// Informazioni relative all'attrezzatura
        /// </summary>
        [DisplayName("Udm"), Description("Unità di misura"), Category(catAttrezzature)]
        public string UdmAtt
        {
            // A read-only derived field. Each read writes the linked equipment's Udm through
            // setVarS and returns the result; with no equipment linked, the stored unit is set to
            // empty.
            get
            {
                csiAttrezzatura o = getAttrezzatura();
                if (!object.Equals(o, null))
                    return setVarS("UdmAtt", o.Udm);
                return setVarS("UdmAtt", "");
            }
        }
        /// <summary>
        /// Informazioni relative all'attrezzatura
        /// </summary>
        [DisplayName("Quantità"), Description("Quantità utilizzata"), Category(catAttrezzature)]
        public double QtaAtt
        {
            // The quantity copied into every daily equipment record.
            get { return getVarD("QtaAtt"); }
            set { setVar("QtaAtt", value); }
        }

        /// <summary>
        /// Informazioni relative al costo
        /// </summary>
        [DisplayName("Costo"), Description("Costo applicato per la quantità utilizzata"), Category(catAttrezzature), Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        public double CostoAtt
        {
            // The equipment cost copied into every daily record. calc can take it from the linked
            // equipment's Costo.
            get { return getVarD("CostoAtt"); }
            set { setVar("CostoAtt", value); }
        }
        /// <summary>
        /// Informazione relativa al materiale
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)), Description("Materiale"), Category(catMateriali)]
        public string Materiale
        {
            get
            {
                string S = getVarS("Materiale");
                return S;
            }
            set { string S = getVarS("Materiale"); setVar("Materiale", value); }
        }
        /// <summary>
        /// Informazioni relative al materiale
        /// </summary>
        [DisplayName("Udm"), Description("Unità di misura"), Category(catMateriali)]
        public string UdmMat
        {
            // Works like UdmAtt for the linked material: each read stores and returns its Udm, or
            // an empty string when no material is linked.
            get
            {
                csiMateriale o = getMateriale();
                if (!object.Equals(o, null))
                    return setVarS("UdmMat", o.Udm);
                return setVarS("UdmMat", "");
            }
        }
        /// <summary>
        /// Informazioni relative al materiale
        /// </summary>
        [DisplayName("Quantità"), Description("Quantità utilizzata"), Category(catMateriali)]
        public double QtaMat
        {
            // The quantity copied into every daily material record.
            get { return getVarD("QtaMat"); }
            set { setVar("QtaMat", value); }
        }

        /// <summary>
        /// Informazioni relative al costo
        /// </summary>
        [DisplayName("Costo"), Description("Costo applicato per la quantità utilizzata"), Category(catMateriali), Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        public double CostoMat
        {
            // The material cost copied into every daily record. calc can take it from the linked
            // material's Costo.
            get { return getVarD("CostoMat"); }
            set { setVar("CostoMat", value); }
        }
        /// <summary>
        /// Informazione relativa all'evento
        /// </summary>
        [Description("Evento"), Category(catEventi)]
        public string Evento
        {
            get { return getVarS("Evento"); }
            set { setVar("Evento", value); }
        }


        #endregion
    }

    /// <summary>
    /// A daily site summary row holding hours, per-category costs and payments, and their totals.
    /// Rows are made through the static add. The four commands open table views of these rows.
    /// </summary>
    public class csiRilevazioneCantiere : csiObject
    {

        /// <summary>
        /// Creatore da component
        /// </summary>
        /// <param name="component"></param>
        public csiRilevazioneCantiere(csiComponent component) : base(component, 0) { }
        /// <summary>
        /// Creatore da component, indice
        /// </summary>
        /// <param name="component"></param>
        /// <param name="index"></param>
        public csiRilevazioneCantiere(csiComponent component, int index) : base(component, index) { init(); }
        /// <summary>
        /// Creatore da component, indice, opzione di inizializzazione
        /// </summary>
        /// <param name="component"></param>
        /// <param name="index"></param>
        /// <param name="bInit"></param>
        public csiRilevazioneCantiere(csiComponent component, int index, bool bInit) : base(component, index)
        {
            // The bInit form lets the caller skip init; the two-argument constructor, used by add,
            // always runs it.
            if (bInit) init();
        }

        /// <summary>
        /// Definizione valori di default per modifica variabili (se necessario)
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
        }
        /// <summary>
        /// Inizializzazione del valore delle variabili 
        /// </summary>
        public override void init()
        {
            // chiamata della funzione init built-in
            base.init();
        }

        #region Generalita

        /// <summary>
        /// Definizione del nome dell'oggetto
        /// </summary>
        /// <returns>Ritorna il nome dell'oggetto</returns>
        public override string objectName()
        {
            return "RilevazioneCantiere";
        }
        /// <summary>
        /// Definizione del codice CSI Monitoring
        /// </summary>
        /// <returns></returns>
        public override int csiType()
        {
            // This type code is passed both as ot_type and as the list type to ShowListEditorMode
            // in ExecuteAction.
            return 374;
        }
        /// <summary>
        /// Definizione del codice dell'icona associata all'oggetto
        /// </summary>
        /// <param name="mode">Informazioni addizionali</param>
        /// <returns>Codice dell'icona associata all'oggetto</returns>
        public override int getIcon(int mode)
        {
            return 478;
        }
        /// <summary>
        /// Predispone il comando proprietario
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Appends four detail commands after the base ones. Each takes C.Count + 1 at the
            // moment it is built, so with no base commands they are numbered 1 to 4, in the order
            // written. All four are available in both the edit view and the list view.
            Dictionary<string, csiActionCommand> C = base.getCommands();
            if (object.Equals(C, null))
                C = new Dictionary<string, csiActionCommand>();

            csiActionCommand a;

            a = new csiActionCommand(component, this);
            a.bSend2obj = true;
            a.cmd = C.Count + 1;
            a.icon = 452;
            a.ot_type = this.csiType();
            a.title = "Dettaglio manodopera";
            a.bDataEditView = true;
            a.bDataListView = true;
            a.bNoObjAction = true;
            C.Add(a.title, a);

            a = new csiActionCommand(component, this);
            a.bSend2obj = true;
            a.cmd = C.Count + 1;
            a.icon = 1181;
            a.ot_type = this.csiType();
            a.title = "Dettaglio materiali";
            a.bDataEditView = true;
            a.bDataListView = true;
            a.bNoObjAction = true;
            C.Add(a.title, a);

            a = new csiActionCommand(component, this);
            a.bSend2obj = true;
            a.cmd = C.Count + 1;
            a.icon = 1148;
            a.ot_type = this.csiType();
            a.title = "Dettaglio attrezzature";
            a.bDataEditView = true;
            a.bDataListView = true;
            a.bNoObjAction = true;
            C.Add(a.title, a);

            a = new csiActionCommand(component, this);
            a.bSend2obj = true;
            a.cmd = C.Count + 1;
            a.icon = 1190;
            a.ot_type = this.csiType();
            a.title = "Dettaglio lavori";
            a.bDataEditView = true;
            a.bDataListView = true;
            a.bNoObjAction = true;
            C.Add(a.title, a);


            return C;
        }
        /// <summary>
        /// Esecuzione del comando
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="action"></param>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <returns></returns>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // This class tests its own commands before the base class, the reverse of
            // csiRegistrazioniCantiere.ExecuteAction. A base command whose title contains one
            // of these words would be taken here.
            string cmdName = component.getCommandKey(getCommands(), action);
            // Matches on a lowercase word from each title, tested in this order. Each word appears
            // in only one of the four titles.
            if (cmdName.Contains("manodopera"))
            {
                // apre una visualizzazione in tabella
                csiActionCommand.ShowListEditorMode(component, this, csiType(), "Rilevazione addetti", 1);
                return true;
            }
            if (cmdName.Contains("materiali"))
            {
                // apre una visualizzazione in tabella
                csiActionCommand.ShowListEditorMode(component, this, csiType(), "Rilevazione materiali", 2);
                return true;
            }
            if (cmdName.Contains("attrezzature"))
            {
                // apre una visualizzazione in tabella
                csiActionCommand.ShowListEditorMode(component, this, csiType(), "Rilevazione attrezzature", 3);
                return true;
            }
            if (cmdName.Contains("lavori"))
            {
                // apre una visualizzazione in tabella
                csiActionCommand.ShowListEditorMode(component, this, csiType(), "Rilevazione lavori", 4);
                return true;
            }

            // Anything not matched here falls through to the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Only a command numbered 1 gets its columns set here, chosen by ac.mode. Mode 0 lists
        /// every cost and payment with both totals. Modes 1 to 4 keep just hours, materials,
        /// equipment or work respectively. Any other cmd, or any mode outside 0 to 4, returns ac
        /// unchanged.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {

            if (ac.cmd == 1) // dettaglio manodopera
            {
                // Columns are semicolon-separated names of this class's properties. Data and
                // Lavorazioni appear in every set.
                if (ac.mode == 0)
                    ac.columns = "Data;h;costoh;pagh;costoMat;pagMat;costoAtt;pagAtt;costoLav;pagLav;costo;pagamento;Lavorazioni";
                else if (ac.mode == 1)
                    ac.columns = "Data;h;costoh;pagh;Lavorazioni";
                else if (ac.mode == 2)
                    ac.columns = "Data;costoMat;pagMat;Lavorazioni";
                else if (ac.mode == 3)
                    ac.columns = "Data;costoAtt;pagAtt;Lavorazioni";
                else if (ac.mode == 4)
                    ac.columns = "Data;costoLav;pagLav;Lavorazioni";

            }

            return ac;
        }
        /// <summary>
        /// Builds, fills and registers one summary row. The two totals are worked out here from the
        /// parts passed in.
        /// </summary>
        public static csiRilevazioneCantiere add(csiComponent component, DateTime data, double h, double costoh, double costoMat, double costoAtt, double costoLav, double pagh, double pagMat, double pagAtt, double pagLav)
        {
            // Index 0 goes through the two-argument constructor, so init runs before the row is
            // created.
            csiRilevazioneCantiere o = new csiRilevazioneCantiere(component, 0);
            // The data row is created and defaults applied before any field is set. The object
            // reaches component.addNewObject only after every field holds its final value.
            o.createDataRow();
            o.setDefault();
            o.Data = data;
            o.h = h;
            o.costoh = costoh;
            o.costoMat = costoMat;
            o.costoAtt = costoAtt;
            o.costoLav = costoLav;
            // For example, costoh 100, costoMat 50, costoAtt 30 and costoLav 20 give a costo of
            // 200.
            o.costo = costoh + costoMat + costoAtt + costoLav;
            o.pagh = pagh;
            o.pagMat = pagMat;
            o.pagAtt = pagAtt;
            o.pagLav = pagLav;
            // The payment total is summed the same way: pagh 80, pagMat 50, pagAtt 0 and pagLav 20
            // give a pagamento of 150.
            o.pagamento = pagh + pagMat + pagAtt + pagLav;
            // The object is returned after registration, so the caller can still set fields that
            // add leaves alone, such as Lavorazioni.
            component.addNewObject(o);
            return o;

        }
        #endregion

        #region csiObject
        #endregion

        #region properties
        /// <summary>
        /// Every property of this class uses the literal category "A) Generale" rather than the
        /// constants of csiRegistrazioniCantiere.
        /// </summary>
        [Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor)), Description("Data"), Category("A) Generale")]
        public DateTime Data
        {
            get { return getVarDateTime("Data"); }
            set { setVar("Data", value); }
        }

        /// <summary>
        /// Total hours for the day. It is shown with costoh and pagh in the manodopera view.
        /// </summary>
        [DisplayName("Ore lavorate"), Description("Numero di ore manodopera"), Category("A) Generale")]
        public double h
        {
            get { return getVarD("h"); }
            set { setVar("h", value); }
        }
        [DisplayName("Costo manodopera"), Description("costo totale manodopera"), Category("A) Generale")]
        public double costoh
        {
            get { return getVarD("costoh"); }
            set { setVar("costoh", value); }
        }
        [DisplayName("Pagamento manodopera"), Description("pagamento manodopera"), Category("A) Generale")]
        public double pagh
        {
            get { return getVarD("pagh"); }
            set { setVar("pagh", value); }
        }

        [DisplayName("Costo materiali"), Description("costo totale materiali"), Category("A) Generale")]
        public double costoMat
        {
            get { return getVarD("costoMat"); }
            set { setVar("costoMat", value); }
        }
        [DisplayName("Pagamento materiali"), Description("pagamento materiali"), Category("A) Generale")]
        public double pagMat
        {
            get { return getVarD("pagMat"); }
            set { setVar("pagMat", value); }
        }

        [DisplayName("Costo attrezzature"), Description("costo totale attrezzature"), Category("A) Generale")]
        public double costoAtt
        {
            get { return getVarD("costoAtt"); }
            set { setVar("costoAtt", value); }
        }
        [DisplayName("Pagamento attrezzatura"), Description("pagamento attrezzatura"), Category("A) Generale")]
        public double pagAtt
        {
            get { return getVarD("pagAtt"); }
            set { setVar("pagAtt", value); }
        }


        [DisplayName("Costo lavori"), Description("costo totale lavori"), Category("A) Generale")]
        public double costoLav
        {
            get { return getVarD("costoLav"); }
            set { setVar("costoLav", value); }
        }
        [DisplayName("Pagamento lavori"), Description("pagamento lavori"), Category("A) Generale")]
        public double pagLav
        {
            get { return getVarD("pagLav"); }
            set { setVar("pagLav", value); }
        }


        /// <summary>
        /// Only add writes costo as the sum of the four costs. Changing a single cost through its
        /// setter afterwards does not update it.
        /// </summary>
        [DisplayName("Costo totale"), Description("Costo totale"), Category("A) Generale")]
        public double costo
        {
            get { return getVarD("costo"); }
            set { setVar("costo", value); }
        }
        /// <summary>
        /// Like costo, pagamento is summed only in add and is not recomputed when a single payment
        /// changes.
        /// </summary>
        [DisplayName("Pagamento totale"), Description("Pagamento totale"), Category("A) Generale")]
        public double pagamento
        {
            get { return getVarD("pagamento"); }
            set { setVar("pagamento", value); }
        }
        /// <summary>
        /// Free text not filled by add. It is the one column, besides Data, present in every view
        /// checkActionCommand sets up.
        /// </summary>
        [Description("Lavorazioni eseguite nel periodo"), Category("A) Generale")]
        public string Lavorazioni
        {
            get { return getVarS("Lavorazioni"); }
            set { setVar("Lavorazioni", value); }
        }
        #endregion
    }
}
