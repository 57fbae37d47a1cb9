public enum StandPanel {Build, Upgrade}
