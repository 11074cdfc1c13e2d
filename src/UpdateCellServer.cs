/*
 * Holds one game server's id, name, address and state (ServerCellElement) and drives one row of
 * the server list (UpdateCellServer). InitCellElement copies a ServerCellElement into the row. The
 * row's setters then push text to the labels, show or hide the selection marker, and change the
 * background sprite. Clicking a row clears the choice on every row in the controller's servers
 * list and then chooses itself, so the list behaves like a radio group.
 */
using UnityEngine;
using SimpleJSON;

public class ServerCellElement
{


    // Use this for initialization
    public ServerCellElement()
    {
        // The default state marks an empty entry, with id -1 and empty strings.
        Id = -1;
        Name = string.Empty;
        Ip_port = string.Empty;
        State = 0;
    }
    public ServerCellElement(int id, string name, string port, int state)
    {
        Id = id;
        Name = name;
        Ip_port = port;
        State = state;
    }

    int id;
    public int Id
    {
        get { return id; }
        set { id = value; }
    }
    string name;
    public string Name
    {
        get { return name; }
        set { name = value; }
    }
    string ip_port;
    public string Ip_port
    {
        get { return ip_port; }
        set { ip_port = value; }
    }
    int state;
    public int State
    {
        get { return state; }
        set { state = value; }
    }
}

public class UpdateCellServer : MonoBehaviour
{
    public GameObject di = null;
    public UILabel serverNum = null;
    public UILabel serverName = null;
    public GameObject selected = null;
    public ServerCellElement scElement = null;
    public GameObject controler = null;
    public AudioClip select = null;

    

    int id;
    string name;
    string ip_port;
    int state;

    bool isChoosen = false;
    bool isLast = false;
    bool isLatest = false;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    public int Id
    {
        get { return id; }
        set
        { id = value;
        ((UILabel)serverNum.GetComponent<UILabel>()).text = value.ToString();
        }
    }
    public string Name
    {
        get { return name; }
        set {
            name = value;
            ((UILabel)serverName.GetComponent<UILabel>()).text = value.ToString();    
        }
    }
    public string Ip_port
    {
        get { return ip_port; }
        set { ip_port = value; }
    }
    public int State
    {
        get { return state; }
        set { state = value; }
    }
    public bool IsChoosen {
        get { return isChoosen; }
        set { isChoosen = value;
        selected.SetActive(value);
        }
    }
    public bool IsLast
    {
        get { return isLast; }
        // A row marked last is display-only: its choice is cleared and its collider turned off, so
        // OnClick never reaches it. Setting false does not turn the collider back on.
        set { isLast = value;
        if(value == true)
        {
            IsChoosen = false;
            gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        }
    }
    public bool IsLatest
    {
        get { return isLatest; }
        set
        {
            isLatest = value;
            // Only true changes the sprite; setting false leaves the current sprite in place.
            if (value == true)
            {
                di.GetComponent<UISprite>().spriteName = "s_select_but3";
            }
        }
    }
    public void InitCellElement(ServerCellElement s,bool Last,bool choosen,bool latest)
    {
        Id = s.Id;
        Name = s.Name;
        Ip_port = s.Ip_port;
        State = s.State;
        // IsChoosen is set before IsLast, so a last row ends up unchosen even when choosen is
        // true.
        IsChoosen = choosen;
        IsLast = Last;
        IsLatest = latest;
        return;
    }
    void OnClick()
    {
        // Rows that are not in controler's servers list, such as the last-login copy, are not
        // cleared here.
        foreach(GameObject g in controler.GetComponent<UpdateServerSelect>().servers)
        {
            g.GetComponent<UpdateCellServer>().IsChoosen = false;
        }
        IsChoosen = true;
        NGUITools.PlaySound(select , ITools.setSelfVol());
    }
}
