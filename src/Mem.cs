/*
 * Sets every element of a char, int, uint, float or byte array to zero in place, one overload per
 * element type; a null array throws.
 */
using UnityEngine;

public class Mem
{
    public static void ZeroMemory(char[] Arry)
    {
        char kEmpty = '\0';
        for (int i = 0; i < Arry.Length; ++i)
 		    Arry[i]	= kEmpty;
    }
    public static void ZeroMemory(int[] Arry)
    {
        for (int i = 0; i < Arry.Length; ++i)
 		    Arry[i]	=  0;
    }

    public static void ZeroMemory(uint[] Arry)
    {
        for (int i = 0; i < Arry.Length; ++i)
 		    Arry[i]	=  0;
    }

    public static void ZeroMemory(float[] Arry)
    {
        for (int i = 0; i < Arry.Length; ++i)
 		    Arry[i]	=  0;
    }

    public static void ZeroMemory(byte[] Arry)
    {
        for (int i = 0; i < Arry.Length; ++i)
 		    Arry[i]	=  0;
    }
}
