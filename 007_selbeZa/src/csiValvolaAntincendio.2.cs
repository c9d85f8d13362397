/*
 * Represents a fire-fighting valve as a flow controller. Its init replaces the shared static list
 * of valve types with three choices. setDefault gives each new valve the next free name for its
 * type, and copyFrom carries over the calculation mode and the equivalent length. CalcoloPdC is
 * limited to the entries in this class's own _ListofCalcoloPerdita through the nested converter.
 */
using System;

using DocumentFormat.OpenXml;
using System.ComponentModel;
using sdm;
using sdm.csi;
using google.maps;
using edsLibrary;

namespace selbeZa
{
    /// <summary>
    /// Rappresenta una valvola antincendio ovvero una valvola del tipo saracinesca, valvola NR, valvola farfalla.
    /// </summary>
    public class csiValvolaAntincendio : csiFlowController
    {

        // ****
        public csiValvolaAntincendio(csiComponent component) :
            base(component)
        {
        }
        /// <summary>
        /// false is passed to the base constructor and init is then called here, so init runs once
        /// through this override.
        /// </summary>
        public csiValvolaAntincendio(csiComponent component, int index) :
            base(component, index, false )
        {
            init();
        }
        public csiValvolaAntincendio(csiComponent component, int index, bool bInit) :
            base(component, index, bInit)
        {
            // bInit is both passed on to the base constructor and checked here.
            if (bInit) init();
        }
        /// <summary>
        /// Imposta l'elenco dei tipi di valvola disponibili.
        /// </summary>
        // ****
        public override void init()
        {
            base.init();
            // The list is a static on csiDistributionFlowElement, so every valve init overwrites
            // it for all objects that read it, and the most recent init wins.
            csiDistributionFlowElement._ListofTipo = new string[] {"Saracinesca", "Valvola NR", "Farfalla"};
        }

        /// <summary>
        /// Carica i valori di default per le proprietà del prompt dell'oggetto.
        /// </summary>
        // ****
        public override void setDefault()
        {
            base.setDefault();
            // Base defaults are applied first, and then the name is replaced with the component's
            // next name for this type.
            Nome = component.getNextName(csiType(), "");
        }

        // ****
        public override string objectName() { return "ValvolaAntincendio"; }
        public override string objectListName() { return "ValvolaAntincendio"; }
        // ****
        public override int csiType() { return 0xc2;}

        /// <summary>
        /// Copia le proprietà dell'oggetto csiObj in questo oggetto.
        /// </summary>	
        /// <param name="csiObj"> Oggetto da cui copiare le variabili. </param>
        // ****
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            // The cast throws if csiObj is not a csiValvolaAntincendio.
            csiValvolaAntincendio cad = (csiValvolaAntincendio)csiObj;

            CalcoloPdC = cad.CalcoloPdC;
            Leq = cad.Leq;
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                // Only command 1 in mode 0 gets its columns changed; every other command is
                // returned as it was.
                if (ac.mode == 0) ac.columns = "Nome;Tipologia;Stile;Tags";
            }
            return ac;
        }
        
        // ****
        // ****
        // ****
        // *INIZIO SEZIONE PROPRIETA'

        // === static opzioni di alcune properties ===
        // *************
        public static String[] _ListofCalcoloPerdita = { "Leq UNI10779", "Leq assegnata" };
        // *************************************

        // ****
        [DisplayName("Modalità di calcolo")]
        [Description("Modalità di calcolo della perdita di carico")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(objStringConverter))]
        public String CalcoloPdC
        {
            get
            {
                // The fallback is this class's first entry, "Leq UNI10779", which is the reverse
                // of the order used by the fire-fighting fitting.
                return this.getCheckString("CalcoloPdC", _ListofCalcoloPerdita[0]);
            }
            set
            {
                this.setVar("CalcoloPdC", value);
            }
        }

        [DisplayName("Lunghezza equivalente")]
        [Description("Valore della lunghezza equivalente")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Leq
        {
            get
            {
                // This is a plain stored value; the setter below writes it back under the same
                // key.
                return this.getVarD("Leq");
            }
            set
            {
                this.setVar("Leq", value);
            }
        }
        // FINE SEZIONE PROPRIETA'

        // OPZIONI dei tipi

        //***** ===== Definizioni classi per properties
        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            // ****
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                // Because the values are exclusive, a property grid limits the choice to the list
                // and allows no free text.
                return true;
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext  context) 
            {
                // Only the CalcoloPdC property gets options; any other property using this
                // converter gets null.
                if (context.PropertyDescriptor.Name.Equals("CalcoloPdC")) return new TypeConverter.StandardValuesCollection(_ListofCalcoloPerdita);
                else return null;
                
            }
            
        }

    }

}
