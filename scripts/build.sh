#!/usr/bin/env bash
# Builds the site into web/bin/.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build CIP.csproj -nologo -v q -clp:ErrorsOnly
