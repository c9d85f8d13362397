/*
 * Holds two objects for a HEC-RAS plan and a steady-flow entry. Both keep their editable values in
 * the base class variable store, read with getVarS and written with setVar under fixed keys. Each
 * returns a fixed object name, type code and the HEC_RAS icon, reports itself as single, and adds
 * no commands of its own. The plan's TypeFlow property takes its values from
 * HECRAS._ListofTypeFlow: a nested string converter offers only that list as a closed drop-down,
 * and the getter passes the list's first entry as the default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// csiHecRasPlan
    /// </summary>
	public class csiHecRasPlan : csiObject
	{
        // Categorie (serve per il riconoscimento stringhe in traduzione)
        private const string catGeneral = "A) General";

        public csiHecRasPlan(csiComponent component)
			: base(component)
		{
		}

		/// <summary>
		/// Calls init after the base constructor has run. The single-argument constructor above
		/// never calls init.
		/// </summary>
		public csiHecRasPlan(csiComponent component, int index)
			: base(component, index)
		{
			init();
		}

		/// <summary>
		/// Calls init only when bInit is true, so the caller decides whether the object is
		/// initialised.
		/// </summary>
		public csiHecRasPlan(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
			if (bInit) init();
		}

        // Valori di default
        public override void setDefault()
        {
            base.setDefault();
        }

        // Inizializzazione oggetto
        public override void init()
        {
            base.init();
        }

        // Comandi
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Builds a new empty dictionary on each call, so ExecuteAction has no object-specific
            // command key to find.
            Dictionary<string, csiActionCommand> dicCommands = new Dictionary<string, csiActionCommand>();

            return dicCommands;
        }

        // Riconoscimento tipo

        public override string objectName()
        {
            return "HecRasPlan";
        }

        public override int csiType()
        {
            return 1208;
        }

        // Valore di ritorno per evitare il calcolo delle icone
        public override int getIcon(int mode)
        {
            return (int)csiObject.csiIcon.HEC_RAS;
        }

		// Tipo singolo
		public override bool isSingle()
		{
			return true;
		}

		public void fill(HECRAS.Plan plan)
		{
		}

		public void save(HECRAS.Plan plan)
		{
		}

        [DisplayName("Plan Title")]
        [Description("Plan Title")]
        [Category(catGeneral)]
        public string PlanTitle
        {
            get { return getVarS("PlanTitle"); }
            set { setVar("PlanTitle", value); }
        }

        [DisplayName("Short Identifier")]
        [Description("Short Identifier")]
        [Category(catGeneral)]
        public string ShortIdentifier
        {
            get { return getVarS("ShortIdentifier"); }
            set { setVar("ShortIdentifier", value); }
        }

        [DisplayName("Type Flow")]
        [Description("Type Flow")]
        [Category(catGeneral)]
        [TypeConverter(typeof(objStringConverter))]
        public string TypeFlow
        {
            // Reads through getCheckString and passes the first entry of HECRAS._ListofTypeFlow as
            // the default value.
            get { return getCheckString("TypeFlow", HECRAS._ListofTypeFlow[0]); }
            set { setVar("TypeFlow", value); }
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Every action, whatever key is found, is passed on to the base implementation.
            string cmd = component.getCommandKey(getCommands(), action);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        // TypeConverter
        private class objStringConverter : StringConverter
        {
            // IMPOSTAZIONI _VIEW
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// An exclusive list makes the property grid show a drop-down that does not accept
            /// typed text.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only TypeFlow gets the list. Any other property using this converter receives
                // null, which means no standard values.
                if (context.PropertyDescriptor.Name.Equals("TypeFlow")) return new StandardValuesCollection(HECRAS._ListofTypeFlow); else return null;
            }
        }
    }

    /// <summary>
    /// csiHecRasSteadyFlow
    /// </summary>
    public class csiHecRasSteadyFlow : csiObject
    {
        // Categorie (serve per il riconoscimento stringhe in traduzione)
        private const string catGeneral = "A) General";

        public csiHecRasSteadyFlow(csiComponent component)
            : base(component)
        {
        }

        public csiHecRasSteadyFlow(csiComponent component, int index)
            : base(component, index)
        {
            // Calls init here, just as the plan class does for its index-based constructor.
            init();
        }

        public csiHecRasSteadyFlow(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        // Valori di default

        public override void setDefault()
        {
            base.setDefault();
        }

        // Inizializzazione oggetto
        public override void init()
        {
            base.init();
        }

        // Comandi
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Returns an empty command set, so actions reach the base class with no local meaning.
            Dictionary<string, csiActionCommand> dicCommands = new Dictionary<string, csiActionCommand>();

            return dicCommands;
        }

        // Riconoscimento tipo

        public override string objectName()
        {
            return "HecRasSteadyFlow";
        }

        public override int csiType()
        {
            return 1209;
        }

        // Valore di ritorno per evitare il calcolo delle icone
        public override int getIcon(int mode)
        {
            return (int)csiObject.csiIcon.HEC_RAS;
        }

        // Tipo singolo
        public override bool isSingle()
        {
            return true;
        }

        public void fill(HECRAS.Plan plan)
        {
        }

        public void save(HECRAS.Plan plan)
        {
        }

        [DisplayName("Title")]
        [Description("Title")]
        [Category(catGeneral)]
        public string Title
        {
            get { return getVarS("Title"); }
            set { setVar("Title", value); }
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmd = component.getCommandKey(getCommands(), action);
            // No action is handled here, and all of them go to the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        // TypeConverter
        private class objStringConverter : StringConverter
        {
            // IMPOSTAZIONI _VIEW
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Returns null for every property, so no property of this object offers a
                // drop-down list, even though the list is marked as supported and exclusive.
                return null;
            }
        }
    }
}
