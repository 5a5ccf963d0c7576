#!/usr/bin/env bash
# Stand-in for the two controllers: the toaster on COM3 and the shoes on COM4, as socat pty pairs in
# the current folder. A line written to ./toaster or ./shoes is that controller speaking; the game
# opens ./COM3 and ./COM4. Given a command, runs it with the devices up and stops them after; given
# none, keeps them up until stopped.
rm -f COM3 toaster COM4 shoes
socat pty,raw,echo=0,link=COM3 pty,raw,echo=0,link=toaster &
toaster=$!
socat pty,raw,echo=0,link=COM4 pty,raw,echo=0,link=shoes &
shoes=$!
trap 'kill $toaster $shoes 2>/dev/null' EXIT
trap 'exit 143' TERM INT
for link in COM3 toaster COM4 shoes; do
  until [ -e "$link" ]; do sleep 0.05; done
done
if [ $# -gt 0 ]; then
  "$@"
else
  wait
fi
