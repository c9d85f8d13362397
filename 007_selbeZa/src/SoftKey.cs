/*
 * Manages software licenses by storing encoded activation records in fixed slots inside a key file
 * and checking them against a machine code taken from the volume serial number of the key file's
 * drive, and by asking remote activation services over HTTP. On the local path, activateLocal
 * writes a record with writeCrypt at BASE_ADDRESS + (appCode-1)*PACK_SIZE. checkLocalActivation
 * and readLocalActivation read the same fields back with readCrypt in the same order, and
 * checkSWKey turns the result into an AuthenticateObject. The machine code comes from getPCCode
 * and is scrambled by cryptNumSerial through the mat table. On the remote path,
 * authenticateLicense5 parses a dash-separated reply to a GET, while authenticateLicense6 posts
 * JSON and maps a ResponseLicense. Both remote paths fill the same AuthenticateObject shape.
 */
using System;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Net;
using Newtonsoft.Json;

namespace selbeZa
{
    public class SoftKey
    {
        /// <summary>
        /// Sent unchanged as the Authorization header on every request to the service-6 endpoints
        /// (activate, checkregister, register/free).
        /// </summary>
        private const string token6 = "AUTH_TOKEN_PLACEHOLDER";
        /// <summary>
        /// Read only as an 8-byte array, through BitConverter, at the start of getCryptBlock and
        /// getDecryptBlock.
        /// </summary>
        private const ulong keyCript = 33753UL;
        /// <summary>
        /// Has two roles. It is the marker that a valid record must decode to in its first Int32
        /// field, and it is the additive offset that getCrypt and getDecrypt apply to every stored
        /// value.
        /// </summary>
        private const int magic_number = 240364;
        /// <summary>
        /// Byte offset of the slot for appCode 1. checkSWKey also uses it as the amount added to a
        /// year value below 2000.
        /// </summary>
        private const int BASE_ADDRESS = 2000;
        private const int MAX_PROT = 150;
        private const int MAX_LEN_Username = 50;
        /// <summary>
        /// Stride between per-application slots. One record takes 4+2+2+2+20+100+8+8+2+2+2 = 152
        /// bytes, so each 160-byte slot has 8 bytes left over, and deactivateLocal zeroes all 160.
        /// </summary>
        private const int PACK_SIZE = 160;
        private const int MIN_FILE_SIZE = 26000;

        /// <summary>
        /// Shape of the JSON returned by getLicenseConfig. Its server value is the base URL that
        /// callers pass to authenticateLicense6, checkFreeRegistration and sendEmailLink.
        /// </summary>
        public class LicenseConfig
        {
            public string server { get; set; }
        }

        /// <summary>
        /// Reply body of the service-6 activate call, deserialized by Json.NET. Properties missing
        /// from the JSON keep their defaults, so a reply without ok reads as false and is treated
        /// as a failure.
        /// </summary>
        public class ResponseLicense
        {
            public Int64 flag { get; set; }
            public Int64 flagE { get; set; }
            public DateTime? ExpiredDate { get; set; }
            public Boolean demo { get; set; }
            public string activationcode { get; set; }
            public Boolean ok { get; set; }
            public string info { get; set; }
        }

        /// <summary>
        /// Common result of the local and remote checks. bError marks failure, info carries a
        /// message on some failure paths, and flags packs "flag:flagE:demo" as colon-separated text
        /// that getFlag, getExtendedFlag and isDemo split apart again.
        /// </summary>
        public class AuthenticateObject
        {
            public Boolean bError;
            public string activationCode;
            public string flags;
            public Boolean bScadenza;
            public DateTime? scadenza;
            public Boolean demo;
            public string info;

            public AuthenticateObject()
            {
                activationCode = "";
                flags = "0";
                bScadenza = false;
                // scadenza starts as the current time even though bScadenza is false, so readers
                // should test bScadenza before trusting the date.
                scadenza = DateTime.Now;
                bError = false;
            }

            /// <summary>
            /// Returns the day of the expiry, or 0 when scadenza is null. It is null only after
            /// authenticateLicense6 copies a missing ExpiredDate; the same rule holds for
            /// getScadenzaMM and getScadenzaYY.
            /// </summary>
            public int getScadenzaDD()
            {
                if (scadenza.HasValue)
                    return scadenza.Value.Day;
                return 0;
            }

            public int getScadenzaMM()
            {
                if (scadenza.HasValue)
                    return scadenza.Value.Month;
                return 0;
            }

            public int getScadenzaYY()
            {
                if (scadenza.HasValue)
                    return scadenza.Value.Year;
                return 0;
            }

            /// <summary>
            /// String.Split always returns at least one element, so this reads the part before the
            /// first colon. The default "0" gives 0, while an empty or non-numeric part makes
            /// Convert.ToInt64 throw FormatException.
            /// </summary>
            public Int64 getFlag()
            {
                string[] parts = flags.Split(':');
                if (parts != null && parts.Length != 0)
                    return Convert.ToInt64(parts[0]);
                return 0;
            }

            /// <summary>
            /// Returns the second colon-separated part. checkSWKey and authenticateLicense5 store
            /// flags with no colon unless the server's token contains one, so their results give 0
            /// here.
            /// </summary>
            public Int64 getExtendedFlag()
            {
                string[] parts = flags.Split(':');
                if (parts != null && parts.Length > 1)
                    return Convert.ToInt64(parts[1]);
                return 0;
            }

            /// <summary>
            /// True only when a third part exists and is exactly "1". authenticateLicense6 writes
            /// only two parts and reports demo in the separate demo field instead.
            /// </summary>
            public Boolean isDemo()
            {
                string[] parts = flags.Split(':');
                return parts != null && parts.Length > 2 && parts[2].Equals("1");
            }
        }

        /// <summary>
        /// In-memory image of one key-file slot. Only magic through aa are written and read, in
        /// declaration order, and validation takes no part in the file layout.
        /// </summary>
        public struct ActivationInfo
        {
            public Int32 magic;
            public Int16 appCode;
            public Int16 maior;
            public Int16 minor;
            /// <summary>
            /// Always sized to 10 before use, matching the 10 Int16 values written for the
            /// installation code.
            /// </summary>
            public Int16[] installationCode;
            /// <summary>
            /// Sized to MAX_LEN_Username (50). Each element holds one UTF-16 code unit of the user
            /// name cast to Int16, and unused trailing slots stay 0.
            /// </summary>
            public Int16[] username;
            public Int64 flags;
            public Int64 flagsE;
            public Int16 gg;
            public Int16 mm;
            public Int16 aa;
            public Int32 validation;
        }

        /// <summary>
        /// Same fields as ActivationInfo but without flagsE and validation.
        /// </summary>
        public struct ActivationInfo2020
        {
            public Int32 magic;
            public Int16 appCode;
            public Int16 maior;
            public Int16 minor;
            public Int16[] installationCode;
            public Int16[] username;
            public Int64 flags;
            public Int16 gg;
            public Int16 mm;
            public Int16 aa;
        }


        #region DLL
        /// <summary>
        /// Win32 volume query, used only by getPCCode to get the serial number of the key file's
        /// drive. The native function returns nonzero on success.
        /// </summary>
        [DllImport("kernel32.dll")]
        static extern long GetVolumeInformation(string PathName,
        System.Text.StringBuilder VolumeNameBuffer,
        UInt32 VolumeNameSize,
        ref UInt32 VolumeSerialNumber,
        ref UInt32 MaximumComponentLength,
        ref UInt32 FileSystemFlags,
        System.Text.StringBuilder FileSystemNameBuffer,
        UInt32 FileSystemNameSize);

