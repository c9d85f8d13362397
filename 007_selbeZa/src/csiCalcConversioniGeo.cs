/*
 * Converts WGS84 positions between latitude/longitude and UTM northing, easting and zone, in the
 * direction chosen by Trasformazione. Choosing a direction seeds that direction's inputs with
 * sample values. The conversion runs only when recalc receives the name "@calc", for example
 * through ExecuteAction with action 99 and "@calc" in param3. GIS.LLtoUTM and GIS.UTMtoLL do the
 * arithmetic, and their outputs overwrite the opposite group of properties.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCalcConversioniGeo : csiObject
    {
        /// <summary>
        /// Seeds the inputs of the chosen direction: latitude 40.86 and longitude 19.33, or N
        /// 100000 and E 900000. The UTM values go through range-checked setters, so they are stored
        /// only if checkRange accepts them. Nothing is recomputed here.
        /// </summary>
        private void onChangeTrasformazione()
        {
            switch (Trasformazione)
            {
                case "WGS84.LatLon->UTM":
                    WGS84_Lat = 40.86;
                    WGS84_Lon = 19.33;
                    break;
                case "WGS84.UTM->LatLon":
                    WGS84_N = 100e3;
                    WGS84_E = 900e3;
                    break;
            }
        }
        public override bool recalc(string name)
        {
            // Any name other than "@calc" leaves every value untouched and still returns true.
            if (name.Equals("@calc"))
            {
                if (Trasformazione.Equals("WGS84.LatLon->UTM"))
                {
                    double N; double E; string Zone;
                    // Latitude and longitude go in; N, E and the zone text come out. All three are
                    // written back, so a later reverse conversion already has the zone it reads.
                    GIS.LLtoUTM(WGS84_Lat, WGS84_Lon, out N, out E, out Zone);
                    WGS84_N = N; WGS84_E = E; WGS84_Zone = Zone;
                }
                else if (Trasformazione.Equals("WGS84.UTM->LatLon"))
                {
                    double Lat; double Lon;
                    // The zone text is an input here alongside N and E, so it must describe the
                    // same zone as the coordinates.
                    GIS.UTMtoLL(WGS84_N, WGS84_E, WGS84_Zone, out Lat, out Lon);
                    WGS84_Lat = Lat; WGS84_Lon = Lon;
                }
            }
            return true;
        }

        #region gestione modificatore 'catConversione'.
        private GIS.ConversioneWGS84 conv = null;
        private GIS.geoPoint3D geoP = null;

        [DisplayName("Trasformazione"), Description("Tipo di conversione")]
        [Category(catGenerale), TypeConverter(typeof(objStringConverter)), Refresh(true, false, false)]
        public string Trasformazione
        {
            // The first entry, "WGS84.LatLon->UTM", is the default argument of getCheckString.
            get { return getCheckString(csiT.Trasformazione, _ListofTipoTrasformazione[0]); }
            set
            {
                setVar(csiT.Trasformazione, value);
                onChangeTrasformazione();
            }
        }

        [DisplayName("Latitudine"), Description("WGS84 Latitudine"), Category(catLatLon)]
        public Double WGS84_Lat
        {
            get { return getVarD(csiT.WGS84_Lat); }
            set { setVar(csiT.WGS84_Lat, value); }
        }
        [DisplayName("Longitudine"), Description("WGS84 Longitudine"), Category(catLatLon)]
        public Double WGS84_Lon
        {
            get { return getVarD(csiT.WGS84_Lon); }
            set { setVar(csiT.WGS84_Lon, value); }
        }
        [DisplayName("Zona"), Description("WGS84 Zona"), Category(catUTM)]
        public string WGS84_Zone
        {
            get { return getVarS(csiT.WGS84_Zone); }
            set { setVar(csiT.WGS84_Zone, value); }
        }
        [DisplayName("E"), Description("WGS84 E"), Category(catUTM)]
        public Double WGS84_E
        {
            get { return getVarD(csiT.WGS84_E); }
            set
            {
                // A value rejected by checkRange is not stored. showRange is called instead, and
                // the previous E remains.
                if (checkRange(csiT.WGS84_E, value)) setVar(csiT.WGS84_E, value); else showRange(csiT.WGS84_E);
            }
        }
        [DisplayName("N"), Description("WGS84 N"), Category(catUTM)]
        public Double WGS84_N
        {
            get { return getVarD(csiT.WGS84_N); }
            set
            {
                // Follows the same range rule as WGS84_E: a rejected N is not stored and the old
                // value stays.
                if (checkRange(csiT.WGS84_N, value)) setVar(csiT.WGS84_N, value); else showRange(csiT.WGS84_N);
            }
        }
        #endregion

        #region metodi indispensabili
        public override int csiType()
        {
            return 3319;
        }
        public override int getIcon(int mode)
        {
            return 457;
        }
        #endregion
        public csiCalcConversioniGeo(csiComponent component) : base(component, 0) { }
        public csiCalcConversioniGeo(csiComponent component, int index) : base(component, index) { init(); }
        public csiCalcConversioniGeo(csiComponent component, int index, bool bInit) : base(component, index) { init(); }
        #region Metodi obbligatori

        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
        }
        public override string objectName()
        {
            return "CalcConversioniGeo";
        }
        public override bool isSingle()
        {
            return true;
        }
        public override bool isCalcObj()
        {
            return true;
        }
        private const string catGenerale = "A) Generale";
        private const string catLatLon = "B) Latitudine e longitudine";
        private const string catUTM = "C) UTM N,E";
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmd;
            cmd = component.getCommandKey(getCommands(), action);
            // Only action 99 reaches recalc, and it converts only when param3 equals "@calc".
            if (action == 99)
            {
                recalc(param3);
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion
        #region liste tipo oggetto
        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Returns the two direction names only for Trasformazione;
                // GetStandardValuesExclusive keeps entry to that list.
                if (context.PropertyDescriptor.Name == csiT.Trasformazione)
                    return new StandardValuesCollection(_ListofTipoTrasformazione);
                else
                    return null;
            }
        }

        static string[] _ListofTipoTrasformazione = new string[]{ "WGS84.LatLon->UTM","WGS84.UTM->LatLon"};
        #endregion
    }
}
