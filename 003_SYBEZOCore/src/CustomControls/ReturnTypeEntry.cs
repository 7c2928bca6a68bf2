/*
 * An Entry subclass adding no members; it behaves as Entry.
 */
using Xamarin.Forms;

namespace SYBEZO.Core.CustomControls
{
    public class ReturnTypeEntry : Entry
    {
    }
}
