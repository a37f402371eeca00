using LitJson;

/// <summary>
/// One entry of a server list, filled from its JSON object.
/// </summary>
public class Item
{
    public int ID;

    public virtual void Init(JsonData _json)
    {
        ID = int.Parse(_json["id"].ToString());
    }
}
