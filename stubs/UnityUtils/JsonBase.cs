// Stand-in for the maker's shared library UnityUtils (not available here): the base of the
// data-contract records exchanged with the game's web services, carrying a server error.
using System.Runtime.Serialization;

namespace UnityUtils
{
	[DataContract]
	public class JsonBase
	{
		public JsonBase()
		{
		}

		public JsonBase(string error)
		{
			Error = error;
		}

		[DataMember]
		public string Error { get; set; }

		public bool HasError
		{
			get { return !string.IsNullOrEmpty(Error); }
		}
	}
}
