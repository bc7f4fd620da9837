#!/usr/bin/env bash
# Lays the built console out in the folder given, as its installer does, pointed at the server
# stand-ins (stubs/Servers):
#   EllaRen.exe and its files
#   Diagnostics/DriverDiagnostics.exe (015), which the console starts with \Console
#   Data/TELBEZOConfig.enc: server Production with the portal on 127.0.0.1:8780 and remote logging on
#     127.0.0.1:8784, the test centre 90012606 (the stand-ins' centre)
#   HKLM ...\Uninstall\Console 8 InstallLocation = the folder; HKLM SOFTWARE\Obvorix\ObvorixNow Url =
#     the update service stand-in, http://127.0.0.1:8781/
set -e
root=$(mkdir -p "$1" && cd "$1" && pwd)
here=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$root/Diagnostics"
cp -r "$here/bin/Debug/." "$root/"
cp -r "$here/../015_DriverDiagnostics/bin/Debug/." "$root/Diagnostics/"
cd "$root"
MONO_IOMAP=all csharp -r:Obvorix.Common.dll -r:Obvorix.Data.dll -r:Obvorix.BusinessLogic.dll -e '
var settings = Obvorix.BusinessLogic.TELBEZOApplicationSettings.Instance;
settings.InitializeTELBEZOApplicationSettings("'"$root"'");
var config = settings.TELBEZOConfigurationManager;
config.SystemConfiguration.ObvorixServerType = (int)Obvorix.Common.ObvorixTestCenterFrameworkDefines.ObvorixServerTypes.Production;
config.ServerUrls["Production"] = new System.Collections.Generic.Dictionary<string, string> { ["ConsoleAPIUrl"] = "http://127.0.0.1:8780", ["APIUrl"] = "http://127.0.0.1:8784" };
config.UpdateCurrentTestCenter(new Obvorix.Data.TELBEZORole("Loopback Test Center", "90012606", "LTC01") { RoleID = 23 });
settings.SaveConfigurationSettings();
Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + Obvorix.Common.RegistryUtilities.ConsoleUninstallKey, "InstallLocation", "'"$root"'");
Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + Obvorix.Common.RegistryUtilities.UpdateServiceKey, "Url", "http://127.0.0.1:8781/");'
