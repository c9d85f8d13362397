/*
 * Models a radiator in a heating plant. It keeps the element count and heat demand in named
 * variables, and reads the per-element output Q50, the exponent n and the water content from its
 * tipologia to derive nominal and effective output. In plan it draws a rectangle whose length
 * grows with the element count, and in schema view it draws a block chosen by its style. Two
 * commands hand its data to separate calculator objects. Branch objects link to it through its
 * link name. initResult zeroes Qcalc, so getVerifica compares fresh results with Qfab.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// csi Calorifero class
    /// </summary>
    public class csiCalorifero : csiFlowTerminal
    {
        /// <summary>
        /// Categoria tipologia
        /// </summary>
        public const string catTipologia = "K) Tipologia";
        /// <summary>
        /// Categoria progetto
        /// </summary>
        public const string catProgetto = "P) Progetto";
        /// <summary>
        /// Categoria calcolo
        /// </summary>
        public const string catCalcolo = "T) Calcolo";

        #region COSTRUTTORI

        /// <summary>
        /// Costruttore di default dell'oggetto Calorifero
        /// </summary>
        /// <param name="component"></param>
        public csiCalorifero(csiComponent component) : base(component, 0) { }
        /// <summary>
        /// Costruttore di default dell'oggetto Calorifero indicato
        /// </summary>
        /// <param name="component"></param>
        /// <param name="index"></param>
        public csiCalorifero(csiComponent component, int index) : base(component, index) { init(); }
        /// <summary>
        /// Costruttore dell'oggetto Calorifero indicato
        /// </summary>
        /// <param name="component"></param>
        /// <param name="index"></param>
        /// <param name="bInit"></param>
        public csiCalorifero(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        #endregion
        #region METODI
        /// <summary>
        /// Order matters: the base defaults come first, then the template object of the same
        /// csiType overwrites them through copyFrom, and only then is a fresh name taken, so
        /// nothing copied from the template can replace it. A template with zero elements still
        /// yields a radiator with 5.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(this.csiType()));
            this.Nome = component.getNextName(this.csiType(), "T");
            if (this.Elementi == 0)
                this.Elementi = 5;
        }

        public override void init()
        {
            base.init();
        }
        public override string objectName()
        {
            return "Calorifero";
        }
        public override string objectListName()
        {
            return "Caloriferi";
        }
        public override int csiType()
        {
            return 535;
        }
        public override int getIcon(int mode)
        {
            return 1130;
        }

        /// <summary>
        /// Builds a multi-line hover text, adding the Z coordinate only for drawmode 2. The last
        /// line rounds Qfab and Qcalc to whole watts, e.g. "Qfab/Qcalc=1620/0 W Elementi=5" right
        /// after initResult.
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string str = this.objectName() + "." + Nome;
            if (mode.drawmode == 2)
                str += " (Z=" + this.getZ(mode.drawmode).ToString("0.##") + " cm)";
            str += "\r\n" + getTipologia().Nome + " (" + getTipologia().Descrizione + ")";
            str += "\r\nQfab/Qcalc=" + this.Qfab.ToString("0") + "/" + this.Qcalc.ToString("0") + " W Elementi=" + this.Elementi.ToString();
            return str;
        }

        /// <summary>
        /// Outside verify mode a zero heat demand fails before the base checks run; getVerifica and
        /// the Dimensiona command both use Qfab. In verify mode only the base checks apply.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            if (mode != csiObject.checkMode.verify)
            {
                if (this.Qfab == (double)0)
                    return csiCheck.getFalse("Fabbisogno termico non impostato");
                return base.getCheck(mode);
            }
            else
                return base.getCheck(mode);
        }
        /// <summary>
        /// The source must be a non-null csiCalorifero, because the cast throws
        /// InvalidCastException for any other type. Only Elementi and Qfab are added to what
        /// base.copyFrom copies.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiCalorifero CObj = ((csiCalorifero)csiObj);
            this.Elementi = CObj.Elementi;
            this.Qfab = CObj.Qfab;
        }
        public override string[] getHideProperties()
        {
            List<string> lsHide = new List<string>(base.getHideProperties());
            lsHide.Add("Tipo");
            return lsHide.ToArray();
        }

        /// <summary>
        /// Reports the radiator as Elementi by 1, so a 5-element radiator gives {5, 1}.
        /// </summary>
        public override int[] getArrayDim(int drawmode)
        {
            return new int[2] { this.Elementi, 1 };
        }

        public override bool isRotation(string viewtype)
        {
            return true;
        }

        /// <summary>
        /// Ritorna true se il componente ha etichette
        /// </summary>
        /// <returns></returns>
        public override bool HasEtichette()
        {
            return true;
        }
        /// <summary>
        /// Plan view treats the radiator as an area, which matches the rectangle drawn by
        /// getShape2D. Schema and 3D treat it as a point, and any other view name gets an empty
        /// string.
        /// </summary>
        public override string getGeometryType(string viewtype)
        {
            switch (viewtype)
            {
                case "pianta":
                    return "areale";
                case "schema":
                case "3D":
                    return "puntuale";
                default:
                    return "";
            }
        }
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            return csiRappresentazionePunto.newGraphObject(this, req);
        }
        /// <summary>
        /// Presets style and tipologia on the object carried by the request, not on this instance.
        /// Without a request object nothing is preset.
        /// </summary>
        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            if (req.ac.csiObj == null)
                return;
            req.ac.csiObj.setVar("Stile", "Calorifero");
            req.ac.csiObj.setVar("Tipologia", "TESI2-H900");
        }

        /// <summary>
        /// Clears the computed output before a new calculation. Until Qcalc is written again,
        /// getVerifica fails for any positive Qfab.
        /// </summary>
        public override void initResult()
        {
            this.setVar("Qcalc", 0);
        }
        public point3D getImpiantoPoint()
        {
            return new point3D(getX(0), getY(0), getZ(0));
        }
        /// <summary>
        /// The next element is the branch whose Origine equals this radiator's link name, and the
        /// previous one is the branch whose Recapito does. Both lookups use the same object type,
        /// so direction comes only from which field matches.
        /// </summary>
        public virtual ICsiElementoImpianto getImpiantoNext()
        {
            return (ICsiElementoImpianto)component.getObject(549, "Origine", getLinkName());
        }
        public virtual ICsiElementoImpianto getImpiantoPrevious()
        {
            return (ICsiElementoImpianto)component.getObject(549, "Recapito", getLinkName());
        }
        /// <summary>
        /// Only "Q" is answered, with the nominal output recomputed from Q50 and the element count.
        /// Any other name yields 0 whatever dir and end are.
        /// </summary>
        public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            double ret = 0;
            if (Name.Equals("Q"))
                return this.Qnom;
            return ret;
        }

        private int getNumDiramazioniCollegate()
        {
            int type = this.getLinkType();
            if (type > 0)
                return component.getDataCount(type, "Origine", this.getTooltip(null));
            else
                return 0;
        }

        public csiImpianto getImpianto()
        {
            return (csiImpianto)component.getObject(801, 1);
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1 && ac.mode == 0)
                ac.columns = "Nome;Tipologia;Elementi;Qfab;Qcalc;Gcalc;DTcalc";
            return ac;
        }

        /// <summary>
        /// Appends two commands numbered after the base ones: if base returns 3 entries, Dimensiona
        /// gets cmd 4 and Carico termico 5. Entries are keyed by title, so a base command with the
        /// same title would make Add throw ArgumentException. ExecuteAction matches these exact
        /// titles.
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> ret = base.getCommands();
            if (object.Equals((object)ret, (object)null))
                ret = new Dictionary<string, csiActionCommand>();
            int cmd = ret.Count + 1;
            csiActionCommand ac2 = new csiActionCommand(component, this);
            ac2.cmd = cmd;
            ac2.bSend2obj = true;
            ac2.icon = 1130;
            ac2.bCADView = true;
            ac2.title = "Dimensiona";
            ac2.bDataEditView = true;
            ac2.bDataListView = true;
            ret.Add(ac2.title, ac2);
            ac2 = new csiActionCommand(component, this);
            ac2.cmd = cmd + 1;
            ac2.bSend2obj = true;
            ac2.icon = 1133;
            ac2.bCADView = true;
            ac2.title = "Carico termico";
            ac2.bDataEditView = true;
            ac2.bDataListView = true;
            ret.Add(ac2.title, ac2);
            return ret;
        }

        /// <summary>
        /// The action number is mapped back to a title through a freshly built command dictionary,
        /// so its numbering must match getCommands.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(this.getCommands(), action);
            if (key.Equals("Dimensiona"))
            {
                // The calculator receives this radiator's demand as Qamb and its tipologia before
                // its parameters are loaded. Its view is then opened with command 6. The action
                // counts as handled even when the calculator object is missing.
                csiCalcCalorifero calc = (csiCalcCalorifero)this.component.getObject(3287, 1);
                if (calc != null)
                {
                    calc.Qamb = this.Qfab;
                    calc.Tipologia = this.Tipologia;
                    calc.loadParametriTipologia();
                    csiActionCommand ac = new csiActionCommand(component, this);
                    ac.cmd = 6;
                    ac.ot_type = calc.csiType();
                    component.switchCommand(ac);
                }
                return true;
            }
            else
            {
                if (key.Equals("Carico termico"))
                {
                    csiCalcCarichiTermici calc = (csiCalcCarichiTermici)this.component.getObject(3286, 1);
                    if (calc != null)
                    {
                        csiActionCommand ac = new csiActionCommand(component, this);
                        ac.cmd = 6;
                        ac.ot_type = calc.csiType();
                        component.switchCommand(ac);
                    }
                    return true;
                }
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// In plan view (drawmode 0) only X and Y are taken from the first point. Z and any further
        /// points are ignored there, and other modes use the base placement.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            if (mode.drawmode == 0)
            {
                this.setX(mode.drawmode, X[0]);
                this.setY(mode.drawmode, Y[0]);
                return true;
            }
            else
                return base.setLocation(mode, X, Y, Z, ref req, index);
        }

        /// <summary>
        /// Plan view gives a filled rectangle and schema view (drawmode 4) a block drawing. Any
        /// other mode gets a shape carrying only tooltip, link and position. Null is returned when
        /// the block is unassigned or its file does not exist.
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape2D s2d = new csiShape2D(this);
            csiStile Stile = component.getStile(this.getVarS("Stile"), this.objectName());
            if (mode.drawmode == 0)
            {
                //Tipologia
                csiTipologia tipo = component.getTipologia(Tipologia, false);
                //disegno
                double Dir = 0.1, Dim = 1; string RifDisegno = "-";
                if (rotZ != 0) RifDisegno = "|";
                RifDisegno = "SOLIDO";
                csiColor colore = csiColor.foreground;
                // A style overrides the fill colour and fill pattern, and later the line colour.
                if (Stile != null)
                {
                    colore = Stile.ColoreRiempimentoPianta;
                    RifDisegno = Stile.RiempimentoPianta;
                }
                // Width is the tipologia's 3D width, and length is its 3D length times the element
                // count, both in metres. For example, 0.08 m per element and 5 elements give 0.4
                // m. Without a tipologia the fallback is 0.1 by 1.
                if (tipo != null)
                {
                    Dir = tipo.Forma3D.getLarghezza(uSdM_L.m);
                    Dim = tipo.Forma3D.getLunghezza(uSdM_L.m) * this.Elementi;
                }
                s2d.setRectangle(RifDisegno, colore, Dir, Dim, "");
                if (Stile != null)
                    s2d.color = Stile.ColoreLineaPianta;
            }
            else if (mode.drawmode == 4)
            {
                string block = @"nodo.dwg";
                double bsc = 1;
                // The default block and scale 1 are replaced only when the style's schema view is
                // "Blocco".
                if (Stile != null && Stile.VistaSchema.Equals("Blocco"))
                {
                    block = Stile.BloccoSchema;
                    bsc = Stile.ScalaBloccoSchema;
                }
                if (block.Equals("") || block.Equals("(non assegnato)"))
                    return null;
                string fileName = component.getBlocksPath() + block;
                // A block name without an extension is treated as a folder under the blocks path
                // that holds the actual drawing file.
                if (System.IO.Path.GetExtension(block).Equals(""))
                {
                    if (mode.drawmode == 0)
                        if (!this.Disabilitato)
                            fileName = component.getBlocksPath() + block + @"\" + block + ".xy.dwg";
                        else
                            fileName = component.getBlocksPath() + block + @"\" + block + ".xy.inactive.dwg";
                    else
                        fileName = component.getBlocksPath() + block + @"\" + block + ".symbol.dwg";
                }
                if (!System.IO.File.Exists(fileName))
                    return null;
                s2d.setBlock(fileName, bsc, bsc, 0, "");
            }
            s2d.setTooltip(this.getTooltip(mode));
            s2d.setLink(this.csiType(), this.ID);
            // Rotation applies only in plan view and happens before translation. The shape
            // therefore turns about its own origin and is then moved to the object's position,
            // offset by rif when one is given.
            if (mode.drawmode == 0 && this.isRotation("pianta") && this.getRotZ() != 0)
                s2d.rotate(this.getRotZ());
            if (rif == null)
                s2d.translate(this.getX((int)mode.drawmode), this.getY((int)mode.drawmode));
            else
                s2d.translate(rif.x + this.getX((int)mode.drawmode), rif.y + this.getY((int)mode.drawmode));
            return s2d;
        }

        #endregion
        #region USER EVENT

        public void OnChangeTipo()
        {
        }

        public int getLinkType()
        {
            return 0;
        }

        public csiGeneratoreCalore getGeneratore()
        {
            return (csiGeneratoreCalore)null;
        }

        /// <summary>
        /// bResult is true when the computed output covers the demand, and equal values pass. For
        /// example, Qcalc 1500 with Qfab 1620 gives false with a status ending "1500&lt;1620".
        /// </summary>
        public override csiVerifica getVerifica(int mode)
        {
            csiVerifica Res = new csiVerifica("Non disponibile", false);
            Res.bResult = this.Qcalc >= this.Qfab;
            Res.status = "OK";
            if (this.Qcalc < this.Qfab)
                Res.status = "Potenza termica di calcolo < Fabbisogno termico " + this.Qcalc.ToString("0") + "<" + this.Qfab.ToString("0");
            return Res;
        }

        /// <summary>
        /// Nominal output is Q50 times the element count, e.g. 100 W × 5 = 500 W. Without a
        /// tipologia it is 0 even if a Q50 value is stored.
        /// </summary>
        public double calcQnom()
        {
            double res = 0.0;
            this._tipologia = this.getTipologia();
            if (this._tipologia != null)
                res = this.Q50 * (double)this.Elementi;
            return res;
        }
        /// <summary>
        /// Scales Q50 by the mean water temperature minus Ta, divided by 50 and raised to n. With
        /// Tmax 80, DT 10 and Ta 20 the difference is 80 − 5 − 20 = 55. With n 1.3 and Q50 100 W
        /// over 5 elements this gives 100 × 1.132 × 5 ≈ 566 W. The result is 0 without a tipologia.
        /// </summary>
        public double calcQeff(double Tmax, double DT, double Ta)
        {
            double res = 0;
            this._tipologia = this.getTipologia();
            if (this._tipologia != null)
            {
                double num1 = Tmax - DT / 2.0 - Ta;
                res = Q50 * Math.Pow(num1 / 50, n) * (double)this.Elementi;
            }
            return res;
        }

        /// <summary>
        /// For Qfab the user is asked for a room area in the range [1,100], default 20, and the
        /// demand becomes area × 2.7 × 30. An area of 20 gives 1620 W. A blank answer keeps the
        /// current value, and other variables pass through unchanged.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("Qfab"))
            {
                string input = csiActionCommand.getInputNumber(this.component, (object)this, "Superficie vano mq", "[1,100]", "20", 200);
                if (!input.Equals(""))
                    return Convert.ToDouble(input) * 2.7 * 30.0;
                else
                    return value;
            }
            return value;
        }

        #endregion
        #region PROPRIETA

        /// <summary>
        /// Ritorna e imposta la larghezza totale del radiatore
        /// </summary>
        [SdMAttribute(uSdM.cm, uSdM.cm)]
        [DisplayName("Larghezza totale")]
        [Description("larghezza totale del radiatore")]
        [Category("C) Geometria")]
        public double Lt
        {
            // Each read recomputes the length from the tipologia's 2D length per element times
            // Elementi and writes it back. Only without a tipologia is the stored value returned.
            get
            {
                this._tipologia = this.getTipologia();
                if (!object.Equals((object)this._tipologia, (object)null))
                    return this.setVarD("Lt", this._tipologia.Forma2D.getLunghezza(uSdM_L.m) * (double)this.Elementi);
                else
                    return this.getVarD("Lt");
            }
        }

        /// <summary>
        /// Ritorna e imposta la potenza termica emessa da un elemento, ricavata a 50°C
        /// </summary>
        [SdMAttribute(uSdM.W, uSdM.W)]
        [Range("[0;1000]")]
        [Description("Potenza emessa per elemento con DT=50°C \r\n(da tabelle del costruttore secondo le EN442)")]
        [Category("K) Tipologia")]
        public double Q50
        {
            // The stored value is only a fallback: when a tipologia exists, its Q50 parameter
            // replaces it and is written back on every read.
            get
            {
                double val = getVarD("Q50");
                csiTipologia t = getTipologia();
                if (!Equals(t, null))
                    val = t.getParameter("Q50");
                return setVarD("Q50", val);
            }
        }

        /// <summary>
        /// Ritorna e imposta il valore dell'esponente di calcolo della temperatura
        /// </summary>
        [Range("[1.2;1.4]")]
        [Description("Valore dell'esponente n\r\n(da tabelle del costruttore mediamente 1.3)")]
        [Category("K) Tipologia")]
        public double n
        {
            // Same rule as Q50, applied to the exponent n.
            get
            {
                double val = getVarD("n");
                csiTipologia t = getTipologia();
                if (!Equals(t, null))
                    val = t.getParameter("n");
                return setVarD("n", val);
            }
        }

        /// <summary>
        /// Ritorna e imposta il contenuto d'acqua del radiatore
        /// </summary>
        [SdMAttribute(uSdM.litri, uSdM.litri)]
        [DisplayName("Contenuto d'acqua")]
        [Description("Contenuto d'acqua del radiatore")]
        [Category("K) Tipologia")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double H2O
        {
            // Like Q50, except that a missing tipologia returns the stored value without writing
            // it back.
            get
            {
                _tipologia = getTipologia();
                if (!Equals(_tipologia, null))
                    return setVarD("H2O", _tipologia.getParameter("H2O"));
                else
                    return getVarD("H2O");
            }
        }

        /// <summary>
        /// Elementi drives Lt, Qnom, the effective output and the plan rectangle's length.
        /// setDefault turns 0 into 5.
        /// </summary>
        [Description("Numero di elementi")]
        [Category("P) Progetto")]
        [Refresh(true)]
        public int Elementi
        {
            get
            {
                return this.getVarI("Elementi");
            }
            set
            {
                this.setVar("Elementi", (object)value);
            }
        }

        /// <summary>
        /// Ritorna e imposta il fabbisogno termico dell'oggetto
        /// </summary>
        [SdMAttribute(uSdM.W, uSdM.W)]
        [Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Fabbisogno termico")]
        [Description("Fabbisogno termico in funzione dell'ambiente da riscaldare pari a:\r\nfabbisogno termico del vano se è presente un solo calorifero\r\nfabbisogno parziale se ne sono presenti più di uno")]
        [Category("P) Progetto")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qfab
        {
            get { return this.getVarD("Qfab"); }
            set { this.setVar("Qfab", value); }
        }

        [SdMAttribute(uSdM.W, uSdM.W)]
        [DisplayName("Potenza termica nominale")]
        [Description("Potenza termica nominale nelle condizioni di prova del costruttore")]
        [Category("P) Progetto")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qnom
        {
            // Recomputed through calcQnom and stored on every read, so it follows changes to
            // Elementi and tipologia.
            get { return setVarD("Qnom", this.calcQnom()); }
        }
        /// <summary>
        /// Read-only here, so it changes only through setVar under "Qcalc", as initResult does when
        /// clearing it.
        /// </summary>
        [SdMAttribute(uSdM.W, uSdM.W)]
        [DisplayName("Potenza termica effettiva")]
        [Description("Potenza termica effettiva risultante dal calcolo dell'impianto in funzione della effettiva portata circolante")]
        [Category("T) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qcalc
        {
            get { return this.getVarD("Qcalc"); }
        }
        /// <summary>
        /// Read-only result, like Qcalc, but initResult does not clear it.
        /// </summary>
        [SdMAttribute(uSdM.litri_h, uSdM.litri_h)]
        [DisplayName("Portata")]
        [Description("Portata risultante dal calcolo dell'impianto")]
        [Category("T) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Gcalc
        {
            get { return this.getVarD("Gcalc"); }
        }
        /// <summary>
        /// Like Gcalc, this result is read-only and not cleared by initResult.
        /// </summary>
        [SdMAttribute(uSdM.gradoc, uSdM.grado_c)]
        [DisplayName("DT")]
        [Description("DT effettivo risultante dal calcolo dell'impianto")]
        [Category("T) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DTcalc
        {
            get { return this.getVarD("DTcalc"); }
        }
        #endregion
    }
}
