/*
 * Validates the output, log and timeout options, then runs each step of the collect sequence in
 * order, choosing a method, class or PowerShell config from the step's params. Each step's data
 * goes into the archive under the step's output name, and a ResultDetail records its times, status
 * and error message. A failing step is logged and recorded with status -1, and the loop goes on.
 * After every step has run, result.json is added and the archive is saved; an exception outside
 * the steps logs an unexpected error and returns 1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using TorvaTra.RALTALIX.Common;
using TorvaTra.RALTALIX.Config;
using TorvaTra.RALTALIX.Properties;

namespace TorvaTra.RALTALIX
{
    /// <summary>
    /// Runs the collect sequence (-def, or the embedded default) and saves each step's data, the
    /// results and the log's messages: the data and results into the zip at -out, the log at -log.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// With no -timeout the default runs through the same parsing: 1800s loses its s and gives
        /// 1800 seconds.
        /// </summary>
        private const string DefaultTimeout = "1800s";
        private const string ResultFileName = "result.json";
        /// <summary>
        /// Local time with milliseconds, used for each step's Started and Finished values.
        /// </summary>
        private const string TimeFormat = "yyyy/MM/dd HH:mm:ss.fff";

        private static int Main(string[] args)
        {
            var cmd = new CommandLineArgs(args);
            // Help is printed and the program exits 0 before any option is checked.
            if (cmd.OutputHelp()) return 0;

            if (string.IsNullOrEmpty(cmd.Out))
            {
                Output.ConsoleOutput.Message(string.Format(Resources.Msg_Err_InvalidOutPath, cmd.Out));
                return 1;
            }
            if (string.IsNullOrEmpty(cmd.Log))
            {
                Output.ConsoleOutput.Message(string.Format(Resources.Msg_Err_InvalidLogPath, cmd.Log));
                return 1;
            }
            // Seconds, as the help says; a trailing "s" is allowed.
            int timeout;
            // TrimEnd removes every trailing s, so 30ss also gives 30; 30m fails to parse, and 0
            // or a negative value is rejected.
            if (!int.TryParse((cmd.Timeout ?? DefaultTimeout).TrimEnd('s'), out timeout) || timeout < 1)
            {
                Output.ConsoleOutput.Message(Resources.Msg_Err_InvalidTimeout);
                return 1;
            }

            // The logger is created before the archive, so it is still open while the archive is
            // disposed.
            using (var logger = new Logger(cmd.Log) { Enabled = true })
            using (var archive = new OutputArchive(cmd.Out))
            {
                try
                {
                    var sequence = CollectSequence.ReadConfig(cmd.Def);
                    var results = new List<ResultDetail>();
                    // Shared, so that each check runs once for the whole sequence.
                    var checkResults = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

                    foreach (var step in sequence.Sequences)
                    {
                        logger.Start(step.Title);
                        // Started is taken before the config is chosen, so the step's timing
                        // includes its whole execution.
                        var result = new ResultDetail
                        {
                            Index = step.Index, Title = step.Title, OutType = step.Type, Source = step.Source,
                            Output = step.Output, Started = DateTime.Now.ToString(TimeFormat)
                        };
                        try
                        {
                            var data = new ExecData(step.Params);
                            ConfigBase config;
                            // A method param takes precedence over a class param; a step with
                            // neither runs as a PowerShell command.
                            if (!string.IsNullOrEmpty(data.GetSingleParam(CollectSequence.TypeMethod)))
                                config = new MethodConfig(logger, timeout);
                            else if (!string.IsNullOrEmpty(data.GetSingleParam(CollectSequence.TypeClass)))
                                config = new ClassConfig(logger, timeout);
                            else
                                config = new PowerShellCommandConfigEx(logger, timeout);
                            config.SetCheckResultList(checkResults);

                            // Status: 1 collected, 0 not collected (a check was not met), -1 error.
                            if (config.Exec(data))
                            {
                                // Null data becomes an empty entry; the bytes are UTF-8 without a
                                // byte order mark.
                                archive.AddFile(Encoding.UTF8.GetBytes(config.Data ?? string.Empty), step.Output);
                                result.Status = 1;
                                logger.Message(step.Index, Resources.Msg_Cmd_Success);
                            }
                        }
                        catch (Exception ex)
                        {
                            // The log names the step's error and its cause.
                            var cause = ex.GetBaseException();
                            // GetBaseException walks the inner exceptions to the innermost one,
                            // whose message goes into the results; the log gets the outer message
                            // and, when it differs, the innermost exception.
                            result.Status = -1;
                            result.Message = cause.Message;
                            logger.Error(step.Index, string.Format(Resources.Msg_Err_GetDataFailed, step.Title) + Environment.NewLine + ex.Message,
                                cause == ex ? null : cause);
                        }
                        // Finished is set for collected, uncollected and failed steps alike before
                        // the next step starts.
                        result.Finished = DateTime.Now.ToString(TimeFormat);
                        results.Add(result);
                        logger.End(step.Title);
                    }

                    using (var ms = new MemoryStream())
                    {
                        // The results are serialized in step order as one JSON array.
                        new DataContractJsonSerializer(typeof(List<ResultDetail>)).WriteObject(ms, results);
                        archive.AddFile(ms.ToArray(), ResultFileName);
                    }
                    // Reached only when no exception escaped; a failure to read the sequence or to
                    // save jumps to the catch below without saving.
                    archive.SaveArchive();
                    logger.Message(string.Format(Resources.Msg_SaveFile, cmd.Out));
                    logger.Message(Resources.Msg_Completed);
                }
                catch (Exception ex)
                {
                    logger.Error(Resources.Msg_Err_Unexpected, ex);
                    return 1;
                }
            }
            // Returns 0 even when steps failed; their status is in result.json.
            return 0;
        }
    }
}
