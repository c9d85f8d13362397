// Stand-in for the FatturaElettronica library (FatturaElettronica.Ordinaria and its header and
// body namespaces), written from what 005_brineLix calls: the ordinary invoice (FatturaPA 1.2,
// FatturaElettronicaHeader with DatiTrasmissione, CedentePrestatore, CessionarioCommittente;
// FatturaElettronicaBody with DatiGenerali and DatiBeniServizi) written by WriteXml with the
// element names and order of the public schema. Only the elements that the callers fill are
// modelled; empty ones are left out. It does not validate, sign, or read invoices back.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using FatturaElettronica.Common;
using Header = FatturaElettronica.Ordinaria.FatturaElettronicaHeader;
using Body = FatturaElettronica.Ordinaria.FatturaElettronicaBody;

namespace FatturaElettronica.Ordinaria
{
    public class FatturaOrdinaria
    {
        private string _versione;

        public FatturaOrdinaria()
        {
            FatturaElettronicaHeader = new Header.FatturaElettronicaHeader();
            FatturaElettronicaBody = new List<Body.FatturaElettronicaBody>();
        }

        public Header.FatturaElettronicaHeader FatturaElettronicaHeader { get; set; }
        public List<Body.FatturaElettronicaBody> FatturaElettronicaBody { get; set; }

        /// <summary>A new invoice of the given kind: its version and transmission format.</summary>
        public static FatturaOrdinaria CreateInstance(global::FatturaElettronica.Defaults.Instance instance)
        {
            var f = new FatturaOrdinaria();
            f._versione = instance.FormatoTrasmissione;
            f.FatturaElettronicaHeader.DatiTrasmissione.FormatoTrasmissione = instance.FormatoTrasmissione;
            return f;
        }

        /// <summary>Writes the whole invoice, p:FatturaElettronica with its header and bodies.</summary>
        public void WriteXml(XmlWriter w)
        {
            XNamespace p = Xml.Namespace;
            var root = new XElement(p + "FatturaElettronica",
                new XAttribute(XNamespace.Xmlns + "p", Xml.Namespace),
                new XAttribute(XNamespace.Xmlns + "ds", "http://www.w3.org/2000/09/xmldsig#"),
                new XAttribute(XNamespace.Xmlns + "xsi", "http://www.w3.org/2001/XMLSchema-instance"));
            if (!string.IsNullOrEmpty(_versione))
                root.Add(new XAttribute("versione", _versione));
            root.Add(FatturaElettronicaHeader.ToXml());
            foreach (Body.FatturaElettronicaBody b in FatturaElettronicaBody)
                root.Add(b.ToXml());
            if (w.WriteState == WriteState.Start)
                w.WriteStartDocument();
            root.WriteTo(w);
        }
    }
}

namespace FatturaElettronica.Ordinaria.FatturaElettronicaHeader
{
    public class FatturaElettronicaHeader
    {
        public FatturaElettronicaHeader()
        {
            DatiTrasmissione = new DatiTrasmissione();
            CedentePrestatore = new CedentePrestatore();
            CessionarioCommittente = new CessionarioCommittente();
        }

        public DatiTrasmissione DatiTrasmissione { get; set; }
        public CedentePrestatore CedentePrestatore { get; set; }
        public CessionarioCommittente CessionarioCommittente { get; set; }

        internal XElement ToXml()
        {
            return new XElement("FatturaElettronicaHeader",
                DatiTrasmissione.ToXml(),
                CedentePrestatore.ToXml(),
                CessionarioCommittente.ToXml());
        }
    }

    public class DatiTrasmissione
    {
        public string FormatoTrasmissione { get; set; }
        public string CodiceDestinatario { get; set; }

        internal XElement ToXml()
        {
            return Xml.Block("DatiTrasmissione",
                Xml.Text("FormatoTrasmissione", FormatoTrasmissione),
                Xml.Text("CodiceDestinatario", CodiceDestinatario));
        }
    }

    public class CedentePrestatore
    {
        public CedentePrestatore()
        {
            DatiAnagrafici = new DatiAnagraficiCedentePrestatore();
            Sede = new Sede();
            IscrizioneREA = new IscrizioneREA();
            Contatti = new Contatti();
        }

        public DatiAnagraficiCedentePrestatore DatiAnagrafici { get; set; }
        public Sede Sede { get; set; }
        public IscrizioneREA IscrizioneREA { get; set; }
        public Contatti Contatti { get; set; }

        internal XElement ToXml()
        {
            return Xml.Block("CedentePrestatore",
                DatiAnagrafici.ToXml(),
                Sede.ToXml("Sede"),
                IscrizioneREA.ToXml(),
                Contatti.ToXml());
        }
    }

    public class DatiAnagraficiCedentePrestatore
    {
        public DatiAnagraficiCedentePrestatore()
        {
            IdFiscaleIVA = new IdFiscaleIVA();
            Anagrafica = new Anagrafica();
        }

        public IdFiscaleIVA IdFiscaleIVA { get; set; }
        public string CodiceFiscale { get; set; }
        public Anagrafica Anagrafica { get; set; }
        public string RegimeFiscale { get; set; }

        internal XElement ToXml()
        {
            return Xml.Block("DatiAnagrafici",
                IdFiscaleIVA.ToXml("IdFiscaleIVA"),
                Xml.Text("CodiceFiscale", CodiceFiscale),
                Anagrafica.ToXml(),
                Xml.Text("RegimeFiscale", RegimeFiscale));
        }
    }

    public class IscrizioneREA
    {
        public string Ufficio { get; set; }
        public string NumeroREA { get; set; }
        public decimal? CapitaleSociale { get; set; }
        public string SocioUnico { get; set; }
        public string StatoLiquidazione { get; set; }

