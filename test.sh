#!/bin/sh
# Builds the component and its tests, then runs the tests under Mono.
set -e
cd "$(dirname "$0")"
dotnet build tests/Connector.Tests.csproj -o build
mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" build/Connector.Tests.dll
