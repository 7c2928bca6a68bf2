/*
 * Retrieves packages: a paged active list, a single package by string id, an archived search, a
 * package's transaction history and the detail of one transaction. Paging defaults to page 1 with
 * 25 items, and every call takes an isRetry flag that defaults to false.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SYBEZO.Core.Models;

namespace SYBEZO.Core.Interfaces
{
    public interface IPackageService
    {
        Task<IApiResponse<IList<Package>>> GetPackages(int page = 1, int pageSize = 25, bool isRetry = false);
        Task<IApiResponse<Package>> GetPackage(String packageId, bool isRetry = false);
        /// <summary>
        /// The date bounds are nullable while the three status filters are plain booleans; sorting
        /// takes a column name and an integer direction.
        /// </summary>
        Task<IApiResponse<IList<Package>>> GetArchivedPackages(String trackingNumber, String courier, DateTime? fromDateUtc, DateTime? toDateUtc, Boolean isCollected, Boolean isRecovered, Boolean isFlagged, String sortColumn, Int32 sortDirection, int page = 1, int pageSize = 25, bool isRetry = false);
        Task<IApiResponse<IList<PackageTransactionItem>>> GetPackageTransactions(string packageId, bool isRetry = false);
        Task<IApiResponse<ParcelDetailData>> GetPackageDetail(string transactionId, bool isRetry = false);
    }
}
