using System;
using System.Collections.Generic;
using Microsoft.Win32;
using Obvorix.Lockdown.Common;

namespace Obvorix.Lockdown.Service
{
    /// <summary>
    /// Manage changes made to the windows registry for items that affect the look or content
    /// or the users desktop. Support modifing, locking and unlocking item state, merging entries
    /// from files, and managing lockdown state across sessions.
    /// </summary>
    public class RegistryManager
    {
        #region enum Types 

        /// <summary>
        /// Define tasks to be performed by registry manager.
        /// </summary>
        public enum ProcessAction
        {
            LockDesktop,
            UnlockDesktop,
            UnlockDesktopForced,
            RestoreDesktopOnStartup,
            UpdateRegistry,
            MergeRegistry
        }

        /// <summary>
        /// Redirect to an "L-State" registry entry to perform one of the following actions:
        ///     1) (ReadAll)            - read all Lockdown state entries
        ///     2) (ReadCustomOnly)     - read custom state entries (added by third party utility)
        ///     3) (Write)              - save registry entries to registry
        ///     4) (Remove)             - remove state entry from registry
        /// </summary>
        private enum RegistryEntryType
        {
            ReadAll,
            ReadCustomOnly,
            Write,
            Remove
        }

        #endregion

        #region Member Variables 

        private List<RegistryItem> m_RegistryItems;
        private string m_CurrentUserSID;
        
        #endregion

        #region Properties 
        /// <summary>
        /// The currently logged in user SID (Security Identifier)
        /// </summary>
        private string CurrentUserSID
        {
            get { return m_CurrentUserSID; }
        }

        #endregion
  
        #region Construction and Initialization  

        /// <summary>
        /// Construct registration manager with the current user (identified by SID).
        /// Service is running under LocalMachine/System privileges and can only modify
        /// the system registry. Need SID to get the user hive that we can modify.
        /// </summary>
        public RegistryManager(string sid)
        {
            m_RegistryItems = new List<RegistryItem>();
            m_CurrentUserSID = sid;
        }

        /// <summary>
        /// Construct registration manager with the current user (identified by SID) and list of items to lockdown.
        /// Service is running under LocalMachine/System privileges and can only modify
        /// the system registry. Need SID to get the user hive that we can modify.
        /// </summary>
        public RegistryManager(List<RegistryItem> itemList, string sid)
        {
            // The caller's list is used as is, and Apply and status changes update the caller's
            // items. The other constructor starts empty, so update and lockdown act on no items.
            m_RegistryItems = itemList;
            m_CurrentUserSID = sid;
        }

        #endregion

        #region Registry Processing Ops 


        /// <summary>
        /// Launch operation based on type. Lists the possible admin/system support actions.
        /// </summary>
        public object ProcessRequest(ProcessAction action) 
        {
            return ProcessRequest(action, null);
        }

        /// <summary>
        /// Launch operation based on type. Lists the possible admin/system support actions. Uses
        /// the item to pass additional parameter values. 
        /// </summary>
        public object ProcessRequest(ProcessAction action, object item) 
        {
            object returnValue = null;

            switch( action)  {
                   
                case ProcessAction.LockDesktop: 
                    // Lock user desktop
                    LockdownDesktop();                          
                    break;

                case ProcessAction.UnlockDesktop:
                    // Restore desktop to bridator previous state (as saved at time of lockdown)
                    RestorePreviousItemState(true);
                    break;

                case ProcessAction.UnlockDesktopForced: 
                    // Restore/reset item state to pre-defined value. 
                    ForcedItemStateReset();
                    break;

                case ProcessAction.RestoreDesktopOnStartup:
                    break;

                case ProcessAction.UpdateRegistry: 
                    // On-Request update to registry settings. Return list of succeess/failed keys
                    returnValue = ProcessRegistryItems();
                    break;

                case ProcessAction.MergeRegistry: 
                    // On-Request merge registry file delivered by admin. 
                    MergeRegistryFile( (string)item);                    
                    break;

                default:
                    // Unsupported requets type
                    throw new ExamException(new RequestStatus(RequestStatusType.LocMachOpNotSupported));          
            }           

            return returnValue;           
        }

