/*
 * Recalculates a building site's costs and payments over a date range and stores the totals on
 * this document. Each recalculation walks the days from DataIni to DataEnd, skipping weekends
 * unless bFestivi is set, and queries the component's statistics for each enabled section:
 * addetti, materiali, attrezzature and lavori. It stores one per-day record and writes the period
 * totals back through setVar, where the read-only properties read them. ExecuteAction runs rileva,
 * rilevaAddetti, rilevaFornitori and rilevaGiacenza in that order, because rilevaGiacenza reads
 * the qtaMat value that rileva writes. The four section flags also drive which properties are
 * hidden and which chart series are drawn.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace selbeZa
{
    /// <summary>
    /// Rilevazioni di cantiere in un periodo
    /// </summary>
	public class csiRilevazioniCantiere : csiObject
    {
        /// <summary>
        /// The letter and number prefixes set the order of the groups, since the property editor
        /// sorts categories by name: the period settings come first, then the four sections in this
        /// order. Every property attribute below uses these constants.
        /// </summary>
        public const string catRilevazione = "A) Rilevazione";
        public const string catAddetti = "A.1) Addetti";
        public const string catAttrezzature = "A.2) Attrezzature";
        public const string catMateriali = "A.3) Materiali";
        public const string catLavori = "A.4) Lavori";
        /// <summary>
		/// Costruttore
		/// </summary>
		/// <param name="component">componente</param>
		public csiRilevazioniCantiere(csiComponent component) : base(component, 0)
        {
        }
        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="component">componente</param>
        /// <param name="index">indice oggetto</param>
        public csiRilevazioniCantiere(csiComponent component, int index) : base(component, index)
        {
            // This overload always runs init, which makes the new object the component's current
            // object. The single-argument constructor uses index 0 and skips init.
            init();
        }
        /// <summary>
        /// Costruttore o tipo e indice
        /// </summary>
        /// <param name="component">componente</param>
        /// <param name="index">indice oggetto</param>
        /// <param name="bInit">se inserire i campi standard</param>
        public csiRilevazioniCantiere(csiComponent component, int index, bool bInit) : base(component, index)
        {
            // With bInit false the object is built without base initialisation and without
            // becoming the component's current object.
            if (bInit) init();
        }
        /// <summary>
		/// Imposta valori di default
		/// </summary>
		public override void setDefault()
        {
            base.setDefault();
        }
        /// <summary>
		/// inizializza il documento
		/// </summary>
		public override void init()
        {
            // base.init runs first so the object is fully set up before setCurrentObject hands it
            // to the component.
            base.init();
            //imposta l'oggetto corrente
            component.setCurrentObject(this);
        }
        /// <summary>
        /// Tipo documento
        /// </summary>
        public override string objectName()
        {
            return "RilevazioniCantiere";
        }
        /// <summary>
        /// Tipo numerico del documento
        /// </summary>
        public override int csiType()
        {
            // The "Grafico" command in getCommands passes this type number back as ot_type,
            // together with the document ID.
            return 373;
        }
        /// <summary>
        /// Ritorna l'iconcina del documento
        /// </summary>
        /// <param name="mode">indica se lo stato del documento e' aperto o chiuso</param>
        public override int getIcon(int mode)
        {
            // The mode is ignored, so open and closed states share one icon; getCommands reuses
            // 478 for the "Rilevazioni" command.
            return 478;
        }
        /// <summary>
        /// Indica se e' un documento che puo' esistere in un solo esemplare
        /// </summary>
        public override bool isSingle()
        {
            return true;
        }
        /// <summary>
        /// Indica se questo documento e' un Check
        /// </summary>
        /// <param name="mode">modalita standard</param>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // Reports a passing check whatever the mode.
            return csiCheck.getTrue();
        }
        /// <summary>
        /// Ricerca
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            // Each of the four filter properties opens a list picker over its own object type and
            // returns the Codice of the chosen object. If nothing is chosen it returns "", which
            // rileva and the other rilevazione methods treat as no filter, the same as "(non
            // assegnato)".
            if (varname.Equals("Addetto"))
            {
                //seleziona un addetto da lista
                csiAddetto addetto = (csiAddetto)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 363, "", true);
                // object.Equals with null is true only when the cast result is null, so a
                // cancelled selection falls through to the empty string.
                if (!object.Equals(addetto, null))
                {
                    return addetto.Codice;
                }
                return "";
            }
            else if (varname.Equals("Materiale"))
            {
                //seleziona un materiale da lista
                csiMateriale mat = (csiMateriale)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 227, "", true);
                if (!object.Equals(mat, null))
                {
                    return mat.Codice;
                }
                return "";
            }
            else if (varname.Equals("Attrezzatura"))
            {
                //seleziona un attrezzatura da lista
                csiAttrezzatura attr = (csiAttrezzatura)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 318, "", true);
                if (!object.Equals(attr, null))
                {
                    return attr.Codice;
                }
                return "";
            }
            else if (varname.Equals("Fornitore"))
            {
                //seleziona un fornitore da lista
                csiFornitore forn = (csiFornitore)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 398, "", true);
                if (!object.Equals(forn, null))
                {
                    return forn.Codice;
                }
                return "";
            }
            // Property names not handled above get their current value back unchanged, so the
            // editor keeps the existing text.
            return value;
        }
        /// <summary>
        /// Ottiene la lista degli attributi da nascondere nella visualizzazione
        /// proprieta' dell'editor degli oggetti
        /// </summary>
        public override string[] getHideProperties()
        {
            // Each disabled section adds its filter and result fields to the hidden list. For
            // example, with only bAddetti off the result is { "Addetto", "h", "costoh",
            // "pagamentoh" }, and with all four flags on the array is empty.
            List<string> list = new List<string>();
            if (!bAddetti)
            {
                list.AddRange(new string[] { "Addetto", "h", "costoh", "pagamentoh" });
            }
            if (!bLavori)
            {
                list.AddRange(new string[] { "Fornitore", "costoLav", "pagamentoLav" });
            }
            if (!bMateriali)
            {
                list.AddRange(new string[] { "Materiale", "qtaMat","giaMat", "costoMat", "pagamentoMat" });
            }
            if (!bAttrezzature)
            {
                list.AddRange(new string[] { "Attrezzatura", "costoAtt", "pagamentoAtt" });
            }
            return list.ToArray();
        }
        /// <summary>
		/// Comandi speciali associabili all'oggetto
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands()
        {
            // The base may return null; starting a new dictionary keeps the three additions below
            // working. Keys are command titles, so a base command with one of the same titles
            // would make Add throw.
            Dictionary<string, csiActionCommand> list = base.getCommands();
            if (object.Equals(list, null))
            {
                list = new Dictionary<string, csiActionCommand>();
            }
            csiActionCommand command = new csiActionCommand(component, this);
            // Command 1 opens the type 374 records in data-edit view. Its title "Rilevazioni"
            // contains "Rileva", and that is how ExecuteAction recognises it as the recalculation
            // command.
            command.cmd = 1;
            command.ot_type = 374;
            command.title = "Rilevazioni";
            command.icon = 478;
            command.bDataEditView = true;
            list.Add(command.title, command);
            command = new csiActionCommand(component, this);
            command.bSend2obj = true;
            // The number is taken from the list size after the first add. With an empty base list
            // Count is 1, so this command gets 2; each base command present raises it by one.
            command.cmd = list.Count + 1;
            command.icon = 1181;
            command.ot_type = 227;
            command.title = "Giacenze materiali";
            command.bDataEditView = true;
            list.Add(command.title, command);
            command = new csiActionCommand(component, this);
            // This command uses fixed number 12 and carries this document's type and ID. Its title
            // matches neither branch in ExecuteAction, so it is passed to the base.
            command.cmd = 12;
            command.ot_type = this.csiType();
            command.objID = this.ID;
            command.title = "Grafico";
            command.icon = 250;
            command.bDataEditView = true;
            list.Add(command.title, command);
            return list;
        }
        /// <summary>
		/// Esegue l'azione corrispondente al comando speciale
		/// </summary>
		/// <param name="sender">UI interattiva dalla quale e' stato invocato il comando</param>
		/// <param name="action">comando</param>
		/// <param name="param1">primo parametro del comando</param>
		/// <param name="param2">secondo parametro del comando</param>
		/// <param name="param3">terzo parametro del comando</param>
		/// <returns>true se comando eseguito correttamente</returns>
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Action 99 runs the full recalculation without looking up a command key. The four
            // calls must stay in this order because rilevaGiacenza subtracts qtaMat, which rileva
            // has just written.
            if (action == 99)
            {
                rileva();
                rilevaAddetti();
                rilevaFornitori();
                rilevaGiacenza();
                return true;
            }
            // The command list is rebuilt here so the action number is matched against the same
            // titles and numbers that getCommands produces.
            String key = component.getCommandKey(getCommands(), action);
            // Contains rather than Equals, so the "Rilevazioni" title, and any other title that
            // includes "Rileva", triggers the same recalculation as action 99.
            if (key.Contains("Rileva"))
            {
                rileva();
                rilevaAddetti();
                rilevaFornitori();
                rilevaGiacenza();
                return true;
            }
            else if (key.Equals("Giacenze materiali"))
            {
                // Giacenza is written on every type 227 object before the list opens, so the list
                // shows stock for this document's period.
                aggiornaGiacenze();
                // The static csiMateriale.bMovimentazioni flag is lowered only while the list is
                // shown. It is set to true once ShowListEditorMode returns, whatever value it had
                // before.
                csiMateriale.bMovimentazioni = false;
                csiActionCommand.ShowListEditorMode(component, this, 227, key, 1);
                csiMateriale.bMovimentazioni = true;
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        /// <summary>
		/// Dati di chart associato al documento
		/// </summary>
		/// <param name="mode">modalita'</param>
		public override csiChartData getChartData(csiChartMode mode)
        {
            // Builds one line series for each enabled cost section from the stored type 374
            // objects. The x value is the record's position, 1 to n, not its date, so skipped
            // weekends leave no gaps.
            csiChartData data = new csiChartData();
            csiSeriesDataChart arr;
            // ToShortDateString follows the current culture, so the title's date format changes
            // with the machine's settings.
            data.Title = "Rilevazioni nel periodo " + DataIni.ToShortDateString() + "-" + DataEnd.ToShortDateString();
            csiObject[] objs = component.getObjects(374);
            if (!object.Equals(objs, null))
            {
                if (bAddetti) 
                { 
                    // Each series reads a different field of the same records: costoh here, then
                    // costoAtt and costoMat below.
                    arr = new csiSeriesDataChart("t-Ch", "t[g]", "costo[€]", csiChartType.Line);
                    for (int i = 1; i <= objs.Length; i++)
                    {
                        csiRilevazioneCantiere obj = (csiRilevazioneCantiere)objs[i - 1];
                        arr.addPoint(i, obj.costoh);
                    }
                    data.addSeries(arr);
                }
                if (bAttrezzature) 
                { 
                    arr = new csiSeriesDataChart("t-CAtt", "t[g]", "costo[€]", csiChartType.Line);
                    for (int i = 1; i <= objs.Length; i++)
                    {
                        csiRilevazioneCantiere obj = (csiRilevazioneCantiere)objs[i - 1];
                        arr.addPoint(i, obj.costoAtt);
                    }
                    data.addSeries(arr);
                }
                if (bMateriali) 
                { 
                    arr = new csiSeriesDataChart("t-CMat", "t[g]", "costo[€]", csiChartType.Line);
                    for (int i = 1; i <= objs.Length; i++)
                    {
                        csiRilevazioneCantiere obj = (csiRilevazioneCantiere)objs[i - 1];
                        arr.addPoint(i, obj.costoMat);
                    }
                    data.addSeries(arr);
                }
                // The total series is added only when at least two section series exist, so a
                // single enabled section gets no total line, and with no section enabled the chart
                // has only its title. The total adds costoh, costoAtt and costoMat of each record
                // whatever flags are on, and does not include lavori costs.
                if (data.Series.Count > 1)
                {
                    arr = new csiSeriesDataChart("t-Costo", "t[g]", "costo[€]", csiChartType.Line);
                    for (int i = 1; i <= objs.Length; i++)
                    {
                        csiRilevazioneCantiere obj = (csiRilevazioneCantiere)objs[i - 1];
                        arr.addPoint(i, obj.costoh+ obj.costoAtt+obj.costoMat);
                    }
                    data.addSeries(arr);
                }
            }
            return data;
        }
        /// <summary>
        /// Calcola e rileva gli oggetti nel periodo
        /// </summary>
        public void rileva()
        {
            // Period totals. Each loop pass adds one counted day's values to them, and the setVar
            // calls after the loop store them on this document.
            double htot = 0;
            double costotot = 0;
            double costomattot = 0;
            double qtamattot = 0;
            double costoatttot = 0;
            double costolavtot = 0;
            double pagamentohtot = 0;
            double pagamentomattot = 0;
            double pagamentoatttot = 0;
            double pagamentolavtot = 0;
            // This list is cleared at the start of every day and collects that day's Lavorazione
            // values.
            List<string> lavorazioni = new List<string>();
            //cancella i dati esistenti
            this.component.clearData(374);
            //itera i vari giorni da dataIni a dataEnd
            for (DateTime d = DataIni; d <= DataEnd; d = d.AddDays(1))
            {
                // Both ends of the range are included. When bFestivi is false Saturdays and
                // Sundays are skipped, so Friday to Monday counts only Friday and Monday. If
                // DataIni is after DataEnd the loop never runs and every total is stored as 0,
                // after the existing type 374 data has already been cleared.
                if (!bFestivi && (d.DayOfWeek == DayOfWeek.Saturday || d.DayOfWeek == DayOfWeek.Sunday)) continue;
                // Per-day values restart at 0 each day, so a disabled section or a null statistic
                // adds 0 both to the day record and to the totals.
                double h = 0;
                double costoh = 0;
                double costomat = 0;
                double qtamat = 0;
                double costoatt = 0;
                double costolav = 0;
                double pagamentoh = 0;
                double pagamentomat = 0;
                double pagamentoatt = 0;
                double pagamentolav = 0;
                double[] tmpResult;
                csiObject[] tmpObj=null;
                lavorazioni.Clear();
                if (bAddetti)
                {
                    //lavoro ordinario e straordinario
                    if (this.Addetto.Equals("") || this.Addetto.Equals("(non assegnato)"))
                    {
                        // With no addetto chosen ("" or "(non assegnato)") the query filters by
                        // date only and covers all workers; otherwise the Addetto filter is added.
                        // The same choice is repeated for costoOrd and for payments.
                        tmpResult = this.component.getStatisticData(365, "hOrd", "Data", d.ToString());
                    }
                    else
                    {
                        tmpResult = this.component.getStatisticData(365, "hOrd", "Data", d.ToString(), "Addetto", this.Addetto);
                    }
                    // Element 1 of the returned array is taken as the day's value; a null result
                    // leaves h at 0.
                    if (!object.Equals(tmpResult, null)) h = tmpResult[1];
                    if (this.Addetto.Equals("") || this.Addetto.Equals("(non assegnato)"))
                    {
                        tmpResult = this.component.getStatisticData(365, "costoOrd", "Data", d.ToString());
                    }
                    else
                    {
                        tmpResult = this.component.getStatisticData(365, "costoOrd", "Data", d.ToString(), "Addetto", this.Addetto);
                    }
                    if (!object.Equals(tmpResult, null)) costoh = tmpResult[1];
                    if (this.Addetto.Equals("") || this.Addetto.Equals("(non assegnato)"))
                    {
                        tmpResult = this.component.getStatisticData(397, "Importo", "Data", d.ToString(), "Tipo", "manodopera");
                    }
                    else
                    {
                        // Only labour payments are narrowed by Beneficiario. The materiale,
                        // attrezzatura and lavoro payments below are filtered by Tipo and date
                        // only, whatever filter is set.
                        tmpResult = this.component.getStatisticData(397, "Importo", "Data", d.ToString(), "Tipo", "manodopera", "Beneficiario", this.Addetto);
                    }
                    if (!object.Equals(tmpResult, null)) pagamentoh = tmpResult[1];
                    //rilevo le lavorazioni
                    tmpObj = this.component.getObjects(365, "Data", d.ToString());
                    if (tmpObj != null)
                    {
                        foreach (csiObject obj in tmpObj)
                        {
                            if (ExtStrings.indexOf(obj.getVarS("Lavorazione"), lavorazioni.ToArray()) <= 0)
                                lavorazioni.Add(obj.getVarS("Lavorazione"));
                        }
                    }
                }
                if (bMateriali)
                {
                    //lavoro materiali
                    if (this.Materiale.Equals("") || this.Materiale.Equals("(non assegnato)"))
                    {
                        // With no specific material only CostoTot is read, so qtamat stays 0. The
                        // stored qtaMat, which rilevaGiacenza subtracts, is then 0 as well.
                        tmpResult = this.component.getStatisticData(366, "CostoTot", "Data", d.ToString());
                        if (!object.Equals(tmpResult, null)) costomat = tmpResult[1];
                    }
                    else
                    {
                        tmpResult = this.component.getStatisticData(366, "CostoTot", "Data", d.ToString(), "Materiale", this.Materiale);
                        if (!object.Equals(tmpResult, null)) costomat = tmpResult[1];
                        tmpResult = this.component.getStatisticData(366, "Qta", "Data", d.ToString(), "Materiale", this.Materiale);
                        if (!object.Equals(tmpResult, null)) qtamat = tmpResult[1];
                    }
                    tmpResult = this.component.getStatisticData(397, "Importo", "Data", d.ToString(), "Tipo", "materiale");
                    if (!object.Equals(tmpResult, null)) pagamentomat = tmpResult[1];
                }
                if (bAttrezzature)
                {
                    //lavoro attrezzature
                    if (this.Attrezzatura.Equals("") || this.Attrezzatura.Equals("(non assegnato)"))
                    {
                        // As for materials, a chosen attrezzatura narrows the cost query but not
                        // the payment query below.
                        tmpResult = this.component.getStatisticData(367, "CostoTot", "Data", d.ToString());
                        if (!object.Equals(tmpResult, null)) costoatt = tmpResult[1];
                    }
                    else
                    {
                        tmpResult = this.component.getStatisticData(367, "CostoTot", "Data", d.ToString(), "Attrezzatura", this.Attrezzatura);
                        if (!object.Equals(tmpResult, null)) costoatt = tmpResult[1];
                    }
                    tmpResult = this.component.getStatisticData(397, "Importo", "Data", d.ToString(), "Tipo", "attrezzatura");
                    if (!object.Equals(tmpResult, null)) pagamentoatt = tmpResult[1];
                }
                if (bLavori)
                {
                    //lavoro forniture e lavori
                    if (this.Fornitore.Equals("") || this.Fornitore.Equals("(non assegnato)"))
                    {
                        // Costs of works come from type 399, narrowed to one supplier when
                        // Fornitore holds a code.
                        tmpResult = this.component.getStatisticData(399, "Costo", "Data", d.ToString());
                        if (!object.Equals(tmpResult, null)) costolav = tmpResult[1];
                    }
                    else
                    {
                        tmpResult = this.component.getStatisticData(399, "Costo", "Data", d.ToString(), "Fornitore", this.Fornitore);
                        if (!object.Equals(tmpResult, null)) costolav = tmpResult[1];
                    }
                    tmpResult = this.component.getStatisticData(397, "Importo", "Data", d.ToString(), "Tipo", "lavoro");
                    if (!object.Equals(tmpResult, null)) pagamentolav = tmpResult[1];
                }
                // One record is added per counted day, even when every section is off, in which
                // case all values are 0. add may return null, and then the day's lavorazioni are
                // not stored anywhere.
                csiRilevazioneCantiere orec = csiRilevazioneCantiere.add(component, d, h, costoh, costomat, costoatt, costolav,pagamentoh,pagamentomat,pagamentoatt,pagamentolav);
                if (orec != null)
                {
                    if (lavorazioni.Count > 0)
                    {
                        // Names are joined with single spaces and no trailing space, because the
                        // separator is added only while i is below Count; for example
                        // ["A","B","C"] gives "A B C".
                        string l="";
                        for (int i = 1; i <= lavorazioni.Count; i++)
                        {
                            l += lavorazioni[i - 1];
                            if (i < lavorazioni.Count) l += " ";
                        }
                        orec.Lavorazioni = l;
                    }
                }
                // Totals include every counted day whether or not add returned a record.
                htot += h;
                costotot += costoh;
                costomattot += costomat;
                qtamattot += qtamat;
                costoatttot += costoatt;
                costolavtot += costolav;
                pagamentohtot += pagamentoh;
                pagamentomattot += pagamentomat;
                pagamentoatttot += pagamentoatt;
                pagamentolavtot += pagamentolav;
            }
            // The totals go into the document's variables, which the read-only properties such as
            // h, costoh and costo read back.
            this.setVar("h", htot);
            this.setVar("costoh", costotot);
            this.setVar("costoMat", costomattot);
            this.setVar("qtaMat", qtamattot);
            this.setVar("costoAtt", costoatttot);
            this.setVar("costoLav", costolavtot);
            // costo adds all four sections; for example 100 labour + 50 materials + 20 equipment +
            // 30 works gives 200. pagamenti is built the same way from the four payment totals.
            this.setVar("costo", costotot + costomattot + costoatttot + costolavtot);
            this.setVar("pagamentoh", pagamentohtot);
            this.setVar("pagamentoMat", pagamentomattot);
            this.setVar("pagamentoAtt", pagamentoatttot);
            this.setVar("pagamentoLav", pagamentolavtot);
            this.setVar("pagamenti", pagamentohtot + pagamentomattot + pagamentoatttot + pagamentolavtot);
        }
        /// <summary>
        /// Calcola e rileva gli addetti nel periodo
        /// </summary>
        public void rilevaAddetti()
        {
            double[] tmpResult;
            csiObject[] addetti = null ;
            // A chosen addetto narrows the set to the type 363 objects whose Codice matches;
            // otherwise every type 363 object is recalculated.
            if (!this.Addetto.Equals("") && !this.Addetto.Equals("(non assegnato)"))
                addetti = this.component.getObjects(363, "Codice", this.Addetto);
            else
                addetti = this.component.getObjects(363);
            if (addetti != null)
            {
                foreach (csiObject addetto in addetti)
                {
                    double costi = 0;
                    double costiStr = 0;
                    double pagamenti = 0;
                    csiAddetto tmpAddetto = (csiAddetto)addetto;
                    // Same day rule as rileva: inclusive range, with weekends skipped unless
                    // bFestivi is set.
                    for (DateTime d = DataIni; d <= DataEnd; d = d.AddDays(1))
                    {
                        if (!bFestivi && (d.DayOfWeek == DayOfWeek.Saturday || d.DayOfWeek == DayOfWeek.Sunday)) continue;
                        tmpResult = this.component.getStatisticData(365, "costoOrd", "Data", d.ToString(), "Addetto", tmpAddetto.Codice);
                        if (!object.Equals(tmpResult, null)) costi += tmpResult[1];
                        tmpResult = this.component.getStatisticData(365, "costoStr", "Data", d.ToString(), "Addetto", tmpAddetto.Codice);
                        if (!object.Equals(tmpResult, null)) costiStr += tmpResult[1];
                        tmpResult = this.component.getStatisticData(397, "Importo", "Data", d.ToString(), "Tipo", "manodopera", "Beneficiario", tmpAddetto.Codice);
                        if (!object.Equals(tmpResult, null)) pagamenti += tmpResult[1];
                    }
                    // Only Costi and Pagamenti are written onto each addetto, replacing any values
                    // from an earlier period.
                    tmpAddetto.setVar("Costi", costi);
                    tmpAddetto.setVar("Pagamenti", pagamenti);
                }
            }
        }
        /// <summary>
        /// Calcola e rileva i fornitori nel periodo
        /// </summary>
        public void rilevaFornitori()
        {
            double[] tmpResult;
            csiObject[] fornitori = null;
            // Same selection rule as rilevaAddetti, applied to type 398 objects by their Codice.
            if (!this.Fornitore.Equals("") && !this.Fornitore.Equals("(non assegnato)"))
                fornitori = this.component.getObjects(398, "Codice", this.Fornitore);
            else
                fornitori = this.component.getObjects(398);
            if (fornitori != null)
            {
                foreach (csiObject forn in fornitori)
                {
                    double costi = 0;
                    double pagamenti = 0;
                    csiFornitore tmpforn = (csiFornitore)forn;
                    for (DateTime d = DataIni; d <= DataEnd; d = d.AddDays(1))
                    {
                        if (!bFestivi && (d.DayOfWeek == DayOfWeek.Saturday || d.DayOfWeek == DayOfWeek.Sunday)) continue;
                        tmpResult = this.component.getStatisticData(399, "Costo", "Data", d.ToString(), "Fornitore", tmpforn.Codice);
                        if (!object.Equals(tmpResult, null)) costi += tmpResult[1];
                        // Lavoro payments are matched to the supplier through Beneficiario, so
                        // each supplier gets only payments made to its own code.
                        tmpResult = this.component.getStatisticData(397, "Importo", "Data", d.ToString(), "Tipo", "lavoro", "Beneficiario", tmpforn.Codice);
                        if (!object.Equals(tmpResult, null)) pagamenti += tmpResult[1];
                    }
                    tmpforn.setVar("Costi", costi);
                    tmpforn.setVar("Pagamenti", pagamenti);
                }
            }
        }
        /// <summary>
        /// Calcola la giacenza in un certo periodo
        /// </summary>
        public static double calcolaGiacenza(csiComponent component,DateTime DataIni, DateTime DataEnd,bool bFestivi, string Mat)
        {
            // Static, so aggiornaGiacenze can call it for any material code with this document's
            // period. The result is the stock recorded up to DataEnd minus the quantity used on
            // the counted days; for example a stock of 100 with 30 used gives 70.
            double giaMat = 0;
            double dummyQtaMat = 0;
            try
            {
                double[] tmpResult;
                //calcolo giacenze
                for (DateTime d = DataIni; d <= DataEnd; d = d.AddDays(1))
                {
                    if (!bFestivi && (d.DayOfWeek == DayOfWeek.Saturday || d.DayOfWeek == DayOfWeek.Sunday)) continue;
                    tmpResult = component.getStatisticData(366, "Qta", "Data", d.ToString(), "Materiale", Mat);
                    if (!object.Equals(tmpResult, null)) dummyQtaMat += tmpResult[1];
                }
                // The filter is a text condition: single quotes in the code are doubled so the
                // code stays inside its quoted literal, and a null code becomes empty. This query
                // covers every date up to DataEnd, not only the period.
                tmpResult = component.getStatisticData(537, "Quantita", "Risorsa='Materiale." + (Mat ?? "").Replace("'", "''") + "' AND Data<='" + DataEnd.ToString()+ "'");
                if (!object.Equals(tmpResult, null)) giaMat = tmpResult[1];
            }
            catch
            {}
            // Any exception is swallowed, and the result is the difference of whatever had been
            // summed up to that point, 0 when nothing was read.
            return giaMat-dummyQtaMat;
        }
        /// <summary>
        /// Calcola la giacenza del materiale nel periodo
        /// </summary>
        public void rilevaGiacenza()
        {
            // Runs only with materials on and a material named. It uses the qtaMat stored by the
            // last rileva, so calling it before rileva subtracts the previous run's quantity.
            if (bMateriali && !Materiale.Equals(""))
            {
                double giaMat = 0;
                try
                {
                    double[] tmpResult;
                    tmpResult = component.getStatisticData(537, "Quantita", "Risorsa='Materiale." + Materiale.Replace("'", "''") + "' AND Data<='" + DataEnd.ToString() + "'");
                    if (!object.Equals(tmpResult, null)) giaMat = tmpResult[1];
                    // Stored giaMat is the stock up to DataEnd minus the quantity of this material
                    // used in the period.
                    this.setVar("giaMat", giaMat - this.qtaMat);
                }
                catch (Exception)
                {
                    // On any exception the user is told which material failed, and giaMat keeps
                    // its previous value.
                    csiActionCommand.ShowMessage(component, this, "Impossibile calcolare la giacenza di "+Materiale);
                }
            }
        }
        /// <summary>
        /// Recomputes Giacenza for every type 227 object from its Codice, using this document's
        /// period and bFestivi and ignoring the bMateriali flag. An exception ends the loop and
        /// leaves the remaining objects unchanged.
        /// </summary>
        public void aggiornaGiacenze() 
        {
            csiObject[] tmpObjs = component.getObjects(227);
            if (!object.Equals(tmpObjs, null))
            {
                try
                {
                    foreach (csiObject tmpobj in tmpObjs)
                    {
                        double giaMat = calcolaGiacenza(component, DataIni, DataEnd, bFestivi, tmpobj.getVarS("Codice"));
                        tmpobj.setVar("Giacenza", giaMat);
                    }
                }
                catch
                {}
            }
        }
        #region proprietà documento

        /// <summary>
        /// DataIni and DataEnd bound the inclusive range of days used by rileva, rilevaAddetti,
        /// rilevaFornitori and the stock calculations.
        /// </summary>
        [DisplayName("Inizio periodo"),
        Description("Data"),
        Category(catRilevazione),
        Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
        public DateTime DataIni
        {
            get { return getVarDateTime("DataIni"); }
            set { setVar("DataIni", value); }
        }

        [DisplayName("Fine periodo"),
        Description("Data"),
        Category(catRilevazione),
        Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
        public DateTime DataEnd
        {
            get { return getVarDateTime("DataEnd"); }
            set { setVar("DataEnd", value); }
        }
        /// <summary>
        /// When false, every day loop skips Saturdays and Sundays; no other non-working days are
        /// recognised.
        /// </summary>
        [DisplayName("Rileva festivi"),
        Description("Indica se rilevare i giorni festivi"),
        Category(catRilevazione),
        TypeConverter(typeof(edsBooleanConverter))]
        public bool bFestivi
        {
            get { return getVarB("bFestivi"); }
            set { setVar("bFestivi", value); }
        }
        /// <summary>
        /// There is no setter: rileva writes this value through setVar, so it shows the last
        /// recalculation until rileva runs again.
        /// </summary>
        [DisplayName("Costo"),
        Description("Costo totale nel periodo"),
        Category(catRilevazione)]
        public double costo
        {
            get { return getVarD("costo"); }
        }
        [DisplayName("Pagamenti"),
        Description("Pagamenti totali nel periodo"),
        Category(catRilevazione)]
        public double pagamenti
        {
            get { return getVarD("pagamenti"); }
        }
        #endregion
        #region addetti
        /// <summary>
        /// Each of the four section flags enables its section in rileva and in the chart, and
        /// through getHideProperties shows or hides that section's properties.
        /// </summary>
        [DisplayName("Rileva addetti"),
        Description("Indica se rilevare gli addetti nel periodo"),
        Category(catRilevazione),
        Refresh(true,false,false),
        TypeConverter(typeof(edsBooleanConverter))]
        public bool bAddetti
        {
            get { return getVarB("bAddetti"); }
            set { setVar("bAddetti", value); }
        }
        /// <summary>
        /// "" or "(non assegnato)" means all addetti; any other value is matched as a Codice,
        /// normally the one returned by find.
        /// </summary>
        [Description("Filtra per addetto. Cliccare sul pulsante, selezionare nella lista un addetto ed effettuare un doppio click"),
        Category(catAddetti),
        Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string Addetto
        {
            get { return getVarS("Addetto"); }
            set { setVar("Addetto", value); }
        }
        /// <summary>
        /// Only ordinary hours (hOrd) are counted here, summed over the counted days.
        /// </summary>
        [DisplayName("Numero ore lavorate"),
        Description("Numero di ore totali manodopera"),
        Category(catAddetti)]
        public double h
        {
            get { return getVarD("h"); }
        }
        [DisplayName("Costo ore lavorate"),
        Description("Costo totale manodopera"),
        Category(catAddetti)]
        public double costoh
        {
            get { return getVarD("costoh"); }
        }
        [DisplayName("Pagamento ore lavorate"),
        Description("Pagamento totale manodopera"),
        Category(catAddetti)]
        public double pagamentoh
        {
            get { return getVarD("pagamentoh"); }
        }
        #endregion
        #region materiali
        [DisplayName("Rileva materiali"),
        Description("Indica se rilevare i materiali nel periodo"),
        Category(catRilevazione),
        Refresh(true,false,false),
        TypeConverter(typeof(edsBooleanConverter))]
        public bool bMateriali
        {
            get { return getVarB("bMateriali"); }
            set { setVar("bMateriali", value); }
        }
        [DisplayName("Rileva lavori"),
        Description("Indica se rilevare i lavori nel periodo"),
        Category(catRilevazione),
        Refresh(true, false, false),
        TypeConverter(typeof(edsBooleanConverter))]
        public bool bLavori
        {
            get { return getVarB("bLavori"); }
            set { setVar("bLavori", value); }
        }
        [Description("Filtra per fornitore. Cliccare sul pulsante, selezionare nella lista un fornitore ed effettuare un doppio click"),
        Category(catLavori),
        Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string Fornitore
        {
            get { return getVarS("Fornitore"); }
            set { setVar("Fornitore", value); }
        }
        [DisplayName("Costo lavori"),
        Description("Costo totale lavori"),
        Category(catLavori)]
        public double costoLav
        {
            get { return getVarD("costoLav"); }
        }
        [DisplayName("Pagamento lavori"),
        Description("Pagamento totale lavori"),
        Category(catLavori)]
        public double pagamentoLav
        {
            get { return getVarD("pagamentoLav"); }
        }
            /// <summary>
            /// A specific code here is what makes rileva fill qtaMat and rilevaGiacenza fill
            /// giaMat. rilevaGiacenza checks only for "", not for "(non assegnato)".
            /// </summary>
            [DisplayName("Materiale utilizzato"),
            Description("Filtra per materiale. Cliccare sul pulsante, selezionare nella lista un materiale ed effettuare un doppio click"),
            Category(catMateriali),
            Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)),
            Refresh(true,false,false)]
        public string Materiale
        {
            get { return getVarS("Materiale"); }
            set { setVar("Materiale", value); }
        }
        /// <summary>
        /// Stays 0 unless a specific material was chosen at the last rileva.
        /// </summary>
        [DisplayName("Quantità materiale utilizzato"),
        Description("Quantità del materiale utilizzato"),
        Category(catMateriali)]
        public double qtaMat
        {
            get { return getVarD("qtaMat"); }
        }
        /// <summary>
        /// Written only by rilevaGiacenza, as stock up to DataEnd minus qtaMat.
        /// </summary>
        [DisplayName("Giacenza materiale utilizzato"),
        Description("Giacenza del materiale utilizzato"),
        Category(catMateriali)]
        public double giaMat
        {
            get { return getVarD("giaMat"); }
        }
        [DisplayName("Costo materiali"),
        Description("Costo totale materiali"),
        Category(catMateriali)]
        public double costoMat
        {
            get { return getVarD("costoMat"); }
        }
        [DisplayName("Pagamento materiali"),
        Description("Pagamento totale materiali"),
        Category(catMateriali)]
        public double pagamentoMat
        {
            get { return getVarD("pagamentoMat"); }
        }
        #endregion
        #region attrezzature
        [DisplayName("Rileva attrezzature"),
        Description("Indica se rilevare le attrezzature nel periodo"),
        Category(catRilevazione),
        Refresh(true,false,false),
        TypeConverter(typeof(edsBooleanConverter))]
        public bool bAttrezzature
        {
            get { return getVarB("bAttrezzature"); }
            set { setVar("bAttrezzature", value); }
        }
        /// <summary>
        /// This filter narrows equipment costs only; equipment payments are always summed for every
        /// item.
        /// </summary>
        [Description("Filtra per attrezzatura. Cliccare sul pulsante, selezionare nella lista una attrezzatura ed effettuare un doppio click"),
        Category(catAttrezzature),
        Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string Attrezzatura
        {
            get { return getVarS("Attrezzatura"); }
            set { setVar("Attrezzatura", value); }
        }
        [DisplayName("Costo attrezzature"),
        Description("Costo totale attrezzature"),
        Category(catAttrezzature)]
        public double costoAtt
        {
            get { return getVarD("costoAtt"); }
        }
        [DisplayName("Pagamento attrezzature"),
        Description("Pagamento totale attrezzature"),
        Category(catAttrezzature)]
        public double pagamentoAtt
        {
            get { return getVarD("pagamentoAtt"); }
        }
        #endregion
    }
}
