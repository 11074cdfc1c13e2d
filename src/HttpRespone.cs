using UnityEngine;
using SimpleJSON;

public class HttpRespone:MonoBehaviour
{
	/// <summary>
	/// Reply of the most recent request started by HttpRequest.
	/// </summary>
	public static WWW respone;
	/// <summary>
	/// Reply of the most recent heartbeat, kept apart so that it cannot take a request's place.
	/// </summary>
	public static WWW heartbeat;
}
