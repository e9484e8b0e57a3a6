/*
 * Array helpers that work in place: Push fills a free slot, and RemoveAt shifts later items left
 * and then shrinks the array.
 */
using System;

namespace BRASAREX.WelmeRen.Common
{
    public static class ArrayExtensions
    {
        public static int Push<T>(this T[] source, T value)
        {
            // A slot counts as free when it equals default(T), such as null or 0. If there is no
            // free slot, -1 is returned and the array is unchanged.
            int pos = Array.IndexOf(source, default(T));
            if (pos != -1)
            {
                source[pos] = value;
            }

            return pos;
        }

        public static void RemoveAt<T>(ref T[] arr, int index)
        {
            for (int i = index; i < arr.Length - 1; i++)
            {
                arr[i] = arr[i + 1];
            }

            Array.Resize(ref arr, arr.Length - 1);
        }
    }
}
