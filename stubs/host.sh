#!/usr/bin/env bash
# The host side that the program expects of a Windows machine, made on this one: the server's host
# names and the ping target mapped to this machine, and Windows Media Player's registry keys (under
# Mono a key is a folder).
for host in api.example media.example exam.example www.baidu.com; do
  grep -q "^127.0.0.1 $host\$" /etc/hosts || echo "127.0.0.1 $host" >> /etc/hosts
done
mkdir -p /etc/mono/registry/LocalMachine/software/microsoft/mediaplayer/playerupgrade \
  ~/.mono/registry/CurrentUser/software/microsoft/mediaplayer/preferences
