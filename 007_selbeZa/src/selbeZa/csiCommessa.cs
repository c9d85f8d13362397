/*
 * Holds a model object of type 646 with three text properties, Codice, Descrizione and
 * Committente. Each property is read with getVarS and written with setVar under a variable name
 * equal to the property name. All three are grouped under one property-grid category.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Commessa (tipo 646): codice, descrizione e committente. Le fatture di vendita la scelgono per
    /// codice e ne prendono il cliente; la contabilità ne fa il sottoconto "VENDITE.codice".
    /// </summary>
    public class csiCommessa : csiObject
    {
        const string catGenerale = "A) Generale";

        public csiCommessa(csiComponent component) : base(component, 0) { }
        public csiCommessa(csiComponent component, int index) : base(component, index) { }
        /// <summary>
        /// Only this constructor calls init, and only when bInit is true; the other two leave the
        /// object as the base constructor builds it.
        /// </summary>
        public csiCommessa(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override string objectName() { return "Commessa"; }
        public override string objectListName() { return "Commesse"; }
        public override int csiType() { return 646; }
        /// <summary>
        /// Codice is the name reported to the base class as the key property.
        /// </summary>
        public override string getPropKeyName() { return "Codice"; }

        /// <summary>
        /// String conversion gives the description, not the key code.
        /// </summary>
        public override string ToString() { return Descrizione; }

        [Description("Codice della commessa"), Category(catGenerale)]
        public string Codice { get { return getVarS("Codice"); } set { setVar("Codice", value); } }

        [Description("Descrizione"), Category(catGenerale)]
        public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }

        [Description("Codice del cliente committente"), Category(catGenerale)]
        public string Committente { get { return getVarS("Committente"); } set { setVar("Committente", value); } }
    }
}
