#!/usr/bin/env bash
# Stand-in for the part of Mono that is missing here: Mono's System.Data.dll lacks the embedded
# resource "System.Data.Odbc.OdbcMetaData.xml", so every OdbcConnection.GetSchema call throws
# (Mono issue 20352). This makes a copy of Mono's System.Data.dll with OdbcMetaData.xml added, laid
# out as a GAC under stubs/gac and prints that folder: start the program and the tests with
# MONO_GAC_PREFIX=$(stubs/system-data.sh). Needs mono-devel (mcs, Mono.Cecil).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
source=/usr/lib/mono/gac/System.Data/4.0.0.0__b77a5c561934e089
target=$here/gac/lib/mono/gac/System.Data/4.0.0.0__b77a5c561934e089
cecil=$(ls /usr/lib/mono/gac/Mono.Cecil/0.11*/Mono.Cecil.dll | head -n 1)
mkdir -p "$here/gac/tool" "$target"
cp "$cecil" "$here/gac/tool/"
mcs -nologo -out:"$here/gac/tool/AddResource.exe" -r:"$here/gac/tool/Mono.Cecil.dll" "$here/AddResource.cs" >&2
mono "$here/gac/tool/AddResource.exe" "$source/System.Data.dll" System.Data.Odbc.OdbcMetaData.xml \
    "$here/OdbcMetaData.xml" "$target/System.Data.dll"
cp "$source/System.Data.dll.config" "$target/"
echo "$here/gac"
