#!/usr/bin/env bash
# Builds the library and runs its tests under Mono.
set -euo pipefail
cd "$(dirname "$0")"

if ! command -v mono >/dev/null 2>&1; then
    export DEBIAN_FRONTEND=noninteractive
    SUDO=""
    if [ "$(id -u)" -ne 0 ]; then SUDO="sudo"; fi
    $SUDO apt-get update
    $SUDO apt-get install -y --no-install-recommends mono-devel
fi

dotnet build
dotnet test --no-build
