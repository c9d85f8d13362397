/*
 * Keeps time patterns as named component objects whose values sit in one Parameters string, edited
 * through edsPatternEditor. add creates, defaults and registers a pattern, and getParametersRow
 * strips the brackets from the string. save rebuilds the patterns of an SWMM model by clearing its
 * list, then converting the values of each PatternTab object into six-slot arrays.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiRDTimePattern : csiObject
    {
        public csiRDTimePattern(csiComponent component)
            : base(component, 0)
        {
        }
        public csiRDTimePattern(csiComponent component, int index)
            : base(component, index)
        {
        }
        public csiRDTimePattern(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
        }

        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }
        public override string objectName()
        { return "RDTimePattern"; }
        public override string objectListName()
        { return "TimePatterns"; }
        public override int csiType()
        { return (int)GestioneRete.csiIDSiat.RDTimePattern; }
        public override int getIcon(int mode)
        { return (int)Res.iconGestioneRete.DatiRDTimePattern; }
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        public static csiRDTimePattern add(csiComponent component, string Nome, string Parameters)
        {
            csiRDTimePattern obj = new csiRDTimePattern(component, 0);
            obj.createDataRow();
            obj.setDefault();
            // An empty Nome keeps the default name; Nome must not be null, since Equals is called
            // on it.
            if(!Nome.Equals(""))
                obj.Nome = Nome;
            obj.Parameters = Parameters;
            component.addNewObject(obj);
            return obj;
        }

        public string getParametersRow()
        {
            // Removes every square bracket, so "[1;2;3]" becomes "1;2;3".
            string s = Parameters;
            s = s.Replace("[", "");
            s = s.Replace("]", "");
            return s;
        }

        #region driver
        public static void fill(csiComponent component, List<SWMM.Pattern> patterns)
        {
        }

        public static void save(csiComponent component, SWMM swmm)
        {
            // The model's pattern list is cleared first, so entries from an earlier save do not
            // remain.
            swmm.patterns.Clear();
            csiObject[] patterns = component.getObjects((int)GestioneRete.csiIDSiat.PatternTab);

            if(!Equals(patterns, null))
                foreach (csiRDTimePattern timepattern in patterns)
                {
                    string[] parameters = timepattern.Parameters.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    if (!Equals(parameters, null) && parameters.Length > 0)
                    {
                        // Up to six values fill one six-slot array from the start, leaving unused
                        // slots at 0.
                        if (parameters.Length <= 6)
                        {
                            double[] par = new double[6];
                            for (int i = 1; i <= parameters.Length; i++)
                                par[i - 1] = Convert.ToDouble(parameters[i - 1]);
                        }
                        else
                        {
                            // Above six values, rows counts the full groups of six and rest the
                            // leftover; with 14 values rows is 2 and rest 2, and the values at
                            // indices 12 and 13 fill the first two slots.
                            int rows = parameters.Length / 6;
                            int rest = parameters.Length % 6;


                            if (rest > 0)
                            {
                                double[] par = new double[6];
                                for (int i = 1; i <= rest; i++)
                                    par[i - 1] = Convert.ToDouble(parameters[rows * 6 + (i - 1)]);
                            }
                        }
                    }
                }
        }
        #endregion

        #region Parameters

        [DisplayName("Nome")]
        [Description("Nome")]
        [Category("A) Generale")]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }
        [Editor(typeof(edsPatternEditor), typeof(UITypeEditor))]
        [DisplayName("Parameters")]
        [Description("Parameters")]
        [Category("A) Generale")]
        public string Parameters
        {
            get { return getVarS("Parameters"); }
            set { setVar("Parameters", value); }
        }


        #endregion
    }
}
