#!/bin/bash
# Builds Round, puts Round.dll into the example site's bin and serves the site on
# http://127.0.0.1:$ROUND_PORT/ (8080 when unset) with mono-fastcgi-server4 behind nginx-light;
# mono-fastcgi-server4 listens on 127.0.0.1:$ROUND_FCGI_PORT (ROUND_PORT + 1 when unset).
# Ctrl+C or a TERM signal stops both servers.
set -e
here=$(cd "$(dirname "$0")" && pwd)
port=${ROUND_PORT:-8080}
fcgi_port=${ROUND_FCGI_PORT:-$((port + 1))}
site=$here/site
dotnet build "$here/../src/Round.csproj" -nologo -v q -c Release -o "$site/bin"

run=$(mktemp -d)
cat > "$run/nginx.conf" <<EOF
daemon off;
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:$port;
        root $site;
        location / {
            fastcgi_pass 127.0.0.1:$fcgi_port;
            include /etc/nginx/fastcgi_params;
            fastcgi_index Default.aspx;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
        }
    }
}
EOF
trap 'kill $(jobs -p) 2>/dev/null; wait; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
fastcgi-mono-server4 /applications=/:$site/ /socket=tcp:127.0.0.1:$fcgi_port &
nginx -p "$run" -c "$run/nginx.conf" -e "$run/error.log" &
echo "Serving http://127.0.0.1:$port/ (Ctrl+C stops it)"
wait
