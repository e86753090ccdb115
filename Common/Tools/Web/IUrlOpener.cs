using System;

namespace Common.Tools.Web
{
	/// <summary>
	/// Opens a link, usually in the user's browser.
	/// </summary>
	public interface IUrlOpener
	{
		void OpenUrl(Uri uri);
	}
}
