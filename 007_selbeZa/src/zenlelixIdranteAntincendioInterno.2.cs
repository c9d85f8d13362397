/*
 * Models an indoor fire hydrant as a flow terminal of type 568, reached by type 564 branches
 * through their Recapito link name. setDefault seeds the minimum flow and pressure, onChangeTipo
 * resets the minimum flow by kind, and onBeforeGraphCreate picks the "Naspo" or "IdranteMuro"
 * style from the creation query. recalc, also reachable through action 99, runs the base
 * calculation and then derives the hydrant elevation from its floor and the pressures from H.
 * getCheck in verify mode requires at least one incoming branch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace selbeZa
{
    /// <summary>
    ///  Idrante antincendio interno IEC 45 - Impianto  antincendio e risorse idriche
    /// </summary>
    public class zenlelixIdranteAntincendioInterno : zenlelixFlowTerminal
    {
        public override void init()
        {
            base.init();

        }

        /// <summary>
        ///  Idrante IE 45 NP25
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            // Takes the next name for type 568 and sets the position link to the "(non assegnato)"
            // placeholder. By their unit attributes, Qmin 45 is in l/min and Pmin 15 in mca.
            Nome = component.getNextName(zenlelixType(), "");
            LinkPos = "(non assegnato)";
            Qmin = 45;
            Pmin = 15;
        }
        public override string objectName()
        {
            return "IdranteAntincendioInterno";
        }
        public override string objectListName()
        {
            return "IdranteAntincendioInterno";
        }
        public override int zenlelixType()
        {
            return 568;
        }
        /// <summary>
        /// icona idrantino
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override int getIcon(int mode)
        {
            return 1234;
        }

        public override string getLinkName()
        {
            return "Idrante."+Nome;
        }

        public override string getTooltip(zenlelixDrawMode mode)
        {
            // Q is kept in l/min, so it is shown without the ×60 that the riser and branch
            // tooltips apply to Qo. "(disabilitato)" is appended directly after the name.
            string sTip = "Idrante " + Nome;
            if (Disabilitato) sTip += "(disabilitato)";
            sTip += "\r\nH=" + Pt.ToString("0.##") + " mca";
            sTip += "\r\nQ=" + Q.ToString("0.##") + " l/min";
            sTip += "\r\nP=" + Pt.ToString("0.##") + " mca";
            sTip += "\r\nK=" + K.ToString("0.##");
            return sTip;
        }
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            // il nome non va copiato !!!
            base.copyFrom(zenlelixObj);
            zenlelixIdranteAntincendioInterno obj = (zenlelixIdranteAntincendioInterno)zenlelixObj;
        }
        //-------------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------------
        // check
        //-------------------------------------------------------------------------------------------
        public override zenlelixCheck getCheck(checkMode mode)
        {
            // Verify mode only requires at least one type 564 branch whose Recapito is this
            // hydrant, and skips the name rules. Insert mode rejects a name already used by a type
            // 568 record, and every mode but verify rejects an empty name.
            if (mode == checkMode.verify)
            {
                if (getNumDiramazioniEntranti() == 0) return zenlelixCheck.getFalse("Non ci sono diramazioni entranti");
                return zenlelixCheck.getTrue();
            }
            if (mode == checkMode.insert)
            {
                if (component.getDataCount(zenlelixType(), "Nome", Nome) > 0) return zenlelixCheck.getFalse("Nome già utilizzato");
            }
            if (Nome.Equals("")) return zenlelixCheck.getFalse("Nome non assegnato");
            return zenlelixCheck.getTrue();
        }
        //-------------------------------------------------------------------------------------------
        public override zenlelixRifInfo getRif(zenlelixObject objView)
        {
            return base.getRif(objView);
        }
        public override zenlelixObject getParent()
        {
            // Hydrants report no parent object.
            zenlelixObject objParent = null;
            return objParent;
        }
        //-------------------------------------------------------------------------------------------
        public override string[] getHideProperties()
        {
            List<string> hideProps = new List<string>(base.getHideProperties());

            // Coordinate and CoordinateLog are appended to the base list of hidden properties.
            hideProps.AddRange(new String[] { "Coordinate", "CoordinateLog" });

            return hideProps.ToArray();
        }
        //-------------------------------------------------------------------------------------------
        /// <summary>
        /// Se true la proprietà disable viene editata dall'utente.
        /// </summary>
        public override bool hasDisableMode()
        {
            return true;
        }
        /// <summary>
        /// Nome del comando che crea il nuovo oggetto
        /// </summary>
        /// <returns></returns>
        public override string getNewObjectName()
        {
            // This command name contains "naspo", so onBeforeGraphCreate gives objects created by
            // it the Naspo style and tipologia.
            return "Crea naspo";
        }
        /// <summary>
        /// Nome del comando che viene eseguito quando l'utente clicca sull'elemento
        /// </summary>
        /// <returns></returns>
        public override string[] getNewObjectList(int drawmode)
        {

            // The single entry is the query that onBeforeGraphCreate matches to the IdranteMuro
            // style.
            return new string[] { "Crea idrante a muro" };
        }

        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            // Only command 1 in mode 0 is changed, listing cache columns that include the derived
            // qidr and Pidr; other commands are returned as they are.
            switch (ac.cmd)
            {
                case 1: // list fields
                    switch (ac.mode)
                    {
                        case 0:  // Riempi cache
                            ac.columns = "Nome;Tipologia;Piano;Disabilitato;Q;H;qidr;Pidr;Pmin";
                            break;
                    }
                    break;
            }
            return ac;
        }
        public override Dictionary<String, zenlelixActionCommand> getCommands()
        {
           Dictionary<String, zenlelixActionCommand> cmdList = base.getCommands();
           // A null base dictionary is replaced by an empty one. When the base offers "Aggiorna",
           // that command is flagged with bIsElementoInterno.
           if (cmdList == null) cmdList = new Dictionary<string, zenlelixActionCommand>();            
           zenlelixActionCommand cmd;
           if(cmdList.TryGetValue("Aggiorna",out cmd)) cmd.bIsElementoInterno = true;
           return cmdList;
            
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string sKey = component.getCommandKey(getCommands(), action);
                        
            // Action 99 runs recalc with param3 as the name and reports success without calling
            // the base; all other actions are delegated.
            if (action == 99)
            {
                recalc(param3);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        //-------------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------------
        // visibilità
        //-------------------------------------------------------------------------------------------
        public override bool isEnabledInView(zenlelixObject view)
        {
            // In floor views (type 400) visibility follows the floor's bInterno flag, while any
            // other view shows the hydrant; branches, by contrast, hide outside floor views.
            if (view.zenlelixType() == 400)return ((zenlelixPiano)view).bInterno;            
            return true;
        }

        public override void onBeforeGraphCreate(zenlelixNewObjectRequest req)
        {
            if (req.ac.zenlelixObj != null)
            {
                
                // An empty query, or one containing "naspo" (case-sensitive, so "Crea naspo"
                // matches), sets Naspo with tipologia "Naspo-20". A query containing "Crea idrante
                // a muro" sets IdranteMuro with "UNI45-25i", and other queries change nothing.
                if (req.query.Equals("") || req.query.Contains("naspo"))
                {
                    req.ac.zenlelixObj.setVar("Stile", "Naspo");
                    req.ac.zenlelixObj.setVar("Tipologia", "Naspo-20");
                }
                else if (req.query.Equals("") || req.query.Contains("Crea idrante a muro"))
                {
                    req.ac.zenlelixObj.setVar("Stile", "IdranteMuro");
                    req.ac.zenlelixObj.setVar("Tipologia", "UNI45-25i");
                }
            }
        }

        #region Impianti

        public point3D getImpiantoPoint()
        {
            // Returns a new point3D built from X, Y and Z.
            return new point3D(X, Y, Z);
        }

        public double getImpiantoProperty(string Name, int dir, IZenlelixElementoImpianto end)
        {
            return 0;
        }

        public IZenlelixElementoImpianto getImpiantoNext()
        {
            return null;
        }

        public IZenlelixElementoImpianto getImpiantoPrevious()
        {
            return null;
        }
        #endregion


        private int getNumDiramazioniEntranti()
        {
            // Counts type 564 records whose Recapito is this hydrant's link name; getCheck relies
            // on this count for its verify rule.
            return component.getDataCount(564, "Recapito", getLinkName());
        }
        private int getNumDiramazioniUscenti()
        {
            return component.getDataCount(564, "Origine", getLinkName());            
        }
        /// <summary>
        /// Restituisce la portata erogata dalle diramzioni a monte
        /// </summary>
        /// <returns></returns>
        private double getQe()
        {
            zenlelixDataRow[] obs = component.getZenlelixDataRows(564, "Recapito", getLinkName());
            if (obs == null) return 0;
            double q = 0;
            foreach(zenlelixDataRow ob in obs) q += ob.getD("Q");

            return q;
        }

        //-------------------------------------------------------------------------------------------


        //-------------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------------
        #region Calcolo idraulico
        //-------------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------------
        public override bool recalc(string name)
        {
            // The base calculation runs first, and the method reports true whatever it returns.
            // qidr is stored before pidr because pidr reads the qidr property back from the
            // variable store. With the floor at quota_pc 3, getZ(0) = 1.2 and H = 30, qidr is 4.2
            // and pidr 25.8, while pt is H minus qt.
            base.recalc(name);
            setVar("qidr", getQuotaIdrante());            
            setVar("pt", H - qt);
            setVar("pidr", H - qidr);
            return true;
        }

        public double getQuotaIdrante()
        {
            zenlelixObject objPiano = getObjPiano();
            // Adds the floor's quota_pc to the hydrant's own getZ(0); without a floor object, the
            // bare getZ(0) is returned.
            if(objPiano != null)return objPiano.getVarD("quota_pc") + getZ(0);
            return getZ(0);
        }


        public override void OnChangeBasePoint(zenlelixDrawMode mode, point3D fromPt, point3D toPt)
        {
            // Moving the hydrant moves the touching ends of type 564 branches through
            // updateEstremi, and the views are refreshed only when that call reports a change.
            if (zenlelixFlowSegment.updateEstremi(component, mode, 564, this, fromPt, toPt)) component.UpdateViews(this, new zenlelixRefreshMode(true, true, true), false);
        }

        public void onChangeTipo()
        {
            // Index 0 of _ListofTipo ("idrante a muro") sets Qmin to 60 and index 1 ("naspo") sets
            // it to 30. Any other Tipo leaves Qmin unchanged, so the result depends on the order
            // of _ListofTipo.
            if (Tipo.Equals(_ListofTipo[0])) Qmin = 60;
            else if (Tipo.Equals(_ListofTipo[1])) Qmin = 30;
        }

        #endregion

        #region Properties
        [SdM(uSdM.m, uSdM.m),
       DisplayName("Quota terreno"),
       Description("Quota del terreno"),
       CategoryAttribute("B) Posizione"),
       TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double qt
        {
            // qt, Pt, H and Q have no setter in this class and are only read from the variable
            // store; recalc writes qidr.
            get { return getVarD("qt"); }
        }

        [SdM(uSdM.m, uSdM.ft),
        FilterColor(true),
        DisplayName("Quota idrante"),
        Description("Quota dell'idrante"),
        CategoryAttribute("B) Posizione"),
        TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double qidr
        {
            get { return getVarD("qidr"); }
        }

        [SdM(uSdM.mca, uSdM.mca),
        FilterColor(true),
        DisplayName("Pressione sul terreno"),
        Description("Pressione sul terreno"),
        CategoryAttribute("D) Calcolo"),
        TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pt
        {
            get { return getVarD("Pt"); }
        }

        [SdM(uSdM.mca, uSdM.mca),
        FilterColor(true),
        DisplayName("Pressione all'idrante"),
        Description("Pressione all'idrante"),
        CategoryAttribute("D) Calcolo"),
        TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pidr
        {
            get { return getVarD("Pidr"); }
        }

        [SdM(uSdM.m, uSdM.ft),
        FilterColor(true),
        DisplayName("Quota piezometrica"),
        Description("Altezza piezometrica di carico"),
        CategoryAttribute("D) Calcolo"),
        TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double H
        {
            get { return getVarD("H"); }
        }

        [SdM(uSdM.litri_min, uSdM.litri_min),
        FilterColor(true),
        DisplayName("Portata erogata"),
        Description("Portata di erogazione"),
        CategoryAttribute("D) Calcolo"),
        TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q
        {
            get { return getVarD("Q"); }
        }

        [SdM(uSdM.litri_min, uSdM.litri_min),
        DisplayName("Portata minima richiesta"),
        Description("Portata di erogazione minima richiesta"),
        CategoryAttribute("D) Calcolo")]
        public double Qmin
        {
            // Minimum flow in l/min, set to 45 by setDefault and to 60 or 30 by onChangeTipo.
            get { return getVarD("Qmin"); }
            set { setVar("Qmin", value); }
        }
        [SdM(uSdM.mca, uSdM.mca),
        DisplayName("Pressione minima richiesta"),
        Description("Pressione minima richiesta"),
        CategoryAttribute("D) Calcolo")]
        public double Pmin
        {
            // Minimum pressure in mca, 15 after setDefault.
            get { return getVarD("Pmin"); }
            set { setVar("Pmin", value); }
        }



        [DisplayName("Coefficiente idrante"),
        Description("Coefficiente dell'idrante\r\nQ=K*Sqrt(H)"),
        CategoryAttribute("D) Calcolo"),
        TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double K
        {
            // Each read copies the tipologia's "Kidr" parameter into the K variable through
            // setVarD and returns that call's result.
            get { double val = setVarD("K", getTipologia().getParameter("Kidr")); return val; }
        }
        //-------------------------------------------------------------------------------------------
        #endregion
        #region Enumerazioni
        //-------------------------------------------------------------------------------------------
        public static string[] _ListofTipoPosizione = { "Piano", "DiramazioneAntincendio" };
        /// <summary>
        /// The order matters: onChangeTipo keys its Qmin values on indexes 0 and 1, and
        /// objStringConverter offers this list for Tipo.
        /// </summary>
        public static string[] _ListofTipo = { "idrante a muro", "naspo" };
        //-------------------------------------------------------------------------------------------
        private class objStringConverter : System.ComponentModel.StringConverter
        {

            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Exclusive standard values restrict the property to entries of the returned list.
            /// </summary>
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Only the Tipo property gets a list of values; any other property yields null.
                if (context.PropertyDescriptor.Name.Equals("Tipo")) return new TypeConverter.StandardValuesCollection(_ListofTipo);
                return null;
            }


        }
        //-------------------------------------------------------------------------------------------
        #endregion
        //-------------------------------------------------------------------------------------------
        #region Costruttori
        public zenlelixIdranteAntincendioInterno(zenlelixComponent component)
            : base(component)
        {


        }
        /// <summary>
        /// The index overload always runs init, the bInit overload runs it only on request, and the
        /// component-only constructor never does.
        /// </summary>
        public zenlelixIdranteAntincendioInterno(zenlelixComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public zenlelixIdranteAntincendioInterno(zenlelixComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();

        }
        //-------------------------------------------------------------------------------------------
        #endregion
        //-------------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------------
    }
}
