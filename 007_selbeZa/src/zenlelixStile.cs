/*
 * Holds a drawing style as named values kept through the base object's getVarS, getVarD, getVarB
 * and setVar, and shows them as property-grid entries grouped by view: plan, profile, section, 3D,
 * schema and map. The chosen Elemento drives the rest. getTipoElemento asks the component for that
 * element's geometry type in each view. onChangeElemento and getHideProperties use that answer to
 * swap the shared choice lists and to hide entries that do not apply, and objStringConverter
 * serves those lists to the grid. The lists are static, so they hold whatever the most recently
 * touched style wrote into them. Most setters end with updateStile, which asks the component to
 * redraw by style name.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections.Generic;

namespace selbeZa
{
    public class zenlelixStile : zenlelixObject
    {
        /// <summary>
        /// Category labels for the property grid. The Category attributes below repeat this text as
        /// literals, so changing a constant here moves no property to another group.
        /// </summary>
        public const string catPianta = "B) Vista pianta";
        public const string catProfilo = "C) Vista profilo";
        public const string catSezione = "D) Vista sezione";
        public const string cat3D = "E) Vista 3D";
        public const string catSchema = "F) Vista schema";
        public const string catMappa = "G) Vista mappa";

        /// <summary>
        /// Uses index 0 and does not call init, so the element list, the shared choice lists and
        /// the fill-scale default are left unset. add uses this form and then calls setDefault and
        /// assigns Elemento to fill the new style.
        /// </summary>
        public zenlelixStile(zenlelixComponent component) : base(component, 0)
        {
        }

        public zenlelixStile(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Same as the two-argument form, except that init runs only when bInit is true.
        /// </summary>
        public zenlelixStile(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }

        // Set default values for new objects
        public override void setDefault()
        {
            // The base defaults are set first. Then every field listed in copyFrom is overwritten
            // from the object the component returns for this class's own type, so that object
            // serves as the template for new styles.
            base.setDefault();
            copyFrom(component.getObject(zenlelixType()));
        }

        // Set initial values for existing objects
        public override void init()
        {
            base.init();
            // The static type dictionary must be loaded before onChangeElemento runs at the end of
            // this method, because it reads it through getElemento.
            if (elementi == null)
            {
                initTypes();
            }
            // The element list is refreshed before onChangeElemento because the Elemento getter
            // falls back to its first entry when nothing valid is stored.
            _ListofElementiStile = component.checkElementiStile();
            // A stored scale of 0 becomes 1. The assignment goes through the setter, so
            // updateStile also runs and asks for a redraw when Nome is not empty.
            if (ScalaRiempimentoPianta == 0)
            {
                ScalaRiempimentoPianta = 1;
            }
            // Passing false keeps the stored Nome. The Elemento setter is the caller that passes
            // true and renames the style.
            onChangeElemento(false);
        }

        // Init Types static var
        // this is used to check types to avoid re-init for every object
        public static void initTypes()
        {
            // Loads the element-type dictionary once for all instances; later calls find it
            // non-null and do nothing. getElemento reads this shared dictionary.
            if (elementi == null)
            {
                elementi = zenlelixComponent.loadTipologie();
            }
        }

        // String type of object
        public override string ToString()
        {
            // Lists and trees show the style by its Nome value.
            return Nome;
        }

        // Check if you can load extra data fro external files
        public override bool canLoadExternalData(int mode)
        {
            // Styles neither load nor save extra data from external files, whatever the mode.
            return false;
        }

        // Check if you can save extra data to external files
        public override bool canSaveExternalData(int mode)
        {
            return false;
        }

        // Name of object
        public override string objectName()
        {
            return "Stile";
        }

        // Name of object list
        public override string objectListName()
        {
            return "Stili";
        }

        // ZENLELIX global type of object
        public override int zenlelixType()
        {
            // Type code that setDefault, getCheck, add and getCommands use to find, count or tag
            // objects of this class.
            return 258;
        }

        // Key property of object
        public override string getPropKeyName()
        {
            // Nome is the key property. getCheck requires it to be non-empty and, on insert, not
            // already used.
            return "Nome";
        }

        // Icon of object
        public override int getIcon(int mode)
        {
            return 35;
        }

        // Proprietà nascoste in funzione del tipo di elemento e delle modalità di vista
        public override string[] getHideProperties()
        {
            // Each view's geometry type is read once up front. getTipoElemento answers "puntuale"
            // when no object matches Elemento or when the lookup throws, so an unmatched style is
            // treated as a point in every view.
            string tipoPianta = getTipoElemento("pianta");
            string tipoSchema = getTipoElemento("schema");
            string tipoProfilo = getTipoElemento("profilo");
            string tipoSezione = getTipoElemento("sezione");
            string tipo3D = getTipoElemento("3D");

            // Besides working out hidden names, this rebuilds the shared Vista3D choice list. It
            // always holds "(non assegnato)", adds "ByTipologia" when the element type is known,
            // and adds Forma2D or Forma3D only when the type defines at least one such shape.
            // Example: a type with two 3D shapes and no 2D ones gives "(non assegnato)",
            // "ByTipologia", "Forma3D".
            List<string> viste3D = new List<string>(new string[] { "(non assegnato)" });
            TipoElemento elemento = getElemento();
            if (elemento != null)
            {
                viste3D.Add("ByTipologia");
                if (elemento.forme2D != null && elemento.forme2D.Count > 0)
                {
                    viste3D.Add("Forma2D");
                }
                if (elemento.forme3D != null && elemento.forme3D.Count > 0)
                {
                    viste3D.Add("Forma3D");
                }
            }
            _ListofTipoVista3D = viste3D.ToArray();

            List<string> res = new List<string>();

            // Pianta
            if (tipoPianta.Contains("puntuale"))
            {
                // Every test uses Contains, so any type string that contains the word matches.
                // Point elements hide fill, border, line color and arrow entries. Which of symbol
                // and block stays visible depends on VistaPianta: unassigned hides both, a value
                // containing "Simbolo" hides the block pair, and one containing "Blocco" hides the
                // symbol pair.
                res.AddRange(new string[] { "RiempimentoPianta", "RiempimentoUtentePianta", "ScalaRiempimentoPianta", "OrientamentoRiempimentoPianta", "TipoColoreLineaPianta", "ColoreLineaPianta", "TipoColoreBordoPianta", "ColoreBordoPianta", "TipoColoreRiempimentoPianta", "ColoreRiempimentoPianta", "FrecciaPianta", "ScalaFrecciaPianta" });
                if (VistaPianta.Contains("(non assegnato)"))
                {
                    res.AddRange(new string[] { "SimboloPianta", "ScalaSimboloPianta", "BloccoPianta", "ScalaBloccoPianta" });
                }
                else if (VistaPianta.Contains("Simbolo"))
                {
                    res.AddRange(new string[] { "BloccoPianta", "ScalaBloccoPianta" });
                }
                else if (VistaPianta.Contains("Blocco"))
                {
                    res.AddRange(new string[] { "SimboloPianta", "ScalaSimboloPianta" });
                }
            }
            else if (tipoPianta.Contains("lineare"))
            {
                // Line elements hide fill, border, symbol and block entries, plus the profile
                // symbol and block entries. The line color stays visible unless VistaPianta is
                // unassigned.
                res.AddRange(new string[] { "RiempimentoPianta", "RiempimentoUtentePianta", "ScalaRiempimentoPianta", "OrientamentoRiempimentoPianta", "TipoColoreBordoPianta", "ColoreBordoPianta", "TipoColoreRiempimentoPianta", "ColoreRiempimentoPianta", "SimboloPianta", "ScalaSimboloPianta", "BloccoPianta", "ScalaBloccoPianta", "TipoColoreRiempimentoPianta", "ColoreRiempimentoPianta", "SimboloProfilo", "ScalaSimboloProfilo", "BloccoProfilo" });
                if (VistaPianta.Contains("(non assegnato)"))
                {
                    res.AddRange(new string[] { "TipoColoreLineaPianta", "ColoreLineaPianta" });
                }
            }
            else if (tipoPianta.Contains("areale"))
            {
                // Area elements hide symbols, blocks, line color and arrows, and also the profile
                // and section mode entries.
                res.AddRange(new string[] { "ScalaBloccoPianta", "VistaProfilo", "VistaSezione", "SimboloPianta", "ScalaSimboloPianta", "BloccoPianta", "ScalaBloccoPianta", "TipoColoreLineaPianta", "ColoreLineaPianta", "SimboloProfilo", "ScalaSimboloProfilo", "BloccoProfilo", "FrecciaPianta", "ScalaFrecciaPianta" });
                if (VistaPianta.Contains("(non assegnato)"))
                {
                    // When no plan mode is chosen, all border and fill entries are hidden as well.
                    res.AddRange(new string[] { "TipoColoreBordoPianta", "ColoreBordoPianta", "RiempimentoPianta", "TipoColoreRiempimentoPianta", "ColoreRiempimentoPianta", "RiempimentoUtentePianta", "ScalaRiempimentoPianta", "OrientamentoRiempimentoPianta" });
                }
                else
                {
                    // Otherwise the user pattern name shows only for fills containing "PATTERN",
                    // and scale and orientation are hidden for fills containing "VUOTO" or
                    // "SOLIDO". Example: RiempimentoPianta "SOLIDO" hides RiempimentoUtentePianta,
                    // ScalaRiempimentoPianta and OrientamentoRiempimentoPianta.
                    if (!RiempimentoPianta.Contains("PATTERN"))
                    {
                        res.Add("RiempimentoUtentePianta");
                    }
                    if (RiempimentoPianta.Contains("VUOTO") || RiempimentoPianta.Contains("SOLIDO"))
                    {
                        res.AddRange(new string[] { "ScalaRiempimentoPianta", "OrientamentoRiempimentoPianta" });
                    }
                }
            }
            else
            {
                // Any other geometry type hides the same plan styling set as the point case but
                // leaves the symbol and block entries alone.
                res.AddRange(new string[] { "RiempimentoPianta", "RiempimentoUtentePianta", "ScalaRiempimentoPianta", "OrientamentoRiempimentoPianta", "TipoColoreLineaPianta", "ColoreLineaPianta", "TipoColoreBordoPianta", "ColoreBordoPianta", "TipoColoreRiempimentoPianta", "ColoreRiempimentoPianta", "FrecciaPianta", "ScalaFrecciaPianta" });
            }

            // Schema
            if (tipoSchema.Contains("puntuale"))
            {
                // Point schemas hide line color and arrows, line schemas hide the block pair, and
                // area schemas hide both groups. Any other type also hides the VistaSchema mode
                // itself.
                res.AddRange(new string[] { "ColoreLineaSchema", "FrecciaSchema", "ScalaFrecciaSchema" });
            }
            else if (tipoSchema.Contains("lineare"))
            {
                res.AddRange(new string[] { "BloccoSchema", "ScalaBloccoSchema" });
            }
            else if (tipoSchema.Contains("areale"))
            {
                res.AddRange(new string[] { "BloccoSchema", "ScalaBloccoSchema", "ColoreLineaSchema", "FrecciaSchema", "ScalaFrecciaSchema" });
            }
            else
            {
                res.AddRange(new string[] { "VistaSchema", "BloccoSchema", "ScalaBloccoSchema", "ColoreLineaSchema", "FrecciaSchema", "ScalaFrecciaSchema" });
            }

            // Sezione
            if (!tipoSezione.Contains("puntuale") && !tipoSezione.Contains("lineare") && !tipoSezione.Contains("areale"))
            {
                // The section mode shows only when the section type names one of the three kinds.
                res.AddRange(new string[] { "VistaSezione" });
            }

            // Profilo
            if (tipoProfilo.Contains("puntuale"))
            {
                // For point profiles, unassigned hides symbol, symbol scale and block. A mode
                // containing "Simbolo" hides SimboloProfilo and BloccoProfilo, so only the symbol
                // scale stays. "Blocco" hides only the symbol.
                if (VistaProfilo.Contains("(non assegnato)"))
                {
                    res.AddRange(new string[] { "SimboloProfilo", "ScalaSimboloProfilo", "BloccoProfilo" });
                }
                else if (VistaProfilo.Contains("Simbolo"))
                {
                    res.AddRange(new string[] { "SimboloProfilo", "BloccoProfilo" });
                }
                else if (VistaProfilo.Contains("Blocco"))
                {
                    res.Add("SimboloProfilo");
                }
            }
            else if (!tipoProfilo.Contains("lineare"))
            {
                // Line profiles fall through with nothing hidden here. Area profiles follow the
                // point rules, except that "Simbolo" hides only the block and an unrecognised mode
                // also hides the mode entry.
                if (tipoProfilo.Contains("areale"))
                {
                    if (VistaProfilo.Contains("(non assegnato)"))
                    {
                        res.AddRange(new string[] { "SimboloProfilo", "ScalaSimboloProfilo", "BloccoProfilo" });
                    }
                    else if (VistaProfilo.Contains("Simbolo"))
                    {
                        res.Add("BloccoProfilo");
                    }
                    else if (VistaProfilo.Contains("Blocco"))
                    {
                        res.Add("SimboloProfilo");
                    }
                    else
                    {
                        res.AddRange(new string[] { "VistaProfilo", "SimboloProfilo", "ScalaSimboloProfilo", "BloccoProfilo" });
                    }
                }
                else
                {
                    // Types that are none of the three kinds hide every profile entry, including
                    // the block scale and Z.
                    res.AddRange(new string[] { "VistaProfilo", "SimboloProfilo", "ScalaSimboloProfilo", "BloccoProfilo", "ScalaBloccoProfilo", "ZBloccoProfilo" });
                }
            }

            // 3D
            if (!tipo3D.Contains("puntuale") && !tipo3D.Contains("lineare") && !tipo3D.Contains("areale"))
            {
                // Without a recognised 3D type, the 3D mode and color are hidden.
                res.AddRange(new string[] { "Vista3D", "Colore3D" });
            }
            // Colore3D is hidden unless ExtStrings.existsString matches Vista3D against the listed
            // modes.
            if (!ExtStrings.existsString(Vista3D, "Forma2D;Forma3D;ByTipologia"))
            {
                res.Add("Colore3D");
            }
            // Each shape entry shows only when Vista3D equals that exact mode name. Example:
            // Vista3D "Forma3D" hides Forma2D and leaves Forma3D visible.
            if (!Vista3D.Equals("Forma2D"))
            {
                res.Add("Forma2D");
            }
            if (!Vista3D.Equals("Forma3D"))
            {
                res.Add("Forma3D");
            }
            return res.ToArray();
        }

        // Copia i valori da un altro stile
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            // The cast throws InvalidCastException for any other object type. Elemento must stay
            // before Nome and Forma2D: its setter calls onChangeElemento(true), which overwrites
            // Nome with the element name and may reset the stored Forma2D, and the later lines put
            // the source values back. Profile, section and map values and RiempimentoUtentePianta
            // are not copied and keep their current values.
            zenlelixStile stile = (zenlelixStile)zenlelixObj;
            Elemento = stile.Elemento;
            Nome = stile.Nome;
            Layer = stile.Layer;
            // Each assignment whose setter calls updateStile may ask for a redraw, so one copy can
            // trigger several redraws.
            VistaPianta = stile.VistaPianta;
            BloccoPianta = stile.BloccoPianta;
            ScalaBloccoPianta = stile.ScalaBloccoPianta;
            ColoreBordoPianta = stile.ColoreBordoPianta;
            ColoreRiempimentoPianta = stile.ColoreRiempimentoPianta;
            RiempimentoPianta = stile.RiempimentoPianta;
            ScalaRiempimentoPianta = stile.ScalaRiempimentoPianta;
            OrientamentoRiempimentoPianta = stile.OrientamentoRiempimentoPianta;
            FrecciaPianta = stile.FrecciaPianta;
            ScalaFrecciaPianta = stile.ScalaFrecciaPianta;
            ColoreLineaPianta = stile.ColoreLineaPianta;
            VistaSchema = stile.VistaSchema;
            BloccoSchema = stile.BloccoSchema;
            ScalaBloccoSchema = stile.ScalaBloccoSchema;
            ColoreLineaSchema = stile.ColoreLineaSchema;
            FrecciaSchema = stile.FrecciaSchema;
            ScalaFrecciaSchema = stile.ScalaFrecciaSchema;
            Vista3D = stile.Vista3D;
            Colore3D = stile.Colore3D;
            // Shapes are copied as raw stored strings with setVar rather than through the Forma2D
            // and Forma3D properties, whose setters take their data from component objects and not
            // from the source style.
            setVar("Forma2D", stile.getVarS("Forma2D"));
            setVar("Forma3D", stile.getVarS("Forma3D"));
        }


        //***** PROPERTY *****

        // Nome
        [Description("Nome")]
        [Category("A) Generale")]
        [Position(1, 1, 0)]
        public string Nome
        {
            get
            {
                return getVarS("Nome");
            }
            // Setting Nome does not call updateStile, so a rename alone asks for no redraw.
            set
            {
                setVar("Nome", value);
            }
        }

        // Nome Elemento
        [TypeConverter(typeof(objStringConverter))]
        [DisplayName("Applicabile a")]
        [Description("Definisce il tipo di elemento a cui è applicabile lo stile")]
        [Category("A) Generale")]
        [Refresh(true, false, false)]
        public string Elemento
        {
            // When nothing valid is stored, the first entry of the shared element list is passed
            // to getCheckString as the fallback. With a null or empty list, the fallback is the
            // empty string.
            get
            {
                string def = "";
                if (_ListofElementiStile != null && _ListofElementiStile.Length > 0)
                {
                    def = _ListofElementiStile[0];
                }
                return getCheckString("Elemento", def);
            }
            // Besides storing the value, the setter refreshes the shared plan, schema and shape
            // lists for the new element and copies the element name into Nome.
            set
            {
                setVar("Elemento", value);
                onChangeElemento(true);
            }
        }

        //Layer su cui è posizionato l'elemento a cui è applicabile lo stile
        [Description("Layer")]
        [Category("A) Generale")]
        public string Layer
        {
            get
            {
                return getVarS("Layer");
            }

            set
            {
                setVar("Layer", value);
            }
        }

        public static string[] _ListofTipoStile = new string[] { "Elemento puntuale", "Elemento lineare", "Elemento areale" };

        /// <summary>
        /// Plan and schema mode choices for each geometry kind. onChangeElemento and
        /// CheckListOfTipoPianta copy one of these references into the shared current lists that
        /// objStringConverter offers. Each list starts with "(non assegnato)", so the mode getters
        /// fall back to that value.
        /// </summary>
        public static string[] _ListofTipoVistaPiantaPUNTO = new string[] { "(non assegnato)", "Blocco" };
        public static string[] _ListofTipoVistaPiantaLINEA = new string[] { "(non assegnato)", "Polilinea", "Traccia" };
        public static string[] _ListofTipoVistaPiantaAREA = new string[] { "(non assegnato)", "Poligono" };
        public static string[] _ListofTipoVistaSchemaPUNTO = new string[] { "(non assegnato)", "Blocco" };
        public static string[] _ListofTipoVistaSchemaLINEA = new string[] { "(non assegnato)", "Polilinea" };

        /// <summary>
        /// Both start with only the unassigned entry and are replaced per element. Because they are
        /// static, the latest replacement applies to every style.
        /// </summary>
        public static string[] _ListofTipoVistaPianta = new string[] { "(non assegnato)" };
        public static string[] _ListofTipoVistaSchema = new string[] { "(non assegnato)" };

        public static string[] _ListofTipoVistaProfilo = new string[] { "(non assegnato)", "Blocco" };
        public static string[] _ListofTipoVistaSezione = new string[] { "(non assegnato)", "Blocco" };
        /// <summary>
        /// Initial 3D list. getHideProperties replaces it with one built from the element type.
        /// </summary>
        public static string[] _ListofTipoVista3D = new string[] { "(non assegnato)", "Forma2D", "Forma3D", "ByTipologia", "Blocco3D", "Ifc" };
        public static string[] _ListofTipoColore = new string[] { "ByLayer", "Fisso" };
        /// <summary>
        /// Replaced in init by component.checkElementiStile(). Elemento falls back to its first
        /// entry.
        /// </summary>
        public static string[] _ListofElementiStile = new string[] { "(non assegnato)" };

        // Modalità di visualizzazione dello schema
        [TypeConverter(typeof(objStringConverter))]
        [DisplayName("Modalità")]
        [Description("Modalità di visualizzazione dello schema")]
        [Category("F) Vista schema")]
        [Refresh(true, false, false)]
        public string VistaSchema
        {
            get
            {
                // Falls back to the first entry of the current shared schema list, which is "(non
                // assegnato)" in every list defined here.
                return getCheckString("VistaSchema", _ListofTipoVistaSchema[0]);
            }
            set
            {
                setVar("VistaSchema", value);
                // Errors from updateStile are swallowed, so a redraw failure never stops the mode
                // from being stored. Most other setters let such errors propagate to the caller.
                try
                {
                    updateStile();
                }
                catch
                {
                }
            }
        }

        [TypeConverter(typeof(objStringConverter))]
        [DisplayName("Blocco")]
        [Description("Nome del blocco dwg/dxf")]
        [Category("F) Vista schema")]
        public string BloccoSchema
        {
            get
            {
                // A stored "0" or empty string is shown as "(non assegnato)"; the stored value is
                // left unchanged. The plan, profile, section and map image getters below apply the
                // same mapping.
                string blocco = getVarS("BloccoSchema");
                if (blocco.Equals("0") || blocco.Equals(""))
                {
                    blocco = "(non assegnato)";
                }
                return blocco;
            }
            set
            {
                setVar("BloccoSchema", value);
                updateStile();
            }
        }

        [DisplayName("Scala")]
        [Description("Scala blocco X/Y/Z")]
        [Category("F) Vista schema")]
        public double ScalaBloccoSchema
        {
            get
            {
                return getVarD("ScalaBloccoSchema");
            }
            set
            {
                setVar("ScalaBloccoSchema", value);
                updateStile();
            }
        }

        [Editor(typeof(edsColorEditor), typeof(UITypeEditor))]
        [DisplayName("Colore linea")]
        [Category("F) Vista schema")]
        [Description("Colore")]
        public zenlelixColor ColoreLineaSchema
        {
            get
            {
                // A new zenlelixColor is built from the stored string on every read. Changing the
                // returned object stores nothing; only assigning the property does.
                return new zenlelixColor(getVarS("ColoreLineaSchema"));
            }

            set
            {
                // What is stored is value.ToString(). A null value throws NullReferenceException
                // before anything is written, and the same holds for every color setter here.
                setVar("ColoreLineaSchema", value.ToString());
                updateStile();
            }
        }

        [Editor(typeof(edsColorEditor), typeof(UITypeEditor))]
        [DisplayName("Freccia")]
        [Description("Disegna il verso")]
        [Category("F) Vista schema")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool FrecciaSchema
        {
            get
            {
                return getVarB("FrecciaSchema");
            }

            set
            {
                setVar("FrecciaSchema", value);
                updateStile();
            }
        }

        [DisplayName("Scala freccia")]
        [Description("Scala freccia")]
        [Category("F) Vista schema")]
        public double ScalaFrecciaSchema
        {
            get
            {
                return getVarD("ScalaFrecciaSchema");
            }

            set
            {
                setVar("ScalaFrecciaSchema", value);
                updateStile();
            }
        }



        // Modalità di visualizzazione della pianta
        [TypeConverter(typeof(objStringConverter))]
        [DisplayName("Modalità")]
        [Description("Modalità di visualizzazione della pianta")]
        [Category("B) Vista pianta")]
        [Refresh(true, false, false)]
        public string VistaPianta
        {
            get
            {
                // CheckListOfTipoPianta runs on every read, so the fallback and the grid choices
                // match this style's element even when another style last changed the shared list.
                CheckListOfTipoPianta();
                return getCheckString("VistaPianta", _ListofTipoVistaPianta[0]);
            }
            set
            {
                setVar("VistaPianta", value);
                try
                {
                    updateStile();
                }
                catch { }
            }
        }

        [Editor(typeof(edsColorEditor), typeof(UITypeEditor))]
        [DisplayName("Colore linea")]
        [Category("B) Vista pianta")]
        [Description("Colore")]
        public zenlelixColor ColoreLineaPianta
        {
            get
            {
                return new zenlelixColor(getVarS("ColoreLineaPianta"));
            }

            set
            {
                setVar("ColoreLineaPianta", value.ToString());
                updateStile();
            }
        }

        [Editor(typeof(edsColorEditor), typeof(UITypeEditor))]
        [DisplayName("Freccia")]
        [Description("Disegna il verso")]
        [Category("B) Vista pianta")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool FrecciaPianta
        {
            get
            {
                return getVarB("FrecciaPianta");
            }

            set
            {
                setVar("FrecciaPianta", value);
                updateStile();
            }
        }

        [DisplayName("Scala freccia")]
        [Description("Scala freccia")]
        [Category("B) Vista pianta")]
        public double ScalaFrecciaPianta
        {
            get
            {
                return getVarD("ScalaFrecciaPianta");
            }

            set
            {
                setVar("ScalaFrecciaPianta", value);
                updateStile();
            }
        }

        [TypeConverter(typeof(objStringConverter))]
        [DisplayName("Blocco")]
        [Description("Nome del blocco dwg/dxf")]
        [Category("B) Vista pianta")]
        public string BloccoPianta
        {
            get
            {
                string blocco = getVarS("BloccoPianta");
                if (blocco.Equals("0") || blocco.Equals(""))
                {
                    blocco = "(non assegnato)";
                }
                return blocco;
            }
            set
            {
                setVar("BloccoPianta", value);
                updateStile();
            }
        }

        [DisplayName("Scala")]
        [Description("Scala blocco X/Y/Z")]
        [Category("B) Vista pianta")]
        public double ScalaBloccoPianta
        {
            get
            {
                return getVarD("ScalaBloccoPianta");
            }
            set
            {
                setVar("ScalaBloccoPianta", value);
                updateStile();
            }
        }



        // Modo di riempimento dei poligoni
        [TypeConverter(typeof(objStringConverter))]
        [DisplayName("Riempimento")]
        [Description("Tipo di riempimento")]
        [Category("B) Vista pianta")]
        [Refresh(true, false, false)]
        public string RiempimentoPianta
        {
            get
            {
                // Falls back to the first shared fill type in zenlelixComponent._ListofTipoRetini.
                // getHideProperties tests this value for "PATTERN", "VUOTO" and "SOLIDO".
                return getCheckString("RiempimentoPianta", zenlelixComponent._ListofTipoRetini[0]);
            }
            set
            {
                setVar("RiempimentoPianta", value);
                updateStile();
            }
        }

        [Editor(typeof(edsColorEditor), typeof(UITypeEditor))]
        [DisplayName("Colore linea")]
        [Category("B) Vista pianta")]
        [Description("Colore")]
        public zenlelixColor ColoreBordoPianta
        {
            get
            {
                return new zenlelixColor(getVarS("ColoreBordoPianta"));
            }
            set
            {
                setVar("ColoreBordoPianta", value.ToString());
                updateStile();
            }
        }

        [Editor(typeof(edsColorEditor), typeof(UITypeEditor))]
        [DisplayName("Colore riempimento")]
        [Category("B) Vista pianta")]
        [Description("Colore")]
        public zenlelixColor ColoreRiempimentoPianta
        {
            get
            {
                return new zenlelixColor(getVarS("ColoreRiempimentoPianta"));
            }
            set
            {
                setVar("ColoreRiempimentoPianta", value.ToString());
                updateStile();
            }
        }

        [TypeConverter(typeof(objStringConverter))]
        [DisplayName("Riempimento utente")]
        [Description("Nome del riempimento utente")]
        [Category("B) Vista pianta")]
        public string RiempimentoUtentePianta
        {
            get
            {
                // Falls back to the first shared user fill name. getHideProperties shows this
                // entry only for area elements whose fill contains "PATTERN".
                return getCheckString("RiempimentoUtentePianta", zenlelixComponent._ListofUserRetini[0]);
            }
            set
            {
                setVar("RiempimentoUtentePianta", value);
                updateStile();
            }
        }

        [DisplayName("Scala")]
        [Description("Scala riempimento")]
        [Category("B) Vista pianta")]
        public double ScalaRiempimentoPianta
        {
            get
            {
                return getVarD("ScalaRiempimentoPianta");
            }
            set
            {
                setVar("ScalaRiempimentoPianta", value);
                updateStile();
            }

        }

        [DisplayName("Orientamento")]
        [Description("Orientamento riempimento")]
        [Category("B) Vista pianta")]
        public double OrientamentoRiempimentoPianta
        {
            get
            {
                return getVarD("OrientamentoRiempimentoPianta");
            }
            set
            {
                setVar("OrientamentoRiempimentoPianta", value);
                updateStile();
            }

        }


        // Modalità di disegno del profilo
        [TypeConverter(typeof(objStringConverter))]
        [DisplayName("Modalità")]
        [Description("Modalità di visualizzazione del profilo")]
        [Category("C) Vista profilo")]
        [Refresh(true, false, false)]
        public string VistaProfilo
        {
            get
            {
                // The profile choices are the fixed static list, which no code here swaps per
                // element.
                return getCheckString("VistaProfilo", _ListofTipoVistaProfilo[0]);
            }
            set
            {
                // Unlike the plan and schema modes, the profile, section and 3D mode setters and
                // the profile block setters store the value without calling updateStile.
                setVar("VistaProfilo", value);
            }
        }

        [TypeConverter(typeof(objStringConverter))]
        [DisplayName("Blocco")]
        [Description("Nome del blocco dwg/dxf")]
        [Category("C) Vista profilo")]
        public string BloccoProfilo
        {
            get
            {
                string blocco = getVarS("BloccoProfilo");
                if (blocco.Equals("0") || blocco.Equals(""))
                {
                    blocco = "(non assegnato)";
                }
                return blocco;
            }
            set
            {
                setVar("BloccoProfilo", value);
            }
        }

        [DisplayName("Scala")]
        [Description("Scala blocco")]
        [Category("C) Vista profilo")]
        public double ScalaBloccoProfilo
        {
            get
            {
                return getVarD("ScalaBloccoProfilo");
            }
            set
            {
                setVar("ScalaBloccoProfilo", value);
            }
        }

        [DisplayName("Z")]
        [Description("Quota di riferimento del blocco rispetto")]
        [Category("C) Vista profilo")]
        public double ZBloccoProfilo
        {
            get
            {
                return getVarD("ZBloccoProfilo");
            }

            set
            {
                setVar("ZBloccoProfilo", value);
            }
        }


        // Modalità di disegno della sezione
        [TypeConverter(typeof(objStringConverter))]
        [DisplayName("Modalità")]
        [Description("Modalità di visualizzazione della sezione")]
        [Category("D) Vista sezione")]
        [Refresh(true, false, false)]
        public string VistaSezione
        {
            get
            {
                return getCheckString("VistaSezione", _ListofTipoVistaSezione[0]);
            }
            set
            {
                setVar("VistaSezione", value);
            }
        }

        [TypeConverter(typeof(objStringConverter))]
        [DisplayName("Blocco")]
        [Description("Nome del blocco dwg/dxf")]
        [Category("D) Vista sezione")]
        public string BloccoSezione
        {
            get
            {
                string blocco = getVarS("BloccoSezione");
                if (blocco.Equals("0") || blocco.Equals(""))
                {
                    blocco = "(non assegnato)";
                }
                return blocco;
            }
            set
            {
                setVar("BloccoSezione", value);
                updateStile();
            }
        }

        [DisplayName("Scala")]
        [Description("Scala blocco X/Y/Z")]
        [Category("D) Vista sezione")]
        public double ScalaBloccoSezione
        {
            get
            {
                return getVarD("ScalaBloccoSezione");
            }
            set
            {
                setVar("ScalaBloccoSezione", value);
                updateStile();
            }
        }


        // Modalità di visualizzazione 3D
        [TypeConverter(typeof(objStringConverter))]
        [DisplayName("Modalità")]
        [Description("Modalità di visualizzazione 3D")]
        [Category("E) Vista 3D")]
        [Refresh(true, false, false)]
        public string Vista3D
        {
            get
            {
                // Falls back to the first entry of the list getHideProperties last built, which is
                // always "(non assegnato)".
                return getCheckString("Vista3D", _ListofTipoVista3D[0]);
            }
            set
            {
                setVar("Vista3D", value);
            }
        }

        [Editor(typeof(edsColorEditor), typeof(UITypeEditor))]
        [DisplayName("Colore")]
        [Category("E) Vista 3D")]
        [Description("Colore")]
        public zenlelixColor Colore3D
        {
            get
            {
                return new zenlelixColor(getVarS("Colore3D"));
            }
            set
            {

                setVar("Colore3D", value.ToString());
                updateStile();
            }
        }

        // Forma 2D
        [Editor(typeof(edsForma2DEditor), typeof(UITypeEditor))]
        [DisplayName("Forma 2D")]
        [WDescription("Forma 2D")]
        [Category("E) Vista 3D")]
        public zenlelixForma2D Forma2D
        {
            get
            {
                // Each read asks the component for the object with arguments 264 and 1, loads the
                // stored shape string into it with set, and returns that object.
                zenlelixForma2D v = (zenlelixForma2D)component.getObject(264, 1);
                v.set(getVarS("Forma2D"));
                return v;
            }
            set
            {
                // The setter does not read value. It stores get() of the object the component
                // returns for arguments 264 and 2.
                zenlelixForma2D v = (zenlelixForma2D)component.getObject(264, 2);
                setVar("Forma2D", v.get());
            }
        }

        [Editor(typeof(edsForma3DEditor), typeof(UITypeEditor))]
        [DisplayName("Forma 3D")]
        [Description("Forma 3D")]
        [Category("E) Vista 3D")]
        public zenlelixForma3D Forma3D
        {
            get
            {
                // Works the same way as Forma2D, using 265 in place of 264.
                zenlelixForma3D v = (zenlelixForma3D)component.getObject(265, 1);
                v.set(getVarS("Forma3D"));
                return v;
            }
            set
            {
                zenlelixForma3D v = (zenlelixForma3D)component.getObject(265, 2);
                setVar("Forma3D", v.get());
            }
        }

        [Editor(typeof(edsColorEditor), typeof(UITypeEditor))]
        [DisplayName("Colore")]
        [Category("G) Vista mappa")]
        [Description("Colore del punto della linea o del poligono")]
        public zenlelixColor ColoreMappa
        {
            // No map entry appears in any list that getHideProperties builds, so they are always
            // shown.
            get
            {
                return new zenlelixColor(getVarS("ColoreMappa"));
            }
            set
            {
                setVar("ColoreMappa", value.ToString());
                updateStile();
            }
        }

        [DisplayName("Dimensione")]
        [Description("Dimensione del punto o larghezza della linea")]
        [Category("G) Vista mappa")]
        public double DimMappa
        {
            get
            {
                return getVarD("DimMappa");
            }
            set
            {
                setVar("DimMappa", value);
                updateStile();
            }
        }

        [TypeConverter(typeof(objStringConverter))]
        [DisplayName("Immagine")]
        [Description("Nome dell'immagine png")]
        [Category("G) Vista mappa")]
        public string ImmagineMappa
        {
            get
            {
                string blocco = getVarS("ImmagineMappa");
                if (blocco.Equals("0") || blocco.Equals(""))
                {
                    blocco = "(non assegnato)";
                }
                return blocco;
            }
            set
            {
                setVar("ImmagineMappa", value);
                updateStile();
            }
        }


        // Converter per combo-value
        private class objStringConverter : StringConverter
        {
            /// <summary>
            /// Marking the values both supported and exclusive makes the grid show a drop-down that
            /// accepts only the list returned below.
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
                // The list is chosen by property name and read when the grid asks, so it reflects
                // the latest change any style made to the shared static arrays. A name with no
                // match returns null.
                if (context.PropertyDescriptor.Name.Equals("Elemento"))
                {
                    return new StandardValuesCollection(_ListofElementiStile);
                }
                else if (context.PropertyDescriptor.Name.Equals("VistaPianta"))
                {
                    return new StandardValuesCollection(_ListofTipoVistaPianta);
                }
                else if (context.PropertyDescriptor.Name.Equals("VistaSchema"))
                {
                    return new StandardValuesCollection(_ListofTipoVistaSchema);
                }
                else if (context.PropertyDescriptor.Name.Equals("VistaProfilo"))
                {
                    return new StandardValuesCollection(_ListofTipoVistaProfilo);
                }
                else if (context.PropertyDescriptor.Name.Equals("VistaSezione"))
                {
                    return new StandardValuesCollection(_ListofTipoVistaSezione);
                }
                else if (context.PropertyDescriptor.Name.Equals("Vista3D"))
                {
                    return new StandardValuesCollection(_ListofTipoVista3D);
                }
                else if (context.PropertyDescriptor.Name.Equals("BloccoSchema"))
                {
                    return new StandardValuesCollection(zenlelixComponent._ListofBlocks);
                }
                else if (context.PropertyDescriptor.Name.Equals("BloccoPianta"))
                {
                    return new StandardValuesCollection(zenlelixComponent._ListofBlocks);
                }
                else if (context.PropertyDescriptor.Name.Equals("BloccoSezione"))
                {
                    return new StandardValuesCollection(zenlelixComponent._ListofBlocks);
                }
                else if (context.PropertyDescriptor.Name.Equals("BloccoProfilo"))
                {
                    return new StandardValuesCollection(zenlelixComponent._ListofBlocks);
                }
                else if (context.PropertyDescriptor.Name.Equals("RiempimentoPianta"))
                {
                    return new StandardValuesCollection(zenlelixComponent._ListofTipoRetini);
                }
                else if (context.PropertyDescriptor.Name.Equals("RiempimentoUtentePianta"))
                {
                    return new StandardValuesCollection(zenlelixComponent._ListofUserRetini);
                }
                else if (context.PropertyDescriptor.Name.Equals("TipoColoreLineaPianta"))
                {
                    return new StandardValuesCollection(_ListofTipoColore);
                }
                else if (context.PropertyDescriptor.Name.Equals("TipoColoreBordoPianta"))
                {
                    return new StandardValuesCollection(_ListofTipoColore);
                }
                else if (context.PropertyDescriptor.Name.Equals("TipoColoreRiempimentoPianta"))
                {
                    return new StandardValuesCollection(_ListofTipoColore);
                }
                else if (context.PropertyDescriptor.Name.Equals("Forma2D"))
                {
                    // The shape properties offer the shape names that loadGeometrie last stored.
                    return new StandardValuesCollection(_ListofForme2D);
                }
                else if (context.PropertyDescriptor.Name.Equals("Forma3D"))
                {
                    return new StandardValuesCollection(_ListofForme3D);
                }
                else if (context.PropertyDescriptor.Name.Equals("ImmagineMappa"))
                {
                    return new StandardValuesCollection(zenlelixComponent._ListofMapImages);
                }
                return null;
            }
        }

        // Forme 3D e 2D disponibili
        public static string[] _ListofForme3D = new string[] { "Cubo", "Cilindro", "Sfera" };
        /// <summary>
        /// loadGeometrie replaces the 3D names whenever the element type has a forme3D dictionary,
        /// and replaces the 2D list in the same way for forme2D.
        /// </summary>
        public static string[] _ListofForme2D = new string[] { "(non assegnato)" };


        //***** COMMANDS *****

        //Check if object is valid to save
        public override zenlelixCheck getCheck(checkMode mode)
        {
            // The duplicate-name test runs only on insert, so an update may keep its existing
            // name. An empty name is rejected in every mode. Example: inserting a second style
            // named "Muro" fails with "Nome già utilizzato" when getDataCount reports one existing
            // row.
            if (mode == checkMode.insert)
            {
                if (component.getDataCount(zenlelixType(), "Nome", Nome) > 0)
                {
                    return zenlelixCheck.getFalse("Nome già utilizzato");
                }
            }
            if (Nome.Equals(""))
            {
                return zenlelixCheck.getFalse("Nome non assegnato");
            }
            return zenlelixCheck.getTrue();
        }

        // Commands
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            // Builds a new dictionary on each call, holding one command keyed by its title.
            // ExecuteAction finds the command by the same title, so the title text and the
            // comparison there must change together.
            Dictionary<string, zenlelixActionCommand> res = new Dictionary<string, zenlelixActionCommand>();

            // comando 1
            zenlelixActionCommand ac = new zenlelixActionCommand(component, this);
            // cmd is 1 for the first entry, which is the value checkActionCommand tests for.
            ac.cmd = res.Count + 1;
            ac.bSend2obj = true;
            ac.ot_type = zenlelixType();
            ac.objID = ID;
            ac.title = "Aggiorna blocchi";
            ac.icon = 1087;
            ac.bDataTreeView = true;
            ac.bDataListView = true;
            ac.bNoObjAction = true;
            ac.bListAction = true;
            res.Add(ac.title, ac);

            return res;
        }

        // Esecuzione comando
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // getCommands is rebuilt here to map the numeric action back to its title. Any other
            // action goes to the base class.
            if (component.getCommandKey(getCommands(), action).Equals("Aggiorna blocchi"))
            {
                // Reloads the block and map-image lists shared through zenlelixComponent, which
                // feed the Blocco and Immagine combos.
                component.loadBlocks();
                component.loadMapImages();
                return true;
            }

            // Esegui azione standard
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        // Custom command check
        // Custom check layout based on selection
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            // Comando 1 - colonne visualizzate
            if (ac.cmd == 1 && ac.mode == 0)
            {
                // Sets the columns shown for command 1 in mode 0. Other commands and modes come
                // back unchanged.
                ac.columns = "Nome;Elemento;Layer";
            }
            return ac;
        }


        //***** CHECKS *****

        // Check operation
        // "" = ok, no limitations
        public virtual string checkOperation(zenlelixDrawMode mode, zenlelixPolylineOperation op)
        {
            return "";
        }


        //***** DB object add *****

        // Add new style
        public static zenlelixStile add(zenlelixComponent component, string Name, string Descrizione, string Elemento)
        {
            // The one-argument constructor skips init, so setDefault and the Elemento assignment
            // are what fill the new style. The data row is created before setDefault writes any
            // values.
            zenlelixStile ne = new zenlelixStile(component);
            ne.createDataRow();
            ne.setDefault();
            // Name is applied only when no style with that Nome already exists. Otherwise the
            // template name copied by setDefault stays.
            if (object.Equals(component.getObject(ne.zenlelixType(), "Nome", Name), null))
            {
                ne.Nome = Name;
            }
            // Assigning Elemento runs onChangeElemento(true), which replaces Nome with the element
            // name. Example: add(component, "Stile A", "", "Muro") ends with Nome "Muro", whatever
            // Name was.
            ne.Elemento = Elemento;
            component.addNewObject(ne);
            return ne;
        }

        private void CheckListOfTipoPianta()
        {
            // Repeats the plan part of onChangeElemento without touching the schema or shape
            // lists. Any type that is neither point nor line gets the area list.
            string tipo = getTipoElemento("pianta");
            if (tipo.Contains("puntuale"))
            {
                _ListofTipoVistaPianta = _ListofTipoVistaPiantaPUNTO;
            }
            else if (tipo.Contains("lineare"))
            {
                _ListofTipoVistaPianta = _ListofTipoVistaPiantaLINEA;
            }
            else
            {
                _ListofTipoVistaPianta = _ListofTipoVistaPiantaAREA;
            }
        }

        // tipologia
        public static Dictionary<string, TipoElemento> elementi = null;


        // Ritorna il nome del blocco in funzione della modalità di disegno corrente
        public string getBloccoName(zenlelixDrawMode mode, string def)
        {
            // drawmode 0 is the plan and 4 is the schema, as the inline comments mark. Only an
            // exact "Blocco" mode returns the stored block name, which may itself be "(non
            // assegnato)". Example: drawmode 4 with VistaSchema "Polilinea" returns def.
            if (mode.drawmode == 0)
            {
                // Pianta
                if (VistaPianta.Equals("Blocco"))
                {
                    return BloccoPianta;
                }

            }
            else if (mode.drawmode == 4)
            {
                // Schema
                if (VistaSchema.Equals("Blocco"))
                {
                    return BloccoSchema;
                }
            }

            return def;
        }

        // Ritorna la scala del blocco in funzione della modalità di disegno corrente
        public double getScalaBlocco(zenlelixDrawMode mode, double def)
        {
            // Uses the same selection as getBloccoName but returns the scale. A stored scale of 0
            // comes back as 0, not as def.
            if (mode.drawmode == 0)
            {
                // Pianta
                if (VistaPianta.Equals("Blocco"))
                {
                    return ScalaBloccoPianta;
                }
            }
            else if (mode.drawmode == 4)
            {
                // Schema
                if (VistaSchema.Equals("Blocco"))
                {
                    return ScalaBloccoSchema;
                }
            }

            return def;
        }

        // Update stile
        public void updateStile()
        {
            // A style with an empty Nome asks for no redraw. Otherwise the shared
            // zenlelixComponent._ListofUpdateStile and Nome are passed to component.redrawStile.
            if (!Nome.Equals(""))
            {
                component.redrawStile(zenlelixComponent._ListofUpdateStile, Nome);

            }

        }

        // Change Elemento
        public void onChangeElemento(bool bChangeNome)
        {
            // The plan and schema geometry types choose which mode lists go into the shared static
            // fields. The schema list changes only for point and line types and otherwise keeps
            // whatever an earlier call left. The plan list falls back to the area list.
            string tipo = getTipoElemento("pianta");
            string tipo2 = getTipoElemento("schema");
            if (tipo.Contains("puntuale"))
            {
                _ListofTipoVistaPianta = _ListofTipoVistaPiantaPUNTO;
            }
            else if (tipo.Contains("lineare"))
            {
                _ListofTipoVistaPianta = _ListofTipoVistaPiantaLINEA;
            }
            else
            {
                _ListofTipoVistaPianta = _ListofTipoVistaPiantaAREA;
            }
            if (tipo2.Contains("puntuale"))
            {
                _ListofTipoVistaSchema = _ListofTipoVistaSchemaPUNTO;
            }
            else if (tipo2.Contains("lineare"))
            {
                _ListofTipoVistaSchema = _ListofTipoVistaSchemaLINEA;
            }
            // loadGeometrie can overwrite the stored Forma2D with the element's first 2D shape,
            // which is why copyFrom sets Forma2D after Elemento.
            loadGeometrie(getElemento());
            if (bChangeNome)
            {
                // Writes through setVar, not the Nome property, so no redraw is asked for.
                // Example: choosing element "Muro" renames the style "Muro".
                setVar("Nome", Elemento);
            }
        }

        // Ritorna il tipo di geometria dell'elemento
        public string getTipoElemento(string viewtype)
        {
            // Starts from "puntuale", so a null, empty or unknown element, or any exception during
            // lookup, reports a point type. "Territorio" is answered as "areale" for every view
            // without asking the component. Other names are resolved with getZenlelixObjectByName,
            // which is then asked for its geometry type in viewtype.
            string res = "puntuale";
            if (Elemento != null && !Elemento.Equals(""))
            {
                try
                {
                    if (Elemento.Equals("Territorio"))
                    {
                        return "areale";
                    }
                    zenlelixObject obj = component.getZenlelixObjectByName(Elemento);
                    if (obj != null)
                    {
                        res = obj.getGeometryType(viewtype);
                    }
                }
                catch
                {
                }
            }
            return res;
        }

        // Ritorna la tipologia dell'elemento
        public TipoElemento getElemento()
        {
            // Returns null when the dictionary is not loaded, when Elemento is empty, or when no
            // entry has that key, because TryGetValue leaves res null on a miss.
            TipoElemento res = null;
            if (elementi != null && Elemento != null && !Elemento.Equals(""))
            {
                elementi.TryGetValue(Elemento, out res);
            }
            return res;
        }

        public double getShapeParameter(string key)
        {
            // Reads any stored numeric value by its key through getVarD.
            double res = getVarD(key);
            return res;
        }

        public void loadGeometrie(TipoElemento elemento)
        {
            // A null element leaves the shared shape lists as they are. A non-null dictionary
            // replaces its list even when empty, and the stored Forma2D is reset only when at
            // least one 2D shape exists. Example: forme2D keys enumerating as "A", "B" give the
            // list {A, B} and set Forma2D from zenlelixForma2D.get("A").
            if (elemento != null)
            {
                if (elemento.forme3D != null)
                {
                    _ListofForme3D = new List<string>(elemento.forme3D.Keys).ToArray();
                }
                if (elemento.forme2D != null)
                {
                    _ListofForme2D = new List<string>(elemento.forme2D.Keys).ToArray();
                    if (_ListofForme2D.Length > 0)
                    {
                        setVar("Forma2D", zenlelixForma2D.get(_ListofForme2D[0]));
                    }
                }
            }
        }

        public string[] loadForme2D()
        {
            // Returns the shared array itself, not a copy, so a change to its entries affects
            // every style. These two methods do the same for their respective lists.
            return _ListofForme2D;
        }

        public string[] loadForme3D()
        {
            return _ListofForme3D;
        }

    }
}
