/*
 * Models a pressurised pipe segment. It picks its roughness coefficient from the type's
 * parameters, builds vertex objects along its polyline, computes the piezometric line along its
 * length and draws that line in the profile view. Geometry lives in the coords array, loaded with
 * loadCoords(0) and stored with saveCoords, where z holds the depth below ground rather than an
 * elevation. Ground levels come from the static zenlelixEMTrasporto.territorio, which recalcQuote
 * assigns and which makeVertex and getPterr then read. Head values derive from HIni, HEnd and DH,
 * signed by the direction of Qo, and getProgInfo feeds drawProfilo with one value per vertex, or
 * two where an internal element causes a step. The lists of origin and destination element types
 * change with the value of getExt().
 */
#define ENABLE_TRACING
#undef DEBUG
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Microsoft.Win32;
using selbeZa;

namespace selbeZa
{
    /// <summary>
    /// zenlelixCondottaPressione
    /// </summary>
    public class zenlelixCondottaPressione : zenlelixEMTIInterrato
    {
        /// <summary>
        /// These display switches are static, so they are shared by every pipe instance rather than
        /// stored per object.
        /// </summary>
        public static bool bVisualizzaBlocchiAncoraggio = true;
        public static bool bVisualizzaPezziSpeciali = true;
        public static bool bVisualizzaSfiati = true;
        public static bool bVisualizzaScarichi = true;
        public static bool bVisualizzaValvole = true;
        public static bool bVisualizzaIdranti = true;
        public static bool bVisualizzaVenturimetri = true;

        /// <summary>
        /// Unlike the other two constructors, this one never calls init.
        /// </summary>
        public zenlelixCondottaPressione(zenlelixComponent component) : base(component)
        {
        }

        public zenlelixCondottaPressione(zenlelixComponent component, int index)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Runs init only when bInit is true.
        /// </summary>
        public zenlelixCondottaPressione(zenlelixComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            // Base defaults are applied first, then copyFrom overwrites them with the values of
            // the object the component returns for this type. The name is assigned last, so the
            // copied name does not survive.
            base.setDefault();

            // proprieta' di default
            copyFrom(component.getObject(zenlelixType()));
            Nome = component.getNextName(zenlelixType(), "");
        }

        public override string objectName() { return "CondottaPressione"; }
        public override int getIcon(int mode) { return 1020; }

        public override bool recalc(string name)
        {
            // The base class gets the first chance to handle the name. Only when it declines is
            // "Formula" handled here, and any other name yields false.
            if (base.recalc(name))
                return true;
            else if (name.Equals("Formula")) {
                zenlelixTipologia tipologia = this.getTipologia();
                string nameFormula = this.getNomeFormula();
                // Chooses the coefficient by the formula's position in AcqNet._ListofFormulaEx:
                // position 0 reads Kcw, 1 reads Kgs, 2 reads Khw, and any other name falls back to
                // Kcw. With no tipologia, K is left as it was, but the call still reports true.
                if (!object.Equals(tipologia,null)) {
                    if (nameFormula.Equals(AcqNet._ListofFormulaEx[0])) setVarD("K", tipologia.getParameter("Kcw"));
                    else if (nameFormula.Equals(AcqNet._ListofFormulaEx[1])) setVarD("K", tipologia.getParameter("Kgs"));
                    else if (nameFormula.Equals(AcqNet._ListofFormulaEx[2])) setVarD("K", tipologia.getParameter("Khw"));
                    else setVarD("K", tipologia.getParameter("Kcw"));
                }
                return true;
            }
            else
                return false;
        }

        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> commands = base.getCommands();
            if (object.Equals(commands, null)) commands = new Dictionary<string, zenlelixActionCommand>();

            zenlelixActionCommand cmd = new zenlelixActionCommand(component, this);
            cmd.bSend2obj = true;
            // The new command is numbered as the count plus one, so after three base commands it
            // gets 4.
            cmd.cmd = (commands.Count + 1);
            cmd.bRefreshView = false;                        
            cmd.ot_type = zenlelixType();
            cmd.title = "Rendi parallela al terreno";
            // Entries are keyed by title, and Dictionary.Add throws if the base dictionary already
            // holds this title.
            commands.Add(cmd.title, cmd);

            return commands;
        }

        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            // Only command 1 in mode 1 is customised: it receives a semicolon-separated list of
            // property names as its columns. Any other command is returned untouched.
            if (ac.cmd == 1)
            {
                if (ac.mode == 1)
                {
                    ac.columns = "Nome;Lunghezza;Tipologia;Qd;Qo;V;DH;HIni;HEnd;Verifica";
                }
            }

