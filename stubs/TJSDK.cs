// Stand-in for the TJ ad and billing SDK (TJSingleton, TJSDK, TJMiniAd.TJMain, AdLocation): ads report ready and
// "show" by printing, then call back true; a payment always calls back false (unpaid) unless a test's own call has
// set payResult; banner, awake-time and remove-ad calls print. Only the members the game calls.
using System;
using UnityEngine;

public class TJSingleton<T> where T : new()
{
    static T instance;
    public static T Instance => instance == null ? instance = new T() : instance;
}

public class TJSDK
{
    /// <summary>
    /// What PayAndroid answers: false (unpaid). Only a test sets it.
    /// </summary>
    public bool payResult;

    public void Setup() { Console.WriteLine("[TJSDK] Setup"); }
    public bool IsInsertReady() => true;
    public bool IsIncentReady() => true;

    public void ShowInsert(Action<bool> callback)
    {
        Console.WriteLine("[TJSDK] ShowInsert");
        callback?.Invoke(true);
    }

    public void ShowIncent(Action<bool> callback)
    {
        Console.WriteLine("[TJSDK] ShowIncent");
        callback?.Invoke(true);
    }

    public void PayAndroid(string price, string name, string desc, Action<bool> callback)
    {
        Console.WriteLine($"[TJSDK] PayAndroid {price} {name}: {(payResult ? "paid" : "unpaid")}");
        callback(payResult);
    }

    public AdLocation.AdLocState GetAdLocState() => AdLocation.AdLocState.Open;
    public void CloseBanner() { Console.WriteLine("[TJSDK] CloseBanner"); }
    public void SetAwakeTime(int time) { Console.WriteLine("[TJSDK] SetAwakeTime " + time); }
    public void RemoveAd() { Console.WriteLine("[TJSDK] RemoveAd"); }
}

public class AdLocation
{
    public enum AdLocState
    {
        Open,
        Close,
    }
}

namespace TJMiniAd
{
    public class InsertData
    {
        public Sprite insertSprite_portrait = new Sprite { name = "tjmini_insert" };
    }

    public class IconData
    {
        public Sprite iconSprite = new Sprite { name = "tjmini_icon" };
    }

    public class TJMain
    {
        public static TJMain Instance = new TJMain();
        public bool isInsertReady() => true;
        public bool isIconReady() => true;
        public InsertData GetInsertData() => new InsertData();
        public IconData GetIconData() => new IconData();
        public void ShowInsertEvent() { Console.WriteLine("[TJMain] ShowInsertEvent"); }
        public void ShowIconEvent() { Console.WriteLine("[TJMain] ShowIconEvent"); }
    }
}