        internal XElement ToXml()
        {
            return Xml.Block("IscrizioneREA",
                Xml.Text("Ufficio", Ufficio),
                Xml.Text("NumeroREA", NumeroREA),
                Xml.Amount2("CapitaleSociale", CapitaleSociale),
                Xml.Text("SocioUnico", SocioUnico),
                Xml.Text("StatoLiquidazione", StatoLiquidazione));
        }
    }

    public class Contatti
    {
        public string Email { get; set; }

        internal XElement ToXml()
        {
            return Xml.Block("Contatti", Xml.Text("Email", Email));
        }
    }

    public class CessionarioCommittente
    {
        public CessionarioCommittente()
        {
            DatiAnagrafici = new DatiAnagraficiCessionarioCommittente();
            Sede = new Sede();
        }

        public DatiAnagraficiCessionarioCommittente DatiAnagrafici { get; set; }
        public Sede Sede { get; set; }

        internal XElement ToXml()
        {
            return Xml.Block("CessionarioCommittente",
                DatiAnagrafici.ToXml(),
                Sede.ToXml("Sede"));
        }
    }

    public class DatiAnagraficiCessionarioCommittente
    {
        public DatiAnagraficiCessionarioCommittente()
        {
            IdFiscaleIVA = new IdFiscaleIVA();
            Anagrafica = new Anagrafica();
        }

        public IdFiscaleIVA IdFiscaleIVA { get; set; }
        public Anagrafica Anagrafica { get; set; }

        internal XElement ToXml()
        {
            return Xml.Block("DatiAnagrafici",
                IdFiscaleIVA.ToXml("IdFiscaleIVA"),
                Anagrafica.ToXml());
        }
    }
}

namespace FatturaElettronica.Ordinaria.FatturaElettronicaBody
{
    public class FatturaElettronicaBody
    {
        public FatturaElettronicaBody()
        {
            DatiGenerali = new DatiGenerali();
            DatiBeniServizi = new DatiBeniServizi.DatiBeniServizi();
        }

        public DatiGenerali DatiGenerali { get; set; }
        public DatiBeniServizi.DatiBeniServizi DatiBeniServizi { get; set; }

        internal XElement ToXml()
        {
            return new XElement("FatturaElettronicaBody",
                DatiGenerali.ToXml(),
                DatiBeniServizi.ToXml());
        }
    }

    public class DatiGenerali
    {
        public DatiGenerali()
        {
            DatiGeneraliDocumento = new DatiGeneraliDocumento();
        }

        public DatiGeneraliDocumento DatiGeneraliDocumento { get; set; }

        internal XElement ToXml()
        {
            return new XElement("DatiGenerali", DatiGeneraliDocumento.ToXml());
        }
    }

    public class DatiGeneraliDocumento
    {
        public string TipoDocumento { get; set; }
        public string Divisa { get; set; }
        public DateTime Data { get; set; }
        public string Numero { get; set; }
        public decimal? ImportoTotaleDocumento { get; set; }

        internal XElement ToXml()
        {
            return new XElement("DatiGeneraliDocumento",
                Xml.Text("TipoDocumento", TipoDocumento),
                Xml.Text("Divisa", Divisa),
                Xml.Date("Data", Data),
                Xml.Text("Numero", Numero),
                Xml.Amount2("ImportoTotaleDocumento", ImportoTotaleDocumento));
        }
    }
}

namespace FatturaElettronica.Ordinaria.FatturaElettronicaBody.DatiBeniServizi
{
    public class DatiBeniServizi
    {
        public DatiBeniServizi()
        {
            DettaglioLinee = new List<DettaglioLinee>();
            DatiRiepilogo = new List<DatiRiepilogo>();
        }

        public List<DettaglioLinee> DettaglioLinee { get; set; }
        public List<DatiRiepilogo> DatiRiepilogo { get; set; }

        internal XElement ToXml()
        {
            return new XElement("DatiBeniServizi",
                DettaglioLinee.Select(d => d.ToXml()),
                DatiRiepilogo.Select(r => r.ToXml()));
        }
    }

    public class DettaglioLinee
    {
        public int NumeroLinea { get; set; }
        public string Descrizione { get; set; }
        public decimal? Quantita { get; set; }
        public string UnitaMisura { get; set; }
        public decimal PrezzoUnitario { get; set; }
        public decimal PrezzoTotale { get; set; }
        public decimal AliquotaIVA { get; set; }

        internal XElement ToXml()
        {
            return new XElement("DettaglioLinee",
                Xml.Integer("NumeroLinea", NumeroLinea),
                Xml.Text("Descrizione", Descrizione),
                Xml.Amount8("Quantita", Quantita),
                Xml.Text("UnitaMisura", UnitaMisura),
                Xml.Amount8("PrezzoUnitario", PrezzoUnitario),
                Xml.Amount8("PrezzoTotale", PrezzoTotale),
                Xml.Amount2("AliquotaIVA", AliquotaIVA));
        }
    }

    public class DatiRiepilogo
    {
        public decimal AliquotaIVA { get; set; }
        public decimal ImponibileImporto { get; set; }
        public decimal Imposta { get; set; }
        public string EsigibilitaIVA { get; set; }

        internal XElement ToXml()
        {
            return new XElement("DatiRiepilogo",
                Xml.Amount2("AliquotaIVA", AliquotaIVA),
                Xml.Amount2("ImponibileImporto", ImponibileImporto),
                Xml.Amount2("Imposta", Imposta),
                Xml.Text("EsigibilitaIVA", EsigibilitaIVA));
        }
    }
}
