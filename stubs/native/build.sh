#!/usr/bin/env bash
# Builds each native stand-in stubs/native/<Name>.c into stubs/native/bin/lib<Name>.so.
# The wrapper projects copy the .so beside their assembly, where Mono finds [DllImport("<Name>.dll")].
set -euo pipefail
cd "$(dirname "$0")"
mkdir -p bin
for c in *.c; do
  [ -e "$c" ] || continue
  gcc -shared -fPIC -O2 -Wall -o "bin/lib${c%.c}.so" "$c"
done
