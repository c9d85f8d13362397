/*
 * Records a maintenance entry for a resource, object type 645, as a date, a resource link and a
 * note. The static add method is the programmatic way to create one. It builds the instance,
 * creates its data row, applies defaults, sets the three values and registers the object with the
 * component. When the Risorsa field is edited, find opens a list editor so the user can pick a
 * resource, and the chosen object's link name is stored.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiManutenzioneRisorsa : csiObject
	{
		public static string _Risorsa = "";

		public csiManutenzioneRisorsa(csiComponent component):base(component, 0)
		{

		}

		public csiManutenzioneRisorsa(csiComponent component, int index) : base(component, index)
		{
			init();
		}

		public csiManutenzioneRisorsa(csiComponent component, int index, bool bInit):base(component, index)
		{
			if (bInit)
			{
				init();
			}
		}

		public override void setDefault()
		{
			base.setDefault();
			// Takes defaults from the component's template object of type 645, after the base
			// defaults are applied.
			copyFrom(component.getObject(csiType()));
		}

		public override void init()
		{
			base.init();
		}

		public override string objectName()
		{
			return "ManutenzioneRisorsa";
		}

		/// <summary>
		/// converte il nome dell'oggetto (singolare) in una stringa di testo con il nome dell'oggetto al plurale
		/// </summary>
		/// <returns></returns>
		public override string objectListName()
		{
			return "ManutenzioneRisorse";
		}

		/// <summary>
		/// restituisce la definizione numerica del tipo di oggetto
		/// </summary>
		/// <returns></returns>
		public override int csiType()
		{
			return 645;
		}

		public override int getIcon(int mode)
		{
			return 1148;
		}

		public override csiCheck getCheck(checkMode mode)
		{
			return csiCheck.getTrue();
		}

		public override string[] getHideProperties()
		{
			// Returns an empty array without consulting the base class, so every property of this
			// type is shown.
			var lstHide = new System.Collections.Generic.List<string>();
			return lstHide.ToArray();
		}

		public override string find(object sender, string varname, string value)
        {
			if (varname.Equals("Risorsa"))
			{
				// Opens the list editor for object type 318 and casts the choice to
				// csiAttrezzatura. A selection of another type throws InvalidCastException.
				var obj = (csiAttrezzatura)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 318, "", true, component, true);
				// A cancelled selection clears the field by returning an empty string.
				if (obj == null)
					return "";
				return obj.getLinkName();
			}
			else
				return value;
		}
		/// <summary>
		/// createDataRow must run before setDefault and the setVar calls, since those write into
		/// the row. addNewObject comes last, so the component only receives a fully populated
		/// object.
		/// </summary>
		public static csiManutenzioneRisorsa add(csiComponent component, DateTime data, string risorsa, string nota)
		{
			var res = new csiManutenzioneRisorsa(component, 0);
			res.createDataRow();
			res.setDefault();
			res.Data = data;
			res.setVar("Risorsa", risorsa);
			res.setVar("Nota", nota);
			component.addNewObject(res);
			return res;
		}

        public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
        {
			var res = base.getCommands();
			if (res == null)
				res = new System.Collections.Generic.Dictionary<string, csiActionCommand>();
			// The result is never null, even when the base returns null.
			return res;
		}

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // The default list view for command 1, mode 0 shows the date, resource and note
            // columns.
            if (ac.cmd == 1 && ac.mode == 0)
				ac.columns = "Data;Risorsa;Nota";
			return ac;
		}
		#region Proprieta
		[Category("A) Generale")]
		[Description("Data")]
		[Position(1, -1)]
		public DateTime Data
		{
			get { return getVarDateTime("Data"); }
			set { setVar("Data", value); }
		}
		[Category("A) Generale")]
		[Description("Risorsa da movimentare")]
		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		public string Risorsa
		{
			get { return getVarS("Risorsa"); }
			set { setVar("Risorsa", value); }
		}
		[Category("A) Generale")]
		[Description("Nota")]
		[Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
		public string Nota
		{
			get { return getVarS("Nota"); }
			set { setVar("Nota", value); }
		}
		#endregion
	}
}
