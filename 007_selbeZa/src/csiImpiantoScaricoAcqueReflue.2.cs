/*
 * Models a wastewater drainage system: it builds a flow network from its sanitary fixtures,
 * branches, columns and collectors, computes the flows, and writes them back onto those elements.
 * setWizardData seeds the levels and, in Schema mode, the columns and a pit. The property grid
 * edits the options through the dropdowns that objStringConverter supplies. The lookup helpers
 * parse references of the form "Prefix.Name"; calculate uses them to validate and resolve each
 * branch, column and collector before adding segments to a DefNet. Results are read back by
 * segment name as k times the square root of the network flow, and Calcolato becomes true only
 * when calculate gets past its error check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Settings live in variables read and written through getVar/setVar and their typed variants,
    /// and the grid attributes on the properties at the end expose them. calculate stores its flow
    /// results on the element objects and its outcome text in verifica.
    /// </summary>
    public class csiImpiantoScaricoAcqueReflue : csiImpianto
    {
        #region static properties
        static public string[] _ListofRiempCollettori = new string[] { "0.5", "0.7" };

        /// <summary>
        /// The first entry of each list is the default that the matching property getter passes to
        /// getCheckString. The same values are repeated as semicolon-separated text in that
        /// property's RefKey attribute.
        /// </summary>
        static public string[] _ListofSistema = new string[] { "Sistema I", "Sistema II", "Sistema IV" };
        static public string[] _ListofVentilazioneColonne = new string[] { "primaria", "secondaria" };
        static public string[] _ListofVentilazioneDiramazioni = new string[] { "senza ventilazione", "con ventilazione" };
        static public string[] _ListofRaccordiColonne = new string[] { "braga a squadra", "braga ad angolo" };
        /// <summary>
        /// Supplies the dropdown values for several string properties. Because
        /// GetStandardValuesExclusive returns true, a standard TypeConverter consumer such as the
        /// property grid limits the user to the listed values.
        /// </summary>
        private class objStringConverter : StringConverter
        {

            public override bool GetStandardValuesSupported(
              System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(
              System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Picks the list by the name of the property being edited, so each string must
                // match a property name exactly. Renaming a property without changing it here
                // leaves that property with no list.
                if (context.PropertyDescriptor.Name == "Sistema")
                    return new TypeConverter.StandardValuesCollection(csiImpiantoScaricoAcqueReflue._ListofSistema);
                else if (context.PropertyDescriptor.Name == "VentilazioneColonne")
                    return new TypeConverter.StandardValuesCollection(csiImpiantoScaricoAcqueReflue._ListofVentilazioneColonne);
                else if (context.PropertyDescriptor.Name == "VentilazioneDiramazioni")
                    return new TypeConverter.StandardValuesCollection(csiImpiantoScaricoAcqueReflue._ListofVentilazioneDiramazioni);
                else if (context.PropertyDescriptor.Name == "RaccordoColonne")
                    return new TypeConverter.StandardValuesCollection(csiImpiantoScaricoAcqueReflue._ListofRaccordiColonne);
                else if (context.PropertyDescriptor.Name == "GradoRiempCollettori")
                    return new TypeConverter.StandardValuesCollection(csiImpiantoScaricoAcqueReflue._ListofRiempCollettori);
                // Any property not named above gets no standard values, although
                // GetStandardValuesSupported still reports true.
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Uses index 0. The three-argument constructor below takes bInit but does nothing with it.
        /// </summary>
        public csiImpiantoScaricoAcqueReflue(csiComponent component) : base(component, 0)
        {
        }
        public csiImpiantoScaricoAcqueReflue(csiComponent component, int index) : base(component, index)
        {    
        }

        public csiImpiantoScaricoAcqueReflue(csiComponent component, int index, bool bInit) : base(component, index)
        {
        }

        /// <summary>
        /// Hands the wizard a fresh csiWizardDataImpianto built from the component, and
        /// setWizardData expects that same type back.
        /// </summary>
        public override object getWizardData()
        {
            return new csiWizardDataImpianto(component);
        }

        /// <summary>
        /// Rebuilds the project from the wizard's answers. It sets Modalita, clears the element
        /// sets, adds NumPiani levels, and in Schema mode adds NumColonneScarico columns and a pit.
        /// Any other object type passed as data throws InvalidCastException at the cast.
        /// </summary>
        public override void setWizardData(object data)
        {
            csiWizardDataImpianto csiData = (csiWizardDataImpianto)data;

            if (csiData.mode == 0)
                setVar("Modalita", "Schema");
            else setVar("Modalita", "Modello");

            // Clears these sets first so that the levels and schema objects added below replace
            // what was there rather than being added to it. The casts elsewhere in this class show
            // that 411, 418, 420, 115 and 116 hold fixtures, columns, branches, collectors and
            // pits.
            component.clearData(400);
            component.clearData(407);
            component.clearData(418);
            component.clearData(115);
            component.clearData(420);
            component.clearData(411);
            component.clearData(116);

            for (int i = 1; i <= csiData.NumPiani; i++)
            {
                // The first level is always "PianoTerra" and later levels are numbered from 1. For
                // NumPiani = 3 the names are PianoTerra, Piano1 and Piano2; for NumPiani = 0 no
                // level is added.
                string strNomeLivello = "Piano" + (i - 1).ToString();
                if (i == 1) strNomeLivello = "PianoTerra";
                csiPiano p = csiPiano.add(component, strNomeLivello, null, -1, 0, 0);
            }
            // Reads back the mode set at the top of this method, so only a wizard with mode 0 gets
            // the columns and pit.
            if (Modalita.Equals("Schema"))
            {
                for (int i = 1; i <= csiData.NumColonneScarico; i++)
                    csiColonnaScarico.addToSchema(component, "");
                csiPozzettoFogna.addsToSchema(component);
            }
        }
        #region override
        public override string objectName()
        {
            return "ImpiantoScaricoAcqueReflue";
        }
        public override string objectListName()
        {
            return "ImpiantiReflui";
        }
        public override int csiType()
        {
            // This type code is what printRelazioneCalcolo passes to getObject to fetch the system
            // object.
            return 805;
        }
        public override int getIcon(int mode)
        {
            return 177;
        }
        #endregion
        #region funzioni di utilità
        /// <summary>
        /// Resolves a fixture reference "Prefix.Name" to the fixture record whose Nome equals the
        /// part after the dot. It returns null for "(non assegnato)", for text that does not split
        /// into exactly two parts (any extra dot counts), and for an unknown prefix. For example,
        /// "Lavabo.L1" looks up Nome "L1" in 411. A null argument throws at the first Equals.
        /// </summary>
        public csiIdrosanitario getIdrosanitario(string sanitario)
        {
            if (sanitario.Equals("(non assegnato)"))
                return null;
            string[] strDataArray = sanitario.Split('.');
            if (strDataArray.Length != 2)
                return null;

            int ndbSanitari = 0;
            string nome = strDataArray[1]; ;
            // WC is matched on the first two characters and Lavatrice on the first nine, so longer
            // prefixes such as "WCsospeso" also qualify. The length tests stop Substring from
            // throwing on shorter prefixes; the other fixture names must match exactly.
            if (strDataArray[0].Length > 1 && strDataArray[0].Substring(0,2).Equals("WC" ))
                ndbSanitari = 411;  
            else if(strDataArray[0].Equals("Bidet"))
                ndbSanitari = 411;
            else if(strDataArray[0].Equals("Lavabo"))
                ndbSanitari = 411;
            else if(strDataArray[0].Equals("Vasca"))
                ndbSanitari = 411;
            else if(strDataArray[0].Equals("Lavello"))
                ndbSanitari = 411;
            else if(strDataArray[0].Equals("Doccia"))
                ndbSanitari = 411;
            else if(strDataArray[0].Equals("Lavastoviglie"))
                ndbSanitari = 411;
            else if(strDataArray[0].Length>8 && strDataArray[0].Substring(0,9).Equals("Lavatrice"))
                ndbSanitari = 411;

            // Every recognised fixture prefix maps to the same set, so the prefix only decides
            // whether the lookup happens at all.
            if(ndbSanitari != 0)
                return (csiIdrosanitario)component.getObject(ndbSanitari, "Nome", nome);
            return null;
        }
        /// <summary>
        /// Accepts only "RaccordoScarico.Name" and returns null for anything else, including "(non
        /// assegnato)". calculate uses it as the fallback when a branch end is not a fixture or a
        /// column.
        /// </summary>
        public csiRaccordoScarico getRaccordoScarico(string strNome)
        {
            if (strNome.Equals("(non assegnato)"))
                return null;
            string[] strDataArray = strNome.Split('.');
            if (strDataArray.Length != 2)
                return null;
            if (strDataArray[0].Equals("RaccordoScarico"))
                return (csiRaccordoScarico)component.getObject(456, "Nome", strDataArray[1], false);
            return null;
        }
        /// <summary>
        /// Accepts only "ColonnaScarico.Name". In calculate, a non-null result makes the branch
        /// recipient a level node of that column.
        /// </summary>
        public csiColonnaScarico getColonnaScarico(string strNome)
        {
            if (strNome.Equals("(non assegnato)"))
                return null;
            string[] strDataArray = strNome.Split('.');
            if (strDataArray.Length != 2)
                return null;
            if (strDataArray[0].Equals("ColonnaScarico"))
                return (csiColonnaScarico)component.getObject(418, "Nome", strDataArray[1]); 
            return null;
        }
        /// <summary>
        /// Checks that the element an origin refers to exists: the prefix selects the set and the
        /// count of records with that Nome must be above zero. Unlike checkRecapito, "(non
        /// assegnato)" counts as valid, and fixture prefixes are accepted with the same prefix
        /// rules as getIdrosanitario. Malformed text or an unknown prefix gives false.
        /// </summary>
        public bool checkOrigine(string origine)
        {
            if (origine.Equals("(non assegnato)"))
                return true;
            string[] strDataArray = origine.Split('.');
            if (strDataArray.Length != 2)
                return false;

            int ndbOrigine = 0;
            string nome = strDataArray[1];
            if (strDataArray[0].Equals("ColonnaScarico"))
                ndbOrigine = 418;
            else if (strDataArray[0].Equals("CassettaSifonata"))
                ndbOrigine = 422;
            else if (strDataArray[0].Equals("PozzettoFogna"))
                ndbOrigine = 116;
            else if (strDataArray[0].Equals("RaccordoScarico"))
                ndbOrigine = 456;
            else if (strDataArray[0].Length > 1 && strDataArray[0].Substring(0, 2).Equals("WC"))
            {
                ndbOrigine = 411;
            }
            else if (strDataArray[0].Equals("Bidet"))
            {
                ndbOrigine = 411;
            }
            else if (strDataArray[0].Equals("Lavabo"))
            {
                ndbOrigine = 411;
            }
            else if (strDataArray[0].Equals("Vasca"))
            {
                ndbOrigine = 411;
            }
            else if (strDataArray[0].Equals("Doccia"))
            {
                ndbOrigine = 411;
            }
            else if (strDataArray[0].Equals("Lavello"))
            {
                ndbOrigine = 411;
            }
            else if (strDataArray[0].Equals("Lavastoviglie"))
            {
                ndbOrigine = 411;
            }
            else if (strDataArray[0].Length > 8 && strDataArray[0].Substring(0, 9).Equals("Lavatrice"))
            {
                ndbOrigine = 411;
            }

            if (ndbOrigine != 0)
                return (component.getDataCount(ndbOrigine, "Nome", nome) > 0);
            return false;
        }
        /// <summary>
        /// Checks that a recipient exists. Only column, CassettaSifonata, pit and raccordo prefixes
        /// are accepted, and "(non assegnato)" is invalid. calculate also uses it for collector
        /// origins, so a collector may neither start at a fixture nor be left unassigned.
        /// </summary>
        public bool checkRecapito(string recapito)
        {
            if (recapito.Equals("(non assegnato)"))
                return false;
            string[] strDataArray = recapito.Split('.');
            if (strDataArray.Length != 2)
                return false;

            int ndbRecapito = 0;
            if (strDataArray[0].Equals("ColonnaScarico"))
                ndbRecapito = 418;
            else if (strDataArray[0].Equals("CassettaSifonata"))
                ndbRecapito = 422;
            else if (strDataArray[0].Equals("PozzettoFogna"))
                ndbRecapito = 116;
            else if(strDataArray[0].Equals("RaccordoScarico"))
                ndbRecapito = 456;

            if (ndbRecapito != 0)
                return (component.getDataCount(ndbRecapito, "Nome", strDataArray[1]) > 0);
            return false;
        }
        /// <summary>
        /// Follows the getImpiantoNext chain starting after elem1. It returns true as soon as any
        /// element's link name starts with elem2's link name, so the match is by prefix rather than
        /// by equality. It returns false when the chain ends with no match, including when elem1
        /// has no next element.
        /// </summary>
        public bool isMonte(ICsiElementoImpianto elem1, ICsiElementoImpianto elem2)
        {
            ICsiElementoImpianto next = elem1.getImpiantoNext();
            while (next != null)
            {
                if (next.getLinkName().StartsWith(elem2.getLinkName()))
                    return true;
                else next = next.getImpiantoNext();
            }
            return false;
        }
        #endregion
        /// <summary>
        /// Runs every element's own check without calculating anything. Messages are cleared first.
        /// Each enabled element in the five sets is verified, and a failed check becomes a warning
        /// carrying its type and ID. A count line is added per non-empty set, and a summary
        /// follows. Disabled elements are skipped but still included in the count line.
        /// </summary>
        public override List<csiObjectMsgLink> check(int mode)
        {
            int[] datasets = { 411, 420, 418, 115, 116 };

            component.clearMessages();

            for(int i=1; i<=datasets.Length;i++)
            {
                int count = component.getDataCount(datasets[i - 1]);
                int j = 1;
                while(j<=count)
                {
                    csiProduct el = (csiProduct)component.getObject(datasets[i - 1],j,true);

                    if (el.Disabilitato) { j++; continue; }
                    csiCheck check = el.getCheck(csiObject.checkMode.verify);
                    if (!object.Equals(check, null))
                        if (!check.bResult) component.addWarning("Warning: " + el.getLinkName() + " " + check.status, el.csiType(), el.ID);
                    j++;
                }
                if(count>0)
                    component.addMessage(component.getObject(datasets[i - 1]).objectListName() + " n." + count.ToString());
                // Progress advances one fifth per set: after the second of five sets it is 2 / 5 ×
                // 100 = 40, and after the last it is 100.
                component.executeProcess = Convert.ToInt16(((Convert.ToDouble(i) / datasets.Length) * 100.0));
            }

            // Counts the messages in the component's list, which was cleared at the start of this
            // method.
            int warnings = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
            int errors = component.getCountMessages(csiObjectMsgLink.Tipo.error);
            if (warnings > 0 || errors>0)
                component.addWarning("WARNING(" + warnings.ToString() +") ERROR("+errors.ToString()+"): prima di effettuare il calcolo modificare gli elementi di progetto");
            else component.addWarning("Controllo elementi di progetto superato");
            return component.messages;
        }

        /// <summary>
        /// Asks each branch to rebuild its connections for the given draw mode. If the component
        /// has no branch array, nothing is done.
        /// </summary>
        public override void updateDiramazioni(csiDrawMode mode)
        {
            csiObject[] dirs = component.getObjects(420);
            if(dirs!=null)
            {
                foreach(csiDiramazioneScarico scarico in dirs)
                    scarico.createConnessioni(mode,true);
            }
        }
        /// <summary>
        /// Drives the whole calculation. Pass one verifies elements and totals fixture DU. The next
        /// three passes validate branches, columns and collectors and add each as a DefNet segment.
        /// Any error stops the method before the network is solved. Otherwise the flows are solved,
        /// each element's result is written back, elements are verified hydraulically, and a final
        /// status is recorded. Calcolato is cleared at entry and set again only at the end.
        /// </summary>
        public override List<csiObjectMsgLink> calculate(int mode)
        {
            Calcolato = false;
            bool errors = false;
            int[] datasets = { 411, 420, 418, 115, 116 };
            DefNet.Tratto trattoID = null;
            DefNet net = new DefNet(true);
            string linkName;
            string nomePozzettoFogna = component.getObject(116).objectName();
            string nomeColonnaScarico = component.getObject(418).objectName();
            string nomeDiramazioneScarico = component.getObject(420).objectName();

            // The number of rows in this set decides how many level segments each column gets in
            // the column loop.
            csiDataRow[] data = component.getCsiDataRows(400);

            int Sum = 0;
            double U = 0;

            // Totals all elements, disabled ones included, as the denominator for the first
            // progress stage.
            for (int i = 1; i <= datasets.Length; i++)
                Sum += component.getDataCount(datasets[i - 1]);

            component.clearMessages();

            component.executeProcess = 0;
            component.executeProcessLabel = "Creazione modello di calcolo";
            component.addMessage("## VERIFICA IMPIANTO");
            component.addMessage("## Verifica opzioni di calcolo");
            component.addMessage("Ventilazione delle colonne: " + VentilazioneColonne);
            component.addMessage("Ventilazione delle diramazioni: " + VentilazioneDiramazioni);
            component.addMessage("Coeff. K di frequenza: " + k.ToString());
            component.addMessage("Grado di riempimento dei collettori: " + GradoRiempCollettori);

            int conta = 1;
            int count = 1;
            // CALCOLO U DI SANITARI
            while(conta <= datasets.Length)
            {
                int j = 1;
                // The bound is re-read on every pass, so it follows the count as it stands at each
                // iteration.
                while (j <= component.getDataCount(datasets[conta-1]))
                {
                    csiProduct el = (csiProduct)component.getObject(datasets[conta - 1], j,false);
                    if (el.Disabilitato) { j++; continue; }
                    csiCheck check = el.getCheck(csiObject.checkMode.verify);
                    if (!object.Equals(check, null))
                        if (!check.bResult)
                        {
                            // Failed checks here are errors, not warnings as in check(), so any
                            // failure later stops the calculation before the network is solved.
                            component.addError("Error: " + el.getTooltip(new csiDrawMode()) + " " + check.status, el.csiType(), el.ID);
                            errors = true;
                        }

                    // Only fixtures contribute to U, and each adds its DU. The other sets are only
                    // verified in this pass.
                    if (datasets[conta - 1] == 411)
                        U = U + ((csiIdrosanitario)el).DU;
                    count++;
                    // Maps the first pass onto 0–20 % of the progress bar: with Sum = 30 and count
                    // = 15 it shows 10.
                    component.executeProcess = Convert.ToInt16(Convert.ToDouble(count) / Convert.ToDouble(Sum) * 20.0);
                    j++;
                }
                conta++;
            }
            component.addMessage("Unità totali di scarico dei sanitari: " + U.ToString("0.##") + " l/s");

            // CICLO DIRAMAZIONI
            int i3 = 1;
            // Adds one segment per enabled branch, named by the branch link name, from its origin
            // to a resolved recipient node. A fixture origin loads the segment with its DU; a
            // raccordo origin adds it with no load. When neither resolves, an error is recorded
            // and no segment is added.
            while(i3<=component.getDataCount(420))
            {
                csiDiramazioneScarico diramazione = (csiDiramazioneScarico)component.getObject(420, i3, false);
                if (diramazione.Disabilitato) { i3++; continue; }
                linkName = diramazione.getLinkName();
                string strRecapitoDiramazione = "";

                // VERIFICA ORIGINE E RECAPITO
                if (!checkOrigine(diramazione.Origine))
                {
                    component.addError("Error: L'origine della diramazione." + diramazione.Nome + " '" + diramazione.Origine + "' non esiste", diramazione.csiType(), diramazione.ID);
                    errors = true;
                }
                if (!checkRecapito(diramazione.Recapito))
                {
                    component.addError("Error: Il recapito della diramazione." + diramazione.Nome + " '" + diramazione.Recapito + "' non esiste", diramazione.csiType(), diramazione.ID);
                    errors = true;
                }
                // A fixture is tried first, and a raccordo only when no fixture matches, so a
                // fixture origin wins over a raccordo with the same text.
                csiIdrosanitario idrosanitario = getIdrosanitario(diramazione.Origine);
                csiRaccordoScarico raccordoSorgente = null;
                if (object.Equals(idrosanitario, null))
                {
                    raccordoSorgente = getRaccordoScarico(diramazione.Origine);
                    if (object.Equals(raccordoSorgente, null))
                    {
                        component.addError("Error: L'origine della diramazione." + diramazione.Nome + " '" + diramazione.Origine + "' non è corretta", diramazione.csiType(), diramazione.ID);
                        errors = true;
                    }
                }
                csiColonnaScarico colonna = null;
                csiRaccordoScarico raccordoDestinazione = null;
                colonna = getColonnaScarico(diramazione.Recapito);
                if (object.Equals(colonna, null))
                {
                    raccordoDestinazione = getRaccordoScarico(diramazione.Recapito);
                    if (object.Equals(raccordoDestinazione, null))
                    {
                        component.addError("Error: Il recapito della diramazione." + diramazione.Nome + " '" + diramazione.Recapito + "' non è corretto", diramazione.csiType(), diramazione.ID);
                        errors = true;
                    }
                    else strRecapitoDiramazione = diramazione.Recapito;
                }
                else strRecapitoDiramazione = diramazione.Recapito + "_N" + component.getLevel(diramazione.getQuota(0));
                // AGGIUNTA TRATTI
                if (!object.Equals(idrosanitario, null))
                    trattoID = net.AddTrattoQ(linkName, diramazione.Origine, strRecapitoDiramazione, idrosanitario.DU);
                else if(!object.Equals(raccordoSorgente, null))
                    trattoID = net.AddTrattoQ(linkName, diramazione.Origine, strRecapitoDiramazione, 0);
                i3++;
            }

            // CICLO COLONNE 
            int i1 = 1;
            // Each enabled column with a valid recipient becomes a chain of zero-load segments. A
            // column whose recipient fails checkRecapito gets an error and no segments.
            while(i1<=component.getDataCount(418))
            {
                csiColonnaScarico colonna = (csiColonnaScarico)component.getObject(418, i1, false);
                if (colonna.Disabilitato) { i1++; continue; }
                linkName = colonna.getLinkName();

                if (!checkRecapito(colonna.Recapito))
                {
                    component.addError("Error: Il recapito della colonna." + colonna.Nome + " '" + colonna.Recapito + "' non esiste", colonna.csiType(), colonna.ID);
                    errors = true;
                }
                else
                    {
                    // Segment T i runs from node N i to node N i-1, in the same
                    // origin-then-recipient order used for branches, so flow descends towards N0.
                    // With 3 rows in set 400 this gives T1 from N1 to N0 and T2 from N2 to N1.
                    // With one row or none, no level segment is added.
                    for (int i = 1; i < data.Length; i++)
                    {
                        string strNodoMonte = linkName + "_N" + (i - 1).ToString();
                        string strNodoValle = linkName + "_N" + i.ToString();
                        string strTratto = linkName + "_T" + i.ToString();
                        trattoID = net.AddTrattoQ(strTratto, strNodoValle, strNodoMonte, 0);
                    }

                    // T0 drains N0 into the column's recipient. Its flow is later read as the
                    // column's result.
                    trattoID = net.AddTrattoQ(linkName + "_T0", linkName + "_N0", colonna.Recapito, 0);
                }
                i1++;
            }

            // CICLO COLLETTORI
            int i2 = 1;
            while(i2<=component.getDataCount(115))
            {
                csiCollettoreScarico collettore = (csiCollettoreScarico)component.getObject(115, i2, false);
                if (collettore.Disabilitato) { i2++; continue; }
                linkName = collettore.getLinkName();

                // Collector origins are checked with checkRecapito, so an unassigned origin is an
                // error here even though checkOrigine would accept it.
                if (!checkRecapito(collettore.Origine))
                {
                    component.addError("Error: La partenza del collettore." + collettore.Nome + " '" + collettore.Origine + "' non esiste", collettore.csiType(), collettore.ID);
                    errors = true;
                }
                if (!checkRecapito(collettore.Recapito))
                {
                    component.addError("Error: La destinazione del collettore." + collettore.Nome + " '" + collettore.Recapito + "' non esiste", collettore.csiType(), collettore.ID);
                    errors = true;
                }
                // The segment is added even after an error, but the error check below returns
                // before the network is used.
                trattoID = net.AddTrattoQ(linkName, collettore.Origine, collettore.Recapito, 0);
                i2++;
            }

            // On any error, the progress bar is completed and verifica records the failure. The
            // method returns with Calcolato still false, so no flow results are written.
            if (errors)
            {
                component.executeProcess = 100;
                verifica = "Impossibile effettuare il calcolo";
                component.addWarning(verifica);
                return component.messages;
            }
            component.executeProcess = 30;
            component.executeProcessLabel = "Calcolo rete";

            // Writes the network before and after CalculateQ, plus its log, to the temp folder
            // under names built from the active file name.
            net.report(component.getTempPath() + component.getActiveFileName(2) + "_netIn.dat", 0);
            net.CalculateQ();
            net.report(component.getTempPath() + component.getActiveFileName(2) + "_netOut.dat", 0);
            net.saveLog(component.getTempPath() + component.getActiveFileName(2) + "_net.log");

            component.executeProcess = 60;
            component.executeProcessLabel = "Calcolo portate";

            // Salvataggio dati per le diramazioni
            int i4 = 1;
            while(i4<=component.getDataCount(420))
            {
                csiDiramazioneScarico diramazione = (csiDiramazioneScarico)component.getObject(420, i4, false);
                if (diramazione.Disabilitato) { i4++; continue; }
                linkName = diramazione.getLinkName();
                // Branch flow is k × √Q of its segment: with k = 0.5 and Q = 16 the result is 2.0.
                diramazione.Qo = k * Math.Sqrt(net.getQTratto(linkName));
                i4++;
            }
            // Salvataggio dati per le colonne
            double Qtot = 0;
            int i5 = 1;
            while(i5<=component.getDataCount(418))
            {
                csiColonnaScarico colonna = (csiColonnaScarico)component.getObject(418, i5, false);
                if (colonna.Disabilitato) { i5++; continue; }
                linkName = colonna.getLinkName() + "_T0";
                // Uses the T0 segment, the one through which the column's N0 node drains into its
                // recipient. The column flows are also summed into Qtot for the message below.
                colonna.Qo = k * Math.Sqrt(net.getQTratto(linkName));   // in litri / sec
                Qtot = Qtot + colonna.Qo;
                i5++;
            }
            component.addMessage("Portata totale nelle colonne di scarico: " + Qtot.ToString("0.##") + " l/s");

            // Salvataggio dati per i collettori
            int i6 = 1;
            while (i6 <= component.getDataCount(115))
            {
                csiCollettoreScarico collettore = (csiCollettoreScarico)component.getObject(115, i6, false);
                if (collettore.Disabilitato) { i6++; continue; }
                linkName = collettore.getLinkName();
                // Same formula as for branches, divided by 1000: k = 0.5 and Q = 16 give 0.002.
                collettore.Qo = k * Math.Sqrt(net.getQTratto(linkName)) / 1000;
                // Qmax is the first element of the array returned by calcQmaxCollettore. It is
                // called with the fixed values 0.7 and 0.001 plus the collector's inner diameter
                // and calculated slope.
                collettore.setVar("Qmax", libf_QMeteoriche.calcQmaxCollettore(.7, collettore.diametroInterno, 0.001, collettore.pendenza_calc)[0]);
                i6++;
            }
            // Salvataggio dati per i pozzetti
            int i7 = 1;
            while (i7 <= component.getDataCount(116))
            {
                csiPozzettoFogna pozzetto = (csiPozzettoFogna)component.getObject(116, i7, false);
                if (pozzetto.Disabilitato) { i7++; continue; }
                // Reset first so that running the calculation again does not pile onto the
                // previous total. Qe then adds the Qo of every column and collector whose Recapito
                // text equals the pit's link name.
                pozzetto.Qe = 0;
                int k;
                for (k = 1; k <= component.getDataCount(418); k++)
                {
                    csiColonnaScarico colonna = (csiColonnaScarico)component.getObject(418, k, false);
                    if (colonna.Recapito.Equals(pozzetto.getLinkName())) pozzetto.Qe += colonna.Qo;
                }
                for (k = 1; k <= component.getDataCount(115); k++)
                {
                    csiCollettoreScarico collettore = (csiCollettoreScarico)component.getObject(115, k, false);
                    if (collettore.Recapito.Equals(pozzetto.getLinkName())) pozzetto.Qe += collettore.Qo;                                            
                }
                i7++;
            }
            component.executeProcess = 80;
            component.executeProcessLabel = "Verifica idraulica elementi";
            // VERIFICA ELEMENTI
            for (int d = 1; d < datasets.Length; d++)
            {
                for (int j = 1; j <= component.getDataCount(datasets[d-1]); j++)
                {
                    csiProduct el = (csiProduct)component.getObject(datasets[d - 1], j, false);
                    if (el.Disabilitato || el.csiType()==411 || el.csiType()==116) continue;
                    el.ExecuteAction(this, 1001, 0, 0, "");
                    csiVerifica verifica = (csiVerifica)el.getVerifica(0);
                    if (!object.Equals(verifica, null))
                        if (!verifica.bResult) component.addWarning("Warning: " + el.objectName() + "." + el.Nome + " " + verifica.status, el.csiType(), el.ID);
                }
            }


            component.executeProcess = 100;
            component.executeProcessLabel = "";

            if (component.getDataCount(datasets[4]) == 0)
                component.addWarning("Non sono presenti collettori nella rete di scarico");

            // Reports "verificato" or "verificato con warning" only when no error message exists.
            // When errors exist, verifica keeps its previous text and no final status is added,
            // but Calcolato is still set below.
            if (component.getCountMessages(csiObjectMsgLink.Tipo.error) == 0)
                if (component.getCountMessages(csiObjectMsgLink.Tipo.warning) == 0)
                {
                    component.addWarning("Impianto verificato");
                    verifica = "Impianto verificato";
                }
                else
                {
                    component.addWarning("Impianto verificato con warning");
                    verifica = "Impianto verificato con warning";
                }

            Calcolato = true;
            return component.messages;
        }

        /// <summary>
        /// Builds the template path as the output path plus the model extension without its first
        /// character, then "\object.Template.&lt;index&gt;.docx". For an extension ".xyz" and index
        /// 2 this is "xyz\object.Template.2.docx". Index 1 prints the calculation report, 2 the
        /// materials report, and 3 the conformity declaration; any other index prints nothing. The
        /// method always returns "".
        /// </summary>
        public override string printDocument(int index, string title, int mode)
        {
            csiActionCommand command = new csiActionCommand(component, this);

            string templatePath = component.getOutputPath();
            string template = templatePath + component.getModelExt().Substring(1) + "\\" + "object.Template." + index.ToString() + ".docx";

            // If the component has a first object in set 223, it is made the current object before
            // any printing starts.
            csiObject el = component.getObject(223, 1);
            if (el != null) component.setCurrentObject(el);

            switch (index)
            {
                case 1:
                    command.PrintProcess(title, printRelazioneCalcolo, template, mode);
                    break;
                case 2:
                    // Usage of the tipologie is refreshed before the materials report is
                    // generated.
                    component.UpdateUtilizzoTipologie();
                    command.PrintProcess(title, printRelazioneMateriali, template, mode);
                    break;
                case 3:
                    command.PrintProcess(title, printDichiarazioneConformità, template, mode);
                    break;
            }
            return "";
        }
        /// <summary>
        /// Fetches the first system object by its type code. If it has not been calculated, the
        /// user is asked to confirm, and "No" returns "". Mode 0 uses the configured view format
        /// (default pdf); other modes use the edit format (default docx). The template is filled in
        /// stages with progress updates. The output is copied to a name built from the active file
        /// plus ".Relazione di calcolo." and the extension, and the temporary output is deleted.
        /// </summary>
        public string printRelazioneCalcolo(string template, int mode)
        {
            csiImpiantoScaricoAcqueReflue impianto = (csiImpiantoScaricoAcqueReflue)component.getObject(805, 1);
            if (!impianto.Calcolato)
                if (!csiActionCommand.ShowQueryYesNo(component, this, "Impianto non calcolato. Proseguire?")) return "";

            component.UpdateUtilizzoTipologie();
            // The second refresh runs only when the component has a cmpTipologie object.
            if (component.cmpTipologie!=null)
                component.cmpTipologie.UpdateUtilizzoTipologie();

            csiPrintDocument pd = new csiPrintDocument(component, impianto.objectName(), 1);

            if (mode == 0)
                pd.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else pd.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

            string documentName = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione di calcolo." + pd.formatExt;
            pd.open(template);
            pd.setProcess(30);
            pd.testConditionalBlocks();
            pd.setProcess(50);
            pd.expandBlocks();
            pd.setProcess(60);
            pd.expandTables(true);
            pd.setProcess(80);
            pd.convertText();
            pd.trim();
            pd.setProcess(100);
            pd.close();
            // Copy overwrites an existing document of the same name. If the copy or the delete
            // throws, the caller gets the temporary output path instead of the final name.
            try
            {
                System.IO.File.Copy(pd.getOutput(), documentName, true);
                System.IO.File.Delete(pd.getOutput());
                return documentName;
            }
            catch
            {
                return pd.getOutput();
            }
        }

        /// <summary>
        /// Follows the same pipeline as printRelazioneCalcolo, but without the calculation check.
        /// Its document name ends in ".Relazione dei materiali.".
        /// </summary>
        public string printRelazioneMateriali(string template, int mode)
        {
            csiPrintDocument pd = new csiPrintDocument(component, "ImpiantoScaricoAcqueReflue", 1);

            if (mode == 0)
                pd.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else pd.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

            string documentName = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione dei materiali." + pd.formatExt;
            pd.open(template);
            pd.setProcess(30);
            pd.testConditionalBlocks();
            pd.setProcess(50);
            pd.expandBlocks();
            pd.setProcess(60);
            pd.expandTables(true);
            pd.setProcess(80);
            pd.convertText();
            pd.trim();
            pd.setProcess(100);
            pd.close();
            try
            {
                System.IO.File.Copy(pd.getOutput(), documentName, true);
                System.IO.File.Delete(pd.getOutput());
                return documentName;
            }
            catch
            {
                return pd.getOutput();
            }
        }
        /// <summary>
        /// Follows the same pipeline but leaves out the expandBlocks step. The document name ends
        /// in ".Dichiarazione di conformità.".
        /// </summary>
        public string printDichiarazioneConformità(string template, int mode)
        {
            csiPrintDocument pd = new csiPrintDocument(component, "DichiarazioneConformità", 1);

            if (mode == 0)
                pd.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else pd.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

            string documentName = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Dichiarazione di conformità." + pd.formatExt;
            pd.open(template);
            pd.setProcess(30);
            pd.testConditionalBlocks();
            pd.setProcess(50);
            pd.expandTables(true);
            pd.setProcess(80);
            pd.convertText();
            pd.trim();
            pd.setProcess(100);
            pd.close();
            try
            {
                System.IO.File.Copy(pd.getOutput(), documentName, true);
                System.IO.File.Delete(pd.getOutput());
                return documentName;
            }
            catch
            {
                return pd.getOutput();
            }
        }

        /// <summary>
        /// Only in Modello mode: each column reloads its coordinates, and any column left with
        /// fewer than two points is added to the schema again. In Schema mode nothing happens.
        /// </summary>
        public override void updateSchema(csiDrawMode mode)
        {
            if (Modalita.Equals("Modello"))
            {
                csiObject[] items = component.getObjects(418);
                if (items != null)
                {
                    foreach (csiObject i in items)
                    {
                        csiColonnaScarico colonna = (csiColonnaScarico)i;
                        colonna.coords = colonna.loadCoords(4);
                        if (colonna.coords.Length < 2)
                            csiColonnaScarico.addToSchema(component, colonna);
                    }
                }
            }
        }
    
        // PROPERTY AGGIUNTIVE
        [Description("Normativa")]
        [Category("A) Generale")]
        public string Normativa
        {
            // The value is produced through setVarS with "UNI EN 12056-2" as its default. There is
            // no setter, so the grid shows it read-only.
            get { return setVarS("Normativa", "UNI EN 12056-2"); }
        }
        [Description("Sistema")]
        [Category("A) Generale")]
        [TypeConverterAttribute(typeof(csiImpiantoScaricoAcqueReflue.objStringConverter))]
        [RefKey(1, "Sistema I;Sistema II;Sistema IV")]
        public string Sistema
        {
            get
            {
                return getCheckString("Sistema", _ListofSistema[0]);
            }
            set
            {
                setVar("Sistema", value);
            }
        }
        [Description("Sistema di ventilazione delle colonne")]
        [Category("A) Generale")]
        [TypeConverterAttribute(typeof(csiImpiantoScaricoAcqueReflue.objStringConverter))]
        [RefKey(1, "primaria;secondaria")]
        public string VentilazioneColonne
        {
            get
            {
                return getCheckString("VentilazioneColonne", _ListofVentilazioneColonne[0]);
            }
            // Choosing "primaria" also forces the branches to "senza ventilazione". Together with
            // the VentilazioneDiramazioni setter, this keeps primary column ventilation from being
            // paired with ventilated branches.
            set
            {
                setVar("VentilazioneColonne", value);
                if (value.Equals("primaria")) setVar("VentilazioneDiramazioni", "senza ventilazione");
            }
        }
        [Description("Sistema di ventilazione delle diramazioni")]
        [Category("A) Generale")]
        [TypeConverterAttribute(typeof(csiImpiantoScaricoAcqueReflue.objStringConverter))]
        [RefKey(1, "senza ventilazione;con ventilazione")]
        public string VentilazioneDiramazioni
        {
            get
            {
                return getCheckString("VentilazioneDiramazioni", _ListofVentilazioneDiramazioni[0]);
            }
            set
            {
                // While the columns are "primaria", a request for "con ventilazione" is silently
                // ignored, so the columns must be switched to "secondaria" first.
                if (value.Equals("con ventilazione") && VentilazioneColonne.Equals("primaria")) return;
                setVar("VentilazioneDiramazioni", value);
            }
        }
        [Description("Tipo di raccordo utilizzato nelle colonne ")]
        [Category("A) Generale")]
        [TypeConverterAttribute(typeof(csiImpiantoScaricoAcqueReflue.objStringConverter))]
        [RefKey(1, "braga a squadra;braga ad angolo")]
        public string RaccordoColonne
        {
            get
            {
                return getCheckString("RaccordoColonne", _ListofRaccordiColonne[0]);
            }
            set
            {
                setVar("RaccordoColonne", value);
            }
        }
        [Description("Grado di riempimento collettori")]
        [DisplayName("Grado di riempimento collettori")]
        [Category("A) Generale")]
        [TypeConverterAttribute(typeof(csiImpiantoScaricoAcqueReflue.objStringConverter))]
        public string GradoRiempCollettori
        {
            // Unlike the other dropdown properties, the getter passes no default from the list.
            get 
            { 
                return getVarS("GradoRiempCollettori"); 
            }
            set 
            { 
                // Any change of value marks the system as not verified, so an earlier result no
                // longer reads as current.
                if(!value.Equals(getVar("GradoRiempCollettori"))) 
                    verifica = "Impianto non verificato";
                setVar("GradoRiempCollettori", value); 
                csiCollettoreScarico.coeffRiemp = Convert.ToDouble(value);
            }
        }
        [Description("Numero di colonne di scarico")]
        [Category("E) Elementi")]
        public int Fecali
        {
            // Counts every record in the column set, disabled ones included, and stores the count
            // through setVarI.
            get { return setVarI("Fecali", component.getDataCount(418)); }
        }
        [Description("Lunghezza delle diramazioni")]
        [Category("E) Elementi")]
        [SdM(uSdM.m, uSdM.ft)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Diramazioni
        {
            get
            {
                // Uses the second element of the statistics array for lunghezza_calc, divided by
                // 100. When the array is null or shorter than two elements, the value is 0.
                double[] vals = component.getStatisticData2(420, "lunghezza_calc");
                if (!object.Equals(vals, null) && vals.Length > 1) return setVarD("Diramazioni", (vals[1]) / 100.0);
                return setVarD("Diramazioni", 0);
            }
        }
        [Description("Numero di sanitari")]
        [Category("E) Elementi")]
        public int Sanitari
        {
            get { return setVarI("Sanitari", component.getDataCount(411)); }
        }
        [Description("Numero di WC")]
        [Category("E) Elementi")]
        public int WC
        {
            // Counts fixtures whose Tipo starts with "WC", the same prefix rule getIdrosanitario
            // applies to references.
            get { return setVarI("WC", component.getDataCount(411, "Tipo LIKE 'WC%'")); }
        }
        [Description("Numero di lavabi")]
        [Category("E) Elementi")]
        public int Lavabi
        {
            get { return setVarI("Lavabi", component.getDataCount(411, "Tipo LIKE 'Lavabo%'")); }
        }
        [Description("Lunghezza dei collettori")]
        [Category("E) Elementi")]
        [SdM(uSdM.m, uSdM.ft)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Collettori
        {
            get
            {
                double[] vals = component.getStatisticData2(115, "lunghezza_calc");
                // Same statistic as Diramazioni but taken from the collector set, with no division
                // applied.
                if (!object.Equals(vals, null) && vals.Length > 1) return setVarD("Collettori", (vals[1]));
                return setVarD("Collettori", 0);
            }
        }
        [Description("Numero di pozzetti")]
        [Category("E) Elementi")]
        public int Pozzetti
        {
            get { return setVarI("Pozzetti", component.getDataCount(116)); }
        }
        [Description("Coeff. K di frequenza [0.5-1.2]")]
        [Category("D) Calcolo")]
        [DisplayName("Coeff.frequenza")]
        [Position(0, 1)]
        public double k
        {
            // calculate multiplies the square root of each segment flow by this value. The getter
            // and setter apply no range limits themselves.
            get { 
                return getVarD("k"); 
            }
            set { 
                setVar("k", value); 
            }
        }
        [Description("Verifica elementi")]
        [Category("D) Calcolo")]
        [DisplayName("Verifica")]
        [Position(0, 1)]
        public string verifica
        {
            get {
                // A stored "0" or an empty string reads as "non disponibile". calculate and the
                // GradoRiempCollettori setter write the other texts.
                string vl = getVarS("verifica");
                if (vl.Equals("0") || vl.Equals("")) return "non disponibile";
                return vl;
            }
            set { 
                setVar("verifica", value); 
            }
        }
    }
}
