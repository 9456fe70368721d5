/*
 * Holds one player skin's animators and attach points, and plays the named eat, tail-run and
 * tail-idle states on request.
 */
using UnityEngine;

public class Skin : MonoBehaviour
{
    public Animator mouthAni;
    public Animator tailAni;

    public E_SkinType skinType;
    public Transform eyeTrans;
    public Transform mouth;


    // Start is called before the first frame update
    void Start()
    {

    }
    public void EatFish()
    {
        // Plays the eat state immediately, restarting it if it is already playing.
        mouthAni.Play("EatFish");
    }
    public void Run()
    {
        tailAni.Play("TailRun");
    }
    public void Idle()
    {
        tailAni.Play("TailIdle");
    }
}
