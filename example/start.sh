#!/usr/bin/env bash
# Starts the example site: builds the library into example/bin, runs Debian's fastcgi-mono-server4
# and nginx in front of it, both on 127.0.0.1, and stops both when it is stopped.
# Settings: PORT (nginx, default 8080) and FASTCGI_PORT (mono, default 9000).
set -eu
cd "$(dirname "$0")/.."
PORT="${PORT:-8080}"
FASTCGI_PORT="${FASTCGI_PORT:-9000}"
site="$PWD/example"

dotnet build src -c Release -nologo -v q >&2
mkdir -p "$site/bin"
cp src/bin/Release/net48/AlriDor.WebControlsAlone.dll "$site/bin/"

tmp=$(mktemp -d)
chmod 755 "$tmp"
cat > "$tmp/nginx.conf" <<CONF
pid $tmp/nginx.pid;
error_log $tmp/error.log;
events {}
http {
    access_log off;
    client_body_temp_path $tmp/body;
    fastcgi_temp_path $tmp/fastcgi;
    proxy_temp_path $tmp/proxy;
    uwsgi_temp_path $tmp/uwsgi;
    scgi_temp_path $tmp/scgi;
    server {
        listen 127.0.0.1:$PORT;
        root $site;
        index Default.aspx;
        location / {
            fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
            fastcgi_index Default.aspx;
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
        }
    }
}
CONF

fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:"$FASTCGI_PORT" &
mono_pid=$!
nginx -e "$tmp/error.log" -p "$tmp" -c "$tmp/nginx.conf" -g "daemon off;" &
nginx_pid=$!
trap 'kill $mono_pid $nginx_pid 2>/dev/null; wait; rm -rf "$tmp"' EXIT
trap 'exit 143' TERM INT

echo "http://127.0.0.1:$PORT/Default.aspx"
wait
