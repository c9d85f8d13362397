/*
 * Computes millesimi (thousandths) for rooms, external areas and units under several named tables,
 * each with its own rule. Callers fill tabs, unita, vani and aree through the add methods, then
 * call calc. For each table, calc first takes table-wide sums from getMillTotali, then assigns
 * millesimi to rooms, then areas, then units, and appends a copy of each to vaniM or unitaM. Which
 * tables an item belongs to comes from space-separated name lists, and a room or area can adjust
 * its unit's list with mergeList. Unit references are 1-based positions in unita.
 */
using System.Collections.Generic;
using System;
using System.Linq;

namespace selbeZa
{
    public class TabMil
    {
        /// <summary>
        /// A table definition. tipo decides which of the other fields calc reads, and each set
        /// method writes tipo together with its own fields.
        /// </summary>
        public class ctab
        {
            public string name;
            public int tipo; // 0=Proprietà, 1=Condizionamento, 2=Scala/Ascensore, 3=Combinata
            public bool coeffUnità, coeffVano;
            /// <summary>
            /// These are whole-number percentages, divided by 100 where calc uses them.
            /// </summary>
            public double percSupInterna, percSupRad, percVolume, percDistImpianto, percProp, percHSuolo;
            public string pianoEscluso;
            /// <summary>
            /// tab1 and tab2 are 1-based positions in TabMil.tabs. A combined table only adds
            /// anything when both are greater than 0.
            /// </summary>
            public int tab1, tab2;
            public double percTab1, percTab2;
            /// <summary>
            /// Reference height. Only units whose quota_pc lies above it add their height
            /// difference to the table's sums.
            /// </summary>
            public double quota_ScalaAscensore = 0;
            public ctab(string name) { this.name = name; }
            public void setProp(bool coeffUnità, bool coeffVano)
            {
                tipo = 0;
                this.coeffUnità = coeffUnità; this.coeffVano = coeffVano;
            }
            public void setCond(double percSupRad, double percVolume, double percDistImpianto, double percSupInterna) { tipo = 1; this.percSupRad = percSupRad; this.percVolume = percVolume; this.percDistImpianto = percDistImpianto; this.percSupInterna = percSupInterna; }
            public void setAsc(bool coeffUnità, bool coeffVano, double percProp, double percHSuolo, string pianoEscluso, double quota) { tipo = 2; this.coeffUnità = coeffUnità; this.coeffVano = coeffVano; this.percProp = percProp; this.percHSuolo = percHSuolo; this.pianoEscluso = pianoEscluso; this.quota_ScalaAscensore = quota; }
            public void setComb(int tab1, double percTab1, int tab2, double percTab2) { tipo = 3; this.tab1 = tab1; this.percTab1 = percTab1; this.tab2 = tab2; this.percTab2 = percTab2; }
        }
        /// <summary>
        /// One unit. An external unit (bExtern true) carries its surfaces and volume as given. For
        /// an internal unit, calc overwrites those totals with the sums of its rooms and areas.
        /// </summary>
        public class cunita
        {
            public string name;      // Nome dell'unità
            public double coeff;     // Coefficiente
            public string tabs;      // Tabelle associate all'unità
            public double SupInterna;
            public double SupVirtuale;
            public double SupRadiante; // Superficie utile ai fini del riscaldamento/raffrescamento
            public double Volume;      // Volume totale delle stanze
            public double quota_pc;  // Quota del pavimento
            public double millesimi; // Millesimi assegnati all'unità
            public string tab;       // Tabella di riferimento
            public bool bExtern;
            public double dist_impianto;
            public string piano = "";
            /// <summary>
            /// Two-argument form: builds an external unit with coeff 1 and zero surfaces until the
            /// caller sets them.
            /// </summary>
            public cunita(string name, string tabs) { this.name = name; this.tabs = tabs; coeff = 1; bExtern = true; }
            public cunita(string name, double coeff, string tabs, double quota_pc, string piano, double dist_impianto) { this.name = name; this.coeff = coeff; this.tabs = tabs; this.quota_pc = quota_pc; this.bExtern = false; this.piano = piano; this.dist_impianto = dist_impianto; }
            /// <summary>
            /// Field-by-field copy, used to freeze a unit's values for one table in unitaM and in
            /// addUnità.
            /// </summary>
            public cunita(cunita unita)
            {
                name = unita.name;
                coeff = unita.coeff;
                tabs = unita.tabs;
                SupVirtuale = unita.SupVirtuale;
                SupRadiante = unita.SupRadiante;
                Volume = unita.Volume;
                quota_pc = unita.quota_pc;
                millesimi = unita.millesimi;
                tab = unita.tab;
                bExtern = unita.bExtern;
                piano = unita.piano;
                dist_impianto = unita.dist_impianto;
                SupInterna = unita.SupInterna;
            }
        }
        /// <summary>
        /// One room of a unit. Its millesimi and tab are overwritten on each table calc processes,
        /// so per-table values survive only in the copies kept in vaniM.
        /// </summary>
        public class cvano
        {
            public string name;    // Nome del vano
            public string tipo;    // Tipo di vano (es.: "Stanza", "Bagno")
            public string uname;   // Nome che identifica l'unità associata
            /// <summary>
            /// 1-based position in TabMil.unita. getMillTotali and calc read unita[unita - 1], so a
            /// value of 0 throws.
            /// </summary>
            public int unita;      // Indice dell'unità associata
            public double coeff;   // Coefficiente del vano
            public double sup;     // Superficie totale del vano
            public double volume;  // Volume totale del vano
            public double supRad; // Superficie utile per il riscaldamento/raffrescamento
            public string tabs;    // Tabelle associate al vano
            public double millesimi; // Millesimi assegnati al vano
            public string tab;       // Tabella di riferimento
            public string piano;
            // Costruttori
            public cvano(string name, string tipo, string uname, int unita, double coeff, double sup, double volume, double supRad, string tabs, string piano)
            {
                this.name = name;
                this.tipo = tipo;
                this.uname = uname;
                this.unita = unita;
                this.coeff = coeff;
                this.sup = sup;
                this.volume = volume;
                this.supRad = supRad;
                this.tabs = tabs;
                this.piano = piano;
            }
            public cvano(cvano vano)
            {
                this.name = vano.name;
                this.tipo = vano.tipo;
                this.uname = vano.uname;
                this.unita = vano.unita;
                this.coeff = vano.coeff;
                this.sup = vano.sup;
                this.volume = vano.volume;
                this.supRad = vano.supRad;
                this.tabs = vano.tabs;
                this.millesimi = vano.millesimi;
                this.tab = vano.tab;
                this.piano = vano.piano;
            }
            /// <summary>
            /// Turns an area into a room for vaniM. volume and supRad stay 0 and piano is not set.
            /// </summary>
            public cvano(carea_esterna area)
            {
                this.name = area.name;
                this.tipo = area.tipo;
                this.uname = area.uname;
                this.unita = area.unita;
                this.coeff = area.coeff;
                this.sup = area.sup;
                this.tabs = area.tabs;
                this.millesimi = area.millesimi;
                this.tab = area.tab;
            }
            /// <summary>
            /// For example, coeff 0.8 and sup 20 give 16.
            /// </summary>
            public double getSupVirtuale()
            {
                return coeff * sup;
            }
            /// <summary>
            /// Only a tipo exactly equal to "Balcone" (case-sensitive) counts as not interior. A
            /// null tipo throws here.
            /// </summary>
            public bool isInterno()
            {
                return !tipo.Equals("Balcone");
            }
        }
        /// <summary>
        /// An outdoor area tied to a unit. It takes part in property and combined tables but has no
        /// volume or radiant surface.
        /// </summary>
        public class carea_esterna
        {
            public string name;
            public string tipo;
            public string uname;
            public int unita;
            public double coeff;
            public double sup;
            public string tabs;
            public double millesimi;
            public string tab;
            public carea_esterna(string name, string tipo, string uname, int unita, double coeff, double sup, string tabs) { this.name = name; this.tipo = tipo; this.uname = uname; this.unita = unita; this.coeff = coeff; this.sup = sup; this.tabs = tabs; }
            public carea_esterna(carea_esterna area)
            {
                this.name = area.name;
                this.tipo = area.tipo;
                this.uname = area.uname;
                this.unita = area.unita;
                this.coeff = area.coeff;
                this.sup = area.sup;
                this.tabs = area.tabs;
                this.millesimi = area.millesimi;
                this.tab = area.tab;
            }
            public double getSupVirtuale()
            {
                return coeff * sup;
            }
        }

