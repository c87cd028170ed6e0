#!/usr/bin/env bash
# Builds and starts the site (start.sh, in the background), runs the tests against it, then stops the site.
set -u
cd "$(dirname "$0")"
export PORT=${PORT:-8080}
export SITE_URL=http://127.0.0.1:$PORT
./start.sh &
site=$!
trap 'kill $site 2>/dev/null; wait $site' EXIT
until curl -sf -o /dev/null "$SITE_URL/Tree_TreeInfoList.aspx"; do
    kill -0 $site 2>/dev/null || { echo "the site did not start" >&2; exit 1; }
    sleep 1
done
dotnet test tests
