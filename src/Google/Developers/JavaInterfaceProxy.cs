/*
 * Abstract base handing a Java interface name to AndroidJavaProxy.
 */
using UnityEngine;

namespace Google.Developers {
    public abstract class JavaInterfaceProxy : AndroidJavaProxy {
        public JavaInterfaceProxy(string javaInterface) : base(javaInterface){}
    }
}
