/*
 * Measures how fast bytes move by timing each transfer between BeginTransfer and EndTransfer and
 * folding each transfer's rate into a running mean. Callers bracket every transfer with that pair.
 * EndTransfer also accumulates the byte total and the time spent on non-empty transfers, and Reset
 * zeroes all of it.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace torneTec.SignalStream.Helper
{
    /// <summary>
    /// This class will monitor the bytes transferred on average per second
    /// </summary>
    internal class ByteFlowMonitor
    {
        private readonly Stopwatch stopWatch = new Stopwatch();
        public ulong TransferredBytes { get; private set; }
        /// <summary>
        /// Reports 0 until the first transfer with a non-zero byte count.
        /// </summary>
        public double AverageBytesPerSecond => averageBytesPerSecond ?? 0;

        private double? averageBytesPerSecond;
        private int numberOfTranfers = 0;

        public double AbsoluteTransferDuration => this.requiredDuration;

        private double requiredDuration = 0;

        public void BeginTransfer()
        {
            stopWatch.Start();
        }

        public void EndTransfer(ulong transferredBytes)
        {
            stopWatch.Stop();
            this.TransferredBytes += transferredBytes;

            //necessary to suppress zero
            var ticks = stopWatch.ElapsedTicks > 0 ? stopWatch.ElapsedTicks : 1;
            // Converts ticks to seconds using the stopwatch's tick frequency.
            var elapsedDuration = (double)ticks / (double)Stopwatch.Frequency;

            UpdateAverage(transferredBytes, elapsedDuration);

            // Clears the elapsed time so that the next BeginTransfer measures only its own
            // transfer.
            stopWatch.Reset();
        }

        public void Reset()
        {
            this.stopWatch.Reset();
            // Leaves the average at 0 with a value present. The next non-empty transfer then takes
            // the running-mean branch with a count of 1, which yields exactly its own rate.
            this.averageBytesPerSecond = 0;
            this.numberOfTranfers = 0;
            this.TransferredBytes = 0;
            this.requiredDuration = 0;
        }

        private void UpdateAverage(ulong transferredBytes, double elapsedDuration)
        {
            if (transferredBytes > 0)
            {
                // Zero-byte transfers add neither time nor a sample to the average.
                requiredDuration += elapsedDuration;
                var currentBps = transferredBytes / elapsedDuration; 
                
                // Incremental mean: a first rate of 1000 B/s sets the average to 1000, and a
                // second of 2000 B/s gives 1000 + (2000 - 1000) / 2 = 1500.
                if (averageBytesPerSecond.HasValue)
                    averageBytesPerSecond = averageBytesPerSecond + ((currentBps - averageBytesPerSecond) / ++numberOfTranfers);
                else
                {
                    averageBytesPerSecond = currentBps;
                    numberOfTranfers = 1;
                }
            }
        }
    }
}
