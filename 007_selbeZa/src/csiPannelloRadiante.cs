/*
 * Represents a radiant panel that heats a room, linked to a parent of type 407. It joins the plant
 * network through type-549 branch objects whose Origine or Recapito holds its link name. calcQnom
 * computes the nominal output Qnom. It reads mean and return temperatures from the
 * csiCollettoreTermico feeding the panel, interpolates the tipologia's Qmin and Qmax tables in
 * getQTipologia and scales the result by Superficie. getVerifica compares the calculated output
 * Qcalc with the required Qfab. The Dimensiona and Carico termico commands hand control to
 * calculation objects.
 */
using DocumentFormat.OpenXml.Office2010.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;
namespace selbeZa
{
    public class csiPannelloRadiante : csiFlowTerminal
    {
        /// <summary>
        /// Values for the Interasse drop-down of objStringConverter. The array is static and
        /// shared, so it must be filled before the converter is asked for values.
        /// </summary>
        public static string[] _ListofInterassi;

        public const string catTipologia = "K) Tipologia";
        public const string catProgetto = "P) Progetto";
        public const string catCalcolo = "T) Calcolo";
        private class objStringConverter : System.ComponentModel.StringConverter
        {
            public override Boolean GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override Boolean GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Only the Interasse property gets a list; any other name returns null.
                if (context.PropertyDescriptor.Name.Equals("Interasse"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofInterassi);
                return null;
            }
        }

