/*
 * Plays the coin-collect effect by spawning copies of a coin prefab that fly from one point to
 * another, each playing a sound and destroying itself on arrival. Each Awake overwrites the static
 * Instance, so the last one loaded is the one callers reach.
 */
using DG.Tweening;
using UnityEngine;

public class EffectMgr : MonoBehaviour
{
    public static EffectMgr Instance;
    public Transform coinPre;
    public Transform coinParent;
    public AudioClip coinAudio;
    private void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {

    }
    public void PlayCoinEffect(Vector3 pos1, Vector3 pos2)
    {
        // Ten coins start with delays from 0.1 s to 1.0 s in 0.1 s steps, so they arrive one after
        // another. Each move takes 0.7 s.
        for (int i = 0; i < 10; i++)
        {
            var item = Instantiate(coinPre, coinParent);
            item.SetParent(coinParent);
            item.position = pos1;
            item.DOLocalMove(pos2, 0.7f).SetDelay(0.1f + i * 0.1f).OnComplete(() =>
            {
                SoundManger.Instance.PlaySound(coinAudio);
                Destroy(item.gameObject);
            });
        }
    }
}
