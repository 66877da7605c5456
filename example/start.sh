#!/usr/bin/env bash
# Builds, starts the stand-in game server on 127.0.0.1:8765, then the game (edition: VideoPoker or VideoPokerBlue).
set -e
cd "$(dirname "$0")/.."
dotnet build VPoker.sln -v q -nologo >&2
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll 8765 >&2 &
server=$!
trap 'kill $server' EXIT
sleep 1
dotnet example/bin/Debug/net10.0/Example.dll "${1:-VideoPoker}" http://127.0.0.1:8765
