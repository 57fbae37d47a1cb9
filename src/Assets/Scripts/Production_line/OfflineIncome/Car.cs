/*
 * Models one car for offline income. A static table gives each car type a tap count and five
 * resource amounts. The main constructor turns the tap count into production and selling times and
 * copies the resource amounts. GetCarSellValue prices the car from a weighted resource cost,
 * scaled by the ideal-parts count, which SetIdealPartsNumber can change later. A second
 * constructor builds an already sold car that carries only a selling time and a fixed value, and
 * pricing returns that value unchanged.
 */
using System;
using System.Collections.Generic;


namespace Assets.Scripts.Production_line.OfflineIncome
{
    public class Car
    {
        public readonly CarType Type;
        public readonly int SecondsToSell;
        public readonly int SecondsToProducePerStand;
        /// <summary>
        /// The number of ideal parts, which the price formula divides by 5, so 5 gives the top of
        /// the price range. It is the only mutable field, so the price of an unsold car can change
        /// after construction.
        /// </summary>
        private int idealPartsNumber;
        /// <summary>
        /// True only for cars built by the sold-car constructor. It makes GetCarSellValue return
        /// soldValue and skip the resource formula.
        /// </summary>
        private readonly bool isSold;
        /// <summary>
        /// The per-type resource amounts below are copied from CarTable by the type constructor.
        /// They stay 0 for sold cars.
        /// </summary>
        private readonly int fifthResource;
        private readonly int firstResource;
        private readonly int soldValue;
        private readonly int fourthResource;
        private readonly int secondResource;
        private readonly int thirdResource;
    
        /// <summary>
        /// Base data for each type. Taps sets the production and selling time, and the five
        /// resource counts feed GetTotalResourceCost. Each type passed to the type constructor
        /// needs an entry with all six keys, or the indexer throws KeyNotFoundException. The field
        /// is readonly, but the inner dictionaries can still be edited at runtime.
        /// </summary>
        public readonly static Dictionary<CarType, Dictionary<CarParams, int>> CarTable = new Dictionary<CarType, Dictionary<CarParams, int>>
        {
            {CarType.Compact, new Dictionary<CarParams, int>
                {
                    {CarParams.Taps, 10},
                    {CarParams.FirstResource, 1},
                    {CarParams.SecondResource, 1},
                    {CarParams.ThirdResource, 1},
                    {CarParams.FourthResource, 1},
                    {CarParams.FifthResource, 1}
                }
            },
            {CarType.Sedan, new Dictionary<CarParams, int>
                {
                    {CarParams.Taps, 15},
                    {CarParams.FirstResource, 2},
                    {CarParams.SecondResource, 2},
                    {CarParams.ThirdResource, 1},
                    {CarParams.FourthResource, 2},
                    {CarParams.FifthResource, 2}
                }
            },
            {CarType.Hatchback,new Dictionary<CarParams, int>
                {
                    {CarParams.Taps, 20},
                    {CarParams.FirstResource, 2},
                    {CarParams.SecondResource, 3},
                    {CarParams.ThirdResource, 2},
                    {CarParams.FourthResource, 3},
                    {CarParams.FifthResource, 3}
                }
            },
            {CarType.Minivan, new Dictionary<CarParams, int>
                {
                    {CarParams.Taps, 25},
                    {CarParams.FirstResource, 4},
                    {CarParams.SecondResource, 4},
                    {CarParams.ThirdResource, 2},
                    {CarParams.FourthResource, 4},
                    {CarParams.FifthResource, 4}
                }
            },
            {CarType.Coupe, new Dictionary<CarParams, int>
                {
                    {CarParams.Taps, 30},
                    {CarParams.FirstResource, 5},
                    {CarParams.SecondResource, 5},
                    {CarParams.ThirdResource, 3},
                    {CarParams.FourthResource, 6},
                    {CarParams.FifthResource, 5}
                }
            },
            {CarType.Combi, new Dictionary<CarParams, int>
                {
                    {CarParams.Taps, 40},
                    {CarParams.FirstResource, 7},
                    {CarParams.SecondResource, 7},
                    {CarParams.ThirdResource, 5},
                    {CarParams.FourthResource, 8},
                    {CarParams.FifthResource, 7}
                }
            },
            {CarType.Cabriolet, new Dictionary<CarParams, int>
                {
                    {CarParams.Taps, 50},
                    {CarParams.FirstResource, 10},
                    {CarParams.SecondResource, 10},
                    {CarParams.ThirdResource, 6},
                    {CarParams.FourthResource, 10},
                    {CarParams.FifthResource, 10}
                }
            },
            {CarType.Suv, new Dictionary<CarParams, int>
                {
                    {CarParams.Taps, 60},
                    {CarParams.FirstResource, 12},
                    {CarParams.SecondResource, 13},
                    {CarParams.ThirdResource, 8},
                    {CarParams.FourthResource, 12},
                    {CarParams.FifthResource, 13}
                }
            },
            {CarType.Limousine, new Dictionary<CarParams, int>
                {
                    {CarParams.Taps, 70},
                    {CarParams.FirstResource, 15},
                    {CarParams.SecondResource, 15},
                    {CarParams.ThirdResource, 10},
                    {CarParams.FourthResource, 16},
                    {CarParams.FifthResource, 16}
                }
            },
            {CarType.Offroad, new Dictionary<CarParams, int>
                {
                    {CarParams.Taps, 80},
                    {CarParams.FirstResource, 19},
                    {CarParams.SecondResource, 18},
                    {CarParams.ThirdResource, 13},
                    {CarParams.FourthResource, 17},
                    {CarParams.FifthResource, 20}
                }
            },
            {CarType.Van, new Dictionary<CarParams, int>
                {
                    {CarParams.Taps, 90},
                    {CarParams.FirstResource, 23},
                    {CarParams.SecondResource, 22},
                    {CarParams.ThirdResource, 15},
                    {CarParams.FourthResource, 22},
                    {CarParams.FifthResource, 25}
                }
            },
            {CarType.Lcv, new Dictionary<CarParams, int>
                {
                    {CarParams.Taps, 100},
                    {CarParams.FirstResource, 29},
                    {CarParams.SecondResource, 26},
                    {CarParams.ThirdResource, 19},
                    {CarParams.FourthResource, 27},
                    {CarParams.FifthResource, 30}
                }
            },
            {CarType.Truck, new Dictionary<CarParams, int>
                {
                    {CarParams.Taps, 110},
                    {CarParams.FirstResource, 35},
                    {CarParams.SecondResource, 33},
                    {CarParams.ThirdResource, 22},
                    {CarParams.FourthResource, 33},
                    {CarParams.FifthResource, 32}
                }
            },
            {CarType.Pickup, new Dictionary<CarParams, int>
                {
                    {CarParams.Taps, 120},
                    {CarParams.FirstResource, 41},
                    {CarParams.SecondResource, 39},
                    {CarParams.ThirdResource, 25},
                    {CarParams.FourthResource, 38},
                    {CarParams.FifthResource, 39}
                }
            },
            {CarType.LargeCoupe, new Dictionary<CarParams, int>
                {
                    {CarParams.Taps, 130},
                    {CarParams.FirstResource, 45},
                    {CarParams.SecondResource, 44},
                    {CarParams.ThirdResource, 30},
                    {CarParams.FourthResource, 45},
                    {CarParams.FifthResource, 47}
                }
            },
            {CarType.Dumper, new Dictionary<CarParams, int>
                {
                    {CarParams.Taps, 145},
                    {CarParams.FirstResource, 55},
                    {CarParams.SecondResource, 54},
                    {CarParams.ThirdResource, 37},
                    {CarParams.FourthResource, 57},
                    {CarParams.FifthResource, 54}
                }
            },
        };

