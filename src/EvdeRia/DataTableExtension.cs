/*
 * Splits a data table row into columns at tabs, strips quotes from each column, and parses
 * comma-separated int lists. The DR row classes call these helpers to parse each row.
 */
using System;

namespace EvdeRia
{
    /// <summary>
    /// 数据表行的解析帮助：一行以制表符分列，第 0 列为空，第 1 列为编号。
    /// </summary>
    public static class DataTableExtension
    {
        internal static readonly char[] DataSplitSeparators = new char[] { '\t' };
        internal static readonly char[] DataTrimSeparators = new char[] { '\"' };
        internal static readonly char[] ArraySplitSeparators = new char[] { ',' };

        /// <summary>
        /// 把一行拆成列，并去掉每列两端的引号。
        /// </summary>
        public static string[] SplitDataRow(string dataRowString)
        {
            // Split keeps empty entries, so a row's leading tab yields an empty column 0 and the
            // indexes match the table's column positions.
            string[] columnStrings = dataRowString.Split(DataSplitSeparators);
            for (int i = 0; i < columnStrings.Length; i++)
            {
                // Trims only double quotes from both ends, not spaces: "\"a b\"" becomes a b.
                columnStrings[i] = columnStrings[i].Trim(DataTrimSeparators);
            }

            return columnStrings;
        }

        /// <summary>
        /// 解析以逗号分隔的整数列，例如 "101,111,121"；空列得到空数组。
        /// </summary>
        public static int[] ParseInt32Array(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return new int[0];
            }

            // int.Parse allows spaces around each number, so "101, 111" gives [101, 111], but an
            // empty item such as in "1,,2" throws.
            return Array.ConvertAll(value.Split(ArraySplitSeparators), int.Parse);
        }
    }
}
