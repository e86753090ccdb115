/*
 * Same scheme as the one-year click, with unlimited in the Action text.
 */
namespace Analytics.Events.FAC
{
	public class InfinitePackPayPalUnlimitedClickEvent : IEvent
	{
		private readonly string _experimentVariant;

		public string Action => $"pay_selected_unlimited_{_experimentVariant}";
		public string Label { get; }

		public InfinitePackPayPalUnlimitedClickEvent(string experimentVariant)
		{
			_experimentVariant = experimentVariant;
			// Any variant containing fs in any letter case gives PP_classic_FS, and every other
			// variant gives PP.
			Label = _experimentVariant.ToLower().Contains("fs") ? "PP_classic_FS" : "PP";
		}
	}
}
