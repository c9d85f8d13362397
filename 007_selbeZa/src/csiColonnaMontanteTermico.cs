/*
 * Models a vertical heating riser in a building schema. Branches attach to it by naming its link
 * name, "MontanteT." plus Nome, in their Origine or Recapito fields. When added, the riser gets
 * points at every floor height and a default tipologia. It is drawn in a colour chosen by its
 * Tipo, and it checks pipe roughness, velocity and unit loss against project limits. Its head-loss
 * methods scale the stored per-metre and localized losses to a part of the riser, and add the
 * losses of the branch on the requested floor. Computed results are kept as named variables, read
 * through getVarD and zeroed by initResult.
 */
using selbeZa;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using static selbeZa.csiCalcolator;

namespace selbeZa
{
    public class csiColonnaMontanteTermico : csiFlowSegment
    {

        /// <summary>
        /// Unlike the other constructors, this one never calls init, so _ListofTipo and
        /// _ListofOrigini keep whatever the base class leaves in them.
        /// </summary>
        public csiColonnaMontanteTermico(csiComponent component)
            : base(component)
        {
        }
        public csiColonnaMontanteTermico(csiComponent component, int index)
            : base(component, index)
        {
            this.init();
        }
        /// <summary>
        /// bInit lets a caller create the object without running init.
        /// </summary>
        public csiColonnaMontanteTermico(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
            // The order of these entries matters, because getShape2D and getShape3D compare Tipo
            // against index 0 and index 1, and any other value falls through to the blue branch.
            _ListofTipo = new string[] { "mandata/ritorno", "mandata", "ritorno" };
            // Fills the origin list with the Nome values of the PozzettoAcquedotto objects.
            _ListofOrigini = component.fillStringList(_ListofOrigini, (int)csiClass.PozzettoAcquedotto, "Nome", true);
            if (!Equals(_ListofOrigini, null))
            {
                // The loop starts at i = 2, so the first entry stays as it is and the others get
                // the prefix; for example {"a","P1","P2"} becomes
                // {"a","PozzettoAcquedotto.P1","PozzettoAcquedotto.P2"}.
                for (int i = 2; i <= _ListofOrigini.Length; i++) _ListofOrigini[i - 1] = "PozzettoAcquedotto." + _ListofOrigini[i - 1];
            }



        }

        public override void setDefault()
        {
            base.setDefault();
            // The name is drawn from the component's next free name for this class ID, after
            // base.setDefault has run.
            this.Nome = component.getNextName(csiType());
        }


        public override string objectName()
        {
            return "ColonnaMontanteTermico";
        }
        public override string objectListName()
        {
            return "ColonneMontantiTermico";
        }
        public override int csiType()
        {
            return (int)csiClassID.MontanteTerm;
        }


        public override int getIcon(int mode)
        {
            return (int)csiIcon.ColonnaTermico;
        }


        /// <summary>
        /// <see cref="csiObject.getLinkName"/>
        /// </summary>
        /// <returns>
        /// <see cref="csiObject.getLinkName"/>
        /// </returns>
        public override string getLinkName()
        {
            // This string is the key that getImpiantoProperty, getImpiantoNext,
            // getImpiantoPrevious, calcQi and updateDiramazioni match against the branches'
            // Origine or Recapito.
            return "MontanteT." + this.Nome;
        }


        public override string getTooltip(csiDrawMode mode)
        {
            string s = "Montante " + this.Nome;
            s += "\r\n" + this.Tipologia;
            s += "\r\nL=" + this.lunghezza_calc.ToString("0.##") + " m";
            // The flow and loss line appears only when G is positive, and the La and csi line only
            // when at least one of them is positive; values are shown with up to two decimals.
            if( this.G > 0)
            {
                s += "\r\nG=" + this.G.ToString("0.##") + " l/h "
                    + "DH=" + this.DH.ToString("0.##") + " kPa "
                    + "DH/m=" + this.DH_m.ToString("0.##") + " kPa/m";

                if( this.La > 0 || this.csiLoc > 0)
                {
                    s += "\r\n";
                    if (this.La > 0) s += " La=" + this.La.ToString("0.##");
                    if (this.csiLoc > 0) s += " csi=" + this.csiLoc.ToString("0.##");
                }
            }
            return s;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            if (checkMode.verify == mode)
            {
                // Kcw of the tipologia is checked first against the range (0;1] and then against
                // 0.2, so 1.5 gives the range message, 0.3 gives the roughness warning and 0.1
                // passes. Other modes go to the base check.
                double tol = getTipologia().getParameter("Kcw");
                if (tol <= 0 || tol > 1) return csiCheck.getFalse("Valore della scabrezza non corretto ]0;1]: " + tol.ToString("0.##"));
                if (tol > 0.2) return csiCheck.getFalse("Attenzione tubazione ad alta rugosità eps > 0.2 mm: " + tol.ToString("0.##"));
                return csiCheck.getTrue();
            }

            return base.getCheck(mode);
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
        }

