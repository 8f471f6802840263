#!/bin/bash
# Builds the solution and runs the tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build FormPilot.slnx -c Debug
RUNNER=$(ls -d ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
xvfb-run -a mono "$RUNNER" tests/bin/Debug/Tests.dll -parallel none "$@"
