/*
 * Represents one calculation point of a floor section, stored as named variables in the base
 * object and linked by the Sezione name to a parent section. It finds that parent section on
 * demand and uses its Combinazione value to set up the envelope table shown for command 1. It asks
 * the parent section to recalculate when the action runs. It draws itself as a small circle on its
 * own layer, placed by Progressiva. Progressiva, Ascissa, Momento and Taglio feed the tooltips,
 * while the Inv and Mu values are grouped under the envelope category.
 */
using System;

namespace selbeZa
{
    /// <summary>
    /// csiSezioneCalcoloSolaioAcciaio
    /// </summary>
    public class csiSezioneCalcoloSolaioAcciaio : csiObject
    {
        /// <summary>
        /// Traduzioni csiAttribute.Category
        /// </summary>
        public const string catGenerale = "A) Calcolo";
        /// <summary>
        /// Category labels group the properties in a property grid: position and action values go
        /// under catCalcolo, and the lower and upper envelope and ultimate moments go under
        /// catInviluppo.
        /// </summary>
        public const string catCalcolo = "C) Calcolo";
        public const string catInviluppo = "I) Inviluppo";

        /// <summary>
        /// csiSezioneCalcoloSolaioAcciaio
        /// </summary>
        /// <param name="component">csiComponent</param>
        public csiSezioneCalcoloSolaioAcciaio(csiComponent component)
            : base(component)
        {
        }

        /// <summary>
        /// Parametrizzato su indice
        /// </summary>
        /// <param name="component"></param>
        /// <param name="index"></param>
        public csiSezioneCalcoloSolaioAcciaio(csiComponent component, int index)
            : base(component, index)
        {
            // This constructor always runs init; use the overload with bInit set to false to load
            // the object by index without resetting its properties.
            init();
        }

        /// <summary>
        /// Parametrizzato su indice
        /// </summary>
        /// <param name="component"></param>
        /// <param name="index"></param>
        /// <param name="bInit">se è stato attivata l'inizializzazione delle proprietà di base oggetto</param>
        public csiSezioneCalcoloSolaioAcciaio(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            // With bInit false the object keeps whatever the base constructor loaded for this
            // index.
            if (bInit) init();
        }

        /// <summary>
        /// setDefault
        /// </summary>
        public override void setDefault()
        {
            // Adds no defaults of its own; a new property needing a default would be set after
            // this call.
            base.setDefault();
        }

        /// <summary>
        /// init
        /// </summary>
        public override void init()
        {
            // Adds no initialisation beyond the base class; the base call must stay so inherited
            // state is set up.
            base.init();
        }

        /// <summary>
        /// objectName
        /// </summary>
        /// <returns></returns>
        public override string objectName() { return "SezioneCalcoloSolaioAcciaio"; }

        /// <summary>
        /// Plural form of the name returned by objectName, used where these points are listed as a
        /// collection.
        /// </summary>
        public override string objectListName() { return "SezioniCalcoloSolaiAcciaio"; }

        /// <summary>
        /// csi_type
        /// </summary>
        /// <returns></returns>
        public override int csiType() { return 627; }
        /// <summary>
        /// The same icon is returned for every mode value.
        /// </summary>
        public override int getIcon(int mode) { return 181; }
        /// <summary>
        /// csi_parent
        /// </summary>
        /// <returns></returns>
        public override int csiParent() { return 439; }

        /// <summary>
        /// Override ID Padre predefinito
        /// </summary>
        /// <returns></returns>
        public override string[] csiParentRelation() { return new string[] { "Sezione", "Nome" }; }

        /// <summary>
        /// getSezione
        /// </summary>
        /// <returns></returns>
        public csiSezioneSolaio getSezione()
        {
            // Looks up the parent section by passing this object's Sezione string as the value for
            // the "Nome" key, matching the Sezione.Nome reference key declared on the property.
            csiSezioneSolaio sz = (csiSezioneSolaio)component.getObject(595, "Nome", Sezione);
            // A matching section is returned directly; otherwise the current object of that type
            // is used as a fallback, so the result can belong to a section other than the one
            // named.
            if (!object.Equals(sz, null)) return sz;
            // This can still be null, and callers check for that before using the section.
            return (csiSezioneSolaio)component.getCurrentObject2(595);
        }

