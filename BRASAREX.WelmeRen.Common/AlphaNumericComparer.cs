/*
 * Orders strings by splitting each into alternating runs of digits and non-digits and comparing
 * the runs pair by pair, numerically when both runs are digits, so "Rib9" sorts before "Rib10".
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public class AlphaNumericComparer : IComparer<string>
    {
        /// <summary>
        /// Compares 2 strings that have pattern: "[text][number]"
        /// </summary>
        public int Compare(string s1, string s2)
        {
            int l1 = s1.Length, l2 = s2.Length, i = 0, j = 0;
            while (i < l1 && j < l2)
            {
                char c1 = s1[i], c2 = s2[j];
                // Buffers are sized to the whole string; only the filled part forms
                // the run string.
                var sb1 = new char[l1];
                int i1 = 0;
                var sb2 = new char[l2];
                int i2 = 0;
                do
                {
                    sb1[i1++] = c1;
                    if (++i >= l1) break;
                    c1 = s1[i];
                } while (char.IsDigit(c1) == char.IsDigit(sb1[0]));
                do
                {
                    sb2[i2++] = c2;
                    if (++j >= l2) break;
                    c2 = s2[j];
                } while (char.IsDigit(c2) == char.IsDigit(sb2[0]));
                string r1 = new string(sb1, 0, i1), r2 = new string(sb2, 0, i2);

                // Mixed pairs compare ordinally: "a" against "11" puts "11" first because '1'
                // precedes 'a'. A digit run beyond int range makes int.Parse throw
                // OverflowException.
                var result = char.IsDigit(sb1[0]) && char.IsDigit(sb2[0]) ? int.Parse(r1).CompareTo(int.Parse(r2)) : string.CompareOrdinal(r1, r2);

                if (result != 0) return result;
            }
            // Reached only when every paired run was equal, so the longer string sorts later:
            // "Rib01" against "Rib1" compares 1 with 1 and returns 5 - 4 = 1.
            return l1 - l2;
        }
    }
}
