/*
 * Contract for receiving app focus, pause and quit calls; the focus and pause calls each pass a
 * bool.
 */
namespace EasyMobile.Internal
{
	public interface IAppLifecycleHandler
	{
		void OnApplicationFocus(bool isFocus);

		void OnApplicationPause(bool isPaused);

		void OnApplicationQuit();
	}
}
