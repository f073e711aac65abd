/*
 * Inspector buttons for level editing: loading and saving use the MissionHandle on the same
 * object, and clearing destroys every child immediately, from last to first.
 */
using UnityEngine;
using EasyEditor;


public class LevelEditor : MonoBehaviour
{
    [Inspector]
    public void LoadLevel()
    {
        GetComponent<MissionHandle>().LoadNode();
    }

    [Inspector]
    public void SaveData()
    {
        GetComponent<MissionHandle>().SaveNodes();
        GUILayout.Space(5);
    }

    [Inspector]
    public void ClearLevel()
    {
        for (int i = transform.childCount-1; i >=0; i--)
        {
            DestroyImmediate(transform.GetChild(i).gameObject);
        }
    }
}
