/*
 * Turns '#'-separated text, whose first line is the header, into a JSON array with one object per
 * row, using header fields as keys and row fields as string values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

public static class CSV2Json
{
    public static string CsvToJson(this string value)
    {
        if (value == null)
        {
            return null;
        }
        // Lines must end with the platform's Environment.NewLine sequence. If the text uses a
        // different line ending, it is not split and stays a single row.
        String[] allFileLine = value.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
        int rowCount = allFileLine.Length;
        // A trailing newline leaves an empty last element. Dropping it stops an empty object from
        // being emitted. For example, "a#b" + NewLine + "1#2" + NewLine splits into 3 parts and
        // rowCount becomes 2.
        if (rowCount > 1 && allFileLine[rowCount - 1].Length == 0)
        {
            rowCount--;
        }

        //get a list of titles of every spreadsheet column 
        String[] header = allFileLine[0].Split('#');

        //build list of values between '[' and ']' 
        StringBuilder jsonBuilder = new StringBuilder();
        jsonBuilder.AppendLine("[");

        for (int i = 1 ; i < rowCount ; i++)
        {
            String[] fields = allFileLine[i].Split('#');  // a list of the values in the current line/row

            // Header names and fields are inserted as written. Zip stops at the shorter array, so
            // a short row omits the trailing keys and extra fields are dropped.
            String[] pairs = header.Zip(fields, (x, y) => { return String.Format(@"""{0}"":""{1}""", x, y); }).ToArray();

            // convert to Json and add to primary json stringbuilder.
            var json = "{" + String.Format("{0}", String.Join(",", pairs)) + "}";
            // Every object except the last gets a trailing comma.
            if (i < rowCount - 1)
            {
                json += ",";
            }

            jsonBuilder.AppendLine(json);

        }

        jsonBuilder.AppendLine("]");

        return jsonBuilder.ToString();
    }

    public static IEnumerable<TResult> Zip<TFirst, TSecond, TResult>(this IEnumerable<TFirst> first, IEnumerable<TSecond> second, Func<TFirst, TSecond, TResult> resultSelector)
    {
        using (var e1 = first.GetEnumerator())
        using (var e2 = second.GetEnumerator())
        {
            // e1 advances first, so if it has an element left when e2 ends, that element is
            // consumed and produces no output.
            while (e1.MoveNext() && e2.MoveNext())
                yield return resultSelector(e1.Current, e2.Current);
        }
    }
}
