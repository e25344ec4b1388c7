#!/usr/bin/env python3
"""aprsis.py - a small replacement for an upstream APRS-IS server.

A real APRS-IS server can't be had here. This one listens on a TCP port on
127.0.0.1 (point File > Configure's Server at 127.0.0.1:PORT). It sends each
new connection the banner `# aprsis.py stand-in`, answers each login line
`user CALL pass CODE vers NAME VERSION [filter ...]` with
`# logresp CALL verified, server APRSIS-STUB` when CODE is the callsign's
passcode (else `unverified`), and passes every packet line (one not starting
with `#`, after login) from one connection to all the others, ended by CR LF.
Filters are not applied. Everything received is printed with the sender's
address. Lines typed on standard input are sent to every connection as if
they came from APRS-IS. Ctrl-C ends it.

Usage: python3 stubs/aprsis.py PORT
"""
import argparse, socket, sys, threading

SERVER = 'APRSIS-STUB'
clients = {}                 # socket -> "host:port"
lock = threading.Lock()


def passcode(call):
    """APRS-IS passcode: SSID dropped, upper case, xor of character pairs."""
    call = call.split('-')[0].upper()
    h = 0x73E2
    for i in range(0, len(call), 2):
        h ^= ord(call[i]) << 8
        if i + 1 < len(call):
            h ^= ord(call[i + 1])
    return h & 0x7FFF


def send(sock, line):
    try:
        sock.sendall((line + '\r\n').encode('latin-1', 'replace'))
    except OSError:
        pass


def broadcast(line, source=None):
    with lock:
        targets = [s for s in clients if s is not source]
    for s in targets:
        send(s, line)
    return len(targets)


def login_reply(line):
    words = line.split()
    call = words[1] if len(words) > 1 else ''
    code = words[words.index('pass') + 1] if 'pass' in words[:-1] else ''
    ok = code.lstrip('-').isdigit() and int(code) == passcode(call)
    return '# logresp %s %s, server %s' % (call, 'verified' if ok else 'unverified', SERVER)


def handle(sock, name):
    send(sock, '# aprsis.py stand-in')
    logged_in, buf = False, b''
    while True:
        try:
            data = sock.recv(4096)
        except OSError:
            data = b''
        if not data:
            break
        buf += data.replace(b'\r\n', b'\n').replace(b'\r', b'\n')
        while b'\n' in buf:
            raw, buf = buf.split(b'\n', 1)
            line = raw.decode('latin-1')
            if line:
                print('%s: %r' % (name, line), flush=True)
            if line.lower().startswith('user '):
                logged_in, reply = True, login_reply(line)
                send(sock, reply)
                print('%s: -> %s' % (name, reply), flush=True)
            elif line and not line.startswith('#'):
                note = 'passed to %d other connection(s)' % broadcast(line, sock) \
                    if logged_in else '(not logged in, dropped)'
                print('%s: %s' % (name, note), flush=True)
    with lock:
        clients.pop(sock, None)
    sock.close()
    print('-- %s disconnected' % name, flush=True)


def typed_lines():
    for line in sys.stdin:
        line = line.rstrip('\r\n')
        if line:
            print('stdin: sent to %d connection(s)' % broadcast(line), flush=True)


def main():
    ap = argparse.ArgumentParser(description='Small stand-in for an upstream APRS-IS server.')
    ap.add_argument('port', type=int, help='TCP port to listen on (127.0.0.1)')
    port = ap.parse_args().port
    srv = socket.socket(socket.AF_INET, socket.SOCK_STREAM)
    srv.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    srv.bind(('127.0.0.1', port))
    srv.listen(5)
    threading.Thread(target=typed_lines, daemon=True).start()
    print('aprsis.py: listening on 127.0.0.1:%d' % port, flush=True)
    try:
        while True:
            sock, addr = srv.accept()
            name = '%s:%d' % addr
            with lock:
                clients[sock] = name
            print('-- %s connected' % name, flush=True)
            threading.Thread(target=handle, args=(sock, name), daemon=True).start()
    except KeyboardInterrupt:
        print('\naprsis.py: stopped', flush=True)
    finally:
        with lock:
            for s in clients:
                s.close()
        srv.close()


if __name__ == '__main__':
    main()
