/*
 * Describes a vertical duct with type code 585, which is the only type a csiCanaleImpiantoFumi
 * accepts as recapito. Its fumi temperatures and velocity are read as arrays, and the tooltip
 * pairs each entry with the Nome of an object of type 400, ending with a "Tetto" row. Roughness
 * and insulation come from the assigned tipologia, and the results are read-only named variables.
 * addToSchema creates a new duct and lays out its coordinates from the "quota_pc" values of the
 * type 400 objects. Origine and Recapito are hidden, verify mode always passes, and an extra
 * command opens the tipologia parameters.
 */
using selbeZa;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa {

public class csiCondottoImpiantoFumi : csiFlowSegment
{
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
            // through setVarD as "K". A null tipologia makes the Nome access throw
            // NullReferenceException.
            return setVarD("K", component.getTipologiaParameter(getTipologia().Nome, "Kcw", 1, true));
        }
    }

    [selbeZa.SdMAttribute(UnitaMisura.uSdM.mm, UnitaMisura.uSdM.mm)]
    [System.ComponentModel.DisplayName("Spessore dell'isolante")]
    [System.ComponentModel.Description("Spessore dell'isolante termico")]
    [System.ComponentModel.Category(catGeometria)]
    public double iso_spess {
        get {
            // Same as K, but from the parameter "iso-spess" and with 0 as the third argument.
            return setVarD("iso_spess", component.getTipologiaParameter(getTipologia().Nome, "iso-spess", 0, true));
        }
    }

    [System.ComponentModel.DisplayName("Accidentalità")]
    [System.ComponentModel.Description("Valore della accidentalità lungo il canale")]
    [System.ComponentModel.Category(catGeometria)]
    public double kconcV {
        get { return getVarD("kconcV"); }
        set { setVar("kconcV", value); }
    }

    #region fumi

    [selbeZa.SdMAttribute(UnitaMisura.uSdM.gradoc, UnitaMisura.uSdM.gradoc)]
    [System.ComponentModel.DisplayName("Temperatura media")]
    [System.ComponentModel.Description("Temperatura")]
    [System.ComponentModel.Category(catFumi)]
    public double[] T_fumi {
        // Array results read with getVarDA. They may be null, which getTooltip checks before
        // indexing, and their lengths need not match.
        get { return getVarDA("T_fumi"); }
    }

    [selbeZa.SdMAttribute(UnitaMisura.uSdM.gradoc, UnitaMisura.uSdM.gradoc)]
    [System.ComponentModel.DisplayName("Temperatura ingresso")]
    [System.ComponentModel.Description("Temperatura di ingresso")]
    [System.ComponentModel.Category(catFumi)]
    public double[] Ti_fumi {
        get { return getVarDA("Ti_fumi"); }
    }

    [selbeZa.SdMAttribute(UnitaMisura.uSdM.gradoc, UnitaMisura.uSdM.gradoc)]
    [System.ComponentModel.DisplayName("Temperatura uscita")]
    [System.ComponentModel.Description("Temperatura di uscita")]
    [System.ComponentModel.Category(catFumi)]
    public double[] Tu_fumi {
        get { return getVarDA("Tu_fumi"); }
    }

    /// <summary>
    /// Temperatura parete tubazione
    /// </summary>
    [selbeZa.SdMAttribute(UnitaMisura.uSdM.gradoc, UnitaMisura.uSdM.gradoc)]
    [System.ComponentModel.DisplayName("Temperatura parete interna")]
    [System.ComponentModel.Description("Temperatura della parete interna")]
    [System.ComponentModel.Category(catFumi)]
    [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Tiob_fumi {
        // A single value, unlike the temperature arrays above it.
        get { return getVarD("Tiob_fumi"); }
    }

    [selbeZa.SdMAttribute(UnitaMisura.uSdM.m_sec, UnitaMisura.uSdM.m_sec)]
    [System.ComponentModel.DisplayName("Velocità")]
    [System.ComponentModel.Description("Velocità")]
    [System.ComponentModel.Category(catFumi)]
    public double[] V_fumi {
        get {
            // The fumi velocity is an array, while V_aria is a single value.
            return getVarDA("V_fumi");
        }
    }

    [selbeZa.SdMAttribute(UnitaMisura.uSdM.kPa, UnitaMisura.uSdM.kPa)]
    [System.ComponentModel.DisplayName("Perdita di carico a metro")]
    [System.ComponentModel.Description("Perdita di carico totale a metro nella montante")]
    [System.ComponentModel.Category(catFumi)]
    [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double DH_m_fumi {
        get {
            return getVarD("DH_m_fumi");
        }
    }

    [selbeZa.SdMAttribute(UnitaMisura.uSdM.kPa, UnitaMisura.uSdM.kPa)]
    [System.ComponentModel.DisplayName("Perdita di carico")]
    [System.ComponentModel.Description("Perdita di carico totale nella montante")]
    [System.ComponentModel.Category(catFumi)]
    [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double DH_fumi {
        get {
            // Stored under "H_fumi", not "DH_fumi", while the per-metre value keeps the name
            // "DH_m_fumi".
            return getVarD("H_fumi");
        }
    }

    #endregion

    #region aria

    [selbeZa.SdMAttribute(UnitaMisura.uSdM.gradoc, UnitaMisura.uSdM.gradoc)]
    [System.ComponentModel.DisplayName("Temperatura media")]
    [System.ComponentModel.Description("Temperatura")]
    [System.ComponentModel.Category(catAria)]
    public double[] T_aria {
        get { return getVarDA("T_aria"); }
    }

    [selbeZa.SdMAttribute(UnitaMisura.uSdM.gradoc, UnitaMisura.uSdM.gradoc)]
    [System.ComponentModel.DisplayName("Temperatura ingresso")]
    [System.ComponentModel.Description("Temperatura di ingresso")]
    [System.ComponentModel.Category(catAria)]
    public double[] Ti_aria {
        get { return getVarDA("Ti_aria"); }
    }

    [selbeZa.SdMAttribute(UnitaMisura.uSdM.gradoc, UnitaMisura.uSdM.gradoc)]
    [System.ComponentModel.DisplayName("Temperatura uscita")]
    [System.ComponentModel.Description("Temperatura di uscita")]
    [System.ComponentModel.Category(catAria)]
    public double[] Tu_aria {
        get { return getVarDA("Tu_aria"); }
    }

    /// <summary>
    /// Temperatura parete tubazione
    /// </summary>
    [selbeZa.SdMAttribute(UnitaMisura.uSdM.gradoc, UnitaMisura.uSdM.gradoc)]
    [System.ComponentModel.DisplayName("Temperatura parete interna")]
    [System.ComponentModel.Description("Temperatura della parete interna")]
    [System.ComponentModel.Category(catAria)]
    [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Tiob_aria {
        get { return getVarD("Tiob_aria"); }
    }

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

    [selbeZa.SdMAttribute(UnitaMisura.uSdM.kPa, UnitaMisura.uSdM.kPa)]
    [System.ComponentModel.DisplayName("Perdita di carico a metro")]
    [System.ComponentModel.Description("Perdita di carico totale a metro nella montante")]
    [System.ComponentModel.Category(catAria)]
    [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double DH_m_aria {
        get {
            return getVarD("DH_m_aria");
        }
    }

    [selbeZa.SdMAttribute(UnitaMisura.uSdM.kPa, UnitaMisura.uSdM.kPa)]
    [System.ComponentModel.DisplayName("Perdita di carico")]
    [System.ComponentModel.Description("Perdita di carico totale nella montante")]
    [System.ComponentModel.Category(catAria)]
    [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double DH_aria {
        get {
            // Stored under "H_aria", matching the fumi naming.
            return getVarD("H_aria");
        }
    }
    #endregion

    #endregion

    #region Implementation

    public csiCondottoImpiantoFumi(csiComponent component) : base(component) { }

    public csiCondottoImpiantoFumi(csiComponent component, int index) : base(component, index) {
    }

    public csiCondottoImpiantoFumi(csiComponent component, int index, bool bInit) : base(component, index) {
        init();
    }

    public override void init() {
        base.init();
        // Sets the same shared static tipo list as csiCanaleImpiantoFumi.init.
        csiDistributionFlowElement._ListofTipo = new string[] { "fumo", "aria", "coassiale" };
    }

    public override void setDefault() {
        base.setDefault();
        // Runs after base.setDefault, so the generated name for type 585 replaces any default
        // name. addToSchema overrides it only when it is given a non-empty name.
        Nome = component.getNextName(csiType(), "");
    }

    public override string objectName() {
        return "CondottoImpiantoFumi";
    }

    public override string objectListName() {
        return "CondottiImpiantoFumi";
    }

    public override int csiType() {
        return 585;
    }

    public override int getIcon(int mode) {
        return 1024;
    }

    public override string[] getHideProperties() {
        // Starts from the base list so inherited hidden properties stay hidden, then adds Origine
        // and Recapito.
        var S = new List<string>(base.getHideProperties());
        S.Add("Origine");
        S.Add("Recapito");
        return S.ToArray();
    }

    public override string getTooltip(csiDrawMode mode) {
        // Objects of type 400 are fetched with "quota_pc" as the last argument, and the rows below
        // are labelled from their Nome in the returned order. If none come back, the tooltip ends
        // after the length line.
        var P = component.getObjectsFS(400, "", "quota_pc");
        string tp;
        tp = "Camino " + Nome;
        tp += "\r\n" + Tipologia;
        tp += "\r\nL=" + lunghezza_calc.ToString("0.##") + " m";
        if (P != null && P.Length > 0) {

            // Same substring rule as csiCanaleImpiantoFumi: "coassiale" contains neither "aria"
            // nor "fumo", so both sections appear.
            if (!Tipo.Contains("aria")) {
                tp += "\r\nFumi";
                // If any of the three arrays is null, the "Fumi" heading is still added but no
                // rows follow it.
                if (!object.Equals(T_fumi, null) && !object.Equals(Ti_fumi, null) && !object.Equals(Tu_fumi, null))
                    for (int j = 1; j <= ExtMath.Min(new int[] { Ti_fumi.Length, T_fumi.Length, Tu_fumi.Length, P.Length + 1 }); j++) {
                        string VV = "Tetto";
                        // j counts from 1, so P and the arrays are indexed with j - 1. Only j =
                        // P.Length + 1 keeps the "Tetto" label.
                        if (j <= P.Length) VV = P[j - 1].getVarS("Nome");
                        tp += "\r\n" + VV + ": Ti=" + Ti_fumi[j - 1].ToString("0.##") + " Tmedia=" + T_fumi[j - 1].ToString("0.##") + " Tu=" + Tu_fumi[j - 1].ToString("0.##");
                    }
            }

            if (!Tipo.Contains("fumo")) {
                tp += "\r\nAria";
                // Same limits and labelling as the fumi block, applied to the aria arrays.
                if (!object.Equals(T_aria, null) && !object.Equals(Ti_aria, null) && !object.Equals(Tu_aria, null))
                    for (int j = 1; j <= ExtMath.Min(new int[] { Ti_aria.Length, T_aria.Length, Tu_aria.Length, P.Length + 1 }); j++) {
                        string VV = "Tetto";
                        if (j <= P.Length) VV = P[j - 1].getVarS("Nome");
                        tp += "\r\n" + VV + ": Ti=" + Ti_aria[j - 1].ToString("0.##") + " Tmedia=" + T_aria[j - 1].ToString("0.##") + " Tu=" + Tu_aria[j - 1].ToString("0.##");
                    }
            }
        }

        return tp;
    }

    public override csiCheck getCheck(csiObject.checkMode mode) {
        // Verify mode always passes without calling the base check, and other modes delegate to
        // it.
        if (mode != csiObject.checkMode.verify) return base.getCheck(mode);
        return csiCheck.getTrue();
    }

    public override void copyFrom(csiObject csiObj) {
        base.copyFrom(csiObj);
    }

    public override bool IsVertical() {
        return true;
    }

    public static csiCondottoImpiantoFumi addToSchema(csiComponent component, string Nome) {
        // Takes the component's type 585 object at index 0, then creates its data row and applies
        // defaults before any value is set. The cast throws InvalidCastException if that object is
        // not a csiCondottoImpiantoFumi.
        var rt = (csiCondottoImpiantoFumi)component.getObject(585, 0);
        rt.createDataRow();
        rt.setDefault();

        // An empty Nome keeps the name generated by setDefault, and a null Nome throws
        // NullReferenceException here.
        if (!Nome.Equals("")) rt.Nome = Nome;

        // The count of existing type 585 rows sets the first coordinate to cnt * 10, so successive
        // ducts are placed 10 apart.
        int cnt = component.getDataCount(585);
        var lp = component.getObjects(400);
        // With no type 400 objects the method returns null after the data row and defaults were
        // already applied, and the object is not added to the component.
        if (lp == null || lp.Length == 0) return null;
        var p = new List<point3D>();
        // Points run from one above the last object's quota_pc, through every quota_pc in array
        // order, to one below the first. For example, cnt = 2 and quota_pc values 0, 3, 6 give
        // (20, 7), (20, 0), (20, 3), (20, 6), (20, -1).
        p.Add(new point3D(cnt * 10, lp[lp.Length-1].getVarD("quota_pc") + 1));
        for (int i = 1; i <= lp.Length; i++) {
            double q = lp[i - 1].getVarD("quota_pc");
            p.Add(new point3D(cnt * 10, q));
        }
        p.Add(new point3D(cnt * 10, lp[0].getVarD("quota_pc") - 1));
        rt.saveCoords(4, p.ToArray());

        // Every duct created here gets this fixed tipologia name.
        rt.Tipologia = "inoxCoassiale-80-130c";

        // Added to the component only after the coordinates and the tipologia are set.
        component.addNewObject(rt);
        return rt;
    }

    public override csiActionCommand checkActionCommand(csiActionCommand ac) {
        if (ac.cmd == 1 && ac.mode == 0) ac.columns = "Nome;Tipologia;Stile;Origine;Recapito";
        return ac;
    }

    public override Dictionary<string, csiActionCommand> getCommands() {
        Dictionary<string, csiActionCommand> r = base.getCommands();
        // A null dictionary from the base is replaced, so the tipologia command can still be
        // added.
        if (object.Equals(r, null)) r = new Dictionary<string, csiActionCommand>();
        csiActionCommand ac;
        csiTipologia T = getTipologia();
        // Offered only when a tipologia is assigned. The command targets that tipologia by its ID
        // within the tipologia's own component.
        if (!object.Equals(T, null)) {
            ac = new csiActionCommand(T.component, this);
            ac.cmd = 30;
            ac.ot_type = 208;
            ac.objID = T.ID;
            ac.icon = 1057;
            ac.bDataEditView = true;
            ac.bCADView = true;
            ac.bDataListView = true;
            ac.title = "Parametri tipologia";
            ac.bMultipleAction = false;
            // Keyed by title, so Dictionary.Add throws ArgumentException if the base commands
            // already contain "Parametri tipologia".
            r.Add(ac.title, ac);
        }

        return r;
    }

    public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
        string key = component.getCommandKey(getCommands(), action);
        return base.ExecuteAction(sender, action, param1, param2, param3);
    }

    public void OnChangeTipo() {

    }

    public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt) {
    }

    public csiEdificio getEdificio() {
        // Casts the component's type 408 object at index 1, which throws InvalidCastException if
        // that object is not a csiEdificio.
        return (csiEdificio)component.getObject(408, 1);
    }

    #endregion

    #region ICsiElementoImpianto Members

    public override void initResult() {
    }
    
    public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end) {
        return 0;
    }

    #endregion

    #region ICsiVerificaImpianto Members

    public override csiVerifica getVerifica(int mode) {
        return csiVerifica.getTrue("OK");
    }

    public bool updateDiramazioni(csiDrawMode mode) {
        return false;
    }

    #endregion
}

}
