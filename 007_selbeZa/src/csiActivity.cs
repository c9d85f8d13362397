/*
 * Models a schedule activity of object type 380. It belongs to a process through its Link,
 * computes its duration and cost from linked type-396 records, draws itself as a bar whose width
 * scales with Durata, and exchanges activity lists with semicolon-separated text files. Static
 * fields hold settings shared by every instance: display names and the icon changed through set,
 * the resource table that drives extra commands, the process link given to new and imported
 * activities, and the risk names offered by the converter. getCommands builds the command menu,
 * and ExecuteAction maps an action number back to a title against a freshly rebuilt copy of that
 * menu, so both must see the same static state.
 */
using selbeZa;
using selbeZa.editor;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;

namespace selbeZa
{
    public class csiActivity : csiWp
    {
        /// <summary>
        /// Returned by objectName and compared with column 2 of _ListofTipoResources, so changing
        /// it through set also changes which resource rows apply to activities.
        /// </summary>
        public static string _objectName = "Activity";
        public static string _objectListName = "Activity";
        public static int _getIcon = 390;
        /// <summary>
        /// Each row is read as table name in column 0, relation name in column 1 and owning object
        /// name in column 2; only rows whose column 2 equals objectName add commands.
        /// </summary>
        public static string[,] _ListofTipoResources = null;
        /// <summary>
        /// Link given to each activity by setDefault and by loadExternalData, and the scope that
        /// loadExternalData clears before importing.
        /// </summary>
        public static string _linkProcess = "";
        public static System.Data.DataTable _data = null;
        /// <summary>
        /// Standard values that objStringConverter offers for a property named Rischi.
        /// </summary>
        public static string[] _ListofRisks = null;

        /// <summary>
        /// Unlike the indexed constructor, this one skips init.
        /// </summary>
        public csiActivity(csiComponent component) : base(component, 0)
        {
        }

        public csiActivity(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Fields are first taken from the component's object of this same type, then Link is
            // overwritten so the new activity joins the current process.
            copyFrom(component.getObject(csiType()));
            Link = _linkProcess;
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return _objectName;
        }

        public override string objectListName()
        {
            return _objectListName;
        }

        public override int getIcon(int mode)
        {
            return _getIcon;
        }

        public override int csiType()
        {
            return 380;
        }

        public override string getName()
        { //Nome predefinito per la gestione dell'oggetto
            return Codice;
        }
        public override string getPropKeyName()
        {
            return "Codice";
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiActivity objP = (csiActivity)csiObj;
            Descrizione = objP.Descrizione;
            // An empty description falls back to the title, so a copy never ends with a blank
            // Descrizione while a title exists.
            if (Descrizione.Equals("")) Descrizione = Titolo;
        }

        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Classificazione"))
            {
                // Lets the user pick a base type from category 262, filtered to categories
                // starting with Lavorazioni; the chosen Nome is what getTipo later resolves in
                // draw and for the Rischi command.
                csiTipo tipo = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona da lista", 262, "Categoria Like 'Lavorazioni%'", true);
                if (tipo != null && !tipo.Nome.Equals(""))
                {
                    return tipo.Nome;
                }
                else return "";
            }
            return value;
        }

        public override double calc(object sender, string varname, double value)
        {
            // A duration formula delegate, when set, takes priority and derives Durata from Costo;
            // fCosto works the other way round.
            if (varname.Equals("Durata") && !Equals(fDurata, null))
            {
                return fDurata(Costo);
            }
            if (varname.Equals("Costo") && !Equals(fCosto, null))
            {
                return fCosto(Durata);
            }
            // Without delegates, the value comes from type-396 records sharing this activity's
            // link, and the passed value is kept when there are none or no statistics.
            if (varname.Equals("Durata"))
            {
                if (component.getDataCount(396, "Link", getLink()) > 0)
                {
                    double[] v = component.getStatisticData2(396, "Ore", "Link", getLink());
                    if (v != null)
                    {
                        // Element 1 of the Ore statistic is divided by 8, so 40 gives a Durata of
                        // 5.
                        return (v[1] / 8);
                    }
                    else return value;
                }
                else return value;
            }
            if (varname.Equals("Costo"))
            {
                if (component.getDataCount(396, "Link", getLink()) > 0)
                {
                    double[] v = component.getStatisticData2(396, "Importo", "Link", getLink());
                    if (v != null)
                    {
                        // Element 1 of the Importo statistic is used as it is, with no scaling.
                        return (v[1]);
                    }
                    else return value;
                }
                else return value;
            }
            return value;
        }

