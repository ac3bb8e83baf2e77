/*
 * Shows the device battery level as a percentage on a slider and label, read on enable and then
 * about once a second. The colours turn red below 20 and green from 20 to 100.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class GetBullety : MonoBehaviour
{
    Color full = Color.green;
    Color lose = Color.red;
    Image fileImg; 
    Image kuangImg;
    Text Bullet;
    float time;
    Slider slider;
    void OnEnable()
    {
        slider = transform.GetComponent<Slider>();
        fileImg= transform.Find("Fill").Find("Fill").GetComponent<Image>();
        kuangImg= transform.Find("Background").GetComponent<Image>();
        Bullet = transform.Find("re").GetComponent<Text>();
        time = Time.time;
        Change();
    }

    int Get()
    {
        try
        {
            // Any read or parse failure, such as a missing file, returns -1.
            return int.Parse(File.ReadAllText("/sys/class/power_supply/battery/capacity"));

        }
            catch (System.Exception e)
        {

        }
        return -1;
    }

    void Update()
    {
        if ((Time.time - time) > 1)
        {
            time = Time.time;
            Change();
        }
    }
    void Change()
    {
        // Each Get call reads the file anew, so one refresh reads it several times.
        Bullet.text = Get() + "%";
        if (Get() < 20)
        {
            Bullet.color = kuangImg.color = fileImg.color = lose;

        }
        else if (Get() >=20&&Get()<50)
        {
            Bullet.color = kuangImg.color = fileImg.color = full;

        }
        else if(Get() >= 50 && Get() <= 100)
        {
            Bullet.color = kuangImg.color = fileImg.color = full;
        }

        slider.value = Get() / 100f;
        
    }
}
