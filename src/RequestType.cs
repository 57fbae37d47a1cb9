/// <summary>
/// The HTTP method of an ApiManager request.
/// </summary>
public enum RequestType {Get, Post, Put, Delete}
