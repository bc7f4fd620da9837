#!/usr/bin/env bash
# Lays out the console folder that Compass reads (HKLM ...\Uninstall\Console 8 InstallLocation) in the
# folder given with the console's own layout (004_EllaRen/layout.sh: Data/TELBEZOConfig.enc on the server
# stand-ins, Diagnostics/, the install location and update-service registry values, in the store
# MONO_REGISTRY_PATH names), then adds what Compass needs:
#   Views/                   Compass's views (Nancy's root is the console folder)
#   beldezo/                 beldezo.exe (021), which Console/UI/LaunchBELDEZO starts
#   HKLM ...\Uninstall\CompassLocal InstallLocation = Compass's build folder
set -e
here=$(cd "$(dirname "$0")" && pwd)
bash "$here/../004_EllaRen/layout.sh" "$1"
root=$(cd "$1" && pwd)
bin=$here/bin/Debug
mkdir -p "$root/beldezo"
cp -r "$bin/Views" "$root/"
cp -r "$here/../021_BELDEZO/bin/Debug/." "$root/beldezo/"
csharp -e 'Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\CompassLocal", "InstallLocation", "'"$bin"'");'
