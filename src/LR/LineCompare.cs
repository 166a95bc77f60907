using System;
using System.Text.RegularExpressions;

namespace LR.Text
{
/// <summary>
/// Compares two lines after skipping fields and characters, optionally ignoring case, leading and
/// trailing whitespace, or all whitespace.
/// </summary>
public class LineCompare
   {
   public bool IgnoreCase   { get; set; }
   public bool Trim         { get; set; }
   public bool IgnoreSpaces { get; set; }
   public int  SkipFields   { get; set; }
   public int  SkipChars    { get; set; }
   //------------------------
   // Name: LineCompare::SameLine
   // Desc: True when line compares equal to groupFirst; false when either is null.
   //------------------------
   public bool SameLine(string line, string groupFirst)
      {
      if (line == null || groupFirst == null)
         return false;
      return string.Equals(Key(line), Key(groupFirst),
         IgnoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
      }
   //------------------------
   // Name: LineCompare::Key
   // Desc: The part of line that is compared. A field is a run of blanks, then a run of
   //       non-blanks; SkipChars characters are skipped after SkipFields fields.
   //------------------------
   string Key(string line)
      {
      int i = 0;
      for (int field = 0; field < SkipFields; field++)
         {
         while (i < line.Length && char.IsWhiteSpace(line[i]))
            i++;
         while (i < line.Length && !char.IsWhiteSpace(line[i]))
            i++;
         }/*rof*/
      line = line.Substring(Math.Min(i + SkipChars, line.Length));
      if (Trim)
         line = line.Trim();
      if (IgnoreSpaces)
         line = Regex.Replace(line, @"\s", "");
      return line;
      }/*Key*/
   }/*end of class LineCompare*/
/*------------------------------------------------------------------------*/
} // LR.Text
