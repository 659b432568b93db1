#!/usr/bin/env bash
# Builds and starts the site; with "test", runs tests/ against it, then stops what it started.
set -e
cd "$(dirname "$0")"
export AWS_ACCESS_KEY_ID=local AWS_SECRET_ACCESS_KEY=local AWS_DEFAULT_REGION=us-east-1 AWS_ENDPOINT_URL=http://127.0.0.1:8000
dotnet build stubs -o src/Bin -v q -nologo
moto_server -H 127.0.0.1 -p 8000 > moto.log 2>&1 &
moto=$!
curl -s --retry 30 --retry-connrefused --retry-delay 1 $AWS_ENDPOINT_URL > /dev/null
db() { aws dynamodb "$@" > /dev/null; }
table() { db create-table --table-name $1 --attribute-definitions AttributeName=$2,AttributeType=$3 --key-schema AttributeName=$2,KeyType=HASH --billing-mode PAY_PER_REQUEST; }
table Group GUID N; table User UPN S; table Policy PolicyID S
db put-item --table-name Policy --item '{"PolicyID":{"S":"P1"},"PolicyName":{"S":"기본 정책"}}'
db put-item --table-name Policy --item '{"PolicyID":{"S":"P2"},"PolicyName":{"S":"관리자 정책"}}'
db put-item --table-name Group --item '{"GUID":{"N":"1"},"ParentID":{"N":"-1"},"GroupName":{"S":"본사"},"PolicyID":{"S":"P1"}}'
fastcgi-mono-server4 /socket=tcp:127.0.0.1:9000 /applications=/:"$PWD/src" > mono.log 2>&1 &
mono=$!
nginx -p "$PWD" -c nginx.conf
echo http://127.0.0.1:8080/GroupManage.aspx
[ "$1" = test ] || exit 0
curl -s --retry 60 --retry-delay 1 -m 120 http://127.0.0.1:8080/GroupManage.aspx > /dev/null
/usr/bin/python3 -m pytest -q tests || rc=$?
nginx -p "$PWD" -c nginx.conf -s stop
kill $moto $mono
exit ${rc:-0}
