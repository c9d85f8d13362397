/*
 * Models a node of a heating network, with supply and return temperatures and flow and head-loss
 * results. Branch objects of the type returned by getTipoDiramazione attach to it by storing its
 * link name in Origine or Recapito. Navigation, counts and sums all query branches by that name.
 * init copies a global regulation setting into a static flag shared by every instance, and that
 * flag decides whether DHprg is shown. initResult zeroes G, DHc and DHmax before a new
 * calculation, and getCheck validates the temperatures in verify mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Libreria csi CollettoreTermico
    /// </summary>
    public class csiCollettoreTermico : csiFlowController
    {
        /// <summary>
        /// Static, so one value is shared by every collector. Each init call re-reads
        /// "ImpiantoTermico.Regolazione", and getHideProperties uses the flag to show or hide
        /// DHprg.
        /// </summary>
        public static bool bRegolazione;

        #region COSTRUTTORI

        /// <summary>
        /// Costruttore di default di csiCollettoreTermico
        /// </summary>
        /// <param name="component"></param>
        public csiCollettoreTermico(csiComponent component) : base(component) { }
        /// <summary>
        /// Costruttore completo di csiCollettoreTermico
        /// </summary>
        /// <param name="component"></param>
        /// <param name="index"></param>
        public csiCollettoreTermico(csiComponent component, int index) : base(component, index) { init(); }
        /// <summary>
        /// Costruttore completo di csiCollettoreTermico relativo all'indice indicato
        /// </summary>
        /// <param name="component"></param>
        /// <param name="index"></param>
        /// <param name="bInit"></param>
        public csiCollettoreTermico(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        #endregion

        #region METODI
        public override void init()
        {
            base.init();
            csiCollettoreTermico.bRegolazione = csiParser.resolveB(this.component, "ImpiantoTermico.Regolazione");
        }
        /// <summary>
        /// The template of the same csiType is copied over the base defaults. No new name is
        /// assigned here.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(this.csiType()));
        }

        /// <summary>
        /// Ritorna e imposta il nome dell'oggetto
        /// </summary>
        public override string objectName()
        {
            return "CollettoreTermico";
        }

        public override string objectListName()
        {
            return "CollettoriTermico";
        }
        public override int csiType()
        {
            return 481;
        }

        public override int getIcon(int mode)
        {
            return 1090;
        }

        /// <summary>
        /// Other objects store this name in Origine and Recapito, so renaming the collector changes
        /// which branches match it. The tooltip's "Collettore." prefix is display only.
        /// </summary>
        public override string getLinkName()
        {
            return "CollettoreT." + Nome;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            string str = "Collettore." + Nome;
            str += "\r\nG=" + this.G.ToString("0.##") + "l/h";
            str += "\r\nDHc=" + this.DHc.ToString("0.##") + " kPa";
            return str;
        }

        #endregion

        /// <summary>
        /// The source must be a non-null csiCollettoreTermico, because the cast throws for other
        /// types. Only DHprg is added to what base.copyFrom copies.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiCollettoreTermico CObj = ((csiCollettoreTermico)csiObj);
            this.DHprg = CObj.DHprg;
        }

        /// <summary>
        /// In verify mode supply and return must each lie in 30–90 and their difference must be
        /// strictly between 0 and 50. For example, Tm 80 with Tr 70 gives 10 and passes, while Tm
        /// 70 with Tr 75 gives −5 and fails. Checking stops at the first failure, and other modes
        /// run only the base checks.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            if (mode == csiObject.checkMode.verify)
            {
                double DTprg = Tm - Tr;
                if (Tm < 30 || Tm > 90)
                    return csiCheck.getFalse("Valore della temperatura di mandata del collettore fuori limite: " + this.Tm.ToString("0.##"));
                else if (this.Tr < 30.0 || this.Tr > 90.0)
                    return csiCheck.getFalse("Valore della temperatura di ritorno del collettore fuori limite: " + this.Tr.ToString("0.##"));
                else if (DTprg <= 0.0 || DTprg >= 50.0)
                    return csiCheck.getFalse("Valore della DT di progetto fuori limite: " + DTprg.ToString("0.##"));
                return base.getCheck(mode);
            }
            else
            return base.getCheck(mode);
        }

        /// <summary>
        /// Removing rotZ does nothing harmful when base does not hide it, because List.Remove just
        /// returns false. DHprg is shown only with regulation enabled.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> lsHide = new List<string>(base.getHideProperties());
            lsHide.Add("Tipologia");
            lsHide.Add("Tipo");
            lsHide.Remove("rotZ");
            if (!csiCollettoreTermico.bRegolazione) lsHide.Add("DHprg");
            return lsHide.ToArray();
        }

        /// <summary>
        /// Ritorna true se il componente ha etichette
        /// </summary>
        /// <returns></returns>
        public override bool HasEtichette()
        {
            return true;
        }

        public override bool isRotation(string viewtype)
        {
            if (viewtype.Equals("pianta"))
                return true;
            else
                return false;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1 && ac.mode == 0)
                ac.columns = "Nome;Generatori;Circuiti;G;DHc;DHmax;DHprg;Tm;Tr";
            return ac;
        }
        /// <summary>
        /// Adds one command numbered after the base ones. Its title must be unique among them,
        /// since Add throws on duplicate keys.
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
        {
            System.Collections.Generic.Dictionary<string, csiActionCommand> ret = base.getCommands();
            if (object.Equals((object)ret, (object)null))
                ret = new System.Collections.Generic.Dictionary<string, csiActionCommand>();
            int cmd = ret.Count + 1;
            csiActionCommand ac = new csiActionCommand(component, this);
            ac.cmd = cmd;
            ac.bSend2obj = true;
            ac.icon = 1020;
            ac.title = "Diramazioni";
            ac.bDataEditView = true;
            ac.bDataListView = true;
            ac.bRefreshView = false;
            ret.Add(ac.title, ac);
            return ret;
        }

        /// <summary>
        /// The filter selects branches leaving this collector that are not return branches. For
        /// Nome C1 it reads Origine='CollettoreT.C1' AND Tipo&lt;&gt;'ritorno'.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(this.getCommands(), action);
            if (key.Equals("Diramazioni"))
            {
                csiActionCommand ac = new csiActionCommand(component, this);
                ac.ShowListEditor("Elenco diramazioni", this.getTipoDiramazione(), "Origine='" + this.getLinkName() + "' AND Tipo<>'ritorno'", 0, true);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Style is set on the object carried by the request, but the default temperatures 80 and
        /// 70 go to this collector. They replace only zeros, so values already set are kept, and
        /// both defaults pass getCheck's limits.
        /// </summary>
        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            if (req.ac.csiObj == null)
                return;
            req.ac.csiObj.setVar("Stile", "CollettoreTermico");
            if (this.Tm == 0)
                this.Tm = 80;
            if (this.Tr == 0)
                this.Tr = 70;
        }

        public override void initResult()
        {
            this.setVar("G", 0);
            this.setVar("DHc", 0);
            this.setVar("DHmax", 0);
        }

        /// <summary>
        /// Sums HLoc over objects of type 196 positioned on this collector by type name and Nome.
        /// No matches give 0.
        /// </summary>
        public double calc_Ha()
        {
            double Res = 0;
            csiObject[] rows = this.component.getObjects(196, "TipoPos", "CollettoreTermico", "NomePos", this.Nome, false);
            if (!Equals(rows, null))
                foreach (csiObject row in rows)
                    Res += row.getVarD("HLoc");
            return Res;
        }

        public int getTipoDiramazione()
        {
            return 549;
        }

        /// <summary>
        /// "G" returns the stored flow. "Hct" with negative dir asks the return branch leaving this
        /// collector and adds its answer, and other names give 0. Positive results are logged at
        /// level 2 under the link name.
        /// </summary>
        public override double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            double ret = 0;
            if (Name.Equals("G"))
                return this.G;
            else if (Name.Equals("Hct") && dir > 0)
            {
            }
            else if (Name.Equals("Hct") && dir < 0)
            {
                csiDiramazioneTermico dir2 = (csiDiramazioneTermico)this.component.getObject(this.getTipoDiramazione(), "Origine", this.getLinkName(), "Tipo", "ritorno");
                if (!Equals(dir2, null))
                    ret += dir2.getImpiantoProperty(Name, dir, end);
            }
            if (ret > 0)
                component.addLog(this.getLinkName() + ": " + ret.ToString("0.##"), 2);
            return ret;
        }

        /// <summary>
        /// Next is the return branch starting here, and previous is the supply branch ending here.
        /// Each lookup yields a single object, so when several branches match only one is followed.
        /// </summary>
        public override ICsiElementoImpianto getImpiantoNext()
        {
            return (ICsiElementoImpianto)component.getObject(this.getTipoDiramazione(), "Origine", this.getLinkName(), "Tipo", "ritorno");
        }
        public override ICsiElementoImpianto getImpiantoPrevious()
        {
            return (ICsiElementoImpianto)component.getObject(this.getTipoDiramazione(), "Recapito", this.getLinkName(), "Tipo", "mandata");
        }
        /// <summary>
        /// These count branches ending at and starting from this collector, matched on the link
        /// name.
        /// </summary>
        private int getNumDiramazioniEntranti()
        {
            return component.getDataCount(this.getTipoDiramazione(), "Recapito", this.getLinkName());
        }
        private int getNumDiramazioniUscenti()
        {
            return component.getDataCount(this.getTipoDiramazione(), "Origine", this.getLinkName());
        }
        /// <summary>
        /// Sums Q over all branch rows whose Recapito is this collector. A null row set gives 0.
        /// </summary>
        private double getQe()
        {
            double ret = 0;
            csiDataRow[] dr = component.getCsiDataRows(this.getTipoDiramazione(), "Recapito", this.getLinkName());
            if (Equals(dr, null))
                return ret;
            foreach (csiDataRow r in dr)
                ret += r.getD("Q");
            return ret;
        }

        #region PROPRIETA

        /// <summary>
        /// Ritorna e imposta la temperatura di mandata del circuito
        /// </summary>
        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [DisplayName("Temperatura di mandata")]
        [Description("Temperatura di mandata ai circuito")]
        [Category("D) Calcolo")]
        public double Tm
        {
            set
            {
                setVar("Tm", value);
            }
            get
            {
                return getVarD("Tm");
            }
        }

        /// <summary>
        /// Ritorna e imposta la temperatura di ritorno del circuito
        /// </summary>
        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [DisplayName("Temperatura di ritorno")]
        [Description("Temperatura di ritorno dai circuiti")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Tr
        {
            set
            {
                this.setVar("Tr", value);
            }
            get
            {
                return this.getVarD("Tr");
            }
        }
        /// <summary>
        /// Shown only when bRegolazione is true.
        /// </summary>
        [SdMAttribute(uSdM.kPa, uSdM.kPa)]
        [DisplayName("Perdita di progetto")]
        [Description("Perdita di carico di progetto relativa ai circuiti")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DHprg
        {
            set { setVar("DHprg", value); }
            get { return getVarD("DHprg"); }
        }
        /// <summary>
        /// Generatore, Circuiti, G, DHc and DHmax are read-only here, so their values change only
        /// through setVar under the same names. initResult zeroes G, DHc and DHmax.
        /// </summary>
        [Description("Generatore di riferimento")]
        [Category("D) Calcolo")]
        public string Generatore
        {
            get
            {
                return getVarS("Generatore");
            }
        }
        [Description("Numero di circuiti")]
        [Category("D) Calcolo")]
        public int Circuiti
        {
            get
            {
                return this.getVarI("Circuiti");
            }
        }
        [SdMAttribute(uSdM.litri_h, uSdM.litri_h)]
        [DisplayName("Portata")]
        [Description("Portata totale")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double G
        {
            get
            {
                return this.getVarD("G");
            }
        }
        [SdMAttribute(uSdM.kPa, uSdM.kPa)]
        [DisplayName("Perdita nei circuiti")]
        [Description("Perdita di carico totale relativa ai circuiti da impostare in caso di regolazione")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DHc
        {
            get
            {
                return this.getVarD("DHc");
            }
        }
        [SdMAttribute(uSdM.kPa, uSdM.kPa)]
        [DisplayName("Perdita dal generatore")]
        [Description("Perdita di carico massima fino al generatore")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DHmax
        {
            get
            {
                return this.getVarD("DHmax");
            }
        }

        #endregion
    }
}
