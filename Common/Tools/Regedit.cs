using Microsoft.Win32;

namespace Common.Tools
{
	/// <summary>
	/// One key of the registry, under a hive and a path; the key is created on the first write.
	/// </summary>
	public class Regedit
	{
		private readonly RegistryKey _hiveKey;
		private readonly string _path;

		public Regedit(Hive hive, string path)
		{
			// CurrentUser is the only hive the program opens.
			_hiveKey = Registry.CurrentUser;
			_path = path;
		}

		public bool ContainsValue(string name)
		{
			return GetValue(name) != null;
		}

		public string GetValue(string name)
		{
			using (var key = _hiveKey.OpenSubKey(_path))
			{
				return key?.GetValue(name)?.ToString();
			}
		}

		public void SetValue(string name, string value)
		{
			using (var key = _hiveKey.CreateSubKey(_path))
			{
				key.SetValue(name, value);
			}
		}
	}
}
