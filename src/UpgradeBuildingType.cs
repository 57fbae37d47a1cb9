public enum UpgradeBuildingType {Parking, Storehouse}
