#!/bin/bash
# Installs what is missing (Debian, as root), builds FreeFTP.sln and runs every test under mono inside Xvfb.
# Extra arguments go to the xunit console runner (e.g. -class FreeFTP.Tests.StartTests).
set -e
cd "$(dirname "$0")/.."
need=""
for p in mono-complete xvfb xauth python3-pyftpdlib python3-openssl openssl gnupg microsocks; do
    dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
    export DEBIAN_FRONTEND=noninteractive
    apt-get update
    apt-get install -y $need
fi
dotnet build FreeFTP.sln
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
log=$(mktemp)
set +e
xvfb-run -a -s "-screen 0 1280x800x24" mono "$runner" tests/bin/Debug/net48/FreeFTP.Tests.dll -parallel none -noappdomain "$@" 2>&1 | tee "$log"
rc=${PIPESTATUS[0]}
set -e
# The closing line CI reads: "N passed, N failed, N skipped".
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$log" | tail -1 |
    { read t e f s && echo "xunit: $((t - f - s)) passed, $((f + e)) failed, $s skipped"; } || true
rm -f "$log"
exit $rc