        #endregion

        #region AUTENTICAZIONE_LICENZA
        /// <summary>
        /// verifica se il programma è registrato
        /// </summary>
        /// <param name="keyFileName">file chiave</param>
        /// <param name="appCode">codice programma</param>
        /// <param name="appVersion">versione programma</param>     
        /// <returns>struttura info attivazione</returns>
        public static AuthenticateObject checkSWKey(string keyFileName, int appCode, string appVersion ,string username )
        {
            Int16 gg = 0;
            Int16 mm = 0;
            Int16 aa = 0;

            AuthenticateObject ao = new AuthenticateObject();
            // Returns null when the slot fails any check, and the out parameters are then left at
            // 0. File errors from File.OpenRead are not caught here and reach the caller.
            long[] f = checkLocalActivation(keyFileName, (short)appCode, appVersion , username , out gg, out mm, out aa);
            ao.bError = (f == null);

            // A stored day above 31 or month above 12 throws out the whole date, so the record is
            // treated as having no expiry.
            if (gg > 31 || mm > 12)
            {
                gg = 0;
                mm = 0;
                aa = 0;
            }

            // Any nonzero part marks the license as expiring. A year value below 2000 gets 2000
            // added before the DateTime is built, so a short stored year is read relative to that
            // base.
            if (gg > 0 || mm > 0 || aa > 0)
            {
                ao.bScadenza = true;
                if (aa < BASE_ADDRESS)
                    aa += BASE_ADDRESS;
                ao.scadenza = new DateTime(aa, mm, gg);
            }

            // Only f[0] (flags) is kept, with no colon, so getFlag returns it, while
            // getExtendedFlag returns 0 and isDemo returns false for a local check.
            if (ao!=null && f!=null)
                ao.flags = f[0].ToString();
            return ao;

        }

