/// <summary>
/// State of the garage's select button for the browsed vehicle.
/// </summary>
public class StatusButtonSelectCarMsg
{
    public int coin;
    public bool isUnlock;
    public bool isSelect;
}
