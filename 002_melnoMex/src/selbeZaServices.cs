using System;

namespace selbeZa.core
{
    /// <summary>
    /// Servizi esterni usati dal programma (per esempio "google.maps", "google.elevation"): la
    /// chiave di ciascuno si legge dalla configurazione dell'applicazione, alla voce
    /// &lt;servizio&gt;.apiKey. Un servizio senza chiave non è disponibile (null).
    /// </summary>
    public static class services
    {
        public class ServiceResponse
        {
            public string service;
            public string apiKey;

            public ServiceResponse(string service, string apiKey)
            {
                this.service = service;
                this.apiKey = apiKey;
            }
        }

        public static ServiceResponse getInfoService(string service)
        {
            string key = csiConfig.getValue(service + ".apiKey", "");
            if (key.Equals(""))
                return null;
            return new ServiceResponse(service, key);
        }
    }
}
