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
        private static void BuildRewards(GameObject canvas)
        {
            foreach (Type type in new[] { typeof(Achievements), typeof(Tasks), typeof(DailyLogin), typeof(Bonuses), typeof(QuickUpgrades), typeof(OfflineIncomeManager), typeof(Merchant), typeof(GreatOffer), typeof(Bankruptcy), typeof(Ads), typeof(RedeemCode) })
                new GameObject(type.Name).AddComponent(type);
        }
    }
}
