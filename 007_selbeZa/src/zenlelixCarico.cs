/*
 * Defines a load record that keeps all its values in named fields through getVarS, getVarD and
 * setVar, shows them as property-grid properties, and draws itself in a CAD view as a block placed
 * at X and Y. The dropdown choices for Forma, Azione, Condizione and Posizione come from static
 * string lists that the nested objStringConverter reads by property name. init rebuilds the
 * conditions list from getExt(), and setPosizioni replaces the positions list. getHideProperties
 * reads the current Forma to choose which value fields the grid hides, so changing Forma changes
 * the visible inputs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace selbeZa
{
    public class zenlelixCarico : zenlelixObject
    {
        /// <summary>
        /// Category names for the property grid; the letter prefix puts the groups in A, B, C order
        /// when the grid sorts categories alphabetically.
        /// </summary>
        private const string catGenerale = "A) Generale";
        private const string catPosizione = "B) Posizione";
        private const string catValori = "C) Valori";

        /// <summary>
        /// These lists are static, so every zenlelixCarico in the process shares them.
        /// </summary>
        public static string[] _ListofTipoAzione = { "variabile", "permanente", "permanente strutturale" };
        /// <summary>
        /// The first entry is the default that the Forma getter passes to getCheckString, and these
        /// exact strings are compared in getHideProperties, so renaming an entry changes which
        /// fields are hidden.
        /// </summary>
        public static string[] _ListofTipoForma = { "forza verticale", "forza orizzontale", "carico uniforme", "coppia", "forza", "forza e momento", "azioni pilastro", "azioni pali" };
        public static string[] _ListofCondizioni = null;      // else se=muro o paratia aggiungere Q e QMobili
        /// <summary>
        /// Null until setPosizioni assigns it; while it is null, the Posizione getter returns the
        /// stored text without consulting any list.
        /// </summary>
        public static string[] _ListofPosizioni = null;

        /// <summary>
        /// Runs no init; add uses this constructor and then calls createDataRow and setDefault
        /// itself.
        /// </summary>
        public zenlelixCarico(zenlelixComponent component) : base(component) { }

        /// <summary>
        /// Calls init, so the shared conditions list is rebuilt every time an object is built this
        /// way.
        /// </summary>
        public zenlelixCarico(zenlelixComponent component, int index) : base(component, index) { init(); }

        /// <summary>
        /// bInit false skips init, and with it the rebuild of the shared conditions list.
        /// </summary>
        public zenlelixCarico(zenlelixComponent component, int index, bool bInit) : base(component, index)
        { if (bInit) init(); }

        public override void init()
        {
            base.init();
                // For the extensions muro, paratia, plinto and pali the list becomes exactly Q and
                // QMobili; for any other extension it is refilled from the Nome column of the
                // RefCondizioneCarico records.
                if (getExt().Equals("muro") || getExt().Equals("paratia") || getExt().Equals("plinto") || getExt().Equals("pali"))
                    _ListofCondizioni = new string[] { "Q", "QMobili" };
                else
                _ListofCondizioni = component.fillStringList(_ListofCondizioni, (int)AllType.RefCondizioneCarico, "Nome", false);
        }

        public override void setDefault()
        {
            base.setDefault();
            // Copies from the object that component.getObject returns for this type, then assigns
            // the next name with prefix C; because the name is set after the copy, it replaces any
            // name the copy brought.
            copyFrom(component.getObject(zenlelixType()));
            Nome = component.getNextName(zenlelixType(), "C"); 
        }

        public override string objectName()
        {
            return "Carico";
        }

        public override string objectListName()
        {
            return "Carichi";
        }

        public override int zenlelixType()
        {
            return (int)AllType.RefCarico;
        }

        public override zenlelixCheck getCheck(checkMode mode)
        {
            // On insert, a name already present among loads fails; in every mode an empty name
            // fails. The duplicate test runs first, so an empty name that is already in use
            // reports "Nome già utilizzato".
            if ((mode == checkMode.insert) && (component.getDataCount(zenlelixType(), "Nome", Nome) > 0))
                return zenlelixCheck.getFalse("Nome già utilizzato");
            if (Nome.Equals(""))
                return zenlelixCheck.getFalse("Nome non assegnato");
            return zenlelixCheck.getTrue();
        }

        public override int getIcon(int mode)
        {
            return 147;
        }

        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            // Copies Azione, Forma, Condizione, Link, Posizione, X, Y, Z and Valore; Nome,
            // Disabilitato and the components Fx through Mz keep their current values.
            base.copyFrom(zenlelixObj);
            // The cast throws InvalidCastException if the source is not a zenlelixCarico.
            zenlelixCarico obj = (zenlelixCarico)zenlelixObj;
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

        public override string[] getHideProperties()
        {
            List<string> prop = new List<string>(base.getHideProperties());
            // X, Y and Z start hidden for every shape; only the azioni pali branch takes X and Y
            // back out.
            prop.AddRange(new string[] { "X", "Y", "Z" });
            // The four single-value shapes hide every component field, leaving Valore. For "forza"
            // Fx and Fy stay visible; for "forza e momento" Fx, Fy and Mz; for "azioni pilastro"
            // and "azioni pali" N, Tx, Ty, Mx, My and Mz. A Forma outside the list hides nothing
            // beyond X, Y, Z and the base list.
            if ((Forma == "forza verticale") || (Forma == "forza orizzontale") || (Forma == "carico uniforme") || (Forma == "coppia"))
                prop.AddRange(new string[] { "Fx", "Fy", "N", "Tx", "Ty", "Mx", "My", "Mz" });
            else if (Forma == "forza")
                prop.AddRange(new string[] { "Valore", "N", "Tx", "Ty", "Mx", "My", "Mz" });
            else if (Forma == "forza e momento")
                prop.AddRange(new string[] { "Valore", "N", "Tx", "Ty", "Mx", "My" });
            else if (Forma == "azioni pilastro")
                prop.AddRange(new string[] { "Valore", "Fx", "Fy" });
            else if (Forma == "azioni pali")
            {
                prop.AddRange(new string[] { "Valore", "Fx", "Fy" });
                // Removing X and Y makes them editable for azioni pali while Z stays hidden.
                prop.Remove("X");
                prop.Remove("Y");
            }
            return prop.ToArray();
        }


        public override string getTooltip(zenlelixDrawMode mode)
        {
            // Only non-zero N, Tx, Ty, Mx, My and Mz get a line, with at most two decimals; Fx, Fy
            // and Valore never appear. The separator is the two literal characters backslash and
            // n. Example: N = 12.5 and Mx = -3 give "Carico C1\nN: 12.5 kN\nMx: -3 kNm".
            string tip = "Carico " + Nome;
            if (N != 0) tip = tip + "\\nN: " + N.ToString("0.##") + " kN";
            if (Tx != 0) tip = tip + "\\nTx: " + Tx.ToString("0.##") + " kN";
            if (Ty != 0) tip = tip + "\\nTy: " + Ty.ToString("0.##") + " kN";
            if (Mx != 0) tip = tip + "\\nMx: " + Mx.ToString("0.##") + " kNm";
            if (My != 0) tip = tip + "\\nMy: " + My.ToString("0.##") + " kNm";
            if (Mz != 0) tip = tip + "\\nMz: " + Mz.ToString("0.##") + " kNm";
            return tip;
        }

        public static void setPosizioni(string[] _list)
        {
            // Replaces the list for every instance at once; passing null makes the Posizione
            // getter return its stored value again.
            _ListofPosizioni = _list;
        }

        /// <summary>
        /// assegna alla memoria e all'archivio un nuovo carico
        /// </summary>
        /// <param name="component"></param>
        /// <param name="Nome"></param>
        /// <param name="Azione"></param>
        /// <param name="Forma"></param>
        /// <param name="Link"></param>
        /// <param name="Condizione"></param>
        /// <param name="Posizione"></param>
        /// <param name="valore"></param>
        public static void add(zenlelixComponent component, string Nome, string Azione, string Forma, string Link, string Condizione, string Posizione, double valore)
        {
            // setDefault runs before the arguments are assigned, so they override the copied
            // defaults and the generated name. Nome goes through the key check: if the given name
            // is taken, showPrimaryKey is called and the generated name stays. addNewObject comes
            // last, once every field is set.
            zenlelixCarico obj = new zenlelixCarico(component);
            obj.createDataRow();
            obj.setDefault();
            obj.Link = Link;
            obj.Nome = Nome;
            obj.Azione = Azione;
            obj.Forma = Forma;
            obj.Condizione = Condizione;
            obj.Posizione = Posizione;
            obj.Valore = valore;
            component.addNewObject(obj);
        }

        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            // Only the add command in mode 0 gets the semicolon-separated column list used for
            // selection; any other command is returned unchanged.
            if ((ac.cmd == (int)zenlelixActionCommand.commands.add) && (ac.mode == 0))
            {
                ac.columns = "Nome;Descrizione;Condizione;Posizione;Valore";     // colonne per la selezione
            }
            return ac;
        }

        /// <summary>
        /// Gives the grid a closed dropdown: values come from the static list chosen by property
        /// name, and exclusivity limits input to those values.
        /// </summary>
        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            { return true; }

            // Defines if property value can only be chosen from standard values list.
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            { return true; }

            // Returns available property values list.
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Matches on the property name, so one converter serves Forma, Azione, Condizione
                // and Posizione; any other name gets null.
                if (context.PropertyDescriptor.Name.Equals("Forma")) return new StandardValuesCollection(_ListofTipoForma);
                else if (context.PropertyDescriptor.Name.Equals("Azione")) return new StandardValuesCollection(_ListofTipoAzione);
                else if (context.PropertyDescriptor.Name.Equals("Condizione")) return new StandardValuesCollection(_ListofCondizioni);
                else if (context.PropertyDescriptor.Name.Equals("Posizione")) return new StandardValuesCollection(_ListofPosizioni);
                return null;
            }
        }

        [Description("Nome")]
        [Category(catGenerale)]
        [Position(1, 1, 1)]
        public string Nome
        {
            get
            {
                return getVarS("Nome");
            }
            set
            {
                // A value rejected by checkPrimaryKey is not stored; showPrimaryKey is called and
                // the previous name stays.
                if (checkPrimaryKey("Nome", value))
                    setVar("Nome", value);
                else showPrimaryKey("Nome");
            }
        }

        [Description("Forma del carico")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "Fx;Fy;Q;Qx;Qy;Mz")]
        [Refresh(true, false, false)]
        public string Forma
        {
            get
            {
                // Passes the first shape, "forza verticale", to getCheckString as the default.
                return getCheckString("Forma", _ListofTipoForma[0]);
            }
            set
            {
                setVar("Forma", value);
            }
        }

        [Description("Tipo di azione corrispondente: variabile, permanente o permanente strutturale")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "Q;G1;G2")]
        public string Azione
        {
            get
            {
                // Passes "variabile", the first action type, to getCheckString as the default.
                return getCheckString("Azione", _ListofTipoAzione[0]);
            }
            set
            {
                setVar("Azione", value);
            }
        }

        [Description("Condizione di carico variabile")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Condizione
        {
            get
            {
                // With no conditions list, or an empty one, the getter returns an empty string
                // whatever is stored; otherwise the first condition is the default passed to
                // getCheckString.
                if ((_ListofCondizioni == null) || (_ListofCondizioni.Length == 0)) return "";
                else return getCheckString("Condizione", _ListofCondizioni[0]);
            }
            set
            {
                setVar("Condizione", value);
            }
        }

        [Description("Posizione")]
        [Category(catPosizione)]
        [TypeConverter(typeof(objStringConverter))]
        public string Posizione
        {
            get
            {
                // A non-null positions list makes its first entry the default passed to
                // getCheckString; a null list returns the stored text as it is.
                if (!object.Equals(_ListofPosizioni, null)) return getCheckString("Posizione", _ListofPosizioni[0]);
                else return getVarS("Posizione");
            }
            set
            {
                setVar("Posizione", value);
            }
        }

        [Description("Elemento disabilitato")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Disabilitato
        {
            get
            {
                string tmp = getVarS("Disabilitato");
                // An empty or "0" stored value reads as false before getVarB is consulted, so a
                // field that was never set counts as enabled.
                if (tmp.Equals("0") || tmp.Equals("")) return false;
                return getVarB("Disabilitato");
                
            }
            set { setVar("Disabilitato", value); }
        }

        /// <summary>
        /// Relative coordinates of the base point, in m or ft as the SdM attribute states; draw
        /// uses X and Y to place the block.
        /// </summary>
        [SdM(UnitsOfMeasure.uSdM.m, UnitsOfMeasure.uSdM.ft)]
        [Description("Coordinata relativa X del punto base")]
        [Category(catPosizione)]
        [Position(0, -1, -1)]
        public double X
        {
            get { return getVarD("X"); }
            set { setVar("X", value); }
        }

        [SdM(UnitsOfMeasure.uSdM.m, UnitsOfMeasure.uSdM.ft)]
        [Description("Coordinata relativa Y del punto base")]
        [Category(catPosizione)]
        [Position(0, -1, -1)]
        public double Y
        {
            get { return getVarD("Y"); }
            set { setVar("Y", value); }
        }

        [SdM(UnitsOfMeasure.uSdM.m, UnitsOfMeasure.uSdM.ft)]
        [Description("Coordinata relativa Z del punto base")]
        [Category(catPosizione)]
        [Position(0, -1, -1)]
        public double Z
        {
            get { return getVarD("Z"); }
            set { setVar("Z", value); }
        }

        /// <summary>
        /// The description gives kN, kN/m and kNm as units; getHideProperties shows it for the four
        /// single-value shapes and for any shape outside the list.
        /// </summary>
        [Description("Valore [kN;kN/m;kNm]")]
        [Category(catValori)]
        public double Valore
        {
            get { return getVarD("Valore"); }
            set { setVar("Valore", value); }
        }

        /// <summary>
        /// Visible for "forza", "forza e momento" and any shape outside the list.
        /// </summary>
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

        /// <summary>
        /// N through Mz are visible for the pillar and pile shapes, and Mz for "forza e momento" as
        /// well; any non-zero value among them is added to the tooltip.
        /// </summary>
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

        public override void draw(zenlelixDrawMode mode)
        {
            // picchetto.dwg is looked up in the component's blocks folder; the path is built even
            // when no view is available.
            string blockfilename = component.getBlocksPath() + "\\picchetto.dwg";
            IEdsCADView cadView = mode.cadView();
            // No CAD view means nothing is drawn. Otherwise the tooltip and link are set first,
            // then the block is added at X, Y and height 0 with the same link.
            if (cadView != null)
            {
                cadView.setTooltip(getTooltip(mode));
                cadView.setLink(getLink());
                cadView.addBlock3d(X, Y, 0, blockfilename, 1, 1, 0, getLink());
            }
        }
    }


}
