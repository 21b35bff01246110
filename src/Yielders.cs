/*
 * Shares one WaitForEndOfFrame object that coroutines can yield instead of making a new one each
 * time.
 */
using UnityEngine;

public static class Yielders
{
    public static readonly WaitForEndOfFrame EndOfFrame = new WaitForEndOfFrame();
}
