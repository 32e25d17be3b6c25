/*
 * Runs Windows shell commands through cmd /c and returns their standard output. KillProces builds
 * on that to end a process by image name: it asks tasklist for the first matching PID and passes
 * it to taskkill. Failures are mostly reported as an empty string or false, with a console
 * message.
 */
namespace SyreRio.Extensions.Extensions
{
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading.Tasks;

    using SyreRio.Extensions.Interfaces;

    internal class WindowsCMDExtension : IWindowsCMD
    {
        public async Task<string> ExecuteCommand(string command, TimeSpan? timeToWait = null)
        {
            return await this.PrivateExecuteCommand(command, timeToWait);
        }

        public async Task<bool> KillProces(string procesFullName)
        {
            return await this.PrivateKillProces(procesFullName);
        }

        private async Task<string> PrivateExecuteCommand(string command, TimeSpan? timeToWait = null)
        {
            try
            {
                var procStartInfo = new ProcessStartInfo("cmd", "/c " + command);

                procStartInfo.UseShellExecute = false;
                procStartInfo.CreateNoWindow = true;
                // Only standard output is redirected, so text a command writes to standard error
                // is not part of the result.
                procStartInfo.RedirectStandardOutput = true;

                var proc = new Process();
                proc.StartInfo = procStartInfo;

                proc.Start();

                // The optional delay runs after the process starts and before reading, adding to
                // the time the call takes.
                if(timeToWait != null)
                {
                    await Task.Delay((TimeSpan)timeToWait);
                }

                // Reading the whole output before WaitForExit keeps a full output pipe from
                // stalling the child while it is waited on.
                var result = proc.StandardOutput.ReadToEnd();

                proc.WaitForExit();

                if (!proc.HasExited)
                {
                    await Task.Delay(100);
                }

                proc.Dispose();

                return string.IsNullOrEmpty(result) ? string.Empty : result;
            }
            catch (Exception e)
            {
                Console.WriteLine("WindowsCMDExtension.ExecuteCommand(string command, TimeSpan? timeToWait = null) EXCEPTION: " + e.Message, e);

                return string.Empty;
            }
        }

        private async Task<bool> PrivateKillProces(string procesFullName)
        {
            if (!string.IsNullOrEmpty(procesFullName))
            {
                // The name is pasted inside a quoted cmd line, where these characters could close
                // the quote, chain or redirect commands, or expand variables, so such names are
                // rejected.
                if (procesFullName.IndexOfAny(new[] { '"', '&', '|', '<', '>', '^', '%', '\r', '\n' }) >= 0)
                {
                    Console.Write("WindowsCMDExtension.KillProces(string procesFullName) failed kill process, reason: process name contains invalid characters");
                    return false;
                }

                // FIND keeps only the PID lines of the list output, one per matching process.
                var takePID = "tasklist /v /fi \"imagename EQ " + procesFullName + "\" /FO LIST | FIND \"PID:\"";

                var takePIDResult = await this.ExecuteCommand(takePID);

                if (string.IsNullOrEmpty(takePIDResult))
                {
                    Console.Write("WindowsCMDExtension.KillProces(string procesFullName) can't find process by name: " + procesFullName);
                    return false;
                }

                var firstLine = takePIDResult.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault() ?? string.Empty;

                // Only the first line is used, so with several matching processes just one is
                // killed. A line "PID:   4312" keeps its digits and gives 4312.
                var result = new string(firstLine.Where(char.IsDigit).ToArray());

                var number = int.Parse(result);

                // A parsed PID of 0 is treated as not found.
                if (number != 0)
                {
                    var killPID = "taskkill /F /PID " + number.ToString();

                    var killPIDResult = await this.ExecuteCommand(killPID);

                    if (string.IsNullOrEmpty(killPIDResult))
                    {
                        Console.Write("WindowsCMDExtension.KillProces(string procesFullName) failed kill process by name: " + procesFullName);
                        return false;
                    }
                    else
                    {
                        // Success is judged only by the word "Success" in taskkill's output, in
                        // any letter case, through the StringExtension overload.
                        if (killPIDResult.Contains("Success", StringComparison.InvariantCultureIgnoreCase))
                        {
                            return true;
                        }
                        else
                        {
                            Console.Write("WindowsCMDExtension.KillProces(string procesFullName) failed kill process by name: " + procesFullName + ", reason: " + killPIDResult);
                            return false;
                        }
                    }
                }
                else
                {
                    Console.Write("WindowsCMDExtension.KillProces(string procesFullName) can't find process by name: " + procesFullName);
                    return false;
                }
            }

            Console.Write("WindowsCMDExtension.KillProces(string procesFullName) failed kill process, reason: process name is null or empty");
            return false;
        }
    }
}
