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
        private static void BuildProductionLine(GameObject canvas)
        {
            foreach (Type type in new[] { typeof(ProductionController), typeof(Production), typeof(Storehouse), typeof(Parking), typeof(Subassemblies), typeof(HumanResources), typeof(Era), typeof(CarSeller), typeof(ExpressLine) })
                new GameObject(type.Name).AddComponent(type);
        }
    }
}
