/*
 * Sends a mail through Simple MAPI by turning the managed recipient and attachment lists into the
 * native arrays that MAPISendMail reads. SendMail builds one MapiRecipDesc per address and one
 * MapiFileDesc per attachment. ToNative copies each list into a block of unmanaged memory and
 * records how to release it. The finally step runs every recorded release after the call, whether
 * it succeeded or threw, and a nonzero result becomes an exception named by its MAPIERRORS value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace AlmeLin.IO
{
    /// <summary>
    /// Sends mail through the machine's mail client over Simple MAPI (MAPISendMail).
    /// </summary>
    public static class Email
    {
        /// <summary>
        /// Values written into RecipClass: 1 for To recipients, 2 for Cc recipients.
        /// </summary>
        private const int MAPI_TO = 1;
        private const int MAPI_CC = 2;
        /// <summary>
        /// Lets the mail client show a logon dialog if it needs one.
        /// </summary>
        private const int MAPI_LOGON_UI = 0x1;

        /// <summary>
        /// A class rather than a struct, so it is marshalled to MAPISendMail as the pointer the
        /// native function takes. Sequential layout maps each field onto the native structure in
        /// the declared order, so the order must not change.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiMessage
        {
            public int Reserved;
            public string Subject;
            public string NoteText;
            public string MessageType;
            public string DateReceived;
            public string ConversationID;
            public int Flags;
            public IntPtr Originator;
            public int RecipCount;
            public IntPtr Recips;
            public int FileCount;
            public IntPtr Files;
        }

        /// <summary>
        /// One entry of the recipient array; ToNative lays these out back to back.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct MapiRecipDesc
        {
            public int Reserved;
            public int RecipClass;
            public string Name;
            public string Address;
            public int EIDSize;
            public IntPtr EntryID;
        }

        /// <summary>
        /// One attachment entry; the Position of -1 set in SendMail keeps MAPI from placing the
        /// attachment inside the body text.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct MapiFileDesc
        {
            public int Reserved;
            public int Flags;
            public int Position;
            public string PathName;
            public string FileName;
            public IntPtr FileType;
        }

        /// <summary>
        /// SendMail passes zero for both the session and the parent window handle.
        /// </summary>
        [DllImport("mapi32.dll", CharSet = CharSet.Ansi)]
        private static extern int MAPISendMail(IntPtr session, IntPtr uiParam, MapiMessage message, int flags, int reserved);

        /// <summary>
        /// Sends the message; a MAPI error is thrown with its name.
        /// </summary>
        public static void SendMail(List<string> recipients, List<string> ccRecipients, string subject, string body, List<string> attachments)
        {
            var allRecipients = new List<MapiRecipDesc>();
            foreach (string address in recipients)
                allRecipients.Add(new MapiRecipDesc { RecipClass = MAPI_TO, Name = address, Address = "SMTP:" + address });
            // A null Cc list or attachment list is treated as empty.
            foreach (string address in ccRecipients ?? new List<string>())
                allRecipients.Add(new MapiRecipDesc { RecipClass = MAPI_CC, Name = address, Address = "SMTP:" + address });
            var files = new List<MapiFileDesc>();
            foreach (string path in attachments ?? new List<string>())
                files.Add(new MapiFileDesc { Position = -1, PathName = path, FileName = Path.GetFileName(path) });

            // Each ToNative call adds its release action here. The list is declared outside the
            // try, so finally frees every block already allocated, even when the second ToNative
            // or the send throws.
            var memory = new List<Action>();
            try
            {
                var message = new MapiMessage
                {
                    Subject = subject,
                    NoteText = body,
                    RecipCount = allRecipients.Count,
                    Recips = ToNative(allRecipients, memory),
                    FileCount = files.Count,
                    Files = ToNative(files, memory)
                };
                // RecipCount and FileCount must match the arrays, because MAPI reads that many
                // entries from each pointer.
                int result = MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, MAPI_LOGON_UI, 0);
                if (result != (int)MAPIERRORS.SUCCESS_SUCCESS)
                    throw new Exception("Failed to send mail: " + (MAPIERRORS)result);
            }
            finally
            {
                foreach (Action free in memory)
                    free();
            }
        }

        /// <summary>
        /// Lays the items out one after another in unmanaged memory, as MAPI reads arrays.
        /// </summary>
        private static IntPtr ToNative<T>(List<T> items, List<Action> memory) where T : struct
        {
            // An empty list gives a null pointer, which MAPI reads together with a count of zero.
            if (items.Count == 0)
                return IntPtr.Zero;
            // The native size sets the stride; e.g. three items of size n take 3n bytes, at
            // offsets 0, n and 2n.
            int size = Marshal.SizeOf(typeof(T));
            IntPtr block = Marshal.AllocHGlobal(size * items.Count);
            for (int i = 0; i < items.Count; i++)
                Marshal.StructureToPtr(items[i], new IntPtr(block.ToInt64() + i * size), false);
            // The action captures block, size and the list, so the release can run later from
            // SendMail's finally.
            memory.Add(() =>
            {
                // The strings that StructureToPtr allocated go first, then the block.
                for (int i = 0; i < items.Count; i++)
                    Marshal.DestroyStructure(new IntPtr(block.ToInt64() + i * size), typeof(T));
                // Memory from AllocHGlobal is released only through FreeHGlobal.
                Marshal.FreeHGlobal(block);
            });
            return block;
        }
    }
}
