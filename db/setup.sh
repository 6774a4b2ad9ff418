#!/usr/bin/env bash
# Starts Debian's PostgreSQL 15 cluster, gives the role postgres a password, creates the database
# renmeren and loads the schemas. Runs as root; safe to run again.
set -euo pipefail
cd "$(dirname "$0")/.."
# The machine may start the cluster at boot and kill it again, leaving its pid and socket files, and
# a killed postmaster not yet reaped still holds its socket lock: start it until it answers.
for try in $(seq 60); do
    pg_isready -q && break
    pg_ctlcluster 15 main start || rm -f /var/run/postgresql/.s.PGSQL.5432.lock
    sleep 1
done
runuser -u postgres -- psql -q -c "ALTER ROLE postgres PASSWORD 'postgres'"
runuser -u postgres -- psql -tAc "SELECT 1 FROM pg_database WHERE datname = 'renmeren'" | grep -q 1 \
    || runuser -u postgres -- createdb renmeren
PGPASSWORD=postgres PGOPTIONS="-c client_min_messages=warning" psql -q -h 127.0.0.1 -U postgres -d renmeren -v ON_ERROR_STOP=1 \
    -f db/schema.sql -f stubs/CommonService/CommonProc/POS_O2OPAY.sql
