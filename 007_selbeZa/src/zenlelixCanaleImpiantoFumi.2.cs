/*
 * Models a horizontal flue segment of type 586 on top of zenlelixFlowSegment, with the tipo
 * choices fumo, aria and coassiale. Its origin pick list is built from the component's objects of
 * types 542 and 587, and its destination pick list from type 585 objects. The tooltip and property
 * grid read one stored scalar per quantity through getVarD, and the Tipo string decides whether
 * the smoke block, the air block or both are shown. Roughness and insulation thickness are looked
 * up from the tipologia parameters and written back into the record on every read. The plant hooks
 * getImpiantoProperty, initResult and getVerifica return fixed results.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    using zenlelixRecordType = Int32;
    using zenlelixApertura = zenlelixComponent.zenlelixApertura;
    using zenlelixFuncCode = Int32;

    /// <summary>
    /// Horizontal flue channel segment with one temperature value per quantity. Its origin may be
    /// type 542 or 587, and its destination must be type 585, which is the code returned by
    /// zenlelixCondottoImpiantoFumi.zenlelixType.
    /// </summary>
    public class zenlelixCanaleImpiantoFumi : zenlelixFlowSegment
    {
        /// <summary>
        /// A PropertyGrid sorts categories alphabetically, so the letter prefixes fix the order in
        /// which these groups appear.
        /// </summary>
        private const string catGenerale = "A) Generale";
        private const string catGeometria = "C) Geometria";
        private const string catFumi = "R.1) Fumi";
        private const string catAria = "R.2) Aria";

        /// <summary>
        /// This constructor does not call init, so _ListofTipo is not set here.
        /// </summary>
        public zenlelixCanaleImpiantoFumi(zenlelixComponent component) : base(component) { }
        public zenlelixCanaleImpiantoFumi(zenlelixComponent component, int index) : base(component, index) {
            init();            
        }
        public zenlelixCanaleImpiantoFumi(zenlelixComponent component, int index, bool bInit) : base(component, index) { 
            init();
        }

        public override void init()
        {
            base.init();
            // The entries of _ListofTipo are the values Tipo can take, and getTooltip filters them
            // by substring.
            _ListofTipo = new string[] { "fumo", "aria", "coassiale" };
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName() { return "CanaleImpiantoFumi"; }
        public override string objectListName() { return "CanaleImpiantoFumi"; }
        public override int zenlelixType() { return 586; }

        /// <summary>
        /// A channel named C1 links as CanaleImpiantoFumi.C1. checkOrigini and checkRecapiti
        /// collect strings of this Class.Name kind from the candidate objects.
        /// </summary>
        public override string getLinkName() { return objectName() + "." + Nome; }

        public override string getTooltip(zenlelixDrawMode mode)
        {
            string s = "Canale " + Nome;
            s += "\r\n" + Tipologia;
            s += "\r\n" + Origine + "-->" + Recapito;
            // "0.##" keeps at most two decimals, so a length of 3.456 shows as 3.46 and 3.0 shows
            // as 3.
            s += "\r\nL=" + lunghezza_calc.ToString("0.##") + " m";
            // The test is on substrings: "fumo" shows only smoke and "aria" shows only air.
            // "coassiale" contains neither word, so it shows both blocks.
            if (!Tipo.Contains("aria"))
                s += "\r\nFumi: Ti=" + Ti_fumi.ToString("0.##") + " Tmedia=" + T_fumi.ToString("0.##") + " Tu=" + Tu_fumi.ToString("0.##");
            if (!Tipo.Contains("fumo"))
                s += "\r\nAria: Ti=" + Ti_aria.ToString("0.##") + " Tmedia=" + T_aria.ToString("0.##") + " Tu=" + Tu_aria.ToString("0.##");
            return s;
        }

        /// <summary>
        /// Both branches call base.getCheck with the same mode, so the result depends only on the
        /// base class.
        /// </summary>
        public override zenlelixCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.verify)
                return base.getCheck(mode);
            return base.getCheck(mode);
        }

        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);

            // The cast throws InvalidCastException when the source is not a
            // zenlelixCanaleImpiantoFumi. No fields of this class are copied beyond what the base
            // copies.
            zenlelixCanaleImpiantoFumi o = (zenlelixCanaleImpiantoFumi)zenlelixObj;

        }

        /// <summary>
        /// These are the same two type codes that checkOrigini queries.
        /// </summary>
        public override System.Collections.Generic.List<int> getTipiOrigine()
        {
            List<int> listOfInt = new List<int>();
            listOfInt.Add(542);
            listOfInt.Add(587);
            return listOfInt;
        }
        /// <summary>
        /// A single destination type, which is the code checkRecapiti queries.
        /// </summary>
        public override System.Collections.Generic.List<int> getTipiRecapito()
        {
            List<int> listOfInt = new List<int>();
            listOfInt.Add(585);
            return listOfInt;
        }
        /// <summary>
        /// An empty list, so the channel declares no inner element types.
        /// </summary>
        public override System.Collections.Generic.List<int> getTipoElementiInterni(){
            List<int> listOfInt = new List<int>();
            return listOfInt;
        }

        /// <summary>
        /// Rebuilds the origin choices. Entry 0 is always "(non assegnato)", so a channel with no
        /// origin has a valid choice to select. A null result from getObjects adds nothing, and
        /// every object returned must cast to zenlelixProduct or the cast throws.
        /// </summary>
        public override void checkOrigini()
        {
            string nomePiano = "";
            // A null floor passes the cast and leaves nomePiano empty. A non-null object of
            // another type would throw here.
            zenlelixPiano p = (zenlelixPiano)getObjPiano();
            if (p != null) nomePiano = p.Nome;

            zenlelixObject[] objects = null;
            List<string> strings = new List<string>();
            strings.Add("(non assegnato)");

            objects = component.getObjects(542);
            if (!Object.Equals(objects, null))
                foreach (zenlelixObject obj in objects) strings.Add(((zenlelixProduct)obj).getLinkName());
            objects = component.getObjects(587);
            if (!Object.Equals(objects, null))
                foreach (zenlelixObject obj in objects) strings.Add(((zenlelixProduct)obj).getLinkName());
            // Replacing the whole array drops earlier choices, so deleted objects vanish from the
            // list. Origine itself is not changed here.
            _ListofOrigini = strings.ToArray();
        }

        public override void checkRecapiti()
        {
            string nomePiano = "";
            zenlelixPiano p = (zenlelixPiano)getObjPiano();
            if (p != null) nomePiano = p.Nome;

            zenlelixObject[] objects = null;
            List<string> strings = new List<string>();
            strings.Add("(non assegnato)");

            // This follows the same steps as checkOrigini, but only for type 585. With no such
            // objects the list holds only "(non assegnato)".
            objects = component.getObjects(585);
            if (!Object.Equals(objects, null))
                foreach (zenlelixObject obj in objects) strings.Add(((zenlelixProduct)obj).getLinkName());
            _ListofRecapiti = strings.ToArray();
        }

        public override void initResult()
        {
        }

        public override double getImpiantoProperty(string Name, int dir, IZenlelixElementoImpianto end)
        {
            // Returns 0 whatever the name, direction or end element.
            double res = 0;
            return res;
        }

        public override zenlelixObject getImpianto()
        {
            // Returns the type 822 object at index 1 of the component without a cast.
            return component.getObject(822, 1);
        }

        public override zenlelixVerifica getVerifica(int mode)
        {
            // Verification passes with the message OK, without looking at the channel's data.
            return zenlelixVerifica.getTrue("OK");
        }

        public void OnChangeTipo()
        {
        }

        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            // Only command 1 in mode 0 sets the list columns. Every other command is returned
            // unchanged.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;Tipologia;Stile;Origine;Recapito";
            }
            return ac;
        }


        [SdM(uSdM.mm, uSdM.mm), DisplayName("Rugosità"), Description("Rugosità della tubazione"), Category(catGeometria)]
        public double K
        {
            // Each read looks up Kcw for the current tipologia (default 1), stores it as K through
            // setVarD and returns what setVarD returns. getTipologia must not be null, because its
            // Nome is read.
            get { return setVarD("K", component.getTipologiaParameter(getTipologia().Nome, "Kcw", 1d)); }
        }

        [SdM(uSdM.mm, uSdM.mm), DisplayName("Spessore dell'isolante"), Description("Spessore dell'isolante termico"), Category(catGeometria)]
        public double iso_spess
        {
            // This follows the same look-up-and-store pattern with the key iso-spess and a default
            // of 0.
            get { return setVarD("iso_spess", component.getTipologiaParameter(getTipologia().Nome, "iso-spess", 0d)); }
        }

        [DisplayName("Accidentalità"), Description("Valore della accidentalità lungo il canale"), Category(catGeometria)]
        public double kconcV
        {
            // Unlike K and iso_spess, this value is stored and read directly from the record.
            get { return getVarD("kconcV"); }
            set { setVar("kconcV", value); }
        }


        [SdM(uSdM.m, uSdM.m), DisplayName("Dislivello"), Description("Dislivello di calcolo"), Category(catGeometria)]
        public double DH
        {
            get { return getVarD("DH"); }
            set { setVar("DH", value); }
        }


        #region FUMI
        [SdM(uSdM.m_sec, uSdM.m_sec), DisplayName("Velocità"), Description("Velocità"), Category(catFumi), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double V_fumi
        {
            // This reads the key "V", while V_aria reads "V_aria".
            get { return getVarD("V"); }
        }

        [DisplayName("Temperatura ingresso"), SdM(uSdM.gradoc, uSdM.gradoc), Description("Temperatura ingresso del fluido nella diramazione"), Category(catFumi), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ti_fumi
        {
            // The temperatures have no setter, so the grid shows them read-only. They hold one
            // scalar each, whereas the vertical duct keeps per-level arrays.
            get { return getVarD("Ti_fumi"); }
        }

        [DisplayName("Temperatura media"), SdM(uSdM.gradoc, uSdM.gradoc), Description("Temperatura media del fluido nella diramazione"), Category(catFumi), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double T_fumi
        {
            get { return getVarD("T_fumi"); }
        }

        [DisplayName("Temperatura uscita"), SdM(uSdM.gradoc, uSdM.gradoc), Description("Temperatura uscita del fluido nella diramazione"), Category(catFumi), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Tu_fumi
        {
            get { return getVarD("Tu_fumi"); }
        }
        #endregion

        #region ARIA
        [SdM(uSdM.m_sec, uSdM.m_sec), DisplayName("Velocità"), Description("Velocità"), Category(catAria), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double V_aria
        {
            // The air block mirrors the smoke block, and getTooltip shows it unless Tipo contains
            // "fumo".
            get { return getVarD("V_aria"); }
        }

        [DisplayName("Temperatura ingresso"), SdM(uSdM.gradoc, uSdM.gradoc), Description("Temperatura ingresso del fluido nella diramazione"), Category(catAria), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ti_aria
        {
            get { return getVarD("Ti_aria"); }
        }

        [DisplayName("Temperatura media"), SdM(uSdM.gradoc, uSdM.gradoc), Description("Temperatura media del fluido nella diramazione"), Category(catAria), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double T_aria
        {
            get { return getVarD("T_aria"); }
        }

        [DisplayName("Temperatura uscita"), SdM(uSdM.gradoc, uSdM.gradoc), Description("Temperatura uscita del fluido nella diramazione"), Category(catAria), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Tu_aria
        {
            get { return getVarD("Tu_aria"); }
        }
        #endregion
    }
}
