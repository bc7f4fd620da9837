using System;
using System.Collections.Generic;

using Obvorix.Lockdown.Common;

namespace Obvorix.Lockdown.API
{
    /// <summary>
    /// Handles all methods related to registry access.  
    /// </summary>
    public class RegistryServices
    {
        #region Variables

        private RegistryRequest m_RegistryRequest;

        #endregion

        #region Properties

        /// <summary>
        /// Contains the list of registry actions that need to be taken. 
        /// </summary>
        public List<RegistryActionItem> RegistryActionItems
        {
            get { return m_RegistryRequest.RegistryActionItems; }
        }

        public string RegistryMergeFile
        {
            get { return m_RegistryRequest.RegistryMergeFile; }
            set { m_RegistryRequest.RegistryMergeFile = value; }
        }

        public string AuthorizationToken
        {
            get { return m_RegistryRequest.AuthorizationToken; }
            set { m_RegistryRequest.AuthorizationToken = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Class constructor.
        /// </summary>
        public RegistryServices()
        {
            // Every request built here is tagged as a registry action for the service.
            m_RegistryRequest = new RegistryRequest(ServiceRequest.ActionType.REGISTRY);
            // No merge file unless the caller sets one.
            this.RegistryMergeFile = null;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Executes the registry actions, returns a <code>RequestStatus</code> object containing the current status of execution. 
        /// </summary>
        /// <returns></returns>
        public RequestStatus Process(out List<RegistryActionItem> itemList)
        {
            LogEntry.Write("Accessing registry.");

            // Sends the action items, merge file and authorization token held in the request to
            // the service.
            ServiceResponse response = m_RegistryRequest.Process();

            RequestStatus status = response.Status;
            // The service's response object is cast to the item list, which gives the caller the
            // results for each action.
            itemList = (List<RegistryActionItem>)response.ResponseObj;

            // Failed requests are logged at error level so they appear even when the configured
            // level keeps only errors.
            LogEntry.Write("Service - " + status.Message + Environment.NewLine,
                (status.IsSuccessful ? LogEntry.ErrorLevel.INFORMATION : LogEntry.ErrorLevel.ERROR));

            return status;
        }

        #endregion
    }
}
