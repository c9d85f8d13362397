/*
 * Acts as the process-wide static hub of the application: the static constructor fixes EdsDIR as
 * the parent of the executable's folder, initialize reads application.xml through LoadConfig and
 * loadDomains into DomainsInfo, Archives, ToolsInfo and product, and loadMenu then builds every
 * menu and opens the shared standard.mapps file as cmpResources. Documents are opened through
 * OpenCsiComponent, which turns a file's type code into a csiComponent via createDomain, wires the
 * shared command handlers, registers the object types declared for that domain, then loads the
 * file, its external archives, the tree views and the startup actions. Open components live in
 * Domains, whose reference notifyDomains hands to every member, and last tracks the newest one.
 * app must be assigned before initialize, since initialize and most lookups dereference it without
 * a null check. Licence state is kept in the free, demo, subscription and bHybernate flags and in
 * a registry Mode value.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Xml;
using System.Threading;
using System.Drawing;
using System.Net.Http;
using System.Timers;
using System.Diagnostics;

namespace selbeZa
{
	/// <summary>
	/// All members are static except IsDebug and GetApplicationCode, which need an instance even
	/// though they read only static state; everything else is shared by the whole process.
	/// </summary>
	public class csiTaskManager
	{
		//
		// campi statici
		// 
		public static string EdsDIR;
		/// <summary>
		/// Set to the same value as EdsDIR by the static constructor; getSharedPath builds the
		/// shared folder from EdsDIR, not from this field.
		/// </summary>
		public static string EdsSharedDIR;
		/// <summary>
		/// Stored by initialize and passed as owner to dialogs, messages, tree views and
		/// ExecuteAction calls; typed as object, so it is only handed on, never used directly here.
		/// </summary>
		public static object mainForm = null;
		public static edsMenu menu = null;
		/// <summary>
		/// Read by both timer handlers each time they fire; nothing in this class assigns it, so it
		/// stays null unless other code sets it.
		/// </summary>
		public static csiComponent activeDomain;
		public static IEdsView activeView;
		/// <summary>
		/// Every open component. createDomain appends when asked and removeDomain removes, and both
		/// then call notifyDomains so each member's components field points at this very list.
		/// Components whose load fails inside OpenCsiComponent or OpenArchivioComponent remain in
		/// it.
		/// </summary>
		public static List<csiComponent> Domains = new List<csiComponent>();
		/// <summary>
		/// Domain descriptions read by loadDomains in document order; the public getters that take
		/// an index treat it as one-based, so index 1 means DomainsInfo[0].
		/// </summary>
		public static List<csiDomainInfo> DomainsInfo = new List<csiDomainInfo>();
		public static List<csiToolInfo> ToolsInfo = new List<csiToolInfo>();
		/// <summary>
		/// Archive descriptions keyed by the ArchiveItem Name attribute; loadDomains uses Add, so
		/// two items with the same name in application.xml make it throw ArgumentException.
		/// </summary>
		public static Dictionary<string, csiArchiveInfo> Archives = new Dictionary<string, csiArchiveInfo>();
		/// <summary>
		/// Name and Title attributes of the Domains node; getApplicationTitle joins them with a
		/// dash when the title is not empty.
		/// </summary>
		public static string mainName = "";
		public static csiProductInfo product = null;
		public static string mainTitle = "";
		/// <summary>
		/// Must be set before initialize: initialize calls app.isMultiDomain, and isEI, isSS, isAM,
		/// the version getters and OpenCsiComponent dereference it with no null check.
		/// </summary>
		public static csiApp app = null;
		public static csiUser user = null;
		/// <summary>
		/// Copied into each component as bDebugMode by createDomainByFile.
		/// </summary>
		public static bool debug = false;
		/// <summary>
		/// Set by initialize; when true, a disabled domain still counts as enabled if
		/// app.getDomainTest accepts its extension, both in calcNumDomini and in OpenCsiComponent.
		/// </summary>
		public static bool test = false;
		/// <summary>
		/// The free, demo and subscription flags are only ever turned on by checkRegister from the
		/// registry Mode value; registerLicenseMode writes them back, and CheckScadenzaByServer
		/// reads subscription to pick the licence code.
		/// </summary>
		public static bool demo = false;
		public static bool free = false;
		public static bool subscription = false;
		/// <summary>
		/// Handlers copied into each component opened by OpenCsiComponent or openArchivio; if
		/// handleCommand is null, OpenCsiComponent gives that component
		/// csiConsoleCommandManager.handleCommand instead.
		/// </summary>
		public static csiComponent.handleCommandFunction handleCommand = null;
		public static csiComponent.handleCommandFunction handleCommandCAD = null;
		public static csiComponent.handleCommandFunction handleCommandGIS = null;
		public static csiComponent.handleCommandFunction handleCommandBIM = null;
		public static csiComponent.handleCommandFunction handleCommandBridge = null;
		/// <summary>
		/// avanzamento (in percentuale, per component.executeProcess) delle fasi di un calcolo di impianto
		/// </summary>
		public enum process
		{
			/// <summary>
			/// CHECKING_ELEMENTS and CALCULATING share the value 10, so as enum values the two
			/// names compare equal.
			/// </summary>
			CHECKING_ELEMENTS = 10,
			CHECKING_ELEMENTS_PERC = 70,
			CALCULATING = 10,
			TASK_COMPLETE = 100
		}
		/// <summary>
		/// Most recently created component: createDomain assigns it even when creation fails, so it
		/// can become null, and OpenCsiComponent assigns it again after a fully successful open.
		/// Several methods use it as the owner of messages.
		/// </summary>
		public static csiComponent last;
		/// <summary>
		/// Starts true; CheckScadenzaByServer resets it to true on entry and sets it false only
		/// after every server check has passed.
		/// </summary>
		public static bool bHybernate = true;

		/// <summary>
		/// extension and modelName are parallel lists filled by calcNumDomini with one pair per
		/// enabled domain; nothing here clears them, so a second call appends the same pairs again.
		/// </summary>
		public static List<string> extension = new List<string>();
		public static List<string> modelName = new List<string>();

		/// <summary>
		/// Set by initialize from getMonoApplicationVersionInfo, so it stays null in installations
		/// that are not mono application; CheckScadenzaByServer calls getCompactVersion on it.
		/// </summary>
		public static csiVersionInfo versionInfo;

		/// <summary>
		/// Created and started by SetTimers; these fields keep both timers referenced for the life
		/// of the process.
		/// </summary>
		private static System.Timers.Timer registerTimer;
		private static System.Timers.Timer authenticateTimer;

		/// <summary>
		/// Registry subkeys under HKEY_LOCAL_MACHINE holding the licence Mode value; isSS chooses
		/// which one is used.
		/// </summary>
		public const string SSregKey = "SOFTWARE\\SS2024";
		public const string EIregKey = "SOFTWARE\\EI2024";

		// risorse
		public static csiComponent cmpResources = null;

		//
		// funzioni statiche
		//

		static csiTaskManager()
		{
			// BaseDirectory is the executable's folder and its parent becomes the install root.
			// Example: a base of X\bin\ gives EdsDIR X, so etc, shared, modules, help, test and
			// bin are all looked up as siblings of the executable folder.
			DirectoryInfo info = new DirectoryInfo(System.AppDomain.CurrentDomain.BaseDirectory);
			EdsDIR = info.Parent.FullName;
			EdsSharedDIR = EdsDIR;
		}

		public static void initialize(bool bTest, object f)
		{
			// The order matters: domains are loaded first because version info, menus and
			// OpenCsiComponent all read DomainsInfo; then come the shared libraries, the menus,
			// optional logging and the component limits.
			test = bTest;

			// mainForm must be stored before loadMenu, which passes it to OpenCsiComponent when
			// opening the resources file.
			mainForm = f;

			// A multi-domain app reads the root etc\application.xml through LoadConfig with an
			// empty key; otherwise the driver's own modules\<driver>\etc\application.xml is read.
			if (! app.isMultiDomain()) {
				LoadConfig(app.getDriverName());
			}
			else {
				LoadConfig("", false);
			}

			// getMonoApplicationVersionInfo throws if no domain was loaded or app.appClass is
			// null, and nothing here catches it, so initialize stops before menus are built.
			versionInfo = getMonoApplicationVersionInfo();

			// Failures are swallowed: if one source library is missing, File.Copy throws and the
			// libraries after it in the list are not copied on this run.
			try {
				UpdateSharedLibraries();
			}
			catch (Exception) {
			}

			// loadMenu opens standard.mapps through OpenCsiComponent, which needs DomainsInfo and
			// app already in place.
			loadMenu();

			// num counts how many of the two switches ExtStrings.existsString reports on the
			// command line; one or more initialises temp\system.log under the install root, and
			// two also call Log.start.
			int num = 0;
			if (ExtStrings.existsString("/log", System.Environment.GetCommandLineArgs())) {
				++num;
			}
			if (ExtStrings.existsString("/logstart", System.Environment.GetCommandLineArgs())) {
				++num;
			}

			if (num > 0) {
				Log.init(EdsDIR + "\\temp\\system.log", false);
			}

			if (num > 1) {
				Log.start();
			}

			// Component limits are loaded last, after the domains, menus and resources component
			// exist.
			csiComponent.loadLimits();
		}

		/// <summary>
		/// The licence code is the product prefix plus mode: mode "sub" for SS gives "SS2024sub".
		/// When the app code is neither SS nor EI the result is empty whatever mode is passed.
		/// </summary>
		public static string getLicenseAppCode(string mode)
		{
			if( isSS()) return "SS2024" + mode;
			else if( isEI()) return "EI2024" + mode;

			return "";
		}

		/// <summary>
		/// Licence version string per product; empty when the app code is neither SS nor EI.
		/// </summary>
		public static string getLicenseVersion()
		{
			if( isSS()) return "4.0";
			else if( isEI()) return "8.0";

			return "";
		}

		/// <summary>
		/// For SS the key is opened read-only and is null when absent, which skips the reading; for
		/// any other product CreateSubKey opens it or creates it empty. A Mode of "standard" or any
		/// other text leaves all three flags untouched, and flags already true are never reset
		/// here.
		/// </summary>
		public static void checkRegister()
		{
			RegistryKey registryKey;

			if (isSS()) {
				registryKey = Registry.LocalMachine.OpenSubKey(SSregKey);
			}
			else {
				registryKey = Registry.LocalMachine.CreateSubKey(EIregKey);
			}

			if (registryKey != null) {
				string val = (string)registryKey.GetValue("Mode");
				if (val != null) {
					if (val.Equals("free"))
						free = true;
					if (val.Equals("demo"))
						demo = true;
					if (val.Equals("subscription"))
						subscription = true;
				}
				// Closed only on the path where a key was obtained.
				registryKey.Close();
			}
		}

		/// <summary>
		/// Writes exactly one Mode value, choosing the first true flag in the order free,
		/// subscription, demo, and "standard" when none is set. Example: demo and subscription both
		/// true writes "subscription". CreateSubKey creates the key if it is missing.
		/// </summary>
		public static void registerLicenseMode()
		{
			RegistryKey registryKey;

			if (isSS()) {
				registryKey = Registry.LocalMachine.CreateSubKey(SSregKey);
			}
			else {
				registryKey = Registry.LocalMachine.CreateSubKey(EIregKey);
			}

			if (free)
				registryKey.SetValue("Mode", "free");
			else if (subscription)
				registryKey.SetValue("Mode", "subscription");
			else if (demo)
				registryKey.SetValue("Mode", "demo");
			else
				registryKey.SetValue("Mode", "standard");

			// The key is closed right after the single write.
			registryKey.Close();
		}

		// funzioni di utilita' globali di gestione del tool
		public static void UpdateSharedLibraries()
		{
			// Seeds the shared folder from etc: each library is copied only when the shared copy
			// does not exist yet, so files already in shared, edited ones included, are never
			// overwritten.
			string[] libs = {"anagrafica.ana", "base.btip", "tipologie.tip", "comuni.comuni", "standard.mapps", "materiali.prz"};

			string srcPath = EdsDIR + "\\etc";
			string destPath = EdsDIR + "\\shared";

			DirectoryInfo destDir = new DirectoryInfo(destPath);
			if (! destDir.Exists) {
				// On first run the shared folder itself is created before the copies.
				Directory.CreateDirectory(destDir.FullName);
			}

			foreach (string l in libs) {
				if (! File.Exists(destPath + "\\" + l))
					File.Copy(srcPath + "\\" + l, destPath + "\\" + l);
			}
		}

		/// <summary>
		/// Creates the user on the first call; later calls only replace its username.
		/// </summary>
		public static void UpdateUserWithEmail(string email)
		{
			if (user == null)
				user = new csiUser();

			user.username = email;
		}

		public static int getToolCount()
		{
			return ToolsInfo.Count;
		}

		/// <summary>
		/// One-based: getTool(1) returns ToolsInfo[0]; 0 or a value above getToolCount throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public static csiToolInfo getTool(int index)
		{
			return ToolsInfo[index - 1];
		}

		/// <summary>
		/// Counts the domains offered to the user and records their names and extensions.
		/// Extensions containing mapps anywhere are skipped, and a disabled domain still counts in
		/// test mode if app.getDomainTest accepts it. Example: extensions fgn, mapps and acq with
		/// only fgn enabled and test off return 1 and add one name/extension pair.
		/// </summary>
		public static int calcNumDomini()
		{
			int num = 0;
			for (int i = 1; i <= DomainsInfo.Count; i++) {
				csiDomainInfo info = DomainsInfo[i - 1];
				if (! info.extension.Contains("mapps")) {
					bool bEnabled = app.getDomainEnabled(info.extension);
					if (! bEnabled)
						if (test)
							if (app.getDomainTest(info.extension))
								bEnabled = true;
					if (bEnabled) {
						// The two lists receive name and extension in DomainsInfo order, so the
						// same position refers to the same domain in both.
						modelName.Add(info.name);
						extension.Add(info.extension);
						num++;
					}
				}
			}

			return num;
		}

		/// <summary>
		/// True only when exactly one DomainItem was loaded; zero domains gives false.
		/// </summary>
		public static bool isMonoDomain()
		{
			if (DomainsInfo.Count == 1)
				return true;
			return false;
		}

		/// <summary>
		/// Version info is built from app only in a mono domain install; other installs get null.
		/// </summary>
		public static csiVersionInfo getMonoDomainVersionInfo()
		{
			if (isMonoDomain())
				return new csiVersionInfo(app.getCode(), app.getVersion());
			return null;
		}

		public static string getMonoDomainName()
		{
			// In a mono domain install the name and driver come from its only entry; otherwise an
			// empty string is returned.
			if (isMonoDomain())
				return DomainsInfo[0].name;
			return "";
		}

		public static string getMonoDomainDriver()
		{
			if (isMonoDomain())
				return DomainsInfo[0].driver;
			return "";
		}

		/// <summary>
		/// Returns version info whenever at least one domain is loaded, so it is non-null in mono
		/// domain installs too.
		/// </summary>
		public static csiVersionInfo getMultiDomainVersionInfo()
		{
			if (DomainsInfo.Count > 0)
				return new csiVersionInfo(app.getCode(), app.getVersion());
			return null;	
		}

		public static int getDomainCount()
		{
			return DomainsInfo.Count;
		}

		public static string getDomainName(int index)
		{
			return DomainsInfo[index - 1].name;
		}

		// restituisce il tipo di dominio
		public static int getDomainType(int index)
		{
			// Returns the Code attribute of the domain at the one-based index.
			return DomainsInfo[index - 1].code;
		}

		// usa l'indice
		public static string getDomainDriverByIndex(int index)
		{
			// One-based, like the other index getters: index 1 is the first DomainItem.
			csiDomainInfo info = DomainsInfo[index - 1];
			return info.driver;
		}


		// usa il tipo di documento
		public static string getDomainDriver(int code)
		{
			// First domain whose Code matches wins; an empty string when none does, which
			// OpenCsiComponent treats as an unsupported file.
			foreach (csiDomainInfo info in DomainsInfo) {
				if (info.code == code)
					return info.driver;
			}

			return "";
		}

		/// <summary>
		/// Exact, case-sensitive match on the Name attribute; the first match wins and null means
		/// no such domain.
		/// </summary>
		public static csiDomainInfo findDomain(string name)
		{
			foreach (csiDomainInfo d in DomainsInfo) {
				if (d.name.Equals(name))
					return d;
			}

			return null;
		}

		public static csiComponent findActiveDomain(string filename)
		{
			// Matches getActiveFileName(0) with an exact string comparison, so the same file
			// written with different casing or as a relative path is not found.
			foreach (csiComponent c in Domains) {
				if (c.getActiveFileName(0).Equals(filename))
					return c;
			}
			return null;
		}

		public static int getDomainIndex(int code)
		{
			// Returns the one-based position, or 0 when no domain has the code, so 0 serves as the
			// not-found value.
			for (int i = 1; i <= DomainsInfo.Count; i++) {
				csiDomainInfo info = DomainsInfo[i - 1];
				if (info.code == code)
					return i;
			}
			return 0;
		}

		public static string getDomainExtension(string drivername)
		{
			for (int i = 1; i <= DomainsInfo.Count; i++) {
				csiDomainInfo info = DomainsInfo[i - 1];
				// Driver names compare ignoring case under the current culture; the first match
				// wins and an unknown driver gives an empty string.
				if (info.driver.Equals(drivername, StringComparison.CurrentCultureIgnoreCase))
					return info.extension;
			}

			return "";
		}

		public static string getDomainExtension(int code)
		{
			// Lookup by code, first match wins; empty when the code is unknown.
			foreach (csiDomainInfo info in DomainsInfo) {
				if (info.code == code)
					return info.extension;
			}

			return "";
		}

		public static int getDomainApplicationCount(int code)
		{
			// Application count of the first domain with this code; 0 when the code is unknown.
			foreach (csiDomainInfo info in DomainsInfo) {
				if (info.code == code)
					return info.applications.Count;
			}

			return 0;
		}

		public static string getDomainApplicationModelName(int code, int app)
		{
			// The app parameter is one-based and hides the static app field inside these lookups.
			// An app beyond the domain's application count throws, while an unknown code returns
			// the empty default.
			foreach (csiDomainInfo info in DomainsInfo) {
				if (info.code == code)
					return info.applications[app - 1].modelName;
			}
			return "";
		}

		public static string getDomainApplicationTitle(int code, int app)
		{
			foreach (csiDomainInfo info in DomainsInfo) {
				if (info.code == code)
					return info.applications[app - 1].title;
			}
			return "";
		}

		public static string getDomainApplicationCode(int code, int app)
		{
			foreach (csiDomainInfo info in DomainsInfo) {
				if (info.code == code)
					return info.applications[app - 1].code;
			}
			return "";
		}

		public static csiApplicationInfo getDomainApplication(int code, int app)
		{
			foreach (csiDomainInfo info in DomainsInfo) {
				if (info.code == code)
					return info.applications[app - 1];
			}
			return null;
		}

		/// <summary>
		/// Substring match: the first domain whose extension occurs anywhere inside ext is chosen,
		/// so the order of DomainsInfo decides between overlapping extensions. Returns that
		/// domain's first application and throws if it has none.
		/// </summary>
		public static csiApplicationInfo getDomainApplicationByExt(string ext)
		{
			foreach (csiDomainInfo info in DomainsInfo) {
				if (ext.Contains(info.extension))
					return info.applications[0];
			}
			return null;
		}

		public static List<csiConfigObject> getDomainApplicationConfigObjs(int code, string ext, int app)
		{
			foreach (csiDomainInfo info in DomainsInfo) {
				// Needs both the code and the exact, case-sensitive extension; null when nothing
				// matches, and every caller here checks for null.
				if(info.code == code && info.extension.Equals(ext))
					return info.applications[app - 1].configObjs;
			}
			return null;
		}

		public static List<csiActionObject> getDomainApplicationStartupActions(int code, string ext, int app)
		{
			foreach (csiDomainInfo info in DomainsInfo) {
				// Same matching rule as getDomainApplicationConfigObjs, returning the startup
				// actions instead.
				if(info.code == code && info.extension.Equals(ext))
					return info.applications[app - 1].startupActions;
			}
			return null;
		}

		// notifica le domains della chiusura di una domains determinando
		// l'ampiezza di uno di esse
		public static void notifyDomains()
		{
			// Hands the one shared list to each component, so every component sees the same
			// Domains collection, itself included.
			foreach (csiComponent d in Domains) {
				d.components = Domains;
			}
		}

		public static csiComponent getDomainByFilename(string filename)
		{
			foreach (csiComponent d in Domains) {
				// Same rule as findActiveDomain; openArchivio uses it to reuse an archive already
				// open under the same name.
				if (d.getActiveFileName(0).Equals(filename))
					return d;
			}
			return null;
		}

		public static csiComponent createDomainByFile(int TypeCsiFile, bool bAddTaskList, string tArchivio)
		{
			// The absolute value of the type code selects the module; the callers here reject
			// negative codes before calling.
			csiComponent component = createDomain(Math.Abs(TypeCsiFile),bAddTaskList, tArchivio);

			// createDomain returned null: a message is shown and nothing else happens; last has
			// already been set to null by createDomain.
			if (component == null) {
				csiActionCommand.ShowMessage(null, null, "impossibile creare il modello!");
				return null;
			}

			// Default archive modes from application.xml are applied only to document components,
			// those with no archive name; archive components keep their own. LoadSharedFiles may
			// later replace them with the modes stored in the file.
			if (tArchivio.Equals("")) {
				csiArchiveInfo archive;
				// Each mode changes only when application.xml declared that archive; otherwise the
				// component keeps its own default.
				if (Archives.TryGetValue("tipologie", out archive)) {
					component.dbmTipologie = archive.mode;
				}

				if (Archives.TryGetValue("anagrafica", out archive)) {
					component.dbmAnagrafica = archive.mode;
				}

				if (Archives.TryGetValue("prezzi", out archive)) {
					component.dbmPrezzi = archive.mode;
				}
			}

			// All components share the single product description and the global debug flag.
			component.product = product;
			component.bDebugMode = debug;

			return component;
		}

		// crea un nuovo dominio utilizzando per identificarlo il tipo di documento
		public static csiComponent createDomain(int code, bool bAddTaskList, string tArchivio)
		{
			csiComponent d = null;

			// Code 0 builds a plain csiComponent bound to the archive name; any other code is
			// mapped by its csiModules name to a class selbeZa.csi<name>, created through a
			// constructor taking EdsDIR. A code with no enum member turns into its digits, the
			// type lookup returns null without throwing, and d stays null.
			csiModules module = (csiModules)code;

			if (module == 0)
				d = new csiComponent(EdsDIR, tArchivio);
			else {
				Type component = Type.GetType("selbeZa." + "csi" + module.ToString(), false);
				if (component != null)
					d = (csiComponent)Activator.CreateInstance(component, EdsDIR);
			}

			// Only a created component goes into Domains, and only when the caller asks; hidden
			// opens and archive opens pass true as well.
			if (!Equals(d, null) && bAddTaskList) {
				Domains.Add(d);
				notifyDomains();
			}
			// Assigned even when d is null, so last can become null after a failed creation.
			last = d;
			return d;
		}

		public static csiComponent getComponentAutomatic(csiModules module)
		{
			try {
				csiComponent d = null;

				// Same name mapping as createDomain, but nothing is added to Domains or stored in
				// last; any failure, an unknown type included, ends in the empty catch and returns
				// null.
				d = (csiComponent)Activator.CreateInstance(Type.GetType("selbeZa." + "csi" + module.ToString()), EdsDIR);
				if (d != null)
					return d;
			}
			catch (Exception) {
			}

			return null;
		}

		// rimuove il dominio per identificarlo in base al riferimento
		public static void removeDomain(csiComponent component)
		{
			// Removing a component that is not in the list changes nothing, yet every remaining
			// component is still handed the list again.
			Domains.Remove(component);
			notifyDomains();
		}

		// carica l'elenco dei domini disponibli
		public static void loadDomains(string FileName) 
		{
			// An empty name means the root etc\application.xml. The document is read from an
			// ApplicationDataSet root with Domains, Archives, Tools and Product children.
			XmlDocument doc = new XmlDocument();
			if (FileName.Equals(""))
				FileName = EdsDIR + "\\etc\\application.xml";

			try {
				doc.Load(FileName);
			}
			catch (Exception ex) {
				new System.ApplicationException("Impossibile caricare il file di configurazione. Contattare l'assistenza: " + ex.Message);
			}

			// Domains and archives are rebuilt from scratch on each call, but ToolsInfo is not
			// cleared, so each call appends its tools again, and product is replaced only when a
			// new Product Name is found.
			DomainsInfo.Clear();
			Archives.Clear();

			XmlNodeList nodeListDomains = doc.SelectNodes("ApplicationDataSet/Domains");
			foreach (XmlNode nodeDomains in nodeListDomains) {
			// attributi Domains
				foreach (XmlAttribute atr in nodeDomains.Attributes) {
					// With several Domains nodes, the last Name and Title read win.
					if (atr.Name == "Name") {
						mainName = atr.Value;
					}
					else if (atr.Name == "Title") {
						mainTitle = atr.Value;
					}
				}
				// figli nodi domini
				foreach (XmlNode nodeDomain in nodeDomains.ChildNodes) {
					// domini
					if (nodeDomain.Name == "DomainItem") {
						// Defaults for each DomainItem: code 0, empty name and driver, extension
						// csi.
						csiDomainInfo domain = null;
						int code = 0;
						string name = "";
						string driver = "";
						string extension = "csi";
						// attributi dominio
						foreach (XmlAttribute atr in nodeDomain.Attributes) {
							if (atr.Name == "Name")
								name = atr.Value;
							else if (atr.Name == "Code") {
								// Convert.ToInt16 throws FormatException or OverflowException on a
								// non-numeric or out-of-range Code, and nothing here catches it.
								code = Convert.ToInt16(atr.Value);
							}
							else if (atr.Name == "Driver") {
								driver = atr.Value;
							}
							else if (atr.Name == "Extension") {
								extension = atr.Value;
							}
						}
						// A domain is kept when it has a positive code or a name; the same test
						// guards the applications below, so domain is never null when an
						// application is added to it.
						if (code > 0 | (! name.Equals(""))) {
							domain = new csiDomainInfo(name, code, driver, extension);
							DomainsInfo.Add(domain);
						}

						foreach (XmlNode nodeApplication in nodeDomain.ChildNodes) {
							// applicazione
							if (nodeApplication.Name == "ApplicationItem") {
								string title = "";
								string modelName = "";
								string code_app = "";
								string name_app = "";
								string mainObject = "";

								// attributi dell'applicazone
								foreach (XmlAttribute atr in nodeApplication.Attributes) {
									if (atr.Name == "Title")
										title = atr.Value;
									else if (atr.Name == "ModelName")
										modelName = atr.Value;
									else if (atr.Name == "AppCode")
										code_app = atr.Value;
									else if (atr.Name == "AppName")
										name_app = atr.Value;
									else if (atr.Name == "MainObject")
										mainObject = atr.Value;
								}

								// Repeats the domain test, so application items of a skipped
								// domain are ignored.
								if (code > 0 | (! name.Equals(""))) {
									csiApplicationInfo applicationInfo = new csiApplicationInfo(title, modelName, code_app, name_app);
									// mainObject is overwritten only when the attribute is
									// present; otherwise csiApplicationInfo keeps its own default.
									if (! mainObject.Equals(""))
										applicationInfo.mainObject = mainObject;

									// tipologie, anagrafiche registrate
									foreach (XmlNode nodeItem in nodeApplication.ChildNodes) {
										// azione
										if (nodeItem.Name.Equals("RegisterObj")) {
											// Each flag comes from Convert.ToBoolean, which
											// accepts True or False in any casing and throws
											// FormatException on other text.
											csiConfigObject configObj = new csiConfigObject();
											foreach (XmlAttribute atr in nodeItem.Attributes) {
												if (atr.Name == "typename") {
													configObj.typename = atr.Value;
												}
												else if (atr.Name == "checkSingle") {
													configObj.bCheckSingle = Convert.ToBoolean(atr.Value);
												}
												else if (atr.Name == "style") {
													configObj.bStile = Convert.ToBoolean(atr.Value);
												}
												else if (atr.Name == "styleUpdate") {
													configObj.bStileUpdate = Convert.ToBoolean(atr.Value);
												}
												else if (atr.Name == "label") {
													configObj.bEtichetta = Convert.ToBoolean(atr.Value);
												}
												else if (atr.Name == "theme") {
													configObj.bTema = Convert.ToBoolean(atr.Value);
												}
												else if (atr.Name == "compute") {
													configObj.bComputo = Convert.ToBoolean(atr.Value);
												}
												else if (atr.Name == "explore") {
													configObj.bExplore = Convert.ToBoolean(atr.Value);
												}
											}

											// A RegisterObj without typename is dropped together
											// with its AccessObj children.
											if (! configObj.typename.Equals("")) {
												// accesslist
												foreach (XmlNode nodeChild in nodeItem.ChildNodes) {
													// azione
													if (nodeChild.Name.Equals("AccessObj")) {
														// Access entries start with every permission true;
														// the XML can only change DrawNew, DrawShow and
														// ShowChildreen, and entries without typename are
														// dropped.
														csiObjectAccess objectAccess = new csiObjectAccess(0, true, true, true, true, true, true, true, true);
														foreach (XmlAttribute atr in nodeChild.Attributes) {
															if (atr.Name == "typename")
																objectAccess.typename = atr.Value;
															else if (atr.Name == "DrawNew")
																objectAccess.bDrawNew = Convert.ToBoolean(atr.Value);
															else if (atr.Name == "DrawShow")
																objectAccess.bDrawShow = Convert.ToBoolean(atr.Value);
															else if (atr.Name == "ShowChildreen")
																objectAccess.bShowChildreen = Convert.ToBoolean(atr.Value);
														}

														if (! objectAccess.typename.Equals(""))
															configObj.accesslist.Add(objectAccess);
													}
												}

												applicationInfo.configObjs.Add(configObj);
											}
										}
										else if (nodeItem.Name.Equals("ActionObj")) {
											// ActionObj items become startup actions, which
											// OpenCsiComponent runs in document order after a file
											// opens; action is parsed as a short and throws on
											// non-numeric text.
											csiActionObject actionObj = new csiActionObject();
											foreach (XmlAttribute atr in nodeItem.Attributes) {
												if (atr.Name == "typename") {
													actionObj.typename = atr.Value;
												}
												else if (atr.Name == "action") {
													actionObj.action = Convert.ToInt16(atr.Value);
												}
											}
											if (! actionObj.typename.Equals(""))
												applicationInfo.startupActions.Add(actionObj);
										}
									}
									domain.applications.Add(applicationInfo);
								}
							}
						}
					}
				}
			}

			// Archive defaults: the Name attribute sets a standard file name and mode, and File or
			// Mode override them only when they come after Name in the element, because reading
			// Name resets both. Example: File="x.tip" Name="tipologie" ends with tipologie.tip.
			// Names not listed keep whatever File and Mode gave, starting from mode ie and an
			// empty file name.
			XmlNodeList nodeListArchives = doc.SelectNodes("ApplicationDataSet/Archives");
			foreach (XmlNode nodeArchives in nodeListArchives) {
				// figli nodi archivi
				foreach (XmlNode nodeArchive in nodeArchives.ChildNodes) {
					if (nodeArchive.Name == "ArchiveItem") {
						string name = "";
						string filename = "";
						string mode = "ie";
						foreach (XmlAttribute atr in nodeArchive.Attributes) {
							if (atr.Name == "Name") {
								name = atr.Value;
								if (name.Equals("tipologie")) {
									filename = "tipologie.tip";
									mode = "ie";
								}
								else if (name.Equals("tipibase")) {
									filename = "base.btip";
									mode = "ie";
								}
								else if (name.Equals("comuni")) {
									filename = "comuni.comuni";
									mode = "e";
								}
								else if (name.Equals("anagrafica")) {
									filename = "anagrafica.ana";
									mode = "ie";
								}
								else if (name.Equals("prezzi")) {
									filename = "prezzi.prz";
									mode = "ie";
								}
								else if (name.Equals("sicurezza")) {
									filename = "sicurezza.sic";
									mode = "e";
								} else if (name.Equals("manutenzione")) {
									filename = "manutenzione.man";
									mode = "e";
								} else if (name.Equals("riferimenti")) {
									filename = "riferimenti.rif";
									mode = "ie";
								}
							}
							else if (atr.Name == "File") {
								filename = atr.Value;
							}
							else if (atr.Name == "Mode") {
								mode = atr.Value;
							}
						}

						// Items without a name are skipped. Mode text becomes a number: "i" is 1,
						// "e" is 2, and anything else, the default "ie" included, is 0.
						if (! name.Equals("")) {
							int m = 0;
							if (mode.Equals("i")) {
								m = 1;
							}
							else if (mode.Equals("e")) {
								m = 2;
							}
							Archives.Add(name, new csiArchiveInfo(name, filename, m));
						}
					}
				}
			}

			XmlNodeList nodeListTools = doc.SelectNodes("ApplicationDataSet/Tools");
			foreach (XmlNode nodeTools in nodeListTools) {
				// tools
				foreach (XmlNode nodeXml in nodeTools.ChildNodes) {
					// A tool needs both Title and FileName and an existing file under EdsDIR\bin;
					// Password and Update are true only for SI in any casing.
					if (nodeXml.Name.Equals("ToolItem")) {
						string title = "";
						string filename = "";
						string open = "";
						string param = "";
						bool bPassword = false;
						bool bUpdate = false;
						foreach (XmlAttribute atr in nodeXml.Attributes) {
							if (atr.Name.Equals("Title")) {
								title = atr.Value;
							}
							else if (atr.Name.Equals("FileName")) {
								filename = atr.Value;
							}
							else if (atr.Name.Equals("Open")) {
								open = atr.Value;
							}
							else if (atr.Name.Equals("Parameters")) {
								param = atr.Value;
							}
							else if (atr.Name.Equals("Password")) {
								if (atr.Value.ToUpper().Equals("SI"))
									bPassword = true;
							}
							else if (atr.Name.Equals("Update")) {
								if (atr.Value.ToUpper().Equals("SI"))
									bUpdate = true;
							}
						}

						if((! title.Equals("")) && (! filename.Equals(""))) {
							if(File.Exists(EdsDIR + "\\bin\\" + filename))
								ToolsInfo.Add(new csiToolInfo(title, filename, open, param, bPassword, bUpdate));
						}
					}
				}
			}

			// Only the first Product node is read. The Limits child is kept as raw inner XML, and
			// its UrlUpdate attribute becomes the update address.
			XmlNodeList nodeListProduct = doc.SelectNodes("ApplicationDataSet/Product");
			if (! Equals(nodeListProduct, null) && nodeListProduct.Count > 0) {
				string name = "";
				string url = "";
				string urlHelp = "";
				string urlTutorial = "";
				string limits = "";
				string urlUpdate = "";
				foreach (XmlAttribute atr in nodeListProduct[0].Attributes) {
					if (atr.Name == "Name") {
						name = atr.Value;
					}
					else if (atr.Name == "Url") {
						url = atr.Value;
					}
					else if (atr.Name == "UrlHelp") {
						urlHelp = atr.Value;
					}
					else if (atr.Name == "UrlTutorial") {
						urlTutorial = atr.Value;
					}
				}
				foreach (XmlNode nodeXml in nodeListProduct[0].ChildNodes) {
					if (nodeXml.Name.Equals("Limits")) {
						limits = nodeXml.InnerXml;
						foreach (XmlAttribute atr in nodeXml.Attributes) {
							if (atr.Name == "UrlUpdate") {
								urlUpdate = atr.Value;
							}
						}
					}
				}

				// product is replaced only when Name is given; otherwise the earlier product
				// stays.
				if (! name.Equals("")) {
					// $INSTALLDIR in the help address is replaced by the install root, so help can
					// point at files of the local install.
					if (! urlHelp.Equals(""))
						urlHelp = urlHelp.Replace("$INSTALLDIR", EdsDIR);
					product = new csiProductInfo(name, url, urlHelp, urlTutorial, limits, urlUpdate);
				}
			}
		}

		// metodi di supporto rapido
		public static void RemoveDomain(csiComponent component)
		{
			// Same as removeDomain.
			removeDomain(component);
		}

		public static bool isEI()
		{
			// The product is told apart only by app.getCode(); isEI, isSS and isAM compare it with
			// 120, 121 and 122.
			return app.getCode() == 120;
		}

		public static bool isSS()
		{
			return app.getCode() == 121;
		}

		public static bool isAM()
		{
			return app.getCode() == 122;
		}

		/// <summary>
		/// Self-test: for each enabled domain, except the listed data and map extensions, that has
		/// a marker file test\&lt;ext&gt;.test, the module's default model is copied to a temporary
		/// file with the domain's extension, opened hidden as a new document, and its testStandard
		/// report appended under a ----- &lt;EXT&gt; header. The report replaces test\log.txt. The
		/// opened components are registered in Domains and remain there.
		/// </summary>
		public static void execTest()
		{
			string output = "";
			string outputPath = EdsDIR + "\\test\\log.txt";

			for (int i = 1; i <= DomainsInfo.Count; i++) {
				csiDomainInfo info = DomainsInfo[i - 1];
				if(!info.extension.Equals("mapps") && 
					!info.extension.Equals("edi") && 
					!info.extension.Equals("piano") && 
					!info.extension.Equals("terrain") && 
					!info.extension.Equals("ana") && 
					!info.extension.Equals("tip") && 
					!info.extension.Equals("btip") && 
					!info.extension.Equals("prz") && 
					app.getDomainEnabled(info.extension) && 
					File.Exists(EdsDIR + "\\test\\" + info.extension + ".test")) {

					// The model folder comes from the domain's first application code; a missing
					// default model makes File.Copy throw and ends the whole test.
					string pathEx = EdsDIR + "\\modules\\" + info.applications[0].code + "\\models\\" + "default." + info.extension;
					// Path.GetTempFileName creates an empty .tmp file; the copy goes to the same
					// name with the domain's extension instead.
					string pathTemp = Path.ChangeExtension(Path.GetTempFileName(), info.extension);
					File.Copy(pathEx, pathTemp, true);

					csiComponent component = OpenCsiComponent(null, pathTemp, true, true);
					if (component != null) {
						// Header example: a domain with extension fgn gives a line "----- FGN"
						// before its report.
						output += "----- " + info.extension.ToUpper() + "\r\n";
						output += component.testStandard();
					}
				}
			}

			File.WriteAllText(outputPath, output);
		}

		/// <summary>
		/// The name is chosen in order: the mono application name, then the mono domain name, then
		/// a fixed product name. isMonoApplication throws when no domain is loaded.
		/// </summary>
		public static string getAppName()
		{
			if (isMonoApplication()) {
				return getMonoApplicationName();
			}
			else if (isMonoDomain()) {
				return getMonoDomainName();
			}
			return "EvnoVo.NET";
		}

		public static string getApplicationTitle()
		{
			// Example: Name A and Title B give A-B; an empty title gives just A.
			if (! mainTitle.Equals(""))
				return (mainName +"-" + mainTitle);
			return mainName;
		}

		/// <summary>
		/// True when every domain has exactly one application and all share the first domain's
		/// code. It also writes each visited domain's code into app.code, so after a true result
		/// app.code holds that shared code, and after false it holds the last code written before
		/// the mismatch. A domain with no applications makes applications[0] throw.
		/// </summary>
		public static bool isMonoApplication()
		{
			// verifica il tipo di installazione
			if (DomainsInfo.Count == 0)
				throw new Exception("Non è presente nessun dominio! Contattare l'assistenza");

			string code = DomainsInfo[0].applications[0].code;
			foreach (csiDomainInfo d in DomainsInfo) {
				if (d.applications.Count > 1)
					return false;
				if (!d.applications[0].code.Equals(code))
					return false;
				if (app != null) {
					app.code = d.applications[0].code;
				}
			}

			return true;
		}

		/// <summary>
		/// No checks: reads the first domain's first application, and OpenCsiComponent also uses it
		/// for multi-application installs.
		/// </summary>
		public static string getMonoApplicationCode()
		{
			return DomainsInfo[0].applications[0].code;
		}	

		public static string getMonoApplicationName()
		{
			// Empty when the install has several applications.
			if (isMonoApplication())
				return DomainsInfo[0].applications[0].name;
			return "";
		}

		public static string getMonoApplicationTitle()
		{
			if (isMonoApplication())
				return DomainsInfo[0].applications[0].title;
			return "";
		}

		/// <summary>
		/// Throws when the install is mono application but app.appClass is null, naming the
		/// expected application code; returns null for other installs.
		/// </summary>
		public static csiVersionInfo getMonoApplicationVersionInfo()
		{
			if (isMonoApplication()) {
				if(!Equals(app.appClass, null))
					return new csiVersionInfo(app.getCode(), app.getVersion());
				else
					throw new Exception("impossibile creare l'applicazione " + DomainsInfo[0].applications[0].code);
			}

			return null;
		}	

		/// <summary>
		/// Both indexes are one-based: (1, 1) is the first application of the first domain.
		/// </summary>
		public static string getMultiApplicationCode(int domain, int app)
		{
			return DomainsInfo[domain - 1].applications[app - 1].code;
		}

		public static string getMultiApplicationName(int domain, int app)
		{
			return DomainsInfo[domain - 1].applications[app - 1].name;
		}

		public static string getMultiApplicationTitle(int domain, int app)
		{
			return DomainsInfo[domain - 1].applications[app - 1].title;
		}

		public static csiComponent openArchivio(string tipo)
		{
			csiComponent c = null;

			// The archive path can be overridden by the Archivi.<tipo> setting; otherwise
			// getArchivioPath supplies the default.
			string filename = csiConfig.getValue("Archivi." + tipo, getArchivioPath(tipo));

			// Only an existing file whose type code is 0 is opened as an archive; anything else
			// returns null. An archive already open under the same file name is reused, not
			// reloaded.
			if (File.Exists(filename) && 0 == csiComponent.getTypeCsiFile(filename)) {
				c = getDomainByFilename(filename);
				if (c == null) {
					// Creates a plain component registered in Domains and named after the archive,
					// then wires it like a document: image, command handlers and an edsApp
					// sub-component.
					c = createDomain(0, true, tipo);
					if (c != null) {
						c.setRootImage(114);
						c.handleCommand = handleCommand;
						c.handleCommandCAD = handleCommandCAD;
						c.handleCommandGIS = handleCommandGIS;
						c.handleCommandBridge = handleCommandBridge;
						c.handleCommandBIM = handleCommandBIM;

						c.subComponents.Add(new edsApp(c));
						// i tipi dell'archivio: quelli che application.xml registra per l'estensione del file
						List<csiConfigObject> configObjs = getDomainApplicationConfigObjs(0, Path.GetExtension(filename).TrimStart('.'), 1);
						if (!Equals(configObjs, null))
							foreach (csiConfigObject configObj in configObjs)
								c.registerObject(configObj.typename, false);
						c.registerObjects();
						c.createDataSet();
						// The archive's tree section is Archivio.Library.<tipo> from etc\tree.xml,
						// loaded before the data.
						c.LoadXMLIni(getFileNameXMLIni(null), "Archivio.Library." + tipo, "");
						// Only EvaluateException is caught; any other load failure propagates to
						// the caller, and the component stays in Domains either way.
						try {
							c.Load(filename);
						}
						catch (System.Data.EvaluateException ex) {
							csiActionCommand.ShowMessage(null, null, "Impossibile leggere il file: " + ex.Message);
						}
					}
				}
			}

			return c;
		}

		public static csiComponent OpenArchivioComponent(string filename, string tipo)
		{
			csiComponent c = null;

			// A negative type code marks an invalid file; the message uses last as owner.
			int TypeCsiFile = csiComponent.getTypeCsiFile(filename);
			if(TypeCsiFile < 0) {
				csiActionCommand.ShowMessage(last, last, "Il file non è valido");
				return c;
			}

			// Registered in Domains with the default archive modes, since no archive name is
			// passed.
			c = createDomainByFile(TypeCsiFile, true, "");
			if (Equals(c, null))
				return c;

			// On a load error the message is shown and the half-loaded component is still
			// returned, skipping views and tree.
			try {
				c.Load(filename, false);
			}
			catch (System.Data.EvaluateException ex) {
				csiActionCommand aCom = new csiActionCommand(c, last);
				aCom.ShowError("Impossibile leggere il file: " + ex.Message);
				return c;
			}
			catch (Exception ex) {
				csiActionCommand aCom = new csiActionCommand(c, last);
				aCom.ShowError("Impossibile leggere il file: " + ex.Message);
				return c;
			}

			// estensione
			string extension = Path.GetExtension(filename);

			// Views come from etc\tree.xml, since no component is passed to getFileNameXMLIni.
			c.LoadViews(getFileNameXMLIni(null));

			// dichiara struttura ad albero e in funzione dell'edizione carica quella specifica
            c.LoadXMLIni(getFileNameXMLIni(null), "Archivio.Library." + tipo, extension);

			csiActionCommand.ShowTreeView(c, last, c.getActiveFileName(1));
			// App name and author are set after loading, the author from the Document.Author
			// setting.
			c.AppName = getAppName();
			c.DocumentAuthor = csiConfig.getValue("Document.Author", "");

			return c;
		}

		public static csiComponent NewCsiComponent(string domainName)
		{
			csiDomainInfo info = findDomain(domainName);
			if (info != null) {
				try {
					// Any exception while creating is reported, and null is returned.
					return CreateNewComponent(info);
				}
				catch (Exception ex) {
					csiActionCommand.ShowMessage(last, last, "Impossibile creare il componente: " + ex.Message);
				}
			}

			return null;
		}

		public static csiComponent CreateNewComponent(csiDomainInfo domainInfo)
		{
			string sTitolo = "Salva componente";
			// The save dialog filter shows only the domain's own extension; whatever path the
			// dialog returns is passed on, and an empty one makes the overload return null.
			string sFiltro = "Documento " + domainInfo.name + "|*." + domainInfo.extension;
			string tExt = domainInfo.extension;

			string sCmd = csiActionCommand.SaveFileDialog(last, mainForm, sTitolo, sFiltro);

			return CreateNewComponent(domainInfo, sCmd, true);
		}

		public static csiComponent CreateNewComponent(csiDomainInfo domainInfo, string fileName, bool bStartWorkflow)
		{
			// An empty file name means nothing to create, and null is returned.
			if (fileName != "") {
				string ext = domainInfo.extension;
				string fileCache = "";
				// Both branches build the same path: default.<ext> in the models folder of the
				// domain's first application under modules.
				if (isMonoApplication()) {
					fileCache = EdsDIR + "\\modules\\" + domainInfo.applications[0].code + "\\models\\" + "default." + ext;
				} else {
					fileCache = EdsDIR + "\\modules\\" + domainInfo.applications[0].code + "\\models\\" + "default." + ext;
				}

				File.Copy(fileCache, fileName, true);
				if (File.Exists(fileName + ".default"))
					File.Delete(fileName + ".default");
				if (File.Exists(fileCache + ".default"))
					File.Copy(fileCache + ".default", fileName + ".default", true);

				// Opened visible as a new document; startWorkflow runs only when the open
				// succeeded and the caller asked for it.
				csiComponent component = OpenCsiComponent(mainForm, fileName, true, false);
				if (! Equals(component, null) && bStartWorkflow)
					component.startWorkflow();

				return component;
			}
			return null;
		}

		public static bool checkSubComponent(ISubComponent[] subComponents)
		{
			// True as soon as one entry is non-null; an empty or all-null array gives false.
			foreach (ISubComponent c in subComponents) {
				if (!Equals(c, null))
					return true;
			}
			return false;
		}

		// revisione feb/2015
		public static csiComponent OpenCsiComponent(object sender, string filename, bool bNew, bool bHide)
		{
			// Rejects empty names and missing files with a message owned by cmpResources, which is
			// still null while loadMenu is opening standard.mapps.
			if (string.IsNullOrEmpty(filename) || ! File.Exists(filename)) {
				csiActionCommand.ShowMessage(cmpResources, mainForm, "Impossibile caricare il file: " + filename);
				return null;
			}

			csiComponent c = null;

			// tipo dal nome
			int code = csiComponent.getTypeCsiFile(filename);
			// getTypeCsiFile gives the file's type code; a negative value is invalid, and a code
			// whose domain has no driver is refused too.
			if(code < 0) {
				csiActionCommand.ShowMessage(cmpResources, mainForm, "Il file non è valido");
				return null;
			}
			else if (getDomainDriver(Math.Abs(code)).Equals("")) {
				csiActionCommand.ShowMessage(cmpResources, mainForm, "Impossibile caricare il file: " + filename);
				return null;
			}

			// estensione
			string extension = Path.GetExtension(filename);

			// The extension without its dot decides whether the domain is enabled: .fgn gives fgn.
			// A file with no extension makes Substring(1) throw ArgumentOutOfRangeException. A
			// disabled domain returns null without any message.
			bool bEnabled = app.getDomainEnabled(extension.Substring(1));
			if(!bEnabled)
				if (test)
					if (app.getDomainTest(extension.Substring(1)))
						bEnabled = true;
			if (! bEnabled) {
				return null;
			}

			// configura azioni al caricamento del file in base alle applicazioni disponibili e all'estensione
			List<csiConfigObject> configObjs = getDomainApplicationConfigObjs(code, extension.Substring(1), 1);

            // The new component is registered in Domains at once, before anything is loaded.
            c = createDomainByFile(code, true, "");
            if (c != null) {
                // assegna il file di cui e' proprietario
                // prima del caricamento
                c.FileName = filename;

                // transmetti riferimenti per gestire l'esecuzione dei comandi
                c.handleCommand = handleCommand;
                c.handleCommandCAD = handleCommandCAD;
                c.handleCommandGIS = handleCommandGIS;
                c.handleCommandBridge = handleCommandBridge;
                c.handleCommandBIM = handleCommandBIM;

                // Without a main handler, the console command manager handles commands for this
                // component.
                if (Equals(handleCommand, null))
                    c.handleCommand = new csiComponent.handleCommandFunction(csiConsoleCommandManager.handleCommand);

                // Every opened component gets an edsApp sub-component before its types are
                // registered.
                c.subComponents.Add(new edsApp(c));

                // Types are registered in two passes: names the component already knows get their
                // id now and unknown names are registered; after registerObjects builds them,
                // names still at id 0 are looked up again. An id of 0 means the type is still
                // unknown, and the entry is ignored later.
                if (!Equals(configObjs, null)) {
                    foreach (csiConfigObject configObj in configObjs) {
                        configObj.ot_type = c.getCsiTypeByName(configObj.typename);
                        if (configObj.ot_type == 0)
                            c.registerObject(configObj.typename, false);
                    }
                }

                c.registerObjects();

                // controlla/assegna i tipi
                if (!Equals(configObjs, null)) {
                    foreach (csiConfigObject configObj in configObjs) {
                        if (configObj.ot_type == 0)
                            configObj.ot_type = c.getCsiTypeByName(configObj.typename);
                    }
                }

                // controlla/assegna i tipi agli acessi
                if (! Equals(configObjs, null)) {
                    // For each access entry the target type is resolved and, if the component has
                    // an access list for it, a copy of the entry is relabelled with the owning
                    // config object's name and id before being checked against that list;
                    // checkAccessList then receives the target type id.
                    foreach (csiConfigObject configObj in configObjs) {
                        if (configObj.accesslist.Count > 0) {
                            foreach (csiObjectAccess configObjAccess in configObj.accesslist) {
                                configObjAccess.ot_type = c.getCsiTypeByName(configObjAccess.typename);
                                List<csiObjectAccess> access = c.getAccessList(configObjAccess.ot_type);
                                if (!Equals(access, null)) {
                                    // A copy is used so the entry parsed from application.xml
                                    // keeps its own type name and id for later opens.
                                    csiObjectAccess _configObjAccess = new csiObjectAccess(configObjAccess);
                                    _configObjAccess.typename = configObj.typename;
                                    _configObjAccess.ot_type = configObj.ot_type;
                                    int ot_type = configObjAccess.ot_type;
                                    c.checkObjectAccessList(access, _configObjAccess);
                                    c.checkAccessList(ot_type, access);
                                }
                            }
                        }
                    }
                }

                // Only resolved types are stored, keyed by their id, so the component can find the
                // config for a type.
                if (! Equals(configObjs, null)) {
                    foreach (csiConfigObject configObj in configObjs) {
                        if(configObj.ot_type > 0)
                            c.csiConfigObjects.Add(configObj.ot_type, configObj);
                    }
                }
            }

			// Creation failed; createDomainByFile has already shown a message.
			if (c == null) {
				return null;
			}

			// test is pushed into both the component and app, so app.bTest follows the most
			// recently opened file.
			c.app = app;
			c.bTesting = test;
			app.bTest = test;

			// inizializza gli archivi finestra modale
			if(! bHide) {
				try {
					c.cmpComuni = openArchivio("comuni");
				}
				catch(System.Data.EvaluateException) {}
				try {
					LoadSharedFiles(c);
				}
				catch(System.Data.EvaluateException) {}
			}

			try {
				// tipibase is opened for hidden opens as well.
				c.cmpTipiBase = openArchivio("tipibase");
			}
			catch(System.Data.EvaluateException) {}

			// prima fase
			try {
				// bNew is passed to Load. On any exception the error is shown and the partly built
				// component is returned, still in Domains, without views, startup actions or an
				// update of last.
				c.Load(filename, bNew);
			}
			catch (System.Data.EvaluateException ex) {
				csiActionCommand aCom = new csiActionCommand(c, mainForm);
				aCom.ShowError("Impossibile leggere il file: " + ex.Message);
				return c;
			}
			catch (Exception ex) {
				csiActionCommand aCom = new csiActionCommand(c, mainForm);
				aCom.ShowError("Impossibile leggere il file: " + ex.Message);
				return c;
			}

			// seconda fase
			try {
				// Second round after the file is read, so archive references stored in the file
				// are honoured; for visible opens this is the second call.
				LoadSharedFiles(c);
			}
			catch(System.Data.EvaluateException) {}

			// controlla il singolo elemento dopo che il documento è completo
			if(! Equals(configObjs, null)) {
				// After loading, types flagged checkSingle get checkSingleObj.
				foreach (csiConfigObject configObj in configObjs) {
					if(configObj.ot_type > 0) {
						if(configObj.bCheckSingle)
							c.checkSingleObj(configObj.ot_type);
					}
				}
			}

			// dichiara struttura ad albero e in funzione dell'edizione carica quella specifica
			string tree = EdsDIR + "\\modules\\" + c.app.code + "\\etc\\tree.xml";

			try
			{
				// Mono installs read the module's tree.xml; others use the component's own ini.
				// Any failure shows a message and returns null, leaving the component in Domains.
				if(isMonoApplication()|| isMonoDomain()) {
					c.LoadViews(tree);
				} else {
					c.LoadViews(c.getFileNameXMLIni());
				}
			}
			catch (Exception)
			{
				csiActionCommand.ShowMessage(c, null, "Configurazione errata. Contattare l'assistenza");
				return null;
			}

			// Tree section: a mono application with several views uses <app name>.<driver><ext>,
			// and since ext keeps its dot, app X, driver Y and .z give X.Y.z. A mono domain with
			// several views loads no section. Every other case uses the first application's code
			// in place of the name.
			int numViews = c.getTreeViewsCount();
			if (isMonoApplication() && numViews > 1) {
				string section = getMonoApplicationName() + "." + c.getDriverName();
				section = section + extension;
				c.LoadXMLIni(tree, section, extension);
			}
			else if (isMonoDomain() && numViews > 1) 
			{
				
			}
			else {
				string section = getMonoApplicationCode() + "." + c.getDriverName();
				section = section + extension;
				c.LoadXMLIni(tree, section, extension);
			}

			// visualizza albero dopo l'operazione di caricamento del file
			if(! bHide) {
				csiActionCommand.ShowTreeView(c, mainForm, c.getActiveFileName(1));
			}
			c.AppName = getAppName();
			c.DocumentAuthor = csiConfig.getValue("Document.Author", "");

			// inizializza finestre in base alle preferenze e al modello dei file
			if(! bHide) {
				// Previously open views are restored only for visible opens with the SaveViews
				// setting on.
				if(csiConfig.getValue("SaveViews", false)) {
					c.loadOpenViews();
				}
			}

			// azioni a seguire all'apertura del file
			List<csiActionObject> startupAction = getDomainApplicationStartupActions(code, extension.Substring(1), 1);
			if(! Equals(startupAction, null)) {
				foreach (csiActionObject actionObject in startupAction) {
					actionObject.run(c);
				}
			}

			// Reached only on full success: app is told the model extension and last now points at
			// this component.
			app.onOpen(c.getModelExt());
			last = c;

			return c;
		}

		// revisione feb/2015
		private static void LoadSharedFiles(csiComponent component)
		{
			// Opens the external archives named in the component's file info. An empty path uses
			// the shared archive through openArchivio; a given path is opened hidden with
			// OpenCsiComponent, which may recurse into that file's own archives. Territorio opens
			// only when a path is set. Finally the dbm modes are read from the file info,
			// replacing those createDomainByFile copied from Archives. Without file info nothing
			// changes.
			csiFileInfo info = component.getFileInfo();
			if (info != null) {
				if (info.isTipologieExternal()) {
					if (info.tipologie.Equals(""))
						component.cmpTipologie = openArchivio("tipologie");
					else
						component.cmpTipologie = OpenCsiComponent(null, info.tipologie, false, true);
				}
				if (info.isAnagraficaExternal()) {
					if (info.anagrafica.Equals(""))
						component.cmpAnagrafica = openArchivio("anagrafica");
					else
						component.cmpAnagrafica = OpenCsiComponent(null, info.anagrafica, false, true);
				}
				if(info.isPrezziExternal()) {
					if (info.prezzi.Equals(""))
						component.cmpPrezzi = openArchivio("prezzi");
					else
						component.cmpPrezzi = OpenCsiComponent(null, info.prezzi, false, true);
				}
				if(info.isTerritorioExternal() && ! info.territorio.Equals("")) {
						component.cmpTerritorio = OpenCsiComponent(null, info.territorio, false, true);
				}

				// aggiorna gli indicatori
				component.dbmAnagrafica = info.getDbmMode("anagrafica");
				component.dbmTipologie = info.getDbmMode("tipologie");
				component.dbmPrezzi = info.getDbmMode("prezzi");
			}
		}

		/// <summary>
		/// Bare file names resolve into the shared folder: with the loadDomains defaults, tipologie
		/// maps to EdsDIR\shared\tipologie.tip. A name that includes a folder is returned as
		/// written, and an unknown tipo gives an empty string.
		/// </summary>
		public static string getArchivioPath(string tipo)
		{
			csiArchiveInfo info = null;
			if (Archives.TryGetValue(tipo, out info)) {
				if (Path.GetDirectoryName(info.filename).Equals("")) {
					return getSharedPath() + "\\" + info.filename;
				}
				return info.filename;
			}

			return "";
		}

		// alias
		public static string GetArchivioPath(string tipo)
		{
			return getArchivioPath(tipo);
		}

		// costruisce tutti i possibili menus utilizzabili nell'applicazione
		public static edsMenu loadMenu()
		{
			// Rebuilds every menu from scratch and replaces the static menu. Tags are the command
			// strings dispatched elsewhere, and "0" marks a container of sub-items. Resource
			// entries use mode|argument tags read by executeTool, while linkHelp and
			// Component.open items carry their target as a trailing argument. Each call also
			// reopens standard.mapps.
			menu = new edsMenu();
			// menu principale
			menu.mnuMain = new csiMenu("Generale", "0", csiComponent.getImage("exit16"), csiComponent.getImage("exit32"));
			menu.mnuMain.items.Add(new csiMenu("Nuovo", "NewModel", csiComponent.getImage("new16"), csiComponent.getImage("new32")));
			menu.mnuMain.items.Add(new csiMenu("Apri", "OpenModel", csiComponent.getImage("open16"), csiComponent.getImage("open32")));
			menu.mnuMain.items.Add(new csiMenu("Progetti recenti", "OpenRecently", csiComponent.getImage("recent16"), csiComponent.getImage("recent32")));
			menu.mnuMain.items.Add(new csiMenu("Esci", "Exit", csiComponent.getImage("exit16"), csiComponent.getImage("exit32")));

			// menu archivi
			menu.mnuMainArchivi = new csiMenu("Apri Archivio", "0", csiComponent.getImage("typologies16"), csiComponent.getImage("typologies32"));
			menu.mnuMainArchivi.items.Add(new csiMenu("Comuni", "ArchivioComuni", csiComponent.getImage("comuni16"), csiComponent.getImage("comuni32")));
			menu.mnuMainArchivi.items.Add(new csiMenu("Tipi", "ArchivioTipi", csiComponent.getImage("types16"), csiComponent.getImage("types32")));
			menu.mnuMainArchivi.items.Add(new csiMenu("Tipologie", "ArchivioTipologie", csiComponent.getImage("typologies16"), csiComponent.getImage("typologies32")));
			menu.mnuMainArchivi.items.Add(new csiMenu("Anagrafica", "ArchivioAnagrafica", csiComponent.getImage("anagrafica16"), csiComponent.getImage("anagrafica32")));
			menu.mnuMainArchivi.items.Add(new csiMenu("Prezzi", "ArchivioPrezzi", csiComponent.getImage("price16"), csiComponent.getImage("price32")));

			// menu visualizza
			menu.mnuMainView = new csiMenu("Visualizza", "0");
			menu.mnuMainView.items.Add(new csiMenu("Sovrapponi", "Overlapped"));
			menu.mnuMainView.items.Add(new csiMenu("Affianca Orizzontalmente", "Tiled"));

			// menu servizio
			menu.mnuMainService = new csiMenu("Servizio", "0", csiComponent.getImage("options16"), csiComponent.getImage("options32"));
			menu.mnuMainService.items.Add(new csiMenu("Attivazione", "SelectActivation", csiComponent.getImage("activation16"), csiComponent.getImage("activation32")));
			menu.mnuMainService.items.Add(new csiMenu("Configurazione", "Configure", csiComponent.getImage("configure16"), csiComponent.getImage("configure32")));
			menu.mnuMainService.items.Add(new csiMenu("Opzioni", "Options", csiComponent.getImage("options16"), csiComponent.getImage("options32")));
			// The install folder entries form one submenu added as a single item of the service
			// menu.
			csiMenu installDirMenu = new csiMenu("Cartelle di installazione", "0", csiComponent.getImage("openfind16"), csiComponent.getImage("openfind32"));
			installDirMenu.items.Add(new csiMenu("Blocchi cad", "Install.DirBlocks", csiComponent.getImage("_160"), csiComponent.getImage("_160l")));
			installDirMenu.items.Add(new csiMenu("Tipologie", "Install.DirTipologie", csiComponent.getImage("typologies16"), csiComponent.getImage("typologies32")));
			installDirMenu.items.Add(new csiMenu("Immagini mappa", "Install.DirMapImages", csiComponent.getImage("globe16"), csiComponent.getImage("globe32")));
			installDirMenu.items.Add(new csiMenu("Esempi", "Install.DirExamples", csiComponent.getImage("_371"), csiComponent.getImage("_371l")));
			installDirMenu.items.Add(new csiMenu("Template di stampa", "Install.DirPrintTemplates", csiComponent.getImage("docx16"), csiComponent.getImage("docx32")));
			menu.mnuMainService.items.Add(installDirMenu);

			// menu ?
			menu.mnuMainHelp = new csiMenu("?", "0", csiComponent.getImage("info16"), csiComponent.getImage("info32"));
			menu.mnuMainHelp.items.Add(new csiMenu("Help", "Help", csiComponent.getImage("help16"), csiComponent.getImage("help32")));
			menu.mnuMainHelp.items.Add(new csiMenu("Sito", "Site", csiComponent.getImage("website16"), csiComponent.getImage("website32")));
			menu.mnuMainHelp.items.Add(new csiMenu("Informazioni", "Info", csiComponent.getImage("info16"), csiComponent.getImage("info32")));

			// albero progetto
			menu.mnuTree = new csiMenu("Progetto", "0", csiComponent.getImage("save16"), csiComponent.getImage("save32"));
			menu.mnuTree.items.Add(new csiMenu("Salva", "Save", csiComponent.getImage("save16"), csiComponent.getImage("save32")));
			menu.mnuTree.items.Add(new csiMenu("Aggiorna", "RefreshTree", csiComponent.getImage("update16"), csiComponent.getImage("update32")));
			csiMenu saveAsMneu = new csiMenu("Extra", "0", csiComponent.getImage("saveas16"), csiComponent.getImage("saveas32"));
			saveAsMneu.items.Add(new csiMenu("Salva come", "SaveAs", csiComponent.getImage("saveas16"), csiComponent.getImage("saveas32")));
			saveAsMneu.items.Add(new csiMenu("Salva default", "SaveAsDefault", csiComponent.getImage("save16"), csiComponent.getImage("save32")));
			saveAsMneu.items.Add(new csiMenu("Apri default", "OpenDefault", csiComponent.getImage("open16"), csiComponent.getImage("open32")));
			menu.mnuTree.items.Add(saveAsMneu);

			// azioni albero progetto
			menu.mnuTreeCmd = new csiMenu("Azioni", "0");

			// lista
			menu.mnuList = new csiMenu("Generale", "0", csiComponent.getImage("list16"), csiComponent.getImage("list32"));
			menu.mnuList.items.Add(new csiMenu("Nuovo", "List.New", csiComponent.getImage("new16"), csiComponent.getImage("new32")));
			menu.mnuList.items.Add(new csiMenu("Elimina", "List.Remove", csiComponent.getImage("trash16"), csiComponent.getImage("trash32")));
			menu.mnuList.items.Add(new csiMenu("Opzioni", "List.Options", csiComponent.getImage("options16"), csiComponent.getImage("options32")));
			menu.mnuList.items.Add(new csiMenu("Importa dati", "List.Import", csiComponent.getImage("import16"), csiComponent.getImage("import32")));
			menu.mnuList.items.Add(new csiMenu("Esporta dati", "List.Export", csiComponent.getImage("export16"), csiComponent.getImage("export32")));
			menu.mnuList.items.Add(new csiMenu("Visualizza", "List.PrintPdf", csiComponent.getImage("pdf16"), csiComponent.getImage("pdf32")));
			menu.mnuList.items.Add(new csiMenu("Modifica", "List.PrintDoc", csiComponent.getImage("docx16"), csiComponent.getImage("docx32")));
			menu.mnuList.items.Add(new csiMenu("Default", "List.ChangeDefault", "Cambia default", csiComponent.getImage("property16"), csiComponent.getImage("property32")));
			menu.mnuList.items.Add(new csiMenu("Cerca", "List.Search", csiComponent.getImage("search16"), csiComponent.getImage("search32")));
			menu.mnuList.items.Add(new csiMenu("Sposta su", "List.Up", csiComponent.getImage("up16"), csiComponent.getImage("up32")));
			menu.mnuList.items.Add(new csiMenu("Sposta giù", "List.Down", csiComponent.getImage("down16"), csiComponent.getImage("down32")));
			menu.mnuList.items.Add(new csiMenu("Help", "List.Help", csiComponent.getImage("help16"), csiComponent.getImage("help32")));

			// lista filtri
			menu.mnuListFilters = new csiMenu("Filtri", "0", csiComponent.getImage("filter16"), csiComponent.getImage("filter32"));
			menu.mnuListFilters.items.Add(new csiMenu("Seleziona", "List.Filter", csiComponent.getImage("filter16"), csiComponent.getImage("filter32")));
			menu.mnuListFilters.items.Add(new csiMenu("Disabilita", "Filter.Disable", csiComponent.getImage("filter016"), csiComponent.getImage("filter032")));
			csiMenu subFilter = new csiMenu("Filtri", "0", csiComponent.getImage("filter16"), csiComponent.getImage("filter32"));
			subFilter.items.Add(new csiMenu("=", "Filter.E", csiComponent.getImage("filter16"), csiComponent.getImage("filter32")));
			subFilter.items.Add(new csiMenu("<=", "Filter.LE", csiComponent.getImage("filter16"), csiComponent.getImage("filter32")));
			subFilter.items.Add(new csiMenu(">=", "Filter.GE", csiComponent.getImage("filter16"), csiComponent.getImage("filter32")));
			subFilter.items.Add(new csiMenu("<", "Filter.L", csiComponent.getImage("filter16"), csiComponent.getImage("filter32")));
			subFilter.items.Add(new csiMenu(">", "Filter.G", csiComponent.getImage("filter16"), csiComponent.getImage("filter32")));
			menu.mnuListFilters.items.Add(subFilter);

			// azioni lista
			menu.mnuListCmd = new csiMenu("Azioni", "0");

			// editor
			menu.mnuEdit = new csiMenu("Generale", "0", csiComponent.getImage("edit"), csiComponent.getImage("edit"));
			menu.mnuEdit.items.Add(new csiMenu("Help", "Edit.Help", csiComponent.getImage("help16"), csiComponent.getImage("help32")));
			menu.mnuEdit.items.Add(new csiMenu("Visualizza", "Edit.PrintPdf", csiComponent.getImage("pdf16"), csiComponent.getImage("pdf32")));
			menu.mnuEdit.items.Add(new csiMenu("Modifica", "Edit.PrintDoc", csiComponent.getImage("docx16"), csiComponent.getImage("docx32")));
			menu.mnuEdit.items.Add(new csiMenu("Proprietà estese", "Edit.ToogleProps", csiComponent.getImage("tags16"), csiComponent.getImage("tags32")));

			// menu naviga
			menu.mnuEditNavigator = new csiMenu("Naviga", "0", csiComponent.getImage("first16"), csiComponent.getImage("first32"));
			menu.mnuEditNavigator.items.Add(new csiMenu("Primo", "Navigator.First", csiComponent.getImage("first16"), csiComponent.getImage("first32")));
			menu.mnuEditNavigator.items.Add(new csiMenu("Precedente", "Navigator.Previous", csiComponent.getImage("previous16"), csiComponent.getImage("previous32")));
			menu.mnuEditNavigator.items.Add(new csiMenu("Successivo", "Navigator.Next", csiComponent.getImage("next16"), csiComponent.getImage("next32")));
			menu.mnuEditNavigator.items.Add(new csiMenu("Ultimo", "Navigator.Last", csiComponent.getImage("last16"), csiComponent.getImage("last32")));

			menu.mnuEditCmd = new csiMenu("Azioni", "0");

			// menu di modifica del cad in termini generali
			menu.mnuCadGenerale = new csiMenu("Generale", "0", csiComponent.getImage("CadDefault"), csiComponent.getImage("CadDefault"));
			menu.mnuCadGenerale.items.Add(new csiMenu("Salva", "Cad.Save", csiComponent.getImage("save16"), csiComponent.getImage("save32")));
			menu.mnuCadGenerale.items.Add(new csiMenu("Esporta", "Cad.Export", csiComponent.getImage("export16"), csiComponent.getImage("export32")));
			menu.mnuCadGenerale.items.Add(new csiMenu("Stampa", "Cad.Print", csiComponent.getImage("print16"), csiComponent.getImage("print32")));
			menu.mnuCadGenerale.items.Add(new csiMenu("Apri in VdfCad", "Cad.VdfCAD", csiComponent.getImage("vdfCAD16"), csiComponent.getImage("vdfCAD24")));
			menu.mnuCadGenerale.items.Add(new csiMenu("Apri in Cad", "Cad.Default", csiComponent.getImage("CadDefault"), csiComponent.getImage("CadDefault")));

			// menu di modifica del cad in termini generali
			menu.mnuCadModifica = new csiMenu("Modifica", "0", csiComponent.getImage("cad.undo"), csiComponent.getImage("cad.undo"));
			menu.mnuCadModifica.items.Add(new csiMenu("Undo", "Cad.Undo", csiComponent.getImage("cad.undo"), csiComponent.getImage("cad.undo")));
			menu.mnuCadModifica.items.Add(new csiMenu("Redo", "Cad.Redo", csiComponent.getImage("cad.redo"), csiComponent.getImage("cad.redo")));
			menu.mnuCadModifica.items.Add(new csiMenu("Taglia", "Cad.Cut", csiComponent.getImage("cad.cut"), csiComponent.getImage("cad.cut")));
			menu.mnuCadModifica.items.Add(new csiMenu("Copia", "Cad.Copy", csiComponent.getImage("cad.copy"), csiComponent.getImage("cad.copy")));
			menu.mnuCadModifica.items.Add(new csiMenu("Incolla", "Cad.Paste", csiComponent.getImage("cad.paste"), csiComponent.getImage("cad.paste")));

			// menu strumenti del cad
			menu.mnuCadStrumenti = new csiMenu("Strumenti", "0", csiComponent.getImage("cad.area"), csiComponent.getImage("cad.area"));
			menu.mnuCadStrumenti.items.Add(new csiMenu("Posizione", "Cad.Position", csiComponent.getImage("cad.position"), csiComponent.getImage("cad.position")));
			menu.mnuCadStrumenti.items.Add(new csiMenu("Distanza", "Cad.Dist", csiComponent.getImage("cad.dist"), csiComponent.getImage("cad.dist")));
			menu.mnuCadStrumenti.items.Add(new csiMenu("Area", "Cad.Area", csiComponent.getImage("cad.area"), csiComponent.getImage("cad.area")));
			menu.mnuCadStrumenti.items.Add(new csiMenu("Porta in primo piano", "Cad.BringToFront", csiComponent.getImage("cad.bringtofront"), csiComponent.getImage("cad.bringtofront")));
			menu.mnuCadStrumenti.items.Add(new csiMenu("Porta sullo sfondo", "Cad.SendToBack", csiComponent.getImage("cad.sendtoback"), csiComponent.getImage("cad.sendtoback")));

			// menu formato del cad
			menu.mnuCadFormato = new csiMenu("Formato", "0", csiComponent.getImage("cad.layers"), csiComponent.getImage("cad.layers"));
			menu.mnuCadFormato.items.Add(new csiMenu("Layers", "Cad.Layers", csiComponent.getImage("cad.layers"), csiComponent.getImage("cad.layers")));
			menu.mnuCadFormato.items.Add(new csiMenu("Modalità OSNAP", "Cad.OSNAP", csiComponent.getImage("cad.osnaps"), csiComponent.getImage("cad.osnaps")));
			menu.mnuCadFormato.items.Add(new csiMenu("Stili di testo", "Cad.TextStyles", csiComponent.getImage("cad.textstyles"), csiComponent.getImage("cad.textstyles")));
			menu.mnuCadFormato.items.Add(new csiMenu("Stili di punto", "Cad.PointStyles", csiComponent.getImage("cad.pointstyles"), csiComponent.getImage("cad.pointstyles")));
			menu.mnuCadFormato.items.Add(new csiMenu("Stili quotature", "Cad.DimStyles", csiComponent.getImage("cad.dimstyles"), csiComponent.getImage("cad.dimstyles")));
			menu.mnuCadFormato.items.Add(new csiMenu("Stili multilinea", "Cad.MultilineStyles", csiComponent.getImage("cad.multilinestyles"), csiComponent.getImage("cad.multilinestyles")));
			menu.mnuCadFormato.items.Add(new csiMenu("Riferimenti esterni", "Cad.XRef", csiComponent.getImage("cad.xrefs"), csiComponent.getImage("cad.xrefs")));
			menu.mnuCadFormato.items.Add(new csiMenu("Gestione immagini", "Cad.Images", csiComponent.getImage("cad.image.manager"), csiComponent.getImage("cad.image.manager")));

			// menu naviga del cad
			menu.mnuCadNavigator = new csiMenu("Naviga", "0", csiComponent.getImage("first16"), csiComponent.getImage("first32"));
			menu.mnuCadNavigator.items.Add(new csiMenu("Primo", "Cad.First", csiComponent.getImage("first16"), csiComponent.getImage("first32")));
			menu.mnuCadNavigator.items.Add(new csiMenu("Precedente", "Cad.Previous", csiComponent.getImage("previous16"), csiComponent.getImage("previous32")));
			menu.mnuCadNavigator.items.Add(new csiMenu("Successivo", "Cad.Next", csiComponent.getImage("next16"), csiComponent.getImage("next32")));
			menu.mnuCadNavigator.items.Add(new csiMenu("Ultimo", "Cad.Last", csiComponent.getImage("last16"), csiComponent.getImage("last32")));

			// menu di modifica relativo al setup e vista usata
			menu.mnuCadModel = new csiMenu("Model", "0", csiComponent.getImage("cad.setupview"), csiComponent.getImage("cad.setupview"));
			menu.mnuCadModel.items.Add(new csiMenu("Modello|Definizione profili|Verifica idraulica", "CadSottovista"));
			menu.mnuCadModel.items.Add(new csiMenu("Rigenera", "Cad.Regen", csiComponent.getImage("Regen"), csiComponent.getImage("Regen")));

			menu.mnuCadModel.items.Add(new csiMenu("On/Off", "Cad.ToogleBackground", "On/Off sfondo", csiComponent.getImage("cad.tooglebackground"), csiComponent.getImage("cad.tooglebackground")));


			// menu di modifica relativo al setup e vista usata
			csiMenu menuView = new csiMenu("Vista", "Cad", csiComponent.getImage("cad.setupview"), csiComponent.getImage("cad.setupview"));
			menuView.items.Add(new csiMenu("Impostazione disegno", "Cad.SetBackground", csiComponent.getImage("options16"), csiComponent.getImage("options32")));
			menuView.items.Add(new csiMenu("Filtro colore", "Cad.FiltroColore", csiComponent.getImage("cad.filtrocolore"), csiComponent.getImage("cad.filtrocolore")));
			menuView.items.Add(new csiMenu("Tema", "Cad.Tema", csiComponent.getImage("cad.thema"), csiComponent.getImage("cad.thema")));
			menuView.items.Add(new csiMenu("Esplora dati", "Cad.DataExplorer", csiComponent.getImage("cad.exploredata"), csiComponent.getImage("cad.exploredata")));
			menuView.items.Add(new csiMenu("Blocca/Sblocca", "ToogleMDI", csiComponent.getImage("lock16"), csiComponent.getImage("lock32")));
			menuView.items.Add(new csiMenu("Cmd", "Cad.ToogleCmdLine", csiComponent.getImage("cmd16"), csiComponent.getImage("cmd32")));
			menuView.items.Add(new csiMenu("Inserisci vista", "Cad.InsertView", csiComponent.getImage("cad.setupview"), csiComponent.getImage("cad.setupview")));
			menu.mnuCadModel.items.Add(menuView);

			// menu di azioni relativo al setup e vista usata
			menu.mnuCadCmd = new csiMenu("Azioni", "0");

			// menu create del cad
			menu.mnuCadCreate = new csiMenu("Crea", "0");

			// menu selection del cad
			menu.mnuCadSelection = new csiMenu("Selezione", "0");

			// menu di modifica, strumenti di disegno
			menu.mnuCadDisegna = new csiMenu("Disegna", "0", csiComponent.getImage("draw"), csiComponent.getImage("draw"));
			menu.mnuCadDisegna.items.Add(new csiMenu("Linea", "Cad.Line", csiComponent.getImage("Line"), csiComponent.getImage("Line")));
			menu.mnuCadDisegna.items.Add(new csiMenu("Arco", "Cad.Arc", csiComponent.getImage("cad.arc"), csiComponent.getImage("cad.arc")));
			menu.mnuCadDisegna.items.Add(new csiMenu("Cerchio", "Cad.Circle", csiComponent.getImage("cad.circle"), csiComponent.getImage("cad.circle")));
			menu.mnuCadDisegna.items.Add(new csiMenu("Ellisse", "Cad.Ellipse", csiComponent.getImage("cad.ellipse"), csiComponent.getImage("cad.ellipse")));
			menu.mnuCadDisegna.items.Add(new csiMenu("Rettangolo", "Cad.Rect", csiComponent.getImage("cad.rect"), csiComponent.getImage("cad.rect")));
			menu.mnuCadDisegna.items.Add(new csiMenu("Polilinea", "Cad.Polyline", csiComponent.getImage("cad.polyline"), csiComponent.getImage("cad.polyline")));
			menu.mnuCadDisegna.items.Add(new csiMenu("Testo", "Cad.Text", csiComponent.getImage("cad.text"), csiComponent.getImage("cad.text")));
			menu.mnuCadDisegna.items.Add(new csiMenu("Testo multiline", "Cad.MText", csiComponent.getImage("cad.mtext"), csiComponent.getImage("cad.mtext")));
			menu.mnuCadDisegna.items.Add(new csiMenu("Immagine", "Cad.Image", csiComponent.getImage("cad.image"), csiComponent.getImage("cad.image")));
			menu.mnuCadDisegna.items.Add(new csiMenu("Linea di costruzione", "Cad.XLine", csiComponent.getImage("XLine"), csiComponent.getImage("XLine")));
			menu.mnuCadDisegna.items.Add(new csiMenu("Multilinea", "Cad.MPolyline", csiComponent.getImage("cad.multiline"), csiComponent.getImage("cad.multiline")));
			menu.mnuCadDisegna.items.Add(new csiMenu("Quotatura orizzontale", "Cad.DimRotatedHor", csiComponent.getImage("cad.dimH"), csiComponent.getImage("cad.dimH")));
			menu.mnuCadDisegna.items.Add(new csiMenu("Quotatura verticale", "Cad.DimRotatedVert", csiComponent.getImage("cad.dimV"), csiComponent.getImage("cad.dimV")));
			menu.mnuCadDisegna.items.Add(new csiMenu("Inserisci blocco", "Cad.Insert", csiComponent.getImage("cad.insert.block"), csiComponent.getImage("cad.insert.block")));

			// menu di modifica, trasforma disegno
			menu.mnuCadTrasforma = new csiMenu("Trasforma", "0", csiComponent.getImage("Erase"), csiComponent.getImage("Erase"));
			menu.mnuCadTrasforma.items.Add(new csiMenu("Elimina", "Cad.Erase", csiComponent.getImage("Erase"), csiComponent.getImage("Erase")));
			menu.mnuCadTrasforma.items.Add(new csiMenu("Copia", "Cad.Copy", csiComponent.getImage("cad.copy"), csiComponent.getImage("cad.copy")));
			menu.mnuCadTrasforma.items.Add(new csiMenu("Sposta", "Cad.Move", csiComponent.getImage("cad.move"), csiComponent.getImage("cad.move")));
			menu.mnuCadTrasforma.items.Add(new csiMenu("Trim", "Cad.Trim", csiComponent.getImage("Trim"), csiComponent.getImage("Trim")));
			menu.mnuCadTrasforma.items.Add(new csiMenu("Estendi", "Cad.Extend", csiComponent.getImage("cad.extend"), csiComponent.getImage("cad.extend")));
			menu.mnuCadTrasforma.items.Add(new csiMenu("Break", "Cad.Break", csiComponent.getImage("cad.break"), csiComponent.getImage("cad.break")));
			menu.mnuCadTrasforma.items.Add(new csiMenu("Scala", "Cad.Scale", csiComponent.getImage("Scale"), csiComponent.getImage("Scale")));
			menu.mnuCadTrasforma.items.Add(new csiMenu("Dividi", "Cad.Divide", csiComponent.getImage("cad.divide"), csiComponent.getImage("cad.divide")));
			menu.mnuCadTrasforma.items.Add(new csiMenu("Specchio", "Cad.Mirror", csiComponent.getImage("cad.mirror"), csiComponent.getImage("cad,mirror")));
			menu.mnuCadTrasforma.items.Add(new csiMenu("Offset", "Cad.Offset", csiComponent.getImage("cad.offset"), csiComponent.getImage("cad.offset")));
			menu.mnuCadTrasforma.items.Add(new csiMenu("Serie", "Cad.Array", csiComponent.getImage("cad.array"), csiComponent.getImage("cad.array")));
			menu.mnuCadTrasforma.items.Add(new csiMenu("Esplodi", "Cad.Explode", csiComponent.getImage("cad.explode"), csiComponent.getImage("cad.explode")));

			// menu visualizza, zoom
			menu.mnuCadVisualizza = new csiMenu("Visualizza", "0", csiComponent.getImage("ZoomW"), csiComponent.getImage("ZoomW"));
			menu.mnuCadVisualizza.items.Add(new csiMenu("Zoom Finestra", "Cad.ZoomW", csiComponent.getImage("ZoomW"), csiComponent.getImage("ZoomW")));
			menu.mnuCadVisualizza.items.Add(new csiMenu("Zoom Estensione", "Cad.ZoomE", csiComponent.getImage("ZoomE"), csiComponent.getImage("ZoomE")));
			menu.mnuCadVisualizza.items.Add(new csiMenu("Zoom In", "Cad.ZoomIn", csiComponent.getImage("ZoomIn"), csiComponent.getImage("ZoomIn")));
			menu.mnuCadVisualizza.items.Add(new csiMenu("Zoom Out", "Cad.ZoomOut", csiComponent.getImage("ZoomOut"), csiComponent.getImage("ZoomOut")));
			menu.mnuCadVisualizza.items.Add(new csiMenu("Zoom Previous", "Cad.ZoomP", csiComponent.getImage("cad.zoomP"), csiComponent.getImage("cad.zoomP")));
			menu.mnuCadVisualizza.items.Add(new csiMenu("Pan", "Cad.Pan", csiComponent.getImage("Pan"), csiComponent.getImage("Pan")));

			// menu visualizza, 3d
			menu.mnuCad3D = new csiMenu("3D", "0", csiComponent.getImage("cad3d.orbit"), csiComponent.getImage("cad3d.orbit"));
			menu.mnuCad3D.items.Add(new csiMenu("Orbita", "Cad3D.View3DVRot", csiComponent.getImage("cad3d.orbit"), csiComponent.getImage("cad3d.orbit")));
			menu.mnuCad3D.items.Add(new csiMenu("Nascondi", "Cad3D.View3DHide", csiComponent.getImage("cad3d.hide"), csiComponent.getImage("cad3d.hide")));
			menu.mnuCad3D.items.Add(new csiMenu("Ombra lati", "Cad3D.View3DShadeOn", csiComponent.getImage("cad3d.shadeon"), csiComponent.getImage("cad3d.shadeon")));
			menu.mnuCad3D.items.Add(new csiMenu("Ombra", "Cad3D.View3DShade", csiComponent.getImage("cad3d.shade"), csiComponent.getImage("cad3d.shade")));
			menu.mnuCad3D.items.Add(new csiMenu("Wire", "Cad3D.View3DWire", csiComponent.getImage("cad3d.wire"), csiComponent.getImage("cad3d.wire")));
			menu.mnuCad3D.items.Add(new csiMenu("Render", "Cad3D.View3DRender", csiComponent.getImage("cad3d.render"), csiComponent.getImage("cad3d.render")));
			menu.mnuCad3D.items.Add(new csiMenu("Indietro", "Cad3D.View3DVBack", csiComponent.getImage("cad3d.back"), csiComponent.getImage("cad3d.back")));
			menu.mnuCad3D.items.Add(new csiMenu("Sotto", "Cad3D.View3DVBottom", csiComponent.getImage("cad3d.bottom"), csiComponent.getImage("cad3d.bottom")));
			menu.mnuCad3D.items.Add(new csiMenu("Di fronte", "Cad3D.View3DVFront", csiComponent.getImage("cad3d.front"), csiComponent.getImage("cad3d.front")));
			menu.mnuCad3D.items.Add(new csiMenu("Sinistra", "Cad3D.View3DVLeft", csiComponent.getImage("cad3d.left"), csiComponent.getImage("cad3d.left")));
			menu.mnuCad3D.items.Add(new csiMenu("NE", "Cad3D.View3DVNE", csiComponent.getImage("cad3d.ne"), csiComponent.getImage("cad3d.ne")));
			menu.mnuCad3D.items.Add(new csiMenu("NO", "Cad3D.View3DVNW", csiComponent.getImage("cad3d.no"), csiComponent.getImage("cad3d.no")));
			menu.mnuCad3D.items.Add(new csiMenu("SE", "Cad3D.View3DVSE", csiComponent.getImage("cad3d.se"), csiComponent.getImage("cad3d.se")));
			menu.mnuCad3D.items.Add(new csiMenu("SO", "Cad3D.View3DVSW", csiComponent.getImage("cad3d.so"), csiComponent.getImage("cad3d.so")));
			menu.mnuCad3D.items.Add(new csiMenu("Right", "Cad3D.View3DVRight", csiComponent.getImage("cad3d.right"), csiComponent.getImage("cad3d.right")));
			menu.mnuCad3D.items.Add(new csiMenu("Top", "Cad3D.View3DVTop", csiComponent.getImage("cad3d.top"), csiComponent.getImage("cad3d.top")));

			// menu di modifica relativo al setup e vista usata per mappe
			menu.mnuMapModel = new csiMenu("Vista", "0", csiComponent.getImage("map"), csiComponent.getImage("map"));
			menu.mnuMapModel.items.Add(new csiMenu("Zoom territorio", "Map.ZoomC", csiComponent.getImage("ZoomE"), csiComponent.getImage("ZoomE")));
			menu.mnuMapModel.items.Add(new csiMenu("Rigenera", "Map.Regen", csiComponent.getImage("Regen"), csiComponent.getImage("Regen32")));
			menu.mnuMapModel.items.Add(new csiMenu("Attiva Territorio", "Map.ToogleC", csiComponent.getImage("_1281"), csiComponent.getImage("_1281l")));
			menu.mnuMapModel.items.Add(new csiMenu("Google Earth", "Map.ExportToGE", csiComponent.getImage("globe16"), csiComponent.getImage("globe32")));
			menu.mnuMapModel.items.Add(new csiMenu("Imposta territorio", "Map.SetToContainer", csiComponent.getImage("_1021"), csiComponent.getImage("_1021l")));
			menu.mnuMapModel.items.Add(new csiMenu("Cambia mappa", "Map.ToogleTypeMap", csiComponent.getImage("_319"), csiComponent.getImage("_319l")));

			// menu di azioni relativo al setup e vista usata
			menu.mnuMapCmd = new csiMenu("Azioni", "0");

			// menu create della mappa
			menu.mnuMapCreate = new csiMenu("Crea", "0");

			// menu selection della mappa
			menu.mnuMapSelection = new csiMenu("Selezione", "0");

			// barra menu
			menu.mainBarra = new csiMenu("mainBarra", "0");
			menu.mainBarra.items.Add(new csiMenu("Nuovo", "NewModel", csiComponent.getImage("new")));
			menu.mainBarra.items.Add(new csiMenu("Apri", "OpenModel", csiComponent.getImage("open")));
			menu.mainBarra.items.Add(new csiMenu("Salva", "SaveModel", csiComponent.getImage("save")));
			menu.mainBarra.items.Add(new csiMenu("Aiuto", "MainHelp", csiComponent.getImage("help")));
			menu.mainBarra.items.Add(new csiMenu("-", "0"));
			menu.mainBarra.items.Add(new csiMenu("GIS", "GISTool", csiComponent.getImage("_2005")));
			menu.mainBarra.items.Add(new csiMenu("Cad", "CADTool", csiComponent.getImage("_2006")));
			menu.mainBarra.items.Add(new csiMenu("Ifc", "IfcTool", csiComponent.getImage("_2007")));
			menu.mainBarra.items.Add(new csiMenu("Epanet", "EPANETTool", csiComponent.getImage("_2008")));
			menu.mainBarra.items.Add(new csiMenu("Swmm", "SWMMTool", csiComponent.getImage("_2009")));

			// barra risorse
			menu.resourceBarra = new csiMenu("resourceBarra", "0");

			// carica risorse standard
			cmpResources = OpenCsiComponent(mainForm, getSharedPath() + "\\standard.mapps", false, true);


			// Only EI and SS get resource tools, and for them the resources component is required.
			if(isEI() || isSS()) {
				if (cmpResources == null) {
					throw new ApplicationException("Ci sono problemi nella installazione del software (#80). Contattare il servizio di assistenza");
				}
				// The resources component gets an edsApp sub-component before resource commands
				// use it.
				cmpResources.subComponents.Add(new edsApp(cmpResources));

				// strumenti di calcolo EIDR e SS
				if(isEI()) {
					// EI gets a fixed resource bar: tags 0|Name open a calculation object and
					// 1|path a help page.
					csiMenu idrPeloLibero = new csiMenu("Pelo libero", "0", csiComponent.getImage("_76"), csiComponent.getImage("_76l"));
					idrPeloLibero.items.Add(new csiMenu("Verifica circolare", "0|VerIdrUniformePeloLiberoCirc", csiComponent.getImage("_76"), csiComponent.getImage("_76l")));
					idrPeloLibero.items.Add(new csiMenu("Verifica rettangolare", "0|VerIdrUniformePeloLiberoRett", csiComponent.getImage("_165"), csiComponent.getImage("_165l")));
					idrPeloLibero.items.Add(new csiMenu("Verifica trapezia", "0|VerIdrUniformePeloLiberoTrap", csiComponent.getImage("_82"), csiComponent.getImage("_82l")));
					menu.resourceBarra.items.Add(idrPeloLibero);
					menu.resourceBarra.items.Add(new csiMenu("Pressione", "0|VerIdrPermanentePressioneCirc", csiComponent.getImage("_1330"), csiComponent.getImage("_1330l")));
					menu.resourceBarra.items.Add(new csiMenu("Portate bacini", "0|CalcPortataBacino", csiComponent.getImage("VerQBacini16"), csiComponent.getImage("VerQBacini32")));
					menu.resourceBarra.items.Add(new csiMenu("Adduzioni sanitarie", "0|CalcAddSan", csiComponent.getImage("sink16"), csiComponent.getImage("sink32")));
					menu.resourceBarra.items.Add(new csiMenu("Scarichi sanitari", "0|CalcScarSan", csiComponent.getImage("wc16"), csiComponent.getImage("wc32")));
					menu.resourceBarra.items.Add(new csiMenu("Sollevamento fogna", "0|CalcSollevamentoFogna", csiComponent.getImage("pump16"), csiComponent.getImage("pump32")));
					menu.resourceBarra.items.Add(new csiMenu("Invarianza", "0|CalcInvarianza", csiComponent.getImage("_292"), csiComponent.getImage("_292l")));
					csiMenu idrStradale = new csiMenu("Stradale", "0", csiComponent.getImage("_1227"), csiComponent.getImage("_1227l"));
					idrStradale.items.Add(new csiMenu("Bocca di lupo", "0|CalcCaditoiaBoccaDiLupo", csiComponent.getImage("_1227"), csiComponent.getImage("_1227l")));
					idrStradale.items.Add(new csiMenu("Griglia", "0|CalcCaditoiaGriglia", csiComponent.getImage("_1226"), csiComponent.getImage("_1226l")));
					idrStradale.items.Add(new csiMenu("Cunetta", "0|CalcCunettaStradaleTriangolare", csiComponent.getImage("_1224"), csiComponent.getImage("_1224l")));
					menu.resourceBarra.items.Add(idrStradale);
					menu.resourceBarra.items.Add(new csiMenu("Formule resistenza", "1|doc.FormuleResistenza.html", csiComponent.getImage("manual16"), csiComponent.getImage("manual32")));
					menu.resourceBarra.items.Add(new csiMenu("Coefficienti scabrezza", "1|doc.CoefficientiScabrezza.html", csiComponent.getImage("manual16"), csiComponent.getImage("manual32")));
					csiMenu epanet = new csiMenu("Epanet", "0", csiComponent.getImage("epanet16"), csiComponent.getImage("epanet32"));
					epanet.items.Add(new csiMenu("Apri", "EPANETTool", csiComponent.getImage("epanet16"), csiComponent.getImage("epanet32")));
					epanet.items.Add(new csiMenu("Manuale", "1|docs\\epanet.pdf", csiComponent.getImage("manual16"), csiComponent.getImage("manual32")));
					menu.resourceBarra.items.Add(epanet);
					csiMenu swmm = new csiMenu("SWMM", "0", csiComponent.getImage("swmm16"), csiComponent.getImage("swmm32"));
					swmm.items.Add(new csiMenu("Apri", "SWMMTool", csiComponent.getImage("swmm16"), csiComponent.getImage("swmm32")));
					swmm.items.Add(new csiMenu("Manuale", "1|docs\\swmm.pdf", csiComponent.getImage("manual16"), csiComponent.getImage("manual32")));
					menu.resourceBarra.items.Add(swmm);
				}
				else if(isSS()) {
					// studio tools
					if (csiConfig.getValue("Toolbox.Studio", true)) {
						// menu studiotools
						menu.mnuStudioTools = new csiMenu("StudioTool", "0");
						// Each SS toolbox group is guarded by a Toolbox.* setting that defaults to
						// true; 3|Name opens a list editor.
						menu.mnuStudioTools.items.Add(new csiMenu("Anagrafica", "3|Anagrafica", csiComponent.getImage("_1332"), csiComponent.getImage("_1332l")));
						menu.mnuStudioTools.items.Add(new csiMenu("Compenso", "0|CalcCompensoDM17", csiComponent.getImage("_259"), csiComponent.getImage("_259l")));
						menu.mnuStudioTools.items.Add(new csiMenu("Fattura", "0|CalcFatturaProfessionista", csiComponent.getImage("_347"), csiComponent.getImage("_347l")));
						menu.mnuStudioTools.items.Add(new csiMenu("Uomini giorno", "0|CalcUominiGiorno", csiComponent.getImage("_452"), csiComponent.getImage("_452l")));

						// menu help
						menu.mnuStudioToolsHelp = new csiMenu("StudioToolHelp", "0");
						// linkHelp items carry the document to open as their last argument.
						menu.mnuStudioToolsHelp.items.Add(new csiMenu("DM17", "linkHelp", csiComponent.getImage("manual16"), csiComponent.getImage("manual32"), "docs\\Allegato_DM_17_06_2016.pdf"));

						// menu applicazione
						menu.mnuStudioToolsApp = new csiMenu("StudioToolApp", "0");
						// Component.open items carry an example file under EdsDIR\examples as
						// their last argument.
						menu.mnuStudioToolsApp.items.Add(new csiMenu("Studiotools", "Component.open", csiComponent.getImage("studiotools16"), csiComponent.getImage("studiotools32"), EdsDIR + "\\examples\\studiotools\\esempio.studiotools"));
					}

					// hydro tools
					if (csiConfig.getValue("Toolbox.Idraulica", true)) {
						menu.mnuHydroCalc = new csiMenu("HydroCalc", "0");
						menu.mnuHydroCalc.items.Add(new csiMenu("Circolare", "0|VerIdrUniformePeloLiberoCirc", csiComponent.getImage("_76"), csiComponent.getImage("_76l")));
						menu.mnuHydroCalc.items.Add(new csiMenu("Rettangolare", "0|VerIdrUniformePeloLiberoRett", csiComponent.getImage("_1051"), csiComponent.getImage("_1051l")));
						menu.mnuHydroCalc.items.Add(new csiMenu("Trapezia", "0|VerIdrUniformePeloLiberoTrap", csiComponent.getImage("_82"), csiComponent.getImage("_82l")));
						menu.mnuHydroCalc.items.Add(new csiMenu("Perdite", "0|VerIdrPermanentePressioneCirc", csiComponent.getImage("_1330"), csiComponent.getImage("_1330l")));
						menu.mnuHydroCalc.items.Add(new csiMenu("Bacini", "0|CalcPortataBacino", csiComponent.getImage("_1166"), csiComponent.getImage("_1166l")));

						// menu help
						menu.mnuHydroCalcHelp = new csiMenu("HydroCalcHelp", "0");
						menu.mnuHydroCalcHelp.items.Add(new csiMenu("Coefficienti scabrezza", "linkHelp", csiComponent.getImage("manual16"), csiComponent.getImage("manual32"), "doc.CoefficientiScabrezza.html"));
						menu.mnuHydroCalcHelp.items.Add(new csiMenu("Formule resistenza", "linkHelp", csiComponent.getImage("manual16"), csiComponent.getImage("manual32"), "doc.FormuleResistenza.html"));

						// menu applicazione
						menu.mnuHydroCalcApp = new csiMenu("HydroCalcApp", "0");
						menu.mnuHydroCalcApp.items.Add(new csiMenu("HydroCalc", "Component.open", csiComponent.getImage("hydrocalc16"), csiComponent.getImage("hydrocalc32"), EdsDIR + "\\examples\\hydrocalc\\esempio.hydrocalc"));
					}
					// struct tools
					if (csiConfig.getValue("Toolbox.Strutture", true)) {
						menu.mnuStruCalc = new csiMenu("StruCalc", "0");
						menu.mnuStruCalc.items.Add(new csiMenu("Neve", "0|CalcAzioniNeve", csiComponent.getImage("_1145"), csiComponent.getImage("_1145l")));
						menu.mnuStruCalc.items.Add(new csiMenu("Vento", "0|CalcAzioniVento", csiComponent.getImage("_1144"), csiComponent.getImage("_1144l")));
						menu.mnuStruCalc.items.Add(new csiMenu("Sisma", "0|CalcAzioniSisma", csiComponent.getImage("_1146"), csiComponent.getImage("_1146l")));
						menu.mnuStruCalc.items.Add(new csiMenu("Verifica Rett", "0|CalcSLERettCAFS", "Verifica sezione rettangolare soggetta a flessione semplice", csiComponent.getImage("_1103"), csiComponent.getImage("_1103l")));
						menu.mnuStruCalc.items.Add(new csiMenu("Solaio LT", "0|CalcSolaioLT", csiComponent.getImage("_188"), csiComponent.getImage("_188l")));

						// menu help
						menu.mnuStruCalcHelp = new csiMenu("StruCalcHelp", "0");
						menu.mnuStruCalcHelp.items.Add(new csiMenu("NTC2018", "linkHelp", csiComponent.getImage("manual16"), csiComponent.getImage("manual32"), "docs/NTC-2018 - dm 17 gennaio 2018.pdf"));
						menu.mnuStruCalcHelp.items.Add(new csiMenu("Profilati IPE", "linkHelp", csiComponent.getImage("manual16"), csiComponent.getImage("manual32"), "doc.IPE.html"));

						// menu applicazione
						menu.mnuStruCalcApp = new csiMenu("StruCalcApp", "0");
						menu.mnuStruCalcApp.items.Add(new csiMenu("StruCalc", "Component.open", csiComponent.getImage("strucalc16"), csiComponent.getImage("strucalc32"), EdsDIR + "\\examples\\strucalc\\esempio.strucalc"));
					}
					// imp tools
					if (csiConfig.getValue("Toolbox.Impianti", true)) {
						menu.mnuImpCalc = new csiMenu("ImpCalc", "0");
						menu.mnuImpCalc.items.Add(new csiMenu("Pluviali", "0|CalcPluviali", csiComponent.getImage("_1023"), csiComponent.getImage("_1023l")));
						menu.mnuImpCalc.items.Add(new csiMenu("Adduzioni sanitarie", "0|CalcAddSan", csiComponent.getImage("sink16"), csiComponent.getImage("sink32")));
						menu.mnuImpCalc.items.Add(new csiMenu("Scarichi sanitari", "0|CalcScarSan", csiComponent.getImage("wc16"), csiComponent.getImage("wc32")));
						menu.mnuImpCalc.items.Add(new csiMenu("Carichi termici", "0|CalcCarichiTermici", csiComponent.getImage("_1133"), csiComponent.getImage("_1133l")));
						menu.mnuImpCalc.items.Add(new csiMenu("Calorifero", "0|CalcCalorifero", csiComponent.getImage("_1130"), csiComponent.getImage("_1130l")));

						// menu help
						menu.mnuImpCalcHelp = new csiMenu("ImpCalcHelp", "0");
						menu.mnuImpCalcHelp.items.Add(new csiMenu("Trasmittanze", "linkHelp", csiComponent.getImage("manual16"), csiComponent.getImage("manual32"), "doc.TrasmittanzeSuperfici.html"));

						// menu applicazione
						menu.mnuImpCalcApp = new csiMenu("ImpCalcApp", "0");
						menu.mnuImpCalcApp.items.Add(new csiMenu("ImpCalc", "Component.open", csiComponent.getImage("impcalc16"), csiComponent.getImage("impcalc32"), EdsDIR + "\\examples\\impcalc\\esempio.impcalc"));
					}
					// geo tools
					if (csiConfig.getValue("Toolbox.Geotecnica", true)) {
						menu.mnuGeoCalc = new csiMenu("GeoCalc", "0");
						menu.mnuGeoCalc.items.Add(new csiMenu("Carico limite", "0|CalcQlim", csiComponent.getImage("_1267"), csiComponent.getImage("_1267l")));
						menu.mnuGeoCalc.items.Add(new csiMenu("Tiranti", "0|CalcTiranti", "Calcolo tiranti", csiComponent.getImage("_234"), csiComponent.getImage("_234l")));
						menu.mnuGeoCalc.items.Add(new csiMenu("Portanza palo", "0|CalcPortanzaPalo", "Calcolo portanza palo", csiComponent.getImage("_200"), csiComponent.getImage("_200l")));
						menu.mnuGeoCalc.items.Add(new csiMenu("Muro c.a.", "0|CalcMuroCA", "Calcolo muro a mensola in c.a.", csiComponent.getImage("_197"), csiComponent.getImage("_197l")));
						menu.mnuGeoCalc.items.Add(new csiMenu("Parametri", "0|StimaParametriKStat", "Stima parametri K statistici", csiComponent.getImage("_291"), csiComponent.getImage("_291l")));
						menu.mnuGeoCalc.items.Add(new csiMenu("Sondaggi", "3|Sondaggio", csiComponent.getImage("_1075"), csiComponent.getImage("_1075l")));

						// menu help
						menu.mnuGeoCalcHelp = new csiMenu("GeoCalcHelp", "0");

						// menu applicazione
						menu.mnuGeoCalcApp = new csiMenu("GeoCalcApp", "0");
						menu.mnuGeoCalcApp.items.Add(new csiMenu("GeoCalc", "Component.open", csiComponent.getImage("geocalc16"), csiComponent.getImage("geocalc32"), EdsDIR + "\\examples\\geocalc\\esempio.geocalc"));
					}
					// top tools
					if (csiConfig.getValue("Toolbox.Topografia", true)) {
						menu.mnuTopoCalc = new csiMenu("TopoCalc", "0");
						menu.mnuTopoCalc.items.Add(new csiMenu("Clotoide", "0|CalcClotoide", csiComponent.getImage("_1331"), csiComponent.getImage("_1331l")));
						menu.mnuTopoCalc.items.Add(new csiMenu("Trasforma", "0|CalcConversioniGeo", "Trasforma coordinate geografiche", csiComponent.getImage("_457"), csiComponent.getImage("_457l")));
						menu.mnuTopoCalc.items.Add(new csiMenu("Angoli", "0|CalcConversioniAngoli", "Conversione angoli", csiComponent.getImage("_1306"), csiComponent.getImage("_1306l")));
						menu.mnuTopoCalc.items.Add(new csiMenu("Triangolo", "0|CalcTriangolo", csiComponent.getImage("_1155"), csiComponent.getImage("_1155l")));
						menu.mnuTopoCalc.items.Add(new csiMenu("Strade", "0|CalcParametriStradali", "Calcolo parametri stradali", csiComponent.getImage("_1082"), csiComponent.getImage("_1082l")));

						// menu help
						menu.mnuTopoCalcHelp = new csiMenu("TopoCalcHelp", "0");
						menu.mnuTopoCalcHelp.items.Add(new csiMenu("DM2001", "linkHelp", csiComponent.getImage("manual16"), csiComponent.getImage("manual32"), "docs\\DM2001.Strade.pdf"));

						// menu applicazione
						menu.mnuTopoCalcApp = new csiMenu("TopoCalcApp", "0");
						menu.mnuTopoCalcApp.items.Add(new csiMenu("TopoCalc", "Component.open", csiComponent.getImage("topocalc16"), csiComponent.getImage("topocalc32"), EdsDIR + "\\examples\\topocalc\\esempio.topocalc"));
					}

					// barra risorse applicazioni con esempi aperti
					if(app.getOneDomainEnabled(new string[] {"hydrocalc", "fgn", "acq", "def", "veridr"})) {
						menu.resourceBarra.items.Add(new csiMenu("HydroCalc", "Component.open", csiComponent.getImage("hydrocalc16"), csiComponent.getImage("hydrocalc32"), EdsDIR + "\\examples\\hydrocalc\\esempio.hydrocalc"));
					}
					if(app.getDomainEnabled("geocalc")) {
						menu.resourceBarra.items.Add(new csiMenu("GeoCalc", "Component.open", csiComponent.getImage("geocalc16"), csiComponent.getImage("geocalc32"), EdsDIR + "\\examples\\geocalc\\esempio.geocalc"));
					}
					if(app.getDomainEnabled("strucalc")) {
						menu.resourceBarra.items.Add(new csiMenu("StruCalc", "Component.open", csiComponent.getImage("strucalc16"), csiComponent.getImage("strucalc32"), EdsDIR + "\\examples\\strucalc\\esempio.strucalc"));
					}
					if(app.getDomainEnabled("impcalc")) {
						menu.resourceBarra.items.Add(new csiMenu("Impcalc", "Component.open", csiComponent.getImage("impcalc16"), csiComponent.getImage("impcalc32"), EdsDIR + "\\examples\\impcalc\\esempio.impcalc"));
					}
					if(app.getDomainEnabled("topocalc")) {
						menu.resourceBarra.items.Add(new csiMenu("Topocalc", "Component.open", csiComponent.getImage("topocalc16"), csiComponent.getImage("topocalc32"), EdsDIR + "\\examples\\topocalc\\esempio.topocalc"));
					}
					if(app.getDomainEnabled("studiotools")) {
						menu.resourceBarra.items.Add(new csiMenu("Studiotools", "Component.open", csiComponent.getImage("studiotools16"), csiComponent.getImage("studiotools32"), EdsDIR + "\\examples\\studiotools\\esempio.studiotools"));
					}

					// menu help
					if(app.getOneDomainEnabled(new string[] {"hydrocalc", "fgn", "acq", "def", "veridr"})) {
						menu.resourceBarra.items.Add(new csiMenu("Coefficienti scabrezza", "linkHelp", csiComponent.getImage("manual16"), csiComponent.getImage("manual32"), "doc.CoefficientiScabrezza.html"));
					}
					if(app.getOneDomainEnabled(new string[] {"strucalc", "solacc"})) {
						menu.resourceBarra.items.Add(new csiMenu("Profilati IPE", "linkHelp", csiComponent.getImage("manual16"), csiComponent.getImage("manual32"), "doc.IPE.html"));
					}
				}
			}

			return menu;
		}

		// restituisce il puntatore ad un elemento del menu
		public static csiMenu findMenuItem(string tag)
		{
			// Looks only at the direct items of four menus, in the order main, view, service,
			// help; nested entries such as the install folder items, and all other menus, are not
			// searched. The first equal tag wins, else null.
			foreach (csiMenu it in menu.mnuMain.items) {
				if (it.tag == tag)
					return it;
			}

			foreach (csiMenu it in menu.mnuMainView.items) {
				if (it.tag == tag)
					return it;
			}

			foreach (csiMenu it in menu.mnuMainService.items) {
				if (it.tag == tag)
					return it;
			}

			foreach (csiMenu it in menu.mnuMainHelp.items) {
				if (it.tag == tag)
					return it;
			}

			return null;
		}

		public static DateTime GetCurrentTime()
		{
			// Takes the Date header of a web server's response as the current time, converted to
			// local; any failure, such as no network or a missing header, falls back to the local
			// clock. The call blocks on Result.
			using (var client = new HttpClient())
			{
				try {
					var result = client.GetAsync("https://google.com", HttpCompletionOption.ResponseHeadersRead).Result;
					var dateString = result.Headers.Date;
					return dateString.Value.ToLocalTime().DateTime;
				}
				catch {
					return DateTime.Now;
				}
			}
		}

		// restituisce le predisposizioni dell'edizione/versione utilizzata
		public static csiVersionInfo getVersionInfo()
		{
			// A new object on each call, built from the current app code and version.
			return new csiVersionInfo(app.getCode(), app.getVersion());
		}

		public static string getAppUrlHelp()
		{
			// Empty when no Product was loaded.
			if (! Equals(product, null)) 
				return product.urlHelp;

			return "";
		}

		public static string getAppUrlTutorial()
		{
			if (! Equals(product, null))
				return product.urlTutorial;

			return "";
		}

		public static string getHelpMenu(string caption)
		{
			string filename = "";
			// Module help comes first in a mono application; a mono domain, or a missing module
			// file, falls back to EdsDIR\help. Returns the text, or empty when neither file
			// exists.
			if (isMonoApplication()) {
				filename = EdsDIR + "\\modules\\" + getMonoApplicationCode() + "\\help\\" + caption + ".txt";
			}
			if (isMonoDomain() || (! File.Exists(filename))) {
				filename = EdsDIR + "\\help\\" + caption + ".txt";
			}

			if (File.Exists(filename)) {
				return File.ReadAllText(filename);
			}

			return "";
		}

		public static string getEtcPath()
		{
			return EdsDIR + "\\etc";
		}

		public static string getSharedPath()
		{
			return EdsDIR + "\\shared";
		}

		// restituisce il nome del file ini della struttura ad albero a seconda dell'edizione
		public static string getFileNameXMLIni(csiComponent component)
		{
			// With a component its own ini wins; otherwise the root etc\tree.xml.
			if (! Equals(component, null)) {
				return component.getFileNameXMLIni();
			}
			return EdsDIR + "\\etc\\tree.xml";
		}

		public static csiApp GetApp()
		{
			return app;
		}

		public static string GetEdsPath()
		{
			return EdsDIR;
		}

		/// <summary>
		/// Instance method on an otherwise static class, so it needs a csiTaskManager instance.
		/// </summary>
		public bool IsDebug()
		{
			return debug;
		}

		public string GetApplicationCode()
		{
			// Same value as getMonoApplicationCode; throws when no domain is loaded.
			return DomainsInfo[0].applications[0].code; 
		}

		public static object GetMainForm()
		{
			return mainForm;
		}

		public static void LaunchListService(string filename, int ot_type)
		{
			// Starts bin\csiList.exe without waiting, with arguments EI, the quoted file name and
			// the type id, e.g. EI "a.fgn" 5; the working folder is bin.
			string objEditor = EdsDIR + "\\bin\\csiList.exe";
			int code = app.getCode();

			Process listProcess = new Process();
			listProcess.StartInfo.FileName = objEditor;
			listProcess.StartInfo.Arguments = " " + "EI" + " " + "\"" + filename + "\"" + " " + ot_type.ToString();
			listProcess.StartInfo.UseShellExecute = true;
			listProcess.StartInfo.WorkingDirectory = Path.GetDirectoryName(objEditor);
			listProcess.Start();
		}

		public static bool checkRelativeExists(string path)
		{
			// Resolves a tool path: a bare name is looked for in EdsDIR\bin; a folder starting
			// with ..\ drops the two dots and hangs off the install root, so ..\etc\x.xml becomes
			// EdsDIR\etc\x.xml; anything else is checked as given.
			if(path == "" || (Path.GetDirectoryName(path) == "")) 
				return File.Exists(EdsDIR + "\\bin\\" + path);
			else if(Path.GetDirectoryName(path).StartsWith("..\\"))
				return File.Exists(EdsDIR + path.Substring(2));

			return File.Exists(path);
		}

		// controllo chiave in locale
		public static bool checkLocalActivation()
		{
			// Checks the local licence key through SoftKey with the library path, app code,
			// compact version and stored product key. Returns true when no valid activation was
			// found, that is a null result or bError, and false when the check succeeded.
			csiVersionInfo info = getVersionInfo();

			int AppCode = info.appCode;

			string version = info.getCompactVersion();
			string ProductKey = csiConfig.getValue("Protection.ProductKey", "");

			SoftKey.AuthenticateObject locAuthObj = SoftKey.checkSWKey(EdsDIR + "\\bin\\MatrixLib.dll", AppCode, version, ProductKey);
			int attivazione = -1;
			if (! Equals(locAuthObj, null) && ! locAuthObj.bError) {
				attivazione = 0;
			}

			return attivazione == -1;
		}

		public static void LoadConfig(string key)
		{
			// The single-argument form treats the key as a mono application.
			LoadConfig(key, true);
		}

		// Un dominio alla volta
		public static void LoadConfig(string key, bool bMonoApp)
		{
			// An empty key reads the root etc\application.xml; otherwise the module's own
			// application.xml is read whichever value bMonoApp has.
			if (key.Equals("")) 
				loadDomains("");
			else {
				if (bMonoApp) {
					loadDomains(EdsDIR + "\\modules\\" + key + "\\etc\\application.xml");
				} else {
					loadDomains(EdsDIR + "\\modules\\" + key + "\\etc\\application.xml");
				}
			}
		}

		public static void ExecuteCommands(string filename)
		{
			if (filename != "") {

			}
		}

		public static void SetTimers()
		{
			// updateRegister runs every 60000 ms (one minute) and checkAuthenticate every 3600000
			// ms (one hour), both repeating. System.Timers.Timer raises Elapsed on a thread-pool
			// thread, so both handlers run off the UI thread.
			registerTimer = new System.Timers.Timer(60000);
			registerTimer.Elapsed += OnRegisterTimedEvent;
			registerTimer.AutoReset = true;
			registerTimer.Enabled = true;

			authenticateTimer = new System.Timers.Timer(3600000);
			authenticateTimer.Elapsed += OnAutenticateTimedEvent;
			authenticateTimer.AutoReset = true;
			authenticateTimer.Enabled = true;
		}

		private static void OnRegisterTimedEvent(System.Object source, ElapsedEventArgs e)
		{
			// Both handlers pass activeDomain and mainForm as they are when the timer fires.
			csiActionCommand.updateRegister(activeDomain, mainForm);
		}

		private static void OnAutenticateTimedEvent(System.Object source, ElapsedEventArgs e)
		{
			csiActionCommand.checkAuthenticate(activeDomain, mainForm);
		}

		public static void executeTool(object sender, string cmdTool)
		{
			if(cmpResources != null && ! cmdTool.Equals("")) {

				// Tags are mode|argument with exactly two parts; anything else does nothing, so
				// linkHelp and Component.open tags are ignored here. A non-numeric mode makes
				// Convert.ToInt16 throw.
				string[] cmds = cmdTool.Split('|');
				if( cmds != null && cmds.Length == 2) {
					int mode = Convert.ToInt16(cmds[0]);

					// Mode 0 resolves the type in cmpResources, makes sure one object exists and
					// opens the editor on object 1; for example 0|CalcClotoide edits that
					// calculation.
					if(mode == 0) {
						int ot_type = cmpResources.getCsiTypeByName(cmds[1]);
						if (ot_type > 0) {
							cmpResources.checkSingleObj(ot_type);
							csiObject obj = cmpResources.getObject(ot_type, 1);
							if (obj != null) {
								csiActionCommand.ShowDataEdit(cmpResources, mainForm, obj.csiType(), obj.ID);
								return;
							}
						}
					}
					else if(mode == 1) {
						// Mode 1 shows an HTML page from the module's help folder; mode 2 opens
						// the argument as a document.
						csiActionCommand.ShowHtml(cmpResources, mainForm, EdsDIR + "\\modules\\" + app.code + "\\help\\" + cmds[1]);
						return;
					}
					else if(mode == 2) {
						OpenCsiComponent(mainForm, cmds[1], false, false);
						return;
					}
					else if(mode == 3) {
						// Mode 3 opens the list editor for the type, using object 0 only for its
						// list name.
						int ot_type = cmpResources.getCsiTypeByName(cmds[1]);
						if (ot_type > 0) {
							csiObject obj = cmpResources.getObject(ot_type, 0);
							if (obj != null) {
								csiActionCommand.ShowListEditor(cmpResources, mainForm, ot_type, obj.objectListName(), true);
							}
						}
					}
				}
			}
		}

		// formato chiave 1234-4567-ABCD-DEFG
		public static string setProductKeyWith(string productKey)
		{
			// Groups a 16-character key in fours: ABCDEFGHIJKLMNOP gives ABCD-EFGH-IJKL-MNOP. Any
			// other length, an already dashed 19-character key included, is returned unchanged.
			if(productKey.Length != 16) {
				return productKey;
			}

			return string.Format("{0}{1}{2}{3}-{4}{5}{6}{7}-{8}{9}{10}{11}-{12}{13}{14}{15}", 
					productKey[0], productKey[1], productKey[2], productKey[3],
					productKey[4], productKey[5], productKey[6], productKey[7],
					productKey[8], productKey[9], productKey[10], productKey[11],
					productKey[12], productKey[13], productKey[14], productKey[15]);
		}

		public static void CheckScadenzaByServer(string SoftKeyFilename, string email)
		{
			SoftKey.AuthenticateObject authObj = null;
			
			string productKey = setProductKeyWith(csiConfig.getValue("Protection.ProductKey", ""));
			// bHybernate is set true before anything else, so every early return below leaves the
			// app hibernated.
			bHybernate = true;

			// Any exception while reading the licence setup or calling the server, such as no
			// network, returns at once.
			try {
				SoftKey.LicenseConfig licenseConfig = SoftKey.getLicenseConfig();
				short[] sInstCode = SoftKey.getInstallationCode(SoftKeyFilename);
			
				string AppCode = getLicenseAppCode("");
				// Subscription licences authenticate with the sub suffix, e.g. SS2024sub.
				if(subscription)
					AppCode = getLicenseAppCode("sub");

				// The server from the licence config receives the email, the dashed product key,
				// the app code, the compact version, and the installation and activation codes
				// converted to strings.
				authObj = SoftKey.authenticateLicense6(licenseConfig.server, email, productKey, AppCode, versionInfo.getCompactVersion(), 
					SoftKey.CodeToString(sInstCode), 
					SoftKey.CodeToString(SoftKey.getActivationCode(SoftKeyFilename, sInstCode)));
			}
			catch (Exception) {
				// opzione in caso di assenza della rete
				return;
			}

			// No answer, or an answer with bError, leaves the app hibernated.
			if (authObj == null)
				return;

			if (authObj.bError) {
				// opzione in caso di problemi di rete o errori di autenticazione
				return;
			}

			// verifica la validità del flag
			long flag = authObj.getFlag();
			if( authObj.getFlag() > long.MaxValue) {
				return;
			}
			else {
				flag = authObj.getFlag();
			}

			// controlla la data minima ricevuta dal server con la data locale sicura
			// se la data ricevuta è inferiore alla data corrente l'applicazione rimane spenta
			DateTime? result = authObj.scadenza;
			// The expiry is compared with GetCurrentTime, which prefers the web server's Date
			// header; a missing expiry passes, and an expiry earlier than now returns.
			DateTime current = GetCurrentTime();
			if(result != null) {
				if(result < current) {
					return;
				}
			}

			// Reached only when every check passed.
			bHybernate = false;
		}

		public static void newElement(csiComponent component, int ot_type, string filter)
		{
			// -1 means no limit; otherwise a new element is allowed only while the current count
			// is below the maximum. Example: a maximum of 5 with 5 present shows the message
			// ending in max: 5.
			int numObjects = component.getNumMaxObjects(ot_type);

			if( numObjects == -1 || numObjects > component.getDataCount(ot_type)) {

				// cerca di ottenere il filtro se presente
				string reference = "";
				// The reference comes from the filter: LINK='abc' gives abc with the closing quote
				// trimmed; FIELD=val gives val; a filter with more than one = gives none. Action
				// 198 runs without a reference, 200 with it.
				if (filter.StartsWith("LINK='")) {
					reference = filter.Substring(6);
					if (reference[reference.Length - 1] == '\'')
						reference = reference.Substring(0, reference.Length - 1);
				}
				else if (filter.Contains("=")) {
					string[] filters = filter.Split('=');
					if (filters != null & filters.Length == 2)
						reference = filters[1];
				}

				if (reference.Equals("")) {
					component.ExecuteAction(mainForm, 198, ot_type, 0, "");
				}
				else {
	 				component.ExecuteAction(mainForm, 200, ot_type, 0, reference);
				}
			}
			else {
				csiActionCommand.ShowMessage(component, mainForm, "Impossibile aggiungere altri elementi max: " + numObjects.ToString());
			}
		}

		public static void showEditHelp(csiObject csiObj)
		{
			// Help lookup: edit help first, then object help. Addresses starting with http go
			// straight to ShowHelp; a local file that does not exist is replaced by the object
			// help, and only an existing file is shown.
			if (csiObj != null) {
				string helpFilename = csiObj.component.createHelpObject(csiObj, "edit");
				if (helpFilename.Equals(""))
					helpFilename = csiObj.component.createHelpObject(csiObj, "object");

				if(! helpFilename.Equals("")) {
					if (helpFilename.StartsWith("http")) {
						csiActionCommand.ShowHelp(csiObj.component, mainForm, helpFilename);
					}
					else {
						if (!File.Exists(helpFilename))
							helpFilename = helpFilename = csiObj.component.createHelpObject(csiObj, "object");

						if (File.Exists(helpFilename)) {
							csiActionCommand aCommand = new csiActionCommand(csiObj.component, mainForm);
							aCommand.ShowHelp(helpFilename);
						}
					}
				}
			}
		}

		public static void editPrint(csiObject csiObj, int mode)
		{
			// Runs only when the object has a template in slot 0; it sends command 27 with the
			// object's type, ID and the given mode through the component's switchCommand.
			if (csiObj != null && ! csiObj.getDataEditTemplate(0).Equals("")) {
				csiActionCommand aCommand = new csiActionCommand(csiObj.component, mainForm);
				aCommand.cmd = 27;
				aCommand.ot_type = csiObj.csiType();
				aCommand.objID = csiObj.ID;
				aCommand.mode = mode;
				csiObj.component.switchCommand(aCommand);
			}
		}
	}
}
