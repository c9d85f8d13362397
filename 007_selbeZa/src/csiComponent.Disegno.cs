using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;

namespace selbeZa
{
    public partial class csiComponent
    {
        #region "Disegno e viste"

        /// <summary>
        /// tipo dei riferimenti (csiReference): note, foto, documenti collegati agli elementi
        /// </summary>
        private const int REFERENCE_TYPE = 251;

        /// <summary>
        /// disegna i riferimenti (quote, note, callout) collegati all'elemento
        /// </summary>
        public void drawReferences(csiDrawMode mode, string link)
        {
            if (link == null || link.Equals("") || getDataTable(REFERENCE_TYPE) == null)
                return;
            foreach (csiObject r in getObjects(REFERENCE_TYPE, "Link", link) ?? new csiObject[0])
                r.draw(mode);
        }

        /// <summary>
        /// disegna tutti gli oggetti del tipo
        /// </summary>
        public void drawObjects(int ot_type, csiDrawMode mode)
        {
            foreach (csiObject o in getObjects(ot_type))
                o.draw(mode);
        }

        /// <summary>
        /// vista CAD aperta che disegna un oggetto del tipo (null se non c'e')
        /// </summary>
        public IEdsCADView getAssociateCADView(int ot_type)
        {
            foreach (IEdsView view in views)
            {
                IEdsCADView cad = view as IEdsCADView;
                if (cad == null)
                    continue;
                csiObject o = getDrawObject(cad);
                if (o != null && o.csiType() == ot_type)
                    return cad;
            }
            return null;
        }

        /// <summary>
        /// modo di disegno della vista che disegna l'oggetto (null se non e' aperta)
        /// </summary>
        public csiDrawMode getCsiDrawMode(int ot_type, int objID)
        {
            foreach (IEdsView view in views)
            {
                IEdsDrawView dv = view as IEdsDrawView;
                if (dv == null)
                    continue;
                csiObject o = getDrawObject(dv);
                if (o != null && o.csiType() == ot_type && o.ID == objID)
                    return dv.getCsiDrawMode();
            }
            return null;
        }

        /// <summary>
        /// disegno condiviso in cui rappresentare l'oggetto (proprieta' SharedCad); "" se non e' definito
        /// </summary>
        public string getSharedCad(csiObject obj, csiDrawMode mode)
        {
            DataRow r = obj.getDataRow();
            if (r == null || !r.Table.Columns.Contains("SharedCad"))
                return "";
            return Convert.ToString(r["SharedCad"]);
        }

        /// <summary>
        /// imposta il disegno condiviso in cui rappresentare l'oggetto (proprieta' SharedCad)
        /// </summary>
        public void setSharedCad(csiObject obj, csiDrawMode mode, string filename)
        {
            DataRow r = obj.getDataRow();
            if (r == null || !r.Table.Columns.Contains("SharedCad"))
                return;
            obj.setVar("SharedCad", filename);
            setModified(true);
        }

        /// <summary>
        /// immagine di mappa dello stile (ImmagineMappa, nella cartella delle immagini di mappa); null se manca
        /// </summary>
        public System.Drawing.Bitmap getImageStile(string stile)
        {
            csiObject s = getObject(csiType.STILE, "Nome", stile);
            if (s == null)
                return null;
            string name = s.getVarS("ImmagineMappa");
            if (name.Equals("") || name.Equals("0") || !Directory.Exists(getMapImagesPath()))
                return null;
            foreach (string f in Directory.GetFiles(getMapImagesPath(), name + ".*"))
                return new System.Drawing.Bitmap(f);
            return null;
        }

        /// <summary>
        /// chiamato dopo il disegno dei figli del piano: i componenti vi aggiungono i propri elementi
        /// </summary>
        public virtual void onPianoDrawChildren(csiPiano piano, csiDrawMode mode)
        {
        }

        /// <summary>
        /// crea nella vista il layer dell'oggetto
        /// </summary>
        public void makeLayers(IEdsDrawView view, csiObject obj)
        {
            if (view == null || obj == null)
                return;
            view.addLayer(getPrefixLayer() + obj.objectName(), csiColor.foreground);
        }

