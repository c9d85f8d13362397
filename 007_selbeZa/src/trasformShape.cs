/*
 * Holds one transform step for a shape and renders it as text. A step is either a rotation about
 * one axis, with an angle, or a translate or scale, with x, y and z components. ToStrings turns a
 * list of steps into a parallel array of those strings, such as ROTATE_Z=90 or TRANSLATE=1;0;2.
 */
using System.Collections.Generic;

namespace selbeZa
{
    public class trasformShape
    {
        private trasformOp op;
        private double x;
        private double y;
        private double z;
        private double angle;
        
        public trasformShape(trasformOp op, double x, double y, double z)
        {
            this.op = op;
            this.x = x;
            this.y = y;
            this.z = z;
        }
        /// <summary>
        /// The rotation constructor leaves x, y and z at 0, and the vector constructor leaves angle
        /// at 0.
        /// </summary>
        public trasformShape(trasformOp op, double angle)
        {
            this.op = op;
            this.angle = angle;
        }
        public override string ToString()
        {
            if (op == trasformOp.rotateX)
                return "ROTATE_X=" + angle.ToString();
            else if (op == trasformOp.rotateY)
                return "ROTATE_Y=" + angle.ToString();
            else if (op == trasformOp.rotateZ)
                return "ROTATE_Z=" + angle.ToString();
            else if (op == trasformOp.translate)
                return "TRANSLATE=" + x.ToString() + ";" + y.ToString() + ";" + z.ToString();
            else if (op == trasformOp.scale)
                return "SCALE=" + x.ToString() + ";" + y.ToString() + ";" + z.ToString();
            else return base.ToString();
        }

        /// <summary>
        /// Slot i-1 holds the text of list item i-1. An empty list yields null rather than an empty
        /// array.
        /// </summary>
        public static string[] ToStrings(List<trasformShape> _list)
        {
            string[] STR = null;
            if (_list.Count > 0)
            {
                STR = new string[_list.Count];

                for (int i = 1; i <= _list.Count; i++)
                    STR[i - 1] = _list[i - 1].ToString();
            }
            return STR;
        }
    }
}
