/*
 * Defines the single project-level floor object: its editable settings, the related object types
 * it registers, and the calculation reports it prints. Each property reads and writes a named
 * variable through the base-class getVar/setVar helpers. A nested converter turns several string
 * properties into fixed drop-down lists. Printing goes through printDocument: it picks a floor
 * scheme into the static csiSezioneSolaio.NomeSchema, and the report methods then look up the
 * section whose "Nome" matches that value, fill a Word template and copy the result next to the
 * active file. getCommands adds menu commands, and ExecuteAction finds them again by the text of
 * their key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;

namespace selbeZa
{
    /// <summary>
    /// Project object that owns the floor settings and acts as the factory and registry entry point
    /// for the related section, verification, load and option objects.
    /// </summary>
    public class csiProgettoSolaioLC : csiObject
    {
        //
        // Metodi pubblici
        //

        // --- Costruttore

        public csiProgettoSolaioLC(csiComponent component) :
            base(component)
        {
        }

        /// <summary>
        /// Unlike the one-argument constructor used for registration prototypes, this one always
        /// runs init, so getObject gets an instance with its personal data refreshed and the scheme
        /// list filled.
        /// </summary>
        public csiProgettoSolaioLC(csiComponent component, int index) :
            base(component, index)
        {
            // Inizializza l'oggetto corrente
            init();
        }

        /// <summary>
        /// Runs init only when bInit is true, so a caller can build the object without refreshing
        /// the personal data and the shared scheme list.
        /// </summary>
        public csiProgettoSolaioLC(csiComponent component, int index, bool bInit) :
            base(component, index)
        {
            // Inizializza l'oggetto corrente
            if (bInit == true) init();
        }

        // --- Procedura di inizializzazione

        public override void init()
        {
            // Chiama l'inizializzazione base
            base.init();

            // Inizializzazione informazioni anagrafiche
            component.updateAnagrafica("Nominativo", false);

            // Imposta la lista dei nominativi di schema presenti nel progetto corrente
            _ListofSchema = component.fillStringList(_ListofSchema, csiSezioneSolaioLC.ot_type, "Nome", true);
        }

        /// <summary>
        /// The default floor type is the first entry of _ListofTipoSolaio, and both automatic
        /// options start switched off; FSemiInc and the other numeric values keep whatever the base
        /// defaults give.
        /// </summary>
        public override void setDefault()
        {
            // Chiama l'impostazione di default base
            base.setDefault();

            // Imposta il tipo di solaio di default
            TipoSolaio = _ListofTipoSolaio[0];

            // Imposta le variabili per configurazione automatica
            Afcompressa = false;
            MomSemiInc = false;
        }

        // --- Registrazione degli oggetti

        public static void registerObjects(csiComponent component)
        {
            // Registrazione dell'oggetto ProgettoSolaio
            component.registerObject(new csiProgettoSolaioLC(component));

            // Registrazione degli oggetti ancillari
            component.registerObject(new csiSezioneSolaioLC(component));
            component.registerObject(new csiTrattoSezioneSolaioLC(component));
            component.registerObject(new csiGeneraSolaio(component));
            component.registerObject(new csiOpzioniStampaSolaio(component));
            component.registerObject(new csiOpzioniMateriali(component));

            // Registrazione degli oggetti esterni
            component.registerObject(new csiCarico(component));

            // Registrazione degli oggetti in sola lettura
            component.registerObject(new csiSezioneCalcoloSolaioLC(component));
            component.registerObject(new csiSezioneVerificaSolaioLC(component));
            component.registerObject(new csiSezioneVerificaSolaioLCSLU(component));
            component.registerObject(new csiSezioneVerificaSolaioLCSLE(component));
            component.registerObject(new csiFasciaSezioneSolaioLC(component));
        }

        /// <summary>
        /// Factory that maps a type code to a new instance. Only the section, calculation-section
        /// and verification types (general, SLU and SLE) receive bInit. Every other type uses its
        /// two-argument constructor. Each of the twelve types passed to registerObjects has a case
        /// here.
        /// </summary>
        public static csiObject getObject(csiComponent component, int ot_type, int index, bool bInit)
        {
            // Seleziona la tipologia di oggetto richiesto
            csiObject o;
            switch (ot_type)
            {
                // Oggetto corrente
                case csiProgettoSolaioLC.ot_type:
                    // The two-argument constructor always calls init, so bInit has no effect for
                    // the project object itself.
                    o = new csiProgettoSolaioLC(component, index);
                    break;
                // Oggetti ancillari
                case csiSezioneSolaioLC.ot_type:
                    o = new csiSezioneSolaioLC(component, index, bInit);
                    break;
                case csiTrattoSezioneSolaioLC.ot_type:
                    o = new csiTrattoSezioneSolaioLC(component, index);
                    break;
                // Oggetti in sola lettura
                case csiSezioneCalcoloSolaioLC.ot_type:
                    o = new csiSezioneCalcoloSolaioLC(component, index, bInit);
                    break;
                case csiSezioneVerificaSolaioLC.ot_type:
                    o = new csiSezioneVerificaSolaioLC(component, index, bInit);
                    break;
                // Oggetti in sola lettura SLU e SLE
                case csiSezioneVerificaSolaioLCSLU.ot_type:
                    o = new csiSezioneVerificaSolaioLCSLU(component, index, bInit);
                    break;
                case csiSezioneVerificaSolaioLCSLE.ot_type:
                    o = new csiSezioneVerificaSolaioLCSLE(component, index, bInit);
                    break;
                // Fasce piene
                case csiFasciaSezioneSolaioLC.ot_type:
                    o = new csiFasciaSezioneSolaioLC(component, index);
                    break;
                case csiGeneraSolaio.ot_type:
                    o = new csiGeneraSolaio(component, index);
                    break;
                case csiOpzioniStampaSolaio.ot_type:
                    o = new csiOpzioniStampaSolaio(component, index);
                    break;
                case csiOpzioniMateriali.ot_type:
                    o = new csiOpzioniMateriali(component, index);
                    break;
                // Oggetti esterni
                case csiCarico.ot_type:
                    o = new csiCarico(component, index);
                    break;
                // Oggetti non gestiti
                default:
                    // An unknown type code returns null straight away, before any data row is
                    // created.
                    return null;
            }

            // Crea il datarow nel db se non esistente
            if (!o.Equals(null)) o.createDataRow();

            // Restituisce l'oggetto richiesto
            return o;
        }

        // --- Override delle funzionalità di stampa

        public override string printDocument(int index, string title, int mode)
        {
            // Inizializza la procedura
            csiActionCommand ll = new csiActionCommand(component, this);
            // The template path is the output path, then the model extension without its first
            // character, then "\object.Template.<index>.docx". For example, index 2 gives
            // "...object.Template.2.docx".
            string templateFileName = component.getOutputPath() + component.getModelExt().Substring(1) + "\\object.Template." + index + ".docx";

            // Lista delle stampe
            switch (index)
            {
                // Report 1 needs a scheme name chosen first. The name is stored in the static
                // csiSezioneSolaio.NomeSchema, which printRelazioneCalcolo reads later through
                // ll.PrintProcess.
                case 1:
                    // Aggiorna la lista dello schema e controlla la presenza di schemi assegnati
                    _ListofSchema = component.fillStringList(_ListofSchema, csiSezioneSolaioLC.ot_type, "Nome", false);
                    // The list is rebuilt from the current sections on every print, so schemes
                    // added after init are included. A null or empty list stops the command before
                    // any prompt.
                    if (_ListofSchema == null || _ListofSchema.Length == 0)
                    {
                        csiActionCommand.ShowMessage(component, this, "Non sono presenti schemi nel progetto");
                        return "";
                    }

                    // Verifica se è stato indicato lo schema altrimenti richiede la selezione dell'utente
                    if (_ListofSchema.Length == 1)
                    {
                        // Assegna l'unico schema di solaio presente nel progetto
                        csiSezioneSolaio.NomeSchema = _ListofSchema[0];
                    }
                    else
                    {
                        // Verifica che il nome schema sia non nullo e presente nella lista delle sezioni di solaio
                        if (csiSezioneSolaio.NomeSchema.Equals("") || csiSezioneSolaio.NomeSchema.Equals("(non assegnato)"))
                        {
                            // Assegna il primo schema presente nella lista dei solai
                            csiSezioneSolaio.NomeSchema = _ListofSchema[0];
                        }

                        // Inserisce la lista degli schemi in input alla sezione di solaio
                        csiSezioneSolaio.NomeSchema = csiActionCommand.getInputList(component, this, "Selezionare lo schema", _ListofSchema, csiSezioneSolaio.NomeSchema, 300);
                        // An empty string from the input list counts as a cancel, and nothing is
                        // printed.
                        if (csiSezioneSolaio.NomeSchema.Equals(""))
                        {
                            csiActionCommand.ShowMessage(component, this, "Comando annullato");
                            return "";
                        }
                    }
                    // Avvia il processo di stampa
                    ll.PrintProcess(title, printRelazioneCalcolo, templateFileName, mode);
                    break;
                // Report 2 does not refresh the list or prompt the user. printRelazioneMateriali
                // uses whatever NomeSchema already holds, for example a name left by an earlier
                // report 1.
                case 2:
                    ll.PrintProcess(title, printRelazioneMateriali, templateFileName, mode);
                    break;
            }
            // The return value is always empty. Any index other than 1 or 2 prints nothing.
            return "";
        }

        /// <summary>
        /// Builds the calculation report for the section named in csiSezioneSolaio.NomeSchema. It
        /// recalculates with combination 1, then fills the template. It returns the path of the
        /// final file, or an empty string when no section matches or the calculation throws.
        /// </summary>
        public string printRelazioneCalcolo(string template, int mode)
        {
            // Recupero dei dati
            csiSezioneSolaioLC s = (csiSezioneSolaioLC)component.getObject(csiSezioneSolaioLC.ot_type, "Nome", csiSezioneSolaio.NomeSchema);
            // The lookup matches the section's "Nome" against the shared scheme name, so a name
            // that no longer exists lands here.
            if (object.Equals(s, null))
            {
                csiActionCommand.ShowMessage(component, this, "Assegnare lo schema di calcolo nella scheda opzioni progetto");
                return "";
            }

            // Prepara la nuova stampa
            s.Combinazione = 1;
            component.clearData(462);
            // The calculation runs before the document opens, so the template's tables expand with
            // fresh results. The SLE results are fetched before the SLU results.
            try
            {
                s.calculate();
                s.getRisultatiSLE();
                s.getRisultatiSLU();
            }
            catch
            {
                // Any exception from the calculation is swallowed and gives an empty string with
                // no message, so callers cannot tell this case from a missing scheme.
                return "";
            }

            // Avvia la stampa
            csiPrintDocument pd = new csiPrintDocument(component, "SezioneSolaioLC", s.index);
            // Mode 0 takes the view format (default "pdf"). Every other mode takes the edit format
            // (default "docx").
            if (mode == 0)
                pd.formatExt = csiConfig.getValue("Document.ViewFormat", "pdf");
            else
                pd.formatExt = csiConfig.getValue("Document.EditFormat", "docx");
            // The output name joins getActiveFileName(3) and getActiveFileName(2), then
            // ".Relazione di calcolo." and the chosen extension. The extension is read back from
            // pd.formatExt, so it is the one set just above.
            string outw = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione di calcolo." + pd.formatExt;

            // Processa la lista delle sezioni
            pd.open(template);
            // Includes and blocks are resolved before the tables expand and the text is converted.
            // This report adds these two steps compared with the materials report.
            pd.checkInclude();
            pd.expandBlocks();
            pd.expandTables(true);
            pd.convertText();
            pd.close();

            // Copia in formato pdf
            try
            {
                // Copy overwrites any existing report. The temporary output is deleted only after
                // the copy succeeds.
                System.IO.File.Copy(pd.getOutput(), outw, true);
                System.IO.File.Delete(pd.getOutput());
                return outw;
            }
            catch
            {
                // If the copy or the delete fails, the caller gets the temporary output path
                // instead, so a produced document is still reachable.
                return pd.getOutput();
            }
        }

        /// <summary>
        /// Builds the materials report for the same shared scheme name. It runs no calculation and
        /// processes only tables and text before the same copy-and-fallback step.
        /// </summary>
        public string printRelazioneMateriali(string template, int mode)
        {
            // Recupero dei dati
            csiSezioneSolaioLC s = (csiSezioneSolaioLC)component.getObject(csiSezioneSolaioLC.ot_type, "Nome", csiSezioneSolaio.NomeSchema);
            if (object.Equals(s, null))
            {
                csiActionCommand.ShowMessage(component, this, "Assegnare lo schema di calcolo nella scheda opzioni progetto");
                return "";
            }

            // Avvia la stampa
            csiPrintDocument pd = new csiPrintDocument(component, "SezioneSolaioLC", s.index);
            // The view format is set first and replaced only when mode is exactly 1. Here mode 2
            // gives the view format, whereas printRelazioneCalcolo switches to the edit format for
            // every mode other than 0.
            pd.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1)
                pd.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            string outw = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione materiali." + pd.formatExt;

            // Processa la lista delle sezioni
            pd.open(template);
            // The setProcess values 30, 50, 80 and 100 are progress points placed between the
            // processing steps.
            pd.setProcess(30);
            pd.expandTables(true);
            pd.setProcess(50);
            pd.convertText();
            pd.setProcess(80);
            pd.setProcess(100);
            pd.close();

            // Copia in formato pdf
            try
            {
                System.IO.File.Copy(pd.getOutput(), outw, true);
                System.IO.File.Delete(pd.getOutput());
                return outw;
            }
            catch
            {
                return pd.getOutput();
            }
        }

        /// <summary>
        /// Maps combination numbers 1–5 to their Italian names. Any other number comes back as its
        /// digits; for example, 7 gives "7".
        /// </summary>
        public string getNomeCombinazione(int cc)
        {
            switch (cc)
            {
                case 1:
                    return "Quasi permanente";
                case 2:
                    return "Frequente";
                case 3:
                    return "Rara";
                case 4:
                    return "Ultima";
                case 5:
                    return "Ultima sismica";
            }
            return cc.ToString();
        }

        /// <summary>
        /// Writes one docx for every pair of combination cc and condition cp, 5 × 5 = 25 files,
        /// into the temp path. Results are recomputed for each pair before its template is
        /// expanded.
        /// </summary>
        public void printCombCondCalcolo(csiSezioneSolaioLC schema, string template)
        {
            // Recupero dei dati di stampa
            int nCombinazioni = 5;
            // The template name is "calc.template.<template>.docx" under the same model folder
            // that printDocument uses.
            string templateFileName = component.getOutputPath() + component.getModelExt().Substring(1) + "\\calc.template." + template + ".docx";

            // Processa la stampa per tutte le combinazioni
            for (int cc = 1; cc <= nCombinazioni; cc++)
                for (int cp = 1; cp <= nCombinazioni; cp++)
                {
                    // Calcola la sezione di progettazione
                    schema.Combinazione = cc;
                    // NomeCombinazione is set before getRisultatiDiCalcolo, so the template fields
                    // see the name that matches this cc.
                    schema.setVar("NomeCombinazione", getNomeCombinazione(cc));
                    schema.Condizione = cp;
                    schema.getRisultatiDiCalcolo(cc, cp);

                    // Avvia la stampa
                    csiPrintDocument pd = new csiPrintDocument(component, "SezioneSolaioLC", schema.index);
                    pd.formatExt = "docx";
                    // If the template cannot be opened, the pair is skipped and no file is written
                    // for it.
                    if (pd.open(templateFileName))
                    {
                        pd.expandTables(true);
                        pd.close();
                        // The file name is template + cc + "_" + cp. For example, template "sez"
                        // with cc 2 and cp 3 gives "sez2_3.docx" in the temp path.
                        System.IO.File.Copy(pd.getOutput(), component.getTempPath() + template + cc.ToString() + "_" + cp.ToString() + ".docx", true);
                    }
                }
        }

        /// <summary>
        /// Writes one or more docx files per combination 1–5 with condition fixed at 1. The
        /// template suffix, and the suffix in the output name, both depend on cc and on whether
        /// template is "ver".
        /// </summary>
        public void printCombCalcolo(csiSezioneSolaioLC schema, string template)
        {
            string templateFileName = "";
            int nCombinazioni = 5;

            for (int cc = 1; cc <= nCombinazioni; cc++)
            {
                // The else belongs to the inner if. For any template other than "ver",
                // combinations 1–3 use the "_a" template and 4–5 use "_b". For "ver" the name is
                // chosen inside the branch below.
                if (template.Equals("ver") == false) if (cc >= 4)
                        templateFileName = component.getOutputPath() + component.getModelExt().Substring(1) + "\\calc.template." + template + "_b.docx";
                    else
                        templateFileName = component.getOutputPath() + component.getModelExt().Substring(1) + "\\calc.template." + template + "_a.docx";

                // Per caso unico cambia la stringa della combinazione
                if (!Normativa.StartsWith("NTC")) schema.setVar("NomeCombinazione", "Combinazione unica");

                // Calcola la sezione di progettazione
                schema.Combinazione = cc;
                // Only condition 1 is calculated here, unlike printCombCondCalcolo, which loops
                // over all five conditions.
                schema.Condizione = 1;
                schema.getRisultatiDiCalcolo(cc, 1);

                // Avvia la stampa
                csiPrintDocument pd = new csiPrintDocument(component, "SezioneSolaioLC", schema.index);
                pd.formatExt = "docx";

                // For "ver", the files written are: cc 1 gives _a1, _c1 and _d1; cc 2 gives _c2;
                // cc 3 gives _a3; and cc 4 and 5 give _b4 and _b5.
                if (template.Equals("ver"))
                {
                    // Processa le verifiche in base al numero di combinazione
                    if (cc == 1)
                    {
                        // The same csiPrintDocument is opened and closed three times in a row.
                        // Each output is copied away before the next open, so one result does not
                        // replace the other.
                        templateFileName = component.getOutputPath() + component.getModelExt().Substring(1) + "\\calc.template." + template + "_a.docx";
                        pd.open(templateFileName);
                        pd.expandTables(true);
                        pd.close();
                        System.IO.File.Copy(pd.getOutput(), component.getTempPath() + template + "_a" + cc.ToString() + ".docx", true);
                        templateFileName = component.getOutputPath() + component.getModelExt().Substring(1) + "\\calc.template." + template + "_c.docx";
                        pd.open(templateFileName);
                        pd.expandTables(true);
                        pd.close();
                        System.IO.File.Copy(pd.getOutput(), component.getTempPath() + template + "_c" + cc.ToString() + ".docx", true);
                        templateFileName = component.getOutputPath() + component.getModelExt().Substring(1) + "\\calc.template." + template + "_d.docx";
                        pd.open(templateFileName);
                        pd.expandTables(true);
                        pd.close();
                        System.IO.File.Copy(pd.getOutput(), component.getTempPath() + template + "_d" + cc.ToString() + ".docx", true);
                    }
                    else if (cc == 2)
                    {
                        templateFileName = component.getOutputPath() + component.getModelExt().Substring(1) + "\\calc.template." + template + "_c.docx";
                        pd.open(templateFileName);
                        pd.expandTables(true);
                        pd.close();
                        System.IO.File.Copy(pd.getOutput(), component.getTempPath() + template + "_c" + cc.ToString() + ".docx", true);
                    }
                    else if (cc == 3)
                    {
                        templateFileName = component.getOutputPath() + component.getModelExt().Substring(1) + "\\calc.template." + template + "_a.docx";
                        pd.open(templateFileName);
                        pd.expandTables(true);
                        pd.close();
                        System.IO.File.Copy(pd.getOutput(), component.getTempPath() + template + "_a" + cc.ToString() + ".docx", true);
                    }
                    else if (cc >= 4)
                    {
                        templateFileName = component.getOutputPath() + component.getModelExt().Substring(1) + "\\calc.template." + template + "_b.docx";
                        pd.open(templateFileName);
                        pd.expandTables(true);
                        pd.close();
                        System.IO.File.Copy(pd.getOutput(), component.getTempPath() + template + "_b" + cc.ToString() + ".docx", true);
                    }
                }
                else
                {
                    // Processa le verifiche
                    pd.open(templateFileName);
                    pd.expandTables(true);
                    pd.close();
                    // The output suffix follows the same split as the template choice, so "_b"
                    // files come from the "_b" template. For example, template "sez" at cc 5 gives
                    // "sez_b5.docx".
                    if (cc >= 4)
                        System.IO.File.Copy(pd.getOutput(), component.getTempPath() + template + "_b" + cc.ToString() + ".docx", true);
                    else
                        System.IO.File.Copy(pd.getOutput(), component.getTempPath() + template + "_a" + cc.ToString() + ".docx", true);
                }
            }
        }

        //
        // Converter delle variabili dell'oggetto
        //

        private class objStringConverter : StringConverter
        {
            /// <summary>
            /// Standard values are supported and exclusive, so the property grid shows a closed
            /// drop-down instead of free text for the properties handled below.
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Picks the list by the name of the property being edited. The scheme list is the
            /// static _ListofSchema, so it shows whatever init or the last printDocument loaded.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Table normative di calcolo
                if (context.PropertyDescriptor.Name.Equals("Normativa"))
                {
                    return new StandardValuesCollection(_ListofTipoNormativa);
                }
                // Lista dei tipi di solai
                else if (context.PropertyDescriptor.Name.Equals("TipoSolaio"))
                {
                    return new StandardValuesCollection(_ListofTipoSolaio);
                }
                // Lista degli schemi evidenziati nell'archivio delle sezioni di solaio
                else if (context.PropertyDescriptor.Name.Equals("Schema"))
                {
                    return new StandardValuesCollection(_ListofSchema);
                }
                else if (context.PropertyDescriptor.Name.Equals("Progettista"))
                {
                    return new StandardValuesCollection(csiComponent._ListofAnagrafica);
                }
                else if (context.PropertyDescriptor.Name.Equals("Committente"))
                {
                    return new StandardValuesCollection(csiComponent._ListofAnagrafica);
                }
                // Lista dei tipi di ambiente e di armatura
                else if (context.PropertyDescriptor.Name.Equals("SLF_ambiente"))
                {
                    return new StandardValuesCollection(Solaio._ListofTipoAmbiente);
                }
                else if (context.PropertyDescriptor.Name.Equals("SLF_armatura"))
                {
                    return new StandardValuesCollection(SolaioLC._ListofTipoArmatura);
                }
                // Valore nullo in mancanza della variabile di riferimento
                else
                {
                    // Returning null gives properties with no list no drop-down values.
                    return null;
                }
            }
        }

        //
        // Definizione delle variabili dell'oggetto
        //

        // LISTE STANDARD DEI TIPI DI SOLAIO E MATERIALI

        // Lista dei tipi di solai
        public static string[] _ListofTipoSolaio = {
            "Latero cementizio in opera",
            "Travetti prefabbricati",
            "Lastre prefabbricate"
        };

        // Lista dei tipi di normativa di calcolo
        public static string[] _ListofTipoNormativa =
        {
            "NTC18-Stati limite",
        };

        // Lista dello schema di progetto corrente
        public static string[] _ListofSchema = null;

        // VARIABILI DI SOLAIO GENERALI

        // Categorie SOLAIO GENERALI
        private const string catCalcolo = "D) Calcolo";
        private const string catSemincastro = "D.1) Momenti di semincastro";
        private const string catFasce = "D.2) Fasce piene";
        private const string catArmature = "E) Armature";
        private const string catFessurazione = "F) Verifica a Fessurazione";

        /// <summary>
        /// Floor type restricted to the entries of _ListofTipoSolaio.
        /// </summary>
        [Description("Tipo di solaio")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoSolaio
        {
            get
            {
                // A stored value that matches no list entry exactly, including an empty one, is
                // read back as the first floor type.
                string stypesolaio = getVarS("TipoSolaio");
                foreach (string ls in _ListofTipoSolaio)
                    if (ls == stypesolaio) return stypesolaio;
                return _ListofTipoSolaio[0];
            }
            // The value is stored only if it matches a list entry exactly. Any other value is
            // ignored without an error.
            set { foreach (string ls in _ListofTipoSolaio) if (ls == value) setVar("TipoSolaio", ls); }
        }

        [Description("Normativa di calcolo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Normativa
        {
            // The fallback passed to getCheckString is the first listed standard, "NTC18-Stati
            // limite". printCombCalcolo tests this value for an "NTC" prefix.
            get { return getCheckString("Normativa", _ListofTipoNormativa[0]); }
            set { setVar("Normativa", value); }
        }

        [DisplayName("Armatura compressa")]
        [Description("Utilizza contributo dell'armatura compressa nel calcolo")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Afcompressa
        {
            get { return getVarB("Afcompressa"); }
            set { setVar("Afcompressa", value); }
        }

        [DisplayName("Momento di semi-incastro")]
        [Description("Calcola i momenti di semi-incastro agli appoggi")]
        [Category(catSemincastro)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool MomSemiInc
        {
            get { return getVarB("MomSemiInc"); }
            set { setVar("MomSemiInc", value); }
        }

        [DisplayName("Fattore di semi-incastro")]
        [Description("Fattore di semincastro")]
        [Category(catSemincastro)]
        [Range("[12;24]")]
        public double FSemiInc
        {
            get { return getVarD("FSemiInc"); }
            // Like every property with a Range attribute here, it is stored through setVarRange
            // rather than setVar.
            set { setVarRange("FSemiInc", value); }
        }

        [DisplayName("Verifica armatura a taglio")]
        [Description("Verifica armatura longitudinale per SLU di taglio")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool SLU_VerArmTaglio
        {
            get { return getVarB("SLU_VerArmTaglio"); }
            set { setVar("SLU_VerArmTaglio", value); }
        }

        [DisplayName("Tipo ambiente")]
        [Description("Condizioni ambiente per SLE fessurazione")]
        [Category(catFessurazione)]
        [TypeConverter(typeof(objStringConverter))]
        public string SLF_ambiente
        {
            get { return getCheckString("SLF_ambiente", Solaio._ListofTipoAmbiente[0]); }
            set { setVar("SLF_ambiente", value); }
        }

        [DisplayName("Tipo armatura")]
        [Description("Tipo di armatura per SLE fessurazione")]
        [Category(catFessurazione)]
        [TypeConverter(typeof(objStringConverter))]
        public string SLF_armatura
        {
            get { return getCheckString("SLF_armatura", SolaioLC._ListofTipoArmatura[0]); }
            set { setVar("SLF_armatura", value); }
        }

        // FASCE PIENE

        [Description("Calcola fasce piene")]
        [DisplayName("Attiva")]
        [Category(catFasce)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Fasce
        {
            get { return getVarB("Fasce"); }
            set { setVar("Fasce", value); }
        }

        /// <summary>
        /// FLmin and FLmax have the same declared range, [0;100], and are stored independently.
        /// Nothing here checks that FLmin stays below FLmax.
        /// </summary>
        [DisplayName("Fascia piena Lmin")]
        [Description("Fascia piena Lmin")]
        [Category(catFasce)]
        [Range("[0;100]")]
        [SdM(uSdM.cm, uSdM.inch)]
        public double FLmin
        {
            get { return getVarD("FLmin"); }
            set { setVarRange("FLmin", value); }
        }

        [DisplayName("Fascia piena Lmax")]
        [Description("Fascia piena Lmax")]
        [Category(catFasce)]
        [Range("[0;100]")]
        [SdM(uSdM.cm, uSdM.inch)]
        public double FLmax
        {
            get { return getVarD("FLmax"); }
            set { setVarRange("FLmax", value); }
        }

        // VARIABILI ARMATURE

        [DisplayName("Lunghezza di ancoraggio")]
        [Description("Lunghezza di ancoraggio [Numero di diametri]")]
        [Category(catArmature)]
        [Range("[0;20]")]
        public double Lanc
        {
            get { return getVarD("Lanc"); }
            set { setVarRange("Lanc", value); }
        }

        [DisplayName("Copriferro superiore")]
        [Description("Copriferro superiore")]
        [Category(catArmature)]
        [Range("[2;6]")]
        [SdM(uSdM.cm, uSdM.inch)]
        public double copr_sup
        {
            get { return getVarD("copr_sup"); }
            set { setVarRange("copr_sup", value); }
        }

        [DisplayName("Copriferro inferiore")]
        [Description("Copriferro inferiore")]
        [Category(catArmature)]
        [Range("[2;6]")]
        [SdM(uSdM.cm, uSdM.inch)]
        public double copr_inf
        {
            get { return getVarD("copr_inf"); }
            set { setVarRange("copr_inf", value); }
        }

        [DisplayName("Interferro")]
        [Description("Interferro")]
        [Category(catArmature)]
        [Range("[2;6]")]
        [SdM(uSdM.cm, uSdM.inch)]
        public double interferro
        {
            get { return getVarD("interferro"); }
            set { setVarRange("interferro", value); }
        }

        // TABELLA NTC 2.5.I

        [Browsable(false)]
        public string tab2_5_I
        {
            get { return getVarS("tab2_5_I"); }
            set { setVar("tab2_5_I", value); }
        }

        /// <summary>
        /// Hidden from the property grid. Like tab2_5_I, it holds a table as a string, which
        /// ExecuteAction turns into a DataTable for editing and writes back after the edit.
        /// </summary>
        [Browsable(false)]
        public string tab2_6_I
        {
            get { return getVarS("tab2_6_I"); }
            set { setVar("tab2_6_I", value); }
        }

        /// <summary>
        /// Adds the project's commands to the base list. If the base returns null, a new dictionary
        /// is used. Titles are the keys, and Dictionary.Add throws if the base already holds a
        /// command with one of these titles.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Chiama la lista dei comandi base
            Dictionary<string, csiActionCommand> list = base.getCommands();
            if (object.Equals(list, null)) list = new Dictionary<string, csiActionCommand>();

            // Aggiunge il comando dei dati di progetto
            csiActionCommand newcmd = new csiActionCommand(component, this);
            newcmd.cmd = 6;
            newcmd.ot_type = 3131;
            newcmd.objID = 1;
            newcmd.icon = 35;
            newcmd.title = "Dati progetto";
            newcmd.bDataEditView = true;
            newcmd.bDataTreeView = false;
            // This command targets type 3131 with object ID 1 and opens in the edit view only,
            // without the tree view.
            list.Add(newcmd.title, newcmd);

            // Aggiunge il comando delle opzioni materiali
            newcmd = new csiActionCommand(component, this);
            newcmd.cmd = 6;
            newcmd.ot_type = csiOpzioniMateriali.ot_type;
            newcmd.objID = 1;
            newcmd.icon = 390;
            newcmd.title = "Opzioni materiali";
            newcmd.bDataEditView = true;
            newcmd.bDataTreeView = false;
            list.Add(newcmd.title, newcmd);

            // Aggiunge il comando di gestione delle combinazioni di carico per verifiche strutturali
            newcmd = new csiActionCommand(component, this);
            newcmd.cmd = 1;
            newcmd.ot_type = 139;
            newcmd.icon = 361;
            newcmd.title = "Combinazioni STR";
            newcmd.bDataEditView = true;
            list.Add(newcmd.title, newcmd);

            // TABELLA DEI COEFFICIENTI DI SICUREZZA DELLE COMBINAZIONI DI CARICO
            newcmd = new csiActionCommand(component, this);
            // Its cmd number is the count after the three previous additions plus one. For
            // example, with an empty base list it gets 4.
            newcmd.cmd = list.Count + 1;
            newcmd.bSend2obj = true;
            newcmd.bDataTreeView = false;
            newcmd.bDataEditView = true;
            newcmd.icon = 1037;
            newcmd.title = "Coefficienti di sicurezza combinazioni";
            list.Add(newcmd.title, newcmd);

            // Restituisce la lista estesa
            return list;
        }

        /// <summary>
        /// Finds the command key for the action number in a freshly built command list, then
        /// dispatches on words in the key. Anything not handled here goes to the base class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Contains is case-sensitive, and any key that contains "combinazioni" also contains
            // "azioni". So the "combinazioni" test must stay first, or the 2.5.I command would
            // open table 2.6.I.
            string actionkey = component.getCommandKey(getCommands(), action);

            // TABELLA DA NTC18 2.5.I
            if (actionkey.Contains("combinazioni"))
            {
                // Aggiorna la tabella correntemente salvata nell'oggetto di calcolo
                DataTable tb25I = NTC18.getTableTab2_5_I(tab2_5_I);

                // Permette la modifica della tabella utente
                if (tb25I != null && csiActionCommand.ShowDataSheet(component, this, "tab 2.5.I", tb25I, null))
                {
                    // The edited table is saved back only when ShowDataSheet returns true. A
                    // cancelled sheet leaves tab2_5_I unchanged.
                    tab2_5_I = NTC18.getDataTab2_5_I(tb25I);
                }
                // Returns true even when the table could not be built or the edit was cancelled.
                return true;
            }

            // TABELLA DA NTC18 2.6.I
            if (actionkey.Contains("azioni"))
            {
                // Aggiorna la tabella correntemente salvata nell'oggetto di calcolo
                DataTable tb26I = NTC18.getTableTab2_6_I(tab2_6_I);

                // Permette la modifica della tabella utente
                if (tb26I != null && csiActionCommand.ShowDataSheet(component, this, "tab 2.6.I", tb26I, null))
                {
                    tab2_6_I = NTC18.getDataTab2_6_I(tb26I);
                }
                return true;
            }

            // Chiama la gestione della classe base
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// For Committente and Progettista, the value comes from a pick in the personal-data
        /// archive, and an empty string means nothing was chosen. Every other variable keeps the
        /// value passed in.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Committente") || varname.Equals("Progettista"))
            {
                // Richiama la lista anagrafica per la selezione del nominativo
                csiAnagrafica schemalist = (csiAnagrafica)csiActionCommand.SelectByListEditor(component.getCmpBase("anagrafica"), this, "Seleziona da lista anagrafica", 100,
                    "", false, component.getCmpArchivio("anagrafica"), false);

                // Assegna il nominativo selezionato dall'utente
                if (!object.Equals(schemalist, null))
                    return schemalist.Nominativo;
                else
                    return "";
            }

            return value;
        }

        /// <summary>
        /// Returns 35 for every mode. This is the same icon given to the "Dati progetto" command.
        /// </summary>
        public override int getIcon(int mode)
        {
            // Icona standard dell'oggetto
            return 35;
        }

        public override int csiType() { return ot_type; }
        /// <summary>
        /// Marks the project as a single-instance object, consistent with the "Dati progetto"
        /// command always pointing at object ID 1.
        /// </summary>
        public override bool isSingle() { return true; }
        public override string objectName() { return ot_name; }
        public const string ot_name = "ProgettoSolaioLC";
        public const int ot_type = 3103;
    }
}
