#!/usr/bin/env bash
# Lays the built driver out as the console installs it, in the folder given:
#   Drivers/Obvorix/Obvorix.Driver.BusinessLogic.exe   the driver (018) and its files
#   SecureBrowser25/SecureBrowser.dll                  the secure browser (025), ..\..\SecureBrowser25 from the driver
#   ExamContent/                                       the sample exam, ..\..\ExamContent from the driver
set -e
root=$1
here=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$root/Drivers/Obvorix" "$root/SecureBrowser25" "$root/ExamContent"
cp -r "$here/bin/Debug/." "$root/Drivers/Obvorix/"
if [ -d "$here/../025_ObvorixSecureBrowser/bin/Debug" ]; then
  cp -r "$here/../025_ObvorixSecureBrowser/bin/Debug/." "$root/SecureBrowser25/"
  # Mono does not probe the folder of an assembly loaded from a backslashed path, so the browser's
  # libraries (001, 002, the CefSharp stand-in) go beside the driver as well.
  cp -n "$here/../025_ObvorixSecureBrowser/bin/Debug/"*.dll "$root/Drivers/Obvorix/"
  rm "$root/Drivers/Obvorix/SecureBrowser.dll"
  # For its DllImports Mono takes the folder before that path's last '/' (Drivers) as the browser's own.
  cp "$here/../025_ObvorixSecureBrowser/bin/Debug/"lib*.so "$root/Drivers/"
fi
cp -r "$here/../tests/Obvorix.Tests/Data/Driver/ExamContent/." "$root/ExamContent/"