        /// <summary>
        /// Affects only unsold cars, because a sold car returns its stored value without reading
        /// this count.
        /// </summary>
        public void SetIdealPartsNumber(int idealParts)
        {
            idealPartsNumber = idealParts;
        }

        /// <summary>
        /// Builds an unsold car from its CarTable row. amountOfTaps defaults to 0, which prices the
        /// car at the minimum of twice its resource cost.
        /// </summary>
        public Car(CarType type, int amountOfTaps = 0)
        {
            Type = type;
            int taps = CarTable[type][CarParams.Taps];
            // Three seconds per tap, so a Compact with 10 taps takes 30 seconds per stand. Selling
            // is given the same duration.
            SecondsToProducePerStand = 3 * taps;
            SecondsToSell = SecondsToProducePerStand;
            firstResource = CarTable[type][CarParams.FirstResource];
            secondResource = CarTable[type][CarParams.SecondResource];
            thirdResource = CarTable[type][CarParams.ThirdResource];
            fourthResource = CarTable[type][CarParams.FourthResource];
            fifthResource = CarTable[type][CarParams.FifthResource];
            isSold = false;
            // The optional argument seeds the ideal-parts count used by GetCarSellValue.
            idealPartsNumber = amountOfTaps;
        }

        public int GetNumOfIdealParts()
        {
            return idealPartsNumber;
        }

        /// <summary>
        /// Returns the stored value for sold cars. Otherwise it interpolates between two and four
        /// times the resource cost, by the ideal-parts count in fifths.
        /// </summary>
        public int GetCarSellValue()
        {
            if (isSold)
            {
                return soldValue;
            }

            // Worked example for a Compact: the cost is 1000, so minValue is 2000 and maxValue is
            // 4000. With 2 ideal parts the bonus is 2000 * 2 / 5 = 800, and the car sells for
            // 2800.
            int resourceCost = GetTotalResourceCost();
            int minValue = resourceCost * 2;
            int maxValue = resourceCost * 4;
            // Multiplying before the integer division keeps the fifths exact when the range
            // divides evenly. The count is not bounded here, so values above 5 go past maxValue
            // and negative values go below minValue.
            int idealPartsBonus = (maxValue - minValue) * idealPartsNumber / 5;
            int sellValue = minValue + idealPartsBonus;
            return sellValue;
        }

        /// <summary> Create Sold Car </summary>
        public Car(int secondsToSell, int value)
        {
            // Only the selling time and value are set. Type keeps its default, and production time
            // and all resources stay 0. The ideal-parts count is never read for this car.
            SecondsToSell = secondsToSell;
            isSold = true;
            soldValue = value;
        }

        /// <summary>
        /// Weights the five resources at 200, 100, 300, 200 and 200 per unit. A Compact comes to
        /// 1000 and a Dumper to 49700, so even the Dumper's four-times maximum of 198800 stays well
        /// inside int range.
        /// </summary>
        private int GetTotalResourceCost()
        {
            return firstResource*200 + secondResource*100 + thirdResource * 300 + fourthResource * 200 + fifthResource * 200;
        }
    }
}
