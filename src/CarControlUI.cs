/*
 * Shows one control UI from contrls at a time; the three context-menu entries pick indices 0, 1
 * and 2.
 */
using UnityEngine;

public class CarControlUI : MonoBehaviour {

    /// <summary>
    /// 4个类型的控制UI脚本
    /// </summary>
    public GameObject[] contrls;
    
    void Start ()
    {
	
	}

    /// <summary>
    /// Hides every entry first, then activates only the one at id, so id must lie within the array.
    /// </summary>
    public void ChangeCtrl(int id)
    {
        for (int i = 0; i < contrls.Length; i++)
        {
            contrls[i].SetActive(false);
        }
        contrls[id].SetActive(true);
    }

    [ContextMenu("ChangeTo1")]
    public void ChangeTo1()
    {
        ChangeCtrl(0);
    }

    [ContextMenu("ChangeTo2")]
    public void ChangeTo2()
    {
        ChangeCtrl(1);
    }

    [ContextMenu("ChangeTo3")]
    public void ChangeTo3()
    {
        ChangeCtrl(2);
    }
}
