/*
 * Describes a document reference record of data type 282 that ties a Link and a Context to a
 * Document path or URL, with Tipo naming the kind of reference. The static helpers handle
 * references of Tipo "sfondo": addSfondo creates one through add. getSfondo, getFilenameSfondo and
 * deleteSfondo each look one up through component.getObjectF, with a filter on Link, Context and
 * Tipo built from quoted values.
 */
using System;
using System.Data.OleDb;
using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace selbeZa
{
    public class zenlelixDocReference : zenlelixObject
    {
        /// <summary>
        /// Unlike the index constructor, this one does not call init; the three-argument form calls
        /// it only when bInit is true.
        /// </summary>
        public zenlelixDocReference(zenlelixComponent component) : base(component, 0) { }
        public zenlelixDocReference(zenlelixComponent component, int index) : base(component, index) { init(); }
        public zenlelixDocReference(zenlelixComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        #region defaults
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }
        #endregion

        #region names
        public override string objectName()
        {
            return "DocReference";
        }
        public override int zenlelixType()
        {
            return 282;
        }
        #endregion

        #region methods
        /// <summary>
        /// Creates the row, applies defaults, assigns the four values and only then registers the
        /// object with the component. No check is made for an existing reference with the same Link
        /// and Context.
        /// </summary>
        public static zenlelixDocReference add(zenlelixComponent component, string Tipo, string link,string context,string document)
        {
            zenlelixDocReference zenlelix = new zenlelixDocReference(component);
            zenlelix.createDataRow();
            zenlelix.setDefault();
            zenlelix.Tipo = Tipo;
            zenlelix.Link = link;
            zenlelix.Context = context;
            zenlelix.Document = document;
            component.addNewObject(zenlelix);
            return zenlelix;
        }
        #endregion

        #region accessories
        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted filter literal; for example,
        /// "l'indice" becomes "l''indice". A null value becomes an empty string.
        /// </summary>
        private static string quoteFilter(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        public static zenlelixDocReference addSfondo(zenlelixComponent component, string link, string context, string document)
        {
            return zenlelixDocReference.add(component, "sfondo", link, context, document);
        }
        public static void deleteSfondo(zenlelixComponent component, string link, string context)
        {
            // When no reference matches, nothing is removed; otherwise the match is removed by its
            // type and ID.
            zenlelixDocReference zenlelix = (zenlelixDocReference)component.getObjectF(282, "Link='" + quoteFilter(link) + "' AND Context='" + quoteFilter(context) + "' AND Tipo='sfondo'");
            if(zenlelix != null) component.removeObject(zenlelix.zenlelixType(), zenlelix.ID);
        }
        public static string getFilenameSfondo(zenlelixComponent component, string link, string context)
        {
            zenlelixDocReference zenlelix = (zenlelixDocReference)component.getObjectF(282, "Link='" + quoteFilter(link) + "' AND Context='" + quoteFilter(context) + "' AND Tipo='sfondo'");
            // An empty string is returned when no matching "sfondo" reference exists.
            if (zenlelix == null) return "";
            return zenlelix.Document;
        }
        public static zenlelixDocReference getSfondo(zenlelixComponent component, string link, string context)
        {
            // Returned as found, so it can be null; the other helpers check for null after the
            // same lookup.
            zenlelixDocReference zenlelix = (zenlelixDocReference)component.getObjectF(282, "Link='" + quoteFilter(link) + "' AND Context='" + quoteFilter(context) + "' AND Tipo='sfondo'");
            return zenlelix;
        }
        #endregion

        #region properties
        private const string catGenerale = "A) Generale";
        /// <summary>
        /// Hidden from the property grid, so Context is set only in code, as add does.
        /// </summary>
        [Browsable(false)]
        public string Context
        {
            set
            {
                setVar("Context", value);
            }
            get
            {
                return getVarS("Context");
            }
        }
        [Description("Tipo")]
        [Category(zenlelixDocReference.catGenerale)]
        public string Tipo
        {
            set
            {
                setVar("Tipo", value);
            }
            get
            {
                return getVarS("Tipo");
            }
        }
        /// <summary>
        /// Edited in the property grid with a file name editor; this is the value getFilenameSfondo
        /// returns.
        /// </summary>
        [Editor(typeof(edsReferenceFileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Localizzazione del documento associato path/url")]
        [Category(zenlelixDocReference.catGenerale)]
        public string Document
        {
            set
            {
                setVar("Document", value);
            }
            get
            {
                return getVarS("Document");
            }
        }
        #endregion
    }
}
