/*
 * Each test gets its own RobotSim process and a fresh "T" station whose robot client points at it,
 * with two input pins (3, 4) and two output pins (5, 255). The constructor lowers the global poll
 * interval to 20 so poller passes come quickly, and Dispose puts back the global settings the
 * tests change. Tests set the robot's bytes, pose and remote state through the sim console, then
 * check the station's writes over the sim's TCP protocol. Waits are counted in poller passes,
 * using StatusReadEvent, rather than in time.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using LotusAPI.HW;
using LotusAPI.Robotics;
using LotusAPI.Robotics.Yaskawa;
using WELDEFEN.App.ValleNor;
using Xunit;

namespace WELDEFEN.Tests
{
    public class RobotTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts and kills its own sim on
        /// its own port.
        /// </summary>
        readonly RobotSimProcess _sim = new RobotSimProcess();
        readonly FDSProg _fds = new FDSProg("T");
        /// <summary>
        /// Saved so Dispose can restore the process-wide settings. Without this, later tests would
        /// inherit the 20 ms interval or the input byte 300 set in the poller test.
        /// </summary>
        readonly int _interval = Global.Settings.RobotPollInterval, _inByte = Global.Settings.RobotInputByte;
        /// <summary>
        /// Bumped with Interlocked from the poller's event thread and read with Volatile on the
        /// test thread.
        /// </summary>
        int _passes;

        public RobotTests()
        {
            _sim.PointAt(_fds.Robot);
            // A pin's Index is the value carried in the robot bytes. Byte value 3 selects MODEL_A,
            // 4 selects MODEL_B, and "OK" is written as 5.
            _fds.Pins.Pins.AddRange(new[] { Pin(PinFunc.INPUT, 3, "MODEL_A"), Pin(PinFunc.INPUT, 4, "MODEL_B"), Pin(PinFunc.OUTPUT, 5, "OK"), Pin(PinFunc.OUTPUT, 255, "CHECK") });
            Global.Settings.RobotPollInterval.Value = 20;
        }

        public void Dispose()
        {
            _fds.InputPoller.Stop();
            _fds.Robot.Disconnect();
            Global.Settings.RobotPollInterval.Value = _interval;
            Global.Settings.RobotInputByte.Value = _inByte;
            _sim.Dispose();
        }

        static PinInfo Pin(PinFunc f, int i, string name) => new PinInfo { Func = f, Index = i, Name = name };

        static void WaitFor(Func<bool> cond)
        {
            var end = DateTime.Now.AddSeconds(10);
            // Asserting inside the loop makes a condition that never comes true fail after 10 s
            // instead of hanging the run.
            while (!cond()) { Assert.True(DateTime.Now < end, "timed out"); Thread.Sleep(10); }
        }

        /// <summary>
        /// The target is counted from the current pass, so with 6 passes done, WaitPasses(8)
        /// returns once the count reaches 14.
        /// </summary>
        void WaitPasses(int n) { int target = Volatile.Read(ref _passes) + n; WaitFor(() => Volatile.Read(ref _passes) >= target); }

        [Fact]
        public void SendSignalWritesPinIndexToOutputByte()
        {
            int outByte = Global.Settings.RobotOutputByte;
            _fds.InitRobot();
            // Preloading 9 shows that the unknown name "NOPE" leaves the byte alone, while "OK"
            // then writes its pin index 5.
            _sim.Send($"B {outByte} 9");
            _fds.SendSignal("NOPE");
            Assert.Equal(9, _sim.GetByte(outByte));
            _fds.SendSignal("OK");
            Assert.Equal(5, _sim.GetByte(outByte));
        }

        [Fact]
        public void PollerRaisesSignalsOnChangeOnlyAndBeatsCheckByte()
        {
            int inByte = Global.Settings.RobotInputByte, checkByte = Global.Settings.RobotCheckByte;
            ConcurrentQueue<string> ins = new ConcurrentQueue<string>(), outs = new ConcurrentQueue<string>(), checks = new ConcurrentQueue<string>();
            RobotPoseEx pose = null;
            var p = _fds.InputPoller;
            p.StatusReadEvent += s => Interlocked.Increment(ref _passes);
            p.CurrentPoseReadEvent += x => pose = x;
            p.InputSignalReceivedEvent += pin => ins.Enqueue(pin?.Name);
            p.OutputSignalChangedEvent += pin => outs.Enqueue(pin?.Name);
            // Pass number and the check byte the robot holds right after the flip.
            p.OutputCheckSignalChangedEvent += pin => checks.Enqueue($"{pin.Name}@{_passes}={_sim.GetByte(checkByte)}");

            // Byte 3 and a pose with Z 3.5 are in place before polling starts, so the first passes
            // report MODEL_A and that pose.
            _sim.Send($"B {inByte} 3");
            _sim.Send("P 1 2 3.5 4 5 6");
            _fds.InitRobot();
            _fds.SetupInputPoller();
            // A second start while it runs adds no second loop.
            p.Start();
            WaitPasses(8);
            _fds.SendSignal("OK");
            WaitPasses(8);
            Assert.Equal(new[] { "MODEL_A" }, ins.ToArray());
            Assert.Equal(new[] { null, "OK" }, outs.ToArray());
            // Each entry records the pass count and the robot's check byte at the flip: here the
            // byte turns 1 at pass 6 and 0 at pass 12.
            Assert.Equal(new[] { "CHECK@6=1", "CHECK@12=0" }, checks.Take(2).ToArray());
            Assert.Equal(3.5, pose.Pose.Z);

            // Remote off: nothing is read or flipped until it is back on.
            _sim.Send("R 0");
            WaitPasses(2);
            // The beats seen so far; while remote is off this count must not grow.
            int beats = checks.Count;
            _sim.Send($"B {inByte} 4");
            WaitPasses(14);
            Assert.Equal(new[] { "MODEL_A" }, ins.ToArray());
            Assert.Equal(beats, checks.Count);
            _sim.Send("R 1");
            WaitPasses(3);
            Assert.Equal(new[] { "MODEL_A", "MODEL_B" }, ins.ToArray());

            // Without an output pin 255 the check byte is left alone.
            p.Stop();
            _fds.Pins.Pins.RemoveAll(x => x.Index == 255);
            beats = checks.Count;
            byte check = _sim.GetByte(checkByte);
            _fds.SetupInputPoller();
            WaitPasses(14);
            Assert.Equal(beats, checks.Count);
            Assert.Equal(check, _sim.GetByte(checkByte));

            // A failing read (the robot has no byte 300) still waits out the interval.
            Global.Settings.RobotInputByte.Value = 300;
            WaitPasses(1);
            int passes = Volatile.Read(ref _passes);
            Thread.Sleep(400);
            // At a 20 ms interval, 400 ms gives about 20 passes. The lower bound shows the loop
            // survives the failing read, and the upper bound of 40 catches a loop that retries
            // without waiting.
            Assert.InRange(Volatile.Read(ref _passes) - passes, 1, 40);
        }
    }
}
