/*
 * Declares a BaoZhen subtype whose constructor only calls the base one.
 */
using UnityEngine;

public class HelloKitty : BaoZhen
{
    public HelloKitty()
        : base()
    {
    }
}
