/*
 * Declares a contract exposing one readable and writable version string.
 */
namespace CyneVex.Classes
{
	public interface CheckFirstRun
	{
		string version { get; set;}
	}
}
