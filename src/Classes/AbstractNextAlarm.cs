/*
 * Declares an empty abstract base type in the Classes namespace.
 */
namespace AlarmClock.Classes
{
	public abstract class AbstractNextAlarm
	{
	}
}