        /// <summary>
        /// checkActionCommand
        /// </summary>
        /// <param name="ac"></param>
        /// <returns></returns>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only command 1 is customised, and only when a parent section is found; any other
            // command, or a missing section, comes back unchanged.
            if (ac.cmd == 1)
            {
                csiSezioneSolaio sz = getSezione();
                if (!object.Equals(sz, null))
                {
                    // Combinazione 4 and 5 need the ultimate moment columns and the translated
                    // moment columns, so they get a ten-column layout in mode 1. For example,
                    // Combinazione 5 gives the title "Inviluppo SLU-Us" and columns from Tratto
                    // through MuSup.
                    if (sz.Combinazione == 4 || sz.Combinazione == 5)
                    {
                        if (sz.Combinazione == 4) ac.title = "Inviluppo SLU-U";
                        else if (sz.Combinazione == 5) ac.title = "Inviluppo SLU-Us";
                        // Column names are separated by semicolons and match the property names,
                        // with Afi and Afs in front of each lower and upper group.
                        ac.columns = "Tratto;Ascissa;Afi;InvInf;MomTraslInf;MuInf;Afs;InvSup;MomTraslSup;MuSup";
                        ac.mode = 1;
                    }
                    else
                    {
                        // Values 1 to 3 only set a title; any other value outside 4 and 5 keeps
                        // the incoming title but still gets the seven-column layout and mode 2.
                        if (sz.Combinazione == 1) ac.title = "Inviluppo SLE-Qp";
                        else if (sz.Combinazione == 2) ac.title = "Inviluppo SLE-F";
                        else if (sz.Combinazione == 3) ac.title = "Inviluppo SLE-R";
                        // The layout has no Mu columns and ends with TMax.
                        ac.columns = "Tratto;Ascissa;Afi;InvInf;Afs;InvSup;TMax";
                        ac.mode = 2;                        
                    }
                }
            }
            return ac;
        }

        /// <summary>
        /// Esegue un'azione specifica sull'oggetto.
        /// </summary>
        /// <param name="csiViewOptionObject">oggetto di riferimento per csiViewOption</param>
        /// <returns>visualizzazione della maschera effettuata</returns>
        public override bool ExecuteAction(object csiViewOptionObject)
        {
            // Recalculation is done by the parent section, not by this point, so every point of
            // the same section triggers the same calculation.
            csiSezioneSolaio sz = getSezione();
            if (!object.Equals(sz, null))
            {
                // calculate runs only when a section was resolved; with no section the method does
                // nothing.
                sz.calculate();
                try
                {
                }
                catch
                {
                    csiActionCommand.ShowMessage(component, this, "Impossibile recuperare i risultati");
                }                
            }
            // Always returns true, even when no section was found and nothing was calculated.
            return true;
        }

