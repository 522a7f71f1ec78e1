#!/bin/sh
# A stand-in for the label printer: a CUPS queue (Debian's cups) named $1 (default LabelPrinter)
# whose jobs go nowhere. Mono's printing needs a queue of the printer's name; printing to a file
# (LabelPrinter.print with a file name) then writes the page there. Run as root.
name=${1:-LabelPrinter}
command -v cupsd > /dev/null || { apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq cups cups-client cups-bsd > /dev/null; }
pgrep -x cupsd > /dev/null || cupsd
for i in 1 2 3 4 5 6 7 8 9 10; do lpstat -r > /dev/null 2>&1 && break; sleep 1; done
lpadmin -p "$name" -E -v file:///dev/null
echo "$name"
