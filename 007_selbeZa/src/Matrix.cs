/*
 * Provides a dense double matrix with 1-based row and column indexing, stored row-major in a flat
 * list, plus a generic matrix that can round-trip its contents through a text file. Most instance
 * operations write their result into the receiving object (this) from operand matrices, and the
 * checked ones return false when shapes do not agree. The static get* helpers instead allocate a
 * new result. Linear systems are solved either by Gaussian elimination with partial pivoting or by
 * Gauss-Seidel iteration. Inverse and determinant work on jagged double[][] copies from getMatrix,
 * which are LU-decomposed with row pivoting and written back with setMatrix.
 */
using System;
using System.IO;

namespace selbeZa
{

    /// <summary>
    /// Dense matrix of doubles; element (i, j), with i in 1..R and j in 1..C, lives at data[(i - 1)
    /// * C + (j - 1)].
    /// </summary>
    public class Matrix
    {
      private int R;
      private int C;
      /// <summary>
      /// Row-major backing store of exactly R * C entries; it never grows after construction.
      /// </summary>
      private System.Collections.Generic.List<double> data;

        /// <summary>
        /// Fills all R * C slots with zero so that set and get can index immediately; a 2x3 matrix
        /// gets six zeros.
        /// </summary>
        public Matrix(int R, int C)
        {
            this.R = R;
            this.C = C;
            data = new System.Collections.Generic.List<double>(R * C);
            for (int i = 1; i <= (R * C); i++)
            {
                data.Add((double)0);
            }
        }
        /// <summary>
        /// Same layout as the two-argument constructor, but every entry starts at initvalue.
        /// </summary>
        public Matrix(int R, int C,double initvalue)
        {
            this.R = R;
            this.C = C;
            data = new System.Collections.Generic.List<double>(R * C);
            for (int i = 1; i <= (R * C); i++)
            {
                data.Add(initvalue);
            }
        }

        /// <summary>
        /// Zeroes entries in place without changing R, C or the list size.
        /// </summary>
        public void clear()
        {
            for (int i = 1; i <= (R * C); i++)
            {
                data[i - 1] =  0;
            }
        }

        public int getR()
        {
            return R;
        }

        public int getC()
        {
            return C;
        }

        /// <summary>
        /// Converts the 1-based (i, j) to a flat index; in a 3x4 matrix, (2, 3) maps to 2 + 1 * 4 =
        /// 6.
        /// </summary>
        public void set(int i, int j, double value)
        {
            data[j - 1 + (i - 1) * C] = value;
        }

        public double get(int i, int j)
        {
            return data[j - 1 + (i - 1) * C];
        }

        /// <summary>
        /// Copies using this matrix's own dimensions, so A must have at least as many rows and
        /// columns as this.
        /// </summary>
        public void copy(Matrix A)
        {
            for (int i = 1; i <= getR(); i++)
                for (int j = 1; j <= getC(); j++)
                    set(i, j, A.get(i, j));
        }

        /// <summary>
        /// Stores A * B into this and requires A.C == B.R, with this sized A.R by B.C. On a
        /// mismatch it returns false and leaves this untouched. This should be a different object
        /// from A and B, since entries are written while the operands are still being read.
        /// </summary>
        public Boolean mult(Matrix A, Matrix B)
        {
            int i, k;
            double tmp, p, q;

            if (A.getC() != B.getR() || getR() != A.getR() || getC() != B.getC()) return false;
            for (i = 1; i <= getR(); i++)
                for (k = 1; k <= getC(); k++)
                {
                    // Each result entry is the dot product of row i of A and column k of B; for
                    // example, row [1 2] times column [3 4] gives 1*3 + 2*4 = 11.
                    tmp = 0;
                    for (int j = 1; j <= A.getC(); j++)
                    {
                        p = A.get(i, j);
                        q = B.get(j, k);
                        tmp = tmp + p * q;
                    }
                    set(i, k, tmp);
                }
            return true;
        }