        // Liste pubbliche per memorizzare tabelle, unità, vani, aree esterne e versioni modificate
        public List<ctab> tabs;
        public List<cunita> unita;
        public List<cvano> vani;
        public List<carea_esterna> aree;
        /// <summary>
        /// vaniM and unitaM collect one copy per item per table, in the order calc processes them.
        /// Nothing in this class clears them.
        /// </summary>
        public List<cvano> vaniM;
        public List<cunita> unitaM;

        // Costruttore: inizializza tutte le liste vuote
        public TabMil()
        {
            tabs = new List<ctab>();
            unita = new List<cunita>();
            vani = new List<cvano>();
            aree = new List<carea_esterna>();
            vaniM = new List<cvano>();
            unitaM = new List<cunita>();
        }

        // Metodo per aggiungere una tabella basata sulla proprietà
        public void addTabellaProprietà(string name, bool cUnità, bool cVano)
        {
            ctab tab = new ctab(name);
            tab.setProp(cUnità, cVano);
            tabs.Add(tab);
        }

        // Metodo per aggiungere una tabella basata sul condizionamento
        public void addTabellaCondizionamento(string name, double percRad, double percVol, double percImpianto, double percSupInterna)
        {
            ctab tab = new ctab(name);
            tab.setCond(percRad, percVol, percImpianto, percSupInterna);
            tabs.Add(tab);
        }

