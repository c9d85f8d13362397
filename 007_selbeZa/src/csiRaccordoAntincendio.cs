/*
 * Models a fire-protection fitting on a flow network. It keeps a head-loss calculation mode,
 * chosen from a fixed two-entry list through a drop-down converter, and an equivalent length;
 * copyFrom carries both over. Its tooltip shows the read-only piezometric head H. It is disabled
 * on floor views that are not internal, and it can be rotated in every view.
 */
using math;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Design;
using edsLibrary.SDK;
using edsLibrary.Ot;

namespace selbeZa
{
	public class csiRaccordoAntincendio : csiFlowFitting
	{
		public static string[] _ListofCalcoloPerdita = { "Leq assegnata", "Leq UNI10779" };

		/// <summary>
		/// Gives a closed drop-down for CalcoloPdC; for any other property it offers no standard
		/// values.
		/// </summary>
		public class objStringConverter : StringConverter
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
				if (context.PropertyDescriptor.Name.Equals("CalcoloPdC"))
				{
					return new StandardValuesCollection(_ListofCalcoloPerdita);
				}

				return null;
			}
		}
		#region constructors
		public csiRaccordoAntincendio(csiComponent component) : base(component)
		{
		}
		public csiRaccordoAntincendio(csiComponent component, int index) : base(component, index)
		{
			init();
		}
		public csiRaccordoAntincendio(csiComponent component, int index, bool bInit) : base(component, index)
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
			// Each new fitting gets the next free name of type 570.
			Nome = component.getNextName(csiType(), "");
		}

		public override string objectName()
        {
			return "RaccordoAntincendio";
		}
		public override string objectListName()
        {
			return "RaccordoAntincendio";
		}
		public override int csiType()
        {
			return 570;
		}
		public override int getIcon(int mode)
		{
			return 1217;
		}
		public override string getTooltip(csiDrawMode mode)
		{
			// Nome "R1" with H 12.345 gives "Raccordo R1", then "H=12.35 mca" on the next line.
			return ("Raccordo " + Nome) + "\r\nH=" + H.ToString("0.##") + " mca";
		}

		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			csiRaccordoAntincendio anDiam = (csiRaccordoAntincendio)csiObj;
			CalcoloPdC = anDiam.CalcoloPdC;
			Leq = anDiam.Leq;
		}

		public override bool isEnabledInView(csiObject view)
		{
			// Only floor views (type 400) are checked, and they enable the fitting only when
			// bInterno is set; every other view enables it.
			if (view.csiType() == 400)
			{
				if (!(((csiPiano)view).bInterno)) return false;
			}
			return true;
		}

		public override string[] getHideProperties()
		{
			List<string> hiddenprops = new List<string>(base.getHideProperties());
			// CalcoloPdC is hidden here despite its converter, and so is Tipologia.
			string[] hdProps = { "Tipo", "Tipologia", "CalcoloPdC" };
			hiddenprops.AddRange(hdProps);
			return hiddenprops.ToArray();
		}

		public override bool isRotation(string viewtype)
		{
			return true;
		}

		public int getTipoDiramazione()
		{
			return 564;
		}


        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
			if (ac.cmd == 1 && ac.mode == 0)
			{
				ac.columns = "Nome;Tipologia;Stile;Tags";
			}
			return ac;
		}

		//Properties
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[Category("D) Calcolo")]
		[Description("Altezza piezometrica di carico")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double H
		{
			get { return getVarD("H"); }
		}

		[DisplayName("Modalità di calcolo")]
		[Category("D) Calcolo")]
		[Description("Modalità di calcolo della perdita di carico")]
		[TypeConverter(typeof(objStringConverter))]
		public string CalcoloPdC
		{
			// The default argument is the first list entry, "Leq assegnata". The valve's list has
			// the other order, so its default differs.
			get { return getCheckString("CalcoloPdC", _ListofCalcoloPerdita[0]); }
			set { setVar("CalcoloPdC", value); }
		}

		[DisplayName("Lunghezza equivalente")]
		[Category("D) Calcolo")]
		[Description("Valore della lunghezza equivalente")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Leq
		{
			get { return getVarD("Leq"); }
			set { setVar("Leq", value); }
		}

	}
}
