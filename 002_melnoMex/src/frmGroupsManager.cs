/*
 * Implements a dialog that puts a selected element into a named group, removes it, or moves it
 * within the group. It reads and writes everything through the public component, using the element
 * and group type numbers. The caller must set component, filter, element_ot_type and group_ot_type
 * before the form loads, because the Load handler reads them at once. Picking a group in the combo
 * box caches that group's element array in elements_group and fills the right-hand list. After
 * every add, delete or move, the array is read again from the group and the list is redrawn, so
 * positions always match the stored order.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
	public class frmGroupsManager : System.Windows.Forms.Form
	{
		#region visual
		private System.Windows.Forms.ListBox ElementsListBox;
		private System.Windows.Forms.ListBox GroupListBox;
		private System.Windows.Forms.Button AddButton;
		private System.Windows.Forms.Button UpButton;
		private System.Windows.Forms.Button DownButton;
		private System.Windows.Forms.ComboBox GroupsComboBox;
		private System.Windows.Forms.Button NewButton;
		private System.Windows.Forms.Button RemoveButton;
		private System.Windows.Forms.Label ElementiLabel;
		private System.Windows.Forms.Button DeleteButton;
		private System.Windows.Forms.Button ExitButton;
		private System.Windows.Forms.Label GruppiLabel;
		#endregion
	
		public selbeZa.csiComponent component = null;
		public string filter = "";
		public int element_ot_type = 0;
		public int group_ot_type = 0;
		/// <summary>
		/// Cached copy of the current group's elements, read back from the group after each change.
		/// It is null until a group is selected.
		/// </summary>
		private csiObjectInSelection[] elements_group = null;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
	public frmGroupsManager()
	{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
	}

#region Métodos Definidos por el Usuario
	private void ExitButton_Click(object sender, System.EventArgs e)
	{
		this.Close();
	}
	private void frmGroups_Load(object sender, System.EventArgs e)
	{
		this.loadElements();
		this.loadGroups();
		// The create and delete-group buttons are shown only for group type 925. RemoveButton
		// simply follows NewButton's visibility.
		NewButton.Visible = (group_ot_type == 925);
		RemoveButton.Visible = NewButton.Visible;
	}
	public void loadElements()
	{
		string[] items = null;
		ElementiLabel.Text = component.getObject(element_ot_type).objectListName();
		items = component.fillStringList(items,element_ot_type,"Nome",filter,false);
		// Adds names to the list without clearing it first, so each call appends to what is
		// already there.
		ElementsListBox.Items.AddRange(items);
	}
	/// <summary>
	/// Fills the combo box with every object of the group type, with no filter. It clears the combo
	/// first, so it can be called again after a group is created.
	/// </summary>
	public void loadGroups()
	{
		string[] items = null;
		GruppiLabel.Text = component.getObject(group_ot_type).objectListName();
		items = component.fillStringList(items,group_ot_type,"Nome",false);
		GroupsComboBox.Items.Clear();
		GroupsComboBox.Items.AddRange(items);
	}
	/// <summary>
	/// Rebuilds the group list from the cached elements_group without asking the group again. Null
	/// entries are skipped, not shown.
	/// </summary>
	public void refreshListGroup()
	{
		this.GroupListBox.Items.Clear();
		if (!Object.Equals(elements_group, null))
		{
			for (int i=1;i <= elements_group.Length;i++)
			{
				csiObjectInSelection o = elements_group[i-1];
				if (!Object.Equals(o, null))
				this.GroupListBox.Items.Add(o.nome);
			}
		}
	}
	public void selectGroup()
	{
		string group_name = this.GroupsComboBox.Text;
		IGroup toGroup = (IGroup)component.getObject(group_ot_type,"Nome",group_name);
		GroupListBox.Items.Clear();
		if (!Object.Equals(toGroup, null))
		{
			// Caches the array so refreshListGroup and later edits can use it. If no group matches
			// the typed name, the list stays empty and the cache keeps its old value.
			elements_group = toGroup.getElements();
			if (!Object.Equals(elements_group, null))
			{
				for (int i=1;i <= elements_group.Length;i++)
				{
					csiObjectInSelection o = elements_group[i-1];
					if (!Object.Equals(o, null))
						this.GroupListBox.Items.Add(o.nome);
					else
						this.GroupListBox.Items.Add("SCONOSCIUTA");
				}
			}
		}
	}
	public void addElement()
	{
		if (ElementsListBox.SelectedIndex == -1) return;
		string 	group_name = GroupsComboBox.Text;
		if (group_name.Equals(""))
		 csiActionCommand.ShowMessage(component,this,"Selezionare un gruppo");
		else
		{
			string name = ((string)ElementsListBox.Items[ElementsListBox.SelectedIndex]);
			csiObject to = component.getObject(element_ot_type,"Nome",name);
			// For type 208 only, when the main component has no such element, the lookup is tried
			// again in cmpTipologie.
			if (to == null && element_ot_type == 208 && component.cmpTipologie != null)
				to = component.cmpTipologie.getObject(element_ot_type,"Nome",name);
			if (to != null)
			{
				csiObject group = component.getObject(group_ot_type,"Nome",group_name);
				if (group == null)
				{
					csiActionCommand.ShowMessage(component,this,"Il gruppo è inesistente!");
					return;
				}

				// The group stores its members as one string of links separated by semicolons. For
				// example, "" becomes "L" and "A" becomes "A;L", where L is the new element's
				// getLink() value.
				string grs = group.getVarS("Elementi");
				if(!grs.Equals(""))
					grs+=";";
				grs+=to.getLink();
				((IGroup)group).setElements(grs);
				elements_group = ((IGroup)group).getElements();
				this.refreshListGroup();
			}
			else 
				csiActionCommand.ShowMessage(component,this,"L'elemento è inesistente!");
		}
	}
	public void delElement()
	{
		if (GroupListBox.SelectedIndex == -1) return;
		string 	group_name = GroupsComboBox.Text;
		IGroup toGroup = (IGroup)component.getObject(group_ot_type,"Nome",group_name);
		if (Object.Equals(toGroup, null)) return;
		// Group positions are 1-based, so the list index is shifted by one. The list is refreshed
		// only if the group reports success.
		if (toGroup.remove(GroupListBox.SelectedIndex+1))
		{
			elements_group = toGroup.getElements();
			this.refreshListGroup();
		}


}
	public void upElement()
	{
		// Index 0 is already at the top, and -1 means nothing is selected, so both return early.
		if (GroupListBox.SelectedIndex <= 0) return;
		string 	group_name = GroupsComboBox.Text;
		IGroup toGroup = (IGroup)component.getObject(group_ot_type,"Nome",group_name);
		if (!Object.Equals(toGroup, null))
		{
			if (toGroup.up(GroupListBox.SelectedIndex+1))
			{
				elements_group = toGroup.getElements();
				this.refreshListGroup();
			}
		}
}
	public void downElement()
	{
		// Blocks the case with no selection and the last row. With 5 rows, only indices 0 to 3 can
		// move down, and index 4 returns.
		if (GroupListBox.SelectedIndex <= -1 || GroupListBox.SelectedIndex > GroupListBox.Items.Count-2) return;
		string 	group_name = GroupsComboBox.Text;
		IGroup toGroup = (IGroup)component.getObject(group_ot_type,"Nome",group_name);
		if (!Object.Equals(toGroup, null))
		{
			if (toGroup.down(GroupListBox.SelectedIndex+1))
			{
				elements_group = toGroup.getElements();
				this.refreshListGroup();
			}
		}
	}
	private void NewButton_Click(object sender, System.EventArgs e)
	{
		// The combo's free text is used as the new group's name. An existing group with that name
		// is refused before anything is created.
		IGroup g = (IGroup)component.getObject(group_ot_type,"Nome",GroupsComboBox.Text);
		if (g != null) 
		{
			csiActionCommand.ShowMessage(component,this,"Il gruppo: " + GroupsComboBox.Text + " già esiste");
			return;
		}
		csiGerarchiaTubazioni.add(component,GroupsComboBox.Text);
		loadGroups();
	}
#endregion
	private void GroupsComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		this.selectGroup();
	}

	private void AddButton_Click(object sender, System.EventArgs e)
	{
		this.addElement();
	}

	private void DeleteButton_Click(object sender, System.EventArgs e)
	{
		this.delElement();
	}

	private void UpButton_Click(object sender, System.EventArgs e)
	{
		this.upElement();
	}

	private void DownButton_Click(object sender, System.EventArgs e)
	{
		this.downElement();
	}

	private void RemoveButton_Click(object sender, System.EventArgs e)
	{
		string 	group_name = GroupsComboBox.Text;
		IGroup toGroup = (IGroup)component.getObject(group_ot_type,"Nome",group_name);
		if (!Object.Equals(toGroup, null))
		{
			// The group is deleted only after the user confirms. The combo entry and the list are
			// cleared, but elements_group keeps its last value.
			if(MessageBox.Show("Eliminare il gruppo " + group_name + "?", "Avvertenza", MessageBoxButtons.YesNo) == DialogResult.Yes) 
			{
				component.removeObject(((csiObject)toGroup).csiType(), ((csiObject)toGroup).ID);
				GroupListBox.Items.Clear();
				GroupsComboBox.Items.Remove(group_name);
			}
		}
	}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGroupsManager));
			this.ElementsListBox = new System.Windows.Forms.ListBox();
			this.GroupListBox = new System.Windows.Forms.ListBox();
			this.AddButton = new System.Windows.Forms.Button();
			this.UpButton = new System.Windows.Forms.Button();
			this.DownButton = new System.Windows.Forms.Button();
			this.GroupsComboBox = new System.Windows.Forms.ComboBox();
			this.NewButton = new System.Windows.Forms.Button();
			this.RemoveButton = new System.Windows.Forms.Button();
			this.ElementiLabel = new System.Windows.Forms.Label();
			this.DeleteButton = new System.Windows.Forms.Button();
			this.ExitButton = new System.Windows.Forms.Button();
			this.GruppiLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// ElementsListBox
			// 
			this.ElementsListBox.FormattingEnabled = true;
			this.ElementsListBox.HorizontalScrollbar = true;
			this.ElementsListBox.Location = new System.Drawing.Point(12, 34);
			this.ElementsListBox.Name = "ElementsListBox";
			this.ElementsListBox.Size = new System.Drawing.Size(252, 355);
			this.ElementsListBox.TabIndex = 0;
			// 
			// GroupListBox
			// 
			this.GroupListBox.FormattingEnabled = true;
			this.GroupListBox.HorizontalScrollbar = true;
			this.GroupListBox.Location = new System.Drawing.Point(357, 52);
			this.GroupListBox.Name = "GroupListBox";
			this.GroupListBox.Size = new System.Drawing.Size(287, 342);
			this.GroupListBox.TabIndex = 1;
			// 
			// AddButton
			// 
			this.AddButton.Location = new System.Drawing.Point(270, 100);
			this.AddButton.Name = "AddButton";
			this.AddButton.Size = new System.Drawing.Size(81, 23);
			this.AddButton.TabIndex = 2;
			this.AddButton.Text = "Aggiungi >>";
			this.AddButton.UseVisualStyleBackColor = true;
			this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
			// 
			// UpButton
			// 
			this.UpButton.Image = ((System.Drawing.Image)(resources.GetObject("UpButton.Image")));
			this.UpButton.Location = new System.Drawing.Point(323, 342);
			this.UpButton.Name = "UpButton";
			this.UpButton.Size = new System.Drawing.Size(28, 23);
			this.UpButton.TabIndex = 3;
			this.UpButton.UseVisualStyleBackColor = true;
			this.UpButton.Click += new System.EventHandler(this.UpButton_Click);
			// 
			// DownButton
			// 
			this.DownButton.Image = ((System.Drawing.Image)(resources.GetObject("DownButton.Image")));
			this.DownButton.Location = new System.Drawing.Point(323, 371);
			this.DownButton.Name = "DownButton";
			this.DownButton.Size = new System.Drawing.Size(28, 23);
			this.DownButton.TabIndex = 4;
			this.DownButton.UseVisualStyleBackColor = true;
			this.DownButton.Click += new System.EventHandler(this.DownButton_Click);
			// 
			// GroupsComboBox
			// 
			this.GroupsComboBox.FormattingEnabled = true;
			this.GroupsComboBox.Location = new System.Drawing.Point(357, 25);
			this.GroupsComboBox.Name = "GroupsComboBox";
			this.GroupsComboBox.Size = new System.Drawing.Size(287, 21);
			this.GroupsComboBox.TabIndex = 5;
			this.GroupsComboBox.SelectedIndexChanged += new System.EventHandler(this.GroupsComboBox_SelectedIndexChanged);
			// 
			// NewButton
			// 
			this.NewButton.Image = global::melnoMex.Properties.Resources._335;
			this.NewButton.Location = new System.Drawing.Point(650, 52);
			this.NewButton.Name = "NewButton";
			this.NewButton.Size = new System.Drawing.Size(28, 23);
			this.NewButton.TabIndex = 6;
			this.NewButton.UseVisualStyleBackColor = true;
			this.NewButton.Click += new System.EventHandler(this.NewButton_Click);
			// 
			// RemoveButton
			// 
			this.RemoveButton.Image = global::melnoMex.Properties.Resources.cancel;
			this.RemoveButton.Location = new System.Drawing.Point(650, 77);
			this.RemoveButton.Name = "RemoveButton";
			this.RemoveButton.Size = new System.Drawing.Size(28, 23);
			this.RemoveButton.TabIndex = 7;
			this.RemoveButton.UseVisualStyleBackColor = true;
			this.RemoveButton.Click += new System.EventHandler(this.RemoveButton_Click);
			// 
			// ElementiLabel
			// 
			this.ElementiLabel.AutoSize = true;
			this.ElementiLabel.Location = new System.Drawing.Point(12, 17);
			this.ElementiLabel.Name = "ElementiLabel";
			this.ElementiLabel.Size = new System.Drawing.Size(50, 13);
			this.ElementiLabel.TabIndex = 8;
			this.ElementiLabel.Text = "Elementi:";
			// 
			// DeleteButton
			// 
			this.DeleteButton.Location = new System.Drawing.Point(270, 129);
			this.DeleteButton.Name = "DeleteButton";
			this.DeleteButton.Size = new System.Drawing.Size(81, 23);
			this.DeleteButton.TabIndex = 9;
			this.DeleteButton.Text = "<< Elimina";
			this.DeleteButton.UseVisualStyleBackColor = true;
			this.DeleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
			// 
			// ExitButton
			// 
			this.ExitButton.Location = new System.Drawing.Point(650, 368);
			this.ExitButton.Name = "ExitButton";
			this.ExitButton.Size = new System.Drawing.Size(36, 23);
			this.ExitButton.TabIndex = 10;
			this.ExitButton.Text = "Esci";
			this.ExitButton.UseVisualStyleBackColor = true;
			this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
			// 
			// GruppiLabel
			// 
			this.GruppiLabel.AutoSize = true;
			this.GruppiLabel.Location = new System.Drawing.Point(357, 9);
			this.GruppiLabel.Name = "GruppiLabel";
			this.GruppiLabel.Size = new System.Drawing.Size(41, 13);
			this.GruppiLabel.TabIndex = 11;
			this.GruppiLabel.Text = "Gruppi:";
			// 
			// frmGroupsManager
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(699, 403);
			this.Controls.Add(this.GruppiLabel);
			this.Controls.Add(this.ExitButton);
			this.Controls.Add(this.DeleteButton);
			this.Controls.Add(this.ElementiLabel);
			this.Controls.Add(this.RemoveButton);
			this.Controls.Add(this.NewButton);
			this.Controls.Add(this.GroupsComboBox);
			this.Controls.Add(this.DownButton);
			this.Controls.Add(this.UpButton);
			this.Controls.Add(this.AddButton);
			this.Controls.Add(this.GroupListBox);
			this.Controls.Add(this.ElementsListBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmGroupsManager";
			this.Text = "Gestione gruppi";
			this.Load += new System.EventHandler(this.frmGroups_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
