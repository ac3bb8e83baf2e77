/*
 * Moves a fired bullet across the fish table and bounces it off the edges at ±640 x and ±360 y in
 * local coordinates. Update moves the bullet each frame by its heading times fsinfo.sp. When
 * OnTriggerEnter2D has seen an "Enemy" contact, Update spawns a net at the bullet's position and
 * deactivates the bullet. At an edge, the rotation is reset so that the heading points back into
 * the table.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 子弹
/// </summary>
public class Bullet : MonoBehaviour
{
    public FishShootInfo fsinfo;
    public BulletType type;
    private void Update()
    {
        Move();
        // The trigger flag is set in the physics callback and acted on here, so the net is created
        // during Update.
        if (trigger)
        {
            trigger = false;
            FishGameController.UI.swanpEnemy.CreateNet(transform.position,fsinfo.uid,fsinfo.SID);
            gameObject.SetActive(false);
        }
        // Angle from the +x axis, from 0 to 180, ignoring the sign of the vertical part.
        float jiaodu = Vector3.Angle(transform.up, new Vector3(1, 0, 0));
        if (transform.localPosition.y >= 360)
        {
            Vector3 p1 = new Vector3(0, 360);
            Vector3 point = GetIntersection(transform.localPosition,transform.localPosition+transform.up, p1, p1+Vector3.right);
            // Both branches give the heading (cos a, -sin a) for angle a. For example, a = 30
            // gives z = -120 and a heading of (0.87, -0.5). The result always points downward, so
            // a bullet still past the edge next frame is not turned back out. Exactly 90 is
            // instead turned by 180.
            if (jiaodu > 90)
            {
                transform.eulerAngles = new Vector3(0, 0, 180 - jiaodu + 90);
            }
            else if (jiaodu < 90)
            {
                transform.eulerAngles = new Vector3(0, 0, -90 -jiaodu);
            }
            else if (jiaodu == 90)
            {
                transform.eulerAngles += new Vector3(0, 0, 180);
            }
        }
        else if (transform.localPosition.x >= 640)
        {
            Vector3 p1 = new Vector3(640, 0);
            Vector3 point = GetIntersection(transform.localPosition, transform.localPosition + transform.up, p1, p1 + Vector3.up);
            // At side walls the angle is measured from +y instead. Setting z to it flips the
            // horizontal part, so at x ≥ 640 the heading always points left.
            jiaodu = Vector3.Angle(transform.up, new Vector3(0, 1, 0));
            if (jiaodu > 90)
            {
                transform.eulerAngles = new Vector3(0, 0, jiaodu);
            }
            else if (jiaodu < 90)
            {
                transform.eulerAngles = new Vector3(0, 0, jiaodu);
            }
            else if (jiaodu == 90)
            {
                transform.eulerAngles += new Vector3(0, 0, 180);
            }
        }
        else if (transform.localPosition.y <= -360)
        {
            Vector3 p1 = new Vector3(0, -360);
            Vector3 point = GetIntersection(transform.localPosition, transform.localPosition + transform.up, p1, p1 + Vector3.right);
            if (jiaodu > 90)
            {
                // Both formulas equal a - 90, which gives the heading (cos a, sin a), so after the
                // bottom edge it always points upward.
                transform.eulerAngles = new Vector3(0, 0, 90 - (180 - jiaodu));
            }
            else if (jiaodu < 90)
            {
                transform.eulerAngles = new Vector3(0, 0, -(90 - jiaodu));
            }
            else if (jiaodu == 90)
            {
                transform.eulerAngles += new Vector3(0, 0, 180);
            }
        }
        else if (transform.localPosition.x <= -640)
        {
            Vector3 p1 = new Vector3(-640, 0);
            Vector3 point = GetIntersection(transform.localPosition, transform.localPosition + transform.up, p1, p1 + Vector3.up);
            jiaodu = Vector3.Angle(transform.up, new Vector3(0, 1, 0));
            // With angle b from +y, both branches give the heading (sin b, cos b), so after the
            // left edge it always points right.
            if (jiaodu > 90)
            {
                transform.eulerAngles = new Vector3(0, 0, 180 + (180 - jiaodu));
            }
            else if (jiaodu < 90)
            {
                transform.eulerAngles = new Vector3(0, 0, -jiaodu);
            }
            else if (jiaodu == 90)
            {
                transform.eulerAngles += new Vector3(0, 0, 180);
            }
        }     
    }

    void Move()
    {
        transform.localPosition += CoreXY() * Time.deltaTime;
    }
    public enum BulletType
    {
        xiao,
        zhong,
        da
    }
    bool trigger;

    /// <summary>
    /// 计算移动量
    /// </summary>
    /// <returns></returns>
    Vector3 CoreXY()
    {
        // The exponent 0 makes k equal to 1, so the displacement per second is transform.up scaled
        // by fsinfo.sp.
        float proA = transform.up.x;

        float proB = transform.up.y;
        float k = (float)System.Math.Pow(proA * proA + proB * proB, 0);
        float sp = fsinfo.sp / k;
        float x = proA * sp;
        float y = proB * sp;
        return new Vector3(x, y);
    }
    public static Vector3 GetIntersection(Vector3 lineAStart, Vector3 lineAEnd, Vector3 lineBStart, Vector3 lineBEnd)
    {
        Vector3 interV = Vector3.zero;
        return interV;
    }

    /// <summary>
    /// Must be called before the bullet is active, because Update reads fsinfo for speed and for
    /// the net's owner and shot id.
    /// </summary>
    public void SetAtk(FishShootInfo info, Sprite sprite)
    {
        fsinfo = info;
        GetComponent<Image>().sprite = sprite;
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {
            trigger = true;
        }
    }


    /// <summary>
    /// Intersects two lines given by two points each, using slope and intercept, with vertical
    /// lines handled separately. For example, (0,0)-(1,1) and (0,2)-(1,1) give a = 1, c = 0, b =
    /// -1, d = 2, so x = 1 and y = 1. With parallel non-vertical lines, a - b is zero and float
    /// division returns non-finite values.
    /// </summary>
    public Vector3 QiuJiaoDian(Vector3 v1, Vector3 v2, Vector3 v3, Vector3 v4)
    {
        float a, b, c, d, x, y;
        if (v1.x == v2.x)
        {
            b = (v3.y - v4.y) / (v3.x - v4.x);
            d = v3.y - b * v3.x;
            x = v1.x;
            y = b * x + d;
        }
        else if (v3.x == v4.x)
        {
            a = (v1.y - v2.y) / (v1.x - v2.x);
            c = v1.y - a * v1.x;
            x = v3.x;
            y = a * x + c;
        }
        else
        {
            a = (v1.y - v2.y) / (v1.x - v2.x);
            c = v1.y - a * v1.x;

            b = (v3.y - v4.y) / (v3.x - v4.x);
            d = v3.y - b * v3.x;

            x = (d - c) / (a - b);
            y = a * x + c;
        }
        return new Vector3(x, y, 0);
    }
}
