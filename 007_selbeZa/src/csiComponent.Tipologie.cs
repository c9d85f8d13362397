using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace selbeZa
{
    public partial class csiComponent
    {
        #region "Tipologie"

        /// <summary>
        /// procedure guidate per creare tipologie
        /// </summary>
        public List<csiWizardTipologia> wizTipologie = new List<csiWizardTipologia>();

        /// <summary>
        /// tipi di elemento con i solidi e le forme 2D/3D ammesse, da etc\elementi.xml:
        /// &lt;Elemento Nome="" Solidi="a;b"&gt;&lt;Forma2D Nome="" Parametri=""/&gt;&lt;Forma3D Nome="" Parametri=""/&gt;&lt;/Elemento&gt;
        /// </summary>
        public static Dictionary<string, TipoElemento> loadTipologie()
        {
            Dictionary<string, TipoElemento> elementi = new Dictionary<string, TipoElemento>();
            string filename = installPath + "\\etc\\elementi.xml";
            if (!File.Exists(filename))
                return elementi;
            XmlDocument doc = new XmlDocument();
            doc.Load(filename);
            foreach (XmlNode n in doc.SelectNodes("//Elemento"))
            {
                string nome = n.Attributes["Nome"] != null ? n.Attributes["Nome"].Value : "";
                if (nome.Equals("") || elementi.ContainsKey(nome))
                    continue;
                TipoElemento te = new TipoElemento(n.Attributes["Solidi"] != null ? n.Attributes["Solidi"].Value : "");
                foreach (XmlNode f in n.ChildNodes)
                {
                    if (f.Attributes == null || f.Attributes["Nome"] == null)
                        continue;
                    string par = f.Attributes["Parametri"] != null ? f.Attributes["Parametri"].Value : "";
                    if (f.Name.Equals("Forma2D") && !te.forme2D.ContainsKey(f.Attributes["Nome"].Value))
                        te.addForma2D(f.Attributes["Nome"].Value, par);
                    else if (f.Name.Equals("Forma3D") && !te.forme3D.ContainsKey(f.Attributes["Nome"].Value))
                        te.addForma3D(f.Attributes["Nome"].Value, par);
                }
                elementi.Add(nome, te);
            }
            return elementi;
        }

        /// <summary>
        /// nomi delle tipologie usate dagli oggetti del modello (colonna Tipologia); se elemento
        /// non e' vuoto solo dagli oggetti di quel tipo
        /// </summary>
        private HashSet<string> getTipologieUsate(string elemento)
        {
            HashSet<string> usate = new HashSet<string>();
            int only = (elemento == null || elemento.Equals("")) ? 0 : getCsiTypeByName(elemento);
            foreach (System.Data.DataTable t in csiDataSet.Tables)
            {
                if (!t.Columns.Contains("Tipologia"))
                    continue;
                int ot_type;
                int.TryParse(t.ExtendedProperties["ot_type"] as string, out ot_type);
                if (ot_type == csiType.TIPOLOGIA || (only != 0 && ot_type != only))
                    continue;
                foreach (System.Data.DataRow r in t.Rows)
                {
                    string s = Convert.ToString(r["Tipologia"]);
                    if (!s.Equals(""))
                        usate.Add(s);
                }
            }
            return usate;
        }

        /// <summary>
        /// categorie standard delle tipologie: i tipi di elemento di etc\elementi.xml
        /// </summary>
        public static string[] getTipologiaCategorieStandard()
        {
            return new List<string>(loadTipologie().Keys).ToArray();
        }

        /// <summary>
        /// parametri (separati da ';') delle forme 2D e 3D del tipo di elemento, senza ripetizioni
        /// </summary>
        public static string getTipologiaParameters(string categoria)
        {
            TipoElemento te;
            List<string> pars = new List<string>();
            if (categoria == null || !loadTipologie().TryGetValue(categoria, out te))
                return "";
            List<string> forme = new List<string>(te.forme2D.Values);
            forme.AddRange(te.forme3D.Values);
            foreach (string f in forme)
            {
                foreach (string p in f.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (!pars.Contains(p.Trim()))
                        pars.Add(p.Trim());
                }
            }
            return string.Join(";", pars);
        }

        /// <summary>
        /// forme 2D (separate da ';') del tipo di elemento
        /// </summary>
        public static string getTipologiaShapes(string categoria)
        {
            TipoElemento te;
            if (categoria == null || !loadTipologie().TryGetValue(categoria, out te))
                return "";
            return string.Join(";", te.forme2D.Keys);
        }

        /// <summary>
        /// unita' di misura del parametro delle tipologie ("" se il parametro non c'e')
        /// </summary>
        public string getParameterUdM(string nome)
        {
            int ot_type = getCsiTypeByName("Parametro");
            csiObject p = ot_type == 0 ? null : getObject(ot_type, "Nome", nome);
            if (p == null && cmpTipologie != null && cmpTipologie != this)
                return cmpTipologie.getParameterUdM(nome);
            return p == null ? "" : p.getVarS("Udm");
        }

        /// <summary>
        /// parametri (separati da ';') della categoria di tipologie scritta come "[Descrizione]"
        /// </summary>
        public string extractParametersFromCategoria(string categoria)
        {
            string descrizione = categoria.Trim().TrimStart('[').TrimEnd(']');
            int ot_type = getCsiTypeByName("CategoriaTipologia");
            csiObject c = ot_type == 0 ? null : getObject(ot_type, "Descrizione", descrizione);
            if (c == null && cmpTipologie != null && cmpTipologie != this)
                return cmpTipologie.extractParametersFromCategoria(categoria);
            return c == null ? "" : c.getVarS("Parametri");
        }

        /// <summary>
        /// azzera l'indicatore Utilizzata delle tipologie
        /// </summary>
        public void ClearUtilizzoTipologie()
        {
            foreach (csiObject t in getObjects(csiType.TIPOLOGIA))
                t.setVar("Utilizzata", false);
        }

        /// <summary>
        /// aggiorna l'indicatore Utilizzata delle tipologie del modello e dell'archivio
        /// </summary>
        public void UpdateUtilizzoTipologie()
        {
            HashSet<string> usate = getTipologieUsate("");
            foreach (csiObject t in getObjects(csiType.TIPOLOGIA))
                t.setVar("Utilizzata", usate.Contains(t.getVarS("Nome")));
            if (cmpTipologie != null && cmpTipologie != this)
            {
                foreach (csiObject t in cmpTipologie.getObjects(csiType.TIPOLOGIA))
                    t.setVar("Utilizzata", usate.Contains(t.getVarS("Nome")));
            }
        }

        /// <summary>
        /// segna come utilizzate (e solo quelle) le tipologie con la forma 2D indicata usate dagli
        /// oggetti dell'elemento
        /// </summary>
        public void UpdateUtilizzoTipologie(string forma2D, string elemento)
        {
            HashSet<string> usate = getTipologieUsate(elemento);
            List<csiObject> tipologie = new List<csiObject>(getObjects(csiType.TIPOLOGIA));
            if (cmpTipologie != null && cmpTipologie != this)
                tipologie.AddRange(cmpTipologie.getObjects(csiType.TIPOLOGIA));
            foreach (csiObject t in tipologie)
                t.setVar("Utilizzata", usate.Contains(t.getVarS("Nome")) && t.getVarS("Forma2D").StartsWith(forma2D));
        }

        /// <summary>
        /// parametro numerico della tipologia; il valore di default se la tipologia o il parametro mancano
        /// </summary>
        public double getTipologiaParameter(string nome, string key, double def, bool bArchivio)
        {
            csiTipologia t = getTipologia(nome, bArchivio);
            if (t == null || t.getParameterS(key).Equals(""))
                return def;
            return t.getParameter(key);
        }

        /// <summary>
        /// parametro numerico della tipologia cercata anche nell'archivio
        /// </summary>
        public double getTipologiaParameter(string nome, string key, double def)
        {
            return getTipologiaParameter(nome, key, def, true);
        }

        /// <summary>
        /// parametro numerico del tipo di base (materiale ...); il valore di default se manca
        /// </summary>
        public double getTipoParameter(string categoria, string nome, string key, double def)
        {
            csiTipo t = getTipo(categoria, nome);
            if (t == null || t.getParameterS(key).Equals(""))
                return def;
            return t.getParameter(key);
        }

        /// <summary>
        /// prima tipologia dell'elemento indicato fra quelle che compongono la tipologia (campo
        /// Tipologie, nomi separati da ';')
        /// </summary>
        public csiTipologia getNestedTipologia(string nome, string elemento, bool bArchivio)
        {
            csiTipologia t = getTipologia(nome, bArchivio);
            if (t == null)
                return null;
            foreach (string s in t.getVarS("Tipologie").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                csiTipologia n = getTipologia(s, bArchivio);
                if (n != null && n.getVarS("Elemento").Equals(elemento))
                    return n;
            }
            return null;
        }

        /// <summary>
        /// prima tipologia della categoria per il tipo di oggetto (dal modello, poi dall'archivio);
        /// se non ce n'e' alcuna ne crea una nel modello
        /// </summary>
        public csiTipologia getFirstTipologia(int ot_type, string categoria)
        {
            csiObject o = getObject(csiType.TIPOLOGIA, "Categoria", categoria);
            if (o == null && cmpTipologie != null && cmpTipologie != this)
                o = cmpTipologie.getObject(csiType.TIPOLOGIA, "Categoria", categoria);
            if (o != null)
                return o as csiTipologia;
            csiObject proto = getCsiObject(ot_type);
            string elemento = proto != null ? proto.objectName() : "";
            return csiTipologia.add(this, getNextName(csiType.TIPOLOGIA, "Tipo"), categoria, elemento, categoria, "", 0, 0, 0, 0);
        }

        /// <summary>
        /// true se esiste gia' una tipologia con la stessa marca, modello e nome
        /// </summary>
        public bool checkTipologia(string marca, string modello, string nome)
        {
            return getDataCount(csiType.TIPOLOGIA, makeFilter("Marca", marca) + " AND " + makeFilter("Modello", modello) + " AND " + makeFilter("Nome", nome)) > 0;
        }

        /// <summary>
        /// crea la categoria di tipologie se manca; la categoria non ha colonne per i parametri, la scala e le forme
        /// </summary>
        public void checkCategoriaTipologia(string descrizione, string parametri, int scala, string forme)
        {
            int ot_type = getCsiTypeByName("CategoriaTipologia");
            if (ot_type == 0 || getObject(ot_type, "Descrizione", descrizione) != null)
                return;
            csiObject c = getObject(ot_type, 0);
            c.setDefault();
            c.setVar("Descrizione", descrizione);
            addNewObject(c);
        }

        /// <summary>
        /// crea il parametro delle tipologie se manca
        /// </summary>
        public void checkParametro(string nome, string categoria, string descrizione, string udm, string tipo, string limiti, string def)
        {
            int ot_type = getCsiTypeByName("Parametro");
            if (ot_type == 0 || getObject(ot_type, "Nome", nome) != null)
                return;
            csiObject p = getObject(ot_type, 0);
            p.setDefault();
            p.setVar("Nome", nome);
            p.setVar("Categoria", categoria);
            p.setVar("Descrizione", descrizione);
            p.setVar("Udm", udm);
            p.setVar("Tipo", tipo);
            p.setVar("Limiti", limiti);
            p.setVar("Default", def);
            addNewObject(p);
        }

        /// <summary>
        /// crea la categoria di eventi se manca
        /// </summary>
        public void checkCategoriaEvento(string descrizione)
        {
            int ot_type = getCsiTypeByName("CategoriaEvento");
            if (ot_type == 0 || getObject(ot_type, "Descrizione", descrizione) != null)
                return;
            csiObject c = getObject(ot_type, 0);
            c.setDefault();
            c.setVar("Descrizione", descrizione);
            addNewObject(c);
        }

        /// <summary>
        /// tipologia con la chiave "marca:modello:nome"; se manca e' creata, se c'e' e bUpdate e'
        /// true ne sono aggiornati i dati
        /// </summary>
        public csiTipologia checkDefaultTipologiaEx(string categoria, string chiave, string descrizione, string elemento, string tipoGeometria, string forma, string udm, double costo, string parametri, bool bUpdate)
        {
            string[] k = chiave.Split(':');
            string marca = k.Length == 3 ? k[0] : "";
            string modello = k.Length == 3 ? k[1] : "";
            string nome = k[k.Length - 1];
            if (nome.Equals(""))
                return null;
            csiTipologia t = getObject(csiType.TIPOLOGIA, "Marca", marca, "Modello", modello, "Nome", nome) as csiTipologia;
            bool bNew = t == null;
            if (bNew)
            {
                t = new csiTipologia(this);
                t.createDataRow();
                t.setDefault();
            }
            else if (!bUpdate)
                return t;
            t.setVar("Nome", nome);
            t.setVar("Marca", marca);
            t.setVar("Modello", modello);
            t.setVar("Categoria", categoria);
            t.setVar("Descrizione", descrizione);
            t.setVar("Elemento", elemento);
            t.setVar("TipoGeometria", tipoGeometria);
            t.setVar("Udm", udm);
            t.setVar("Costo", costo);
            t.setVar("Parametri", parametri);
            if (bNew)
                addNewObject(t);
            return t;
        }

        /// <summary>
        /// copia dall'archivio condiviso nel modello le tipologie usate dagli oggetti del tipo che
        /// il modello non contiene
        /// </summary>
        public void copyTipologieCondivise(int ot_type)
        {
            if (cmpTipologie == null || cmpTipologie == this)
                return;
            csiObject proto = getCsiObject(ot_type);
            if (proto == null)
                return;
            foreach (string nome in getTipologieUsate(proto.objectName()))
            {
                if (getObject(csiType.TIPOLOGIA, "Nome", nome) != null)
                    continue;
                csiObject src = cmpTipologie.getObject(csiType.TIPOLOGIA, "Nome", nome);
                if (src == null)
                    continue;
                csiObject dst = getObject(csiType.TIPOLOGIA, 0);
                dst.setDefault();
                foreach (System.Data.DataColumn col in src.getDataRow().Table.Columns)
                {
                    if (!col.ColumnName.Equals("ID") && dst.getDataRow().Table.Columns.Contains(col.ColumnName))
                        dst.getDataRow()[col.ColumnName] = src.getDataRow()[col.ColumnName];
                }
                addNewObject(dst);
            }
        }

        #endregion
    }
}
