/*
 * Models a sanitary fixture (WC, bidet, basin, appliance and so on) working in one of two modes
 * chosen by getExt(). "reflux" is drainage, using the discharge unit DU. "idrosan" is water
 * supply, using the load units UCf/UCc/UCfc and the pressures Pf/Pc. The library tables libf_QNere
 * and libf_QBianche give DU and the UC values from Tipo: at init when the stored values are zero,
 * and again through ExecuteAction → onChangeTipo whenever Tipo changes. Connections are drainage
 * or water branches that name this fixture's link name in their "Origine" or "Recapito". For
 * supply pressure, getImpiantoProperty walks those branches upstream to a source and subtracts the
 * summed DH, and getVerifica checks Pf/Pc against the plant's Pmin/Pmax.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Xml.Linq;

namespace selbeZa
{
    public class csiIdrosanitario : csiFlowTerminal, ICsiElementoImpianto
    {
        /// <summary>
        /// Passes index 0 to the base and does not call init(), so neither the type list nor the
        /// DU/UC defaults are set.
        /// </summary>
        public csiIdrosanitario(csiComponent component)
            : base(component, 0)
        {
        }

        public csiIdrosanitario(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public csiIdrosanitario(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            // New fixtures are named from the "S" prefix after copying the template object of this
            // type.
            Nome = component.getNextName(csiType(), "S");
        }

        public override void init()
        {
            base.init();
            // _ListofTipo is static on csiDistributionFlowElement, so every init() replaces
            // the list for all elements. Calling init() on another element type, such as a box,
            // swaps in that type's list.
            csiDistributionFlowElement._ListofTipo = new string[] { "WC 4lt", "WC 6lt", "WC 7.5lt", "WC 9lt", "Bidet", "Vasca", "Doccia", "Lavabo", "Lavello", "Lavatrice 6kg", "Lavatrice 12kg", "Lavastoviglie" };
            // Library defaults are applied only while the stored values are zero, so values
            // already set are kept. In supply mode, all three UC values must be zero before any is
            // recomputed.
            if (getExt().Equals("reflux") && DU == 0)
            {
                DU = libf_QNere.getDU(Tipo, getSistema());
            }
            if (getExt().Equals("idrosan") && UCf == 0 && UCc == 0 && UCfc == 0)
            {
                UCf = libf_QBianche.getUC(Tipo, (int)libf_QBianche.UCtype.UCf);
                UCc = libf_QBianche.getUC(Tipo, (int)libf_QBianche.UCtype.UCc);
                UCfc = libf_QBianche.getUC(Tipo, (int)libf_QBianche.UCtype.UCfc);
            }
        }

        public override string objectName()
        {
            return "Idrosanitario";
        }

        public override string objectListName()
        {
            return "Idrosanitari";
        }

        /// <summary>
        /// Compile-time copy of the value csiType() returns.
        /// </summary>
        public const int _csiType = (int)csiKey.TYPE_FLOW_IDROSANITARIO;
        public override int csiType()
        {
            return (int)csiKey.TYPE_FLOW_IDROSANITARIO;
        }

        public override int getIcon(int mode)
        {
            // "WC ..." types match by prefix and Lavatrice sizes by their 9-letter prefix. For
            // example, "WC 7.5lt" gives 1050 and "Lavatrice 12kg" gives 1070. An unknown Tipo also
            // gets the WC icon.
            if ((Tipo.Length >= 2 && Tipo.Substring(0, 2).Equals("WC"))) return 1050;
            if (Tipo.Equals("Bidet")) return 1046;
            if (Tipo.Equals("Vasca")) return 1049;
            if (Tipo.Equals("Doccia")) return 1048;
            if (Tipo.Equals("Lavabo")) return 1047;
            if (Tipo.Equals("Lavello")) return 1045;
            if (Tipo.Length >= 9 && Tipo.Substring(0, 9).Equals("Lavatrice")) return 1070;
            if (Tipo.Equals("Lavastoviglie")) return 1069;
            return 1050;
        }

        public override String[] getHideProperties()
        {
            List<String> lh = new List<String>(base.getHideProperties());
            lh.AddRange(new string[] { "rotX", "rotY", "Tipologia" });
            // Drainage fields show only in "reflux" mode and supply fields only in "idrosan" mode.
            // In any other mode, both groups are hidden.
            if (!getExt().Equals("reflux")) lh.AddRange(new string[] { "DU" });
            if (!getExt().Equals("idrosan")) lh.AddRange(new string[] { "UCf", "UCc", "UCfc", "Pf", "Pc", "Verifica" });
            // These three are taken out of the base list, so they stay visible even if the base
            // hides them.
            lh.Remove("XLog");
            lh.Remove("YLog");
            lh.Remove("rotZ");
            return lh.ToArray();
        }

        /// <summary>
        /// The link name is built from the compacted Tipo. Tipo "WC 6lt" with Nome "S3" gives
        /// "WC.S3". Branches find the fixture by this string, so a Tipo change that alters the
        /// compact form also alters the link name.
        /// </summary>
        public override string getLinkName()
        {
            return getTipoCompact() + "." + Nome;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            string tt = getTipoCompact() + "." + this.Nome;
            if (getExt().Equals("idrosan"))
            {
                tt = tt + "\r\nUCf=" + UCf.ToString("0.##");
                // Hot values appear only when the fixture has any hot load. For example, UCf 1,
                // UCc 0.75, Pf 12 and Pc 10 give "UCf=1 UCc=0.75 UCfc=…" and then "Pf=12 Pc=10
                // mca".
                if (UCc > 0 || UCfc > 0) tt = tt + " UCc=" + UCc.ToString("0.##") + " UCfc=" + UCfc.ToString("0.##");
                tt = tt + "\r\nPf=" + Pf.ToString("0.##");
                if (UCc > 0 || UCfc > 0) tt = tt + " Pc=" + Pc.ToString("0.##");
                tt = tt + " mca";
            }
            else if (getExt().Equals("reflux"))
            {
                tt = tt + "\r\nDU=" + DU.ToString("0.##");
            }
            return tt;
        }

        public override bool isRotation(string viewtype)
        {
            // The fixture can be rotated only in plan view.
            if (viewtype.Equals(csiView.TYPE_PLAN)) return true;
            return false;
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            if (mode == csiObject.checkMode.verify)
            {
                if (getExt().Equals("reflux"))
                {
                    // A drainage fixture passes verification only with DU non-zero and exactly one
                    // drainage branch starting from it. Other modes and checks go to the base
                    // class.
                    int numCollegamenti = getNumDiramazioniCollegate();

                    if (DU == 0)
                        return csiCheck.getFalse("Valore di DU pari a zero");
                    else if (numCollegamenti == 1)
                        return csiCheck.getTrue();
                    else if (numCollegamenti == 0)
                        return csiCheck.getFalse("Non ci sono diramazioni collegate");
                    else if (numCollegamenti > 1)
                        return csiCheck.getFalse("Ci sono più diramazioni collegate");
                    else
                        return csiCheck.getFalse("Errore interno");
                }
            }
            return base.getCheck(mode);
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // Throws InvalidCastException if the source is not a csiIdrosanitario. Only Tipo,
            // and DU in drainage mode, are copied here; the UC values are not.
            csiIdrosanitario csiObj2 = (csiIdrosanitario)csiObj;
            Tipo = csiObj2.Tipo;
            if (getExt().Equals("reflux"))
                DU = csiObj2.DU;
        }


        public override string getNewObjectName()
        {
            return "Crea WC";
        }

        public override string[] getNewObjectList(int drawmode)
        {
            return new string[] { "Crea bidet",
                                  "Crea lavabo",
                                  "Crea doccia",
                                  "Crea vasca",
                                  "Crea lavello",
                                  "Crea lavatrice",
                                  "Crea lavastoviglie"};
        }

        /// <summary>
        /// Only "DU" is recomputed from the library for the current Tipo and system; any other
        /// variable keeps the value passed in.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("DU"))
            {
                return libf_QNere.getDU(Tipo, getSistema());
            }
            return value;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == csiKey.CMD_DATAEDIT && ac.mode == csiKey.CMD_DATAEDIT_VIEW)
            {
                ac.columns = "Nome;Tipo;Piano;UCf;UCc;UCfc;Stile";
            }

            return ac;
        }

        public override bool ExecuteAction(Object sender, int action, int param1, int param2, string param3)
        {
            // A Tipo change is handled fully here, recomputing DU or the UC values. It returns
            // true without calling the base handler.
            if (action == csiKey.CMD_VARCHANGED && (param3.Equals("Tipo")))
            {
                onChangeTipo();
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }


        #region Metodi ausiliari

        /// <summary>
        /// Branch type that connects this fixture in its current mode, or 0 when the mode is
        /// neither.
        /// </summary>
        public int getLinkType()
        {
            if (getExt().Equals("reflux")) return csiKey.TYPE_FLOW_DIRAMAZIONE_FOGNARIA;
            if (getExt().Equals("idrosan")) return csiKey.TYPE_FLOW_DIRAMAZIONE_IDRICA;
            return 0;
        }

        /// <summary>
        /// Sets Tipo from keywords in the upper-cased tipologia description, and the first match
        /// wins. "WC" gives "WC 6lt" and "LAVAT" gives "Lavatrice 12kg". With no match, Tipo is
        /// left unchanged.
        /// </summary>
        public void setTipoByTipologia()
        {
            String des = getTipologia().Descrizione.ToUpper();
            if (des.Contains("WC"))
                this.Tipo = "WC 6lt";
            else if (des.Contains("BIDET"))
                this.Tipo = "Bidet";
            else if (des.Contains("VASCA"))
                this.Tipo = "Vasca";
            else if (des.Contains("DOCCIA"))
                this.Tipo = "Doccia";
            else if (des.Contains("LAVABO"))
                this.Tipo = "Lavabo";
            else if (des.Contains("LAVELLO"))
                this.Tipo = "Lavello";
            else if (des.Contains("LAVAT"))
                this.Tipo = "Lavatrice 12kg";
            else if (des.Contains("LAVAS"))
                this.Tipo = "Lavastoviglie";
        }

        /// <summary>
        /// Removes the capacity suffix from WC and washing-machine types. "WC 9lt" gives "WC" and
        /// "Lavatrice 6kg" gives "Lavatrice". Other types are returned as they are.
        /// </summary>
        public string getTipoCompact()
        {
            if (Tipo.StartsWith("WC")) return "WC";
            if (Tipo.StartsWith("Lavatrice")) return "Lavatrice";
            return Tipo;
        }

        #endregion

        #region Metodi ICsiElementoImpianto

        /// <summary>
        /// The next element is the drainage branch that starts at this fixture, and the previous
        /// one is the drainage branch that ends at it. Either may be null.
        /// </summary>
        public override ICsiElementoImpianto getImpiantoNext()
        {
            return (ICsiElementoImpianto)component.getObject(csiKey.TYPE_FLOW_DIRAMAZIONE_FOGNARIA, "Origine", getLinkName());
        }

        public override ICsiElementoImpianto getImpiantoPrevious()
        {
            return ((ICsiElementoImpianto)component.getObject(csiKey.TYPE_FLOW_DIRAMAZIONE_FOGNARIA, "Recapito", getLinkName()));
        }

        /// <summary>
        /// Gives hydraulic values only in "idrosan" mode. Any other mode or name returns 0. Hc and
        /// Pc also need UCc &gt; 0.
        /// </summary>
        public override double getImpiantoProperty(string Name, int dir = 0, ICsiElementoImpianto end = null)
        {
            double rv = 0;
            if (getExt().Equals("idrosan"))
            {
                if (Name.Equals("UCf"))
                {
                    return UCf;
                }
                else if (Name.Equals("UCc"))
                {
                    return UCc;
                }
                else if (Name.Equals("UCfc"))
                {
                    return UCfc;
                }
                else if (Name.Equals("Hf"))
                {
                    //Arriva fino al livello dei collettori di colonna montante
                    double dh = 0;
                    ICsiElementoImpianto e_next = null;
                    // Starts from the cold-water branch that delivers to this fixture, adds each
                    // branch's DH, and moves to its Origine until it reaches a riser, heat
                    // generator or supply well. A source of another type, or one whose object
                    // lookup fails, continues with the branch that delivers to that element. The
                    // result is 0 if the chain ends without a source.
                    csiDiramazioneIdrico d = (csiDiramazioneIdrico)component.getObject(csiKey.TYPE_FLOW_DIRAMAZIONE_IDRICA, "Recapito", getLinkName(), "Tipo", "acqua fredda");
                    while (d != null)
                    {
                        dh = dh + d.getImpiantoProperty("DH", dir, end);
                        e_next = d.getOrigine();
                        if (e_next != null)
                        {
                            if (e_next.csiType() == csiKey.TYPE_FLOW_COLONNA_MONTANTE)
                            {
                                csiColonnaMontante cm = (csiColonnaMontante)component.getObject(e_next.csiType(), "ID", e_next.getObjID().ToString());
                                if (cm != null)
                                {
                                    double z = 0;
                                    csiPiano piano = (csiPiano)getObjPiano();
                                    if (piano != null) z = piano.quota_pc;
                                    // Result is source head minus losses. With two branches of DH
                                    // 0.5 and 0.3 from a well of H 30, Hf = 30 - 0.8 = 29.2. A
                                    // riser supplies its head at this fixture's floor level, or at
                                    // level 0 when there is no floor.
                                    return cm.calcQpPiano(z) - dh;
                                }
                            }
                            else if (e_next.csiType() == csiKey.TYPE_GENERATORECALORE)
                            {
                                csiGeneratoreCalore gc = (csiGeneratoreCalore)component.getObject(e_next.csiType(), "ID", e_next.getObjID().ToString());
                                if (gc != null)
                                {                                    
                                    return gc.Pacs - dh;
                                }
                            }
                            else if (e_next.csiType() == csiKey.TYPE_POZZETTO_ACQUISIZIONE)
                            {
                                csiPozzettoAcquedotto pa = (csiPozzettoAcquedotto)component.getObject(e_next.csiType(), "ID", e_next.getObjID().ToString());
                                if (pa != null)
                                {
                                    return pa.H - dh;
                                }
                            }
                            d = (csiDiramazioneIdrico)component.getObject(csiKey.TYPE_FLOW_DIRAMAZIONE_IDRICA, "Recapito", e_next.getLinkName(), "Tipo", "acqua fredda");
                        }
                        else
                        {
                            break;
                        }
                    }
                    return 0;
                }
                else if (Name.Equals("Hc") && UCc > 0)
                {
                    double Ph = 0, dh = 0;
                    ICsiElementoImpianto e_next = null;
                    // The hot-water walk follows "acqua calda" branches and stops only at a heat
                    // generator. With Pacs 20, floor quota 3, Z 0.5 and losses 0.8, the result is
                    // 20 + 3 + 0.5 - 0.8 = 22.7. Without a floor it is Pacs - losses.
                    csiDiramazioneIdrico d = (csiDiramazioneIdrico)component.getObject(csiKey.TYPE_FLOW_DIRAMAZIONE_IDRICA, "Recapito", getLinkName(), "Tipo", "acqua calda");
                    while (d != null)
                    {
                        dh = dh + d.getImpiantoProperty("DH", dir, end);
                        e_next = d.getOrigine();
                        if (e_next == null) break;
                        if (e_next.csiType() == csiKey.TYPE_GENERATORECALORE)
                        {
                            csiGeneratoreCalore gc = (csiGeneratoreCalore)component.getObject(e_next.csiType(), "ID", e_next.getObjID().ToString());
                            if (gc != null)
                            {
                                Ph = gc.Pacs;
                                csiPiano piano = (csiPiano)getObjPiano();
                                if (piano != null) return Ph + piano.quota_pc + getZ(0) - dh;
                                return Ph - dh;
                            }
                        }
                        d = (csiDiramazioneIdrico)component.getObject(csiKey.TYPE_FLOW_DIRAMAZIONE_IDRICA, "Recapito", e_next.getLinkName(), "Tipo", "acqua calda");
                    }
                    return 0;
                }
                else if (Name.Equals("Pf"))
                {
                    // Pressure at the fixture is head minus its floor's quota_pc. For example, Hf
                    // 29.2 with quota 3 gives Pf 26.2. With no floor the result is 0, not the
                    // head.
                    double h = getImpiantoProperty("Hf", dir, end);
                    if (getObjPiano() != null) return h - getObjPiano().getVarD("quota_pc");
                    return 0;
                }
                else if (Name.Equals("Pc") && UCc > 0)
                {
                    double h = getImpiantoProperty("Hc", dir, end);
                    if (getObjPiano() != null) return h - getObjPiano().getVarD("quota_pc");
                    return 0;
                }
            }
            return rv;
        }

        #endregion

        #region Metodi ausiliari impiantistici
        /// <summary>
        /// Counts branches of this mode's link type whose Origine is this fixture. getCheck uses
        /// the count.
        /// </summary>
        private int getNumDiramazioniCollegate()
        {
            int type = getLinkType();
            if (type > 0)
                return component.getDataCount(getLinkType(), "Origine", getLinkName());
            return 0;
        }

        /// <summary>
        /// The result is passed to libf_QNere.getDU as the system argument.
        /// </summary>
        public int getSistema()
        {
            int rv = 1;
            if (getExt().Equals("idrosan"))
            {
                String sistema = csiParser.resolve(component, "Progetto.Sistema");
                if (sistema.Equals("Sistema I"))
                    rv = 1;
                else if (sistema.Equals("Sistema II"))
                    rv = 1;
                else if (sistema.Equals("Sistema III"))
                    rv = 1;
                else if (sistema.Equals("Sistema IV"))
                    rv = 1;
            }
            return rv;
        }

        /// <summary>
        /// The plant object is looked up as TYPE_IMPIANTO with index 1.
        /// </summary>
        public csiImpianto getImpianto()
        {
            return (csiImpianto)component.getObject(csiKey.TYPE_IMPIANTO, 1);
        }

        /// <summary>
        /// getVerifica compares the stored Pf and Pc, so it reads those values as they are and does
        /// not recompute them.
        /// </summary>
        public override csiVerifica getVerifica(int mode = 0)
        {
            // getVerifica casts this to csiImpiantoIdrico, so the plant must be of that type.
            var Pmin = ((csiImpiantoIdrico)getImpianto()).Pmin;
            var Pmax = ((csiImpiantoIdrico)getImpianto()).Pmax;
            var verifica = new csiVerificaIdraulica();
            verifica.status = "";
            verifica.bResult = true;            
            // Every failed limit is added to the status, so one run can report several problems.
            // Hot pressure is tested only when UCc > 0. For example, with Pmin 5, Pmax 50 and Pf
            // 3, the status is "P.fredda insufficiente (3) ".
            if (Pf < Pmin)
            {
                verifica.bResult = false;
                verifica.status = verifica.status += "P.fredda insufficiente (" + Pf.ToString("0.##") + ") ";
            }
            if (UCc > 0 && Pc < Pmin)
            {
                verifica.bResult = false;
                verifica.status = verifica.status += "P.calda insufficiente (" + Pc.ToString("0.##") + ") ";
            }
            if(Pf > Pmax)
            {
                verifica.bResult = false;
                verifica.status = verifica.status += "P.fredda eccessiva (" + Pf.ToString("0.##") + ") ";
            }
            if (UCc > 0 && Pc > Pmax)
            {
                verifica.bResult = false;
                verifica.status = verifica.status += "P.calda eccessiva (" + Pc.ToString("0.##") + ") ";
            }
            if (verifica.bResult) verifica.status = "Pressioni adeguate";
            // The status text is stored so the read-only Verifica property shows the last result.
            setVar("Verifica", verifica.status);
            return verifica;
        }

        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            if (req.ac.csiObj != null)
            {
                // Sets type and style on the object being created. An empty query creates a WC,
                // and the queries are tested in order by case-sensitive substring.
                if (req.query.Equals("") || req.query.Contains("WC"))
                {
                    req.ac.csiObj.setVar("Tipo", "WC 6lt");
                    req.ac.csiObj.setVar("Stile", "wc40x50");
                }
                else if (req.query.Contains("bidet"))
                {
                    req.ac.csiObj.setVar("Tipo", "Bidet");
                    req.ac.csiObj.setVar("Stile", "bidet45x65");
                }
                else if (req.query.Contains("lavabo"))
                {
                    req.ac.csiObj.setVar("Tipo", "Lavabo");
                    req.ac.csiObj.setVar("Stile", "lavabo60x55");
                }
                else if (req.query.Contains("doccia"))
                {
                    req.ac.csiObj.setVar("Tipo", "Doccia");
                    req.ac.csiObj.setVar("Stile", "doccia80x80");
                }
                else if (req.query.Contains("vasca"))
                {
                    req.ac.csiObj.setVar("Tipo", "Vasca");
                    req.ac.csiObj.setVar("Stile", "vasca180x80");
                }
                else if (req.query.Contains("lavello"))
                {
                    req.ac.csiObj.setVar("Tipo", "Lavello");
                    req.ac.csiObj.setVar("Stile", "lavello150x60");
                }
                else if (req.query.Contains("lavatrice"))
                {
                    req.ac.csiObj.setVar("Tipo", "Lavatrice 6kg");
                    req.ac.csiObj.setVar("Stile", "lavatrice60x60");
                }
                else if (req.query.Contains("lavastoviglie"))
                {
                    req.ac.csiObj.setVar("Tipo", "Lavastoviglie");
                    req.ac.csiObj.setVar("Stile", "lavastoviglie60x60");
                }
                DU = libf_QNere.getDU(Tipo, getSistema());
            }
        }

        /// <summary>
        /// Reloads DU in drainage mode, or all three UC values in supply mode, replacing any values
        /// set before. It is called from ExecuteAction when Tipo changes.
        /// </summary>
        public void onChangeTipo()
        {
            if (getExt().Equals("reflux")) DU = libf_QNere.getDU(Tipo, getSistema());
            if (getExt().Equals("idrosan"))
            {
                UCf = libf_QBianche.getUC(Tipo, (int)libf_QBianche.UCtype.UCf);
                UCc = libf_QBianche.getUC(Tipo, (int)libf_QBianche.UCtype.UCc);
                UCfc = libf_QBianche.getUC(Tipo, (int)libf_QBianche.UCtype.UCfc);
            }
        }

        /// <summary>
        /// When the fixture moves, the endpoints of connected branches of the current mode's type
        /// are moved as well. UpdateDraw is set only when some endpoint changed.
        /// </summary>
        public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            if (getExt().Equals("reflux") && csiFlowSegment.updateEstremi(component, mode, csiKey.TYPE_FLOW_DIRAMAZIONE_FOGNARIA, this, fromPt, toPt))
            {
                UpdateDraw = true;
            }
            if (getExt().Equals("idrosan") && csiFlowSegment.updateEstremi(component, mode, csiKey.TYPE_FLOW_DIRAMAZIONE_IDRICA, this, fromPt, toPt))
            {
                UpdateDraw = true;
            }
        }
        #endregion

        #region Attributi XML

        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [System.ComponentModel.Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [System.ComponentModel.DisplayName("Unità di scarico")]
        [System.ComponentModel.Description("Unità di scarico")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double DU
        {
            get
            {
                return getVarD("DU");
            }

            set
            {
                setVar("DU", value);
            }
        }

        /// <summary>
        /// Cold-water load units from libf_QBianche, visible only in "idrosan" mode.
        /// </summary>
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [System.ComponentModel.DisplayName("Unità di carico fredda")]
        [System.ComponentModel.Description("Unità di carico per acqua fredda")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double UCf
        {
            get
            {
                return getVarD("UCf");
            }

            set
            {
                setVar("UCf", value);
            }
        }

        /// <summary>
        /// A hot-water load above zero turns on the hot-water tooltip, Hc/Pc and the hot pressure
        /// checks.
        /// </summary>
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [System.ComponentModel.DisplayName("Unità di carico calda")]
        [System.ComponentModel.Description("Unità di carico per acqua calda")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double UCc
        {
            get
            {
                return getVarD("UCc");
            }

            set
            {
                setVar("UCc", value);
            }
        }

        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [System.ComponentModel.DisplayName("Unità di carico fredda+calda")]
        [System.ComponentModel.Description("Unità di carico per acqua fredda + calda")]
        [System.ComponentModel.Category("D) Calcolo")]
        public double UCfc
        {
            get
            {
                return getVarD("UCfc");
            }

            set
            {
                setVar("UCfc", value);
            }
        }

        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [System.ComponentModel.DisplayName("Pressione fredda")]
        [System.ComponentModel.Description("Pressione fredda")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pf
        {
            get
            {
                return getVarD("Pf");
            }

            set
            {
                setVar("Pf", value);
            }
        }

        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [System.ComponentModel.DisplayName("Pressione calda")]
        [System.ComponentModel.Description("Pressione calda")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pc
        {
            get
            {
                return getVarD("Pc");
            }

            set
            {
                setVar("Pc", value);
            }
        }

        [System.ComponentModel.Description("Verifica")]
        [System.ComponentModel.Category("D) Calcolo")]
        public string Verifica
        {
            get
            {
                return getVarS("Verifica");
            }
        }
        #endregion
    }
}
