/*
 * Builds the reinforcement layout of a plinth's socket (bicchiere) as FerroBicchiere polylines and
 * single bar points, in plan and in section, and appends each one to the shared FerriBicchiere
 * list through the shared ferrobic field. It also puts bending steel areas on the cantilever
 * results in MensoleRes, picks a crack-width limit from the limit-state and environment codes, and
 * computes a crack width for a section from its geometry and steel stress. Socket sizes, cover,
 * column position and bar counts come from fields held elsewhere in the partial class. The
 * builders only append, so calling one twice adds its bars twice. Nested data classes hold soil
 * layers, piles, bar shapes and cantilever results.
 */
using System;
using csiMath;
using csiOut;
using csiParameter;
using csiUtil;

/// <summary>
/// Descrizione di riepilogo per Plinto.
/// </summary>
namespace selbeZa
{
    /// <summary>
    /// Classe per la gestione del plinto di fondazione
    /// </summary>
    public partial class Plinto
    {
        #region METODI PRIVATI

        /// <summary>
        /// Prepara la lista dei ferri del plinto in vista pianta
        /// </summary>
        private void AssegnaFerriPiantaBicchiere()
        {
            // Builds the lower and upper rings of the socket in plan. Each ring gets a closed
            // outline plus a strip across each of its four walls. Every shape is added twice, once
            // with a base tipo and once with another tipo. The second copy of each wall strip is
            // moved outward by two wall thicknesses.
            int nv, nferri, tipo, i;
            // Scratch vertex arrays reused for every shape. The FerroBicchiere constructor gives
            // each bar its own arrays of length nv, and the copy loops move values into them, so
            // later reuse of x and z does not change bars already added.
            double[] x = new double[5];
            double[] z = new double[5];
            double d, xi, zi, v, dist;
            // Scales the cover by 1/100 to match the socket dimensions. For example, Copr 4 gives
            // v = 0.04.
            v = Copr / 100;						// copriferro inf
            // xi and zi are the outer corner of the lower ring at smallest x and largest z: half
            // the inner opening plus the wall thickness from the column centre. With xpil 0, bicLx
            // 0.6 and bicSpessInf 0.2, xi = -0.5.
            xi = xpil - bicLx / 2 - bicSpessInf;
            zi = ypil + bicLy / 2 + bicSpessInf;
            //--------------------------- filo inferiore----------------------------
            nferri = bicStaffeInf;
            tipo = 0;
            d = bicDiamS;
            // Closed outline: five vertices, with the last equal to the first, set v inside the
            // outer face. With the numbers above, x runs from -0.46 to 0.46.
            nv = 5; x[0] = xi + v; z[0] = zi - v;
            x[1] = xi + bicLx + 2 * bicSpessInf - v; z[1] = zi - v;
            x[2] = x[1]; z[2] = zi - bicLy - 2 * bicSpessInf + v;
            x[3] = x[0]; z[3] = z[2];
            x[4] = x[0]; z[4] = zi - v;
            // Outline with tipo 0 and dir 2, using the stirrup diameter bicDiamS and the lower
            // stirrup count as nferri.
            ferrobic = new FerroBicchiere(nferri, tipo, 2, d, nv);
            for (i = 1; i <= nv; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = z[i - 1];
            }
            FerriBicchiere.Add(ferrobic);

            nv = 5; x[0] = xi + v; z[0] = zi - v;
            x[1] = xi + bicLx + 2 * bicSpessInf - v; z[1] = zi - v;
            x[2] = x[1]; z[2] = zi - bicLy - 2 * bicSpessInf + v;
            x[3] = x[0]; z[3] = z[2];
            x[4] = x[0]; z[4] = zi - v;
            // The same outline added again with tipo 6.
            ferrobic = new FerroBicchiere(nferri, 6, 2, d, nv);
            for (i = 1; i <= nv; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = z[i - 1];
            }
            FerriBicchiere.Add(ferrobic);
            //-------------------------talloni del bicchiere-------------------------
            nv = 4;
            // Strip across the wall at largest z. Its four vertices run from the outer face (inset
            // v) to the inner face of that wall (zi - bicSpessInf + v) and back, so the open side
            // lies on the outer face.
            x[0] = xi + v; z[0] = zi - v;
            x[1] = x[0]; z[1] = zi - bicSpessInf + v;
            x[2] = xi + bicLx + 2 * bicSpessInf - v; z[2] = z[1];
            x[3] = x[2]; z[3] = z[0];
            ferrobic = new FerroBicchiere(nferri, 0, 2, d, nv);
            for (i = 1; i <= nv; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = z[i - 1];
            }
            FerriBicchiere.Add(ferrobic);

            nv = 4;
            // dist = 2*bicSpessInf moves this tipo 6 copy outward by adding it to z. The later
            // copies add it to x on the far x wall and subtract it for the other two walls.
            dist = 2 * bicSpessInf;
            x[0] = xi + v; z[0] = zi - v + dist;
            x[1] = x[0]; z[1] = zi - bicSpessInf + v + dist;
            x[2] = xi + bicLx + 2 * bicSpessInf - v; z[2] = z[1];
            x[3] = x[2]; z[3] = z[0];
            ferrobic = new FerroBicchiere(nferri, 6, 2, d, nv);
            for (i = 1; i <= nv; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = z[i - 1];
            }
            FerriBicchiere.Add(ferrobic);

            // Strip across the wall at largest x. It runs from the outer face inward to x = xi +
            // bicLx + bicSpessInf + v, which is the inner face, over the full outline height.
            nv = 4; x[0] = xi + bicLx + 2 * bicSpessInf - v; z[0] = zi - v;
            x[1] = xi + bicLx + bicSpessInf + v; z[1] = z[0];
            x[2] = x[1]; z[2] = zi - 2 * bicSpessInf - bicLy + v;
            x[3] = x[0]; z[3] = z[2];
            ferrobic = new FerroBicchiere(nferri, 0, 2, d, nv);
            for (i = 1; i <= nv; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = z[i - 1];
            }
            FerriBicchiere.Add(ferrobic);

            nv = 4; dist = 2 * bicSpessInf;
            x[0] = xi + bicLx + 2 * bicSpessInf - v + dist; z[0] = zi - v;
            x[1] = xi + bicLx + bicSpessInf + v + dist; z[1] = z[0];
            x[2] = x[1]; z[2] = zi - 2 * bicSpessInf - bicLy + v;
            x[3] = x[0]; z[3] = z[2];
            ferrobic = new FerroBicchiere(nferri, 6, 2, d, nv);
            for (i = 1; i <= nv; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = z[i - 1];
            }
            FerriBicchiere.Add(ferrobic);

            nv = 4;
            // Strip across the wall at smallest z, with z between the outer face and the inner
            // face at zi - bicLy - bicSpessInf.
            x[0] = xi + v; z[0] = zi - bicLy - 2 * bicSpessInf + v;
            x[1] = x[0]; z[1] = zi - bicLy - bicSpessInf - v;
            x[2] = xi + bicLx + 2 * bicSpessInf - v; z[2] = z[1];
            x[3] = x[2]; z[3] = z[0];
            ferrobic = new FerroBicchiere(nferri, 0, 2, d, nv);
            for (i = 1; i <= nv; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = z[i - 1];
            }
            FerriBicchiere.Add(ferrobic);

            nv = 4; dist = 2 * bicSpessInf;
            x[0] = xi + v; z[0] = zi - bicLy - 2 * bicSpessInf + v - dist;
            x[1] = x[0]; z[1] = zi - bicLy - bicSpessInf - v - dist;
            x[2] = xi + bicLx + 2 * bicSpessInf - v; z[2] = z[1];
            x[3] = x[2]; z[3] = z[0];
            ferrobic = new FerroBicchiere(nferri, 6, 2, d, nv);
            for (i = 1; i <= nv; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = z[i - 1];
            }
            FerriBicchiere.Add(ferrobic);

            nv = 4;
            // Strip across the wall at smallest x, spanning the wall thickness from xi + v to xi +
            // bicSpessInf - v.
            x[0] = xi + v; z[0] = zi - v;
            x[1] = xi + bicSpessInf - v; z[1] = z[0];
            x[2] = x[1]; z[2] = zi - 2 * bicSpessInf - bicLy + v;
            x[3] = x[0]; z[3] = z[2];
            ferrobic = new FerroBicchiere(nferri, 0, 2, d, nv);
            for (i = 1; i <= nv; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = z[i - 1];
            }
            FerriBicchiere.Add(ferrobic);

            nv = 4; dist = 2 * bicSpessInf;
            x[0] = xi + v - dist; z[0] = zi - v;
            x[1] = xi + bicSpessInf - v - dist; z[1] = z[0];
            x[2] = x[1]; z[2] = zi - 2 * bicSpessInf - bicLy + v;
            x[3] = x[0]; z[3] = z[2];
            ferrobic = new FerroBicchiere(nferri, 6, 2, d, nv);
            for (i = 1; i <= nv; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = z[i - 1];
            }
            FerriBicchiere.Add(ferrobic);

            //---------------------filo superiore------------

            xi = xpil - bicLx / 2 - bicSpessSup;
            // The upper ring repeats the same eight shapes with bicSpessSup and bicStaffeSup, so
            // xi and zi are recomputed from the upper wall thickness. The in-place shapes use tipo
            // 1 and the moved copies use tipo 7.
            zi = ypil + bicLy / 2 + bicSpessSup;
            nferri = nferri = bicStaffeSup;
            tipo = 1;
            d = bicDiamS;
            nv = 5; x[0] = xi + v; z[0] = zi - v;
            x[1] = xi + bicLx + 2 * bicSpessSup - v; z[1] = zi - v;
            x[2] = x[1]; z[2] = zi - bicLy - 2 * bicSpessSup + v;
            x[3] = x[0]; z[3] = z[2];
            x[4] = x[0]; z[4] = zi - v;
            ferrobic = new FerroBicchiere(nferri, tipo, 2, d, nv);
            for (i = 1; i <= nv; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = z[i - 1];
            }
            FerriBicchiere.Add(ferrobic);

            nv = 5; x[0] = xi + v; z[0] = zi - v;
            x[1] = xi + bicLx + 2 * bicSpessSup - v; z[1] = zi - v;
            x[2] = x[1]; z[2] = zi - bicLy - 2 * bicSpessSup + v;
            x[3] = x[0]; z[3] = z[2];
            x[4] = x[0]; z[4] = zi - v;
            ferrobic = new FerroBicchiere(nferri, 7, 2, d, nv);
            for (i = 1; i <= nv; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = z[i - 1];
            }
            FerriBicchiere.Add(ferrobic);

            nv = 4;
            x[0] = xi + v; z[0] = zi - v;
            x[1] = x[0]; z[1] = zi - bicSpessSup + v;
            x[2] = xi + bicLx + 2 * bicSpessSup - v; z[2] = z[1];
            x[3] = x[2]; z[3] = z[0];
            ferrobic = new FerroBicchiere(nferri, 1, 2, d, nv);
            for (i = 1; i <= nv; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = z[i - 1];
            }
            FerriBicchiere.Add(ferrobic);

            nv = 4;
            dist = 2 * bicSpessSup;
            x[0] = xi + v; z[0] = zi - v + dist;
            x[1] = x[0]; z[1] = zi - bicSpessSup + v + dist;
            x[2] = xi + bicLx + 2 * bicSpessSup - v; z[2] = z[1];
            x[3] = x[2]; z[3] = z[0];
            ferrobic = new FerroBicchiere(nferri, 7, 2, d, nv);
            for (i = 1; i <= nv; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = z[i - 1];
            }
            FerriBicchiere.Add(ferrobic);

            nv = 4;
            x[0] = xi + bicLx + 2 * bicSpessSup - v; z[0] = zi - v;
            x[1] = xi + bicLx + bicSpessSup + v; z[1] = z[0];
            x[2] = x[1]; z[2] = zi - 2 * bicSpessSup - bicLy + v;
            x[3] = x[0]; z[3] = z[2];
            ferrobic = new FerroBicchiere(nferri, 1, 2, d, nv);
            for (i = 1; i <= nv; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = z[i - 1];
            }
            FerriBicchiere.Add(ferrobic);

            nv = 4;
            dist = 2 * bicSpessSup;
            x[0] = xi + bicLx + 2 * bicSpessSup - v + dist; z[0] = zi - v;
            x[1] = xi + bicLx + bicSpessSup + v + dist; z[1] = z[0];
            x[2] = x[1]; z[2] = zi - 2 * bicSpessSup - bicLy + v;
            x[3] = x[0]; z[3] = z[2];
            ferrobic = new FerroBicchiere(nferri, 7, 2, d, nv);
            for (i = 1; i <= nv; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = z[i - 1];
            }
            FerriBicchiere.Add(ferrobic);

            nv = 4;
            x[0] = xi + v; z[0] = zi - bicLy - 2 * bicSpessSup + v;
            x[1] = x[0]; z[1] = zi - bicLy - bicSpessSup - v;
            x[2] = xi + bicLx + 2 * bicSpessSup - v; z[2] = z[1];
            x[3] = x[2]; z[3] = z[0];
            ferrobic = new FerroBicchiere(nferri, 1, 2, d, nv);
            for (i = 1; i <= nv; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = z[i - 1];
            }
            FerriBicchiere.Add(ferrobic);

            nv = 4; dist = 2 * bicSpessSup;
            x[0] = xi + v; z[0] = zi - bicLy - 2 * bicSpessSup + v - dist;
            x[1] = x[0]; z[1] = zi - bicLy - bicSpessSup - v - dist;
            x[2] = xi + bicLx + 2 * bicSpessSup - v; z[2] = z[1];
            x[3] = x[2]; z[3] = z[0];
            ferrobic = new FerroBicchiere(nferri, 7, 2, d, nv);
            for (i = 1; i <= nv; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = z[i - 1];
            }
            FerriBicchiere.Add(ferrobic);

            nv = 4;
            x[0] = xi + v; z[0] = zi - v;
            x[1] = xi + bicSpessSup - v; z[1] = z[0];
            x[2] = x[1]; z[2] = zi - 2 * bicSpessSup - bicLy + v;
            x[3] = x[0]; z[3] = z[2];
            ferrobic = new FerroBicchiere(nferri, 1, 2, d, nv);
            for (i = 1; i <= nv; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = z[i - 1];
            }
            FerriBicchiere.Add(ferrobic);

            nv = 4; dist = 2 * bicSpessSup;
            x[0] = xi + v - dist; z[0] = zi - v;
            x[1] = xi + bicSpessSup - v - dist; z[1] = z[0];
            x[2] = x[1]; z[2] = zi - 2 * bicSpessSup - bicLy + v;
            x[3] = x[0]; z[3] = z[2];
            ferrobic = new FerroBicchiere(nferri, 7, 2, d, nv);
            for (i = 1; i <= nv; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = z[i - 1];
            }
            FerriBicchiere.Add(ferrobic);
        }
        /// <summary>
        /// Prepara la lista dei tondini del Plinto in vista pianta
        /// </summary>
        /// <param name="dir">0 = x, 1 = y</param>
        /// <param name="pos">0 = inferiore, 1 = superiore</param>
        /// <param name="ntot">counter</param>
        private void AssegnaTondiniPiantaBicchiere(int dir, int pos, int ntot)
        {
            // Places single-point longitudinal bars (tipo 4, nv 1, one bar each) for a plan view.
            // Every bar set is added twice, once on each of two rows inside a wall: the j loop is
            // the mirror. The dir argument picks which walls get the bars; pos picks which of the
            // two opposite walls is used.
            int nv, nferri, tipo, i, j;
            double s, v, x0, y0, xi, zi, bx, by;
            double[] z = new double[2];
            v = Copr / 100;
            //-------------------nel verso della lunghezza--------------------------
            if (dir == 0)
            {
                //----------------lato x 4 in basso, 4 in alto--------------------
                bx = bicLx + 2 * bicSpessInf;
                by = bicLy;
                // x0 is the outer face at smallest x. y0 is the outer face at largest z of the
                // wall that pos 1 uses.
                x0 = xpil - bx / 2; y0 = ypil + by / 2 + bicSpessInf;
                // Four bars are fixed, at the inner and outer face of both side walls, so ntot is
                // raised to at least 4. Only the bars past the fourth use the spacing s.
                if (ntot < 4)
                    ntot = 4;
                // Extra bars are spread over bicLx + 2v in ntot - 3 steps. Example: bicLx 0.6, v
                // 0.04 and ntot 6 give s = 0.68/3 ≈ 0.227, so bars 5 and 6 sit s and 2s beyond bar
                // 2.
                if (ntot > 4)
                    s = (bicLx + 2 * v) / (ntot - 4 + 2 - 1);
                else
                    s = 0;
                //------------------------trovo xi e zi-------------------------------------
                xi = x0;
                // pos 1 puts the two rows just inside the outer and inner faces of the wall at
                // largest z. Any other pos uses the wall at smallest z. bicDiam/2/1000 adds half
                // the bar diameter, given in mm.
                if (pos == 1)
                {
                    z[0] = y0 - v - bicDiam / 2 / 1000;
                    z[1] = y0 - bicSpessInf + v + bicDiam / 2 / 1000;
                }
                else
                {
                    z[0] = ypil - (bicLy + 2 * bicSpessInf) / 2 + v + bicDiam / 2 / 1000;
                    z[1] = ypil - (bicLy + 2 * bicSpessInf) / 2 + bicSpessInf - v - bicDiam / 2 / 1000;
                }
                //---------------------------specchio----------------------------------
                for (j = 1; j <= 2; j++)
                {
                    for (i = 1; i <= ntot; i++)
                    {
                        nferri = 1; tipo = 4; nv = 1;
                        ferrobic = new FerroBicchiere(nferri, tipo, dir, bicDiam, nv);
                        // Cases 1 to 4 place the bars at the outer and inner faces of the two
                        // walls across x, each set in by cover plus half a diameter.
                        if (i <= 4)
                            switch (i)
                            {
                                case 1:
                                    ferrobic.x[0] = x0 + v + bicDiam / 2 / 1000; ferrobic.z[0] = z[j - 1];
                                    FerriBicchiere.Add(ferrobic);
                                    break;
                                case 2:
                                    ferrobic.x[0] = x0 + bicSpessInf - v - bicDiam / 2 / 1000; ferrobic.z[0] = z[j - 1];
                                    FerriBicchiere.Add(ferrobic);
                                    break;
                                case 3:
                                    ferrobic.x[0] = x0 + bicSpessInf + bicLx + v + bicDiam / 2 / 1000; ferrobic.z[0] = z[j - 1];
                                    FerriBicchiere.Add(ferrobic);
                                    break;
                                case 4:
                                    ferrobic.x[0] = x0 + 2 * bicSpessInf + bicLx - v - bicDiam / 2 / 1000; ferrobic.z[0] = z[j - 1];
                                    FerriBicchiere.Add(ferrobic);
                                    break;
                            }
                        else
                        {
                            // Extra bars start from bar 2's position (the inner face of the first
                            // wall) and step by s toward the opposite wall.
                            ferrobic.x[0] = x0 + bicSpessInf - v - bicDiam / 2 / 1000 + s * (i - 4); ferrobic.z[0] = z[j - 1];
                            FerriBicchiere.Add(ferrobic);
                        }
                    }
                }
                // The x-direction layout ends here, so the code below runs only for dir other than
                // 0.
                return;
            }
            //-----------------------------nel verso della larghezza-------------------------------
            bx = bicLy; by = bicLx;
            // For the other direction, xi is the outer face at largest x and zi is the inner face
            // at largest z. The z array now holds x positions of the two bar columns.
            xi = xpil + by / 2 + bicSpessInf;
            zi = ypil + bicLy / 2;
            // ntot bars are spaced evenly across the inner depth bicLy in ntot + 1 gaps, with none
            // at the faces. Example: bicLy 0.6 and ntot 2 give s = 0.2, so bars sit at zi - 0.2
            // and zi - 0.4. An ntot of 0 adds no bars.
            s = bx / (ntot + 2 - 1);
            //------------------------trovo xi e zi-------------------------------------
            if (pos == 1)
            {
                // pos 1 puts the two columns inside the wall at largest x. Otherwise they go
                // inside the wall at smallest x.
                z[0] = xi - v - bicDiam / 2 / 1000;
                z[1] = xi - bicSpessInf + v + bicDiam / 2 / 1000;
            }
            else
            {
                z[0] = xpil - by / 2 - v - bicDiam / 2 / 1000;
                z[1] = xpil - by / 2 - bicSpessInf + v + bicDiam / 2 / 1000;
            }
            // ---------- specchio -------------------
            for (j = 1; j <= 2; j++)
            {
                for (i = 1; i <= ntot; i++)
                {
                    nferri = 1; tipo = 4; nv = 1;
                    ferrobic = new FerroBicchiere(nferri, tipo, dir, bicDiam, nv);
                    // x takes the column position for this mirror pass and z steps down from the
                    // inner face by s per bar.
                    ferrobic.x[0] = z[j - 1]; ferrobic.z[0] = zi - s * i;
                    FerriBicchiere.Add(ferrobic);
                }
            }
        }
        /// <summary>
        /// Prepara la lista dei ferri del plinto in vista sezione
        /// </summary>
        /// <param name="dir">0 = x, 1 = y</param>
        private void AssegnaFerriSezioneBicchiere(int dir)
        {
            // Builds two six-vertex bars for a section through the socket walls, one per side
            // wall, with tipo 2 and tipo 3. dir 0 measures across x from xpil; any other dir
            // measures across y from ypil. Both pass distanza (0) as the diameter and
            // bicFerriFlesY as the count.
            int nv, nferri, tipo; double[] x = new double[6];
            double[] z = new double[6];
            double d, xi, zi, v, r, m;
            double distanza = 0;
            v = Copr / 100;						// copriferro inf
                                                // ---------- primo ferro -----------------
            if (dir == 0)
                xi = xpil - bicLx / 2 - bicSpessSup;
            else
                xi = ypil - bicLy / 2 - bicSpessSup;
            // zi is the socket top, dadoH + bicH. r is how much the wall thickens per unit of
            // height, and m is that taper over dadoH + dadoR + bicH. Example: bicSpessInf 0.3,
            // bicSpessSup 0.2, bicH 1 and a total height of 1.5 give r = 0.1 and m = 0.15.
            zi = dadoH + bicH;
            r = (bicSpessInf - bicSpessSup) / bicH;
            m = (dadoH + dadoR + bicH) * r;
            nv = 6;
            nferri = bicFerriFlesY;
            // Vertices in order: a short base hook of length bicSpessInf/5, the outer leg from z =
            // v near the base up the tapered face, across the top at zi - v, the inner leg down to
            // z = v, and a closing hook.
            x[0] = xi + v - m + bicSpessInf / 5; z[0] = v;
            x[1] = xi + v - m; z[1] = v;
            x[2] = xi + v; z[2] = zi - v;
            x[3] = xi + bicSpessSup - v; z[3] = z[2];
            x[4] = x[3]; z[4] = v;
            x[5] = x[3] - bicSpessInf / 5; z[5] = v;
            ferrobic = new FerroBicchiere(nferri, 2, dir, distanza, nv);
            for (int i = 1; i <= nv; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = z[i - 1];
            }
            FerriBicchiere.Add(ferrobic);

            // Mirror bar for the opposite wall. xi is now the outer face on the positive side and
            // every offset changes sign.
            if (dir == 0)
                xi = xpil + bicLx / 2 + bicSpessSup;
            else
                xi = ypil + bicLy / 2 + bicSpessSup;
            zi = dadoH + bicH;
            r = (bicSpessInf - bicSpessSup) / bicH; m = (dadoH + dadoR + bicH) * r;
            nv = 6; nferri = bicFerriFlesY;
            x[0] = xi - v + m - bicSpessInf / 5; z[0] = v;
            x[1] = xi - v + m; z[1] = v;
            x[2] = xi - v; z[2] = zi - v;
            x[3] = xi - bicSpessSup + v; z[3] = z[2];
            x[4] = x[3]; z[4] = v;
            x[5] = x[3] + bicSpessInf / 5; z[5] = v;
            ferrobic = new FerroBicchiere(nferri, 3, dir, distanza, nv);
            for (int i = 1; i <= nv; i++)
            {
                ferrobic.x[i - 1] = x[i - 1];
                ferrobic.z[i - 1] = z[i - 1];
            }
            FerriBicchiere.Add(ferrobic);
        }
        /// <summary>
        /// Prepara la lista dei tondini del plinto in vista sezione
        /// </summary>
        private void AssegnaTondiniSezioneBicchiere(int dir)
        {
            // Places single-point stirrup marks (tipo 5) on both faces of each side wall in
            // section. There is an upper group of bicStaffeSup bars over the depth bicxo and a
            // lower group of bicStaffeInf bars below it. On the outer face, each mark follows the
            // wall taper.
            int nv, nferri, tipo; double s, xi, zi, v, r, md, txm;
            // Scratch arrays sized to the larger stirrup count, never negative, because both
            // groups write index i - 1 up to their own count.
            double[] x = new double[Math.Max(Math.Max(bicStaffeSup, bicStaffeInf), 0)]; double[] z = new double[Math.Max(Math.Max(bicStaffeSup, bicStaffeInf), 0)];
            double distanza;
            //---------------Verso della larghezza del filo superiore -------------------------------
            v = Copr / 100;
            // r is the taper per unit of height, as in the section bars. md is the total height
            // and is used as the top reference zi.
            r = (bicSpessInf - bicSpessSup) / bicH;
            md = dadoH + dadoR + bicH;
            if (dir == 0)
                xi = xpil - bicLx / 2 - bicSpessSup;
            else
                xi = ypil - bicLy / 2 - bicSpessSup;
            zi = md;
            // The upper stirrups are spaced over bicxo less cover and half a stirrup diameter,
            // using only 2/3 of that span when bicxo < bicH. Example: bicxo 0.6, bicH 1, v 0.04,
            // bicDiamS 10 and three stirrups give 2/3*0.555/2 ≈ 0.185. With one stirrup or fewer,
            // s = 0.
            if (bicStaffeSup > 1)
                if (bicxo < bicH)
                    s = 2.0 / 3 * (bicxo - v - bicDiamS / 2 / 1000) / (bicStaffeSup - 1);
                else
                    s = (bicxo - v - bicDiamS / 2 / 1000) / (bicStaffeSup - 1);
            else
                s = 0;
            for (int j = 1; j <= 2; j++)
            {
                for (int i = 1; i <= bicStaffeSup; i++)
                {
                    nv = 1; nferri = 1; tipo = 5;
                    ferrobic = new FerroBicchiere(nferri, tipo, dir, bicDiamS, nv);
                    // The first stirrup sits v plus half a diameter below the top, and each next
                    // one is s lower.
                    z[i - 1] = zi - v - bicDiamS / 2 / 1000 - s * (i - 1);
                    // Pass j = 2 puts marks on the inner face. Pass j = 1 puts them on the outer
                    // face, moved outward by txm = r times the depth below md - v, so they follow
                    // the taper. At the first stirrup, txm is only r*bicDiamS/2000.
                    if (j == 2)
                        x[i - 1] = xi + bicSpessSup - v - bicDiamS / 2 / 1000;
                    else
                    {
                        txm = (md - v - z[i - 1]) * r;
                        x[i - 1] = xi - txm + v + bicDiamS / 2 / 1000;
                    }
                    ferrobic.x[0] = x[i - 1];
                    ferrobic.z[0] = z[i - 1];
                    FerriBicchiere.Add(ferrobic);
                }
            }
            // The lower group starts a third of bicH - bicxo below bicxo and spans 2/3(bicH -
            // bicxo) - v, divided into bicStaffeInf - 1 gaps.
            if (bicStaffeInf > 1)
                s = (2.0 / 3 * (bicH - bicxo) - v) / (bicStaffeInf - 1);
            else
                s = 0;
            for (int j = 1; j <= 2; j++)
            {
                for (int i = 1; i <= bicStaffeInf; i++)
                {
                    nv = 1; nferri = 1; tipo = 5;
                    ferrobic = new FerroBicchiere(nferri, tipo, dir, bicDiamS, nv);
                    z[i - 1] = zi - bicxo - (1.0 / 3 * (bicH - bicxo)) - s * (i - 1);
                    if (j == 2)
                        x[i - 1] = xi + bicSpessSup - v - bicDiamS / 2 / 1000;
                    else
                    {
                        txm = (md - v - z[i - 1]) * r;
                        x[i - 1] = xi - txm + v + bicDiamS / 2 / 1000;
                    }
                    ferrobic.x[0] = x[i - 1];
                    ferrobic.z[0] = z[i - 1];
                    FerriBicchiere.Add(ferrobic);
                }
            }

            //---------------Verso della larghezza del filo inferiore -------------------------------
            if (dir == 0)
                xi = xpil + bicLx / 2 + bicSpessSup;
            else
                xi = ypil + bicLy / 2 + bicSpessSup;
            zi = md;
            if (bicStaffeSup > 1)
                if (bicxo < bicH)
                    s = (2.0 / 3 * bicxo - v - bicDiamS / 2 / 1000) / (bicStaffeSup - 1);
                else
                    s = (bicxo - v - bicDiamS / 2 / 1000) / (bicStaffeSup - 1);
            else
                s = 0;
            for (int j = 1; j <= 2; j++)
            {
                for (int i = 1; i <= bicStaffeSup; i++)
                {
                    nv = 1; nferri = 1; tipo = 5;
                    ferrobic = new FerroBicchiere(nferri, tipo, dir, bicDiamS, nv);
                    z[i - 1] = zi - v - bicDiamS / 2 / 1000 - s * (i - 1);
                    if (j == 2)
                        x[i - 1] = xi - bicSpessSup + v + bicDiamS / 2 / 1000;
                    else
                    {
                        txm = (md - v - z[i - 1]) * r;
                        x[i - 1] = xi + txm - v - bicDiamS / 2 / 1000;
                    }
                    ferrobic.x[0] = x[i - 1];
                    ferrobic.z[0] = z[i - 1];
                    FerriBicchiere.Add(ferrobic);
                }
            }
            if (bicStaffeInf > 1)
                s = (2.0 / 3 * (bicH - bicxo) - v) / (bicStaffeInf - 1);
            else
                s = 0;
            for (int j = 1; j <= 2; j++)
            {
                for (int i = 1; i <= bicStaffeInf; i++)
                {
                    nv = 1; nferri = 1; tipo = 5;
                    ferrobic = new FerroBicchiere(nferri, tipo, dir, bicDiamS, nv);
                    z[i - 1] = zi - bicxo - (1.0 / 3 * (bicH - bicxo)) - s * (i - 1);
                    if (j == 2)
                        x[i - 1] = xi - bicSpessSup + v + bicDiamS / 2 / 1000;
                    else
                    {
                        txm = (md - v - z[i - 1]) * r;
                        x[i - 1] = xi + txm - v - bicDiamS / 2 / 1000;
                    }
                    ferrobic.x[0] = x[i - 1];
                    ferrobic.z[0] = z[i - 1];
                    FerriBicchiere.Add(ferrobic);
                }
            }
        }

