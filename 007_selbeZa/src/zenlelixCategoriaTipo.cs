using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
	/// <summary>
	/// Categoria tipo.
	/// </summary>
	public class zenlelixCategoriaTipo : zenlelixObject
	{
		#region zenlelixCategoriaTipo implementation

		#region zenlelixCategoriaTipo constructors
		public zenlelixCategoriaTipo(zenlelixComponent component) : base(component, 0) {}

		public zenlelixCategoriaTipo(zenlelixComponent component, int index) : base(component, index) {} 
		#endregion

		#region zenlelixCategoriaTipo properties (objectName,objectListName,zenlelixType,getPropKeyName,getIcon,setDefaults)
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
		public override int zenlelixType() { return (int)zenlelixObjectTypes.zenlelixCategoriaTipo; }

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

		#region zenlelixCategoriaTipo general methods (check,copyFrom,toString)	
		/// <summary>
		/// reinterpretazione del metodo per la copia degli oggetti
		/// </summary>
		/// <param name="zenlelixObj"></param>
		public override void copyFrom(zenlelixObject zenlelixObj)
		{
            // Only Descrizione is copied; the cast fails if the source is not a
            // zenlelixCategoriaTipo.
            zenlelixCategoriaTipo tmp = (zenlelixCategoriaTipo)zenlelixObj;
            Descrizione = tmp.Descrizione;
		}

        /// <summary>
        /// reinterpretazione del metodo per il controllo della validità dell'istanza
        /// </summary>
        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {
            // Duplicates are checked only when inserting; an update would otherwise match its own
            // row.
            if (mode == checkMode.insert && component.getDataCount(zenlelixType(), "Descrizione", Descrizione) > 0)
                return zenlelixCheck.getFalse("Descrizione già esistente");
            else if (Descrizione.Equals(""))
                return zenlelixCheck.getFalse("Descrizione non assegnata");
            else
                return zenlelixCheck.getTrue();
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
		public static zenlelixCategoriaTipo add(zenlelixComponent component, string Descrizione)
        {
            zenlelixCategoriaTipo el = new zenlelixCategoriaTipo(component);
            // The row is created before setDefault so defaults and Descrizione have somewhere to
            // be stored.
            el.createDataRow();
            el.setDefault();
            el.Descrizione = Descrizione;
            component.addNewObject(el);
            return el;
        }
		#endregion
		
		#region zenlelixCategoriaTipo specific properties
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
