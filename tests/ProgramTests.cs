using System.Diagnostics;
using App;
using TalraLor;
using Xunit;

namespace Tests
{
    public class ProgramTests
    {
        [Fact]
        public void ProgramStartsAndKeepsItsMainWindowOpen()
        {
            // Runs the built program under mono in its own process. A process still running after
            // 5 s counts as a pass.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + typeof(MainForm).Assembly.Location + "\"");
            start.UseShellExecute = false;
            start.RedirectStandardError = true;
            using (Process program = Process.Start(start))
            {
                bool exited = program.WaitForExit(5000);
                if (!exited)
                {
                    // Killed before stderr is read, so ReadToEnd returns instead of waiting on a
                    // process that never exits.
                    program.Kill();
                }
                Assert.False(exited, program.StandardError.ReadToEnd());
            }
        }

        [Fact]
        public void ScoreRecordReadsTheFieldsOfAFullLine()
        {
            // Thirteen fields; the numbers in fields 7 to 12 are not checked here.
            ScoreRecord record = new ScoreRecord("C1,North,Cat,A,Name,Note,1,2,3,4,5,6,Remark", 0);
            Assert.True(record.IsValid);
            Assert.Equal(new[] { "C1", "North", "Cat", "A", "Name", "Note", "Remark" },
                new[] { record.Code, record.Region, record.Category, record.Grade, record.Name, record.Note, record.Remark });
        }

        [Fact]
        public void ScoreRecordOnAShortLineIsNotValidAndKeepsTheFieldsReadBefore()
        {
            // Six fields: reading stops at the first missing one, leaving Remark null.
            ScoreRecord record = new ScoreRecord("C1,North,Cat,A,Name,Note", 0);
            Assert.False(record.IsValid);
            Assert.Equal("Name", record.Name);
            Assert.Equal("Note", record.Note);
            Assert.Null(record.Remark);
        }
    }
}