            return ac;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The command list is rebuilt on each call and the action index is mapped back to its
            // title, so the title compared here must match the one set in getCommands.
            string command = component.getCommandKey(getCommands(), action);
            if (command.Equals("Rendi parallela al terreno"))
            {
                // Prompts for the depth with a default of 1. An empty answer leaves the pipe
                // unchanged, yet the action is still reported as handled.
                string spessore = zenlelixActionCommand.getInputNumber(component, this, "Affondamento", "", "1");
                if (!spessore.Equals(String.Empty))
                {
                    double zini = ExtConvert.ToDouble(spessore);
                    initQuotePA(zini); // zini
                    // sender must be an IEdsCADView, because the cast is needed to obtain the draw
                    // mode for the redraw.
                    redraw(((IEdsCADView)sender).getZenlelixDrawMode());
                }
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }


        /// <summary>
        /// Questa funzione permette di rendere parallela all'asse della condotta la condotta ed imposta quindi le quote degli estremi della
        /// condotta che risutano direttamente modificati
        /// </summary>
        /// <param name="ZIni">
        /// Affondamento dell'estremo iniziale della condotta rispetto al terreno
        /// </param>
        public override void recalcQuote(double ZIni)
        {
            // Reuses the cached coordinates when present and loads set 0 otherwise.
            if (coords == null)
                coords = loadCoords(0);           

            // Setto l'affondamento all'interno dell'array
            for (int i = 1; i <= coords.Length; i++)
                coords[i - 1].z = ZIni;
            
            // Assigns the shared static territorio, which makeVertex and getPterr later read
            // through the same field.
            zenlelixEMTrasporto.territorio=(zenlelixTerritorio)component.getTerritorio();
            double x0 = coords[0].x;
            double y0 = coords[0].y;
            // valZ is the absolute elevation of the pipe at its start: ground level minus depth.
            double z0 = zenlelixEMTrasporto.territorio.getZ(x0, y0,uSdM.m);
            // Affondamento iniziale
            double valZ = z0 - ZIni;

            for (int i = 2; i <= coords.Length; i++)
            {                
                double prog = zenlelixRappresentazioneMultiLinea.getProg(this, i);
                double x = coords[i - 1].x;
                double y = coords[i - 1].y;
                double zn = zenlelixEMTrasporto.territorio.getZ(x, y,uSdM.m);
                // Valore della z nell'i-esimo punto della condotta
                double calc = valZ - ((prog) * this.pendenza / 100.0);
                // The pipe elevation falls by pendenza percent of the progressive distance, and z
                // stores the resulting depth below ground. Example: ground 100 at the start and
                // ZIni 1.5 give valZ 98.5. At progressive 50 with pendenza 2 the pipe sits at
                // 97.5, so ground 99 there gives z 1.5.
                coords[i - 1].z = zn - calc;                
            }

            for (int i = 2; i <= coords.Length; i++)
            {
                double z2dep=zenlelixEMTrasporto.territorio.getZ(coords[i - 2].x, coords[i - 2].y);
                double zconda = zenlelixEMTrasporto.territorio.getZ(coords[i - 1].x, coords[i - 1].y);
                double deltaz2=z2dep-coords[i - 2].z;
                double deltaz2m=zconda-coords[i - 1].z;
                double fac =  zenlelixRappresentazioneMultiLinea.getProg(this, i)/ -zenlelixRappresentazioneMultiLinea.getProg(this, i - 1);
                double pend=(deltaz2m-deltaz2)/fac;
            }


            // Persists the recomputed depths into coordinate set 0.
            saveCoords(0, coords);
        }

