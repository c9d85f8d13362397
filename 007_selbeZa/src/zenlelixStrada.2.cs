/*
 * Models a road for a transport network and keeps its design data in named variables read and
 * written through getVar/setVar. The road type (Tipo) and territorial context (Ambito) are looked
 * up in the Strade tables to set the design limits Rmin, Vmin, Vmax and Imax, and recalc keeps
 * those limits in step when properties change. The static _ListofAmbito is shared with the
 * property-grid converter, so the Ambito choices shown are whatever init or recalc last stored
 * there. SezioneTipo names a road cross-section object (type code 588), which supplies the road
 * width and draws its section.
 */
using Google.Maps;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Security.Permissions;

namespace selbeZa
{
    /**
    * @ingroup Net
    * @brief Gestione delle strade
    */
    public class zenlelixStrada : zenlelixEMTrasporto
    {
        private const string catProgetto = "P) Progetto";

        /// <summary>
        /// Static, so one list serves every road instance: init resets it to the type-A list and
        /// recalc replaces it when Tipo changes, which means the dropdown reflects the last object
        /// that ran either method.
        /// </summary>
        public static string[] _ListofAmbito;

        public zenlelixStrada(zenlelixComponent component) : base(component)
        {
        }
        /**
           * @brief Costruttore
           * @param [in] component componente di appartenenza
           * @param [in] index indice nella lista 
        */
        public zenlelixStrada(zenlelixComponent component, int index) : base(component, index)
        {
            // Unlike the three-argument overload, this constructor always runs init.
            init();
        }

        public zenlelixStrada(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
            // Always resets the shared list to the first type's ambit list, whatever this object's
            // Tipo is.
            _ListofAmbito = Strade._ListofAmbitoStradaA;
        }
        /**
        * @brief Setta i valori di default dell'oggetto
        * 
        */
        public override void setDefault()
        {
            base.setDefault();


            // Default values are copied from the object the component returns for this type code
            // (192) before the name is set.
            copyFrom(component.getObject(zenlelixType()));

            // The name is assigned after the copy so the road does not keep the source object's
            // name; after this, SezioneTipo falls back to "C1" only if it is still empty.
            Nome = component.getNextName(zenlelixType(), "");
            // Verifiche e impostazioni di default dell'oggetto
            if (SezioneTipo.Equals("")) SezioneTipo = "C1";
        }
        /**
        * @brief Restituisce il nome dell'oggetto
        * @return Il nome dell'oggetto
        */
        public override string objectName()
        {
            return "Strada";
        }
        public override string objectListName()
        {
            return "Strade";
        }
        /**
        * @brief Restituisce il codice del tipo dell'oggetto
        * @return Il codice del tipo
        */
         public override int zenlelixType()
        {
            return 192;
        }
        /**
         * @brief Restituisce l'indice delle icona da associare all'oggetto.
         * Questa restituisce l'indice delle icone indipendenti dallo stato
         * @return L'indice da associare all'oggetto
        */
        public override int getIcon(int mode)
        {
            return 1082;
        }

        /**
         * @brief Restituisce la descrizione dell'oggetto
         * @return La descrizione
        */
        public override string getTooltip(zenlelixDrawMode mode)
        {
            // The tooltip has three lines: object name and Nome, then section type with the speed
            // range, then length in metres and slope in percent, e.g. "Strada.S1", then "C1
            // V=[min-max]", then "L=...m P=...%".
            string s = objectName() + "." + Nome;
            s += "\n" + SezioneTipo + " V=[" + ExtConvert.ToString(Vmin) + "-" + ExtConvert.ToString(Vmax) + "]";
            s += "\nL=" + ExtConvert.ToString(Lunghezza) + "m P=" + ExtConvert.ToString(pendenza) + "%";
            return s;
        }
       
