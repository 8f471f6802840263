/*
 * Builds and checks license codes from a project name, a user name, a license type byte and a
 * 16-bit value. GetCode mixes MD5 hashes of the names with the two bytes of the value and folds
 * the result to 8 bytes, which become 16 hex digits. It then embeds the value and the license type
 * as hex digits and adds dashes. CheckCode reads those digits back, rebuilds the code with them
 * and compares the two strings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Generates and checks license codes.
	/// </summary>
	public class KeyGen1
	{
		private static KeyGen1 instance;

		/// <summary>
		/// Protected constructor to prevent instantiating classes from outside of this class.
		/// Use <see cref="Create"/> method instead.
		/// </summary>
		protected KeyGen1()
		{
			instance = null;
		}

		/// <summary>
		/// Instantiates this class.
		/// </summary>
		/// <returns></returns>
		public static KeyGen1 Create()
		{
			// The first call creates the shared instance and later calls return it.
			if (instance == null)
			{
				instance = new KeyGen1();
			}
			return instance;
		}

		public string GetCode(string projName, string userName, byte licType, ushort p)
		{
			if (userName != null) userName = userName.Trim();
			if (projName != null) projName = projName.Trim();
			if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(projName)) throw new Exception("Parameters 'userName' and 'projName' must not be empty");

			// Splits p into its low and high bytes; p = 0x1234 gives p0 = 0x34 and p1 = 0x12.
			byte p0 = (byte)(p & 255);
			byte p1 = (byte)((p & 65280) >> 8);

			byte[] e0 = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
			e0[0] = p0;
			e0[12] = licType;
			byte[] e1 = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
			e1[1] = p1;
			byte[] inProj = ToUserProjCode(projName);
			byte[] inUsr = ToUserProjCode(userName);
			// Chains three rounds of XOR followed by MD5: first the user hash with e0, then with
			// e1, then with the project hash. Every array in the chain is 16 bytes.
			byte[] retval = ToHash(ToCode(inUsr, e0));
			retval = ToHash(ToCode(retval, e1));
			retval = ToHash(ToCode(retval, inProj));
			retval = ToCode(retval);
			string code = "";
			foreach (byte r in retval)
			{
				code += r.ToString("X2");
			}
			// Mixes the digits of p0, p1 and the license type into the 16-digit hex string, giving
			// a 24-character code in five groups of four.
			code = ToCode(code, p0, p1, licType);
			return code;
		}

		private string ToCode(string strCode, byte byteP1, byte byteP2, byte byteLicType)
		{
			string hp1 = ((byte)byteP1).ToString("X2")[0] + "";
			string lp1 = ((byte)byteP1).ToString("X2")[1] + "";
			string hp2 = ((byte)byteP2).ToString("X2")[0] + "";
			string lp2 = ((byte)byteP2).ToString("X2")[1] + "";
			string tp = ((byte)byteLicType).ToString("X2")[0] + "";
			string lt = ((byte)byteLicType).ToString("X2")[1] + "";
			string c = strCode;
			// The steps replace characters at 3 and 17 and insert at 1, 6, 10 and 15. The dashes
			// then move these digits to 1, 3, 7, 12, 18 and 21, the positions CheckCode reads.
			c = c.Insert(1, hp1);
			c = c.Remove(3, 1); c = c.Insert(3, tp);
			c = c.Insert(6, lp1);
			c = c.Insert(10, hp2);
			c = c.Insert(15, lp2);
			c = c.Remove(17, 1); c = c.Insert(17, lt);
			c = c.Insert(4, "-");
			c = c.Insert(9, "-");
			c = c.Insert(14, "-");
			c = c.Insert(19, "-");
			return c;
		}

		public string GetCode(string projName, string userName, byte licType)
		{
			return GetCode(projName, userName, licType, nextRandomValue());
		}

		public string GetCode(string projName, string userName)
		{
			return GetCode(projName, userName, 0, nextRandomValue());
		}

		public struct CheckCodeResult
		{
			public bool IsCodeCorrect;
			public byte LicenseType;
		}

		public CheckCodeResult CheckCode(string projName, string userName, string code)
		{
			if (userName != null) userName = userName.Trim();
			if (projName != null) projName = projName.Trim();
			if (code != null) code = code.Trim();
			if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(code) || string.IsNullOrEmpty(projName)) throw new Exception("Parameters 'userName', 'projName' and 'code' must not be empty.");

			byte p1 = 0;
			ushort p = 0;
			try
			{
				// Reads the hex digits of p as high byte then low byte, from positions 12, 18, 1
				// and 7. A code that is too short or holds non-hex digits gets the format
				// exception.
				string hi = code[12] + "" + code[18] + "" + code[1] + "" + code[7];
				p = Convert.ToUInt16(hi, 16);
				string tp = code[3] + "" + code[21];
				p1 = Convert.ToByte(tp, 16);
			}
			catch { throw new Exception("Wrong code format."); }

			string checkCode = GetCode(projName, userName, p1, p);
			CheckCodeResult ccr = new CheckCodeResult();
			// The match must be exact, so the code has to use the uppercase hex and dash layout
			// that GetCode produces.
			ccr.IsCodeCorrect = (checkCode == code);
			ccr.LicenseType = p1;
			return ccr;
		}

		private static ushort nextRandomValue()
		{
			byte[] bytes = new byte[2];
			using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
			{
				rng.GetBytes(bytes);
			}
			// Two random bytes give any 16-bit value. The shorter GetCode overloads therefore give
			// a different code on each call, and CheckCode takes the value back out of the code
			// itself.
			return BitConverter.ToUInt16(bytes, 0);
		}

		private byte[] ToCode(byte[] b, byte[] b1)
		{
			if (b1.Length != b1.Length) throw new Exception("Arrays must be the same length.");
			// The result has b's length, so b1 must be at least as long.
			int l = b.Length;
			byte[] res = new byte[l];
			for (int i = 0; i < l; i++)
			{
				res[i] = (byte)(b[i] ^ b1[i]);
			}
			return res;
		}
		/// <summary>
		/// Folds a 16-byte hash to 8 bytes by XOR-ing each byte of the first half with the matching
		/// byte of the second half.
		/// </summary>
		private byte[] ToCode(byte[] b)
		{
			byte[] res = new byte[8];
			for (int i = 0; i < 8; i++)
			{
				res[i] = (byte)(b[i] ^ b[i + 8]);
			}
			return res;
		}
		private byte[] ToHash(byte[] bArr)
		{
			System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
			byte[] hashValue = md5.ComputeHash(bArr);
			return hashValue;
		}
		private byte[] ToUserProjCode(string s)
		{
			System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
			// Hashes the UTF-16 bytes of the trimmed text, so names that differ only in letter
			// case give different codes.
			byte[] hashValue = System.Text.Encoding.Unicode.GetBytes(s);
			hashValue = md5.ComputeHash(hashValue);
			return hashValue;
		}
	}
}
