// Stands in for the AdColony ad SDK's Unity side (an SDK no registry serves; only InterstitialAd
// and Zone are in the tree): the Ads object whose queue runs actions on the frame loop, the zone
// constants and type, and the JSON encoder that Zone uses. There is no native SDK here: no ad is
// ever loaded, so destroying one only logs.
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace AdColony
{
    public enum AdZoneType
    {
        Interstitial = 0,
        Native = 1
    }

    public static class Constants
    {
        public const string ZoneIdentifierKey = "zone_id";
        public const string ZoneTypeKey = "type";
        public const string ZoneEnabledKey = "enabled";
        public const string ZoneRewardedKey = "rewarded";
        public const string ZoneViewsPerRewardKey = "views_per_reward";
        public const string ZoneViewsUntilRewardKey = "views_until_reward";
        public const string ZoneRewardAmountKey = "reward_amount";
        public const string ZoneRewardNameKey = "reward_name";
    }

    /// <summary>Encodes AdColony's Hashtables as JSON. The __BB_OBFUSCATOR_ members are the names
    /// under which Zone's obfuscator-made members call Encode.</summary>
    public static class AdColonyJson
    {
        public static string Encode(object json)
        {
            return JsonConvert.SerializeObject(json);
        }

        public static string __BB_OBFUSCATOR_BAABB(Hashtable json) { return Encode(json); }
        public static string __BB_OBFUSCATOR_BABBAB(Hashtable json) { return Encode(json); }
        public static string __BB_OBFUSCATOR_BBABBB(Hashtable json) { return Encode(json); }
    }

    /// <summary>The SDK's object on the frame loop: actions queued from any thread run in its Update.</summary>
    public class Ads : MonoBehaviour
    {
        private static Ads sharedGameObject;
        private readonly List<Action> updateOnMainThreadActions = new List<Action>();

        public static Ads SharedGameObject
        {
            get
            {
                if (sharedGameObject == null)
                {
                    GameObject go = new GameObject("AdColony");
                    DontDestroyOnLoad(go);
                    sharedGameObject = go.AddComponent<Ads>();
                }
                return sharedGameObject;
            }
        }

        public void EnqueueAction(Action action)
        {
            lock (updateOnMainThreadActions)
            {
                updateOnMainThreadActions.Add(action);
            }
        }

        private void Update()
        {
            Action[] actions;
            lock (updateOnMainThreadActions)
            {
                actions = updateOnMainThreadActions.ToArray();
                updateOnMainThreadActions.Clear();
            }
            foreach (Action action in actions)
                action();
        }

        public static void DestroyAd(string id)
        {
            Debug.Log("[AdColony] destroy ad " + id + ": no native ad is loaded");
        }
    }
}
