/*
 * Stores document references (type 282) that tie a Document path or URL to a link, a context and a
 * Tipo, and offers static helpers for the "sfondo" kind. The helpers build a filter on Link,
 * Context and Tipo='sfondo' and ask the component for one matching object. They then return that
 * object, delete it, or read its Document.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Google.Maps;


namespace selbeZa
{
	public class csiDocReference : csiObject
	{
		public csiDocReference(csiComponent component) : base(component)
		{

		}
		/// <summary>
		/// Unlike the single-argument constructor, this one runs init; the three-argument form
		/// makes init optional.
		/// </summary>
		public csiDocReference(csiComponent component, int index) : base(component, index)
		{
			this.init();
		}
		public csiDocReference(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit) this.init();
		}
		public override void setDefault()
		{
			base.setDefault();
		}


		public override void init()
		{
			base.init();
		}


		public override string objectName()
		{
			return "DocReference";
		}

		public override int csiType()
		{
			return 282;
		}

		[Browsable(false)]
		public string Context
		{
			get { return getVarS("Context"); }
			set { setVar("Context", value); }
		}

		[Description("Tipo")]
		[Category("A) Generale")]
		public string Tipo
		{
			get { return getVarS("Tipo"); }
			set { setVar("Tipo", value); }
		}
		[Editor(typeof(edsReferenceFileNameEditor), typeof(UITypeEditor))]
		[Description("Localizzazione del documento associato path/url")]
		[Category("A) Generale")]
		public string Document
		{
			get { return getVarS("Document"); }
			set { setVar("Document", value); }
		}

		public static new csiDocReference add(csiComponent component, string Tipo, string link, string context, string document)
		{
			csiDocReference doc = new csiDocReference(component);
			doc.createDataRow();
			doc.setDefault();
			doc.Tipo = Tipo;
			doc.Link = link;
			doc.Context = context;
			doc.Document = document;
			component.addNewObject(doc);
			return doc;
		}

		public static csiDocReference addSfondo(csiComponent component, string link, string context, string document)
		{
			// A new record is added on every call, without looking for an existing sfondo for the
			// same link and context.
			return add(component, "sfondo", link, context, document);
		}

		private static string escapeFilter(string value)
		{
			// Doubles single quotes so a value cannot close the quoted literal in the filter; for
			// example, l'a becomes l''a. Null becomes an empty string.
			return value == null ? "" : value.Replace("'", "''");
		}

		public static void deleteSfondo(csiComponent component, string link, string context)
		{
			// Removes at most the one object getObjectF returns, and does nothing when none
			// matches.
			csiDocReference doc = (csiDocReference)component.getObjectF(282, "Link='" + escapeFilter(link) + "' AND Context='" + escapeFilter(context) + "' AND Tipo='sfondo'");
			if (doc != null)
				component.removeObject(doc.csiType(), doc.ID);
		}

		public static string getFilenameSfondo(csiComponent component, string link, string context)
		{
			csiDocReference doc = (csiDocReference)component.getObjectF(282, "Link='" + escapeFilter(link) + "' AND Context='" + escapeFilter(context) + "' AND Tipo='sfondo'");
			// An empty string signals that no matching reference exists.
			if (doc == null)
				return "";
			return doc.Document;
		}

		public static csiDocReference getSfondo(csiComponent component, string link, string context)
		{
			return (csiDocReference)component.getObjectF(282, "Link='" + escapeFilter(link) + "' AND Context='" + escapeFilter(context) + "' AND Tipo='sfondo'");
		}
	}
}
