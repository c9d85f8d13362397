/*
 * Defines a combustible material entry (type 3324) linked to a fire compartment by the
 * Compartimento name. csiCompartimentoAntincendio.calculateAnalitico2007 reads each entry through
 * getMassa, getPCI and isLegno. getMassa returns Qta and getPCI returns PCI, so each entry adds
 * Qta × PCI to the compartment's load. getCheck accepts every entry, and the command list is just
 * the base class's.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiMaterialeAntincendio : csiObject
    {
        private const string catGenerale = "A) Generale";

        public csiMaterialeAntincendio(csiComponent component)
            : base(component, 0)
        {
        }
        public csiMaterialeAntincendio(csiComponent component, int index)
            : base(component, index)
        {
            this.init();
        }
        public csiMaterialeAntincendio(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            this.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }
        /// <summary>
        /// init is empty and does not call base.init, so the constructors that call it add nothing.
        /// </summary>
        public override void init()
        {
        }
        public override string objectName()
        {
            return "MaterialeAntincendio";
        }
        public override int csiType()
        {
            return 3324;
        }
        public override string primaryKey()
        {
            return "Nome";
        }
        public override string getPropKeyName()
        {
            return "Nome";
        }
        /// <summary>
        /// No name or duplicate checks are made here, unlike for compartments, so any entry passes.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }
        public override String find(Object sender, string varname, string value)
        {
            return value;
        }
        public override int getIcon(int mode)
        {
            return 270;
        }

        /// <summary>
        /// No commands are added, so the menu is exactly what the base class provides.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> list = base.getCommands();
            csiActionCommand cmd = null;
            return list;
        }
        /// <summary>
        /// The base class gets the first chance to handle the action. After that, only
        /// COMMAND_SELECT is accepted, and every other action returns false.
        /// </summary>
        public override bool ExecuteAction(Object sender, int action, int param1, int param2, string param3)
        {
            if (base.ExecuteAction(sender, action, param1, param2, param3))
                return true;
            String cmdtitle = component.getCommandKey(getCommands(), action);
            if (action == (int)CSIAPP.csiAppCommand.COMMAND_SELECT)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Qta is returned unchanged whatever Udm says. The compartment calculation treats it as a
        /// mass in kilograms.
        /// </summary>
        public double getMassa()
        {
            return this.Qta;
        }
        /// <summary>
        /// The compartment multiplies this value by the mass and treats it as MJ per kg.
        /// </summary>
        public double getPCI()
        {
            return this.PCI;
        }
        /// <summary>
        /// Returns false for every Tipo, including "Legno", so the compartment's psi factor stays
        /// 1.0 for all materials.
        /// </summary>
        public bool isLegno()
        {
            return false;
        }

        // PUBLIC PROPERTIES
        public static String[] _ListofTipo = { "Solido", "Liquido", "Gas", "Legno" };

        /// <summary>
        /// Only the Tipo property gets a closed drop-down, filled from _ListofTipo. Any other
        /// property name gets null.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new TypeConverter.StandardValuesCollection(csiMaterialeAntincendio._ListofTipo);
                else
                    return null;
            }
        }

        /// <summary>
        /// Must equal a compartment's Nome exactly for this entry to be counted in that
        /// compartment's fire load.
        /// </summary>
        [Description("Compartimento"), Category(catGenerale)]
        public string Compartimento { get { return getVarS("Compartimento"); } set { setVar("Compartimento", value); } }
        [Description("Descrizione"), Category(catGenerale)]
        public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
        [DisplayName("Tipo"), Description("Tipo materiale"), Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo { get { return getCheckString("Tipo", _ListofTipo[0]); } set { setVar("Tipo", value); } }
        [DisplayName("Unità di misura"), Description("Unità di misura"), Category(catGenerale)]
        public string Udm { get { return getVarS("Udm"); } set { setVar("Udm", value); } }
        [SdM(uSdM.MJ_mq, uSdM.MJ_mq)]
        [DisplayName("P.C.I."), Description("P.C.I."), Category(catGenerale)]
        // MJ / mq
        public double PCI { get { return getVarD("PCI"); } set { setVar("PCI", value); } }
        /// <summary>
        /// Used directly as the mass in the compartment's fire-load sum.
        /// </summary>
        [DisplayName("Quantità"), Description("Quantità presente nel compartimento"), Category(catGenerale)]
        public double Qta { get { return this.getVarD("Qta"); } set { setVar("Qta", value); } }
        [SdM(uSdM.MJ, uSdM.MJ)]
        [DisplayName("Carico di incendio"), Description("Carico di incendio"), Category(catGenerale)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        /// <summary> carico di incendio [MJ/(mq N2)] </summary>
        public double Qf { get { return this.getVarD("Qf"); } set { setVar("Qf", value); } }
        [TypeConverter(typeof(edsBooleanConverter))]
        [DisplayName("Intercettabile"), Description("Determina se il materiale è intercettabile"), Category(catGenerale)]
        public bool Intercettabile { get { return this.getVarB("Intercettabile"); } set { setVar("Intercettabile", value); } }
    }
}
