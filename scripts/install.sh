#!/usr/bin/env bash
# Installs every Debian package that TelveVex needs to build, host, start and test.
set -euo pipefail
export DEBIAN_FRONTEND=noninteractive
apt-get update -q
apt-get install -y -q --no-install-recommends \
  mono-devel mono-fastcgi-server4 nginx-light mariadb-server unixodbc odbc-mariadb \
  wordnet-base wordnet-sense-index ca-certificates
