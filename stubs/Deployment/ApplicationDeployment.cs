// Stand-in for System.Deployment.Application (ClickOnce) of the .NET Framework, whose assembly under Mono
// holds none of these types. Compiled into the program in place of the framework's System.Deployment.
// The program here is never installed by ClickOnce: IsNetworkDeployed is false and, as in .NET, asking
// for the current deployment then throws InvalidDeploymentException.
using System;

namespace System.Deployment.Application
{
    public class ApplicationDeployment
    {
        private ApplicationDeployment()
        {
        }

        public static bool IsNetworkDeployed
        {
            get { return false; }
        }

        public static ApplicationDeployment CurrentDeployment
        {
            get { throw new InvalidDeploymentException("Application identity is not set."); }
        }

        public bool IsFirstRun { get; private set; }
        public Version CurrentVersion { get; private set; }
        public string UpdatedApplicationFullName { get; private set; }
        public DateTime TimeOfLastUpdateCheck { get; private set; }

        public UpdateCheckInfo CheckForDetailedUpdate()
        {
            throw new InvalidDeploymentException("Application identity is not set.");
        }

        public bool Update()
        {
            throw new InvalidDeploymentException("Application identity is not set.");
        }
    }

    public class UpdateCheckInfo
    {
        public bool UpdateAvailable { get; private set; }
        public Version AvailableVersion { get; private set; }
    }

    public class InvalidDeploymentException : SystemException
    {
        public InvalidDeploymentException(string message) : base(message)
        {
        }
    }
}
