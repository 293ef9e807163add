#!/usr/bin/env bash
# Builds and starts the site on http://127.0.0.1:8080/ with its mail server and the Instagram stand-in.
# Stopping it (Ctrl-C) stops everything it started.
set -e
cd "$(dirname "$0")"
dotnet build src/Fenlebex.csproj
dotnet build stubs/Instagram
[ -f src/App_Data/Fenlebex.db ] || sqlite3 src/App_Data/Fenlebex.db < src/App_Data/schema.sql
trap 'kill $(jobs -p) 2>/dev/null' EXIT
trap exit INT TERM
/usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:2525 -c aiosmtpd.handlers.Mailbox mail &
(cd stubs/Instagram && exec dotnet bin/Debug/net10.0/Instagram.dll) &
MONO_TRACE_LISTENER=Console.Error fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 &
nginx -p "$PWD" -c nginx.conf -e stderr &
wait -n
