/*
 * Builds dot-separated identifier strings. AppNamespace picks a debug or release base with
 * Debug.isDebugBuild, and each other property appends a suffix through Wrap; e.g.
 * AchievementNamespace is the base plus ".gamecenter.achievement".
 */
using UnityEngine;

public static class NamespaceInfo
{
	public static string AppNamespace
	{
		get{
			return Debug.isDebugBuild ? "br.com.zalvotor.dodgethisdev" : "com.zalrizo.dodgethistm";
		}
	}
	public static string IAPNamespace {get{return Wrap(AppNamespace,"iap");}}
	public static string AchievementNamespace {get{return Wrap(GameCenterNamespace,"achievement");}}
	public static string GameCenterNamespace {get{return Wrap(AppNamespace, "gamecenter");}}
	public static string LeadeboardNamespace {get{return Wrap(GameCenterNamespace, "leaderboard");}}
	public static string AdHocNamespace {get {return Wrap(AppNamespace,"adhoc");}}
	public static string AdhocGameCenter {get {return Wrap(AdHocNamespace,"gamecenter");}}

	public static string Wrap(string baseNamespace, string suffix)
	{
		return baseNamespace + "." + suffix;
	}


}
