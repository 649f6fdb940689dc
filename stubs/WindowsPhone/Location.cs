// Stand-in for the phone's location device (System.Device.Location): the position is the PHONE_LOCATION
// setting ("lat,lon"); without it location services are off.
using System;
using System.Globalization;
using System.Windows.Threading;

namespace System.Device.Location
{
    public enum GeoPositionStatus { Ready, Initializing, NoData, Disabled }

    public class GeoCoordinate
    {
        public GeoCoordinate(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; private set; }
        public double Longitude { get; private set; }
    }

    public class GeoPosition<T>
    {
        public T Location { get; internal set; }
    }

    public class GeoPositionChangedEventArgs<T> : EventArgs
    {
        internal GeoPositionChangedEventArgs(GeoPosition<T> position)
        {
            Position = position;
        }

        public GeoPosition<T> Position { get; private set; }
    }

    public class GeoPositionStatusChangedEventArgs : EventArgs
    {
        internal GeoPositionStatusChangedEventArgs(GeoPositionStatus status)
        {
            Status = status;
        }

        public GeoPositionStatus Status { get; private set; }
    }

    public class GeoCoordinateWatcher : IDisposable
    {
        private readonly string location = Environment.GetEnvironmentVariable("PHONE_LOCATION");
        private bool started;

        public event EventHandler<GeoPositionStatusChangedEventArgs> StatusChanged;
        public event EventHandler<GeoPositionChangedEventArgs<GeoCoordinate>> PositionChanged;

        public GeoPositionStatus Status
        {
            get
            {
                if (string.IsNullOrEmpty(location))
                    return GeoPositionStatus.Disabled;
                return started ? GeoPositionStatus.Ready : GeoPositionStatus.NoData;
            }
        }

        /// <summary>Raises the status, then the position when there is one, through the dispatcher.</summary>
        public void Start()
        {
            started = true;
            // Each Start raises Ready at once and a single position taken from the setting; the
            // phone first reports Initializing and keeps raising positions as the device moves.
            Dispatcher.UI.BeginInvoke(() =>
            {
                if (StatusChanged != null)
                    StatusChanged(this, new GeoPositionStatusChangedEventArgs(Status));
                if (Status != GeoPositionStatus.Ready || PositionChanged == null)
                    return;
                string[] parts = location.Split(',');
                var position = new GeoPosition<GeoCoordinate>();
                position.Location = new GeoCoordinate(double.Parse(parts[0], CultureInfo.InvariantCulture), double.Parse(parts[1], CultureInfo.InvariantCulture));
                PositionChanged(this, new GeoPositionChangedEventArgs<GeoCoordinate>(position));
            });
        }

        public void Stop()
        {
            started = false;
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
