/*
 * Gives game code one static entry point to the IgaworksUnityPluginAOS plugin. Init must run
 * first: it loads the plugin, registers the reward and offerwall listeners, routes the
 * offerwall-closed callback to UiMgr.ins, opens a session and resumes LiveOps. SetUserId then
 * initializes LiveOps and hooks the registration id callback. The other methods forward their
 * arguments unchanged.
 */
using UnityEngine;

using IgaworksUnityAOS;

public class IgaworksMgr
{
    static IgaworksUnityPluginAOS.onReceiveRegistrationId dh;

    public static void Init ()
    {
        IgaworksUnityPluginAOS.InitPlugin ();

        IgaworksUnityPluginAOS.Common.startApplication ();

        IgaworksUnityPluginAOS.Adpopcorn.setClientRewardEventListener ();
        IgaworksUnityPluginAOS.Adpopcorn.setAdpopcornOfferwallEventListener ();
        IgaworksUnityPluginAOS.Adpopcorn.setSensorLandscapeEnable (true);
        IgaworksUnityPluginAOS.Adpopcorn.setAdpopcornOfferwallEventListener ();
        // The method group binds whatever UiMgr.ins holds at this moment, so ins must be set
        // before Init runs, and later changes to ins do not rebind the callback.
        IgaworksUnityPluginAOS.OnClosedOfferwallPage = UiMgr.ins.OnClosedOfferwallPage;

        // Init opens a session itself, so calling StartSession straight after Init would call
        // startSession and LiveOps.resume a second time.
        IgaworksUnityPluginAOS.Common.startSession ();

        // Setting Live Ops
        IgaworksUnityPluginAOS.LiveOps.resume ();
        IgaworksUnityPluginAOS.LiveOps.setNotificationIconStyle ("app_icon", "app_icon", "ff00C4FF");
    }

    public static void SetUserId (string strId)
    {
        // The user id is set before LiveOps is initialized, and the Java listener is enabled
        // before the C# callback is assigned.
        IgaworksUnityPluginAOS.Common.setUserId (strId);

        // Setting Live Ops
        IgaworksUnityPluginAOS.LiveOps.initialize ("YOUR_GCM_SENDER_ID");
        IgaworksUnityPluginAOS.LiveOps.setRegistrationIdEventListener();

        IgaworksUnityPluginAOS.OnReceiveRegistrationId = mOnReceiveRegistrationId;
    }

    // Adpopcorn
    public static void GetPendingRewards ()
    {
        IgaworksUnityPluginAOS.Adpopcorn.getClientPendingRewardItems();
    }

    static public void StartSession ()
    {
        IgaworksUnityPluginAOS.Common.startSession ();

        // Setting Live Ops
        IgaworksUnityPluginAOS.LiveOps.resume ();
    }

    static public void EndScession ()
    {
        // Ending a session also calls flushTargetingData, the same call the public
        // flushTargetingData method makes on its own.
        IgaworksUnityPluginAOS.Common.endSession ();

        // Setting Live Ops
        IgaworksUnityPluginAOS.LiveOps.flushTargetingData ();
    }

    static public void OpenOfferwall ()
    {
        IgaworksUnityPluginAOS.Adpopcorn.openOfferwall ();
    }

    // Live Ops
    public static void setNormalClientPushEvent(long second, string contentText, int eventId, bool alwaysIsShown) {
        IgaworksUnityPluginAOS.LiveOps.setNormalClientPushEvent(second, contentText, eventId, alwaysIsShown);
    }

    public static void setBigTextClientPushEvent(long second, string contentText, string bigContentTitle, string bigText, string summaryText, int eventId, bool alwaysIsShown) {
        IgaworksUnityPluginAOS.LiveOps.setBigTextClientPushEvent(second, contentText, bigContentTitle, bigText, summaryText, eventId, alwaysIsShown);
    }

    public static void cancelClientPushEvent(int eventId) {
        IgaworksUnityPluginAOS.LiveOps.cancelClientPushEvent(eventId);
    }

    /// <summary>
    /// The static type of userData picks the overload: 5 selects int, 5L long, 5f float, and each
    /// forwards to the matching plugin overload.
    /// </summary>
    public static void setTargetingData(string userGroup, int userData) {
        IgaworksUnityPluginAOS.LiveOps.setTargetingData(userGroup, userData);
    }
    public static void setTargetingData(string userGroup, long userData) {
        IgaworksUnityPluginAOS.LiveOps.setTargetingData(userGroup, userData);
    }
    public static void setTargetingData(string userGroup, float userData) {
        IgaworksUnityPluginAOS.LiveOps.setTargetingData(userGroup, userData);
    }
    public static void setTargetingData(string userGroup, bool userData) {
        IgaworksUnityPluginAOS.LiveOps.setTargetingData(userGroup, userData);
    }
    public static void setTargetingData(string userGroup, string userData) {
        IgaworksUnityPluginAOS.LiveOps.setTargetingData(userGroup, userData);
    }
    public static void EnableService(bool enable) {
        IgaworksUnityPluginAOS.LiveOps.enableService (enable);
    }

    public static void flushTargetingData () {
        IgaworksUnityPluginAOS.LiveOps.flushTargetingData ();
    }

    /// <summary>
    /// Calls the parameterless initialize, while SetUserId passes a string argument to initialize.
    /// </summary>
    public static void LiveOpsInitialize() {
        IgaworksUnityPluginAOS.LiveOps.initialize ();
    }

    public static void LiveOpsResume() {
        IgaworksUnityPluginAOS.LiveOps.resume ();
    }


    public static void mOnReceiveRegistrationId (string regId)
    {
        Debug.Log("ReceiveRegistrationId :::: Registration ID" + regId);
    }

	static public void setAdpopcornOfferwallEventDelegate ()
	{
	}
}
