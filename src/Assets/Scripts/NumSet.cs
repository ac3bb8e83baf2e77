/*
 * Draws a number as a row of digit sprites under a grid transform, and can count it down once per
 * second. Set builds the text from a sign prefix, the absolute value and an optional "w" suffix,
 * clones the template image until the grid has enough children, gives each character its sprite
 * and hides leftovers. SetChange draws the start value and keeps the prefix, suffix flag and path
 * so Update can redraw through Set until the count reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 数字类型，第二个Grid子节点数为0，storke单位为1，
/// 比例4：3, 颜色跟随parent节点颜色
/// </summary>
public class NumSet : MonoBehaviour
{
    public Transform grid;
    public Image item;

    /// <summary>
    /// Remaining countdown in displayed units (already divided by 10000 when the suffix is on);
    /// Update lowers it by elapsed seconds.
    /// </summary>
    public float num;
    private bool IsChange;
    private bool IsEndW;
    public string str = "";
    private string fuhao;
    private string path;

    void Awake()
    {
        IsChange = false;
    }
  
    void Update()
    {
        if (IsChange)
        {
          
      
            // Once num drops to 0.1 or below, the countdown stops and a final 0 is drawn.
            if (num>0.1f)
            {
                num -= Time.deltaTime;
                int value = (int)System.Math.Ceiling((double)num);
                // num is in displayed units, so with the suffix on it is scaled back up for Set to
                // divide again: num 2.4 gives 3, passed as 30000, drawn as 3w.
                Set(fuhao, IsEndW ? (long)value * 10000 : value, IsEndW, path);
               
            }

            else
            {
                IsChange = false;
                Set(fuhao, 0, IsEndW, path);


            }
           
        }
    }

    /// <summary>
    /// The sign is never taken from value: its magnitude is drawn and callers pass any sign as the
    /// fuhao prefix. With no path, nonnegative values use the yellow set and negative ones the
    /// white set.
    /// </summary>
    public void Set(string fuhao,long value,bool endW = false,string path = null)
    {


        if (path == null)
        {
            if (value >= 0)
            {
                path = "NumBers/YellowNum";

            }
            else
            {
                path = "NumBers/WhiteNum";

            }
        }

        if (value<0)
        {
            value = -value;
        }

        if (endW)
        {
            // Integer division truncates, so 25000 becomes 2 and is drawn as 2w.
            value = value / 10000;
        }

        gameObject.SetActive(true);
        str = fuhao;
        if (grid==null)
        {
            grid = this.transform;
        }
        if (item == null)
        {
            item = this.transform.GetChild(0).GetComponent<Image>();
        }
       

        str += value.ToString();
        //默认wan为数量级
        if (endW)
        {
            str += "w";
        }

        int length = str.Length;
        //通过图片父节点控制数字长度
        int gen = length - grid.transform.childCount;

        // Clones the template once per missing child: "+123w" (5 characters) on a grid with 2
        // children adds 3. The grid never shrinks; surplus children are hidden below.
        for (int i = 0; i < gen; i++)
        {
            var add = Instantiate(item);
            add.transform.SetParent(grid);
            add.transform.localScale = Vector3.one;
        }

        for (int i = 0; i < grid.transform.childCount; i++)
        {
            if (i < length)
            {
                // Every character, including the prefix and "w", names its own sprite inside the
                // chosen folder.
                var st = Resources.Load<Sprite>(path + "/" + str.Substring(i,1));
                if (st==null)
                {
                    Debug.LogError("空路径："+path + "/" + str.Substring(i, 1));
                }
                grid.transform.GetChild(i).GetComponent<Image>().sprite = st;

                grid.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                grid.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        //调整坐标
        grid.GetComponent<MY.MyGrideUpdate>().RePostion(true);

    }

    public void SetChange(string fuhao, float value, bool endW, string path = null)
    {
        this.fuhao = fuhao;
        IsEndW = endW;
        this.path = path;


        if (path == null)
        {
            if (value >= 0)
            {
                path = "NumBers/YellowNum";

            }
            else
            {
                path = "NumBers/WhiteNum";

            }
        }

        if (value < 0)
        {
            value = -value;
        }

        if (endW)
        {
            value = value / 10000;
        }

        gameObject.SetActive(true);
        IsChange = true;
        num = value;
        str = fuhao;
        if (grid == null)
        {
            grid = this.transform;
        }
        if (item == null)
        {
            item = this.transform.GetChild(0).GetComponent<Image>();
        }


        str += value.ToString();
        //默认wan为数量级
        if (endW)
        {
            str += "w";
        }

        int length = str.Length;
        //通过图片父节点控制数字长度
        int gen = length - grid.transform.childCount;

        for (int i = 0; i < gen; i++)
        {
            var add = Instantiate(item);
            add.transform.SetParent(grid);
            add.transform.localScale = Vector3.one;
        }

        for (int i = 0; i < grid.transform.childCount; i++)
        {
            if (i < length)
            {
                var st = Resources.Load<Sprite>(path + "/" + str.Substring(i, 1));
                if (st == null)
                {
                    Debug.LogError("空路径：" + path + "/" + str.Substring(i, 1));
                }
                grid.transform.GetChild(i).GetComponent<Image>().sprite = st;

                grid.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                grid.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        //调整坐标
        grid.GetComponent<MY.MyGrideUpdate>().RePostion(true);

    }
}
