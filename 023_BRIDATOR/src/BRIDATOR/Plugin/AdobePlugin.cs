using System.Collections.Generic;
using Newtonsoft.Json;
using SBrowser;
using BRIDATOR;

namespace BRIDATOR.Plugin
{
    /// <summary>
    /// The secure browser plug-in for the Adobe application: Init opens the WebSocket on
    /// 127.0.0.1:8433 that the application connects to; it answers HELO with the pristine path,
    /// program and language it was started with. Scripts reach Send as IAA$Send.
    /// </summary>
    public class AdobePlugin : SBrowserPluginInterface
    {
        private readonly SBPluginProperties.SBProperties _sbProperties;
        private readonly AdobeApp _adobeApp;
        private WebSocketManager _webSocketManager;

        public AdobePlugin(SBPluginProperties.SBProperties sbProperties)
        {
            _sbProperties = sbProperties;
            _adobeApp = new AdobeApp(sbProperties.ParentForm);
        }

        /// <summary>
        /// Scripts name the plug-in by this code, as in IAA$Send, so changing it breaks them.
        /// </summary>
        public string GetCode { get { return "IAA"; } }
        public string GetVersion { get { return GetType().Assembly.GetName().Version.ToString(); } }
        public bool SecurityEnabled { get { return false; } }
        public bool Windowless { get { return true; } }

        public void Init()
        {
            // The parameters are fixed here. A SetProgramID or SetLanguage after Init changes
            // nothing in the HELO reply until Init runs again.
            string parameters = JsonConvert.SerializeObject(new[]
            {
                new WebSocketManager.AdobeParameters { name = "PristinePath", value = _sbProperties.RemotePristinePath },
                new WebSocketManager.AdobeParameters { name = "ProgramID", value = _sbProperties.ProgramID.ToString() },
                new WebSocketManager.AdobeParameters { name = "Language", value = _sbProperties.LangCode }
            });
            _webSocketManager = new WebSocketManager(_adobeApp, parameters, null);
            _webSocketManager.StartCommunication();
        }

        public delegate void SendDelegate(string message);
        /// <summary>
        /// Init must run first; until then _webSocketManager is null.
        /// </summary>
        public void Send(string message)
        {
            _webSocketManager.Send(message);
        }

        public List<string> GetProperties() { return new List<string>(); }
        public void ShowMessage(string message) { _adobeApp.Log(message); }
        public void SetLogPath(string logPath) { _adobeApp.LogPath = logPath; }
        public void SetSBProperties(Dictionary<string, string> properties) { _adobeApp.Properties = properties; }
        /// <summary>
        /// Stored in the shared properties; the app only sees the new value at the next Init.
        /// </summary>
        public void SetProgramID(long programID) { _sbProperties.ProgramID = programID; }
        public void SetLanguage(string language) { _sbProperties.LangCode = language; }
        public void SetMessages(Dictionary<string, string> messages) { }
        public void SetInstitutionId(long institutionId) { }
        public void SetValue(string key, string value) { }
    }
}
