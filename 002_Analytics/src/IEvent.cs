namespace Analytics
{
	/// <summary>
	/// Marks a business event that analytics senders handle.
	/// </summary>
	public interface IEvent
	{
	}
}
