using BeaverCore.Actions;
using BeaverCore.CrossSection;

namespace BeaverCore.Frame
{
    /// <summary>
    /// A timber element with its section, service class, fire exposure in minutes and its points.
    /// </summary>
    [Serializable]
    public class TimberFrame
    {
        public Dictionary<int, TimberFramePoint> TimberPointsMap = new Dictionary<int, TimberFramePoint>();
        public CroSec croSec;
        public string group;
        public int? KarambaElementIndex;
        public int ServiceClass;
        public double FireExposureTime;

        public TimberFrame(List<TimberFramePoint> points, CroSec croSec, int serviceClass, string group, double fireExposureTime = 0)
        {
            for (int i = 0; i < points.Count; i++) TimberPointsMap[i] = points[i];
            this.croSec = croSec; ServiceClass = serviceClass; this.group = group; FireExposureTime = fireExposureTime;
        }

        public override string ToString() => $"TimberFrame {group} ({croSec})";
    }

    /// <summary>
    /// A point of a frame (coordinates in m) with the internal forces of each load case.
    /// </summary>
    [Serializable]
    public class TimberFramePoint
    {
        public double X, Y, Z;
        public List<Force> Forces;

        public TimberFramePoint(double x, double y, double z, List<Force> forces)
        {
            X = x; Y = y; Z = z; Forces = forces;
        }
    }
}
