// Stand-in for the vendor's LotusAPI.Robotics: poses and the Yaskawa robot client, which talks over
// TCP to stubs/RobotSim (a console stand-in of the robot controller; its Program.cs defines the line
// protocol).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using LotusAPI.Settings;

namespace LotusAPI.Robotics
{
    public class RobotPose
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public double Rx { get; set; }
        public double Ry { get; set; }
        public double Rz { get; set; }
        public override string ToString() => $"{X:0.000}, {Y:0.000}, {Z:0.000}, {Rx:0.000}, {Ry:0.000}, {Rz:0.000}";
    }

    public class RobotPoseEx
    {
        public RobotPose Pose { get; set; } = new RobotPose();
    }
}

namespace LotusAPI.Robotics.Yaskawa
{
    public class YaskawaStatus
    {
        public bool CommandRemote { get; set; }
    }

    /// <summary>Where the robot controller is; kept in robot.json.</summary>
    public class YaskawaSetting : SettingObject
    {
        public Property_<string> IP { get; } = new Property_<string>("127.0.0.1", WriteProtectionType.None, "IP", "Address of the robot controller", "CONNECTION", true, false);
        public Property_<int> Port { get; } = new Property_<int>(10100, WriteProtectionType.None, "Port", "TCP port of the robot controller", "CONNECTION", true, false);
        public Property_<int> Timeout { get; } = new Property_<int>(2000, WriteProtectionType.None, "Timeout (ms)", "Connect and reply timeout", "CONNECTION", true, false);
    }

    /// <summary>
    /// One TCP connection to the controller; each request is a line answered by a line. Requests from
    /// several threads are serialized. A broken connection closes the client and throws.
    /// </summary>
    public class YaskawaRobotClient
    {
        readonly string _name;
        readonly object _lock = new object();
        volatile TcpClient _tcp;
        StreamReader _in;
        StreamWriter _out;

        public YaskawaRobotClient(string name) { _name = name; }
        public SettingObject Setting { get; } = new YaskawaSetting();
        YaskawaSetting S => (YaskawaSetting)Setting;
        public bool IsConnected => _tcp != null;

        /// <summary>Closes any old connection first; false (and a logged error) when the controller can't be reached.</summary>
        public bool Connect()
        {
            lock (_lock)
            {
                Close();
                string ep = $"{S.IP.Value}:{S.Port.Value}";
                var tcp = new TcpClient();
                try
                {
                    if (!tcp.ConnectAsync(S.IP, S.Port).Wait(S.Timeout)) throw new TimeoutException("timed out");
                    tcp.ReceiveTimeout = tcp.SendTimeout = S.Timeout;
                    _in = new StreamReader(tcp.GetStream(), Encoding.ASCII);
                    _out = new StreamWriter(tcp.GetStream(), Encoding.ASCII) { AutoFlush = true, NewLine = "\n" };
                    _tcp = tcp;
                    Logger.Info($"[{_name}] Connected to {ep}.");
                    return true;
                }
                catch (Exception ex)
                {
                    tcp.Close();
                    Logger.Error($"[{_name}] Failed to connect to {ep}: {(ex is AggregateException ? ex.InnerException : ex).Message}");
                    return false;
                }
            }
        }

        public void Disconnect() { lock (_lock) Close(); }

        void Close()
        {
            _tcp?.Close();
            _tcp = null;
        }

        string Request(string line)
        {
            lock (_lock)
            {
                if (_tcp == null) throw new Exception($"[{_name}] Robot not connected.");
                string reply;
                try
                {
                    _out.WriteLine(line);
                    reply = _in.ReadLine() ?? throw new IOException("closed by the controller");
                }
                catch (Exception ex)
                {
                    Close();
                    throw new Exception($"[{_name}] Connection lost: {ex.Message}");
                }
                if (!reply.StartsWith("OK")) throw new Exception($"[{_name}] {line}: {reply}");
                return reply.Substring(2).Trim();
            }
        }

        public object GetStatus() => new YaskawaStatus { CommandRemote = Request("STATUS") == "1" };

        public RobotPoseEx GetCurrentPose()
        {
            var v = Request("POSE").Split(' ').Select(x => double.Parse(x, CultureInfo.InvariantCulture)).ToArray();
            return new RobotPoseEx { Pose = new RobotPose { X = v[0], Y = v[1], Z = v[2], Rx = v[3], Ry = v[4], Rz = v[5] } };
        }

        public byte GetByteValue(int index) => byte.Parse(Request($"GETB {index}"), CultureInfo.InvariantCulture);
        public void SetByteValue(int index, byte value) => Request($"SETB {index} {value}");

        /// <summary>Writes position variable P[index].</summary>
        public void SetPositionValue(int index, RobotPose p)
            => Request(FormattableString.Invariant($"SETP {index} {p.X:R} {p.Y:R} {p.Z:R} {p.Rx:R} {p.Ry:R} {p.Rz:R}"));
    }
}
