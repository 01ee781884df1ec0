# SMTP sink for the tests: Debian's aiosmtpd on 127.0.0.1:2525, keeping each message in the
# Maildir named on the command line; AUTH (LOGIN or PLAIN, without TLS) accepts only the user
# "mail" with the password "mailpass".
import sys
import threading

from aiosmtpd.controller import Controller
from aiosmtpd.handlers import Mailbox
from aiosmtpd.smtp import AuthResult, LoginPassword


def authenticator(server, session, envelope, mechanism, auth_data):
    ok = isinstance(auth_data, LoginPassword) and auth_data.login == b"mail" and auth_data.password == b"mailpass"
    return AuthResult(success=ok, handled=False)


controller = Controller(Mailbox(sys.argv[1]), hostname="127.0.0.1", port=2525,
                        authenticator=authenticator, auth_require_tls=False)
controller.start()
threading.Event().wait()
