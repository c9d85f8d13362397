/*
 * Models a network object on top of the transport base class: it exposes editable settings to a
 * property grid, lists and runs commands, and prints reports. The settings live in the object's
 * variable store through getVar/setVar, and drop-down lists come from the nested string
 * converters. Display switches are kept in static fields of csiEMTrasporto and
 * csiCondottaPressione. getViewOptionObject copies them into a ViewOption, and
 * ExecuteAction(object) writes them back, so they are shared by every object that reads them.
 * getCommands builds commands keyed by title, and ExecuteAction(sender, action, …) maps an action
 * number back to one of those titles before dispatching. init and the pozzetto setters push
 * pozzHautom and pozzDH into static csiPozzetto fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.ComponentModel;
using Google.Maps;
using System.IO.Compression;
using edisonLib;

namespace selbeZa
{
    public class csiReteIrrigua : csiReteTrasporto
    {
        /// <summary>
        /// Gives the property grid a closed drop-down list for the Tipo and Comune properties;
        /// because the values are exclusive, the user can only pick listed entries.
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
                // Tipo takes the static type list. Comune reads the Nome column of the Comune data
                // through the edited instance's component, so context.Instance must be a
                // csiObject. Any other property gets null, which means no list.
                if (context.PropertyDescriptor.Name.Equals("Tipo")) return new StandardValuesCollection(IrrNet._ListofTipo);
                else if (context.PropertyDescriptor.Name.Equals("Comune")) return new StandardValuesCollection(((csiObject)context.Instance).component.getDataColumnsValues("Comune", "Nome"));
                else return null;
            }
        }
        /// <summary>
        /// Options object shown in the property grid for a view. The public fields are the backing
        /// store and hold the defaults; getViewOptionObject fills the flags from the shared static
        /// switches and ExecuteAction(object) copies them back.
        /// </summary>
        public class ViewOption
        {
            public bool _VisualizzaVerticiInterni = false;
            public string _BloccoVertice = "";
            public double _ScalaBloccoVertice = 10;
            public bool _VisualizzaBocchiAncoraggio = true;
            public bool _VisualizzaPezziSpeciali = true;
            public bool _VisualizzaSfiati = true;
            public bool _VisualizzaScarichi = true;
            public bool _VisualizzaValvole = true;
            public bool _VisualizzaIdranti = true;
            public bool _VisualizzaVenturimetri = true;
            /// <summary>
            /// The field initializers already set every default, so the constructor has nothing to
            /// do.
            /// </summary>
            public ViewOption()
            {
            }

            /// <summary>
            /// The letter prefix in each Category string sets the order in which the property grid
            /// lists the groups, because the grid sorts categories alphabetically by default.
            /// </summary>
            [TypeConverter(typeof(edsBooleanConverter))]
            [DisplayName("Visualizza vertici interni"), Description("Visualizza i vertici interni con il blocco di riferimento"), Category("B) Planimetria")]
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
            /// <summary>
            /// Offers a closed drop-down for BloccoVertice only, filled from the block list held
            /// statically on csiComponent.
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
                    if (context.PropertyDescriptor.Name.Equals("BloccoVertice")) return new StandardValuesCollection(csiComponent._ListofBlocks);
                    else return null;
                }
            }
            /// <summary>
            /// The value must be one of csiComponent._ListofBlocks, because the converter marks its
            /// list as exclusive.
            /// </summary>
            [DisplayName("Nome del blocco vertice"), Description("Nome del blocco per la visualizzazione del vertice interno"), Category("B) Planimetria"), TypeConverter(typeof(objStringConverter))]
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
            [DisplayName("Scala del blocco vertice"), Description("Scala del blocco per la visualizzazione del vertice interno"), Category("B) Planimetria")]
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
            /// <summary>
            /// This property reads and writes the field _VisualizzaBocchiAncoraggio, whose name
            /// differs from the property name.
            /// </summary>
            [TypeConverter(typeof(edsBooleanConverter))]
            [DisplayName("Visualizza blocchi"), Description("Visualizza i blocchi di ancoraggio"), Category("C) Elementi interni condotta")]
            public bool VisualizzaBlocchiAncoraggio
            {
                get
                {
                    return _VisualizzaBocchiAncoraggio;
                }
                set
                {
                    _VisualizzaBocchiAncoraggio = value;
                }
            }
            [TypeConverter(typeof(edsBooleanConverter))]
            [DisplayName("Visualizza pezzi speciali"), Description("Visualizza i pezzi speciali"), Category("C) Elementi interni condotta")]
            public bool VisualizzaPezziSpeciali
            {
                get
                {
                    return _VisualizzaPezziSpeciali;
                }
                set
                {
                    _VisualizzaPezziSpeciali = value;
                }
            }
            [TypeConverter(typeof(edsBooleanConverter))]
            [DisplayName("Visualizza sfiati"), Description("Visualizza gli sfiati"), Category("C) Elementi interni condotta")]
            public bool VisualizzaSfiati
            {
                get
                {
                    return _VisualizzaSfiati;
                }
                set
                {
                    _VisualizzaSfiati = value;
                }
            }
            [TypeConverter(typeof(edsBooleanConverter))]
            [DisplayName("Visualizza scarichi"), Description("Visualizza gli scarichi"), Category("C) Elementi interni condotta")]
            public bool VisualizzaScarichi
            {
                get
                {
                    return _VisualizzaScarichi;
                }
                set
                {
                    _VisualizzaScarichi = value;
                }
            }
            [TypeConverter(typeof(edsBooleanConverter))]
            [DisplayName("Visualizza valvole"), Description("Visualizza le valvole"), Category("C) Elementi interni condotta")]
            public bool VisualizzaValvole
            {
                get
                {
                    return _VisualizzaValvole;
                }
                set
                {
                    _VisualizzaValvole = value;
                }
            }
            [TypeConverter(typeof(edsBooleanConverter))]
            [DisplayName("Visualizza idranti"), Description("Visualizza gli idranti"), Category("C) Elementi interni condotta")]
            public bool VisualizzaIdranti
            {
                get
                {
                    return _VisualizzaIdranti;
                }
                set
                {
                    _VisualizzaIdranti = value;
                }
            }
            [TypeConverter(typeof(edsBooleanConverter))]
            [DisplayName("Visualizza venturimetri"), Description("Visualizza i venturimetri"), Category("C) Elementi interni condotta")]
            public bool VisualizzaVenturimetri
            {
                get
                {
                    return _VisualizzaVenturimetri;
                }
                set
                {
                    _VisualizzaVenturimetri = value;
                }
            }
        }

        /// <summary>
        /// This overload skips init, so the type list and the csiPozzetto statics are not set from
        /// this object until init is called.
        /// </summary>
        public csiReteIrrigua(csiComponent component) : base(component)
        {
        }
        public csiReteIrrigua(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// bInit lets the caller create the object with an index but defer init.
        /// </summary>
        public csiReteIrrigua(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// Runs the base init first, then replaces the type list. It also copies this network's
        /// pozzHautom and pozzDH into static csiPozzetto fields, so the network initialized most
        /// recently decides those shared values.
        /// </summary>
        public override void init()
        {
            base.init();
            _ListofTipo = IrrNet._ListofTipo;
            csiPozzetto.bHautom = pozzHautom;
            csiPozzetto.DHAutom = pozzDH;
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "ReteIrrigua";
        }

        /// <summary>
        /// This type number is reused as ot_type in getCommands and to count and name networks in
        /// getWizardData.
        /// </summary>
        public override int csiType()
        {
            return 5033;
        }
        
        public override int getIcon(int mode)
        {
            return 176;
        }

       /// <summary>
       /// Builds a fresh snapshot of the current shared display switches; the view argument is not
       /// used. BloccoVertice and ScalaBloccoVertice keep their field defaults.
       /// </summary>
       public override object getViewOptionObject(IEdsView view)
        {
            csiReteIrrigua.ViewOption opt = new ViewOption();
            opt.VisualizzaVerticiInterni = csiEMTrasporto.bVisualizzaVertici;
            opt.VisualizzaBlocchiAncoraggio = csiCondottaPressione.bVisualizzaBlocchiAncoraggio;
            opt.VisualizzaPezziSpeciali = csiCondottaPressione.bVisualizzaPezziSpeciali;
            opt.VisualizzaSfiati = csiCondottaPressione.bVisualizzaSfiati;
            opt.VisualizzaScarichi = csiCondottaPressione.bVisualizzaScarichi;
            opt.VisualizzaValvole = csiCondottaPressione.bVisualizzaValvole;
            opt.VisualizzaIdranti = csiCondottaPressione.bVisualizzaIdranti;
            opt.VisualizzaVenturimetri = csiCondottaPressione.bVisualizzaVenturimetri;
            return opt;
        }

        /// <summary>
        /// Starts from the base list and hides properties by the runtime class name of the
        /// component. Only a component named exactly csiMultiComponent hides Zini and deltaZ; any
        /// other component hides Aggregazione and Elementi. PendCalcAutom and Ambito are hidden in
        /// both cases.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> propertyToHide = new List<string>(base.getHideProperties());
            
            if (!component.GetType().Name.Equals("csiMultiComponent")) propertyToHide.AddRange(new string[] { "Aggregazione", "PendCalcAutom", "Elementi" });
            else propertyToHide.AddRange(new string[] { "Zini", "deltaZ", "PendCalcAutom" });
            propertyToHide.AddRange(new string[] { "Ambito" });

            return propertyToHide.ToArray();
        }

        /// <summary>
        /// Appends the Pozzetti section and then the Condotte section; each call returns the
        /// builder that the next call continues.
        /// </summary>
        public override StringBuilder childrenToJson(StringBuilder strJson)
        {
            strJson = component.childrenToJson(strJson, "Pozzetti", 143, "", "");
            strJson = component.childrenToJson(strJson, "Condotte", 124, "", "");
            return strJson;
        }

        public override int getBIMManagerType()
        {
            return 296;
        }

        /// <summary>
        /// Only draw mode 0 yields the single view mode "Modello"; every other draw mode returns an
        /// empty list.
        /// </summary>
        public override List<string> getViewMode(int drawmode)
        {
            List<string> viewmode = new List<string>();
            if (drawmode == 0)
            {
                viewmode.Add("Modello");
                if (csiTaskManager.isSS())
                {
                }
                else if (csiTaskManager.isEI())
                {
                }
            }
            return viewmode;
        }

        public override string[] getConfigurationElementsForModify()
        {
            return new string[] { "Condotta", "PozzettoAcquedotto", "VerticeCondotta" };
        }

        /// <summary>
        /// The component must be a csiAcqNet. The 'as' cast yields null for any other type, and the
        /// call then throws NullReferenceException.
        /// </summary>
        public override Grafo getGrafo()
        {
            return (component as csiAcqNet).getGrafo();
        }

        /// <summary>
        /// Extends the base commands, or an empty dictionary when the base returns null. Titles are
        /// the dictionary keys, and ExecuteAction matches on them, so a title already present in
        /// the base dictionary makes Add throw ArgumentException. Several commands take their
        /// number from the current count, so the numbering depends on what was added before them.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            if (Equals(cmds, null)) cmds = new Dictionary<string, csiActionCommand>();
            
            csiActionCommand c = new csiActionCommand(component, this);
            // Numbered after the existing entries: if the base returns 3 commands, "Traslazione
            // rete" gets cmd 4.
            c.cmd = cmds.Count + 1;
            c.bSend2obj = true;
            c.ot_type = csiType();
            c.objID = ID;
            c.title = "Traslazione rete";
            c.bCADView = true;
            c.icon = 1323;
            c.bDataTreeView = false;
            cmds.Add(c.title, c);
            // Offered in mode SS when the model extension is prfacq, or in mode EI with flag
            // ACQ.6; isEnabledCommand uses the same test under "Definizione profili". It has fixed
            // cmd 17 and cmd_cad 11, and its action number is the next count.
            if ((csiTaskManager.isSS() && getExt().Equals("prfacq")) || (csiTaskManager.isEI() && csiTaskManager.app.getFlag("ACQ.6")))
            {
                c = new csiActionCommand(component, this);
                c.cmd = 17; c.cmd_cad =11;
                c.ot_type = csiType();
                c.objID = ID;
                c.icon = 328;
                c.action = cmds.Count + 1;c.title = "Definisci Profilo";
                c.bCADView = true;
                c.bDataTreeView = false;
                cmds.Add(c.title, c);
            }
            // Same gate as the Calcolo test in isEnabledCommand. It targets object type 3135 with
            // ID 1, the object whose Formula setWizardData sets.
            if ((csiTaskManager.isSS() && getExt().Equals("acq")) || (csiTaskManager.isEI() && csiTaskManager.app.getFlag("ACQ.2")))
            {
                c = new csiActionCommand(component, this);
                c.cmd = 6;
                c.ot_type = 3135;
                c.objID = 1;
                c.icon = 1055;
                c.title = "Calcolo";
                c.bDataEditView = true;
                c.bCADView = true;
                cmds.Add(c.title, c);
            }
            // Offered in mode SS for acq models, and only if the prfacq domain is enabled.
            // ExecuteAction handles it by copying the model into a prfacq file.
            if (csiTaskManager.isSS() && getExt().Equals("acq") && csiTaskManager.app.getDomainEnabled("prfacq"))
            {
                c = new csiActionCommand(component, this);
                c.cmd = cmds.Count + 1;
                c.bSend2obj = true;
                c.ot_type = csiType();
                c.objID = ID;
                c.title = "Esporta per profili";
                c.bDataEditView = true;
                c.icon = 248;
                cmds.Add(c.title, c);
            }
            // Commands for mode EI only, each behind its own application flag. "Verifiche
            // statiche" also carries the filter ID>1.
            if (csiTaskManager.isEI())
            {
                if (csiTaskManager.app.getFlag("ACQ.7"))
                {
                    c = new csiActionCommand(component, this);
                    c.cmd = 6;
                    c.ot_type = 3333;
                    c.objID = 1;
                    c.icon = 1192;
                    c.title = "Progetto";
                    c.bDataEditView = true;
                    c.bCADView = true;
                    cmds.Add(c.title, c);
                }
                if (csiTaskManager.app.getFlag("ACQ.8"))
                {
                    c = new csiActionCommand(component, this);
                    c.cmd = 6;
                    c.ot_type = 248;
                    c.icon = 270;
                    c.title = "Computo";
                    c.bDataEditView = true;
                    cmds.Add(c.title, c);                    
                }
                if (csiTaskManager.app.getFlag("ACQ.14"))
                {
                    c = new csiActionCommand(component, this);
                    c.cmd = 1;
                    c.ot_type = 3124;
                    c.icon = 1119;
                    c.title = "Verifiche statiche";
                    c.filter = "ID>1";
                    c.bDataEditView = true;
                    c.bCADView = true;
                    cmds.Add(c.title, c);
                }
            }
            return cmds;
        }

        /// <summary>
        /// Reverse of getViewOptionObject: it writes the grid values into the shared static
        /// switches, which changes the display for every object that reads them. The argument must
        /// be a ViewOption, because the 'as' cast yields null otherwise.
        /// </summary>
        public override bool ExecuteAction(object csiViewOptionObject)
        {
            ViewOption opt = csiViewOptionObject as ViewOption;
            csiEMTrasporto.bVisualizzaVertici = opt.VisualizzaVerticiInterni;
            csiCondottaPressione.bVisualizzaBlocchiAncoraggio = opt.VisualizzaBlocchiAncoraggio;
            csiCondottaPressione.bVisualizzaPezziSpeciali = opt.VisualizzaPezziSpeciali;
            csiCondottaPressione.bVisualizzaSfiati = opt.VisualizzaSfiati;
            csiCondottaPressione.bVisualizzaScarichi = opt.VisualizzaScarichi;
            csiCondottaPressione.bVisualizzaValvole = opt.VisualizzaValvole;
            csiCondottaPressione.bVisualizzaIdranti = opt.VisualizzaIdranti;
            csiCondottaPressione.bVisualizzaVenturimetri = opt.VisualizzaVenturimetri;
            return true;
        }

        /// <summary>
        /// Enables commands by view mode name. An empty name and "Default" behave like "Modello".
        /// The two "Verifica" modes match by prefix, so "Verifica idraulica 2" falls into the
        /// hydraulic branch. Any view mode that is not listed enables every command.
        /// </summary>
        public override bool isEnabledCommand(string title, csiDrawMode mode)
        {
            if (mode.viewmodeName.Equals("Modello") || mode.viewmodeName.Equals("")||mode.viewmodeName.Equals("Default"))
            {
                // Uses substring tests, so any title containing "Proprietà", "Check" or "schema"
                // is enabled; only "Profilo semplificato" has extra conditions.
                if (title.Contains("Proprietà")) return true;
                else if (title.Contains("Check")) return true;
                else if (title.Contains("schema")) return true;
                else if (title.Equals("Profilo semplificato")) return (mode.drawmode != 10)&&(getExt().Equals("prfacq")||(csiTaskManager.isEI()&&csiTaskManager.app.getFlag("ACQ.6")));
                else return false;
            }
            else if (mode.viewmodeName.Equals("Definizione profili"))
            {
                // "Definisci Profilo" needs at least one object of type 124, the type exported as
                // Condotte in childrenToJson, and the same extension or flag gate used in
                // getCommands.
                if (title.Contains("Proprietà")) return true;
                else if (title.Contains("Check")) return true;
                else if (title.Equals("Definisci Profilo") && (component.getDataCount(124)>0)) return getExt().Equals("prfacq")||(csiTaskManager.isEI()&&csiTaskManager.app.getFlag("ACQ.6"));
                else return false;
            }
            else if (mode.viewmodeName.StartsWith("Verifica idraulica"))
            {
                // && binds tighter than ||, so the Calcolo test reads (SS and acq) or (EI and
                // ACQ.2), matching the gate in getCommands.
                if (title.Contains("Proprietà")) return true;
                else if (title.Contains("Check")) return true;
                else if (title.Contains("Vertici")) return true;
                else if (title.Contains("Calcolo")) return (csiTaskManager.isSS() && getExt().Equals("acq")||(csiTaskManager.isEI()&&csiTaskManager.app.getFlag("ACQ.2")));
                else return false;
            }
            else if (mode.viewmodeName.StartsWith("Verifica statica"))
            {
                if (title.Contains("Proprietà")) return true;
                else if (title.Contains("Check")) return true;
                else return false;
            }
            else if (mode.viewmodeName.Equals("Analisi"))
            {
                if (title.Contains("Proprietà")) return true;
                else if (title.Contains("Check")) return true;
                else if (title.Contains("Analisi")) return true;
                else if (title.Contains("Esplora")) return true;
                else return false;
            }
            else if (mode.viewmodeName.Equals("Progetto"))
            {
                if (title.Contains("Proprietà")) return true;
                else if (title.Contains("Check")) return true;
                else if (title.Contains("Progetto")) return true;
                else if (title.Contains("Esplora")) return true;
                else return false;
            }
            else return true;
        }

        public override bool isEnabledViewMode(string title, csiDrawMode mode)
        {
            return true;
        }

        /// <summary>
        /// Turns the action number back into a title by running getCommands again, so the numbering
        /// must match the numbering used when the command was issued. Handled titles return true;
        /// any other title reaches the base handler, and so does "Pozzetto di presa" after its own
        /// work.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            if (Log.bActive)
            {
                Log.add("->csiAcquedotto.ExecuteAction(" + sender.ToString() + "|" + action.ToString() + "|" + param1.ToString() + "|" + param2.ToString() + "|" + param3 + ")");
                Log.add("key=" + key);
            }
            // Tested in this order, so a key containing "Check" is sent as "Check rete" (2001)
            // even if it also starts with "Calcolo".
            if (key.Contains("Check"))
            {
                component.ExecuteAction(this, 2001, 0, 0, "Check rete");
                return true;
            }
            else if (key.StartsWith("Calcolo"))
            {
                component.ExecuteAction(this, 2002, 0, 0, "Calcolo rete");
                return true;
            }
            if (key.Contains("Traslazione"))
            {
                // An empty input string is treated as cancel and stops the translation. Both
                // values must parse with the current culture, and dz is always 0. The branch
                // returns true even when cancelled or when parsing fails, and no message is shown
                // in those cases.
                string dx = csiActionCommand.getInputNumber(component, this, "DX[m]", "", "0", 0);
                if (!dx.Equals(""))
                {
                    string dy = csiActionCommand.getInputNumber(component, this, "DY[m]", "", "0", 0);

                    if (!dy.Equals(""))
                    {
                        double dDx = 0, dDy = 0, dDz = 0;
                        if (double.TryParse(dx, out dDx) && double.TryParse(dy, out dDy))
                        {
                            component.traslateElements(dDx, dDy, dDz);
                            csiActionCommand.ShowMessage(component, this, "Traslazione eseguita con successo");
                        }
                    }
                }
                return true;
            }
            else if (key.Equals("Definisci Profilo"))
            {
                // param3 is passed straight to csiProfilo.add; a null result means no profile was
                // made, so no message is shown.
                csiProfilo prf = csiProfilo.add(component, 2, "", param3);
                if (prf != null)
                {
                    csiActionCommand.ShowMessage(component, this, "Profilo <" + prf.Nome + "> creato con successo");
                }
                return true;
            }
            else if (key.Equals("Esporta per profili"))
            {
                // Copies the current model file to the chosen name and then opens the copy. The
                // model copy uses the overload that does not overwrite, while the ".default"
                // companion file is copied with overwrite.
                string FileName = csiActionCommand.SaveFileDialog(component, this, "Seleziona nome", "file profili *prfacq|*.prfacq");
                if (!FileName.Equals(""))
                {
                    // salvo il file corrente con il nuovo nome
                    string filename_default = component.getActiveFileName(0);
                    File.Copy(filename_default, FileName);
                    if (File.Exists(filename_default + ".default")) File.Copy(filename_default + ".default", FileName + ".default", true);
                    csiActionCommand.openComponent(component, this, FileName);
                }
                return true;
            }
            else if (key.StartsWith("Utenze"))
            {
                // param3 must identify a linked object. Selection of type 496 is cleared before
                // the association, so the list editor shows only the matches for this object.
                if (!param3.Equals(""))
                {
                    csiObject VarChange = csiObjectLink.getCsiObject(component, param3);
                    if (!Equals(VarChange, null))
                    {
                        component.resetSelectedData(496);
                        component.selectedObjectsAssociate(VarChange.getAssociationName(), "Associa a", "Utenza.*");
                        csiActionCommand.ShowListEditorSelected(component, this, 496, key);
                    }
                }
                return true;
            }
            // This is a separate if that does not return, so after the pozzetto (type 143, found
            // by ID param2) is renamed with prefix "P", marked as presa and redrawn, the base
            // handler still runs.
            if (key.Equals("Pozzetto di presa"))
            {
                csiPozzettoAcquedotto pozzetto = (csiPozzettoAcquedotto)component.getObject(143, "ID", param2.ToString());
                if (!Equals(pozzetto, null))
                {
                    pozzetto.Nome = component.getNextName(pozzetto.csiType(), "P");
                    pozzetto.setVar("Funzione", "presa");
                    pozzetto.redraw(sender);
                }
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Children are enabled only in the model view modes ("Modello", empty or "Default"). A
        /// network of type "rete privata" also disables the DistrettoIrriguo child.
        /// </summary>
        public override bool isEnabledChild(string child, csiDrawMode mode)
        {
            if (!(mode.viewmodeName.Equals("Modello") || mode.viewmodeName.Equals("") || mode.viewmodeName.Equals("Default"))) return false;
            else
            {
                if (Tipo == "rete privata")
                {
                    if (child == "DistrettoIrriguo") return false;
                }
                return true;
            }
        }


        /// <summary>
        /// A generated name is set only when more than one object of this type exists; otherwise
        /// the wizard keeps its own default name. The subcomponent wizard is filled only when there
        /// is exactly one subcomponent and it is not null.
        /// </summary>
        public override object getWizardData()
        {
            csiWizardDataAcqNet wd = new csiWizardDataAcqNet(component);
            // csiType() is used both to count existing networks and to generate the name.
            if (component.getDataCount(csiType()) > 1) wd.Nome = component.getNextName(csiType(), "");

            // lancia il wizard sulla subcomponent (se presente)
            if (component.subComponents.Count == 1)
                if (!Equals(component.subComponents[0], null))
                    component.subComponents[0].initWizardData(wd);
            return wd;
        }

        /// <summary>
        /// data must be a csiWizardDataAcqNet, because the direct cast throws otherwise. Comune,
        /// Nome and Tipo go through their property setters.
        /// </summary>
        public override void setWizardData(object data)
        {
            csiWizardDataAcqNet wd = (csiWizardDataAcqNet)data;
            Comune = wd.Comune;
            Nome = wd.Nome;
            Tipo = wd.Tipo;
            csiObject calc = component.getObject(3135, 1);
            if (!Equals(calc, null))
            {
                try 
	            { 
                    // Any exception from setting the formula is discarded, so the reference pipe
                    // and the subcomponent data are still applied.
                    calc.setVar("Formula", wd.FormulaScabrezza);
	            }
	            catch
	            { 
	            }
            }
            // imposto la condotta di riferimento
            if(!Equals(wd.condotta,null)) component.setDefaultObject(wd.condotta);

            // lancia il wizard sulla subcomponent (se presente)
            if (component.subComponents.Count == 1)
                component.subComponents[0].applyWizardData(wd);
        }

        /// <summary>
        /// Reads a text file of key=value lines and returns false only when the file is missing.
        /// Blank lines and lines starting with '#' are skipped. Keys and values are not trimmed:
        /// "Nome = X" fails the exact Nome match, but "Affondamento [m]=1.2" matches the prefix and
        /// sets Zini to 1.2 through its range-checked setter.
        /// </summary>
        public override bool loadExternalData(string filename)
        {
            if (!File.Exists(filename)) return false;
            FileInfo fi = new FileInfo(filename);
            long FileSize=fi.Length;
            StreamReader r = new StreamReader(filename);
            string line = r.ReadLine();
            int iLineRead = 0;
            while (!Equals(line, null))
            {
                 if(line.Equals("")||line[0]=='#')
                 {
                     line = r.ReadLine();
                     continue;
                 }
                 // Empty parts are removed, so "Nome=" gives one part and "a=b=c" gives three;
                 // only lines with exactly two parts are used.
                 string [] args=line.Split(new char[]{'='},StringSplitOptions.RemoveEmptyEntries);
                 if (args.Length==2)
                 {
                     string key=args[0];
                     string par=args[1];
                     if (key.Equals("Nome")) setVar("Nome",par);
                     else if (key.Equals("Tipo")) Tipo=par;
                     else if (key.StartsWith("Affondamento")) Zini=Convert.ToDouble(par);
                     else if (key.StartsWith("Passo")) deltaZ=Convert.ToDouble(par);
                     // Counts only the lines with two parts; the count is not returned.
                     iLineRead++;
                 }   
                line = r.ReadLine();
            }
            r.Close();
            return true;
        }

        /// <summary>
        /// Stored under the variable "Zini". A value outside [0;2] is not stored; showRange is
        /// called instead, so the earlier value stays.
        /// </summary>
        [Range("[0;2]"), SdM(uSdM.m, uSdM.m), DisplayName("Affondamento delle condotte"), Description("Affondamento di default"), Category("M) Modellazione")]
        public double Zini
        {
            get
            {
                return getVarD("Zini");
            }
            set
            {
                if (checkRange("Zini", value)) setVar("Zini", value); else showRange("Zini");
            }
        }

        [Range("[0;1]"), SdM(uSdM.m, uSdM.m), DisplayName("Passo di elevazione della condotta"), Description("Passo di elevazione con i comandi sposta giù/su"), Category("M) Modellazione")]
        public double deltaZ
        {
            get
            {
                return getVarD("deltaZ");
            }
            set
            {
                if (checkRange("deltaZ", value)) setVar("deltaZ", value); else showRange("deltaZ");
            }
        }

        /// <summary>
        /// Besides storing the flag, the setter pushes it and the current pozzDH into the static
        /// csiPozzetto fields that init also sets.
        /// </summary>
        [DisplayName("Assegnazione automatica altezza pozzetti"), Description("Attiva/Disattiva l'assegnazione automatica dell'altezza pozzetti"), Category("M) Modellazione"), TypeConverter(typeof(edsBooleanConverter))]
        public bool pozzHautom
        {
            get
            {
                return getVarB("pozzHautom");
            }
            set
            {
                setVar("pozzHautom", value);
                csiPozzetto.bHautom = value;
                csiPozzetto.DHAutom = pozzDH;
            }
        }

        /// <summary>
        /// The static csiPozzetto.DHAutom is updated only when the value passes the [0;2] range
        /// check, so it always matches the stored value.
        /// </summary>
        [Range("[0;2]"), SdM(uSdM.m, uSdM.m), DisplayName("Abbassamento pozzetti"), Description("Abbassamento rispetto al collettore più in basso assegnata ai pozzetti in modalità automatica"), Category("M) Modellazione")]
        public double pozzDH
        {
            get
            {
                return getVarD("pozzDH");
            }
            set
            {
                if (checkRange("pozzDH", value))
                {
                    setVar("pozzDH", value);
                    csiPozzetto.DHAutom = value;
                }
                else showRange("pozzDH");
            }
        }

        [DisplayName("Utilizza nodi"), Description("Utilizza i pozzetti come nodi"), Category("M) Modellazione"), TypeConverter(typeof(edsBooleanConverter))]
        public bool usaNodi
        {
            get
            {
                return getVarB("usaNodi");
            }
            set
            {
                setVar("usaNodi", value);
            }
        }

        /// <summary>
        /// Clears the static references on csiPozzetto and csiEMTrasporto before drawing, so
        /// nothing from an earlier draw carries into base.draw. Only the internal vertex switch is
        /// taken from the view options here; the other switches come from ExecuteAction(object).
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            if (Log.bActive) Log.add("->Acquedotto.Draw()");
            // inizializzazione di default
            csiPozzetto.rif = null;
            csiPozzetto.territorio = null;
            csiEMTrasporto.territorio = null;
            csiEMTrasporto.rif = null;
            
            // A null option object skips the update, but a non-null object that is not a
            // ViewOption makes this explicit cast throw InvalidCastException.
            csiReteIrrigua.ViewOption opt = (csiReteIrrigua.ViewOption)mode.viewObjectOptions;
            if (!Equals(opt, null))
            {
                csiEMTrasporto.bVisualizzaVertici = opt.VisualizzaVerticiInterni;
            }
            base.draw(mode);
            if (Log.bActive) Log.add("<-Acquedotto.Draw()");
        }


        /// <summary>
        /// Builds output path + model extension without its first character +
        /// "\object.Template.N.docx". For example, output path "C:\out\", extension ".acq" and
        /// index 2 give "C:\out\acq\object.Template.2.docx".
        /// </summary>
        public override string getDocumentTemplate(int index)
        {
            string dir = component.getOutputPath();
            string filenameTxt = dir + component.getModelExt().Substring(1) + @"\object.Template." + index.ToString() + ".docx";
            return filenameTxt;
        }
        /// <summary>
        /// Indexes 1 and 2 both produce the calculation report and index 3 produces the check
        /// report; other indexes do nothing. Each case asks for confirmation when the network is
        /// not calculated and returns "" if the user declines. The method always returns "".
        /// </summary>
        public override string printDocument(int index, string title, int mode)
        {
            string dir = component.getOutputPath();
            string filenameTxt = dir + component.getModelExt().Substring(1) + @"\object.Template." + index.ToString() + ".docx";
            csiObject parameter = component.getObject(3170,1);
            csiActionCommand ac = new csiActionCommand(component, this);
            switch (index)
            {
                case 1:
                    if (!component.bCalculate) if (!csiActionCommand.ShowQueryYesNo(component, this, "La rete non è calcolata. Continuare?")) return "";
                    ac.PrintProcess(title, printRelazioneCalcolo, filenameTxt, mode);
                    break;
                case 2:
                    if (!component.bCalculate) if (!csiActionCommand.ShowQueryYesNo(component, this, "La rete non è calcolata. Continuare?")) return "";
                    ac.PrintProcess(title, printRelazioneCalcolo, filenameTxt, mode);
                    break;
                case 3:
                    if (!component.bCalculate) if (!csiActionCommand.ShowQueryYesNo(component, this, "La rete non è calcolata. Continuare?")) return "";
                    ac.PrintProcess(title, printVerifica, filenameTxt, mode);
                    break;
            }
            return "";
        }
        /// <summary>
        /// Reports progress through component.printProcess, from 0 up to 100 on both the success
        /// and the failure path. It first prepares companion docx files in the model folder, then
        /// expands the main template.
        /// </summary>
        public string printRelazioneCalcolo(string template, int mode)
        {
            component.printProcess = 0;
            string dir = component.getOutputPath() + component.getModelExt().Substring(1) + @"\";
            string sFormula = csiParser.resolve(component, "CalcoloReteAcquedotto.Formula");
            component.printProcess = 5;  component.printProcessLabel = "Tipologie utilizzate...";
            component.printProcess = 10; component.printProcessLabel = "Aggiornamento vertici...";
            component.printProcess = 20; component.printProcessLabel = "Formule di resistenza...";
            // copia il docx corrispondente
            int iFormula = sFormula.indexOf(AcqNet._ListofFormulaEx);
            // When the formula lookup returns a value above zero, the matching numbered file
            // replaces formulaResistenza.docx; for example, 2 copies formulaResistenza2.docx.
            // Otherwise the existing file is left as it is.
            if (iFormula > 0) File.Copy(dir + @"formulaResistenza" + iFormula.ToString() + ".docx", dir + @"formulaResistenza.docx",true);
            // Only the "Circolare cava" type is processed. Its list template is rendered only if
            // the file exists, filtered to types marked Utilizzata, and copied to "<type>.docx".
            string []TipologieUtilizzate=new string[]{"Circolare cava"};
            foreach (string tipo in TipologieUtilizzate)
			{
				string filename = dir + @"list.Tipologia.Forma2D."+tipo+".docx";
				if (File.Exists(filename))
				{

                    component.UpdateUtilizzoTipologie(tipo,"Condotta");
					csiPrintDocument doc=new	csiPrintDocument(component,"Tipologia",1);
					doc.setFormatExt("docx");
					doc.addFilter(208,"Utilizzata=true");
					doc.open(filename);
					doc.expandTables(true);
					doc.convertText();
					doc.close();
					File.Copy(doc.getOutput(),dir+tipo+".docx",true);
				}            
			}

            component.printProcess = 25;
            component.setCurrentObject(3170, 1);
            component.setCurrentObject(3132, 1);
            csiPrintDocument pr;
            pr = new csiPrintDocument(component, "Acquedotto", index);
            // The view format defaults to pdf; mode 1 switches to the edit format, which defaults
            // to docx.
            pr.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1)
            {
                pr.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            }
            // The final name is active file names 3 and 2 joined, followed by ".Relazione di
            // calcolo." and the chosen format extension.
            string finalfilename=component.getActiveFileName(3)+component.getActiveFileName(2)+".Relazione di calcolo."+pr.formatExt;
            // Output goes to the fixed "acq\" subfolder of the output path, whatever the model
            // extension is.
            if (pr.open(template, component.getOutputPath() + @"acq\"))
            {
                component.printProcessLabel = "Inclusione file...";
                pr.checkInclude();
                component.printProcess = 30;
                component.printProcessLabel = "Espansione blocchi...";
                pr.expandBlocks();
                component.printProcess = 35;
                component.printProcessLabel = "Espansione tabelle...";
                pr.expandTables(true);
                component.printProcess = 85;
                component.printProcessLabel = "Conversione testo...";
                pr.convertText();
                component.printProcess = 95;
                component.printProcessLabel = "Chiusura...";
                pr.close();
                component.printProcess = 100;
                // If the copy or the delete throws, the temporary output path is returned instead,
                // so the caller still gets a document.
                try
                {
                    File.Copy(pr.getOutput(),finalfilename,true);
                    File.Delete(pr.getOutput());
                    return finalfilename;
                }
                catch
                {
                    return pr.getOutput();
                }
            }
            else
            {
                component.printProcessLabel = "Impossibile creare il documento";
                component.printProcess = 100;
                return "";
            }
        }
        /// <summary>
        /// Runs the same expansion steps as the calculation report, without progress reporting or
        /// renaming. It returns the output path, or "" when the template cannot be opened.
        /// </summary>
        public string printVerifica(string template, int mode)
        {
            csiPrintDocument doc = new csiPrintDocument(component, "Acquedotto", index);
            doc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1)
            {
                doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            }
            if (doc.open(template))
            {
                doc.checkInclude();
                doc.expandBlocks();
                doc.expandTables(true);
                doc.convertText();
                doc.close();
                return doc.getOutput();
            }
            else return "";
        }

    }
}
