using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using drabevan.Error;
using Xunit;

// The models keep process-wide state (MailConfModel.Instance, ErrHandle, TimeManager, the settings files).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace drabevan.EventReport.Tests
{
    /// <summary>Keeps what is reported through ErrHandle.</summary>
    public class RecordingErrHandle : ErrHandle
    {
        public List<string> Messages = new List<string>();
        protected override void reportMessage(string message) { Messages.Add(message); }
    }

    /// <summary>The local SMTP server of the README (aiosmtpd) on a free loopback port, keeping mails in a maildir.</summary>
    public sealed class LocalSmtpServer : IDisposable
    {
        public readonly int Port;
        private readonly string dir_ = Path.Combine(Path.GetTempPath(), "er-mail-" + Guid.NewGuid().ToString("N"));
        private readonly Process process_;

        public LocalSmtpServer()
        {
            foreach (string sub in new[] { "new", "cur", "tmp" }) Directory.CreateDirectory(Path.Combine(dir_, sub));
            Port = FreePort();
            process_ = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                "-m aiosmtpd -n -l 127.0.0.1:" + Port + " -c aiosmtpd.handlers.Mailbox " + dir_) { UseShellExecute = false });
            for (int i = 0; i < 100; i++) {
                try { new TcpClient("127.0.0.1", Port).Close(); return; } catch (SocketException) { Thread.Sleep(100); }
            }
            throw new InvalidOperationException("aiosmtpd did not start");
        }

        /// <summary>A loopback port where nothing listens.</summary>
        public static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>Waits for the mails that arrive within the timeout and returns their raw text.</summary>
        public string[] WaitForMails(int count, int timeoutSeconds)
        {
            string[] files = new string[0];
            for (DateTime end = DateTime.Now.AddSeconds(timeoutSeconds); DateTime.Now < end && files.Length < count; Thread.Sleep(200))
                files = Directory.GetFiles(Path.Combine(dir_, "new"));
            return files.Select(File.ReadAllText).ToArray();
        }

        public void Dispose()
        {
            process_.Kill();
            process_.WaitForExit();
            Directory.Delete(dir_, true);
        }
    }
}
