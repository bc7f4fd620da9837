/*
 * Handles ClickOnce self-maintenance. UninstallMe derives the running app's public key token and
 * name, finds the matching entry under the current user's Uninstall registry key, and launches its
 * uninstall command. It then polls for the maintenance dialog and clicks its OK button through
 * DeploymentUtilsWin32. InstallNewVersion instead downloads a deployment manifest, launches it and
 * ends the process. The name and token come from the deployment and activation context, so
 * UninstallMe depends on the app running as a ClickOnce deployment.
 */
using System;
using System.Text;
using System.Deployment.Application;
using Microsoft.Win32;
using System.Security.Policy;
using System.Diagnostics;
using System.Threading;
using System.Net;
using System.IO;

namespace BELDEZO
{
    public class DeploymentUtils
    {
        public static void UninstallMe()
        {
            string publicKeyToken = GetPublicKeyToken();
            string appName = GetInstalledAppName();
            string displayName = null;
            string uninstallCommand = GetUninstallString(publicKeyToken, appName, out displayName);
            // An empty string means no registry entry matched, so nothing is launched.
            if (uninstallCommand.Length > 0)
            {
                // The command is split at a fixed position: the first 12 characters are the
                // program and everything after index 12 is the arguments. A non-empty command
                // shorter than 13 characters throws.
                string cmdName = uninstallCommand.Substring(0, 12);
                string cmdArgs = uninstallCommand.Substring(13);
                Process process = Process.Start(cmdName, cmdArgs);
                PushUninstallOKButton(displayName);
            }

        }

        private static string GetInstalledAppName()
        {
            string fullName = ApplicationDeployment.CurrentDeployment.UpdatedApplicationFullName;
            // Takes the text between the first '#' and the first ".app". For "...#Foo.application,
            // Version=..." this yields "Foo". Without a '#', IndexOf gives -1 and the start
            // becomes 0.
            int lbracket = fullName.IndexOf("#") + 1;
            int rbracket = fullName.IndexOf(".app");
            string appName = fullName.Substring(lbracket, rbracket - lbracket);
            return appName;
        }

        public static string GetPublicKeyToken()
        {
            ApplicationSecurityInfo asi = new ApplicationSecurityInfo(AppDomain.CurrentDomain.ActivationContext);
            byte[] tokenBytes = asi.ApplicationId.PublicKeyToken;

            // Step through the byte array and build a string of hex-decimal numbers

            StringBuilder tokenString = new StringBuilder();
            // Each byte becomes two lowercase hex digits, so the bytes 0x0A, 0xFF give "0aff".
            for (int i = 0; i < tokenBytes.GetLength(0); i++)
                tokenString.Append(string.Format("{0:x2}", tokenBytes[i]));

            return tokenString.ToString();
        }

        public static string GetUninstallString(string PublicKeyToken, string applicationName, out string DisplayName)
        {
            string uninstallString = null;
            string fullPublicKeyToken = "PublicKeyToken=" + PublicKeyToken;
            RegistryKey uninstallTop = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall");
            string[] uninstallSubKeyNames = uninstallTop.GetSubKeyNames();
            DisplayName = null;
            bool keyFound = false;

            foreach (string keyName in uninstallSubKeyNames)
            {
                RegistryKey key = uninstallTop.OpenSubKey(keyName);
                // DisplayName is overwritten on every key. When nothing matches, it holds the last
                // key's value while the method returns an empty string.
                uninstallString = (string)key.GetValue("UninstallString");
                DisplayName = (string)key.GetValue("DisplayName");
                key.Close();
                // A match needs the token somewhere in the uninstall command and an exact,
                // case-sensitive match of the display name.
                if (uninstallString != null && uninstallString.Contains(PublicKeyToken) && DisplayName == applicationName)
                {
                    keyFound = true;
                    break;
                }
            }
            uninstallTop.Close();
            if (keyFound)
                return uninstallString;
            else
                return string.Empty;
        }

        // Pushes the OK button on the ClickOnce uninstall dialog. First finds the dialog by bridator title
        // then finds bridator OK button, and programmatically pushes it.
        private static void PushUninstallOKButton(string DisplayName)
        {
            bool success = false;
            IntPtr uninstallerWindow = FindUninstallerWindow(DisplayName, out success);
            IntPtr uninstallOKButton = IntPtr.Zero;
            if (success)
            {
                // The button search runs only if the window was found, and the click only if both
                // searches succeeded.
                uninstallOKButton = FindUninstallerOKButton(uninstallerWindow, out success);
            }
            if (success)
            {
                DeploymentUtilsWin32.DoButtonClick(uninstallOKButton);
            }
        }

        // Find the uninstall dialog window, and return a pointer to it
        private static IntPtr FindUninstallerWindow(string DisplayName, out bool success)
        {
            // 25 tries with a 500 ms sleep each allow about 12.5 seconds. The sleep runs even
            // after the window is found, so a hit still costs half a second.
            int timesToTry = 25;
            DeploymentUtilsWin32 winObject = new DeploymentUtilsWin32();
            IntPtr uninstallerWindow = IntPtr.Zero;
            while ((uninstallerWindow == IntPtr.Zero) &&
                (timesToTry > 0))
            {
                // The dialog is located by its exact title: the display name followed by "
                // Maintenance".
                uninstallerWindow = winObject.SearchForTopLevelWindow(DisplayName + " Maintenance");
                Thread.Sleep(500);
                timesToTry--;
            }
            if (uninstallerWindow == IntPtr.Zero)
            {
                success = false;
            }
            else
            {
                success = true;
            }
            return uninstallerWindow;
        }

        // Find the OK button on the uninstall window, and return a pointer to it.
        private static IntPtr FindUninstallerOKButton(IntPtr UninstallerWindow, out bool success)
        {
            int timesToTry = 25;
            DeploymentUtilsWin32 winObject = new DeploymentUtilsWin32();
            IntPtr childWindow = IntPtr.Zero;
            while ((childWindow == IntPtr.Zero) &&
                (timesToTry > 0))
            {
                // "&OK" is the button's Win32 text, where the ampersand marks the mnemonic letter.
                childWindow = winObject.SearchForChildWindow(UninstallerWindow, "&OK");
                Thread.Sleep(500);
                timesToTry--;
            }
            if (childWindow == IntPtr.Zero)
            {
                success = false;
            }
            else
            {
                success = true;
            }
            return childWindow;
        }

        public static void InstallNewVersion(string url)
        {
            //install new aplication

            WebClient wc = new WebClient();
            wc.Encoding = System.Text.Encoding.UTF8;
            // The whole file is read into memory. A download failure throws before anything is
            // written or launched.
            byte[] data = wc.DownloadData(url);
            // The file is saved in the user's Personal folder under a fixed name, replacing any
            // earlier copy.
            string filename = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "BELDEZO.application");
            File.WriteAllBytes(filename, data);

            // Starting the .application file hands it to the shell. Environment.Exit(0) then ends
            // this process at once without waiting for the launched install.
            System.Diagnostics.Process.Start(filename);

            Environment.Exit(0);
        }


    }
}
