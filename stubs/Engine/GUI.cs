// Stand-in for Unity's immediate-mode GUI class as the in-tree plug-in pieces (PririNo's
// ScreenWriter, the notifications' DebugConsole) call it from OnGUI. There is no screen: nothing is
// drawn, no button is ever pressed, a scroll view keeps its position and a text area its text.
namespace UnityEngine
{
    public class GUI
    {
        public static void Label(Rect position, string text)
        {
        }

        /// <summary>True when the button was clicked this frame: never, as no pointer reaches it.</summary>
        public static bool Button(Rect position, string text)
        {
            return false;
        }

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
        {
            return scrollPosition;
        }

        public static void EndScrollView()
        {
        }

        public static string TextArea(Rect position, string text)
        {
            return text;
        }
    }
}
