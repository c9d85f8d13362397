/*
 * Builds export choices for a converter and runs it as an external process. getExportMode offers a
 * single mode, and getExportOptions lists options only for mode 1, depending on whether the model
 * extension contains "acq" or "fgn". export calls getExportOptions with mode 1, turns the chosen
 * options into a bit mask with getFlags, and launches Net2Ifc.exe from the tools folder with the
 * arguments in a fixed order. The caller is blocked until the converter exits.
 */
using selbeZa;
using System;
using System.Diagnostics;
using System.IO;

namespace brineLix
{
    public class Ifc
    {
        //------------------------------------------------------------------------
        // Export
        //------------------------------------------------------------------------
        public static string[] getExportMode(csiComponent component)
        {
            return new string[] { "Rete" };
        }

        public static string[] getExportOptions(csiComponent component, int mode)
        {
            if (mode == 1)
            {
                if (component.getModelExt().Contains("acq"))
                    return new string[] { "Condotte", "Pozzetti", "Risultati calcolo", "Articoli prezzi" };
                if (component.getModelExt().Contains("fgn"))
                    return new string[] { "Collettori di scarico", "Pozzetti", "Risultati calcolo", "Articoli prezzi" };
            }

            // Any mode other than 1, or an extension containing neither text, gives null. getFlags
            // then returns 0 and no mask is passed.
            return null;
        }

        private static int getFlags(string[] options, string[] optionsList)
        {
            int flag = 0;

            if (options == null) return 0;
            // Each option found at index n adds 2^(n-1). For example, options at indices 1 and 3
            // give 1 + 4 = 5. A value not found (index 0 or less) adds nothing, and an option
            // repeated in the input is added twice.
            for (int i = 1; i <= options.Length; i++)
            {
                int index = ExtStrings.indexOf(options[i - 1], optionsList);
                if (index > 0) flag += (int)(Math.Pow(2.0, (double)(index - 1)));
            }

            return flag;
        }

        //extensions
        //---------------------------------------------------
        public static void export(csiComponent component, string filenameOut, string[] options)
        {
            //---------------------------------------------------
            String application = Path.Combine(csiTaskManager.EdsDIR, "tools", "Net2Ifc.exe");
            if (application.Equals(""))
                return;

            if (!File.Exists(application))
                throw new Exception("Impossibile trovare il convertitore");

            int fl = 0;
            if (options != null)
                fl = getFlags(options, Ifc.getExportOptions(component, 1));
            
            Process process = new Process();
            process.StartInfo.FileName = application;
            // The converter reads its arguments by position: EDS folder, the literal "EI", the
            // active model file, the output file, and then the optional mask.
            process.StartInfo.Arguments = "\"" +csiTaskManager.EdsDIR + "\"";
            process.StartInfo.Arguments += " EI ";
            process.StartInfo.Arguments += " \"" + component.getActiveFileName(0) + "\"";
            process.StartInfo.Arguments += " \"" + filenameOut + "\"";

            // A zero mask is omitted, so the converter then gets only four arguments.
            if (fl > 0) process.StartInfo.Arguments += " " + fl.ToString();

            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.WorkingDirectory = Path.GetDirectoryName(application);

            if (process.Start())
            {
                // The exit code is not read, so a failed conversion is not reported here.
                process.WaitForExit();
            }
        }
    }
}
