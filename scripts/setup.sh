#!/usr/bin/env bash
# Installs what the site needs (Mono, PostgreSQL, the FastCGI host and nginx), starts PostgreSQL and
# loads db/cas.sql into the database "cas" (role cas/cas). Safe to run again.
set -euo pipefail
cd "$(dirname "$0")/.."
packages="mono-complete postgresql mono-fastcgi-server4 nginx-light"
if ! dpkg -s $packages >/dev/null 2>&1; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $packages >/dev/null
fi
pg_ctlcluster 15 main status >/dev/null 2>&1 || pg_ctlcluster 15 main start
su postgres -c "psql -tAc \"SELECT 1 FROM pg_roles WHERE rolname = 'cas'\"" | grep -q 1 ||
  su postgres -c "psql -c \"CREATE ROLE cas LOGIN PASSWORD 'cas'\""
su postgres -c "psql -tAc \"SELECT 1 FROM pg_database WHERE datname = 'cas'\"" | grep -q 1 ||
  su postgres -c "psql -c 'CREATE DATABASE cas OWNER cas'"
PGPASSWORD=cas PGOPTIONS=--client-min-messages=warning psql -q -h 127.0.0.1 -U cas -d cas -v ON_ERROR_STOP=1 -f db/cas.sql
