//------------------------------------------------------------------------------
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;

namespace selbeZa
{
	/*********************************************************************
	*	Classe di zenlelixCalcoloReteIrrigua
	*
	*/
	public class zenlelixCalcoloReteIrrigua : zenlelixObject
	{
		#region Constructor
		/// <summary>
		/// Unlike the other two constructors, this one never calls init, so a stored Kp of zero is
		/// left as it is.
		/// </summary>
		public zenlelixCalcoloReteIrrigua(zenlelixComponent component) : base(component, 0)
		{
		}
		/// <summary>
		/// Always runs init, which replaces a zero Kp with 1.
		/// </summary>
		public zenlelixCalcoloReteIrrigua(zenlelixComponent component, int index) : base(component, index)
		{
			init();
		}
		/// <summary>
		/// Lets the caller choose whether init runs; with bInit false it behaves like the
		/// single-argument constructor but with a given index.
		/// </summary>
		public zenlelixCalcoloReteIrrigua(zenlelixComponent component, int index, bool bInit) : base(component, index)
		{
			if(bInit)
				init();
		}
		public override void setDefault()
		{
			base.setDefault();
			// 0.001 matches the fallback in the Precisione getter and lies inside its range of
			// 0.0001 to 0.1.
			Precisione = 0.001;
		}
		public override void init()
		{
			base.init();
			// A coefficient of zero is taken as unset and becomes 1.
			if (Kp == 0)
				Kp = 1;
			}
		#endregion Constructor
		#region object default implementation
		public override string objectName() { return "CalcoloReteIrrigua"; }
		public override int zenlelixType() { return 3135; }
		public override bool isSingle() { return true; }
		public override string[] getHideProperties() {
			// The list stays empty, so no property is hidden.
			List<string> sHide = new List<string>();
			return sHide.ToArray();
		}
		//-----------------------------------------------------
		public override bool invalidateCalc(string name)
		{
			// Only changes to Formula, Precisione or Kp count as invalidating, so editing the
			// check limits or Descrizione keeps an existing result.
			if (ExtStrings.existsString(name, "Formula;Precisione;Kp"))
				return true;
			return false;
		}
		//CALCOLO----------------------------------------------
		public override bool recalc(string name)
		{
			// Once an invalidating property changes, the component's calculated flag is cleared.
			// From then on every recalc call marks Verifica as not calculated until a new
			// calculation sets the flag again.
			if (component.bCalculate && invalidateCalc(name))
				component.bCalculate = false;
			if (!component.bCalculate)
				Verifica = "NON CALCOLATO";
			return true;
		}


		//Comandi-----------------------------
		public override Dictionary<string, zenlelixActionCommand> getCommands()
		{
			// A new dictionary is built on every call, keyed by title, with cmd numbered 1 and 2
			// by insertion order. ExecuteAction maps the incoming action back to one of these
			// titles through getCommandKey, so titles and the string tests there must stay in
			// step.
			Dictionary<string, zenlelixActionCommand> objCommands = new Dictionary<string, zenlelixActionCommand>();

			zenlelixActionCommand pCommand = new zenlelixActionCommand(component, this);
			pCommand.bSend2obj = true;
			pCommand.cmd = objCommands.Count + 1;
			pCommand.ot_type = zenlelixType();
			pCommand.objID = ID;
			pCommand.icon = 1055;
			pCommand.title = "Calcola";
			pCommand.bDataEditView = true;
			objCommands.Add(pCommand.title, pCommand);

			pCommand = new zenlelixActionCommand(component, this);
			pCommand.bSend2obj = true;
			pCommand.cmd = objCommands.Count + 1;
			// This command targets type 155 rather than this object's own type. It is read-only
			// with mode 2, the same settings ExecuteAction uses when it switches to results.
			pCommand.ot_type = 155;
			pCommand.icon = 264;
			pCommand.title = "Risultati";
			pCommand.bRO = true;
			pCommand.bDataEditView = true;
			pCommand.mode = 2;
			objCommands.Add(pCommand.title, pCommand);

			return objCommands;
		}
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string key = component.getCommandKey(getCommands(), action);
			if (key.Equals("Calcola"))
			{
				// In EI mode without the ACQ.2 flag, the action is swallowed: it returns true
				// before any view is cleared or anything is calculated.
				if (zenlelixTaskManager.isEI() && !getApp().getFlag("ACQ.2"))
					return true;
				// The four view combinations are cleared before the calculation process is
				// started.
				component.ClearViews(0, 295);
				component.ClearViews(0, 155);
				component.ClearViews(2, 295);
				component.ClearViews(2, 155);

				// The calculation is the component's calculate method, passed as a delegate; the
				// cast throws InvalidCastException if the component is not a zenlelixIrrNet.
				zenlelixActionCommand.CalculateProcess(component, this, "Calcola", new executeProcess2DelegateI(((zenlelixIrrNet)component).calculate), 0);
				return true;
			}
			else if (key.Equals("Risultati"))
			{
				if (zenlelixTaskManager.isEI() && !getApp().getFlag("ACQ.2"))
					return true;
				// Rebuilds the Risultati command with cmd fixed at 1 and without bSend2obj, then
				// switches the component to it. Unlike Calcola, this branch falls through to the
				// base call.
				zenlelixActionCommand pCommand = new zenlelixActionCommand(component, this);
				pCommand.cmd = 1;
				pCommand.ot_type = 155;
				pCommand.icon = 264;
				pCommand.title = "Risultati";
				pCommand.bRO = true;
				pCommand.bDataEditView = true;
				pCommand.mode = 2;
				component.switchCommand(pCommand);
			}
			else if (action == 99)
			{
				// Action 99 carries a property name in param3; only a Formula change triggers a
				// component recalc here.
				if (param3.Equals("Formula"))
				{
					component.recalc(295, "Formula");
				}
			}
			// Reached for Risultati, action 99 and any unmatched key, so the base class still
			// handles them.
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		#endregion object implementation
		#region Properties
		[Description("Descrizione della verifica"), Category("D) Calcolo")]
		public string Descrizione
		{
			get { return getVarS("Descrizione"); }
			set { setVar("Descrizione", value); }
		}
		[Description("Stato della verifica"), Category("D) Calcolo")]
		public string Verifica
		{
			get { return getVarS("Verifica"); }
			set { setVar("Verifica", value); }
		}

