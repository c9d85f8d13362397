/*
 * Defines small value holders that carry object-type data around the component. These cover
 * per-type access rights packed into a bit word, type aliases, events, dotted links of the form
 * "type.id[.pos]" between objects, and messages that may point at an object. Links travel as text,
 * so most static helpers split a string on '.' (and sometimes ';') and resolve the parts through
 * csiComponent.getObject, either by numeric ID or by the type's key property. csiObjectAccess
 * round-trips through its ToString and its string constructor as "type.word", where getAccessWord
 * and setAccessWord map the eight draw flags to the bits 1 to 128.
 */
using selbeZa;
using System;

namespace selbeZa
{
    /// <summary>
    /// Access rules for one object type. The eight draw flags can be packed into one integer word,
    /// while bNew, bModify, bDelete, nMax and nMaxGroup keep their defaults (true and -1) unless a
    /// constructor sets them.
    /// </summary>
    public class csiObjectAccess
    {
        public int ot_type = 0;

        public bool bDrawShow = false;
        public bool bDrawNew = false;
        public bool bDrawModify = false;
        public bool bDrawErase = false;
        public bool bAsChild = false;
        public bool bDraw3DShow = false;
        public bool bShowChildreen = false;
        public bool bShowContainer = false;

        public string typename = "";
        public bool bNew = true;
        public bool bModify = true;
        public bool bDelete = true;
        public int nMax = -1;
        public int nMaxGroup = -1;

        public csiObjectAccess() { }
        //clone
        public csiObjectAccess(csiObjectAccess oa)
        {
            // Copies every field except typename, which stays empty in the copy.
            this.ot_type = oa.ot_type;
            this.bDrawShow = oa.bDrawShow;
            this.bDrawNew = oa.bDrawNew;
            this.bDrawModify = oa.bDrawModify;
            this.bDrawErase = oa.bDrawErase;
            this.bAsChild = oa.bAsChild;
            this.bDraw3DShow = oa.bDraw3DShow;
            this.bShowChildreen = oa.bShowChildreen;
            this.bShowContainer = oa.bShowContainer;
            this.bNew = oa.bNew;
            this.bModify = oa.bModify;
            this.bDelete = oa.bDelete;
            this.nMax = oa.nMax;
            this.nMaxGroup = oa.nMaxGroup;
        }
        /// <summary>
        /// Sets only the rights and the limit; every draw flag stays false and nMaxGroup stays -1.
        /// </summary>
        public csiObjectAccess(int ot_type, bool bNew, bool bModify, bool bDelete, int nMax)
        {
            this.ot_type = ot_type;
            this.bNew = bNew;
            this.bModify = bModify;
            this.bDelete = bDelete;
            this.nMax = nMax;
        }
        public csiObjectAccess(int ot_type, bool bNew, bool bModify, bool bDelete, int nMax, int nMaxGroup)
        {
            this.ot_type = ot_type;
            this.bNew = bNew;
            this.bModify = bModify;
            this.bDelete = bDelete;
            this.nMax = nMax;
            this.nMaxGroup = nMaxGroup;
        }
        /// <summary>
        /// Sets only the draw flags; bNew, bModify and bDelete keep their default true and both
        /// limits stay -1.
        /// </summary>
        public csiObjectAccess(int ot_type, bool bDrawShow, bool bDrawNew, bool bDrawModify, bool bDrawErase, bool bAsChild, bool bDraw3DShow, bool bShowChildreen, bool bShowContainer)
        {
            this.ot_type = ot_type;
            this.bDrawShow = bDrawShow;
            this.bDrawNew = bDrawNew;
            this.bDrawModify = bDrawModify;
            this.bDrawErase = bDrawErase;
            this.bAsChild = bAsChild;
            this.bDraw3DShow = bDraw3DShow;
            this.bShowChildreen = bShowChildreen;
            this.bShowContainer = bShowContainer;
        }
        /// <summary>
        /// Parses the "type.word" text written by ToString: "12.5" gives ot_type 12 with bDrawShow
        /// (1) and bDrawModify (4) set. Any other number of parts leaves the defaults, and
        /// Convert.ToInt16 throws on a non-numeric part or one outside the Int16 range.
        /// </summary>
        public csiObjectAccess(string s)
        {
            char[] separators = { '.' };
            string[] list = s.Split(separators);
            if (!object.Equals(list, null) && list.Length == 2)
            {
                this.ot_type = Convert.ToInt16(list[0]);
                setAccessWord(Convert.ToInt16(list[1]));
            }
        }
        /// <summary>
        /// Each flag owns one bit, from bDrawShow = 1 up to bShowContainer = 128, so the result is
        /// always between 0 and 255. Example: bDrawShow, bDrawErase and bAsChild set give 1 + 8 +
        /// 16 = 25.
        /// </summary>
        public int getAccessWord()
        {
            int word = 0;
            if (bDrawShow) word |= 1; else word &= ~1;
            if (bDrawNew) word |= 2; else word &= ~2;
            if (bDrawModify) word |= 4; else word &= ~4;
            if (bDrawErase) word |= 8; else word &= ~8;
            if (bAsChild) word |= 16; else word &= ~16;
            if (bDraw3DShow) word |= 32; else word &= ~32;
            if (bShowChildreen) word |= 64; else word &= ~64;
            if (bShowContainer) word |= 128; else word &= ~128;
            return word;
        }
        /// <summary>
        /// Inverse of getAccessWord: each of the low eight bits sets one flag and higher bits are
        /// ignored, so 130 sets bDrawNew and bShowContainer and clears the rest.
        /// </summary>
        public void setAccessWord(int word)
        {
            bDrawShow   = ((word & 1) > 0);
            bDrawNew    = ((word & 2) > 0);
            bDrawModify = ((word & 4) > 0);
            bDrawErase  = ((word & 8) > 0);
            bAsChild    = ((word & 16) > 0);
            bDraw3DShow = ((word & 32) > 0);
            bShowChildreen = ((word & 64) > 0);
            bShowContainer = ((word & 128) > 0);
        }
        /// <summary>
        /// Produces the "type.word" form read back by the string constructor, e.g. ot_type 12 with
        /// word 5 gives "12.5".
        /// </summary>
        public string ToString()
        {
            return this.ot_type.ToString() + "." + this.getAccessWord().ToString();
        }
    }

