using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace LR.App
{
/// <summary>
/// Base class of a command line application: parses the options declared with AddCmdLineOption
/// and the tail that follows them, then runs the derived class's Main.
/// </summary>
public abstract class CmdLineApp
   {
   class Option
      {
      public string Name, UsageForm, Description, Default, Value;
      public char   ShortForm;
      public bool   HasArg;
      }
   List<Option> m_options = new List<Option>();
   protected string[] m_opttail = null;
   protected TextReader StdIn { get { return Console.In; } }
   protected TextWriter StdOut { get { return Console.Out; } }
   protected virtual string[] UsageLines { get { return new string[0]; } }
   protected abstract int Main();
   //------------------------
   // Name: CmdLineApp::AddCmdLineOption
   // Desc: Declares an option; offByDefault has no effect.
   //------------------------
   protected void AddCmdLineOption(string name, char shortForm, bool hasArg, bool offByDefault,
                                   string defaultValue, string usageForm, string description)
      {
      Option option = new Option();
      option.Name        = name;
      option.ShortForm   = shortForm;
      option.HasArg      = hasArg;
      option.Default     = defaultValue;
      option.Value       = defaultValue;
      option.UsageForm   = usageForm;
      option.Description = description;
      m_options.Add(option);
      }
   //------------------------
   Option Find(char shortForm)
      {
      return m_options.Find(o => o.ShortForm == shortForm);
      }
   protected string GetOption(char shortForm)
      {
      return Find(shortForm).Value;
      }
   protected bool IsOptionSet(char shortForm)
      {
      return GetOption(shortForm) == "true";
      }
   //------------------------
   // Name: CmdLineApp::Enter
   // Desc: Parses args, adjusts the options and runs Main.
   // Returns: Main's result; 0 after -?; 1 where the command line is refused.
   //------------------------
   public int Enter(string[] args)
      {
      int i = 0;
      for (; i < args.Length; i++)
         {
         string arg = args[i];
         if (arg.Length < 2 || (arg[0] != '-' && arg[0] != '+'))
            break;   // the first argument that is not an option starts the tail
         if (arg[0] == '+' || char.IsDigit(arg[1]))
            {
            // "-number" and "+number" give the number to the option of that short form
            Find(arg[0]).Value = arg.Substring(1);
            continue;
            }
         if (arg[1] == '-')
            {
            Option option = m_options.Find(o => "--" + o.Name == arg);
            if (option == null || (option.HasArg && i + 1 == args.Length))
               return Usage(Console.Error, 1);
            option.Value = option.HasArg ? args[++i] : "true";
            continue;
            }
         foreach (char flag in arg.Substring(1))
            {
            if (flag == '?')
               return Usage(StdOut, 0);
            Option option = Find(flag);
            if (option == null || option.HasArg)
               return Usage(Console.Error, 1);
            option.Value = "true";
            }/*rof flags*/
         }/*rof args*/
      m_opttail = args[i..];
      if (!AdjustCmdLineOptions())
         return 1;
      return Main();
      }/*Enter*/
   //------------------------
   // Name: CmdLineApp::AdjustCmdLineOptions
   // Desc: Checks that each option whose default is a number holds a whole number.
   // Returns: false (usage printed) where one does not.
   //------------------------
   protected virtual bool AdjustCmdLineOptions()
      {
      int number;
      foreach (Option option in m_options)
         if (int.TryParse(option.Default, out number)
             && !int.TryParse(option.Value, NumberStyles.None, null, out number))
            {
            Usage(Console.Error, 1);
            return false;
            }
      return true;
      }
   //------------------------
   // Name: CmdLineApp::Usage
   // Desc: Writes UsageLines, then a line for each option.
   // Returns: exitCode
   //------------------------
   int Usage(TextWriter writer, int exitCode)
      {
      foreach (string line in UsageLines)
         writer.WriteLine(line);
      foreach (Option option in m_options)
         writer.WriteLine("  {0,-8} --{1,-14} {2}", option.UsageForm, option.Name, option.Description);
      return exitCode;
      }/*Usage*/
   }/*end of class CmdLineApp*/
/*------------------------------------------------------------------------*/
} // LR.App
