/*
 * Defines two inspection record classes and a commission-member record, each built on
 * component-backed objects whose values are read and written by key string through getCheckString,
 * getVarS and setVar. The two inspection classes share nine check properties, each shown in a
 * property grid as a closed drop-down of outcome values. csiVerificaImpiantoAntincendio reuses
 * those checks and changes only its name, type code and icon. csiCommissarioGara holds one name
 * picked from type 100 registry objects. Its actions open a filtered list of type 335 score
 * assignments or print a document through the "Gare" sub-application.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel;

namespace selbeZa
{
    public class csiVerificaImpiantoAntifurto : csiVerificaImpianto
    {
        /// <summary>
        /// Property-grid converter that turns every property whose name begins with "Prova" into a
        /// drop-down of _ListofEsitoProva. Because the values are exclusive, the grid accepts only
        /// listed entries. Any other property gets null and so has no list.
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
                if (context.PropertyDescriptor.Name.StartsWith("Prova"))
                {
                    return new TypeConverter.StandardValuesCollection(_ListofEsitoProva);
                }
                return null;
            }

        }


        /// <summary>
        /// Prova1 to Prova5 sit under category "B.1) Verifiche visive" and Prova6 to Prova9 under
        /// "B.2) Verifiche strumentali". The grid groups the checks by these exact category
        /// strings.
        /// </summary>
        [DisplayName("Idonea calibratura dell'impianto")]
        [Category("B.1) Verifiche visive")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova1
        {
            // The stored value is keyed by the property's own name, with the first outcome entry
            // passed alongside it. Prova2 to Prova9 repeat this pattern, so renaming a property
            // means keeping its key string in step, and the "Prova" prefix must stay for the
            // converter to apply.
            get { return getCheckString("Prova1", _ListofEsitoProva[0]); }
            set { setVar("Prova1", value); }
        }
        

        [DisplayName("Idoneità degli apparati di rilevazione in base al luogo di installazione")]
        [Category("B.1) Verifiche visive")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova2
        {
            get { return getCheckString("Prova2", _ListofEsitoProva[0]); }
            set { setVar("Prova2", value); }
        }


        [DisplayName("Idoneità dei dispositivi senza filo alle norme vigenti all'epoca dell'impianto")]
        [Category("B.1) Verifiche visive")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova3
        {
            get { return getCheckString("Prova3", _ListofEsitoProva[0]); }
            set { setVar("Prova3", value); }
        }


        [DisplayName("Sufficienti numero degli apparati in relazione alla copertura")]
        [Category("B.1) Verifiche visive")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova4
        {
            get { return getCheckString("Prova4", _ListofEsitoProva[0]); }
            set { setVar("Prova4", value); }
        }

        [DisplayName("Presenza ed idoneità dei dispositivi di segnalazione di allarme")]
        [Description("Sirene lampeggianti, combinatori telefonici")]
        [Category("B.1) Verifiche visive")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova5
        {
            get { return getCheckString("Prova5", _ListofEsitoProva[0]); }
            set { setVar("Prova5", value); }
        }

        [DisplayName("Verifica del funzionamento dei dispositivi di rilevazione")]
        [Category("B.2) Verifiche strumentali")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova6
        {
            get { return getCheckString("Prova6", _ListofEsitoProva[0]); }
            set { setVar("Prova6", value); }
        }

        [DisplayName("Verifica del funzionamento dei dispositivi di segnalazione")]
        [Description("sirene lampeggianti, combinatori telefonici")]
        [Category("B.2) Verifiche strumentali")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova7
        {
            get { return getCheckString("Prova7", _ListofEsitoProva[0]); }
            set { setVar("Prova7", value); }
        }

        [DisplayName("Verifica del funzionamento complessivo dell'impianto")]
        [Category("B.2) Verifiche strumentali")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova8
        {
            get { return getCheckString("Prova8", _ListofEsitoProva[0]); }
            set { setVar("Prova8", value); }
        }

        [DisplayName("Verifica autonomia batteria tampone")]
        [Category("B.2) Verifiche strumentali")]
        [TypeConverter(typeof(objStringConverter))]
        public string Prova9
        {
            get { return getCheckString("Prova9", _ListofEsitoProva[0]); }
            set { setVar("Prova9", value); }
        }

        /// <summary>
        /// Index is fixed at 0 and init is not called here, so component defaults are not applied
        /// by this constructor.
        /// </summary>
        public csiVerificaImpiantoAntifurto(csiComponent component) : base(component,0)
        {
        }

        public csiVerificaImpiantoAntifurto(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// The explicit init call is made only when bInit is true.
        /// </summary>
        public csiVerificaImpiantoAntifurto(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }

        /// <summary>
        /// Default values come from the component, which receives this object through setDefault.
        /// </summary>
        public override void init()
        {
            component.setDefault(this);
        }

        public override string objectName()
        {
            return "VerificaImpiantoAntifurto";
        }

        /// <summary>
        /// Type code 235 identifies this class. The derived class answers 236, and the commission
        /// class uses its own code to fetch the object it copies defaults from.
        /// </summary>
        public override int csiType()
        {
            return 235;
        }

        public override int getIcon(int mode)
        {
            return 1121;
        }




    }

    /// <summary>
    /// Inherits all nine Prova checks and their converter unchanged; only the object name, type
    /// code 236 and icon 1122 differ.
    /// </summary>
    public class csiVerificaImpiantoAntincendio : csiVerificaImpiantoAntifurto
    {

        public csiVerificaImpiantoAntincendio(csiComponent component): base(component,0)
        {
        }

        public csiVerificaImpiantoAntincendio(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiVerificaImpiantoAntincendio(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }

        public override void init()
        {
            component.setDefault(this);
        }

        public override string objectName()
        {
            return "VerificaImpiantoAntincendio";
        }

        public override int csiType()
        {
            return 236;
        }

        public override int getIcon(int mode)
        {
            return 1122;
        }


    }

    public class csiCommissarioGara : csiObject
    {
        public class objStringConverter : StringConverter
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
                // Offers csiComponent._ListofAnagrafica as a closed list only for a property named
                // exactly "Nominativo"; every other property gets null.
                if (context.PropertyDescriptor.Name == "Nominativo")
                {
                    return new TypeConverter.StandardValuesCollection(csiComponent._ListofAnagrafica);
                }
                return null;
            }

        }


        /// <summary>
        /// The value is picked through edsFindObjectEditor; no TypeConverter attribute is attached
        /// to this property.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Nominativo"), Category("A) Generale")]
        public string Nominativo
        {
            get { return getVarS("Nominativo"); }
            set { setVar("Nominativo", value); }
        }

        public csiCommissarioGara(csiComponent component) : base(component,0)
        {
        }

        public csiCommissarioGara(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiCommissarioGara(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }
        
        public override void setDefault()
        {
            base.setDefault();
            // After the base defaults, values are copied from the component's object of type 333,
            // this class's own code, so a new record starts from that object's contents.
            copyFrom(component.getObject(csiType()));
        }
        public override void init()
        {
            // Unlike the inspection classes, init does not call component.setDefault. It calls
            // updateAnagrafica for the "Nominativo" field with false.
            component.updateAnagrafica("Nominativo", false);
        }

        public override string objectName()
        {
            return "CommissarioGara";
        }

        public override int csiType()
        {
            return 333;
        }

        public override int getIcon(int mode)
        {
            return 1114;
        }
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws InvalidCastException when csiObj is a non-null object of another
            // type. A null csiObj passes the cast.
            csiCommissarioGara csiOD = (csiCommissarioGara)csiObj;
        }
        public override csiCheck getCheck(checkMode mode)
        {
            // The check passes for every mode.
            return csiCheck.getTrue();
        }
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Nominativo"))
            {
                // Opens a selection list over type 100 objects. When it returns null, the field
                // becomes an empty string rather than keeping its previous value.
                csiAnagrafica anagrafica = (csiAnagrafica)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista anagrafica", 100, "", true);
                if (!object.Equals(anagrafica, null))
                {
                    return anagrafica.Nominativo;
                }
                return "";
            }

            // Any variable other than "Nominativo" keeps the value it came in with.
            return value;
        }



        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
            csiActionCommand csiac = null;


            // cmd is 2, the same number that ExecuteAction handles by printing the matrix
            // document.
            csiac = new csiActionCommand(component, this)
            {
                bSend2obj = true,
                cmd = 2,
                ot_type = csiType(),
                title = "Visualizza Matrici",
                bDataEditView = true,
                bDataListView = true,
                icon = 1116
            };
            // Commands are keyed by title, and Dictionary.Add throws on a duplicate key, so every
            // added command needs a distinct title.
            commands.Add(csiac.title, csiac);
            return commands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            switch (action)
            {
                case 1: // Lista assegnazioni
                    {
                        // Lists type 335 records filtered to this member's name. Single quotes are
                        // doubled, so O'Neil becomes Commissario='O''Neil'. A null name gives
                        // Commissario=''.
                        csiActionCommand csiac = new csiActionCommand(component, this)
                        {
                            cmd = 1,
                            ot_type = 335,
                            filter = "Commissario='" + (Nominativo ?? "").Replace("'", "''") + "'",
                            title = "Assegnazione punteggi",
                            bDataEditView = true,
                            bDataListView = true,
                            icon = 85
                        };
                        component.switchCommand(csiac);
                    }
                    // Only this case returns true. Case 2 and unknown action numbers fall through
                    // to false.
                    return true;
                case 2:
                    // When the "Gare" sub-application is not found, nothing is printed and the
                    // method still returns false.
                    ISubComponent subComponent = (ISubComponent)component.getApp("Gare");
                    if (!object.Equals(subComponent, null))
                    {
                        subComponent.printDocument(2, "Visualizza matrici", 0);
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Looks up the type 100 object whose "Nominativo" field equals this member's name.
        /// </summary>
        csiAnagrafica getNominativo()
        {
            return (csiAnagrafica)component.getObject(100, "Nominativo", Nominativo);
        }

    }
}
