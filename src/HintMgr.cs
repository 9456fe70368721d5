/*
 * Spawns a copy of a tip prefab showing the given message, moves it upward over one second, then
 * destroys it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class HintMgr : MonoBehaviour {
    public static HintMgr Instance;
    public GameObject tipManeger;
    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }
    public void ShowToast(string text)
    {
        GameObject tipObj = Instantiate(tipManeger);
        tipObj.GetComponentInChildren<Text>().text = text;
        // Passing false keeps the prefab's local position and scale under this parent. The tween
        // then moves local Y to 100, not by 100. Activation comes last, so the prefab itself may
        // be stored inactive.
        tipObj.transform.SetParent(transform, false);
        tipObj.transform.DOLocalMoveY(100, 1).OnComplete(()=> 
        {
            Destroy(tipObj);
        });
        tipObj.SetActive(true);
    }
    // Update is called once per frame
    void Update () {
		
	}
}