        /// <summary>
        /// Changes the name, list name and icon for every activity at once, since all three are
        /// static.
        /// </summary>
        public static void set(string oname, string olistname, int icon)
        {
            _objectName = oname;
            _objectListName = olistname;
            _getIcon = icon;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dic = base.getCommands();
            csiActionCommand cmd;
            if (!Equals(_ListofTipoResources, null))
            {
                // Adds one command per resource row that belongs to activities and whose table
                // name resolves to a known type with an object, titled with that type's list name.
                for (int i = 1; i <= _ListofTipoResources.GetLength(0); i++)
                {
                    if (_ListofTipoResources[i - 1, 2].Equals(objectName()))
                    {
                        string tableName = _ListofTipoResources[i - 1, 0];
                        int otId = component.getCsiTypeByName(tableName);
                        if (otId != 0)
                        {
                            csiObject obj = component.getObject(otId);
                            if (!Equals(obj, null))
                            {
                                cmd = new csiActionCommand(component, this);
                                // Commands are numbered in insertion order, so a number depends on
                                // how many commands precede it; Dictionary.Add throws if two
                                // commands share a title.
                                cmd.cmd = dic.Count + 1;
                                cmd.bSend2obj = true;
                                cmd.bDataEditView = true;
                                cmd.bDataListView = true;
                                cmd.icon = obj.getIcon(0);
                                cmd.ot_type = obj.csiType();
                                cmd.title = obj.objectListName();
                                dic.Add(cmd.title, cmd);
                            }
                        }
                    }
                }
            }
            // The Costi command opens type-396 records; its handling in ExecuteAction sets the
            // cost link before switching.
            cmd = new csiActionCommand(component, this);
            cmd.cmd = dic.Count + 1;
            cmd.bSend2obj = true;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            cmd.icon = 1319;
            cmd.ot_type = 396;
            cmd.title = "Costi";
            dic.Add(cmd.title, cmd);

            // The Rischi command also shows in the CAD view and requests a view refresh;
            // ExecuteAction matches it by a title containing Rischi.
            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = dic.Count + 1;
            cmd.bCADView = true;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            cmd.icon = 1089;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Rischi";
            cmd.bRefreshView = true;
            dic.Add(cmd.title, cmd);
            return dic;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The menu is rebuilt here, so the action number resolves correctly only if
            // _ListofTipoResources has not changed since the menu was shown.
            String commandKey = component.getCommandKey(getCommands(), action);
            if (commandKey.Equals("Costi"))
            {
                // Set before switching so that the cost view works on this activity's records.
                csiActivityCost._linkActivity = getLink();
                csiActionCommand cmd = new csiActionCommand(component, this);
                cmd.cmd = 54;
                cmd.title = "Costi";
                cmd.ot_type = 396;
                cmd.csiObj = this;
                component.switchCommand(cmd);
                return true;
            }

            // Runs when the key is a resource list title: it collects the associated objects
            // through relationName, keyed as objectName.getName, and shows them as the selection
            // named associazioni. This block does not return, so control continues to the Rischi
            // check and base.ExecuteAction.
            if (!Equals(_ListofTipoResources, null))
            {

                for (int i = 1; i <= _ListofTipoResources.GetLength(0); i++)
                {
                    if (_ListofTipoResources[i - 1, 2].Equals(objectName()))
                    {
                        string tableName = _ListofTipoResources[i - 1, 0];
                        string relationName = _ListofTipoResources[i - 1, 1];
                        int otId = component.getCsiTypeByName(tableName);
                        if (otId != 0)
                        {
                            csiObject relObj = component.getObject(otId);
                            if (!Equals(relObj, null))
                            {
                                if (commandKey.Equals(relObj.objectListName()))
                                {
                                    csiObject[] arr = component.queryAssociazioni(relObj.objectName(), relationName, objectName() + "." + getName());
                                    if (arr.Length > 0)
                                    {
                                        List<string> selection = component.getSelectionByAssociazioni(arr, "Link1");
                                        if (selection.Count > 0)
                                        {
                                            component.addSelection("associazioni", selection);
                                            csiActionCommand.ShowDataEditSelection(component, this, relObj.csiType(), "associazioni");
                                        }
                                        else
                                        {
                                            csiActionCommand.ShowMessage(component, this, "Non sono presenti elementi");
                                        }
                                    }
                                    else
                                    {
                                        csiActionCommand.ShowMessage(component, this, "Non sono presenti elementi");
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (commandKey.Contains("Rischi"))
            {
                // The risk document is found through the Lavorazioni type named by
                // Classificazione. Its file name is that type's Nome plus .docx in the safety
                // folder, and the editor opens the copy that printTemplate produces.
                csiTipo tipo = component.getTipo("Lavorazioni", Classificazione);
                if(tipo != null)
                {
                    string tfile = component.getSicurezzaPath("")+tipo.Nome  +".docx";
                    if (!tfile.Equals("") && File.Exists(tfile))
                    {
                        tfile = tipo.printTemplate(tfile, 0);
                        if (File.Exists(tfile))
                        {
                            csiActionCommand cmd = new csiActionCommand(component, this);
                            cmd.ShowDocumentEditor(tfile, false);
                        }
                    }
                    else
                    {
                        csiActionCommand.ShowMessage(component, this, "Impossibile visualizzare il documento rischi");
                    }
                }
                else
                {
                    csiActionCommand.ShowMessage(component, this, "Classificazione non corretta. Impossibile visualizzare i rischi");
                }
                // Returns true even when only an error message was shown, so base.ExecuteAction
                // never sees a Rischi command.
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Exclusive standard values restrict the Rischi property to entries of _ListofRisks; for
        /// any other property no list is supplied.
        /// </summary>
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
                if (context.PropertyDescriptor.Name.Equals("Rischi"))
                {
                    return new StandardValuesCollection(_ListofRisks);
                }
                return null;
            }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Classificazione dell'attività")]
        [CategoryAttribute("A) Generale")]
        [Position(0, -1, 0)]
        public string Classificazione
        {
            get { return getVarS("Classificazione"); }
            set { setVar("Classificazione", value); }
        }
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione")]
        [CategoryAttribute("A) Generale")]
        public String Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        /// <summary>
        /// Reads one activity per line as code;title;start;end;cost with an optional sixth
        /// classification field, after deleting existing activities whose Link equals _linkProcess.
        /// </summary>
        public override bool loadExternalData(string filename)
        {
            StreamReader file = new StreamReader(filename);
            String line = file.ReadLine();
            component.clearData(csiType(), "Link", _linkProcess);
            while (line != null)
            {
                // An exactly empty line ends the import. Whitespace-only lines are trimmed
                // afterwards, split into fewer than five fields and skipped.
                if (line.Equals(""))
                    break;
                line = line.Trim();
                // Lines starting with # or // are skipped, which includes the #WBS header written
                // by saveExternalData.
                if (line.StartsWith("#") || line.StartsWith("//"))
                {
                    line = file.ReadLine(); continue;
                }
                string[] row = line.Split(';');
                if (row.Length >= 5)
                {
                    string codice = "";
                    string titolo = "";
                    double costo = 0;
                    string actType = "";
                    DateTime dataStart = DateTime.Today;
                    DateTime DataFine = DateTime.Today;
                    DataFine = DataFine.AddDays(1);
                    try
                    {
                        codice = row[0];
                        codice = codice.Trim();
                        titolo = row[1];
                        // A start with the KO+ prefix goes through getAbsDateTimeIni; any other
                        // start is parsed as a date.
                        if (row[2].StartsWith("KO+"))
                        {
                            dataStart = getAbsDateTimeIni(row[2]);
                        }
                        else dataStart = DateTime.Parse(row[2]);
                        // An end ending in gg is resolved relative to the start by
                        // getAbsDateTimeEnd; otherwise it is parsed as a date.
                        if (row[3].EndsWith("gg"))
                        {
                            DataFine = getAbsDateTimeEnd(dataStart, row[3]);
                        }
                        else DataFine = DateTime.Parse(row[3]);
                        costo = Convert.ToDouble(row[4]);
                        if (row.Length > 5)
                        {
                            actType = row[5];
                        }
                    }
                    catch
                    {
                        line = file.ReadLine();
                        continue;
                    }
                    csiActivity obj = (csiActivity)csiWp.add(component, csiType(), codice, titolo, dataStart, DataFine, costo);
                    if (obj != null)
                    {
                        obj.Link = _linkProcess;
                        // Codes that getLevel reports at level 1 or lower become grouping rows.
                        obj.Raggruppamento = (getLevel(codice) <= 1);
                        obj.Classificazione = actType;
                        // Each imported row is finished through onAfterInsert with the listloading
                        // tag.
                        obj.onAfterInsert("listloading");
                    }
                }
                line = file.ReadLine();
            }
            file.Close();
            return true;
        }

        /// <summary>
        /// Writes the #WBS header and then one line per activity in the layout loadExternalData
        /// reads. Dates, cost and the optional classification use the current culture, matching the
        /// parsing on load.
        /// </summary>
        public override bool saveExternalData(string filename, string filter)
        {
            char sep = ';';
            StreamWriter file = new StreamWriter(filename);
            file.WriteLine("#WBS");
            csiObject[] arr = component.getObjects(csiType());
            if (arr != null)
            {
                for (int i = 1; i <= arr.Length; i++)
                {
                    csiActivity child = (csiActivity)arr[i-1];
                    // The sixth field is omitted when Classificazione is empty, so such rows have
                    // exactly five fields.
                    if(child.Classificazione=="")
                        file.WriteLine(child.Codice + sep + child.Titolo + sep + child.DataInizio.ToShortDateString() + sep + child.DataFine.ToShortDateString() + sep + child.Costo.ToString());
                    else
                        file.WriteLine(child.Codice + sep + child.Titolo + sep + child.DataInizio.ToShortDateString() + sep + child.DataFine.ToShortDateString() + sep + child.Costo.ToString() + sep + child.Classificazione);
                }
            }
            file.Close();
            return true;
        }

        public override void draw(csiDrawMode mode)
        {
            IEdsCADView cadView = mode.cadView();
            csiRifInfo ri = component.getDrawObject(cadView).getChildRif(this);
            double h = ri.sc2;
            // Bar width is Durata times the horizontal scale, and height comes from sc2.
            double w = (Durata * ri.sc);

            cadView.setTooltip(getTooltip(mode));

            cadView.setLink(getLink());
            csiTipo tipo = component.getTipo("Lavorazioni", Classificazione);
            string ltip = "X";
            if (!Equals(tipo, null))
                ltip = "//";
            cadView.addRectangle(csiColor.byLayer, ltip, ri.x, ri.y, w, h);
            cadView.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.baseline);
            string rstr = Durata.ToString() + "gg";
            // Each character is assumed to be 0.8 of the text height h/4 wide. With h 10 and
            // Durata 5, 5gg needs a width of 6; a width of 5 falls back to 5, which needs 2, and
            // narrower bars get no label.
            if (w < rstr.Length * h / 4 * 0.8)
                rstr = Durata.ToString();
            if (w < rstr.Length * h / 4 * 0.8)
                rstr = "";
            cadView.addText(ri.x + w / 2, ri.y + h / 3, rstr, h / 4);
            // Justification and colour are reset so later drawing on the same view does not
            // inherit them.
            cadView.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
            cadView.setColor(csiColor.byLayer);
        }
    }
}
