#!/usr/bin/env bash
# Lays out the console folder that Compass reads (HKLM ...\Uninstall\Console 8 InstallLocation) in the
# folder given, and sets the registry values Compass reads (HKLM, the store MONO_REGISTRY_PATH names):
#   Data/TELBEZOConfig.enc   settings: server type Production, ConsoleAPIUrl http://127.0.0.1:8780 (the portal
#                            stand-in), APIUrl http://127.0.0.1:8784, test centre 90012606
#   Views/                   Compass's views (Nancy's root is the console folder)
#   beldezo/                 beldezo.exe (021), which Console/UI/LaunchBELDEZO starts
#   Diagnostics/             DriverDiagnostics.exe (015), which console/RunDriverDiagnostics starts
set -e
root=$(mkdir -p "$1" && cd "$1" && pwd)
here=$(cd "$(dirname "$0")" && pwd)
bin=$here/bin/Debug
mkdir -p "$root/Data" "$root/beldezo" "$root/Diagnostics"
cp -r "$bin/Views" "$root/"
cp -r "$here/../021_BELDEZO/bin/Debug/." "$root/beldezo/"
cp -r "$here/../015_DriverDiagnostics/bin/Debug/." "$root/Diagnostics/"
csharp -r:"$bin/Obvorix.BusinessLogic.dll" -r:"$bin/Obvorix.Common.dll" -r:"$bin/Obvorix.Data.dll" -e '
var u = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";
Microsoft.Win32.Registry.SetValue(u + "Console 8", "InstallLocation", "'"$root"'");
Microsoft.Win32.Registry.SetValue(u + "CompassLocal", "InstallLocation", "'"$bin"'");
Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Obvorix\ObvorixNow", "Url", "http://127.0.0.1:8781/");
var settings = Obvorix.BusinessLogic.TELBEZOApplicationSettings.Instance;
settings.InitializeTELBEZOApplicationSettings("'"$root"'");
var c = settings.TELBEZOConfigurationManager;
c.SystemConfiguration.ObvorixServerType = 2;
c.ServerUrls["Production"] = new System.Collections.Generic.Dictionary<string, string> { { "ConsoleAPIUrl", "http://127.0.0.1:8780" }, { "APIUrl", "http://127.0.0.1:8784" } };
c.UpdateCurrentTestCenter(new Obvorix.Data.TELBEZORole("Loopback Test Center", "90012606", "LTC01") { RoleID = 23 });
settings.SaveConfigurationSettings();'