        /// <summary>
        /// Load registry file and merge it into the system and then each user's registration database.
        /// </summary>
        private void MergeRegistryFile( string file) 
        {
            try {
                // A false result and an exception from the merge both surface as
                // RemoteRegMergeError. An exception keeps the original cause as the inner
                // exception.
                if( !RegistryHelper.MergeRegistryChanges( file, CurrentUserSID)) {
                    // an error occurred while merging remote reg file
                    throw new ExamException( new RequestStatus( RequestStatusType.RemoteRegMergeError));
                }
            }
            catch( Exception ex) {                        
                throw new ExamException( new RequestStatus( RequestStatusType.RemoteRegMergeError), ex);
            }
        }

        /// <summary>
        /// Using the current list of registry items, update each item's state.
        /// </summary>
        private List<RegistryItem> ProcessRegistryItems() 
        {
            foreach( RegistryItem item in m_RegistryItems) {
                // apply request to the current registry item               
                item.Apply();
            }

            return m_RegistryItems;
        }

        /// <summary>
        /// Lockdown all registry items that update the user desktop behavior. Save the 
        /// applied state is saved in the registry. Previous lockdown state is saved and
        /// restored when lockdown is removed.
        /// </summary>
        private void LockdownDesktop() 
        {
            bool lockdownSuccess = true;
            try {
                // unlock and restore any previous lockdown state
                RestorePreviousItemState();

                // save orig. state & lock state for each item 
                ProcessRegistryItems();  
                
                // Save the state for each item in the registry.
                SaveUserState();
            }
            catch( Exception ex) {               
                // failed request - revert back to original state
                lockdownSuccess = false;
                // Throwing here still runs the finally block. The rollback happens before the
                // caller sees the exception.
                throw new ExamException( new RequestStatus( RequestStatusType.LockdownDesktopFailed), ex);
            }
            finally {                
                // request or system error - revert to original/unlocked state 
                if( !lockdownSuccess) {
                    // Only items whose status is Applied are restored. Items not reached before
                    // the failure are left alone.
                    UnlockDesktop( m_RegistryItems);
                }
            }                                  
        }

        /// <summary>
        /// Unlock the registry to bridator previous state. 
        /// </summary>
        private void UnlockDesktop( List<RegistryItem> unlockList) 
        {
            try {
                // traverse list backwards since items are always added to the end  
                for( int index = unlockList.Count - 1; index >= 0; index--) {
                    // restore item to bridator original value 
                    if( unlockList[index].Status == RegistryItem.UpdateStatus.Applied) {
                        unlockList[index].Restore();
                    }
                }
            }
            catch( Exception ex) {               
                // The first item that fails to restore stops the loop. Earlier items in the loop
                // stay restored; later ones are not touched.
                throw new ExamException( new RequestStatus( RequestStatusType.UnlockDesktopFailed), ex);                    
            }
        }

        /// <summary>
        /// Restore desktop to the state prior to the last lockdown request. Read the registry
        /// to restore desktop to the state prior to the most recent lockdown request.
        /// Will not throw exception if it does not exist.
        /// </summary>
        private void RestorePreviousItemState(bool reportFailure = false)         
        {
            try {
                // Read saved state (cached from previous lockdown request)
                List<RegistryItem> savedState = ReadUserState( RegistryEntryType.ReadAll);

                // unlock desktop items and restore original desktop behavior
                UnlockDesktop( savedState);

                // on successful restore - remove the lockdown state (not an error if there is no state)
                RemoveUserState();
            }
            catch( Exception ex) {
                // restore or state removal failed - log error; an unlock request reports it to the
                // caller, a new lockdown goes on.
                LogEvent.WriteEntry( new ExamException(new RequestStatus(RequestStatusType.RestoreDesktopFailed), ex).ToString(), 
                    System.Diagnostics.EventLogEntryType.Error);
                if (reportFailure)
                    throw new ExamException(new RequestStatus(RequestStatusType.RestoreDesktopFailed), ex);
            }
        }

