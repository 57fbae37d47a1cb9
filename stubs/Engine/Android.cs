// Stand-in for Unity's Android bridge as the in-tree plug-in pieces use it: AndroidJavaProxy, the
// base of a C# class that implements a Java interface (Google Play Games' JavaInterfaceProxy).
// There is no Java VM here, so nothing ever calls a proxy from Java.
namespace UnityEngine
{
    public class AndroidJavaProxy
    {
        /// <summary>The Java interface this proxy implements, as its class name.</summary>
        public readonly string javaInterfaceName;

        public AndroidJavaProxy(string javaInterface)
        {
            this.javaInterfaceName = javaInterface;
        }
    }
}
