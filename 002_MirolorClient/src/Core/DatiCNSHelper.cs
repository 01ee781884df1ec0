/*
 * Reads the CNS personal data file through the Windows PC/SC API. It opens a user-scope context,
 * lists the readers, picks one, connects in shared mode, sends the three SELECT commands and then
 * reads in blocks until the card signals the end, and returns the raw bytes. Both the context and
 * the card handle are released in finally blocks. A missing smart card service or no readers gives
 * InvalidOperationException, a cancelled reader choice gives OperationCanceledException, and any
 * other failure gives IOException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using Mirolor.Client.Properties;
using Mirolor.Client.Ui;

namespace Mirolor.Client.Core
{
    /// <summary>
    /// Reads the personal data file of the CNS (national services card) through PC/SC: the reader
    /// is the only one present, or the one the user picks in <see cref="SmartcardReadersDialog"/>.
    /// </summary>
    static class DatiCNSHelper
    {
        private const uint ScopeUser = 0;
        private const uint ShareShared = 2;
        private const uint ProtocolT0OrT1 = 3;
        private const uint LeaveCard = 0;
        /// <summary>
        /// Two PC/SC results are mapped to the user-facing "no readers" message instead of the
        /// generic error.
        /// </summary>
        private const int NoService = unchecked((int)0x8010001D);
        private const int NoReadersAvailable = unchecked((int)0x8010002E);

        // SELECT MF, DF 1100, EF 1102 (dati personali); then READ BINARY in blocks
        private static readonly byte[][] SelectPersonalData =
        {
            new byte[] { 0x00, 0xA4, 0x00, 0x00, 0x02, 0x3F, 0x00 },
            new byte[] { 0x00, 0xA4, 0x00, 0x00, 0x02, 0x11, 0x00 },
            new byte[] { 0x00, 0xA4, 0x00, 0x00, 0x02, 0x11, 0x02 },
        };

        public static byte[] GetDatiCNS()
        {
            // When the smart card service isn't running, the user gets the no-readers message
            // rather than a hex code.
            var result = SCardEstablishContext(ScopeUser, IntPtr.Zero, IntPtr.Zero, out var context);
            if (result == NoService) throw new InvalidOperationException(Resources.ErrCnsNoReaders);
            Check(result);
            try
            {
                var readers = ListReaders(context);
                if (readers.Length == 0) throw new InvalidOperationException(Resources.ErrCnsNoReaders);
                // The dialog is shown only when there are two or more readers; a null result means
                // the user cancelled it.
                var reader = readers.Length == 1 ? readers[0] : AskReader(readers);
                if (reader == null) throw new OperationCanceledException(Resources.ErrOperationCancelledByUser);
                return ReadPersonalData(context, reader);
            }
            finally
            {
                SCardReleaseContext(context);
            }
        }

        private static string[] ListReaders(IntPtr context)
        {
            int length = 0;
            // The first call, with a null buffer, only asks for the required length.
            // NoReadersAvailable becomes an empty list rather than an error.
            var result = SCardListReaders(context, null, null, ref length);
            if (result == NoReadersAvailable) return new string[0];
            Check(result);
            var buffer = new byte[length];
            Check(SCardListReaders(context, null, buffer, ref length));
            // The result is one buffer of NUL-terminated names; RemoveEmptyEntries drops the
            // terminators. For example, "A\0B\0\0" gives ["A", "B"].
            return Encoding.ASCII.GetString(buffer, 0, length).Split(new[] { '\0' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static string AskReader(string[] readers)
        {
            string selected = null;
            // Dispatcher.Invoke blocks until the modal dialog is closed, so selected has its final
            // value on return.
            Application.Current.Dispatcher.Invoke(() =>
            {
                var dialog = new SmartcardReadersDialog(readers);
                if (dialog.ShowDialog() == true) selected = dialog.SelectedReaderName;
            });
            return selected;
        }

        private static byte[] ReadPersonalData(IntPtr context, string reader)
        {
            Check(SCardConnect(context, reader, ShareShared, ProtocolT0OrT1, out var card, out var protocol));
            try
            {
                // The request carries the protocol that SCardConnect actually negotiated.
                var pci = new ScardIoRequest { Protocol = protocol, Length = Marshal.SizeOf(typeof(ScardIoRequest)) };
                // The responses to the SELECT commands are discarded, but a failing status word
                // still throws.
                foreach (var select in SelectPersonalData) Transmit(card, pci, select);
                var data = new List<byte>();
                while (true)
                {
                    // The read offset is the number of bytes already read, split into a high byte
                    // and a low byte. For example, after 512 bytes the offset bytes are 0x02 and
                    // 0x00.
                    var block = Transmit(card, pci, new byte[] { 0x00, 0xB0, (byte)(data.Count >> 8), (byte)data.Count, 0x00 }, allowEnd: true);
                    // An empty block is the signal from Transmit that reading has reached the end
                    // of the file.
                    if (block.Length == 0) break;
                    data.AddRange(block);
                }
                return data.ToArray();
            }
            finally
            {
                SCardDisconnect(card, LeaveCard);
            }
        }

        /// <summary>The response data; an empty array when reading past the end of the file.</summary>
        private static byte[] Transmit(IntPtr card, ScardIoRequest pci, byte[] apdu, bool allowEnd = false)
        {
            var response = new byte[258];
            var length = response.Length;
            Check(SCardTransmit(card, ref pci, apdu, apdu.Length, IntPtr.Zero, response, ref length));
            // Fewer than two bytes means the response has no status word to check.
            if (length < 2) throw new IOException(Resources.ErrCnsGenericError);
            var sw1 = response[length - 2];
            // Status bytes 0x90 and 0x61 count as success; the two trailing status bytes are
            // removed from the returned data.
            if (sw1 == 0x90 || sw1 == 0x61) return response.Take(length - 2).ToArray();
            // Only the READ BINARY loop passes allowEnd, so these statuses end the data there but
            // are errors after a SELECT.
            if (allowEnd && (sw1 == 0x6B || sw1 == 0x62)) return new byte[0];
            throw new IOException(Resources.ErrCnsGenericError);
        }

        private static void Check(int result)
        {
            // Any nonzero PC/SC result throws, with the code appended as eight hex digits.
            if (result != 0) throw new IOException(Resources.ErrCnsGenericError + $" (0x{result:X8})");
        }

        /// <summary>
        /// The fields are in the order of the native request structure; Length is set to the size
        /// of this struct.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct ScardIoRequest
        {
            public uint Protocol;
            public int Length;
        }

        [DllImport("winscard.dll")]
        private static extern int SCardEstablishContext(uint scope, IntPtr reserved1, IntPtr reserved2, out IntPtr context);

        [DllImport("winscard.dll")]
        private static extern int SCardReleaseContext(IntPtr context);

        /// <summary>
        /// The ANSI entry points return single-byte names, which matches the ASCII decoding in
        /// ListReaders.
        /// </summary>
        [DllImport("winscard.dll", EntryPoint = "SCardListReadersA", CharSet = CharSet.Ansi)]
        private static extern int SCardListReaders(IntPtr context, string groups, byte[] readers, ref int length);

        [DllImport("winscard.dll", EntryPoint = "SCardConnectA", CharSet = CharSet.Ansi)]
        private static extern int SCardConnect(IntPtr context, string reader, uint shareMode, uint preferredProtocols, out IntPtr card, out uint activeProtocol);

        [DllImport("winscard.dll")]
        private static extern int SCardDisconnect(IntPtr card, uint disposition);

        [DllImport("winscard.dll")]
        private static extern int SCardTransmit(IntPtr card, ref ScardIoRequest sendPci, byte[] sendBuffer, int sendLength, IntPtr receivePci, byte[] receiveBuffer, ref int receiveLength);
    }
}