        public override void initResult()
        {
            // Only the computed results are zeroed; the inputs La, csiLoc and DHLoc keep their
            // values.
            this.setVar("G", 0);
            this.setVar("T", 0);
            this.setVar("V", 0);
            this.setVar("DH_m", 0);
            this.setVar("DH", 0);
        }
        public override bool IsVertical()
        {
            return true;
        }

        public override string[] getHideProperties()
        {
            // Origine and Recapito are hidden in addition to the properties the base class hides.
            List<string> hidelist = new List<string>(base.getHideProperties());
            hidelist.Add("Origine");
            hidelist.Add("Recapito");
            return hidelist.ToArray();
        }

        /// <summary>
        /// Aggiunge una nuova montante termica allo schema, estesa su tutti i piani
        /// </summary>
        /// <param name="component">Componente</param>
        /// <param name="Nome">Nome della montante, se vuoto viene usato quello di default</param>
        /// <returns>
        /// La montante creata, null se non ci sono piani
        /// </returns>
        public static csiColonnaMontanteTermico addToSchema(csiComponent component, string Nome)
        {
            // Nome must not be null, since Nome.Equals("") is called on it; an empty string keeps
            // the name chosen by setDefault.
            csiColonnaMontanteTermico montante = (csiColonnaMontanteTermico)component.getObject((int)csiClassID.MontanteTerm, 0);
            montante.createDataRow();
            montante.setDefault();
            if (!Nome.Equals("")) montante.Nome = Nome;

            // The number of existing risers sets the x position, so with 3 risers all points get x
            // = 30.
            int count = component.getDataCount((int)csiClassID.MontanteTerm);
            csiObject[] piani = component.getObjects((int)csiClass.Floor);
            // With no floors the method returns null before addNewObject, so the riser is not
            // added to the schema.
            if (piani == null || piani.Length == 0) return null;

            List<point3D> coords = new List<point3D>();
            // Points run from one unit above the last floor's quota_pc, through every floor in
            // array order, to one unit below the first floor; for floors at 0, 300 and 600 the y
            // values are 601, 0, 300, 600, -1.
            coords.Add(new point3D(count * 10, piani[piani.Length - 1].getVarD("quota_pc") + 1));
            for (int i = 1; i <= piani.Length; i++)
            {
                double quota = piani[i - 1].getVarD("quota_pc");
                coords.Add(new point3D(count * 10, quota));
            }
            coords.Add(new point3D(count * 10, piani[0].getVarD("quota_pc") - 1));
            montante.saveCoords(4, coords.ToArray());
            montante.Tipologia = "AZ50";
            component.addNewObject(montante);
            return montante;
        }


        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if ((int)csiCommandID.Edit == ac.cmd && ac.mode == (int)csiActionMode.viewDataList)
            {
                ac.columns = "Nome;Tipologia;G;DH;DH_m;La;csiLoc,DHLoc";
            }
            return ac;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmdlist = base.getCommands();
            // The base class may return null, in which case an empty dictionary is used instead.
            if (Equals(cmdlist, null)) cmdlist = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac;
            //---------------- Parametri ---------------
            csiTipologia tipologia = this.getTipologia();
            if (!Equals(tipologia, null))
            {
                // The command is tied to the tipologia object through its ID. The title is the
                // dictionary key, and Dictionary.Add throws if the base list already holds
                // "Parametri tipologia".
                ac = new csiActionCommand(tipologia.component, this);
                ac.cmd = (int)csiCommandID.Parameters;
                ac.ot_type = (int)csiClass.Tipologia;
                ac.objID = tipologia.ID;
                ac.icon = (int)csiIcon.EditResult;
                ac.bDataEditView = true;
                ac.bCADView = true;
                ac.bDataListView = true;
                ac.title = "Parametri tipologia";
                ac.bMultipleAction = false;
                cmdlist.Add(ac.title, ac);
            }

