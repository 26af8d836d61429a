/// <summary>
/// Plain data records: monster and player entries with index, owned flag, name, product ID and
/// price text, plus death entries with a show flag.
/// </summary>
public class MonsterData
{
    public int m_index;
    public bool m_bHave;
    public string m_Name;
    public string m_productID;
    public string m_Price;
}

public class PlayerData
{
    public int m_index;
    public bool m_bHave;
    public string m_Name;
    public string m_productID;
    public string m_Price;
}

public class DieScrData
{
    public int m_index;
    public bool m_bShow;
    public string m_Name;
}
