/*
 * Defines a type of technical intervention, type 477, under parent type 473 with ElementoTecnico
 * and Titolo as its link fields, plus a free-text description. The object list is named
 * TipoIntervento, and its icon 1190 and always-passing check match the other two records under
 * that parent. Values are stored in the data row through setVar and read with getVarS, and add
 * builds, fills and registers an instance.
 */
using System.ComponentModel;
using System.Drawing.Design;
using Microsoft.Win32;
using selbeZa;
using zenlelixIFC;

namespace selbeZa
{
    public class zenlelixTipoInterventoTecnico : zenlelixObject
        {
            public zenlelixTipoInterventoTecnico(zenlelixComponent component) : base(component, 0) { }
            public zenlelixTipoInterventoTecnico(zenlelixComponent component, int index) : base(component, index) {  }
            /// <summary>
            /// All three constructors only forward to the base, and bInit has no effect.
            /// </summary>
            public zenlelixTipoInterventoTecnico(zenlelixComponent component, int index, bool bInit) : base(component, index) {  }

            public override string objectName() 
            { 
                return "TipoInterventoTecnico"; 
            }

            public override string objectListName() 
                { 
                return "TipoIntervento"; 
                }
			
            public override int zenlelixType()
            {
                return 477;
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
        /// Creates the row, applies the defaults, then writes the title and description before
        /// addNewObject, so the caller receives an object that is already registered. The index is
        /// 0 because add uses the one-argument constructor.
        /// </summary>
        public static zenlelixTipoInterventoTecnico add(zenlelixComponent component, string titolo, string descrizione)
            {
            zenlelixTipoInterventoTecnico A = new zenlelixTipoInterventoTecnico(component);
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
