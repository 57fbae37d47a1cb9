/*
 * Captures Unity log messages into two buffers and shows one of them in an on-screen scroll view.
 * Awake calls Subscribe, which attaches HandleLog to Application.logMessageReceived. The display
 * buffer gets stack traces only when StackTrace is set, while the buffer returned by GetLogs
 * always gets them. The panel draws only while Show is true, and either the backquote key or the
 * Console button toggles it.
 */
using System;
using System.Text;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications.Helpers
{
    public class DebugConsole : MonoBehaviour
    {
        public Rect ButtonRect = new Rect(0, 0, 200, 80);
        public Rect PosRect = new Rect(0, 80, 1000, 1000);
        public Rect ViewRect = new Rect(0, 0, 1000, 1000);
        public bool Show = false;

        public bool StackTrace;
        /// <summary>
        /// Lets Subscribe attach HandleLog at most once, so repeated calls do not add every entry
        /// twice.
        /// </summary>
        private bool _logsEnabled;
        private readonly StringBuilder _sb = new StringBuilder();
        private readonly StringBuilder _logs = new StringBuilder();
        private bool _toggleActive;
        private Vector2 _scrollPosition;

        public string GetLogs()
        {
            return _logs.ToString();
        }

        public void Update()
        {
            if (Input.GetKeyDown(KeyCode.BackQuote))
            {
                // This runs even while Show is false, so the panel may already be open once Show
                // is set.
                _toggleActive = !_toggleActive;
            }
        }

        public void OnGUI()
        {
            if (!Show) return;

            if (GUI.Button(ButtonRect, "Console"))
            {
                _toggleActive = !_toggleActive;
            }

            if (!_toggleActive) return;
            _scrollPosition = GUI.BeginScrollView(PosRect, _scrollPosition, ViewRect);
            // The text area is 50 narrower than the content view: 950 wide for the default 1000.
            GUI.TextArea(new Rect(0, 0, ViewRect.width - 50, ViewRect.height), _sb.ToString());
            GUI.EndScrollView();
        }

        public void HandleLog(string logString, string stackTrace, LogType type)
        {
            _sb.AppendLine(logString);
            if (StackTrace) _sb.AppendLine(stackTrace);

            _logs.AppendLine(logString);
            _logs.AppendLine(stackTrace);
        }

        public void Subscribe()
        {
            if (_logsEnabled) return;

            Application.logMessageReceived += HandleLog;
            _logsEnabled = true;
        }

        public void Awake()
        {
            Subscribe();
        }
    }
}
