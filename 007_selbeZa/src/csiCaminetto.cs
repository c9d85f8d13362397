/*
 * Models a fireplace as a csiEnergyConversionDevice. It gives the framework its object name, list
 * name, type code 587, icon and link key, and checks names on insert and edit. It exposes the
 * typology's Qf and Tw parameters as read-only properties. As a plant element it reports 0 for
 * every property, its base point as position, and no next or previous element. A new graphic
 * object gets the "Caminetto" style and "Caminetto1" typology before it is created.
 */
using edsLibrary.SDK;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using math;
using System.Drawing.Design;
using edsLibrary.Ot;

namespace selbeZa
{
	public class csiCaminetto : csiEnergyConversionDevice
	{
		public static string _current = "";
		private const string catScaricoFumi = "F) Scarico fumi";
		private const string catCalcoloRiscaldamento = "R) Calcolo riscaldamento";

		#region construzioni
		public csiCaminetto(csiComponent component) : base(component)
		{
		}
		/// <summary>
		/// Unlike the single-argument constructor, this one always runs init; the three-argument
		/// overload makes init optional.
		/// </summary>
		public csiCaminetto(csiComponent component, int index) : base(component, index)
		{
			init();
		}
		public csiCaminetto(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit) init();
		}
		public override void init()
		{
			base.init();
		}
		#endregion

		public override void setDefault()
		{
			base.setDefault();
		}
		public override string objectName()
        {
			return "Caminetto";
		}
		public override string objectListName()
        {
			return "Caminetti";
		}
		public override int csiType()
        {
			return 587;
		}

		public override string getLinkName()
		{
			return "Caminetto." + Nome;
		}
		public override int getIcon(int mode)
		{
			return 1301;
		}
		/// <summary>
		/// The Z suffix appears only in 3D draw mode, with at most two decimals: a Z of 1.5 gives "
		/// (Z=1.5 m)". A tipologia must be assigned, because getTipologia() is dereferenced without
		/// a check.
		/// </summary>
		public override string getTooltip(csiDrawMode mode)
		{
			string txt = objectName() + "." + Nome;
			if (mode.drawmode == (int)csiDrawModes.GD_UPDMODE_3D)
			{
				txt += " (Z=" + getZ(mode.drawmode).ToString("0.##") + " m)";
			}
			txt += "\r\n" + getTipologia().Nome + " (" + getTipologia().Descrizione + ")";
			return txt;
		}

		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			// The cast throws InvalidCastException for a source of another type; nothing beyond
			// what the base copies is taken over.
			csiCaminetto caminetto = (csiCaminetto)csiObj;
		}

		/// <summary>
		/// Verify mode defers entirely to the base check. Every other mode rejects an empty Nome.
		/// Insert mode first rejects a Nome already counted among objects of this type, so on
		/// insert the duplicate message is returned before the empty-name one.
		/// </summary>
		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			if (mode == csiObject.checkMode.verify)
			{
				return base.getCheck(mode);
			}
			else 
			{
				if (mode == csiObject.checkMode.insert)
				{
					if (component.getDataCount(csiType(), "Nome", Nome) > 0)
					{
						return csiCheck.getFalse("Nome già utilizzato");
					}
				}
				if (Nome.Equals(""))
				{
					return csiCheck.getFalse("Nome non assegnato");
				}
			}

			return csiCheck.getTrue();
		}

		public override bool isRotation(string viewtype)
        {
            if (viewtype.Equals("pianta"))
            {
				return true;
			}
			return false;
		}

		public override string[] getHideProperties()
		{
			List<string> hiddenprops = new List<string>(base.getHideProperties());
			string[] hdProps = { "Tipo" };
			hiddenprops.AddRange(hdProps);
			return hiddenprops.ToArray();
		}

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
			if (ac.cmd == 1 && ac.mode == 0)
			{
				ac.columns = "Nome;Piano;Stile";
			}
			return ac;
		}

        public override Dictionary<string, csiActionCommand> getCommands()
        {
			Dictionary<string, csiActionCommand> commands = base.getCommands();
			if (commands == null)
			{
				commands = new Dictionary<string, csiActionCommand>();
			}
			// The "Parametri tipologia" command is added only when a tipologia is assigned.
			// Dictionary.Add throws if the base already returned a command with that title.
			csiTipologia tipologia = getTipologia();
			if (!object.Equals(tipologia, null))
			{
				csiActionCommand ac = new csiActionCommand(tipologia.component, this);
				ac.cmd = 30;
				ac.ot_type = 208;
				ac.objID = tipologia.ID;
				ac.icon = 1057;
				ac.bDataEditView = true;
				ac.bCADView = true;
				ac.title = "Parametri tipologia";
				ac.bMultipleAction = false;
				commands.Add(ac.title, ac);
			}
			return commands;
		}

		public override void onBeforeGraphCreate(csiNewObjectRequest req)
        {
			//assegnazione tipologia e stile di default
			if(req.ac.csiObj != null)
            {
				// Runs only when the request carries an object; these names are the defaults for a
				// new fireplace.
				req.ac.csiObj.setVar("Stile", "Caminetto");
				req.ac.csiObj.setVar("Tipologia", "Caminetto1");
			}
        }

        /// <summary>
        /// Returns 0 for every name and direction.
        /// </summary>
        public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
			double val = 0;
			return val;
        }

        public point3D getImpiantoPoint()
        {

			return getBasePoint();
        }

        public virtual ICsiElementoImpianto getImpiantoNext()
        {
			return null;
		}

        public virtual ICsiElementoImpianto getImpiantoPrevious()
        {
			return null;
		}

		#region proprietà
		[SdMAttribute(uSdM.kW, uSdM.kW)]
		[DisplayName("Potenza focolare")]
		[Category(catScaricoFumi)]
		[Description("Potenza al focolare")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qf
		{
			// The value comes from the tipologia's Qf parameter through setVarD. There is no
			// setter, so it changes only with the tipologia, which must be assigned.
			get { return setVarD("Qf", getTipologia().getParameter("Qf")); }
		}
		[SdMAttribute(uSdM.kW, uSdM.kW)]
		[DisplayName("Temperatura fumi")]
		[Category(catScaricoFumi)]
		[Description("Temperatura di uscita dei fumi")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Tw
		{
			get { return setVarD("Tw", getTipologia().getParameter("Tw")); }
		}
		#endregion
	}
}