        public csiPannelloRadiante(csiComponent component)
            : base(component)
        {
        }
        /// <summary>
        /// This constructor always runs init, the bInit one only when bInit is true, and the
        /// component-only one never does.
        /// </summary>
        public csiPannelloRadiante(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public csiPannelloRadiante(csiComponent component, int index, Boolean bInit)
            : base(component, index, bInit)
        {
            if (bInit) init();
        }
        public override void init()
        {
            base.init();
            // Each time a panel is initialised, csiEdificio.checkVani is run on the component
            // after the base initialisation.
            csiEdificio.checkVani(component);
        }

        public override string objectName()
        {
            return "PannelloRadiante";
        }

        public override string objectListName()
        {
            return "PannelliRadianti";
        }
        public override int csiType()
        {
            return 552;
        }
        public override int getIcon(int mode)
        {
            return 1219;
        }
        public override int csiParent()
        {
            // The parent is type 407, related through the Vano and Nome field pair returned below.
            return 407;
        }
        public override string[] csiParentRelation()
        {
            string[] a = { "Vano", "Nome" };
            return (a);
        }
        public override string getTooltip(csiDrawMode mode)
        {
            // The tooltip reads like "PannelloRadiante.P1", then the tipologia name and
            // description, the surface with two decimals and Qfab/Qcalc rounded, e.g.
            // "Qfab/Qcalc=1000/950". It expects getTipologia to return an object.
            string res = objectName() + "." + Nome;
            res += "\r\n" + this.getTipologia().Nome + " (" + this.getTipologia().Descrizione + ")";
            res += "\r\nSuperficie=" + getSuperficie().ToString("0.##") + " mq";
            res += "\r\nQfab/Qcalc=" + Qfab.ToString("0") + "/" + Qcalc.ToString("0");
            return res;
        }
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast requires csiObj to be a csiPannelloRadiante; Qfab and Superficie are copied
            // after the base fields.
            csiPannelloRadiante obj = (csiPannelloRadiante)csiObj;
            Qfab = obj.Qfab;
            Superficie = obj.Superficie;
        }
        //** OBJECT EDITOR **
        public override string[] getHideProperties()
        {
            List<string> ls = new List<string>(base.getHideProperties());
            ls.Add("Tipo");
            return ls.ToArray<string>();
        }
        // GRAFICO
        //** gestione geometria **
        public override string getGeometryType(string viewtype)
        {
            // Drawn as an area in plan and as a point in the schema and 3D views; other views get
            // an empty type.
            if (viewtype.Equals("pianta")) return "areale";
            if (viewtype.Equals("schema")||viewtype.Equals("3D")) return "puntuale";
            return "";
        }
        //VERIFICA
        public override double getSuperficie()
        {
            // Returns the stored Superficie, so Qnom and calcQeff scale directly with the value
            // entered.
            return Superficie;
        }
        //EXTENDED
        public point3D getImpiantoPoint()
        {
            return (getPoint(0));
        }
        public override ICsiElementoImpianto getImpiantoNext()
        {
            // The next element is the type-549 branch whose Origine equals this link name; the
            // previous one is the branch whose Recapito does.
            return (ICsiElementoImpianto)component.getObject(549, "Origine", this.getLinkName());
        }
        public override ICsiElementoImpianto getImpiantoPrevious()
        {
            return (ICsiElementoImpianto)component.getObject(549, "Recapito", this.getLinkName());
        }
        public override double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            double res = 0;
            // Only "Q" is answered, with the stored Qcalc; every other name gives 0.
            if (Name.Equals("Q")) return Qcalc;
            return res;
        }
        // *** VERIFICHE ***
        public override csiVerifica getVerifica(int mode)
        {
            csiVerifica resV = new csiVerifica("Non disponibile", false);
            // Passes when Qcalc reaches Qfab. Otherwise the status carries both values: Qcalc 900
            // and Qfab 1000 end with "900<1000".
            resV.bResult = (Qcalc >= Qfab);
            resV.status = "OK";
            if (Qcalc < Qfab) resV.status = "Potenza termica di calcolo < Fabbisogno termico di progetto " + Qcalc.ToString("0") + "<" + Qfab.ToString("0");
            return resV;
        }
        // *** GESTIONE PROPRETA' SOLIDA **
        public Double calcQnom()
        {
            Double Qnom = 0;
            if (this.getTipologia() != null)
            {
                // Tm 45 and DT 5 apply without a collector. With one, DT is its Tm minus Tr: 40
                // and 35 give 5.
                Double Tm = 45; Double DT = 5;
                csiCollettoreTermico collettore = this.getCollettore();
                if (collettore != null)
                {
                    Tm = collettore.getVarD("Tm");
                    Double Tr = collettore.getVarD("Tr");
                    DT = Tm - Tr;
                }
                // getQTipologia yields output per unit of surface, multiplied here by Superficie;
                // without a tipologia the result stays 0.
                Qnom = getQTipologia(this.getTipologia(), Tm, DT) * this.getSuperficie();
            }
            return Qnom;
        }
        public Double calcQeff(Double Tmax, Double DT, Double Ta)
        {
            // Tmax is passed to getQTipologia as the mean temperature, together with DT, and the
            // result is multiplied by Superficie.
            return getQTipologia(this.getTipologia(), Tmax, DT) * this.getSuperficie();
        }
        //** NEW COMPUTE **
        public override Double calc(object sender, string varname, Double value)
        {
            // Only Qfab is calculated. The user enters a room surface with default "20" and range
            // "[1,100]", and the result is surface × 2.7 × 30, so 20 gives 1620. Empty input or
            // any other property returns value unchanged.
            if (varname.Equals("Qfab"))
            {
                string strText = csiActionCommand.getInputNumber(component, this, "Superficie vano mq", "[1,100]", "20", 300);
                if (!strText.Equals("")) return Convert.ToDouble(strText) * 2.7 * 30;
            }
            return value;
        }
        // FUNZIONTA AUXILIARIE
        public csiCollettoreTermico getCollettore()
        {
            // Follows the branch whose Recapito is this panel back to its Origine. It returns the
            // type-481 element with that link name as a csiCollettoreTermico, or null if either
            // lookup fails.
            csiObject dr = component.getObject(549, "Recapito", this.getLinkName());
            if (dr != null)
            {
                csiObject col = component.getElementByLinkName(481, dr.getVarS("Origine"));
                if (col != null)
                {
                    return (csiCollettoreTermico)col;
                }
            }
            return null;
        }