        /// <summary>
        /// Scales every entry in place by value.
        /// </summary>
        public void prod(Double value)
        {
            for (int i = 1; i <= getR(); i++)
                for (int j = 1; j <= getC(); j++)
                {
                    Double v = get(i, j);
                    set(i, j, v * value);
                }
        }

        /// <summary>
        /// Writes A + B into this entry by entry without any shape check. The bounds come from A,
        /// so B and this must be at least A's size.
        /// </summary>
        public void add(Matrix A, Matrix B)
        {
            for (int i = 1; i <= A.getR(); i++)
                for (int j = 1; j <= A.getC(); j++)
                    set(i, j, A.get(i, j) + B.get(i, j));
        }

        /// <summary>
        /// Writes A - B into this, with the same bounds rule as add.
        /// </summary>
        public void sub(Matrix A, Matrix B)
        {
            for (int i = 1; i <= A.getR(); i++)
                for (int j = 1; j <= A.getC(); j++)
                    set(i, j, A.get(i, j) - B.get(i, j));
        }

        /// <summary>
        /// Solves A x = B for the column vector x and stores it into this, which must be n x 1 like
        /// B. It works on an n x (n + 1) augmented copy, so A and B are not modified.
        /// </summary>
        public Boolean gauss(Matrix A, Matrix B)
        {

            double bij, amax, att;
            int ripi;
            int n = A.getR();

            if (A.getR() != A.getC()) return false;
            if (getR() != A.getR() || getC() != 1) return false;
            if (B.getR() != A.getR() || B.getC() != 1) return false;

            Matrix atemp = new Matrix(n, n + 1, 0);
            for (int i = 1; i <= n; i++)   // Copio la matrice principale in un atemporaneo
                for (int j = 1; j <= n; j++)
                    atemp.set(i, j, A.get(i, j));

            for (int i = 1; i <= n; i++)     // Copio la matrice dei termini noti in un atemporaneo
                atemp.set(i, n + 1, B.get(i, 1));

            // Forward elimination: for each column k, picks the row at or below k with the largest
            // absolute value in that column (partial pivoting) to limit the growth of rounding
            // errors.
            for (int k = 1; k <= (n - 1); k++)
            {
                ripi = k;
                amax = Math.Abs(atemp.get(k, k));   // faccio il pivot

                double at;
                for (int i = k + 1; i <= n; i++)
                {
                    at = Math.Abs(atemp.get(i, k));
                    if (at > amax)
                    {
                        amax = at;
                        ripi = i;
                    }
                }
                if (ripi - k != 0)
                {
                    // Swaps from column k onward only, because entries left of k in both rows are
                    // already zero.
                    for (int j = k; j <= (n + 1); j++)
                    {
                        att = atemp.get(ripi, j);
                        atemp.set(ripi, j, atemp.get(k, j));
                        atemp.set(k, j, att);
                    }
                }
                for (int i = k + 1; i <= n; i++)
                {
                    // Multiplier that cancels row i's entry in column k; the right-hand column n +
                    // 1 is updated along with the rest.
                    bij = atemp.get(i, k) / atemp.get(k, k);
                    for (int j = k + 1; j <= (n + 1); j++)
                    {
                        atemp.set(i, j, atemp.get(i, j) - bij * atemp.get(k, j));
                    }
                }
                // The entries below the pivot are set to exactly zero rather than left as rounded
                // remainders.
                for (int i = k + 1; i <= n; i++)
                    atemp.set(i, k, 0);
            }


            set(n, 1, atemp.get(n, n + 1) / atemp.get(n, n));  // Inizio della back-substitution

            double sss;
            int i3, k3;

            // Back-substitution from row n - 1 up to row 1: each x(i3) subtracts the already-known
            // x values to its right, then divides by the diagonal. For n = 3 the loop visits i3 =
            // 2 and then 1, after x(3) was set from the last row alone.
            for (int k = 1; k <= ((int)(n - 1)); k++)
            {
                sss = 0;
                i3 = n - k;
                for (int j = i3 + 1; j <= n; j++)
                    sss += atemp.get(i3, j) * get(j, 1);

                set(i3, 1, (atemp.get(i3, n + 1) - sss) / atemp.get(i3, i3));

            }
            return true;
        }

