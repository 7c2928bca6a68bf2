using System.Net;

namespace SYBEZO.Core.Interfaces
{
    /// <summary>
    /// The read side of a service result: the HTTP status, the data and the paging figures.
    /// </summary>
    public interface IApiResponse<T>
    {
        HttpStatusCode StatusCode { get; }
        int TotalCount { get; }
        int TotalPages { get; }
        T Data { get; }
        bool Success { get; }
    }
}
