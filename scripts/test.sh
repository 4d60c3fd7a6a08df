#!/usr/bin/env bash
# Compila tutto e lancia tutti i test: database ricaricato da zero, siti avviati e fermati dai test stessi.
set -euo pipefail
ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
cd "$ROOT"
export MONO_IOMAP=all
scripts/db.sh --reset
dotnet build LantaRel.slnx -nologo -v q
dotnet test LantaRel.slnx --no-build -nologo
