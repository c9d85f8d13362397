// Stand-in for the Xbim toolkit (Xbim.Common, Xbim.Common.Step21, Xbim.IO, Xbim.Ifc), written
// from what 003_Net2Ifc calls: an in-memory IFC4 model (IfcStore) whose Instances creates and
// numbers entities, transactions that drop what they created unless committed, and SaveAs, which
// writes the model as an ISO 10303-21 (STEP) text file: HEADER with the editor's credentials,
// DATA with one #n=IFCENTITY(...); line per entity. It does not read files, keep an undo log of
// changed attributes, check the schema's rules, compute geometry, nor write IFC2x3, ifcXML or
// the xbim database.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Xbim.Common;
using Xbim.Common.Step21;
using Xbim.IO;

namespace Xbim.Common
{
    public interface IPersistEntity
    {
        int EntityLabel { get; }
        IModel Model { get; }
    }

    /// <summary>An entity of the model: its label (#n) and its attributes in schema order.</summary>
    public abstract class PersistEntity : IPersistEntity
    {
        public int EntityLabel { get; internal set; }
        public IModel Model { get; internal set; }

        // Adds the explicit attributes, the inherited ones first; null stands for an unset ($) one.
        internal abstract void GetAttributes(List<object> a);
    }

    public interface IModel
    {
        EntityCollection Instances { get; }
    }

    public sealed class EntityCollection
    {
        private readonly IModel _model;
        internal readonly List<PersistEntity> items = new List<PersistEntity>();
        internal int lastLabel;

        internal EntityCollection(IModel model)
        {
            _model = model;
        }

        public T New<T>() where T : PersistEntity, new()
        {
            return New<T>(null);
        }

        /// <summary>Creates an entity with the next label, adds it to the model and runs init on it.</summary>
        public T New<T>(Action<T> init) where T : PersistEntity, new()
        {
            var e = new T();
            e.EntityLabel = ++lastLabel;
            e.Model = _model;
            items.Add(e);
            if (init != null) init(e);
            return e;
        }

        /// <summary>The entities of type T, in the order they were created.</summary>
        public IEnumerable<T> OfType<T>()
        {
            return items.OfType<T>();
        }
    }

    public interface ITransaction : IDisposable
    {
        void Commit();
    }
}

namespace Xbim.Common.Step21
{
    public enum XbimSchemaVersion
    {
        Ifc4
    }

    /// <summary>Writes a model as ISO 10303-21 text.</summary>
    internal static class StepWriter
    {
        internal static readonly object Derived = new Raw("*");

        internal sealed class Raw
        {
            internal readonly string Text;
            internal Raw(string text) { Text = text; }
        }

        internal interface IStepValue
        {
            string ToStep();
        }

        internal static void Write(TextWriter w, IEnumerable<PersistEntity> entities, string fileName, string schema, Ifc.XbimEditorCredentials c)
        {
            c = c ?? new Ifc.XbimEditorCredentials();
            w.WriteLine("ISO-10303-21;");
            w.WriteLine("HEADER;");
            w.WriteLine("FILE_DESCRIPTION(('ViewDefinition [CoordinationView]'),'2;1');");
            w.WriteLine("FILE_NAME({0},{1},({2}),({3}),{4},{5},{6});",
                Format(fileName),
                Format(DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture)),
                Format(((c.EditorsGivenName ?? "") + " " + (c.EditorsFamilyName ?? "")).Trim()),
                Format(c.EditorsOrganisationName ?? ""),
                Format(((c.ApplicationDevelopersName ?? "") + " " + (c.ApplicationIdentifier ?? "")).Trim()),
                Format(((c.ApplicationFullName ?? "") + " " + (c.ApplicationVersion ?? "")).Trim()),
                Format(""));
            w.WriteLine("FILE_SCHEMA(({0}));", Format(schema));
            w.WriteLine("ENDSEC;");
            w.WriteLine("DATA;");
            foreach (PersistEntity e in entities.OrderBy(x => x.EntityLabel))
            {
                var a = new List<object>();
                e.GetAttributes(a);
                w.WriteLine("#{0}={1}({2});", e.EntityLabel, e.GetType().Name.ToUpperInvariant(), string.Join(",", a.Select(Format)));
            }
            w.WriteLine("ENDSEC;");
            w.WriteLine("END-ISO-10303-21;");
        }

