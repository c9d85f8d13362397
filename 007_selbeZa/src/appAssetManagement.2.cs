/*
 * Declares an application module for the host framework by overriding csiApp hooks, each returning
 * a fixed value: version, numeric code, title, test status and flags, image, icon and driver
 * names. The constructor sets the base name, config, code and the single function entry.
 * getDomainEnabled decides which domain extensions the module takes part in, using substring
 * matching.
 */
using System;
using System.Linq;

namespace selbeZa
{
    public class appAssetManagement : csiApp
    {
        public override string getVersion()
        {
            return "1.0.1.1";
        }

        public override int getCode()
        {
            return 122;
        }
        public override string getAppTitle()
        {
            return "Asset Management 2024";
        }
        public override bool isTest()
        {
            return true;
        }
        public override long getTestFlags()
        {
            // long.MaxValue sets every bit of the flags value except the sign bit.
            return long.MaxValue;
        }
        public appAssetManagement() : base("Asset Management")
        {
            config = 1L;
            code = "Asset Management";

            funzioni = new string[] { "AM.1 Gestione condominiale" };
        }

        public override bool isMultiDomain()
        {
            return true;
        }
        public override bool getDomainEnabled(string ext)
        {
            // Matching uses Contains, so any extension that includes one of these fragments is
            // enabled, for example "xcondo". A null ext would throw here.
            if (ext.Contains("condo")) return true; 
            else if (ext.Contains("ana")) return true;
            else if (ext.Contains("tip")) return true;
            else if (ext.Contains("btip")) return true;
            else if (ext.Contains("prz")) return true;
            else if (ext.Contains("comuni")) return true;
            else if (ext.Contains("terrain")) return true;
            else
            return false;
        }

        public override string getGroup(string ext)
        {
            // Every extension gets the same group.
            return "Moduli condominio";
        }

        public override bool getDomainTest(string ext)
        {
            return false;
        }
        public override int getModeArchivio(string ext, string tipoArchivio)
        {
            return -1;
        }
        public override int getTypeMainObject(string ext)
        {
            return 0;
        }
        public override string getImageName()
        {
            return "AManagement_start";
        }
        public override int getImageWidth()
        {
            return 930;
        }
        public override int getImageHeight()
        {
            return 350;
        }

        public override string getIconName()
        {
            return "fognature";
        }

        public override string getDriverName()
        {
            return "AssetManagement";
        }

    }


}
