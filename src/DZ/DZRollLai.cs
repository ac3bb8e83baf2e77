/*
 * Spins a card around its Y axis and flashes random faces between back-facing phases before it
 * lands on the requested card. Roll arms it. Update turns it each frame, reads rotation.y to tell
 * facing from turned away, and counts phase changes in change. At 4 it sets the real card, stops
 * once y <= 0, snaps y to zero and fires the stored callback once.
 */
using UnityEngine;

public class DZRollLai : MonoBehaviour {


    private float rollSpeed = -900;

    bool roll;
    int card;

    public CallBack call;
    public void Roll( int cardid , CallBack back) {

        // Reset so a reused card again shows two random faces: change goes to 1 and 3 while
        // facing, and to 2 and 4 while turned away.
        change = 0;

        gameObject.SetActive(true);

        if (back!=null) {
            call = back;
        }

        card = cardid;
        GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("Cards/-1");
        transform.rotation = new Quaternion( 0,-0.7f,0,0);
        roll = true;
    }

    private int change =0;
    void Update() {
        if (roll) {
            transform.rotation *= Quaternion.Euler(0,rollSpeed*Time.deltaTime,0);
            
            if (transform.rotation.y > -0.7f && transform.rotation.y < 0.7f) {
                if (change ==4) {
                    //最后一把改变花色和点色
                    GetComponent<DZCard>().SetCard( card,null);
                    //到位
                    if (transform.rotation.y <= 0) {
                        roll = false;

                        transform.rotation = new Quaternion( transform.rotation.x,0,transform.rotation.z,1);

                        if (call!=null) {
                            call();
                            call = null;
                        }
                    }
                } else {
                    if (change %2==0) {
                        change++;
                        int rad = Random.Range( 0,13);
                        GetComponent<DZCard>().SetCard( rad,null);
                    }
                }

            } else {
                if (transform.rotation.y >=0.7f || transform.rotation.y <=-0.7f) {

                    if (change %2!=0) {
                        change++;
                    }
                    GetComponent<DZCard>().SetCard( -1,null);
                }
            }
        }
    }

}
