namespace ER.Shared.Settings.Scheduler
{
	/// <summary>
	/// Description of one kind of rule schedule.
	/// </summary>
	public interface IScheduleDesc
	{
	}
}
