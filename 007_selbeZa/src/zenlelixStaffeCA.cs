/*
 * Models stirrups (diameter, number of legs, spacing, area) kept in one csiObject variable as the
 * string "diametro;nbracci;passo;area". The constructor parses the initial string, and each
 * property setter updates the fields and writes the string back through save. Area is computed
 * from diameter and legs unless it is set directly.
 */
using System;

namespace selbeZa
{
   public class csiStaffeCA
   {
      public bool bROArea;
      public csiObject csiObj;
      public string varname;
      public int _diametro;
      public int _nbracci;
      public int _passo;
      double _area;

      public csiStaffeCA(csiObject csiObj, string varname, string initvalue, bool bROArea)
      {
         this.csiObj = csiObj;
         this.varname = varname;
         _diametro = 8;
         _nbracci = 2;
         _passo = 20;
         _area = 0;
         this.bROArea = bROArea;

         // An empty or "0" value keeps the defaults of diameter 8, 2 legs and spacing 20.
         if (!(initvalue.Equals("") || initvalue.Equals("0")))
            split(initvalue);

         calcAf(_diametro);
      }

      public void split(string sstaffe)
      {
         if (sstaffe.Equals(""))
            return;

         // Fields are filled by position; missing trailing fields keep their current values.
         // Non-numeric text makes Convert throw.
         string[] vals = sstaffe.Split(new char[] { ';' });
         if (!object.Equals(vals, null))
         {
            if (vals.Length > 0)
               _diametro = Convert.ToInt16(vals[0]);
            if (vals.Length > 1)
               _nbracci = Convert.ToInt16(vals[1]);
            if (vals.Length > 2)
               _passo = Convert.ToInt16(vals[2]);
            if (vals.Length > 3)
               _area = Convert.ToDouble(vals[3]);
         }

         // A positive diameter recomputes the area, overriding any fourth field; with diameter 0
         // the parsed area is kept.
         if (_diametro > 0)
            calcAf(_diametro);
      }

      public void calcAf(int d)
      {
         // Example: d=8, 2 legs: 2·π·64/4 = 100.53, /100 = 1.0053, rounded to 1.01.
         double a = _nbracci * Math.PI * Math.Pow(d, 2) / 4 / 100;
         _area = Math.Round(a, 2);
      }

      public override string ToString()
      {
         // Gives e.g. "f8/20 2 bracci"; when diameter is 0 the area is shown in its place.
         if (_diametro > 0)
            return "f" + _diametro.ToString() + "/" + _passo.ToString() + " " + _nbracci.ToString() + " bracci";
         else
            return _area.ToString() + "/" + _passo.ToString() + " " + _nbracci.ToString() + " bracci";
      }

      public void save()
      {
         csiObj.setVar(varname, _diametro.ToString() + ";" + _nbracci.ToString() + ";" + _passo.ToString() + ";" + _area.ToString());
      }

      #region properties
      public int diametro
      {
         get { return _diametro; }
         set { calcAf(value); _diametro = value; save(); }
      }

      public int nbracci
      {
         get { return _nbracci; }
         set { _nbracci = value; if (_diametro > 0) calcAf(_diametro); save(); }
      }

      public int passo
      {
         get { return _passo; }
         set { _passo = value; save(); }
      }

      public double area
      {
         get { return Math.Round(_area, 2); }
         // Ignored when bROArea is true. Otherwise it zeroes diameter and legs, so a later nbracci
         // change no longer recomputes the area.
         set { if (!bROArea) { _area = value; _diametro = 0; _nbracci = 0; save(); } }
      }
      #endregion
   }
}
