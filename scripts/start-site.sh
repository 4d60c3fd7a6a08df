#!/usr/bin/env bash
# Avvia un sito Web Forms sotto Mono: fastcgi-mono-server4 dietro nginx, entrambi su 127.0.0.1.
# Uso: scripts/start-site.sh SITE_DIR PORT      es. scripts/start-site.sh 003_TELRIBEX/src 8080
# Resta in primo piano; Ctrl-C / SIGTERM ferma nginx e fastcgi-mono-server4.
# Variabili: NO_BUILD=1 salta la build, NO_DB=1 salta scripts/db.sh.
# File di lavoro (config nginx, log, pid, temporanei di ASP.NET) in .run/PORT/ sotto la radice del repo.
set -euo pipefail

if [ $# -ne 2 ]; then echo "uso: $0 SITE_DIR PORT" >&2; exit 2; fi
ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
PORT="$2"
case "$PORT" in ''|*[!0-9]*) echo "start-site.sh: porta non valida: $PORT" >&2; exit 2 ;; esac
FCGI_PORT=$((PORT + 1000))

# cartella del sito resa assoluta (relativa alla directory corrente, altrimenti alla radice del repo)
if [ -d "$1" ]; then SITE="$(cd "$1" && pwd)"
elif [ -d "$ROOT/$1" ]; then SITE="$(cd "$ROOT/$1" && pwd)"
else echo "start-site.sh: cartella del sito non trovata: $1" >&2; exit 2; fi

porta_occupata() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }
for p in "$PORT" "$FCGI_PORT"; do
  if porta_occupata "$p"; then echo "start-site.sh: la porta 127.0.0.1:$p è già in uso" >&2; exit 1; fi
done

[ "${NO_DB:-}" = 1 ] || "$ROOT/scripts/db.sh"
[ "${NO_BUILD:-}" = 1 ] || (cd "$ROOT" && dotnet build LantaRel.slnx -v q -nologo)

RUN="$ROOT/.run/$PORT"
mkdir -p "$RUN/tmp"

# pagina predefinita per le richieste che finiscono con "/"
INDICE=Default.aspx
[ -f "$SITE/Default.aspx" ] || { [ -f "$SITE/default.aspx" ] && INDICE=default.aspx; }

UTENTE_NGINX=""
[ "$(id -u)" -ne 0 ] || UTENTE_NGINX="user $(id -un) $(id -gn);"

cat > "$RUN/nginx.conf" <<CONF
# generato da scripts/start-site.sh
$UTENTE_NGINX
daemon off;
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log warn;
events { worker_connections 256; }
http {
    access_log $RUN/nginx-access.log;
    client_body_temp_path $RUN/client_body_temp;
    proxy_temp_path $RUN/proxy_temp;
    fastcgi_temp_path $RUN/fastcgi_temp;
    uwsgi_temp_path $RUN/uwsgi_temp;
    scgi_temp_path $RUN/scgi_temp;
    include /etc/nginx/mime.types;
    default_type application/octet-stream;
    client_max_body_size 50m;
    server {
        listen 127.0.0.1:$PORT;
        server_name 127.0.0.1;
        root $SITE;
        location / {
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
            fastcgi_index $INDICE;
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_read_timeout 300s;
            fastcgi_send_timeout 300s;
        }
    }
}
CONF

NGINX_PID=""
FCGI_PID=""
pulizia() {
  trap - INT TERM EXIT
  local pid
  for pid in $NGINX_PID $FCGI_PID; do kill -TERM -- "-$pid" 2>/dev/null || true; done
  for _ in $(seq 1 20); do
    kill -0 -- "-${NGINX_PID:-0}" 2>/dev/null || kill -0 -- "-${FCGI_PID:-0}" 2>/dev/null || break
    sleep 0.25
  done
  for pid in $NGINX_PID $FCGI_PID; do kill -KILL -- "-$pid" 2>/dev/null || true; done
  wait 2>/dev/null || true
}
trap 'pulizia; exit 130' INT
trap 'pulizia; exit 143' TERM
trap pulizia EXIT

# ogni processo in background in un proprio gruppo (pid = pgid), così si ferma con kill -- -pid
set -m

# Mono: temporanei di ASP.NET (<utente>-temp-aspnet-0, copie shadow) sotto TMPDIR; HOME scrivibile per ~/.mono
(
  export MONO_IOMAP=all
  export TMPDIR="$RUN/tmp"
  [ -n "${HOME:-}" ] && [ -w "$HOME" ] || { mkdir -p "$RUN/home"; export HOME="$RUN/home"; }
  cd "$SITE"
  exec fastcgi-mono-server4 --applications="/:$SITE" --socket="tcp:127.0.0.1:$FCGI_PORT" \
    --logfile="$RUN/fastcgi.log" --loglevels=Standard
) >"$RUN/fastcgi.out" 2>&1 </dev/null &
FCGI_PID=$!

nginx -p "$RUN" -e "$RUN/nginx-error.log" -c "$RUN/nginx.conf" >"$RUN/nginx.out" 2>&1 </dev/null &
NGINX_PID=$!

set +m

mostra_log() {
  echo "--- $RUN/fastcgi.out / fastcgi.log / nginx-error.log (ultime righe)" >&2
  tail -n 20 "$RUN/fastcgi.out" "$RUN/fastcgi.log" "$RUN/nginx-error.log" "$RUN/nginx.out" 2>/dev/null >&2 || true
}

URL="http://127.0.0.1:$PORT/"
pronto=0
fine=$((SECONDS + 60))
while [ "$SECONDS" -lt "$fine" ]; do
  if ! kill -0 "$FCGI_PID" 2>/dev/null || ! kill -0 "$NGINX_PID" 2>/dev/null; then break; fi
  codice="$(curl -s -o /dev/null -w '%{http_code}' --max-time $((fine - SECONDS + 1)) "$URL" || true)"
  case "$codice" in 000|502|504|'') sleep 1 ;; *) pronto=1; break ;; esac
done
if [ "$pronto" != 1 ]; then
  echo "start-site.sh: il sito non risponde su $URL" >&2
  mostra_log
  exit 1
fi
echo "Sito $SITE pronto: $URL  (HTTP $codice; log in $RUN)"

# resta in primo piano finché uno dei due processi termina (o arriva INT/TERM)
set +e
wait -n "$FCGI_PID" "$NGINX_PID"
echo "start-site.sh: un processo è terminato, arresto" >&2
mostra_log
exit 1
