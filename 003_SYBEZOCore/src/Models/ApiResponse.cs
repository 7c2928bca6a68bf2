/*
 * Holds one HTTP call's status code, paging counts, payload, success flag and error text.
 */
using System.Net;
using SYBEZO.Core.Interfaces;
namespace SYBEZO.Core.Models
{
    public class ApiResponse<T> : IApiResponse<T>
    {
        /// <summary>
        /// The defaults describe a failed, empty result of one page, so callers set only what they
        /// learn.
        /// </summary>
        public ApiResponse()
        {
            Data = default(T);
            TotalCount = 0;
            TotalPages = 1;
            Success = false;
            Error = string.Empty;
        }
        public HttpStatusCode StatusCode { get; set; }
        public int TotalCount { get; set; }
        public int TotalPages { get; set; }
        public T Data { get; set; }
        public bool Success { get; set; }
        public string Error { get; set; }
    }
}
