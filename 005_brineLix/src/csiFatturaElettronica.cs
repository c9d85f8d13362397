/*
 * Builds an Italian electronic invoice (FatturaElettronica library, private-party defaults) from a
 * sale invoice and writes it as indented XML. Export recalculates the invoice, then resolves the
 * customer through two lookups: client by code, then registry entry by name. It fills the supplier
 * from Prestatore and the customer from that registry entry, then adds one body holding the
 * document totals and one detail line plus one summary per invoice item. It returns false if
 * either lookup fails, and true once the file is written.
 */
using selbeZa;
using FatturaElettronica.Ordinaria;
using FatturaElettronica.Ordinaria.FatturaElettronicaBody;
using FatturaElettronica.Ordinaria.FatturaElettronicaBody.DatiBeniServizi;
using FatturaElettronica.Ordinaria.FatturaElettronicaHeader;
using FatturaElettronica.Common;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace brineLix
{
    public class csiFatturaElettronica
    {
        public static bool Export(csiComponent component, csiFatturaVendita fattura, csiAnagrafica Prestatore,String filename)
        {
            int CapInd = 27;
            FatturaOrdinaria fatturaElettronica = new FatturaOrdinaria();
            // The instance created on the line above is replaced at once by the library's factory
            // result.
            fatturaElettronica = FatturaOrdinaria.CreateInstance(FatturaElettronica.Defaults.Instance.Privati);
            // Recalculation runs before Totale and the items are read below.
            fattura.recalc("@calc");
            // Both lookups use the invoice's own component, whereas the items are fetched from the
            // component parameter.
            csiCliente Cli = (csiCliente)fattura.component.getObject((int)typeMessage.mClienti, "Codice", fattura.Cliente);
            if (Cli == null) return false;
            csiAnagrafica Cliente = (csiAnagrafica)fattura.component.getObject((int)typeMessage.mAnagrafe, "Nominativo", Cli.Nominativo);
            // A missing registry entry returns false before anything is written, so no file is
            // created.
            if (Cliente == null) return false;
            FatturaElettronicaHeader header = fatturaElettronica.FatturaElettronicaHeader;
            List<FatturaElettronicaBody> body = fatturaElettronica.FatturaElettronicaBody;

            header.DatiTrasmissione.CodiceDestinatario = "KRRH6B9";
            header.CedentePrestatore.DatiAnagrafici.IdFiscaleIVA.IdPaese = "IT";
            header.CedentePrestatore.DatiAnagrafici.IdFiscaleIVA.IdCodice = Prestatore.PIVA;
            // The VAT number is used for the tax code as well.
            header.CedentePrestatore.DatiAnagrafici.CodiceFiscale = Prestatore.PIVA;
            header.CedentePrestatore.DatiAnagrafici.Anagrafica.Denominazione = Prestatore.Nominativo;
            header.CedentePrestatore.DatiAnagrafici.RegimeFiscale = "RF01";
            header.CedentePrestatore.Sede.Indirizzo = Prestatore.Indirizzo;
            // The street number is left empty, so any number must already be part of Indirizzo.
            header.CedentePrestatore.Sede.NumeroCivico = "";
            header.CedentePrestatore.Sede.CAP = Prestatore.CAP;
            header.CedentePrestatore.Sede.Comune = Prestatore.Comune;
            header.CedentePrestatore.Sede.Provincia = Prestatore.Provincia;
            header.CedentePrestatore.Sede.Nazione = "IT";
            header.CedentePrestatore.IscrizioneREA.Ufficio = "NA";
            header.CedentePrestatore.IscrizioneREA.NumeroREA = "490060";
            header.CedentePrestatore.IscrizioneREA.CapitaleSociale = CapInd;
            header.CedentePrestatore.IscrizioneREA.SocioUnico = "SM";
            header.CedentePrestatore.IscrizioneREA.StatoLiquidazione = "LN";
            header.CedentePrestatore.Contatti.Email = Prestatore.Email;

            header.CessionarioCommittente.DatiAnagrafici.IdFiscaleIVA.IdPaese = "IT";
            header.CessionarioCommittente.DatiAnagrafici.IdFiscaleIVA.IdCodice = Cliente.PIVA;
            header.CessionarioCommittente.DatiAnagrafici.Anagrafica.Denominazione = Cliente.Nominativo;
            header.CessionarioCommittente.Sede.Indirizzo = Cliente.Indirizzo;
            header.CessionarioCommittente.Sede.NumeroCivico = "";
            header.CessionarioCommittente.Sede.CAP = Cliente.CAP;
            header.CessionarioCommittente.Sede.Comune = Cliente.Comune;
            header.CessionarioCommittente.Sede.Provincia = Cliente.Provincia;
            header.CessionarioCommittente.Sede.Nazione = "IT";

            //Dati documento
            //--------------------------------
            body.Add(new FatturaElettronicaBody());

            body[0].DatiGenerali.DatiGeneraliDocumento.TipoDocumento = "TD01";
            body[0].DatiGenerali.DatiGeneraliDocumento.Divisa = "EUR";
            body[0].DatiGenerali.DatiGeneraliDocumento.Numero = fattura.Numero;
            body[0].DatiGenerali.DatiGeneraliDocumento.Data = fattura.Data;
            // Totale and the other amounts are converted to decimal as they stand. No rounding is
            // applied here.
            body[0].DatiGenerali.DatiGeneraliDocumento.ImportoTotaleDocumento = Convert.ToDecimal(fattura.Totale);

            //dettaglio documento
            //--------------------------------
            csiObject[] voci = component.getObjects((int)typeMessage.mFatturaVenditaVoci, "Fattura", fattura.Numero);
            if (voci != null)
            {
                int j = 0;
                // Each item is cast to csiVoceFatturaVendita, so an object of any other type
                // throws.
                foreach (csiVoceFatturaVendita Voce in voci)
                {
                    DettaglioLinee dettaglio = new DettaglioLinee();
                    dettaglio.NumeroLinea = ++j;
                    dettaglio.Descrizione = Voce.Descrizione;
                    dettaglio.Quantita = Convert.ToDecimal(Voce.Qta);
                    dettaglio.UnitaMisura = "NR.";
                    dettaglio.PrezzoUnitario = Convert.ToDecimal(Voce.PrezzoU);
                    dettaglio.PrezzoTotale = Convert.ToDecimal(Voce.Imponibile);
                    // The rate is set only when the VAT code contains "22". For example, "IVA22"
                    // gives 22, while any other code leaves the library's default rate in place.
                    if (Voce.codIVA.Contains("22"))
                    {
                        dettaglio.AliquotaIVA = 22;
                    }
                    body[0].DatiBeniServizi.DettaglioLinee.Add(dettaglio);

                    // One summary is added per item, so two items at the same rate produce two
                    // summary entries rather than one merged total.
                    DatiRiepilogo riepilogo = new DatiRiepilogo();
                    if (Voce.codIVA.Contains("22"))
                    {
                        riepilogo.AliquotaIVA = 22;
                    }
                    riepilogo.ImponibileImporto = Convert.ToDecimal(Voce.Imponibile);
                    riepilogo.Imposta = Convert.ToDecimal(Voce.IVA);
                    riepilogo.EsigibilitaIVA = "I";
                    body[0].DatiBeniServizi.DatiRiepilogo.Add(riepilogo);
                }
            }

            //Dati pagamento
            //--------------------------------
            double pagato = fattura.Pagato;

            XmlWriterSettings xs = new XmlWriterSettings { Indent = true };
            // XmlWriter.Create overwrites any existing file at this path.
            using (XmlWriter writer = XmlWriter.Create(filename, xs))
            {
                // The document is written without validation, so missing or inconsistent fields
                // reach the file unchanged.
                fatturaElettronica.WriteXml(writer);
            }

            return true;
        }
    }
}
