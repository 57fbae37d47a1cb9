// Stands in for the Java bridge of the Google Play Games plug-in (Google.Developers.JavaObjWrapper
// and the Java API interfaces it wraps) that the in-tree TokenResult, PlayerStatsObject and
// Stats_LoadPlayerStatsResultObject build on. There is no Java VM here: a call reaches no Java
// object; it is logged and gives the default value of its type.
using System;
using UnityEngine;

namespace Google.Developers
{
    public class JavaObjWrapper
    {
        private readonly IntPtr raw;

        public JavaObjWrapper(IntPtr rawObject)
        {
            this.raw = rawObject;
        }

        public T InvokeCall<T>(string name, string sig, params object[] theArgs)
        {
            Debug.LogWarning("No Java VM: call of " + name + sig + " gives no value");
            return default(T);
        }

        public static int GetStaticIntField(string clsName, string name)
        {
            Debug.LogWarning("No Java VM: field " + clsName + "." + name + " gives no value");
            return 0;
        }

        public static float GetStaticFloatField(string clsName, string name)
        {
            Debug.LogWarning("No Java VM: field " + clsName + "." + name + " gives no value");
            return 0f;
        }
    }
}

namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>The result of a Google API call.</summary>
    public interface Result
    {
        Status getStatus();
    }

    /// <summary>The status of a Google API call, wrapping its Java object.</summary>
    public class Status : global::Google.Developers.JavaObjWrapper
    {
        public Status(IntPtr ptr) : base(ptr)
        {
        }
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    /// <summary>A player's statistics.</summary>
    public interface PlayerStats
    {
    }

    /// <summary>The result of loading a player's statistics.</summary>
    public interface Stats_LoadPlayerStatsResult : global::Com.Google.Android.Gms.Common.Api.Result
    {
        PlayerStats getPlayerStats();
    }
}