        /// <summary>
        /// Perform a forced unlock on all registry items regardless of the last lockdown state. Use the unlock
        /// states obtained from the predefined reg items (or reset values from last lockdown request - when available).
        /// Always remove the current lockdown state entry. 
        /// </summary>
        private void ForcedItemStateReset() 
        {
            try 
            {
                // Create a unique list of hard-coded/predefined registry items and add any
                // lockdown state entries (created from last lockdown request - made by third party utility)
                List<RegistryItem> definedItems = new List<RegistryItem>();
                // The SID is captured once. Every predefined item and the custom state read below
                // use the same user.
                string currentSID = this.CurrentUserSID;

                // Add all hard-coded/predefined registry items 
                foreach (RegistryItem.RegistryItemType enumType in Enum.GetValues(typeof(RegistryItem.RegistryItemType)))
                {
                    // use predefined items - including reset value
                    RegistryItem item = RegistryHelper.CreatePredefinedItem(enumType, currentSID, true);

                    // add to restore list 
                    if (item != null) 
                    {
                        definedItems.Add(item);
                    }
                }

                // Make sure none of the predefined reg items will be read from the savedState - since we want to reset to 
                // the defined reset state. Prepare predefined registry items to be included in the unlock state.
                foreach (RegistryItem item in definedItems)
                {
                    // skip screen saver when it already has a defined value
                    if (item.ItemType == RegistryItem.RegistryItemType.ScreenSaver && item.OriginalValue != null) 
                    {                        
                        continue;
                    }
                    // internal regitem used for tasks not a true registry item - skip
                    if (item.ItemType == RegistryItem.RegistryItemType.LockdownRecovery) 
                    {                        
                        continue;
                    }
                    // must have a saved value or a lockdown state value - otherwise skip
                    if (item.DefaultRestoreValue == null && item.OriginalValue == null) 
                    {                        
                        continue;
                    }

                    // always restore back to previous value
                    item.Status         = RegistryItem.UpdateStatus.Applied;
                    item.RegistryAction = RegistryItem.RegistryActionType.ModifiedValue;
                    // The predefined reset value takes priority over any original value the item
                    // was created with.
                    item.OriginalValue  = item.DefaultRestoreValue != null ? item.DefaultRestoreValue : item.OriginalValue;                    
                }

                // In addition - always restore items that were read from the "lstate" entry saved in the locked down reg.
                List<RegistryItem> lockdownState = ReadUserState(RegistryEntryType.ReadCustomOnly, currentSID);
                // Custom items are added after the predefined ones. The reverse walk in
                // UnlockDesktop therefore restores them first.
                definedItems.AddRange(lockdownState);

                UnlockDesktop(definedItems);
                // State is removed only when the whole forced unlock succeeds. Any failure is
                // rethrown as UnlockDesktopForcedFailed.
                RemoveUserState();
            }
            catch (Exception ex) {
                throw new ExamException(new RequestStatus(RequestStatusType.UnlockDesktopForcedFailed), ex);
            }
        }

        #endregion

        #region Lockdown State Ops 


        /// <summary>
        /// Save the registry state in the user state hive.
        /// </summary>
        private void SaveUserState() 
        {            
            List<string> stateEntries = RegistryItem.Serialize( m_RegistryItems);
            ManageLockdownState( RegistryEntryType.Write, ref stateEntries, CurrentUserSID);            
        }

        /// <summary>
        /// Read the user state from the hive and convert it back into registry items.
        /// </summary>
        private List<RegistryItem> ReadUserState(RegistryEntryType type) 
        {
            return ReadUserState(type, CurrentUserSID);
        }

        /// <summary>
        /// Read the user state from the hive and convert it back into registry items.
        /// </summary>
        private List<RegistryItem> ReadUserState(RegistryEntryType type, string sID) 
        {
            List<string> stateEntries = new List<string>();
            ManageLockdownState(type, ref stateEntries, sID);

            return RegistryItem.Deserialize(stateEntries, sID);            
        }

        /// <summary>
        /// Remove the user state from the hive.
        /// </summary>
        private void RemoveUserState() 
        {
            RemoveUserState(CurrentUserSID);
        }

        /// <summary>
        /// Remove the current user state from the hive based on the user's sid.
        /// </summary>
        private void RemoveUserState(string sID)
        {
            List<string> stateEntries = new List<string>();
            ManageLockdownState(RegistryEntryType.Remove, ref stateEntries, sID);
        }

