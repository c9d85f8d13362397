/*
 * Defines a record type under parent type 473, holding an element reference, a title and a
 * free-text description, all stored through setVar and read back through getVarS. The type number
 * 476, the list name and the icon identify it to the component, the check always passes, and the
 * static add method builds and registers a filled instance in one call.
 */
using System.ComponentModel;
using System.Drawing.Design;
using Microsoft.Win32;
using selbeZa;
using zenlelixIFC;

namespace selbeZa
{
    public class zenlelixAnomaliaTecnica : zenlelixObject
        {
            public zenlelixAnomaliaTecnica(zenlelixComponent component) : base(component, 0) { }
            public zenlelixAnomaliaTecnica(zenlelixComponent component, int index) : base(component, index) {  }
            /// <summary>
            /// None of the constructors runs any initialisation, and the bInit flag has no effect.
            /// </summary>
            public zenlelixAnomaliaTecnica(zenlelixComponent component, int index, bool bInit) : base(component, index) {  }

            public override string objectName() 
            { 
                return "AnomaliaTecnica"; 
            }

            public override string objectListName() 
                { 
                return "Anomalie"; 
                }
			
            public override int zenlelixType()
            {
                return 476;
            }

            public override int zenlelixParent()
            {
                return 473;
            }
	
			/// <summary>
			/// Names the two properties, ElementoTecnico and Titolo, that are reported for the
			/// relation to parent type 473.
			/// </summary>
			public override string[] zenlelixParentRelation()
			{
				return new string[]{"ElementoTecnico","Titolo"};
			}
			
            public override int getIcon(int mode)
            {
                return 1190;
            }

		public override zenlelixCheck getCheck(checkMode mode)
			{
			return zenlelixCheck.getTrue();
			}

		/// <summary>
		/// The row is created and the defaults are applied before the title and description are
		/// written, so the object holds the caller's two values when addNewObject registers it. It
		/// uses the one-argument constructor, so the index is 0.
		/// </summary>
		public static zenlelixAnomaliaTecnica add(zenlelixComponent component, string titolo, string descrizione)
			{
			zenlelixAnomaliaTecnica A = new zenlelixAnomaliaTecnica(component);
			A.createDataRow();
			A.setDefault();
			A.Titolo = titolo;
			A.Descrizione = descrizione;
			component.addNewObject(A);
			return A;
			}
			
		// proprieta'

			[DisplayName("Elemento tecnico")]
			[Description("ElementoTecnico")]
				[Category("A) Generale")]
			public string ElementoTecnico 
				{
					set{ setVar("ElementoTecnico",value); }
					get{ return getVarS("ElementoTecnico"); }
				}


			[Description("Titolo")]
				[Category("A) Generale")]
			public string Titolo 
				{
					set{ setVar("Titolo",value); }
					get{ return getVarS("Titolo"); }
				}


			[Editor(typeof(edsTextEditor),typeof(UITypeEditor))]
			[TypeConverter(typeof(edsMultilineStringConverter))]
			[Description("Descrizione")]
				[Category("A) Generale")]
			public string Descrizione 
				{
					set{ setVar("Descrizione",value); }
					get{ return getVarS("Descrizione"); }
				}


        }
	}