        /// <summary>
        /// Iteratively solves A x = B, using the current contents of this as the starting guess and
        /// updating it in place. Each new x(i) uses the newest values of the other components.
        /// </summary>
        public Boolean gaussSiedel(Matrix A, Matrix B)
        {
            double s, h1;
            int jj;
            int n = A.getR();

            if (A.getR() != A.getC()) return false;
            if (getR() != A.getR() || getC() != 1) return false;
            if (B.getR() != A.getR() || B.getC() != 1) return false;

            // Runs at most 200 sweeps; er records the largest change of any component within the
            // sweep.
            for (int k = 1; k <= 200; k++)
            {
                double er = 0;
                for (int i = 1; i <= n; i++)
                {
                    s = 0.0;
                    // Sums A(i, j) * x(j) for every j except the diagonal; the first range uses
                    // values already updated in this sweep.
                    if (i != 1)
                    {
                        jj = i - 1;
                        for (int j = 1; j <= jj; j++)
                            s += A.get(i, j) * get(j, 1);
                    }
                    for (int j = i + 1; j <= n; j++)
                        s += A.get(i, j) * get(j, 1);

                    h1 = (B.get(i, 1) - s) / A.get(i, i);
                    if (Math.Abs(h1 - get(i, 1)) > er)
                        er = Math.Abs(h1 - get(i, 1));

                    set(i, 1, h1);
                }
                // Converged when no component moved by 1e-6 or more. Otherwise it returns false
                // after 200 sweeps, with this holding the last iterate.
                if (er < 0.000001) return true;
            }
            return false;
        }

        /// <summary>
        /// Sets this to the inverse of A by bordering: after step k, the top-left (k + 1) x (k + 1)
        /// block holds the inverse of the matching block of A. Both must be square, and this must
        /// have A's size because copy uses this matrix's dimensions.
        /// </summary>
        public Boolean Inv(Matrix A) // calcola l'inversa della matrice A . NB: la "this" è la matrice iniziale
        {
            int i, j, k, kp;
            double y;

            // Scratch vectors are indexed from 1 to k, so slot 0 is never used; size R is enough
            // since k never exceeds R - 1.
            double[] b = new double[getR()];
            double[] bt = new double[getR()];

            if ((getR() != getC()) || (A.getR() != A.getC()))
                return false;
            copy(A); // ok
            set(1, 1, 1 / get(1, 1));

            for (k = 1; k <= getR() - 1; k++)
            {
                kp = k + 1;
                // b is the current block inverse times the new column kp.
                for (i = 1; i <= k; i++)
                {
                    b[i] = 0;
                    for (j = 1; j <= k; j++)
                        b[i] += get(i, j) * get(j, kp);
                }
                y = 0;
                for (i = 1; i <= k; i++)
                    y += get(kp, i) * b[i];
                // y is the Schur complement of the new diagonal entry. For A = [[2, 1], [1, 3]],
                // the block inverse is 0.5 and b = 0.5, so y = 3 - 1 * 0.5 = 2.5 and the new
                // corner is 0.4.
                y = -y + get(kp, kp);
                // A zero Schur complement means the leading block is singular and the step cannot
                // continue, so an exception is thrown instead of returning false.
                if (y == 0) throw new System.Exception("Err_NaN: in calcolo matrice inversa");
                set(kp, kp, 1 / y);
                // Builds the new column and then the new row of the inverse, each scaled by the
                // new corner 1/y.
                for (i = 1; i <= k; i++)
                    set(i, kp, -b[i] * get(kp, kp));

                for (j = 1; j <= k; j++)
                {
                    bt[j] = 0;
                    for (i = 1; i <= k; i++)
                        bt[j] += get(kp, i) * get(i, j);
                }
                for (j = 1; j <= k; j++)
                    set(kp, j, -bt[j] * get(kp, kp));

                // Corrects the old block by the outer product of b and the new row, giving the
                // full updated inverse. Continuing the 2x2 example: 0.5 - 0.5 * (-0.2) = 0.6,
                // matching the true inverse [[0.6, -0.2], [-0.2, 0.4]].
                for (i = 1; i <= k; i++)
                    for (j = 1; j <= k; j++)
                        set(i, j, get(i, j) - b[i] * get(kp, j));
            }
            return true;
        }