            return cmdlist;
        }


        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmd = component.getCommandKey(this.getCommands(), action);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override csiObject getImpianto()
        {
            // The plant object is taken as index 1 of the PropProgetto class.
            return component.getObject((int)csiClass.PropProgetto /*Impianto*/, 1);
        }


        public override double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            double val = 0;

            // "G" returns the stored flow and "Q" always returns 0. "Hct" is computed only when
            // dir is non-zero, and any other name returns 0.
            if (Name.Equals("G"))
            {
                return this.G;
            }
            else if (Name.Equals("Q"))
            {
                return 0;
            }
            else if (Name.Equals("Hct") && dir > 0)
            {
                // For each branch leaving this riser on end's floor, the riser loss up to that
                // floor, getLunghezza(piano, 0) / 100 passed to calc_DH, is added to the branch's
                // own Hct. val is assigned rather than summed, so if several branches match, the
                // last one wins.
                csiObject[] dtlist = component.getObjects((int)csiClass.DiramazioneTerm, "Origine", this.getLinkName());
                if (!Equals(dtlist, null))
                {
                    foreach (csiDiramazioneTermico dt in dtlist)
                    {
                        if (dt.getNomePiano().Equals(end.getNomePiano()))
                        {
                            double dh_ = 0;
                            csiPiano piano = (csiPiano)component.getObject((int)csiClass.Floor, "Nome", end.getNomePiano());
                            if (!Equals(piano, null))
                            {
                                dh_ = this.getLunghezza(piano, 0);
                            }
                            val = calc_DH(dh_ / 100.0);
                            val += dt.getImpiantoProperty(Name, dir, end);
                        }
                    }

                }
            }
            else if (Name.Equals("Hct") && dir < 0)
            {
                // Same computation as the dir > 0 case; a missing floor leaves dh_ at 0, so only
                // the localized share scaled by K = 0 counts, which is 0.
                csiObject[] dtlist = component.getObjects((int)csiClass.DiramazioneTerm, "Origine", this.getLinkName());
                if (!Equals(dtlist, null))
                {
                    foreach (csiDiramazioneTermico dt in dtlist)
                    {
                        if (dt.getNomePiano().Equals(end.getNomePiano()))
                        {
                            double dh_ = 0;
                            csiPiano piano = (csiPiano)component.getObject((int)csiClass.Floor, "Nome", end.getNomePiano());
                            if (!Equals(piano, null))
                            {
                                dh_ = this.getLunghezza(piano, 0);
                            }
                            val = calc_DH(dh_ / 100.0);
                            val += dt.getImpiantoProperty(Name, dir, end);
                        }
                    }
                }
            }

            // The debug log is written only for a positive result.
            if (val > 0) component.addLog(this.getLinkName() + ": " + val.ToString("0.##"), (int)csiLogStatus.debug);

