/*
 * Defines a shading record, type 527, with a Tipo picked from a fixed list plus Descrizione and
 * Angolo. It also defines the shared StringConverter that supplies drop-down values. The converter
 * chooses a list by comparing the edited object's class name and property name with literal
 * strings. It serves Componente, Confine and Orientamento of zenlelixElementoDisperdente and Tipo
 * of this class.
 */
using System.ComponentModel;
using System.Drawing.Design;
namespace selbeZa
{
	public class zenlelixOmbreggiatura : zenlelixObject
	{
		public zenlelixOmbreggiatura(zenlelixComponent component) : base(component, 0) { }
		public zenlelixOmbreggiatura(zenlelixComponent component, int index) : base(component, index) { }
		public zenlelixOmbreggiatura(zenlelixComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit) init();
		}
		public override void init() { base.init(); }
		public override string objectName() { return "Ombreggiatura"; }
		public override int zenlelixType() { return 527; }
		public override int getIcon(int mode) { return 1133; }
		public override zenlelixCheck getCheck(checkMode mode) { return zenlelixCheck.getTrue(); }

		// PROPRIETA'
		public static string[] _ListofTipo = { "Ostruzione", "Aggetto verticale", "Aggetto orizzontale" };
		[Description("Tipo")]
		[Category("A) Generale")]
		[TypeConverter(typeof(ZonaTermicaStringConverter))]
		public string Tipo
		{
			// Falls back to the first list entry, "Ostruzione", as the default.
			get { return getCheckString("Tipo", _ListofTipo[0]); }
			set { setVar("Tipo", value); }
		}

		[Description("Descrizione")]
		[Category("A) Generale")]
		public string Descrizione
		{
			get { return getVarS("Descrizione"); }
			set { setVar("Descrizione", value); }
		}
		[Description("Angolo")]
		[Category("A) Generale")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Angolo
		{
			get { return getVarD("Angolo"); }
			set { setVar("Angolo", value); }
		}
	}
	/// <summary>
	/// Both flags return true, so a property grid shows a closed drop-down limited to the returned
	/// values instead of a free text box.
	/// </summary>
	public class ZonaTermicaStringConverter : StringConverter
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
			// Matching uses the type's Name string, so renaming a class or property without
			// updating these literals makes the lookup fall through.
			if (context.PropertyDescriptor.ComponentType.Name == "zenlelixElementoDisperdente")
			{
				if (context.PropertyDescriptor.Name == "Componente") return new StandardValuesCollection(zenlelixElementoDisperdente._ListofComponente);
				if (context.PropertyDescriptor.Name == "Confine") return new StandardValuesCollection(zenlelixElementoDisperdente._ListofConfine);
				if (context.PropertyDescriptor.Name == "Orientamento") return new StandardValuesCollection(zenlelixElementoDisperdente._ListofOrientamento);
			}
			if (context.PropertyDescriptor.ComponentType.Name == "zenlelixOmbreggiatura")
			{
				if (context.PropertyDescriptor.Name == "Tipo") return new StandardValuesCollection(zenlelixOmbreggiatura._ListofTipo);
			}
			// Any other class/property pair gets no list.
			return null;
		}
	}
}
