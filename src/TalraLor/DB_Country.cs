/*
 * Parses a '&'-separated list of "name|count|st|fake" records into the parallel arrays below and
 * marks each parsed country as selected.
 */
using System;

namespace TalraLor
{
    public class DB_Country
    {
        public int country_total_count = 0;

        /// <summary>
        /// These arrays share one index per country and hold at most 50 entries.
        /// </summary>
        public string[] country_name = new string[50];
        public int[] country_count = new int[50];
        public int[] country_count_st = new int[50];
        public int[] country_count_fake = new int[50];
        public bool[] selected_state = new bool[50];
        public bool excludeST = false;
        public bool excludeFAKE = false;
        public int selectedDbCount = 0;

        public DB_Country()
        {
           
        }

       

        public bool SetCountryInfo(String data)
        {
            String source = data;


            String[] source_list;
            int i;
            String[] list2;

            

            char[] splitchar1 = { '&' };
            source_list = source.Split(splitchar1);


            try
            {
                 // The segment after the last '&' is skipped, so "A|1|2|3&B|4|5|6&" yields 2
                 // countries and an empty string yields 0.
                 country_total_count = source_list.Length-1;
                for (i = 0; i < country_total_count; i++)
                {
                    String Test = source_list[i];

                    char[] splitchar2 = { '|' };
                    list2 = Test.Split(splitchar2);

                    country_name[i] = list2[0];
                    country_count[i] = Convert.ToInt32(list2[1]);
                    country_count_st[i] = Convert.ToInt32(list2[2]);
                    country_count_fake[i] = Convert.ToInt32(list2[3]);
                    selected_state[i] = true;


                }

                return true;
            }
            catch
            {
                // Input reaches this point on a non-numeric field, fewer than four fields or more
                // than 50 records, and country_total_count and the earlier entries keep their new
                // values.
                return false;
            }

        }

    }
}
