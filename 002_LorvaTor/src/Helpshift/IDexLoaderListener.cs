/*
 * Listener contract with a single onDexLoaded callback.
 */
namespace Helpshift
{
	public interface IDexLoaderListener
	{
		void onDexLoaded();
	}
}
