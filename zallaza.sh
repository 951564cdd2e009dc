#!/usr/bin/env bash
# Starts ZallaZa as the "IxmeZa Fax" printer does, with the host's part done first: the machine
# defaults written (installer stand-in), the fax-server stand-in running, the fax copied to a temp
# file (which ZallaZa deletes) and handed over by a relative path.
#   ./zallaza.sh [--datev] [--datev-mode] [ZallaZa options, e.g. /N:0911-4711 /H:Kopfzeile]
# Settings: FAX_PORT (8089), FAX_FILE (samples/fax.sff), FAX_JOBS (faxjobs/). Needs DISPLAY.
set -e
root=$(cd "$(dirname "$0")" && pwd)
port=${FAX_PORT:-8089}
setup=(--port "$port")
opts=()
for a in "$@"; do
  case "$a" in
    --datev|--datev-mode) setup+=("$a") ;;
    *) opts+=("$a") ;;
  esac
done
mono "$root/bin/ZallaZaSetup.exe" "${setup[@]}"
if ! (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; then
  python3 "$root/stubs/FaxServer/faxserver.py" --port "$port" --dir "${FAX_JOBS:-$root/faxjobs}" &
  sleep 1
fi
tmp=$(mktemp -d)
fax=Fax_$(date +%Y%m%d_%H%M%S).sff
cp "${FAX_FILE:-$root/samples/fax.sff}" "$tmp/$fax"
cd "$tmp"
MONO_IOMAP=all exec mono "$root/bin/ZallaZa.exe" "$fax" "${opts[@]}"