        // Metodo per aggiungere una tabella basata su ascensore/scala
        public void addTabellaScalaAscensore(string name, bool cUnità, bool cVano, double percProp, double percHSuolo, string pianoEscluso, double quota)
        {
            ctab tab = new ctab(name);
            tab.setAsc(cUnità, cVano, percProp, percHSuolo, pianoEscluso, quota);
            tabs.Add(tab);
        }
        public void addTabellaCombinata(string name, int tab1, double percTab1, int tab2, double percTab2)
        {
            ctab tab = new ctab(name);
            tab.setComb(tab1, percTab1, tab2, percTab2);
            tabs.Add(tab);
        }
        // Metodo per trovare l'indice di un'unità per nome
        public int findUnità(string nome)
        {
            // Returns the 1-based position expected by the unita fields of cvano and
            // carea_esterna, or 0 when no name matches. The first match wins.
            for (int i = 1; i <= unita.Count; i++)
            {
                cunita unit = unita[i - 1];
                if (unit.name.Equals(nome)) return i;
            }
            return 0; // Restituisce 0 se l'unità non viene trovata
        }

        // Metodo per ottenere il numero di vani associati a un'unità
        public int getCountVani(int ui)
        {
            int count = 0;
            foreach (cvano vano in vani)
            {
                // ui is compared with the 1-based unita field of each room.
                if (vano.unita == ui) count++;
            }
            return count;
        }

