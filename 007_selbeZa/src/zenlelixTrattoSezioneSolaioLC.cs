/*
 * Represents a tratto of an LC floor section, the child of an SCLC section linked from Sezione to
 * Nome. It adapts the results command to the parent's combination and condition. On execution it
 * recomputes the parent section and asks it for the results of the chosen combination and
 * condition. The fasce and slab height are plain stored values, while PesoProprio is taken from
 * the floor bay's G1.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Permissions;

namespace selbeZa
{
public class csiTrattoSezioneSolaioLC: csiTrattoSezioneSolaio
{
    #region START_EDITABLE

    public csiTrattoSezioneSolaioLC(csiComponent component)	: base(component)
	{}

	public csiTrattoSezioneSolaioLC(csiComponent component, int index)	: base(component, index)
	{
		init();
	}

	public csiTrattoSezioneSolaioLC(csiComponent component, int index, bool bInit): base(component, index)
	{
		if (bInit) init();
	}

	public override void setDefault()
	{
		base.setDefault();
	}

	public override void init()
	{
		base.init(); 
	}

	public override string objectName()
	{
        return "TrattoSezioneSolaioLC";
    }

    public override string objectListName()
    {
        return "TrattiSezioneSolaioLC";
    }

    public const int ot_type = (int)csiTypeManager.ot_type.SCLC_Tratto;
    public override int csiType()
	{
		return (int)csiTypeManager.ot_type.SCLC_Tratto;
	}

	public override int getIcon(int mode)
	{
		return 189;
	}

	public override int csiParent()
	{
		return (int)csiTypeManager.ot_type.SCLC;
	}

	public override string[] csiParentRelation()
	{
		return new [] {"Sezione","Nome"};
	}

    #endregion END_EDITABLE

    /// <summary>
    /// The mode is not inspected; success is returned for every mode.
    /// </summary>
    public override csiCheck getCheck(csiObject.checkMode mode)
    {
        // Restituisco successo solo per mode=checkMode.edit
        return csiCheck.getTrue();
    }

    public override csiActionCommand checkActionCommand(csiActionCommand ac) 
    {
		// Only command 1 is adapted. A Combinazione outside 1–5 leaves the title as it was, but
		// the column list is still set whenever the section is found.
		if (ac.cmd == 1)
		{
			// Imposto il titolo del comando (verrà visualizzato nella pagina corretta)
			csiSezioneSolaioLC rGE = (csiSezioneSolaioLC)this.getSezione();
			if (!Object.Equals(rGE, null))
			{
				// e.g. Combinazione 4 with Condizione 2 gives the title "SLU-U Condizione 2".
				if(rGE.Combinazione==1)
					ac.title = "SLE-Qp Condizione " + rGE.Condizione;
				else if(rGE.Combinazione==2)
					ac.title = "SLE-F Condizione " + rGE.Condizione;
				else if(rGE.Combinazione==3)
					ac.title = "SLE-R Condizione " + rGE.Condizione;
				else if(rGE.Combinazione==4)
					ac.title = "SLU-U Condizione " + rGE.Condizione;
				else if(rGE.Combinazione==5)
					ac.title = "SLU-Us Condizione " + rGE.Condizione;

				ac.columns = "Nome;Luce;Q;M1;T1;M12;M2;T2";
            }
		}

        return ac;
    }

    public override bool ExecuteAction(object csiViewOptionObject)
    {
        // The argument must be a ViewOption or the cast throws; Condizione must convert to a
        // 16-bit integer, or Convert.ToInt16 throws.
        csiSezioneCalcoloSolaioLC.ViewOption op = (csiSezioneCalcoloSolaioLC.ViewOption)csiViewOptionObject;
        
        csiSezioneSolaioLC rGE = (csiSezioneSolaioLC)this.getSezione();
        if (!Object.Equals(rGE, null))
        {
            // calculate runs before getRisultatiDiCalcolo so the results reflect current data;
            // true is returned even when no section is found.
            rGE.calculate();
            rGE.getRisultatiDiCalcolo(op.comb, Convert.ToInt16(op.Condizione));
        }
        return true;
    }

    #region START_PROPERTIES

    #region D) Calcolo
    [SdM(uSdM.m, uSdM.inch)]
    [Description("Fascia piena/semipiena a sinistra")]
    [Category("D) Calcolo")]
    public double FasciaSx
    {
        get { return getVarD("FasciaSx"); }
        set { setVar("FasciaSx", value); }
    }

    [SdM(uSdM.m, uSdM.inch)]
    [Description("Fascia piena/semipiena a destra")]
    [Category("D) Calcolo")]
    public double FasciaDx
    {
        get { return getVarD("FasciaDx"); }
        set { setVar("FasciaDx", value); }
    }

    [SdM(uSdM.m, uSdM.inch)]
    [Description("Altezza della soletta")]
    [Category("D) Calcolo")]
    public double Hs
    {
        get { return getVarD("Hs"); } 
        set { setVar("Hs", value); } 
    }

    #endregion

    [SdM(uSdM.kNm, uSdM.kNm)]
    [Browsable(false)]
    [Category("D) Calcolo")]
    public double PesoProprio
    {
        get 
        {
            // G1 is read from the floor bay on every get and written into the row through setVarD.
            double G1 = getCampoSolaio().G1;
            return setVarD("PesoProprio", G1);
        }
    }
    #endregion
}
}
