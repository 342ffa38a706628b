/*
 * Shuffles the array in place, swapping each slot with a random one at or after it, and returns
 * the same array.
 */
using UnityEngine;

public static class ShuffleArray
{
    public static T[] ShuffleArr<T>(T[] arr)
    {
        for (int i = 0; i < arr.Length; i++)
        {
            T tmp = arr[i];
            int rdmIndex = Random.Range(i, arr.Length);
            arr[i] = arr[rdmIndex];
            arr[rdmIndex] = tmp;
        }

        return arr;
    }
}
