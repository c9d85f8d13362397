/*
 * Registers the Asset Management application with the csiApp framework by returning fixed values
 * for version, code, title, images and driver name. It reports itself as a test app. It is
 * multi-domain: getDomainEnabled accepts an extension when it contains any of seven substrings,
 * every extension is placed in the same group, and none reports a domain test.
 */
using System;

namespace selbeZa
{
    public class appAssetManagement : csiApp
    {
        public override string getVersion() { return "1.0.1.1"; }
        public override int getCode() { return 122;}
        public override string getAppTitle() { return "Asset Management 2024"; }
        public override bool isTest() { return true; }
        /// <summary>
        /// long.MaxValue sets all 63 non-sign bits, so any test against a positive single-bit mask
        /// succeeds.
        /// </summary>
        public override long getTestFlags() { return long.MaxValue; }
        public appAssetManagement()
            : base("Asset Management") 
        {
            config = 0x01;
            code = "Asset Management";
            funzioni = new string[] { "AM.1 Gestione condominiale" };
        }
        public override bool isMultiDomain() { return true; }
        /// <summary>
        /// Matching is a case-sensitive substring search anywhere in ext, so for example "xcondo1"
        /// is enabled. A null ext throws on the first Contains call.
        /// </summary>
        public override bool getDomainEnabled(string ext) 
        {
            if (ext.Contains("condo")) return true;
            if (ext.Contains("ana")) return true;
            if (ext.Contains("tip")) return true;
            if (ext.Contains("btip")) return true;
            if (ext.Contains("prz")) return true;
            if (ext.Contains("comuni")) return true;  
            if (ext.Contains("terrain")) return true;
            return false;
        }
        public override string getGroup(string ext)
        {
            return "Moduli condominio";
        }
        public override bool getDomainTest(string ext) 
        { 
            return false; 
        }
        public override int getModeArchivio(string ext, string tipoArchivio) { return -1; }
        public override int getTypeMainObject(string ext)
        {
            return 0;
        }
        
        public override string getImageName() { return "AManagement_start"; }
        public override int getImageWidth() { return 930; }
        public override int getImageHeight() { return 350; }
        public override string getIconName() { return "fognature"; }
        public  override string getDriverName() { return "AssetManagement"; }
    }
}
