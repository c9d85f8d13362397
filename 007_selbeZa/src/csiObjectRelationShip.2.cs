/*
 * Pairs two object type codes with the variable names that link them, and renders the pair as text
 * for display. For example, types 12 and 34 with names A and B give "12->34:A=B".
 */
namespace selbeZa
{
    public class csiObjectRelationShip
    {
        public int ot_type;
        public int ot_exttype;
        public string varname_type;
        public string varname_exttype;
        public csiObjectRelationShip(int ot_type, int ot_exttype, string varname_type, string varname_exttype)
        {
            this.ot_type = ot_type;
            this.ot_exttype = ot_exttype;
            this.varname_type = varname_type;
            this.varname_exttype = varname_exttype;
        }

        public override string ToString()
        {
            return ot_type.ToString() + "->" + ot_exttype.ToString() + ":" + varname_type + "=" + varname_exttype;
        }
    }
}
