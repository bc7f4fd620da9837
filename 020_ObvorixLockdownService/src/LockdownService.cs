using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.ServiceProcess;
using System.Threading;
using Obvorix.Lockdown.Common;
using Obvorix.Lockdown.Common.Model;

namespace Obvorix.Lockdown.Service
{
    /// <summary>
    /// The Windows service that locks and unlocks users' desktops. It records its install path
    /// (InstallPath under HKLM Software\Obvorix\LockdownService), then serves the named pipe
    /// ObvorixExamServicePipe: one request per connection, read with PipeServices, carried out by
    /// RegistryManager for the requesting user's SID, and the response written back.
    /// </summary>
    public class LockdownService : ServiceBase
    {
        public const string Name = "Obvorix.Lockdown.Service";

        private static readonly object RequestLock = new object();

        public LockdownService()
        {
            ServiceName = Name;
        }

        public static void Main()
        {
            ServiceBase.Run(new LockdownService());
        }

        protected override void OnStart(string[] args)
        {
            LogEvent.WriteEntry("Installed in " + RegistryHelper.ServiceInstallPath, EventLogEntryType.Information);
            new Thread(Listen) { IsBackground = true }.Start();
        }

        private static void Listen()
        {
            // the client opens \\.\pipe\<name>; the server stream takes the bare name.
            string pipeName = PipeServices.PipeName.Substring(PipeServices.PipeName.LastIndexOf('\\') + 1);
            while (true)
            {
                try
                {
                    // each connection is served on its own thread while the next instance waits, so
                    // a client that comes right after another finds the pipe open.
                    NamedPipeServerStream pipe = new NamedPipeServerStream(pipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances);
                    pipe.WaitForConnection();
                    ThreadPool.QueueUserWorkItem(state => Serve(pipe));
                }
                catch (Exception ex)
                {
                    LogEvent.WriteEntry(new ExamException(new RequestStatus(RequestStatusType.NamedPipeConnectionFailure), ex).ToString(), EventLogEntryType.Error);
                }
            }
        }

        private static void Serve(NamedPipeServerStream pipe)
        {
            using (pipe)
            {
                try
                {
                    // requests are carried out one at a time.
                    lock (RequestLock)
                    {
                        HandleConnection(pipe);
                    }
                }
                catch (Exception ex)
                {
                    LogEvent.WriteEntry(new ExamException(new RequestStatus(RequestStatusType.NamedPipeConnectionFailure), ex).ToString(), EventLogEntryType.Error);
                }
            }
        }

        /// <summary>
        /// Reads one request from the pipe and writes its response back, in the format the request
        /// asks for. A request that cannot be read gets its failure back in binary form.
        /// </summary>
        public static void HandleConnection(Stream pipe)
        {
            ServiceRequest request = null;
            ServiceResponse response;
            try
            {
                request = PipeServices.ServiceGetRequest(pipe);
                response = ProcessRequest(request);
            }
            catch (Exception ex)
            {
                response = new ServiceResponse(ExamException.GetRequestStatus(ex));
            }
            PipeServices.ServiceSendResponse(pipe, response,
                request != null ? request.ResponseFormat : PipeServices.SerializationFormat.Binary);
            pipe.Flush();
        }

