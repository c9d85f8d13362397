using System;
                using System.Collections;
                using System.Collections.Generic;

namespace selbeZa {
	/// <summary>
	/// Schema di confronto tra due componenti
	/// </summary>
    public class csiProductComparer : IComparer<csiProduct> {
		/// <summary>
		/// The type code picks the comparison: 'S' string, 'D' double, 'I' int.
		/// </summary>
		public csiProductComparer(string varname,char type) {
            this.varname = varname;
            this.type = type;
        }

        public string varname;
        public char type; // indica il tipo di variabile : S(string) , I(int), D(double)

		/// <summary>
		/// Effettua il confronto sulle variabili di tipo string, double, int. 
		/// Il nome delle variabili di confronto è specificata in costruzione ed il tipo in type.
		/// </summary>
		public int Compare(csiProduct x, csiProduct y) {
			// String values are compared with culture-sensitive CompareTo.
			if (type == 'S') {
                    return x.getVarS(varname).CompareTo(y.getVarS(varname));
            }
			else if (type == 'D') {
                    return x.getVarD(varname).CompareTo(y.getVarD(varname));
            }
            else if (type == 'I') {
                    return x.getVarI(varname).CompareTo(y.getVarI(varname));
            } else {
            	// Any other type code throws, which aborts the sort.
            	throw new Exception("ordinamento non valido!");
            }
		}

	}
}
