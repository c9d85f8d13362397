/*
 * A static math toolbox: factorial, hypotenuse, rounding up, extremes of arrays (plain, by
 * magnitude, or filtered through a companion array), swapping, linear interpolation over a
 * reference table, a three-point power-curve fit and a small string expression evaluator. The
 * array helpers share one convention: a null or empty array yields 0, and the one position they
 * report, from findAbsMin, counts from 1. Interpolazione keeps its reference and value lists as
 * state filled by the constructors or the set methods, and its interpolation reads that state
 * later.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    public class ExtMath
    {
        /// <summary>
        /// accelerazione di gravità
        /// </summary>
        public static double _g = 9.80665;

        /// <summary>
        /// fattoriale
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        static public int fact(int n)
        {
            // Zero and negative n both give 1, which also ends the recursion; from 13 on, the
            // product no longer fits in an int.
            if (n <= 0)
                return 1;
            return n * fact(n - 1);
        }

        /// <summary>
        /// Calcola la lunghezza dell'ipotenusa dato il primo ed il secondo cateto
        /// </summary>
        /// <param name="a">Primo cateto</param>
        /// <param name="b">Secondo cateto</param>
        /// <returns></returns>
        static public double hypot(double a, double b)
        {
            return Math.Sqrt(Math.Pow(a, 2) + Math.Pow(b, 2));
        }

        /// <summary>
        /// Torna la parte intera di un numero decimale. 1.1 -> 2, 5.0 -> 5
        /// </summary>
        /// <param name="v">Numero decimale in ingresso</param>
        /// <returns></returns>
        static public double Truncate1(double v)
        {
            // One is added whenever a positive fractional part remains, so this acts as a ceiling:
            // 2.7 gives 3, and -1.5 gives -1 because its fractional part is negative.
            return (v - Math.Truncate(v)) > 0.0 ? Math.Truncate(v) + 1.0 : Math.Truncate(v);
        }

        /// <summary>
        /// Torna il massimo numero da un array
        /// </summary>
        /// <param name="v">Array</param>
        /// <returns></returns>
        static public double Max(double[] v)
        {
            // A null or empty array gives 0, which a caller cannot tell apart from a real maximum
            // of 0.
            if (v == null)
                return 0;
            if (v.Length == 0)
                return 0;
            double max = v[0];
            // The first element seeds the maximum, so the 1-based loop starts from the second.
            for (int i = 2; i <= v.Length; i++)
                if (v[i - 1] > max)
                    max = v[i - 1];
            return max;
        }

        /// <summary>
        /// Torna il massimo valore assoluto di un array
        /// </summary>
        /// <param name="v">Array in ingresso</param>
        /// <returns></returns>
        static public double AbsMax(double[] v)
        {
            if (v == null)
                return 0;
            if (v.Length == 0)
                return 0;
            // Only magnitudes are compared, and the magnitude is returned rather than the signed
            // element: [-7, 3] gives 7.
            double max = Math.Abs(v[0]);
            for (int i = 2; i <= v.Length; i++)
                if (Math.Abs(v[i - 1]) > max)
                    max = Math.Abs(v[i - 1]);
            return max;
        }
        
        static public double MinNotZero(double a, double b)
        {
            // Zero is treated as no value: (0, 3) gives 3, (2, 3) gives 2, and (0, 0) gives 0.
            if (a == 0)
                return b;
            else if (b == 0) 
                return a;
            else return Math.Min(a, b);
        }

        /// <summary>
        /// Torna il minimo valore di un array
        /// </summary>
        /// <param name="v">Array in ingresso</param>
        /// <returns></returns>
        static public int Min(int[] v)
        {
            if (v == null)
                return 0;
            if (v.Length == 0)
                return 0;
            int min = v[0];
            for (int i = 2; i <= v.Length; i++)
                if (v[i - 1] < min)
                    min = v[i - 1];
            return min;
        }

        static public double Min(double[] v)
        {
            if (v == null)
                return 0;
            if (v.Length == 0)
                return 0;
            double min = v[0];
            for (int i = 2; i <= v.Length; i++)
                if (v[i - 1] < min)
                    min = v[i - 1];
            return min;
        }

        /// <summary>
        /// Torna il minimo valore assoluto di un array
        /// </summary>
        /// <param name="v">Array in ingresso</param>
        /// <returns></returns>
        static public double AbsMin(double[] v)
        {
            if (v == null)
                return 0;
            if (v.Length == 0)
                return 0;
            // [-2, 5] gives 2, because the smallest magnitude is returned without its sign.
            double min = Math.Abs(v[0]);
            for (int i = 2; i <= v.Length; i++)
                if (Math.Abs(v[i - 1]) < min)
                    min = Math.Abs(v[i - 1]);
            return min;
        }

        /// <summary>
        /// Restituisce l'indice dell'elemento con minore valore assoluto
        /// </summary>
        /// <param name="v">Array</param>
        /// <returns></returns>
        static public int findAbsMin(double[] v)
        {
            // Null or empty input returns 0, which no 1-based index can be.
            if (v == null)
                return 0;
            if (v.Length == 0)
                return 0;
            // The index counts from 1, and the strict < keeps the first of equal magnitudes: [3,
            // -1, 1] gives 2.
            int iMin = 1;
            double min = Math.Abs(v[0]);
            for (int i = 2; i <= v.Length; i++)
                if (Math.Abs(v[i - 1]) < min)
                {
                    min = Math.Abs(v[i - 1]);
                    iMin = i;
                }
            return iMin;
        }

        /// <summary>
        /// Torna il valore corrispondente alla massima tra v2
        /// </summary>
        /// <param name="v">Array dei valori</param>
        /// <param name="v2">Array per la ricerca del massimo</param>
        /// <returns></returns>
        static public double Max(double[] v, double[] v2)
        {
            if (v == null)
                return 0;
            if (v.Length == 0)
                return 0;
            // imax records the accepted element's 1-based position so that v2 can be read at the
            // same place; v2 must be at least as long as v.
            int imax = 1;
            double max = v[0];
            // A larger v is accepted only if its v2 is not above the current pick's v2, or if the
            // current pick is (0, 0). With v [1, 5, 3] and v2 [2, 1, 4], 5 is taken because 1 <=
            // 2, and 3 loses on v, so the result is 5. With v [1, 5] and v2 [1, 2], 5 is refused
            // and 1 is returned.
            for (int i = 2; i <= v.Length; i++)
                if (v[i - 1] > max && (v2[i - 1] <= v2[imax - 1] || (v[imax - 1] == 0 && v2[imax - 1] == 0)))
                {
                    max = v[i - 1];
                    imax = i;
                }
            return max;
        }

        /// <summary>
        /// Torna il valore corrispondente alla minima tra v2
        /// </summary>
        /// <param name="v">Array dei valori</param>
        /// <param name="v2">Array per la ricerca del minimo</param>
        /// <returns></returns>
        static public double Min(double[] v, double[] v2)
        {
            if (v == null)
                return 0;
            if (v.Length == 0)
                return 0;
            // This mirrors the filtered Max: a smaller v wins only if its v2 is not above the
            // current pick's, or if the pick is (0, 0).
            int imin = 1;
            double min = v[0];
            for (int i = 2; i <= v.Length; i++)
                if (v[i - 1] < min && (v2[i - 1] <= v2[imin - 1] || (v[imin - 1] == 0 && v2[imin - 1] == 0)))
                {
                    min = v[i - 1];
                    imin = i;
                }
            return min;
        }

        /// <summary>
        /// Scambia i valori di due variabili
        /// </summary>
        /// <param name="v1">Variabile 1</param>
        /// <param name="v2">Variabile 2</param>
        static public void Swap(ref double v1, ref double v2)
        {
            double val = v1;
            v1 = v2;
            v2 = val;
        }

        /// <summary>
        /// Scambia i valori di due variabili
        /// </summary>
        /// <param name="v1">Variabile 1</param>
        /// <param name="v2">Variabile 2</param>
        static public void Swap(ref int v1, ref int v2)
        {
            int val = v1;
            v1 = v2;
            v2 = val;
        }

        public class Interpolazione
        {
            /// <summary>
            /// Reference abscissas for the one-variable table; values holds the ordinate at each
            /// matching position.
            /// </summary>
            public List<double> rifs;

            public List<double> values;

            /// <summary>
            /// Column references used with rifs to index values2, with rows taken from rifs and
            /// columns from rifs2.
            /// </summary>
            public List<double> rifs2;

            public double[,] values2;

            public Interpolazione()
            {
                // rifs2 and values2 stay null here, so this constructor serves the one-variable
                // interpolation.
                rifs = new List<double>();
                values = new List<double>();
            }

            public Interpolazione(double[] rifs, double[] values)
            {
                this.rifs = new List<double>();
                this.values = new List<double>();
                setRifs(rifs);
                setValues(values);
            }

            public Interpolazione(double[] rifs, double[] rifs2, double[,] values2)
            {
                // values stays null here, so this constructor serves the two-variable table.
                // values2 keeps the caller's array itself, while the lists are filled element by
                // element.
                this.rifs = new List<double>();
                this.rifs2 = new List<double>();
                setRifs(rifs);
                setRifs2(rifs2);
                this.values2 = values2;
            }

            /// <summary>
            /// imposta l'array di riferimento
            /// </summary>
            /// <param name="rifs">Array in ingresso</param>
            public void setRifs(double[] rifs)
            {
                // Clearing first makes each call replace the references. Elements are copied, so
                // later edits to the source array do not reach the list.
                this.rifs.Clear();
                for (int i = 1; i <= rifs.Length; i++)
                    this.rifs.Add(rifs[i - 1]);
            }

            public void setRifs2(double[] rifs2)
            {
                this.rifs2.Clear();
                for (int i = 1; i <= rifs2.Length; i++)
                    this.rifs2.Add(rifs2[i - 1]);
            }

            /// <summary>
            /// imposta l'array di valori
            /// </summary>
            /// <param name="values">Array in ingresso</param>
            public void setValues(double[] values)
            {
                this.values.Clear();
                for (int i = 1; i <= values.Length; i++)
                    this.values.Add(values[i - 1]);
            }

            /// <summary>
            /// Interpolazione lineare
            /// </summary>
            /// <param name="rif">Riferimento [ascisse]</param>
            /// <returns></returns>
            public double interpolaLIN(double rif)
            {
                // An empty table gives 0, as does any rif outside the reference range, since no
                // segment then matches.
                if (this.rifs.Count == 0)
                    return 0;
                if (this.values.Count == 0)
                    return 0;
                // Exact hits on either end return the stored value directly; the last end would
                // otherwise fail the strict < in the loop.
                if (rif == this.rifs[0])
                    return this.values[0];
                if (rif == this.rifs[this.rifs.Count - 1])
                    return this.values[this.rifs.Count - 1];
                // The lower test compares with the first reference, so the loop stops at the first
                // i whose reference exceeds rif; with ascending references, that is the segment
                // holding rif. Example: rifs [0, 10, 20], values [0, 100, 400] and rif 15 stop at
                // i = 2, giving m = 30, q = -200 and a result of 250.
                for (int i = 1; i < this.rifs.Count; i++)
                    if (rif >= this.rifs[i - i] && rif < this.rifs[i])
                    {
                        // These are the slope and intercept of the line through the two bracketing
                        // points; values must be at least as long as rifs.
                        double m = (this.values[i] - this.values[i - 1]) / (this.rifs[i] - this.rifs[i - 1]);
                        double q = this.values[i - 1] - m * this.rifs[i - 1];
                        double val = m * rif + q;
                        return val;
                    }

                return 0;
            }
            /// <summary>
            /// Interpolazione lineare
            /// </summary>
            /// <param name="valR">Riferimento [ascisse]</param>
            /// <returns></returns>
            public double interpola2LIN(double valR, double valC)
            {
                int iC = 0;
                int iR = 0;

                for (int i = 1; i < rifs.Count; i++)
                {
                    if (valR > rifs[i - 1] && valR <= rifs[i])
                    {
                        iR = i;
                        break;
                    }
                }


                for (int i = 1; i < rifs2.Count; i++)
                {
                    if (valC > rifs2[i - 1] && valC <= rifs2[i])
                    {
                        iC = i;
                        break;
                    }
                }

                if (iR == 0 && iC == 0)
                    return values2[0, 0];

                double[] v1 = new double[rifs2.Count];
                double[] v2 = new double[rifs2.Count];
                for (int i = 1; i <= rifs2.Count; i++)
                {
                    v1[i - 1] = values2[iR - 1, i - 1];
                    v2[i - 1] = values2[iR, i - 1];
                }

                double[] valv1v2 = new double[rifs2.Count];
                return 0;
            }
        }

        public class Regression
        {
            /// <summary>
            /// Calcola la regressione di un legame di potenza y = a + b * x ^ c dati 3 punti
            /// </summary>
            /// <param name="p1"></param>
            /// <param name="p2"></param>
            /// <param name="p3"></param>
            public static double[] Power3(point2D p1, point2D p2, point2D p3)
            {
                // The curve y = ya - b·x^c with ya = p1.y passes through p2 and p3. Their drops
                // from p1.y are b·x2^c and b·x3^c, so the ratio of the drops equals (x2/x3)^c.
                // That ratio gives c by logarithms, and b then follows from p2.
                double ya = p1.y;
                double b;
                double c;
                // Equal p1.y and p3.y would divide by zero, so a bare exception is thrown; a
                // negative ratio makes Math.Log return NaN rather than throw.
                if (Math.Abs(p1.y - p3.y) != 0)
                    c = Math.Log((p1.y - p2.y) / (p1.y - p3.y)) / Math.Log(p2.x / p3.x);
                else
                    throw new System.Exception();
                if (Math.Pow(p2.x, c) != 0)
                    b = (p1.y - p2.y) / Math.Pow(p2.x, c);
                else
                    throw new System.Exception();
                double a;
                // a solves b·a^c = p1.y, which is the x where the fitted curve reaches 0; c = 0
                // would divide by zero, hence the throw.
                if (c != 0)
                    a = Math.Exp((Math.Log(p1.y) - Math.Log(b)) / c);
                else
                    throw new System.Exception();

                // Order of the result: constant, coefficient, exponent, zero crossing, so y = r[0]
                // + r[1]·x^r[2] with r[3] as the root found above.
                return new double[] { ya, -b, c, a };
            }
        }


        public class Evaluator
        {

            public static double Evaluate(string expr)
            {


                // Tokens are kept as strings on one stack: numbers, operators and the text of each
                // parenthesized result.
                Stack<string> stack = new Stack<string>();

                string numberBuffer = "";

                for (int i = 0; i < expr.Length; i++)
                {

                    string s = expr.Substring(i, 1);

                    char c = s.ToCharArray()[0];

                    // A digit run ends at the first character that is neither a digit nor a point,
                    // and it is pushed before that character is handled.
                    if (!char.IsDigit(c) && c != '.' && numberBuffer != "")
                    {
                        stack.Push(numberBuffer);
                        numberBuffer = "";
                    }

                    // Everything up to the matching ')' is collected while nested pairs are
                    // counted, then evaluated recursively and pushed. The inner loop leaves i on
                    // the closing ')', which the outer loop's increment then skips.
                    if (s.Equals("("))
                    {

                        string innerExpr = "";
                        i += 1;

                        int bcount = 0;

                        while (i < expr.Length)
                        {

                            s = expr.Substring(i, 1);

                            if (s.Equals("(")) bcount++;
                            if (s.Equals(")"))
                            {

                                if (bcount == 0)
                                {
                                    break;
                                }
                                else
                                {
                                    bcount--;
                                }

                            }

                            innerExpr += s;
                            i++;

                        }

                        stack.Push(Evaluate(innerExpr).ToString());

                        continue;
                    }

                    if (s.Equals("+"))
                    {

                        stack.Push(s);
                        continue;

                    }

                    if (s.Equals("-"))
                    {

                        stack.Push(s);
                        continue;

                    }

                    if (s.Equals("*"))
                    {

                        stack.Push(s);
                        continue;

                    }

                    if (s.Equals("/"))
                    {

                        stack.Push(s);
                        continue;

                    }

                    if (s.Equals("sqrt"))
                    {

                        stack.Push(s);
                        continue;
                    }

                    // Only a ')' without a matching '(' arrives here, and it is ignored.
                    if (s.Equals(")"))
                    {

                        //do nothing
                        continue;

                    }

                    if (char.IsDigit(c) || c == '.')
                    {

                        numberBuffer += s;

                        // A second '.' in one number throws, since 1.2.3 splits into three parts.
                        if (numberBuffer.Split(new char[] { '.' }).Length > 2) throw new Exception("Invalid decimal.");

                        // A number that ends the text has no following character to flush it, so
                        // it is pushed here.
                        if (i == expr.Length - 1) stack.Push(numberBuffer);

                        continue;
                    }

                    // Any other character, including spaces and letters, is rejected.
                    throw new Exception("Invalid character.");

                }



                double val = 0;

                // Each pass pops the top entry as the right operand, then the operator, then the
                // left operand, and pushes the result back until fewer than three entries remain.
                // Example: (1+2)*4 leaves [3, *, 4] on the stack, which reduces to 12.
                while (stack.Count >= 3)
                {

                    double val2 = Convert.ToDouble(stack.Pop());
                    string op = stack.Pop();
                    double val1 = Convert.ToDouble(stack.Pop());

                    if (op == "+")
                    {
                        val = val1 + val2;
                    }
                    else if (op == "+")
                    {
                        val = val1 + val2;
                    }
                    else if (op == "-")
                    {
                        val = val1 - val2;
                    }
                    else if (op == "*")
                    {
                        val = val1 * val2;
                    }
                    else if (op == "/")
                    {
                        val = val1 / val2;
                    }

                    stack.Push(val.ToString());

                }


                // An empty expression leaves nothing on the stack, and Pop then throws
                // InvalidOperationException.
                return Convert.ToDouble(stack.Pop());

            }

        }
        
    }
}
