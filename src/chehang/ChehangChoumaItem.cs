/*
 * One chip button: it shows its value, reports clicks to CHGameController.UI.chouma, and on
 * Windows swaps the mouse cursor for an image of the chip while hovered. SetChouMa must run before
 * a click, since choumaCount otherwise stays at its default of 1.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ChehangChoumaItem : MonoBehaviour,  IPointerClickHandler,IPointerEnterHandler, IPointerExitHandler
{

    public long choumaCount = 1;
    public NumSet gold;

    public int index;

    public void SetChouMa(int choumaindex)
    {
        index = choumaindex;
        choumaCount = CHGameController.UI.choumas[choumaindex];

        if (gold == null)
        {
            // The number display is looked up once from a child named gold.
            gold = transform.Find("gold").GetComponent<NumSet>();
        }
        gold.Set("", CHGameController.UI.choumas[choumaindex], true, "NumBers/YellowNum");
    }
    public void Init()
    {
        if (rotate == null)
        {
            // The first child is cached once and hidden on each reset.
            rotate = transform.GetChild(0);
        }
        
        rotate.gameObject.SetActive(false);
        transform.GetComponent<Button>().interactable = true;
    }

    public void ShowChoose()
    {

        transform.GetComponent<Button>().interactable = false;

    }



    public void OnPointerClick(PointerEventData eventData)
    {
        // The value is pushed to the row before Choose, so the row holds the clicked amount.
        CHGameController.UI.chouma.choumaCount = choumaCount;
        CHGameController.UI.chouma.Choose(this);
    }

    private Texture2D ClickedCursorImg;
    private Transform rotate;

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            if (CHGameController.UI.IsChoumaTb == true)
            {
                ChangeCI();
            }
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            CancleCI();
        }
    }

    public void ChangeCI()
    {
        // The cursor texture is loaded from Resources by chip index, e.g. chehang2/2 for the third
        // chip; the hotspot is the top-left corner.
        ClickedCursorImg = Resources.Load<Texture2D>("chehang2/" + index.ToString());
        Cursor.SetCursor(ClickedCursorImg, Vector2.zero, CursorMode.ForceSoftware);
    }

    public void CancleCI()
    {
        // Null restores the default cursor.
        Cursor.SetCursor(null, Vector2.zero, CursorMode.ForceSoftware);
    }
}
