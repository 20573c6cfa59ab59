namespace RobotSim { static class Program { static void Main() { } } }
