/*
 * Specialises csiCondottaPressione, with behaviour that depends on the extension returned by
 * getExt. For "gas" and "prfgas", init leaves the shared link lists alone, Origine, Recapito, Cs
 * and the Log coordinates are hidden, and the base commands are kept. Any other extension sets
 * bImpianti, fills the static origin and recipient lists on csiEMTrasporto, hides
 * VerificaIdraulica through TipologiaScavo, and removes several commands. New pipes take their
 * values from the component's object of the same type plus a generated name.
 */
using selbeZa;
using System.Collections.Generic;
using System.ComponentModel;
using System;

namespace selbeZa
{
/// <summary>
/// Represents a condotta gas.
/// </summary>
public class csiCondottaGas : csiCondottaPressione
{

    // COSTRUTTORI E DISTRUTTORI
    // ************************************************************************************

    override public void init()
    {
        base.init();
        // Every extension except gas and prfgas gives true, gasflux for example; getHideProperties
        // and getCommands repeat this test, so all three must change together.
        bImpianti = !getExt().Equals("gas") && !getExt().Equals("prfgas");

        if (bImpianti)
        {
            // ***  IMPOSTA LE LISTE DEI LINK AL DB ***
            csiEMTrasporto._ListofOrigini = component.fillLinkNameList(getTipiOrigine().ToArray(), true);
            // In gas or prfgas mode the static lists keep whatever an earlier init wrote.
            csiEMTrasporto._ListofRecapiti = component.fillLinkNameList(getTipiRecapito().ToArray(), true);
        }
    }

    public override void setDefault()
    {
        base.setDefault();
        // The copy runs after the base defaults so the source object's values win, and Nome is
        // then replaced so the copied name does not persist.
        copyFrom(component.getObject(csiType()));
        Nome = component.getNextName(csiType(), "");
    }

    /// <summary>
    /// Runs no init, as add needs; the three-argument form runs init only when bInit is true.
    /// </summary>
    public csiCondottaGas(csiComponent component) : base(component) {}

    public csiCondottaGas(csiComponent component, int index) : base(component, index)
    {
        init();
    }

    public csiCondottaGas(csiComponent component, int index, bool bInit) : base(component, index)
    {
        if (bInit) init();
    }

    // UTILITA'
    // ************************************************************************************
    override public string objectName()
    {
        return "CondottaGas";
    }

    override public string objectListName()
    {
        return "CondotteGas";
    }

    override public int csiType()
    {
        return (int)type.typeCondottaGas;

    }

    override public string[] getHideProperties()
    {
        List<string> result = new List<string>(base.getHideProperties());
        // These coordinate fields are hidden for every extension.
        result.AddRange(new string[] {
            "X",
            "Y",
            "Z",
            "pendenza_calc",
            "X2",
            "Y2"
        });

        if (getExt().Equals("gas") || getExt().Equals("prfgas"))
        {
            result.AddRange(new string[] {
                "Origine",
                "Recapito",
                "Cs",
                "XLog", "YLog", "ZLog", "CoordinateLog"
            });
        }
        else
        {
            result.AddRange(new string[] {
                "VerificaIdraulica",
                "HIni",
                "HEnd",
                "Pmin",
                "Pmax",
                "K",
                "TipologiaScavo"
            });
        }
        return result.ToArray();
    }

    // GRAFICA
    // ************************************************************************************
    /// <summary>
    /// Tootltip
    /// </summary>
    public override string getTooltip(csiDrawMode drawmode)
    {
        string result = "";
        // Up to modeDEFAULT the full text is built; view mode 3 gets a compact text and any other
        // mode only the name.
        if (drawmode.viewmode <= drawMode.modeDEFAULT)
        {
            result += "CondottaGas " + Nome;
            if (Disabilitato)
                result += " (disabilitata)";
            if (!Tags.Equals(""))
                result += " [" + Tags + "]";
            // An empty tipologia name prints a warning line in place of the name and description.
            if (!getTipologia().Nome.Equals(""))
            {
                result += "\r\n" + getTipologia().Nome;
                result += "\r\n" + getTipologia().Descrizione;
            }
            else
            {
                result += "\r\nTipologia non assegnata!";
            }
            result += "\r\n" + Origine + "->" + Recapito;
            result += "\r\n" + "L=" + lunghezza_calc.ToString("0.##") + " m";
            // Flow and loss are added only for gasflux, e.g. Qo 12.345 prints Qo=12.35 mc/h.
            if (getExt().Equals("gasflux"))
                result += "\r\nQo=" + Qo.ToString("0.##") + " mc/h" + " DH=" + DH.ToString("0.##") + " mbar";
        }
        else
        if (drawmode.viewmode == 3)
        {
            result += "CondottaGas " + Nome;
            if (!Link.Equals(""))
                result += " [#" + Link + "]";
            result += "\r\n" + diametro.ToString() + " mm";
            result += "\r\nL=" + lunghezza_calc.ToString("0.##") + " m";
            result += "\r\nDH=" + DH.ToString("0.##") + " m";
            result += "\r\nQ=" + Qo.ToString("0.##") + " l/s";
        }
        else result = Nome;
        return result;
    }

    // ************************************************************************************

    override public string[] getNewObjectList(int drawmode)
    {
        List<string> result = new List<string>();
        // Offers the same two creation modes whatever drawmode is.
        result.AddRange(new string[] {
            "Crea con quota iniziale e pendenza",
            "Crea con quota iniziale e finale"
        });
        return result.ToArray();
    }

