using System;

namespace Common.Tools
{
	/// <summary>
	/// Runs an action where the program wants it run, e.g. on the UI thread.
	/// </summary>
	public interface IExecutor
	{
		void Execute(Action action);
	}
}
