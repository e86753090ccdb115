namespace Analytics.Events.FVC
{
	/// <summary>
	/// A click that tells whether it came from the custom watermark.
	/// </summary>
	public abstract class CustomWatermarkTaggedEvent : IEvent
	{
		public bool IsCustomWatermark { get; }

		protected CustomWatermarkTaggedEvent(bool isCustomWatermark)
		{
			IsCustomWatermark = isCustomWatermark;
		}
	}
}
