/*
 * Hands SWMM export to the sewer-network model and raises an alert command for opening. export
 * works only when the component is a csiFgnNet, because `as` otherwise gives null and the call
 * throws. It passes the option dictionary straight to SaveAsSWMMInp and returns that method's
 * result.
 */
using selbeZa;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace brineLix
{
    public class Swmm
    {
        public static string[] getExportMode(csiComponent component)
        {
            return new string[] { "Opzioni SWMM" };
        }

        public static string[] getExportOptions(csiComponent component, int mode)
        {
            // No export options are offered for any mode.
            return null;
        }

        private static int getFlags(string[] options, string[] optionsList)
        {
            int flag = 0;

            if (options == null) return 0;
            for (int i = 1; i <= options.Length; i++)
            {
                int index = ExtStrings.indexOf(options[i - 1], optionsList);
                if (index > 0) flag += (int)(Math.Pow(2.0, (double)(index - 1)));
            }

            return flag;
        }

        public static bool export(csiComponent component, String filenameOut, Dictionary<string, string> options)
        {
            var m_component = component as csiFgnNet;
            return m_component.SaveAsSWMMInp(filenameOut, options);
        }

        public static void open(csiComponent component, String filenameOut)
        {
            // The component is both the source and the target of the command. The filename is not
            // used.
            var ac = new csiActionCommand(component, component);
            ac.cmd = (int)typeMessage.mAlert;
            component.handleCommand(ac);
        }
    }
}
