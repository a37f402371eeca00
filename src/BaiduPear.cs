/*
 * Declares a BaoZhen subtype whose constructor adds nothing to the base.
 */
using UnityEngine;

public class BaiduPear : BaoZhen
{
    public BaiduPear()
    {
    }
}
