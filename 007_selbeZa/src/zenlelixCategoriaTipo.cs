using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
	/// <summary>
	/// Categoria tipo.
	/// </summary>
	public class csiCategoriaTipo : csiObject
	{
		#region csiCategoriaTipo implementation

		#region csiCategoriaTipo constructors
		public csiCategoriaTipo(csiComponent component) : base(component, 0) {}

		public csiCategoriaTipo(csiComponent component, int index) : base(component, index) {} 
		#endregion

		#region csiCategoriaTipo properties (objectName,objectListName,csiType,getPropKeyName,getIcon,setDefaults)
		/// <summary>
		/// reinterpretazione del nome
		/// </summary>
		public override string objectName() { return "CategoriaTipo"; }

		/// <summary>
		/// reinterpretazione del nome delle istanze
		/// </summary>
		public override string objectListName() { return "Categorie Tipo"; }

		/// <summary>
		/// reinterpretazione del tipo
		/// </summary>
		public override int csiType() { return (int)csiObjectTypes.csiCategoriaTipo; }

		/// <summary>
		/// reinterpretazione del valore per differenziare le istanze
		/// </summary>
		/// <returns></returns>
		public override string getPropKeyName() { return "Descrizione"; }
	
		/// <summary>
		/// reinterpretazione del valore per l'accesso all'icona
		/// </summary>
		public override int getIcon(int mode) { return 1037; }
		#endregion

		#region csiCategoriaTipo general methods (check,copyFrom,toString)	
		/// <summary>
		/// reinterpretazione del metodo per la copia degli oggetti
		/// </summary>
		/// <param name="csiObj"></param>
		public override void copyFrom(csiObject csiObj)
		{
            // Only Descrizione is copied; the cast fails if the source is not a
            // csiCategoriaTipo.
            csiCategoriaTipo tmp = (csiCategoriaTipo)csiObj;
            Descrizione = tmp.Descrizione;
		}

        /// <summary>
        /// reinterpretazione del metodo per il controllo della validità dell'istanza
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // Duplicates are checked only when inserting; an update would otherwise match its own
            // row.
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Descrizione", Descrizione) > 0)
                return csiCheck.getFalse("Descrizione già esistente");
            else if (Descrizione.Equals(""))
                return csiCheck.getFalse("Descrizione non assegnata");
            else
                return csiCheck.getTrue();
        }

        /// <summary>
        /// reinterpretazione del metodo per la stringa informativa
        /// </summary>
        public override string ToString()
        {
            return Descrizione;
        }
		#endregion

		#region staic methods
		/// <summary>
		/// Unlike the price-list category, this always creates a new object without looking for an
		/// existing Descrizione, so calling it twice with the same text adds two categories.
		/// </summary>
		public static csiCategoriaTipo add(csiComponent component, string Descrizione)
        {
            csiCategoriaTipo el = new csiCategoriaTipo(component);
            // The row is created before setDefault so defaults and Descrizione have somewhere to
            // be stored.
            el.createDataRow();
            el.setDefault();
            el.Descrizione = Descrizione;
            component.addNewObject(el);
            return el;
        }
		#endregion
		
		#region csiCategoriaTipo specific properties
		/// <summary>
		/// Descrizione
		/// </summary>
		[Description("Descrizione")]
		public string Descrizione
		{
			get { return (string)getVarS("Descrizione"); }
			set 
			{
				setVar("Descrizione", value);
			}
		}
		#endregion

		#endregion
	}
}
