/*
 * Holds a named time series as a single Parameters string edited through a time-series editor; add
 * creates and registers one in a component and getParametersRow returns the string without square
 * brackets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using selbeZa;
// this is a calcObject

namespace selbeZa
{
    public class csiRDTimeSeries : csiObject
    {
        public csiRDTimeSeries(csiComponent component) : base(component, 0)
        { }

        public csiRDTimeSeries(csiComponent component, int index) : base(component, index)
        { }

        /// <summary>
        /// bInit is ignored here; init is never called from any constructor.
        /// </summary>
        public csiRDTimeSeries(csiComponent component, int index, bool bInit) : base(component, index)
        { }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        //======================================================================================
        // OBJECT SPECIFICATIONS
        //======================================================================================

        #region CHECK

        public override string objectName()
        {
            return "RDTimeSeries";
        }

        public override string objectListName()
        {
            return "RDTimeSeries";
        }

        public override int csiType()
        {
            return 1015;
        }

        #endregion CHECK

        #region GRAPHICS

        public override int getIcon(int mode)
        {
            return 85;
        }

        #endregion GRAPHICS

        #region CHECK

        // Fondamentale per lancio comando new:
        // - controllo se è corretta area di appartenenza
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        #endregion CHECK

        /// <summary>
        /// Creates the data row, applies defaults, then sets name and parameters before handing the
        /// object to the component.
        /// </summary>
        public static csiRDTimeSeries add(csiComponent component, string Nome, string Parameters)
        {
            csiRDTimeSeries node = new csiRDTimeSeries(component);

            node.createDataRow();

            node.setDefault();

            // An empty name keeps the default name from setDefault.
            if (!Nome.Equals(""))
                node.Nome = Nome;

            node.Parameters = Parameters;

            component.addNewObject(node);

            return node;
        }

        public string getParametersRow()
        {
            // Both bracket characters are removed wherever they occur, so "[0;1][2;3]" becomes
            // "0;12;3".
            string sRet = Parameters;

            sRet = sRet.Replace("[", "");
            sRet = sRet.Replace("]", "");

            return sRet;
        }

        public static void fill(csiComponent component, List<SWMM.Pattern> patterns)
        {
        }

        public static void save(csiComponent component, SWMM swmm)
        {
        }

        //======================================================================================
        // Proprietà VISUALIZZATE
        //======================================================================================
        #region ATTRIBUTES

        [DisplayName("Nome")]
        [Description("Nome")]
        [Category(catGenerale)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        [DisplayName("Parameters")]
        [Description("Parameters")]
        [Category(catGenerale)]
        [Editor(typeof(edsTimeSeriesEditor), typeof(UITypeEditor))]
        public string Parameters
        {
            // The raw string exactly as stored, brackets included; getParametersRow gives the
            // stripped form.
            get { return getVarS("Parameters"); }
            set { setVar("Parameters", value); }
        }

        #endregion ATTRIBUTES
    }
}
