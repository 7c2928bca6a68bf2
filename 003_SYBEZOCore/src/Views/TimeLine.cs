/*
 * Plain data holder with three string fields: time, line and detail.
 */
namespace SYBEZO.Core.Views
{
	public class TimeLine
	{
		public string Time { get; set; }

		public string Line { get; set; }

		public string Detail { get; set; }

		public TimeLine()
		{
		}
	}
}
