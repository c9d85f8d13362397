/*
 * Estimates man-days and site duration from a gross works amount. The amount is reduced by profit
 * and overhead to a net figure, and the labour share of that net figure is divided by the daily
 * cost of one worker (8 hours at the hourly rate). Each derived property recomputes from the
 * stored inputs when it is read and writes its result back into the variable store. calcDurata and
 * calcCosto apply the same chain without rounding in opposite directions. NumOperai and
 * CostoOperaio must be non-zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace selbeZa
{
	// ****************************
	// CLASSE zenlelixCalcUominiGiorno *
	// ****************************
	public class zenlelixCalcUominiGiorno : zenlelixCalcObject
	{
		// ----------------------
		// Contruttore ***********
		// ----------------------
		public zenlelixCalcUominiGiorno(zenlelixComponent component) : base(component, 0) { }
		public zenlelixCalcUominiGiorno(zenlelixComponent component, int index) : base(component, index)
		{
			init();
		}
		public zenlelixCalcUominiGiorno(zenlelixComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit)
				init();
		}

		/// <summary>
		/// Defaults: 14% overhead, 10% profit, 40% labour, 25 per hour, 2 workers. ImportoLordo
		/// starts unset.
		/// </summary>
		public override void setDefault()
		{
			base.setDefault();
			SpeseGenerali = 14.0;
			Utile = 10.0;
			PercManodopera = 40.0;
			CostoOperaio = 25.0;
			NumOperai = 2;
		}

		public override void init()
		{
		}

		public override string objectName()
		{
			return "CalcUominiGiorno";
		}

		public override int zenlelixType()
		{
			return 3185;
		}

		public override int getIcon(int mode)
		{
			return 452;
		}

		public override string[] getHideProperties()
		{
			// Adds "Nome" to the properties hidden by the base class.
			return new List<string>(base.getHideProperties()) { "Nome" }.ToArray();
		}

		public double calcDurata(double costo)
		{
			// Unrounded duration for a given cost. For example, with the defaults and cost 100000:
			// 100000 / (1.10 × 1.14 = 1.254) ≈ 79744.82; 40% of that ≈ 31897.93; divided by 200
			// per day ≈ 159.49 man-days; divided by 2 workers ≈ 79.74 days.
			double I = (costo / ((1.0 + Utile / 100.0) * (1.0 + SpeseGenerali / 100.0)) * (PercManodopera / 100.0)) / (CostoOperaio * 8.0);
			double D = I/(double)NumOperai;
			return D;
		}

		public double calcCosto(double durata)
		{
			// Exact inverse of calcDurata. For example, 79.74 days × 2 × 200 / 0.40 × 1.254 ≈
			// 100000.
			double C = durata * NumOperai * (CostoOperaio * 8.0) / (PercManodopera / 100.0) * ((1.0 + Utile / 100.0) * (1.0 + SpeseGenerali / 100.0));
			return C;
		}

		// ------------
		// Proprietà **
		// ------------
		[DisplayName("Importo lordo"), Description("Importo lordo lavori [€]")]
		[Category("A) Generale")]
		public double ImportoLordo
		{
			get { return getVarD("ImportoLordo"); }
			set { setVar("ImportoLordo", value); }
		}

		[DisplayName("Spese generali"), Description("Spese generali [%]")]
		[Category("A) Generale")]
		public double SpeseGenerali
		{
			get { return getVarD("SpeseGenerali"); }
			set { setVar("SpeseGenerali", value); }
		}

		[DisplayName("Utile"), Description("Utile d'impresa [%]")]
		[Category("A) Generale")]
		public double Utile
		{
			get { return getVarD("Utile"); }
			set { setVar("Utile", value); }
		}

		[DisplayName("Importo netto"), Description("Importo netto lavori [€]")]
		[Category("A) Generale")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double ImportoNetto
		{
			get {
				double I = ImportoLordo;
				double f1 = (1.0 + Utile / 100.0);
				double f2 = (1.0 + SpeseGenerali / 100.0);
				// Removes profit and overhead as two multiplicative factors, not as one summed
				// percentage. With the defaults, the divisor is 1.254, not 1.24.
				I /= f1 * f2;
				return setVarD("ImportoNetto", I);
			}
		}

		[DisplayName("% Manodopera"), Description("Manodopera [%]")]
		[Category("A) Generale")]
		public double PercManodopera
		{
			get { return getVarD("PercManodopera"); }
			set { setVar("PercManodopera", value); }
		}

		[DisplayName("Costo manodopera"), Description("Costo manodopera [€]")]
		[Category("A) Generale")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double CostoManodopera
		{
			// Labour share of the net amount; it is recomputed from ImportoNetto on each read.
			get { return setVarD("CostoManodopera", ImportoNetto * PercManodopera / 100.0); }
		}

		[DisplayName("Costo operaio"), Description("Costo medio operaio [€/h]")]
		[Category("A) Generale")]
		public double CostoOperaio
		{
			get { return getVarD("CostoOperaio"); }
			set { setVar("CostoOperaio", value); }
		}

		[DisplayName("Uomini-giorno"), Description("Uomini giorno")]
		[Category("A) Generale")]
		public int UG
		{
			get {
				// Man-days are the labour cost divided by the cost of one 8-hour day. Math.Round
				// uses banker's rounding, so a value of exactly .5 goes to the even integer.
				double UG = CostoManodopera / (CostoOperaio * 8.0);
				return setVarI("UG", (int)Math.Round(UG));
			}
		}

		[DisplayName("Numero medio operai"), Description("Numero medio di operai presenti in cantiere")]
		[Category("A) Generale")]
		public int NumOperai
		{
			get { return getVarI("NumOperai"); }
			set { setVar("NumOperai", value); }
		}

		[DisplayName("Durata lavori"), Description("Durata presunta dei lavori")]
		[Category("A) Generale")]
		public int Durata
		{
			get {
				// Uses the rounded UG, so the result can differ from calcDurata. For example, with
				// 100000 gross: UG = 159, 159 / 2 = 79.5, which rounds to 80.
				double d = (double)UG / NumOperai;
				return setVarI("Durata", (int)Math.Round(d));
			}
		}
	}
}
