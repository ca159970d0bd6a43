#!/usr/bin/env bash
# Builds NewsClipping and runs it under Mono in its output folder, where its C:\NewsClipping
# files are written, with the stand-ins of stubs/ in place: the two news sites (portals.py,
# as the HTTP proxy), iSiloX and iSiloXC (isilox.py), iexplore, and a documents folder.
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
out="$root/src/bin/Debug/net48"
port=8731
dotnet build "$root/src/NewsClipping.csproj" -nologo -v q
mkdir -p "$out/stand-ins" "/Program Files/iSilo/iSiloX"
ln -sf "$root/stubs/isilox.py" "$out/stand-ins/iSiloXC.exe"
ln -sf "$root/stubs/isilox.py" "/Program Files/iSilo/iSiloX/iSiloX.exe"
ln -sf "$root/stubs/iexplore" "$out/stand-ins/iexplore"
# Windows' shell sets the documents folder (Personal); Mono's registry files lack it.
reg="$HOME/.mono/registry/CurrentUser/software/microsoft/windows/currentversion/explorer/shell folders"
mkdir -p "$reg"
[ -f "$reg/values.xml" ] || echo '<values></values>' > "$reg/values.xml"
grep -q 'name="Personal"' "$reg/values.xml" ||
  sed -i 's|</values>|<value name="Personal" type="string">C:\\Documents</value></values>|' "$reg/values.xml"
python3 "$root/stubs/portals.py" "$port" &
server=$!
trap "kill $server 2>/dev/null" EXIT
cd "$out"
export PATH="$out/stand-ins:$PATH" http_proxy="http://127.0.0.1:$port"
if [ -n "$DISPLAY" ]; then mono NewsClipping.exe; else xvfb-run -a mono NewsClipping.exe; fi
