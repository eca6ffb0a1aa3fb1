/*
 * Lets the user tick which countries to include and whether to leave out ST and FAKE entries. It
 * shows a live total of matching records before handing the choice to Functions.showHistory. Ticks
 * and exclusion flags are written into the DB_Country given to the constructor, matched by list
 * index. Any change to a list tick, or to either exclusion box, recomputes the total from the
 * per-country count arrays and stores it as selectedDbCount. Closing the form by any route enables
 * the main form again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TalraLor
{
    public class SelectForm : Form
    {
        public MainForm frm1;
        public DB_Country db_country_info;
        private Button button_OK;
        private CheckBox checkBox_NoSelectFAKE;
        private CheckBox checkBox_NoSelectST;
        private CheckedListBox checkedListBox_SelectMemberID;
        private Label label_DBCount;
        private Label label_SelectMemberID;
        private IContainer components;
        /// <summary>
        /// Running total of records for the current selection. Each recount handler resets it to
        /// zero and rebuilds it from every selected country.
        /// </summary>
        private int DBCount = 0;

        public SelectForm(MainForm mainForm, DB_Country db_country)
        {
            // The object made here is replaced below by the one passed in, so all reads and writes
            // go to the caller's DB_Country.
            this.db_country_info = new DB_Country();
            this.InitializeComponent();
            // Runs after InitializeComponent, so it overrides the false set there.
            base.MaximizeBox = true;
            this.button_OK.Enabled = false;
            this.frm1 = mainForm;
            this.db_country_info = db_country;
            // List items are added in the same order as country_name, so a list index i is also
            // the index into selected_state and the count arrays. Code below relies on this. Each
            // item is ticked as selected_state holds it.
            for (int i = 0; i < this.db_country_info.country_total_count; i++)
            {
                this.checkedListBox_SelectMemberID.Items.Add(this.db_country_info.country_name[i], this.db_country_info.selected_state[i]);
            }
            // Every tick change, by mouse or keyboard, recounts the toggled item. ItemCheck comes
            // before the change, so the recount is posted to run after it. Wired after the initial
            // ticks, which need no recount.
            this.checkedListBox_SelectMemberID.ItemCheck += (sender, e) => this.BeginInvoke(new MethodInvoker(() =>
            {
                // Selecting the toggled item makes SelectedItem in the handler the one whose tick
                // just changed.
                this.checkedListBox_SelectMemberID.SelectedIndex = e.Index;
                this.checkedListBox_SelectMemberID_SelectedIndexChanged(sender, e);
            }));
        }

        private void SelectForm_Load(object sender, EventArgs e)
        {
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            // A zero total gives nothing to show, so OK does nothing and the form stays open.
            if (this.db_country_info.selectedDbCount == 0)
            {
                return;
            }
            try
            {
                // The flags are copied again from the boxes, so showHistory sees the boxes as they
                // are at click time.
                if (this.checkBox_NoSelectST.CheckState == CheckState.Checked)
                {
                    this.db_country_info.excludeST = true;
                }
                else
                {
                    this.db_country_info.excludeST = false;
                }
                if (this.checkBox_NoSelectFAKE.CheckState == CheckState.Checked)
                {
                    this.db_country_info.excludeFAKE = true;
                }
                else
                {
                    this.db_country_info.excludeFAKE = false;
                }
                Functions.showHistory(this.frm1, this.db_country_info);
                // Finds the main form among the open forms by its Name and enables it again before
                // this form closes.
                Application.OpenForms[this.frm1.Name].Enabled = true;
                this.Close();
            }
            catch (Exception exception)
            {
                // Close is inside the try, so on an error the form stays open after the message.
                Functions.displayError(exception.ToString());
            }
        }

        /// <summary>
        /// Runs on every close, including the title-bar button, so the main form is enabled even
        /// when OK was never used.
        /// </summary>
        private void SelectForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Application.OpenForms[this.frm1.Name].Enabled = true;
            this.Close();
        }

        /// <summary>
        /// Reached only through the ItemCheck handler, after the new tick is in place. It syncs
        /// selected_state for the toggled item, then rebuilds the total from all selected
        /// countries.
        /// </summary>
        private void checkedListBox_SelectMemberID_SelectedIndexChanged(object sender, EventArgs e)
        {
            // waitTime pumps messages, so the list is disabled to stop further clicks from
            // starting another recount mid-way.
            this.checkedListBox_SelectMemberID.Enabled = false;
            int selectedIndex = this.checkedListBox_SelectMemberID.SelectedIndex;
            string strMemberID = this.checkedListBox_SelectMemberID.SelectedItem.ToString();
            this.button_OK.Enabled = true;
            this.DBCount = 0;
            // Pauses about 160 ms while still processing messages.
            waitTime(160);
            for (int i = 0; i < this.db_country_info.country_total_count; i++)
            {
                // This is a substring test, so every country whose name occurs within the selected
                // item's text is updated, not only the exact match.
                if (!strMemberID.Contains(this.db_country_info.country_name[i]))
                {
                    continue;
                }
                // Reads the tick at list index i, which works because items were added in
                // country_name order.
                if (this.checkedListBox_SelectMemberID.GetItemCheckState(i) == CheckState.Checked)
                {
                    this.db_country_info.selected_state[i] = true;
                }
                else
                {
                    this.db_country_info.selected_state[i] = false;
                }
            }
            // Per selected country it adds count, minus count_st if ST is excluded, minus
            // count_fake if FAKE is excluded. Example: count 500, st 40, fake 10 with both boxes
            // ticked adds 450; with only FAKE ticked it adds 490.
            for (int j = 0; j < this.db_country_info.country_total_count; j++)
            {
                if (!this.db_country_info.selected_state[j])
                {
                    continue;
                }
                if (this.checkBox_NoSelectST.CheckState == CheckState.Checked)
                {
                    if (this.checkBox_NoSelectFAKE.CheckState == CheckState.Checked)
                    {
                        this.DBCount += (this.db_country_info.country_count[j] - this.db_country_info.country_count_st[j]) - this.db_country_info.country_count_fake[j];
                    }
                    else
                    {
                        this.DBCount += this.db_country_info.country_count[j] - this.db_country_info.country_count_st[j];
                    }
                    continue;
                }
                if (this.checkBox_NoSelectFAKE.CheckState == CheckState.Checked)
                {
                    this.DBCount += this.db_country_info.country_count[j] - this.db_country_info.country_count_fake[j];
                }
                else
                {
                    this.DBCount += this.db_country_info.country_count[j];
                }
            }
            this.db_country_info.selectedDbCount = this.DBCount;
            this.label_DBCount.Text = Functions.setNumberSeparator(this.DBCount);
            // Above 100,000 OK is disabled; any other nonzero total enables it. A zero total
            // leaves the state set at the top of this method.
            if (this.DBCount > 100000)
            {
                this.button_OK.Enabled = false;
            }
            else if (this.DBCount != 0)
            {
                this.button_OK.Enabled = true;
            }
            // The list is enabled again only after a second pause, so clicks during both waits are
            // not taken.
            waitTime(144);
            this.checkedListBox_SelectMemberID.Enabled = true;
        }

        /// <summary>
        /// Gives the same total as the list recount, without the pauses. Here a zero total also
        /// disables OK.
        /// </summary>
        private void checkBox_NoSelectST_CheckedChanged(object sender, EventArgs e)
        {
            this.DBCount = 0;
            if (this.checkBox_NoSelectST.CheckState == CheckState.Checked)
            {
                this.db_country_info.excludeST = true;
            }
            else
            {
                this.db_country_info.excludeST = false;
            }
            // Relies on selected_state already matching the list, so no list ticks are read here.
            for (int i = 0; i < this.db_country_info.country_total_count; i++)
            {
                if (!this.db_country_info.selected_state[i])
                {
                    continue;
                }
                if (this.checkBox_NoSelectST.CheckState == CheckState.Checked)
                {
                    if (this.checkBox_NoSelectFAKE.CheckState == CheckState.Checked)
                    {
                        this.DBCount += (this.db_country_info.country_count[i] - this.db_country_info.country_count_st[i]) - this.db_country_info.country_count_fake[i];
                    }
                    else
                    {
                        this.DBCount += this.db_country_info.country_count[i] - this.db_country_info.country_count_st[i];
                    }
                    continue;
                }
                if (this.checkBox_NoSelectFAKE.CheckState == CheckState.Checked)
                {
                    this.DBCount += this.db_country_info.country_count[i] - this.db_country_info.country_count_fake[i];
                }
                else
                {
                    this.DBCount += this.db_country_info.country_count[i];
                }
            }
            this.db_country_info.selectedDbCount = this.DBCount;
            this.label_DBCount.Text = Functions.setNumberSeparator(this.DBCount);
            if ((this.DBCount > 100000) || (this.DBCount == 0))
            {
                this.button_OK.Enabled = false;
            }
            else
            {
                this.button_OK.Enabled = true;
            }
        }

        /// <summary>
        /// Mirrors the ST handler with the two tests nested the other way; each of the four box
        /// combinations gives the same sum as there.
        /// </summary>
        private void checkBox_NoSelectFAKE_CheckedChanged(object sender, EventArgs e)
        {
            this.DBCount = 0;
            if (this.checkBox_NoSelectFAKE.CheckState == CheckState.Checked)
            {
                this.db_country_info.excludeFAKE = true;
            }
            else
            {
                this.db_country_info.excludeFAKE = false;
            }
            for (int i = 0; i < this.db_country_info.country_total_count; i++)
            {
                if (!this.db_country_info.selected_state[i])
                {
                    continue;
                }
                if (this.checkBox_NoSelectFAKE.CheckState == CheckState.Checked)
                {
                    if (this.checkBox_NoSelectST.CheckState == CheckState.Checked)
                    {
                        this.DBCount += (this.db_country_info.country_count[i] - this.db_country_info.country_count_st[i]) - this.db_country_info.country_count_fake[i];
                    }
                    else
                    {
                        this.DBCount += this.db_country_info.country_count[i] - this.db_country_info.country_count_fake[i];
                    }
                    continue;
                }
                if (this.checkBox_NoSelectST.CheckState == CheckState.Checked)
                {
                    this.DBCount += this.db_country_info.country_count[i] - this.db_country_info.country_count_st[i];
                }
                else
                {
                    this.DBCount += this.db_country_info.country_count[i];
                }
            }
            this.db_country_info.selectedDbCount = this.DBCount;
            this.label_DBCount.Text = Functions.setNumberSeparator(this.DBCount);
            if ((this.DBCount > 100000) || (this.DBCount == 0))
            {
                this.button_OK.Enabled = false;
            }
            else
            {
                this.button_OK.Enabled = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Waits msec milliseconds while calling Application.DoEvents, so the window keeps painting
        /// and handling input. For example, 160 gives a 160 ms span added to the start time.
        /// </summary>
        private static DateTime waitTime(int msec)
        {
            DateTime now = DateTime.Now;
            TimeSpan ts = new TimeSpan(0, 0, 0, 0, msec);
            DateTime end = now.Add(ts);
            // Busy loop: it checks the clock on each pass and ends on the first pass where the
            // current time has reached the end time.
            while (end > now)
            {
                Application.DoEvents();
                now = DateTime.Now;
            }
            return DateTime.Now;
        }

        /// <summary>
        /// Builds and places the six controls. It wires OK's Click, both boxes' CheckedChanged, and
        /// the form's FormClosed and Load. The list's ItemCheck is wired in the constructor
        /// instead.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(SelectForm));
            this.button_OK = new Button();
            this.label_SelectMemberID = new Label();
            this.checkedListBox_SelectMemberID = new CheckedListBox();
            this.checkBox_NoSelectST = new CheckBox();
            this.label_DBCount = new Label();
            this.checkBox_NoSelectFAKE = new CheckBox();
            base.SuspendLayout();
            this.button_OK.Location = new Point(0xe8, 0x77);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new Size(0x29, 0x17);
            this.button_OK.TabIndex = 5;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new EventHandler(this.button_OK_Click);
            this.label_SelectMemberID.AutoSize = true;
            this.label_SelectMemberID.Font = new Font("MS UI Gothic", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.label_SelectMemberID.Location = new Point(0x24, 0x2a);
            this.label_SelectMemberID.Name = "label_SelectMemberID";
            this.label_SelectMemberID.Size = new Size(0x84, 13);
            this.label_SelectMemberID.TabIndex = 3;
            this.label_SelectMemberID.Text = "統一管理No.の選択";
            this.label_SelectMemberID.UseCompatibleTextRendering = true;
            this.checkedListBox_SelectMemberID.CheckOnClick = true;
            this.checkedListBox_SelectMemberID.FormattingEnabled = true;
            this.checkedListBox_SelectMemberID.Location = new Point(0x22, 0x3e);
            this.checkedListBox_SelectMemberID.Name = "checkedListBox_SelectMemberID";
            this.checkedListBox_SelectMemberID.Size = new Size(0x87, 0x36);
            this.checkedListBox_SelectMemberID.TabIndex = 4;
            this.checkBox_NoSelectST.AutoSize = true;
            this.checkBox_NoSelectST.Location = new Point(0x26, 0xca);
            this.checkBox_NoSelectST.Name = "checkBox_NoSelectST";
            this.checkBox_NoSelectST.Size = new Size(0xb7, 0x11);
            this.checkBox_NoSelectST.TabIndex = 7;
            this.checkBox_NoSelectST.Text = "ソーシャルテーブルを抽出しない";
            this.checkBox_NoSelectST.UseVisualStyleBackColor = true;
            this.checkBox_NoSelectST.CheckedChanged += new EventHandler(this.checkBox_NoSelectST_CheckedChanged);
            this.label_DBCount.AutoSize = true;
            this.label_DBCount.Location = new Point(0x26, 0x95);
            this.label_DBCount.Name = "label_DBCount";
            this.label_DBCount.Size = new Size(0x3b, 15);
            this.label_DBCount.TabIndex = 6;
            this.label_DBCount.Text = "label3";
            this.label_DBCount.TextAlign = ContentAlignment.MiddleCenter;
            this.label_DBCount.UseCompatibleTextRendering = true;
            this.checkBox_NoSelectFAKE.AutoSize = true;
            this.checkBox_NoSelectFAKE.Location = new Point(0x26, 0xe0);
            this.checkBox_NoSelectFAKE.Name = "checkBox_NoSelectFAKE";
            this.checkBox_NoSelectFAKE.Size = new Size(0xb7, 0x11);
            this.checkBox_NoSelectFAKE.TabIndex = 8;
            this.checkBox_NoSelectFAKE.Text = "FAKE住人を抽出しない";
            this.checkBox_NoSelectFAKE.UseVisualStyleBackColor = true;
            this.checkBox_NoSelectFAKE.CheckedChanged += new EventHandler(this.checkBox_NoSelectFAKE_CheckedChanged);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x12c, 0xfc);
            base.Controls.Add(this.checkBox_NoSelectFAKE);
            base.Controls.Add(this.label_DBCount);
            base.Controls.Add(this.checkBox_NoSelectST);
            base.Controls.Add(this.checkedListBox_SelectMemberID);
            base.Controls.Add(this.label_SelectMemberID);
            base.Controls.Add(this.button_OK);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "SelectForm";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "会員の選択";
            base.FormClosed += new FormClosedEventHandler(this.SelectForm_FormClosed);
            base.Load += new EventHandler(this.SelectForm_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
