/*
 * Models a fire-protection valve as a flow controller with three valve kinds, a head-loss
 * calculation mode picked from a two-entry list, and an equivalent length. Mode and length are
 * copied with the object, and each new valve gets the next free name of type 194.
 */
using math;
using System;
using System.ComponentModel;
using edsLibrary.SDK;
using edsLibrary.Ot;

namespace selbeZa
{
	public class csiValvolaAntincendio : csiFlowController
	{
		public static string[] _ListofCalcoloPerdita = { "Leq UNI10779", "Leq assegnata" };

		/// <summary>
		/// Same closed drop-down as the fitting's, bound to this class's list.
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

		public csiValvolaAntincendio(csiComponent component) : base(component)
		{
		}
		/// <summary>
		/// Passes false to the base and then runs init itself.
		/// </summary>
		public csiValvolaAntincendio(csiComponent component, int index) : base(component, index, false)
		{
			init();
		}

		public csiValvolaAntincendio(csiComponent component, int index, bool bInit) : base(component, index, bInit)
		{
			if (bInit) init();
		}

		public override void init()
		{
			base.init();
			// Assigned after base.init, so this list replaces any list the base set.
			_ListofTipo = new string[] { "Saracinesca", "Valvola NR", "Farfalla" };
		}

		public override void setDefault()
		{
			base.setDefault();
			Nome = component.getNextName(csiType(), "");
		}

		public override string objectName()
        {
			return "ValvolaAntincendio";
		}
		public override string objectListName()
        {
			return "ValvolaAntincendio";
		}
		public override int csiType()
        {
			return 194;
		}


        public override void copyFrom(csiObject csiObj)
        {
			base.copyFrom(csiObj);
			csiValvolaAntincendio valvolaAntincendio = (csiValvolaAntincendio)csiObj;
			CalcoloPdC = valvolaAntincendio.CalcoloPdC;
			// The cast throws if the source is not a csiValvolaAntincendio.
			Leq = valvolaAntincendio.Leq;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
			if (ac.cmd == 1 && ac.mode == 0)
			{
				ac.columns = "Nome;Tipologia;Stile;Tags";
			}
			return ac;
		}

		[DisplayName("Modalità di calcolo")]
		[Category("D) Calcolo")]
		[Description("Modalità di calcolo della perdita di carico")]
		[TypeConverter(typeof(objStringConverter))]
		public string CalcoloPdC
		{
			// The default is the first entry, "Leq UNI10779", which is the reverse of the
			// fitting's order.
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
