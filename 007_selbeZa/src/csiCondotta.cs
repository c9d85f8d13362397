/*
 * Models a pipe object in a network drawing, built on the pressurised-pipe base class, and changes
 * its tooltip, hidden properties, commands and table columns by file extension ("idrosan", "dep",
 * "acq", "prfacq" or other). init sets the instance flag bImpianti, which getCommands reads, and
 * fills static origin and recipient lists on csiEMTrasporto that every instance shares. Context
 * actions set start and end elevations from the terrain, create a branch by splitting this pipe
 * near a picked point, and show simulation tables. Other members fill profile points, run the
 * velocity and pressure check against limits from the parser, derive head loss and velocity from a
 * given flow, and import or export pipes as semicolon-separated text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using System.Globalization;

namespace selbeZa
{
    public class csiCondotta : csiCondottaPressione, ISimulationObject
    {
        /// <summary>
        /// Shared by every instance. When true, getCommands also adds the "Grafici" and "Tabelle"
        /// commands. Nothing in this class sets it.
        /// </summary>
        public static Boolean bCheckFlagSimul = false;

        /// <summary>
        /// Does not run init, so bImpianti and the shared origin and recipient lists are left as
        /// they are. add uses this constructor and then calls createDataRow and setDefault itself.
        /// </summary>
        public csiCondotta(csiComponent component) : base(component)
        {

        }

        /// <summary>
        /// Binds the object to an existing index and always runs init.
        /// </summary>
        public csiCondotta(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        
        /// <summary>
        /// Passing false defers init, so bImpianti stays unset until init is called.
        /// </summary>
        public csiCondotta(csiComponent component, int index, Boolean bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void init()
        {
            base.init();
            // bImpianti is true for every extension except "acq" and "prfacq". getCommands uses it
            // to choose between adding table commands and removing layout commands.
            bImpianti = (!getExt().Equals("acq")) && (!getExt().Equals("prfacq"));
            // The non-short-circuit | means the "Acquedotto.usaNodi" setting is resolved even when
            // bImpianti is already true.
            if (bImpianti | csiParser.resolveB(component, "Acquedotto.usaNodi"))
            {
                // These lists are static on csiEMTrasporto, so each init overwrites them for all
                // pipes with the link names of the origin and recipient types.
                csiEMTrasporto._ListofOrigini = component.fillLinkNameList(getTipiOrigine().ToArray(), true);
                csiEMTrasporto._ListofRecapiti = component.fillLinkNameList(getTipiRecapito().ToArray(), true);
            }
        }

        public override void setDefault()
        {
            // Order matters: first the base defaults, then the values of the template object of
            // the same type, then a fresh name. Setting Nome last means the generated name is the
            // final value whatever the template holds.
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }

        //****************************
        //Proprietà della condotta
        //****************************
        #region "Parametri"
        [DisplayName("Coeff.Perdite localizzate")]
        [Description("Coefficiente di perdita localizzata")]
        [Category("D) Caratteristiche idrauliche")]
        public Double Kv
        {
            // Kept in the generic variable store under "Kv". setLocalQ writes it, and the "dep"
            // list columns show it.
            get { return getVarD("Kv"); }
            set { setVar("Kv", value); }
        }

        /// <summary>
        /// Flow in litres per second. A change to Qd makes invalidateCalc return true, so recalc
        /// clears the component's calculated flag.
        /// </summary>
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Portata distribuita")]
        [Category("V) Verifica")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public Double Qd
        {
            get { return getVarD("Qd"); }
            set { setVar("Qd", value); }
        }
        #endregion

        //---------------------
        // FUNZIONI SISTEMA
        //---------------------
        #region "General funcs"
        public override string objectName()
        {
            return "Condotta";
        }

        public override string objectListName()
        {
            return "Condotte";
        }

        public override int csiType()
        {
            return 124;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            // Each extension builds its own text. For extensions other than "idrosan" and "dep",
            // draw modes other than 0, 2 and 10 return this empty string.
            string strRet = "";
            csiTipologia tipologia = getTipologia();
            if (getExt() == "idrosan")
            {
                strRet = "Condotta " + Nome + "\r\n";
                strRet += tipologia.Nome;
                strRet += "\r\n" + Origine + "-->" + Recapito;
                // Head loss per metre of calculated length, scaled by 1000 and rounded. For
                // example, DH 0.5 over 250 m gives 2. Since this is double division, a zero length
                // gives infinity or NaN rather than an exception.
                double Jm = Math.Round(Math.Abs(DH * 1000f / lunghezza_calc), 0);
                strRet = strRet + "\r\nQ=" + Qo.ToString("0.##") + " l/s V=" + V.ToString("0.##") + " m/s DH=" + DH.ToString("0.##") + " mmca/m=" + Jm.ToString("0");
            }
            else if (getExt() == "dep")
            {
                strRet = "Condotta " + Nome + "\r\n";
                if (!tipologia.Nome.Equals("")) strRet = strRet + tipologia.Nome + "\r\n";
                // Converts l/s to m³/h: 10 l/s × 3600 / 1000 = 36.
                strRet = strRet + "Qo=" + ((Qo * 3600f) / 1000f).ToString("0") + " mc/h\r\n";
            }
            else
            {
                // Name, endpoints (only when nodes are used), disabled state, tags and type come
                // first. The remaining lines then depend on the view name.
                if (mode.drawmode == 0 || mode.drawmode == 2 || mode.drawmode == 10)
                {
                    strRet += "Condotta " + Nome;
                    if (csiParser.resolveB(component, "Acquedotto.usaNodi"))
                        strRet += "\r\n" + Origine + "-->" + Recapito;
                    if (Disabilitato) strRet += " (disabilitata)";
                    if (!Tags.Equals("")) strRet += " [" + Tags + "]";
                    if (!tipologia.Nome.Equals(""))
                    {
                        strRet = strRet + "\r\n" + tipologia.Nome;
                        if (!tipologia.Descrizione.Equals(tipologia.Nome))
                            strRet = strRet + "\r\n" + tipologia.Descrizione;
                    }
                    else
                        strRet += "\r\nTipologia non assegnata!";
                    // Outside the "Verifica idraulica" view the drawn length is shown. Inside it,
                    // the hydraulic results below replace it.
                    if (!mode.viewmodeName.Equals("Verifica idraulica"))
                        strRet += "\r\nL=" + Lunghezza.ToString("0.##") + " m";
                    if (mode.viewmodeName.Equals("Verifica idraulica"))
                    {
                        if (!Link.Equals("")) strRet += " [#" + Link + "]";
                        strRet += "\r\n" + diametro.ToString() + " mm " + "Lcalc=" + lunghezza_calc.ToString("0.##") + " m";
                        strRet = strRet + "\r\nDH=" + DH.ToString("0.##") + " m";
                        strRet += "\r\nQ=" + Qo.ToString("0.##") + " l/s v=" + V.ToString("0.##") + " m/s P=[" + Pmin.ToString("0.##") + "|" + Pmax.ToString("0.##") + "] mca";
                        // The placeholder status written by getVerificaIdraulica when checks are
                        // disabled is left out of the tooltip.
                        if (!VerificaIdraulica.Equals("Verifica non disponibile"))
                            strRet += "\r\n" + VerificaIdraulica;
                    }
                    // View names containing "Real" append name, tags, type and flow to the text
                    // already built.
                    if (mode.viewmodeName.Contains("Real"))
                    {
                        strRet += "Condotta " + Nome;
                        if (!Tags.Equals("")) strRet += " [" + Tags + "]";
                        strRet += "\r\n" + Tipologia;
                        strRet += "\r\nQo=" + Qo.ToString("0.##") + " l/s";
                    }
                }
            }
            return strRet;
        }

        public override string[] getHideProperties()
        {
            // The base list is extended with coordinates and pressures, which are always hidden,
            // then with fields that depend on the extension. "acq" also hides Origine and Recapito
            // unless nodes are used.
            List<string> lstRet = new List<string>(base.getHideProperties());
            lstRet.AddRange(new string[] { "X", "Y", "Z", "pendenza_calc", "X2", "Y2" ,"Pmin","Pmax"});
            if (getExt().Equals("acq") || getExt().Equals("prfacq"))
            {
                if (!csiParser.resolveB(component, "Acquedotto.usaNodi"))
                    lstRet.AddRange(new string[] { "Origine", "Recapito" });
                lstRet.Add("Cs");
                lstRet.AddRange(new string[] { "XLog", "YLog", "ZLog", "CoordinateLog" });
            }
            if (getExt().Equals("prfacq"))
                lstRet.AddRange(new string[] { "VerificaIdraulica","lunghezza_calc", "K"});
            if (getExt().Equals("dep"))
                lstRet.AddRange(new string[] { "HIni", "HEnd", "Qd", "VerificaIdraulica",  "TipologiaScavo" });
            return lstRet.ToArray();
        }

        public override Boolean HasEtichette()
        {
            return true;
        }

        public override Double getDeltaZ()
        {
            try
            {
                // If resolving the "Acquedotto.deltaZ" setting throws for any reason, the
                // exception is swallowed and the base value is returned.
                return csiParser.resolveD(component, "Acquedotto.deltaZ");
            }
            catch { }
            return base.getDeltaZ();
        }

        public override Boolean canLoadExternalData(int mode)
        {
            return true;
        }

        public override Boolean canSaveExternalData(int mode)
        {
            return true;
        }

        public override object getDefaultClass(string tipo)
        {
            if (tipo.Equals("Tipologia"))
                return "Materiali.tubazioni";
            return base.getDefaultClass(tipo);
        }

        public override Boolean invalidateCalc(string name)
        {
            // Only a change to "Tipologia" or "Qd" counts as invalidating the calculation, as
            // listed in the semicolon-separated string.
            if (ExtStrings.existsString(name, "Tipologia;Qd")) return true;
            return false;
        }

        public override Boolean recalc(string name)
        {
            // The base recalc always runs first. The component's calculated flag is then cleared
            // only if it was set and the changed name is one of the invalidating fields. The
            // method returns true in every case.
            base.recalc(name);
            if (component.bCalculate && invalidateCalc(name))
                component.bCalculate = false;
            return true;
        }

        public override void copyFrom(csiObject csiObj)
        {
            csiCondotta cond;
            base.copyFrom(csiObj);
            // The as-cast gives null for an object of another class, and reading Qd then throws,
            // so the source must be a csiCondotta.
            cond = csiObj as csiCondotta;
            Qd = cond.Qd;
        }

        #endregion

        //---------------------

        public override string[] getNewObjectList(int drawmode)
        {
            List<string> lstRet = new List<string>();

            // These three creation modes are always offered. With csiTaskManager.isEI(), draw mode
            // 0 adds the two polyline modes, and any other draw mode returns null instead of a
            // list.
            lstRet.AddRange(new string[]{"Crea con quota iniziale e pendenza",
                "Crea con quota iniziale e finale",
                "Crea parallela al terreno"});
            if (csiTaskManager.isEI())
            {
                if (drawmode == 0)
                    lstRet.AddRange(new string[] { "Crea da polilinee",
                    "Crea da polilinee 3D"});
                else
                    return null;
            }
               
            return lstRet.ToArray();
        }

        public override string[] getTemaProperties()
        {
            return new string[] { "(non assegnato)", "ID", "diametro", "DH", "Qo", "lunghezza_calc", "Lunghezza", "V" };
        }

        public override string[] getConfigurationParametersForModify()
        {
            return new string[] { "lunghezza_calc" };
        }

        public override string[] getConfigurationParametersForCompare()
        {
            return new string[] { "Qo" };
        }

        public override string[] getProperties(int mode)
        {
            if (mode == 0)
                return new string[] { "diametro", "Lunghezza" };
            return null;
        }

        //**************************************************
        //Genererazione dei comandi di contesto delle entità
        //**************************************************
        #region "Comandi"
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Starts from the base commands, or from an empty dictionary if the base returns null.
            // Dictionary.Add throws if a title is already present.
            Dictionary<string, csiActionCommand> actions = base.getCommands();
            if (object.Equals(actions, null))
                actions = new Dictionary<string, csiActionCommand>();
            // bImpianti is false only for "acq" and "prfacq" (see init). Those get list and table
            // commands. All other extensions instead lose the movement, profile, section and
            // elevation commands inherited from the base.
            if (!bImpianti)
            {
                csiActionCommand ac = new csiActionCommand(component, this);
                ac.cmd = 1;
                ac.bRO = true;
                ac.ot_type = csiType();
                ac.objID = ID;
                // Modes 1 and 2 are read back by checkActionCommand to choose the columns of the
                // "Geometria" and "Verifiche" tables.
                ac.mode = 1;
                ac.title = "Geometria";
                ac.menu_group = "Tabelle";
                ac.icon = 1104;
                ac.bDataListView = true;
                ac.bListAction = true;
                ac.bNoObjAction = true;
                actions.Add(ac.title, ac);

                if (getExt().Equals("acq"))
                {
                    ac = new csiActionCommand(component, this);
                    ac.cmd = 1;
                    ac.bRO = true;
                    ac.ot_type = csiType();
                    ac.objID = ID;
                    ac.mode = 2;
                    ac.title = "Verifiche";
                    ac.menu_group = "Tabelle";
                    ac.icon = 1105;
                    ac.bDataListView = true;
                    ac.bListAction = true;
                    ac.bNoObjAction = true;
                    actions.Add(ac.title, ac);
                }

                if (bCheckFlagSimul)
                {
                    ac = new csiActionCommand(component, this);
                    ac.cmd = 12;
                    ac.ot_type = csiType();
                    ac.objID = ID;
                    ac.title = "Grafici";
                    ac.icon = 250;
                    ac.bDataEditView = true;
                    ac.bDataListView = true;
                    actions.Add(ac.title, ac);

                    ac = new csiActionCommand(component, this);
                    // The number is taken from the current dictionary size. For example, with five
                    // commands already present this one becomes 6, so the numbering depends on how
                    // many commands the base and earlier branches added.
                    ac.cmd = actions.Count + 1;
                    ac.bSend2obj = true;
                    ac.title = "Tabelle";
                    ac.icon = 267;
                    ac.bDataEditView = true;
                    ac.bDataListView = true;
                    actions.Add(ac.title, ac);
                }

                ac = new csiActionCommand(component, this);
                ac.bSend2obj = true;
                ac.cmd = actions.Count + 1;
                ac.ot_type = csiType();
                ac.title = "Crea derivazione";
                ac.icon = 1104;
                ac.bRefreshView = false;
                ac.bCADView = true;
                actions.Add(ac.title, ac);
            }
            else
            {
                if (actions.ContainsKey("Sposta su")) actions.Remove("Sposta su");
                if (actions.ContainsKey("Sposta giù")) actions.Remove("Sposta giù");

                if (actions.ContainsKey("Disegna profilo")) actions.Remove("Disegna profilo");
                if (actions.ContainsKey("Sezione trasversale")) actions.Remove("Sezione trasversale");

                if (actions.ContainsKey("Allinea al precedente")) actions.Remove("Allinea al precedente");
                if (actions.ContainsKey("Assegna quota iniziale e finale")) actions.Remove("Assegna quota iniziale e finale");

                if (actions.ContainsKey("Visualizza elementi interni")) actions.Remove("Visualizza elementi interni");
                if (actions.ContainsKey("Inserisci PozzettoAcquedotto")) actions.Remove("Inserisci PozzettoAcquedotto");
            }
            return actions;
        }

        public override Boolean ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Rebuilds the command set and maps the numeric action back to its title. Dispatch
            // below is by title prefix or substring, so titles must stay in step with getCommands.
            string cmd = component.getCommandKey(getCommands(), action);
            if (cmd.StartsWith("Assegna"))
            {
                string str;
                double Q1 = 0f;
                double Q2 = 0f;
                double diam = 0f;
                // Coordinates are loaded lazily, and the terrain is shared through a static field,
                // taken from the parent only when still null.
                if (object.Equals(coords, null)) coords = loadCoords(0);
                if (object.Equals(csiEMTrasporto.territorio, null)) csiEMTrasporto.territorio = (csiTerritorio)getParent();
                Q1 = csiEMTrasporto.territorio.getZ(coords[0].x, coords[0].y, uSdM.m, false);
                Q2 = csiEMTrasporto.territorio.getZ(coords[coords.Length - 1].x, coords[coords.Length - 1].y, uSdM.m, false);
                // Diameter in millimetres converted to metres and rounded to two decimals, for
                // example 200 becomes 0.2.
                diam = Math.Round(((double)(diametro) / 1000f), 2);
                // Suggested cover depth at each end: terrain elevation minus vertex elevation
                // minus diameter. For example, terrain 105, vertex 103 and diameter 0.2 give 1.8.
                Q1 = Q1 - coords[0].z - diam;
                Q2 = Q2 - coords[coords.Length - 1].z - diam;
                str = Q1.ToString("0.##");
                str = csiActionCommand.getInputNumber(component, this, "Q iniziale", "", str, 0);
                // A null or empty answer to either prompt cancels the assignment but still reports
                // the action as handled.
                if (object.Equals(str, null) || str.Equals("")) return true;
                string str2 = Q2.ToString("0.##");
                str2 = csiActionCommand.getInputNumber(component, this, "Q finale", "", str2, 0);
                if (object.Equals(str2, null) || str2.Equals("")) return true;
                if (!str.Equals("") && !str2.Equals(""))
                {
                    Q1 = Convert.ToDouble(str);
                    Q2 = Convert.ToDouble(str2);
                    double Qt = csiEMTrasporto.territorio.getZ(coords[0].x, coords[0].y, uSdM.m, false);
                    // The new start elevation puts the pipe at depth Q1 plus its diameter below
                    // the terrain.
                    double Q = Qt - (Q1 + diam);
                    // Slope in percent from the two depths over the drawn length. For example,
                    // (1.8 − 2.3) / 50 × 100 = −1. It is set before recalcQuote so the
                    // recalculation receives it.
                    setVar("pendenza", ((Q1 - Q2) / (double)(Lunghezza)) * 100f);
                    coords[0].z = Q;
                    saveCoords(0, coords);
                    recalcQuote(Q);
                    // Only a sender whose runtime type is named edsCADView is redrawn, using its
                    // own draw mode.
                    if (sender.GetType().Name.Equals("edsCADView")) redraw(((IEdsCADView)sender).getCsiDrawMode());
                }
                return true;
            }

            if (cmd.StartsWith("Crea derivazione"))
            {
                point3D[] pts = csiActionCommand.getPolyline(component, sender, "inserisci derivazione dal punto di connessione:");
                // The branch polyline needs at least two points. Its first point is the connection
                // on this pipe.
                if (!object.Equals(pts, null) && pts.Length >= 2)
                {
                    // Tolerance in metres for treating the picked point as lying on an existing
                    // vertex.
                    const double _GAP = 1d; //m
                    point3D p3 = pts[0];
                    if (!object.Equals(p3, null))
                    {
                        coords = loadCoords(0);
                        csiDrawMode dm = ((IEdsCADView)sender).getCsiDrawMode();
                        csiProduct p = null;
                        // The nearest-vertex index below is 1-based, so coords[nPos − 1] is that
                        // vertex. An inner vertex within the gap splits the pipe there. A point
                        // farther than the gap splits at the nearest progressive instead.
                        double prog = 0d;
                        //calcolo il vertice più vicino a p3 nella condotta selezionata
                        int nPos = csiRappresentazioneMultiLinea.getNearestVertex(this, dm, Convert.ToDouble(p3.x), Convert.ToDouble(p3.y), false);
                        //calcolo la distanza del punto dal vertice
                        double distV = geometry.getDist(p3, coords[nPos - 1], true);
                        //se il punto è in mezzo allora splitto
                        if ((nPos > 1) && (nPos < coords.Length) && (distV <= _GAP))
                        {
                            //divido la condotta in 2
                            p = csiRappresentazioneMultiLinea.splitByVertex(this, dm, nPos);
                        }
                        else if (distV > _GAP)
                        {
                            //ricerco la progressiva vicina al punto p3
                            prog = csiRappresentazioneMultiLinea.getProgByPoint(this, dm, p3.x, p3.y, true);
                            // −100 is the value checked for as "no progressive found", in which
                            // case no split is attempted.
                            if (prog != -100f)
                            {
                                p = splitByProg(dm, prog, _GAP);
                                if (!object.Equals(p, null))
                                {
                                    p.coords = p.loadCoords(0);
                                    if (!object.Equals(p.coords, null))
                                    {
                                        // The branch is snapped to the first vertex of the new
                                        // downstream piece, and zeroing distV lets the creation
                                        // step below proceed.
                                        pts[0] = p.coords[0];
                                        distV = 0f;
                                    }
                                }
                            }
                        }

                        // Reached within the gap after a split, or at the first or last vertex
                        // without a split. Otherwise the user is told the branch cannot be
                        // created.
                        if (distV <= _GAP)
                        {
                            //se ho diviso la condotta...
                            if (!object.Equals(p, null))
                            {
                                // After a split, both this pipe and the new downstream piece are
                                // redrawn.
                                updateDivide((csiCondotta)p);
                                redraw();
                                p.redraw();
                            }
                            //creo la nuova condotta
                            csiCondotta _newcond = add(component, component.getNextName(csiType(), ""), pts);
                            // Which pipe is passed as downstream depends on the connection: the
                            // split piece if there was a split, this pipe at the first vertex, and
                            // null at the last vertex.
                            if (!object.Equals(_newcond, null))
                            {
                                //inserisco la derivazione
                                if (!object.Equals(p, null))
                                    updateDerivazione((csiCondotta)p, _newcond);
                                else if (nPos == 1)//inserisco la derivazione a monte
                                    updateDerivazione(this, _newcond);
                                else if (nPos == coords.Length)
                                    updateDerivazione(null, _newcond);
                                _newcond.redraw();
                            }
                        }
                        else
                            csiActionCommand.ShowMessage(component, this, "Impossibile creare l'immissione");
                    }
                }
                // The action is reported as handled even when no branch was created.
                return true;
            }
            // Substring match on the command title. It shows the Qo, V and DH simulation values of
            // this pipe in a data sheet.
            if (cmd.Contains("Tabelle"))
            {
                DataTable dt = getDataSimul();
                if (!object.Equals(dt, null))
                {
                    csiActionCommand.ShowDataSheet(component, this, "Simulazione " + getLinkName(), dt, null);
                }
                return true;
            }
            // Every other command falls through to the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        //Mi permette di specificare parametri per i comandi relativi ad una vista.
        //Importante: definire solo parametri di visualizzazione e non includere
        //campi calcolati dalle form di contesto
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only list commands with cmd 1 are adjusted. "dep" has a fixed column set, and the
            // other extensions choose columns by the mode set in getCommands.
            if (ac.cmd == 1)
            {
                if (getExt().Equals("dep"))
                {
                    ac.columns = "Nome;Origine;Recapito;Tipologia;lunghezza_calc;DH;Kv;Qo;V";
                }
                else if (ac.mode == 0)
                {
                    if (csiParser.resolveB(component, "Acquedotto.usaNodi"))
                        ac.columns = "Nome;Origine;Recapito;Tipologia;Lunghezza;Qini;Qend;pendenza;Stile;Tags";
                    else
                        ac.columns = "Nome;Tipologia;Lunghezza;Qini;Qend;pendenza;Stile;Tags;Disabilitato";
                }
                else if (ac.mode == 1)
                {
                    ac.columns = "Nome;Tipologia;Lunghezza;Qini;Qend;pendenza;Stile;Tags";
                }
                else if (ac.mode == 2)
                {
                    ac.columns = "Nome;Tipologia;lunghezza_calc;Qo;V;DH;Hini;Hend";
                }
            }
            return ac;
        }
        #endregion

        public override void fillDataPic(ref csiProfilo.dataPic pic, double prog)
        {
            // Uses the shared terrain, taking it from the component when it is still null.
            if (csiEMTrasporto.territorio == null)
                csiEMTrasporto.territorio = ((csiTerritorio)component.getTerritorio());
            pic.ptXY = getPointByProg(prog, false);
            if (!object.Equals(pic.ptXY, null))
                pic.ptXY.z = getQuotaProgetto(prog);
            pic.Qt = Math.Round(csiEMTrasporto.territorio.getZ(pic.ptXY.x, pic.ptXY.y, uSdM.m, false), 2);
            pic.Qfp = pic.ptXY.z;
            pic.link = new csiObjectLink(getLink());

            csiForma2D sez = getTipologia().Forma2D;

            // Without a cross-section shape only terrain elevation, design elevation and link are
            // filled.
            if (object.Equals(sez, null)) return;
            Double diam_int, prof_scavo, spessore;
            diam_int = 0d; prof_scavo = 0d; 
            spessore = sez.getSpessore(uSdM_L.m);

            if (!object.Equals(getTipologiaScavo(), null))
                prof_scavo = getTipologiaScavo().getParameter("sp_posa") / 100f;
            
            // Internal height counts only for circular and ovoid shapes. For others it stays 0, so
            // the levels below differ by wall thickness alone.
            if (sez.Tipo.StartsWith("Circolare") || (sez.Tipo.StartsWith("Ovoidale"))) diam_int=sez.getAltezzaNetta(uSdM_L.m);    

            Double ps = getQuotaProgetto(prog);
            
            // Levels are stacked downward from the design elevation. For example, 100 with wall
            // 0.02, diameter 0.3 and laying 0.1 gives 99.68, 99.66, an axis at 99.85 and a trench
            // bottom at 99.56. The earlier Qfp value is overwritten here.
            pic.Qcp = ps;                               
            pic.Qsc = pic.Qcp - spessore - diam_int;    
            pic.Qfp = pic.Qsc - spessore;                      
            pic.Qap = pic.Qcp - diam_int / 2d;         
            pic.Qfs = pic.Qfp - prof_scavo;             
        }

        //---------------------
        // FUNZIONI GRAFICI Simulazioni
        //---------------------
        #region "Riferimenti alle simulazioni"

        public virtual string[] getSimulationParameters()
        {
            // Names offered as chart list entries. getChartData maps chart modes 1–3 to Qo, V and
            // DH.
            return new string[] { "Qo", "V", "h" };
        }

        public override string[] getChartList()
        {
            return getSimulationParameters();
        }

        public override csiChartData getChartData(csiChartMode mode)
        {
            // Modes other than 1, 2 and 3 return null.
            csiChartData cd = null;
            if (mode.mode == 1)
            {
                cd = component.getSimulChartData(mode, this, "Qo");
            }
            else if (mode.mode == 2)
            {
                cd = component.getSimulChartData(mode, this, "V");
            }
            else if (mode.mode == 3)
            {
                cd = component.getSimulChartData(mode, this, "DH");
            }

            return cd;
        }

        public DataTable getDataSimul()
        {
            string[] vars = new string[] { "Qo", "V", "DH" };
            // The same three variables are plotted by getChartData and tabulated by the "Tabelle"
            // action.
            return component.getSimulDataTable(this, vars);
        }

        #endregion

        #region "Gestione Oggetti"
        public static csiCondotta add(csiComponent component, String Name, point3D[] coords)
        {
            // Uses the constructor that skips init, then creates the row and applies defaults
            // before naming.
            csiCondotta cond = new csiCondotta(component);
            cond.createDataRow();
            cond.setDefault();
            // The requested name is kept only if it is non-empty and no object of this type
            // already has it. Otherwise the name generated by setDefault stays. A null Name throws
            // here.
            if (!(Name.Equals("")) && (object.Equals(component.getObject(cond.csiType(), "Nome", Name), null)))
                cond.Nome = Name;
            // Coordinates are optional. The object is registered with the component in either
            // case.
            if (!object.Equals(coords, null)) cond.saveCoords(0, coords);
            component.addNewObject(cond);
            return cond;
        }
        #endregion

        public override csiVerificaIdraulica getVerificaIdraulica(int mode)
        {
            csiVerificaIdraulica ver = new csiVerificaIdraulica();
            // When checks are disabled, the placeholder status is stored so that the tooltip can
            // hide it.
            if (!csiParser.resolveB(component, "CalcoloReteAcquedotto.Verifiche"))
            {
                ver.bResult = false;
                ver.status = "Verifica non disponibile";
                setVarS("VerificaIdraulica", ver.status);
                return ver;
            }
            ver.V = V;
            // Limits are read from the calculation settings on every call and compared with this
            // pipe's own velocity and pressures.
            ver.Vmin = csiParser.resolveD(component, "CalcoloReteAcquedotto.Vmin");
            ver.Vmax = csiParser.resolveD(component, "CalcoloReteAcquedotto.Vmax");
            ver.Pmin = csiParser.resolveD(component, "CalcoloReteAcquedotto.Pmin");
            ver.Pmax = csiParser.resolveD(component, "CalcoloReteAcquedotto.Pmax");
            ver.bResult = true;
            ver.status = "Verifica soddisfatta";

            //verifica di velocità e pressioni
            bool bVel1, bVel2, bPre1, bPre2;
            bVel1 = ver.V < ver.Vmin;
            bVel2 = ver.V > ver.Vmax;
            bPre1 = Pmin < ver.Pmin;
            bPre2 = Pmax > ver.Pmax;

            if (bVel1 | bVel2 | bPre1 | bPre2)
                ver.bResult = false;
            // | binds tighter than &&, so this means "any velocity failure and any pressure
            // failure".
            if (bVel1 | bVel2 && (bPre1 | bPre2))
                ver.status = "Velocità e pressioni fuori limiti";
            else if (bVel1 & bVel2)
                ver.status = "Velocità fuori limiti";
            else if (bPre1 & bPre2)
                ver.status = "Pressioni fuori limiti";
            else if (ver.V < ver.Vmin)
                ver.status = "Velocità troppo bassa <" + ver.Vmin;
            else if (ver.V > ver.Vmax)
                ver.status = "Velocità troppo alta >" + ver.Vmax;
            else if (Pmin < ver.Pmin)
                ver.status = "Pressioni insufficienti <" + ver.Pmin;
            else if (Pmax > ver.Pmax)
                ver.status = "Pressioni troppo alte >" + ver.Pmax;
            // The stored text is what the tooltip shows in the "Verifica idraulica" view.
            setVarS("VerificaIdraulica", ver.status);
            // The result is recomputed from the final text, so it is true only when no test
            // changed the status.
            ver.bResult=(ver.status=="Verifica soddisfatta");
            return ver;
        }

        public override csiVerifica getVerifica(int mode)
        {
            csiVerificaIdraulica verI = null;
            csiVerificaStatica verS = null;
            if (!object.Equals(verI, null) && !object.Equals(verS, null)) {
                verI.status = verI.status + " - " + verS.status;
                return verI;
            }
            else if (!object.Equals(verI, null)) return verI;
            else if (!object.Equals(verS, null)) return verS;
            return base.getVerifica(mode);
        }
        //****************************
        //funzione createFrom
        //****************************
        #region "CreateFrom"
        public void updateDivide(csiCondotta valle)
        {
            double lunghezzaTotale = this.getLunghezza(0) + valle.getLunghezza(0);
            double rapporto = this.getLunghezza(0) / lunghezzaTotale;
        }

        public void updateDerivazione(csiCondotta valle, csiCondotta derivazione)
        {
        }
        #endregion

        public void setLocalQ(double Q, double Kv)
        {
            // Qo is in l/s and is converted to m³/s below, and diametroInterno is converted from
            // mm to m.
            Qo = Q;
            // For example, a 100 mm internal diameter gives an area of about 0.007854 m², so 10
            // l/s gives V of about 1.27 m/s.
            double area_idr = (Math.PI * Math.Pow((diametroInterno / 1000f), 2f)) / 4f;
            sezCirc sic = new sezCirc("A", diametroInterno / 1000f, sezIdr.TipoFormulaPR.CW, K);
            this.Kv = Kv;
            // Head loss is the section's friction slope at this flow times the calculated length.
            // Kv is stored but does not enter this value.
            DH = (sic.getJ(Qo / 1000f) * lunghezza_calc);
            V = ((Qo / 1000f) / area_idr);
        }

        //****************************
        //funzioni loadCoordsFromXls
        //****************************
        #region "LoadCoordsFromXls"
        public override string getFilterImportData(int mode)
        {
            return "File di testo con condotte|*.csv;*.dat;*.txt";
        }

        public override Boolean loadExternalData(string filename)
        {
            string s;
            double Qini = 0d;

            // Import needs the component's terrain and returns false without it. The
            // "Acquedotto.Zini" setting is then used as the start elevation of every imported
            // pipe.
            csiEMTrasporto.territorio = (csiTerritorio)component.getTerritorio();
            if (object.Equals(csiEMTrasporto.territorio, null)) return false;
            Qini = csiParser.resolveD(component, "Acquedotto.Zini");


            StreamReader stsw = new StreamReader(filename);
            // The first line is always discarded as a header. The second "#" header written by
            // saveExternalData is skipped by the comment rule.
            s = stsw.ReadLine();
            s = stsw.ReadLine();
            while (!object.Equals(s, null))
            {
                // Whitespace-only lines and lines starting with "#" are skipped.
                if (s.Equals("") | s.Trim().Equals("") | (s[0] == '#'))
                {
                    s = stsw.ReadLine();
                    continue;
                }
                string[] sInfo = s.Split(';');
                // Lines with fewer than three fields are ignored without notice. The fields are
                // name, flat x,y list and type.
                if (sInfo.Length >= 3)
                {
                    // Takes an object by the same type number csiType returns and resets it with a
                    // new row and defaults.
                    csiCondotta tubaz = (csiCondotta)component.getObject(124, 0);
                    tubaz.createDataRow();
                    tubaz.setDefault();
                    tubaz.Nome = sInfo[0];
                    string[] sPts = sInfo[1].Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    // A coordinate list with an odd count or fewer than four numbers (two points)
                    // ends the whole import. Pipes already added remain, and the method still
                    // returns true.
                    if (sPts.Length < 4 || sPts.Length % 2 != 0)
                        break;
                    point3D[] coords = new point3D[sPts.Length / 2];
                    int nIt = 0;
                    for (int i = 1; i <= sPts.Length; i = i + 2)
                    {
                        // Values are parsed with the invariant culture and multiplied by 100, the
                        // inverse of the 0.01 scale on export. For example, "12.5,3" becomes
                        // (1250, 300).
                        coords[nIt] = new point3D(Convert.ToDouble(sPts[i - 1], CultureInfo.InvariantCulture) * 100f, Convert.ToDouble(sPts[i], CultureInfo.InvariantCulture) * 100f);
                        nIt++;
                    }
                    if (!object.Equals(coords, null)) tubaz.saveCoords(0, coords);
                    //assegno la tipologia
                    if (sInfo[2][0].Equals('?'))
                    {
                        //cerco la tipologia
                        csiTipologia tipoTubaz = findTipologia(sInfo[2].Substring(1));
                        // A type field starting with "?" is looked up by the text after the mark
                        // and is assigned only if found.
                        if (!object.Equals(tipoTubaz, null)) tubaz.setVar("Tipologia", tipoTubaz.Nome);
                    }
                    else
                    {
                        tubaz.setVar("Tipologia", sInfo[2]);
                    }
                    // A pipe left without a type gets the component's default type for this object
                    // type.
                    if (object.Equals(tubaz.Tipologia, null))
                        tubaz.setVar("Tipologia", component.getDefaultTipologia(tubaz.csiType()));
                    // Elevations are recalculated from the configured start elevation before the
                    // pipe is registered.
                    tubaz.recalcQuote(Qini);
                    component.addNewObject(tubaz);
                }
                s = stsw.ReadLine();
            }
            stsw.Close();
            return true;
        }
        #endregion

        //****************************
        //funzione saveCoords2Xls
        //****************************
        #region "saveCoords2"
        public override string getFilterExportData(int mode)
        {
            return "Condotte (Nome;Coords;Tipologia)|*.csv;*.dat;*.txt";
        }

        public override Boolean saveExternalData(string filename, string filter)
        {
            string sep = ";";

            // Writes two "#" header lines and then one line per pipe: name, flat x,y list and type
            // name, separated by ";".
            StreamWriter swOut = new StreamWriter(filename);
            swOut.WriteLine("#EvnoVo export from: " + component.getActiveFileName(0));
            swOut.WriteLine("#Nome;CoordsXY;Tipologia");
            // When getObjects returns null, only the header is written.
            csiObject[] subframes = component.getObjects(124);
            if (!object.Equals(subframes, null))
            {
                for (int i = 1; i <= subframes.Length; i++)
                {
                    csiCondotta tubaz = (csiCondotta)subframes[i - 1];
                    tubaz.coords = tubaz.loadCoords(0);
                    string sPts = "";
                    for (int j = 1; j <= tubaz.coords.Length; j++)
                    {
                        // Scaled by 0.01 and written with up to two decimals in the invariant
                        // culture. For example, (1250, 300) becomes "12.5,3", which
                        // loadExternalData reads back.
                        sPts += tubaz.coords[j - 1].toScale(0.01).x.ToString("0.##", CultureInfo.InvariantCulture) + "," + tubaz.coords[j - 1].toScale(0.01).y.ToString("0.##", CultureInfo.InvariantCulture);
                        // A comma joins values, but none is added after the last pair.
                        if (j < tubaz.coords.Length) sPts += ",";
                    }
                    swOut.WriteLine(tubaz.Nome + sep + sPts + sep + tubaz.getTipologia().Nome);
                }
            }
            swOut.Close();
            return true;
        }
        #endregion
    }
}
