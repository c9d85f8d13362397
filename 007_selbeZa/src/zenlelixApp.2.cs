/*
 * csiApp is the base application descriptor. It stores a name, the config and configEx bitmasks
 * and the usage counters, and gives virtual defaults (mostly false, empty, 0 or -1) that
 * subclasses override per document extension. A named feature check goes from the name, through
 * its index in funzioni, to a bit of config. Usage time builds up in app_elapsed through onClose()
 * and in the module arrays, which subclasses must allocate. getStatus packs these together with
 * the license state from csiTaskManager and encrypts the result with SoftKey.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing.Drawing2D;

namespace selbeZa
{
    public class csiApp
    {
        /// <summary>
        /// codice dell'app Reti in pressione (csiRetiPressione.getCodeApp)
        /// </summary>
        public const int RetiPressione = 109;
        public string code;
        public string Name = "";
        /// <summary>
        /// Test mode switch that subclasses read to enable test-only modules.
        /// </summary>
        public bool bTest;
        public DateTime app_start;
        public UInt32 app_elapsed;
        /// <summary>
        /// These stay null until a subclass allocates them. They are indexed in parallel by the
        /// slot from getIndex.
        /// </summary>
        public DateTime [] mod_start;
        public ushort [] mod_opened;
        public ushort [] mod_closed;
        public UInt32[] mod_elapsed;
        public csiApp(string Name)
        {
            this.Name = Name;
            this.app_start = DateTime.Now;
        }
        /// <summary>
        /// Plain layout before encryption: 4 bytes of app_elapsed, then 4 status bytes each widened
        /// to a 2-byte short (8 bytes), then, if all three arrays exist, every opened count (2
        /// bytes), every closed count (2 bytes) and every elapsed value (4 bytes). With 64-slot
        /// arrays that is 4 + 8 + 128 + 128 + 256 = 524 bytes. BitConverter uses the machine's byte
        /// order.
        /// </summary>
        public byte[] getStatus()
        {
            System.Collections.BitArray filesFlag = new System.Collections.BitArray(32);
            filesFlag[0] = csiTaskManager.demo;
            filesFlag[1] = csiTaskManager.free;
            filesFlag[2] = csiTaskManager.subscription;
            byte[] status1 = new byte[4];
            // BitArray puts bit 0 in the lowest bit of the first byte, so demo and subscription
            // set with free clear gives a first byte of 5 and three zero bytes.
            filesFlag.CopyTo(status1, 0);
            List<byte> list = new List<byte>();
            
            
            list.AddRange(BitConverter.GetBytes(this.app_elapsed));
            foreach (byte b in status1)
                list.AddRange(BitConverter.GetBytes((short)b));
            if (mod_opened != null && mod_closed != null && mod_elapsed != null)
            {
                foreach (ushort i in mod_opened)
                    list.AddRange(BitConverter.GetBytes(i));
                foreach (ushort i in mod_closed)
                    list.AddRange(BitConverter.GetBytes(i));
                foreach (UInt32 i in mod_elapsed)
                    list.AddRange(BitConverter.GetBytes(i));
            }
            byte[] btStatus = list.ToArray();
            byte[] sbtStatus = SoftKey.getCryptBlock(btStatus, false);
            return sbtStatus;
        }
        /// <summary>
        /// Unlike getStatus, this does not check the module arrays for null, so they must be
        /// allocated before calling it.
        /// </summary>
        public string printStatus()
        {
            StringBuilder sb = new StringBuilder();
            
            sb.AppendLine("demo=" + csiTaskManager.demo.ToString());
            sb.AppendLine("free=" + csiTaskManager.free.ToString());
            sb.AppendLine("subscription=" + csiTaskManager.subscription.ToString());
            sb.AppendLine("elapsed_time=" + this.app_elapsed.ToString());
            sb.AppendLine("opened:");
            foreach(ushort i in mod_opened)
                sb.Append(i.ToString()+" ");
            sb.AppendLine("-----");
            sb.AppendLine("closed:");
            foreach (ushort i in mod_closed)
                sb.Append(i.ToString() + " ");
            sb.AppendLine("-----");
            sb.AppendLine("elapsed:");
            foreach (UInt32 i in mod_elapsed)
                sb.Append(i.ToString() + " ");
            sb.AppendLine("-----");
            return sb.ToString();
        }
        /// <summary>
        /// Decrypts the block and restores only app_elapsed, read as a UInt32 from byte offset 4;
        /// all other fields are left as they are.
        /// </summary>
        public void setStatus(byte[] status)
        {
            byte[] btStatus = SoftKey.getDecryptBlock(status, false);
            System.Collections.BitArray filesFlag = new System.Collections.BitArray(32);
            this.app_elapsed = BitConverter.ToUInt32(btStatus, 4);
        }
        public virtual string getAppTitle()
        {
            return Name + " v"+getCompactVersion(getVersion());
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

        public virtual string getLayerPrefix()
        {
            return "";
        }

        public static string getCompactVersion(string s)
        {
            string[] a = s.Split('.');
            if (a.Length >= 2)
                return a[0] + "." + a[1];
            else if (a.Length == 1)
                return a[0];
            return "";
        }

        public virtual bool existWizard(int ot_type,string ext)
        {
            return false;
        }

        public virtual string newbyConvert(int ot_type,string ext)
        {
            return "";
        }

        public virtual int getTypeMainObject(string ext)
        {
            return 0;
        }

        public virtual string getCompactVersion()
        {
            return getCompactVersion(getVersion());
        }

        public virtual string getVersion()
        {
            return "";
        }

        public virtual int getCode()
        {
            return 0;
        }

        public virtual csiColor getColor()
        {
            return csiColor.white;
        }

        /// <summary>
        /// Feature bitmask: setFlag and getFlag map position n (1-based) to bit n-1.
        /// </summary>
        public long config = 0;

        public virtual bool isFree()
        {
            return false;
        }
        public virtual bool isFree(long flags)
        {
            return false;
        }

        /// <summary>
        /// Position 3 gives mask 4. Position 0 gives 2^-1 = 0.5, which Convert rounds to 0, so
        /// nothing changes. Position 64 gives 2^63, which is above long.MaxValue, so
        /// Convert.ToInt64 throws OverflowException; usable positions are 1..63.
        /// </summary>
        public void setFlag(int pos, bool active)
        {
            long l = Convert.ToInt64(Math.Pow(2, (pos - 1)));
            if (active)
                config = config | l;
            else
                config = config & (~l);
        }
        public bool getFlag(int pos)
        {
            long l = Convert.ToInt64(Math.Pow(2, (pos - 1)));
            return ((config & l) > 0);
        }

        public long configEx = 0;
        public bool getFlagEx(int pos)
        {
            long l = Convert.ToInt64(Math.Pow(2, (pos - 1)));
            return ((configEx & l) > 0);
        }

        public virtual bool isMultiDomain()
        {
            return false;
        }
        
        public virtual bool getDomainEnabled(string ext)
        {
            return true;
        }
        /// <summary>
        /// True as soon as one extension is enabled; an empty array gives false.
        /// </summary>
        public bool getOneDomainEnabled(string [] exts)
        {
            foreach (string s in exts)
                if (getDomainEnabled(s))
                    return true;
            return false;
        }
        public virtual int getModeArchivio(string ext, string tipoArchivio)
        {
            return -1;
        }

        public virtual bool getDomainTest(string ext)
        {
            return false;
        }

        public virtual string getGroup(string ext)
        {
            return "Default";
        }

        public virtual string getImageName()
        {
            return "img" + Name;
        }

        public virtual int getImageWidth()
        {
            return 200;
        }

        public virtual int getImageHeight()
        {
            return 200;
        }

        public virtual string getIconName()
        {
            return "ico" + Name;
        }

        public virtual string getDriverName()
        {
            return "";
        }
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

        /// <summary>
        /// With no funzioni list, every named feature counts as enabled. Otherwise the index that
        /// ExtStrings.indexOfContain returns for the name is used as the bit position, and an index
        /// of 0 or below gives false.
        /// </summary>
        public bool getFlag(string funcName)
        {
            if (!object.Equals(funzioni, null))
            {
                int flag = ExtStrings.indexOfContain(funcName, funzioni);
                if (flag > 0)
                {
                    return getFlag(flag);
                }
                return false;
            }
            else
                return true;
        }

        public bool appActivated = false;
        public string[] funzioni = null;
        public string[] funzioni2025 = null;

        public virtual bool isMonoDomain()
        {
            return true;
        }

        public virtual bool isMonoApplication()
        {
            return true;
        }

        /// <summary>
        /// Zero ticks, which equals DateTime.MinValue.
        /// </summary>
        public DateTime scadenza = new DateTime(0);
        public virtual int getIndex(string ext)
        {
            return -1;
        }
        public virtual void onOpen(string ext)
        {

        }
        public virtual void onClose(string ext)
        {

        }
        /// <summary>
        /// Adds the whole seconds since construction to app_elapsed. It always measures from
        /// app_start, which is set once in the constructor.
        /// </summary>
        public virtual void onClose()
        {
            if (this.app_start != DateTime.MinValue)
            {
                TimeSpan ts = DateTime.Now.Subtract(this.app_start);
                this.app_elapsed = this.app_elapsed + (uint)ts.TotalSeconds;
            }
        }
        public ISubComponent appClass = null;
    }
}
