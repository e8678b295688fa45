#!/usr/bin/env bash
# Starts the service as the README does and calls each job over HTTP.
cd "$(dirname "$0")/.."
export PORT=18080 DB=$(mktemp -u)
sqlite3 "$DB" < DAL/Customer.sql
sqlite3 "$DB" "INSERT INTO Customer VALUES (1, 'Ann'), (2, NULL), (3, 'Zoë')"
./start.sh > /dev/null &
trap 'kill $!; wait; rm "$DB"' EXIT
url=http://127.0.0.1:$PORT/MyService.svc
for i in $(seq 120); do curl -sf "$url/GetData" > /dev/null && break; sleep 1; done
pass=0 fail=0
check() {
    got=$(curl -s "$url/$1")
    if [ "$got" = "$2" ]; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "FAIL $1: $got"; fi
}
check GetData '{"d":"Alex Sample"}'
c='{"__type":"Customer:#DAL","ID":'
check GetCustomer "{\"d\":[${c}1,\"Name\":\"Ann\"},${c}2,\"Name\":\"\"},${c}3,\"Name\":\"Zoë\"}]}"
echo "$pass passed, $fail failed"
[ $fail = 0 ]
