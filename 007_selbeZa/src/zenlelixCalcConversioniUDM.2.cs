/*
 * Converts a number between units of one physical quantity chosen in a property grid. Tipo picks
 * the quantity. A recalc for Tipo points the shared static _ListofValues at that quantity's unit
 * table in SdM, so the nested converter offers only matching units for Origine and Destinazione.
 * Any other recalc maps both unit names to SdM codes and stores the result of SdM.Convert in
 * Conversione. Every property keeps its value in the base object's variable store through getVar
 * and setVar calls.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiCalcConversioniUDM : csiObject
    {
        #region UIComponent Editor

        /// <summary>
        /// Supplies the drop-down lists to the property grid, choosing the list by the property's
        /// name. Because GetStandardValuesExclusive returns true, the grid accepts only entries
        /// from that list.
        /// </summary>
        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(
                  System.ComponentModel.ITypeDescriptorContext context)
            {
                // true = restituisce i dati solo dalla lista
                return true;
            }

            public override StandardValuesCollection
                GetStandardValues(ITypeDescriptorContext context)
            {
                // Both unit properties share _ListofValues, so both offer the units of whichever
                // quantity was set last. Any property not named here gets null, which means no
                // list.
                if ((context.PropertyDescriptor.Name == "Origine") ||
                    (context.PropertyDescriptor.Name == "Destinazione")
                    )
                {
                    return new StandardValuesCollection(_ListofValues);
                }
                else if (context.PropertyDescriptor.Name == "Tipo") 
                    return new StandardValuesCollection(_ListofTypeUDM);
                else 
                    return null;
            }
        }
        #endregion

        private const string catGenerale = "A) Generale";
        private const string catOrigine = "B) Origine";
        private const string catDestinazione = "C) Destinazione";

        /// <summary>
        /// Falls back to the first entry of _ListofTypeUDM, Lunghezze, when nothing is stored.
        /// getDefaultValue and recalc both branch on this value.
        /// </summary>
        [DisplayName("Tipo")]
        [Description("Tipo di conversione")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Tipo
        {
            get
            {
                return getCheckString("Tipo", _ListofTypeUDM[0]);
            }
            set
            {
                setVar("Tipo", value);
            }
        }

        [DisplayName("Unità di misura")]
        [Description("Unità di misura dell'origine")]
        [Category(catOrigine)]
        [TypeConverter(typeof(objStringConverter))]
        public string Origine
        {
            get
            {
                // The fallback unit follows Tipo, so an unset origin is given the first unit of
                // the chosen quantity.
                return getCheckString("Origine", getDefaultValue());
            }
            set
            {
                setVar("Origine", value);
            }
        }

        [Description("Valore")]
        [Category(catOrigine)]
        public double Valore
        {
            get
            {
                return getVarD("Valore");
            }
            set
            {
                setVar("Valore", value);
            }
        }

        [DisplayName("Unità di misura")]
        [Description("Unità di misura della destinazione")]
        [Category(catDestinazione)]
        [TypeConverter(typeof(objStringConverter))]
        public string Destinazione
        {
            get
            {
                return getCheckString("Destinazione", getDefaultValue());
            }
            set
            {
                setVar("Destinazione", value);
            }
        }

        /// <summary>
        /// The five quantity names. Each one must match a branch in onChangeTipo, getDefaultValue
        /// and recalc, since those compare Tipo by exact string.
        /// </summary>
        static private string[] _ListofTypeUDM =
        {
            "Lunghezze", "Aree", "Volumi","Massa", "Energia"
        };

        /// <summary>
        /// Static, so it is shared by every instance: changing Tipo on one object changes the unit
        /// list that every instance's editor shows. It starts on the length units to match Tipo's
        /// fallback.
        /// </summary>
        public static string[] _ListofValues = SdM._unitàL;

        [DisplayName("Valore convertito")]
        [Description("Valore convertito")]
        [Category(catDestinazione)]
        public double Conversione
        {
            get
            {
                return getVarD("Conversione");
            }
            set
            {
                setVar("Conversione", value);
            }
        }

        /// <summary>
        /// Only swaps the list: units already stored in Origine and Destinazione stay as they were.
        /// A Tipo outside the five names keeps the previous list.
        /// </summary>
        private void onChangeTipo()
        {
            if (Tipo.Equals("Lunghezze")) _ListofValues = SdM._unitàL;
            else if (Tipo.Equals("Aree")) _ListofValues = SdM._unitàS;
            else if (Tipo.Equals("Volumi")) _ListofValues = SdM._unitàV;
            else if (Tipo.Equals("Massa")) _ListofValues = SdM._unitàM;
            else if (Tipo.Equals("Energia")) _ListofValues = SdM._unitàE;
        }

        /// <summary>
        /// Returns an empty string when Tipo matches none of the five names.
        /// </summary>
        private string getDefaultValue()
        {
            if (Tipo.Equals("Lunghezze")) return SdM._unitàL[0];
            else if (Tipo.Equals("Aree")) return SdM._unitàS[0];
            else if (Tipo.Equals("Volumi")) return SdM._unitàV[0];
            else if (Tipo.Equals("Massa")) return SdM._unitàM[0];
            else if (Tipo.Equals("Energia")) return SdM._unitàE[0];
            else return "";
        }

        public csiCalcConversioniUDM(csiComponent component) : base(component, 0)
        {
        }
        public csiCalcConversioniUDM(csiComponent component, int index) : base(component, index)
        {
        }
        public csiCalcConversioniUDM(csiComponent component, int index, bool bInit) : base(component, index)
        {
        }

        public override void setDefault()
        {
            base.setDefault();
        }


        public override string objectName()
        {
            return "CalcConversioniUDM";
        }

        public override int csiType()
        {
            return (int)csiTypes.csiCalcConversioniUDM;
        }

        public override int getIcon(int mode)
        {
            return (int)csiIcons.conversioni_unita_misura;
        }

        public override bool isSingle()
        {
            return true;
        }


        /// <summary>
        /// name is the property that just changed. A change of Tipo only updates the unit list and
        /// skips the conversion. Any other name recomputes Conversione, mapping both unit names
        /// through the lookup for the current quantity. When Tipo matches no branch, Conversione
        /// keeps its last value, yet the call still returns true.
        /// </summary>
        public override bool recalc(string name)
        {
            if (name.Equals("Tipo"))
            {
                onChangeTipo();
                return true;
            } else
            { 
                if (Tipo.Equals("Lunghezze"))
                    Conversione = SdM.Convert(SdM.getSdM_L(Origine), 
                                              SdM.getSdM_L(Destinazione),
                                              Valore);
                else if (Tipo.Equals("Aree"))
                    Conversione = SdM.Convert(SdM.getSdM_S(Origine),
                                              SdM.getSdM_S(Destinazione),
                                              Valore);
                else if (Tipo.Equals("Volumi"))
                    Conversione = SdM.Convert(SdM.getSdM_V(Origine),
                                              SdM.getSdM_V(Destinazione),
                                              Valore);
                else if (Tipo.Equals("Massa"))
                    Conversione = SdM.Convert(SdM.getSdM_M(Origine),
                                              SdM.getSdM_M(Destinazione),
                                              Valore);
                else if (Tipo.Equals("Energia"))
                    Conversione = SdM.Convert(SdM.getSdM_E(Origine),
                                              SdM.getSdM_E(Destinazione),
                                              Valore);
                return true;
            }
        }

        /// <summary>
        /// A forced update from the data edit view passes the changed property's name in param3.
        /// recalc uses that name to choose between refreshing the unit list and converting. Every
        /// other action goes to the base class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmdName = component.getCommandKey(getCommands(), action);

            if (action == (int)csiEdsWin.edsDataEditViewFormAction.acForceUpdate)
            {
                recalc(param3);
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }

    }
}
