// Stand-in for OpenNETCF.Win32, the Compact Framework's registry library, which no package registry serves:
// Registry and RegistryKey with only the members Triangulator calls, handing on to Mono's own
// Microsoft.Win32 registry (kept under $HOME/.mono/registry).
using System;

namespace OpenNETCF.Win32
{
	public class Registry
	{
		public static readonly RegistryKey CurrentUser = new RegistryKey(Microsoft.Win32.Registry.CurrentUser);
	}

	public class RegistryKey
	{
		private Microsoft.Win32.RegistryKey key;

		internal RegistryKey(Microsoft.Win32.RegistryKey key)
		{
			this.key = key;
		}

		public int ValueCount
		{
			get { return key.ValueCount; }
		}

		// on the device a leading backslash, as in \Triangulator\002, names a key under this one
		public RegistryKey CreateSubKey(string subkey)
		{
			return new RegistryKey(key.CreateSubKey(subkey.TrimStart('\\')));
		}

		// a uint is a DWORD, as on the device
		public void SetValue(string name, object value)
		{
			if (value is uint)
				key.SetValue(name, unchecked((int)(uint)value), Microsoft.Win32.RegistryValueKind.DWord);
			else
				key.SetValue(name, value);
		}

		// a DWORD comes back as uint, as on the device
		public object GetValue(string name)
		{
			object value = key.GetValue(name);
			if (value is int)
				return unchecked((uint)(int)value);
			return value;
		}

		public void Close()
		{
			key.Close();
		}
	}
}
