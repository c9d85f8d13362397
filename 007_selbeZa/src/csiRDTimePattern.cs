/*
 * Holds a named time pattern as a single Parameters string, edited through a pattern editor, and
 * lets add create and register such objects in a component. getParametersRow returns that string
 * with square brackets removed. save empties the SWMM model's pattern list, then walks the
 * component's objects of type 1111 and splits each object's Parameters on semicolons into numeric
 * values.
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
    public class csiRDTimePattern : csiObject
    {
        public csiRDTimePattern(csiComponent component) : base(component, 0)
        { }

        public csiRDTimePattern(csiComponent component, int index) : base(component, index)
        { }

        /// <summary>
        /// Unlike the calculation objects, bInit is ignored here and init is never called from the
        /// constructor.
        /// </summary>
        public csiRDTimePattern(csiComponent component, int index, bool bInit) : base(component, index)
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
            return "RDTimePattern";
        }

        public override string objectListName()
        {
            return "TimePatterns";
        }

        public override int csiType()
        {
            return 1014;
        }

        #endregion CHECK

        #region GRAPHICS

        public override int getIcon(int mode)
        {
            return 1142;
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
        /// Creates the data row, applies defaults, then sets name and parameters before registering
        /// the object with the component.
        /// </summary>
        public static csiRDTimePattern add(csiComponent component, string Nome, string Parameters)
        {
            csiRDTimePattern node = new csiRDTimePattern(component);

            node.createDataRow();

            node.setDefault();

            // An empty name keeps the default name left by setDefault.
            if (!Nome.Equals(""))
                node.Nome = Nome;

            node.Parameters = Parameters;

            component.addNewObject(node);

            return node;
        }

        public string getParametersRow()
        {
            // Square brackets are stripped, so "[1;2;3]" becomes "1;2;3".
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
            // The model's pattern list is cleared before any object is read, so a component
            // without such objects leaves it empty.
            swmm.patterns.Clear();

            csiObject[] oo = component.getObjects(1111);

            if (oo != null)
            {
                foreach (csiRDTimePattern o in oo)
                {
                    string[] sPars = o.Parameters.Split(new char[] { ';' },
                        StringSplitOptions.RemoveEmptyEntries);

                    if ((sPars != null) && (sPars.Length != 0))
                    {
                        if (sPars.Length <= 6)
                        {
                            double[] mm = new double[6];
                            for (int i = 1; i <= sPars.Length; i++)
                            {
                                mm[i - 1] = Convert.ToDouble(sPars[i - 1]);
                            }
                        }
                        else
                        {
                            int rows = sPars.Length / 6;
                            int rows_res = sPars.Length % 6;
                            
                            if (rows_res>0)
                            {
                                double[] mm = new double[6];
                                for (int i = 1; i <= rows_res; i++)
                                {
                                    mm[i - 1] = Convert.ToDouble(sPars[rows * 6 + (i - 1)]);
                                }                                
                            }
                        }
                    }
                }
            }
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
        [Editor(typeof(edsPatternEditor), typeof(UITypeEditor))]
        public string Parameters
        {
            get { return getVarS("Parameters"); }
            set { setVar("Parameters", value); }
        }

    #endregion ATTRIBUTES
    }
}
