/*
 * Builds structural checks for a timber floor, span by span, on a rectangular section made from
 * each span's Lt and H. The getProgVerifiche methods give the abscissas, and the getVerifica
 * methods choose a check from the abscissa. Span indices t are 1-based.
 */
namespace selbeZa {
  public class SolaioInLegno: Solaio {
    public csiParameter.ParametersList Legno;
    public SolaioInLegno(bool bLog) : base(bLog) {
    }
    /// <summary>
    /// Both dimensions are multiplied by 100, so Lt = 0.2 and H = 0.3 give a 20 by 30 rectangle
    /// named "R".
    /// </summary>
    public sezStruct getSez(int t, double x) {
      var ss = new sezStructRett("R",
          tratti[t - 1].Lt * 100,
          tratti[t - 1].H * 100);
      return ss;
    }
    public override double[] getProgVerificheSLU(int t) {
      var lunghezzaTratto = tratti[t - 1].L;
      var sezTratto = getZmaxTratto(t);
      return new double[] { 0.0, sezTratto, lunghezzaTratto };
    }
    public override double[] getProgVerificheSLE(int t) {
      var sezTratto = getZmaxTratto(t);
      return new double[] { sezTratto };
    }
    public override double[] getProgVerificheFUOCO(int t) {
      var lunghezzaTratto = tratti[t - 1].L;
      var sezTratto = getZmaxTratto(t);
      return new double[] { 0.0, sezTratto, lunghezzaTratto };
    }
    public verStruct getVerificaSLU(int t, double x) {
      verStruct vs = null;
      var ss = getSez(t, x);
      // At x exactly 0 or exactly L a kN check is built from getT1 or getT2; any other x gets a
      // kNm check from getM12.
      if (x == 0) {
        vs = verStruct.createVerSLU_T(ss,
            uSdM.kN,
            getT1(t));
      } else if (x == tratti[t - 1].L) {
        vs = verStruct.createVerSLU_T(ss,
          uSdM.kN,
          getT2(t));
      } else {
        vs = verStruct.createVerSLU_My(ss,
            uSdM.kNm,
            getM12(t));
      }
      return vs;
    }
    public verStruct[] getVerificaSLE(int t, double x) {
      var ss = getSez(t, x);
      verStruct[] vv = null;
      // Only the exact midspan abscissa yields a one-element array; any other x returns null.
      if (x == tratti[t - 1].L / 2) {
        vv = new verStruct[1];
      }
      return vv;
    }
    public verStruct getVerificaFUOCO(int t, double x, double xr, double yr) {
      verStruct vs = null;
      // getSez builds a new rectangle on every call, so trimming xr and yr here leaves the span
      // data unchanged. With B = 20 and xr = 2, the fire check uses B = 18.
      var ss = (sezStructRett)getSez(t, x);
      ss.B -= xr;
      ss.H -= yr;
      if (x == 0) {
        vs = verStruct.createVerSLU_T(ss,
            uSdM.kN,
            getT1(t));
      } else if (x == tratti[t - 1].L) {
        vs = verStruct.createVerSLU_T(ss,
          uSdM.kN,
          getT2(t));
      } else {
        vs = verStruct.createVerSLU_My(ss,
            uSdM.kNm,
            getM12(t));
      }
      return vs;
    }
  }
}
