using System;
using System.Windows;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;

using OpenNETCF.Win32;


namespace Unique_Id
{
	public class IdClass
	{
		[DllImport("msvcrt.dll")]
		public static extern int puts(string c);

		

		//This class acts as a wrapper around the p/invoked WinAPIcalls needed.
		//it will contain the calls required, but will be controlled by the next class.
		private class WinApi
		{
			[DllImport("coredll.dll")]
			public static extern int RegOpenKeyEx(uint hKey, string lpSubKey, int ulOptions, int samDesired, ref uint phkResult);

			[DllImport("coredll.dll")]
			public static extern int RegCloseKey(uint hKey);

			[DllImport("coredll.dll")]
			public static extern int RegQueryValueEx(uint hKey, string lpValueName, int lpReserved, out int lpType, byte[] lpData, ref int lpcbData);			
		}


		/// <summary>
		/// Returns the owner name from the ControlPanel\Owner value. It returns "" if the key
		/// cannot be opened or the value is empty.
		/// </summary>
		public static string GetOwnerData()
		{
			int retCode;
			uint hKey = 0;
			string deviceOwner="";

			//point to the registry key
			uint HKEY_CURRENT_USER=0x80000001;

			//first open the key
			retCode = WinApi.RegOpenKeyEx(HKEY_CURRENT_USER, @"\ControlPanel\Owner",
				0, 0, ref hKey);
				
			if(retCode == 0)
			{
				//now lets attempt to read the value of the key
				byte[] des = GetValue(HKEY_CURRENT_USER, @"\ControlPanel\Owner", "Owner");
				if(des != null)
				{
					// The value is read as UTF-16 text.
					deviceOwner = Encoding.Unicode.GetString(des, 0, des.Length);
				}

				//close the opened key
				retCode = WinApi.RegCloseKey(hKey);
			}
			//remove the extra nulls from the end of the string
			int nullIndex = deviceOwner.IndexOf('\0', 0);
			if (nullIndex >= 0)
				deviceOwner = deviceOwner.Substring(0, nullIndex);
			return deviceOwner;
		}

		private static byte[] GetValue(uint rootKey, string keyName, string valueName)
		{
			byte[] value = null;
			uint hkey = 0;

			try
			{
				//open the registry key
				int result = WinApi.RegOpenKeyEx(rootKey, keyName, 0, 0, ref hkey);

				if (result == 0)
				{
					//get our data type and how much data there is
					int type;
					int size = 0;

					// The first call, with a null buffer, only reports the size; the second fills
					// a buffer of that size. The method returns null when the key does not open or
					// the size is zero.
					WinApi.RegQueryValueEx(hkey, valueName, 0, out type, null, ref size);

					//if we have a size, alocate the memory and get the data
					if (size != 0)
					{
						value = new byte[size];
						WinApi.RegQueryValueEx(hkey, valueName, 0, out type, value, ref size);
					}
				}
			}

			finally
			{
				//close the registry key if we opened it successfully
				if (hkey != 0)
					WinApi.RegCloseKey(hkey);
			}

			return value;
		}

		public static void SaveSetting(string MainArea, string keyName, Object valobject)
		{
			// The full path "\MainArea\keyName" serves as both the subkey and the value name
			// inside it.
			keyName = @"\" + MainArea + @"\"  + keyName;
			RegistryKey hkey = Registry.CurrentUser.CreateSubKey(keyName);
			
			if (hkey.ValueCount == 0)
			{
				hkey.SetValue(keyName, valobject);
			}
			else
			{
				hkey.SetValue(keyName, valobject);
			}
			
			hkey.Close();
		}



		public static Object GetSetting(string MainArea, string keyName, Object defaultval)
		{
			keyName = @"\" + MainArea + @"\"  + keyName;
			Object returnVal;

			RegistryKey hkey = Registry.CurrentUser.CreateSubKey(keyName);

			// The default is written only when the key holds no values at all; otherwise the
			// stored value is returned as it is.
			if (hkey.ValueCount == 0)
			{
				hkey.SetValue(keyName, defaultval);
				returnVal = hkey.GetValue(keyName);
			}
			else
			{
				returnVal =  hkey.GetValue(keyName);
			}
			hkey.Close();

			return returnVal;

		}
	}
}
