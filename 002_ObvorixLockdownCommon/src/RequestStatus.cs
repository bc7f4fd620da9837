using System;

namespace Obvorix.Lockdown.Common
{
    /// <summary>
    /// Possible exit codes from the service and client
    /// to indicate success and various failure scenarios.
    /// </summary>
    public enum RequestStatusType
    {
        // General statuses.
        Success = 100,
        /// <summary>
        /// The numbers appear in messages as " [n]". The ranges are 1xx general, 2xx service and
        /// 5xx client. Changing a value changes the code users see.
        /// </summary>
        UnexpectedError = 101,

        // Service status codes.
        UnableToConnectToClient = 200,
        NamedPipeConnectionFailure = 201,
        ServiceDeserializationFailure = 202,
        ServiceSerializationFailure = 203,
        RegistryDeserializationFailure = 204,
        RegistryUpdateFailure = 205,
        RegistryItemMissingImplementation = 206,
        RegistryItemNotFound = 207,
        RegistryRestoreStateError = 208,
        RegistryAccessSavedStateError = 209,
        RegistryForcedResetError = 210,
        InvalidUserSid = 211,
        InvalidProcessAction = 212,
        InvalidServiceRequest = 213,
        LockdownDesktopError = 214,
        UnlockDesktopError = 215,
        AuthorizationFailure = 216,
        ConfigProcessingFailure = 217,
        MergeFileFailure = 218,
        MissingFile = 219,

        // Client status codes.
        UnexpectedClientError = 500,
        ClientConnectionFailure = 501,
        ClientDeserializationFailure = 502,
        ClientSerializationFailure = 503,
        ClientInvalidKey = 504,
        UnableToLoadXmlFile = 505,
        InvalidLockdownRegistryActionItem = 506,

        // The same statuses under the names the client, the service and the browser use.
        SUCCESS = Success,
        FailedToDeserialize = RegistryDeserializationFailure,
        FailedToApplyRegistryItem = RegistryUpdateFailure,
        FailedToCreatePredefinedRegistryItem = RegistryItemMissingImplementation,
        EssentialRegistryItemMissing = RegistryItemNotFound,
        RestoreDesktopFailed = RegistryRestoreStateError,
        RegRemoteOpFailed = RegistryAccessSavedStateError,
        UnlockDesktopForcedFailed = RegistryForcedResetError,
        LocMachOpNotSupported = InvalidProcessAction,
        LockdownDesktopFailed = LockdownDesktopError,
        UnlockDesktopFailed = UnlockDesktopError,
        RemoteRegMergeError = MergeFileFailure,
        FileNotFound = MissingFile,
        LockdownActionItemError = InvalidLockdownRegistryActionItem
    }

    /// <summary>
    /// Class to represent the status of a request submitted from the client
    /// to the service or the service to the client.
    /// </summary>
    [Serializable]
    public class RequestStatus
    {
        // Set of possible messages depending on the category of error.
        private enum MessageCategory
        {
            /// <summary>
            /// The names, not the numbers, form the resource keys, such as "User.RequestFailed".
            /// Renaming a member breaks the lookup.
            /// </summary>
            Success = 0,
            ServiceNotAvailable = 1,
            RequestFailed = 2
        }

        // A type to indicate the full status of the request processing.
        private RequestStatusType _requestType;

        // A message to summarize the status of the request.
        private string _message;

        // additional information that was included when the message was built.
        private readonly string _additionalInfo;

        // error code added to messages;
        private readonly string _errorCode;

        /// <summary>
        /// Property to access the type that describes the detailed exit code
        /// for a request.
        /// </summary>
        public RequestStatusType RequestType
        {
            get { return _requestType; }
            set { _requestType = value; }
        }

        /// <summary>
        /// Property to access the message built upon construction of the RequestStatus object.
        /// </summary>
        public string Message
        {
            get { return _message; }
            // Setting Message directly lets it differ from RequestType and from the text built at
            // construction.
            set { _message = value; }
        }

        /// <summary>
        /// Property to indicate whether the request in question succeeded.
        /// </summary>
        public bool IsSuccessful
        {
            // Only Success counts as success; every other code, including the 1xx UnexpectedError,
            // is a failure.
            get { return (_requestType == RequestStatusType.Success); }
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public RequestStatus()
            : this(RequestStatusType.Success, "") { }

        /// <summary>
        /// Overloaded contructor to set the message from the request type.
        /// </summary>
        public RequestStatus(RequestStatusType requestType)
            : this(requestType, "") { }

        /// <summary>
        /// Overloaded contructor to set the message from the request type and biilt a message.
        /// </summary>
        public RequestStatus(RequestStatusType requestType, string additionalInfo)
        {
            _requestType = requestType;
            // For example, ClientConnectionFailure produces " [501]".
            _errorCode = " [" + (int)_requestType + "]";
            _additionalInfo = additionalInfo;
            // The detail message is built once, in English, at construction.
            _message = BuildMessageDetail();
        }

        /// <summary>
        /// Helper method to build a message string.
        /// </summary>
        private string BuildMessageDetail()
        {
            // set the additional info to empty string if not set.
            string tempInfo = _additionalInfo ?? String.Empty;
            // The key is "Detail." plus the enum name, for example "Detail.InvalidUserSid". The
            // resource text takes the additional info at {0}.
            string detailMsg = Resources.GetString("Detail." + Enum.GetName(typeof(RequestStatusType), _requestType));
            return String.Format(detailMsg, tempInfo) + _errorCode;
        }

        /// <summary>
        /// Overloaded message to get the high level localized message.
        /// </summary>
        public string GetLocalizedErrorMessage(string languageCode)
        {
            // The localized text gives only the category plus the numeric code. The detailed
            // reason stays in the English Message.
            string resourceMessage = Resources.GetString(GetHighLevelResourceName(), languageCode);
            return resourceMessage + _errorCode;
        }

        /// <summary>
        /// Helper method to find the string to fetch from resources.
        /// </summary>
        private string GetHighLevelResourceName()
        {
            string detailCategoryMsg;

            switch (_requestType)
            {
                case RequestStatusType.Success:
                    // Success uses a "Detail." key while failures use "User." keys. Both sets must
                    // exist in the resources.
                    detailCategoryMsg = "Detail." + MessageCategory.Success;
                    break;

                // Only a failed connection is shown to users as the service being unavailable;
                // every other failure falls into the general request-failed message.
                case RequestStatusType.ClientConnectionFailure:
                    detailCategoryMsg = "User." + MessageCategory.ServiceNotAvailable;
                    break;

                default:
                    detailCategoryMsg = "User." + MessageCategory.RequestFailed;
                    break;
            }
            return detailCategoryMsg;
        }
    }
}
