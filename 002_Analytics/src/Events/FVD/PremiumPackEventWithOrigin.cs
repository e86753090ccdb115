namespace Analytics.Events.FVD
{
	/// <summary>
	/// A premium pack event that knows where in the app it started.
	/// </summary>
	public abstract class PremiumPackEventWithOrigin : IEvent
	{
		public PremiumPackEventOrigin EventOrigin { get; }

		protected PremiumPackEventWithOrigin(PremiumPackEventOrigin eventOrigin)
		{
			EventOrigin = eventOrigin;
		}
	}
}
