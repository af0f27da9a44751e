#!/usr/bin/env bash
# Runs the given command beside a throwaway PostgreSQL server: initdb into a temp folder (as the
# postgres user when run as root), listening on a Unix socket only, with BACKEND_DB set to an Npgsql
# connection string for it. Stops the server and removes the folder after, with the command's exit code.
set -u
initdb=$(command -v initdb || ls /usr/lib/postgresql/*/bin/initdb 2>/dev/null | tail -n 1)
[ -n "$initdb" ] || { echo "initdb not found: install PostgreSQL" >&2; exit 1; }
bin=$(dirname "$initdb")
dir=$(mktemp -d)
as=()
if [ "$(id -u)" = 0 ]; then chown postgres "$dir"; as=(runuser -u postgres --); fi
stop() { "${as[@]}" "$bin/pg_ctl" -D "$dir/data" -m fast stop >/dev/null 2>&1; rm -rf "$dir"; }
trap stop EXIT
"${as[@]}" "$bin/initdb" -D "$dir/data" -U postgres -A trust >/dev/null || exit 1
"${as[@]}" "$bin/pg_ctl" -D "$dir/data" -l "$dir/log" -w -o "-c listen_addresses='' -k $dir" start >/dev/null \
    || { cat "$dir/log" >&2; exit 1; }
export BACKEND_DB="Host=$dir;Username=postgres;Database=postgres"
"$@"
