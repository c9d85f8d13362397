/*
 * Represents one named load-combination record of type 665: a name, a disabled flag, an analysis
 * type, a check type and a reference to a type-139 combination chosen from a list. init refreshes
 * a shared list of combination descriptions, and getCheck requires a name that is non-empty and,
 * on insert, unused. getHideProperties hides grid rows based on the analysis and check type and on
 * the csiParatia object of type 651 with id 1. reset zeroes the stored coefficients, thrusts,
 * inertias and check results, and getParameters hands off to the type-140 combination named by
 * Combinazione.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCombinazioneEdiMur : csiObject
    {
        /// <summary>
        /// The dropdowns for Analisi and Verifica come from EdiMur's lists, while the getters below
        /// pass the first entries of Paratia's lists to getCheckString as defaults.
        /// </summary>
        private class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }                   // true means show a combobox
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }            // true will limit to list. false will show the list, but allow free-form entry

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Analisi")) return new System.ComponentModel.TypeConverter.StandardValuesCollection(EdiMur._ListofAnalisi);
                if (context.PropertyDescriptor.Name.Equals("Verifica")) return new System.ComponentModel.TypeConverter.StandardValuesCollection(EdiMur._ListofVerifica);
                return null;
            }
        }

        public static string[] _ListofAnalisi;
        /// <summary>
        /// Static, so all instances share one array; each init overwrites it with the Descrizione
        /// values of the type-139 records.
        /// </summary>
        public static string[] _ListofCombinazioni;

        private const string catKSpinte = "K) Coeff. di Spinta";
        private const string catInerzie = "I) Inerzie";
        private const string catPesi = "P) Pesi";
        private const string catSpinteH = "S.1) Componente orizzontale spinte";
        private const string catSpinteV = "S.2) Componente verticale spinte";
        private const string catRisultanti = "T.1) Risultanti";
        private const string catPressioniFondazione = "T.2) Pressioni sul terreno di fondazione";
        private const string catVerifiche = "V) Verifiche";

        /// <summary>
        /// The phantom form skips init, so it does not refresh _ListofCombinazioni.
        /// </summary>
        public csiCombinazioneEdiMur(csiComponent component) : base(component, 0) // Phantom obj
        {
        }
        public csiCombinazioneEdiMur(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiCombinazioneEdiMur(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
            // New combinations start enabled.
            Disabilitato = false;
        }
        public override void init()
        {
            base.init();
            _ListofCombinazioni = component.fillStringList(_ListofCombinazioni, 139, "Descrizione", false);
        }
        public override string objectName()
        {
            return "CombinazioneEdiMur";
        }
        public override int csiType() { return 665; }
        public override csiCheck getCheck(checkMode mode)
        {
            // The duplicate-name test runs only on insert, and the empty-name test runs in every
            // mode. For example, inserting a second combination named SLU1 fails with "Nome già
            // utilizzato".
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
            if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
            return csiCheck.getTrue();
        }
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Combinazione"))
            {
                // Combinazione alone gets a picker over the type-139 objects; closing it without a
                // choice returns an empty string.
                csiCombinazioneCaricoSTR obj = (csiCombinazioneCaricoSTR)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 139, "", true);
                if (obj != null) return obj.Nome; 
                return "";
            }
            // Any other field keeps its current value.
            return value;
        }

        /// <summary>
        /// Starts from the base hidden list and always adds five rows, then hides more rows
        /// according to the stored analysis and check types and to the csiParatia record.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> ret = new List<string>(base.getHideProperties());
            ret.AddRange(new string[] { "AltezzaC", "QQ1", "QQ2", "SpintaN_H", "SpintaN_V" });
            bool bFaldaMonte = false, bFaldaValle = false;
            int iRiferimento = 0;
            {
                // Without a type-651 object with id 1, both flags stay false and the count stays
                // 0, so the SpintaW rows and the SpintaQm/SpintaQv/Ppq rows are all hidden.
                csiParatia obj = (csiParatia)component.getObject(651, 1);
                if (obj != null)
                {
                    bFaldaMonte = !obj.FaldaMonte.Equals("Assente");
                    bFaldaValle = !obj.FaldaValle.Equals("Assente");
                    // Counts the type-136 records whose Link equals the csiParatia object's link;
                    // a count of zero hides the SpintaQm, SpintaQv and Ppq rows below.
                    iRiferimento = component.getDataCount(136, "Link", obj.getLink());
                }
            }

            // A statica analysis hides the inertia rows, ksisma and the SpintaS components.
            if (Analisi == "statica")
            {
                ret.AddRange(new string[] { "InerziaGmV", "InerziaGmH", "InerziaPptV", "InerziaPptH", "ksisma", "SpintaS_H", "SpintaS_V" });
            }
            if (Verifica == "ribaltamento")
            {
                ret.AddRange(new string[] { "Rd", "Ed" });
            }
            // The SpintaW rows stay visible when either FaldaMonte or FaldaValle is anything other
            // than "Assente".
            if (!bFaldaMonte && !bFaldaValle) ret.AddRange(new string[] { "SpintaW_H", "SpintaW_V" });
            if (iRiferimento == 0)
            {
                ret.AddRange(new string[] { "SpintaQm_H", "SpintaQm_V", "SpintaQv_H", "SpintaQv_V", "Ppq" });
            }
            return ret.ToArray();
        }

        /// <summary>
        /// Builds and registers a csiCombinazioneParatia. Its data row is created first, then
        /// setDefault runs, and only after that are the four fields assigned, so whatever
        /// setDefault writes cannot replace them.
        /// </summary>
        public static csiCombinazioneParatia add(csiComponent component, string Nome, string Verifica, string Analisi, string comb)
        {
            csiCombinazioneParatia obj = new csiCombinazioneParatia(component);
            obj.createDataRow();
            obj.setDefault();
            obj.Nome = Nome;
            obj.Verifica = Verifica;
            obj.Analisi = Analisi;
            obj.Combinazione = comb;
            component.addNewObject(obj);
            return obj;
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For cmd 1 in mode 0, the table shows the result columns Rd, Ed and k next to the
            // definition columns.
            if (ac.cmd == 1 && ac.mode == 0) ac.columns = "Nome;Analisi;Verifica;Combinazione;Rd;Ed;k";  
            return ac;
        }
        /// <summary>
        /// Returns an empty list named after this combination unless a type-140 object whose Nome
        /// equals Combinazione exists, in which case that object's parameters are returned.
        /// </summary>
        public override csiParameter.ParametersList getParameters()
        {
            csiParameter.ParametersList ret = new csiParameter.ParametersList(Nome);
            csiCombinazioneCaricoGEO c = (csiCombinazioneCaricoGEO)component.getObject(140, "Nome", Combinazione);
            if (c != null) return c.getParameters();
            return ret;
        }
        /// <summary>
        /// Sets the listed coefficients, weights, inertias, thrust components and check results to
        /// 0, in place.
        /// </summary>
        public void reset()
        {
            setVar("ka", 0);
            setVar("kp", 0);
            setVar("ksisma", 0);
            setVar("Gm", 0);            
            setVar("Ppt", 0);
            setVar("InerziaGmV", 0);
            setVar("InerziaPptV", 0);
            setVar("InerziaGmH", 0);
            setVar("InerziaPptH", 0);
            setVar("SpintaTm_H", 0);
            setVar("SpintaTv_H", 0);
            setVar("SpintaQm_H", 0);
            setVar("SpintaQv_H", 0);
            setVar("SpintaC_H", 0);
            setVar("SpintaA_H", 0);
            setVar("SpintaP_H", 0);
            setVar("SpintaW_H", 0);
            setVar("SpintaS_H", 0);
            setVar("SpintaG_H", 0);
            setVar("SpintaTm_V", 0);
            setVar("SpintaTv_V", 0);
            setVar("SpintaQm_V", 0);
            setVar("SpintaQv_V", 0);
            setVar("SpintaC_V", 0);
            setVar("SpintaA_V", 0);
            setVar("SpintaP_V", 0);
            setVar("SpintaS_V", 0);
            setVar("SpintaG_V", 0);
            setVar("Snv", 0);
            setVar("Taglio", 0);
            setVar("QQ1", 0);
            setVar("QQ2", 0);
            setVar("Rd", 0);
            setVar("Ed", 0);
            setVar("k", 0);
        }

        [Description("Nome")]
        [Category("A) Generale")]
        [Position(1, 1, 1)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set
            {
                // The value is stored only when checkPrimaryKey accepts it; otherwise
                // showPrimaryKey is called and the old name stays.
                if (checkPrimaryKey("Nome", value)) setVar("Nome", value);
                else showPrimaryKey("Nome");
            }
        }

        [Description("Abilita/Disabilita la combinazione")]
        [Category("A) Generale")]
        [Extended(true)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Disabilitato
        {
            // A stored "0" or an empty value reads as false without consulting getVarB, so a
            // missing value means enabled.
            get { string v = getVarS("Disabilitato"); if (v.Equals("0") || v.Equals("")) return false; return getVarB("Disabilitato"); }
            set { setVar("Disabilitato", value); }
        }

        [Description("Tipo di analisi")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Analisi
        {
            get { return getCheckString("Analisi", Paratia._ListofAnalisi[0]); }
            set { setVar("Analisi", value); }
        }

        [Description("Tipo di verifica")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Verifica
        {
            get { return getCheckString("Verifica", Paratia._ListofVerifica[0]); }
            set { setVar("Verifica", value); }
        }
        [Description("Combinazione")]
        [Category("A) Generale")]
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Combinazione
        {
            get
            {
                // When the shared list has entries, the value goes through getCheckString with the
                // list's first entry as default; when the list is null or empty, the raw stored
                // text is returned.
                if (_ListofCombinazioni != null && _ListofCombinazioni.Length > 0) return getCheckString("Combinazione", _ListofCombinazioni[0]); else return getVarS("Combinazione");
            }
            set { setVar("Combinazione", value); }
        }
    }
}
