#!/usr/bin/env bash
# Builds everything and runs every test on this machine: installs what is missing, starts
# MariaDB with the schema (scripts/setup.sh), then runs the tests under Xvfb and Mono.
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/setup.sh
dotnet build DBUpdater.slnx -nologo -v q
MONO_IOMAP=all xvfb-run -a dotnet test tests/DBUpdater.Tests/DBUpdater.Tests.csproj --no-build -nologo
