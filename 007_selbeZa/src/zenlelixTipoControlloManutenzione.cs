/*
 * Defines a kind of maintenance check, type 487, placed under parent type 473 and linked through
 * ElementoTecnico and Titolo, with a requirement category (Tipologia) and a free-text description.
 * All values live in the data row through setVar and getVarS. Checks always pass, and the static
 * add method builds, fills and registers an instance in one call. add does not set Tipologia, so
 * it keeps whatever setDefault gives it.
 */
using System.ComponentModel;
using System.Drawing.Design;
using Microsoft.Win32;
using selbeZa;
using zenlelixIFC;

namespace selbeZa
{
    public class zenlelixTipoControlloManutenzione : zenlelixObject
        {
            public zenlelixTipoControlloManutenzione(zenlelixComponent component) : base(component, 0) { }
            public zenlelixTipoControlloManutenzione(zenlelixComponent component, int index) : base(component, index) {  }
            /// <summary>
            /// No constructor runs init, and bInit has no effect.
            /// </summary>
            public zenlelixTipoControlloManutenzione(zenlelixComponent component, int index, bool bInit) : base(component, index) {  }

            public override string objectName() 
            { 
                return "TipoControlloManutenzione"; 
            }

            public override string objectListName() 
                { 
                return "TipoControlli"; 
                }
			
            public override int zenlelixType()
            {
                return 487;
            }

            public override int zenlelixParent()
            {
                return 473;
            }
	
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
		/// Row creation and setDefault both come before the caller's title and description are
		/// written, so the defaults cannot overwrite them. The instance is registered with
		/// addNewObject only after it is filled.
		/// </summary>
		public static zenlelixTipoControlloManutenzione add(zenlelixComponent component, string titolo, string descrizione)
			{
			zenlelixTipoControlloManutenzione A = new zenlelixTipoControlloManutenzione(component);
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

			[Description("Tipologia del requisito")]
				[Category("A) Generale")]
			public string Tipologia 
				{
					set{ setVar("Tipologia",value); }
					get{ return getVarS("Tipologia"); }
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
