/*
 * Computes upgrade durations, coin prices and crystal skip costs for stands, parkings and
 * storehouses from a building level. Times and prices are recursive: level 1 sets a base, and each
 * higher level multiplies the previous level's value by a factor that shrinks in later level
 * bands. Time bonuses and quick-upgrade multipliers enter only at level 1, so they scale every
 * later level too. The price powerup factor is applied once, after the raw recursion.
 */
using System;
using UnityEngine;

public class UpgradeTimeAndPrice : Singleton<UpgradeTimeAndPrice>
{
    public float GetStandUpgradeTime(int lvl)
    {
        if (lvl == 1)
        {
            return 180 * Singleton<Bonuses>.Instance.GetReduceConstrucionTime() * Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.StandUpgradeTime, false, false);
        }
        if (lvl >= 2 && lvl <= 4)
        {
            // Each call recomputes the whole chain down to level 1. Before multipliers, level 2 is
            // 180 * 2.8 = 504 and level 3 is 504 * 2.8 = 1411.2.
            return GetStandUpgradeTime(lvl - 1) * 2.8f;
        }
        if (lvl >= 5 && lvl <= 9)
        {
            return GetStandUpgradeTime(lvl - 1) * 1.4f;
        }
        if (lvl >= 10 && lvl <= 14)
        {
            return GetStandUpgradeTime(lvl - 1) * 1.2f;
        }
        return GetStandUpgradeTime(lvl - 1) * 1.1f;
    }

    public long GetStandUpgradePrice(int lvl)
    {
        // The cast to long drops the raw price's fraction before the powerup factor is applied.
        // Convert.ToInt64 then rounds the scaled result to the nearest whole value.
        return Convert.ToInt64((long)StandUpgradePrice(lvl) * Singleton<PowerupsController>.Instance.GetCheaperBuildingsUpgradeFactor());
    }

    private double StandUpgradePrice(int lvl)
    {
        if (lvl == 1)
        {
            return 1000;
        }
        if (lvl >= 2 && lvl <= 4)
        {
            // For example, level 4 is 1000 * 3 * 3 * 3 = 27000, and level 5 is then 27000 * 2.3 =
            // 62100.
            return StandUpgradePrice(lvl - 1) * 3;
        }
        if (lvl >= 5 && lvl <= 9)
        {
            return StandUpgradePrice(lvl - 1) * 2.3;
        }
        if (lvl >= 10 && lvl <= 14)
        {
            return StandUpgradePrice(lvl - 1) * 2;
        }
        if (lvl >= 15 && lvl <= 19)
        {
            return StandUpgradePrice(lvl - 1) * 1.6;
        }
        return StandUpgradePrice(lvl - 1) * 1.3;
    }

    public long GetParkingAndStorehouseUpgradePrice(int lvl)
    {
        return Convert.ToInt64((long)ParkingAndStorehouseUpgradePrice(lvl) * Singleton<PowerupsController>.Instance.GetCheaperBuildingsUpgradeFactor());
    }

    public double ParkingAndStorehouseUpgradePrice(int lvl)
    {
        if (lvl == 1)
        {
            return 1000;
        }
        if (lvl >= 2 && lvl <= 9)
        {
            return ParkingAndStorehouseUpgradePrice(lvl - 1) * 1.8;
        }
        if (lvl >= 10 && lvl <= 19)
        {
            return ParkingAndStorehouseUpgradePrice(lvl - 1) * 1.5;
        }
        if (lvl >= 20 && lvl <= 29)
        {
            return ParkingAndStorehouseUpgradePrice(lvl - 1) * 1.3;
        }
        // Only levels 30 to 39 reach this branch, because levels 20 to 29 already return above.
        if (lvl >= 20 && lvl <= 39)
        {
            return ParkingAndStorehouseUpgradePrice(lvl - 1) * 1.2;
        }
        return ParkingAndStorehouseUpgradePrice(lvl - 1) * 1.15;
    }

    public float GetParkingAndStorehouseUpgradeTime(int lvl, UpgradeBuildingType upgradeBuildingType)
    {
        if (lvl == 1)
        {
            // Parking uses the parking quick upgrade. Every other building type uses the
            // storehouse one.
            return 120 * Singleton<Bonuses>.Instance.GetReduceConstrucionTime() * Singleton<QuickUpgrades>.Instance.GetUpgrade(upgradeBuildingType == UpgradeBuildingType.Parking ? QuickUpgradeType.ParkingUpgradeTime : QuickUpgradeType.StorehouseUpgradeTime, false, false);
        }
        if (lvl >= 2 && lvl <= 9)
        {
            // Before multipliers, level 2 is 120 * 1.7 = 204.
            return GetParkingAndStorehouseUpgradeTime(lvl - 1, upgradeBuildingType) * 1.7f;
        }
        if (lvl >= 10 && lvl <= 19)
        {
            return GetParkingAndStorehouseUpgradeTime(lvl - 1, upgradeBuildingType) * 1.2f;
        }
        return GetParkingAndStorehouseUpgradeTime(lvl - 1, upgradeBuildingType) * 1.05f;
    }

    public int AmountOfCrystalsToSkipUpgradeOfStand(int lvl)
    {
        if (lvl <= 14)
        {
            return 10;
        }
        if (lvl <= 19)
        {
            return 15;
        }
        return 20;
    }
    public int AmountOfCrystalsToSkipUpgradeOfParkingOrStorehouse(int lvl)
    {
        if (lvl <= 30)
        {
            return 10;
        }
        if (lvl <= 40)
        {
            return 15;
        }
        return 20;
    }
    public int AmountOfCrystalsToSkipBuildOfStand(int idx)
    {
        return idx == 1 ? 3 : 10;
    }
}