        private int GetBicchereNumFerri()
        {
            return 0;
        }

        /// <summary>
        /// Prepara il vettore delle aree ferri per la verifica a flessione
        /// </summary>
        private void AssegnaAfFlessione()
        {
            // Sets the steel area Af of every result point in the first four MensoleRes entries.
            // Entries 0 and 1 get the x-direction area and entries 2 and 3 get the y-direction
            // area, so MensoleRes needs at least four entries.
            int j;
            double Afx;
            double Afy;

            addLog(" AssegnaAfFlessione()");
            // Area of nfx bars of diameter Diam/10: n·π·d²/4. Example: nfx 10 and Diam 12 give
            // 10·1.44·π/4 ≈ 11.31.
            Afx = nfx * Math.Pow(Diam / 10, 2) * Math.PI / 4;
            Afy = nfy * Math.Pow(Diam / 10, 2) * Math.PI / 4;
            mensRes = MensoleRes[0];
            //MensoleRes(1)
            for (j = 1; j <= mensRes.res.Count; j++)
            {
                // MensolaResXY is a class, so setting Af through mensResXY changes the element
                // held in the list.
                mensResXY = mensRes.res[j - 1];
                mensResXY.Af = Afx;
            }

            //MensoleRes(2)
            mensRes = MensoleRes[1];
            for (j = 1; j <= mensRes.res.Count; j++)
            {
                mensResXY = mensRes.res[j - 1];
                mensResXY.Af = Afx;
            }

            //MensoleRes(3)
            mensRes = MensoleRes[2];
            for (j = 1; j <= mensRes.res.Count; j++)
            {
                mensResXY = mensRes.res[j - 1];
                mensResXY.Af = Afy;
            }

            //MensoleRes(4)
            mensRes = MensoleRes[3];
            for (j = 1; j <= mensRes.res.Count; j++)
            {
                mensResXY = mensRes.res[j - 1];
                mensResXY.Af = Afy;
            }
        }
        /// <summary>
        /// Calcola l'apertura limite delle fessure
        /// </summary>
        /// <returns>L'aperura limite delle fessure</returns>
        private double WlimFessurazione()
        {
            // Looks up the crack-width limit from condizioneSL, AmbFess and ArmFess and returns
            // the wlim field. Example: condizioneSL 2, AmbFess 1, ArmFess 1 gives 0.2.
            FlagFessurazione = 1;
            // When the code combination is not in a table, FlagFessurazione becomes 0 and wlim
            // keeps its earlier value. When condizioneSL is not 1, 2 or 3, the flag stays 1 and
            // wlim is also left as it was.
            if (condizioneSL == 3)
            {
                if (AmbFess == 0 && ArmFess == 0)
                    wlim = 0.1;
                else if (AmbFess == 0 && ArmFess == 1)
                    wlim = 0.2;
                else if (AmbFess == 1 && ArmFess == 0)
                    wlim = 0;
                else if (AmbFess == 1 && ArmFess == 1)
                    wlim = 0.1;
                else
                    FlagFessurazione = 0;
            }
            else if (condizioneSL == 2)
            {
                if (AmbFess == 0 && ArmFess == 0)
                    wlim = 0.2;
                else if (AmbFess == 0 && ArmFess == 1)
                    wlim = 0.4;
                else if (AmbFess == 1 && ArmFess == 0)
                    wlim = 0.1;
                else if (AmbFess == 1 && ArmFess == 1)
                    wlim = 0.2;
                else if (AmbFess == 2 && ArmFess == 0)
                    wlim = 0;
                else if (AmbFess == 2 && ArmFess == 1)
                    wlim = 0.1;
                else
                    FlagFessurazione = 0;
            }
            else if (condizioneSL == 1)
            {
                if (AmbFess == 2 && ArmFess == 0)
                    wlim = 0.1;
                else if (AmbFess == 2 && ArmFess == 1)
                    wlim = 0.2;
                else
                    FlagFessurazione = 0;
            }
            return wlim;
        }
        /// <summary>
        /// Calcola
        /// </summary>
        private double AperturaFessure(double Base, double Alt, double Afinf, double Afsup, double xc, double Ici, double sigmaf)
        {
            // Computes a crack width as 1.7 × a spacing term a × a strain term i × 10. It reads
            // the ratio c_n and fctm from matCls, and uses Copr, intf, Diam and B from the class.
            double n, d, pa, z, a, c, d2, e, f, g, h, i, j, k, l = 0, m = 0, am = 0, o, p, q, s = 0, t = 0, u, v, w, x, y, ac, af, ag, ai, al, aa = 0, ab = 0, an = 0;
            n = (matCls.get("c_n", 0));
            s = (matCls.get("fctm", 0));
            // t = 0.84·fctm is the tensile stress used below to get the cracking moment p.
            t = 0.84 * s;
            //-------Calcolo parametri-----------
            d = Copr;
            ag = 0.5;    //larghezza fessure estradosso
            c = intf;
            f = Diam / 10;
            d2 = 0.4;
            e = 0.125;
            pa = Afinf;
            // g is Afinf over an effective area B·(Copr + 7.5·f), where f = Diam/10. The spacing
            // term a = 2(Copr + intf/10) + 0.4·0.125·f/g grows as that ratio falls.
            h = B * (d + 7.5 * f);
            g = pa / h;
            a = 2 * (d + c / 10) + d2 * e * f / g;
            k = 1;
            // l is 0.5 for condizioneSL up to 1 and 1 for condizioneSL 2. For other values it
            // stays 0, so the reduction in the strain term drops out.
            if (condizioneSL <= 1)
            {
                l = 0.5;
            }
            else if (condizioneSL == 2)
            {
                l = 1;
            }
            j = 2.06E+06;
            //------Calcolo asse neutro-------
            if (ag != 1)
            {
                //               ‘asse neutro-----------
                ac = Base;
                af = 0;
                al = Afsup;
                ai = Afinf;
                m = sigmaf;
                am = Alt;
                z = ac - ag * ac;
                // The neutral-axis depth o is the larger root of z·o² + aa·o + ab = 0. Here z =
                // Base·(1 - ag), and aa and ab collect Base, the depth Alt and both steel areas
                // weighted by n.
                aa = 2 * (ag * ac * af - ag * ac * af + n * ai + n * al + ag * ac * am);
                ab = ag * ac * af * af - ag * ac * af * af - 2 * n * ai * d - 2 * n * al * (am - d) - ag * ac * am * am;
                o = (-aa + Math.Pow((Math.Pow(aa, 2) - 4 * z * ab), 0.5)) / (2 * z);
                //---------Calcolo momento statico rispetto all'asse neutro

                double sn = ac * Math.Pow(o, 3) / 3 + ag * ac * Math.Pow((am - o), 3) / 3 + n * al * Math.Pow((am - d - o), 2) + n * ai * (Math.Pow((o - d), 2));
                q = am - o;
                p = sn / q * t;
                // an = n·p·(Alt - Copr - xc)/Ici is the steel stress under p. When the product
                // Ici·(Alt - Copr - xc) is 0, an is set to 0 instead of dividing.
                if (Ici * (am - d - xc) != 0)
                    an = n * p / Ici * (am - d - xc);
                else
                    an = 0;
            }
            else if (ag == 1)
            {
                ac = Base;
                u = Alt;
                v = Alt - Copr;
                w = Copr;
                x = Afsup;
                y = Afinf;
                o = ac * Math.Pow(u, 2) / 2 + n * (x * v + y * w) / (ac * u + n * (x + y));
                double Icr = ac / 3 * (Math.Pow(o, 3) + Math.Pow((u - o), 3)) + n * (x * Math.Pow((v - o), 2) +  y * (Math.Pow((o - w),2)));
                al = Afsup;
                ai = Afinf;
                m = sigmaf;
                q = v + d - o;
                p = Icr / q * t;
                an = n * p / Ici * (am - d - xc);
            }
            //---------------------------------------------
            if (m > 0.00001)
            {
                // Strain term: sigmaf/j reduced by the factor 1 - k·l·(an/sigmaf)².
                i = m / j * (1 - k * l * Math.Pow((an / m), 2));
            }
            else
            {
                i = 0;
            }
            // Example: a = 20 and i = 0.0005 give 1.7·20·0.0005·10 = 0.17.
            return 1.7 * a * i * 10;
        }
        #endregion

