#!/bin/bash
# Builds the solution and runs the tests under Mono and Xvfb (extra arguments go to the xunit
# console runner, e.g. -class Tests.PdfTests).
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
# The MAPI32.DLL stand-in, copied beside PDFDocumentComponents.dll by the build.
gcc -shared -fPIC -O2 -o stubs/mapi/libMAPI32.so stubs/mapi/mapi32.c
dotnet build FormPilot.slnx -c Debug
# Closing a main window clears the program's temp folder, named after the product; in the test
# domains there is no product name, so that folder would be the temp folder itself: the tests get
# their own.
export TMPDIR=$(mktemp -d)
trap 'rm -rf "$TMPDIR"' EXIT
RUNNER=$(ls -d ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
xvfb-run -a mono "$RUNNER" tests/bin/Debug/Tests.dll -parallel none "$@"
