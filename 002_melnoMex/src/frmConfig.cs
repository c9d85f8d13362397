/*
 * Lists every appSettings key of the executable's configuration, with its value as csiConfig
 * reports it. On OK, each edited row is written back through csiConfig, then all of them are saved
 * once.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    /// <summary>
    /// Impostazioni dell'applicazione (appSettings del file di configurazione che csiConfig
    /// legge): chiave e valore; su OK le righe sono scritte con csiConfig e salvate.
    /// </summary>
    public partial class frmConfig : Form
    {
        public frmConfig()
        {
            InitializeComponent();
        }

        private void frmConfig_Load(object sender, EventArgs e)
        {
            SettingsDataGridView.Rows.Clear();
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            foreach (string key in config.AppSettings.Settings.AllKeys)
                SettingsDataGridView.Rows.Add(key, csiConfig.getValue(key, ""));
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in SettingsDataGridView.Rows)
            {
                // The grid's trailing new-entry row and rows with no key cell value are skipped,
                // since there is no key to write.
                if (row.IsNewRow || row.Cells[0].Value == null)
                    continue;
                string key = row.Cells[0].Value.ToString().Trim();
                // A key made only of spaces trims to empty and is skipped, and a key such as " a "
                // is stored as "a".
                if (key.Equals(""))
                    continue;
                // An empty value cell is written as an empty string rather than skipped.
                csiConfig.setValue(key, row.Cells[1].Value == null ? "" : row.Cells[1].Value.ToString());
            }
            csiConfig.save();
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
