/*
 * Describes a vertical flow segment that collects the drainage areas pointed at it and checks
 * whether it can carry their flow. getSupServita adds up the areas of screeds, roof pitches,
 * gutters and drains whose Recapito equals this object's link name, plus SupAccessoria; calcQo
 * turns that area into a design flow. calcQmax first reloads the shared static W and coeffRiemp
 * from the plant settings, then keeps the smaller of the pipe capacity and the inlet capacity.
 * getVerifica compares the stored Qo with that limit and writes Verifica, Qmax and Cs back to the
 * row. Several getters (SupServita, Qmax, De, Cs, TipoImbocco) write their computed value to the
 * row each time they are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace selbeZa
{
    public class csiPluviale : csiFlowSegment
    {
        /// <summary>
        /// Inlet shapes offered as exclusive choices by objStringConverter; the first entry is the
        /// default that TipoImbocco stores when the row holds an empty string or "0", and
        /// calcQimbocco matches these exact strings to pick the inlet diameter.
        /// </summary>
        public static string[] _ListofTipoImbocco = new string[] { "conico", "arrotondato", "a spigoli vivi" };
        /// <summary>
        /// Static, so one value is shared by every instance; calcQmax overwrites it from the plant
        /// settings on each call, and calcQimbocco falls back to it as the head when no gutter
        /// supplies usable values.
        /// </summary>
        public static double W = 100; //altezza idrica rif [mm]
        /// <summary>
        /// Also static and overwritten by every calcQmax call; calcQpluviale passes whatever value
        /// was loaded last.
        /// </summary>
        public static double coeffRiemp = 0.33; //coeff di riempimento
        
        //Constructor
        public csiPluviale(csiComponent component)
            : base(component)
        {
        }
        /// <summary>
        /// Runs init straight away; the three-argument overload lets the caller skip it when the
        /// row is filled later.
        /// </summary>
        public csiPluviale(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public csiPluviale(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }
        //Initialize
        public override void init()
        {
            base.init();
        }
        public override void setDefault()
        {
            // The base defaults are applied first, so De (read through the Tipologia) is taken
            // from what the base leaves in place.
            base.setDefault();
            TipoImbocco = "conico";
            // The inlet diameter defaults to 1.6 times the equivalent diameter, e.g. De 100 gives
            // Do 160; when Do is not positive the Do getter falls back to De.
            Do = 1.6 * De;
            CoeffScarico = 1;
            Nome = component.getNextName(csiType(), "");
        }
        //Properties
        public override string objectName() { return "Pluviale"; }
        public override string objectListName() { return "Pluviali"; }
        public const int _CSI_TYPE = 429;
        public override int csiType() { return 429; }
        /// <summary>
        /// Builds a four-line text; reading Qmax here recalculates the capacity and writes it to
        /// the row, while Qo is only read.
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string txt = "";
            txt += objectName() + " " + Nome;
            txt += "\r\n" + Tipologia;
            txt += "\r\n->" + Recapito;
            txt += "\r\nQo=" + Qo.ToString("0.##") + "/" + Qmax.ToString("0.##");
            return txt;
        }
        public override int getIcon(int mode) { return 1023; }
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast requires the source to be a csiPluviale; any other object throws
            // InvalidCastException after the base copy has already run.
            csiPluviale v = (csiPluviale)csiObj;
            Recapito = v.Recapito;
            Qo = v.Qo;
            SupAccessoria = v.SupAccessoria;
            TipoImbocco = v.TipoImbocco;
            Qo = v.Qo;
            CoeffScarico = v.CoeffScarico;
        }
        public override string[] getHideProperties() {
            List<string> l = new List<string> (base.getHideProperties());
            // Hides these properties on top of those the base already hides.
            l.AddRange(new string[] { "Tipo", "Origine","V" });
            return (l.ToArray());
        }
        //controlli
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            csiCheck check = null;
            // Outside verify mode only the base check runs, and a failure is returned at once; in
            // verify mode the base check is skipped and only the two rules below apply.
            if (mode != checkMode.verify)
            {
                check = base.getCheck(mode);
                if (!check.bResult) return (check);
            }



            if (mode == checkMode.verify)
            {
                // An empty value or the placeholder that checkRecapiti puts first in the list both
                // count as having no recipient.
                if (Recapito.Equals("") || Recapito.Equals("(non assegnato)")) return (csiCheck.getFalse("Recapito mancante"));
            }



            if (mode == checkMode.verify)
            {
                // In verify mode any equivalent diameter below 80 fails, including the 0 that De
                // returns when no Tipologia or known shape is found.
                if (De < 80 || De<80) { return (csiCheck.getFalse("Diametro inferiore a quello minimo Dn80")); }
            }



            return (csiCheck.getTrue());
        }
        //Comportamento delle tabelle
        public List<int> getTipiRecapito()
        {
            // Object types, by type code, whose instances checkRecapiti lists as possible
            // recipients; they are scanned in this order.
            return (new List<int> { csiPozzettoFogna._CSI_TYPE, csiMassettoPendenza._CSI_TYPE, 114 });
        }
        public override bool isInPiano(csiObject piano)
        {
            return (true);
        }
        public override bool IsVertical() { return true; }
        public override void checkRecapiti()
        {
            // Rebuilds the shared _ListofRecapiti with the placeholder first, then the link name
            // of every object of each listed type; each object is cast to csiProduct, so an object
            // of another kind would throw.
            csiObject[] objs = null;
            List<string> l = new List<string>();
            l.Add("(non assegnato)");
            foreach (int tipo in getTipiRecapito())
            {
                objs = component.getObjects(tipo, false);
                if (!Equals(objs, null))
                {
                    foreach (csiObject o in objs)
                    {
                        l.Add(((csiProduct)o).getLinkName());
                    }
                }
            }
            _ListofRecapiti = l.ToArray();
        }
        //Comportamento della tabella e dei quadranti
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only command 1 in mode 0 gets its table columns set; every other command passes
            // through unchanged.
            if (ac.cmd == 1 && ac.mode == 0)
                ac.columns = "Nome;" + "Tipologia;" + "SupServita;" + "Recapito";
            return (ac);
        }
        //Aggregazione
        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            // Before the graphic is created, an empty or "0" Tipologia becomes PE110 and an empty
            // or unassigned Stile becomes "Pluviale"; values already set are kept.
            if (this.Tipologia.Equals("") || this.Tipologia.Equals("0"))
                this.setVar("Tipologia", "PE110");
            if (Stile.Equals("") || Stile.Equals("(non assegnato)"))
                setVar("Stile", "Pluviale");
        }
        //Metodi di funzionamento

        public static csiPluviale addToSchema(csiComponent component, string Nome)
        {
            // Offsets in level-height units: the polyline starts minHeight above the last level
            // and ends minDepth below the first.
            double minHeight = 0.3;
            double minDepth = 1.0;
            // The object at index 0 is used as a template; a new data row is created and given
            // defaults before the levels are checked.
            csiPluviale tbl = (csiPluviale)component.getObject(csiPluviale._CSI_TYPE, 0);
            tbl.createDataRow();
            tbl.setDefault();
            if (!Nome.Equals("")) tbl.Nome = Nome;
            // The count, read after the new row exists, sets the x position, so successive pipes
            // are spaced 10 apart along x.
            int index = component.getDataCount(csiPluviale._CSI_TYPE);
            csiObject[] pozzetti = component.getObjects(csiPiano._CSI_TYPE);
            // Without any csiPiano objects no geometry can be built and null is returned.
            if (pozzetti == null || pozzetti.Length == 0) return (null);
            List<point3D> l = new List<point3D>();
            // The points run top-down: e.g. levels at quota_pc 0, 3 and 6 with index 2 give (20,
            // 6.3), (20, 6), (20, 3), (20, 0), (20, -1).
            l.Add(new point3D(index * 10, pozzetti[pozzetti.Length - 1].getVarD("quota_pc") + minHeight));
            for (int n = pozzetti.Length; n >= 1; n--)
            {
                double quota = pozzetti[n - 1].getVarD("quota_pc");
                l.Add(new point3D(index * 10, quota));
            }
            l.Add(new point3D(index * 10, pozzetti[0].getVarD("quota_pc") - minDepth));
            tbl.saveCoords(4, l.ToArray());


            // PE110 is set after setDefault, so it replaces any Tipologia the defaults left.
            tbl.Tipologia = "PE110";
            component.addNewObject(tbl);
            return (tbl);
        }

        //eventi
        public override List<csiObjectEvent> getListener()
        {
            List<csiObjectEvent> l = base.getListener();
            // Subscribes to Nome changes on pozzetto objects so that onEvent can keep Recapito in
            // step with renames.
            l.Add(new csiObjectEvent(event_type.changeProperty, csiType(), csiPozzettoFogna._CSI_TYPE, "Nome"));
            return (l);
        }
        public override void onEvent(csiObjectEvent objEvent)
        {
            switch (objEvent.ot_type_event)
            {
                case csiPozzettoFogna._CSI_TYPE:
                    {
                        switch (objEvent.type)
                        {
                            case event_type.changeProperty:
                                {
                                    // A rename is applied only when Recapito holds the
                                    // "PozzettoFogna." form of the old name, e.g.
                                    // "PozzettoFogna.P1" becomes "PozzettoFogna.P2" when P1 is
                                    // renamed to P2; other pozzetto events stop here and never
                                    // reach the base handler.
                                    if (objEvent.name.Equals("Nome") && this.Recapito.Equals("PozzettoFogna." + objEvent.oldValue))
                                    {
                                        this.Recapito = "PozzettoFogna." + objEvent.newValue;
                                        return;
                                    }
                                    break;
                                }
                        }
                        break;
                    }
                default:
                    {
                        // Events from every other object type are left to the base class.
                        base.onEvent(objEvent);
                        break;
                    }
            }
        }
        //verifiche
        public override csiVerifica getVerifica(int mode)
        {
            csiVerificaIdraulica ver = new csiVerificaIdraulica();
            //Aggiorno lo stato diunzionale
            ver.Qp = this.Qo;
            // calcQmax refreshes the static W and coeffRiemp before computing, so this call also
            // updates them for every other instance.
            ver.Qmax = calcQmax();
            ver.bResult = ver.Qp <= ver.Qmax;
            if (ver.bResult) ver.status = "Verifica soddisfatta";
            else ver.status = "Portata di progetto maggiore della portata Max: " + ver.Qp.ToString("0.00") + ">" + ver.Qmax.ToString("0.00");
            setVarS("Verifica", ver.status);
            setVarD("Qmax", ver.Qmax);
            // Cs is written only for a nonzero flow, which avoids a division by zero; e.g. Qo 2
            // and Qmax 3 store Cs 1.5.
            if (this.Qo != 0)
                setVarD("Cs", ver.Qmax / ver.Qp);
            return (ver);
        }
        //Rule functions
        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [Description("Superficie servita")]
        [Category(_CAT_D_CALCOLO)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupServita
        {
            get 
            {
                // The sum is rebuilt from every linked object on each read and then written to the
                // row.
                double res = getSupServita();
                return (setVarD("SupServita", res));
            }
        }
        public double getSupServita()
        {
            double sup = 0;
            int tipo;
            //Superficie massetti
            tipo = csiMassettoPendenza._CSI_TYPE;

            // Rows are read from 1 to the count inclusive; index 0 is the template row that
            // addToSchema also uses.
            for (int n = 1; n <= component.getDataCount(tipo); n++)
            {
                csiMassettoPendenza mass = (csiMassettoPendenza)component.getObject(tipo, n);
                //Se il massetto ha un recapito
                if (mass.Recapito.Equals(getLinkName()))
                {
                    // Screed and roof pitch areas are added as getSuperficie returns them, while
                    // gutters and drains below add their own getSupServita results.
                    sup += mass.getSuperficie();
                }
            }
            //Superficie falde tetto
            tipo = csiFaldaTetto._CSI_TYPE;

            for (int n = 1; n <= component.getDataCount(tipo); n++)
            {
                csiFaldaTetto falda = (csiFaldaTetto)component.getObject(tipo, n);
                //Se la falda ha un recapito
                if (falda.Recapito.Equals(getLinkName()))
                {
                    sup += falda.getSuperficie();
                }
            }
            //presenti canali nel pianocorrente
            tipo = csiCanalePluviale._CSI_TYPE;

            for (int n = 1; n <= component.getDataCount(tipo); n++)
            {
                csiCanalePluviale v = (csiCanalePluviale)component.getObject(tipo, n);
                //Se il canale ha un recapito
                if (v.Recapito.Equals(getLinkName()))
                {
                    sup += v.getSupServita();
                }
            }
            //presenti scarichi pluviali nel pianocorrente
            tipo = csiScaricoPluviale._CSI_TYPE;

            for (int n = 1; n <= component.getDataCount(tipo); n++)
            {
                csiScaricoPluviale v = (csiScaricoPluviale)component.getObject(tipo, n);
                //Se lo scarico ha un recapito
                if (v.Recapito.Equals(getLinkName()))
                {

                    sup += v.getSupServita();
                }
            }
            //SupAccessoria
            sup += this.SupAccessoria;
            return (sup);
        }
        /// <summary>
        /// Computed on every read and not written to the row, unlike Qmax.
        /// </summary>
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Capacità max della pluviale")]
        [Category(_CAT_D_CALCOLO)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qpluviale
        { get { return (calcQpluviale ()); } }
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Capacità della bocca di efflusso")]
        [Category(_CAT_D_CALCOLO)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qimbocco
        {
            get { return (calcQimbocco()); }
        }
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Capacità idraulica massima")]
        [Category(_CAT_D_CALCOLO)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmax
        {
            get
            {
                // Same result as calcQmax, so reading this property also reloads the static W and
                // coeffRiemp before storing Qmax.
                double val = calcQmax();
                return (setVarD("Qmax", val));
            }
        }
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Capacità idraulica richiesta")]
        [Category(_CAT_D_CALCOLO)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qo
        {
            get
            {
                return getVarD("Qo");
            }
            set
            {
                setVar("Qo", value);
            }
        }
        /// <summary>
        /// Returns and stores 0 when Qo is 0; otherwise Qmax / Qo, e.g. Qmax 3 and Qo 2 give 1.5,
        /// and reading Qmax also rewrites it to the row.
        /// </summary>
        [Description("Coefficiente di sicurezza")]
        [Category(_CAT_D_CALCOLO)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Cs
        { get { double qo = this.Qo; if (qo == 0) return (setVarD("Cs", 0)); else return (setVarD("Cs", (Qmax / qo))); } }
        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [Description("Superficie accessoria (Es: balconi)")]
        [Category(_CAT_D_CALCOLO)]
        public double SupAccessoria
        { get { return (getVarD("SupAccessoria")); } set { setVar("SupAccessoria", value); } }

        [Description("Tipo di imbocco")]
        [Category(_CAT_D_CALCOLO)]
        [RefKey(1, "conico;arrotondato;a spigoli vivi")]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoImbocco { 
            get {
                string val =  getVarS("TipoImbocco");
                // An unset value is replaced by the first inlet type and written back, so later
                // reads find it stored.
                if (val.Equals("0") || val.Equals("")) { val = csiPluviale._ListofTipoImbocco[0]; setVar("TipoImbocco", val); }
                return (val);
            }
            set { setVar("TipoImbocco", value); } 
        }
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [Description("Diametro equivalente")]
        [Category(_CAT_D_CALCOLO)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double De
        {
            get
            {
                // Stays 0 when there is no Tipologia or its shape is none of the three handled
                // below.
                double d = 0;
                csiTipologia t = getTipologia();
                if (!Equals(t, null))
                {
                    if (t.Forma2D.Tipo.Equals("Rettangolare"))
                    {
                        // Diameter of the circle with the same area as the rectangle, less twice
                        // the wall thickness: length 0.1 and width 0.1 with thickness 0.002 give
                        // √(0.04/π) − 0.004 ≈ 0.1088.
                        d = System.Math.Sqrt(4*(t.Forma2D.getLunghezza(uSdM_L.m) * t.Forma2D.getLarghezza(uSdM_L.m))/Math.PI) - 2*(t.Forma2D.getSpessore(uSdM_L.m));
                    }
                    else if (t.Forma2D.Tipo.StartsWith("Circolare"))
                    {
                        // StartsWith lets any shape type beginning with "Circolare" use its
                        // internal diameter directly.
                        d=t.Forma2D.getDiametroInterno(uSdM_L.mm);
                    }
                    else if (t.Forma2D.Tipo.Equals("Poligonale"))
                    {
                        
                        // Same equal-area rule, taking the area from the Tipologia's Superficie.
                        d = System.Math.Sqrt(4 * (t.Superficie) / Math.PI) - 2 * (t.Forma2D.getSpessore(uSdM_L.m));
                    }
                }
                return (setVarD("De", d));
            }
        }
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [Description("Diametro imbocco")]
        [Category(_CAT_D_CALCOLO)]
        public double Do
        {
            get
            {
                // A stored positive value wins; zero or negative falls back to the equivalent
                // diameter.
                double val = getVarD("Do");if (val > 0) return (val); else return (De);
            }
            set { setVar("Do", value); }
        }
        [Description("Coeff.di scarico 0.5 con filtro-1.0 scarico libero")]
        [Category(_CAT_D_CALCOLO)]
        [Range("]0;1]")]
        public double CoeffScarico 
        {   get { return (getVarD("CoeffScarico"));}
            set {
                // Values outside ]0;1] are not stored; showRange is called and the previous
                // coefficient stays.
                if (checkRange("CoeffScarico", value))
                    setVar("CoeffScarico", value); else showRange("CoeffScarico");
            } 
        }
        
        public double calcQpluviale ()
        { 
            // Uses the current De and the last loaded coeffRiemp, which calcQmax refreshes but a
            // direct call does not.
            return(libf_QMeteoriche.calcQmaxPluviale(this.De, coeffRiemp, 0.25));
        }
        public double calcQimbocco()
        {
            double Wif = 0;
            double Ki = 0;
            double Di = 0;
            // Looks for a gutter whose Recapito is this pipe's link name and takes its W, T and S
            // values.
            csiCanalePluviale dir = (csiCanalePluviale)component.getObject(csiCanalePluviale._CSI_TYPE, "Recapito", getLinkName(), false);
            if (!Equals(dir, null))
            {
                Wif = dir.W;
                //Coefficiente d'imbocco
                Ki = dir.T;
                //coefficiente di strozzamento all'imbocco
                Di = dir.S;
            }
            // If no gutter was found or any of its three values is zero, all three fall back
            // together to the static W, 1 and 1.
            if (Wif == 0 || Ki == 0 || Di == 0)
            {
                Wif = W; Ki = 1; Di = 1;
            }
            //Calcolo del diametro di imbocco in funzione del tipo di imbocco.

            double Dimb = this.De;
            if (this.TipoImbocco.Equals("conico"))
                Dimb = this.Do;
            else if (this.TipoImbocco.Equals("arrotondato"))
                Dimb = this.Do*0.9;
                 else if (this.TipoImbocco.Equals("a spigoli vivi"))
                    Dimb = this.De;

            return (libf_QMeteoriche.calcQmaxBoccaEfflusso(this.CoeffScarico, Dimb, Wif, Ki, Di));

        }
        public double calcQmax ()
        {
            // Both statics are reset from the plant settings before either capacity is computed,
            // so the two calculations below see the same values.
            W = csiParser.resolveD(component, "ImpiantoScaricoAcqueMeteoriche.Wimbocco");
            coeffRiemp = csiParser.resolveD(component, "ImpiantoScaricoAcqueMeteoriche.GradoRiempPluviali");






            double Qp = calcQpluviale();
            double Qim = calcQimbocco();
            //Calcolo la portata max assumendo che la minore sia la caratteristica
            double Qmax = Qp;
            // The smaller capacity governs, but a non-positive inlet value is ignored: Qp 4 with
            // Qim 2.5 gives 2.5, while Qim 0 keeps 4.
            if (Qim > 0 && Qim <= Qmax) Qmax = Qim;
            return (Qmax);
        }
        public double calcQo()
        {
            // The hp setting is divided by 3600 and multiplied by the served area; e.g. hp 72 and
            // 100 of area give 2.
            return (csiParser.resolveD(component, "ImpiantoScaricoAcqueMeteoriche.hp")/3600*getSupServita() );

        }
        //Fine Rules functions

        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return (true);
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return (true);
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only TipoImbocco gets a list; any other property receives null.
                if (context.PropertyDescriptor.Name.Equals("TipoImbocco"))
                {
                    return (new StandardValuesCollection(_ListofTipoImbocco));
                }
                return (null);
            }
        }
    }
}
