/*
 * Hosts an exam browser inside a WinForms parent form. LaunchBrowser first looks for a Firefox or
 * Chrome host assembly beside the executable and starts it through reflection. Otherwise it embeds
 * a WebBrowser control with a custom user agent, host-name filtering and hotkeys that post
 * messages to the parent. GetPlugins builds a DynamicPluginRouter from the security helper's
 * methods, this class's own methods and every plugin found in the Plugins folder. LoadIE then
 * exposes that router to page script, so GetPlugins has to run before LaunchBrowser. Calls such as
 * SetValue, SetProgramID and SetLanguage reach the security configuration and every loaded plugin.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SBrowser;

namespace BRIDATOR.BrowsersInterface
{
    /// <summary>
    /// Holds the state shared by launching, filtering and plugin routing; one instance serves one
    /// parent form and one embedded control.
    /// </summary>
    public class BrowserHelper
    {
        /// <summary>
        /// Signature for a host-supplied callback that receives whether task switching is allowed.
        /// </summary>
        public delegate void ConfigureAllowTaskSwitchingHandler(Boolean blnAllow);

        public ConfigureAllowTaskSwitchingHandler ConfigureAllowTaskSwitchingHandlerCallback { get; set; }

        /// <summary>
        /// Signature for a host-supplied callback that receives whether running in a virtual
        /// machine is allowed.
        /// </summary>
        public delegate void ConfigureAllowVirtualMachineHandler(Boolean blnAllow);


        public ConfigureAllowVirtualMachineHandler ConfigureAllowVirtualMachine { get; set; }

        private const string FIREFOX_DLL_NAME = "FireFoxBrowser.dll";

        private const string CHROME_DLL_NAME = "ChromeBrowser.dll";

        /// <summary>
        /// Assigned only at the end of GetPlugins; LoadIE hands it to the control as
        /// ObjectForScripting, so page script reaches it through window.external.
        /// </summary>
        private DynamicPluginRouter _dynamicPluginRouter;
        /// <summary>
        /// Starts empty and is replaced by GetPlugins; the Messages, SBProperties, SetValue and
        /// Set* calls only reach plugins that are in this list at the time of the call.
        /// </summary>
        private List<SBrowserPluginInterface> _plugins = new List<SBrowserPluginInterface>();
        private Form _parentForm;
        private ArrayList _parentForms;
        /// <summary>
        /// GetPristinePath uses this root only when a P: drive exists.
        /// </summary>
        private string _networkPristinePath = Path.Combine(Path.Combine("P:\\", "BRIDATOR"), "Exam Files");
        private string _webserviceBaseURL;
        /// <summary>
        /// In-memory key/value store shared by SetValue and GetValue; it lives as long as this
        /// instance.
        /// </summary>
        private Dictionary<string, string> _jsVariables = new Dictionary<string, string>();
        /// <summary>
        /// log appends its file name directly to this value, so it must end with a directory
        /// separator; nothing is logged while the folder is missing.
        /// </summary>
        private string _logPath = @"C:\temp\BELDEZO\";
        private string _userAgentString = string.Empty;
        /// <summary>
        /// Host names compared exactly and without regard to case; an entry of "*" admits every
        /// host. A null or empty list admits nothing once OnInvalidDomain is set.
        /// </summary>
        public string[] DomainWhitelist;
        /// <summary>
        /// Pipe-separated entries; an entry blocks a navigation when it contains the target host as
        /// a case-sensitive substring.
        /// </summary>
        public string URLBlackList = string.Empty;
        /// <summary>
        /// Custom window messages sit at offsets from WM_USER, so they cannot collide with system
        /// messages; the parent form's window procedure must recognise the same values.
        /// </summary>
        private const int WM_USER = 0x0400;
        private const int WM_INFORMATION = WM_USER + 1793;
        private const int WM_CLOSE_BROWSER = WM_USER + 260;
        private const int WM_INVALID_DOMAIN = WM_USER + 259;
        /// <summary>
        /// PostMessage queues the message for the parent's thread and returns without waiting for
        /// it to be handled.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "PostMessage")]
        private static extern bool PostMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);
        public SecurityJSInterface.JSInterface ISecurityConfiguration { get; set; }

        /// <summary>
        /// Nested delegate matched by name to Hide when AddGenericMethodRouter binds "Hide".
        /// </summary>
        public delegate int HideDelegate();


        /// <summary>
        /// Created only by LoadIE. GetUserAgentString reads its Version, so before LoadIE that read
        /// throws, the catch swallows it, and the result is an empty string.
        /// </summary>
        public WebBrowser _webBrowser;

        public string SBVersion { get; set; }

        public string EnvironmentName { get; set; }

        public long ProgramID { get; set; }

        public string PristineFilePath { get; set; }

        public bool IsAnRDPSession { get; set; }

        public bool IsVirtualMachine { get; set; }

        public bool IsNetworkOnWiFi { get; set; }

        public string DownloadXMLID { get; set; }

        public bool HideBrowser { get; set; } = false;




        public bool UseRenderingEngineUA { get; set; } = false;

        public string LanguageCode { get; set; } = null;

        /// <summary>
        /// The getter builds the string lazily on first read. Assigning discards the given value
        /// and rebuilds from the current flags and plugin list.
        /// </summary>
        public string UserAgentString
        {
            get
            {
                // _userAgentString is never null here: it starts as string.Empty and
                // GetUserAgentString returns at least string.Empty.
                if (string.IsNullOrEmpty(_userAgentString.Trim()))
                {
                    _userAgentString = GetUserAgentString();
                }
                return _userAgentString;
            }
            set
            {
                _userAgentString = GetUserAgentString();
            }
        }

        public string Logpath
        {
            get { return _logPath; }
            set { _logPath = value; }
        }



        public string BrowserVersion { get; set; }



        /// <summary>
        /// Write-only inputs. The Firefox and Chrome paths pass _parentForm as it was set through
        /// this setter, while LoadIE overwrites it with its own parent argument.
        /// </summary>
        public   Form ParentForm {set { _parentForm = value; } }
        public ArrayList ParentFormList{set{_parentForms = value; } }
        /// <summary>
        /// Pushes the dictionary to the plugins loaded so far; if set before GetPlugins, nothing
        /// receives it.
        /// </summary>
        public  Dictionary<string, string> Messages
        {
            set
            {
                foreach (var plugin in _plugins)
                {
                    plugin.SetMessages(value);
                }
            }
        }

        /// <summary>
        /// Same rule as Messages: only plugins already in _plugins receive the properties.
        /// </summary>
        public Dictionary<string, string> SBProperties
        {
            set
            {
                foreach (var plugin in _plugins)
                {
                    plugin.SetSBProperties(value);
                }
            }
        }

        public BrowserHelper(string webserviceBaseURL)
        {
            _webserviceBaseURL = webserviceBaseURL;
        }

        /// <summary>
        /// Order of preference: Firefox assembly, then Chrome assembly, then the embedded control.
        /// Once a host DLL file exists, that branch returns even if its type or method cannot be
        /// found, so the embedded control is not used as a fallback.
        /// </summary>
        public void LaunchBrowser(Form parent, string startUpURL, string webserviceBaseURL)
        {
            string applicationPath = Application.StartupPath;
            if (System.IO.File.Exists(Path.Combine(applicationPath, FIREFOX_DLL_NAME)))
            {
                LoadFireFoxBrowser(startUpURL);
                return;
            }
            if (System.IO.File.Exists(Path.Combine(applicationPath, CHROME_DLL_NAME)))
            {
                LoadChromeBrowser(startUpURL);
                return;
            }

            LoadIE(startUpURL, webserviceBaseURL, parent);
        }

        /// <summary>
        /// Configures the embedded control and wires the two handlers before the first navigation,
        /// so the startup URL is already subject to the filter and hotkeys.
        /// </summary>
        private void LoadIE(string startUpURL, string webserviceBaseURL, Form parent)
        {
            _parentForm = parent;
            _webBrowser = new WebBrowser();
            _webBrowser.Visible = true;
            _webBrowser.Parent = parent;
            _webBrowser.Dock = DockStyle.Fill;
            _webBrowser.Location = new Point(0, 0);
            _webBrowser.Size = parent.Size;
            _webBrowser.PreviewKeyDown += new PreviewKeyDownEventHandler(WebBrowser_PreviewKeyDown);
            _webBrowser.Navigating += _webBrowser_Navigating;
            _webBrowser.ScriptErrorsSuppressed = true;
            _webBrowser.IsWebBrowserContextMenuEnabled = false;
            _webBrowser.AllowWebBrowserDrop = false;

            // Runs after the control exists, because the version part of the string is read from
            // _webBrowser.Version.
            var ua = GetUserAgentString();
            _userAgentString = ua;

            // The refresh option is sent first, then the new string. Both apply to the process's
            // urlmon session, so requests from the control after this point carry the custom
            // agent. The length passed is the character count, which equals the byte count under
            // ANSI marshalling for ASCII text.
            UrlMkSetSessionOption(URLMON_OPTION_USERAGENT_REFRESH, null, 0, 0);
            UrlMkSetSessionOption(URLMON_OPTION_USERAGENT, ua, ua.Length, 0);

            // A null or empty startup URL leaves the control blank until something else navigates.
            if (!string.IsNullOrEmpty(startUpURL))
            {
                _webBrowser.Navigate(startUpURL);
            }


            BrowserVersion = _webBrowser.Version.Major.ToString() + "." + _webBrowser.Version.Minor.ToString();

            // After this assignment, script in the page can call the routed methods through
            // window.external.
            _webBrowser.ObjectForScripting = _dynamicPluginRouter;
        }

        /// <summary>
        /// Builds the agent string from the browser version, OS major.minor, RDP/VM flags, version
        /// and download id properties, the code/version pair of each loaded plugin, and a Wi-Fi
        /// suffix. Any exception, including a missing control, yields an empty string.
        /// </summary>
        private string GetUserAgentString()
        {
            string rv = string.Empty;
            try
            {
                // Browser Version
                string strVersion = _webBrowser.Version.Major.ToString() + "." + _webBrowser.Version.Minor.ToString();

                // OS Version
                string osversion = System.Environment.OSVersion.Version.Major.ToString() + "." + System.Environment.OSVersion.Version.Minor.ToString();

                // SB Version
                string SBVersion = this.SBVersion;

                // RDP VM Session Flag
                string strVM = "";
                // Each flag adds its token followed by "; ", so both set gives "RDPSESSION; VM; ".
                if (IsAnRDPSession) { strVM += "RDPSESSION; "; }
                if (IsVirtualMachine) { strVM += "VM; "; }

                // Network On WIFI
                string wifi = IsNetworkOnWiFi ? "/Wifi" : "";

                string plugins = string.Empty;
                // The plugin list is empty before GetPlugins, so calling this earlier produces a
                // string without plugin tokens.
                foreach (SBrowserPluginInterface plugin in _plugins)
                {
                    plugins += " " + plugin.GetCode + "/" + plugin.GetVersion;
                }
                // Engine form: starts from the control's own navigator.userAgent, adjusts the
                // Windows and Trident parts, and appends the flags and identifiers after it.
                if (UseRenderingEngineUA)
                {
                    rv = JSUserAgent();

                    if (rv.ToLower().Contains("windows nt 6.2"))
                    {
                        rv = rv.Replace("Windows NT 6.2", osversion);
                    }

                    if (rv.Contains(".NET"))
                    {

                        int ie = rv.IndexOf("Trident");
                        string rv1 = rv.Substring(ie);
                        int trident = rv1.IndexOf(";");
                        int rvc = rv.IndexOf(")");
                        string rvs = rv.Substring(ie + 7, trident);
                        rv = rv.Replace(rv.Substring(ie, rvc - ie), rv1);
                    }
                    rv = string.Format("{0} {1} SecureBrowser/{2} WINGCOSB /{3} {4}{5}", rv, strVM, SBVersion, DownloadXMLID, plugins, wifi);
                }
                else
                {
                    // Synthetic form: the engine string is read only to borrow its Trident token;
                    // everything else is composed from the values gathered above.
                    rv = JSUserAgent();

                    string trident = GetTridentVersion(rv);

                    // Without a Trident token the segment is left out. Otherwise, for example,
                    // "/7.0" becomes "Trident/7.0" in front of the rv: version.
                    if (string.IsNullOrEmpty(trident))
                    {
                        rv = string.Format("Mozilla/5.0 (Windows NT {1}; {2}; rv:{0}) like Gecko SecureBrowser/{3} WINGCOSB/{4} {5} {6}", strVersion, osversion, strVM, SBVersion, DownloadXMLID, plugins, wifi);
                    }
                    else
                        rv = string.Format("Mozilla/5.0 (Windows NT {1}; {2}; Trident{7}; rv:{0}) like Gecko SecureBrowser/{3} WINGCOSB/{4} {5} {6}", strVersion, osversion, strVM, SBVersion, DownloadXMLID, plugins, wifi, trident);
                }
            }
            catch (Exception ex)
            {

            }
            return rv;
        }

        /// <summary>
        /// Returns the text after "Trident" up to the next ";" or, failing that, the next ")". For
        /// "...x64; Trident/7.0; rv:11.0) like Gecko", rv1 is "Trident/7.0; rv:11.0)...", its ";"
        /// is at index 11, 11 - 7 = 4, and the result is "/7.0".
        /// </summary>
        private string GetTridentVersion(string rv)
        {
            // Mozilla/5.0 (Windows NT 6.2;  Win64; x64; Trident/7.0; rv:11.0) like Gecko
            // Mozilla/5.0 (Windows NT 6.2;  Win64; x64; Trident/8.0; rv:11.0) like Gecko

            string trident = string.Empty;
            try
            {
                int trd = "Trident".Length;
                // When "Trident" is absent, IndexOf gives -1 and Substring(-1) throws. The empty
                // catch then returns string.Empty, which callers treat as no Trident token.
                int ie = rv.IndexOf("Trident");
                string rv1 = rv.Substring(ie);
                int trident1 = rv1.IndexOf(";") - trd;
                int rvc = rv.IndexOf(")");

                // A negative length means no ";" follows the token, so the closing ")" bounds it
                // instead.
                if (trident1 < 0)
                {
                    trident1 = rv1.IndexOf(")") - trd;
                }

              
                trident = rv.Substring(ie + trd, trident1);
            }
            catch { }

            return trident;
        }

        /// <summary>
        /// Reads the engine's real agent string by writing a script into a throwaway about:blank
        /// control and calling it. document.write appends the agent after the script text, so
        /// skipping script.Length characters leaves just the agent. A new control is created on
        /// every call.
        /// </summary>
        private static string JSUserAgent()
        {
            string script = "<script type='text/javascript'>function getUserAgent(){document.write(navigator.userAgent)}</script>";

            WebBrowser webBrowserForUserAgent = new WebBrowser { Url = new Uri("about:blank") };
            webBrowserForUserAgent.Navigate("about:blank");

            webBrowserForUserAgent.Document.Write(script);
            webBrowserForUserAgent.Document.InvokeScript("getUserAgent");

            return webBrowserForUserAgent.DocumentText.Substring(script.Length);
        }
        /// <summary>
        /// Raised with 1 when the host matched the blacklist and with 0 when it was only missing
        /// from the whitelist.
        /// </summary>
        public delegate void InvalidDomainHandler(long lParamTemp, string domainName);
        public InvalidDomainHandler OnInvalidDomain { get; set; }

        private void _webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            // Filtering is active only when a handler is assigned; without one every navigation
            // proceeds.
            if (OnInvalidDomain != null)
            {
                string domain = GetDomainString(e.Url.ToString());

                long lParamTemp = 0;

                List<string> lstdomains = new List<string>();
                if (DomainWhitelist != null)
                { lstdomains = DomainWhitelist.ToList(); }

                List<string> blackllist = new List<string>();
                if (!string.IsNullOrEmpty(URLBlackList))
                { blackllist = URLBlackList.Split('|').ToList(); }



                List<string> lstContains = lstdomains.Where(x => x.Equals(domain, StringComparison.OrdinalIgnoreCase) || x == "*").ToList();

                // Substring test on the raw entry. With blacklist "ads.example.org|x", navigating
                // to example.org is blocked because "ads.example.org" contains it. A URL with an
                // empty host matches every non-empty blacklist entry.
                blackllist = blackllist.Where(x => x.Contains(domain)).ToList();



                if (lstContains.Count <= 0) { lParamTemp = 0; }
                // Assigned after the whitelist result, so a blacklisted host reports 1 even when
                // it is also not whitelisted.
                if (blackllist.Count > 0) { lParamTemp = 1; }

                // Cancelling stops this navigation before the handler runs, so the handler sees
                // the attempted host while the page stays where it was.
                if (lstContains.Count <= 0 || blackllist.Count > 0)
                {
                    e.Cancel = true;

                    OnInvalidDomain(lParamTemp, domain);
                }
            }
        }

        /// <summary>
        /// Returns only the host part. An empty URL gives an empty string; a relative or malformed
        /// URL makes the Uri constructor throw.
        /// </summary>
        private string GetDomainString(string url)
        {

           string rv =  string.Empty;
            if (!string.IsNullOrEmpty(url))
            {
                Uri myUri = new Uri(url);
                url = myUri.Host;
                rv = url;
            }
            return rv;
        }

        /// <summary>
        /// The modifier tests mask individual bits, so extra modifiers still match;
        /// Ctrl+Alt+Shift+Q also posts the close message. _parentForm must be set, which LoadIE
        /// ensures.
        /// </summary>
        private void WebBrowser_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.I && (e.Modifiers & Keys.Shift) == Keys.Shift && (e.Modifiers & Keys.Control) == Keys.Control)
            {
                PostMessage(_parentForm.Handle, WM_INFORMATION, 0, 0);   //Information 
            }

            // Either Ctrl+Alt+Shift+F10 or Ctrl+Shift+Q requests closing.
            bool key = ((e.KeyCode == Keys.F10) && (e.Modifiers & Keys.Shift) == Keys.Shift && (e.Modifiers & Keys.Alt) == Keys.Alt && (e.Modifiers & Keys.Control) == Keys.Control);
            if (!key)
            {
                key = ((e.KeyCode == Keys.Q) && (e.Modifiers & Keys.Shift) == Keys.Shift && (e.Modifiers & Keys.Control) == Keys.Control);
            }

            if (key)
            {
                PostMessage(_parentForm.Handle, WM_CLOSE_BROWSER, 0, 0);   //Close Browser 
            }
        }

        /// <summary>
        /// Reflection contract with the host assembly: a type "FireFoxBrowser.Browser" with a
        /// parameterless constructor and a LoadBrowser method taking the URL and the parent form.
        /// If the type or method is missing, nothing happens and no error is raised.
        /// </summary>
        private void LoadFireFoxBrowser(string startUpURL)
        {
            string firefoxMainDll = Path.Combine(Application.StartupPath, FIREFOX_DLL_NAME);
            if (File.Exists(firefoxMainDll))
            {
                // assume the dll name equals assembly name and class name      
                Assembly dll = Assembly.LoadFile(firefoxMainDll);
                List<string> myTypeNames = new List<string>();
                Type type = dll.GetType("FireFoxBrowser.Browser");
                if (type != null)
                {
                    object c = Activator.CreateInstance(type);
                    MethodInfo methodInfo = type.GetMethod("LoadBrowser");
                    if (methodInfo != null)
                    {
                        var parameters = new object[] { startUpURL, this._parentForm };
                        methodInfo.Invoke(c, parameters);
                    }
                }
            }
        }

        /// <summary>
        /// Same reflection contract as the Firefox loader, using the type "ChromeBrowser.Browser".
        /// </summary>
        private void LoadChromeBrowser(string startUpURL)
        {
            string chromeMainDll = Path.Combine(Application.StartupPath, CHROME_DLL_NAME);
            if (File.Exists(chromeMainDll))
            {
                // assume the dll name equals assembly name and class name      
                Assembly dll = Assembly.LoadFile(chromeMainDll);
                List<string> myTypeNames = new List<string>();
                Type type = dll.GetType("ChromeBrowser.Browser");
                if (type != null)
                {
                    object c = Activator.CreateInstance(type);
                    MethodInfo methodInfo = type.GetMethod("LoadBrowser");
                    if (methodInfo != null)
                    {
                        var parameters = new object[] { startUpURL, _parentForm };
                        methodInfo.Invoke(c, parameters);
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the pristine folder in three steps. If a P: drive exists, the network root is
        /// used and created on demand. Otherwise an existing PristineFilePath is used. As a last
        /// resort the common application data folder is used without creating it. ProgramID 42
        /// appends "\42"; zero or negative adds no subfolder.
        /// </summary>
        private string GetPristinePath()
        {
            string rv = string.Empty;
            if (Directory.Exists("P:\\"))
            {
                rv = _networkPristinePath;
                if (ProgramID > 0)
                {
                    rv = Path.Combine(rv, ProgramID.ToString());
                }
                EnsurePathExists(rv);
            }
            else

                if (!string.IsNullOrEmpty(PristineFilePath) && Directory.Exists(PristineFilePath))
                {
                    rv = PristineFilePath;
                }
                else
                {
                    rv = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BRIDATOR"), "Exam Files");
                    if (ProgramID > 0)
                    {
                        rv = Path.Combine(rv, ProgramID.ToString());
                    }
                }
            return rv;
        }

        private void EnsurePathExists(string FolderPath)
        {
            if (!Directory.Exists(FolderPath))
            {
                Directory.CreateDirectory(FolderPath);
            }
        }

        /// <summary>
        /// Rebuilds the plugin list and router from scratch, so a second call drops earlier
        /// plugins. ISecurityConfiguration should be set first, because AddSecurityRouter copies it
        /// at this point.
        /// </summary>
        public List<SBrowserPluginInterface> GetPlugins()
        {
            SBPluginProperties.SBProperties sbProperties = new SBPluginProperties.SBProperties();
            sbProperties.WebserviceBaseURL = _webserviceBaseURL;
            sbProperties.RemotePristinePath = PristineFilePath;
            sbProperties.ProgramID = ProgramID;
            sbProperties.ParentForm = _parentForm;
            sbProperties.LangCode = LanguageCode;

            // Reset before routing so that methods bound to this instance fan out only to the
            // plugins loaded by this call.
            _plugins = new List<SBrowserPluginInterface>();
            DynamicPluginRouter dynamicPluginRouter = new DynamicPluginRouter();
            dynamicPluginRouter = AddSecurityRouter(dynamicPluginRouter);

            // Each name here needs a public method and a nested delegate named name + "Delegate"
            // on this class. A missing delegate type makes CreateDelegate throw, and that throw is
            // not caught in GetPlugins.
            dynamicPluginRouter = AddGenericMethodRouter(dynamicPluginRouter, "SetProgramID");
            dynamicPluginRouter = AddGenericMethodRouter(dynamicPluginRouter, "SetLanguage");
            dynamicPluginRouter = AddGenericMethodRouter(dynamicPluginRouter, "SetInstitutionId");
            dynamicPluginRouter = AddGenericMethodRouter(dynamicPluginRouter, "GetSecureBrowserVersion");
            dynamicPluginRouter = AddGenericMethodRouter(dynamicPluginRouter, "GoToAlternateURL");
            dynamicPluginRouter = AddGenericMethodRouter(dynamicPluginRouter, "GoToDefaultURL");
            dynamicPluginRouter = AddGenericMethodRouter(dynamicPluginRouter, "SetValue");
            dynamicPluginRouter = AddGenericMethodRouter(dynamicPluginRouter, "GetValue");
            dynamicPluginRouter = AddGenericMethodRouter(dynamicPluginRouter, "Store");
            dynamicPluginRouter = AddGenericMethodRouter(dynamicPluginRouter, "Retrieve");
            dynamicPluginRouter = AddGenericMethodRouter(dynamicPluginRouter, "GetTickCount");
            dynamicPluginRouter = AddGenericMethodRouter(dynamicPluginRouter, "Hide");


            // Offered to plugin constructors that accept the properties object. The values come
            // from the properties as they are at this call.
            object[] args = new object[1] { sbProperties };

            string rv = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (Directory.Exists(Path.Combine(rv, "Plugins")))
            {
                // Searches the Plugins folder beside this assembly, not beside the executable, for
                // file names matching the plugin pattern.
                foreach (string filename in Directory.GetFiles(Path.Combine(rv, "Plugins"), "BRIDATOR.Plugin*.dll"))
                {
                    log("Loading assembly:" + filename);
                    Assembly BRIDATORPluginAssembly = null;
                    try
                    {
                        BRIDATORPluginAssembly = Assembly.LoadFile(filename);
                        if (BRIDATORPluginAssembly != null)
                        {
                            // Types are chosen by PluginInterface but cast to
                            // SBrowserPluginInterface, so a type implementing only the first
                            // throws on the cast and ends processing of that file.
                            foreach (Type type in BRIDATORPluginAssembly.GetTypes().Where(type => type.GetInterfaces().Any(inter => inter == typeof(PluginInterface))).ToList())
                            {
                                SBrowserPluginInterface plugin = null;
                                try
                                {
                                    // The constructor taking the properties object is tried first;
                                    // if it fails for any reason, the parameterless constructor is
                                    // used.
                                    plugin = (SBrowserPluginInterface)Activator.CreateInstance(type, args);
                                }
                                catch (Exception ex)
                                {
                                    plugin = (SBrowserPluginInterface)Activator.CreateInstance(type);
                                }

                                plugin.Init();
                                log("Plugin initiated");
                                // Routing happens before the list add, so a plugin whose routing
                                // throws is not added. Plugins from the same file added before a
                                // failure stay loaded, while later types in that file are skipped.
                                dynamicPluginRouter = GetDynamicPluginRouter(dynamicPluginRouter, plugin);
                                _plugins.Add(plugin);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        if (ex is ReflectionTypeLoadException)
                        {
                            ReflectionTypeLoadException typeLoadException = ex as ReflectionTypeLoadException;
                            Exception[] loaderExceptions = typeLoadException.LoaderExceptions;
                            // Only the first loader exception is logged, which usually names the
                            // missing dependency.
                            log("Cannot load assembly: " + filename + Environment.NewLine + "Loader Exception: " + loaderExceptions[0]);
                        }
                        else
                        {
                            log("Cannot load assembly: " + filename + Environment.NewLine + "Exception: " + ex.Message.ToString() + Environment.NewLine + ex.StackTrace);
                        }
                    }
                }
            }

            this._dynamicPluginRouter = dynamicPluginRouter;
            return _plugins;
        }

        /// <summary>
        /// Binds one of this class's methods into the router under its plain name, using the nested
        /// delegate type for the signature.
        /// </summary>
        private DynamicPluginRouter AddGenericMethodRouter(DynamicPluginRouter dynamicPluginRouter, string methodName)
        {
            log(methodName + " routing started");
            var delegateTypeMessage = Getdelegate(this.GetType(), methodName);
            log(delegateTypeMessage.Name + " read from plugin");
            var delegateObj = Delegate.CreateDelegate(delegateTypeMessage, this, methodName);
            log("Delegate created");
            if (delegateObj != null)
            {
                dynamicPluginRouter.SetMethod(methodName, delegateObj);
                log(methodName + " routing completed");
            }
            return dynamicPluginRouter;
        }

        /// <summary>
        /// Registers every method name SecurityHelper reports, bound to a fresh helper that shares
        /// this instance's security configuration.
        /// </summary>
        private DynamicPluginRouter AddSecurityRouter(DynamicPluginRouter dynamicPluginRouter)
        {
            SecurityHelper securityHelper = new SecurityHelper();
            securityHelper.ISecurityConfiguration = this.ISecurityConfiguration;

            foreach (var methodName in securityHelper.GetMethods())
            {
                var delegateObj = Delegate.CreateDelegate(Getdelegate(securityHelper.GetType(), methodName), securityHelper, methodName);
                if (delegateObj != null)
                {
                    dynamicPluginRouter.SetMethod(methodName, delegateObj);
                }
            }

            return dynamicPluginRouter;
        }

        /// <summary>
        /// Routes each public instance method declared on the plugin's own type under
        /// "code$method". For example, a plugin with code "PRN" and a method Print with a nested
        /// PrintDelegate becomes "PRN$Print". Methods without a matching nested delegate are
        /// skipped silently.
        /// </summary>
        private DynamicPluginRouter GetDynamicPluginRouter(DynamicPluginRouter pluginRouter, SBrowserPluginInterface plugin)
        {
            MethodInfo[] methods = plugin.GetType().GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
            foreach (MethodInfo methodInfo in methods)
            {
                var methodName = methodInfo.Name;
                string virtualMethodName = plugin.GetCode + "$" + methodName;
                Type delegateObj = Getdelegate(plugin.GetType(), methodName);
                if (delegateObj != null)
                {
                    log(methodName + " routing started");
                    var del = Delegate.CreateDelegate(delegateObj, plugin, methodName);
                    if (del != null)
                    {
                        log("Delegate created");
                        pluginRouter.SetMethod(virtualMethodName, del);
                        log(methodName + " routing completed");
                    }
                    else
                    {
                        log("Not able to create delegate");
                    }
                }


            }
            return pluginRouter;
        }

        /// <summary>
        /// For each name the plugin reports, builds open-instance getter and setter delegates from
        /// the SBrowserPluginInterface property and registers the getter under the property name.
        /// The property must exist on that interface with both accessors, or the lookups throw.
        /// </summary>
        private DynamicPluginRouter AddProperties(DynamicPluginRouter pluginRouter, SBrowserPluginInterface plugin)
        {
            List<string> properties = plugin.GetProperties();
            foreach (string propertyName in properties)
            {
                PropertyInfo pi = typeof(SBrowserPluginInterface).GetProperty(propertyName);
                Func<SBrowserPluginInterface, string> getter = (Func<SBrowserPluginInterface, string>)Delegate.CreateDelegate(typeof(Func<SBrowserPluginInterface, string>), null, pi.GetGetMethod());
                Action<SBrowserPluginInterface, string> setter = (Action<SBrowserPluginInterface, string>)Delegate.CreateDelegate(typeof(Action<SBrowserPluginInterface, string>), null, pi.GetSetMethod());
                pluginRouter.SetMethod(propertyName, getter);
            }
            return pluginRouter;
        }

        public delegate void SetProgramIDDelegate(long programid);
        /// <summary>
        /// Forwards to the security configuration when one is set, then to each loaded plugin in
        /// load order. The same pattern applies to SetLanguage and SetInstitutionId.
        /// </summary>
        public void SetProgramID(long programid)
        {
            if (ISecurityConfiguration != null)
            {
                ISecurityConfiguration.SetProgramID(programid);
            }
            foreach (var plugin in _plugins)
            {
                plugin.SetProgramID(programid);
            }
        }

        public delegate void SetLanguageDelegate(string language);
        public void SetLanguage(string language)
        {
            if (ISecurityConfiguration != null)
            {
                ISecurityConfiguration.SetLanguage(language);
            }
            foreach (var plugin in _plugins)
            {
                plugin.SetLanguage(language);
            }
        }
        public delegate void SetInstitutionIdDelegate(long InstitutionId);
        public void SetInstitutionId(long InstitutionId)
        {
            if (ISecurityConfiguration != null)
            {
                ISecurityConfiguration.SetInstitutionId(InstitutionId);
            }
            foreach (var plugin in _plugins)
            {
                plugin.SetInstitutionId(InstitutionId);
            }
        }


        public delegate string GetSecureBrowserVersionDelegate();
        public string GetSecureBrowserVersion()
        {
            return this.SBVersion;
        }

        public delegate void GoToAlternateURLDelegate();
        /// <summary>
        /// Requires the embedded control; on the external-browser paths _webBrowser is null. Does
        /// nothing when no security configuration is set.
        /// </summary>
        public void GoToAlternateURL()
        {
            log("GoToAlternateURL");
            if (ISecurityConfiguration != null)
            {
                string alternateURL = ISecurityConfiguration.GetAltURL();
                _webBrowser.Navigate(alternateURL);
            }
        }

        public delegate void GoToDefaultURLDelegate();
        public void GoToDefaultURL()
        {
            log("GoToDefaultURL");
            if (ISecurityConfiguration != null)
            {
                string defaultURL = ISecurityConfiguration.GetStartURL();
                _webBrowser.Navigate(defaultURL);
            }
        }

        #region Set Value
        public delegate void SetValueDelegate(string key, string value);
        /// <summary>
        /// Adds or overwrites the in-memory entry, then forwards to every plugin. A null key makes
        /// the dictionary throw before any plugin is called.
        /// </summary>
        public void SetValue(string key, string value)
        {
            log("SetValue: key= " + key + ", value =" + value);
            if (!_jsVariables.ContainsKey(key)) { _jsVariables.Add(key, value); }
            else
            {
                this._jsVariables[key] = value;
            }
            foreach (var plugin in _plugins)
            {
                plugin.SetValue(key, value);
            }
        }
        #endregion

        #region Get Value
        public delegate string GetValueDelegate(string key);
        /// <summary>
        /// For a missing key, TryGetValue sets rv to null, so the result is null rather than empty.
        /// </summary>
        public string GetValue(string key)
        {
            log("GetValue: key= " + key);
            string rv = string.Empty;
            this._jsVariables.TryGetValue(key, out rv);
            return rv;
        }
        #endregion

        #region Store Value
        public delegate bool StoreDelegate(string fileName, string fileContent);
        /// <summary>
        /// Writes at most the first 5120 characters under a shared public folder and overwrites any
        /// existing file. Returns false for empty content, a name rejected by GetPathInFolder, or
        /// any I/O error, which is logged instead of thrown.
        /// </summary>
        public bool Store(string fileName, string fileContent)
        {
            log("Store: key= " + fileName + ", value =" + fileContent);

            bool rv = false;
            try
            {
                if (!string.IsNullOrEmpty(fileContent))
                {
                    if (fileContent.Length > 5120)
                    {
                        fileContent = fileContent.Substring(0, 5120);
                    }
                    string alBulkprintLocation = Path.Combine(Environment.ExpandEnvironmentVariables("%public%"), "BRIDATOR");
                    string filePath = GetPathInFolder(alBulkprintLocation, fileName);
                    if (filePath != null)
                    {
                        EnsurePathExists(alBulkprintLocation);
                        File.WriteAllText(filePath, fileContent);
                        rv = true;
                    }
                }
            }
            catch (Exception ex) { log("Error in Store: " + ex.Message); }
            return rv;
        }
        #endregion

        #region Retrieve Value
        public delegate string RetrieveDelegate(string fileName);
        /// <summary>
        /// Returns the file text from the same folder Store uses, or empty when the name is
        /// rejected or the file is missing. Read errors are not caught here.
        /// </summary>
        public string Retrieve(string fileName)
        {
            log("Retrieve: key= " + fileName);

            string rv = string.Empty;
            string alBulkprintLocation = Path.Combine(Environment.ExpandEnvironmentVariables("%public%"), "BRIDATOR");
            string filePath = GetPathInFolder(alBulkprintLocation, fileName);
            if (filePath != null && File.Exists(filePath))
            {
                rv = File.ReadAllText(filePath);
            }

            return rv;
        }
        #endregion

        /// <summary>
        /// Resolves the name against the folder and accepts it only if the result stays inside it.
        /// "..\x.txt" resolves to the parent, fails the prefix test and returns null. The trailing
        /// separator keeps a sibling folder whose name merely starts with the base name from
        /// passing.
        /// </summary>
        private static string GetPathInFolder(string folder, string fileName)
        {
            if (string.IsNullOrEmpty(fileName)) { return null; }
            string basePath = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(Path.Combine(basePath, fileName));
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase) ? fullPath : null;
        }

        public delegate long GetTickCountDelegate();
        /// <summary>
        /// Environment.TickCount is milliseconds since system start as an int. It becomes negative
        /// after about 24.9 days and is widened to long unchanged.
        /// </summary>
        public long GetTickCount()
        {
            return Environment.TickCount;
        }

        /// <returns>
        /// returns 0 - indicates failure
        /// returns 1 - indicates success
        /// </returns>
        public int Hide()
        {
            // Minimizes every open form of the application, not only the parent, and sets
            // HideBrowser. Returns 0 with nothing minimized when no parent form has been set.
            log("Hide");
            int rv = 0;
            if (_parentForm != null)
            {
                foreach (var s in Application.OpenForms)
                {
                    ((Form)s).WindowState = FormWindowState.Minimized;
                    HideBrowser = true;
                }
                rv = 1;
            }
            return rv;
        }

        /// <summary>
        /// Finds the public nested type named methodName + "Delegate", or returns null. This naming
        /// rule is what ties each routed method to its signature.
        /// </summary>
        private Type Getdelegate(Type type, string methodName)
        {
            return type.GetNestedType(methodName + "Delegate");

        }

        /// <summary>
        /// Binds each public method with the given name to the target instance. With overloads, the
        /// last one returned wins; with no match the result is null.
        /// </summary>
        private Delegate GetCurrentDelegateFromStringReflection(Type bulkPrintType, object bulkPrint, string methodName, Type delegateObj)
        {
            Delegate rv = null;
            foreach (MethodInfo mi in bulkPrintType.GetMethods())
            {
                if (mi.Name == methodName)
                {
                    rv = Delegate.CreateDelegate(delegateObj, bulkPrint, mi);
                }
            }
            return rv;
        }

        /// <summary>
        /// urlmon session options: the first sets the user agent and the second asks urlmon to
        /// refresh its cached one.
        /// </summary>
        private const int URLMON_OPTION_USERAGENT = 0x10000001;
        private const int URLMON_OPTION_USERAGENT_REFRESH = 0x10000002;

        [DllImport("urlmon.dll", CharSet = CharSet.Ansi)]
        private static extern int UrlMkSetSessionOption(
                  int dwOption,
                  string pBuffer,
                  int dwBufferLength,
                  int dwReserved);

        /// <summary>
        /// Appends a UTC-stamped, tab-separated line. The folder is never created here, and every
        /// failure is swallowed so logging cannot break a caller.
        /// </summary>
        private void log(string msg)
        {
            try
            {
                if (Directory.Exists(_logPath))
                {
                    File.AppendAllText(_logPath + "log.log", DateTime.UtcNow.ToString("MM/dd/yyyy hh:mm:ss.ff") + "\t" + msg + Environment.NewLine);
                }
            }
            catch { }
        }
    }


}