        /// <summary>
        /// Manage I/O operations to the registry. Supported IO operations
        /// include: read-all, read-custom, write, and remove.
        /// </summary>
        private bool ManageLockdownState( RegistryEntryType type, ref List<string> registryState, string userSID) 
        {
            bool ioOpSuccess = false;
            // State lives under HKLM keyed by the user's SID, not in the user hive. It survives
            // logoff and can be read back by a forced reset run for that SID.
            string userStateKeyPath = "Software\\Obvorix\\LockdownService\\SID\\" + userSID;

            // Read user-state hive
            RegistryKey hklmKey = Registry.LocalMachine.OpenSubKey(userStateKeyPath, RegistryKeyPermissionCheck.ReadWriteSubTree);

            // perform registry action
            switch( type) 
            {                
                case RegistryEntryType.ReadAll:
                    // Read value entries "LState"
                    registryState.Clear();
                    // A missing key or a key with no values yields an empty list, not an error.
                    if( hklmKey != null && hklmKey.ValueCount > 0) 
                    {
                        // read custom & default user state entries. Since hklm/user sid may contain additional registry
                        // items that are not part of this state - need to ignore these entries
                        foreach (string valueName in hklmKey.GetValueNames()) 
                        {
                            // ReadAll takes the bare "LState" and every numbered "LState…" value.
                            // Other values under the SID key are ignored. Empty strings are
                            // dropped.
                            if (valueName.StartsWith("LState")) 
                            {
                                string entryValue = hklmKey.GetValue(valueName, "").ToString();
                                if (!String.IsNullOrEmpty(entryValue)) 
                                {
                                    registryState.Add(entryValue);
                                }
                            }
                        }                        
                    }                                        
                    ioOpSuccess = true;                    
                    break;

                case RegistryEntryType.ReadCustomOnly:
                    // Read only custom values-otherwise error will occur. 
                    // (Custom state created by 3rd party utility for external support functionality)                                  
                    registryState.Clear();
                    if( hklmKey != null && hklmKey.ValueCount > 0) 
                    {
                        // read only custom user state entries. Must ignore "LState" key - which contains a 
                        // list of default values. 
                        foreach (string valueName in hklmKey.GetValueNames())
                        {                            
                            // ReadCustomOnly takes only numbered values such as "LState1" and
                            // skips the bare "LState" entry.
                            if (!valueName.Equals("LState") && valueName.StartsWith("LState"))
                            {
                                string entryValue = hklmKey.GetValue(valueName, "").ToString();
                                if (!String.IsNullOrEmpty(entryValue))
                                {
                                    registryState.Add(entryValue);
                                }
                            }
                        }                        
                    }                   
                    ioOpSuccess = true;
                    break;

                // Higher-numbered values from an earlier write are not cleared here.
                // LockdownDesktop removes the whole key first, so a fresh write starts clean.
                case RegistryEntryType.Write: 
                    // An empty or null list writes nothing and creates no key, yet still counts as
                    // success.
                    if( registryState != null && registryState.Count > 0) 
                    {
                        // Write hive - if it not available. 
                        if( hklmKey == null) 
                        {
                            hklmKey = Registry.LocalMachine.CreateSubKey( userStateKeyPath, RegistryKeyPermissionCheck.ReadWriteSubTree);
                        }
                        
                        int index = 0;
                        foreach( string regEntry in registryState) 
                        {                            
                            // Names run "LState", "LState1", "LState2" and so on. Three entries
                            // give LState, LState1, LState2. The bare "LState" holds the first
                            // entry, which ReadCustomOnly skips.
                            string valueName = "LState" + (index > 0 ? index.ToString() : ""); 
                            hklmKey.SetValue( valueName, regEntry, RegistryValueKind.String);
                            index++;
                        }
                    }
                    ioOpSuccess = true;
                    break;

                case RegistryEntryType.Remove: 
                    if( hklmKey != null) 
                    {
                        // Deletes the whole SID key, including any non-LState values stored under
                        // it. A missing key is not an error, since throwOnMissingSubKey is false.
                        Registry.LocalMachine.DeleteSubKey( userStateKeyPath, false);
                    }
                    ioOpSuccess = true;
                    break;               
            }

            // Internal error has occurred. State ops have not been implemented
            if( ioOpSuccess == false) {
                throw new ExamException(new RequestStatus(RequestStatusType.RegRemoteOpFailed));
            }

            return ioOpSuccess;
        }

        #endregion

    }
}