        /// <summary>
        /// license local activation
        /// </summary>
        /// <param name="keyFileName">l'eseguibile</param>
        /// <param name="appCode"></param>
        /// <param name="appVersion"></param>
        /// <param name="username"></param>
        /// <param name="flags"></param>
        /// <param name="flagsE"></param>
        /// <param name="gg"></param>
        /// <param name="mm"></param>
        /// <param name="aa"></param>
        /// <returns></returns>
        public static Boolean activateSWKey(string keyFileName, int appCode, string appVersion, string username, Int64 flags, Int64 flagsE, int gg, int mm, int aa)
        {
            try
            {
                // activateLocal returns magic_number (240364) on success, so the > 0 test turns it
                // into true. Any exception, such as an unparsable version or an unwritable file,
                // becomes false.
                return activateLocal(keyFileName, (short)appCode, appVersion, username, flags, flagsE, (short)gg, (short)mm, (short)aa) > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region LOCAL_ACTIVATION
        /// <summary>
        /// local check
        /// </summary>
        /// <param name="keyFileName"></param>
        /// <param name="appCode"></param>
        /// <returns></returns>
        public static Int64 [] checkLocalActivation(string keyFileName , Int16 appCode, string version, string username,  out Int16 gg, out Int16 mm, out Int16 aa)
        {
            
            // The out values must be set before any early exit; they stay 0 unless a fully valid
            // record is found.
            gg = mm = aa = 0;

            FileStream f = File.OpenRead(keyFileName);     
            using (f)
            {
               ActivationInfo a = new ActivationInfo();
               Int16 m = 1;
               Int16 mnr = 0;
               // Splits the version at the first dot: "3.2" gives m=3 and mnr=2, and "4" gives m=4
               // and mnr=0. Text after the dot must be numeric, so "3.2.1" makes Convert.ToInt16
               // throw.
               int xx = version.IndexOf(".");
               if ( xx >= 0)
               {
                   m = Convert.ToInt16(version.Substring(0, xx));
                   mnr = Convert.ToInt16(version.Substring(xx + 1 , version.Length-xx-1));
               }
               else
               {
                   m = Convert.ToInt16(version);
                   mnr = 0;
               }

               a.installationCode = new Int16[10];
               a.username = new Int16[MAX_LEN_Username];

               // The installation code is computed fresh from the current drive and then compared
               // element by element with the stored one, which ties the record to the volume it
               // was written on.
               Int16 [] ic = getInstallationCode(keyFileName);

               // Seeks to the slot for this application: appCode 1 starts at byte 2000 and appCode
               // 3 at 2000 + 2*160 = 2320.
               f.Position = BASE_ADDRESS + (appCode-1)* PACK_SIZE;
               // Each readCrypt call must match the type and order used by activateLocal, because
               // the record has no field markers and one mismatch shifts every field after it.
               readCrypt(f, out a.magic);
               readCrypt(f, out a.appCode);
               readCrypt(f, out a.maior);
               readCrypt(f, out a.minor);
               for ( int i=1 ; i<=10 ; i++ )
               {
                    readCrypt(f, out a.installationCode[i-1]);
               }
               for (int i = 1; i <= MAX_LEN_Username; i++)
               {
                   readCrypt(f, out a.username[i-1]);
               }
               readCrypt(f, out a.flags);
               readCrypt(f, out a.flagsE);
               readCrypt(f, out a.gg);
               readCrypt(f, out a.mm);
               readCrypt(f, out a.aa);
               

                    // Version rule: accept when the stored major version is higher, or equal with
                    // a minor version at least as high. A record stored as 4.0 accepts version
                    // 3.9, while a record stored as 3.1 rejects version 3.2.
                    if (a.magic == magic_number && a.appCode == appCode && a.maior >= m)
                    {
                        if (a.maior != m || a.minor >= mnr)
                        {
                            Boolean valid = true;

                            // The installation code must match in all 10 positions, and the first
                            // difference rejects the record.
                            for (int i = 1; i <= 10; i++)
                               if (a.installationCode[i - 1] != ic[i - 1])
                               {
                                   valid = false;
                                   break;
                               }

                            // Compares only as many characters as the caller's name has, capped at
                            // 50. Stored characters beyond that length are not checked, so an
                            // empty username skips this test.
                            if (valid)
                                for (int i = 1; i <= username.Length && i <= MAX_LEN_Username; i++)
                                    if (a.username[i - 1] != (Int16)username[i - 1])
                                    {
                                        valid = false;
                                        break;
                                    }

                            // Both checks passed: the date parts are copied out, and flags and
                            // flagsE are returned as a two-element array.
                            if (valid)
                            {
                                f.Close();
                                gg = a.gg;
                                mm = a.mm;
                                aa = a.aa;

                                return new Int64[] { a.flags, a.flagsE };
                            }
                        }
                    }
                
            }
            // Reached when the magic, application code, version, installation code or user name
            // does not match. A slot cleared by deactivateLocal decodes its magic as 0 - 240364
            // and fails here.
            f.Close();
            return null;
        }

        /// <summary>
        /// retrieve local activation info
        /// </summary>
        /// <param name="keyFileName">the executable</param>
        /// <param name="appCode">application identifier</param>
        /// <returns></returns>
        public static ActivationInfo readLocalActivation(string keyFileName, Int32 appCode )
        {
            // Unlike checkLocalActivation, this does not check appCode, version or user name. It
            // returns the decoded struct in every case, so callers must test a.magic themselves to
            // tell a valid slot from garbage.
            ActivationInfo a = new ActivationInfo();

            FileStream f = File.OpenRead(keyFileName);
            if (f != null)
            {
               a.installationCode = new Int16[10];
               a.username = new Int16[MAX_LEN_Username];

               Int16 [] ic = getInstallationCode(keyFileName);

               // Same slot arithmetic and field order as activateLocal; see checkLocalActivation.
               f.Position = BASE_ADDRESS + (appCode - 1) * PACK_SIZE;
               readCrypt(f, out a.magic);
               readCrypt(f, out a.appCode);
               readCrypt(f, out a.maior);
               readCrypt(f, out a.minor);
               for ( int i=1 ; i<=10 ; i++ )
               {
                    readCrypt(f, out a.installationCode[i-1]);
               }
               for (int i = 1; i <= MAX_LEN_Username; i++)
               {
                   readCrypt(f, out a.username[i-1]);
               }
               readCrypt(f, out a.flags);
               readCrypt(f, out a.flagsE);
               readCrypt(f, out a.gg);
               readCrypt(f, out a.mm);
               readCrypt(f, out a.aa);
               
                   // The magic and installation-code checks only decide whether the stream is
                   // closed before returning; both paths return the same populated struct.
                   if (a.magic == magic_number )
                   {
                            Boolean valid = true;

                            for (int i = 1; i <= 10; i++)
                               if (a.installationCode[i - 1] != ic[i - 1])
                               {
                                   valid = false;
                                   break;
                               }

                            if (valid)
                            {
                                f.Close();

                                return a;
                            }
                   }
                
            }
            f.Close();
            return a;
        }

        /// <summary>
        /// local activation in file <paramref name="keyFileName"/>. 
        /// In the current version the file is both the programm executable is used to retrieve the PC identifier and store the activation information.
        /// Activation information are discoverable by this version of the programm but since magic number and installation identifier are encrypted 
        /// is not possible reuse it for future programm with another identifier "appCode"
        /// </summary>
        /// <param name="keyFileName"></param>
        /// <param name="appCode"></param>
        /// <param name="username"></param>
        /// <param name="flags"></param>
        /// <param name="flagsE"></param>
        /// <param name="gg"></param>
        /// <param name="mm"></param>
        /// <param name="aa"></param>
        /// <returns></returns>
        public static Int32 activateLocal(string keyFileName , Int16 appCode, string version, string username, Int64 flags, Int64 flagsE, Int16 gg, Int16 mm, Int16 aa)
        {

            // File.OpenWrite opens an existing file without truncating it, so only the slot bytes
            // are overwritten and the rest of the file is kept. Seeking past the end and writing
            // extends the file.
            FileStream f = File.OpenWrite(keyFileName);
            ActivationInfo a = new ActivationInfo();     
            if (f != null)
            {
               // Values are stored as given. The gg, mm and aa ranges are checked only later, when
               // checkSWKey reads them back.
               a.magic = magic_number;
               a.appCode = appCode;
               a.flags = flags;
               a.flagsE = flagsE;
               a.gg = gg;
               a.mm = mm;
               a.aa = aa;


               a.installationCode = new Int16[10];
               a.username = new Int16[MAX_LEN_Username];

               // Parses the version exactly as checkLocalActivation does, so the stored maior and
               // minor values compare correctly on the next check.
               int xx = version.IndexOf(".");
               if (xx >= 0)
               {
                   a.maior = Convert.ToInt16(version.Substring(0, xx));
                   a.minor = Convert.ToInt16(version.Substring(xx + 1, version.Length - xx-1));
               }
               else
               {
                   a.maior = Convert.ToInt16(version);
                   a.minor = 0;
               }


               // Replaces the array allocated just above with the code of the current drive. When
               // getPCCode finds no volume information this is null, and the write loop below
               // throws on it.
               a.installationCode = getInstallationCode(keyFileName);
               // Copies at most 50 characters, each as its UTF-16 code unit. Longer names are cut
               // off, and shorter ones leave zeros that readers also compare only up to the
               // caller's name length.
               for (int i = 1; i <= username.Length; i++)
               {
                   if (i <= MAX_LEN_Username)
                       a.username[i-1] = (Int16)username[i-1];
               }

               // Writes 152 bytes starting at the application's slot: magic, appCode, version,
               // installation code, user name, both flag words and the date.
               f.Position = BASE_ADDRESS + (appCode - 1) * PACK_SIZE;
               writeCrypt(f, a.magic);
               writeCrypt(f, a.appCode);
               writeCrypt(f, a.maior);
               writeCrypt(f, a.minor);
               for ( int i=1 ; i<=10 ; i++)
                   writeCrypt(f, a.installationCode[i-1]);
               for (int i = 1; i <= MAX_LEN_Username; i++)
               {
                   writeCrypt(f, a.username[i - 1]);
               }
               writeCrypt(f, a.flags);
               writeCrypt(f, a.flagsE);
               writeCrypt(f, a.gg);
               writeCrypt(f, a.mm);
               writeCrypt(f, a.aa);

               f.Close();

               // The success value is magic_number itself, which activateSWKey tests with > 0.
               return magic_number;
            }

            return 0;
        }

        /// <summary>
        /// overwrite activation area in file
        /// </summary>
        /// <param name="keyFileName"></param>
        /// <returns></returns>
        public static Boolean deactivateLocal(string keyFileName, Int16 appCode  )
        {

            FileStream f = File.OpenWrite(keyFileName);
            if (f != null)
            {
               // Targets the same slot offset as activateLocal for this appCode.
               f.Position = BASE_ADDRESS + (appCode - 1) * PACK_SIZE;
               Byte [] buffer = new Byte[PACK_SIZE];

               // Zeroing the full 160-byte slot makes every later read decode magic as -240364,
               // which no check accepts.
               f.Write(buffer, 0, PACK_SIZE);

              f.Close();

               return true;
            }


            return false;
        }
        #endregion

        #region FTP_ACTIVATION
        /// <summary>
        /// legge dati di attivazione da internet
        /// </summary>
        /// <param name="EMail"></param>
        /// <param name="ProductKey"></param>
        /// <param name="CodeApp"></param>
        /// <param name="versionApp"></param>
        /// <param name="installationCode"></param>
        /// <param name="activationCode"></param>
        /// <returns></returns>
        public static AuthenticateObject authenticateLicense5(string EMail, string ProductKey, string CodeApp, string versionApp, string installationCode , string activationCode )
        {

            // Any failure is returned as bError = true on this object. Exceptions from the network
            // call are not passed to the caller.
            AuthenticateObject ao = new AuthenticateObject();
            string baseURL = "https://www.activation-server.example/activation/activation5/activation5_1.aspx";

            string request = "ERROR";

            System.Net.WebClient c = new System.Net.WebClient();
            // Parameters are joined into the query string as given, with no escaping applied.
            string url = baseURL + "?ProductKey=" + ProductKey + "&InstallationCode=" + installationCode + "&CodeApp=" + CodeApp + "&VersionApp=" + versionApp + "&EMail=" + EMail;
            try
            {
                request = c.DownloadString(url);
            }
            catch (Exception)
            {

                ao.bError = true;
                return ao;

            }

            // A body equal to "ERROR" counts as a failure, and so does a download that throws.
            if ( request.Equals ( "ERROR" ) )
            {
                ao.bError = true;
                return ao;
            }

            // Only the first line of the reply is parsed. The parts that form the activation code
            // must not include the CR LF pair.
            int x1 = request.IndexOf("\r\n");
            if ( x1>=0 )
                request = request.Substring(0, x1);



           
                // Expected reply: ten dash-separated activation parts (tokens 0 to 9), the flags
                // (token 10), and optionally day, month and year (tokens 11 to 13). Fewer than 11
                // tokens is an error.
                string[] tokens = request.Split('-');
                if ((tokens.Length < 11) )
                {
                    ao.bError = true;
                    return ao;
                }
               
                //cifratura codice (non devono essere presenti i due caratteri \r\n)
                string localQuery = "";
                // An expiry is read only when all three date tokens exist, so a reply with 12 or
                // 13 tokens activates without an expiry.
                if (tokens.Length >= 14)
                {

                    try
                    {
                        // DateTime takes year, month, day, so the tokens are used in reverse order
                        // (13, 12, 11). A bad date is reported in info as day-month-year.
                        ao.scadenza = new DateTime(Convert.ToInt16(tokens[13]), Convert.ToInt16(tokens[12]) ,Convert.ToInt16(tokens[11]));
                        ao.bScadenza = true;
                    }
                    catch
                    {
                        ao.bError = true;

                        ao.info = "scadenza errata: " + tokens[11] + "-" + tokens[12] + "-" + tokens[13];

                        return ao;
                    }

                }

                // Rebuilds the first ten tokens into "t0-t1-...-t9", the same dash-joined ten-part
                // shape that CodeToString produces, before comparing it with the caller's code.
                for (int cont = 1; cont <= 10; cont++)
                {
                    if (cont < 10)
                    {
                        localQuery = localQuery + tokens[cont - 1] + "-";
                    }
                    else
                        localQuery = localQuery + tokens[cont - 1] ;
                }

                // The comparison is exact and case-sensitive. Any difference rejects the
                // activation, even though a valid expiry may already be set on ao.
                if (!localQuery.Equals(activationCode))
                {
                    ao.bError = true;

                    ao.info = "attivazione errata";

                    return ao;
                }

                ao.activationCode = localQuery;

                // flags takes token 10 verbatim, so getFlag and the other accessors parse it only
                // if it is numeric text, possibly with colons.
                ao.flags = tokens[10];
               

                return ao;

    }

        #endregion

        #region CHIAVI_SERVIZIO
        /// <summary>
        /// Fetches the JSON that names the service-6 server. It returns null when the download
        /// throws, which lets callers tell that case apart from a parsed result.
        /// </summary>
        public static LicenseConfig getLicenseConfig()
        {
            string request = "";
            
            using (WebClient wc = new WebClient())
            {
                try
                {
                    wc.Headers.Add(HttpRequestHeader.ContentType, "application/json");
                    request = wc.DownloadString("https://www.activation-server.example/license/license.json");
                }
                catch (Exception)
                {
                    return null;
                }
            }

            // Json.NET returns null for a body of "null", and exceptions from malformed JSON are
            // not caught here.
            return JsonConvert.DeserializeObject<LicenseConfig>(request);
        }
        // license protocol return in the form { ["ok"] : true/false  [info] : "string"
        public static AuthenticateObject authenticateLicense6(string server, string EMail, string ProductKey, string CodeApp, string versionApp, string installationCode, string activationCode)
        {

            // The expected reply is a JSON object with ok and info. On success it also carries
            // flag, flagE, ExpiredDate, demo and activationcode, as mapped by ResponseLicense.
            AuthenticateObject ao = new AuthenticateObject();
            string baseURL = server + "/activate";

            string request = "ERROR";

            try
            {
                // Anonymous-type property names become the JSON keys EMail, ProductKey, CodeApp,
                // versionApp and installationCode. The activation code is checked locally
                // afterwards and is not sent.
                var data = new { EMail, ProductKey, CodeApp, versionApp, installationCode };

                using (WebClient wc = new WebClient())
                {
                    var json = JsonConvert.SerializeObject(data);
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";
                    wc.Headers[HttpRequestHeader.Authorization] = token6;
                    // WebClient throws for non-success HTTP status codes, so server rejections
                    // that use error statuses end up in the catch below. info then carries the
                    // message, URL, application code and version.
                    request = wc.UploadString(new Uri(baseURL), "POST", json);
                }
            }
            catch (Exception e)
            {

                ao.bError = true;
                ao.info = e.Message + "(" + baseURL + ") " + CodeApp + ":" + versionApp;
                return ao;

            }

            ResponseLicense rl = null;

            try
            {
                // Deserialization errors and a null result are reported as separate failures.
                rl = JsonConvert.DeserializeObject<ResponseLicense>(request);
            }
            catch ( Exception exc)
            {
                ao.bError = true;
                ao.info = exc.Message;
                return ao;
            }

            if ( rl == null )
            {
                ao.bError = true;
                ao.info = "NULL";
                return ao;
            }


            // When ok is false the server's info text is passed through as the failure message.
            if ( rl.ok == true)
            {
                // The expiry and demo state are copied before the activation-code check, so a
                // rejected result may still carry them.
                ao.scadenza = rl.ExpiredDate;
                ao.bScadenza = ao.scadenza.HasValue;
                ao.demo = rl.demo;

                // The server's activation code must exactly equal the caller's code.
                if (! rl.activationcode.Equals(activationCode) )
                {
                    ao.bError = true;
                    ao.info = "attivazione errata";
                    return ao;                    

                }

                ao.activationCode = rl.activationcode;
                // Packs "flag:flagE" so that getFlag and getExtendedFlag can split it. A demo part
                // is not added; the demo state is kept in ao.demo.
                ao.flags = rl.flag.ToString() + ":" + rl.flagE.ToString();
                return ao;
            }

            ao.bError = true;
            ao.info = rl.info;
            return ao;

        }

        // service 6.1 register email
        // license protocol return in the form { ["ok"] : true/false  [info] : "string"
        public static Boolean checkFreeRegistration(string server, string EMail,  string CodeApp, string versionApp)
        {
            
            // Posts EMail, CodeApp and versionApp to the checkregister endpoint.
            string baseURL = server + "/checkregister";

            try
            {
                var data = new { EMail, CodeApp, versionApp };

                using (WebClient wc = new WebClient())
                {
                    var json = JsonConvert.SerializeObject(data);
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";
                    wc.Headers[HttpRequestHeader.Authorization] = token6;
                    // The response body is ignored. The result only reflects whether the POST
                    // finished without an exception, and a non-success HTTP status throws in
                    // WebClient.
                    wc.UploadString(new Uri(baseURL), "POST", json);
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        public static Boolean sendEmailLink(string server, string EMail, string ProductKey, string CodeApp, string versionApp)
        {

            // Posts EMail, ProductKey, CodeApp and versionApp to the register/free endpoint. As
            // with checkFreeRegistration, only a completed POST counts and the reply body is not
            // read.
            string baseURL = server + "/register/free";

            try
            {
                var data = new { EMail, ProductKey, CodeApp, versionApp };

                using (WebClient wc = new WebClient())
                {
                    var json = JsonConvert.SerializeObject(data);
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";
                    wc.Headers[HttpRequestHeader.Authorization] = token6;
                    wc.UploadString(new Uri(baseURL), "POST", json);
                }
            }
            catch
            {
                return false;
            }

            return true;
        }
        #endregion

        #region LINKER
        /// <summary>
        /// Substitution table for cryptNumSerial. The row is the value being replaced and the
        /// column is the rotating index irp-1 (0 to 9), so every input value must be a valid row
        /// index.
        /// </summary>
        static byte[,] mat = new byte[,]
        {
                {62, 255, 132, 208, 74, 119, 232, 239, 206, 243},
                {146, 245, 160, 17, 191, 27, 67, 46, 184, 6},
                {160, 192, 157, 253, 220, 26, 187, 60, 218, 146},
                {192, 254, 149, 221, 181, 212, 65, 188, 7, 23},
                {83, 246, 34, 90, 205, 92, 182, 187, 80, 14},
                {43, 165, 40, 240, 154, 160, 226, 50, 36, 31},
                {208, 150, 176, 169, 134, 185, 30, 33, 237, 177},
                {64, 227, 118, 215, 232, 0, 181, 232, 103, 151},
                {108, 116, 188, 85, 201, 28, 148, 244, 68, 44},
                {135, 86, 247, 157, 197, 170, 246, 30, 119, 26},
                {236, 162, 123, 42, 181, 150, 170, 148, 253, 26},
                {5, 210, 73, 86, 198, 58, 25, 99, 216, 148},
                {222, 30, 5, 239, 28, 112, 91, 169, 72, 172},
                {153, 231, 44, 130, 200, 78, 225, 207, 44, 250},
                {109, 102, 194, 64, 181, 166, 116, 211, 40, 180},
                {46, 15, 237, 2, 79, 73, 227, 206, 166, 254},
                {130, 25, 123, 118, 126, 94, 192, 42, 9, 31},
                {190, 18, 99, 99, 129, 54, 53, 56, 68, 244},
                {0, 13, 157, 240, 252, 92, 141, 228, 212, 150},
                {158, 54, 253, 247, 199, 57, 225, 174, 226, 78},
                {124, 39, 12, 28, 172, 158, 203, 9, 213, 8},
                {8, 96, 78, 41, 81, 36, 166, 179, 71, 33},
                {82, 145, 201, 164, 6, 201, 6, 89, 181, 179},
                {151, 144, 180, 86, 252, 237, 138, 202, 206, 157},
                {248, 200, 210, 123, 34, 88, 106, 137, 233, 79},
                {95, 101, 174, 68, 138, 83, 135, 236, 82, 113},
                {193, 115, 67, 46, 69, 195, 90, 5, 18, 147},
                {109, 26, 168, 122, 147, 244, 163, 94, 234, 38},
                {175, 181, 195, 229, 188, 229, 138, 150, 253, 180},
                {139, 106, 142, 255, 132, 13, 148, 123, 138, 255},
                {91, 39, 117, 136, 247, 95, 72, 84, 125, 215},
                {144, 80, 157, 174, 193, 212, 246, 158, 133, 105},
                {245, 31, 156, 34, 162, 155, 39, 81, 228, 115},
                {36, 37, 140, 29, 42, 158, 212, 70, 182, 99},
                {25, 114, 136, 78, 139, 178, 244, 211, 132, 141},
                {160, 59, 101, 239, 0, 60, 128, 199, 117, 255},
                {34, 23, 226, 67, 240, 16, 86, 169, 248, 87},
                {19, 74, 8, 81, 0, 2, 201, 53, 130, 111},
                {203, 44, 229, 26, 210, 169, 99, 237, 148, 223},
                {141, 30, 46, 78, 0, 186, 233, 66, 35, 64},
                {67, 30, 184, 113, 250, 87, 160, 13, 80, 194},
                {213, 88, 107, 86, 243, 56, 58, 105, 102, 68},
                {62, 76, 99, 199, 128, 98, 183, 5, 19, 120},
                {195, 231, 109, 237, 130, 91, 189, 232, 191, 100},
                {219, 44, 128, 225, 247, 75, 186, 31, 229, 100},
                {119, 191, 233, 175, 6, 179, 7, 71, 0, 80},
                {85, 92, 24, 27, 232, 172, 110, 32, 59, 5},
                {111, 75, 38, 38, 82, 177, 39, 107, 41, 125},
                {2, 159, 79, 83, 107, 30, 242, 218, 91, 239},
                {32, 100, 84, 161, 237, 225, 229, 16, 211, 66},
                {19, 66, 52, 123, 108, 165, 207, 227, 64, 190},
                {242, 149, 36, 235, 125, 24, 11, 249, 184, 114},
                {240, 18, 30, 147, 202, 64, 97, 214, 95, 160},
                {43, 135, 225, 34, 22, 182, 72, 38, 80, 36},
                {96, 86, 118, 147, 140, 90, 134, 87, 31, 139},
                {53, 59, 58, 147, 217, 101, 125, 249, 92, 115},
                {123, 25, 116, 169, 4, 85, 58, 145, 164, 1},
                {223, 194, 128, 7, 81, 29, 15, 228, 221, 28},
                {17, 206, 63, 235, 52, 106, 114, 70, 66, 189},
                {161, 63, 248, 235, 11, 132, 28, 55, 12, 173},
                {10, 243, 28, 70, 27, 104, 150, 210, 59, 66},
                {167, 226, 26, 51, 24, 113, 114, 98, 5, 117},
                {89, 32, 16, 108, 247, 66, 157, 208, 136, 181},
                {57, 99, 115, 183, 55, 165, 249, 185, 62, 231},
                {121, 224, 253, 202, 9, 162, 231, 123, 88, 78},
                {6, 187, 35, 255, 95, 146, 13, 213, 71, 251},
                {91, 178, 14, 53, 26, 37, 136, 246, 139, 54},
                {101, 25, 22, 68, 13, 86, 144, 245, 62, 17},
                {186, 103, 84, 252, 175, 145, 231, 113, 106, 7},
                {47, 211, 189, 113, 229, 33, 44, 116, 66, 143},
                {158, 131, 64, 244, 190, 205, 128, 69, 153, 144},
                {241, 229, 80, 160, 105, 240, 166, 199, 108, 222},
                {1, 188, 34, 51, 125, 186, 54, 148, 37, 138},
                {116, 23, 203, 173, 86, 28, 30, 33, 113, 161},
                {82, 43, 6, 77, 106, 196, 172, 241, 188, 129},
                {72, 13, 223, 156, 210, 133, 14, 5, 209, 21},
                {208, 102, 50, 48, 175, 30, 73, 171, 65, 248},
                {139, 194, 100, 208, 228, 178, 113, 142, 32, 118},
                {120, 66, 96, 138, 219, 165, 26, 144, 230, 34},
                {187, 6, 240, 228, 239, 90, 64, 5, 48, 76},
                {238, 51, 128, 100, 220, 193, 224, 151, 36, 6},
                {12, 10, 239, 50, 71, 41, 80, 21, 29, 16},
                {44, 109, 75, 65, 50, 151, 150, 196, 132, 193},
                {119, 210, 16, 100, 224, 218, 171, 43, 143, 23},
                {169, 76, 109, 43, 152, 196, 255, 0, 133, 201},
                {220, 119, 235, 93, 140, 146, 142, 174, 13, 165},
                {167, 185, 105, 236, 128, 100, 96, 137, 214, 31},
                {167, 58, 186, 20, 105, 201, 62, 57, 182, 41},
                {159, 9, 239, 213, 82, 77, 12, 73, 204, 235},
                {16, 153, 35, 80, 237, 225, 185, 171, 156, 198},
                {36, 104, 157, 102, 109, 63, 185, 119, 145, 181},
                {33, 255, 40, 18, 9, 119, 39, 188, 246, 71},
                {60, 154, 26, 83, 136, 105, 84, 49, 34, 253},
                {70, 13, 95, 169, 220, 47, 216, 244, 73, 120},
                {222, 85, 39, 12, 59, 196, 153, 247, 202, 171},
                {132, 7, 7, 201, 174, 12, 179, 109, 233, 134},
                {214, 120, 84, 149, 132, 190, 95, 108, 159, 146},
                {126, 20, 251, 43, 122, 149, 1, 177, 219, 8},
                {3, 145, 99, 104, 145, 190, 66, 187, 23, 6},
                {91, 22, 251, 80, 179, 99, 107, 160, 152, 252},
                {230, 60, 3, 148, 39, 204, 141, 64, 244, 142},
                {94, 192, 81, 131, 106, 118, 110, 113, 209, 197},
                {5, 171, 176, 129, 40, 59, 215, 75, 249, 105},
                {3, 29, 58, 86, 191, 34, 1, 142, 14, 178},
                {237, 174, 203, 127, 55, 39, 117, 36, 184, 47},
                {183, 33, 135, 46, 114, 30, 90, 44, 21, 120},
                {25, 128, 100, 25, 10, 217, 107, 161, 225, 21},
                {86, 244, 144, 80, 209, 7, 7, 62, 4, 183},
                {44, 226, 136, 22, 17, 157, 219, 150, 109, 149},
                {60, 181, 162, 200, 146, 217, 91, 139, 73, 142},
                {79, 29, 166, 91, 180, 8, 191, 43, 11, 180},
                {13, 108, 205, 74, 16, 191, 112, 161, 32, 10},
                {169, 123, 110, 60, 250, 5, 254, 90, 31, 73},
                {232, 168, 150, 199, 68, 159, 67, 86, 235, 146},
                {154, 56, 216, 75, 145, 207, 146, 71, 154, 61},
                {190, 40, 215, 12, 69, 162, 73, 195, 91, 10},
                {68, 166, 157, 135, 64, 206, 201, 127, 221, 204},
                {192, 117, 204, 201, 144, 169, 63, 190, 101, 217},
                {91, 87, 29, 210, 102, 204, 220, 130, 201, 172},
                {71, 106, 83, 187, 195, 86, 116, 78, 213, 115},
                {142, 90, 185, 76, 10, 233, 31, 190, 69, 254},
                {83, 159, 94, 228, 44, 242, 11, 205, 191, 63},
                {213, 207, 55, 236, 131, 253, 30, 119, 210, 161},
                {160, 200, 77, 170, 150, 207, 203, 222, 233, 219},
                {76, 141, 42, 86, 138, 209, 244, 207, 102, 239},
                {39, 128, 168, 90, 140, 120, 236, 221, 191, 59},
                {27, 202, 100, 200, 223, 90, 32, 235, 3, 154},
                {166, 196, 95, 72, 77, 2, 246, 66, 206, 107},
                {112, 92, 199, 125, 168, 206, 7, 1, 63, 4},
                {60, 106, 43, 132, 108, 34, 26, 109, 44, 251},
                {17, 63, 45, 147, 245, 137, 94, 20, 60, 165},
                {147, 180, 93, 226, 250, 252, 163, 196, 171, 16},
                {135, 199, 8, 142, 247, 7, 157, 29, 157, 171},
                {63, 251, 106, 208, 255, 157, 149, 209, 34, 183},
                {228, 89, 210, 60, 88, 110, 54, 253, 160, 165},
                {62, 160, 242, 6, 74, 62, 101, 131, 114, 17},
                {31, 97, 11, 207, 18, 191, 191, 40, 137, 175},
                {47, 171, 208, 68, 101, 253, 70, 215, 176, 230},
                {211, 103, 254, 225, 238, 249, 35, 216, 8, 202},
                {156, 109, 173, 16, 96, 225, 66, 83, 94, 184},
                {179, 140, 177, 43, 211, 50, 32, 18, 139, 221},
                {78, 53, 236, 100, 116, 172, 38, 28, 209, 81},
                {66, 87, 49, 106, 95, 164, 51, 15, 243, 154},
                {210, 217, 113, 36, 104, 0, 162, 60, 17, 213},
                {27, 231, 41, 75, 76, 220, 238, 12, 105, 135},
                {141, 238, 196, 222, 78, 44, 28, 231, 176, 220},
                {98, 220, 249, 163, 219, 30, 38, 63, 123, 47},
                {69, 143, 233, 0, 53, 233, 8, 3, 141, 178},
                {34, 56, 124, 145, 21, 95, 218, 166, 111, 2},
                {214, 169, 186, 60, 111, 107, 172, 57, 195, 4},
                {116, 22, 250, 8, 45, 233, 212, 202, 206, 57},
                {199, 230, 98, 79, 220, 71, 164, 246, 187, 238},
                {194, 245, 58, 21, 31, 182, 143, 81, 112, 95},
                {154, 151, 112, 27, 71, 167, 122, 125, 68, 170},
                {100, 235, 172, 87, 86, 73, 221, 30, 194, 223},
                {63, 170, 248, 23, 53, 93, 170, 30, 164, 26},
                {140, 211, 9, 185, 171, 239, 152, 138, 99, 96},
                {3, 145, 140, 226, 2, 114, 106, 99, 26, 181},
                {70, 115, 178, 148, 170, 137, 89, 186, 248, 143},
                {24, 51, 130, 159, 132, 123, 110, 235, 77, 228},
                {71, 119, 36, 251, 91, 136, 126, 252, 153, 182},
                {177, 153, 160, 189, 202, 24, 85, 117, 221, 196},
                {239, 68, 231, 28, 178, 78, 30, 146, 197, 207},
                {29, 165, 33, 123, 63, 115, 231, 164, 195, 221},
                {27, 52, 20, 236, 122, 168, 22, 35, 211, 77},
                {107, 181, 215, 59, 233, 3, 164, 126, 255, 141},
                {174, 247, 200, 123, 100, 19, 51, 76, 217, 223},
                {99, 5, 127, 52, 78, 191, 188, 254, 87, 241},
                {19, 134, 109, 134, 254, 123, 70, 16, 193, 122},
                {158, 124, 70, 236, 104, 144, 193, 174, 32, 249},
                {160, 38, 62, 237, 202, 174, 234, 187, 131, 220},
                {205, 64, 242, 142, 238, 98, 82, 127, 23, 182},
                {175, 93, 35, 174, 153, 102, 255, 125, 34, 161},
                {52, 64, 75, 129, 88, 205, 65, 248, 113, 92},
                {159, 55, 67, 50, 0, 178, 51, 5, 18, 34},
                {59, 204, 44, 97, 5, 213, 221, 205, 109, 32},
                {135, 38, 2, 43, 141, 114, 210, 222, 20, 180},
                {71, 160, 190, 34, 75, 141, 26, 119, 37, 193},
                {80, 84, 39, 50, 58, 117, 179, 70, 231, 188},
                {31, 37, 119, 37, 222, 123, 128, 35, 172, 156},
                {160, 228, 231, 15, 109, 5, 3, 5, 146, 216},
                {18, 226, 231, 75, 54, 253, 78, 250, 144, 62},
                {20, 144, 42, 219, 129, 98, 121, 25, 176, 21},
                {213, 23, 171, 84, 189, 123, 20, 144, 162, 180},
                {234, 121, 130, 159, 242, 34, 10, 32, 177, 125},
                {116, 175, 126, 175, 140, 209, 228, 138, 94, 60},
                {251, 167, 137, 193, 86, 249, 213, 78, 30, 101},
                {213, 223, 67, 248, 166, 80, 62, 89, 65, 77},
                {229, 220, 44, 236, 62, 176, 89, 233, 61, 118},
                {216, 215, 29, 217, 53, 158, 173, 176, 60, 14},
                {150, 32, 65, 207, 11, 178, 146, 118, 215, 110},
                {125, 238, 171, 208, 221, 65, 26, 136, 42, 48},
                {148, 9, 218, 52, 90, 173, 246, 114, 49, 9},
                {111, 209, 50, 255, 92, 28, 129, 18, 247, 67},
                {247, 1, 234, 149, 212, 183, 69, 87, 157, 208},
                {191, 232, 238, 178, 87, 124, 86, 198, 188, 215},
                {58, 24, 223, 237, 241, 23, 24, 112, 221, 121},
                {226, 30, 146, 247, 164, 114, 217, 10, 207, 177},
                {208, 167, 244, 230, 100, 77, 104, 23, 159, 242},
                {76, 71, 23, 145, 1, 68, 66, 105, 157, 76},
                {187, 94, 174, 150, 124, 248, 120, 39, 13, 92},
                {217, 101, 146, 131, 25, 221, 193, 175, 201, 221},
                {190, 104, 115, 62, 251, 145, 119, 144, 233, 70},
                {12, 144, 254, 255, 101, 86, 25, 235, 216, 70},
                {168, 105, 33, 174, 189, 211, 160, 17, 99, 48},
                {208, 136, 230, 21, 111, 118, 250, 17, 70, 210},
                {179, 29, 213, 244, 148, 164, 232, 231, 58, 69},
                {230, 149, 46, 57, 253, 88, 9, 0, 129, 80},
                {155, 149, 9, 65, 9, 93, 111, 39, 245, 47},
                {63, 71, 158, 163, 63, 122, 77, 104, 43, 47},
                {89, 117, 143, 184, 27, 123, 42, 98, 140, 43},
                {202, 103, 81, 154, 103, 149, 155, 179, 132, 234},
                {172, 111, 132, 64, 207, 125, 28, 235, 169, 170},
                {154, 38, 213, 195, 139, 2, 57, 136, 157, 66},
                {20, 225, 39, 171, 128, 42, 85, 147, 79, 51},
                {58, 194, 117, 120, 203, 12, 34, 203, 47, 99},
                {252, 61, 123, 42, 137, 113, 202, 195, 108, 125},
                {187, 238, 154, 239, 134, 165, 84, 197, 185, 10},
                {49, 234, 216, 104, 93, 91, 133, 33, 236, 170},
                {76, 30, 155, 67, 221, 22, 219, 175, 164, 80},
                {97, 18, 129, 183, 48, 20, 68, 113, 57, 193},
                {127, 26, 49, 189, 28, 120, 197, 69, 172, 248},
                {201, 122, 233, 146, 4, 85, 238, 243, 52, 156},
                {127, 110, 12, 24, 85, 244, 139, 8, 153, 211},
                {238, 117, 183, 118, 120, 182, 10, 83, 146, 177},
                {227, 235, 234, 0, 164, 144, 227, 224, 146, 138},
                {158, 11, 37, 198, 18, 201, 125, 200, 79, 116},
                {232, 10, 57, 165, 4, 192, 157, 76, 96, 39},
                {62, 219, 219, 85, 118, 108, 51, 27, 50, 98},
                {112, 187, 18, 81, 199, 127, 152, 42, 184, 9},
                {206, 183, 9, 169, 244, 224, 72, 181, 245, 200},
                {158, 67, 187, 213, 227, 132, 63, 133, 231, 215},
                {25, 221, 74, 244, 172, 222, 130, 47, 135, 235},
                {93, 101, 193, 107, 57, 187, 29, 172, 154, 79},
                {211, 88, 60, 231, 140, 163, 5, 38, 100, 58},
                {124, 5, 14, 241, 23, 83, 96, 129, 87, 156},
                {171, 223, 155, 151, 75, 240, 181, 212, 161, 161},
                {184, 68, 210, 215, 45, 194, 5, 236, 29, 87},
                {51, 164, 89, 151, 222, 206, 152, 5, 157, 204},
                {35, 255, 49, 70, 85, 76, 76, 148, 158, 195},
                {249, 206, 12, 74, 173, 100, 145, 136, 210, 10},
                {186, 234, 224, 129, 65, 40, 4, 68, 90, 8},
                {162, 127, 214, 4, 211, 81, 50, 29, 202, 206},
                {184, 161, 243, 170, 137, 48, 191, 174, 157, 181},
                {195, 130, 12, 229, 43, 241, 146, 58, 65, 1},
                {102, 214, 102, 38, 123, 146, 137, 233, 28, 250},
                {11, 62, 138, 147, 159, 108, 235, 94, 102, 255},
                {48, 198, 103, 1, 195, 143, 171, 243, 2, 135},
                {94, 156, 42, 59, 207, 217, 81, 90, 91, 32},
                {192, 202, 183, 220, 135, 40, 217, 35, 236, 108},
                {90, 181, 62, 87, 46, 249, 116, 215, 57, 46},
                {208, 50, 33, 152, 212, 78, 118, 44, 46, 190},
                {59, 63, 251, 118, 104, 188, 196, 221, 216, 210},
                {39, 193, 142, 118, 131, 106, 50, 132, 33, 162},
                {147, 137, 30, 80, 117, 118, 139, 160, 38, 225},
                {36, 180, 44, 103, 137, 238, 225, 131, 28, 131}
        };

        /// <summary>
        /// self crypt installation code 
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static Int16[] getActivationCode(string keyFileName, Int16[] code)
        {
            Int16 [] icode = getInstallationCode(keyFileName);
            return cryptNumSerial(code);
        }

        /// <summary>
        /// Joins the first ten values with dashes: {1,2,...,10} gives "1-2-3-4-5-6-7-8-9-10". The
        /// array needs at least 10 elements.
        /// </summary>
        public static string CodeToString(Int16[] code)
        {
            string retVal = "";
            for (int i = 1; i <= 10; i++)
                 {
                       retVal += code[i-1].ToString();

                       if (i < 10)
                           retVal += "-";

                 }            

            return retVal;

        }

        /// <summary>
        /// reduce the <paramref name="valore"/> to an integer <= 9
        /// </summary>
        /// <param name="valore"></param>
        /// <returns></returns>
        static Int16 getColonna(Int16 valore)
        {
            // Computes the repeated digit sum (digital root) of the value: 49 gives "49", then 13,
            // then "13", then 4. The result is always 0 to 9. A negative value would leave '-' in
            // the text, which Convert.ToByte cannot parse.
            Int16 xx;
            string buffer = valore.ToString();

            while (buffer.Length > 1)
            {
                xx = 0;
                for (int i = 1; i <= buffer.Length; i++)
                {
                    xx += Convert.ToByte(buffer[i - 1].ToString());
                }
                buffer = xx.ToString();
            }
            return Convert.ToInt16(buffer);
        }

        /// <summary>
        /// substitute all digit of the <paramref name="code"/> vector with a new number depending on the first one ( column index value )
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static Int16[] cryptNumSerial(Int16[] code)
        {

            // The start column depends only on the first element. getColonna returns 0 to 9, so
            // irp starts from 1 to 10.
            Int16 irp = Convert.ToInt16( getColonna(code[0]) + 1 );

            for (int i = 1; i <= 10; i++)
            {
                Int16 a = code[i - 1];
                // Replaces each element with mat[value, column]. The column advances by one per
                // element, so the result depends on both the values and the first element.
                a = mat[a,irp-1];

                code[i - 1] = a;
                irp++;

                // Wraps the column back to the start after 10. When the first element is 49, irp
                // starts at 5, elements 1 to 6 use columns 4 to 9, and elements 7 to 10 use
                // columns 0 to 3. The input array is changed in place and also returned.
                if (irp > 10)
                    irp = 1;
            }

            return code;
        }
        #endregion

        #region ENCRYPTION

        /// <summary>
        /// Returns a copy of the block. With bValidation, two zero bytes are appended, so a 6-byte
        /// block becomes 8 bytes with the last two set to 0.
        /// </summary>
        public static byte[] getCryptBlock(byte[] block, Boolean bValidation)
        {
            byte[] key = System.BitConverter.GetBytes(keyCript);

            byte[] crypted;

            if (bValidation == false)
                crypted = new byte[block.Length];
            else
                crypted = new byte[block.Length + 2];

            for (int cont = 1; cont <= block.Length; cont++)
                crypted[cont - 1] = block[cont - 1];

            if (bValidation == true)
            {
                crypted[block.Length - 0] = 0;
                crypted[block.Length + 1] = 0;
            }

            return crypted;
        }

        /// <summary>
        /// Reverses getCryptBlock's length change: with bValidation the last two bytes are dropped,
        /// so the block needs at least 2 bytes or the array size becomes negative.
        /// </summary>
        public static byte[] getDecryptBlock(byte[] block, Boolean bValidation)
        {
            byte[] key = System.BitConverter.GetBytes(keyCript);

            byte[] crypted;

            if (!bValidation)
                crypted = new byte[block.Length];
            else
                crypted = new byte[block.Length - 2];
            for (int cont = 1; cont <= crypted.Length; cont++)
                crypted[cont - 1] = block[cont - 1];

            return crypted;
        }
        /// <summary>
        /// Encoding adds 240364. The narrow writeCrypt overloads cast the sum back to their width,
        /// and in the default unchecked context the value wraps.
        /// </summary>
        private static Int64 getCrypt(Int64 value)
        {
            return value + magic_number;
        }

        /// <summary>
        /// Subtracts the same offset. Because addition and subtraction wrap consistently, values
        /// survive a round trip: Int16 5 is stored as -21775, and -21775 - 240364 = -262139 wraps
        /// back to 5.
        /// </summary>
        private static Int64 getDecrypt(Int64 value)
        {
            return value - magic_number;
        }

        /// <summary>
        /// Writes the encoded value as 8 bytes in BitConverter's platform byte order. Write errors
        /// are reported as false, but activateLocal does not check the result.
        /// </summary>
        static Boolean writeCrypt(FileStream f, Int64 data)
        {
            try
            {
                data = getCrypt(data);
                byte[] rb = System.BitConverter.GetBytes(data);
                f.Write(rb, 0, 8);
            }
            catch
            {
                return false;
            }

            return true;
        }

        static Boolean writeCrypt(FileStream f, Int32 data)
        {
            try
            {
                // 240364 fits in Int32, so the encoded value wraps only when data is near
                // Int32.MaxValue, and decoding undoes the wrap.
                data = (Int32)getCrypt(data);
                byte[] rb = System.BitConverter.GetBytes(data);
                f.Write(rb, 0, 4);
            }
            catch
            {
                return false;
            }

            return true;
        }

        static Boolean writeCrypt(FileStream f, Int16 data)
        {
            try
            {
                // The sum is cast to 16 bits. For example, 5 + 240364 = 240369 is stored as
                // -21775, the 16-bit two's-complement form of 240369 - 3*65536.
                data = (Int16)getCrypt(data);
                byte[] rb = System.BitConverter.GetBytes(data);
                f.Write(rb, 0, 2);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The number of bytes actually read is ignored. Near end of file the unfilled bytes stay
        /// 0, so the value decodes as if those bytes were zero.
        /// </summary>
        static Boolean readCrypt(FileStream f, out Int64 data)
        {
            data = 0;
            byte[] rb = new byte[8];
            try
            {
                f.Read(rb, 0, 8);
            }
            catch
            {
                return false;
            }
            data = System.BitConverter.ToInt64(rb, 0);
            data = getDecrypt(data);
            return true;
        }

        static Boolean readCrypt(FileStream f, out Int32 data)
        {
            data = 0;
            byte[] rb = new byte[4];
            try
            {
                f.Read(rb, 0, 4);
            }
            catch
            {
                return false;
            }
            data = System.BitConverter.ToInt32(rb, 0);
            data = (Int32)getDecrypt(data);
            return true;
        }

        /// <summary>
        /// 2-byte counterpart used for appCode, the version, installation code, user name and date
        /// fields.
        /// </summary>
        static Boolean readCrypt(FileStream f, out Int16 data)
        {
            data = 0;
            byte[] rb = new byte[2];
            try
            {
                f.Read(rb, 0, 2);
            }
            catch
            {
                return false;
            }

            data = System.BitConverter.ToInt16(rb, 0);
            // Decoding is the exact inverse of writeCrypt(Int16) thanks to 16-bit wraparound; see
            // getDecrypt.
            data = (Int16)getDecrypt(data);
            return true;
        }

        #endregion

        #region IDENTIFICAZIONE_PC

        /// <summary>
        /// retrieve the PC Serial number and arrange it in a emunerator vector
        /// </summary>
        /// <param name="keyFileName"></param>
        /// <returns></returns>
        public static Int16[] getInstallationCode(string keyFileName)
        {
            // Returns null when the volume serial is unavailable; otherwise it returns the
            // cryptNumSerial-scrambled PC code. Both local readers and activateLocal call this per
            // use.
            Int16[] pc = getPCCode(keyFileName);
            return pc == null ? null : cryptNumSerial(pc);
        }

        /// <summary>
        /// retrieve the PC Serial number and arrange it in a emunerator vector
        /// </summary>
        /// <param name="appFileName"></param>
        /// <returns></returns>
        public static Int16[] getPCCode( string appFileName  )
        {
            // Builds the drive root from the first character of the key file's root, so
            // "C:\app\x.exe" becomes "C:\". The path must be rooted at a drive letter, because an
            // empty root makes Substring throw.
            string appPath = Path.GetPathRoot(appFileName).Substring(0, 1) + ":\\";


            UInt32 serialNumber = 0;
            UInt32 serNumLenght = 0;
            UInt32 flags = 0;
            StringBuilder volname = new StringBuilder(256);
            StringBuilder fstype = new StringBuilder(256);

            long volInfo = 0;
            try
            {
                // Only the serial number is used. The volume name and file-system buffers are
                // filled but not read.
                volInfo = GetVolumeInformation( appPath, volname, (UInt32)volname.Capacity, ref serialNumber, ref serNumLenght, ref flags, fstype, (UInt32)fstype.Capacity);
            }
            catch (EntryPointNotFoundException)
            {
                // kernel32 senza GetVolumeInformation (Mono): nessuna informazione del volume
            }

            // A zero return means the query failed or was not attempted, and the method then
            // returns null.
            if (volInfo > 0)
            {

                // A UInt32 has at most 10 decimal digits, so the 10 slots always cover the whole
                // serial.
                string serString = serialNumber.ToString();
                
                Int16[] retVal = new Int16[10];

                for (int i = 1; i <= 10; i++)
                {
                    // Each slot gets the character code of a digit, not its numeric value: serial
                    // 123 gives {49, 50, 51, 0, 0, 0, 0, 0, 0, 0}. Missing digits are padded with
                    // 0.
                    if (serString.Length >= i)
                        retVal[i - 1] = (Int16)serString[i-1] ;
                    else
                        retVal[i - 1] = 0;
                }

                return retVal;


            }

            return null;
        }

        #endregion

        #region UTILITY
        /// <summary>
        /// aggiunge i caratteri separatori alla stringa di registrazione
        /// </summary>
        /// <param name="product"></param>
        /// <returns></returns>
        public static string checkProductWith(string product)
        {
            // Only a 16-character key is grouped: "ABCD1234EFGH5678" becomes
            // "ABCD-1234-EFGH-5678". Keys of any other length, including ones that already contain
            // dashes, are returned unchanged.
            if (product.Length == 16)
                return product.Substring(0, 4) + "-" + product.Substring(4, 4) + "-" + product.Substring(8, 4) + "-" + product.Substring(12, 4);

            return product;

        }
        #endregion
    }

}
