/*
 * Design variant that takes its regulatory inputs from another object instead of summing areas
 * itself. init fetches that object (type 607, index 1) into inv and copies its Qmax. recalc pulls
 * Vmin from inv, recomputes Qu from calcQu plus Qinfil, and derives the emptying time. Because
 * recalc and the constant-flow case read inv, init has to run before them. getDataEditTemplate
 * calls recalc first, so the generated Progetto.docx reflects current values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace selbeZa
{
	public class csiProgettoInvarianzaLombardia : csiObject
	{
		/// <summary>
		/// This overload leaves inv null and Qmax unset; recalc reads inv, so objects built this
		/// way need init before recalc.
		/// </summary>
		public csiProgettoInvarianzaLombardia(csiComponent component) : base(component, 0) { }
		public csiProgettoInvarianzaLombardia(csiComponent component, int index) : base(component, index) { init(); }
		public csiProgettoInvarianzaLombardia(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit)
				init();
		}

		public const string catRegolamento = "A) Regolamento";
		public const string catLeggePioggia = "B) Legge di pioggia";
		public const string catIetogramma = "C) Ietogramma di pioggia";
		public const string catProgetto = "P) Progetto";
		public const string catVerifica = "V) Verifica";

		/// <summary>
		/// Source of Stot, Phi, Qmax and Vmin for this design; it is assigned only in init.
		/// </summary>
		public csiVerificaInvarianzaLombardia inv;

		public override void setDefault()
		{
			base.setDefault();
		}
		public override void init()
		{
			base.init();
			inv = (csiVerificaInvarianzaLombardia) component.getObject(607, 1);
			// Qmax has no setter in this class, so this copy is how it changes; a later change in
			// inv is not seen until init runs again.
			setVar("Qmax", inv.Qmax);
			// Zero is treated as unset, so coefficients that are already stored are kept.
			if (mu == 0)
				mu = 0.6;		// Mispreciso se bocca circolare
			if (mu_bazin == 0)
				mu_bazin = 0.4;
			setVar("to_max", 48);
		}
		public override bool isSingle() { return true; }

		#region Properties
		[SdM(uSdM.litri_sec_ha, uSdM.litri_sec_ha)]
		[DisplayName("Q.massima scaricabile")]
		[Description("Portata massima scaricabile")]
		[Category(catRegolamento)]
		public double Qmax
		{
			get { return getVarD("Qmax"); }
		}
		[SdM(uSdM.mc, uSdM.mc)]
		[DisplayName("Volume minimo")]
		[Description("Volume minimo")]
		[Category(catRegolamento)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Vmin
		{
			get { return getVarD("Vmin"); }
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
		/// Element order fixes the N of Progetto.N.docx, and element 0 is the default choice;
		/// csiProgettoInvarianza also looks up positions in this list.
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
			get { return getCheckString("Svuotamento", _ListofTipoSvuotamento[0]); }
			set { setVar("Svuotamento", value); }
		}

		/// <summary>
		/// Limits Svuotamento to the list entries in the grid; other properties receive null.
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
		[DisplayName("Portata infiltrata")]
		[Description("Portata infiltrata")]
		[Category(catProgetto)]
		[Position(-1)]
		public double Qinfil
		{
			get { return getVarD("Qinfil"); }
			set { setVar("Qinfil", value); }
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
		/// Vmin and to_max stay visible here, and recalc fills them. Every other parameter is
		/// hidden unless the selected outlet uses it. Example: Stramazzo di tipo Bazin keeps
		/// mu_bazin, L and H and hides mu, Alfa, Area, b and ap.
		/// </summary>
		public override string[] getHideProperties()
		{
			List<String> lp = new List<string>();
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
		/// Recalculates first, so Vmin, Qu and to in the document are current. Returns an empty
		/// string if any step throws; otherwise it returns object.Template.type.docx, with type 2
		/// for csiType 609, 3 for 610 and 1 otherwise.
		/// </summary>
		public override string getDataEditTemplate(int mode)
		{
			component.setCurrentObject(this.csiType(), index);
			recalc("");
			int type = 1;
			if (csiType() == 609)
				type = 2;
			else if (csiType() == 610)
				type = 3;
			int v = ExtStrings.indexOf( Svuotamento, _ListofTipoSvuotamento);
			// Substring(1) drops the leading character of the model extension to form the folder
			// name.
			var tempFileName = component.getOutputPath() + component.getModelExt().Substring(1) + @"\Progetto." + v.ToString() + ".docx";
			try
			{
				csiPrintDocument prOut = new csiPrintDocument(component, objectName(), index);
				prOut.setFormatExt("docx");
				prOut.open(tempFileName);
				prOut.expandTables(true);
				prOut.convertText();
				prOut.close();
				// Overwrites any earlier Progetto.docx.
				File.Copy(prOut.getOutput(), component.getOutputPath() + component.getModelExt().Substring(1) + @"\Progetto.docx", true);
			}
			catch (Exception)
			{
				return "";
			}
			return component.getOutputPath() + component.getModelExt().Substring(1) + @"\object.Template." + type.ToString() + ".docx";
		}
		/// <summary>
		/// Degrees are converted to radians before Math.Tan, and the H^2.5 term makes the flow very
		/// sensitive to head.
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
		/// Uses the constant 0.385 with b and H^1.5; mu is accepted but does not enter the result.
		/// </summary>
		public double calcQStramazzoLargaSoglia(double mu, double b, double H)
		{
			return 0.385 * b * Math.Sqrt(2.0 * ExtMath._g) * Math.Pow(H, 1.5);
		}
		public double calcQBattenteCircolare(double mu, double A, double H)
		{
			return mu * A * Math.Sqrt(2.0 * ExtMath._g * H);
		}
		public double calcQBattenteParatoia(double mu, double a, double L, double H)
		{
			return mu * a * L * Math.Sqrt(2.0 * ExtMath._g * H);
		}
		/// <summary>
		/// Key words are checked in order and the first match wins; no match gives 0. The constant
		/// case needs inv. Without it, control falls through to tests that Portata costante never
		/// matches, so the result is 0. Formula results are multiplied by 1000 to reach the l/s
		/// unit of Qu. The constant case is already in l/s: inv.Stot/10000 gives hectares, times
		/// Phi, times Qmax per hectare.
		/// </summary>
		public double calcQu()
		{
			double val = 0;
			if (Svuotamento.Contains("costante") && inv != null)
				val = inv.Stot / 10000.0 * inv.Phi * inv.Qmax;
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
		/// Sets Vmin from inv, Qu as calcQu plus infiltration, and to as emptying hours, where
		/// Qu·3600/1000 converts l/s to m³/h. Example: Vol 360 m³ and Qu 10 l/s give 36 m³/h and to
		/// = 10 h. A Qu of zero or less sets to to 0 instead of dividing. to_max is reset to 48,
		/// name is not used, and the method always returns true.
		/// </summary>
		public override bool recalc(String name)
		{
			setVar("Vmin", inv.getVmin());
			setVar("Qu", calcQu() + Qinfil);
			if (Qu > 0)
				setVar("to", (Vol / (Qu * 3600.0 / 1000.0)));
			else
				setVar("to", 0);
			setVar("to_max", 48);
			return true;
		}
	}
}
