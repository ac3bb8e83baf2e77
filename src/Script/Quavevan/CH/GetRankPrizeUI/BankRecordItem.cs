/*
 * One bank record row. UpdateUI fills the time, count, type and uid from a record and activates
 * the row, finding its texts on first use.
 */
using UnityEngine;
using UnityEngine.UI;

public class BankRecordItem : MonoBehaviour {

    private Text time;
    private Text count;
    private Text type;
    private Text id_t;

	public void FindChild()
    {
        type = Tool.FindFormatLocal(transform, "grid/type").GetComponent<Text>();
        count = Tool.FindFormatLocal(transform, "grid/count").GetComponent<Text>();
        time = Tool.FindFormatLocal(transform, "grid/time").GetComponent<Text>();
        id_t = Tool.FindFormatLocal(transform, "grid/id").GetComponent<Text>();
    }
    public void UpdateUI(JSONObject data)
    {
        // FindChild runs only while type is unset, so the lookups happen once per row.
        if (type == null)
        {
            FindChild();
        }
        gameObject.SetActive(true);
        time.text = data.GetString("time");
        count.text = data.GetString("count");
        // Type 1 shows the deposit label; any other value shows the withdraw label.
        type.text = data.GetInt("type")==1 ? "存储" : "取出";
        id_t.text = data.GetInt64("uid").ToString();
    }
}
