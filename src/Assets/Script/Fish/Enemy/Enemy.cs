/*
 * Runs one enemy fish that swims forward and reacts to being killed or hit by skills. Update moves
 * it along its facing direction unless it is dead or frozen. BulletBomb ends its life: it records
 * the killer, shows the death visual, pays out coins and gold, and starts DiedHide, which later
 * deactivates the object. OnEnable resets every flag and visual so a deactivated enemy can be
 * enabled again as a fresh fish.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using UnityEngine;
using UnityEngine.UI;

public enum EnemySize
{
    small,
    middle,
    big,
    boss
}

public class Enemy : MonoBehaviour
{
    bool go=true;
    public EnemySize size;                     
    public long killuid;
    public long killscore;
    public FishInfo fishInfo;

    Transform idle;
    Transform died;
    Transform atk;

    Transform ice;
    Transform fire;
    /// <summary>
    /// Time before which Update skips movement. SkillIce pushes it forward.
    /// </summary>
    float stopMoveTime;
    bool atkTrigger;    
    bool isFireing;

    private void Awake()
    {
        idle = transform.Find("idle");
        died = transform.Find("died");
        atk = transform.Find("atk");
        ice = transform.Find("ice");
        fire = transform.Find("fire");
    }

    private void OnEnable()
    {
        go=true;
        isFireing = false;
        atkTrigger = false;
        transform.GetComponent<BoxCollider2D>().enabled = true;
        stopMoveTime = Time.time;
        if (size == EnemySize.boss)
        {
            // DiedHide fades a boss to zero alpha, so re-enabling must restore it.
            GetComponent<CanvasGroup>().alpha = 1;
        }
        idle.gameObject.SetActive(true);
        if(died!=null)
            died.gameObject.SetActive(false);
        if (atk != null)
            atk.gameObject.SetActive(false);
        // Only died and atk are null-checked, so ice, fire and idle children must exist.
        ice.gameObject.SetActive(false);
        fire.gameObject.SetActive(false);
    }

    private void Update()
    {
        if (go && Time.time >= stopMoveTime)
        {
            Move(1);
        }
    }


    public void Move(int frame = 1)
    {
        transform.localPosition += CoreXY(frame) * Time.deltaTime;
    }


    Vector3 CoreXY(int frame)
    {
        float speed = fishInfo.speed;
        float x = transform.up.x;
        float y = transform.up.y;
        // Any base raised to the power zero gives 1, so p is 1 and pp equals speed.
        float p = (float)(System.Math.Pow(x * x + y * y, 0));
        float pp=(speed / p);
        float xx = x * pp;
        float yy = y * pp;
        // For example, with up (0,1), speed 2 and frame 1, this returns (0,2), which Move
        // multiplies by deltaTime.
        return new Vector3(xx, yy)* frame;
    }

    public void SetFish(FishInfo info)
    {
        fishInfo = info;
    }

    public void BulletBomb(long uid,long score)
    {
        killuid = uid;
        killscore = score;
        SoundManager.PlaySound("Fish/GetEffect");
        // Disabling the collider and clearing go stops further hits and stops movement.
        transform.GetComponent<BoxCollider2D>().enabled = false;
        go = false;
        idle.gameObject.SetActive(false);
        if (died != null)
        {
            died.gameObject.SetActive(true);
        }
        else if (atk != null)
            atk.gameObject.SetActive(true);
        SwanpCoin();
        StartCoroutine(DiedHide());
    }

    IEnumerator DiedHide()
    {
        if (size == EnemySize.boss)
        {
            CanvasGroup group = GetComponent<CanvasGroup>();
            // At 0.005 per fixed step, a full fade from 1 takes 200 fixed updates.
            while (group.alpha > 0)
            {
                group.alpha -= 0.005f;
                yield return new WaitForFixedUpdate();
            }
        }
        yield return new WaitForSeconds(5);
        gameObject.SetActive(false);
    }

    public void SwanpCoin()
    {
        FishCoins fishCoins = FaceManager.Playface("FishCoins", transform.position, 5).GetComponent<FishCoins>();
        // Integer division: a type of 3 gives (3+4)/2 = 3.
        fishCoins.Swanp(killuid, killscore, (fishInfo.type+4)/2);
        // The killer's gold grows by killscore, and the display is then refreshed with the new
        // total.
        FishGameController.UI.FindPlayerByID(killuid).fishplayerinfo.gold += killscore;
        FishGameController.UI.FindPlayerByID(killuid).UpdateGoldOrScore(FishGameController.UI.FindPlayerByID(killuid).fishplayerinfo.gold);
    }

    public void Atk()
    {
        idle.gameObject.SetActive(false);
        atk.gameObject.SetActive(true);
    }

    public void FinishAtk()
    {
        idle.gameObject.SetActive(true);
        atk.gameObject.SetActive(false);
    }


    public void SwanpDiamond()
    {
    }

    public void SkillIce()
    {
        ice.gameObject.SetActive(true);
        // Movement pauses for 4 seconds. The ice visual stays until OnFinishIce is called.
        stopMoveTime = Time.time + 4;
    }

    public void OnFinishIce()
    {
        ice.gameObject.SetActive(false);
    }


    public void SkillFire()
    {
        fire.gameObject.SetActive(true);
        isFireing = true;
    }
    public void OnFinishFire()
    {
        fire.gameObject.SetActive(false);
        isFireing = false;

    }
}
