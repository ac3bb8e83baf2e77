/*
 * Plays a sound through the static SoundManager when this UI element is clicked, with soundType
 * choosing which clip.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class SoundItem : MonoBehaviour ,IPointerClickHandler {
    public SoundType soundType = SoundType.click1;
    public string soundName = "";
    public void OnPointerClick(PointerEventData eventData)
    {

        OnClick();

    }
    public void OnClick()
    {
        // nul plays the custom soundName and click1 plays the shared "click" clip, while click2 to
        // click4 and any other value play nothing.
        switch (soundType)
        {
          
            case SoundType.nul:
                SoundManager.PlaySound(soundName);
                break;
            case SoundType.click1:
                SoundManager.PlaySound("click");
                break;
            case SoundType.click2:
            case SoundType.click3:
            case SoundType.click4:
                break;
            default:
                break;
        }
    }
}
