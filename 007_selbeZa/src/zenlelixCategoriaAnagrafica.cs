/*
 * Defines the category objects, type code 120, that group zenlelixAnagrafica records by their
 * Descrizione. Descrizione is the key: getCheck rejects an empty one and, on insert, a duplicate.
 * check creates a category on demand when no row with that Descrizione exists, and
 * zenlelixAnagrafica.add and createAnagrafica call it before they create records. Anagrafiche
 * counts the type 100 records whose Categoria equals this Descrizione.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace selbeZa
{
    public class zenlelixCategoriaAnagrafica : zenlelixObject
    {
        public zenlelixCategoriaAnagrafica(zenlelixComponent component) : base(component, 0) { }

        public zenlelixCategoriaAnagrafica(zenlelixComponent component, int index) : base(component, index) {}

        /*
            ** Metodi overriding zenlelixObject
        */
        public override string objectName()
        {
            return "CategoriaAnagrafica";
        }

        public override string objectListName()
        {
            return "Categorie Anagrafica";
        }

        public override int zenlelixType()
        {
            return 120;
        }

        /// <summary>
        /// Names Descrizione as the key property, the field that zenlelixAnagrafica.Categoria
        /// refers to.
        /// </summary>
        public override string getPropKeyName()
        {
            return "Descrizione";
        }

        public override int getIcon(int mode)
        {
            return 1037;
        }

        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            zenlelixCategoriaAnagrafica primarydata = (zenlelixCategoriaAnagrafica)zenlelixObj;
            this.Descrizione = primarydata.Descrizione;
        }

        // metodo richiamato prima di salvare un oggetto per verificare se ci sono modifiche da fare
        // se il check non è valido non salva
        public override zenlelixCheck getCheck(checkMode mode)
        {
            // Same order as zenlelixAnagrafica.getCheck: a duplicate on insert is tested first,
            // then an empty value.
            if (mode == checkMode.insert && component.getDataCount(zenlelixType(), "Descrizione", Descrizione) > 0)
                return zenlelixCheck.getFalse("Descrizione già esistente");
            else if (Descrizione.Equals(""))
                return zenlelixCheck.getFalse("Descrizione non assegnata");
            else
                return zenlelixCheck.getTrue();
        }
        /*
            ** Metodi riferiti alla classe
        */
        public override string ToString()
        {
            return Descrizione;
        }

        // 1) metodi statici
        public static zenlelixCategoriaAnagrafica add(zenlelixComponent component, string Descrizione)
        {
            // Always creates a new row without looking for an existing Descrizione; check is the
            // variant that looks first.
            zenlelixCategoriaAnagrafica zenlelixObj = new zenlelixCategoriaAnagrafica(component);
            zenlelixObj.createDataRow();
            zenlelixObj.setDefault();
            zenlelixObj.Descrizione = Descrizione;
            component.addNewObject(zenlelixObj);
            return zenlelixObj;
        }

        public static void check(zenlelixComponent component, string Descrizione)
        {
            // Does nothing when a category with this Descrizione exists, so callers can call it
            // before every record creation.
            zenlelixCategoriaAnagrafica zenlelixObj = (zenlelixCategoriaAnagrafica)component.getObject(120, "Descrizione", Descrizione);
            if (Object.Equals(zenlelixObj, null))
            {
                zenlelixObj = new zenlelixCategoriaAnagrafica(component);
                zenlelixObj.createDataRow();
                zenlelixObj.setDefault();
                zenlelixObj.Descrizione = Descrizione;
                component.addNewObject(zenlelixObj);
            }
        }
        /*
            ** Proprietà
        */
        [Description("Descrizione")]
        public string Descrizione
        {
            set { setVar("Descrizione", value); }
            get { return getVarS("Descrizione"); }
        }

        /*
		** Proprietà di sola lettura
		*/
        public int Anagrafiche
        {
            // Every read recounts the type 100 rows with this Categoria and stores the count in
            // the Anagrafiche field through setVarI, returning what setVarI returns.
            get { return setVarI("Anagrafiche", component.getDataCount(100, "Categoria", Descrizione)); }
        }
    }
}
