namespace Common.Experiments.Tools
{
	/// <summary>
	/// The experiment variant that a product's payment link was made under.
	/// </summary>
	public class PaymentExperimentInfo
	{
		public PaymentExperimentInfo(string productName, string experimentValue)
		{
			ProductName = productName;
			ExperimentValue = experimentValue;
		}

		public string ProductName { get; }

		public string ExperimentValue { get; }
	}
}
