/*
 * Checks internet reachability by requesting a URL and watching the request frame by frame from
 * Update. It has two independent paths. In the first, Ping calls queue callbacks, and a single
 * request answers all of them through Pong. In the second, a loop started by Initialize keeps
 * requesting, sets IsConnected and pauses between successful pings. IsConnected raises
 * OnPingValueChanged only when its value flips. Nothing runs until Initialize sets the
 * instantiated flag, which also replaces PingIpUrl with the URL from the application's network
 * parameters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LorvaTor.EltaVio
{
    public class NetworkChecker : MonoSingleton<NetworkChecker>
    {
        /// <summary>
        /// Receives the current state when IsConnected changes value, and also whenever a listener
        /// is attached through AttachPingLoopListener.
        /// </summary>
        public Action<bool> OnPingValueChanged;

        // Private variables
        private bool _pingRequested;
        private bool _pingInProgress;
        private float _curWaitTimeLeft;
        private WWW _WWWRequest;

        // ping loop
        private bool m_IsConnected;
        private bool m_IsInstantiated;
        private bool _pingLoopRequested;
        private bool _pingLoopInProgress;
        private bool _pingLoop;
        private bool _pingLoopActive;
        private WWW _WWWRequestLoop;
        private float _curWaitTimeLeftLoop;
        private float _nextPingWaitTime;
        private bool _waitingToTriggerNextPing;


        // Public variables
        public string PingIpUrl = "https://clients3.google.com/generate_204";
        public float PingTimeoutDuration = 5.0f;  //5 seconds
        /// <summary>
        /// Pause after a completed loop request before the next one starts; after a timeout the
        /// loop retries on the next frame without this pause.
        /// </summary>
        private float TriggerNextPingWait = 2.0f; // 2 seconds

        /// <summary>
        /// Utils for Ping
        /// </summary>
        private readonly List<Action<bool>> mCallbackList = new List<Action<bool>>(4);

        private void RaiseOnPingValueChanged()
        {
            if (null != OnPingValueChanged)
                OnPingValueChanged(m_IsConnected);
        }

        public bool IsConnected
        {
            get
            {
                return m_IsConnected;
            }
            set
            {
                if (m_IsConnected != value)
                {
                    m_IsConnected = value;
                    RaiseOnPingValueChanged();
                }
            }
        }

        /// <summary>
        /// Must be called before Update does anything; the loop request flag set here makes the
        /// first loop request go out on the next Update.
        /// </summary>
        public void Initialize()
        {
            m_IsInstantiated = true;
            PingIpUrl = TorsaNix.Foundation.CoreApplication.Instance.NetworkParameters.PingUrl;
            _pingLoopActive = true;
            _pingLoopRequested = true;
            // run the ping, the first time around
        }

        void Update()
        {
            if (!m_IsInstantiated)
                return;

            // update ping result
            if (_pingRequested)
            {
                // Only one one-shot request runs at a time, because Ping sets this flag only when
                // no request is in progress; later callers join mCallbackList instead.
                _pingRequested = false;
                _pingInProgress = true;

                _curWaitTimeLeft = PingTimeoutDuration;
                _WWWRequest = new WWW(PingIpUrl);
            }

            // check ping progress
            if (_pingInProgress)
            {
                // The timeout is counted down with frame time, so a 5 second timeout at 60 frames
                // per second expires after about 300 frames.
                _curWaitTimeLeft -= Time.deltaTime;

                if (_WWWRequest.isDone)
                {
                    // Request came back on time
                    Pong(false);
                }
                else if (_curWaitTimeLeft <= 0.0f)
                {
                    // Request timed out
                    Pong(true);
                }
            }


            // handle the loop
            if (_pingLoopActive)
            {
                // This counter keeps falling while a request runs and is only reset when a request
                // completes, so the next ping starts no sooner than TriggerNextPingWait after
                // completion.
                _nextPingWaitTime -= Time.deltaTime;

                // update ping result
                if (_pingLoopRequested)
                {
                    _pingLoopRequested = false;
                    _pingLoopInProgress = true;

                    _curWaitTimeLeftLoop = PingTimeoutDuration;
                    _WWWRequestLoop = new WWW(PingIpUrl);
                    _waitingToTriggerNextPing = false;

                }
                else if (_waitingToTriggerNextPing && _nextPingWaitTime <= 0.0f)
                {
                    // Time to trigger next ping!
                    _pingLoopRequested = true;
                }

                // check ping progress
                if (_pingLoopInProgress)
                {
                    _curWaitTimeLeftLoop -= Time.deltaTime;

                    if (_WWWRequestLoop.isDone)
                    {
                        // Request came back on time
                        _pingLoopInProgress = false;
                        // A finished request with an error text counts as disconnected, so only an
                        // error-free response sets the loop result to true.
                        _pingLoop = true && String.IsNullOrEmpty(_WWWRequestLoop.error);
                        IsConnected = _pingLoop;

                        _waitingToTriggerNextPing = true;
                        _nextPingWaitTime = TriggerNextPingWait;
                    }
                    else if (_curWaitTimeLeftLoop <= 0.0f)
                    {
                        // Request timedout
                        _pingLoopRequested = true;
                        // On timeout the request flag is set again, so the next frame starts a new
                        // request at once instead of waiting for the pause.
                        _pingLoopInProgress = false;

                        _pingLoop = false;
                        IsConnected = _pingLoop;

                        _waitingToTriggerNextPing = false;
                    }
                }
            }
        }

        public void Ping(Action<bool> aCallback)
        {
            // The callback is answered by the next Pong, whether a request is already running or
            // one is started here.
            mCallbackList.AddUnique(aCallback);
            if (!_pingInProgress)
                _pingRequested = true;
        }

        private void Pong(bool aTimedOut)
        {
            // Finish ping
            _pingInProgress = false;

            // Reports true only when the request finished in time with no error text.
            bool wInternetOK = !aTimedOut && String.IsNullOrEmpty(_WWWRequest.error);

            // Call back
            _WWWRequest.Dispose();
            _WWWRequest = null;

            for (int i = 0; i < mCallbackList.Count; ++i)
                mCallbackList[i](wInternetOK);

            // Clearing after the calls means each callback registered for this ping is invoked
            // once.
            mCallbackList.Clear();
        }

        public void AttachPingLoopListener(Action<bool> aCallback)
        {
            OnPingValueChanged += aCallback;
            // Raising here gives the new listener the current state at once, but it also notifies
            // every listener already attached.
            RaiseOnPingValueChanged();
        }

        public void DetachPingLoopListener(Action<bool> aCallback)
        {
            OnPingValueChanged -= aCallback;
        }

        /// <summary>
        /// Returns the last loop result, which is set together with IsConnected, so the two agree.
        /// </summary>
        public bool PingLoopIsOk()
        {
            return _pingLoop;
        }
    }
}
