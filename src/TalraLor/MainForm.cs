using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TalraLor
{
    public class MainForm : Form
    {
        internal App.DriveScanner scanner = new App.DriveScanner();
        internal App.SaveFileReader reader = new App.SaveFileReader();
        private Button button_Scan;
        private Button button_Read;
        private Button button_Write;
        private Button button_Release;
        private Button button_SelectMemberID;
        private Label label_Status;
        private Label label_Title;
        private TextBox textBox_Body;
        private ProgressBar progressBar_Write;
        private Label label_Progress;
        private OpenFileDialog openFileDialog;
        /// <summary>
        /// Filled by Functions.showHistory when the selection dialog ends with OK.
        /// </summary>
        internal ListBox listBox_History;

        public MainForm()
        {
            this.InitializeComponent();
            // Each row: the entry's sector address for device 1, for device 2 and for any other
            // source, then its read and write offsets.
            this.reader.Table = new uint[,]
            {
                { 0x4000, 0x5000, 0x4000, 0x10000, 0x18000 },
                { 0x6000, 0x7000, 0x6000, 0x20000, 0x28000 },
            };
        }

        private void button_Scan_Click(object sender, EventArgs e)
        {
            if (this.scanner.ScanForDrive() != 0)
            {
                // GetLastStatus holds the number that ConnectionCheck gave the matched device: 1
                // or 2 for the two known identifications.
                this.label_Status.Text = "デバイス" + this.scanner.GetLastStatus() + "が見つかりました";
            }
            else
            {
                this.label_Status.Text = "デバイスが見つかりません";
            }
        }

        private void button_Read_Click(object sender, EventArgs e)
        {
            // Writing goes to the entry's WriteOffset, so it is allowed only after an entry is read.
            this.button_Write.Enabled = this.reader.HasEntry(this.scanner, this.scanner.GetLastStatus());
            if (this.button_Write.Enabled)
            {
                this.label_Title.Text = this.reader.Title;
                this.textBox_Body.Text = this.reader.Body;
            }
            else
            {
                this.label_Title.Text = "エントリがありません";
                this.textBox_Body.Text = "";
            }
        }

        private void button_Write_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                this.WriteFile(this.openFileDialog.FileName);
            }
        }

        /// <summary>
        /// CopyWithProgress reads whole chunks from its source, so the file is padded to a
        /// multiple of the 512-byte chunk.
        /// </summary>
        internal void WriteFile(string fileName)
        {
            byte[] data = File.ReadAllBytes(fileName);
            // Rounds up to the next multiple of 512: (1000 + 511) / 512 * 512 = 1024. The added
            // bytes are zero, and an empty file stays empty.
            Array.Resize(ref data, (data.Length + 511) / 512 * 512);
            // The source offset is 0 and the length is the padded one, so every chunk read from
            // data is whole.
            this.scanner.CopyWithProgress(data, 0, this.reader.WriteOffset, 512, (uint)data.Length, this.progressBar_Write, this.label_Progress);
        }

        private void button_Release_Click(object sender, EventArgs e)
        {
            // Unlocks and closes the device; afterwards LockState is 0 and DeviceHandle is -1.
            this.scanner.ResetScsiDevice();
            this.label_Status.Text = "デバイスを解放しました";
        }

        private void button_SelectMemberID_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                this.OpenSelectForm(File.ReadAllText(this.openFileDialog.FileName));
            }
        }

        /// <summary>
        /// This window stays disabled while the selection dialog is open; the dialog enables it
        /// again when it closes.
        /// </summary>
        internal void OpenSelectForm(string data)
        {
            DB_Country db_country = new DB_Country();
            // On unreadable data no dialog opens and this window stays enabled.
            if (!db_country.SetCountryInfo(data))
            {
                Functions.displayError("会員データを読み込めません");
                return;
            }
            this.Enabled = false;
            new SelectForm(this, db_country).Show();
        }

        /// <summary>
        /// Tests look up controls by these Name values through Controls, so renaming one breaks
        /// them.
        /// </summary>
        private void InitializeComponent()
        {
            this.button_Scan = new Button();
            this.button_Read = new Button();
            this.button_Write = new Button();
            this.button_Release = new Button();
            this.button_SelectMemberID = new Button();
            this.label_Status = new Label();
            this.label_Title = new Label();
            this.textBox_Body = new TextBox();
            this.progressBar_Write = new ProgressBar();
            this.label_Progress = new Label();
            this.listBox_History = new ListBox();
            this.openFileDialog = new OpenFileDialog();
            base.SuspendLayout();
            this.button_Scan.Location = new Point(12, 12);
            this.button_Scan.Name = "button_Scan";
            this.button_Scan.Size = new Size(100, 23);
            this.button_Scan.Text = "スキャン";
            this.button_Scan.Click += new EventHandler(this.button_Scan_Click);
            this.button_Read.Location = new Point(118, 12);
            this.button_Read.Name = "button_Read";
            this.button_Read.Size = new Size(100, 23);
            this.button_Read.Text = "読み込み";
            this.button_Read.Click += new EventHandler(this.button_Read_Click);
            this.button_Write.Enabled = false;
            this.button_Write.Location = new Point(224, 12);
            this.button_Write.Name = "button_Write";
            this.button_Write.Size = new Size(100, 23);
            this.button_Write.Text = "書き込み";
            this.button_Write.Click += new EventHandler(this.button_Write_Click);
            this.button_Release.Location = new Point(330, 12);
            this.button_Release.Name = "button_Release";
            this.button_Release.Size = new Size(100, 23);
            this.button_Release.Text = "解放";
            this.button_Release.Click += new EventHandler(this.button_Release_Click);
            this.label_Status.Location = new Point(12, 44);
            this.label_Status.Name = "label_Status";
            this.label_Status.Size = new Size(418, 18);
            this.label_Title.Location = new Point(12, 66);
            this.label_Title.Name = "label_Title";
            this.label_Title.Size = new Size(418, 18);
            this.textBox_Body.Location = new Point(12, 88);
            this.textBox_Body.Multiline = true;
            this.textBox_Body.Name = "textBox_Body";
            this.textBox_Body.ReadOnly = true;
            this.textBox_Body.Size = new Size(418, 40);
            this.progressBar_Write.Location = new Point(12, 136);
            this.progressBar_Write.Name = "progressBar_Write";
            this.progressBar_Write.Size = new Size(330, 20);
            this.label_Progress.Location = new Point(350, 138);
            this.label_Progress.Name = "label_Progress";
            this.label_Progress.Size = new Size(80, 18);
            this.button_SelectMemberID.Location = new Point(12, 166);
            this.button_SelectMemberID.Name = "button_SelectMemberID";
            this.button_SelectMemberID.Size = new Size(140, 23);
            this.button_SelectMemberID.Text = "会員の選択";
            this.button_SelectMemberID.Click += new EventHandler(this.button_SelectMemberID_Click);
            this.listBox_History.Location = new Point(12, 196);
            this.listBox_History.Name = "listBox_History";
            this.listBox_History.Size = new Size(418, 124);
            base.ClientSize = new Size(442, 332);
            base.Controls.Add(this.button_Scan);
            base.Controls.Add(this.button_Read);
            base.Controls.Add(this.button_Write);
            base.Controls.Add(this.button_Release);
            base.Controls.Add(this.label_Status);
            base.Controls.Add(this.label_Title);
            base.Controls.Add(this.textBox_Body);
            base.Controls.Add(this.progressBar_Write);
            base.Controls.Add(this.label_Progress);
            base.Controls.Add(this.button_SelectMemberID);
            base.Controls.Add(this.listBox_History);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.Name = "MainForm";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "メイン";
            base.ResumeLayout(false);
        }
    }
}
