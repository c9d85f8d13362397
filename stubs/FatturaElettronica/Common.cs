// Stand-in for the FatturaElettronica library (FatturaElettronica.Common, FatturaElettronica.Defaults),
// written from what 005_brineLix calls: the blocks shared by the header's parties (IdFiscaleIVA,
// Anagrafica, the address) and the transmission format of invoices to private parties (FPR12).
// Each block turns itself into the elements of the public FatturaPA 1.2 schema, leaving out
// empty values and empty blocks. It does not validate, sign, or read invoices back.
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace FatturaElettronica.Common
{
    public class IdFiscaleIVA
    {
        public string IdPaese { get; set; }
        public string IdCodice { get; set; }

        internal XElement ToXml(string name)
        {
            return Xml.Block(name, Xml.Text("IdPaese", IdPaese), Xml.Text("IdCodice", IdCodice));
        }
    }

    public class Anagrafica
    {
        public string Denominazione { get; set; }

        internal XElement ToXml()
        {
            return Xml.Block("Anagrafica", Xml.Text("Denominazione", Denominazione));
        }
    }

    /// <summary>The address of either party (IndirizzoType).</summary>
    public class Sede
    {
        public string Indirizzo { get; set; }
        public string NumeroCivico { get; set; }
        public string CAP { get; set; }
        public string Comune { get; set; }
        public string Provincia { get; set; }
        public string Nazione { get; set; }

        internal XElement ToXml(string name)
        {
            return Xml.Block(name,
                Xml.Text("Indirizzo", Indirizzo),
                Xml.Text("NumeroCivico", NumeroCivico),
                Xml.Text("CAP", CAP),
                Xml.Text("Comune", Comune),
                Xml.Text("Provincia", Provincia),
                Xml.Text("Nazione", Nazione));
        }
    }

    internal static class Xml
    {
        internal const string Namespace = "http://ivaservizi.agenziaentrate.gov.it/docs/xsd/fatture/v1.2";

        /// <summary>The element with its non-null children, or null when it has none.</summary>
        internal static XElement Block(string name, params XElement[] children)
        {
            XElement[] c = children.Where(x => x != null).ToArray();
            return c.Length == 0 ? null : new XElement(name, c);
        }

        internal static XElement Text(string name, string value)
        {
            return string.IsNullOrEmpty(value) ? null : new XElement(name, value);
        }

        internal static XElement Integer(string name, int value)
        {
            return new XElement(name, value.ToString(CultureInfo.InvariantCulture));
        }

        // Amount2DecimalType and RateType: two decimals.
        internal static XElement Amount2(string name, decimal? value)
        {
            return value.HasValue ? new XElement(name, value.Value.ToString("0.00", CultureInfo.InvariantCulture)) : null;
        }

        // Amount8DecimalType and QuantitaType: two to eight decimals.
        internal static XElement Amount8(string name, decimal? value)
        {
            return value.HasValue ? new XElement(name, value.Value.ToString("0.00######", CultureInfo.InvariantCulture)) : null;
        }

        internal static XElement Date(string name, DateTime value)
        {
            return new XElement(name, value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
        }
    }
}

namespace FatturaElettronica.Defaults
{
    /// <summary>The kind of invoice: it gives the transmission format and the document version.</summary>
    public class Instance
    {
        public static readonly Instance Privati = new Instance("FPR12");

        private Instance(string formatoTrasmissione)
        {
            FormatoTrasmissione = formatoTrasmissione;
        }

        internal string FormatoTrasmissione { get; private set; }
    }
}
