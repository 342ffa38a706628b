/*
 * Hides this object at start while the local clock is still before midnight of the configured
 * date, so it only appears from that day on.
 */
using UnityEngine;
using System;

public class DisableBeforeDate : MonoBehaviour
{
    public int day;
    public int month;
    public int year;
    private DateTime enableOnDate;

    void Start()
    {
        // Day, month and year must form a real date; DateTime throws on out-of-range parts, such
        // as the zero defaults.
        enableOnDate = new DateTime(year, month, day);
        DateTime now = DateTime.Now;
        if (now < enableOnDate)
        {

            gameObject.SetActive(false);
        }
    }
}
