using System.ComponentModel;
using System.Drawing.Design;
using Microsoft.Win32;
using selbeZa;
using zenlelixIFC;

namespace selbeZa
	{
	/// <summary>
	/// One technical offer element of the tender, holding the points it can award and its maximum
	/// score.
	/// </summary>
	public class zenlelixElementoOffertaTecnica : zenlelixObject
		{
			public zenlelixElementoOffertaTecnica (zenlelixComponent component) : base (component, 0) { }
			/// <summary>
			/// Only this constructor and the one given bInit true run init; the component-only
			/// overload never does.
			/// </summary>
			public zenlelixElementoOffertaTecnica (zenlelixComponent component, int index) : base (component, index) { init(); }
			public zenlelixElementoOffertaTecnica (zenlelixComponent component, int index, bool bInit) : base (component, index) { if(bInit) init(); }

			public override void setDefault()
			{
					base.setDefault();
					// Loads the defaults from the component's stored object of this type, after
					// the base reset.
					copyFrom(component.getObject(zenlelixType()));
			}

			public override void init()
			{
			}

			public override string objectName() 
			{ 
					return "ElementoOffertaTecnica"; 
			}

			public override int zenlelixType()
			{
					return 334;
			}

			public override int getIcon(int mode)
			{
					return 114;
			}

			public override void copyFrom(zenlelixObject zenlelixObj)
			{
					base.copyFrom(zenlelixObj);
					zenlelixElementoOffertaTecnica zenlelixO = (zenlelixElementoOffertaTecnica) zenlelixObj;
			}

		public override zenlelixCheck getCheck(checkMode mode)
			{
			return zenlelixCheck.getTrue();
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


			/// <summary>
			/// Punti and PunteggioMax are stored separately, and nothing in this class keeps them
			/// consistent.
			/// </summary>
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
