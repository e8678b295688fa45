#!/usr/bin/env bash
# Starts the service as the README does and calls each job over HTTP.
cd "$(dirname "$0")/.."
export PORT=18080
./start.sh > /dev/null &
trap 'kill $!; wait' EXIT
url=http://127.0.0.1:$PORT/MyService.svc
for i in $(seq 120); do curl -sf "$url/GetData" > /dev/null && break; sleep 1; done
pass=0 fail=0
check() {
    got=$(curl -s "$url/$2")
    if [ "$got" = "$3" ]; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "FAIL $1: $got"; fi
}
check GetData GetData '{"d":"Alex Sample"}'
echo "$pass passed, $fail failed"
[ $fail = 0 ]