    /// <summary>
    /// Pairs a name with an object type and a parent type; it has no behaviour of its own.
    /// </summary>
    public class csiObjectAlias
    {
        public int ot_type;
        public int ot_type_parent;
        public string objectName;

        public csiObjectAlias(string objectName,int ot_type,int ot_type_parent)
        {
            this.objectName = objectName;
            this.ot_type = ot_type;
            this.ot_type_parent = ot_type_parent;
        }
    }

    /// <summary>
    /// Describes one event sent from an event type to a listener type. Both constructors leave the
    /// value fields, toRemove and IDChange unset.
    /// </summary>
    public class csiObjectEvent
    {
        public event_type type;
        public int ot_type_listener;
        public int ot_type_event;
        public string name;
        public string oldValue;
        public string newValue;
        public string Value;
        public csiObject toRemove;
        public int IDChange;

        public csiObjectEvent(event_type type, int ot_type_listener, int ot_type_event, string name)
        {
            this.type = type;
            this.ot_type_listener = ot_type_listener;
            this.ot_type_event = ot_type_event;
            this.name = name;
        }
        public csiObjectEvent(event_type type, int ot_type_listener, int ot_type_event)
        {
            this.type = type;
            this.ot_type_listener = ot_type_listener;
            this.ot_type_event = ot_type_event;
            // Uses an empty name rather than null, so string comparisons on name do not hit a
            // null.
            this.name = "";
        }
    }

    /// <summary>
    /// Points at one object by type number and ID, with an optional third text part kept in pos.
    /// </summary>
    public class csiObjectLink
    {
        public int ot_type;
        public int objID;
        public string pos = "";

