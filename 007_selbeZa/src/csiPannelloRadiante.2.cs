/*
 * Models a radiant panel as a flow terminal whose parent is a room (Vano). It holds its area and
 * required heat load Qfab, and it reads back the flow, power and temperature difference written by
 * the plant calculation. Nominal power is computed on demand from the Tipologia's Qmin and Qmax
 * tables, interpolated at the supply temperature and temperature difference of the collector that
 * feeds it. That collector is found by following the pipe that ends at the panel back to its
 * Origine. getVerifica compares the calculated power with Qfab, and two extra commands open the
 * sizing and heat-load calculation tables.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiPannelloRadiante : csiFlowTerminal
    {
        public const string catTipologia = "K) Tipologia";
        public const string catProgetto = "P) Progetto";
        public const string catCalcolo = "T) Calcolo";

        [SdM(uSdM.mq, uSdM.ftsq), DisplayName("Superficie"), Description("Superficie  dell'area"), Category(csiPannelloRadiante.catProgetto), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Superficie { get { return getVarD("Superficie"); } set { setVar("Superficie", value); } }
        [SdM(uSdM.mm, uSdM.mm), Description("Diametro esterno"), Category(csiPannelloRadiante.catTipologia)]
        public double De { get { double vD = getTipologia().getParameter("De"); return setVarD("De", vD); } }
        [SdM(uSdM.mm, uSdM.mm), Description("Diametro interno"), Category(csiPannelloRadiante.catTipologia)]
        public double Di { get { double vD = getTipologia().getParameter("Di"); return setVarD("Di", vD); } }
        [SdM(uSdM.cm, uSdM.cm), Description("Interasse"), Category(csiPannelloRadiante.catTipologia)]
        public double Interasse { get { double vD = getTipologia().getParameter("Interasse"); return setVarD("Interasse", vD); } }
        [SdM(uSdM.W, uSdM.W), Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor)), DisplayName("Fabbisogno termico"), Description("Fabbisogno termico in funzione dell'ambiente da riscaldare pari a:\r\nfabbisogno termico del vano se è presente un solo pannello\r\nfabbisogno parziale se ne sono presenti più di uno"), Category(csiPannelloRadiante.catProgetto), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qfab { get { return getVarD("Qfab"); } set { setVar("Qfab", value); } }
        [SdM(uSdM.W, uSdM.W), Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor)), DisplayName("Potenza termica nominale"), Description("Potenza termica nominale in funzione delle caratteristiche del pannello e delle impostazioni al collettore"), Category(csiPannelloRadiante.catProgetto), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qnom { get { return setVarD("Qnom", calcQnom()); } }
        [SdM(uSdM.W, uSdM.W), Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor)), DisplayName("Potenza termica effettiva"), Description("Potenza termica risultante dal calcolo dell'impianto in funzione della effettiva portata circolante"), Category(csiPannelloRadiante.catCalcolo), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qcalc { get { return getVarD("Qcalc"); } }
        [SdM(uSdM.litri_h, uSdM.litri_h), Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor)), DisplayName("Portata"), Description("Portata risultante dal calcolo dell'impianto"), Category(csiPannelloRadiante.catCalcolo), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Gcalc { get { return getVarD("Gcalc"); } }
        [SdM(uSdM.gradoc, uSdM.grado_c), DisplayName("DT"), Description("DT effettivo risultante dal calcolo dell'impianto"), Category(csiPannelloRadiante.catCalcolo), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DTcalc { get { return getVarD("DTcalc"); } }

        /// <summary>
        /// Static list offered by the nested converter for a property named Interasse.
        /// </summary>
        public static string[] _ListofInterassi;
        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            { return true; }

            /// <summary>
            /// Gives an exclusive list only for Interasse; other properties get null.
            /// </summary>
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Interasse"))
                    return new TypeConverter.StandardValuesCollection(_ListofInterassi);
                else
                    return null;
            }
        }

        public csiPannelloRadiante(csiComponent component) : base(component) { }
        /// <summary>
        /// The index constructor always runs init, while the bInit overload runs it only when the
        /// flag is true. init also calls csiEdificio.checkVani on the component.
        /// </summary>
        public csiPannelloRadiante(csiComponent component, int index) : base(component, index) { init(); }
        public csiPannelloRadiante(csiComponent component, int index, bool bInit) : base(component, index, bInit) {if (bInit) init();}
        public override void init() { base.init(); csiEdificio.checkVani(component); }

        public override string objectName() { return "PannelloRadiante"; }
        public override string objectListName() { return "PannelliRadianti"; }
        public override int csiType() { return (int)csiNType.n_PannelloRadiante; }
        public override int getIcon(int mode) { return (int)csiNIcon.i_PannelloRadiante; }
        /// <summary>
        /// The parent type is the room (Vano), and the relation pair is Vano and Nome.
        /// </summary>
        public override int csiParent() { return (int)csiNType.n_Vano; }
        public override string[] csiParentRelation() { return new string[] { "Vano", "Nome" }; }

        public override string getTooltip(csiDrawMode mode)
        {
            // Builds four lines: type and name, typology name and description, area in mq, and
            // Qfab/Qcalc rounded to whole units, e.g. "Qfab/Qcalc=1000/950".
            string s = objectName() + "." + Nome;
            s += "\r\n" + getTipologia().Nome + " (" + getTipologia().Descrizione + ")";
            s += "\r\nSuperficie=" + this.getSuperficie().ToString("0.##") + " mq";
            s += "\r\nQfab/Qcalc=" + Qfab.ToString("0") + "/" + Qcalc.ToString("0");
            return s;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiPannelloRadiante obj = (csiPannelloRadiante)csiObj;
            // After the base copy, the stored heat load and area are copied as well.
            this.Qfab = obj.Qfab;
            this.Superficie = obj.Superficie;
        }
        public override string[] getHideProperties()
        {
            List<string> v = new List<string>(base.getHideProperties());
            // Tipo is always hidden for panels.
            v.Add("Tipo");
            return v.ToArray();
        }

        public override string getGeometryType(string viewtype)
        {
            // Drawn as an area in plan view and as a point in schema and 3D views; other views get
            // an empty type.
            if (viewtype.Equals("pianta")) return "areale";
            else if (viewtype.Equals("schema") || viewtype.Equals("3D")) return "puntuale";
            else return "";
        }

        public override double getSuperficie()
        {
            // Area comes straight from the stored Superficie, and calcQnom and calcQeff scale the
            // per-area power by it.
            return this.Superficie;
        }

        public point3D getImpiantoPoint()
        {
            return getPoint(0);
        }

        public override ICsiElementoImpianto getImpiantoNext()
        {
            // The downstream element is the panel piping whose Origine is this panel's link name;
            // upstream is the piping whose Recapito is that name.
            return (ICsiElementoImpianto)component.getObject((int)csiNType.n_PannelloRadiantePiping, "Origine", this.getLinkName());
        }

        public override ICsiElementoImpianto getImpiantoPrevious()
        {
            return (ICsiElementoImpianto)component.getObject((int)csiNType.n_PannelloRadiantePiping, "Recapito", this.getLinkName());
        }

        public override double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            double vD = 0f;
            // Only Q is answered, with the calculated power Qcalc; every other name returns 0.
            if (Name.Equals("Q"))
                return this.Qcalc;
            return vD;
        }        

        public override csiVerifica getVerifica(int mode)
        {
            csiVerifica vV = new csiVerifica("Non disponibile",false );
            // The check passes when Qcalc is at least Qfab. Otherwise the status shows both values
            // rounded, e.g. Qcalc 800 and Qfab 1000 end the message with "800<1000".
            vV.bResult = (Qcalc >= Qfab);
            vV.status = "OK";
            if (Qcalc < Qfab) vV.status = "Potenza termica di calcolo < Fabbisogno termico di progetto " + Qcalc.ToString("0") + "<" + Qfab.ToString("0");
            return vV;
        }

        public double calcQnom()
        {
            // Without a Tipologia the result is 0.
            double Qnom = 0f;
            csiTipologia vT = getTipologia();
            if (vT != null)
            {
                // Defaults of 45 for the supply temperature and 5 for the difference apply when no
                // collector is found. Otherwise the collector's Tm is the supply and DT is Tm
                // minus Tr, e.g. Tm 40 and Tr 35 give DT 5.
                double tmax = 45;
                double DT = 5;
                csiCollettoreTermico vC = getCollettore();
                if (vC != null)
                {
                    tmax = vC.getVarD("Tm");
                    double tmin = vC.getVarD("Tr");
                    DT = tmax - tmin;
                }
                // Per-area power from the Tipologia table is multiplied by the panel area, e.g.
                // 100 per square metre over 12 square metres gives 1200.
                double Qnom1 = getQTipologia(getTipologia(), tmax, DT);
                Qnom = Qnom1 * getSuperficie();
            }
            return Qnom;
        }

        public double calcQeff(double Tmax, double DT, double Ta)
        {
            double Qeff = 0f;
            
            // Same calculation as calcQnom, but using the caller's Tmax and DT instead of the
            // collector's values.
            double Qnom1 = getQTipologia(getTipologia(), Tmax, DT);
            Qeff = Qnom1 * getSuperficie();
            return Qeff;
        }

        public override double calc(object sender, string varname, double value)
        {
            // Only Qfab is calculated. The user is asked for a room area, range [1,100] with
            // default 20, and the result is area times 2.7 times 30, so 20 gives 1620. An empty
            // reply keeps the current value, and other properties return value unchanged.
            if (varname.Equals("Qfab")) //input
            {
                string input = csiActionCommand.getInputNumber(component, this, "Superficie vano mq", "[1,100]", "20",300);
                
                if (!input.Equals(""))
                {
                    double val = Convert.ToDouble(input) * 2.7 * 30f;
                    return val;
                }
                else
                    return value;
            }
            else
                return value;
        }

        public csiCollettoreTermico getCollettore()
        {
            // Follows the pipe that ends at this panel (Recapito) and looks up the collector
            // fitting named by that pipe's Origine. It returns null when either is missing, and
            // the cast throws if the fitting is not a csiCollettoreTermico.
            csiObject vObj=this.component.getObject((int)csiNType.n_PannelloRadiantePiping, "Recapito", this.getLinkName());
            if (vObj!=null) 
            {
                csiObject vC=component.getElementByLinkName((int)csiNType.n_FittingCollettore, vObj.getVarS("Origine"));
                if (vC!=null)
                    return (csiCollettoreTermico)vC;
            }
            return null;
        }

        public static double getQTipologia(csiTipologia tipologia, double Tm, double dT)
        {
            string strQmin=tipologia.getParameterS("Qmin");
            string strQmax=tipologia.getParameterS("Qmax");
            
            if (strQmin.Equals("") || strQmax.Equals(""))
                return 0f;
            else
            {
                string[] vQmin = strQmin.Split('#');
                string[] vQmax = strQmax.Split('#');

                if (Object.Equals(vQmin, null) || Object.Equals(vQmax, null))
                    return 0f;
                else if (vQmin.Length != 5 || vQmax.Length != 5) return 0f;
                else
                {
                    //comparazione e interpolazione potenza
                    double dT1 = Convert.ToDouble(vQmin[0]);
                    double tmin1 = Convert.ToDouble(vQmin[1]);
                    double q1 = Convert.ToDouble(vQmin[2]);
                    double tmax1 = Convert.ToDouble(vQmin[3]);
                    double q2 = Convert.ToDouble(vQmin[4]);
                    double dT2 = Convert.ToDouble(vQmax[0]);
                    double tmin2 = Convert.ToDouble(vQmax[1]);
                    double q3 = Convert.ToDouble(vQmax[2]);
                    double tmax2 = Convert.ToDouble(vQmax[3]);
                    double q4 = Convert.ToDouble(vQmax[4]);

                    // Each table is interpolated linearly in Tm, then the two results are
                    // interpolated linearly in dT. Example: Qmin 10#30#50#50#150 and Qmax
                    // 5#30#80#50#200 at Tm 40 give qMin 100 and qMax 140, so dT 5 returns 140 and
                    // dT 10 returns 100. Equal temperatures within a table, or equal dT values,
                    // make a divisor zero, giving infinity or NaN instead of an exception.
                    double qMin = q1 + (q2 - q1) / (tmax1 - tmin1) * (Tm - tmin1);

                    double qMax = q3 + (q4 - q3) / (tmax2 - tmin2) * (Tm - tmin2);
                                       

                    double Q = qMax - ((qMax - qMin) / (dT1 - dT2) * (dT - dT2));

                    return Q;
                }
            }
        }

        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            if (req.ac.csiObj != null)
            {
                // A new panel requested through the graph gets the PannelloRadiante style and a
                // fixed default Tipologia name.
                req.ac.csiObj.setVar("Stile", "PannelloRadiante");
                req.ac.csiObj.setVar("Tipologia", "PANRAD-Pex17x2-I10-R392");
            }
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Command 1 in mode 0 lists the name, typology and style columns.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;Tipologia;Stile";
            }
            return ac;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (Object.Equals(commands, null))
                commands = new Dictionary<string, csiActionCommand>();

            csiActionCommand ac = new csiActionCommand(component, this);
            // Command numbers continue after the base commands, e.g. with three base commands
            // Dimensiona is 4 and Carico termico is 5. Add throws if the base already uses either
            // title as a key.
            ac.cmd = commands.Count + 1;
            ac.bSend2obj = true;
            ac.icon = (int)csiNIcon.i_PannelloRadiante;
            ac.bCADView = true;
            ac.title = "Dimensiona";
            ac.bDataEditView = true;
            ac.bDataListView = true;
            commands.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = commands.Count + 1;
            ac.bSend2obj = true;
            ac.icon = (int)csiNIcon.i_ImpMDCaricoTermico;
            ac.bCADView = true;
            ac.title = "Carico termico";
            ac.bDataEditView = true;
            ac.bDataListView = true;
            commands.Add(ac.title, ac);

            return commands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The command key is looked up in a freshly built command dictionary, so the titles
            // tested here must match those set in getCommands.
            string cmd = component.getCommandKey(getCommands(), action);
            if (cmd.Equals("Dimensiona"))
            {
                // Dimensiona gives the panel-sizing calculation object at index 1 this panel's
                // Qfab and Tipologia, then switches the component to editing its table. The action
                // counts as handled even if that object is missing.
                csiCalcPannelloRadiante vC=(csiCalcPannelloRadiante)component.getObject((int)csiNType.n_CalcPannelloRadiante, 1);
                if (vC!=null)
                {
                    vC.Qamb = Qfab;
                    vC.Tipologia = Tipologia;
                    csiActionCommand ac=new csiActionCommand(component,this);
                    ac.cmd=(int)csiCommand.cmd_table_edit;
                    ac.ot_type=vC.csiType();
                    component.switchCommand(ac);
                }
                return true;
            }
            else if (cmd.Equals("Carico termico"))
            {
                // Carico termico only opens the heat-load calculation table and passes no data
                // from the panel.
                csiCalcCarichiTermici vC=(csiCalcCarichiTermici)component.getObject((int)csiNType.n_CalcCaricoTermico, 1);
                if (vC!=null)
                {
                    csiActionCommand ac=new csiActionCommand(component,this);
                    ac.cmd=(int)csiCommand.cmd_table_edit;
                    ac.ot_type=vC.csiType();
                    component.switchCommand(ac);
                }
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
    }
}
