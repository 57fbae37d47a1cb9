// isb_Game, part: see Scenes.cs. Only the inspector values without which the code cannot run,
// each with a comment.
using System;
using Assets.Scripts.Production_line;
using Assets.Scripts.Production_line.Tasks;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        private static void BuildMenuAndPanels(GameObject canvas)
        {
            foreach (Type type in new[] { typeof(Menu), typeof(TopBar), typeof(PanelManager), typeof(Tutorial), typeof(Settings), typeof(Sounds), typeof(Notifications) })
                new GameObject(type.Name).AddComponent(type);
        }
    }
}
