#!/usr/bin/env bash
# Builds everything and runs the tests against freshly started local servers.
set -euo pipefail
ROOT=$(cd "$(dirname "$0")/.." && pwd)
cd "$ROOT"
"$ROOT/scripts/start-services.sh"
export LANG=en_US.UTF-8 MONO_IOMAP=all
dotnet build JALRINEX.sln -v q -nologo
dotnet test tests/JALRINEX.Tests/JALRINEX.Tests.csproj --no-build -nologo "$@"
