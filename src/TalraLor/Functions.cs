using System.Windows.Forms;

namespace TalraLor
{
    public static class Functions
    {
        /// <summary>
        /// Lists each selected group in the main window with its count, less the counts that the
        /// dialog excluded, and the total last.
        /// </summary>
        public static void showHistory(MainForm mainForm, DB_Country db_country)
        {
            int total = 0;
            mainForm.listBox_History.Items.Clear();
            for (int i = 0; i < db_country.country_total_count; i++)
            {
                if (!db_country.selected_state[i])
                {
                    continue;
                }
                // Exclusions are taken off each group before summing, so the total always equals
                // the sum of the listed lines. For example, A at 500 less 10 fake gives 490.
                int count = db_country.country_count[i];
                if (db_country.excludeST)
                {
                    count -= db_country.country_count_st[i];
                }
                if (db_country.excludeFAKE)
                {
                    count -= db_country.country_count_fake[i];
                }
                total += count;
                mainForm.listBox_History.Items.Add(db_country.country_name[i] + "\t" + setNumberSeparator(count));
            }
            mainForm.listBox_History.Items.Add("合計\t" + setNumberSeparator(total));
        }

        public static DialogResult displayError(string message)
        {
            return MessageBox.Show(message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static string setNumberSeparator(int number)
        {
            // "#,0" groups thousands and shows zero as "0", so 100000 becomes "100,000"; the
            // separator follows the current culture.
            return number.ToString("#,0");
        }
    }
}
