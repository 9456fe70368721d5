/*
 * Picks which player skin is shown and forwards eat, run and idle animation requests to it. Other
 * code reaches it through the static Instance, set in Awake. Start picks the saved skin, or the
 * viewed skin when the saved index is 0.
 */
using DG.Tweening;
using UnityEngine;

public class PlayerSkinMgr : MonoBehaviour
{
    public Skin[] skins;
    public Skin curSkin;
    public static PlayerSkinMgr Instance;
    private void Awake()
    {
        Instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log(DataMgr.Instance.CurSkinIndex + "/////");
        if (DataMgr.Instance.CurSkinIndex != 0)
        {
            SelectSkin((E_SkinType)DataMgr.Instance.CurSkinIndex);
        }
        else
        {
            SelectSkin((E_SkinType)DataMgr.Instance.SkinViewSkinIndex);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void SelectSkin(E_SkinType skinType)
    {
        // Only matching skins stay active. With several matches the last becomes curSkin, and with
        // none curSkin keeps its old value.
        for (int i = 0; i < skins.Length; i++)
        {
            if (skins[i].skinType == skinType)
            {
                skins[i].gameObject.SetActive(true);
                curSkin = skins[i];
            }
            else
            {
                skins[i].gameObject.SetActive(false);
            }
        }
    }
    public void EatFish()
    {
        curSkin.EatFish();
    }
    public void Run()
    {
        curSkin.Run();
    }
    public void Idle()
    {
        curSkin.Idle();
    }
}
