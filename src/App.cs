using System;
using System.IO;
using LR.App;
using LR.Text;

namespace Shell.NET.Uniq
{
public class App : CmdLineApp
   {
   //------------------------
   // Name: App::Main (static)
   // Desc: Application entry point
   //       o Create the app object.
   //       o Invoke the app object's Enter method.
   //       o Process the returned pass or failure to the OS.
   //------------------------
   [STAThread]
   static void Main(string[] args)
      {
      CmdLineApp app = new App();
      Environment.Exit(app.Enter(args));
      }

   LineCompare m_comparer       = new LineCompare();
   bool        m_optShowRepeatCount = false;
   bool        m_optRepeatedOnly    = false;
   bool        m_optUniqOnly        = false;
   //------------------------
   // Name: App::App (constructor)
   // Desc: protected constructor
   //------------------------
   protected App()
      {
      //                                                 .-- short form
      //                                                 |  .- has arg?
      //                                                 |  | .- is off by default?
      AddCmdLineOption("ignore-case"   , 'C', false, false, "false", "-C", "ignore case.");
      AddCmdLineOption("trim"          , 'b', false, false, "false", "-b", "ignore leading and trailing whitespaces.");
      AddCmdLineOption("repeat-count"  , 'c', false, false, "false", "-c", "prefix lines with repeat count.");
      AddCmdLineOption("o-repeat"      , 'd', false, false, "false", "-d", "output only repeated lines.");
      AddCmdLineOption("ignore-spaces" , 's', false, false, "false", "-s", "ignore whitespaces.");
      AddCmdLineOption("o-uniq"        , 'u', false, false, "false", "-u", "output only non repeated lines.");
      // The short forms '-' and '+' stand for the "-number" and "+number" syntax from the usage
      // line.
      AddCmdLineOption("skip-fields"   , '-', true , false, "0"    , "-number", "skip number fields.");
      AddCmdLineOption("skip-chars"    , '+', true , false, "0"    , "+number", "skip number chars.");
      }
   //------------------------
   protected override string[] UsageLines
      {
      get
         {
         string[] lines = {
            "usage: Uniq [-?Cbcdsu][-number][+number] [input [output]]"
         };
         return lines;
         }
      }
   //------------------------
   // Name: AdjustCmdLineOptions
   // Desc: Check validity of and adjust command line input
   // Returns: true  : on valid - options adjusted
   //          false : on invalid (usage printed - should return exit code 1)
   // Note: After this function is invoked all options are assured to be
   //       the expected type;
   //       Numeric options are integers;
   //       Non-numeric options are strings.
   //       This means that the caller can safely extract options except tail.
   //------------------------
   protected override bool AdjustCmdLineOptions()
      {
      if (!base.AdjustCmdLineOptions())
         return false; // failed to adjust for type mismatch, for instance.
      // extract shared options
      m_comparer.IgnoreCase      = IsOptionSet('C');
      m_comparer.Trim            = IsOptionSet('b');
      m_comparer.IgnoreSpaces    = IsOptionSet('s');
      // extract specific options
      m_optShowRepeatCount       = IsOptionSet('c');
      m_optRepeatedOnly          = IsOptionSet('d');
      m_optUniqOnly              = IsOptionSet('u');
      // GetOption must return a numeric string here; the base adjustment is relied on for that. A
      // non-numeric value makes int.Parse throw.
      m_comparer.SkipChars       = int.Parse(GetOption('+'));
      m_comparer.SkipFields      = int.Parse(GetOption('-'));
      return true;
      }
   //------------------------
   protected override int Main()
      {
      TextReader reader = StdIn;
      TextWriter writer = StdOut;
      // The first tail argument replaces standard input and the second replaces standard output.
      // The output file is overwritten, not appended.
      if (m_opttail != null && m_opttail.Length > 0)
         {
         reader = new StreamReader(m_opttail[0]);
         if (m_opttail.Length > 1)
            writer = new StreamWriter(m_opttail[1], false);
         }/*fi 2 args*/
      Uniq(reader, writer);
      // Flushes buffered output, especially for a StreamWriter, before the process exits.
      writer.Flush();
      return 0;
      }/*Main*/

   /// <summary>
   /// Holds the current group's first line in line2 and counts how many following lines compare
   /// equal to it. Each line is compared only with that first line, not with its predecessor. For
   /// example, input a,a,b gives (a,2) then (b,1).
   /// </summary>
   private void Uniq(TextReader reader, TextWriter writer)
      {
      string line1 = null;
      string line2 = null;
      int    dups  = 0;  // duplicates
      while ((line1 = reader.ReadLine()) != null)
         {
         if (m_comparer.SameLine(line1, line2))
            dups++;
         else
            {
            // This is null only before the first group, so the first mismatch writes nothing.
            if (line2 != null)
               WriteLine(writer, line2, dups);
            line2 = line1;
            dups  = 1;
            }/*fi*/
         }/*elihw*/
      // Writes the last group, which the loop never reaches. On empty input line2 stays null, and
      // WriteLine then prints nothing.
      WriteLine(writer, line2, dups);
      }/*Uniq*/

   void WriteLine(TextWriter writer, string line, int dups)
      {
      // Handles empty input, where no group was ever started.
      if (line == null)
         return;
      // With -d only groups of two or more are written, and with -u only single lines are. If both
      // are set, nothing is output.
      if (dups == 1)
         {
         if (m_optRepeatedOnly)
            return;  // only repeated lines
         }
      else if (m_optUniqOnly)
         return;     // only uniq lines
      if (m_optShowRepeatCount)
         writer.Write("{0}", LR.StdLib.Padded("" + dups, 8));
      writer.WriteLine("{0}", line);
      }/*WriteLine*/

   }/*end of class App*/
/*------------------------------------------------------------------------*/
} // Shell.NET.Uniq
