// Stand-in for Windows Phone's Microsoft.Devices.Sensors accelerometer, which MonoGame does not have.
// Only the members Toolkit calls. It answers as a device without an accelerometer: State is NotSupported,
// so Toolkit never subscribes or starts it, and no reading ever arrives.
using System;

namespace Microsoft.Devices.Sensors
{
	public enum SensorState { NotSupported, Ready }

	public class Accelerometer
	{
		public SensorState State { get { return SensorState.NotSupported; } }
		public event EventHandler<AccelerometerReadingEventArgs> ReadingChanged { add { } remove { } }
		public void Start() { }
	}

	public class AccelerometerReadingEventArgs : EventArgs
	{
		public double X, Y, Z;
	}
}
