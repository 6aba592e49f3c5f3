#!/usr/bin/env bash
# Builds the site into web/bin/, the database install utility into DatabaseInstallUtility/bin/ and the
# distributor stand-ins into stubs/distributors/bin/.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build CIP -nologo -v q -clp:ErrorsOnly
dotnet build DatabaseInstallUtility -nologo -v q -clp:ErrorsOnly
dotnet build stubs/distributors/StandIns.csproj -nologo -v q -clp:ErrorsOnly
