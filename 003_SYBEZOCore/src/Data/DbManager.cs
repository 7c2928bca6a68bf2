/*
 * Empty IDbManager implementation, exported through MEF as one shared instance.
 */
using System.Composition;
using SYBEZO.Core.Models;

namespace SYBEZO.Core.Data
{
    using Xamarin.Forms;
    using static Helpers.Constants;

    [Export(typeof(IDbManager))]
    [Shared]
    public class DbManager : IDbManager
    {
    }
}
