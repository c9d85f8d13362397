/*
 * Shows a dialog that lists the parameters of a tipologia or a tipo in a grid and writes the
 * edited values back into its Parametri string. The caller sets component, objID and ot_type
 * before the form loads. Load fetches the object, copies its Parametri into the parameters field
 * and fills the grid from that copy. Save merges each grid row back into parameters and then
 * assigns the string to the object. For parameters whose Tipo starts with "point2Dlist", the
 * context menu turns the '#'-separated value into a table for editing or a chart series for
 * display, and the static _data table carries the values between the data sheet and the grid.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;

/// <summary>
/// frmParametersEditor è un form che permette di selezionare numericamente i parametri che governano alcune tipologie
/// Il parametro viene assegnato alla tipologia come correla numerico
/// </summary>

using System.Collections.Generic;
using selbeZa;
using melnoMex.SecondaryForms;


namespace melnoMex
{
	public class frmParametersEditor2 : System.Windows.Forms.Form
    {
		private System.Windows.Forms.Button SaveButton;
        private System.Windows.Forms.Button CancelButton;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.DataGridView dataGridView1;
		private System.Windows.Forms.DataGridViewTextBoxColumn Descrizione;
        private System.Windows.Forms.DataGridViewTextBoxColumn Parametro;
        private System.Windows.Forms.DataGridViewTextBoxColumn Valore;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem modificaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem visualizzaToolStripMenuItem;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Identifier of the object to edit, matched against its "ID" field during Load.
        /// </summary>
        public int objID;
        /// <summary>
        /// Selects what Load and Save work on: 208 means a csiTipologia and 262 a csiTipo. Any
        /// other value leaves the grid empty, and Save writes nothing back to an object.
        /// </summary>
        public int ot_type;
        public string appCode = "";
        public csiComponent component;
        /// <summary>
        /// Working copy of the Parametri string, with "name=value" pairs joined by ';', for example
        /// "L=100;H=50". The grid is filled from it, and it is rewritten only on Save.
        /// </summary>
        public string parameters;
        public csiTipologia tipologia;
        public csiTipo tipo;
        /// <summary>
        /// Static, so every instance of this form shares one table. It carries point-pair values
        /// from createData through the data sheet to getUpdateData.
        /// </summary>
        public static DataTable _data;

        public frmParametersEditor2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Looks up the parameter definition (object type 225) whose Nome equals Name. The cast
        /// yields null when getObject returns null, and callers test for that.
        /// </summary>
        private csiParametro findParameter(string Name)
        {
            csiParametro res = (csiParametro) component.getObject(225, "Nome", Name);
            return res;
        }

        /// <summary>
        /// Builds a two-column table from a point2Dlist value. Any other tipo gives a table with no
        /// columns and no rows.
        /// </summary>
        public static DataTable createData(string tableName, string tipo, string values, string udm)
        {
            string[] ss;
            DataTable res = new DataTable();
            res.TableName = tableName;
            res.Columns.Clear();

            if (tipo.StartsWith("point2Dlist"))
            {
                // A udm such as "mm;N" names the columns mm and N. Any other number of ';' parts
                // keeps the defaults X and Y.
                string[] udmtype = udm.Split(';'); ;
                string col1 = "X"; string col2 = "Y";
                if (udmtype != null && udmtype.Length == 2)
                {
                    col1 = udmtype[0]; col2 = udmtype[1];
                }
                res.Columns.Add(new DataColumn(col1));
                res.Columns.Add(new DataColumn(col2));

                // Values alternate x and y. For "0#1#2#3", ss.Length is 4, so i runs from 1 to 2
                // and rows (0,1) and (2,3) are added. An odd trailing item is dropped by the
                // integer division, and a value with no '#' adds no rows.
                ss = values.Split('#');
                if (ss != null && ss.Length > 1)
                {
                    for (int i = 1; i <= ss.Length / 2; i++)
                    {
                        DataRow row = res.NewRow();
                        row[0] = ss[i * 2 - 2]; row[1] = ss[i * 2 - 1];
                        res.Rows.Add(row);
                    }
                }
            }

            return res;
        }

        public static point2D[] createPoint2D(string values)
        {
            List<point2D> res = new List<point2D>();

            string[] ss = values.Split('#');
            if (ss != null && ss.Length > 1)
            {
                for (int i = 1; i <= ss.Length / 2; i++)
                {
                    double x = Convert.ToDouble(ss[i * 2 - 2]);
                    double y = Convert.ToDouble(ss[i * 2 - 1]);
                    res.Add(new point2D(x, y));
                }
            }

            return res.ToArray();
        }

        /// <summary>
        /// Parses the value like createPoint2D and adds each pair to one point-line series named
        /// "1". A value with no pairs gives an empty series rather than null.
        /// </summary>
        public static csiSeriesDataChart createChartSerie(string values)
        {
            csiSeriesDataChart res = new csiSeriesDataChart("1", "x", "y", csiChartType.PointLine);

            string[] ss = values.Split('#');
            if (ss != null && ss.Length > 1)
            {
                for (int i = 1; i <= ss.Length / 2; i++)
                {
                    double x = Convert.ToDouble(ss[i * 2 - 2]);
                    double y = Convert.ToDouble(ss[i * 2 - 1]);
                    res.addPoint(x, y);
                }
            }

            return res;
        }

        /// <summary>
        /// Reverses createData by reading the static _data: each row contributes "x#y", and rows
        /// are joined with '#', so rows (0,1) and (2,3) give "0#1#2#3". Returns "" when _data is
        /// null or tipo is not point2Dlist.
        /// </summary>
        public static string getUpdateData(string tipo)
        {
            string values="";
            if (object.Equals(_data, null))
                return values;

            if (tipo.StartsWith("point2Dlist"))
            {
                foreach (DataRow row in _data.Rows)
                {
                    // The separator goes only between rows, so none is put before the first row.
                    if(!values.Equals(""))
                        values += "#";
                    values += row[0]?.ToString() + "#" + row[1]?.ToString();
                }
            }

            return values;
        }

        /// <summary>
        /// Rebuilds the grid from parameters, so any grid edits not yet saved are discarded. A null
        /// parameters leaves the grid empty. Pairs without exactly one '=' are skipped, as are
        /// names with no matching definition. An empty value takes the definition's Default when
        /// that is not empty.
        /// </summary>
        private void loadUsedParameters()
        {
            dataGridView1.Rows.Clear();

            if (!object.Equals(parameters, null))
            {
                string[] coppie = parameters.Split(';');
                foreach (string coppia in coppie)
                {
                    string[] keyVal = coppia.Split('=');
                    if (keyVal.Length == 2)
                    {
                        string key = keyVal[0];
                        string value = keyVal[1];

                        if (!object.Equals(findParameter(key), null))
                        {
                            csiParametro parameter = findParameter(key);
                            if(value.Equals("") && !parameter.Default.Equals(""))
                                value = parameter.Default;

                            dataGridView1.Rows.Add(parameter.ToString(), parameter.Nome, value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Folds each row back into parameters as "name=value", with column 1 holding the name and
        /// column 2 the value. Null cells become empty text in the pair.
        /// </summary>
        private void SaveUsedParameters()
        {
            foreach (DataGridViewRow row in dataGridView1.Rows)
                UpdateUsedParameter(row.Cells[1].Value?.ToString()+ "=" + row.Cells[2].Value?.ToString());
        }

        /// <summary>
        /// Replaces or appends one "key=value" entry in parameters. Input with no '=' or with more
        /// than one is ignored.
        /// </summary>
        private void UpdateUsedParameter(string s)
        {
            string[] keyVal = s.Split('=');
            if (keyVal.Length != 2)
                return;

            string key = keyVal[0];
            // A null or empty parameters is simply replaced by s, so the first saved row becomes
            // the whole string.
            if(object.Equals(parameters, null))
            {
                parameters = s;
            }
            else if(parameters.Equals(""))
            {
                parameters = s;
            }
            else
            {
                string[] valori = parameters.Split(';');
                bool trovato = false;
                for (int i = 1; i <= valori.Length; i++)
                {
                    // The match is the text "key=" found anywhere in the entry, and every matching
                    // entry is replaced. For example, parameters "A=1;B=2" with s "B=5" becomes
                    // "A=1;B=5".
                    if (valori[i-1].IndexOf(key + "=")>-1)
                    {
                        valori[i-1] = s;
                        trovato = true;
                    }
                }

                // Only a replacement needs the rejoin. An unseen key is appended after a ';', so
                // "A=1" plus "C=3" gives "A=1;C=3".
                if (trovato)
                {
                    parameters = "";
                    for (int i = 1; i <= valori.Length; i++)
                    {
                        parameters += valori[i-1];
                        if (i < valori.Length)
                            parameters += ";";
                    }
                }
                else
                {
                    parameters = parameters + ";" + s;
                }
            }
        }

        /// <summary>
        /// Looks for the object named by ot_type and objID in component first, then in
        /// component.cmpTipologie if it is not found there. If neither has it, the method returns
        /// early, leaving the grid empty and the default title in place.
        /// </summary>
        private void frmParametersEditor_Load(object sender, System.EventArgs e)
        {
            if (ot_type == 208)
            {
                tipologia = (csiTipologia)component.getObject(ot_type, "ID", objID.ToString());
                if (object.Equals(tipologia, null) && !object.Equals(component.cmpTipologie, null))
                    tipologia = (csiTipologia)(component.cmpTipologie.getObject(ot_type, "ID", objID.ToString()));

                if (object.Equals(tipologia, null))
                    return;

                parameters = tipologia.Parametri;
                loadUsedParameters();

                // The title gets an "[ARCHIVIO] " prefix when component reports the tipologie
                // archive.
                if (component.isArchivio("tipologie"))
                    this.Text = "[ARCHIVIO] ";
                else
                    this.Text = "";
                this.Text += tipologia.Descrizione + " --> Parametri";

                // The picture is optional: a ".jpg" named after Elemento under the etc path
                // replaces the default image only if that file exists.
                string filename = component.getEtcPath() + tipologia.Elemento + ".jpg";
                if (System.IO.File.Exists(filename))
                    this.pictureBox1.Load(filename);
            }
            else if (ot_type == 262)
            {
                tipo = (csiTipo)component.getObject(ot_type, "ID", objID.ToString());
                if (object.Equals(tipo, null) && !object.Equals(component.cmpTipologie, null))
                    tipo = (csiTipo)(component.cmpTipologie.getObject(ot_type, "ID", objID.ToString()));

                if (object.Equals(tipo, null))
                    return;

                parameters = tipo.Parametri;
                loadUsedParameters();

                if (component.isArchivio("tipologie"))
                    this.Text = "[ARCHIVIO] ";
                else
                    this.Text = "";
                this.Text += tipo.Descrizione + " --> Parametri"; 
                
                // For a tipo, the picture is chosen by Categoria instead of Elemento.
                string filename = component.getEtcPath() + tipo.Categoria + ".jpg";
                if (System.IO.File.Exists(filename))
                    this.pictureBox1.Load(filename);
            }
        }

        private void CategorieComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            loadUsedParameters();
        }

        /// <summary>
        /// Asks the host, through component.handleCommand, to run command 1 on parameter
        /// definitions (type 225), passing this form along.
        /// </summary>
        private void ModifyParametersButton_Click(object sender, System.EventArgs e)
        {
            csiActionCommand command = new csiActionCommand(component, this);
            command.cmd = 1;
            command.ot_type = 225;
            component.handleCommand.Invoke(command);
        }

        /// <summary>
        /// Reloading from parameters drops any unsaved edits in the grid.
        /// </summary>
        private void RefreshButton_Click(object sender, System.EventArgs e)
        {
            loadUsedParameters();
        }

        /// <summary>
        /// Order matters: grid values must be merged into parameters before the string is copied
        /// into the object's Parametri. The button's DialogResult is OK, so a modal caller sees OK
        /// after Close.
        /// </summary>
        private void SaveButton_Click(object sender, System.EventArgs e)
        {
            SaveUsedParameters();
            if (ot_type == 208)
                tipologia.Parametri = parameters;
            else if (ot_type == 262)
                tipo.Parametri = parameters;

            this.Close();
        }

        /// <summary>
        /// Closes without touching parameters or the object; the button's DialogResult is Cancel.
        /// </summary>
        private void CancelButton_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void UsedParametersListBox_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {

        }

        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// The tooltip for any cell in a row is the Limiti text of that row's parameter, looked up
        /// by the name in column 1.
        /// </summary>
        private void dataGridView1_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            string nome = ((string)dataGridView1.Rows[e.RowIndex].Cells[1].Value);
            csiParametro param = findParameter(nome);
            if (!object.Equals(param, null))
                e.ToolTipText = param.Limiti;
        }

        /// <summary>
        /// Edits the value of the single selected row: point2Dlist values through a data sheet, and
        /// "string#" values by picking a tipologia from a list.
        /// </summary>
        private void modificaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataGridView1.SelectedRows.Count == 1)
            {
                string nome = ((string)dataGridView1.SelectedRows[0].Cells[1].Value);
                csiParametro param = findParameter(nome);
                if (!object.Equals(param, null))
                { 
                    if(param.Tipo.StartsWith("point2Dlist"))
                    {
                        // _data must be filled before ShowDataSheet, which receives that table.
                        // getUpdateData reads it back afterwards to rewrite the cell.
                        _data = createData(param.Descrizione, param.Tipo, (string)dataGridView1.SelectedRows[0].Cells[2].Value, param.Udm);
                        csiActionCommand.ShowDataSheet(component, this, "Dati " + param.Descrizione, _data, null);
                        dataGridView1.SelectedRows[0].Cells[2].Value = getUpdateData(param.Tipo);
                    }
                    else if(param.Tipo.Contains("string#")) // sottotipo Filtro
                    {
                        // The text after the 7-character "string#" prefix is the category pattern
                        // for the LIKE filter. An empty pattern skips the selection.
                        string arch = param.Tipo.Substring(7);
                        if (!arch.Equals(""))
                        {
                            // The chosen tipologia's Nome becomes the value. A null result leaves
                            // the cell unchanged.
                            csiTipologia tip = (csiTipologia)csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Seleziona da lista", 208, "Categoria LIKE '" + arch + "'", false, component.getCmpArchivio("tipologie"), false);
                            if(tip!=null)
                                dataGridView1.SelectedRows[0].Cells[2].Value = tip.Nome;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Charts the point2Dlist value of the selected row in a modal frmFlexibleChart titled with
        /// the parameter's Descrizione.
        /// </summary>
        private void visualizzaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataGridView1.SelectedRows.Count == 1)
            {
                string nome = ((string)dataGridView1.SelectedRows[0].Cells[0].Value);
                string name = ((string)dataGridView1.SelectedRows[0].Cells[1].Value);
                csiParametro param = findParameter(name);
                if (param != null)
                {
                    if( param.Tipo.StartsWith("point2Dlist"))
                    {
                        csiSeriesDataChart serie = createChartSerie((string)dataGridView1.SelectedRows[0].Cells[2].Value);
                        if (serie != null)
                        {
                            selbeZa.csiChartData cd = new selbeZa.csiChartData();
                            cd.Title = param.Descrizione;
                            frmFlexibleChart fc;
                            if (param.Udm != null)
                            { 
                                // Axis titles come from Udm in the same "x;y" form that createData
                                // uses for column names. Otherwise they are left unset.
                                string[] udmtype = param.Udm.Split(';'); ;
                                if (udmtype != null && udmtype.Length == 2)
                                {
                                    cd.AsseXTitle = udmtype[0]; cd.AsseYTitle = udmtype[1];
                                }
                            }

                            cd.addSeries(serie);
                            fc = new frmFlexibleChart();
                            fc.chartData = cd;
                            fc.ShowDialog();
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Decides which items the grid's context menu shows for the single selected row.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            if (dataGridView1.SelectedRows.Count == 1)
            {

                string nome = ((string)dataGridView1.SelectedRows[0].Cells[1].Value);
                csiParametro param = findParameter(nome);
                // The menu does not open for a row without a definition, or for a type that
                // neither action handles. When there is not exactly one selected row, it opens
                // with the items as last set.
                if (object.Equals(param, null) || !(param.Tipo.StartsWith("point2Dlist") || param.Tipo.Contains("string#")))
                    e.Cancel = true;
                if (object.Equals(param, null))
                    return;

                // Modifica is offered for both point2Dlist and "string#" types, while Visualizza
                // applies only to point2Dlist.
                modificaToolStripMenuItem.Visible = (param.Tipo.StartsWith("point2Dlist")|| param.Tipo.Contains("string#"));
                visualizzaToolStripMenuItem.Visible = param.Tipo.StartsWith("point2Dlist");
            }
        }

        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmParametersEditor2));
            this.SaveButton = new System.Windows.Forms.Button();
            this.CancelButton = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Descrizione = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Parametro = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Valore = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.modificaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.visualizzaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // SaveButton
            // 
            this.SaveButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.SaveButton.Location = new System.Drawing.Point(539, 337);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(72, 23);
            this.SaveButton.TabIndex = 8;
            this.SaveButton.Text = "Salva";
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // CancelButton
            // 
            this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton.Location = new System.Drawing.Point(620, 337);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(72, 23);
            this.CancelButton.TabIndex = 9;
            this.CancelButton.Text = "Annulla";
            this.CancelButton.UseVisualStyleBackColor = true;
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::melnoMex.Properties.Resources.Categoria;
            this.pictureBox1.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.InitialImage")));
            this.pictureBox1.Location = new System.Drawing.Point(349, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(350, 310);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 10;
            this.pictureBox1.TabStop = false;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Descrizione,
            this.Parametro,
            this.Valore});
            this.dataGridView1.ContextMenuStrip = this.contextMenuStrip1;
            this.dataGridView1.Location = new System.Drawing.Point(2, 12);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(341, 310);
            this.dataGridView1.TabIndex = 11;
            this.dataGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellClick);
            this.dataGridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridView1_CellFormatting);
            this.dataGridView1.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(this.dataGridView1_CellToolTipTextNeeded);
            // 
            // Descrizione
            // 
            this.Descrizione.HeaderText = "Descrizione";
            this.Descrizione.Name = "Descrizione";
            this.Descrizione.ReadOnly = true;
            this.Descrizione.Width = 160;
            // 
            // Parametro
            // 
            this.Parametro.HeaderText = "Parametro";
            this.Parametro.Name = "Parametro";
            this.Parametro.Width = 80;
            // 
            // Valore
            // 
            this.Valore.HeaderText = "Valore";
            this.Valore.Name = "Valore";
            this.Valore.Width = 80;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.modificaToolStripMenuItem,
            this.visualizzaToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(181, 70);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // modificaToolStripMenuItem
            // 
            this.modificaToolStripMenuItem.Name = "modificaToolStripMenuItem";
            this.modificaToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.modificaToolStripMenuItem.Text = "Modifica...";
            this.modificaToolStripMenuItem.Click += new System.EventHandler(this.modificaToolStripMenuItem_Click);
            // 
            // visualizzaToolStripMenuItem
            // 
            this.visualizzaToolStripMenuItem.Name = "visualizzaToolStripMenuItem";
            this.visualizzaToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.visualizzaToolStripMenuItem.Text = "Visualizza grafico";
            this.visualizzaToolStripMenuItem.Click += new System.EventHandler(this.visualizzaToolStripMenuItem_Click);
            // 
            // frmParametersEditor2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(704, 372);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.SaveButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmParametersEditor2";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Editor di Parametri";
            this.Load += new System.EventHandler(this.frmParametersEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