        public csiObjectLink(int ot_type, int objID)
        {
            this.ot_type = ot_type;
            this.objID = objID;
        }
        /// <summary>
        /// Parses "type.id[.pos]": "12.34.x" gives ot_type 12, objID 34 and pos "x".
        /// Convert.ToInt32 throws when either of the first two parts is not numeric.
        /// </summary>
        public csiObjectLink(string link)
        {
            char[] separators = { '.' };
            string[] list = link.Split(separators);
            // With fewer than two parts, ot_type and objID stay 0 and no object can be resolved
            // from the link.
            if (list.Length >= 2)
            {
                ot_type = Convert.ToInt32(list[0]);
                objID = Convert.ToInt32(list[1]);
            }
            if (list.Length > 2)
                pos = list[2];
        }
        public csiObjectLink(csiObject obj)
        {
            ot_type = obj.csiType();
            objID = obj.ID;
        }
        /// <summary>
        /// Leaves pos out, so the text is the same as getLink and parsing it back gives an empty
        /// pos.
        /// </summary>
        public override string ToString()
        {
            return ot_type.ToString() + "." + objID.ToString();
        }
        public csiObject getCsiObject(csiComponent component)
        {
            return component.getObject(ot_type, "ID", objID.ToString());
        }
        public string getLink()
        {
            return ot_type.ToString() + "." + objID.ToString();
        }
        /// <summary>
        /// Joins the links with ';' and no trailing separator: two links give "12.34;56.78", and an
        /// empty array gives "".
        /// </summary>
        public static string getLinks(csiObjectLink[] links)
        {
            string slinks = "";
            for (int i = 1; i <= links.Length; i++)
            {
                slinks += links[i - 1].getLink();
                if (i < links.Length)
                    slinks += ";";
            }
            return slinks;
        }
        /// <summary>
        /// A null string returns null. An empty string still gives one link whose type and ID are
        /// 0, because Split returns one empty part.
        /// </summary>
        public static csiObjectLink[] getLinks(string slinks)
        {
            if (object.Equals(slinks, null)) return null;
            string[] list = slinks.Split(new char[] { ';'});
          
            csiObjectLink[] links = new csiObjectLink[list.Length];
            for (int i = 1; i <= list.Length; i++)
            {
                links[i - 1] = new csiObjectLink(list[i - 1]);
            }
            return links;
        }
        /// <summary>
        /// Splitting on ';' as well as '.' means only the first link of a list is resolved:
        /// "12.34;56.78" looks up type 12, ID 34. A string with fewer than two parts returns null.
        /// </summary>
        public static csiObject getCsiObject(csiComponent component, string link)
        {
            char[] separators = { '.',';' };
            string[] list = link.Split(separators);
            if (list.Length >= 2)
            {
                int ot_type = Convert.ToInt32(list[0]);
                int objID = Convert.ToInt32(list[1]);
                return component.getObject(ot_type, "ID", objID.ToString());
            }
            return null;
        }
        /// <summary>
        /// Resolves "TypeName.Key" by the type's name and its key property instead of by numeric
        /// ID. It returns null when the type name is unknown (type 0) or there are fewer than two
        /// parts.
        /// </summary>
        public static csiObject getCsiObjectByName(csiComponent component, string link)
        {
            char[] separators = { '.',';' };
            string[] list = link.Split(separators);
            if (list.Length >= 2)
            {
                int ot_type = component.getCsiTypeByName(list[0]);
                if (ot_type == 0) return null;
                string name = list[1];
                // A key that contains one dot is rejoined, so "T.A.B" searches for "A.B". With
                // four or more parts only the second part is used.
                if (list.Length == 3)
                    name = name + "." + list[2];
                // Asks the component's object of that type for its key property name, then
                // searches that property for the value.
                string keyName = component.getObject(ot_type).getPropKeyName();
                return component.getObject(ot_type, keyName, name);
            }
            return null;
        }
        /// <summary>
        /// Same lookup as getCsiObjectByName, but without rejoining, so "T.A.B" searches only for
        /// "A".
        /// </summary>
        public static csiObject getCsiObjectByKeyName(csiComponent component, string link)
        {
            char[] separators = { '.',';' };
            string[] list = link.Split(separators);
            if (list.Length >= 2)
            {
                int ot_type = component.getCsiTypeByName(list[0]);
                if (ot_type == 0) return null;
                string keyName = component.getObject(ot_type).getPropKeyName();
                string name = list[1];
                return component.getObject(ot_type, keyName, name);
            }
            return null;
        }

        /// <summary>
        /// Returns a 1-based position of the first linked object whose variable equals the value,
        /// or 0 when none matches. Each link is resolved through the component on every call.
        /// </summary>
        public static int find(csiComponent component, csiObjectLink[] list, string VarName, string VarValue)
        {
            for (int i = 1; i <= list.Length; i++)
            {
                csiObject obj = list[i - 1].getCsiObject(component);
                if (obj.getVarS(VarName).Equals(VarValue))
                    return i;
            }
            return 0;
        }
        /// <summary>
        /// Returns the third dot-separated part, or "" when there is none.
        /// </summary>
        public static string getPos(csiComponent component, string link)
        {
            char[] separators = { '.' };
            string[] list = link.Split(separators);
            if (list.Length >= 3)
                return list[2];
            return "";
        }
        /// <summary>
        /// Returns the same third part as getPos.
        /// </summary>
        public static string getVar(csiComponent component, string link)
        {
            char[] separators = { '.' };
            string[] list = link.Split(separators);
            if (list.Length >= 3)
                return list[2];
            return "";
        }
        /// <summary>
        /// Resolves the first link in the string and, if found, runs the csiACT_BASIC_GET_NUM_LINKS
        /// action on it with zero parameters. Nothing happens when the link does not resolve.
        /// </summary>
        public static void sendUpdateCmd(object sender, csiComponent component, string link)
        {
            csiObject obj = getCsiObject(component, link);
            if (!object.Equals(obj, null))
                obj.ExecuteAction(sender, (int)csiAction.csiACT_BASIC_GET_NUM_LINKS, 0, 0, "");
        }
        /// <summary>
        /// Returns 0 for text with fewer than two parts; otherwise it converts the first part and
        /// throws if that part is not numeric.
        /// </summary>
        public static int getType(string link)
        {
            char[] separators = { '.' };
            string[] list = link.Split(separators);
            if (list.Length >= 2)
                return Convert.ToInt32(list[0]);
            return 0;
        }
        /// <summary>
        /// Returns 0 for text with fewer than two parts; otherwise it converts the second part.
        /// </summary>
        public static int getObjID(string link)
        {
            char[] separators = { '.' };
            string[] list = link.Split(separators);
            if (list.Length >= 2)
                return Convert.ToInt32(list[1]);
            return 0;
        }
    }

