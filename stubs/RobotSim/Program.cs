// Stand-in for the Yaskawa robot controller: a console program that keeps byte variables, position
// variables, a status (command remote) and the current pose, serves them to the robot client
// (LotusAPI.Robotics.Yaskawa.YaskawaRobotClient) over TCP on 127.0.0.1:<port>, and lets an operator
// drive them from its console. Usage: RobotSim <port>
//
// Requests, one line each, answered by one line "OK[ values]" or "ERR <message>"; numbers use the
// invariant culture, indices of bytes and positions are 0..255, a pose is "x y z rx ry rz":
//   STATUS -> OK <remote 0|1>     POSE -> OK <pose>
//   GETB <i> -> OK <value>        SETB <i> <value> -> OK
//   GETP <i> -> OK <pose>         SETP <i> <pose> -> OK
// Console lines: "B <i> <value>" sets a byte, "R [0|1]" toggles (or sets) command remote,
// "P <pose>" sets the current pose; each is answered by a line starting with "> ".
// Every change a client makes is printed.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace RobotSim
{
    static class Program
    {
        static readonly object _lock = new object();
        static readonly byte[] _bytes = new byte[256];
        static readonly double[][] _positions = new double[256][];
        static double[] _pose = new double[6];
        static bool _remote = true;

        static void Main(string[] args)
        {
            int port = 0;
            if (args.Length != 1 || !int.TryParse(args[0], out port)) { Console.WriteLine("usage: RobotSim <port>"); return; }
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Print($"RobotSim listening on 127.0.0.1:{port}");
            new Thread(() => { while (true) { var c = listener.AcceptTcpClient(); new Thread(() => Serve(c)) { IsBackground = true }.Start(); } }) { IsBackground = true }.Start();
            string line;
            while ((line = Console.ReadLine()) != null) Print("> " + Operate(line));
            Thread.Sleep(Timeout.Infinite); // console closed: keep serving clients
        }

        static void Print(string s) { lock (_lock) { Console.WriteLine(s); Console.Out.Flush(); } }

        static void Serve(TcpClient c)
        {
            string who = c.Client.RemoteEndPoint.ToString();
            Print(who + " connected");
            try
            {
                using (c)
                {
                    var r = new StreamReader(c.GetStream(), Encoding.ASCII);
                    var w = new StreamWriter(c.GetStream(), Encoding.ASCII) { AutoFlush = true, NewLine = "\n" };
                    string line;
                    while ((line = r.ReadLine()) != null)
                    {
                        string reply;
                        try { reply = "OK" + Handle(line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries), who); }
                        catch (Exception ex) { reply = "ERR " + ex.Message; }
                        w.WriteLine(reply);
                    }
                }
            }
            catch (Exception) { }
            Print(who + " disconnected");
        }

        static string Handle(string[] a, string who)
        {
            lock (_lock)
            {
                switch (a.FirstOrDefault()?.ToUpperInvariant())
                {
                    case "STATUS": Need(a, 0); return _remote ? " 1" : " 0";
                    case "POSE": Need(a, 0); return " " + Fmt(_pose);
                    case "GETB": Need(a, 1); return " " + _bytes[Index(a[1])];
                    case "GETP": Need(a, 1); return " " + Fmt(_positions[Index(a[1])] ?? new double[6]);
                    case "SETB":
                        {
                            Need(a, 2); int i = Index(a[1]);
                            _bytes[i] = byte.Parse(a[2], CultureInfo.InvariantCulture);
                            Print($"B[{i}] = {_bytes[i]} ({who})");
                            return "";
                        }
                    case "SETP":
                        {
                            Need(a, 7); int i = Index(a[1]);
                            _positions[i] = Pose(a, 2);
                            Print($"P[{i}] = {Fmt(_positions[i])} ({who})");
                            return "";
                        }
                    default: throw new Exception("unknown request " + string.Join(" ", a));
                }
            }
        }

        static string Operate(string line)
        {
            var a = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                lock (_lock)
                {
                    switch (a.FirstOrDefault()?.ToUpperInvariant())
                    {
                        case "B": Need(a, 2); int i = Index(a[1]); _bytes[i] = byte.Parse(a[2], CultureInfo.InvariantCulture); return $"B[{i}] = {_bytes[i]}";
                        case "R": _remote = a.Length == 1 ? !_remote : a[1] != "0"; return "remote " + (_remote ? "on" : "off");
                        case "P": Need(a, 6); _pose = Pose(a, 1); return "pose " + Fmt(_pose);
                        default: throw new Exception("commands: B <index> <value> | R [0|1] | P <x> <y> <z> <rx> <ry> <rz>");
                    }
                }
            }
            catch (Exception ex) { return "error: " + ex.Message; }
        }

        static void Need(string[] a, int n) { if (a.Length != n + 1) throw new Exception($"{a[0]} takes {n} argument(s)"); }

        static int Index(string s)
        {
            int i = int.Parse(s, CultureInfo.InvariantCulture);
            if (i < 0 || i > 255) throw new Exception($"index {i} out of 0..255");
            return i;
        }

        static double[] Pose(string[] a, int from) => a.Skip(from).Select(x => double.Parse(x, CultureInfo.InvariantCulture)).ToArray();
        static string Fmt(double[] v) => string.Join(" ", v.Select(x => x.ToString("R", CultureInfo.InvariantCulture)));
    }
}
