#!/usr/bin/env bash
# Builds the site and its tests, then runs the tests under Mono.
set -e
cd "$(dirname "$0")"
dotnet build tests/MvcTicariOtomasyon.Tests/MvcTicariOtomasyon.Tests.csproj -nologo -v q
mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
  tests/MvcTicariOtomasyon.Tests/bin/Debug/net48/MvcTicariOtomasyon.Tests.dll -noshadow
