/*
 * Models a computation category record, identified by its Descrizione text and stored under type
 * code 121. The static add and check methods first look the description up and create a row only
 * when none is found, so makeByModel can run again without duplicating its three preset
 * categories. That preset creation is offered as one list command, only for the "acq" extension,
 * and ExecuteAction runs it after a yes/no prompt. Categories are exported as one description per
 * line and can be imported back from the same plain text format.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

namespace selbeZa
{
    public class zenlelixCategoriaComputo : zenlelixObject
    {
        public zenlelixCategoriaComputo(zenlelixComponent component) : base(component, 0) { }
        public zenlelixCategoriaComputo(zenlelixComponent component, int index) : base(component, index) { }
        /// <summary>
        /// bInit is not used here, so this constructor behaves like the two-argument one.
        /// </summary>
        public zenlelixCategoriaComputo(zenlelixComponent component, int index, bool bInit) : base(component, index)
        { }
        #region PROPERTIES
        [Description("Descrizione")]
        public String Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
        #endregion
        #region ADDITIONAL
        public override string objectName()
        {
            return "CategoriaComputo";
        }
        public override string objectListName()
        {
            return "Categoria Computo";
        }
        public override int getIcon(int mode)
        {
            return (int)Icons16.icons16.itemcomputo;
        }
        public override int zenlelixType()
        {
            return 121;
        }
        public override string getPropKeyName()
        {
            return "Descrizione";
        }
        /// <summary>
        /// The cast throws InvalidCastException if a different zenlelixObject subtype is passed;
        /// only Descrizione is copied.
        /// </summary>
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            zenlelixCategoriaComputo o = (zenlelixCategoriaComputo)zenlelixObj;
            Descrizione = o.Descrizione;
        }
        public override zenlelixCheck getCheck(checkMode mode)
        {
            // The duplicate lookup applies only in insert mode, so editing an existing category
            // does not collide with itself; an empty description is rejected in every mode, and a
            // duplicate in insert mode reports the duplicate message first.
            if (mode == checkMode.insert && component.getDataCount(zenlelixType(), "Descrizione", Descrizione) > 0)
                return zenlelixCheck.getFalse("Descrizione già esistente");
            else if (Descrizione.Equals(""))
                return zenlelixCheck.getFalse("Descrizione non assegnata");
            return zenlelixCheck.getTrue();
        }
        public override string ToString()
        {
            return Descrizione;
        }
        #endregion
        #region MODIFICATION
        /// <summary>
        /// Lookup-or-create keyed on Descrizione: an existing category with that text is returned
        /// unchanged, otherwise a new row is created, defaulted, named and registered with the
        /// component.
        /// </summary>
        public static zenlelixCategoriaComputo add(zenlelixComponent component, string Descrizione)
        {
            zenlelixCategoriaComputo o = (zenlelixCategoriaComputo)component.getObject(121, "Descrizione", Descrizione);
            if (Object.Equals(o, null))
            {
                o = new zenlelixCategoriaComputo(component);
                o.createDataRow();
                o.setDefault();
                o.Descrizione = Descrizione;
                component.addNewObject(o);
            }
            return o;
        }
        /// <summary>
        /// Same lookup-or-create as add, but it returns nothing to the caller.
        /// </summary>
        public static void check(zenlelixComponent component, string Descrizione)
        {
            zenlelixCategoriaComputo o = (zenlelixCategoriaComputo)component.getObject(121, "Descrizione", Descrizione);
            if (Object.Equals(o, null))
            {
                o = new zenlelixCategoriaComputo(component);
                o.createDataRow();
                o.setDefault();
                o.Descrizione = Descrizione;
                component.addNewObject(o);
            }
        }
        public void makeByModel()
        {
            // Creates the preset categories Scavi, Tubazioni and Pozzetti only when the extension
            // is "acq"; because add skips existing names, repeated runs leave one of each.
            if (getExt().Equals("acq"))
            {
                add(component, "Scavi");
                add(component, "Tubazioni");
                add(component, "Pozzetti");
            }
        }
        #endregion
        #region COMMANDS
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            // For any extension other than "acq" the returned dictionary is empty; otherwise it
            // holds the single model command keyed by its title.
            Dictionary<string, zenlelixActionCommand> commands = new Dictionary<string, zenlelixActionCommand>();
            if (getExt().Equals("acq"))
            {
                zenlelixActionCommand c = new zenlelixActionCommand(component, this);
                c.bSend2obj = true;
                // The dictionary is still empty at this point, so the command number is 1.
                c.cmd = commands.Count + 1;
                c.ot_type = zenlelixType();
                c.objID = ID;
                c.title = "Crea elenco da modello";
                c.bNoObjAction = true;
                c.bListAction = true;
                c.bDataListView = true;
                c.icon = (int)Icons16.icons16.gear;
                commands.Add(c.title, c);
            }
            return commands;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The numeric action is mapped back to a title through getCommandKey, and that title
            // is compared with the text used as the dictionary key in getCommands.
            string key = component.getCommandKey(getCommands(), action);
            if (key.Equals("Crea elenco da modello"))
            {
                if (zenlelixActionCommand.ShowQueryYesNo(component, this, "Creo un elenco dal modello?"))
                    makeByModel();
                // Returns true whether or not the user confirmed, so a declined prompt still
                // counts as handled and never reaches the base class.
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion
        #region FILES
        public override bool canLoadExternalData(int mode)
        {
            // Import is allowed only in mode 0, while export is allowed in every mode.
            if (mode == 0)
                return true;
            return false;
        }
        public override bool canSaveExternalData(int mode)
        {
            return true;
        }
        public override string getFilterImportData(int mode)
        {
            // Import accepts .csv and .txt files, but export offers only .txt.
            return "File CSV|*.csv;*.txt";
        }
        public override string getFilterExportData(int mode)
        {
            return "File CSV|*.txt";
        }
        // LOAD/SAVE EXTERNAL DATA
        public override bool loadExternalData(string filename)
        {
            string line;
            StreamReader src = new StreamReader(filename);
            while (!Object.Equals((line = src.ReadLine()), null))
            {
                // Blank lines and lines starting with # or // are skipped, which includes the
                // header that saveExternalData writes.
                if (line.Equals("") || line.StartsWith("#") || line.StartsWith("//")) continue;

                string[] s = line.Split(new char[] { ';' });
                if (Object.Equals(s, null))
                {
                    continue;
                }

                // Only lines with a single field, that is without any semicolon, are imported;
                // every other line is ignored without an error.
                if (s.Length == 1)
                {
                    zenlelixCategoriaComputo o = (zenlelixCategoriaComputo)component.getObject(121, 0);
                    o.createDataRow();
                    o.setDefault();
                    o.Descrizione = s[0];

                    component.addNewObject(o);
                }
            }
            src.Close();
            return true;
        }
        public override bool saveExternalData(string filename, string filter)
        {
            StreamWriter dest = new StreamWriter(filename);
            // The header begins with #, so loadExternalData skips it when the same file is read
            // back.
            dest.WriteLine("#EDS-CATEGORIE COMPUTO: Descrizione");

            zenlelixObject[] o = component.getObjects(121, filter);
            if (!Object.Equals(o, null))
                for (int i = 1; i <= o.Length; i++)
                {
                    // The loop counts from 1, so i - 1 is the array index.
                    zenlelixCategoriaComputo category = (zenlelixCategoriaComputo)o[i - 1];
                    dest.WriteLine(category.Descrizione);
                }

            dest.Close();
            return true;
        }
        #endregion
    }
}
