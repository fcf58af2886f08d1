#!/bin/bash
# Builds every project and runs every NUnit test assembly under Mono (run it under xvfb-run -a).
set -e
cd "$(dirname "$0")"
dotnet build Quavitix.sln
NUNIT="${NUGET_PACKAGES:-$HOME/.nuget/packages}/nunit.consolerunner/3.16.3/tools/nunit3-console.exe"
mono "$NUNIT" --noheader --result=TestResult.xml $(find . -path '*/Tests/bin/Debug/net48/*.Tests.dll' | sort)
