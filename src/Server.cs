/*
 * Holds one entry from the login server list: an id, a name, an ip_port string and a state, filled
 * in by LoginRole from the login response.
 */
using System;

public class Server
{
    private int id;
    private String name;
    private String ip_port;
    private int state;
	
	public Server()
	{
	}
	
	public Int32 Id
    {
        get
        {
            return id;
        }
        set
        {
            id = value;
        }
    }
	
	public String Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }
	
	public String Ip_port
    {
        get
        {
            return ip_port;
        }
        set
        {
            ip_port = value;
        }
    }
	
	/// <summary>
	/// State is copied from the response's "state" field as an integer; this class gives the values
	/// no meaning.
	/// </summary>
	public Int32 State
    {
        get
        {
            return state;
        }
        set
        {
            state = value;
        }
    }
}
