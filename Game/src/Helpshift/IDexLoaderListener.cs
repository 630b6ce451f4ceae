/*
 * Callback contract whose single method, onDexLoaded, is called to report that loading has
 * finished.
 */
namespace Helpshift
{
	
	
	public interface IDexLoaderListener
	{
		void onDexLoaded();
	}
}
