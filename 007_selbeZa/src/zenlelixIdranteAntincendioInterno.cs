/*
 * Models an interior fire hydrant terminal (type 568), either a wall hydrant or a hose reel, fed
 * by type 564 branches whose Recapito is its link name "Idrante." + Nome. New objects get default
 * minimum flow and pressure, and onBeforeGraphCreate picks style and Tipologia from the creation
 * query. The acCalc action runs recalc, which derives hydrant elevation and pressures from the
 * head H and the floor level. getCheck requires at least one entering branch. Moving the hydrant
 * re-anchors connected branch ends. Most properties are read-only views of named object variables.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using EpanetClassLibrary;

namespace selbeZa
{
    public class csiIdranteAntincendioInterno : csiFlowTerminal
    {
        public static string[] _ListofTipoPosizione = new string[] { "Piano", "DiramazioneAntincendio" };
        /// <summary>
        /// onChangeTipo depends on this order: entry 0 sets Qmin to 60 and entry 1 sets it to 30.
        /// objStringConverter offers these two strings as the only choices for Tipo.
        /// </summary>
        public static string[] _ListofTipo = new string[] {"idrante a muro","naspo"};

        /// <summary>
        /// Builds the object without calling init; the indexed constructors run it unless bInit is
        /// false.
        /// </summary>
        public csiIdranteAntincendioInterno(csiComponent component) : base(component) { }
        public csiIdranteAntincendioInterno(csiComponent component, int index) : base(component, index) { init(); }
        public csiIdranteAntincendioInterno(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }
        
        public override void init()
        {
           base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(csiType(), "");
            // The link position starts as the unassigned placeholder. The minimum flow of 45 and
            // minimum pressure of 15 are in l/min and mca per their unit attributes.
            LinkPos = "(non assegnato)";
            Qmin = 45;
            Pmin = 15;
        }
        public override string objectName()
        {
            return @"IdranteAntincendioInterno";
        }
        public override string objectListName()
        {
            return @"IdranteAntincendioInterno";
        }
        public override int csiType()
        { return 568; }
        public override int getIcon(int mode)
        {
            return 1234;
        }
        public override string getLinkName()
        {
            // Branches store this exact string in Recapito or Origine, and the branch counts and
            // getQe match on it, so changing the prefix disconnects existing branches.
            return "Idrante." + Nome;
        }
        public override string getTooltip(csiDrawMode mode)
        {
            string rr = "Idrante " + Nome;
            if (Disabilitato)
                rr += "(disabilitato)";
            rr += "\r\nH=" + H.ToString(@"0.##") + " mca";
            // Q is already in l/min per its unit attribute, so it is shown without conversion.
            rr += "\r\nQ=" + Q.ToString(@"0.##") + " l/min";
            rr += "\r\nP=" + Pt.ToString(@"0.##") + " mca";
            rr += "\r\nK=" + K.ToString(@"0.##");

            return rr;
        }
        #region Copia
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiIdranteAntincendioInterno csiObjfrom = (csiIdranteAntincendioInterno)csiObj;
        }
        #endregion
        #region Verifiche
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.verify)
            {
                // In verify mode a hydrant passes only when at least one type 564 branch has it as
                // Recapito; the name is not checked on this path.
                if (getNumDiramazioniEntranti() == 0)  return csiCheck.getFalse("Non ci sono diramazioni entranti");
                return csiCheck.getTrue();
            }
            else if (mode == checkMode.insert)
            {
                // Insert mode rejects a name already used by another type 568 object, then falls
                // through to the empty-name test.
                if (component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
            }
            if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");

            return csiCheck.getTrue();
        }
        #endregion



        public override csiRifInfo getRif(csiObject objView)
        {
            
            csiObject obj =null;
            if (!Equals(obj, null))
            {
                if (objView.csiType() == 407)
                {
                    if (obj.csiType() == 407)
                    {
                        csiRifInfo rr = new csiRifInfo(0, 0, 0, 1, 0);
                        point3D pn = obj.getBasePoint();
                        rr.x += pn.x;
                        rr.y += pn.y;
                        return rr;
                    }
                }
                else if ((objView.csiType() == 400) || (objView.csiType() == 408))
                {
                    {
                        if (obj.csiType() == 407)
                        {
                            csiRifInfo rr = obj.getChildRif();
                            point3D pn = obj.getBasePoint();
                            rr.x += pn.x;
                            rr.y += pn.y;
                            return rr;
                        }
                        else if (obj.csiType() == 400)
                        {
                            csiRifInfo rr = new csiRifInfo(0, 0, 0, 1, 0);
                            point3D pn = obj.getBasePoint();
                            rr.x += pn.x;
                            rr.y += pn.y;
                            pn.z = obj.getVarD("quota_pc");
                            rr.z = pn.z;
                            return rr;
                        }
                    }
                }
                else if ((objView.csiType() == 113) || (objView.objectName().StartsWith("Imp")))
                {
                    if (obj.csiType() == 407)
                    {
                        csiRifInfo rr = obj.getChildRif();
                        point3D pn = obj.getBasePoint();
                        rr.x += pn.x;
                        rr.y += pn.y;
                        rr.z += pn.z;
                        return rr;
                    }
                    else if (obj.csiType() == 400)
                    {
                        csiRifInfo rr = objView.getChildRif();
                        point3D pn = obj.getBasePoint();
                        pn.z = obj.getVarD("quota_pc");
                        rr.x += pn.x;
                        rr.y += pn.y;
                        rr.z += pn.z;
                        return rr;
                    }
                }
            }
            return base.getRif(objView);
        }

        public override csiObject getParent()
        {
            return null;
        }
        public override string[] getHideProperties()
        {
            List<string> ls = new List<string>(base.getHideProperties());
            // The two coordinate properties are added to the inherited hidden list, so the base
            // ones stay hidden as well.
            ls.AddRange(new string[]{"Coordinate","CoordinateLog"});
            return ls.ToArray();
        }
        public override bool hasDisableMode()
        {
            return true;
        }

        public override string getNewObjectName()
        {
            // "Crea naspo" is the main creation entry and "Crea idrante a muro" the extra one;
            // onBeforeGraphCreate looks for these strings in the query.
            return "Crea naspo";
        }
        public override string[] getNewObjectList(int drawmode)
        {
            return new string[] { "Crea idrante a muro" };
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if ((ac.cmd == (int)csiActionCommand.commandTipe.cmdReportGrid) && (ac.mode == (int)csiActionCommand.reportGridMode.onCreate))
            {
                ac.columns = "Nome;Tipologia;Piano;Disabilitato;Q;H;qidr;Pidr;Pmin";
            }
            return ac;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cc = base.getCommands();
            if (Equals(cc, null))
                cc = new Dictionary<string, csiActionCommand>();

             csiActionCommand acc;
             // The "Aggiorna" command, if the base provides one, is flagged as an internal
             // element; without that key the dictionary is returned unchanged.
             if (cc.TryGetValue("Aggiorna",out acc))
                acc.bIsElementoInterno = true;

             return cc;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = this.component.getCommandKey(this.getCommands(), action);
            // acCalc is handled here by recalc with param3 as the name and reports success without
            // reaching the base; every other action goes to the base.
            if (action == (int)acommand.acCalc)
            {
                recalc(param3);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override bool isEnabledInView(csiObject view)
        {
            // Enabled in every view except type 400 views, which must be interior floors; a
            // branch, by contrast, is enabled only in interior type 400 views.
            return (view.csiType() != 400) || ((csiPiano)view).bInterno;
        }
        public override void onBeforeGraphCreate(csiNewObjectRequest req)
        {
            if (req.ac.csiObj != null)
            {
                // An empty query or one containing "naspo" (case-sensitive) creates a hose reel,
                // e.g. "Crea naspo". "Crea idrante a muro" has no "naspo", so it reaches the wall
                // hydrant branch; any other query sets neither style.
                if (req.query.Equals("") || req.query.Contains("naspo"))
                {
                    req.ac.csiObj.setVar("Stile", "Naspo");
                    req.ac.csiObj.setVar("Tipologia", "Naspo-20");
                }
                else if (req.query.Equals("") || req.query.Contains("Crea idrante a muro"))
                {
                    req.ac.csiObj.setVar("Stile", "IdranteMuro");
                    req.ac.csiObj.setVar("Tipologia", "UNI45-25i");
                }
            }        
        }

        public point3D getImpiantoPoint()
        {
            // The point is built from the X, Y and Z properties as they are, without adding the
            // floor level.
            return new point3D(X, Y, Z);

        }

        public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            double result =0;
            return result;
        }

        public ICsiElementoImpianto getImpiantoNext()
        {
            return null;
        }

        public ICsiElementoImpianto getImpiantoPrevious()
        {
            return null;
        }

        /// <summary>
        /// funzione che ritorna il numero di Diramazioni Entranti all'Idrante corrente
        /// </summary>
        /// <returns>il numero di Diramazioni Entranti</returns>
        private int getNumDiramazioniEntranti()
        {
            return this.component.getDataCount(564, "Recapito", this.getLinkName());
        }

        /// <summary>
        /// funzione che ritorna il numero di Diramazioni Uscenti dall'Idrante corrente
        /// anche se c'è sempre una sola diramazione uscente
        /// </summary>
        /// <returns></returns>
        private int getNumDiramazioniUscenti()
        {
            return this.component.getDataCount(564, "Origine", this.getLinkName());
        }

        /// <summary>
        /// funzione che ritorna la portata erogata dall'Idrante corrente
        /// calcolata come la somma di tutte le portate delle diramazioni
        /// entranti all'Idrrante
        /// </summary>
        /// <returns></returns>
        private double getQe()
        {
            // Adds the "Q" column of each type 564 row whose Recapito is this hydrant; no rows
            // gives 0.
            csiDataRow[] dr = this.component.getCsiDataRows(564, "Recapito", this.getLinkName());

            if (Equals(dr, null)) return 0;

            double _q = 0;

            foreach (csiDataRow f in dr)
                _q += f.getD("Q");

            return _q;
        }
        public override bool recalc(string name)
        {
            // The base recalc runs first, then qidr is stored before "pidr" is computed from it.
            // For example, floor level 6 and Z 1.2 give qidr 7.2; with H = 40 that gives pidr
            // 32.8, and with qt = 5 it gives pt 35.
            base.recalc(name);
            setVar("qidr", getQuotaIdrante());
            setVar("pt", H - qt);
            setVar("pidr", H - qidr);
            return true;
        }

        /// <summary>
        /// funzione che calcola la quota idrante come la somma della quota del piano
        /// più la quota z dell'idrante
        /// </summary>
        /// <returns></returns>
        public double getQuotaIdrante()
        {
            // The elevation is the floor's quota_pc plus the hydrant's own Z in draw mode 0;
            // without a floor only Z is returned.
            csiObject obj = getObjPiano();
            if (!Equals(obj, null))
                return obj.getVarD("quota_pc") + getZ(0);
            return getZ(0);
        }
        public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            // Attached branch ends follow the hydrant, and views are refreshed only if at least
            // one end actually changed.
            if (csiFlowSegment.updateEstremi(component, mode, 564, this, fromPt, toPt))
                component.UpdateViews(this, new csiRefreshMode(true, true, true), false);
        }

        /// <summary>
        /// Any Tipo other than the two listed strings leaves Qmin unchanged, including the default
        /// of 45 set in setDefault.
        /// </summary>
        public void onChangeTipo()
        {
            if (Tipo.Equals(_ListofTipo[0]))
            {
                Qmin = 60;
                return;
            }

            if (Tipo.Equals(_ListofTipo[1]))
            {
                Qmin = 30;
                return;
            }
        }
        #region Proprietà
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Quota terreno")]
        [Description("Quota del terreno")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double qt
        {
            // Read-only here; recalc subtracts this ground level from H to get the pressure at
            // ground.
            get { return getVarD("qt"); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [FilterColor(true)]
        [DisplayName("Quota idrante")]
        [Description("Quota dell'idrante")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double qidr
        {
            get { return getVarD("qidr"); }
        }

        [SdM(uSdM.mca, uSdM.mca)]
        [FilterColor(true)]
        [DisplayName("Pressione sul terreno")]
        [Description("Pressione sul terreno")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pt
        {
            get { return getVarD("Pt"); }
        }

        [SdM(uSdM.mca, uSdM.mca)]
        [FilterColor(true)]
        [DisplayName("Pressione all'idrante")]
        [Description("Pressione all'idrante")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pidr
        {
            get { return getVarD("Pidr"); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [FilterColor(true)]
        [DisplayName("Quota piezometrica")]
        [Description("Altezza piezometrica di carico")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double H
        {
            get { return getVarD("H"); }
        }

        [SdM(uSdM.litri_min, uSdM.litri_min)]
        [FilterColor(true)]
        [DisplayName("Portata erogata")]

        [Description("Portata di erogazione")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q
        {
            get { return getVarD("Q"); }
        }

        [SdM(uSdM.litri_min, uSdM.litri_min)]
        [DisplayName("Portata minima richiesta")]
        [Description("Portata di erogazione minima richiesta")]
        [Category("D) Calcolo")]
        public double Qmin
        {
            get { return getVarD("Qmin"); }
            set { setVar("Qmin", value); }
        }

        [SdM(uSdM.mca, uSdM.mca)]
        [DisplayName("Pressione minima richiesta")]
        [Description("Pressione minima richiesta")]
        [Category("D) Calcolo")]
        public double Pmin
        {
            get { return getVarD("Pmin"); }
            set { setVar("Pmin", value); }
        }

        [DisplayName("Coefficiente idrante")]
        [Description("Coefficiente dell'idrante" + "\r\n" + "Q=K*Sqrt(H)")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double K
        {
            // Each read fetches the Kidr parameter from the current Tipologia, stores it as "K"
            // and returns it, so K always follows the Tipologia.
            get { return setVarD("K", getTipologia().getParameter(@"Kidr")); }
        }

        #endregion


        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Standard values are given only for the "Tipo" property and are exclusive, so
                // only the two _ListofTipo strings can be chosen; any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofTipo);

                return null;
            }
        }
    }
}
