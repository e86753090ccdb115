/*
 * Click event whose Action embeds the variant and whose Label depends on whether the variant
 * mentions fs.
 */
namespace Analytics.Events.FAC
{
	public class InfinitePackPayPalOneYearClickEvent : IEvent
	{
	    private readonly string _experimentVariant;

	    public string Action => $"pay_selected_one_year_{_experimentVariant}";
	    public string Label { get; }

	    public InfinitePackPayPalOneYearClickEvent(string experimentVariant)
		{
		    _experimentVariant = experimentVariant;
		    // Case-insensitive: a variant of A_FS lowers to a_fs, contains fs and gives
		    // PP_classic_FS. A null variant throws.
		    Label = _experimentVariant.ToLower().Contains("fs") ? "PP_classic_FS" : "PP";
		}
	}
}
