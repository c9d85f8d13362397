/*
 * Implements the main object of a sewer network: it sets up the network, lists its view modes and
 * commands, runs those commands, draws overlays, and writes reports. Which view modes and commands
 * appear depends on the running application: csiTaskManager.isSS() with the active file extension,
 * or isEI() with licence flags. ExecuteAction turns an action number back into a command title by
 * rebuilding the dictionary from getCommands, so both must yield the same entries. The pozzHautom
 * and pozzDH properties copy their values into static fields of csiPozzetto, and draw clears other
 * csiPozzetto and csiEMTrasporto statics before drawing. Reports are built from docx templates:
 * printDocument hands printRelazioneCalcolo or printRelazioneLeggePioggia to PrintProcess, and
 * these fill in the sub-documents before the main one.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace selbeZa
{
    public class csiFognatura : csiReteTrasporto
    {
        /// <summary>
        /// Unlike the indexed constructor, this one does not call init(), so _ListofTipo and the
        /// static csiPozzetto settings stay as they were until init() is called.
        /// </summary>
        public csiFognatura(csiComponent component): base(component)
        {
        }
        /// <summary>
        /// Calls init() after the base constructor, so the type list and the automatic manhole
        /// settings come from this network's stored values.
        /// </summary>
        public csiFognatura(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public override void init()
        {
            // The base init runs first, so the getVarB/getVarD reads of pozzHautom and pozzDH
            // below see values the base has already set up.
            base.init();

            // Points the type list at FgnNet._ListofTipo; getDocumentTemplate and
            // printRelazioneCalcolo look up Tipo in that list to pick the report template variant.
            _ListofTipo = FgnNet._ListofTipo;

            // These csiPozzetto fields are static, so every manhole shares them: the network that
            // ran init() or set these properties last decides them.
            csiPozzetto.bHautom = pozzHautom;
            csiPozzetto.DHAutom = pozzDH;
        }
        public override void setDefault()
        {
            // The base defaults are applied first and then Ambito is overwritten, so any Ambito
            // value set by the base does not survive.
            base.setDefault();
            Ambito = "urbano";
        }
        public override string objectName()
        {
            return "Fognatura";
        }
        public override int csiType()
        {
            // Type code of the network object; it is also passed to getDataCount, getNextName and
            // command.ot_type, so it must match the code the component uses for this object type.
            return 5000;
        }
        public override int getIcon(int mode)
        {
            return (int)csiIcon.fgn;
        }

        #region ViewOption
        public override object getViewOptionObject(IEdsView view)
        {
            // A new option object is built on each call; only VisualizzaVerticiInterni is copied
            // from the static csiEMTrasporto.bVisualizzaVertici, while the block name and scale
            // keep their field defaults ("" and 10).
            csiViewOption o = new csiViewOption();
            o.VisualizzaVerticiInterni = csiEMTrasporto.bVisualizzaVertici;
            return o;
        }

        /// <summary>
        /// Holder of the plan-view display options shown in a property grid; the
        /// System.ComponentModel attributes set the label, description and category "B)
        /// Planimetria" for each property.
        /// </summary>
        public class csiViewOption
        {
            public bool _VisualizzaVerticiInterni = false;
            public string _BloccoVertice = "";
            public double _ScalaBloccoVertice = 10;

            public csiViewOption()
            {
            }

            [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
            [System.ComponentModel.DisplayName("Visualizza vertici interni")]
            [System.ComponentModel.Description("Visualizza i vertici interni con il blocco di riferimento")]
            [System.ComponentModel.Category("B) Planimetria")]
            public bool VisualizzaVerticiInterni
            {
                get
                {
                    return _VisualizzaVerticiInterni;
                }
                set
                {
                    _VisualizzaVerticiInterni = value;
                }
            }

            [System.ComponentModel.DisplayName("Nome del blocco vertice")]
            [System.ComponentModel.Description("Nome del blocco per la visualizzazione del vertice interno")]
            [System.ComponentModel.Category("B) Planimetria")]
            [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
            public string BloccoVertice
            {
                get
                {
                    return _BloccoVertice;
                }
                set
                {
                    _BloccoVertice = value;
                }
            }
            [System.ComponentModel.DisplayName("Scala del blocco vertice")]
            [System.ComponentModel.Description("Scala del blocco per la visualizzazione del vertice interno")]
            [System.ComponentModel.Category("B) Planimetria")]
            public double ScalaBloccoVertice
            {
                get
                {
                    return _ScalaBloccoVertice;
                }
                set
                {
                    _ScalaBloccoVertice = value;
                }
            }
        }
        #endregion

        /// <summary>
        /// Only drawmode 0 has view modes; any other drawmode returns an empty list. "Modello"
        /// always comes first. Example: under isSS() with the ExtVerifica extension the list is
        /// "Modello", "Verifica idraulica"; under isEI() with flags FGN.6 and FGN.14 it is
        /// "Modello", "Definizione profili", "Verifica statica".
        /// </summary>
        public override List<string> getViewMode(int drawmode)
        {
            List<string> viewlist = new List<string>();
            if (drawmode == 0)
            {
                viewlist.Add("Modello");

                // isSS() is tested first; when it is true the isEI() branch is skipped, whatever
                // the flags say.
                if (csiTaskManager.isSS())
                {
                    if (getExt().Equals(FgnNet.ExtProfile)) viewlist.Add("Definizione profili");
                    if (getExt().Equals(FgnNet.ExtVerifica)) viewlist.Add("Verifica idraulica");
                }
                else if (csiTaskManager.isEI())
                {
                    if (csiTaskManager.app.getFlag("FGN.6")) viewlist.Add("Definizione profili");
                    if (csiTaskManager.app.getFlag("FGN.2")) viewlist.Add("Verifica idraulica");
                    if (csiTaskManager.app.getFlag("FGN.14")) viewlist.Add("Verifica statica");
                }
            }
            return viewlist;
        }


        public override int getBIMManagerType()
        {
            return (int)csiObjectType.FGN;
        }

        public override string find(object sender, string varname, string value)
        {
            // Only "Comune" is handled here; for any other varname the value passed in is returned
            // unchanged.
            if (varname.Equals("Comune"))
            {
                csiActionCommand command = new csiActionCommand(component, this);
                // Opens a list editor on data type 108 so the user can pick; the choice is then
                // read back as the current object of type 108.
                command.SelectByListEditor("Seleziona da lista comuni", 108, "", true);
                csiComune comune = (csiComune)component.getObject(108, component.getCurrentObject(108));
                // If nothing is selected the result is "", which replaces the field value with an
                // empty string.
                if (!object.Equals(comune, null))
                    return comune.Nome;
                return "";
            }
            else return value;
        }

        public override string[] getConfigurationElementsForModify()
        {
            // Names of the configuration elements offered for editing when this network is
            // modified.
            return new string[] { "CollettoreScarico", "CalcoloReteFognatura", "LeggePioggia" };
        }
        public override object getWizardData()
        {
            // Fills the wizard's data object with starting values; setWizardData reads the same
            // object back when the wizard completes.
            csiWizardDataFgnNet data = new csiWizardDataFgnNet(component);
            // il comune scelto nel wizard del territorio
            csiTerritorio territorio = component.getTerritorio() as csiTerritorio;
            // The municipality comes from the territory object when one exists; otherwise the
            // value set by the csiWizardDataFgnNet constructor is kept.
            if (territorio != null) data.Comune = territorio.Comune;
            // Nome is replaced by the component's next name only when more than one object of this
            // type exists.
            if (component.getDataCount(this.csiType()) > 1)
                data.Nome = component.getNextName(this.csiType());
            // Subcomponents get to add their own wizard fields only when there is exactly one of
            // them; with none or several, this step is skipped.
            if (component.subComponents.Count == 1)
                if (component.subComponents[0] != null)
                    component.subComponents[0].initWizardData(data);
            return data;
        }
        public override void setWizardData(object data)
        {
            // Direct cast, so passing an object of any other type throws InvalidCastException.
            csiWizardDataFgnNet d = (csiWizardDataFgnNet)data;

            Comune = d.Comune;
            Nome = d.Nome;
            Tipo = d.Tipo;
            Ambito = d.Ambito;

            // The calculation objects get the wizard values only in the verification domain. Under
            // isEI() the calculation, record 3168/1, the project and record 184/1 are all updated;
            // under isSS() only FGN_CALCOLO is. Each object is checked for null first, so a
            // missing one is skipped.
            if (csiTaskManager.isEI() && getExt().Equals(FgnNet.ExtVerifica))
            {
                csiObject calcolo = component.getObject((int)csiObjectType.FGN_CALCOLO, 1);
                if (!object.Equals(calcolo, null))
                {
                    calcolo.setVar("Dotazione", d.Dotazione);
                    calcolo.setVar("Kp", d.Kp);
                    calcolo.setVar("Metodo", d.Metodo);
                }
                csiObject unificato = component.getObject(3168, 1);
                if (!object.Equals(unificato, null))
                {
                    unificato.setVar("Dotazione", d.Dotazione);
                    unificato.setVar("Kp", d.Kp);
                    unificato.setVar("Cp", d.Cp);
                }
                csiObject progetto = component.getObject((int)csiObjectType.FGN_PROGETTO, 1);
                if (!object.Equals(progetto, null))
                {
                    progetto.setVar("Dotazione", d.Dotazione);
                    progetto.setVar("Kp", d.Kp);
                    progetto.setVar("Cp", d.Cp);
                }
                csiObject simulazione = component.getObject(184, 1);
                if (simulazione != null)
                    simulazione.setVar("AmbienteSimulazione", d.bAmbienteSimulazione);
            }
            else if (csiTaskManager.isSS() && getExt().Equals(FgnNet.ExtVerifica))
            {
                csiObject calcolo = component.getObject((int)csiObjectType.FGN_CALCOLO, 1);
                if (!object.Equals(calcolo, null))
                {
                    calcolo.setVar("Dotazione", d.Dotazione);
                    calcolo.setVar("Kp", d.Kp);
                    calcolo.setVar("Metodo", d.Metodo);
                }
            }

            // Makes the wizard's collector the component's default object, if the wizard supplied
            // one.
            if (d.collettore != null) component.setDefaultObject(d.collettore);

            // d.legpio picks both the description, taken from LegPio._ListofTipoLeggePioggia, and
            // the coefficient set copied into the law; index 3 changes only the description. An
            // index beyond the list throws when the description is read.
            csiLeggePioggia legpio = (csiLeggePioggia)component.getObject(3122, 1);
            if (!object.Equals(legpio, null))
            {
                legpio.Descrizione = LegPio._ListofTipoLeggePioggia[d.legpio];
                if (d.legpio == 0)
                {
                    legpio.a = d.legpio1_a;
                    legpio.n = d.legpio1_n;
                }
                else if (d.legpio == 1)
                {
                    legpio._a = d.legpio2_a;
                    legpio._n = d.legpio2_n;
                    legpio.a1 = d.legpio2_a1;
                    legpio.n1 = d.legpio2_n1;
                    legpio.to = d.legpio2_to;
                }
                else if (d.legpio == 2)
                {
                    legpio.__a = d.legpio3_a;
                    legpio.b = d.legpio3_b;
                    legpio.m = d.legpio3_m;
                }
                else if (d.legpio == 3)
                {
                }
            }

            // These coordinates come from the territory's first point. If it is not at the origin,
            // the whole model is moved by its negation; for example, a first point at (1500, 2300)
            // gives delta (-1500, -2300), which puts that point at (0, 0).
            double xmin = territorio.getX(0);
            double ymin = territorio.getY(0);
            if (xmin != 0 || ymin != 0)
            {
                point3D delta = new point3D(-xmin, -ymin);
                component.OnMoveTerritorio(delta);
            }

            // Same single-subcomponent rule as in getWizardData, so the subcomponent that added
            // the extra fields is the one that applies them.
            if (component.subComponents.Count == 1)
                component.subComponents[0].applyWizardData(data);
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Starts from the base commands. Titles are used as dictionary keys and Add throws
            // ArgumentException on a duplicate key, so no title below may match one already in the
            // dictionary.
            Dictionary<string, csiActionCommand> mydictionary = base.getCommands();
            if (object.Equals(mydictionary, null))
                mydictionary = new Dictionary<string, csiActionCommand>();

            csiActionCommand command;


            // The same conditions as the "Definizione profili" view mode in getViewMode and the
            // "Definisci Profilo" rule in isEnabledCommand; they should change together.
            if ((csiTaskManager.isSS() && getExt().Equals(FgnNet.ExtProfile)) || (csiTaskManager.isEI() && csiTaskManager.app.getFlag("FGN.6")))
            {
                command = new csiActionCommand(component, this);
                command.cmd = (int)csiCmd.MANUALCALC;
                command.cmd_cad = (int)csiCmdCad.HYDRAULIC;
                command.ot_type = this.csiType();
                command.objID = this.ID;
                command.icon = (int)csiIcon.wizard;
                // The action number is the position this entry will have once added; for example,
                // with three base commands it becomes 4.
                command.action = mydictionary.Count + 1;
                command.title = "Definisci Profilo";
                command.text = "Seleziona i collettori:";
                command.bCADView = true;
                mydictionary.Add(command.title, command);
            }

            if ((csiTaskManager.isSS() && getExt().Equals(FgnNet.ExtVerifica)) || (csiTaskManager.isEI() && csiTaskManager.app.getFlag("FGN.2")))
            {
                command = new csiActionCommand(component, this);
                command.cmd = (int)csiCmd.EDIT;
                // Opens record 1 of the calculation object for editing, not this network.
                command.ot_type = (int)csiObjectType.FGN_CALCOLO;
                command.objID = 1;
                command.icon = (int)csiIcon.calcola;
                command.title = "Calcolo";
                command.bDataEditView = true;
                command.bCADView = true;
                mydictionary.Add(command.title, command);
            }
            // "Esporta profili" is offered only in the verification domain of the isSS()
            // application, and only when the profile domain is enabled, since the export opens the
            // copy as a profile file.
            if (csiTaskManager.isSS() && getExt().Equals(FgnNet.ExtVerifica) && csiTaskManager.app.getDomainEnabled(FgnNet.ExtProfile))
            {
                command = new csiActionCommand(component, this);
                // Unlike the other entries, cmd here holds a running number instead of a csiCmd
                // value, and bSend2obj is set; ExecuteAction then matches the command by its
                // title.
                command.cmd = mydictionary.Count + 1;
                command.bSend2obj = true;
                command.ot_type = this.csiType();
                command.objID = this.ID;
                command.title = "Esporta profili";
                command.bDataEditView = true;
                command.icon = (int)csiIcon.esporta;
                mydictionary.Add(command.title, command);
            }

            if (csiTaskManager.isEI())
            {
                if (csiTaskManager.app.getFlag("FGN.7"))
                {
                    command = new csiActionCommand(component, this);
                    command.cmd = (int)csiCmd.EDIT;
                    command.ot_type = (int)csiObjectType.FGN_PROGETTO;
                    command.objID = 1;
                    command.icon = (int)csiIcon.progetta;
                    command.title = "Progetto";
                    command.bDataEditView = true;
                    command.bCADView = true;
                    mydictionary.Add(command.title, command);
                }
                if (csiTaskManager.app.getFlag("FGN.8"))
                {
                    command = new csiActionCommand(component, this);
                    command.cmd =  (int) csiCmd.EDIT;
                    command.ot_type = (int)csiObjectType.COMPUTO_METRICO;
                    command.objID = 1;
                    command.icon = (int)csiIcon.computo;
                    command.title = "Computo";
                    command.bDataEditView = true;
                    mydictionary.Add(command.title, command);
                }
                if (csiTaskManager.app.getFlag("FGN.14"))
                {
                    command = new csiActionCommand(component, this);
                    command.cmd = (int)csiCmd.SELECT;
                    command.ot_type = (int)csiObjectType.FGN_VERIFICA;
                    command.icon = (int)csiIcon.verifica;
                    command.title = "Verifiche statiche";
                    // The filter leaves out record ID 1, as draw does when it lists static
                    // verifications with "ID>1".
                    command.filter = "ID>1";
                    command.bDataEditView = true;
                    command.bCADView = true;
                    mydictionary.Add(command.title, command);
                }
            }
            return mydictionary;
        }


        public override bool isEnabledCommand(string title, csiDrawMode mode)
        {
            // Commands are matched by title. Contains accepts any title holding the word, while
            // Equals needs the exact text, so "Calcolo" also matches longer titles but "Definisci
            // Profilo" must match exactly. View mode names not listed at the end of the chain
            // enable every command.
            if (mode.viewmodeName.Equals("Modello") || mode.viewmodeName.Equals("") || mode.viewmodeName.Equals("Default"))
            {
                if (title.Contains("Proprietà"))
                    return true;
                else if (title.Contains("Check"))
                    return true;
                else if (title.Contains("schema"))
                    return true;
                else if (title.Equals("Profilo semplificato"))
                {
                    // "Profilo semplificato" is enabled in the model view either for a profile
                    // file or under isEI() with flag FGN.6.
                    return getExt().Equals(FgnNet.ExtProfile) ||
                            (csiTaskManager.isEI() && csiTaskManager.app.getFlag("FGN.6"));
                }
                else
                    return false;
            }
            else if (mode.viewmodeName.Equals("Definizione profili"))
            {
                if (title.Contains("Proprietà"))
                    return true;
                else if (title.Contains("Check"))
                    return true;
                else if (title.Equals("Definisci Profilo"))
                    if (component.getDataCount((int)csiObjectType.COLLETTORE_SCARICO) > 0)
                    {
                        return getExt().Equals(FgnNet.ExtProfile) ||
                                        (csiTaskManager.isEI() && csiTaskManager.app.getFlag("FGN.6"));
                    }
                    else
                        return false;
                else
                    return false;
            }
            else if (mode.viewmodeName.StartsWith("Verifica idraulica"))
            {
                if (title.Contains("Proprietà"))
                    return true;
                else if (title.Contains("Check"))
                    return true;
                else if (title.Contains("Calcolo"))
                {
                    // The same conditions that add "Calcolo" in getCommands, so it is enabled only
                    // where it was added.
                    return (csiTaskManager.isSS() && getExt().Equals(FgnNet.ExtVerifica)) ||
                                    (csiTaskManager.isEI() && csiTaskManager.app.getFlag("FGN.2"));
                }
                else
                    return false;
            }
            else if (mode.viewmodeName.StartsWith("Verifica statica"))
            {
                if (title.Contains("Proprietà"))
                    return true;
                else if (title.Contains("Check"))
                    return true;
                else
                    return false;
            }
            else if (mode.viewmodeName.Equals("Analisi"))
            {
                if (title.Contains("Proprietà"))
                    return true;
                else if (title.Contains("Check"))
                    return true;
                else if (title.Contains("Analisi"))
                    return true;
                else if (title.Contains("Esplora"))
                    return true;
                else
                    return false;
            }
            else if (mode.viewmodeName.Equals("Progetto"))
            {
                if (title.Contains("Proprietà"))
                    return true;
                else if (title.Contains("Check"))
                    return true;
                else if (title.Contains("Progetto"))
                    return true;
                else if (title.Contains("Esplora"))
                    return true;
                else
                    return false;
            }
            else return true;
        }
        /// <summary>
        /// Child objects are listed only in the model view ("Modello", "" or "Default"); every
        /// other view mode hides them.
        /// </summary>
        public override bool isEnabledChild(string child, csiDrawMode mode)
        {
            if (!mode.viewmodeName.Equals("Modello") && !mode.viewmodeName.Equals("") && !mode.viewmodeName.Equals("Default"))
                return false;
            return true;
        }
        public override bool isEnabledViewMode(string title, csiDrawMode mode)
        {
            return true;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // getCommands is rebuilt here, and the action number is looked up in it; any state
            // that changes which commands are added between building the menu and running the
            // action shifts the numbers.
            string title = component.getCommandKey(getCommands(), action);

            if (title.Contains("Check"))
            {
                // Check is handed to the component as the CAD CHECK command with empty parameters.
                component.ExecuteAction(this, (int)csiCmdCad.CHECK, 0, 0, "");
                return true;
            }

            else if (title.Equals("Definisci Profilo"))
            {
                // param3 holds the collectors chosen for the profile; an empty string means the
                // user cancelled.
                if (!param3.Equals(""))
                {
                    // getCheckProfilo returns "" when the selection does not form a valid profile,
                    // and a name otherwise.
                    string nome = component.getCheckProfilo(param3);
                    if (nome.Equals(""))
                    {
                        csiActionCommand.ShowMessage(component, this, "Profilo non valido");
                    }
                    else
                    {
                        // The new profile is redrawn in the calling view. Turning the theme off
                        // and on again makes the view refresh; sender must be an IEdsCADView,
                        // because as gives null otherwise.
                        csiProfilo profilo = csiProfilo.add(component, 1, "", nome);
                        if (profilo != null)
                        {
                            profilo.redraw(sender as IEdsCADView, 3);
                            (sender as IEdsCADView).activateTheme(false);
                            (sender as IEdsCADView).activateTheme(true);
                            csiActionCommand.ShowMessage(component, this, "Profilo <" + profilo.Nome + "> creato con successo");
                        }
                    }
                }
                else
                    csiActionCommand.ShowMessage(component, this, "Profilo annullato");
                return true;
            }

            else if (title.Equals("Esporta profili"))
            {
                // An empty return means the dialog was cancelled, and nothing is exported.
                string fileToSave = csiActionCommand.SaveFileDialog(component, this,
                    "Seleziona nome", "file profili *" + FgnNet.ExtProfile + "|*." + FgnNet.ExtProfile);
                if (!fileToSave.Equals(""))
                {
                    string baseFileName = component.getActiveFileName();
                    // The export copies the whole active file; this File.Copy does not overwrite,
                    // so an existing target raises IOException. The ".default" file beside it is
                    // copied with overwrite, and the copy is then opened.
                    System.IO.File.Copy(baseFileName, fileToSave);
                    if (System.IO.File.Exists(baseFileName + ".default"))
                        System.IO.File.Copy(baseFileName + ".default", fileToSave + ".default", true);
                    csiActionCommand.openComponent(component, this, fileToSave);
                }
                return true;
            }

            else if (title.Equals("Utenze"))
            {
                // param3 is a link string; the users associated with the linked object are
                // selected into data type 496 and shown in a list editor.
                if (!param3.Equals(""))
                {
                    csiObject link = csiObjectLink.getCsiObject(component, param3);
                    if (!object.Equals(link, null))
                    {
                        // The earlier selection for type 496 is cleared first, so the list shows
                        // only the users of this link.
                        component.resetSelectedData(496);
                        component.selectedObjectsAssociate(link.getAssociationName(), "Associa a", Utenza.CLASSNAME + ".*");
                        csiActionCommand.ShowListEditorSelected(component, this, 496, "Utenze collegate");
                    }
                }
                return true;
            }

            else if (title.Equals("Generazione pozzetti"))
            {
                if (!object.Equals(param3, null))
                {
                    // The parameter must split into exactly two ';'-separated parts: "a;b" passes,
                    // while "a" or "a;b;c" do nothing. The parts themselves are not read here.
                    string[] sp = param3.Split(new char[] { ';' });
                    if (sp.Length == 2)
                    {
                        csiGeneraPozzetti generaPozzetti = (csiGeneraPozzetti)component.getObject(3175);
                        if (!object.Equals(generaPozzetti, null))
                        {
                            csiActionCommand cmd = new csiActionCommand(component, this);
                            // Opens record 1 of object 3175 for editing. This branch does not
                            // return, so control goes on to base.ExecuteAction.
                            cmd.EditObject(3175, 1, "", false);
                        }
                    }
                }
            }

            // Titles not handled above, and "Generazione pozzetti", are passed to the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        #region proprietà personalizzate
        /// <summary>
        /// Turns string properties into exclusive drop-down lists. Tipo and Ambito use the FgnNet
        /// lists, Comune uses the "Nome" column of the Comune data, and other property names return
        /// null.
        /// </summary>
        private class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(
                System.ComponentModel.ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name == "Tipo")
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(FgnNet._ListofTipo);
                else if (context.PropertyDescriptor.Name == "Ambito")
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(FgnNet._ListofAmbito);
                else if (context.PropertyDescriptor.Name == "Comune")
                {
                    // context.Instance is cast to csiObject to reach its component, which holds
                    // the Comune data.
                    csiObject o = (csiObject)context.Instance;
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(o.component.getDataColumnsValues("Comune", "Nome"));
                }
                else
                    return null;
            }
        }

        [System.ComponentModel.Description("Ambito della fognatura")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "Condominiale;Urbano;Intercomunale")]
        public string Ambito
        {
            get
            {
                // FgnNet._ListofAmbito[0] is passed as the default argument of getCheckString.
                return getCheckString("Ambito", FgnNet._ListofAmbito[0]);
            }
            set
            {
                setVar("Ambito", value);
            }
        }

        [System.ComponentModel.Description("Affondamento di default del primo vertice del collettore")]
        [System.ComponentModel.Category("M) Modellazione")]
        [System.ComponentModel.DisplayName("Affondamento dei collettori")]
        [Range("[0;10]")]
        [SdM(uSdM.m, uSdM.m)]
        public double Zini
        {
            get
            {
                return getVarD("Zini");
            }
            set
            {
                // checkRange checks the value against the stored range for "Zini", which the Range
                // attribute gives as 0 to 10 m. An out-of-range value such as 12 is not stored;
                // showRange is called and the old value stays.
                if (this.checkRange("Zini", value))
                    setVar("Zini", value);
                else
                    this.showRange("Zini");
            }
        }
        [System.ComponentModel.Description("Passo di elevazione con i comandi sposta giù/su")]
        [System.ComponentModel.Category("M) Modellazione")]
        [System.ComponentModel.DisplayName("Passo di elevazione del collettore")]
        [Range("[0;1]")]
        [SdM(uSdM.m, uSdM.m)]
        public double deltaZ
        {
            get
            {
                return getVarD("deltaZ");
            }
            set
            {
                // Same rule as Zini with the range 0 to 1 m: 0.25 is stored, 1.5 is rejected and
                // reported.
                if (this.checkRange("deltaZ", value))
                    setVar("deltaZ", value);
                else
                    this.showRange("deltaZ");

            }
        }
        [System.ComponentModel.Description("Attiva/Disattiva l'assegnazione automatica dell'altezza pozzetti")]
        [System.ComponentModel.Category("M) Modellazione")]
        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        [System.ComponentModel.DisplayName("Assegnazione automatica altezza pozzetti")]
        public bool pozzHautom
        {
            get { return getVarB("pozzHautom"); }
            // Besides storing the flag, the setter copies it into the static csiPozzetto.bHautom
            // and refreshes csiPozzetto.DHAutom from the stored pozzDH, so both statics describe
            // this network.
            set {
                setVar("pozzHautom", value);
                csiPozzetto.bHautom = value;
                csiPozzetto.DHAutom = pozzDH;
            }
        }

        [System.ComponentModel.Description("Abbassamento rispetto al collettore più in basso assegnata ai pozzetti in modalità automatica")]
        [System.ComponentModel.Category("M) Modellazione")]
        [System.ComponentModel.DisplayName("Abbassamento pozzetti")]
        [Range("[0;2]")]
        [SdM(uSdM.m, uSdM.m)]
        public double pozzDH
        {
            get { return getVarD("pozzDH"); }
            set {
                // Only a value within 0 to 2 m is stored and copied into csiPozzetto.DHAutom; a
                // rejected value changes neither.
                if (this.checkRange("pozzDH", value))
                {
                    setVar("pozzDH", value);
                    csiPozzetto.DHAutom = value;
                }
                else
                    this.showRange("pozzDH"); 
            }
        }

        [System.ComponentModel.Description("Consente di gestire più reti")]
        [System.ComponentModel.Category("M) Modellazione")]
        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        [System.ComponentModel.DisplayName("Utilizza sottoreti")]
        public bool sottoreti
        {
            // When true, draw also draws the main object of each linked sub-network.
            get { return getVarB("sottoreti"); }
            set { setVar("sottoreti", value); }
        }


        [System.ComponentModel.Description("Utilizza i pozzetti come nodi")]
        [System.ComponentModel.Category("M) Modellazione")]
        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        [System.ComponentModel.DisplayName("Utilizza nodi")]
        public bool usaNodi
        {
            get { return getVarB("usaNodi"); }
            set { setVar("usaNodi", value); }
        }

        #endregion

        public override void draw(csiDrawMode mode)
        {
            // These static references of csiPozzetto and csiEMTrasporto are set to null before
            // base.draw, so values left by an earlier draw do not carry into this one.
            csiPozzetto.rif = null;
            csiPozzetto.territorio = null;
            csiEMTrasporto.territorio = null;
            csiEMTrasporto.rif = null;
            base.draw(mode);

            // In drawmode 0 with viewmode 4, a circle is drawn for each static verification linked
            // to a collector vertex: green when Verifica is "soddisfatta", red otherwise.
            if (mode.drawmode == 0 && mode.viewmode == 4)
            {//visualizzazione riferite al tubo
                // The layer name comes from object 3124's own layer for this mode; the layer is
                // added, and drawing takes place only while it is on.
                string layername = component.getObject(3124).getLayerName(mode);
                mode.view.addLayer(layername, csiColor.foreground, 0, true);
                if (mode.view.isOnLayer(layername))
                {//link riferiti a tubi

                    mode.view.changeLayer(layername);

                    csiObject[] listOfObj = component.getObjectsFS(3124, "ID>1", "");
                    if (listOfObj != null && listOfObj.Length > 0)
                    {
                        // The loop counts from 1 and reads listOfObj[i - 1], so every element is
                        // visited once.
                        for (int i = 1; i <= listOfObj.Length; i++)
                        {
                            csiVerificaStaticaTubo verificaTubo = listOfObj[i - 1] as csiVerificaStaticaTubo;
                            if (verificaTubo.ID > 1 && !verificaTubo.Link.Equals(""))
                            {//verifica collegata
                                csiObject link = csiObjectLink.getCsiObject(component, verificaTubo.Link);
                                if (link != null && link.csiType() == (int)csiObjectType.COLLETTORE_SCARICO)
                                {//collegato ad un collettore
                                    // getPos gives a 1-based vertex position in the collector;
                                    // pts.Length >= pos makes pts[pos - 1] valid. For example, pos
                                    // 3 on a five-vertex collector draws a radius-5 circle at
                                    // pts[2].
                                    int pos = System.Convert.ToInt16(csiObjectLink.getPos(component, verificaTubo.Link));
                                    point3D[] pts = link.loadCoords(mode.drawmode);
                                    if (pts != null && pts.Length >= pos)
                                    {
                                        IEdsCADView v = mode.view as IEdsCADView;
                                        ((IEdsDrawView)v).setLink(verificaTubo.csiType(), verificaTubo.ID);
                                        v.setTooltip(verificaTubo.getTooltip(mode));
                                        if (verificaTubo.Verifica == "soddisfatta")
                                            v.setColor(csiColor.green);
                                        else
                                            v.setColor(csiColor.red);
                                        v.addCircle(pts[pos - 1].x, pts[pos - 1].y, 5);
                                        // The layer is set again after each circle, and at the end
                                        // drawing returns to Entity.LAYERZERO.
                                        mode.view.changeLayer(layername);
                                    }
                                }
                            }
                        }
                    }
                    mode.view.changeLayer(Entity.LAYERZERO);
                }
            }

            if (sottoreti)
            {
                csiObject[] obj = component.getObjects((int)csiObjectType.CONNETTORE);
                if (obj != null && obj.Length > 0)
                {
                    // Each connector that is a csiModel gives a sub-network domain: the file name
                    // is getActiveFileName(3) plus its Riferimento. The main object of that domain
                    // is drawn with the same mode; anything that fails to resolve is skipped.
                    string basename = component.getActiveFileName(3);
                    foreach (var o in obj)
                    {
                        csiModel model = o as csiModel;
                        if (model != null)
                        {
                            csiComponent psubc = csiTaskManager.getDomainByFilename(basename + model.Riferimento);
                            if (psubc != null)
                            {
                                csiObject subc = psubc.getMainObject();
                                if (subc != null)
                                    subc.draw(mode);
                            }
                        }
                    }
                }

            }
        }

        public override string getDocumentTemplate(int index)
        {
            string outputpath = component.getOutputPath();
            // The path is the output folder, then the model extension without its first character,
            // then "\object.Template.<index>.docx".
            string templateFullPath = outputpath + component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + ".docx";
            // Tipo at position 1, 2 or 3 of FgnNet._ListofTipo appends "a", "b" or "c" through
            // ExtPath.AppendTo. Any other position keeps the plain template, so index 2 with the
            // third type yields the "b" variant of object.Template.2.docx.
            int type = ExtStrings.indexOf(Tipo, FgnNet._ListofTipo);
            if (type == 1) templateFullPath = ExtPath.AppendTo(templateFullPath, "a");
            else if (type == 2) templateFullPath = ExtPath.AppendTo(templateFullPath, "b");
            else if (type == 3) templateFullPath = ExtPath.AppendTo(templateFullPath, "c");
            return templateFullPath;
        }
        public override string printDocument(int index, string title, int mode)
        {
            string outputpath = component.getOutputPath();
            // The type suffix is not added here; printRelazioneCalcolo adds it to the template it
            // receives.
            string templateFullPath = outputpath + component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + ".docx";
            csiActionCommand cmd = new csiActionCommand(component, this);
            switch (index)
            {
                
                case 1:
                    // When the network has not been calculated, the user is asked whether to
                    // continue; answering no returns "" before any printing.
                    if (!component.bCalculate)
                        if (csiActionCommand.ShowQueryYesNo(component, this, "La rete non è calcolata. Continuare?") == false)
                            return "";
                    // PrintProcess receives the method that builds the document; both cases pass
                    // the same unsuffixed template path.
                    cmd.PrintProcess("Stampa RELAZIONE DI CALCOLO", printRelazioneCalcolo, templateFullPath, mode);
                    break;
                case 2:
                    cmd.PrintProcess(title, printRelazioneLeggePioggia, templateFullPath, mode);
                    break;
                default:
                    csiActionCommand.ShowMessage(component, this, "Impossibile creare il template: " + templateFullPath);
                    break;
            }
            // Always returns "", even after printing.
            return "";
        }
        public string printRelazioneCalcolo(string template, int mode)
        {
            // Under isEI(), record 3168/1 is recalculated with "@print" before anything is read
            // for the report.
            if (csiTaskManager.isEI())
            {
                csiObject unificato = component.getObject(3168, 1);
                if (unificato != null)
                    unificato.recalc("@print");
            }

            // Copies the collectors' lengths and slopes into their calculation fields first, so
            // the report uses current values.
            checkLunghezzePendenzeCalcolo();

            component.printProcess = 0;
            component.printProcessLabel = "Check tipologie...";
            component.printProcess = 5;
            component.printProcessLabel = "Legge di pioggia...";
            string basepath = component.getOutputPath() + component.getModelExt().Substring(1) + "\\";
            csiObject fgncalc = component.getObject((int)csiObjectType.FGN_CALCOLO);
            // Without a calculation object or a rain law no report is built, and "" is returned
            // with no message.
            if (object.Equals(fgncalc, null))
                return "";

            csiLeggePioggia legpio = (csiLeggePioggia)component.getObject((int)csiObjectType.LEGGE_PIOGGIA);
            if (object.Equals(legpio, null))
                return "";
            
            
            // The rain law's position in LegPio._ListofTipoLeggePioggia picks its sub-template.
            // For example, position 2 gives LeggePioggia2.docx, and position 4 uses one template
            // per region instead.
            int type = ExtStrings.indexOf(legpio.Descrizione, LegPio._ListofTipoLeggePioggia);


            component.printProcess = 10;
            string legpiofilename = "";
            if (type != 4)
                legpiofilename = basepath + "LeggePioggia" + type.ToString() + ".docx";
            else
            {
                // One is subtracted from the region's position, so the first entry of
                // LegPio._ListofCompartimenti gives -1 and is reported as unknown. Position 3
                // gives LeggePioggia4_2.docx.
                int comp_ind = ExtStrings.indexOf(legpio.Compartimento, LegPio._ListofCompartimenti) - 1;
                if (comp_ind == -1) {
                    csiActionCommand.ShowMessage(component, this, "Compartimento sconosciuto: " + legpio.Compartimento);
                    return "";
                }
                legpiofilename = basepath + "LeggePioggia4_" + comp_ind.ToString() + ".docx";
            }
            if (!System.IO.File.Exists(legpiofilename))
            {
                
                csiActionCommand.ShowMessage(component, this, "Impossibile trovare il template: " + legpiofilename);
                return "";
            }

            component.printProcess = 15;
            // The rain-law sub-document is filled from this law's record and copied as
            // LeggePioggia.docx. It, Metodo.docx, formulaResistenza.docx and the shape files are
            // all written to basepath before the main document is opened.
            csiPrintDocument legpiodoc = new csiPrintDocument(component, "LeggePioggia", legpio.index);
            legpiodoc.setFormatExt("docx");
            legpiodoc.open(legpiofilename);
            legpiodoc.expandTables(true);
            legpiodoc.convertText();
            legpiodoc.close();
            System.IO.File.Copy(legpiodoc.getOutput(), basepath + "LeggePioggia.docx", true);

            component.printProcessLabel = "Metodo di calcolo...";
            string Metodo = fgncalc.getVarS("Metodo");
            string FormulaK = fgncalc.getVarS("FormulaK");

            // Method mapping: Invaso uses Metodo1, Corrivazione Metodo2, Invaso-K Metodo3a
            // (Desbordes) or Metodo3b (Ciaponi e Papiri), and Invaso-Iannelli Metodo4. Any other
            // combination copies nothing, so an existing Metodo.docx stays as it is.
            if (Metodo.Equals("Invaso"))
            {
                System.IO.File.Copy(basepath + "Metodo1.docx", basepath + "Metodo.docx", true);
            }
            else if (Metodo.Equals("Corrivazione"))
            {
                System.IO.File.Copy(basepath + "Metodo2.docx", basepath + "Metodo.docx", true);
            }
            else if (Metodo.Equals("Invaso-K"))
            {
                if (FormulaK.Equals("Desbordes"))
                    System.IO.File.Copy(basepath + "Metodo3a.docx", basepath + "Metodo.docx", true);
                else if (FormulaK.Equals("Ciaponi e Papiri"))
                    System.IO.File.Copy(basepath + "Metodo3b.docx", basepath + "Metodo.docx", true);
            }
            else if (Metodo.Equals("Invaso-Iannelli"))
            {
                System.IO.File.Copy(basepath + "Metodo4.docx", basepath + "Metodo.docx", true);
            }

            component.printProcessLabel = "Formula di resistenza...";
            // The resistance formula's position in FgnNet._ListofFormula picks the source file;
            // for example, position 1 copies formulaResistenza1.docx. A missing source makes
            // File.Copy throw, and nothing here catches it.
            int FormulaRes = ExtStrings.indexOf(fgncalc.getVarS("Formula"), FgnNet._ListofFormula);
            System.IO.File.Copy(basepath + "formulaResistenza" + FormulaRes.ToString() + ".docx", basepath + "formulaResistenza.docx", true);

            // Usage flags are cleared on the component and on cmpTipologie, when there is one,
            // before each shape marks its own use; otherwise flags from an earlier print would
            // remain.
            component.ClearUtilizzoTipologie();
            if (component.cmpTipologie != null)
                component.cmpTipologie.ClearUtilizzoTipologie();


            string[] tdsf = { "Circolare cava", "Ovoidale", "Scatolare", "Scatolare con fondello centrale", "Scatolare con fondello laterale", "Trapezia" };
            foreach (var td in tdsf)
            {
                // A shape is printed only if its list template exists. Its pipe types are filtered
                // to those with Utilizzata=true, and the output is copied to basepath as
                // "<shape>.docx".
                string tipologiafile = basepath + "list.Tipologia.Forma2D." + td + ".docx";
                if (System.IO.File.Exists(tipologiafile))
                {
                    component.UpdateUtilizzoTipologie(td, "CollettoreScarico");
                    csiPrintDocument tipologiadoc = new csiPrintDocument(component, "Tipologia", 1);
                    tipologiadoc.setFormatExt("docx");
                    tipologiadoc.addFilter((int)csiObjectType.TIPO_TUBAZIONE, "Utilizzata=true");
                    tipologiadoc.open(tipologiafile);
                    tipologiadoc.expandTables(true);
                    tipologiadoc.convertText();
                    tipologiadoc.close();
                    System.IO.File.Copy(tipologiadoc.getOutput(), basepath + td + ".docx", true);
                }
            }

            component.printProcess = 20;
     
            //template relazione 
            int tp = ExtStrings.indexOf(Tipo, FgnNet._ListofTipo);
            if (tp == 1) template = ExtPath.AppendTo(template, "a");
            else if (tp == 2) template = ExtPath.AppendTo(template, "b");
            else if (tp == 3) template = ExtPath.AppendTo(template, "c");

            csiPrintDocument desdoc = new csiPrintDocument(component, "Fognatura", index);
            // The view format (default "pdf") is used unless mode is 1, which switches to the edit
            // format (default "docx").
            desdoc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1)
                desdoc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            // The final name joins getActiveFileName(3) and getActiveFileName(2) with ".Relazione
            // di calcolo." and the chosen extension.
            string outputpdfname = component.getActiveFileName(3) + component.getActiveFileName(2) +
                                ".Relazione di calcolo." + desdoc.formatExt;

            if (desdoc.open(template, component.getOutputPath() + "fgn\\"))
            {
                component.printProcessLabel = "Inclusione file...";
                // Order matters: includes are resolved first, so the sub-documents prepared above
                // become part of the document before blocks, tables and text are expanded.
                desdoc.checkInclude();
                component.printProcess = 10;
                component.printProcessLabel = "Conversione blocchi...";
                desdoc.testConditionalBlocks(2);
                component.printProcess = 25;
                component.printProcessLabel = "Espansione blocchi...";
                desdoc.expandBlocks();
                component.printProcess = 30;
                component.printProcessLabel = "Conversione tabelle...";
                desdoc.expandTables(true);
                component.printProcess = 70;
                component.printProcessLabel = "Conversione testo...";
                desdoc.convertText();
                component.printProcess = 90;
                component.printProcessLabel = "Chiusura...";
                desdoc.close(true);
                component.printProcess = 100;
                // The output is copied to the final name and the temporary file deleted. If that
                // fails, the temporary output path is returned instead, so the caller still gets a
                // document.
                try { System.IO.File.Copy(desdoc.getOutput(), outputpdfname, true); System.IO.File.Delete(desdoc.getOutput()); return outputpdfname; }
                catch { return desdoc.getOutput(); }
            }
            else
            {
                component.printProcessLabel = "Impossibile creare il documento";
                component.printProcess = 100;
                return "";
            }
        }

        public string printRelazioneLeggePioggia(string template, int mode)
        {
            csiLeggePioggia leggePioggia = (csiLeggePioggia)component.getObject((int)csiObjectType.LEGGE_PIOGGIA);
            if (object.Equals(leggePioggia, null))
                return "";

            // The station is looked up by the name stored in the law and made the current
            // STAZIONE_PIOGGIA object, so the document reads that station. Without a station, a
            // message is shown and "" is returned.
            csiStazionePioggia stazione = (csiStazionePioggia)component.getObject((int)csiObjectType.STAZIONE_PIOGGIA, "Nome", leggePioggia.Stazione);
            if (!object.Equals(stazione, null))
                component.setCurrentObject((int)csiObjectType.STAZIONE_PIOGGIA, stazione.index);
            else
            {
                csiActionCommand.ShowMessage(component, this, "La legge di pioggia non ha una stazione di pioggia assegnata");
                return "";
            }

            csiPrintDocument desdoc = new csiPrintDocument(component, "LeggePioggia", 1);

            // Here mode 0 selects the view format and every other mode the edit format, whereas
            // printRelazioneCalcolo switches only for mode 1.
            if (mode == 0)
                desdoc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else
                desdoc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            string outputpdfname = component.getActiveFileName(3) + component.getActiveFileName(2) +
                                ".Relazione legge di pioggia." + desdoc.formatExt;

            // The result of open is not checked, and the progress steps that follow run either
            // way.
            desdoc.open(template);
            desdoc.setProcess(30);
            desdoc.testConditionalBlocks();
            desdoc.setProcess(50);
            desdoc.expandBlocks();
            desdoc.setProcess(60);
            desdoc.expandTables(true);
            desdoc.setProcess(80);
            desdoc.convertText();
            // trim is applied to this report only, after the text is converted.
            desdoc.trim();
            desdoc.setProcess(100);
            desdoc.close();
            try { System.IO.File.Copy(desdoc.getOutput(), outputpdfname, true); System.IO.File.Delete(desdoc.getOutput()); return outputpdfname; }
            catch { return desdoc.getOutput(); }
        }

        /// <summary>
        /// Reads "key=value" lines and skips empty lines and lines starting with '#'. It returns
        /// false only when the file is missing; otherwise it returns true, however many lines
        /// matched.
        /// </summary>
        public override bool loadExternalData(string filename)
        {
            if (!File.Exists(filename)) return false;
            FileInfo fileRead = new FileInfo(filename);
            long len = fileRead.Length;

            StreamReader r = new StreamReader(filename);
            string line = r.ReadLine();

            int oki = 0;
            while (!object.Equals(line, null))
            {
                if (line.Equals("") || line[0] == '#')
                {
                    line = r.ReadLine();
                    continue;
                }

                // Empty parts are removed, and exactly two parts are required. "Nome=Rete A" is
                // applied, while "Nome=" (one part) and "a=b=c" (three parts) are ignored.
                string[] t = line.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                if (t.Length == 2)
                {
                    string var = t[0];
                    string val = t[1];

                    if (var.Equals("Nome"))
                        setVar("Nome", val);
                    else if (var.Equals("Tipo"))
                        Tipo = val;
                    else if (var.Equals("Ambito"))
                        Ambito = val;
                    else if (var.StartsWith("Affondamento"))
                        Zini = System.Convert.ToDouble(val);
                    else if (var.StartsWith("Passo"))
                        deltaZ = System.Convert.ToDouble(val);

                    // oki counts the two-part lines, including those whose key matched nothing.
                    oki++;
                }
                line = r.ReadLine();
            }

            r.Close();

            return true;
        }

        public void checkLunghezzePendenzeCalcolo()
        {
            // When LungCalcAutom or PendCalcAutom is set, each COLLETTORE_SCARICO's current
            // Lunghezza or pendenza is copied into lunghezza_calc or pendenza_calc.
            // printRelazioneCalcolo calls this before reading any results.
            if (LungCalcAutom || PendCalcAutom)
            {
                csiObject[] pozz = component.getObjects((int)csiObjectType.COLLETTORE_SCARICO);
                foreach (csiObject o in pozz)
                {
                    csiCollettoreScarico c = o as csiCollettoreScarico;
                    if (LungCalcAutom)
                        c.setVar("lunghezza_calc", c.Lunghezza);
                    if (PendCalcAutom)
                        c.setVar("pendenza_calc", c.pendenza);
                }
            }
        }
    }
}