        #region CAMPI PUBBLICI

        /// <summary>
        /// Names of the five checks, in a fixed order: sliding, overturning, punching, SLU and SLE.
        /// </summary>
        public static string[] _ListofVerifica = new string[] { "scorrimento", "ribaltamento", "punzonamento", "SLU", "SLE" };

        #endregion

        #region CLASSI

        /// <summary>
        /// Classe per la rappresentazione del profilo di terreno
        /// </summary>
        public class StratoTerreno
        {
            /// <summary>
            /// altezza del punto finale
            /// </summary>
            public double y;
            /// <summary>
            /// spessore dello strato
            /// </summary>
            public double s;
            /// <summary>
            /// peso per unità di volume
            /// </summary>
            public double gamma;
            /// <summary>
            /// angolo di attrito interno
            /// </summary>
            public double fi;
            /// <summary>
            /// angolo di attrito palo/terreno
            /// </summary>
            public double delta;
            /// <summary>
            /// coesione
            /// </summary>
            public double c;
            /// <summary>
            /// adesione palo-terreno
            /// </summary>
            public double ca;
            /// <summary>
            /// coefficiente di reazione verticale orizz
            /// </summary>
            public double kw;
            /// <summary>
            /// coefficiente di reazione orizzontale
            /// </summary>
            public double k;
            /// <summary>
            /// Costruttore vuoto
            /// </summary>
            public StratoTerreno()
            {
            }
            /// <summary>
            /// Costruttore completo
            /// </summary>
            public StratoTerreno(double s, double gamma, double fi, double delta, double c, double ca, double kw, double k)
            {
                // Sets every field except y, which stays 0.
                this.s = s;
                this.gamma = gamma;
                this.fi = fi;
                this.delta = delta;
                this.c = c;
                this.ca = ca;
                this.kw = kw;
                this.k = k;
            }
        }
        /// <summary>
        /// Holds a pile's plan position and its force results. The two-argument constructor sets
        /// only the position, leaving every force at 0.
        /// </summary>
        public class Palo
        {
            public double x, y;
            public double N, Tx, Ty, T, Tir, TirX, TirY;
            public Palo()
            {
            }
            public Palo(double _x, double _y)
            {
                x = _x;
                y = _y;
            }
        }
        public class FerroBase
        {
            /// <summary>
            /// counter
            /// </summary>
            public int nferri;
            public int tipo;
            public int dir;
            /// <summary>
            /// diametro tondino in mm
            /// </summary>
            public double D;
            public int nv;
            /// <summary>
            /// coordinate x fibra neutra tondino
            /// </summary>
            public double[] x;
            /// <summary>
            /// coordinate z fibra neutra tondino
            /// </summary>
            public double[] z;
            /// <summary>
            /// vertice inizio
            /// </summary>
            public int nv1;
            /// <summary>
            /// vertice fine
            /// </summary>
            public int nv2;
            /// <summary>
            /// Costruttore vuoto
            /// </summary>
            public FerroBase()
            {
            }

