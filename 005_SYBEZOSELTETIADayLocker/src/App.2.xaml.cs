using SYBEZO.Core;

namespace SYBEZO.SELTETIA.DayLocker
{
    public partial class App : AppBase
    {
    }
}