            return val;
        }


        public override ICsiElementoImpianto getImpiantoNext()
        {
            // The next element is the branch with this riser as Origine and the same Tipo;
            // getImpiantoPrevious looks instead for Recapito.
            return (ICsiElementoImpianto)component.getObject((int)csiClass.DiramazioneTerm, "Origine", this.getLinkName(), "Tipo", this.Tipo);
        }


        public override ICsiElementoImpianto getImpiantoPrevious()
        {
            return (ICsiElementoImpianto)component.getObject((int)csiClass.DiramazioneTerm, "Recapito", this.getLinkName(), "Tipo", this.Tipo);
        }



        /// <summary>
        ///<see cref="ICsiElementoImpianto.getNomePiano"/>
        /// </summary>
        /// <returns>
        /// <see cref="ICsiElementoImpianto.getNomePiano"/>
        /// </returns>
        public override string getNomePiano()
        {
            return "";
        }

        public csiEdificio getEdificio()
        {
            // The building is object index 1 of the Building class; calcQpPiano reads the floor
            // heights from it.
            return (csiEdificio)component.getObject((int)csiClass.Building /*Edificio*/, 1);
        }

        /// <summary>
        /// Aggiorna le diramazioni quando la montante termico è spostata
        /// </summary>
        /// <param name="mode"> <see cref="csiDrawMode"/></param>
        /// <returns>
        /// </returns>
        public bool updateDiramazioni(csiDrawMode mode)
        {
            point3D organgePt = null;
            point3D destPt = null;

            int OT_diramazione = (int)csiClass.DiramazioneTerm;
            bool upd = false;

            // Scans every branch row from 1 to the count. A branch whose Origine is this riser and
            // that has coordinates is rewritten with just two points, so any intermediate vertices
            // are dropped before expandVertex runs and the branch is redrawn.
            for (int i = 1; i <= component.getDataCount(OT_diramazione); i++) {
                bool bIsNext = false;

                csiFlowSegment dt = (csiFlowSegment)this.component.getObject(OT_diramazione, i, false);
                dt.loadCoords(mode.drawmode);
                const int orangeInd = 0;
                const int destInd = 1;
                if (dt.Origine.Equals(this.getLinkName()) && !Equals(dt.coords, null))
                {
                    csiRifInfo rif = dt.getRif(this);
                    // The start point is the riser position minus the branch's reference offset; a
                    // riser at (30, 0) with rif (5, 2) gives (25, -2), and the end point stays the
                    // branch's last point.
                    organgePt = new point3D(this.getX(mode.drawmode) - rif.x, this.getY(mode.drawmode) - rif.y);
                    destPt = new point3D(dt.coords[dt.coords.Length - 1].x, dt.coords[dt.coords.Length - 1].y);
                    bIsNext = true;
                }


                if (bIsNext)
                {
                    dt.coords = new point3D[2];
                    dt.coords[orangeInd] = organgePt;
                    dt.coords[destInd] = destPt;
                    dt.saveCoords(mode.drawmode, dt.coords);
                    csiRappresentazioneMultiLinea.expandVertex(dt);
                    dt.redraw(mode);
                    upd = true;
                }

            }

            // Returns true if at least one branch was rewritten.
            return upd;
        }

        public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            // UpdateDraw is set only when updateEstremi reports that it moved branch ends from
            // fromPt to toPt.
            if(updateEstremi(this.component, mode, (int)csiClass.DiramazioneTerm, this, fromPt, toPt))
            {
                UpdateDraw = true;
            }
        }



        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape2D shape = base.getShape2D(mode, rif);
            // Tipo "mandata/ritorno" is drawn grey and "mandata" red; any other value, "ritorno"
            // included, is drawn blue and dashed.
            if (this.Tipo.Equals(_ListofTipo[0]))
            {
                csiColor c = new csiColor();
                c.setByName("Grigio");
                shape.color = c;
            }
            else if (this.Tipo.Equals(_ListofTipo[1]))
            {
                csiColor c = new csiColor();
                c.setByName("Rosso");
                shape.color = c;
            }
            else
            {
                csiColor c = new csiColor();
                c.setByName("Blu");
                shape.color = c;
                shape.setPenStyle(PenStyle.dash);
            }
            return shape;
        }

        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            // Same colour rule as the 2D shape, but with no dashed pen.
            csiShape3D shape = base.getShape3D(mode, rif);
            if (this.Tipo.Equals(_ListofTipo[0]))
            {
                csiColor c = new csiColor();
                c.setByName("Grigio");
                shape.color = c;
            }
            else if (this.Tipo.Equals(_ListofTipo[1]))
            {
                csiColor c = new csiColor();
                c.setByName("Rosso");
                shape.color = c;
            }
            else
            {
                csiColor c = new csiColor();
                c.setByName("Blu");
                shape.color = c;
            }
            return shape;
        }
        public override csiVerifica getVerifica(int mode)
        {
            csiVerificaIdraulica v = new csiVerificaIdraulica();
            // A limit resolved as 0 or less turns its check off. The tests run in order (zero
            // flow, velocity, unit loss), the first failure sets the status, and the status is
            // also saved in the "Verifica" variable.
            double maxvel = csiParser.resolveD(this.component, "ImpiantoTermico.Vmax_dir");
            double rmax_dir_a_m = csiParser.resolveD(this.component, "ImpiantoTermico.rmax_dir");
            if (this.G == 0)
            {
                v.bResult = false;
                v.status = "Portata nulla";
            }
            else if (maxvel > 0 && this.V > maxvel)
            {
                v.bResult = false;
                v.status = "Velocità fuori limite " + this.V.ToString("0.##") + ">" + maxvel.ToString("0.##");
            }
            else if (rmax_dir_a_m > 0 && this.DH_m > rmax_dir_a_m)
            {
                v.bResult = false;
                v.status = "Perdita distribuita unitaria fuori limite " + DH_m.ToString("0.##") + ">" + rmax_dir_a_m.ToString("0.##");
            }
            else
            {
                v.bResult = true;
                v.status = "Verifica soddisfatta";
            }
            this.setVar("Verifica", v.status);
            return v;
        }

        /// <summary>
        /// Calcola la portata delle diramazioni ai piani con quota maggiore o uguale a quella data
        /// </summary>
        /// <param name="quota_pc">Quota del piano</param>
        /// <returns>
        /// </returns>
        public double calcQi(double quota_pc)
        {
            double val = 0;

            //Portata piano in arrivo
            csiObject[] dtlist = component.getObjects((int)csiClass.DiramazioneTerm, "Origine", this.getLinkName());

            // No branches leaving this riser gives a flow of 0.
            if (Equals(dtlist, null) || dtlist.Length == 0) return 0;

            // Branches whose floor is not found are skipped. For branches at heights 0, 300 and
            // 600 with G of 100, 120 and 80, calcQi(300) returns 200.
            foreach (csiDiramazioneTermico dt in dtlist)
            {
                csiPiano piano = (csiPiano)component.getObject((int)csiClass.Floor, "Nome", dt.getNomePiano());
                //Portata per il piano
                if (!Equals(piano, null) && piano.quota_pc >= quota_pc)
                {
                    //portata in arrivo
                    val += dt.G;
                }

            }
            return val;
        }

        /// <summary>
        /// Calcola le perdite di carico della montante su un tratto di lunghezza L
        /// </summary>
        /// <param name="L">Lunghezza del tratto</param>
        /// <returns>
        /// </returns>
        public double calc_DH(double L)
        {
            // K is the share of L in the total length (geometric length plus La), and both the
            // distributed and the localized loss are scaled by it. With length 10, La 2 and L 3, K
            // = 0.25, so DH_m = 0.2 gives 0.6 plus a quarter of the localized loss. A zero total
            // length makes K Infinity or NaN under double division.
            double lunghezza = this.getLunghezza(0) + this.La;
            double K = L / lunghezza;
            return this.DH_m * lunghezza * K  //Perdita a metro
                +(this.calc_DHa()+this.DHLoc + this.calc_csiLoc(csiLoc)) * K; // Perdita localizzata;
        }

        /// <summary>
        /// Calcola la perdita di carico localizzata dato il coefficiente
        /// </summary>
        /// <param name="csi">Coefficiente di perdita localizzata</param>
        /// <returns>
        /// </returns>
        public double calc_csiLoc(double csi)
        {
            // Uses the value of H2O.ro at the riser's T and the stored V; for example csi 2,
            // H2O.ro 1000 and V 1 give 2000 / 19.62, about 101.9.
            double ro = H2O.ro(T);
            return csi * ro * V * V / (2.0 * 9.81);
        }


        /// <summary>
        /// Calcola la perdita di carico nei radiatori della montante
        /// </summary>
        /// <returns>
        /// </returns>
        public double calc_DHa()
        {
            double csiLoc = 0;
            double DHLoc = 0;
            // Adds up csiLoc and DHLoc of the LogDt objects whose TipoPos is
            // "ColonnaMontanteTermico" and whose NomePos is this Nome. The summed csi is then
            // converted with this riser's V and T. These locals hide the properties of the same
            // name.
            csiObject[] list = component.getObjects((int)csiClass.LogDt,"TipoPos", "ColonnaMontanteTermico", "NomePos", this.Nome, false);
            if (!Equals(list, null))
            {
                foreach (csiObject o in list)
                {
                    csiLoc += o.getVarD("csiLoc");
                    DHLoc += o.getVarD("DHLoc");
                }
            }
            return DHLoc + this.calc_csiLoc(csiLoc);
        }
        /// <summary>
        /// Calcola le perdite di carico a un piano
        /// </summary>
        /// <param name="quota_pc">Quota del piano</param>
        /// <returns>
        /// </returns>
        public double calcQpPiano(double quota_pc)
        {
            double val = 0;
            // A Kcw of 0 is replaced by 1.
            double Ki = this.getTipologia().getParameter("Kcw");
            if (Ki == 0) Ki = 1;

            double[] quote = this.getEdificio().getQuotePiani();
            if (Equals(quote, null)) return val;
            // Walks the floor heights from index 1, stops at the first height above quota_pc, and
            // adds calc_DH of each height difference divided by 100. For heights {0, 300, 600} and
            // quota 300, only the first step, calc_DH(3), is added.
            for (int i = 1; i < quote.Length; i++)
            {
                if (quote[i] > quota_pc)
                    break;
                double Gi = this.calcQi(quote[i]);
                libf_QBianche.calcJ(this.diametro / 1000.0, Ki / 1000.0, Gi / 1000.0);
                //Perdite nel tratto i escluse localizzate
                double dh_ = Math.Abs(quote[i] - quote[i - 1]);
                double DHi = this.calc_DH(dh_ / 100.0);
                val += DHi;
            }
            // DHLoc is subtracted once from the total, although each calc_DH call added its
            // K-scaled share of it.
            return val - this.DHLoc;
        }

        #region Proprietà

        /// <summary>
        /// Portata circolante [l/h]
        /// </summary>
        [SdM(uSdM.litri_h, uSdM.litri_h)]
        [DisplayName("Portata"),
        Description("Portata circolante"),
        Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double G
        {
            // Read-only here; the value is written through setVar("G"), as initResult does.
            get
            {
                return this.getVarD("G");
            }

        }


        /// <summary>
        /// Temperatura [°C]
        /// </summary>
        [SdM(uSdM.gradoc, uSdM.gradoc)]
        [DisplayName("Temperatura media"),
        Description("Temperatura"),
        Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double T
        {
            get
            {
                return this.getVarD("T");
            }

        }

        /// <summary>
        /// Lunghezza Aggiuntiva [m]
        /// </summary>
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza aggiuntiva"),
        Description("Lunghezza aggiuntiva per il calcolo delle perdite di carico"),
        Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double La
        {
            // Added to the geometric length in calc_DH, so a larger La lowers K for a given L.
            get
            {
                return this.getVarD("La");
            }
            set
            {
                this.setVar("La", value);
            }
        }

        /// <summary>
        ///Coefficiente di perdita localizzata 
        /// </summary>
        [DisplayName("Coeff. perdita localizzata"),
        Description("Coefficiente di perdita localizzata\r\nL'effettiva perdita verrà calcolata con la formula H=csiLoc*V^2/2g"),
        Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double csiLoc
        {
            // Used by calc_DH through calc_csiLoc, and shown in the tooltip when positive.
            get
            {
                return this.getVarD("csiLoc");
            }
            set
            {
                this.setVar("csiLoc", value);
            }
        }


        /// <summary>
        /// Perdita di carico localizzata assoluta [kPa]
        /// </summary>
        [SdM(uSdM.kPa, uSdM.kPa)]
        [DisplayName("Perdita localizzata"),
        Description("Perdite di carico localizzate assoluta"),
        Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DHLoc
        {
            // Added in full inside calc_DH before scaling by K, and subtracted once by
            // calcQpPiano.
            get
            {
                return this.getVarD("DHLoc");
            }
            set
            {
                this.setVar("DHLoc", value);
            }
        }

        /// <summary>
        /// Perdite unitarie a metro (kPa/m)
        /// </summary>
        [SdM(uSdM.kPa, uSdM.kPa)]
        [DisplayName("Perdita di carico a metro"),
        Description("Perdita di carico totale a metro nella montante"),
        Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DH_m
        {
            // Multiplied by the total length in calc_DH, and compared with
            // ImpiantoTermico.rmax_dir in getVerifica.
            get
            {
                return this.getVarD("DH_m");
            }
        }

        /// <summary>
        ///  Perdita di carico totale nella montante [kPa]
        /// </summary>
        [SdM(uSdM.kPa, uSdM.kPa)]
        [DisplayName("Perdita di carico"),
        Description("Perdita di carico totale nella montante"),
        Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DH
        {
            // Shown in the tooltip when G is positive, and reset to 0 by initResult.
            get
            {
                return this.getVarD("DH");
            }
        }


        #endregion
    }
}
