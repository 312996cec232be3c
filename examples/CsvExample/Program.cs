/*
 * Reads every record from the CSV file named by the first argument, sets each record's delimiter
 * to tab, writes them all to the file named by the second argument, and prints how many were
 * written. The two using blocks dispose both streams.
 */
using System;
using System.IO;
using ACT.Utilities.CsvIO;

namespace CsvExample
{
    /// <summary>
    /// CSVファイルを読み出し、タブ区切りで書き出すサンプルプログラムを表します。
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// 第1引数のCSVファイルを読み出し、第2引数のファイルへタブ区切りで書き込みます。
        /// </summary>
        /// <param name="args">入力ファイルと出力ファイルのパス</param>
        public static void Main(string[] args)
        {
            // Fewer than two arguments throws IndexOutOfRangeException before any file is opened.
            using (var reader = new CsvReader(new StreamReader(args[0])))
            using (var writer = new CsvWriter(new StreamWriter(args[1])))
            {
                var records = reader.ReadAllRecords();
                foreach (var record in records)
                {
                    // The records keep their own delimiter, so switching it here is what makes the
                    // output tab-separated.
                    record.Delimiter = Delimiter.Tab;
                }

                writer.WriteRecords(records);
                Console.WriteLine("{0} records written to {1}", records.Length, args[1]);
            }
        }
    }
}
