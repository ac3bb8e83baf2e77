/*
 * Plays the named sound through SoundManager after a random delay between speedMin and speedMax
 * seconds. A new delay is drawn after each play, so with 2 and 4 the gaps fall within 2 to 4
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 挂载该脚本的图片会随机播放声音
/// </summary>
public class PenSound : MonoBehaviour
{
    public string soundnamne;

    //触发声音的延迟
    public float speedMin;
    public float speedMax;
    private float speed;
    private float now;

    private void OnEnable()
    {
        // Enabling the component restarts the timer from the current time.
        now = Time.time;
        speed = Random.Range(speedMin,speedMax);
        
    }

    private void Update()
    {
        if (Time.time-now>=speed)
        {
            speed = Random.Range(speedMin, speedMax);
            now = Time.time;
                SoundManager.PlaySound(soundnamne, 5f);
       
        }
    }
}
