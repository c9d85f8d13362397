/*
 * Defines a tipologie group with type code 925 and its own object names, keeping the filter of its
 * base. The static add builds a new instance, gives it a data row and defaults, names it, and
 * registers it with the component.
 */
using System;

namespace selbeZa
{
    public class zenlelixGerarchiaTubazioni : zenlelixTipologieGroup
    {
        //***Costruttori
        public zenlelixGerarchiaTubazioni( zenlelixComponent component ) : base (component, 0)
        {
        }
        public zenlelixGerarchiaTubazioni(zenlelixComponent component, int index)
            : base(component, index)
        {
        }
        public zenlelixGerarchiaTubazioni(zenlelixComponent component, int index, bool bInit)
            : base(component, index, bInit)
        {
            // With bInit true, the zenlelixGroup and zenlelixTipologieGroup constructors already
            // call init, so this call runs the override one more time.
            if (bInit) init();
        }
        public override void init()
        {
            base.init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }


		//***Metododi generici
        public override string objectName()
        {
            return "GerarchiaTubazioni";
        }
        public override string objectListName()
        {
            return "GerarchieTubazioni";
        }
        public override int zenlelixType()
        {
            return 925;
        }




		//***Metodi personalizzati
		public static zenlelixGerarchiaTubazioni add( zenlelixComponent component, String Nome )
		{
			//Aggiunge una nuova gerarchia
			zenlelixGerarchiaTubazioni gerarchia = new zenlelixGerarchiaTubazioni(component);
			
			//Inizializzazione
			gerarchia.createDataRow();
			gerarchia.setDefault();
			// Assigned after setDefault, so the caller's name is the one kept; registration with
			// the component comes last.
			gerarchia.Nome = Nome;

			//Aggiunta nella lista
			component.addNewObject(gerarchia);

			//Restituisce la gerarchia creata
			return gerarchia;
		}
    }
}
