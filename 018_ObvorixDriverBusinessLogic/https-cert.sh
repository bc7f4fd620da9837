#!/usr/bin/env bash
# Makes a self-signed certificate for localhost on the driver's web server ports (44301 to 45301,
# step 100) where Mono's HttpListener looks for one: <ApplicationData>/.mono/httplistener/<port>.cer
# and <port>.pvk, ApplicationData being ~/.config under Mono. Does nothing when they are there.
set -e
dir="${XDG_CONFIG_HOME:-$HOME/.config}/.mono/httplistener"
[ -f "$dir/45301.pvk" ] && exit 0
mkdir -p "$dir"
tmp=$(mktemp -d)
openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=localhost -keyout "$tmp/key.pem" -out "$tmp/cert.pem" 2>/dev/null
openssl x509 -in "$tmp/cert.pem" -outform DER -out "$tmp/cert.cer"
openssl rsa -in "$tmp/key.pem" -outform PVK -pvk-none -out "$tmp/key.pvk" 2>/dev/null
for port in $(seq 44301 100 45301); do
  cp "$tmp/cert.cer" "$dir/$port.cer"
  cp "$tmp/key.pvk" "$dir/$port.pvk"
done
rm -r "$tmp"
