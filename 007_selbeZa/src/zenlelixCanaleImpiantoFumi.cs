/*
 * Describes a flow segment with type code 586 whose results are shown separately for a fumi stream
 * and an aria stream, chosen by its Tipo. Roughness and insulation thickness come from parameters
 * of the assigned tipologia on every read, while the other values come from named variables, most
 * of them results without setters. checkOrigini and checkRecapiti fill the candidate endpoint
 * lists from the same type codes that getTipiOrigine and getTipiRecapito return, and the recapito
 * code is the type code of csiCondottoImpiantoFumi. Verification always reports OK and the
 * impianto property lookup always yields 0.
 */
using selbeZa;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa {

public class csiCanaleImpiantoFumi : csiFlowSegment
{
    /// <summary>
    /// Category labels for the Category attributes below, so geometry, fumi and aria properties
    /// appear in separate groups.
    /// </summary>
    private const string catGenerale = "A) Generale";
    private const string catGeometria = "C) Geometria";
    private const string catFumi = "R.1) Fumi";
    private const string catAria = "R.2) Aria";

    #region Propriety

    /// <summary>
    /// scabrezza della tubazione
    /// </summary>
    [selbeZa.SdMAttribute(UnitaMisura.uSdM.mm, UnitaMisura.uSdM.mm)]
    [System.ComponentModel.DisplayName("Rugosità")]
    [System.ComponentModel.Description("Rugosità della tubazione")]
    [System.ComponentModel.Category(catGeometria)]
    public double K {
        get {
            // Read from the "Kcw" parameter of the current tipologia on every access and passed
            // through setVarD under the name "K", whose return value is the result. There is no
            // setter, so the roughness changes only through the tipologia. If getTipologia()
            // returns null, the Nome access throws NullReferenceException.
            return setVarD("K", component.getTipologiaParameter(getTipologia().Nome, "Kcw", 1, true));
        }
    }

    [selbeZa.SdMAttribute(UnitaMisura.uSdM.mm, UnitaMisura.uSdM.mm)]
    [System.ComponentModel.DisplayName("Spessore dell'isolante")]
    [System.ComponentModel.Description("Spessore dell'isolante termico")]
    [System.ComponentModel.Category(catGeometria)]
    public double iso_spess {
        get {
            // Same pattern as K, using the tipologia parameter "iso-spess" stored as "iso_spess",
            // with 0 instead of 1 as the third argument.
            return setVarD("iso_spess", component.getTipologiaParameter(getTipologia().Nome, "iso-spess", 0, true));
        }
    }

    [System.ComponentModel.DisplayName("Accidentalità")]
    [System.ComponentModel.Description("Valore della accidentalità lungo il canale")]
    [System.ComponentModel.Category(catGeometria)]
    public double kconcV {
        // Plain stored value under "kconcV", and editable, unlike K and iso_spess.
        get { return getVarD("kconcV"); }
        set { setVar("kconcV", value); }
    }

    /// <summary>
    /// Dislivello per il calcolo (anche negativo)
    /// </summary>
    [selbeZa.SdMAttribute(UnitaMisura.uSdM.m, UnitaMisura.uSdM.m)]
    [System.ComponentModel.DisplayName("Dislivello")]
    [System.ComponentModel.Description("Dislivello di calcolo")]
    [System.ComponentModel.Category(catGeometria)]
    public double DH {
        // Stored under "DH". Negative values are allowed, and neither accessor checks the range.
        get { return getVarD("DH"); }
        set { setVar("DH", value); }
    }

    #region fumi

    [selbeZa.SdMAttribute(UnitaMisura.uSdM.m_sec, UnitaMisura.uSdM.m_sec)]
    [System.ComponentModel.DisplayName("Velocità")]
    [System.ComponentModel.Description("Velocità")]
    [System.ComponentModel.Category(catFumi)]
    [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double V_fumi {
        get {
            // The variable read here is named "V", not "V_fumi", while the aria counterpart reads
            // "V_aria", so whatever stores this result must use "V".
            return getVarD("V");
        }
    }

    [System.ComponentModel.DisplayName("Temperatura ingresso")]
    [selbeZa.SdMAttribute(UnitaMisura.uSdM.gradoc, UnitaMisura.uSdM.gradoc)]
    [System.ComponentModel.Description("Temperatura ingresso del fluido nella diramazione")]
    [System.ComponentModel.Category(catFumi)]
    [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Ti_fumi {
        // The fumi temperatures are read-only here and return whatever the calculation stored
        // under these variable names.
        get { return getVarD("Ti_fumi"); }
    }

    [System.ComponentModel.DisplayName("Temperatura media")]
    [selbeZa.SdMAttribute(UnitaMisura.uSdM.gradoc, UnitaMisura.uSdM.gradoc)]
    [System.ComponentModel.Description("Temperatura media del fluido nella diramazione")]
    [System.ComponentModel.Category(catFumi)]
    [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double T_fumi {
        get { return getVarD("T_fumi"); }
    }

    [System.ComponentModel.DisplayName("Temperatura uscita")]
    [selbeZa.SdMAttribute(UnitaMisura.uSdM.gradoc, UnitaMisura.uSdM.gradoc)]
    [System.ComponentModel.Description("Temperatura uscita del fluido nella diramazione")]
    [System.ComponentModel.Category(catFumi)]
    [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Tu_fumi {
        get { return getVarD("Tu_fumi"); }
    }

    #endregion

    #region aria

    [selbeZa.SdMAttribute(UnitaMisura.uSdM.m_sec, UnitaMisura.uSdM.m_sec)]
    [System.ComponentModel.DisplayName("Velocità")]
    [System.ComponentModel.Description("Velocità")]
    [System.ComponentModel.Category(catAria)]
    [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double V_aria {
        get {
            return getVarD("V_aria");
        }
    }

    [System.ComponentModel.DisplayName("Temperatura ingresso")]
    [selbeZa.SdMAttribute(UnitaMisura.uSdM.gradoc, UnitaMisura.uSdM.gradoc)]
    [System.ComponentModel.Description("Temperatura ingresso del fluido nella diramazione")]
    [System.ComponentModel.Category(catAria)]
    [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Ti_aria {
        get { return getVarD("Ti_aria"); }
    }

    [System.ComponentModel.DisplayName("Temperatura media")]
    [selbeZa.SdMAttribute(UnitaMisura.uSdM.gradoc, UnitaMisura.uSdM.gradoc)]
    [System.ComponentModel.Description("Temperatura media del fluido nella diramazione")]
    [System.ComponentModel.Category(catAria)]
    [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double T_aria {
        get { return getVarD("T_aria"); }
    }

    [System.ComponentModel.DisplayName("Temperatura uscita")]
    [selbeZa.SdMAttribute(UnitaMisura.uSdM.gradoc, UnitaMisura.uSdM.gradoc)]
    [System.ComponentModel.Description("Temperatura uscita del fluido nella diramazione")]
    [System.ComponentModel.Category(catAria)]
    [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Tu_aria {
        get { return getVarD("Tu_aria"); }
    }

    #endregion

    #endregion

    #region Implementation

    public csiCanaleImpiantoFumi(csiComponent component) : base(component) { }

    /// <summary>
    /// Only the constructors that take an index run init, which sets the tipo list.
    /// </summary>
    public csiCanaleImpiantoFumi(csiComponent component, int index) : base(component, index) {
        init();
    }

    public csiCanaleImpiantoFumi(csiComponent component, int index, bool bInit) : base(component, index) {
        init();
    }

    public override void init() {
        base.init();
        // Assigns a static field on csiDistributionFlowElement, so the tipo choice list is shared
        // by every class that reads it. csiCondottoImpiantoFumi.init assigns the same three
        // entries.
        csiDistributionFlowElement._ListofTipo = new string[] { "fumo", "aria", "coassiale" };
    }

    public override void setDefault() {
        base.setDefault();
    }

    public override string objectName()
    {
        return "CanaleImpiantoFumi";
    }

    public override string objectListName()
    {
        return "CanaleImpiantoFumi";
    }

    public override int csiType()
    {
        // Type code of this class. getTipiOrigine, getTipiRecapito and component.getObjects
        // identify kinds of objects by such codes.
        return 586;
    }

    public override string getLinkName()
    {
        // Builds the reference string that appears in origin and recapito lists, for example
        // "CanaleImpiantoFumi.C1" for Nome "C1".
        return objectName() + "." + Nome;
    }

    public override string getTooltip(csiDrawMode mode) {
        string tp;
        tp = "Canale " + Nome;
        tp += "\r\n" + Tipologia;
        tp += "\r\n" + Origine + "-->" + Recapito;
        tp += "\r\nL=" + lunghezza_calc.ToString("0.##") + " m";
        // Tipo is tested by case-sensitive substring. "fumo" shows only the fumi line, "aria"
        // shows only the aria line, and "coassiale" contains neither word, so both lines appear.
        if (!Tipo.Contains("aria"))
        {
            tp += "\r\nFumi: Ti=" + Ti_fumi.ToString("0.##") + " Tmedia=" + T_fumi.ToString("0.##") + " Tu=" + Tu_fumi.ToString("0.##");
        }
        if (!Tipo.Contains("fumo"))
        {
            tp += "\r\nAria: Ti=" + Ti_aria.ToString("0.##") + " Tmedia=" + T_aria.ToString("0.##") + " Tu=" + Tu_aria.ToString("0.##");
        }
        return tp;
    }

    public override csiCheck getCheck(csiObject.checkMode mode) {
        return base.getCheck(mode);
    }

    public override void copyFrom(csiObject csiObj) {
        base.copyFrom(csiObj);
        var U = (csiCanaleImpiantoFumi)csiObj;
    }

    public override List<int> getTipiOrigine() {
        var S = new List<int>();
        // Allowed origin type codes. checkOrigini queries these same two codes, so the two methods
        // must change together.
        S.Add(542);
        S.Add(587);
        return S;
    }

    public override List<int> getTipiRecapito() {
        var S = new List<int>();
        // Only objects of type 585, the csiCondottoImpiantoFumi code, may be the recapito, and
        // checkRecapiti queries the same code.
        S.Add(585);
        return S;
    }

    public override List<int> getTipoElementiInterni() {
        var S = new List<int>();
        return S;
    }

    public override void checkOrigini() {
        csiPiano P = (csiPiano)getObjPiano();
        if (P != null) {
            string pn = P.Nome;
        }
        csiObject[] oggetti = null;
        List<string> S = new List<string>();
        // The placeholder entry is always first. Link names of type 542 objects follow it, and
        // then those of type 587.
        S.Add("(non assegnato)");
        oggetti = component.getObjects(542);
        // A null result from getObjects skips that type and leaves the rest of the list as built
        // so far.
        if (!Object.Equals(oggetti, null)) {
            // Every object of type 542 or 587 must be a csiProduct, or this foreach cast
            // throws InvalidCastException.
            foreach (csiProduct PF in oggetti) {
                S.Add(PF.getLinkName());
            }
        }
        oggetti = component.getObjects(587);
        if (!Object.Equals(oggetti, null)) {
            foreach (csiProduct PF in oggetti) {
                S.Add(PF.getLinkName());
            }
        }
        // Replaces the whole origin list on each call, so with no matching objects it holds only
        // the placeholder.
        _ListofOrigini = S.ToArray();
    }

    public override void checkRecapiti() {
        csiPiano P = (csiPiano)getObjPiano();
        if (P != null) {
            string pn = P.Nome;
        }
        csiObject[] oggetti = null;
        List<string> S = new List<string>();
        S.Add("(non assegnato)");
        oggetti = component.getObjects(585);
        if (!Object.Equals(oggetti, null)) {
            foreach (csiProduct PF in oggetti) {
                S.Add(PF.getLinkName());
            }
        }
        // Same rebuild as the origin list: the placeholder, followed by the link names of all type
        // 585 objects.
        _ListofRecapiti = S.ToArray();
    }

    public override void initResult() {
    }

    public override double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end) {
        return 0;
    }

    public override csiObject getImpianto() {
        // Returns the component's object of type 822 at index 1, found without using this
        // segment's own Origine or Recapito.
        return component.getObject(822, 1);
    }

    public override csiVerifica getVerifica(int mode) {
        return csiVerifica.getTrue("OK");
    }

    public void OnChangeTipo() {
    }

    public override csiActionCommand checkActionCommand(csiActionCommand ac) {
        // For cmd 1 in mode 0 the columns are fixed to these five names, and every other command
        // passes through unchanged.
        if (ac.cmd == 1 && ac.mode == 0) ac.columns = "Nome;Tipologia;Stile;Origine;Recapito";
        return ac;
    }

    #endregion

}

}
