// Stands in for the graph plug-in's node and link components (WMG_Node, WMG_Link) that the board's move arrows use.
using UnityEngine;

public class WMG_Node : MonoBehaviour
{
    public GameObject objectToScale;
    public GameObject objectToColor;
}

// An arrow between two nodes: Reposition puts it midway between them, turned from fromNode towards toNode.
public class WMG_Link : MonoBehaviour
{
    public GameObject fromNode;
    public GameObject toNode;

    public void Reposition()
    {
        Vector3 a = fromNode.transform.position;
        Vector3 b = toNode.transform.position;
        transform.position = (a + b) * 0.5f;
        transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(b.y - a.y, b.x - a.x) * Mathf.Rad2Deg);
    }
}
