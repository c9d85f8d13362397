namespace selbeZa
{
    /// <summary>
    /// importazione da LandXML: il formato non è letto, Import restituisce false come il convertitore di base
    /// </summary>
    public class csiConvertLandXML : csiConvert
    {
        public csiConvertLandXML(csiComponent component) : base(component)
        {
        }
    }
}
