using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TalraLor;
using Xunit;

namespace Tests
{
    public class SelectTests
    {
        [Fact]
        public void SetCountryInfoReadsEntriesEndingWithAmpersand()
        {
            DB_Country db_country = new DB_Country();
            // Each entry is name|count|st|fake and ends with '&'.
            Assert.True(db_country.SetCountryInfo("A|500|40|10&B|20|1|2&"));
            Assert.Equal(2, db_country.country_total_count);
            Assert.Equal(new[] { "A", "B" }, db_country.country_name.Take(2));
            Assert.Equal(new[] { 500, 40, 10 }, new[] { db_country.country_count[0], db_country.country_count_st[0], db_country.country_count_fake[0] });
            // Every parsed group starts out selected.
            Assert.True(db_country.selected_state[1]);

            // An entry with only three fields makes the whole data fail.
            Assert.False(new DB_Country().SetCountryInfo("A|500|40&"));
            // 51 entries are rejected.
            Assert.False(new DB_Country().SetCountryInfo(string.Concat(Enumerable.Repeat("A|1|0|0&", 51))));
        }

        private static SelectForm Open(MainForm main, string data)
        {
            main.Show();
            main.OpenSelectForm(data);
            Assert.False(main.Enabled);
            // The dialog is found by its Name, "SelectForm".
            return (SelectForm)Application.OpenForms["SelectForm"];
        }

        private static void Tick(SelectForm dialog, int index, bool ticked)
        {
            CheckedListBox list = (CheckedListBox)dialog.Controls["checkedListBox_SelectMemberID"];
            list.SetItemChecked(index, ticked);
            // Application.DoEvents runs pending messages before the test reads the count.
            Application.DoEvents();
        }

        [Fact]
        public void DialogCountsTheTickedGroupsLessTheExclusionsAndBoundsOK()
        {
            using (MainForm main = new MainForm())
            {
                SelectForm dialog = Open(main, "A|500|40|10&B|100000|0|0&");
                CheckBox st = (CheckBox)dialog.Controls["checkBox_NoSelectST"];
                CheckBox fake = (CheckBox)dialog.Controls["checkBox_NoSelectFAKE"];
                Control count = dialog.Controls["label_DBCount"];
                Control ok = dialog.Controls["button_OK"];
                CheckedListBox list = (CheckedListBox)dialog.Controls["checkedListBox_SelectMemberID"];

                // Both groups start selected, and ticked.
                Assert.Equal(new object[] { 0, 1 }, list.CheckedIndices.Cast<object>());
                Tick(dialog, 0, false);
                Assert.Equal("100,000", count.Text);
                // OK is enabled at 100,000 but not at 100,500, so the upper bound lies between the
                // two.
                Assert.True(ok.Enabled);
                Tick(dialog, 0, true);
                Assert.Equal("100,500", count.Text);
                Assert.False(ok.Enabled);
                Tick(dialog, 1, false);
                Assert.Equal("500", count.Text);
                Assert.True(ok.Enabled);
                st.Checked = true;
                // Excluding st gives 500 − 40 = 460. Adding fake gives 450, and fake alone gives
                // 490.
                Assert.Equal("460", count.Text);
                fake.Checked = true;
                Assert.Equal("450", count.Text);
                st.Checked = false;
                Assert.Equal("490", count.Text);
                fake.Checked = false;
                Assert.Equal("500", count.Text);

                // The space key unticks the selected group.
                list.SelectedIndex = 0;
                // OnKeyPress is invoked through reflection to deliver the space key without a
                // keyboard.
                typeof(CheckedListBox).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { new KeyPressEventArgs(' ') });
                Application.DoEvents();
                Assert.False(list.GetItemChecked(0));
                Assert.Equal("0", count.Text);
                st.Checked = true;
                // With nothing ticked the count stays 0 and OK stays disabled.
                Assert.False(ok.Enabled);
                dialog.Close();
            }
        }

        [Fact]
        public void OKListsTheSelectionInTheMainWindowAndEnablesIt()
        {
            using (MainForm main = new MainForm())
            {
                SelectForm dialog = Open(main, "A|500|40|10&B|20|1|2&");
                // With B unticked and fakes excluded, only A is counted: 500 − 10 = 490.
                Tick(dialog, 1, false);
                ((CheckBox)dialog.Controls["checkBox_NoSelectFAKE"]).Checked = true;
                ((Button)dialog.Controls["button_OK"]).PerformClick();

                Assert.True(main.Enabled);
                Assert.Equal(new object[] { "A\t490", "合計\t490" }, main.listBox_History.Items.Cast<object>());
                // OK closes the dialog, so it is gone from OpenForms.
                Assert.Null(Application.OpenForms["SelectForm"]);
            }
        }
    }
}
