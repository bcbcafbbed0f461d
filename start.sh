#!/usr/bin/env bash
# Installs what the clock needs, builds it and starts it under Mono (on Xvfb where no display is set),
# with the stand-ins of stubs/: the update and news server behind http_proxy, xdg-open and the sound card.
set -eu
cd "$(dirname "$0")"
apt-get update && apt-get install -y --no-install-recommends mono-devel libmono-system-windows-forms4.0-cil libgdiplus xvfb xauth fonts-wqy-microhei
dotnet build ComValriLorFortunesTimer/ComValriLorFortunesTimer.csproj
if [ -z "${DISPLAY:-}" ]; then
  Xvfb :99 -screen 0 1024x768x24 & export DISPLAY=:99
fi
python3 stubs/update_server.py 8765 &
trap 'kill $(jobs -p)' EXIT
export http_proxy=http://127.0.0.1:8765 PATH="$PWD/stubs:$PATH" ALSA_CONFIG_PATH="/usr/share/alsa/alsa.conf:$PWD/stubs/asound.conf"
cd ComValriLorFortunesTimer/bin/Debug/net48
mono FortunesTimer.exe
