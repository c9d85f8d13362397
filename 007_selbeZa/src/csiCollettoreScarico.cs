using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// Pipe object layered on csiEMTIInterrato. The properties below are mostly views over the
    /// shared variable store, so values written by veridr or by the calc editor show up in them
    /// without any field being assigned.
    /// </summary>
    public class csiCollettoreScarico : csiEMTIInterrato
    {
        public static string __defaultCategoria = "Materiali.tubazioni.pvc";
        public static string __defaultTubo = "Pvc100";
        /// <summary>
        /// When not empty, each of these four static strings is a parser expression that
        /// getVerificaIdraulica resolves into a Vmin, Vmax, Grmin or Grmax limit. Because they are
        /// static they apply to every collector, and a limit only takes part in the check when it
        /// is greater than zero.
        /// </summary>
        public static string __opzioniVerificaVmin = "";
        public static string __opzioniVerificaVmax = "";
        public static string __opzioniVerificaGrmin = "";
        public static string __opzioniVerificaGrmax = "";
        /// <summary>
        /// Fill ratio that veridr passes to libf_QMeteoriche.calcQmaxCollettore for the meteor and
        /// reflux extensions. Being static, a change here affects every collector.
        /// </summary>
        public static double coeffRiemp = 0.7;

        #region Constant
        /// <summary>
        /// Category labels that the property attributes below use to group the black-water inputs,
        /// the rain inputs and the three hydraulic result sets.
        /// </summary>
        const string catDatiQNera = "D.1) Dati portata nera";
        const string catDatiQPioggia = "D.2) Dati portata di pioggia";
        const string catVerIdrQmax = "V.1) Verifica Idraulica Qmax";
        const string catVerIdrQnere = "V.2) Verifica Idraulica Qnere";
        const string catVerIdrQnereP = "V.3) Verifica Idraulica Qnere di punta";
        #endregion

        /// <summary>
        /// Last section built by createSez. It stays null until the first build succeeds, and it is
        /// left unchanged when createSez returns early because the tipologia has no shape.
        /// </summary>
        public sezIdr sez = null;

        /// <summary>
        /// Builds the object without running init. The static add method uses this form and then
        /// calls createDataRow and setDefault before the object is usable.
        /// </summary>
        public csiCollettoreScarico(csiComponent component) : base(component) { }
        public csiCollettoreScarico(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// bInit lets a caller postpone init, which reads the extension and the parser settings and
        /// fills the link-name lists.
        /// </summary>
        public csiCollettoreScarico(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// bImpianti is true for every extension other than fgn and prffgn, and it picks the
        /// plant-style or the network-style behaviour in getCheck and getCommands. The origin and
        /// recipient name lists are filled only for plant-style models or when Fognatura.usaNodi is
        /// set. A zero pendenza_calc is then seeded from pendenza, so getCheck and veridr, which
        /// read pendenza_calc, still get a slope.
        /// </summary>
        public override void init()
        {
            base.init();
            bImpianti = !getExt().Equals("fgn") && !getExt().Equals("prffgn");
            if (bImpianti || csiParser.resolveB(component, "Fognatura.usaNodi"))
            {
                // The candidate types come from getTipiOrigine and getTipiRecapito, so dep models
                // get a wider list than the others.
                _ListofOrigini = component.fillLinkNameList(getTipiOrigine().ToArray(), true);
                _ListofRecapiti = component.fillLinkNameList(getTipiRecapito().ToArray(), true);
            }
            // Per retro compatibilità
            if (pendenza_calc == 0) pendenza_calc = pendenza;
        }

        /// <summary>
        /// Starts from the component's template object of type 115, then takes the next free name.
        /// Nome is assigned after copyFrom, so it wins over whatever the copy wrote.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }
        public override string objectName() { return "CollettoreScarico"; }
        public override string getNewCommand() { return "cs"; }
        public override string objectListName() { return "Collettori di Scarico"; }

        /// <summary>
        /// Same value that csiType returns. getSimulData and the component lookups pass the literal
        /// 115 directly.
        /// </summary>
        public const int _csiType = 115;
        public override int csiType() { return 115; }
        /// <summary>
        /// Mode -1 gives the marker string VUOTO, 0 the pipe block, 1 the arrow block, and any
        /// other mode an empty string.
        /// </summary>
        public override string getBlockRef(int mode)
        {
            if (mode == -1) return "VUOTO";
            else if (mode == 0) return this.component.getBlocksPath() + "tubaz.dwg";
            else if (mode == 1) return this.component.getBlocksPath() + "freccia2.dwg";
            return "";
        }

        /// <summary>
        /// Modes 2 to 5 are the icons that getCommands requests for Dati Nere, Dati Pioggia,
        /// Verifiche and Verifiche nere. The pairs 2–3 and 4–5 share an id, and every other mode,
        /// including the 1 and 6 used for Geometria and Moto uniforme, falls back to the default
        /// id.
        /// </summary>
        public override int getIcon(int mode)
        {
            if (mode == 2) return 264;
            if (mode == 3) return 264;
            if (mode == 4) return 1105;
            if (mode == 5) return 1105;
            return 1020; // ICO_COLLFOGNA;
        }

        public override bool HasEtichette() { return true; }
        public override bool HasRiferimenti() { return false; }

        /// <summary>
        /// Builds a tooltip as lines ending in CRLF. The content depends on drawmode and, for
        /// drawmode 0, on the model extension and the view mode. A drawmode or view mode that
        /// matches no branch returns an empty string.
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string ext = component.getModelExt();
            string tooltip = "";
            string Tipologia = this.getTipologia().Nome;
            string TipologiaDesc = this.getTipologia().Descrizione;

            // Fognatura.Tipo is read once here and decides only whether the Qn line is added in
            // the general view.
            string tipoFognatura = csiParser.resolve(component, "Fognatura.Tipo");

            if (mode.drawmode == 0)
            {
                // Models whose extension contains prfcor skip the view-mode branches and show only
                // length and flow.
                if (!ext.Contains("prfcor"))
                {
                    if (mode.viewmode <= 1)
                    {
                        tooltip += "Collettore " + Nome + "\r\n";
                        if (!Tipologia.Equals(""))
                        {
                            tooltip += Tipologia + "\r\n";
                            if (!TipologiaDesc.Equals("") && !TipologiaDesc.Equals(Tipologia))
                                tooltip += TipologiaDesc + "\r\n";
                        }
                        else tooltip += "Tipologia non assegnata!\r\n";
                        if (ext.Contains("meteor"))
                        {
                            tooltip += Origine + "-->" + Recapito + "\r\n";
                            // Qo and Qmax are stored in mc/s, and the factor 1000 shows them in
                            // l/s: Qo 0.0125 prints as Qo=12.5.
                            tooltip += "Qo=" + (Qo * 1000).ToString("0.##") + "/Qmax=" + (Qmax * 1000).ToString("0.##") + " l/s\r\n";
                        }
                        else if (csiParser.resolveB(this.component, "Fognatura.usaNodi"))
                        {
                            tooltip += Origine + "-->" + Recapito + "\r\n";
                        }
                        if (Ac > 0) tooltip += "Ac=" + Ac.ToString("0.##") + " mq ";
                        tooltip += "L=" + Lunghezza.ToString("0.##") + " m I=" + pendenza.ToString("0.##") + "%\r\n";
                        tooltip += "Qini=" + ExtConvert.ToString(Qini) + " Qfin=" + ExtConvert.ToString(Qend) + "\r\n";
                        // The extension here comes from getModelExt and is compared with a leading
                        // dot, unlike the getExt comparisons elsewhere. The Qn line appears only
                        // when the extension is .fgn and the network type is not bianca.
                        if (ext.Equals(".fgn") && !tipoFognatura.Equals("bianca"))
                        {
                            tooltip += "Qn=" + Qn.ToString("0.##") + " l/s utenze=" + Utenze.ToString();
                        }
                    }
                    else if (mode.viewmodeName.Equals("Definizione profili"))
                    {
                        tooltip += "Collettore " + Nome + "\r\n";
                    }
                    else if (mode.viewmodeName.Equals("Verifica idraulica"))
                    {
                        tooltip += "Collettore " + Nome + "\r\n";
                        if (!Tipologia.Equals(""))
                        {
                            tooltip += Tipologia + "\r\n";
                            if (!TipologiaDesc.Equals("") && !TipologiaDesc.Equals(Tipologia))
                                tooltip += TipologiaDesc + "\r\n";
                        }
                        else tooltip += "Tipologia non assegnata!\r\n";
                        tooltip += "L=" + lunghezza_calc.ToString("0.##") + " m I=" + pendenza_calc.ToString("0.##") + "%\r\n";
                        // Flows above 0.1 mc/s print in mc/s with three decimals, and smaller ones
                        // in l/s: Qo 0.05 prints as Q=50 l/s.
                        if (Qo > 0.1) tooltip += "Q=" + Qo.ToString("0.###") + " mc/s";
                        else tooltip += "Q=" + (Qo * 1000).ToString("0.##") + " l/s";
                        tooltip += " V=" + V.ToString("0.##") + " m/s Gr=" + Gr.ToString("0.##") + " %\r\n";
                        // The peak black-water line needs both Qn and Vmin to be positive, and it
                        // prints Qntp together with Vmin.
                        if (Qn > 0 && Vmin > 0)
                        {
                            tooltip += "Qn=" + Qntp.ToString("0.##") + " l/s";
                            tooltip += " Vmin=" + Vmin.ToString("0.##") + " m/s";
                        }
                        // The verification text is added only when it is set and differs from OK,
                        // so a passing pipe shows no status line.
                        if (!VerificaIdraulica.Equals("") && !VerificaIdraulica.Equals("OK"))
                        {
                            tooltip += "\r\n" + VerificaIdraulica;
                        }
                    }
                    else if (mode.viewmodeName.Equals("Verifica statica"))
                    {
                        tooltip += "Collettore " + Nome + "\r\n";
                        if (!Tipologia.Equals(""))
                        {
                            tooltip += Tipologia + "\r\n";
                            if (!TipologiaDesc.Equals("") && !TipologiaDesc.Equals(Tipologia))
                                tooltip += TipologiaDesc + "\r\n";
                        }
                        else tooltip += "Tipologia non assegnata!\r\n";
                        tooltip += "L=" + lunghezza_calc.ToString("0.##") + " m I=" + pendenza_calc.ToString("0.##") + "%\r\n";
                        if (!TipologiaScavo.Equals(""))
                            tooltip += "Tipologia di scavo=" + TipologiaScavo + "\r\n";
                        else
                            tooltip += "Tipologia di scavo non assegnata\r\n";
                    }
                    else if (mode.viewmodeName.Equals("Simulazione"))
                    {
                        tooltip += "Collettore " + Nome + "\r\n";
                        // Simulation values are rounded by ExtConvert to 4 decimals for flow and 2
                        // for the others.
                        tooltip += "flow=" + ExtConvert.ToString(flow, 4) + " mc/s\r\n";
                        tooltip += "depth=" + ExtConvert.ToString(depth, 2) + " m\r\n";
                        tooltip += "velocity=" + ExtConvert.ToString(velocity, 2) + " m/s\r\n";
                        tooltip += "volume=" + ExtConvert.ToString(volume, 2) + " mc\r\n";
                    }
                }
                else
                {
                    tooltip += "L=" + Lunghezza.ToString("0.##") + " m\r\n";
                    tooltip += "Q=" + Qo.ToString("0.##") + " mc/s\r\n";
                }
            }
            else if (mode.drawmode == 2)
            {
                // Coordinates are reloaded for drawmode 2. The drop is slope percent times length
                // plus the drops up to and including the last vertex: I=2%, L=50 m and 0.3 m of
                // drops give Disl=1.3 m.
                this.coords = loadCoords(mode.drawmode);
                double zini = coords[0].z;
                double dislivello_geo = pendenza * Lunghezza / 100;
                double salti = getNumSalti(coords.Length, true);
                double zProfilo1 = 0;
                double zProfilo2 = 0; string label = "";
                dislivello_geo += salti;

                // The profile tag chooses the labelled pair. cielo gives terrain minus stored z at
                // each end, hu shows h at both ends, and asse and fondo also subtract half or all
                // of the shape height. Every end value also subtracts the drops. With terrain 100,
                // z 1.5 and height 0.4, the start values are 98.5, 98.3 and 98.1.
                if (mode.tags.Contains("cielo"))
                {
                    label = "Qcielo";
                    zProfilo1 = territorio.getZ(coords[0].x, coords[0].y, uSdM.m, false) - coords[0].z;
                    zProfilo2 = territorio.getZ(coords[coords.Length - 1].x, coords[coords.Length - 1].y, uSdM.m, false)
                              - coords[coords.Length - 1].z - salti;
                }
                else if (mode.tags.Contains("hu"))
                {
                    label = "hu";
                    zProfilo1 = h;
                    zProfilo2 = h;
                }
                else if (mode.tags.Contains("asse"))
                {
                    // asse and fondo need a Forma2D. Without one the label stays empty and the
                    // bracketed pair is not printed.
                    csiForma2D form = getTipologia().Forma2D;
                    if (form != null)
                    {
                        label = "Qasse";
                        zProfilo1 = territorio.getZ(coords[0].x, coords[0].y, uSdM.m, false) - coords[0].z - form.getAltezza(uSdM_L.m) / 2;
                        zProfilo2 = territorio.getZ(coords[coords.Length - 1].x, coords[coords.Length - 1].y, uSdM.m, false)
                                  - coords[coords.Length - 1].z - form.getAltezza(uSdM_L.m) / 2 - salti;
                    }
                }
                else if (mode.tags.Contains("fondo"))
                {
                    csiForma2D form = getTipologia().Forma2D;
                    if (form != null)
                    {
                        label = "Qfondo";
                        zProfilo1 = territorio.getZ(coords[0].x, coords[0].y, uSdM.m, false) - coords[0].z - form.getAltezza(uSdM_L.m);
                        zProfilo2 = territorio.getZ(coords[coords.Length - 1].x, coords[coords.Length - 1].y, uSdM.m, false)
                                  - coords[coords.Length - 1].z - form.getAltezza(uSdM_L.m) - salti;
                    }
                }

                tooltip += "Collettore " + Nome + "\r\n";
                if (!Tipologia.Equals(""))
                {
                    tooltip += Tipologia + "\r\n";
                }
                tooltip += "L=" + Lunghezza.ToString("0.##") + "m I=" + pendenza.ToString("0.##") + "%\r\n";
                tooltip += "Zini=" + zini.ToString("0.##") + "m Disl=" + dislivello_geo.ToString("0.##") + "m\r\n";
                // The label line is printed only when a tag branch set a label, so hu, cielo, asse
                // or fondo must be present in mode.tags.
                if (!label.Equals(""))
                    tooltip += label + "=[" + zProfilo1.ToString("0.##") + "," + zProfilo2.ToString("0.##") + "]m\r\n";

                if (!TipologiaScavo.Equals(""))
                    tooltip += "TipoScavo: " + TipologiaScavo + "\r\n";
                else
                    tooltip += "TipoScavo: non presente\r\n";
            }
            else if (mode.drawmode == 3)
            {
                tooltip += "Collettore " + Nome + "\r\n";
                if (!Tipologia.Equals(""))
                {
                    tooltip += Tipologia + "\r\n";
                }
                // The design bottom elevation subtracts the outer diameter, converted from mm to m
                // by dividing by 1000, from the design elevation at the section's local
                // progressive: 102.5 m and 400 mm give 102.1.
                if (this.sezioneTracciato != null)
                {
                    double zFondoProgetto = this.getQuotaProgetto(this.sezioneTracciato.LocalProg) - this.diametro / 1000;
                    tooltip += "Quota fondo progetto=" + zFondoProgetto.ToString("0.##") + "\r\n";
                }
            }
            else if (mode.drawmode == 4)
            {
                tooltip += "Collettore " + Nome + "\r\n";
                if (!Tipologia.Equals(""))
                {
                    tooltip += Tipologia + "\r\n";
                }

                // dep models show flows in mc/h, obtained by multiplying by 3600, and the others
                // in l/s with no unit suffix: Qo 0.01 shows as 36 mc/h or as 10.
                if (getExt() == "dep")
                    tooltip += "Qo=" + (Qo * 3600).ToString("0") + "/" + (Qmax * 3600).ToString("0") + " mc/h\r\n";
                else
                    tooltip += "Qo=" + (Qo * 1000).ToString("0.##") + "/" + (Qmax * 1000).ToString("0.##") + "\r\n";
            }

            return tooltip;
        }
        /// <summary>
        /// Builds the hidden-property list on top of the base list, by extension, network type,
        /// task and simulation state. X, Y and Z are always hidden.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> hide = new List<string>(base.getHideProperties());
            string ext = this.getExt();
            hide.AddRange(new string[] { "X", "Y", "Z" });
            string tipoFognatura = csiParser.resolve(component, "Fognatura.Tipo");
            if (ext.Equals("fgn")||ext.Equals("prffgn"))
            {
                // Without Fognatura.usaNodi, fgn and prffgn networks hide Origine and Recapito,
                // matching init, which then leaves their lists empty.
                if (!csiParser.resolveB(component, "Fognatura.usaNodi"))
                    hide.AddRange(new string[] { "Origine", "Recapito" });
                // The comparison ignores case. A nera network hides the rain inputs and the Qmax
                // hydraulic results, a bianca network hides the black-water inputs and results,
                // and any other type shows both groups.
                if (tipoFognatura.ToLower().Equals("nera"))
                {
                    hide.AddRange(new string[] { "Ac", "Phi", "Wp", "tr","Qpt","Kinvaso","u","tc" });
                    hide.AddRange(new string[] { "Qo", "V", "h", "Gr", "hc", "Froude","Alveo" });
                }
                else if (tipoFognatura.ToLower().Equals("bianca"))
                {
                    hide.AddRange(new string[] { "Utenze", "Qn", "Qnt", "Vmin", "Tdet", "GrNere", "hmin" });
                    hide.AddRange(new string[] { "Qntp", "hnp", "Vnp", "Kp" });
                }
                
                // Simulation results stay hidden unless all three hold: the EI task is running,
                // the Simulazione flag is set, and the component's simulation environment is
                // active.
                if (!csiTaskManager.isEI() || !getApp().getFlag("Simulazione") || !component.IsActiveAmbienteSimulazione())
                {
                    hide.AddRange(new string[] { "flow", "depth", "velocity","volume", "capacity", "flow_max", "velocity_max" });
                }
                // Outer and inner diameter are shown only for the Circolare cava and Ovoidale
                // shape types. For every other shape, diametro still returns the shape height.
                if (!this.getTipologia().Forma2D.Tipo.Equals("Circolare cava") && 
                    !this.getTipologia().Forma2D.Tipo.Equals("Ovoidale"))
                {
                    hide.AddRange(new string[] { "diametro", "diametroInterno" });
                }
                hide.AddRange(new string[] { "Cs", "XLog", "YLog", "ZLog", "CoordinateLog" });
                // Under EI, Kinvaso is shown only when csiCalcoloFognatura.Metodo is exactly
                // Invaso-K.
                if (csiTaskManager.isEI() && csiParser.resolve(component, "csiCalcoloFognatura.Metodo").Equals("Invaso-K") == false)
                {
                    hide.AddRange(new string[] { "Kinvaso" });
                }
            }
            else if (ext.Equals("prfcor"))//profilo corrente
            {
                // The prfcor profile model hides the inputs, the simulation and black-water
                // groups, and the computed length, slope and verification, which keeps its grid
                // focused on the profile.
                hide.AddRange(new string[] { "TipologiaScavo","Origine","Recapito", "Ac", "Phi", "Wp", "tr" });
                hide.AddRange(new string[] { "flow", "depth", "velocity","volume", "capacity", "flow_max", "velocity_max" });
                hide.AddRange(new string[] { "Utenze", "Qn", "Qnt", "Vmin", "Tdet", "GrNere", "hmin" });
                hide.AddRange(new string[] { "Qntp", "hnp", "Vnp", "Kp" });
                hide.AddRange(new string[] { "Kinvaso", "u", "tc","Qpt","Cs","lunghezza_calc","pendenza_calc","VerificaIdraulica" });
            }
            else
            {
                // Every other extension, such as meteor, reflux or dep, hides the rain-method,
                // black-water and simulation groups, so only the geometry and general hydraulic
                // values remain.
                hide.AddRange(new string[] { "TipologiaScavo"});
                hide.AddRange(new string[] { "flow", "depth", "velocity", "volume", "capacity", "flow_max", "velocity_max" });
                hide.AddRange(new string[] { "Ac", "Phi", "Wp", "tr", "Qpt", "Kinvaso", "u", "tc" });
                hide.AddRange(new string[] { "hc", "Froude", "Alveo" });
                hide.AddRange(new string[] { "Utenze", "Qn", "Qnt", "Vmin", "Tdet", "GrNere", "hmin" });
                hide.AddRange(new string[] { "Qntp", "hnp", "Vnp", "Kp" });
            }

            // dep models additionally hide the safety coefficient and the verification text.
            if (ext.Equals("dep"))
                hide.AddRange(new string[] { "Cs","VerificaIdraulica" });

            // tr is hidden whenever the SS task is running, whatever the extension.
            if (csiTaskManager.isSS())
                hide.Add("tr");

            return hide.ToArray();
        }

        /// <summary>
        /// The base result is returned unchanged when it fails, and the checks stop at the first
        /// failure, so only one message is reported. Verify mode rejects a zero pendenza_calc.
        /// Plant-style objects need an origin and a recipient, where an empty value or the (non
        /// assegnato) placeholder counts as missing, and the two must differ. Network objects in
        /// chart mode need a non-zero K and a non-zero slope.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            csiCheck check = base.getCheck(mode);
            if(!check.bResult)return check;
            if (mode == checkMode.verify && pendenza_calc == 0) return csiCheck.getFalse("Pendenza nulla");
            if (bImpianti)
            {
                if (mode == checkMode.verify)
                {
                    if (Origine.Equals("") || Origine.Equals("(non assegnato)")) 
                        return csiCheck.getFalse("Origine mancante");
                }
                if (mode == checkMode.verify)
                {
                    if (Recapito.Equals("") || Recapito.Equals("(non assegnato)")) 
                        return csiCheck.getFalse("Recapito mancante");
                }
                if (mode == checkMode.verify)
                {
                    if (Origine.Equals(Recapito)) 
                        return csiCheck.getFalse("Origine e recapito coincidono");
                }
            }
            else
            {
                if (mode == checkMode.chart)
                {
                    // K is computed from the tipologia and the formula name, so a zero here means
                    // no tipologia or an unmatched formula, as well as a zero parameter.
                    if (K == 0) return csiCheck.getFalse("Scabrezza non assegnata");
                    if (pendenza_calc == 0) return csiCheck.getFalse("Pendenza nulla");
                    return csiCheck.getTrue();
                }
            }
            return csiCheck.getTrue();
        }

        public override bool canLoadExternalData(int mode) { return true; }
        public override bool canSaveExternalData(int mode) { return true; }

        public override object getDefaultClass(string tipo)
        {
            // The Tipologia property gets the general pipe-material class. Every other property
            // name is left to the base class.
            if (tipo.Equals("Tipologia")) return "Materiali.tubazioni";

            return base.getDefaultClass(tipo);
        }

        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("Utenze"))
            {
                int Utenze = getNumUtenze();
                Qn = calcQnera(Utenze);
                return Utenze;
            }
            else if (varname.Equals("Qnera") || varname.Equals("Qn"))
            {
                return (calcQnera(Utenze));
            }
            else if (varname.Equals("Ac"))
            {
                // The recipient key is the literal CollettoreScarico followed by a dot and the
                // name, the same form getNumUtenze builds from objectName. Area objects must use
                // it as their Recapito.
                double[] res = getParametriDeflusso("CollettoreScarico." + Nome);
                Phi = res[1];
                Wp = res[2];
                return res[0];
            }
            else if (varname.Contains("@Ac"))
            {
                updateAc();
            }
            else if (varname.Contains("@Utenze"))
            {
                updateUtenze();
            }

            return value;
        }

        /// <summary>
        /// After the base copy, the rain inputs Ac, Phi, tr and Wp and the flow Qn are copied from
        /// the source collector.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiCollettoreScarico sorg = csiObj as csiCollettoreScarico;
            this.Ac = sorg.Ac;
            this.Phi = sorg.Phi;
            this.tr = sorg.tr;
            this.Wp = sorg.Wp;
            this.Qn = sorg.Qn;
        }

        /// <summary>
        /// Lists the creation modes offered in the UI. Under SS, meteor and reflux models get null,
        /// so they have no creation list. drawmode 0 adds the two polyline-based modes to the three
        /// elevation-based ones.
        /// </summary>
        public override string[] getNewObjectList(int drawmode)
        {
            if (csiTaskManager.isSS())
            {
                if (getExt() == "meteor" || getExt() == "reflux")
                    return null;
                if (drawmode == 0)
                    return new string[] { "Crea con quota iniziale e pendenza", "Crea con quota iniziale e finale", "Crea parallela al terreno" ,"Crea da polilinee","Crea da polilinee 3D"};
                return new string[] { "Crea con quota iniziale e pendenza", "Crea con quota iniziale e finale", "Crea parallela al terreno" };
            }
            if (drawmode == 0)
                return new string[] { "Crea con quota iniziale e pendenza", "Crea con quota iniziale e finale", "Crea parallela al terreno","Crea da polilinee","Crea da polilinee 3D" };
            return new string[] { "Crea con quota iniziale e pendenza", "Crea con quota iniziale e finale", "Crea parallela al terreno" };
        }

        public override string[] getTemaProperties()
        {
            // The placeholder at index 0 lets a theme be set to no property.
            return new string[] { "(non assegnato)", "ID", "diametro", "Ac", "Qo", "Gr", "V" };
        }

        public override string[] getConfigurationParametersForModify()
        {
            return new string[] { "Ac" };
        }

        public override string[] getConfigurationParametersForCompare()
        {
            return new string[] { "Qo" };
        }

        /// <summary>
        /// Static pass over every type-115 object. For each one it scans the simulation records
        /// linked by name, keeps the largest flow and velocity values, and stores them as flow_max
        /// and velocity_max. Both maxima start at 0, so an object with no records, or only
        /// non-positive values, gets 0. Records with any other Var are ignored.
        /// </summary>
        public static void getSimulData(csiComponent component)
        {
            csiObject[] objs = component.getObjects(115);
            if (objs != null)
            {
                foreach (csiObject obj in objs)
                {
                    double flowMax = 0;
                    double velocityMax = 0;
                    csiObject[] recs = component.getSimulRec(obj.getLinkName(), "");
                    if (recs != null)
                    {
                        foreach (csiObject rec in recs)
                        {
                            string var = rec.getVarS("Var");
                            double val = rec.getVarD("Value");
                            if (var.Equals("flow") && val > flowMax)
                                flowMax = val;
                            else if (var.Equals("velocity") && val > velocityMax)
                                velocityMax = val;
                        }
                    }
                    obj.setVar("flow_max", flowMax);
                    obj.setVar("velocity_max", velocityMax);
                }
            }
        }

        /// <summary>
        /// In the profile drawmode 2, creating an immission, drawing a profile and labels are
        /// disabled. A null title goes straight to the base class.
        /// </summary>
        public override bool isEnabledCommand(string title, csiDrawMode mode)
        {
            if (title != null)
            {
                if (title.Equals("Crea immissione") && mode.drawmode == 2) return false;
                if (title.Equals("Disegna profilo") && mode.drawmode == 2) return false;
                if (title.Equals("Etichette") && mode.drawmode == 2) return false;
            }
            return base.isEnabledCommand(title, mode);
        }

        /// <summary>
        /// Adds commands to the base set, keyed by title. Dictionary.Add throws on a repeated key,
        /// so each title may appear only once. Network objects get the chart, table, profile and
        /// immission commands that their extension and network type allow, and plant-style objects
        /// instead lose the network-editing commands.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (Object.Equals(commands, null))
                commands = new Dictionary<string, csiActionCommand>();

            if (!bImpianti)
            {
                csiActionCommand ac;
                string tipoFognatura = csiParser.resolve(component, "Fognatura.Tipo");
                // The Grafici command, which opens the h-Q and h-V charts, is added only when the
                // Solutore flag check passes.
                if (csiActionCommand.CheckFlag(component, this, "Solutore", false))
                {
                    ac = new csiActionCommand(component, this);
                    ac.cmd = 12;
                    ac.ot_type = csiType();
                    ac.objID = ID;
                    ac.title = "Grafici";
                    ac.icon = 250;
                    ac.bDataEditView = true;
                    ac.bCADView = true;
                    ac.bDataListView = true;
                    commands.Add(ac.title, ac);
                }
                // Table commands all use cmd 1 and are told apart by mode. checkActionCommand
                // later turns each mode into its column list, so the mode values here and there
                // must stay in step.
                if (getExt() == "fgn")
                {
                    ac = new csiActionCommand(component, this);
                    ac.cmd = 1;
                    ac.bRO = true;
                    ac.ot_type = csiType();
                    ac.objID = ID;
                    ac.mode = 1;
                    ac.title = "Geometria";
                    ac.menu_group = "Tabelle";
                    ac.icon = getIcon(1);
                    ac.bDataListView = true;
                    ac.bListAction = true;
                    ac.bNoObjAction = true;
                    commands.Add(ac.title, ac);
                }
                if (getExt() == "prfcor")
                {
                    ac = new csiActionCommand(component, this);
                    // The command number comes from the current count plus one, so it depends on
                    // how many commands were added before. ot_type 3167 is the data type that the
                    // Profilo corrente action clears and refills.
                    ac.cmd = commands.Count + 1;
                    ac.bSend2obj = true;
                    ac.ot_type = 3167;
                    ac.icon = 248;
                    ac.title = "Profilo corrente";
                    ac.bDataEditView = true;
                    ac.bDataListView = true;
                    ac.bCADView = true;
                    commands.Add(ac.title, ac);
                }
                // Apart from Geometria, the table commands are offered only while the simulation
                // environment is not active.
                if (!csiComponent.bAmbienteSimulazione)
                {
                    // Dati Nere and Verifiche nere need a network that is not bianca. Dati Pioggia
                    // and Verifiche need one that is not nera, so a mixed type gets all four.
                    if (getExt() == "fgn" && !tipoFognatura.ToLower().Equals("bianca"))
                    {
                        ac = new csiActionCommand(component, this);
                        ac.cmd = 1;
                        ac.bRO = true;
                        ac.ot_type = csiType();
                        ac.objID = ID;
                        ac.mode = 2;
                        ac.title = "Dati Nere";
                        ac.menu_group = "Tabelle";
                        ac.icon = getIcon(2);
                        ac.bDataListView = true;
                        ac.bListAction = true;
                        ac.bNoObjAction = true;
                        commands.Add(ac.title, ac);
                    }
                    if (getExt() == "fgn" && !tipoFognatura.ToLower().Equals("nera"))
                    {
                        ac = new csiActionCommand(component, this);
                        ac.cmd = 1;
                        ac.bRO = true;
                        ac.ot_type = csiType();
                        ac.objID = ID;
                        ac.mode = 3;
                        ac.title = "Dati Pioggia";
                        ac.menu_group = "Tabelle";
                        ac.icon = getIcon(3);
                        ac.bDataListView = true;
                        ac.bListAction = true;
                        ac.bNoObjAction = true;
                        commands.Add(ac.title, ac);

                        ac = new csiActionCommand(component, this);
                        ac.cmd = 1;
                        ac.bRO = true;
                        ac.ot_type = csiType();
                        ac.objID = ID;
                        ac.mode = 4;
                        ac.title = "Verifiche";
                        ac.menu_group = "Tabelle";
                        ac.icon = getIcon(4);
                        ac.bDataListView = true;
                        ac.bListAction = true;
                        ac.bNoObjAction = true;
                        commands.Add(ac.title, ac);
                    }
                    if (getExt() == "fgn" && !tipoFognatura.Equals("bianca"))
                    {
                        ac = new csiActionCommand(component, this);
                        ac.cmd = 1;
                        ac.bRO = true;
                        ac.ot_type = csiType();
                        ac.objID = ID;
                        ac.mode = 5;
                        ac.title = "Verifiche nere";
                        ac.menu_group = "Tabelle";
                        ac.icon = getIcon(5);
                        ac.bDataListView = true;
                        ac.bListAction = true;
                        ac.bNoObjAction = true;
                        commands.Add(ac.title, ac);
                    }
                    if (getExt() == "fgn")
                    {
                        ac = new csiActionCommand(component, this);
                        ac.cmd = 1;
                        ac.bRO = true;
                        ac.ot_type = csiType();
                        ac.objID = ID;
                        ac.mode = 6;
                        ac.title = "Moto uniforme";
                        ac.menu_group = "Tabelle";
                        ac.icon = getIcon(6);
                        ac.bDataListView = true;
                        ac.bListAction = true;
                        ac.bNoObjAction = true;
                        commands.Add(ac.title, ac);
                    }
                }
                // The immission is handled in ExecuteAction. The view is not refreshed after the
                // command, because ExecuteAction redraws only the pieces it changed.
                if (getExt() == "fgn")
                {
                    ac = new csiActionCommand(component, this);
                    ac.bSend2obj = true;
                    ac.cmd = commands.Count + 1;
                    ac.ot_type = csiType();
                    ac.title = "Crea immissione";
                    ac.icon = 1020;
                    ac.bRefreshView = false;
                    ac.bCADView = true;
                    commands.Add(ac.title, ac);
                }
            }
            else
            {
                // Plant-style objects drop the network-editing commands. Dictionary.Remove on a
                // missing key does nothing, so missing base commands are harmless.
                commands.Remove("Sposta su");
                commands.Remove("Sposta giù");
                commands.Remove("Disegna profilo");
                commands.Remove("Sezione trasversale");
                commands.Remove("Allinea al precedente");
                commands.Remove("Allinea al successivo");
                commands.Remove("Assegna quota iniziale e finale");
                commands.Remove("Visualizza elementi interni");
                commands.Remove("Inserisci PozzettoFogna");
            }
            return commands;
        }

        [Description("Verifica idraulica")]
        [Category("V) Verifica")]
        [Position(-1, -1, 0)]
        public string VerificaIdraulica
        {
            // Read-only, and only as fresh as the last getVerificaIdraulica call, which writes the
            // status text here.
            get { return getVarS("VerificaIdraulica"); }
        }

        [FilterColor(true), SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro esterno")]
        [Description("Diametro esterno equivalente o altezza del progetto")]
        [Category("C) Geometria")]
        [Position(1, 1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double diametro
        {
            // Outer height of the shape in mm, written into the store on every read so that table
            // columns see it. It is 0 when there is no tipologia or no shape.
            get
            {
                csiTipologia tipo = getTipologia();
                if (tipo != null && tipo.Forma2D != null)
                    return setVarD("diametro", tipo.Forma2D.getAltezza(uSdM_L.mm));

                return setVarD("diametro", 0);
            }
        }

        [SdMAttribute(uSdM.mm, uSdM.inch), Decimal(2)]
        [DisplayName("Spessore")]
        [Description("Spessore")]
        [Category("C) Geometria")]
        [Position(1, 1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double spessore
        {
            // Wall thickness in mm from the shape, stored on every read. It is 0 without a shape.
            get
            {
                csiTipologia tipo = getTipologia();
                if (tipo != null && tipo.Forma2D != null)
                {
                    csiForma2D forma = tipo.Forma2D;
                    if (forma != null)
                        return setVarD("spessore", forma.getSpessore(uSdM_L.mm));
                }
                return setVarD("spessore", 0);
            }
        }

        [SdMAttribute(uSdM.mm, uSdM.inch), Decimal(0)]
        [DisplayName("Diametro interno")]
        [Description("Diametro interno equivalente")]
        [Category("C) Geometria")]
        [Position(1, 1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double diametroInterno
        {
            // Outer value minus twice the thickness: 400 mm and 12 mm give 376 mm.
            get { return setVarD("diametroInterno", this.diametro - 2 * this.spessore); }
        }

        [Range("[0;10000]")]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [Description("Numero di utenze di esclusiva pertinenza del collettore\n"
                    + "Non inserire anche quelle di collettori a monte")]
        [Category(catDatiQNera)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        [Decimal(0)]
        public double Utenze
        {
            // Stored as a double, although calc and updateUtenze write whole counts. updateDivide
            // splits it by length, so fractions can appear.
            get { return getVarD("Utenze"); }
            set { setVarRange("Utenze", value); }
        }

        [DisplayName("Kp")]
        [Description("Coeff.di punta")]
        [Category(catDatiQNera)]
        public double Kp
        {
            // Recomputed through getKp and stored on every read. It is 0 unless the extension is
            // fgn under EI or SS.
            get
            {
                double var = getKp();
                return setVarD("Kp", var);
            }
        }

        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [Range("[0;1000]")]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Qnera")]
        [Description("Portata nera del collettore\n" +
            "(...) calcola in automatico la portata nera con la formula: " +
                                               "utenza * dotazione / 86400 * Coeff.Parzializzazione")]
        [Category(catDatiQNera)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double Qn
        {
            // calcQnera fills this from Utenze: 100 users with dotazione 200 and coefficient 0.8
            // give 100*200/86400*0.8 ≈ 0.185.
            get { return getVarD("Qn"); }
            set { setVarRange("Qn", value); }
        }

        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Qnera media")]
        [Description("Portata nera complessiva")]
        [Category(catVerIdrQnere)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double Qnt
        {
            get { return getVarD("Qnt"); }
        }

        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Qnera di punta")]
        [Description("Portata nera complessiva alla punta")]
        [Category(catVerIdrQnereP)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double Qntp
        {
            // Read-only here. This is the value printed as Qn in the verification tooltip, and
            // that line appears only when Qn and Vmin are positive.
            get { return getVarD("Qntp"); }
        }

        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Vmin")]
        [Description("Velocità minima Q=Qn")]
        [Category(catVerIdrQnere)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double Vmin
        {
            get { return getVarD("Vmin"); }
            set { setVar("Vmin", value); }
        }

        [SdM(uSdM.min, uSdM.min), Decimal(2)]
        [DisplayName("Tempo di detenzione")]
        [Description("Tempo di detenzione")]
        [Category(catVerIdrQnere)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double Tdet
        {
            // veridr writes this as lunghezza_calc / Vmin / 60: 120 m at 0.5 m/s gives 4. It is 0
            // when Vmin is not positive.
            get { return getVarD("Tdet"); }
        }

        [SdM(uSdM.mc_sec, uSdM.mc_sec), Decimal(4)]
        [DisplayName("Q di pioggia")]
        [Description("Portata di pioggia complessiva")]
        [Category(catVerIdrQmax)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double Qpt
        {
            get { return getVarD("Qpt"); }
        }

        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [FilterColor(true), SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [Range("[0;10000000]")]
        [DisplayName("Area colante")]
        [Description("Area colante\n" +
                     "Con il pulsante è possibile calcolare automaticamente l'area e il coeff.di afflusso da " +
                     "una area colante che abbia come recapito il collettore")]
        [Category(catDatiQPioggia)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        [Decimal(0)]
        public double Ac
        {
            // calc and updateAc can fill this from the area objects that name this collector as
            // Recapito. updateDivide splits it by length when the pipe is cut.
            get { return getVarD("Ac"); }
            set { setVarRange("Ac", value); }
        }

        [FilterColor(true)]
        [Range("[0;1]")]
        [DisplayName("Coeff.di afflusso")]
        [Description("Coefficiente di afflusso medio")]
        [Category(catDatiQPioggia)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double Phi
        {
            get { return getVarD("Phi"); }
            set { setVarRange("Phi", value); }
        }

        [Range("[0;100]")]
        [DisplayName("Volume piccoli invasi")]
        [Description("Volume piccoli invasi [mc/ha]\r\n" +
                     "Parametro utilizzato con i metodi di invaso/Iannelli")]
        [Category(catDatiQPioggia)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double Wp
        {
            get { return getVarD("Wp"); }
            set { setVarRange("Wp", value); }
        }

        /// <summary>
        /// Stored as an integer, which updateDivide copies unchanged to the downstream piece.
        /// </summary>
        [Range("[0;60]")]
        [DisplayName("Tempo di ruscellamento")]
        [Description("Tempo di ruscellamento [min]\r\n" +
                     "Parametro utilizzato con i metodi cinematici/corrivazione")]
        [Category(catDatiQPioggia)]
        [Position(-1, -1, 0)]
        public int tr
        {
            get { return getVarI("tr"); }
            set { setVarRange("tr", value); }
        }
        
        [FilterColor(true), SdMAttribute(uSdM.mc_sec, uSdM.mc_sec), Decimal(4)]
        [DisplayName("Q di progetto")]
        [Description("Portata di progetto")]
        [Category(catVerIdrQmax)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double Qo
        {
            // Design flow in mc/s. veridr uses it for the depth, critical depth and flow type, and
            // the verification compares it against Qmax.
            get { return getVarD("Qo"); }
            set { setVar("Qo", value); }
        }

        [FilterColor(true), SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
        [Range("[0;20]")]
        [DisplayName("Vmax")]
        [Description("Velocità")]
        [Category(catVerIdrQmax)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double V
        {
            // veridr writes the uniform-flow velocity at depth h here. For meteor and reflux it
            // may replace that with the second value from calcQmaxCollettore.
            get { return getVarD("V"); }
            set { setVarRange("V", value); }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [DisplayName("hmax")]
        [Description("Tirante idrico alla Qmax")]
        [Category(catVerIdrQmax)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double h
        {
            // Stored in cm. veridr multiplies the section's depth in m by 100, and every reader
            // divides by 100 again before using it with sez.
            get { return getVarD("h"); }
            set { setVarRange("h", value); }
        }

        [DisplayName("Grado di riempimento")]
        [Description("Grado di riempimento [%]")]
        [Category(catVerIdrQmax)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double Gr
        {
            // Written by veridr as h in cm over the total section height in cm, times 100: 28 cm
            // in a 0.40 m section gives 70.
            get { return getVarD("Gr"); }
        }

        [DisplayName("Grado di riempimento")]
        [Description("Grado di riempimento [%]")]
        [Category(catVerIdrQnere)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double GrNere
        {
            get { return getVarD("GrNere"); }
        }

        [Description("Formula utilizzata")]
        [Category("V) Verifica")]
        [Position(-1, -1, 0)]
        public string Formula
        {
            // meteor, reflux and dep always report Colebrook-White. Every other extension reads
            // the name from CalcoloReteFognatura.Formula.
            get
            {
                string formula = "";
                if (getExt().Equals("meteor") || getExt().Equals("reflux") || getExt().Equals("dep"))
                {
                    formula = "Colebrook-White";
                }
                else
                {
                    formula = csiParser.resolve(component, "CalcoloReteFognatura.Formula");
                }
                return formula;
            }
        }

        [DisplayName("Scabrezza")]
        [Description("Coeff. di scabrezza. E' possibile modificare il valore dai parametri della tipologia")]
        [Category("V) Verifica")]
        [Position(-1, -1, 0)]
        public double K
        {
            // Picks the tipologia parameter that matches the formula name and stores it. No
            // tipologia or an unmatched name returns 0 without storing anything. For meteor,
            // reflux and dep the name is replaced with the spelling that the last comparison
            // accepts, so those extensions read Kcw.
            get
            {
                csiTipologia tipo = getTipologia();

                string formula = Formula;
                if (getExt()=="meteor" || getExt() == "reflux" || getExt() == "dep")
                {
                    formula = "Colebook-White";
                }

                if (tipo != null)
                {
                    if (formula.Equals("Gauckler-Strickler")) return setVarD("K", tipo.getParameter("Kgs"));
                    else if (formula.Equals("Manning-Strickler")) return setVarD("K", tipo.getParameter("Kms"));
                    else if (formula.Equals("Chezy-Bazin")) return setVarD("K", tipo.getParameter("Kcb"));
                    else if (formula.Equals("Chezy-Kutter")) return setVarD("K", tipo.getParameter("Kck"));
                    else if (formula.Equals("Colebook-White")) return setVarD("K", tipo.getParameter("Kcw"));
                    else return 0;
                }
                else return 0;
            }
        }

        [FilterColor(true), SdMAttribute(uSdM.mc_sec, uSdM.mc_sec), Decimal(4)]
        [Description("Capacità idraulica massima")]
        [Category("V) Verifica")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double Qmax
        {
            // Full-flow capacity at the computed slope, written by veridr and again by
            // getVerificaIdraulica.
            get { return getVarD("Qmax"); }
        }

        /// <summary>
        /// These hidden values, from Ht down to Qc, are still written by veridr on each run, so
        /// they can serve as table columns.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Carico totale")]
        [Category(catVerIdrQmax)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        public double Ht
        {
            get { return getVarD("Ht"); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Description("Corda")]
        [Category(catVerIdrQmax)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        public double Corda
        {
            get { return getVarD("Corda"); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Description("Perimetro bagnato")]
        [Category(catVerIdrQmax)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        public double Chi
        {
            get { return getVarD("Chi"); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Description("Superficie bagnata")]
        [Category(catVerIdrQmax)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        public double Sigma
        {
            get { return getVarD("Sigma"); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Description("Raggio idraulico")]
        [Category(catVerIdrQmax)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        public double Ri
        {
            get { return getVarD("Ri"); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Description("Tirante critico")]
        [Category(catVerIdrQmax)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double hc
        {
            // Unlike h, this is stored directly from gethc without unit scaling. ExecuteAction
            // prints it next to h/100, so both are shown in metres.
            get { return getVarD("hc"); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Description("Velocità critica")]
        [Category(catVerIdrQmax)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        public double Vc
        {
            get { return getVarD("Vc"); }
        }

        [FilterColor(true)]
        [Description("Numero di Froude")]
        [Category(catVerIdrQmax)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double Froude
        {
            get { return getVarD("Froude"); }
        }

        [Description("Tipo di alveo")]
        [Category(catVerIdrQmax)]
        [Position(-1, -1, 0)]
        public string Alveo
        {
            get { return getVarS("Alveo"); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Description("Zita")]
        [Category(catVerIdrQmax)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        public double Zita
        {
            get { return getVarD("Zita"); }
        }

        [SdM(uSdM.mc_sec, uSdM.mc_sec)]
        [Description("Portata di stato critico")]
        [Category(catVerIdrQmax)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        public double Qc
        {
            get { return getVarD("Qc"); }
        }

        [DisplayName("Costante K di invaso")]
        [Description("Constante di invaso K")]
        [Category(catVerIdrQmax)]
        [FilterColor(true), SdM(uSdM.min, uSdM.min)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double Kinvaso
        {
            // Settable, and hidden under EI unless the calculation method is Invaso-K.
            get { return getVarD("Kinvaso"); }
            set { setVar("Kinvaso", value); }
        }

        [DisplayName("Coeff.udometrico")]
        [Description("Coefficiente udometrico [l/s/ha]")]
        [Category(catVerIdrQmax)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double u
        {
            get { return getVarD("u"); }
        }

        [DisplayName("Tempo di corrivazione")]
        [Description("Tempo di corrivazione")]
        [Category(catVerIdrQmax)]
        [SdM(uSdM.min, uSdM.min)]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double tc
        {
            get { return getVarD("tc"); }
        }

        [Description("Intensità di pioggia")]
        [Category(catVerIdrQmax)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        public double intensità
        {
            get { return getVarD("intensità"); }
        }

        [DisplayName("Area colante totale")]
        [Description("Area colante totale")]
        [Category(catVerIdrQmax)]
        [SdM(uSdM.ha, uSdM.ha)]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Extended(true)]
        public double SumAc
        {
            // Read-only network totals. They are not computed anywhere in this class.
            get { return getVarD("SumAc"); }
        }

        [DisplayName("Coefficiente Phi medio globale")]
        [Description("Phi medio")]
        [Category(catVerIdrQmax)]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Extended(true)]
        public double AvgPhi
        {
            get { return getVarD("AvgPhi"); }
        }

        [DisplayName("Volume proprio totale")]
        [Description("Volume proprio della rete")]
        [Category(catVerIdrQmax)]
        [SdM(uSdM.mc, uSdM.mc)]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Extended(true)]
        public double Wo
        {
            get { return getVarD("Wo"); }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [Description("Tirante idrico per la Qnera")]
        [Category(catVerIdrQnere)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double hmin
        {
            get { return getVarD("hmin"); }
        }

        [DisplayName("h")]
        [SdM(uSdM.cm, uSdM.inch)]
        [Description("Tirante idrico per la Qnera di punta")]
        [Category(catVerIdrQnereP)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double hnp
        {
            get { return getVarD("hnp"); }
        }

        [DisplayName("Vnera di punta")]
        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [Description("Velocità per Qnera di punta")]
        [Category(catVerIdrQnereP)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double Vnp
        {
            get { return getVarD("Vnp"); }
        }

        #region Dati di Simulazione

        [DisplayName("Portata")]
        [Description("Portata della simulazione")]
        [Category("S.2) Risultati Simulazione")]
        [SdM(uSdM.mc_sec, uSdM.mc_sec)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double flow
        {
            get { return getVarD("flow"); }
        }

        [DisplayName("Velocità")]
        [Description("Velocità della simulazione")]
        [Category("S.2) Risultati Simulazione")]
        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double velocity
        {
            get { return getVarD("velocity"); }
        }

        [DisplayName("Profondità")]
        [Description("Profondità della simulazione")]
        [Category("S.2) Risultati Simulazione")]
        [SdM(uSdM.m, uSdM.m)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double depth
        {
            get { return getVarD("depth"); }
        }

        [DisplayName("Volume")]
        [Description("Volume della simulazione")]
        [Category("S.2) Risultati Simulazione")]
        [SdM(uSdM.mc, uSdM.mc)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double volume
        {
            get { return getVarD("volume"); }
        }

        [DisplayName("Capacità")]
        [Description("Capacità della simulazione")]
        [Category("S.2) Risultati Simulazione")]
        [SdM(uSdM.mc, uSdM.mc)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double capacity
        {
            get { return getVarD("capacity"); }
        }
        [DisplayName("Portata max")]
        [Description("Portata massima della simulazione")]
        [Category("S.3) Bilancio Simulazione")]
        [SdM(uSdM.mc_sec, uSdM.mc_sec)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double flow_max
        {
            // Filled only by the static getSimulData pass, as the largest flow among this object's
            // simulation records.
            get { return getVarD("flow_max"); }
        }

        [DisplayName("Velocità max")]
        [Description("Velocità massima della simulazione")]
        [Category("S.3) Bilancio Simulazione")]
        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double velocity_max
        {
            // Filled by getSimulData alongside flow_max, from the velocity records.
            get { return getVarD("velocity_max"); }
        }

        [Description("Coefficiente di sicurezza")]
        [Category("V.1) Verifica Idraulica Qmax")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(1, 1, 0)]
        public double Cs
        {
            get
            {
                // For meteor and reflux, every read recomputes Qmax/Qo and stores it, replacing
                // the value veridr wrote: Qmax 0.05 and Qo 0.04 give 1.25. A zero Qo gives 0.
                // Other extensions return the stored value.
                if (getExt().Equals("meteor") || getExt().Equals("reflux"))
                {
                    double Qo = this.Qo;
                    if (Qo == 0) return setVarD("Cs", 0);
                    return setVarD("Cs", Qmax / Qo);
                }
                else return getVarD("Cs");
            }
        }
        #endregion Dati di Simulazione
        #region Chart
        public override string[] getChartList()
        {
            // Inside the simulation environment the five simulation series follow the two rating
            // curves. getChartData maps modes 1 and 2 to the curves and 3 to 7 to flow, depth,
            // velocity, volume and capacity, in this order.
            if (csiComponent.bAmbienteSimulazione)
                return new string[] { "h-Q","h-V","Simul.flow", "Simul.depth", "Simul.velocity", "Simul.volume", "Simul.capacity" };

            return new string[] { "h-Q", "h-V" };
        }

        /// <summary>
        /// Modes 1 and 2 rebuild the section and sample depth t from 0.01 m in steps of 0.01 up to
        /// the total height. Each sample plots flow or velocity, rounded to 2 decimals, against t
        /// over the height: a 0.40 m section gives about 40 points. These curves use pendenza, not
        /// pendenza_calc. Modes 3 to 7 delegate to the component's simulation data, and any other
        /// mode returns null.
        /// </summary>
        public override csiChartData getChartData(csiChartMode mode)
        {
            csiChartData chart = null;
            if (mode.mode == 1 || mode.mode == 2)
            {
                this.createSez();
                // Only a section that was never built returns null. An unknown shape type makes
                // createSez throw, and the exception reaches the caller.
                if (Object.Equals(sez, null)) return null;
                double h = sez.getHTot();
                chart = new csiChartData();
                csiSeriesDataChart line = null;
                
                if (mode.mode == 1)
                {
                    chart.Title = "Scala Deflusso h-Q";
                    line = new csiSeriesDataChart("Q-h", "Q[mc/s]", "h/D", csiChartType.Line);
                    for (double t = 0.01; t <= h; t += 0.01)
                    {
                        double Qs = sez.getQu(t, this.pendenza / 100);
                        line.addPoint(Math.Round(Qs, 2), t / h);
                    }
                    chart.addSeries(line);
                }
                else if (mode.mode == 2)
                {
                    chart.Title = "Scala Deflusso h-V";
                    line = new csiSeriesDataChart("V-h", "V[m/s]", "h/D", csiChartType.Line);
                    for (double t = 0.01; t <= h; t += 0.01)
                    {
                        double Vs = sez.getVu(t, this.pendenza / 100);
                        line.addPoint(Math.Round(Vs, 2), t / h);
                    }
                    chart.addSeries(line);
                }
            }
            else if (mode.mode == 3)
                return this.component.getSimulChartData(mode, this, "flow");
            else if (mode.mode == 4)
                return this.component.getSimulChartData(mode, this, "depth");
            else if (mode.mode == 5)
                return this.component.getSimulChartData(mode, this, "velocity");
            else if (mode.mode == 6)
                return this.component.getSimulChartData(mode, this, "volume");
            else if (mode.mode == 7)
                return this.component.getSimulChartData(mode, this, "capacity");
            
            return chart;
        }
        #endregion Chart
        
        /// <summary>
        /// Builds sez from the tipologia shape. Colebrook-White (CW) is used when the extension is
        /// meteor, reflux or dep and Qo is positive; otherwise the formula named in
        /// CalcoloReteFognatura.Formula is used. The method returns without touching sez when there
        /// is no shape, and throws for a shape type not listed.
        /// </summary>
        public void createSez()
        {
            sezIdr.TipoFormulaPL formulamoto;
            if ((this.getExt().Equals("meteor") || this.getExt().Equals("reflux")||this.getExt().Equals("dep")) && this.Qo > 0)
                formulamoto = sezIdr.TipoFormulaPL.CW;
            else
                formulamoto = sezIdr.getFormulaPL(csiParser.resolve(this.component, "CalcoloReteFognatura.Formula"));

            double Kvals = this.K;
            // A zero roughness falls back to 70 for the other formulas. The CW branch below
            // recomputes the value from K itself.
            if (Kvals == 0) Kvals = 70;
            // For CW the roughness is K divided by 1000, so a Kcw of 1 becomes 0.001.
            if (formulamoto == sezIdr.TipoFormulaPL.CW)
                Kvals = K / 1000;

            csiTipologia tip = getTipologia();
            csiForma2D forma = null;
            if (tip != null && tip.Forma2D != null)
            {
                forma = tip.Forma2D;
            }
            else
                return;

            if (forma.Tipo.Equals("Circolare cava"))
            {
                // Circular and ovoid sections are sized by the inner diameter in metres, so wall
                // thickness does not affect capacity.
                sez = new sezCirc("S",forma.getDiametroInterno(uSdM_L.m), formulamoto, Kvals);
            }
            else if (forma.Tipo.Equals("Ovoidale"))
            {
                sez = new sezOvoid("S", forma.getDiametroInterno(uSdM_L.m), formulamoto, Kvals);
            }
            else if (forma.Tipo.Equals("Rettangolare"))
            {
                // Rectangular sections take the shape's length as width and its height, with a
                // third argument of 0.
                sez = new sezRett("S", forma.getLunghezza(uSdM_L.m), forma.getAltezza(uSdM_L.m), 0, formulamoto, Kvals);
            }
            else if (forma.Tipo.Equals("Trapezia"))
            {
                // The inclination is in degrees and is passed as its tangent: 45° gives 1.
                sez = new sezTrap("S", forma.getLunghezza(uSdM_L.m), forma.getAltezza(uSdM_L.m),
                    Math.Tan((forma.getInclinazione() * Math.PI / 180)), formulamoto, Kvals);
            }
            else if (forma.Tipo.Equals("Scatolare"))
            {
                // Box sections use kind 0, 1 or 2 for plain, centre channel or side channel. The
                // channel size is the shape diameter minus thickness, and the same roughness is
                // passed for both roughness arguments.
                sez = new sezScat("S", 0, forma.getLunghezza(uSdM_L.m), forma.getAltezza(uSdM_L.m),
                    0, 0, formulamoto, Kvals, Kvals);
            }
            else if (forma.Tipo.Equals("Scatolare con fondello centrale"))
            {
                sez = new sezScat("S", 1, forma.getLunghezza(uSdM_L.m), forma.getAltezza(uSdM_L.m),
                    0, forma.getDiametro(uSdM_L.m) - forma.getSpessore(uSdM_L.m),
                    formulamoto, Kvals, Kvals);
            }
            else if (forma.Tipo.Equals("Scatolare con fondello laterale"))
            {
                sez = new sezScat("S", 2, forma.getLunghezza(uSdM_L.m), forma.getAltezza(uSdM_L.m), 0,
                    forma.getDiametro(uSdM_L.m) - forma.getSpessore(uSdM_L.m),
                    formulamoto, Kvals, Kvals);
            }
            else
            {
                // Any other shape type throws. veridr catches it and gives up, but getChartData
                // and ExecuteAction do not catch it.
                throw (new Exception("Tipo di sezione non riconosciuto!"));
            }
        }
        
        /// <summary>
        /// A section that cannot be built makes the method return silently. Any exception during
        /// the calculation is swallowed, which leaves the results written before the failure and
        /// the older values after it.
        /// </summary>
        public void veridr()
        {
            try
            {
                this.createSez();
            }
            catch (Exception)
            {
                return;
            }
            try
            {
                // The depth for Qo at slope pendenza_calc/100 (0.5 % becomes 0.005) is stored in
                // cm. Each following call reads h back through the property and divides by 100, so
                // h must be written first.
                setVarD("h", sez.gethu(Qo, pendenza_calc / 100.0) * 100);
                setVarD("V", sez.getVu(h / 100, pendenza_calc / 100.0));
                setVarD("Zita", sez.getZita(h / 100));
                setVarD("Corda", sez.getCorda(h / 100));
                setVarD("Chi", sez.getChi(h / 100));
                setVarD("Sigma", sez.getSigma(h / 100));
                setVarD("Ri", sez.getRi(h / 100));
                setVarD("hc", sez.gethc(Qo));
                setVarD("Vc", sez.getVc(h / 100));
                setVarD("Qc", sez.getQc(h / 100));
                setVarD("Froude", sez.getFr(h / 100, pendenza_calc / 100));
                // Fill ratio in percent, with both depths in cm: h 28 and a total height of 0.40 m
                // give 28/40*100 = 70.
                setVarD("Gr", (h / (sez.getHTot() * 100) * 100));
                if (Vmin > 0)
                    setVarD("Tdet", lunghezza_calc / Vmin / 60);
                else
                    setVarD("Tdet", 0);

                setVarS("Alveo", sez.getTipoAlveo(Qo, pendenza_calc / 100));
                setVarD("Qmax", sez.getQuMax(pendenza_calc / 100));
                setVarD("Ht", sez.getHTot());
                // For meteor and reflux with a positive Qo, the library result replaces Cs with
                // res[0] over Qo in l/s, and replaces V with res[1]. The internal diameter passed
                // is diametro minus twice spessore, in mm.
                if (getExt().Equals("meteor") || getExt().Equals("reflux"))
                {
                    if (Qo > 0)
                    {
                        double[] res = libf_QMeteoriche.calcQmaxCollettore(coeffRiemp, diametro - 2 * spessore, K, pendenza_calc);
                        if (res != null)
                        {
                            setVarD("Cs", res[0] / (Qo * 1000));
                            setVarD("V", res[1]);
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Area-weighted totals over every type-530 object whose Recapito equals the key. res[0] is
        /// the total area, res[1] the weighted Phi, and res[2] the weighted Wp, which is
        /// accumulated in the sum named TempoRuscellamentoTot. Areas of 1000 with Phi 0.8 and 3000
        /// with Phi 0.4 give 4000 and 0.5. No areas, or a zero total, leave the averages at 0.
        /// </summary>
        public double[] getParametriDeflusso(string recapito)
        {
            double SuperficieTot = 0;
            double TempoRuscellamentoTot = 0;
            double PhiTot = 0;
            double[] res = new double[3];
            csiObject[] objs = component.getObjects(530, "Recapito", recapito);
            if (!Object.Equals(objs, null))
            {
                foreach (csiAreaColante area in objs)
                {
                    double superfi = area.getSuperficie();
                    SuperficieTot += superfi;
                    TempoRuscellamentoTot += superfi * area.Wp;
                    PhiTot += superfi * area.Phi;
                }
                res[0] = SuperficieTot;
                if (SuperficieTot != 0)
                {
                    res[1] = PhiTot / SuperficieTot;
                    res[2] = TempoRuscellamentoTot / SuperficieTot;
                }
            }
            return res;
        }

        /// <summary>
        /// Adds Abitanti from type-530 areas and Utenza from type-538 areas that name this
        /// collector as Recapito. The result is 0 when neither kind is linked.
        /// </summary>
        int getNumUtenze()
        {
            int utenze = 0;
            // trovo l'area colante
            csiObject[] objs = component.getObjects(530, "Recapito", objectName() + "." + Nome);
            if (!Object.Equals(objs, null))
            {
                foreach (csiAreaColante area in objs)
                {
                    utenze += area.Abitanti;
                }
            }
            // trovo l'area di consumo
            objs = component.getObjects(538, "Recapito", objectName() + "." + Nome);
            if (!Object.Equals(objs, null))
            {
                foreach (csiAreaConsumo area in objs)
                {
                    utenze += area.Utenza;
                }
            }
            return utenze;
        }

        /// <summary>
        /// Returns Qe plus Qinc of the type-116 object named by Origine, or 0 when none is found.
        /// </summary>
        public double calcQo()
        {
            csiPozzettoFogna pozzetto = (csiPozzettoFogna)(object)component.getElementoByLinkName(
                                        new int[] { 116 }, this.Origine);
            if (!Object.Equals(pozzetto, null))
            {
                return pozzetto.Qe + pozzetto.Qinc;
            }
            return 0;
        }

        /// <summary>
        /// Only fgn models get a value: EI reads ProgettoReteFognatura.Kp and SS reads
        /// CalcoloReteFognatura.Kp. Any other case returns 0.
        /// </summary>
        public double getKp()
        {
            double var = 0;
            if (csiTaskManager.isEI() && this.getExt().Equals("fgn"))
                var = csiParser.resolveD(this.component, "ProgettoReteFognatura.Kp"); 
            else if (csiTaskManager.isSS() && this.getExt().Equals("fgn"))
                var = csiParser.resolveD(this.component, "CalcoloReteFognatura.Kp");
            return var;
        }

        /// <summary>
        /// The defaults 200 and 0.8 apply only when neither EI nor SS is running. EI reads both
        /// values from ProgettoReteFognatura. SS reads only the dotazione, keeps 0.8, and warns
        /// when the dotazione is 0, which makes the result 0. Example: 50 users give
        /// 50*200/86400*0.8 ≈ 0.0926.
        /// </summary>
        public double calcQnera(double utenza)
        {
            double var = 200;
            double kp = 0.8;
            if (csiTaskManager.isEI())
            {
                var = csiParser.resolveD(this.component, "ProgettoReteFognatura.Dotazione");
                kp = csiParser.resolveD(this.component, "ProgettoReteFognatura.Cp");
            }
            else if (csiTaskManager.isSS())
            {
                var = csiParser.resolveD(this.component, "CalcoloReteFognatura.Dotazione");
                if (var == 0)
                    csiActionCommand.ShowMessage(this.component, this, "Controllare i parametri di dotazione e di punta nel pannello di calcolo");
            }
            return utenza * var / 86400 * kp;
        }

        public override bool invalidateCalc(string name)
        {
            // A change to Tipologia, Phi or Ac is reported as invalidating the calculation, and
            // recalc then clears the component's bCalculate flag.
            if (ExtStrings.existsString(name, "Tipologia;Phi;Ac"))
                return true;
            else
                return false;
        }
        /// <summary>
        /// Ricalcola il collettore se c'è la tipologia
        /// </summary>
        public override bool recalc(string name)
        {
            // veridr runs only when the tipologia has a real name and the extension is not prffgn.
            // The method always returns true, so the Profilo corrente action always continues past
            // its recalc call.
            csiTipologia tip = this.getTipologia();
            if (tip != null && !tip.Nome.Equals("") && !tip.Nome.Equals("(non assegnato)") && !this.getExt().Equals("prffgn"))
            {
                this.veridr();
                if (this.component.bCalculate && invalidateCalc(name))
                {
                    this.component.bCalculate = false;
                }
            }
            return true;
        }

        /// <summary>
        /// Qn is computed from the fresh count before Utenze is stored, so the two stay consistent.
        /// </summary>
        public void updateUtenze()
        {
            int utenze = getNumUtenze();
            this.Qn = calcQnera(utenze);
            this.Utenze = utenze;
        }

        /// <summary>
        /// Same aggregation as calc with Ac, but it also stores the area itself.
        /// </summary>
        public void updateAc()
        {
            double[] res = getParametriDeflusso("CollettoreScarico." + Nome);
            this.Ac = res[0];
            this.Phi = res[1];
            this.Wp = res[2];
        }

        /// <summary>
        /// Only the quantity N is filled, taken from the criterion and rounded to 2 decimals. H, D
        /// and P are passed as 0.
        /// </summary>
        public override csiRigoComputo addRigoComputo(csiComponent cmpComponent, csiVoceComputo voce,
                                                      csiCriterioComputo criterio)
        {
            double H = 0;
            double N = Math.Round(resolveCriterioComputo(criterio), 2);
            double D = 0;
            double P = 0;
            return csiRigoComputo.add(cmpComponent, voce, "-Collettore " + Nome + " L=" + Lunghezza.ToString("0.##"), H, N, D, P);
        }
        /// <summary>
        /// Override della funzione definita in csiProduct
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override csiVerificaIdraulica getVerificaIdraulica(int mode)
        {
            // Runs veridr first, so Qo, V, Qmax and Gr are current. The check fails when Qo is 0
            // or above Qmax: Qo 0.03 against Qmax 0.025 gives the status Qo>0.03>0.025. Limits
            // resolved from the static option expressions apply only when positive, and any breach
            // replaces the status, including Qo=0. The status is stored in VerificaIdraulica, with
            // green for a pass and red for a failure.
            this.veridr();
            csiVerificaIdraulica vi = new csiVerificaIdraulica();
            vi.Qp = this.Qo;
            vi.V = this.V;
            vi.Qmax = this.Qmax;

            if (!__opzioniVerificaVmin.Equals(""))
                vi.Vmin = csiParser.resolveD(component, __opzioniVerificaVmin);
            if (!__opzioniVerificaVmax.Equals(""))
                vi.Vmax = csiParser.resolveD(component, __opzioniVerificaVmax);
            if (!__opzioniVerificaGrmin.Equals(""))
                vi.Grmin = csiParser.resolveD(component, __opzioniVerificaGrmin);
            if (!__opzioniVerificaGrmax.Equals(""))
                vi.Grmax = csiParser.resolveD(component, __opzioniVerificaGrmax);

            setVarD("Qmax", vi.Qmax);
            // bResult needs a non-zero flow that does not exceed capacity. Equality passes.
            vi.bResult = vi.Qp <= vi.Qmax && vi.Qp != 0;
            if (vi.Qp == 0)
                vi.status = "Qo=0";
            else if (vi.bResult)
                vi.status = "OK";
            else
                vi.status = "Qo>Qmax: " + vi.Qp.ToString("0.######") + ">" +
                                          vi.Qmax.ToString("0.######");
            if (vi.Vmin > 0 || vi.Vmax > 0 || vi.Grmin > 0 || vi.Grmax > 0)
            {
                bool bOUTVmin = vi.Vmin > 0 && V < vi.Vmin;
                bool bOUTVmax = vi.Vmax > 0 && V > vi.Vmax;
                bool bOUTGrmin = vi.Grmin > 0 && Gr < vi.Grmin;
                bool bOUTGrmax = vi.Grmax > 0 && Gr > vi.Grmax;
                if (bOUTVmin || bOUTVmax || bOUTGrmin || bOUTGrmax)
                {
                    vi.bResult = false;
                    vi.status = "Limiti di verifica non soddisfatti";
                }
            }
            setVarS("VerificaIdraulica", vi.status);
            if (vi.bResult)
                vi.color = new csiColor(0, 255, 0);
            else
                vi.color = new csiColor(255, 0, 0);
            return vi;
        }
        /// <summary>
        /// Override della funzione definita in csiProduct
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override csiVerifica getVerifica(int mode)
        {
            // Returns what getVerificaIdraulica gives, which also refreshes VerificaIdraulica and
            // Qmax as side effects.
            csiVerificaIdraulica vi = null;
            csiVerificaStatica vs = null;
            vi = this.getVerificaIdraulica(mode);
            if (!Object.Equals(vi, null) && !Object.Equals(vs, null))
            {
                vi.status = vi.status + "-" + vs.status;
                return vi;
            }
            else if (!Object.Equals(vi, null))
            {
                return vi;
            }
            else if (!Object.Equals(vs, null))
            {
                return vs;
            }
            else
            {
                return base.getVerifica(mode);
            }
        }

        public override double getZini()
        {
            try
            {
                // Takes the start value from the Fognatura.Zini setting and uses the base value
                // only when resolving throws.
                return csiParser.resolveD(this.component, "Fognatura.Zini");
            }
            catch { }
            return base.getZini();
        }

        public override double getDeltaZ()
        {
            try
            {
                // Same pattern as getZini for Fognatura.deltaZ.
                return csiParser.resolveD(this.component, "Fognatura.deltaZ");
            }
            catch { }
            return base.getDeltaZ();
        }

        public override int getTipoRecapito()
        {
            return 116;
        }

        public override List<int> getTipiOrigine()
        {
            // dep models accept eight object types as origin, and every other extension accepts
            // 116 and 575. init passes this list to fillLinkNameList.
            List<int> tipi = new List<int>();
            if (getExt().Equals("dep"))
            {
                tipi.Add(116);
                tipi.Add(270);
                tipi.Add(271);
                tipi.Add(272);
                tipi.Add(274);
                tipi.Add(276);
                tipi.Add(275);
                tipi.Add(273);
            }
            else
            {
                tipi.Add(116);
                tipi.Add(575);
            }
            return tipi;
        }

        public override List<int> getTipiRecapito()
        {
            // Same as the origin list, except that dep recipients also allow types 279 and 278.
            List<int> tipi = new List<int>();
            if (getExt().Equals("dep"))
            {
                tipi.Add(116);
                tipi.Add(270);
                tipi.Add(271);
                tipi.Add(272);
                tipi.Add(274);
                tipi.Add(276);
                tipi.Add(275);
                tipi.Add(273);
                tipi.Add(279);
                tipi.Add(278);
            }
            else
            {
                tipi.Add(116);
                tipi.Add(575);
            }
            return tipi;
        }

        /// <summary>
        /// Counts the internal elements with a non-zero Salto, or returns 0 when none are loaded.
        /// Unlike the overloads below, it does not load them.
        /// </summary>
        public override int getNumSalti()
        {
            int i = 0;
            if (Object.Equals(elemInterni, null))
                return i;

            foreach (csiObject obj in elemInterni)
            {
                if (obj.getVarD("Salto") != 0)
                    i++;
            }
            return i;
        }

        /// <summary>
        /// Returns the first non-zero Salto whose LinkPos is i or v followed by i: for i=3 that is
        /// 3 or v3. Otherwise it returns 0.
        /// </summary>
        public override double getSalto(int i)
        {
            if (Object.Equals(elemInterni, null))
                return 0;

            foreach (csiObject obj in elemInterni)
            {
                double salto = obj.getVarD("Salto");
                if (salto != 0)
                {
                    string link = obj.getVarS("LinkPos");
                    if (!link.Equals(""))
                    {
                        if (link.Equals(i.ToString())) return salto;
                        if (link.Equals("v" + i.ToString())) return salto;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Sums the drops at vertices 1 to v-1, plus vertex v when the flag is set, then adds drops
        /// placed at progressives up to vertex v's progressive: 0.2 at v2 and 0.5 at p30, with v=3
        /// at 40 m, give 0.7. A v beyond the coordinate count returns 0. Type-116 internal elements
        /// are loaded if none are cached.
        /// </summary>
        public override double getNumSalti(int v, bool bIncludiSaltoVertice)
        {
            double somma = 0;
            if (this.elemInterni == null)
                elemInterni = getElementiInterni(new int[] { 116 });
            if (Object.Equals(elemInterni, null) || v > this.coords.Length)
                return somma;

            // The vertex loop relies on getSalto, which also accepts a LinkPos that is a plain
            // number.
            for (int i = 1; i < v; i++)
                somma += getSalto(i);

            if (bIncludiSaltoVertice)
                somma += getSalto(v);

            //Prendo in considerazione le progressive di arrivo dei vertici
            double ProgAttuale = csiRappresentazioneMultiLinea.getProg(this, v, false);//v è un vertice
            foreach (csiObject obj in elemInterni)
            {
                if (obj.getVarS("LinkPos").StartsWith("p") && obj.getVarD("Salto")!=0)
                {
                    string LinkPos = obj.getVarS("LinkPos").Substring(1);
                    if (!LinkPos.Equals(""))
                    {
                        double Prog = Convert.ToDouble(LinkPos);
                        if (bIncludiSaltoVertice && Prog <= ProgAttuale)
                            somma += obj.getVarD("Salto");
                        else if (!bIncludiSaltoVertice && Prog < ProgAttuale)
                            somma += obj.getVarD("Salto");
                    }
                }
            }
            return somma;

        }

        /// <summary>
        /// Sum by progressive. p drops compare their own progressive, and v drops compare the
        /// progressive of their vertex. The flag decides whether a drop exactly at prog counts. A
        /// LinkPos that is a plain number is not matched here.
        /// </summary>
        public override double getNumSalti(double prog, bool bIncludiSaltoProg)
        {
            double somma = 0;
            this.checkElementiInterni();
            if (!Object.Equals(elemInterni, null))
            {
                foreach (csiObject obj in elemInterni)
                {
                    if (obj.getVarS("LinkPos").StartsWith("p") && obj.getVarD("Salto") != 0)
                    {
                        string LinkPos = obj.getVarS("LinkPos").Substring(1);
                        if (!LinkPos.Equals(""))
                        {
                            double Prog = Convert.ToDouble(LinkPos);
                            if (bIncludiSaltoProg && Prog <= prog)
                                somma += obj.getVarD("Salto");
                            else if (!bIncludiSaltoProg && Prog < prog)
                                somma += obj.getVarD("Salto");
                        }
                    }
                    //mi servono anche il contributo dei salti relativi ai vertici
                    else if (obj.getVarS("LinkPos").StartsWith("v") && obj.getVarD("Salto") != 0)
                    {
                        string linkPos = obj.getVarS("LinkPos").Substring(1);
                        if (!linkPos.Equals(""))
                        {
                            // The text after v must parse as a 16-bit integer, or Convert.ToInt16
                            // throws.
                            int LinkPos = Convert.ToInt16(linkPos);
                            double prog2 = csiRappresentazioneMultiLinea.getProg(this, LinkPos, false);
                            if (bIncludiSaltoProg && prog2 <= prog)
                                somma += obj.getVarD("Salto");
                            else if (!bIncludiSaltoProg && prog2 < prog)
                                somma += obj.getVarD("Salto");
                        }
                    }
                }
            }
            return somma;
        }

        /// <summary>
        /// Returns the internal elements placed at a progressive strictly between prog1 and prog2.
        /// It returns null when none are loaded, and an empty array when none fall inside.
        /// </summary>
        public override csiObject[] getPozzetti(double prog1, double prog2)
        {
            List<csiObject> list = new List<csiObject>();
            if (Object.Equals(elemInterni, null))
                return null;

            foreach (csiObject obj in elemInterni)
            {
                if (obj.getVarS("LinkPos").StartsWith("p"))
                {
                    string LinkPos = obj.getVarS("LinkPos").Substring(1);
                    if (!LinkPos.Equals(""))
                    {
                        double Prog = Convert.ToDouble(LinkPos);
                        if (Prog > prog1 && Prog < prog2)
                            list.Add(obj);
                    }
                }
            }
            return list.ToArray();
        }
        public virtual int getTypeVertex() { return 154; }

        /// <summary>
        /// Creates one csiVertice per coordinate, named Nome.i with LinkPos i counted from 1, and
        /// adds each to the component. Its position is the coordinate plus the reference offset
        /// when a csiRifInfo exists.
        /// </summary>
        public override void makeVertex()
        {
            csiRifInfo rif = this.getRif();
            this.coords = loadCoords(0);
            for (int i = 1; i <= this.coords.Length; i++)
            {
                string tipoPunto = "";
                csiVertice ver = new csiVertice(component);
                ver.createDataRow();
                ver.setDefault();
                ver.Stile = csiEMTrasporto.StileVertice;
                ver.Link = getLink();
                ver.LinkPos = i.ToString();
                ver.Nome = this.Nome + "." + i.ToString();
                if (rif != null)
                {
                    // The reference offset applies only to X and Y. The vertex gets no Z here.
                    ver.setVar("X", rif.x + coords[i - 1].x);
                    ver.setVar("Y", rif.y + coords[i - 1].y);
                }
                else
                {
                    ver.setVar("X", coords[i - 1].x);
                    ver.setVar("Y", coords[i - 1].y);
                }
                double prog = csiRappresentazioneMultiLinea.getProg(this, i, false);
                if (i == 1 || i == csiRappresentazioneMultiLinea.getNumVertex(this))
                {
                    tipoPunto += "E";
                }
                else
                {
                    tipoPunto += "I";
                }
                component.addNewObject(ver);
            }
        }

        /// <summary>
        /// Sets the column list for table commands, which use cmd 1. meteor, reflux and dep use
        /// fixed lists whatever the mode. Otherwise modes 1 to 6 match Geometria, Dati Nere, Dati
        /// Pioggia, Verifiche, Verifiche nere and Moto uniforme from getCommands, and mode 0
        /// depends on Fognatura.usaNodi. Modes not listed keep their columns.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ExtStrings.existsString(getExt(), "meteor;reflux"))
                    ac.columns = "Nome;Tipologia;lunghezza_calc;pendenza_calc;Origine;Recapito;Qo";
                else if(getExt()=="dep")
                {
                    ac.columns = "Nome;Origine;Recapito;Tipologia;lunghezza_calc;pendenza_calc;Qo";
                }
                else if (ac.mode == 0)
                {
                    if (csiParser.resolveB(this.component, "Fognatura.usaNodi"))
                        ac.columns = "Nome;Origine;Recapito;Tipologia;Lunghezza;Qini;Qend;" +
                                     "pendenza;TipologiaScavo;Stile;Tags";
                    else
                        ac.columns = "Nome;Tipologia;Lunghezza;Qini;Qend;" +
                                     "pendenza;TipologiaScavo;Stile;Tags";
                }
                else if (ac.mode == 1)
                    ac.columns = "Nome;Tipologia;Lunghezza;pendenza";
                else if (ac.mode == 2)
                    ac.columns = "Nome;Tipologia;Scabrezza;dm;Utenze;Cp;Qn";
                else if (ac.mode == 3)
                    ac.columns = "Nome;Tipologia;Scabrezza;Ac;Phi;Wp;tr";
                else if (ac.mode == 4)
                    ac.columns = "Nome;Tipologia;lunghezza_calc;pendenza_calc;"
                               + "Qo;V;Qmax;Gr;Verifica";
                else if (ac.mode == 5)
                    ac.columns = "Nome;Tipologia;lunghezza_calc;pendenza_calc;Qnt;Qntp;Vmin;hmin;GrNere;Qmax";
                else if (ac.mode == 6)
                    ac.columns = "Nome;Tipologia;Qo;V;hmax;Alveo;Froude;hc";
                else if (ac.mode == 7)
                    ac.columns = "Nome;Tipologia";
                else if (ac.mode == 8)
                    ac.columns = "Nome;Tipologia;flow;depth;velocity;volume;capacity";
                else if (ac.mode == 9)
                    ac.columns = "Nome;Tipologia;flow_max;velocity_max";
            }
            return ac;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is turned into a title through the current command set. Only two
            // titles are handled here, and every other title goes to the base class.
            string command = component.getCommandKey(this.getCommands(), action);

            // Shows Q, slope, flow type, h and hc, then asks for a start depth between 0.1 and the
            // total height, defaulting to half of it: 0.3 for a 0.6 m section. Empty, 0, or a
            // value not below the total height cancels the action. The water-surface profile is
            // then computed with PrfCor.
            if (command.Equals("Profilo corrente"))
            {
                if (this.recalc("@profilo"))
                {
                    this.createSez();
                    csiActionCommand.ShowMessage(this.component, this, "Q[mc/s]=" + ExtConvert.ToString(this.Qo) +
                                                    " I[%]=" + ExtConvert.ToString(this.pendenza) +
                                                    " " + this.Alveo +
                                                    " hu=" + ExtConvert.ToString(this.h / 100) +
                                                    " hc=" + ExtConvert.ToString(this.hc));

                    double h_iniziale = sez.getHTot() * 0.5;
                    string inpText = ExtConvert.ToString(h_iniziale);
                    inpText = csiActionCommand.getInputNumber(this.component, this,
                                                              "Inserire altezza iniziale",
                                                              "[0.1;" + sez.getHTot().ToString() + "]",
                                                              inpText, 300);
                    // Object.Equals compares strings by value, so only the exact texts empty and 0
                    // cancel here.
                    if (Object.Equals(inpText, "") || Object.Equals(inpText, "0"))
                        return true;

                    h_iniziale = ExtConvert.ToDouble(inpText);
                    if (h_iniziale >= sez.getHTot())
                        return true;
                   
                    PrfCor prfcor = new PrfCor();
                    prfcor.tipocalcolo = 0;
                    prfcor.ho = h_iniziale;
                    // The profile uses pendenza as a fraction and Lunghezza, not the computed
                    // pendenza_calc and lunghezza_calc.
                    prfcor.pend = this.pendenza / 100;
                    prfcor.Q = this.Qo;
                    prfcor.sez = this.sez;
                    prfcor.L = this.Lunghezza;
                    prfcor.Calculate();

                    if (prfcor.results.Count > 0)
                    {
                        // Old type-3167 rows are cleared only when there are new results.
                        // Otherwise the list editor opens on the earlier rows.
                        this.component.clearData(3167);
                        foreach (PrfCor.DatiProfilo res in prfcor.results)
                        {
                            csiPrfCorData.add(this.component, res.h, res.E, res.DE, res.J, res.Jm, res.DS, res.S, res.Spinta);
                        }
                    }
                    csiActionCommand.ShowListEditor(this.component, this, 3167, command, true);
                }
                return true;
            }
            else if (command.StartsWith("Crea immissione"))
            {
                csiDrawMode mode = ((IEdsCADView)sender).getCsiDrawMode();
                mode.view.changeLayer(this.getLayerName(mode));
                point3D[] pts = csiActionCommand.getPolyline(this.component, sender,
                    "inserisci immissione dal punto di connessione:");
                if (!Object.Equals(pts, null) && pts.Length >= 2)
                {
                    double kmin = 1;
                    double dmin = csiEMTrasporto.tolleranzaXYselezione;
                    point3D pt1 = pts[0];
                    if (!Object.Equals(pt1, null))
                    {
                        this.coords = loadCoords(0);
                        csiProduct divisione = null;
                        double d1 = 0;
                        int idx = csiRappresentazioneMultiLinea.getNearestVertex(this, mode,
                            Convert.ToDouble(pt1.x),
                            Convert.ToDouble(pt1.y), false);
                        //distanza di pt1 dal vertice
                        d1 = geometry.getDist(pt1, this.coords[idx - 1], true);
                        // getNearestVertex is 1-based, so coords[idx - 1] is that vertex. A point
                        // close to an end vertex does not split the pipe, but it still creates the
                        // immission through the idx checks below.
                        if (idx > 1 && idx < this.coords.Length && d1 <= dmin)
                        {
                            divisione = csiRappresentazioneMultiLinea.splitByVertex(this, mode, idx);
                        }
                        else if (d1 > dmin)//divido in progressiva
                        {
                            double prog = csiRappresentazioneMultiLinea.getProgByPoint(this, mode, pt1.x, pt1.y, true);
                            // -100 is what getProgByPoint returns for a point it cannot project.
                            // Progressives under 1 m are not split.
                            if (prog != -100 && prog >= kmin)
                            {
                                divisione = splitByProg(mode, prog, dmin);
                                if (divisione != null)
                                {
                                    divisione.coords = divisione.loadCoords(0);
                                    if (divisione.coords != null)
                                    {
                                        pts[0] = divisione.coords[0];//reimposto il punto iniziale
                                        // A successful split sets d1 to 0, so the creation step
                                        // below runs. A failed split leaves d1 above tolerance and
                                        // ends with the Impossibile message.
                                        d1 = 0;
                                    }
                                }
                            }
                        }
                      
                        if (d1 <= dmin)
                        {
                            if (!Object.Equals(divisione, null))
                            {
                                // updateDivide splits Ac, Utenze and Qn by length between the two
                                // pieces, and both are redrawn.
                                updateDivide(divisione);
                                this.redraw();
                                divisione.redraw();
                            }
                            csiCollettoreScarico col1 = @add(this.component,
                                this.component.getNextName(csiType(), ""), pts);
                            if (!Object.Equals(col1, null))
                            {
                                // The new collector's vertex order is reversed, and its start
                                // elevation is then tied to this collector by updateImmissione.
                                csiRappresentazioneMultiLinea.invertVertex(col1);
                                if (!Object.Equals(divisione, null))
                                {
                                    updateImmissione(this, col1);
                                }
                                else if (idx == 1)
                                {
                                    updateImmissione(this, col1);
                                }
                                else if (idx == coords.Length)
                                {
                                    updateImmissione(this, col1);
                                }
                                col1.redraw();
                            }
                        }
                        else
                        {
                            csiActionCommand.ShowMessage(this.component, this, "Impossibile creare l'immissione");
                        }
                    }
                }
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override List<int> getTipoElementiInterni()
        {
            List<int> tipi = new List<int>();
            tipi.Add(116);
            return tipi;
        }

        /// <summary>
        /// Removes the type-198 objects linked to this element from the view and from the data,
        /// along with the type-247 rows. A failure while clearing data is ignored.
        /// </summary>
        public void removeTracciati(IEdsCADView cadView)
        {
            csiObject[] objs = component.getObjects(198, "Elemento",
                getLinkName());
            if (!Object.Equals(objs, null))
            {
                foreach (csiObject var in objs)
                {
                    var.onRemoving();
                    if (!Object.Equals(cadView, null))
                        var.removeFromDraw((IEdsDrawView)cadView);
                }
            }
            try
            {
                component.clearData(198, "Elemento", getLinkName());
                component.clearData(247, "Elemento", getLinkName());
            }
            catch { }
        }

        /// <summary>
        /// Clears only the type-247 rows for this element, ignoring errors, and leaves the type-198
        /// objects in place.
        /// </summary>
        public void removeTracciatoAltimetrico(IEdsCADView cadView)
        {
            try
            {
                component.clearData(247, "Elemento", getLinkName());
            }
            catch { }
        }

        /// <summary>
        /// Also removes the internal elements from the view. If none are cached, they are loaded
        /// for the view's draw mode first.
        /// </summary>
        public override void removeFromDraw(IEdsDrawView cadview)
        {
            base.removeFromDraw(cadview);
            if (Object.Equals(elemInterni, null))
            {
                elemInterni = this.getElementiInterni(cadview.getCsiDrawMode());
            }
            if (!Object.Equals(elemInterni, null))
            {
                foreach (csiObject var in elemInterni)
                {
                    var.removeFromDraw(cadview);
                }
            }
        }

        /// <summary>
        /// Fills a profile pick at progressive prog. Qcp is the design elevation, Qsc lies one
        /// thickness and one diameter below it, Qfp a further thickness below, Qap half a diameter
        /// below Qcp, and Qfs the bedding thickness (sp_posa/100) below Qfp. Qcp 100, thickness
        /// 0.05, net height 0.4 and sp_posa 10 give 99.55, 99.50, 99.80 and 99.40. Ht adds
        /// V²/(2·9.81) to h.
        /// </summary>
        public override void fillDataPic(ref csiProfilo.dataPic pic, double prog)
        {
            if (Object.Equals(territorio, null))
                territorio = (csiTerritorio)(object)this.component.getTerritorio();
            pic.ptXY = this.getPointByProg(prog, false);
            if (!Object.Equals(pic.ptXY, null))
                pic.ptXY.z = this.getQuotaProgetto(prog);
            pic.Qt = Math.Round(territorio.getZ(pic.ptXY.x, pic.ptXY.y, uSdM.m, false), 2);
            pic.Qfp = pic.ptXY.z;
            pic.link = new csiObjectLink(this.getLink());
            csiForma2D forma = this.getTipologia().Forma2D;
            if (Object.Equals(forma, null)) return;
            double Diametro = 0;
            double Spessore = forma.getSpessore(uSdM_L.m);
            double Sp_Posa = 0;
            if(this.getTipologiaScavo()!=null)
            Sp_Posa = this.getTipologiaScavo().getParameter("sp_posa") / 100;
            // Only circular and ovoid shapes use their net height as the diameter. Other shapes
            // keep 0, so their levels differ only by thickness and bedding.
            if (forma.Tipo.StartsWith("Circolare") || forma.Tipo.StartsWith("Ovoidale"))
            {
                Diametro = forma.getAltezzaNetta(uSdM_L.m);
            }
            double Quota_terreno = this.getQuotaProgetto(prog);
            pic.Qcp = Quota_terreno;
            pic.Qsc = pic.Qcp - Spessore - Diametro;
            pic.Qfp = pic.Qsc - Spessore;
            pic.Qap = pic.Qcp - Diametro / 2;
            pic.Qfs = pic.Qfp - Sp_Posa;
            pic.h = this.getParamByProg(pic.Progressiva, "h");
            pic.hu = this.h / 100;
            pic.hc = this.hc;
            pic.Ht = pic.h + Math.Pow(this.V, 2) / (2 * 9.81);
        }

        public override double getParamByProg(double prog, string param)
        {
            // A prfcor model reads h at this progressive from the profile data. Every other model
            // returns the uniform depth in metres whatever prog is.
            if (this.getExt().Equals("prfcor") && param.Equals("h"))
                return csiPrfCorData.geth(this.component, prog);
            return this.h / 100;
        }

        /// <summary>
        /// Terrain at the first vertex minus its z minus the shape height: terrain 100, z 1.2 and
        /// height 0.5 give 98.3. It is 0 without coordinates or terrain, and a missing shape leaves
        /// the height at 0 because the exception is caught.
        /// </summary>
        public override double getQini()
        {
            if (this.coords == null)
                this.coords = loadCoords(0);
            if (this.coords == null) return 0;
            double altezza_di_polilinea=0;
            try
            {
            altezza_di_polilinea = getTipologia().Forma2D.getAltezza(uSdM_L.m);
            }
            catch { }
            if (territorio != null)
                return territorio.getZ(this.coords[0].x,
                                           this.coords[0].y, uSdM.m, false) - 
                                           this.coords[0].z - altezza_di_polilinea;
            return 0;
        }

        /// <summary>
        /// Like getQini at the last vertex, also subtracting every drop up to that vertex. onQend
        /// applies the inverse formula.
        /// </summary>
        public override double getQend()
        {
            if (this.coords == null)
                this.coords = loadCoords(0);
            if (this.coords == null) return 0;
            double altezza_di_polilinea = 0;
            try
            {
                altezza_di_polilinea = getTipologia().Forma2D.getAltezza(uSdM_L.m);
            }
            catch { }
            if (territorio != null)
                return territorio.getZ(this.coords[coords.Length - 1].x,
                                           this.coords[coords.Length - 1].y, uSdM.m, false)
                     - this.coords[coords.Length - 1].z
                     - this.getNumSalti(this.coords.Length, true) - altezza_di_polilinea;
            return 0;
        }

        /// <summary>
        /// Keeps the last vertex's z and recomputes the others from pendenza through the overload.
        /// </summary>
        public override void recalcQuote()
        {
            if (this.coords == null)
                this.coords = loadCoords(0);
            recalcQuote(this.coords[coords.Length - 1].z);
        }

        /// <summary>
        /// Gives the last vertex ZIni and walks upstream, setting pendenza from the terrain fall
        /// between the ends over the length. Each vertex gets terrain there minus (end terrain −
        /// ZIni + distance to end × slope + drops before that vertex). Terrain 105 and 100 over 100
        /// m with ZIni 1.5 give pendenza 5 and z 1.5 at the start too.
        /// </summary>
        public override void initQuote(double ZIni)
        {
            territorio = (csiTerritorio)component.getTerritorio();
            double x = 0, y = 0;

            this.coords = this.loadCoords(0);
            point3D pi = coords[0];
            point3D pf = coords[coords.Length - 1];

            if (territorio != null)
            {
                double zmon = territorio.getZ(pi.x, pi.y, uSdM.m, false);
                double zvalle = territorio.getZ(pf.x, pf.y, uSdM.m, false);
                double l = this.getLunghezza(false);
                double p = (zmon - zvalle) / l;
                double z2 = territorio.getZ(x + coords[coords.Length - 1].x, y + coords[coords.Length - 1].y, uSdM.m, false);

                coords[coords.Length - 1].z = ZIni;

                for (int i = coords.Length - 1; i > 0; i--)
                {
                    double L = l - csiRappresentazioneMultiLinea.getProg(this, i, false);
                    double z1 = territorio.getZ(x + coords[i - 1].x, y + coords[i - 1].y, uSdM.m, false);
                    double dz1 = z2 - ZIni + L * p ;
                    // Drops before vertex i push its z up by their total, the flag excluding a
                    // drop at vertex i itself.
                    dz1 += this.getNumSalti(i, false);//il getNumSalti dovrebbe partire da zero e contare dalla foce alla sorgente
                    coords[i - 1].z = z1 - dz1;
                }
                // The new z values and slope take effect only after saveCoords, and pendenza is
                // stored as a percentage.
                saveCoords(0, coords);
                this.pendenza = p * 100;
            }
        }

        /// <summary>
        /// Same walk as initQuote, but it keeps pendenza and ignores drops. With end terrain 100
        /// and z 1.5, a vertex 50 m upstream on terrain 101 at 2 % gets 101 − (98.5 + 1) = 1.5.
        /// </summary>
        public override void recalcQuote(double z)
        {
            territorio = (csiTerritorio)component.getTerritorio();
            double x = 0, y = 0;

            this.coords = this.loadCoords(0);
            if (territorio != null)
            {
                point3D pf = coords[coords.Length - 1];

                double zvalle = territorio.getZ(pf.x, pf.y, uSdM.m, false);
                double l = this.getLunghezza(false);
                double deltaz = zvalle - z;

                coords[coords.Length - 1].z = z;

                for (int i = coords.Length - 1; i > 0; i--)
                {
                    double L = l - csiRappresentazioneMultiLinea.getProg(this, i, false);
                    double z1 = territorio.getZ(x + coords[i - 1].x, y + coords[i - 1].y, uSdM.m, false);
                    double dz = L * this.pendenza / 100;
                    double dz1 = deltaz + dz;
                    coords[i - 1].z = z1 - dz1;
                }
                saveCoords(0, coords);
            }
        }

        /// <summary>
        /// Turns an entered start value into the end z for recalcQuote: zi = Qini − slope × length
        /// − drops, then terrain at the end − zi − drops − shape height. With no drops, Qini 98, 1
        /// % over 100 m, end terrain 99 and height 0.5 give zi 97 and z 1.5.
        /// </summary>
        public override void onQini(double Qini)
        {
            if (this.coords != null)
            {
                double salti = getNumSalti(this.coords.Length, true);
                double zi = Qini - this.pendenza / 100 * getLunghezza(false) - salti;
                double d = territorio.getZ(this.coords[this.coords.Length - 1].x,
                    this.coords[this.coords.Length - 1].y, uSdM.m, false);
                double altezza_di_polilinea = 0;
                try
                {
                    altezza_di_polilinea = getTipologia().Forma2D.getAltezza(uSdM_L.m);
                }
                catch { }
                this.recalcQuote(d - zi - salti - altezza_di_polilinea);
            }
        }

        /// <summary>
        /// Inverse of getQend, giving the end z as terrain − Qend − drops − shape height: terrain
        /// 99, Qend 97.5 and height 0.5 give 1.0.
        /// </summary>
        public override void onQend(double Qend)
        {
            if (this.coords != null)
            {
                double salti = getNumSalti(this.coords.Length, true);
                double d = territorio.getZ(this.coords[this.coords.Length - 1].x,
                    this.coords[this.coords.Length - 1].y, uSdM.m, false);
                double altezza_di_polilinea = 0;
                try
                {
                    altezza_di_polilinea = getTipologia().Forma2D.getAltezza(uSdM_L.m);
                }
                catch { }
                this.recalcQuote(d - Qend - salti - altezza_di_polilinea);
            }
        }

        /// <summary>
        /// After a slope change, keeps the end z, recomputes the upstream z values, then refreshes
        /// and redraws.
        /// </summary>
        public override void onPendenza()
        {
            if (this.coords == null)
                this.coords = this.loadCoords(0);
            if (this.coords != null)
            {
                this.recalcQuote(this.coords[coords.Length - 1].z);
                this.refresh();
                this.redraw();
            }
        }

        /// <summary>
        /// Creates, defaults, names, stores the coordinates and registers a new collector. A
        /// non-empty name is used only when no type-115 object already has it. A taken name keeps
        /// the one setDefault assigned, and an empty free name gets the next free one. A zero slope
        /// is set to 1 %.
        /// </summary>
        public static csiCollettoreScarico add(csiComponent component, string Name, point3D[] coords)
        {
            csiCollettoreScarico CS = new csiCollettoreScarico(component);
            CS.createDataRow();
            CS.setDefault();

            if (Object.Equals(component.getObject(CS.csiType(), "Nome", Name), null))
            {
                if (!Name.Equals("")) CS.Nome = Name;
                else CS.Nome = component.getNextName(CS.csiType(), "");
            }
            if (coords != null) CS.saveCoords(0, coords);
            if (CS.pendenza == 0) CS.pendenza = 1;
            component.addNewObject(CS);
            return CS;
        }

        /// <summary>
        /// Splits this collector's Ac, Utenze and Qn with the valle piece by length share, and
        /// copies Phi, tr and Wp to valle. Lengths of 30 m and 70 m give a ratio of 0.3, so Ac 1000
        /// becomes 300 here and 700 there.
        /// </summary>
        public override void updateDivide(csiProduct valle)
        {
            csiCollettoreScarico valle2 = valle as csiCollettoreScarico;
            double Lmon = this.getLunghezza(0) + valle.getLunghezza(0);
            double rapp = this.getLunghezza(0) / Lmon;
            double Ac1 = this.Ac;
            this.Ac = Ac1 * rapp;
            valle2.Ac = Ac1 * (1 - rapp);
            valle2.Phi = this.Phi;
            valle2.tr = this.tr;
            valle2.Wp = this.Wp;
            double Utenze1 = this.Utenze;
            double Qn = this.Qn;
            this.Utenze = Utenze1 * rapp;
            this.Qn = Qn * rapp;
            valle2.Utenze = Utenze1 * (1 - rapp);
            valle2.Qn = Qn * (1 - rapp);
        }

        /// <summary>
        /// The immission's last vertex takes monte's first-vertex z, and initQuote fills the rest
        /// of its profile from the terrain.
        /// </summary>
        public void updateImmissione(csiCollettoreScarico monte, csiCollettoreScarico immissione)
        {
            monte.coords = monte.loadCoords(0);
            point3D pt1 = monte.coords[0];
            immissione.initQuote(pt1.z);
        }
    }
}
