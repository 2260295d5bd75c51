#!/bin/sh
# Stand-in for the physical printers (a receipt and a label printer): starts CUPS with
# FileDevice Yes and adds two PostScript queues, Recibo (the default printer) and Etiqueta, each writing
# its last job to a file in the folder $IMPRESSORAS (default /tmp/impressoras): recibo.out and
# etiqueta.out. Mono prints through CUPS, so the program lists and prints to these queues.
set -e
pasta="${IMPRESSORAS:-/tmp/impressoras}"
mkdir -p "$pasta" && chmod 777 "$pasta"
sed -i 's/^#\?FileDevice.*/FileDevice Yes/' /etc/cups/cups-files.conf
pkill -x cupsd && sleep 1 || true
cupsd
for i in $(seq 30); do lpstat -r >/dev/null 2>&1 && break; sleep 1; done
lpadmin -p Recibo -E -v "file://$pasta/recibo.out" -m drv:///sample.drv/generic.ppd 2>/dev/null
lpadmin -p Etiqueta -E -v "file://$pasta/etiqueta.out" -m drv:///sample.drv/generic.ppd 2>/dev/null
lpadmin -d Recibo
lpstat -p -d
