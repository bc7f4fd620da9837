using Microsoft.Win32;
using System;
using System.Collections.Generic;
using Obvorix.Lockdown.Common.Model;

namespace Obvorix.Lockdown.Common
{
    [Serializable]
    public class RegistryActionItem
    {
        /// <summary>
        /// Members start at 1 so that 0 can mean "no value action", as the key-action constructor
        /// sets it. CreateOverwrite and Delete are aliases with the same numbers as SetValue and
        /// RemoveValue, so they cannot appear as separate cases in one switch.
        /// </summary>
        public enum RegistryValueActionType
        {
            SetValue = 1,     // Update or create a registry value
            RemoveValue = 2,  // Delete the registry value
            GetValue = 3,     // Returns the value
            CreateOverwrite = SetValue,
            Delete = RemoveValue
        }

        /// <summary>"HKEY_LOCAL_MACHINE", "HKEY_USERS", etc.</summary>
        private string m_RootName;

        /// <summary>
        /// Members start at 1 so that 0 can mean "no key action", as the value-action constructor
        /// sets it.
        /// </summary>
        public enum RegistryKeyActionType
        {
            CreateKey = 1,    // Create a registry key
            RemoveKey = 2,    // Remove the current registry key default sub-key value only
            RemoveTree = 3    // Remove all registry keys and all sub-keys
        }
        public string SubKey
        {
            get; set;
        }
        public RegistryValueKind ValueKind
        {
            get; set;
        }
        public string ValueName
        {
            get; set;
        }
        public object ValueData
        {
            get; set;
        }
        public RegistryValueActionType ValueAction
        {
            get; set;
        }
        public RegistryKeyActionType KeyAction
        {
            get; set;
        }
        
        public string RootName
        {
            get
            {
                return m_RootName;
            }
            set
            {
                m_RootName = value;
            }
        }

        // Need this Initializer to serialize this
        public RegistryActionItem()
        {
        }

        // Initializer for setting or getting a value
        public RegistryActionItem(RegistryKey rootKey, string subKey, RegistryValueKind valueKind, 
                             string valueName, object valueData, RegistryValueActionType action)
        {
            // The root is stored as its name string, not as the key itself. FindItem compares
            // against this name.
            RootName = rootKey.Name;
            SubKey = subKey;
            ValueKind = valueKind;
            ValueName = valueName;
            ValueData = valueData;
            ValueAction = action;
            // 0 is not a named member, so it marks this item as a value action only.
            KeyAction = 0;
        }

        // Initializer for changing keys
        public RegistryActionItem(RegistryKey rootKey, string subKey, RegistryKeyActionType action)
        {
            RootName = rootKey.Name;
            SubKey = subKey;
            ValueKind = RegistryValueKind.Unknown;
            ValueName = null;
            ValueData = null;
            // 0 is not a named member, so it marks this item as a key action only.
            ValueAction = 0;
            KeyAction = action;
        }

        /// <summary>
        /// Search through an RegistryActionItem (Case Insensitive)
        /// </summary>
        /// <param name="itemList"></param>
        /// <param name="rootName"></param>
        /// <param name="subKey"></param>
        /// <returns></returns>
        public static RegistryActionItem FindItem(List<RegistryActionItem> itemList, string rootName, string subKey)
        {
            // Matching is case-insensitive and returns the first match in list order. No match
            // throws instead of returning null. A null argument, or an item with a null RootName
            // or SubKey, throws NullReferenceException. The message uses the lowered names, e.g.
            // "hkey_local_machine\software\x".
            RegistryActionItem retItem = null;
            rootName = rootName.ToLower();
            subKey = subKey.ToLower();

            foreach (RegistryActionItem item in itemList)
            {
                if (item.RootName.ToLower() == rootName && item.SubKey.ToLower() == subKey)
                {
                    retItem = item;
                    break;
                }
            }
            if (retItem == null) {
                throw new ExamException(new RequestStatus(RequestStatusType.RegistryItemNotFound, rootName + @"\" + subKey));
            }
            return retItem;
        }
    }

    [Serializable]
    class RegistryRequest : ServiceRequest
    {
        public List<RegistryActionItem> @RegistryActionItems
        {
            get; set;
        }

        public string RegistryMergeFile
        {
            get; set;
        }

        // Constructor for immediate (unsolicited) request
        public RegistryRequest() : this(ActionType.Init)
        { 
        }

        // Constructor for sequence item
        public RegistryRequest(ActionType actionType)
        {
            Action = actionType;
            RegistryActionItems = new List<RegistryActionItem>();
            RegistryMergeFile = null;

        }

        /// <summary>
        /// Get's the recorded install path for this service, from the registry as reported by the installed
        /// service.
        /// </summary>
        /// <returns>String value of the install path of the installed service.</returns>
        public static String GetServiceInstallPath()
        {
            String installPath = "";
            try
            {
                // Create a request to get the Install Path
                RegistryRequest request = new RegistryRequest(RegistryRequest.ActionType.Registry)
                {
                    // Get the token that the service is expecting
                    AuthorizationToken = Credentials.GetToken("ExamClientUser", "EXAM_CLIENT_PASSWORD")
                };
                // For GetValue the value that was read comes back in the response item's
                // ValueData, not in this one.
                var actionItem = new RegistryActionItem(Registry.LocalMachine, @"Software\Obvorix\LockdownService", RegistryValueKind.String, "InstallPath", 0, RegistryActionItem.RegistryValueActionType.GetValue);                
                request.RegistryActionItems.Add(actionItem);

                // Send the request and get the response
                ServiceResponse response = request.Process();
                RequestStatus requestStatus = response.Status;
                // If ResponseObj is not a List, this throws InvalidCastException, which the catch
                // below absorbs.
                List<RegistryActionItem> respObjs = (List<RegistryActionItem>)response.ResponseObj;

                // Return the install path found. The service queries 'HKLM' (HKEY_LOCAL_MACHINE).
                if (requestStatus.IsSuccessful && respObjs.Count > 0 && respObjs[0].ValueData != null) 
                {
                    // Only the first item is read, because only one was sent.
                    installPath = respObjs[0].ValueData.ToString();
                }
            } 
            catch (Exception)
            {
                // Could not reach the service; the default path is used below
            }
            finally 
            {
                // Use current method on this machine if we can't connect to the service
                if (string.IsNullOrEmpty(installPath)) 
                {
                    // These are the defaults when service is installed
                    installPath = Machine.GetProgramFilesDir();

                    // Handle 64 vs 32 bit and what happens when it was installed on a 32 bit machine and upgraded
                    // That's why we can't just use the ProgramW6432 environment variable. 
                    if (Machine.Is64BitOperatingSystem() && !installPath.Contains(" (x86)"))
                    {
                        // The Contains check keeps the suffix from being added twice, e.g.
                        // "C:\Program Files" becomes "C:\Program Files (x86)" but "C:\Program
                        // Files (x86)" stays as it is.
                        installPath += " (x86)";
                    }
                    // Example: "C:\Program Files (x86)\Obvorix\" followed by the service display
                    // name.
                    installPath = installPath + @"\Obvorix\" + General.ServiceDisplayName;
                }
            }
            return installPath;
        }
    }
}
