/*
 * Stores the score one bidder obtained on one technical offer element, type 379, as an element
 * name, a bidder name and a numeric score. It has no commands and no import or export. setDefault
 * applies the base defaults and then copies from the object the component returns for type 379,
 * and checks always pass.
 */
using System.ComponentModel;
using System.Drawing.Design;
using Microsoft.Win32;
using selbeZa;
using csiIFC;

namespace selbeZa
	{
	public class csiPunteggioElementoOffertaTecnica : csiObject
		{
			public csiPunteggioElementoOffertaTecnica (csiComponent component) : base (component, 0) { }
			/// <summary>
			/// Only the index constructors call init, and init is empty here.
			/// </summary>
			public csiPunteggioElementoOffertaTecnica (csiComponent component, int index) : base (component, index) { init(); }
			public csiPunteggioElementoOffertaTecnica (csiComponent component, int index, bool bInit) : base (component, index) { if(bInit) init(); }

			public override void setDefault()
			{
					base.setDefault();
					copyFrom(component.getObject(csiType()));
			}

			public override void init()
			{
			}

			public override string objectName() 
			{ 
					return "PunteggioElementoOffertaTecnica"; 
			}

			public override int csiType()
			{
					return 379;
			}

			public override int getIcon(int mode)
			{
					return 1117;
			}

			/// <summary>
			/// The cast needs an argument of this class or null. Any other object type throws
			/// InvalidCastException after the base copy has already run.
			/// </summary>
			public override void copyFrom(csiObject csiObj)
			{
					base.copyFrom(csiObj);
					csiPunteggioElementoOffertaTecnica csiO = (csiPunteggioElementoOffertaTecnica) csiObj;
			}

		public override csiCheck getCheck(checkMode mode)
			{
			return csiCheck.getTrue();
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


			[Description("Punteggio assegnato alla ditta")]
				[Category("A) Generale")]
			public double Punteggio 
				{
					set{ setVar("Punteggio",value); }
					get{ return getVarD("Punteggio"); }
				}


		}
	}
