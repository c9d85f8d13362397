/*
 * Stores one load combination of a retaining wall (paratia) analysis as a data row of object type
 * 503. Its inputs are the name, analysis kind, check kind and linked GEO load combination; its
 * results are thrust coefficients, weights, inertias, thrust components, resultants, foundation
 * pressures and check values, all exposed as read-only getters over named vars. The static add
 * method builds a row, applies defaults and registers it with the component. init fills the shared
 * combination list that the Combinazione getter falls back on. getHideProperties trims the
 * property grid to what applies, reading the analysis and check kind plus the wall object and its
 * linked rows, while reset zeroes the result vars through setVar.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class zenlelixCombinazioneParatia : zenlelixObject
    {
        public static string[] _ListofAnalisi;
        /// <summary>
        /// Shared by every instance and replaced on each init call. It is filled from the
        /// Descrizione field of type 140 objects, and its first entry becomes the default for
        /// Combinazione.
        /// </summary>
        public static string[] _ListofCombinazioni;

        /// <summary>
        /// Category labels for the result groups. Their leading codes make the groups fall in the
        /// order A, I, K, P, S.1, S.2, T.1, T.2, V when categories are sorted as text, with the
        /// inputs under A) Generale first.
        /// </summary>
        private const string catKSpinte = "K) Coeff. di Spinta";
        private const string catInerzie = "I) Inerzie";
        private const string catPesi = "P) Pesi";
        private const string catSpinteH = "S.1) Componente orizzontale spinte";
        private const string catSpinteV = "S.2) Componente verticale spinte";
        private const string catRisultanti = "T.1) Risultanti";
        private const string catPressioniFondazione = "T.2) Pressioni sul terreno di fondazione";
        private const string catVerifiche = "V) Verifiche";

        /// <summary>
        /// Skips init, so the shared combination list is not refreshed, and the index is fixed at
        /// 0. add uses this form and prepares the row itself with createDataRow and setDefault.
        /// </summary>
        public zenlelixCombinazioneParatia(zenlelixComponent component) : base(component, 0) { }
        public zenlelixCombinazioneParatia(zenlelixComponent component, int index) : base(component, index) { init(); }
        /// <summary>
        /// With bInit false this gives the same setup as the one-argument form, but with a chosen
        /// index.
        /// </summary>
        public zenlelixCombinazioneParatia(zenlelixComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        /// <summary>
        /// Runs the base defaults first, then stores Disabilitato as false, so a new combination
        /// starts enabled.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            Disabilitato = false;
        }

        public override void init()
        {
            base.init();
            // The static array is rebuilt on every init, so all instances see the type 140
            // descriptions as of the latest call, whichever instance made it.
            _ListofCombinazioni = component.fillStringList(_ListofCombinazioni, 140, "Descrizione", false);
        }

        public override String objectName()
        {
            return "CombinazioneParatia";
        }

        /// <summary>
        /// Type code 503 is the key getCheck uses to count rows of this kind when testing for a
        /// duplicate name.
        /// </summary>
        public override int zenlelixType()
        {
            return 503;
        }

        /// <summary>
        /// Checks run in this order. On insert, a name already held by a type 503 row fails first.
        /// In any mode an empty name then fails, and otherwise the check passes. Outside insert
        /// mode the duplicate count is not taken at all.
        /// </summary>
        public override zenlelixCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && component.getDataCount(zenlelixType(), "Nome", Nome) > 0)
                return zenlelixCheck.getFalse("Nome già utilizzato");
            else if (Nome.Equals(""))
                return zenlelixCheck.getFalse("Nome non assegnato");
            else
                return zenlelixCheck.getTrue();
        }

        /// <summary>
        /// Handles the find editor. For Combinazione it opens a selection list of type 140 objects
        /// and returns the picked object's Nome, or an empty string when nothing is returned. For
        /// any other variable the current value comes back unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Combinazione"))
            {
                zenlelixCombinazioneCaricoGEO combinazioneCaricoGEO =
                    (zenlelixCombinazioneCaricoGEO)zenlelixActionCommand.SelectByListEditor(component, this,
                        "Seleziona da lista", 140, "", true);
                if (combinazioneCaricoGEO != null)
                    return combinazioneCaricoGEO.Nome;
                else
                    return "";
            }
            else
                return value;
        }

        public override String[] getHideProperties()
        {
            List<string> hideProperties = new List<string>(base.getHideProperties());
            // These five are hidden in every case, on top of whatever the base class hides.
            hideProperties.AddRange(new string[] { "AltezzaC", "QQ1", "QQ2", "SpintaN_H", "SpintaN_V" });

            bool bFaldaMonte = false;
            bool bFaldaValle = false;
            int LinkCount = 0;
            // The wall is read as the type 651 object at index 1. When it is null, both water
            // flags stay false and LinkCount stays 0, so the water and surcharge thrusts are
            // hidden as well.
            zenlelixParatia paratia = (zenlelixParatia)component.getObject(651, 1);
            if (paratia != null)
            {
                // A water table counts as present on a side unless its value is exactly Assente;
                // the comparison is case-sensitive.
                bFaldaMonte = !paratia.FaldaMonte.Equals("Assente");
                bFaldaValle = !paratia.FaldaValle.Equals("Assente");
                // Counts type 136 rows whose Link equals the wall's link. A count of zero hides
                // the surcharge thrust components and Ppq below.
                LinkCount = component.getDataCount(136, "Link", paratia.getLink());
            }

            // Only an Analisi of exactly statica hides the inertia, ksisma and seismic thrust
            // properties; any other value leaves them visible.
            if (Analisi == "statica")
                hideProperties.AddRange(new string[] { "InerziaGmV", "InerziaGmH", "InerziaPptV", "InerziaPptH", "ksisma", "SpintaS_H", "SpintaS_V" });

            // For the ribaltamento check only Rd and Ed are hidden; k stays visible.
            if (Verifica == "ribaltamento")
                hideProperties.AddRange(new string[] { "Rd", "Ed" });

            // Both sides must lack a water table for the water thrusts to be hidden; one present
            // side keeps them shown.
            if (!bFaldaMonte && !bFaldaValle)
                hideProperties.AddRange(new string[] { "SpintaW_H", "SpintaW_V" });

            if (LinkCount == 0)
                hideProperties.AddRange(new string[] { "SpintaQm_H", "SpintaQm_V", "SpintaQv_H", "SpintaQv_V", "Ppq" });

            // Example: with Analisi statica, Verifica ribaltamento and no wall object, the result
            // is the base list plus 5 + 7 + 2 + 2 + 5 = 21 names. Names are appended without
            // removing duplicates.
            return hideProperties.ToArray();
        }

        /// <summary>
        /// Creates and registers a new combination. createDataRow runs before setDefault and the
        /// setters, which all write through setVar. The Nome setter still applies its primary key
        /// check, so a duplicate name is not stored and showPrimaryKey is called instead.
        /// </summary>
        public static zenlelixCombinazioneParatia add(zenlelixComponent component, String Nome, String Verifica, String Analisi, String comb)
        {
            zenlelixCombinazioneParatia combinazione = new zenlelixCombinazioneParatia(component);
            combinazione.createDataRow();
            combinazione.setDefault();
            combinazione.Nome = Nome;
            combinazione.Verifica = Verifica;
            combinazione.Analisi = Analisi;
            combinazione.Combinazione = comb;
            component.addNewObject(combinazione);
            return combinazione;
        }

        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            // Only command 1 in mode 0 is changed: its shown columns become the four inputs plus
            // the three check results Rd, Ed and k. Every other command passes through untouched,
            // and the same object is returned.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;Analisi;Verifica;Combinazione;Rd;Ed;k";
            }
            return ac;
        }

        public override zenlelixParameter.ParametersList getParameters()
        {
            zenlelixParameter.ParametersList parameters = new zenlelixParameter.ParametersList(Nome);

            // Looks up the type 140 combination whose Nome equals this row's Combinazione. When
            // found, its parameters are returned in place of the local list; otherwise the caller
            // gets an empty list named after this combination.
            zenlelixCombinazioneCaricoGEO comb = (zenlelixCombinazioneCaricoGEO)component.getObject(
                140, "Nome", Combinazione);

            if (comb != null) return comb.getParameters(); else return parameters;
        }

        // imposto a zero tutti i risultati della combinazione
        public void reset()
        {
            // coefficienti di spinta
            setVar("ka", 0);
            setVar("kp", 0);
            setVar("ksisma", 0);

            // pesi
            setVar("Gm", 0);
            setVar("Ppt", 0);

            // inerzie dovute allo sisma
            setVar("InerziaGmV", 0);
            setVar("InerziaPptV", 0);
            setVar("InerziaGmH", 0);
            setVar("InerziaPptH", 0);

            // spinta orizzontale
            setVar("SpintaTm_H", 0);
            setVar("SpintaTv_H", 0);
            setVar("SpintaQm_H", 0);
            setVar("SpintaQv_H", 0);
            setVar("SpintaC_H", 0);
            setVar("SpintaA_H", 0);
            setVar("SpintaP_H", 0);
            setVar("SpintaW_H", 0); // falda
            setVar("SpintaS_H", 0); // sisma
            setVar("SpintaG_H", 0); // globale

            // spinta verticale
            setVar("SpintaTm_V", 0);
            setVar("SpintaTv_V", 0);
            setVar("SpintaQm_V", 0);
            setVar("SpintaQv_V", 0);
            setVar("SpintaC_V", 0);
            setVar("SpintaA_V", 0);
            setVar("SpintaP_V", 0);
            setVar("SpintaS_V", 0); // sisma
            setVar("SpintaG_V", 0); // globale

            // risultanti
            setVar("Snv", 0);
            setVar("Taglio", 0);

            // verifiche di portanza
            setVar("QQ1", 0);
            setVar("QQ2", 0);

            // verifiche globali
            setVar("Rd", 0);
            setVar("Ed", 0);
            setVar("k", 0);
        }

        [Description("Nome")]
        [Category("A) Generale")]
        [Position(1, 1, 1)]
        public String Nome
        {
            get { return getVarS("Nome"); }
            set
            {
                // Nome is the primary key. A value failing checkPrimaryKey is not stored and
                // showPrimaryKey is called, so the previous name stays.
                if (checkPrimaryKey("Nome", value))
                    setVar("Nome", value);
                else
                    showPrimaryKey("Nome");
            }
        }

        [Description("Abilita/Disabilita la combinazione")]
        [Category("A) Generale")]
        [Extended(true)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Disabilitato
        {
            get
            {
                // Stored text of "0" or an empty string reads as enabled without calling getVarB;
                // for example, a row with no Disabilitato value yet reads false. Any other text is
                // passed to getVarB.
                string v = getVarS("Disabilitato");
                if (v.Equals("0") || v.Equals(""))
                    return false;
                else
                    return getVarB("Disabilitato");
            }
            set { setVar("Disabilitato", value); }
        }

        [Description("Tipo di analisi")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Analisi
        {
            // The first entry of Paratia._ListofAnalisi is the default passed to getCheckString.
            // getHideProperties compares the result with statica.
            get { return getCheckString("Analisi", Paratia._ListofAnalisi[0]); }
            set { setVar("Analisi", value); }
        }

        [Description("Tipo di verifica")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Verifica
        {
            // The first entry of Paratia._ListofVerifica is the default passed to getCheckString.
            // getHideProperties compares the result with ribaltamento.
            get { return getCheckString("Verifica", Paratia._ListofVerifica[0]); }
            set { setVar("Verifica", value); }
        }

        [Description("Combinazione")]
        [Category("A) Generale")]
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public String Combinazione
        {
            get
            {
                // The first shared entry is used as the default only when the list is non-null and
                // non-empty. This way an instance built before any init call never indexes a null
                // or empty array and reads the stored text directly.
                if (_ListofCombinazioni != null && _ListofCombinazioni.Length > 0)
                    return getCheckString("Combinazione", _ListofCombinazioni[0]);
                else
                    return getVarS("Combinazione");
            }
            set { setVar("Combinazione", value); }
        }

        /// <summary>
        /// This and the result properties below have getters only. Their values are written by name
        /// through setVar, as reset does, and are read back as doubles with getVarD.
        /// </summary>
        [DisplayName("Coeff. spinta attiva statica")]
        [Description("Coeff. spinta attiva in condizioni statiche")]
        [Category(catKSpinte)]
        [Decimal(3)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ka
        {
            get { return getVarD("ka"); }
        }

        [DisplayName("Coeff. spinta passiva statica")]
        [Description("Coeff. spinta passiva in condizioni statiche")]
        [Category(catKSpinte)]
        [Decimal(3)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double kp
        {
            get { return getVarD("kp"); }
        }

        [DisplayName("Coeff. spinta attiva sismica")]
        [Description("Coeff. spinta attiva in condizioni sismiche")]
        [Category(catKSpinte)]
        [Decimal(3)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ksisma
        {
            get { return getVarD("ksisma"); }
        }

        /// <summary>
        /// The force results in this and the following groups pass uSdM.kN as both SdM arguments.
        /// </summary>
        [DisplayName("Peso paratia")]
        [Description("Peso della paratia")]
        [Category(catPesi)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double Gm
        {
            get { return getVarD("Gm"); }
        }

        [DisplayName("Peso terreno")]
        [Description("Peso del terreno stabilizzante")]
        [Category(catPesi)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double Ppt
        {
            get { return getVarD("Ppt"); }
        }

        /// <summary>
        /// Hidden when no type 136 row is linked to the wall. reset does not zero it.
        /// </summary>
        [DisplayName("Peso sovraccarico")]
        [Description("Peso del sovraccarico stabilizzante")]
        [Category(catPesi)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double Ppq
        {
            get { return getVarD("Ppq"); }
        }

        /// <summary>
        /// The four inertia properties are hidden when Analisi is statica.
        /// </summary>
        [DisplayName("Inerzia paratia verticale")]
        [Description("Componente verticale dell'inerzia della paratia")]
        [Category(catInerzie)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double InerziaGmV
        {
            get { return getVarD("InerziaGmV"); }
        }

        [DisplayName("Inerzia terrapieno verticale")]
        [Description("Componente verticale dell'inerzia del terrapieno")]
        [Category(catInerzie)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double InerziaPptV
        {
            get { return getVarD("InerziaPptV"); }
        }

        [DisplayName("Inerzia paratia orizzontale")]
        [Description("Componente orizzontale dell'inerzia della paratia")]
        [Category(catInerzie)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double InerziaGmH
        {
            get { return getVarD("InerziaGmH"); }
        }

        [DisplayName("Inerzia terrapieno orizzontale")]
        [Description("Componente orizzontale dell'inerzia del terrapieno")]
        [Category(catInerzie)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double InerziaPptH
        {
            get { return getVarD("InerziaPptH"); }
        }

        [DisplayName("Spinta terreno monte")]
        [Description("Componente orizzontale spinta del terreno di monte")]
        [Category(catSpinteH)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double SpintaTm_H
        {
            get { return getVarD("SpintaTm_H"); }
        }

        [DisplayName("Spinta terreno valle")]
        [Description("Componente orizzontale spinta del terreno di valle")]
        [Category(catSpinteH)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double SpintaTv_H
        {
            get { return getVarD("SpintaTv_H"); }
        }

        [DisplayName("Spinta sovraccarico a monte")]
        [Description("Componente orizzontale spinta del sovraccarico a monte")]
        [Category(catSpinteH)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double SpintaQm_H
        {
            get { return getVarD("SpintaQm_H"); }
        }

        [DisplayName("Spinta sovraccarico a valle")]
        [Description("Componente orizzontale spinta del sovraccarico a valle")]
        [Category(catSpinteH)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double SpintaQv_H
        {
            get { return getVarD("SpintaQv_H"); }
        }

        [DisplayName("Spinta coesione")]
        [Description("Componente orizzontale spinta coesione")]
        [Category(catSpinteH)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double SpintaC_H
        {
            get { return getVarD("SpintaC_H"); }
        }

        /// <summary>
        /// Always hidden by getHideProperties, together with SpintaN_V.
        /// </summary>
        [DisplayName("Spinta negativa")]
        [Description("Componente orizzontale spinta negativa")]
        [Category(catSpinteH)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double SpintaN_H
        {
            get { return getVarD("SpintaN_H"); }
        }

        [DisplayName("Spinta attiva")]
        [Description("Componente orizzontale della spinta attiva")]
        [Category(catSpinteH)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double SpintaA_H
        {
            get { return getVarD("SpintaA_H"); }
        }

        [DisplayName("Spinta passiva")]
        [Description("Componente orizzontale della spinta passiva")]
        [Category(catSpinteH)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double SpintaP_H
        {
            get { return getVarD("SpintaP_H"); }
        }

        /// <summary>
        /// Shown only when the wall has a water table on at least one side.
        /// </summary>
        [DisplayName("Spinta idrostatica")]
        [Description("Spinta idrostatica")]
        [Category(catSpinteH)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double SpintaW_H
        {
            get { return getVarD("SpintaW_H"); }
        }

        /// <summary>
        /// Hidden when Analisi is statica, like SpintaS_V and ksisma.
        /// </summary>
        [DisplayName("Spinta sismica")]
        [Description("Componente orizzontale spinta sismica")]
        [Category(catSpinteH)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double SpintaS_H
        {
            get { return getVarD("SpintaS_H"); }
        }

        [DisplayName("Spinta globale")]
        [Description("Componente orizzontale spinta globale")]
        [Category(catSpinteH)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double SpintaG_H
        {
            get { return getVarD("SpintaG_H"); }
        }

        [DisplayName("Spinta terreno monte")]
        [Description("Componente verticale spinta del terreno di monte")]
        [Category(catSpinteV)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double SpintaTm_V
        {
            get { return getVarD("SpintaTm_V"); }
        }

        [DisplayName("Spinta terreno valle")]
        [Description("Componente verticale spinta del terreno di valle")]
        [Category(catSpinteV)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double SpintaTv_V
        {
            get { return getVarD("SpintaTv_V"); }
        }

        [DisplayName("Spinta sovraccarico a monte")]
        [Description("Componente verticale spinta del sovraccarico a monte")]
        [Category(catSpinteV)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double SpintaQm_V
        {
            get { return getVarD("SpintaQm_V"); }
        }

        [DisplayName("Spinta sovraccarico a valle")]
        [Description("Componente verticale spinta del sovraccarico a valle")]
        [Category(catSpinteV)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double SpintaQv_V
        {
            get { return getVarD("SpintaQv_V"); }
        }

        [DisplayName("Spinta coesione")]
        [Description("Componente verticale spinta coesione")]
        [Category(catSpinteV)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double SpintaC_V
        {
            get { return getVarD("SpintaC_V"); }
        }

        [DisplayName("Spinta negativa")]
        [Description("Componente verticale spinta negativa")]
        [Category(catSpinteV)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double SpintaN_V
        {
            get { return getVarD("SpintaN_V"); }
        }

        [DisplayName("Spinta attiva")]
        [Description("Componente verticale della spinta attiva")]
        [Category(catSpinteV)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double SpintaA_V
        {
            get { return getVarD("SpintaA_V"); }
        }

        [DisplayName("Spinta passiva")]
        [Description("Componente verticale della spinta passiva")]
        [Category(catSpinteV)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double SpintaP_V
        {
            get { return getVarD("SpintaP_V"); }
        }

        [DisplayName("Spinta sismica")]
        [Description("Componente verticale spinta sismica")]
        [Category(catSpinteV)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double SpintaS_V
        {
            get { return getVarD("SpintaS_V"); }
        }

        [DisplayName("Spinta globale")]
        [Description("Componente verticale spinta globale")]
        [Category(catSpinteV)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double SpintaG_V
        {
            get { return getVarD("SpintaG_V"); }
        }

        /// <summary>
        /// The DisplayName and Description here are used as they stand for the Snv var.
        /// </summary>
        [DisplayName("Forze orizzontali")]
        [Description("Risultante delle forze orizzontali")]
        [Category(catRisultanti)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double Snv
        {
            get { return getVarD("Snv"); }
        }

        [DisplayName("Forze verticali")]
        [Description("Risultante delle forze verticali")]
        [Category(catRisultanti)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kN, uSdM.kN)]
        public double Taglio
        {
            get { return getVarD("Taglio"); }
        }

        /// <summary>
        /// Always hidden, as is QQ2. Unlike the force results, SdM uses uSdM.kNm here.
        /// </summary>
        [DisplayName("Pressione max")]
        [Description("Pressione max sul terreno di fondazione\r\nverifica portanza")]
        [Category(catPressioniFondazione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kNm, uSdM.kNm)]
        public double QQ1
        {
            get { return getVarD("QQ1"); }
        }

        [DisplayName("Pressione min")]
        [Description("Pressione min sul terreno di fondazione\r\nverifica portanza")]
        [Category(catPressioniFondazione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.kNm, uSdM.kNm)]
        public double QQ2
        {
            get { return getVarD("QQ2"); }
        }

        /// <summary>
        /// Always hidden by getHideProperties, and it carries no SdM unit.
        /// </summary>
        [DisplayName("Altezza critica")]
        [Description("Altezza critica in caso di presenza di coesione")]
        [Category(catVerifiche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double AltezzaC
        {
            get { return getVarD("AltezzaC"); }
        }

        /// <summary>
        /// Rd and Ed are hidden when Verifica is ribaltamento, which leaves k as the only check
        /// value shown.
        /// </summary>
        [Description("Resistenza di progetto")]
        [Category(catVerifiche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Rd
        {
            get { return getVarD("Rd"); }
        }

        [Description("Azione di progetto")]
        [Category(catVerifiche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ed
        {
            get { return getVarD("Ed"); }
        }

        [DisplayName("Coefficiente di Sicurezza")]
        [Description("Coefficiente di sicurezza per la verifica")]
        [Category(catVerifiche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double k
        {
            get { return getVarD("k"); }
        }

        /// <summary>
        /// Turns Analisi and Verifica into closed drop-down lists. Standard values are both
        /// supported and exclusive, so only listed entries can be picked.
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
                // Chooses the list by property name, with both lists read from Paratia. Any other
                // property gets null instead of a collection.
                if (context.PropertyDescriptor.Name.Equals("Analisi"))
                    return new StandardValuesCollection((ICollection)Paratia._ListofAnalisi);
                else if (context.PropertyDescriptor.Name.Equals("Verifica"))
                    return new StandardValuesCollection((ICollection)Paratia._ListofVerifica);
                else
                    return null;
            }
        }
    }
}
