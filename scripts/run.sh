#!/usr/bin/env bash
# Runs the start with a batch process name, e.g. scripts/run.sh SendDailySalesReport (no name: the list).
set -euo pipefail
ROOT=$(cd "$(dirname "$0")/.." && pwd)
cd "$ROOT"
export LANG=en_US.UTF-8 MONO_IOMAP=all
dotnet build JALRINEX.Batch/JALRINEX.Batch.csproj -v q -nologo >/dev/null
exec mono JALRINEX.Batch/bin/Debug/net48/JALRINEX.Batch.exe "$@"
