/*
 * Dialog for picking a csiColor as foreground, by layer, by block, an indexed palette entry or
 * explicit RGB, plus an alpha value. The caller sets color before showing the dialog; on load, the
 * palette combo gets indices 0 to 254 and selects the entry matching the color's RGB if Palette is
 * checked, and the alpha spinner takes the color's Alpha. OK builds the result from whichever
 * radio button is checked and stores it in color. Radio changes call Update, which enables only
 * the inputs for the checked mode, and switching to RGB copies the current choice into the
 * spinners.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    public partial class frmVectorDrawColorDialog : Form
    {
        /// <summary>
        /// Holds both the dialog's input and its result; the caller reads it after the dialog
        /// closes.
        /// </summary>
        public csiColor color = csiColor.foreground;

        /// <summary>
        /// Each row is addressed by a combo item's value; its three bytes are used as red, green
        /// and blue both when drawing a swatch and when building the chosen color.
        /// </summary>
        private byte[,] vdProColors = new byte[,]{
        {255, 0, 0}, {255, 255, 0}, {0, 255, 0}, {0, 255, 255}, {0, 0, 255}, {255, 0, 255}, {255, 255, 255}, 
        {128, 128, 128}, {192, 192, 192}, {255, 0, 0}, {255, 127, 127}, {204, 0, 0}, {204, 102, 102}, 
        {153, 0, 0}, {153, 76, 76}, {127, 0, 0}, {127, 63, 63}, {76, 0, 0}, {76, 38, 38}, {255, 63, 0}, 
        {255, 159, 127}, {204, 51, 0}, {204, 127, 102}, {153, 38, 0}, {153, 95, 76}, {127, 31, 0}, {127, 79, 63}, 
        {76, 19, 0}, {76, 47, 38}, {255, 127, 0}, {255, 191, 127}, {204, 102, 0}, {204, 153, 102}, {153, 76, 0}, 
        {153, 114, 76}, {127, 63, 0}, {127, 95, 63}, {76, 38, 0}, {76, 57, 38}, {255, 191, 0}, {255, 223, 127}, 
        {204, 153, 0}, {204, 178, 102}, {153, 114, 0}, {153, 133, 76}, {127, 95, 0}, {127, 111, 63}, {76, 57, 0}, 
        {76, 66, 38}, {255, 255, 0}, {255, 255, 127}, {204, 204, 0}, {204, 204, 102}, {153, 153, 0}, {153, 153, 76}, 
        {127, 127, 0}, {127, 127, 63}, {76, 76, 0}, {76, 76, 38}, {191, 255, 0}, {223, 255, 127}, {153, 204, 0}, 
        {178, 204, 102}, {114, 153, 0}, {133, 153, 76}, {95, 127, 0}, {111, 127, 63}, {57, 76, 0}, {66, 76, 38}, 
        {127, 255, 0}, {191, 255, 127}, {102, 204, 0}, {153, 204, 102}, {76, 153, 0}, {114, 153, 76}, {63, 127, 0}, 
        {95, 127, 63}, {38, 76, 0}, {57, 76, 38}, {63, 255, 0}, {159, 255, 127}, {51, 204, 0}, {127, 204, 102}, 
        {38, 153, 0}, {95, 153, 76}, {31, 127, 0}, {79, 127, 63}, {19, 76, 0}, {47, 76, 38}, {0, 255, 0}, 
        {127, 255, 127}, {0, 204, 0}, {102, 204, 102}, {0, 153, 0}, {76, 153, 76}, {0, 127, 0}, {63, 127, 63}, 
        {0, 76, 0}, {38, 76, 38}, {0, 255, 63}, {127, 255, 159}, {0, 204, 51}, {102, 204, 127}, {0, 153, 38}, 
        {76, 153, 95}, {0, 127, 31}, {63, 127, 79}, {0, 76, 19}, {38, 76, 47}, {0, 255, 127}, {127, 255, 191}, 
        {0, 204, 102}, {102, 204, 153}, {0, 153, 76}, {76, 153, 114}, {0, 127, 63}, {63, 127, 95}, {0, 76, 38}, 
        {38, 76, 57}, {0, 255, 191}, {127, 255, 223}, {0, 204, 153}, {102, 204, 178}, {0, 153, 114}, {76, 153, 133}, 
        {0, 127, 95}, {63, 127, 111}, {0, 76, 57}, {38, 76, 66}, {0, 255, 255}, {127, 255, 255}, {0, 204, 204}, 
        {102, 204, 204}, {0, 153, 153}, {76, 153, 153}, {0, 127, 127}, {63, 127, 127}, {0, 76, 76}, {38, 76, 76}, 
        {0, 191, 255}, {127, 223, 255}, {0, 153, 204}, {102, 178, 204}, {0, 114, 153}, {76, 133, 153}, {0, 95, 127}, 
        {63, 111, 127}, {0, 57, 76}, {38, 66, 76}, {0, 127, 255}, {127, 191, 255}, {0, 102, 204}, {102, 153, 204}, 
        {0, 76, 153}, {76, 114, 153}, {0, 63, 127}, {63, 95, 127}, {0, 38, 76}, {38, 57, 76}, {0, 63, 255}, 
        {127, 159, 255}, {0, 51, 204}, {102, 127, 204}, {0, 38, 153}, {76, 95, 153}, {0, 31, 127}, {63, 79, 127}, 
        {0, 19, 76}, {38, 47, 76}, {0, 0, 255}, {127, 127, 255}, {0, 0, 204}, {102, 102, 204}, {0, 0, 153}, 
        {76, 76, 153}, {0, 0, 127}, {63, 63, 127}, {0, 0, 76}, {38, 38, 76}, {63, 0, 255}, {159, 127, 255}, {51, 0, 204}, 
        {127, 102, 204}, {38, 0, 153}, {95, 76, 153}, {31, 0, 127}, {79, 63, 127}, {19, 0, 76}, {47, 38, 76}, {127, 0, 255}, 
        {191, 127, 255}, {102, 0, 204}, {153, 102, 204}, {76, 0, 153}, {114, 76, 153}, {63, 0, 127}, {95, 63, 127}, {38, 0, 76}, 
        {57, 38, 76}, {191, 0, 255}, {223, 127, 255}, {153, 0, 204}, {178, 102, 204}, {114, 0, 153}, {133, 76, 153}, {95, 0, 127}, 
        {111, 63, 127}, {57, 0, 76}, {66, 38, 76}, {255, 0, 255}, {255, 127, 255}, {204, 0, 204}, {204, 102, 204}, {153, 0, 153}, 
        {153, 76, 153}, {127, 0, 127}, {127, 63, 127}, {76, 0, 76}, {76, 38, 76}, {255, 0, 191}, {255, 127, 223}, {204, 0, 153}, 
        {204, 102, 178}, {153, 0, 114}, {153, 76, 133}, {127, 0, 95}, {127, 63, 111}, {76, 0, 57}, {76, 38, 66}, {255, 0, 127}, 
        {255, 127, 191}, {204, 0, 102}, {204, 102, 153}, {153, 0, 76}, {153, 76, 114}, {127, 0, 63}, {127, 63, 95}, {76, 0, 38}, 
        {76, 38, 57}, {255, 0, 63}, {255, 127, 159}, {204, 0, 51}, {204, 102, 127}, {153, 0, 38}, {153, 76, 95}, {127, 0, 31}, 
        {127, 63, 79}, {76, 0, 19}, {76, 38, 47}, {51, 51, 51}, {91, 91, 91}, {132, 132, 132}, {173, 173, 173}, {214, 214, 214}, 
        {255, 255, 255}};

        public frmVectorDrawColorDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Owner-draws each item as its index padded to three digits (7 becomes "007"), followed by
        /// a swatch of that row's color that starts 30 pixels in and is inset 5 pixels from the top
        /// and bottom.
        /// </summary>
        private void ColorComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rect = e.Bounds;
            // Index is -1 when there is no item to draw, so nothing is painted.
            if (e.Index >= 0)
            {
                Font n = new Font("Arial", 9, FontStyle.Regular);
                int index = (int)((ComboBox)sender).Items[e.Index];
                string s = index.ToString("000");
                Color newColor = Color.FromArgb(vdProColors[index, 0], vdProColors[index, 1], vdProColors[index, 2]);
                Brush myBrush = new SolidBrush(newColor);
                g.DrawString(s, n, Brushes.Black, rect.X, rect.Top);
                g.FillRectangle(myBrush, rect.X + 30, rect.Y + 5, rect.Width - 10, rect.Height - 10);
            }
        }

        private void frmVectorDrawColorDialog_Load(object sender, EventArgs e)
        {
            // Each item's value equals its position, so SelectedIndex can be used directly as the
            // table row and IndexOf finds the item for a palette index.
            for (int i = 0; i < 255; i++)
                ColorComboBox.Items.Add(i);
            // If the index returned is not among the items, IndexOf gives -1 and the combo is left
            // with no selection.
            if (PaletteRadioButton.Checked)
                ColorComboBox.SelectedIndex = ColorComboBox.Items.IndexOf(csiColor.getIndexColorByRGB(color.Red, color.Green, color.Blue));
            this.numTrasparenza.Value = this.color.Alpha;
            // Calls this form's own Update method, which enables only the controls for the checked
            // mode, not the base repaint.
            Update();
        }

        /// <summary>
        /// Builds the chosen color from the checked radio button, then applies the alpha spinner to
        /// it. With no combo selection it first selects 0, so the palette branch never reads row
        /// -1; for example, selected index 3 gives row 3's three bytes.
        /// </summary>
        private csiColor getColorByComboBox()
        {
            csiColor c = null;
            if (ColorComboBox.SelectedIndex == -1)
                ColorComboBox.SelectedIndex = 0;
            if (PaletteRadioButton.Checked)
            {
                byte r = vdProColors[ColorComboBox.SelectedIndex, 0];
                byte g = vdProColors[ColorComboBox.SelectedIndex, 1];
                byte b = vdProColors[ColorComboBox.SelectedIndex, 2];
                c = new csiColor(r, g, b);
            }
            else if (ForegroundRadioButton.Checked) c = csiColor.foreground;
            else if (ByLayerRadioButton.Checked) c = csiColor.byLayer;
            else if (ByBlockRadioButton.Checked) c = csiColor.byBlock;
            else if (RGBRadioButton.Checked) c = new csiColor(Convert.ToByte(RUpDown.Value), (byte)GUpDown.Value, (byte)BUpDown.Value);
            c.Alpha = Convert.ToByte(this.numTrasparenza.Value);
            return c;
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            // The designer sets DialogResult.OK on this button, so closing here reports OK to the
            // caller.
            color = getColorByComboBox();
            Close();
        }

        private void ColorComboBox_TextUpdate(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shared by the Foreground, By Layer, By Block and Palette radio buttons, so any change of
        /// mode refreshes which inputs are enabled.
        /// </summary>
        private void PaletteRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            Update();
        }

        /// <summary>
        /// CheckedChanged fires both when the button is checked and when it is unchecked, so the
        /// spinners are seeded only on checking. Because this also assigns color, the field changes
        /// even if the dialog is later closed without OK.
        /// </summary>
        private void RGBRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            Update();            
            if (RGBRadioButton.Checked)
            {                                
                color = getColorByComboBox();                                
                RUpDown.Value = color.Red;
                GUpDown.Value = color.Green;
                BUpDown.Value = color.Blue;
            }            
        }

        /// <summary>
        /// The combo is enabled only in palette mode and the three spinners only in RGB mode; the
        /// other modes disable all four.
        /// </summary>
        void Update()
        {
            ColorComboBox.Enabled = PaletteRadioButton.Checked;
            RUpDown.Enabled = RGBRadioButton.Checked;
            GUpDown.Enabled = RGBRadioButton.Checked;
            BUpDown.Enabled = RGBRadioButton.Checked;
        }

        /// <summary>
        /// The transparency value is read only when getColorByComboBox builds the color.
        /// </summary>
        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {

        }
    }
}
