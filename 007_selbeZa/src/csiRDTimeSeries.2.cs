/*
 * Keeps time series as named component objects whose data sit in one Parameters string, edited
 * through edsTimeSeriesEditor. add creates a data row, applies defaults, sets the name and
 * parameters and registers the object with the component. getParametersRow returns that string
 * without square brackets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiRDTimeSeries : csiObject
    {
        public csiRDTimeSeries(csiComponent component)
            : base(component, 0)
        {
        }
        public csiRDTimeSeries(csiComponent component, int index)
            : base(component, index)
        {
        }
        /// <summary>
        /// The bInit flag is accepted, but all three constructors only pass component and index to
        /// the base.
        /// </summary>
        public csiRDTimeSeries(csiComponent component, int index, bool bInit)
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
        { return "RDTimeSeries"; }
        public override string objectListName()
        { return "RDTimeSeries"; }
        public override int csiType()
        { return (int)GestioneRete.csiIDModello.RDTimeSeries; }
        public override int getIcon(int mode)
        { return (int)Res.iconGestioneRete.GenericoData; }
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        public static csiRDTimeSeries add(csiComponent component, string Nome, string Parameters)
        {
            csiRDTimeSeries obj = new csiRDTimeSeries(component, 0);
            obj.createDataRow();
            obj.setDefault();
            // Nome must not be null because Equals is called on it; an empty name keeps the one
            // from setDefault, and Parameters is stored as given.
            if(!Nome.Equals(""))
                obj.Nome = Nome;
            obj.Parameters = Parameters;
            component.addNewObject(obj);
            return obj;
        }

        public string getParametersRow()
        {
            // Both bracket characters are removed wherever they occur, so "[0;1.5]" becomes
            // "0;1.5" while the separators stay.
            string s = Parameters;
            s = s.Replace("[", "");
            s = s.Replace("]", "");
            return s;
        }

        #region Driver

        public static void fill(csiComponent component, List<SWMM.Pattern> patterns)
        {
        }

        public static void save(csiComponent component, SWMM swmm)
        {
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
        [Editor(typeof(edsTimeSeriesEditor), typeof(UITypeEditor))]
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
