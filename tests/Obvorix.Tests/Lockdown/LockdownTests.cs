/*
 * These tests run lock and unlock requests through the service's connection handler over an
 * in-memory stream, apply and restore registry items directly, and check the client's checks,
 * logging and status messages. Each test instance gets its own random SID, and Value and SetValue
 * work under HKEY_USERS\sid. The service's actions on Registry.CurrentUser land under that SID, so
 * the tests can read them there. Exchange serializes a request made by NewRequest, hands the same
 * stream to the service, and reads the response that the service appends. Dispose removes both the
 * SID's hive and the service's per-SID state key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using Obvorix.Lockdown.API;
using Obvorix.Lockdown.Common;
using Obvorix.Lockdown.Common.Model;
using Obvorix.Lockdown.Service;
using Xunit;

namespace Obvorix.Tests.Lockdown
{
    /// <summary>
    /// The lockdown client, protocol and service on Mono's emulated registry, for a SID of the
    /// test's own (HKEY_USERS\sid and the service's state key for it, both removed afterwards).
    /// </summary>
    public class LockdownTests : IDisposable
    {
        /// <summary>
        /// Starts with a backslash because Value and SetValue append it directly to _sid, giving
        /// "sid\Software\...\System", where DisableTaskMgr is read.
        /// </summary>
        private const string Policies = @"\Software\Microsoft\Windows\CurrentVersion\Policies\System";
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own SID and its own
        /// registry values.
        /// </summary>
        private readonly string _sid = "S-1-5-21-7-7-" + Guid.NewGuid().ToString("N");

        public LockdownTests()
        {
            // the recovery item's path; set so the service does not record this folder as its own.
            RegistryHelper.ServiceInstallPath = Path.GetTempPath();
        }

        /// <summary>
        /// The false argument makes a missing key no error, so tests that never create the
        /// service's state key can still clean up.
        /// </summary>
        public void Dispose()
        {
            Registry.Users.DeleteSubKeyTree(_sid, false);
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\Obvorix\LockdownService\SID\" + _sid, false);
        }

        /// <summary>
        /// Gives null both for a missing key and for a missing value, so Assert.Null covers either
        /// case.
        /// </summary>
        private object Value(string subKey, string name)
        {
            RegistryKey key = Registry.Users.OpenSubKey(_sid + subKey);
            return key == null ? null : key.GetValue(name);
        }

        /// <summary>
        /// CreateSubKey opens the key or creates it, so a value can be set before its key exists.
        /// </summary>
        private void SetValue(string subKey, string name, object value, RegistryValueKind kind)
        {
            Registry.Users.CreateSubKey(_sid + subKey).SetValue(name, value, kind);
        }

        private LockdownRequest NewRequest(string token)
        {
            return new LockdownRequest
            {
                Action = ServiceRequest.ActionType.Lockdown,
                AuthorizationToken = token,
                CurrentUserSID = _sid,
                ResponseFormat = PipeServices.SerializationFormat.Binary
            };
        }

        // the request goes through the service as its pipe server hands it on: one stream carries
        // the request in and the response out.
        private static RequestStatus Exchange(ServiceRequest request)
        {
            using (MemoryStream pipe = new MemoryStream())
            {
                PipeServices.ClientSendRequest(pipe, request);
                // The service writes its response after the request bytes, so the response is read
                // from here; reading from 0 would parse the request again.
                long responseStart = pipe.Position;
                pipe.Position = 0;
                // The read at responseStart depends on the service finishing its read at the
                // request's end and writing its response there.
                LockdownService.HandleConnection(pipe);
                pipe.Position = responseStart;
                return PipeServices.ClientGetResponse(pipe, request.ResponseFormat).Status;
            }
        }

        [Fact]
        public void LockAndUnlockThroughTheServiceRestoreTheUsersSettings()
        {
            // A screen saver value is set so that BlockScreenSaver's removal and its later return
            // can both be checked.
            SetValue(@"\Control Panel\Desktop", "SCRNSAVE.EXE", "mine.scr", RegistryValueKind.String);
            SetValue(@"\Software\ObvorixTest", "Zone", 5, RegistryValueKind.DWord);
            LockdownRequest request = NewRequest(Credentials.GetToken("ExamClientUser", "EXAM_CLIENT_PASSWORD"));
            request.BlockTaskMgr = true;
            request.BlockScreenSaver = true;
            request.RegistryActionItems.Add(new RegistryActionItem(Registry.CurrentUser, @"Software\ObvorixTest", RegistryValueKind.DWord,
                "Zone", 0, RegistryActionItem.RegistryValueActionType.CreateOverwrite));

            Assert.Equal(RequestStatusType.Success, Exchange(request).RequestType);
            Assert.Equal(1, Value(Policies, "DisableTaskMgr"));
            Assert.Null(Value(@"\Control Panel\Desktop", "SCRNSAVE.EXE"));
            Assert.Equal(0, Value(@"\Software\ObvorixTest", "Zone"));
            // The run entry points at the client executable. The constructor's ServiceInstallPath
            // keeps the service from using the test folder for it.
            Assert.EndsWith("Obvorix.Lockdown.Client.exe", (string)Value(@"\Software\Microsoft\Windows\CurrentVersion\Run", "CPExamRelease"));
            // LState is the service's saved state for this SID, which the release reads back.
            Assert.NotNull(Registry.LocalMachine.OpenSubKey(@"Software\Obvorix\LockdownService\SID\" + _sid).GetValue("LState"));

            // The same request object is sent again with only its action changed, so the release
            // uses the same token and SID.
            request.Action = ServiceRequest.ActionType.ReleaseOriginalLockdown;
            Assert.Equal(RequestStatusType.Success, Exchange(request).RequestType);
            Assert.Null(Value(Policies, "DisableTaskMgr"));
            Assert.Equal("mine.scr", Value(@"\Control Panel\Desktop", "SCRNSAVE.EXE"));
            Assert.Equal(5, Value(@"\Software\ObvorixTest", "Zone"));
            Assert.Null(Value(@"\Software\Microsoft\Windows\CurrentVersion\Run", "CPExamRelease"));
            // The release deletes the state key, and Dispose's deletion of it then finds nothing.
            Assert.Null(Registry.LocalMachine.OpenSubKey(@"Software\Obvorix\LockdownService\SID\" + _sid));
        }

        // an unlock whose saved state cannot be read fails, while a new lock with that state goes on
        [Fact]
        public void AnUnlockFromAnUnreadableSavedStateFailsButANewLockGoesOn()
        {
            // A value that the service cannot read back as a saved state.
            Registry.LocalMachine.CreateSubKey(@"Software\Obvorix\LockdownService\SID\" + _sid).SetValue("LState", "not a saved state");
            LockdownRequest request = NewRequest(Credentials.GetToken("ExamClientUser", "EXAM_CLIENT_PASSWORD"));
            request.BlockTaskMgr = true;

            request.Action = ServiceRequest.ActionType.ReleaseOriginalLockdown;
            Assert.Equal(RequestStatusType.RestoreDesktopFailed, Exchange(request).RequestType);

            request.Action = ServiceRequest.ActionType.Lockdown;
            // The failed release does not block a later lock, which writes over the unreadable
            // state.
            Assert.Equal(RequestStatusType.Success, Exchange(request).RequestType);
            Assert.Equal(1, Value(Policies, "DisableTaskMgr"));
        }

        [Fact]
        public void TheServiceRefusesAnUnauthorizedRequestAndOneWithoutSid()
        {
            // This request has a valid SID and a bad token, so the token check alone fails it.
            Assert.Equal(RequestStatusType.AuthorizationFailure, Exchange(NewRequest("not a token")).RequestType);
            LockdownRequest request = NewRequest(Credentials.GetToken("ExamClientUser", "EXAM_CLIENT_PASSWORD"));
            request.CurrentUserSID = null;
            request.BlockTaskMgr = true;
            // With a valid token but no SID, the request is refused and, per the next line,
            // nothing is written under the test SID.
            Assert.Equal(RequestStatusType.InvalidUserSid, Exchange(request).RequestType);
            Assert.Null(Value(Policies, "DisableTaskMgr"));
        }

        [Fact]
        public void TheClientRefusesALockWithoutTokenOrWithADeleteItem()
        {
            LockdownServices lockdown = new LockdownServices();
            // No token is set, so the client refuses the lock itself.
            Assert.Equal(RequestStatusType.AuthorizationFailure, lockdown.LockDesktop().RequestType);
            lockdown.RegistryActionItems.Add(new RegistryActionItem(Registry.CurrentUser, @"Software\ObvorixTest", RegistryValueKind.DWord,
                "Zone", 0, RegistryActionItem.RegistryValueActionType.Delete));
            // There is still no token, yet the result is LockdownActionItemError, so a Delete item
            // is checked before the token.
            Assert.Equal(RequestStatusType.LockdownActionItemError, lockdown.LockDesktop().RequestType);
        }

        [Fact]
        public void RegistryItemsAppliedSerializedAndReadBackRestoreTheOriginals()
        {
            // The string, binary and multi-string values check that restore brings back each value
            // kind.
            SetValue(@"\Software\ObvorixTest", "Name", "before", RegistryValueKind.String);
            SetValue(@"\Software\ObvorixTest", "Bytes", new byte[] { 1, 2, 3 }, RegistryValueKind.Binary);
            SetValue(@"\Software\ObvorixTest", "Lines", new[] { "a", "b" }, RegistryValueKind.MultiString);
            List<RegistryItem> items = new List<RegistryItem>
            {
                RegistryHelper.CreatePredefinedItem(RegistryItem.RegistryItemType.TaskMgr, _sid, true),
                new RegistryItem(RegistryItem.RegistryItemType.Custom, Registry.CurrentUser, "after", null, RegistryValueKind.String,
                    @"Software\ObvorixTest", "Name", _sid, true),
                new RegistryItem(RegistryItem.RegistryItemType.Custom, Registry.CurrentUser, new byte[] { 9 }, null, RegistryValueKind.Binary,
                    @"Software\ObvorixTest", "Bytes", _sid, true),
                new RegistryItem(RegistryItem.RegistryItemType.Custom, Registry.CurrentUser, new[] { "z" }, null, RegistryValueKind.MultiString,
                    @"Software\ObvorixTest", "Lines", _sid, true)
            };
            // Apply records each value it replaces so that Restore can put it back.
            items.ForEach(item => item.Apply());
            Assert.Equal(1, Value(Policies, "DisableTaskMgr"));
            Assert.Equal("after", Value(@"\Software\ObvorixTest", "Name"));

            // One string per item, so there are four.
            List<string> state = RegistryItem.Serialize(items);
            Assert.Equal(4, state.Count);
            Assert.DoesNotContain("before", state[1]);
            List<RegistryItem> readBack = RegistryItem.Deserialize(state, _sid);

            Assert.Equal(RegistryItem.RegistryItemType.TaskMgr, readBack[0].ItemType);
            // The Policies key did not exist under the new SID, so applying the TaskMgr item
            // recorded both key and value as added.
            Assert.Equal(RegistryItem.RegistryActionType.AddedSubKeyAndValue, readBack[0].RegistryAction);
            Assert.Equal(RegistryItem.UpdateStatus.Applied, readBack[1].Status);
            Assert.Equal(RegistryItem.RegistryActionType.ModifiedValue, readBack[1].RegistryAction);
            Assert.Equal(_sid + @"\Software\ObvorixTest", readBack[1].SubKey);
            Assert.Equal("before", readBack[1].OriginalValue);
            // Restoring takes out what was added (DisableTaskMgr) and writes the originals back.
            readBack.ForEach(item => item.Restore());
            Assert.Null(Value(Policies, "DisableTaskMgr"));
            Assert.Equal("before", Value(@"\Software\ObvorixTest", "Name"));
            Assert.Equal(new byte[] { 1, 2, 3 }, Value(@"\Software\ObvorixTest", "Bytes"));
            Assert.Equal(new[] { "a", "b" }, Value(@"\Software\ObvorixTest", "Lines"));
        }

        // a key deleted with no value in it is created again on restore
        [Fact]
        public void AnEmptyKeyDeletedWithItsMissingValueComesBackOnRestore()
        {
            Registry.Users.CreateSubKey(_sid + @"\Software\ObvorixTest");
            // The item is given the delete action beforehand. Its value is null, and the key holds
            // no Name value.
            RegistryItem item = new RegistryItem(RegistryItem.RegistryItemType.Custom, Registry.CurrentUser, null, null, RegistryValueKind.String,
                @"Software\ObvorixTest", "Name", _sid, true) { RegistryAction = RegistryItem.RegistryActionType.DeletedSubKeyAndValue };
            item.Apply();
            Assert.Equal(RegistryItem.RegistryActionType.DeletedSubKeyAndValue, item.RegistryAction);
            Assert.Null(Registry.Users.OpenSubKey(_sid + @"\Software\ObvorixTest"));

            // Restore creates the deleted key again but no value in it, since none existed.
            item.Restore();
            Assert.NotNull(Registry.Users.OpenSubKey(_sid + @"\Software\ObvorixTest"));
            Assert.Null(Value(@"\Software\ObvorixTest", "Name"));
        }

        // with debugging on, an error still reaches the client's log at the default level
        [Fact]
        public void AnErrorIsLoggedWhileDebugging()
        {
            // A GUID makes the line unique, so the check finds this run's entry in a log file
            // other runs also write to.
            string line = "lockdown test error " + Guid.NewGuid();
            LogEntry.Debugging = true;
            // Debugging is static, so the finally resets it and other tests are not left in debug
            // mode.
            try { LogEntry.Write(line, LogEntry.ErrorLevel.ERROR); }
            finally { LogEntry.Debugging = false; }
            Assert.Contains(line, File.ReadAllText(Machine.GetLogFilePath() + @"\ObvorixExam.log"));
        }

        [Fact]
        public void RequestStatusGivesItsDetailAndTheLocalizedCategoryOfAFailure()
        {
            RequestStatus connection = new RequestStatus(RequestStatusType.ClientConnectionFailure);
            Assert.False(connection.IsSuccessful);
            // Message gives the detail text with the status code in brackets.
            Assert.Equal("The client could not connect to the service. [501]", connection.Message);
            // The localized message gives only the failure's category, with the same code.
            Assert.Equal("The lockdown service is not available. [501]", connection.GetLocalizedErrorMessage("DE-DE"));

            RequestStatus missing = new RequestStatus(RequestStatusType.FileNotFound, "merge.reg");
            // FileNotFound puts its second argument, the file name, into the detail.
            Assert.Equal("The file merge.reg was not found. [219]", missing.Message);
            Assert.Equal("The lockdown request failed. [219]", missing.GetLocalizedErrorMessage("fra"));

            Assert.Equal("The request completed successfully. [100]", new RequestStatus(RequestStatusType.SUCCESS).Message);
        }
    }
}
