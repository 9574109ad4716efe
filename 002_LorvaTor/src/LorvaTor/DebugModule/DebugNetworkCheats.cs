/*
 * A debug command that stresses the server link by disconnecting and reconnecting repeatedly. At
 * most one run exists at a time. Its coroutine handle is kept in a static field, set when the run
 * starts on the ApplicationManager object. The handle is cleared either by the stop command or by
 * the coroutine itself when it finishes.
 */
using LorvaTor.LoggerModule;
using UnityEngine;
using Logger = LorvaTor.LoggerModule.Logger;

namespace LorvaTor.DebugModule
{
    public static class DebugNetworkCheats
    {
        private static Coroutine rapidDisconnectReconnectCoroutine = null;

        [Debug(EDebugCategory.Network, "Simulate Rapid Disconnection and Reconnection")]
        public static void RapidDisconnectReconnect(float timeBetweenDisconnectAndReconnect = 0.2f, int numberOfExecutions = 10)
        {
            if (rapidDisconnectReconnectCoroutine == null)
            {
                // A request made while a run is active is ignored, not queued. With the defaults a
                // run makes 10 cycles of 0.2 s disconnected and 0.2 s connected, about 4 seconds
                // in all.
                rapidDisconnectReconnectCoroutine = MonoSingleton<ApplicationManager>.Instance.StartCoroutine(RapidDisconnectReconnectCoroutine(timeBetweenDisconnectAndReconnect, numberOfExecutions));
            }
        }

        [Debug(EDebugCategory.Network, "Stop Simulating Rapid Disconnection and Reconnection")]
        public static void StopRapidDisconnectReconnect()
        {
            if (rapidDisconnectReconnectCoroutine != null)
            {
                MonoSingleton<ApplicationManager>.Instance.StopCoroutine(rapidDisconnectReconnectCoroutine);
                // Clearing the handle lets a new run be started.
                rapidDisconnectReconnectCoroutine = null;
            }
        }

        private static System.Collections.IEnumerator RapidDisconnectReconnectCoroutine(float timeBetweenDisconnectAndReconnect, int numberOfExecutions)
        {
            Logger.Log("QuickDisconnectReconnect: Begin", ELogType.Debug);
            for (int i = 0; i < numberOfExecutions; ++i)
            {
                // The logged try number counts from 0.
                Logger.Log(string.Format("QuickDisconnectReconnect: Try: {0} ", i), ELogType.Debug);
                TM_NordadexManager.Instance.ServerConnection.ServerConnection.Disconnect();
                yield return new WaitForSeconds(timeBetweenDisconnectAndReconnect);
                TM_NordadexManager.Instance.ServerConnection.ServerConnection.Reconnect();
                yield return new WaitForSeconds(timeBetweenDisconnectAndReconnect);
            }
            Logger.Log("QuickDisconnectReconnect: End", ELogType.Debug);
            // Clearing the handle here lets a completed run be followed by a new one without
            // calling the stop command.
            rapidDisconnectReconnectCoroutine = null;
        }
    }
}
