/*
 * Models an irrigation plant. It derives the required flow Qcalc from area, consumption, rotation,
 * duration and efficiency, counts the plant's elements in the component, validates them, runs a
 * calculation pass and prints reports from Word templates. check walks several element types and
 * fills the component's message list with warnings and errors. calculate caches the irrigation
 * conduits in the condotte field, which initRisultati later resets. printDocument routes to one of
 * three print methods that share the same template pipeline. Progress is reported throughout
 * through component.executeProcess and executeProcessLabel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class zenlelixImpiantoIrriguo : zenlelixImpianto
    {
        #region Costructor
        public const string catFattibilita = "F) Fattibilità";

        /// <summary>
        /// Filled by calculate with the component's CondottaIrrigua objects and read by
        /// initRisultati; it stays null until calculate has run.
        /// </summary>
        private zenlelixObject[] condotte;
        private zenlelixObject[] pozzetti;

        public zenlelixImpiantoIrriguo(zenlelixComponent component) : base(component, 0)
        {
        }
        /// <summary>
        /// Unlike the single-argument constructor, this one always runs init.
        /// </summary>
        public zenlelixImpiantoIrriguo(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }
        public zenlelixImpiantoIrriguo(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }
        /// <summary>
        /// Sets zenlelixEMTrasporto.bLengthAutom to true. Efficienza gets the default 80 only while
        /// it is still 0, so a stored value is kept; the default matters because recalc divides by
        /// Efficienza.
        /// </summary>
        public override void init()
        {
            base.init();
            zenlelixEMTrasporto.bLengthAutom = true;
            if (Efficienza == 0) Efficienza = 80;
        }
        public override object getWizardData()
        {
            return new zenlelixWizardDataImpianto(component);
        }
        public override void setWizardData(object data)
        {
        }
        #endregion

        #region ZenleLixPrj
        public override string objectName() { return "ImpiantoIrriguo"; }
        public override string objectListName() { return "ImpiantiIrriguo"; }
        public override int zenlelixType() { return zenlelixViewCode.ImpiantoIrriguo; }
        public override int getIcon(int mode) { return zenlelixViewIcon.IrriImpianto; }
        public override string find(object sender, string varname, string value)
        {
            return value;
        }
        /// <summary>
        /// Children are inserted only for draw mode 0.
        /// </summary>
        public override bool isInsertChildren(int drawmode)
        {
            return drawmode == 0;
        }
        #endregion

        private static List<string> _listTree = new List<string>();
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
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                return null;
            }
        }

        #region ActionCommand

        /// <summary>
        /// Extends the base list of hidden properties with Modalita.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> list = new List<string>(base.getHideProperties());
            list.Add("Modalita");
            return list.ToArray();
        }
        /// <summary>
        /// Returns a single command, Disegna, with cmd 5, keyed by its title and shown in the data
        /// edit view.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> actions = new Dictionary<string, zenlelixActionCommand>();

            zenlelixActionCommand ac = new zenlelixActionCommand(component, this);
            ac.cmd = 5;
            ac.ot_type = zenlelixType();
            ac.objID = ID;
            ac.title = "Disegna";
            ac.icon = zenlelixViewIcon.IrriDisegna;
            ac.bDataEditView = true;
            actions.Add(ac.title, ac);

            return actions;
        }
        /// <summary>
        /// The template path is the output path, then the model extension without its first
        /// character, then object.Template.&lt;index&gt;.docx. For example, output path C:\p\,
        /// extension .abc and index 2 give C:\p\abc\object.Template.2.docx. Indices 1 to 3 select a
        /// report and any other index prints nothing; the method returns an empty string in every
        /// case.
        /// </summary>
        public override string printDocument(int index, string title, int mode)
        {
            zenlelixActionCommand ac = new zenlelixActionCommand(component, this);

            string root = component.getOutputPath();
            string strTemplateFile = root + component.getModelExt().Substring(1) + "\\" + "object.Template." + index.ToString() + ".docx";
            switch (index)
            {
                case 1:
                    ac.PrintProcess(title, printRelazioneCalcolo, strTemplateFile, mode);
                    break;
                case 2:
                    // Usage data is refreshed on the component before the materials report is
                    // built.
                    component.UpdateUtilizzoTipologie();
                    ac.PrintProcess(title, printRelazioneMateriali, strTemplateFile, mode);
                    break;
                case 3:
                    ac.PrintProcess(title, printDichiarazioneConformità, strTemplateFile, mode);
                    break;
            }
            return "";
        }

        /// <summary>
        /// Reads the Calcolato flag of the object with index 1 of zenlelixViewCode.ImpiantoGas. If
        /// the flag is false the user is asked whether to continue, and answering No returns an
        /// empty string without printing. Tipologie usage is then refreshed on the component and,
        /// when it is present, on cmpTipologie.
        /// </summary>
        public string printRelazioneCalcolo(string template, int mode)
        {
            zenlelixImpiantoGas imp = (zenlelixImpiantoGas)component.getObject(zenlelixViewCode.ImpiantoGas, 1);
            if (!imp.Calcolato)
                if (!zenlelixActionCommand.ShowQueryYesNo(component, this, "Impianto non calcolato. Proseguire?")) return "";

            component.UpdateUtilizzoTipologie();
            if (component.cmpTipologie != null)
                component.cmpTipologie.UpdateUtilizzoTipologie();

            zenlelixPrintDocument printer = new zenlelixPrintDocument(this.component, imp.objectName(), 1);
            // PRINT_VIEW uses the Document.ViewFormat setting (pdf when unset); any other mode
            // uses Document.EditFormat (docx when unset).
            if (mode == zenlelixActionCommand.PRINT_VIEW)
                printer.setFormatExt(zenlelixConfig.getValue("Document.ViewFormat", "pdf"));
            else
                printer.setFormatExt(zenlelixConfig.getValue("Document.EditFormat", "docx"));

            // The output name joins two parts of the active file name with the report title and
            // the chosen extension.
            string printName = component.getActiveFileName(3) +
                component.getActiveFileName(2) +
                ".Relazione di calcolo." + printer.formatExt;

            // The pipeline order is fixed: conditional blocks are resolved before blocks and
            // tables are expanded, text conversion and trimming come last, and close writes the
            // output. The setProcess values only report progress.
            printer.open(template);

            printer.setProcess(30);
            printer.testConditionalBlocks();
            printer.setProcess(50);
            printer.expandBlocks();

            printer.setProcess(60);
            printer.expandTables(true);

            printer.setProcess(80);
            printer.convertText();
            printer.trim();

            printer.setProcess(100);
            printer.close();

            // The generated file is copied over any existing file at printName and the temporary
            // output is deleted. On any exception the temporary path is returned instead; this can
            // happen after the copy has already succeeded if only the delete fails.
            try
            {
                System.IO.File.Copy(printer.getOutput(), printName, true);
                System.IO.File.Delete(printer.getOutput());
                return printName;
            }
            catch
            {
                return printer.getOutput();
            }
        }
        //mode = 0 (view) 1 (edit)
        public string printRelazioneMateriali(string template, int mode)
        {
            zenlelixPrintDocument printer = new zenlelixPrintDocument(this.component, "ImpiantoGas", 1);

            if (mode == zenlelixActionCommand.PRINT_VIEW)
                printer.setFormatExt(zenlelixConfig.getValue("Document.ViewFormat", "pdf"));
            else
                printer.setFormatExt(zenlelixConfig.getValue("Document.EditFormat", "docx"));

            string printName = component.getActiveFileName(3) +
                component.getActiveFileName(2) +
                ".Relazione dei materiali." + printer.formatExt;

            printer.open(template);

            printer.setProcess(30);
            printer.testConditionalBlocks();
            printer.setProcess(50);
            printer.expandBlocks();

            printer.setProcess(60);
            printer.expandTables(true);

            printer.setProcess(80);
            printer.convertText();
            printer.trim();

            printer.setProcess(100);
            printer.close();

            try
            {
                System.IO.File.Copy(printer.getOutput(), printName, true);
                System.IO.File.Delete(printer.getOutput());
                return printName;
            }
            catch
            {
                return printer.getOutput();
            }
        }
        /// <summary>
        /// Unlike the other two reports, this pipeline skips expandBlocks and goes straight from
        /// conditional blocks to tables.
        /// </summary>
        public string printDichiarazioneConformità(string template, int mode)
        {
            zenlelixPrintDocument printer = new zenlelixPrintDocument(this.component, "DichiarazioneConformità", 1);

            if (mode == zenlelixActionCommand.PRINT_VIEW)
                printer.setFormatExt(zenlelixConfig.getValue("Document.ViewFormat", "pdf"));
            else
                printer.setFormatExt(zenlelixConfig.getValue("Document.EditFormat", "docx"));

            string printName = component.getActiveFileName(3) +
                component.getActiveFileName(2) +
                ".Dichiarazione di conformità." + printer.formatExt;

            printer.open(template);

            printer.setProcess(30);
            printer.testConditionalBlocks();

            printer.setProcess(50);
            printer.expandTables(true);

            printer.setProcess(80);
            printer.convertText();
            printer.trim();

            printer.setProcess(100);
            printer.close();

            try
            {
                System.IO.File.Copy(printer.getOutput(), printName, true);
                System.IO.File.Delete(printer.getOutput());
                return printName;
            }
            catch
            {
                return printer.getOutput();
            }
        }
        #endregion

        #region Calcolo

        /// <summary>
        /// Recomputes Qcalc only when ExtStrings.existsString matches name against Durata, Turno,
        /// Consumo and Efficienza; changes to other fields leave Qcalc as it is. The method returns
        /// true in all cases, and reading AreaIrrigua here also refreshes its stored value.
        /// </summary>
        public override bool recalc(string name)
        {
            if (ExtStrings.existsString(name, "Durata;Turno;Consumo;Efficienza"))
            {
                // Example: AreaIrrigua 1000, Consumo 5, Turno 2 and Durata 10 give 1000*5*2/10 =
                // 1000, then 1000/1000*60 = 60, then dividing by 0.8 for Efficienza 80 gives Qcalc
                // 75. A Durata or Efficienza of 0 makes this a double division, so the result is
                // infinity or NaN rather than an exception.
                double q = AreaIrrigua * Consumo * Turno / Durata;
                q = q / 1000 * 60;
                q /= Efficienza / 100.0;
                setVar("Qcalc", Math.Round(q, 2));
            }
            return true;
        }
        /// <summary>
        /// Checks every enabled object of the listed type codes and adds a warning for each one
        /// whose getCheck(verify) fails, then returns the component's message list. Objects are
        /// fetched by 1-based index, and each must be a zenlelixProduct or the cast throws.
        /// </summary>
        public override List<zenlelixObjectMsgLink> check(int mode)
        {
            int[] types = new int[] { 591, 590, 554, 553, 188, 284, 542, 580 };
            component.executeProcessLabel = "Check elementi";
            component.executeProcess = 10;
            component.clearMessages();

            // The total across all types is taken first so the progress fraction has a fixed
            // denominator.
            int total = 0;
            foreach (int type in types)
                total += component.getDataCount(type);

            zenlelixDrawMode drawMode = new zenlelixDrawMode();
            int done = 0;
            foreach (int type in types)
            {
                int count = component.getDataCount(type);
                for (int k = 1; k <= count; k++)
                {
                    zenlelixProduct obj = (zenlelixProduct)component.getObject(type, k, true);
                    // Disabled objects are skipped before done is incremented, so progress stops
                    // short of 80 when some objects are disabled.
                    if (obj.Disabilitato) continue;

                    zenlelixCheck chk = obj.getCheck(checkMode.verify);
                    if (chk != null && !chk.bResult)
                        component.addWarning("Warning: " + obj.getTooltip(drawMode) + " " + chk.status, obj.zenlelixType(), obj.ID);

                    // For type codes 554 and 188, an Origine equal to Recapito is reported as an
                    // error, not a warning.
                    if (type == 554)
                    {
                        if (obj.getVarS("Origine").Equals(obj.getVarS("Recapito")))
                            component.addError(new zenlelixObjectMsgLink("La diramazione " + obj.getName() + " ha origine e recapito coincidenti", obj.zenlelixType(), obj.ID));
                    }
                    else if (type == 188 && obj.getVarS("Origine").Equals(obj.getVarS("Recapito")))
                    {
                        component.addError(new zenlelixObjectMsgLink("La condotta " + obj.getName() + " ha origine e recapito coincidenti", obj.zenlelixType(), obj.ID));
                    }

                    done++;
                    component.executeProcessLabel = "Check elementi (" + done.ToString() + "/" + total.ToString() + ")";
                    // Progress runs from 10 toward 80. With done 5 of total 20, 0.25*100*0.7 =
                    // 17.5, which Convert.ToInt16 rounds to the even 18, giving 28.
                    component.executeProcess = 10 + Convert.ToInt16(Convert.ToDouble(done) / total * 100 * 0.7);
                }
                // A summary line with the list name and count is added only for types that have
                // objects.
                if (count > 0)
                    component.addMessage(component.getObject(type).objectListName() + " n." + count.ToString());
            }

            int consegne = component.getDataCount(591);
            component.executeProcessLabel = "Check consegna(" + consegne.ToString() + ")";
            // Exactly one object of type 591 is required; zero or several objects both produce the
            // warning.
            if (consegne != 1)
                component.addWarning("Warning: deve esistere una consegna o un serbatoio");

            // Counts are taken before the summary line is added, so the summary's own warning is
            // not included in the numbers.
            int warnings = component.getCountMessages(zenlelixObjectMsgLink.Tipo.warning);
            int errors = component.getCountMessages(zenlelixObjectMsgLink.Tipo.error);
            if (warnings > 0 || errors > 0)
                component.addWarning("WARNING(" + warnings.ToString() + ") ERROR(" + errors.ToString() + "): prima di effettuare il calcolo modificare gli elementi di progetto");
            else
                component.addWarning("Controllo elementi di progetto superato");

            component.executeProcessLabel = "Controllo effettuato";
            component.executeProcess = 100;
            return component.messages;
        }
        /// <summary>
        /// Resets Qo to 0 on the conduits cached by the last calculate; it does nothing if
        /// calculate has not run.
        /// </summary>
        public void initRisultati()
        {
            if (condotte != null)
            {
                foreach (zenlelixObject cond in condotte)
                    cond.setVar("Qo", 0);
            }
        }
        /// <summary>
        /// Clears Calcolato and resets the messages. It then caches the conduits in condotte and
        /// adds one warning per conduit, depending on which of its Origine and Recapito names
        /// resolve to elements of the given type codes. Log is stopped and saved, and Verifica is
        /// written only when no errors were recorded. Calcolato is set back to true at the end
        /// whether or not warnings or errors occurred, so only an exception midway leaves it false.
        /// </summary>
        public override List<zenlelixObjectMsgLink> calculate(int mode)
        {
            Calcolato = false;
            component.clearMessages();
            component.addMessage("#GAS");
            component.addMessage("#CALCOLO FABBISOGNO PORTATE IRRIGUE");
            component.executeProcessLabel = "Calcolo fabbisogno portate irrigue";
            component.executeProcess = 10;

            int nLinee = 0;
            string verifica = "OK";

            condotte = component.getObjects(zenlelixViewCode.CondottaIrrigua, true);
            if (condotte != null)
            {
                foreach (zenlelixCondottaIrrigua cond in condotte)
                {
                    // Origine is looked up among codes 591, 590 and 284, and Recapito only among
                    // 284; the first name that does not resolve is the one named in the warning.
                    if ((zenlelixProduct)component.getElementoByLinkName(new int[] { 591, 590, 284 }, cond.Origine) == null)
                        component.addWarning("Non esiste: <" + cond.Origine + "> nella condotta: " + cond.Nome);
                    else if ((zenlelixProduct)component.getElementoByLinkName(new int[] { 284 }, cond.Recapito) == null)
                        component.addWarning("Non esiste: <" + cond.Recapito + "> nella condotta: " + cond.Nome);
                    else
                        component.addWarning("Impossibile inserire la condotta: " + cond.Nome);
                }
            }
            component.addMessage(nLinee.ToString() + " linee di gas");

            int errors = component.getCountMessages(zenlelixObjectMsgLink.Tipo.error);
            Log.stop();
            Log.save();

            if (errors == 0)
            {
                component.executeProcessLabel = "Calcolo perdite di carico nelle tubazioni";
                component.addMessage("#ELENCO CONDOTTE");
                component.addMessage("#PRESSIONI ALLE UTENZE");
                component.executeProcessLabel = "Verifica pressioni alle utenze";
                setVar("Verifica", verifica);
            }

            component.executeProcess = 100;
            component.executeProcessLabel = "";

            int warnings = component.getCountMessages(zenlelixObjectMsgLink.Tipo.warning);
            errors = component.getCountMessages(zenlelixObjectMsgLink.Tipo.error);
            if (warnings > 0 || errors > 0)
                component.addWarning("WARNING(" + warnings.ToString() + ") ERROR(" + errors.ToString() + "): sono presenti warning/errori");
            else
                component.addWarning("Verifica eseguita: " + verifica);

            Calcolato = true;
            return component.messages;
        }
        #endregion

        #region Properties

        [SdMAttribute(uSdM.litri_min, uSdM.litri_min)]
        [DisplayName("Portata disponibile"), Description("Portata disponibile alla presa"), Category(catFattibilita)]
        public double Qdisp
        {
            get { return getVarD("Qdisp"); }
            set { setVarD("Qdisp", value); }
        }
        [SdMAttribute(uSdM.mm_gg, uSdM.mm_gg)]
        [DisplayName("Consumo"), Description("Massimo consumo idrico della coltura"), Category(catFattibilita)]
        public double Consumo
        {
            get { return getVarD("Consumo"); }
            set { setVarD("Consumo", value); }
        }
        [SdMAttribute(uSdM.gg, uSdM.gg)]
        [Description("Turno"), Category(catFattibilita)]
        public int Turno
        {
            get { return getVarI("Turno"); }
            set { setVarI("Turno", value); }
        }
        [SdMAttribute(uSdM.ore, uSdM.ore)]
        [Description("Durata"), Category(catFattibilita)]
        public int Durata
        {
            get { return getVarI("Durata"); }
            set { setVarI("Durata", value); }
        }
        [Description("Efficienza dell'impianto in %"), Category(catFattibilita)]
        public int Efficienza
        {
            get { return getVarI("Efficienza"); }
            set { setVarI("Efficienza", value); }
        }
        [SdMAttribute(uSdM.litri_min, uSdM.litri_min)]
        [DisplayName("Portata calcolata"), Description("Portata calcolata"), Category(catFattibilita)]
        public double Qcalc
        {
            get { return getVarD("Qcalc"); }
            set { setVarD("Qcalc", value); }
        }

        /// <summary>
        /// Each element-count getter stores the current count through setVarI and returns it, so
        /// reading the property also updates the stored field.
        /// </summary>
        [DisplayName("Aree irrigue"), Description("Numero aree irrigue"), Category("E) Elementi")]
        public int AreeIrrigue
        {
            get { return setVarI("AreeIrrigue", component.getDataCount(zenlelixViewCode.AreaIrrigua)); }
        }
        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Area irrigua"), Description("Area irrigua"), Category("E) Elementi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double AreaIrrigua
        {
            // Uses element 1 of the statistics array for SupArea; a null or single-element result
            // stores and returns 0.
            get
            {
                double[] v = component.getStatisticData2(zenlelixViewCode.AreaIrrigua, "SupArea");
                if (v != null && v.Length > 1)
                    return setVarD("AreaIrrigua", v[1]);
                else
                    return setVarD("AreaIrrigua", 0);
            }
        }
        [Description("Numero di irrigatori"), Category("E) Elementi")]
        public int Irrigatori
        {
            get { return setVarI("Irrigatori", component.getDataCount(zenlelixViewCode.Irrigatore)); }
        }
        [Description("Numero di settori"), Category("E) Elementi")]
        public int Settori
        {
            get { return setVarI("Settori", component.getDataCount(zenlelixViewCode.SettoreIrriguo)); }
        }
        [Description("Numero di condotte"), Category("E) Elementi")]
        public int Condotte
        {
            get { return setVarI("Condotte", component.getDataCount(zenlelixViewCode.CondottaIrrigua)); }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza condotte"), Description("Lunghezza totale delle condotte"), Category("E) Elementi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double LenCondotte
        {
            // Follows the same rule as AreaIrrigua, applied to the Lunghezza field of the
            // conduits.
            get
            {
                double[] v = component.getStatisticData2(zenlelixViewCode.CondottaIrrigua, "Lunghezza");
                if (v != null && v.Length > 1)
                    return setVarD("LenCondotte", v[1]);
                else
                    return setVarD("LenCondotte", 0);
            }
        }

        /// <summary>
        /// Read-only here; calculate writes it through setVar when no errors were found.
        /// </summary>
        [Description("Verifica"), Category("R) Risultati")]
        public string Verifica
        {
            get { return getVarS("Verifica"); }
        }
        #endregion
    }
}
