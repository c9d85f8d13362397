/*
 * Represents a linked model file as a data row that holds its name, description, type and
 * reference path. A model is added either by creating a new one or by importing an external file;
 * both routes load a component and pass it to addModello. addModello fills the template row and
 * stores the path relative to the current project where possible. getPath turns that reference
 * back into an absolute path, which the Apri command and getComponent use to open, find or load
 * the matching component.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;

namespace selbeZa
{
    public class csiModel : csiFacility
    {
        /// <summary>
        /// Model type names, paired by position with the extensions in _ListofExtModel (11 each),
        /// e.g. "Fognatura" with "fgn"; getFilterImportData and addModello rely on both arrays
        /// keeping the same order and length.
        /// </summary>
        public static string[] _ListofTipoModel = new string[] { "Acquedotto", "Fognatura", "Reti di deflusso", "Legge di pioggia",
                                                                "Blocchi di ancoraggio", "Verifiche idrauliche",
                                                                "Invarianza", "Condotte interrate", "DTM", "Laminazione", "Disegno pozzetti" };
        public static string[] _ListofExtModel = new string[] { "acq", "fgn", "def", "legpio", "blanc", "veridr",
                                                                "inv", "condint", "dtm", "lamina", "pozz" };
        /// <summary>
        /// Only this constructor skips init; the index form always calls it, and the bInit form
        /// calls it only when requested.
        /// </summary>
        public csiModel(csiComponent component) : base(component, 0)
        { }
        public csiModel(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiModel(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        public override string objectName()
        {
            return "Model";
        }
        public override string objectListName()
        {
            return "Models";
        }


        public override int csiType()
        {
            return (int)ot_list.Model;
        }
        public override int getIcon(int mode)
        {
            return 1141;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();  // sempre valido
        }

        public override string[] getHideProperties()
        {
            // A model row shows none of the tipologia, cost, style or position fields.
            return new string[] { "Tipologia", "Costo", "TipoElemento", "Stile", "X", "Y", "Z", "XLog", "YLog", "ZLog", "Lat", "Lng", "X2", "Y2", "rotZ" };
        }

        // creo un nuovo oggetto alternativo al normale inserimento grafico
        public override bool isAlternativeNew()
        {
            return true;
        }

        // comandi specifici realizzati
        public override void onAlternativeNewObject()
        {
            // A null component from createNewModel adds no row.
            csiComponent cmp = csiActionCommand.createNewModel(component, this, true);  // permetto di richiedere il tipo di modello e ne creo uno con le stesse dimensioni di quello attuale 
            if (cmp != null)
                addModello(cmp);
        }

        // comandi per la lista dati
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Commands are numbered in insertion order, Apri as 1 and Aggiorna as 2, and keyed by
            // title; ExecuteAction maps an action back to that title through getCommandKey, so
            // titles must stay unique.
            Dictionary<string, csiActionCommand> dic = new Dictionary<string, csiActionCommand>();

            csiActionCommand ocsi = new csiActionCommand(component, this);
            ocsi.cmd = dic.Count + 1;
            ocsi.bSend2obj = true;
            ocsi.icon = 0x141;
            ocsi.ot_type = csiType();
            ocsi.objID = ID;
            ocsi.title = "Apri";
            ocsi.bDataListView = true;
            ocsi.bDataEditView = true;
            dic.Add(ocsi.title, ocsi);

            ocsi = new csiActionCommand(component, this);
            ocsi.cmd = dic.Count + 1;
            ocsi.bSend2obj = true;
            ocsi.icon = 0x43F;
            ocsi.ot_type = csiType();
            ocsi.objID = ID;
            ocsi.title = "Aggiorna";
            ocsi.bDataListView = true;
            ocsi.bDataEditView = true;
            dic.Add(ocsi.title, ocsi);

            return dic;
        }

        // eseguo il comando richiesto
        public override bool ExecuteAction(Object sender, int action, int param1, int param2, string param3)
        {
            // Apri opens the referenced file only if it exists at the resolved path, yet reports
            // the action as handled either way; Aggiorna runs update, and unknown actions go to
            // the base class.
            string sender2obj = component.getCommandKey(getCommands(), action);
            if (sender2obj.Equals("Apri"))
            {
                if (File.Exists(getPath()))
                    csiActionCommand.openComponent(component, this, getPath());
                return true;
            }
            else if (sender2obj.Equals("Aggiorna"))
            {
                update();
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        //  colonne aggiunte in listadati
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For command 1 in mode 0, the list shows the columns Nome, Descrizione, Tipo and
            // Riferimento; any other command is returned unchanged.
            if (ac.cmd == 1) // gestione dello stato d'aggiornamento
            {
                if (ac.mode == 0)
                {
                    ac.columns = "Nome;Descrizione;Tipo;Riferimento";
                }
            }

            return ac;
        }

        // carico i file esterni nel componente 
        public override Boolean canLoadExternalData(int mode)
        {
            // Import is offered whenever at least one model type is defined.
            return _ListofTipoModel.Length != 0;
        }
        public override string getFilterImportData(int mode)
        {
            // Builds one description and pattern pair per model type, joined by "|" with none
            // before the first, e.g. "File Acquedotto|*.acq|File Fognatura|*.fgn" for the first
            // two.
            string fdb = "";
            for (int i = 1; i <= _ListofTipoModel.Length; i++)
            {
                if (i > 1) fdb += "|";
                fdb += "File " + _ListofTipoModel[i - 1] + "|*." + _ListofExtModel[i - 1];
            }

            return fdb;
        }

        public override bool loadExternalData(string filename)
        {
            // A file whose type getTypeCsiFile reports as negative is rejected before any
            // component is created.
            int iTypeFile = csiComponent.getTypeCsiFile(filename);
            if (iTypeFile < 0)
                return false;
            csiComponent cmp = csiActionCommand.createComponent(component, this, filename);
            if (cmp != null)
            {
                addModello(cmp);
                cmp = null;
                return true;
            }
            else
                return false;
        }



        // aggiunta di un modello
        public csiModel addModello(csiComponent cmp)
        {
            // Takes the Model list's object at index 0 as the row to fill, gives it a fresh data
            // row and defaults, then copies the name, description and type from the loaded
            // component's model info.
            string filename = cmp.getActiveFileName(0);

            // aggiundo a component 
            csiModel m = (csiModel)component.getObject((int)ot_list.Model, 0);    // recupero l'oggetto da aggiungere
            m.createDataRow();
            m.setDefault();                         // imposto i default

            // imposto le variabili censite
            m.setVar("Nome", cmp.getModelInfo("Nome"));
            m.setVar("Descrizione", cmp.getModelInfo("Descrizione"));
            m.setVar("Tipo", cmp.getModelInfo("Tipo"));

            // The extension without its dot may override Tipo: a positive result from
            // ExtStrings.indexOf selects the type name at idx-1, while 0 or less keeps the type
            // from the model info.
            string ext = System.IO.Path.GetExtension(filename).Substring(1);
            int idx = ExtStrings.indexOf(ext, _ListofExtModel);
            if(idx > 0)
                m.setVar("Tipo", _ListofTipoModel[idx-1]);

            string path = filename;

            // A file directly in the project folder, matched by exact string comparison, is stored
            // by name only; otherwise the stored reference is built from the path relative to the
            // project folder.
            if (filename.Equals(System.IO.Path.GetDirectoryName(component.FileName) + "\\" + System.IO.Path.GetFileName(filename)))
                path = System.IO.Path.GetFileName(filename); // stesso percorso ma diverso disco
            else
            {
                string rel = ExtPath.RelativePath(System.IO.Path.GetDirectoryName(component.FileName), filename);
                if (!rel.StartsWith(".."))
                {
                    path = System.IO.Path.GetDirectoryName(rel) + "\\" + System.IO.Path.GetFileName(filename);
                }
                else
                {
                    path = System.IO.Path.GetDirectoryName(rel) + "\\" + System.IO.Path.GetFileName(rel);
                }
            }

            // The reference is set before addNewObject inserts the row into the data list.
            m.Riferimento = path;
            component.addNewObject(m);             // inserisco in lista dati il nuovo oggetto

            return m;
        }

        // ricerco il percorso del file assoluto
        public string getPath()
        {
            string p = "";
            // %INSTALLDIR% is replaced by the installation path; a rooted result is returned as
            // is, and otherwise it is appended directly, with no separator added, to
            // getActiveFileName(3).
            string f = Riferimento.Replace("%INSTALLDIR%", component.edsPath);

            if (Path.IsPathRooted(f))
                return f;

            p = component.getActiveFileName(3) + f;  // prendo il path del file che lavoro
            return p;
        }

        //
        //  recupero i componenti collegati per aggiornare le proprietà dei file collegati
        // 
        public csiComponent getComponent()
        {
            // Reuses a loaded component whose file name matches getPath ignoring case; otherwise
            // it loads the file through createComponent.
            foreach (csiComponent c in component.components)
            {
                if (c.FileName.Equals(getPath(), StringComparison.CurrentCultureIgnoreCase))
                    return c;
            }
            return csiActionCommand.createComponent(component, this, getPath());        // aggiungo il file caricando il file fisico
        }


        //
        //  recupero le proprietà dei file collegati
        // 
        public void update()
        {
        }


        // ******************* PROEPRTIES *****************
        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            // Read-only description copied from the model info in addModello.
            get
            {
                return getVarS("Descrizione");
            }
        }

        /// <summary>
        /// Read-only model type, set from the model info or from the file extension in addModello.
        /// </summary>
        [Description("Tipologia del riferimento")]
        public string Tipo
        {
            get
            {
                return getVarS("Tipo");
            }
        }

        /// <summary>
        /// Path written by addModello and resolved by getPath; it may be relative to the project,
        /// rooted, or contain %INSTALLDIR%.
        /// </summary>
        [Description("Riferimento")]
        [Category("A) Generale")]
        public string Riferimento
        {
            get
            {
                return getVarS("Riferimento");
            }
            set
            {
                setVar("Riferimento", value);
            }
        }

    }
}
