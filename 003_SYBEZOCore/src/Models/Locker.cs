/*
 * A model type with no members; instances carry no data.
 */
namespace SYBEZO.Core.Models
{
    public class Locker
    {
    }
}
