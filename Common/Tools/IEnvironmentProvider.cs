namespace Common.Tools
{
	/// <summary>
	/// Tells which environment the program runs in.
	/// </summary>
	public interface IEnvironmentProvider
	{
		ApplicationEnvironment GetEnvironment();
	}
}
