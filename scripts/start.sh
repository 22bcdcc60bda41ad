#!/usr/bin/env bash
# Starts the program here: MariaDB with the schema, the Stats datafeed stand-in on 127.0.0.1
# (serving the XML documents named on this command, if any), the settings pointed at it, and
# DBUpdater.exe under Mono on $DISPLAY (an Xvfb display :99 when none is set).
set -euo pipefail
cd "$(dirname "$0")/.."
FEED_PORT=${FEED_PORT:-2323} FEED_USER=${FEED_USER:-ticker} FEED_PASSWORD=${FEED_PASSWORD:-secret}

bash scripts/setup.sh
dotnet build DBUpdater.slnx -v q -nologo

if [ -z "${DISPLAY:-}" ]; then
  export DISPLAY=:99
  pgrep -f "Xvfb :99" >/dev/null || { Xvfb :99 -screen 0 1024x768x24 >/dev/null 2>&1 & sleep 1; }
fi

docs=()
for f in "$@"; do docs+=("$(realpath "$f")"); done
mono stubs/StatsFeed/bin/Debug/net48/StatsFeed.exe "$FEED_PORT" "$FEED_USER" "$FEED_PASSWORD" "${docs[@]}" &
feed=$!
trap 'kill $feed 2>/dev/null' EXIT

# The program's settings.ini lies in the parent of Application.CommonAppDataPath.
ini="/usr/share/DBUpdater/DBUpdater/settings.ini"
mkdir -p "$(dirname "$ini")"
python3 - "$ini" "$FEED_PORT" "$FEED_USER" "$FEED_PASSWORD" <<'PY'
import os, sys
path, port, user, password = sys.argv[1:]
want = {"Server": "127.0.0.1", "Port": port, "Userid": user, "Password": password}
lines = open(path).read().splitlines() if os.path.exists(path) else []
out, section = [], None
for line in lines:
    if line.strip().startswith("["):
        if section == "[Stats Inc.]":
            out += ["%s=%s" % kv for kv in want.items()]; want = {}
        section = line.strip()
    elif section == "[Stats Inc.]" and line.split("=")[0].strip() in want:
        continue
    out.append(line)
if want:
    if section != "[Stats Inc.]":
        out.append("[Stats Inc.]")
    out += ["%s=%s" % kv for kv in want.items()]
open(path, "w").write("\n".join(out) + "\n")
PY

MONO_IOMAP=all mono src/bin/Debug/net48/DBUpdater.exe
