/*
 * Defines a load object of type 136 whose properties read and write named fields of the
 * component's data row through getVarS, getVarD and setVar. The static lists of action types,
 * shapes, conditions and positions are shared by every instance and feed the property grid's
 * drop-downs through the nested converter. init refills the conditions list, and setPosizioni
 * supplies the positions list from outside. The chosen Forma decides, in getHideProperties, which
 * value fields are shown. add, setDefault and copyFrom fill a new load, and draw places a marker
 * block in the CAD view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using selbeZa;

namespace selbeZa
{
    public class csiCarico : csiObject
    {
        /*******************
        * ENUMERATION_LIST *
        *******************/

        public static string[] _ListofTipoAzione = new string[] { "variabile", "permanente", "permanente strutturale" };
        /// <summary>
        /// Order matters here: getters fall back to index 0 of each list, and getHideProperties
        /// compares Forma against fixed positions of _ListofTipoForma, so reordering these arrays
        /// changes defaults and which fields are hidden.
        /// </summary>
        public static string[] _ListofTipoForma = new string[] { "forza verticale", "forza orizzontale", "carico uniforme", "coppia", "forza", "forza e momento", "azioni pilastro", "azioni pali" };
        /// <summary>
        /// Both lists start null: init fills _ListofCondizioni, and setPosizioni alone fills
        /// _ListofPosizioni. Being static, each refill replaces the list for every load instance.
        /// </summary>
        public static string[] _ListofCondizioni = null;
        public static string[] _ListofPosizioni = null;

        /*************
         * CATEGORIE *
         *************/

        private const string catGenerale = "A) Generale";
        /// <summary>
        /// The A), B), C) prefixes keep the three categories in this order wherever categories are
        /// sorted by name.
        /// </summary>
        private const string catPosizione = "B) Posizione";
        private const string catValori = "C) Valori";

        /***************
         * COSTRUTTORI *
         ***************/

        public csiCarico(csiComponent component) : base(component, 0) { }
        /// <summary>
        /// Only the overloads that take an index run init by default; the one-argument form uses
        /// index 0 and skips it, so the shared conditions list is left as it was.
        /// </summary>
        public csiCarico(csiComponent component, int index) : base(component, index) { init(); }
        public csiCarico(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        /***********
         * METODI  *
         ***********/

        public override void init()
        {
            base.init();
            // Loads under the extensions muro, paratia, plinto and pali get the fixed conditions Q
            // and QMobili. For any other extension the list is rebuilt by
            // component.fillStringList, passing 117 and the Nome field. Because the list is
            // static, the last init call decides the drop-down for all loads.
            if (getExt().Equals("muro") || getExt().Equals("paratia") || getExt().Equals("plinto") || getExt().Equals("pali")) _ListofCondizioni = new string[] { "Q", "QMobili" };
            else _ListofCondizioni = component.fillStringList(_ListofCondizioni, 117, "Nome", false);
        }

        public override void setDefault()
        {
            base.setDefault();
            // Takes the values of the object the component returns for this type, then assigns the
            // next free name with prefix C through the Nome setter and its primary-key check.
            copyFrom(component.getObject(this.csiType()));
            Nome = component.getNextName(this.csiType(), "C");
        }

        public override String objectName()
        {
            return "Carico";
        }
        public override String objectListName()
        {
            return "Carichi";
        }
        /// <summary>
        /// Same number csiType returns; the two must stay equal.
        /// </summary>
        public const int ot_type = 136;
        public override int csiType()
        {
            return 136;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            // On insert, a name already present in any stored load row fails before the empty-name
            // test; in other modes only an empty Nome is rejected.
            if (mode == csiObject.checkMode.insert)
            {
                if (component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
            }
            if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
            return csiCheck.getTrue();
        }

        public override int getIcon(int mode)
        {
            return 147;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws InvalidCastException when csiObj is not a csiCarico. Besides what
            // base.copyFrom handles, these nine fields are copied; Fx, Fy, N, Tx, Ty, Mx, My and
            // Mz are not assigned here.
            csiCarico obj = (csiCarico)csiObj;
            Azione = obj.Azione;
            Forma = obj.Forma;
            Condizione = obj.Condizione;
            Link = obj.Link;
            Posizione = obj.Posizione;
            X = obj.X;
            Y = obj.Y;
            Z = obj.Z;
            Valore = obj.Valore;
        }

        /* getHideProperties: ritorna la lista delle proprietà da nascondere */
        public override string[] getHideProperties()
        {
            // X, Y and Z are always put on the hidden list first, then each Forma hides the value
            // fields it does not use; a Forma matching none of the branches hides only the
            // coordinates.
            List<string> list = new List<string>(base.getHideProperties());
            list.AddRange(new string[] { "X", "Y", "Z" });
            // Shapes 0 to 3 (forza verticale, forza orizzontale, carico uniforme, coppia) leave
            // Valore as the only visible value field.
            if (Forma == csiCarico._ListofTipoForma[0] || Forma == csiCarico._ListofTipoForma[1] || Forma == csiCarico._ListofTipoForma[2] || Forma == csiCarico._ListofTipoForma[3])
            {
                list.AddRange(new string[] { "Fx", "Fy", "N", "Tx", "Ty", "Mx", "My", "Mz" });
            }
            else if (Forma == csiCarico._ListofTipoForma[4])
            {
                // forza leaves Fx and Fy visible.
                list.AddRange(new string[] { "Valore", "N", "Tx", "Ty", "Mx", "My", "Mz" });
            }
            else if (Forma == csiCarico._ListofTipoForma[5])
            {
                // forza e momento leaves Fx, Fy and Mz visible.
                list.AddRange(new string[] { "Valore", "N", "Tx", "Ty", "Mx", "My" });
            }
            else if (Forma == csiCarico._ListofTipoForma[6])
            {
                // azioni pilastro leaves N, Tx, Ty, Mx, My and Mz visible.
                list.AddRange(new string[] { "Valore", "Fx", "Fy" });
            }
            else if (Forma == csiCarico._ListofTipoForma[7])
            {
                // azioni pali shows the same six components and also takes X and Y back off the
                // list, so only Z stays hidden; List.Remove drops the first match.
                list.AddRange(new string[] { "Valore", "Fx", "Fy" });
                list.Remove("X");
                list.Remove("Y");
            }
            return list.ToArray();
        }

        public override string getTooltip(csiDrawMode mode)
        {
            // Starts from the name and adds one line per non-zero component among N, Tx, Ty, Mx,
            // My and Mz, with at most two decimals. For example N = 12.5 adds "N: 12.5 kN", and N
            // = 3 adds "N: 3 kN". Fx, Fy and Valore never appear.
            string tooltip = "Carico " + Nome;
            if (N != 0) tooltip += "\\nN: " + N.ToString("0.##") + " kN";
            if (Tx != 0) tooltip += "\\nTx: " + Tx.ToString("0.##") + " kN";
            if (Ty != 0) tooltip += "\\nTy: " + Ty.ToString("0.##") + " kN";
            if (Mx != 0) tooltip += "\\nMx: " + Mx.ToString("0.##") + " kNm";
            if (My != 0) tooltip += "\\nMy: " + My.ToString("0.##") + " kNm";
            if (Mz != 0) tooltip += "\\nMz: " + Mz.ToString("0.##") + " kNm";
            return tooltip;
        }

        public static void setPosizioni(string[] _list)
        {
            // Replaces the shared positions list for every load at once.
            csiCarico._ListofPosizioni = _list;
        }

        /// <summary>
        /// Gives a closed drop-down, where only listed values can be chosen, for the four
        /// properties that use it. The array is chosen by property name, and any other property
        /// gets null.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Forma")) return new StandardValuesCollection(csiCarico._ListofTipoForma);
                else if (context.PropertyDescriptor.Name.Equals("Azione")) return new StandardValuesCollection(csiCarico._ListofTipoAzione);
                else if (context.PropertyDescriptor.Name.Equals("Condizione")) return new StandardValuesCollection(csiCarico._ListofCondizioni);
                else if (context.PropertyDescriptor.Name.Equals("Posizione")) return new StandardValuesCollection(csiCarico._ListofPosizioni);
                return null;
            }
        }

        public static void add(csiComponent component, string Nome, string Azione, string Forma, string Link, string Condizione, string Posizione, double valore)
            {
                // The row must exist before setDefault writes copied values and a generated name
                // into it. The given arguments then override those defaults, with Nome going
                // through the primary-key check. Only after that is the object handed to the
                // component. X, Y, Z and the force components keep whatever setDefault copied.
                csiCarico csiObj = new csiCarico(component, 0);
                csiObj.createDataRow();
                csiObj.setDefault();
                csiObj.Link = Link;
                csiObj.Nome = Nome;
                csiObj.Azione = Azione;
                csiObj.Forma = Forma;
                csiObj.Condizione = Condizione;
                csiObj.Posizione = Posizione;
                csiObj.Valore = valore;
                component.addNewObject(csiObj);
            }

        /* override checkActionCommand */
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only EXPLORE_OBJECTS in mode 0 is changed, to show these five columns; any other
            // command is returned untouched.
            if (ac.cmd == (int)csiActionCommand.csiCommandType.EXPLORE_OBJECTS)
            {
                if (ac.mode == 0) ac.columns = "Nome;Descrizione;Condizione;Posizione;Valore";
            }
            return ac;
        }

        /**************
         * PROPRIETA' *
         **************/

        [Description("Nome")]
        [Category(catGenerale)]
        [Position(1, 1, 1)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            // When checkPrimaryKey refuses the value, the stored name is left as it was and
            // showPrimaryKey is called instead.
            set { if (checkPrimaryKey("Nome", value)) setVar("Nome", value); else showPrimaryKey("Nome"); }
        }

        [Description("Forma del carico")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "Fx;Fy;Q;Qx;Qy;Mz")]
        [selbeZa.Refresh(true, false,false)]
        public string Forma
        {
            // Falls back to forza verticale, the first shape, through getCheckString.
            get { return getCheckString("Forma", csiCarico._ListofTipoForma[0]); }
            set { setVar("Forma", value); }
        }

        [Description("Tipo di azione corrispondente: variabile, permanente o permanente strutturale")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "Q;G1;G2")]
        public string Azione
        {
            // Falls back to variabile, the first action type.
            get { return getCheckString("Azione", csiCarico._ListofTipoAzione[0]); }
            set { setVar("Azione", value); }
        }

        [Description("Condizione di carico variabile")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Condizione
        {
            // With no conditions loaded (null or empty list), returns an empty string without
            // reading the row; otherwise the first condition is the fallback.
            get { if (csiCarico._ListofCondizioni == null || csiCarico._ListofCondizioni.Length == 0) return ""; return getCheckString("Condizione", csiCarico._ListofCondizioni[0]); }
            set { setVar("Condizione", value); }
        }

        [Description("Posizione")]
        [Category(catPosizione)]
        [TypeConverter(typeof(objStringConverter))]
        public string Posizione
        {
            // The first position is the fallback only once setPosizioni has supplied a list;
            // before that the raw stored string is returned.
            get { if (!Object.Equals(_ListofPosizioni, null)) return getCheckString("Posizione", csiCarico._ListofPosizioni[0]); else return getVarS("Posizione"); }
            set { setVar("Posizione", value); }
        }

        [Description("Elemento disabilitato")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public Boolean Disabilitato
        {
            // A stored "0" or an empty value is read as false directly; any other text is left to
            // getVarB.
            get { string val = getVarS("Disabilitato"); if (val.Equals("0") || val.Equals("")) return false; else return getVarB("Disabilitato"); }
            set { setVar("Disabilitato", value); }
        }

        [SdM(selbeZa.uSdM.m, selbeZa.uSdM.ft)]
        [Description("Coordinata relativa X del punto base")]
        [Category(catPosizione)]
        [Position(0, -1, -1)]
        public double X
        {
            get { return getVarD("X"); }
            set { setVar("X", value); }
        }

        [SdM(selbeZa.uSdM.m, selbeZa.uSdM.ft)]
        [Description("Coordinata relativa Y del punto base")]
        [Category(catPosizione)]
        [Position(0, -1, -1)]
        public double Y
        {
            get { return getVarD("Y"); }
            set { setVar("Y", value); }
        }

        [SdM(selbeZa.uSdM.m, selbeZa.uSdM.ft)]
        [Description("Coordinata relativa Z del punto base")]
        [Category(catPosizione)]
        [Position(0, -1, -1)]
        public double Z
        {
            get { return getVarD("Z"); }
            set { setVar("Z", value); }
        }

        [Description("Valore [kN;kN/m;kNm]")]
        [Category(catValori)]
        public double Valore
        {
            get { return getVarD("Valore"); }
            set { setVar("Valore", value); }
        }

        [Description("Componente della forza lungo X [kN]")]
        [Category(catValori)]
        public double Fx
        {
            get { return getVarD("Fx"); }
            set { setVar("Fx", value); }
        }

        [Description("Componente della forza lungo Y [kN]")]
        [Category(catValori)]
        public double Fy
        {
            get { return getVarD("Fy"); }
            set { setVar("Fy", value); }
        }

        [Description("Sforzo normale [kN]")]
        [Category(catValori)]
        public double N
        {
            get { return getVarD("N"); }
            set { setVar("N", value); }
        }

        [Description("Componente del taglio lungo X [kN]")]
        [Category(catValori)]
        public double Tx
        {
            get { return getVarD("Tx"); }
            set { setVar("Tx", value); }
        }

        [Description("Componente del taglio lungo Y [kN]")]
        [Category(catValori)]
        public double Ty
        {
            get { return getVarD("Ty"); }
            set { setVar("Ty", value); }
        }

        [Description("Momento lungo x [kNm]")]
        [Category(catValori)]
        public double Mx
        {
            get { return getVarD("Mx"); }
            set { setVar("Mx", value); }
        }

        [Description("Momento lungo y [kNm]")]
        [Category(catValori)]
        public double My
        {
            get { return getVarD("My"); }
            set { setVar("My", value); }
        }

        [Description("Momento lungo z [kNm]")]
        [Category(catValori)]
        public double Mz
        {
            get { return getVarD("Mz"); }
            set { setVar("Mz", value); }
        }

        /* Metodo draw
            Segno il carico sul disegno con il tooltip desclarativo
        */
        public override void draw(csiDrawMode mode)
        {
            // Nothing is drawn without a CAD view. Tooltip and link are set on the view before
            // addBlock3d places picchetto.dwg from the component's blocks folder at X, Y with 0 as
            // the third coordinate, so Z does not move the marker.
            string path = component.getBlocksPath() + "\\picchetto.dwg";
            IEdsCADView view = mode.cadView();
            if (view != null)
            {
                view.setTooltip(getTooltip(mode));
                view.setLink(getLink());
                view.addBlock3d(X, Y, 0, path, 1, 1, 0, getLink(), false);
            }
        }
    }
}
