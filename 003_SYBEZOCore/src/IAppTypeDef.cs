/*
 * Lets an implementer carry an AppType that can be read and written.
 */
namespace SYBEZO.Core
{
    public interface IAppTypeDef
    {
        AppType AppType { get; set; }
    }
}