        public override List<int> getTipoElementiInterni()
        {
            // 143 is always included; the four extra type codes are added only when
            // zenlelixTaskManager.isEI() is true.
            List<int> Lista = new List<int>();
            Lista.Add(143);
            if (zenlelixTaskManager.isEI())
            {
                Lista.Add(151);
                Lista.Add(152);
                Lista.Add(153);
                Lista.Add(148);
            }            
            return Lista;
        }
        public override List<int> getTipoElementiEsterni()
        {
            List<int> Lista = new List<int>();
            Lista.Add(143);
            return Lista;
        }
        public override int getTipoRecapito() {
            return 143;
        }
        public override List<int> getTipiOrigine()
        {
            List<int> Lista = new List<int>();
            // The accepted type codes depend on getExt(): dep, acq and idrosan need an exact
            // match, irr is a prefix match, and any other value yields an empty list.
            string ext = getExt();
            if (ext.Equals("dep"))
            {
                Lista.Add(116);
                Lista.Add(143);
                Lista.Add(272);
                Lista.Add(274);
                Lista.Add(276);
                Lista.Add(275);
                Lista.Add(273);
            }
            else if (ext.StartsWith("irr"))
            {
                Lista.Add(659);
                Lista.Add(658);
            }
            else if (ext.Equals("acq"))
            {
                Lista.Add(143);
                Lista.Add(662);
                Lista.Add(173);
            }
            else if (ext.Equals("idrosan"))
            {
              Lista.Add(143);

            }
            return Lista;
        }
        public override List<int> getTipiRecapito()
        {
            List<int> Lista = new List<int>();
            // Same selection scheme as getTipiOrigine, but dep adds two more codes and irr lists a
            // different set.
            string ext = getExt();
            if (ext.Equals("dep"))
            {
                Lista.Add(116);
                Lista.Add(143);
                Lista.Add(272);
                Lista.Add(274);
                Lista.Add(276);
                Lista.Add(275);
                Lista.Add(273);
                Lista.Add(279);
                Lista.Add(278);

            }
            else if (ext.StartsWith("irr"))
            {
                Lista.Add(658);
                Lista.Add(575);                       
                Lista.Add(173);               
            }
            else if (ext.Equals("acq"))
            {
                Lista.Add(143);
                Lista.Add(662);
                Lista.Add(173);

            }
            else if (ext.Equals("idrosan"))
            {
                Lista.Add(143);
            }
            return Lista;
        }

        /// <summary>
        /// Restituisce la quota iniziale della condotta
        /// </summary>
        /// <returns>restituisce la quota iniziale</returns>
        public override double getZini()
        {
            // 1.0 is returned when resolving Acquedotto.Zini throws; the exception is discarded.
            double z = 1.0;
            try
            {
                z = zenlelixParser.resolveD(component, "Acquedotto.Zini");
            }
            catch
            {
            }
            return z;
        }

        /// <summary>
        /// Crea i vertici nell'area di disegno
        /// </summary>
        public override void makeVertex()
        {
            zenlelixRifInfo refinfo = getRif();
            
            // Coordinates are always reloaded from set 0 here, and nothing is created when none
            // exist.
            coords = loadCoords(0);
            if (coords == null)
                return;
            // Builds one vertex object per coordinate, numbered from 1, so Nome.1 is the first
            // vertex and its LinkPos is 1.
            for (int i = 1; i <= coords.Length; i++)
            {
                string strsfx = "";

                zenlelixVerticeCondotta v = new zenlelixVerticeCondotta(component);
                v.createDataRow();
                v.setDefault();

                v.Pozzetto = "";
                zenlelixTipologia tipologia = component.getDefaultTipologia(v.zenlelixType());
                if (tipologia != null)
                    v.Tipologia = tipologia.Nome;

                v.Link = getLink();
                v.LinkPos = i.ToString();
                v.Nome = Nome + "." + i.ToString();
                // Coordinates are relative to the reference point from getRif, so the vertex
                // receives absolute X and Y, while zf keeps the stored depth.
                v.setVar("X", refinfo.x + coords[i - 1].x);
                v.setVar("Y", refinfo.y + coords[i - 1].y);
                v.setVar("zf", coords[i - 1].z);

                double prog = zenlelixRappresentazioneMultiLinea.getProg(this, i);

                // Ground level comes from the static territorio, which must already be assigned,
                // for instance by recalcQuote.
                v.qt = zenlelixEMTrasporto.territorio.getZ(refinfo.x + coords[i - 1].x, refinfo.y + coords[i - 1].y);
                double moltDH = 1.0;
                // moltDH is the sign of Qo, so with negative flow the head rises instead of
                // falling along the pipe. With Qo zero it stays 1.
                if (this.Qo != 0.0)
                    moltDH = this.Qo / Math.Abs(this.Qo);
                // Head falls linearly from HIni by the share prog/Lunghezza of DH. Example: HIni
                // 120, DH 4, Lunghezza 200, prog 50 and positive Qo give H 119. Pt is then H minus
                // ground, and Pc adds the depth zf to refer the head to the pipe.
                v.H = HIni - prog / Lunghezza * DH * moltDH;
                v.Pt = v.H - v.qt;
                v.Pc = v.Pt + v.zf;

                // The first and last vertex are coded E, all others I.
                if (i == 1 || i == zenlelixRappresentazioneMultiLinea.getNumVertex(this))
                    strsfx += "E";
                else
                    strsfx += "I";
                v.Codice = strsfx;
                v.Info = "";

                component.addNewObject(v);
            }

        }

