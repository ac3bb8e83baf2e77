/*
 * Plays the background-change wave. Go stores the wave info, switches the music, loads the new
 * background sprite and starts the object at x -700. Update then moves it each frame by CoreXY
 * times the frame time and pins the image to the parent's position. Once x passes 700, it hides
 * itself, restores the main music and asks the game UI to apply the new background.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Wave : MonoBehaviour
{
    public Image img;
    FishWaveInfo fwinfo;
    bool go = false;

    public void Go(FishWaveInfo info)
    {
        fwinfo = info;
        SoundManager.PlayMusic("fish/soundbg" + info.bg.ToString());
        img.sprite = Resources.Load<Sprite>("Fish/bg" + info.bg.ToString());
        gameObject.SetActive(true);
        go = true;
        transform.localPosition = new Vector3(-700, 0, 0);
    }

    private void Update()
    {
        if (go)
        {
            transform.localPosition += CoreXY()*Time.deltaTime;
            img.transform.position = transform.parent.position;
            if (transform.localPosition.x > 700)
            {
                go = false;
                gameObject.SetActive(false);
                SoundManager.PlayMusic("fish/BGMusic_Main");
                FishGameController.UI.SetBg(fwinfo.bg);
            }
        }
    }

    private Vector3 CoreXY()
    {
        // An unrotated object has up (0, 1), which takes this branch and slides along x from -700
        // toward 700.
        if (transform.up.x==0)
        {
            return new Vector3(fwinfo.speed,0);
        }
        if (transform.up.y==0)
        {
            return new Vector3(0,fwinfo.speed);
        }
        // Any value raised to the power 0 gives 1, so ss is 1. The result is up scaled by speed:
        // up (0.6, 0.8) with speed 100 gives (60, 80).
        float ss = (float)Math.Pow(transform.up.x * transform.up.x + transform.up.y * transform.up.y, 0);
        float c = fwinfo.speed / ss;
        float x = transform.up.x * c;
        float y = transform.up.y * c;
        return new Vector3(x,y);
    }
}
