/*
 * Declares Class1, which has only an empty public parameterless constructor.
 */
namespace SYBEZO.Core.SELTETIA
{
    public class Class1
    {
        public Class1()
        {
        }
    }
}
