/*
 * RobotInputScanner polls a Yaskawa robot on a background task. Each cycle that is not paused
 * reads the status and current pose and raises events for both. In remote command mode it also
 * reads the input and output bytes, raising events only when a value changes and mapping the value
 * to a pin through Pins. Every sixth remote cycle it toggles the check byte, if a pin is mapped to
 * output value 255. Start needs a connected robot; Stop sets a flag and blocks until the loop has
 * ended, and all events are raised on the polling thread.
 */
using System;
using System.Threading.Tasks;
using LotusAPI;
using LotusAPI.Robotics.Yaskawa;
using LotusAPI.HW;
using LotusAPI.Robotics;

namespace WELDEFEN.App.ValleNor
{
    public class RobotInputScanner
    {
        public delegate void InputSignalReceivedEventHandler(PinInfo pin);
        public event InputSignalReceivedEventHandler InputSignalReceivedEvent = null;

        public delegate void OutputSignalChangedEventHandler(PinInfo pin);
        public event OutputSignalChangedEventHandler OutputSignalChangedEvent = null;

        public delegate void OutputCheckSignalChangedEventHandler(PinInfo pin);
        public event OutputCheckSignalChangedEventHandler OutputCheckSignalChangedEvent = null;

        public delegate void StatusReadEventHandler(YaskawaStatus status);
        public event StatusReadEventHandler StatusReadEvent = null;

        public delegate void CurrentPoseReadEventHandler(RobotPoseEx crrpose);
        public event CurrentPoseReadEventHandler CurrentPoseReadEvent = null;

        public string Name { get; set; } = "RobotInputScanner";

        public PinMap Pins { get; set;} = new PinMap();

        public YaskawaRobotClient Robot { get; set; } = null;

        /// <summary>
        /// True from Start until the polling loop exits; Stop waits on it.
        /// </summary>
        private ThreadSafeFlag _started = new ThreadSafeFlag(false);
        public ThreadSafeFlag Paused { get; } = new ThreadSafeFlag(false);
        private ThreadSafeFlag _shouldStop = new ThreadSafeFlag(false);
        /// <summary>
        /// Poll interval in milliseconds, passed to Task.Delay each cycle.
        /// </summary>
        public ThreadSafeFlag PollInterval { get; } = new ThreadSafeFlag(200);

        public Task pollTask = null;

        /// <summary>
        /// Starting at 255 makes the first read raise an event for any other value; a real first
        /// value of 255 raises nothing.
        /// </summary>
        byte _crrInputvalue = 255;
        byte _crrOutputvalue = 255;
        public RobotInputScanner()
        {

        }

        public void Start()
        {
            // A second Start while running only logs and returns.
            if (_started)
            {
                Logger.Info("[" + Name + "] started.");
                return;
            }
            if (Robot == null) throw new Exception("[" + Name + "] Robot not set!");
            if (!Robot.IsConnected) throw new Exception("[" + Name + "] Robot not conected.");
            // The flags are reset before launching, so an earlier Stop or Pause does not end or
            // freeze the new loop.
            _shouldStop.Set(false);
            Paused.Set(false);
            pollTask = Task.Run(async () =>
              {
                  int check_div = 0;
                  while (true)
                  {
                      try
                      {
                          // The delay starts at the beginning of the cycle, so the period counts
                          // from cycle start: 50 ms of reads with a 200 ms interval still gives
                          // about 200 ms cycles, and reads longer than the interval start the next
                          // cycle at once.
                          Task delay = Task.Delay(PollInterval);
                          if (_shouldStop)
                          {
                              break;
                          }
                          if (!Paused)
                          {
                              var status = Robot.GetStatus() as YaskawaStatus;
                              StatusReadEvent?.Invoke(status);
                              CurrentPoseReadEvent?.Invoke(Robot.GetCurrentPose());
                              // Outside remote mode only status and pose are reported and the
                              // check divider does not advance.
                              if (status.CommandRemote)
                              {
                                  byte in_value = Robot.GetByteValue(Global.Settings.RobotInputByte);
                                  if (in_value != _crrInputvalue)
                                  {
                                      _crrInputvalue = in_value;
                                      InputSignalReceivedEvent?.Invoke(Pins[PinFunc.INPUT, in_value]);
                                  }
                                  byte out_value = Robot.GetByteValue(Global.Settings.RobotOutputByte);
                                  if (out_value != _crrOutputvalue)
                                  {
                                      _crrOutputvalue = out_value;
                                      OutputSignalChangedEvent?.Invoke(Pins[PinFunc.OUTPUT, out_value]);
                                  }
                                  // Counts only remote cycles, so with a 200 ms interval the check
                                  // byte flips about every 1.2 s.
                                  if (++check_div >= 6)
                                  {
                                      check_div = 0;
                                      var check_pin = Pins[PinFunc.OUTPUT, 255];
                                      if(check_pin != null)
                                      {
                                          byte check_byte = Robot.GetByteValue(Global.Settings.RobotCheckByte);
                                          // Toggles the check byte: 1 becomes 0, any other value
                                          // becomes 1.
                                          Robot.SetByteValue(Global.Settings.RobotCheckByte, (byte)(check_byte == 1 ? 0 : 1));
                                          OutputCheckSignalChangedEvent?.Invoke(Pins[PinFunc.OUTPUT, 255]);
                                      }
                                  }
                              }

                          }
                          await delay;
                      }
                      catch (Exception ex_)
                      {
                          // After an error the loop waits a full interval before retrying, so a
                          // failing robot is not polled in a tight loop.
                          Logger.Error(ex_.Message);
                          await Task.Delay(PollInterval);
                      }
                  }
                  _started.Set(false);
              });
            _started.Set(true);


        }
        public void Pause() => Paused.Set(true);
        public void Resume() => Paused.Set(false);
        public void Stop()
        {

            Logger.Debug("Stopping robot input poller...");
            _shouldStop.Set(true);
            // Blocks the caller until the loop has ended; if Start was never called, _started is
            // false and pollTask is null, so this returns at once.
            while (_started)
            {
                System.Threading.Thread.Sleep(50);
            }
            pollTask?.Wait();
            Logger.Debug("OK");
        }
    }
}
