/*
 * Declares a class whose only method, the static print, has an empty body.
 */
using UnityEngine;
public class MyPrint 
{
    public static void print()
    {

    }
}
