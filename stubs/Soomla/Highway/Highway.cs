// Stand-in for Soomla Highway (cloud service): there is no cloud here, so Initialize does nothing.
namespace Soomla.Highway
{
	public static class SoomlaHighway
	{
		public static void Initialize() { }
	}
}
