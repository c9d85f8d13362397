/*
 * Holds the data for navigation nodes. zenlelixDataNode turns a textual type such as "DataList.42"
 * into a numeric tipo code plus an optional ot_type, and picks a default action code when none is
 * given. zenlelixActionDataNode entries and named zenlelixActionCommand objects are collected in a
 * node's actions, defaultActions and commands. Both zenlelixDataNode constructors create those
 * three collections empty, so callers can add to them without null checks. zenlelixMergeOptions
 * carries no state.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    #region class zenlelixMergeOptions
    public class zenlelixMergeOptions
    {
        public zenlelixMergeOptions()
        {
        }
    }

    /// <summary>
    /// One action offered on a navigation node, either as plain numeric and string parameters or as
    /// a zenlelixActionCommand in ac.
    /// </summary>
    public class zenlelixActionDataNode
    {
        public string caption;
        public int action;
        public int param1;
        public int param2;
        public string appCode;
        public string param3;
        public string filename;
        public zenlelixActionCommand ac;

        /// <summary>
        /// Leaves filename and ac null; the numeric parameters start at 0 and param3 at an empty
        /// string.
        /// </summary>
        public zenlelixActionDataNode(string caption, int action, string appCode)
        {
            this.caption = caption;
            this.action = action;
            this.param1 = 0;
            this.param2 = 0;
            this.param3 = "";
            this.appCode = appCode;
        }

        public zenlelixActionDataNode(string caption, int action, int param1,int param2,string param3,string appCode)
        {
            this.caption = caption;
            this.action = action;
            this.param1 = param1;
            this.param2 = param2;
            this.param3 = param3;
            this.appCode = appCode;
        }

        /// <summary>
        /// Same as the six-argument form plus filename, which the other parameter-based
        /// constructors leave null.
        /// </summary>
        public zenlelixActionDataNode(string caption, int action, int param1, int param2, string param3, string appCode, string filename)
        {
            this.caption = caption;
            this.action = action;
            this.param1 = param1;
            this.param2 = param2;
            this.param3 = param3;
            this.appCode = appCode;
            this.filename = filename;
        }

        /// <summary>
        /// Only ac and caption are set; action, param1 and param2 stay 0, and the other string
        /// fields, including appCode, stay null.
        /// </summary>
        public zenlelixActionDataNode(zenlelixActionCommand ac, string caption)
        {
            this.ac = ac;
            this.caption = caption;
        }
    }

    /// <summary>
    /// A node whose tipo code and ot_type come from parsing a type string in the second
    /// constructor; level, type, caption and image are also exposed through the get methods below.
    /// </summary>
    public class zenlelixDataNode : IDataNode
    {
        public int level;
        public int tipo;
        public string caption;
        public int image;
        public string filename;
        public int action;
        public int ot_type;
        public string name;

        public List<zenlelixActionDataNode> actions;
        public List<zenlelixActionDataNode> defaultActions;
        public Dictionary<string, zenlelixActionCommand> commands;


        /// <summary>
        /// Starts with every string empty rather than null and every number 0, so tipo is the same
        /// code the parsing constructor gives to unrecognised type strings.
        /// </summary>
        public zenlelixDataNode()
        {
            level = 0;
            tipo = 0;
            image = 0;
            caption = "";
            filename = "";
            action = 0;
            ot_type = 0;
            name = "";
            actions = new List<zenlelixActionDataNode>();
            defaultActions = new List<zenlelixActionDataNode>();
            commands = new Dictionary<string, zenlelixActionCommand>();
        }

        /// <summary>
        /// Type strings are tested in this order, each exact name before its dotted form. The
        /// dotted forms are found with IndexOf, but the number is read with Substring at the prefix
        /// length, so the prefix is expected at the start. For example, "DataTree.15" gives tipo 16
        /// and ot_type 15. A non-numeric suffix makes Convert.ToInt32 throw FormatException, and a
        /// null tipo throws at the first IndexOf.
        /// </summary>
        public zenlelixDataNode(int level, string tipo, int image, string caption, string filename, int action, string name)
        {
            this.level = level;
            ot_type = 0;
            this.name = name;
            if (tipo == "DataList")
                this.tipo = 1;
            else if (tipo.IndexOf("DataList.") >= 0)
            {
                this.tipo = 1;
                ot_type = Convert.ToInt32(tipo.Substring(9));
            }
            else if (tipo.IndexOf("DataTree.") >= 0)
            {
                this.tipo = 16;
                ot_type = Convert.ToInt32(tipo.Substring(9));
            }
            else if (tipo == "DataEdit")
                this.tipo = 2;
            else if (tipo.IndexOf("DataEdit.") >= 0)
            {
                this.tipo = 2;
                ot_type = Convert.ToInt32(tipo.Substring(9));
            }
            else if (tipo == "Outputs")
                this.tipo = 3;
            else if (tipo == "Text")
                this.tipo = 4;
            else if (tipo == "Draws")
                this.tipo = 5;
            else if (tipo == "Draw")
                this.tipo = 6;
            else if (tipo.IndexOf("Draw.") >= 0)
            {
                this.tipo = 6;
                ot_type = Convert.ToInt32(tipo.Substring(5));
            }
            else if (tipo == "Browser")
                this.tipo = 7;
            else if (tipo == "Generic")
                this.tipo = 8;
            else if (tipo == "PrintList")
                this.tipo = 9;
            else if (tipo.IndexOf("PrintList.") >= 0)
            {
                this.tipo = 9;
                ot_type = Convert.ToInt32(tipo.Substring(10));
            }
            else if (tipo == "Print")
                this.tipo = 10;
            else if (tipo.IndexOf("Print.") >= 0)
            {
                this.tipo = 10;
                ot_type = Convert.ToInt32(tipo.Substring(6));
            }
            else if (tipo.IndexOf("PrintDocument.") >= 0)
            {
                // The text after "PrintDocument." is split at its first dot, so
                // "PrintDocument.rep.3" gives filename "rep" and ot_type 3. The assignment targets
                // the filename parameter, so the parsed name replaces the argument when it is
                // copied to the field below. With no dot, the argument is kept and ot_type stays
                // 0.
                this.tipo = 11;
                string s = tipo.Substring(14);
                int n = s.IndexOf(".");
                if (n >= 0)
                {
                    filename = s.Substring(0, n);
                    ot_type = Convert.ToInt32(s.Substring(n + 1, s.Length - n - 1));
                }
            }
            else if (tipo.IndexOf("PrintObj.") >= 0)
            {
                // Same split as for PrintDocument, after the nine-character "PrintObj." prefix,
                // but with tipo 18.
                this.tipo = 18;
                string s = tipo.Substring(9);
                int n = s.IndexOf(".");
                if (n >= 0)
                {
                    filename = s.Substring(0, n);
                    ot_type = Convert.ToInt32(s.Substring(n + 1, s.Length - n - 1));
                }
            }
            else if (tipo == "Help")
                this.tipo = 12;
            else if (tipo == "OpenDocument")
                this.tipo = 13;
            else if (tipo == "Draw3D")
                this.tipo = 14;
            else if (tipo.IndexOf("Draw3D.") >= 0)
            {
                this.tipo = 14;
                ot_type = Convert.ToInt32(tipo.Substring(7));
            }
            else if (tipo == "Draw2")
                this.tipo = 15;
            else if (tipo.IndexOf("Draw2.") >= 0)
            {
                this.tipo = 15;
                ot_type = Convert.ToInt32(tipo.Substring(6));
            }
            else if (tipo == "Html")
                this.tipo = 17;
            else this.tipo = 0; // per default navigazione directory
            this.image = image;
            this.caption = caption;
            this.filename = filename;
            this.action = action;

            // An action of 0 means none was given, so the tipo picks one. Tipo 0, 3, 4, 5 and 8
            // keep action 0, and a non-zero action argument is never replaced. PrintDocument and
            // PrintObj share action 180.
            if (this.action == 0 && this.tipo == 1) this.action = 193;
            if (this.action == 0 && this.tipo == 16) this.action = 171;
            if (this.action == 0 && this.tipo == 2) this.action = 199;
            if (this.action == 0 && this.tipo == 6) this.action = 188;
            if (this.action == 0 && this.tipo == 7) this.action = 175;
            if (this.action == 0 && this.tipo == 9) this.action = 186;
            if (this.action == 0 && this.tipo == 10) this.action = 184;
            if (this.action == 0 && (this.tipo == 11 || this.tipo == 18)) this.action = 180;
            if (this.action == 0 && this.tipo == 12) this.action = 196;
            if (this.action == 0 && this.tipo == 13) this.action = 185;
            if (this.action == 0 && this.tipo == 14) this.action = 179;
            if (this.action == 0 && this.tipo == 15) this.action = 174;
            if (this.action == 0 && this.tipo == 17) this.action = 201;

            actions = new List<zenlelixActionDataNode>();
            defaultActions = new List<zenlelixActionDataNode>();
            commands = new Dictionary<string, zenlelixActionCommand>();
        }

        /// <summary>
        /// Read-only views of fields set by the constructors; the fields are public and can also be
        /// changed directly.
        /// </summary>
        public int getLevel()
        {
            return level;
        }
        public int getType()
        {
            return tipo;
        }        
        public string getCaption()
        {
            return caption;
        }
        public int getImage()
        {
            return image;
        }        
    }
    #endregion
}
