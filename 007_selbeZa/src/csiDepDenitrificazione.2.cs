/*
 * Denitrification element as a thin csiElementoDep subclass that supplies only its type code,
 * object name and icon, and copies its defaults from the component; nothing here assigns
 * territorio or impianto.
 */
using System.Drawing.Design;

namespace selbeZa
{
    public class csiDepDenitrificazione : csiElementoDep
    {
        public const string catAdduzione = "E) Adduzione";
        public const string catGriglia = "G) Griglia";
        public const string catVerifiche = "V) Verifiche";
        public csiTerritorio territorio = null;
        public csiObject impianto = null;

        public csiDepDenitrificazione(csiComponent component) : base(component) 
        {

        }
        /// <summary>
        /// Only this constructor and the bInit one call init(); the single-argument form does not.
        /// </summary>
        public csiDepDenitrificazione(csiComponent component,int index) : base(component,index) 
        {
            init();
        }
        public csiDepDenitrificazione(csiComponent component, int index, bool bInit) : base(component, index) 
        {
            if (bInit)
                init();
        }
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
        }
        public override void init()
        {
            base.init();
        }
        public override string objectName()
        {
            return "DepDenitrificazione";
        }
        public override int csiType() { return 287; }

        public override int getIcon(int mode) { return 292; }
    }
}
