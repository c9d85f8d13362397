/*
 * Models a channel reach as a polyline with stored hydraulic, rainfall, material and check-dam
 * values, shown in a property grid and edited by commands. Polylines come in through add or
 * loadExternalData, which subtract the origin of the shared static csiEMTrasporto.territorio, so
 * that field must point at the right territory first. recalcQuote derives vertex elevations from
 * terrain heights, a start elevation and the slope percentage; the "Assegna" command and
 * collegaAlPrecedente set the start elevation. recalc computes depth, velocity, flow regime and a
 * check-dam count from fixed mean channel values. getChartData plots a stage-discharge curve and
 * "Profilo corrente" computes a flow profile, both from the sez field.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using System.Drawing.Design;

namespace selbeZa
{
    public class pelleTro : csiEMTFluido
    {
        #region "Predefined Attributes List"

            /// <summary>
            /// Category labels for the property grid; in an alphabetically sorted grid the leading
            /// letter sets the order of the groups.
            /// </summary>
            private const string catGeometria = "C) Geometria";
            private const string catDatiQPioggia = "D) Dati portata di pioggia";

            private const string catCaratteristicheIdrauliche = "K) Caratteristiche Idrauliche";
            private const string catMateriale = "M) Materiale";
            private const string catBriglie = "S) Briglie";

            /// <summary>
            /// Shared by every instance and read only by objStringConverter; this class never
            /// assigns it.
            /// </summary>
            public static String[] _ListofCategorie;
            /// <summary>
            /// Converter that offers a closed drop-down list, and only for a property named
            /// "Categoria": GetStandardValuesExclusive returning true forbids typing values outside
            /// the list.
            /// </summary>
            private class objStringConverter : StringConverter
            {
                public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
                {
                    return true;
                }
                public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
                {
                    return true;
                }
                public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
                {
                    // Any property other than "Categoria" gets null, which means no standard
                    // values.
                    if (context.PropertyDescriptor.Name.Equals("Categoria") == true)
                        return new StandardValuesCollection(_ListofCategorie);
                    return null;
                }
            }
        #endregion

            /// <summary>
            /// Section geometry used by getChartData and passed to the flow profile calculation; it
            /// stays null unless assigned from outside, and getChartData returns null while it is.
            /// </summary>
            public sezIdr sez = null;

        #region Inizializzazione
            /// <summary>
            /// Builds the object without running init; add relies on this and fills the object
            /// itself through createDataRow and setDefault.
            /// </summary>
            public pelleTro(csiComponent component) : base(component) { ; }
            public pelleTro(csiComponent component, int index) : base(component, index)
            {
                init();
            }
            /// <summary>
            /// Lets the caller skip init when bInit is false.
            /// </summary>
            public pelleTro(csiComponent component, int index, bool bInit) : base(component, index)
            {
                if (bInit == true) init();
            }

            public override void init()
            {
                base.init();
            }

            /// <summary>
            /// Copies the values of the component's object of this type into the new object, then
            /// sets a fresh name. copyFrom casts its source to pelleTro, so that object must be
            /// one.
            /// </summary>
            public override void setDefault()
            {
                base.setDefault();

                copyFrom(component.getObject(csiType()));

                Nome = component.getNextName(csiType(), "");

                // A zero slope would fail both slope checks in getCheck and flatten recalcQuote,
                // so defaults get 0.001.
                if (this.pendenza == 0) this.pendenza = 0.001;
            }

            public override String objectName()
            {
                return "Alveo";
            }

            public override String objectListName()
            {
                return "Alvei";
            }
            /// <summary>
            /// The same literal 254 is used by add to look up a section type and by
            /// loadExternalData to fetch objects, so these must stay in step with this value.
            /// </summary>
            public override int csiType()
            {
                return 254;
            }
   
            /// <summary>
            /// Modes 1 to 5 each map to an icon; any other mode falls back to the mode 1 icon.
            /// </summary>
            public override int getIcon(int mode)
            {
                if (mode == 1) return 1220;
                if (mode == 2) return 1106;
                if (mode == 3) return 1107;
                if (mode == 4) return 1105;
                if (mode == 5) return 1108;
                return 1220;
            }

            public override bool isCalcObj()
            {
                return true;
            }

            /// <summary>
            /// Builds a two-line hover text: the object name and Nome, then figures chosen by draw
            /// mode, extension and view mode. Any draw mode above 3 gets only the first line.
            /// </summary>
            public override string getTooltip(csiDrawMode mode)
            {
                string txt = objectName() + " " + Nome + "\n";
                string ext = getExt();
                // For draw modes 0 and 1 the "prfcor" extension shows length and discharge.
                // Otherwise the view mode named "Verifica idraulica" shows length, discharge,
                // velocity and freeboard, and every other view mode shows length and slope.
                if (mode.drawmode <= 1)
                {
                    if (ext != "prfcor")
                    {
                        if (!mode.viewmodeName.Equals("Verifica idraulica"))
                        {
                            csiTipologia tipologia = getTipologia();
                            // The slope is printed with default formatting and a "%" suffix, while
                            // lengths use two decimals, e.g. 0.001 shows as "P=0.001%".
                            txt += "L=" + Lunghezza.ToString("0.##") + "m P=" + pendenza.ToString() + "%";
                        }
                        else if (mode.viewmodeName.Equals("Verifica idraulica"))
                        {
                            txt += "L=" + Lunghezza.ToString("0.##") + " m\r\n" +
                                   "Q=" + Qo.ToString("0.##") + " mc/s V=" + V.ToString("0.##") + " m/s Franco=" + Franco.ToString("0.##") + " m\r\n";
                        }
                    }
                    else
                        txt += "L=" + Lunghezza.ToString("0.##") + " m\r\n" +
                               "Q=" + Qo.ToString("0.##") + " mc/s\r\n";

                }
                else if (mode.drawmode == 2)
                {
                    txt += "L=" + Lunghezza.ToString("0.##") + "m P=" + pendenza.ToString() + "%";
                }
                else if (mode.drawmode == 3)
                {
                    csiTipologia tipologia = getTipologia();
                    txt += "L=" + Lunghezza.ToString("0.##") + "m P=" + pendenza.ToString() + "%";
                }
                return txt;
            }

            /// <summary>
            /// Runs the base check first and returns its failure unchanged. Verify mode then
            /// rejects a zero slope; chart mode rejects a zero K before a zero slope, so a reach
            /// missing both reports the roughness first. All other modes pass.
            /// </summary>
            public override csiCheck getCheck(checkMode mode)
            {
                csiCheck chk = base.getCheck(mode);
                if (chk.bResult == false) return chk;

                if (mode == checkMode.verify)
                    if (pendenza == 0)
                        return csiCheck.getFalse("Pendenza nulla");

                if (mode == checkMode.chart)
                {
                    if (K == 0)
                        return csiCheck.getFalse("Scabrezza non assegnata");

                    if (pendenza == 0)
                        return csiCheck.getFalse("Pendenza nulla");
                    return csiCheck.getTrue();
                }
                return csiCheck.getTrue();
            }
        #endregion

            /// <summary>
            /// Copies type, slope and runoff data (Ac, Phi, Wp) on top of the base data; the source
            /// must be a pelleTro or the cast throws.
            /// </summary>
            public override void copyFrom(csiObject csiObj)
            {
                // The base copy runs first, so the fields assigned below override whatever it
                // copied.
                base.copyFrom(csiObj);

                pelleTro rigid = (pelleTro)csiObj;

                Tipologia = rigid.Tipologia;
                pendenza = rigid.pendenza;

                Ac = rigid.Ac;
                Phi = rigid.Phi;
                Wp = rigid.Wp;
            }

            /// <summary>
            /// Returns a single formatted line. The local Q is read but the text uses the Qo
            /// property, which reads the same "Qo" variable; the locals V and h hide the properties
            /// of the same name.
            /// </summary>
            public override string[] getIdroInfo()
            {
                double Q = getVarD("Qo");
                double V = getVarD("V");
                double h = getVarD("h");
                string txt = "Qo=" + Qo.ToString("0.##") + "mc/s V=" + V.ToString("0.##") + "m/s h=" + h.ToString("0.##") + "m";
                return new string[] { txt };
            }

            /// <summary>
            /// Tipologia, Origine and Recapito are always hidden on top of the base list.
            /// </summary>
            public override string[] getHideProperties()
            {
                List<string> lst = new List<string>(base.getHideProperties());

                lst.AddRange(new string[] { "Tipologia", "Origine", "Recapito" });
                string ext = getExt();
                // The "prfcor" extension also hides the rainfall inputs and every verification
                // result, including V, h and Corrente. "briglie" hides a similar set but leaves V,
                // h and Corrente visible, because recalc fills them. Other extensions get only the
                // base list plus the three names above.
                if (ext.Equals("prfcor") == true)
                    lst.AddRange(new string[] {"Ac", "Phi", "Wp", "tr", "Altezza", "V", "Qmax", "pendenza_calc", "lunghezza_calc",
                                                 "K", "h", "Franco", "u", "tc", "VerificaIdraulica", "Corrente"   });
                else if (ext.Equals("briglie") == true)
                    lst.AddRange(new string[] { "Ac", "Phi", "Wp", "tr", "Altezza", "Qmax", "pendenza_calc", "lunghezza_calc",
                                                 "K", "Franco", "u", "tc", "VerificaIdraulica"   });

                return lst.ToArray();
            }


            /// <summary>
            /// Creates, names and registers a reach from absolute coordinates. The points in coords
            /// are shifted in place, so the caller's array ends up territory-relative. Example:
            /// origin (1000, 2000) and point (1010, 2005) gives a stored point of (10, 5). The
            /// static territorio must already be set.
            /// </summary>
            public static pelleTro add(csiComponent component, string Name, point3D[] coords)
            {
                double x0 = csiEMTrasporto.territorio.getX(0);
                double y0 = csiEMTrasporto.territorio.getY(0);
                pelleTro itm = new pelleTro(component);
                itm.createDataRow();
                itm.setDefault();
                // The requested name is used only when no object of this type already has it;
                // otherwise the name generated by setDefault stays.
                if (Equals(component.getObject(itm.csiType(), "Nome", Name), null)) itm.Nome = Name;

                foreach (point3D pt in coords)
                {
                    pt.x -= x0;
                    pt.y -= y0;
                }

                itm.saveCoords(0, coords);


                // The section type is set after the coordinates are saved, to the first type 254
                // entry that matches "Sagoma.trapezia".
                itm.Tipologia = component.getFirstTipologia(254, "Sagoma.trapezia").Nome;

                component.addNewObject(itm);
                return itm;
            }

            /// <summary>
            /// Creates a cross-section linked to this reach from the two picked points and draws it
            /// at once; nothing is drawn if creation returns null.
            /// </summary>
            public override void addSezione(IEdsCADView view, point2D pt1, point2D pt2)
            {
                csiDrawMode mode = view.getCsiDrawMode();
                csiSezioneAlveo itm = null;

                itm = csiSezioneAlveo.add(component, Nome, getLink(), new point2D[] { pt1, pt2 });

                if (itm != null) itm.draw(mode);

            }

        #region "Interfaccia"


            /// <summary>
            /// Adds the reach's own commands to the base set. Commands are keyed by title, and
            /// Dictionary.Add throws if the base set already holds the same title.
            /// </summary>
            public override Dictionary<string, csiActionCommand> getCommands()
            {
                Dictionary<string, csiActionCommand> commands = base.getCommands();
                if (Equals(commands, null)) commands = new Dictionary<string, csiActionCommand>();

                csiActionCommand cmd = null;

                cmd = new csiActionCommand(component, this);
                cmd.cmd = 12;
                cmd.ot_type = csiType();
                cmd.objID = ID;
                cmd.title = "Scala di Deflusso";
                cmd.icon = 250;
                cmd.bDataEditView = true;
                cmd.bCADView = true;
                cmd.bDataListView = true;
                commands.Add(cmd.title, cmd);

                if (getExt() == "prfcor")
                {
                    cmd = new csiActionCommand(component, this);
                    // The command number is one past the current count. Example: three base
                    // commands plus "Scala di Deflusso" make 4, so this command gets 5. Its type
                    // 3167 matches the data rows that ExecuteAction clears, fills and lists.
                    cmd.cmd = commands.Count+1;
                    cmd.bSend2obj = true;
                    cmd.ot_type = 3167;
                    cmd.icon = 248;
                    cmd.title = "Profilo corrente";
                    cmd.bDataEditView = true;
                    cmd.bDataListView = true;
                    cmd.bCADView = true;
                    commands.Add(cmd.title, cmd);
                }


                return commands;
            }

            /// <summary>
            /// Only command 1 is adjusted: list modes 1 to 3 each get their own column set. Other
            /// commands and modes pass through unchanged.
            /// </summary>
            public override csiActionCommand checkActionCommand(csiActionCommand ac)
            {
                if (ac.cmd == 1)
                {
                    if (ac.mode == 1) ac.columns = "Nome;Tipologia;spessore;Lunghezza;pendenza";
                    if (ac.mode == 2) ac.columns = "Nome;Tipologia;Ac;Phi;Wp";
                    if (ac.mode == 3) ac.columns = "Nome;Tipologia;Lunghezza;pendenza;Qo;V;Qmax;Gr;Verifica";
                }
                return ac;
            }

            /// <summary>
            /// Resolves the command title for the action number first, then handles slope changes,
            /// elevation assignment and the flow profile. Every other key goes to the base class.
            /// </summary>
            public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
            {
                string key = component.getCommandKey(getCommands(), action);

                // Action 99 with param3 "pendenza" rebuilds every elevation from the current
                // first-vertex elevation, so a new slope takes effect along the whole line. Other
                // action 99 calls fall through to the key checks below.
                if (action == 99)
                {
                    if (param3.Equals("pendenza") == true)
                    {
                        coords = loadCoords();
                        if (!Equals(coords, null))
                            recalcQuote(coords[0].z);

                        return true;
                    }

                }

                // Any key starting with "Assegna" prompts for the depth of the bed below ground at
                // both ends. The defaults are ground height minus stored bed elevation at the
                // first and last vertex, with ground read from the territory at the absolute
                // position in cm.
                if (key.StartsWith("Assegna") == true)
                {
                    if (Equals(coords, null)) coords = loadCoords();
                    if (Equals(csiEMTrasporto.territorio, null)) csiEMTrasporto.territorio = (csiTerritorio)getParent();

                    double X0 = csiEMTrasporto.territorio.getX(0);
                    double Y0 = csiEMTrasporto.territorio.getY(0);

                    double zinizio = csiEMTrasporto.territorio.getZ(X0 + coords[0].x, Y0 + coords[0].y, uSdM.cm, false);
                    double zfine = csiEMTrasporto.territorio.getZ(X0 + coords[coords.Length - 1].x,
                                                  Y0 + coords[coords.Length - 1].y, uSdM.cm, false);
                    double Qsoglia1 = (zinizio - coords[0].z);
                    double Qsoglia2 = (zfine - coords[coords.Length - 1].z);

                    string Qin = Qsoglia1.ToString("0.##");
                    string Qout = Qsoglia2.ToString("0.##");

                    Qin = csiActionCommand.getInputNumber(component, this, "Q iniziale", "", Qin);
                    // An empty or cancelled entry ends the command but still reports it as
                    // handled.
                    if (Equals(Qin, null) || Qin.Equals("")) return true;
                    Qout = csiActionCommand.getInputNumber(component, this, "Q finale", "", Qout);
                    if (Equals(Qout, null) || Qout.Equals("")) return true;
                    if ((Qin.Equals("") == false) && (Qout.Equals("") == false))
                    {
                        Qsoglia1 = Convert.ToDouble(Qin);
                        Qsoglia2 = Convert.ToDouble(Qout);
                        //Forzo la pendenza sull'alveo ma non modifico il profilo longitudinale
                        zinizio = csiEMTrasporto.territorio.getZ(X0 + coords[0].x, Y0 + coords[0].y, uSdM.cm, false);
                        // The new start elevation is the ground height at the first vertex minus
                        // the entered start depth.
                        double zfondo = zinizio - Qsoglia1;
                        // The slope comes only from the two entered depths and the reach length,
                        // not from the ground heights. Example: depths 150 and 50 with Lunghezza
                        // 10000 give (150 - 50) / 10000 × 100 = 1.
                        this.pendenza = (Qsoglia1 - Qsoglia2) / this.Lunghezza * 100;

                        //Imposto il profilo longitudinale in uscita per riallinearsi
                        coords[0].z = zfondo;
                        // The start elevation is saved here and then set again by recalcQuote,
                        // which derives every later vertex from it.
                        saveCoords(0, coords);

                        recalcQuote(zfondo);
                        // Only a sender whose runtime type is named "edsCADView" is redrawn; other
                        // views are left unchanged.
                        if (sender.GetType().Name.Equals("edsCADView") == true)
                            this.redraw((sender as IEdsCADView).getCsiDrawMode());
                    }
                    return true;
                }

                else if (key.Equals("Profilo corrente"))
                {
                    // recalc in this class always returns true, so the prompt runs whenever this
                    // key arrives. A subclass override can block it by returning false.
                    if (recalc("@profilo"))
                    {
                        // The channel height is fixed at 2, so the default start depth is 1 and
                        // the prompt suggests the range 0.1 to 2.
                        double ycanale = 2;

                        double hoinin = ycanale * 0.5;

                        string str = ExtConvert.ToString(hoinin);
                        str = csiActionCommand.getInputNumber(component, this, "Inserire altezza iniziale", "[0.1;" + ycanale.ToString() + "]", str, 300);
                        // An empty entry or "0" cancels. A value of 2 or more also cancels,
                        // silently, at the next check.
                        if (str.Equals("") || str.Equals("0")) return true;

                        hoinin = ExtConvert.ToDouble(str);
                        if (hoinin >= ycanale) return true;

                        PrfCor prf = new PrfCor();
                        prf.tipocalcolo = 0;
                        prf.ho = hoinin;
                        // PrfCor takes the slope as a fraction, e.g. 0.5 % becomes 0.005, and runs
                        // over the sections from getSezioniAlveo with the design discharge Qo.
                        prf.pend = pendenza / 100;
                        prf.Q = Qo;
                        prf.sez = sez;
                        prf.L = Lunghezza;
                        prf.Calculate(getSezioniAlveo(), Qo, hoinin, 0);
                        // Existing type 3167 rows are cleared only when new results exist, so an
                        // empty run keeps the previous rows. The list editor opens either way.
                        if (prf.results.Count > 0)
                        {
                            component.clearData(3167);
                            foreach (PrfCor.DatiProfilo item in prf.results)
                            {
                                csiPrfCorData.add(component, item.h, item.E, item.DE, item.J, item.Jm, item.DS, item.S, item.Spinta);
                            }
                        }
                        csiActionCommand.ShowListEditor(component, this, 3167, key, true);
                    }
                    return true;
                }

                else
                    return base.ExecuteAction(sender, action, param1, param2, param3);
            }
        #endregion

        #region Calcolazioni idrauliche

            /// <summary>
            /// Fixed mean channel height that recalc uses for its rectangular section.
            /// </summary>
            private double getAltezzaMedia()
            {
                //Altezza media alveo
                double granulo = 3.00;
                return granulo;
            }

            /// <summary>
            /// Fixed mean channel width that recalc uses for its rectangular section.
            /// </summary>
            private double getLarghezzaMedia()
            {
                //Ampiezza media alveo
                double granulo = 10; //m
                return granulo;
            }

            /// <summary>
            /// Fixed mean slope in percent; recalc divides it by 100 and uses it instead of the
            /// object's pendenza.
            /// </summary>
            private double getPendenzaMedia()
            {
                //Pendenza media alveo
                double granulo = 1;
                return granulo;
            }

            /// <summary>
            /// Fixed value that recalc passes to sezRett as the Strickler coefficient.
            /// </summary>
            private double getKMedio()
            {
                //Coefficiente Kstr
                double d50 = 0.01;
                return d50;
            }

            /// <summary>
            /// Evaluates the expression "&lt;main object name&gt;.Zini" through csiParser. If there
            /// is no main object, or anything throws, the base start elevation is returned.
            /// </summary>
            public override double getZini()
            {
                csiObject main;
                try
                {
                    main = component.getMainObject();
                    if (main != null)
                    {
                        return csiParser.resolveD(component, main.objectName() + ".Zini");
                    }
                }
                catch
                {
                }
                return base.getZini();
            }

            /// <summary>
            /// Sets the first vertex to ZIni and stores depth = ground - ZIni there. Each later
            /// vertex gets its own ground height minus (that depth - prog × slope / 100). Example:
            /// ground 1000 and ZIni 800 give depth 200; a vertex with ground 990, prog 50 and slope
            /// 2 gets 990 - (200 - 1) = 791.
            /// </summary>
            public override void recalcQuote(double ZIni)
            {
                if (Equals(coords, null)) coords = loadCoords();
                // With fewer than two vertices nothing is changed or saved.
                if (coords.Length < 2) return;
                // The origin is read from territorio before it is replaced by the component's
                // territory two lines below, so both must refer to the same territory.
                double X0 = csiEMTrasporto.territorio.getX(0);
                double Y0 = csiEMTrasporto.territorio.getY(0);

                csiEMTrasporto.territorio = (csiTerritorio)component.getTerritorio();

                double x1 = X0 + coords[0].x; //punto reale in territorio
                double y1 = Y0 + coords[0].y; //punto reale in territorio

                coords[0].z = ZIni; //forzo valore iniziale
                double zt1 = csiEMTrasporto.territorio.getZ(x1, y1, uSdM.cm, false);

                double zf1 = zt1 - ZIni;

                // The 1-based counter i is passed to getProg, while the array is indexed with i -
                // 1, so every vertex after the first is visited once.
                for (int i = 2; i <= coords.Length; i++)
                {
                    // getProg's result is divided by 100 before it is combined with the slope.
                    double prog = csiRappresentazioneMultiLinea.getProg(this, i, false) / 100;
                    double x2 = X0 + coords[i - 1].x;
                    double y2 = Y0 + coords[i - 1].y;
                    double zt2 = csiEMTrasporto.territorio.getZ(x2, y2, uSdM.cm, false);
                    double z = zf1 - prog * this.pendenza / 100;
                    coords[i - 1].z = zt2 - z;
                }
                saveCoords(0, coords);
            }

            /// <summary>
            /// Makes this reach start at the last elevation of the previous element. Only the first
            /// vertex changes; the other vertices are not recomputed. Returns false when either
            /// element has no coordinates.
            /// </summary>
            public override bool collegaAlPrecedente(csiEMTrasporto precElem, bool bInverted)
            {
                if (Equals(precElem, null)) return false;

                precElem.coords = precElem.loadCoords();
                if (Equals(precElem.coords, null)) return false;

                coords = loadCoords();
                if (Equals(coords, null)) return false;

                coords[0].z = precElem.coords[precElem.coords.Length - 1].z;
                saveCoords(0, coords);

                return true;
            }


            /// <summary>
            /// getVerificaIdraulica in this class returns null, so the base result is used unless a
            /// subclass supplies a check.
            /// </summary>
            public override csiVerifica getVerifica(int mode)
            {
                csiVerificaIdraulica vry = null;

                vry = getVerificaIdraulica(mode);
                if (!Equals(vry, null))
                {
                    return vry;
                }

                return base.getVerifica(mode);

            }


            public override bool canLoadExternalData(int mode)
            {
                return true;
            }

            public override string getFilterImportData(int mode)
            {
                return "File di testo con alvei|*.csv;*.dat;*.txt";
            }

            /// <summary>
            /// Imports reaches from a text file. The first line is skipped as a header, and blank
            /// lines and lines starting with '#' are ignored. Each other line reads
            /// Nome;x,y,x,y,...;type[;slope[;Ac[;Phi[;Wp[;tr]]]]], and lines with fewer than three
            /// fields are skipped.
            /// </summary>
            public override bool loadExternalData(string filename)
            {
                double noquota = 0;

                csiEMTrasporto.territorio = (csiTerritorio)component.getTerritorio();

                if (Equals(csiEMTrasporto.territorio, null)) return false;

                double X0 = csiEMTrasporto.territorio.getX(0);
                double Y0 = csiEMTrasporto.territorio.getY(0);

                // Every imported reach starts at the main object's Zini elevation.
                noquota = csiParser.resolveD(component, component.getMainObject().objectName() + ".Zini");

                StreamReader reader = new StreamReader(filename);
                string str = reader.ReadLine();
                str = reader.ReadLine();
                while (Equals(str, null) == false)
                {
                    if (!str.Equals("") && !str.Trim().Equals("") && str[0] != '#')
                    {
                        string[] attributes = str.Split(new Char[] { ';' });

                        if (attributes.Length < 3)
                        {
                            str = reader.ReadLine();
                            continue;
                        }

                        pelleTro tratto = (pelleTro)component.getObject(254, 0);
                        tratto.createDataRow();
                        tratto.setDefault();
                        tratto.Nome = attributes[0];

                        // Coordinates must come in x,y pairs with at least two points. A bad list
                        // stops the whole import with break, yet the method still returns true.
                        string[] pts = attributes[1].Split(',');
                        if (pts.Length < 4 || (pts.Length % 2) != 0)
                            break; //Non ci sono punti a sufficienza per una linea


                        point3D[] coords = new point3D[pts.Length / 2];
                        int j = 0;
                        for (int i = 1; i <= pts.Length; i += 2)
                        {
                            //Non ci sono Z
                            coords[j] = new point3D(Convert.ToDouble(pts[i - 1]) * 100,
                                                    Convert.ToDouble(pts[i]) * 100);
                            coords[j].x -= X0;
                            coords[j].y -= Y0;
                            j++;
                        }

                        tratto.saveCoords(0, coords);

                        // A type field starting with '?' is looked up through findTipologia
                        // without the '?'; if nothing matches, the default type is applied two
                        // lines below.
                        if (attributes[2][0].Equals('?') == true)
                        {
                            csiTipologia tip = findTipologia(attributes[2].Substring(1));
                            if (!Equals(tip, null)) tratto.setVar("Tipologia", tip.Nome);
                        }
                        else
                            tratto.setVar("Tipologia", attributes[2]);
                        if (Equals(tratto.Tipologia, null)) tratto.setVar("Tipologia", component.getDefaultTipologia(tratto.csiType()));
                        if (attributes.Length >= 4) tratto.pendenza = Convert.ToDouble(attributes[3]);
                        if (attributes.Length >= 5) tratto.Ac = Convert.ToDouble(attributes[4]);
                        if (attributes.Length >= 6) tratto.Phi = Convert.ToDouble(attributes[5]);
                        if (attributes.Length >= 7) tratto.Wp = Convert.ToDouble(attributes[6]);
                        if (attributes.Length >= 8) tratto.tr = Convert.ToInt32(attributes[7]);

                        // Elevations are derived before the reach is registered, so they come from
                        // the imported slope, or from the default slope when column 4 is missing.
                        tratto.recalcQuote(noquota);
                        component.addNewObject(tratto);

                        str = reader.ReadLine();
                    }
                    else
                        str = reader.ReadLine();
                }
                reader.Close();
                return true;
            }

            public override csiVerificaIdraulica getVerificaIdraulica(int mode)
            {
                return null;
            }

            /// <summary>
            /// Runs only when both Qo and Hbriglia are positive and otherwise leaves stored results
            /// untouched; it returns true in both cases. The section and slope come from the fixed
            /// means above, and only the length is the reach's own.
            /// </summary>
            public override bool recalc(string name)
            {
                if ((Qo > 0) && (Hbriglia > 0))
                {
                    double Pendenza = getPendenzaMedia();
                    double KStrickler = getKMedio();
                    double b = getLarghezzaMedia();
                    double l = getLunghezza();
                    double h = getAltezzaMedia();

                    sezIdr rett = new sezRett("R", b, h, 0, sezIdr.TipoFormulaPL.MS, KStrickler);

                    VerIdr vi = new VerIdr(rett, Pendenza / 100, Qo);
                    setVar("h", vi.hu);
                    setVar("V", vi.sez.getVu(vi.hu, vi.pend));
                    // The regime comes from comparing the depth hu computed by VerIdr with the
                    // critical depth hc: deeper is "corrente lenta", shallower "corrente veloce",
                    // and equal is the critical state.
                    if (vi.hu > vi.hc) setVar("Corrente", "corrente lenta");
                    else if (vi.hu < vi.hc) setVar("Corrente", "corrente veloce");
                    else setVar("Corrente", "corrente in stato critico");

                    double i_c = libf_Idrogeologia.calc_pendenzaCompensazioneBriglia(gamma, d50, vi);
                    // The compensation slope is stored in percent, while the raw fraction i_c is
                    // used in the count below.
                    setVar("ic", i_c * 100);
                    // Check dams needed to bring the mean slope down to the compensation slope.
                    // Example: l = 1000, slope 1 % (0.01), i_c 0.004 and Hbriglia 2 give 1000 ×
                    // 0.006 / 2 = 3.
                    double nb = l * ((Pendenza / 100) - i_c) / Hbriglia;
                    setVar("Nbriglie", nb);
                    refresh();
                }
                return true;
            }

            /// <summary>
            /// Creates one empty section named S1, S2, ... for each type 576 object whose Link
            /// equals this reach's Nome. Only the count of those objects is used; none of their
            /// data is copied.
            /// </summary>
            public sezAlveo[] makeSezioni()
            {
                List<sezAlveo> lst = new List<sezAlveo>();

                csiObject[] objs = component.getObjects(576, "Link", Nome);
                if (!Equals(objs, null))
                {
                    for (int i = 1; i <= objs.Length; i++)
                    {
                        sezAlveo sez = new sezAlveo("S" + i.ToString(), sezIdr.TipoFormulaPL.MS);
                        lst.Add(sez);
                    }
                }

                return lst.ToArray();
            }

            public void veridr()
            {
            }

            /// <summary>
            /// Handles only "Qo"; any other variable returns value untouched. The hydrological
            /// method is fixed to "Giandotti", so the type 3030 object is used.
            /// </summary>
            public override double calc(object sender, string varname, double value)
            {
                if (varname.Equals("Qo"))
                {
                    csiObject idrologia = null;

                    string met_idrologico = "Giandotti";
                    if (met_idrologico.Equals("Giandotti"))
                        idrologia = component.getObject(3030, 1);
                    else if (met_idrologico.Equals("Ventura"))
                        idrologia = component.getObject(3031, 1);
                    else if (met_idrologico.Equals("Pasini"))
                        idrologia = component.getObject(3032, 1);
                    else if (met_idrologico.Equals("Kirpich"))
                        idrologia = component.getObject(3033, 1);
                    else if (met_idrologico.Equals("Viparelli"))
                        idrologia = component.getObject(3034, 1);
                    else if (met_idrologico.Equals("Metodo Razionale"))
                        idrologia = component.getObject(3035, 1);

                    if (!Equals(idrologia, null))
                    {
                        // The a and n parameters are copied from the type 3122 object when one
                        // exists.
                        csiObject curva = component.getObject(3122, 1);
                        if (!Equals(curva, null))
                        {
                            idrologia.setVar("a", curva.getVarD("a"));
                            idrologia.setVar("n", curva.getVarD("n"));
                        }

                        if (met_idrologico.Equals("Ventura") == false)
                            idrologia.setVar("L", Math.Round(Lunghezza / 1000, 2));

                        csiActionCommand.ShowCalc(component, this, idrologia.csiType());
                    }
                    return value;
                }
                else return value;
            }

        #endregion

        #region "Grafici"
            public override string[] getChartList()
            {
                return new string[] { "h-Q" };
            }

            /// <summary>
            /// Mode 1 samples depths from 0.01 to the section's total height in steps of 0.01 and
            /// plots discharge (rounded to 2 decimals) against depth. Any other mode returns data
            /// without series.
            /// </summary>
            public override csiChartData getChartData(csiChartMode mode)
            {
                if (Equals(this.sez, null)) return null;

                double Y = sez.getHTot();

                csiChartData data = new csiChartData();
                csiSeriesDataChart serie = null;

                if (mode.mode == 1)
                    {
                        data.Title = "Scala Deflusso h-Q";
                        serie = new csiSeriesDataChart("Scala Deflusso", "Q[mc/s]", "h", csiChartType.Line);
                        // The step adds up in floating point, so a height of 0.5 yields about 50
                        // points and may miss the last one.
                        for(double h=0.01;h<=Y;h+=0.01)
                        {
                            // The slope goes in as a fraction, matching the percent-to-fraction
                            // conversion used elsewhere.
                            double Q = sez.getQu(h, pendenza/100);
                            serie.addPoint(Math.Round(Q,2), h);
                        }
                        data.addSeries(serie);
                    }
                return data;
            }

        #endregion


            #region Page/Variable/Attributes

            [Description("Altezza della sezione")]
            [Category(catGeometria)]
            [FilterColor(true)]
            [SdM(uSdM.m, uSdM.ft)]
            public double Altezza
            {
                // Read-only here; the value comes from the stored variable.
                get { return getVarD("Altezza"); }
            }

            [DisplayName("Portata di progetto")]
            [Description("Portata di progetto")]
            [Category(catCaratteristicheIdrauliche)]
            [FilterColor(true)]
            [SdM(uSdM.mc_sec, uSdM.mc_sec)]
            [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
            [TypeConverter(typeof(edsLibraryDoubleConverter))]
            [Position(1,1,0)]
            public double Qo
            {
                // The design discharge read by recalc, the tooltip, the flow profile and the
                // chart; recalc does nothing while it is not positive.
                get { return getVarD("Qo"); }
                set { setVar("Qo", value); }
            }

            [DisplayName("Velocità media")]
            [Description("Velocità")]
            [Category(catCaratteristicheIdrauliche)]
            [SdM(uSdM.m_sec, uSdM.m_sec)]
            [FilterColor(true)]
            [Range("[0;20]")]
            [TypeConverter(typeof(edsLibraryDoubleConverter))]
            [Position(-1,-1,0)]
            public double V
            {
                get { return getVarD("V"); }
                // Written through setVarRange, like the other properties that carry a Range
                // attribute, and set by recalc from the section velocity at the computed depth.
                set { setVarRange("V", value); }
            }

            [DisplayName("Coeff.di scabrezza")]
            [Description("Coeff. di scabrezza di Manning-Strikler")]
            [Category("V) Verifica")]
            [Position(-1, -1, 0)]
            public double K
            {
                // Read-only; getCheck's chart mode requires it to be nonzero.
                get { return getVarD("K"); }
            }

            [DisplayName("Portata massima")]
            [Description("Capacità idraulica massima")]
            [Category(catCaratteristicheIdrauliche)]
            [FilterColor(true)]
            [SdM(uSdM.mc_sec, uSdM.mc_sec)]
            [TypeConverter(typeof(edsLibraryDoubleConverter))]
            [Position(-1,-1,0)]
            public double Qmax
            {
                get { return getVarD("Qmax"); }
            }

            [DisplayName("Tipo di corrente")]
            [Description("Tipo di corrente nel torrente")]
            [Category(catCaratteristicheIdrauliche)]
            public string Corrente
            {
                // Text written by recalc from comparing normal depth with critical depth.
                get { return getVarS("Corrente"); }
            }

            [DisplayName("Tirante idrico medio")]
            [Description("Tirante idrico")]
            [Category(catCaratteristicheIdrauliche)]
            [SdM(uSdM.m, uSdM.ft)]
            [TypeConverter(typeof(edsLibraryDoubleConverter))]
            [Position(-1,-1,0)]
            public double h
            {
                // Depth written by recalc from VerIdr's hu.
                get { return getVarD("h"); }
            }

            [Description("Carico totale")]
            [Category(catCaratteristicheIdrauliche)]
            [SdM(uSdM.m, uSdM.ft)]
            [TypeConverter(typeof(edsLibraryDoubleConverter))]
            [Position(-1,-1,0)]
            [Browsable(false)]
            public double H
            {
                get { return getVarD("H"); }
            }

            [Description("Corda")]
            [Category(catCaratteristicheIdrauliche)]
            [SdM(uSdM.m, uSdM.ft)]
            [TypeConverter(typeof(edsLibraryDoubleConverter))]
            [Position(-1,-1,0)]
            [Browsable(false)]
            public double Corda
            {
                get { return getVarD("Corda"); }
            }

            [Description("Perimetro bagnato")]
            [Category(catCaratteristicheIdrauliche)]
            [SdM(uSdM.m, uSdM.ft)]
            [TypeConverter(typeof(edsLibraryDoubleConverter))]
            [Position(-1,-1,0)]
            [Browsable(false)]
            public double Chi
            {
                get { return getVarD("Chi"); }
            }

            [Description("Superficie bagnata")]
            [Category(catCaratteristicheIdrauliche)]
            [SdM(uSdM.m, uSdM.ft)]
            [TypeConverter(typeof(edsLibraryDoubleConverter))]
            [Position(-1,-1,0)]
            [Browsable(false)]
            public double Sigma
            {
                get { return getVarD("Sigma"); }
            }

            [Description("Raggio idraulico")]
            [Category(catCaratteristicheIdrauliche)]
            [SdM(uSdM.m, uSdM.ft)]
            [TypeConverter(typeof(edsLibraryDoubleConverter))]
            [Position(-1,-1,0)]
            [Browsable(false)]
            public double Ri
            {
                get { return getVarD("Ri"); }
            }

            [Description("Tirante critico")]
            [Category(catCaratteristicheIdrauliche)]
            [SdM(uSdM.m, uSdM.ft)]
            [TypeConverter(typeof(edsLibraryDoubleConverter))]
            [Position(-1,-1,0)]
            [Browsable(false)]
            public double hc
            {
                get { return getVarD("hc"); }
            }

            [Description("Velocità critica")]
            [Category(catCaratteristicheIdrauliche)]
            [SdM(uSdM.m, uSdM.ft)]
            [TypeConverter(typeof(edsLibraryDoubleConverter))]
            [Position(-1,-1,0)]
            [Browsable(false)]
            public double Vc
            {
                get { return getVarD("Vc"); }
            }

            [Description("Numero di Froude")]
            [Category(catCaratteristicheIdrauliche)]
            [TypeConverter(typeof(edsLibraryDoubleConverter))]
            [Position(-1, -1, 0)]
            [Browsable(false)]
            public double Froude
            {
                get { return getVarD("Froude"); }
            }


            [Description("Zita")]
            [Category(catCaratteristicheIdrauliche)]
            [SdM(uSdM.m, uSdM.ft)]
            [TypeConverter(typeof(edsLibraryDoubleConverter))]
            [Position(-1,-1,0)]
            [Browsable(false)]
            public double Zita
            {
                get { return getVarD("Zita"); }
            }

            [Description("Portata di stato critico")]
            [Category(catCaratteristicheIdrauliche)]
            [SdM(uSdM.mc_sec, uSdM.mc_sec)]
            [TypeConverter(typeof(edsLibraryDoubleConverter))]
            [Position(-1,-1,0)]
            [Browsable(false)]
            public double Qc
            {
                get { return getVarD("Qc"); }
            }

            [Description("Franco")]
            [Category(catCaratteristicheIdrauliche)]
            [SdM(uSdM.m, uSdM.ft)]
            [FilterColor(true)]
            [TypeConverter(typeof(edsLibraryDoubleConverter))]
            [Position(-1,-1,0)]
            public double Franco
            {
                // Shown in the tooltip in the "Verifica idraulica" view mode.
                get { return getVarD("Franco"); }
            }

            [DisplayName("Coeff.udometrico")]
            [Description("Coefficiente udometrico [l/s/ha]")]
            [Category(catCaratteristicheIdrauliche)]
            [TypeConverter(typeof(edsLibraryDoubleConverter))]
            [Position(-1,-1,0)]
            public double u
            {
                get { return getVarD("u"); }
            }

            [DisplayName("Tempo di corrivazione")]
            [Description("Tempo di corrivazione")]
            [Category(catCaratteristicheIdrauliche)]
            [SdM(uSdM.min, uSdM.min)]
            [TypeConverter(typeof(edsLibraryDoubleConverter))]
            [Position(-1,-1,0)]
            public double tc
            {
                get { return getVarD("tc"); }
            }

            [Description("Intensità di pioggia")]
            [Category(catCaratteristicheIdrauliche)]
            [TypeConverter(typeof(edsLibraryDoubleConverter))]
            [Position(-1,-1,0)]
            [Browsable(false)]
            public double intensità
            {
                get { return getVarD("intensità"); }
            }

            [Description("Area colante totale")]
            [Category(catCaratteristicheIdrauliche)]
            [TypeConverter(typeof(edsLibraryDoubleConverter))]
            [Position(-1,-1,0)]
            [Browsable(false)]
            public double SumAc
            {
                get { return getVarD("SumAc"); }
            }

            [Description("Phi medio")]
            [Category(catCaratteristicheIdrauliche)]
            [TypeConverter(typeof(edsLibraryDoubleConverter))]
            [Position(-1,-1,0)]
            [Browsable(false)]
            public double AvgPhi
            {
                get { return getVarD("AvgPhi"); }
            }

            [Description("Volume proprio della rete")]
            [Category(catCaratteristicheIdrauliche)]
            [TypeConverter(typeof(edsLibraryDoubleConverter))]
            [Position(-1,-1,0)]
            [Browsable(false)]
            public double Wo
            {
                get { return getVarD("Wo"); }
            }

            [DisplayName("Area colante")]
            [Description("Area colante")]
            [Category(catDatiQPioggia)]
            [FilterColor(true)]
            [SdM(uSdM.ha, uSdM.ha)]
            [TypeConverter(typeof(edsLibraryDoubleConverter))]
            [Position(-1,-1,0)]
            [Range("[0;100]")]
            [Decimal(2)]
            public double Ac
            {
                // Copied by copyFrom and filled from the fifth import column when present.
                get { return getVarD("Ac"); }
                set { setVarRange("Ac", value); }
            }

            [DisplayName("Coeff.di afflusso")]
            [Description("Coefficiente di afflusso medio")]
            [Category(catDatiQPioggia)]
            [FilterColor(true)]
            [Range("[0;1]")]
            [TypeConverter(typeof(edsLibraryDoubleConverter))]
            [Position(-1,-1,0)]
            public double Phi
            {
                get { return getVarD("Phi"); }
                set { setVarRange("Phi", value); }
            }

            [DisplayName("Volume piccoli invasi")]
            [Description("Volume piccoli invasi [mc/ha]\r\nParametro utilizzato con i metodi di invaso/Iannelli")]
            [Category(catDatiQPioggia)]
            [Range("[0;100]")]
            [TypeConverter(typeof(edsLibraryDoubleConverter))]
            [Position(-1,-1,0)]
            public double Wp
            {
                get { return getVarD("Wp"); }
                set { setVarRange("Wp", value); }
            }


            [DisplayName("Tempo di ruscellamento")]
            [Description("Tempo di ruscellamento [min]\r\nParametro utilizzato con i metodi cinematici/corrivazione")]
            [Category(catDatiQPioggia)]
            [Range("[0;60]")]
            [Position(-1,-1,0)]
            public int tr
            {
                // Stored as an integer through getVarI; the import fills it from the eighth column
                // with Convert.ToInt32.
                get { return getVarI("tr"); }
                set { setVarRange("tr", value); }
            }

            [DisplayName("Dimensioni medie")]
            [Description("Dimensioni medie del materiale dell'alveo")]
            [Category(catMateriale)]
            [SdM(uSdM.m, uSdM.ft)]
            public double d50
            {
                // Passed with gamma to the compensation-slope calculation in recalc.
                get { return getVarD("d50"); }
                set { setVar("d50", value); }
            }

            [DisplayName("Peso specifico")]
            [Description("Peso specifico del materiale dell'alveo")]
            [Category(catMateriale)]
            [SdM(uSdM.kg_mc, uSdM.kg_mc)]
            public double gamma
            {
                get { return getVarD("gamma"); }
                set { setVar("gamma", value); }
            }

            [DisplayName("Altezza briglia")]
            [Description("Altezza di una eventuale briglia")]
            [Category(catBriglie)]
            [SdM(uSdM.m, uSdM.ft)]
            public double Hbriglia
            {
                // Must be positive for recalc to run, and divides the check-dam count.
                get { return getVarD("Hbriglia"); }
                set { setVar("Hbriglia", value); }
            }

            [DisplayName("Pendenza compensazione")]
            [Description("Pendenza di compensazione in %")]
            [Category(catBriglie)]
            [TypeConverter(typeof(edsLibraryDoubleConverter))]
            public double ic
            {
                // Held in percent, since recalc multiplies the fraction by 100 before storing it.
                get { return getVarD("ic"); }
            }

            [DisplayName("Numero briglie")]
            [Description("Numero di briglie")]
            [Category(catBriglie)]
            public int Nbriglie
            {
                // Read as an integer, while recalc stores the count as a double.
                get { return getVarI("Nbriglie"); }
            }

            #endregion

            #region "Disegno Sezione"

            /// <summary>
            /// Finds the type 663 section object named selSezioneTipo and lets it draw itself on
            /// the terrain profile. The returned array is always empty.
            /// </summary>
            public override point3D[] drawSezione(csiDrawMode mode, csiRifInfo rif, double Prog, double Qp_asse,
                                                     point2D[] terreno,
                                                     string selSezioneTipo)
            {
                List<point3D> sezione_finale = new List<point3D>();

                IEdsCADView mdi = mode.cadView();

                csiSezioneBriglia sezbriglia = (csiSezioneBriglia)component.getObject(663, "Nome", selSezioneTipo);
                if (!Equals(sezbriglia, null))
                {
                    sezbriglia.drawSezione(mode, Prog, rif, Qp_asse, terreno, false);
                }

                return sezione_finale.ToArray();
            }
            #endregion

    }
}
