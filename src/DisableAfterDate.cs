/*
 * Hides this object at start once the local clock has reached midnight of the configured day,
 * month and year.
 */
using UnityEngine;
using System;

public class DisableAfterDate : MonoBehaviour
{
    public int day;
    public int month;
    public int year;
    private DateTime disableOnDate;

    void Start()
    {
        // Day, month and year must form a real date; DateTime throws on out-of-range parts, such
        // as the zero defaults.
        disableOnDate = new DateTime(year, month, day);
        DateTime now = DateTime.Now;
        if (now >= disableOnDate)
        {
            gameObject.SetActive(false);
        }
    }
}
