#!/usr/bin/env bash
# Starts the club API stand-in (stubs/ClubApi) on this machine and the app on the console
# (VallaRel.Console), pointed at it. Type commands; `help` lists them, `quit` ends.
set -e
cd "$(dirname "$0")"
PORT="${PORT:-5080}"
dotnet build VallaRel.sln -nologo -v q -clp:ErrorsOnly >/dev/null
dotnet stubs/ClubApi/bin/Debug/net10.0/ClubApi.dll --urls "http://127.0.0.1:$PORT" --Logging:LogLevel:Default=Warning &
API=$!
trap 'kill $API' EXIT
until (exec 3<>"/dev/tcp/127.0.0.1/$PORT") 2>/dev/null; do sleep 0.2; done
VALLAREL_API_URL="http://127.0.0.1:$PORT/api/v1/" dotnet VallaRel.Console/bin/Debug/net10.0/VallaRel.Console.dll
