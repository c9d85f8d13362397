using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace selbeZa
{
    /// <summary>
    /// UITypeEditor che apre una finestra modale
    /// </summary>
    public abstract class edsModalEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        // una finestra modale con il controllo e il pulsante OK: vero se confermata
        protected static bool ShowOkDialog(IWindowsFormsEditorService edSvc, string title, Control body)
        {
            Form f = new Form();
            f.Text = title;
            f.StartPosition = FormStartPosition.CenterParent;
            body.Dock = DockStyle.Fill;
            Button ok = new Button();
            ok.Text = "OK";
            ok.Dock = DockStyle.Bottom;
            ok.DialogResult = DialogResult.OK;
            f.Controls.Add(body);
            f.Controls.Add(ok);
            f.AcceptButton = ok;
            return edSvc.ShowDialog(f) == DialogResult.OK;
        }
    }

    /// <summary>
    /// UITypeEditor per le proprietà che rimandano a un altro oggetto: la scelta la fa l'oggetto (csiObject.find)
    /// </summary>
    public class edsFindObjectEditor : edsModalEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The object decides how the value is chosen for the property; its answer replaces the value.
            csiObject obj = (csiObject)context.Instance;
            if (obj != null)
                value = obj.find(obj, context.PropertyDescriptor.Name, Convert.ToString(value));
            return value;
        }
    }

    /// <summary>
    /// UITypeEditor per le proprietà calcolate: il valore lo calcola l'oggetto (csiObject.calc)
    /// </summary>
    public class edsCalcObjectEditor : edsModalEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            csiObject obj = (csiObject)context.Instance;
            if (obj != null)
                value = obj.calc(obj, context.PropertyDescriptor.Name, Convert.ToDouble(value));
            return value;
        }
    }

    /// <summary>
    /// UITypeEditor per le date
    /// </summary>
    public class csiDateTimeEditor : edsModalEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            csiObject obj = (csiObject)context.Instance;
            if (obj != null)
                value = csiActionCommand.getInputDate(obj.component, obj, context.PropertyDescriptor.DisplayName);
            return value;
        }
    }

    /// <summary>
    /// UITypeEditor per i colori
    /// </summary>
    public class edsColorEditor : edsModalEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            csiObject obj = (csiObject)context.Instance;
            if (obj != null)
                value = csiActionCommand.ColorDialog(obj.component, obj, context.PropertyDescriptor.DisplayName, (csiColor)value);
            return value;
        }
    }

    /// <summary>
    /// UITypeEditor per i file di riferimento: un file scelto sostituisce il valore, altrimenti resta quello di prima
    /// </summary>
    public class edsReferenceFileNameEditor : edsModalEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            csiObject obj = (csiObject)context.Instance;
            if (obj != null)
            {
                string filename = csiActionCommand.OpenFileDialog(obj.component, obj, context.PropertyDescriptor.DisplayName, "Tutti i file (*.*)|*.*", Convert.ToString(value));
                if (!string.IsNullOrEmpty(filename))
                    value = filename;
            }
            return value;
        }
    }

    /// <summary>
    /// UITypeEditor per le immagini: l'immagine viene letta dal file scelto
    /// </summary>
    public class csiImageEditor : edsModalEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            csiObject obj = (csiObject)context.Instance;
            if (obj != null)
            {
                string filename = csiActionCommand.OpenFileDialog(obj.component, obj, context.PropertyDescriptor.DisplayName, "Immagini (*.bmp;*.jpg;*.png;*.gif)|*.bmp;*.jpg;*.png;*.gif", "");
                if (!string.IsNullOrEmpty(filename))
                    value = Image.FromFile(filename);
            }
            return value;
        }
    }

    /// <summary>
    /// UITypeEditor per le posizioni geografiche (LatLon)
    /// </summary>
    public class edsLatLonEditor : edsModalEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            csiObject obj = (csiObject)context.Instance;
            if (obj != null)
            {
                LatLon ll = value as LatLon ?? new LatLon();
                // The answer comes back as (Lat, Lon) in x and y; null means nothing was chosen.
                point2D p = csiActionCommand.getInputLatLon(obj.component, obj, ll.lat, ll.lon);
                if (p != null)
                    value = new LatLon() { lat = p.x, lon = p.y };
            }
            return value;
        }
    }

    /// <summary>
    /// UITypeEditor per i pattern (coefficienti separati da ;)
    /// </summary>
    public class edsPatternEditor : edsModalEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            csiObject obj = (csiObject)context.Instance;
            if (obj != null)
                value = csiActionCommand.EditPatternEditor(obj.component, Convert.ToString(value));
            return value;
        }
    }

    /// <summary>
    /// UITypeEditor per le serie temporali
    /// </summary>
    public class edsTimeSeriesEditor : edsModalEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            csiObject obj = (csiObject)context.Instance;
            if (obj != null)
                value = csiActionCommand.EditTimeSeriesEditor(obj.component, Convert.ToString(value));
            return value;
        }
    }

    /// <summary>
    /// UITypeEditor per la sezione idraulica di un oggetto
    /// </summary>
    public class edsSezIdrEditor : edsModalEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            csiObject obj = (csiObject)context.Instance;
            if (obj != null)
                value = csiActionCommand.SezIdrEditor(obj.component, obj, context.PropertyDescriptor.DisplayName, obj);
            return value;
        }
    }

    /// <summary>
    /// UITypeEditor per le forme 2D e 3D: apre le proprietà della forma in una finestra modale
    /// </summary>
    public class edsForma2DEditor : edsModalEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            csiObject obj = (csiObject)context.Instance;
            csiObject forma = value as csiObject;
            IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (obj == null || forma == null || edSvc == null)
                return value;

            // the shape is edited in the component's alternative object, the one the Forma2D / Forma3D setter stores,
            // starting from the shape the getter gave
            csiObject alt = obj.component.getObject(forma.csiType(), (int)csiy.INDEXED_OBJECT_ALTERNATIVE);
            alt.getDataRow().ItemArray = forma.getDataRow().ItemArray;
            PropertyGrid grid = new PropertyGrid();
            grid.SelectedObject = alt;
            if (ShowOkDialog(edSvc, context.PropertyDescriptor.DisplayName, grid))
                value = alt;
            return value;
        }
    }

    public class edsForma3DEditor : edsForma2DEditor
    {
    }

    /// <summary>
    /// UITypeEditor per un oggetto scelto dalla lista degli oggetti dello stesso tipo
    /// </summary>
    public class edsSelectObjectEditor : edsModalEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            csiObject obj = (csiObject)context.Instance;
            csiObject current = value as csiObject;
            if (obj != null && current != null)
            {
                csiObject sel = csiActionCommand.SelectByListEditor(obj.component, obj, context.PropertyDescriptor.DisplayName, current.csiType(), "", true);
                if (sel != null && context.PropertyDescriptor.PropertyType.IsInstanceOfType(sel))
                    value = sel;
            }
            return value;
        }
    }

    /// <summary>
    /// UITypeEditor per una lista di oggetti inclusi: si spuntano tra quelli che l'oggetto propone (swap.selections)
    /// </summary>
    public class edsIncludeObjectsEditor : edsModalEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            csiObject obj = (csiObject)context.Instance;
            IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (obj == null || edSvc == null || obj.swap.selections == null)
                return value;

            string[] current = value as string[] ?? new string[0];
            CheckedListBox list = new CheckedListBox();
            list.CheckOnClick = true;
            foreach (object o in obj.swap.selections)
                list.Items.Add(o, Array.IndexOf(current, Convert.ToString(o)) >= 0);

            if (ShowOkDialog(edSvc, obj.swap.title, list))
            {
                string[] res = new string[list.CheckedItems.Count];
                for (int i = 1; i <= res.Length; i++)
                    res[i - 1] = Convert.ToString(list.CheckedItems[i - 1]);
                value = res;
            }
            return value;
        }
    }

    /// <summary>
    /// UITypeEditor per le coordinate 3D: le mostra come tabella X, Y, Z e le rilegge se confermate
    /// </summary>
    public class edsCoordsEditor : edsModalEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            csiObject obj = (csiObject)context.Instance;
            if (obj == null) return value;

            point3D[] pts = value as point3D[] ?? new point3D[0];
            DataTable dt = new DataTable("Coordinate");
            dt.Columns.Add("X", typeof(double));
            dt.Columns.Add("Y", typeof(double));
            dt.Columns.Add("Z", typeof(double));
            foreach (point3D p in pts)
                dt.Rows.Add(p.x, p.y, p.z);

            if (csiActionCommand.ShowDataSheet(obj.component, obj, context.PropertyDescriptor.DisplayName, dt, null))
            {
                point3D[] res = new point3D[dt.Rows.Count];
                for (int i = 1; i <= res.Length; i++)
                {
                    DataRow r = dt.Rows[i - 1];
                    res[i - 1] = new point3D() { x = Convert.ToDouble(r["X"]), y = Convert.ToDouble(r["Y"]), z = Convert.ToDouble(r["Z"]) };
                }
                value = res;
            }
            return value;
        }
    }

    /// <summary>
    /// UITypeEditor per le coordinate 2D: le mostra come tabella X, Y e le rilegge se confermate
    /// </summary>
    public class edsCoords2DEditor : edsModalEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            csiObject obj = (csiObject)context.Instance;
            if (obj == null) return value;

            point2D[] pts = value as point2D[] ?? new point2D[0];
            DataTable dt = new DataTable("Coordinate");
            dt.Columns.Add("X", typeof(double));
            dt.Columns.Add("Y", typeof(double));
            foreach (point2D p in pts)
                dt.Rows.Add(p.x, p.y);

            if (csiActionCommand.ShowDataSheet(obj.component, obj, context.PropertyDescriptor.DisplayName, dt, null))
            {
                point2D[] res = new point2D[dt.Rows.Count];
                for (int i = 1; i <= res.Length; i++)
                {
                    DataRow r = dt.Rows[i - 1];
                    res[i - 1] = new point2D() { x = Convert.ToDouble(r["X"]), y = Convert.ToDouble(r["Y"]) };
                }
                value = res;
            }
            return value;
        }
    }

    /// <summary>
    /// Tabella di una curva (coppie x, y; es. tempo e portata di un idrogramma)
    /// </summary>
    public class CurveTabCollection : System.Collections.ObjectModel.Collection<CurveTab>
    {
        public CurveTabCollection()
        {
        }

        /// <summary>
        /// legge le coppie dal testo "x1;y1;x2;y2;..." (numeri con il punto decimale)
        /// </summary>
        public CurveTabCollection(string values, char separator)
        {
            string[] v = (values ?? "").Split(new char[] { separator }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 1; i + 1 <= v.Length; i += 2)
                Add(new CurveTab(Convert.ToDouble(v[i - 1], System.Globalization.CultureInfo.InvariantCulture),
                    Convert.ToDouble(v[i], System.Globalization.CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// scrive le coppie come "x1;y1;x2;y2;..." (numeri con il punto decimale)
        /// </summary>
        public string ToString(char separator)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (CurveTab t in this)
            {
                if (sb.Length > 0) sb.Append(separator);
                sb.Append(t.value1.ToString(System.Globalization.CultureInfo.InvariantCulture));
                sb.Append(separator);
                sb.Append(t.value2.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// Editor della tabella di una curva
    /// </summary>
    public class CurveTabCollectionEditor : CollectionEditor
    {
        public CurveTabCollectionEditor(Type type) : base(type)
        {
        }

        protected override Type CreateCollectionItemType()
        {
            return typeof(CurveTab);
        }
    }
}