        /// <summary>
        /// rigenera le viste se un oggetto dei tipi usa lo stile
        /// </summary>
        public void redrawStile(int[] ot_types, string stile)
        {
            foreach (int t in ot_types)
            {
                DataTable dt = getDataTable(t);
                if (dt != null && dt.Columns.Contains("Stile") && getDataCount(t, "Stile", stile) > 0)
                {
                    RegenViews(0);
                    return;
                }
            }
        }

        /// <summary>
        /// rigenera le viste se un oggetto dei tipi (per nome) usa lo stile
        /// </summary>
        public void redrawStile(string[] elementi, string stile)
        {
            List<int> types = new List<int>();
            foreach (string e in elementi)
            {
                int t = getCsiTypeByName(e);
                if (t > 0)
                    types.Add(t);
            }
            redrawStile(types.ToArray(), stile);
        }

        /// <summary>
        /// stile delle etichette per nome
        /// </summary>
        public csiStileEtichetta getStileEtichetta(string nome)
        {
            int ot_type = getCsiTypeByName("StileEtichetta");
            if (ot_type == 0)
                return null;
            return getObject(ot_type, "Nome", nome) as csiStileEtichetta;
        }

        /// <summary>
        /// aggiorna le viste dati che mostrano l'oggetto
        /// </summary>
        public void UpdateDataEditViews(csiObject obj)
        {
            foreach (IEdsView view in views.ToArray())
            {
                if (!(view is IEdsDrawView))
                    view.RefreshView(obj);
            }
        }

        /// <summary>
        /// angolo di rotazione in gradi ricondotto a [0, 360)
        /// </summary>
        public double getAlfaTXT(double rotZ)
        {
            double a = rotZ % 360;
            if (a < 0)
                a += 360;
            return a;
        }

        /// <summary>
        /// elemento del tipo piu' vicino al punto entro la distanza (null se non ce n'e')
        /// </summary>
        public csiObject getNearestElemento(int ot_type, point3D p, double maxDist)
        {
            DataTable t = getDataTable(ot_type);
            if (t == null || !t.Columns.Contains("X") || !t.Columns.Contains("Y"))
                return null;
            int best = 0;
            double dmin = maxDist;
            foreach (DataRow r in t.Rows)
            {
                if (r.IsNull("X") || r.IsNull("Y"))
                    continue;
                double dx = Convert.ToDouble(r["X"]) - p.x;
                double dy = Convert.ToDouble(r["Y"]) - p.y;
                double d = Math.Sqrt(dx * dx + dy * dy);
                if (d <= dmin)
                {
                    dmin = d;
                    best = indexOfRow(r);
                }
            }
            return best > 0 ? getObject(ot_type, best) : null;
        }

        /// <summary>
        /// aggiunge un'apertura (foro) al piano
        /// </summary>
        public csiHoleObject addHoleObject(csiPiano piano, double width, double height, double x, double y)
        {
            csiHoleObject h = new csiHoleObject(this);
            h.createDataRow();
            h.setDefault();
            h.Link = piano.getLink();
            h.X = x;
            h.Y = y;
            h.B = width;
            h.H = height;
            if (!addNewObject(h))
                return null;
            return h;
        }

        #endregion

        #region "Trasformazioni"

        /// <summary>
        /// sposta e scala le coordinate X, Y, Z degli oggetti puntuali: origine + valore * scala
        /// </summary>
        public void trasformPoints(int ot_type, double x0, double y0, double scale)
        {
            DataTable t = getDataTable(ot_type);
            if (t == null || !t.Columns.Contains("X") || !t.Columns.Contains("Y"))
                return;
            bool bZ = t.Columns.Contains("Z");
            foreach (DataRow r in t.Rows)
            {
                r["X"] = x0 + (r.IsNull("X") ? 0 : Convert.ToDouble(r["X"])) * scale;
                r["Y"] = y0 + (r.IsNull("Y") ? 0 : Convert.ToDouble(r["Y"])) * scale;
                if (bZ && !r.IsNull("Z"))
                    r["Z"] = Convert.ToDouble(r["Z"]) * scale;
            }
            setModified(ot_type, true);
        }

        /// <summary>
        /// sposta e scala i vertici delle polilinee degli oggetti (coordinate del modo di disegno)
        /// </summary>
        public void trasformMultilinea(int drawmode, int ot_type, double x0, double y0, double scale)
        {
            foreach (csiObject o in getObjects(ot_type))
            {
                point3D[] coords = o.loadCoords(drawmode);
                if (coords == null)
                    continue;
                foreach (point3D p in coords)
                {
                    p.x = x0 + p.x * scale;
                    p.y = y0 + p.y * scale;
                    p.z = p.z * scale;
                }
                o.saveCoords(drawmode, coords);
            }
            setModified(ot_type, true);
        }