        public static Double getQTipologia(csiTipologia tipologia, Double Tm, Double dT)
        {
            Double res = 0;
            string strMin = tipologia.getParameterS("Qmin");
            string strMax = tipologia.getParameterS("Qmax");
            if (strMin.Equals("") || strMax.Equals("")) return 0;
            string[] qmin = strMin.Split('#');
            string[] qmax = strMax.Split('#');
            if (Object.Equals(qmin, null) || Object.Equals(qmax, null)) return 0;
            if (qmin.Length != 5 || qmax.Length != 5) return 0;
            double TDmin = Convert.ToDouble(qmin[0]);
            double Tmin = Convert.ToDouble(qmin[1]);
            double Qmin1 = Convert.ToDouble(qmin[2]);
            double Qmax1 = Convert.ToDouble(qmin[3]);
            double Qmin2 = Convert.ToDouble(qmin[4]);
            double TDmax = Convert.ToDouble(qmax[0]);
            double Tmax = Convert.ToDouble(qmax[1]);
            double Qmax2 = Convert.ToDouble(qmax[2]);
            double Qmax22 = Convert.ToDouble(qmax[3]);
            double Qmax3 = Convert.ToDouble(qmax[4]);
            // Output at Tm on each curve is linear between its two points. Qmax "10#40#100#50#140"
            // at Tm 45 gives 100 + 40/10 × 5 = 120, and Qmin "5#40#60#50#80" gives 60 + 20/10 × 5
            // = 70.
            Double Qmax = Qmax2 + (Qmax3 - Qmax2) / (Qmax22 - Tmax) * (Tm - Tmax);
            Double Qmin = Qmin1 + (Qmin2 - Qmin1) / (Qmax1 - Tmin) * (Tm - Tmin);

            // Then interpolates by dT between the two curves: dT = TDmax gives Qmax and dT = TDmin
            // gives Qmin. With the values above, 120 - (120 - 70)/(5 - 10) × (dT - 10) gives 70 at
            // dT 5, 95 at 7.5 and 120 at 10.
            res = Qmax - (Qmax - Qmin) / (TDmin - TDmax) * (dT - TDmax);
            return res;
        }
        // CMD
        public override void onBeforeGraphCreate(csiNewObjectRequest req)
        {
            // When a target object is present, a new panel starts with Stile "PannelloRadiante"
            // and a fixed tipologia name.
            if (req.ac.csiObj != null)
            {
                req.ac.csiObj.setVar("Stile", "PannelloRadiante");
                req.ac.csiObj.setVar("Tipologia", "PANRAD-Pex17x2-I10-R392");
            }
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For cmd 1 in mode 0 the shown columns become Nome, Tipologia and Stile.
            if (ac.cmd == 1 && ac.mode == 0)
            {
                ac.columns = "Nome;Tipologia;Stile";
            }
            return ac;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Base commands come first, then Dimensiona and Carico termico are numbered after
            // them: with three base commands they get cmd 4 and 5. Titles are dictionary keys, so
            // Add throws if the base already uses one.
            Dictionary<string, csiActionCommand> mnds = base.getCommands();
            if (Object.Equals(mnds, null))
            {
                mnds = new Dictionary<string, csiActionCommand>();
            }
            csiActionCommand ccr = new csiActionCommand(component, this);
            ccr.cmd = mnds.Count + 1;
            ccr.bSend2obj = true;
            ccr.icon = 1219;
            ccr.bCADView = true;
            ccr.title = "Dimensiona";
            ccr.bDataEditView = true;
            ccr.bDataListView = true;
            mnds.Add(ccr.title, ccr);
            ccr = new csiActionCommand(component, this);
            ccr.cmd = mnds.Count + 1;
            ccr.bSend2obj = true;
            ccr.icon = 1133;
            ccr.bCADView = true;
            ccr.title = "Carico termico";
            ccr.bDataEditView = true;
            ccr.bDataListView = true;
            mnds.Add(ccr.title, ccr);
            return mnds;
        }
        /// Esecuzione della funzione
        public override Boolean ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is mapped back to its title through the same getCommands list, so
            // the titles tested here must match those added there.
            string s = component.getCommandKey(getCommands(), action);
            if (s.Equals("Dimensiona"))
            {
                // Dimensiona fetches the type-3288 calculation object, seeds Qamb with this
                // panel's Qfab and its Tipologia, then switches to command 6 on that type. true is
                // returned even when the object is missing.
                csiCalcPannelloRadiante cpr = (csiCalcPannelloRadiante)component.getObject(3288, 1);
                if (cpr != null)
                {
                    cpr.Qamb = this.Qfab;
                    cpr.Tipologia = Tipologia;
                    csiActionCommand ac = new csiActionCommand(component, this);
                    ac.cmd = 6;
                    ac.ot_type = cpr.csiType();
                    component.switchCommand(ac);
                }
                return true;
            }
            if (s.Equals("Carico termico"))
            {
                // Carico termico switches the same way to the type-3286 object, without passing
                // any data.
                csiCalcCarichiTermici cpr = (csiCalcCarichiTermici)component.getObject(3286, 1);
                if (cpr != null)
                {
                    csiActionCommand ac = new csiActionCommand(component, this);
                    ac.cmd = 6;
                    ac.ot_type = cpr.csiType();
                    component.switchCommand(ac);
                }
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        // PROPERTY
        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [System.ComponentModel.DisplayName("Superficie")]
        [System.ComponentModel.Description("Superficie  dell'area")]
        [System.ComponentModel.Category(catProgetto)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Superficie
        {
            get
            {
                return getVarD("Superficie");
            }
            set
            {
                setVar("Superficie", value);
            }
        }
        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [System.ComponentModel.Description("Diametro esterno")]
        [System.ComponentModel.Category(catTipologia)]
        public Double De
        {
            get
            {
                // De, Di and Interasse are read from the tipologia's parameters on each get and
                // stored via setVarD. Each needs getTipologia to return an object.
                double r = getTipologia().getParameter("De");
                return setVarD("De", r);
            }
        }
        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [System.ComponentModel.Description("Diametro interno")]
        [System.ComponentModel.Category(catTipologia)]
        public Double Di
        {
            get
            {
                double r = getTipologia().getParameter("Di");
                return setVarD("Di", r);
            }
        }
        [SdMAttribute(uSdM.cm, uSdM.cm)]
        [System.ComponentModel.Description("Interasse")]
        [System.ComponentModel.Category(catTipologia)]
        public Double Interasse
        {
            get
            {
                double r = getTipologia().getParameter("Interasse");
                return setVarD("Interasse", r);
            }
        }
        [SdMAttribute(uSdM.W, uSdM.W)]
        [System.ComponentModel.Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.DisplayName("Fabbisogno termico")]
        [System.ComponentModel.Description("Fabbisogno termico in funzione dell'ambiente da riscaldare pari a:\r\nfabbisogno termico del vano se è presente un solo pannello\r\nfabbisogno parziale se ne sono presenti più di uno")]
        [System.ComponentModel.Category(catProgetto)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Qfab
        {
            get
            {
                return getVarD("Qfab");
            }
            set
            {
                setVar("Qfab", value);
            }
        }
        [SdMAttribute(uSdM.W, uSdM.W)]
        [System.ComponentModel.Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.DisplayName("Potenza termica nominale")]
        [System.ComponentModel.Description("Potenza termica nominale in funzione delle caratteristiche del pannello e delle impostazioni al collettore")]
        [System.ComponentModel.Category(catProgetto)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Qnom
        {
            get
            {
                // Recomputed from calcQnom on every read and stored, so it follows changes to the
                // collector temperatures or Superficie.
                return setVarD("Qnom", calcQnom());
            }
        }
        [SdMAttribute(uSdM.W, uSdM.W)]
        [System.ComponentModel.Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.DisplayName("Potenza termica effettiva")]
        [System.ComponentModel.Description("Potenza termica risultante dal calcolo dell'impianto in funzione della effettiva portata circolante")]
        [System.ComponentModel.Category(catCalcolo)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Qcalc
        {
            get
            {
                // Qcalc, Gcalc and DTcalc have no setter here; this class only reads the stored
                // values. Qcalc feeds getVerifica, getImpiantoProperty and the tooltip.
                return getVarD("Qcalc");
            }
        }
        [SdMAttribute(uSdM.litri_h, uSdM.litri_h)]
        [System.ComponentModel.Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.DisplayName("Portata")]
        [System.ComponentModel.Description("Portata risultante dal calcolo dell'impianto")]
        [System.ComponentModel.Category(catCalcolo)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Gcalc
        {
            get
            {
                return getVarD("Gcalc");
            }
        }
        [SdMAttribute(uSdM.gradoc, uSdM.grado_c)]
        [System.ComponentModel.DisplayName("DT")]
        [System.ComponentModel.Description("DT effettivo risultante dal calcolo dell'impianto")]
        [System.ComponentModel.Category(catCalcolo)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double DTcalc
        {
            get
            {
                return getVarD("DTcalc");
            }
        }

    }
}