        internal static string Format(object v)
        {
            if (v == null) return "$";
            if (v is Raw) return ((Raw)v).Text;
            if (v is PersistEntity) return "#" + ((PersistEntity)v).EntityLabel;
            if (v is IStepValue) return ((IStepValue)v).ToStep();
            if (v is string) return String((string)v);
            if (v is double) return Real((double)v);
            if (v is int || v is long) return Convert.ToInt64(v).ToString(CultureInfo.InvariantCulture);
            if (v is bool) return (bool)v ? ".T." : ".F.";
            if (v is Enum) return "." + v.ToString() + ".";
            if (v is IEnumerable) return "(" + string.Join(",", ((IEnumerable)v).Cast<object>().Select(Format)) + ")";
            throw new ArgumentException("No STEP form for " + v.GetType().Name);
        }

        // A STEP real always has a decimal point: 0. 1.5 1.E-05
        internal static string Real(double d)
        {
            string s = d.ToString("R", CultureInfo.InvariantCulture);
            int e = s.IndexOf('E');
            string mant = e < 0 ? s : s.Substring(0, e);
            string exp = e < 0 ? "" : s.Substring(e);
            if (mant.IndexOf('.') < 0) mant += ".";
            return mant + exp;
        }

        // Quotes are doubled, backslashes doubled, and characters outside printable ASCII are
        // written as \X2\hhhh\X0\.
        internal static string String(string s)
        {
            var sb = new StringBuilder("'");
            int i = 0;
            while (i < s.Length)
            {
                char ch = s[i];
                if (ch >= 32 && ch < 127)
                {
                    if (ch == '\'') sb.Append("''");
                    else if (ch == '\\') sb.Append("\\\\");
                    else sb.Append(ch);
                    i++;
                }
                else
                {
                    sb.Append("\\X2\\");
                    while (i < s.Length && (s[i] < 32 || s[i] >= 127))
                    {
                        sb.Append(((int)s[i]).ToString("X4"));
                        i++;
                    }
                    sb.Append("\\X0\\");
                }
            }
            return sb.Append("'").ToString();
        }
    }
}

namespace Xbim.IO
{
    public enum XbimStoreType
    {
        InMemoryModel
    }

    public enum StorageType
    {
        Ifc
    }
}

namespace Xbim.Ifc
{
    /// <summary>Who writes the model and with what: it goes into the file's header.</summary>
    public class XbimEditorCredentials
    {
        public string ApplicationDevelopersName { get; set; }
        public string ApplicationFullName { get; set; }
        public string ApplicationIdentifier { get; set; }
        public string ApplicationVersion { get; set; }
        public string EditorsFamilyName { get; set; }
        public string EditorsGivenName { get; set; }
        public string EditorsOrganisationName { get; set; }
    }

    public class IfcStore : IModel, IDisposable
    {
        private readonly XbimEditorCredentials _credentials;
        private readonly XbimSchemaVersion _schema;

        private IfcStore(XbimEditorCredentials credentials, XbimSchemaVersion schema)
        {
            _credentials = credentials;
            _schema = schema;
            Instances = new EntityCollection(this);
        }

        public EntityCollection Instances { get; private set; }

        public static IfcStore Create(XbimEditorCredentials credentials, XbimSchemaVersion schema, XbimStoreType storeType)
        {
            return new IfcStore(credentials, schema);
        }

        public ITransaction BeginTransaction(string name)
        {
            return new Transaction(Instances);
        }

        /// <summary>Writes every entity of the model to path as an IFC (STEP) file.</summary>
        public void SaveAs(string path, StorageType storageType)
        {
            using (var w = new StreamWriter(path, false, new UTF8Encoding(false)))
            {
                w.NewLine = "\r\n";
                StepWriter.Write(w, Instances.items, Path.GetFileName(path), _schema.ToString().ToUpperInvariant(), _credentials);
            }
        }

        public void Dispose()
        {
        }

        // Entities created after Begin stay only if Commit is called before Dispose.
        private sealed class Transaction : ITransaction
        {
            private readonly EntityCollection _instances;
            private readonly int _startLabel;
            private bool _committed;

            internal Transaction(EntityCollection instances)
            {
                _instances = instances;
                _startLabel = instances.lastLabel;
            }

            public void Commit()
            {
                _committed = true;
            }

            public void Dispose()
            {
                if (_committed) return;
                _instances.items.RemoveAll(e => e.EntityLabel > _startLabel);
                _instances.lastLabel = _startLabel;
            }
        }
    }
}
