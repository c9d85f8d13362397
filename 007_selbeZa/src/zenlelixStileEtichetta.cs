/*
 * Defines a label-style record kept in the component's data through the csiObject variable API:
 * most properties read through getVarS or getVarD, and every setter writes through setVar. Three
 * static string arrays supply the drop-down choices that the nested converter hands to the
 * property grid, and init refreshes the label-element list from the component. add builds a new
 * style by creating its data row, copying the component's default object through setDefault, and
 * then applying the caller's values before registering it. Setting Descrizione or Colore asks the
 * component to redraw the labels that use this style's Nome, and setting ScalaTesto calls redraw.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Collections.Generic;

namespace selbeZa
{
    public class csiStileEtichetta : csiObject
    {
        /// <summary>
        /// Unlike the other two constructors, this one never calls init, so the shared element list
        /// keeps whatever a previous init stored; add builds its styles with this form.
        /// </summary>
        public csiStileEtichetta(csiComponent component) : base(component,0) { }
        public csiStileEtichetta(csiComponent component,int index):base(component, index)
        {
            init();
        }
        /// <summary>
        /// With bInit false the object is built without refreshing the shared element list.
        /// </summary>
        public csiStileEtichetta(csiComponent component, int index,bool bInit) : base(component, index)
        {
            if (bInit) 
                    init();
        }
        public override void setDefault()
        {
            base.setDefault();
            // The object returned for this type must be a csiStileEtichetta, because copyFrom
            // casts it without a check. The copy also overwrites Nome.
            this.copyFrom(this.component.getObject(this.csiType()));
        }
        public override void init()
        {
            base.init();
            // The list is static, so every init replaces the Elemento choices for all label
            // styles, not only for this one.
            _ListofElementiEtichetta=this.component.checkElementiEtichetta();
        }

        public override string ToString()
        {
            // Example: Nome "E1" and Descrizione "base" give "E1: base".
            return Nome + ": " + Descrizione;
        }
        public override bool canLoadExternalData(int mode){return true;}
        public override bool canSaveExternalData(int mode){return true;}
       public override string objectName() { return "StileEtichetta"; }
		public override string objectListName() { return "StiliEtichette"; }
		public override int csiType() { return (int)csiType_enum.tableStileEtichetta; }
		public override int getIcon(int mode) { return (int)eed.Icon.StileEtichetta; }
		public override string getPropKeyName() {return "Nome";}
		public override string[] getHideProperties()
		{
			// The base list is copied and returned with no entries added, so this type hides
			// exactly what the base type hides.
			List<string> list = new List<string>(base.getHideProperties());
			return list.ToArray();
		}
        /// <summary>
        /// Nome is assigned before Descrizione and Colore because those setters call updateStile,
        /// which redraws by the current Nome. The ScalaTesto setter also calls redraw, so one copy
        /// can set off several redraws.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            csiStileEtichetta source = (csiStileEtichetta)csiObj;
            Nome = source.Nome;
            Descrizione = source.Descrizione;
            Elemento = source.Elemento;
            DistanzaX = source.DistanzaX;
            DistanzaY = source.DistanzaY;
            Colore = source.Colore;
            ScalaTesto = source.ScalaTesto;
            Filtro = source.Filtro;
            Tipo = source.Tipo;
            Vista = source.Vista;
        }
		public static string[] _ListofTipo={"Puntuale","Lineare","Areale"};
		public static string[] _ListofTipoVista={"Schema","Pianta","Profilo","Sezione","3D"};
		/// <summary>
		/// Starts with a single placeholder entry until init replaces it with the component's list.
		/// The Elemento getter always passes the list's current first entry to getCheckString.
		/// </summary>
		public static string[] _ListofElementiEtichetta={"(non assegnato)"};

		/// <summary>
		/// Property-grid converter shared by Elemento, Tipo and Vista. It picks the array by
		/// comparing the property's name with fixed strings, and because it is exclusive the grid
		/// accepts only the listed values.
		/// </summary>
		private class objStringConverter : StringConverter
		{
			// Set the property to display the list.
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}
			// Prevent custom conversions to the property (limit the 
			// collection to the string array we provide).
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}
			// Set the values from the arrays as the list members.
			public override
				System.ComponentModel.TypeConverter.StandardValuesCollection
				GetStandardValues(ITypeDescriptorContext context)
			{
				if ((context.PropertyDescriptor.Name.Equals("Elemento")))
					return new System.ComponentModel.TypeConverter.StandardValuesCollection
						(_ListofElementiEtichetta);
				else if ((context.PropertyDescriptor.Name.Equals("Tipo")))
					return new System.ComponentModel.TypeConverter.StandardValuesCollection
						(_ListofTipo);
				else if ((context.PropertyDescriptor.Name.Equals("Vista")))
					return new System.ComponentModel.TypeConverter.StandardValuesCollection
						(_ListofTipoVista);
				// Any other property name gets null, which means no list is offered.
				return null;
			}
		}
        #region proprietà
        /// Nome
        [Description("Nome")]
        [Category("A) Generale")]
        [Position(1, 1, 0)]
        public String Nome
        {
            get { return (String)getVarS("Nome"); }
            set { setVar("Nome", value); }
        }
        /// Elemento
        [DisplayName("Applicato a")]
        [Description("Definisce il tipo di elemento a cui è applicabile lo stile")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public String Elemento
        {
            get { return getCheckString("Elemento", _ListofElementiEtichetta[0]); }
            set { setVar("Elemento", value); }
        }
        /// Filtro
        [Description("Filtro utile per applicare le etichette solo a determinati elementi")]
        [Category("A) Generale")]
        public string Filtro
        {
            get { return getVarS("Filtro"); }
            set { setVar("Filtro", value); }
        }
        // Vista
        [DisplayName("Visualizzabile su")]
        [Description("Definisce il tipo vista")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public String Vista
        {
            get { return getCheckString("Vista",_ListofTipoVista[0]); }
            set { setVar("Vista", value); }
        }
        /// Tipo
        [Description("Tipo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public String Tipo
        {
            get {  return getCheckString("Tipo",_ListofTipo[0]); }
            set { setVar("Tipo", value); }
        }
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione")]
        [Category("A) Generale")]
        public String Descrizione
        {
            get { return getVarS("Descrizione"); }
            // Changing the description calls updateStile, so the labels that use this style are
            // redrawn at once.
            set { setVar("Descrizione", value); this.updateStile();}
        }
        /// DistanzaX
        [DisplayName("Distanza X")]
        [Description("Distanza in orizzontale tra il punto base dell'elemento e l'etichetta\nValore di default per la generazione")]
        [Category("A) Generale")]
        public double DistanzaX
        {
            get { return (double)getVarD("DistanzaX"); }
            set { setVar("DistanzaX", value); }
        }
        /// DistanzaY
        [DisplayName("Distanza Y")]
        [Description("Distanza in verticale tra il punto base dell'elemento e l'etichetta\nValore di default per la generazione")]
        [Category("A) Generale")]
        public double DistanzaY
        {
            get { return (double)getVarD("DistanzaY"); }
            set { setVar("DistanzaY", value); }
        }
        /// ScalaTesto
        [DisplayName("Scala testo")]
        [Description("Scala testo 0=default")]
        [Category("A) Generale")]
        public double ScalaTesto
        {
            get { return (double)getVarD("ScalaTesto"); }
            // This is the only setter here that calls redraw instead of updateStile.
            set { setVar("ScalaTesto", value); this.redraw(); }
        }
        /// Colore
        [Editor(typeof(edsColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("A) Generale")]
        [Description("Colore")]
        public csiColor Colore
        {
            // A new csiColor is parsed from the stored string on every read, so changing the
            // returned object stores nothing until it is assigned back.
            get { return new csiColor((string)getVarS("Colore")); }
            set { setVar("Colore", value.ToString()); updateStile(); }
        }
        #endregion
        /// <summary>
        /// If another style already has Name, the new style keeps the name that setDefault copied
        /// and is still added. The Descrizione setter runs updateStile before addNewObject
        /// registers the object.
        /// </summary>
        public static csiStileEtichetta @add(csiComponent component, string Name, string Descrizione, string Elemento)
        {
            csiStileEtichetta newStile = new csiStileEtichetta(component);
            newStile.createDataRow();
            newStile.setDefault();
            if(Equals(component.getObject(newStile.csiType(),"Nome",Name),null))
            {
                newStile.Nome=Name;
            }
            newStile.Descrizione=Descrizione;
            newStile.Elemento=Elemento;
            component.addNewObject(newStile);
            return newStile;
        }
        /// verifica velocemente un'operazione
        public virtual string checkOperation(csiDrawMode mode, csiPolylineOperation op) { return ""; }

        public override csiCheck getCheck(checkMode mode)
        {
            // In insert mode a name already present in the table fails first, and in every mode an
            // empty Nome fails. Example: inserting "E1" while one "E1" exists gives a count of 1
            // and the "Nome già utilizzato" result.
            if ((mode == checkMode.insert) && (component.getDataCount(csiType(), "Nome", Nome)>0))
                return (csiCheck.getFalse("Nome già utilizzato"));
            else if (Nome.Equals(""))
                return (csiCheck.getFalse("Nome non assegnato"));
            return (csiCheck.getTrue());
        }
        public void updateStile()
        {
            // Asks the component to redraw the objects of the label table type that use this
            // style, found by Nome.
            this.component.redrawStile(new int[] { (int)csiType_enum.tableEtichetta },Nome);
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // This type defines no commands, so ExecuteAction looks its action up in an empty
            // dictionary.
            Dictionary<string, csiActionCommand> dd = new Dictionary<string, csiActionCommand>();
            return dd;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action is handled by the base implementation.
            string kk = component.getCommandKey(getCommands(), action);


            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

    }
}
