#!/usr/bin/env bash
# Builds the site into site/ and serves it on http://127.0.0.1:$PORT/ (8080 unless PORT is set)
# through Mono's fastcgi-mono-server4 behind nginx. Ctrl+C or TERM stops both.
set -e
cd "$(dirname "$0")"
PORT=${PORT:-8080}
SITE=$PWD/site
rm -rf "$SITE"
# The stand-ins of stubs/ and, through their reference, the site of src/
dotnet build stubs -c Release -o "$SITE/bin" -nologo -v q
(cd src && find . \( -name '*.aspx' -o -name '*.asmx' -o -name '*.asax' -o -name Web.config \) -not -path './bin/*' -not -path './obj/*' -exec cp --parents {} "$SITE" \;)
cp example/*.aspx "$SITE"
cp stubs/*.aspx "$SITE"
mkdir "$SITE/App_Data"
cp stubs/Contacts.xml "$SITE/App_Data"
mkdir -p "$SITE/nginx"
cat > "$SITE/nginx/nginx.conf" <<EOF
daemon off;
user root;
pid $SITE/nginx/nginx.pid;
error_log stderr;
events
{
}
http
{
	access_log off;
	client_body_temp_path $SITE/nginx/body;
	fastcgi_temp_path $SITE/nginx/fastcgi;
	proxy_temp_path $SITE/nginx/proxy;
	scgi_temp_path $SITE/nginx/scgi;
	uwsgi_temp_path $SITE/nginx/uwsgi;
	server
	{
		listen 127.0.0.1:$PORT;
		root $SITE;
		location /
		{
			include /etc/nginx/fastcgi_params;
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
			fastcgi_param PATH_INFO "";
			fastcgi_pass unix:$SITE/nginx/fastcgi.sock;
		}
	}
}
EOF
fastcgi-mono-server4 /applications=/:"$SITE" /socket=unix:"$SITE/nginx/fastcgi.sock" &
MONO_PID=$!
nginx -p "$SITE/nginx" -c nginx.conf &
NGINX_PID=$!
trap 'kill $NGINX_PID $MONO_PID 2>/dev/null; wait' EXIT
trap 'exit 143' INT TERM
echo "Serving http://127.0.0.1:$PORT/"
wait -n
