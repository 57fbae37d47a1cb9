/// <summary>
/// Holds the date string deserialized from the server time response JSON.
/// </summary>
public class ServerDateTime
{
    public string datetime;
}
