namespace Common.Tools
{
	/// <summary>
	/// Registry hives that Regedit opens.
	/// </summary>
	public enum Hive
	{
		CurrentUser
	}
}
