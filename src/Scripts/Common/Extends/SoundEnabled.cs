/*
 * Plays a configured clip through SoundManager when this object is enabled, disabled or destroyed.
 * musicType chooses between PlaySound, which plays a short pooled effect, and PlayMusic, which
 * replaces the current background track. An empty or null name skips that event.
 */
using UnityEngine;
public class SoundEnabled : MonoBehaviour {
    public string enSoundName = "";
    public string disSoundName = "";
    public string destorySound = "";
    /// <summary>
    /// All three events share this setting, so one component cannot mix effects and music.
    /// </summary>
    public MusicType musicType;
    void OnEnable()
    {
        if(!string.IsNullOrEmpty(enSoundName))
        {
            switch (musicType)
            {
                case MusicType.sound:
                    SoundManager.PlaySound(enSoundName);
                    break;
                case MusicType.music:
                    SoundManager.PlayMusic(enSoundName);
                    break;
                default:
                    break;
            }
         
        }
    }

   

    /// <summary>
    /// Unity calls this whenever the object or component is switched off, not only when it is
    /// destroyed.
    /// </summary>
    public void OnDisable()
    {
        if (!string.IsNullOrEmpty(disSoundName))
        {
            switch (musicType)
            {
                case MusicType.sound:
                    SoundManager.PlaySound(disSoundName);
                    break;
                case MusicType.music:
                    SoundManager.PlayMusic(disSoundName);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Unity calls this when the object is destroyed, including when its scene unloads.
    /// </summary>
    public void OnDestroy()
    {
        if (!string.IsNullOrEmpty(destorySound))
        {
            switch (musicType)
            {
                case MusicType.sound:
                    SoundManager.PlaySound(destorySound);
                    break;
                case MusicType.music:
                    SoundManager.PlayMusic(destorySound);
                    break;
                default:
                    break;
            }
        }
    }
}
