/*
 * Defines one element of the cartiglio. Each element has a kind (Tipo), a label, an upper or lower
 * placement, row and character heights, a number of decimals, a colour and a line style, all read
 * and written by name through the base object's getVar/setVar calls. init chooses the kinds on
 * offer by matching the document extension against prefixes and replacing the static _ListofTipo.
 * The nested converter then offers that list as the only choices for Tipo. getTipoRiga turns the
 * kind into a row layout code, and getHideProperties uses that code to decide whether colour and
 * line style are shown. ExecuteAction opens filtered read-only lists of elements or, for action
 * 99, refreshes Descrizione from Tipo, and the whole table of elements can be written to or read
 * from .cartiglio XML files.
 */
using System;
using System.Collections.Generic;
using System.Data;
//
namespace selbeZa
{
    /// <summary>
    /// Elemento del cartiglio
    /// </summary>
    public class csiElementoCartiglio : csiObject
    {
        /// <summary>
        /// Unlike the other two constructors, this one never calls init. The static _ListofTipo is
        /// left as it is, so the list chosen by the last init of any instance, or the initial list,
        /// stays in effect.
        /// </summary>
        public csiElementoCartiglio(csiComponent component) : base(component, 0)
        {
        }

        public csiElementoCartiglio(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// When bInit is false, neither base initialisation nor the choice of kind list runs, and
        /// the caller must call init later if it needs them.
        /// </summary>
        public csiElementoCartiglio(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        /// <summary>
        /// Only the two heights get defaults here: a row height of 1.5 and a character height of
        /// 0.25. Every other value is left to base.setDefault.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            //Inizializzazione dei parametri
            AltezzaRiga = 1.5;
            AltezzaCar = 0.25;
        }

        /// <summary>
        /// Prefixes are tested in order and the first match wins. For example, "prfcor" fails every
        /// earlier test because it starts neither with ".prffgn" nor with ".prfacq", so it selects
        /// _ListofTipoPrfCor. _ListofTipo is static, so the assignment changes the offered kinds
        /// for every instance. Once replaced, the array it held at start is no longer referenced.
        /// If no prefix matches, the list stays as it was.
        /// </summary>
        public override void init()
        {
            base.init();

            //Gestione della tipologia degli elementi
            string ext = getExt();
            if (ext.StartsWith("fgn") || ext.StartsWith(".prffgn"))
                _ListofTipo = _ListofTipoFgn;
            else if (ext.StartsWith("acq") || ext.StartsWith(".prfacq"))
                _ListofTipo = _ListofTipoAcq;
            else if (ext.StartsWith("pressnet"))
                _ListofTipo = _ListofTipoPressNet;
            else if (ext.StartsWith("defnet"))
                _ListofTipo = _ListofTipoDefNet;
            else if (ext.StartsWith("can"))
                _ListofTipo = _ListofTipoDef;
            else if (ext.StartsWith("road"))
                _ListofTipo = _ListofTipoStr;
            else if (ext.StartsWith("prfcor"))
                _ListofTipo = _ListofTipoPrfCor;
        }

        public override string objectName()
        {
            return "ElementoCartiglio";
        }

        public override string objectListName()
        {
            return "ElementiCartiglio";
        }

        public override int csiType()
        {
            return (int)csiOType.ElementiCartiglio;
        }

        public override int getIcon(int mode)
        {
            return (int)csiIcon.cAdd;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        public override bool isLogicPos()
        {
            return true;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            // Throws InvalidCastException if the source is not a csiElementoCartiglio. Prog
            // and Tolleranza are not copied.
            csiElementoCartiglio o = (csiElementoCartiglio)csiObj;

            Tipo = o.Tipo;
            Descrizione = o.Descrizione;
            Superiore = o.Superiore;
            Disabilitato = o.Disabilitato;
            AltezzaRiga = o.AltezzaRiga;
            AltezzaCar = o.AltezzaCar;
            Decimali = o.Decimali;
            // The Colore and TipoLinea setters each call onChangeLine, so one copy triggers two
            // view regenerations.
            Colore = o.Colore;
            TipoLinea = o.TipoLinea;
        }

        /// <summary>
        /// Colour and line style stay visible only when the layout code contains "Line". Tipo
        /// "QuoteT" gives "PuntoNum+Line" and keeps both, while "Prog" gives "PuntoNum" and hides
        /// both.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> hp = new List<string>();
            if (!getTipoRiga().Contains("Line"))
                hp.AddRange(new string[] { "Colore", "TipoLinea" });
            return hp.ToArray();
        }

        /// <summary>
        /// Restituisce il colore della riga
        /// </summary>
        /// <returns></returns>
        public csiColor getColor()
        { return Colore; }

        /// <summary>
        /// Restituisce il tipo di tratteggio della linea
        /// </summary>
        /// <returns></returns>
        public PenStyle getPenStyle()
        {
            // Uses case-sensitive Equals against the names in TipoLinea's RefKey. Any other value,
            // and also "Tratto_Punto_Punto", yields PenStyle.solid.
            if (TipoLinea.Equals("Continua"))
                return PenStyle.solid;
            else if (TipoLinea.Equals("Tratto"))
                return PenStyle.dash;
            else if (TipoLinea.Equals("Punto"))
                return PenStyle.dot;
            else if (TipoLinea.Equals("Tratto_Punto"))
                return PenStyle.dashdot;
            else if (TipoLinea.Equals("Tratto_Punto_Punto"))
                return PenStyle.solid;
            return PenStyle.solid;
        }

        /// <summary>
        /// Restituisce il tipo di riga
        /// </summary>
        /// <returns></returns>
        public string getTipoRiga()
        {
            // Exact names are tested first, then the prefixes "Rif" and "Linea", so Rif1 to Rif3
            // and Linea1 to Linea3 all give "PuntoNum+Line". Kinds not named here, such as
            // "SvProg" or "ArgineSx", fall through to "R". getHideProperties depends on the "Line"
            // suffix in these codes.
            if (Tipo.Equals("Pic"))
                return "PuntoString";
            else if (Tipo.Equals("Codice"))
                return "PuntoString";
            else if (Tipo.Equals("Pozzetto"))
                return "PuntoString";
            else if (Tipo.Equals("Prog"))
                return "PuntoNum";
            else if (Tipo.Equals("Parz"))
                return "TrattoNum";
            else if (Tipo.Equals("QuoteT"))
                return "PuntoNum+Line";
            else if (Tipo.Equals("QuoteFP"))
                return "PuntoNum+Line";
            else if (Tipo.Equals("QuoteAP"))
                return "PuntoNum+Line";
            else if (Tipo.Equals("QuoteCP"))
                return "PuntoNum+Line";
            else if (Tipo.Equals("QuoteFS"))
                return "PuntoNum+Line";
            else if (Tipo.Equals("QuoteSC"))
                return "PuntoNum+Line";
            else if (Tipo.Equals("Liv"))
                return "TrattoString";
            else if (Tipo.Equals("Tubi"))
                return "TrattoString";
            else if (Tipo.Equals("Sezioni"))
                return "TrattoString";
            else if (Tipo.Equals("Ettometriche"))
                return "TrattoDraw";
            else if (Tipo.Equals("Idro"))
                return "TrattoString";
            else if (Tipo.Equals("QuotePZ"))
                return "PuntoNum";
            else if (Tipo.Equals("HScavo"))
                return "PuntoNum";
            else if (Tipo.Equals("HRinterro"))
                return "PuntoNum";
            else if (Tipo.Equals("h"))
                return "PuntoNum+Line";
            else if (Tipo.Equals("hu"))
                return "PuntoNum+Line";
            else if (Tipo.Equals("hc"))
                return "PuntoNum+Line";
            else if (Tipo.Equals("Ht"))
                return "PuntoNum+Line";
            else if (Tipo.Equals("DiffQuote"))
                return "PuntoNum";
            else if (Tipo.StartsWith("Rif"))
                return "PuntoNum+Line";
            else if (Tipo.StartsWith("Linea"))
                return "PuntoNum+Line";

            return "R";
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // The base list is kept as it comes; this class adds no commands of its own.
            Dictionary<string, csiActionCommand> commands = base.getCommands();

            // The base may hand back null. An empty dictionary is returned instead, so callers can
            // enumerate the result without checking for null.
            if (object.Equals(commands, null))
                commands = new Dictionary<string, csiActionCommand>();
            return commands;
        }
        /// <summary>
        /// Controlla il comando
        /// </summary>
        /// <param name="ac"></param>
        /// <returns></returns>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only cmd 1 commands are touched. A title containing "Superiore" restricts the list
            // to upper elements and "Inferiore" to lower ones. Any other title, such as
            // "Complessivo", leaves ac.filter as it arrived. The command is returned either way.
            if (ac.cmd == 1)
            {
                if (ac.title.Contains("Superiore"))
                {
                    ac.filter = "Superiore=Si";
                }
                else if (ac.title.Contains("Inferiore"))
                {
                    ac.filter = "Superiore=No";
                }
            }
            return ac;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            csiActionCommand ac = null;
            // Actions 1 to 3 differ only in title. Each builds a read-only cmd 1 command for this
            // object type and passes it to component.switchCommand, and the three titles are the
            // ones checkActionCommand maps to filters.
            if (action == 1)
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = 1;
                ac.ot_type = csiType();
                ac.title = "Superiore";
                ac.bRO = true;
                component.switchCommand(ac);
                return true;
            }
            else if (action == 2)
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = 1;
                ac.ot_type = csiType();
                ac.title = "Inferiore";
                ac.bRO = true;
                component.switchCommand(ac);
                return true;
            }
            else if (action == 3)
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = 1;
                ac.ot_type = csiType();
                ac.title = "Complessivo";
                ac.bRO = true;
                component.switchCommand(ac);
                return true;
            }
            else if (action == 4)
            {
                return true;
            }
            //Duplica
            else if (action == 5)
            {
                int index = component.getCurrentObject(csiType());
                csiElementoCartiglio o = (csiElementoCartiglio)component.getObject(csiType(), index);
                return true;
            }
            else if (action == 99)
            {
                // Action 99 names a changed property in param3, which must not be null because
                // Equals is called on it. Only a change of Tipo is handled, by refreshing
                // Descrizione. Other properties and unknown actions return false.
                if (param3.Equals("Tipo"))
                {
                    OnChangeTipo();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Indica se l'oggetto ha dei dati da salvare su file esterno
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override bool canSaveExternalData(int mode)
        {
            return true;
        }

        /// <summary>
        /// Restituisce il filtro per l'esportazione dei dati su file esterno
        /// </summary>
        /// <returns></returns>
        public override string getFilterExportData(int mode)
        {
            return "File cartiglio|*.cartiglio";
        }

        /// <summary>
        /// Esporta i dati del cartiglio verso un'esterno file
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public override bool saveExternalData(string filename, string filter)
        {
            // The table's XML is written while the owning DataSet is temporarily renamed, so
            // DataTable.WriteXml uses CartiglioDataSet as the document's root element instead of
            // the current dataset name. The old name is restored straight after. The method
            // returns true whether or not a table existed.
            DataSet ds = component.getDataSet(csiType());
            DataTable dt = component.getDataTable(csiType());
            if (!object.Equals(dt, null))
            {
                string dsName = ds.DataSetName;
                ds.DataSetName = "CartiglioDataSet";
                dt.WriteXml(filename);
                ds.DataSetName = dsName;
            }
            return true;
        }

        /// <summary>
        /// Indica se l'oggetto ha dei dati da caricare da file esterno
        /// I file devono essere importabili tramite il csiObject
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }
        /// <summary>
        /// Restituisce il filtro per l'importazione dei dati da file esterno
        /// </summary>
        /// <returns></returns>
        public override string getFilterImportData(int mode)
        {
            return "File cartiglio|*.cartiglio";
        }

        /// <summary>
        /// Carica i dati del cartiglio da un'esterno file
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public override bool loadExternalData(string filename)
        {
            DataSet ds = component.getDataSet(csiType());
            DataTable dt = component.getDataTable(csiType());
            if (!object.Equals(dt, null))
            {
                // Existing rows are removed before reading, so the file replaces the table's
                // content instead of adding to it. If ReadXml throws, the table is left empty.
                // Every call that does not throw returns true.
                dt.Clear();
                dt.ReadXml(filename);
            }
            return true;
        }

        /// <summary>
        /// Evento per aggiornare la descrizione
        /// </summary>
        public void OnChangeTipo()
        {
            // Sets a default upper-case label for the chosen kind and overwrites any text typed
            // before. Kinds without an entry here, for example "h", "Rif1" or "SvProg", keep their
            // current Descrizione. ExecuteAction runs this when Tipo changes.
            if (Tipo.Equals("Pic"))
                Descrizione = "PICCHETTI";
            else if (Tipo.Equals("Codice"))
                Descrizione = "VERTICI";
            else if (Tipo.Equals("Pozzetto"))
                Descrizione = "POZZETTO";
            else if (Tipo.Equals("Prog"))
                Descrizione = "PROGRESSIVE";
            else if (Tipo.Equals("Parz"))
                Descrizione = "PARZIALI";
            else if (Tipo.Equals("QuoteT"))
                Descrizione = "QUOTE TERRENO";
            else if (Tipo.Equals("QuoteFP"))
                Descrizione = "QUOTE FONDO";
            else if (Tipo.Equals("QuoteAP"))
                Descrizione = "QUOTE ASSE";
            else if (Tipo.Equals("QuoteCP"))
                Descrizione = "QUOTE CIELO";
            else if (Tipo.Equals("QuoteFS"))
                Descrizione = "QUOTE FONDO SCAVO";
            else if (Tipo.Equals("Liv"))
                Descrizione = "LIVELLETTE";
            else if (Tipo.Equals("Tubi"))
                Descrizione = "TUBAZIONI";
            else if (Tipo.Equals("Sezioni"))
                Descrizione = "SEZIONI";
            else if (Tipo.Equals("Ettometriche"))
                Descrizione = "ETTOMETRICHE";
            else if (Tipo.Equals("Idro"))
                Descrizione = "CARATTERISTICHE IDRAULICHE";
            else if (Tipo.Equals("QuotePZ"))
                Descrizione = "QUOTE PIEZOMETRICHE";
            else if (Tipo.Equals("HScavo"))
                Descrizione = "ALTEZZA DI SCAVO";
            else if (Tipo.Equals("HRinterro"))
                Descrizione = "ALTEZZA DI RINTERRO";
            else if (Tipo.Equals("QuoteSC"))
                Descrizione = "QUOTE SCORRIMENTO";
            else if (Tipo.Equals("hu"))
                Descrizione = "TIRANTE IDRICO";
            else if (Tipo.Equals("hc"))
                Descrizione = "ALTEZZA DI STATO CRITICO";
            else if (Tipo.Equals("Ht"))
                Descrizione = "ALTEZZA TOTALE ENERGIA";
            else if (Tipo.Equals("DiffQuote"))
                Descrizione = "DIFFERENZA QUOTE";
            else if (Tipo.Equals("Linea1"))
                Descrizione = "LINEA 1";
            else if (Tipo.Equals("Linea2"))
                Descrizione = "LINEA 2";
            else if (Tipo.Equals("Linea3"))
                Descrizione = "LINEA 3";
        }

        /// <summary>
        /// Called from the Colore and TipoLinea setters, so views of type differenze are
        /// regenerated after every colour or line-style assignment, copyFrom included.
        /// </summary>
        private void onChangeLine()
        {
            component.RegenViews((int)csiOType.differenze);
        }

        [System.ComponentModel.Description("Tipo di elemento del cartiglio")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Tipo
        {
            get
            {
                // The default passed to getCheckString is the first entry of the active static
                // list, and that entry is "Pic" in every list defined below.
                return getCheckString("Tipo", _ListofTipo[0]);
            }
            set
            {
                setVar("Tipo", value);
            }
        }

        [System.ComponentModel.Description("Descrizione")]
        [System.ComponentModel.Category("A) Generale")]
        public string Descrizione
        {
            get
            {
                return getVarS("Descrizione");
            }
            set
            {
                setVar("Descrizione", value);
            }
        }

        [System.ComponentModel.Description("Elemento superiore")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        public bool Superiore
        {
            get
            {
                // The filters built in checkActionCommand ("Superiore=Si" and "Superiore=No") use
                // this property's name.
                return getVarB("Superiore");
            }
            set
            {
                setVar("Superiore", value);
            }
        }

        [System.ComponentModel.Description("Indica se l'elemento deve essere visualizzato nel cartiglio")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        public bool Disabilitato
        {
            get
            {
                return getVarB("Disabilitato");
            }
            set
            {
                setVar("Disabilitato", value);
            }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [System.ComponentModel.DisplayName("Altezza riga")]
        [System.ComponentModel.Description("Altezza riga")]
        [System.ComponentModel.Category("A) Generale")]
        public double AltezzaRiga
        {
            get
            {
                return getVarD("AltezzaRiga");
            }
            set
            {
                setVar("AltezzaRiga", value);
            }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [System.ComponentModel.DisplayName("Altezza carattere")]
        [System.ComponentModel.Description("Altezza carattere")]
        [System.ComponentModel.Category("A) Generale")]
        public double AltezzaCar
        {
            get
            {
                return getVarD("AltezzaCar");
            }
            set
            {
                setVar("AltezzaCar", value);
            }
        }

        [System.ComponentModel.Browsable(false)]
        public double Prog
        {
            get
            {
                // Hidden from the property grid and not copied by copyFrom.
                return getVarD("Prog");
            }
            set
            {
                setVar("Prog", value);
            }
        }

        [System.ComponentModel.Description("Numero di cifre decimali")]
        [System.ComponentModel.Category("A) Generale")]
        public int Decimali
        {
            get
            {
                return getVarI("Decimali");
            }
            set
            {
                setVar("Decimali", value);
            }
        }

        [System.ComponentModel.Editor(typeof(edsColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.DisplayName("Colore")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.DefaultValue(typeof(csiColor), "0 0 0")]
        [System.ComponentModel.Description("Colore")]
        public csiColor Colore
        {
            get
            {
                // The colour is stored as text and rebuilt as a new csiColor on each read. The
                // setter stores value.ToString().
                string s = getVarS("Colore");
                if (s.Equals("Nero") || s.Equals("Rosso"))
                {
                    csiColor co = new csiColor(255, 0, 0);
                    s = co.ToString();
                }
                return new csiColor(s);
            }
            set
            {
                setVar("Colore", value.ToString());
                onChangeLine();
            }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.DisplayName("Tolleranza minima")]
        [System.ComponentModel.Description("Valore al di sotto del quale non viene visualizzato il testo\n0=non usato")]
        [System.ComponentModel.Category("A) Generale")]
        public double Tolleranza
        {
            get
            {
                // A zero value means the threshold is not applied, as the description states.
                return getVarD("Tolleranza");
            }
            set
            {
                setVar("Tolleranza", value);
            }
        }

        [System.ComponentModel.DisplayName("Tipo della linea")]
        [System.ComponentModel.Description("Tipo della linea")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "Continua;Tratto;Punto;Tratto_Punto;Tratto_Punto_Punto")]
        public string TipoLinea
        {
            get
            {
                // The default is the first entry of the shared csiComponent._ListofTipoLinea, the
                // same list the converter offers as choices.
                return getCheckString("TipoLinea", csiComponent._ListofTipoLinea[0]);
            }
            set
            {
                setVar("TipoLinea", value);
                onChangeLine();
            }
        }

        /// <summary>
        /// Convertitore delle liste di valori
        /// </summary>
        private class objStringConverter : System.ComponentModel.StringConverter
        {
            //True if a list of values is supported
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Together with GetStandardValuesExclusive returning true, this makes the property
                // grid offer a closed drop-down list instead of free text.
                return true;
            }
            //True if only those listed
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            //Add list
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // The list is chosen by the name of the property being edited. For Tipo it is read
                // from the static _ListofTipo when requested, so it reflects the last init of any
                // instance. Other property names get null.
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofTipo);
                else if (context.PropertyDescriptor.Name.Equals("Colore"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiComponent._ListofColore);
                else if (context.PropertyDescriptor.Name.Equals("TipoLinea"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiComponent._ListofTipoLinea);
                return null;
            }
        }

        /// <summary>
        /// Every kind list starts with "Pic", which is what the Tipo getter takes as its default.
        /// init chooses this list for extensions starting with "fgn" or ".prffgn". The two lists
        /// after it are chosen for "acq" or ".prfacq" and for "can".
        /// </summary>
        public static string[] _ListofTipoFgn = new string[]{
            "Pic","Codice","Prog","Parz","QuoteT","QuoteFP","QuoteAP",
            "QuoteCP","QuoteFS","QuoteSC","Liv","Tubi","Idro","HScavo","HRinterro","Etto","hu","Pozzetto",
            "hc","Ht","SvProg","SvParz","Rif1","Rif2","Rif3"};

        /// <summary>
        /// Elementi caricabili su rete idrica
        /// </summary>
        public static string[] _ListofTipoAcq = new string[]{
            "Pic","Codice","Prog","Parz","QuoteT","QuoteFP","QuoteAP","QuoteCP",
            "QuoteFS","QuotePZ","Liv","Tubi","Idro","HScavo","HRinterro","Etto","SvProg","SvParz"};

        /// <summary>
        /// Elementi caricabili su canale
        /// </summary>
        public static string[] _ListofTipoDef = new string[]{"Pic","Prog","Parz",
            "QuoteT","QuoteFP","QuoteCP","QuoteFS","QuoteSC","Liv","Sezioni","Idro",
            "ArgineSx","ArgineDx","Etto","hu","hc","Ht"};

        /// <summary>
        /// Chosen by init for extensions starting with "road".
        /// </summary>
        public static string[] _ListofTipoStr = new string[]{"Pic","Prog","Parz",
            "QuoteT","QuoteP","TracPlan","TracAlt","Etto","DiffQuote"};
        /// <summary>
        /// Chosen by init for extensions starting with "prfcor".
        /// </summary>
        public static string[] _ListofTipoPrfCor = new string[]{"Pic","Prog","Parz",
            "QuoteT","QuoteFP","QuoteFS","HScavo","hu","hc","Ht", "h"};

        /// <summary>
        /// The active list: it starts as this array, and init replaces the reference with one of
        /// the other lists whenever an extension prefix matches.
        /// </summary>
        public static string[] _ListofTipo = new string[]{"Pic","Prog","Parz",
            "QuoteT","QuoteFP","QuoteCP","QuoteAP","QuoteFS","HScavo",
            "Linea1","Linea2","Linea3" };

        /// <summary>
        /// Chosen by init for extensions starting with "defnet".
        /// </summary>
        public static string[] _ListofTipoDefNet = new string[]{"Pic","Prog","Parz",
            "QuoteT","QuoteFP","QuoteCP","h" };

        /// <summary>
        /// Chosen by init for extensions starting with "pressnet"; that test runs before the
        /// "defnet" one.
        /// </summary>
        public static string[] _ListofTipoPressNet = new string[]{"Pic","Prog","Parz",
            "QuoteT","QuoteFP","QuoteAP","QuoteCP","QuotePZ","Tubi","Idro"};
    }

}
