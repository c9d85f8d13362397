using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace selbeZa
{
    /*SofTCat Studio Applitation Class */
    public class zenlelixApp
    {
        public long config = 0;
        public string Name = "";
        /// <summary>
        /// Read through getFlagEx, using the same bit scheme as config.
        /// </summary>
        public long configEx = 0; //Config esteso per 64 Bit
        public string[] funzioni = null; //nomi dei metodi
        public string[] funzioni2025 = null; //nomi dei metodi

        public ISubComponent appClass = null; //classe dell'applicazione
        public string code; //codice crittografato
        public DateTime scadenza = new DateTime(0);//Scadenza modalita' DEMO
        public bool bTest = false;//flag di testo per le funzioni non rilasciate in versione

        public DateTime app_start;
        public uint app_elapsed = 0; //secondi

        //per tracciatura utilizzo modulo
        public DateTime[] mod_start = null;
        public ushort[] mod_opened = null;
        public ushort[] mod_closed = null;
        public uint[] mod_elapsed = null; //secondi

        public zenlelixApp(string Name)
        {
            this.Name = Name;
            this.app_start = DateTime.Now;
        }

        public byte[] getStatus()
        {
            BitArray ba = new BitArray(32);
            // All three state bits fall in the first byte of stato. The other three bytes stay
            // zero.
            ba.Set(0, zenlelixTaskManager.demo);
            ba.Set(1, zenlelixTaskManager.free);
            ba.Set(2, zenlelixTaskManager.subscription);
            byte[] stato = new byte[4];
            ba.CopyTo(stato, 0);
            List<byte> bytelist = new List<byte>();
            // Block layout before encryption, in machine byte order: 4 bytes app_elapsed, then 8
            // bytes for the four state bytes (each widened to a short). With the 64-slot arrays
            // this is followed by 128 bytes opened, 128 bytes closed and 256 bytes elapsed, 524
            // bytes in all.
            bytelist.AddRange(BitConverter.GetBytes(this.app_elapsed));
            foreach (byte b in stato)
            {
                bytelist.AddRange(BitConverter.GetBytes((short)b));
            }
            // When the arrays are not set, only the first 12 bytes are written.
            if (this.mod_opened != null && this.mod_closed != null && this.mod_elapsed != null)
            {
                foreach (ushort b in mod_opened)
                {
                    bytelist.AddRange(BitConverter.GetBytes(b));
                }
                foreach (ushort b in mod_closed)
                {
                    bytelist.AddRange(BitConverter.GetBytes(b));
                }
                foreach (uint b in mod_elapsed)
                {
                    bytelist.AddRange(BitConverter.GetBytes(b));
                }

            }
            return SoftKey.getCryptBlock(bytelist.ToArray(), false);
        }

        /// <summary>
        /// Needs all three mod_ arrays to be set, as the appSoftcatStudio constructor does;
        /// otherwise the foreach throws.
        /// </summary>
        public string printStatus()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("demo=" + zenlelixTaskManager.demo.ToString());
            sb.AppendLine("free=" + zenlelixTaskManager.free.ToString());
            sb.AppendLine("subscription=" + zenlelixTaskManager.subscription.ToString());
            sb.AppendLine("elapsed_time=" + this.app_elapsed.ToString());
            sb.AppendLine("opened:");
            foreach (ushort b in this.mod_opened) { sb.Append(b.ToString() + " "); }
            sb.AppendLine("-----");
            sb.AppendLine("closed:");
            foreach (ushort b in this.mod_closed) { sb.Append(b.ToString() + " "); }
            sb.AppendLine("-----");
            sb.AppendLine("elapsed:");
            foreach (uint b in this.mod_elapsed) { sb.Append(b.ToString() + " "); }
            sb.AppendLine("-----");
            return sb.ToString();
        }

        public void setStatus(byte[] status)
        {
            // Decrypts with the same second argument that getStatus uses for encryption.
            byte[] decode = SoftKey.getDecryptBlock(status, false);

            this.app_elapsed = BitConverter.ToUInt32(decode, 4);
        }
        
        /*Restituisce il titolo dell'applicazione*/
        public virtual string getAppTitle()
        {
            return this.Name + " v" + getCompactVersion(getVersion());
        }

        public virtual string getAppTitle(string ext)
        {
            return getAppTitle();
        }

        public virtual bool isTest()
        {
            return false;
        }

        public virtual long getTestFlags()
        {
            return 0;
        }

        public virtual string getLayerPrefix() { return ""; }

        public static string getCompactVersion(string s)
        {
            string[] names = s.Split('.');
            if (names.Length >= 2)
            {
                return names[0] + "." + names[1];
            }
            else if (names.Length == 1)
            {
                return names[0];
            }
            return "";
        }

        /*Verifica se sia nota la tipologia in ew4*/
        public virtual bool existWizard(int ot_type, string ext)
        {
            return false;
        }

        /*Contiene il typename da usare se l'applicazione usa EW*/
        public virtual string newbyConvert(int ot_type, string ext)
        {
            return "";
        }

        /*typename dell'oggetto principale*/
        public virtual int getTypeMainObject(string ext)
        {
            return 0;
        }
        /*funzione che restituisce la versione compattata della programma (2 cifre)*/
        public virtual string getCompactVersion()
        {
            return getCompactVersion(getVersion());
        }

        /*Funzione che restituisce la versione dell'applicazione*/
        public virtual string getVersion()
        {
            return "";
        }

        /*Funzione che restituisce il codoce dell'applicazione*/
        public virtual int getCode()
        {
            return 0;
        }

        public virtual zenlelixColor getColor()
        {
            return zenlelixColor.white;
        }

        /*Funzione che restituisce se l'applicazione è scaricata*/
        public virtual bool isFree() { return false; }

        /*Funzione che restituisce se l'applicazione è scaricata*/
        public virtual bool isFree(long flags) { return false; }

        /*Funzione per impostare il singolo flag*/
        public void setFlag(int pos, bool active)
        {
            // pos is 1-based: pos 1 is mask 1 and pos 14 is 8192. pos must be between 1 and 63;
            // pos 64 gives 2^63, which does not fit in a long.
            long p = Convert.ToInt64(Math.Pow(2, pos - 1));
            if (active)
            {
                this.config |= p;
            }
            else
            {
                // Clears only this bit and leaves the other bits unchanged.
                this.config &= ~p;
            }
        }

        /*funzione per leggere il singolo flag*/
        public bool getFlag(int pos)
        {
            long p = Convert.ToInt64(Math.Pow(2, pos - 1));
            // Bit 63 would make the result negative and fail the "> 0" test, which is another
            // reason to keep pos at 63 or below.
            return ((this.config & p) > 0);
        }

        /*funzione per leggere il singolo flag esteso*/
        public bool getFlagEx(int pos)
        {
            long p = Convert.ToInt64(Math.Pow(2, pos - 1));
            return ((this.configEx & p) > 0);
        }

        /*funzione per indicare se l'applicazione è mulitiDominio*/
        public virtual bool isMultiDomain()
        {
            return false;
        }

        /*funzione per indica se l'estensione è abilitata in multiDominio*/
        public virtual bool getDomainEnabled(string ext)
        {
            return true;
        }

        /*funzione per indica se almeno uno dei multidominios degli applicazione è abilitato*/
        public bool getOneDomainEnabled(string[] exts)
        {
            // An empty array gives false.
            foreach (string s in exts)
            {
                if(getDomainEnabled(s)) return true;
            }
            return false;
        }

        /*funzione per indicare le anagrafiche di derivazioni fgn, acq o def
         * 1 - anagrafica singola
         * 2 - anagrafica singola senza tipo
         * 3 - anagrafica cantiere
        */
        public virtual int getModeArchivio(string ext, string tipoArchivio)
        {
            return -1;
        }

        /*funzione per indicare se dominio è in test*/
        public virtual bool getDomainTest(string ext)
        {
            return false;
        }

        /*funzione per indicare un tag per il dominio*/
        public virtual string getGroup(string ext)
        {
            return "Default";
        }

        /*funzione per la definizione dell'immagine principale*/
        public virtual string getImageName() { return "img" + this.Name; }

        /*funzione per la definizione del larghezza dell'immagine principale*/
        public virtual int getImageWidth() { return 200; }

        /*funzione per la definizione dell'altezza dell'immagine principale*/
        public virtual int getImageHeight() { return 200; }

        /*funzione per la definizione dell'icona dell'applicazione*/
        public virtual string getIconName() { return "ico" + this.Name; }

        /*nome del progetto di riferimento*/
        public virtual string getDriverName() { return ""; }

        /*funzione che abilita il supporto GIS*/
        public virtual bool getFlagImportGIS(string ext)
        {
            return false; 
        }

        public virtual bool getFlagExportGIS(string ext)
        {
            return false;
        }

        public virtual bool getFlagGIS(string ext)
        {
            return false;
        }

        public virtual bool getFlagImportBIM(string ext)
        {
            return false;
        }

        public virtual bool getFlagExportBIM(string ext)
        {
            return false;
        }

        public virtual bool getFlagImportExcel(string ext)
        {
            return false;
        }

        public virtual bool getFlagExportExcel(string ext)
        {
            return false;
        }

        public virtual bool getFlagAdvancedImportCAD(string ext)
        {
            return false;
        }

        public virtual bool getFlagAdvancedExportCAD(string ext)
        {
            return false;
        }

        public virtual bool getFlagAdvancedComputo(string ext)
        {
            return false;
        }

        public virtual bool getFlagDatabase(string ext)
        {
            return false;
        }

        public virtual bool getFlagDTM(string ext)
        {
            return false;
        }

        public virtual bool getFlagExportJson(string ext)
        {
            return false;
        } 

        /*expose funzioni dell'applicativo*/
        public virtual bool isMonoDomain() { return true; }
        public virtual bool isMonoApplication() { return true; }
        public bool getFlag(string funcName)
        {
            // When there is no funzioni list, every feature counts as enabled.
            if (!object.Equals(funzioni, null))
            {
                int ind = ExtStrings.indexOfContain(funcName, this.funzioni);
                // The name at index n reads bit n-1 of config. A result of 0 or below gives false,
                // so the first name in funzioni never reads as enabled here.
                if (ind > 0)
                {
                    return this.getFlag(ind);
                }
                return false;
            }
            return true;
        }

        public virtual int getIndex(string ext)
        {
            return -1;
        }

        /*mentodi per tracciare l'utilizzo da parte dell'utente*/
        public virtual void onOpen(string ext)
        {
        }

        public virtual void onClose(string ext)
        {
        }

        public virtual void onClose()
        {
            // app_start is set in the constructor. Each call adds the whole seconds since that
            // moment, dropping any fraction.
            if (this.app_start != DateTime.MinValue)
            {
                TimeSpan diff = DateTime.Now.Subtract(this.app_start);
                this.app_elapsed += (uint)diff.TotalSeconds;
            }
        }

    }
}
