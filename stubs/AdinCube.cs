// Stand-in for the AdinCube ad SDK: Interstitial.Show() shows no ad.
public static class AdinCube
{
    public static class Interstitial
    {
        public static void Show() { UnityEngine.Debug.Log("[AdinCube] interstitial (stand-in: no ad shown)"); }
    }
}
