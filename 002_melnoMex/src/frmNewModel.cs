/*
 * Lets the user pick one of the application's domains to create a new model from. On load,
 * LoadModel lists each domain in the static DomainsInfo that app reports as enabled, or as a test
 * domain while app is in test mode, and places it in the list group named by app.getGroup.
 * Selecting an item enables Crea; pressing it stores the item's name in modelName for the caller
 * to read after the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using selbeZa;
namespace melnoMex
{
	public class frmNewModel : System.Windows.Forms.Form
	{
		/// <summary>
		/// Both must be set before the form loads; if either is null the list stays empty and Crea
		/// stays disabled.
		/// </summary>
		public static csiApp app;
		public static List<csiDomainInfo> DomainsInfo;

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.ListView listModels;
		private System.Windows.Forms.ColumnHeader Tipo;
		private System.Windows.Forms.ImageList imgList;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnCreate;
		public string modelName = "";

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public frmNewModel()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		private void frmNewModel_Load(object sender, System.EventArgs e)
		{
			LoadModel();
		}

		private void LoadModel()
		{
			listModels.Clear();
			if (DomainsInfo != null && app != null)
			{
				for (int i = 1; i <= DomainsInfo.Count; i++)
				{
					csiDomainInfo di = DomainsInfo[i - 1];
					// Domains whose extension contains "mapps" are never offered.
					if (di.extension.Contains("mapps")) continue;
					bool active = app.getDomainEnabled(di.extension);
					if (!active)
					{
						if (app.isTest() &&
							app.getDomainTest(di.extension)) active = true;
					}
					if (active)
					{
						// The group is looked up by name among the eleven designer groups, and the
						// icon key is the extension plus ".ico", matching a key set on imgList.
						ListViewGroup group = listModels.Groups[app.getGroup(di.extension)];
						ListViewItem lvi = new ListViewItem(di.name, di.extension + ".ico", group);
						lvi.Tag = di.name;
						listModels.Items.Add(lvi);
					}
				}
			}
			btnCreate.Enabled = listModels.SelectedItems.Count > 0;
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// An empty modelName tells the caller that nothing was chosen.
			modelName = "";
			Close();
		}

		private void btnCreate_Click(object sender, System.EventArgs e)
		{
			// Crea carries DialogResult.OK, so the form closes after this handler without an
			// explicit Close.
			if (listModels.SelectedItems.Count > 0)
				modelName = (string)listModels.SelectedItems[0].Tag;
		}

		private void listModels_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			btnCreate.Enabled = listModels.SelectedItems.Count > 0;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("Strutture,Geotecnica", System.Windows.Forms.HorizontalAlignment.Left);
			System.Windows.Forms.ListViewGroup listViewGroup2 = new System.Windows.Forms.ListViewGroup("Idraulica", System.Windows.Forms.HorizontalAlignment.Left);
			System.Windows.Forms.ListViewGroup listViewGroup3 = new System.Windows.Forms.ListViewGroup("Impianti", System.Windows.Forms.HorizontalAlignment.Left);
			System.Windows.Forms.ListViewGroup listViewGroup4 = new System.Windows.Forms.ListViewGroup("Gestione", System.Windows.Forms.HorizontalAlignment.Left);
			System.Windows.Forms.ListViewGroup listViewGroup5 = new System.Windows.Forms.ListViewGroup("Topografia,Strade", System.Windows.Forms.HorizontalAlignment.Left);
			System.Windows.Forms.ListViewGroup listViewGroup6 = new System.Windows.Forms.ListViewGroup("Varie", System.Windows.Forms.HorizontalAlignment.Left);
			System.Windows.Forms.ListViewGroup listViewGroup7 = new System.Windows.Forms.ListViewGroup("Reti", System.Windows.Forms.HorizontalAlignment.Left);
			System.Windows.Forms.ListViewGroup listViewGroup8 = new System.Windows.Forms.ListViewGroup("Moduli accessori", System.Windows.Forms.HorizontalAlignment.Left);
			System.Windows.Forms.ListViewGroup listViewGroup9 = new System.Windows.Forms.ListViewGroup("Simulatori", System.Windows.Forms.HorizontalAlignment.Left);
			System.Windows.Forms.ListViewGroup listViewGroup10 = new System.Windows.Forms.ListViewGroup("Modelli", System.Windows.Forms.HorizontalAlignment.Left);
			System.Windows.Forms.ListViewGroup listViewGroup11 = new System.Windows.Forms.ListViewGroup("Archivi", System.Windows.Forms.HorizontalAlignment.Left);
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNewModel));
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnCreate = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.listModels = new System.Windows.Forms.ListView();
			this.Tipo = new System.Windows.Forms.ColumnHeader();
			this.imgList = new System.Windows.Forms.ImageList(this.components);
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.btnCancel);
			this.panel1.Controls.Add(this.btnCreate);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 495);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(458, 34);
			this.panel1.TabIndex = 0;
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(371, 5);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(78, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Annulla";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnCreate
			// 
			this.btnCreate.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnCreate.Location = new System.Drawing.Point(290, 5);
			this.btnCreate.Name = "btnCreate";
			this.btnCreate.Size = new System.Drawing.Size(78, 23);
			this.btnCreate.TabIndex = 0;
			this.btnCreate.Text = "Crea";
			this.btnCreate.UseVisualStyleBackColor = true;
			this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
			// 
			// panel2
			// 
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel2.Controls.Add(this.listModels);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(458, 495);
			this.panel2.TabIndex = 1;
			// 
			// listModels
			// 
			this.listModels.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.Tipo});
			this.listModels.Dock = System.Windows.Forms.DockStyle.Fill;
			listViewGroup1.Header = "Strutture,Geotecnica";
			listViewGroup1.Name = "Strutture,Geotecnica";
			listViewGroup2.Header = "Idraulica";
			listViewGroup2.Name = "Idraulica";
			listViewGroup3.Header = "Impianti";
			listViewGroup3.Name = "Impianti";
			listViewGroup4.Header = "Gestione";
			listViewGroup4.Name = "Gestione";
			listViewGroup5.Header = "Topografia,Strade";
			listViewGroup5.Name = "Topografia,Strade";
			listViewGroup6.Header = "Varie";
			listViewGroup6.Name = "Varie";
			listViewGroup7.Header = "Reti";
			listViewGroup7.Name = "Reti";
			listViewGroup8.Header = "Moduli accessori";
			listViewGroup8.Name = "Moduli accessori";
			listViewGroup9.Header = "Simulatori";
			listViewGroup9.Name = "Simulatori";
			listViewGroup10.Header = "Modelli";
			listViewGroup10.Name = "Modelli";
			listViewGroup11.Header = "Archivi";
			listViewGroup11.Name = "Archivi";
			this.listModels.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
																						 listViewGroup1,
																						 listViewGroup2,
																						 listViewGroup3,
																						 listViewGroup4,
																						 listViewGroup5,
																						 listViewGroup6,
																						 listViewGroup7,
																						 listViewGroup8,
																						 listViewGroup9,
																						 listViewGroup10,
																						 listViewGroup11});
			this.listModels.HideSelection = false;
			this.listModels.Location = new System.Drawing.Point(0, 0);
			this.listModels.MultiSelect = false;
			this.listModels.Name = "listModels";
			this.listModels.Size = new System.Drawing.Size(456, 493);
			this.listModels.SmallImageList = this.imgList;
			this.listModels.StateImageList = this.imgList;
			this.listModels.TabIndex = 0;
			this.listModels.UseCompatibleStateImageBehavior = false;
			this.listModels.View = System.Windows.Forms.View.SmallIcon;
			this.listModels.SelectedIndexChanged += new System.EventHandler(this.listModels_SelectedIndexChanged);
			// 
			// imgList
			// 
			this.imgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList.ImageStream")));
			this.imgList.TransparentColor = System.Drawing.Color.Transparent;
			this.imgList.Images.SetKeyName(0, "swmm.ico");
			this.imgList.Images.SetKeyName(1, "acq.ico");
			this.imgList.Images.SetKeyName(2, "anaprz.ico");
			this.imgList.Images.SetKeyName(3, "Antincendio.ico");
			this.imgList.Images.SetKeyName(4, "eltanix.ico");
			this.imgList.Images.SetKeyName(5, "blanc.ico");
			this.imgList.Images.SetKeyName(6, "def.ico");
			this.imgList.Images.SetKeyName(7, "hydrocalc.ico");
			this.imgList.Images.SetKeyName(8, "camini.ico");
			this.imgList.Images.SetKeyName(9, "canali.ico");
			this.imgList.Images.SetKeyName(10, "capriata.ico");
			this.imgList.Images.SetKeyName(11, "catasto.ico");
			this.imgList.Images.SetKeyName(12, "chrono.ico");
			this.imgList.Images.SetKeyName(13, "condint.ico");
			this.imgList.Images.SetKeyName(14, "condotte.ico");
			this.imgList.Images.SetKeyName(15, "curricula.ico");
			this.imgList.Images.SetKeyName(16, "dicho.ico");
			this.imgList.Images.SetKeyName(17, "dtm.ico");
			this.imgList.Images.SetKeyName(18, "edi.ico");
			this.imgList.Images.SetKeyName(19, "editerm.ico");
			this.imgList.Images.SetKeyName(20, "elektrico.ico");
			this.imgList.Images.SetKeyName(21, "fgn.ico");
			this.imgList.Images.SetKeyName(22, "fgn.ico");
			this.imgList.Images.SetKeyName(23, "fulm.ico");
			this.imgList.Images.SetKeyName(24, "gara.ico");
			this.imgList.Images.SetKeyName(25, "gasflux.ico");
			this.imgList.Images.SetKeyName(26, "cantiere.ico");
			this.imgList.Images.SetKeyName(27, "studio.ico");
			this.imgList.Images.SetKeyName(28, "idrosan.ico");
			this.imgList.Images.SetKeyName(29, "inv.ico");
			this.imgList.Images.SetKeyName(30, "lamina.ico");
			this.imgList.Images.SetKeyName(31, "legpio.ico");
			this.imgList.Images.SetKeyName(32, "meteor.ico");
			this.imgList.Images.SetKeyName(33, "tabmil.ico");
			this.imgList.Images.SetKeyName(34, "murature.ico");
			this.imgList.Images.SetKeyName(35, "muro.ico");
			this.imgList.Images.SetKeyName(36, "muri.old.ico");
			this.imgList.Images.SetKeyName(37, "parking.ico");
			this.imgList.Images.SetKeyName(38, "pianoman.ico");
			this.imgList.Images.SetKeyName(39, "pos.ico");
			this.imgList.Images.SetKeyName(40, "prflon.ico");
			this.imgList.Images.SetKeyName(41, "prfacq.ico");
			this.imgList.Images.SetKeyName(42, "prffgn.ico");
			this.imgList.Images.SetKeyName(43, "project.ico");
			this.imgList.Images.SetKeyName(44, "reflux.ico");
			this.imgList.Images.SetKeyName(45, "rete.ico");
			this.imgList.Images.SetKeyName(46, "reti.ico");
			this.imgList.Images.SetKeyName(47, "solca.ico");
			this.imgList.Images.SetKeyName(48, "solacc.ico");
			this.imgList.Images.SetKeyName(49, "sollgn.ico");
			this.imgList.Images.SetKeyName(50, "stima.ico");
			this.imgList.Images.SetKeyName(51, "strade.ico");
			this.imgList.Images.SetKeyName(52, "studiotools.ico");
			this.imgList.Images.SetKeyName(53, "swmm.ico");
			this.imgList.Images.SetKeyName(54, "thermo.ico");
			this.imgList.Images.SetKeyName(55, "topografia.ico");
			this.imgList.Images.SetKeyName(56, "veridr.ico");
			this.imgList.Images.SetKeyName(57, "epanet.ico");
			this.imgList.Images.SetKeyName(58, "geocalc.ico");
			this.imgList.Images.SetKeyName(59, "strucalc.ico");
			this.imgList.Images.SetKeyName(60, "topocalc.ico");
			this.imgList.Images.SetKeyName(61, "condo.ico");
			this.imgList.Images.SetKeyName(62, "impcalc.ico");
			this.imgList.Images.SetKeyName(63, "impresa.ico");
			this.imgList.Images.SetKeyName(64, "firestop.ico");
			this.imgList.Images.SetKeyName(65, "pozz.ico");
			this.imgList.Images.SetKeyName(66, "computo.ico");
			this.imgList.Images.SetKeyName(67, "dep.ico");
			this.imgList.Images.SetKeyName(68, "road.ico");
			this.imgList.Images.SetKeyName(69, "paratia.ico");
			// 
			// frmNewModel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(458, 529);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "frmNewModel";
			this.ShowIcon = false;
			this.Text = "Selezione modello da creare";
			this.Load += new System.EventHandler(this.frmNewModel_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
