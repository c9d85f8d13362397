/*
 * Models a fireplace as an energy conversion device for the host framework. The constructors
 * decide whether init runs, and the framework calls the remaining overrides for naming, tooltips,
 * validation, hidden properties, list columns and context commands. Qf and Tw take their values
 * from the assigned tipologia on each read. They pass each value through setVarD under the
 * property's own name and return the result.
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
    /// csiCaminetto rappresenta un caminetto.
    /// </summary>
    public class csiCaminetto : csiEnergyConversionDevice
    {

        // ****
        public csiCaminetto(csiComponent component) :
            base(component)
        {
        }
        /// <summary>
        /// Unlike the component-only constructor, this one always runs init after the base
        /// constructor has set up the indexed object.
        /// </summary>
        public csiCaminetto(csiComponent component, int index) :
            base(component, index)
        {
            init();
        }
        public csiCaminetto(csiComponent component, int index, bool bInit) :
            base(component, index)
        {
            // Callers can pass false to skip init and run it later themselves.
            if (bInit) init();
        }

        /// <summary>
        /// carica i valori di prompt (e le viste) per la classe. 
        /// </summary>
        // ****
        public override void init()
        {
            base.init();
        }

        // ****
        public override void setDefault()
        {
            base.setDefault();
        }

        // ****
        public override String objectName() { return "Caminetto"; }
        // ****
        public override String objectListName() { return "Caminetti"; }
        // ****
        public override int csiType() { return 587; }
        // ****
        public override String getLinkName() { return "Caminetto." + Nome; }
        // ****
        public override int getIcon(int mode) { return 1301; }

        // ****
        public override String getTooltip(csiDrawMode mode)
        {
            String txt = objectName() + "." + Nome;
            // The Z value is added only in draw mode 2, with at most two decimals; for example,
            // 3.456 shows as "(Z=3.46 m)" and 3.0 as "(Z=3 m)".
            if (mode.drawmode == 2) txt += " (Z=" + getZ(mode.drawmode).ToString("0.##") + " m)";
            // This needs a tipologia to be assigned, because its Nome and Descrizione are read
            // directly to build the second tooltip line.
            txt = txt + "\r\n" + this.getTipologia().Nome + " (" + this.getTipologia().Descrizione + ")";
            return txt;
        }

        // ****
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            csiCaminetto cad = (csiCaminetto)csiObj;

        }

        // ****
        // ****
        // ****
        // *INIZIO SEZIONE CHECK

        // ****
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // Verify mode uses only the base checks and never reaches the name checks below.
            if (mode == csiObject.checkMode.verify)
            {
                return base.getCheck(mode);
            }
            // controllo di univocità del nome.
            if (mode == csiObject.checkMode.insert && (component.getDataCount(csiType(), "Nome", Nome) > 0)) return csiCheck.getFalse("Nome già utilizzato");
            else if ((Nome.Equals(""))) return csiCheck.getFalse("Nome non assegnato");
            // This is reached when no duplicate is found on insert and the name is not empty; in
            // any mode other than verify and insert, only an empty name fails.
            return csiCheck.getTrue();
        }

        // FINE SEZIONE CHECK

        public override bool isRotation(String viewtype)
        {
            // Rotation is allowed only in the "pianta" view, and the comparison is case-sensitive.
            if (viewtype.Equals("pianta")) return true;
            else return false;
        }

        public override String[] getHideProperties()
        {
            List<String> res = new List<String>(base.getHideProperties());
            String[] str = {
                        "Tipo",
						};
            // "Tipo" is appended to the base list without removing duplicates, so it can appear
            // twice if the base already hides it.
            res.AddRange(str);
            return res.ToArray();
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                // Only command 1 in mode 0 gets its list columns changed; every other command is
                // returned unchanged.
                if (ac.mode == 0) ac.columns = "Nome;Piano;Stile";
            }
            return ac;
        }

        // menu contestuale ====
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> res = base.getCommands();
            // The base may return null, so a new empty dictionary is used in that case to add the
            // sub-command.
            if (Object.Equals(res, null)) res = new Dictionary<string, csiActionCommand>();

            //************* sottocomandi
            csiActionCommand subac;

            csiTipologia tip = getTipologia();
            // With no tipologia assigned, no "Parametri tipologia" entry is added.
            if (!Object.Equals(tip, null))
            {
                subac = new csiActionCommand(tip.component, (object)this);
                subac.cmd = 30;
                subac.ot_type = 208;
                subac.objID = tip.ID;
                subac.icon = 1057;
                subac.bDataEditView = true;
                subac.bCADView = true; // default false
                subac.title = "Parametri tipologia";
                subac.bMultipleAction = false;
                // Dictionary.Add throws if the base already returned an entry with this title.
                res.Add(subac.title, subac);
            }

            return res;
        }

        /// <summary>
        /// Override per specificare le regole di collegamento fra oggetti. Il metodo è invocato prima che l'oggetto sia assegnato
        /// alla vista.
        /// </summary>
        /// <param name="req"> Il request associato al comando di inserimento del nuovo oggetto. </param>
        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            if (req.ac.csiObj != null)
            {
                // These preset values apply only when the insert request carries an object;
                // otherwise the request is left untouched.
                req.ac.csiObj.setVar("Stile", "Caminetto");
                req.ac.csiObj.setVar("Tipologia", "Caminetto1");
            }
        }
        public double getImpiantoProperty(String Name, int dir, ICsiElementoImpianto end)
        {
            // The result is 0 whatever the property name, direction or end element.
            double res = 0;
            return res;
        }
        /// <summary>
        /// The point used for plant connections is the object's base point.
        /// </summary>
        public point3D getImpiantoPoint() { return getBasePoint(); }
        public virtual ICsiElementoImpianto getImpiantoNext()
        {
            // The fireplace reports no next or previous plant element.
            return null;
        }
        public virtual ICsiElementoImpianto getImpiantoPrevious()
        {
            return null;
        }

        public static string _current = "";
        // FINE SEZIONE FUNZIONI

        // *INIZIO SEZIONE PROPRIETA'

        const string catScaricoFumi = "F) Scarico fumi";
        const string catCalcoloRiscaldamento = "R) Calcolo riscaldamento";

        [SdMAttribute(uSdM.kW, uSdM.kW)]
        [DisplayName("Potenza focolare")]
        [Description("Potenza al focolare")]
        [Category(catScaricoFumi)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qf
        {
            get
            {
                // The value is fetched again from the tipologia parameter "Qf" on every read, so
                // this property has no setter.
                return this.setVarD("Qf", getTipologia().getParameter("Qf"));
            }
        }

        [SdMAttribute(uSdM.kW, uSdM.kW)]
        [DisplayName("Temperatura fumi")]
        [Description("Temperatura di uscita dei fumi")]
        [Category(catScaricoFumi)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Tw
        {
            get
            {
                // Like Qf, this reads the tipologia parameter "Tw" on each access and returns what
                // setVarD gives back.
                return this.setVarD("Tw", getTipologia().getParameter("Tw"));
            }
        }

        // FINE SEZIONE PROPRIETA'
        }
}
