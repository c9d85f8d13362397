/*
 * Resource category identified by its Descrizione alone: it is the property key, the ToString text
 * and the only field copyFrom transfers, and getCheck requires it to be non-empty and, on insert,
 * unused by any other record of this type.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class zenlelixCategoriaRisorsa : zenlelixObject
    {
        public zenlelixCategoriaRisorsa(zenlelixComponent component) : base(component, 0) { }
        public zenlelixCategoriaRisorsa(zenlelixComponent component, int index)
            : base(component, index)
        {
        }
        public override string objectName()
        {
            return "CategoriaRisorsa";
        }
        public override string objectListName()
        {
            return "CategorieRisorsa";
        }
        public override int zenlelixType()
        {
            return 326;
        }
        public override string getPropKeyName()
        {
            return "Descrizione";
        }
        public override int getIcon(int mode)
        {
            return 1037;
        }
        /// <summary>
        /// The argument is cast directly, so an object of another type raises InvalidCastException
        /// and a null argument fails on the property read.
        /// </summary>
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            zenlelixCategoriaRisorsa categoria = (zenlelixCategoriaRisorsa)zenlelixObj;
            Descrizione = categoria.Descrizione;
        }
        /// <summary>
        /// The duplicate test runs first and only on insert, so an empty Descrizione on insert
        /// reports "già esistente" when another record already has an empty one; outside insert
        /// only emptiness is checked.
        /// </summary>
        public override zenlelixCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && component.getDataCount(zenlelixType(), "Descrizione", Descrizione) > 0)
                return zenlelixCheck.getFalse("Descrizione già esistente");
            else
            if (Descrizione.Equals(""))
                return zenlelixCheck.getFalse("Descrizione non assegnata");
            return zenlelixCheck.getTrue();
        }
        public override string ToString()
        {
            return Descrizione;
        }
        [Description("Descrizione")]
        public string Descrizione
        {
            get
            {
                return getVarS("Descrizione");
            }
            set
            {
                setVar("Descrizione", value);
            }
        }
    }
}
