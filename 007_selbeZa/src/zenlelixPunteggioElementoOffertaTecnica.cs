using System.ComponentModel;
using System.Drawing.Design;
using Microsoft.Win32;
using selbeZa;
using zenlelixIFC;

namespace selbeZa
	{
	/// <summary>
	/// The score one bidder received on one technical element.
	/// </summary>
	public class zenlelixPunteggioElementoOffertaTecnica : zenlelixObject
		{
			public zenlelixPunteggioElementoOffertaTecnica (zenlelixComponent component) : base (component, 0) { }
			public zenlelixPunteggioElementoOffertaTecnica (zenlelixComponent component, int index) : base (component, index) { init(); }
			public zenlelixPunteggioElementoOffertaTecnica (zenlelixComponent component, int index, bool bInit) : base (component, index) { if(bInit) init(); }

			public override void setDefault()
			{
					base.setDefault();
					copyFrom(component.getObject(zenlelixType()));
			}

			public override void init()
			{
			}

			public override string objectName() 
			{ 
					return "PunteggioElementoOffertaTecnica"; 
			}

			public override int zenlelixType()
			{
					// This type number is distinct from 335, although both classes share icon
					// 1117.
					return 379;
			}

			public override int getIcon(int mode)
			{
					return 1117;
			}

			public override void copyFrom(zenlelixObject zenlelixObj)
			{
					base.copyFrom(zenlelixObj);
					zenlelixPunteggioElementoOffertaTecnica zenlelixO = (zenlelixPunteggioElementoOffertaTecnica) zenlelixObj;
			}

		public override zenlelixCheck getCheck(checkMode mode)
			{
			return zenlelixCheck.getTrue();
			}

		// proprieta'

			[Description("Elemento Tecnico")]
				[Category("A) Generale")]
			public string ElementoTecnico 
				{
					set{ setVar("ElementoTecnico",value); }
					get{ return getVarS("ElementoTecnico"); }
				}


			[Description("Partecipante")]
				[Category("A) Generale")]
			public string Partecipante 
				{
					set{ setVar("Partecipante",value); }
					get{ return getVarS("Partecipante"); }
				}


			/// <summary>
			/// Unlike the other score fields, no range is declared here, so any value is stored as
			/// entered.
			/// </summary>
			[Description("Punteggio assegnato alla ditta")]
				[Category("A) Generale")]
			public double Punteggio 
				{
					set{ setVar("Punteggio",value); }
					get{ return getVarD("Punteggio"); }
				}


		}
	}
