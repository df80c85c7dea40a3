using UnityEngine;

/// <summary>
/// <para>広告ネットワークのプラグイン.</para>
/// </summary>
#pragma warning disable
public class ZucksAdNetworkPlugin: MonoBehaviour
{

    private static void FluctSDKSetBannerConfiguration(string mediaId)
    {
        DebugEx.AdLog ("FluctSDKSetBannerConfiguration()");
    }

    public static void SetMediaId(string mediaId)
    {
        FluctSDKSetBannerConfiguration (mediaId);
    }

    }

#pragma warning restore
