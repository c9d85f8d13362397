/*
 * A toolbox of numeric helpers. It covers factorial, hypotenuse and round-up, minimum and maximum
 * scans over arrays (with absolute-value and paired-array forms), swaps, and a nested
 * Interpolazione class for piecewise-linear lookup. It also has a Regression helper that fits a
 * three-point power curve and an Evaluator for simple arithmetic strings. The array scans use
 * 1-based loop counters and read v[k-1]. A null or empty array returns 0, so 0 also stands for "no
 * data".
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
	public class ExtMath
	{
		/// <summary>
		/// Standard gravity in m/s².
		/// </summary>
		public static double _g = 9.80665; 
		public static int fact(int n)
		{
			// Zero and negative n both give 1; the result fits in int only up to n = 12.
			if (n <= 0) return 1;
			return n * fact(n - 1);
		}

		public static double hypot(double a,double b)
		{
			return Math.Sqrt(Math.Pow(a, 2) + Math.Pow(b, 2));
		}

        public static double Truncate1(double v)
        {
            double valore;
            // Rounds a positive value with a fractional part up to the next whole number: 2.3
            // gives 3, while 4.0 stays 4.
            if (v % Math.Truncate(v) > 0) valore = Math.Truncate(v) + 1;
            else valore = Math.Truncate(v);
            return valore;
        }

        public static double Max(double[] v)
        {
            if (Object.Equals(v, null) || v.Length == 0) return 0;
            double max = v[0];
            for (int k = 2; k <= v.Length; k++)
                if (v[k-1]>max) max = v[k-1];
            return max;
        }

        public static double AbsMax(double[] v)
        {
            if (Object.Equals(v, null) || v.Length == 0) return 0;
            double max = Math.Abs(v[0]);
            for (int k = 2; k <= v.Length; k++)
                if (Math.Abs(v[k - 1]) > max) max = Math.Abs(v[k - 1]);
            return max;
        }

        /// <summary>
        /// A zero argument counts as "not set", so MinNotZero(0, 5) is 5 and not 0.
        /// </summary>
        public static double MinNotZero(double a, double b)
        {
            if (a == 0) return b;
            if (b == 0) return a;
            return Math.Min(a, b);
        }


        public static int Min(int[] v)
        {
            if (Object.Equals(v, null) || v.Length == 0) return 0;
            int min = v[0];
            for (int k = 2; k <= v.Length; k++)
                if (v[k-1]<min) min = v[k-1];
            return min;
        }
        public static double Min(double[] v)
        {
            if (Object.Equals(v, null) || v.Length == 0) return 0;
            double min = v[0];
            for (int k = 2; k <= v.Length; k++)
                if (v[k-1]<min) min = v[k-1];
            return min;
        }
        public static double AbsMin(double[] v)
        {
            if (Object.Equals(v, null) || v.Length == 0) return 0;
            double min = Math.Abs(v[0]);
            for (int k = 2; k <= v.Length; k++)
                if (Math.Abs(v[k - 1]) < min) min = Math.Abs(v[k - 1]);
            return min;
        }
        /// <summary>
        /// Returns the 1-based position of the smallest absolute value, so [3, -1, 2] gives 2. Ties
        /// keep the first position. An empty array also gives 0, which no real position can be.
        /// </summary>
        public static int findAbsMin(double[] v)
        {
            if (Object.Equals(v, null) || v.Length == 0) return 0;
            int j = 1;
            double min = Math.Abs(v[0]);
            for (int k = 2; k <= v.Length; k++)
                if (Math.Abs(v[k-1])<min)
                {
                    min = Math.Abs(v[k - 1]);
                    j = k;
                }
            return j;
        }

        /// <summary>
        /// Scans v for its maximum, but a larger v[k] is accepted only if its paired v2[k] is not
        /// above the v2 of the current best, unless the current best has both values 0. For
        /// example, v = [1, 5] and v2 = [2, 3] returns 1. v2 must be at least as long as v, since
        /// both sides of &amp; are always evaluated.
        /// </summary>
        public static double Max(double[] v,double[] v2)
        {
            if (Object.Equals(v, null) || v.Length == 0) return 0;
            int j = 1;
            double max = v[0];
            for (int k = 2; k <= v.Length; k++)
                if ((v[k-1] > max) & (v2[k-1] <= v2[j-1] || (v[j-1]==0 && v2[j-1]==0)))
                {
                    max = v[k - 1];
                    j = k;
                }
            return max;
        }

        /// <summary>
        /// Mirror of the paired Max: a smaller v[k] replaces the current minimum only when v2[k]
        /// does not exceed the v2 of the current best, or when that best is (0, 0).
        /// </summary>
        public static double Min(double[] v,double[] v2)
        {
            if (Object.Equals(v, null) || v.Length == 0) return 0;
            int j = 1;
            double min = v[0];
            for (int k = 2; k <= v.Length; k++)
                if ((v[k-1] < min) && (v2[k-1] <= v2[j-1] || (v[j-1] == 0 && v2[j-1] == 0)))
                {
                    min = v[k - 1];
                    j = k;
                }
            return min;
        }
        public static void Swap(ref double v1,ref double v2)
        {
            double tmp = v1;
            v1 = v2;
            v2 = tmp;
        }
        public static void Swap(ref int v1, ref int v2)
        {
            int tmp = v1;
            v1 = v2;
            v2 = tmp;
        }
        /// <summary>
        /// Gestisce i dati di interpolazione
        /// </summary>
        public class Interpolazione
        {
            public List<double> rifs;
            public List<double> values;
            public List<double> rifs2;
            public double[,] values2;
            public Interpolazione()
            {
                rifs = new List<double>();
                values = new List<double>();
            }
            public Interpolazione(double[] rifs,double[] values)
            {
                this.rifs = new List<double>();
                this.values = new List<double>();
                setRifs(rifs);
                setValues(values);
            }
            public Interpolazione(double[] rifs,double[] rifs2,double[,] values2)
            {
                this.rifs = new List<double>();
                this.rifs2 = new List<double>();
                setRifs(rifs);
                setRifs2(rifs2);
                this.values2 = values2;
            }

            /// <summary>
            /// Copies the array into the list, so later changes to the caller's array do not reach
            /// the stored references.
            /// </summary>
            public void setRifs(double[] rifs)
            {
                this.rifs.Clear();
                for (int i = 1; i <= rifs.Length; i++)
                    this.rifs.Add(rifs[i-1]);
            }
            public void setRifs2(double[] rifs2)
            {
                this.rifs2.Clear();
                for (int i = 1; i <= rifs2.Length; i++)
                    this.rifs2.Add(rifs2[i-1]);
            }
            public void setValues(double[] values)
            {
                this.values.Clear();
                for (int i = 1; i <= values.Length; i++)
                    this.values.Add(values[i-1]);
            }
            
            /// <summary>
            /// Assumes rifs ascending and parallel to values. It finds the segment with rifs[i-1]
            /// &lt;= rif &lt; rifs[i] and evaluates the straight line through its two end points.
            /// With rifs [0, 10], values [0, 100] and rif 2.5, the slope is 10, the intercept is 0
            /// and the result is 25. Points outside the range give 0.
            /// </summary>
            public double interpolaLIN(double rif)
            {
                if (rifs.Count == 0) return 0;
                if (values.Count == 0) return 0;
                if (rif == rifs[0]) return values[0];
                // The last reference needs its own test because the segment test below excludes
                // each segment's upper end.
                if (rif == rifs[rifs.Count-1]) return values[rifs.Count-1];
                for (int i = 1; i < rifs.Count; i++)
                {
                    if ((rif >= rifs[i - 1]) & (rif < rifs[i]))
                    {
                        double a = (values[i] - values[i - 1]) / (rifs[i] - rifs[i - 1]); // calcolo pendenza
                        double b = values[i - 1] - a * rifs[i - 1]; // calcolo intercetta nell'origine
                        return a * rif + b;
                    }
                }
                return 0;
            }

            public double interpola2LIN(double valR, double valC)
            {
                int Ci = 0, Ri = 0;
                double[] Ck, Rk;
                // Finds the first interval (rifs[i-1], rifs[i]] holding valR; Ri stays 0 when valR
                // is at or below the first reference or beyond the last.
                for (int i = 1; i < rifs.Count; i++)
                {
                    if (valR > rifs[i - 1] && valR <= rifs[i])
                    {
                        Ri = i;
                        break;
                    }
                }
                for (int k = 1; k < rifs2.Count; k++)
                {
                    if (valC > rifs2[k - 1] && valC <= rifs2[k])
                    {
                        Ci = k;
                        break;
                    }
                }
                // When neither coordinate falls inside an interval, the grid's first cell is
                // returned.
                if (Ri == 0 && Ci == 0) return values2[0, 0];

                Ck = new double[rifs2.Count];
                Rk = new double[rifs2.Count];
                for (int j = 1; j <= rifs2.Count; j++)
                {
                    Ck[j - 1] = values2[Ri - 1, j - 1];
                    Rk[j - 1] = values2[Ri, j - 1];
                }

                return 0;

            }
        }

        public class Regression
        { 
            /// <summary>
            /// Fits y = m - b·x^t through three points and returns {m, -b, t, k}. p1.y is used as
            /// the constant m and p1.x is never read. Because y1 - y2 = b·x2^t and y1 - y3 =
            /// b·x3^t, their ratio equals (x2/x3)^t, which gives t. b then follows from p2, and k =
            /// (y1/b)^(1/t) is the x where the curve reaches 0. A plain Exception is thrown when y1
            /// equals y3, x2^t is 0 or t is 0. A negative ratio gives NaN from Math.Log rather than
            /// an exception.
            /// </summary>
            public static double[] Power3(point2D p1, point2D p2, point2D p3)
            {
                double m = p1.y;
                double t;
                if (Math.Abs(p1.y - p3.y) != 0) t = Math.Log((p1.y - p2.y) / (p1.y - p3.y)) / Math.Log(p2.x / p3.x);
                else throw new Exception();     // divisione per 0
                double b;
                if (Math.Pow(p2.x, t) != 0) b = (p1.y - p2.y) / Math.Pow(p2.x, t);
                else throw new Exception();
                double k;
                if (t != 0) k = Math.Exp((Math.Log(p1.y) - Math.Log(b)) / t);
                else throw new Exception();
                double[] rt = new double[4] { m, -b, t, k };
                return rt;
            }

        }

        public class Evaluator
        {
            /// <summary>
            /// Splits the text into a stack of number and operator strings, evaluates each
            /// bracketed group recursively and pushes its result as a string. It then folds the
            /// stack from the top, so operators apply right to left with no precedence: "2*3+4"
            /// gives 2 × 7 = 14 and "2-3-4" gives 2 - (-1) = 3. Spaces and letters throw "Invalid
            /// character.", and an empty string leaves nothing to pop.
            /// </summary>
            public static double Evaluate(String expr)
            {

                Stack<String> stack = new Stack<String>();
                String number = "";
                double num;
                // Analisi expr
                for (int i = 0; i < expr.Length; i++)
                {
                    String alpha = expr.Substring(i, 1);
                    char beta = alpha.ToCharArray()[0];
                    // Any non-digit, non-dot character ends the number being built, so "12+"
                    // pushes "12" before the "+".
                    if (!Char.IsDigit(beta) && beta != '.')
                        if (number != "")
                        {
                            stack.Push(number);

                            number = "";
                        }
                    if (alpha.Equals("("))
                    {
                        String inside = "";
                        i++;
                        int n = 0;
                        // Collects characters up to the matching ")", counting nested "(" in n so
                        // that inner pairs stay inside the sub-expression; the outer loop then
                        // resumes after that ")".
                        for (; i < expr.Length; i++)
                        {
                            alpha = expr.Substring(i, 1);
                            if (alpha.Equals("("))
                                n++;
                            if (alpha.Equals(")"))
                            {
                                if (n == 0)
                                    break;
                                n--;
                            }
                            inside += alpha;
                        }
                        stack.Push(Evaluate(inside).ToString());
                    }
                    else
                    if (alpha.Equals("+"))
                            stack.Push(alpha);
                    else
                    if (alpha.Equals("-"))
                        stack.Push(alpha);
                    else
                    if (alpha.Equals("*"))
                        stack.Push(alpha);
                    else
                    if (alpha.Equals("/"))
                        stack.Push(alpha);
                    else
                    if (alpha.Equals("sqrt"))
                        stack.Push(alpha);
                    else if (alpha.Equals(")"))
                    {
                        // does nothing

                    }
                    else
                    {
                        if (Char.IsDigit(beta) || beta == '.')
                        {
                            number += alpha;
                            // A second '.' in one number means more than two pieces after the
                            // split, e.g. "1.2.3".
                            if (number.Split(new char[] { '.' }).Length > 2)
                                throw new Exception("Invalid decimal.");
                            // The last character ends the string without any operator after it, so
                            // the pending number must be pushed here.
                            if (i == expr.Length - 1)
                                stack.Push(number);

                        }
                        else
                            throw new Exception("Invalid character.");
                    }
                }

                // Calcolo
                num = 0;
                while (stack.Count >= 3)
                {
                    // Pops in reverse push order: the right operand is on top, then the operator,
                    // then the left operand; the result is pushed back for the next round.
                    double right = Convert.ToDouble(stack.Pop());
                    String op = stack.Pop();
                    double left = Convert.ToDouble(stack.Pop());
                    if (op == "+")
                        num = left + right;
                    else if (op == "-")
                        num = left - right;
                    else if (op == "*")
                        num = left * right;
                    else if (op == "/")
                        num = left / right;
                    stack.Push(num.ToString());


                }

                return Convert.ToDouble(stack.Pop());
            }
        }

    }
}
