/*
 * Hosts one vdFramedControl that fills the window; the constructor only builds the designer layout
 * and does no further setup.
 */
using System.Windows.Forms;

using VectorDraw.Professional.Components;
using VectorDraw.Professional.ControlUtilities;
using VectorDraw.Professional.Quadtrees;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace lorveTro
{
	public partial class FormTest : Form
	{
		public FormTest()
		{
			InitializeComponent();
		}
	}
}
