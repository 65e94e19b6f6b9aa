/*
 * Declares JJFramework.Utility.Timer, a class with no fields or methods.
 */
namespace JJFramework.Utility
{
	public class Timer
	{
	}
}
