namespace Common.Tools
{
	/// <summary>
	/// Production is the live environment; any other uses the staging servers.
	/// </summary>
	public enum ApplicationEnvironment
	{
		Production,
		Staging
	}
}
