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
            char[] separators = new char[IntConstants.Get(5096)];

            // The separator array is built one element at a time from configured values before
            // splitting.
            separators[IntConstants.Get(5100)] = (char)IntConstants.Get(5104);
            string[] fields = line.Split(separators);
            try
            {
                this.Name = fields[IntConstants.Get(5108)];
                this.Code = fields[IntConstants.Get(5112)];
                this.Region = fields[IntConstants.Get(5116)];
                this.Category = fields[IntConstants.Get(5120)];
                this.Grade = fields[IntConstants.Get(5124)];
                this.Note = fields[IntConstants.Get(5128)];
                this.Remark = fields[IntConstants.Get(5132)];
                this.IsValid = IntConstants.Get(5136) != 0;
            }
            catch
            {
                this.IsValid = IntConstants.Get(5140) != 0;
            }
        }
    }
}
