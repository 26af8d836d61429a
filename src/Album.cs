using UnityEngine;

/// <summary>
/// One picture of the album: the death picture it shows and its place in the row.
/// </summary>
public class Album : MonoBehaviour
{
    public string m_FileName;
    public int m_SelectIndex;
}
