/*
 * Holds one deferred action: run looks up the object called typename in the given component and
 * calls its ExecuteAction with the stored code and three parameters; nothing happens if the
 * component or the object is null.
 */
using System.Drawing.Drawing2D;

namespace selbeZa
{
    public class zenlelixActionObject
    {
        public string typename = "";
        public int action = 0;
        public int param1 = 0;
        public int param2 = 0;
        public string param3 = "";
        public void run(zenlelixComponent component)
        {
            if (component != null)
            {
                zenlelixObject co = component.getZenlelixObjectByName(typename);
                if (co != null)
                    co.ExecuteAction(component, action, param1, param2, param3);
            }
        }
    }
}
