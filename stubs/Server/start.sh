#!/bin/sh
# Starts the server stand-in and the Player together: the server in the background, the Player reading this terminal.
set -e
cd "$(dirname "$0")/../.."
dotnet build stubs/Server/Server.csproj -v q -nologo
dotnet build stubs/Player/Player.csproj -v q -nologo
dotnet stubs/Server/bin/Debug/net10.0/Server.dll > "${SERVER_LOG:-/dev/null}" 2>&1 &
SERVER_PID=$!
trap 'kill $SERVER_PID 2>/dev/null' EXIT INT TERM
sleep 1
dotnet stubs/Player/bin/Debug/net10.0/Player.dll
