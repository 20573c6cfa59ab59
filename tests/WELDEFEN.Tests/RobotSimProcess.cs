using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using LotusAPI.Robotics;
using LotusAPI.Robotics.Yaskawa;

namespace WELDEFEN.Tests
{
    /// <summary>
    /// Runs stubs/RobotSim (RobotSim.exe beside the test assembly) under mono on a free port of
    /// 127.0.0.1 and kills it on Dispose. The constructor returns once the sim listens.
    /// PointAt(client): points a YaskawaRobotClient's Setting (IP, Port) at the sim.
    /// Send(line): types a console line ("B &lt;i&gt; &lt;v&gt;", "R [0|1]", "P x y z rx ry rz") and returns
    /// the sim's answer (after the "> ") once applied.
    /// GetByte(i) / GetPosition(i): read byte / position variable i through the TCP protocol.
    /// Lines: everything the sim printed so far (client writes look like "B[1] = 5 (127.0.0.1:port)").
    /// FreePort(): a port nobody listens on.
    /// </summary>
    public sealed class RobotSimProcess : IDisposable
    {
        readonly Process _p;
        readonly BlockingCollection<string> _answers = new BlockingCollection<string>();
        readonly List<string> _lines = new List<string>();
        TcpClient _tcp;
        StreamReader _in; StreamWriter _out;

        public int Port { get; } = FreePort();

        public RobotSimProcess()
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RobotSim.exe");
            _p = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" {Port}") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            _p.OutputDataReceived += (s, e) =>
            {
                if (e.Data == null) return;
                lock (_lines) _lines.Add(e.Data);
                if (e.Data.StartsWith("> ") || e.Data.StartsWith("RobotSim listening")) _answers.Add(e.Data);
            };
            _p.BeginOutputReadLine();
            if (!_answers.TryTake(out _, 10000)) { Dispose(); throw new Exception("RobotSim did not start."); }
        }

        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            try { return ((IPEndPoint)l.LocalEndpoint).Port; } finally { l.Stop(); }
        }

        public string[] Lines { get { lock (_lines) return _lines.ToArray(); } }

        public void PointAt(YaskawaRobotClient robot)
        {
            var s = (YaskawaSetting)robot.Setting;
            s.IP.Value = "127.0.0.1";
            s.Port.Value = Port;
        }

        public string Send(string line)
        {
            _p.StandardInput.WriteLine(line); _p.StandardInput.Flush();
            if (!_answers.TryTake(out var answer, 5000)) throw new Exception($"RobotSim did not answer '{line}'.");
            return answer.Substring(2);
        }

        public byte GetByte(int index) => byte.Parse(Ask($"GETB {index}"));

        public RobotPose GetPosition(int index)
        {
            var v = Ask($"GETP {index}").Split(' ').Select(x => double.Parse(x, CultureInfo.InvariantCulture)).ToArray();
            return new RobotPose { X = v[0], Y = v[1], Z = v[2], Rx = v[3], Ry = v[4], Rz = v[5] };
        }

        string Ask(string request)
        {
            lock (_answers)
            {
                if (_tcp == null)
                {
                    _tcp = new TcpClient("127.0.0.1", Port);
                    _in = new StreamReader(_tcp.GetStream());
                    _out = new StreamWriter(_tcp.GetStream()) { AutoFlush = true, NewLine = "\n" };
                }
                _out.WriteLine(request);
                var reply = _in.ReadLine();
                if (reply == null || !reply.StartsWith("OK ")) throw new Exception($"RobotSim: {request} -> {reply}");
                return reply.Substring(3);
            }
        }

        public void Dispose()
        {
            _tcp?.Close();
            try { _p.Kill(); _p.WaitForExit(5000); } catch (Exception) { } // already gone
            _p.Dispose();
        }
    }
}
