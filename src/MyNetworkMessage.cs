/*
 * A two-string envelope serialized to and from JSON with Newtonsoft; every request built in these
 * files uses it.
 */
using UnityEngine;
using UnityEngine.Networking;
using Newtonsoft.Json;

public class MyNetworkMessage {
	public string message01 = string.Empty;
	public string message02 = string.Empty;

	public string Serialize() {
		return JsonConvert.SerializeObject (this);
	}

	public static MyNetworkMessage Deserialize(string msg) {
		MyNetworkMessage response = JsonConvert.DeserializeObject<MyNetworkMessage> (msg);
		return response;
	}
}
