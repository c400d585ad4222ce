#!/usr/bin/env bash
# Sets up the machine, builds every project and runs every test.
set -euo pipefail
cd "$(dirname "$0")"
bash setup.sh
dotnet build IxbeNix.sln
xvfb-run -a dotnet test IxbeNix.sln --no-build -m:1