		[Description("Formula di resistenza"), Category("D) Calcolo")]
		[TypeConverter(typeof(objStringConverter))]
		[RefKey(1, "Darcy-Weisbach-Colebrook;Gauckler-Strickler"), zenlelixFlags(true, true)]
		public string Formula
		{
			get {
				// The default formula is the first entry of whichever list matches the current
				// mode.
				if (zenlelixTaskManager.isEI())
					return getCheckString("Formula", AcqNet._ListofFormulaEx[0]);
				else
					return getCheckString("Formula", AcqNet._ListofFormula[0]);
				}
			set { setVar("Formula", value); }
		}
		[Range("[0.0001;0.1]")]
		[Description("Precisione di calcolo"), Category("D) Calcolo")]
		public double Precisione
		{
			// A stored zero is read as 0.001 and written back, so reading this property can modify
			// the stored data.
			get { double v = getVarD("Precisione"); if (v == 0) { setVar("Precisione", 0.001); v = 0.001; } return v; }
			set { setVarRange("Precisione", value); }
		}
		[DisplayName("Coefficiente di punta")]
		[Description("Coefficiente di punta da applicare a pozzetti di erogazione e condotte con portata erogata"), Category("D) Calcolo")]
		public double Kp
		{
			get { return getVarD("Kp"); }
			set { setVarRange("Kp", value); }
		}
		[Description("Abilita verifiche"), Category("D) Calcolo")]
		[TypeConverter(typeof(edsBooleanConverter))]
		public bool Verifiche
		{
			get { return getVarB("Verifiche"); }
			set { setVar("Verifiche", value); }
		}

		[SdM(uSdM.mca, uSdM.mca)]
		[Description("Verifica pressione minima"), Category("V) Verifiche")]
		public double Pmin
		{
			get { return getVarD("Pmin"); }
			set { setVar("Pmin", value); }
		}
		[SdM(uSdM.mca, uSdM.mca)]
		[Description("Verifica pressione max"), Category("V) Verifiche")]
		public double Pmax
		{
			get { return getVarD("Pmax"); }
			set { setVar("Pmax", value); }
		}
		[SdM(uSdM.m_sec, uSdM.m_sec)]
		[Description("Verifica velocità minima"), Category("V) Verifiche")]
		public double Vmin
		{
			get { return getVarD("Vmin"); }
			set { setVar("Vmin", value); }
		}
		[SdM(uSdM.m_sec, uSdM.m_sec)]
		[Description("Verifica velocità massima"), Category("V) Verifiche")]
		public double Vmax
		{
			get { return getVarD("Vmax"); }
			set { setVar("Vmax", value); }
		}
		#endregion Properties
		#region objStringConverter
		class objStringConverter : StringConverter
		{
			/// <summary>
			/// Exclusive standard values limit the property grid to the listed entries, with no
			/// free text.
			/// </summary>
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// The list is picked by property name; any name other than Formula or
				// Configurazione returns null, meaning no list.
				if (context.PropertyDescriptor.Name.Equals("Formula"))
				{
					if (zenlelixTaskManager.isEI())
						return new TypeConverter.StandardValuesCollection(AcqNet._ListofFormulaEx);
					else
						return new TypeConverter.StandardValuesCollection(AcqNet._ListofFormula);
				}
				else if (context.PropertyDescriptor.Name.Equals("Configurazione"))
					return new TypeConverter.StandardValuesCollection(_ListofConfigurazione);
				else
					return null;
			}
		}
		#endregion
		public static string[] _ListofConfigurazione = new string[] { "Ramificata", "Magliata" };
		/// <summary>
		/// Same text as the Category attribute on the pressure and velocity check properties.
		/// </summary>
		public const string catVerifiche = "V) Verifiche";
	}//Class zenlelixCalcoloReteIrrigua
}//namespace
