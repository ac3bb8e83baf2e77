/*
 * Once SetMove is called, flies the coin toward that uid's gold counter each frame, then hides it
 * and plays a coin sound on arrival.
 */
using UnityEngine;

public class FishCoin : MonoBehaviour
{
    public bool move;
    public long uid;
    private void Update()
    {
        if (move)
        {
            // Speed scales with screen width: at 640 pixels wide it is 1000 units per second
            // instead of 2000.
            transform.position = Vector2.MoveTowards(transform.position, FishGameController.UI.FindPlayerByID(uid).goldOrIngot.transform.position, 2000 * Time.deltaTime *( Screen.width/1280f));
            if (Vector3.Distance(transform.position, FishGameController.UI.FindPlayerByID(uid).goldOrIngot.transform.position) < 0.1f)
            {
                transform.gameObject.SetActive(false);
                SoundManager.PlaySound("SHZ/金币");
                move = false;
            }
        }
    }

    public void SetMove(long uid)
    {
        this.uid = uid;
        move = true;
    }
}
