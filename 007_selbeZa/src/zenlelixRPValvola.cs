/*
 * Object of type 1108, built on csiRPTrattoBase. It adds a pressure setting, a minor-loss value, a
 * read-only velocity result and a valve type restricted to the entries of a static list. The add
 * factory creates, fills and registers a new instance with Nome, Origine and Recapito.
 * getChartList and getChartData expose five simulation series by position. As with the node base,
 * only the index constructors call init, and the three-argument one does so only when bInit is
 * true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using csiExt;

namespace selbeZa
{
    public class csiRPValvola : csiRPTrattoBase
    {
        /// <summary>
        /// This static list is shared by the Tipo getter, which falls back to its first entry
        /// "PRV", and by the nested converter, which offers it as a closed drop-down.
        /// </summary>
        public static String[] _ListofTipo = new String[] { "PRV", "PSV", "PBV" };

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Impostazioni")]
        [Description("Assegna una pressione da utilizzare con le valvole tipo PRV,PSV,PVB")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Settings { get { return getVarD("Settings"); } set { setVar("Settings", value); } }

        [DisplayName("Perdita minore")]
        [Description("Perdita minore")]
        [Category("A) Generale")]
        public Double MinorLoss { get { return getVarD("MinorLoss"); } set { setVar("MinorLoss", value); } }

        [DisplayName("Velocità")]
        [Description("Velocità")]
        [Category("B) Risultati")]
        public Double Velocity { get { return getVarD("Velocity"); } }

        [Description("Tipo di valvola\nPRV: limita ad una pressione assegnata\nPSV: mantiene una pressione assegnata\nPVB: forza una perdita di pressione assegnata")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public String Tipo { get { return getCheckString("Tipo", _ListofTipo[0]); } set { setVar("Tipo", value); } }

        public csiRPValvola(csiComponent component) :
            base(component)
        {
        }

        public csiRPValvola(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public csiRPValvola(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }




        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }


        public override String objectName() { return "RPValvola"; }
        public override String objectListName() { return "Valvole"; }
        public override int csiType() { return 1108; }

        public override int getIcon(int mode)
        {
            return 299;
        }

        public override String getTooltip(csiDrawMode mode)
        {
            String strTooltip = objectGoodName() + "." + Nome;
            return strTooltip;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The base does all of the copying. The cast still requires csiObj to be a
            // csiRPValvola and throws otherwise.
            csiRPValvola from = (csiRPValvola)csiObj;
        }

        public override string[] getHideProperties()
        {
            // Length is hidden in addition to whatever the base hides. The base array is copied
            // into a new list before the addition.
            List<String> hideList = new List<string>(base.getHideProperties());
            hideList.Add("Length");
            return hideList.ToArray();
        }


        public static csiRPValvola add(
                    csiComponent component, String Nome,
                    String Origine, String Recapito)
        {
            // The order matters here: the data row must exist before setDefault and the setters
            // write into it, and the object is handed to addNewObject only after it is fully set.
            csiRPValvola obj = new csiRPValvola(component);
            obj.createDataRow();
            obj.setDefault();
            obj.Nome = Nome;
            obj.Origine = Origine;
            obj.Recapito = Recapito;
            component.addNewObject(obj);
            return obj;
        }

        //chart

        public override string[] getChartList()
        {
            return new string[] { "Flow", "Velocity", "Headloss", "Quality", "Status" };
        }

        public override csiChartData getChartData(csiChartMode mode)
        {
            csiChartData data = null;
            // mode.mode values 1 to 5 pick the series in getChartList order, so 3 gives
            // "Headloss". Any other value leaves data null, and null is returned.
            if (mode.mode == 1)//portata
                data = component.getSimulChartData(mode, this, "Flow");
            else if (mode.mode == 2)
                data = component.getSimulChartData(mode, this, "Velocity");
            else if (mode.mode == 3)
                data = component.getSimulChartData(mode, this, "Headloss");
            else if (mode.mode == 4)
                data = component.getSimulChartData(mode, this, "Quality");
            else if (mode.mode == 5)
                data = component.getSimulChartData(mode, this, "Status");
            return data;

        }



        /// <summary>
        /// This converter restricts Tipo to the entries of _ListofTipo and rejects free text; it
        /// supplies no list for other properties.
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
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(csiRPValvola._ListofTipo);
                return null;
            }
        }
    }
}