    // STATIC
    // ************************************************************************************
    public static csiCondottaGas add(csiComponent component, string Name, point3D[] coords)
    {
        csiCondottaGas cond = new csiCondottaGas(component);
        cond.createDataRow();
        cond.setDefault();
        // Same order as csiCondottaAntincendio.add, except that setDefault here has already copied
        // the source object and assigned a generated name.
        if (Object.Equals(component.getObject(cond.csiType(), "Nome", Name), null))
            cond.Nome = Name;

        // The caller's points become coordinate set 0 unchanged; Origine and Recapito are not set
        // here.
        cond.saveCoords(0, coords);
        cond.Tipologia = component.getFirstTipologia((int)type.typeCondottaGas, "Materiali.tubazioni").Nome;
        component.addNewObject(cond);
        return cond;
    }

    override public csiActionCommand checkActionCommand(csiActionCommand ac)
    {
        if (ac.cmd == GROUPCMD_C.CHECK & ac.mode == DATASOURCE.DB)
        {
            ac.columns = "Nome;Tipologia;Lunghezza";
        }
        return ac;
    }

    override public Dictionary<string, csiActionCommand> getCommands()
    {
        Dictionary<string, csiActionCommand> commands = base.getCommands();
        if (Object.Equals(commands, null)) commands = new Dictionary<string, csiActionCommand>();
        // Outside gas and prfgas the commands listed below are removed; Remove ignores absent
        // keys.
        if (!getExt().Equals("gas") && !getExt().Equals("prfgas"))
        {
            commands.Remove("Sposta su");
            commands.Remove("Sposta giù");
            commands.Remove("Disegna profilo");
            commands.Remove("Sezione trasversale");
            commands.Remove("Allinea al precedente");
            commands.Remove("Assegna quota iniziale e finale");
            commands.Remove("Visualizza elementi interni");
            commands.Remove("Inserisci PozzettoAcquedotto");
        }
        return commands;
    }

    /// <summary>
    /// Name of objects acceptable as origine.
    /// </summary>
    override public List<int> getTipiOrigine()
    {
        // Origins may be network nodes or filtered gas pipes, while recipients can only be network
        // nodes.
        return new List<int>() {
                (int)type.typeNodoRete,
                (int)type.typeCondottaGasFiltrata
        };
    }

    /// <summary>
    /// Names of objects acceptable as recapito
    /// </summary>
    override public List<int> getTipiRecapito()
    {
        return new List<int>() {
                (int)type.typeNodoRete
        };
    }

    override public csiVerificaIdraulica getVerificaIdraulica(int mode)
    {
        csiVerificaIdraulica vi = new csiVerificaIdraulica();

        vi.V = V;
        // Reads the limit from ImpiantoGas.Vmax; as in the other pipe type, bResult stays true,
        // and status and the stored VerificaIdraulica text show whether V exceeds the limit.
        vi.Vmax = csiParser.resolveD(component, "ImpiantoGas.Vmax");
        vi.bResult = true;
        vi.status = "Verifica soddisfatta";
        if (vi.V > vi.Vmax)
            vi.status = "Velocità troppo alta >" + vi.Vmax.ToString();

        setVarS("VerificaIdraulica", vi.status);
        return vi;
    }

    override public csiVerifica getVerifica(int mode)
    {
        csiVerificaIdraulica vi = null;
        csiVerificaStatica vs = null;

        if (!Object.Equals(vi, null) && !Object.Equals(vs, null))
        {
            vi.status = vi.status + " - " + vs.status;
            return vi;
        }
        if (!Object.Equals(vi, null)) return vi;
        if (!Object.Equals(vs, null)) return vs;
        return base.getVerifica(mode);
    }

    // PROPRIETA'
    // ************************************************************************************
    [SdMAttribute(uSdM.mc_h, uSdM.mc_h)]
    [FilterColor(true)]
    [Description("Portata volumica")]
    [Category("D) Calcolo")]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    [Position(1, 1, 0)]
    public double Qo
    {
        // Backed by the Qo variable, with the unit attribute set to mc_h.
        get { return getVarD("Qo"); }
        set { setVar("Qo", value); }
    }

    [SdMAttribute(uSdM.m, uSdM.m)]
    [DisplayName("Lunghezza equivalente")]
    [Description("Lunghezza equivalente dei pezzi speciali")]
    [Category("D) Calcolo")]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Leq
    {
        get { return getVarD("Leq"); }
        set { setVar("Leq", value); }
    }

    [SdMAttribute(uSdM.mbar, uSdM.mbar)]
    [Decimal(4)]
    [DisplayName("Perdita totale a metro")]
    [Description("Perdita di carico totale a metro")]
    [Category("D) Calcolo")]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double DH_m
    {
        // Read-only here; returns the stored DH_m value, shown with four decimals.
        get { return getVarD("DH_m"); }
    }

    [SdMAttribute(uSdM.mbar, uSdM.mbar)]
    [FilterColor(true)]
    [Description("Perdita di carico")]
    [Category("D) Calcolo")]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    [Position(-1, -1, 0)]
    public double DH
    {
        // Read-only here; returns the stored DH variable.
        get { return getVarD("DH"); }
    }

}
}
