namespace selbeZa
{
    /// <summary>
    /// importazione ed esportazione in shapefile: il formato non è letto né scritto, Import ed Export
    /// restituiscono false come il convertitore di base
    /// </summary>
    public class csiConvertShp : csiConvert
    {
        public csiConvertShp(csiComponent component) : base(component)
        {
        }
    }
}
