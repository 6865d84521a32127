/// <summary>
/// Holds the player id and game name sent when deleting an account.
/// </summary>
public class DeleteAccountRequest
{
  
    public string UniqueGuid { get; set; }
    public string GameName { get; set; }

}
