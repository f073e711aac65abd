/*
 * Editor menu tool that thins a prepared level. It removes random missions and finals from the
 * lists, places the start point on a remaining mission, and destroys every object still listed.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelCreator : MonoBehaviour 
{
    public List<GameObject> missionlist;
    public List<GameObject> finallist;
    public Transform startpoint;
    public int number=4;
    void Start () 
    {
    }

    void Update () 
    {
    
    }

	[ContextMenu("CreatLevel")]
    void CreartLevel()
    {
        for (int i = 0; i < number; i++)
        {
            // Entries removed here stay in the scene; the list needs more than number entries.
            missionlist.RemoveAt(Random.Range(0, missionlist.Count));
        }
        int startIndex = Random.Range(0, missionlist.Count);

        startpoint.position = missionlist[startIndex].transform.position;
        startpoint.rotation = missionlist[startIndex].transform.rotation;
        finallist.RemoveAt(Random.Range(0, finallist.Count));

        // Translate uses the start point's own axes, so this lifts it 2.5 units along its local
        // up.
        startpoint.Translate(0, 2.5f, 0);

        foreach (var item in missionlist)
        {
           DestroyImmediate(item);
        }
        foreach (var item in finallist)
        {
            DestroyImmediate(item);
        }
    }
}
