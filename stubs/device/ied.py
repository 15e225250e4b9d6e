#!/usr/bin/python3
"""Stand-in for the IED (the protection relay) that TigerLoader loads.

It is not the device: it serves a local folder over explicit FTPS (AUTH TLS) on 127.0.0.1:21
with a self-signed certificate made at start, lists folders in the device's style
("name size|<DIR> dd/mm/yy hh:mm:ss"), and answers the one-time-password key exchange on
127.0.0.1:30301 (it reads key1 and answers key2). The user FACTORY logs in only with the
one-time password derived from such a key pair; one other user logs in with a fixed password.

    /usr/bin/python3 stubs/device/ied.py ROOT [--user NAME --password WORD] [--port 21] [--watch-stdin]

Needs Debian's python3-pyftpdlib and python3-openssl.
"""
import argparse
import hashlib
import os
import random
import socket
import sys
import tempfile
import threading
import time

from OpenSSL import crypto
from pyftpdlib.authorizers import DummyAuthorizer, AuthenticationFailed
from pyftpdlib.filesystems import AbstractedFS
from pyftpdlib.handlers import TLS_FTPHandler
from pyftpdlib.servers import FTPServer

HOST = "127.0.0.1"
OTP_PORT = 30301
FACTORY = "FACTORY"
PERMISSIONS = "elradfmwMT"


def sha1_hex(text):
    return hashlib.sha1(text.encode("ascii")).hexdigest().upper()


def one_time_password(key1, key2, user=FACTORY):
    """The password the loader derives from a key pair."""
    digest = sha1_hex(sha1_hex(key2 + user + key1) + key1[::-1] + key2[::-1])
    return digest[::-1][::2][:16]


class KeyExchange:
    """Answers each key1 with a fresh key2 and remembers the passwords they give."""

    def __init__(self):
        self.passwords = set()
        self.lock = threading.Lock()

    def serve(self):
        listener = socket.socket(socket.AF_INET, socket.SOCK_STREAM)
        listener.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
        listener.bind((HOST, OTP_PORT))
        listener.listen(5)
        while True:
            connection, _ = listener.accept()
            try:
                self.exchange(connection)
            except (OSError, UnicodeDecodeError):
                pass  # a bad exchange ends only its own connection

    def exchange(self, connection):
        with connection:
            connection.settimeout(10)
            key1 = b""
            while True:
                chunk = connection.recv(64)
                if not chunk:
                    break
                key1 += chunk
            key2 = str(random.SystemRandom().randrange(10000000, 100000000))
            with self.lock:
                self.passwords.add(one_time_password(key1.decode("ascii"), key2))
            connection.sendall(key2.encode("ascii"))

    def take(self, password):
        with self.lock:
            if password in self.passwords:
                self.passwords.discard(password)
                return True
        return False


class DeviceAuthorizer(DummyAuthorizer):
    def __init__(self, keys):
        super().__init__()
        self.keys = keys

    def validate_authentication(self, username, password, handler):
        if username == FACTORY:
            if not self.keys.take(password):
                raise AuthenticationFailed("One-time password refused.")
            return
        super().validate_authentication(username, password, handler)


class DeviceFS(AbstractedFS):
    """Takes '\\' as a folder separator and lists entries as the device does: name, size or
    <DIR>, date and time."""

    def ftpnorm(self, ftppath):
        return super().ftpnorm(ftppath.replace("\\", "/"))

    def format_list(self, basedir, listing, ignore_err=True):
        for name in listing:
            path = os.path.join(basedir, name)
            try:
                st = self.lstat(path)
            except OSError:
                if ignore_err:
                    continue
                raise
            size = "<DIR>" if self.isdir(path) else str(st.st_size)
            stamp = time.strftime("%d/%m/%y %H:%M:%S", time.localtime(st.st_mtime))
            yield ("%s %s %s\r\n" % (name, size, stamp)).encode("utf8", self.cmd_channel.unicode_errors)


def make_certificate(folder):
    key = crypto.PKey()
    key.generate_key(crypto.TYPE_RSA, 2048)
    cert = crypto.X509()
    cert.get_subject().CN = "IED stand-in"
    cert.set_serial_number(random.SystemRandom().randrange(1, 2 ** 31))
    cert.gmtime_adj_notBefore(-3600)
    cert.gmtime_adj_notAfter(24 * 3600)
    cert.set_issuer(cert.get_subject())
    cert.set_pubkey(key)
    cert.sign(key, "sha256")
    path = os.path.join(folder, "ied.pem")
    with open(path, "wb") as pem:
        pem.write(crypto.dump_privatekey(crypto.FILETYPE_PEM, key))
        pem.write(crypto.dump_certificate(crypto.FILETYPE_PEM, cert))
    return path


def main():
    parser = argparse.ArgumentParser(description="IED stand-in: FTPS and OTP key exchange on 127.0.0.1")
    parser.add_argument("root", help="the folder the device's file system is kept in")
    parser.add_argument("--user", default="ADMIN")
    parser.add_argument("--password", default="ADMIN")
    parser.add_argument("--port", type=int, default=21)
    parser.add_argument("--watch-stdin", action="store_true", help="stop when standard input closes")
    args = parser.parse_args()

    if args.watch_stdin:
        threading.Thread(target=lambda: (sys.stdin.read(), os._exit(0)), daemon=True).start()

    keys = KeyExchange()
    threading.Thread(target=keys.serve, daemon=True).start()

    authorizer = DeviceAuthorizer(keys)
    root = os.path.abspath(args.root)
    authorizer.add_user(FACTORY, "", root, perm=PERMISSIONS)
    authorizer.add_user(args.user, args.password, root, perm=PERMISSIONS)

    handler = TLS_FTPHandler
    handler.certfile = make_certificate(tempfile.mkdtemp(prefix="ied-"))
    handler.tls_control_required = True
    handler.tls_data_required = True
    handler.authorizer = authorizer
    handler.abstracted_fs = DeviceFS
    handler.passive_ports = range(30400, 30500)

    server = FTPServer((HOST, args.port), handler)
    print("IED stand-in ready on %s:%d, root %s" % (HOST, args.port, root), flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