        // Aggiunge una nuova unità alla lista (versione semplificata)
        public int addUnità(string name, double coeff, string tabelle, double quota_pc, string piano, double dist_impianto)
        {
            unita.Add(new cunita(name, coeff, tabelle, quota_pc, piano, dist_impianto)); // Inserisce una nuova unità nella lista
            // Because the add goes at the end, this count is also the new unit's 1-based index,
            // ready to pass as unita to addVano.
            return unita.Count; // Restituisce il numero totale di unità dopo l'aggiunta
        }
        // Aggiunge una nuova unità con dettagli aggiuntivi
        public void addUnità(string name, double coeff, string tabelle, double SupVirtuale, double SupRadiante, double Volume, double quota_pc, string piano, double dist_impianto, double SupInterna)
        {
            // This overload creates an internal unit (bExtern false) with preset totals. calc
            // replaces those totals for any table the unit lists.
            cunita uni = new cunita(name, coeff, tabelle, quota_pc, piano, dist_impianto);

            uni.SupVirtuale = SupVirtuale; // Assegna la superficie virtuale all'unità
            uni.SupRadiante = SupRadiante; // Assegna la superficie radiante
            uni.Volume = Volume;           // Assegna il volume dell'unità
            uni.SupInterna = SupInterna;
            unita.Add(new cunita(uni));         // Aggiunge l'unità modificata alla lista principale
        }
        // Aggiunge un nuovo vano alla lista dei vani
        public void addVano(string name, string tipo, string uname, int unita, double coeff, double sup, double volume, double supRad, string tabelle, string piano)
        {
            vani.Add(new cvano(name, tipo, uname, unita, coeff, sup, volume, supRad, tabelle, piano)); // Inserisce il vano nella lista dei vani
        }

        // Aggiunge una nuova area esterna alla lista delle aree
        public void addAreaEsterna(string name, string tipo, string uname, int unita, double coeff, double sup, string tabelle)
        {
            aree.Add(new carea_esterna(name, tipo, uname, unita, coeff, sup, tabelle)); // Inserisce l'area esterna nella lista corrispondente
        }

        // Recupera una tabella specificata per nome
        public ctab getTab(string tabName)
        {
            // Returns the first table with that name, or null. getMillTotali guards against null
            // before reading quota_ScalaAscensore.
            ctab tabella = null; // Variabile per memorizzare la tabella trovata
            foreach (ctab tab in tabs)
                if (tab.name.Equals(tabName)) return tab; // Ritorna la tabella se il nome corrisponde
            return tabella; // Ritorna null se non trovata
        }
        // Calcola i millesimi totali per unità e vani
        public double[] getMillTotali(string tabName, string uName)
        {
            List<string> names = new List<string>();
            ctab tab = getTab(tabName);
            double[] mill = new double[11];

            // Calcolo millesimi per i vani
            foreach (cvano vano in vani)
            {
                cunita unit = unita[vano.unita - 1];
                // An empty uName means the whole building. Otherwise only this unit's rooms count,
                // which is how calc gets one unit's sums.
                if (!uName.Equals("") && !unit.name.Equals(uName)) continue;
                string tabs = mergeList(unit.tabs, vano.tabs);
                string[] tabList = tabs.Split(' ');
                if (!Enumerable.Contains(tabList, tabName)) continue;

                mill[0] += vano.sup; // Superficie totale
                mill[1] += vano.getSupVirtuale(); // Superficie virtuale totale
                mill[2] += vano.sup * unit.coeff; // Superficie virtuale totale
                mill[3] += vano.getSupVirtuale() * unit.coeff;// Superficie virtuale totale
                mill[4] += vano.volume; // Volume totale
                mill[5] += vano.supRad; // Superficie utile ai fini del riscaldamento/raffrescamento
                mill[6] += 0;
                mill[7] += vano.millesimi;
                // A unit with several rooms adds its height difference only once. Its name goes
                // into names after the add, and existsString is checked against names first.
                if ((tab != null) && unit.quota_pc > tab.quota_ScalaAscensore)
                {
                    if (!ExtStrings.existsString(unit.name, names.ToArray()))
                    {
                        mill[8] += Math.Abs(unit.quota_pc - tab.quota_ScalaAscensore);
                        names.Add(unit.name);
                    }
                }
                // Somma la superficie interna dei vani non balcone
                if (vano.isInterno()) mill[10] += vano.sup;

            }
            // Calcolo millesimi per aree esterne
            foreach (carea_esterna area in aree)
            {
                cunita unit = unita[area.unita - 1];
                if (!uName.Equals("") && !unit.name.Equals(uName)) continue;
                string tabs = mergeList(unit.tabs, area.tabs);
                string[] tabList = tabs.Split(' ');
                if (!Enumerable.Contains(tabList, tabName)) continue;

                mill[0] += area.sup;
                mill[1] += area.getSupVirtuale();
                mill[2] += area.sup * unit.coeff; // Superficie virtuale totale
                mill[3] += area.getSupVirtuale() * unit.coeff;// Superficie virtuale totale
                mill[4] += 0; // Non considera il volume
                mill[5] += 0;
                mill[6] += 0;
                mill[7] += area.millesimi;
            }

            // names is emptied so the external-unit loop tracks its own units, which go to slot 6
            // instead of slot 8.
            names.Clear();
            // Calcolo millesimi per unità esterne (terrazze, giardini, ecc.)
            foreach (cunita uv in unita)
            {
                // Internal units are already counted through their rooms above, so only external
                // units add their own stored totals here.
                if (!uv.bExtern) continue;

                if (!uName.Equals("") && !uv.name.Equals(uName)) continue;
                string tabs = uv.tabs;

                string[] tabList = tabs.Split(' ');
                if (!Enumerable.Contains(tabList, tabName)) continue;

                mill[0] += 0; // Non considera la superficie
                // Considera le superfici virtuali, quelle destinate al condizionamento e i volumi
                mill[1] += uv.SupVirtuale;
                mill[2] += 0; // Superficie virtuale totale
                mill[3] += 0;// Superficie virtuale totale
                mill[4] += uv.Volume;
                mill[5] += uv.SupRadiante;
                if ((tab != null) && uv.quota_pc > tab.quota_ScalaAscensore)
                {
                    if (!ExtStrings.existsString(uv.name, names.ToArray()))
                    {
                        mill[6] += Math.Abs(uv.quota_pc - tab.quota_ScalaAscensore);
                        names.Add(uv.name);
                    }
                }
                mill[7] += uv.millesimi;
                mill[9] += uv.dist_impianto;
            }
            // Every unit listing the table, internal or external, adds its dist_impianto once.
            // Rooms contribute nothing to slot 9.
            foreach (cunita unit in unita)
            {
                if (!uName.Equals("") && !unit.name.Equals(uName)) continue;
                string tabs = unit.tabs;

                string[] tabList = tabs.Split(' ');
                if (!Enumerable.Contains(tabList, tabName)) continue;
                mill[9] += unit.dist_impianto;
            }
            return mill;
        }

