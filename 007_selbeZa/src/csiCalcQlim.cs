/*
 * Computes a foundation's limit load and checks it against the design axial action for one load
 * combination. Geometry, loads and the chosen formula are stored as named variables behind
 * property-grid properties. recalc fetches a soil profile and its layers from the component, fills
 * the static Qlim.input, runs Qlim.calculate and writes the rounded results back as read-only
 * outputs. The profile and combination choice lists are static and shared by every instance, so
 * init must have run on some instance before the Terreno or Combinazione getters use them. The
 * Formula value decides which inputs are hidden, which edit template loads and whether moments
 * reach the actions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
	public class csiCalcQlim: csiCalcObject
	{
		// category names used for property grid
		const string catGeometria = "B) Geometria fondazione";
		const string catAzioniG = "C.1) Azioni permanenti";
		const string catAzioniQ = "C.2) Azioni accidentali";
		const string catFattori = "D) Fattori di capacità portante";
		const string catRisultati = "E) Risultati";

		// array dei parametri 
		private static string[] _ListofSondaggi;
		/// <summary>
		/// Both lists are static, so each init overwrites them for every instance.
		/// _ListofCombinazioni stays null until some instance has run init, and the Combinazione
		/// getter needs it filled.
		/// </summary>
		private static string[] _ListofCombinazioni;

      /// create a default object
		public csiCalcQlim(csiComponent component) : base(component, 0)
      {
      }

		// csiObject constructor
		public csiCalcQlim(csiComponent component, int index) : base(component, index)
		{
			init();
		}

		public csiCalcQlim(csiComponent component, int index, bool bInit) : base(component, index)
		{
			// Passing false builds the object without refreshing the shared lists, leaving them as
			// an earlier init set them.
			if(bInit)
			{
				init();
			}
		}

		public override void setDefault()
		{
			base.setDefault();
		}

      /// initialize object
      public override void init()
      {
			base.init();

			// Refills the profile names from the component's objects under the same type code
			// recalc uses to fetch the profile, keyed by their Nome field. The combination list is
			// rebuilt with three fixed entries, and its first entry is the default for
			// Combinazione.
			_ListofSondaggi = component.fillStringList(_ListofSondaggi, 175, "Nome", false);
			_ListofCombinazioni = new string[3];
			_ListofCombinazioni[0] = "A1+M1+R1";
			_ListofCombinazioni[1] = "A2+M2+R2";
			_ListofCombinazioni[2] = "A1+M1+R3";
		}

		public override int getIcon(int mode)
		{
			// show image in icon based on the value assigned in dataEditTemplate
			return 1267;
		}

		public override string objectName()
        {
            return "CalcQlim";
        }

			// csiSoil_type identifies the type of this class in a csi4 document
		public override int csiType()
		{
      	return 3292;
		}

		/// <summary>
		/// Terzaghi takes no foundation inclination and no moments, so those five inputs are hidden
		/// for it; any other formula shows all of them.
		/// </summary>
		public override string[] getHideProperties()
		{
			var props = new List<string>();

			// show/hide depending on the formula
			if(Formula.Equals("Terzaghi"))
			{
				props.AddRange(new string[] { "beta1", "Mbg", "Mlg", "Mbq", "Mlq" });
			}

			return props.ToArray();
		}

        /// return file name completed with postfix when required
        public override string getDataEditTemplate(int mode)  // returns the file containing the design for the dataEdit window
        {
			// When the component has a template for this mode, the formula's position in
			// Qlim._ListFormule is appended as '_' plus that index, so each formula can have its
			// own layout; for example index 2 appends "_2". An empty name comes back unchanged.
			string tmplName = component.getDataEditTemplateFilename(this, mode);
			if(!tmplName.Equals(""))
			{
				int itmp = ExtStrings.indexOf(Formula, Qlim._ListFormule);
				tmplName = ExtPath.AppendTo(tmplName, "_" + itmp.ToString());
			}

			return tmplName;
        }

			// reactivity when editing a property
		public override string find(object sender, string varname, string value)
		{
			// this is to interact with the user, and for the selection of a combination
			// must be in each input panel
			// for instance when a Soil variable must be set to a specific object within the component
			if(varname.Equals("Combinazione"))
			{
				// open the list of the available 'find object'
				csiCombinazioneCaricoGEO combcar = (csiCombinazioneCaricoGEO)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 140, "", true);
				// A null selection clears the field to an empty string, otherwise the
				// combination's Descrizione is stored, which is the same text recalc later uses to
				// look the combination up. Every other variable passes through unchanged.
				if(!object.Equals(combcar, null))
				{
					// return name of the selected object
					return combcar.Descrizione;
				}
				else
				{
					return "";
				}
			}
			else return value;
		}

		/// <summary>
		/// Ground inclination passed to Qlim as betaTerr. It is always zero here, and the method is
		/// virtual so a derived calculation can supply a value.
		/// </summary>
		public virtual double getInclinazionePC()
		{
			return 0.0;
		}

		/// <summary>
		/// Feeds Qlim.input.betaFond. Terzaghi forces zero whatever beta1 holds, which matches
		/// beta1 being hidden for that formula.
		/// </summary>
		public double getInclinazioneFond()
		{
			// terzaghi non considera inclinazioni in fondazione
			if(Formula.Equals("Terzaghi")) return 0.0;

			return beta1;
		}

		/// <summary>
		/// Writes are dropped under Terzaghi, so the stored beta1 keeps its previous value.
		/// </summary>
		public void setInclinazioneFond(double alfa)
		{
			// terzaghi non considera inclinazioni in fondazione
			if(!Formula.Equals("Terzaghi")) beta1 = alfa;
		}

		/// <summary>
		/// Builds five factored actions in the order axial, shear along B, shear along L, moment
		/// along B, moment along L. Each is the permanent value times comb.G1_sfav plus the
		/// variable value times comb.Q_sfav, and the foundation weight joins the permanent axial
		/// force. Example: Ng 100, PesoFond 75, Nq 50, G1_sfav 1.3, Q_sfav 1.5 give 175·1.3 +
		/// 50·1.5 = 302.5. Terzaghi returns zero for both moments.
		/// </summary>
		public double[] getActions(csiCombinazioneCaricoGEO comb, double PesoFond)
		{
			if(Formula.Equals("Terzaghi"))
			{
				return new double[] { (Ng + PesoFond) * comb.G1_sfav + Nq * comb.Q_sfav, Tbg * comb.G1_sfav + Tbq * comb.Q_sfav, Tlg * comb.G1_sfav + Tlq * comb.Q_sfav, 0.0, 0.0 };
			}
			else
			{
				return new double[] { (Ng + PesoFond) * comb.G1_sfav + Nq * comb.Q_sfav, Tbg * comb.G1_sfav + Tbq * comb.Q_sfav, Tlg * comb.G1_sfav + Tlq * comb.Q_sfav, Mbg * comb.G1_sfav + Mbq * comb.Q_sfav, Mlg * comb.G1_sfav + Mlq * comb.Q_sfav };
			}
		}

      /// recalc the object
      public override bool recalc(string name)
      {
      	// '@create' reports success at once, without reading inputs or writing any output.
      	if(name.Equals("@create"))
			{
				return true;
			}

			// With no soil profiles there is nothing to compute against, so the user is warned and
			// recalc reports failure.
			if(_ListofSondaggi.Length == 0)
			{
				csiActionCommand.ShowMessage(component, this, "Attenzione non sono presenti sondaggi!");
				return false;
			}

			// get the combinazione
			csiCombinazioneCaricoGEO comb = (csiCombinazioneCaricoGEO)component.getObject(140, "Descrizione", Combinazione);
			// A missing combination throws instead of returning false. The lookup matches
			// Combinazione against each combination's Descrizione.
			if(object.Equals(comb, null)) throw new Exception("Combinazione non assegnata");

			// carico della fondazione
			double p_cls = B / 100.0 * L / 100.0 * H / 100.0 * gamma_cls;

			// inizializza memoria output
      	setVar("qlim", 0);

   	   // get the soil data sondaggio
			csiSondaggio s = (csiSondaggio)component.getObject(175, "Nome", Terreno);
			// qlim was zeroed just before, so this early false return leaves a zero limit pressure
			// instead of a stale one, while the other outputs keep earlier values. The foundation
			// weight computed above converts B, L and H from cm to m and multiplies by gamma_cls;
			// for example 200×300×50 cm at 25 kN/m³ gives 2·3·0.5·25 = 75 kN.
			if(object.Equals(s, null))
			{
            return false;
			}

			// controlla i dati di input
         // create the selbeZa stratigrafia
			ColonnaStratigrafica col = new ColonnaStratigrafica();
			// Falda and Zw come from the profile object itself. Its layers are separate component
			// objects linked back through their Sondaggio field matching s.Nome.
			col.Falda = s.Falda;
			col.Zw = s.Zw;
			csiObject[] strati = component.getObjects(134, "Sondaggio", s.Nome);
			if(object.Equals(strati, null) || strati.Length == 0)
			{
				// A profile without layers throws rather than returning false.
				throw new Exception("Strati non presenti");
			}

			// Layers are added in the order getObjects returns them and are numbered from 1, so
			// the first is "strato 1". Each copies the layer fields across, with a final argument
			// of 0.0.
			for(int i = 1; i <= strati.Length; i++)
			{
				csiStratoTerreno str = (csiStratoTerreno)strati[i - 1];
            StratoTerreno strato = new StratoTerreno("strato " + i.ToString(), str.s, str.hf, str.gamma, str.fi, str.delta, str.c, str.ca, 0.0);
            col.addStrato(strato);
			}
			
			// Qlim works through static input and output members, so these assignments overwrite
			// whatever an earlier recalc on any instance left there. All of them must be set
			// before calculate.
			Qlim.input.terreno = col;
			// Terzaghi is the fallback. The Contains tests run in the order Meyerhof, Vesic,
			// Hansen and the first match wins, so a name containing none of them is computed as
			// Terzaghi.
			Qlim.input.formula = Qlim.tFormula.Terzaghi;
			if(Formula.Contains("Meyerhof"))
			{
				Qlim.input.formula = Qlim.tFormula.Meyerhof;
			}
			else if(Formula.Contains("Vesic"))
			{
				Qlim.input.formula = Qlim.tFormula.Vesic;
			}
			else if(Formula.Contains("Hansen"))
			{
				Qlim.input.formula = Qlim.tFormula.BrinchHansen;
			}

			// B, L and depth D are stored in cm and converted to metres here, e.g. B = 150 becomes
			// 1.5.
			Qlim.input.B = B / 100.0;
			Qlim.input.L = L / 100.0;
			Qlim.input.Z = D / 100.0;
			// The combination's c and tanPhi factors go in that order. The actions include the
			// foundation weight computed above.
			Qlim.input.coeffs = new double[] { comb.c, comb.tanPhi };
			Qlim.input.betaFond = getInclinazioneFond();
			Qlim.input.betaTerr = getInclinazionePC();
			Qlim.input.actions = getActions(comb, p_cls);

			try
			{
				// Any calculation error is shown to the user and turned into a false return,
				// leaving qlim at zero and the other outputs from the previous run.
				Qlim.calculate();       	
			}
			catch(Exception exc)
			{
				csiActionCommand.ShowMessage(component, this, exc.Message);
				return false;
			}

			// recupero output
			try
			{				
				// raccoglie i risultati
				setVar("Fatt_Ng", Math.Round(Qlim.output.Fatt_g, 2));
				setVar("Fatt_Nc", Math.Round(Qlim.output.Fatt_c, 2));
				setVar("Fatt_Nq", Math.Round(Qlim.output.Fatt_q, 2));
				setVar("qlim", Math.Round(Qlim.output.qlim, 2));
				// Carlim multiplies the unrounded limit pressure by the area Qlim reports, and
				// Rd_fond divides that load by comb.QlimSup; rounding happens last. Example: qlim
				// 400 on 6 m² with QlimSup 2.3 gives Carlim 2400 and Rd_fond 1043.48.
				setVar("Carlim", Math.Round(Qlim.output.qlim * Qlim.output.AreaF, 2));
				setVar("Rd_fond", Math.Round(Qlim.output.qlim * Qlim.output.AreaF / comb.QlimSup, 2));
				// Ed is the factored axial action, the first entry built by getActions.
				setVar("Ed", Math.Round(Qlim.input.actions[0],2));
				// Verifica reads the stored Ed and Rd_fond, so it must be written after both of
				// them.
				setVar("Verifica", Verifica);
			}
			catch(Exception ex)
			{
				csiActionCommand.ShowMessage(component, this, ex.Message);
				return false;
			}

			return true;
		}

		/* ------------------------------------------------------------------------------------- */
		// Property grid manage: setting the properties
		// rememeber that some hiddden properties are to be calculated when recalc is made
		#region Properties

		[Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Description("Combinazione")]
		[Category("A) Generale")]
		public string Combinazione
		{
			// Defaults to the first entry of the shared combination list, which init must already
			// have filled.
			get { return getCheckString("Combinazione", _ListofCombinazioni[0]); }
			set { setVar("Combinazione", value); }
		}

		[DisplayName("Formula")]
		[Description("Formula di calcolo del carico limite")]
		[Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		[Refresh(true, false, false)]
		public string Formula
		{
			// The default is the first entry of Qlim._ListFormule. Changing the value alters the
			// hidden inputs, the edit template and the moment actions.
			get { return getCheckString("Formula", Qlim._ListFormule[0]); }
			set { setVar("Formula", value); }
		}

		[DisplayName("Sondaggio di riferimento")]
		[Description("Caratteristiche del terreno")]
		[Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		public string Terreno
		{
			get
			{
            // With no profiles loaded the property reads as an empty string instead of indexing an
            // empty list.
            if(_ListofSondaggi != null && _ListofSondaggi.Length > 0)
            {
				   // ritorna il primo sondaggio se vece di una stringa vuota
				   return getCheckString("Terreno", _ListofSondaggi[0]);
            }
            else return "";
			}
			set { setVar("Terreno", value); }
		}

		/* ------------------------------------------------------------------------------------- */
		[SdMAttribute(uSdM.kN_mc, uSdM.kN_mc)]
		[Range("[0;100]")]
		[DisplayName("Peso specifico fondazione")]
		[Description("Peso specifico fondazione")]
		[Category("A) Generale")]
		public double gamma_cls
		{
			get { return getVarD("gamma_cls"); }
			// gamma_cls, B and beta1 are written through setVarRange and carry a Range attribute,
			// while L, H, D and the loads use plain setVar.
			set { setVarRange("gamma_cls", value); }
		}

		/* ------------------------------------------------------------------------------------- */
		[SdMAttribute(uSdM.cm, uSdM.inch)]
		[Range("[50;1000]")]
		[DisplayName("Larghezza")]
		[Description("Larghezza fondazione")]
		[Category(catGeometria)]
		public double B
		{
			get { return getVarD("B"); }
			set { setVarRange("B", value); }
		}

		/* ------------------------------------------------------------------------------------- */
		[SdMAttribute(uSdM.cm, uSdM.inch)]
		[DisplayName("Lunghezza")]
		[Description("Lunghezza fondazione")]
		[Category(catGeometria)]
		public double L
		{
			get { return getVarD("L"); }
			set { setVar("L", value); }
		}

		/* ------------------------------------------------------------------------------------- */
		[SdMAttribute(uSdM.cm, uSdM.inch)]
		[DisplayName("Spessore")]
		[Description("Spessore fondazione")]
		[Category(catGeometria)]
		public double H
		{
			get { return getVarD("H"); }
			set { setVar("H", value); }
		}

		/* ------------------------------------------------------------------------------------- */
		[SdMAttribute(uSdM.cm, uSdM.inch)]
		[DisplayName("Profondità")]
		[Description("Profondità di posa")]
		[Category(catGeometria)]
		public double D
		{
			get { return getVarD("D"); }
			set { setVar("D", value); }
		}

		/* ------------------------------------------------------------------------------------- */
		[SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
		[Range("[0;45]")]
		[DisplayName("Inclinazione")]
		[Description("Inclinazione della fondazione")]
		[Category(catGeometria)]
		public double beta1
		{
			get { return getVarD("beta1"); }
			set { setVarRange("beta1", value); }
		}

		/* ------------------------------------------------------------------------------------- */
		[SdMAttribute(uSdM.kN, uSdM.kN)]
		[DisplayName("Forza assiale")]
		[Description("Forza assiale permanente")]
		[Category(catAzioniG)]
		public double Ng
		{
			get { return getVarD("Ng"); }
			set { setVar("Ng", value); }
		}

		/* ------------------------------------------------------------------------------------- */
		[SdMAttribute(uSdM.kN, uSdM.kN)]
		[DisplayName("Taglio lungo B")]
		[Description("Taglio lungo B permanente")]
		[Category(catAzioniG)]
		public double Tbg
		{
			get { return getVarD("Tbg"); }
			set { setVar("Tbg", value); }
		}

		/* ------------------------------------------------------------------------------------- */
		[SdMAttribute(uSdM.kN, uSdM.kN)]
		[DisplayName("Taglio lungo L")]
		[Description("Taglio lungo L permanente")]
		[Category(catAzioniG)]
		public double Tlg
		{
			get { return getVarD("Tlg"); }
			set { setVar("Tlg", value); }
		}

		/* ------------------------------------------------------------------------------------- */
		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[DisplayName("Momento lungo B")]
		[Description("Momento lungo B permanente")]
		[Category(catAzioniG)]
		public double Mbg
		{
			get { return getVarD("Mbg"); }
			set { setVar("Mbg", value); }
		}

		/* ------------------------------------------------------------------------------------- */
		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[DisplayName("Momento lungo L")]
		[Description("Momento lungo L permanente")]
		[Category(catAzioniG)]
		public double Mlg
		{
			get { return getVarD("Mlg"); }
			set { setVar("Mlg", value); }
		}

		/* ------------------------------------------------------------------------------------- */
		[SdMAttribute(uSdM.kN, uSdM.kN)]
		[DisplayName("Forzia assiale")]
		[Description("Forza assiale accidentale")]
		[Category(catAzioniQ)]
		public double Nq
		{
			get { return getVarD("Nq"); }
			set { setVar("Nq", value); }
		}

		/* ------------------------------------------------------------------------------------- */
		[SdMAttribute(uSdM.kN, uSdM.kN)]
		[DisplayName("Taglio lungo B")]
		[Description("Taglio lungo B accidentale")]
		[Category(catAzioniQ)]
		public double Tbq
		{
			get { return getVarD("Tbq"); }
			set { setVar("Tbq", value); }
		}

		/* ------------------------------------------------------------------------------------- */
		[SdMAttribute(uSdM.kN, uSdM.kN)]
		[DisplayName("Taglio lungo L")]
		[Description("Taglio lungo L accidentale")]
		[Category(catAzioniQ)]
		public double Tlq
		{
			get { return getVarD("Tlq"); }
			set { setVar("Tlq", value); }
		}

		/* ------------------------------------------------------------------------------------- */
		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[DisplayName("Momento lungo B")]
		[Description("Momento lungo B accidentale")]
		[Category(catAzioniQ)]
		public double Mbq
		{
			get { return getVarD("Mbq"); }
			set { setVar("Mbq", value); }
		}

		/* ------------------------------------------------------------------------------------- */
		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[DisplayName("Momento lungo L")]
		[Description("Momento lungo L accidentale")]
		[Category(catAzioniQ)]
		public double Mlq
		{
			get { return getVarD("Mlq"); }
			set { setVar("Mlq", value); }
		}

		/* ------------------------------------------------------------------------------------- */
		[DisplayName("Fattore Ng")]
		[Description("Fattore Ng")]
		[Category(catFattori)]
		public double Fatt_Ng
		{
			// This and the following outputs are read-only and change only when recalc writes them
			// with setVar.
			get { return getVarD("Fatt_Ng"); }
		}

		/* ------------------------------------------------------------------------------------- */
		[DisplayName("Fattore Nc")]
		[Description("Fattore Nc")]
		[Category(catFattori)]
		public double Fatt_Nc
		{
			get { return getVarD("Fatt_Nc"); }
		}

		/* ------------------------------------------------------------------------------------- */
		[DisplayName("Fattore Nq")]
		[Description("Fattore Nq")]
		[Category(catFattori)]
		public double Fatt_Nq
		{
			get { return getVarD("Fatt_Nq"); }
		}

		/* ------------------------------------------------------------------------------------- */
		[SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
		[Description("Carico limite a mq")]
		[Category(catRisultati)]
		public double qlim
		{
			get { return getVarD("qlim"); }
		}

		/* ------------------------------------------------------------------------------------- */
		[SdMAttribute(uSdM.kN, uSdM.kN)]
		[DisplayName("Carico limite")]
		[Description("Carico limite")]
		[Category(catRisultati)]
		public double Carlim
		{
			get { return getVarD("Carlim"); }
		}

		/* ------------------------------------------------------------------------------------- */
		[SdMAttribute(uSdM.kN, uSdM.kN)]
		[DisplayName("Azione di calcolo")]
		[Description("Azione di calcolo")]
		[Category(catRisultati)]
		public double Ed
		{
			get { return getVarD("Ed"); }
		}

		/* ------------------------------------------------------------------------------------- */
		[SdMAttribute(uSdM.kN, uSdM.kN)]
		[DisplayName("Resistenza di progetto")]
		[Description("Resistenza di progetto")]
		[Category(catRisultati)]
		public double Rd_fond
		{
			get { return getVarD("Rd_fond"); }
		}

		/* ------------------------------------------------------------------------------------- */
		[DisplayName("Stato della verifica")]
		[Description("Stato della verifica")]
		[Category(catRisultati)]
		public string Verifica
		{
			get 
			{
				// Computed on every read from the stored Ed and Rd_fond, with equality counting as
				// satisfied. For example, Ed 302.5 against Rd_fond 1043.48 gives "soddisfatta".
				if(Ed <= Rd_fond) return "soddisfatta";
				return "non soddisfatta";
			}
		}

		#endregion

		///////////////////////////////
		// Implementazione methodi aggiunti o sovrascritti
		// costruzione del tipo di dato
		private class objStringConverter: StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}

			/// <summary>
			/// Exclusive standard values make the grid offer a fixed drop-down instead of free
			/// text.
			/// </summary>
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}

			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// The list is chosen by the property's name: Formula gets Qlim._ListFormule, while
				// Terreno and Combinazione get the static lists init fills. Any other property
				// gets null.
				if(context.PropertyDescriptor.Name.Equals("Formula"))
				{
					return new StandardValuesCollection(Qlim._ListFormule);
				}

            if(context.PropertyDescriptor.Name.Equals("Terreno"))
            {
               return new StandardValuesCollection(_ListofSondaggi);
            }

            if(context.PropertyDescriptor.Name.Equals("Combinazione"))
            {
               return new StandardValuesCollection(_ListofCombinazioni);
            }

            return null;
			}
		}
	}
}