        /// <summary>
        /// Returns the piezometric elevation at progressive prog as text, or two values joined by
        /// ';' where the line has a step. Only the name piezo is handled; any other name returns an
        /// empty string.
        /// </summary>
        public override string getProgInfo(double prog, string name)
        {
            double Y1, Y2;
            string info = "";
            if (name.Equals("piezo"))
            {
                double _DY = this.DH;
                double moltDh = 1.0;
                double lungh = this.getLunghezza();
                // A zero length returns "0" before any division by it.
                if(lungh==0.0) return "0";
                if (this.Qo != 0.0)
                    moltDh = this.Qo / Math.Abs(this.Qo);
                // The internal-element adjustments apply only when exactly one element of type 148
                // or 151 is found; otherwise the plain linear line below is used.
                zenlelixObject[] elementiInterni = getElementiInterni(new int[] { 148, 151 });
                if (elementiInterni != null && elementiInterni.Length == 1 && elementiInterni[0].zenlelixType() == 151)
                {
                    double prog_pd = ((zenlelixElementoInterno)elementiInterni[0]).getProg();
                    double _DY_pd = elementiInterni[0].getVarD("DY");
                    // For a type 151 element, DY is a concentrated drop and _DY is the loss left
                    // for the rest of the length. After the element the drop is subtracted, at the
                    // element both levels are returned, and before it only the distributed part
                    // applies. Example: HIni 100, HEnd 90, DY 4, length 100, element at 50 and
                    // positive flow give _DY 6; the result is 97;93 at 50 and 92.4 at 60.
                    if (prog_pd != -1 && prog_pd < prog && _DY_pd > 0.0)
                    {
                        _DY = HIni - HEnd - _DY_pd;
                        Y1 = HIni - (_DY_pd) - (_DY) * prog / lungh * moltDh;
                        return Y1.ToString();
                    }
                    else if (prog_pd != -1 && prog_pd == prog && _DY_pd > 0.0)
                    {
                        _DY = HIni - HEnd - _DY_pd;
                        Y1 = HIni - (_DY) * prog / lungh * moltDh;
                        Y2 = Y1 - _DY_pd * moltDh;
                        return Y1.ToString() + ";" + Y2.ToString();
                    }
                    else
                    {
                        _DY = HIni - HEnd - _DY_pd;
                        Y1 = HIni - (_DY) * prog / lungh * moltDh;
                        return Y1.ToString();
                    }
                }
                else if (elementiInterni != null && elementiInterni.Length == 1 && elementiInterni[0].zenlelixType() == 148)
                {
                    double prog_pd = ((zenlelixElementoInterno)elementiInterni[0]).getProg();
                    double _DY_pd = elementiInterni[0].getVarD("H");
                    // For a type 148 element, H is a rise: from the element onwards two values are
                    // returned, the linear level and that level plus H. If the condition fails,
                    // the code falls through to the plain line below.
                    if (prog_pd != -1 && prog_pd <= prog && _DY_pd > 0.0)
                    {
                        _DY = HIni - HEnd - _DY_pd;
                        Y1 = HIni - (_DY) * prog / lungh * moltDh;
                        Y2 = Y1 + _DY_pd * moltDh;
                        info = Y1.ToString() + ";" + Y2.ToString();
                        return info;
                    }
                }
                // _DY starts as DH; only when it is zero is HIni minus HEnd used instead.
                if (_DY == 0.0)
                    _DY = HIni - HEnd;
                info = ExtConvert.ToString(HIni - (_DY) * prog / lungh * moltDh);
            }
            return info;
        }


        public override string[] getIdroInfo()
        {      
            // Builds a single label with Qo in l/s and V in m/s, each formatted with at most two
            // decimals.
            double Q = getVarD("Qo");
            double V=getVarD("V");
            string info = "Qo="+Q.ToString("0.##")+"l/s V="+V.ToString("0.##")+"m/s";
            return new string[] { info };
        }

