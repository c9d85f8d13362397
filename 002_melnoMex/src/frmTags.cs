/*
 * Dialog that edits the semicolon-separated "Tags" variable of one or more csiObject instances,
 * which the caller places in objs before showing it. On load it lists the first object's tags in
 * the list box and refills the combo box from a static collection that the previous instance saved
 * when it closed. Aggiungi and Elimina edit the list, and OK joins it with ';' and passes it to
 * the first object's component through setTags, together with the whole array. objs must be set
 * before Load, because a null or empty array closes the dialog at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using selbeZa;
using System.Linq;
using System.Windows.Forms.VisualStyles;

namespace melnoMex
{
    public class frmTags : System.Windows.Forms.Form
    {
        /// <summary>
        /// Objects whose tags are edited; only objs[0] supplies the initial tags and the component
        /// that stores the result.
        /// </summary>
        public csiObject[] objs;
        /// <summary>
        /// Static, so it outlives the form: each closing stores the combo items here and the next
        /// instance copies them back in, giving the combo a history of entered tags across dialogs.
        /// </summary>
        private static ComboBox.ObjectCollection storedTags; //X passaggio tra maschere
        private System.Windows.Forms.Button CancelButton;
        private System.Windows.Forms.Button OKbutton;
        private System.Windows.Forms.ComboBox TagsToAddComboBox;
        private ListBox lboxTags;
        private Button btnRemove;
        private Button btnAdd;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        //=======================================================================
        //=======================================================================
        #region "Metodi"
        //=======================================================================
        //=======================================================================
        public frmTags()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }


        private void OKbutton_Click(object sender, System.EventArgs e)
        {
            string str1 = "";

            // Builds str1 with ';' only between items: the list "a","b","c" gives "a;b;c", and an
            // empty list gives "".
            for (int k = 1; k <= lboxTags.Items.Count; k++)
            {
                str1 += lboxTags.Items[k-1];
                if (k < lboxTags.Items.Count) str1 += ";";
            }

            // Any exception from the lookup or from setTags is swallowed, and the dialog closes
            // either way.
            try
            {
                csiComponent component = ((csiObject[])objs)[0].component;
                foreach (csiObject csiObject in objs)
                    component.setTags(objs, str1);
            }
            catch
            {
            }
            Close();
        }

        private void TagsComboBox_TextChanged(object sender, EventArgs e)
        {

        }
        //=======================================================================
        //=======================================================================
        #endregion
        //=======================================================================
        //=======================================================================
        #region "Eventi"

        //=======================================================================
        //=======================================================================
        #endregion
        //=======================================================================
        //=======================================================================

        private void frmTags_Load(object sender, EventArgs e)
        {
            // With nothing to edit the dialog closes, and the return keeps the title and list code
            // from indexing objs[0].
            if (objs == null || objs.Length == 0)
            {
                Close();
                return;
            }
            if (objs.Length == 1)
                this.Text = "Modifica Tags di " + objs[0].getLinkName();
            else
                this.Text = "Modifica Tags di " + objs.Length.ToString() + " elementi";

            // Initial tags come from the first object only, even when several are edited;
            // "red;blue" shows two rows, and Split keeps empty parts, so "a;;b" also yields an
            // empty row.
            string strt = objs[0].getVarS("Tags");
            if (strt != null && strt != "")
            {
                string[] lst = strt.Split(new char[] { ';' });
                if (lst != null && lst.Length > 0)
                {
                    foreach (string s in lst)
                        lboxTags.Items.Add(s);
                }
            }

            // Null until some earlier instance has closed in this process.
            if (storedTags != null) // traffer collection
            {
                foreach (string tag in storedTags)
                    TagsToAddComboBox.Items.Add(tag);

            }
                
        }

        private void frmTags_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, OK or Cancel, so combo additions are kept even when the list
            // changes are discarded.
            storedTags = TagsToAddComboBox.Items; // salva i tags inseriti nella combo
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Empty combo text is ignored; a tag already in the list is not added twice, and a new
            // tag also joins the combo history if it is not already there.
            if (TagsToAddComboBox.Text != "")
            {
                string nomeTag = TagsToAddComboBox.Text;
                if (lboxTags.Items.IndexOf(nomeTag) < 0)
                {
                    lboxTags.Items.Add(nomeTag);
                    if (TagsToAddComboBox.Items.IndexOf(nomeTag) == -1) 
                        TagsToAddComboBox.Items.Add(nomeTag);
                }

            }
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (lboxTags.SelectedItems.Count > 0)
            {
                // Walks the selection from the end: each Remove also drops the item from
                // SelectedItems, so counting down keeps index k-1 valid while the collection
                // shrinks.
                for (int k = lboxTags.SelectedItems.Count; k >= 1; k--)
                    lboxTags.Items.Remove(lboxTags.SelectedItems[k - 1]);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.CancelButton = new System.Windows.Forms.Button();
            this.OKbutton = new System.Windows.Forms.Button();
            this.TagsToAddComboBox = new System.Windows.Forms.ComboBox();
            this.lboxTags = new System.Windows.Forms.ListBox();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // CancelButton
            // 
            this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton.Location = new System.Drawing.Point(67, 285);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(52, 23);
            this.CancelButton.TabIndex = 3;
            this.CancelButton.Text = "Annulla";
            this.CancelButton.UseVisualStyleBackColor = true;
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // OKbutton
            // 
            this.OKbutton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKbutton.Location = new System.Drawing.Point(134, 285);
            this.OKbutton.Name = "OKbutton";
            this.OKbutton.Size = new System.Drawing.Size(44, 23);
            this.OKbutton.TabIndex = 4;
            this.OKbutton.Text = "OK";
            this.OKbutton.UseVisualStyleBackColor = true;
            this.OKbutton.Click += new System.EventHandler(this.OKbutton_Click);
            // 
            // TagsToAddComboBox
            // 
            this.TagsToAddComboBox.FormattingEnabled = true;
            this.TagsToAddComboBox.Location = new System.Drawing.Point(20, 248);
            this.TagsToAddComboBox.Margin = new System.Windows.Forms.Padding(2);
            this.TagsToAddComboBox.Name = "TagsToAddComboBox";
            this.TagsToAddComboBox.Size = new System.Drawing.Size(202, 21);
            this.TagsToAddComboBox.TabIndex = 7;
            this.TagsToAddComboBox.TextChanged += new System.EventHandler(this.TagsComboBox_TextChanged);
            // 
            // lboxTags
            // 
            this.lboxTags.FormattingEnabled = true;
            this.lboxTags.Location = new System.Drawing.Point(20, 13);
            this.lboxTags.Name = "lboxTags";
            this.lboxTags.Size = new System.Drawing.Size(202, 173);
            this.lboxTags.TabIndex = 8;
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(20, 192);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(59, 23);
            this.btnRemove.TabIndex = 9;
            this.btnRemove.Text = "Elimina";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(20, 221);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(59, 23);
            this.btnAdd.TabIndex = 10;
            this.btnAdd.Text = "Aggiungi";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // frmTags
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(242, 324);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.lboxTags);
            this.Controls.Add(this.TagsToAddComboBox);
            this.Controls.Add(this.OKbutton);
            this.Controls.Add(this.CancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTags";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Modifica Tags";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmTags_FormClosing);
            this.Load += new System.EventHandler(this.frmTags_Load);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
