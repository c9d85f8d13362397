/*
 * Represents one selected object by display name, type code, ID and a progressive value used for
 * ordering. CompareTo sorts entries by prog in ascending order. getLink renders type and ID as
 * "type.id", and getZenlelixObject resolves an entry back to an object held in a component.
 */
using System;

namespace selbeZa
{
    public class zenlelixObjectInSelection : IComparable<zenlelixObjectInSelection>
    {
        public zenlelixObjectInSelection(string nome, int ot_type, int objID, double prog)
        {
            this.nome = nome;
            this.ot_type = ot_type;
            this.objID = objID;
            this.prog = prog;
        }

        public zenlelixObjectInSelection(string nome, string link, double prog)
        {
            this.nome = nome;
            // A link such as "208.15" yields type 208 and ID 15; any other number of parts leaves
            // both at 0, and a non-numeric part makes Convert.ToInt32 throw.
            string[] arr = link.Split(new char[] { '.' });
            if (arr.Length == 2)
            {
                ot_type = Convert.ToInt32(arr[0]);
                objID = Convert.ToInt32(arr[1]);
            }
            this.prog = prog;
        }

        public string nome;
        public int ot_type;
        public int objID;
        public double prog;

        public override string ToString() => nome;

        public zenlelixObject getZenlelixObject(zenlelixComponent component)
        {
            zenlelixObject elem = component.getObject(ot_type, "ID",
                objID.ToString());
            // If the lookup fails and the type is 208, the search falls back to the cmpTipologie
            // component when that component exists; otherwise the null result is returned.
            if (Object.Equals(elem, null) && ot_type == 208 && !Object.Equals(component.cmpTipologie, null))
            {
                elem = component.cmpTipologie.getObject(ot_type, "ID", objID.ToString());
            }
            return elem;
        }

        public string getLink() => ot_type.ToString() + "." + objID.ToString();

        public int CompareTo(zenlelixObjectInSelection other)
        {
            // Equal prog values compare as 0, so their relative order after sorting is not fixed
            // by this method.
            if (prog < other.prog)
            {
                return -1;
            }
            if (prog > other.prog)
            {
                return 1;
            }
            return 0;
        }

        public static bool containsLink(zenlelixObjectInSelection[] elements, string linkentry)
        {
            // A null array gives false, and each element is matched by exact string equality of
            // its "type.id" link.
            if (elements != null)
            {
                foreach (zenlelixObjectInSelection obj in elements)
                {
                    if (obj.getLink() == linkentry)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
