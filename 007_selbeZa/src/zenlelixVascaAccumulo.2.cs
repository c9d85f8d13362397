/*
 * A storage tank, type 575, built on zenlelixVasca. It adds level limits, inflow, outflow and a
 * discharge opening that is either rectangular or circular. The FormaLuce choice drives two
 * things. getHideProperties hides the dimensions of the shape not in use, and the Refresh
 * attribute makes the grid redraw when it changes. The calc override computes the outflow Qu from
 * the opening's shape, coefficient mu and depth yLuce. Volume is the inherited surface times the
 * current Livello. The static find picks the first tank of a given type within a horizontal
 * distance of a point.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
	public class zenlelixVascaAccumulo : zenlelixVasca
	{

		public const string catScarico  = "H) Scarico";
		public const string catScaricoR = "H.1) Luce rettangolare";
		public const string catScaricoC = "H.2) Luce circolare";
		public const string catCalcolo = "K) Calcolo";

		public zenlelixVascaAccumulo(zenlelixComponent component)
			: base(component)
		{
		}
		public zenlelixVascaAccumulo(zenlelixComponent component, int index)
			: base(component, index)
		{
		}
		public zenlelixVascaAccumulo(zenlelixComponent component, int index, bool bInit)
			: base(component, index, bInit)
		{
			if (bInit) init();
		}
		public override void setDefault()
		{
			base.setDefault();
		}
		public override void init() { base.init(); }
		public override string objectName() { return "VascaAccumulo"; }
		public override string objectListName() { return "VascaAccumulo"; }
		public override int zenlelixType() { return 575; }
		public override int getIcon(int mode) { return 292; }
		/// <summary>
		/// Starts from the base list, always hides Tipologia and Piano, then hides the unused
		/// opening dimensions. FormaLuce "Rettangolare" hides DLuce; any other value, including
		/// "Circolare", hides BLuce and HLuce.
		/// </summary>
		public override string[] getHideProperties()
		{
			List<string> lbase = new List<string>(base.getHideProperties());
			lbase.AddRange(new string[] { "Tipologia", "Piano" });
			if (FormaLuce.Equals("Rettangolare"))
				lbase.AddRange(new string[] { "DLuce" });
			else
				lbase.AddRange(new string[] { "BLuce", "HLuce" });
			// List.Remove drops only the first "Piano", so if the base list also contained it, one
			// entry stays hidden.
			if (getExt().Equals("firestop"))
				lbase.Remove("Piano");
			return lbase.ToArray();
		}

		public override bool isEnabledInView(zenlelixObject view)
		{
			// Type 400 is cast to zenlelixPiano, so it must always be one; in those views the tank
			// is enabled only when the floor is external.
			if (view.zenlelixType() == 400) return (view as zenlelixPiano).bEsterno;
			else return true;
		}

		/// <summary>
		/// Uses the inherited getSuperficie, for example 20 m² × Livello 1.5 m = 30.
		/// </summary>
		public override double getVolume()
		{
			return getSuperficie() * Livello;
		}

		public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
		{
			// Only command 1 in modes 0 and 1 gets this column list; every other command passes
			// through unchanged.
			if (ac.cmd == 1)
			{
				if (ac.mode <= 1) ac.columns = "Nome;Tipologia;Superficie;Volume;LivelloMax";
			}
			return ac;
		}
		/// <summary>
		/// Unlike a find-or-create, this always creates a new tank; an empty Nome keeps whatever
		/// name setDefault assigned.
		/// </summary>
		public static zenlelixVascaAccumulo add(zenlelixComponent component, string Nome, double x, double y, double z)
		{
			zenlelixVascaAccumulo vascaAccumulo = new zenlelixVascaAccumulo(component, 0);
			vascaAccumulo.createDataRow();
			vascaAccumulo.setDefault();
			if (!Nome.Equals("")) vascaAccumulo.Nome = Nome;
			vascaAccumulo.X = x; vascaAccumulo.Y = y; vascaAccumulo.Z = z;
			component.addNewObject(vascaAccumulo);
			return vascaAccumulo;
		}
		/// <summary>
		/// Only "Qu" is computed. The incoming value is the fallback and is returned rounded when
		/// FormaLuce matches neither shape. Any other variable name returns the value untouched.
		/// </summary>
		public override double calc(object sender, string varname, double value)
		{
			if (varname.Equals("Qu"))
			{
				double Qut = value;
				// Rectangular example: mu 0.6, BLuce 0.2, HLuce 0.1, yLuce 0.5 gives 0.6 × 0.02 ×
				// √4.905 ≈ 0.0266, shown as 0.03. A negative yLuce makes Math.Sqrt return NaN.
				if (FormaLuce.Equals("Rettangolare"))
					Qut = mu * BLuce * HLuce * Math.Sqrt(9.81 * yLuce);
				else if (FormaLuce.Equals("Circolare"))
					Qut = mu * Math.PI * Math.Pow(DLuce, 2) / 4 * Math.Sqrt(9.81 * yLuce);
				// Circular example with mu 0.6, DLuce 0.2, yLuce 0.5: area π × 0.04 / 4 ≈ 0.0314,
				// so Qu ≈ 0.6 × 0.0314 × 2.2147 ≈ 0.0417, rounded to 0.04.
				return Math.Round(Qut, 2);
			}
			return value;
		}

		/// <summary>
		/// Each object of ot_type is cast to zenlelixVascaAccumulo, so an ot_type of another class
		/// throws InvalidCastException. Distance is measured in X and Y only, and Z is ignored.
		/// </summary>
		public static zenlelixVascaAccumulo find(zenlelixComponent component, int ot_type, point3D pt, double prec)
		{
			zenlelixObject[] rl = component.getObjects(ot_type);
			if (!object.Equals(rl, null))
				for (int n = 1; n <= rl.Length; n++)
				{
					zenlelixVascaAccumulo r = (zenlelixVascaAccumulo)rl[n - 1];
					double d = Math.Sqrt(Math.Pow(r.X - pt.x, 2) + Math.Pow(r.Y - pt.y, 2));
					// The test is strict and the first match wins: a tank at (0,0) and a point at
					// (3,4) give d = 5, which is not found with prec 5.
					if (d < prec) return r;
				}
			return null;
		}
		// proprieta'
		// specifiche vasca
		[SdM(uSdM.m, uSdM.ft)]
		[Description("Livello della vasca")]
		[Category("G) Geometria")]
		public double Livello
		{
			get { return getVarD("Livello"); }
			set { setVar("Livello", value); }
		}
		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Livello minimo")]
		[Description("Livello minimo della vasca")]
		[Category("G) Geometria")]
		public double LivelloMin
		{
			get { return getVarD("LivelloMin"); }
			set { setVar("LivelloMin", value); }
		}
		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Livello massimo")]
		[Description("Livello massimo della vasca")]
		[Category("G) Geometria")]
		public double LivelloMax
		{
			get { return getVarD("LivelloMax"); }
			set { setVar("LivelloMax", value); }
		}
		[SdM(uSdM.litri_sec, uSdM.litri_sec)]
		[Description("Portata entrante")]
		[Category("K) Calcolo")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qe
		{
			// Read-only here, since no setter exists; it returns whatever "Qe" was stored by other
			// code.
			get { return getVarD("Qe"); }
		}
		[SdM(uSdM.litri_sec, uSdM.litri_sec)]
		[Description("Portata massima in uscita")]
		[Category("K) Calcolo")]
		[Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
		public double Qu
		{
			get { return getVarD("Qu"); }
			set { setVar("Qu", value); }
		}
		[SdM(uSdM.litri_sec, uSdM.litri_sec)]
		[Description("Volume utile")]
		[Category("K) Calcolo")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Vu
		{
			get { return getVarD("Vu"); }
		}
		// specifiche luce scarico
		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Posizione")]
		[Description("Posizione della luce di scarico")]
		[Category("H) Scarico")]
		public double xLuce
		{
			get { return getVarD("xLuce"); }
			set { setVar("xLuce", value); }
		}
		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Affondamento")]
		[Description("Affondamento della luce di scarico")]
		[Category("H) Scarico")]
		public double yLuce
		{
			// Used in calc as the depth under the square root, so it must not be negative.
			get { return getVarD("yLuce"); }
			set { setVar("yLuce", value); }
		}
		[DisplayName("Coeff.mu")]
		[Description("Coeff.mu della luce di scarico")]
		[Category("H) Scarico")]
		public double mu
		{
			get { return getVarD("mu"); }
			set { setVar("mu", value); }
		}
		[DisplayName("Forma")]
		[Description("Forma della luce")]
		[Category("H) Scarico")]
		[TypeConverter(typeof(objStringConverter))]
		[Refresh(true, false, false)]
		public string FormaLuce
		{
			// An unset shape reads as "Rettangolare", which in getHideProperties hides DLuce.
			get { return getCheckString("FormaLuce", _ListofFormaLuce[0]); }
			set { setVar("FormaLuce", value); }
		}
		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Larghezza luce")]
		[Description("Larghezza della luce rettangolare")]
		[Category("H) Scarico")]
		public double BLuce
		{
			get { return getVarD("BLuce"); }
			set { setVar("BLuce", value); }
		}
		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Altezza luce")]
		[Description("Altezza della luce rettangolare")]
		[Category("H) Scarico")]
		public double HLuce
		{
			get { return getVarD("HLuce"); }
			set { setVar("HLuce", value); }
		}
		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Diametro luce")]
		[Description("Diametro della luce circolare")]
		[Category("H) Scarico")]
		public double DLuce
		{
			get { return getVarD("DLuce"); }
			set { setVar("DLuce", value); }
		}

		/// <summary>
		/// getHideProperties and calc compare FormaLuce with these literal strings, so renaming an
		/// entry needs matching changes there.
		/// </summary>
		public static string[] _ListofFormaLuce = { "Rettangolare", "Circolare" };

		/// <summary>
		/// Both flags return true for any property, but only FormaLuce gets a value list; any other
		/// property gets null.
		/// </summary>
		private class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				if (context.PropertyDescriptor.Name.Equals("FormaLuce"))
					return true;
				return true;
			}
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				if (context.PropertyDescriptor.Name.Equals("FormaLuce"))
					return true;
				return true;
			}
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				if (context.PropertyDescriptor.Name.Equals("FormaLuce"))
					return new StandardValuesCollection(_ListofFormaLuce);
				return null;
			}
		}

	}

}
