/*
 * Computes the limit load of a shallow foundation for one load combination and checks it against
 * the design action. The property accessors store geometry, permanent and variable actions and the
 * chosen formula as named variables. recalc reads those values, converts centimetres to metres and
 * builds a soil column from the layers of the selected sondaggio. It then fills the static
 * Qlim.input, calls Qlim.calculate and writes the rounded results back as variables. The sondaggio
 * and combination lists are static arrays shared by every instance and filled by init, and the
 * property grid reads them through the nested converter.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
	public class csiCalcQlim : csiCalcObject
	{
		#region Construct
		/// <summary>
		/// The single-argument constructor skips init, so the static lists keep whatever an earlier
		/// init left in them; the second always runs init, the third only when bInit is true.
		/// </summary>
		public csiCalcQlim(csiComponent component) : base(component, 0) { }
		public csiCalcQlim(csiComponent component, int index) : base(component, index) { init(); }
		public csiCalcQlim(csiComponent component, int index, Boolean bInit) : base(component, index) { if (bInit) init(); }

		public override void setDefault() { base.setDefault(); }
		public override void init()
		{
			base.init();

			// Refreshes the shared sondaggio list from the "Nome" field of component objects of
			// type 175; because the field is static, the new list is what every instance offers.
			_ListofSondaggi = component.fillStringList(_ListofSondaggi, 175, "Nome", false);

			// The three combination labels are rebuilt on each init; the Combinazione getter
			// passes the first one to getCheckString, so it depends on init having run at least
			// once.
			_ListofCombinazioni = new string[3];
			_ListofCombinazioni[0] = "A1+M1+R1";
			_ListofCombinazioni[1] = "A2+M2+R2";
			_ListofCombinazioni[2] = "A1+M1+R3";
		}
		public override int getIcon(int mode) { return 1267; }
		public override string objectName() { return "CalcQlim"; }
		public override int csiType() { return 3292; }
		public override string[] getHideProperties()
		{
			System.Collections.Generic.List<string> listHidden = new System.Collections.Generic.List<string>();

			// With Formula exactly "Terzaghi", the foundation inclination and all four moments are
			// hidden, in line with getActions and getInclinazioneFond, which ignore them for that
			// formula; any other formula shows them.
			if (Formula.Equals("Terzaghi"))
				listHidden.AddRange(new string[] { "beta1", "Mbg", "Mlg", "Mbq", "Mlq" });

			return listHidden.ToArray();
		}
		/// <summary>
		/// When the component supplies a template name, the position of Formula in
		/// Qlim._ListFormule is added as a suffix, giving each formula its own edit form; e.g.
		/// index 2 passes "_2" to ExtPath.AppendTo. An empty name is returned unchanged.
		/// </summary>
		public override string getDataEditTemplate(int mode)
		{
			string filename = component.getDataEditTemplateFilename(this, mode);
			if (!filename.Equals(""))
			{
				int index = ExtStrings.indexOf(Formula, Qlim._ListFormule);
				filename = ExtPath.AppendTo(filename, "_" + index.ToString());
			}
			return filename;
		}
		/// <summary>
		/// Only Combinazione gets a lookup: a list editor over objects of type 140 returns the
		/// picked combination's Descrizione, or an empty string if nothing is picked. Descrizione
		/// is the same key recalc uses to find the combination. Every other variable keeps the
		/// value passed in.
		/// </summary>
		public override string find(Object sender, string varname, string value)
		{
			if (varname.Equals("Combinazione"))
			{
				csiCombinazioneCaricoGEO c = (csiCombinazioneCaricoGEO)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 140, "", true);
				if (!Equals(c, null)) return c.Descrizione;
				return "";
			}
			return value;
		}
		#endregion

		#region Property
		/// <summary>
		/// Returns 0 here; being virtual, a derived class can supply another value, which recalc
		/// passes on as Qlim.input.betaTerr.
		/// </summary>
		public virtual double getInclinazionePC() { return 0; }

		public double getInclinazioneFond()
		{
			if (Formula.Equals("Terzaghi")) return 0;
			return beta1;
		}

		/// <summary>
		/// A value set while Formula is "Terzaghi" is dropped, and beta1 keeps its previous value.
		/// </summary>
		public void setInclinazioneFond(double alfa) { if (!Formula.Equals("Terzaghi")) beta1 = alfa; }

		/// <summary>
		/// Builds the five actions in this order: axial force, shear along B, shear along L, moment
		/// along B, moment along L. Permanent parts are scaled by G1_sfav, variable parts by
		/// Q_sfav, and the foundation weight joins the permanent axial force. E.g. Ng 100, PesoFond
		/// 75, Nq 50, G1_sfav 1.3 and Q_sfav 1.5 give 175·1.3 + 50·1.5 = 302.5. Under Terzaghi the
		/// two moments are 0.
		/// </summary>
		public double[] getActions(csiCombinazioneCaricoGEO comb, double PesoFond)
		{
			if (Formula.Equals("Terzaghi"))
				return new double[] {(Ng + PesoFond) * comb.G1_sfav + Nq * comb.Q_sfav,
										Tbg * comb.G1_sfav + Tbq * comb.Q_sfav,
										Tlg * comb.G1_sfav + Tlq * comb.Q_sfav,
										0,
										0 };
			else
				return new double[] {(Ng + PesoFond) * comb.G1_sfav + Nq * comb.Q_sfav,
									 Tbg * comb.G1_sfav + Tbq * comb.Q_sfav,
									 Tlg * comb.G1_sfav + Tlq * comb.Q_sfav,
									 Mbg * comb.G1_sfav + Mbq * comb.Q_sfav,
									 Mlg * comb.G1_sfav + Mlq * comb.Q_sfav};

		}
		#endregion

		#region Recalc
		public override bool recalc(string name)
		{
			// The "@create" name returns success without any calculation.
			if (name.Equals("@create")) return true;

			// An empty sondaggio list ends with a message and false rather than an exception,
			// before any result variable is touched.
			if (_ListofSondaggi.Length == 0)
			{
				csiActionCommand.ShowMessage(component, this, "Attenzione non sono presenti sondaggi!");
				return false;
			}

			// The combination is found among objects of type 140 by matching its Descrizione
			// against the Combinazione value.
			csiCombinazioneCaricoGEO comb = (csiCombinazioneCaricoGEO)component.getObject(140, "Descrizione", Combinazione);
			// A missing combination throws, unlike the other checks. Below, B, L and H are in cm,
			// so each is divided by 100, and the volume in m³ times gamma_cls gives the weight: B
			// 200, L 300, H 50 and gamma_cls 25 give 2·3·0.5·25 = 75.
			if (Equals(comb, null))
				throw new Exception("Combinazione non assegnata");

			//calcolo del peso della fondazione
			double PesoFond = (B / 100) * (L / 100) * (H / 100) * gamma_cls;

			//resetto il carico limite
			setVar("qlim", 0);

			//Carico dati sondaggio
			csiSondaggio sond = (csiSondaggio)component.getObject(175, "Nome", Terreno);
			// qlim has already been reset to 0, so a missing sondaggio leaves a zero limit load
			// and returns false, while the other results keep their last values.
			if (Equals(sond, null)) return false;

			ColonnaStratigrafica col = new ColonnaStratigrafica();
			col.Falda = sond.Falda;
			col.Zw = sond.Zw;

			// Layers are objects of type 134 whose Sondaggio field equals the sondaggio name. A
			// null or empty result throws; otherwise they are added in the order returned and
			// named "strato 1", "strato 2" and so on.
			csiObject[] objs = component.getObjects(134, "Sondaggio", sond.Nome);
			if ((Equals(objs, null) || objs.Length == 0)) throw new Exception("Strati non presenti");

			for (int i = 1; i <= objs.Length; i++)
			{
				csiStratoTerreno strato = (csiStratoTerreno)objs[i - 1];
				StratoTerreno strato_terreno = new StratoTerreno("strato " + (i).ToString(), strato.s, strato.hf, strato.gamma, strato.fi, strato.delta, strato.c, strato.ca, 0);
				col.addStrato(strato_terreno);
			}

			//impostazione dati qlim
			Qlim.input.terreno = col;
			// Terzaghi is the default. The Contains checks run in order, so the first name matched
			// among Meyerhof, Vesic and Hansen wins, and any other label stays Terzaghi.
			Qlim.input.formula = Qlim.tFormula.Terzaghi;
			if (Formula.Contains("Meyerhof")) Qlim.input.formula = Qlim.tFormula.Meyerhof;
			else if (Formula.Contains("Vesic")) Qlim.input.formula = Qlim.tFormula.Vesic;
			else if (Formula.Contains("Hansen")) Qlim.input.formula = Qlim.tFormula.BrinchHansen;

			// Qlim.input is static and shared, so every field is set here right before calculate.
			// B, L and D go from cm to m, and coeffs carries the combination's c and tanPhi
			// values.
			Qlim.input.B = B / 100;
			Qlim.input.L = L / 100;
			Qlim.input.Z = D / 100;
			Qlim.input.coeffs = new double[] { comb.c, comb.tanPhi };
			Qlim.input.betaFond = getInclinazioneFond();
			Qlim.input.betaTerr = getInclinazionePC();
			Qlim.input.actions = getActions(comb, PesoFond);

			// A failure inside the calculation is shown as a message and reported as false; qlim
			// stays 0 and the other results keep their previous values.
			try
			{
				Qlim.calculate();
			}
			catch (Exception ex)
			{
				csiActionCommand.ShowMessage(component, this, ex.Message);
				return false;
			}

			try
			{
				// The factors and qlim are rounded to 2 decimals, while Carlim and Rd_fond use the
				// unrounded output; e.g. qlim 300 and AreaF 6 give Carlim 1800, and QlimSup 2.3
				// then gives Rd_fond 782.61.
				setVar("Fatt_Ng", Math.Round(Qlim.output.Fatt_g, 2));
				setVar("Fatt_Nc", Math.Round(Qlim.output.Fatt_c, 2));
				setVar("Fatt_Nq", Math.Round(Qlim.output.Fatt_q, 2));
				setVar("qlim", Math.Round(Qlim.output.qlim, 2));
				setVar("Carlim", Math.Round(Qlim.output.qlim * Qlim.output.AreaF, 2));
				setVar("Rd_fond", Math.Round(Qlim.output.qlim * Qlim.output.AreaF / comb.QlimSup, 2));
				// Ed is the factored axial force, the first entry of the actions array.
				setVar("Ed", Math.Round(Qlim.input.actions[0], 2));
				// Verifica reads Ed and Rd_fond through their getters, so it has to be stored
				// after both are set; earlier, it would compare the previous run's values.
				setVar("Verifica", Verifica);
			}
			catch (Exception ex)
			{
				csiActionCommand.ShowMessage(component, this, ex.Message);
				return false;
			}
			return true;
		}
		#endregion

		#region Classe di conversione
		/// <summary>
		/// Supplies exclusive drop-down values by property name: Formula from Qlim._ListFormule,
		/// and Terreno and Combinazione from the static lists; any other property gets null.
		/// </summary>
		private class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }

			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }

			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				if (context.PropertyDescriptor.Name.Equals("Formula"))
					return new StandardValuesCollection(Qlim._ListFormule);
				else if (context.PropertyDescriptor.Name.Equals("Terreno"))
					return new StandardValuesCollection(_ListofSondaggi);
				else if (context.PropertyDescriptor.Name.Equals("Combinazione"))
					return new StandardValuesCollection(_ListofCombinazioni);
				else
					return null;
			}
		}
		#endregion

		#region Property

		private const string catGeometria = "B) Geometria fondazione";
		private const string catAzioniG = "C.1) Azioni permanenti";
		private const string catAzioniQ = "C.2) Azioni accidentali";
		private const string catFattori = "D) Fattori di capacità portante";
		private const string catRisultati = "E) Risultati";


		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)), Description("Combinazione"), Category("A) Generale")]
		public string Combinazione
		{
			get { return getCheckString("Combinazione", _ListofCombinazioni[0]); }
			set { setVar("Combinazione", value); }
		}

		[DisplayName("Formula"), Description("Formula di calcolo del carico limite"), Category("A) Generale")]
		[TypeConverter(typeof(csiCalcQlim.objStringConverter)), Refresh(true)]
		public string Formula
		{
			get { return getCheckString("Formula", Qlim._ListFormule[0]); }
			set { setVar("Formula", value); }
		}

		[DisplayName("Sondaggio di riferimento"), Description("Caratteristiche del terreno"), Category("A) Generale")]
		[TypeConverter(typeof(csiCalcQlim.objStringConverter))]
		public string Terreno
		{
			get
			{
				// With the sondaggio list null or empty, Terreno reads as an empty string instead
				// of indexing the list.
				if ((_ListofSondaggi != null && _ListofSondaggi.Length > 0))
					return getCheckString("Terreno", _ListofSondaggi[0]);
				else
					return "";
			}
			set { setVar("Terreno", value); }
		}

		private static string[] _ListofSondaggi;


		/// <summary>
		/// gamma_cls, B and beta1 carry a Range attribute and are written through setVarRange,
		/// whereas L, H, D and the actions use plain setVar.
		/// </summary>
		[SdM(uSdM.kN_mc, uSdM.kN_mc), Range("[0;100]"), DisplayName("Peso specifico fondazione"), Description("Peso specifico fondazione"), Category("A) Generale")]
		public double gamma_cls
		{
			get { return getVarD("gamma_cls"); }
			set { setVarRange("gamma_cls", value); }
		}

		[SdM(uSdM.cm, uSdM.inch), Range("[50;1000]"), DisplayName("Larghezza"), Description("Larghezza fondazione"), Category(catGeometria)]
		public double B
		{
			get { return getVarD("B"); }
			set { setVarRange("B", value); }
		}

		[SdM(uSdM.cm, uSdM.inch), DisplayName("Lunghezza"), Description("Lunghezza fondazione"), Category(catGeometria)]
		public double L
		{
			get { return getVarD("L"); }
			set { setVar("L", value); }
		}

		[SdM(uSdM.cm, uSdM.inch), DisplayName("Spessore"), Description("Spessore fondazione"), Category(catGeometria)]
		public double H
		{
			get { return getVarD("H"); }
			set { setVar("H", value); }
		}

		[SdM(uSdM.cm, uSdM.inch), DisplayName("Profondità"), Description("Profondità di posa"), Category(catGeometria)]
		public double D
		{
			get { return getVarD("D"); }
			set { setVar("D", value); }
		}

		[SdM(uSdM.grado_c, uSdM.grado_c), Range("[0;45]"), DisplayName("Inclinazione"), Description("Inclinazione della fondazione"), Category(catGeometria)]
		public double beta1
		{
			get { return getVarD("beta1"); }
			set { setVarRange("beta1", value); }
		}

		[SdM(uSdM.kN, uSdM.kN), DisplayName("Forza assiale"), Description("Forza assiale permanente"), Category(catAzioniG)]
		public double Ng
		{
			get { return getVarD("Ng"); }
			set { setVar("Ng", value); }
		}

		[SdM(uSdM.kN, uSdM.kN), DisplayName("Taglio lungo B"), Description("Taglio lungo B permanente"), Category(catAzioniG)]
		public double Tbg
		{
			get { return getVarD("Tbg"); }
			set { setVar("Tbg", value); }
		}

		[SdM(uSdM.kN, uSdM.kN), DisplayName("Taglio lungo L"), Description("Taglio lungo L permanente"), Category(catAzioniG)]
		public double Tlg
		{
			get { return getVarD("Tlg"); }
			set { setVar("Tlg", value); }
		}

		[SdM(uSdM.kNm, uSdM.kNm), DisplayName("Momento lungo B"), Description("Momento lungo B permanente"), Category(catAzioniG)]
		public double Mbg
		{
			get { return getVarD("Mbg"); }
			set { setVar("Mbg", value); }
		}

		[SdM(uSdM.kNm, uSdM.kNm), DisplayName("Momento lungo L"), Description("Momento lungo L permanente"), Category(catAzioniG)]
		public double Mlg
		{
			get { return getVarD("Mlg"); }
			set { setVar("Mlg", value); }
		}

		[SdM(uSdM.kN, uSdM.kN), DisplayName("Forzia assiale"), Description("Forza assiale accidentale"), Category(catAzioniQ)]
		public double Nq
		{
			get { return getVarD("Nq"); }
			set { setVar("Nq", value); }
		}

		[SdM(uSdM.kN, uSdM.kN), DisplayName("Taglio lungo B"), Description("Taglio lungo B accidentale"), Category(catAzioniQ)]
		public double Tbq
		{
			get { return getVarD("Tbq"); }
			set { setVar("Tbq", value); }
		}

		[SdM(uSdM.kN, uSdM.kN), DisplayName("Taglio lungo L"), Description("Taglio lungo L accidentale"), Category(catAzioniQ)]
		public double Tlq
		{
			get { return getVarD("Tlq"); }
			set { setVar("Tlq", value); }
		}

		[SdM(uSdM.kNm, uSdM.kNm), DisplayName("Momento lungo B"), Description("Momento lungo B accidentale"), Category(catAzioniQ)]
		public double Mbq
		{
			get { return getVarD("Mbq"); }
			set { setVar("Mbq", value); }
		}

		[SdM(uSdM.kNm, uSdM.kNm), DisplayName("Momento lungo L"), Description("Momento lungo L accidentale"), Category(catAzioniQ)]
		public double Mlq
		{
			get { return getVarD("Mlq"); }
			set { setVar("Mlq", value); }
		}

		/// <summary>
		/// The factors and results below have no setter; only recalc writes them through setVar.
		/// </summary>
		[DisplayName("Fattore Ng"), Description("Fattore Ng"), Category(catFattori)]
		public double Fatt_Ng { get { return getVarD("Fatt_Ng"); } }

		[DisplayName("Fattore Nc"), Description("Fattore Nc"), Category(catFattori)]
		public double Fatt_Nc { get { return getVarD("Fatt_Nc"); } }

		[DisplayName("Fattore Nq"), Description("Fattore Nq"), Category(catFattori)]
		public double Fatt_Nq { get { return getVarD("Fatt_Nq"); } }

		[SdM(uSdM.kN_mq, uSdM.kN_mq), Description("Carico limite a mq"), Category(catRisultati)]
		public double qlim { get { return getVarD("qlim"); } }

		[SdM(uSdM.kN, uSdM.kN), DisplayName("Carico limite"), Description("Carico limite"), Category(catRisultati)]
		public double Carlim { get { return getVarD("Carlim"); } }

		[SdM(uSdM.kN, uSdM.kN), DisplayName("Azione di calcolo"), Description("Azione di calcolo"), Category(catRisultati)]
		public double Ed { get { return getVarD("Ed"); } }

		[SdM(uSdM.kN, uSdM.kN), DisplayName("Resistenza di progetto"), Description("Resistenza di progetto"), Category(catRisultati)]
		public double Rd_fond { get { return getVarD("Rd_fond"); } }

		[DisplayName("Stato della verifica"), Description("Stato della verifica"), Category(catRisultati)]
		public string Verifica
		{
			// Evaluated on each read, with equality counting as met; e.g. Ed 302.5 against Rd_fond
			// 782.61 gives "soddisfatta".
			get { if (Ed <= Rd_fond) return "soddisfatta"; else return "non soddisfatta"; }
		}
		private static string[] _ListofCombinazioni;

		#endregion
	}
}