    /// <summary>
    /// A message line that can carry a target object (type and ID), a document name, a link name
    /// and its own component for resolving the target.
    /// </summary>
    public class csiObjectMsgLink
    {
        public string msg;
        public int ot_type;
        public int objID;
        public Tipo tipo;
        public string doc;
        public string linkName;
        public csiComponent cmp = null;

        public csiObjectMsgLink(string msg, int ot_type, int objID, Tipo tipo)
        {
            this.msg = msg;
            this.ot_type = ot_type;
            this.objID = objID;
            this.tipo = tipo;
        }
        public csiObjectMsgLink(string msg, int ot_type, int objID)
        {
            this.msg = msg;
            this.ot_type = ot_type;
            this.objID = objID;
            this.tipo = Tipo.generico;
        }
        public csiObjectMsgLink(string msg, Tipo tipo)
        {
            this.msg = msg;
            this.ot_type = 0;
            this.objID = 0;
            this.tipo = tipo;
        }
        public csiObjectMsgLink(string msg)
        {
            this.msg = msg;
            this.ot_type = 0;
            this.objID = 0;
            this.tipo = Tipo.generico;
        }
        /// <summary>
        /// Leaves ot_type and objID at 0, so isLink is false even though a link name is stored, and
        /// marks the message as an error.
        /// </summary>
        public csiObjectMsgLink(string msg, string linkName)
        {
            this.msg = msg;
            this.linkName = linkName;
            this.tipo = Tipo.error;
        }
        public csiObjectMsgLink(csiComponent cmp, string msg, int ot_type, int objID, Tipo tipo)
        {
            this.cmp = cmp;
            this.msg = msg;
            this.ot_type = ot_type;
            this.objID = objID;
            this.tipo = tipo;
        }
        public csiObjectMsgLink(csiComponent cmp, string msg, int ot_type, int objID)
        {
            this.cmp = cmp;
            this.msg = msg;
            this.ot_type = ot_type;
            this.objID = objID;
            this.tipo = Tipo.generico;
        }
        /// <summary>
        /// A document check message: there is no target object, but isDoc is true and ToString
        /// still appends the arrow.
        /// </summary>
        public csiObjectMsgLink(csiComponent cmp, string msg, string doc)
        {
            this.cmp = cmp;
            this.msg = msg;
            this.ot_type = 0;
            this.objID = 0;
            this.tipo = Tipo.checkdoc;
            this.doc = doc;
        }
        public bool isLink()
        {
            return this.ot_type != 0;
        }
        public bool isDoc()
        {
            return this.tipo == Tipo.checkdoc;
        }
        public string getLink()
        {
            return this.ot_type.ToString() + "." + this.objID.ToString();
        }

        /// <summary>
        /// Plain messages show only their text. Messages with a target object or a document check
        /// get " -&gt;" appended.
        /// </summary>
        public override string ToString()
        {
            if (ot_type == 0 && tipo != Tipo.checkdoc) return msg;
            return msg + " ->";
        }

        /// <summary>
        /// When the message carries its own component, that component is used and any exception
        /// from the lookup is swallowed, giving null. Otherwise the caller's component is used
        /// without a catch.
        /// </summary>
        public csiObject getCsiObject(csiComponent component)
        {
            if (object.Equals(this.cmp,null))
                return component.getObject(ot_type, "ID", this.objID.ToString());
            else
            {
                csiObject obj = null;
                try
                {
                    obj = cmp.getObject(ot_type, "ID", this.objID.ToString());
                }
                catch
                {
                }
                return obj;
            }
        }

        public enum Tipo { generico, commento, checkmodel, warning, error,log, checkdoc };
    }
}
