/*
 * Wraps a clothoid computation as a calculation object whose inputs (A, R, Xo, Yo, alfa) and
 * results all live in the base class variable store through getVarD and setVar. recalc builds a
 * Clotoide from A and R and copies its length, angle, end point, centre and the other quantities
 * into the read-only result properties, or zeroes them all when A or R is 0. getCommands adds a
 * data-table command, which ExecuteAction answers by sampling the curve into a DataTable via
 * createData. A Disegna key instead pushes the inputs into the object of type 198 with ID 1 and
 * opens its CAD view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
namespace selbeZa
{
    public class csiCalcClotoide : csiCalcObject
    {

        /// <summary>
        /// Category names for the property attributes; the letter prefix keeps the input group
        /// ahead of the results group wherever categories are sorted by name.
        /// </summary>
        private const String catGenerale = "B) Generale";

        private const String catRisultati = "C) Risultati";

        //*******************************************************/
        public csiCalcClotoide(csiComponent component) : base(component,0)
        {

        }
        /// <summary>
        /// Unlike the one-argument constructor, this one runs init right after the base
        /// constructor.
        /// </summary>
        public csiCalcClotoide(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// init runs only when bInit is true.
        /// </summary>
        public csiCalcClotoide(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }
        public override String objectName()
        {
            return "CalcClotoide";
        }
        public override int csiType()
        {
            return 3296;
        }
        public override int getIcon(int mode)
        {
            return 1331;
        }

        /// <summary>
        /// Extends the base command map with one entry keyed by its title. cmd is set to map.Count
        /// + 1 so its number follows the entries already present; for example, two base commands
        /// give 3. Dictionary.Add throws if the base map already holds the same title.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> map = base.getCommands();

            if (map == null) map = new Dictionary<string, csiActionCommand>();

            csiActionCommand cmd;

            cmd = new csiActionCommand(component, this);
            cmd.cmd = map.Count + 1;
            cmd.bDataEditView = true;
            cmd.bSend2obj = true;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.icon = 345;
            cmd.title = "Tabella dati";
            cmd.bDataTreeView = false;
            map.Add(cmd.title, cmd);

            return map;
        }

        /// <summary>
        /// Resolves the action number to a command key and matches it by prefix, so any title
        /// beginning with Tabella or Disegna is caught here; every other key goes to the base
        /// class.
        /// </summary>
        public override bool ExecuteAction(Object sender, int action, int param1, int param2, String param3)
        {
            String key = component.getCommandKey(getCommands(), action);
            if (key.StartsWith("Tabella"))
            {
                DataTable data = createData();
                csiActionCommand.ShowDataSheet(component, this, "Dati clotoide", data, null);
                return true;
            }
            else if (key.StartsWith("Disegna"))
            {
                // The object of type 198 with ID 1 receives the curve parameters. If it is absent
                // nothing is drawn, yet the action still reports itself as handled.
                csiElementoTracciato objCAD = (csiElementoTracciato)component.getObject(198, "ID", "1");
                if (objCAD != null)
                {
                    objCAD.Tipo = "Clotoide";
                    objCAD.Raggio = R;
                    objCAD.A = A;
                    // Origin and angle go through setVar under the names xC, yC and alfaC, while
                    // type, radius and A use typed properties.
                    objCAD.setVar("xC", Xo);
                    objCAD.setVar("yC", Yo);
                    objCAD.setVar("alfaC", alfa);
                    csiActionCommand.ShowCAD(component, this, 198, 1, 0);
                }
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Puts every result variable written by recalc back to 0, so results from earlier inputs
        /// do not remain once A or R is zero.
        /// </summary>
        private void initData()
        {
            setVar("L", 0);
            setVar("tau", 0);
            setVar("Xf", 0);
            setVar("Yf", 0);
            setVar("Xm", 0);
            setVar("Ym", 0);
            setVar("DR", 0);
            setVar("Tk", 0);
            setVar("Tl", 0);
            setVar("Sigma", 0);
            setVar("Ic", 0);
        }

        /// <summary>
        /// Samples the curve at 11 evenly spaced values and returns one row each for X, Y, DR and
        /// Tk. The step is one tenth of cl.getTau(), and Li runs from 0 to getTau() inclusive. For
        /// example, getTau() = 0.5 gives a step of 0.05 and Li = 0, 0.05, ..., 0.5. Columns are
        /// created without a type, so values are stored as the strings produced by
        /// ExtConvert.ToString.
        /// </summary>
        public DataTable createData()
        {
            DataTable td = new DataTable();
            td.TableName = "Clotoide";
            td.Columns.Clear();
            td.Columns.Add(new DataColumn("X"));
            td.Columns.Add(new DataColumn("Y"));
            td.Columns.Add(new DataColumn("DR"));
            td.Columns.Add(new DataColumn("Tk"));

            int nPosition = 10;
            Clotoide cl = new Clotoide(A, R);
            double dLunghezza = cl.getL();
            double nRapporto = cl.getTau() / nPosition;
            String[] values = new String[4]; 
            td.Clear();
            for (int i = 1; i <= (nPosition + 1); i++)
            {
                double Li = (i - 1) * nRapporto;
                // The same Clotoide is reused, and each calc call replaces P, DR and Tk, so the
                // row is filled from them before the next iteration.
                cl.calc(Li, nPosition, false);

                values[0] = ExtConvert.ToString(cl.P.x);
                values[1] = ExtConvert.ToString(cl.P.y);
                values[2] = ExtConvert.ToString(cl.DR);
                values[3] = ExtConvert.ToString(cl.Tk);
                td.Rows.Add(values);
            }

            return td;
        }

        public override bool recalc(String name)
        {
            if (name.Equals("@create")) return true;

            if (A == 0 || R==0)
            {
                initData();
                return false;
            }
            int nPosition = 10;
            Clotoide cl = new Clotoide(A, R);
            double dLunghezza = cl.getL();
            double dAngolo = cl.getTau();
            // The fields read below are taken only after calc(10) has run on cl.
            cl.calc(nPosition);
            setVar("L", dLunghezza);
            setVar("tau", dAngolo);
            setVar("Xf", cl.P.x);
            setVar("Yf", cl.P.y);
            setVar("Xm", cl.M.x);
            setVar("Ym", cl.M.y);
            setVar("DR", cl.DR);
            setVar("Tk", cl.Tk);
            setVar("Tl", cl.Tl);
            setVar("Sigma", cl.Sigma);
            setVar("Ic", cl.Ic);

            return true;
        }

        /// <summary>
        /// Inputs are stored under their own names, so recalc and createData read the current
        /// values directly through these getters.
        /// </summary>
        [DisplayName("Parametro A")]
        [Description("Parametro A")]
        [Category(catGenerale)]
        public Double A
        {
            get { return getVarD("A"); }
            set { setVar("A", value); }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Raggio")]
        [Description("Raggio")]
        [Category(catGenerale)]
        public Double R
        {
            get { return getVarD("R"); }
            set { setVar("R", value); }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Xo")]
        [Description("Origine x della clotoide")]
        [Category(catGenerale)]
        public Double Xo
        {
            get { return getVarD("Xo"); }
            set { setVar("Xo", value); }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Yo")]
        [Description("Origine y della clotoide")]
        [Category(catGenerale)]
        public Double Yo
        {
            get { return getVarD("Yo"); }
            set { setVar("Yo", value); }
        }
        /// <summary>
        /// alfa is passed unchanged to the drawn element as alfaC.
        /// </summary>
        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [DisplayName("Angolo")]
        [Description("Angolo di inclinazione della clotoide rispetto al SR XY")]
        [Category(catGenerale)]
        public Double alfa
        {
            get { return getVarD("alfa"); }
            set { setVar("alfa", value); }
        }
        /// <summary>
        /// Result properties have no setter; only recalc and initData write them, through setVar
        /// with the same names.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double L
        {
            get { return getVarD("L"); }
        }
        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [DisplayName("Angolo")]
        [Description("Angolo")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double tau
        {
            get { return getVarD("tau"); }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Xf")]
        [Description("X finale")]
        [Category(catRisultati)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Xf
        {
            get { return getVarD("Xf"); }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Yf")]
        [Description("Y finale")]
        [Category(catRisultati)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Yf
        {
            get { return getVarD("Yf"); }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Xm")]
        [Description("X centro")]
        [Category(catRisultati)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Xm
        {
            get { return getVarD("Xm"); }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Ym")]
        [Description("Y centro")]
        [Category(catRisultati)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Ym
        {
            get { return getVarD("Ym"); }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("DR")]
        [Description("DR")]
        [Category(catRisultati)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double DR
        {
            get { return getVarD("DR"); }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Tk")]
        [Description("Tk")]
        [Category(catRisultati)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Tk
        {
            get { return getVarD("Tk"); }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Tl")]
        [Description("Tl")]
        [Category(catRisultati)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Tl
        {
            get { return getVarD("Tl"); }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Sigma")]
        [Description("Sigma")]
        [Category(catRisultati)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Sigma
        {
            get { return getVarD("Sigma"); }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Ic")]
        [Description("Ic")]
        [Category(catRisultati)]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Ic
        {
            get { return getVarD("Ic"); }
        }
    }
}
