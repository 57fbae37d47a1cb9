using System.Collections.Generic;

public class BankruptPlayer
{
    public string nick;
    public string date;
    public string bankrupted_at;
}

public class BankruptcyContainer
{
    /// <summary>
    /// Stays null until assigned, so check it before iterating.
    /// </summary>
    public List<BankruptPlayer> bankrupt_players;
}

public class BankruptcyData
{
    /// <summary>
    /// Starts empty rather than null, unlike bankrupt_players.
    /// </summary>
    public List<BankruptPlayer> savedBankruptPlayers = new List<BankruptPlayer>();
    public bool panelWasShown = false;
}