        /// <summary>
        /// restituisce la pressione riferita al terreno
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public double getPterr(int v)
        {
            double p = 0.0;
            double moltDh = 1.0;
            // v is a 1-based vertex index; coordinates are loaded from set 0 only when none are
            // cached.
            if (object.Equals(coords,null))
             coords = this.loadCoords(0);
            if (this.Qo != 0.0)
                moltDh = this.Qo / Math.Abs(this.Qo);
            double prog = zenlelixRappresentazioneMultiLinea.getProg(this, v);
            double terr = zenlelixEMTrasporto.territorio.getZ(coords[v-1].x, coords[v-1].y);
            // Same linear head formula as makeVertex; the result is that head minus the ground
            // level at vertex v.
            double quo = HIni - (prog) / Lunghezza * DH * moltDh;
            double dfferenza = quo - terr;
            p = dfferenza;
            return p;
        }

        public double getPtubo(int v)
        {
            double p = 0.0;
            double terr = this.getPterr(v);
            // Adds the stored depth of vertex v and half of diametro to the pressure relative to
            // ground.
            p = terr + this.coords[v - 1].z + diametro/2.0;
            return p;
        }


        public virtual string getNomeFormula()
        {
            // Supplies the formula name that recalc compares against AcqNet._ListofFormulaEx.
            return zenlelixParser.resolve(this.component, "CalcoloReteAcquedotto.Formula");
        }

        public override double resolveCriterioComputo(zenlelixCriterioComputo criterio)
        {
            // Excavation and backfill volumes return the fixed quantities 0.4 and 0.2. Length is
            // rounded to two decimals, so 123.456 becomes 123.46. Other keys go to the base.
            if (criterio.Qtà.Equals("$volume_scavo"))
                return 0.4;
            else if(criterio.Qtà.Equals("$volume_reinterro"))
                return 0.2;
            else if(criterio.Qtà.Equals("$lunghezza"))
                return Math.Round(this.Lunghezza,2);
            return base.resolveCriterioComputo(criterio);
        }

         


        #region Proprietà pubbliche