        // Metodi di supporto per ottenere valori millesimali specifici
        public double getMillSup(double[] millTotali) { return millTotali[0]; }
        public double getMillSupVirtuale(double[] millTotali) { return millTotali[1]; }
        public double getMillSupVirtualeUnita(double[] millTotali) { return millTotali[2]; }
        public double getMillSupVirtualeVani(double[] millTotali) { return millTotali[3]; }
        public double getMillVolumi(double[] millTotali) { return millTotali[4]; }
        public double getMillSupRad(double[] millTotali) { return millTotali[5]; }
        public double getMillCond(double[] millTotali) { return millTotali[2]; }
        public double getMillScala(double[] millTotali) { return millTotali[6]; }
        public double getMillAsc(double[] millTotali) { return millTotali[6]; }
        public double getMillPropUV(double[] millTotali) { return millTotali[3]; }
        public double getMillPropV(double[] millTotali) { return millTotali[1]; }
        public double getMillPropU(double[] millTotali) { return millTotali[2]; }
        public double getMillVano(double[] millTotali) { return millTotali[7]; }
        public double getMillQuota_pc(double[] millTotali) { return millTotali[8]; }
        public double getMillDistImpianto(double[] millTotali) { return millTotali[9]; }
        public double getMillSupInterna(double[] millTotali) { return millTotali[10]; }
        // Recupera un vano modificato per nome e tabella
        public cvano getVanoM(string nome, string tab)
        {
            foreach (cvano vano in vaniM)
                if (vano.name.Equals(nome) && vano.tab.Equals(tab)) return vano;
            return null;
        }

