/*
 * Dialog for choosing how a view's drawing is set up: a local background copied from a dwg/dxf
 * template, or a link to a shared drawing. The caller must set csiObj and mode before showing it,
 * because Load reads both. After the dialog closes, the caller reads bLocal, filenameDrawing and
 * filenameTemplate. onRadio keeps the buttons and labels in step with the checked radio button.
 */
using selbeZa;

using System;
using System.Windows.Forms;

namespace lorveTro
{
	public partial class frmBackground : Form
	{
		public csiObject csiObj;

		public csiDrawMode mode;

		public frmBackground()
		{
			InitializeComponent();
		}
		
		private void frmBackground_Load(object sender, EventArgs e)
		{
			// An empty string from getSharedCad selects local mode; any other value is taken as
			// the path of the shared drawing.
			string s = csiObj.component.getSharedCad(csiObj, mode);
			if (s.Equals(""))
			{
				lblDrawing.Text = csiObj.getViewName(mode);

				lblTemplate.Text = "";
				radioLocal.Checked = true;
			}
			else
			{
				lblDrawing.Text = s;
				lblTemplate.Text = s;
				radioShared.Checked = true;
			}
			// Called directly because radioLocal starts checked, so setting it again raises no
			// CheckedChanged. onRadio then resets both labels for the selected mode.
			onRadio();
		}
		private void onRadio()
		{
			bLocal = radioLocal.Checked;
			if (bLocal)
			{
				btnSelect.Text = "Copia da...";
				btnEmpty.Visible = true;
				lblDrawing.Visible = true;
				lblTemplate.Visible = true;
				lblTemplate.Text = "";
				lblDrawing.Text = csiObj.getViewName(mode);
			}
			else
			{
				btnSelect.Text = "Seleziona...";
				btnEmpty.Visible = false;
				lblDrawing.Visible = false;
				lblTemplate.Visible = true;
				lblTemplate.Text = "";
				lblDrawing.Text = "";
			}
		}

		public bool bLocal = true;
		public string filenameTemplate = "";
		public string filenameDrawing = "";

		private void radioLocal_CheckedChanged(object sender, EventArgs e)
		{
			// A switch between the radio buttons raises CheckedChanged on both of them, so onRadio
			// runs twice; each run gives the same result.
			onRadio();
		}

		private void radioShared_CheckedChanged(object sender, EventArgs e)
		{
			onRadio();
		}

		/// <summary>
		/// btnOK carries DialogResult OK, so the dialog closes after this handler even when the
		/// message appears. The label texts are copied into the public fields in every case.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			bLocal = radioLocal.Checked;
			if (bLocal)
			{
				if (!System.IO.File.Exists(lblTemplate.Text))
				{
					MessageBox.Show("Il file template non esiste!");
				}
			}
			else
			{
				if (!System.IO.File.Exists(lblTemplate.Text))
				{
					MessageBox.Show("Il file template non esiste!");
				}
			}
			filenameDrawing = lblDrawing.Text;
			filenameTemplate = lblTemplate.Text;
		}

		private void btnSelect_Click(object sender, EventArgs e)
		{
			OpenFileDialog f = new OpenFileDialog();
			f.Filter = "Disegni dwg/dxf|*.dwg;*.dxf";
			if (f.ShowDialog() == DialogResult.OK)
			{
				if (radioLocal.Checked)
				{
					lblDrawing.Text = csiObj.getViewName(mode);
					lblTemplate.Text = f.FileName;
				}
				else
				{
					lblDrawing.Text = f.FileName;
					lblTemplate.Text = f.FileName;
				}
			}
		}

		private void btnEmpty_Click(object sender, EventArgs e)
		{
			lblDrawing.Text = csiObj.getViewName(mode);
			lblTemplate.Text = csiTaskManager.EdsDIR + "\\modules\\" + csiTaskManager.app.appClass + "\\models\\default.dwg";
		}
	}
}
