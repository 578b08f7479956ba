/*
 * Plays or stops the attached AudioSource by GlobalParam.audioFlg, at Start and on each SEPlay
 * call.
 */
using UnityEngine;

public class SEControoler : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        SEPlay();
    }

    public void SEPlay()
    {
        if (GlobalParam.audioFlg)
        {
            GetComponent<AudioSource>().Play();
        }else{
            GetComponent<AudioSource>().Stop();     
        }
    }

}