        /// <summary>
        /// Returns a new C x R matrix with entries mirrored across the diagonal; A is unchanged.
        /// </summary>
        public static Matrix getTrasp(Matrix A)
        {
            Matrix At = new Matrix(A.C, A.R);
            for (int i = 1; i <= A.R; i++)
                for (int j = 1; j <= A.C; j++)
                    At.set(j, i, A.get(i, j));
            return At;
        }

        /// <summary>
        /// Allocating version of mult; it does not check that A.C equals B.R.
        /// </summary>
        public static Matrix getMult(Matrix A, Matrix B)
        {
            Matrix r = new Matrix(A.R, B.C);
            for (int i = 1; i <= r.getR(); i++)
                for (int k = 1; k <= r.getC(); k++)
                {
                    double tmp = 0;
                    for (int j = 1; j <= A.getC(); j++)
                    {
                        double p = A.get(i, j);
                        double q = B.get(j, k);
                        tmp = tmp + p * q;
                    }
                    r.set(i, k, tmp);
                }
            return r;
        }

        /// <summary>
        /// Allocates A - B, sized like A.
        /// </summary>
        public static Matrix getSub(Matrix A, Matrix B)
        {
            Matrix r = new Matrix(A.R, A.C);
            for (int i = 1; i <= A.getR(); i++)
                for (int j = 1; j <= A.getC(); j++)
                    r.set(i, j, A.get(i, j) - B.get(i, j));
            return r;
        }

        public static Matrix getSum(Matrix A, Matrix B)
        {
            Matrix r = new Matrix(A.R, A.C);
            for (int i = 1; i <= A.getR(); i++)
                for (int j = 1; j <= A.getC(); j++)
                    r.set(i, j, A.get(i, j) + B.get(i, j));
            return r;
        }

