// Stand-in for System.Management.Automation (PowerShell), whose SDK is not served for .NET
// Framework. It holds only the members TorvaTra.RALTALIX calls. Each invocation hands its scripts
// to `pwsh` (PowerShell 7, found on PATH): every output object's text is one output record, every
// error record (and a terminating error) one ErrorRecord. A Runspace set on the PowerShell object
// is not used: each invocation is a new pwsh process.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
using System.Management.Automation.Runspaces;

namespace System.Management.Automation
{
    public sealed class PowerShell : IDisposable
    {
        private const string Wrapper =
            "try {{ & {{\n{0}\n}} 2>&1 | ForEach-Object {{ if ($_ -is [System.Management.Automation.ErrorRecord]) " +
            "{{ [Console]::Error.WriteLine(\"$_\") }} else {{ \"$_\" }} }} }} catch {{ [Console]::Error.WriteLine(\"$_\") }}";

        private readonly StringBuilder _script = new StringBuilder();
        private Process _process;
        private Task _task;
        private PSInvocationState _state = PSInvocationState.NotStarted;

        private PowerShell() { }

        public static PowerShell Create() => new PowerShell();

        public Runspace Runspace { get; set; }

        public PSDataStreams Streams { get; } = new PSDataStreams();

        public PSInvocationStateInfo InvocationStateInfo => new PSInvocationStateInfo(_state);

        public PowerShell AddScript(string script)
        {
            _script.AppendLine(script);
            return this;
        }

        public IAsyncResult BeginInvoke<TInput, TOutput>(PSDataCollection<TInput> input, PSDataCollection<TOutput> output)
        {
            string encoded = Convert.ToBase64String(Encoding.Unicode.GetBytes(string.Format(Wrapper, _script)));
            _state = PSInvocationState.Running;
            return _task = Task.Run(() =>
            {
                var info = new ProcessStartInfo("pwsh", "-NoProfile -NonInteractive -EncodedCommand " + encoded)
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    StandardOutputEncoding = Encoding.UTF8,
                    StandardErrorEncoding = Encoding.UTF8,
                };
                using (Process process = _process = new Process { StartInfo = info })
                {
                    process.OutputDataReceived += (s, e) => { if (e.Data != null) output.Add((TOutput)(object)new PSObject(e.Data)); };
                    process.ErrorDataReceived += (s, e) => { if (e.Data != null) Streams.Error.Add(new ErrorRecord(e.Data)); };
                    process.Start();
                    process.BeginOutputReadLine();
                    process.BeginErrorReadLine();
                    process.WaitForExit();
                }
                // A script that failed still ends Completed here; the real class reports Failed
                // after a terminating error, while this stub only adds the message to
                // Streams.Error.
                if (_state == PSInvocationState.Running) _state = PSInvocationState.Completed;
            });
        }

        /// <summary>Ends the pwsh process of the running invocation, with the runtime it started, and waits for it.</summary>
        public void Stop()
        {
            if (_state != PSInvocationState.Running) return;
            _state = PSInvocationState.Stopped;
            try
            {
                using (Process children = Process.Start("pkill", "-KILL -P " + _process.Id)) children.WaitForExit();
                _process.Kill();
            }
            catch (InvalidOperationException) { }
            _task.Wait();
        }

        /// <summary>
        /// Only waits for the pwsh task and never throws, whereas the real EndInvoke raises
        /// PipelineStoppedException after Stop and rethrows a terminating error.
        /// </summary>
        public void EndInvoke(IAsyncResult asyncResult)
        {
            ((Task)asyncResult).Wait();
        }

        public void Dispose() { }
    }

    /// <summary>
    /// The real enum also has Stopping, Failed and Disconnected, which this stub never reports.
    /// </summary>
    public enum PSInvocationState { NotStarted, Running, Stopped, Completed }

    public sealed class PSInvocationStateInfo
    {
        internal PSInvocationStateInfo(PSInvocationState state) { State = state; }
        public PSInvocationState State { get; }
    }

    public sealed class PSDataStreams
    {
        public PSDataCollection<ErrorRecord> Error { get; } = new PSDataCollection<ErrorRecord>();
    }

    public class DataAddedEventArgs : EventArgs { }

    public class PSDataCollection<T> : IDisposable
    {
        private readonly List<T> _items = new List<T>();

        public event EventHandler<DataAddedEventArgs> DataAdded;

        public void Add(T item)
        {
            lock (_items) { _items.Add(item); }
            DataAdded?.Invoke(this, new DataAddedEventArgs());
        }

        /// <summary>Returns the records held and removes them.</summary>
        public Collection<T> ReadAll()
        {
            lock (_items)
            {
                var result = new Collection<T>(new List<T>(_items));
                _items.Clear();
                return result;
            }
        }

        public void Dispose() { }
    }

    public class PSObject
    {
        private readonly string _text;
        public PSObject(string text) { _text = text; }
        public override string ToString() => _text;
    }

    public class ErrorRecord
    {
        private readonly string _message;
        public ErrorRecord(string message) { _message = message; }
        public override string ToString() => _message;
    }

    public class RuntimeException : Exception
    {
        public RuntimeException(string message) : base(message) { }
    }
}

namespace System.Management.Automation.Runspaces
{
    public abstract class Runspace { }
}
