#!/bin/bash
# Runs the built program in a new folder holding \INF, with stubs/ first on PATH.
repo=$(cd "$(dirname "$0")/.." && pwd)
cd "$(mktemp -d)" && mkdir '\INF' || exit 1
printf '[Version]\nId=UMDF\\vPrinter\n' > '\INF/oem1.inf'
touch '\INF/oem1.pnf'
printf 'UMDF\\vScanner\n' > '\INF/oem2.inf'
printf 'umdf\\vprinter\n' > '\INF/oem3.inf'
printf 'UMDF\\vPrinter\n' > '\INF/printer.inf'
out=$(PATH="$repo/stubs:$PATH" dotnet "$repo/src/bin/Debug/net10.0/KillInf.dll")
left=$(ls '\INF')
if [ "$out" = $'Kill Inf Tools Start\nDelete oem1.inf\nDriver package \'oem1.inf\' deleted.\nKill Inf Tools End' ] &&
   [ "$left" = $'oem2.inf\noem3.inf\nprinter.inf' ]; then
  echo "1 passed, 0 failed"
else
  printf '%s\n--\n%s\n' "$out" "$left"
  echo "0 passed, 1 failed"
  exit 1
fi
