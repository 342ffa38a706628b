/*
 * Picks a random index weighted by the given values. Each weight is optionally inverted with 1 -
 * p, raised to equalizeFactor, and laid end to end as a range. A random point in the total then
 * selects the range that contains it.
 */
using UnityEngine;

public static class ProbabilityPicker
{
    public static int GetIDByProbability(float[] probabilities, float equalizeFactor, bool favorLowValues)
    {
        float totalP = 0;

        ProbabilityPickerData[] pickerData = new ProbabilityPickerData[probabilities.Length];

        for (int i = 0; i < probabilities.Length; i++)
        {
            float thisP = probabilities[i];

            if (favorLowValues)
            {
                thisP = 1 - thisP;
            }

            thisP = Mathf.Pow(thisP, equalizeFactor);


            pickerData[i] = new ProbabilityPickerData(totalP, totalP + thisP, i);

            totalP += thisP;

        }

        // Unity's float Random.Range includes both ends, so the top value still falls in the last
        // range.
        float randomValue = UnityEngine.Random.Range(0, totalP);

        for (int i = 0; i < pickerData.Length; i++)
        {
            // Example: weights 0.2 and 0.8 with factor 1 give ranges 0–0.2 and 0.2–1, and a draw
            // of 0.5 returns 1. With favorLowValues the weights become 0.8 and 0.2. A draw on a
            // shared boundary goes to the lower index.
            if (randomValue >= pickerData[i].probabilityMinRange && randomValue <= pickerData[i].probabilityMaxRange)
            {
                return pickerData[i].myID;
            }
        }

        // if for some reason nothing else was picked
        return 0;

    }

    public class ProbabilityPickerData
    {
        public float probabilityMinRange, probabilityMaxRange;

        public int myID;
        public ProbabilityPickerData(float minRange, float maxRange, int id)
        {
            probabilityMinRange = minRange;
            probabilityMaxRange = maxRange;
            myID = id;
        }
    }

}