        [FilterColor(true)]
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro")]
        [Description("Diametro esterno")]
        [Category("C) Geometria")]
        [Position(1, 1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(0)]
        public double diametro
        {
            get
            {
                // Each read stores the computed value through setVarD and returns it. The diameter
                // is the height of the type's 2D shape in mm, or 0 without a type or shape.
                zenlelixTipologia tipologia = this.getTipologia();
                if (tipologia != null && tipologia.Forma2D!=null)
                    return setVarD("diametro", tipologia.Forma2D.getAltezza(uSdM_L.mm));
                return setVarD("diametro", 0);
            }
        }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Spessore")]
        [Description("Spessore")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(1, 1, 0)]
        public double spessore
        {
            get
            {
                // Same pattern as diametro, using the shape's thickness in mm.
                zenlelixTipologia tipologia = this.getTipologia();
                if (tipologia != null && tipologia.Forma2D != null)
                {
                    zenlelixForma2D forma = tipologia.Forma2D;
                    if(forma!=null)
                    return setVarD("spessore", forma.getSpessore(uSdM_L.mm));
                }
                return setVarD("spessore", 0.0);
            }
        }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [Decimal(0)]
        [DisplayName("Diametro interno")]
        [Description("Diametro interno equivalente")]
        [Category("C) Geometria")]
        [Position(1, 1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double diametroInterno
        {
            get
            {
                // Derived and stored on each read: for example, diametro 110 and spessore 10 give
                // 90.
                return setVarD("diametroInterno", diametro - 2.0 * spessore);
            }
        }

        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [FilterColor(true)]
        [DisplayName("Q di progetto")]
        [Description("Portata circolante")]
        [Category("D) Caratteristiche idrauliche")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(1, 1, 0)]
        public double Qo
        {
            get { return getVarD("Qo"); }
            set { setVar("Qo", value); }
        }


        [FilterColor(true)]
        [Description("Coeff. di scabrezza. E' possibile modificare il valore dai parametri della tipologia")]
        [Category("V) Verifica")]
        [Position(-1, -1, 0)]      
        public double K
        {
            get
            {
                // Every read re-runs recalc("Formula"), so K follows the current type and formula
                // before the stored value is returned.
                recalc("Formula");
                return getVarD("K");
            }
        }

        [FilterColor(true)]
        [SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
        [RangeAttribute("[0;20]")]
        [DisplayName("Velocità")]
        [Description("Velocità")]
        [Category("D) Caratteristiche idrauliche")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double V
        {
            get { return getVarD("V"); }
            // Written through setVarRange, while the other hydraulic setters here use setVar.
            set { setVarRange("V", value); }
        }

        [FilterColor(true)]
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Perdita di carico")]
        [Category("V) Verifica")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1,-1,0)]
        public double DH
        {
            get {
                // For the veridr and dep extensions DH is the stored value. Elsewhere it is
                // recomputed as HIni minus HEnd on every read, so a value set through the setter
                // is replaced at the next read.
                if (this.getExt() == "veridr" || getExt() == "dep")
                    return getVarD("DH");
                else
                    return setVarD("DH", this.HIni - this.HEnd);
            }
            set { setVar("DH", value); }
        }

        [FilterColor(true)]
        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [Description("Quota piezometrica nell'estremo iniziale")]
        [Category("V) Verifica")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double HIni
        {
            get { return getVarD("HIni"); }
            set { setVar("HIni", value); }
        }

        [FilterColor(true)]
        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [Description("Quota piezometrica nell'estremo finale")]
        [Category("V) Verifica")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double HEnd
        {
            get { return getVarD("HEnd"); }
            set { setVar("HEnd", value); }
        }

        [Description("Pressione minima riscontrata lungo la condotta")]
        [Category("V) Verifica")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pmin
        {
            // Pmin and Pmax are read-only here and only report values already stored in the
            // variables.
            get { return getVarD("Pmin"); }
        }

        [Description("Pressione massima riscontrata lungo la condotta")]
        [Category("V) Verifica")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pmax
        {
            get { return getVarD("Pmax"); }
        }
        
        
        #endregion



        public override void drawProfilo(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            // Draws the piezometric line over the base profile. Nothing extra is drawn when the
            // view options disable piezometric lines or the length is zero.
            base.drawProfilo(mode, rif);
            zenlelixProfilo.ViewOption vo = (zenlelixProfilo.ViewOption)mode.viewObjectOptions;
            if (!vo.bPiezometriche)
                return;

            IEdsCADView cadView = mode.cadView();
            double len=this.Lunghezza;
            if(len==0)
                return;

            // The current colour is saved so it can be restored at the end; the pen style is
            // instead reset to solid.
            zenlelixColor col = cadView.getColor(); 
            cadView.setTooltip("Piezometrica " + getTooltip(mode));
            ((IEdsDrawView)cadView).setLink(this.zenlelixType(), this.ID);
            
            if (!object.Equals(profiloViewOptions, null))
            {
                cadView.setColor(profiloViewOptions.colPz);
                cadView.setPenStyle(profiloViewOptions.psPz);
            }
            List<point3D> lst=new List<point3D>();           
            // Uses the cached coords, which must already be loaded.
            for (int i = 1; i <= coords.Length; i++)
            {                
                double progx= zenlelixRappresentazioneMultiLinea.getProg(this, i);                
                string info=getProgInfo(progx, "piezo");
                double y1 = 0.0;
                double y2 = 0.0;
                // A single value gives one point; two values separated by ';' give two points at
                // the same x, drawing the vertical step.
                if (!info.Contains(";"))
                {
                    y1 = Convert.ToDouble(info);
                    y2 = y1;
                }
                else
                {
                    string[] y=info.Split(new char[] { ';' });
                    if (y.Length == 2)
                    {
                        y1 = Convert.ToDouble(y[0]);
                        y2 = Convert.ToDouble(y[1]);
                    }
                }                
                // Maps progressive distance and head to drawing coordinates. Example: rif.x 0,
                // rif.sc 0.5 and prog 40 give x 20, while head 95, FondPressioni 80 and rif.sc2 2
                // put the point 30 above rif.y.
                lst.Add(new point3D(rif.x + progx * rif.sc, rif.y + (y1 - vo.FondPressioni) * rif.sc2, 0.0));

                if(y2!=y1)
                    lst.Add(new point3D(rif.x + progx * rif.sc, rif.y + (y2 - vo.FondPressioni) * rif.sc2, 0.0));
            }
            // The point count is declared before any point is added, which is why the list is
            // built completely first.
            cadView.polyline3DStart(zenlelixColor.foreground, "VUOTO", lst.Count);
            foreach (point3D pt in lst)
                cadView.polyline3DAdd(pt.x, pt.y, pt.z);
            cadView.polyline3DEnd();

            cadView.setColor(col);
            cadView.setPenStyle(PenStyle.solid);
        }

        public override point3D[] drawSezione(zenlelixDrawMode mode, zenlelixRifInfo rif, double Prog, double Qp_asse, point2D[] terreno, string selSezoneTipo)
        {
            return base.drawSezione(mode, rif, Prog, Qp_asse, terreno, selSezoneTipo);
        }
    }
}
