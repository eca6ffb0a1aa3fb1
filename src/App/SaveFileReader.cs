namespace App {
    using System;
    using System.Text;

    internal sealed class SaveFileReader {

        public static int SharedCounter;

        public string Body;

        public string Title;

        public string Source;

        public string Tag;

        public string Label;

        public string Version;

        public bool IsCompressed;

        public string Mode;

        public int Revision;

        public bool IsSigned;

        public bool IsEncrypted;

        public bool IsCompact;

        public bool IsLocked;

        public bool IsHidden;

        public uint Flags;

        public uint Offset;

        public int Size;

        public uint Checksum;

        public uint HeaderSize;

        public uint DataLength;

        public uint Timestamp;

        public int Alignment;

        public uint Reserved;

        public uint Marker;

        public uint Stride;

        public int Depth;

        public int Index;

        public uint Capacity;

        public int Start;

        public int Position;

        public uint Seed;

        public uint Hash;

        public int Level;

        public int Priority;

        public byte[] Payload;

        public byte[] Nonce;

        public byte[] Key;

        public byte[] Salt;

        public byte[] Digest;

        public uint ReadOffset;

        public uint WriteOffset;

        public byte[] Buffer;

        public byte[] Footer;

        public string Locale;

        public byte[] ValueBytes;

        public uint[,] Table;

        public bool HasHeader;

        public bool HasFooter;

        public bool IsReadOnly;

        public string Comment;

        public string Author;

        public uint Generation;

        public void Configure(bool hasHeader, bool hasFooter, bool isReadOnly, string comment)
        {
            this.HasHeader = hasHeader;
            this.HasFooter = hasFooter;
            this.IsReadOnly = isReadOnly;
            this.Comment = comment;
        }

        /// <summary>
        /// Reports whether ReadValue found an entry by comparing its result with the same fallback
        /// string that ReadValue returns when no entry is found. This call runs the whole sector
        /// scan again and overwrites the parsed fields.
        /// </summary>
        public bool HasEntry(DriveScanner scanner, uint source)
        {
            if (this.ReadValue(scanner, source) == StringConstants.Get(1776))
            {
                return IntConstants.Get(4916) != 0;
            }

            return IntConstants.Get(4920) != 0;
        }

        public string ReadValue(DriveScanner scanner, uint source)
        {
            byte[] data = new byte[IntConstants.Get(4924)];
            int count = this.Table.Length / IntConstants.Get(4928);
            string text = string.Empty;
            // Walks the rows of Table, and the first row whose sectors decode to a valid line
            // wins. Later rows are never read once a match is found.
            for (int i = IntConstants.Get(4932); i < count; i += IntConstants.Get(5020))
            {
                // The source value only selects which set of command arguments is sent to the
                // drive. Every branch reads the sector address from the same Table row.
                if (source == IntConstants.Get(4936))
                {
                    data = scanner.ReadScsiData((byte)IntConstants.Get(4940), (uint)IntConstants.Get(4944), this.Table[i, IntConstants.Get(4948)], (uint)IntConstants.Get(4952));
                }
                else if (source == IntConstants.Get(4956))
                {
                    data = scanner.ReadScsiData((byte)IntConstants.Get(4960), (uint)IntConstants.Get(4964), this.Table[i, IntConstants.Get(4968)], (uint)IntConstants.Get(4972));
                }
                else
                {
                    data = scanner.ReadScsiData((byte)IntConstants.Get(4976), (uint)IntConstants.Get(4980), this.Table[i, IntConstants.Get(4984)], (uint)IntConstants.Get(4988));
                }

                // Each read replaces data and text, so a row that fails IsValidLine leaves nothing
                // behind for the next row.
                text = Encoding.ASCII.GetString(data);
                if (this.IsValidLine(text))
                {
                    this.ValueBytes = Encoding.UTF8.GetBytes(text.Substring(IntConstants.Get(4992)));
                    string value = text.Substring(IntConstants.Get(4996));
                    // The header parts must be parsed before ParseSegments runs, because
                    // ParseSegments reads Mode to build Title.
                    string[] parts = text.Substring(IntConstants.Get(5000), IntConstants.Get(5004)).Split((char[])null, (System.StringSplitOptions)IntConstants.Get(5008));
                    this.ParseHeader(parts);
                    this.ParseSegments(value);
                    // The offsets are recorded only on a match and taken from the matching Table
                    // row. On a miss they keep whatever values they had from before.
                    this.ReadOffset = this.Table[i, IntConstants.Get(5012)];
                    this.WriteOffset = this.Table[i, IntConstants.Get(5016)];
                    return value;
                }
            }

            // The same string is returned when no row matches, so HasEntry can tell a hit from a
            // miss. A real entry equal to this string would count as a miss.
            return StringConstants.Get(1776);
        }

        /// <summary>
        /// A line is valid only if both marker checks pass. Both use the same call, and the second
        /// check runs only when the first succeeds.
        /// </summary>
        public bool IsValidLine(string line)
        {
            if (line.Contains(StringConstants.Get(1803)))
            {
                if (line.Contains(StringConstants.Get(1810)))
                {
                    return IntConstants.Get(5024) != 0;
                }
            }

            return IntConstants.Get(5028) != 0;
        }

        public void ParseHeader(string[] parts)
        {
            // valid starts false and becomes true only when there are enough parts and the tested
            // part converts to the expected value. Otherwise Mode gets the fallback string.
            bool valid = (byte)IntConstants.Get(5032) != 0;

            // The length is checked before any part is indexed, so a short array falls back
            // instead of throwing.
            if (parts.Length >= IntConstants.Get(5036))
            {
                if (Convert.ToInt32(parts[IntConstants.Get(5040)]) == IntConstants.Get(5044))
                {
                    valid = (byte)IntConstants.Get(5048) != 0;
                }
            }

            if (valid)
            {
                this.Mode = parts[IntConstants.Get(5052)].Substring(IntConstants.Get(5056), IntConstants.Get(5060));
            }
            else
            {
                this.Mode = StringConstants.Get(1817);
            }
        }

        public void ParseSegments(string text)
        {
            // A value equal to this string gets fixed Title and Body strings, and the split below
            // is skipped.
            if (text == StringConstants.Get(1820))
            {
                this.Title = StringConstants.Get(1847);
                this.Body = StringConstants.Get(1862);
            }
            else
            {
                string[] segments = text.Split((char[])null, (System.StringSplitOptions)IntConstants.Get(5064));
                this.Body = string.Empty;

                // With more segments than the threshold, the segments are joined from the start
                // index onward, with a separator between them but none after the last. Otherwise a
                // single segment is taken.
                if (segments.Length > IntConstants.Get(5068))
                {
                    int index = IntConstants.Get(5072);
                    while (index < segments.Length)
                    {
                        this.Body += segments[index];
                        if ((index + IntConstants.Get(5076)) != segments.Length)
                        {
                            this.Body += StringConstants.Get(1883);
                        }

                        index += IntConstants.Get(5080);
                    }
                }
                else
                {
                    this.Body = segments[IntConstants.Get(5084)];
                }

                this.Body = this.Body.Replace(StringConstants.Get(1803), string.Empty);

                // When Mode holds the fallback set by ParseHeader, the title is the cleaned body
                // alone. Otherwise Mode is appended to it.
                if (this.Mode == StringConstants.Get(1817))
                {
                    this.Title = this.Body.Replace(StringConstants.Get(1883), StringConstants.Get(1886)).Replace(StringConstants.Get(1803), string.Empty);
                }
                else
                {
                    this.Title = this.Body.Replace(StringConstants.Get(1883), StringConstants.Get(1886)).Replace(StringConstants.Get(1803), string.Empty) + this.Mode;
                }
            }
        }
    }
}
