#!/usr/bin/env bash
# Stand-in for the main Mitanix app, not part of the product: a copy of sleep named mitanix, so that
# its process name contains "mitanix", whose pid is written into the lock file
# (%LOCALAPPDATA%/Mitanix/.lock, under Mono ~/.local/share/Mitanix/.lock) and which runs for the
# given number of seconds. Usage: stubs/mitanix-app.sh SECONDS
set -e
dir=$(mktemp -d)
trap 'rm -rf "$dir"' EXIT
cp /bin/sleep "$dir/mitanix"
lock="${XDG_DATA_HOME:-$HOME/.local/share}/Mitanix/.lock"
mkdir -p "$(dirname "$lock")"
"$dir/mitanix" "${1:?seconds}" &
echo $! > "$lock"
wait
