/*
 * Keeps a named time pattern as a semicolon-separated list of multipliers and converts it to and
 * from EPANET.Pattern rows of six values. Nome and Parameters are read and written by name through
 * getVarS and setVar. fill joins consecutive input rows that share an ID into one object, and add
 * registers each object with the component. save clears epanet.patterns and splits every type-1111
 * object's list back into rows.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class zenlelixRPPattern : zenlelixObject
    {
        [DisplayName("Nome"), Description("Nome"), Category("A) Generale")]
        public string Nome { get => getVarS("Nome"); set => setVar("Nome", value); }
        [Editor(typeof(edsPatternEditor), typeof(UITypeEditor)), DisplayName("Parametri"), Description("Parametri"), Category("A) Generale")]
        public string Parameters { get => getVarS("Parameters"); set => setVar("Parameters", value); }

        public zenlelixRPPattern(zenlelixComponent component) : base(component, 0) { }
        public zenlelixRPPattern(zenlelixComponent component, int index) : base(component, index) { }
        /// <summary>
        /// bInit is not read, so this behaves like the two-argument constructor.
        /// </summary>
        public zenlelixRPPattern(zenlelixComponent component, int index, Boolean bInit) : base(component, index) { }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();

            // An empty name takes the component's next generated name for this type. An empty list
            // gets 24 default values, which save writes as four rows of six.
            if (Nome.Equals("")) Nome = component.getNextName(zenlelixType(), "Nome", "");
            if (Parameters.Equals("")) Parameters = "0.1;0.2;0.2;0.2;0.3;0.5;0.6;0.1;1.2;1.1;1.2;0.7;0.6;0.5;0.4;0.7;0.8;1.1;1.2;0.9;0.7;0.6;0.5;0.4";
        }

        public override string objectName() { return "RPPattern"; }
        public override string objectListName() { return "Patterns"; }
        public override int zenlelixType() { return 1111; }
        public override int getIcon(int mode) { return 1142; }
        public override zenlelixCheck getCheck(checkMode mode) { return zenlelixCheck.getTrue(); }

        public static zenlelixRPPattern add(zenlelixComponent component, string Nome, string Parameters)
        {
            // The data row must exist before setDefault and the setters run, because the
            // properties are stored through it.
            zenlelixRPPattern obj = new zenlelixRPPattern(component, 0);
            obj.createDataRow();
            obj.setDefault();
            // An empty Nome keeps whatever setDefault left, but Parameters is always assigned,
            // even when empty.
            if (!Nome.Equals("")) obj.Nome = Nome;
            obj.Parameters = Parameters;

            component.addNewObject(obj);

            return obj;
        }

        /// <summary>
        /// Only square brackets are removed, for example "[0.1;0.2]" becomes "0.1;0.2".
        /// </summary>
        public string getParametersRow()
        {
            string pars = Parameters;
            pars = pars.Replace("[", "");
            pars = pars.Replace("]", "");
            return pars;
        }

        public static void fill(zenlelixComponent component, System.Collections.Generic.List<EPANET.Pattern> patterns)
        {
            string nome_pat = "";
            string elenco_pat = "";

            foreach(EPANET.Pattern pattern in patterns)
            {
                // A group is flushed only when the ID changes. Rows A, A, B give A as "a1;a2" and
                // then B, while rows A, B, A give two separate A objects.
                if (!pattern.ID.Equals(nome_pat) && !elenco_pat.Equals(""))
                {
                    add(component, nome_pat, elenco_pat);
                    elenco_pat = "";
                    nome_pat = pattern.ID;
                }

                if (!elenco_pat.Equals("")) elenco_pat += ";";
                elenco_pat += pattern.getParameters();
                nome_pat = pattern.ID;
            }
            
            // The loop never adds the last group, so it is added here.
            if (!elenco_pat.Equals(""))
                add(component, nome_pat, elenco_pat);

        }

        public static void save(zenlelixComponent component, EPANET epanet)
        {
            // The list is cleared first, so it is rebuilt only from the component's objects.
            epanet.patterns.Clear();
            zenlelixObject[] patterns = component.getObjects(1111);
            if(patterns!=null)
                foreach(zenlelixObject obj in patterns)
                {
                    zenlelixRPPattern pattern = (zenlelixRPPattern)obj;
                    string[] pars = pattern.Parameters.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    if(pars!=null && pars.Length > 0)
                    {
                        /* una sola riga */
                        if (pars.Length <= 6)
                        {
                            // Unused slots stay 0.0, so four values become m1, m2, m3, m4, 0, 0.
                            double[] mult = new double[6];
                            for (int r = 1; r <= pars.Length; r++)
                                mult[r-1] = Convert.ToDouble(pars[r-1]);
                            epanet.patterns.Add(new EPANET.Pattern(pattern.Nome,mult[0], mult[1], mult[2], mult[3], mult[4], mult[5]));
                        }
                        else
                        {
                            // With 14 values, rows is 2 and remaining is 2, giving two full rows
                            // plus a third row with two values and four zeros. With exactly 12
                            // values there is no partial row.
                            int rows = pars.Length / 6;
                            int remaining = pars.Length % 6;

                            for (int r = 1; r <= rows; r++)
                                epanet.patterns.Add(new EPANET.Pattern(pattern.Nome,Convert.ToDouble(pars[(r - 1) * 6]), Convert.ToDouble(pars[(r - 1) * 6 + 1]), Convert.ToDouble(pars[(r - 1) * 6 + 2]), Convert.ToDouble(pars[(r - 1) * 6 + 3]), Convert.ToDouble(pars[(r - 1) * 6 + 4]), Convert.ToDouble(pars[(r - 1) * 6 + 5])));
                            if (remaining > 0)
                            {
                                double[] mult = new double[6];
                                for (int r = 1; r <= remaining; r++)
                                    mult[r-1] = Convert.ToDouble(pars[rows*6+(r-1)]);
                                epanet.patterns.Add(new EPANET.Pattern(pattern.Nome,mult[0], mult[1], mult[2], mult[3], mult[4], mult[5]));
                            }
                        }
                    }
                }
        }
    }
}
