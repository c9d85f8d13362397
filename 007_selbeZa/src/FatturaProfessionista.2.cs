/*
 * Works out a professional's invoice from competenze and spese plus three whole-number percentage
 * rates, filling every result field at once. The constructor passes its inputs to set, which
 * stores them and then calls calc. The field initializers of 2, 21 and 20 are always replaced by
 * the constructor's arguments. Writing a rate or amount field directly leaves the results out of
 * date until calc runs again.
 */
namespace selbeZa
{
    public class FatturaProfessionista
    {
        public double competenze;
        public double spese;
        public double cassa;
        public double iva;
        public double imponibileIVA;
        public double totale;
        public double ritenuta;
        public double netto;
        public double aliquota_cassa=2;
        public double aliquota_iva=21;
        public double aliquota_ritenuta=20;
        public FatturaProfessionista(double competenze, double spese, double aliquota_cassa, double aliquota_iva, double aliquota_ritenuta)
        {
            set(competenze, spese, aliquota_cassa, aliquota_iva, aliquota_ritenuta);
        }
        public void set(double competenze, double spese, double aliquota_cassa, double aliquota_iva, double aliquota_ritenuta)
        {
            this.competenze = competenze;
            this.spese = spese;
            this.aliquota_cassa = aliquota_cassa;
            this.aliquota_iva = aliquota_iva;
            this.aliquota_ritenuta = aliquota_ritenuta;
            calc();
        }
        /// <summary>
        /// Example with competenze 1000, spese 100 and rates 2, 21, 20: cassa 20, imponibileIVA
        /// 1120, iva 235.2, totale 1355.2, ritenuta 200 (taken on competenze only), netto 1155.2.
        /// </summary>
        public void calc()
        {
            cassa = competenze * aliquota_cassa / 100;
            imponibileIVA = competenze + spese + cassa;
            iva = imponibileIVA * aliquota_iva / 100;
            totale = imponibileIVA + iva;
            ritenuta = competenze * aliquota_ritenuta / 100;
            netto = totale - ritenuta;
        }
    }
}
