/*
 * Holds the settings of a single calculation object: calculation method, resistance formula,
 * formula for the time of concentration, precision, verification limits and a status text, all
 * kept in the base object's variable store through setVar and getVar. Settings come from the
 * property grid or from a key=value text file read by loadExternalData. The nested converter
 * limits the string settings to the DefNet lists, and getHideProperties hides the fields that do
 * not apply to the chosen Metodo. getCommands builds the command set, and ExecuteAction maps an
 * action back to a title in that set: "Calcola" runs csiDefNet.calculate through
 * csiActionCommand.CalculateProcess.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static selbeZa.csiObject;
using System.ComponentModel;
using System.IO;

namespace selbeZa
{
    public class csiCalcoloReteDeflusso : csiObject
    {
        /// <summary>
        /// Same text as the Category attribute on Fmin and Vmax.
        /// </summary>
        public const string catVerifiche = "V) Verifiche";
        /// <summary>
        /// Same text as the Category attribute on verifica.
        /// </summary>
        public const string catStato = "S) Stato";

        public csiCalcoloReteDeflusso(csiComponent component) : base(component, 0) { }
        public csiCalcoloReteDeflusso(csiComponent component, int index) : base(component, index) { }
        public csiCalcoloReteDeflusso(csiComponent component, int index, bool bInit) : base(component, index) { }

        /// <summary>
        /// Precisione is assigned after the base defaults, so its 0.001 value wins over anything
        /// the base call left there.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            // Goes through the Precisione setter; 0.001 lies inside the declared range
            // [0.0001;0.1].
            Precisione = 0.001;
        }
        public override string objectName()
        {
			return "CalcoloReteDeflusso";
		}

        public override int csiType()
        {  
		    return (int)element.type.calcolorete;
        }	
        public override bool isSingle() { return true; }

        /// <summary>
        /// The comparisons are case-sensitive and exact. For example, Metodo "Razionale" returns
        /// ["Cotecchia"], Metodo "Invaso-Iannelli" returns ["FormulaQ"], and any other method hides
        /// both.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> list = new List<string>();
            if (!Metodo.Equals("Invaso-Iannelli"))
                list.AddRange(new string[] { "Cotecchia" });

            if (!Metodo.Equals("Razionale"))
                list.AddRange(new string[] { "FormulaQ" });
            return list.ToArray();
        }

        /// <summary>
        /// Returns false only when the file does not exist. Blank lines and lines starting with '#'
        /// are skipped, and unknown keys are ignored. Keys and values are not trimmed, so "Metodo =
        /// X" gives the key "Metodo " and matches nothing.
        /// </summary>
        public override bool loadExternalData(string filename)
        {
            if (!File.Exists(filename))
                return false;

            StreamReader reader = new StreamReader(filename);
            string line = reader.ReadLine();
            // ReadLine returns null at the end of the stream, which ends the loop.
            while (!object.Equals(line, null))
            {
                // The empty check must come first, because line[0] on an empty string would throw.
                if (line.Equals("") || line[0] == '#')
                {
                    // The next line has to be read before continue, or the loop would spin on the
                    // same line.
                    line = reader.ReadLine();
                    continue;
                }
                // Empty pieces are dropped, so "Metodo=" gives a single part and is ignored, and
                // "a=b=c" gives three parts and is ignored too.
                string[] parts = line.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 2)
                {
                    string key = parts[0];
                    string value = parts[1];
                    // Metodo is written straight to the store rather than through the property,
                    // which has the same effect as the setter.
                    if (key.Equals("Metodo"))
                        setVar("Metodo", value);
                    else if (key.Equals("Formula"))
                        Formula = value;
                    else if (key.StartsWith("Precisione"))
                        Precisione = Convert.ToDouble(value);
                }
                line = reader.ReadLine();
            }
            reader.Close();
            return true;
        }

        /// <summary>
        /// Command titles double as dictionary keys. Dictionary.Add throws on a duplicate, so the
        /// titles must stay distinct, and ExecuteAction finds commands by these same titles.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> list = new Dictionary<string, csiActionCommand>();

            csiActionCommand pCmd = new csiActionCommand(component, this);
            // Only the Calcola command is flagged to be sent to this object.
            pCmd.bSend2obj = true;
            pCmd.cmd = ecmd.ACTION;
            pCmd.ot_type = csiType();
            pCmd.objID = ID;
            pCmd.icon = 1055;
            pCmd.title = "Calcola";
            pCmd.bDataEditView = true;
            list.Add(pCmd.title, pCmd);

            pCmd = new csiActionCommand(component, this);
            pCmd.cmd = ecmd.EDIT;
            pCmd.ot_type = (int)element.type.leggepioggia;
            // The edit command targets the rain-law object at index 1 of its type in the
            // component.
            pCmd.objID = component.getObject(pCmd.ot_type, 1).ID;
            pCmd.title = "Legge di pioggia";
            pCmd.icon = 1180;
            pCmd.bCADView = true;
            pCmd.bDataEditView = true;
            list.Add(pCmd.title, pCmd);

            // The stations command exists only when isEI is true and the application flag "legge
            // di pioggia" is set.
            if (csiTaskManager.isEI() && getApp().getFlag("legge di pioggia"))
            {
                pCmd = new csiActionCommand(component, this);
                pCmd.cmd = ecmd.ACTION;
                pCmd.ot_type = (int)element.type.stazionipioggia;
                pCmd.title = "Stazioni di pioggia";
                pCmd.icon = 86;
                pCmd.bCADView = true;
                pCmd.bDataEditView = true;
                list.Add(pCmd.title, pCmd);
            }
            return list;
        }

        /// <summary>
        /// The command set is rebuilt on every call, so the action is matched against the same
        /// conditional commands the user saw. Any action other than Calcola goes to the base class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            if (component.getCommandKey(getCommands(), action).Equals("Calcola"))
            {
                // The component is cast to csiDefNet, so running Calcola on any other component
                // type throws InvalidCastException.
                csiActionCommand.CalculateProcess(component, this, "Calcola", ((csiDefNet)component).calculate, 0);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Returning true for both Supported and Exclusive makes the grid show a fixed drop-down
        /// with no free text. The list is chosen by the name of the property being edited.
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
                if (context.PropertyDescriptor.Name.Equals("Formula"))
                {
                    return new StandardValuesCollection(DefNet._ListofFormula);
                }
                else if (context.PropertyDescriptor.Name.Equals("FormulaQ"))
                {
                    return new StandardValuesCollection(DefNet._ListofFormulaQ);
                }
                else if (context.PropertyDescriptor.Name.Equals("Metodo"))
                {
                    // Metodo offers one of two lists depending on isEI, matching the default the
                    // Metodo getter uses.
                    if (csiTaskManager.isEI())
                        return new StandardValuesCollection(DefNet._ListofMetodo);
                    return new StandardValuesCollection(DefNet._ListofMetodoSS);
                }
                // Properties not named here get no standard values.
                return null;
            }
        }

        [Description("Metodo di calcolo")]
        [TypeConverter(typeof(objStringConverter))]
        [Category("D) Calcolo")]
        [Refresh(true)]
        public string Metodo
        {
            get
            {
                // The default argument is the first entry of the same list the converter offers,
                // so the getter and the drop-down change lists together when isEI changes.
                if (csiTaskManager.isEI())
                    return getCheckString("Metodo", DefNet._ListofMetodo[0]);
                return getCheckString("Metodo", DefNet._ListofMetodoSS[0]);
            }
            set
            {
                setVar("Metodo", value);
            }

        }
        /// <summary>
        /// Shown only while Metodo is "Invaso-Iannelli". Unlike Fmin and Vmax, its setter goes
        /// through setVarRange with the declared range [0.27;0.33].
        /// </summary>
        [Category("D) Calcolo")]
        [DisplayName("Coefficiente di Cotecchia")]
        [Description("Coefficiente di Cotecchia per il metodo di Iannelli")]
        [Range("[0.27;0.33]")]
        [csiFlags(true,true) ]
        public Double Cotecchia
        {
            get
            {
                return getVarD("Cotecchia");
            }
            set
            {
                setVarRange("Cotecchia", value);
            }

        }
        [DisplayName("Formula di resistenza")]
        [Description("Formula di resistenza")]
        [TypeConverter(typeof(objStringConverter))]
        [Category("D) Calcolo")]
        [RefKey(1, "Gauckler-Strickler;Manning-Strickler;Chezy-Bazin;Chezy-Kutter")]
        [csiFlags(true, true)]
        public string Formula
        {
            get
            {
                return getCheckString("Formula", DefNet._ListofFormula[0]);
            }
            set
            {
                setVar("Formula", value);
            }
        }
        /// <summary>
        /// Shown only while Metodo is "Razionale".
        /// </summary>
        [DisplayName("Calcolo tempo di corrivazione")]
        [Description("Formula per il calcolo del tempo di corrivazione")]
        [TypeConverter(typeof(objStringConverter))]
        [Category("D) Calcolo")]
        public string FormulaQ
        {
            get
            {
                return getCheckString("FormulaQ", DefNet._ListofFormulaQ[0]);
            }
            set
            {
                 setVar("FormulaQ", value);
            }
        }

        [Range("[0.0001;0.1]")]
        [Description("Precisione di calcolo")]
        [Category("D) Calcolo")]
        public Double Precisione
        {
            get
            {
                Double a = getVarD("Precisione");
                // A stored 0 is overwritten with the 0.001 default.
                if (a == 0) setVar("Precisione", 0.001);
                return a;
            }
            set
            {
                setVarRange("Precisione", value);
            }

        }
        /// <summary>
        /// Stored with setVar, not setVarRange, so no range applies. The SdM attribute pairs metre
        /// and foot units.
        /// </summary>
        [DisplayName("Franco minimo")]
        [Description("Franco minimo")]
        [Category("V) Verifiche")]
        [SdM(uSdM.m, uSdM.ft)]
        public Double Fmin
        {
            get
            {
                return getVarD("Fmin");
            }
            set
            {
                setVar("Fmin", value);
            }

        }
        [DisplayName("Velocità massima")]
        [Description("Verifica velocità massima")]
        [Category("V) Verifiche")]
        [SdM(uSdM.m_sec, uSdM.m_sec)]
        public Double Vmax
        {
            get
            {
                return getVarD("Vmax");
            }
            set
            {
                setVar("Vmax", value);
            }

        }
        /// <summary>
        /// Status shown in the "S) Stato" category.
        /// </summary>
        [DisplayName("Verifica")]
        [Description("Verifica elementi")]
        [Category("S) Stato")]
        [Position(0,1)]
        public string verifica
        {
            get
            {
                string verifica = getVarS("verifica");
                // Both "0" and an empty string are shown as "non disponibile". Any other stored
                // text is returned unchanged.
                if (verifica.Equals("0") || verifica.Equals("")) return "non disponibile";
                else return verifica;
            }

            set
            {
                setVar("verifica", value);
            }

        }
    }
}
