/*
 * Contract for components that must act when the application shuts down.
 */
namespace Analytics.Google
{
	public interface IApplicationShutdownHandler
	{
		void HandleApplicationShutdown();
	}
}