        /// <summary>
        /// Writes a header with the dimensions, then one line per row with each entry followed by a
        /// space.
        /// </summary>
        public void WriteLine(TextWriter sw)
        {
            sw.WriteLine("Matrice :[" + R.ToString() + "x" + C.ToString() + "]");
            for (int i = 1; i <= R; i++)
            {
                for (int j = 1; j <= C; j++)
                {
                    sw.Write(get(i, j).ToString()+" ");
                    if (j == C) sw.WriteLine("");
                }
            }
         }
        /// <summary>
        /// Same text as ToString(Name) with an empty name.
        /// </summary>
        public override string ToString()
        {
            return this.ToString("");
        }
        public string ToString(string Name)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(); 
            sb.AppendLine("Matrice " +Name+ ":[" + R.ToString() + "x" + C.ToString() + "]");
            for (int i = 1; i <= R; i++)
            {
                for (int j = 1; j <= C; j++)
                {
                    sb.Append(get(i, j).ToString() + " ");
                    if (j == C) sb.AppendLine("");
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// Returns a fresh 0-based jagged copy, so callers can change it without affecting this
        /// matrix.
        /// </summary>
        public double[][] getMatrix()
        {
            double[][] mret= MatrixCreate(R, C);
            for (int i = 1; i <= R; i++)
            {
                for (int j = 1; j <= C; j++)
                {
                        mret[i-1][j-1] =  get(i, j) ;
                }
            }
            return mret;
        }

        /// <summary>
        /// Reads m using this matrix's R and C, so m must have at least that many rows and columns.
        /// </summary>
        public void setMatrix(double[][] m )
        {
            for (int i = 1; i <= R; i++)
            {
                for (int j = 1; j <= C; j++)
                {
                        set(i, j, m[i - 1][j - 1]);
                }
            }
         }
        /// <summary>
        /// Computed from the LU factorisation of a copy: the product of U's diagonal, times +1 or
        /// -1 for the parity of row swaps.
        /// </summary>
        public double det()
        {
            return MatrixDeterminant(getMatrix());

        }

        /// <summary>
        /// Overwrites filename with the rows between brackets, each row ending in "; ".
        /// </summary>
        public void saveM(string filename)
        {
                StreamWriter sw = new StreamWriter(filename,false);
                sw.WriteLine("[");
            for (int i = 1; i <= R; i++)
                {
                    for (int j = 1; j <= C; j++)
                    {
                    sw.Write(" "+this.data[(i - 1) * C + j - 1].ToString() + " ");
                }
                    sw.WriteLine("; ");
                }
                sw.WriteLine("]");
                sw.Close();
        }
        /// <summary>
        /// Replaces the contents of A with its inverse; this is not changed. It returns false and
        /// leaves A as it was when the determinant is below 1e-5 in absolute value.
        /// </summary>
        public Boolean Inv2(Matrix A)
        {
            double[][] a = A.getMatrix();
            double[][] b;

            if (Math.Abs(MatrixDeterminant(a)) < 0.00001)
            {
                return false;
            }
            b = MatrixInverse(a);
            A.setMatrix(b);
            return true;
        }

        // restituisce la decomposizione LUP
        private static int MatrixDecompose(double[][] m, out double[][] lum,
           out int[] perm)
        {
            // Crout's LU decomposizione per la matrice sottodivisa
            // restituisce: la matrice decomposta "lum"
            // "perm" che indica le righe permutate per formare "lum"

            int toggle = +1; // toggle tracks row swaps
                             // +1 = even, -1 = odd. used by MatrixDeterminant

            int rows = m.Length;
            // Works on a copy so the caller's array is not changed; the row swaps below only
            // exchange row references of this copy.
            lum = MatrixCreate(rows, rows);
            for (int i = 0; i < rows; ++i)

                for (int j = 0; j < rows; ++j)

                    lum[i][j] = m[i][j];



            perm = new int[rows]; // set up row permutation result

            for (int i = 0; i < rows; ++i) { perm[i] = i; }



            // Elimination in place: after column j, entries below the diagonal hold the
            // multipliers of L (with an implied unit diagonal) and the rest hold U.
            for (int j = 0; j < rows - 1; ++j) // each column

            {

                double colMax = Math.Abs(lum[j][j]); // find largest value in col j

                int pRow = j;

                for (int i = j + 1; i < rows; ++i)
                {
                    double savelum = Math.Abs(lum[i][j]);
                    if (savelum > colMax)
                    {
                        colMax = savelum;
                        pRow = i;
                    }
                }



                if (pRow != j) // if largest value not on pivot, swap rows

                {

                    double[] rowPtr = lum[pRow];

                    lum[pRow] = lum[j];

                    lum[j] = rowPtr;



                    int tmp = perm[pRow]; // and swap perm info

                    perm[pRow] = perm[j];

                    perm[j] = tmp;



                    toggle = -toggle; // adjust the row-swap toggle

                }

                // A zero pivot after the swap means the column is already all zero from the
                // diagonal down. The column is then skipped, leaving a zero on U's diagonal, which
                // makes the determinant zero.
                if (lum[j][j] != 0.0)
                {
                    for (int i = j + 1; i < rows; ++i)
                    {
                        // The multiplier is stored where the eliminated entry was, then the rest
                        // of row i is reduced.
                        lum[i][j] /= lum[j][j];
                        for (int k = j + 1; k < rows; ++k)
                            lum[i][k] -= lum[i][j] * lum[j][k];
                    }
                }



            }



            return toggle;

        }

        /// <summary>
        /// Solves L U x = b for a decomposition produced by MatrixDecompose, where b must already
        /// be in the permuted row order.
        /// </summary>
        private static double[] Helper(double[][] luMatrix, double[] b)
        {

            int n = luMatrix.Length;

            double[] x = new double[n];
            b.CopyTo(x, 0);

            // Forward substitution with a unit-diagonal L, so no division is needed; x[0] stays
            // equal to b[0].
            for (int i = 1; i < n; ++i)
            {
                double sum = x[i];
                for (int j = 0; j < i; ++j)
                    sum -= luMatrix[i][j] * x[j];
                x[i] = sum;
            }



            // Back substitution with U, dividing by each diagonal entry.
            x[n - 1] /= luMatrix[n - 1][n - 1];
            for (int i = n - 2; i >= 0; --i)
            {
                double sum = x[i];
                for (int j = i + 1; j < n; ++j)
                    sum -= luMatrix[i][j] * x[j];
                x[i] = sum / luMatrix[i][i];
            }



            return x;
        }
    
        /// <summary>
        /// Builds the inverse one column at a time, where column i solves A x = e_i. Because rows
        /// were permuted by perm, the unit vector is permuted too, with b[j] = 1 where perm[j] ==
        /// i.
        /// </summary>
        private static double[][] MatrixInverse(double[][] matrix)
        {
            int n = matrix.Length;
            double[][] result = MatrixCreate(n, n);
            double[][] lum;
            int[] perm;
            // This copy is fully overwritten by the solved columns below.
            for (int i = 0; i < n; i++)
                for (int j = 0; j < n; j++)
                    result[i][j] = matrix[i][j];
             MatrixDecompose(matrix, out lum, out perm);
 

             double[] b = new double[n];
 
             for (int i = 0; i < n; ++i)
             {
 
                 for (int j = 0; j < n; ++j)
                 {
 
                     if (i == perm[j])
 
                         b[j] = 1.0;
 
                     else
 
                         b[j] = 0.0;
 
                 }
 
 
 
                 double[] x = Helper(lum, b);
 
 
 
                 for (int j = 0; j < n; ++j)
 
                     result[j][i] = x[j];
 
             }
 
             return result;
 
         }



        /// <summary>
        /// The sign returned by MatrixDecompose is multiplied by each U diagonal entry. For
        /// example, [[0, 1], [1, 0]] needs one swap, giving U = identity, so the determinant is -1.
        /// </summary>
        private static double MatrixDeterminant(double[][] matrix)

        {

            double[][] lum;

            int[] perm;

            double result = MatrixDecompose(matrix, out lum, out perm);

            for (int i = 0; i < lum.Length; ++i)

                result *= lum[i][i];

            return result;

        } 



        /// <summary>
        /// Allocates rows independent zero-filled arrays of length cols.
        /// </summary>
        private static double[][] MatrixCreate(int rows, int cols)

        {

            double[][] result = new double[rows][];

            for (int i = 0; i < rows; ++i)

                result[i] = new double[cols];

            return result;

        }



        /// <summary>
        /// Classic triple loop; the result starts at zero from MatrixCreate, and the inner
        /// dimensions must agree or an exception is thrown. It reads matrixA[0] and matrixB[0], so
        /// both need at least one row.
        /// </summary>
        private static double[][] MatrixProduct(double[][] matrixA, double[][] matrixB)

        {

            int aRows = matrixA.Length; int aCols = matrixA[0].Length;

            int bRows = matrixB.Length; int bCols = matrixB[0].Length;

            if (aCols != bRows)

                throw new Exception("Non-conformable matrices");



            double[][] result = MatrixCreate(aRows, bCols);



            for (int i = 0; i < aRows; ++i) // each row of A

                for (int j = 0; j < bCols; ++j) // each col of B

                    for (int k = 0; k < aCols; ++k) // could use k < bRows

                        result[i][j] += matrixA[i][k] * matrixB[k][j];


            return result;

        }



        // -------------------------------------------------------------

        private static double[][] ExtractLower(double[][] lum)

        {

            // lower part of LUM (m) has 1.0s on the diagonal

            int n = lum.Length;

            // Rebuilds L from the packed decomposition: ones on the diagonal, stored multipliers
            // below, zeros above.
            double[][] result = MatrixCreate(n, n);

            for (int i = 0; i < n; ++i)

            {

                for (int j = 0; j < n; ++j)

                {

                    if (i == j)

                        result[i][j] = 1.0;

                    else if (i > j)

                        result[i][j] = lum[i][j];



                }

            }

            return result;

        }



        // -------------------------------------------------------------

        private static double[][] ExtractUpper(double[][] lum)

        {

            int n = lum.Length;

            // Rebuilds U: entries on and above the diagonal, zeros below.
            double[][] result = MatrixCreate(n, n);

            for (int i = 0; i < n; ++i)

            {

                for (int j = 0; j < n; ++j)

                {

                    if (i <= j)

                        result[i][j] = lum[i][j];

                }

            }

            return result;

        }
        // -------------------------------------------------------------
    }

    // classe matrice generica con funzione di load e salvatagio
    public delegate T createGElem<T>(string val);

    /// <summary>
    /// Generic R x C matrix with the same 1-based row-major layout as Matrix, plus a name used to
    /// derive a default file name.
    /// </summary>
    public class GMatrix<T>
    {
        private string name;
        private int R;
        private int C;
        private System.Collections.Generic.List<T> data;

        public GMatrix(string name, int R, int C, T initvalue)
        {
            this.name = name;
            this.R = R;
            this.C = C;
            data = new System.Collections.Generic.List<T>(R * C);
            for (int i = 1; i <= (R * C); i++)
            {
                data.Add(initvalue);
            }
        }


        public int getR()
        {
            return R;
        }

        public int getC()
        {
            return C;
        }

        public void set(int i, int j, T value)
        {
            data[j - 1 + (i - 1) * C] = value;
        }

        public T get(int i, int j)
        {
            return data[j - 1 + (i - 1) * C];
        }

        /// <summary>
        /// Text format: R on the first line, C on the second, then each entry on its own line in
        /// row-major order using ToString. An empty filename writes to name + ".dat".
        /// </summary>
        public void save(string filename)
        {
            string fname = filename;

            if (fname.Equals(""))
                fname = name + ".dat";
            StreamWriter sw = new StreamWriter(fname);
            sw.WriteLine(R);
            sw.WriteLine(C);
            for (int i = 1; i <= (R * C); i++)
              sw.WriteLine(data[i-1].ToString());
            sw.Close();
        }

        /// <summary>
        /// Reverse of save: replaces R, C and all data from the file, turning each line into an
        /// element with factory. It returns false, with this unchanged, if the file does not exist.
        /// The factory must accept whatever ToString produced in save.
        /// </summary>
        public Boolean load(string filename,createGElem<T> factory)
        {
            string fname = filename;
            if (fname.Equals(""))
                fname = name + ".dat";
            if (!File.Exists(fname)) return false;
            StreamReader sr = new StreamReader(fname);
            R= Convert.ToInt32(sr.ReadLine());
            C= Convert.ToInt32(sr.ReadLine());
            // The old list is replaced, so the loaded size follows the file rather than the
            // constructor.
            data = new System.Collections.Generic.List<T>(R * C);
            for (int i = 1; i <= (R * C); i++)
            {
                String val = sr.ReadLine();
                data.Add(factory( val));
            }
            sr.Close();
            return true;
        }

     }
}
