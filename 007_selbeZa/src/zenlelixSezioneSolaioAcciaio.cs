/*
 * Models a steel floor section in a CAD component: its type, service class, load duration and
 * steel material are stored as named variables and shown as property-grid properties, while its
 * elements (wall, steel floor field, wall) come from the wizard or from a CAD selection. calculate
 * builds the scheme with creaSchemaDiCalcolo, writes the calculation parameters, runs
 * solaio.Verifica and saves its log. It then turns the solaio model's results into span records
 * (generaTratti) and ULS/SLE check records (getRisultatiSLU, getRisultatiSLE), and writes a report
 * to the message log. NomeSchema is set to Nome during a run, and the result readers and the
 * SLU/SLE commands refuse to work unless the two match.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections.Generic;
namespace selbeZa
{
    /// <summary>
    /// Summary description for csiSezioneSolaioAcciaio.
    /// </summary>
    public class csiSezioneSolaioAcciaio: csiSezioneSolaio
    {
        /// <summary>
        /// Choices offered for Tipo in the property grid through objStringConverter. setDefault and
        /// the Tipo getter use element 0 as the default value.
        /// </summary>
        public static string[] _ListofTipo = new string[] { "Semplice","Con tavelloni e cls"};
        /// <summary>
        /// ULS partial factors for the actions G1, G2 and Q. setParametriDiCalcolo passes them to
        /// the solaio model, writes them to the log and copies them onto the project as gammaG1,
        /// gammaG2 and gammaQ.
        /// </summary>
        double gammaG1slu = 1.30;
        double gammaG2slu = 1.50;
        double gammaQslu = 1.50;
        /// <summary>
        /// Bare constructor used by add: it runs no init and leaves _ListofPiani alone, so add
        /// calls createDataRow and setDefault itself before the object is used.
        /// </summary>
        public csiSezioneSolaioAcciaio(csiComponent component) : base(component)
        {
        }
        /// <summary>
        /// Clears _ListofPiani and always runs init, which sets Condizione to 1.
        /// </summary>
        public csiSezioneSolaioAcciaio(csiComponent component, int index) : base(component, index)
        {
            _ListofPiani = null;
            init();
        }
        /// <summary>
        /// Same as the indexed constructor, except that init (and so Condizione = 1) runs only when
        /// bInit is true.
        /// </summary>
        public csiSezioneSolaioAcciaio(csiComponent component, int index,bool bInit) : base(component, index)
        {
            _ListofPiani = null;
            if (bInit) init();
        }
        /// <summary>
        /// Type converter that turns the string properties Tipo, ClasseServizio and DurataCarico
        /// into drop-down lists in the property grid. The property name decides which list is used.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            /// <summary>
            /// Gets a value indicating whether the list of standard values returned from
            /// System.ComponentModel.TypeConverter.GetStandardValues(System.ComponentModel.ITypeDescriptorContext)
            /// is an exclusive list.
            /// </summary>
            /// <param name="context"></param>
            /// <returns></returns>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                // An exclusive list means the grid accepts only one of the listed values and no
                // free text.
                return true;
            }
            /// <summary>
            /// Called when TypeConvert need to populate the combo with elements
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The list is picked by the name of the property being edited. A property not
                // matched here gets null, so no standard values are offered for it.
                if (context.PropertyDescriptor.Name.Equals("ClasseServizio"))
                    return new StandardValuesCollection(NTC08._ListofClasseServizio);
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofTipo);
                if (context.PropertyDescriptor.Name.Equals("DurataCarico"))
                    return new StandardValuesCollection(NTC08._ListofDurataCarico);
                return null;
            }
        }
        public override void setDefault()
        {
            // Base defaults are applied first, so the values set below override any the base sets
            // for the same variables.
            base.setDefault();

            Materiale = "S235";
            Tipo = _ListofTipo[0];
            ClasseServizio = NTC18._ListofClasseServizio[0];
            DurataCarico = NTC18._ListofDurataCarico[0];
            // Called after Materiale is set, so ftk and fyk are read from S235. Bt, Ht and It come
            // from the linked field's profile, which is usually still empty for a new section,
            // leaving them at their fallbacks.
            onUpdateTipologia();
        }
        /// <summary>
        /// inizializzazione proprietà
        /// </summary>
        public override void init()
        {
            base.init();
            // The section works with a single load condition, matching getNumCondizioni.
            Condizione = 1;
        }
        /// <summary>
        /// Nome dell'oggetto
        /// </summary>
        /// <returns></returns>
        public override string objectName()
        {
            return "SezioneSolaioAcciaio";
        }
        /// <summary>
        /// Nome della lista
        /// </summary>
        /// <returns></returns>
        public override string objectListName()
        {
            return "SezioniSolaiAcciaio";
        }
        /// <summary>
        /// Tipo dell'oggetto
        /// </summary>
        /// <returns></returns>
        public override int csiType()
        {
            return (int)csiTypes.ot_SezioneSolaioAcciaio;
        }
        /// <summary>
        /// Elenco delle proprietà nascoste
        /// </summary>
        /// <returns></returns>
        public override string[] getHideProperties()
        {
            // These inherited properties are hidden from the grid. Position, elements and
            // combination counts are instead written by add, moveLocation, saveElements and
            // calculate.
            return new string[] { "Piano", "X", "Y", "X2", "Y2", "rotZ", "VisualizzaArea", "Elementi", "SbalzoSx", "SbalzoDx", "MaxCombinazioni", "MaxCondizioni", "Combinazione", "NomeCombinazione", "Condizione" };
        }
        /// <summary>
        /// copia parametri
        /// </summary>
        /// <param name="csiObj"></param>
        public override void copyFrom(csiObject csiObj)
        {
            // The base copy runs first. The cast below throws InvalidCastException when csiObj is
            // another section type.
            base.copyFrom(csiObj);

            // base.copyFrom runs first. The cast throws if csiObj is not a
            // csiSezioneSolaioAcciaio.
            csiSezioneSolaioAcciaio p = (csiSezioneSolaioAcciaio)csiObj;

            // Only these four variables are copied. ftk, fyk, fyd and fyt are recomputed by their
            // getters from Materiale, and Bt, Ht and It from the linked field.
            Tipo = p.Tipo;
            ClasseServizio = p.ClasseServizio;
            DurataCarico = p.DurataCarico;
            Materiale = p.Materiale;
        }
        /// <summary>
        /// Restituisce il tipo di stampa associata
        /// </summary>
        /// <returns></returns>
        public override csiTypes getPrintOptions()
        {
            return csiTypes.ot_OpzioniStampaSolaio;
        }
        /// <summary>
        /// Restituisce il tipo di progetto associato
        /// </summary>
        /// <returns></returns>
        public override csiTypes getProjectOptions()
        {
            return csiTypes.ot_ProgettoSolaioAcciaio;
        }
        /// <summary>
        /// Restituisce la lista delle pagine associate
        /// </summary>
        /// <returns></returns>
        public override List<string> getViewMode(int drawmode)
        {
            // Pages are offered only for draw mode 2. Any other mode gets null.
            if (drawmode != 2)
                return null;

            return new List<string>() { "Schema","Sezione","Diagrammi"};
        }
        /// <summary>
        /// Restituisce la pagina di opzioni da inserire nel CAD
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public override object getViewOptionObject(IEdsView view)
        {
            // No CAD option page is provided for this object.
            return null;
        }
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // The check passes for every mode.
            return csiCheck.getTrue();
        }
        /// <summary>
        /// Restituisce il valore di tooltip per l'oggetto
        /// </summary>
        /// <param name="drawmode"></param>
        /// <returns></returns>
        public override string getTooltip(csiDrawMode drawmode)
        {
            // For example, a section named "S1" shows the tooltip "Sez.S1".
            return "Sez." + Nome;
        }
        /// <summary>
        /// Crea una nuova campata
        /// </summary>
        public override bool isAlternativeNew()
        {
            // Goes together with onAlternativeNewObject, which creates the section through the
            // wizard.
            return true;
        }
        public override void onAlternativeNewObject()
        {
            // Creates a default section at the origin without registering it (bReg false) and
            // hands it to the wizard. setWizardData then builds the walls, the field and a
            // separate registered section.
            csiSezioneSolaioAcciaio sez = add(component, new point3D(0, 0), new point3D(0, 0), false);

            if (sez != null)
            {
                csiActionCommand.ShowWizard(component, this, sez);
            }
            else
                csiActionCommand.ShowMessage(component, this, "Impossibile creare l'elemento");
        }
        public override string find(object sender, string varname, string value)
        {
            // Opens a list editor on the base types, filtered to the category
            // 'Acciai.Carpenteria'. On a choice, it copies the type's ftk, fyk and Es (stored as
            // E) into this object's variables and returns the type name as the new Materiale. On
            // cancel it returns an empty string. Any other variable gets its value back unchanged.
            if (varname.Equals("Materiale"))
            {
                csiTipo tipo = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona da lista", (int)csiClassNames.csiTipo, "Categoria = 'Acciai.Carpenteria'", false);
                if (object.Equals(tipo, null)==false)
                {
                    setVar("ftk", tipo.getParameter("ftk"));
                    setVar("fyk", tipo.getParameter("fyk"));
                    setVar("E", tipo.getParameter("Es"));
                    return tipo.Nome;
                }
                return "";
            }
            return value;
        }
        /// <summary>
        /// Inizializza le proprietà dell'oggetto in inserimento da wizard
        /// </summary>
        /// <param name="data"></param>
        public override void setWizardData(object data)
        {
            // Expects a csiWizardDataSezioneSolaio; with another type sdat is null. Only the
            // single-span case (NumCampate == 1) builds anything.
            csiWizardDataSezioneSolaio sdat = data as csiWizardDataSezioneSolaio;
            // Only the single-span case builds anything. Example with a 30 cm wall and
            // LuciCampate[0] = 4: wall 1 at x = 0; the field starts at x = 30 and is sized 400 by
            // 100 (the span is scaled by 100 to the cm used by getLarghezza); wall 2 at x = 30 +
            // 15 + 400 = 445; the section runs from (-80, 50) to (495, 50).
            if (sdat.NumCampate == 1)
            {
                double dmuro = 50;
                double dlength = 100.0;
                // Uses the floor with index 1. If there is none, the wizard creates nothing.
                csiPiano pn = (csiPiano)component.getObject((int)csiClassNames.csiPiano, 1);
                if (pn != null)
                {
                    csiMuro muro = csiMuro.add(component, pn.Nome, new point3D(0, 0, 0), new point3D(0, dlength, 0), false);
                    muro.Tipologia = sdat.tMuro;
                    // Wall thickness in cm, read from the wall type's 3D shape. It sets where the
                    // field starts and where the second wall is placed.
                    double lmuro = muro.getTipologia().Forma3D.getLarghezza(uSdM_L.cm);

                    csiCampoSolaioAcciaio campo = csiCampoSolaioAcciaio.add(component);
                    csiRappresentazioneArea.createRectangle(campo, lmuro, 0.0, sdat.LuciCampate[0] * 100, dlength);
                    campo.Tipologia = sdat.tSolaio;

                    csiMuro muro2 = csiMuro.add(component, pn.Nome, new point3D(lmuro + lmuro / 2 + sdat.LuciCampate[0] * 100, 0, 0),
                     new point3D(lmuro + lmuro / 2 + sdat.LuciCampate[0] * 100, dlength, 0), false);
                    muro2.Tipologia = sdat.tMuro;

                    // The section line lies at y = dmuro = 50, halfway along the 100 cm walls. It
                    // reaches dmuro beyond both walls, so it crosses wall, field and wall. bReg is
                    // true, so it is registered.
                    csiSezioneSolaioAcciaio sz = add(component, new point3D(-dmuro - lmuro, dmuro, 0), new point3D(lmuro + lmuro / 2 + sdat.LuciCampate[0] * 100 + dmuro, dmuro, 0), true);
                    sz.Piano = pn.Nome;

                    // Element list as "type.ID" entries joined by ';', in the order wall, field,
                    // wall. getCampo and getNomeTipologiaCampo depend on this order: they expect
                    // exactly three entries with the field in the middle.
                    string elements = muro.csiType().ToString() + "." + muro.ID.ToString() + ";" +
                                      campo.csiType().ToString() + "." + campo.ID.ToString() + ";" +
                                      muro2.csiType().ToString() + "." + muro2.ID.ToString();
                    sz.setElements(elements);

                    sz.bAuto = true;

                }
            }
        }

        /// <summary>
        /// Restituisce la lista di commandi da aggiungere nel CAD per l'oggetto
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Base commands come first and a new dictionary is used if the base returns null. SLU
            // and SLE are appended with cmd numbers that continue the count; for example, two base
            // commands give SLU cmd 3 and SLE cmd 4. The keys are the titles, so a base entry
            // titled "SLU" or "SLE" would make Add throw ArgumentException.
            Dictionary<string, csiActionCommand> cmdlist = base.getCommands();
            if (object.Equals(cmdlist, null))
                cmdlist = new Dictionary<string, csiActionCommand>();

            csiActionCommand ac = null;

            // Verifica SLU solaio
            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            // cmd is taken from the count before Add, so each new command gets the next number in
            // sequence.
            ac.cmd = cmdlist.Count + 1;
            ac.bCADView = true;
            ac.icon = (int)csiClassNames.edsCmd_checksluacc;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "SLU";
            cmdlist.Add(ac.title, ac);

            // Verifica SLE solaio
            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = cmdlist.Count + 1;
            ac.bCADView = true;
            ac.icon = (int)csiClassNames.edsCmd_checkslead;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "SLE";
            cmdlist.Add(ac.title, ac);

            return cmdlist;
        }
        /// <summary>
        /// Esegue i comandi assicociati
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="action"></param>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <returns></returns>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is mapped back to a title through a fresh getCommands list, so
            // that list must come out in the same order every time it is built.
            string cmdkey = component.getCommandKey(getCommands(), action);

            // "Verifica" runs calculate through ExecuteProcess. Any exception is shown as a
            // message, and the action counts as handled either way.
            if (cmdkey.Equals("Verifica"))
            {
                try
                {
                    csiActionCommand.ExecuteProcess(component, this, "Verifica", new executeProcessDelegate(calculate));
                }
                catch (System.Exception e)
                {
                    csiActionCommand.ShowMessage(component, this, e.Message);
                }

                return true;
            }
            else if (cmdkey.Equals("SLU"))
            {
                // Results are shown only when the last run set NomeSchema to this section's Nome.
                // After a rename, or before any calculation, the user is told to calculate first.
                if (NomeSchema.Equals(Nome)==false)
                {
                    csiActionCommand.ShowMessage(component, this, "Calcolare lo schema prima di visualizzare i risultati");
                    return true;
                }
                // SLU records are rebuilt from the model before this section is made current and
                // the view is switched to the SLU result list.
                getRisultatiSLU();
                component.setCurrentObject(csiType(), index);
                csiActionCommand nac = new csiActionCommand(component, this);
                nac.cmd = 1;
                nac.bHideParentCombo = true;
                nac.ot_type = 630;
                nac.title = "Verifiche di resistenza SLU";
                component.switchCommand(nac);
                return true;
            }
            else if (cmdkey.Equals("SLE"))
            {
                if (NomeSchema.Equals(Nome) == false)
                {
                    csiActionCommand.ShowMessage(component, this, "Calcolare lo schema prima di visualizzare i risultati");
                    return true;
                }
                // The SLE branch mirrors the SLU one, but rebuilds the SLE records and opens the
                // SLE result list.
                getRisultatiSLE();
                component.setCurrentObject(csiType(), index);

                csiActionCommand nac = new csiActionCommand(component, this);
                nac.cmd = 1;
                nac.bHideParentCombo = true;
                nac.ot_type= 631;
                nac.title = "Verifiche di resistenza SLE";
                component.switchCommand(nac);
                return true;
            }

            // Keys not handled here, including a null-safe default, go to the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Imposta il comportamento dei comandi
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only command 1 in mode 0 gets its column set; every other command is returned
            // unchanged.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;Tipo;Ltot";
            }
            return ac;
        }
        /// <summary>
        /// Restituisce il coefficiente di sicurezza del materiale SLU
        /// </summary>
        /// <returns></returns>
        public override double[] getGammaMatSLU()
        {
            // The value returned is always 1.05, in a one-element array. fyd, fyt and the log in
            // setParametriDiCalcolo read element 0. The table call before it still runs, so
            // progetto must be a csiProgettoSolaioAcciaio or the cast throws.
            double cs = ExtConvert.ToDouble(NTC18.getPrintTab4_4_III(((csiProgettoSolaioAcciaio)progetto).tab4_4_III));
            cs = 1.05;
            return new double[] { cs };
        }
        /// <summary>
        /// Restituisce il coefficiente di sicurezza del materiale SLE
        /// </summary>
        /// <returns></returns>
        public override double[] getGammaMatSLE()
        {
            // No material factor for SLE: callers get null and must not index it.
            return null;
        }
        /// <summary>
        /// Restituisce il valore di kmod in base alle opzioni inserite
        /// </summary>
        /// <returns></returns>
        public override double getKmod()
        {
            // Every branch compares DurataCarico with element 0. So when DurataCarico is the first
            // duration, service classes 0 and 1 give 0.60 and class 2 gives 0.50; in every other
            // case the method falls through to kmod = 0.6.
            double kmod = 0.6;
            if (ClasseServizio.Equals(NTC18._ListofClasseServizio[0]))
            {
                if (DurataCarico.Equals(NTC18._ListofDurataCarico[0]))
                    return 0.60;
                if (DurataCarico.Equals(NTC18._ListofDurataCarico[0]))
                    return 0.70;
                if (DurataCarico.Equals(NTC18._ListofDurataCarico[0]))
                    return 0.80;
                if (DurataCarico.Equals(NTC18._ListofDurataCarico[0]))
                    return 0.90;
                if (DurataCarico.Equals(NTC18._ListofDurataCarico[0]))
                    return 1.00;
            }
            else if (ClasseServizio.Equals(NTC18._ListofClasseServizio[1]))
            {
                if (DurataCarico.Equals(NTC18._ListofDurataCarico[0]))
                    return 0.60;
                if (DurataCarico.Equals(NTC18._ListofDurataCarico[0]))
                    return 0.70;
                if (DurataCarico.Equals(NTC18._ListofDurataCarico[0]))
                    return 0.80;
                if (DurataCarico.Equals(NTC18._ListofDurataCarico[0]))
                    return 0.90;
                if (DurataCarico.Equals(NTC18._ListofDurataCarico[0]))
                    return 1.00;
            }
            else if (ClasseServizio.Equals(NTC18._ListofClasseServizio[2]))
            {
                if (DurataCarico.Equals(NTC18._ListofDurataCarico[0]))
                    return 0.50;
                if (DurataCarico.Equals(NTC18._ListofDurataCarico[0]))
                    return 0.55;
                if (DurataCarico.Equals(NTC18._ListofDurataCarico[0]))
                    return 0.65;
                if (DurataCarico.Equals(NTC18._ListofDurataCarico[0]))
                    return 0.70;
                if (DurataCarico.Equals(NTC18._ListofDurataCarico[0]))
                    return 0.90;
            }

            return kmod;
        }
        /// <summary>
        /// CAD filter objects
        /// </summary>
        /// <returns></returns>
        public override List<int> getFilter()
        {
            // CAD selection is limited to walls and steel floor fields, the support and field
            // types returned by getTipoAppoggio and getTipoCampo.
            return new List<int>() {(int)csiClassNames.csiMuro,
                                  (int)csiClassNames.csiCampoSolaioAcciaio};
        }

        /// <summary>
        /// Salva gli oggetti selezionati come elementi dell'oggetti
        /// </summary>
        /// <param name="list"></param>
        public override void saveElements(csiObjectInSelection[] list)
        {
            // The selection is scanned in order. The first object whose checkSection fails ends
            // the scan, and any later objects are dropped. Each selected object must be a
            // csiProduct, or the cast throws.
            List<csiObjectInSelection> nlist = new List<csiObjectInSelection>();
            foreach (csiObjectInSelection obj in list)
            {
                csiProduct prod = (csiProduct)obj.getCsiObject(component);
                if (prod.checkSection(this) == false)
                    break;
                // Only objects at a positive distance from the section are kept; a distance of
                // zero or less drops the object. A NaN distance passes this negated test and is
                // kept.
                if (!(getDist(prod) <= 0.0))
                    nlist.Add(obj);
            }
            // The base stores the filtered list as this section's elements.
            base.saveElements(nlist.ToArray());
        }
        /// <summary>
        /// Restituisce il tipo di appoggio permesso
        /// </summary>
        /// <returns></returns>
        public override csiTypes getTipoAppoggio()
        {
            // Walls are the only support type accepted.
            return csiTypes.ot_Muro;
        }
        /// <summary>
        /// Restituisce il tipo di campo permesso
        /// </summary>
        /// <returns></returns>
        public override csiTypes getTipoCampo()
        {
            return csiTypes.ot_CampoSolaioAcciaio;
        }
        /// <summary>
        /// Restituisce il campo associato 
        /// </summary>
        /// <returns></returns>
        public csiCampoSolaioAcciaio getCampo()
        {
            // Relies on the wall-field-wall layout written by setWizardData. Any other length, or
            // a middle entry of another type, gives null. The field is looked up by its ID.
            if (Elementi.Length==3 && Elementi[1].ot_type == (int)getTipoCampo())
                return (csiCampoSolaioAcciaio)component.getObject((int)csiClassNames.csiCampoSolaioAcciaio, "ID", Elementi[1].objID.ToString());
            return null;
        }
        public string getNomeTipologiaCampo()
        {
            // Returns an empty string when Elementi is null, when the layout does not match, when
            // the field is missing or when it has no Tipologia. Profilato, Bt, Ht, It and
            // onUpdateTipologia pass this name to getNestedTipologia to find the profile.
            if (object.Equals(Elementi, null) == false && Elementi.Length == 3 && Elementi[1].ot_type == (int)getTipoCampo())
            {
                csiCampoSolaioAcciaio campo = (csiCampoSolaioAcciaio)component.getObject((int)csiClassNames.csiCampoSolaioAcciaio, "ID", Elementi[1].objID.ToString());
                if (object.Equals(campo, null) == false && campo.Tipologia != null)
                    return campo.getTipologia().Nome;
                return "";
            }
            return "";
        }
        /// <summary>
        /// Aggiunge un oggetto al wizard
        /// </summary>
        /// <param name="component"></param>
        /// <param name="pt"></param>
        /// <param name="pt2"></param>
        /// <returns></returns>
        public static csiSezioneSolaioAcciaio add(csiComponent component, point3D pt, point3D pt2, bool bReg)
        {
            // Builds a fully defaulted section whose end points are (pt.x, pt.y) and (pt2.x,
            // pt2.y); z is ignored. It is added to the component only when bReg is true; otherwise
            // the caller owns the unregistered object.
            csiSezioneSolaioAcciaio ul = new csiSezioneSolaioAcciaio(component);
            ul.createDataRow();
            ul.setDefault();
            ul.X = pt.x;
            ul.Y = pt.y;
            ul.X2 = pt2.x;
            ul.Y2 = pt2.y;
            if (bReg)
                component.addNewObject(ul);
            return ul;
        }
        /// <summary>
        /// Sposta l'oggetto nella nuova posizione
        /// </summary>
        /// <param name="mode"></param>
        public override void moveLocation(csiDrawMode mode, double X1, double Y1, double X2, double Y2)
        {
            // Incoming points are absolute and are stored relative to the reference origin. For
            // example, with rif at (100, 50) and X1 = 150, X becomes 50.
            csiRifInfo rif = getRif();

            // syncronize(false) and syncronize(true) bracket the coordinate change; keep all four
            // writes between them.
            syncronize(false);

            X = X1 - rif.x;
            Y = Y1 - rif.y;
            this.X2 = X2 - rif.x;
            this.Y2 = Y2 - rif.y;

            syncronize(true);
        }
        /// <summary>
        /// Sposta l'oggetto nella nuova posizione
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            // Both end points move by the same offset, so the section keeps its length and
            // direction.
            syncronize(false);

            X += dx;
            Y += dy;
            X2 += dx;
            Y2 += dy;

            syncronize(true);
        }
        /// <summary>
        /// Controlla se l'oggeto e' calcolato
        /// </summary>
        public override bool isCalcolato()
        {
            // The section always reports itself as calculated.
            return true;
        }
        /// <summary>
        /// Restituisci il numero di condizioni
        /// </summary>
        /// <returns></returns>
        public override int getNumCondizioni()
        {
            // One load condition, in line with Condizione = 1 set by init.
            return 1;
        }
        /// <summary>
        /// Imposta le informazioni generali e sui materiali nel log di calcolo
        /// </summary>
        public void setParametriDiCalcolo()
        {
            //parametri generale
            component.addMessage("#PARAMETRI DI CALCOLO: ");
            // Writes the project options to the calculation log, then sets the model method and
            // the action factors needed by Verifica.
            component.addMessage("Opzioni progetto: ");
            component.addMessage("Tipo solaio: " + getVarS("Tipo"));
            component.addMessage("Normativa: " + progetto.getVarS("Normativa"));
            component.addMessage("Classe di servizio: " + getVarS("ClasseServizio"));
            component.addMessage("Durata del carico: " + getVarS("DurataCarico"));

            // A Normativa value starting with "NTC" selects Ntc08_4_1_ii_b, and any other value
            // selects Ntc08_4_1_ii_a. This must happen before solaio.Verifica runs.
            if (progetto.getVarS("Normativa").StartsWith("NTC"))
                csiSezioneSolaio.solaio.Metodo = (int)csiNormativaSLE.Ntc08_4_1_ii_b;
            else
                csiSezioneSolaio.solaio.Metodo = (int)csiNormativaSLE.Ntc08_4_1_ii_a;

            component.addMessage("Opzioni materiali: ");
            // Logs Tipo with the SLU material factor formatted as "0.##", so 1.05 prints as
            // "1.05".
            component.addMessage("Acciaio: " + Tipo + " >> gammaSLU =" + getGammaMatSLU()[0].ToString("0.##"));

            component.addMessage("Opzioni azioni: ");
            // The action factors are set on the model here, before calculate calls Verifica.
            csiSezioneSolaio.solaio.setCoefficientiAzioniSLU(gammaG1slu, gammaG2slu, gammaQslu);
            component.addMessage("Coeff.azioni SLU: G1=" + gammaG1slu.ToString("0.##"));
            component.addMessage("Coeff.azioni SLU: G2=" + gammaG2slu.ToString("0.##"));
            component.addMessage("Coeff.azioni SLU: Q=" + gammaQslu.ToString("0.##"));
            // The same factors are also stored on the project variables gammaG1, gammaG2 and
            // gammaQ.
            progetto.setVar("gammaG1", gammaG1slu);
            progetto.setVar("gammaG2", gammaG2slu);
            progetto.setVar("gammaQ", gammaQslu);
        }
        /// <summary>
        /// Restituisce una nuova sezione di solaio in acciao
        /// </summary>
        /// <returns></returns>
        public override Solaio createSolaio()
        {
            // Each call returns a new steel model. getRisultatiSLU and getRisultatiSLE cast solaio
            // to SolaioInAcciaio, so the model has to come from here.
            return new SolaioInAcciaio(true);
        }
        /// <summary>
        /// Restituisce i paraetri del tratto dalla tipologia selezionata
        /// </summary>
        /// <param name="tratto"></param>
        /// <param name="tipologia"></param>
        public override void fillTratto(Tratto tratto, csiTipologia tipologia)
        {
            //restituisce le proprieta' della tipologia
            csiTipologia tprofilato = component.getNestedTipologia(tipologia.Nome, "profilato",true);
            // When the field type has no nested "profilato", tratto.profilato is left as it was.
            // Otherwise a new Profilato gets the shape type, the cm length and width (also used as
            // B and H), the thickness, the weight and the A, Iy and Wely parameters.
            if (tprofilato != null)
            {
                tratto.profilato = new Profilato(tprofilato.Forma2D.Tipo,
                                                 tprofilato.Forma2D.getLunghezza(uSdM_L.cm),
                                                 tprofilato.Forma2D.getLarghezza(uSdM_L.cm),
                                                 tprofilato.Forma2D.getSpessore(uSdM_L.cm),
                                                 tprofilato.Peso,
                                                 tprofilato.getParameter("A"),
                                                 tprofilato.getParameter("Iy"),
                                                 tprofilato.getParameter("Wely"));
            }
        }
        /// <summary>
        /// Calcola la sezione di solaio
        /// </summary>
        public override bool calculate()
        {
            // The log is cleared, so each run's report starts empty.
            component.clearMessages();
            component.addMessage("******** VERIFICA SCHEMA SOLAIO <" + Nome + "> ********");
            component.addMessage("");

            //1)creo lo schema di calcolo
            try
            {
                //crea lo schema
                creaSchemaDiCalcolo(Inclinazione, false, false);
            }
            catch (Exception e)
            {
                // If the scheme cannot be built, the error is logged and the run stops with false
                // before any output view is touched.
                component.addError("Errore: " + e.Message);
                return false;
            }

            //2)verifico il modello
            if (!object.Equals(solaio, null))
            {
                // Parameters and factors must be on the model before Verifica.
                setParametriDiCalcolo();

                //pulisco le viste di output
                component.ClearViews(0, (int)csiClassNames.csiDCVerificaSolaioAcciaioSLU);
                // Clears the SLU check and span views in views 0 and 2 before the standard check
                // and the new results.
                component.ClearViews(0, (int)csiClassNames.csiDCTrattoSezioneSolaio);
                component.ClearViews(2, (int)csiClassNames.csiDCVerificaSolaioAcciaioSLU);
                component.ClearViews(2, (int)csiClassNames.csiDCTrattoSezioneSolaio);

                //in base alla normativa controllo le combinazioni
                checkNormativa();

                //pulisco le viste di output
                component.ClearViews(0, (int)csiClassNames.csiDCTrattoSezioneSolaio);
                // View 0 is cleared again after checkNormativa, now including the SLE check view.
                component.ClearViews(0, (int)csiClassNames.csiDCVerificaSolaioAcciaioSLE);
                component.ClearViews(0, (int)csiClassNames.csiDCVerificaSolaioAcciaioSLU);
                
                try
                {
                    // If Verifica throws, the log is still saved to the same file before returning
                    // false.
                    solaio.Verifica();
                }
                catch (Exception e)
                {
                    // The log file is the temp path plus the active file name (mode 2) plus
                    // ".log"; a successful run writes the same file.
                    solaio.SaveLog(component.getTempPath() + component.getActiveFileName(2) + ".log");
                    component.addError("Errore: " + e.Message);
                    return false;
                }

                //salvo il log
                solaio.SaveLog(component.getTempPath() + component.getActiveFileName(2) + ".log");

                // Span records are generated only after a successful Verifica, because they read
                // forces from the model.
                generaSezioniDiCalcolo();

                //memorizzo il numero delle combinazioni
                MaxCombinazioni = (int)solaio.getMaxCombinazione();
                // After the combination counts are stored, NomeSchema is set to Nome on the next
                // line. getRisultatiSLU and getRisultatiSLE, called below, throw unless the two
                // match, so that assignment must stay ahead of them.
                MaxCondizioni = solaio.getMaxCondizione();

                //memorizzo il nome dello schema per controllo
                NomeSchema = Nome;

                //1-prendo la prima campata
                csiCampoSolaioAcciaio campo = getCampo();
                // Without a field the run fails, but the span records and NomeSchema written above
                // stay in place.
                if (object.Equals(campo, null))
                {
                    component.addError("Nessuna campata!");
                    return false;
                }
                component.setCurrentObject((int)csiClassNames.csiCampoSolaioAcciaio, campo.index);

                component.addMessage("");
                component.addMessage("#CARATTERISTICHE GEOMETRICHE");
                component.addMessage("Luce del solaio [m]: " + solaio.getLtot().ToString());
                component.addMessage("Inclinazione del solaio [°]: " + Inclinazione.ToString());
                // The report needs the field's nested profile; if it is missing, the run stops
                // with false.
                csiTipologia tipologia = component.getNestedTipologia(campo.getTipologia().Nome, "profilato", false);
                if (tipologia == null)
                {
                    component.addError("profilato non presente");
                    return false;
                }
                component.addMessage("PROFILATO " + tipologia.Nome);
                // B is the shape length and H the shape width, the same pairing used by fillTratto
                // and by the Bt and Ht properties.
                component.addMessage("-B=" + tipologia.Forma2D.getLunghezza(uSdM_L.cm).ToString() + " cm");
                component.addMessage("-H=" + tipologia.Forma2D.getLarghezza(uSdM_L.cm).ToString() + " cm");

                component.addMessage("#ANALISI DEI CARICHI a metro lineare di solaio");
                // Only loads greater than zero are written to the report; zero or negative loads
                // are left out.
                if (campo.G1 > 0.0)
                {
                    component.addMessage("CARICHI PERMANENTI");
                    component.addMessage("-G1=" + campo.G1.ToString() + " kN/mq");
                }
                if (campo.G2 > 0.0)
                {
                    component.addMessage("CARICHI PERMANENTI NON STRUTTURALI");
                    component.addMessage("-G2=" + campo.G2.ToString() + " kN/mq");
                }
                if (campo.Qk > 0.0)
                {
                    component.addMessage("CARICHI VARIABILI");
                    component.addMessage("-Qk=" + campo.Qk.ToString() + " kN/mq");
                }
                if (campo.Qneve > 0.0)
                {
                    component.addMessage("NEVE");
                    component.addMessage("-Qneve=" + campo.Qneve.ToString() + " kN/mq");
                }
                if (campo.Qvento > 0.0)
                {
                    component.addMessage("VENTO");
                    component.addMessage("-Qvento=" + campo.Qvento.ToString() + " kN/mq");
                }
                component.addMessage("");
                component.addMessage("#VERIFICHE S.L.U.");

                //Calcolo solaio in acciaio SLU
                getRisultatiSLU();

                csiObject []olist = component.getObjects((int)csiClassNames.csiSezioneVerificaSolaioAcciaioSLU);
                // Exactly three SLU records are required, or the run fails. For example, one span
                // with three check positions gives three records. Record 0 supplies the shear
                // check and record 1 the bending check.
                if (object.Equals(olist, null) || olist.Length != 3)
                {
                    component.addError("Errore: Nessun risultato o risultati errati SLU");
                    return false;
                }

                csiSezioneVerificaSolaioAcciaioSLU vt = (csiSezioneVerificaSolaioAcciaioSLU)olist[0];
                csiSezioneVerificaSolaioAcciaioSLU vt2 = (csiSezioneVerificaSolaioAcciaioSLU)olist[1];

                component.addMessage("VERIFICA TRAVI");
                component.addMessage("Q=" + vt2.Q.ToString() + " kN/m (carico a metro x interasse)");
                component.addMessage("Verifica alle tensioni normali in mezzeria");
                component.addMessage("M=" + vt2.M.ToString() + " kNm");
                component.addMessage("Mrd=" + vt2.Mrd.ToString("0.##") + " kNm");
                // Equality counts as verified: M = 12 with Mrd = 12 prints SEZIONE VERIFICATA.
                if (vt2.M <= vt2.Mrd)
                    component.addMessage(">> SEZIONE VERIFICATA");
                else
                    component.addMessage(">> SEZIONE NON VERIFICATA");

                component.addMessage("Verifica a taglio");
                component.addMessage("T=" + vt.T.ToString() + " kN");
                component.addMessage("Vrd=" + vt.Vrd.ToString("0.##") + " kN");
                // The shear check follows the same rule, with T compared against Vrd.
                if (vt.T <= vt.Vrd)
                    component.addMessage(">> SEZIONE VERIFICATA");
                else
                    component.addMessage(">> SEZIONE NON VERIFICATA");

                component.addMessage("");
                component.addMessage("#VERIFICHE S.L.E.");
                //Calcolo solaio in acciaio SLE
                getRisultatiSLE();

                csiObject[] slist = component.getObjects((int)csiClassNames.csiSezioneVerificaSolaioAcciaioSLE);
                // Only a null list is caught here. Element 0 is read next, so the list must hold
                // at least one record.
                if (object.Equals(slist, null) )
                {
                    component.addError("Errore: Nessun risultato SLE");
                    return false;
                }

                component.addMessage("VERIFICA DEFORMAZIONE TRAVI");
                csiSezioneVerificaSolaioAcciaioSLE vs = (csiSezioneVerificaSolaioAcciaioSLE)slist[0];

                component.addMessage("Qfreq=" + vs.Q_freq.ToString() + " kN/m (carico a metro x interasse)");
                component.addMessage("Qqp=" + vs.Q_qp.ToString() + " kN/m (carico a metro x interasse)");
                component.addMessage("freccia permanente=" + vs.f_perm.ToString("0.##") + " mm");
                component.addMessage("freccia variabile=" + vs.f_var.ToString("0.##") + " mm");
                // The total deflection is the sum of the two parts, e.g. 3.2 + 4.5 prints "7.7"
                // under "0.##".
                component.addMessage("freccia totale=" + (vs.f_perm + vs.f_var).ToString("0.##") + " mm");
                component.addMessage("freccia limite variabile=" + vs.flim_var.ToString() + " mm");
                component.addMessage("freccia limite totale=" + vs.flim_tot.ToString() + " mm");
                // Ver_def is printed as stored; the verdict is not recomputed here.
                component.addMessage(">> VERIFICA: " + vs.Ver_def);

                component.addMessage("Calcolo effettuato con successo");

            }
            else
            {
                // If the scheme produced no model, only this message is written and the method
                // still returns true.
                component.addMessage("Impossibile creare lo schema");
            }

            return true;
        }
        /// <summary>
        /// Restituisci nel sistema di riferimento assoluto le coordinate del punto
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="csiObj"></param>
        /// <param name="pt"></param>
        /// <returns></returns>
        public override point3D getGlobalCoords(csiDrawMode mode, csiObject csiObj, point3D pt)
        {
            // Coordinates are returned as a new point with the same values, so the section's
            // coordinates are treated as global.
            return new point3D(pt.x, pt.y, pt.z);
        }
        /// <summary>
        /// Genera le sezioni di calcolo
        /// </summary>
        public void generaSezioniDiCalcolo()
        {
            // Clears the SLU check data of this class with no section filter, then rebuilds this
            // section's span records.
            component.clearData((int)csiClassNames.csiSezioneVerificaSolaioAcciaioSLU);
            generaTratti();
        }
        /// <summary>
        /// Cancella e salva i tratti della sezione
        /// </summary>
        public override void generaTratti()
        {
            //cancello la DC delle sezioni
            component.clearData((int)csiClassNames.csiDCTrattoSezioneSolaio, "Sezione", Nome);

            //genero le luci delle campate
            for (int i = 1; i <= solaio.getNumLuci(); i++)
            {
                // Spans are numbered from 1 to getNumLuci, giving one span record each; this
                // section's old records were removed first. For example, with left and right
                // cantilevers and supports A1, A2: span 1 is "Sbalzo a sinistra" ending on A1,
                // span 2 is "Campata 1" from A1 to A2, and span 3 is "Sbalzo a destra" starting on
                // A2.
                csiTrattoSezioneSolaio sez = new csiTrattoSezioneSolaio(component);
                csiCampoSolaio campo = (csiCampoSolaio)csiObjectLink.getCsiObject(component, solaio.getLinkLuce(i));

                sez.createDataRow();
                sez.setDefault();
                sez.Sezione = Nome;

                sez.setVar("CampoSolaio", csiObjectLink.getCsiObject(component, solaio.getLinkLuce(i)).getName());

                //imposto i nomi degli appoggi
                if (i == 1)
                {

                    // A single span only ever takes this first branch, so a right cantilever alone
                    // is named and linked as "Campata 1".
                    if (solaio.bSbalzoSx)
                    {
                        sez.Nome = "Sbalzo a sinistra";
                        sez.setVar("Appoggio1", "");
                        string na = solaio.getLinkAppoggio(1);
                        csiObject obj = csiObjectLink.getCsiObject(component, na);
                        if (object.Equals(obj, null) == false)
                            sez.setVar("Appoggio2", obj.getVarS("Nome"));
                    }
                    else
                    {
                        sez.Nome = "Campata 1";
                        string na = solaio.getLinkAppoggio(1);
                        csiObject obj = csiObjectLink.getCsiObject(component, na);
                        if (object.Equals(obj, null) == false)
                            sez.setVar("Appoggio1", obj.getVarS("Nome"));

                        na = solaio.getLinkAppoggio(2);
                        obj = csiObjectLink.getCsiObject(component, na);
                        if (object.Equals(obj, null) == false)
                            sez.setVar("Appoggio2", obj.getVarS("Nome"));
                    }
                }
                else if (i == solaio.getNumLuci())
                {
                    if (solaio.bSbalzoDx)
                    {
                        // With a left cantilever the supports are numbered one lower than the
                        // spans, so ip steps back by one.
                        int ip = i;
                        if (solaio.bSbalzoSx) ip = i - 1;
                        sez.Nome = "Sbalzo a destra";
                        sez.setVar("Appoggio1", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(ip)).getVarS("Nome"));
                        sez.setVar("Appoggio2", "");
                    }
                    else if (solaio.bSbalzoSx)
                    {
                        // With a left cantilever, span i lies between supports i - 1 and i and is
                        // labelled "Campata i-1".
                        sez.Nome = "Campata " + (i - 1).ToString();
                        sez.setVar("Appoggio1", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i - 1)).getVarS("Nome"));
                        sez.setVar("Appoggio2", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i)).getVarS("Nome"));
                    }
                    else
                    {
                        sez.Nome = "Campata " + i.ToString();
                        sez.setVar("Appoggio1", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i)).getVarS("Nome"));
                        sez.setVar("Appoggio2", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i + 1)).getVarS("Nome"));
                    }
                }
                else if (solaio.bSbalzoSx)
                {
                    sez.Nome = "Campata " + (i - 1).ToString();
                    sez.setVar("Appoggio1", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i - 1)).getVarS("Nome"));
                    sez.setVar("Appoggio2", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i)).getVarS("Nome"));
                }
                else
                {
                    sez.Nome = "Campata " + i.ToString();
                    sez.setVar("Appoggio1", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i)).getVarS("Nome"));
                    sez.setVar("Appoggio2", csiObjectLink.getCsiObject(component, solaio.getLinkAppoggio(i + 1)).getVarS("Nome"));
                }

                // Geometry of span i, read from the model.
                sez.Luce = solaio.getLuceTratto(i);
                sez.H = solaio.getHTratto(i);
                sez.Lt = solaio.getLtTratto(i);
                sez.It = solaio.getItTratto(i);

                // Loads are copied from the field linked to the span, cast to the base field type.
                sez.setVar("G1", campo.G1);
                sez.setVar("G2", campo.G2);
                sez.setVar("Qk", campo.Qk);
                sez.setVar("TipoQk", campo.TipoQk);
                sez.setVar("Qneve", campo.Qneve);
                sez.setVar("Qvento", campo.Qvento);

                // Forces read from the model are divided by 100 before storing; for example, 2500
                // from getM1 is stored as 25.
                sez.Q = solaio.getQ( i) / 100.0;
                sez.M1 = solaio.getM1( i) / 100.0;
                sez.M2 = solaio.getM2( i) / 100.0;
                sez.T1 = solaio.getT1( i) / 100.0;
                sez.T2 = solaio.getT2( i) / 100.0;
                sez.M12 = solaio.getM12( i) / 100.0;
                component.addNewObject(sez);
            }
        }
        /// <summary>
        /// Nothing to check for this section type; calculate still calls it between the view
        /// clears.
        /// </summary>
        public override void checkNormativa()
        {
        }
        /// <summary>
        /// Restituisce i parametri spediti dalle DC del solaio
        /// </summary>
        public void getRisultatiSLU()
        {
            // A null model returns silently, while a name mismatch throws. ExecuteAction checks
            // the name first and shows a message instead.
            if (object.Equals(solaio, null)) return;
            if (NomeSchema.Equals(Nome) == false)
                throw new Exception("Calcolare lo schema prima di visualizzare i risultati");

            // Output units are set before any value is read from the model.
            solaio.setOutputSdM(uSdM.m, uSdM.cmq, uSdM.kN_mq, uSdM.kN, uSdM.kNm);

            // Reads the fixed combination 4 and condition 1.
            solaio.setCombinazione(4);
            solaio.setCondizione(1);

            //cancello la DC delle sezioni
            component.clearData((int)csiClassNames.csiSezioneVerificaSolaioAcciaioSLU, "Sezione", Nome);

            double xpos = 0.0;
            for (int i = 1; i <= solaio.getNumLuci(); i++)
            {
                //cre la sezione di solaio SLU
                double[] xu = solaio.getProgVerificheSLU(i);

                // A span without SLU check positions (null) is skipped. Otherwise one record is
                // made per position, the 1-based ns reading xu[ns - 1].
                if (object.Equals(xu, null) == false)
                {
                    for (int ns = 1; ns <= xu.Length; ns++){

                        csiSezioneVerificaSolaioAcciaioSLU sezione = new csiSezioneVerificaSolaioAcciaioSLU(component);
                        sezione.createDataRow();
                        sezione.setDefault();
                        sezione.setVar("Sezione", Nome);
                        sezione.fill((SolaioInAcciaio)solaio, i, xu[ns-1]);
                        component.addNewObject(sezione);
                    }
                }
                xpos += solaio.getLuceTratto(i);
            }
        }
        public void getRisultatiSLE()
        {
            // Same guards as getRisultatiSLU. Only the condition is set here; no combination is
            // chosen.
            if (object.Equals(solaio, null)) return;
            if (NomeSchema.Equals(Nome) == false)
                throw new Exception("Calcolare lo schema prima di visualizzare i risultati");

            solaio.setOutputSdM(uSdM.m, uSdM.cmq, uSdM.kN_mq, uSdM.kN, uSdM.kNm);

            solaio.setCondizione(1);

            //cancello la DC delle sezioni
            component.clearData((int)csiClassNames.csiSezioneVerificaSolaioAcciaioSLE, "Sezione", Nome);

            double xpos = 0.0;
            for (int i = 1; i <= solaio.getNumLuci(); i++)
            {
                //cre la sezione di solaio SLE
                double[] xu = solaio.getProgVerificheSLE(i);

                // Unlike the SLU loop, xu is used without a null test, so getProgVerificheSLE must
                // return an array for every span.
                for (int nsx = 1; nsx <= xu.Length; nsx++)
                {
                    csiSezioneVerificaSolaioAcciaioSLE sezione = new csiSezioneVerificaSolaioAcciaioSLE(component);
                    sezione.createDataRow();
                    sezione.setDefault();
                    sezione.Sezione = Nome;
                    sezione.fill((SolaioInAcciaio)solaio, i, xu[nsx - 1]);
                    component.addNewObject(sezione);
                }
                xpos += solaio.getLuceTratto(i);
            }
        }
        /// <summary>
        /// Restituisce le schede dei carichi presenti nella sezione di solaio
        /// </summary>
        /// <returns></returns>
        public override string[] getPosizioni()
        {
            // Always returns an empty array: this section has no load positions.
            List<string> plist = new List<string>();
            return plist.ToArray();
        }
        /// <summary>
        /// Legge le opzioni di stampa dei risultati
        /// </summary>
        /// <param name="print"></param>
        public void makeResults(csiPrintDocument print)
        {
            //verifico se ci sono verifiche di sezione
            csiObject obj = component.getObject((int)getPrintOptions(), 1);
            // Reads the print option object with index 1 of the type given by getPrintOptions;
            // without it the method returns at once.
            if (object.Equals(obj, null)) return;

            // Every flag starts as true. For an NTC standard, the three blocks run in order and
            // each assigns all five flags, so the Verifiche values are the ones that remain.
            bool []bResults = new bool[] {true,true,true,true,true};
            if (progetto.getVarS("Normativa").StartsWith("NTC"))
            {
                bResults[0] = obj.getVarB("CondizioniQP");
                bResults[1] = obj.getVarB("CondizioniF");
                bResults[2] = obj.getVarB("CondizioniR");
                bResults[3] = obj.getVarB("CondizioniU");
                bResults[4] = obj.getVarB("CondizioniUS");
            }

            if (progetto.getVarS("Normativa").StartsWith("NTC"))
            {
                bResults[0] = obj.getVarB("InviluppiQP");
                bResults[1] = obj.getVarB("InviluppiF");
                bResults[2] = obj.getVarB("InviluppiR");
                bResults[3] = obj.getVarB("InviluppiU");
                bResults[4] = obj.getVarB("InviluppiUS");
            }

            if (progetto.getVarS("Normativa").StartsWith("NTC"))
            {
                bResults[0] = obj.getVarB("VerificheQP");
                bResults[1] = obj.getVarB("VerificheF");
                bResults[2] = obj.getVarB("VerificheR");
                bResults[3] = obj.getVarB("VerificheU");
                bResults[4] = obj.getVarB("VerificheUS");
            }
        }
        void onUpdateTipologia()
        {
            // ftk and fyk are read here from the material's "Fmk" and "Fvk" parameters, with 0.0
            // as the fallback.
            setVarD("ftk", component.getTipologiaParameter(Materiale, "Fmk", 0.0, true));
            setVarD("fyk", component.getTipologiaParameter(Materiale, "Fvk", 0.0, true));

            //tipologia profilato
            csiTipologia tprofilato = component.getNestedTipologia(getNomeTipologiaCampo(), "profilato",true);
            // Bt and Ht are stored only when the field has a profile; It is stored in every case,
            // falling back to 0.0.
            if (tprofilato != null)
            {
                setVarD("Bt", tprofilato.Forma2D.getLunghezza(uSdM_L.cm));
                setVarD("Ht", tprofilato.Forma2D.getLarghezza(uSdM_L.cm));
            }

            setVarD("It", component.getTipologiaParameter(getNomeTipologiaCampo(), "trave_It", 0.0, true));
        }
        /// <summary>
        /// Tipo di solaio
        /// </summary>
        [DisplayName("Tipo")]
        [Description("Tipo di solaio")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            get
            {
                // Passes element 0 of _ListofTipo as the default for getCheckString.
                return getCheckString("Tipo", _ListofTipo[0]);
            }
            set
            {
                setVar("Tipo", value);
            }
        }
        /// <summary>
        /// Classe di servizio
        /// </summary>
        [DisplayName("Classe di servizio")]
        [Description("Classe di servizio")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string ClasseServizio
        {
            get
            {
                // The default is the first NTC18 service class.
                return getCheckString("ClasseServizio", NTC18._ListofClasseServizio[0]);
            }
            set
            {
                setVar("ClasseServizio", value);
            }
        }
        /// <summary>
        /// Durata del carico
        /// </summary>
        [DisplayName("Durata del carico")]
        [Description("Durata del carico prevalente")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string DurataCarico
        {
            get
            {
                // The default is the first NTC18 load duration.
                return getCheckString("DurataCarico", NTC18._ListofDurataCarico[0]);
            }
            set
            {
                setVar("DurataCarico", value);
            }
        }
        // ACCIAIO GENERALE
        /// <summary>
        /// Materiale utilizzato nel calcolo
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Acciaio travi")]
        [Description("Acciaio utilizzato per le travi")]
        [Category("D) Calcolo")]
        public string Materiale
        {
            get
            {
                // Set by setDefault to "S235" and by find to the chosen type's name.
                return getVarS("Materiale");
            }
            set
            {
                setVar("Materiale", value);
            }
        }
        /// <summary>
        /// Read-only: each read fetches "ftk" from the material type and stores it with setVarD,
        /// whose return value the getter yields.
        /// </summary>
        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("ftk")]
        [Description("Tensione caratteristica di rottura")]
        [Category("D) Calcolo")]
        public double ftk
        {
            get
            {
                return setVarD("ftk", component.getTipologiaParameter(Materiale, "ftk", 0.0, true));
            }
        }
        /// <summary>
        /// Read-only: each read fetches fyk from the type list "Acciai.carpenteria" for Materiale
        /// and stores it.
        /// </summary>
        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("fyk")]
        [Description("Tensione di snervamento caratteristica")]
        [Category("D) Calcolo")]
        public double fyk
        {
            get
            {
                return setVarD("fyk", component.getTipoParameter("Acciai.carpenteria", Materiale, "fyk",0.0));
            }
        }
        /// <summary>
        /// Bending design strength fyk / gammaM; with fyk = 235 and 1.05 this is about 223.81.
        /// </summary>
        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("fyd")]
        [Description("Tensione di calcolo a flessione")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double fyd
        {
            get
            {
                return setVarD("fyd", fyk / getGammaMatSLU()[0]);
            }
        }
        /// <summary>
        /// Shear design strength fyk / sqrt(3 * gammaM); with fyk = 235, sqrt(3.15) ≈ 1.7748, so
        /// the result is about 132.41.
        /// </summary>
        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("fyt")]
        [Description("Tensione di calcolo a taglio")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double fyt
        {
            get
            {
                return setVarD("fyt", fyk /Math.Sqrt(3.0 * getGammaMatSLU()[0]));
            }
        }
        /// <summary>
        /// Read-only stored value, written by find from the chosen type's Es parameter.
        /// </summary>
        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        [DisplayName("Modulo E")]
        [Description("Modulo di young")]
        [Category("D) Calcolo")]
        public double E
        {
            get
            {
                return getVarD("E");
            }
        }
        // STATICA
        [DisplayName("Profilato")]
        [Description("Profilato utilizzato per le travi")]
        [Category("D) Calcolo")]
        public string Profilato
        {
            get
            {
                // Name of the field's nested profile, or an empty string when there is no profile;
                // each read also stores the result.
                csiTipologia tprofilato = component.getNestedTipologia(getNomeTipologiaCampo(), "profilato", true);
                if (tprofilato != null)
                {
                    return setVarS("Profilato", tprofilato.Nome);
                }
                return setVarS("Profilato", "");
            }
        }
        [SdMAttribute(uSdM.cm, uSdM.cm)]
        [DisplayName("B")]
        [Description("Larghezza della sezione")]
        [Category("D) Calcolo")]
        public double Bt
        {
            get
            {
                // B is the profile shape length in cm, or 0.0 without a profile; each read also
                // stores the value.
                csiTipologia tprofilato = component.getNestedTipologia(getNomeTipologiaCampo(), "profilato", true);
                if (tprofilato != null)
                {
                    return setVarD("Bt", tprofilato.Forma2D.getLunghezza(uSdM_L.cm));
                }

                return setVarD("Bt", 0.0);
            }
        }
        [SdMAttribute(uSdM.cm, uSdM.cm)]
        [DisplayName("Ht")]
        [Description("Altezza della sezione")]
        [Category("D) Calcolo")]
        public double Ht
        {
            get
            {
                // H is the profile shape width in cm, or 0.0 without a profile; each read also
                // stores the value.
                csiTipologia tprofilato = component.getNestedTipologia(getNomeTipologiaCampo(), "profilato", true);
                if (tprofilato != null)
                {
                    return setVarD("Ht", tprofilato.Forma2D.getLarghezza(uSdM_L.cm));
                }

                return setVarD("Ht", 0.0);
            }
        }
        [SdMAttribute(uSdM.cm, uSdM.cm)]
        [DisplayName("Interasse")]
        [Description("Interasse della sezione")]
        [Category("D) Calcolo")]
        public double It
        {
            get
            {
                // Spacing read from the field type's "trave_It" parameter, 0.0 when it is absent;
                // each read also stores it.
                return setVarD("It", component.getTipologiaParameter(getNomeTipologiaCampo(), "trave_It",0.0, true));
            }
        }


    }
}
