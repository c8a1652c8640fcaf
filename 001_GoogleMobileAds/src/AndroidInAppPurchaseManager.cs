/*
 * Callback interfaces reporting an integer result or failure, or a string.
 */
using UnityEngine;

public interface IMyAction
{
    void actDone(int value);
    void actFalied();
}

public interface IActionRestorePurchase
{
    void act(string str);
}
