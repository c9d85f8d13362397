/*
 * Asks the user for an activation kind and records it in select as "std", "free", "sub" or
 * "remove" before closing; closing the window any other way leaves select empty.
 */
using System;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
	public partial class frmSelectActivation : Form
	{
		public string select = "";

		public frmSelectActivation()
		{
			InitializeComponent();
		}

		private void btnStandardActivation_Click(object sender, EventArgs e)
		{
			select = "std";
			Close();
		}

		private void btnFreeActivation_Click(object sender, EventArgs e)
		{
			select = "free";
			Close();
		}

		private void btnSubActivation_Click(object sender, EventArgs e)
		{
			select = "sub";
			Close();
		}

		private void btnRemoveActivation_Click(object sender, EventArgs e)
		{
			select = "remove";
			Close();
		}

		private void frmSelectActivation_Load(object sender, EventArgs e)
		{
			// The free and subscription choices are offered only when csiTaskManager.isSS returns
			// true.
			btnFreeActivation.Visible = csiTaskManager.isSS();
			btnSubActivation.Visible = csiTaskManager.isSS();
		}
	}
}
