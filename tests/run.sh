#!/usr/bin/env bash
# Builds both exes, lays out an install folder with updates, runs the updater there and checks the files.
cd "$(dirname "$0")/.." && for p in src/OccultUpdater stubs/Occult; do dotnet build -v q $p.csproj >/dev/null || exit 1; done
d=$(mktemp -d) && cp bin/*.exe "$d" && cd "$d" && mkdir Updates && pass=0 fail=0
echo old >a; echo older >a.old; echo new >Updates/a; touch -d '-1 day' a
echo added >Updates/b; echo kept >c; echo stale >Updates/c; touch -d '-30 min' c; echo z >Updates/d.zip
cp "$(command -v sleep)" Occult; ./Occult 5 & o=$!  # a main program slow to exit
out=$(MONO_IOMAP=all mono OccultUpdater.exe)
ok() { if "$@"; then pass=$((pass+1)); else fail=$((fail+1)); echo "FAIL: $*"; fi; }
has() { [ "$(cat "$1")" = "$2" ]; }
ok has a new; ok has a.old old; ok has b added; ok has c kept; ok test ! -e Updates/c; ok has Updates/d.zip z
ok test ! -d /proc/$o; ok test "$out" = "Occult.exe stand-in started"
echo "$pass passed, $fail failed"; [ $fail = 0 ]
