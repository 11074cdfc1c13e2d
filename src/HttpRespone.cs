using UnityEngine;
using SimpleJSON;

public class HttpRespone:MonoBehaviour
{
	/// <summary>
	/// Reply of the most recent request started by HttpRequest.
	/// </summary>
	public static WWW respone;
}
