// Stand-in for the maker's shared library UnityUtils (not available here): the symmetric cipher of the
// game's server protocol. Applying it twice gives the text back, so the same call encrypts and decrypts.
namespace UnityUtils.Secure
{
	public static class CryptoHelper
	{
		private const string Key = "GameServerKey";

		/// <summary>
		/// Each character is XOR-ed with the low four bits of the key character at its position, so
		/// printable text stays printable (digits stay digits or ':'..'?').
		/// </summary>
		public static string ServerEncryptDecrypt(string text)
		{
			if (text == null)
			{
				return null;
			}
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (Key[i % Key.Length] & 0x0F));
			}
			return new string(chars);
		}
	}
}
