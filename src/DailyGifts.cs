/*
 * Decides on start whether to show the daily gift window, using a day counter and a last-gift time
 * kept through SecureValues. With no LastPlayTime key in PlayerPrefs, it shows the window and
 * stores the current time and day 1. Otherwise it shows the window only if more than a day has
 * passed since the stored time and the stored day is below days, then stores now and the next day.
 */
using UnityEngine;
using System;

public class DailyGifts : MonoBehaviour
{
    public GameObject giftGui;
    public int days;

    private void Start()
    {
        giftGui.SetActive(false);

        int curDay = SecureValues.GetCurDay();

        // Once the stored day is past days, the component turns itself off and skips every date
        // check.
        if (curDay > days)
        {
            enabled = false;
            return;
        }

        DateTime now = System.DateTime.Now;
        DateTime lastPlayTime = System.DateTime.Now;

        if (PlayerPrefs.HasKey("LastPlayTime"))
        {
            lastPlayTime = SecureValues.GetDateLate();
        }
        else
        {
            curDay = 1;
            giftGui.SetActive(true);

            SecureValues.SetDateLate(now.ToString());
            SecureValues.SetCurDay(curDay.ToString());
        }

        if (System.DateTime.Compare(lastPlayTime, now) <= 0)
        {
            TimeSpan ts = now - lastPlayTime;
            if (ts.TotalDays > 1)
            {
                curDay = SecureValues.GetCurDay();
                if (curDay < days)
                {
                    giftGui.SetActive(true);

                    SecureValues.SetDateLate(now.ToString());
                    SecureValues.SetCurDay((curDay+1).ToString());
                }
            }
        }
    }
}
