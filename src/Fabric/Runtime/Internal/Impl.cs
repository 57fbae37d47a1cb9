/*
 * Base runtime that logs Initialize as unimplemented; Make always constructs the Android subclass.
 */
using UnityEngine;
using Fabric.Internal.Runtime;

namespace Fabric.Runtime.Internal
{
  internal class Impl {
    protected const string Name = "Fabric";

    public virtual string Initialize() {
      Fabric.Internal.Runtime.Utils.Log(Name, "Method Initialize () is unimplemented on this platform");
      // Unsupported platforms return an empty string rather than null.
      return string.Empty;
    }

    public static Impl Make() {
      return new AndroidImpl();
    }
  }
}
