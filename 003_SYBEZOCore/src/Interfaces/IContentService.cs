/*
 * Fetches content as strings wrapped in IApiResponse, either by ContentType or from a given URL.
 */
using System;
using System.Threading.Tasks;

namespace SYBEZO.Core.Interfaces
{
    public interface IContentService
    {
        Task<IApiResponse<String>> GetContent(ContentType type, bool isRetry = false);
        Task<IApiResponse<string>> GetUrlContent(string url);

    }
}
