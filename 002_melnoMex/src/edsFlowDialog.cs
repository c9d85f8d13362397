/*
 * Builds a modal input dialog at run time from an XML description and returns what the user
 * entered. execute finds the FormView whose Name matches the requested dialog, turns each FormItem
 * child into a control through the add methods, then shows the form modally. Each add method
 * appends to a top-down flow panel, so items appear in document order. On OK, OKbutton_Click
 * copies the Text of every named control into the shared controls dictionary, which execute
 * returns and getValue reads; after Cancel the dictionary is left as it was.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using selbeZa;
namespace melnoMex
{
    public partial class edsFlowDialog : Form
    {
        /// <summary>
        /// Maps control name to its Text as captured on OK; created empty in the constructor and
        /// filled only by OKbutton_Click.
        /// </summary>
        public Dictionary<string, string> controls;
		/// <summary>
		/// Source of the entries for edsComboBox items; it must be assigned before execute reaches
		/// such an item, because addEdsComboBox reads it without a check.
		/// </summary>
		public csiComponent component;

        public edsFlowDialog()
        {
            InitializeComponent();
            controls = new Dictionary<string, string>();
        }
        /// <summary>
        /// Call this before adding combo boxes, because addComboBox sizes each one from the form
        /// width at the moment it is added.
        /// </summary>
        public void setWidth(int width)
        {
            this.Width = width;
        }
        /// <summary>
        /// Labels get no Name, so OKbutton_Click skips them and they never appear in the result.
        /// </summary>
        public void addLabel(string text)
        {
            Label lbl = new Label();
            lbl.Text = text;
            flowLayoutPanel.Controls.Add(lbl);
        }
        public void addTextBox(string name, string text)
        {
            TextBox txtBx = new TextBox();
            txtBx.Name = name;
            txtBx.Text = text;
            flowLayoutPanel.Controls.Add(txtBx);
        }
        /// <summary>
        /// selected is 1-based: for items A, B, C and selected 2, SelectedIndex becomes 1 and B is
        /// shown. A selected of 0 leaves nothing selected, and one above the item count makes the
        /// SelectedIndex assignment throw.
        /// </summary>
        public void addComboBox(string name, string[] items, int selected)
        {
            ComboBox cmbBx = new ComboBox();
            cmbBx.Name = name;
            cmbBx.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbBx.Width = this.Width - 10;
            for (int i = 1; i <= items.Length; i++)
                cmbBx.Items.Add(items[i - 1]);
            cmbBx.SelectedIndex = selected - 1;
            cmbBx.Parent = flowLayoutPanel;
            flowLayoutPanel.Controls.Add(cmbBx);
        }
        /// <summary>
        /// Fills the list with the propName string of each object of type ot_type, read from
        /// component with 1-based indices up to getDataCount. The first entry is then selected, so
        /// the type needs at least one object or setting SelectedIndex to 0 throws.
        /// </summary>
        public void addEdsComboBox(string name, int ot_type, string propName)
        {
            csiObject objDB;
            ComboBox cmbBx = new ComboBox();
            cmbBx.Name = name;
            cmbBx.DropDownStyle = ComboBoxStyle.DropDownList;
            int ndata = component.getDataCount(ot_type);
            for (int i = 1; i <= component.getDataCount(ot_type); i++)
            {
                objDB = component.getObject(ot_type, i);
                cmbBx.Items.Add(objDB.getVarS(propName));
            }
            cmbBx.SelectedIndex = 0;
            flowLayoutPanel.Controls.Add(cmbBx);
        }
        public void addDate(string name)
        {
            DateTimePicker dtp = new DateTimePicker();
            dtp.Name = name;
			dtp.Format = DateTimePickerFormat.Short;
			flowLayoutPanel.Controls.Add(dtp);
        }
        public void addCheckBox(string name, string text)
        {
            CheckBox cb = new CheckBox();
            cb.Name = name;
            cb.Text = text;
            flowLayoutPanel.Controls.Add(cb);
        }
        public void addUpDown(string name, decimal min, decimal max, decimal increment, decimal value, int dec)
        {
            NumericUpDown updown = new NumericUpDown();
            updown.Name = name;
            updown.Increment = increment;
            updown.Minimum = min;
            updown.Maximum = max;
            updown.Value = value;
            updown.DecimalPlaces = dec;
            flowLayoutPanel.Controls.Add(updown);
        }
		public void resize()
		{
		}
        /// <summary>
        /// Builds controls for every FormView under the EdiModIniDataSet root whose Name attribute
        /// equals dialogName; if none matches, an empty dialog is shown. Blocks in ShowDialog until
        /// the user closes the form.
        /// </summary>
        public Dictionary<string, string> execute(string filename, string dialogName)
        {
            string name = "";
            string[] item;
            XmlDocument doc = new XmlDocument();
            doc.Load(filename);
            XmlNodeList forms = doc.SelectNodes("EdiModIniDataSet/FormView");
            foreach (XmlNode node in forms)
            {
                foreach (XmlAttribute attr in node.Attributes)
                {
                    if (attr.Name == "Name")
                        name = attr.Value;
                }
                if (name == dialogName)
                {
                    foreach (XmlNode child in node.ChildNodes)
                    {
                        if (child.Name == "FormItem")
                        {
                            string type = "";
                            string def = "";
                            string val = "";
                            string min = "";
                            string max = "";
                            string inc = "";
                            string var = "";
                            // Each FormItem starts from these defaults, and attributes that are
                            // absent keep them. A Type not handled below adds no control.
                            string sel = "false";
                            string ot_type = "0";
                            string dec = "0";
                            string propName = "";
                            foreach (XmlAttribute child_attr in child.Attributes)
                            {
                                if (child_attr.Name == "Type")
                                    type = child_attr.Value;
                                else if (child_attr.Name == "Description")
                                    def = child_attr.Value;
                                else if (child_attr.Name == "Value")
                                    val = child_attr.Value;
                                else if (child_attr.Name == "Min")
                                    min = child_attr.Value;
                                else if (child_attr.Name == "Max")
                                    max = child_attr.Value;
                                else if (child_attr.Name == "Increment")
                                    inc = child_attr.Value;
                                else if (child_attr.Name == "Var")
                                    var = child_attr.Value;
                                else if (child_attr.Name == "Selected")
                                    sel = child_attr.Value;
                                else if (child_attr.Name == "ObjType")
                                    ot_type = child_attr.Value;
                                else if (child_attr.Name == "PropName")
                                    propName = child_attr.Value;
                                else if (child_attr.Name == "Dec")
                                    dec = child_attr.Value;
                            }
                            // Numeric attributes go through int.Parse and decimal.Parse, which
                            // throw FormatException on text that is not a number, such as a
                            // missing Min or Max left as an empty string.
                            if (type.Equals("Label")) addLabel(def);
                            else if (type.Equals("TextBox")) addTextBox(var, def);
                            else if (type.Equals("ComboBox"))
                            {
                                // Value lists the entries separated by semicolons: "A;B;C" gives
                                // three items, and Selected picks one by 1-based position.
                                item = val.Split(';');
                                addComboBox(var, item, int.Parse(sel));
                            }
                            else if (type.Equals("edsComboBox")) addEdsComboBox(var, int.Parse(ot_type), propName);
                            else if (type.Equals("CheckBox")) addCheckBox(var, def);
                            else if (type.Equals("Date")) addDate(var);
                            else if (type.Equals("UpDown")) addUpDown(var, decimal.Parse(min), decimal.Parse(max),
                                decimal.Parse(inc), decimal.Parse(val), int.Parse(dec));
                        }
                    }
                }
            }
			this.Text = dialogName;
			ShowDialog();
            return controls;
        }

        /// <summary>
        /// Runs before the form closes. Dictionary.Add throws on a repeated key, so control names
        /// must be unique within the dialog. Each value is the control's Text, so a NumericUpDown
        /// yields its number as text and a DateTimePicker its date in short format.
        /// </summary>
        private void OKbutton_Click(object sender, EventArgs e)
        {
            foreach (Control ctrl in this.flowLayoutPanel.Controls)
            {
                if (!ctrl.Name.Equals(""))
                {
                    controls.Add(ctrl.Name, ctrl.Text);
                }
            }
            Close();
        }

        private void toolTip1_Popup(object sender, PopupEventArgs e)
        {
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Returns the captured text for name, or an empty string when nothing was captured under
        /// that name, as after Cancel.
        /// </summary>
        public string getValue(string name)
        {
            string value = "";
            if (this.controls.TryGetValue(name, out value)) return value;
            else return "";
        }
    }
}
