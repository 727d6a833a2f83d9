// Stand-in for the game's ad service: it shows no ad and only writes which ad was asked for.
using System;

public static class VisitADHelper
{
    public static void ShowAD() => Console.WriteLine("VisitADHelper.ShowAD: an ad is asked for");

    public static void ShowADVideoRewarded() => Console.WriteLine("VisitADHelper.ShowADVideoRewarded: a rewarded video ad is asked for");
}
