#!/usr/bin/env bash
# Builds and starts the site, runs the page's tests against it, then stops what it started.
cd "$(dirname "$0")"
bash start.sh > /dev/null || exit 1
curl -s --retry 60 --retry-delay 1 -m 120 http://127.0.0.1:8080/GroupManage.aspx > /dev/null
python3 tests/test_page.py; rc=$?
nginx -p "$PWD" -c nginx.conf -s stop 2> /dev/null; kill $(cat mono.pid moto.pid)
exit $rc
