/*
 * Checks steady pressurised flow in a circular pipe. It holds diameter, formula, roughness, flow
 * in litres per second and length, and recalc turns them into unit head loss J, total loss DH and
 * mean velocity V. The "Aggiorna" command and action 99 both reach recalc, which builds a fresh
 * sezCirc each time and writes the three results into the variable store. J and DH only read that
 * store, so they keep old values until recalc runs. Choosing a formula resets K to that formula's
 * default, so K must be set after Formula.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
	public class csiVerIdrPermanentePressioneCirc : csiObject
	{
		public const string catGenerale = "A) Generale";
		public const string catSezione = "B) Sezione";
		public const string catCondotta = "C) Condotta";
		public const string catVerifica = "D) Verifica";
		/// <summary>
		/// Rebuilt on every recalc from Nome, D, Formula and K.
		/// </summary>
		private sezCirc sez;

		public csiVerIdrPermanentePressioneCirc(csiComponent component)
			: base(component, 0)
		{
		}

		public csiVerIdrPermanentePressioneCirc(csiComponent component, int index)
			: base(component, index)
		{
		}

		public csiVerIdrPermanentePressioneCirc(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
		}

		public override void setDefault()
		{
			base.setDefault();
			// Unlike the open-channel variants, D, L and Q are overwritten unconditionally after
			// the template is copied. Setting Formula also resets K to its default.
			copyFrom(component.getObject(csiType()));
			Nome = component.getNextName(csiType(), "");
			D = 0.3;
			Formula = AcqNet._ListofFormulaEx[0];
			L = 100.0;
			Q = 5.0;
		}

		public override string objectName()
		{
			return "VerIdrPermanentePressioneCirc";
		}

		public override int csiType()
		{
			return 3268;
		}

		public override bool isSingle()
		{
			// Returns true only when the model extension contains either marker string.
			if (component.getModelExt().Contains("hydrocalc") || component.getModelExt().Contains("mapps"))
			{
				return true;
			}
			return false;
		}

		public override int getIcon(int mode)
		{
			return 1330;
		}

		public override csiCheck getCheck(checkMode mode)
		{
			// Insert needs a non-zero diameter and verify needs a non-zero flow; every other case
			// passes.
			if (mode == checkMode.insert && D == 0.0)
			{
				return csiCheck.getFalse("Diametro nulla");
			}
			if (mode == checkMode.verify && Q == 0.0)
			{
				return csiCheck.getFalse("Portata nulla");
			}
			return csiCheck.getTrue();
		}

		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			// The argument must be of this type or the cast throws. K and L are not copied:
			// assigning Formula resets K to that formula's default, and L keeps its current value.
			csiVerIdrPermanentePressioneCirc csiVerIdrPermanentePressioneCirc2 = (csiVerIdrPermanentePressioneCirc)csiObj;
			Link = csiVerIdrPermanentePressioneCirc2.Link;
			Nome = csiVerIdrPermanentePressioneCirc2.Nome;
			Formula = csiVerIdrPermanentePressioneCirc2.Formula;
			D = csiVerIdrPermanentePressioneCirc2.D;
			Q = csiVerIdrPermanentePressioneCirc2.Q;
		}

		public override Dictionary<string, csiActionCommand> getCommands()
		{
			// Appends "Aggiorna" after any base commands, numbered count+1; with two base commands
			// it becomes command 3. A base entry already titled "Aggiorna" would make
			// Dictionary.Add throw.
			Dictionary<string, csiActionCommand> dictionary = base.getCommands();
			if (dictionary == null)
			{
				dictionary = new Dictionary<string, csiActionCommand>();
			}
			csiActionCommand csiActionCommand2 = new csiActionCommand(component, this);
			csiActionCommand2.cmd = dictionary.Count + 1;
			csiActionCommand2.bSend2obj = true;
			csiActionCommand2.ot_type = csiType();
			csiActionCommand2.objID = ID;
			csiActionCommand2.title = "Aggiorna";
			csiActionCommand2.icon = 1087;
			csiActionCommand2.bDataEditView = true;
			dictionary.Add(csiActionCommand2.title, csiActionCommand2);
			return dictionary;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string commandKey = component.getCommandKey(getCommands(), action);
			// Action 99 recalculates using the name in param3; recalc ignores the name, so any
			// value works.
			if (action == 99)
			{
				return recalc(param3);
			}
			if (commandKey == "Aggiorna")
			{
				return recalc("@calc");
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			if (ac.cmd == 1 && ac.mode == 0)
			{
				ac.columns = "Nome;Diametro;L;Q;DH";
			}
			return ac;
		}

		public override bool recalc(string name)
		{
			// Q is in litres per second and is converted to cubic metres per second before use.
			sez = new sezCirc(Nome, D, AcqNet.getTipoFormula(Formula), K);
			double val = sez.getJ(Q / 1000.0);
			// Mean velocity is flow over the full pipe area πD²/4. For Q = 5 l/s and D = 0.3 m,
			// 0.005 / 0.0707 ≈ 0.071 m/s.
			double val2 = Q / 1000.0 / (Math.PI * sez.D * sez.D / 4.0);
			setVar("J", val);
			// Total loss is unit loss times length; J = 0.002 m/m over L = 100 m gives DH = 0.2 m.
			setVar("DH", val * L);
			setVar("V", val2);
			return true;
		}

		[Description("Nome della verifica")]
		[Category("A) Generale")]
		[Position(1, 1)]
		public string Nome
		{
			get
			{
				return getVarS("Nome");
			}
			set
			{
				setVar("Nome", value);
			}
		}

		[SdM(uSdM.m, uSdM.ft)]
		[Range("[0.01;3]")]
		[DisplayName("Diametro")]
		[Description("Diametro")]
		[Category("B) Sezione")]
		public double D
		{
			get
			{
				return getVarD("D");
			}
			set
			{
				// Diameters outside [0.01;3] m are rejected with a range message and not stored.
				if (checkRange("D", value))
				{
					setVar("D", value);
				}
				else
				{
					showRange("D");
				}
			}
		}

		[Description("Formula di calcolo")]
		[Category("C) Condotta")]
		[TypeConverter(typeof(objStringConverter))]
		[RefKey(1, "Darcy-Weisbach-Colebrook;Gauckler-Strickler;Hazen-Williams")]
		public string Formula
		{
			get
			{
				return getCheckString("Formula", AcqNet._ListofFormulaEx[0]);
			}
			set
			{
				setVar("Formula", value);
				// Every formula change replaces K with AcqNet's default for that formula,
				// discarding any value the user entered.
				K = AcqNet.getDefaultScabrezza(Formula);
			}
		}

		[DisplayName("Coeff.Scabrezza")]
		[Description("Coefficiente di scabrezza")]
		[Category("C) Condotta")]
		public double K
		{
			get
			{
				return getVarD("K");
			}
			set
			{
				// An empty string from AcqNet.checkScabrezza means the value is accepted;
				// otherwise the message is shown and K keeps its previous value.
				string text = AcqNet.checkScabrezza(Formula, value);
				if (!text.Equals(""))
				{
					csiActionCommand.ShowMessage(component, this, text);
				}
				else
				{
					setVar("K", value);
				}
			}
		}

		[SdM(uSdM.litri_sec, uSdM.litri_sec)]
		[Decimal(2)]
		[DisplayName("Portata")]
		[Description("Portata")]
		[Category("C) Condotta")]
		public double Q
		{
			get
			{
				return getVarD("Q");
			}
			set
			{
				setVar("Q", value);
			}
		}

		[SdM(uSdM.m_sec, uSdM.m_sec)]
		[Decimal(2)]
		[DisplayName("Velocità")]
		[Description("Velocità")]
		[Category("C) Condotta")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double V
		{
			get
			{
				return getVarD("V");
			}
			set
			{
				setVar("V", value);
			}
		}

		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Lunghezza")]
		[Description("Lunghezza della condotta")]
		[Category("C) Condotta")]
		public double L
		{
			get
			{
				return getVarD("L");
			}
			set
			{
				setVar("L", value);
			}
		}

		[Decimal(6)]
		[DisplayName("Perdita specifica")]
		[Description("Perdita di carico unitaria [m/m]")]
		[Category("D) Verifica")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double J => getVarD("J");

		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Perdita complessiva")]
		[Description("Perdita di carico totale")]
		[Category("D) Verifica")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double DH => getVarD("DH");

		/// <summary>
		/// Limits Formula in property editors to the AcqNet._ListofFormulaEx entries as an
		/// exclusive list. Other properties get no standard values.
		/// </summary>
		private class objStringConverter : StringConverter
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
				if (context.PropertyDescriptor.Name.Equals("Formula"))
				{
					return new StandardValuesCollection((ICollection)AcqNet._ListofFormulaEx);
				}
				return null;
			}
		}
	}
}
