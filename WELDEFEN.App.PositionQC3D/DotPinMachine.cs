/*
 * Drives a device over a serial port. The settings hold the port name and baud rate, and a change
 * to either reopens the port through Connect. SendData writes one command per call, ending it with
 * a carriage return. Connect and Disconnect raise the connected and disconnected events around a
 * single SerialPort that is created once and reused across reconnects.
 */
using System;
using System.IO.Ports;
using LotusAPI;
using LotusAPI.Net;

namespace WELDEFEN.App
{
    namespace PositionQC3D {
        public class DotPinMachine {

            public event ConnectionStateChangedEventHandler ConnectedEvent;
            public event ConnectionStateChangedEventHandler DisconnectedEvent;

            public delegate void ConnectionStateChangedEventHandler();
            
            public MySetting Setting = new MySetting();

            public class MySetting : Settings.SettingObject {
                public Settings.Property_<string> PortName { get; } = new Settings.Property_<string>("COM1", "GENERAL");
                public Settings.Property_<int> BaudRate { get; } = new Settings.Property_<int>(9600, "GENERAL");
                public Settings.Property_<bool> Debug { get; } = new Settings.Property_<bool>(false, "GENERAL", true);
            }

            SerialPort _port = new SerialPort();

            public DotPinMachine() {
                // Because of this subscription, any later change to PortName or BaudRate
                // reconnects at once, even if Connect was never called.
                Setting.PropertyChangedEvent += Settings_PropertyChangedEvent;
            }

            public void AssertConnected() {
                if (!IsConnected) {
                    throw new Exception("Machine not connected!");
                }
            }

            public void SendData(string data) {
                try {
                    // An empty string returns before the connection check, so it never throws.
                    if (data == "") { return; }
                    AssertConnected();

                    Logger.Info($"Sending data: '{data}'...");

                    var builder = new PacketBuilder();
                    builder.AppendString(data);
                    // Each command ends with a carriage return (0x0D), so "ABC" goes out as four
                    // bytes.
                    builder.AppendByte(0x0D);

                    // Write errors, including an unconnected port, are logged and passed on to the
                    // caller.
                    _port.Write(builder.Buffer.ToArray(), 0, builder.Buffer.Count);
                } catch (Exception e) { Logger.Error(e.Message); throw; }
            }

            /// <summary>
            /// Other properties, such as Debug, do not trigger a reconnect. Connect logs its own
            /// failures, so a failed reconnect never reaches the code that changed the setting.
            /// </summary>
            void Settings_PropertyChangedEvent(object sender, Settings.Property e) {
                try {
                    if (e.Name == Setting.PortName.Name || e.Name == Setting.BaudRate.Name) {
                        Connect();
                    }
                }
                catch (Exception x) { Logger.Error(x.Message); }
            }

            public bool IsConnected { get { return _port.IsOpen; } }

            /// <summary>
            /// It always closes the port first, so calling it while connected reopens the port with
            /// the current settings. It logs any failure and returns false, and it raises
            /// ConnectedEvent only when the port actually opened.
            /// </summary>
            public bool Connect() {
                try {
                    Disconnect();

                    _port.PortName = Setting.PortName;
                    _port.BaudRate = Setting.BaudRate;
                    Logger.Info($"Connecting to dot pin machine [{_port.PortName}@{_port.BaudRate}] ...");

                    _port.Open();

                    if (IsConnected) {
                        if (ConnectedEvent != null) { ConnectedEvent(); }
                    }

                    return IsConnected;
                } catch (Exception e) { Logger.Error(e.Message); }

                return false;
            }

            public void Disconnect() {
                if (_port.IsOpen) { _port.Close(); }
                // DisconnectedEvent fires on every call, even when the port was already closed, so
                // each Connect attempt raises it first.
                if (DisconnectedEvent != null) { DisconnectedEvent(); }
            }
        }
    }
}
