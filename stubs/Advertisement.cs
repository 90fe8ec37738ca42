// Stand-in for the ad SDK that the game's AD class calls. There is no ad network here: showing an ad
// prints that one was shown and counts it.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static int ShownCount { get; private set; }

        public static void Show()
        {
            ShownCount++;
            Console.WriteLine("Advertisement shown (" + ShownCount + ")");
        }
    }
}
