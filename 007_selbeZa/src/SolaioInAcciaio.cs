/*
 * Builds structural checks for a steel floor, span by span. getSez wraps the span's profile in a
 * section, the getProgVerifiche methods list the abscissas to check, and the getVerifica methods
 * choose a check type from the abscissa. Span indices t are 1-based and are read as tratti[t - 1].
 */
namespace selbeZa {
  public class SolaioInAcciaio: Solaio {
    public csiParameter.ParametersList Acciaio;
    public SolaioInAcciaio(bool bLog) : base(bLog) {
    }
    /// <summary>
    /// Returns a section named after the span's profile, or null when the span has no profile.
    /// </summary>
    public sezStruct getSez(int t, double x) {
      if (tratti[t - 1].profilato != null) {
        var ss = new sezStructProfilato(tratti[t - 1].profilato.getNome(),
            tratti[t - 1].profilato);
        return ss;
      }
      return null;
    }
    /// <summary>
    /// The abscissas are the span start, the position returned by getZmaxTratto, and the span end;
    /// with L = 4 and that position at 2, the result is {0, 2, 4}.
    /// </summary>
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
      // These are exact double comparisons, so x should be one of the values returned by
      // getProgVerificheSLU. At either end a kN check is built from getT1 or getT2; any other
      // point gets a kNm check from getM12.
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
      if (x == tratti[t - 1].L / 2) {
        vv = new verStruct[1];
      }
      return vv;
    }
    public verStruct getVerificaFUOCO(int t, double x, double xr, double yr) {
      verStruct vs = null;
      var ss = (sezStructRett)getSez(t, x);
      ss.B -= xr;
      ss.H -= yr;
      // The same end-versus-interior choice as the SLU check applies here, made on the reduced
      // section.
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
