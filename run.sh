#!/usr/bin/env bash
# Starts the Renraro stand-in on 127.0.0.1:8099, runs the example (the host's part) on the requests file given, then stops the stand-in.
# Usage: ./run.sh [requests.xml]   (default: example/requests.xml)
set -euo pipefail
requests=$(realpath "${1:-example/requests.xml}")
cd "$(dirname "$0")"
dotnet build Renraro.sln -nologo -v q -clp:ErrorsOnly
dotnet stubs/RenraroServer/bin/Debug/net10.0/RenraroServer.dll 8099 stubs/data/renraro.xml >/dev/null &
server=$!
trap 'kill $server' EXIT
for _ in $(seq 100); do (echo > /dev/tcp/127.0.0.1/8099) 2>/dev/null && break; sleep 0.1; done
dotnet example/bin/Debug/net10.0/Example.dll "$requests" run/webapp stubs/data/erp.xml
