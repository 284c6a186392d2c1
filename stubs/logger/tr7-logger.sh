#!/usr/bin/env bash
# Stand-in for a T&D TR-7wf/nw logger (a device): posts one request as the logger does
# (multipart/form-data, one file part holding the line "T=<command>,S=<serial>", CRLF, then the
# payload file's bytes) and prints the reply as hex and text.
# usage: tr7-logger.sh <url> <command> <serial> [payload file]
set -euo pipefail
part=$(mktemp)
trap 'rm -f "$part"' EXIT
{ printf 'T=%s,S=%s\r\n' "$2" "$3"; cat "${4:-/dev/null}"; } > "$part"
curl -sS -F "file=@$part;filename=data.bin;type=application/octet-stream" "$1" | od -A d -t x1z -v
