/*
 * Records named events; each call passes one event name as text.
 */
namespace SYBEZO.Core.Interfaces
{
    public interface IMetricsService
    {
        void TrackEvent(string evt);
    }
}
