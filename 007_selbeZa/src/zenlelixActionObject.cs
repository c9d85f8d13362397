/*
 * Stores one deferred action, made of a target object typename, an action code and three
 * parameters, and replays it against a component.
 */
namespace selbeZa
{
    /*Classe per memorizzare azioni sugli oggetti*/
    public class csiActionObject
    {
        public string typename = "";
        public int action;
        public int param1;
        public int param2;
        public string param3 = "";

        public void run(csiComponent component)
        {
            if (component != null)
            {
                // Nothing happens when the component is null or holds no object with this
                // typename.
                csiObject obj = component.getCsiObjectByName(this.typename);
                if (obj != null)
                {
                    obj.ExecuteAction(component, this.action, this.param1, this.param2, this.param3);
                }
            }
        }
    }
}
