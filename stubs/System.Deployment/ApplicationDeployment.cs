// Stand-in for ClickOnce's System.Deployment.Application (Mono's System.Deployment holds none of
// its types): the members 021 calls. A program run here is never a ClickOnce deployment.
using System;

[assembly: System.Reflection.AssemblyVersion("4.0.0.0")]

namespace System.Deployment.Application
{
    public class ApplicationDeployment
    {
        private ApplicationDeployment() { }

        public static bool IsNetworkDeployed { get { return false; } }

        public static ApplicationDeployment CurrentDeployment
        {
            get { throw new InvalidDeploymentException("Application identity is not set."); }
        }

        public Version CurrentVersion { get; private set; }
        public Uri UpdateLocation { get; private set; }
        public string UpdatedApplicationFullName { get; private set; }
        /// <summary>
        /// Unlike ClickOnce, no update location is checked: UpdateAvailable is always false, and
        /// Update below installs nothing and returns false.
        /// </summary>
        public UpdateCheckInfo CheckForDetailedUpdate() { return new UpdateCheckInfo(); }
        public bool Update() { return false; }
    }

    public class UpdateCheckInfo
    {
        public bool UpdateAvailable { get; private set; }
    }

    public class DeploymentException : SystemException
    {
        public DeploymentException(string message) : base(message) { }
    }

    public class DeploymentDownloadException : DeploymentException
    {
        public DeploymentDownloadException(string message) : base(message) { }
    }

    public class InvalidDeploymentException : DeploymentException
    {
        public InvalidDeploymentException(string message) : base(message) { }
    }
}
