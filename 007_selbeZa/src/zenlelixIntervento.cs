/*
 * Defines an intervention record whose fields live in the component's data store as named
 * variables, read through getVarS and written through setVar. Party fields store a name rather
 * than a reference, and reading them looks up a registry entry of type 100 whose Nominativo
 * matches that text. When the property editor asks for a party, find opens the registry list and
 * returns the chosen entry's Nominativo, which becomes the stored text. getObjectByName does the
 * reverse lookup for the same role names. The record reports type code 606, reports true from
 * isSingle, and offers no action commands.
 */
using System.ComponentModel;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using System.Drawing.Design;
namespace selbeZa
{
    public class zenlelixIntervento: zenlelixObject
    {
        private const string catGenerale = "A) Generale";
        
        /// <summary>
        /// The one-argument constructor fixes index 0 and never calls init, unlike the two
        /// overloads below. Callers that need an initialised object use an overload that takes an
        /// index.
        /// </summary>
        public zenlelixIntervento(zenlelixComponent component) : base(component,0)
        {
        }

        public zenlelixIntervento(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        public zenlelixIntervento(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        
        public override void init()
        {
            base.init();
        }
        
        public override string objectName()
        {
            return "Intervento";
        }

        public override int zenlelixType()
        {
            return 606;
        }      
        
        public override int getIcon(int mode)
        {
            return 1195;
        }
        
        public override bool isSingle()
        {
            return true;
        }
        
                
        /// <summary>
        /// A new empty dictionary is built on every call, so this object contributes no commands.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> lst = new Dictionary<string, zenlelixActionCommand>();
            return lst;
        }

        /// <summary>
        /// The five role names are resolved by Nominativo through the registry helper. Any other
        /// variable falls back to the base lookup.
        /// </summary>
        public override object getObjectByName(string varname, string name)
        {
            if (varname.Equals("Committente") || varname.Equals("ResponsabileLavori") || varname.Equals("Progettista") || 
                varname.Equals("DirettoreLavori") || varname.Equals("Impresa"))
            {
                return zenlelixAnagrafica.getAnagraficaByNominativo(this.component,name);
            }
            return base.getObjectByName(varname, name);
        }        
        
        [Description("Titolo")]
        [Category(catGenerale)]
        public string Titolo
        {
            get { return getVarS("Titolo");  }
            set { setVar("Titolo", value); }
        }


        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione")]
        [Category(catGenerale)]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Committente")]
        [Category(catGenerale)]
        public zenlelixAnagrafica Committente
        {
            // Every read searches type 100 for an entry whose Nominativo equals the stored text.
            // The result therefore depends on that name still matching an entry.
            get { return (zenlelixAnagrafica)component.getObject(100,"Nominativo",getVarS("Committente")); }
            set { setVar("Committente", value); }
        }
        
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Progettista")]
        [Category(catGenerale)]
        public zenlelixAnagrafica Progettista
        {
            get { return (zenlelixAnagrafica)component.getObject(100, "Nominativo", getVarS("Progettista")); }
            set { setVar("Progettista", value); }
        }
        public override string find(object sender, string varname, string value)
        {
            // Each of the five role fields opens the anagrafica list selector and returns the
            // chosen entry's Nominativo. Cancelling returns an empty string instead of the
            // previous value. Other variables pass the typed value through unchanged.
            if (varname.Equals("Committente") || varname.Equals("Progettista") || varname.Equals("ResponsabileLavori") || varname.Equals("DirettoreLavori")  || varname.Equals("Impresa"))
            {
                zenlelixAnagrafica obj = (zenlelixAnagrafica)zenlelixActionCommand.SelectByListEditor(component.getCmpBase("anagrafica"), this, "Seleziona da lista anagrafica", 100, "", true, component.getCmpArchivio("anagrafica"));
                if (!ReferenceEquals(obj, null))
                {
                    return obj.Nominativo;
                }
                else
                {
                    return "";
                }
            }
            else
            {
                return value;
            }
        }

    }
    
}