        /// <summary>
        /// assegna il valore al campo di tutti gli oggetti del tipo
        /// </summary>
        public void applyVar(int ot_type, string field, string value)
        {
            DataTable t = getDataTable(ot_type);
            if (t == null || !t.Columns.Contains(field))
                return;
            foreach (csiObject o in getObjects(ot_type))
                o.setVar(field, value);
        }

        /// <summary>
        /// sostituisce gli oggetti del tipo con quelli del modello di partenza (models\default.&lt;ext&gt;)
        /// </summary>
        public void loadFromDefault(int ot_type)
        {
            DataTable dst = getDataTable(ot_type);
            string filename = getModelsPath() + "default" + getModelExt();
            if (dst == null || !File.Exists(filename) || !readTableRows(dst, filename))
                return;
            setModified(ot_type, true);
        }

        /// <summary>
        /// codice del tipo nodo delle reti di deflusso (nome con cui lo usano i componenti)
        /// </summary>
        public const int act_Export2Excel = 1001;

        #endregion

        #region "Esportazioni e modelli di stampa"

        /// <summary>
        /// scrive il testo nel file
        /// </summary>
        public void makeJsonFile(string filename, string json)
        {
            File.WriteAllText(filename, json);
        }

        /// <summary>
        /// aggiunge al json l'elenco degli oggetti del tipo: "nome": [ ... ]
        /// </summary>
        public StringBuilder childrenToJson(StringBuilder strJson, string name, int ot_type)
        {
            return childrenToJson(strJson, name, ot_type, "", "");
        }

        /// <summary>
        /// aggiunge al json l'elenco degli oggetti del tipo con campo = valore ("" tutti)
        /// </summary>
        public StringBuilder childrenToJson(StringBuilder strJson, string name, int ot_type, string field, string value)
        {
            csiObject[] objs = (field == null || field.Equals("")) ? getObjects(ot_type) : getObjects(ot_type, field, value) ?? new csiObject[0];
            strJson.AppendLine(",");
            strJson.Append("\"" + name + "\": [");
            for (int i = 0; i < objs.Length; i++)
            {
                if (i > 0)
                    strJson.Append(",");
                strJson.AppendLine();
                strJson.Append(objs[i].toJson());
            }
            strJson.Append("]");
            return strJson;
        }

        /// <summary>
        /// scrive gli oggetti del tipo come elementi xml con un attributo per campo
        /// </summary>
        public void exportModel(XmlWriter writer, string format, int ot_type)
        {
            foreach (csiObject o in getObjects(ot_type))
            {
                DataRow r = o.getDataRow();
                writer.WriteStartElement(o.objectName());
                foreach (DataColumn col in r.Table.Columns)
                {
                    if (!r.IsNull(col))
                        writer.WriteAttributeString(col.ColumnName, Convert.ToString(r[col], System.Globalization.CultureInfo.InvariantCulture));
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// modello di stampa della scheda dell'oggetto: modules\&lt;app&gt;\templates\object.template.&lt;oggetto&gt;.docx
        /// </summary>
        public string getDataEditTemplateFilename(csiObject obj, int mode)
        {
            return getModulePath() + "templates\\object.template." + obj.objectName() + ".docx";
        }

        /// <summary>
        /// modello di stampa dell'elenco degli oggetti: modules\&lt;app&gt;\templates\list.&lt;oggetto&gt;.docx
        /// </summary>
        public string getDataListTemplateFilename(csiObject obj, int mode)
        {
            return getModulePath() + "templates\\list." + obj.objectName() + ".docx";
        }

        /// <summary>
        /// file della pagina di aiuto
        /// </summary>
        public string getHelpResource(string name)
        {
            return getHelpPath() + name;
        }

        /// <summary>
        /// importa nel tipo i dati del file esterno
        /// </summary>
        public bool LoadExternalData(int ot_type, string filename)
        {
            csiObject o = getObject(ot_type, 0);
            if (o != null)
                return o.loadExternalData(filename);
            return false;
        }

        #endregion
    }
}
