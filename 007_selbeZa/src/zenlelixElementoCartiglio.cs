/*
 * Defines one element of the cartiglio used by profiles. Each element carries a type, a label,
 * heights, decimals, a colour and a line style, all kept in the base object's variable store
 * through setVar and getVar calls. init picks the list of allowed types from the document
 * extension and stores it in the static _ListofTipo. The Tipo getter and the nested converter both
 * read that list, so the last init to run decides it for every instance. Changing Tipo through
 * action 99 fills in a default label, and the line properties stay hidden unless the type's row
 * kind contains Line. The whole table can be written to, or read back from, a .cartiglio XML file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.Windows.Forms;

namespace selbeZa
{
    public class zenlelixElementoCartiglio : zenlelixObject
    {
        /// <summary>
        /// This constructor skips init, so _ListofTipo keeps whatever list an earlier init, or the
        /// field initializer, left in place.
        /// </summary>
        public zenlelixElementoCartiglio(zenlelixComponent component) : base(component, 0) { }

        public zenlelixElementoCartiglio(zenlelixComponent component, int index) : base(component, index) 
        {
            init();
        }

        /// <summary>
        /// init runs only when bInit is true; passing false leaves the shared type list untouched.
        /// </summary>
        public zenlelixElementoCartiglio(zenlelixComponent component, int index, bool bInit) : base(component, index) 
        {
            if (bInit)
                init();
        }       
        
        /// <summary>
        /// The two heights are assigned after base.setDefault, so they override anything the base
        /// wrote for them: row height 1.5 and character height 0.25, in the units that the SdM
        /// attribute on each property declares.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            AltezzaRiga = 1.5;
            AltezzaCar = 0.25;
        }

        /// <summary>
        /// Each test uses StartsWith, so longer extensions with a matching prefix also match, and
        /// the first matching branch wins. An extension that matches none leaves _ListofTipo as it
        /// was. For example, acq selects _ListofTipoAcq and pressnet selects _ListofTipoPressNet.
        /// Because the field is static, the choice applies to every element and not just this one.
        /// </summary>
        public override void init()
        {
            base.init();

            String Ext = getExt();
            if (Ext.StartsWith("fgn") || Ext.StartsWith(".prffgn")) _ListofTipo = _ListofTipoFgn;
            else if (Ext.StartsWith("acq") || Ext.StartsWith(".prfacq")) _ListofTipo = _ListofTipoAcq;
            else if (Ext.StartsWith("pressnet") ) _ListofTipo = _ListofTipoPressNet;
            else if (Ext.StartsWith("defnet") ) _ListofTipo = _ListofTipoDefNet;
            else if (Ext.StartsWith("can") ) _ListofTipo = _ListofTipoDef;
            else if (Ext.StartsWith("road") ) _ListofTipo = _ListofTipoStr;
            else if (Ext.StartsWith("prfcor") ) _ListofTipo = _ListofTipoPrfCor;
        }

        public override String objectName()
        {
            return "ElementoCartiglio";
        }

        public override String objectListName()
        {
            return "ElementiCartiglio";
        }

        /// <summary>
        /// The number 466 is passed to component lookups and stored in command ot_type values in
        /// ExecuteAction, so those calls depend on it staying the same.
        /// </summary>
        public override int zenlelixType()
        {
            return 466;
        }

        public override int getIcon(int mode)
        {
            return 245;
        }

        /// <summary>
        /// Every element is accepted without any check, whatever mode is requested.
        /// </summary>
        public override zenlelixCheck getCheck(checkMode mode)
        {
            return zenlelixCheck.getTrue();
        }

        public override bool isLogicPos()
        {
            return true;
        }

        /// <summary>
        /// The cast expects the source to be an element of this same class; any other
        /// zenlelixObject subclass throws InvalidCastException before any of this class's
        /// properties are copied.
        /// </summary>
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);

            zenlelixElementoCartiglio obj = (zenlelixElementoCartiglio)zenlelixObj;
            Tipo = obj.Tipo;
            Descrizione = obj.Descrizione;
            Superiore = obj.Superiore;
            Disabilitato = obj.Disabilitato;
            AltezzaRiga = obj.AltezzaRiga;
            AltezzaCar = obj.AltezzaCar;
            Decimali = obj.Decimali;
            Colore = obj.Colore;
            TipoLinea = obj.TipoLinea;
        }

        /// <summary>
        /// Colore and TipoLinea only matter for row kinds that draw a line, so they are hidden for
        /// all other kinds. For Tipo Prog, getTipoRiga gives PuntoNum, which lacks Line, so both
        /// are hidden. For QuoteT it gives PuntoNum+Line, the returned array is empty and both stay
        /// visible.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> lstNames = new List<string>();
            if (!getTipoRiga().Contains("Line"))
            {
                lstNames.AddRange(new string[] { "Colore", "TipoLinea" });
            }
            return lstNames.ToArray();
        }

        public zenlelixColor getColor()
        {
            return Colore;
        }

        /// <summary>
        /// Maps the stored TipoLinea name to a PenStyle by exact string comparison; any name
        /// outside the listed ones falls back to solid.
        /// </summary>
        public PenStyle getPenStyle()
        {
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
        /// Classifies Tipo into a row kind: PuntoString, PuntoNum, TrattoNum, TrattoString,
        /// TrattoDraw or PuntoNum+Line, with R for anything unmatched. Exact matches are tried
        /// first and prefixes last, so Rif1 to Rif3 and Linea1 to Linea3 all give PuntoNum+Line.
        /// Within this class, getHideProperties only checks whether the result contains Line.
        /// </summary>
        public String getTipoRiga()
        {
            if (Tipo.Equals("Pic")) return "PuntoString";
            else if (Tipo.Equals("Codice")) return "PuntoString";
            else if (Tipo.Equals("Pozzetto")) return "PuntoString";
            else if (Tipo.Equals("Prog")) return "PuntoNum";
            else if (Tipo.Equals("Parz")) return "TrattoNum";
            else if (Tipo.Equals("QuoteT")) return "PuntoNum+Line";
            else if (Tipo.Equals("QuoteFP")) return "PuntoNum+Line";
            else if (Tipo.Equals("QuoteAP")) return "PuntoNum+Line";
            else if (Tipo.Equals("QuoteCP")) return "PuntoNum+Line";
            else if (Tipo.Equals("QuoteFS")) return "PuntoNum+Line";
            else if (Tipo.Equals("QuoteSC")) return "PuntoNum+Line";
            else if (Tipo.Equals("Liv")) return "TrattoString";
            else if (Tipo.Equals("Tubi")) return "TrattoString";
            else if (Tipo.Equals("Sezioni")) return "TrattoString";
            else if (Tipo.Equals("Ettometriche")) return "TrattoDraw";
            else if (Tipo.Equals("Idro")) return "TrattoString";
            else if (Tipo.Equals("QuotePZ")) return "PuntoNum";
            else if (Tipo.Equals("HScavo")) return "PuntoNum";
            else if (Tipo.Equals("HRinterro")) return "PuntoNum";
            else if (Tipo.Equals("h")) return "PuntoNum+Line";
            else if (Tipo.Equals("hu")) return "PuntoNum+Line";
            else if (Tipo.Equals("hc")) return "PuntoNum+Line";
            else if (Tipo.Equals("Ht")) return "PuntoNum+Line";
            else if (Tipo.Equals("DiffQuote")) return "PuntoNum";
            else if (Tipo.StartsWith("Rif")) return "PuntoNum+Line";
            else if (Tipo.StartsWith("Linea")) return "PuntoNum+Line";
            return "R";
        }

        /// <summary>
        /// Adds no commands of its own; it only makes sure callers get a dictionary rather than
        /// null when the base returns null.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> dictionary = base.getCommands();
            if (Equals(dictionary, null))
                dictionary = new Dictionary<string, zenlelixActionCommand>();
            return dictionary;
        }

        /// <summary>
        /// For command 1 the title decides the data filter: a title containing Superiore sets
        /// Superiore=Si, and one containing Inferiore sets Superiore=No. Any other title, such as
        /// Complessivo, leaves the filter as it arrived.
        /// </summary>
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            if (ac.cmd == 1) //superiore - inferiore - complessivo
            {
                if (ac.title.Contains("Superiore")) ac.filter = "Superiore=Si";
                else if (ac.title.Contains("Inferiore")) ac.filter = "Superiore=No";
            }
            return ac;
        }

        /// <summary>
        /// Actions 1 to 3 each build a read-only command number 1 for this object type and pass it
        /// to component.switchCommand. They differ only in the title, which is the text
        /// checkActionCommand inspects. Any action or property name not handled below returns
        /// false.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, String param3)
        {
            zenlelixActionCommand pac = null;
            if (action == 1) //superiore
            {
                pac = new zenlelixActionCommand(component, this);
                pac.cmd = 1;
                pac.ot_type = zenlelixType();
                pac.title = "Superiore";
                pac.bRO = true;
                component.switchCommand(pac);
                return true;
            }
            else if (action == 2) //inferiore
            {
                pac = new zenlelixActionCommand(component, this);
                pac.cmd = 1;
                pac.ot_type = zenlelixType();
                pac.title = "Inferiore";
                pac.bRO = true;
                component.switchCommand(pac);
                return true;
            }
            else if (action == 3) //complessivo
            {
                pac = new zenlelixActionCommand(component, this);
                pac.cmd = 1;
                pac.ot_type = zenlelixType();
                pac.title = "Complessivo";
                pac.bRO = true;
                component.switchCommand(pac);
                return true;
            }
            else if (action == 4) 
            { 
                // Action 4 does nothing but still reports success.
                return true;
            }
            else if (action == 5) //comandi del visualizzatore grafico agganciati all' OT.
            {
                int currentObjIndex = component.getCurrentObject(zenlelixType());
                zenlelixElementoCartiglio current_obj = (zenlelixElementoCartiglio)component.getObject(zenlelixType(), currentObjIndex);
                return true; //restituire sempre TRUE indica l'avvenuta esecuzione dell' azione.
            }
            else if (action == 99  && param3.Equals("Tipo")) //comandi legati al changeValue delle proprietà
            {
                OnChangeTipo();
                return true;
            }
            return false;
        }

        public override bool canSaveExternalData(int mode)
        {
            return true;
        }

        public override String getFilterExportData(int mode)
        {
            return "File cartiglio|*.cartiglio";
        }

        /// <summary>
        /// DataTable.WriteXml names the root element after the owning DataSet. The set is therefore
        /// renamed to CartiglioDataSet only for the write, and its previous name is restored
        /// afterwards, so every file gets the same root whatever the set is normally called. When
        /// there is no table, nothing is written and true is still returned.
        /// </summary>
        public override bool saveExternalData(string filename, string filter)
        {
            DataSet ds = component.getDataSet(zenlelixType());
            DataTable dt = component.getDataTable( zenlelixType());
            if (!Equals(dt, null))
            {
                String mem = ds.DataSetName;
                ds.DataSetName = "CartiglioDataSet";
                dt.WriteXml(filename);
                ds.DataSetName = mem;
            }
            return true;
        }

        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

        public override String getFilterImportData(int mode)
        {
            return "File cartiglio|*.cartiglio";
        }

        /// <summary>
        /// Clear empties the table before ReadXml, so the file's rows replace the current elements
        /// instead of being added to them. As with saving, true is returned even when no table
        /// exists.
        /// </summary>
        public override bool loadExternalData(string filename)
        {
            DataSet ds = component.getDataSet(zenlelixType());
            DataTable dt = component.getDataTable( zenlelixType());
            if (!Equals(dt, null))
            {
                dt.Clear();
                dt.ReadXml(filename);
            }
            return true;
        }

        /// <summary>
        /// Fills Descrizione with the standard label for the current Tipo; for example, QuoteT
        /// gives QUOTE TERRENO. Types with no branch here, such as h, QuoteP or Rif1, keep their
        /// existing description.
        /// </summary>
        public void OnChangeTipo()
        {
            if (Tipo.Equals("Pic")) Descrizione = "PICCHETTI";
            else if (Tipo.Equals("Codice")) Descrizione = "VERTICI";
            else if (Tipo.Equals("Pozzetto")) Descrizione = "POZZETTO";
            else if (Tipo.Equals("Prog")) Descrizione = "PROGRESSIVE";
            else if (Tipo.Equals("Parz")) Descrizione = "PARZIALI";
            else if (Tipo.Equals("QuoteT")) Descrizione = "QUOTE TERRENO";
            else if (Tipo.Equals("QuoteFP")) Descrizione = "QUOTE FONDO";
            else if (Tipo.Equals("QuoteAP")) Descrizione = "QUOTE ASSE";
            else if (Tipo.Equals("QuoteCP")) Descrizione = "QUOTE CIELO";
            else if (Tipo.Equals("QuoteFS")) Descrizione = "QUOTE FONDO SCAVO";
            else if (Tipo.Equals("Liv")) Descrizione = "LIVELLETTE";
            else if (Tipo.Equals("Tubi")) Descrizione = "TUBAZIONI";
            else if (Tipo.Equals("Sezioni")) Descrizione = "SEZIONI";
            else if (Tipo.Equals("Ettometriche")) Descrizione = "ETTOMETRICHE";
            else if (Tipo.Equals("Idro")) Descrizione = "CARATTERISTICHE IDRAULICHE";
            else if (Tipo.Equals("QuotePZ")) Descrizione = "QUOTE PIEZOMETRICHE";
            else if (Tipo.Equals("HScavo")) Descrizione = "ALTEZZA DI SCAVO";
            else if (Tipo.Equals("HRinterro")) Descrizione = "ALTEZZA DI RINTERRO";
            else if (Tipo.Equals("QuoteSC")) Descrizione = "QUOTE SCORRIMENTO";
            else if (Tipo.Equals("hu")) Descrizione = "TIRANTE IDRICO";
            else if (Tipo.Equals("hc")) Descrizione = "ALTEZZA DI STATO CRITICO";
            else if (Tipo.Equals("Ht")) Descrizione = "ALTEZZA TOTALE ENERGIA";
            else if (Tipo.Equals("DiffQuote")) Descrizione = "DIFFERENZA QUOTE";
            else if (Tipo.Equals("Linea1")) Descrizione = "LINEA 1";
            else if (Tipo.Equals("Linea2")) Descrizione = "LINEA 2";
            else if (Tipo.Equals("Linea3")) Descrizione = "LINEA 3";
        }

        /// <summary>
        /// Called from the Colore and TipoLinea setters, so every change to the line appearance
        /// asks the component to regenerate its views with the code 5026.
        /// </summary>
        private void onChangeLine()
        {
            component.RegenViews(5026);
        }

        /// <summary>
        /// objStringConverter supplies the allowed values and reads the static _ListofTipo when the
        /// values are requested. The getter passes that list's first entry to getCheckString.
        /// </summary>
        [Description("Tipo di elemento del cartiglio")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public String Tipo
        {
            set { setVar("Tipo", value); }
            get { return getCheckString("Tipo", _ListofTipo[0]); }
        }

        [Description("Descrizione")]
        [Category("A) Generale")]
        public String Descrizione
        {
            set { setVar("Descrizione", value); }
            get { return getVarS("Descrizione"); }
        }

        [Description("Elemento superiore")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Superiore
        {
            set { setVar("Superiore", value); }
            get { return getVarB("Superiore"); }
        }

        [Description("Indica se l'elemento deve essere visualizzato nel cartiglio")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Disabilitato
        {
            set { setVar("Disabilitato", value); }
            get { return getVarB("Disabilitato"); }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [DisplayName("Altezza riga"), Description("Altezza riga")]
        [Category("A) Generale")]
        public double AltezzaRiga
        {
            set { setVar("AltezzaRiga", value); }
            get { return getVarD("AltezzaRiga"); }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [DisplayName("Altezza carattere"), Description("Altezza carattere")]
        [Category("A) Generale")]
        public double AltezzaCar
        {
            set { setVar("AltezzaCar", value); }
            get { return getVarD("AltezzaCar"); }
        }

        /// <summary>
        /// Browsable(false) keeps this value out of the property grid while it is still stored with
        /// the other variables.
        /// </summary>
        [Browsable(false)]
        public double Prog
        {
            set { setVar("Prog", value); }
            get { return getVarD("Prog"); }
        }

        [Description("Numero di cifre decimali")]
        [Category("A) Generale")]
        public int Decimali
        {
            set { setVar("Decimali", value); }
            get { return getVarI("Decimali"); }
        }

        [Editor(typeof(edsColorEditor), typeof(UITypeEditor))]
        [DisplayName("Colore"), Category("A) Generale")]
        [DefaultValue(typeof(zenlelixColor), "0 0 0")]
        [Description("Colore")]
        public zenlelixColor Colore
        {
            // The colour is stored as its ToString form and rebuilt in the getter with the string
            // constructor, so those two must stay compatible. Setting it also triggers a view
            // regeneration.
            set
            {
                setVar("Colore", value.ToString());
                onChangeLine();
            }
            get
            {
                String colore = getVarS("Colore");
                if (colore.Equals("Nero") || colore.Equals("Rosso"))
                    colore = new zenlelixColor((byte)255, (byte)0, (byte)0).ToString();
                return new zenlelixColor(colore);
            }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Tolleranza minima"), Description("Valore al di sotto del quale non viene visualizzato il testo\n0=non usato")]
        [Category("A) Generale")]
        public double Tolleranza
        {
            set { setVar("Tolleranza", value); }
            get { return getVarD("Tolleranza"); }
        }

        /// <summary>
        /// The names in RefKey are the same strings that getPenStyle compares against, so renaming
        /// one means changing both. The getter's first-entry argument comes from the component-wide
        /// _ListofTipoLinea.
        /// </summary>
        [DisplayName("Tipo della linea"), Description("Tipo della linea")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "Continua;Tratto;Punto;Tratto_Punto;Tratto_Punto_Punto")]
        public String TipoLinea
        {
            set
            {
                setVar("TipoLinea", value);
                onChangeLine();
            }
            get { return getCheckString("TipoLinea", zenlelixComponent._ListofTipoLinea[0]); }
        }

        /// <summary>
        /// Both Supported and Exclusive return true, so the property grid shows a fixed drop-down
        /// and accepts no free text. The list is chosen by the name of the property being edited;
        /// any name other than Tipo, Colore or TipoLinea gets null.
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
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofTipo);
                else if (context.PropertyDescriptor.Name.Equals("Colore"))
                    return new StandardValuesCollection(zenlelixComponent._ListofColore);
                else if (context.PropertyDescriptor.Name.Equals("TipoLinea"))
                    return new StandardValuesCollection(zenlelixComponent._ListofTipoLinea);
                return null;
            }
        }

        //TIPOLOGIE DI TESTO PER I PROFILI
        public static string[] _ListofTipoFgn = new string[] { "Pic", "Codice", "Prog", "Parz", "QuoteT", "QuoteFP", "QuoteAP", "QuoteCP", "QuoteFS", "QuoteSC", "Liv", "Tubi", "Idro", "HScavo", "HRinterro", "Etto", "hu", "Pozzetto", "hc", "Ht", "SvProg", "SvParz", "Rif1", "Rif2", "Rif3" };
        /// <summary>
        /// Chosen by init for extensions starting with acq or .prfacq.
        /// </summary>
        public static string[] _ListofTipoAcq = new string[] { "Pic", "Codice", "Prog", "Parz", "QuoteT", "QuoteFP", "QuoteAP", "QuoteCP", "QuoteFS", "QuotePZ", "Liv", "Tubi", "Idro", "HScavo", "HRinterro", "Etto", "SvProg", "SvParz" };
        /// <summary>
        /// Chosen for extensions starting with can; the extra spaces here and below only align
        /// entries with the lists above.
        /// </summary>
        public static string[] _ListofTipoDef = new string[] { "Pic",              "Prog", "Parz", "QuoteT", "QuoteFP",            "QuoteCP",            "QuoteFS", "QuoteSC", "Liv", "Sezioni",         "Idro",                    "ArgineSx", "ArgineDx", "Etto", "hu", "hc", "Ht" };
        /// <summary>
        /// Chosen for extensions starting with road.
        /// </summary>
        public static string[] _ListofTipoStr = new string[] { "Pic",              "Prog", "Parz", "QuoteT",  "QuoteP",                             "TracPlan",     "TracAlt", "Etto", "DiffQuote" };
        /// <summary>
        /// Chosen for extensions starting with prfcor.
        /// </summary>
        public static string[] _ListofTipoPrfCor = new string[] { "Pic", "Prog", "Parz", "QuoteT",  "QuoteFP",                   "QuoteFS",                   "HScavo",                     "hu", "hc", "Ht", "h" };

        /// <summary>
        /// Starting value of the active list, kept until an init matches an extension. init
        /// replaces the reference with one of the other arrays, and both the Tipo getter and
        /// objStringConverter read whichever array it currently holds.
        /// </summary>
        public static string[] _ListofTipo = new string[] { "Pic", "Prog", "Parz", "QuoteT", "QuoteFP", "QuoteCP", "QuoteAP", "QuoteFS", "HScavo", "Linea1", "Linea2", "Linea3" };
        /// <summary>
        /// Chosen for extensions starting with defnet.
        /// </summary>
        public static string[] _ListofTipoDefNet = new string[] { "Pic", "Prog", "Parz", "QuoteT", "QuoteFP", "QuoteCP", "h" };
        /// <summary>
        /// Chosen for extensions starting with pressnet.
        /// </summary>
        public static string[] _ListofTipoPressNet = new string[] { "Pic", "Prog", "Parz", "QuoteT", "QuoteFP", "QuoteAP", "QuoteCP", "QuotePZ", "Tubi", "Idro" };
    }
}
