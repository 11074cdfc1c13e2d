/*
 * Builds an in-memory list of announcements from the player's loaded announcement table and keeps
 * it in a lazily created singleton. The constructor copies every AnounceBin in
 * Player.GetInstance().Bin_anounce into an AnounceElement. This happens only on the first
 * GetInstance call, so later changes to that table do not reach the list.
 */
using UnityEngine;
using System.Collections.Generic;


public class AnounceData{
    private static AnounceData data;
    private List<AnounceElement> allAnounce;


	private AnounceData()
    {
        InitAllAnounce();
    }

    public System.Collections.Generic.List<AnounceElement> AllAnounce
    {
        get { return allAnounce; }
        set { allAnounce = value; }
    }

    /// <summary>
    /// The first call needs Bin_anounce already filled, because the list is built then and this
    /// class never rebuilds it.
    /// </summary>
    public static AnounceData GetInstance()
    {
        if (data == null)
        {
            data = new AnounceData();
        }
        return data;
    }

    private void InitAllAnounce()
    {
       

        allAnounce= new List<AnounceElement>();
        // The order follows Bin_anounce.Values; UpdateAnounceView sorts by Id before display.
        foreach (AnounceBin abin in Player.GetInstance().Bin_anounce.Values)
        {
            int id = abin.Id;
            string name = abin.Name;
            string illustration = abin.Illustration;
            AnounceElement nele = new AnounceElement(id, name, illustration);
            allAnounce.Add(nele);
        }
     
    }
}


public class AnounceElement
{
    private int id;
    private string name;
    private string illustration;


    /// <summary>
    /// Marks an unset entry with id -1 and empty strings.
    /// </summary>
    public AnounceElement()
    {
        this.id = -1;
        this.name = string.Empty;
        this.illustration = string.Empty;
    }
    public AnounceElement(int id,string name,string illustration)
    {
        this.Id = id;
        this.Name = name;
        this.Illustration = illustration;
        
    }

    public int Id
    {
        get { return id; }
        set { id = value; }
    }

    public string Name
    {
        get { return name; }
        set { name = value; }
    }

    public string Illustration
    {
        get { return illustration; }
        set { illustration = value; }
    }

}
