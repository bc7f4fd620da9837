using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SBrowser;

namespace BRIDATOR
{
    /// <summary>
    /// A secure browser plug-in: it hears the launch values, texts and properties the browser gets.
    /// It stands in BRIDATOR, where SBrowser (021) reaches it.
    /// </summary>
    public interface SBrowserPluginInterface : PluginInterface
    {
        bool SecurityEnabled { get; }
        bool Windowless { get; }
        void ShowMessage(string message);
        void SetLogPath(string logPath);
        void SetMessages(Dictionary<string, string> messages);
        void SetSBProperties(Dictionary<string, string> properties);
        void SetProgramID(long programID);
        void SetLanguage(string language);
        void SetInstitutionId(long institutionId);
        void SetValue(string key, string value);
    }
}

namespace SBrowser
{
    /// <summary>
    /// What BrowserHelper's plug-in scan looks for in Plugins\BRIDATOR.Plugin*.dll.
    /// </summary>
    public interface PluginInterface
    {
        string GetCode { get; }
        string GetVersion { get; }
        void Init();
        List<string> GetProperties();
    }

    public static class SBPluginProperties
    {
        /// <summary>
        /// Handed to a plug-in's constructor.
        /// </summary>
        public class SBProperties
        {
            public string WebserviceBaseURL { get; set; }
            public string RemotePristinePath { get; set; }
            public long ProgramID { get; set; }
            public Form ParentForm { get; set; }
            public string LangCode { get; set; }
        }
    }

    /// <summary>
    /// The browser's ObjectForScripting: a script's call of window.external.Name(...) runs the
    /// delegate set under that name.
    /// </summary>
    [ComVisible(true)]
    public class DynamicPluginRouter : DynamicObject
    {
        private readonly Dictionary<string, Delegate> _methods = new Dictionary<string, Delegate>();

        public void SetMethod(string name, Delegate method)
        {
            _methods[name] = method;
        }

        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
        {
            Delegate method;
            result = _methods.TryGetValue(binder.Name, out method) ? method.DynamicInvoke(args) : null;
            return method != null;
        }

        public override IEnumerable<string> GetDynamicMemberNames()
        {
            return _methods.Keys;
        }
    }
}
