// Stand-in for the vendor's LotusAPI.Robotics: poses and the Yaskawa robot client, which talks over
// TCP to stubs/RobotSim (a console stand-in of the robot controller).
using System;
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

    public class YaskawaRobotClient
    {
        public YaskawaRobotClient(string name) => throw new NotImplementedException();
        public SettingObject Setting { get; }
        public bool IsConnected { get; }
        public bool Connect() => throw new NotImplementedException();
        public void Disconnect() => throw new NotImplementedException();
        public object GetStatus() => throw new NotImplementedException();
        public RobotPoseEx GetCurrentPose() => throw new NotImplementedException();
        public byte GetByteValue(int index) => throw new NotImplementedException();
        public void SetByteValue(int index, byte value) => throw new NotImplementedException();
    }
}
