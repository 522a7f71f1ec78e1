// Stand-in for the RDE300i device: one protocol state of the simulated device.
namespace DeviceSimulator
{
    abstract class Mode
    {
        protected readonly Device Device;

        protected Mode(Device device)
        {
            Device = device;
        }

        // Takes one received byte; returns the mode that takes the next one.
        public abstract Mode OnByte(byte b);

        // Called about every 50 ms while nothing arrives; returns the mode that goes on.
        public virtual Mode OnIdle()
        {
            return this;
        }
    }
}
