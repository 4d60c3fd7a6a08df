#!/usr/bin/env bash
# Prepara il database locale: PostgreSQL 15 avviato, ruolo e database "telribex",
# schema 001_LantaRel/sql/schema.sql caricato.
# Uso: scripts/db.sh [--reset]   (--reset: cancella e ricrea il database, poi ricarica lo schema)
set -euo pipefail

ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
SCHEMA="$ROOT/001_LantaRel/sql/schema.sql"
RESET=0
case "${1:-}" in
  --reset) RESET=1 ;;
  "") ;;
  *) echo "uso: $0 [--reset]" >&2; exit 2 ;;
esac

DB=telribex
DBUSER=telribex
export PGPASSWORD=telribex

# comandi come utente postgres (lo script gira da root; altrimenti via sudo)
come_postgres() {
  if [ "$(id -u)" -eq 0 ]; then
    (cd / && runuser -u postgres -- "$@")
  else
    (cd / && sudo -n -u postgres -- "$@")
  fi
}
psql_admin() { come_postgres psql -X -q -v ON_ERROR_STOP=1 -d postgres "$@"; }
psql_app() {
  PGOPTIONS='-c client_min_messages=warning' \
    psql -X -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -p 5432 -U "$DBUSER" -d "$DB" "$@"
}

# 1. cluster avviato
if ! pg_lsclusters -h 15 main 2>/dev/null | grep -q ' online'; then
  if [ "$(id -u)" -eq 0 ]; then pg_ctlcluster 15 main start; else sudo -n pg_ctlcluster 15 main start; fi
fi
for _ in $(seq 1 30); do
  pg_isready -q -h 127.0.0.1 -p 5432 && break
  sleep 1
done
pg_isready -q -h 127.0.0.1 -p 5432 || { echo "db.sh: PostgreSQL non risponde su 127.0.0.1:5432" >&2; exit 1; }

# 2. ruolo e database
if [ "$(psql_admin -tAc "SELECT 1 FROM pg_roles WHERE rolname='$DBUSER'")" != 1 ]; then
  psql_admin -c "CREATE ROLE $DBUSER LOGIN PASSWORD '$PGPASSWORD'"
fi
if [ "$RESET" = 1 ]; then
  psql_admin -c "DROP DATABASE IF EXISTS $DB WITH (FORCE)"
fi
if [ "$(psql_admin -tAc "SELECT 1 FROM pg_database WHERE datname='$DB'")" != 1 ]; then
  psql_admin -c "CREATE DATABASE $DB OWNER $DBUSER ENCODING 'UTF8' TEMPLATE template0"
fi

# 3. accesso con password via TCP su 127.0.0.1 (pg_hba); se manca, regola in testa e reload
if ! psql_app -tAc 'SELECT 1' >/dev/null 2>&1; then
  HBA="$(psql_admin -tAc 'SHOW hba_file')"
  sed -i "1i host    $DB    $DBUSER    127.0.0.1/32    scram-sha-256" "$HBA"
  psql_admin -tAc 'SELECT pg_reload_conf()' >/dev/null
  sleep 1
  psql_app -tAc 'SELECT 1' >/dev/null
fi

# 4. schema
if [ ! -f "$SCHEMA" ]; then
  echo "db.sh: $SCHEMA non esiste ancora: database $DB creato vuoto, schema non caricato"
  exit 0
fi
# schema già caricato se la tabella dei documenti esiste
if [ "$RESET" = 1 ] || [ -z "$(psql_app -tAc "SELECT to_regclass('public.tbdocumenti')")" ]; then
  psql_app -1 -f "$SCHEMA" >/dev/null
  echo "db.sh: schema caricato da 001_LantaRel/sql/schema.sql"
fi
