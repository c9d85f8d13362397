/*
 * Keeps a process-wide list of copied object references (type and ID), plus the component they
 * came from, and replays them into another component. Each copyObjectToClipboard call overwrites
 * sourceComponent, so all entries are resolved against the last component passed in.
 * pasteObjectFromClipboard creates new objects in the target. When an object with the same key
 * already exists there, the new one gets a generated name. pasteFormatFromClipboard copies source
 * data onto one existing object, and getMap parses the system clipboard text into key/value pairs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    public static class edsClipboard
    {
        public static csiComponent sourceComponent;
        /// <summary>
        /// Entries accumulate across copies until clearClipboard is called, and duplicates are not
        /// filtered.
        /// </summary>
        public static List<ClipboardData> clipboard;
        static edsClipboard()
        {
            clipboard = new List<ClipboardData>();
        }
        public static void clearClipboard()
        {
            clipboard.Clear();
        }
        public static void copyObjectToClipboard(Object component, int ot_type, int ID)
        {
            sourceComponent = (csiComponent)component;
            clipboard.Add(new ClipboardData(ot_type, ID));
        }
        public static void pasteObjectFromClipboard(Object component, int ot_type)
        {
            csiComponent f = (csiComponent)component;
            foreach (var data in clipboard)
            {
                // An ot_type of 0 pastes entries of every type.
                if (data.ot_type == ot_type||ot_type==0)
                {
                    csiObject o = null;
                    csiObject sourceObject = sourceComponent.getObject(data.ot_type, "ID", data.ID.ToString());
                    if (object.Equals(sourceObject, null)) continue;
                    string propCode = sourceObject.getPropKeyName();
                    string value = Convert.ToString(sourceObject.getVar(propCode));
                    // The key lookup is skipped when the key is empty or "ID", so o stays null and
                    // a new object is always created.
                    if(!propCode.Equals("")&&!propCode.Equals("ID"))   o = f.getObject(data.ot_type, propCode, value);
                    if (object.Equals(o, null))//не существует объекта
                    {
                        // Table synchronisation is off while the new row is built, and is switched
                        // back on even when addNewObject fails.
                        f.setSyncronizeTable(data.ot_type, false);
                        o = f.getObject(data.ot_type, 0);
                        o.createDataRow(true);
                        o.setDefault();
                        o.init();
                        if (f.addNewObject(o))
                        {
                            o.copyFrom(sourceObject);
                            o.onPasteClipboard();
                        }
                        f.setSyncronizeTable(data.ot_type, true);
                    }
                    else //существует объект
                    {
                        // The clashing key value plus "_" is passed to getNextName; if an object
                        // with the returned name already exists, nothing is pasted for this entry.
                        value=f.getNextName(data.ot_type, value+"_");
                        o = f.getObject(data.ot_type, propCode, value);
                        if (object.Equals(o, null))
                        {
                            f.setSyncronizeTable(data.ot_type, false);
                            o = f.getObject(data.ot_type, 0);
                            o.createDataRow(true);
                            o.setDefault();
                            o.setVar(propCode, value);
                            if (f.addNewObject(o))
                            {
                                o.copyFrom(sourceObject);
                                // copyFrom may overwrite the key with the source's value; if it
                                // equals the source again, the generated name is put back.
                                if (o.getVarS(propCode).Equals(sourceObject.getVarS(propCode)))
                                    o.setVar(propCode, value);
                            }
                            f.setSyncronizeTable(data.ot_type, true);
                        }
                    }
                    
                    
                }
            }
        }
        public static void pasteFormatFromClipboard(Object component, int ot_type, int objID)
        {
            csiComponent f = (csiComponent)component;
            foreach (var data in clipboard)
            {
                if (data.ot_type == ot_type)
                {
                    csiObject sourceObject = sourceComponent.getObject(data.ot_type, "ID", data.ID.ToString());
                    if (object.Equals(sourceObject, null)) continue;
                    // Every matching entry is copied onto the same object in list order, so the
                    // last one wins.
                    csiObject o = f.getObject(ot_type, "ID", objID.ToString());
                    o.copyFrom(sourceObject);
                }
            }
        }
        public static Dictionary<string, string> getMap()
        {
            Dictionary<string, string> map = new Dictionary<string, string>();
            string str = Clipboard.GetText();
            // Text is split on '\n' only, so a '\r' from Windows line endings stays at the end of
            // each value.
            string[] s = str.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            if (s != null && s.Length != 0)
            {
                foreach (var str1 in s)
                {
                    // Splitting on both '=' and space keeps only lines with exactly one separator,
                    // such as "key=value"; a repeated key makes Dictionary.Add throw.
                    string[] s1 = str1.Split(new char[] { '=', ' ' });
                    if (s1 != null && s1.Length == 2)
                        map.Add(s1[0], s1[1]);
                }
            }
            return map;

        }
    }
}
