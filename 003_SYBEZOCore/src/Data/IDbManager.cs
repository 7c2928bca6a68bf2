/*
 * A marker interface with no members; nothing is called through it.
 */
namespace SYBEZO.Core.Data
{
    public interface IDbManager
    {
    }
}
