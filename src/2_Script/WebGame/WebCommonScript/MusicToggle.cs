/*
 * Makes a button an on/off switch for either music or sound volume. On enable it reads the level
 * from SoundManager and shows tog when on or targetToggel when off. Each click flips the state,
 * swaps the two objects and writes 0.8 or 0 back.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class MusicToggle : MonoBehaviour,IPointerClickHandler
{
    public MusicType type;
    public GameObject tog;
    public GameObject targetToggel;

    bool choose = true;

    void OnEnable()
    {
        switch (type)
        {
            case MusicType.sound:
                // 0.8 is the level a click writes, so any level from 0.8 up reads as on; a level
                // of 0.5 shows targetToggel.
                if (SoundManager.Sound >= 0.8f)
                    choose = true;
                else
                    choose = false;

                tog.SetActive(choose);
                targetToggel.SetActive(!choose);
                break;
            case MusicType.music:
                if (SoundManager.Music >= 0.8f)
                    choose = true;
                else
                    choose = false;

                tog.SetActive(choose);
                targetToggel.SetActive(!choose);
                break;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        choose = !choose;

        Debug.Log(choose);

        tog.SetActive(choose);
        targetToggel.SetActive(!choose);
        // Any type other than music goes to the sound branch here.
        if (type == MusicType.music)
        {
            if (choose)
                SoundManager.SetMusic(0.8f);
            else
                SoundManager.SetMusic(0);
        }
        else
        {
            if (choose)
                SoundManager.SetSound(0.8f);
            else
                SoundManager.SetSound(0);
        }
    }
}
