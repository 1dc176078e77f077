using UnityEngine;
using System.Text.RegularExpressions;
using System.Linq;
namespace Utility
{
    public class CSVReader
    {
        // splits a CSV file into a 2D string array
        public static string[,] SplitCsvGrid(string csvText)
        {


            // Splits on '\n' only. A trailing '\r' stays on each line, and the regex excludes it
            // from every field.
            string[] lines = csvText.Split("\n"[0]);

            // finds the max width of row
            int width = 0;
            for (int i = 0; i < lines.Length; i++)
            {
                string[] row = SplitCsvLine(lines[i]);
                width = Mathf.Max(width, row.Length);
            }

            // creates new 2D string grid to output to
            string[,] outputGrid = new string[width + 1, lines.Length + 1];
            for (int y = 1; y < lines.Length; y++)
            {
                string[] row = SplitCsvLine(lines[y]);
                for (int x = 0; x < row.Length; x++)
                {
                    outputGrid[x, y] = row[x];


                    // This line was to replace "" with " in my output. 
                    outputGrid[x, y] = outputGrid[x, y].Replace("\"\"", "\"");
                }
            }

            return outputGrid;
        }
        // splits a CSV row 
        public static string[] SplitCsvLine(string line)
        {

            // A field is empty (lookahead at a comma or line end), quoted with "" escapes, or
            // plain text up to the next comma. With ExplicitCapture, group 1 is x, which excludes
            // the outer quotes.
            var list = Regex.Matches(line, @"(((?<x>(?=[,\r\n]+))|""(?<x>([^""]|"""")+)""|(?<x>[^,\r\n]+)),?)", RegexOptions.ExplicitCapture)
             .Cast<Match>()
             .Select(m => m.Groups[1].Value)
             .ToArray();
            return list;
        }
    }
}
