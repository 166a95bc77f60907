/*
 * Tests the Uniq program end to end by starting its built assembly in a separate dotnet process.
 * Run writes the given text to standard input, closes it, and returns the exit code with all of
 * standard output; each test checks that pair. The cases cover adjacent equal lines, counting and
 * filtering options, comparison options, file arguments and refused command lines.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

/// <summary>
/// Runs the built Uniq.dll as a user does, with arguments and standard input.
/// </summary>
public class UniqTests
   {
   static (int, string) Run(string input, params string[] args)
      {
      ProcessStartInfo info = new ProcessStartInfo("dotnet");
      // Uniq.dll is expected beside the test assembly; ArgumentList passes each argument as it
      // stands, without hand quoting.
      info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Uniq.dll"));
      foreach (string arg in args)
         info.ArgumentList.Add(arg);
      info.RedirectStandardInput  = true;
      info.RedirectStandardOutput = true;
      info.RedirectStandardError  = true;
      using (Process process = Process.Start(info))
         {
         process.StandardInput.Write(input);
         // Closing standard input gives Uniq the end of its input, without which a read to the end
         // would wait.
         process.StandardInput.Close();
         // Output is read before WaitForExit, so a full pipe cannot block the child while the test
         // waits.
         string output = process.StandardOutput.ReadToEnd();
         process.WaitForExit();
         return (process.ExitCode, output);
         }
      }
   //------------------------
   [Theory]
   [InlineData("a\na\nb\na\n", "a\nb\na\n")]
   [InlineData("", "")]
   [InlineData("a\na\nb\n", "2       a\n1       b\n", "-c")]
   [InlineData("a\na\nb\n", "a\n", "-d")]
   [InlineData("a\na\nb\n", "b\n", "-u")]
   [InlineData("a\nA\nb\n", "a\nb\n", "-C")]
   [InlineData(" a\na \nb\n", " a\nb\n", "-b")]
   [InlineData("a b\nab\nb\n", "a b\nb\n", "-s")]
   [InlineData("a  b x\nc  d x\nc  d y\n", "a  b x\nc  d y\n", "-2")]
   [InlineData("1x\n2x\n2y\n", "1x\n2y\n", "+1")]
   [InlineData("1 a\n2 A\n", "2       1 a\n", "--ignore-case", "--repeat-count", "--skip-fields", "1")]
   [InlineData("a\na\nb\n", "2       a\n", "-cd")]
   [InlineData("a\na\nb\n", "", "-d", "-u")]
   public void WritesEachRunOnce(string input, string expected, params string[] args)
      {
      Assert.Equal((0, expected), Run(input, args));
      }
   //------------------------
   [Fact]
   public void ReadsInputFileAndOverwritesOutputFile()
      {
      string input  = Path.GetTempFileName();
      string output = Path.GetTempFileName();
      File.WriteAllText(input, "x\nx\ny\n");
      // The longer old text shows that the file is replaced whole, not overwritten leaving its
      // tail.
      File.WriteAllText(output, "old text, longer than the new\n");
      Assert.Equal((0, ""), Run("", input, output));
      Assert.Equal("x\ny\n", File.ReadAllText(output));
      File.Delete(input);
      File.Delete(output);
      }
   //------------------------
   [Theory]
   [InlineData(0, "-?")]
   [InlineData(1, "-x")]
   [InlineData(1, "-2q")]
   [InlineData(1, "--skip-fields", "x")]
   [InlineData(1, "--skip-fields")]
   public void RefusedCommandLinePrintsUsage(int exitCode, params string[] args)
      {
      (int code, string output) = Run("a\n", args);
      Assert.Equal(exitCode, code);
      // The test expects usage on standard output only after -?; refused command lines write it to
      // Console.Error, which Run does not return.
      Assert.Equal(exitCode == 0, output.StartsWith("usage: Uniq"));
      }
   }/*end of class UniqTests*/
