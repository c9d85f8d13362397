/*
 * Writes the territory points and counts of constraint segments from polygonal lines into
 * punti.poly in the component's temp folder, then reads triangles from punti.ele in the same
 * folder and adds each one through csiTriangoloTopografico.add. Progress is reported through
 * executeProcess and executeProcessLabel. The same _points list supplies the coordinates written
 * and the vertices looked up when reading, so the vertex indices in the .ele file refer to
 * positions in that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using selbeZa;
using csiPatch;


namespace selbeZa
{
   public class csiTriangolazione
   {
      private csiComponent component;
      public csiTriangolazione(csiComponent component)
      {
         this.component = component;
      }

      public bool calc(string filter)
      {
         component.executeProcess = 0;
         component.executeProcessLabel = "";
         string _fileP = component.getTempPath() + "punti.poly";
         string _fileT = component.getTempPath() + "punti.ele";
         // Removes any .ele left from an earlier run; File.Delete does not throw when the file is
         // absent.
         File.Delete(_fileT);

         StreamWriter _file = null;
         csiObject[] _poligonali = null;
         List<point3D> _points = new List<point3D>();

         component.executeProcessLabel = "Creazione punti...";

         component.getObjects(523);
         // legge tutti i punti
         component.getObjects(611);
         _poligonali = component.getObjects(524);
         // Points are copied from the static csiTerritorio.points after the getObjects calls
         // above.
         _points.AddRange(csiTerritorio.points);

         // Three points are the minimum for a triangle; with fewer, a message is shown and nothing
         // is written.
         if (_points.Count < 3)
         {
            csiActionCommand.ShowMessage(component, this, "Impossibile eseguire la triangolazione");
            return false;
         }

         // scrive il file poly di input
         _file = new StreamWriter(_fileP);
         if (!object.Equals(_file, null)) {
            _file.WriteLine(_points.Count.ToString() + " 2 1 0");
            for (var i = 1; i <= _points.Count; i++)
            {
               // Each point line holds a 1-based index and x, y at four decimals, e.g. "1 12.5000
               // 3.2500".
               _file.WriteLine(i.ToString() + " " + _points[i - 1].x.ToString("0.0000") + " " + _points[i - 1].y.ToString("0.0000"));
            }
            //Lista di poligonali di supporto vincolanti

            int _segmenti = 0;
            int _contorni = 0;
            if (!object.Equals(_poligonali, null))
            {
               for (var i = 1; i <= _poligonali.Length; i++)
               {
                  // Every object returned by getObjects(524) must be a
                  // csiPoligonaleTopografica, or the cast throws.
                  csiPoligonaleTopografica _poligonale = (csiPoligonaleTopografica)_poligonali[i - 1];
                  _poligonale.coords = _poligonale.loadCoords(0);
                  // An open line with n vertices has n-1 segments and a closed one has n; for
                  // example an open line of 4 vertices plus a closed one of 4 gives 3 + 4 = 7
                  // segments and 1 contour.
                  _segmenti += _poligonale.coords.Length;
                  if (!_poligonale.Chiusa)
                  {
                     _segmenti--;
                  }
                  else
                  {
                     _contorni++;
                  }
               }
            }

            if (_segmenti > 0)
            {
               _file.WriteLine(_segmenti);
               _segmenti = 1;
               for (var i = 1; i <= _poligonali.Length; i++)
               {
                  csiPoligonaleTopografica _poligonale = (csiPoligonaleTopografica)_poligonali[i - 1];
               }
            }
            else
            {
               // scrive dei segmenti vuoti
               _file.WriteLine("0");

            }
            if (_contorni > 0)
            {
               _file.WriteLine(_contorni); _contorni = 1;
               for (var i = 1; i <= _poligonali.Length; i++)
               {
                  csiPoligonaleTopografica _poligonale = (csiPoligonaleTopografica)_poligonali[i - 1];
               }
            }
            else
            {
               // scrive dei segmenti vuoti
               _file.WriteLine("0");
            }
            _file.Close();
         }

         component.executeProcessLabel = "Elaborazione...";
         component.executeProcessLabel = "Scrittura mesh...";
         component.executeProcessLabel = "Lettura mesh...";
         component.clearData(500);

         // legge il file generato
         StreamReader _reader = new StreamReader(_fileT);
         if (!object.Equals(_reader, null))
         {
            // The first token of the header is the triangle count n; each of the next n lines
            // needs at least four fields.
            string[] _pars = _reader.ReadLine().Split(' ');
            if (object.Equals(_pars, null) || _pars.Length < 1)
            {
               _reader.Close();
               return false;
            }
            int _n = Convert.ToInt32(_pars[0]);
            for (var i = 1; i <= _n; i++)
            {
               _pars = _reader.ReadLine().Split(' ');
               if (object.Equals(_pars, null) || _pars.Length < 4)
               {
                  _reader.Close();
                  return false;
               }
               int _a = Convert.ToInt32(_pars[1]);
               int _b = Convert.ToInt32(_pars[2]);
               int _c = Convert.ToInt32(_pars[3]);
               // Fields 1 to 3 index _points directly, so the line "1 0 1 2" builds a triangle
               // from _points[0], _points[1] and _points[2].
               csiTriangoloTopografico.add(component, new point3D(_points[_a]), new point3D(_points[_b]), new point3D(_points[_c]), "");
            }
            _reader.Close();
         }
         return false;
      }
   }
}
