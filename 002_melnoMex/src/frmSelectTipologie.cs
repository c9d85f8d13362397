/*
 * A dialog for picking the style, category and typology used for new elements. The caller sets
 * component and csiObj before the form loads. loadElementi lists component's alias objects, then
 * the objects reachable from csiObj's type. Picking an element refills the category, typology and,
 * for non-alias entries, style lists. Several handlers react to selection changes, so setting
 * SelectedIndex in code starts further reloads and write-backs, and the last loader to run decides
 * what is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex {
    public partial class frmSelectTipologie : Form {

        /// <summary>
        /// Must be set before the form loads, because Load dereferences it at once.
        /// </summary>
        public csiComponent component;
        /// <summary>
        /// Changes only when a non-alias entry is picked, so the style handler may still use the
        /// type from an earlier pick.
        /// </summary>
        public int ot_type = 0;

        /// <summary>
        /// Holds csiType codes for the combo entries after the aliases. Combo index i maps to
        /// _listElementi[i - aliasCount]. Example: with 2 aliases, index 3 reads _listElementi[1].
        /// </summary>
        public List<int> _listElementi = new List<int>();

        /// <summary>
        /// Passed to fillStringList and replaced by the array it returns.
        /// </summary>
        private string[] _list = { "(non assegnato)" };
        /// <summary>
        /// Must be non-null before Load. Picking a non-alias element replaces it, so a later
        /// refresh reads the access list of the last picked object.
        /// </summary>
        public csiObject csiObj;
        public IEdsView view = null;

        public frmSelectTipologie() {
            InitializeComponent();
        }

        private void frmSelectTipologie_Load(object sender, EventArgs e) {
            loadElementi();
        }

        /// <summary>
        /// Alias entries get typologies through their csiTypeObject defaults. Other entries resolve
        /// their csiObject and also load styles.
        /// </summary>
        private void cmbObjects_SelectedIndexChanged(object sender, EventArgs e) {

            if (ElementiComboBox.SelectedIndex < 0)
                return;

            if (ElementiComboBox.SelectedIndex >= component.csiAliasObjects.Values.Count) {
                ot_type = _listElementi[ElementiComboBox.SelectedIndex - component.csiAliasObjects.Values.Count];
                csiObj = component.getObject(ot_type);
            }

            if (ElementiComboBox.SelectedIndex < component.csiAliasObjects.Values.Count) {
                csiObjectAlias alias = component.csiAliasObjects.Values.ToArray()[ElementiComboBox.SelectedIndex];
                loadCategorieTipologie(alias);
                loadTipologie(alias);
            } else {
                // Uses the same offset mapping as _listElementi. An access entry whose object is
                // missing was never added, so indices stay aligned.
                int codice = _listElementi[ElementiComboBox.SelectedIndex - component.csiAliasObjects.Values.Count];

                csiObj = component.getObject(codice);

                // If the object can't be found, all three lists keep their previous content.
                if (csiObj != null) {
                    var tObj = component.getTypeObject(csiObj.csiType());
                    loadCategorieTipologie(tObj);
                    loadTipologie(tObj);
                    loadStili();
                }


            }
        }

        /// <summary>
        /// For aliases, the choice becomes the type's defaultTipologia. For objects, it is stored
        /// as the "Tipologia" variable and saved back as the component's default object.
        /// </summary>
        private void cmbTipologie_SelectedIndexChanged(object sender, EventArgs e) {
            if (ElementiComboBox.SelectedIndex < 0)
                return;

            if (ElementiComboBox.SelectedIndex < component.csiAliasObjects.Values.Count) {
                csiObjectAlias alias = component.csiAliasObjects.Values.ToArray()[ElementiComboBox.SelectedIndex];
                csiTypeObject tObj = null;
                if (component.csiTypeObjects.TryGetValue(alias.ot_type, out tObj))
                    tObj.defaultTipologia = (string)TipologieComboBox.SelectedItem;
            } else if (csiObj != null) {
                csiObj.setVar("Tipologia", (string)TipologieComboBox.SelectedItem);
                component.setDefaultObject(csiObj);
            }
        }

        /// <summary>
        /// Aliases come first and access objects are appended, which is the order the offset
        /// mapping depends on. Clearing resets SelectedIndex to -1, so selecting 0 at the end
        /// raises the element handler and loads the dependent lists.
        /// </summary>
        public void loadElementi() {
            ElementiComboBox.Items.Clear();
            foreach (csiObjectAlias alias in component.csiAliasObjects.Values)
                ElementiComboBox.Items.Add(alias.objectName);

            _listElementi.Clear();

            // A null list leaves only the aliases in the combo.
            var list = component.getAccessObject(csiObj.csiType());
            if (list != null) {
                for (int i = 1; i <= list.Count; i++) {
                    csiObjectAccess access = list[i - 1];
                    var o_temp = component.getObject(access.ot_type);

                    if (o_temp != null) {
                        ElementiComboBox.Items.Add(o_temp.objectName());
                        _listElementi.Add(o_temp.csiType());
                    }
                }
            }

            if (ElementiComboBox.Items.Count > 0)
                ElementiComboBox.SelectedIndex = 0;
        }

        // Carica le categorie per alias
        private void loadCategorieTipologie(csiObjectAlias alias) {
            csiTypeObject tempObj;

            // Returns before clearing, so an unknown alias type leaves the old categories in the
            // list.
            if (!component.csiTypeObjects.TryGetValue(alias.ot_type, out tempObj))
                return;

            CategorieComboBox.Items.Clear();

            // Cerchiamo le categorie dell'OTYPE 226
            csiObject[] objArr = component.getObjects(226);

            // The fallback to cmpTipologie is taken only when the result is null, not when it is
            // an empty array.
            if (Object.Equals(objArr, null) && !Object.Equals(component.cmpTipologie, null))
                objArr = component.cmpTipologie.getObjects(226);

            if (Object.Equals(objArr, null))
                return;

            foreach (var obj in objArr)
                CategorieComboBox.Items.Add(obj.getVarS("Descrizione"));

            // If the default isn't found, IndexOf gives -1 and nothing is selected. A selection
            // change raises CategorieComboBox_SelectedIndexChanged, whose reload is then
            // overwritten by the loadTipologie call that follows.
            if (CategorieComboBox.Items.Count > 0)
                CategorieComboBox.SelectedIndex = (int)CategorieComboBox.Items.IndexOf(tempObj.defaultCategoriaTipologia);
        }

        // Carica le tipologie per alias
        private void loadTipologie(csiObjectAlias alias) {
            // Clears before the lookup, so an unknown alias type leaves the typology list empty.
            TipologieComboBox.Items.Clear();

            csiTypeObject tempObj;

            if (!component.csiTypeObjects.TryGetValue(alias.ot_type, out tempObj))
                return;

            // Filtro per categoria
            csiObject[] objArr = component.getObjects(208, "Categoria", tempObj.defaultCategoriaTipologia);

            if (Object.Equals(objArr, null) && !Object.Equals(component.cmpTipologie, null))
                objArr = component.cmpTipologie.getObjects(208, "Categoria", tempObj.defaultCategoriaTipologia);

            if (Object.Equals(objArr, null))
                return;

            foreach (var obj in objArr)
                TipologieComboBox.Items.Add(obj.getVarS("Nome"));

            // A selection change raises cmbTipologie_SelectedIndexChanged, which writes the
            // selected name back as the default.
            if (TipologieComboBox.Items.Count > 0)
                TipologieComboBox.SelectedIndex = TipologieComboBox.Items.IndexOf(tempObj.defaultTipologia);
        }

        private void loadCategorieTipologie(csiTypeObject tObj) {
            CategorieComboBox.Items.Clear();

            // Only categories tied to the current object's name are listed.
            csiObject[] objArr = component.getObjects(226, "Elemento", csiObj.objectName());
            if (!Object.Equals(objArr, null)) {
                foreach (var obj in objArr)
                    CategorieComboBox.Items.Add(obj.getVarS("Descrizione"));
            }

            // Categories from cmpTipologie are merged in after the component's own, skipping
            // descriptions already present.
            if (component.cmpTipologie != null) {
                objArr = component.cmpTipologie.getObjects(226, "Elemento", csiObj.objectName());
                if (!Object.Equals(objArr, null)) {
                    foreach (var obj in objArr)
                        if (CategorieComboBox.Items.IndexOf(obj.getVarS("Descrizione")) == -1)
                            CategorieComboBox.Items.Add(obj.getVarS("Descrizione"));
                }
            }

            // Any exception thrown by the selection, or by the handlers it triggers, is swallowed,
            // so the list stays filled.
            try {
                if (CategorieComboBox.Items.Count > 0)
                    CategorieComboBox.SelectedIndex = (int)CategorieComboBox.Items.IndexOf(tObj.defaultCategoriaTipologia);
            } catch {
            }
            // The four category and typology controls are hidden together when no category exists
            // for the element.
            CategorieComboBox.Visible = CategorieComboBox.Items.Count > 0;
            TipologieComboBox.Visible = CategorieComboBox.Items.Count > 0;
            TipologiaLabel.Visible = CategorieComboBox.Items.Count > 0;
            CategoriaLabel.Visible = CategorieComboBox.Items.Count > 0;
        }

        private void loadTipologie(csiTypeObject tObj) {
            TipologieComboBox.Items.Clear();

            // Filtro per categoria
            csiObject[] objArr = component.getObjects(208, "Categoria", tObj.defaultCategoriaTipologia);

            if (Object.Equals(objArr, null) && !Object.Equals(component.cmpTipologie, null))
                objArr = component.cmpTipologie.getObjects(208, "Categoria", tObj.defaultCategoriaTipologia);

            if (Object.Equals(objArr, null))
                return;

            foreach (var obj in objArr)
                TipologieComboBox.Items.Add(obj.getVarS("Nome"));

            // Falls back to the first entry when the default is missing. Example: items "A","B"
            // with default "C" give -1, then 0 is selected.
            if (TipologieComboBox.Items.Count > 0)
                TipologieComboBox.SelectedIndex = TipologieComboBox.Items.IndexOf(tObj.defaultTipologia);
            if (TipologieComboBox.Items.Count > 0 && TipologieComboBox.SelectedIndex == -1)
                TipologieComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Runs when the category changes and filters typologies by the visible category text.
        /// </summary>
        private void loadTipologie() {
            TipologieComboBox.Items.Clear();

            // Filtro per categoria
            csiObject[] objArr = component.getObjects(208, "Categoria", CategorieComboBox.Text);

            if (Object.Equals(objArr, null) && !Object.Equals(component.cmpTipologie, null))
                objArr = component.cmpTipologie.getObjects(208, "Categoria", CategorieComboBox.Text);

            if (Object.Equals(objArr, null))
                return;

            foreach (var obj in objArr)
                TipologieComboBox.Items.Add(obj.getVarS("Nome"));

            // Looks for a typology named like the category text, and otherwise picks the first
            // item.
            if (TipologieComboBox.Items.Count > 0)
                TipologieComboBox.SelectedIndex = TipologieComboBox.Items.IndexOf(CategorieComboBox.Text);
            if (TipologieComboBox.Items.Count > 0 && TipologieComboBox.SelectedIndex == -1)
                TipologieComboBox.SelectedIndex = 0;
        }

        private void loadStili() {
            StileComboBox.Items.Clear();

            _list = component.fillStringList(_list, 258, "Nome", "Elemento", ElementiComboBox.Text, true);

            StileComboBox.Items.AddRange(_list);

            // A missing "Stile" gives index -1 and no selection. A change raises the style
            // handler, which saves the style.
            if (csiObj != null)
                StileComboBox.SelectedIndex = StileComboBox.Items.IndexOf(csiObj.getVarS("Stile"));
        }

        private void frmSelectTipologie_FormClosing(object sender, FormClosingEventArgs e) {
            // Hiding and cancelling keeps this instance and its fields alive for reuse. Other
            // close reasons let it close.
            if (e.CloseReason == CloseReason.UserClosing) {
                this.Hide();
                e.Cancel = true;
            }
        }

        private void RefreshButton_Click(object sender, EventArgs e) {
            loadElementi();
        }

        private void CategorieComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            loadTipologie();
        }

        /// <summary>
        /// The local csiObj hides the field. The style is written to the default object for
        /// ot_type, not to the selected csiObj.
        /// </summary>
        private void StileComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            var csiObj = component.getDefaultObject2(ot_type);
            csiObj.setVar("Stile", StileComboBox.Text);
            component.setDefaultObject(csiObj);
        }
    }
}