        /// <summary>
        /// Carries out an authorized request for the SID it names: lock (stop the listed programs,
        /// then apply and save the registry items), unlock to the saved state, forced unlock to the
        /// predefined values, or registry actions, whose items come back with the values read.
        /// </summary>
        private static ServiceResponse ProcessRequest(ServiceRequest request)
        {
            string formatCode;
            if (!Credentials.Validate(request.AuthorizationToken, out formatCode))
                throw new ExamException(new RequestStatus(RequestStatusType.AuthorizationFailure));
            string sid = request.CurrentUserSID;
            if (string.IsNullOrEmpty(sid))
                throw new ExamException(new RequestStatus(RequestStatusType.InvalidUserSid));

            ServiceResponse response = new ServiceResponse(new RequestStatus(RequestStatusType.Success));
            LockdownRequest lockdown = request as LockdownRequest;
            RegistryRequest registry = request as RegistryRequest;
            if (request.Action == ServiceRequest.ActionType.Lock && lockdown != null)
            {
                StopExecutables(lockdown.ExecutablesToStop);
                new RegistryManager(CreateLockdownItems(lockdown, sid), sid).ProcessRequest(RegistryManager.ProcessAction.LockDesktop);
            }
            else if (request.Action == ServiceRequest.ActionType.Unlock)
            {
                new RegistryManager(sid).ProcessRequest(RegistryManager.ProcessAction.UnlockDesktop);
            }
            else if (request.Action == ServiceRequest.ActionType.UnlockForced)
            {
                new RegistryManager(sid).ProcessRequest(RegistryManager.ProcessAction.UnlockDesktopForced);
            }
            else if (request.Action == ServiceRequest.ActionType.Registry && registry != null)
            {
                if (registry.RegistryMergeFile != null)
                    new RegistryManager(sid).ProcessRequest(RegistryManager.ProcessAction.MergeRegistry, registry.RegistryMergeFile);
                List<RegistryItem> items = registry.RegistryActionItems.ConvertAll(a => CreateItem(a, sid));
                new RegistryManager(items, sid).ProcessRequest(RegistryManager.ProcessAction.UpdateRegistry);
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i].RegistryAction == RegistryItem.RegistryActionType.GetValue)
                        registry.RegistryActionItems[i].ValueData = items[i].OriginalValue;
                }
                response.ResponseObj = registry.RegistryActionItems;
            }
            else
            {
                throw new ExamException(new RequestStatus(RequestStatusType.InvalidServiceRequest));
            }
            return response;
        }

        private static void StopExecutables(List<string> executables)
        {
            foreach (string executable in executables)
            {
                foreach (Process process in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(executable)))
                {
                    process.Kill();
                }
            }
        }

        /// <summary>
        /// The predefined items of the request's Block flags, the recovery item that starts the
        /// release client should the lockdown end abnormally, then the request's own registry items.
        /// </summary>
        private static List<RegistryItem> CreateLockdownItems(LockdownRequest request, string sid)
        {
            var blocked = new Dictionary<RegistryItem.RegistryItemType, bool>
            {
                { RegistryItem.RegistryItemType.TaskMgr, request.BlockTaskMgr },
                { RegistryItem.RegistryItemType.LockWS, request.BlockLockWS },
                { RegistryItem.RegistryItemType.ChangePswd, request.BlockChangePswd },
                { RegistryItem.RegistryItemType.LogOff, request.BlockLogOff },
                { RegistryItem.RegistryItemType.ScreenSaver, request.BlockScreenSaver },
                { RegistryItem.RegistryItemType.ScriptDebugger_Debugger, request.BlockScriptDebugger },
                { RegistryItem.RegistryItemType.ScriptDebugger_DebuggerIE, request.BlockScriptDebugger },
                { RegistryItem.RegistryItemType.LanguageBarHelp, request.BlockLanguageBarHelp },
                { RegistryItem.RegistryItemType.SwitchUser, request.BlockSwitchUser },
                { RegistryItem.RegistryItemType.AutoRun, request.BlockAutoRun },
                { RegistryItem.RegistryItemType.LockdownRecovery, true }
            };
            List<RegistryItem> items = new List<RegistryItem>();
            foreach (KeyValuePair<RegistryItem.RegistryItemType, bool> item in blocked)
            {
                if (item.Value)
                    items.Add(RegistryHelper.CreatePredefinedItem(item.Key, sid, true));
            }
            items.AddRange(request.RegistryActionItems.ConvertAll(a => CreateItem(a, sid)));
            return items;
        }

        /// <summary>
        /// A custom registry item for an action item, with the action it asks for: setting a value or
        /// creating a key is left to Apply, which adds or modifies as it finds the registry.
        /// </summary>
        private static RegistryItem CreateItem(RegistryActionItem actionItem, string sid)
        {
            RegistryItem item = new RegistryItem(RegistryItem.RegistryItemType.Custom, RegistryHelper.GetRootKey(actionItem.RootName),
                actionItem.ValueData, null, actionItem.ValueKind, actionItem.SubKey, actionItem.ValueName, sid, true);
            if (actionItem.ValueAction == RegistryActionItem.RegistryValueActionType.GetValue)
                item.RegistryAction = RegistryItem.RegistryActionType.GetValue;
            else if (actionItem.ValueAction == RegistryActionItem.RegistryValueActionType.RemoveValue)
                item.RegistryAction = RegistryItem.RegistryActionType.DeletedValue;
            else if (actionItem.KeyAction == RegistryActionItem.RegistryKeyActionType.RemoveKey)
                item.RegistryAction = RegistryItem.RegistryActionType.DeletedSubKeyAndValue;
            else if (actionItem.KeyAction == RegistryActionItem.RegistryKeyActionType.RemoveTree)
                item.RegistryAction = RegistryItem.RegistryActionType.DeleteSubKeyAndAllSubItems;
            return item;
        }
    }
}
