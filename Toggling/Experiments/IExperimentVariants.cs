using System.Collections.Generic;

namespace Toggling.Experiments
{
	/// <summary>
	/// The variants an experiment can give.
	/// </summary>
	public interface IExperimentVariants<TVariant>
	{
		IReadOnlyList<TVariant> Variants { get; }
	}
}
