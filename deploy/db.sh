#!/usr/bin/env bash
# Starts MariaDB where it is not running and loads the dorvolix_wh schema.
set -e
cd "$(dirname "$0")/.."
mysqladmin ping >/dev/null 2>&1 || service mariadb start
mysql < src/App_Data/dorvolix_wh.sql
