/*
 * Avatar choice in a toggle list: InitHead loads heads/head plus the index and keeps it, and a
 * toggle click copies it to PlayerController.UI.index.
 */
using UnityEngine;
using UnityEngine.UI;


public class PlayerHeadItem : MonoBehaviour
{
    public RawImage head;
    
    string index;
    private void Awake()
    {
        GetComponent<MyToggle>().onClick.AddListener(OnToggle);
    }


    public void InitHead(string index)
    {
        if (head == null)
        {
            head = transform.GetComponent<RawImage>();
        }
        this.index = index.ToString();
        head.texture = Resources.Load<Texture>("heads/head" + index);
    }
    public void UpdateUI()
    {
        GetComponent<MyToggle>().OnClick();
    }

    public void OnToggle()
    {
        PlayerController.UI.index = index;
    }
}
