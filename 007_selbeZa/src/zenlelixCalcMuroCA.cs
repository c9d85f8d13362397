/*
 * Defines a wall calculation object that keeps its inputs and results as named variables through
 * the base class's getVar/setVar helpers and shows them in a property grid grouped by category.
 * The input properties are the combination, the analysis and check type, the upslope soil, the
 * wall geometry and the surcharge Q; find opens selection lists for the soil, load-condition and
 * combination fields. recalc gathers the seismic options, the chosen combination, the soil and its
 * layers, and two fixed material types, then builds a Muro model with a single combination named
 * C0. It runs Calculate and copies the results back into the read-only properties, dividing loads
 * and unit weights by ten on the way in and multiplying forces and pressures by ten on the way
 * out. getDataEditTemplate picks a template variant from the current analysis and check
 * selections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;

namespace selbeZa
{
    /// <summary>
    /// Every input and result lives in the base object's variable store under the same name as its
    /// property, so the property getters and recalc read and write one shared set of values.
    /// </summary>
    public class csiCalcMuroCA : csiCalcObject
    {

        /// <summary>
        /// Uses index 0 when no index is given.
        /// </summary>
        public csiCalcMuroCA(csiComponent component)
            : base(component, 0)
        {
        }
        public csiCalcMuroCA(csiComponent component, int index)
            : base(component, index)
        {
        }
        public csiCalcMuroCA(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        /// <summary>
        /// After base initialisation, refills the shared combination list from the Descrizione
        /// field of the objects with code 140. These are the same objects that find offers for
        /// Combinazione and that recalc looks up by Descrizione, so the list and the lookup always
        /// use the same key.
        /// </summary>
        public override void init()
        {
            base.init();
            _ListofCombinazioni = this.component.fillStringList(_ListofCombinazioni, 140, "Descrizione", false);
        }
        public override String objectName()
        {
            return "CalcMuroCA";
        }
        public override Int32 csiType()
        {
            return 3281;
        }
        public override Int32 getIcon(Int32 mode)
        {
            return 197;
        }
        public override bool isSingle()
        {
            return true;
        }
        /// <summary>
        /// Builds a suffix from the two selections: "." then 1 for statica or 2 for either sismica
        /// sign, then 1, 2 or 3 for scorrimento, ribaltamento or portanza. For example, statica
        /// with ribaltamento gives ".12" and sismica- with portanza gives ".23". A value that
        /// matches nothing adds no digit, so with no matches the suffix is just ".".
        /// </summary>
        public override String getDataEditTemplate(Int32 mode)
        {
            String filename = component.getDataEditTemplateFilename(this, mode);

            string addon = ".";
            if (Analisi.Equals("statica")) addon += "1";
            else if (Analisi.Equals("sismica+") || Analisi.Equals("sismica-")) addon += "2";
            if (Verifica.Equals("scorrimento")) addon += "1";
            else if (Verifica.Equals("ribaltamento")) addon += "2";
            else if (Verifica.Equals("portanza")) addon += "3";
            // Sets the static filter shared by every csiObject to the selected upslope soil name
            // before the template name is returned, so this call has a side effect beyond
            // returning a string.
            csiObject.filter = TerrenoMonte;

            return ExtPath.AppendTo(filename, addon);
        }
        /// <summary>
        /// The base lookup runs first. If it returned anything other than the incoming value, its
        /// answer wins and the list editors below are never opened.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            string res = base.find(sender, varname, value);
            if (!res.Equals(value)) return res;
            // Both soil fields open the same list, and the chosen object's Nome becomes the field
            // value. That Nome is the key recalc and Falda later use to fetch the soil.
            if (varname.Equals("TerrenoMonte") || varname.Equals("TerrenoFond"))
            {
                csiSondaggio selected = (csiSondaggio)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 175, "", true);
                if (!object.Equals(selected, null)) return selected.Nome;
                // A cancelled or empty selection returns an empty string, which clears the field
                // instead of keeping the old value.
                return "";
            }
            if (varname.Equals("tipoQ"))
            {
                csiCondizioneCarico selected = (csiCondizioneCarico)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 117, "", true);
                if (!object.Equals(selected, null)) return selected.Nome;
                return "";
            }
            if (varname.Equals("Combinazione"))
            {
                // Returns Descrizione rather than Nome because recalc and init key combinations by
                // Descrizione.
                csiCombinazioneCaricoGEO selected = (csiCombinazioneCaricoGEO)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 140, "", true);
                if (!object.Equals(selected, null)) return selected.Descrizione;
                return "";
            }
            // Any other variable name comes back unchanged.
            return value;
        }

        /// <summary>
        /// The list is static, so all instances share it and each call to init replaces it for all
        /// of them. Until init runs, it holds only the "(non assegnato)" placeholder, which is also
        /// the default that the Combinazione getter falls back to.
        /// </summary>
        public static String[] _ListofCombinazioni = { "(non assegnato)" };
        [Editor(typeof(selbeZa.edsFindObjectEditor), typeof(UITypeEditor)),
         Description("Combinazione"),
         Category("A) Generale")]
        public String Combinazione
        {
            get
            {
                // getCheckString is given the first list entry as a fallback, so an unset
                // combination shows the placeholder.
                return getCheckString("Combinazione", _ListofCombinazioni[0]);
            }
            set
            {
                setVar("Combinazione", value);
            }
        }
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor)),
         TypeConverter(typeof(edsMultilineStringConverter)),
         Description("Descrizione del muro"),
         Category("A) Generale")]
        public String Descrizione
        {
            get
            {
                return getVarS("Descrizione");
            }
            set
            {
                setVar("Descrizione", value);
            }
        }

        /// <summary>
        /// Turns Analisi and Verifica into closed drop-down lists: standard values are supported
        /// and exclusive, so free text is not accepted. Any other property gets no list.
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
                if (context.PropertyDescriptor.Name == "Analisi")
                {
                    return new TypeConverter.StandardValuesCollection((ICollection)Muro._ListofAnalisi);
                }
                if (context.PropertyDescriptor.Name == "Verifica")
                {
                    // The drop-down for Verifica uses Muro._ListofVerificaRid, while the getter
                    // below falls back to the first entry of Muro._ListofVerifica.
                    return new TypeConverter.StandardValuesCollection((ICollection)Muro._ListofVerificaRid);
                }
                return null;
            }

        }


        [TypeConverter(typeof(objStringConverter)),
        Description("Tipo di analisi"),
        Category("A) Generale")]
        public String Analisi
        {
            get
            {
                // The first entry of Muro._ListofAnalisi is the default, and getDataEditTemplate
                // and Muro.addCombinazione see the same string.
                return getCheckString("Analisi", Muro._ListofAnalisi[0]);
            }
            set
            {
                setVar("Analisi", value);
            }
        }
        [TypeConverter(typeof(objStringConverter)),
         Description("Tipo di verifica"),
         Category("A) Generale")]
        public String Verifica
        {
            get
            {
                // The value chosen here also decides, at the end of recalc, which of ktt, krr or
                // kqq is copied into k.
                return getCheckString("Verifica", Muro._ListofVerifica[0]);
            }
            set
            {
                setVar("Verifica", value);
            }
        }

        [Editor(typeof(selbeZa.edsFindObjectEditor), typeof(UITypeEditor)),
         DisplayName("Terreno di monte"),
         Description("Terreno di monte"),
         Category("B) Caratteristiche del terreno")]
        public String TerrenoMonte
        {
            get
            {
                return getVarS("TerrenoMonte");
            }
            set
            {
                setVar("TerrenoMonte", value);
            }
        }
        /// <summary>
        /// Read-only text computed on each read from the soil named in TerrenoMonte.
        /// </summary>
        [Description("Caratteristiche della falda"),
        Category("B) Caratteristiche del terreno")]
        public String Falda
        {
            get
            {
                String s = "Assente";
                // When the soil is not found or has no water table, the text stays "Assente". Zw
                // is formatted with ToString and the current culture. The text is stored through
                // setVarS, and whatever that call returns is what the getter returns.
                csiSondaggio terreno = (csiSondaggio)component.getObject(175, "Nome", TerrenoMonte);
                if (!object.Equals(terreno, null) && terreno.Falda) s = "Falda a profondità " + terreno.Zw.ToString() + " metri";
                return setVarS("Falda", s);
            }
        }

        [SdMAttribute(uSdM.m, uSdM.ft),
        DisplayName("Altezza muro"),
        Description("Altezza muro (solo paramento)"),
        Category("C) Geometria del muro")]
        public double H
        {
            get
            {
                return getVarD("H");
            }
            set
            {
                setVar("H", value);
            }
        }
        [SdMAttribute(uSdM.m, uSdM.ft),
        DisplayName("Spessore muro"),
        Description("Spessore del muro"),
        Category("C) Geometria del muro")]
        public double sp_muro
        {
            get
            {
                return getVarD("sp_muro");
            }
            set
            {
                setVar("sp_muro", value);
            }
        }
        [SdMAttribute(uSdM.m, uSdM.ft),
        DisplayName("Altezza fondazione"),
        Description("Altezza della fondazione"),
        Category("C) Geometria del muro")]
        public double Hfond
        {
            get
            {
                return getVarD("Hfond");
            }
            set
            {
                setVar("Hfond", value);
            }
        }
        [SdMAttribute(uSdM.m, uSdM.ft),
        DisplayName("Lunghezza fondazione di monte"),
        Description("Lunghezza della fondazione a monte"),
        Category("C) Geometria del muro")]
        public double Lmonte
        {
            get
            {
                return getVarD("Lmonte");
            }
            set
            {
                setVar("Lmonte", value);
            }
        }
        [SdMAttribute(uSdM.m, uSdM.ft),
        DisplayName("Lunghezza fondazione di valle"),
        Description("Lunghezza della fondazione a valle"),
        Category("C) Geometria del muro")]
        public double Lvalle
        {
            get
            {
                return getVarD("Lvalle");
            }
            set
            {
                setVar("Lvalle", value);
            }
        }
        [SdMAttribute(uSdM.m, uSdM.ft),
        DisplayName("Lunghezza fondazione"),
        Description("Lunghezza complessiva della fondazione"),
        Category("C) Geometria del muro")]
        public double Lfond
        {
            // Total foundation length is derived, not entered: for example, Lmonte 1.2 plus Lvalle
            // 0.8 plus sp_muro 0.4 gives 2.4. The sum is written back through setVarD on every
            // read.
            get
            {
                return setVarD("Lfond", Lmonte + Lvalle + sp_muro);
            }
        }

        [SdMAttribute(uSdM.kN_mq, uSdM.kN_mq),
        DisplayName("Q terrapieno"),
        Description("Carico distribuito sul terrapieno"),
        Category("D) Azioni e carichi")]
        public double Q
        {
            get
            {
                // Only values greater than zero reach the calculation; recalc adds no load when Q
                // is zero or negative.
                return getVarD("Q");
            }
            set
            {
                setVar("Q", value);
            }
        }

        /// <summary>
        /// This and the properties below have no setter, so the grid shows them read-only; they
        /// change only when recalc writes the matching variable. ka and ksisma are copied without
        /// scaling.
        /// </summary>
        [DecimalAttribute(3),
        TypeConverter(typeof(edsLibraryDoubleConverter)),
        Description("Coeff. spinta attiva statiche"),
        Category("K) Coeff. di Spinta")]
        public double ka
        {
            get
            {
                return getVarD("ka");
            }
        }
        [DecimalAttribute(3),
        TypeConverter(typeof(edsLibraryDoubleConverter)),
        Description("Coeff. spinta attiva in condizioni sismiche"),
        Category("K) Coeff. di Spinta")]
        public double ksisma
        {
            get
            {
                return getVarD("ksisma");
            }
        }

        /// <summary>
        /// Stored as ten times the value Muro returns; for example, a Gm of 15 from the calculation
        /// is shown as 150.
        /// </summary>
        [SdMAttribute(uSdM.kN, uSdM.kN),
         DisplayName("Peso muro"),
         Description("Peso del muro"),
         Category("P) Pesi"),
         TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Gm
        {
            get
            {
                return getVarD("Gm");
            }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN),
         DisplayName("Peso terreno"),
         Description("Peso del terreno stabilizzante"),
         Category("P) Pesi"),
         TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ppt
        {
            get
            {
                return getVarD("Ppt");
            }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN),
         DisplayName("Peso sovraccarico"),
         Description("Peso del sovraccarico stabilizzante"),
         Category("P) Pesi"),
         TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ppq
        {
            get
            {
                return getVarD("Ppq");
            }
        }

        /// <summary>
        /// The four inertia components are scaled by ten in recalc, like the weights.
        /// </summary>
        [SdMAttribute(uSdM.kN, uSdM.kN),
         DisplayName("Inerzia muro verticale"),
         Description("Componente verticale dell'inerzia del muro"),
         Category("I) Inerzie"),
         TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double InerziaGmV
        {
            get
            {
                return getVarD("InerziaGmV");
            }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN),
         DisplayName("Inerzia terrapieno verticale"),
         Description("Componente verticale dell'inerzia del terrapieno"),
         Category("I) Inerzie"),
         TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double InerziaPptV
        {
            get
            {
                return getVarD("InerziaPptV");
            }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN),
         DisplayName("Inerzia muro orizzontale"),
         Description("Componente orizzontale dell'inerzia del muro"),
         Category("I) Inerzie"),
         TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double InerziaGmH
        {
            get
            {
                return getVarD("InerziaGmH");
            }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN),
         DisplayName("Inerzia terrapieno orizzontale"),
         Description("Componente orizzontale dell'inerzia del terrapieno"),
         Category("I) Inerzie"),
         TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double InerziaPptH
        {
            get
            {
                return getVarD("InerziaPptH");
            }
        }

        /// <summary>
        /// Every horizontal and vertical thrust component in this group and the next is Muro's
        /// value multiplied by ten.
        /// </summary>
        [SdMAttribute(uSdM.kN, uSdM.kN),
         DisplayName("Spinta terreno"),
         Description("Componente orizzontale spinta del terreno"),
         Category("S.1) Componente orizzontale spinte"),
         TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SpintaT_H
        {
            get
            {
                return getVarD("SpintaT_H");
            }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN),
         DisplayName("Spinta sovraccarico"),
         Description("Componente orizzontale spinta del sovraccarico"),
         Category("S.1) Componente orizzontale spinte"),
         TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SpintaQ_H
        {
            get
            {
                return getVarD("SpintaQ_H");
            }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN),
         DisplayName("Spinta coesione"),
         Description("Componente orizzontale spinta coesione"),
         Category("S.1) Componente orizzontale spinte"),
         TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SpintaC_H
        {
            get
            {
                return getVarD("SpintaC_H");
            }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN),
         DisplayName("Spinta negativa"),
         Description("Componente orizzontale spinta negativa"),
         Category("S.1) Componente orizzontale spinte"),
         TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SpintaN_H
        {
            get
            {
                return getVarD("SpintaN_H");
            }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN),
         DisplayName("Spinta attiva"),
         Description("Componente orizzontale spinta attiva"),
         Category("S.1) Componente orizzontale spinte"),
         TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SpintaA_H
        {
            get
            {
                return getVarD("SpintaA_H");
            }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN),
         DisplayName("Spinta idrostatica"),
         Description("Spinta idrostatica"),
         Category("S.1) Componente orizzontale spinte"),
         TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SpintaW_H
        {
            get
            {
                return getVarD("SpintaW_H");
            }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN),
         DisplayName("Spinta sismica"),
         Description("Componente orizzontale spinta sismica"),
         Category("S.1) Componente orizzontale spinte"),
         TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SpintaS_H
        {
            get
            {
                return getVarD("SpintaS_H");
            }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN),
         DisplayName("Spinta globale"),
         Description("Componente orizzontale spinta globale"),
         Category("S.1) Componente orizzontale spinte"),
         TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SpintaG_H
        {
            get
            {
                return getVarD("SpintaG_H");
            }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN),
         DisplayName("Spinta terreno"),
         Description("Componente verticale spinta del terreno"),
         Category("S.2) Componente verticale spinte"),
         TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SpintaT_V
        {
            get
            {
                return getVarD("SpintaT_V");
            }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN),
         DisplayName("Spinta sovraccarico"),
         Description("Componente verticale spinta del sovraccarico"),
         Category("S.2) Componente verticale spinte"),
         TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SpintaQ_V
        {
            get
            {
                return getVarD("SpintaQ_V");
            }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN),
         DisplayName("Spinta coesione"),
         Description("Componente verticale spinta coesione"),
         Category("S.2) Componente verticale spinte"),
         TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SpintaC_V
        {
            get
            {
                return getVarD("SpintaC_V");
            }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN),
         DisplayName("Spinta negativa"),
         Description("Componente verticale spinta negativa"),
         Category("S.2) Componente verticale spinte"),
         TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SpintaN_V
        {
            get
            {
                return getVarD("SpintaN_V");
            }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN),
         DisplayName("Spinta attiva"),
         Description("Componente verticale spinta attiva"),
         Category("S.2) Componente verticale spinte"),
         TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SpintaA_V
        {
            get
            {
                return getVarD("SpintaA_V");
            }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN),
         DisplayName("Spinta sismica"),
         Description("Componente verticale spinta sismica"),
         Category("S.2) Componente verticale spinte"),
         TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SpintaS_V
        {
            get
            {
                return getVarD("SpintaS_V");
            }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN),
         DisplayName("Spinta globale"),
         Description("Componente verticale spinta globale"),
         Category("S.2) Componente verticale spinte"),
         TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SpintaG_V
        {
            get
            {
                return getVarD("SpintaG_V");
            }
        }

        /// <summary>
        /// N and T are copied from Snv and Taglio, both multiplied by ten.
        /// </summary>
        [SdMAttribute(uSdM.kN, uSdM.kN),
         DisplayName("N"),
         Description("Risultante delle forze verticali"),
         Category("T.1) Risultanti"),
         TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Snv
        {
            get
            {
                return getVarD("Snv");
            }
        }
        [SdMAttribute(uSdM.kN, uSdM.kN),
         Description("T"),
         Category("T.1) Risultanti"),
         TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Taglio
        {
            get
            {
                return getVarD("Taglio");
            }
        }

        /// <summary>
        /// QQ1 and QQ2 are multiplied by ten, the same factor Q is divided by when it goes in. For
        /// example, a Q of 20 enters Muro as 2, and a pressure of 3.5 returned by Muro is shown as
        /// 35.
        /// </summary>
        [SdMAttribute(uSdM.kN_mq, uSdM.kN_mq),
         DisplayName("Pressione max"),
         Description("Pressione max sul terreno di fondazione\r\nverifica portanza"),
         Category("T.2) Pressioni sul terreno di fondazione"),
         TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double QQ1
        {
            get
            {
                return getVarD("QQ1");
            }
        }
        [SdMAttribute(uSdM.kN_mq, uSdM.kN_mq),
         DisplayName("Pressione min"),
         Description("Pressione min sul terreno di fondazione\r\nverifica portanza"),
         Category("T.2) Pressioni sul terreno di fondazione"),
         TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double QQ2
        {
            get
            {
                return getVarD("QQ2");
            }
        }

        /// <summary>
        /// Copied without scaling, like ka and ksisma.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft),
         DisplayName("Altezza critica"),
         Description("Altezza critica in caso di presenza di coesione"),
         Category("V) Verifiche"),
         TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double AltezzaC
        {
            get
            {
                return getVarD("AltezzaC");
            }
        }
        /// <summary>
        /// Rd and Ed are both multiplied by ten, so their ratio is the same as inside Muro.
        /// </summary>
        [Description("Resistenza di progetto"),
         Category("V) Verifiche"),
         TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Rd
        {
            get
            {
                return getVarD("Rd");
            }
        }
        [Description("Azione di progetto"),
         Category("V) Verifiche"),
         TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ed
        {
            get
            {
                return getVarD("Ed");
            }
        }
        /// <summary>
        /// Set only when Verifica is scorrimento, ribaltamento or portanza, from ktt, krr or kqq
        /// respectively. With any other value, k keeps whatever was stored before.
        /// </summary>
        [DisplayName("Coefficiente di Sicurezza"),
         Description("Coefficiente di sicurezza per la verifica"),
         Category("V) Verifiche"),
         TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double k
        {
            get
            {
                return getVarD("k");
            }
        }

        /// <summary>
        /// These strings repeat the Category names used in the attributes above.
        /// </summary>
        private const string catTerreno = "B) Caratteristiche del terreno";
        private const string catGeometriaMuro = "C) Geometria del muro";
        private const string catCarichi = "D) Azioni e carichi";
        private const string catKSpinte = "K) Coeff. di Spinta";
        private const string catInerzie = "I) Inerzie";
        private const string catPesi = "P) Pesi";
        private const string catSpinteH = "S.1) Componente orizzontale spinte";
        private const string catSpinteV = "S.2) Componente verticale spinte";
        private const string catRisultanti = "T.1) Risultanti";
        private const string catPressioniFondazione = "T.2) Pressioni sul terreno di fondazione";
        private const string catVerifiche = "V) Verifiche";

        public bool bStart = true;
        public override bool recalc(string name)
        {
            if (name.Equals("@create")) return true;

            // Fetches the seismic options object with code 3114 and index 1; recalc stops if it is
            // absent.
            csiNTC18Sisma sisma = (csiNTC18Sisma)component.getObject(3114, 1);
            if (object.Equals(sisma, null))
            {
                csiActionCommand.ShowMessage(component, this, "Opzioni sisma non assegnate");
                return true;
            }

            // Looks the combination up by Descrizione, the key that find and init use for this
            // field.
            csiCombinazioneCaricoGEO comb = (csiCombinazioneCaricoGEO)component.getObject(140, "Descrizione", Combinazione);
            if (object.Equals(comb, null))
            {
                csiActionCommand.ShowMessage(component, this, "Combinazione non assegnata");
                return true;
            }

            csiSondaggio terreno = (csiSondaggio)component.getObject(175, "Nome", TerrenoMonte);
            if (object.Equals(terreno, null))
            {
                csiActionCommand.ShowMessage(component, this, "Terreno di monte non assegnato");
                return true;
            }

            Muro muro = new Muro(true);
            muro.Hpar = this.H;
            muro.Lm = this.Lmonte;
            muro.Lv = this.Lvalle;
            // All four foundation heights take the single Hfond value, and the wall thickness is
            // used as Lsommita.
            muro.Hestm = muro.Hintm = muro.Hestv = muro.Hintv = this.Hfond;
            muro.Lsommita = this.sp_muro;

            if (terreno.Falda)
            {
                // Water height is measured up from the base of the foundation. For example, H 4
                // plus Hfond 0.6 minus Zw 1.6 gives hw 3.0. Without a water table, hw is left as
                // the Muro constructor set it.
                muro.hw = muro.Hpar + muro.Hestm - terreno.Zw;
            }

            csiStratoTerreno st = null;
            csiObject[] strati = component.getObjects(134, "Sondaggio", terreno.Nome);
            if (object.Equals(strati, null) || strati.Length == 0)
            {
                csiActionCommand.ShowMessage(component, this, "Strati non presenti");
                return true;
            }

            // Layers are cleared first, so repeated calls do not stack the soil profile.
            muro.Strati.Clear();
            for (int j = 1; j <= strati.Length; j++)
            {
                st = (csiStratoTerreno)strati[j - 1];
                // Each layer's s must be at least wall height plus foundation height. For example,
                // with H 3 and Hfond 0.5, any layer with s below 3.5 stops the calculation with
                // the message.
                if (st.s < muro.Hpar + muro.Hestm)
                {
                    csiActionCommand.ShowMessage(component, this, "Il terreno deve avere il primo strato maggiore dell'altezza del muro");
                    return true;
                }
                // Unit weight and c are divided by ten (for example, gamma 19 becomes 1.9),
                // matching the factor of ten applied to the results.
                muro.Strati.Add(new Muro.StratoTerreno(st.s, st.gamma / 10, st.c * 0.1, st.fi, st.delta));
            }

            strati = component.getObjects(134, "Sondaggio", terreno.Nome);
            if (object.Equals(strati, null) || strati.Length == 0)
            {
                csiActionCommand.ShowMessage(component, this, "Strati non presenti");
                return true;
            }
            // The first layer returned for the soil also serves as the foundation layer, with the
            // same scaling applied.
            st = (csiStratoTerreno)strati[0];
            muro.StratoFond = new Muro.StratoTerreno(st.s, st.gamma / 10, st.c * 0.1, st.fi, st.delta);

            if (Q > 0)
            {
                // The surcharge is scaled by the same factor of ten and added as a single uniform
                // variable load named "Q".
                muro.Carichi.Add(new Muro.Carico(Muro.TipoAzione.variabile, Muro.TipoFormaCarico.uniforme, "Q", Q/10, 0, 0));
            }

            // Registers one combination named "C0", built from the check and analysis strings and
            // the combination and seismic parameters. The results are read back later under this
            // same name, so the two names must match.
            muro.addCombinazione("C0", this.Verifica, this.Analisi, comb.getParameters(), sisma.getParameters());

            // The material types are fixed to C20_25 and B450C from their libraries. The
            // properties shown here do not let the user choose them.
            csiTipo tipocls = component.getTipo("Calcestruzzi", "C20_25");
            csiTipo acci = component.getTipo("Acciai.ca", "B450C");
            if (object.Equals(tipocls, null))
            {
                csiActionCommand.ShowMessage(component, this, "Calcestruzzo non presente");
                return true;
            }
            if (object.Equals(acci, null))
            {
                csiActionCommand.ShowMessage(component, this, "Acciaio non presente");
                return true;
            }
            muro.Cls = tipocls.getParameters();
            muro.Acciaio = acci.getParameters();
            try
            {
                // Calculate runs only after geometry, layers, loads, combination and materials are
                // all set. Any exception it or the result copying throws is caught below.
                muro.Calculate();

                csiParameter.ParametersList pl = muro.getParametersCombinazione("C0");
                // When no parameter list exists for C0, no result variables are written, and the
                // previous values stay in place.
                if (!object.Equals(pl, null))
                {
                    setVar("ka", pl.get("ka"));
                    setVar("ksisma", pl.get("ksisma"));
                    setVar("Gm", pl.get("Gm")*10); 
                    setVar("Ppt", pl.get("Ppt")*10); 
                    setVar("Ppq", pl.get("Ppq")*10); 
                    setVar("InerziaGmV", pl.get("InerziaGmV")*10);
                    setVar("InerziaPptV", pl.get("InerziaPptV")*10);
                    setVar("InerziaGmH", pl.get("InerziaGmH")*10);
                    setVar("InerziaPptH", pl.get("InerziaPptH")*10);
                    setVar("SpintaT_H", pl.get("SpintaT_H")*10);
                    setVar("SpintaQ_H", pl.get("SpintaQ_H")*10);
                    setVar("SpintaC_H", pl.get("SpintaC_H")*10);
                    setVar("SpintaN_H", pl.get("SpintaN_H")*10);
                    setVar("SpintaA_H", pl.get("SpintaA_H")*10);
                    setVar("SpintaW_H", pl.get("SpintaW_H")*10);
                    setVar("SpintaS_H", pl.get("SpintaS_H")*10);
                    setVar("SpintaG_H", pl.get("SpintaG_H")*10);

                    setVar("SpintaT_V", pl.get("SpintaT_V")*10);
                    setVar("SpintaQ_V", pl.get("SpintaQ_V")*10);
                    setVar("SpintaC_V", pl.get("SpintaC_V")*10);
                    setVar("SpintaN_V", pl.get("SpintaN_V")*10);
                    setVar("SpintaA_V", pl.get("SpintaA_V")*10);
                    setVar("SpintaS_V", pl.get("SpintaS_V")*10);
                    setVar("SpintaG_V", pl.get("SpintaG_V")*10);

                    setVar("Snv", pl.get("Snv")*10);
                    setVar("Taglio", pl.get("Taglio")*10);

                    setVar("QQ1", pl.get("QQ1")*10);
                    setVar("QQ2", pl.get("QQ2")*10);

                    setVar("AltezzaC", pl.get("AltezzaC"));

                    setVar("Rd", pl.get("Rd")*10);
                    setVar("Ed", pl.get("Ed")*10);
                    if (Verifica.Equals("scorrimento")) setVar("k", pl.get("ktt"));
                    else if (Verifica.Equals("ribaltamento")) setVar("k", pl.get("krr"));
                    else if (Verifica.Equals("portanza")) setVar("k", pl.get("kqq"));
                }
            }
            catch (Exception ex)
            {
                csiActionCommand.ShowMessage(component, this, ex.Message);
                return false;
            }

            // The log is written only when recalc gets past the calculation without an exception.
            // Its path is the temp folder plus the active file name with "-Muro.log" appended.
            muro.SaveLog(component.getTempPath() + component.getActiveFileName(2) + "-Muro.log");

            return true;
        }
    }
}
