#!/usr/bin/env bash
# Starts the stand-in game server on 127.0.0.1, waits until it answers, runs the host (the game),
# and stops the server when the host ends. Commands are read from standard input.
set -euo pipefail
cd "$(dirname "$0")"
export GAME_SERVICE_URL="${GAME_SERVICE_URL:-http://localhost:5080/}"
port=$(python3 -c 'import sys,urllib.parse;print(urllib.parse.urlparse(sys.argv[1]).port or 80)' "$GAME_SERVICE_URL")
dotnet build Game.sln -v q -nologo >&2
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll >&2 &
server=$!
trap 'kill $server 2>/dev/null || true' EXIT
for _ in $(seq 1 100); do
  if curl -s -o /dev/null "http://127.0.0.1:$port/"; then break; fi
  sleep 0.1
done
dotnet example/Host/bin/Debug/net10.0/Host.dll
