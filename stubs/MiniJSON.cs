// Stand-in for MiniJSON (JSON reader): hands on to the framework's JavaScriptSerializer (System.Web.Extensions).
using System.Web.Script.Serialization;

namespace MiniJSON {
	public static class Json {
		/// <summary>Arrays come back as IList (object[]), objects as IDictionary; null when the text is not JSON.</summary>
		public static object Deserialize(string json) {
			try { return new JavaScriptSerializer().DeserializeObject(json); }
			catch (System.Exception) { return null; }
		}
	}
}