        // Metodo principale per il calcolo dei millesimi
        public void calc()
        {
            // Itera su tutte le tabelle per calcolare millesimi
            for (int ti = 1; ti <= tabs.Count; ti++)
            {
                ctab tab = tabs[ti - 1];
                // Building-wide sums for this table, taken before any millesimi of this table are
                // written. Slot 7 therefore still holds earlier values.
                double[] MT = getMillTotali(tab.name, "");
                Log.add("-TABELLA: " + tab.name + " millSup=" + MT[0].ToString("0.##")+" millQuota_pc="+MT[8].ToString("0.##"));
                // Calcolo millesimi vani
                Log.add(" -CALCOLO MILLESIMI VANI n°" + vani.Count.ToString());
                // Scale or elevator tables skip rooms entirely, so their rooms keep whatever
                // millesimi the last table gave them.
                if (tab.tipo != 2)
                {
                    for (int ui = 1; ui <= vani.Count; ui++)
                    {
                        cvano vano = vani[ui - 1];
                        cunita unit = unita[vano.unita - 1];
                        Log.add("Vano: " + vano.name + " unità: " + unit.name);
                        // Both lists empty means mergeList would return an empty string, so the
                        // room cannot belong to any table.
                        if (unit.tabs.Equals("") && vano.tabs.Equals("")) continue;
                        string abbin = mergeList(unit.tabs, vano.tabs);
                        string[] abbins = abbin.Split(' ');
                        if (!Enumerable.Contains(abbins, tab.name))
                        {
                            Log.add("Vano escluso perchè non incluso nella tabella");
                            continue;
                        }
                        // Example with both flags set: sup 20, room coeff 0.8, unit coeff 1.1
                        // gives 17.6, and with slot 3 at 176 the room gets 17.6 / 176 * 1000 =
                        // 100. If neither flag is set, millesimi is left unchanged. A zero total
                        // makes the double division give Infinity or NaN.
                        if (tab.tipo == 0)
                        {
                            if (tab.coeffUnità && tab.coeffVano) vano.millesimi = vano.getSupVirtuale() * unit.coeff / getMillPropUV(MT) * 1000;
                            else if (tab.coeffUnità) vano.millesimi = vano.sup * unit.coeff / getMillPropU(MT) * 1000;
                            else if (tab.coeffVano) vano.millesimi = vano.getSupVirtuale() / getMillPropV(MT) * 1000;
                            Log.add("  millesimi=" + vano.millesimi.ToString("0.##"));
                        }
                        else if (tab.tipo == 1)
                        {
                            double valVol = getMillVolumi(MT);
                            double valSupRad = getMillSupRad(MT);
                            double valDistImp = getMillDistImpianto(MT);
                            double valSupInt = getMillSupInterna(MT);
                            // Each non-zero total adds a weighted share. For example, percVolume
                            // 50, room volume 60 and total volume 600 add 0.5 * 60 / 600 * 1000 =
                            // 50.
                            vano.millesimi = 0;
                            if (valVol != 0) vano.millesimi += tab.percVolume / 100 * vano.volume / valVol * 1000;
                            if (valSupRad != 0) vano.millesimi += tab.percSupRad / 100 * vano.supRad / valSupRad * 1000;
                            // The unit's dist_impianto is applied to each of its rooms, so a unit
                            // with three rooms gets this term three times.
                            if (valDistImp != 0) vano.millesimi += tab.percDistImpianto / 100 * unit.dist_impianto / valDistImp * 1000;
                            if ((valSupInt != 0) && (vano.isInterno())) vano.millesimi += tab.percSupInterna / 100 * vano.sup / valSupInt * 1000;
                            Log.add("  millesimiVolumi=" + valVol.ToString("0.##"));
                            Log.add("  millesimiSupRadiante=" + valSupRad.ToString("0.##"));
                            Log.add("  millesimiDistImpianto=" + valDistImp.ToString("0.##"));
                            Log.add("  millesimiSupInterna=" + valSupInt.ToString("0.##"));
                            Log.add("  millesimi=" + vano.millesimi.ToString("0.##"));

                        }
                        else if (tab.tipo == 3) // Unione delle stanze di 2 tabelle
                        {
                            // The room's value becomes percTab1% of its stored value under table
                            // tab1 plus percTab2% of its value under tab2. A missing copy
                            // contributes 0.
                            if ((tab.tab1 > 0) && (tab.tab2 > 0))
                            {
                                // MillesimiV1+MillesimiV2
                                cvano vanoT1 = getVanoM(vano.name,tabs[tab.tab1-1].name);
                                cvano vanoT2 = getVanoM(vano.name, tabs[tab.tab2 - 1].name);
                                vano.millesimi = 0;
                                if (!object.Equals(vanoT1, null)) vano.millesimi += tabs[ti-1].percTab1 / 100 * vanoT1.millesimi;
                                if (!object.Equals(vanoT2, null)) vano.millesimi += tabs[ti - 1].percTab2 / 100 * vanoT2.millesimi;
                            }
                        }
                        vano.tab = tab.name;
                        // Snapshot taken after millesimi is set, so vaniM keeps this table's value
                        // even when later tables overwrite the room.
                        vaniM.Add(new cvano(vano));
                    }
                }

                Log.add(" -CALCOLO MILLESIMI AREE n°" + aree.Count.ToString());
                // calcolo dei millesimi delle aree circostanti all'unità, verande, balconi, tettoie ecc..
                for (int ai = 1; ai <= aree.Count; ai++)
                {
                    carea_esterna area = aree[ai - 1];
                    cunita unit = unita[area.unita - 1];
                    // Areas run for every tipo, but only tipo 0 and 3 assign millesimi. Under tipo
                    // 1 or 2 the area keeps its previous value and is still copied into vaniM
                    // under this table's name.
                    if (unit.tabs.Equals("") && area.tabs.Equals("")) continue;
                    string abbin = mergeList(unit.tabs, area.tabs);
                    string[] abbins = abbin.Split(' ');
                    if (!Enumerable.Contains(abbins, tab.name)) continue;
                    if (tab.tipo == 0)
                    {
                        if (tab.coeffUnità && tab.coeffVano) area.millesimi = area.getSupVirtuale() * unit.coeff / getMillPropUV(MT) * 1000;
                        else if (tab.coeffUnità) area.millesimi = area.sup * unit.coeff / getMillPropU(MT) * 1000;
                        else if (tab.coeffVano) area.millesimi = area.getSupVirtuale() / getMillPropV(MT) * 1000;
                    }
                    else if (tab.tipo == 3) // Unione delle stanze di 2 tabelle
                    {
                        if ((tab.tab1 > 0) && (tab.tab2 > 0))
                        {
                            // MillesimiV1+MillesimiV2
                            cvano vanoT1 = getVanoM(area.name, tabs[tab.tab1 - 1].name);
                            cvano vanoT2 = getVanoM(area.name, tabs[tab.tab2 - 1].name);
                            area.millesimi = 0;
                            if (!object.Equals(vanoT1, null)) area.millesimi += tabs[ti-1].percTab1 / 100 * vanoT1.millesimi;
                            if (!object.Equals(vanoT2, null)) area.millesimi += tabs[ti - 1].percTab2 / 100 * vanoT2.millesimi;
                        }
                    }

                    area.tab = tab.name;
                    vaniM.Add(new cvano(area)); // Aggiunge l'area alla lista dei vani modificati
                }

                Log.add(" -CALCOLO MILLESIMI UNITA' n°" + unita.Count.ToString());
                // Calcolo millesimi unità
                double millissimiTotali = 0; // Accumula il totale dei millesimi
                for (int ui = 1; ui <= unita.Count; ui++)
                {
                    cunita unit = unita[ui - 1];
                    // Only the unit's own list is checked, so a room that joins a table with "+"
                    // does not bring its unit in.
                    if (unit.tabs.Equals("")) continue;
                    string[] uni = unit.tabs.Split(' ');
                    if (!Enumerable.Contains(uni, tab.name)) continue;

                    unit.tab = tab.name;

                    {

                        if (!unit.bExtern)
                        {
                            // V holds the same sums restricted to this unit. Because rooms and
                            // areas already carry this table's millesimi, V[7] is the unit's
                            // share.
                            double[] V = getMillTotali(tab.name, unit.name);
                            if (tab.tipo == 0) // Calcolo per tabelle di proprietà
                            {
                                unit.SupVirtuale = getMillSupVirtualeVani(V);
                                unit.SupRadiante = getMillSupRad(V);
                                unit.Volume = getMillVolumi(V);
                                unit.dist_impianto = getMillDistImpianto(V);
                                unit.millesimi = getMillVano(V);
                                unit.SupInterna = getMillSupInterna(V);
                                millissimiTotali += unit.millesimi;
                            }
                            else if (tab.tipo == 1) // Calcolo per tabelle di condizionamento
                            {
                                unit.SupInterna = getMillSupInterna(V);
                                unit.SupVirtuale = getMillSupVirtualeVani(V);
                                unit.SupRadiante = getMillSupRad(V);
                                unit.Volume = getMillVolumi(V);
                                unit.dist_impianto = getMillDistImpianto(V);
                                unit.millesimi = getMillVano(V);
                                millissimiTotali += unit.millesimi;
                            }
                            else if (tab.tipo == 2) // Calcolo per tabelle di ascensore/scala
                            {
                                // Example: percProp 50, unit sum 200 out of 1000, percHSuolo 50,
                                // height difference 6 out of a slot-8 total of 30, giving 100 +
                                // 100 = 200. A unit on pianoEscluso keeps its previous millesimi.
                                if (!unit.piano.Equals(tab.pianoEscluso)) unit.millesimi = tab.percProp / 100 * getMillVano(V) / getMillVano(MT) * 1000
                                                + tab.percHSuolo / 100 * Math.Abs(unit.quota_pc - tab.quota_ScalaAscensore) / getMillQuota_pc(MT) * 1000;

                            }
                            else if (tab.tipo == 3) // Unione delle stanze di 2 tabelle
                            {
                                unit.SupVirtuale = getMillSupVirtualeVani(V);
                                unit.SupRadiante = getMillSupRad(V);
                                unit.Volume = getMillVolumi(V);
                                unit.dist_impianto = getMillDistImpianto(V);
                                unit.millesimi = getMillVano(V);
                                millissimiTotali += unit.millesimi;
                            }
                        }
                        else
                        {
                            // unità esterne come giardini, parcheggi
                            MT = getMillTotali(tab.name, "");
                            // The divisor, slot 1, includes the coeff-weighted surfaces of rooms
                            // and areas as well as external units.
                            unit.millesimi = unit.SupVirtuale / getMillSupVirtuale(MT) * 1000;
                        }
                        // Copy taken after unit.tab and millesimi are set, including units on
                        // pianoEscluso whose millesimi was not recomputed.
                        unitaM.Add(new cunita(unit));
                    }
                }
                Log.add("  -millesimi totali unità=" + millissimiTotali.ToString("0.##"));
            }
        }

            // Funzione per combinare due liste, escludendo elementi preceduti da "-" e aggiungendo quelli preceduti da "+"
            public static string mergeList(string list1, string list2)
            {
                string result = "";
                string[] l = list1.Split(' ');
                string[] c = list2.Split(' ');
                // Splitting an empty string yields one empty entry, so this guard keeps an empty
                // name out of the result.
                if (list1.Length > 0)
                    for (int i = 1; i <= l.Length; i++)
                    {
                        if (!Enumerable.Contains(c, "-" + l[i - 1]))
                        {
                            if (!result.Equals("")) result += " ";
                            result += l[i - 1];
                        }
                    }
                if (list2.Length > 0)
                {
                    for (int i = 1; i <= c.Length; i++)
                        if (!object.Equals(c[i - 1], null) && !c[i - 1].Equals(""))
                            if (c[i - 1][0] == '+')
                            {
                                string tabDaInserire = c[i - 1].Substring(1);
                                if (!Enumerable.Contains(l, tabDaInserire))
                                {
                                    if (!result.Equals("")) result += " ";
                                    result += tabDaInserire;
                                }
                            }
                }
                return result; // Restituisce la lista unificata
            }

    }
}
