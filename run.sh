#!/usr/bin/env bash
# Builds the library and runs the example site under Mono's FastCGI server behind nginx.
#   bash run.sh build   builds everything and puts the site's assemblies into example/bin
#   bash run.sh start   builds, starts the site on 127.0.0.1 and prints its URL
#   bash run.sh stop    stops what start started
#   bash run.sh test    builds, starts the site, runs all tests, stops the site
# Ports: SHINKANSEN_PORT (nginx, default 8087) and SHINKANSEN_FASTCGI_PORT (default 9087).
set -euo pipefail
cd "$(dirname "$0")"
site=$PWD/example
tmp=$site/tmp
port=${SHINKANSEN_PORT:-8087}
fastcgi_port=${SHINKANSEN_FASTCGI_PORT:-9087}
url=http://127.0.0.1:$port

build() {
    dotnet build -nologo -v q tests/Shinkansen.Tests.csproj
    mkdir -p "$site/bin"
    cp ShinkansenMvc/bin/Debug/net48/*.dll "$site/bin/"
}

start() {
    build
    stop
    mkdir -p "$tmp"
    sed -e "s/@PORT@/$port/; s/@FASTCGI_PORT@/$fastcgi_port/" "$site/nginx.conf" > "$tmp/nginx.conf"
    nohup fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:"$fastcgi_port" \
        > "$tmp/fastcgi.log" 2>&1 &
    echo $! > "$tmp/fastcgi.pid"
    nginx -p "$site/" -c tmp/nginx.conf
    # The first request compiles the site; wait until the server answers.
    for _ in $(seq 120); do
        [ "$(curl -s -o /dev/null -w '%{http_code}' "$url/WebForms.aspx")" = 200 ] && break
        sleep 1
    done
    echo "Site: $url/WebForms.aspx and $url/Razor.cshtml"
}

stop() {
    if [ -f "$tmp/nginx.pid" ]; then nginx -p "$site/" -c tmp/nginx.conf -s stop 2>/dev/null || true; fi
    if [ -f "$tmp/fastcgi.pid" ]; then kill "$(cat "$tmp/fastcgi.pid")" 2>/dev/null || true; fi
    rm -f "$tmp/fastcgi.pid"
    # nginx removes its pid file once it has let go of the port.
    for _ in $(seq 50); do [ -f "$tmp/nginx.pid" ] || break; sleep 0.1; done
}

run_tests() {
    start
    trap stop EXIT
    local packages runner
    packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
    runner=$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
    local status=0
    SHINKANSEN_URL=$url mono "$runner" tests/bin/Debug/net48/Shinkansen.Tests.dll | tee "$tmp/tests.log" || status=$?
    # The runner's summary as a plain closing line: "N passed, N failed".
    sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\),.*/\1 \2 \3/p' "$tmp/tests.log" |
        awk '{ print "tests: " $1 - $2 - $3 " passed, " $2 + $3 " failed" }'
    return $status
}

case "${1:-}" in
    build) build ;;
    start) start ;;
    stop) stop ;;
    test) run_tests ;;
    *) echo "usage: bash run.sh build|start|stop|test" >&2; exit 2 ;;
esac
