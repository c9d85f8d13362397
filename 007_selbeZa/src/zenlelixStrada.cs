/*
 * Models a road as a transport element whose design limits come from its road type (Tipo) and
 * territorial context (Ambito) through the Strade tables. The cross-section is the object of type
 * 588 whose Nome equals SezioneTipo; it supplies both the width and the drawn sections. Changing
 * Tipo in recalc swaps the static Ambito list, resets Ambito and Sensi, and then Rmin, Vmin, Vmax
 * and Imax are recomputed. The nested converter turns Tipo, Ambito and Sensi into dropdowns, and
 * the Ambito choices follow that shared static list. Inherited commands that do not apply to roads
 * are removed, and others are switched off per draw mode.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public class csiStrada : csiEMTrasporto
    {
        private const string catProgetto = "P) Progetto";
        /// <summary>
        /// Shared by every road: the list reflects whichever instance last ran init or changed
        /// Tipo, not necessarily the object shown in the grid.
        /// </summary>
        public static string[] _ListofAmbito = null;

        public csiStrada(csiComponent component)
            : base(component)
        {}
        public csiStrada(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiStrada(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if(bInit) init();
        }
        override public void init()
        {
            base.init();
            // Resets the shared Ambito choices to the list for the first road type.
            _ListofAmbito = Strade._ListofAmbitoStradaA;
        }
        override public void setDefault()
        {
            base.setDefault();
            // Starts from the values of the component's existing object of this type, then gives
            // the road a fresh name. "C1" is only a fallback when no section name was inherited.
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
            if (SezioneTipo.Equals("")) SezioneTipo = "C1";
        }

        override public string objectName() { return "Strada"; }
        override public string objectListName() { return "Strade"; }

        override public int    csiType() { return 192; }
        override public int getIcon(int mode) { return 1082; }

        override public string getTooltip(csiDrawMode mode)
        {
            string ret = objectName() + "." + Nome;
            ret += "\n" + SezioneTipo + " V=[" + ExtConvert.ToString(Vmin) + "-" + ExtConvert.ToString(Vmax) + "]";
            ret += "\nL=" + ExtConvert.ToString(Lunghezza) + "m P=" + ExtConvert.ToString(pendenza) + "%";
            return ret;
        }
        public override string getSezioneTipo()
        {
            return SezioneTipo;
        }
    	override public string find(object sender, string varname, string value)
        {
            if (varname.Equals("SezioneTipo"))
            {
                // Lets the user pick a cross-section object (type 588). Cancelling returns "",
                // which clears the field instead of keeping the old value.
                csiSezioneStradale obj = (csiSezioneStradale)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 588, "", true);
                if (!Object.Equals(obj,null))
                {
                    return obj.Nome;
                }
                else
                {
                    return "";
                }
            }
            // Any other field keeps the value it was given.
            return value;
        }
        override public string[] getHideProperties()
        {
            List<string> list = new List<string>(base.getHideProperties());
            list.AddRange(new string[] { "Tipologia", "Origine", "Recapito" });
            return list.ToArray();
        }
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The source must be a csiStrada, because its road-specific fields are read directly.
            // Rmin is not copied; recalc derives it again from Tipo and Ambito.
            csiStrada csiVar = csiObj as csiStrada;
            setVar("Tipo", csiVar.Tipo);
            setVar("Ambito", csiVar.Ambito);
            setVar("Sensi", csiVar.Sensi);
            setVar("SezioneTipo", csiVar.SezioneTipo);
            setVar("sopraelev_max", csiVar.sopraelev_max);
            setVar("Vmin", csiVar.Vmin);
            setVar("Vmax", csiVar.Vmax);
            setVar("Imax", csiVar.Imax);
            setVar("Tipo", csiVar.Tipo);
            setVar("Ambito", csiVar.Ambito);
            setVar("Sensi", csiVar.Sensi);
        }
        override public double getLarghezza()
        {
            // The width comes from the cross-section whose Nome matches SezioneTipo. An unknown or
            // empty name gives 0.0.
            csiSezioneStradale frmSez = (csiSezioneStradale)component.getObject(588, "Nome", this.SezioneTipo);
            if (frmSez != null) return frmSez.getLarghezza();
            return 0.0;
        }
        override public double getRmin()
        {
            return Strade.getRmin(Tipo, Ambito);
        }
        override public bool recalc(string name)
        {
            base.recalc(name);
            // Each road type maps by its position in _ListofTipoStrada to its own Ambito list; for
            // example, entry 2 selects the C list. A Tipo outside the list keeps the previous
            // list, but Ambito and Sensi are still reset to first entries.
            if (name == "Tipo")
            {
                if (Tipo.Equals(Strade._ListofTipoStrada[0]))
                    _ListofAmbito = Strade._ListofAmbitoStradaA;
                else if (Tipo.Equals(Strade._ListofTipoStrada[1]))
                    _ListofAmbito = Strade._ListofAmbitoStradaB;
                else if (Tipo.Equals(Strade._ListofTipoStrada[2]))
                    _ListofAmbito = Strade._ListofAmbitoStradaC;
                else if (Tipo.Equals(Strade._ListofTipoStrada[3]))
                    _ListofAmbito = Strade._ListofAmbitoStradaD;
                else if (Tipo.Equals(Strade._ListofTipoStrada[4]))
                    _ListofAmbito = Strade._ListofAmbitoStradaE;
                else if (Tipo.Equals(Strade._ListofTipoStrada[5]))
                    _ListofAmbito = Strade._ListofAmbitoStradaF;
                // The old Ambito may not exist for the new type, so the first valid one is forced.
                Ambito = _ListofAmbito[0];
                Sensi = Strade._ListofTipoSensiStrada[0];
            }
            // Runs on every recalc, whatever field changed, so manual edits to Vmin or Vmax are
            // replaced by the table values for the current Tipo and Ambito. Imax and Rmin have no
            // setters and are only written here and, for Imax, in copyFrom.
            setVar("Rmin", Strade.getRmin(Tipo, Ambito)); 
            setVar("Vmin", Strade.getVmin( Tipo, Ambito));
            setVar("Vmax", Strade.getVmax( Tipo, Ambito));
            setVar("Imax", Strade.getImax( Tipo, Ambito));
            return true;
        }
        #region "commands"
        override public Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (Object.Equals(commands, null)) commands = new Dictionary<string, csiActionCommand>();
            // Remove does nothing for a title that is absent, so this works whatever the base
            // class supplied.
            commands.Remove("Parametri tipologia");
            commands.Remove("Sposta su");
            commands.Remove("Sposta giù");
            commands.Remove("Allinea al precedente");
            commands.Remove("Assegna quota iniziale e finale");
            return commands;
        }
        override public bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            // Roads add no actions of their own; every action is handled by the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        override public csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Columns for the plain list view of roads.
            if (ac.cmd == 1 && ac.mode == 0)
            {
                ac.columns = "Nome;SezioneTipo;Tipo;Ambito;Sensi;Vmax";
            }
            return ac;
        }
        override public bool isEnabledCommand(string title, csiDrawMode mode)
        {
            // For example, "Genera tracciato planimetrico" is disabled in draw modes 2 and 3 and
            // enabled in any other mode. Mode 3 also blocks whole families of commands by title
            // prefix.
            if (mode.drawmode == 2)
            {
                if (title.Equals("Genera tracciato planimetrico")) return false;
            }
            else if (mode.drawmode == 3)
            {
                if (title.StartsWith("Genera")) return false;
                if (title.StartsWith("Elimina")) return false;
                if (title.StartsWith("Disegna")) return false;
                if (title.StartsWith("Sposta")) return false;
                if (title.Equals("Aggiungi sezione")) return false;
                if (title.Equals("Assegna quota iniziale e finale")) return false;
                if (title.Equals("Allinea al precedente")) return false;
                if (title.Equals("Aggiorna")) return false;
            }
            return true;
        }
        #endregion
        private class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true; // true to limit values
            }
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                {
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(Strade._ListofTipoStrada);
                }
                else if (context.PropertyDescriptor.Name.Equals("Ambito"))
                {
                    // Returns the shared static list, so the choices follow the last Tipo change
                    // or init on any road.
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofAmbito);
                }
                else if (context.PropertyDescriptor.Name.Equals("Sensi"))
                {
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(Strade._ListofTipoSensiStrada);
                }
                return null;
            }
        }
        override public point3D[] drawSezione(csiDrawMode mode, csiRifInfo rif, double Prog, double Qp_asse, point2D[] terreno, string selSezoneTipo)
        {
            // Uses the section named by the argument, not this road's SezioneTipo, so callers can
            // draw a different section per position. The section is linked to this road's link
            // before drawing, and a missing section yields null.
            csiSezioneStradale frmSez = (csiSezioneStradale)component.getObject(588, "Nome", selSezoneTipo);
            if (frmSez != null) {
                frmSez.Link = getLink();
                return point3D.getList3D(frmSez.drawSezione(mode, Prog, rif, Qp_asse, terreno, true));    
            }
            return null;
        }
        #region "____________ property " + objectName() + " ____________"
        /// <summary>
        /// The custom editor is paired with find, which handles SezioneTipo by offering a list of
        /// section objects.
        /// </summary>
        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.DisplayName("Sezione tipo")]
        [System.ComponentModel.Description("Sezione tipo di default da assegnare alla strada")]
        [System.ComponentModel.Category(csiStrada.catProgetto)]
        public string SezioneTipo
        {
            get
            {
                return this.getVarS("SezioneTipo");
            }
            set
            {
                setVar("SezioneTipo", value);
            }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.DisplayName("Sopraelevazione max")]
        [System.ComponentModel.Description("Sopraelevazione massima")]
        [System.ComponentModel.Category(catProgetto)]
        public double sopraelev_max
        {
            get { return getVarD("sopraelev_max"); }
            set { setVar("sopraelev_max", value); }
        }

        [SdMAttribute(uSdM.km_h, uSdM.km_h)]
        [System.ComponentModel.DisplayName("Velocità minima")]
        [System.ComponentModel.Description("Velocità minima di progetto")]
        [System.ComponentModel.Category(catProgetto)]
        public double Vmin
        {
            get { return getVarD("Vmin"); }
            set { setVar("Vmin", value); }
        }
        [SdMAttribute(uSdM.km_h, uSdM.km_h)]
        [System.ComponentModel.DisplayName("Velocità massima")]
        [System.ComponentModel.Description("Velocità massima di progetto")]
        [System.ComponentModel.Category(catProgetto)]
        public double Vmax
        {
            get { return getVarD("Vmax"); }
            set { setVar("Vmax", value); }
        }
        /// <summary>
        /// Filled from the Strade tables in recalc; there is no setter.
        /// </summary>
        [System.ComponentModel.DisplayName("Pendenza massima")]
        [System.ComponentModel.Description("Pendenza massima ammissibile da normativa in %")]
        [System.ComponentModel.Category(catProgetto)]
        public double Imax
        {
            get { return getVarD("Imax"); }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [System.ComponentModel.DisplayName("Raggio minimo")]
        [System.ComponentModel.Description("Raggio minimo della clotoide")]
        [System.ComponentModel.Category(catProgetto)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Rmin
        {
            // Derived from Tipo and Ambito in recalc; there is no setter.
            get { return getVarD("Rmin"); }
        }
        [System.ComponentModel.DisplayName("Tipo di strada")]
        [System.ComponentModel.Description("Tipo di strada di progetto")]
        [System.ComponentModel.Category(catProgetto)]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        [Position(-1, 1, 1)]
        public string Tipo
        {
            get { return getVarS("Tipo"); }
            // Changing this value only updates Ambito, Sensi and the limits once recalc runs with
            // the name "Tipo".
            set { setVar("Tipo", value); }
        }
        [System.ComponentModel.DisplayName("Ambito territoriale")]
        [System.ComponentModel.Description("Ambito territoriale")]
        [System.ComponentModel.Category(catProgetto)]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        [Position(-1, 2, 2)]
        public string Ambito
        {
            get { return getVarS("Ambito"); }
            set { setVar("Ambito", value); }
        }
        [System.ComponentModel.DisplayName("Sensi di marcia")]
        [System.ComponentModel.Description("Sensi di marcia di progetto")]
        [System.ComponentModel.Category(catProgetto)]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        [Position(-1, 3, 3)]
        public string Sensi
        {
            get { return getVarS("Sensi"); }
            set { setVar("Sensi", value); }
        }
        #endregion
    }
}
