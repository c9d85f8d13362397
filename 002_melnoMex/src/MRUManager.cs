using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;

namespace melnoMex
{
    /// <summary>
    /// Elenco dei file aperti di recente, conservato nel registro dell'utente sotto la chiave
    /// data a Initialize (per esempio Software\Norvalix\&lt;titolo&gt;): il più recente è il primo.
    /// </summary>
    public class MRUManager
    {
        /// <summary>
        /// The one list the main window creates at load and the commands add to.
        /// </summary>
        public static MRUManager mruManager = null;

        /// <summary>
        /// Most recent first; at most maxEntries names, each once (compared without case).
        /// </summary>
        public List<string> mruList = new List<string>();

        private const int maxEntries = 10;
        private Form ownerForm = null;
        private ToolStripMenuItem recentMenuItem = null;
        private string registryPath = "";

        public MRUManager()
        {
        }

        /// <summary>
        /// Reads the list saved under HKEY_CURRENT_USER\registryPath\MRU (values File1..FileN).
        /// recentMenuItem may be null: the main window reaches the list through the OpenRecently
        /// command instead of a menu.
        /// </summary>
        public void Initialize(Form owner, ToolStripMenuItem recentMenuItem, string registryPath)
        {
            this.ownerForm = owner;
            this.recentMenuItem = recentMenuItem;
            this.registryPath = registryPath + "\\MRU";
            mruList.Clear();
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(this.registryPath))
                {
                    if (key != null)
                    {
                        for (int i = 1; i <= maxEntries; i++)
                        {
                            string s = key.GetValue("File" + i.ToString()) as string;
                            if (!string.IsNullOrEmpty(s) && indexOf(s) < 0)
                                mruList.Add(s);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // A registry that cannot be read leaves the list empty.
            }
        }

        /// <summary>
        /// Puts filename first; an older entry of the same file is removed and the oldest entry
        /// beyond maxEntries is dropped.
        /// </summary>
        public void Add(string filename)
        {
            if (string.IsNullOrEmpty(filename))
                return;
            int i = indexOf(filename);
            if (i >= 0)
                mruList.RemoveAt(i);
            mruList.Insert(0, filename);
            while (mruList.Count > maxEntries)
                mruList.RemoveAt(mruList.Count - 1);
        }

        /// <summary>
        /// Removes filename from the list, e.g. when the file no longer exists.
        /// </summary>
        public void Remove(string filename)
        {
            int i = indexOf(filename);
            if (i >= 0)
                mruList.RemoveAt(i);
        }

        /// <summary>
        /// Saves the list when the main window closes (unless the closing was cancelled).
        /// </summary>
        public void OnOwnerClosing(object sender, FormClosingEventArgs e)
        {
            if (e != null && e.Cancel)
                return;
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(registryPath))
                {
                    if (key == null)
                        return;
                    for (int i = 1; i <= maxEntries; i++)
                    {
                        if (i <= mruList.Count)
                            key.SetValue("File" + i.ToString(), mruList[i - 1]);
                        else
                            key.DeleteValue("File" + i.ToString(), false);
                    }
                }
            }
            catch (Exception)
            {
                // The list is not saved when the registry cannot be written.
            }
        }

        private int indexOf(string filename)
        {
            for (int i = 0; i < mruList.Count; i++)
                if (string.Equals(mruList[i], filename, StringComparison.OrdinalIgnoreCase))
                    return i;
            return -1;
        }
    }
}
