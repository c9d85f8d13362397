/*
 * Defines the shared base for steady open-channel (free-surface) hydraulic checks. It stores the
 * inputs (name, formula, slope in percent, flow, initial depth and length) in the object's
 * variable store, and leaves the cross-section to subclasses through getSez. Maximum flow,
 * uniform-flow depth, critical depth and channel type are recomputed on each read from the section
 * that getSez returns. The "Risultati" command runs recalc("@profilo"), which feeds the same
 * inputs into PrfCor, replaces the stored profile rows of type 3167 and then opens them in a list
 * editor. Slopes are converted from percent to a fraction before they reach the section or PrfCor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
	public class csiVerIdrPermanentePeloLibero : csiObject
	{
		public const string catGenerale = "A) Generale";
		public const string catSezione = "B) Sezione";
		public const string catTratto = "C) Tratto";
		public const string catCondotta = "C) Condotta";
		public const string catCanale = "C) Canale";
		public const string catVerifica = "D) Verifica";
		public const string catProfilo = "E) Profilo";
		/// <summary>
		/// Holds the last section built; subclass getSez overrides overwrite it on each call, and
		/// the non-profile branch of recalc refreshes it too.
		/// </summary>
		public sezIdr sez;

		public csiVerIdrPermanentePeloLibero(csiComponent component)
			: base(component, 0)
		{
		}

		public csiVerIdrPermanentePeloLibero(csiComponent component, int index)
			: base(component, index)
		{
			init();
		}

		public override void setDefault()
		{
			base.setDefault();
		}

		public override void init()
		{
			base.init();
		}

		public override bool isSingle()
		{
			// Returns true only when the component's model extension contains either of the two
			// marker strings.
			if (component.getModelExt().Contains("hydrocalc") || component.getModelExt().Contains("mapps"))
			{
				return true;
			}
			return false;
		}

		public override csiCheck getCheck(checkMode mode)
		{
			if (mode == checkMode.insert)
			{
				// On insert the name must be unused among objects of this type and must not be
				// empty. The duplicate check runs first, so an empty name that already exists
				// reports the duplicate message. Other modes pass.
				if (component.getDataCount(csiType(), "Nome", Nome) > 0)
				{
					return csiCheck.getFalse("Nome già utilizzato");
				}
				if (Nome.Equals(""))
				{
					return csiCheck.getFalse("Nome non assegnato");
				}
				csiCheck.getTrue();
			}
			return csiCheck.getTrue();
		}

		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> dictionary = new Dictionary<string, csiActionCommand>();
			csiActionCommand csiActionCommand2 = new csiActionCommand(component, this);
			// The dictionary is empty at this point, so this single command always gets number 1.
			csiActionCommand2.cmd = dictionary.Count + 1;
			csiActionCommand2.bSend2obj = true;
			// This is the same type code that recalc clears and ShowListEditor opens, so the
			// command targets the profile rows.
			csiActionCommand2.ot_type = 3167;
			csiActionCommand2.icon = 248;
			csiActionCommand2.title = "Risultati";
			csiActionCommand2.bDataEditView = true;
			dictionary.Add(csiActionCommand2.title, csiActionCommand2);
			return dictionary;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string commandKey = component.getCommandKey(getCommands(), action);
			// Action 99 is a direct recalculation request whose target name arrives in param3, for
			// example "@profilo" for the profile.
			if (action == 99)
			{
				return recalc(param3);
			}
			if (commandKey.Equals("Risultati"))
			{
				// The editor opens only when the profile recalculation succeeds, which needs a
				// non-zero ho; the action reports itself handled either way.
				if (recalc("@profilo"))
				{
					csiActionCommand.ShowListEditor(component, this, 3167, commandKey, true);
				}
				return true;
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		public virtual sezIdr getSez()
		{
			return null;
		}

		public override bool recalc(string name)
		{
			if (name.Equals("@profilo"))
			{
				// A zero initial depth gives the profile no starting point, so nothing is computed
				// and the old rows are kept.
				if (ho == 0.0)
				{
					return false;
				}
				PrfCor prfCor = new PrfCor();
				prfCor.tipocalcolo = 0;
				prfCor.ho = ho;
				// Slope is stored in percent, so 0.5 becomes 0.005 here.
				prfCor.pend = Pendenza / 100.0;
				prfCor.Q = Q;
				prfCor.sez = getSez();
				prfCor.L = L;
				prfCor.Calculate();
				// Old rows are replaced only when PrfCor produced results; an empty run leaves the
				// previous profile in place and still returns true.
				if (prfCor.results.Count > 0)
				{
					component.clearData(3167);
					foreach (PrfCor.DatiProfilo result in prfCor.results)
					{
						csiPrfCorData.add(component, result.h, result.E, result.DE, result.J, result.Jm, result.DS, result.S, result.Spinta);
					}
				}
				return true;
			}
			// Any other name recomputes and stores only the maximum flow for the current section
			// and slope.
			sez = getSez();
			setVar("Qmax", sez.getQuMax(Pendenza / 100.0));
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

		[Description("Formula di calcolo")]
		[Category("C) Tratto")]
		[TypeConverter(typeof(objStringConverter))]
		[RefKey(1, "Gauckler-Strickler;Manning-Strickler;Chezy-Bazin;Chezy-Kutter")]
		public string Formula
		{
			get
			{
				// Falls back to the first entry of DefNet._ListofFormula when no valid formula is
				// stored.
				return getCheckString("Formula", DefNet._ListofFormula[0]);
			}
			set
			{
				setVar("Formula", value);
			}
		}

		[Range("[0.01;100]")]
		[Position(-1, 1)]
		[Description("Pendenza [%]")]
		[Category("C) Tratto")]
		public double Pendenza
		{
			get
			{
				return getVarD("Pendenza");
			}
			set
			{
				// Values outside [0.01;100] percent are not stored; the user is shown the allowed
				// range instead.
				if (checkRange("Pendenza", value))
				{
					setVar("Pendenza", value);
				}
				else
				{
					showRange("Pendenza");
				}
			}
		}

		[SdM(uSdM.mc_sec, uSdM.mc_sec)]
		[Decimal(2)]
		[DisplayName("Portata")]
		[Description("Portata")]
		[Category("D) Verifica")]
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

		[SdM(uSdM.mc_sec, uSdM.mc_sec)]
		[DisplayName("Portata massima")]
		[Description("Portata massima")]
		[Category("D) Verifica")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qmax => setVarD("Qmax", getSez().getQuMax(Pendenza / 100.0));

		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Altezza di moto uniforme")]
		[Description("Altezza di moto uniforme")]
		[Category("D) Verifica")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double hu => setVarD("hu", getSez().gethu(Q, Pendenza / 100.0));

		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Altezza di stato critico")]
		[Description("Altezza di stato critico")]
		[Category("D) Verifica")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double hc => setVarD("hc", getSez().gethc(Q));

		[DisplayName("Tipo di alveo")]
		[Description("Tipo di alveo")]
		[Category("D) Verifica")]
		public string Alveo => setVarS("Alveo", getSez().getTipoAlveo(Q, Pendenza / 100.0));

		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Tirante idrico iniziale")]
		[Description("Tirante idrico iniziale")]
		[Category("E) Profilo")]
		public double ho
		{
			get
			{
				return getVarD("ho");
			}
			set
			{
				setVar("ho", value);
			}
		}

		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Lunghezza")]
		[Description("Lunghezza")]
		[Category("E) Profilo")]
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

		/// <summary>
		/// Restricts Formula in property editors to the DefNet._ListofFormula entries as an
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
					return new StandardValuesCollection((ICollection)DefNet._ListofFormula);
				}
				return null;
			}
		}

	}

}
