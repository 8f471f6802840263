using System;
using System.Security.Cryptography;
using System.IO;
using System.Text;
using System.Collections.Generic;
using Microsoft.Win32;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Class for storage registration information
	/// </summary>
	public class Registration
	{
		/// <summary>
        /// Project type
		/// </summary>
		static private ProjectType projectType;

		/// <summary>
		/// If application is registered
		/// </summary>
		static private bool m_isRegistered = false;

		/// <summary>
		/// Registration subkey
		/// </summary>
		static private string m_subKey = "";

		/// <summary>
		/// Project name
		/// </summary>
		static private string m_projName = "";

		/// <summary>
		/// Registered user name
		/// </summary>
		static private string m_userName = "";

		/// <summary>
		/// Registered product name
		/// </summary>
		static private string m_productName = "";

		/// <summary>
		/// Month keys are used also as tool options, so they need some place where to store a list of month keys
		/// </summary>
		static private string MONTHKEYS = "toolOptions";

		/// <summary>
		/// Default constructor
		/// </summary>
		public Registration()
		{

		}

        //Static properties
		/// <summary>
		/// Gets or sets if app is registered
		/// </summary>
		static public bool IsRegistered
		{
            get { return m_isRegistered; }
			set { m_isRegistered = value; }
		}

		/// <summary>
		/// Gets or sets project type
		/// </summary>
		static public ProjectType Project
		{
			get { return projectType; }
			set { projectType = value; }
		}

		/// <summary>
		/// Gets or sets registration subkey
		/// </summary>
		static public string SubKey
		{
            get { return m_subKey; }
			set 
			{
				if(String.IsNullOrEmpty(value))
				{
                    // Empty as well as null is rejected, since every registry read and write below
                    // uses this subkey under the current user's hive.
                    throw new ArgumentNullException("SubKey");
				}
                m_subKey = value; 
			}
		}

		/// <summary>
		/// Gets or sets project name
		/// </summary>
		static public string ProjName
		{
            get { return m_projName; }
			set 
			{
                if (String.IsNullOrEmpty(value))
				{
                    throw new ArgumentNullException("ProjName");
				}
                m_projName = value; 
			}
		}

		/// <summary>
		/// Gets or sets user name
		/// </summary>
		static public string UserName
		{
            get { return m_userName; }
			set 
			{
                if (String.IsNullOrEmpty(value))
				{
                    throw new ArgumentNullException("UserName");
				}
                m_userName = value; 
			}
		}

		/// <summary>
		/// Gets or sets product name
		/// </summary>
		static public string ProductName
		{
            get { return m_productName; }
			set 
			{
                if (String.IsNullOrEmpty(value))
				{
                    throw new ArgumentNullException("ProductName");
				}
                m_productName = value; 
			}
		}

		/// <summary>
		/// Gets or sets registration name
		/// </summary>
		static public string RegistrationName
		{
			get
			{
				RegistryKey key = Registry.CurrentUser.OpenSubKey(m_subKey);
				return (string)key.GetValue("regName");
			}
			set
			{
				// CreateSubKey opens the subkey or creates it, so the first write also works on a
				// fresh profile.
				RegistryKey key = Registry.CurrentUser.CreateSubKey(m_subKey);
				key.SetValue("regName", value);
				key.Close();
			}
		}

		/// <summary>
		/// Gets or sets registration organization
		/// </summary>
		static public string RegistrationOrganization
		{
			get
			{
				RegistryKey key = Registry.CurrentUser.OpenSubKey(m_subKey);
				return (string)key.GetValue("regOrganization");
			}
			set
			{
				RegistryKey key = Registry.CurrentUser.CreateSubKey(m_subKey);
				key.SetValue("regOrganization", value);
				key.Close();
			}
		}

		/// <summary>
		/// Gets or sets registration code
		/// </summary>
		static public string RegistrationCode
		{
			get
			{
				RegistryKey key = Registry.CurrentUser.OpenSubKey(m_subKey);
				return (string)key.GetValue("regKey");
			}
			set
			{
				RegistryKey key = Registry.CurrentUser.CreateSubKey(m_subKey);
				key.SetValue("regKey", value);
				// The registered flag is re-evaluated right after the code is written, so
				// IsRegistered matches the new code before the setter returns.
				CheckRegistration();
				key.Close();
			}
		}

        /// <summary>
        /// Checks the stored registration code and updates the registered state
        /// </summary>
        static public void CheckRegistration()
		{
			bool validation = false;
			try
			{
				RegistryKey key = Registry.CurrentUser.OpenSubKey(m_subKey);
				string code = (string)key.GetValue("regKey");
                // The three FormPilot editions use FormPilotKeyGen and also accept month keys.
                // Every other project goes through KeyGen1 with project and user name.
                if (Project == ProjectType.FormPilotHome || Project == ProjectType.FormPilotPro || Project == ProjectType.FormPilotOffice)
				{
					// For FormPilot projects a missing code leaves the registered flag unchanged.
					if (code != null)
					{
						FormPilotKeyGen fpCheck = new FormPilotKeyGen();
                        fpCheck.ProjectType = Project;
                        if (IsMonthKey(code))
						{
							// A month key must pass the code check and also still lie within its
							// period in the month key list.
							m_isRegistered = fpCheck.checkMonthCode(code);
                            //we need to check if the month key hasn't already expired
                            if (m_isRegistered && checkIfKeyIsExpired(code)) m_isRegistered = false;
						}
						else
						{
							m_isRegistered = fpCheck.checkCode(code, false);
						}
					}
				}
				else
				{
					KeyGen1 keyGen1 = KeyGen1.Create();
					m_isRegistered = keyGen1.CheckCode(m_projName, m_userName, code).IsCodeCorrect;					
				}
				key.Close();
            }
			catch
			{
				// Any exception, such as a missing subkey, leaves the application unregistered.
				if (!validation)
				{
					m_isRegistered = validation;
				}
			}
		}

        /// <summary>
        /// Returns true only when firstLaunch is the integer 1. A missing subkey or value, or a
        /// non-integer value, yields false because the exception is swallowed.
        /// </summary>
        static public bool CheckFirstLaunch()
		{
			bool status = false;
			try
			{
				RegistryKey key = Registry.CurrentUser.OpenSubKey(m_subKey);
				int firstLaunchState = (int)key.GetValue("firstLaunch");
				if (firstLaunchState == 1) status = true;
				key.Close();
			}
			catch
			{

			}
			return status;
		}

        static public void SaveFirstLaunch()
		{
			RegistryKey key = Registry.CurrentUser.CreateSubKey(m_subKey);
			// Writing 0 makes every later CheckFirstLaunch return false.
			key.SetValue("firstLaunch", 0);
			key.Close();
        }

        /// <summary>
        /// Checks whether key is a month key
        /// </summary>
        /// <param name="key"></param>
        static public bool IsMonthKey(string key)
        {
            // A month key is any code of two or more characters starting with 'Z'. "Z" alone is
            // not one.
            if (key.Length > 1 && key[0] == 'Z') return true;
            else return false;
        }

        /// <summary>
        /// Checks whether month key is expired
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        static private bool checkIfKeyIsExpired(string key)
        {

            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(m_subKey);
            // The list is stored encrypted under the toolOptions value as "key=date" entries
            // separated by ';'.
            string keys = (string)regKey.GetValue(MONTHKEYS);
            string description = Decrypt(keys);
            if (description != null)
            {
                string[] splitArr = description.Split(';');
                foreach (string s in splitArr)
                {
                    string[] split1Arr = s.Split('=');
                    DateTime dt = DateTime.Parse(split1Arr[1]);

                    if (split1Arr[0] == key)
                    {
                        // The period is 31 days from the recorded date. For example, recorded 1
                        // March gives a limit of 1 April, and the key counts as expired from 2
                        // April on.
                        DateTime month = dt.AddDays(31);
                        if (DateTime.Today > month)
                            return true;
                        else
                            return false;
                    }
                }
            }
            else
            {
                // An empty list, or a key absent from the list, counts as not expired.
                return false;
            }
            return false;
        }

        /// <summary>
        /// Checks if month key has already been used, if not then saves it in the toolOptions entry as a new key
        /// </summary>
        /// <param name="key"></param>
        static public void CheckKeyAndSaveItInTheMonthKeyList(string key)
        {
            bool exists = false;
            Dictionary<string, DateTime> dict = new Dictionary<string, DateTime>();

            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(m_subKey);
            string keys = (string)regKey.GetValue(MONTHKEYS);
            string description = Decrypt(keys);
            if (description != null)
            {
                string[] splitArr = description.Split(';');
                if (splitArr.Length > 0)
                {
                    foreach (string s in splitArr)
                    {
                        string[] split1Arr = s.Split('=');
                        DateTime dt = DateTime.Parse(split1Arr[1]);
                        // Dictionary.Add throws on a duplicate, so each key must appear once in
                        // the stored list. This method only adds a key that is not already listed.
                        dict.Add(split1Arr[0], dt);
                        if (split1Arr[0] == key)
                        {
                            exists = true;
                        }
                    }
                }
            }

            if (!exists)
            {
                // Today's date starts the 31-day period that checkIfKeyIsExpired measures.
                dict.Add(key, DateTime.Today);
                string newDescription = null;
                foreach (KeyValuePair<string, DateTime> keyValuePair in dict)
                {
                    newDescription += keyValuePair.Key;
                    newDescription += "=";
                    // The date is written with DateTime's default ToString and read back with
                    // DateTime.Parse. Both follow the current culture, so save and read must use
                    // the same date format.
                    newDescription += keyValuePair.Value;
                    newDescription += ";";
                }
                // Dropping the trailing separator keeps Split(';') from yielding an empty entry.
                newDescription = newDescription.TrimEnd(';');
                // The key is reopened with CreateSubKey because OpenSubKey with a name alone gives
                // a read-only key.
                regKey = Registry.CurrentUser.CreateSubKey(m_subKey);
                regKey.SetValue(MONTHKEYS, Encrypt(newDescription));
            }
        }

        /// <summary>
        /// The same bytes serve as DES key and IV, and DES needs exactly 8 bytes for each.
        /// </summary>
        static private byte[] keyVal = Encoding.ASCII.GetBytes("CHANGEME");

		/// <summary>
		/// Encrypts a text with the DES key and Base64-encodes it
		/// </summary>
		/// <param name="originalString"></param>
		/// <returns></returns>
		static public string Encrypt(string originalString)
		{
			// Null or empty input gives null rather than ciphertext. Decrypt maps null or empty
			// back to null, so the pair round-trips an empty list.
			if (String.IsNullOrEmpty(originalString))
			{
				return null;
			}
			
			DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
			MemoryStream memStream = new MemoryStream();
			CryptoStream crypStream = new CryptoStream(memStream, cryptoProvider.CreateEncryptor(keyVal, keyVal), CryptoStreamMode.Write);
			StreamWriter sWriter = new StreamWriter(crypStream);
			sWriter.Write(originalString);
			sWriter.Flush();
			// FlushFinalBlock writes the padded last block. Without it the output is cut short and
			// cannot be decrypted.
			crypStream.FlushFinalBlock();
			sWriter.Flush();
			// GetBuffer can be longer than the written data, so only the first Length bytes are
			// encoded.
			return Convert.ToBase64String(memStream.GetBuffer(), 0, (int)memStream.Length);
		}

		/// <summary>
		/// Base64-decodes a text and decrypts it with the DES key
		/// </summary>
		/// <param name="cryptedString"></param>
		/// <returns></returns>
		static public string Decrypt(string cryptedString)
		{
			if (String.IsNullOrEmpty(cryptedString))
			{
				return null;
			}
			
			DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
			MemoryStream memStream = new MemoryStream(Convert.FromBase64String(cryptedString));
			CryptoStream crypStream = new CryptoStream(memStream, cryptoProvider.CreateDecryptor(keyVal, keyVal), CryptoStreamMode.Read);
			StreamReader sReader = new StreamReader(crypStream);
			// Input must come from Encrypt with the same key. Other text makes FromBase64String or
			// the decryptor throw.
			return sReader.ReadToEnd();
		}
	}
}
