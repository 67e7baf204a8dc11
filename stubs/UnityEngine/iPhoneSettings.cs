// Stand-in for the Unity engine's iPhoneSettings and iPhoneNetworkReachability: reachability from the machine's network interfaces.
using System.Net.NetworkInformation;

namespace UnityEngine
{
	public enum iPhoneNetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaWiFiNetwork
	}

	public static class iPhoneSettings
	{
		public static iPhoneNetworkReachability internetReachability
		{
			get
			{
				iPhoneNetworkReachability result = iPhoneNetworkReachability.NotReachable;
				foreach (NetworkInterface n in NetworkInterface.GetAllNetworkInterfaces())
				{
					// Any up, non-loopback, non-WWAN interface, wired included, reports WiFi;
					// carrier needs all others to be WWAN.
					if (n.OperationalStatus != OperationalStatus.Up || n.NetworkInterfaceType == NetworkInterfaceType.Loopback) continue;
					if (n.NetworkInterfaceType == NetworkInterfaceType.Wwanpp || n.NetworkInterfaceType == NetworkInterfaceType.Wwanpp2)
						result = iPhoneNetworkReachability.ReachableViaCarrierDataNetwork;
					else
						return iPhoneNetworkReachability.ReachableViaWiFiNetwork;
				}
				return result;
			}
		}
	}
}
