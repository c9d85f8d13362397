/*
 * Holds the application host's process-wide state in static fields and drives start-up,
 * configuration and model opening. initialize reads an application.xml file into domain, archive,
 * tool and product tables, copies missing shared archives, builds the menu tree and opens a
 * resource model; the lookup methods then read those tables. Opening a model file runs one fixed
 * pipeline: type check, enablement check, component creation and registration in Domains,
 * object-type registration from the configuration, linked archive loading, file load, tree views
 * and startup actions. Licence state is kept in the registry and in static flags that a server
 * call and two timers work with, and menu tool strings of the form n|name are dispatched against
 * the resource model.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Timers;
using System.Xml;

namespace selbeZa
{
    /// <summary>
    /// All members are static except IsDebug and GetApplicationCode, which also read only static
    /// state, so every caller in the process shares one configuration, one Domains list and one
    /// menu tree.
    /// </summary>
    public class zenlelixTaskManager
    {
        /// <summary>
        /// Registry paths below HKEY_LOCAL_MACHINE where checkRegister and registerLicenseMode keep
        /// the licence Mode value; the first is used when isSS holds and the second for every other
        /// application code.
        /// </summary>
        public const string SSregKey = "SOFTWARE\\SS2024";
        public const string EIregKey = "SOFTWARE\\EI2024";

        /// <summary>
        /// Install root, set once by the static constructor to the parent of the executable's
        /// folder; almost every path in this class (etc, shared, bin, modules, help, test) is built
        /// by appending a backslash segment to it.
        /// </summary>
        static public String EdsDIR;
        /// <summary>
        /// Starts equal to EdsDIR; getSharedPath does not read this field and builds EdsDIR plus
        /// \shared instead.
        /// </summary>
        static public String EdsSharedDIR;

        /// <summary>
        /// Main window kept as a plain object so this class needs no UI type; it is only passed on
        /// as the owner of dialogs and messages opened from here.
        /// </summary>
        static public object mainForm;
        /// <summary>
        /// Menu tree replaced by each loadMenu call; findMenuItem reads it and would hit a null
        /// reference if no tree has been built yet.
        /// </summary>
        static public edsMenu menu;

        /// <summary>
        /// Component that both timer handlers pass to the register and authentication checks;
        /// nothing in this class assigns it.
        /// </summary>
        static public zenlelixComponent activeDomain;
        static public IEdsView activeView;
        /// <summary>
        /// Components currently open; createDomain adds to it when asked, removeDomain takes out,
        /// and notifyDomains hands this list to every member as its components value.
        /// </summary>
        static public List<zenlelixComponent> Domains;
        /// <summary>
        /// Domain descriptors read from application.xml in file order; most public getters take a
        /// 1-based index into this list or search it by numeric code, name, driver or extension.
        /// </summary>
        static public List<zenlelixDomainInfo> DomainsInfo;
        /// <summary>
        /// Tools from the Tools section, kept only when their executable exists under bin; getTool
        /// reads them with a 1-based index.
        /// </summary>
        static public List<zenlelixToolInfo> ToolsInfo;

        /// <summary>
        /// Archive descriptors keyed by the ArchiveItem Name; loadDomains fills it with
        /// Dictionary.Add, so a name repeated in the file, or a second load with the same names,
        /// throws ArgumentException.
        /// </summary>
        static public Dictionary<string, zenlelixArchiveInfo> Archives;

        /// <summary>
        /// Name and Title attributes of the Domains node; when several Domains nodes exist, the
        /// last one read wins. getApplicationTitle joins them.
        /// </summary>
        static public string mainName = "";
        /// <summary>
        /// Product data from the first Product node; stays null when that node is missing or has no
        /// Name, and the help and tutorial URL getters then return empty strings.
        /// </summary>
        static public zenlelixProductInfo product = null;

        static public string mainTitle = "";

        /// <summary>
        /// Application object that must be assigned before initialize runs, since initialize, the
        /// isEI, isSS and isAM tests and OpenZenlelixComponent all call into it without a null
        /// check.
        /// </summary>
        static public zenlelixApp app = null;
        static public zenlelixUser user = null;
        /// <summary>
        /// debug is copied into every component built by createDomainByFile; test lets a disabled
        /// domain open when the application's per-extension test switch for it is on.
        /// </summary>
        static public bool debug = false;
        static public bool test = false;
        static public bool demo = false;
        static public bool free = false;
        /// <summary>
        /// Licence-mode flags set to true by checkRegister from the registry Mode value;
        /// registerLicenseMode writes them back with priority free, then subscription, then demo,
        /// else standard.
        /// </summary>
        static public bool subscription = false;

        /// <summary>
        /// Command handler delegates copied into each component opened by openArchivio and
        /// OpenZenlelixComponent at open time, so reassigning them here later does not reach
        /// components already open. When handleCommand is null, OpenZenlelixComponent falls back to
        /// the console command manager.
        /// </summary>
        static public zenlelixComponent.handleCommandFunction handleCommand;
        static public zenlelixComponent.handleCommandFunction handleCommandCAD;
        static public zenlelixComponent.handleCommandFunction handleCommandGIS;
        static public zenlelixComponent.handleCommandFunction handleCommandBIM;
        static public zenlelixComponent.handleCommandFunction handleCommandBridge;

        /// <summary>
        /// Most recent component produced by createDomain or by a completed OpenZenlelixComponent,
        /// and possibly null after a failed create; later operations use it as the owner of their
        /// messages.
        /// </summary>
        static public zenlelixComponent last = null;

        /// <summary>
        /// Starts true and is cleared only by CheckScadenzaByServer after a successful, unexpired
        /// server check; that method first sets it back to true each time it runs.
        /// </summary>
        static public bool bHybernate = true;

        /// <summary>
        /// Extension and model-name lists filled in parallel by calcNumDomini, one pair per counted
        /// domain; the method appends to them and nothing in this class clears them.
        /// </summary>
        static public List<String> extension = new List<string>();
        static public List<String> modelName = new List<string>();

        /// <summary>
        /// Set by initialize from getMonoApplicationVersionInfo, so it stays null when the
        /// configuration is not a mono application; CheckScadenzaByServer reads it.
        /// </summary>
        static public zenlelixVersionInfo versionInfo;

        /// <summary>
        /// Repeating timers created by SetTimers; without a synchronizing object, System.Timers
        /// raises Elapsed on thread-pool threads, so the handlers do not run on the UI thread.
        /// </summary>
        static private System.Timers.Timer registerTimer;
        static private System.Timers.Timer authenticateTimer;

        /// <summary>
        /// Resource model opened from shared\standard.mapps by loadMenu; executeTool resolves its
        /// type names against this component and does nothing while it is null.
        /// </summary>
        static public zenlelixComponent cmpResources = null;

        /// <summary>
        /// Runs before the first use of any static member, creating the empty tables and fixing the
        /// install root. For an executable in &lt;root&gt;\bin, BaseDirectory is that bin folder
        /// and its Parent is &lt;root&gt;.
        /// </summary>
        static zenlelixTaskManager()
        {
            Domains = new List<zenlelixComponent>();
            DomainsInfo = new List<zenlelixDomainInfo>();
            ToolsInfo = new List<zenlelixToolInfo>();

            Archives = new Dictionary<string, zenlelixArchiveInfo>();

            DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            EdsDIR = d.Parent.FullName;
            EdsSharedDIR = EdsDIR;
        }

        /// <summary>
        /// Start-up sequence; app must already be set. Order matters: the configuration must be
        /// loaded before the version query, which throws on an empty domain table, and shared
        /// libraries are copied before loadMenu opens shared\standard.mapps. A failed copy is
        /// swallowed, so start-up goes on with whatever shared files already exist.
        /// </summary>
        static public void initialize(bool bTest, object f)
        {
            test = bTest;
            mainForm = f;

            // A single-domain application reads modules\<driver>\etc\application.xml; a
            // multi-domain one passes an empty key and so reads the default etc\application.xml.
            if (!app.isMultiDomain())
                LoadConfig(app.getDriverName());
            else
                LoadConfig("", false);

            versionInfo = getMonoApplicationVersionInfo();

            try
            {
                UpdateSharedLibraries();
            }
            catch
            {
            }

            loadMenu();

            // nLog counts how many of the two switches existsString finds among the arguments: one
            // opens temp\system.log, two also start logging. So /logstart on its own behaves like
            // /log.
            int nLog = 0;
            if (ExtStrings.existsString("/log", Environment.GetCommandLineArgs()))
                nLog++;
            if (ExtStrings.existsString("/logstart", Environment.GetCommandLineArgs()))
                nLog++;

            if (nLog > 0)
                Log.init(EdsDIR + "\\temp\\system.log", false);
            if (nLog > 1)
            {
                Log.start();
            }

            zenlelixComponent.loadLimits();
        }

        /// <summary>
        /// Builds the application code sent to the licence server, the SS or EI prefix followed by
        /// mode, where CheckScadenzaByServer passes "" or "sub"; any other application code gives
        /// "" whatever the mode.
        /// </summary>
        static public string getLicenseAppCode(string mode)
        {
            if (isSS())
                return "SS2024" + mode;
            else if (isEI())
                return "EI2024" + mode;
            else
                return "";
        }

        static public string getLicenseVersion()
        {
            if (isSS())
                return "4.0";
            else if (isEI())
                return "8.0";
            else
                return "";
        }

        /// <summary>
        /// Reads the Mode registry value into the licence flags. Flags are only ever set to true
        /// here and never reset; a Mode of standard or any other string leaves them as they were.
        /// </summary>
        static public void checkRegister()
        {
            RegistryKey regKey = null;
            // For SS the key is only opened, so a missing key yields null and the method returns
            // without changes; every other application code goes through CreateSubKey, which
            // creates the EI key when absent and needs write access to HKEY_LOCAL_MACHINE.
            if (isSS())
                regKey = Registry.LocalMachine.OpenSubKey(SSregKey);
            else
                regKey = Registry.LocalMachine.CreateSubKey(EIregKey);

            if (!object.Equals(regKey, null))
            {
                // GetValue returns null when Mode is absent; a non-string value would fail the
                // cast with InvalidCastException.
                String mode = (String)regKey.GetValue("Mode");
                if (!object.Equals(mode, null))
                {
                    if (mode.Equals("free"))
                        free = true;
                    if (mode.Equals("demo"))
                        demo = true;
                    if (mode.Equals("subscription"))
                        subscription = true;
                }
                regKey.Close();
            }
        }

        /// <summary>
        /// Stores the current flags as a single Mode string in priority free, subscription, demo,
        /// standard, so when several flags are true only the first in that order is written.
        /// CreateSubKey on HKEY_LOCAL_MACHINE throws when the process lacks write rights, and
        /// nothing here catches it.
        /// </summary>
        static public void registerLicenseMode()
        {
            RegistryKey regKey = null;
            if (isSS())
                regKey = Registry.LocalMachine.CreateSubKey(SSregKey);
            else
                regKey = Registry.LocalMachine.CreateSubKey(EIregKey);

            if (free)
                regKey.SetValue("Mode", "free");
            else if (subscription)
                regKey.SetValue("Mode", "subscription");
            else if (demo)
                regKey.SetValue("Mode", "demo");
            else
                regKey.SetValue("Mode", "standard");

            regKey.Close();
        }

        /// <summary>
        /// Seeds EdsDIR\shared from EdsDIR\etc with a fixed set of six files, copying each one only
        /// when it is absent, so changes made to the shared copies survive restarts. A missing
        /// source file makes File.Copy throw and ends the loop, leaving later files uncopied;
        /// initialize swallows that exception.
        /// </summary>
        static public void UpdateSharedLibraries()
        {
            String[] files = { "anagrafica.ana", "base.btip", "tipologie.tip", "comuni.comuni", "standard.mapps", "materiali.prz" };

            String appath1 = EdsDIR + "\\etc";
            String appath2 = EdsDIR + "\\shared";

            if (!Directory.Exists(appath2))
                Directory.CreateDirectory(appath2);

            foreach (string file in files)
            {
                // Example: with shared\base.btip present and shared\comuni.comuni missing, only
                // etc\comuni.comuni is copied and base.btip is left untouched.
                if (!File.Exists(appath2 + "\\" + file))
                    File.Copy(appath1 + "\\" + file, appath2 + "\\" + file);
            }
        }

        /// <summary>
        /// Creates the user object on first use and stores the e-mail as its username; later calls
        /// overwrite the username on the same object.
        /// </summary>
        static public void UpdateUserWithEmail(String email)
        {
            if (user == null)
                user = new zenlelixUser();
            user.username = email;
        }

        static public int getToolCount()
        {
            return ToolsInfo.Count;
        }

        /// <summary>
        /// index is 1-based, from 1 to getToolCount; 0 or any larger value throws
        /// ArgumentOutOfRangeException from the list indexer.
        /// </summary>
        static public zenlelixToolInfo getTool(int index)
        {
            return (zenlelixToolInfo)ToolsInfo[index - 1];
        }

        /// <summary>
        /// Counts domains that can be offered to the user and records each one's name and
        /// extension. A domain is skipped when its extension contains mapps, or when it is disabled
        /// and not rescued by test mode plus the application's test switch for that extension.
        /// Example: extensions mapps, fgn and acq, with fgn enabled and acq disabled while test is
        /// off, give 1 and add only fgn's pair.
        /// </summary>
        static public int calcNumDomini()
        {
            int num = 0;
            for (int i = 1; i <= DomainsInfo.Count; i++)
            {
                zenlelixDomainInfo domain = (zenlelixDomainInfo)DomainsInfo[i - 1];
                // Contains is a substring test, so any extension that includes mapps is skipped,
                // not just an exact match.
                if (domain.extension.Contains("mapps"))
                    continue;
                bool bEnabled = app.getDomainEnabled(domain.extension);
                if (!bEnabled)
                    if (test && app.getDomainTest(domain.extension))
                        bEnabled = true;
                if (!bEnabled)
                    continue;
                modelName.Add(domain.name);
                extension.Add(domain.extension);
                num++;
            }
            return num;
        }

        /// <summary>
        /// True only for exactly one domain entry; an empty table counts as not mono-domain.
        /// </summary>
        static public bool isMonoDomain()
        {
            if (DomainsInfo.Count == 1)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Version data come from app, not from the domain entry; the domain count only decides
        /// between that and null.
        /// </summary>
        static public zenlelixVersionInfo getMonoDomainVersionInfo()
        {
            if (isMonoDomain())
            {
                return new zenlelixVersionInfo(app.getCode(),app.getVersion());
            }
            else
                return null;
        }

        static public String getMonoDomainName()
        {
            if (isMonoDomain())
                return ((zenlelixDomainInfo)DomainsInfo[0]).name;
            else
                return "";
        }

        static public String getMonoDomainDriver()
        {
            if (isMonoDomain())
                return ((zenlelixDomainInfo)DomainsInfo[0]).driver;
            else
                return "";
        }

        /// <summary>
        /// Same result as getMonoDomainVersionInfo but for any non-empty domain table.
        /// </summary>
        static public zenlelixVersionInfo getMultiDomainVersionInfo()
        {
            if (DomainsInfo.Count > 0)
            {
                return new zenlelixVersionInfo(app.getCode(), app.getVersion());
            }
            else
                return null;
        }

        static public int getDomainCount()
        {
            return DomainsInfo.Count;
        }

        /// <summary>
        /// The index-based getters below are 1-based: 1 reads DomainsInfo[0], and 0 or values above
        /// getDomainCount throw ArgumentOutOfRangeException.
        /// </summary>
        static public String getDomainName(int index)
        {
            return ((zenlelixDomainInfo)DomainsInfo[index - 1]).name;
        }

        static public int getDomainType(int index)
        {
            return ((zenlelixDomainInfo)DomainsInfo[index - 1]).code;
        }

        static public String getDomainDriverByIndex(int index)
        {
            return ((zenlelixDomainInfo)DomainsInfo[index - 1]).driver;
        }

        /// <summary>
        /// Returns the driver of the first domain with this numeric code, or "" when none matches;
        /// OpenZenlelixComponent treats "" as a file type no loaded domain handles.
        /// </summary>
        static public String getDomainDriver(int code)
        {
            foreach (zenlelixDomainInfo domain in DomainsInfo)
            {
                if (domain.code == code)
                    return domain.driver;
            }

            return "";
        }

        /// <summary>
        /// Exact, case-sensitive match on the Name attribute; the first match wins and null means
        /// absent.
        /// </summary>
        static public zenlelixDomainInfo findDomain(String name)
        {
            foreach (zenlelixDomainInfo domain in DomainsInfo)
            {
                if (domain.name.Equals(name))
                    return (domain);
            }
            return null;
        }

        /// <summary>
        /// Matches open components by the path from getActiveFileName(0) using ordinal,
        /// case-sensitive string equality, so the same file spelled with different letter case is
        /// not found.
        /// </summary>
        static public zenlelixComponent findActiveDomain(String filename)
        {
            foreach (zenlelixComponent domain in Domains)
            {
                if (domain.getActiveFileName(0).Equals(filename))
                    return (domain);
            }
            return null;
        }

        /// <summary>
        /// Converts a numeric code into the 1-based position the index getters take; 0 means not
        /// found, since valid positions start at 1.
        /// </summary>
        static public int getDomainIndex(int code)
        {
            for (int i = 1; i <= DomainsInfo.Count; i++)
            {
                zenlelixDomainInfo domain = (zenlelixDomainInfo)DomainsInfo[i - 1];
                if (domain.code == code)
                    return i;
            }
            return 0;
        }

        /// <summary>
        /// Driver names compare ignoring case under the current culture, unlike the other lookups
        /// here; "" when no driver matches.
        /// </summary>
        static public String getDomainExtension(String drivername)
        {
            for (int i = 1; i <= DomainsInfo.Count; i++)
            {
                zenlelixDomainInfo domain = (zenlelixDomainInfo)DomainsInfo[i - 1];
                if (domain.driver.Equals(drivername, StringComparison.CurrentCultureIgnoreCase))
                    return domain.extension;
            }
            return "";
        }

        static public String getDomainExtension(int code)
        {
            foreach (zenlelixDomainInfo domain in DomainsInfo)
            {
                if (domain.code == code)
                    return domain.extension;
            }
            return "";
        }

        /// <summary>
        /// The code-based application getters below stop at the first domain with that code; app is
        /// 1-based within that domain's applications, and an out-of-range app throws rather than
        /// falling through to the empty default.
        /// </summary>
        static public int getDomainApplicationCount(int code)
        {
            foreach (zenlelixDomainInfo domain in DomainsInfo)
            {
                if (domain.code == code)
                    return domain.applications.Count;
            }
            return 0;
        }

        static public String getDomainApplicationModelName(int code, int app)
        {
            foreach (zenlelixDomainInfo domain in DomainsInfo)
            {
                if (domain.code == code)
                    return domain.applications[app - 1].modelName;
            }
            return "";
        }

        static public String getDomainApplicationTitle(int code, int app)
        {
            foreach (zenlelixDomainInfo domain in DomainsInfo)
            {
                if (domain.code == code)
                    return domain.applications[app - 1].title;
            }
            return "";
        }

        static public String getDomainApplicationCode(int code, int app)
        {
            foreach (zenlelixDomainInfo domain in DomainsInfo)
            {
                if (domain.code == code)
                    return domain.applications[app - 1].code;
            }
            return "";
        }

        static public zenlelixApplicationInfo getDomainApplication(int code, int app)
        {
            foreach (zenlelixDomainInfo domain in DomainsInfo)
            {
                if (domain.code == code)
                    return domain.applications[app - 1];
            }
            return null;
        }

        /// <summary>
        /// Picks the first domain whose extension is a substring of ext and returns its first
        /// application. Example: ext .btip contains tip, so a domain with extension tip listed
        /// before the btip domain is the one returned. A matched domain with no applications throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        static public zenlelixApplicationInfo getDomainApplicationByExt(String ext)
        {
            foreach (zenlelixDomainInfo domain in DomainsInfo)
            {
                if (ext.Contains(domain.extension))
                    return domain.applications[0];
            }
            return null;
        }

        /// <summary>
        /// Needs both the code and the exact extension to match, so two domains sharing a code are
        /// told apart by extension; null means no configuration, and OpenZenlelixComponent then
        /// skips all of its configuration steps.
        /// </summary>
        static public List<zenlelixConfigObject> getDomainApplicationConfigObjs(int code, String ext, int app)
        {
            foreach (zenlelixDomainInfo domain in DomainsInfo)
            {
                if (domain.code == code)
                    if (domain.extension.Equals(ext))
                        return domain.applications[app - 1].configObjs;
            }
            return null;
        }

        /// <summary>
        /// Same matching as getDomainApplicationConfigObjs but returns the ActionObj list that
        /// OpenZenlelixComponent runs once a model is open.
        /// </summary>
        static public List<zenlelixActionObject> getDomainApplicationStartupActions(int code, String ext, int app)
        {
            foreach (zenlelixDomainInfo domain in DomainsInfo)
            {
                if (domain.code == code)
                    if (domain.extension.Equals(ext))
                        return domain.applications[app - 1].startupActions;
            }
            return null;
        }

        /// <summary>
        /// Hands the Domains list to every open component as its components value, so each
        /// component can reach its peers; called after each add and remove.
        /// </summary>
        static public void notifyDomains()
        {
            foreach (zenlelixComponent domain in Domains)
            {
                domain.components = Domains;
            }
        }

        /// <summary>
        /// Same search as findActiveDomain; openArchivio uses it to reuse an archive that is
        /// already open instead of loading it a second time.
        /// </summary>
        static public zenlelixComponent getDomainByFilename(String filename)
        {
            foreach (zenlelixComponent domain in Domains)
            {
                if (domain.getActiveFileName(0).Equals(filename))
                    return domain;
            }
            return null;
        }

        /// <summary>
        /// Creates and registers a component for a file type code. The sign is dropped, so -5 and 5
        /// build the same module. For ordinary models (empty tArchivio) the archive access modes
        /// from application.xml are copied in for tipologie, anagrafica and prezzi; LoadSharedFiles
        /// may later replace them from the file's own info.
        /// </summary>
        static public zenlelixComponent createDomainByFile(int TypeZenlelixFile, bool bAddTaskList, String tArchivio)
        {
            int tFileZenlelix = Math.Abs(TypeZenlelixFile);
            zenlelixComponent cmp = createDomain(tFileZenlelix, bAddTaskList, tArchivio);
            // A null component also means nothing was added to Domains, so callers only need to
            // check the return value.
            if (cmp == null)
            {
                zenlelixActionCommand.ShowMessage(null, null, "impossibile creare il modello!");
                return null;
            }

            if (tArchivio.Equals(""))
            {
                zenlelixArchiveInfo archive = null;
                if (Archives.TryGetValue("tipologie", out archive))
                    cmp.dbmTipologie = archive.mode;
                if (Archives.TryGetValue("anagrafica", out archive))
                    cmp.dbmAnagrafica = archive.mode;
                if (Archives.TryGetValue("prezzi", out archive))
                    cmp.dbmPrezzi = archive.mode;
            }

            // Every component shares the single product object, which is null when application.xml
            // had no named Product.
            cmp.product = product;

            cmp.bDebugMode = debug;
            return cmp;
        }

        /// <summary>
        /// Library, code 0, gets the base component with the archive kind. Other codes are resolved
        /// by reflection as "selbeZa.zenlelix" plus the enum name. If no such type exists, cmp is
        /// null and nothing is added.
        /// </summary>
        static public zenlelixComponent createDomain(int code, bool bAddTaskList, String tArchivio)
        {
            zenlelixComponent cmp = null;
            // The number is cast to the enum without validation; an undefined value prints as its
            // digits, so the reflection lookup below finds no matching type and cmp stays null.
            zenlelixModules zenlelixType = (zenlelixModules)code;

            if (zenlelixType == zenlelixModules.Library)
                cmp = new zenlelixComponent(EdsDIR,tArchivio);
            else
            {
                // Type.GetType with a namespace-qualified name and no assembly name searches only
                // the calling assembly and the core library, and the found type needs a
                // constructor taking the install root string.
                Type dt = Type.GetType("selbeZa." + "zenlelix" + zenlelixType.ToString(), false);
                if (dt != null) cmp = (zenlelixComponent)Activator.CreateInstance(dt, EdsDIR);
            }

            // Only a component that was built and requested for the task list is added, followed
            // by notifyDomains so its peers see the new member.
            if (!object.Equals(cmp,null) & bAddTaskList)
            {
                Domains.Add(cmp);
                notifyDomains();
            }

            // last is set even when cmp is null or was not registered.
            last = cmp;

            return (cmp);
        }

        /// <summary>
        /// Builds a module component without registering it in Domains or changing last. Any
        /// failure, including an unknown module for which Type.GetType returns null and
        /// CreateInstance then throws, is swallowed and gives null.
        /// </summary>
        static public zenlelixComponent getComponentAutomatic(zenlelixModules module)
        {
            try
            {
                zenlelixComponent cmp = null;
                cmp = (zenlelixComponent)Activator.CreateInstance(Type.GetType("selbeZa." + "zenlelix" + module.ToString()), EdsDIR);
                if (cmp != null)
                    return cmp;
            }
            catch (Exception)
            {

            }
            return null;
        }

        /// <summary>
        /// List.Remove ignores a component that is not in the list; peers are re-notified either
        /// way.
        /// </summary>
        static public void removeDomain(zenlelixComponent component)
        {
            Domains.Remove(component);
            notifyDomains();
        }

        /// <summary>
        /// Parses the configuration XML into DomainsInfo, Archives, ToolsInfo, mainName, mainTitle
        /// and product. Only DomainsInfo is cleared first; Archives and ToolsInfo accumulate across
        /// calls. Unknown elements and attributes are ignored, and attributes are applied in
        /// document order, so a later attribute overrides an earlier default.
        /// </summary>
        static public void loadDomains(string FileName)
        {
            XmlDocument xDoc = new XmlDocument();
            // With no resolver, DTDs and external entities referenced by the file are not fetched.
            xDoc.XmlResolver = null;

            // An empty name selects the default file EdsDIR\etc\application.xml.
            if (FileName.Equals(""))
                FileName = EdsDIR + "\\etc\\application.xml";

            try
            {
                xDoc.Load(FileName);
            }
            catch (Exception e)
            {
                new ApplicationException("Impossibile caricare il file di configurazione. Contattare l'assistenza: " + e.Message);
            }

            DomainsInfo.Clear();

            // Selects every Domains element under the ApplicationDataSet root; each DomainItem
            // child is one domain and its ApplicationItem children are that domain's applications.
            XmlNodeList nodeXs = xDoc.SelectNodes("ApplicationDataSet/Domains");

            foreach (XmlNode node2 in nodeXs)
            {
                foreach (XmlAttribute attribute in node2.Attributes)
                {
                    if (attribute.Name == "Name")
                        mainName = attribute.Value;
                    else if (attribute.Name == "Title")
                        mainTitle = attribute.Value;
                }

                foreach (XmlNode node in node2.ChildNodes)
                {
                    if (node.Name == "DomainItem")
                    {
                        zenlelixDomainInfo zenlelixDomain = null;
                        int dt_type = 0;
                        String name = "";
                        String driver = "";
                        // The default extension is "zenlelix" when a DomainItem has no Extension
                        // attribute.
                        String ext = "zenlelix";

                        // Code is parsed with Convert.ToInt16, so a non-numeric code throws
                        // FormatException and one above 32767 throws OverflowException, ending the
                        // whole load.
                        foreach (XmlAttribute attribute in node.Attributes)
                        {
                            if (attribute.Name == "Name")
                                name = attribute.Value;
                            else if (attribute.Name == "Code")
                                dt_type = Convert.ToInt16(attribute.Value);
                            else if (attribute.Name == "Driver")
                                driver = attribute.Value;
                            else if (attribute.Name == "Extension")
                                ext = attribute.Value;
                        }

                        // An item with neither a positive Code nor a Name is dropped; the same
                        // test guards its applications below, so they are never added to a null
                        // domain.
                        if (dt_type > 0 || !name.Equals(""))
                        {
                            zenlelixDomain = new zenlelixDomainInfo(name, dt_type, driver, ext);
                            DomainsInfo.Add(zenlelixDomain);
                        }

                        foreach (XmlNode node2b in node.ChildNodes)
                        {
                            if (node2b.Name == "ApplicationItem")
                            {
                                String title = "";
                                String modelName = "";
                                String app_code = "";
                                String appName = "";
                                String mainObject = "";

                                foreach (XmlAttribute attribute in node2b.Attributes)
                                {
                                    if (attribute.Name == "Title")
                                        title = attribute.Value;
                                    else if (attribute.Name == "ModelName")
                                        modelName = attribute.Value;
                                    else if (attribute.Name == "AppCode")
                                        app_code = attribute.Value;
                                    else if (attribute.Name == "AppName")
                                        appName = attribute.Value;
                                    else if (attribute.Name == "MainObject")
                                        mainObject = attribute.Value;
                                }

                                // Example: <DomainItem Name="A" Code="0"> is kept because of its
                                // name and its ApplicationItem children are read; an item with
                                // Code 0 and no Name contributes nothing.
                                if (dt_type > 0 || !name.Equals(""))
                                {
                                    zenlelixApplicationInfo zenlelixApp = new zenlelixApplicationInfo(title, modelName, app_code, appName);
                                    // mainObject is assigned only when given, so otherwise the
                                    // application info keeps whatever its constructor set.
                                    if (!mainObject.Equals(""))
                                        zenlelixApp.mainObject = mainObject;

                                    foreach (XmlNode node2bb in node2b.ChildNodes)
                                    {
                                        if (node2bb.Name.Equals("RegisterObj"))
                                        {
                                            zenlelixConfigObject configObj = new zenlelixConfigObject();
                                            // Each flag goes through Convert.ToBoolean, which
                                            // accepts true or false in any letter case and throws
                                            // FormatException on values such as 1 or yes.
                                            foreach (XmlAttribute attribute in node2bb.Attributes)
                                            {
                                                if (attribute.Name == "typename")
                                                    configObj.typename = attribute.Value;
                                                else if (attribute.Name == "checkSingle")
                                                    configObj.bCheckSingle = Convert.ToBoolean(attribute.Value);
                                                else if (attribute.Name == "style")
                                                    configObj.bStile = Convert.ToBoolean(attribute.Value);
                                                else if (attribute.Name == "styleUpdate")
                                                    configObj.bStileUpdate = Convert.ToBoolean(attribute.Value);
                                                else if (attribute.Name == "label")
                                                    configObj.bEtichetta = Convert.ToBoolean(attribute.Value);
                                                else if (attribute.Name == "theme")
                                                    configObj.bTema = Convert.ToBoolean(attribute.Value);
                                                else if (attribute.Name == "compute")
                                                    configObj.bComputo = Convert.ToBoolean(attribute.Value);
                                                else if (attribute.Name == "explore")
                                                    configObj.bExplore = Convert.ToBoolean(attribute.Value);
                                            }

                                            // A RegisterObj without typename is discarded together
                                            // with its AccessObj children.
                                            if (!configObj.typename.Equals(""))
                                            {
                                                foreach (XmlNode node2cc in node2bb.ChildNodes)
                                                {
                                                    if (node2cc.Name.Equals("AccessObj"))
                                                    {
                                                        // Access entries start with every flag true; the XML
                                                        // can switch off only DrawNew, DrawShow and
                                                        // ShowChildreen, and entries without typename are
                                                        // dropped.
                                                        zenlelixObjectAccess o_access = new zenlelixObjectAccess(0, true, true, true, true, true, true, true, true);
                                                        foreach (XmlAttribute attribute in node2cc.Attributes)
                                                        {
                                                            if (attribute.Name == "typename")
                                                                o_access.typename = attribute.Value;
                                                            else if (attribute.Name == "DrawNew")
                                                                o_access.bDrawNew = Convert.ToBoolean(attribute.Value);
                                                            else if (attribute.Name == "DrawShow")
                                                                o_access.bDrawShow = Convert.ToBoolean(attribute.Value);
                                                            else if (attribute.Name == "ShowChildreen")
                                                                o_access.bShowChildreen = Convert.ToBoolean(attribute.Value);
                                                        }
                                                        if (!o_access.typename.Equals(""))
                                                            configObj.accesslist.Add(o_access);
                                                    }
                                                }
                                                zenlelixApp.configObjs.Add(configObj);
                                            }

                                        }

                                        else if (node2bb.Name.Equals("ActionObj"))
                                        {
                                            // ActionObj entries become startup actions that
                                            // OpenZenlelixComponent runs in file order; action is
                                            // an Int16 code, and entries lacking typename are
                                            // skipped.
                                            zenlelixActionObject actionObj = new zenlelixActionObject();
                                            foreach (XmlAttribute attribute in node2bb.Attributes)
                                            {
                                                if (attribute.Name == "typename")
                                                    actionObj.typename = attribute.Value;
                                                else if (attribute.Name == "action")
                                                    actionObj.action = Convert.ToInt16(attribute.Value);
                                            }
                                            if (!actionObj.typename.Equals(""))
                                                zenlelixApp.startupActions.Add(actionObj);
                                        }
                                    }
                                    // Applications are appended in file order, so application 1 in
                                    // the 1-based getters is the first ApplicationItem of the
                                    // domain.
                                    zenlelixDomain.applications.Add(zenlelixApp);
                                }
                            }
                        }
                    }
                }
            }

            // Archive section: each ArchiveItem gets defaults for known names, then File and Mode
            // attributes can override them.
            nodeXs = xDoc.SelectNodes("ApplicationDataSet/Archives");

            foreach (XmlNode node2b in nodeXs)
            {
                foreach (XmlNode node3b in node2b.ChildNodes)
                {
                    if (node3b.Name == "ArchiveItem")
                    {
                        String name = "";
                        String filename = "";
                        // Mode defaults to ie, including for names not listed below; filename
                        // stays empty unless a known name or a File attribute sets it.
                        String mode = "ie";


                        foreach (XmlAttribute attribute in node3b.Attributes)
                        {
                            // Attributes are processed in document order, so the Name defaults
                            // overwrite a File or Mode attribute that comes before Name; only
                            // those after it take effect. Example: Name="comuni" Mode="ie" keeps
                            // ie, while Mode="ie" Name="comuni" ends with e.
                            if (attribute.Name == "Name")
                            {
                                name = attribute.Value;
                                if (name.Equals("tipologie"))
                                {
                                    filename = "tipologie.tip";
                                    mode = "ie";
                                }
                                else if (name.Equals("tipibase"))
                                {
                                    filename = "base.btip";
                                    mode = "ie";
                                }
                                else if (name.Equals("comuni"))
                                {
                                    filename = "comuni.comuni";
                                    mode = "e";
                                }
                                else if (name.Equals("anagrafica"))
                                {
                                    filename = "anagrafica.ana";
                                    mode = "ie";
                                }
                                else if (name.Equals("prezzi"))
                                {
                                    filename = "prezzi.prz";
                                    mode = "ie";
                                }
                                else if (name.Equals("sicurezza"))
                                {
                                    filename = "sicurezza.sic";
                                    mode = "e";
                                }
                                else if (name.Equals("manutenzione"))
                                {
                                    filename = "manutenzione.man";
                                    mode = "e";
                                }
                                else if (name.Equals("riferimenti"))
                                {
                                    filename = "riferimenti.rif";
                                    mode = "ie";
                                }
                            }
                            else if (attribute.Name == "File")
                                filename = attribute.Value;
                            else if (attribute.Name == "Mode")
                                mode = attribute.Value;
                        }

                        if (!name.Equals(""))
                        {
                            // Mode string to number: exactly i gives 1, exactly e gives 2, and
                            // anything else, ie included, gives 0. Example: prezzi's default ie
                            // becomes 0, comuni's default e becomes 2.
                            int nmode = 0;
                            if (mode.Equals("i"))
                                nmode = 1;
                            else if (mode.Equals("e"))
                                nmode = 2;
                            // Items without a Name are ignored; a duplicate name throws
                            // ArgumentException from Dictionary.Add.
                            Archives.Add(name, new zenlelixArchiveInfo(name, filename, nmode));
                        }
                    }
                }
            }


            // Tool section: one zenlelixToolInfo per usable ToolItem, in file order.
            nodeXs = xDoc.SelectNodes("ApplicationDataSet/Tools");

            foreach (XmlNode node2nD in nodeXs)
            {
                foreach (XmlNode node3nD in node2nD.ChildNodes)
                {
                    if (node3nD.Name.Equals("ToolItem"))
                    {
                        String title = "";
                        String filename = "";
                        String open = "";
                        String parameters = "";
                        bool password = false;
                        bool update = false;

                        foreach (XmlAttribute attribute in node3nD.Attributes)
                        {
                            if (attribute.Name.Equals("Title"))
                                title = attribute.Value;
                            else if (attribute.Name.Equals("FileName"))
                                filename = attribute.Value;
                            else if (attribute.Name.Equals("Open"))
                                open = attribute.Value;
                            else if (attribute.Name.Equals("Parameters"))
                                parameters = attribute.Value;
                            else if (attribute.Name.Equals("Password"))
                            {
                                // Password and Update are true only for SI in any letter case; any
                                // other value, or a missing attribute, leaves them false.
                                if (attribute.Value.ToUpper().Equals("SI"))
                                    password = true;
                            }
                            else if (attribute.Name.Equals("Update"))
                            {
                                if (attribute.Value.ToUpper().Equals("SI"))
                                    update = true;
                            }
                        }

                        // Example: FileName="tool.exe" is kept only if EdsDIR\bin\tool.exe exists,
                        // so a tool that is not installed does not appear in ToolsInfo and no
                        // error is raised.
                        if (!title.Equals("") && !filename.Equals("") && File.Exists(EdsDIR + "\\bin\\" + filename))
                        {
                            ToolsInfo.Add(new zenlelixToolInfo(title, filename, open, parameters, password, update));
                        }
                    }
                }
            }

            // Only the first Product element is read; SelectNodes returns an empty list rather
            // than null when none matches, so the Count test is what decides.
            nodeXs = xDoc.SelectNodes("ApplicationDataSet/Product");
            if (!object.Equals(nodeXs, null) && nodeXs.Count > 0)
            {
                String name = "";
                String urlProduct = "";
                String urlHelp = "";
                String urlTutorial = "";
                String licenseLimits = "";
                String urlUpdate = "";

                foreach (XmlAttribute attribute in nodeXs[0].Attributes)
                {
                    if (attribute.Name.Equals("Name"))
                        name = attribute.Value;
                    else if (attribute.Name.Equals("Url"))
                        urlProduct = attribute.Value;
                    else if (attribute.Name.Equals("UrlHelp"))
                        urlHelp = attribute.Value;
                    else if (attribute.Name.Equals("UrlTutorial"))
                        urlTutorial = attribute.Value;
                }
                foreach (XmlNode node3Nd in nodeXs[0].ChildNodes)
                {
                    if (node3Nd.Name.Equals("Limits"))
                    {
                        // The Limits element's inner markup is stored unparsed as the licence
                        // limits string, and its UrlUpdate attribute becomes the update address.
                        licenseLimits = node3Nd.InnerXml;
                        foreach (XmlAttribute attribute in node3Nd.Attributes)
                        {
                            if (attribute.Name.Equals("UrlUpdate"))
                                urlUpdate = attribute.Value;
                        }
                    }
                }

                if (!name.Equals(""))
                {
                    // The $INSTALLDIR token in UrlHelp is replaced by the install root, so a help
                    // location can be written relative to the installation.
                    if (!urlHelp.Equals(""))
                        urlHelp = urlHelp.Replace("$INSTALLDIR", EdsDIR);
                    product = new zenlelixProductInfo(name, urlProduct, urlHelp,urlTutorial,licenseLimits, urlUpdate);
                }
            }
        }

        /// <summary>
        /// Capitalised alias of removeDomain.
        /// </summary>
        static public void RemoveDomain(zenlelixComponent component)
        {
            removeDomain(component);
        }

        /// <summary>
        /// Each of the three tests compares the application's numeric code with one fixed value;
        /// the rest of the class branches on them for registry keys, licence codes and menu
        /// content.
        /// </summary>
        static public bool isEI()
        {
            return (app.getCode() == 120);
        }

        static public bool isSS()
        {
            return (app.getCode() == 121);
        }

        static public bool isAM()
        {
            return (app.getCode() == 122);
        }

        /// <summary>
        /// Opens each enabled domain's default model from a temporary copy and writes the
        /// testStandard output of all of them to EdsDIR\test\log.txt, overwriting it. A domain is
        /// tested only when EdsDIR\test\&lt;ext&gt;.test exists, and the listed extensions are
        /// never tested.
        /// </summary>
        static public void execTest()
        {
            String result = "";
            String log = EdsDIR + "\\test\\log.txt";
            for (int i = 1; i <= DomainsInfo.Count; i++)
            {
                zenlelixDomainInfo domain = (zenlelixDomainInfo)DomainsInfo[i - 1];
                if (domain.extension.Equals("mapps") || domain.extension.Equals("edi") || domain.extension.Equals("piano") || domain.extension.Equals("terrain")
                                                    || domain.extension.Equals("ana") || domain.extension.Equals("tip") || domain.extension.Equals("btip")
                                                    || domain.extension.Equals("prz"))
                    continue;
                if (!app.getDomainEnabled(domain.extension))
                    continue;

                String checkFilename = EdsDIR + "\\test\\" + domain.extension + ".test";
                if (File.Exists(checkFilename))
                {
                    // The template comes from the module folder named after the domain's first
                    // application code, e.g. modules\<code>\models\default.fgn for extension fgn.
                    String sampleFilename = EdsDIR + "\\modules\\" + domain.applications[0].code + "\\models\\default." + domain.extension;
                    // GetTempFileName creates a unique .tmp file; ChangeExtension swaps the suffix
                    // so the copy carries the domain's extension, which OpenZenlelixComponent
                    // needs for its enablement and configuration lookups.
                    String tempFilename = Path.ChangeExtension(Path.GetTempFileName(), domain.extension);
                    File.Copy(sampleFilename, tempFilename, true);
                    // Opened as new and hidden, so the archives and tree view that a visible open
                    // adds are skipped; the component still joins Domains.
                    zenlelixComponent cmp = OpenZenlelixComponent(null, tempFilename, true, true);
                    if (cmp != null)
                    {
                        result += "----- " + domain.extension.ToUpper() + "\r\n" + cmp.testStandard();
                    }
                }
            }
            // The log is written once after every domain is processed, so an exception escaping
            // one domain's copy or open means no log is written.
            File.WriteAllText(log, result);
        }

        /// <summary>
        /// Name precedence: the single application's name, else the single domain's name, else a
        /// fixed default. isMonoApplication throws first when no domains are loaded.
        /// </summary>
        static public string getAppName()
        {
            if (isMonoApplication())
                return getMonoApplicationName();
            else if (isMonoDomain())
                return getMonoDomainName();
            else
                return "EvnoVo.NET";
        }

        /// <summary>
        /// Example: Name X and Title Y give X-Y; with no Title the result is just X.
        /// </summary>
        static public String getApplicationTitle()
        {
            if (!mainTitle.Equals(""))
                return mainName + "-" + mainTitle;
            else
                return mainName;
        }

        /// <summary>
        /// True when every domain has exactly one application and all share the first domain's
        /// application code. Throws when no domain is loaded, and a domain with zero applications
        /// makes applications[0] throw. While checking, it writes each passing domain's code into
        /// app.code when app exists, so calling it also sets the code later used to build module
        /// paths.
        /// </summary>
        static public bool isMonoApplication()
        {
            if (DomainsInfo.Count == 0)
                throw new Exception("Non è presente nessun dominio! Contattare l'assistenza");

            // This local variable hides the static app field, hence the class-qualified name
            // below.
            String app = ((zenlelixDomainInfo)DomainsInfo[0]).applications[0].code;
            foreach (zenlelixDomainInfo domain in DomainsInfo)
            {
                if (domain.applications.Count > 1)
                    return false;
                if (!domain.applications[0].code.Equals(app))
                    return false;
                // Every domain reaching this point has the same code as the first, so each write
                // stores that one value.
                if (zenlelixTaskManager.app != null)
                    zenlelixTaskManager.app.code = domain.applications[0].code;
            }
            return true;
        }

        /// <summary>
        /// Reads the first domain's first application without checking isMonoApplication;
        /// OpenZenlelixComponent also uses it when several applications are configured.
        /// </summary>
        static public String getMonoApplicationCode()
        {
            return ((zenlelixDomainInfo)DomainsInfo[0]).applications[0].code;
        }

        static public String getMonoApplicationName()
        {
            if (isMonoApplication())
            {
                return ((zenlelixDomainInfo)DomainsInfo[0]).applications[0].name;
            }
            else
                return "";
        }

        static public String getMonoApplicationTitle()
        {
            if (isMonoApplication())
            {
                return ((zenlelixDomainInfo)DomainsInfo[0]).applications[0].title;
            }
            else
                return "";
        }

        /// <summary>
        /// Returns app's version only for a mono application, throwing when app has no appClass;
        /// any other configuration gives null, which initialize stores in versionInfo.
        /// </summary>
        static public zenlelixVersionInfo getMonoApplicationVersionInfo()
        {
            if (isMonoApplication())
            {
                ISubComponent app = zenlelixTaskManager.app.appClass;
                if (!object.Equals(app, null))
                    return new zenlelixVersionInfo(zenlelixTaskManager.app.getCode(), zenlelixTaskManager.app.getVersion()); 
                else
                    throw new Exception("impossibile creare l'applicazione " + ((zenlelixDomainInfo)DomainsInfo[0]).applications[0].code);
            }
            return null;
        }

        /// <summary>
        /// Both indices are 1-based: domain picks from DomainsInfo and app from that domain's
        /// applications.
        /// </summary>
        static public String getMultiApplicationCode(int domain, int app)
        {
            return ((zenlelixDomainInfo)DomainsInfo[domain - 1]).applications[app - 1].code;
        }

        static public String getMultiApplicationName(int domain, int app)
        {
            return ((zenlelixDomainInfo)DomainsInfo[domain - 1]).applications[app - 1].name;
        }

        static public String getMultiApplicationTitle(int domain, int app)
        {
            return ((zenlelixDomainInfo)DomainsInfo[domain - 1]).applications[app - 1].title;
        }

        /// <summary>
        /// Opens a library archive by kind, such as comuni or tipibase, or returns the copy already
        /// open. The path is the Archivi.&lt;tipo&gt; configuration value, defaulting to
        /// getArchivioPath. Returns null when the file is missing or its type code is not 0. Only
        /// EvaluateException from Load is caught and reported; other exceptions reach the caller.
        /// </summary>
        static public zenlelixComponent openArchivio(string tipo)
        {
            zenlelixComponent cmp = null;
            // Example: for tipologie with no configuration override and Archives holding
            // tipologie.tip, the path is EdsDIR\shared\tipologie.tip.
            string tPath = zenlelixConfig.getValue("Archivi." + tipo, getArchivioPath(tipo));
            if (File.Exists(tPath))
            {
                int TypeZenlelixFile = zenlelixComponent.getTypeZenlelixFile(tPath);
                if (TypeZenlelixFile == 0)
                {
                    // Reuse keeps one archive file from being registered twice when several models
                    // link to it.
                    cmp = getDomainByFilename(tPath);
                    if (object.Equals(cmp,null))
                    {
                        // Code 0 builds the base library component with tipo as its archive kind;
                        // it is registered in Domains, the list getDomainByFilename searches on
                        // the next call.
                        cmp = createDomain(0, true, tipo);
                        if (!object.Equals(cmp, null))
                        {
                            // Root image and the five handlers are set once at creation, so a
                            // reused archive keeps the settings it was opened with.
                            cmp.setRootImage(114);
                            cmp.handleCommand = handleCommand;
                            cmp.handleCommandCAD = handleCommandCAD;
                            cmp.handleCommandGIS = handleCommandGIS;
                            cmp.handleCommandBridge = handleCommandBridge;
                            cmp.handleCommandBIM = handleCommandBIM;

                            // The component is prepared in a fixed order before loading: app
                            // sub-component, object registration, data set creation, then settings
                            // from the Archivio.Library.<tipo> section of EdsDIR\etc\tree.xml with
                            // no extension.
                            cmp.subComponents.Add(new edsApp(cmp));
                            cmp.registerObjects();

                            cmp.createDataSet();

                            cmp.LoadXMLIni(getFileNameXMLIni(null), "Archivio.Library." + tipo,"");
                            try
                            {
                                // Whether Load succeeds or raises EvaluateException, the component
                                // is returned and stays in Domains.
                                cmp.Load(tPath);
                            }
                            catch (System.Data.EvaluateException Ex)
                            {
                                zenlelixActionCommand.ShowMessage(null, null, "Impossibile leggere il file: " + Ex.Message);
                            }

                        }
                    }
                }
            }
            return cmp;
        }

        /// <summary>
        /// Opens an archive file chosen by path as a registered component and shows its tree. A
        /// negative type code is rejected with a message. On a load failure the error is shown and
        /// the partly loaded component is still returned and stays in Domains.
        /// </summary>
        static public zenlelixComponent OpenArchivioComponent(string filename, string tipo)
        {
            zenlelixComponent cmp = null;

            int tFileZenlelix = zenlelixComponent.getTypeZenlelixFile(filename);
            if (tFileZenlelix < 0)
            {
                zenlelixActionCommand.ShowMessage(zenlelixTaskManager.last, zenlelixTaskManager.last, "Il file non è valido");
                return cmp;
            }

            // An empty archive kind here makes createDomainByFile copy the application.xml archive
            // modes into the new component.
            cmp = createDomainByFile(tFileZenlelix, true, "");
            if (object.Equals(cmp, null))
                return cmp;

            try
            {
                cmp.Load(filename,false);
            }
            catch (System.Data.EvaluateException Ex)
            {
                zenlelixActionCommand command = new zenlelixActionCommand(cmp, zenlelixTaskManager.last);
                command.ShowError("Impossibile leggere il file: " + Ex.Message);
                return cmp;
            }
            catch (Exception ex)
            {
                zenlelixActionCommand command = new zenlelixActionCommand(cmp, zenlelixTaskManager.last);
                command.ShowError("Impossibile leggere il file: " + ex.Message);
                return cmp;
            }

            // GetExtension keeps the dot, e.g. .tip, and that string goes to LoadXMLIni together
            // with the Archivio.Library.<tipo> section.
            String si = Path.GetExtension(filename);
            cmp.LoadViews(getFileNameXMLIni(null));
            cmp.LoadXMLIni(getFileNameXMLIni(null), "Archivio." + "Library." + tipo, si);

            zenlelixActionCommand.ShowTreeView(cmp, zenlelixTaskManager.last, cmp.getActiveFileName(1));

            cmp.AppName = getAppName();

            cmp.DocumentAuthor = zenlelixConfig.getValue("Document.Author", "");

            return cmp;
        }

        /// <summary>
        /// Finds the domain by its configured Name and starts the create-new flow; an unknown name
        /// gives null, and any exception while creating is shown as a message and also gives null.
        /// </summary>
        static public zenlelixComponent NewZenlelixComponent(String domainName)
        {
            zenlelixDomainInfo domainInfo = findDomain(domainName);
            if (domainInfo != null)
            {
                try
                {
                    zenlelixComponent component = CreateNewComponent(domainInfo);
                    return component;
                }
                catch (Exception e)
                {
                    zenlelixActionCommand.ShowMessage(zenlelixTaskManager.last, zenlelixTaskManager.last, "Impossibile creare il componente: " + e.Message);
                }
            }
            return null;
        }

        /// <summary>
        /// Asks for a target file through a save dialog filtered on the domain extension, e.g.
        /// Documento Foo|*.foo, and passes the answer on with the workflow start enabled; an empty
        /// answer makes the next overload return null.
        /// </summary>
        static public zenlelixComponent CreateNewComponent(zenlelixDomainInfo domainInfo)
        {
            String title = "Salva componente";
            String strFilter = "Documento " + domainInfo.name + "|*." + domainInfo.extension;
            String si = domainInfo.extension;

            String strFileName = zenlelixActionCommand.SaveFileDialog(zenlelixTaskManager.last, mainForm, title, strFilter);
            return CreateNewComponent(domainInfo, strFileName, true);
        }

        /// <summary>
        /// Creates a new model by copying the domain's template default.&lt;ext&gt; from the module
        /// folder of its first application onto fileName, then opens it visibly as a new model. A
        /// missing template makes File.Copy throw to the caller.
        /// </summary>
        static public zenlelixComponent CreateNewComponent(zenlelixDomainInfo domainInfo, string fileName, bool bStartWorkflow)
        {
            if (fileName != "")
            {
                String si = domainInfo.extension;
                String filename = "";
                if (isMonoApplication())
                    filename = EdsDIR + "\\modules\\" + domainInfo.applications[0].code + "\\models\\default." + si;
                else
                    filename = EdsDIR + "\\modules\\" + domainInfo.applications[0].code + "\\models\\default." + si;
                // The target is overwritten. Any old fileName.default is removed first and
                // replaced only if the template has its own .default companion, so the new model
                // never keeps a companion left from an earlier file.
                File.Copy(filename, fileName, true);
                if (File.Exists(fileName + ".default"))
                    File.Delete(fileName + ".default");
                if (File.Exists(filename + ".default"))
                    File.Copy(filename + ".default", fileName + ".default", true);
                zenlelixComponent newModel = OpenZenlelixComponent(mainForm, fileName, true, false);
                // The non-short-circuit & still evaluates both operands, but startWorkflow runs
                // only when newModel is non-null and bStartWorkflow is set.
                if (newModel != null & bStartWorkflow)
                    newModel.startWorkflow();
                return newModel;
            }
            else
                return null;
        }

        /// <summary>
        /// True when at least one element is non-null; an empty array gives false.
        /// </summary>
        static public bool checkSubComponent(ISubComponent[] subComponents)
        {
            foreach (ISubComponent subComponent in subComponents)
            {
                if (!object.Equals(subComponent, null)) return true;
            }
            return false;
        }

        /// <summary>
        /// Opens a model file as a registered component and returns it, or null when rejected.
        /// Steps run in order: existence and type checks, domain enablement, component creation
        /// with handlers, type registration from RegisterObj entries, access list merging, linked
        /// archives, Load, single-object checks, tree views, ini section, UI display, startup
        /// actions and app.onOpen. bNew is passed to Load; bHide skips the UI-only steps and the
        /// archives opened before Load.
        /// </summary>
        static public zenlelixComponent OpenZenlelixComponent(object sender, string filename, bool bNew, bool bHide)
        {
            // A null, empty or missing path is reported and rejected before any component is
            // created.
            if (string.IsNullOrEmpty(filename) || !File.Exists(filename))
            {
                zenlelixActionCommand.ShowMessage(null, null, "Impossibile caricare il file: " + filename);
                return null;
            }

            int dt_type = 0;
            zenlelixComponent component = null;
            // A negative type code marks an invalid file; for valid files the code is then used to
            // find the driver and build the component.
            int tFileZenlelix = zenlelixComponent.getTypeZenlelixFile(filename);
            if (tFileZenlelix < 0)
            {
                zenlelixActionCommand.ShowMessage(null, null, "Il file non è valido");
                return null;
            }
            // A type code with no configured driver means the file belongs to no loaded domain.
            if (getDomainDriver(Math.Abs(tFileZenlelix)).Equals(""))
            {
                zenlelixActionCommand.ShowMessage(null, null, "Impossibile caricare il file: " + filename);
                return null;
            }

            // The extension without its dot is the key for enablement and configuration, e.g.
            // a.fgn gives fgn. A file with no extension gets "" here, and Substring(1) then throws
            // ArgumentOutOfRangeException.
            String ext = Path.GetExtension(filename);
            // A disabled domain still opens in test mode when the application allows testing for
            // it; otherwise the method returns null without a message.
            bool bEnabled = app.getDomainEnabled(ext.Substring(1));
            if (!bEnabled)
                if (test && app.getDomainTest(ext.Substring(1)))
                    bEnabled = true;
            if (!bEnabled)
            {
                return null;
            }

            // Configuration comes from application 1 of the domain matching both the type code and
            // the extension; null skips every configuration step below.
            List<zenlelixConfigObject> configObjs = getDomainApplicationConfigObjs(tFileZenlelix, ext.Substring(1), 1);
            // The component joins Domains here, so every later return path, load and view failures
            // included, leaves it registered.
            component = createDomainByFile(tFileZenlelix, true, "");

            if (component != null)
            {
                
                // Handlers are copied from the static fields at this moment.
                component.FileName = filename;
                component.handleCommand = handleCommand;
                component.handleCommandCAD = handleCommandCAD;
                component.handleCommandGIS = handleCommandGIS;
                component.handleCommandBridge = handleCommandBridge;
                component.handleCommandBIM = handleCommandBIM;
                if (object.Equals(handleCommand,null))
                    component.handleCommand = new zenlelixComponent.handleCommandFunction(zenlelixConsoleCommandManager.handleCommand);

                // The app sub-component is added before any type registration.
                component.subComponents.Add(new edsApp(component));

                // First pass: resolve each configured type name; unknown names (0) are registered
                // as extra object types before registerObjects runs, so they receive type codes in
                // the same registration.
                if (configObjs != null)
                {
                    foreach (zenlelixConfigObject configObj in configObjs)
                    {
                        configObj.ot_type = component.getZenlelixTypeByName(configObj.typename);
                        if (configObj.ot_type == 0)
                            component.registerObject(configObj.typename, false);
                    }
                }

                component.registerObjects();

                // Second pass: entries that were 0 before registerObjects are looked up again now
                // that registration has given them codes.
                if (configObjs != null)
                {
                    foreach (zenlelixConfigObject configObj in configObjs)
                    {
                        if (configObj.ot_type == 0)
                            configObj.ot_type = component.getZenlelixTypeByName(configObj.typename);
                    }
                }

                // For each AccessObj under a RegisterObj: resolve the AccessObj's type, fetch that
                // type's access list, and merge a copy of the entry relabelled with the
                // RegisterObj's name and code. Example: RegisterObj A holding AccessObj B merges
                // an entry for A into B's list. Types with no list (null) are skipped.
                if (configObjs != null)
                {
                    foreach (zenlelixConfigObject configObj in configObjs)
                    {
                        if (configObj.accesslist.Count > 0)
                        {
                            foreach (zenlelixObjectAccess objA in configObj.accesslist)
                            {
                                objA.ot_type = component.getZenlelixTypeByName(objA.typename);

                                List<zenlelixObjectAccess> a = component.getAccessList(objA.ot_type);
                                if (!object.Equals(a, null))
                                {
                                    zenlelixObjectAccess newAccess = new zenlelixObjectAccess(objA);
                                    newAccess.typename = configObj.typename;
                                    newAccess.ot_type = configObj.ot_type;
                                    int ot_type = objA.ot_type;
                                    component.checkObjectAccessList(a, newAccess);
                                    component.checkAccessList(ot_type, a);
                                }
                            }
                        }
                    }
                }

                // Only configuration entries that resolved to a positive type are kept on the
                // component, keyed by that type code.
                if (configObjs != null)
                {
                    foreach (zenlelixConfigObject configObj in configObjs)
                        if (configObj.ot_type > 0)
                            component.zenlelixConfigObjects.Add(configObj.ot_type, configObj);
                }
            }

            // createDomainByFile has already shown a message when it returned null.
            if (object.Equals(component, null))
                return null;

            // The component and app both take the test flag held by this class.
            component.app = app;
            component.bTesting = test;
            app.bTest = test;

            // Visible opens only: attach the comuni archive and make a first LoadSharedFiles pass,
            // both before Load. Only EvaluateException is swallowed in these archive steps.
            if (!bHide)
            {
                try
                {
                    component.cmpComuni = zenlelixTaskManager.openArchivio("comuni");
                }
                catch (System.Data.EvaluateException)
                {
                }
                try
                {
                    LoadSharedFiles(component);
                }
                catch (System.Data.EvaluateException)
                {
                }
            }
            // The tipibase archive is attached for every open, hidden or not.
            try
            {
                component.cmpTipiBase = zenlelixTaskManager.openArchivio("tipibase");
            }
            catch (System.Data.EvaluateException)
            {
            }

            // On failure the error is shown and the component is returned as it stands, still
            // registered, with views, actions, onOpen and last skipped.
            try
            {
                component.Load(filename, bNew);
            }
            catch (System.Data.EvaluateException Ex)
            {
                zenlelixActionCommand command = new zenlelixActionCommand(component, mainForm);
                command.ShowError("Impossibile leggere il file: " + Ex.Message);
                return component;
            }
            catch (Exception ex)
            {
                zenlelixActionCommand command = new zenlelixActionCommand(component, mainForm);
                command.ShowError("Impossibile leggere il file: " + ex.Message);
                return component;
            }

            // Linked archives are resolved again after Load, using the file info the component
            // exposes at that point; linked files opened from here go through this method hidden.
            try
            {
                LoadSharedFiles(component);
            }
            catch (System.Data.EvaluateException)
            {
            }

            // checkSingleObj runs after loading for every resolved type whose RegisterObj set
            // checkSingle.
            if (configObjs != null)
            {
                foreach (zenlelixConfigObject configObj in configObjs)
                {
                    if (configObj.ot_type > 0)
                        if (configObj.bCheckSingle)
                            component.checkSingleObj(configObj.ot_type);
                }
            }

            // Uses app.code, which isMonoApplication may have set, to find
            // modules\<code>\etc\tree.xml.
            String filenameXMLIni = EdsDIR + "\\modules\\" + component.app.code + "\\etc\\tree.xml";
            try
            {
                // A mono application or mono domain reads the module's tree.xml; otherwise the
                // component supplies its own file. Any failure shows a configuration message and
                // returns null, though the component stays in Domains.
                if (isMonoApplication())
                    component.LoadViews(filenameXMLIni);
                else if (isMonoDomain())
                    component.LoadViews(filenameXMLIni);
                else
                    component.LoadViews(component.getFileNameXMLIni());
            }
            catch (Exception)
            {
                zenlelixActionCommand.ShowMessage(component, null, "Configurazione errata. Contattare l'assistenza");
                return null;
            }

            // The number of tree views decides which ini section, if any, is loaded next.
            int nCntViews = component.getTreeViewsCount();

            // Section naming: a mono application with more than one view uses <application
            // name>.<driver><ext>, e.g. App.Drv.fgn for name App, driver Drv and file x.fgn.
            // Otherwise, unless this is a mono domain with more than one view, the first
            // application's code takes the name's place, e.g. C1.Drv.fgn. A mono domain with
            // several views loads no section here.
            if (isMonoApplication() && nCntViews > 1)
            {
                String stCmd = getMonoApplicationName() + "." + component.getDriverName();
                stCmd += ext;
                component.LoadXMLIni(filenameXMLIni, stCmd, ext);
            }
            else if (!(isMonoDomain() && nCntViews > 1))
            {
                String stCmd = getMonoApplicationCode() + "." + component.getDriverName();
                stCmd += ext;
                component.LoadXMLIni(filenameXMLIni, stCmd, ext);
            }

            if (!bHide)
                zenlelixActionCommand.ShowTreeView(component, mainForm, component.getActiveFileName(1));

            component.AppName = getAppName();

            component.DocumentAuthor = zenlelixConfig.getValue("Document.Author", "");

            if (!bHide)
            {
                // Previously open views are restored only for visible opens and only when the
                // SaveViews setting is true.
                if (zenlelixConfig.getValue("SaveViews", false))
                    component.loadOpenViews();
            }

            // Startup actions of application 1 run in file order on the open component.
            List<zenlelixActionObject> actionObjs = getDomainApplicationStartupActions(tFileZenlelix, ext.Substring(1), 1);
            if (actionObjs != null)
            {
                foreach (zenlelixActionObject actionObj in actionObjs)
                    actionObj.run(component);
            }

            // The application is told the model extension, and the component becomes last only
            // after a complete open.
            app.onOpen(component.getModelExt());

            last = component;

            return component;
        }

        /// <summary>
        /// Attaches external archives named in the component's file info. For tipologie, anagrafica
        /// and prezzi an empty path uses the shared library archive through openArchivio, while a
        /// path opens that file hidden through OpenZenlelixComponent. Territorio is opened only
        /// when a path is given. Nothing happens when getFileInfo returns null.
        /// </summary>
        static void LoadSharedFiles(zenlelixComponent component)
        {
            zenlelixFileInfo fileInfo = component.getFileInfo();
            if (fileInfo != null)
            {
                //Tipologie
                if (fileInfo.isTipologieExternal())
                {
                    if (fileInfo.tipologie.Equals(""))
                        component.cmpTipologie = openArchivio("tipologie");
                    else
                        component.cmpTipologie = OpenZenlelixComponent(null, fileInfo.tipologie, false, true);
                }
                //Anagrafica
                if (fileInfo.isAnagraficaExternal())
                {
                    if (fileInfo.anagrafica.Equals(""))
                        component.cmpAnagrafica = openArchivio("anagrafica");
                    else
                        component.cmpAnagrafica = OpenZenlelixComponent(null, fileInfo.anagrafica, false, true);
                }
                //Prezzi
                if (fileInfo.isPrezziExternal())
                {
                    if (fileInfo.prezzi.Equals(""))
                        component.cmpPrezzi = openArchivio("prezzi");
                    else
                        component.cmpPrezzi = OpenZenlelixComponent(null, fileInfo.prezzi, false, true);
                }
                //Territorio
                if (fileInfo.isTerritorioExternal())
                {
                    if (!fileInfo.territorio.Equals(""))
                        component.cmpTerritorio = OpenZenlelixComponent(null, fileInfo.territorio, false, true);
                }

                // Access modes from the file info replace those createDomainByFile copied from
                // application.xml.
                component.dbmAnagrafica = fileInfo.getDbmMode("anagrafica");
                component.dbmTipologie = fileInfo.getDbmMode("tipologie");
                component.dbmPrezzi = fileInfo.getDbmMode("prezzi");
            }
        }

        /// <summary>
        /// Resolves an archive kind to a path: a bare file name is placed in EdsDIR\shared, a name
        /// with a directory part is returned unchanged, and an unknown kind gives "". Example:
        /// comuni with its default comuni.comuni gives EdsDIR\shared\comuni.comuni.
        /// </summary>
        static public String getArchivioPath(string tipo)
        {
            zenlelixArchiveInfo archive = null;
            if (Archives.TryGetValue(tipo, out archive))
            {
                if (Path.GetDirectoryName(archive.filename).Equals(""))
                    return getSharedPath() + "\\" + archive.filename;
                else
                    return archive.filename;
            }
            return "";
        }

        /// <summary>
        /// Capitalised alias of getArchivioPath.
        /// </summary>
        static public String GetArchivioPath(string tipo)
        {
            return getArchivioPath(tipo);
        }

        /// <summary>
        /// Builds the whole menu tree into the static menu field and returns it. Each zenlelixMenu
        /// takes a caption and a command tag (0 for a group), optionally a further text, small and
        /// large icons by resource name, and sometimes a trailing argument. The end of the method
        /// opens the resource model and, for EI and SS, adds the resource toolbar items whose
        /// n|name tags executeTool parses.
        /// </summary>
        static public edsMenu loadMenu()
        {
            // A fresh edsMenu replaces the previous one, so repeated calls do not pile up items.
            menu = new edsMenu();

            //inizio generale
            menu.mnuMain = new zenlelixMenu("Generale", "0",zenlelixComponent.getImage("exit16"),zenlelixComponent.getImage("exit32"));
            menu.mnuMain.items.Add(new zenlelixMenu("Nuovo", "NewModel",zenlelixComponent.getImage("new16"), zenlelixComponent.getImage("new32")));
            menu.mnuMain.items.Add(new zenlelixMenu("Apri", "OpenModel", zenlelixComponent.getImage("open16"), zenlelixComponent.getImage("open32")));
            menu.mnuMain.items.Add(new zenlelixMenu("Progetti recenti", "OpenRecently", zenlelixComponent.getImage("recent16"), zenlelixComponent.getImage("recent32")));
            menu.mnuMain.items.Add(new zenlelixMenu("Esci","Exit", zenlelixComponent.getImage("exit16"),zenlelixComponent.getImage("exit32")));

            menu.mnuMainArchivi = new zenlelixMenu("Apri Archivio", "0",zenlelixComponent.getImage("typologies16"),zenlelixComponent.getImage("typologies32"));
            menu.mnuMainArchivi.items.Add(new zenlelixMenu("Comuni","ArchivioComuni",zenlelixComponent.getImage("comuni16"), zenlelixComponent.getImage("comuni32")));
            menu.mnuMainArchivi.items.Add(new zenlelixMenu("Tipi", "ArchivioTipi", zenlelixComponent.getImage("types16"), zenlelixComponent.getImage("types32")));
            menu.mnuMainArchivi.items.Add(new zenlelixMenu("Tipologie","ArchivioTipologie", zenlelixComponent.getImage("typologies16"), zenlelixComponent.getImage("typologies32")));
            menu.mnuMainArchivi.items.Add(new zenlelixMenu("Anagrafica", "ArchivioAnagrafica", zenlelixComponent.getImage("anagrafica16"), zenlelixComponent.getImage("anagrafica32")));
            menu.mnuMainArchivi.items.Add(new zenlelixMenu("Prezzi", "ArchivioPrezzi", zenlelixComponent.getImage("price16"), zenlelixComponent.getImage("price32")));

            menu.mnuMainView = new zenlelixMenu("Visualizza", "0");
            menu.mnuMainView.items.Add(new zenlelixMenu("Sovrapponi", "Overlapped"));
            menu.mnuMainView.items.Add(new zenlelixMenu("Affianca Orizzontalmente", "Tiled"));

            menu.mnuMainService = new zenlelixMenu("Servizio", "0",zenlelixComponent.getImage("options16"), zenlelixComponent.getImage("options32"));
            menu.mnuMainService.items.Add(new zenlelixMenu("Attivazione", "SelectActivation", zenlelixComponent.getImage("activation16"), zenlelixComponent.getImage("activation32")));
            menu.mnuMainService.items.Add(new zenlelixMenu("Configurazione", "Configure", zenlelixComponent.getImage("configure16"), zenlelixComponent.getImage("configure32")));
            menu.mnuMainService.items.Add(new zenlelixMenu("Opzioni", "Options", zenlelixComponent.getImage("options16"), zenlelixComponent.getImage("options32")));
            
            // Submenu nested inside the service menu; findMenuItem does not search nested items
            // like these.
            zenlelixMenu dirItem1 = new zenlelixMenu("Cartelle di installazione","0",zenlelixComponent.getImage("openfind16"),zenlelixComponent.getImage("openfind32"));
            dirItem1.items.Add(new zenlelixMenu("Blocchi cad", "Install.DirBlocks", zenlelixComponent.getImage("_160"),zenlelixComponent.getImage("_160l")));
            dirItem1.items.Add(new zenlelixMenu("Tipologie", "Install.DirTipologie", zenlelixComponent.getImage("typologies16"), zenlelixComponent.getImage("typologies32")));
            dirItem1.items.Add(new zenlelixMenu("Immagini mappa", "Install.DirMapImages", zenlelixComponent.getImage("globe16"), zenlelixComponent.getImage("globe32")));
            dirItem1.items.Add(new zenlelixMenu("Esempi", "Install.DirExamples", zenlelixComponent.getImage("_371"), zenlelixComponent.getImage("_371l")));
            dirItem1.items.Add(new zenlelixMenu("Template di stampa", "Install.DirPrintTemplates", zenlelixComponent.getImage("docx16"),zenlelixComponent.getImage("docx32")));

            menu.mnuMainService.items.Add(dirItem1);

            menu.mnuMainHelp = new zenlelixMenu("?", "0",zenlelixComponent.getImage("info16"),zenlelixComponent.getImage("info32"));
            menu.mnuMainHelp.items.Add(new zenlelixMenu("Help", "Help", zenlelixComponent.getImage("help16"), zenlelixComponent.getImage("help32")));
            menu.mnuMainHelp.items.Add(new zenlelixMenu("Sito", "Site", zenlelixComponent.getImage("website16"), zenlelixComponent.getImage("website32")));
            menu.mnuMainHelp.items.Add(new zenlelixMenu("Informazioni", "Info", zenlelixComponent.getImage("info16"), zenlelixComponent.getImage("info32")));
            //fine generale

            //inizio model
            menu.mnuTree = new zenlelixMenu("Progetto", "0",zenlelixComponent.getImage("save16"), zenlelixComponent.getImage("save32"));

            menu.mnuTree.items.Add(new zenlelixMenu("Salva","Save",zenlelixComponent.getImage("save16"), zenlelixComponent.getImage("save32")));
            menu.mnuTree.items.Add(new zenlelixMenu("Aggiorna", "RefreshTree", zenlelixComponent.getImage("update16"), zenlelixComponent.getImage("update32")));

            zenlelixMenu dirTree = new zenlelixMenu("Extra", "0",zenlelixComponent.getImage("saveas16"),zenlelixComponent.getImage("saveas32"));
            dirTree.items.Add(new zenlelixMenu("Salva come","SaveAs",zenlelixComponent.getImage("saveas16"), zenlelixComponent.getImage("saveas32")));
            dirTree.items.Add(new zenlelixMenu("Salva default", "SaveAsDefault", zenlelixComponent.getImage("save16"), zenlelixComponent.getImage("save32")));
            dirTree.items.Add(new zenlelixMenu("Apri default", "OpenDefault", zenlelixComponent.getImage("open16"), zenlelixComponent.getImage("open32")));

            menu.mnuTree.items.Add(dirTree);

            // Created empty; nothing in this method adds items to the Azioni, Crea and Selezione
            // groups.
            menu.mnuTreeCmd = new zenlelixMenu("Azioni", "0");
            //fine model

            //inizio list
            menu.mnuList = new zenlelixMenu("Generale", "0", zenlelixComponent.getImage("list16"), zenlelixComponent.getImage("list32"));

            menu.mnuList.items.Add(new zenlelixMenu("Nuovo", "List.New", zenlelixComponent.getImage("new16"), zenlelixComponent.getImage("new32")));
            menu.mnuList.items.Add(new zenlelixMenu("Elimina", "List.Remove", zenlelixComponent.getImage("trash16"), zenlelixComponent.getImage("trash32")));
            menu.mnuList.items.Add(new zenlelixMenu("Opzioni", "List.Options", zenlelixComponent.getImage("options16"), zenlelixComponent.getImage("options32")));
            menu.mnuList.items.Add(new zenlelixMenu("Importa dati", "List.Import", zenlelixComponent.getImage("import16"), zenlelixComponent.getImage("import32")));
            menu.mnuList.items.Add(new zenlelixMenu("Esporta dati", "List.Export", zenlelixComponent.getImage("export16"), zenlelixComponent.getImage("export32")));
            menu.mnuList.items.Add(new zenlelixMenu("Visualizza", "List.PrintPdf", zenlelixComponent.getImage("pdf16"), zenlelixComponent.getImage("pdf32")));
            menu.mnuList.items.Add(new zenlelixMenu("Modifica", "List.PrintDoc", zenlelixComponent.getImage("docx16"), zenlelixComponent.getImage("docx32")));
            menu.mnuList.items.Add(new zenlelixMenu("Default", "List.ChangeDefault", "Cambia default",zenlelixComponent.getImage("property16"), zenlelixComponent.getImage("property32")));
            menu.mnuList.items.Add(new zenlelixMenu("Cerca", "List.Search", zenlelixComponent.getImage("search16"), zenlelixComponent.getImage("search32")));
            menu.mnuList.items.Add(new zenlelixMenu("Sposta su", "List.Up", zenlelixComponent.getImage("up16"), zenlelixComponent.getImage("up32")));
            menu.mnuList.items.Add(new zenlelixMenu("Sposta giù", "List.Down", zenlelixComponent.getImage("down16"), zenlelixComponent.getImage("down32")));
            menu.mnuList.items.Add(new zenlelixMenu("Help", "List.Help", zenlelixComponent.getImage("help16"), zenlelixComponent.getImage("help32")));

            menu.mnuListFilters = new zenlelixMenu("Filtri", "0", zenlelixComponent.getImage("filter16"), zenlelixComponent.getImage("filter32"));
            menu.mnuListFilters.items.Add(new zenlelixMenu("Seleziona", "List.Filter", zenlelixComponent.getImage("filter16"), zenlelixComponent.getImage("filter32")));
            menu.mnuListFilters.items.Add(new zenlelixMenu("Disabilita", "Filter.Disable", zenlelixComponent.getImage("filter016"), zenlelixComponent.getImage("filter032")));

            zenlelixMenu subFilters = new zenlelixMenu("Filtri", "0", zenlelixComponent.getImage("filter16"), zenlelixComponent.getImage("filter32"));
            subFilters.items.Add(new zenlelixMenu("=", "Filter.E", zenlelixComponent.getImage("filter16"), zenlelixComponent.getImage("filter32")));
            subFilters.items.Add(new zenlelixMenu("<=", "Filter.LE", zenlelixComponent.getImage("filter16"), zenlelixComponent.getImage("filter32")));
            subFilters.items.Add(new zenlelixMenu(">=", "Filter.GE", zenlelixComponent.getImage("filter16"), zenlelixComponent.getImage("filter32")));
            subFilters.items.Add(new zenlelixMenu("<", "Filter.L", zenlelixComponent.getImage("filter16"), zenlelixComponent.getImage("filter32")));
            subFilters.items.Add(new zenlelixMenu(">", "Filter.G", zenlelixComponent.getImage("filter16"), zenlelixComponent.getImage("filter32")));

            menu.mnuListFilters.items.Add(subFilters);

            menu.mnuListCmd = new zenlelixMenu("Azioni", "0");
            //fine list

            //inizio edit
            menu.mnuEdit = new zenlelixMenu("Generale", "0", zenlelixComponent.getImage("edit"), zenlelixComponent.getImage("edit"));

            menu.mnuEdit.items.Add(new zenlelixMenu("Help", "Edit.Help", zenlelixComponent.getImage("help16"), zenlelixComponent.getImage("help32")));
            menu.mnuEdit.items.Add(new zenlelixMenu("Visualizza", "Edit.PrintPdf", zenlelixComponent.getImage("pdf16"), zenlelixComponent.getImage("pdf32")));
            menu.mnuEdit.items.Add(new zenlelixMenu("Modifica", "Edit.PrintDoc", zenlelixComponent.getImage("docx16"), zenlelixComponent.getImage("docx32")));
            menu.mnuEdit.items.Add(new zenlelixMenu("Proprietà estese", "Edit.ToogleProps", zenlelixComponent.getImage("tags16"), zenlelixComponent.getImage("tags32")));

            menu.mnuEditNavigator = new zenlelixMenu("Naviga", "0", zenlelixComponent.getImage("first16"), zenlelixComponent.getImage("first32"));
            menu.mnuEditNavigator.items.Add(new zenlelixMenu("Primo", "Navigator.First", zenlelixComponent.getImage("first16"), zenlelixComponent.getImage("first32")));
            menu.mnuEditNavigator.items.Add(new zenlelixMenu("Precedente", "Navigator.Previous", zenlelixComponent.getImage("previous16"), zenlelixComponent.getImage("previous32")));
            menu.mnuEditNavigator.items.Add(new zenlelixMenu("Successivo", "Navigator.Next", zenlelixComponent.getImage("next16"), zenlelixComponent.getImage("next32")));
            menu.mnuEditNavigator.items.Add(new zenlelixMenu("Ultimo", "Navigator.Last", zenlelixComponent.getImage("last16"), zenlelixComponent.getImage("last32")));

            menu.mnuEditCmd = new zenlelixMenu("Azioni", "0");
            //fine edit

            //inizio cad menu
            menu.mnuCadGenerale = new zenlelixMenu("Generale", "0", zenlelixComponent.getImage("CadDefault"), zenlelixComponent.getImage("CadDefault"));

            menu.mnuCadGenerale.items.Add(new zenlelixMenu("Salva", "Cad.Save", zenlelixComponent.getImage("save16"), zenlelixComponent.getImage("save32")));
            menu.mnuCadGenerale.items.Add(new zenlelixMenu("Esporta", "Cad.Export", zenlelixComponent.getImage("export16"), zenlelixComponent.getImage("export32")));
            menu.mnuCadGenerale.items.Add(new zenlelixMenu("Stampa", "Cad.Print", zenlelixComponent.getImage("print16"), zenlelixComponent.getImage("print32")));
            menu.mnuCadGenerale.items.Add(new zenlelixMenu("Apri in VdfCad", "Cad.VdfCAD", zenlelixComponent.getImage("vdfCAD16"), zenlelixComponent.getImage("vdfCAD24")));
            menu.mnuCadGenerale.items.Add(new zenlelixMenu("Apri in Cad", "Cad.Default", zenlelixComponent.getImage("CadDefault"), zenlelixComponent.getImage("CadDefault")));

            menu.mnuCadModifica = new zenlelixMenu("Modifica", "0", zenlelixComponent.getImage("cad.undo"), zenlelixComponent.getImage("cad.undo"));

            menu.mnuCadModifica.items.Add(new zenlelixMenu("Undo", "Cad.Undo", zenlelixComponent.getImage("cad.undo"), zenlelixComponent.getImage("cad.undo")));
            menu.mnuCadModifica.items.Add(new zenlelixMenu("Redo", "Cad.Redo", zenlelixComponent.getImage("cad.redo"), zenlelixComponent.getImage("cad.redo")));

            menu.mnuCadModifica.items.Add(new zenlelixMenu("Taglia", "Cad.Cut", zenlelixComponent.getImage("cad.cut"), zenlelixComponent.getImage("cad.cut")));
            menu.mnuCadModifica.items.Add(new zenlelixMenu("Copia", "Cad.Copy", zenlelixComponent.getImage("cad.copy"), zenlelixComponent.getImage("cad.copy")));
            menu.mnuCadModifica.items.Add(new zenlelixMenu("Incolla", "Cad.Paste", zenlelixComponent.getImage("cad.paste"), zenlelixComponent.getImage("cad.paste")));

            menu.mnuCadStrumenti = new zenlelixMenu("Strumenti", "0", zenlelixComponent.getImage("cad.area"), zenlelixComponent.getImage("cad.area"));
            menu.mnuCadStrumenti.items.Add(new zenlelixMenu("Posizione", "Cad.Position", zenlelixComponent.getImage("cad.position"), zenlelixComponent.getImage("cad.position")));
            menu.mnuCadStrumenti.items.Add(new zenlelixMenu("Distanza", "Cad.Dist", zenlelixComponent.getImage("cad.dist"), zenlelixComponent.getImage("cad.dist")));
            menu.mnuCadStrumenti.items.Add(new zenlelixMenu("Area", "Cad.Area", zenlelixComponent.getImage("cad.area"), zenlelixComponent.getImage("cad.area")));
            menu.mnuCadStrumenti.items.Add(new zenlelixMenu("Porta in primo piano", "Cad.BringToFront", zenlelixComponent.getImage("cad.bringtofront"), zenlelixComponent.getImage("cad.bringtofront")));
            menu.mnuCadStrumenti.items.Add(new zenlelixMenu("Porta sullo sfondo", "Cad.SendToBack", zenlelixComponent.getImage("cad.sendtoback"), zenlelixComponent.getImage("cad.sendtoback")));

            menu.mnuCadFormato = new zenlelixMenu("Formato", "0", zenlelixComponent.getImage("cad.layers"), zenlelixComponent.getImage("cad.layers"));
            menu.mnuCadFormato.items.Add(new zenlelixMenu("Layers", "Cad.Layers", zenlelixComponent.getImage("cad.layers"), zenlelixComponent.getImage("cad.layers")));
            menu.mnuCadFormato.items.Add(new zenlelixMenu("Modalità OSNAP", "Cad.OSNAP", zenlelixComponent.getImage("cad.osnaps"), zenlelixComponent.getImage("cad.osnaps")));
            menu.mnuCadFormato.items.Add(new zenlelixMenu("Stili di testo", "Cad.TextStyles", zenlelixComponent.getImage("cad.textstyles"), zenlelixComponent.getImage("cad.textstyles")));
            menu.mnuCadFormato.items.Add(new zenlelixMenu("Stili di punto", "Cad.PointStyles", zenlelixComponent.getImage("cad.pointstyles"), zenlelixComponent.getImage("cad.pointstyles")));
            menu.mnuCadFormato.items.Add(new zenlelixMenu("Stili quotature", "Cad.DimStyles", zenlelixComponent.getImage("cad.dimstyles"), zenlelixComponent.getImage("cad.dimstyles")));
            menu.mnuCadFormato.items.Add(new zenlelixMenu("Stili multilinea", "Cad.MultilineStyles", zenlelixComponent.getImage("cad.multilinestyles"), zenlelixComponent.getImage("cad.multilinestyles")));
            menu.mnuCadFormato.items.Add(new zenlelixMenu("Riferimenti esterni", "Cad.XRef", zenlelixComponent.getImage("cad.xrefs"), zenlelixComponent.getImage("cad.xrefs")));
            menu.mnuCadFormato.items.Add(new zenlelixMenu("Gestione immagini", "Cad.Images", zenlelixComponent.getImage("cad.image.manager"), zenlelixComponent.getImage("cad.image.manager")));

            menu.mnuCadNavigator = new zenlelixMenu("Naviga", "0", zenlelixComponent.getImage("first16"), zenlelixComponent.getImage("first32"));
            menu.mnuCadNavigator.items.Add(new zenlelixMenu("Primo", "Cad.First", zenlelixComponent.getImage("first16"), zenlelixComponent.getImage("first32")));
            menu.mnuCadNavigator.items.Add(new zenlelixMenu("Precedente", "Cad.Previous", zenlelixComponent.getImage("previous16"), zenlelixComponent.getImage("previous32")));
            menu.mnuCadNavigator.items.Add(new zenlelixMenu("Successivo", "Cad.Next", zenlelixComponent.getImage("next16"), zenlelixComponent.getImage("next32")));
            menu.mnuCadNavigator.items.Add(new zenlelixMenu("Ultimo", "Cad.Last", zenlelixComponent.getImage("last16"), zenlelixComponent.getImage("last32")));

            menu.mnuCadModel = new zenlelixMenu("Model", "0", zenlelixComponent.getImage("cad.setupview"), zenlelixComponent.getImage("cad.setupview"));

            menu.mnuCadModel.items.Add(new zenlelixMenu("Modello|Definizione profili|Verifica idraulica", "CadSottovista"));
            menu.mnuCadModel.items.Add(new zenlelixMenu("Rigenera", "Cad.Regen", zenlelixComponent.getImage("Regen"), zenlelixComponent.getImage("Regen")));
            menu.mnuCadModel.items.Add(new zenlelixMenu("On/Off", "Cad.ToogleBackground", "On/Off sfondo", zenlelixComponent.getImage("cad.tooglebackground"), zenlelixComponent.getImage("cad.tooglebackground")));

            zenlelixMenu subVisua = new zenlelixMenu("Vista", "Cad", zenlelixComponent.getImage("cad.setupview"), zenlelixComponent.getImage("cad.setupview"));

            subVisua.items.Add(new zenlelixMenu("Impostazione disegno", "Cad.SetBackground", zenlelixComponent.getImage("options16"), zenlelixComponent.getImage("options32")));
            subVisua.items.Add(new zenlelixMenu("Filtro colore", "Cad.FiltroColore", zenlelixComponent.getImage("cad.filtrocolore"), zenlelixComponent.getImage("cad.filtrocolore")));
            subVisua.items.Add(new zenlelixMenu("Tema", "Cad.Tema", zenlelixComponent.getImage("cad.thema"), zenlelixComponent.getImage("cad.thema")));
            subVisua.items.Add(new zenlelixMenu("Esplora dati", "Cad.DataExplorer", zenlelixComponent.getImage("cad.exploredata"), zenlelixComponent.getImage("cad.exploredata")));
            subVisua.items.Add(new zenlelixMenu("Blocca/Sblocca", "ToogleMDI", zenlelixComponent.getImage("lock16"), zenlelixComponent.getImage("lock32")));
            subVisua.items.Add(new zenlelixMenu("Cmd", "Cad.ToogleCmdLine", zenlelixComponent.getImage("cmd16"), zenlelixComponent.getImage("cmd32")));
            subVisua.items.Add(new zenlelixMenu("Inserisci vista", "Cad.InsertView", zenlelixComponent.getImage("cad.setupview"), zenlelixComponent.getImage("cad.setupview")));

            menu.mnuCadModel.items.Add(subVisua);

            menu.mnuCadCmd = new zenlelixMenu("Azioni", "0");
            menu.mnuCadCreate = new zenlelixMenu("Crea", "0");
            menu.mnuCadSelection = new zenlelixMenu("Selezione", "0");

            menu.mnuCadDisegna = new zenlelixMenu("Disegna", "0", zenlelixComponent.getImage("draw"), zenlelixComponent.getImage("draw"));

            menu.mnuCadDisegna.items.Add(new zenlelixMenu("Linea", "Cad.Line", zenlelixComponent.getImage("Line"), zenlelixComponent.getImage("Line")));
            menu.mnuCadDisegna.items.Add(new zenlelixMenu("Arco", "Cad.Arc", zenlelixComponent.getImage("cad.arc"), zenlelixComponent.getImage("cad.arc")));
            menu.mnuCadDisegna.items.Add(new zenlelixMenu("Cerchio", "Cad.Circle", zenlelixComponent.getImage("cad.circle"), zenlelixComponent.getImage("cad.circle")));
            menu.mnuCadDisegna.items.Add(new zenlelixMenu("Ellisse", "Cad.Ellipse", zenlelixComponent.getImage("cad.ellipse"), zenlelixComponent.getImage("cad.ellipse")));
            menu.mnuCadDisegna.items.Add(new zenlelixMenu("Rettangolo", "Cad.Rect", zenlelixComponent.getImage("cad.rect"), zenlelixComponent.getImage("cad.rect")));
            menu.mnuCadDisegna.items.Add(new zenlelixMenu("Polilinea", "Cad.Polyline", zenlelixComponent.getImage("cad.polyline"), zenlelixComponent.getImage("cad.polyline")));
            menu.mnuCadDisegna.items.Add(new zenlelixMenu("Testo", "Cad.Text", zenlelixComponent.getImage("cad.text"), zenlelixComponent.getImage("cad.text")));
            menu.mnuCadDisegna.items.Add(new zenlelixMenu("Testo multiline", "Cad.MText", zenlelixComponent.getImage("cad.mtext"), zenlelixComponent.getImage("cad.mtext")));
            menu.mnuCadDisegna.items.Add(new zenlelixMenu("Immagine", "Cad.Image", zenlelixComponent.getImage("cad.image"), zenlelixComponent.getImage("cad.image")));
            menu.mnuCadDisegna.items.Add(new zenlelixMenu("Linea di costruzione", "Cad.XLine", zenlelixComponent.getImage("XLine"), zenlelixComponent.getImage("XLine")));
            menu.mnuCadDisegna.items.Add(new zenlelixMenu("Multilinea", "Cad.MPolyline", zenlelixComponent.getImage("cad.multiline"), zenlelixComponent.getImage("cad.multiline")));
            menu.mnuCadDisegna.items.Add(new zenlelixMenu("Quotatura orizzontale", "Cad.DimRotatedHor", zenlelixComponent.getImage("cad.dimH"), zenlelixComponent.getImage("cad.dimH")));
            menu.mnuCadDisegna.items.Add(new zenlelixMenu("Quotatura verticale", "Cad.DimRotatedVert", zenlelixComponent.getImage("cad.dimV"), zenlelixComponent.getImage("cad.dimV")));
            menu.mnuCadDisegna.items.Add(new zenlelixMenu("Inserisci blocco", "Cad.Insert", zenlelixComponent.getImage("cad.insert.block"), zenlelixComponent.getImage("cad.insert.block")));

            menu.mnuCadTrasforma = new zenlelixMenu("Trasforma", "0", zenlelixComponent.getImage("Erase"), zenlelixComponent.getImage("Erase"));

            menu.mnuCadTrasforma.items.Add(new zenlelixMenu("Elimina", "Cad.Erase", zenlelixComponent.getImage("Erase"), zenlelixComponent.getImage("Erase")));
            menu.mnuCadTrasforma.items.Add(new zenlelixMenu("Copia", "Cad.Copy", zenlelixComponent.getImage("cad.copy"), zenlelixComponent.getImage("cad.copy")));
            menu.mnuCadTrasforma.items.Add(new zenlelixMenu("Sposta", "Cad.Move", zenlelixComponent.getImage("cad.move"), zenlelixComponent.getImage("cad.move")));
            menu.mnuCadTrasforma.items.Add(new zenlelixMenu("Trim", "Cad.Trim", zenlelixComponent.getImage("Trim"), zenlelixComponent.getImage("Trim")));
            menu.mnuCadTrasforma.items.Add(new zenlelixMenu("Estendi", "Cad.Extend", zenlelixComponent.getImage("cad.extend"), zenlelixComponent.getImage("cad.extend")));
            menu.mnuCadTrasforma.items.Add(new zenlelixMenu("Break", "Cad.Break", zenlelixComponent.getImage("cad.break"), zenlelixComponent.getImage("cad.break")));
            menu.mnuCadTrasforma.items.Add(new zenlelixMenu("Scala", "Cad.Scale", zenlelixComponent.getImage("Scale"), zenlelixComponent.getImage("Scale")));
            menu.mnuCadTrasforma.items.Add(new zenlelixMenu("Dividi", "Cad.Divide", zenlelixComponent.getImage("cad.divide"), zenlelixComponent.getImage("cad.divide")));
            menu.mnuCadTrasforma.items.Add(new zenlelixMenu("Specchio", "Cad.Mirror", zenlelixComponent.getImage("cad.mirror"), zenlelixComponent.getImage("cad,mirror")));
            menu.mnuCadTrasforma.items.Add(new zenlelixMenu("Offset", "Cad.Offset", zenlelixComponent.getImage("cad.offset"), zenlelixComponent.getImage("cad.offset")));
            menu.mnuCadTrasforma.items.Add(new zenlelixMenu("Serie", "Cad.Array", zenlelixComponent.getImage("cad.array"), zenlelixComponent.getImage("cad.array")));
            menu.mnuCadTrasforma.items.Add(new zenlelixMenu("Esplodi", "Cad.Explode", zenlelixComponent.getImage("cad.explode"), zenlelixComponent.getImage("cad.explode")));

            menu.mnuCadVisualizza = new zenlelixMenu("Visualizza", "0", zenlelixComponent.getImage("ZoomW"), zenlelixComponent.getImage("ZoomW"));

            menu.mnuCadVisualizza.items.Add(new zenlelixMenu("Zoom Finestra", "Cad.ZoomW", zenlelixComponent.getImage("ZoomW"), zenlelixComponent.getImage("ZoomW")));
            menu.mnuCadVisualizza.items.Add(new zenlelixMenu("Zoom Estensione", "Cad.ZoomE", zenlelixComponent.getImage("ZoomE"), zenlelixComponent.getImage("ZoomE")));
            menu.mnuCadVisualizza.items.Add(new zenlelixMenu("Zoom In", "Cad.ZoomIn", zenlelixComponent.getImage("ZoomIn"), zenlelixComponent.getImage("ZoomIn")));
            menu.mnuCadVisualizza.items.Add(new zenlelixMenu("Zoom Out", "Cad.ZoomOut", zenlelixComponent.getImage("ZoomOut"), zenlelixComponent.getImage("ZoomOut")));
            menu.mnuCadVisualizza.items.Add(new zenlelixMenu("Zoom Previous", "Cad.ZoomP", zenlelixComponent.getImage("cad.zoomP"), zenlelixComponent.getImage("cad.zoomP")));
            menu.mnuCadVisualizza.items.Add(new zenlelixMenu("Pan","Cad.Pan", zenlelixComponent.getImage("Pan"), zenlelixComponent.getImage("Pan")));

            menu.mnuCad3D = new zenlelixMenu("3D", "0", zenlelixComponent.getImage("cad3d.orbit"), zenlelixComponent.getImage("cad3d.orbit"));

            menu.mnuCad3D.items.Add(new zenlelixMenu("Orbita", "Cad3D.View3DVRot", zenlelixComponent.getImage("cad3d.orbit"), zenlelixComponent.getImage("cad3d.orbit")));
            menu.mnuCad3D.items.Add(new zenlelixMenu("Nascondi", "Cad3D.View3DHide", zenlelixComponent.getImage("cad3d.hide"), zenlelixComponent.getImage("cad3d.hide")));
            menu.mnuCad3D.items.Add(new zenlelixMenu("Ombra lati", "Cad3D.View3DShadeOn", zenlelixComponent.getImage("cad3d.shadeon"), zenlelixComponent.getImage("cad3d.shadeon")));
            menu.mnuCad3D.items.Add(new zenlelixMenu("Ombra", "Cad3D.View3DShade", zenlelixComponent.getImage("cad3d.shade"), zenlelixComponent.getImage("cad3d.shade")));
            menu.mnuCad3D.items.Add(new zenlelixMenu("Wire", "Cad3D.View3DWire", zenlelixComponent.getImage("cad3d.wire"), zenlelixComponent.getImage("cad3d.wire")));
            menu.mnuCad3D.items.Add(new zenlelixMenu("Render", "Cad3D.View3DRender", zenlelixComponent.getImage("cad3d.render"), zenlelixComponent.getImage("cad3d.render")));
            menu.mnuCad3D.items.Add(new zenlelixMenu("Indietro", "Cad3D.View3DVBack", zenlelixComponent.getImage("cad3d.back"), zenlelixComponent.getImage("cad3d.back")));
            menu.mnuCad3D.items.Add(new zenlelixMenu("Sotto", "Cad3D.View3DVBottom", zenlelixComponent.getImage("cad3d.bottom"), zenlelixComponent.getImage("cad3d.bottom")));
            menu.mnuCad3D.items.Add(new zenlelixMenu("Di fronte", "Cad3D.View3DVFront", zenlelixComponent.getImage("cad3d.front"), zenlelixComponent.getImage("cad3d.front")));
            menu.mnuCad3D.items.Add(new zenlelixMenu("Sinistra", "Cad3D.View3DVLeft", zenlelixComponent.getImage("cad3d.left"), zenlelixComponent.getImage("cad3d.left")));
            menu.mnuCad3D.items.Add(new zenlelixMenu("NE", "Cad3D.View3DVNE", zenlelixComponent.getImage("cad3d.ne"), zenlelixComponent.getImage("cad3d.ne")));
            menu.mnuCad3D.items.Add(new zenlelixMenu("NO", "Cad3D.View3DVNW", zenlelixComponent.getImage("cad3d.no"), zenlelixComponent.getImage("cad3d.no")));
            menu.mnuCad3D.items.Add(new zenlelixMenu("SE", "Cad3D.View3DVSE", zenlelixComponent.getImage("cad3d.se"), zenlelixComponent.getImage("cad3d.se")));
            menu.mnuCad3D.items.Add(new zenlelixMenu("SO", "Cad3D.View3DVSW", zenlelixComponent.getImage("cad3d.so"), zenlelixComponent.getImage("cad3d.so")));
            menu.mnuCad3D.items.Add(new zenlelixMenu("Right", "Cad3D.View3DVRight", zenlelixComponent.getImage("cad3d.right"), zenlelixComponent.getImage("cad3d.right")));
            menu.mnuCad3D.items.Add(new zenlelixMenu("Top", "Cad3D.View3DVTop", zenlelixComponent.getImage("cad3d.top"), zenlelixComponent.getImage("cad3d.top")));
            //fine cad menu

            //inizio map menu
            menu.mnuMapModel = new zenlelixMenu("Vista", "0", zenlelixComponent.getImage("map"), zenlelixComponent.getImage("map"));

            menu.mnuMapModel.items.Add(new zenlelixMenu("Zoom territorio", "Map.ZoomC", zenlelixComponent.getImage("ZoomE"), zenlelixComponent.getImage("ZoomE")));
            menu.mnuMapModel.items.Add(new zenlelixMenu("Rigenera", "Map.Regen", zenlelixComponent.getImage("Regen"), zenlelixComponent.getImage("Regen32")));
            menu.mnuMapModel.items.Add(new zenlelixMenu("Attiva Territorio", "Map.ToogleC", zenlelixComponent.getImage("_1281"), zenlelixComponent.getImage("_1281l")));
            menu.mnuMapModel.items.Add(new zenlelixMenu("Google Earth", "Map.ExportToGE", zenlelixComponent.getImage("globe16"), zenlelixComponent.getImage("globe32")));
            menu.mnuMapModel.items.Add(new zenlelixMenu("Imposta territorio", "Map.SetToContainer", zenlelixComponent.getImage("_1021"), zenlelixComponent.getImage("_1021l")));
            menu.mnuMapModel.items.Add(new zenlelixMenu("Cambia mappa", "Map.ToogleTypeMap", zenlelixComponent.getImage("_319"), zenlelixComponent.getImage("_319l")));

            menu.mnuMapCmd = new zenlelixMenu("Azioni", "0");

            menu.mnuMapCreate = new zenlelixMenu("Crea", "0");
            menu.mnuMapSelection = new zenlelixMenu("Selezione", "0");
            //fine map menu

            //inizio bar
            menu.mainBarra = new zenlelixMenu("mainBarra", "0");//barra principale

            // Main toolbar; the item with caption - and tag 0 separates the file commands from the
            // external tool buttons.
            menu.mainBarra.items.Add(new zenlelixMenu("Nuovo", "NewModel",zenlelixComponent.getImage("new")));
            menu.mainBarra.items.Add(new zenlelixMenu("Apri", "OpenModel", zenlelixComponent.getImage("open")));
            menu.mainBarra.items.Add(new zenlelixMenu("Salva", "SaveModel", zenlelixComponent.getImage("save")));
            menu.mainBarra.items.Add(new zenlelixMenu("Aiuto","MainHelp", zenlelixComponent.getImage("help")));
            menu.mainBarra.items.Add(new zenlelixMenu("-","0"));
            menu.mainBarra.items.Add(new zenlelixMenu("GIS","GISTool",zenlelixComponent.getImage("_2005")));
            menu.mainBarra.items.Add(new zenlelixMenu("Cad", "CADTool",zenlelixComponent.getImage("_2006")));
            menu.mainBarra.items.Add(new zenlelixMenu("Ifc", "IfcTool",zenlelixComponent.getImage("_2007")));
            menu.mainBarra.items.Add(new zenlelixMenu("Epanet", "EPANETTool",zenlelixComponent.getImage("_2008")));
            menu.mainBarra.items.Add(new zenlelixMenu("Swmm", "SWMMTool", zenlelixComponent.getImage("_2009")));

            menu.resourceBarra = new zenlelixMenu("resourceBarra", "0");

            // The resource model is opened hidden from shared\standard.mapps, the copy
            // UpdateSharedLibraries places there. A complete open also adds it to Domains and
            // makes it last; for application codes other than EI and SS a null result is tolerated
            // and no resource items are added.
            cmpResources = OpenZenlelixComponent(zenlelixTaskManager.mainForm, zenlelixTaskManager.getSharedPath() + "\\standard.mapps", false, true);
            if (isEI() || isSS())
            {
                // EI and SS cannot start without the resource model, so a failed open throws.
                if (cmpResources == null)
                    throw new ApplicationException("Ci sono problemi nella installazione del software (#80). Contattare il servizio di assistenza");
                else
                {
                    cmpResources.subComponents.Add(new edsApp(cmpResources));

                    // EI gets a fixed resource toolbar; SS gets toolboxes switched by
                    // configuration plus items that depend on enabled domains.
                    if (isEI())
                    {
                        zenlelixMenu dirMenu1 = new zenlelixMenu("Pelo libero", "0",zenlelixComponent.getImage("_76"), zenlelixComponent.getImage("_76l"));
                        // executeTool reads tags of the form n|name: 0 opens the named type's
                        // single object in the resource model, 1 opens a help page under the
                        // module's help folder.
                        dirMenu1.items.Add(new zenlelixMenu("Verifica circolare", "0|VerIdrUniformePeloLiberoCirc", zenlelixComponent.getImage("_76"), zenlelixComponent.getImage("_76l")));
                        dirMenu1.items.Add(new zenlelixMenu("Verifica rettangolare", "0|VerIdrUniformePeloLiberoRett", zenlelixComponent.getImage("_165"), zenlelixComponent.getImage("_165l")));
                        dirMenu1.items.Add(new zenlelixMenu("Verifica trapezia", "0|VerIdrUniformePeloLiberoTrap", zenlelixComponent.getImage("_82"), zenlelixComponent.getImage("_82l")));
                        menu.resourceBarra.items.Add(dirMenu1);
                        menu.resourceBarra.items.Add(new zenlelixMenu("Pressione", "0|VerIdrPermanentePressioneCirc", zenlelixComponent.getImage("_1330"), zenlelixComponent.getImage("_1330l")));
                        menu.resourceBarra.items.Add(new zenlelixMenu("Portate bacini", "0|CalcPortataBacino",zenlelixComponent.getImage("VerQBacini16"), zenlelixComponent.getImage("VerQBacini32")));
                        menu.resourceBarra.items.Add(new zenlelixMenu("Adduzioni sanitarie", "0|CalcAddSan",zenlelixComponent.getImage("sink16"),zenlelixComponent.getImage("sink32")));
                        menu.resourceBarra.items.Add(new zenlelixMenu("Scarichi sanitari", "0|CalcScarSan",zenlelixComponent.getImage("wc16"),zenlelixComponent.getImage("wc32")));
                        menu.resourceBarra.items.Add(new zenlelixMenu("Sollevamento fogna", "0|CalcSollevamentoFogna",zenlelixComponent.getImage("pump16"),zenlelixComponent.getImage("pump32")));
                        menu.resourceBarra.items.Add(new zenlelixMenu("Invarianza", "0|CalcInvarianza", zenlelixComponent.getImage("_292"),zenlelixComponent.getImage("_292l")));
                        zenlelixMenu dirMenu2 = new zenlelixMenu("Stradale", "0", zenlelixComponent.getImage("_1227"), zenlelixComponent.getImage("_1227l"));
                        dirMenu2.items.Add(new zenlelixMenu("Bocca di lupo", "0|CalcCaditoiaBoccaDiLupo",zenlelixComponent.getImage("_1227"),zenlelixComponent.getImage("_1227l")));
                        dirMenu2.items.Add(new zenlelixMenu("Griglia", "0|CalcCaditoiaGriglia",zenlelixComponent.getImage("_1226"),zenlelixComponent.getImage("_1226l")));
                        dirMenu2.items.Add(new zenlelixMenu("Cunetta", "0|CalcCunettaStradaleTriangolare", zenlelixComponent.getImage("_1224"), zenlelixComponent.getImage("_1224l")));
                        menu.resourceBarra.items.Add(dirMenu2);
                        menu.resourceBarra.items.Add(new zenlelixMenu("Formule resistenza", "1|doc.FormuleResistenza.html", zenlelixComponent.getImage("manual16"), zenlelixComponent.getImage("manual32")));
                        menu.resourceBarra.items.Add(new zenlelixMenu("Coefficienti scabrezza", "1|doc.CoefficientiScabrezza.html", zenlelixComponent.getImage("manual16"), zenlelixComponent.getImage("manual32")));

                        zenlelixMenu dirMenu3 = new zenlelixMenu("Epanet", "0", zenlelixComponent.getImage("epanet16"), zenlelixComponent.getImage("epanet32"));
                        dirMenu3.items.Add(new zenlelixMenu("Apri", "EPANETTool", zenlelixComponent.getImage("epanet16"), zenlelixComponent.getImage("epanet32")));
                        dirMenu3.items.Add(new zenlelixMenu("Manuale", "1|docs\\epanet.pdf", zenlelixComponent.getImage("manual16"), zenlelixComponent.getImage("manual32")));
                        menu.resourceBarra.items.Add(dirMenu3);
                        zenlelixMenu dirMenu4 = new zenlelixMenu("SWMM", "0", zenlelixComponent.getImage("swmm16"), zenlelixComponent.getImage("swmm32"));
                        dirMenu4.items.Add(new zenlelixMenu("Apri", "SWMMTool", zenlelixComponent.getImage("swmm16"), zenlelixComponent.getImage("swmm32")));
                        dirMenu4.items.Add(new zenlelixMenu("Manuale", "1|docs\\swmm.pdf", zenlelixComponent.getImage("manual16"), zenlelixComponent.getImage("manual32")));
                        menu.resourceBarra.items.Add(dirMenu4);
                    }
                    else if (isSS())
                    {
                        // Each Toolbox.* setting defaults to true, so a toolbox is built unless
                        // the configuration switches it off; each toolbox gets tool, help and app
                        // submenus.
                        if (zenlelixConfig.getValue("Toolbox.Studio", true))
                        {
                            menu.mnuStudioTools = new zenlelixMenu("StudioTool", "0");
                            menu.mnuStudioTools.items.Add(new zenlelixMenu("Anagrafica", "3|Anagrafica", zenlelixComponent.getImage("_1332"), zenlelixComponent.getImage("_1332l")));
                            menu.mnuStudioTools.items.Add(new zenlelixMenu("Compenso", "0|CalcCompensoDM17", zenlelixComponent.getImage("_259"), zenlelixComponent.getImage("_259l")));
                            menu.mnuStudioTools.items.Add(new zenlelixMenu("Fattura", "0|CalcFatturaProfessionista", zenlelixComponent.getImage("_347"), zenlelixComponent.getImage("_347l")));
                            menu.mnuStudioTools.items.Add(new zenlelixMenu("Uomini giorno", "0|CalcUominiGiorno", zenlelixComponent.getImage("_452"), zenlelixComponent.getImage("_452l")));
                            menu.mnuStudioToolsHelp = new zenlelixMenu("StudioToolHelp", "0");
                            // linkHelp and Component.open tags carry their target, a document or
                            // an example model, as the last constructor argument instead of in the
                            // tag, so executeTool, which needs exactly one |, ignores them.
                            menu.mnuStudioToolsHelp.items.Add(new zenlelixMenu("DM17", "linkHelp", zenlelixComponent.getImage("manual16"), zenlelixComponent.getImage("manual32"), "docs\\Allegato_DM_17_06_2016.pdf"));
                            menu.mnuStudioToolsApp = new zenlelixMenu("StudioToolApp", "0");
                            menu.mnuStudioToolsApp.items.Add(new zenlelixMenu("Studiotools", "Component.open", zenlelixComponent.getImage("studiotools16"), zenlelixComponent.getImage("studiotools32"), zenlelixTaskManager.EdsDIR + "\\examples\\studiotools\\esempio.studiotools"));
                        }

                        if (zenlelixConfig.getValue("Toolbox.Idraulica", true))
                        {
                            menu.mnuHydroCalc = new zenlelixMenu("HydroCalc", "0");
                            menu.mnuHydroCalc.items.Add(new zenlelixMenu("Circolare", "0|VerIdrUniformePeloLiberoCirc", zenlelixComponent.getImage("_76"), zenlelixComponent.getImage("_76l")));
                            menu.mnuHydroCalc.items.Add(new zenlelixMenu("Rettangolare", "0|VerIdrUniformePeloLiberoRett", zenlelixComponent.getImage("_1051"), zenlelixComponent.getImage("_1051l")));
                            menu.mnuHydroCalc.items.Add(new zenlelixMenu("Trapezia", "0|VerIdrUniformePeloLiberoTrap", zenlelixComponent.getImage("_82"), zenlelixComponent.getImage("_82l")));
                            menu.mnuHydroCalc.items.Add(new zenlelixMenu("Perdite", "0|VerIdrPermanentePressioneCirc", zenlelixComponent.getImage("_1330"), zenlelixComponent.getImage("_1330l")));
                            menu.mnuHydroCalc.items.Add(new zenlelixMenu("Bacini", "0|CalcPortataBacino", zenlelixComponent.getImage("_1166"), zenlelixComponent.getImage("_1166l")));
                            menu.mnuHydroCalcHelp = new zenlelixMenu("HydroCalcHelp", "0");
                            menu.mnuHydroCalcHelp.items.Add(new zenlelixMenu("Coefficienti scabrezza", "linkHelp", zenlelixComponent.getImage("manual16"), zenlelixComponent.getImage("manual32"), "doc.CoefficientiScabrezza.html"));
                            menu.mnuHydroCalcHelp.items.Add(new zenlelixMenu("Formule resistenza", "linkHelp", zenlelixComponent.getImage("manual16"), zenlelixComponent.getImage("manual32"), "doc.FormuleResistenza.html"));
                            menu.mnuHydroCalcApp = new zenlelixMenu("HydroCalcApp", "0");
                            menu.mnuHydroCalcApp.items.Add(new zenlelixMenu("HydroCalc", "Component.open", zenlelixComponent.getImage("hydrocalc16"), zenlelixComponent.getImage("hydrocalc32"), zenlelixTaskManager.EdsDIR + "\\examples\\hydrocalc\\esempio.hydrocalc"));
                        }

                        if (zenlelixConfig.getValue("Toolbox.Strutture", true))
                        {
                            menu.mnuStruCalc = new zenlelixMenu("StruCalc", "0");
                            menu.mnuStruCalc.items.Add(new zenlelixMenu("Neve", "0|CalcAzioniNeve", zenlelixComponent.getImage("_1145"), zenlelixComponent.getImage("_1145l")));
                            menu.mnuStruCalc.items.Add(new zenlelixMenu("Vento", "0|CalcAzioniVento", zenlelixComponent.getImage("_1144"), zenlelixComponent.getImage("_1144l")));
                            menu.mnuStruCalc.items.Add(new zenlelixMenu("Sisma", "0|CalcAzioniSisma", zenlelixComponent.getImage("_1146"), zenlelixComponent.getImage("_1146l")));
                            menu.mnuStruCalc.items.Add(new zenlelixMenu("Verifica Rett", "0|CalcSLERettCAFS", "Verifica sezione rettangolare soggetta a flessione semplice", zenlelixComponent.getImage("_1103"), zenlelixComponent.getImage("_1103l")));
                            menu.mnuStruCalc.items.Add(new zenlelixMenu("Solaio LT", "0|CalcSolaioLT", zenlelixComponent.getImage("_188"), zenlelixComponent.getImage("_188l")));
                            menu.mnuStruCalcHelp = new zenlelixMenu("StruCalcHelp", "0");
                            menu.mnuStruCalcHelp.items.Add(new zenlelixMenu("NTC2018", "linkHelp", zenlelixComponent.getImage("manual16"), zenlelixComponent.getImage("manual32"), "docs/NTC-2018 - dm 17 gennaio 2018.pdf"));
                            menu.mnuStruCalcHelp.items.Add(new zenlelixMenu("Profilati IPE", "linkHelp", zenlelixComponent.getImage("manual16"), zenlelixComponent.getImage("manual32"), "doc.IPE.html"));
                            menu.mnuStruCalcApp = new zenlelixMenu("StruCalcApp", "0");
                            menu.mnuStruCalcApp.items.Add(new zenlelixMenu("StruCalc", "Component.open", zenlelixComponent.getImage("strucalc16"), zenlelixComponent.getImage("strucalc32"), zenlelixTaskManager.EdsDIR + "\\examples\\strucalc\\esempio.strucalc"));
                        }

                        if (zenlelixConfig.getValue("Toolbox.Impianti", true))
                        {
                            menu.mnuImpCalc = new zenlelixMenu("ImpCalc", "0");
                            menu.mnuImpCalc.items.Add(new zenlelixMenu("Pluviali", "0|CalcPluviali", zenlelixComponent.getImage("_1023"), zenlelixComponent.getImage("_1023l")));
                            menu.mnuImpCalc.items.Add(new zenlelixMenu("Adduzioni sanitarie", "0|CalcAddSan", zenlelixComponent.getImage("sink16"), zenlelixComponent.getImage("sink32")));
                            menu.mnuImpCalc.items.Add(new zenlelixMenu("Scarichi sanitari", "0|CalcScarSan", zenlelixComponent.getImage("wc16"), zenlelixComponent.getImage("wc32")));
                            menu.mnuImpCalc.items.Add(new zenlelixMenu("Carichi termici", "0|CalcCarichiTermici", zenlelixComponent.getImage("_1133"), zenlelixComponent.getImage("_1133l")));
                            menu.mnuImpCalc.items.Add(new zenlelixMenu("Calorifero", "0|CalcCalorifero", zenlelixComponent.getImage("_1130"), zenlelixComponent.getImage("_1130l")));
                            menu.mnuImpCalcHelp = new zenlelixMenu("ImpCalcHelp", "0");
                            menu.mnuImpCalcHelp.items.Add(new zenlelixMenu("Trasmittanze", "linkHelp", zenlelixComponent.getImage("manual16"), zenlelixComponent.getImage("manual32"), "doc.TrasmittanzeSuperfici.html"));
                            menu.mnuImpCalcApp = new zenlelixMenu("ImpCalcApp", "0");
                            menu.mnuImpCalcApp.items.Add(new zenlelixMenu("ImpCalc", "Component.open", zenlelixComponent.getImage("impcalc16"), zenlelixComponent.getImage("impcalc32"), zenlelixTaskManager.EdsDIR + "\\examples\\impcalc\\esempio.impcalc"));
                        }
                        if (zenlelixConfig.getValue("Toolbox.Geotecnica", true))
                        {
                            menu.mnuGeoCalc = new zenlelixMenu("GeoCalc", "0");
                            menu.mnuGeoCalc.items.Add(new zenlelixMenu("Carico limite", "0|CalcQlim", zenlelixComponent.getImage("_1267"), zenlelixComponent.getImage("_1267l")));
                            menu.mnuGeoCalc.items.Add(new zenlelixMenu("Tiranti", "0|CalcTiranti", "Calcolo tiranti", zenlelixComponent.getImage("_234"), zenlelixComponent.getImage("_234l")));
                            menu.mnuGeoCalc.items.Add(new zenlelixMenu("Portanza palo", "0|CalcPortanzaPalo", "Calcolo portanza palo", zenlelixComponent.getImage("_200"), zenlelixComponent.getImage("_200l")));
                            menu.mnuGeoCalc.items.Add(new zenlelixMenu("Muro c.a.", "0|CalcMuroCA", "Calcolo muro a mensola in c.a.", zenlelixComponent.getImage("_197"), zenlelixComponent.getImage("_197l")));
                            menu.mnuGeoCalc.items.Add(new zenlelixMenu("Parametri", "0|StimaParametriKStat", "Stima parametri K statistici", zenlelixComponent.getImage("_291"), zenlelixComponent.getImage("_291l")));
                            menu.mnuGeoCalc.items.Add(new zenlelixMenu("Sondaggi", "3|Sondaggio", zenlelixComponent.getImage("_1075"), zenlelixComponent.getImage("_1075l")));
                            menu.mnuGeoCalcHelp = new zenlelixMenu("GeoCalcHelp", "0");
                            menu.mnuGeoCalcApp = new zenlelixMenu("GeoCalcApp", "0");
                            menu.mnuGeoCalcApp.items.Add(new zenlelixMenu("GeoCalc", "Component.open", zenlelixComponent.getImage("geocalc16"), zenlelixComponent.getImage("geocalc32"), zenlelixTaskManager.EdsDIR + "\\examples\\geocalc\\esempio.geocalc"));
                        }

                        if (zenlelixConfig.getValue("Toolbox.Topografia", true))
                        {
                            menu.mnuTopoCalc = new zenlelixMenu("TopoCalc", "0");
                            menu.mnuTopoCalc.items.Add(new zenlelixMenu("Clotoide", "0|CalcClotoide", zenlelixComponent.getImage("_1331"), zenlelixComponent.getImage("_1331l")));
                            menu.mnuTopoCalc.items.Add(new zenlelixMenu("Trasforma", "0|CalcConversioniGeo", "Trasforma coordinate geografiche", zenlelixComponent.getImage("_457"), zenlelixComponent.getImage("_457l")));
                            menu.mnuTopoCalc.items.Add(new zenlelixMenu("Angoli", "0|CalcConversioniAngoli", "Conversione angoli", zenlelixComponent.getImage("_1306"), zenlelixComponent.getImage("_1306l")));
                            menu.mnuTopoCalc.items.Add(new zenlelixMenu("Triangolo", "0|CalcTriangolo", zenlelixComponent.getImage("_1155"), zenlelixComponent.getImage("_1155l")));
                            menu.mnuTopoCalc.items.Add(new zenlelixMenu("Strade", "0|CalcParametriStradali", "Calcolo parametri stradali", zenlelixComponent.getImage("_1082"), zenlelixComponent.getImage("_1082l")));
                            menu.mnuTopoCalcHelp = new zenlelixMenu("TopoCalcHelp", "0");
                            menu.mnuTopoCalcHelp.items.Add(new zenlelixMenu("DM2001", "linkHelp", zenlelixComponent.getImage("manual16"), zenlelixComponent.getImage("manual32"), "docs\\DM2001.Strade.pdf"));
                            menu.mnuTopoCalcApp = new zenlelixMenu("TopoCalcApp", "0");
                            menu.mnuTopoCalcApp.items.Add(new zenlelixMenu("TopoCalc", "Component.open", zenlelixComponent.getImage("topocalc16"), zenlelixComponent.getImage("topocalc32"), zenlelixTaskManager.EdsDIR + "\\examples\\topocalc\\esempio.topocalc"));
                        }

                        //fillin toolbox
                        if (zenlelixTaskManager.app.getOneDomainEnabled("hydrocalc", "fgn", "acq", "def", "veridr"))
                            menu.resourceBarra.items.Add(new zenlelixMenu("HydroCalc", "Component.open", zenlelixComponent.getImage("hydrocalc16"), zenlelixComponent.getImage("hydrocalc32"), zenlelixTaskManager.EdsDIR + "\\examples\\hydrocalc\\esempio.hydrocalc"));
                        if (zenlelixTaskManager.app.getDomainEnabled("geocalc"))
                            menu.resourceBarra.items.Add(new zenlelixMenu("GeoCalc", "Component.open", zenlelixComponent.getImage("geocalc16"), zenlelixComponent.getImage("geocalc32"), zenlelixTaskManager.EdsDIR + "\\examples\\geocalc\\esempio.geocalc"));
                        if (zenlelixTaskManager.app.getDomainEnabled("strucalc"))
                            menu.resourceBarra.items.Add(new zenlelixMenu("StruCalc", "Component.open", zenlelixComponent.getImage("strucalc16"), zenlelixComponent.getImage("strucalc32"), zenlelixTaskManager.EdsDIR + "\\examples\\strucalc\\esempio.strucalc"));
                        if (zenlelixTaskManager.app.getDomainEnabled("impcalc"))
                            menu.resourceBarra.items.Add(new zenlelixMenu("Impcalc", "Component.open", zenlelixComponent.getImage("impcalc16"), zenlelixComponent.getImage("impcalc32"), zenlelixTaskManager.EdsDIR + "\\examples\\impcalc\\esempio.impcalc"));
                        if (zenlelixTaskManager.app.getDomainEnabled("topocalc"))
                            menu.resourceBarra.items.Add(new zenlelixMenu("Topocalc", "Component.open", zenlelixComponent.getImage("topocalc16"), zenlelixComponent.getImage("topocalc32"), zenlelixTaskManager.EdsDIR + "\\examples\\topocalc\\esempio.topocalc"));
                        if (zenlelixTaskManager.app.getDomainEnabled("studiotools"))
                            menu.resourceBarra.items.Add(new zenlelixMenu("Studiotools", "Component.open", zenlelixComponent.getImage("studiotools16"), zenlelixComponent.getImage("studiotools32"), zenlelixTaskManager.EdsDIR + "\\examples\\studiotools\\esempio.studiotools"));
                        // This help item is added once when any one of the listed domains is
                        // enabled.
                        if (zenlelixTaskManager.app.getOneDomainEnabled("hydrocalc", "fgn", "acq", "def", "veridr"))
                            menu.resourceBarra.items.Add(new zenlelixMenu("Coefficienti scabrezza", "linkHelp", zenlelixComponent.getImage("manual16"), zenlelixComponent.getImage("manual32"), "doc.CoefficientiScabrezza.html"));
                        if (zenlelixTaskManager.app.getOneDomainEnabled("strucalc", "solacc"))
                            menu.resourceBarra.items.Add(new zenlelixMenu("Profilati IPE", "linkHelp", zenlelixComponent.getImage("manual16"), zenlelixComponent.getImage("manual32"), "doc.IPE.html"));
                    }
                }
            }
            //fine bar

            return menu;
        }

        /// <summary>
        /// Returns the first item whose tag equals the given one among the direct items of the
        /// main, view, service and help menus, in that order; nested submenus and the archive menu
        /// are not searched, and null means not found.
        /// </summary>
        static public zenlelixMenu findMenuItem(string tag)
        {
            foreach (zenlelixMenu item in menu.mnuMain.items)
                if (item.tag == tag)
                    return item;

            foreach (zenlelixMenu item in menu.mnuMainView.items)
                if (item.tag == tag)
                    return item;

            foreach (zenlelixMenu item in menu.mnuMainService.items)
                if (item.tag == tag)
                    return item;

            foreach (zenlelixMenu item in menu.mnuMainHelp.items)
                if (item.tag == tag)
                    return item;

            return null;
        }

        /// <summary>
        /// Takes the time from the Date header of an HTTPS response from a fixed public address,
        /// converted to local time, blocking on the request. Any failure, including no network or a
        /// response without a Date header, falls back to the machine clock.
        /// </summary>
        static public DateTime GetCurrentTime()
        {
            using (var client = new HttpClient())
            {
                try
                {
                    // ResponseHeadersRead completes once the headers arrive, so the body is not
                    // downloaded.
                    HttpResponseMessage reply = client.GetAsync("https://google.com", HttpCompletionOption.ResponseHeadersRead).Result;
                    DateTimeOffset? dt = reply.Headers.Date;
                    return reply.Headers.Date.Value.ToLocalTime().DateTime;
                }
                catch
                {
                    return DateTime.Now;
                }
            }
        }

        static public zenlelixVersionInfo getVersionInfo()
        {
            return new zenlelixVersionInfo((app.getCode()), app.getVersion());
        }

        /// <summary>
        /// Empty when no product was configured; getAppUrlTutorial behaves the same way.
        /// </summary>
        static public String getAppUrlHelp()
        {
            if (!object.Equals(product, null))
                return product.urlHelp;
            else
                return "";
        }

        static public String getAppUrlTutorial()
        {
            if (!object.Equals(product, null))
                return product.urlTutorial;
            else
                return "";
        }


        /// <summary>
        /// Loads help text named caption. A mono application first tries
        /// modules\&lt;code&gt;\help\&lt;caption&gt;.txt; a mono domain or a missing module file
        /// falls back to EdsDIR\help\&lt;caption&gt;.txt, and "" comes back when that is missing
        /// too. In other configurations filepath is still empty, File.Exists fails and the general
        /// folder is used.
        /// </summary>
        static public String getHelpMenu(String caption)
        {
            String filepath = "";
            if (isMonoApplication())
                filepath = EdsDIR + "\\modules\\" + getMonoApplicationCode() + "\\help\\" + caption + ".txt";
            if (isMonoDomain() || !File.Exists(filepath))
                filepath = EdsDIR + "\\help\\" + caption + ".txt";
            if (File.Exists(filepath))
            {
                return File.ReadAllText(filepath);
            }
            return "";
        }

        static public String getEtcPath()
        {
            return EdsDIR + "\\etc";
        }

        static public String getSharedPath()
        {
            return EdsDIR + "\\shared";
        }

        /// <summary>
        /// A component supplies its own ini file; null gives the shared EdsDIR\etc\tree.xml.
        /// </summary>
        static public String getFileNameXMLIni(zenlelixComponent component)
        {
            if (!object.Equals(component, null))
                return component.getFileNameXMLIni();
            else
            {
                return EdsDIR + "\\etc\\tree.xml";
            }
        }

        static public zenlelixApp GetApp()
        {
            return (zenlelixTaskManager.app);
        }

        public static String GetEdsPath()
        {
            return EdsDIR;
        }

        public bool IsDebug()
        {
            return debug;
        }

        /// <summary>
        /// Reads the first domain's first application code; throws when the table is empty.
        /// </summary>
        public string GetApplicationCode()
        {
            return ((zenlelixDomainInfo)DomainsInfo[0]).applications[0].code;
        }

        public static Object GetMainForm()
        {
            return mainForm;
        }

        /// <summary>
        /// Starts bin\zenlelixList.exe through the shell and returns without waiting. Example:
        /// filename C:\m\a.fgn and ot_type 5 give the arguments  EI "C:\m\a.fgn" 5, with the file
        /// name quoted so a path containing spaces stays one argument.
        /// </summary>
        public static void LaunchListService(string filename, int ot_type)
        {
            string appath = EdsDIR + "\\bin\\zenlelixList.exe";
            int key = zenlelixTaskManager.app.getCode();
            System.Diagnostics.Process proc = new System.Diagnostics.Process();
            proc.StartInfo.FileName = appath;
            proc.StartInfo.Arguments = " EI \"" + filename + "\" " + ot_type.ToString();
            proc.StartInfo.UseShellExecute = true;
            proc.StartInfo.WorkingDirectory = Path.GetDirectoryName(appath);
            proc.Start();
        }

        /// <summary>
        /// Resolves a path against the install: an empty or bare file name is looked up in
        /// EdsDIR\bin; a path whose directory starts with ..\ loses its two dots and is appended to
        /// EdsDIR, so ..\etc\a.xml checks EdsDIR\etc\a.xml; anything else is checked as given.
        /// ..\a.xml has directory .., which does not start with ..\, so it is checked against the
        /// working directory.
        /// </summary>
        public static bool checkRelativeExists(string path)
        {
            if (path == "" || Path.GetDirectoryName(path) == "")
                return File.Exists(EdsDIR + "\\bin\\" + path);
            else if (Path.GetDirectoryName(path).StartsWith("..\\"))
                return File.Exists(EdsDIR + path.Substring(2));
            else
                return (File.Exists(path));
        }

        /// <summary>
        /// Calls SoftKey.checkSWKey with bin\MatrixLib.dll, the application code, the compact
        /// version and the configured product key. The result is true when no result object comes
        /// back or it reports an error, and false when it reports success.
        /// </summary>
        public static bool checkLocalActivation()
        {
            zenlelixVersionInfo info = zenlelixTaskManager.getVersionInfo();

            int appCode = info.appCode;
            string version = info.getCompactVersion();

            string productKey = zenlelixConfig.getValue("Protection.ProductKey", "");
            string appath = EdsDIR + "\\bin\\MatrixLib.dll";
            
            SoftKey.AuthenticateObject auth = SoftKey.checkSWKey(appath, appCode, version, productKey);

            int res = -1;
            if (!object.Equals(auth, null))
            {
                if (!auth.bError)
                    res = 0;
            }
            return (res == -1);
        }

        public static void LoadConfig(string key)
        {
            LoadConfig(key, true);
        }

        /// <summary>
        /// A non-empty key reads modules\&lt;key&gt;\etc\application.xml whatever bMonoApp is; an
        /// empty key reads the default etc\application.xml.
        /// </summary>
        public static void LoadConfig(string key, bool bMonoApp)
        {
            if (!key.Equals(""))
                if (bMonoApp)
                    loadDomains(EdsDIR + "\\modules\\" + key + "\\etc\\application.xml");
                else
                    loadDomains(EdsDIR + "\\modules\\" + key + "\\etc\\application.xml");
            else
                loadDomains("");
        }

        public static void ExecuteCommands(string filename)
        {
            if (filename != "")
            {
            }
        }

        /// <summary>
        /// Starts two repeating timers: the register update every 60000 ms (one minute) and the
        /// authentication check every 3600000 ms (one hour). Both handlers read activeDomain and
        /// mainForm at each tick.
        /// </summary>
        public static void SetTimers()
        {
            // Create a timer with a one minute interval.
            registerTimer = new System.Timers.Timer(60000);
            // Hook up the Elapsed event for the timer. 
            registerTimer.Elapsed += OnRegisterTimedEvent;
            // AutoReset true makes Elapsed recur instead of firing once.
            registerTimer.AutoReset = true;
            registerTimer.Enabled = true;

            authenticateTimer = new System.Timers.Timer(3600000);
            authenticateTimer.Elapsed += OnAutenticateTimedEvent;
            authenticateTimer.AutoReset = true;
            authenticateTimer.Enabled = true;
        }

        static private void OnRegisterTimedEvent(Object source, ElapsedEventArgs e)
        {
            zenlelixActionCommand.updateRegister(activeDomain, mainForm);
        }

        static private void OnAutenticateTimedEvent(Object source, ElapsedEventArgs e)
        {
            zenlelixActionCommand.checkAuthenticate(activeDomain, mainForm);
        }

        /// <summary>
        /// Runs a resource toolbar command of the form n|name against cmpResources. Codes: 0 shows
        /// the data editor for object 1 of the named type after checkSingleObj on that type; 1
        /// shows modules\&lt;app.code&gt;\help\&lt;name&gt;; 2 opens name as a visible model; 3
        /// opens the list editor for the named type. Strings without exactly one | are ignored.
        /// </summary>
        public static void executeTool(Object sender, String cmdTool)
        {
            if (cmpResources != null)
            {
                if (!cmdTool.Equals(""))
                {
                    String[] cmdTools = cmdTool.Split('|');
                    if (cmdTools != null && cmdTools.Length == 2)
                    {
                        // Convert.ToInt16 throws FormatException on a non-numeric prefix; codes
                        // other than 0 to 3 do nothing. Example: 0|CalcClotoide resolves the type
                        // CalcClotoide in the resource model.
                        int cmd = Convert.ToInt16(cmdTools[0]);
                        if (cmd == 0)
                        {
                            // A type name unknown to the resource model resolves to 0 or less and
                            // the command is dropped.
                            int ot_type = cmpResources.getZenlelixTypeByName(cmdTools[1]);
                            if (ot_type > 0)
                            {
                                cmpResources.checkSingleObj(ot_type);
                                // Object index 1 is read after checkSingleObj; a null object means
                                // nothing is shown.
                                zenlelixObject zenlelixObj = cmpResources.getObject(ot_type, 1);
                                if (zenlelixObj != null)
                                    zenlelixActionCommand.ShowDataEdit(cmpResources, mainForm, zenlelixObj.zenlelixType(), zenlelixObj.ID);
                            }
                        }
                        else if (cmd == 1)
                            zenlelixActionCommand.ShowHtml(cmpResources, mainForm, zenlelixTaskManager.EdsDIR + "\\modules\\" + app.code + "\\help\\" + cmdTools[1]);
                        else if (cmd == 2)
                            OpenZenlelixComponent(mainForm, cmdTools[1], false, false);
                        else if (cmd == 3)
                        {
                            // Code 3 reads object 0 of the type only to get the list name, then
                            // opens the list editor for the whole type.
                            int ot_type = cmpResources.getZenlelixTypeByName(cmdTools[1]);
                            if (ot_type > 0)
                            {
                                zenlelixObject zenlelixObj = cmpResources.getObject(ot_type, 0);
                                if (zenlelixObj != null)
                                    zenlelixActionCommand.ShowListEditor(cmpResources, mainForm, ot_type, zenlelixObj.objectListName(), true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Groups a 16-character key into four blocks of four joined by hyphens; any other length
        /// is returned unchanged. Example: ABCDEFGHIJKLMNOP becomes ABCD-EFGH-IJKL-MNOP.
        /// </summary>
        static public string setProductKeyWith(string productKey)
        {
            if (productKey.Length != 16)
                return productKey;

            string productFormatKey = String.Format(
                    "{0}{1}{2}{3}-{4}{5}{6}{7}-{8}{9}{10}{11}-{12}{13}{14}{15}",
                    productKey[0],productKey[1],productKey[2],productKey[3],
                    productKey[4],productKey[5],productKey[6],productKey[7],
                    productKey[8],productKey[9],productKey[10],productKey[11],
                    productKey[12],productKey[13],productKey[14],productKey[15]);

            return productFormatKey;
        }


        /// <summary>
        /// Checks the licence with the server and clears bHybernate only when every step passes:
        /// the call completes without exception, a result comes back without error, and its expiry
        /// is not earlier than the time from GetCurrentTime. Any earlier exit leaves bHybernate
        /// true.
        /// </summary>
        static public void CheckScadenzaByServer(String SoftKeyFilename, String email)
        {
            SoftKey.AuthenticateObject authObj = null;
            // The stored key is hyphen-grouped by setProductKeyWith before sending.
            string productKey = setProductKeyWith(zenlelixConfig.getValue("Protection.ProductKey",""));
            String flag = "0";
            bHybernate = true;
            SoftKey.LicenseConfig license = null;
            try
            {
                license = SoftKey.getLicenseConfig();
                short[] cd = SoftKey.getInstallationCode(SoftKeyFilename);
                // The licence application code gets the sub suffix when the subscription flag is
                // set; for applications that are neither SS nor EI it stays empty.
                string appCode = getLicenseAppCode("");
                if (subscription)
                    appCode = getLicenseAppCode("sub");

                // versionInfo is null unless the configuration is a mono application; then the
                // call throws inside this try and the method returns with bHybernate still true.
                // The installation and activation codes are derived from SoftKeyFilename and sent
                // as strings.
                authObj = SoftKey.authenticateLicense6(license.server
                        , email
                        , productKey
                        , appCode
                        , versionInfo.getCompactVersion()
                        , SoftKey.CodeToString(cd)
                        , SoftKey.CodeToString(SoftKey.getActivationCode(SoftKeyFilename, cd)));
            }
            catch (Exception)
            {
                return;
            }

            if (object.Equals(authObj, null))
                return;

            if (authObj.bError)
                return;

            flag = authObj.flags;
            if (authObj.getFlag() > long.MaxValue)
                return;
            long licenseMode = authObj.getFlag();
            // Expiry is compared with GetCurrentTime, which is the server's Date header when
            // reachable and the local clock otherwise.
            if (authObj.scadenza < GetCurrentTime())
                return;

            bHybernate = false;
        }

        /// <summary>
        /// Adds a new element of type ot_type unless the component's maximum for that type is
        /// reached, where -1 means no limit. A name taken from the filter is passed with action
        /// 200; with no name, action 198 runs with an empty string.
        /// </summary>
        static public  void newElement(zenlelixComponent component, int ot_type, String filter)
        {
            int maxElem = component.getNumMaxObjects(ot_type);
            // Example: a maximum of 10 with 9 existing elements allows one more; with 10 the limit
            // message is shown instead.
            if (maxElem == -1 || maxElem > component.getDataCount(ot_type))
            {
                String zenlelixName = "";
                // Example: LINK='P12' gives P12 with the closing quote removed; CODE=P12 gives
                // P12; a=b=c splits into three parts and gives no name.
                if (filter.StartsWith("LINK='"))
                {
                    zenlelixName = filter.Substring(6);
                    if (zenlelixName[zenlelixName.Length - 1] == '\'')
                        zenlelixName = zenlelixName.Substring(0, zenlelixName.Length - 1);
                }
                else if (filter.Contains("="))
                {
                    String[] filters = filter.Split('=');
                    if (filters != null && filters.Length == 2)
                        zenlelixName = filters[1];
                }
                if (zenlelixName.Equals(""))
                    component.ExecuteAction(mainForm, 198, ot_type, 0, "");
                else
                    component.ExecuteAction(mainForm, 200, ot_type, 0, zenlelixName);
            }
            else
                zenlelixActionCommand.ShowMessage(component, mainForm, "Impossibile aggiungere altri elementi max: " + maxElem);
        }

        /// <summary>
        /// Finds help for an object: the edit help first, then the object help when that is empty.
        /// An http address opens through ShowHelp directly; a local path that does not exist is
        /// replaced by the object help, and nothing is shown if that file is missing too.
        /// </summary>
        public static void showEditHelp(zenlelixObject zenlelixObj)
        {
            if (zenlelixObj != null)
            {
                String filepath = zenlelixObj.component.createHelpObject(zenlelixObj, "edit");
                if (filepath.Equals(""))
                    filepath = zenlelixObj.component.createHelpObject(zenlelixObj, "object");
                if (!filepath.Equals(""))
                {
                    if (filepath.StartsWith("http"))
                    {
                        zenlelixActionCommand.ShowHelp(zenlelixObj.component, mainForm, filepath);
                    }
                    else
                    {
                        if (!File.Exists(filepath))
                            filepath = filepath = zenlelixObj.component.createHelpObject(zenlelixObj, "object");
                        if (File.Exists(filepath))
                        {
                            zenlelixActionCommand command = new zenlelixActionCommand(zenlelixObj.component, mainForm);
                            command.ShowHelp(filepath);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends command 27 for this object to its component, passing mode through, only when the
        /// object has a non-empty edit template at index 0; a null object is ignored.
        /// </summary>
        public static void editPrint(zenlelixObject zenlelixObj,int mode)
        {
            if (zenlelixObj != null)
            {
                if (!zenlelixObj.getDataEditTemplate(0).Equals(""))
                {
                    zenlelixActionCommand command = new zenlelixActionCommand(zenlelixObj.component, mainForm);
                    command.cmd = 27;
                    command.ot_type = zenlelixObj.zenlelixType();
                    command.objID = zenlelixObj.ID;
                    command.mode = mode;
                    zenlelixObj.component.switchCommand(command);
                }
            }
        }
    }
}
