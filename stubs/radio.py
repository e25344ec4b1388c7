#!/usr/bin/env python3
"""radio.py - a plain stand-in for the D-STAR radio's serial data port.

The radio is a device that can't be had here. This script stands in for its
serial data port as a TCP server on 127.0.0.1: point the program at it with
SerialPortName TCP and the port number in the speed field.

It accepts one connection at a time (and accepts again after it closes),
prints every line the program sends (lines end with CR) as `<< ` plus the
line with control characters escaped (the ending CR not shown), and sends
each line typed on standard input, ended by CR, printing it as `>> `.
With --crc, a typed TNC2 line `SRC>DEST,PATH:payload` goes out with the
GPS-A prefix `$$CRC` + four hex digits + `,`, as a sending radio does.

Usage: python3 stubs/radio.py [--crc] PORT
"""
import argparse, re, socket, sys, threading

TNC2 = re.compile(r'^[^\s>:,$]+>[^\s:]+:')


def crc16(data):
    """CRC-16, reflected polynomial 0x8408, start 0xFFFF, complemented."""
    crc = 0xFFFF
    for b in data:
        crc ^= b
        for _ in range(8):
            crc = (crc >> 1) ^ 0x8408 if crc & 1 else crc >> 1
    return crc ^ 0xFFFF


def with_crc(line):
    """`$$CRC` + hex CRC of line + CR, `,`, the line (CR not included)."""
    return '$$CRC%04X,%s' % (crc16((line + '\r').encode('latin-1')), line)


def esc(text):
    """Printable ASCII as is, everything else escaped (\\r, \\n, \\xNN)."""
    return ''.join(c if ' ' <= c <= '~' and c != '\\' else
                   repr(c)[1:-1] if c in '\\\r\n\t' else '\\x%02x' % ord(c)
                   for c in text)


conn = None
lock = threading.Lock()


def typed_lines(add_crc):
    """Send each line typed on stdin to the connected program."""
    for line in sys.stdin:
        line = line.rstrip('\r\n')
        if add_crc and TNC2.match(line):
            line = with_crc(line)
        with lock:
            if conn is None:
                print('(no connection, not sent)', flush=True)
                continue
            try:
                conn.sendall((line + '\r').encode('latin-1', 'replace'))
                print('>> ' + esc(line), flush=True)
            except OSError as e:
                print('(send failed: %s)' % e, flush=True)


def serve(c):
    """Print what the program sends; a line without CR is shown after 1 s."""
    buf = b''
    c.settimeout(1.0)
    while True:
        try:
            data = c.recv(4096)
        except socket.timeout:
            if buf:
                print('<< ' + esc(buf.decode('latin-1')) + '  (no CR yet)', flush=True)
            buf = b''
            continue
        except OSError:
            data = b''
        if not data:
            break
        buf += data
        while b'\r' in buf:
            line, buf = buf.split(b'\r', 1)
            print('<< ' + esc(line.decode('latin-1')), flush=True)
    if buf:
        print('<< ' + esc(buf.decode('latin-1')) + '  (no CR)', flush=True)


def main():
    global conn
    ap = argparse.ArgumentParser(description='Stand-in for the D-STAR radio\'s serial data port.')
    ap.add_argument('port', type=int, help='TCP port to listen on (127.0.0.1)')
    ap.add_argument('--crc', action='store_true', help='put the $$CRC prefix on typed TNC2 lines')
    args = ap.parse_args()
    srv = socket.socket(socket.AF_INET, socket.SOCK_STREAM)
    srv.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    srv.bind(('127.0.0.1', args.port))
    srv.listen(1)
    threading.Thread(target=typed_lines, args=(args.crc,), daemon=True).start()
    print('radio.py: listening on 127.0.0.1:%d%s' % (args.port, ' (--crc)' if args.crc else ''), flush=True)
    try:
        while True:
            c, addr = srv.accept()
            print('-- connected from %s:%d' % addr, flush=True)
            with lock:
                conn = c
            serve(c)
            with lock:
                conn = None
            c.close()
            print('-- disconnected', flush=True)
    except KeyboardInterrupt:
        print('\nradio.py: stopped', flush=True)
    finally:
        srv.close()


if __name__ == '__main__':
    main()
