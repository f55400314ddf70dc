#!/usr/bin/env bash
# Builds everything and runs the tests against freshly started local servers.
set -euo pipefail
ROOT=$(cd "$(dirname "$0")/.." && pwd)
cd "$ROOT"
export LANG=en_US.UTF-8 MONO_IOMAP=all
"$ROOT/scripts/start-services.sh"
dotnet build JALRINEX.sln -v q -nologo
dotnet test tests/JALRINEX.Tests/JALRINEX.Tests.csproj --no-build -nologo "$@"
