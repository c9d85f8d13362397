/*
 * Two records edited in a property grid keep their values through setVar and the getVar accessors.
 * One names an element type, an element and a property to compare. The other describes a change to
 * apply to filtered elements under a named configuration. Each class keeps its dropdown choices in
 * static string arrays shared by all its instances, and a nested StringConverter hands those
 * arrays to the grid by property name. Setting TipoElemento rebuilds the property list from the
 * component's IConfigurableElement object for that type. Because that list is static, rebuilding
 * it for one instance changes what every instance of the class offers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using selbeZa;

namespace selbeZa
{
    /// <summary>
    /// Record of type 253 that names what to compare. Its getCheck always reports success, so no
    /// constraint ever blocks it.
    /// </summary>
    public class csiParametroConfigurazione : csiObject
    {
        #region costruttori
        /// <summary>
        /// This constructor fixes the index at 0 and never calls init. The indexed constructors
        /// call init unless bInit is false.
        /// </summary>
        public csiParametroConfigurazione(csiComponent component) : base(component, 0)
        {
        }
        public csiParametroConfigurazione(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiParametroConfigurazione(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        #endregion
        #region override
        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Defaults come from the object the component returns for type 253. Only TipoElemento
            // is copied, and assigning it also rebuilds the property list.
            copyFrom(component.getObject(csiType()));
        }

        //ritorna il nome dell'oggetto csi
        public override string objectName()
        {
            return "ParametroConfigurazione";
        }
        //ritorna il nome dell'oggetto csi (al plurale)
        public override string objectListName()
        {
            return "ParametriConfigurazione";
        }
        //ritorna il tipo dell'oggetto csi
        public override int csiType()
        {
            return 253;
        }
        //restituisce i vincoli che sono soddisfatti dall'oggetto
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        public override void copyFrom(csiObject csiObj)
        {
            // The argument must be a csiParametroConfigurazione, or the cast throws. Elemento and
            // Proprietà are not copied.
            csiParametroConfigurazione o = (csiParametroConfigurazione)csiObj;
            TipoElemento = o.TipoElemento;
        }

        public void changeProprietà()
        {
            // Only a positive result from ExtStrings.indexOf selects an entry. Entry index - 1 of
            // _ListofVarsElemento is split on commas, and the first piece becomes Proprietà. A
            // result of 1 picks entry 0, "lunghezza_calc", giving a one-item list.
            int index = ExtStrings.indexOf(TipoElemento, _ListofTipoElemento);
            if (index > 0)
            {
                _ListofProprietà = _ListofVarsElemento[index - 1].Split(new char[] { ',' });
                Proprietà = _ListofProprietà[0];
            }
        }

        public void onChangeElemento()
        {
            // "(non assegnato)" is always the first choice, so the list is never empty and
            // Proprietà's fallback stays valid.
            List<string> propList = new List<string>();
            propList.Add("(non assegnato)");
            int xType = component.getCsiTypeByName(TipoElemento);
            if (xType > 0)
            {
                // The component object for the type must implement IConfigurableElement, or the
                // cast throws. A null object or null array leaves only the placeholder. Proprietà
                // itself is not reset, so a stored value may be missing from the new list.
                IConfigurableElement iCPE = (IConfigurableElement)component.getObject(xType);
                if (iCPE != null)
                {//elenco prop del tipo di elemento  
                    string[] configurationParametersForCompare = iCPE.getConfigurationParametersForCompare();
                    if (configurationParametersForCompare != null)
                        propList.AddRange(configurationParametersForCompare);
                }
            }
            _ListofProprietà = propList.ToArray();
        }

        /// <summary>
        /// Exclusive standard values make the grid offer a fixed dropdown rather than free text.
        /// </summary>
        class objStringConverter : StringConverter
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
                // Values are chosen by property name string, so renaming TipoElemento or Proprietà
                // requires changing these literals. Any other name gets null.
                if (context.PropertyDescriptor.Name.Equals("TipoElemento"))
                {
                    return new StandardValuesCollection(_ListofTipoElemento);
                }
                else if (context.PropertyDescriptor.Name.Equals("Proprietà"))
                {
                    return new StandardValuesCollection(_ListofProprietà);
                }
                return null;
            }
        }
        #endregion
        #region variabili
        //tipo di elemento da confrontare
        public static string[] _ListofTipoElemento = new string[] { "Condotta" };
        /// <summary>
        /// Holds comma-separated property names, one entry per element type, read by
        /// changeProprietà at offset index - 1.
        /// </summary>
        public static string[] _ListofVarsElemento = new string[] { "lunghezza_calc" };
        /// <summary>
        /// Replaced wholesale by onChangeElemento and changeProprietà, so it reflects whichever
        /// instance changed its type last.
        /// </summary>
        public static string[] _ListofProprietà = new string[] { "(non assegnato)" };
        #endregion
        #region propretà specifiche e database
        /// <summary>
        /// Tipo di elemento da confrontare
        /// </summary>
        [DisplayName("Tipo di Elemento da raffrontare")]
        [Description("Tipo di elemento da raffrontare")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoElemento
        {
            // The first listed type is passed as the fallback to getCheckString.
            get { return getCheckString("TipoElemento", _ListofTipoElemento[0]); }
            // The value is stored before onChangeElemento runs because that method reads
            // TipoElemento back through the getter.
            set { setVar("TipoElemento", value); onChangeElemento(); }
        }
        /// <summary>
        /// Nome dell'elemento da confrontare  es: 1/n1 2
        /// </summary>
        [DisplayName("Elemento da raffrontare")]
        [Description("Nome dell'elemento da raffrontare")]
        [Category("A) Generale")]
        public string Elemento
        {
            get { return getVarS("Elemento"); }
            set { setVar("Elemento", value); }
        }
        /// <summary>
        /// Proprietà dell'elemento da visualizzare
        /// </summary>
        [DisplayName("Proprietà da visualizzare")]
        [Description("Proprietà da visualizzare")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Proprietà
        {
            // After onChangeElemento the fallback is always "(non assegnato)".
            get { return getCheckString("Proprietà", _ListofProprietà[0]); }
            set { setVar("Proprietà", value); }
        }
        #endregion
    }


    /// <summary>
    /// Oggetto per modificare un parametro di una configurazione
    /// </summary>
    public class csiVoceConfigurazione : csiObject
    {
        #region costruttori
        /// <summary>
        /// Same constructor rules as the comparison record: index 0 with no init here.
        /// </summary>
        public csiVoceConfigurazione(csiComponent component) : base(component, 0)
        {
        }
        public csiVoceConfigurazione(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiVoceConfigurazione(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        #endregion
        #region override
        public override void init()
        {
            base.init();
            // Passes the current list, type 156 and field "Nome" to fillStringList, and the result
            // replaces the shared configuration list. The property list is then rebuilt for the
            // current TipoElemento.
            _ListofConfigurazione = component.fillStringList(_ListofConfigurazione, 156, "Nome", true);
            onChangeElemento();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Copies defaults from the component's type 170 object first. When
            // getCurrentObject2(156) returns an object, its "Nome" then overrides Configurazione,
            // tying the new entry to that configuration.
            copyFrom(component.getObject(csiType()));
            csiObject c = component.getCurrentObject2(156);
            if (c != null)
                Configurazione = c.getVarS("Nome");
        }

        //ritorna il nome dell'oggetto csi
        public override string objectName()
        {
            return "VoceConfigurazione";
        }
        //ritorna il nome dell'oggetto csi (al plurale)
        public override string objectListName()
        {
            return "VociConfigurazione";
        }
        //ritorna il tipo dell'oggetto csi
        public override int csiType()
        {
            return 170;
        }
        //ritorna il tipo del parent dell'oggetto csi
        public override int csiParent()
        {
            // Parent objects are type 156, the same type used to fill the configuration list.
            return 156;
        }
        //ritorna i campi per la relazione tra id di parent e campo del figlio
        public override string[] csiParentRelation()
        {
            // Child field Configurazione holds the parent's Nome, which is why setDefault copies
            // Nome into it.
            return new string[] { "Configurazione", "Nome" };
        }
        //restituisce i vincoli che sono soddisfatti dall'oggetto
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        public override void copyFrom(csiObject csiObj)
        {
            // Order matters: assigning TipoElemento rebuilds the property list, and Filtro
            // rebuilds the operation list before TipoOperazione is set. Proprietà,
            // ValoreOriginale, bFiltro and num are not copied.
            csiVoceConfigurazione o = (csiVoceConfigurazione)csiObj;
            Configurazione = o.Configurazione;
            TipoElemento = o.TipoElemento;
            Filtro = o.Filtro;
            TipoOperazione = o.TipoOperazione;
            Valore = o.Valore;
        }

        public override string[] getHideProperties()
        {
            List<string> list = new List<string>();
            // An empty filter hides all three edit fields. "Disabilita elemento" hides Proprietà
            // and Valore. "Cambia tipologia" matches "tipologia" and hides Proprietà only. The
            // arithmetic operations and "Cambia valore" hide nothing. Matching is case-sensitive,
            // and the base class list is not included.
            if (Filtro.Equals(""))
            {
                list.AddRange(new string[] { "TipoOperazione", "Proprietà", "Valore" });
            }
            else if (TipoOperazione.Contains("Disabilita"))
            {
                list.Add("Proprietà");
                list.Add("Valore");
            }
            else if (TipoOperazione.Contains("tipologia"))
            {
                list.Add("Proprietà");
            }

            return list.ToArray();
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Action 99 is reported as handled without reaching the base class. Every other action
            // goes on to base.ExecuteAction.
            component.getCommandKey(getCommands(), action);
            if (action == 99)
                return true;
            return base.ExecuteAction(sender, action, param1, param2, param3);        
        }

        public void changeProprietà()
        {
            // Same lookup as the comparison record, but with the defaults here the type list holds
            // only "(non assegnato)".
            int index = ExtStrings.indexOf(TipoElemento, _ListofTipoElemento);
            if (index > 0)
            {
                _ListofProprietà = _ListofVarsElemento[index - 1].Split(new char[] { ',' });
                Proprietà = _ListofProprietà[0];
            }
        }

        public void onChangeElemento()
        {
            List<string> propList = new List<string>();
            propList.Add("(non assegnato)");
            int xType = component.getCsiTypeByName(TipoElemento);
            if (xType > 0)
            {
                IConfigurableElement iCPE = (IConfigurableElement)component.getObject(xType);
                if (iCPE != null)
                {//elenco prop del tipo di elemento
                    // Uses the parameters an element exposes for modification, not for comparison.
                    string[] configurationParametersForModify = iCPE.getConfigurationParametersForModify();
                    if (configurationParametersForModify != null)
                        propList.AddRange(configurationParametersForModify);
                }
            }
            _ListofProprietà = propList.ToArray();
        }

        public void onChangeFiltro()
        {
            // If existsString finds one of the semicolon-separated tokens in Filtro, the list
            // drops "Cambia tipologia" and "Cambia valore di una proprietà", leaving five
            // operations. Otherwise all seven are offered. The current TipoOperazione is not
            // reset.
            if (ExtStrings.existsString(Filtro, "*;=;<=;>=;>;<;'"))
            {
                _ListofTipoOperazione = new string[] { "Disabilita elemento", "Aumenta il valore ad una proprietà", "Diminuisci il valore ad una proprietà", "Moltiplica il valore di una proprietà", "Dividi il valore di una proprietà" };
            }
            else
            {
                _ListofTipoOperazione = new string[] { "Disabilita elemento", "Cambia tipologia", "Cambia valore di una proprietà", "Aumenta il valore ad una proprietà", "Diminuisci il valore ad una proprietà", "Moltiplica il valore di una proprietà", "Dividi il valore di una proprietà" };
            }
        }

        /// <summary>
        /// Serves four properties by name. Any other name gets null.
        /// </summary>
        class objStringConverter : StringConverter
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
                if (context.PropertyDescriptor.Name.Equals("Configurazione"))
                {
                    return new StandardValuesCollection(_ListofConfigurazione);
                }
                else if (context.PropertyDescriptor.Name.Equals("TipoElemento"))
                {
                    return new StandardValuesCollection(_ListofTipoElemento);
                }
                else if (context.PropertyDescriptor.Name.Equals("TipoOperazione"))
                {
                    return new StandardValuesCollection(_ListofTipoOperazione);
                }
                else if (context.PropertyDescriptor.Name.Equals("Proprietà"))
                {
                    return new StandardValuesCollection(_ListofProprietà);
                }
                return null;
            }
        }
        #endregion
        #region variabili statiche
        //lista configurazioni
        public static string[] _ListofConfigurazione = new string[] { "default" };
        //tipo di elemento da modificare
        public static string[] _ListofTipoElemento = new string[] { "(non assegnato)" };
        /// <summary>
        /// Parallel to _ListofTipoElemento for changeProprietà, which reads entry index - 1.
        /// </summary>
        public static string[] _ListofVarsElemento = new string[] { "(non assegnato)" };
        public static string[] _ListofProprietà = new string[] { "(non assegnato)" };
        /// <summary>
        /// Starts equal to the seven-operation list that onChangeFiltro sets for filters without
        /// the tokens.
        /// </summary>
        public static string[] _ListofTipoOperazione = new string[] { "Disabilita elemento", "Cambia tipologia","Cambia valore di una proprietà", "Aumenta il valore ad una proprietà", "Diminuisci il valore ad una proprietà", "Moltiplica il valore di una proprietà" ,"Dividi il valore di una proprietà"};
        #endregion
        #region proprietà specifiche e database
        /// <summary>
        /// Configurazione
        /// </summary>
        [Description("Configurazione")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Configurazione
        {
            // The first configuration from the last fill is the fallback.
            get { return getCheckString("Configurazione", _ListofConfigurazione[0]); }
            set { setVar("Configurazione", value); }
        }
        /// <summary>
        /// Tipo di Elemento da modificare
        /// </summary>
        [DisplayName("Tipo di Elemento da modificare")]
        [Description("Tipo di elemento")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoElemento
        {
            get { return getCheckString("TipoElemento", _ListofTipoElemento[0]); }
            // The value is stored before the property list is rebuilt, since onChangeElemento
            // reads it back through the getter.
            set { setVar("TipoElemento", value); onChangeElemento(); }
        }
        /// <summary>
        /// Elemento o filtro su elementi da modificare ad es: 1/n1 oppure 1/n1 2 oppure 1 > 50
        /// </summary>
        [DisplayName("Elemento o filtro su elementi da modificare")]
        [Description("Es: 1/n1 2")]
        [Category("A) Generale")]
        public string Filtro
        {
            get { return getVarS("Filtro"); }
            // The value is stored first, because onChangeFiltro inspects Filtro.
            set { setVar("Filtro", value);onChangeFiltro(); }
        }
        /// <summary>
        /// Tipo di Operazione
        /// </summary>
        [DisplayName("Operazione da eseguire")]
        [Description("Tipo di operazione")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string TipoOperazione
        {
            // The fallback is the list's first entry, "Disabilita elemento" in both versions of
            // the list.
            get { return getCheckString("TipoOperazione", _ListofTipoOperazione[0]); }
            set { setVar("TipoOperazione", value); }
        }
        /// <summary>
        /// Proprietà da modificare sull'elemento
        /// </summary>
        [DisplayName("Proprietà da modificare")]
        [Description("Proprietà")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Proprietà
        {
            // Falls back to "(non assegnato)", which onChangeElemento always puts first.
            get { return getCheckString("Proprietà", _ListofProprietà[0]); }
            set { setVar("Proprietà", value); }
        }
        /// <summary>
        /// Valore da assegnare
        /// </summary>
        [Description("Valore da modificare")]
        [Category("A) Generale")]
        public string Valore
        {
            get { return getVarS("Valore"); }
            set { setVar("Valore", value); }
        }
        /// <summary>
        /// Hidden from the grid and not copied by copyFrom.
        /// </summary>
        [Description("Valore originale")]
        [Category("A) Generale")]
        [Browsable(false)]
        public string ValoreOriginale
        {
            get { return getVarS("ValoreOriginale"); }
            set { setVar("ValoreOriginale", value); }
        }
        /// <summary>
        /// Indica se la voce è un filtro
        /// </summary>
        [Description("Voce filtro")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsBooleanConverter))]
        [Browsable(false)]
        public Boolean bFiltro
        {
            // Hidden from the grid and read and written only through the stored variable.
            get { return getVarB("bFiltro"); }
            set { setVar("bFiltro", value); }
        }
        /// <summary>
        /// Numero di elementi sui quali è stata effettuata la modifica
        /// </summary>
        [Description("Numero di elementi filtrato")]
        [Category("A) Generale")]
        [Browsable(false)]
        public int num
        {
            // Hidden count of modified elements, also left out of copyFrom.
            get { return getVarI("num"); }
            set { setVar("num", value); }
        }
        #endregion
    }
}
