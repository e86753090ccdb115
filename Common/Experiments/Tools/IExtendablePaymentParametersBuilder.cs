namespace Common.Experiments.Tools
{
	/// <summary>
	/// Collects the experiment info that goes with a payment.
	/// </summary>
	public interface IExtendablePaymentParametersBuilder
	{
		void AppendExperimentInfo(PaymentExperimentInfo info);
	}
}
