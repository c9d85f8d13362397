/*
 * Defines a named drawing style (object type 258) whose values are kept as variables of the base
 * object and shown in a property grid, grouped by plan, profile, section, 3D, schema and map view.
 * The element the style applies to (Elemento) drives most behaviour: getTipoElemento asks the
 * component for that element's geometry type per view ("puntuale", "lineare" or "areale").
 * onChangeElemento, the VistaPianta getter and getHideProperties use that type to pick which
 * option lists the grid offers and which properties it hides. Those option lists are static arrays
 * shared by every instance, so they hold whatever the last style to run these methods assigned.
 * objStringConverter reads them by property name when a drop-down opens, and most setters call
 * updateStile so the component redraws by style name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Text;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiStile : csiObject
    {
        /// <summary>
        /// Category labels used by the attributes below; the letter prefix sets the order of the
        /// groups when the grid sorts categories alphabetically, after "A) Generale".
        /// </summary>
        public const string catPianta = "B) Vista pianta";
        public const string catProfilo = "C) Vista profilo";
        public const string catSezione = "D) Vista sezione";
        public const string cat3D = "E) Vista 3D";
        public const string catSchema = "F) Vista schema";
        public const string catMappa  = "G) Vista mappa";

		/// <summary>
		/// Element types keyed by element name, shared by all styles; null until initTypes runs,
		/// and getElemento returns null for every style while it stays null.
		/// </summary>
		public static Dictionary<string, TipoElemento> elementi = null;
		/// <summary>
		/// Does not call init, so the shared option lists stay as they were; add builds on this
		/// constructor and relies on setDefault and the Elemento assignment instead.
		/// </summary>
		public csiStile(csiComponent component) : base(component, 0) { }
        public csiStile(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Passing false lets the caller defer init until the data row is ready.
        /// </summary>
        public csiStile(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }
    	public override void setDefault()
		{
			base.setDefault();
			// Starts from the component's template object for type 258 and copies all its values.
			// copyFrom casts the object to csiStile, so it must be one.
			copyFrom(component.getObject(csiType()));
		}
        /// <summary>
        /// Order matters: element types are loaded before onChangeElemento, because getElemento
        /// inside loadGeometrie looks the element up in that dictionary. A zero fill scale is
        /// replaced by 1.0 through the setter, so updateStile also runs; passing false to
        /// onChangeElemento keeps the stored Nome.
        /// </summary>
        public override void init()
        {
            base.init();
			if (elementi == null)
				initTypes();
			_ListofElementiStile = component.checkElementiStile();
			if(ScalaRiempimentoPianta == 0.0 )
				ScalaRiempimentoPianta = 1.0;
            onChangeElemento(false);
        }
        /// <summary>
        /// The null guard means the type table is loaded at most once per process, whichever
        /// instance or caller gets there first.
        /// </summary>
        public static void initTypes()
        {
			if (elementi == null)
				elementi = csiComponent.loadTipologie();
        }
        public override String ToString()
        {
			return this.Nome;
        }
        /// <summary>
        /// Styles never take part in external load or save, whatever the mode.
        /// </summary>
        public override bool canLoadExternalData(int mode)
        {
			return false;
		}
		public override bool canSaveExternalData(int mode)
		{
			return false;
		}

		public override String objectName() { return "Stile"; }
        public override String objectListName() { return "Stili"; }
        /// <summary>
        /// The same number is used by getCheck's name count, by add's name lookup, by the template
        /// lookup in setDefault and as ot_type of the command in getCommands.
        /// </summary>
        public override int csiType()
        {
            return 258;
        }
        /// <summary>
        /// Nome is the key property; getCheck rejects a duplicate Nome on insert.
        /// </summary>
        public override String getPropKeyName()
        {
            return "Nome";
        }
        public override int getIcon(int mode)
        {
            return 35;
        }
		/// <summary>
		/// Builds the list of property names the grid hides, from the element's geometry type in
		/// each view and the current mode values. As a side effect it rebuilds the shared
		/// _ListofTipoVista3D, so the Vista3D drop-down offers only shapes the element has.
		/// </summary>
		public override string[] getHideProperties()
		{
			string hideGroup = getTipoElemento("pianta");
			string hideGroupSchema = getTipoElemento("schema");
			string hideGroupProfilo = getTipoElemento("profilo");
			string hideGroupSezione = getTipoElemento("sezione");
			string hideGroup3D = getTipoElemento("3D");
			// Example: an element with two 2D shapes and no 3D shapes gives ["(non assegnato)",
			// "ByTipologia", "Forma2D"]; with no element found only "(non assegnato)" is offered.
			List<string> forme3D = new List<string>(new string[] { "(non assegnato)" });
			TipoElemento el = getElemento();
			if (el != null)
			{
				forme3D.Add("ByTipologia");
				if (el.forme2D != null && el.forme2D.Count > 0)
					forme3D.Add("Forma2D");
				if (el.forme3D != null && el.forme3D.Count > 0)
					forme3D.Add("Forma3D");
			}
			_ListofTipoVista3D = forme3D.ToArray();
			List<string> lista = new List<string>();

			// Point elements hide every fill, colour and arrow property, then by plan mode:
			// unassigned hides symbol and block, a Simbolo mode hides block, a Blocco mode hides
			// symbol; Contains matches substrings, not whole values.
			if (hideGroup.Contains("puntuale"))
			{
				lista.AddRange(new string[] { "RiempimentoPianta","RiempimentoUtentePianta", "ScalaRiempimentoPianta", "OrientamentoRiempimentoPianta",
												"TipoColoreLineaPianta", "ColoreLineaPianta", "TipoColoreBordoPianta", "ColoreBordoPianta", "TipoColoreRiempimentoPianta", 
												"ColoreRiempimentoPianta", "FrecciaPianta", "ScalaFrecciaPianta" });

				if(VistaPianta.Contains("(non assegnato)"))
					lista.AddRange(  new string[] { "SimboloPianta","ScalaSimboloPianta","BloccoPianta","ScalaBloccoPianta" });
				else if (VistaPianta.Contains("Simbolo"))
					lista.AddRange( new string[] { "BloccoPianta","ScalaBloccoPianta" });
				else if (VistaPianta.Contains("Blocco"))
					lista.AddRange( new string[] { "SimboloPianta","ScalaSimboloPianta" });
			}
			else if (hideGroup.Contains("lineare"))
			{
				// Line elements hide fill, border colour, symbol and block properties, and the
				// profile symbol and block; the line colour is hidden only while the plan mode is
				// unassigned.
				lista.AddRange(new string[] {	"RiempimentoPianta","RiempimentoUtentePianta", "ScalaRiempimentoPianta","OrientamentoRiempimentoPianta",
												"TipoColoreBordoPianta","ColoreBordoPianta", "TipoColoreRiempimentoPianta", "ColoreRiempimentoPianta",
												"SimboloPianta", "ScalaSimboloPianta","BloccoPianta","ScalaBloccoPianta",
												"TipoColoreRiempimentoPianta", "ColoreRiempimentoPianta","SimboloProfilo", "ScalaSimboloProfilo","BloccoProfilo" });
	
				if (VistaPianta.Contains("(non assegnato)"))
					lista.AddRange( new string[] { "TipoColoreLineaPianta","ColoreLineaPianta" }); 
			}
			else if (hideGroup.Contains("areale"))
			{
				// Area elements hide block, symbol, line colour and arrow properties and also the
				// profile and section modes. With no plan mode the border and fill properties go
				// too; otherwise the user fill shows only for a PATTERN fill, and scale and
				// orientation are hidden for VUOTO or SOLIDO fills.
				lista.AddRange(new string[] { "ScalaBloccoPianta", "VistaProfilo","VistaSezione", "SimboloPianta","ScalaSimboloPianta","BloccoPianta","ScalaBloccoPianta",
												"TipoColoreLineaPianta","ColoreLineaPianta","SimboloProfilo", "ScalaSimboloProfilo","BloccoProfilo",
												"FrecciaPianta","ScalaFrecciaPianta" });
				
				if (VistaPianta.Contains("(non assegnato)"))
					lista.AddRange( new string[] {	"TipoColoreBordoPianta","ColoreBordoPianta",
													"RiempimentoPianta", "TipoColoreRiempimentoPianta","ColoreRiempimentoPianta",
													"RiempimentoUtentePianta", "ScalaRiempimentoPianta","OrientamentoRiempimentoPianta" });
				else 
				{
					if (!RiempimentoPianta.Contains("PATTERN"))
						lista.Add("RiempimentoUtentePianta");
					if (RiempimentoPianta.Contains("VUOTO")|| RiempimentoPianta.Contains("SOLIDO"))
						lista.AddRange( new string[] { "ScalaRiempimentoPianta","OrientamentoRiempimentoPianta" });
				}
			}
			else
			{
				// Reached only when the element object reports some other geometry type, since
				// getTipoElemento falls back to "puntuale"; all fill, colour and arrow properties
				// are hidden.
				lista.AddRange(new string[] {	"RiempimentoPianta","RiempimentoUtentePianta", "ScalaRiempimentoPianta","OrientamentoRiempimentoPianta",
												"TipoColoreLineaPianta","ColoreLineaPianta", "TipoColoreBordoPianta","ColoreBordoPianta", 
												"TipoColoreRiempimentoPianta", "ColoreRiempimentoPianta",
												"FrecciaPianta",
												"ScalaFrecciaPianta" });
			}

			// Schema view: points hide line colour and arrow, lines hide the block, areas hide
			// both, and any other type also hides the schema mode itself.
			if (hideGroupSchema.Contains("puntuale"))
			{
				lista.AddRange(new string[] {	"ColoreLineaSchema", "FrecciaSchema", "ScalaFrecciaSchema" });
			}
			else if (hideGroupSchema.Contains("lineare"))
			{
				lista.AddRange(new string[] {	"BloccoSchema", "ScalaBloccoSchema"});
			}
			else if (hideGroupSchema.Contains("areale"))
			{
				lista.AddRange(new string[] {	"BloccoSchema", "ScalaBloccoSchema",
												 "ColoreLineaSchema", "FrecciaSchema", "ScalaFrecciaSchema"});
			}
			else
				lista.AddRange(new string[] {	"VistaSchema", "BloccoSchema", "ScalaBloccoSchema",
												"ColoreLineaSchema", "FrecciaSchema", "ScalaFrecciaSchema"});

			// Section view: the three known geometry types hide nothing; only another type hides
			// VistaSezione.
			if (hideGroupSezione.Contains("puntuale"))
			{
			}
			else if (hideGroupSezione.Contains("lineare"))
			{
			}
			else if (hideGroupSezione.Contains("areale"))
			{
			}
			else
			{
				lista.AddRange(new string[] { "VistaSezione" });
			}

			// Profile view for points: unassigned hides symbol, scale and block, a Simbolo mode
			// hides symbol and block, a Blocco mode hides the symbol only; lines hide nothing
			// here.
			if (hideGroupProfilo.Contains("puntuale"))
			{
				if (VistaProfilo.Contains("(non assegnato)"))
					lista.AddRange( new string[] { "SimboloProfilo", "ScalaSimboloProfilo","BloccoProfilo"});
				else if (VistaProfilo.Contains("Simbolo"))
					lista.AddRange(new string[] { "SimboloProfilo", "BloccoProfilo" });
				else if (VistaProfilo.Contains("Blocco"))
					lista.AddRange(new string[] { "SimboloProfilo" });

			}
			else if (hideGroupProfilo.Contains("lineare"))
			{
			}
			else if (hideGroupProfilo.Contains("areale"))
			{
				// Areas with any mode other than unassigned, Simbolo or Blocco also hide
				// VistaProfilo itself.
				if (VistaProfilo.Contains("(non assegnato)"))
					lista.AddRange( new string[] { "SimboloProfilo", "ScalaSimboloProfilo","BloccoProfilo" });
				else if (VistaProfilo.Contains("Simbolo"))
					lista.AddRange( new string[] { "BloccoProfilo"});
				else if (VistaProfilo.Contains("Blocco"))
					lista.AddRange( new string[] { "SimboloProfilo" });
				else
					lista.AddRange( new string[] { "VistaProfilo", "SimboloProfilo", "ScalaSimboloProfilo", "BloccoProfilo" });
			}
			else
			{
				// Any other geometry type hides every profile property, including scale and Z.
				lista.AddRange(new string[] { "VistaProfilo", "SimboloProfilo", "ScalaSimboloProfilo", "BloccoProfilo", "ScalaBloccoProfilo", "ZBloccoProfilo" });
			}

			if (hideGroup3D.Contains("puntuale"))
			{
			}
			else if (hideGroup3D.Contains("lineare"))
			{
			}
			else if (hideGroup3D.Contains("areale"))
			{
			}
			else
				lista.AddRange(new string[] { "Vista3D", "Colore3D" });
			// Colore3D is hidden unless existsString finds the 3D mode in
			// "Forma2D;Forma3D;ByTipologia".
			if (!ExtStrings.existsString(Vista3D, "Forma2D;Forma3D;ByTipologia"))
				lista.AddRange(new string[] { "Colore3D" });
			// The shape editors use Equals, so Forma2D and Forma3D show only when the 3D mode is
			// exactly that value.
			if (!Vista3D.Equals("Forma2D"))
				lista.AddRange(new string[] { "Forma2D" });
			if (!Vista3D.Equals("Forma3D"))
				lista.AddRange(new string[] { "Forma3D" });
			return lista.ToArray();
		}
        /// <summary>
        /// Throws InvalidCastException unless csiObj is a csiStile. Elemento goes first because its
        /// setter runs onChangeElemento(true), which overwrites Nome with the element name and may
        /// reset the Forma2D variable; Nome and Forma2D are assigned afterwards so the source
        /// values win. Profile, section and map values and RiempimentoUtentePianta keep this
        /// object's own values. Most setters below call updateStile, so a named style may request a
        /// redraw per property.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            csiStile csiObjConv = (csiStile)csiObj;
            Elemento = csiObjConv.Elemento;
            Nome = csiObjConv.Nome;
			Layer = csiObjConv.Layer;

			VistaPianta = csiObjConv.VistaPianta;
			BloccoPianta = csiObjConv.BloccoPianta;
			ScalaBloccoPianta = csiObjConv.ScalaBloccoPianta;
			ColoreBordoPianta = csiObjConv.ColoreBordoPianta;
			ColoreRiempimentoPianta = csiObjConv.ColoreRiempimentoPianta;
			RiempimentoPianta = csiObjConv.RiempimentoPianta;
			ScalaRiempimentoPianta = csiObjConv.ScalaRiempimentoPianta;
			OrientamentoRiempimentoPianta = csiObjConv.OrientamentoRiempimentoPianta;
			FrecciaPianta = csiObjConv.FrecciaPianta;
			ScalaFrecciaPianta = csiObjConv.ScalaFrecciaPianta;
			ColoreLineaPianta = csiObjConv.ColoreLineaPianta;
			VistaSchema = csiObjConv.VistaSchema;
			BloccoSchema = csiObjConv.BloccoSchema;
			ScalaBloccoSchema = csiObjConv.ScalaBloccoSchema;
			ColoreLineaSchema = csiObjConv.ColoreLineaSchema;
			FrecciaSchema = csiObjConv.FrecciaSchema;
			ScalaFrecciaSchema = csiObjConv.ScalaFrecciaSchema;
			Vista3D = csiObjConv.Vista3D;
			Colore3D = csiObjConv.Colore3D;
			// The shapes are copied as raw stored strings via setVar, not through the Forma2D and
			// Forma3D properties, whose setters read a shared component object instead of the
			// value.
			setVar("Forma2D", csiObjConv.getVarS("Forma2D"));
			setVar("Forma3D", csiObjConv.getVarS("Forma3D"));
		}
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // On insert the duplicate-name check comes first; an empty name fails in every mode,
            // and anything else passes.
            if ((mode == csiObject.checkMode.insert) && (component.getDataCount(csiType(), "Nome", Nome) > 0))
                return csiCheck.getFalse("Nome già utilizzato");
            else if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            else
                return csiCheck.getTrue();
        }
		/// <summary>
		/// Returns "" for every mode and operation; subclasses can override it.
		/// </summary>
		public virtual String checkOperation(csiDrawMode mode, csiPolylineOperation op)
		{
			return "";
		}
		/// <summary>
		/// Creates the data row before setDefault so template values have somewhere to be stored.
		/// The name is set only when no type-258 object already has it; the Elemento assignment
		/// that follows runs onChangeElemento(true), which sets Nome from the element.
		/// </summary>
		public static csiStile add(csiComponent component, string Name, string Descrizione, string Elemento)
		{
			csiStile csi = new csiStile(component);
			csi.createDataRow();
			csi.setDefault();
			if ( Object.Equals(component.getObject(csi.csiType(), "Nome", Name), null))
				csi.Nome = Name;
			csi.Elemento = Elemento;
			component.addNewObject(csi);
			return csi;
		}


		/// <summary>
		/// Same plan-list choice as in onChangeElemento; any type other than point or line,
		/// including an unknown one, gets the area list.
		/// </summary>
		private void CheckListOfTipoPianta()
		{
			string hideGroup = getTipoElemento("pianta");
			if (hideGroup.Contains("puntuale"))
				_ListofTipoVistaPianta = _ListofTipoVistaPiantaPUNTO;
			else if (hideGroup.Contains("lineare"))
				_ListofTipoVistaPianta = _ListofTipoVistaPiantaLINEA;
			else
				_ListofTipoVistaPianta = _ListofTipoVistaPiantaAREA;
		}

		/// <summary>
		/// drawmode 0 reads the plan properties and 4 the schema properties; the block name comes
		/// back only when that mode is exactly "Blocco". Example: VistaPianta "Polilinea" with
		/// drawmode 0 returns def; any other drawmode returns def too. The name may be "(non
		/// assegnato)" when no block is stored.
		/// </summary>
		public string getBloccoName(csiDrawMode mode, string def)
		{
			if (mode.drawmode == 0)
			{
				if (VistaPianta.Equals("Blocco"))
					return BloccoPianta;
			}
			else if (mode.drawmode == 4)
			{
				if (VistaSchema.Equals("Blocco"))
					return BloccoSchema;
			}
			return def;
		}
		/// <summary>
		/// Same selection as getBloccoName, returning the matching block scale or def.
		/// </summary>
		public double getScalaBlocco(csiDrawMode mode, double def)
		{
			if (mode.drawmode == 0)
			{
				if (VistaPianta.Equals("Blocco"))
					return ScalaBloccoPianta;
			}
			else if (mode.drawmode == 4)
			{
				if (VistaSchema.Equals("Blocco"))
					return ScalaBloccoSchema;
			}
			return def;
		}
		/// <summary>
		/// Unnamed styles are skipped, since the component redraws by style name.
		/// </summary>
		public void updateStile()
		{
			if (!Nome.Equals(""))
				component.redrawStile(csiComponent._ListofUpdateStile, Nome);
		}
		/// <summary>
		/// Called from init with false and from the Elemento setter with true. The plan list is
		/// always reassigned; the schema list only for point and line types, so for other types it
		/// keeps whatever was last set. bChangeNome renames the style after its element.
		/// </summary>
		public void onChangeElemento(bool bChangeNome)
		{
			string hideGroup = getTipoElemento("pianta");
			string hideGroupSchema = getTipoElemento("schema");
			if (hideGroup.Contains("puntuale"))
				_ListofTipoVistaPianta = _ListofTipoVistaPiantaPUNTO;
			else if (hideGroup.Contains("lineare"))
				_ListofTipoVistaPianta = _ListofTipoVistaPiantaLINEA;
			else
				_ListofTipoVistaPianta = _ListofTipoVistaPiantaAREA;
			if (hideGroupSchema.Contains("puntuale"))
				_ListofTipoVistaSchema = _ListofTipoVistaSchemaPUNTO;
			else if (hideGroupSchema.Contains("lineare"))
				_ListofTipoVistaSchema = _ListofTipoVistaSchemaLINEA;

			loadGeometrie(getElemento());
			if (bChangeNome)
				Nome = Elemento;
		}
		/// <summary>
		/// Defaults to "puntuale" when Elemento is empty, the element object is not found or any
		/// exception is thrown, since the catch swallows it. "Territorio" returns "areale" for
		/// every view without asking the component.
		/// </summary>
		public string getTipoElemento(string viewtype)
		{
			string hideGroup = "puntuale";
			if (Elemento != null && !Elemento.Equals(""))
			{
				try
				{
					if (Elemento.Equals("Territorio"))
						return "areale";
					csiObject st = component.getCsiObjectByName(Elemento);
					if (st != null)
						hideGroup = st.getGeometryType(viewtype);
				}
				catch
				{
				}
			}
			return hideGroup;
		}
		/// <summary>
		/// Returns null when the type table is not loaded, Elemento is empty or no entry has that
		/// name.
		/// </summary>
		public TipoElemento getElemento()
		{
			TipoElemento st = null;
			if (elementi != null && Elemento != null && !Elemento.Equals(""))
				elementi.TryGetValue(Elemento, out st);
			return st;
		}

		/// <summary>
		/// Reads the stored double under any key, with no check that the key names a shape
		/// parameter.
		/// </summary>
		public double getShapeParameter(string key)
		{
			return getVarD(key);
		}
		/// <summary>
		/// Replaces the shared shape lists with the element's shape names; a null element or a null
		/// dictionary leaves the previous lists in place. When 2D shapes exist the stored Forma2D
		/// is reset to what csiForma2D.get returns for the first name, on every call.
		/// </summary>
		public void loadGeometrie(TipoElemento elemento)
		{
			if ( elemento != null)
			{
				if (elemento.forme3D != null )
				{
					_ListofForme3D = new List<string>(elemento.forme3D.Keys).ToArray();
				}
				if (elemento.forme2D != null )
				{
					_ListofForme2D = new List<string>(elemento.forme2D.Keys).ToArray();
					if (_ListofForme2D.Length != 0)
						setVar("Forma2D", csiForma2D.get(_ListofForme2D[0]));
				}
			}
			
		}
		/// <summary>
		/// Returns the shared static array itself, not a copy, as does loadForme3D.
		/// </summary>
		public String[] loadForme2D()
		{
			return _ListofForme2D;
		}
		public String[] loadForme3D()
		{
			return _ListofForme3D;
		}
		/// <summary>
		/// Builds a single command; on the empty dictionary list.Count + 1 gives 1, the number
		/// checkActionCommand tests. The title is also the dictionary key, which ExecuteAction
		/// matches through getCommandKey.
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> list = new Dictionary<string, csiActionCommand>();
			csiActionCommand cmd;
			cmd = new csiActionCommand(component, this);
			cmd.cmd = list.Count + 1;
			cmd.bSend2obj = true;
			cmd.ot_type = csiType();
			cmd.objID = ID;
			cmd.title = "Aggiorna blocchi";
			cmd.icon = 1087;
			cmd.bDataTreeView = true;
			cmd.bDataListView = true;
			cmd.bNoObjAction = true;
			cmd.bListAction = true;
			list.Add(cmd.title, cmd);

			return list;
		}
		public override bool ExecuteAction(Object sender, int action, int param1, int param2, string param3)
		{

			// Only "Aggiorna blocchi" is handled here; it reloads the component's blocks and map
			// images, and every other action goes to the base class.
			String key = component.getCommandKey(getCommands(), action);
			if (key.Equals("Aggiorna blocchi"))
			{
				component.loadBlocks();
				component.loadMapImages();
				return true;
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			// For command 1 in mode 0, the list view shows the Nome, Elemento and Layer columns.
			if (ac.cmd == 1)
			{
				if (ac.mode == 0)
				{
					ac.columns = "Nome;Elemento;Layer" ;
				}
			}
			return ac;
		}

		[Description("Nome")]
		[Category("A) Generale")]
		[Position(1, 1, 0)]
        public String Nome
        {
            get
            {
                return getVarS("Nome");
            }
            set
            {
                setVar("Nome", value);
            }
        }
		/// <summary>
		/// Elemento's fallback is the first entry of the shared element list, or "" when that list
		/// is empty.
		/// </summary>
		[DisplayName("Applicabile a")]
		[Description("Definisce il tipo di elemento a cui è applicabile lo stile")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
		public string Elemento
		{
			get
			{
				string value;
				if (_ListofElementiStile != null && _ListofElementiStile.Length != 0)
					value = _ListofElementiStile[0];
				else
					value = "";
	            return getCheckString("Elemento", value);
			}
			// Assigning Elemento renames the style to the element name and reloads the option and
			// shape lists via onChangeElemento(true).
			set
			{
				setVar("Elemento", value);
				onChangeElemento(true);
			}
		}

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

		[DisplayName("Modalità")]
		[Description("Modalità di visualizzazione dello schema")]
        [Category(catSchema)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public String VistaSchema
		{
			get
			{
				// The fallback is the first entry of the shared schema list, "(non assegnato)" in
				// every list assigned here.
				return getCheckString("VistaSchema", _ListofTipoVistaSchema[0]);
			}
			set
			{
				setVar("VistaSchema", value);
				// Exceptions from the redraw are swallowed here, unlike in most other setters.
				try { updateStile(); }
				catch { }
			}
		}
		[DisplayName("Blocco")]
		[Description("Nome del blocco dwg/dxf")]
		[Category(catSchema)]
		[TypeConverter(typeof(objStringConverter))]
		public string BloccoSchema
		{
			get
			{
				// A stored "0" or empty name reads as "(non assegnato)"; the same rule holds for
				// the other block names and the map image.
				string n = getVarS("BloccoSchema");
				if (n.Equals("0") || n.Equals(""))
					n = "(non assegnato)";
				return n;
			}
			set
			{
				setVar("BloccoSchema", value);
				updateStile();
			}
		}
		[DisplayName("Scala")]
		[Description("Scala blocco X/Y/Z")]
		[Category(catSchema)]
		public double ScalaBloccoSchema
		{
			get
			{
				// getScalaBlocco returns this value for drawmode 4 when the schema mode is
				// "Blocco".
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
		[Category(catSchema)]
		[Description("Colore")]
		public csiColor ColoreLineaSchema
		{
			// The colour is stored as its string form and parsed into a new csiColor on each read,
			// so changing the returned object stores nothing until it is assigned back.
			get { return new csiColor(getVarS("ColoreLineaSchema")); }
			set { setVar("ColoreLineaSchema", value.ToString()); updateStile(); }
		}
		[Editor(typeof(edsColorEditor), typeof(UITypeEditor))]
		[DisplayName("Freccia")]
		[Description("Disegna il verso")]
		[Category(catSchema)]
		[TypeConverter(typeof(edsBooleanConverter))]
		public bool FrecciaSchema
        {
            get
            {
                // Hidden for point and area schema elements by getHideProperties.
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
		[Category(catSchema)]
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

		[DisplayName("Modalità")]
		[Description("Modalità di visualizzazione della pianta")]
		[Category(csiStile.catPianta)]
		[TypeConverter(typeof(objStringConverter))]
		[Refresh(true, false, false)]
		public String VistaPianta
		{
			get
			{
				// The plan list is reselected on every read so the fallback matches the element's
				// current geometry type; each read queries the component through getTipoElemento.
				CheckListOfTipoPianta();
				return getCheckString("VistaPianta", _ListofTipoVistaPianta[0]);
			}
			set
			{
				setVar("VistaPianta", value);
				try
				{
					// Redraw failures are swallowed, so storing the mode always completes.
					updateStile();
				}
				catch { }
			}
		}
		[Editor(typeof(edsColorEditor), typeof(UITypeEditor))]
		[DisplayName("Colore linea")]
		[Category(csiStile.catPianta)]
		[Description("Colore")]
		public csiColor ColoreLineaPianta
		{
			get { return new csiColor(getVarS("ColoreLineaPianta")); }
			set { setVar("ColoreLineaPianta", value.ToString()); updateStile(); }
		}

		[Editor(typeof(edsColorEditor), typeof(UITypeEditor))]
		[DisplayName("Freccia")]
		[Description("Disegna il verso")]
		[Category(csiStile.catPianta)]
		[TypeConverter(typeof(edsBooleanConverter))]
		public bool FrecciaPianta
		{
			get
			{
				// Hidden by getHideProperties for point, area and unknown plan geometry.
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
		[Category(csiStile.catPianta)]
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
		[DisplayName("Blocco")]
		[Description("Nome del blocco dwg/dxf")]
		[Category(csiStile.catPianta)]
		[TypeConverter(typeof(objStringConverter))]
		public string BloccoPianta
		{
			get
			{
				// getBloccoName returns this name for drawmode 0 when the plan mode is "Blocco".
				string n = getVarS("BloccoPianta");
				if (n.Equals("0") || n.Equals(""))
					n = "(non assegnato)";
				return n;
			}
			set {
				setVar("BloccoPianta", value);
				updateStile();
			}
		}
		[DisplayName("Scala")]
		[Description("Scala blocco X/Y/Z")]
		[Category(csiStile.catPianta)]
		public double ScalaBloccoPianta
		{
			get
			{
				// getScalaBlocco returns this value for drawmode 0 when the plan mode is "Blocco".
				return getVarD("ScalaBloccoPianta");
			}
			set {
				setVar("ScalaBloccoPianta", value);
				updateStile();
			}
		}
		[DisplayName("Riempimento")]
		[Description("Tipo di riempimento")]
		[Category(csiStile.catPianta)]
		[TypeConverter(typeof(objStringConverter))]
		[Refresh(true, false, false)]
		public String RiempimentoPianta
		{
			get
			{
				// The fallback is the first entry of the component's fill list; getHideProperties
				// checks this value for the substrings PATTERN, VUOTO and SOLIDO.
				return getCheckString("RiempimentoPianta", csiComponent._ListofTipoRetini[0]);
			}
			set
			{
				setVar("RiempimentoPianta", value);
				updateStile();
			}
		}

		[Editor(typeof(edsColorEditor), typeof(UITypeEditor))]
		[DisplayName("Colore linea")]
		[Category(csiStile.catPianta)]
		[Description("Colore")]
		public csiColor ColoreBordoPianta
		{
			// Displayed as "Colore linea", but it is the plan border colour that area elements
			// use.
			get { return new csiColor(getVarS("ColoreBordoPianta")); }
			set { setVar("ColoreBordoPianta", value.ToString()); updateStile(); }
		}

		[Editor(typeof(edsColorEditor), typeof(UITypeEditor))]
		[DisplayName("Colore riempimento")]
		[Category(csiStile.catPianta)]
		[Description("Colore")]
		public csiColor ColoreRiempimentoPianta
		{
			get { return new csiColor( getVarS( "ColoreRiempimentoPianta")); }
			set {
				setVar("ColoreRiempimentoPianta", value.ToString());
				updateStile();
			}
		}

		[DisplayName("Riempimento utente")]
		[Description("Nome del riempimento utente")]
		[Category(csiStile.catPianta)]
		[TypeConverter(typeof(objStringConverter))]
		public String RiempimentoUtentePianta
		{
			get
			{
				// Shown for area elements only when the fill contains PATTERN.
				return getCheckString("RiempimentoUtentePianta", csiComponent._ListofUserRetini[0]);
			}
			set
			{
				setVar("RiempimentoUtentePianta", value);
				updateStile();
			}
		}
		[DisplayName("Scala")]
		[Description("Scala riempimento")]
		[Category(csiStile.catPianta)]
		public double ScalaRiempimentoPianta
		{
			get
			{
				// init replaces a stored zero with 1.0.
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
		[Category(csiStile.catPianta)]
		public double OrientamentoRiempimentoPianta
		{
			get
			{
				// Hidden for VUOTO and SOLIDO fills of area elements.
				return getVarD("OrientamentoRiempimentoPianta");
			}
			set
			{
				setVar("OrientamentoRiempimentoPianta", value);
				updateStile();
			}
		}

		// vista profilo
		[DisplayName("Modalità")]
		[Description("Modalità di visualizzazione del profilo")]
		[Category(csiStile.catProfilo)]
		[TypeConverter(typeof(objStringConverter))]
		[Refresh(true, false, false)]
		public String VistaProfilo
		{
			get
			{
				// Profile setters only store the value; unlike the plan and schema setters they
				// never call updateStile.
				return getCheckString("VistaProfilo", _ListofTipoVistaProfilo[0]);
			}
			set
			{
				setVar("VistaProfilo", value);
			}
		}
		[DisplayName("Blocco")]
		[Description("Nome del blocco dwg/dxf")]
		[Category(csiStile.catProfilo)]
		[TypeConverter(typeof(objStringConverter))]
		public string BloccoProfilo
		{
			get
			{
				string n = getVarS("BloccoProfilo");
				if (n.Equals("0") || n.Equals(""))
					n = "(non assegnato)";
				return n;
			}
			set
			{
				setVar("BloccoProfilo", value);
			}
		}
		[DisplayName("Scala")]
		[Description("Scala blocco")]
		[Category(csiStile.catProfilo)]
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

		/// <summary>
		/// Hidden together with the other profile properties when the profile geometry type is not
		/// one of the three known ones.
		/// </summary>
		[DisplayName("Z")]
		[Description("Quota di riferimento del blocco rispetto")]
		[Category(csiStile.catProfilo)]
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

		// vista sezione
		[DisplayName("Modalità")]
		[Description("Modalità di visualizzazione della sezione")]
		[Category(csiStile.catSezione)]
		[TypeConverter(typeof(objStringConverter))]
		[Refresh(true, false, false)]
		public String VistaSezione
		{
			get
			{
				// The mode setter does not request a redraw, while the section block and scale
				// setters do.
				return getCheckString("VistaSezione", _ListofTipoVistaSezione[0]);
			}
			set
			{
				setVar("VistaSezione", value);
			}
		}
		[DisplayName("Blocco")]
		[Description("Nome del blocco dwg/dxf")]
		[Category(csiStile.catSezione)]
		[TypeConverter(typeof(objStringConverter))]
		public string BloccoSezione
		{
			get
			{
				string n = getVarS("BloccoSezione");
				if (n.Equals("0") || n.Equals(""))
					n = "(non assegnato)";
				return n;
			}
			set
			{
				setVar("BloccoSezione", value);
				updateStile();
			}
		}
		[DisplayName("Scala")]
		[Description("Scala blocco X/Y/Z")]
		[Category(csiStile.catSezione)]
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
	
		[DisplayName("Modalità")]
		[Description("Modalità di visualizzazione 3D")]
		[Category(cat3D)]
		[TypeConverter(typeof(objStringConverter))]
		[Refresh(true, false, false)]
		public String Vista3D
		{
			get
			{
				// The fallback is the first entry of the shared 3D list, which stays the full
				// static list until some style runs getHideProperties.
				return getCheckString("Vista3D", _ListofTipoVista3D[0]);
			}
			set
			{
				// No redraw is requested; the shape editors appear or disappear only after the
				// grid reruns getHideProperties.
				setVar("Vista3D", value);
			}
		}
		[Editor(typeof(edsColorEditor), typeof(UITypeEditor))]
		[DisplayName("Colore")]
		[Category(cat3D)]
		[Description("Colore")]
		public csiColor Colore3D
		{
			// Hidden unless the 3D mode is Forma2D, Forma3D or ByTipologia.
			get { return new csiColor(getVarS("Colore3D")); }
			set { setVar("Colore3D", value.ToString());
				updateStile();
			}
		}

		[Editor(typeof(edsForma2DEditor), typeof(UITypeEditor))]
		[DisplayName("Forma 2D")]
		[WDescription("Forma 2D")]
		[Category(cat3D)]
		public csiForma2D Forma2D
		{
			get
			{
				// Loads the stored string into the component's type-264 object at index 1 and
				// returns that object, not a new one.
				csiForma2D g = (csiForma2D)component.getObject(264, 1);
				g.set(getVarS("Forma2D"));
				return g;
			}
			set
			{
				// The assigned value is not read: the stored string comes from the component's
				// type-264 object at index 2.
				csiForma2D g = (csiForma2D)component.getObject(264, 2);
				setVar("Forma2D", g.get());
			}
		}

		[Editor(typeof(edsForma3DEditor), typeof(UITypeEditor))]
		[DisplayName("Forma 3D")]
		[Description("Forma 3D")]
		[Category(cat3D)]
		public csiForma3D Forma3D
		{
			get
			{
				// Same scheme as Forma2D, with the type-265 object at index 1 for reading.
				csiForma3D g = (csiForma3D)component.getObject(265, 1);
				g.set(getVarS("Forma3D"));
				return g;
			}
			set
			{
				// Again the assigned value is ignored; the stored string comes from the type-265
				// object at index 2.
				csiForma3D g = (csiForma3D)component.getObject(265, 2);
				setVar("Forma3D", g.get());
			}
		}

		// vista mappa
		[Editor(typeof(edsColorEditor), typeof(UITypeEditor))]
		[DisplayName("Colore")]
		[Category(csiStile.catMappa)]
		[Description("Colore del punto della linea o del poligono")]
		public csiColor ColoreMappa
		{
			// Map properties are never hidden by getHideProperties and are not copied by copyFrom.
			get { return new csiColor(getVarS("ColoreMappa")); }
			set
			{
				setVar("ColoreMappa", value.ToString());
				updateStile();
			}
		}
		[DisplayName("Dimensione")]
		[Description("Dimensione del punto o larghezza della linea")]
		[Category(csiStile.catMappa)]
		public double DimMappa
		{
			get
			{
				// One value is used as the point size or the line width, depending on the element.
				return getVarD("DimMappa");
			}
			set
			{
				setVar("DimMappa", value);
				updateStile();
			}
		}
		[DisplayName("Immagine")]
		[Description("Nome dell'immagine png")]
		[Category(csiStile.catMappa)]
		[TypeConverter(typeof(objStringConverter))]
		public string ImmagineMappa
		{
			get
			{
				// The drop-down offers the component's map image list, which "Aggiorna blocchi"
				// reloads.
				string n = getVarS("ImmagineMappa");
				if (n.Equals("0") || n.Equals(""))
					n = "(non assegnato)";
				return n;
			}
			set
			{
				setVar("ImmagineMappa", value);
				updateStile();
			}
		}

		public static String[] _ListofTipoStile = new String[]
		{
			"Elemento puntuale",
			"Elemento lineare",
			"Elemento areale",
		};
		/// <summary>
		/// Each mode list starts with "(non assegnato)", so every mode getter falls back to
		/// unassigned when nothing is stored.
		/// </summary>
		public static String[] _ListofTipoVistaPiantaPUNTO = new String[]
		{
			"(non assegnato)",
			"Blocco",
		};
		public static String[] _ListofTipoVistaPiantaLINEA = new String[]
		{
			"(non assegnato)",
			"Polilinea",
			"Traccia",
		};
		public static String[] _ListofTipoVistaPiantaAREA = new String[]
		{
			"(non assegnato)",
			"Poligono",
		};
		public static String[] _ListofTipoVistaSchemaPUNTO = new String[]
		{
			"(non assegnato)",
			"Blocco"
		};
		public static String[] _ListofTipoVistaSchemaLINEA = new String[]
		{
			"(non assegnato)",
			"Polilinea"
		};
		/// <summary>
		/// Replaced by reference with one of the point, line or area lists by onChangeElemento and
		/// CheckListOfTipoPianta; being static, it reflects the last style that did so.
		/// </summary>
		public static String[] _ListofTipoVistaPianta = new String[]
		{
			"(non assegnato)"
		};
		/// <summary>
		/// Reassigned by onChangeElemento only for point and line schema types.
		/// </summary>
		public static String[] _ListofTipoVistaSchema = new String[]
		{
			"(non assegnato)"
		};
		public static String[] _ListofTipoVistaProfilo = new String[]
		{
			"(non assegnato)",
			"Blocco",
		};
		public static String[] _ListofTipoVistaSezione = new String[]
		{
			"(non assegnato)",
			"Blocco",
		};
		/// <summary>
		/// Replaced by getHideProperties with the element's available 3D modes.
		/// </summary>
		public static String[] _ListofTipoVista3D = new String[]
		{
			"(non assegnato)",
			"Forma2D",
			"Forma3D",
			"ByTipologia",
			"Blocco3D",
			"Ifc"
		};

		public static String[] _ListofTipoColore = new String[]
		{
			"ByLayer",
			"Fisso",
		};
		/// <summary>
		/// Replaced in init with the list from component.checkElementiStile.
		/// </summary>
		public static String[] _ListofElementiStile = new String[]
		{
		  "(non assegnato)"
		};
		/// <summary>
		/// Both shape lists are replaced by loadGeometrie with the element's shape names when the
		/// element defines them.
		/// </summary>
		public static String[] _ListofForme3D = new String[]
		{
			"Cubo",
			"Cilindro",
			"Sfera"
		};
		public static String[] _ListofForme2D = new String[]
		{
			"(non assegnato)"
		};

		/// <summary>
		/// Standard values are marked exclusive, so the grid offers a closed drop-down instead of
		/// free text. The list is chosen by property name each time the drop-down opens, so it
		/// reflects the latest assignment to the shared arrays.
		/// </summary>
		private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Returning null for unmatched names means no standard values are offered for that
                // property.
                if (context.PropertyDescriptor.Name.Equals("Elemento"))
				{
					return new TypeConverter.StandardValuesCollection(_ListofElementiStile);
				}
                if (context.PropertyDescriptor.Name.Equals("VistaPianta"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipoVistaPianta);
                if (context.PropertyDescriptor.Name.Equals("VistaSchema"))
					return new TypeConverter.StandardValuesCollection(_ListofTipoVistaSchema);
					if (context.PropertyDescriptor.Name.Equals("VistaProfilo"))
						return new TypeConverter.StandardValuesCollection(_ListofTipoVistaProfilo);
					if (context.PropertyDescriptor.Name.Equals("VistaSezione"))
						return new TypeConverter.StandardValuesCollection(_ListofTipoVistaSezione);
				if (context.PropertyDescriptor.Name.Equals("Vista3D"))
					return new TypeConverter.StandardValuesCollection(_ListofTipoVista3D);
				if (context.PropertyDescriptor.Name.Equals("BloccoSchema"))
                    return new TypeConverter.StandardValuesCollection(csiComponent._ListofBlocks);
                if (context.PropertyDescriptor.Name.Equals("BloccoPianta"))
                    return new TypeConverter.StandardValuesCollection(csiComponent._ListofBlocks);
                if (context.PropertyDescriptor.Name.Equals("BloccoSezione"))
                    return new TypeConverter.StandardValuesCollection(csiComponent._ListofBlocks);
				if (context.PropertyDescriptor.Name.Equals("BloccoProfilo"))
					return new TypeConverter.StandardValuesCollection(csiComponent._ListofBlocks);
				if (context.PropertyDescriptor.Name.Equals("RiempimentoPianta"))
					return new TypeConverter.StandardValuesCollection(csiComponent._ListofTipoRetini);
				if (context.PropertyDescriptor.Name.Equals("RiempimentoUtentePianta"))
					return new TypeConverter.StandardValuesCollection(csiComponent._ListofUserRetini);
				if (context.PropertyDescriptor.Name.Equals("TipoColoreLineaPianta"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipoColore);
                if (context.PropertyDescriptor.Name.Equals("TipoColoreBordoPianta"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipoColore);
                if (context.PropertyDescriptor.Name.Equals("TipoColoreRiempimentoPianta"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipoColore);
				if (context.PropertyDescriptor.Name.Equals("Forma2D"))
					return new TypeConverter.StandardValuesCollection(_ListofForme2D);
				if (context.PropertyDescriptor.Name.Equals("Forma3D"))
					return new TypeConverter.StandardValuesCollection(_ListofForme3D);
				if (context.PropertyDescriptor.Name.Equals("ImmagineMappa"))
					return new TypeConverter.StandardValuesCollection(csiComponent._ListofMapImages);
				else
					return null;
			}
        }
	}
}
