/*
 * Holds two object type codes together with the variable names that link them. The constructor
 * sets all four values, and they are read through public fields.
 */
namespace selbeZa
{
    public class csiObjectRelationShip
    {
        public csiObjectRelationShip(int ot_type, int ot_exttype, string varname_type, string varname_exttype)
        {
            this.ot_type = ot_type;
            this.ot_exttype = ot_exttype;
            this.varname_type = varname_type;
            this.varname_exttype = varname_exttype;
            

        }

        public int ot_type;
        public int ot_exttype;
        public string varname_type;
        public string varname_exttype;


        /// <summary>
        /// Formats the pair as type-&gt;exttype:name=name. For example, (5, 7, "A", "B") gives
        /// "5-&gt;7:A=B".
        /// </summary>
        public override string ToString()
        {
            return ot_type.ToString() + "->" + ot_exttype.ToString() + ":" + varname_type+"="+varname_exttype;
        }




    }
}
