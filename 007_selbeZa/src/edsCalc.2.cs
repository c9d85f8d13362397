/*
 * Runs a static check of a buried pipe. It loads pipe, soil and trench data into the static fields
 * of CondInt, runs its calculations in sequence and reads the outcome back into a
 * csiVerificaStatica. CondInt holds inputs and results as shared state, so each field must be set
 * before the calculation that reads it. Besides the returned result, the element's CondizionePosa
 * variable is written.
 */
namespace selbeZa
{
    // Calcolo statico tubazione
    public class edsCalc
    {
        /// <summary>
        /// Hr goes straight to CondInt.posa_Hr and Hw to posa_Hw, and a positive Hw also sets
        /// posa_Falda.
        /// </summary>
        public static csiVerificaStatica verificaStaticaTubo(
           csiObject ele, csiTipologia tTubo, csiTipologia tTerreno, csiTipologia tScavo,
           double Hr, double Hw) 
        {
            csiVerificaStatica vs = new csiVerificaStatica();
            vs.status = "Non disponibile";

            // Calcolo semplificato (1) ==========================================================================
            // Flag pressione
            CondInt.FlagPressione = false;

            // Modulo elastico tubazione
            CondInt.tubaz_ModuloE = tTubo.getParameter("Et");
            // A zero pipe modulus returns before any further CondInt input is set, leaving bResult
            // at its default.
            if (CondInt.tubaz_ModuloE == 0)
            {
                vs.status = "Modulo_E della tubazione non assegnato";
                return vs;
            }
            // Modulo elastico terreno
            CondInt.terreno_ModuloE = tTerreno.getParameter("Et");

            // Solo 10 ammesso
            CondInt.terreno_ModuloE = 10;

            if (CondInt.terreno_ModuloE == 0)
            {
                vs.status = "Modulo_E del terreno non assegnato";
                return vs;
            }

            // Dati tubazione
            CondInt.tubaz_Spessore = ele.getVarD("spessore");
            CondInt.tubaz_De = ele.getVarD("diametro");

            // Calcolo tipo tubazione
            int iFormuleRigidita = CondInt.CalcRG();
            // A CalcRG result of 0 selects the rigid branch below and any other value the flexible
            // one; the same choice is recorded on the element.
            if (iFormuleRigidita == 0)
                ele.setVar("CondizionePosa", "Tubo rigido");
            else
                ele.setVar("CondizionePosa", "Tubo flessibile");

            // Dati di posa
            CondInt.posa_Hr = Hr;
            // Each value is the position ExtStrings.indexOf finds for the element's text in the
            // matching CondInt list, less one; CalcolaPvc runs only after both are set.
            CondInt.carichi_Fd = ExtStrings.indexOf(ele.getVarS("FattoreDinamico"), CondInt._ListofFattoreDinamico) - 1;
            CondInt.carichi_TipoConvoglio = ExtStrings.indexOf(ele.getVarS("TipoConvoglio"), CondInt._ListofTipoConvoglio) - 1;
            CondInt.CalcolaPvc();
            // carichi_Pd is read from the element's Pvd variable after CalcolaPvc has run.
            CondInt.carichi_Pd = ele.getVarD("Pvd");

            // Dati calcolo standard
            CondInt.carichi_Ai = 2.0;
            CondInt.carichi_Li = 3.0;
            // CalcolaQd runs after the Ai and Li values are set.
            CondInt.CalcolaQd();
            CondInt.TipoVerificaRigide = 0;

            CondInt.posa_Hw = Hw;
            CondInt.posa_Falda = (CondInt.posa_Hw > 0.0) ? true : false;

            // Trench and soil parameters are scaled by 1/100 and 1/1000 before being stored, and
            // posa_Coeff_K is fixed at 1.
            CondInt.posa_Lt = tScavo.getParameter("Bo") / 100.0;
            CondInt.posa_It = tScavo.getParameter("Scarpa");
            CondInt.terreno_gamma = tTerreno.getParameter("ps") / 1000.0;
            CondInt.terreno_fi = tTerreno.getParameter("phi");
            CondInt.posa_Coeff_K = 1.0;

            // The rigid branch uses resistance class 10 and safety factor 1; on failure the
            // message shows mu and CoeffSicR formatted with '#.##'.
            if (iFormuleRigidita == 0)
            {
                CondInt.ClasseRes = 10;
                CondInt.CoeffSicR = 1;
                
                CondInt.CalcoloRigido();

                vs.bResult = CondInt.bVerifica;
                if (vs.bResult)
                    vs.status = "Verifica soddisfatta mu >= CoeffSicR";
                else
                    vs.status = "Verifica non soddisfatta mu(" +
                        CondInt.mu.ToString("#.##") +
                        ") < CoeffSicR(" + CondInt.CoeffSicR.ToString("#.##") + ")";
            }
            else
            {
                // The flexible branch runs the AWWA calculation with both flags false and reports
                // only pass or fail.
                CondInt.CalcoloFlessibileAWWA(false, false);

                vs.bResult = CondInt.bVerifica;
                if (vs.bResult)
                    vs.status = "Verifica soddisfatta";
                else
                    vs.status = "Verifica non soddisfatta";
            }

            return vs;
        }
    }
}
