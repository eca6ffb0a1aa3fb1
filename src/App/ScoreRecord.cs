namespace App {
    internal sealed class ScoreRecord {

        public string Code;

        public string Region;

        public string Category;

        public string Grade;

        public string Name;

        public string Note;

        public double Score;

        public double Weight;

        public double Average;

        public double Minimum;

        public double Maximum;

        public double Ratio;

        public string Remark;

        public bool IsValid;

        public ScoreRecord()
        {
        }

        /// <summary>
        /// Splits one separated line into fields. A line with too few fields throws on indexing and
        /// is caught, which marks the record as not valid. Fields assigned before the failure keep
        /// their values. The index parameter is not used.
        /// </summary>
        public ScoreRecord(string line, int index)
        {
            string text = line;
            string[] fields;
            char[] separators = CharArrayFactory.Create(CommandLine.GetValue(5096));

            // The separator array is built one element at a time from configured values before
            // splitting.
            separators[CommandLine.GetValue(5100)] = (char)CommandLine.GetValue(5104);
            fields = text.Split(separators);
            try
            {
                this.Name = fields[CommandLine.GetValue(5108)];
                this.Code = fields[CommandLine.GetValue(5112)];
                this.Region = fields[CommandLine.GetValue(5116)];
                this.Category = fields[CommandLine.GetValue(5120)];
                this.Grade = fields[CommandLine.GetValue(5124)];
                this.Note = fields[CommandLine.GetValue(5128)];
                this.Remark = fields[CommandLine.GetValue(5132)];
                this.IsValid = CommandLine.GetValue(5136) != 0;
            }
            catch
            {
                this.IsValid = CommandLine.GetValue(5140) != 0;
            }
        }
    }
}
