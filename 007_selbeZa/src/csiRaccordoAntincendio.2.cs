/*
 * Represents a fire-fighting flow fitting that the host framework creates, names, copies, shows
 * and lists. setDefault gives each new fitting the next free name for its type. copyFrom carries
 * over the pressure-loss calculation mode and the equivalent length. H is read-only and is shown
 * in the tooltip. On plan views the fitting is enabled only on floors marked as interior. The
 * CalcoloPdC property is limited to the entries in _ListofCalcoloPerdita through the nested string
 * converter.
 */
using System;
using System.Collections.Generic;

using DocumentFormat.OpenXml;
using System.ComponentModel;
using sdm;
using sdm.csi;
using google.maps;
using edsLibrary;

namespace selbeZa
{
    /// <summary>
    /// Rappresenta il raccordo antincendio fra l'uscita dell'impianto idrico e il collettore a parete per le autopompe dei VV.F.
    /// </summary>
    public class csiRaccordoAntincendio : csiFlowFitting
    {

        // ****
        public csiRaccordoAntincendio(csiComponent component) :
            base(component)
        {
        }
        /// <summary>
        /// This constructor always runs init, whereas the component-only one never does.
        /// </summary>
        public csiRaccordoAntincendio(csiComponent component, int index) :
            base(component, index)
        {
            init();
        }
        public csiRaccordoAntincendio(csiComponent component, int index, bool bInit) :
            base(component, index)
        {
            // When bInit is false, init is left for the caller to run.
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
        }

        /// <summary>
        /// carica i valori di default per il prompt dell'oggetto.
        /// </summary>
        // **** =================
        public override void setDefault()
        {
            base.setDefault();
            // Base defaults are applied first, and then the name is replaced with the next one the
            // component generates for type 570.
            Nome = component.getNextName(csiType(), "");
        }

        // ****
        public override string objectName() { return "RaccordoAntincendio"; }
        // ****
        public override string objectListName() { return "RaccordoAntincendio"; }
        // ****
        public override int csiType() { return 570; }
        // ****
        public override int getIcon(int mode) { return 1217; }
        // ****
        public override String getTooltip(csiDrawMode mode)
        {
            String txt = "Raccordo " + Nome;
            // H is shown with at most two decimals; for example, 12.345 becomes "H=12.35 mca".
            txt = txt + "\r\nH=" + H.ToString("0.##") + " mca";
            return txt;
        }

        /// <summary>
        /// Copia le proprietà dell'oggetto csiObj in questo oggetto.
        /// </summary>	
        /// <param name="csiObj"> Oggetto da cui copiare le variabili. </param>
        // ****
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            // The cast throws if csiObj is not a csiRaccordoAntincendio.
            csiRaccordoAntincendio cad = (csiRaccordoAntincendio)csiObj;

            // The values are copied through the public setters, so they are written with setVar
            // just like edits made by the user.
            CalcoloPdC = cad.CalcoloPdC;
            Leq = cad.Leq;
        }

        /// <summary>
        /// csiView e' utilizzato per specificare le diverse piante come modelspace. Il default e' true.
        /// </summary>
        /// <param name="view">Modelspace</param>
        // ****
        public override bool isEnabledInView(csiObject view)
        {
            // Views of type 400 are treated as csiPiano and enable the fitting only when bInterno
            // is set; every other view enables it.
            if (view.csiType() == 400)
            {
                csiPiano a = (csiPiano)view;
                return a.bInterno;
            }
            else return true;
        }

        /// <summary>
        /// Restituisce le proprietà (di csiRaccordoAntincendio) da nascondere per il tipo.
        /// </summary>
        /// <returns> Le proprietà di csiRaccordoAntincendio da nascondere. </returns>
        public override String[] getHideProperties()
        {
            // The base hidden list is extended with "Tipo", "Tipologia" and "CalcoloPdC", so the
            // calculation mode is hidden from the property grid even though it can be set and
            // copied.
            List<String> res = new List<String>(base.getHideProperties());
            // ****
            String[] str = {
								"Tipo", "Tipologia", "CalcoloPdC",
                              };
            // ****
            res.AddRange(str);
            return res.ToArray();
        }

        // **** ========
        public override bool isRotation(String viewtype)
        {
            // Rotation is allowed in every view type.
            return true;
        }

        public int getTipoDiramazione()
        {
            // This constant does not depend on any state of the object.
            return 564;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                // For command 1 in mode 0, the list shows name, tipologia, style and tags; other
                // commands pass through unchanged.
                if (ac.mode == 0) ac.columns = "Nome;Tipologia;Stile;Tags";
            }
            return ac;
        }
        
        // ****
        // ****
        // ****
        // *INIZIO SEZIONE PROPRIETA'

        // ****
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Altezza piezometrica di carico")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double H
        {
            get
            {
                // There is no setter here; the property only reads the stored variable "H".
                return this.getVarD("H");
            }
        }
        
        // === static opzioni di alcune properties ===
        // *************
        public static String[] _ListofCalcoloPerdita = { "Leq assegnata", "Leq UNI10779" };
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
                // The first list entry, "Leq assegnata", is passed to getCheckString as the
                // fallback value.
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
                // This is a plain stored value with no conversion and no range check.
                return this.getVarD("Leq");
            }
            set
            {
                this.setVar("Leq", value);
            }
        }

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
                // Exclusive standard values make a property grid offer a drop-down with only the
                // listed entries and no free text.
                return true;
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext  context) 
            {
                // Only CalcoloPdC receives the option list; any other property using this
                // converter gets null.
                if (context.PropertyDescriptor.Name.Equals("CalcoloPdC")) return new TypeConverter.StandardValuesCollection(_ListofCalcoloPerdita);
                else return null;
                
            }
           
        }

    }
}