        /**
         * @brief Restituisce la caratteristica dell'oggetto tipo materiale o sezione o 
         * altra caratteristica.
         * @return La descrizione
         */
        public override string getSezioneTipo()
        {
            return SezioneTipo;
        }
        /// <summary>
        /// Only SezioneTipo gets a lookup: a list editor over section objects (type code 588) is
        /// shown and the chosen object's Nome is returned, or "" if nothing is selected. Any other
        /// variable gets its value back unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals(nameof(SezioneTipo)))
            {
                zenlelixSezioneStradale obj = (zenlelixSezioneStradale)(object)zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 588, "", true);
                if (!object.Equals(obj, null))
                    return obj.Nome;
                return "";
            }
            return value;

        }
        /// <summary>
        /// Adds Tipologia, Origine and Recapito to the properties the base class already hides.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> lst = new List<string>(base.getHideProperties());
            lst.AddRange(new string[] { "Tipologia", "Origine", "Recapito" });
            return lst.ToArray();
        }

        /// <summary>
        /// After the base copy, the road design variables are copied by name from the source road.
        /// Rmin is not among them, so it stays as stored until recalc rewrites it.
        /// </summary>
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            zenlelixStrada obj = zenlelixObj as zenlelixStrada;
            setVar(nameof(Tipo), obj.Tipo);
            setVar(nameof(Ambito), obj.Ambito);
            setVar(nameof(Sensi), obj.Sensi);
            setVar(nameof(SezioneTipo), obj.SezioneTipo);
            setVar(nameof(sopraelev_max), obj.sopraelev_max);
            setVar(nameof(Vmin), obj.Vmin);
            setVar(nameof(Vmax), obj.Vmax);
            setVar(nameof(Imax), obj.Imax);
            setVar(nameof(Tipo), obj.Tipo);
            setVar(nameof(Ambito), obj.Ambito);
            setVar(nameof(Sensi), obj.Sensi);
        }

        // Restituisce la larghezza della strada in modalità calcolata e non manuale
        public override double getLarghezza()
        {
            // The width is not stored on the road; it comes from the section object whose Nome
            // equals SezioneTipo, and it is 0 when no such section exists.
            zenlelixSezioneStradale ss = (zenlelixSezioneStradale)component.getObject(
                588, nameof(Nome), SezioneTipo);
            if (ss != null)
                return ss.getLarghezza();
            return 0;
        }

        //
        // calcola il raggio minimo andando a leggere nella tabella dalla normativa
        //
        public override double getRmin()
        {
            // Reads the table value for the current Tipo and Ambito directly, not the stored Rmin
            // variable.
            return Strade.getRmin(Tipo, Ambito);
        }
        /// <summary>
        /// The base recalculation runs first. Only a change of Tipo swaps the ambit list and resets
        /// Ambito and Sensi. Any other property change keeps the current choices but still
        /// refreshes the four limits below.
        /// </summary>
        public override bool recalc(string name)
        {
            base.recalc(name);
            if (name == nameof(Tipo))
            {
                // The list is picked by the position of Tipo in Strade._ListofTipoStrada:
                // positions 0 to 5 map to ambit lists A to F. If Tipo matches none of them, the
                // previous list stays in place.
                if (Tipo.Equals(Strade._ListofTipoStrada[0]))
                    _ListofAmbito = Strade._ListofAmbitoStradaA;
                else
                if (Tipo.Equals(Strade._ListofTipoStrada[1]))
                    _ListofAmbito = Strade._ListofAmbitoStradaB;
                else
                if (Tipo.Equals(Strade._ListofTipoStrada[2]))
                    _ListofAmbito = Strade._ListofAmbitoStradaC;
                else
                if (Tipo.Equals(Strade._ListofTipoStrada[3]))
                    _ListofAmbito = Strade._ListofAmbitoStradaD;
                else
                if (Tipo.Equals(Strade._ListofTipoStrada[4]))
                    _ListofAmbito = Strade._ListofAmbitoStradaE;
                else
                if (Tipo.Equals(Strade._ListofTipoStrada[5]))
                    _ListofAmbito = Strade._ListofAmbitoStradaF;
                // Ambito is reset to the first entry because the old value may not belong to the
                // newly selected list. Sensi likewise returns to the first direction option.
                Ambito = _ListofAmbito[0];
                Sensi = Strade._ListofTipoSensiStrada[0];
            }
            // These writes run whenever recalc runs, for any property name, so Vmin and Vmax
            // edited by hand are replaced by the table values for Tipo and Ambito. Rmin and Imax
            // have no setters and are set only here.
            setVar(nameof(Rmin), Strade.getRmin(Tipo, Ambito));
            setVar(nameof(Vmin), Strade.getVmin(Tipo, Ambito));
            setVar(nameof(Vmax), Strade.getVmax(Tipo, Ambito));
            setVar(nameof(Imax), Strade.getImax(Tipo, Ambito));
            // Always reports success, regardless of what the base recalculation returned.
            return true;
        }
        /**
         * @brief Costruisce i comandi specificì
         * 
         * @returns restituisce nella variabile cmd l'elenco dei comandi da esegue con ExecuteAction
         */
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            // A null result from the base is replaced with an empty dictionary so the removals
            // below can run.
            Dictionary<string, zenlelixActionCommand> cmd = base.getCommands();
            if (object.Equals(cmd, null)) cmd = new Dictionary<string, zenlelixActionCommand>();

            // Inherited commands are removed by their title key. A title that is not present is
            // simply ignored by Dictionary.Remove.
            cmd.Remove("Parametri tipologia");
            cmd.Remove("Sposta su");
            cmd.Remove("Sposta giù");
            cmd.Remove("Allinea al precedente");
            cmd.Remove("Assegna quota iniziale e finale");
            return cmd;
        }
        /**
         * @brief Esegue il comando
         * @param [in] sender da dove è stato chiamato
         * @param [in] action specifica del comando da eseguire
         * @param [in] param1 eventuale parametro opzionale
         * @param [in] param2 eventuale parametro opzionale
         * @param [in] param3 eventuale parametro opzionale
         * @returns torna il valore true corretta esecuzione false viceversa
         */
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(this.getCommands(), action);
            // Every action, including those found by key, is handled by the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        /// <summary>
        /// Predisconde il comando
        /// </summary>
        /// <param name="ac"></param>
        /// <returns></returns>
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            // Only the list-editor GESTISCI command in mode 0 gets a default column set. Other
            // commands and modes are returned unchanged.
            if (ac.cmd == (int)edsLibraryApi.eListEditorActions.GESTISCI)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;SezioneTipo;Tipo;Ambito;Sensi;Vmax";   // permettendo poi all'utente di 
                                                                              // personalizzarle con layout
            }
            return ac;
        }
        /// <summary>
        /// Verifica se un comando non richiede modifiche generali 
        /// </summary>
        /// <param name="title"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override bool isEnabledCommand(string title, zenlelixDrawMode mode)
        {
            // Draw mode 0 enables everything. Mode 2 disables only planimetric route generation.
            // Mode 3 disables commands by title prefix or exact title. Any other mode enables all
            // commands. Matching is case-sensitive.
            if (mode.drawmode == 0)
            {

            }
            else
            if (mode.drawmode == 2)
            {
                if (title.Equals("Genera tracciato planimetrico")) return false;
            }
            else
            if (mode.drawmode == 3)
            {
                if (title.StartsWith("Genera")) return false;
                if (title.StartsWith("Elimina")) return false;
                if (title.StartsWith("Disegna")) return false;
                if (title.StartsWith("Sposta")) return false;
                if (title.Equals("Aggiungi sezione")) return false;
                if (title.Equals("Assegna quota iniziale e finale")) return false;
                if (title.Equals("Allinea al precedente")) return false;
                // Only the exact title "Aggiorna" is disabled here, unlike the prefix checks
                // above.
                if (title.Equals("Aggiorna")) return false;  // Aggiornamento non attivo
            }
            return true;
        }


        //
        // Disegna la sezione superimponendo alla sezione del terreno la sezione reale dell'opera
        //
        public override point3D[] drawSezione(zenlelixDrawMode mode, zenlelixRifInfo rif, double Prog, double Qp_asse, point2D[] terreno, string selSezoneTipo)
        {
            // The section is looked up by the name passed in, not by this road's own SezioneTipo.
            // The result is null when no section with that name exists.
            zenlelixSezioneStradale sezopera = (zenlelixSezioneStradale)component.getObject(588, nameof(Nome), selSezoneTipo);
            if (sezopera != null)
            {
                // The section receives this road's link before drawing, so the points it returns
                // are computed while it holds that link. The 2D points are then converted to 3D.
                sezopera.Link = getLink();
                point2D[] punti = sezopera.drawSezione(mode, Prog, rif, Qp_asse, terreno, true);
                return point3D.getList3D(punti);
            }
            return null;
        }

        #region PROPERTY
        /// <summary>
        /// Holds a name matched against the Nome of section objects (type code 588) by
        /// getLarghezza. find supplies the value picked from the list.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Sezione tipo")]
        [Description("Sezione tipo di default da assegnare alla strada")]
        [Category(catProgetto)]
        public string SezioneTipo
        {
            get { return getVarS(nameof(SezioneTipo)); }
            set { setVar(nameof(SezioneTipo), value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Sopraelevazione max")]
        [Description("Sopraelevazione massima")]
        [Category(catProgetto)]
        public double sopraelev_max
        {
            get { return getVarD(nameof(sopraelev_max)); }
            set { setVar(nameof(sopraelev_max), value); }
        }
        [SdMAttribute(uSdM.km_h, uSdM.km_h)]
        [DisplayName("Velocità minima")]
        [Description("Velocità minima di progetto")]
        [Category(catProgetto)]
        public double Vmin
        {
            get { return getVarD(nameof(Vmin)); }
            set { setVar(nameof(Vmin), value); }
        }
        [SdMAttribute(uSdM.km_h, uSdM.km_h)]
        [DisplayName("Velocità massima")]
        [Description("Velocità massima di progetto")]
        [Category(catProgetto)]
        public double Vmax
        {
            get { return getVarD(nameof(Vmax)); }
            set
            {
                setVar(nameof(Vmax), value);
            }
        }
        /// <summary>
        /// Read-only in the grid. Its value comes only from the table lookup in recalc, or from
        /// copyFrom.
        /// </summary>
        [DisplayName("Pendenza massima")]
        [Description("Pendenza massima ammissibile da normativa in %")]
        [Category(catProgetto)]
        public double Imax
        {
            get { return getVarD(nameof(Imax)); }
        }
        /// <summary>
        /// Read-only in the grid. It is written in recalc from the same table that getRmin reads.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Raggio minimo")]
        [Description("Raggio minimo della clotoide")]
        [Category(catProgetto)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Rmin
        {
            get { return getVarD(nameof(Rmin)); }
        }

        /// <summary>
        /// Supplies exclusive dropdown lists for Tipo, Sensi and Ambito. Ambito reads the shared
        /// static list, so its choices depend on the last init or Tipo change across all roads.
        /// Other properties get null.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals(nameof(Tipo)))
                    return new StandardValuesCollection(Strade._ListofTipoStrada);
                else
                if (context.PropertyDescriptor.Name.Equals(nameof(Ambito)))
                    return new StandardValuesCollection(zenlelixStrada._ListofAmbito);
                else
                if (context.PropertyDescriptor.Name.Equals(nameof(Sensi)))
                    return new StandardValuesCollection(Strade._ListofTipoSensiStrada);
                return null;
            }
        }
        /// <summary>
        /// Changing this value through recalc resets Ambito and Sensi to the first entries of their
        /// lists.
        /// </summary>
        [DisplayName("Tipo di strada")]
        [Description("Tipo di strada di progetto")]
        [Category(catProgetto)]
        [TypeConverter(typeof(objStringConverter))]
        [Position(-1, 1, 1)]
        public string Tipo
        {
            get { return getVarS(nameof(Tipo)); }
            set { setVar(nameof(Tipo), value); }
        }

        /// <summary>
        /// Its allowed values depend on Tipo through the shared _ListofAmbito. Together with Tipo,
        /// it drives every design limit set in recalc.
        /// </summary>
        [DisplayName("Ambito territoriale")]
        [Description("Ambito territoriale")]
        [Category(catProgetto)]
        [TypeConverter(typeof(objStringConverter))]
        [Position(-1, 2, 2)]
        public string Ambito
        {
            get { return getVarS(nameof(Ambito)); }
            set { setVar(nameof(Ambito), value); }
        }
        [DisplayName("Sensi di marcia")]
        [Description("Sensi di marcia di progetto")]
        [Category(catProgetto)]
        [TypeConverter(typeof(objStringConverter))]
        [Position(-1, 3, 3)]
        public string Sensi
        {
            get { return getVarS(nameof(Sensi)); }
            set { setVar(nameof(Sensi), value); }
        }
        #endregion
    }
}
