/*
 * Reads and writes string values under HKEY_LOCAL_MACHINE. Each method opens the given subkey path
 * itself and turns every exception into false or the supplied default, so callers never see an
 * error.
 */
using Microsoft.Win32;

namespace OBMEVAN.Utils
{
	public class EditRegistryServer
	{
		public EditRegistryServer()
		{
		}

		public bool CreateKey(string where,string keyName,string DefaultValue)
		{
			try
			{
				// CreateKey writes the named value. If the path cannot be opened for writing, it
				// creates the path first.
				RegistryKey registry=Registry.LocalMachine.OpenSubKey(where,true);
				if (registry==null)
					registry = Registry.LocalMachine.CreateSubKey(where, RegistryKeyPermissionCheck.ReadWriteSubTree);
				if(registry != null)
				{
					registry.SetValue(keyName,DefaultValue);
					return true;
				}
				else
					return false;
			}
			catch
			{
				return false;
			}
		}
		public string GetKeyValue(string where,string keyName,string DefaultValue)
		{
			try
			{
				RegistryKey registry=Registry.LocalMachine.OpenSubKey(where,false);
				// A stored value that is not a string comes back through ToString, so a DWORD 5
				// returns "5". A missing path or missing value returns DefaultValue.
				if(registry!=null)
					return registry.GetValue(keyName,DefaultValue).ToString();
				else
					return DefaultValue;
			}
			catch
			{
				return DefaultValue;
			}
		}
		public bool DelKey(string where,string keyName)
		{
			try
			{
				// Here keyName names a subkey, not a value. A missing path leaves registry null,
				// and the exception that follows lands in the catch and returns false.
				RegistryKey registry=Registry.LocalMachine.OpenSubKey(where,true);
				registry.DeleteSubKey(keyName);
				return true;
			}
			catch
			{
				return false;
			}
		}
		public bool ModifyKey(string where,string keyName,string SetValue)
		{
			try
			{
				RegistryKey registry=Registry.LocalMachine.OpenSubKey(where,true);
				registry.SetValue(keyName,SetValue);
				return true;
			}
			catch
			{
				return false;
			}
		}
	}
}