        /// <summary>
        /// Riferimento alla sezione
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Description("Sezione")]
        [System.ComponentModel.Category(csiSezioneCalcoloSolaioAcciaio.catGenerale)]
        [Position(1,-1)]
        [RefKey(2,"Sezione.Nome")]
        public string Sezione { get { return getVarS("Sezione"); } set { setVar("Sezione", value); } }
        /// <summary>
        /// Progressiva
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Progressiva")]
        [System.ComponentModel.Category(csiSezioneCalcoloSolaioAcciaio.catCalcolo)]
        [Position(2, -1)]
        public double Progressiva { get { return getVarD("Progressiva"); } set { setVar("Progressiva", value); } }
        /// <summary>
        /// Tratto
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Tratto")]
        [System.ComponentModel.Category(csiSezioneCalcoloSolaioAcciaio.catCalcolo)]
        public int Tratto { get { return getVarI("Tratto"); } set { setVar("Tratto", value); } }
        /// <summary>
        /// Ascissa
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Ascissa")]
        [System.ComponentModel.Category(csiSezioneCalcoloSolaioAcciaio.catCalcolo)]
        public double Ascissa { get { return getVarD("Ascissa"); } set { setVar("Ascissa", value); } }
        /// <summary>
        /// Posizione
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Posizione")]
        [System.ComponentModel.Category(csiSezioneCalcoloSolaioAcciaio.catCalcolo)]
        [Position(0,-1)]
        public int Posizione { get { return getVarI("Posizione"); } set { setVar("Posizione", value); } }
        /// <summary>
        /// Momento
        /// </summary>
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.Description("Momento")]
        [System.ComponentModel.Category(csiSezioneCalcoloSolaioAcciaio.catCalcolo)]
        [Position(0, -1)]
        public double Momento { get { return getVarD("Momento"); } set { setVar("Momento", value); } }
        /// <summary>
        /// Taglio
        /// </summary>
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [System.ComponentModel.Description("Taglio")]
        [System.ComponentModel.Category(csiSezioneCalcoloSolaioAcciaio.catCalcolo)]
        [Position(0, -1)]
        public double Taglio { get { return getVarD("Taglio"); } set { setVar("Taglio", value); } }
        /// <summary>
        /// InvInf
        /// </summary>
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.Description("Inviluppo inferiore")]
        [System.ComponentModel.Category(csiSezioneCalcoloSolaioAcciaio.catInviluppo)]
        public double InvInf { get { return getVarD("InvInf"); } set { setVar("InvInf", value); } }
        /// <summary>
        /// MuInf
        /// </summary>
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.Description("Momento ultimo inferiore")]
        [System.ComponentModel.Category(csiSezioneCalcoloSolaioAcciaio.catInviluppo)]
        public double MuInf { get { return getVarD("MuInf"); } set { setVar("MuInf", value); } }
        /// <summary>
        /// InvSup
        /// </summary>
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.Description("Inviluppo superiore")]
        [System.ComponentModel.Category(csiSezioneCalcoloSolaioAcciaio.catInviluppo)]
        public double InvSup { get { return getVarD("InvSup"); } set { setVar("InvSup", value); } }
        /// <summary>
        /// MuSup
        /// </summary>
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [System.ComponentModel.Description("Momento ultimo superiore")]
        [System.ComponentModel.Category(csiSezioneCalcoloSolaioAcciaio.catInviluppo)]
        public double MuSup { get { return getVarD("MuSup"); } set { setVar("MuSup", value); } }

        /// <summary>
        /// Disegno
        /// </summary>
        /// <param name="mode"></param>
        public override void draw(csiDrawMode mode)
        {

            csiObject drawObj = component.getDrawObject(mode.view);
            // Creates a layer named after objectName in the foreground colour before switching to
            // it, so each object type draws on its own layer.
            mode.view.addLayer(objectName(), csiColor.foreground, 0, true);
            // The previous layer is kept so it can be restored at the end of the method.
            string prevLayer = mode.view.changeLayer(objectName());

            // The draw step decides scale and tooltip: full view and single-object view place the
            // circle differently, and the light print step draws nothing.
            if (mode.drawmode == (int)csiDrawStep.csiDrawFull)
            {
                //-- Vista di tutti i punti calcolati
                mode.view.setLink(csiType(), ID);
                // The "0.##" format keeps at most two decimals and drops trailing zeros, so
                // Progressiva 2.456 shows as "X=2.46" and 2.5 as "X=2.5".
                mode.view.setTooltip("X=" + Progressiva.ToString("0.##"));
                // In the full view Progressiva is used as it is, while the single-object view
                // multiplies it by 100. For Progressiva 2.5 this gives 2.5 here and 250 there.
                mode.cadView().addCircle(Progressiva, 0, 1);
            }
            else if (mode.drawmode == (int)csiDrawStep.csiDrawPrintLight)
            {
            }
            else if (mode.drawmode == (int)csiDrawStep.csiDrawObj)
            {
                //-- Visualizzazione oggetto singolo
                if (mode.bShowChildreen)
                {
                    //-- Vista dinamica dei punti effettivamente visualizzati
                    mode.view.setLink(csiType(), ID);
                    // The tooltip joins Progressiva and Ascissa with a slash and then adds moment
                    // and shear, each with two decimals.
                    mode.view.setTooltip("X=" + ExtStrings.ToString(Progressiva,2) + "/" + ExtStrings.ToString(Ascissa,2) + " M=" + ExtStrings.ToString(Momento,2) + " T=" + ExtStrings.ToString(Taglio,2));
                    // The factor of 100 here has no counterpart in the full view, so changing one
                    // of the two calls moves the circles only in that view.
                    mode.cadView().addCircle(Progressiva * 100.0, 0, 1);
                }
            }
            // Restoring the layer keeps the drawing that follows off this object's layer,
            // including when no branch above drew anything.
            mode.view.changeLayer(prevLayer);

        }
    }
}
