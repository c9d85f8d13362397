/*
 * Represents one named load combination row of a retaining structure, carrying its analysis type,
 * check type and linked combination name alongside many calculated thrust, inertia and check
 * values. init refreshes the shared static list of combination descriptions that the Combinazione
 * getter falls back on. getCheck, the Nome setter and find keep the name unique, non-empty and
 * chosen from type 139 objects. getHideProperties decides which calculated fields are shown from
 * the analysis and check types and from the wall object's water tables and links, and reset zeroes
 * the calculated fields before a new calculation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace selbeZa
{
    //
    // Combinazioni di carico
    //
    public class csiCombinazioneEdiMur : csiObject
    {
        /// <summary>
        /// Static, so every instance shares these lists; init refills _ListofCombinazioni on every
        /// call.
        /// </summary>
        public static string[] _ListofAnalisi;
        public static string[] _ListofCombinazioni;

        private const string catKSpinte = "K) Coeff. di Spinta";
        private const string catInerzie = "I) Inerzie";
        private const string catPesi = "P) Pesi";
        private const string catSpinteH = "S.1) Componente orizzontale spinte";
        private const string catSpinteV = "S.2) Componente verticale spinte";
        private const string catRisultanti = "T.1) Risultanti";
        private const string catPressioniFondazione = "T.2) Pressioni sul terreno di fondazione";
        private const string catVerifiche = "V) Verifiche";

        //
        // costruttore base
        //
        public csiCombinazioneEdiMur(csiComponent component) : base(component, 0)
        {
        }

        //
        // costruttore base
        //
        public csiCombinazioneEdiMur(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiCombinazioneEdiMur(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void setDefault()
        {
            base.setDefault();

            // A new combination starts enabled.
            Disabilitato = false;
        }

        public override void init()
        {
            base.init();
            // Descriptions of type 139 objects fill the shared list used as the Combinazione
            // fallback.
            _ListofCombinazioni = component.fillStringList(_ListofCombinazioni, 139, "Descrizione", false);
        }


        public override string objectName()
        {
            return "CombinazioneEdiMur";
        }

        public override int csiType()
        {
            return 665;

        }

        public override csiCheck getCheck(checkMode mode)
        {
            // controllo se cè già una combinazione con lo stesso nome

            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome già utilizzato");
            else if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            return csiCheck.getTrue();
        }

        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Combinazione"))
            {
                // For Combinazione the user picks a type 139 object from a list; the selected name
                // is returned, or "" if nothing is chosen, and other variables keep their value.
                csiCombinazioneCaricoSTR comb = (csiCombinazioneCaricoSTR)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 139, "", true);
                if (comb != null)
                    return comb.Nome;

                return "";
            }

            return value;
        }

        public override string[] getHideProperties()
        {
            List<string> lprop = new List<string>(base.getHideProperties());

            // aggiungo anche quelli comuni per tutti
            lprop.AddRange(new string[] { "AltezzaC", "QQ1", "QQ2", "SpintaN_H", "SpintaN_V" });

            bool waterMonte = false;
            bool waterValle = false;
            int LinkMonte = 0;

            // Water and surcharge fields are shown only if the wall object (651, id 1) exists;
            // when it is absent, both water flags stay false and LinkMonte stays 0, so those
            // fields are hidden.
            csiParatia par = (csiParatia)component.getObject(651, 1);
            if (par != null)
            {
                // A water table counts as present for any value other than "Assente".
                waterMonte = !par.FaldaMonte.Equals("Assente");
                waterValle = !par.FaldaValle.Equals("Assente");
                // LinkMonte counts type 136 rows linked to the wall; with none, the surcharge
                // thrust fields and Ppq are hidden.
                LinkMonte = component.getDataCount(136, "Link", par.getLink());
            }

            // in analisi statica faccio vedere solo alcuni valori
            if (Analisi == "statica")
                lprop.AddRange(new string[] { "InerziaGmV", "InerziaGmH", "InerziaPptV", "InerziaPptH", "ksisma", "SpintaS_H", "SpintaS_V" });

            if (Verifica == "ribaltamento")
                lprop.AddRange(new string[] { "Rd", "Ed" });

            if (!waterMonte && !waterValle)
                lprop.AddRange(new string[] { "SpintaW_H", "SpintaW_V" });

            if (LinkMonte == 0)
                lprop.AddRange(new string[] { "SpintaQm_H", "SpintaQm_V", "SpintaQv_H", "SpintaQv_V", "Ppq" });

            return lprop.ToArray();
        }

        /// <summary>
        /// Creates and registers a new object in order: data row, then defaults, then the given
        /// values, then addNewObject; it returns the created object.
        /// </summary>
        public static csiCombinazioneParatia add(csiComponent component, string Nome, string Verifica, string Analisi, string comb)
        {
            csiCombinazioneParatia add;
            add = new csiCombinazioneParatia(component);
            add.createDataRow();
            add.setDefault();

            add.Nome = Nome;
            add.Verifica = Verifica;
            add.Analisi = Analisi;
            add.Combinazione = comb;

            component.addNewObject(add);

            return add;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)        // edit
            {
                if (ac.mode == 0)
                {
                    // Columns shown when the edit command (cmd 1) opens in mode 0.
                    ac.columns = "Nome;Analisi;Verifica;Combinazione;Rd;Ed;k";
                }
            }

            return ac;
        }

        public override csiParameter.ParametersList getParameters()
        {
            csiParameter.ParametersList _pars = new csiParameter.ParametersList(Nome);
            // Parameters come from the type 140 object whose Nome equals Combinazione; if none
            // exists, an empty list titled with this Nome is returned.
            csiCombinazioneCaricoGEO comb = (csiCombinazioneCaricoGEO)component.getObject(140, "Nome", Combinazione);
            if (comb != null)
                return comb.getParameters();
            return _pars;
        }

        // azzero solo le variabili di calcolo
        public void reset()
        {

            // Only calculated values are zeroed; Nome, Analisi, Verifica, Combinazione and
            // Disabilitato keep their values.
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

        // proprietà

        // ***** Generale
        [DescriptionAttribute("Nome"), CategoryAttribute(catGenerale), Position(1, 1, 1)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set
            {
                // A name rejected by checkPrimaryKey is not stored; showPrimaryKey is called and
                // the old name stays.
                if (checkPrimaryKey("Nome", value))
                    setVar("Nome", value);
                else
                    showPrimaryKey("Nome");
            }
        }

        [DescriptionAttribute("Abilita/Disabilita la combinazione"), CategoryAttribute(catGenerale), Extended(true), TypeConverter(typeof(edsBooleanConverter))]
        public bool Disabilitato
        {
            get
            {
                string s = getVarS("Disabilitato");
                // "0" or an unset value reads as enabled without going through getVarB.
                if (s.Equals("0") || s.Equals(""))
                    return false;
                else
                    return getVarB("Disabilitato");
            }
            set { setVar("Disabilitato", value); }
        }

        [DescriptionAttribute("Tipo di analisi"), CategoryAttribute(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Analisi
        {
            // Defaults to the first entry of Paratia._ListofAnalisi when the stored value is
            // missing or invalid.
            get { return getCheckString("Analisi", Paratia._ListofAnalisi[0]); }
            set { setVar("Analisi", value); }
        }

        [DescriptionAttribute("Tipo di verifica"), CategoryAttribute(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Verifica
        {
            get { return getCheckString("Verifica", Paratia._ListofVerifica[0]); }
            set { setVar("Verifica", value); }
        }
        [DescriptionAttribute("Combinazione"), CategoryAttribute(catGenerale)]
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Combinazione
        {
            get
            {
                // When the description list is filled, the value is checked against it with the
                // first entry as fallback; otherwise the stored string is returned as is.
                if (_ListofCombinazioni != null && _ListofCombinazioni.Length > 0)
                    return getCheckString("Combinazione", _ListofCombinazioni[0]);

                return getVarS("Combinazione");
            }
            set { setVar("Combinazione", value); }
        }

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

            // lista di elementi del comboBox
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Drop-down lists for Analisi and Verifica; null for any other property.
                if (context.PropertyDescriptor.Name.Equals("Analisi"))
                    return new TypeConverter.StandardValuesCollection(EdiMur._ListofAnalisi);

                else if (context.PropertyDescriptor.Name.Equals("Verifica"))
                    return new TypeConverter.StandardValuesCollection(EdiMur._ListofVerifica);

                return null;
            }
        }
    }
}
