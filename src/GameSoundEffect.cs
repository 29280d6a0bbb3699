using UnityEngine;
using System.Collections.Generic;

public class GameSoundEffect : MonoBehaviour {
    public static GameSoundEffect I;
    public AudioSource audio;
    public Dictionary<string, AudioClip> LIST = new Dictionary<string, AudioClip>();
    void Awake()
    {
        I = this;
        audio = GetComponent<AudioSource>();
    }

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
    /// <summary>
    /// Shared by every effect name, so a throttled call for one effect can suppress a different
    /// effect.
    /// </summary>
    float last_time = 0;
    public void PlayEffect(string effect)
    {
        if (effect != "null")
        {
            audio.PlayOneShot(get(effect));
        }
    }
    public void PlayEffect(string effect, float t)
    {
        // Example with t = 0.5 and a last play at 3.0: a call at 3.3 returns, one at 3.6 plays;
        // the time is recorded even when effect is "null".
        if (Time.time - last_time < t) return;
        last_time = Time.time;
        if (effect != "null")
        {
            audio.PlayOneShot(get(effect));
        }
    }
    public void PlayEffect_Inside(string effect, Vector3 pos)
    {
        // Distance uses only x and y: camera at (0,0) and pos at (1.5,1.5) gives about 2.12, so
        // nothing plays.
        if (Mathf.Sqrt((Camera.main.transform.localPosition.x - pos.x) * (Camera.main.transform.localPosition.x - pos.x) +
            (Camera.main.transform.localPosition.y - pos.y) * (Camera.main.transform.localPosition.y - pos.y)) > 2f) return;
        if (effect != "null")
        {
            audio.PlayOneShot(get(effect));
        }
    }
    public AudioClip get(string effect)
    {     
            if (effect == null) return null;
            if (!LIST.ContainsKey(effect))
            {
                // A missing resource loads as null, and that null is cached too, so later calls
                // return null without loading again.
                AudioClip c = Resources.Load("audioclip/" + effect) as AudioClip;
                LIST.Add(effect, c);
            }
            return LIST[effect];
        

    }
}
