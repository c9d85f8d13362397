/*
 * Builds roof-related objects over an axis-aligned rectangle and adds each one to the given
 * component. The rectangle's width is read from coords[0] to coords[1] along X, and its depth from
 * coords[1] to coords[2] along Y. One method tiles the rectangle into a grid of flat slope screeds
 * at z 0. The other two lay out two or four roof pitches that start at eave height hGronda, rise
 * by hColmo to the ridge and are widened by the overhang lCornicione. Every object goes through
 * the same steps: construct, createDataRow, setDefault, set pendenza and Piano, save one
 * coordinate ring, then addNewObject.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace selbeZa
{
    public class csiProgettoCopertura
    {
        /// <summary>
        /// Splits the rectangle into numX by numY equal cells laid out from coords[0] towards
        /// positive X and Y, and creates one csiMassettoPendenza per cell with pendenza 1.0.
        /// </summary>
        public static void generaMassetti(csiComponent component, csiPiano piano, point3D[] coords, Int32 numX, Int32 numY)
        {
            // A null piano returns before anything is created, because every object needs
            // piano.Nome.
            if (piano == null) return;
            List<point3D> coordsMassetto = new List<point3D>();
            double dimX = Math.Abs(coords[1].x - coords[0].x);
            double dimY = Math.Abs(coords[2].y - coords[1].y);

            // Example: dimX 10 and numX 4 give dx 2.5, so cell i = 2 spans x0 + 2.5 to x0 + 5.0.
            double dx = dimX / numX; double dy = dimY / numY;
            // If numX or numY is zero or less, the loop bodies never run and nothing is added.
            for (int j = 1; j <= numY; j++)
                for (int i = 1; i <= numX; i++)
                {
                    csiMassettoPendenza massetto = new csiMassettoPendenza(component);
                    massetto.createDataRow();
                    massetto.setDefault();
                    massetto.Piano = piano.Nome;
                    massetto.pendenza = 1.0;
                    // The list is reused across cells, so it must be cleared before each cell's
                    // four corners are added.
                    coordsMassetto.Clear();
                    double pX = coords[0].x + (i - 1) * dx;
                    double pY = coords[0].y + (j - 1) * dy;
                    // The corners run (x, y), (x+dx, y), (x+dx, y+dy), (x, y+dy), which closes the
                    // cell's outline.
                    coordsMassetto.Add(new point3D(pX, pY, 0));
                    coordsMassetto.Add(new point3D(pX + dx, pY, 0));
                    coordsMassetto.Add(new point3D(pX + dx, pY + dy, 0));
                    coordsMassetto.Add(new point3D(pX, pY + dy, 0));

                    // ToArray passes a new array, so clearing the list for the next cell does not
                    // touch the saved coordinates.
                    massetto.saveCoords(0, coordsMassetto.ToArray());
                    component.addNewObject(massetto);
                }
        }

        /// <summary>
        /// Creates a gable roof with two pitches that meet at a ridge running along X at mid-depth.
        /// </summary>
        public static void generaTetto2Falde(csiComponent component, csiPiano piano, point3D[] coords, double hColmo, double lCornicione, double hGronda)
        {
            if (piano == null) return;
            List<point3D> coordsFalda = new List<point3D>();
            double dimX = Math.Abs(coords[1].x - coords[0].x);
            // The overhang is added on both Y sides only; the gable ends along X keep the
            // rectangle's exact width.
            double dimY = Math.Abs(coords[2].y - coords[1].y) + 2 * lCornicione;
            // Example: y from 0 to 6 with lCornicione 0.5 gives dimY 7 and pY -0.5, so the ridge
            // lies at y 3.0 and z = hGronda + hColmo.
            double pX = coords[0].x + 0; double pY = coords[0].y - lCornicione;
            double z = hGronda;
            
            //1a falda
            csiFaldaTetto falda = new csiFaldaTetto(component);
            falda.createDataRow();
            falda.setDefault();
            falda.pendenza = 1;
            falda.Piano = piano.Nome;
            coordsFalda.Clear();
            coordsFalda.Add(new point3D(pX, pY, z));
            coordsFalda.Add(new point3D(pX + dimX, pY, z));
            // The last two corners lie on the ridge line at half of the widened depth, raised by
            // hColmo.
            coordsFalda.Add(new point3D(pX + dimX, pY + dimY / 2, z + hColmo));
            coordsFalda.Add(new point3D(pX, pY + dimY / 2, z + hColmo));
            falda.saveCoords(0, coordsFalda.ToArray());
            component.addNewObject(falda);

            //2a falda
            falda = new csiFaldaTetto(component);
            falda.createDataRow();
            falda.Nome=falda.ID.ToString();
            falda.setDefault();
            falda.pendenza = 1;
            falda.Piano = piano.Nome;
            coordsFalda.Clear();
            // The second pitch starts on the same ridge edge and descends to the far eave at pY +
            // dimY.
            coordsFalda.Add(new point3D(pX, pY + dimY / 2, z + hColmo));
            coordsFalda.Add(new point3D(pX + dimX, pY + dimY / 2, z + hColmo));
            coordsFalda.Add(new point3D(pX + dimX, pY + dimY, z));
            coordsFalda.Add(new point3D(pX, pY + dimY, z));
            falda.saveCoords(0, coordsFalda.ToArray());
            component.addNewObject(falda);
        }

        /// <summary>
        /// Creates a hip roof of four pitches with the overhang applied on all four sides.
        /// </summary>
        public static void generaTetto4Falde(csiComponent component, csiPiano piano, point3D[] coords, double hColmo, double lCornicione, double hGronda)
        {
            if (piano == null) return;
            List<point3D> coordsFalda = new List<point3D>();
            double dimX = Math.Abs(coords[1].x - coords[0].x)+2*lCornicione;
            double dimY = Math.Abs(coords[2].y - coords[1].y) + 2 * lCornicione;
            double pX = coords[0].x - lCornicione; double pY = coords[0].y - lCornicione;
            double z = hGronda;
            // dc is a quarter of the shorter widened side, and the ridge stops dc short of each
            // hip end. Example: dimX 12 and dimY 8 give dc 2, so the ridge runs from pX + 2 to pX
            // + 10.
            double dc = dimY / 4;
            if (dimX < dimY) dc = dimX / 4;

            //1a falda
            csiFaldaTetto falda = new csiFaldaTetto(component);
            falda.createDataRow();
            falda.Nome = falda.ID.ToString();
            falda.setDefault();
            falda.pendenza = 1;
            falda.Piano = piano.Nome;
            coordsFalda.Clear();
            // When X is the longer side or the sides are equal, the ridge runs along X, pitches
            // one and three are trapezoids and two and four are end triangles. Otherwise the ridge
            // runs along Y and the shapes swap. A square with side 8 still takes this branch and
            // gets a ridge of length 4.
            if (dimX >= dimY)
            {
                coordsFalda.Add(new point3D(pX, pY, z));
                coordsFalda.Add(new point3D(pX + dimX, pY, z));
                coordsFalda.Add(new point3D(pX + dimX - dc, pY + dimY / 2, z + hColmo));
                coordsFalda.Add(new point3D(pX + dc, pY + dimY / 2, z + hColmo));
            }
            else
            {
                coordsFalda.Add(new point3D(pX, pY, z));
                coordsFalda.Add(new point3D(pX + dimX, pY, z));
                coordsFalda.Add(new point3D(pX + dimX / 2, pY + dc, z + hColmo));
            }
            falda.saveCoords(0, coordsFalda.ToArray());
            component.addNewObject(falda);

            //2a falda
            falda = new csiFaldaTetto(component);
            falda.createDataRow();
            falda.Nome = falda.ID.ToString();
            falda.setDefault();
            falda.pendenza = 1;
            falda.Piano = piano.Nome;
            coordsFalda.Clear();
            // The second pitch covers the +X end: a triangle to the ridge end when X is longer,
            // otherwise a trapezoid up to the ridge along Y.
            if (dimX >= dimY)
            {
                coordsFalda.Add(new point3D(pX + dimX, pY, z));
                coordsFalda.Add(new point3D(pX + dimX - dc, pY + dimY / 2, z + hColmo));
                coordsFalda.Add(new point3D(pX + dimX, pY + dimY, z));
            }
            else
            {
                coordsFalda.Add(new point3D(pX + dimX, pY, z));
                coordsFalda.Add(new point3D(pX + dimX, pY + dimY, z));
                coordsFalda.Add(new point3D(pX + dimX / 2, pY + dimY - dc, z + hColmo));
                coordsFalda.Add(new point3D(pX + dimX / 2, pY + dc, z + hColmo));
            }
            falda.saveCoords(0, coordsFalda.ToArray());
            component.addNewObject(falda);

            //3a falda
            falda = new csiFaldaTetto(component);
            falda.createDataRow();
            falda.Nome = falda.ID.ToString();
            falda.setDefault();
            falda.pendenza = 1;
            falda.Piano = piano.Nome;
            coordsFalda.Clear();
            // The third pitch covers the far Y side, mirroring the first.
            if (dimX >= dimY)
            {
                coordsFalda.Add(new point3D(pX + dc, pY + dimY / 2, z + hColmo));
                coordsFalda.Add(new point3D(pX + dimX - dc, pY + dimY / 2, z + hColmo));
                coordsFalda.Add(new point3D(pX + dimX, pY + dimY, z));
                coordsFalda.Add(new point3D(pX, pY + dimY, z));
            }
            else
            {
                coordsFalda.Add(new point3D(pX + dimX, pY + dimY, z));
                coordsFalda.Add(new point3D(pX, pY + dimY, z));
                coordsFalda.Add(new point3D(pX + dimX / 2, pY + dimY - dc, z + hColmo));
            }
            falda.saveCoords(0, coordsFalda.ToArray());
            component.addNewObject(falda);

            //4a falda
            falda = new csiFaldaTetto(component);
            falda.createDataRow();
            falda.Nome = falda.ID.ToString();
            falda.setDefault();
            falda.pendenza = 1;
            falda.Piano = piano.Nome;
            coordsFalda.Clear();
            // The fourth pitch covers the -X end, mirroring the second, with its apex at the ridge
            // start pX + dc or pY + dc.
            if (dimX >= dimY)
            {
                coordsFalda.Add(new point3D(pX, pY, z));
                coordsFalda.Add(new point3D(pX + dc, pY + dimY / 2, z + hColmo));
                coordsFalda.Add(new point3D(pX, pY + dimY, z));
            }
            else
            {
                coordsFalda.Add(new point3D(pX, pY, z));
                coordsFalda.Add(new point3D(pX + dimX / 2, pY + dc, z + hColmo));
                coordsFalda.Add(new point3D(pX + dimX / 2, pY + dimY - dc, z + hColmo));
                coordsFalda.Add(new point3D(pX, pY + dimY, z));
            }
            falda.saveCoords(0, coordsFalda.ToArray());
            component.addNewObject(falda);
        }
    }
}
