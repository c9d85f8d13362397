/*
 * Lets the user pick one child type of the drawn object and one of its numeric fields, then hands
 * the form to the view's applyFilterColor, which reads csiChildObj and parameter from it. The
 * caller must set component and cadview before showing the form, because Load and the combo
 * handlers use them directly. The element combo is filled in the order that getObjectChildreen
 * returns. The selection handler calls getObjectChildreen again and indexes that list, so both
 * calls must return the same order.
 */
using System;
using System.Data;
using System.Windows.Forms;
using selbeZa;

namespace lorveTro
{
    /// <summary>
    /// Filtro colore: colora gli elementi di un tipo figlio dell'oggetto disegnato secondo il valore di un campo
    /// </summary>
    public class frmFilterColor : Form
    {
        public csiComponent component;
        public edsCADView cadview;
        public csiObject csiChildObj;
        /// <summary>
        /// Holds the field name chosen at the last Apply and stays empty until then.
        /// </summary>
        public string parameter = "";

        private ComboBox cmbObject, cmbParameter;

        public frmFilterColor()
        {
            Label l1 = new Label();
            l1.Text = "Elemento";
            l1.SetBounds(12, 15, 80, 20);
            cmbObject = new ComboBox();
            cmbObject.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbObject.SetBounds(100, 12, 200, 21);
            cmbObject.SelectedIndexChanged += new EventHandler(cmbObject_SelectedIndexChanged);
            Label l2 = new Label();
            l2.Text = "Parametro";
            l2.SetBounds(12, 45, 80, 20);
            cmbParameter = new ComboBox();
            cmbParameter.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbParameter.SetBounds(100, 42, 200, 21);
            Button apply = new Button();
            apply.Text = "Applica";
            apply.SetBounds(144, 76, 75, 25);
            apply.Click += new EventHandler(apply_Click);
            Button close = new Button();
            close.Text = "Chiudi";
            close.SetBounds(225, 76, 75, 25);
            close.Click += delegate { Close(); };
            Controls.AddRange(new Control[] { l1, cmbObject, l2, cmbParameter, apply, close });
            ClientSize = new System.Drawing.Size(312, 113);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Text = "Filtro colore";
            Load += new EventHandler(frmFilterColor_Load);
        }

        void frmFilterColor_Load(object sender, EventArgs e)
        {
            // With no drawn object the element combo stays empty, so no parameter can be chosen.
            if (cadview.csiObjDraw == null) return;
            // "nome;tipo;lista;icona;comando" per ogni figlio
            foreach (string child in cadview.getObjectChildreen(cadview.csiObjDraw))
                cmbObject.Items.Add(child.Split(';')[0]);
        }

        void cmbObject_SelectedIndexChanged(object sender, EventArgs e)
        {
            cmbParameter.Items.Clear();
            // The selected position is looked up again in a fresh getObjectChildreen list, and the
            // second ';' field of that entry is the child's type number.
            string child = cadview.getObjectChildreen(cadview.csiObjDraw)[cmbObject.SelectedIndex];
            int ot_type = Convert.ToInt32(child.Split(';')[1]);
            csiChildObj = component.getObject(ot_type);
            // ID is offered first every time, even when the type has no data table.
            cmbParameter.Items.Add("ID");
            DataTable table = component.getDataTable(ot_type);
            if (table == null) return;
            foreach (DataColumn col in table.Columns)
            {
                Type t = col.DataType;
                // Besides ID, only numeric column types are listed, so the colouring always works
                // from a number; ID is skipped here because it is already in the list.
                if (col.ColumnName != "ID" && (t == typeof(double) || t == typeof(float) || t == typeof(int) || t == typeof(short) || t == typeof(long) || t == typeof(decimal)))
                    cmbParameter.Items.Add(col.ColumnName);
            }
        }

        void apply_Click(object sender, EventArgs e)
        {
            // Nothing is applied until both an element and a parameter are chosen.
            if (csiChildObj == null || cmbParameter.SelectedItem == null) return;
            parameter = cmbParameter.SelectedItem.ToString();
            // applyFilterColor receives the whole form and reads its fields, so parameter is
            // stored before the call.
            cadview.applyFilterColor(this);
        }
    }
}
