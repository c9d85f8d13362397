/*
 * Holds the design data for a detention volume and computes its outflow. update, which init also
 * runs, and calcAree sum the areas and area-weighted Phi of the objects the component returns for
 * type 530, and store the results as Stot and Phi. The Svuotamento choice drives two things: which
 * inputs getHideProperties hides in the property grid, and which discharge formula calcQu applies
 * to give a flow in litres per second. getDataEditTemplate fills an outlet-specific Word template
 * and copies it to Progetto.docx. It then returns the path of a general template chosen by
 * csiType.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;

namespace selbeZa
{
	public class csiProgettoInvarianza : csiObject
	{
		/// <summary>
		/// This overload uses index 0 and does not call init, so the defaults, Stot and Phi are not
		/// set here; the two-argument overload always initialises.
		/// </summary>
		public csiProgettoInvarianza(csiComponent component) : base(component, 0) { }
		public csiProgettoInvarianza(csiComponent component, int index) : base(component, index) { init(); }
		public csiProgettoInvarianza(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit)
				init();
		}

		/// <summary>
		/// Category labels group the grid properties, and their letter prefixes set the
		/// alphabetical order of the groups.
		/// </summary>
		public const string catBacino = "A) Bacino";
		public const string catLeggePioggia = "B) Legge di pioggia";
		public const string catIetogramma = "C) Ietogramma di pioggia";
		public const string catProgetto = "P) Progetto";
		public const string catVerifica = "V) Verifica";

		public override void setDefault()
		{
			base.setDefault();
		}
		public override void init()
		{
			base.init();
			// Defaults are written only when the stored value is zero, so a coefficient that is
			// already saved survives a later init.
			if (mu == 0)
				mu = 0.6;		// Mispreciso se bocca circolare
			if (mu_bazin == 0)
				mu_bazin = 0.4;
			// The emptying-time limit is reset to 48 hours on every init; to_max has no setter and
			// is always hidden in the grid.
			setVar("to_max", 48);
			update();
		}
		public override bool isSingle() { return true; }

		#region Properties
		[SdM(uSdM.mq, uSdM.mq)]
		[DisplayName("Superficie totale")]
		[Description("Superficie totale")]
		[Category(catBacino)]
		public double Stot { get { return getVarD("Stot"); } }
		[DisplayName("Coefficiente di afflusso medio")]
		[Description("Coefficiente di afflusso medio")]
		[Category(catBacino)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Phi { get { return getVarD("Phi"); } }
		[SdM(uSdM.litri_sec_ha, uSdM.litri_sec_ha)]
		[DisplayName("Q.massima scaricabile")]
		[Description("Portata massima scaricabile")]
		[Category(catBacino)]
		public double Qmax
		{
			get { return getVarD("Qmax"); }
			set { setVar("Qmax", value); }
		}
		[SdM(uSdM.mc, uSdM.mc)]
		[DisplayName("Volume minimo")]
		[Description("Volume minimo")]
		[Category(catBacino)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Vmin
		{
			get { return getVarD("Vmin"); }
			set { setVar("Vmin", value); }
		}

		[SdM(uSdM.mc, uSdM.mc)]
		[DisplayName("Volume di progetto")]
		[Description("Volume di progetto")]
		[Category(catProgetto)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Vol
		{
			get { return getVarD("Vol"); }
			set { setVar("Vol", value); }
		}
		/// <summary>
		/// Order matters: getDataEditTemplate uses a choice's position in this list to pick the
		/// Progetto.N.docx file, and element 0 is passed as the default choice.
		/// </summary>
		public static string[] _ListofTipoSvuotamento = { "Portata costante",
															"Stramazzo di tipo Thompson",
															"Stramazzo di tipo Bazin",
															"Stramazzo larga soglia",
															"Luce a battente circolare",
															"Luce a battente sotto paratoia" } ;
		[DisplayName("Tipologia di svuotamento")]
		[Description("Tipologia di svuotamento")]
		[Category(catProgetto)]
		[TypeConverter(typeof(objStringConverter))]
		[Refresh(true, false, false)]
		public String Svuotamento
		{
			// The value is stored as text; the other members test it with Contains on key words
			// such as costante, Thompson or paratoia, not by exact match.
			get { return getCheckString("Svuotamento", _ListofTipoSvuotamento[0]); }
			set { setVar("Svuotamento", value); }
		}

		/// <summary>
		/// Makes Svuotamento a closed drop-down limited to the list entries; any other property
		/// gets null, so it has no standard values.
		/// </summary>
		private class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				if (context.PropertyDescriptor.Name.Equals("Svuotamento"))
					return new StandardValuesCollection(_ListofTipoSvuotamento);
				return null;
			}
		}
		[SdM(uSdM.litri_sec, uSdM.litri_sec)]
		[DisplayName("Portata infiltrata")]
		[Description("Portata infiltrata")]
		[Category(catProgetto)]
		[Position(-1)]
		public double Qinfil
		{
			get { return getVarD("Qinfil"); }
			set { setVar("Qinfil", value); }
		}
		[DisplayName("Coefficiente di efflusso")]
		[Description("Coefficiente di efflusso")]
		[Category(catProgetto)]
		public double mu
		{
			get { return getVarD("mu"); }
			set { setVar("mu", value); }
		}
		[DisplayName("Coefficiente di efflusso")]
		[Description("Coefficiente di efflusso")]
		[Category(catProgetto)]
		public double mu_bazin
		{
			get { return getVarD("mu_bazin"); }
			set { setVar("mu_bazin", value); }
		}
		[SdM(uSdM.grado_c, uSdM.grado_c)]
		[DisplayName("Inclinazione sponde")]
		[Description("Angolo di inclinazione sponde")]
		[Category(catProgetto)]
		public double Alfa
		{
			get { return getVarD("Alfa"); }
			set { setVar("Alfa", value); }
		}
		[SdM(uSdM.m, uSdM.m)]
		[DisplayName("Apertura paratoia")]
		[Description("Apertura paratoia rispetto al fondo")]
		[Category(catProgetto)]
		public double ap
		{
			get { return getVarD("ap"); }
			set { setVar("ap", value); }
		}
		[SdM(uSdM.m, uSdM.m)]
		[DisplayName("Larghezza soglia")]
		[Description("Larghezza della soglia")]
		[Category(catProgetto)]
		public double b
		{
			get { return getVarD("b"); }
			set { setVar("b", value); }
		}
		[SdM(uSdM.m, uSdM.m)]
		[DisplayName("Lunghezza della soglia")]
		[Description("Lunghezza della soglia")]
		[Category(catProgetto)]
		public double L
		{
			get { return getVarD("L"); }
			set { setVar("L", value); }
		}
		[SdM(uSdM.mq, uSdM.mq)]
		[DisplayName("Area bocca di uscita")]
		[Description("Area della bocca di uscita")]
		[Category(catProgetto)]
		public double Area
		{
			get { return getVarD("Area"); }
			set { setVar("Area", value); }
		}
		[SdM(uSdM.m, uSdM.m)]
		[DisplayName("Battente idrico")]
		[Description("Battente idrico")]
		[Category(catProgetto)]
		public double H
		{
			get { return getVarD("H"); }
			set { setVar("H", value); }
		}
		[SdM(uSdM.litri_sec, uSdM.litri_sec)]
		[DisplayName("Portata uscente")]
		[Description("Portata uscente dall'invaso")]
		[Category(catVerifica)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qu
		{
			get { return getVarD("Qu"); }
		}
		[SdM(uSdM.ore, uSdM.ore)]
		[DisplayName("Tempo di svuotamento")]
		[Description("Tempo di svuotamento")]
		[Category(catVerifica)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double to
		{
			get { return getVarD("to"); }
		}
		[SdM(uSdM.ore, uSdM.ore)]
		[DisplayName("Tempo di svuotamento massimo")]
		[Description("Tempo di svuotamento massimo\nart.11 comma2 lettera f")]
		[Category(catVerifica)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double to_max
		{
			get { return getVarD("to_max"); }
		}
		#endregion
		/// <summary>
		/// Vmin and to_max are always hidden; every other parameter is hidden unless the selected
		/// outlet uses it. Example: for Luce a battente circolare, mu_bazin, Alfa, L, b and ap are
		/// hidden, while mu, Area and H stay visible. For Portata costante, H is hidden as well.
		/// </summary>
		public override string[] getHideProperties()
		{
			List<String> lp = new List<string>();
			lp.Add("Vmin");
			lp.Add("to_max");
			if (!Svuotamento.Contains("Bazin"))
				lp.Add("mu_bazin");
			if (!Svuotamento.Contains("Thompson") && !Svuotamento.Contains("circolare") && !Svuotamento.Contains("paratoia"))
				lp.Add("mu");
			if (!Svuotamento.Contains("Thompson"))
				lp.Add("Alfa");
			if (!Svuotamento.Contains("Bazin") && !Svuotamento.Contains("paratoia"))
				lp.Add("L");
			if (!Svuotamento.Contains("circolare"))
				lp.Add("Area");
			if (!Svuotamento.Contains("larga soglia"))
				lp.Add("b");
			if (!Svuotamento.Contains("paratoia"))
				lp.Add("ap");
			if (Svuotamento.Contains("costante"))
				lp.Add("H");
			return lp.ToArray();
		}
		/// <summary>
		/// Makes this object current, fills the template Progetto.N.docx (N is the position of
		/// Svuotamento in the list) and copies the output over Progetto.docx. Returns an empty
		/// string if the template fails to open or any step throws; otherwise it returns the path
		/// of object.Template.type_Gen.docx.
		/// </summary>
		public override string getDataEditTemplate(int mode)
		{
			component.setCurrentObject(this.csiType(), index);
			// type is 1 by default, 2 for csiType 624 and 3 for 625, and it selects which general
			// template path is returned.
			int type = 1;
			if (csiType() == 624)
				type = 2;
			else if (csiType() == 625)
				type = 3;
			// csiProgettoInvarianzaLombardia holds the same six entries in the same order, so the
			// index matches this class's own list.
			int v = ExtStrings.indexOf(Svuotamento, csiProgettoInvarianzaLombardia._ListofTipoSvuotamento);
			// Substring(1) drops the first character of the model extension, and the rest serves
			// as a folder name under the output path.
			var tempFileName = component.getOutputPath() + component.getModelExt().Substring(1) + @"\Progetto." + v.ToString() + ".docx";
			try
			{
				csiPrintDocument prOut = new csiPrintDocument(component, objectName(), index);
				prOut.setFormatExt("docx");
				if (prOut.open(tempFileName))
				{
					prOut.expandTables(true);
					prOut.convertText();
					prOut.close();
					// Overwrite is true, so each call replaces the Progetto.docx written by the
					// previous one.
					File.Copy(prOut.getOutput(), component.getOutputPath() + component.getModelExt().Substring(1) + @"\Progetto.docx", true);
				}
				else
					return "";
			}
			catch (Exception)
			{
				return "";
			}
			return component.getOutputPath() + component.getModelExt().Substring(1) + @"\object.Template." + type.ToString() + "_Gen.docx";
		}
		/// <summary>
		/// Phi is the area-weighted mean sum(S·phi)/sum(S). Example: 100 m² at 0.9 and 300 m² at
		/// 0.3 give Stot = 400 and Phi = (90+90)/400 = 0.45. When getObjects returns null, Stot and
		/// Phi keep their previous values.
		/// </summary>
		public void update()
		{
			double S = 0;
			double Phixt = 0;
			// Aggiorno Parametri
			csiObject[] obj = component.getObjects(530);
			if (obj != null)
			{
				foreach (csiObject ob in obj)
				{
					S += ob.getVarD("Superficie");
					Phixt += ob.getVarD("Superficie") * ob.getVarD("Phi");
				}
				setVar("Stot", S);
				setVar("Phi", Phixt / S);
			}
		}
		/// <summary>
		/// The angle arrives in degrees and is converted to radians for Math.Tan; flow grows with
		/// H^2.5, so doubling H multiplies it by about 5.66.
		/// </summary>
		public double calcQStramazzoThompson(double mu, double alfa, double H)
		{
			return 8.0 / 15.0 * mu * Math.Tan(alfa * Math.PI / 180.0) * Math.Sqrt(2.0 * ExtMath._g) * Math.Pow(H, 2.5);
		}
		public double calcQStramazzoBazin(double mu, double L, double H)
		{
			return 2.0 / 3 * mu * L * Math.Sqrt(2.0 * ExtMath._g) * Math.Pow(H, 1.5);
		}
		/// <summary>
		/// Uses the fixed coefficient 0.385 with width b and H^1.5; the mu argument does not enter
		/// the result.
		/// </summary>
		public double calcQStramazzoLargaSoglia(double mu, double b, double H)
		{
			return 0.385 * b * Math.Sqrt(2.0 * ExtMath._g) * Math.Pow(H, 1.5);
		}
		/// <summary>
		/// Orifice flow scales with the square root of H, so four times the head gives twice the
		/// flow.
		/// </summary>
		public double calcQBattenteCircolare(double mu, double A, double H)
		{
			return mu * A * Math.Sqrt(2.0 * ExtMath._g * H);
		}
		public double calcQBattenteParatoia(double mu, double a, double L, double H)
		{
			return mu * a * L * Math.Sqrt(2.0 * ExtMath._g * H);
		}
		/// <summary>
		/// The first matching key word wins, and a selection that matches none gives 0. Formula
		/// results are multiplied by 1000 to match the litre-per-second unit declared for Qu. The
		/// constant case is already in l/s: Stot/10000 turns m² into hectares, and Qmax is per
		/// hectare. Example: 20000 m², Phi 0.5 and Qmax 20 give 2 × 0.5 × 20 = 20 l/s.
		/// </summary>
		public double calcQu()
		{
			double val = 0;
			if (Svuotamento.Contains("costante"))
				val = Stot / 10000.0 * Phi * Qmax;
			else if (Svuotamento.Contains("Thompson"))
				val = calcQStramazzoThompson(mu, Alfa, H) * 1000.0;
			else if (Svuotamento.Contains("Bazin"))
				val = calcQStramazzoBazin(mu_bazin, L, H) * 1000.0;
			else if (Svuotamento.Contains("larga soglia"))
				val = calcQStramazzoLargaSoglia(mu, b, H) * 1000.0;
			else if (Svuotamento.Contains("circolare"))
				val = calcQBattenteCircolare(mu, Area, H) * 1000.0;
			else if (Svuotamento.Contains("paratoia"))
				val = calcQBattenteParatoia(mu, ap, L, H) * 1000.0;
			return val;
		}
		/// <summary>
		/// Performs the same summation as update and writes Stot and Phi in the same way, including
		/// leaving them unchanged on a null result.
		/// </summary>
		public void calcAree()
		{
			double S = 0;
			double Phixt = 0;
			// Aggiorno Parametri
			csiObject[] obj = component.getObjects(530);
			if (obj != null)
			{
				foreach (csiObject ob in obj)
				{
					S += ob.getVarD("Superficie");
					Phixt += ob.getVarD("Superficie") * ob.getVarD("Phi");
				}
				setVar("Stot", S);
				setVar("Phi", Phixt / S);
			}
		}
	}
}
