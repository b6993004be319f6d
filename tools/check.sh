#!/bin/bash
# Installs what SelviBex needs on Debian (Mono, Xvfb, PostgreSQL), starts PostgreSQL, creates the
# selvibex role and database with a fresh schema, builds the solution and runs every test.
set -e
cd "$(dirname "$0")/.."
export DEBIAN_FRONTEND=noninteractive
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || ! command -v pg_ctlcluster >/dev/null; then
  apt-get update -qq && apt-get install -y -qq mono-complete xvfb xauth postgresql >/dev/null
fi
pg_ctlcluster 15 main status >/dev/null || pg_ctlcluster 15 main start
su postgres -c "psql -tAc \"select 1 from pg_roles where rolname='selvibex'\"" | grep -q 1 ||
  su postgres -c "psql -qc \"create role selvibex login password 'selvibex'\""
su postgres -c "dropdb --if-exists selvibex && createdb -O selvibex selvibex"
PGPASSWORD=selvibex psql -h 127.0.0.1 -U selvibex -d selvibex -q -v ON_ERROR_STOP=1 -f SelviBexLibrary/sql/SelviBex.sql
dotnet build SelviBex.sln
MONO_IOMAP=all MONO_URI_DOTNETRELATIVEORABSOLUTE=true xvfb-run -a mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe \
  tests/SelviBex.Tests/bin/Debug/net48/SelviBex.Tests.dll -noshadow -parallel none "$@"
