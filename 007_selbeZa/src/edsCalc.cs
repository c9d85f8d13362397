/*
 * Runs a static check of a buried pipe element. Values from the element and from three typology
 * records are loaded into the shared static CondInt fields, and CondInt's calculation steps are
 * then called in order. The result of CalcRG picks the rigid or the flexible routine, and that
 * choice is also written back on the element as its CondizionePosa text. The returned verification
 * object starts as "Non disponibile" and comes back early with a message when the pipe's Et
 * parameter is zero.
 */
using System.Windows.Forms;
using System.Drawing.Design;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;
using WP = DocumentFormat.OpenXml.Wordprocessing;
using A = DocumentFormat.OpenXml.Drawing;
using C = DocumentFormat.OpenXml.Drawing.Charts;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using Pic = DocumentFormat.OpenXml.Drawing.Pictures;
using System.Security.Cryptography.X509Certificates;

namespace selbeZa
{
	public class edsCalc
	{
        public static zenlelixVerificaStatica verificaStaticaTubo(zenlelixObject ele, zenlelixTipologia tTubo, zenlelixTipologia tTerreno, zenlelixTipologia tScavo, double Hr, double Hw)
        {
            zenlelixVerificaStatica vs = new zenlelixVerificaStatica();
            vs.status = "Non disponibile";

            // CondInt is static, so every value it holds is shared between calls; each input must
            // be set before the step that reads it.
            CondInt.FlagPressione = false; // no flag per sola verifica statica
			//tubo
			CondInt.tubaz_ModuloE = tTubo.getParameter("Et");
            if (CondInt.tubaz_ModuloE == 0) { vs.status = "Modulo_E della tubazione non assegnato"; return vs; }
			CondInt.terreno_ModuloE = tTerreno.getParameter("Et");
			CondInt.terreno_ModuloE = 10;
			
            if (CondInt.terreno_ModuloE == 0) { vs.status = "Modulo_E del terreno non assegnato"; return vs; }
            CondInt.tubaz_Spessore = ele.getVarD("spessore");
            CondInt.tubaz_De = ele.getVarD("diametro");
            
			// A result of 0 selects the rigid branch further down; any other value selects the
			// flexible one.
			int nTipoCondizione = CondInt.CalcRG();
            if(nTipoCondizione==0)
                ele.setVar("CondizionePosa", "Tubo rigido");
            else
                ele.setVar("CondizionePosa", "Tubo flessibile");

            CondInt.posa_Hr = Hr;

            // The position found in CondInt's list is lowered by one before it is stored as
            // carichi_Fd; carichi_TipoConvoglio on the next line follows the same rule.
            CondInt.carichi_Fd=ExtStrings.indexOf(ele.getVarS("FattoreDinamico"), CondInt._ListofFattoreDinamico)-1;

            CondInt.carichi_TipoConvoglio=ExtStrings.indexOf(ele.getVarS("TipoConvoglio"), CondInt._ListofTipoConvoglio)-1;;
            CondInt.CalcolaPvc();
			// carichi_Pd is taken from the element's Pvd variable after CalcolaPvc has run, so
			// that step's inputs are the two indexes set just above.
			CondInt.carichi_Pd = ele.getVarD("Pvd");

            CondInt.carichi_Ai = 2;
            CondInt.carichi_Li = 3;
            CondInt.CalcolaQd();

            // parametri specifici sola verifica statica
            CondInt.TipoVerificaRigide = 0;

            CondInt.posa_Hw = Hw;
            // The flag is true only when Hw is strictly positive, so zero or a negative Hw counts
            // as no falda.
            CondInt.posa_Falda = (CondInt.posa_Hw > 0);

			// The Bo parameter is scaled by 1/100 (a stored 80 becomes 0.8), while Scarpa is used
			// as read.
			CondInt.posa_Lt = tScavo.getParameter("Bo")/100.0;
			CondInt.posa_It = tScavo.getParameter("Scarpa");
			
			// The ps parameter is divided by 1000, so 1800 becomes 1.8.
			CondInt.terreno_gamma = tTerreno.getParameter("ps") /1000.0;
			CondInt.terreno_fi = tTerreno.getParameter("phi");
			
            CondInt.posa_Coeff_K = 1;


            if (nTipoCondizione == 0) // rigido norvegese
            {
                CondInt.ClasseRes = 10;
                CondInt.CoeffSicR = 1.0;

                CondInt.CalcoloRigido();
                vs.bResult = CondInt.bVerifica;
                if (vs.bResult) vs.status = "Verifica soddisfatta mu >= CoeffSicR";
                else vs.status = "Verifica non soddisfatta mu(" + CondInt.mu.ToString("#.##") + ") < CoeffSicR(" + CondInt.CoeffSicR.ToString("#.##") + ")";
            }
            else // flessibile 
            {
                CondInt.CalcoloFlessibileAWWA(false, false);
				vs.bResult = CondInt.bVerifica;
				if (vs.bResult) vs.status = "Verifica soddisfatta";
				else vs.status = "Verifica non soddisfatta";
			}
			return vs;
        }
    }
}