            /// <summary>
            /// The vertex arrays are sized Math.Max(nv, 0), so a negative nv gives empty arrays
            /// instead of an exception. nv1 and nv2 are left at 0.
            /// </summary>
            public FerroBase(int nferri, int tipo, int dir, double D, int nv)
            {
                this.nferri = nferri;
                this.tipo = tipo;
                this.dir = dir;
                this.D = D;
                this.nv = nv;
                x = new double[Math.Max(nv, 0)];
                z = new double[Math.Max(nv, 0)];
            }
        }
        /// <summary>
        /// The shape type the socket builders create. Its fields mirror FerroBase without the nv1
        /// and nv2 vertex range.
        /// </summary>
        public class FerroBicchiere
        {
            /// <summary>
            /// counter
            /// </summary>
            public int nferri;
            public int tipo;
            public int dir;
            /// <summary>
            /// diametro tondino in mm
            /// </summary>
            public double D;
            public int nv;
            /// <summary>
            /// coordinate x fibra neutra tondino
            /// </summary>
            public double[] x;
            /// <summary>
            /// coordinate z fibra neutra tondino
            /// </summary>
            public double[] z;
            /// <summary>
            /// Costruttore vuoto
            /// </summary>
            public FerroBicchiere()
            {
            }

            /// <summary>
            /// Allocates fresh x and z arrays of length nv, or empty ones if nv is negative. The
            /// builders then fill them vertex by vertex before adding the bar to FerriBicchiere.
            /// </summary>
            public FerroBicchiere(int nferri, int tipo, int dir, double D, int nv)
            {
                this.nferri = nferri;
                this.tipo = tipo;
                this.dir = dir;
                this.D = D;
                this.nv = nv;
                x = new double[Math.Max(nv, 0)];
                z = new double[Math.Max(nv, 0)];
            }
        }
        /// <summary>
        /// One result point along a cantilever of the plinth. The constructor stores position,
        /// pressure, shear and moment, and checks fill the other fields later; for example,
        /// AssegnaAfFlessione sets Af.
        /// </summary>
        public class MensolaResXY
        {
            public double x;
            /// <summary>
            /// pressione sull'estradosso della mensola
            /// </summary>
            public double p;
            /// <summary>
            /// taglio di calcolo
            /// </summary>
            public double T;
            /// <summary>
            /// momento flettente di calcolo
            /// </summary>
            public double M;
            public double Af;
            /// <summary>
            /// area armatura a taglio per unità di lunghezza
            /// </summary>
            public double Afsag;
            public double sigmac;
            public double sigmaf;
            public double sigmafc;
            public double tau;
            public double sigmafst;
            /// <summary>
            /// tensione tangenziale resistente di calcolo
            /// </summary>
            public double Ssag;
            /// <summary>
            /// momento resistente di calcolo
            /// </summary>
            public double Mu;
            /// <summary>
            /// distanza asse neutro
            /// </summary>
            public double K;
            /// <summary>
            /// taglio resistente
            /// </summary>
            public double Tu;
            /// <summary>
            /// verifica Taglio
            /// </summary>
            public int Verifica;
            /// <summary>
            /// Apertura delle fessure
            /// </summary>
            public double wk;
            /// <summary>
            /// Verifica Fessurazione
            /// </summary>
            public int VerFess;
            public double B;
            public double H;
            /// <summary>
            /// area della mensola costituita da cls reagente
            /// </summary>
            public double Afc;
            /// <summary>
            /// Costruttore vuoto
            /// </summary>
            public MensolaResXY()
            {
            }

            public MensolaResXY(double _x, double _p, double _T, double _M)
            {
                x = _x;
                p = _p;
                T = _T;
                M = _M;
            }
        }
        #endregion
    }
}
