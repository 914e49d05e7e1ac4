#!/usr/bin/env bash
# Installs, as root on Debian, what the game needs to build its content and run (see README.md).
set -euo pipefail
apt-get update
apt-get install -y xvfb xauth libgl1 libglx-mesa0 libgl1-mesa-dri libsdl2-2.0-0 \
    libopenal-dev libfreeimage-dev ffmpeg fonts-dejavu-core
ln -sf /usr/bin/ffmpeg /usr/local/bin/mgcb-ffmpeg
ln -sf /usr/bin/ffprobe /usr/local/bin/mgcb-ffprobe
