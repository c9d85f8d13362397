/*
 * Describes one element of a technical offer, type 334, with a description, the points it can
 * award and its maximum score, all kept through setVar and getVarD/getVarS. setDefault seeds a new
 * instance by applying the base defaults and then copying from the object the component returns
 * for type 334. copyFrom adds nothing beyond the base copy, and checks always pass.
 */
using System.ComponentModel;
using System.Drawing.Design;
using Microsoft.Win32;
using selbeZa;
using csiIFC;

namespace selbeZa
	{
	public class csiElementoOffertaTecnica : csiObject
		{
			/// <summary>
			/// Only the constructors that take an index run init, and only the three-argument one
			/// lets the caller skip it. init is empty here, so the difference has no effect for
			/// this type.
			/// </summary>
			public csiElementoOffertaTecnica (csiComponent component) : base (component, 0) { }
			public csiElementoOffertaTecnica (csiComponent component, int index) : base (component, index) { init(); }
			public csiElementoOffertaTecnica (csiComponent component, int index, bool bInit) : base (component, index) { if(bInit) init(); }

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
					return "ElementoOffertaTecnica"; 
			}

			public override int csiType()
			{
					return 334;
			}

			public override int getIcon(int mode)
			{
					return 114;
			}

			/// <summary>
			/// The cast needs an argument of this class or null. Any other object type throws
			/// InvalidCastException after the base copy has already run.
			/// </summary>
			public override void copyFrom(csiObject csiObj)
			{
					base.copyFrom(csiObj);
					csiElementoOffertaTecnica csiO = (csiElementoOffertaTecnica) csiObj;
			}

		public override csiCheck getCheck(checkMode mode)
			{
			return csiCheck.getTrue();
			}

		// proprieta'


			[Editor(typeof(edsTextEditor),typeof(UITypeEditor))]
			[TypeConverter(typeof(edsMultilineStringConverter))]
			[Description("Descrizione")]
				[Category("A) Generale")]
			public string Descrizione 
				{
					set{ setVar("Descrizione",value); }
					get{ return getVarS("Descrizione"); }
				}


			[Description("Punti attribuibili all'elemento")]
				[Category("A) Generale")]
			public double Punti 
				{
					set{ setVar("Punti",value); }
					get{ return getVarD("Punti"); }
				}


			[Description("Punteggio max dell'elemento")]
				[Category("A) Generale")]
			public double PunteggioMax 
				{
					set{ setVar("PunteggioMax",value); }
					get{ return getVarD("PunteggioMax"); }
				}


		}
	}
