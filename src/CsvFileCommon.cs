    /// <summary>
    /// This class is the base class for the readers and writers,
    /// currently it just handles the delimiter and quote members,
    /// whose contents is added to the special chars.
    /// </summary>
    public abstract class CsvFileCommon
    {
        /// <summary>
        /// The index of the delimiter char in the special
        /// char array.  This will always be the first member.
        /// </summary>
        const int DelimiterIndex = 0;

        /// <summary>
        /// The index of the quote char in the special char array.  This
        /// will always be the second member.
        /// </summary>
        const int QuoteIndex = 1;

        /// <summary>
        /// The special characters: delimiter, quote, carriage return and line feed.
        /// </summary>
        protected char[] SpecialChars = new char[] { ',', '"', '\r', '\n' };

        /// <summary>
        /// Delimiter holds the value of the character that the parser
        /// will treat as a delimiter.  A delimiter is the character that
        /// seperates fields on a single line.  The comma is usually
        /// the delmiter char.
        /// </summary>
        public char Delimiter
        {
            get { return SpecialChars[DelimiterIndex]; }
            // The setter writes into SpecialChars itself, so code that scans that array for the
            // delimiter, quote and line breaks sees the new character at once. Each instance gets
            // its own array from the field initializer, so changing one reader leaves others
            // alone.
            set { SpecialChars[DelimiterIndex] = value; }
        }

        /// <summary>
        /// Quote holds the value of the quote character in a file.
        /// </summary>
        public char Quote
        {
            get { return SpecialChars[QuoteIndex]; }
            // Uses the same scheme as Delimiter, with slot 1 of SpecialChars. Slots 2 and 3 stay
            // carriage return and line feed, since no property writes them.
            set { SpecialChars[QuoteIndex] = value; }
        }
    }
